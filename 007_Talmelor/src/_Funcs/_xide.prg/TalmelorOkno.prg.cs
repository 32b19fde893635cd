/*
 * Builds Excel reports from the evidpopl records picked by Global.Functions.EvidStmt. Each report
 * recreates a scratch SQL table, fills it one row per record and passes a select of that table to
 * SQLExportDoExcel. TKOZalmezo1 writes name, DNR/IČO, obec, PSČ and street, ordered by surname.
 * TKOZalmezo writes street and number split apart, name, phone, email and a summed count, ordered
 * by street. Every DDL and insert statement goes through ShellSend and is committed on its own, so
 * rows written before a failure stay in the table.
 */
using XSharp;
using VO;

public partial class TalmelorOkno : VO.DataWindow
{
    //Stupavská excel zostava
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual TKOZalmezo1(params __Usual[] args)
    {
        string y;
        string cSelect;
        string csTabulka;
        VO.SQLSelect oPopl;
        TestOznam oWindow;

        // The wait window is shown before any SQL runs, so info can update its text while the work
        // goes on.
        oWindow = new TestOznam();
        oWindow.Show();

        csTabulka = "dbo.ZalmezoExcel";
        cSelect = "drop table " + csTabulka;
        // The drop result is not checked, so a table missing from an earlier run does not stop the
        // report; only the create below must succeed.
        ShellSend("StmtExec", cSelect, false);

        // This column order must match the value order of the insert in the loop, because the
        // insert names no columns.
        cSelect = "create table " + csTabulka + " ([Meno Priezvisko] char(131),[DNR/IČO] char(12),Obec char(60),[PSČ] char(6),Ulica char(100)";
        cSelect = cSelect + ")";

        if (!(bool)ShellSend("StmtExec", cSelect))
        {
            // If the table cannot be created, the method rolls back and returns false, and no
            // report is exported.
            ShellSend("Rollback");
            return false;
        }

        ShellSend("Commit");
        // Only the wait message text depends on G_THINK.
        if (Global.Functions.G_THINK)
        {
            oWindow.info("TKO - Excel", "THINK   Čakaj - pracujem");
        }
        else
        {
            oWindow.info("TKO - Excel", "Čakaj - pracujem");
        }

        y = "select * from evidpopl";
        // EvidStmt is spliced in as the IN list, so it must be SQL that yields rodcis values.
        y = y + " where rodcis in (" + Global.Functions.EvidStmt + ")";
        y = y + " order by Priezvisko ";
        oPopl = new VO.SQLSelect(y, Global.Functions.oSpojenie1);
        oPopl.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oPopl))
        {
            oWindow.EndWindow();
            UtilityFunctions.Functions.OZT("TKOZalmezo-ShowSelError", y);
            return false;
        }
        // EoF and BoF both true means the select returned no rows; the query text is passed to OZT
        // and nothing is exported.
        if ((bool)oPopl.EoF && (bool)oPopl.BoF)
        {
            oWindow.EndWindow();
            UtilityFunctions.Functions.OZT("TKOZalmezo-žiaden záznam", y);
            oPopl.Close();
            return false;
        }

        while (!(bool)oPopl.EoF)
        {
            string cDnr = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._rc));
            // A trimmed value shorter than two characters, such as "5", is written as an empty
            // DNR/IČO.
            if (XSharp.RT.Functions.Len(cDnr) < 2)
            {
                cDnr = "";
            }
            string cNazov = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._nazov));
            string cPrav = (string)oPopl.FIELDGET(ControlSymbols._prav);
            // A prav value of ".T." marks the record as PO; any other value, including an empty
            // one, gives FO.
            cPrav = XSharp.RT.Functions.__StringEquals(cPrav, ".T.") ? "PO" : "FO";
            string cPriezvisko = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._priezvisko));
            string cMeno = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._meno));
            string cCeleMeno;
            // PO uses the surname field alone as the full name, while FO joins surname and meno,
            // so "X" and "Y" give "X Y".
            if (cPrav == "PO")
            {
                cCeleMeno = cPriezvisko;
            }
            else
            {
                cCeleMeno = cPriezvisko + " " + cMeno;
            }
            // psc is numeric, so Str turns it into text and AllTrim removes the left padding that
            // Str adds.
            string cPsc = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oPopl.FIELDGET(ControlSymbols._psc)));
            string cUlica = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._ulica));

            cSelect = "insert into " + csTabulka + " values ('" + SqlText(cCeleMeno) + "','" + SqlText(cDnr) + "','" + SqlText(cNazov) + "','" + SqlText(cPsc) + "','" + SqlText(cUlica) + "')";
            if (!(bool)ShellSend("StmtExec", cSelect))
            {
                ShellSend("Rollback");
                return false;
            }
            // Each insert is committed alone, so a failure rolls back only the current row.
            ShellSend("Commit");

            oPopl.Skip();
        }
        oPopl.Close();
        oWindow.EndWindow();

        // The export reads the whole scratch table, which keeps its rows until the next run drops
        // it.
        UtilityFunctions.Functions.SQLExportDoExcel("ExcelZalmezo", "select * from " + csTabulka, true);
        return true;
    }

    //Stupavská zostava
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual TKOZalmezo(params __Usual[] args)
    {
        string y;
        string cSelect;
        string csTabulka;
        VO.SQLSelect oPopl;
        TestOznam oWindow;

        oWindow = new TestOznam();
        oWindow.Show();

        csTabulka = "dbo.TKOZalmezo";
        cSelect = "drop table " + csTabulka;
        ShellSend("StmtExec", cSelect, false);

        cSelect = "create table " + csTabulka + " (Ulica char(50),Cislo char(10),Nazov char(100),Telefon char(60),Email char(100),Pocet char(10)";
        cSelect = cSelect + ")";

        if (!(bool)ShellSend("StmtExec", cSelect))
        {
            ShellSend("Rollback");
            return false;
        }

        ShellSend("Commit");
        if (Global.Functions.G_THINK)
        {
            oWindow.info("TKO - Excel", "THINK   Čakaj - pracujem");
        }
        else
        {
            oWindow.info("TKO - Excel", "Čakaj - pracujem");
        }

        y = "select * from evidpopl";
        y = y + " where rodcis in (" + Global.Functions.EvidStmt + ")";
        y = y + " order by ulica";
        oPopl = new VO.SQLSelect(y, Global.Functions.oSpojenie1);
        oPopl.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oPopl))
        {
            oWindow.EndWindow();
            UtilityFunctions.Functions.OZT("TKOZalmezo-ShowSelError", y);
            return false;
        }
        if ((bool)oPopl.EoF && (bool)oPopl.BoF)
        {
            oWindow.EndWindow();
            UtilityFunctions.Functions.OZT("TKOZalmezo-žiaden záznam", y);
            oPopl.Close();
            return false;
        }

        while (!(bool)oPopl.EoF)
        {
            string cTmst = (string)oPopl.FIELDGET(ControlSymbols._tmst);
            // rodcis is read as an int and formatted with Str to build the filter for the count
            // lookup.
            int nRodcis = (int)oPopl.FIELDGET(ControlSymbols._rodcis);
            string cPrav = (string)oPopl.FIELDGET(ControlSymbols._prav);
            cPrav = XSharp.RT.Functions.__StringEquals(cPrav, ".T.") ? "PO" : "FO";

            string cPocet;
            if (cPrav == "FO")
            {
                // Only FO records get a count: sum(pocet) from the table named "Odpady" plus
                // G_ROK. For example, rodcis 123 gives the filter "rodcis=123".
                __Usual nPocet = UtilityFunctions.Functions.SelectValueNumeric("Odpady" + Global.Functions.G_ROK, "sum(pocet) as pocet", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)));
                cPocet = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPocet));
            }
            else
            {
                // For PO the value is the SQL literal '' itself, because cPocet is appended to the
                // insert without quotes; an FO count goes in as a bare number.
                cPocet = "''";
            }

            string cPriezvisko = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._priezvisko));
            string cMeno = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._meno));
            string cNazov;
            if (cPrav == "PO")
            {
                cNazov = cPriezvisko;
            }
            else
            {
                cNazov = cPriezvisko + " " + cMeno;
            }

            // The email comes from a separate email table, matched on this record's tmst.
            string cEmail = XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString("email", "email", "tmst='" + SqlText(cTmst) + "'"));

            string cUlica = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._ulica));
            // The array from RozdelUlicu is read as the street at index 0 and the house number at
            // index 1, which fill the Ulica and Cislo columns.
            XSharp.__Array aUlica = (XSharp.__Array)UtilityFunctions.Functions.RozdelUlicu(cUlica);
            cUlica = (string)aUlica[0];
            string cCislo = (string)aUlica[1];

            string cTelefon = XSharp.Core.Functions.AllTrim((string)oPopl.FIELDGET(ControlSymbols._telefon));

            // The values follow the create statement's column order, and the closing parenthesis
            // is added on the next line.
            cSelect = "insert into " + csTabulka + " values ('" + SqlText(cUlica) + "','" + SqlText(cCislo) + "','" + SqlText(cNazov) + "','" + SqlText(cTelefon) + "','" + SqlText(cEmail) + "'," + cPocet;
            cSelect = cSelect + ")";

            if (!(bool)ShellSend("StmtExec", cSelect))
            {
                ShellSend("Rollback");
                return false;
            }
            ShellSend("Commit");

            oPopl.Skip();
        }
        oPopl.Close();
        oWindow.EndWindow();

        UtilityFunctions.Functions.SQLExportDoExcel("TKOZalmezo", "select * from " + csTabulka, true);
        return true;
    }

    /// <summary>
    /// Makes a late-bound call of cMethod on Global.Functions.oShellOkno and forwards aArgs
    /// unchanged, so every StmtExec, Commit and Rollback in both reports goes to that one object
    /// and shares its state.
    /// </summary>
    private static __Usual ShellSend(string cMethod, params __Usual[] aArgs)
    {
        return XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, cMethod, aArgs);
    }
}
