/*
 * Builds the installment ("splatky") part of a status report as of an optional cut-off date. It
 * reads the year's installment rows, optionally narrowed to one subject, and adds each holder's
 * payments and any overpayment found for that holder. It then walks each row's numbered
 * installments and compares the amount due with the payment assigned to it. Results go to one of
 * three places: running totals (summary mode), receivable rows (receivables mode), or report rows
 * plus the module-level arrays aStavovaZostavaSplatky or aStavovaZostavaPredpis and
 * aStavovaZostavaBP2. It returns false on an early date or a query error, and true otherwise.
 */
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

using Utilities;
using static Utilities.Functions;
using static Global.Functions;
using static TALMELOR.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// The attribute maps the positional Clipper-style arguments to these names, so callers may
        /// pass fewer than seven; the missing ones become NIL.
        /// </summary>
        [ClipperCallingConvention(new[] { "pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "ppredmet", "ppohladavkyzostava" })]
        public static __Usual StavovaZostavaSplatky(params __Usual[] x)
        {
            // A null argument array is treated as zero arguments, so every parameter falls back to
            // NIL.
            int argc = x == null ? 0 : x.Length;
            var pdatumdo = argc >= 1 ? x[0] : __Usual._NIL;
            var pindks = argc >= 2 ? x[1] : __Usual._NIL;
            var pSumarnaZostava = argc >= 3 ? x[2] : __Usual._NIL;
            var pDruh = argc >= 4 ? x[3] : __Usual._NIL;
            var pIbaNenulove = argc >= 5 ? x[4] : __Usual._NIL;
            var ppredmet = argc >= 6 ? x[5] : __Usual._NIL;
            var ppohladavkyzostava = argc >= 7 ? x[6] : __Usual._NIL;
            SQLSelect sqlPH;
            int i, j;
            uint k;
            string cfu = "", cnaz = "", crcico = "", lcqry = "", qry = "", ldatspl = "", lpohl = "";
            string lks = "";
            string lcFormatBezRok = "";
            int lrodcis, lrodcis1;
            bool ldanznehn;
            __Float lspl, prico, lrozdiel, hPreplatokVplaty, lSpl13, lsuma, ldolzneVyrocnyPrepl;
            __Float lpoh_zivna, lpoh_pocet, lpoh_nem_dan, lpoh_miest_popl, lpoh_psj, lpoh_psvps, lpoh_odpad, lzran, lna_star_vym;
            __Array aUhrady;
            __Usual ldatumdo = pdatumdo;

            // A null date means no cut-off. A set date earlier than 1 January of G_ROK is
            // rejected, because the query below only covers that year.
            if (__Usual.__InexactNotEquals(ldatumdo, (__Usual)__Date.NullDate()) && (__Date)ldatumdo < RT.CToD("01.01." + G_ROK))
                return false;
            MONITOR("**************StavovaZostavaSplatky", ldatumdo);
            // pindks is concatenated as-is, so it must already be a complete SQL list such as
            // "('a','b')".
            lcqry = (string)("select * from splatky where " + G_RokPodmienka + " and ks in " + pindks + " and rodcis in (" + EvidStmt + ")");
            // With a subject filter, a row is kept when its rodcis and pov_rodcis, each trimmed
            // and concatenated, match the same concatenation of rodcis and rodcis1 in the
            // G_FORMAT[0] table filtered by ppredmet.
            if (!RT.Empty(ppredmet))
                lcqry = (string)(lcqry + (@" and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(pov_rodcis))) in " +
                @"(select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + G_FORMAT[0] + @" where " + ppredmet + @")"));
            sqlPH = new SQLSelect(lcqry, __Usual.op_Implicit(oSpojenie1));
            sqlPH.Execute();
            // On a query error the info window is hidden before returning false, so the caller
            // sees no half-built state.
            if (!(bool)ShowSelError_xide(false, false, __Usual.op_Implicit(sqlPH)))
            {
                oInfoOkno.Hide();
                return false;
            }
            // EoF and BoF are both true only for an empty result, which counts as success with
            // nothing to add.
            if ((bool)sqlPH.EoF && (bool)sqlPH.BoF)
            {
                sqlPH.Close();
                debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "------------------StavovaZostavaSplatky", "select * from splatky where ...žiadne splátky",
                    "pDruh=" + pDruh + " " + "predmet=" + RT.StrTran(ppredmet, "'", ""));
                return true;
            }
            __Float lcelkovyVymer = (__Float)0;
            debugwrite(__Usual._NIL,
                       "DEBUG_CELKOVÝ_VÝMER",
                       "--------------------StavovaZostavaSplatky",
                       "Počet splátok=" + Core.AllTrim(RT.Str(sqlPH.RecCount)),
                       "pDruh=" + pDruh + " " + "predmet=" + RT.StrTran(ppredmet, "'", ""));
            // One pass per installment row; the cursor moves forward only at the final Skip.
            while (!(bool)sqlPH.EoF)
            {
                lks = Core.AllTrim((string)sqlPH.FIELDGET("ks"));
                // The row's ks must be present in G_INDKS; its 1-based position selects the format
                // label unless the tax-split rule below applies.
                k = RT.AScan(G_INDKS, lks);
                // From year 2013 onward with G_DANZNEHN set, the label comes from FormatCezRozdel
                // instead of the G_FORMAT_BEZ_ROK table.
                ldanznehn = RT.Val(G_ROK) >= 2013 && G_DANZNEHN;
                lcFormatBezRok = ldanznehn ? (string)FormatCezRozdel() :
                    (string)G_FORMAT_BEZ_ROK[(int)k - 1];
                lrodcis = (int)sqlPH.FIELDGET("rodcis");
                lrodcis1 = (int)sqlPH.FIELDGET("pov_rodcis");
                // aRodcis, aUlica, aRcIco and Names are parallel arrays, so one AScan position
                // gives the holder's address, identifier and name.
                k = RT.AScan(aRodcis, lrodcis);
                cfu = (string)aUlica[(int)k - 1];
                crcico = (string)aRcIco[(int)k - 1];
                cnaz = (string)Names[(int)k - 1];
                // The text field "pocet" gives how many numbered datsplN/splN column pairs this
                // row uses.
                i = (int)RT.Val((string)sqlPH.FIELDGET("pocet"));
                prico = (__Float)PripocitajUhradyDo("splatka", lrodcis, lrodcis1, lks);
                hPreplatokVplaty = (__Float)0;
                // An overpayment is matched on columns 0, 1 and 3 (rodcis, pov_rodcis, ks); its
                // column 2 is added as an absolute value, so a stored negative still raises the
                // payments.
                if (RT.Len((__Usual)aPreplatokRodcis) != 0)
                {
                    k = 0;
                    for (int n = 0; n < (int)RT.ALen(aPreplatokRodcis); n++)
                    {
                        var row = (IIndexer)aPreplatokRodcis[n];
                        if (__Usual.__InexactEquals(row[0], lrodcis) && __Usual.__InexactEquals(row[1], lrodcis1) && __Usual.__InexactEquals(row[3], lks))
                        {
                            k = (uint)(n + 1);
                            break;
                        }
                    }
                    if (k != 0)
                    {
                        hPreplatokVplaty = (__Float)RT.Abs(((IIndexer)aPreplatokRodcis[(int)k - 1])[2]);
                        prico = prico + hPreplatokVplaty;
                    }
                }
                // spl13 is read only when the tax-split flag is on; otherwise zero is passed.
                if (G_DANZNEHN)
                    lSpl13 = (__Float)sqlPH.FIELDGET("spl13");
                else
                    lSpl13 = (__Float)0;
                // prico is wrapped as a by-reference usual, so Priprav_aUhrady can change it. It
                // is read back from slot 4 after the call, while the returned array holds one
                // payment per installment.
                var uhradyArgs = new __Usual[] { __Usual.op_Implicit(sqlPH), i, lSpl13, ldatumdo, new __Usual((__Usual)prico, true) };
                aUhrady = (__Array)Priprav_aUhrady(uhradyArgs);
                prico = (__Float)uhradyArgs[4];
                // lpohl is both the column suffix ("spl3") and the installment label
                // ("3.splátka").
                for (j = 1; j <= i; j++)
                {
                    lpohl = Core.AllTrim(RT.Str(j));
                    ldatspl = (string)sqlPH.FIELDGET("datspl" + lpohl);
                    lspl = (__Float)sqlPH.FIELDGET("spl" + lpohl);
                    // An installment due after the cut-off is not yet owed. For example, with a
                    // cut-off of 30.06 and a due date of 15.09, lspl becomes 0, so any payment
                    // assigned to it shows as a negative difference.
                    if (__Usual.__InexactNotEquals(ldatumdo, (__Usual)__Date.NullDate()) && RT.CToD(ldatspl) > (__Date)ldatumdo)
                    {
                        lspl = (__Float)0;
                    }
                    // A missing due date, the blank date mask, or text containing "15 dní" means
                    // the due date depends on when the assessment became final. That date is
                    // looked up in doklady for document type 6.
                    if (RT.Empty(ldatspl) || Core.At("15 dní", Core.Lower(ldatspl)) > 0 || RT.__StringEquals(ldatspl, "  .  .    "))
                    {
                        qry = "a_rok='" + G_ROK + "' and druhpredpisu='6' and rodcis=" + Core.AllTrim(RT.Str(lrodcis)) + " and rodcis2=" + Core.AllTrim(RT.Str(lrodcis1));
                        ldatspl = (string)SelectValueString("doklady", "datprav1", qry);
                        // When the lookup finds no date, the installment is marked "nezad.dor.";
                        // later steps treat that mark as a separate receivable case.
                        if (!RT.Empty(ldatspl) && ldatspl != "  .  .    ")
                        {
                            if (__Usual.__InexactNotEquals(ldatumdo, (__Usual)__Date.NullDate()) && RT.CToD(ldatspl) > (__Date)ldatumdo)
                            {
                                lspl = (__Float)0;
                            }
                        }
                        else
                            ldatspl = "nezad.dor.";
                    }

                    // Each installment takes its own slice of the payments from aUhrady, replacing
                    // the total computed above.
                    prico = (__Float)aUhrady[j - 1];

                    // Positive means still owed and negative means overpaid; e.g. lspl 50 and
                    // prico 30 give 20.
                    lrozdiel = lspl - prico;
                    if ((bool)pIbaNenulove)
                    {
                        // Besides exact zero, the formatted text "0,00" or "-0,00" is also
                        // skipped, so differences that round to zero at two decimals are not
                        // listed.
                        if (lrozdiel == (__Float)0 || RT.__StringEquals(Core.AllTrim(RT.Str(lrozdiel)), "0,00") || RT.__StringEquals(Core.AllTrim(RT.Str(lrozdiel)), "-0,00"))
                            continue;
                        // In nonzero-only mode the due column shows the remaining difference and
                        // the payment column shows zero; the 50/30 example is reported as 20 due,
                        // 0 paid.
                        ldolzneVyrocnyPrepl = lrozdiel;
                        prico = (__Float)0;
                        if ((bool)pSumarnaZostava)
                            Napln_aZostatky(lrodcis, 5, ldolzneVyrocnyPrepl);
                    }
                    else
                    {
                        // Otherwise the full installment and its payment are reported, and summary
                        // mode accumulates both into columns 5 and 11 for the holder.
                        ldolzneVyrocnyPrepl = lspl;
                        if ((bool)pSumarnaZostava)
                        {
                            Napln_aZostatky(lrodcis, 5, ldolzneVyrocnyPrepl);
                            Napln_aZostatky(lrodcis, 11, prico);
                        }
                    }
                    lcelkovyVymer = lcelkovyVymer + lrozdiel;
                    // Summary mode only fills the per-holder totals and writes no detail rows.
                    if ((bool)pSumarnaZostava)
                        continue;

                    if ((bool)ppohladavkyzostava)
                    {
                        lpoh_zivna = lpoh_pocet = lpoh_nem_dan = lpoh_miest_popl = lpoh_psj = lpoh_psvps = lpoh_odpad = lzran = lna_star_vym = (__Float)0;
                        // In receivables mode a negative difference is filed as an overpayment, an
                        // undelivered assessment goes to its own bucket, and only a positive
                        // difference with a real due date is split by ZistiPohlOut.
                        if (lrozdiel < (__Float)0)
                        {
                            lna_star_vym = lrozdiel;
                        }
                        else
                        {
                            if (RT.__StringEquals(ldatspl, "nezad.dor."))
                            {
                                lzran = lrozdiel;
                                lpoh_zivna = (__Float)0;
                            }
                            else
                            {
                                lsuma = lrozdiel;
                                // The seven bucket amounts and lrozdiel are passed by reference.
                                // ZistiPohlOut fills the buckets from lsuma and may also change
                                // lrozdiel; all of them are copied back from slots 3–10.
                                var pohlArgs = new __Usual[]
                                {
                                    ldatumdo,
                                    RT.CToD(ldatspl),
                                    lsuma,
                                    new __Usual((__Usual)lpoh_zivna, true),
                                    new __Usual((__Usual)lpoh_pocet, true),
                                    new __Usual((__Usual)lpoh_nem_dan, true),
                                    new __Usual((__Usual)lpoh_miest_popl, true),
                                    new __Usual((__Usual)lpoh_psj, true),
                                    new __Usual((__Usual)lpoh_psvps, true),
                                    new __Usual((__Usual)lpoh_odpad, true),
                                    new __Usual((__Usual)lrozdiel, true)
                                };
                                ZistiPohlOut(pohlArgs);
                                lpoh_zivna = (__Float)pohlArgs[3];
                                lpoh_pocet = (__Float)pohlArgs[4];
                                lpoh_nem_dan = (__Float)pohlArgs[5];
                                lpoh_miest_popl = (__Float)pohlArgs[6];
                                lpoh_psj = (__Float)pohlArgs[7];
                                lpoh_psvps = (__Float)pohlArgs[8];
                                lpoh_odpad = (__Float)pohlArgs[9];
                                lrozdiel = (__Float)pohlArgs[10];
                            }
                        }
                        // Document type "6" is passed through to the receivable row, the same type
                        // used for the date lookup above.
                        PohladavkyQualarioInsert(
                            lrodcis, lrodcis1,
                            crcico,
                            cnaz,
                            cfu,
                            lcFormatBezRok,
                            lpohl + ".splátka",
                            ldatspl,
                            lpoh_zivna,
                            lpoh_pocet,
                            lpoh_nem_dan,
                            lpoh_miest_popl,
                            lpoh_psj,
                            lpoh_psvps,
                            lpoh_odpad,
                            lrozdiel,
                            __Usual._NIL,
                            "6",
                            lzran,
                            lna_star_vym
                        );
                    }
                    else
                    {
                        // In detail mode each installment gets one report row plus matching
                        // entries in the arrays below.
                        StavovaZostavaInsert(
                            lrodcis,
                            lrodcis1,
                            crcico,
                            cnaz,
                            cfu,
                            lcFormatBezRok,
                            lpohl + ".splátka",
                            ldatspl,
                            ldolzneVyrocnyPrepl,
                            prico,
                            lrozdiel,
                            __Usual._NIL,
                            "6"
                        );
                        // For the "zmluvybds" kind each entry also keeps pov_rodcis and the
                        // original installment amount; other kinds store only rodcis and the three
                        // amounts.
                        if (RT.__StringEquals(Core.Lower((string)pDruh), "zmluvybds"))
                            RT.AAdd(aStavovaZostavaSplatky, new __Array(new __Usual[] { lrodcis, lrodcis1, ldolzneVyrocnyPrepl, prico, lrozdiel, lspl }));
                        else
                            RT.AAdd(aStavovaZostavaPredpis, new __Array(new __Usual[] { lrodcis, ldolzneVyrocnyPrepl, prico, lrozdiel }));

                        // aStavovaZostavaBP2 gets one label/date pair per detail row in either
                        // branch, so its entries line up with the entries added just above.
                        RT.AAdd(aStavovaZostavaBP2, new __Array(new __Usual[] { lpohl + ".splátka", ldatspl }));
                    }
                }
                // The cursor is closed only after the last row; the early returns above close it
                // or stop before the loop.
                sqlPH.Skip();
            }
            sqlPH.Close();
            return true;
        }
    }
}
