/*
 * Provides rounding helpers and two batch routines over the tax tables. ZaokrHore rounds a value
 * up to the next whole number. ZaokrMatem and ZaokrMatem2 round to a chosen or fixed number of
 * decimals. ZapisDatumuDorucenia matches electronic-mailbox deliveries in the post database to
 * documents that have no delivery date yet. It can write the delivery and legal-effect dates back
 * to doklady, and it lists the matches in a text file. ZmeskaneTerminySplatnosti collects overdue
 * instalments from twelve instalment slots into a global temporary table, then prints them sorted
 * by name.
 */
using Globals = Global.Functions;
using Util = Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using VO;
using XSharp;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Rounds up by comparing the integer part and the value, both formatted to two decimals.
        /// For example, 12.30 gives "12.00" against "12.30", so the result is 13. A whole 12.00 is
        /// returned unchanged. So is 12.001, because it formats as "12.00" at two decimals.
        /// </summary>
        public static __Usual ZaokrHore(params __Usual[] args)
        {
            // When no argument is passed, par1 is NIL.
            __Usual par1 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            if (RT.Str(RT.Integer(par1), 15, 2) != RT.Str(par1, 15, 2))
            {
                return RT.Integer(par1) + 1;
            }
            return par1;
        }

        /// <summary>
        /// Rounds par1 to par2 decimals. If the second argument is missing or NIL, it rounds to 0
        /// decimals, so ZaokrMatem(7.46) rounds to a whole number.
        /// </summary>
        public static __Usual ZaokrMatem(params __Usual[] args)
        {
            __Usual par1 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual par2 = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
            if (par2.IsNil)
            {
                par2 = 0;
            }
            return RT.Round(par1, (int)par2);
        }

        /// <summary>
        /// Always rounds to two decimals, the same as ZaokrMatem(x, 2).
        /// </summary>
        public static __Usual ZaokrMatem2(params __Usual[] args)
        {
            __Usual par1 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            return RT.Round(par1, 2);
        }

        /// <summary>
        /// Returns false only when the feature is disabled or the main query returns no select
        /// object. Every other exit returns true, including read-only mode, unsupported settings,
        /// an empty result and the user declining both prompts.
        /// </summary>
        public static __Usual ZapisDatumuDorucenia(params __Usual[] args)
        {
            string cSql = "";
            string cPom = "";
            string cUlica = "";
            string cZoznam = "";
            string cMenoVS = "";
            string cFormat = "";
            string cPopl_meno = "";
            string cSpravaVypis = "";
            string cEvidovaneDna = "";
            string cDRUHPREDPISU = "";
            string cDatdordo = "";
            SQLSelect pSelect; // tabulka doručeniek
            int ePoradie;
            int eRodcis1Da;
            int eRodcis2Da;
            int ePocetRes;
            __Date dat;
            __Date dat1;
            __Date dat2;
            bool lDorTalmelor;

            if (!Globals.GZapisDatdorPovoleny)
            {
                return false;
            }

            lDorTalmelor = false;

            // PRE IBA ČÍTANIE NEVYKONÁVAME TÚTO FUNKCIU
            if (Globals.G_IbaCitanie)
            {
                return true;
            }

            // Runs only when G_ZENMENEX or G_Telbetec is set, or G_VERSION is "Velrifen";
            // otherwise it returns true at once. The query takes outgoing ('O') electronic-mailbox
            // records of the current year that have a delivery date. It joins them to doklady rows
            // with the same post number and recorded date whose datdor is still empty, and to
            // E_SKRATKA for the year and the first KS.
            if (!(!Globals.G_ZENMENEX && !Globals.G_Telbetec) || RT.__StringEquals(Globals.G_VERSION, "Velrifen"))
            {
                cSql = "select R.EVC_ZAZNAM_ROK as evc_zaznam_rok,R.posta_dna as posta_dna,D.ks as ks,R.dorucene_dna as dorucene_dna";
                cSql += " ,D.rodcis as rodcis,D.rodcis2 as rodcis2,D.rodcis1 as rodcis1,D.druhpredpisu as druhpredpisu";
                cSql += ", R.evidovane_dna as evidovane_dna";
                cSql = cSql + " from " + Globals.G_POSTA_DATABAZA + ".dbo.r_zaznam R,doklady D,E_SKRATKA" + Globals.G_ROK + " E";
                cSql = cSql + " where len(R.dorucene_dna)>0 and R.ROK_DENNIK='" + SqlText(Globals.G_ROK) + "'";
                cSql += " and R.smer_posty='O' and R.dokument_typ='Elektronická schránka'";
                cSql = cSql + " and R.evc_zaznam_rok=D.cisposta and D.a_rok='" + SqlText(Globals.G_ROK) + "' and D.ks='" + SqlText((string)Globals.G_INDKS[0]) + "'";
                cSql += " and Len(D.datdor)=0";
                cSql += " and R.evidovane_dna=D.datum";
                // With G_DANZNEHN set, the join to E_SKRATKA is also limited to the current
                // G_ROZDEL value.
                if (Globals.G_DANZNEHN)
                {
                    cSql = cSql + " and  D.rodcis=E.rodcis and RTrim(E.KS)='" + SqlText((string)Globals.G_INDKS[0]) + "' and E.rozdel=" + Core.AllTrim(RT.Str(Globals.G_ROZDEL));
                }
                else
                {
                    cSql = cSql + " and  D.rodcis=E.rodcis and RTrim(E.KS)='" + SqlText((string)Globals.G_INDKS[0]) + "'";
                }
            }
            else
            {
                return true;
            }

            pSelect = (SQLSelect)__Usual.ToObject(Util.SQLSel(cSql));
            if (pSelect == null)
            {
                return false;
            }
            // EoF and BoF together mean the result set is empty, so there is nothing to write or
            // list.
            if ((bool)pSelect.EoF && (bool)pSelect.BoF)
            {
                pSelect.Close();
                return true;
            }

            // If the user declines writing, a second prompt offers the list only. lDorTalmelor
            // then stays true, the loop builds the list and skips every update. If both prompts
            // are declined, the function returns.
            if (!(bool)Util.OznamOtazka("Zápis doručeniek", "Počet doručeniek:" + Core.AllTrim(RT.Str(pSelect.RecCount)) + "\r\nChceš zápis dátumu doručenia ?"))
            {
                if ((bool)Util.OznamOtazka("Zoznam doručeniek", "Počet doručeniek:" + Core.AllTrim(RT.Str(pSelect.RecCount)) + "\r\nChceš tlač zoznamu doručeniek ?"))
                {
                    lDorTalmelor = true;
                }
                else
                {
                    return true;
                }
            }

            // cFormat is only a label for the list header. A G_ROZDEL other than 2, 31, 23 or 24
            // leaves it empty.
            if (Globals.G_DANZNEHN)
            {
                if (Globals.G_ROZDEL == 2)
                {
                    cFormat = "Daň z nenuteľností";
                }
                else if (Globals.G_ROZDEL == 31)
                {
                    cFormat = "Daň za psa";
                }
                else if (Globals.G_ROZDEL == 23)
                {
                    cFormat = "Automaty predajné";
                }
                else if (Globals.G_ROZDEL == 24)
                {
                    cFormat = "Automaty nevýherné";
                }
            }
            else
            {
                cFormat = (string)Globals.G_FORMAT_BEZ_ROK[0];
            }
            cZoznam = "Doručenky dňa " + RT.DToC(Globals.GToDay) + "  Formát:" + cFormat + "    Prihlásený:" + Globals.CCODE + "\r\n";
            cZoznam += "--------------------------------------------------------\r\n";

            while (!(bool)pSelect.EoF)
            {
                cEvidovaneDna = (string)pSelect.FIELDGET("evidovane_dna");
                ePoradie = (int)pSelect.FIELDGET("evc_zaznam_rok");
                cPom = (string)pSelect.FIELDGET("posta_dna");
                cDRUHPREDPISU = (string)pSelect.FIELDGET("druhpredpisu");

                // This filter identifies the doklady rows for the current post record: year, first
                // KS, post number and recorded date. It is reused for the lookups below.
                cSql = "a_rok='" + SqlText(Globals.G_ROK) + "' and ks='" + SqlText((string)Globals.G_INDKS[0]) + "'";
                cSql = cSql + "  and cisposta='" + Core.AllTrim(RT.Str(ePoradie)) + "'";
                cSql = cSql + "  and datum='" + SqlText(cEvidovaneDna) + "'";
                // A zero rodcis is reported and the record skipped, so no dates are written for
                // it.
                eRodcis1Da = (int)Util.SelectValueNumeric("doklady", "rodcis", cSql + " and Len(datdor)=0");
                if (eRodcis1Da == 0)
                {
                    Util.OZT("Chyba", "Rodcis:" + Core.AllTrim(RT.Str(eRodcis1Da)) + "- daňovník s nulovým rodcis \r\nDoklad:" + cSql + "\r\nInformovať dodávateľa");
                    pSelect.Skip();
                    continue;
                }

                eRodcis2Da = (int)Util.SelectValueNumeric("doklady", "rodcis2", cSql + " and Len(datdor)=0");
                cUlica = (string)Util.SelectValueString("doklady", "ks", cSql + " and Len(datdor)=0");
                cDatdordo = (string)pSelect.FIELDGET("dorucene_dna");
                // The faxp flag in evidpopl must read "ANO" in any case. A different value only
                // shows a warning, and the dates are still written.
                cPopl_meno = Core.AllTrim((string)Util.SelectValueString("evidpopl", "faxp", "rodcis=" + Core.AllTrim(RT.Str(eRodcis1Da))));
                if (!RT.__StringEquals(Core.Upper(cPopl_meno), "ANO"))
                {
                    Util.OZT("Chyba - aktívna schránka:" + cPopl_meno, "Daňovník " + Core.AllTrim(RT.Str(eRodcis1Da)) + " nemá aktivovanú schránku");
                }

                // The legal-effect dates start from the delivery date. For a delivery on day D in
                // a year from 2018, dat1 is D+30 and dat2 is D+45, before DatumPravoplatnostiPosuv
                // shifts each one. For earlier years they are D+15 and D+30. dat2 builds on the
                // already shifted dat1.
                dat = RT.CToD(cDatdordo);
                // lehota na právoplatnosť počítaná od dňa doručenia
                if (RT.Val(Globals.G_ROK) >= 2018)
                {
                    dat1 = dat + 30;
                }
                else
                {
                    dat1 = dat + 15;
                }

                dat1 = (__Date)Util.DatumPravoplatnostiPosuv(dat1);
                dat2 = dat1 + 15;
                dat2 = (__Date)Util.DatumPravoplatnostiPosuv(dat2);

                // VS is printed as rodcis/rodcis2, with the document's ks shown as KS.
                cMenoVS = "VS=" + Core.AllTrim(RT.Str(eRodcis1Da)) + "/" + Core.AllTrim(RT.Str(eRodcis2Da)) + "  KS=" + Core.AllTrim(cUlica);
                cMenoVS += " EVC=" + RT.Str(ePoradie, 10, 0);
                cMenoVS += " Dátum rozhod.=" + cPom;
                cMenoVS += " Dátum doručenia=" + cDatdordo + " Dátum právoplatnosti=" + RT.DToC(dat2);
                cMenoVS += "\r\n";
                cZoznam += cMenoVS;

                if (!lDorTalmelor)
                {
                    cSql = "a_rok='" + SqlText(Globals.G_ROK) + "' and ks='" + SqlText((string)Globals.G_INDKS[0]) + "'";
                    cSql = cSql + "  and cisposta='" + Core.AllTrim(RT.Str(ePoradie)) + "'";
                    cSql = cSql + " and datum='" + SqlText(cEvidovaneDna) + "'";
                    // If several documents share this post number and date, all of them receive
                    // the dates. The user is warned, because any correction has to be done by
                    // hand.
                    ePocetRes = (int)Util.SelectPocet("doklady", cSql);
                    if (ePocetRes > 1)
                    {
                        cSpravaVypis = "VS:" + Core.AllTrim(RT.Str(eRodcis1Da)) + "\r\n";
                        cSpravaVypis = cSpravaVypis + "Č.pošty='" + Core.AllTrim(RT.Str(ePoradie)) + "\r\n";
                        cSpravaVypis = cSpravaVypis + " Dátum rozhod.=" + cPom + "\r\n";
                        cSpravaVypis = cSpravaVypis + "Dátum doručenia=" + cDatdordo + " Dátum právoplatnosti=" + RT.DToC(dat2) + "\r\n";
                        cSpravaVypis += "Dátum doručenia bude zapísaný do " + Core.AllTrim(RT.Str(ePocetRes)) + " dokladov\r\n\r\n";
                        cSpravaVypis += "Prípadnú opravu treba vykonať manuálne";
                        Util.OZT("Chyba - existuje " + Core.AllTrim(RT.Str(ePocetRes)) + " dokladov", cSpravaVypis);
                    }
                    // datdor is set only where it is still empty. datprav and datprav1 are then
                    // overwritten on every matching row. priezv is set on rows whose datdor now
                    // equals this delivery date, so it has to run after the datdor update.
                    Util.UpdateTable("doklady", "datdor='" + SqlText(cDatdordo) + "'", cSql + " and Len(datdor)=0", true);

                    Util.UpdateTable("doklady", "datprav='" + RT.DToC(dat1) + "'", cSql, true);
                    Util.UpdateTable("doklady", "datprav1='" + RT.DToC(dat2) + "'", cSql, true);
                    Util.UpdateTable("doklady", "priezv='" + SqlText(cDatdordo) + "'", cSql + " and datdor='" + SqlText(cDatdordo) + "'", true);

                    if (RT.__StringEquals(cDRUHPREDPISU, "6"))
                    {
                        // Doplň termíny splátok s informáciou o dátume doručenia platobného výmeru
                        Util.ZapisDatdorDoSplatky(eRodcis1Da, eRodcis2Da, dat, dat2, __Usual._NIL, true);
                    }
                }
                pSelect.Skip();
            }
            pSelect.Close();
            // The list is written to a fixed file name in G_TEMP_TXT, replacing any earlier file,
            // and then opened.
            if (RT.Len(cZoznam) > 70)
            {
                Core.MemoWrit(Globals.G_TEMP_TXT + "\\dorucenky.txt", cZoznam);
                Util.FileOpen(Globals.G_TEMP_TXT + "\\dorucenky.txt");
            }
            return true;
        }

        /// <summary>
        /// Builds the report through statements sent to the shell window object. Each statement is
        /// committed on its own, and any failed statement rolls back and returns false.
        /// </summary>
        public static __Usual ZmeskaneTerminySplatnosti(params __Usual[] args)
        {
            string cTabulkaZmeskane;
            string cSql;
            string cInx;
            string cdatum;
            string cDatSpl;
            string cZoznam;
            SQLSelect pSelect;
            int nDni;
            __Usual lOk;
            __Usual oShell = new __Usual((object)Globals.oShellOkno);

            cdatum = RT.DToC(Globals.GToDay);
            cZoznam = "Zostava zmeškaných termínov splatnosti splátok k dátumu " + RT.DToC(Globals.GToDay) + "\r\n\r\n";

            // The drop result is not checked, so the create below runs whether or not the table
            // already existed.
            cTabulkaZmeskane = "drop table ##ZmeskaneSplatky ";
            RT.Send(oShell, "StmtExec", cTabulkaZmeskane, false);
            cTabulkaZmeskane = "CREATE TABLE ##ZmeskaneSplatky (id [int] identity,[RODCIS] [int] NOT NULL,[KS] [char](10) ";
            cTabulkaZmeskane += " NOT NULL,[priezvisko] [char](100)  NOT NULL";
            cTabulkaZmeskane += ",csplatky [int],[spl1] [numeric] (12,2) NOT NULL,";
            cTabulkaZmeskane += "\t[datspl1] [char] (10) NOT NULL,[splzvys1] [numeric] (12,2) NOT NULL";
            cTabulkaZmeskane += ",[POZN] [char](100)";
            cTabulkaZmeskane += ")";
            lOk = RT.Send(oShell, "StmtExec", cTabulkaZmeskane);
            if (!(bool)lOk)
            {
                RT.Send(oShell, "Rollback");
                return false;
            }
            RT.Send(oShell, "Commit");

            //Zaplň do tabulky splátky pre všetkých daňovníkov
            for (int inx = 1; inx <= 12; inx++)
            {
                cInx = Core.AllTrim(RT.Str(inx));
                cSql = "select * from splatky where " + Globals.G_RokPodmienka + " and " + Globals.G_KSPodmienka + " and spl" + cInx + ">0 and convert(datetime,datspl" + cInx + ",103)<convert(datetime,'" + RT.DToC(Globals.GToDay) + "',103) and splzvys" + cInx + "<>0";
                pSelect = (SQLSelect)__Usual.ToObject(Util.SQLSel(cSql));
                if (pSelect != null)
                {
                    while (!(bool)pSelect.EoF)
                    {
                        // Whatever slot matched, its values go into the spl1, datspl1 and splzvys1
                        // columns, and csplatky keeps the slot number. A taxpayer overdue on slots
                        // 2 and 3 therefore gets two rows.
                        cSql = "insert into ##ZmeskaneSplatky values (";
                        cSql += Core.AllTrim(RT.Str(pSelect.FIELDGET("rodcis")));
                        cSql += ",'" + SqlText(Core.AllTrim((string)pSelect.FIELDGET("ks"))) + "'";
                        cSql += ",'" + SqlText(Core.AllTrim((string)pSelect.FIELDGET("priezvisko"))) + "'";
                        cSql += "," + cInx;
                        // The decimal comma from Str is turned into a dot so that the number is a
                        // valid SQL literal.
                        cSql += "," + RT.StrTran(RT.Str(pSelect.FIELDGET("spl" + cInx), 12, 2), ",", ".");
                        cSql += ",'" + SqlText((string)pSelect.FIELDGET("datspl" + cInx)) + "'";
                        cSql += "," + RT.StrTran(RT.Str(pSelect.FIELDGET("splzvys" + cInx), 12, 2), ",", ".");
                        cSql += ",''";
                        cSql += ")";
                        lOk = RT.Send(oShell, "StmtExec", cSql);
                        // A failed insert returns false partway through, and rows committed before
                        // it stay in the table.
                        if (!(bool)lOk)
                        {
                            RT.Send(oShell, "Rollback");
                            return false;
                        }
                        RT.Send(oShell, "Commit");
                        pSelect.Skip();
                    }
                    pSelect.Close();
                }
            }
            cZoznam += "Názov" + Core.Space(30) + " VS    Č.splátky Suma splátky Dát.spl.   Zostatok     Poč.dní\r\n";
            cZoznam += "----------------------------------------------------------------------------------------------------------------\r\n";

            // Sorting by name, then rodcis, then slot groups each taxpayer's instalments in order.
            cSql = "select * from ##ZmeskaneSplatky order by priezvisko,rodcis,csplatky";
            pSelect = (SQLSelect)__Usual.ToObject(Util.SQLSel(cSql));
            if (pSelect != null)
            {
                while (!(bool)pSelect.EoF)
                {
                    cDatSpl = (string)pSelect.FIELDGET("datspl1");
                    // Days overdue are today minus the due date. Both strings are parsed with
                    // CToD, so the result depends on the current date format. The count is printed
                    // three characters wide.
                    nDni = RT.CToD(cdatum) - RT.CToD(cDatSpl);
                    cZoznam += "\r\n"
                        + (string)Util.leftJustify(pSelect.FIELDGET("priezvisko"), 35) + " " + RT.Str(pSelect.FIELDGET("rodcis"), 5) + "       " + RT.Str(pSelect.FIELDGET("csplatky"), 2)
                        + "  " + RT.Str(pSelect.FIELDGET("spl1"), 12, 2) + " " + cDatSpl + "  " + RT.Str(pSelect.FIELDGET("splzvys1"), 12, 2) + " " + RT.Str(nDni, 3);

                    pSelect.Skip();
                }
                pSelect.Close();
            }

            // The report overwrites the same file in G_TEMP_TXT on each run and is then opened.
            Core.MemoWrit(Globals.G_TEMP_TXT + "\\ZmeskaneTerminySplatnosti.txt", cZoznam);
            Util.FileOpen(Globals.G_TEMP_TXT + "\\ZmeskaneTerminySplatnosti.txt");

            return true;
        }

        /// <summary>
        /// Doubles each single quote so that the value can sit inside a quoted SQL literal, so
        /// "a'b" becomes "a''b". A null becomes an empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
