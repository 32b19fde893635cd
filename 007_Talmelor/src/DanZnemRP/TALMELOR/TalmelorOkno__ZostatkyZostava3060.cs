/*
 * Builds an aged balance report per taxpayer in the SQL table ZostatkyZostava3060, which is
 * dropped and recreated on each run. ZostatkyZostava3060 reads its options from a dialog and
 * selects taxpayers from evidpopl. It passes each taxpayer's records to
 * ZostatkyZostavaPredpis3060, which returns bucket totals and fills aHistory. The method then
 * labels the first written row or adds a separate summary row. Every statement is committed
 * straight after it succeeds; a failure hides the progress window, rolls back and returns false.
 * PohladavkyZostavaInsertEmpty inserts a blank row into pescelkzost and returns the highest
 * por_cis.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;

using TALMELOR;
    public partial class TalmelorOkno : DataWindow
    {
        /// <summary>
        /// Returns false if the dialog is left through E_NAVRAT or if any statement fails, and true
        /// once every taxpayer has been processed; args is not read.
        /// </summary>
        [ClipperCallingConvention(new string[] { "talmelor" })]
        public virtual __Usual ZostatkyZostava3060(params __Usual[] args)
        {
            string cStmt = "";
            string cReportDrop = "";
            SQLSelect oSel1;
            int n, rodcis, skipy;
            string poplatnik = "";
            string ulica = "";
            string ppTypZmluvy = "";
            string RC_ICO = "";
            __Float zostatokPodZost;
            __Array aHistory, aZost;
            object oDialog;
            string odkedy = "";
            string dokedy = "";

            // The dialog's E_ fields are read only after show returns, so every option below comes
            // from what the user entered there.
            oDialog = new DialogPredmet(new __Usual(oShellOkno), "Zostatky3060");
            Send(new __Usual(oDialog), "NaplnBox", "ciszmlbyt");
            Send(new __Usual(oDialog), "show");

            if ((bool)IVarGet(oDialog, "E_NAVRAT"))
            {
                return false;
            }

            // The choice "všetky" is turned into an empty string, so the pov_ucel filter added per
            // taxpayer is left out.
            if (__Usual.__InexactEquals(IVarGet(oDialog, "E_TypZmluvy"), "všetky"))
            {
                IVarPut(oDialog, "E_TypZmluvy", "");
            }

            // An empty from-date becomes "01.01." followed by G_ROK, and an empty to-date becomes
            // today; both are kept as text for the header and the SQL below.
            if (__Usual.__InexactEquals(IVarGet(oDialog, "E_DATUMOD"), CToD("")))
            {
                odkedy = "01.01." + G_ROK;
            }
            else
            {
                odkedy = DToC((__Date)IVarGet(oDialog, "E_DATUMOD"));
            }

            if (__Usual.__InexactEquals(IVarGet(oDialog, "E_DATUMDO"), CToD("")))
            {
                dokedy = DToC(Today());
            }
            else
            {
                dokedy = DToC((__Date)IVarGet(oDialog, "E_DATUMDO"));
            }

            // The report header is either the fixed property-tax title or G_FORMAT[0], followed by
            // the period "odkedy-dokedy".
            if (G_DANZNEHN)
            {
                G_TALMELOR_RP2HLAV = "Daň z nehnuteľností";
            }
            else
            {
                G_TALMELOR_RP2HLAV = (string)G_FORMAT[0];
            }

            G_TALMELOR_RP2HLAV = G_TALMELOR_RP2HLAV + " " + odkedy + "-" + dokedy;

            // Despite its name, this string is a date limit handed to ZostatkyZostavaPredpis3060.
            // Style 103 reads both datuhr and dokedy day first, so only payments dated up to
            // dokedy match.
            ppTypZmluvy = " and convert(datetime,datuhr,103)<=convert(datetime,'" + dokedy + "',103)";

            oInfoOkno.info("Celková zostava", "Čakaj - pracujem");

            // The drop's result is not checked, so a table that does not exist yet does not stop
            // the run.
            cReportDrop = "drop table ZostatkyZostava3060";
            Send(new __Usual(oShellOkno), "StmtExec", cReportDrop, false);
            Send(new __Usual(oShellOkno), "Commit");

            // por_cis is an identity column, so each inserted row gets the number that the later
            // updates use in their where clauses.
            cReportDrop = "create table dbo.ZostatkyZostava3060 (";
            cReportDrop += "[por_cis] [int] identity,";
            cReportDrop += "[druh] [char](1),";
            cReportDrop += "[rodcis] [int] null,";
            cReportDrop += "[rodcis1] [int] null,";
            cReportDrop += "[poplatnik] [char](100) null,";
            cReportDrop += "[ulica] [char](45) null,";
            cReportDrop += "[RC_ICO] [char](11) null,";
            cReportDrop += "[ZostatokDoLehoty] [numeric](14, 2) null,";
            cReportDrop += "[ZostatokPoLehote] [numeric](14, 2) null,";
            cReportDrop += "[ZostatokPoLehote30] [numeric](14, 2) null,";
            cReportDrop += "[ZostatokPoLehote60] [numeric](14, 2) null,";
            cReportDrop += "[ZostatokPoLehoteNad60] [numeric](14, 2) null,";
            cReportDrop += "[uhrady] [numeric](14, 2) null,";
            cReportDrop += "[saldo] [numeric](14, 2) null";
            cReportDrop += ") ON [PRIMARY]";
            if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cReportDrop))
            {
                oInfoOkno.Hide();
                Send(new __Usual(oShellOkno), "Rollback");
                return false;
            }
            else
            {
                Send(new __Usual(oShellOkno), "Commit");
            }

            // When G_DAP_GDPR contains "rcico", rc is passed through the Crypt function in the
            // GCryptZdroj database inside the query. EvidStmt supplies the set of rodcis to
            // include, and the ordering by surname fixes the order of the report rows.
            if (At("rcico", G_DAP_GDPR) != 0)
            {
                cStmt = "select rodcis,priezvisko,meno,titul,prav,ulica,[" + GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) as rc from evidpopl where rodcis in (" + EvidStmt + ")";
            }
            else
            {
                cStmt = "select rodcis,priezvisko,meno,titul,prav,ulica,rc from evidpopl where rodcis in (" + EvidStmt + ")";
            }
            cStmt += " order by priezvisko";

            oSel1 = new SQLSelect(cStmt, new __Usual(oSpojenie1));
            oSel1.Execute();

            // If the select reported an error, the progress window is hidden and nothing further
            // is written.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSel1)))
            {
                oInfoOkno.Hide();
                return false;
            }

            // skipy counts taxpayers for the progress text, e.g. the third of 120 records shows
            // "3/120".
            skipy = 0;
            while (!(bool)oSel1.EoF)
            {
                skipy++;
                zostatokPodZost = (__Float)0;
                aHistory = new __Array(new __Usual[0]);

                rodcis = (int)oSel1.FIELDGET(ControlSymbols._rodcis);
                poplatnik = AllTrim((string)oSel1.FIELDGET(ControlSymbols._priezvisko));
                // When prav equals ".F.", the first name and an optional title are appended. For
                // example, surname X, meno Y and titul Z give "X Y,Z".
                if (__Usual.__InexactEquals(oSel1.FIELDGET(ControlSymbols._prav), ".F."))
                {
                    poplatnik = poplatnik + " " + AllTrim((string)oSel1.FIELDGET(ControlSymbols._meno));
                    if (!Empty(oSel1.FIELDGET(ControlSymbols._titul)))
                    {
                        poplatnik = poplatnik + "," + AllTrim((string)oSel1.FIELDGET(ControlSymbols._titul));
                    }
                }
                ulica = AllTrim((string)oSel1.FIELDGET(ControlSymbols._ulica));
                RC_ICO = AllTrim((string)oSel1.FIELDGET(ControlSymbols._rc));

                oInfoOkno.info("Čakaj - pracujem", AllTrim(Str(skipy)) + "/" + AllTrim(Str(oSel1.RecCount)));
                // Selects this taxpayer's rows from the table named in G_FORMAT[0], narrowed to
                // one pov_ucel when a contract type was chosen and ordered by rodcis1.
                cStmt = "select * from " + (string)G_FORMAT[0] + " where rodcis=" + AllTrim(Str(rodcis));
                if (!Empty(IVarGet(oDialog, "E_TypZmluvy")))
                {
                    cStmt += " and  pov_ucel='" + EscapeSqlText((string)IVarGet(oDialog, "E_TypZmluvy")) + "'";
                }
                cStmt += " order by rodcis1";

                // aZost holds five sums in the order of the columns ZostatokDoLehoty through
                // ZostatokPoLehoteNad60. The saldo adds only the first two, e.g. 10 and 5 give 15.
                aZost = (__Array)TALMELOR.Functions.ZostatkyZostavaPredpis3060(cStmt, rodcis, ppTypZmluvy, aHistory, poplatnik, ulica, RC_ICO, odkedy, dokedy);
                zostatokPodZost = (__Float)(aZost[0] + aZost[1]);
                // An empty aHistory means no rows were written for this taxpayer, so there is
                // nothing to label or total.
                if (Len(aHistory) != 0)
                {
                    cReportDrop = "update ZostatkyZostava3060 set ";
                    cReportDrop += "rodcis=" + AllTrim(Str(rodcis));
                    cReportDrop += ",poplatnik='" + EscapeSqlText(poplatnik) + "',ulica='" + EscapeSqlText(ulica) + "'";
                    // With one history entry, that row itself becomes the summary row 'S' carrying
                    // the saldo. With more entries, the first row gets saldo 0 and a separate
                    // summary row is added below.
                    if (Len(aHistory) == 1)
                    {
                        cReportDrop += ",druh='S'";
                        // Str may produce a decimal comma, which SQL would misread; "12,50"
                        // becomes "12.50".
                        cReportDrop += ",saldo=" + AllTrim(Str(zostatokPodZost, 14, 2)).Replace(",", ".");
                    }
                    else
                    {
                        cReportDrop += ",saldo=0";
                    }
                    // aHistory[0] is used as the por_cis of the row to update, so the update
                    // touches only that one row.
                    cReportDrop += " where por_cis=" + AllTrim(Str(aHistory[0]));
                    if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cReportDrop))
                    {
                        oInfoOkno.Hide();
                        Send(new __Usual(oShellOkno), "Rollback");
                        return false;
                    }
                    else
                    {
                        Send(new __Usual(oShellOkno), "Commit");
                    }
                    //celkova podzostava
                    if (Len(aHistory) > 1)
                    {
                        // n is the por_cis of the blank row just inserted for this taxpayer; the
                        // update below fills it as the summary line.
                        n = (int)TALMELOR.Functions.zOSTATKYZostavaInsertEmpty3060(rodcis, poplatnik, ulica);

                        cReportDrop = "update ZostatkyZostava3060 set ";
                        cReportDrop += "druh='S'";
                        cReportDrop += ",rodcis=" + AllTrim(Str(rodcis));

                        // With E_NOVAZOSTAVA set, the non-summary rows are deleted at the end, so
                        // the summary row must carry the name and street itself. Otherwise it is
                        // labelled "S p o l u :" beneath the detail rows.
                        if ((bool)IVarGet(oDialog, "E_NOVAZOSTAVA"))
                        {
                            cReportDrop += ",poplatnik='" + EscapeSqlText(poplatnik) + "'";
                            cReportDrop += ",ulica='" + EscapeSqlText(ulica) + "'";
                        }
                        else
                        {
                            cReportDrop += ",poplatnik=''";
                            cReportDrop += ",ulica='S p o l u :'";
                        }
                        cReportDrop += ",ZostatokDoLehoty=" + AllTrim(Str(aZost[0], 14, 2)).Replace(",", ".");
                        cReportDrop += ",ZostatokPoLehote=" + AllTrim(Str(aZost[1], 14, 2)).Replace(",", ".");
                        cReportDrop += ",ZostatokPoLehote30=" + AllTrim(Str(aZost[2], 14, 2)).Replace(",", ".");
                        cReportDrop += ",ZostatokPoLehote60=" + AllTrim(Str(aZost[3], 14, 2)).Replace(",", ".");
                        cReportDrop += ",ZostatokPoLehoteNad60=" + AllTrim(Str(aZost[4], 14, 2)).Replace(",", ".");
                        cReportDrop += ",saldo=" + AllTrim(Str(zostatokPodZost, 14, 2)).Replace(",", ".");
                        cReportDrop += " where por_cis=" + AllTrim(Str(n));
                        if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cReportDrop))
                        {
                            oInfoOkno.Hide();
                            Send(new __Usual(oShellOkno), "Rollback");
                            return false;
                        }
                        else
                        {
                            Send(new __Usual(oShellOkno), "Commit");
                        }
                    }
                }
                // The cursor advances only after all statements for the current taxpayer have been
                // committed.
                oSel1.Skip();
            }

            // For a new-style report, only the 'S' rows are kept, leaving one summary line per
            // taxpayer.
            if ((bool)IVarGet(oDialog, "E_NOVAZOSTAVA"))
            {
                cReportDrop = "delete from ZostatkyZostava3060 where druh<>'S'";
                if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cReportDrop))
                {
                    oInfoOkno.Hide();
                    Send(new __Usual(oShellOkno), "Rollback");
                    return false;
                }
                else
                {
                    Send(new __Usual(oShellOkno), "Commit");
                }
            }
            oInfoOkno.Hide();
            return true;
        }

        /// <summary>
        /// Inserts twelve positional values, zeros and empty strings in column order, into
        /// pescelkzost. It returns max(por_cis) as the new row's number, or false after a rollback
        /// if the insert fails.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual PohladavkyZostavaInsertEmpty(params __Usual[] args)
        {
            string cStmt = "";

            cStmt = "insert into pescelkzost values(";
            cStmt += "0";
            cStmt += ",''";
            cStmt += ",''";
            cStmt += ",0";
            cStmt += ",0";
            cStmt += ",''";
            cStmt += ",0";
            cStmt += ",''";
            cStmt += ",''";
            cStmt += ",0";
            cStmt += ",0";
            cStmt += ",0";
            cStmt += ")";
            if (!(bool)Send(new __Usual(oShellOkno), "StmtExec", cStmt))
            {
                oInfoOkno.Hide();
                Send(new __Usual(oShellOkno), "Rollback");
                return false;
            }
            else
            {
                Send(new __Usual(oShellOkno), "Commit");
                return (int)UtilityFunctions.Functions.SelectValueNumeric("pescelkzost", "max(por_cis) as por_cis");
            }
        }
    }
