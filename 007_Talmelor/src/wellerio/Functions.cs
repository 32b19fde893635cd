/*
 * Rebuilds the zmluvyzostbp2 table by deleting all its rows and inserting one row per surviving
 * entry of aStavovaZostavaPoplatnik. Zmluvybp2Insert first appends a row to that array for each
 * entry of aStavovaZostavaUhrady, then sorts it so rows sharing the same column-2 key lie
 * together. Each row then takes the first still-unused matching row from aStavovaZostavaPredpis,
 * from each of two kinds of aStavovaZostavaUhrady entries, and from aStavovaZostavaNedopl. Used
 * source rows are marked with -1 in column 1, so later rows with the same key get the next match.
 * The 1-based helpers Prvok and NastavPrvok do all the array reads and writes, and every SQL
 * statement is committed on its own through oShellOkno.
 */
using System;
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

#pragma warning disable 1591

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns true after all inserts succeed, or false as soon as one statement fails. It
        /// reads and changes the shared aStavovaZostava arrays in place, so it is not repeatable
        /// without rebuilding them.
        /// </summary>
        public static __Usual Zmluvybp2Insert(params __Usual[] aArgs)
        {
            uint i;
            string cSQLPrik;
            string cPoradcislo;
            string cCislo = "";
            string cVs = "";
            string cRokZaklzost;
            string cUcel;
            string cDphSaz = "";
            string cMena;
            string cVsMeny;
            uint iPos;
            uint iPosP;
            uint iPosD;
            uint nPocet;
            int luhrrodcis;
            int lrodcis;
            __Float fPom;
            __Float fOstatok;
            bool lLzaplat;

            // The delete is committed before any insert. A later failure therefore leaves the
            // table empty or partly filled, not restored.
            cSQLPrik = "delete from zmluvyzostbp2";
            if (!(bool)RT.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { cSQLPrik }))
            {
                ((VO.Window)Global.Functions.oInfoOkno).Hide();
                // On failure the info window is hidden, the open work is rolled back and the
                // method stops.
                RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
                return false;
            }
            else
            {
                RT.__InternalSend(Global.Functions.oShellOkno, "Commit", new __Usual[0]);
            }

            fPom = (__Float)0;
            lLzaplat = false;
            // nPocet keeps the count from before the appends, so appended rows are numbered after
            // the existing ones. With 10 existing rows, uhrady entry 3 gets number 13.
            nPocet = RT.Len(aStavovaZostavaPoplatnik);
            for (i = 1; i <= RT.Len(aStavovaZostavaUhrady); i++)
            {
                luhrrodcis = (int)Prvok(aStavovaZostavaUhrady, i, 1);
                // This finds the first row with the same key and a non-empty column 4, so its year
                // and purpose can be copied into the appended row.
                iPos = RT.AScan(aStavovaZostavaPoplatnik, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 2), luhrrodcis) && !RT.Empty(Prvok(x, 4))), "{|x|x[2]=luhrrodcis .and. !Empty(x[4])}"));
                cRokZaklzost = Core.AllTrim((string)Prvok(aStavovaZostavaPoplatnik, iPos, 4));
                cUcel = Core.AllTrim((string)Prvok(aStavovaZostavaPoplatnik, iPos, 5));
                // Appended row layout: number, key, uhrady column 2, year, purpose, and an empty
                // sixth column.
                RT.AAdd(aStavovaZostavaPoplatnik, new __Array(new __Usual[] {
                    nPocet + i,
                    Prvok(aStavovaZostavaUhrady, i, 1),
                    Prvok(aStavovaZostavaUhrady, i, 2),
                    cRokZaklzost,
                    cUcel,
                    ""
                }));
            }
            // The sort key is column 4 plus Str(key,5) plus Str(number,4). Str pads numbers on the
            // left, so string order matches numeric order, for example key 42 becomes "   42".
            // Rows end up grouped by year, then key, then number.
            RT.ASort(aStavovaZostavaPoplatnik, __Usual._NIL, __Usual._NIL, new CodeBlockComparer(new Combiner<__Usual, __Usual, __Usual>((x, y) => Prvok(x, 4) + RT.Str(Prvok(x, 2), 5) + RT.Str(Prvok(x, 1), 4) <= Prvok(y, 4) + RT.Str(Prvok(y, 2), 5) + RT.Str(Prvok(y, 1), 4)), " {|x, y| x[4]+Str(x[2],5)+Str(x[1],4) <= y[4]+Str(y[2],5)+Str(y[1],4) }"));
            for (i = 1; i <= RT.Len(aStavovaZostavaPoplatnik); i++)
            {
                cPoradcislo = Core.AllTrim(RT.Str(Prvok(aStavovaZostavaPoplatnik, i, 1)));
                lrodcis = (int)Prvok(aStavovaZostavaPoplatnik, i, 2);
                cRokZaklzost = Core.AllTrim((string)Prvok(aStavovaZostavaPoplatnik, i, 4));

                // Ak niet predpisu, uhrady a ani nedoplatku, potom nepotrebujem ukaldat
                iPosP = RT.AScan(aStavovaZostavaPredpis, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis)), "{|x|x[1]=lrodcis}"));
                // The row is skipped only when no unused predpis, ordinary or "6" uhrady, nedopl,
                // or "9" uhrady row remains for this key. Earlier rows may already have used them
                // up through the -1 marks.
                if (!(iPosP > 0
                    || RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && (__Usual.__InexactEquals(Prvok(x, 3), " ") || __Usual.__InexactEquals(Prvok(x, 3), "6"))), "{|x|x[1]=lrodcis .and. (x[3]=\" \" .or. x[3]=\"6\") }")) > 0
                    || RT.AScan(aStavovaZostavaNedopl, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis)), "{|x|x[1]=lrodcis}")) > 0
                    || RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && __Usual.__InexactEquals(Prvok(x, 3), "9")), "{|x|x[1]=lrodcis .and. (x[3]=\"9\") }")) > 0))
                {
                    continue;
                }

                cSQLPrik = "insert into zmluvyzostbp2 values(" + cPoradcislo;
                cSQLPrik += "," + Core.AllTrim(RT.Str(Prvok(aStavovaZostavaPoplatnik, i, 2), 5));
                cVs = "";

                // In this G_VERSION and format, the first format entry is one of three ZMLUVY
                // values, and only then is the variable symbol taken from predpis column 10.
                if (RT.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && (Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVYBP" || Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVYB" || Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVY"))
                {
                    if (iPosP > 0)
                    {
                        cVs = (string)Prvok(aStavovaZostavaPredpis, iPosP, 10);
                    }
                }

                // All text values go through SqlText and are wrapped in quotes. Numbers are
                // written unquoted.
                cSQLPrik += ",'" + SqlText(Core.AllTrim(cVs)) + "'";
                cSQLPrik += ",'" + SqlText(cRokZaklzost) + "'";
                if (iPosP > 0)
                {
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaPredpis, iPosP, 8)) + "'");
                }
                else
                {
                    cSQLPrik += ",''";
                }
                cDphSaz = "";
                if (iPosP > 0)
                {
                    cDphSaz = (string)Prvok(aStavovaZostavaPredpis, iPosP, 9);
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaPredpis, iPosP, 8)) + "'");
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaPredpis, iPosP, 7)) + "'");
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaPredpis, iPosP, 5)) + "'");
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaPredpis, iPosP, 6)) + "'");
                    // Amounts use Str(value,14,2), are trimmed, and have any comma replaced with a
                    // period so SQL reads them as decimals. For example, 1234.5 becomes "1234.50".
                    cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaPredpis, iPosP, 2), 14, 2)), ",", ".");
                    // Marking column 1 with -1 stops later scans for this key from matching the
                    // same predpis row again.
                    NastavPrvok(aStavovaZostavaPredpis, iPosP, 1, -1);
                    // fPom adds up predpis column 4 and nedopl column 4 over all consecutive rows
                    // with the same key, until they are written out.
                    fPom = (__Float)((__Usual)fPom + Prvok(aStavovaZostavaPredpis, iPosP, 4));
                }
                else
                {
                    cSQLPrik += ",'','','','',0";
                }
                // prve uhrady ako riadne
                iPos = RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && (__Usual.__InexactEquals(Prvok(x, 3), " ") || __Usual.__InexactEquals(Prvok(x, 3), "6"))), "{|x|x[1]=lrodcis .and. (x[3]=\" \" .or. x[3]=\"6\") }"));
                if (iPos > 0)
                {
                    cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaUhrady, iPos, 4), 14, 2)), ",", ".");
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaUhrady, iPos, 5)) + "'");
                    NastavPrvok(aStavovaZostavaUhrady, iPos, 1, -1);
                }
                else
                {
                    cSQLPrik += ",0,''";
                }

                iPosD = RT.AScan(aStavovaZostavaNedopl, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis)), "{|x|x[1]=lrodcis}"));
                if (iPosD > 0)
                {
                    // A positive amount fills the first text/amount pair and zeroes the second.
                    // Any other amount goes into the second pair, with cCislo as its text.
                    if (Prvok(aStavovaZostavaNedopl, iPosD, 2) > (__Usual)0)
                    {
                        cSQLPrik += ",'" + SqlText(Core.AllTrim((string)Prvok(aStavovaZostavaNedopl, iPosD, 5))) + "'";
                        cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaNedopl, iPosD, 2), 14, 2)), ",", ".") + ",' ',0";
                    }
                    else
                    {
                        cSQLPrik += ",' ',0,'" + Core.AllTrim(cCislo) + "'," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaNedopl, iPosD, 2), 14, 2)), ",", ".");
                    }
                    // The amount is added and the row is marked as used whichever pair received
                    // it.
                    fPom = (__Float)((__Usual)fPom + Prvok(aStavovaZostavaNedopl, iPosD, 4));
                    NastavPrvok(aStavovaZostavaNedopl, iPosD, 1, -1);
                }
                else
                {
                    cSQLPrik += ",'',0,'',0";
                }
                // vrat vsetkych z nedoplatkov
                iPos = RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && __Usual.__InexactEquals(Prvok(x, 3), "9")), "{|x|x[1]=lrodcis .and. (x[3]=\"9\") }"));
                if (iPos > 0)
                {
                    cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaUhrady, iPos, 4), 14, 2)), ",", ".");
                    cSQLPrik += (string)((__Usual)",'" + SqlText(Prvok(aStavovaZostavaUhrady, iPos, 5)) + "'");
                    NastavPrvok(aStavovaZostavaUhrady, iPos, 1, -1);
                }
                else
                {
                    cSQLPrik += ",0,''";
                }

                // fOstatok takes the running sum at this point, so both summary columns below get
                // the same value.
                fOstatok = fPom;
                // This runs the same four scans as the skip test, but after this row's matches
                // were marked. lLzaplat is true when nothing unused is left for the key.
                if (RT.AScan(aStavovaZostavaPredpis, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis)), "{|x|x[1]=lrodcis}")) > 0
                    || RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && (__Usual.__InexactEquals(Prvok(x, 3), " ") || __Usual.__InexactEquals(Prvok(x, 3), "6"))), "{|x|x[1]=lrodcis .and. (x[3]=\" \" .or. x[3]=\"6\") }")) > 0
                    || RT.AScan(aStavovaZostavaNedopl, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis)), "{|x|x[1]=lrodcis}")) > 0
                    || RT.AScan(aStavovaZostavaUhrady, new CodeBlock(new Callback<__Usual, __Usual>(x => __Usual.__InexactEquals(Prvok(x, 1), lrodcis) && __Usual.__InexactEquals(Prvok(x, 3), "9")), "{|x|x[1]=lrodcis .and. (x[3]=\"9\") }")) > 0)
                {
                    lLzaplat = false;
                }
                else
                {
                    lLzaplat = true;
                }

                // Sums are written on the last row of a key group, either at the end of the array
                // or when the next row's key differs, or on any row after which no source rows
                // remain. fPom then resets to zero. Other rows get a blank text and a zero.
                if (i == RT.Len(aStavovaZostavaPoplatnik) || __Usual.__InexactNotEquals(Prvok(aStavovaZostavaPoplatnik, i, 2), Prvok(aStavovaZostavaPoplatnik, i + 1, 2)) || lLzaplat)
                {
                    cSQLPrik += ",'" + RT.StrTran(Core.AllTrim(RT.Str(fPom, 14, 2)), ",", ".") + "'";
                    cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(fOstatok, 14, 2)), ",", ".");
                    fPom = (__Float)0;
                }
                else
                {
                    cSQLPrik += ",' ',0";
                }
                cSQLPrik += ",'" + SqlText(cDphSaz) + "'";
                // Three extra columns are added only for this G_VERSION and format: currency and
                // its variable symbol from predpis columns 11 and 12, and nedopl column 7 or 0.
                if (RT.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && (Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVYBP" || Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVYB" || Global.Functions.G_FORMAT_BEZ_ROK[0] == (__Usual)"ZMLUVY"))
                {
                    if (iPosP > 0)
                    {
                        cMena = (string)Prvok(aStavovaZostavaPredpis, iPosP, 11);
                        cVsMeny = (string)Prvok(aStavovaZostavaPredpis, iPosP, 12);
                        cSQLPrik += ",'" + SqlText(cMena) + "','" + SqlText(cVsMeny) + "'";
                    }
                    else
                    {
                        cSQLPrik += ",'',''";
                    }
                    if (iPosD > 0)
                    {
                        // A zero or missing nedopl column 7 is written as a literal 0.
                        if (__Usual.__InexactNotEquals(Prvok(aStavovaZostavaNedopl, iPosD, 7), 0))
                        {
                            cSQLPrik += "," + RT.StrTran(Core.AllTrim(RT.Str(Prvok(aStavovaZostavaNedopl, iPosD, 7), 14, 2)), ",", ".");
                        }
                        else
                        {
                            cSQLPrik += ",0";
                        }
                    }
                    else
                    {
                        cSQLPrik += ",0";
                    }
                }
                cSQLPrik += ")";
                // Each insert is committed right away, so rows already inserted stay in the table
                // if a later insert fails.
                if (!(bool)RT.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { cSQLPrik }))
                {
                    ((VO.Window)Global.Functions.oInfoOkno).Hide();
                    RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
                    return false;
                }
                else
                {
                    RT.__InternalSend(Global.Functions.oShellOkno, "Commit", new __Usual[0]);
                }
                // The flag is cleared so the next row starts from false.
                lLzaplat = false;
            }
            return true;
        }

        /// <summary>
        /// Reads a cell with 1-based row and column, as the source arrays are indexed. For example,
        /// Prvok(a, 3, 2) returns a[2][1]. A row of 0 would give index -1.
        /// </summary>
        private static __Usual Prvok(__Array aPole, uint nRiadok, int nStlpec)
        {
            return ((__Array)aPole[(int)nRiadok - 1])[nStlpec - 1];
        }

        /// <summary>
        /// Reads a 1-based column from a single row. The scan code blocks use this form on the row
        /// they receive.
        /// </summary>
        private static __Usual Prvok(__Usual xRiadok, int nStlpec)
        {
            return ((__Array)xRiadok)[nStlpec - 1];
        }

        /// <summary>
        /// Writes a cell with 1-based row and column. The method above uses it to mark matched
        /// source rows with -1.
        /// </summary>
        private static void NastavPrvok(__Array aPole, uint nRiadok, int nStlpec, __Usual xHodnota)
        {
            ((__Array)aPole[(int)nRiadok - 1])[nStlpec - 1] = xHodnota;
        }
    }
}
