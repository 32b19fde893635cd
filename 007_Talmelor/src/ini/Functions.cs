/*
 * Builds a contract balance report in a SQL table. It empties or creates zmluvyzostbp2D, may let
 * the user narrow contracts to one location, and warns about dovpredpis rows that are not linked
 * to a contract. It then gathers contractors from the contract table named in G_FORMAT[0] and from
 * dovpredpis, sorts them by surname, and writes one main row per contractor plus continuation rows
 * for extra dovpredpis amounts and extra payments. Name and street come from evidpopl lookup
 * arrays loaded once before the loop. Globals supply the connection, the shell window and the
 * year, ks and evid filters.
 */
using XSharp;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

namespace TALMELOR {
/// <summary>
/// The Functions class.
/// </summary>
public static partial class Functions {
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "talmelor" })]
    public static __Usual BuildContractReport(params __Usual[] x) {
        int lrodcis = 0;
        string cOther = "";
        string cPath = "";
        string cTable = "";
        string cRok = "";
        bool lSuccess;
        SQLSelect oSqlTl;
        SQLSelect oSqlTl1;
        SQLSelect oSqlTl2;
        SQLSelect oSQlTl3;
        SQLSelect oSqlTl4;
        // Running por_cis counter shared by main and continuation rows, so numbering runs 1, 2, 3
        // and so on across the whole table in insert order.
        __Usual rok_suma = 0;
        __Usual pocet = 0;
        __Usual pozicia = 0;
        // Sum of zvysok over all dovpredpis rows of the current contractor; reset for each
        // contractor and written as saldo and saldo1 on that contractor's last row.
        __Usual zmluvca = 0;
        string cks = (string)Global.Functions.G_INDKS[0];
        __Usual rok_pom = 0;
        // Parallel buffers (amount with date or year) feeding continuation rows; they are padded
        // to one common length before writing and recreated after each contractor.
        __Array aUhradyDan = new __Array();
        __Array aUhradyDatum = new __Array();
        __Array aZostatokZvysok = new __Array();
        __Array aZostatokZvysokRok = new __Array();
        __Array aUhrDovPredpis = new __Array();
        __Array aDatUhrDovPredpis = new __Array();
        __Array aNedopl = new __Array();
        __Array aRokNedopl = new __Array();
        __Array aDovPredpis = new __Array();
        __Array aRok = new __Array();
        int p2;
        int p3;
        int rodcis_index;
        string lc = "";
        string lc2 = "";
        string cNotepad = "";
        __Array r;
        __Array r1;
        __Array r2;
        object oDialog;
        string cZoznam = "";
        int p;
        bool lNepriradene = false;
        // Rows of 9 values: rodcis, rodcis1, surname, vs, predmet, ucel, platnod, platndo, p_dan;
        // the zero-based indexes used in the loop rely on this order.
        __Array aZmluvcovia = new __Array();
        cTable = "zmluvyzostbp2D";
        // Cleared first so that when the location dialog is not shown, no pov_ucel filter applies.
        Global.Functions.G_PRE_PRENOS1 = "";
        // If the delete fails, the pending work is rolled back and the table is created with 22
        // columns. Each insert below fills these by position, so the column order here and the
        // value order in the inserts must stay in step.
        cPath = "delete from " + cTable;
        lSuccess = (bool)__InternalSend(Global.Functions.oShellOkno, "StmtExec", cPath, false);
        if (!lSuccess) {
            __InternalSend(Global.Functions.oShellOkno, "Rollback");
            cPath = "create table dbo." + cTable + " (";
            cPath += "[por_cis] [int] NOT NULL,";
            cPath += "[rodcis] [int] NOT NULL,";
            cPath += "[varsym] [char](10) NOT NULL,";
            cPath += "[poplatnik] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[ulica] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[rozhod] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[spos_uhrady] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[platnod] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[platndo] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[dan] [numeric](14, 2) NOT NULL,";
            cPath += "[uhrady] [numeric](14, 2) NOT NULL,";
            cPath += "[datuhr] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[roknedopl] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[nedopl] [numeric](14, 2) NOT NULL,";
            cPath += "[roknedoplp] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[nedoplp] [numeric](14, 2) NOT NULL,";
            cPath += "[uhr_nedopl] [numeric](14, 2) NOT NULL,";
            cPath += "[datuhr_nedopl] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[uhr_dovpredpis] [numeric](14, 2) NOT NULL,";
            cPath += "[datuhr_dovpredpis] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[saldo] [char](14) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            cPath += "[saldo1] [numeric](14, 2) NOT NULL";
            cPath += ")";
            lSuccess = (bool)__InternalSend(Global.Functions.oShellOkno, "StmtExec", cPath);
            if (!lSuccess) {
                __InternalSend(Global.Functions.oShellOkno, "Rollback");
                return __Usual._NIL;
            }
        }
        // Commits the delete or create before any report rows are inserted.
        __InternalSend(Global.Functions.oShellOkno, "Commit");
        UtilityFunctions.Functions.NaplnG_Zmluvy();
        // The location dialog appears only when G_ZMLUVY has more than one entry. The value it
        // leaves in G_PRE_PRENOS1 filters contracts by pov_ucel, and 'všetky' is turned into an
        // empty string meaning no filter.
        if (Len(Global.Functions.G_ZMLUVY) > 1) {
            oDialog = new DialogPredmetPribevex(Global.Functions.oShellOkno);
            IVarPut(oDialog, "Caption", "Zadaj miesto nájmu");
            __InternalSend(oDialog, "NaplnBox");
            __InternalSend(oDialog, "show");
            if (__StringEquals(Global.Functions.G_PRE_PRENOS1, "všetky")) {
                Global.Functions.G_PRE_PRENOS1 = "";
            }
            Global.Functions.G_TALMELOR_RP2HLAV = Global.Functions.G_PRE_PRENOS1;
        }
        // Finds dovpredpis rows for the selected years and ks whose rodcis2 is null or matches no
        // rodcis1 among that taxpayer's contracts, limited to evid taxpayers who do have a
        // contract.
        cOther = "select rodcis,priezvisko,rodcis2 from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + cks + "'";
        cOther += " and (rodcis2 is null ";
        cOther += " or convert(int,rodcis2) not IN (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=dovpredpis.rodcis))";
        cOther += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        cOther += " and rodcis IN (select rodcis from " + (string)Global.Functions.G_FORMAT[0] + ")";
        oSqlTl4 = new SQLSelect(cOther, Global.Functions.oSpojenie1);
        oSqlTl4.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlTl4)) {
            return false;
        }
        // BoF and EoF both true means an empty result; otherwise each row adds one line to the
        // list.
        if (!((bool)oSqlTl4.BoF && (bool)oSqlTl4.EoF)) {
            lNepriradene = true;
            while (!(bool)oSqlTl4.EoF) {
                cZoznam = cZoznam + "Dov.predpis Rodcis:" + Str(oSqlTl4.FIELDGET(ColumnNames._rodcis), 5) + "  Rodcis2:" + AllTrim((string)oSqlTl4.FIELDGET(ColumnNames._rodcis2)) + "\n";
                oSqlTl4.Skip();
            }
            oSqlTl4.Close();
        }
        if (lNepriradene) {
            // The list goes to nedopl2.txt in the temp folder and is opened in Notepad. A run
            // result from 1 to 32 is reported as an error, and the user is then still asked
            // whether to go on.
            MemoWrit(Global.Functions.G_TEMP_TXT + "\\nedopl2.txt", cZoznam);
            cNotepad = "notepad " + Global.Functions.G_TEMP_TXT + "\\nedopl2.txt";
            p = (int)__InternalSend(IVarGet(Global.Functions.oShellOkno, "Owner"), "run", cNotepad);
            if (p > 0 && p <= 32) {
                UtilityFunctions.Functions.OZT(cNotepad, "Chyba");
            }
            if (!(bool)UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Tabuľka nedoplatkov alebo dov.predpisov obsahuje nepriradené nedoplatky alebo dov.predpisy, chceš pokračovať?")) {
                return false;
            }
        }
        Global.Functions.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");
        // Loads evidpopl data for evid taxpayers who have a contract or a dovpredpis row. The
        // result is read three times from the top into lookup arrays: r holds rodcis and meno, r1
        // holds prav and titul, and r2 holds ulica and nazov, so one AScan position in r indexes
        // all three.
        cOther = "select rodcis,meno,titul,prav,ulica,nazov from evidpopl where rodcis in (" + Global.Functions.EvidStmt + ") ";
        cOther += " and (rodcis in (select rodcis from  " + (string)Global.Functions.G_FORMAT[0] + " ) or rodcis in (select rodcis from  dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + (string)Global.Functions.G_INDKS[0] + "'))";
        oSQlTl3 = new SQLSelect(cOther, Global.Functions.oSpojenie1);
        oSQlTl3.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSQlTl3)) {
            return false;
        }
        r = (__Array)oSQlTl3.GetLookupTable(oSQlTl3.RecCount, ColumnNames._rodcis, ColumnNames._meno);
        oSQlTl3.GoTop();
        r1 = (__Array)oSQlTl3.GetLookupTable(oSQlTl3.RecCount, ColumnNames._prav, ColumnNames._titul);
        oSQlTl3.GoTop();
        r2 = (__Array)oSQlTl3.GetLookupTable(oSQlTl3.RecCount, ColumnNames._ulica, ColumnNames._nazov);
        oSQlTl3.Close();
        // Selects contracts whose rodcis and rodcis1 pair, compared as str() concatenations,
        // appears as rodcis and rodcis2 in dovpredpis for the chosen years and ks. The optional
        // pov_ucel filter narrows them to the chosen location.
        cOther = "select * from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
        cOther += " and str(rodcis)+str(rodcis1) in (select str(rodcis)+str(rodcis2) from  dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + (string)Global.Functions.G_INDKS[0] + "')";
        if (!Empty(Global.Functions.G_PRE_PRENOS1)) {
            cOther = cOther + " and  pov_ucel='" + QuoteSql(Global.Functions.G_PRE_PRENOS1) + "'";
        }
        cOther += " order by priezvisko";
        oSqlTl = new SQLSelect(cOther, Global.Functions.oSpojenie1);
        oSqlTl.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlTl)) {
            return false;
        }
        while (!(bool)oSqlTl.EoF) {
            AAdd(aZmluvcovia, new __Array(new __Usual[] { oSqlTl.FIELDGET(ColumnNames._rodcis), oSqlTl.FIELDGET(ColumnNames._rodcis1), oSqlTl.FIELDGET(ColumnNames._priezvisko), oSqlTl.FIELDGET(ColumnNames._vs), oSqlTl.FIELDGET(ColumnNames._predmet), oSqlTl.FIELDGET(ColumnNames._ucel), oSqlTl.FIELDGET(ColumnNames._platnod), oSqlTl.FIELDGET(ColumnNames._platndo), oSqlTl.FIELDGET(ColumnNames._p_dan) }));
            oSqlTl.Skip();
        }
        oSqlTl.Close();
        // Taxpayers with dovpredpis rows but no contract are added with rodcis1 0, blank texts and
        // zero p_dan, so they still get a report row; their later dovpredpis and payment lookups
        // use rodcis2=0.
        cOther = "select * from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + (string)Global.Functions.G_INDKS[0] + "'";
        cOther += " and rodcis not in (select rodcis from " + (string)Global.Functions.G_FORMAT[0] + ")";
        cOther += " order by priezvisko";
        oSqlTl = new SQLSelect(cOther, Global.Functions.oSpojenie1);
        oSqlTl.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlTl)) {
            return false;
        }
        while (!(bool)oSqlTl.EoF) {
            AAdd(aZmluvcovia, new __Array(new __Usual[] { oSqlTl.FIELDGET(ColumnNames._rodcis), 0, oSqlTl.FIELDGET(ColumnNames._priezvisko), "", "", "", "", "", 0 }));
            oSqlTl.Skip();
        }
        oSqlTl.Close();
        /// funkcionalita klika Sor!! preusporiadanie poradia po priezvisko
        ASort(aZmluvcovia, __Usual._NIL, __Usual._NIL, new CodeBlockComparer(new Combiner<__Usual, __Usual, __Usual>((row1, row2) => (__Usual)Upper((string)((__Array)row1)[2]) <= (__Usual)Upper((string)((__Array)row2)[2])), " {|x, y| Upper(x[3]) <= Upper(y[3])}"));
        for (p2 = 1; p2 <= Len(aZmluvcovia); p2++) {
            pocet = pocet + 1;
            Global.Functions.oInfoOkno.info(Str(pocet, 5), "Celková zostava");
            zmluvca = 0;
            // The contract's rodcis1, matched below against dovpredpis.rodcis2.
            lrodcis = (int)aZmluvcovia[p2 - 1, 0];
            rodcis_index = (int)aZmluvcovia[p2 - 1, 1];
            lc = AllTrim((string)aZmluvcovia[p2 - 1, 2]);
            //nájde pozíciu v tabuľke čisel v EVIDPOPL
            pozicia = AScan(r, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis)), "{|x|x[1]=lrodcis}"));
            // A taxpayer missing from the evidpopl lookup stops the whole report after a message;
            // rows of earlier contractors were already committed.
            if (__Usual.__InexactEquals(pozicia, 0))
            {
                UtilityFunctions.Functions.OZT(lrodcis, "Neexistuje v EvidPopl");
                return false;
            }
            // When prav holds the string ".F.", meno is appended after a space and titul after a
            // comma, giving surname meno,titul.
            if (__Usual.__InexactEquals(r1[(int)pozicia - 1, 0], ".F."))
            {
                lc = lc + " " + AllTrim((string)r[(int)pozicia - 1, 1]);
                lc = lc + "," + AllTrim((string)r1[(int)pozicia - 1, 1]);
            }
            lc2 = AllTrim((string)r2[(int)pozicia - 1, 0]);
            rok_suma = rok_suma + 1;
            // Main row: por_cis, rodcis, varsym from vs, name, street, rozhod from predmet,
            // spos_uhrady from ucel, platnod, then platndo.
            cPath = "insert into " + cTable + " values(";
            cPath = cPath + AllTrim(Str(rok_suma, 5));
            cPath = cPath + "," + AllTrim(Str(lrodcis, 5));
            cPath += ",'" + QuoteSql(AllTrim((string)aZmluvcovia[p2 - 1, 3])) + "'";
            cPath += ",'" + QuoteSql(lc) + "'";
            cPath += ",'" + QuoteSql(lc2) + "'";
            cPath += ",'" + QuoteSql(AllTrim((string)aZmluvcovia[p2 - 1, 4])) + "'";
            cPath += ",'" + QuoteSql(AllTrim((string)aZmluvcovia[p2 - 1, 5])) + "'";
            cPath += ",'" + QuoteSql(AllTrim((string)aZmluvcovia[p2 - 1, 6])) + "'";
            // platndo takes the contract's end date only when platnod is filled; an empty platnod,
            // as for taxpayers without a contract, writes 'neurčitá'.
            if (!Empty(aZmluvcovia[p2 - 1, 6]))
            {
                cPath = cPath + ",'" + QuoteSql(AllTrim((string)aZmluvcovia[p2 - 1, 7])) + "'";
            }
            else
            {
                cPath = cPath + ",'neurčitá'";
            }
            // dan comes from p_dan, and StrTran turns a decimal comma into a point so the number
            // is a valid SQL literal. The next two appends set uhrady 0, datuhr blank, roknedopl
            // blank and nedopl 0.
            cPath = cPath + "," + StrTran(AllTrim(Str(aZmluvcovia[p2 - 1, 8])), ",", ".");
            cPath = cPath + ",0,' '";
            cPath += ",' ',0";
            // Reads dovpredpis rows for this rodcis and rodcis1. The first fills roknedoplp and
            // nedoplp on the main row, each further row goes to aDovPredpis and aRok, and the
            // zvysok of every row is added to zmluvca.
            cOther = "select rodcis,dovpredpis,rok,popis,zvysok from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + cks + "'";
            cOther = cOther + " and rodcis=" + AllTrim(Str(lrodcis));
            cOther = cOther + " and rodcis2=" + AllTrim(Str(rodcis_index));
            oSqlTl1 = new SQLSelect(cOther, Global.Functions.oSpojenie1);
            oSqlTl1.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlTl1))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            /// hrozilo chybové ukončenie pri brk
            if (oSqlTl1.RecCount > 0)
            {
                cRok = AllTrim((string)oSqlTl1.FIELDGET(ColumnNames._rok));
                cPath = cPath + ",'" + AllTrim((string)oSqlTl1.FIELDGET(ColumnNames._rok)) + "'";
                cPath = cPath + "," + StrTran(AllTrim(Str(oSqlTl1.FIELDGET(ColumnNames._dovpredpis), 14, 2)), ",", ".");
                zmluvca = zmluvca + oSqlTl1.FIELDGET(ColumnNames._zvysok);
                if (oSqlTl1.RecCount > 1)
                {
                    for (p3 = 2; p3 <= oSqlTl1.RecCount; p3++)
                    {
                        oSqlTl1.Skip();
                        AAdd(aDovPredpis, oSqlTl1.FIELDGET(ColumnNames._dovpredpis));
                        AAdd(aRok, AllTrim((string)oSqlTl1.FIELDGET(ColumnNames._rok)));
                        zmluvca = zmluvca + oSqlTl1.FIELDGET(ColumnNames._zvysok);
                    }
                }
            }
            else
            {
                // No dovpredpis row: roknedoplp is blank and nedoplp is 0.
                cPath = cPath + ",' ',0";
            }
            oSqlTl1.Close();
            // uhr_nedopl 0 and datuhr_nedopl blank on the main row.
            cPath += ",0,' '";
            // Reads druh 3 payments for this rodcis whose rodcis1 belongs to a dovpredpis row of
            // this contract, ordered by datprev read as a dd/mm/yyyy date (style 103). The first
            // payment fills uhr_dovpredpis and its date; later ones go to the buffers.
            cOther = "select rodcis,suma,datuhr,datprev from " + Global.Functions.G_DBUHRADY + " where kspopl='" + cks + "' and " + (string)Global.Functions.G_Okruh + " and druh='3'" + " and rodcis=" + AllTrim(Str(lrodcis)) + " and rodcis1 IN (select rodcis1 from dovpredpis where " + Global.Functions.G_RokPodmienka + " and rodcis=" + AllTrim(Str(lrodcis)) + " and rodcis2=" + AllTrim(Str(rodcis_index)) + ")";
            cOther += " order by convert(datetime,datprev,103)";
            oSqlTl2 = new SQLSelect(cOther, Global.Functions.oSpojenie1);
            oSqlTl2.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlTl2))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            if (oSqlTl2.RecCount > 0)
            {
                cPath = cPath + "," + StrTran(AllTrim(Str(oSqlTl2.FIELDGET(ColumnNames._suma), 14, 2)), ",", ".");
                cPath = cPath + ",'" + AllTrim((string)oSqlTl2.FIELDGET(ColumnNames._datprev)) + "'";
                if (oSqlTl2.RecCount > 1)
                {
                    for (p3 = 2; p3 <= oSqlTl2.RecCount; p3++)
                    {
                        oSqlTl2.Skip();
                        AAdd(aUhrDovPredpis, oSqlTl2.FIELDGET(ColumnNames._suma));
                        AAdd(aDatUhrDovPredpis, oSqlTl2.FIELDGET(ColumnNames._datprev));
                    }
                }
            }
            else
            {
                cPath = cPath + ",0,' '";
            }
            oSqlTl2.Close();
            // rok_pom becomes the longest buffer length, which is the number of continuation rows.
            // Example: 3 dovpredpis rows and 2 payments leave 2 extra dovpredpis and 1 extra
            // payment, so rok_pom is 2.
            rok_pom = Len(aUhradyDan);
            if (Len(aZostatokZvysok) > rok_pom)
            {
                rok_pom = Len(aZostatokZvysok);
            }
            if (Len(aUhrDovPredpis) > rok_pom)
            {
                rok_pom = Len(aUhrDovPredpis);
            }
            if (Len(aNedopl) > rok_pom)
            {
                rok_pom = Len(aNedopl);
            }
            if (Len(aDovPredpis) > rok_pom)
            {
                rok_pom = Len(aDovPredpis);
            }
            // With no continuation rows, saldo as text and saldo1 go on the main row; otherwise
            // they stay blank and 0 here and are written on the last continuation row.
            if (__Usual.__InexactEquals(rok_pom, 0))
            {
                cPath += ",'" + StrTran(AllTrim(Str(zmluvca, 14, 2)), ",", ".") + "'";
                cPath = cPath + "," + StrTran(AllTrim(Str(zmluvca, 14, 2)), ",", ".") + ")";
            }
            else
            {
                cPath += ",' ',0)";
            }
            // A failed insert hides the progress window, rolls back and ends the report with
            // false.
            lSuccess = (bool)__InternalSend(Global.Functions.oShellOkno, "StmtExec", cPath);
            if (!lSuccess)
            {
                Global.Functions.oInfoOkno.Hide();
                __InternalSend(Global.Functions.oShellOkno, "Rollback");
                return false;
            }
            if (rok_pom > 0)
            {
                // Every buffer is resized to rok_pom, and the new NIL slots are replaced below
                // with 0 and a blank date or year. aRok instead takes the year of the first
                // dovpredpis row. In the example above, the single extra payment is followed by a
                // 0 and ' ' slot.
                ASize(aUhradyDan, (uint)rok_pom);
                ASize(aUhradyDatum, (uint)rok_pom);
                ASize(aZostatokZvysok, (uint)rok_pom);
                ASize(aZostatokZvysokRok, (uint)rok_pom);
                ASize(aUhrDovPredpis, (uint)rok_pom);
                ASize(aDatUhrDovPredpis, (uint)rok_pom);
                ASize(aNedopl, (uint)rok_pom);
                ASize(aRokNedopl, (uint)rok_pom);
                ASize(aDovPredpis, (uint)rok_pom);
                ASize(aRok, (uint)rok_pom);
                for (p3 = 1; p3 <= rok_pom; p3++)
                {
                    if (__Usual.__InexactEquals(aUhradyDan[p3 - 1], __Usual._NIL))
                    {
                        aUhradyDan[p3 - 1] = 0;
                        aUhradyDatum[p3 - 1] = " ";
                    }
                    if (__Usual.__InexactEquals(aZostatokZvysok[p3 - 1], __Usual._NIL))
                    {
                        aZostatokZvysok[p3 - 1] = 0;
                        aZostatokZvysokRok[p3 - 1] = " ";
                    }
                    if (__Usual.__InexactEquals(aUhrDovPredpis[p3 - 1], __Usual._NIL))
                    {
                        aUhrDovPredpis[p3 - 1] = 0;
                        aDatUhrDovPredpis[p3 - 1] = " ";
                    }
                    if (__Usual.__InexactEquals(aNedopl[p3 - 1], __Usual._NIL))
                    {
                        aNedopl[p3 - 1] = 0;
                        aRokNedopl[p3 - 1] = " ";
                    }
                    if (__Usual.__InexactEquals(aDovPredpis[p3 - 1], __Usual._NIL))
                    {
                        aDovPredpis[p3 - 1] = 0;
                        aRok[p3 - 1] = cRok;
                    }
                }
                for (p3 = 1; p3 <= rok_pom; p3++)
                {
                    rok_suma = rok_suma + 1;
                    // Continuation row: por_cis continues the counter, rodcis is 0, the
                    // descriptive columns are empty, and then the buffered values at index p3-1
                    // follow in the table's column order.
                    cPath = "insert into " + cTable + " values(";
                    cPath += AllTrim(Str(rok_suma)) + ",";
                    cPath += "0,'',' ',' ',' ',''";
                    // Both branches leave platnod and platndo empty for continuation rows.
                    if (__StringEquals(Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
                    {
                        cPath += ",'',''";
                    }
                    else
                    {
                        cPath += ",'',''";
                    }
                    // dan is 0. After it come aUhradyDan and aUhradyDatum as uhrady and datuhr,
                    // aRokNedopl and aNedopl as roknedopl and nedopl, and aRok and aDovPredpis as
                    // roknedoplp and nedoplp. Then aZostatokZvysok and its year fill uhr_nedopl
                    // and datuhr_nedopl, and aUhrDovPredpis and its date fill the last two payment
                    // columns.
                    cPath += ",0,";
                    cPath += StrTran(AllTrim(Str(aUhradyDan[p3 - 1], 14, 2)), ",", ".");
                    cPath += ",'" + AllTrim((string)aUhradyDatum[p3 - 1]) + "'";
                    cPath += ",'" + AllTrim((string)aRokNedopl[p3 - 1]) + "'";
                    cPath += "," + StrTran(AllTrim(Str(aNedopl[p3 - 1], 14, 2)), ",", ".");
                    cPath += ",'" + AllTrim((string)aRok[p3 - 1]) + "'";
                    cPath += "," + StrTran(AllTrim(Str(aDovPredpis[p3 - 1], 14, 2)), ",", ".");
                    cPath += "," + StrTran(AllTrim(Str(aZostatokZvysok[p3 - 1], 14, 2)), ",", ".");
                    cPath += ",'" + AllTrim((string)aZostatokZvysokRok[p3 - 1]) + "'";
                    cPath += "," + StrTran(AllTrim(Str(aUhrDovPredpis[p3 - 1], 14, 2)), ",", ".");
                    cPath += ",'" + AllTrim((string)aDatUhrDovPredpis[p3 - 1]) + "'";
                    // Only the last continuation row carries the contractor's saldo and saldo1.
                    if (__Usual.__InexactEquals(p3, rok_pom))
                    {
                        cPath += ",'" + StrTran(AllTrim(Str(zmluvca, 14, 2)), ",", ".") + "'";
                        cPath = cPath + "," + StrTran(AllTrim(Str(zmluvca, 14, 2)), ",", ".") + ")";
                    }
                    else
                    {
                        cPath += ",' ',0)";
                    }
                    lSuccess = (bool)__InternalSend(Global.Functions.oShellOkno, "StmtExec", cPath);
                    if (!lSuccess)
                    {
                        Global.Functions.oInfoOkno.Hide();
                        __InternalSend(Global.Functions.oShellOkno, "Rollback");
                        return false;
                    }
                }
            }
            // A Commit is sent after each contractor. The buffers and rok_pom are then reset so
            // that no values carry over to the next contractor.
            __InternalSend(Global.Functions.oShellOkno, "Commit");
            aUhradyDan = new __Array();
            aUhradyDatum = new __Array();
            aZostatokZvysok = new __Array();
            aZostatokZvysokRok = new __Array();
            aUhrDovPredpis = new __Array();
            aDatUhrDovPredpis = new __Array();
            aNedopl = new __Array();
            aRokNedopl = new __Array();
            aDovPredpis = new __Array();
            aRok = new __Array();
            rok_pom = 0;
        }
        // Reached only after every contractor has been written.
        Global.Functions.oInfoOkno.Hide();
        return true;
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL literal; null gives an empty
    /// string.
    /// </summary>
    private static string QuoteSql(string value) {
        return value == null ? "" : value.Replace("'", "''");
    }
}
}
