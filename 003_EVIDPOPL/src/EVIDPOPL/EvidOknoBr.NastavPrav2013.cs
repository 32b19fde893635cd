/*
 * Refreshes the payer detail window for the record number held in oDCRODCIS: it totals the fee,
 * installments, payments and other receivable categories, checks that they reconcile, fills the
 * amount, saldo, person-type, address, cadastre and email controls, then refreshes the documents
 * browser. Totals pass between this method and the NastavPravSplatky, NastavPravNedopl,
 * NastavPravDovPredpis, NastavPravUrok, NastavPravPenale and NastavPravPokuty helpers through a
 * refArgs array of by-reference values, and each helper call starts from the nuhradyo and nReturn
 * left by the one before. Every reconciliation check runs only for record numbers below
 * Val(G_NEZNAMY_0). When a check fails and opakuj is NIL, the method calls AktualizujNastavPrav
 * and returns NIL. When opakuj is given, it shows a warning through OZT and carries on.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOknoBr : VO.DataWindow
{
    /// <summary>
    /// Maps the first Clipper-style argument to opakuj. Whether it is NIL decides if a failed check
    /// shows a warning or stops the method.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "opakuj" })]
    public virtual __Usual NastavPrav2013(params __Usual[] args)
    {
        // No arguments, or a null array, leaves opakuj as NIL.
        __Usual opakuj = (args == null || args.Length < 1) ? __Usual._NIL : args[0];

        __Float dovpredpis;
        __Float nPredpisSplatok = default;
        __Usual sumapopl = new __Array(new __Usual[] { 0, 0, 0 });
        string rodcislo;
        string cError = "";
        string cError1 = "";
        string cError4 = "";
        string cICO = "";
        string cTitul;
        string cPocetObj;
        bool lPravda;
        __Usual nuhradyo = 0;
        __Usual nReturn = 0;
        __Usual nsumapopl = 0;
        __Usual nZostatok = 0;
        __Usual dok_netreba = new __Array(new __Usual[0]);
        __Usual aDovPredpis = new __Array(new __Usual[0]);
        __Usual nulh = 0;
        __Usual nlupc = 0;
        __Usual nDovpredpis = 0;
        __Usual nsum = 0;
        __Usual nUrok = 0;
        __Usual npokuty = 0;
        __Usual nPenale = 0;
        __Usual nsumaown = 0;
        __Usual nZvysokSplatok = 0;
        __Usual nSplatkyUhrad = 0;
        __Array aSplatky;
        __Usual[] refArgs;
        __Usual lVysledok;
        uint ix;

        AssessmentUtils.Functions.MONITOR("############### NastavPrav2013", "EvidOknoBr");

        // The trimmed text form of the record number is concatenated into every SQL condition
        // below.
        rodcislo = Core.AllTrim(RT.Str(((VO.Control)oDCRODCIS).Value));

        aSplatky = new __Array(new __Usual[0]);
        NastavPravSpolocne(rodcislo);

        // Browse view needs only the common settings applied just above.
        if ((__Symbol)CurrentView == FieldSymbols._browseview)
        {
            return __Usual._NIL;
        }

        // In read-only mode with a G_PRISTUP longer than 1, and no GParovaniePreIbaCitanie, only
        // the read-only layout and the documents browser are set.
        if (Global.Functions.G_IbaCitanie && RT.Len((__Usual)Global.Functions.G_PRISTUP) > 1u)
        {
            if (!Global.Functions.GParovaniePreIbaCitanie)
            {
                NastavPravCitaj();
                NastavPravbBrowserPreDoklady2012(rodcislo);
                return __Usual._NIL;
            }
        }

        refArgs = new __Usual[]
        {
            opakuj,
            rodcislo,
            new __Usual(nuhradyo, true),
            new __Usual((__Usual)nPredpisSplatok, true),
            new __Usual(nSplatkyUhrad, true),
            new __Usual(nZvysokSplatok, true),
            new __Usual(nReturn, true),
            new __Usual((__Usual)aSplatky, true)
        };
        NastavPravSplatky(refArgs);
        nuhradyo = refArgs[2];
        nPredpisSplatok = (__Float)refArgs[3];
        nSplatkyUhrad = refArgs[4];
        nZvysokSplatok = refArgs[5];
        nReturn = refArgs[6];
        aSplatky = (__Array)refArgs[7];

        sumapopl = AssessmentUtils.Functions.SumaPoplatok(((VO.Control)oDCRODCIS).Value);
        nsumapopl = ((IIndexer)sumapopl)[0];
        // nuhradyo becomes the running total of everything prescribed: installment-related amount
        // plus the fee total.
        nuhradyo = nuhradyo + nsumapopl;

        nsumaown = RT.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "SumaUhrad", new __Usual[] { rodcislo, "6" });
        // Chooses the source of the overpayment figures. One branch takes nlupc from
        // SumaPoplatokPreplatok and leaves nsum at 0. The other takes the absolute value of
        // element 2 of SumaNedopl and Sumadovpredpis.
        if (Global.Functions.G_PREPL_DO_POPLATKU)
        {
            nlupc = RT.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "SumaPoplatokPreplatok", new __Usual[] { ((VO.Control)oDCRODCIS).Value });
        }
        else
        {
            dok_netreba = AssessmentUtils.Functions.SumaNedopl(((VO.Control)oDCRODCIS).Value, __Usual._NIL, true);
            // A NIL element 2 counts as no overpayment.
            if (__Usual.__InexactNotEquals(((IIndexer)dok_netreba)[2], __Usual._NIL))
            {
                nlupc = RT.Abs(((IIndexer)dok_netreba)[2]);
            }
            else
            {
                nlupc = 0;
            }
            aDovPredpis = AssessmentUtils.Functions.Sumadovpredpis(((VO.Control)oDCRODCIS).Value, __Usual._NIL, true);
            if (__Usual.__InexactNotEquals(((IIndexer)aDovPredpis)[2], __Usual._NIL))
            {
                nsum = RT.Abs(((IIndexer)aDovPredpis)[2]);
            }
            else
            {
                nsum = 0;
            }
        }

        // This version and format add the signed element-2 values instead of subtracting absolute
        // ones. Otherwise, for example, fee 100, payments 30, nlupc 5 and nsum 0 give nZostatok
        // 65.
        if (RT.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODTAH"))
        {
            nZostatok = nsumapopl - nsumaown + ((IIndexer)dok_netreba)[2] + ((IIndexer)aDovPredpis)[2];
        }
        else
        {
            nZostatok = nsumapopl - nsumaown - nlupc - nsum;
        }

        nReturn = nReturn + nZostatok;

        // Both sides are rounded to two decimals through Str(…,14,2) and Val before comparing, so
        // 65.004 and 65.00 count as equal.
        if (__Usual.__InexactNotEquals(RT.Val(RT.Str(nZostatok, 14, 2)), RT.Val(RT.Str(((IIndexer)sumapopl)[1], 14, 2))))
        {
            // Record numbers at or above Val(G_NEZNAMY_0) skip this check entirely.
            if (((VO.Control)oDCRODCIS).Value < RT.Val(Global.Functions.G_NEZNAMY_0))
            {
                if (__Usual.__InexactNotEquals(opakuj, __Usual._NIL))
                {
                    cError = "Suma poplatku:" + Core.AllTrim(RT.Str(((IIndexer)sumapopl)[0], 14, 2));
                    cError = cError + " - suma úhrad poplatku (vrátane preplatku):" + Core.AllTrim(RT.Str(nsumaown + nlupc + nsum, 14, 2));
                    cError = cError + " <> Zvyšok poplatku:" + Core.AllTrim(RT.Str(((IIndexer)sumapopl)[1], 14, 2));
                    cError1 = "Suma poplatku - suma úhrad poplatku - preplatok z nedoplatkov sa nerovná zvyšku poplatku";
                    AssessmentUtils.Functions.OZT(cError1, cError);
                }
                else
                {
                    AktualizujNastavPrav();
                    return __Usual._NIL;
                }
            }
        }

        // Runs only when installments exist and the version and format pair matches. Element [0]
        // of each installment is its amount, and element [1] is passed to SumaPoplatok to get the
        // matching fee.
        if (RT.Len((__Usual)aSplatky) > 0u && (RT.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP") || RT.__StringEquals(Global.Functions.G_VERSION, "Ixtevik")))
        {
            // The loop counter is 1-based, so each access subtracts 1.
            for (ix = 1u; ix <= RT.Len((__Usual)aSplatky); ix++)
            {
                sumapopl = AssessmentUtils.Functions.SumaPoplatok(((VO.Control)oDCRODCIS).Value, ((IIndexer)aSplatky[(int)ix - 1])[1]);
                dovpredpis = (__Float)((IIndexer)sumapopl)[0];
                // Compared as two-decimal strings, which sidesteps floating-point noise.
                if (RT.Str(dovpredpis, 14, 2) != RT.Str(((IIndexer)aSplatky[(int)ix - 1])[0], 14, 2))
                {
                    if (((VO.Control)oDCRODCIS).Value < RT.Val(Global.Functions.G_NEZNAMY_0))
                    {
                        if (__Usual.__InexactNotEquals(opakuj, __Usual._NIL))
                        {
                            AssessmentUtils.Functions.OZT(
                                "Splátky:" + Core.AllTrim(RT.Str(((IIndexer)aSplatky[(int)ix - 1])[0], 14, 2)) + " <> Predpis:" + Core.AllTrim(RT.Str(dovpredpis, 14, 2)),
                                "Suma splátok sa nerovná sume predpisu");
                        }
                        else
                        {
                            AktualizujNastavPrav();
                            return __Usual._NIL;
                        }
                    }
                }
            }
        }

        if (RT.__StringEquals(Global.Functions.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVY"))
        {
            // Applies only when the fee is nonzero and equals the installment prescription. In
            // that case the fee remainder must also equal the installment remainder.
            if (__Usual.__InexactNotEquals(nsumapopl, (__Usual)0) && RT.__StringEquals(RT.Str(nsumapopl, 14, 2), RT.Str(nPredpisSplatok, 14, 2)) && RT.Str(nZostatok, 14, 2) != RT.Str(nZvysokSplatok, 14, 2))
            {
                if (((VO.Control)oDCRODCIS).Value < RT.Val(Global.Functions.G_NEZNAMY_0))
                {
                    if (__Usual.__InexactNotEquals(opakuj, __Usual._NIL))
                    {
                        AssessmentUtils.Functions.OZT(
                            "VS:" + rodcislo + " zvyšok splátok:" + Core.AllTrim(RT.Str(nZvysokSplatok, 14, 2)) + " <> Zvyšok predpisu:" + Core.AllTrim(RT.Str(nZostatok, 14, 2)),
                            "Suma zvyšku splátok sa nerovná sume zvyšku predpisu");
                    }
                    else
                    {
                        AktualizujNastavPrav();
                        return __Usual._NIL;
                    }
                }
            }
        }

        // lPravda goes false if any of the five helpers below returns false. The method still
        // calls every helper so that cError4 can gather each one's message.
        lPravda = true;

        // Each helper gets its own amount slot plus the shared nuhradyo, nReturn and cError4. The
        // call order matters because each one reads the values the previous call wrote back.
        refArgs = new __Usual[] { opakuj, new __Usual(nulh, true), new __Usual(nuhradyo, true), new __Usual(nReturn, true), new __Usual((__Usual)cError4, true) };
        lVysledok = NastavPravNedopl(refArgs);
        nulh = refArgs[1];
        nuhradyo = refArgs[2];
        nReturn = refArgs[3];
        cError4 = (string)refArgs[4];
        if (!(bool)lVysledok)
        {
            lPravda = false;
        }

        refArgs = new __Usual[] { opakuj, new __Usual(nDovpredpis, true), new __Usual(nuhradyo, true), new __Usual(nReturn, true), new __Usual((__Usual)cError4, true) };
        lVysledok = NastavPravDovPredpis(refArgs);
        nDovpredpis = refArgs[1];
        nuhradyo = refArgs[2];
        nReturn = refArgs[3];
        cError4 = (string)refArgs[4];
        if (!(bool)lVysledok)
        {
            lPravda = false;
        }

        refArgs = new __Usual[] { opakuj, new __Usual(nUrok, true), new __Usual(nuhradyo, true), new __Usual(nReturn, true), new __Usual((__Usual)cError4, true) };
        lVysledok = NastavPravUrok(refArgs);
        nUrok = refArgs[1];
        nuhradyo = refArgs[2];
        nReturn = refArgs[3];
        cError4 = (string)refArgs[4];
        if (!(bool)lVysledok)
        {
            lPravda = false;
        }

        refArgs = new __Usual[] { opakuj, new __Usual(nPenale, true), new __Usual(nuhradyo, true), new __Usual(nReturn, true), new __Usual((__Usual)cError4, true) };
        lVysledok = NastavPravPenale(refArgs);
        nPenale = refArgs[1];
        nuhradyo = refArgs[2];
        nReturn = refArgs[3];
        cError4 = (string)refArgs[4];
        if (!(bool)lVysledok)
        {
            lPravda = false;
        }

        refArgs = new __Usual[] { opakuj, new __Usual(npokuty, true), new __Usual(nuhradyo, true), new __Usual(nReturn, true), new __Usual((__Usual)cError4, true) };
        lVysledok = NastavPravPokuty(refArgs);
        npokuty = refArgs[1];
        nuhradyo = refArgs[2];
        nReturn = refArgs[3];
        cError4 = (string)refArgs[4];
        if (!(bool)lVysledok)
        {
            lPravda = false;
        }

        // One combined warning built from cError4, rather than one warning per helper.
        if (!lPravda)
        {
            if (__Usual.__InexactNotEquals(opakuj, __Usual._NIL))
            {
                AssessmentUtils.Functions.OZT("Upozornenie", cError4);
            }
            else
            {
                AktualizujNastavPrav();
                return __Usual._NIL;
            }
        }

        nsumaown = RT.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "SumaUhrad", new __Usual[] { rodcislo });

        nsumaown = RT.Val(RT.Str(nsumaown, 15, 2));
        cError = Core.AllTrim(RT.Str(nuhradyo - nsumaown, 14, 2));
        cError1 = Core.AllTrim(RT.Str(nReturn, 14, 2));

        // Str uses a decimal comma, and a tiny negative difference such as -0.001 prints as
        // "-0,00". Normalising it keeps the string comparison below from failing on zero.
        if (RT.__StringEquals(cError, "-0,00"))
        {
            cError = "0,00";
        }

        if (RT.__StringEquals(cError1, "-0,00"))
        {
            cError1 = "0,00";
        }

        // Final check: total prescribed minus total paid must equal the sum of remainders
        // collected in nReturn.
        if (cError != cError1)
        {
            if (((VO.Control)oDCRODCIS).Value < RT.Val(Global.Functions.G_NEZNAMY_0))
            {
                if (__Usual.__InexactNotEquals(opakuj, __Usual._NIL))
                {
                    AssessmentUtils.Functions.OZT(
                        "Suma predpisu - suma úhrad:" + cError + " <> Súčet zvyškov:" + cError1,
                        "Suma predpisu - suma úhrad sa nerovná sume zvyškov");
                }
                else
                {
                    AktualizujNastavPrav();
                    return __Usual._NIL;
                }
            }
        }

        ((VO.Control)LabelTax).Value = Global.Functions.G_FORMAT[0] + (__Usual)" :";
        ((VO.Control)oDCsingle_dan).Value = nsumapopl;
        ((VO.Control)oDCsingle_danzvysok).Value = nZostatok;
        // The fee total and its remainder are passed as a pair of controls.
        NastavPravFarby(new __Usual((object)oDCsingle_dan), new __Usual((object)oDCsingle_danzvysok));

        // The payments label and value are shown only when something has been paid.
        if (__Usual.__InexactNotEquals(nsumaown, (__Usual)0))
        {
            ((VO.Control)LabelPayments).Value = "Uhradené:";
            ((VO.Control)oDCsingle_uhrady).Value = nsumaown;
            ((VO.Control)oDCsingle_uhrady).Show();
            ((VO.Control)LabelPayments).Show();
        }
        else
        {
            ((VO.Control)LabelPayments).Hide();
            ((VO.Control)oDCsingle_uhrady).Hide();
        }

        ((VO.Control)oDCtd_saldo).Value = "SALDO:";
        ((VO.Control)oDCsingle_predpis).Value = nsumapopl + nulh + nDovpredpis + npokuty + nPenale + nUrok;
        ((VO.Control)oDCsingle_saldo).Value = nsumapopl + nulh + nDovpredpis + npokuty + nPenale + nUrok - nsumaown;
        // The prescription adds the fee and the five helper amounts, and the saldo subtracts
        // payments. For example, 100+10+0+5+0+2 gives 117, and with 30 paid the saldo is 87.
        NastavPravFarby(new __Usual((object)oDCsingle_predpis), new __Usual((object)oDCsingle_saldo));

        ((VO.Control)oDCesingle_saldo).Hide();
        ((VO.Control)oDCesingle_predpis).Hide();
        ((VO.Control)oDCesingle_uhrady).Hide();

        // The object count comes back as text and is converted with Val before NastavSkratka gets
        // it, along with the upper-cased first G_PRISTUP entry.
        cPocetObj = (string)AssessmentUtils.Functions.PocetObjPreRodcis(rodcislo, Global.Functions.G_FORMAT[0]);
        NastavSkratka(RT.Val(cPocetObj), Core.Upper((string)Global.Functions.G_PRISTUP[0]), true);

        ((VO.TextControl)EditMiscAmount).CurrentText = Core.AllTrim(RT.Str(AssessmentUtils.Functions.SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + rodcislo + " and " + Global.Functions.G_KSPodmienka)));

        if ((bool)((VO.Control)oDCPrav).Value) // Právnická osoba
        {
            // Captions and visibility change only when the indicator differs, so repeated
            // refreshes of the same record do not redo the layout.
            if (__Usual.__InexactNotEquals(((VO.Control)oDCIndPrav).Value, "Právn. osoba"))
            {
                ((VO.Control)oDCIndPrav).Value = "Právn. osoba";
                ((VO.Control)CaptionPersonalId).Value = "I  Č  O";
                ((VO.Control)CaptionSurname).Value = "Názov";
                ((VO.Control)oDCTITUL).Hide();
                ((VO.Control)oDCFixedText51).Hide();
                ((VO.Control)oDCFixedText52).Hide();
                ((VO.Control)oDCMENO).Hide();
                ((VO.Control)oDCFOfirma).Hide();
                ((VO.Control)oDCFOico).Hide();
                ((VO.Control)oDCSC_ObchMeno).Hide();
                ((VO.Control)oDCSC_ICO).Hide();
            }
        }
        else
        {
            // Mirror of the legal-entity branch: restores the personal-name fields and the
            // personal ID caption.
            if (__Usual.__InexactNotEquals(((VO.Control)oDCIndPrav).Value, "Fyz. osoba"))
            {
                ((VO.Control)oDCIndPrav).Value = "Fyz. osoba";
                ((VO.Control)CaptionPersonalId).Value = "Rodné číslo";
                ((VO.Control)CaptionSurname).Value = "Priezvisko";
                ((VO.Control)oDCTITUL).Show();
                ((VO.Control)oDCFixedText51).Show();
                ((VO.Control)oDCFixedText52).Show();
                ((VO.Control)oDCMENO).Show();
                ((VO.Control)oDCFOfirma).Show();
                ((VO.Control)oDCFOico).Show();
                ((VO.Control)oDCSC_ObchMeno).Show();
                ((VO.Control)oDCSC_ICO).Show();
            }
        }

        // The address is built in SQL as name, street, postcode and town in one string.
        if (Global.Functions.G_FAKT_ADRESA)
        {
            ((VO.Control)oDCfaktadresa).Value = AssessmentUtils.Functions.SelectValueString("fakt_adresa", "rtrim(meno)+','+rtrim(ulica)+','+psc+' '+mesto as FAKADRESA", "rodcis=" + rodcislo + " and " + Global.Functions.G_KSPodmienka);
        }

        // An empty ICO clears the text rather than leaving the prefix alone on screen.
        if (Global.Functions.G_KATASTER)
        {
            cTitul = "IČO vlastníka v katastri : ";
            cICO = (string)AssessmentUtils.Functions.SelectValueString("kataster_ico", "ico", "rodcis=" + rodcislo + " and " + Global.Functions.G_KSPodmienka);
            if (RT.Empty(cICO))
            {
                ((VO.Control)oDCtxtICO).Value = "";
            }
            else
            {
                ((VO.Control)oDCtxtICO).Value = cTitul + cICO;
            }
        }

        // email
        ((VO.Control)oDCtextEmail).Value = AssessmentUtils.Functions.SelectValueString("email", "email", "tmst=(select tmst from evidpopl where rodcis = " + rodcislo + ")");
        // Copies the displayed email into the global GEmail, trimmed.
        Global.Functions.GEmail = Core.AllTrim((string)((VO.Control)oDCtextEmail).Value);

        // The documents browser is refreshed last, after all the totals and controls are set.
        NastavPravbBrowserPreDoklady2013(rodcislo);

        // Returns the window itself on a full refresh. Every early exit above returns NIL instead.
        return new __Usual((object)this);
    }
}
