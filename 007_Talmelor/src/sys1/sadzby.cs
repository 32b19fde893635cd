/*
 * Reads the land, building and flat tax rates for the year in G_ROK_LAST from the KOEF table. When
 * the csv argument is true, it appends them to the lbufcsv buffer as three quoted CSV blocks. Each
 * block follows the same steps: a query filtered by the skratka code POZ, STA or BYT, then a loop
 * that copies the pperc and pzakl fields of each row into the shared kp to kz variables according
 * to the row's druh, then the text output. The variables are reused from block to block, so each
 * block must be written out before the next query overwrites them. The stmt argument comes back
 * unchanged, and the buffer is handed back through args[2].
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        // SADZBY PRE POZEMKY, STAVBY, BYTY
        [XSharp.Internal.ClipperCallingConvention(new string[] { "stmt", "csv", "lbufcsv" })]
        public static __Usual BuildTaxRateReport(params __Usual[] args)
        {
            // A null or short argument array is accepted; each absent position reads as NIL
            // instead of raising an index error.
            int argCount = args == null ? 0 : args.Length;
            __Usual stmt = argCount < 1 ? __Usual._NIL : args[0];
            __Usual csv = argCount < 2 ? __Usual._NIL : args[1];
            __Usual lbufcsv = argCount < 3 ? __Usual._NIL : args[2];

            // Shared rate slots. Any kind that has no matching row leaves its slot at this
            // default, and the CSV then prints that default.
            __Float kp = default(__Float), kq = default(__Float), kr = default(__Float), ks = default(__Float),
                    kt = default(__Float), ku = default(__Float), kv = default(__Float), kw = default(__Float),
                    kx = default(__Float), ky = default(__Float), kz = default(__Float);
            string lcSql = "";
            string nSta = "";
            string kod = "";
            SQLSelect sele;

            try
            {
                // Single quotes in the year are doubled before it is embedded in the literal, and
                // a null year is sent as an empty literal instead of failing.
                lcSql = "select * from KOEF where A_ROK='" + (Global.Functions.G_ROK_LAST ?? "").Replace("'", "''") + "' and skratka='POZ'";
                // Kinds that contain the letter x are left out, and the same filter is repeated
                // for the STA and BYT blocks.
                lcSql += " and druh not like '%x%'"; // TYP SAZBY MOZEM UPRAVIT
                // Rows arrive sorted by kind, so if two rows share a kind, the later row
                // overwrites the slot.
                lcSql += " order by druh";
                sele = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                sele.Execute();
                // When the helper reports a failed select, the loop is skipped and the slots keep
                // their earlier values, but the CSV block below is still written.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sele))
                {
                    sele = null;
                }
                else
                {
                    while (!(bool)sele.EoF)
                    {
                        kod = (string)sele.FIELDGET(FieldNames._druh);
                        // Only the lowercased value is used, and the whole string is compared, so
                        // a kind must equal a single letter exactly to match a case.
                        kod = Lower((string)sele.FIELDGET(FieldNames._druh));
                        switch (kod)
                        {
                            // Land mapping: a fills kp and kq, b fills only kr, c fills ks and kt,
                            // d fills kw and kx, f fills ku and kv, and h fills ky and kz. Rows of
                            // kind e or g are read and dropped.
                            case "a":
                                kp = (__Float)sele.FIELDGET(FieldNames._pperc);
                                kq = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "b":
                                kr = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "c":
                                ks = (__Float)sele.FIELDGET(FieldNames._pperc);
                                kt = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "d":
                                kw = (__Float)sele.FIELDGET(FieldNames._pperc);
                                kx = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "e":
                                break;
                            case "f":
                                ku = (__Float)sele.FIELDGET(FieldNames._pperc);
                                kv = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "g":
                                break;
                            case "h":
                                ky = (__Float)sele.FIELDGET(FieldNames._pperc);
                                kz = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            default:
                                // Any other kind goes to OZT with a message naming that kind,
                                // subject to the At check, and no slot is changed.
                                if (At(kod, "") != 0)
                                {
                                    UtilityFunctions.Functions.OZT("Neexistujúci druh pozemku =" + kod, nSta);
                                }
                                break;
                        }
                        // Skip must run on every row, including rows of unknown kind, or the EoF
                        // loop never ends.
                        sele.Skip();
                    }
                    // The select is closed only on the success path; on failure the reference is
                    // simply dropped.
                    sele.Close();
                }

                if ((bool)csv)
                {
                    // The section tag ends in 2 when G_NAZKU holds more than one name and in 1
                    // otherwise, which matches the number of data rows written below.
                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                        lbufcsv += "\r\n\r\n\"sadzby-dane-z-pozemkov,2\"";
                    else
                        lbufcsv += "\r\n\r\n\"sadzby-dane-z-pozemkov,1\"";
                    // Eleven value columns, S1 to S11, follow the name column Sa.
                    lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\",\"S10\",\"S11\"";
                    lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[0]) + "\"";
                    // Columns are written in the order kp through kz. By kind this gives: a
                    // percent, a base, b base, c percent, c base, f percent, f base, d percent, d
                    // base, h percent, h base. The picture mask varies per column between 999.9999
                    // and 999999999.9999, and AllTrim removes any surrounding spaces from the
                    // formatted text.
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ky, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kz, "999999999.9999")) + "\"";
                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                    {
                        // The second name gets an identical copy of the same values, because no
                        // slot differs from one name to the other.
                        lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[1]) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ky, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kz, "999999999.9999")) + "\"";
                    }
                }

                // Clears the nine slots that the building block uses. ky and kz are not read again
                // after this point.
                kp = kq = kr = ks = kt = ku = kv = kw = kx = (__Float)0;
                // Same query pattern as the land block, this time for the STA code.
                lcSql = "select * from KOEF where A_ROK='" + (Global.Functions.G_ROK_LAST ?? "").Replace("'", "''") + "' and skratka='STA'";
                lcSql += " and druh not like '%x%'"; // TYP SAZBY MOZEM UPRAVIT
                lcSql += " order by druh";
                sele = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                sele.Execute();
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sele))
                {
                    sele = null;
                }
                else
                {
                    while (!(bool)sele.EoF)
                    {
                        kod = (string)sele.FIELDGET(FieldNames._druh);
                        kod = Lower((string)sele.FIELDGET(FieldNames._druh));
                        switch (kod)
                        {
                            // Building kinds a to h map one to one onto kp to kw, and only the
                            // base field pzakl is used.
                            case "a":
                                kp = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "b":
                                kq = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "c":
                                kr = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "d":
                                ks = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "e":
                                kt = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "f":
                                ku = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "g":
                                kv = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            case "h":
                                kw = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                break;
                            default:
                                // When the At test gives zero, the row's base goes to kx, the
                                // ninth column; otherwise the kind is reported through OZT.
                                if (At(kod, "") == 0)
                                {
                                    kx = (__Float)sele.FIELDGET(FieldNames._pzakl);
                                }
                                else
                                {
                                    UtilityFunctions.Functions.OZT("Neexistujúci druh stavby =" + kod, nSta);
                                }
                                break;
                        }
                        // As in the land loop, Skip runs for every row, whichever branch was
                        // taken.
                        sele.Skip();
                    }
                    sele.Close();
                }

                if ((bool)csv)
                {
                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                        lbufcsv += "\r\n\r\n\"sadzby-dane-zo-stavieb,2\"";
                    else
                        lbufcsv += "\r\n\r\n\"sadzby-dane-zo-stavieb,1\"";
                    // Nine value columns, holding kp to kx in that order.
                    lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\"";
                    lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[0]) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) + "\"";
                    // ku, kw and kx use the short mask 999.9999, while the other building columns
                    // use the long one.
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                    {
                        // The second name again repeats the first name's values.
                        lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[1]) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kr, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ks, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kt, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(ku, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kv, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kw, "999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kx, "999.9999")) + "\"";
                    }
                }

                // The flat block uses only two slots, so only those are cleared.
                kp = kq = (__Float)0;
                lcSql = "select * from KOEF where A_ROK='" + (Global.Functions.G_ROK_LAST ?? "").Replace("'", "''") + "' and skratka='BYT'";
                lcSql += " and druh not like '%x%'"; // TYP SAZBY MOZEM UPRAVIT
                lcSql += " order by druh";
                sele = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                sele.Execute();
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sele))
                {
                    sele = null;
                }
                else
                {
                    while (!(bool)sele.EoF)
                    {
                        // Unlike the other two blocks, only the first character of the kind counts
                        // here, so a kind such as ab is treated as a.
                        kod = Lower(Left((string)sele.FIELDGET(FieldNames._druh), 1));
                        // Kind a goes to kp and every other kind goes to kq. With several non-a
                        // rows, the last one in sort order wins.
                        if (kod == "a")
                        {
                            kp = (__Float)sele.FIELDGET(FieldNames._pzakl);
                        }
                        else
                        {
                            kq = (__Float)sele.FIELDGET(FieldNames._pzakl);
                        }
                        sele.Skip();
                    }
                    sele.Close();
                }

                if ((bool)csv)
                {
                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                        lbufcsv += "\r\n\r\n\"sadzby-dane-z-bytov,2\"";
                    else
                        lbufcsv += "\r\n\r\n\"sadzby-dane-z-bytov,1\"";
                    // Two value columns: the a rate and the rate of whichever other kind came
                    // last.
                    lbufcsv += "\r\n\"Sa\",\"S1\",\"S2\"";
                    lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[0]) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) + "\"";
                    lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";

                    if (XSharp.RT.Functions.Len(Global.Functions.G_NAZKU) > 1)
                    {
                        lbufcsv += "\r\n\"" + AllTrim((string)Global.Functions.G_NAZKU[1]) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kp, "999999999.9999")) + "\"";
                        lbufcsv += ",\"" + AllTrim((string)UtilityFunctions.Functions.fTransform(kq, "999999999.9999")) + "\"";
                    }
                }

                // stmt is returned untouched; the output of interest is the buffer.
                return stmt;
            }
            finally
            {
                // The finally block writes the grown buffer back into the argument array, which is
                // how a caller passing the buffer by reference sees the appended text. It runs
                // even when a query, cast or format call throws. With fewer than three arguments,
                // the appended text is discarded.
                if (argCount >= 3)
                {
                    args[2] = lbufcsv;
                }
            }
        }
    }
}
