/// <summary>
/// The EvidOknoBr WorkSpace Window Class.
/// </summary>
partial class EvidOknoBr : global::VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "opakuj" })]
    public virtual XSharp.__Usual NastavPravDzN2013([global::System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] x)
    {
        XSharp.__Usual repeat = (x == null || x.Length < 1) ? XSharp.__Usual._NIL : x[0];
        bool isRepeat = XSharp.__Usual.__InexactNotEquals(repeat, XSharp.__Usual._NIL);
        string ownerIco = "";
        XSharp.__Float remainderSum = (XSharp.__Float)0;
        XSharp.__Float assessmentSum = (XSharp.__Float)0;
        XSharp.__Float tax = (XSharp.__Float)0;
        XSharp.__Float taxRemainder = (XSharp.__Float)0;
        XSharp.__Float interest = (XSharp.__Float)0;
        XSharp.__Float arrears = (XSharp.__Float)0;
        XSharp.__Float additionalAssessment = (XSharp.__Float)0;
        XSharp.__Float fines = (XSharp.__Float)0;
        XSharp.__Float penalties = (XSharp.__Float)0;
        XSharp.__Float paymentsSum = (XSharp.__Float)0;
        string message = "";

        AssessmentUtils.Functions.MONITOR("**************NastavPravDzN2013(opakuj)", isRepeat ? XSharp.Core.Functions.LTOC((bool)repeat) : "");

        string personalId = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCRODCIS.Value));
        this.NastavPravSpolocne(personalId);
        if ((XSharp.__Symbol)this.CurrentView == FieldSymbols._browseview)
        {
            return XSharp.__Usual._NIL;
        }

        bool allOk = true;

        XSharp.__Usual[] args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(tax, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(taxRemainder, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        XSharp.__Usual result = this.NastavSplatkyDzn2013(args);
        tax = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        taxRemainder = (XSharp.__Float)args[3];
        remainderSum = (XSharp.__Float)args[4];
        message = (string)args[5];
        if (!result)
        {
            allOk = false;
        }

        args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(interest, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        result = this.NastavPravUrok(args);
        interest = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        remainderSum = (XSharp.__Float)args[3];
        message = (string)args[4];
        if (!result)
        {
            allOk = false;
        }

        args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(arrears, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        result = this.NastavPravNedopl(args);
        arrears = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        remainderSum = (XSharp.__Float)args[3];
        message = (string)args[4];
        if (!result)
        {
            allOk = false;
        }

        args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(additionalAssessment, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        result = this.NastavPravDovPredpis(args);
        additionalAssessment = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        remainderSum = (XSharp.__Float)args[3];
        message = (string)args[4];
        if (!result)
        {
            allOk = false;
        }

        args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(penalties, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        result = this.NastavPravPenale(args);
        penalties = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        remainderSum = (XSharp.__Float)args[3];
        message = (string)args[4];
        if (!result)
        {
            allOk = false;
        }

        args = new XSharp.__Usual[] { repeat, new XSharp.__Usual(fines, true), new XSharp.__Usual(assessmentSum, true), new XSharp.__Usual(remainderSum, true), new XSharp.__Usual(message, true) };
        result = this.NastavPravPokuty(args);
        fines = (XSharp.__Float)args[1];
        assessmentSum = (XSharp.__Float)args[2];
        remainderSum = (XSharp.__Float)args[3];
        message = (string)args[4];
        if (!result)
        {
            allOk = false;
        }

        if (!allOk)
        {
            if (isRepeat)
            {
                AssessmentUtils.Functions.OZT("Upozornenie", message);
            }
            else
            {
                this.AktualizujNastavPrav2013();
                return XSharp.__Usual._NIL;
            }
        }

        paymentsSum = (XSharp.__Float)XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)Global.Functions.oShellOkno), "SumaUhrad", new XSharp.__Usual[] { personalId });
        paymentsSum = (XSharp.__Float)XSharp.RT.Functions.Val(XSharp.RT.Functions.Str(paymentsSum, 15, 2));
        string balanceText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(assessmentSum - paymentsSum, 14, 2));
        string remainderText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(remainderSum, 14, 2));
        if (XSharp.RT.Functions.__StringEquals(balanceText, "-0,00"))
        {
            balanceText = "0,00";
        }
        if (XSharp.RT.Functions.__StringEquals(remainderText, "-0,00"))
        {
            remainderText = "0,00";
        }
        if (balanceText != remainderText && this.oDCRODCIS.Value < XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_0))
        {
            if (isRepeat)
            {
                AssessmentUtils.Functions.OZT("Upozornenie", "Suma predpisu " + XSharp.RT.Functions.Str(assessmentSum, 14, 2) + " - suma úhrad " + XSharp.RT.Functions.Str(paymentsSum, 14, 2) + " = "
                    + balanceText + "\r\nSúčet zvyškov:" + remainderText + "\r\n\r\nSuma predpisu - suma úhrad sa nerovná sume zvyškov");
            }
            else
            {
                this.AktualizujNastavPrav2013();
                return XSharp.__Usual._NIL;
            }
        }

        this.LabelTax.Value = "D A Ň:";
        this.oDCsingle_dan.Value = tax;
        this.oDCsingle_danzvysok.Value = taxRemainder;
        this.NastavPravFarby(new XSharp.__Usual((object)this.oDCsingle_dan), new XSharp.__Usual((object)this.oDCsingle_danzvysok));
        if (paymentsSum != (XSharp.__Float)0)
        {
            this.LabelPayments.Value = "Uhradené:";
            this.oDCsingle_uhrady.Value = paymentsSum;
            this.oDCsingle_uhrady.Show();
            this.LabelPayments.Show();
        }
        else
        {
            this.LabelPayments.Hide();
            this.oDCsingle_uhrady.Hide();
        }
        this.oDCtd_saldo.Value = "SALDO:";
        this.oDCsingle_predpis.Value = tax + arrears + additionalAssessment + fines + penalties + interest;
        this.oDCsingle_saldo.Value = tax + arrears + additionalAssessment + fines + penalties + interest - paymentsSum;
        this.NastavPravFarby(new XSharp.__Usual((object)this.oDCsingle_predpis), new XSharp.__Usual((object)this.oDCsingle_saldo));
        this.oDCesingle_saldo.Hide();
        this.oDCesingle_predpis.Hide();
        this.oDCesingle_uhrady.Hide();

        this.EditPosition.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "POZEMKY");
        this.oDCSTA.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "STAVBY");
        this.BytEdit.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "BYT");
        this.oDCPES.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "sub_PES");
        this.oDCAUP.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "sub_AUTPRED");
        this.oDCAUN.CurrentText = AssessmentUtils.Functions.PocetObjPreRodcis(personalId, "sub_AUTNEVYH");
        XSharp.__Usual miscAmount = AssessmentUtils.Functions.SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + personalId + " and " + Global.Functions.G_KSPodmienka);
        this.EditMiscAmount.CurrentText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(miscAmount));

        if (this.oDCPrav.Value)
        {
            if (XSharp.__Usual.__InexactNotEquals(this.oDCIndPrav.Value, "Právn. osoba"))
            {
                this.oDCIndPrav.Value = "Právn. osoba";
                this.CaptionPersonalId.Value = "I  Č  O";
                this.CaptionSurname.Value = "Názov";
                this.oDCTITUL.Hide();
                this.oDCFixedText51.Hide();
                this.oDCFixedText52.Hide();
                this.oDCMENO.Hide();
                this.oDCFOfirma.Hide();
                this.oDCFOico.Hide();
                this.oDCSC_ObchMeno.Hide();
                this.oDCSC_ICO.Hide();
            }
        }
        else
        {
            if (XSharp.__Usual.__InexactNotEquals(this.oDCIndPrav.Value, "Fyz. osoba"))
            {
                this.oDCIndPrav.Value = "Fyz. osoba";
                this.CaptionPersonalId.Value = "Rodné číslo";
                this.CaptionSurname.Value = "Priezvisko";
                this.oDCTITUL.Show();
                this.oDCFixedText51.Show();
                this.oDCFixedText52.Show();
                this.oDCMENO.Show();
                this.oDCFOfirma.Show();
                this.oDCFOico.Show();
                this.oDCSC_ObchMeno.Show();
                this.oDCSC_ICO.Show();
            }
        }

        if (Global.Functions.G_FAKT_ADRESA)
        {
            this.oDCfaktadresa.Value = AssessmentUtils.Functions.SelectValueString("fakt_adresa", "rtrim(meno)+','+rtrim(ulica)+','+psc+' '+mesto as FAKADRESA", "rodcis=" + personalId + " and " + Global.Functions.G_KSPodmienka);
        }
        if (Global.Functions.G_KATASTER)
        {
            XSharp.__Float ownerIcoNumber = (XSharp.__Float)AssessmentUtils.Functions.SelectValueNumeric("kataster_ico", "ico", "rodcis=" + personalId + " and " + Global.Functions.G_KSPodmienka);
            ownerIco = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ownerIcoNumber));
            if (XSharp.RT.Functions.Empty(ownerIco))
            {
                this.oDCtxtICO.Value = "";
            }
            else
            {
                this.oDCtxtICO.Value = "IČO vlastníka v katastri : " + ownerIco;
            }
        }
        this.oDCtextEmail.Value = AssessmentUtils.Functions.SelectValueString("email", "email", "tmst=(select tmst from evidpopl where rodcis = " + personalId + ")");
        Global.Functions.GEmail = XSharp.Core.Functions.AllTrim((string)this.oDCtextEmail.Value);
        this.NastavPravbBrowserPreDoklady2013(personalId);
        AssessmentUtils.Functions.MONITOR("############# koniec NastavPravDzN2013(opakuj)");
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pdan", "pzvysok" })]
    public virtual XSharp.__Usual NastavPravFarby([global::System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] x)
    {
        int count = x == null ? 0 : x.Length;
        XSharp.__Usual first = count < 1 ? XSharp.__Usual._NIL : x[0];
        XSharp.__Usual second = count < 2 ? XSharp.__Usual._NIL : x[1];
        global::VO.Brush defaultBrush = new global::VO.Brush(new XSharp.__Usual((object)new global::VO.Color(228, 228, 228)));
        global::VO.Brush brush;
        if (!Global.Functions.GFarby)
        {
            return XSharp.__Usual._NIL;
        }
        object firstControl = XSharp.__Usual.ToObject(first);
        object secondControl = XSharp.__Usual.ToObject(second);
        if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(firstControl, "value"), (XSharp.__Usual)0) && XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(secondControl, "value"), (XSharp.__Usual)0))
        {
            brush = defaultBrush;
        }
        else if (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(firstControl, "value"), (XSharp.__Usual)0) && XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(secondControl, "value"), (XSharp.__Usual)0))
        {
            brush = Global.Functions.oGREEN_BACK;
        }
        else if (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(firstControl, "value"), (XSharp.__Usual)0) && XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(firstControl, "value"), XSharp.RT.Functions.IVarGet(secondControl, "value")))
        {
            brush = Global.Functions.oRED_BACK;
        }
        else if (XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(firstControl, "value"), XSharp.RT.Functions.IVarGet(secondControl, "value")))
        {
            brush = Global.Functions.oBLUE_BACK;
        }
        else
        {
            AssessmentUtils.Functions.OZT("Chyba NastavPravFarby", "otherwise");
            AssessmentUtils.Functions.OZT(XSharp.RT.Functions.IVarGet(firstControl, "value"), XSharp.RT.Functions.IVarGet(secondControl, "VALUE"));
            brush = defaultBrush;
        }
        XSharp.RT.Functions.IVarPut(firstControl, "BackGround", new XSharp.__Usual((object)brush));
        XSharp.RT.Functions.IVarPut(secondControl, "BackGround", new XSharp.__Usual((object)brush));
        return new XSharp.__Usual((object)this);
    }
}
