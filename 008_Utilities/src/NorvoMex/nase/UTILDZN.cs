/*
 * Sums amounts from SQL tables for one rodcis value, or for the set given by EvidStmt, using the
 * shared connection oSpojenie1 and the globals G_ROK, G_ROZDEL and G_VERSION. SumaDanZObjektov2013
 * runs scalar SUM queries over year-suffixed tables and returns either one part or their total,
 * depending on pdruh. Sumadovpredpis and SumaNedopl build a WHERE clause step by step and return a
 * three-element array of sums. SumaDovyrubDzn2013 takes a caller-written condition, totals p_dan
 * per table and writes the totals back into the caller's argument slots. On a failed query, the
 * three query-based functions send Rollback to oShellOkno and return early.
 */
using System.Linq;
using XSharp;
using VO;
using static Global.Functions;
using XSharp.Core;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis", "dovyrub", "pdruh" })]
        public static __Usual SumaDanZObjektov2013(params __Usual[] x)
        {
            // Arguments the caller leaves out become NIL, so every later IsNil test also covers
            // arguments that were never passed.
            int nArgs = x != null ? x.Length : 0;
            __Usual p_rodcis = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual dovyrub = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual pdruh = nArgs >= 3 ? x[2] : __Usual._NIL;
            __Float gSumaDzn, gSuma_byt, gSuma_Stav, gSuma_Poz, nSumaPes, nSumaAutPred, nSumaAutNevyh;
            string dop_vym = "";
            string cDOdvym = "";

            MONITOR(new __Usual[] { "*******SumaDanZObjektov2013(p_rodcis)", p_rodcis });
            gSumaDzn = 0; gSuma_byt = 0; gSuma_Stav = 0; gSuma_Poz = 0;
            nSumaPes = 0; nSumaAutPred = 0; nSumaAutNevyh = 0;

            // The two strings carry the same '.T.' flag test, but the column is named dop_vym in
            // the property tables and chkDodvymer in the sub_ tables. "IbaSpl" excludes flagged
            // rows and "Dovyrub" keeps only flagged rows. Any other non-NIL value leaves both
            // strings empty, as NIL does.
            if (!IsNil(dovyrub))
            {
                if (__Usual.__InexactEquals(dovyrub, "IbaSpl"))
                {
                    dop_vym = " and dop_vym<>'.T.'";
                    cDOdvym = " and chkDodvymer<>'.T.'";
                }
                if (__Usual.__InexactEquals(dovyrub, "Dovyrub"))
                {
                    dop_vym = " and dop_vym='.T.'";
                    cDOdvym = " and chkDodvymer='.T.'";
                }
            }
            else
            {
                dop_vym = "";
                cDOdvym = "";
            }

            // A NIL pdruh runs every block and falls through to the grand total. A matching code
            // runs only its own block and returns inside it. For example, "PES" skips the DZN
            // block and returns nSumaPes alone. An unrecognised code runs no block and returns 0.
            if (IsNil(pdruh) || __Usual.__InexactEquals(pdruh, "DZN"))
            {
                // Table names are built by appending G_ROK, so a G_ROK of "2013" queries byt2013,
                // stavby2013 and pozemky2013.
                gSuma_byt = (__Float)SelectValueNumeric("byt" + G_ROK, "SUM(p_dan) as p_dan", "rodcis=" + AllTrim(Str(p_rodcis)) + dop_vym);
                gSuma_Stav = (__Float)SelectValueNumeric("stavby" + G_ROK, "SUM(p_dan) as p_dan", "rodcis=" + AllTrim(Str(p_rodcis)) + dop_vym);
                gSuma_Poz = (__Float)SelectValueNumeric("pozemky" + G_ROK, "SUM(p_dan) as p_dan", "rodcis=" + AllTrim(Str(p_rodcis)) + dop_vym);
                gSumaDzn = gSuma_byt + gSuma_Stav + gSuma_Poz;
                // This check is needed because a NIL pdruh also enters the block and must carry on
                // to the remaining parts.
                if (__Usual.__InexactEquals(pdruh, "DZN"))
                    return gSumaDzn;  // vratane dopocitaneho vymeru
            }
            if (IsNil(pdruh) || __Usual.__InexactEquals(pdruh, "PES"))
            {
                nSumaPes = (__Float)SelectValueNumeric("sub_pes" + G_ROK, "SUM(predpis) as predpis", "rodcis=" + AllTrim(Str(p_rodcis)) + cDOdvym);
                if (__Usual.__InexactEquals(pdruh, "PES"))
                    return nSumaPes;
            }

            if (IsNil(pdruh) || __Usual.__InexactEquals(pdruh, "AUP"))
            {
                nSumaAutPred = (__Float)SelectValueNumeric("sub_autpred" + G_ROK, "SUM(predpis) as predpis", "rodcis=" + AllTrim(Str(p_rodcis)) + cDOdvym);
                if (__Usual.__InexactEquals(pdruh, "AUP"))
                    return nSumaAutPred;
            }

            if (IsNil(pdruh) || __Usual.__InexactEquals(pdruh, "AUN"))
            {
                nSumaAutNevyh = (__Float)SelectValueNumeric("sub_autnevyh" + G_ROK, "SUM(predpis) as predpis", "rodcis=" + AllTrim(Str(p_rodcis)) + cDOdvym);
                if (__Usual.__InexactEquals(pdruh, "AUN"))
                    return nSumaAutNevyh;
            }
            // Parts whose block did not run are still 0 here, so only the queried parts add to the
            // result.
            return gSumaDzn + nSumaPes + nSumaAutPred + nSumaAutNevyh;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1", "preplatok" })]
        public static __Usual Sumadovpredpis(params __Usual[] x)
        {
            int nArgs = x != null ? x.Length : 0;
            __Usual p_rodcis = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual p_rodcis1 = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual preplatok = nArgs >= 3 ? x[2] : __Usual._NIL;
            string cStatement = "";
            SQLSelect oQuery1;
            __Array aSumy = new __Array(new __Usual[0]);

            MONITOR(new __Usual[] { "****SumaDovpredpis(p_rodcis,p_rodcis1)", p_rodcis });

            // The first two conditions must open the WHERE clause, because every later fragment
            // starts with " and ".
            cStatement = "select Sumadovpredpis=sum(dovpredpis),PoplSuma=sum(zvysok),PresnaSuma=sum(preplatok) from dovpredpis ";
            cStatement += " where " + G_RokPodmienka + " and (" + (string)KSPodmienkaPoc() + ")";

            // When preplatok is true, only rows with a negative dovpredpis are kept. Zero is also
            // allowed when G_VERSION is "Dralatix" and the first element of G_FORMAT_BEZ_ROK is
            // "ZMLUVYBP".
            if (!IsNil(preplatok) && (bool)preplatok)  // ak to je pre priznanie tak bez preplatku ale s pohladavkou
            {
                if (__StringEquals(G_VERSION, "Dralatix") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ZMLUVYBP"))  // bytove priznania nemaju vynimku ta sa ide podla nespravovanych
                    cStatement += " and dovpredpis <= 0 ";
                else
                    cStatement += " and dovpredpis < 0 ";
            }
            if (!IsNil(p_rodcis1))
            {
                cStatement += " and rodcis1=" + AllTrim(Str(p_rodcis1));
            }

            // With no p_rodcis, EvidStmt is inserted as a subquery inside IN (...), so the sums
            // cover the whole rodcis set that EvidStmt yields.
            if (IsNil(p_rodcis))
            {
                cStatement += " and rodcis IN  (" + EvidStmt + ")";
            }
            else
            {
                cStatement += " and rodcis=" + AllTrim(Str(p_rodcis));
            }

            // The id_mcasti filter applies only when all three global conditions hold. Example: if
            // G_ROZDEL is 23, the "Velrifen" branch yields in (2,31,23,24) and other versions
            // yield id_mcasti=23. If G_ROZDEL is 2 or 31, both branches yield in (2,31).
            if (Val(G_ROK) >= 2013 && G_DANZNEHN && G_ROZDEL > 0)
            {
                if (__StringEquals(G_VERSION, "Velrifen"))
                {
                    if (G_ROZDEL == 2 || G_ROZDEL == 31)
                        cStatement += " and id_mcasti in (2,31)";
                    else
                        cStatement += " and id_mcasti in (2,31,23,24)";
                }
                else
                {
                    if (G_ROZDEL == 2 || G_ROZDEL == 31)
                    {
                        cStatement += " and id_mcasti  in (2,31)";
                    }
                    else
                    {
                        cStatement += " and id_mcasti=" + AllTrim(Str(G_ROZDEL));
                    }
                }
            }

            oQuery1 = new SQLSelect(cStatement, new __Usual(oSpojenie1));
            oQuery1.Execute();
            // On failure the caller gets an empty array rather than three elements, so its length
            // tells error from success.
            if (!(bool)ShowSelError_xide(false, false, new __Usual(oQuery1)))
            {
                Send(new __Usual(oShellOkno), "Rollback");
                return aSumy;
            }
            else
            {
                // Only the first element can stay NIL, while the other two fall back to 0. That
                // makes the first element the one that shows the sum came back empty.
                if (IsNil(oQuery1.FIELDGET(new __Symbol("sumadovpredpis"))))
                {
                    AAdd(aSumy, __Usual._NIL);
                }
                else
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("sumadovpredpis")));
                }
                if (!IsNil(oQuery1.FIELDGET(new __Symbol("PoplSuma"))))
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("PoplSuma")));
                }
                else
                {
                    AAdd(aSumy, 0);
                }
                if (!IsNil(oQuery1.FIELDGET(new __Symbol("PresnaSuma"))))
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("PresnaSuma")));
                }
                else
                {
                    AAdd(aSumy, 0);
                }
                // All three fields are read before Close, because the values are taken from the
                // open result.
                oQuery1.Close();

                return aSumy;
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pPodm", "SumaByty", "SumaStavby", "SumaPozemky", "aId" })]
        public static __Usual SumaDovyrubDzn2013(params __Usual[] x)
        {
            // pPodm is appended verbatim after WHERE in each of the three queries, so it must be
            // valid for every table in aTables.
            int nArgs = x != null ? x.Length : 0;
            __Usual pPodm = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual SumaByty = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual SumaStavby = nArgs >= 3 ? x[2] : __Usual._NIL;
            __Usual SumaPozemky = nArgs >= 4 ? x[3] : __Usual._NIL;
            __Usual aId = nArgs >= 5 ? x[4] : __Usual._NIL;
            SQLSelect oQuery1;
            __Float nPrem;
            __Array aTables;
            string ccommand;

            try
            {
                ccommand = "";
                MONITOR(new __Usual[] { "****SumaDovyrubDzn2013", pPodm });

                // The order of the tables fixes the outputs: the first total goes to SumaByty, the
                // second to SumaStavby and the third to SumaPozemky.
                aTables = new __Array(new __Usual[] { G_DBBYT, G_DBSTAVBY, G_DBPOZEMKY });

                // nTbl counts from 1 to match the branches below, while the C# indexer on aTables
                // is zero-based, hence nTbl - 1.
                for (int nTbl = 1; nTbl <= 3; nTbl++)
                {
                    // The sum restarts at zero for each table, so no table's total includes rows
                    // from another.
                    nPrem = 0;
                    ccommand = (string)((__Usual)"select p_dan,tmst from " + aTables[nTbl - 1] + " where " + pPodm);
                    oQuery1 = new SQLSelect(ccommand, new __Usual(oSpojenie1));

                    oQuery1.Execute();
                    // Returning false still runs the finally block. Tables finished before the
                    // error pass back their sums, and later slots keep the values the caller
                    // passed in.
                    if (!(bool)ShowSelError_xide(false, false, new __Usual(oQuery1)))
                    {
                        Send(new __Usual(oShellOkno), "Rollback");
                        return false;
                    }

                    // EoF and BoF together mean the result has no rows. The continue skips the
                    // assignment, so that output keeps the caller's incoming value instead of
                    // becoming 0.
                    if ((bool)oQuery1.EoF && (bool)oQuery1.BoF)
                    {
                        oQuery1.Close();
                        continue;
                    }
                    while (!(bool)oQuery1.EoF)
                    {
                        nPrem = (__Float)((__Usual)nPrem + oQuery1.FIELDGET(new __Symbol("p_dan")));
                        // When aId is supplied, it is cast to an array and gets one {table name,
                        // tmst} pair per row read, across all three tables.
                        if (!IsNil(aId))
                            AAdd((__Array)aId, new __Array(new __Usual[] { aTables[nTbl - 1], oQuery1.FIELDGET(new __Symbol("tmst")) }));
                        oQuery1.Skip();
                    }
                    oQuery1.Close();
                    if (nTbl == 1)
                        SumaByty = nPrem;
                    else if (nTbl == 2)
                        SumaStavby = nPrem;
                    else if (nTbl == 3)
                        SumaPozemky = nPrem;
                }
                return true;
            }
            finally
            {
                // Copying back into x lets a caller that passes SumaByty, SumaStavby and
                // SumaPozemky by reference see the totals. The nested length checks write only the
                // slots the caller actually passed. Being in finally, this also runs after return
                // false or an exception.
                if (nArgs >= 2)
                {
                    x[1] = SumaByty;
                    if (nArgs >= 3)
                    {
                        x[2] = SumaStavby;
                        if (nArgs >= 4)
                            x[3] = SumaPozemky;
                    }
                }
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1", "preplatok" })]
        public static __Usual SumaNedopl(params __Usual[] x)
        {
            int nArgs = x != null ? x.Length : 0;
            __Usual p_rodcis = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual p_rodcis1 = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual preplatok = nArgs >= 3 ? x[2] : __Usual._NIL;
            string cStatement = "";
            SQLSelect oQuery1;
            __Array aSumy = new __Array(new __Usual[0]);

            MONITOR(new __Usual[] { "****SumaNedopl(p_rodcis,p_rodcis1)", p_rodcis });

            // The filters that follow mirror Sumadovpredpis, but here the net is applied to nedopl
            // and the G_ROZDEL filter works on typ instead of id_mcasti.
            cStatement = "select SumaNedopl=sum(nedopl),NedoplZvysok=sum(zvysok),NedoplPreplatok=sum(preplatok) from nedopl ";
            cStatement += " where " + G_RokPodmienka + " and (" + (string)KSPodmienkaPoc() + ")";

            // For this G_VERSION and format pair, preplatok is ignored entirely, so a true value
            // adds no nedopl filter.
            if (__StringEquals(G_VERSION, "ElmeTia") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ODTAH"))
            {
                // nechat vratane preplatkov
            }
            else
            {
                if (!IsNil(preplatok) && (bool)preplatok)  // ak to je pre priznanie tak bez preplatku
                {
                    // The comparison is strict: rows with nedopl equal to zero are excluded.
                    cStatement += " and nedopl < 0 ";
                }
            }
            if (!IsNil(p_rodcis1))
            {
                cStatement += " and rodcis1=" + AllTrim(Str(p_rodcis1));
            }

            if (IsNil(p_rodcis))
            {
                cStatement += " and rodcis IN  (" + EvidStmt + ")";
            }
            else
            {
                cStatement += " and rodcis=" + AllTrim(Str(p_rodcis));
            }

            // G_ROZDEL values 2 and 31 add the same two-value typ filter, and 23 and 24 each add
            // one typ. Any other positive G_ROZDEL adds no typ filter at all.
            if (Val(G_ROK) >= 2013 && G_DANZNEHN && G_ROZDEL > 0)
            {
                if (G_ROZDEL == 2)              // priznanie z DzN
                    cStatement += " and (typ='Daň z nehnuteľností' or typ='Pes')";
                else if (G_ROZDEL == 31)        // priznanie pre pesa
                    cStatement += " and (typ='Daň z nehnuteľností' or typ='Pes')";
                else if (G_ROZDEL == 23)        // predajne automaty
                    cStatement += " and typ='Automaty predajné'";
                else if (G_ROZDEL == 24)        // nevyherne automaty
                    cStatement += " and typ='Automaty nevýherné'";
            }

            oQuery1 = new SQLSelect(cStatement, new __Usual(oSpojenie1));
            oQuery1.Execute();
            // The failure path matches Sumadovpredpis: Rollback is sent to oShellOkno and an empty
            // array is returned.
            if (!(bool)ShowSelError_xide(false, false, new __Usual(oQuery1)))
            {
                Send(new __Usual(oShellOkno), "Rollback");
                return aSumy;
            }
            else
            {
                // As in Sumadovpredpis, only the first element can remain NIL, while the remainder
                // and overpayment sums default to 0.
                if (IsNil(oQuery1.FIELDGET(new __Symbol("SumaNedopl"))))
                {
                    AAdd(aSumy, __Usual._NIL);
                }
                else
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("SumaNedopl")));
                }
                if (!IsNil(oQuery1.FIELDGET(new __Symbol("NedoplZvysok"))))
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("NedoplZvysok")));
                }
                else
                {
                    AAdd(aSumy, 0);
                }
                if (!IsNil(oQuery1.FIELDGET(new __Symbol("NedoplPreplatok"))))
                {
                    AAdd(aSumy, oQuery1.FIELDGET(new __Symbol("NedoplPreplatok")));
                }
                else
                {
                    AAdd(aSumy, 0);
                }
                oQuery1.Close();

                return aSumy;
            }
        }
    }
}
