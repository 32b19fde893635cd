/*
 * Rebuilds the Casta_Odpady SQL table from the report year's Odpady rows and exports it to Excel.
 * The table is dropped and recreated through oShellOkno, and the source rows are read through
 * oSpojenie1. Each source row becomes one inserted row: its container count goes into the column
 * for its container size, and its pickup count sets one of four frequency flags. Each insert is
 * committed on its own, and the Excel export runs only after every row has been written.
 */
using XSharp;
using XSharp.RT;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

public partial class TalmelorOkno : DataWindow {
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Casta_Odpady(params __Usual[] x)
    {
        string lcSql;
        string cSql;
        SQLSelect oSelect;
        string kUlica, kcislohosp, kdruhnadoby;
        int kObvod, kObvod1, kpocetnadob, kPocetVyvozov;
        __Array aUlica;
        int k90, k130, k240, k1100;
        int k18, k26, k13, kiny;

        // Drops any existing table so the create below can succeed; the result of this call is not
        // checked.
        Send(oShellOkno, "StmtExec", "drop table Casta_odpady", false);
        lcSql = "create table dbo.Casta_Odpady(";
        lcSql += "[Názov ulice] [char](150) not null";
        lcSql += ",[Číslo domu] [char](10) not null";
        lcSql += ",[Počet FO 90l] [int] not null";
        lcSql += ",[Počet PO 240l] [int] not null";
        lcSql += ",[Počet Chatári 130l] [int] not null";
        lcSql += ",[Počet PO 1100l] [int] not null";
        lcSql += ",[Frekvencia 18] int not null";
        lcSql += ",[Frekvencia_26] int not null";
        lcSql += ",[Frekvencia 13] int not null";
        lcSql += ",[Frekvencia iná] int not null";
        lcSql += ",[Identifikator] [char](20) not null";
        lcSql += ") ON [PRIMARY]";
        // If the create fails, the method rolls back and returns false before the progress window
        // is shown.
        if (!(bool)Send(oShellOkno, "StmtExec", lcSql))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }
        Send(oShellOkno, "Commit");
        G_TALMELOR_RP2HLAV = "Zostava ODPADY";
        oInfoOkno.info("Zostava Odpady", "Čakaj - pracujem");
        // The aliases PocetVyvozov and pocetnadob must match the symbols read in the loop. The
        // table name takes ReportYear as a suffix, and only rows with a non-empty container type
        // are read.
        lcSql = "select rodcis,rodcis1,druhnadoby,pocet as PocetVyvozov,stolicky as pocetnadob,ulica";
        lcSql += " from Odpady" + ReportYear;
        lcSql += " where Len(druhnadoby)>0";
        lcSql += " order by priezvisko";
        oSelect = new SQLSelect(lcSql, oSpojenie1);
        oSelect.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSelect))
        {
            oInfoOkno.Hide();
            return false;
        }
        // EoF and BoF both true means the query returned no rows, so the query text is reported
        // and the cursor is closed.
        if ((bool)oSelect.EoF && (bool)oSelect.BoF)
        {
            oInfoOkno.Hide();
            UtilityFunctions.Functions.OZT("Chyba-žiaden záznam", lcSql);
            oSelect.Close();
            return false;
        }
        while (!(bool)oSelect.EoF)
        {
            kObvod        = (int)oSelect.FIELDGET(ControlSymbols._rodcis);
            kObvod1       = (int)oSelect.FIELDGET(ControlSymbols._rodcis1);
            kpocetnadob   = (int)oSelect.FIELDGET(ControlSymbols._pocetnadob);
            kUlica        = AllTrim((string)oSelect.FIELDGET(ControlSymbols._ulica));
            // RozdelUlicu returns an array whose element 0 goes into the street-name column and
            // element 1 into the house-number column.
            aUlica        = (__Array)UtilityFunctions.Functions.RozdelUlicu(kUlica);
            kUlica        = (string)aUlica[0];
            kcislohosp    = (string)aUlica[1];
            kdruhnadoby   = AllTrim((string)oSelect.FIELDGET(ControlSymbols._druhnadoby));
            kPocetVyvozov = (int)oSelect.FIELDGET(ControlSymbols._pocetvyvozov);
            k90   = 0;
            k130  = 0;
            k240  = 0;
            k1100 = 0;
            // Only the matching size column gets the container count and the other three stay 0.
            // An unknown type shows a notice, but the row is still inserted with all four counts
            // at 0.
            if (kdruhnadoby == "90")
            {
                k90 = kpocetnadob;
            }
            else if (kdruhnadoby == "130")
            {
                k130 = kpocetnadob;
            }
            else if (kdruhnadoby == "240")
            {
                k240 = kpocetnadob;
            }
            else if (kdruhnadoby == "1100")
            {
                k1100 = kpocetnadob;
            }
            else
            {
                UtilityFunctions.Functions.OZT("Oznam", "Neznámy typ nádoby " + kdruhnadoby);
            }
            k18  = 0;
            k26  = 0;
            k13  = 0;
            kiny = 0;
            // Exactly one of the four flags becomes 1. For example, 18 pickups sets k18, and 52
            // sets kiny.
            if (kPocetVyvozov == 18)
            {
                k18 = 1;
            }
            else if (kPocetVyvozov == 26)
            {
                k26 = 1;
            }
            else if (kPocetVyvozov == 13)
            {
                k13 = 1;
            }
            else
            {
                kiny = 1;
            }
            // Values are inserted by position, so their order must match the create statement,
            // where 240l comes before 130l. Single quotes in the text values are doubled.
            cSql = "insert into Casta_Odpady values('";
            cSql += (kUlica ?? "").Replace("'", "''") + "','" + (kcislohosp ?? "").Replace("'", "''") + "'";
            cSql += "," + AllTrim(Str(k90));
            cSql += "," + AllTrim(Str(k240));
            cSql += "," + AllTrim(Str(k130));
            cSql += "," + AllTrim(Str(k1100));
            cSql += "," + AllTrim(Str(k18));
            cSql += "," + AllTrim(Str(k26));
            cSql += "," + AllTrim(Str(k13));
            cSql += "," + AllTrim(Str(kiny));
            // Builds Identifikator as rodcis/rodcis1/ReportYear, for example "12/3/" followed by
            // the year.
            cSql += ",'" + AllTrim(Str(kObvod)) + "/" + AllTrim(Str(kObvod1)) + "/" + ReportYear + "'";
            cSql += ")";
            if (!(bool)Send(oShellOkno, "StmtExec", cSql))
            {
                Send(oShellOkno, "Rollback");
                return false;
            }
            // Rows are committed one at a time, so rows inserted before a failed insert stay in
            // the table.
            Send(oShellOkno, "Commit");
            oSelect.Skip();
        }
        oSelect.Close();
        oInfoOkno.Hide();
        // Exports the whole table sorted by its first column, the street name.
        UtilityFunctions.Functions.SQLExportDoExcel("Casta_Odpady", "select * from Casta_Odpady order by 1", true);
        return true;
    }
}
