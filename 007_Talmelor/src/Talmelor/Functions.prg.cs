/*
 * Builds two text statistics reports from the table named in G_FORMAT[0]. Each function groups
 * that table's rows by combopopis, looks up a rate per group in the Spravpop_cisel table for
 * G_ROK, and sums p_dan per group. It then inserts one formatted line per group into the per-login
 * genrpt_ table through oShellOkno. Both call CreateGENRPT before inserting and afterwards fill
 * the G_TALMELOR_RP2 header, title, order and total globals. VjazdStatistika covers the whole
 * table and can sort by rate description, RybarskeStatistika asks for a month and filters on it,
 * and SqlNumber turns that month text into an integer literal.
 */
using System;

using XSharp;

using VO;

using Global;

using Utilities;

using static Global.Functions;

using static XSharp.RT.Functions;

using static XSharp.Core.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// The Clipper calling convention maps pVzn to the first slot of the params array, and the
        /// finally block writes its possibly defaulted value back to x[0].
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pVzn" })]
        public static __Usual VjazdStatistika(params __Usual[] x)
        {
            // A null array counts as zero arguments, so pVzn then starts as NIL and is defaulted
            // to false below.
            int nPocetParametrov = x == null ? 0 : x.Length;
            __Usual pVzn = nPocetParametrov < 1 ? __Usual._NIL : x[0];
            string cQry1 = "";
            string cRiadok = "";
            string cPom = "";
            string cPoplatok = "";
            string cKS = "";
            string cQry3 = "";
            int i;
            SQLSelect oSel;
            __Array datavjazd;
            double nSumma, nSadzba;
            double nSumma2 = 0;

            try
            {
                datavjazd = new __Array(new __Usual[0]);
                if (pVzn.IsNil)
                {
                    pVzn = false;
                }

                // Rate lookups filter on this ks code, and the value "33" is replaced by "35"
                // before any lookup uses it.
                cKS = (string)G_INDKS[0];
                if (__StringEquals(cKS, "33"))
                {
                    cKS = "35";
                }

                // Groups the whole source table by combopopis, ordered by the description, giving
                // one row of description and count per group.
                cQry1 = "select combopopis,count(*) as pocet from " + (string)G_FORMAT[0];
                cQry1 += " group by combopopis order by 1 ";
                oSel = new SQLSelect(new __Usual[] { cQry1, oSpojenie1 });
                oSel.Execute();
                // On a query error the function returns false before anything is written to the
                // report table.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oSel }))
                {
                    return false;
                }

                while (!(bool)oSel.EoF)
                {
                    cPom = AllTrim((string)oSel.FIELDGET(new __Usual[] { FieldNames._combopopis }));
                    // Each entry becomes {combopopis, popis1 from the rate table matching that
                    // description and ks, count}.
                    cPoplatok = AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] {
                        "Spravpop_cisel" + G_ROK, "popis1", "popis='" + SqlText(cPom) + "' and ks='" + cKS + "'"
                    }));
                    AAdd(datavjazd, new __Array(new __Usual[] { cPom, cPoplatok, oSel.FIELDGET(new __Usual[] { FieldNames._pocet }) }));
                    oSel.Skip();
                }

                oSel.Close();
                if ((bool)pVzn)
                {
                    // Sorts entries ascending by their second element, the popis1 text; the code
                    // block string is the 1-based form of the lambda's index 1.
                    ASort(datavjazd, __Usual._NIL, __Usual._NIL, (object)new CodeBlockComparer(
                        new Combiner<__Usual, __Usual, __Usual>((a, b) => ((IIndexer)a)[1] <= ((IIndexer)b)[1]),
                        " {|x, y| x[2] <= y[2]}"));
                }

                // The genrpt_ table must be prepared before the inserts below; if that fails
                // nothing is written.
                if (!(bool)UtilityFunctions.Functions.CreateGENRPT())
                {
                    return false;
                }

                G_TALMELOR_RP2HLAV = "Druh sadzby                              Počet      Daň        Spolu";
                G_TALMELOR_RP2NADPIS = "       Vjazd  a zotrvanie vozidla v historickej časti mesta - štatistika za rok " + G_ROK;
                G_TALMELOR_RP2ORDER = "";
                // Both branches run the same queries and differ only in the first column: true
                // prints "§ " plus popis1, false prints the raw combopopis.
                if ((bool)pVzn)
                {
                    for (i = 1; i <= Len(datavjazd); ++i)
                    {
                        // The rate is read per entry by popis and ks, while the p_dan sum filters
                        // on combopopis only and so covers the whole table.
                        nSadzba = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                            "Spravpop_cisel" + G_ROK, "poplatok", "popis='" + SqlText((string)((IIndexer)datavjazd[i - 1])[0]) + "' and ks='" + cKS + "'"
                        });
                        nSumma = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                            G_FORMAT[0], "sum(p_dan) as p_dan", "combopopis='" + SqlText((string)((IIndexer)datavjazd[i - 1])[0]) + "'"
                        });
                        cPoplatok = (string)((IIndexer)datavjazd[i - 1])[1];
                        nSumma2 += nSumma;
                        // Columns are the name padded to 40, count width 5, rate width 8 with 2
                        // decimals and sum width 12 with 2 decimals; a rate of 12.5 prints as "
                        // 12.50".
                        cRiadok = "§ " + (string)UtilityFunctions.Functions.leftJustify(new __Usual[] { cPoplatok, 40 }) + " " + Str(((IIndexer)datavjazd[i - 1])[2], 5, 0) + " " + Str(nSadzba, 8, 2) + " " + Str(nSumma, 12, 2);

                        // The whole formatted line becomes one single-value row of the genrpt_
                        // table suffixed with SQL_KOD_LOGIN.
                        cQry3 = "insert into dbo.genrpt_" + SQL_KOD_LOGIN + " values ('" + SqlText(cRiadok) + "')";
                        // A failed insert sends Rollback and returns false, so no Commit is sent
                        // and the total global below is not set.
                        if (!(bool)__InternalSend((object)oShellOkno, "StmtExec", cQry3))
                        {
                            __InternalSend((object)oShellOkno, "Rollback");
                            return false;
                        }
                    }

                    // Commit is sent only after every line has been inserted.
                    __InternalSend((object)oShellOkno, "Commit");
                }
                else
                {
                    for (i = 1; i <= Len(datavjazd); ++i)
                    {
                        nSadzba = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                            "Spravpop_cisel" + G_ROK, "poplatok", "popis='" + SqlText((string)((IIndexer)datavjazd[i - 1])[0]) + "' and ks='" + cKS + "'"
                        });
                        nSumma = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                            G_FORMAT[0], "sum(p_dan) as p_dan", "combopopis='" + SqlText((string)((IIndexer)datavjazd[i - 1])[0]) + "'"
                        });
                        nSumma2 += nSumma;
                        cRiadok = (string)UtilityFunctions.Functions.leftJustify(new __Usual[] {
                            ((IIndexer)datavjazd[i - 1])[0],
                            40
                        }) + " " + Str(((IIndexer)datavjazd[i - 1])[2], 5, 0) + " " + Str(nSadzba, 8, 2) + " " + Str(nSumma, 12, 2);
                        cQry3 = "insert into dbo.genrpt_" + SQL_KOD_LOGIN + " values ('" + SqlText(cRiadok) + "')";
                        if (!(bool)__InternalSend((object)oShellOkno, "StmtExec", cQry3))
                        {
                            __InternalSend((object)oShellOkno, "Rollback");
                            return false;
                        }
                    }

                    __InternalSend((object)oShellOkno, "Commit");
                }

                // nSumma2 is the sum of all per-group p_dan sums; with no groups the total prints
                // as 0.00.
                G_TALMELOR_RP2SUCET = "                                                  Spolu:" + Str(nSumma2, 12, 2);
                return true;
            }
            finally
            {
                // Writes back only when the caller supplied a slot; with zero arguments x may be
                // null or empty.
                if (nPocetParametrov >= 1)
                {
                    x[0] = pVzn;
                }
            }
        }

        /// <summary>
        /// Declares no named parameters, and x is not read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual RybarskeStatistika(params __Usual[] x)
        {
            string cQry1 = "";
            string cPom = "";
            string cQry3 = "";
            SQLSelect oSel;
            int i;
            __Array datavjazd = new __Array(new __Usual[0]);
            __Array datavjazd2 = new __Array(new __Usual[0]);
            double nSumma, nSadzba;
            double nSumma2 = 0;
            double nSumma3 = 0;
            // G_PRE_PRENOS is cleared before the dialog is shown, so if it is still blank
            // afterwards no month was entered and the function returns false.
            object _wndvykup = new DlgUpdTyp(new __Usual[] { __Usual._NIL, "Zadaj mesiac" });
            G_PRE_PRENOS = "";
            // Prefills the previous month padded to two digits with zeros: in month 5, Month minus
            // 1 gives 4, which becomes "04".
            __InternalSend(_wndvykup, "NaplnBoxBP1", UtilityFunctions.Functions.rightJustify(new __Usual[] { AllTrim(Str(Month(Today()) - 1u)), 2, "0" }));
            IVarPut(_wndvykup, "Origin", (object)new Point(100, 200));
            __InternalSend(_wndvykup, "Show");
            if (Len(AllTrim(G_PRE_PRENOS)) == 0)
            {
                return false;
            }

            // Skips rows with an empty combopopis and keeps only rows whose datum characters 4 and
            // 5 match the chosen month.
            cQry1 = "select combopopis,count(*) as pocet from " + (string)G_FORMAT[0] + " where len(combopopis)>0 ";
            // SqlNumber sends the month as a bare integer, so "04" becomes 4 and non-numeric input
            // becomes 0.
            cQry1 += " and substring(datum,4,2)=" + SqlNumber(G_PRE_PRENOS);
            cQry1 += " group by combopopis order by 1 ";
            oSel = new SQLSelect(new __Usual[] { cQry1, oSpojenie1 });
            oSel.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oSel }))
            {
                return false;
            }

            while (!(bool)oSel.EoF)
            {
                // Descriptions and counts go into two parallel arrays kept in step by the same
                // index.
                AAdd(datavjazd, AllTrim((string)oSel.FIELDGET(new __Usual[] { FieldNames._combopopis })));
                AAdd(datavjazd2, oSel.FIELDGET(new __Usual[] { FieldNames._pocet }));
                oSel.Skip();
            }

            oSel.Close();
            if (!(bool)UtilityFunctions.Functions.CreateGENRPT())
            {
                return false;
            }

            G_TALMELOR_RP2HLAV = "Typ rybárskeho lístka Počet   Sadzba       Spolu\r\n";
            G_TALMELOR_RP2NADPIS = "       Rybárske lístky - štatistika za mesiac " + AllTrim(G_PRE_PRENOS) + "/" + G_ROK;
            G_TALMELOR_RP2ORDER = "";
            // Unlike VjazdStatistika, the rate lookup here filters on popis alone, and the p_dan
            // sum reuses the month filter of the grouping query.
            for (i = 1; i <= Len(datavjazd); ++i)
            {
                nSadzba = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                    "Spravpop_cisel" + G_ROK, "poplatok", "popis='" + SqlText((string)datavjazd[i - 1]) + "'"
                });
                nSumma = (double)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] {
                    G_FORMAT[0], "sum(p_dan) as p_dan",
                    "combopopis='" + SqlText((string)datavjazd[i - 1]) + "' and substring(datum,4,2)=" + SqlNumber(G_PRE_PRENOS)
                });
                nSumma2 += nSumma;
                // nSumma3 totals the counts and nSumma2 the sums, both for the footer line.
                nSumma3 += (double)datavjazd2[i - 1];
                // The name is padded to 20 instead of 40; the other column widths match
                // VjazdStatistika.
                cPom = (string)UtilityFunctions.Functions.leftJustify(new __Usual[] { datavjazd[i - 1], 20 }) + " " + Str(datavjazd2[i - 1], 5, 0) + " " + Str(nSadzba, 8, 2) + " " + Str(nSumma, 12, 2);
                cQry3 = "insert into dbo.genrpt_" + SQL_KOD_LOGIN + " values ('" + SqlText(cPom) + "')";
                if (!(bool)__InternalSend((object)oShellOkno, "StmtExec", cQry3))
                {
                    __InternalSend((object)oShellOkno, "Rollback");
                    return false;
                }

                // Each data row is followed by an empty row, inserted and checked the same way.
                cPom = "";
                cQry3 = "insert into dbo.genrpt_" + SQL_KOD_LOGIN + " values ('" + cPom + "')";
                if (!(bool)__InternalSend((object)oShellOkno, "StmtExec", cQry3))
                {
                    __InternalSend((object)oShellOkno, "Rollback");
                    return false;
                }
            }

            __InternalSend((object)oShellOkno, "commit");
            // The footer puts the total count in a width-5 column and the grand total in a
            // width-12 column with 2 decimals.
            G_TALMELOR_RP2SUCET = "Spolu:" + Space(15) + Str(nSumma3, 5) + "          " + Str(nSumma2, 12, 2);
            return true;
        }

        private static string SqlNumber(string cText)
        {
            int nValue;
            // A failed TryParse leaves nValue at 0, so null, blank or non-numeric text returns
            // "0", while " 07" is trimmed and returns "7".
            int.TryParse(cText == null ? "" : cText.Trim(), out nValue);
            return nValue.ToString();
        }
    }
}
