/*
 * Builds the arrears ("nedopl") rows of a status or receivables report, one per matching record,
 * and returns false only when a query reports an error. Parameters arrive as a Clipper-style
 * argument array and are unpacked by position. A single ordered query on nedopl drives a loop. For
 * each record the loop finds the name and address, works out a reading date (cDatumCitania) from
 * related doklady or splatky rows, and nets the arrears against payments. Depending on
 * pSumaRNaZostava and pPohladavkyZostava, each result goes to Napln_aZostatky, to
 * PohladavkyVrakunaInsert with aging buckets from ZistiPohlOut, or to StavovaZostavaInsert plus
 * aStavovaZostavaNedopl.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "ppredmet", "pPohladavkyZostava" })]
        public static __Usual StavovaZostavaNedoplatok(params __Usual[] x)
        {
            // A null argument array counts as zero arguments, so every parameter below becomes NIL
            // instead of causing an index error.
            int nArgs = x == null ? 0 : x.Length;
            __Usual pDatumDo = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual pIndKS = nArgs >= 2 ? x[1] : __Usual._NIL;
            __Usual pSumaRNaZostava = nArgs >= 3 ? x[2] : __Usual._NIL;
            __Usual pDruh = nArgs >= 4 ? x[3] : __Usual._NIL;
            __Usual pIbaNenulove = nArgs >= 5 ? x[4] : __Usual._NIL;
            __Usual pPredmet = nArgs >= 6 ? x[5] : __Usual._NIL;
            __Usual pPohladavkyZostava = nArgs >= 7 ? x[6] : __Usual._NIL;

            string cSelect, cRok, cUlica, cNazov, cRcIco, cDatumCitania, cKs, cFormat, cOdvod, cMcastiMag;
            string cPopis, cDruh, cPodm, cDatumOdstavky, cj, cPodmPred, cDatStorno;
            VO.SQLSelect oSel, oSel1;
            __Float nNedopl, nPrirstav, nSuma_vym, nPreplnene_platky, nSumaZostava, nPovOd, nUlava;
            __Float nPohl1, nPohl2, nPohl3, nPohl4, nPohl5, nPohl6, nPohl7, nPohl8, nNezadorucene, nPreplatok;
            int nRC, nRC1, nRC2, i;
            uint nKsKeySet;
            bool lNasiel;

            try
            {
                // A NIL pIbaNenulove is normalised to false before the loop tests it as a bool;
                // the finally block copies this value back into the argument array.
                if (RT.IsNil(pIbaNenulove))
                {
                    pIbaNenulove = false;
                }

                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaNedoplatok", pDatumDo);
                // pIndKS is inserted straight after "ks in", so it must already be a parenthesised
                // SQL list such as ('01','02'); EvidStmt must be a subquery or list of rodcis
                // values.
                cSelect = (string)("select * from nedopl where " + Global.Functions.G_RokPodmienka + " AND ks in " + pIndKS + " and rodcis in (" + Global.Functions.EvidStmt + ")");
                // A datvyrub upper bound is added only for a non-null pDatumDo on or after 1
                // January of ReportYear; both sides are converted with SQL Server style 103
                // (day/month/year), so DToC must produce that order.
                if (pDatumDo != (__Usual)__Date.NullDate() && (__Date)pDatumDo >= RT.CToD("01.01." + Global.Functions.ReportYear))
                {
                    cSelect = cSelect + " and convert(datetime,datvyrub,103)<=convert(datetime,'" + RT.DToC((__Date)pDatumDo) + "',103)";
                }
                if (!RT.Empty(pPredmet))
                {
                    // pPredmet is a raw SQL condition on the table named in G_FORMAT[0]; records
                    // match when their trimmed rodcis and rodcis2 joined as text equal that
                    // table's rodcis and rodcis1 joined the same way, e.g. 12 and 3 both give
                    // "123".
                    cSelect = (string)(cSelect + (" and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis2)))  in (select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + Global.Functions.G_FORMAT[0] + " where " + pPredmet + ")"));
                }
                // From report year 2013 on, and only with G_DANZNEHN set, PodmCezRozdel adds a
                // further condition for the nedopl table; the same test later picks the format
                // through FormatCezRozdel.
                if (RT.Val(Global.Functions.ReportYear) >= 2013 && Global.Functions.G_DANZNEHN)
                {
                    cPodmPred = (string)PodmCezRozdel("nedopl");
                    cSelect = cSelect + cPodmPred;
                }
                // The ORDER BY must be appended last, after every optional WHERE fragment, or the
                // SQL would be invalid.
                cSelect = cSelect + " order by priezvisko,rodcis";
                oSel = new VO.SQLSelect(cSelect, Global.Functions.oSpojenie1);
                oSel.Execute();
                // On a query error the function returns false at once; later queries stop it the
                // same way.
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
                {
                    return false;
                }
                // BoF and EoF both true means an empty result; this counts as success, so the
                // function logs it and returns true.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavanedoplatok", "select * from nedopl where ...žiadny nedoplatok", "pDruh=" + pDruh + " predmet=" + RT.StrTran(pPredmet, "'", ""));
                    return true;
                }
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaNedoplatok", "Počet nedoplatkov=" + Core.AllTrim(RT.Str(oSel.RecCount)), "pDruh=" + pDruh + " predmet=" + RT.StrTran(pPredmet, "'", ""));

                while (!(bool)oSel.EoF)
                {
                    // All per-record amounts are reset here so that a record which skips some
                    // branches cannot inherit values from the previous record.
                    nPohl1 = 0;
                    nPohl2 = 0;
                    nPohl3 = 0;
                    nPohl4 = 0;
                    nPohl5 = 0;
                    nPohl6 = 0;
                    nPohl7 = 0;
                    nPohl8 = 0;
                    nNezadorucene = 0;
                    nPreplatok = 0;
                    nNedopl = 0;
                    nPrirstav = 0;
                    nSuma_vym = 0;

                    cKs = Core.AllTrim((string)oSel.FIELDGET(FieldNames._ks));
                    // AScan returns a 1-based position, hence the "- 1" when indexing; every ks in
                    // nedopl is expected to appear in G_INDKS.
                    nKsKeySet = RT.AScan(Global.Functions.G_INDKS, cKs);
                    if (RT.Val(Global.Functions.ReportYear) >= 2013 && Global.Functions.G_DANZNEHN)
                    {
                        cFormat = (string)FormatCezRozdel();
                    }
                    else
                    {
                        cFormat = (string)Global.Functions.G_FORMAT_BEZ_ROK[(int)nKsKeySet - 1];
                    }

                    nRC = (int)oSel.FIELDGET(FieldNames._rodcis);
                    nRC1 = (int)oSel.FIELDGET(FieldNames._rodcis1);
                    nRC2 = (int)oSel.FIELDGET(FieldNames._rodcis2);

                    // nKsKeySet is reused as the position of rodcis in aRodcis; aUlica, aRcIco and
                    // Names are read at that same index, so the four arrays must stay parallel.
                    nKsKeySet = RT.AScan(aRodcis, nRC);
                    cUlica = (string)aUlica[(int)nKsKeySet - 1];
                    cRcIco = (string)aRcIco[(int)nKsKeySet - 1];
                    cNazov = (string)Names[(int)nKsKeySet - 1];

                    cRok = (string)oSel.FIELDGET(FieldNames._rok);

                    // Only for the "Staré Mesto" version with a first format inexactly equal to
                    // "ODTAH" do the reason text and district id come from the record; all other
                    // setups get the fixed text "Nedoplatok" and no district.
                    if (RT.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODTAH"))
                    {
                        cOdvod = (string)oSel.FIELDGET(FieldNames._dovod);
                        cMcastiMag = Core.AllTrim(RT.Str(oSel.FIELDGET(FieldNames._id_mcasti)));
                    }
                    else
                    {
                        cOdvod = "Nedoplatok";
                        cMcastiMag = "";
                    }

                    nPovOd = (__Float)oSel.FIELDGET(FieldNames._povnedopl);

                    // The default reading date is the end of the record's year, e.g. rok "2022"
                    // gives "31.12.2022"; only the branch below can refine it.
                    cDatumCitania = "31.12." + cRok;

                    // Only records from the year just before ReportYear get a refined date, e.g.
                    // rok 2023 when ReportYear is 2024.
                    if (RT.Val(cRok) == RT.Val(Global.Functions.ReportYear) - 1)
                    {
                        cPopis = Core.AllTrim((string)oSel.FIELDGET(FieldNames._popis));
                        cDruh = Core.AllTrim((string)oSel.FIELDGET(FieldNames._druh));

                        if (Core.At("", cPopis) > 0 || RT.__StringEquals(cDruh, "8"))
                        {
                            // Looks up the legal-effect date (datprav1) of the type-8 document for
                            // this person and year; a found date replaces the year-end default.
                            cPodm = "a_rok='" + cRok + "' and druhpredpisu='8' and rodcis=" + Core.AllTrim(RT.Str(nRC)) + " and rodcis2=" + Core.AllTrim(RT.Str(nRC2));
                            cDatumOdstavky = (string)UtilityFunctions.Functions.SelectValueString("doklady", "datprav1", cPodm);
                            if (!RT.Empty(cDatumOdstavky))
                            {
                                cDatumCitania = cDatumOdstavky;
                                if (pDatumDo != (__Usual)__Date.NullDate() && RT.CToD(cDatumCitania) > (__Date)pDatumDo)
                                {
                                    // Skip must come before continue, otherwise the loop would
                                    // read the same record again without end.
                                    oSel.Skip();
                                    continue;
                                }
                            }
                            else
                            {
                                // No such document leaves the marker "nezad.dor.", which later
                                // sends the balance to the nNezadorucene column of the receivables
                                // report.
                                cDatumCitania = "nezad.dor.";
                            }
                        }
                        else if ((Core.At("", cPopis) > 0 || RT.__StringEquals(cDruh, "3")) ||
                            (Core.At("", cPopis) > 0 || Core.At("", cPopis) > 0 || RT.__StringEquals(cDruh, "7")) ||
                            (Core.At("", cPopis) > 0 || RT.__StringEquals(cDruh, "4")))
                        {
                        }
                        else
                        {
                            // lNasiel ends up true when this person has no splatky row for the
                            // year, or when the first installment with a positive amount has no
                            // due date or a due date text containing "15 dní"; then the date is
                            // taken from doklady below.
                            lNasiel = false;
                            cSelect = "select * from splatky where a_rok='" + cRok + "' and rodcis=" + Core.AllTrim(RT.Str(nRC)) + " and pov_rodcis=" + Core.AllTrim(RT.Str(nRC2));
                            oSel1 = new VO.SQLSelect(cSelect, Global.Functions.oSpojenie1);
                            oSel1.Execute();
                            if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel1))
                            {
                                return false;
                            }
                            if ((bool)oSel1.BoF && (bool)oSel1.EoF)
                            {
                                lNasiel = true;
                            }
                            else
                            {
                                // pocet is read as text and converted; installments are numbered
                                // fields such as splzvys1/datspl1, and only the first one with a
                                // positive amount is examined because both outcomes break.
                                for (i = 1; i <= RT.Val((string)oSel1.FIELDGET(FieldNames._pocet)); i++)
                                {
                                    cj = Core.AllTrim(RT.Str(i));
                                    if (oSel1.FIELDGET("splzvys" + cj) > 0)
                                    {
                                        if (RT.Empty(oSel1.FIELDGET("datspl" + cj)) || Core.At("15 dní", Core.Lower((string)oSel1.FIELDGET("datspl" + cj))) != 0)
                                        {
                                            lNasiel = true;
                                            break;
                                        }
                                        cDatumCitania = (string)oSel1.FIELDGET("datspl" + cj);
                                        break;
                                    }
                                }
                                // With G_DANZNEHN, a positive 13th installment overrides any date
                                // set by the loop with the datprav1 of a type-6 document whose
                                // druhdokl contains "dodat".
                                if (Global.Functions.G_DANZNEHN)
                                {
                                    if (oSel1.FIELDGET("splzvys13") > 0)
                                    {
                                        cPodm = "a_rok='" + cRok + "' and druhpredpisu='6' and rodcis=" + Core.AllTrim(RT.Str(nRC)) + " and rodcis2=" + Core.AllTrim(RT.Str(nRC2));
                                        cPodm = cPodm + " and druhdokl like '%dodat%'";
                                        cDatumCitania = (string)UtilityFunctions.Functions.SelectValueString("doklady", "datprav1", cPodm);
                                        if (!RT.Empty(cDatumCitania))
                                        {
                                            if (pDatumDo != (__Usual)__Date.NullDate() && RT.CToD(cDatumCitania) > (__Date)pDatumDo)
                                            {
                                                // oSel1 is closed here because continue bypasses the
                                                // Close after this block.
                                                oSel1.Close();
                                                oSel.Skip();
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            cDatumCitania = "nezad.dor.";
                                        }
                                    }
                                }
                            }
                            oSel1.Close();
                            if (lNasiel)
                            {
                                // The type-6 document date is looked up; the "Ixtevik" version
                                // also requires a non-zero sumazost.
                                cPodm = "a_rok='" + cRok + "' and druhpredpisu='6' and rodcis=" + Core.AllTrim(RT.Str(nRC)) + " and rodcis2=" + Core.AllTrim(RT.Str(nRC2));
                                if (RT.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
                                {
                                    cPodm = cPodm + " and sumazost<>0";
                                }
                                cDatumOdstavky = (string)UtilityFunctions.Functions.SelectValueString("doklady", "datprav1", cPodm);
                                // A zero-length result means no document: "PES" format falls back
                                // to 31 January of the year, other formats get "neex.dokl.".
                                if (RT.Len(cDatumOdstavky) == 0)
                                {
                                    if (RT.__StringEquals(cFormat, "PES"))
                                    {
                                        cDatumCitania = "31.01." + cRok;
                                    }
                                    else
                                    {
                                        cDatumCitania = "neex.dokl.";
                                    }
                                }
                                else if (!RT.Empty(cDatumOdstavky))
                                {
                                    cDatumCitania = cDatumOdstavky;
                                    // The "Ixtevik" version keeps records whose document date lies
                                    // after pDatumDo; every other version drops them from the
                                    // report.
                                    if (!RT.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
                                    {
                                        if (pDatumDo != (__Usual)__Date.NullDate() && RT.CToD(cDatumCitania) > (__Date)pDatumDo)
                                        {
                                            oSel.Skip();
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // A result that has length but is Empty, e.g. only blanks, is
                                    // treated as a document without a date.
                                    if (RT.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
                                    {
                                        cDatumCitania = "31.01." + cRok;
                                    }
                                    else
                                    {
                                        cDatumCitania = "nezad.dor.";
                                    }
                                }
                            }
                        }
                    }

                    nNedopl = (__Float)oSel.FIELDGET(FieldNames._nedopl);
                    nUlava = (__Float)oSel.FIELDGET(FieldNames._ulava);
                    cDatStorno = (string)oSel.FIELDGET(FieldNames._datstorno);
                    // When a relief (ulava) exists and its cancellation date datstorno is after
                    // pDatumDo, the amount reverts to the original povnedopl, because at the
                    // cutoff the relief was not yet cancelled.
                    if (nUlava != 0)
                    {
                        if (pDatumDo != (__Usual)__Date.NullDate() && RT.CToD(cDatStorno) > (__Date)pDatumDo)
                        {
                            nNedopl = nPovOd;
                        }
                    }

                    // nPrirstav is the amount credited against the arrears; it is subtracted from
                    // nNedopl below.
                    nPrirstav = (__Float)PripocitajUhradyDo("nedoplatok", nRC, nRC1, cKs);

                    // Overpaid installments are credited unless the cutoff date lies before the
                    // report year; e.g. nedopl 100, payments 30, preplatok 20 gives a balance of
                    // 50.
                    if (!(pDatumDo != (__Usual)__Date.NullDate() && (__Date)pDatumDo < RT.CToD("01.01." + Global.Functions.ReportYear)))
                    {
                        nPreplnene_platky = (__Float)oSel.FIELDGET(FieldNames._preplatok);
                        if (nPreplnene_platky != 0)
                        {
                            nPrirstav = nPrirstav + nPreplnene_platky;
                        }
                    }

                    nSuma_vym = nNedopl - nPrirstav;

                    // With pIbaNenulove, zero balances are skipped and nPrirstav is zeroed so that
                    // only the net balance is reported; otherwise gross arrears and payments go
                    // into separate columns (6 and 11) of the summary.
                    if (pIbaNenulove)
                    {
                        if (nSuma_vym == 0)
                        {
                            oSel.Skip();
                            continue;
                        }
                        nPrirstav = 0;
                        if (pSumaRNaZostava)
                        {
                            Napln_aZostatky(nRC, 6, nSuma_vym);
                        }
                    }
                    else
                    {
                        if (pSumaRNaZostava)
                        {
                            Napln_aZostatky(nRC, 6, nNedopl);
                            Napln_aZostatky(nRC, 11, nPrirstav);
                        }
                    }

                    // With pSumaRNaZostava set, records only feed Napln_aZostatky and no report
                    // row is written.
                    if (!pSumaRNaZostava)
                    {
                        if (pPohladavkyZostava)
                        {
                            // A negative balance is reported only as an overpayment, and a
                            // "nezad.dor." date only as undelivered; the aging buckets stay zero
                            // in both cases.
                            if (nSuma_vym < 0)
                            {
                                nPreplatok = nSuma_vym;
                            }
                            else if (RT.__StringEquals(cDatumCitania, "nezad.dor."))
                            {
                                nNezadorucene = nSuma_vym;
                                nPohl1 = 0;
                            }
                            else
                            {
                                // ZistiPohlOut receives the cutoff, the reading date and the
                                // balance, then the bucket slots; the slots from index 3 to 11 are
                                // read back after the call.
                                __Usual[] aPohl = new __Usual[] {
                                    pDatumDo,
                                    RT.CToD(cDatumCitania),
                                    nSuma_vym,
                                    new __Usual(nPohl1, true),
                                    new __Usual(nPohl2, true),
                                    new __Usual(nPohl3, true),
                                    new __Usual(nPohl4, true),
                                    new __Usual(nPohl5, true),
                                    new __Usual(nPohl6, true),
                                    new __Usual(nPohl7, true),
                                    new __Usual(nSuma_vym, true),
                                    new __Usual(nPohl8, true)
                                };
                                ZistiPohlOut(aPohl);
                                nPohl1 = (__Float)aPohl[3];
                                nPohl2 = (__Float)aPohl[4];
                                nPohl3 = (__Float)aPohl[5];
                                nPohl4 = (__Float)aPohl[6];
                                nPohl5 = (__Float)aPohl[7];
                                nPohl6 = (__Float)aPohl[8];
                                nPohl7 = (__Float)aPohl[9];
                                nSuma_vym = (__Float)aPohl[10];
                                nPohl8 = (__Float)aPohl[11];
                            }
                            // One receivables row is written per record, described as "Nedoplatok
                            // " plus the year and coded "9", as the status row below is.
                            PohladavkyVrakunaInsert(nRC, nRC1, cRcIco, cNazov, cUlica, cFormat, "Nedoplatok " + cRok, cDatumCitania,
                                nPohl1, nPohl2, nPohl3, nPohl4, nPohl5, nPohl6, nPohl7, nSuma_vym, __Usual._NIL, "9", nNezadorucene, nPreplatok, nPohl8);
                        }
                        else
                        {
                            // The status amount is the net balance when only non-zero balances are
                            // wanted, otherwise the gross arrears, matching what went into the
                            // summary columns.
                            if (pIbaNenulove)
                            {
                                nSumaZostava = nSuma_vym;
                            }
                            else
                            {
                                nSumaZostava = nNedopl;
                            }
                            StavovaZostavaInsert(nRC, nRC1, cRcIco, cNazov, cUlica, cFormat, cOdvod, cDatumCitania, nSumaZostava, nPrirstav, nSuma_vym, cMcastiMag, "9");
                            // Each status row is also kept in aStavovaZostavaNedopl with rodcis2
                            // and the original povnedopl, which the insert call does not receive.
                            RT.AAdd(aStavovaZostavaNedopl, new __Array(new __Usual[] { nRC, nSumaZostava, nPrirstav, nSuma_vym, cRok, nRC2, nPovOd }));
                        }
                    }
                    oSel.Skip();
                }
                oSel.Close();
                return true;
            }
            finally
            {
                // The normalised pIbaNenulove is written back only when the caller supplied a
                // fifth argument; a shorter array has no slot for it.
                if (nArgs >= 5)
                {
                    x[4] = pIbaNenulove;
                }
            }
        }
    }
}
