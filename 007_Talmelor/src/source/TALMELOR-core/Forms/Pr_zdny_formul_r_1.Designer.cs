using VO;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class Sub_Form3 : DataWindow
{
  [ClipperCallingConvention(new string[] { "pointer" })]
  public virtual __Usual EnableTalmelor(params __Usual[] x)
  {
    oDCT_POPIS.ReadOnly = false;
    oDCT_VZOR.ReadOnly = false;
    oDCT_HRM.ReadOnly = false;
    oDCT_RIAD.ReadOnly = false;
    oDCT_FORMAT.ReadOnly = false;
    oDCT_TMPSUB.ReadOnly = false;
    oDCT_PROGRAM.ReadOnly = false;
    oDCt_doklad.Enable();
    oDCT_KS.ReadOnly = false;
    oDCt_kod.ReadOnly = false;
    oDCdruhdokl.ReadOnly = false;
    oDCDruhPredpisu.ReadOnly = false;
    oDCt_typ.Enable();
    oDCt_popis1.ReadOnly = false;
    oDCT_ROK.ReadOnly = false;
    if ((bool) RT.IVarGet(__Usual.ToObject(Owner), "P_T_POCET_KOPII"))
      oDCT_PocetKopii.ReadOnly = false;
    oDCT_FORMULAR.ReadOnly = false;
    return __Usual._NIL;
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual HidePocetKopii(params __Usual[] x)
  {
    oDCT_PocetKopii.Hide();
    oDCtxtPocetKopii.Hide();
    return this;
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual NaplnCmbGinis(params __Usual[] x)
  {
    oDCt_ginis.AddItem(" ");
    if (!RT.Empty(Global.Functions.G_OPBK) && RT.Val(Global.Functions.G_ROK) >= 2015)
    {
      oDCt_obalkaginis.AddItem("Úpvs-iba pošta");
      oDCt_obalkaginis.AddItem("Úpvs-iba pošta,bez PM");
      oDCt_obalkaginis.AddItem("Úpvs-bez PM");
    }
    else
      oDCt_obalkaginis.AddItem(" ");
    return __Usual._NIL;
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual NaplnCmbTyp(params __Usual[] x)
  {
    oDCt_typ.AddItem(" ");
    oDCt_typ.AddItem("Rozhodnutie");
    oDCt_typ.AddItem("Výmer");
    oDCt_typ.AddItem("Výmer D");
    oDCt_typ.AddItem("Pokuta");
    oDCt_typ.AddItem("Sankčný úrok");
    oDCt_typ.AddItem("Dov.predpis");
    oDCt_typ.AddItem("Nedoplatok");
    oDCt_typ.AddItem("Zrušenie");
    return this;
  }

  [ClipperCallingConvention(new string[] { "pointer" })]
  public virtual __Usual NaplnTalmelorOkno(params __Usual[] x)
  {
    object p_oBrow_TALMELOR3 = x == null || x.Length < 1 ? null : __Usual.ToObject(x[0]);
    oDCT_POPIS.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_popis"));
    oDCT_VZOR.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_vzor"));
    oDCT_HRM.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_hrm"));
    oDCT_RIAD.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_riad"));
    oDCT_FORMAT.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_format"));
    oDCT_TMPSUB.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_tmpsub"));
    oDCT_PROGRAM.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_program"));
    oDCt_doklad.Value = RT.IVarGet(p_oBrow_TALMELOR3, "t_doklad");
    oDCT_IbaDMS.Value = RT.IVarGet(p_oBrow_TALMELOR3, "T_IbaDMS");
    oDCT_KS.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_ks"));
    oDCt_kod.Value = RT.IsNil(RT.IVarGet(p_oBrow_TALMELOR3, "t_kod")) ? "" : Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_kod"));
    oDCdruhdokl.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "druhdokl"));
    oDCt_typ.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_typ"));
    oDCDruhPredpisu.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "DruhPredpisu"));
    oDCt_ginis.Value = "";
    oDCt_PidGinis.Value = "";
    oDCt_obalkaginis.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "T_OBALKAGINIS"));
    oDCt_KodObalka.Value = RT.IVarGet(p_oBrow_TALMELOR3, "T_KODOBALKA");
    oDCt_popis1.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "T_POPIS1"));
    oDCT_ROK.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "T_ROK"));
    if ((bool) RT.IVarGet(__Usual.ToObject(Owner), "P_T_POCET_KOPII"))
      oDCT_PocetKopii.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "T_PocetKopii"));
    oDCtmst.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "tmst"));
    oDCT_FORMULAR.Value = Core.AllTrim((string) RT.IVarGet(p_oBrow_TALMELOR3, "t_formular"));
    return __Usual._NIL;
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual PocetKopiiServer(params __Usual[] x)
  {
    string str2 = (string) RT.IVarGet(__Usual.ToObject(Server), "T_PocetKopii");
    return str2;
  }

  [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
  public override __Usual PostInit(params __Usual[] x)
  {
    if (!Global.Functions.G_TLACKNIZNICA)
    {
      RT.__InternalSend(Browser, "RemoveColumn", new __Usual[] { oDBT_FORMAT });
      oDBT_POPIS.Width = 52;
      oDBdruhdokl.Width = 30;
    }
    if (RT.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
    {
      oDCtxtSpis.Show();
      oDCt_PidGinis.Show();
    }
    if (!RT.Empty(Global.Functions.G_OPBK) && RT.Val(Global.Functions.G_ROK) >= 2015)
    {
      oDCt_obalkaginis.Show();
      oDCtxtObalkaGinis.Show();
    }
    return __Usual._NIL;
  }

  [ClipperCallingConvention(new string[] { "tmst" })]
  public virtual __Usual UpdTalmelorOkno(params __Usual[] x)
  {
    __Usual tmstKey = x == null || x.Length < 1 ? __Usual._NIL : x[0];
    string str1 = Core.AllTrim((string) oDCT_ROK.CurrentText);
    if (!RT.Empty(str1) && (RT.Val(str1) < 2011 || RT.Val(str1) > RT.Val(Global.Functions.G_ROK_LAST)))
    {
      UtilityFunctions.Functions.OZT("Upozornenie", $"Nesprávny rok {str1}");
      return false;
    }
    string str2 = Global.Functions.G_Tlaclib1 ? $"update tlaclib1 set t_popis='{SqlText(Core.AllTrim((string) oDCT_POPIS.CurrentText))}" : $"update tlaclib set t_popis='{SqlText(Core.AllTrim((string) oDCT_POPIS.CurrentText))}";
    string str3 = $"{str2}',t_popis1='{SqlText(Core.AllTrim((string) oDCt_popis1.CurrentText))}";
    string str4 = $"{str3}',t_vzor='{SqlText(Core.AllTrim((string) oDCT_VZOR.CurrentText))}";
    string str5 = $"{str4}',t_hrm='{SqlText(Core.AllTrim((string) oDCT_HRM.CurrentText))}";
    string str6 = $"{str5}',t_riad='{SqlText(Core.AllTrim((string) oDCT_RIAD.CurrentText))}";
    string str7 = $"{str6}',t_format='{SqlText(Core.AllTrim((string) oDCT_FORMAT.CurrentText))}";
    string str8 = $"{str7}',t_tmpsub='{SqlText(Core.AllTrim((string) oDCT_TMPSUB.CurrentText))}";
    string sql1 = $"{str8}',t_program='{SqlText(Core.AllTrim((string) oDCT_PROGRAM.CurrentText))}";
    string sql2 = $"{sql1}',t_doklad='{(oDCt_doklad.Value == true ? ".T." : ".F.")}";
    string sql3 = $"{sql2}',t_IbaDMS='{(oDCT_IbaDMS.Value == true ? ".T." : ".F.")}";
    string sql4 = $"{sql3}',t_ks='{SqlText(Core.AllTrim((string) oDCT_KS.CurrentText))}";
    string sql5 = $"{sql4}',t_kod='{SqlText(Core.AllTrim((string) oDCt_kod.CurrentText))}";
    string sql6 = $"{sql5}',druhdokl='{SqlText(Core.AllTrim((string) oDCdruhdokl.CurrentText))}";
    string sql7 = $"{sql6}',t_typ='{SqlText(Core.AllTrim((string) oDCt_typ.CurrentText))}'";
    if (RT.Empty(Core.AllTrim((string) oDCt_ginis.CurrentText)))
    {
      sql7 = $"{sql7},t_ginis=''";
      sql7 = $"{sql7},t_pidginis=''";
    }
    else
    {
      string str9 = sql7;
      int startIndex = 1;
      int num2 = 50;
      string sql8 = $"{str9},t_ginis='{SqlText((string) RT.SubStr(Core.AllTrim((string) oDCt_ginis.CurrentText), startIndex, num2))}'";
      sql7 = $"{sql8},t_pidginis='{SqlText((string) RT.SubStr(oDCt_ginis.CurrentText, 51, 12))}'";
    }
    if (RT.Empty(Core.AllTrim((string) oDCt_obalkaginis.CurrentText)))
    {
      sql7 = $"{sql7},t_obalkaginis=''";
    }
    else
    {
      string str10 = sql7;
      int startIndex = 1;
      int num3 = 20;
      sql7 = $"{str10},t_obalkaginis='{SqlText((string) RT.SubStr(Core.AllTrim((string) oDCt_obalkaginis.CurrentText), startIndex, num3))}'";
    }
    string sql11 = $"{sql7},DruhPredpisu='{SqlText(Core.AllTrim((string) oDCDruhPredpisu.CurrentText))}'";
    string sql12 = $"{sql11},t_rok='{SqlText(Core.AllTrim((string) oDCT_ROK.CurrentText))}'";
    if ((bool) RT.IVarGet(__Usual.ToObject(Owner), "P_T_POCET_KOPII"))
      sql12 = $"{sql12},t_PocetKopii='{SqlText(Core.AllTrim((string) oDCT_PocetKopii.CurrentText))}'";
    string sql13 = $"{sql12},t_formular='{SqlText(Core.AllTrim((string) oDCT_FORMULAR.CurrentText))}'";
    string sql14 = $"{sql13} where tmst='{SqlText((string) tmstKey)}'";
    bool flag;
    if (!(bool) RT.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { sql14 }))
    {
      RT.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[0]);
      flag = false;
    }
    else
    {
      RT.__InternalSend(Global.Functions.oShellOkno, "Commit", new __Usual[0]);
      flag = true;
    }
    return flag;
  }

  private static string SqlText(string text)
  {
    return text == null ? "" : text.Replace("'", "''");
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual Rôzne_Obraz(params __Usual[] x)
  {
    this.ViewAs(ControlSymbols._formview);
    return this;
  }

  [ClipperCallingConvention(new string[] { })]
  public virtual __Usual Rôzne_Riadok(params __Usual[] x)
  {
    if (Global.Functions.G_DANZNEHN)
      RT.__InternalSend(Global.Functions.oInfoKataster, "hide", new __Usual[0]);
    this.ViewAs(ControlSymbols._browseview);
    return this;
  }

  [ClipperCallingConvention(new string[] { "oMouseEvent" })]
  public override __Usual MouseButtonDoubleClick(params __Usual[] x)
  {
    bool flag = (__Symbol) CurrentView == ControlSymbols._browseview;
    if (Core.At("oprava", (string) Caption) < 1U)
    {
      if (!flag)
        Rôzne_Riadok();
      else
        Rôzne_Obraz();
    }
    return this;
  }

  public virtual __Usual druhdokl
  {
    get => this.FIELDGET(ControlSymbols._druhdokl);
    set => this.FIELDPUT(ControlSymbols._druhdokl, value);
  }

  public virtual __Usual DruhPredpisu
  {
    get => this.FIELDGET(ControlSymbols._druhpredpisu);
    set => this.FIELDPUT(ControlSymbols._druhpredpisu, value);
  }

  public virtual __Usual t_doklad
  {
    get => this.FIELDGET(ControlSymbols._t_doklad);
    set => this.FIELDPUT(ControlSymbols._t_doklad, value);
  }

  public virtual __Usual T_FORMAT
  {
    get => this.FIELDGET(ControlSymbols._t_format);
    set => this.FIELDPUT(ControlSymbols._t_format, value);
  }

  public virtual __Usual T_FORMULAR
  {
    get => this.FIELDGET(ControlSymbols._t_formular);
    set => this.FIELDPUT(ControlSymbols._t_formular, value);
  }

  public virtual __Usual t_ginis
  {
    get => this.FIELDGET(ControlSymbols._t_ginis);
    set => this.FIELDPUT(ControlSymbols._t_ginis, value);
  }

  public virtual __Usual T_HRM
  {
    get => this.FIELDGET(ControlSymbols._t_hrm);
    set => this.FIELDPUT(ControlSymbols._t_hrm, value);
  }

  public virtual __Usual t_kod
  {
    get => this.FIELDGET(ControlSymbols._t_kod);
    set => this.FIELDPUT(ControlSymbols._t_kod, value);
  }

  public virtual __Usual t_KodObalka
  {
    get => this.FIELDGET(ControlSymbols._t_kodobalka);
    set => this.FIELDPUT(ControlSymbols._t_kodobalka, value);
  }

  public virtual __Usual T_KS
  {
    get => this.FIELDGET(ControlSymbols._t_ks);
    set => this.FIELDPUT(ControlSymbols._t_ks, value);
  }

  public virtual __Usual t_obalkaginis
  {
    get => this.FIELDGET(ControlSymbols._t_obalkaginis);
    set => this.FIELDPUT(ControlSymbols._t_obalkaginis, value);
  }

  public virtual __Usual t_PidGinis
  {
    get => this.FIELDGET(ControlSymbols._t_pidginis);
    set => this.FIELDPUT(ControlSymbols._t_pidginis, value);
  }

  public virtual __Usual T_PocetKopii
  {
    get => this.FIELDGET(ControlSymbols._t_pocetkopii);
    set => this.FIELDPUT(ControlSymbols._t_pocetkopii, value);
  }

  public virtual __Usual T_POPIS
  {
    get => this.FIELDGET(ControlSymbols._t_popis);
    set => this.FIELDPUT(ControlSymbols._t_popis, value);
  }

  public virtual __Usual t_popis1
  {
    get => this.FIELDGET(ControlSymbols._t_popis1);
    set => this.FIELDPUT(ControlSymbols._t_popis1, value);
  }

  public virtual __Usual T_PROGRAM
  {
    get => this.FIELDGET(ControlSymbols._t_program);
    set => this.FIELDPUT(ControlSymbols._t_program, value);
  }

  public virtual __Usual T_RIAD
  {
    get => this.FIELDGET(ControlSymbols._t_riad);
    set => this.FIELDPUT(ControlSymbols._t_riad, value);
  }

  public virtual __Usual T_ROK
  {
    get => this.FIELDGET(ControlSymbols._t_rok);
    set => this.FIELDPUT(ControlSymbols._t_rok, value);
  }

  public virtual __Usual T_TMPSUB
  {
    get => this.FIELDGET(ControlSymbols._t_tmpsub);
    set => this.FIELDPUT(ControlSymbols._t_tmpsub, value);
  }

  public virtual __Usual t_typ
  {
    get => this.FIELDGET(ControlSymbols._t_typ);
    set => this.FIELDPUT(ControlSymbols._t_typ, value);
  }

  public virtual __Usual T_VZOR
  {
    get => this.FIELDGET(ControlSymbols._t_vzor);
    set => this.FIELDPUT(ControlSymbols._t_vzor, value);
  }

  public virtual __Usual tmst
  {
    get => this.FIELDGET(ControlSymbols._tmst);
    set => this.FIELDPUT(ControlSymbols._tmst, value);
  }

  public virtual __Usual t_doklad1
  {
    get => this.FIELDGET(ControlSymbols._t_doklad1);
    set => this.FIELDPUT(ControlSymbols._t_doklad1, value);
  }

  public virtual __Usual T_IbaDMS
  {
    get => this.FIELDGET(ControlSymbols._t_ibadms);
    set => this.FIELDPUT(ControlSymbols._t_ibadms, value);
  }

  protected DataColumn oDBT_POPIS;

  protected DataColumn oDBdruhdokl;

  protected DataColumn oDBT_FORMAT;

  protected DataColumn oDBT_ROK;

  protected DataColumn oDBT_RIAD;

  protected DataColumn oDBt_doklad;

  protected DataColumn oDBt_doklad1;

  protected DataColumn oDBt_KodObalka;

  protected DataColumn oDBT_PocetKopii;

  protected FixedText oDCSC_T_VZOR;

  protected FixedText oDCSC_T_POPIS;

  protected FixedText oDCSC_T_RIAD;

  protected FixedText oDCSC_T_FORMAT;

  protected FixedText oDCSC_T_TMPSUB;

  protected FixedText oDCSC_T_PROGRAM;

  protected FixedText oDCSC_T_KS;

  protected SingleLineEdit oDCT_POPIS;

  protected SingleLineEdit oDCT_VZOR;

  protected SingleLineEdit oDCT_HRM;

  protected SingleLineEdit oDCT_RIAD;

  protected CheckBox oDCt_doklad;

  protected SingleLineEdit oDCT_FORMAT;

  protected SingleLineEdit oDCT_TMPSUB;

  protected SingleLineEdit oDCT_PROGRAM;

  protected SingleLineEdit oDCdruhdokl;

  protected ComboBox oDCt_typ;

  protected ComboBox oDCt_ginis;

  protected ComboBox oDCt_obalkaginis;

  protected SingleLineEdit oDCDruhPredpisu;

  protected SingleLineEdit oDCT_KS;

  protected SingleLineEdit oDCt_kod;

  protected FixedText oDCFixedText8;

  protected FixedText oDCFixedText9;

  protected FixedText oDCFixedText10;

  protected FixedText oDCFixedText11;

  protected FixedText oDCtxtGinis;

  protected SingleLineEdit oDCt_PidGinis;

  protected SingleLineEdit oDCt_KodObalka;

  protected MultiLineEdit oDCt_popis1;

  protected FixedText oDCtxtSpis;

  protected SingleLineEdit oDCT_ROK;

  protected FixedText oDCtxtT_ROK;

  protected FixedText oDCtxtObalkaGinis;

  protected FixedText oDCSC_T_VZOR1;

  protected SingleLineEdit oDCT_PocetKopii;

  protected FixedText oDCtxtPocetKopii;

  protected SingleLineEdit oDCtmst;

  protected FixedText oDCSC_T_POPIS1;

  protected SingleLineEdit oDCT_FORMULAR;

  protected FixedText oDCtxtFormular;

  protected CheckBox oDCT_IbaDMS;
}
