/*
 * Builds per-installment report rows for the current year from the splatky table. Each selected
 * row is one subject (rodcis with pov_rodcis and ks). Its numbered installments, spl1..splN with
 * due dates datspl1..datsplN, are compared against what the subject paid: the amount from
 * PripocitajUhradyDo plus any matching overpayment, split per installment by Priprav_aUhrady. The
 * flags send each installment to one output: summary totals through Napln_aZostatky, receivables
 * rows through ZistiPohlOut and PohladavkyVrakunaInsert, or status rows through
 * StavovaZostavaInsert plus the arrays aStavovaZostavaPredpis and aStavovaZostavaBP2. The lookup
 * arrays aRodcis, aUlica, aRcIco, Names and aPreplatokRodcis are read as already filled, and a
 * progress window reached through GOLEAutoObjectFenrevia is updated and checked for cancel on
 * every record.
 */
using System;
using XSharp;
using VO;
using System.Windows.Forms;

using Global;
namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Arguments are positional as in Clipper, and only positions 1, 3, 5, 7 and 8 are read, so
        /// pindks, pDruh and ppredmet are accepted but unused. The function returns NIL when the
        /// cutoff date is before the year and false on a query error. Otherwise it returns true,
        /// and that includes a cancelled run.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "ppredmet", "ppohladavkyzostava", "pZohladnenieDokladov" })]
        public static __Usual StavovaZostavaSplatkyDzn2013(params __Usual[] args)
        {
            // Trailing arguments that were not passed become NIL.
            int nArgs = args == null ? 0 : args.Length;
            __Usual pdatumdo = nArgs < 1 ? __Usual._NIL : args[0];
            __Usual pSumarnaZostava = nArgs < 3 ? __Usual._NIL : args[2];
            __Usual pIbaNenulove = nArgs < 5 ? __Usual._NIL : args[4];
            __Usual ppohladavkyzostava = nArgs < 7 ? __Usual._NIL : args[6];
            __Usual pZohladnenieDokladov = nArgs < 8 ? __Usual._NIL : args[7];
            try
            {
                string lks = "", cUlica = "", cName = "", cIco = "", strsql, cPodmienka = "", cDatSplatnosti, cPocet, lFormatRodCis, cDatdok = "";
                int lrodcis, lrodcis1, nPocet, i, recs;
                uint nPos;
                __Float nDao, nOpr, nListov, nDiff, nPreplatok, nSpl13, lmp, nvyrubene, nDiffAU1;
                __Float ldis, ldiv, ldipt, ldks, ldpc, ldpp, ldpe, ldpoh;
                __Array aUhrady;
                SQLSelect oSel;

                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaSplatkyDzn2013", pdatumdo);
                TestOznam oOznam = new TestOznam(new __Usual(Global.Functions.oShellOkno));
                oOznam.Show();
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaDzn2013", "KOntrolaStavovejZostavy", "StavovaZostavaSplatkyDzn2013");
                // Defaulted to false so the later (bool) tests see a logic value. The finally
                // block copies this value back to the caller's eighth argument.
                if (__Usual.__InexactEquals(pZohladnenieDokladov, __Usual._NIL))
                {
                    pZohladnenieDokladov = false;
                }
                // A cutoff date that is set but falls before 1 January of G_ROK ends the report:
                // the notice window is closed and NIL is returned without querying. CToD gets the
                // date in day.month.year form.
                if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && (__Date)pdatumdo < XSharp.RT.Functions.CToD("01.01." + Global.Functions.G_ROK))
                {
                    oOznam.EndWindow(true);
                    return __Usual._NIL;
                }

                // The base filter is the year condition, ks '02' and the subjects listed by
                // EvidStmt. G_ROZDEL adds a nonzero-amount condition on the columns for that
                // split, and any other value adds none. Ordering by surname puts the output rows
                // in name order.
                strsql = "select * from splatky where " + Global.Functions.G_RokPodmienka;
                strsql = strsql + " and ks='02'";
                strsql = strsql + " and rodcis in (" + Global.Functions.EvidStmt + ")";
                if (Global.Functions.G_ROZDEL == 2)          // bytove,rodinne domy,poz.banšk+pol+les= (SPLATKY)
                {
                    strsql = strsql + " and (sumabyty+sumastavby+sumapozemky)<>0";
                }
                else if (Global.Functions.G_ROZDEL == 31)    //banškovské pozemky
                {
                    strsql = strsql + " and suma_pes<>0";
                }
                else if (Global.Functions.G_ROZDEL == 23)    //polnohospodarstvo
                {
                    strsql = strsql + " and suma_aup<>0";
                }
                else if (Global.Functions.G_ROZDEL == 24)    //lesy
                {
                    strsql = strsql + " and suma_auz<>0";
                }
                strsql = strsql + " order by priezvisko";

                oSel = new SQLSelect(strsql, new __Usual(Global.Functions.oSpojenie1));
                oSel.Execute();
                // A false result from ShowSelError_xide marks a failed query, and false is
                // returned without producing rows.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
                {
                    oOznam.EndWindow(true);
                    return false;
                }
                // EoF and BoF both set means an empty result, so true is returned with no rows
                // written.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    oOznam.EndWindow(true);
                    return true;
                }

                // Single quotes are doubled so the year can sit inside the SQL string literals of
                // the doklady conditions below.
                string cRok = (Global.Functions.G_ROK ?? "").Replace("'", "''");
                i = 0;
                // i and recs feed the progress text, shown as "current / total" using Str
                // formatting.
                recs = (int)oSel.RecCount;

                while (!(bool)oSel.EoF)
                {
                    i = i + 1;
                    // Cancel hides the window and leaves the loop. The cursor is still closed and
                    // true returned, so rows already inserted stay.
                    if ((bool)XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Canceled", new __Usual[0]))
                    {
                        XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
                        break;
                    }
                    XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Show",
                        new __Usual[] { "Príprava splátok", XSharp.RT.Functions.Str(i) + " / " + XSharp.RT.Functions.Str(recs), true });

                    lks = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET("ks"));
                    lFormatRodCis = (string)FormatCezRozdel();
                    lrodcis = (int)oSel.FIELDGET("rodcis");
                    lrodcis1 = (int)oSel.FIELDGET("pov_rodcis");
                    // AScan returns the 1-based position of the subject in aRodcis. aUlica, aRcIco
                    // and Names are read at that same position, so the index is nPos - 1.
                    nPos = XSharp.RT.Functions.AScan(aRodcis, lrodcis);
                    cUlica = (string)aUlica[(int)nPos - 1];
                    cIco = (string)aRcIco[(int)nPos - 1];
                    cName = (string)Names[(int)nPos - 1];
                    nPocet = (int)XSharp.RT.Functions.Val((string)oSel.FIELDGET("pocet"));
                    // nListov starts as the amount paid by this subject on this ks. A matching
                    // overpayment is added to it below as an absolute value.
                    nListov = (__Float)PripocitajUhradyDo("splatka", lrodcis, lrodcis1, lks);
                    nPreplatok = 0;
                    if (XSharp.RT.Functions.Len((__Usual)aPreplatokRodcis) != 0u)
                    {
                        // nPos is reused as a 1-based match index. The loop stops at the first row
                        // whose columns 0, 1 and 3 equal rodcis, pov_rodcis and ks, and column 2
                        // holds the amount.
                        nPos = 0;
                        for (uint j = 1; j <= XSharp.RT.Functions.ALen(aPreplatokRodcis) && nPos == 0; j++)
                        {
                            IIndexer oRow = (IIndexer)aPreplatokRodcis[(int)j - 1];
                            if (__Usual.__InexactEquals(oRow[0], lrodcis) && __Usual.__InexactEquals(oRow[1], lrodcis1) && __Usual.__InexactEquals(oRow[3], lks))
                            {
                                nPos = j;
                            }
                        }
                        if (nPos != 0)
                        {
                            nPreplatok = (__Float)XSharp.RT.Functions.Abs(((IIndexer)aPreplatokRodcis[(int)nPos - 1])[2]);
                            nListov = nListov + nPreplatok;
                        }
                    }
                    // spl13 is passed to Priprav_aUhrady only when G_DANZNEHN is set, otherwise
                    // zero.
                    if (Global.Functions.G_DANZNEHN)
                    {
                        nSpl13 = (__Float)oSel.FIELDGET("spl13");
                    }
                    else
                    {
                        nSpl13 = 0;
                    }
                    // aUhrady holds one paid amount per installment and is read at imp3 - 1. The
                    // split rule itself lives in Priprav_aUhrady.
                    aUhrady = (__Array)Priprav_aUhrady(new __Usual(oSel), nPocet, nSpl13, pdatumdo, nListov);
                    // Installments are numbered from 1, so for example installment 3 reads columns
                    // spl3 and datspl3.
                    for (int imp3 = 1; imp3 <= nPocet; imp3++)
                    {
                        cPocet = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(imp3));
                        cDatSplatnosti = (string)oSel.FIELDGET("datspl" + cPocet);

                        if ((bool)pZohladnenieDokladov)
                        {
                            // From 2013 on with G_DANZNEHN set, a pov_rodcis below 5 is matched as
                            // rodcis2=0. Otherwise rodcis2 must equal pov_rodcis. druhpredpisu '6'
                            // matches the type "6" passed to both insert calls.
                            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (__Usual)2013 && Global.Functions.G_DANZNEHN)
                            {
                                cPodmienka = "a_rok='" + cRok + "' and druhpredpisu='6' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lrodcis));
                                if (lrodcis1 < 5)
                                {
                                    cPodmienka = cPodmienka + " and rodcis2=0";
                                }
                                else
                                {
                                    cPodmienka = cPodmienka + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lrodcis1));
                                }
                            }
                            else
                            {
                                cPodmienka = "a_rok='" + cRok + "' and druhpredpisu='6' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lrodcis))
                                    + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lrodcis1));
                            }
                            cDatdok = (string)UtilityFunctions.Functions.SelectValueString("doklady", "datum", cPodmienka);
                        }
                        else
                        {
                            cDatdok = "";
                        }
                        // A due date that is empty, equals the blank date mask, or contains "15
                        // dní" has no usable date. It is replaced by the document's datprav1 when
                        // documents are considered, or by the marker "nezad.dor." otherwise. The
                        // receivables branch checks for these markers.
                        if (XSharp.RT.Functions.Empty(cDatSplatnosti) || XSharp.Core.Functions.At("15 dní", XSharp.Core.Functions.Lower(cDatSplatnosti)) > 0u || XSharp.RT.Functions.__StringEquals(cDatSplatnosti, "  .  .    "))
                        {
                            if ((bool)pZohladnenieDokladov)
                            {
                                cDatSplatnosti = (string)UtilityFunctions.Functions.SelectValueString("doklady", "datprav1", cPodmienka);
                                if (XSharp.RT.Functions.Empty(cDatSplatnosti) || cDatSplatnosti == "  .  .    ")
                                {
                                    cDatSplatnosti = "neex.dokl.";
                                }
                            }
                            else
                            {
                                cDatSplatnosti = "nezad.dor.";
                            }
                        }
                        // nDao is the prescribed amount of this installment and nOpr the part of
                        // the payments assigned to it.
                        nDao = (__Float)oSel.FIELDGET("spl" + cPocet);
                        nOpr = (__Float)aUhrady[imp3 - 1];
                        // A zero amount is also caught by its printed form "0,00". Such an
                        // installment is skipped unless G_DANZNEHN is set and nDao - nOpr is
                        // nonzero, or G_VERSION equals the literal compared here.
                        if (nDao == 0 || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nDao)), "0,00"))
                        {
                            if (!(Global.Functions.G_DANZNEHN && nDao - nOpr != 0) && !XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
                            {
                                continue;
                            }
                        }

                        if ((bool)pZohladnenieDokladov)
                        {
                            // With a cutoff date set, an installment whose document is missing or
                            // dated after the cutoff gets the "neex.dokl." marker, which overrides
                            // any due date found above.
                            if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()) && (XSharp.RT.Functions.Empty(cDatdok) || XSharp.RT.Functions.CToD(cDatdok) > (__Date)pdatumdo))
                            {
                                cDatSplatnosti = "neex.dokl.";
                            }
                        }
                        // For example, an installment of 100 with 40 paid gives nDiff 60.
                        nDiff = nDao - nOpr;
                        // Balances that are zero or print as "0,00" or "-0,00" are dropped. A
                        // remaining balance is reported as prescribed amount 60 with paid 0, so
                        // 100/40 becomes 60, 0, 60. Otherwise the row is 100, 40, 60, and in
                        // summary mode the paid amount also goes to column 11.
                        if ((bool)pIbaNenulove)
                        {
                            if (nDiff == 0 || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nDiff)), "0,00") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nDiff)), "-0,00"))
                            {
                                continue;
                            }
                            nDiffAU1 = nDiff;
                            nOpr = 0;
                            if ((bool)pSumarnaZostava)
                            {
                                Napln_aZostatky(lrodcis, 5, nDiffAU1);
                            }
                        }
                        else
                        {
                            nDiffAU1 = nDao;
                            if ((bool)pSumarnaZostava)
                            {
                                Napln_aZostatky(lrodcis, 5, nDiffAU1);
                                Napln_aZostatky(lrodcis, 11, nOpr);
                            }
                        }
                        // Summary mode only adds to the totals above and writes no row.
                        if ((bool)pSumarnaZostava)
                        {
                        }
                        else if ((bool)ppohladavkyzostava)
                        {
                            ldis = ldiv = ldipt = ldks = (__Float)0;
                            ldpc = ldpp = ldpe = ldpoh = (__Float)0;
                            lmp = 0;
                            // A negative balance goes into lmp and every bucket stays zero. A
                            // placeholder due date puts the whole balance into ldpoh. Only an
                            // installment with a real due date is split by ZistiPohlOut.
                            if (nDiff < 0)
                            {
                                lmp = nDiff;
                            }
                            else if (XSharp.RT.Functions.__StringEquals(cDatSplatnosti, "nezad.dor.") || XSharp.RT.Functions.__StringEquals(cDatSplatnosti, "neex.dokl."))
                            {
                                ldpoh = nDiff;
                                ldis = 0;
                            }
                            else
                            {
                                nvyrubene = nDiff;
                                nDiff = 0;
                                // Elements 3 to 10 are wrapped as references and read back after
                                // the call, so ZistiPohlOut supplies the bucket amounts and the
                                // remainder in nDiff. nDiff is set to zero before the call.
                                __Usual[] aPohl = new __Usual[] {
                                    pdatumdo,
                                    XSharp.RT.Functions.CToD(cDatSplatnosti),
                                    nvyrubene,
                                    new __Usual((__Usual)ldis, true),
                                    new __Usual((__Usual)ldiv, true),
                                    new __Usual((__Usual)ldipt, true),
                                    new __Usual((__Usual)ldks, true),
                                    new __Usual((__Usual)ldpc, true),
                                    new __Usual((__Usual)ldpp, true),
                                    new __Usual((__Usual)ldpe, true),
                                    new __Usual((__Usual)nDiff, true) };
                                ZistiPohlOut(aPohl);
                                ldis = (__Float)aPohl[3];
                                ldiv = (__Float)aPohl[4];
                                ldipt = (__Float)aPohl[5];
                                ldks = (__Float)aPohl[6];
                                ldpc = (__Float)aPohl[7];
                                ldpp = (__Float)aPohl[8];
                                ldpe = (__Float)aPohl[9];
                                nDiff = (__Float)aPohl[10];
                            }
                            // The row is labelled with the installment number, for example
                            // "3.splátka", and carries type "6".
                            PohladavkyVrakunaInsert(lrodcis,
                                lrodcis1,
                                cIco,
                                cName,
                                cUlica,
                                lFormatRodCis,
                                cPocet + ".splátka",
                                cDatSplatnosti,
                                ldis,
                                ldiv,
                                ldipt,
                                ldks,
                                ldpc,
                                ldpp,
                                ldpe,
                                nDiff,
                                __Usual._NIL,
                                "6",
                                ldpoh,
                                lmp);
                        }
                        else
                        {
                            // The same values also go to aStavovaZostavaPredpis, and the label
                            // with its due date to aStavovaZostavaBP2. Both arrays are appended
                            // together, so they gain one entry for each status row inserted.
                            StavovaZostavaInsert(lrodcis,
                                lrodcis1,
                                cIco,
                                cName,
                                cUlica,
                                lFormatRodCis,
                                cPocet + ".splátka",
                                cDatSplatnosti,
                                nDiffAU1,
                                nOpr,
                                nDiff,
                                __Usual._NIL,
                                "6");
                            XSharp.RT.Functions.AAdd(aStavovaZostavaPredpis, new __Array(new __Usual[] { lrodcis, nDiffAU1, nOpr, nDiff }));
                            XSharp.RT.Functions.AAdd(aStavovaZostavaBP2, new __Array(new __Usual[] { cPocet + ".splátka", cDatSplatnosti }));
                        }
                    }

                    // Skip comes after the installment loop, so a continue only passes over one
                    // installment and never the record.
                    oSel.Skip();
                }

                oSel.Close();
                oOznam.EndWindow(true);
                return true;
            }
            finally
            {
                // When an eighth argument was passed, the possibly defaulted pZohladnenieDokladov
                // is written back into the caller's args. This runs on every exit, including the
                // early returns.
                if (nArgs >= 8)
                {
                    args[7] = pZohladnenieDokladov;
                }
            }
        }
    }
}
