/*
 * Collects payers whose summed outstanding balance in nedopl passes a limit, turns each of their
 * nonzero nedopl rows into a row array, and sorts those rows by debtor name. In "excel" mode it
 * also writes the rows into scratch SQL tables and exports them. NeplaticiZverejnenie drives the
 * run: AddDebtorsOver gathers payer ids, then a per-payer select builds the rows.
 * OpenCheckedSelect, ExecuteOrRollback and CommitShell wrap the queries and statements, so a
 * failure ends the run with false. In summary mode the detail table is grouped into
 * NeplaticiZverejnenieS, which ExportDebtorsByTaxType spreads into NeplaticiZverejnenieS1 columns
 * or ExportDebtorsSummary exports as it is.
 */
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Util = Utilities.Functions;
using Globals = Global.Functions;

public partial class TalmelorOkno : VO.DataWindow
{
    /// <summary>
    /// Arguments arrive by position. pDruh picks "web" or "excel"; any other value only builds rows
    /// and report text. pEvidobyv enables the residence check, pBlokujKS is raw SQL list text of ks
    /// values to exclude, and pSumarna switches to grouped output. Returns false as soon as a query
    /// or statement fails, and true otherwise, including when the user declines the export.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "pEvidobyv", "pBlokujKS", "pSumarna" })]
    public virtual __Usual NeplaticiZverejnenie(params __Usual[] args)
    {
        // Missing trailing arguments become NIL, so callers may pass fewer than four.
        int argCount = args == null ? 0 : args.Length;
        __Usual pDruh = argCount < 1 ? __Usual._NIL : args[0];
        __Usual pEvidobyv = argCount < 2 ? __Usual._NIL : args[1];
        __Usual pBlokujKS = argCount < 3 ? __Usual._NIL : args[2];
        __Usual pSumarna = argCount < 4 ? __Usual._NIL : args[3];
        string statement;
        string query;
        VO.DataServer select;
        __Array payers = new __Array(new __Usual[0]);
        __Array rows = new __Array(new __Usual[0]);
        __Float total = (__Float)0;

        // A NIL block list becomes an empty string so AppendDebtFilter's length test sees zero. It
        // is written back into args only when that slot exists.
        if (__Usual.__InexactEquals(pBlokujKS, __Usual._NIL))
        {
            pBlokujKS = "";
            if (argCount >= 3)
                args[2] = pBlokujKS;
        }

        if (__Usual.__InexactEquals(pDruh, "web"))
        {
            // If the OLE object's finit property is false, a message is shown but the run still
            // continues.
            object ole = new OleAutoObject("vs2008lib.vsclass+neplatici");
            if (!(bool)RT.IVarGet(ole, "finit"))
                Util.OZT("Chyba", "Bad aOLE:finit");
        }
        else if (__Usual.__InexactEquals(pDruh, "excel"))
        {
            // The drop result is discarded, so a table that does not exist yet does not stop the
            // run. The create statements below then start from empty tables.
            ExecuteShellStatement("drop table NeplaticiZverejnenie", false);

            // Only S1 is created here. NeplaticiZverejnenieS is made later by a select into, which
            // is why it is only dropped.
            if (IsFlagSet(pSumarna))
            {
                ExecuteShellStatement("drop table NeplaticiZverejnenieS", false);

                ExecuteShellStatement("drop table NeplaticiZverejnenieS1", false);

                // The column order must match the insert in ExportDebtorsByTaxType: payer id,
                // name, street, psc, city, then four amount columns that start at zero and are
                // later set by update.
                statement = "create table dbo.NeplaticiZverejnenieS1(";
                statement += "[rodcis] [int] not null,";
                statement += "[Neplatič] [char](60) not null,";
                statement += "[Ulica] [char](60) not null,";
                statement += "[Psč] [int] not null,";
                statement += "[Mesto] [char](60) not null,";
                statement += "[Pes] [numeric](12,2) not null,";
                statement += "[Verejné] [numeric](12,2) not null,";
                statement += "[Parkovanie] [numeric](12,2) not null,";
                statement += "[Alkohol] [numeric](12,2) not null";
                statement += ") ON [PRIMARY]";
                if (!ExecuteOrRollback(statement))
                    return false;
            }

            // id is an identity column, so the later insert without a column list supplies the
            // other nine values in exactly this order.
            statement = "create table dbo.NeplaticiZverejnenie(";
            statement += "[id] [int] identity,";
            statement += "[rodcis] [int] not null,";
            statement += "[rodcis1] [int] not null,";
            statement += "[neplatic] [char](60) not null,";
            statement += "[ulica] [char](60) not null,";
            statement += "[psc] [int] not null,";
            statement += "[mesto] [char](60) not null,";
            statement += "[rok] [char](4) not null,";
            statement += "[suma] [numeric](12,2) not null,";
            statement += "[popis] [char](40) not null";
            statement += ") ON [PRIMARY]";
            if (!ExecuteOrRollback(statement))
                return false;
            CommitShell();
        }

        // The Rok column appears only in detail mode because summary grouping drops rok and sums
        // across years.
        Globals.G_TALMELOR_RP2HLAV = "Neplatič" + Core.Space(32) + " Adresa" + Core.Space(37) + "Suma nedoplatku";
        if (!IsFlagSet(pSumarna))
            Globals.G_TALMELOR_RP2HLAV += " Rok ";
        Globals.G_TALMELOR_RP2HLAV += " Typ dane";

        Globals.G_TALMELOR_RP2NADPIS = "                     Zverejnenie zoznamu neplatičov\r\n";

        Globals.G_TALMELOR_RP2ORDER = "";
        Globals.oInfoOkno.info("Zverejnenie zoznamu neplatičov", "Čakaj - pracujem");

        // Payers with prav '.F.' need a sum above 160 and payers with '.T.' a sum above 1600. For
        // example, the second call queries "... prav='.T.' ... group by rodcis having
        // sum(zvysok)>1600", and its ids are appended after the first list.
        if (!AddDebtorsOver(".F.", "160", pBlokujKS, payers))
            return false;
        if (!AddDebtorsOver(".T.", "1600", pBlokujKS, payers))
            return false;

        for (int i = 1; i <= RT.Len(payers); i++)
        {
            int payerId = (int)payers[i - 1];
            string payerIdText = Core.AllTrim(RT.Str(payerId));
            // This uses the same year and block filters as AddDebtorsOver plus zvysok<>0. Since
            // the payer's sum passed the limit, at least one row exists, and the first row
            // supplies prav and rodcis1.
            query = "select * from nedopl where " + Globals.G_RokPodmienka + " and  rodcis=" + payerIdText + " and zvysok<>0";
            query = AppendDebtFilter(query, pBlokujKS);
            select = OpenCheckedSelect(query);
            if (select == null)
                return false;

            string prav = (string)select.FIELDGET(ControlSymbols._prav);
            int rodcis1 = (int)select.FIELDGET(ControlSymbols._rodcis1);
            string debtor;
            // For prav ".T." only the priezvisko field forms the name. Other payers get "surname
            // firstName title", each part trimmed.
            if (RT.__StringEquals(prav, ".T."))
            {
                debtor = Core.AllTrim((string)Util.SelectValueString("evidpopl", "priezvisko", "rodcis=" + payerIdText));
            }
            else
            {
                string surname = (string)Util.SelectValueString("evidpopl", "priezvisko", "rodcis=" + payerIdText);
                string firstName = (string)Util.SelectValueString("evidpopl", "meno", "rodcis=" + payerIdText);
                string title = (string)Util.SelectValueString("evidpopl", "titul", "rodcis=" + payerIdText);
                debtor = Core.AllTrim(surname) + " " + Core.AllTrim(firstName) + " " + Core.AllTrim(title);
                string birthNumber = Core.AllTrim((string)Util.SelectValueString("evidpopl", "rc", "rodcis=" + payerIdText));
                // The residence check runs only when the flag is set and rc is non-empty. For
                // example, "1234567890" is reformatted as "123456/7890" before the EVIDOBYV
                // lookup.
                if (IsFlagSet(pEvidobyv) && RT.Len(birthNumber) != 0)
                {
                    birthNumber = Core.Left(birthNumber, 6) + "/" + RT.SubStr(birthNumber, 7, 4);

                    string residence = (string)Util.SelectValueString(Globals.G_EVIDOBYV + ".dbo.EVIDOBYV", "POBYT", "rodcis='" + EscapeSqlText(birthNumber) + "'");

                    // A residence value of "Z", in any case, drops the whole payer, so none of its
                    // rows reach rows or total.
                    if (RT.__StringEquals(Core.Upper(residence), "Z"))
                    {
                        select.Skip();
                        continue;
                    }
                }
            }
            string street = Core.AllTrim((string)Util.SelectValueString("evidpopl", "ulica", "rodcis=" + payerIdText));
            string city = Core.AllTrim((string)Util.SelectValueString("evidpopl", "nazov", "rodcis=" + payerIdText));
            int psc = (int)Util.SelectValueNumeric("evidpopl", "psc", "rodcis=" + payerIdText);
            __Float overpayments = (__Float)0;
            while (!(bool)select.EoF)
            {
                __Float amount = (__Float)select.FIELDGET(ControlSymbols._zvysok);
                // In detail mode, negative remainders are not listed one by one but summed into
                // overpayments. In summary mode they stay as separate rows and take part in the
                // grouping.
                if (!IsFlagSet(pSumarna) && amount < (__Float)0)
                {
                    overpayments += amount;
                    select.Skip();
                    continue;
                }
                string year = Core.AllTrim((string)select.FIELDGET(ControlSymbols._rok));
                string description = Core.AllTrim((string)select.FIELDGET(ControlSymbols._popis));
                string reason = Core.AllTrim((string)select.FIELDGET(ControlSymbols._dovod));
                string constSymbol = Core.AllTrim((string)select.FIELDGET(ControlSymbols._ks));
                // The tax type text and its format are looked up by the row's ks within the
                // current year condition.
                string taxType = Core.AllTrim((string)Util.SelectValueString(Globals.GCISPRISTUP, "popis", Globals.G_RokPodmienka + " and ksymbol=" + constSymbol));
                string format = Core.AllTrim((string)Util.SelectValueString(Globals.GCISPRISTUP, "format", Globals.G_RokPodmienka + " and ksymbol=" + constSymbol));
                // The checks run in order, so "pok" wins over "sank". For example, popis "Pokuta
                // za parkovanie" makes taxType become taxType + "-pokuta". When neither matches, a
                // format containing ODTAH appends "-" plus the dovod text.
                if (Core.At("pok", Core.Lower(description)) != 0)
                    description = "-pokuta";
                else if (Core.At("sank", Core.Lower(description)) != 0)
                    description = "-sankčný úrok";
                else if (Core.At("ODTAH", Core.Upper(format)) != 0)
                    description = "-" + reason;
                else
                    description = "";
                taxType += description;
                // Row layout by zero-based index: 0 rodcis, 1 name, 2 street, 3 psc, 4 city, 5
                // amount, 6 year, 7 tax type, 8 rodcis1. The second pass and the excel insert read
                // these positions.
                RT.AAdd(rows, new __Array(new __Usual[] { select.FIELDGET(ControlSymbols._rodcis), debtor, street, psc, city, amount, year, taxType, rodcis1 }));
                total += amount;
                select.Skip();
            }
            // One extra row per payer carries the summed overpayments with an empty year. For
            // example, remainders of -20 and -5 give a single -25 row that is also added to total.
            if (!IsFlagSet(pSumarna) && overpayments != (__Float)0)
            {
                RT.AAdd(rows, new __Array(new __Usual[] { payerId, debtor, street, psc, city, overpayments, "", "Suma preplatkov", rodcis1 }));
                total += overpayments;
            }
            select.Close();
        }

        HideInfoWindow();
        // The total is right-aligned under the amount column after 81 spaces of padding.
        Globals.G_TALMELOR_RP2SUCET = Core.Space(81) + "Spolu:" + RT.Str(total, 12, 2);

        // The comparison delegate is built once and kept in CallbackCache.CompareDelegate, so
        // later runs reuse it.
        Combiner<__Usual, __Usual, __Usual> compareByName = CallbackCache.CompareDelegate;
        if (compareByName == null)
        {
            compareByName = new Combiner<__Usual, __Usual, __Usual>(CallbackCache.Instance.CompareByUpperName);
            CallbackCache.CompareDelegate = compareByName;
        }
        // The code block text describes sorting by upper-cased element 2 in X#'s 1-based indexing,
        // which is the debtor name.
        RT.ASort(rows, __Usual._NIL, __Usual._NIL, new CodeBlockComparer(compareByName, " {|x, y| Upper(x[2]) <= Upper(y[2])}"));

        for (int i = 1; i <= RT.Len(rows); i++)
        {
            __Array row = (__Array)rows[i - 1];
            int payerId = (int)row[0];
            int rodcis1 = (int)row[8];
            string debtor = (string)row[1];
            string street = (string)row[2];
            // psc is stored as a number, so it is turned back into text right-justified to width 5
            // with "0" fill.
            string pscText = (string)Util.rightJustify(Core.AllTrim(RT.Str(row[3])), 5, "0");
            string city = (string)row[4];
            __Float amount = (__Float)row[5];
            string year = (string)row[6];
            string description = (string)row[7];
            if (__Usual.__InexactEquals(pDruh, "excel"))
            {
                // Values follow the table order after the identity id: rodcis, rodcis1, name,
                // street, psc, city, rok, suma, popis. psc and the ids go in unquoted.
                statement = "insert into neplaticizverejnenie values(" + Core.AllTrim(RT.Str(payerId)) + "," + Core.AllTrim(RT.Str(rodcis1));
                statement += ",'" + EscapeSqlText(debtor) + "'";
                statement += ",'" + EscapeSqlText(street) + "'," + pscText;
                statement += ",'" + EscapeSqlText(city) + "'";
                statement += ",'" + EscapeSqlText(year) + "'";
                // Any comma that Str produces as a decimal separator becomes a dot. For example, "
                // 1234,50" turns into "   1234.50", the form an SQL numeric literal needs.
                statement += "," + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
                statement += ",'" + EscapeSqlText(description) + "'";
                statement += ")";
                // Each inserted row is committed at once, so a later failure rolls back only the
                // current statement.
                if (!ExecuteOrRollback(statement))
                    return false;
                CommitShell();
            }
            // Fixed-width report text: name 40, address 45, amount 12.2, year 4, tax type 50.
            if (!IsFlagSet(pSumarna))
            {
                string address = street + ", " + pscText + " " + city;
                string line = (string)Util.leftJustify(debtor, 40) + " " + (string)Util.leftJustify(address, 45) + " " + RT.Str(amount, 12, 2);
                line += " " + (string)Util.rightJustify(year, 4);
                line += " " + (string)Util.leftJustify(description, 50);
            }
        }

        if (__Usual.__InexactEquals(pDruh, "web"))
        {
            Util.OznamOtazka("Zverejnenie zoznamu neplatičov", "Chceš naozaj ?");
        }
        else if (__Usual.__InexactEquals(pDruh, "excel"))
        {
            // Declining the question returns true, because it is a user choice rather than an
            // error.
            if (!(bool)Util.OznamOtazka("Vytvorenie zoznamu neplatičov v tvare Excel", "Chceš naozaj ?"))
                return true;
            // Exporting depends on the global G_ExportDoExcel permission; otherwise only a notice
            // is shown.
            if (Globals.G_ExportDoExcel)
            {
                if (IsFlagSet(pSumarna))
                {
                    // select into creates NeplaticiZverejnenieS. The grouping leaves out rok and
                    // rodcis1, so amounts with the same payer and description are summed. For
                    // example, 100 for one year and 50 for another become one row of 150.
                    statement = "select rodcis,neplatic,ulica,psc,mesto,sum(suma) as suma,popis into neplaticizverejnenieS from neplaticizverejnenie";
                    statement += " group by rodcis,neplatic,ulica,psc,mesto,popis";
                    if (!ExecuteOrRollback(statement))
                        return false;
                    CommitShell();

                    // The G_VERSION value chooses between spreading amounts into tax-type columns
                    // and exporting the grouped table as it is.
                    if (RT.__StringEquals(Globals.G_VERSION, "Dralatix"))
                    {
                        if (!ExportDebtorsByTaxType())
                            return false;
                    }
                    else
                    {
                        if (!ExportDebtorsSummary())
                            return false;
                    }
                }
                else
                {
                    Util.SQLExportDoExcel("NeplaticiZverejnenie", "select neplatic,ulica,psc,mesto,suma,rok,popis from NeplaticiZverejnenie");
                }
            }
            else
            {
                Util.OZT("Upozornenie", "Nepovolený export do Excelu");
            }
        }

        return true;
    }

    /// <summary>
    /// Reads each grouped row of NeplaticiZverejnenieS and maps its description back to a ksymbol
    /// through GCISPRISTUP. An accepted symbol becomes a value in one payer row of S1 and adds to
    /// that column's running total; other symbols are only logged. It then lists S1 by name, sets
    /// the total line and exports S1. It relies on the empty S1 and the filled S created by
    /// NeplaticiZverejnenie.
    /// </summary>
    private static bool ExportDebtorsByTaxType()
    {
        __Float totalDog = (__Float)0;
        __Float totalPublic = (__Float)0;
        __Float totalParking = (__Float)0;
        __Float totalAlcohol = (__Float)0;
        string statement;

        VO.DataServer select = OpenCheckedSelect("select * from neplaticizverejnenieS order by rodcis");
        if (select == null)
            return false;
        Globals.G_TALMELOR_RP2HLAV = "Neplatič" + Core.Space(27) + " Adresa" + Core.Space(40);
        Globals.G_TALMELOR_RP2HLAV += "       Pes    Verejné Parkovanie    Alkohol";
        while (!(bool)select.EoF)
        {
            int payerId = (int)select.FIELDGET(ControlSymbols._rodcis);
            string payerIdText = Core.AllTrim(RT.Str(payerId));
            string debtor = Core.AllTrim((string)select.FIELDGET(ControlSymbols._neplatic));
            string street = Core.AllTrim((string)select.FIELDGET(ControlSymbols._ulica));
            int psc = (int)select.FIELDGET(ControlSymbols._psc);
            string pscText = (string)Util.rightJustify(Core.AllTrim(RT.Str(psc)), 5, "0");
            string city = Core.AllTrim((string)select.FIELDGET(ControlSymbols._mesto));
            __Float amount = (__Float)select.FIELDGET(ControlSymbols._suma);
            string description = Core.AllTrim((string)select.FIELDGET(ControlSymbols._popis));
            string constSymbol = Core.AllTrim((string)Util.SelectValueString(Globals.GCISPRISTUP, "ksymbol", Globals.G_RokPodmienka + " and popis='" + EscapeSqlText(description) + "'"));
            bool included;
            // From 2013 on, "02" is accepted in place of "31". "12", "13" and "32" are accepted in
            // every year.
            if (RT.Val(Globals.G_ROK) >= (__Usual)2013)
                included = RT.__StringEquals(constSymbol, "02") || RT.__StringEquals(constSymbol, "12") || RT.__StringEquals(constSymbol, "13") || RT.__StringEquals(constSymbol, "32");
            else
                included = RT.__StringEquals(constSymbol, "31") || RT.__StringEquals(constSymbol, "12") || RT.__StringEquals(constSymbol, "13") || RT.__StringEquals(constSymbol, "32");
            if (!included)
            {
                WriteUnassignedDebug(payerIdText, constSymbol, description);
                select.Skip();
                continue;
            }
            // The zero-filled S1 row is inserted only when the payer has none yet, so each payer
            // ends up with a single row.
            if (__Usual.__InexactEquals(Util.SelectPocet("neplaticizverejnenieS1", "rodcis=" + payerIdText), (__Usual)0))
            {
                statement = "insert into neplaticizverejnenieS1 values(" + payerIdText;
                statement += ",'" + EscapeSqlText(debtor) + "'";
                statement += ",'" + EscapeSqlText(street) + "'";
                statement += "," + pscText;
                statement += ",'" + EscapeSqlText(city) + "'";
                statement += ",0";
                statement += ",0";
                statement += ",0";
                statement += ",0";
                statement += ")";
                if (!ExecuteOrRollback(statement))
                    return false;
                CommitShell();
            }
            // The update sets the column to this amount rather than adding to it. 02 and 31 go to
            // pes, 12 to parkovanie, 13 to verejné, and 32 to alkohol.
            statement = "update neplaticizverejnenieS1 set ";
            if (RT.__StringEquals(constSymbol, "02"))
            {
                totalDog += amount;
                statement += "pes=" + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
            }
            else if (RT.__StringEquals(constSymbol, "31"))
            {
                totalDog += amount;
                statement += "pes=" + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
            }
            else if (RT.__StringEquals(constSymbol, "12"))
            {
                totalParking += amount;
                statement += "parkovanie=" + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
            }
            else if (RT.__StringEquals(constSymbol, "13"))
            {
                totalPublic += amount;
                statement += "verejné=" + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
            }
            else if (RT.__StringEquals(constSymbol, "32"))
            {
                totalAlcohol += amount;
                statement += "alkohol=" + RT.StrTran(RT.Str(amount, 12, 2), ",", ".");
            }
            else
            {
                WriteUnassignedDebug(payerIdText, constSymbol, description);
            }
            statement += " where rodcis=" + payerIdText;
            if (!ExecuteOrRollback(statement))
                return false;
            CommitShell();
            select.Skip();
        }
        select.Close();

        // The second pass reads the finished S1 rows ordered by name, and the header is set again
        // for this view.
        select = OpenCheckedSelect("select * from neplaticizverejnenieS1 order by Neplatič");
        if (select == null)
            return false;
        Globals.G_TALMELOR_RP2HLAV = "Neplatič" + Core.Space(27) + " Adresa" + Core.Space(40);
        Globals.G_TALMELOR_RP2HLAV += "       Pes    Verejné Parkovanie    Alkohol";
        while (!(bool)select.EoF)
        {
            string debtor = Core.AllTrim((string)select.FIELDGET(ControlSymbols._neplatič));
            string street = Core.AllTrim((string)select.FIELDGET(ControlSymbols._ulica));
            int psc = (int)select.FIELDGET(ControlSymbols._psč);
            string pscText = (string)Util.rightJustify(Core.AllTrim(RT.Str(psc)), 5, "0");
            string city = Core.AllTrim((string)select.FIELDGET(ControlSymbols._mesto));
            __Float dog = (__Float)select.FIELDGET(ControlSymbols._pes);
            __Float publicSpace = (__Float)select.FIELDGET(ControlSymbols._verejné);
            __Float parking = (__Float)select.FIELDGET(ControlSymbols._parkovanie);
            __Float alcohol = (__Float)select.FIELDGET(ControlSymbols._alkohol);
            string address = street + ", " + pscText + " " + city;
            // Layout widths: name 35, address 45, then four amounts each 10 wide with 2 decimals.
            string line = (string)Util.leftJustify(debtor, 35) + " " + (string)Util.leftJustify(address, 45) + " " + RT.Str(dog, 10, 2);
            line += " " + RT.Str(publicSpace, 10, 2);
            line += " " + RT.Str(parking, 10, 2);
            line += " " + RT.Str(alcohol, 10, 2);

            select.Skip();
        }
        select.Close();

        // The four running totals are placed under their columns after 74 spaces.
        Globals.G_TALMELOR_RP2SUCET = Core.Space(74) + "Spolu:  " + RT.Str(totalDog, 10, 2) + " " + RT.Str(totalPublic, 10, 2) + " " + RT.Str(totalParking, 10, 2) + " " + RT.Str(totalAlcohol, 10, 2);
        Util.SQLExportDoExcel("NeplaticiZverejnenieS1", "select Neplatič,Ulica,Psč,Mesto,Pes,Verejné,Parkovanie,Alkohol from neplaticizverejnenieS1 order by Neplatič", true);
        return true;
    }

    /// <summary>
    /// Formats each grouped row of NeplaticiZverejnenieS into fixed-width text (name 35, address
    /// 30, amount 10.2, description 40) and then exports the whole table. It is used in summary
    /// mode when G_VERSION does not match.
    /// </summary>
    private static bool ExportDebtorsSummary()
    {
        VO.DataServer select = OpenCheckedSelect("select * from neplaticizverejnenieS");
        if (select == null)
            return false;
        Globals.G_TALMELOR_RP2HLAV = "Neplatič" + Core.Space(27) + " Adresa" + Core.Space(25) + "Suma nedoplatku  Popis";
        while (!(bool)select.EoF)
        {
            string debtor = (string)select.FIELDGET(ControlSymbols._neplatic);
            string street = (string)select.FIELDGET(ControlSymbols._ulica);
            int psc = (int)select.FIELDGET(ControlSymbols._psc);
            string pscText = (string)Util.rightJustify(Core.AllTrim(RT.Str(psc)), 5, "0");
            string city = (string)select.FIELDGET(ControlSymbols._mesto);
            __Float amount = (__Float)select.FIELDGET(ControlSymbols._suma);
            string description = (string)select.FIELDGET(ControlSymbols._popis);
            string address = street + ", " + pscText + " " + city;
            string line = (string)Util.leftJustify(debtor, 35) + " " + (string)Util.leftJustify(address, 30) + " " + RT.Str(amount, 10, 2);
            line += " " + (string)Util.leftJustify(description, 40);

            select.Skip();
        }
        select.Close();
        Util.SQLExportDoExcel("NeplaticiZverejnenieS");
        return true;
    }

    /// <summary>
    /// Appends the rodcis of every payer whose summed zvysok, under the year condition, the given
    /// prav value and the debt filters, is strictly above limit. legalEntity and limit are pasted
    /// into the SQL as given.
    /// </summary>
    private static bool AddDebtorsOver(string legalEntity, string limit, __Usual blockedSymbols, __Array payers)
    {
        string query = "select rodcis,sum(zvysok) as zvysok from nedopl where " + Globals.G_RokPodmienka + " and prav='" + legalEntity + "'";
        query = AppendDebtFilter(query, blockedSymbols);
        query += " group by rodcis having sum(zvysok)>" + limit;
        VO.DataServer select = OpenCheckedSelect(query);
        if (select == null)
            return false;
        while (!(bool)select.EoF)
        {
            RT.AAdd(payers, (int)select.FIELDGET(ControlSymbols._rodcis));
            select.Skip();
        }
        select.Close();
        return true;
    }

    /// <summary>
    /// Adds the shared filters to a where clause. For example, blockedSymbols "'01','05'" appends "
    /// and ks not in ('01','05')". An empty list adds nothing.
    /// </summary>
    private static string AppendDebtFilter(string query, __Usual blockedSymbols)
    {
        if (RT.Len(blockedSymbols) != 0)
            query += " and ks not in (" + (string)blockedSymbols + ")";
        // For that G_VERSION value from 2013 on, the two listed typ values are also excluded.
        if (RT.__StringEquals(Globals.G_VERSION, "Dralatix") && RT.Val(Globals.G_ROK) >= (__Usual)2013)
            query += " and typ not in ('Automaty predajné','Automaty nevýherné')";
        return query;
    }

    /// <summary>
    /// Runs the query on oSpojenie1. When the error check fails, it hides the info window and
    /// returns null, which every caller turns into a false result.
    /// </summary>
    private static VO.DataServer OpenCheckedSelect(string query)
    {
        VO.SQLSelect select = new VO.SQLSelect(query, Globals.oSpojenie1);
        select.Execute();
        if (!(bool)Util.ShowSelError_xide(false, false, select))
        {
            HideInfoWindow();
            return null;
        }
        return select;
    }

    private static void HideInfoWindow()
    {
        ((VO.Window)Globals.oInfoOkno).Hide();
    }

    /// <summary>
    /// NIL counts as not set; any other value is cast to bool.
    /// </summary>
    private static bool IsFlagSet(__Usual flag)
    {
        return __Usual.__InexactNotEquals(flag, __Usual._NIL) && (bool)flag;
    }

    /// <summary>
    /// Forwards the arguments to StmtExec on the shell window through late-bound Send and returns
    /// its result as bool.
    /// </summary>
    private static bool ExecuteShellStatement(params __Usual[] arguments)
    {
        return (bool)RT.Send(Globals.oShellOkno, "StmtExec", arguments);
    }

    /// <summary>
    /// On failure it sends Rollback before returning false, so callers only need to return.
    /// </summary>
    private static bool ExecuteOrRollback(string statement)
    {
        if (ExecuteShellStatement(statement))
            return true;
        RT.Send(Globals.oShellOkno, "Rollback");
        return false;
    }

    private static void CommitShell()
    {
        RT.Send(Globals.oShellOkno, "Commit");
    }

    /// <summary>
    /// Logs a payer and constant symbol whose description fits no report column, instead of failing
    /// the run.
    /// </summary>
    private static void WriteUnassignedDebug(string payerIdText, string constSymbol, string description)
    {
        Util.debugwrite(1, "DEBUG_TLAČ", "NeplaticiZverejnenie", "VS:" + payerIdText + " KS:" + constSymbol, "Popis " + description + " nezaradený do zostavy - kontaktujte dodávateľa");
    }
}
