/*
 * Builds the PesRallaviaExcel table from the current year's PES records and hands it to an Excel
 * export. PesPetrzalkaExcel drops and recreates the table. It takes reference totals of sadzba and
 * predpis straight from sub_pes plus ReportYear, then reads the joined evidpopl and sub_pes rows
 * under the same conditions and inserts them one at a time while summing the same two columns. The
 * two pairs of totals are compared at two decimals and the outcome is shown before the user
 * confirms the export.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {

        /// <summary>
        /// Returns false when the table cannot be created, the select fails, the select finds no
        /// rows or an insert fails. Otherwise it returns true, including when the user declines the
        /// export.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual PesPetrzalkaExcel(params __Usual[] args)
        {
            string cFilter = "";
            string cFilter1 = "";
            VO.SQLSelect oSel;
            int nPCP = 0;
            int nRodCis = 0;
            string cPriez = "";
            string cMeno = "";
            string cRC = "";
            __Float nSumaSadzba = 0;
            __Float nSumaPredpis = 0;
            __Float nSadzba = 0;
            __Float nPredpis = 0;
            string cUlica = "";
            string nPSC = "";
            string cMesto = "";
            string cDruh = "";
            // cRodCis1 is filled from drzanie_od, not from rodcis.
            string cRodCis1 = "";
            string cZnamka = "";
            string cDatumOd = "";
            string cDatumDo = "";
            // The drop result is not checked, so a missing table on the first run does not stop
            // the method; the create below is the step that must succeed.
            string cSQL        = "drop table PesRallaviaExcel";
            Send(oShellOkno, "StmtExec", cSQL, false);

            // The insert in the loop lists no column names, so this column order must match the
            // order of its values.
            cSQL  = "create table dbo.PesRallaviaExcel(";

            cSQL += "[pcp] [int] not null,";
            cSQL += "[rodcis] [int] not null,";
            cSQL += "[priezvisko] [char](60) not null,";
            cSQL += "[meno] [char](30) not null,";
            cSQL += "[RC] [char](11) not null,";
            cSQL += "[sadzba] [numeric](12,2) not null,";
            cSQL += "[dan] [numeric](12,2) not null,";
            cSQL += "[ulica] [char](60) not null,";
            cSQL += "[psc] [char](5) not null,";
            cSQL += "[nazov] [char](60) not null,";
            cSQL += "[znamka] [char](11) not null,";
            cSQL += "[druh] [char](50) not null,";
            cSQL += "[drzanie_od] [char](10) not null,";
            cSQL += "[datumod] [char](10) not null,";
            cSQL += "[datumdo] [char](10) not null";
            cSQL += ") ON [PRIMARY]";

            // A failed create rolls back and ends the method before any data is read.
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                return false ;
            }
            else
            {
                Send(oShellOkno, "Commit");
            }

            G_TALMELOR_RP2HLAV = "Zostava pes pre Excel";
            oInfoOkno.info(new __Usual[] { "PES - Excel", "Čakaj - pracujem" });
            // cFilter keeps only current rows with a positive predpis and drops three typ_majit
            // values; the totals and the main select both use it.
            cFilter = " predpis>0 and typ_majit<>'neplatič' and typ_majit<>'odhlásený' and typ_majit<>'oslobodený'";
            cFilter += " and aktualny='A'";
            cFilter1 = " and rodcis in (select rodcis from evidpopl where faxp<>'Ano')";
            cFilter1 += " and rodcis not in (select rodcis from doklady where ks='02' and a_rok='" + SqlText(ReportYear) + "' and DruhPredpisu='6')";
            // The reference totals express the faxp and doklady conditions as subqueries on
            // rodcis, because sub_pes alone has no faxp column.
            nSumaSadzba = (__Float)SelectValueNumeric("sub_pes" + ReportYear, "sum(sadzba) as sadzba", cFilter + cFilter1);
            nSumaPredpis = (__Float)SelectValueNumeric("sub_pes" + ReportYear, "sum(predpis) as predpis", cFilter + cFilter1);
            // The condition is rewritten for the join. faxp comes from evidpopl, and rodcis is
            // qualified as b.rodcis because both tables have that column.
            cFilter1 = " and faxp<>'Ano'";
            cFilter1 += " and b.rodcis not in (select rodcis from doklady where ks='02' and a_rok='" + SqlText(ReportYear) + "' and DruhPredpisu='6')";
            if (At("rcico", GdprOptions) != 0)
            {
                // When GdprOptions contains rcico, rc is passed through Crypt in the CryptSource
                // database. It keeps the alias rc, so the loop reads it the same way.
                cSQL = "select b.porcis as PCP,a.rodcis,[" + CryptSource + "].[dbo].[Crypt](RTrim(a.rc),31) as rc,a.priezvisko,a.meno,a.ulica,a.psc,a.nazov";
            }

            else
            {
                cSQL = "select b.porcis as PCP,a.rodcis,a.rc,a.priezvisko,a.meno,a.ulica,a.psc,a.nazov";
            }

            cSQL += ",b.sadzba,b.predpis,b.znamka,b.drzanie_od,b.druh,b.datumod,b.datumdo";
            cSQL += " from evidpopl a, sub_pes" + ReportYear + " b where a.rodcis=b.rodcis";
            cSQL += " and " + cFilter + cFilter1;
            cSQL += " order by priezvisko,rodcis1";
            oSel =  new VO.SQLSelect(new __Usual[] { cSQL, oSpojenie1 });
            ((VO.SQLSelect)oSel).Execute();
            // A select error hides the info window and stops the method before anything is
            // inserted.
            if (!(bool)ShowSelError_xide(false, false, oSel)) 
            {
                oInfoOkno.Hide();
                return false;
            }

            // EoF and BoF together mean an empty result; the query text is shown with the message.
            if ( (bool)((VO.DataServer)oSel).EoF && (bool)((VO.DataServer)oSel).BoF) 
            {
                oInfoOkno.Hide();
                OZT(new __Usual[] { "Chyba-žiaden záznam", cSQL });
                ((VO.DataServer)oSel).Close();
                return false;
            }

            
            // Running totals of the rows actually written, checked later against the reference
            // totals.
            __Float nSuma2 = 0;
            __Float nSuma1 = 0;
            while (!(bool)((VO.DataServer)oSel).EoF)
            {
                nPCP = (int)((VO.DataServer)oSel).FIELDGET(FieldNames._pcp);
                nRodCis = (int)((VO.DataServer)oSel).FIELDGET(FieldNames._rodcis);
                cPriez = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._priezvisko));
                cMeno = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._meno));
                cRC = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._rc));
                nSadzba = (__Float)((VO.DataServer)oSel).FIELDGET(FieldNames._sadzba);
                nPredpis = (__Float)((VO.DataServer)oSel).FIELDGET(FieldNames._predpis);
                cUlica = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._ulica));
                // psc is read through Str and trimmed before it goes into the char(5) column.
                nPSC = AllTrim(Str(((VO.DataServer)oSel).FIELDGET(FieldNames._psc)));
                cMesto = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._nazov));
                cZnamka = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._znamka));
                cDruh = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._druh));
                cRodCis1 = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._drzanie_od));
                cDatumOd = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._datumod));
                cDatumDo = AllTrim((string)((VO.DataServer)oSel).FIELDGET(FieldNames._datumdo));
                nSuma1 += nSadzba;
                nSuma2 += nPredpis;
                // Values are positional; text fields go through SqlText and numbers are written as
                // bare literals.
                cSQL = "insert into PesRallaviaExcel values(";
                cSQL  += AllTrim(Str(nPCP)) + "," + AllTrim(Str(nRodCis));
                cSQL   += ",'" + SqlText(cPriez) + "','" + SqlText(cMeno) + "','" + SqlText(cRC) + "'";
                // Str gives width 12 with two decimals. Replacing a comma with a dot keeps a point
                // separator in the SQL literal, so 15,50 becomes 15.50.
                cSQL   += "," + StrTran((Str(nSadzba, 12, 2)), ",", ".");
                cSQL   += "," + StrTran((Str(nPredpis, 12, 2)), ",", ".");
                cSQL   += ",'" + SqlText(cUlica) + "','" + SqlText(nPSC) + "','" + SqlText(cMesto) + "','" + SqlText(cZnamka) + "','" + SqlText(cDruh) + "','" + SqlText(cRodCis1) + "'";
                cSQL   += ",'" + SqlText(cDatumOd) + "','" + SqlText(cDatumDo) + "'";
                cSQL   += ")";

                // Each insert is committed on its own, so a failure here returns false with the
                // earlier rows already stored.
                if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                {
                    Send(oShellOkno, "Rollback");
                    return false;
                }

                else
                {
                    Send(oShellOkno, "Commit");
                }

                ((VO.DataServer)oSel).Skip( );
            }

            ((VO.DataServer)oSel)              .Close();
            oInfoOkno.Hide();
            // The totals are compared as Str(...,12,2) text, so differences under half a cent
            // disappear: 10.004 and 10.00 both give 10.00.
            if (Str(nSumaPredpis, 12, 2) != Str(nSuma2, 12, 2) || Str(nSumaSadzba, 12, 2) != Str(nSuma1, 12, 2)) 
            {
                if (Str(nSumaPredpis, 12, 2) != Str(nSuma2, 12, 2)) 
                {
                    OZT(new __Usual[] { "Chyba", "Suma PES predpis " + Str(nSumaPredpis, 12, 2) + " sa nerovná suma pes predpis zoznamu pre Excel " + Str(nSuma2, 12, 2) });
                }

                if (Str(nSumaSadzba, 12, 2) != Str(nSuma1, 12, 2)) 
                {
                    OZT(new __Usual[] { "Chyba", "Suma sadzba " + Str(nSumaSadzba, 12, 2) + " sa nerovná suma sadzba zoznamu pre Excel " + Str(nSuma1, 12, 2) });
                }
            }

            else
            {
                OZT(new __Usual[] { "Kontrola", "KOntrolná suma predpisu " + Str(nSumaPredpis, 12, 2) + " a sadzieb " + Str(nSumaSadzba, 12, 2) + " v PES sa rovná sume v súbore Excel" + "\r\n" + "Vytvorený súbor je v poriadku" });
            }

            // Declining still returns true and leaves the filled table in place without exporting
            // it.
            if (!(bool)OznamOtazka("Vytvorenie súboru Excel", "Chceš naozaj ?"))
            {
                return true;
            }

            // The export reads the table back sorted by priezvisko, then pcp.
            cFilter = "select * from PesRallaviaExcel order by priezvisko,pcp";
            SQLExportDoExcel(new __Usual[] { "PesRallaviaExcel", cFilter, true });
            return true;
        }
    }
}
