/*
 * Loads and shows a tax account summary for the taxpayer whose number is in the RODCIS field.
 * NastavPravCitaj walks the configured tax categories, reads the charged amount and remainder for
 * each, and collects every nonzero category into three parallel arrays. It then passes the running
 * totals and a message text through NastavPravUrok, NastavPravNedopl, NastavPravDovPredpis,
 * NastavPravPenale and NastavPravPokuty, in that order, and each of them can change these totals.
 * Next it checks the totals against payments reported by the shell window, fills and hides the
 * twelve category rows, and works out the balance. Last, it switches the form's labels between
 * legal and natural person.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

using XSharp.RDD;


using Utilities;

public partial class EvidOknoBr : DataWindow
{
    /// <summary>
    /// Every argument arrives in x but none is read; the method works only on the form's controls
    /// and globals, and it returns this, or NIL when it exits early.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NastavPravCitaj(params __Usual[] x)
    {
        bool fSuccess;
        int nWA;
        uint i, kk, nDalsi;
        __Float pdan, zvysok, prist_spolu, roz_prist;
        // Each category adds to two pairs of totals. single_dan and single_danzvysok are only
        // shown. roz_prist_spolu and zvys_dan are passed on through the NastavPrav* calls, which
        // may add to them.
        __Float single_dan = 0, single_danzvysok = 0, roz_prist_spolu = 0, zvys_dan = 0;
        __Float zvys_prist = 0, zvys_nedopl = 0, zvys_dov_predpis = 0, zvys_penale = 0, zvys_pokut = 0;
        __Usual[] parametre;
        __Usual vysledok;
        string prist_txt = "";
        // The taxpayer number is trimmed and joined unquoted into every SQL condition below, so
        // the conditions compare rodcis as a number.
        string cislo = AllTrim(Str(oDCRODCIS.Value));
        // In browse view the method returns NIL before it touches any control or runs any query.
        if ((__Symbol)CurrentView == FieldSymbols._browseview)
            return __Usual._NIL;

        AssessmentUtils.Functions.MONITOR((__Usual)"############### NastavPravCitaj", (__Usual)"EvidOknoBr");

        EditMiscAmount.CurrentText = "0";
        kk = 0;
        roz_prist = 0;
        // G_FORMAT gives the table to query for each category, and G_FORMAT_BEZ_ROK, read at the
        // same index, gives the name that picks the branch. The loop is 1-based, so every index
        // subtracts one, and G_FORMAT_BEZ_ROK must be at least as long as G_FORMAT.
        uint len_format = Len(Global.Functions.G_FORMAT) ;
        __Array G_FORMAT_BEZ_ROK = Global.Functions.G_FORMAT_BEZ_ROK;
        __Array G_FORMAT = Global.Functions.G_FORMAT;
        // nasobky (charged amount), zvysky (remainder) and td_dan (row label) grow in step. kk
        // counts their entries and later sets how many display rows are filled.
        __Array nasobky = new __Array();;
        __Array zvysky = new __Array();;
        __Array td_dan = new __Array();;
        for (i = 1; i <= len_format; i = i + 1)
        {
            pdan = 0;
            zvysok = 0;
            // The named branches run only when G_ROK reads as 2013 or later. For earlier years,
            // every category, BYT included, falls through to the generic branch at the end.
            if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "BYT" && Val(Global.Functions.G_ROK) >= 2013)
            {
                nWA = (int)AssessmentUtils.Functions.SelectPocet(Global.Functions.G_DBBYT,
                    "rodcis=" + cislo);
                BytEdit.Value=nWA;
                if (nWA > 0)
                {
                    // BYT, STAVBY and POZEMKY all run the same splatky query, so roz_prist makes
                    // sure its sums are taken once. Example: BYT has 2 records and its sum is 100,
                    // so roz_prist becomes 100. STAVBY then has 1 record but skips the queries,
                    // its pdan and zvysok stay 0, and it adds no row. If the first sum were 0, the
                    // next property category would query again.
                    if (roz_prist == 0)                          //ak ide o 1.radu v GF
                    {
                        pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        roz_prist = pdan;
                    }
                }
            }
            else if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "STAVBY" && Val(Global.Functions.G_ROK) >= 2013)
            {
                nWA = (int)AssessmentUtils.Functions.SelectPocet(Global.Functions.G_DBSTAVBY,
                    "rodcis=" + cislo);
                oDCSTA.Value = nWA;
                if (nWA > 0)
                {
                    if (roz_prist == 0)
                    {
                        pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        roz_prist = pdan;
                    }
                }
            }
            else if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "POZEMKY" && Val(Global.Functions.G_ROK) >= 2013)
            {
                nWA = (int)AssessmentUtils.Functions.SelectPocet(Global.Functions.G_DBPOZEMKY,
                    "rodcis=" + cislo);
                EditPosition.Value = nWA;
                if (nWA > 0)
                {
                    if (roz_prist == 0)
                    {
                        pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=1 or (sumabyty+sumastavby+sumapozemky)<>0)");
                        roz_prist = pdan;
                    }
                }
            }
            else if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "PES" && Val(Global.Functions.G_ROK) >= 2013)
            {
                // For PES and the two AUT categories, the record count comes from a table whose
                // name is the configured one with a "sub_" prefix. Their splatky sums are filtered
                // by a different pov_rodcis value or a category-specific amount column.
                nWA = (int)AssessmentUtils.Functions.SelectPocet("sub_" + Global.Functions.G_DBPES,
                    "rodcis=" + cislo);
                oDCPES.Value = nWA;
                if (nWA > 0)
                {
                    // These categories have no roz_prist guard, so each one with records runs its
                    // own pair of queries.
                    pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=2 or suma_pes<>0)");
                    zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=2 or suma_pes<>0)");
                }
            }
            else if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "AUTPRED" && Val(Global.Functions.G_ROK) >= 2013)
            {
                nWA = (int)AssessmentUtils.Functions.SelectPocet("sub_" + Global.Functions.G_DBAUTPRED,
                    "rodcis=" + cislo);
                oDCAUP.Value = nWA;
                if (nWA > 0)
                {
                    pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=3 or suma_aup<>0)");
                    zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=3 or suma_aup<>0)");
                }
            }
            else if (G_FORMAT_BEZ_ROK[(int)(i)-1] == "AUTNEVYH" && Val(Global.Functions.G_ROK) >= 2013)
            {
                nWA = (int)AssessmentUtils.Functions.SelectPocet("sub_" + Global.Functions.G_DBAUTNEVYH,
                    "rodcis=" + cislo);
                oDCAUN.Value = nWA;
                if (nWA > 0)
                {
                    pdan = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(suma) as predpis", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=4 or suma_auz<>0)");
                    zvysok = AssessmentUtils.Functions.SelectValueNumeric("splatky","sum(splzvysok) as zvysok", "rodcis="+cislo+" and "+Global.Functions.G_RokPodmienka+" and ks='02' and (pov_rodcis=4 or suma_auz<>0)");
                }
            }
            else
            {
                // In the generic branch, the configured table is both counted and summed.
                // NastavSkratka gets the count and a key "PO" plus the 1-based position, for
                // example "PO3" for the third category.
                nWA = (int)AssessmentUtils.Functions.SelectPocet(G_FORMAT[(int)i-1],
                    "rodcis=" + cislo);
                NastavSkratka((__Usual)nWA,(__Usual)("PO" + AllTrim(Str((__Usual)i))),(__Usual)true);
                if (nWA > 0)
                {
                    pdan = AssessmentUtils.Functions.SelectValueNumeric(G_FORMAT[(int)i-1],"sum(p_dan) as predpis", "rodcis="+cislo);
                    zvysok = AssessmentUtils.Functions.SelectValueNumeric(G_FORMAT[(int)i-1],"sum(zvysp_dan) as zvysok" ,"rodcis="+cislo);
                }
            }
            // A category gives a row only when its charged sum or its remainder is nonzero.
            // Categories with no records, or with both sums zero, leave no gap in the rows.
            if (pdan != 0 || zvysok != 0)
            {
                AAdd(nasobky,pdan);
                AAdd(zvysky,zvysok);
                kk = kk + 1;
                // All three property categories share the single label "Daň z nehnut.:". Any other
                // category is labelled with its name and a colon.
                if ((G_FORMAT_BEZ_ROK[(int)(i)-1] != "BYT" && G_FORMAT_BEZ_ROK[(int)(i)-1] != "STAVBY" && G_FORMAT_BEZ_ROK[(int)(i)-1] != "POZEMKY"))
                    AAdd(td_dan,G_FORMAT_BEZ_ROK[(int)(i)-1] + ":");
                else
                    AAdd(td_dan,"Daň z nehnut.:");

                single_dan = single_dan + pdan;
                single_danzvysok = single_danzvysok + zvysok;
                roz_prist_spolu = roz_prist_spolu + pdan;
                zvys_dan = zvys_dan + zvysok;
            }
        }
        fSuccess = true;

        // Each of the five calls gets a fresh array: a leading false, then by-reference wrappers
        // for its own surcharge total, roz_prist_spolu, zvys_dan and prist_txt. The values are
        // copied back from the array after the call. The order of the calls matters because each
        // one starts from the totals and message the one before it left.
        parametre = new __Usual[] { false, new __Usual(zvys_prist, true), new __Usual(roz_prist_spolu, true), new __Usual(zvys_dan, true), new __Usual(prist_txt, true) };
        vysledok = NastavPravUrok(parametre);
        zvys_prist = (__Float)parametre[1];
        roz_prist_spolu = (__Float)parametre[2];
        zvys_dan = (__Float)parametre[3];
        prist_txt = (string)parametre[4];
        // A false result from any of the five calls clears fSuccess, but the calls after it still
        // run.
        if (!(bool)vysledok)
            fSuccess = false;

        parametre = new __Usual[] { false, new __Usual(zvys_nedopl, true), new __Usual(roz_prist_spolu, true), new __Usual(zvys_dan, true), new __Usual(prist_txt, true) };
        vysledok = NastavPravNedopl(parametre);
        zvys_nedopl = (__Float)parametre[1];
        roz_prist_spolu = (__Float)parametre[2];
        zvys_dan = (__Float)parametre[3];
        prist_txt = (string)parametre[4];
        if (!(bool)vysledok)
            fSuccess = false;

        parametre = new __Usual[] { false, new __Usual(zvys_dov_predpis, true), new __Usual(roz_prist_spolu, true), new __Usual(zvys_dan, true), new __Usual(prist_txt, true) };
        vysledok = NastavPravDovPredpis(parametre);
        zvys_dov_predpis = (__Float)parametre[1];
        roz_prist_spolu = (__Float)parametre[2];
        zvys_dan = (__Float)parametre[3];
        prist_txt = (string)parametre[4];
        if (!(bool)vysledok)
            fSuccess = false;

        parametre = new __Usual[] { false, new __Usual(zvys_penale, true), new __Usual(roz_prist_spolu, true), new __Usual(zvys_dan, true), new __Usual(prist_txt, true) };
        vysledok = NastavPravPenale(parametre);
        zvys_penale = (__Float)parametre[1];
        roz_prist_spolu = (__Float)parametre[2];
        zvys_dan = (__Float)parametre[3];
        prist_txt = (string)parametre[4];
        if (!(bool)vysledok)
            fSuccess = false;

        parametre = new __Usual[] { false, new __Usual(zvys_pokut, true), new __Usual(roz_prist_spolu, true), new __Usual(zvys_dan, true), new __Usual(prist_txt, true) };
        vysledok = NastavPravPokuty(parametre);
        zvys_pokut = (__Float)parametre[1];
        roz_prist_spolu = (__Float)parametre[2];
        zvys_dan = (__Float)parametre[3];
        prist_txt = (string)parametre[4];
        if (!(bool)vysledok)
            fSuccess = false;

        // When any call reported false, a single warning shows prist_txt as it stands after all
        // five calls.
        if (fSuccess == false)
            AssessmentUtils.Functions.OZT((__Usual)"Upozornenie",(__Usual)prist_txt);
        //ked oznaceny zaznam vo filtrovanej tabulke tak suma uhrad nemusi sediet, treba ju zratat nezavisle v browsi
        prist_spolu = (__Float)Send(new __Usual(Global.Functions.oShellOkno), "SumaUhrad", AllTrim(Str(oDCRODCIS.Value)));
        // Formatting to 15 characters with 2 decimals and parsing the result back rounds the
        // payment sum to two decimal places.
        prist_spolu = Val((Str((__Usual)prist_spolu, (__Usual)15, (__Usual)(2))));
        // The check compares both sides as 14.2 formatted strings, so differences smaller than the
        // rounding step are ignored. Example: charged 150.00, paid 50.00, remainders 100.004. Both
        // sides format as 100.00, so no warning appears.
        if (Str((__Usual)(roz_prist_spolu - prist_spolu), (__Usual)14, (__Usual)(2)) != Str((__Usual)zvys_dan, (__Usual)14, (__Usual)(2)))
        {
            // The mismatch warning is shown only when RODCIS is below 99990.
            if (oDCRODCIS.Value < 99990)
                AssessmentUtils.Functions.OZT((__Usual)"Suma predpisu - suma úhrad:" + AllTrim(Str((__Usual)(roz_prist_spolu - prist_spolu), (__Usual)14, (__Usual)(2))) + " <> Súčet zvyškov:" + AllTrim(Str((__Usual)zvys_dan, (__Usual)14, (__Usual)(2))),(__Usual)"Suma predpisu - suma úhrad sa nerovná sume zvyškov");
        }

        LabelTax.Value = "Daň/Poplatok:";
        oDCsingle_dan.Value = single_dan;
        oDCsingle_danzvysok.Value = single_danzvysok;
        // Rows 1 to kk get the label, charged amount and remainder at the same array index. There
        // are only twelve row controls, so only the first twelve entries can appear.
        for (i = 1; i <= kk; i = i + 1)
        {
            if (i == 1)
            {
                LabelInstallment1.Value = td_dan[(int)(1) - 1];
                oDCsingle_spl1.Value = nasobky[(int)(1) - 1];
                oDCsingle_spl1zvysok.Value = zvysky[(int)(1) - 1];
                oDCsingle_spl1.Show();
                oDCsingle_spl1zvysok.Show();
            }
            if (i == 2)
            {
                LabelInstallment2.Value = td_dan[(int)(2) - 1];
                oDCsingle_spl2.Value = nasobky[(int)(2) - 1];
                oDCsingle_spl2zvysok.Value = zvysky[(int)(2) - 1];
                oDCsingle_spl2.Show();
                oDCsingle_spl2zvysok.Show();
            }
            if (i == 3)
            {
                LabelInstallment3.Value = td_dan[(int)(3) - 1];
                oDCsingle_spl3.Value = nasobky[(int)(3) - 1];
                oDCsingle_spl3zvysok.Value = zvysky[(int)(3) - 1];
                oDCsingle_spl3.Show();
                oDCsingle_spl3zvysok.Show();
            }
            if (i == 4)
            {
                LabelInstallment4.Value = td_dan[(int)(4) - 1];
                oDCsingle_spl4.Value = nasobky[(int)(4) - 1];
                oDCsingle_spl4zvysok.Value = zvysky[(int)(4) - 1];
                oDCsingle_spl4.Show();
                oDCsingle_spl4zvysok.Show();
            }

            if (i == 5)
            {
                LabelInstallment5.Value = td_dan[(int)(5) - 1];
                oDCsingle_spl5.Value = nasobky[(int)(5) - 1];
                oDCsingle_spl5zvysok.Value = zvysky[(int)(5) - 1];
                oDCsingle_spl5.Show();
                oDCsingle_spl5zvysok.Show();
            }

            if (i == 6)
            {
                LabelInstallment6.Value = td_dan[(int)(6) - 1];
                oDCsingle_spl6.Value = nasobky[(int)(6) - 1];
                oDCsingle_spl6zvysok.Value = zvysky[(int)(6) - 1];
                oDCsingle_spl6.Show();
                oDCsingle_spl6zvysok.Show();
            }

            if (i == 7)
            {
                LabelInstallment7.Value = td_dan[(int)(7) - 1];
                oDCsingle_spl7.Value = nasobky[(int)(7) - 1];
                oDCsingle_spl7zvysok.Value = zvysky[(int)(7) - 1];
                oDCsingle_spl7.Show();
                oDCsingle_spl7zvysok.Show();
            }

            if (i == 8)
            {
                LabelInstallment8.Value = td_dan[(int)(8) - 1];
                oDCsingle_spl8.Value = nasobky[(int)(8) - 1];
                oDCsingle_spl8zvysok.Value = zvysky[(int)(8) - 1];
                oDCsingle_spl8.Show();
                oDCsingle_spl8zvysok.Show();
            }

            if (i == 9)
            {
                LabelInstallment9.Value = td_dan[(int)(9) - 1];
                oDCsingle_spl9.Value = nasobky[(int)(9) - 1];
                oDCsingle_spl9zvysok.Value = zvysky[(int)(9) - 1];
                oDCsingle_spl9.Show();
                oDCsingle_spl9zvysok.Show();
            }

            if (i == 10)
            {
                LabelInstallment10.Value = td_dan[(int)(10) - 1];
                oDCsingle_spl10.Value = nasobky[(int)(10) - 1];
                oDCsingle_spl10zvysok.Value = zvysky[(int)(10) - 1];
                oDCsingle_spl10.Show();
                oDCsingle_spl10zvysok.Show();
            }

            if (i == 11)
            {
                LabelInstallment11.Value = td_dan[(int)(11) - 1];
                oDCsingle_spl11.Value = nasobky[(int)(11) - 1];
                oDCsingle_spl11zvysok.Value = zvysky[(int)(11) - 1];
                oDCsingle_spl11.Show();
                oDCsingle_spl11zvysok.Show();
            }
            if (i == 12)
            {
                LabelInstallment12.Value = td_dan[(int)(12) - 1];
                oDCsingle_spl12.Value = nasobky[(int)(12) - 1];
                oDCsingle_spl12zvysok.Value = zvysky[(int)(12) - 1];
                oDCsingle_spl12.Show();
                oDCsingle_spl12zvysok.Show();
            }
        }
        // Rows kk+1 to 12 are hidden and their labels cleared, so rows left over from an earlier
        // taxpayer do not stay on screen. If kk is 0, every row is hidden. If kk is 12 or more,
        // this loop does not run.
        nDalsi = kk + 1;
        for (i = nDalsi; i <= 12; i = i + 1)
        {
            if (i == 1)
            {
                oDCsingle_spl1.Hide();
                oDCsingle_spl1zvysok.Hide();
                LabelInstallment1.Value = "";
            }
            if (i == 2)
            {
                oDCsingle_spl2.Hide();
                oDCsingle_spl2zvysok.Hide();
                LabelInstallment2.Value = "";
            }
            if (i == 3)
            {
                oDCsingle_spl3.Hide();
                oDCsingle_spl3zvysok.Hide();
                LabelInstallment3.Value = "";
            }
            if (i == 4)
            {
                oDCsingle_spl4.Hide();
                oDCsingle_spl4zvysok.Hide();
                LabelInstallment4.Value = "";
            }
            if (i == 5)
            {
                oDCsingle_spl5.Hide();
                oDCsingle_spl5zvysok.Hide();
                LabelInstallment5.Value = "";
            }
            if (i == 6)
            {
                oDCsingle_spl6.Hide();
                oDCsingle_spl6zvysok.Hide();
                LabelInstallment6.Value = "";
            }
            if (i == 7)
            {
                oDCsingle_spl7.Hide();
                oDCsingle_spl7zvysok.Hide();
                LabelInstallment7.Value = "";
            }
            if (i == 8)
            {
                oDCsingle_spl8.Hide();
                oDCsingle_spl8zvysok.Hide();
                LabelInstallment8.Value = "";
            }
            if (i == 9)
            {
                oDCsingle_spl9.Hide();
                oDCsingle_spl9zvysok.Hide();
                LabelInstallment9.Value = "";
            }
            if (i == 10)
            {
                oDCsingle_spl10.Hide();
                oDCsingle_spl10zvysok.Hide();
                LabelInstallment10.Value = "";
            }
            if (i == 11)
            {
                oDCsingle_spl11.Hide();
                oDCsingle_spl11zvysok.Hide();
                LabelInstallment11.Value = "";
            }
            if (i == 12)
            {
                oDCsingle_spl12.Hide();
                oDCsingle_spl12zvysok.Hide();
                LabelInstallment12.Value = "";
            }
        }
        //sekcia uhrady
        if (prist_spolu != 0)
        {
            // The paid amount row appears only when the payment sum is nonzero.
            LabelPayments.Value = "Uhradené:";
            oDCsingle_uhrady.Value = prist_spolu;
            oDCsingle_uhrady.Show();
        }
        else
        {
            LabelPayments.Value = "";
            oDCsingle_uhrady.Hide();
        }
        oDCtd_saldo.Value = "SALDO:";
        // The balance is the tax plus the five totals from the NastavPrav* calls, minus payments.
        // The total charged is the same sum without payments. Example: tax 120, arrears 30, the
        // rest 0, paid 100 gives a balance of 50 and a total charged of 150.
        oDCsingle_saldo.Value = single_dan + zvys_nedopl + zvys_dov_predpis + zvys_pokut + zvys_penale + zvys_prist - prist_spolu;
        oDCsingle_predpis.Value = single_dan + zvys_nedopl + zvys_dov_predpis + zvys_pokut + zvys_penale + zvys_prist;

        // The labels switch only when the indicator text differs from the target. A record of the
        // same person type as the previous one leaves the controls as they are. The natural person
        // text has two spaces, so the comparison needs exactly that string.
        if ((Boolean)oDCPrav.Value)
        {
            if (oDCIndPrav.Value != "Právn. osoba")
            {
                oDCIndPrav.Value = "Právn. osoba";
                CaptionPersonalId.Value="I  Č  O";
                CaptionSurname.Value="Názov";
                oDCTITUL.Hide(); oDCFixedText51.Hide(); oDCFixedText52.Hide();
                oDCMENO.Hide();oDCFOfirma.Hide();oDCFOico.Hide();oDCSC_ObchMeno.Hide(); oDCSC_ICO.Hide();
            }
        }
        else
        {
            if (oDCIndPrav.Value != "Fyz.  osoba")
            {
                oDCIndPrav.Value = "Fyz.  osoba";
                CaptionPersonalId.Value="Rodné číslo";
                CaptionSurname.Value="Priezvisko";
                oDCTITUL.Show();oDCFixedText51.Show();oDCFixedText52.Show();
                oDCMENO.Show();oDCFOfirma.Show();oDCFOico.Show();oDCSC_ObchMeno.Show(); oDCSC_ICO.Show();
            }
        }
        // When G_KATASTER is set, the ICO field is filled from kataster_ico, using the taxpayer
        // number and the G_KSPodmienka condition.
        if (Global.Functions.G_KATASTER==true)
            oDCtxtICO.Value = AssessmentUtils.Functions.SelectValueString("kataster_ico","ico","rodcis="+AllTrim(Str(oDCRODCIS.Value))+" and "+Global.Functions.G_KSPodmienka);
        return new __Usual(this);
    }

}
