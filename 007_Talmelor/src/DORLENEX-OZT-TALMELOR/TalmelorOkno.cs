/*
 * Builds an Excel export of waste-collection payers. It recreates a work table, reads each
 * selected row from the year's odpady table, and looks up name, address, phone, email and ID-card
 * data per rodcis. Each result is written as a row of the work table, and the finished table is
 * handed to SQLExportDoExcel. A progress window stays open during the loop, and any failed
 * statement rolls back and returns false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using XSharp;
using XSharp.Internal;


using VO;


using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class TalmelorOkno : DataWindow
{
    
    /// <summary>
    /// Returns true only after every row is inserted and the export is started. It returns false on
    /// a failed create or insert, a select error, or an empty selection.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual ExportTkoToExcel(params __Usual[] x)
    {
        string hSQL = "";
        string hTable = "";
        string hT = "";
        string hRod = "";
        SQLSelect oSel1;
        int nRodcis, nPsc;
        TestOznam oAUHodnota;
        string hMeno = "";
        string hPriezvisko = "";
        string hMiesto = "";
        string hUlica = "";
        string hEmail = "";
        string hNazov = "";
        string hPsc = "";
        string hAdresa = "";
        string hOP = "";
        string hTelefon = "";
        string hStojisko = "";
        oAUHodnota = new TestOznam();
        oAUHodnota.Show();
        hTable = "dbo.TKOTelverel";
        // The old table is dropped first so that each run starts empty. This call's result is not
        // checked, so a missing table does not stop the export.
        hSQL = "drop table " + hTable;
        oShellOkno.StmtExec(hSQL, false);
        hSQL = "create table " + hTable;
        hSQL = hSQL + " ([PČ] int identity,VS int,Priezvisko char(100),adresa char(100),[stojisko] char(50),[telefón] char(40),Email char(100),OP char(12), Podpis char(30),Poznámka char(30)";
        hSQL = hSQL + ")";

        if (!oShellOkno.StmtExec(hSQL)){
            oShellOkno.Rollback();
            return false;
        }
        oShellOkno.Commit();

        if (G_THINK)
            oAUHodnota.info("TKO - Excel", "THINK   Čakaj - pracujem");
        else
            oAUHodnota.info("TKO - Excel", "Čakaj - pracujem");


        // The source table name carries the year suffix G_ROK. EvidStmt supplies the rodcis list
        // that limits the rows.
        hSQL = "select * from odpady" + G_ROK;
        hSQL = hSQL + " where rodcis in (" + EvidStmt + ")";
        hSQL = hSQL + " order by priezvisko";

        oSel1 = new SQLSelect(hSQL, oSpojenie1);
        oSel1.Execute();

        if (!ShowSelError_xide(false, false, oSel1)) {
            oAUHodnota.EndWindow();
            OZT("TKOTelverel-ShowSelError", hSQL);
            return false;
        }
        // EoF and BoF are both set only when the select returned no rows.
        if (oSel1.EoF && oSel1.BoF)
        {
            oAUHodnota.EndWindow();
            OZT("TKOTelverel-žiaden záznam", hSQL);
            oSel1.Close();

            return false;
        }


        while (!oSel1.EoF){
            nRodcis = (int)oSel1.FIELDGET(ControlSymbols._rodcis);
            // tmst is the key into the email table, while the other person fields are read from
            // evidpopl by rodcis.
            hT = (string)SelectValueString("evidpopl", "tmst", "rodcis=" + AllTrim(Str(nRodcis)));
            hRod = (string)SelectValueString("evidpopl", "prav", "rodcis=" + AllTrim(Str(nRodcis)));
            // A prav value of ".T." marks a legal entity (PO), which gets the surname field alone
            // as its name. Anything else is FO, giving "surname firstname".
            hRod = AllTrim(hRod) == ".T." ? "PO" : "FO";
            hPriezvisko = AllTrim((string)SelectValueString("evidpopl", "priezvisko", "rodcis=" + AllTrim(Str(nRodcis))));
            hMeno = AllTrim((string)SelectValueString("evidpopl", "meno", "rodcis=" + AllTrim(Str(nRodcis))));
            if (hRod == "PO")
                hNazov = hPriezvisko;
            else
                hNazov = hPriezvisko + " " + hMeno;
            hEmail = AllTrim((string)SelectValueString("email", "email", "tmst='" + EscapeSqlText(hT) + "'"));
            hOP = AllTrim((string)SelectValueString("email", "cisloOP", "tmst='" + EscapeSqlText(hT) + "'"));
            hUlica = AllTrim((string)SelectValueString("evidpopl", "ulica", "rodcis=" + AllTrim(Str(nRodcis))));
            hMiesto = AllTrim((string)SelectValueString("evidpopl", "nazov", "rodcis=" + AllTrim(Str(nRodcis))));
            nPsc = (int)SelectValueNumeric("evidpopl", "psc", "rodcis=" + AllTrim(Str(nRodcis)));
            hPsc = AllTrim(Str(nPsc));
            // For example, ulica "Nova 1", psc 4001 and nazov "Mesto" give "Nova 1,4001 Mesto".
            hAdresa = hUlica + "," + hPsc + " " + hMiesto;
            hTelefon = AllTrim((string)SelectValueString("evidpopl", "telefon", "rodcis=" + AllTrim(Str(nRodcis))));
            // The stojisko column comes from the odpady row's ulica, not from evidpopl.
            hStojisko = AllTrim((string)oSel1.FIELDGET(ControlSymbols._ulica));

            // No column list is given, so the values fill the columns after the identity PČ in
            // order. Podpis and Poznámka stay empty.
            hSQL = "insert into " + hTable + " values (" + AllTrim(Str(nRodcis))
                + ",'" + EscapeSqlText(hNazov)
                + "','" + EscapeSqlText(hAdresa)
                + "','" + EscapeSqlText(hStojisko)
                + "','" + EscapeSqlText(hTelefon)
                + "','" + EscapeSqlText(hEmail)
                + "','" + EscapeSqlText(hOP)
                + "','',''";
            hSQL = hSQL + ")";

            if (!oShellOkno.StmtExec(hSQL)){
                oShellOkno.Rollback();
                return false;
            }
            // Each row is committed on its own, so a later failure keeps the rows already
            // inserted.
            oShellOkno.Commit();
            oSel1.Skip();
        }
        oSel1.Close();
        oAUHodnota.EndWindow();
        SQLExportDoExcel("TKOFO", "select * from " + hTable, true);

        return true;
    }

}
