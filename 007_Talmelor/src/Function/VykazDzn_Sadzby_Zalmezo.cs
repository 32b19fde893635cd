/*
 * Builds three CSV sections of tax rates read from the KOEF table for year G_ROK_LAST and appends
 * them to the text buffer passed as the third argument. The land section gets one row per part.
 * For Galrivan and Obreren the parts come from aCasti, and for Zalmezo from G_CISNAZKU, and each
 * row is filled by its own query. The building and apartment sections each get a single row
 * labelled with G_NAZKU[0]. Each query's rows are walked in druh order and mapped by druh letter
 * into the kp..kz locals, which are then formatted into quoted, comma-separated fields. The grown
 * buffer is written back into the args array in a finally block, and stmt is returned unchanged.
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "stmt", "csv", "lbufcsv" })]
        public static __Usual VykazDzn_Sadzby_Zalmezo(params __Usual[] args)
        {
            // kp..kz hold the numbers of one CSV row, and their column meaning differs between the
            // land, building and apartment sections, so each section resets them before reading.
            __Float kp = default, kq = default, kr = default, ks = default;
            __Float kt = default, ku = default, kv = default, kw = default;
            __Float kx = default, ky = default, kz = default;
            __Array aCasti = default;

            // Missing arguments become NIL, so a call with fewer than three arguments still runs,
            // but its text is lost at the end because the finally block writes back only when
            // args[2] exists.
            int nArgs = args == null ? 0 : args.Length;
            __Usual stmt = nArgs < 1 ? __Usual._NIL : args[0];
            __Usual csv = nArgs < 2 ? __Usual._NIL : args[1];
            __Usual lbufcsv = nArgs < 3 ? __Usual._NIL : args[2];

            string cSql;
            string cNazov;
            string cDruh;
            SQLSelect oDataSet_;

            try
            {
                cSql = "";
                cNazov = "";
                cDruh = "";

                // The section header gives the section name and the number of data rows that
                // follow; Galrivan has three parts, so its header is "sadzby-dane-z-pozemkov,3".
                if (__StringEquals(G_VERSION, "Galrivan"))
                {
                    aCasti = new __Array(new __Usual[] { "Galrivan", "Jarná", "Renbezo" });
                    lbufcsv += "\r\n\r\n\"sadzby-dane-z-pozemkov," + AllTrim(Str(Len((__Usual)aCasti))) + "\"";
                }
                else if (__StringEquals(G_VERSION, "Obreren"))
                {
                    // Suchý vrch must stay at index 1, because the query for the Obreren row
                    // excludes rows that mention aCasti[1].
                    aCasti = new __Array(new __Usual[] { "Obreren", "Suchý vrch" });
                    lbufcsv += "\r\n\r\n\"sadzby-dane-z-pozemkov," + AllTrim(Str(Len((__Usual)aCasti))) + "\"";
                }
                else if (__StringEquals(G_VERSION, "Zalmezo"))
                {
                    // Zalmezo leaves aCasti unset and takes its row count from G_CISNAZKU instead.
                    lbufcsv += "\r\n\r\n\"sadzby-dane-z-pozemkov," + AllTrim(Str(Len((__Usual)G_CISNAZKU))) + "\"";
                }
                // This column header and the section header above are appended whatever csv holds,
                // while the land data rows below are added only when csv is true.
                lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\",\"S10\",\"S11\"";

                // i counts from 1 while the arrays are read at i - 1, and for Zalmezo the upper
                // bound switches to G_CISNAZKU so the loop count matches the count written in the
                // header.
                for (uint i = 1; i <= (!__StringEquals(G_VERSION, "Zalmezo") ? Len((__Usual)aCasti) : Len((__Usual)G_CISNAZKU)); i++)
                {
                    // Resetting per part makes a druh that is absent from this part's rows show as
                    // 0 rather than carrying over the previous part's value.
                    kp = kq = kr = ks = kt = ku = kv = kw = kx = ky = kz = (__Float)0;
                    cSql = "select * from KOEF where A_ROK='" + G_ROK_LAST + "' and skratka='POZ'";
                    // Rows whose druh contains an x are left out of the land query.
                    cSql += " and druh not like '%x%'";
                    if (__StringEquals(G_VERSION, "Galrivan"))
                    {
                        // Rows with druh c, f, d or h pass for every part regardless of popis, so
                        // those rates are shared by all parts, while the other kinds must name the
                        // part in popis.
                        cSql = (string)(cSql + " and  (popis like '%" + aCasti[(int)i - 1] + "%'  or druh in ('c','f','d','h'))");
                    }
                    else if (__StringEquals(G_VERSION, "Obreren"))
                    {
                        // The Obreren part takes every row whose popis does not mention the second
                        // part, so rows that name neither part fall to Obreren; Suchý vrch takes
                        // only rows that name it.
                        if (__Usual.__InexactEquals(aCasti[(int)i - 1], "Obreren"))
                        {
                            cSql = (string)(cSql + " and  (popis not like '%" + aCasti[1] + "%'  or druh in ('c','f','d','h'))");
                        }
                        else
                        {
                            cSql = (string)(cSql + " and  (popis like '%" + aCasti[(int)i - 1] + "%'  or druh in ('c','f','d','h'))");
                        }
                    }
                    else if (__StringEquals(G_VERSION, "Zalmezo"))
                    {
                        // Single quotes in the Zalmezo part name are doubled before it goes into
                        // the SQL literal, so an apostrophe in a name does not end the string
                        // early.
                        cSql = cSql + " and  (popis like '%" + ((string)G_CISNAZKU[(int)i - 1] ?? "").Replace("'", "''") + "%'  or druh in ('c','f','d','h'))";
                    }
                    // Because rows come in druh order, when several rows share a druh the last one
                    // read overwrites the earlier values.
                    cSql += " order by druh";

                    // Each part opens its own SQLSelect on the shared connection oSpojenie1 and
                    // closes it after reading.
                    oDataSet_ = new SQLSelect(cSql, new __Usual((object)oSpojenie1));
                    oDataSet_.Execute();
                    // When the select reports an error, the dataset is dropped unread and the
                    // values stay 0, so the row below is still written with zeros.
                    if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oDataSet_)))
                    {
                        oDataSet_ = null;
                    }
                    else
                    {
                        while (!oDataSet_.EoF)
                        {
                            // druh is lower-cased so that upper-case and lower-case kinds map
                            // alike.
                            cDruh = Lower((string)oDataSet_.FIELDGET(FieldNames._druh));
                            // Kinds map to columns as follows: a fills S1 and S2, b fills S3, c
                            // fills S4 and S5, f fills S6 and S7, d fills S8 and S9, and h fills
                            // S10 and S11. The pperc value goes first and pzakl second; e and g
                            // rows are read but ignored.
                            if (__StringEquals(cDruh, "a"))
                            {
                                kp = (__Float)oDataSet_.FIELDGET(FieldNames._pperc);
                                kq = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (__StringEquals(cDruh, "b"))
                            {
                                kr = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (__StringEquals(cDruh, "c"))
                            {
                                ks = (__Float)oDataSet_.FIELDGET(FieldNames._pperc);
                                kt = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (__StringEquals(cDruh, "d"))
                            {
                                kw = (__Float)oDataSet_.FIELDGET(FieldNames._pperc);
                                kx = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (__StringEquals(cDruh, "e"))
                            {
                            }
                            else if (__StringEquals(cDruh, "f"))
                            {
                                ku = (__Float)oDataSet_.FIELDGET(FieldNames._pperc);
                                kv = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (__StringEquals(cDruh, "g"))
                            {
                            }
                            else if (__StringEquals(cDruh, "h"))
                            {
                                ky = (__Float)oDataSet_.FIELDGET(FieldNames._pperc);
                                kz = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                            }
                            else if (At(cDruh, "") == 0)
                            {
                            }
                            else
                            {
                                // A druh outside the handled letters is reported through OZT with
                                // cNazov, which is empty here, and reading continues with the next
                                // row.
                                UtilityFunctions.Functions.OZT("Neexistujúci druh pozemku =" + cDruh, cNazov);
                            }
                            // Skip advances the cursor; without it the loop would never reach EoF.
                            oDataSet_.Skip();
                        }
                        oDataSet_.Close();
                    }

                    if (csv)
                    {
                        if (__StringEquals(G_VERSION, "Galrivan"))
                        {
                            lbufcsv += "\r\n\"" + AllTrim((string)aCasti[(int)i - 1]) + "\"";
                        }
                        else if (__StringEquals(G_VERSION, "Obreren"))
                        {
                            lbufcsv += "\r\n\"" + AllTrim((string)aCasti[(int)i - 1]) + "\"";
                        }
                        else if (__StringEquals(G_VERSION, "Zalmezo"))
                        {
                            // Zalmezo labels the row from G_NAZKU at the same index that the query
                            // used in G_CISNAZKU, so the two arrays must stay in the same order.
                            lbufcsv += "\r\n\"" + AllTrim((string)G_NAZKU[(int)i - 1]) + "\"";
                        }
                        // Values go out in kp..kz order to line up with S1..S11, each formatted
                        // with its own picture and trimmed of padding, and the picture width
                        // differs from column to column.
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ky, "999.9999")) +
                            "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kz, "999999999.9999")) + "\"";
                    }
                }

                // ky and kz are not reset here because the building row does not write them.
                kp = kq = kr = ks = kt = ku = kv = kw = kx = (__Float)0;
                // The building query has no part filter, so every STA row of the year feeds one
                // single row.
                cSql = "select * from KOEF where A_ROK='" + G_ROK_LAST + "' and skratka='STA' order by druh";

                oDataSet_ = new SQLSelect(cSql, new __Usual((object)oSpojenie1));
                oDataSet_.Execute();
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oDataSet_)))
                {
                    oDataSet_ = null;
                }
                else
                {
                    // Kinds a to h fill S1 to S8 in alphabetical order, and the remaining branch
                    // fills S9.
                    while (!oDataSet_.EoF)
                    {
                        cDruh = Lower((string)oDataSet_.FIELDGET(FieldNames._druh));
                        if (__StringEquals(cDruh, "a"))
                        {
                            kp = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "b"))
                        {
                            kq = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "c"))
                        {
                            kr = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "d"))
                        {
                            ks = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "e"))
                        {
                            kt = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "f"))
                        {
                            ku = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "g"))
                        {
                            kv = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (__StringEquals(cDruh, "h"))
                        {
                            kw = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else if (At(cDruh, "") == 0)
                        {
                            kx = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else
                        {
                            // An unknown building kind is reported the same way as in the land
                            // loop, and reading continues.
                            UtilityFunctions.Functions.OZT("Neexistujúci druh stavby =" + cDruh, cNazov);
                        }
                        oDataSet_.Skip();
                    }
                    oDataSet_.Close();
                }

                // Unlike the land section, this section's headers are written only when csv is
                // true, with a fixed row count of 1.
                if (csv)
                {
                    lbufcsv += "\r\n\r\n\"sadzby-dane-zo-stavieb,1\"";
                    lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\"";
                    // The row is labelled with G_NAZKU[0], so G_NAZKU needs at least one entry for
                    // every version.
                    lbufcsv += "\r\n\"" + AllTrim((string)G_NAZKU[0]) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                }

                // Only kp and kq are reset, because the apartment row uses just these two.
                kp = kq = (__Float)0;
                cSql = "select * from KOEF where A_ROK='" + G_ROK_LAST + "' and skratka='BYT' order by druh";

                oDataSet_ = new SQLSelect(cSql, new __Usual((object)oSpojenie1));
                oDataSet_.Execute();
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oDataSet_)))
                {
                    oDataSet_ = null;
                }
                else
                {
                    while (!oDataSet_.EoF)
                    {
                        // Only the first letter of druh counts: a row starting with a goes to S1
                        // and every other row goes to S2, so with several non-a rows the last one
                        // in druh order wins.
                        cDruh = Lower(Left((string)oDataSet_.FIELDGET(FieldNames._druh), 1u));
                        if (__StringEquals(cDruh, "a"))
                        {
                            kp = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        else
                        {
                            kq = (__Float)oDataSet_.FIELDGET(FieldNames._pzakl);
                        }
                        oDataSet_.Skip();
                    }
                    oDataSet_.Close();
                }

                // The apartment section is written only when csv is true and always holds one row
                // with two values.
                if (csv)
                {
                    lbufcsv += "\r\n\r\n\"sadzby-dane-z-bytov,1\"";
                    lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\"";
                    lbufcsv += "\r\n\"" + AllTrim((string)G_NAZKU[0]) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) +
                        "\",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                }

                // stmt is passed back untouched, and the CSV text reaches the caller only through
                // the args array.
                return stmt;
            }
            finally
            {
                // The write-back sits in finally, so the text appended so far is stored in args[2]
                // even when a query or conversion throws.
                if (nArgs >= 3)
                {
                    args[2] = lbufcsv;
                }
            }
        }
    }
}
