/*
 * Builds a yearly payment summary from the table named by G_DBUHRADY, restricted by a filter built
 * once from G_INDKS or NastavKS_pre_podmuhrady plus G_Okruh and reused in the month query and in
 * every SUM query. One query returns each payment dated in year G_ROK with its month, and the loop
 * adds each amount into one of seven buckets per month according to its druh code. Each month and
 * the whole year are then checked against separate SUM queries, and payments whose DatPrev is
 * blank or outside the year are summed separately. Results go back to the caller through the
 * argument array: stmt receives an INSERT text for G_Talmelor_cez_sql_File, the l* slots receive
 * per-code sums, and aDan gets the twelve monthly totals appended. Each path that returns yields
 * NIL, and mismatches are only passed to OZT without stopping the run.
 */
using System;
using static XSharp.RT.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// The names list the positions of the Clipper-style arguments in argl, in order. The
        /// caller passes a single array, and the finally block at the end copies the output locals
        /// back into it, so positions 1 to 7 and 9 to 14 act as by-reference outputs while position
        /// 8 (aDan) is an array the method appends to.
        /// </summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "stmt", "lDASPR", "lNESPR", "lDOSPR", "lDABDR", "lNEBDR", "lDOBDR", "aDan", "lPESPR", "lURSPR", "lPOSPR", "lPEBDR", "lURBDR", "lPOBDR" })]
        public static XSharp.__Usual MesacneUhrady2013_bezBSP_DANZNEH(params XSharp.__Usual[] argl)
        {
            // A null argument array counts as zero arguments, so every local below falls back to
            // NIL and nothing is written back in the finally block.
            int argc = argl == null ? 0 : argl.Length;
            // Each parameter is read only if the caller supplied that many arguments; missing
            // trailing arguments become NIL. Only aDan's incoming value matters, because the
            // others are overwritten before they are read.
            XSharp.__Usual stmt = argc >= 1 ? argl[0] : XSharp.__Usual._NIL;
            XSharp.__Usual lDASPR = argc >= 2 ? argl[1] : XSharp.__Usual._NIL;
            XSharp.__Usual lNESPR = argc >= 3 ? argl[2] : XSharp.__Usual._NIL;
            XSharp.__Usual lDOSPR = argc >= 4 ? argl[3] : XSharp.__Usual._NIL;
            XSharp.__Usual lDABDR = argc >= 5 ? argl[4] : XSharp.__Usual._NIL;
            XSharp.__Usual lNEBDR = argc >= 6 ? argl[5] : XSharp.__Usual._NIL;
            XSharp.__Usual lDOBDR = argc >= 7 ? argl[6] : XSharp.__Usual._NIL;
            // aDan is cast to an array and grown with AAdd near the end, so the caller must pass
            // an existing array here; the method never replaces it, only appends twelve elements
            // to it.
            XSharp.__Usual aDan = argc >= 8 ? argl[7] : XSharp.__Usual._NIL;
            XSharp.__Usual lPESPR = argc >= 9 ? argl[8] : XSharp.__Usual._NIL;
            XSharp.__Usual lURSPR = argc >= 10 ? argl[9] : XSharp.__Usual._NIL;
            XSharp.__Usual lPOSPR = argc >= 11 ? argl[10] : XSharp.__Usual._NIL;
            XSharp.__Usual lPEBDR = argc >= 12 ? argl[11] : XSharp.__Usual._NIL;
            XSharp.__Usual lURBDR = argc >= 13 ? argl[12] : XSharp.__Usual._NIL;
            XSharp.__Usual lPOBDR = argc >= 14 ? argl[13] : XSharp.__Usual._NIL;
            // time and datum_gen hold the moment of the run and rok the processing year; all three
            // become the first text columns of the INSERT statement.
            string time = "";
            string datum_gen = "";
            string rok = "";
            // sKS_pre_podmienky is the shared WHERE fragment (code filter plus G_Okruh) that each
            // later query starts from; sKS1 is only a scratch buffer for the IN list.
            string sKS_pre_podmienky = "";
            string sKS1 = "";
            // datumPpred and datumPpoDov are complementary date conditions on DatPrev: outside the
            // year and inside the year, both bounded by 1 January and 31 December of G_ROK.
            string datumPpred = "";
            string datumPpoDov = "";
            string datum_mesiac = "";
            string sqls = "";
            // For each month there are seven amounts: a base bucket for druh 6 or empty, then druh
            // 9, 8, 7, 4 and 3 buckets from the loop, plus a *_spolu total taken from a separate
            // SUM query.
            double mu_jan = 0;
            double mu_jan_dan = 0;
            double mu_jan_nem = 0;
            double mu_jan_nem_sCRZa = 0;
            double mu_jan_pokuty = 0;
            double mu_jan_nem_urok = 0;
            double mu_jan_spolu = 0;
            double mu_feb = 0;
            double mu_feb_dan = 0;
            double mu_feb_nem = 0;
            double mu_feb_nem_sCRZa = 0;
            double mu_feb_pokuty = 0;
            double mu_feb_nem_urok = 0;
            double mu_feb_spolu = 0;
            double mu_mar = 0;
            double mu_mar_dan = 0;
            double mu_mar_nem = 0;
            double mu_mar_nem_sCRZa = 0;
            double mu_mar_pokuty = 0;
            double mu_mar_nem_urok = 0;
            double mu_mar_spolu = 0;
            double mu_apr = 0;
            double mu_apr_dan = 0;
            double mu_apr_nem = 0;
            double mu_apr_nem_sCRZa = 0;
            double mu_apr_pokuty = 0;
            double mu_apr_nem_urok = 0;
            double mu_apr_spolu = 0;
            double mu_maj = 0;
            double mu_maj_dan = 0;
            double mu_maj_nem = 0;
            double mu_maj_nem_sCRZa = 0;
            double mu_maj_pokuty = 0;
            double mu_maj_nem_urok = 0;
            double mu_maj_spolu = 0;
            double mu_jun = 0;
            double mu_jun_dan = 0;
            double mu_jun_nem = 0;
            double mu_jun_nem_sCRZa = 0;
            double mu_jun_pokuty = 0;
            double mu_jun_nem_urok = 0;
            double mu_jun_spolu = 0;
            double mu_jul = 0;
            double mu_jul_dan = 0;
            double mu_jul_nem = 0;
            double mu_jul_nem_sCRZa = 0;
            double mu_jul_pokuty = 0;
            double mu_jul_nem_urok = 0;
            double mu_jul_spolu = 0;
            double mu_aug = 0;
            double mu_aug_dan = 0;
            double mu_aug_nem = 0;
            double mu_aug_nem_sCRZa = 0;
            double mu_aug_pokuty = 0;
            double mu_aug_nem_urok = 0;
            double mu_aug_spolu = 0;
            double mu_sep = 0;
            double mu_sep_dan = 0;
            double mu_sep_nem = 0;
            double mu_sep_nem_sCRZa = 0;
            double mu_sep_pokuty = 0;
            double mu_sep_nem_urok = 0;
            double mu_sep_spolu = 0;
            double mu_okt = 0;
            double mu_okt_dan = 0;
            double mu_okt_nem = 0;
            double mu_okt_nem_sCRZa = 0;
            double mu_okt_pokuty = 0;
            double mu_okt_nem_urok = 0;
            double mu_okt_spolu = 0;
            double mu_nov = 0;
            double mu_nov_dan = 0;
            double mu_nov_nem = 0;
            double mu_nov_nem_sCRZa = 0;
            double mu_nov_pokuty = 0;
            double mu_nov_nem_urok = 0;
            double mu_nov_spolu = 0;
            double mu_dec = 0;
            double mu_dec_dan = 0;
            double mu_dec_nem = 0;
            double mu_dec_nem_sCRZa = 0;
            double mu_dec_pokuty = 0;
            double mu_dec_nem_urok = 0;
            double mu_dec_spolu = 0;
            // mu_spolu is the sum of the twelve monthly SUM results; mu_spolu1 to mu_spolu6 later
            // combine in-year and out-of-year figures per druh code.
            double mu_spolu = 0;
            double mu_spolu1 = 0;
            double mu_spolu2 = 0;
            double mu_spolu3 = 0;
            double mu_spolu4 = 0;
            double mu_spolu5 = 0;
            double mu_spolu6 = 0;
            // nez_spolu holds the total of payments whose DatPrev is blank or falls outside G_ROK.
            double nez_spolu = 0;
            VO.SQLSelect q;
            // The try/finally guarantees the write-back of outputs into argl on every exit,
            // including the early returns after a failed or empty query and any exception.
            try
            {
                time = "";
                datum_gen = "";
                rok = "";
                sKS_pre_podmienky = "";
                sKS1 = "";
                datumPpred = "";
                datumPpoDov = "";
                datum_mesiac = "";
                sqls = "";
                // Passes a fixed marker with the method name to MONITOR at entry.
                MONITOR("**************MesacneUhrady2013_bezBSP_DANZNEH()", "");

                // The run date is rendered with DToC and the time with Time, both captured once so
                // every column of the INSERT shares the same stamp.
                datum_gen = DToC(Today());
                time = XSharp.Core.Functions.Time();
                rok = Global.Functions.G_ROK;

                // All monthly buckets start at zero because the loop below only adds with +=; any
                // nonzero starting value would be carried into both the checks and the INSERT.
                mu_jan = 0;
                mu_jan_dan = 0;
                mu_jan_nem = 0;
                mu_jan_nem_sCRZa = 0;
                mu_jan_nem_urok = 0;
                mu_jan_pokuty = 0;
                mu_jan_spolu = 0;

                mu_feb = 0;
                mu_feb_dan = 0;
                mu_feb_nem = 0;
                mu_feb_nem_sCRZa = 0;
                mu_feb_nem_urok = 0;
                mu_feb_pokuty = 0;
                mu_feb_spolu = 0;

                mu_mar = 0;
                mu_mar_dan = 0;
                mu_mar_nem = 0;
                mu_mar_nem_sCRZa = 0;
                mu_mar_nem_urok = 0;
                mu_mar_pokuty = 0;
                mu_mar_spolu = 0;

                mu_apr = 0;
                mu_apr_dan = 0;
                mu_apr_nem = 0;
                mu_apr_nem_sCRZa = 0;
                mu_apr_nem_urok = 0;
                mu_apr_pokuty = 0;
                mu_apr_spolu = 0;

                mu_maj = 0;
                mu_maj_dan = 0;
                mu_maj_nem = 0;
                mu_maj_nem_sCRZa = 0;
                mu_maj_nem_urok = 0;
                mu_maj_pokuty = 0;
                mu_maj_spolu = 0;

                mu_jun = 0;
                mu_jun_dan = 0;
                mu_jun_nem = 0;
                mu_jun_nem_sCRZa = 0;
                mu_jun_nem_urok = 0;
                mu_jun_pokuty = 0;
                mu_jun_spolu = 0;

                mu_jul = 0;
                mu_jul_dan = 0;
                mu_jul_nem = 0;
                mu_jul_nem_sCRZa = 0;
                mu_jul_nem_urok = 0;
                mu_jul_pokuty = 0;
                mu_jul_spolu = 0;

                mu_aug = 0;
                mu_aug_dan = 0;
                mu_aug_nem = 0;
                mu_aug_nem_sCRZa = 0;
                mu_aug_nem_urok = 0;
                mu_aug_pokuty = 0;
                mu_aug_spolu = 0;

                mu_sep = 0;
                mu_sep_dan = 0;
                mu_sep_nem = 0;
                mu_sep_nem_sCRZa = 0;
                mu_sep_nem_urok = 0;
                mu_sep_pokuty = 0;
                mu_sep_spolu = 0;

                mu_okt = 0;
                mu_okt_dan = 0;
                mu_okt_nem = 0;
                mu_okt_nem_sCRZa = 0;
                mu_okt_nem_urok = 0;
                mu_okt_pokuty = 0;
                mu_okt_spolu = 0;

                mu_nov = 0;
                mu_nov_dan = 0;
                mu_nov_nem = 0;
                mu_nov_nem_sCRZa = 0;
                mu_nov_nem_urok = 0;
                mu_nov_pokuty = 0;
                mu_nov_spolu = 0;

                mu_dec = 0;
                mu_dec_dan = 0;
                mu_dec_nem = 0;
                mu_dec_nem_sCRZa = 0;
                mu_dec_nem_urok = 0;
                mu_dec_pokuty = 0;
                mu_dec_spolu = 0;

                // DatPrev is stored as text and converted with style 103 (day-first, dd.mm.yyyy).
                // This condition selects rows before 1 January or after 31 December of G_ROK, the
                // out-of-year set used for nez_spolu and the *BDR sums.
                datumPpred = " (convert(Datetime,DatPrev,103)<convert(Datetime,'01.01." + Global.Functions.G_ROK + "',103)";
                datumPpred += " or  convert(Datetime,DatPrev,103) > convert (Datetime,'31.12." + Global.Functions.G_ROK + "',103))";

                // The in-year condition, inclusive at both ends; together with datumPpred and the
                // blank-DatPrev test it splits rows into two disjoint groups, so in-year plus
                // out-of-year sums give the full total in mu_spolu1.
                datumPpoDov = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.01." + Global.Functions.G_ROK + "',103)";
                datumPpoDov += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.12." + Global.Functions.G_ROK + "',103))";

                // sKS1 is cleared so the IN list is built from scratch each call.
                sKS1 = "";
                // With G_DANZNEHN set, the code filter comes from NastavKS_pre_podmuhrady;
                // otherwise it is built from the G_INDKS array. In both cases G_Okruh is appended
                // with "and", so it must be a valid SQL condition.
                if (Global.Functions.G_DANZNEHN)
                {
                    // The returned text is used as the first part of a WHERE clause, so it must be
                    // a complete condition without a leading "and".
                    sKS_pre_podmienky = (string)NastavKS_pre_podmuhrady();
                    sKS_pre_podmienky = (string)(sKS_pre_podmienky + (" and " + Global.Functions.G_Okruh));
                }
                else
                {
                    // More than one code produces an IN list; exactly one produces an equality
                    // test on G_INDKS[0].
                    if (Len(Global.Functions.G_INDKS) > 1)
                    {
                        // Worked example: G_INDKS holding " 12 " and "34" gives "('12','34')" and
                        // the filter " kspopl in ('12','34') and " followed by G_Okruh.
                        sKS1 = "('";
                        // The loop counts from 1 as in the source language and reads G_INDKS[i -
                        // 1], so it visits each element from index 0 to Len - 1 once.
                        for (var i = 1; i <= Len(Global.Functions.G_INDKS); i += 1)
                        {
                            if (i > 1)
                            {
                                // A separator with an opening quote goes before every element
                                // except the first, which already got its quote from the "('"
                                // prefix.
                                sKS1 += ",'";
                            }
                            // Each code is trimmed before it is quoted, so stray spaces in the
                            // array do not reach the comparison.
                            sKS1 += XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[i - 1]) + "'";
                        }
                        sKS1 += ")";
                        // The IN list is wrapped into the kspopl condition and joined to G_Okruh.
                        sKS_pre_podmienky = (string)(" kspopl in " + sKS1 + " and " + Global.Functions.G_Okruh);
                    }
                    else
                    {
                        // Unlike the list branch, the single code is not trimmed before it is
                        // quoted.
                        sKS_pre_podmienky = (string)(" kspopl='" + Global.Functions.G_INDKS[0] + "' and " + Global.Functions.G_Okruh);
                    }
                }

                // The month query is built only when G_DANZNEHN is set; the filter built in either
                // branch above is still used by every SUM query later.
                if (Global.Functions.G_DANZNEHN)
                {
                    // substring(datprev,4,2) takes characters 4 and 5 of a dd.mm.yyyy text, which
                    // is the month as a two-digit string; the loop compares it with "01" to "12".
                    sqls = "select substring(datprev,4,2) as mesiac,druh,suma,rodcis,rodcis1,kspopl,kspopl1 from " + Global.Functions.G_DBUHRADY + " where ";
                    sqls += sKS_pre_podmienky + " and " + datumPpoDov;
                    // Sorting by the month column puts rows in month order; the loop does not
                    // depend on the order, since each row is routed by its own month value.
                    sqls += " order by 1";
                }

                // The query runs on the shared connection oSpojenie1; the same connection is
                // presumably used by SelectValueNumeric, which takes no connection argument here.
                q = new VO.SQLSelect(sqls, Global.Functions.oSpojenie1);
                q.Execute();
                // ShowSelError_xide is called with two false flags and the query; a false result
                // makes the method pass the failing SQL to OZT and return NIL, leaving the outputs
                // as they came in.
                if (!(bool)ShowSelError_xide(false, false, q))
                {
                    OZT("Chyba", sqls);
                    return XSharp.__Usual._NIL;
                };

                // BoF and EoF both true means the result has no rows; the method stops after a
                // notice, so stmt is not built and aDan gets nothing appended.
                if ((bool)q.BoF && (bool)q.EoF)
                {
                    OZT("Upozornenie", "Žiadne úhrady");
                    return XSharp.__Usual._NIL;
                };
                // Each row is read once and routed by month and then by druh; Skip at the end of
                // the body advances the cursor, so the loop ends when EoF turns true.
                while (!(bool)q.EoF)
                {
                    // suma is cast straight to double; the amount is added unchanged to exactly
                    // one bucket, or to none when its month or druh is not recognised.
                    var mu_pom_suma = (double)q.FIELDGET(FieldNames._suma);
                    // druh is trimmed so that a blank or space-only code compares as an empty
                    // string and joins druh 6 in the base bucket.
                    var mu_pom_druh = XSharp.Core.Functions.AllTrim((string)q.FIELDGET(FieldNames._druh));
                    // The month is compared as a two-character string, so "1" or " 1" would not
                    // match "01" and would fall to the unknown-month branch.
                    var mu_pom_mesiac = (string)q.FIELDGET(FieldNames._mesiac);

                    // The twelve month branches below are identical apart from the bucket names; a
                    // change to the druh routing has to be repeated in all of them.
                    if (__StringEquals(mu_pom_mesiac, "01"))
                    {
                        // Routing for each month: druh 6 or empty goes to the base bucket, 9 to
                        // *_dan, 8 to *_nem, 7 to *_nem_sCRZa, 4 to *_pokuty and 3 to *_nem_urok.
                        // These are the same codes the per-code SUM queries use later.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_jan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_jan_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_jan_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_jan_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_jan_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_jan_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            // A druh outside the six known codes is reported with its month and
                            // code, and its amount goes into no bucket, so that month's bucket
                            // total will be lower than its SUM result and a mismatch notice
                            // follows.
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "02"))
                    {
                        // February uses the same routing as January, into the *_feb buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_feb += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_feb_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_feb_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_feb_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_feb_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_feb_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "03"))
                    {
                        // March: same routing into the *_mar buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_mar += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_mar_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_mar_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_mar_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_mar_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_mar_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "04"))
                    {
                        // April: same routing into the *_apr buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_apr += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_apr_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_apr_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_apr_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_apr_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_apr_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "05"))
                    {
                        // May: same routing into the *_maj buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_maj += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_maj_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_maj_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_maj_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_maj_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_maj_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "06"))
                    {
                        // June: same routing into the *_jun buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_jun += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_jun_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_jun_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_jun_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_jun_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_jun_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "07"))
                    {
                        // July: same routing into the *_jul buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_jul += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_jul_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_jul_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_jul_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_jul_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_jul_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "08"))
                    {
                        // August: same routing into the *_aug buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_aug += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_aug_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_aug_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_aug_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_aug_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_aug_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "09"))
                    {
                        // September: same routing into the *_sep buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_sep += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_sep_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_sep_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_sep_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_sep_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_sep_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "10"))
                    {
                        // October: same routing into the *_okt buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_okt += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_okt_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_okt_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_okt_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_okt_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_okt_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "11"))
                    {
                        // November: same routing into the *_nov buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_nov += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_nov_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_nov_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_nov_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_nov_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_nov_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else if (__StringEquals(mu_pom_mesiac, "12"))
                    {
                        // December: same routing into the *_dec buckets.
                        if (__StringEquals(mu_pom_druh, "6") || Len(mu_pom_druh) == 0)
                        {
                            mu_dec += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "9"))
                        {
                            mu_dec_dan += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "8"))
                        {
                            mu_dec_nem += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "7"))
                        {
                            mu_dec_nem_sCRZa += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "4"))
                        {
                            mu_dec_pokuty += mu_pom_suma;
                        }
                        else if (__StringEquals(mu_pom_druh, "3"))
                        {
                            mu_dec_nem_urok += mu_pom_suma;
                        }
                        else
                        {
                            OZT("Neznámy druh", "Mesiac:" + mu_pom_mesiac + "  Druh:" + mu_pom_druh);
                        }
                    }
                    else
                    {
                        // A month value outside "01" to "12" is reported and its amount is dropped
                        // from every bucket.
                        OZT("Neznámy mesiac", "Mesiac:" + mu_pom_mesiac);
                    };

                    // Skip must come last in the loop body; without it EoF never changes and the
                    // loop never ends.
                    q.Skip();
                };
                // The cursor is closed before the SUM queries below are run.
                q.Close();

                // Each month is re-summed directly in the database over its own date range,
                // independent of the loop, to cross-check the buckets.
                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.01." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.01." + Global.Functions.G_ROK + "',103))";
                // SelectValueNumeric receives the table, the select expression and the WHERE text;
                // its result is cast to double and becomes the month total written first in that
                // month's group of INSERT columns.
                mu_jan_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                // Both sides are formatted with Str to 12 characters and 2 decimals before
                // comparing, so binary rounding noise does not raise a warning. Example: 0.1 + 0.2
                // gives 0.30000000000000004, yet both format to "0.30" padded to 12 characters and
                // compare equal.
                if (Str(mu_jan_spolu, 12, 2) != Str(mu_jan + mu_jan_dan + mu_jan_nem + mu_jan_nem_sCRZa + mu_jan_pokuty + mu_jan_nem_urok, 12, 2))
                {
                    // The notice shows the database total first and the sum of the six buckets
                    // second; processing continues after it.
                    OZT("Upozornenie", "Celkové úhrady za JAN " + Str(mu_jan_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_jan + mu_jan_dan + mu_jan_nem + mu_jan_nem_sCRZa + mu_jan_pokuty + mu_jan_nem_urok, 12, 2));
                };

                // February's range uses "<" the first of March instead of "<=" a last day, which
                // covers 28 or 29 days without knowing whether the year is a leap year.
                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.02." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) < convert (Datetime,'01.03." + Global.Functions.G_ROK + "',103))";
                mu_feb_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_feb_spolu, 12, 2) != Str(mu_feb + mu_feb_dan + mu_feb_nem + mu_feb_nem_sCRZa + mu_feb_pokuty + mu_feb_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za FEB " + Str(mu_feb_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_feb + mu_feb_dan + mu_feb_nem + mu_feb_nem_sCRZa + mu_feb_pokuty + mu_feb_nem_urok, 12, 2));
                };

                // March to December use an inclusive upper bound on that month's last calendar
                // day; the day counts in these literals must match the month (30 for April, June,
                // September and November).
                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.03." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.03." + Global.Functions.G_ROK + "',103))";
                mu_mar_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_mar_spolu, 12, 2) != Str(mu_mar + mu_mar_dan + mu_mar_nem + mu_mar_nem_sCRZa + mu_mar_pokuty + mu_mar_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za MAR " + Str(mu_mar_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_mar + mu_mar_dan + mu_mar_nem + mu_mar_nem_sCRZa + mu_mar_pokuty + mu_mar_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.04." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.04." + Global.Functions.G_ROK + "',103))";
                mu_apr_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_apr_spolu, 12, 2) != Str(mu_apr + mu_apr_dan + mu_apr_nem + mu_apr_nem_sCRZa + mu_apr_pokuty + mu_apr_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za APR " + Str(mu_apr_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_apr + mu_apr_dan + mu_apr_nem + mu_apr_nem_sCRZa + mu_apr_pokuty + mu_apr_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.05." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.05." + Global.Functions.G_ROK + "',103))";
                mu_maj_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_maj_spolu, 12, 2) != Str(mu_maj + mu_maj_dan + mu_maj_nem + mu_maj_nem_sCRZa + mu_maj_pokuty + mu_maj_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za MAJ " + Str(mu_maj_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_maj + mu_maj_dan + mu_maj_nem + mu_maj_nem_sCRZa + mu_maj_pokuty + mu_maj_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.06." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.06." + Global.Functions.G_ROK + "',103))";
                mu_jun_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_jun_spolu, 12, 2) != Str(mu_jun + mu_jun_dan + mu_jun_nem + mu_jun_nem_sCRZa + mu_jun_pokuty + mu_jun_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za JUN " + Str(mu_jun_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_jun + mu_jun_dan + mu_jun_nem + mu_jun_nem_sCRZa + mu_jun_pokuty + mu_jun_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.07." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.07." + Global.Functions.G_ROK + "',103))";
                mu_jul_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_jul_spolu, 12, 2) != Str(mu_jul + mu_jul_dan + mu_jul_nem + mu_jul_nem_sCRZa + mu_jul_pokuty + mu_jul_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za JUL " + Str(mu_jul_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_jul + mu_jul_dan + mu_jul_nem + mu_jul_nem_sCRZa + mu_jul_pokuty + mu_jul_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.08." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.08." + Global.Functions.G_ROK + "',103))";
                mu_aug_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_aug_spolu, 12, 2) != Str(mu_aug + mu_aug_dan + mu_aug_nem + mu_aug_nem_sCRZa + mu_aug_pokuty + mu_aug_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za AUG " + Str(mu_aug_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_aug + mu_aug_dan + mu_aug_nem + mu_aug_nem_sCRZa + mu_aug_pokuty + mu_aug_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.09." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.09." + Global.Functions.G_ROK + "',103))";
                mu_sep_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_sep_spolu, 12, 2) != Str(mu_sep + mu_sep_dan + mu_sep_nem + mu_sep_nem_sCRZa + mu_sep_pokuty + mu_sep_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za SEP " + Str(mu_sep_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_sep + mu_sep_dan + mu_sep_nem + mu_sep_nem_sCRZa + mu_sep_pokuty + mu_sep_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.10." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.10." + Global.Functions.G_ROK + "',103))";
                mu_okt_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_okt_spolu, 12, 2) != Str(mu_okt + mu_okt_dan + mu_okt_nem + mu_okt_nem_sCRZa + mu_okt_pokuty + mu_okt_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za OKT " + Str(mu_okt_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_okt + mu_okt_dan + mu_okt_nem + mu_okt_nem_sCRZa + mu_okt_pokuty + mu_okt_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.11." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.11." + Global.Functions.G_ROK + "',103))";
                mu_nov_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_nov_spolu, 12, 2) != Str(mu_nov + mu_nov_dan + mu_nov_nem + mu_nov_nem_sCRZa + mu_nov_pokuty + mu_nov_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za NOV " + Str(mu_nov_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_nov + mu_nov_dan + mu_nov_nem + mu_nov_nem_sCRZa + mu_nov_pokuty + mu_nov_nem_urok, 12, 2));
                };

                datum_mesiac = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.12." + Global.Functions.G_ROK + "',103)";
                datum_mesiac += " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.12." + Global.Functions.G_ROK + "',103))";
                mu_dec_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datum_mesiac);
                if (Str(mu_dec_spolu, 12, 2) != Str(mu_dec + mu_dec_dan + mu_dec_nem + mu_dec_nem_sCRZa + mu_dec_pokuty + mu_dec_nem_urok, 12, 2))
                {
                    OZT("Upozornenie", "Celkové úhrady za DEC " + Str(mu_dec_spolu, 12, 2) + " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis " + Str(mu_dec + mu_dec_dan + mu_dec_nem + mu_dec_nem_sCRZa + mu_dec_pokuty + mu_dec_nem_urok, 12, 2));
                };

                // The annual figure is built from the twelve database month totals, not from the
                // loop buckets.
                mu_spolu = mu_jan_spolu + mu_feb_spolu + mu_mar_spolu + mu_apr_spolu + mu_maj_spolu + mu_jun_spolu + mu_jul_spolu + mu_aug_spolu + mu_sep_spolu + mu_okt_spolu + mu_nov_spolu + mu_dec_spolu;

                // mu_spolu_test sums the whole in-year range in one query; it is also written to
                // the INSERT as the in-year total.
                var mu_spolu_test = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and " + datumPpoDov);

                // If the twelve months do not add up to the annual sum, the two formatted values,
                // trimmed with LTrim, are passed to OZT; nothing else changes.
                if (Str(mu_spolu, 12, 2) != Str(mu_spolu_test, 12, 2))
                {
                    OZT("Nesúhlasí súčet súm za jednl. mesiace s celkovou sumou za rok", "Suma za jednl. mesiace = " + XSharp.Core.Functions.LTrim(Str(mu_spolu, 12, 2)) + " / Celková suma za rok = " + XSharp.Core.Functions.LTrim(Str(mu_spolu_test, 12, 2)));
                };

                // The six in-year per-code sums use the same codes as the loop: 6 or blank, 9, 8,
                // 7, 4 and 3. Their target slots do not follow the order of the parameter list, so
                // lPOSPR gets code 8 and lDOSPR gets code 3.
                lDASPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "(druh='6' or druh=' ') and " + sKS_pre_podmienky + " and " + datumPpoDov);
                lNESPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='9' and " + sKS_pre_podmienky + " and " + datumPpoDov);
                lPOSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='8' and " + sKS_pre_podmienky + " and " + datumPpoDov);
                lPESPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='7' and " + sKS_pre_podmienky + " and " + datumPpoDov);
                lURSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='4' and " + sKS_pre_podmienky + " and " + datumPpoDov);
                lDOSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='3' and " + sKS_pre_podmienky + " and " + datumPpoDov);

                // The out-of-year group is DatPrev equal to ten spaces or outside the year. The
                // blank test comes before the convert condition in the OR, and nez_spolu is the
                // total for that whole group.
                nez_spolu = (double)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");
                // The six out-of-year per-code sums mirror the in-year ones, with the same
                // code-to-slot mapping (lPOBDR code 8, lDOBDR code 3).
                lDABDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "(druh='6' or druh=' ') and " + sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");
                lNEBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='9' and " + sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");
                lPOBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='8' and " + sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");
                lPEBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='7' and " + sKS_pre_podmienky + " and (DatPrev='          '  or " + datumPpred + ")");
                lURBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='4' and " + sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");
                lDOBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", "druh='3' and " + sKS_pre_podmienky + " and (DatPrev='          ' or " + datumPpred + ")");

                // mu_spolu1 is the grand total over both date groups; mu_spolu2 to mu_spolu7 are
                // the per-code grand totals, each in-year sum plus its out-of-year sum.
                mu_spolu1 = mu_spolu_test + nez_spolu;
                // The l* values are usuals holding the results of SelectValueNumeric; adding two
                // of them and casting gives the double stored here.
                mu_spolu2 = (double)(lDASPR + lDABDR);
                mu_spolu3 = (double)(lNESPR + lNEBDR);
                mu_spolu4 = (double)(lPOSPR + lPOBDR);
                mu_spolu5 = (double)(lPESPR + lPEBDR);
                mu_spolu6 = (double)(lURSPR + lURBDR);
                // mu_spolu7 combines the code 3 sums and is the last numeric column before the
                // optional zero block.
                var mu_spolu7 = (double)(lDOSPR + lDOBDR);
                // The name returned by ZistiNazovKS fills the fourth text column of the INSERT.
                var sKS_nazov = (string)ZistiNazovKS();
                // stmt is assembled as literal SQL text and is only returned to the caller through
                // argl, not executed here. Every value is wrapped in single quotes.
                stmt = "insert into " + Global.Functions.G_Talmelor_cez_sql_File + " values (";
                stmt = stmt + "'" + datum_gen + "'";
                stmt = stmt + ",'" + time + "'";
                stmt = stmt + ",'" + rok + "'";
                // A null name becomes an empty string, and each single quote is doubled so the
                // name stays inside its SQL literal; a name containing ' is written as ''.
                stmt = stmt + ",'" + (sKS_nazov ?? "").Replace("'", "''") + "'";
                // Column order per month is: month total from the SUM query, then the buckets for
                // codes 6 or empty, 9, 8, 7, 4 and 3. Twelve months of seven values give 84
                // columns after the four text columns.
                stmt = stmt + ",'" + fTransform(mu_jan_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jan_nem_urok, "9,999,999.99") + "'";
                // February starts the second group of seven, in the same order as January.
                stmt = stmt + ",'" + fTransform(mu_feb_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_feb_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_mar_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_apr_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_maj_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jun_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_jul_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_aug_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_sep_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_okt_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_nov_nem_urok, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_dan, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_nem, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_nem_sCRZa, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_pokuty, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_dec_nem_urok, "9,999,999.99") + "'";
                // After the months come the in-year total and its six per-code sums, in the same
                // code order as the monthly buckets (6, 9, 8, 7, 4, 3).
                stmt = stmt + ",'" + fTransform(mu_spolu_test, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lDASPR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lNESPR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lPOSPR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lPESPR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lURSPR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lDOSPR, "9,999,999.99") + "'";
                // Next the out-of-year total and its six per-code sums, in the same code order.
                stmt = stmt + ",'" + fTransform(nez_spolu, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lDABDR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lNEBDR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lPOBDR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lPEBDR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lURBDR, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(lDOBDR, "9,999,999.99") + "'";
                // Last come the combined grand total and the six per-code grand totals, bringing
                // the statement to 109 values.
                stmt = stmt + ",'" + fTransform(mu_spolu1, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu2, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu3, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu4, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu5, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu6, "9,999,999.99") + "'";
                stmt = stmt + ",'" + fTransform(mu_spolu7, "9,999,999.99") + "'";

                // When G_DANZNEHN is set and G_ROZDEL equals 2, nothing is appended, so stmt is
                // returned exactly as built up to this point. In any other case 105 zero values
                // and the closing parenthesis are added.
                if (Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2)
                {
                }
                else
                {
                    // Fifteen rows of seven zero strings give 105 columns, making 214 values in
                    // all for the INSERT in this branch.
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    stmt = stmt + ",'0','0','0','0','0','0','0'";
                    // The closing parenthesis ends the values list only in this branch.
                    stmt = stmt + ")";
                };

                // The loop appends one value per month in order, January first, so aDan grows by
                // exactly twelve elements after anything it already held.
                for (var i = 1; i <= 12; i += 1)
                {
                    // Each appended value is the sum of that month's six loop buckets, built from
                    // the row-by-row pass rather than from the month SUM queries.
                    if (i == 1)
                        AAdd((XSharp.__Array)aDan, mu_jan + mu_jan_dan + mu_jan_nem_urok + mu_jan_nem + mu_jan_nem_sCRZa + mu_jan_pokuty);
                    else if (i == 2)
                        AAdd((XSharp.__Array)aDan, mu_feb + mu_feb_dan + mu_feb_nem_urok + mu_feb_nem + mu_feb_nem_sCRZa + mu_feb_pokuty);
                    else if (i == 3)
                        AAdd((XSharp.__Array)aDan, mu_mar + mu_mar_dan + mu_mar_nem_urok + mu_mar_nem + mu_mar_nem_sCRZa + mu_mar_pokuty);
                    else if (i == 4)
                        AAdd((XSharp.__Array)aDan, mu_apr + mu_apr_dan + mu_apr_nem_urok + mu_apr_nem + mu_apr_nem_sCRZa + mu_apr_pokuty);
                    else if (i == 5)
                        AAdd((XSharp.__Array)aDan, mu_maj + mu_maj_dan + mu_maj_nem_urok + mu_maj_nem + mu_maj_nem_sCRZa + mu_maj_pokuty);
                    else if (i == 6)
                        AAdd((XSharp.__Array)aDan, mu_jun + mu_jun_dan + mu_jun_nem_urok + mu_jun_nem + mu_jun_nem_sCRZa + mu_jun_pokuty);
                    else if (i == 7)
                        AAdd((XSharp.__Array)aDan, mu_jul + mu_jul_dan + mu_jul_nem_urok + mu_jul_nem + mu_jul_nem_sCRZa + mu_jul_pokuty);
                    else if (i == 8)
                        AAdd((XSharp.__Array)aDan, mu_aug + mu_aug_dan + mu_aug_nem_urok + mu_aug_nem + mu_aug_nem_sCRZa + mu_aug_pokuty);
                    else if (i == 9)
                        AAdd((XSharp.__Array)aDan, mu_sep + mu_sep_dan + mu_sep_nem_urok + mu_sep_nem + mu_sep_nem_sCRZa + mu_sep_pokuty);
                    else if (i == 10)
                        AAdd((XSharp.__Array)aDan, mu_okt + mu_okt_dan + mu_okt_nem_urok + mu_okt_nem + mu_okt_nem_sCRZa + mu_okt_pokuty);
                    else if (i == 11)
                        AAdd((XSharp.__Array)aDan, mu_nov + mu_nov_dan + mu_nov_nem_urok + mu_nov_nem + mu_nov_nem_sCRZa + mu_nov_pokuty);
                    else if (i == 12)
                        AAdd((XSharp.__Array)aDan, mu_dec + mu_dec_dan + mu_dec_nem_urok + mu_dec_nem + mu_dec_nem_sCRZa + mu_dec_pokuty);
                };

                // The result is always NIL; the computed data reaches the caller only through the
                // argument array.
                return XSharp.__Usual._NIL;
            }
            finally
            {
                // Each output is copied back into argl only if the caller supplied that position,
                // so a short argument array is never indexed past its end.
                if (argc >= 1) argl[0] = stmt;
                if (argc >= 2) argl[1] = lDASPR;
                if (argc >= 3) argl[2] = lNESPR;
                if (argc >= 4) argl[3] = lDOSPR;
                if (argc >= 5) argl[4] = lDABDR;
                if (argc >= 6) argl[5] = lNEBDR;
                if (argc >= 7) argl[6] = lDOBDR;
                // Index 7 (aDan) is skipped: the local still refers to the same array object the
                // caller passed, and the appended elements are already there.
                if (argc >= 9) argl[8] = lPESPR;
                if (argc >= 10) argl[9] = lURSPR;
                if (argc >= 11) argl[10] = lPOSPR;
                if (argc >= 12) argl[11] = lPEBDR;
                if (argc >= 13) argl[12] = lURBDR;
                if (argc >= 14) argl[13] = lPOBDR;
            }
        }

    }
}
