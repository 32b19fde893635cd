/*
 * Builds the arrears part of a status report in two passes over SQL results, handing each computed
 * balance to StavovaZostavaNaplnZostatky. The first pass reads arrears rows from nedopl. For each
 * row it picks the amount owed as of the cutoff date pdatumdo, subtracts payments from
 * PripocitajUhradyDo plus any overpayment, and records the remainder. The second pass reads
 * payment rows from G_DBUHRADY whose rodcis/rodcis1 pair has no matching nedopl row under the same
 * filters, and records each as zero debt minus its payments. Both passes share a cancellable
 * progress window and filter text built from pindks, G_ROK and ppredmet.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using RT = XSharp.RT.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Clipper calling convention: callers pass a positional array, any missing trailing
        /// argument is read as NIL below, and the fifth slot is written back on exit.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "ppredmet" })]
        public static __Usual StavovaZostavaNedoplatokCelkovyVymer(params __Usual[] args)
        {
            int pcount = args == null ? 0 : args.Length;
            __Usual pdatumdo = pcount < 1 ? __Usual._NIL : args[0];
            __Usual pindks = pcount < 2 ? __Usual._NIL : args[1];
            __Usual psumarnazostava = pcount < 3 ? __Usual._NIL : args[2];
            __Usual pIbaNenulove = pcount < 5 ? __Usual._NIL : args[4];
            __Usual ppredmet = pcount < 6 ? __Usual._NIL : args[5];

            string cString = "";
            string cRok = "";
            string cDatkis = "";
            string cKs = "";
            string cps_dovod = "";
            string cps_dovod_zaklad = "";
            string cX = "";
            string cPomKis = "";
            string cPodm = "";
            SQLSelect oSel;
            __Float nsuma, npovinne, nrozdiel, npocuh2, nint_uhrazeno, nint_uhrada;
            __Float nzostavaju, nuhra_nedoplatku, nzostatok_uroven, sumarnazostava;
            __Float npreplatok, nPOV, nU, sumarnysucet;
            int rodcis, mrodcis;
            int i, nRecCount;

            try
            {
                // A NIL flag becomes false, so a caller that passed NIL in slot five gets false
                // back through the finally block.
                if (RT.IsNil(pIbaNenulove))
                {
                    pIbaNenulove = false;
                }

                MONITOR("**************StavovaZostavaNedoplatokCelkovyVymer", pdatumdo);

                // pindks is spliced in as raw SQL and must already be a parenthesised list such as
                // "('05')"; the stripping that builds cKs below depends on that shape.
                cString = (string)("select * from nedopl where " + G_RokPodmienka + " AND ks in " + pindks + " and rodcis in (" + EvidStmt + ")");

                // The split condition applies only from 2013 with G_DANZNEHN set; the same test
                // chooses cKs below and is repeated in the second query, so both passes filter
                // alike.
                if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    cPodm = (string)PodmCezRozdel("nedopl");
                    cString += cPodm;
                }

                // In this variant ppredmet is raw WHERE text, and it limits rodcis to those found
                // in the VEREJ table of the current year.
                if (RT.__StringEquals(G_VERSION, "Horná Lúka") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ") && !RT.Empty(ppredmet))
                {
                    cString = (string)(cString + (" and rodcis in (select rodcis from VEREJ" + G_ROK + " where " + ppredmet + ")"));
                }

                cString = cString + " order by priezvisko,rodcis";

                oSel = new SQLSelect(cString, oSpojenie1);
                oSel.Execute();
                // An SQL error ends the whole report with false, and the second pass is not run.
                if (!(bool)ShowSelError_xide(false, false, oSel))
                {
                    return false;
                }

                // EoF and BoF both true means no rows; the function returns true without adding
                // anything and without running the second pass.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaNedoplatokCelkovyVymer", "select * from nedopl where ...",
                        (__Usual)"žiaden nedoplatok format=" + G_FORMAT_BEZ_ROK[0] + " predmet=" + RT.StrTran(ppredmet, "'", ""));
                    return true;
                }

                // Removes the list wrapper, e.g. "('05')" becomes "05", for use as a single code
                // in the payment lookups.
                cKs = RT.StrTran(pindks, "('", "");
                cKs = RT.StrTran(cKs, "')", "");

                if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    cps_dovod = (string)FormatCezRozdel();
                    // In split mode the payment code is fixed to "02" regardless of pindks.
                    cKs = "02";
                }
                else
                {
                    cps_dovod = (string)G_FORMAT_BEZ_ROK[0];
                }

                sumarnazostava = (__Float)0;
                sumarnysucet = (__Float)0;

                debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaNedoplatokCelkovyVymer", "select * from nedopl where ...",
                    "žiaden nedoplatok Format=" + cps_dovod + " predmet=" + RT.StrTran(ppredmet, "'", ""));

                i = 0;
                nRecCount = (int)oSel.RecCount;
                while (!(bool)oSel.EoF)
                {
                    i++;

                    // Cancellation is checked before each row; a break still falls through to
                    // hiding the window, closing the cursor and running the second pass.
                    if ((bool)RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Canceled"))
                    {
                        RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide");
                        break;
                    }

                    RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Show", "Príprava nedoplatku", RT.Str(i) + " / " + RT.Str(nRecCount), true);

                    // Every figure is reset per row, so no value from the previous record leaks
                    // into this one.
                    nsuma = (__Float)0;
                    npovinne = (__Float)0;
                    nrozdiel = (__Float)0;
                    nzostavaju = (__Float)0;
                    nuhra_nedoplatku = (__Float)0;
                    nzostatok_uroven = (__Float)0;
                    npocuh2 = (__Float)0;
                    nint_uhrazeno = (__Float)0;
                    nint_uhrada = (__Float)0;

                    rodcis = (int)oSel.FIELDGET(FieldNames._rodcis);
                    mrodcis = (int)oSel.FIELDGET(FieldNames._rodcis1);

                    RT.AScan(aRodcis, rodcis);

                    cRok = (string)oSel.FIELDGET(FieldNames._rok);
                    cPomKis = (string)oSel.FIELDGET(FieldNames._datvyrub);
                    cX = (string)oSel.FIELDGET(FieldNames._datstorno);
                    nU = (__Float)oSel.FIELDGET(FieldNames._ulava);

                    if (RT.__StringEquals(G_VERSION, "Horná Lúka") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ODTAH"))
                    {
                        // For ODTAH the row's own dovod text labels the line; otherwise the fixed
                        // label is used.
                        cps_dovod_zaklad = (string)oSel.FIELDGET(FieldNames._dovod);
                    }
                    else
                    {
                        cps_dovod_zaklad = "Nedoplatok";
                    }

                    nPOV = (__Float)oSel.FIELDGET(FieldNames._povnedopl);
                    // Year-end label built from the record's year, e.g. rok "2015" gives
                    // "31.12.2015".
                    cDatkis = "31.12." + cRok;
                    nsuma = (__Float)oSel.FIELDGET(FieldNames._nedopl);

                    // When ulava is non-zero and the datstorno date falls after the cutoff, the
                    // povnedopl amount is reported instead of nedopl.
                    if (nU != (__Float)0)
                    {
                        if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && RT.CToD(cX) > (__Date)pdatumdo)
                        {
                            nsuma = nPOV;
                        }
                    }

                    // An assessment issued after the cutoff counts as zero; this test runs after
                    // the previous one, so it overrides it.
                    if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && RT.CToD(cPomKis) > (__Date)pdatumdo)
                    {
                        nsuma = (__Float)0;
                    }

                    sumarnysucet = sumarnysucet + nsuma;

                    npocuh2 = (__Float)PripocitajUhradyDo("nedoplatok", rodcis, mrodcis, cKs);

                    // The overpayment is added only with no cutoff or a cutoff on or after 1
                    // January of G_ROK, e.g. G_ROK "2016" with cutoff 15.12.2015 skips it.
                    if (!(__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && (__Date)pdatumdo < RT.CToD("01.01." + G_ROK)))
                    {
                        npreplatok = (__Float)oSel.FIELDGET(FieldNames._preplatok);

                        // Same issue-date rule as for nsuma: an overpayment on a record issued
                        // after the cutoff is ignored.
                        if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && RT.CToD(cPomKis) > (__Date)pdatumdo)
                        {
                            npreplatok = (__Float)0;
                        }

                        if (npreplatok != (__Float)0)
                        {
                            npocuh2 = npocuh2 + npreplatok;
                        }
                    }

                    nrozdiel = nsuma;
                    npovinne = (__Float)0;
                    // Example: nsuma 100, payments 30, overpayment 10 gives npocuh2 40 and a
                    // balance of 60; paying more than owed gives a negative balance.
                    nzostavaju = nsuma - npocuh2;
                    nuhra_nedoplatku = (__Float)0;
                    nzostatok_uroven = nzostavaju;
                    nint_uhrazeno = (__Float)0;
                    nint_uhrada = npocuh2;

                    sumarnazostava = sumarnazostava + nzostavaju;

                    // The fixed arguments 6 and "9" and the trailing caller name go with every
                    // row; both outcomes advance the cursor, so a false result does not stop the
                    // loop.
                    if (!(bool)StavovaZostavaNaplnZostatky(pIbaNenulove, psumarnazostava, 6, cps_dovod_zaklad, cDatkis, "9", rodcis, mrodcis,
                        nzostavaju, nuhra_nedoplatku, nzostatok_uroven, nsuma, npovinne, nrozdiel, npocuh2, nint_uhrazeno, nint_uhrada,
                        "StavovaZostavaNedoplatokCelkovyVymer"))
                    {
                        oSel.Skip();
                    }
                    else
                    {
                        oSel.Skip();
                    }
                }
                // Also reached after a cancel, so the window is always hidden before the second
                // query.
                RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide");

                oSel.Close();

                // Second query: payments of kind ' ' or '6' under the same code cKs used for the
                // first pass's payment lookups.
                cString = (string)(" select rodcis,rodcis1,suma from " + G_DBUHRADY + " where kspopl='" + cKs + "' and " + G_Okruh + " and druh in (' ','6')");

                if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()))
                {
                    // SQL Server style 103 reads the text as day/month/year, so the comparison is
                    // correct only when DToC yields that order.
                    cString = cString + " and convert(Datetime,DatPrev,103)<=convert(Datetime,'" + RT.DToC((__Date)pdatumdo) + "',103)";
                }

                cString = cString + " and rodcis in (" + EvidStmt + ")";

                // Pairs are compared through concatenated str() keys; the subquery repeats the
                // first query's base and split filters so that pairs already reported are left
                // out.
                cString = cString + " and str(rodcis)+str(rodcis1) not in (select str(rodcis)+str(rodcis1) from nedopl ";

                cString = (string)(cString + (" where " + G_RokPodmienka + " AND ks in " + pindks + " and rodcis in (" + EvidStmt + ")"));

                if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    cPodm = (string)PodmCezRozdel("nedopl");
                    cString += cPodm;
                }

                cString = cString + ")";

                if (RT.__StringEquals(G_VERSION, "Horná Lúka") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJ") && !RT.Empty(ppredmet))
                {
                    cString = (string)(cString + (" and rodcis in (select rodcis from VEREJ" + G_ROK + " where " + ppredmet + ")"));
                }

                cString = cString + " order by rodcis";

                oSel = new SQLSelect(cString, oSpojenie1);
                oSel.Execute();
                if (!(bool)ShowSelError_xide(false, false, oSel))
                {
                    return false;
                }

                // No payments without an arrears record: the report is complete.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    return true;
                }

                // Running totals restart for the second pass.
                sumarnazostava = (__Float)0;
                sumarnysucet = (__Float)0;

                i = 0;
                nRecCount = (int)oSel.RecCount;
                while (!(bool)oSel.EoF)
                {
                    i++;

                    if ((bool)RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Canceled"))
                    {
                        RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide");
                        break;
                    }

                    RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Show", "Príprava nedoplatku", RT.Str(i) + " / " + RT.Str(nRecCount), true);

                    nsuma = (__Float)0;
                    npovinne = (__Float)0;
                    nrozdiel = (__Float)0;
                    nzostavaju = (__Float)0;
                    nuhra_nedoplatku = (__Float)0;
                    nzostatok_uroven = (__Float)0;
                    npocuh2 = (__Float)0;
                    nint_uhrazeno = (__Float)0;
                    nint_uhrada = (__Float)0;

                    rodcis = (int)oSel.FIELDGET(FieldNames._rodcis);
                    mrodcis = (int)oSel.FIELDGET(FieldNames._rodcis1);

                    RT.AScan(aRodcis, rodcis);

                    cRok = "";
                    nPOV = (__Float)0;

                    // Marker label in place of a year-end date, since these payments have no
                    // arrears record.
                    cDatkis = "neex.dokl.";

                    nsuma = (__Float)0;

                    sumarnysucet = (__Float)0;

                    npocuh2 = (__Float)PripocitajUhradyDo("nedoplatok", rodcis, mrodcis, cKs);

                    // With nsuma at zero the balance is minus the payments, e.g. payments of 25
                    // give -25.
                    nzostavaju = nsuma - npocuh2;

                    sumarnazostava = sumarnazostava + nzostavaju;

                    // cps_dovod_zaklad keeps the value set by the last row processed in the first
                    // pass.
                    if (!(bool)StavovaZostavaNaplnZostatky(pIbaNenulove, psumarnazostava, 6, cps_dovod_zaklad, cDatkis, "9", rodcis, mrodcis,
                        nzostavaju, nuhra_nedoplatku, nzostatok_uroven, nsuma, npovinne, nrozdiel, npocuh2, nint_uhrazeno, nint_uhrada))
                    {
                        oSel.Skip();
                    }
                    else
                    {
                        oSel.Skip();
                    }
                }

                oSel.Close();
                RT.Send(GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide");

                return true;
            }
            finally
            {
                // Writes the flag back only when the caller supplied at least five arguments, so
                // args[4] exists; this also runs on the early returns.
                if (pcount >= 5)
                {
                    args[4] = pIbaNenulove;
                }
            }
        }
    }
}
