#pragma warning disable 1591

using XSharp;
using XSharp.Internal;
using CoreFunctions = XSharp.Core.Functions;
using RtFunctions = XSharp.RT.Functions;

public partial class Prechbydlisko : VO.DataWindow
{
    protected VO.SingleLineEdit		SurnameEdit;
    protected VO.SingleLineEdit		oDCsz_meno;
    protected VO.SingleLineEdit		oDCsz_titul;
    protected VO.SingleLineEdit		oDCpostav_k_PO;
    protected VO.ComboBox		oDCulicap;
    protected VO.SingleLineEdit		oDCcisulp;
    protected VO.SingleLineEdit		MunicipalityEdit;
    protected VO.SingleLineEdit		PostalCodeEdit;
    protected VO.SingleLineEdit		PostOfficeNameEdit;
    protected VO.SingleLineEdit		oDCStatp;
    protected VO.SingleLineEdit		oDCTelefp;
    protected VO.SingleLineEdit		oDCFaxp;
    protected VO.FixedText			oDCtheFixedText11;
    protected VO.FixedText			oDCtheFixedText12;
    protected VO.FixedText			oDCtheFixedText13;
    protected VO.FixedText			oDCtheFixedText14;
    protected VO.FixedText			oDCtheFixedText15;
    protected VO.FixedText			oDCtheFixedText20;
    protected VO.FixedText			oDCFixedText21;
    protected VO.FixedText			oDCFixedText22;
    protected VO.FixedText			oDCtheFixedText21;

    /// <exclude />
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual FDestroy(params __Usual[] args)
    {
        oDCcisulp.Destroy();
        return this;
    }

    /// <exclude />
    [ClipperCallingConvention(new string[] { "par" })]
    public virtual __Usual FPrevalWinEdit(params __Usual[] args)
    {
        __Usual param = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        uint a_pos;
        string aa = "";

        if (__Usual.__InexactEquals(param, __Usual._NIL))
        {
            SurnameEdit.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)SurnameEdit.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)SurnameEdit.CurrentText), 2);
            oDCsz_meno.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCsz_meno.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCsz_meno.CurrentText), 2);
            oDCulicap.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCulicap.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCulicap.CurrentText), 2);
            PostOfficeNameEdit.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)PostOfficeNameEdit.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)PostOfficeNameEdit.CurrentText), 2);
            oDCStatp.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCStatp.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCStatp.CurrentText), 2);
        }
        else if (__Usual.__InexactEquals(param, "ulicap"))
        {
            aa = CoreFunctions.AllTrim((string)oDCulicap.CurrentText);
            a_pos = RtFunctions.AScan(Global.Functions.A_CISULIC, aa);

            if (a_pos != 0)
            {
                PostalCodeEdit.Value = RtFunctions.Val(RtFunctions.StrTran(Global.Functions.A_PSC[(int)a_pos - 1], " ", ""));
                PostOfficeNameEdit.Value = ((__Array)Global.Functions.A_CISULIC1[(int)a_pos - 1])[1];
                if (a_pos > 1 && a_pos < RtFunctions.Len(Global.Functions.A_CISULIC))
                {
                    if (__Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)a_pos], aa) || __Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)a_pos - 2], aa))
                    {
                        UTILDZN.Functions.OZT(aa, "Priradenie jednoznačného PSČ resp. čísla pošty nie je možné , chybné údaje je nutné opraviť manuálne");
                    }
                }
            }
        }
        return this;
    }

    /// <exclude />
    [ClipperCallingConvention(new string[] { "prav" })]
    public virtual __Usual HideShowPolia(params __Usual[] args)
    {
        __Usual prav = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        if (__Usual.__InexactEquals(prav, false))
        {
            SurnameEdit.Hide();
            oDCsz_meno.Hide();
            oDCsz_titul.Hide();
            oDCtheFixedText20.Hide();
            oDCtheFixedText21.Hide();
            oDCFixedText21.Hide();
            oDCFixedText22.Hide();
            oDCpostav_k_PO.Hide();
        }
        else
        {
            SurnameEdit.Show();
            oDCsz_meno.Show();
            oDCsz_titul.Show();
            oDCtheFixedText20.Show();
            oDCtheFixedText21.Show();
            oDCFixedText21.Show();
            oDCFixedText22.Show();
            oDCpostav_k_PO.Show();
        }
        return this;
    }

    /// <exclude />
    [ClipperCallingConvention(new string[] { "PARAM1", "dbselect", "phodnota" })]
    public virtual __Usual NaplnPrechbydlisko(params __Usual[] args)
    {
        int count = args != null ? args.Length : 0;
        __Usual param = count >= 1 ? args[0] : __Usual._NIL;
        __Usual dbselect = count >= 2 ? args[1] : __Usual._NIL;
        __Usual phodnota = count >= 3 ? args[2] : __Usual._NIL;

        if (__Usual.__InexactEquals(param, "prav"))
        {
            oDCsz_meno.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._meno));
            oDCsz_titul.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._titul));
            SurnameEdit.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._priezv));
            oDCpostav_k_PO.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._postav_k_po));
        }
        else if (__Usual.__InexactEquals(param, "fyz"))
        {
            oDCsz_meno.Value = "";
            oDCsz_titul.Value = "";
        }
        else if (__Usual.__InexactEquals(param, "ulicap"))
        {
            oDCulicap.Value = phodnota;
        }
        else if (__Usual.__InexactEquals(param, "pscp"))
        {
            PostalCodeEdit.Value = phodnota;
        }
        else if (__Usual.__InexactEquals(param, "obecp"))
        {
            MunicipalityEdit.Value = phodnota;
        }
        else if (__Usual.__InexactEquals(param, "nazovp"))
        {
            PostOfficeNameEdit.Value = phodnota;
        }
        else if (__Usual.__InexactEquals(param, "cisulp"))
        {
            oDCcisulp.Value = phodnota;
        }
        else if (__Usual.__InexactEquals(param, "poliap"))
        {
            MunicipalityEdit.Value = RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._obecp);
            PostalCodeEdit.Value = RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._pscp);
            PostOfficeNameEdit.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._nazovp));
            oDCStatp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._statp));
            oDCTelefp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._telefp));
            oDCFaxp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._faxp));
        }
        else if (__Usual.__InexactEquals(param, "nasielzobraz"))
        {
            SurnameEdit.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._priezv));
            oDCulicap.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._ulicap));
            MunicipalityEdit.Value = RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._obecp);
            PostalCodeEdit.Value = RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._pscp);
            PostOfficeNameEdit.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._nazovp));
            oDCStatp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._statp));
            oDCTelefp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._telefp));
            oDCFaxp.Value = CoreFunctions.AllTrim((string)RtFunctions.Send(dbselect, "FIELDGET", FormSymbols._faxp));
        }
        return this;
    }

    /// <exclude />
    [ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] args)
    {
        uint a_pos;
        string aa = "";

        base.PreValidate();

        if (CoreFunctions.Lower(Global.Functions.pFokusMenoDBFPrem) == "ulicap" || CoreFunctions.Lower(Global.Functions.pFokusMenoDBFPrem) == "cisulp")
        {
            oDCulicap.CurrentText = CoreFunctions.Upper(RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCulicap.CurrentText), 1, 1)) + RtFunctions.SubStr(CoreFunctions.AllTrim((string)oDCulicap.CurrentText), 2);

            aa = CoreFunctions.AllTrim((string)oDCulicap.CurrentText);
            a_pos = RtFunctions.AScan(Global.Functions.A_CISULIC, aa);

            if (a_pos != 0)
            {
                PostalCodeEdit.Value = RtFunctions.Val(RtFunctions.StrTran(Global.Functions.A_PSC[(int)a_pos - 1], " ", ""));
                PostOfficeNameEdit.Value = ((__Array)Global.Functions.A_CISULIC1[(int)a_pos - 1])[1];
                if (a_pos > 1 && a_pos < RtFunctions.Len(Global.Functions.A_CISULIC))
                {
                    if (__Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)a_pos], aa) || __Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)a_pos - 2], aa))
                    {
                        UTILDZN.Functions.OZT(aa, "Priradenie jednoznačného PSČ resp. čísla pošty nie je možné , chybné údaje je nutné opraviť manuálne");
                    }
                }
            }
        }

        return __Usual._NIL;
    }

    /// <exclude />
    [ClipperCallingConvention(new string[] { "pole" })]
    public virtual __Usual VratHodnotuPola(params __Usual[] args)
    {
        __Usual pole = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        pole = CoreFunctions.Lower((string)pole);
        if (__Usual.__InexactEquals(pole, "priezv"))
            return __Usual.__InexactEquals(SurnameEdit.Value, __Usual._NIL) ? (__Usual)"" : SurnameEdit.Value;
        if (__Usual.__InexactEquals(pole, "sz_meno"))
            return __Usual.__InexactEquals(oDCsz_meno.Value, __Usual._NIL) ? (__Usual)"" : oDCsz_meno.Value;
        if (__Usual.__InexactEquals(pole, "sz_titul"))
            return __Usual.__InexactEquals(oDCsz_titul.Value, __Usual._NIL) ? (__Usual)"" : oDCsz_titul.Value;
        if (__Usual.__InexactEquals(pole, "ulicap"))
            return __Usual.__InexactEquals(oDCulicap.Value, __Usual._NIL) ? (__Usual)"" : oDCulicap.Value;
        if (__Usual.__InexactEquals(pole, "cisulp"))
            return __Usual.__InexactEquals(oDCcisulp.Value, __Usual._NIL) ? (__Usual)"" : oDCcisulp.Value;
        if (__Usual.__InexactEquals(pole, "obecp"))
            return __Usual.__InexactEquals(MunicipalityEdit.Value, __Usual._NIL) ? (__Usual)"" : MunicipalityEdit.Value;
        if (__Usual.__InexactEquals(pole, "pscp"))
            return __Usual.__InexactEquals(PostalCodeEdit.Value, __Usual._NIL) ? (__Usual)"" : PostalCodeEdit.Value;
        if (__Usual.__InexactEquals(pole, "nazovp"))
            return __Usual.__InexactEquals(PostOfficeNameEdit.Value, __Usual._NIL) ? (__Usual)"" : PostOfficeNameEdit.Value;
        if (__Usual.__InexactEquals(pole, "statp"))
            return __Usual.__InexactEquals(oDCStatp.Value, __Usual._NIL) ? (__Usual)"" : oDCStatp.Value;
        if (__Usual.__InexactEquals(pole, "telefp"))
            return __Usual.__InexactEquals(oDCTelefp.Value, __Usual._NIL) ? (__Usual)"" : oDCTelefp.Value;
        if (__Usual.__InexactEquals(pole, "faxp"))
            return __Usual.__InexactEquals(oDCFaxp.Value, __Usual._NIL) ? (__Usual)"" : oDCFaxp.Value;
        if (__Usual.__InexactEquals(pole, "postav_k_po"))
            return __Usual.__InexactEquals(oDCpostav_k_PO.Value, __Usual._NIL) ? (__Usual)"" : oDCpostav_k_PO.Value;

        UTILDZN.Functions.OZT("CHYBA", "Zadaný nesprávny parameter");
        return "";
    }

    public virtual __Usual cisulp
    {
        get { return FIELDGET(FormSymbols._cisulp); }
        set { FIELDPUT(FormSymbols._cisulp, value); }
    }

    public virtual __Usual Faxp
    {
        get { return FIELDGET(FormSymbols._faxp); }
        set { FIELDPUT(FormSymbols._faxp, value); }
    }

    public virtual __Usual PostOfficeName
    {
        get { return FIELDGET(FormSymbols._nazovp); }
        set { FIELDPUT(FormSymbols._nazovp, value); }
    }

    public virtual __Usual Municipality
    {
        get { return FIELDGET(FormSymbols._obecp); }
        set { FIELDPUT(FormSymbols._obecp, value); }
    }

    public virtual __Usual postav_k_PO
    {
        get { return FIELDGET(FormSymbols._postav_k_po); }
        set { FIELDPUT(FormSymbols._postav_k_po, value); }
    }

    public virtual __Usual Surname
    {
        get { return FIELDGET(FormSymbols._priezv); }
        set { FIELDPUT(FormSymbols._priezv, value); }
    }

    public virtual __Usual PostalCode
    {
        get { return FIELDGET(FormSymbols._pscp); }
        set { FIELDPUT(FormSymbols._pscp, value); }
    }

    public virtual __Usual Statp
    {
        get { return FIELDGET(FormSymbols._statp); }
        set { FIELDPUT(FormSymbols._statp, value); }
    }

    public virtual __Usual sz_meno
    {
        get { return FIELDGET(FormSymbols._sz_meno); }
        set { FIELDPUT(FormSymbols._sz_meno, value); }
    }

    public virtual __Usual sz_titul
    {
        get { return FIELDGET(FormSymbols._sz_titul); }
        set { FIELDPUT(FormSymbols._sz_titul, value); }
    }

    public virtual __Usual Telefp
    {
        get { return FIELDGET(FormSymbols._telefp); }
        set { FIELDPUT(FormSymbols._telefp, value); }
    }

    public virtual __Usual ulicap
    {
        get { return FIELDGET(FormSymbols._ulicap); }
        set { FIELDPUT(FormSymbols._ulicap, value); }
    }
}

#pragma warning restore 1591
