/*
 * Builds a month-by-month and yearly breakdown of payments read from the G_DBUHRADY table and
 * appends it to a statement text that the caller passes in. Three pairwise-exclusive WHERE
 * fragments split the rows. The main group's byty, stavby and pozemky columns are summed; for the
 * druh 8/7/4 group and the druh 9/3 penalty-or-interest group, the suma column is summed. A
 * grouped query fills twelve month buckets; then each month's other two sums are fetched by date
 * range and checked against the matching aDan entry. Year, outside-the-year and combined totals
 * are then checked against sums of the numeric parameters, and the code carries on after each
 * mismatch message. The text is handed back through the first argument slot, since the function
 * itself returns NIL.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;
using VO;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// The attribute's name list gives the order of the positional slots read below: x[0] is
        /// stmt, x[7] is aDan, and the other twelve slots are the numeric amounts named lDASPR
        /// through lPOBDR. These amounts are added in …SPR/…BDR pairs in the final checks.
        /// </summary>
        [ClipperCallingConvention(new string[] { "stmt", "lDASPR", "lNESPR", "lDOSPR", "lDABDR", "lNEBDR", "lDOBDR", "aDan", "lPESPR", "lURSPR", "lPOSPR", "lPEBDR", "lURBDR", "lPOBDR" })]
        public static __Usual MesacneUhrady2013_BSP(params __Usual[] x)
        {
            // A null or short argument array is accepted: nArgs becomes 0 or the real length, and
            // each slot past it is read as NIL. For example, a call with only stmt and lDASPR
            // leaves lNESPR through lPOBDR as NIL.
            int nArgs = x == null ? 0 : x.Length;
            // stmt is both input and output: the export section extends it, and the finally block
            // copies it back into x[0].
            __Usual stmt = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual lDASPR = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual lNESPR = nArgs >= 3 ? x[2] : __Usual._NIL;
            __Usual lDOSPR = nArgs >= 4 ? x[3] : __Usual._NIL;
            __Usual lDABDR = nArgs >= 5 ? x[4] : __Usual._NIL;
            __Usual lNEBDR = nArgs >= 6 ? x[5] : __Usual._NIL;
            __Usual lDOBDR = nArgs >= 7 ? x[6] : __Usual._NIL;
            // aDan is indexed 0 to 11 in the monthly checks, one expected total per month from
            // January to December, so it has to hold at least twelve elements when those checks
            // are reached.
            __Usual aDan = nArgs >= 8 ? x[7] : __Usual._NIL;
            __Usual lPESPR = nArgs >= 9 ? x[8] : __Usual._NIL;
            __Usual lURSPR = nArgs >= 10 ? x[9] : __Usual._NIL;
            __Usual lPOSPR = nArgs >= 11 ? x[10] : __Usual._NIL;
            __Usual lPEBDR = nArgs >= 12 ? x[11] : __Usual._NIL;
            __Usual lURBDR = nArgs >= 13 ? x[12] : __Usual._NIL;
            __Usual lPOBDR = nArgs >= 14 ? x[13] : __Usual._NIL;


            string cSql;
            string cUhrady;
            string cMesiac;
            string cfUhrBDR;
            string cDatPrev;
            string cSprava;
            string cDatPrev70;
            string cfUhrSpr;
            // Holds SumaZaBSP's result for the current month. It is used only to cross-check the
            // grouped bspfloor sum and is never stored in a bucket.
            __Float fSumaBSP;
            SQLSelect oSel;
            // fByty, fStavby, fPozemky and fZozbytky hold the current grouped row. fZozbytky is
            // the row's bspfloor, the value that becomes the month's fZostatky bucket.
            __Float fByty;
            __Float fStavby;
            __Float fPozemky;
            __Float fZozbytky;

            // The twelve sets of month buckets start at their default value. A month with no row
            // in the grouped result keeps that value, and it still takes part in the sums, the
            // checks and the export.
            __Float fByty01 = default;
            __Float fStavby01 = default;
            __Float fPozemky01 = default;
            __Float fZostatky01 = default;
            
            __Float fByty02 = default;
            __Float fStavby02 = default;
            __Float fPozemky02 = default;
            __Float fZostatky02 = default;
            
            __Float fByty03 = default;
            __Float fStavby03 = default;
            __Float fPozemky03 = default;
            __Float fZostatky03 = default;
            
            __Float fByty04 = default;
            __Float fStavby04 = default;
            __Float fPozemky04 = default;
            __Float fZostatky04 = default;
            
            __Float fByty05 = default;
            __Float fStavby05 = default;
            __Float fPozemky05 = default;
            __Float fZostatky05 = default;
            
            __Float fByty06 = default;
            __Float fStavby06 = default;
            __Float fPozemky06 = default;
            __Float fZostatky06 = default;
            
            __Float fByty07 = default;
            __Float fStavby07 = default;
            __Float fPozemky07 = default;
            __Float fZostatky07 = default;
            
            __Float fByty08 = default;
            __Float fStavby08 = default;
            __Float fPozemky08 = default;
            __Float fZostatky08 = default;
            
            __Float fByty09 = default;
            __Float fStavby09 = default;
            __Float fPozemky09 = default;
            __Float fZostatky09 = default;
            
            __Float fByty10 = default;
            __Float fStavby10 = default;
            __Float fPozemky10 = default;
            __Float fZostatky10 = default;
            
            __Float fByty11 = default;
            __Float fStavby11 = default;
            __Float fPozemky11 = default;
            __Float fZostatky11 = default;
            
            __Float fByty12 = default;
            __Float fStavby12 = default;
            __Float fPozemky12 = default;
            __Float fZostatky12 = default;
            // January uses nSum1, nSum2 and nSum where the other months use fSumN1, fSumN2 and
            // fSumN. The first is the druh 8/7/4 suma total, the second the penalty/interest suma
            // total, and the third the month's bspfloor bucket plus both.
            __Float nSum1;
            __Float nSum2;
            __Float nSum;
            __Float fSum21;
            __Float fSum22;
            __Float fSum2;
            __Float fSum31;
            __Float fSum32;
            __Float fSum3;
            __Float fSum41;
            __Float fSum42;
            __Float fSum4;
            __Float fSum51;
            __Float fSum52;
            __Float fSum5;
            __Float fSum61;
            __Float fSum62;
            __Float fSum6;
            __Float fSum71;
            __Float fSum72;
            __Float fSum7;
            __Float fSum81;
            __Float fSum82;
            __Float fSum8;
            __Float fSum91;
            __Float fSum92;
            __Float fSum9;
            __Float fSum101;
            __Float fSum102;
            __Float fSum10;
            __Float fSum111;
            __Float fSum112;
            __Float fSum11;
            __Float fSum121;
            __Float fSum122;
            __Float fSum12;
            // fOstatne is overwritten for every month and holds only the current month's two
            // non-main sums for that month's check.
            __Float fOstatne;
            // Year totals for ReportYear come from date-range queries: main-group columns, the
            // bspfloor total, the two other groups, the year total, and their non-main part.
            __Float nSumByty;
            __Float nSumStavby;
            __Float nSumPozemky;
            __Float fSumBSP;
            __Float fSumBDR;
            __Float fSumPokuty;
            __Float fSumRok;
            // The fMimo values cover rows outside ReportYear or with a blank DatPrev. The fCelk
            // values add those outside amounts to the in-year ones.
            __Float nSumMimoBSP;
            __Float fMimoByty;
            __Float fMimoStavby;
            __Float fMimoPozemky;
            __Float fMimoBSP;
            __Float fMimoBDR;
            __Float fMimoPokuty;
            __Float fMimoSpolu;
            __Float fMimoOstatne;
            __Float fCelkByty;
            __Float fCelkStavby;
            __Float fCelkPozemky;
            __Float fCelkBSP;
            __Float fSumZostatky;
            __Float nSumUhrady;
            __Float nSumBSP;
            // Every way out of the try passes through finally, including the two early returns, so
            // x[0] is written back whenever it exists. On those early returns it receives stmt
            // unchanged, because nothing has been appended yet.
            try
            {
                // The text variables start empty and are then built up piece by piece below.
                cSql = "";
                cUhrady = "";
                cMesiac = "";
                cfUhrBDR = "";
                cDatPrev = "";
                cSprava = "";
                cDatPrev70 = "";
                cfUhrSpr = "";

                //-----PARAMETRE BSP=BYTY+STAVBY+POZEMKY
                UtilityFunctions.Functions.MONITOR("**************MesacneUhrady2013_BSP()", "");

                //-----Zostavit SQL WHERE 
                cfUhrSpr = " kspopl='" + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)), 2, "0") + "'";
                // This is the base filter shared by all three groups. kspopl must equal G_ROZDEL
                // as text, produced by Str, AllTrim and rightJustify with width 2 and filler "0".
                // kspopl1 must be empty or '02'.
                cfUhrSpr = cfUhrSpr + " and (len(kspopl1)=0 or kspopl1='02')";
                // The main group starts from a copy of the base filter, so the base itself stays
                // available for the other two groups.
                cUhrady = cfUhrSpr;
                // The main group adds the G_Okruh condition, excludes druh 8, 7 and 4, and
                // excludes any description containing 'pokut' or 'úrok'. Its byty, stavby and
                // pozemky columns feed the month buckets and the yearly BSP sums.
                cUhrady = cUhrady + " and " + Global.Functions.G_Okruh +
                          " and druh<>'8' and druh<>'7' and druh<>'4' and popis not like '%pokut%' and popis not like '%úrok%'";

                cfUhrBDR = cfUhrSpr;
                // The second group takes exactly the druh values that the main group excludes, so
                // no row can be counted in both. Only its suma column is summed.
                cfUhrBDR = cfUhrBDR + " and " + Global.Functions.G_Okruh + " and (druh='8' or druh='7' or druh='4')";

                cDatPrev70 = cfUhrSpr;
                cDatPrev70 = cDatPrev70 + " and " + Global.Functions.G_Okruh + " and (";
                // The third group is druh 9 or 3 with a description containing 'pokut' or 'úrok'.
                // The main group rejects those descriptions and the second group rejects those
                // druh values, so the three groups are disjoint and their sums can be added
                // without counting a row twice.
                cDatPrev70 = cDatPrev70 +
                             " (druh='9' or druh='3') and (popis like '%pokut%' or popis like '%úrok%')";
                // This closes the parenthesis opened two steps earlier, so the OR inside stays
                // bound together when the date condition is ANDed on later.
                cDatPrev70 = cDatPrev70 + ")";
                //
                // Now: we search, navigate to UHRADY and count byty, stavby, pozemky and zostatky
                //
                cSql = "select substring(datprev,4,2) as mesiac,";
                // The month is characters 4 and 5 of datprev, matching the dd.mm.yyyy text that is
                // later parsed with style 103; a value like 'dd.03.yyyy' yields '03'. This query
                // uses the main group only and has no year condition, so a bucket collects that
                // month's rows from every datprev year.
                cSql = cSql + "sum(byty) as byty,";
                cSql = cSql + "sum(stavby) as stavby,";
                cSql = cSql + "sum(pozemky) as pozemky ";
                // bspfloor truncates each row's byty+stavby+pozemky to whole cents before summing,
                // rather than rounding the total. A row of 12.349 becomes 1234.9, floors to 1234
                // and adds 12.34. A row of −12.341 floors toward the lower value, −1235, and adds
                // −12.35.
                cSql = cSql + ",sum(Floor((byty+stavby+pozemky)*100)/100) as bspfloor";
                cSql = cSql + " from " + Global.Functions.G_DBUHRADY;
                cSql = cSql + " where " + cUhrady;
                // order by 1 sorts on the month text, so '01' arrives first. The dispatch below
                // assigns by value and does not depend on that order.
                cSql = cSql + " group by substring(datprev,4,2) order by 1";


                // The query runs on the shared connection oSpojenie1. The same connection is
                // assumed to be open when this function is called.
                oSel = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                oSel.Execute();
                // If ShowSelError_xide returns false, the failing SQL text is shown and the
                // function ends with NIL. stmt is still the caller's value, and finally returns it
                // as is.
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
                {
                    UtilityFunctions.Functions.OZT("Chyba", cSql);
                    return __Usual._NIL;
                }

                // BoF and EoF both true means the result has no rows. The function stops here, so
                // none of the checks run and nothing is appended to stmt.
                if (oSel.BoF && oSel.EoF) //neboli ziadne kladne uhrady pokut, uhrad, uhrad BSP
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Žiadne úhrady");
                    return __Usual._NIL;
                }

                // Each pass handles one distinct month text. Because of the group by, a month
                // normally appears once; a repeated text would overwrite the earlier bucket
                // values.
                while (!oSel.EoF)
                {
                    fByty = oSel.FIELDGET(FieldNames._byty);
                    fStavby = oSel.FIELDGET(FieldNames._stavby);
                    fPozemky = oSel.FIELDGET(FieldNames._pozemky);
                    fZozbytky = oSel.FIELDGET(FieldNames._bspfloor);
                    cMesiac = oSel.FIELDGET(FieldNames._mesiac);

                    // SumaZaBSP receives the main-group filter narrowed to this row's month text,
                    // which is the same row set the grouped bspfloor was summed over.
                    fSumaBSP = SumaZaBSP(cUhrady + " and substring(datprev,4,2)='" + cMesiac + "'");

                    // kontrola bsp floor
                    if (XSharp.RT.Functions.Str(fZozbytky, 12, 2) != XSharp.RT.Functions.Str(fSumaBSP, 12, 2))
                    {
                        // This is reached when the two amounts differ after Str(…, 12, 2)
                        // formatting. Differences below a cent that render the same pass: 100.001
                        // and 100.004 both show as 100.00. The message includes both values and
                        // their difference, and the loop goes on either way.
                        UtilityFunctions.Functions.OZT(
                            "Upozornenie",
                            "Suma floor:" + XSharp.RT.Functions.Str(fZozbytky, 12, 2) + " sa nerovná sume z cyklu:" + XSharp.RT.Functions.Str(fSumaBSP, 12, 2) +
                            "\r\nRozdiel:" + XSharp.RT.Functions.Str(fZozbytky - fSumaBSP, 12, 2));
                    }

                    // The month text picks which set of four buckets receives this row. A datprev
                    // of all blanks gives '  ' and falls through to the unknown-month message, as
                    // does any text outside '01'–'12'. That row's amounts then stay out of every
                    // bucket and out of fSumZostatky.
                    if (cMesiac == "01")
                    {
                        // The buckets store the grouped query values. fZostatky takes the bspfloor
                        // sum, not SumaZaBSP's result, even when the two differ.
                        fByty01 = fByty;
                        fStavby01 = fStavby;
                        fPozemky01 = fPozemky;
                        fZostatky01 = fZozbytky;
                    }

                    else if (cMesiac == "02")
                    {
                        fByty02 = fByty;
                        fStavby02 = fStavby;
                        fPozemky02 = fPozemky;
                        fZostatky02 = fZozbytky;
                    }

                    else if (cMesiac == "03")
                    {
                        fByty03 = fByty;
                        fStavby03 = fStavby;
                        fPozemky03 = fPozemky;
                        fZostatky03 = fZozbytky;
                    }

                    else if (cMesiac == "04")
                    {
                        fByty04 = fByty;
                        fStavby04 = fStavby;
                        fPozemky04 = fPozemky;
                        fZostatky04 = fZozbytky;
                    }

                    else if (cMesiac == "05")
                    {
                        fByty05 = fByty;
                        fStavby05 = fStavby;
                        fPozemky05 = fPozemky;
                        fZostatky05 = fZozbytky;
                    }

                    else if (cMesiac == "06")
                    {
                        fByty06 = fByty;
                        fStavby06 = fStavby;
                        fPozemky06 = fPozemky;
                        fZostatky06 = fZozbytky;
                    }

                    else if (cMesiac == "07")
                    {
                        fByty07 = fByty;
                        fStavby07 = fStavby;
                        fPozemky07 = fPozemky;
                        fZostatky07 = fZozbytky;
                    }

                    else if (cMesiac == "08")
                    {
                        fByty08 = fByty;
                        fStavby08 = fStavby;
                        fPozemky08 = fPozemky;
                        fZostatky08 = fZozbytky;
                    }

                    else if (cMesiac == "09")
                    {
                        fByty09 = fByty;
                        fStavby09 = fStavby;
                        fPozemky09 = fPozemky;
                        fZostatky09 = fZozbytky;
                    }

                    else if (cMesiac == "10")
                    {
                        fByty10 = fByty;
                        fStavby10 = fStavby;
                        fPozemky10 = fPozemky;
                        fZostatky10 = fZozbytky;
                    }

                    else if (cMesiac == "11")
                    {
                        fByty11 = fByty;
                        fStavby11 = fStavby;
                        fPozemky11 = fPozemky;
                        fZostatky11 = fZozbytky;
                    }

                    else if (cMesiac == "12")
                    {
                        fByty12 = fByty;
                        fStavby12 = fStavby;
                        fPozemky12 = fPozemky;
                        fZostatky12 = fZozbytky;
                    }

                    else
                        UtilityFunctions.Functions.OZT("Neznámy mesiac", "Mesiac:" + cMesiac);

                    // Skip moves to the next grouped row. Without it EoF would never turn true and
                    // the loop would not end.
                    oSel.Skip();
                }

                // The grouped result is closed before the monthly queries. Those queries go
                // through SelectValueNumeric rather than through oSel.
                oSel.Close();

                //január

                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.01." + Global.Functions.ReportYear +
                           "',103)";
                // The January range parses DatPrev with style 103 (dd/mm/yyyy) and compares it
                // with the first and last day of January in ReportYear, both ends inclusive.
                // Unlike the bucket query, these sums are limited to ReportYear.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.01." +
                           Global.Functions.ReportYear + "',103))";

                //za BDR=SUMBDR
                nSum1 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);

                //za  DOSPR=(SUMD20+SUMD40+SUMD70)
                nSum2 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                //combine nSum
                nSum = fZostatky01 + nSum1 + nSum2;
                // nSum1 is January's druh 8/7/4 suma total and nSum2 its penalty/interest total.
                // nSum adds January's bspfloor bucket to both and is exported as the month total.
                // fOstatne keeps just the two non-main sums for the check below.
                fOstatne = nSum1 + nSum2;

                // aDan[0] is compared, as Str(…, 12, 2) text, with January's bucket plus the two
                // other sums. For example, aDan[0] = 500.00, bucket 420.00, druh 8/7/4 sum 50.00
                // and penalties 20.00 give 490.00, so the message reports a difference of 10.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[0], 12, 2) != XSharp.RT.Functions.Str(fZostatky01 + fOstatne, 12, 2))
                {
                    cSprava = "ÚHrady celkom bez ohľadu na BSP:" + XSharp.RT.Functions.Str(((IIndexer)aDan)[0], 12, 2) +
                              " sa nerovnajú  Úhrady BSP+Ostatné úhrady bez rozdeľovania na BSP:" + XSharp.RT.Functions.Str(fZostatky01 + fOstatne, 12, 2);
                    // The second line of the message splits the compared total into its bucket
                    // part and its fOstatne part.
                    cSprava = cSprava + "\r\n(Úhrady BSP:" + XSharp.RT.Functions.Str(fZostatky01, 12, 2) +
                              " Ostatné úhrady bez BSP:" + XSharp.RT.Functions.Str(fOstatne, 12, 2) + ")";
                    // Str here gets no width or decimal arguments, so the difference is formatted
                    // with the runtime defaults, not the 12,2 layout used elsewhere.
                    cSprava = cSprava + "\r\nRozdiel:" + XSharp.RT.Functions.Str(((IIndexer)aDan)[0] - (__Usual)(fZostatky01 + fOstatne));
                    // For January the message carries the full breakdown built above. February
                    // through October and December show only the two compared values.
                    UtilityFunctions.Functions.OZT(
                        "Január - úhrady nie sú správne rozdelené,Opravte zle rozdelené januárové úhrady!",
                        cSprava);
                }

                // for February

                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.02." + Global.Functions.ReportYear +
                           "',103)";
                // February's upper bound is exclusive: dates before 1 March. This covers the 28th
                // or the 29th without knowing whether ReportYear is a leap year. The other months
                // use an inclusive last day.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) < convert (Datetime,'01.03." +
                           Global.Functions.ReportYear + "',103))";


                // February's split follows January's: fSum21 is the druh 8/7/4 suma total and
                // fSum22 the penalty/interest total within the date range.
                fSum21 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum22 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                // fSum2 is exported as February's total. fOstatne is overwritten here with
                // February's two non-main sums.
                fSum2 = fZostatky02 + fSum21 + fSum22;
                fOstatne = fSum21 + fSum22;

                // aDan[1] is February; the index is always the month number minus one.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[1], 12, 2) != XSharp.RT.Functions.Str(fZostatky02 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Február - úhrady nie sú správne rozdelené,Opravte zle rozdelené februárové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[1], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky02 + fOstatne, 12, 2));

                // for March:
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.03." + Global.Functions.ReportYear +
                           "',103)";
                // March's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.03." +
                           Global.Functions.ReportYear + "',103))";

                // As for the other months, the first query uses the druh 8/7/4 filter and the
                // second the penalty/interest filter, both with March's date range.
                fSum31 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum32 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum3 = fZostatky03 + fSum31 + fSum32;
                fOstatne = fSum31 + fSum32;

                // aDan[2] is checked against March's bucket plus fOstatne, compared as two-decimal
                // text.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[2], 12, 2) != XSharp.RT.Functions.Str(fZostatky03 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Marec - úhrady nie sú správne rozdelené,Opravte zle rozdelené marcové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[2], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky03 + fOstatne, 12, 2));

                //for April
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.04." + Global.Functions.ReportYear +
                           "',103)";
                // April's range ends on the 30th. A day 31 in this literal would not convert as a
                // style 103 date.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.04." +
                           Global.Functions.ReportYear + "',103))";

                fSum41 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum42 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                // fSum4 is April's bucket plus its two other sums, and it is exported as the April
                // total.
                fSum4 = fZostatky04 + fSum41 + fSum42;
                fOstatne = fSum41 + fSum42;

                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[3], 12, 2) != XSharp.RT.Functions.Str(fZostatky04 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Apríl - úhrady nie sú správne rozdelené,Opravte zle rozdelené aprílové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[3], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky04 + fOstatne, 12, 2));

                //for May
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.05." + Global.Functions.ReportYear +
                           "',103)";
                // May's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.05." +
                           Global.Functions.ReportYear + "',103))";

                fSum51 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum52 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum5 = fZostatky05 + fSum51 + fSum52;
                fOstatne = fSum51 + fSum52;

                // aDan[4] holds May's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[4], 12, 2) != XSharp.RT.Functions.Str(fZostatky05 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Máj - úhrady nie sú správne rozdelené,Opravte zle rozdelené májové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[4], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky05 + fOstatne, 12, 2));

                //for June
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.06." + Global.Functions.ReportYear +
                           "',103)";
                // June's range ends on the 30th, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.06." +
                           Global.Functions.ReportYear + "',103))";

                fSum61 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum62 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum6 = fZostatky06 + fSum61 + fSum62;
                fOstatne = fSum61 + fSum62;

                // aDan[5] holds June's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[5], 12, 2) != XSharp.RT.Functions.Str(fZostatky06 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Jún - úhrady nie sú správne rozdelené,Opravte zle rozdelené júnové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[5], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky06 + fOstatne, 12, 2));

                //for July
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.07." + Global.Functions.ReportYear +
                           "',103)";
                // July's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.07." +
                           Global.Functions.ReportYear + "',103))";

                fSum71 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum72 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum7 = fZostatky07 + fSum71 + fSum72;
                fOstatne = fSum71 + fSum72;

                // aDan[6] holds July's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[6], 12, 2) != XSharp.RT.Functions.Str(fZostatky07 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Júl - úhrady nie sú správne rozdelené,Opravte zle rozdelené júlové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[6], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky07 + fOstatne, 12, 2));

                //for August
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.08." + Global.Functions.ReportYear +
                           "',103)";
                // August's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.08." +
                           Global.Functions.ReportYear + "',103))";

                fSum81 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum82 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum8 = fZostatky08 + fSum81 + fSum82;
                fOstatne = fSum81 + fSum82;

                // aDan[7] holds August's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[7], 12, 2) != XSharp.RT.Functions.Str(fZostatky08 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "August - úhrady nie sú správne rozdelené,Opravte zle rozdelené augustové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[7], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky08 + fOstatne, 12, 2));

                //for September
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.09." + Global.Functions.ReportYear +
                           "',103)";
                // September's range ends on the 30th, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.09." +
                           Global.Functions.ReportYear + "',103))";

                fSum91 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum92 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum9 = fZostatky09 + fSum91 + fSum92;
                fOstatne = fSum91 + fSum92;

                // aDan[8] holds September's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[8], 12, 2) != XSharp.RT.Functions.Str(fZostatky09 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "September - úhrady nie sú správne rozdelené,Opravte zle rozdelené septembrové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[8], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky09 + fOstatne, 12, 2));

                //for October
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.10." + Global.Functions.ReportYear +
                           "',103)";
                // October's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.10." +
                           Global.Functions.ReportYear + "',103))";

                fSum101 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum102 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum10 = fZostatky10 + fSum101 + fSum102;
                fOstatne = fSum101 + fSum102;

                // aDan[9] holds October's expected total.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[9], 12, 2) != XSharp.RT.Functions.Str(fZostatky10 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Október - úhrady nie sú správne rozdelené,Opravte zle rozdelené októbrové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[9], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky10 + fOstatne, 12, 2));

                //for November
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.11." + Global.Functions.ReportYear +
                           "',103)";
                // November's range ends on the 30th, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'30.11." +
                           Global.Functions.ReportYear + "',103))";

                fSum111 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum112 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                fSum11 = fZostatky11 + fSum111 + fSum112;
                fOstatne = fSum111 + fSum112;

                // November, aDan[10], gets the same three-line message as January: the totals
                // compared, the bucket/other split, and the difference.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[10], 12, 2) != XSharp.RT.Functions.Str(fZostatky11 + fOstatne, 12, 2))
                {
                    cSprava = "ÚHrady celkom bez BSP:" + XSharp.RT.Functions.Str(((IIndexer)aDan)[10], 12, 2) +
                              " != Úhrady BSP+Ostatné úhrady bez rozdeľovania na BSP:" + XSharp.RT.Functions.Str(fZostatky11 + fOstatne, 12, 2);
                    cSprava = cSprava + "\r\n(Úhrady BSP:" + XSharp.RT.Functions.Str(fZostatky11, 12, 2) +
                              " Ostatné úhrady bez BSP:" + XSharp.RT.Functions.Str(fOstatne, 12, 2) + ")";
                    // As in January, this difference is formatted with Str's default settings.
                    cSprava = cSprava + "\r\nRozdiel:" + XSharp.RT.Functions.Str(((IIndexer)aDan)[10] - (__Usual)(fZostatky11 + fOstatne));
                    UtilityFunctions.Functions.OZT(
                        "November  - úhrady nie sú správne rozdelené,Opravte zle rozdelené novembrové úhrady!",
                        cSprava);
                }

                //for December
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.12." + Global.Functions.ReportYear +
                           "',103)";
                // December's range ends on the 31st, inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.12." +
                           Global.Functions.ReportYear + "',103))";

                fSum121 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fSum122 = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);

                // fSum12 is December's bucket plus its two other sums. fOstatne keeps only the
                // last two for the check.
                fSum12 = fZostatky12 + fSum121 + fSum122;
                fOstatne = fSum121 + fSum122;

                // aDan[11] is the last entry the checks read; any further elements are never used.
                if (XSharp.RT.Functions.Str(((IIndexer)aDan)[11], 12, 2) != XSharp.RT.Functions.Str(fZostatky12 + fOstatne, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "December - úhrady nie sú správne rozdelené,Opravte zle rozdelené decembrové úhrady!",
                        XSharp.RT.Functions.Str(((IIndexer)aDan)[11], 12, 2) + " != " + XSharp.RT.Functions.Str(fZostatky12 + fOstatne, 12, 2));

                //for all
                cDatPrev = " (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.01." + Global.Functions.ReportYear +
                           "',103)";
                // This whole-year range runs from 1 January to 31 December of ReportYear, both
                // inclusive.
                cDatPrev = cDatPrev + " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.12." +
                           Global.Functions.ReportYear + "',103))";

                // Year totals of the main group come from fresh date-filtered queries. The month
                // buckets were grouped by month text with no year condition, so fSumBSP and
                // fSumZostatky can differ.
                nSumByty = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(byty) as byty",
                    cUhrady + " and " + cDatPrev);
                nSumStavby = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(stavby) as stavby",
                    cUhrady + " and " + cDatPrev);
                nSumPozemky = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY,
                    "sum(pozemky) as pozemky", cUhrady + " and " + cDatPrev);
                // The yearly bspfloor uses the same per-row cent truncation as the buckets, so it
                // can be compared with them.
                fSumBSP = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY,
                    "sum(Floor((byty+stavby+pozemky)*100)/100) as bspfloor", cUhrady + " and " + cDatPrev);

                // fSumBDR adds the twelve monthly druh 8/7/4 sums instead of querying the year as
                // a whole.
                fSumBDR = nSum1 + fSum21 + fSum31 + fSum41 + fSum51 + fSum61 + fSum71 + fSum81 + fSum91 +
                          fSum101 + fSum111 + fSum121;
                // fSumPokuty likewise adds the twelve monthly penalty/interest sums.
                fSumPokuty = nSum2 + fSum22 + fSum32 + fSum42 + fSum52 + fSum62 + fSum72 + fSum82 + fSum92 +
                             fSum102 + fSum112 + fSum122;
                // fSumRok is the in-year total: the main-group bspfloor plus both other groups.
                fSumRok = fSumBSP + fSumBDR + fSumPokuty;
                // nSumMimoBSP is the in-year amount outside the main group, used by both final
                // checks.
                nSumMimoBSP = fSumBDR + fSumPokuty;

                //mimo roka
                cDatPrev = " (datprev='          ' or convert(Datetime,DatPrev,103)<convert(Datetime,'01.01." + Global.Functions.ReportYear +
                           "',103)";
                // Outside the year means a DatPrev of ten blanks, or a date before 1 January or
                // after 31 December of ReportYear. Blank DatPrev rows fall into no monthly range,
                // so this is where they are counted.
                cDatPrev = cDatPrev + " or  convert(Datetime,DatPrev,103) > convert (Datetime,'31.12." +
                           Global.Functions.ReportYear + "',103))";

                // The six outside sums mirror the in-year ones. Byty, stavby, pozemky and bspfloor
                // use the main filter. fMimoBDR and fMimoPokuty use the druh 8/7/4 and
                // penalty/interest filters.
                fMimoByty = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(byty) as byty",
                    cUhrady + " and " + cDatPrev);
                fMimoStavby = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(stavby) as stavby",
                    cUhrady + " and " + cDatPrev);
                fMimoPozemky = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY,
                    "sum(pozemky) as pozemky", cUhrady + " and " + cDatPrev);
                fMimoBSP = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY,
                    "sum(Floor((byty+stavby+pozemky)*100)/100) as bspfloor", cUhrady + " and " + cDatPrev);
                fMimoBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cfUhrBDR + " and " + cDatPrev);
                fMimoPokuty = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma",
                    cDatPrev70 + " and " + cDatPrev);
                // fMimoSpolu is the outside-the-year total of all three groups. fMimoOstatne is
                // the part outside the main group.
                fMimoSpolu = fMimoBSP + fMimoBDR + fMimoPokuty;
                fMimoOstatne = fMimoBDR + fMimoPokuty;

                // The combined figures add each in-year total to its outside-the-year counterpart,
                // regardless of DatPrev.
                fCelkByty = nSumByty + fMimoByty;
                fCelkStavby = nSumStavby + fMimoStavby;
                fCelkPozemky = nSumPozemky + fMimoPozemky;
                fCelkBSP = fSumBSP + fMimoBSP;

                // fSumZostatky adds the twelve month buckets. Months missing from the grouped
                // result add their default value, and rows with an unknown month text are not
                // included.
                fSumZostatky = fZostatky01 + fZostatky02 + fZostatky03 + fZostatky04 + fZostatky05 + fZostatky06 +
                               fZostatky07 + fZostatky08 + fZostatky09 + fZostatky10 + fZostatky11 + fZostatky12;

                //kontrola sumy po kombinacii vsetkych parametrov
                if (XSharp.RT.Functions.Str(fSumZostatky + nSumMimoBSP, 12, 2) != XSharp.RT.Functions.Str(lDASPR + lNESPR + lDOSPR + lPESPR + lPOSPR + lURSPR, 12, 2))
                {
                    // This message follows the first cross-check: the month buckets plus
                    // nSumMimoBSP against lDASPR+lNESPR+lDOSPR+lPESPR+lPOSPR+lURSPR, compared as
                    // Str(…, 12, 2). For example, buckets of 9,000.00 plus 1,000.00 of other
                    // in-year payments against parameters totalling 10,000.00 raise no message.
                    UtilityFunctions.Functions.OZT(
                        "Nesúhlasí suma úhrad dane a nedoplatkov roku " + Global.Functions.ReportYear +
                        " so sumou B+S+P",
                        "Suma úhrad dane+nedoplatkov+dov.predpis = " +
                        XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(lDASPR + lNESPR + lDOSPR + lPESPR + lPOSPR + lURSPR, 12, 2)) + " / Suma byty + stavby + pozemky = " +
                        XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(fSumZostatky + nSumMimoBSP, 12, 2)));
                }

                // nSumUhrady adds all twelve numeric parameters, each …SPR amount together with
                // its …BDR partner.
                nSumUhrady = lDABDR + lDASPR + (lNEBDR + lNESPR) + (lDOBDR + lDOSPR) + (lPEBDR + lPESPR) +
                             (lURBDR + lURSPR) + (lPOBDR + lPOSPR);
                // nSumBSP works out to fSumBSP + fMimoBSP + fSumBDR + fSumPokuty + fMimoBDR +
                // fMimoPokuty. That equals fSumRok + fMimoSpolu, the figure exported last.
                nSumBSP = fSumBSP + fMimoBSP + (nSumMimoBSP + fMimoOstatne);

                // The second check ignores the transfer date: every payment in the three groups,
                // in or outside the year, against the sum of all twelve parameters.
                if (XSharp.RT.Functions.Str(nSumUhrady, 12, 2) != XSharp.RT.Functions.Str(nSumBSP, 12, 2))
                    UtilityFunctions.Functions.OZT(
                        "Nesúhlasí súčet súm B+S+P s celk. sumou úhrad (bez ohľadu na dátum prevodu)",
                        "Súčet súm B + S + P = " + XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(nSumUhrady, 12, 2)) + " / Celková suma úhrad = " +
                        XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(nSumBSP, 12, 2)));

                //export
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty01, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby01, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky01, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky01, "9,999,999.99") + "'";
                // Each value is passed through fTransform with the picture "9,999,999.99", wrapped
                // in single quotes and preceded by a comma. A month contributes seven values:
                // byty, stavby, pozemky and bspfloor bucket (the line above), then the druh 8/7/4
                // sum, the penalty sum and the month total (this line).
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(nSum1, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(nSum2, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(nSum, "9,999,999.99") + "'";
                // February's seven values start here; each later month follows the same two-line
                // pattern, ending with December's.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty02, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby02, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky02, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky02, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum21, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum22, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum2, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty03, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby03, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky03, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky03, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum31, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum32, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum3, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty04, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby04, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky04, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky04, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum41, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum42, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum4, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty05, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby05, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky05, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky05, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum51, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum52, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum5, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty06, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby06, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky06, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky06, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum61, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum62, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum6, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty07, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby07, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky07, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky07, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum71, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum72, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum7, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty08, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby08, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky08, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky08, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum81, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum82, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum8, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty09, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby09, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky09, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky09, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum91, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum92, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum9, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty10, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby10, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky10, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky10, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum101, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum102, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum10, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty11, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby11, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky11, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky11, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum111, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum112, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum11, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fByty12, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fStavby12, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fPozemky12, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fZostatky12, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSum121, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSum122, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSum12, "9,999,999.99") + "'";
                // After the 84 monthly values come the in-year main-group totals: byty, stavby,
                // pozemky and the bspfloor sum.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(nSumByty, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(nSumStavby, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(nSumPozemky, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSumBSP, "9,999,999.99") + "'";
                // Next come the in-year druh 8/7/4 and penalty totals and fSumRok.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSumBDR, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSumPokuty, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSumRok, "9,999,999.99") + "'";
                // The outside-the-year block follows in the same order: four main-group values,
                // then the two other groups and fMimoSpolu.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fMimoByty, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fMimoStavby, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fMimoPozemky, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fMimoBSP, "9,999,999.99") + "'";
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fMimoBDR, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fMimoPokuty, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fMimoSpolu, "9,999,999.99") + "'";
                // The combined block has four main-group values.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fCelkByty, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fCelkStavby, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fCelkPozemky, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fCelkBSP, "9,999,999.99") + "'";
                // The last three values are added inline. The final one, fSumRok + fMimoSpolu,
                // equals nSumBSP from the second check, which brings the list to 105 quoted
                // values.
                stmt = stmt + ",'" + UtilityFunctions.Functions.fTransform(fSumBDR + fMimoBDR, "9,999,999.99") + "','" + UtilityFunctions.Functions.fTransform(fSumPokuty + fMimoPokuty, "9,999,999.99") + "','" +
                       UtilityFunctions.Functions.fTransform(fSumRok + fMimoSpolu, "9,999,999.99") + "'";
                // Every appended group began with a comma, and this closes the list. The incoming
                // stmt therefore has to supply the list's opening and end where a further element
                // may follow.
                stmt = stmt + ")";
            }

            finally
            {
                // This writes the extended text into the caller's argument array; with nArgs 0
                // there is no slot and nothing is written. Because it sits in finally, it also
                // runs when an exception leaves the try, and the exception still propagates.
                if (nArgs >= 1) x[0] = stmt;
            }

            // The return value is always NIL; the only result is what was written to x[0].
            return __Usual._NIL;
        }
    }
}
