// New code of part 005 (not in the first commit): the window layouts the VO window editor made for the taxpayer card
// WinEdit (its controls, and the tab control Zalozka1 with the pages Prechbydlisko and Zastupca), Prechbydlisko,
// Zastupca, ZoznamPopl and TaxpayerListDialog; and the WinEdit members its code calls and nobody defines:
// ZmenaPoplatnika (btnOK saves an existing taxpayer), NulujCRC (ZapisKatasterIco unlinks the cadastre) and the string
// form of RozdelUlicu (PostInit splits a stored street into street and number).
// Plainest working layout; the control names are the field names the code reads them by.
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class WinEdit : DataWindow
{
	// VO: WinEdit{oWindow, iCtlID, oServer, uExtra}; opened by the register (btnPopl "E", Rôzne_Nová_veta "N") and by btnkopia ("K")
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public WinEdit(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "WinEdit")
	{
		Caption = "Poplatník";
		oDCRodcis = new SingleLineEdit(this, "Rodcis", new Point(8, 8), new Dimension(240, 22));
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", new Point(258, 8), new Dimension(240, 22), "Var. symbol");
		RcCaptionLabel = new FixedText(this, "RCtxt", new Point(508, 8), new Dimension(240, 22), "Rodné číslo");
		BirthNumberEdit = new SingleLineEdit(this, "rc", new Point(758, 8), new Dimension(240, 22));
		oDCFOico = new SingleLineEdit(this, "FOico", new Point(8, 34), new Dimension(240, 22));
		oDCICO = new SingleLineEdit(this, "ICO", new Point(258, 34), new Dimension(240, 22));
		oDCrcmanzel = new SingleLineEdit(this, "rcmanzel", new Point(508, 34), new Dimension(240, 22));
		oDCrodinnyStav = new SingleLineEdit(this, "rodinnyStav", new Point(758, 34), new Dimension(240, 22));
		oDCdatum_podania = new SingleLineEdit(this, "datum_podania", new Point(8, 60), new Dimension(240, 22));
		oDCDIC = new SingleLineEdit(this, "DIC", new Point(258, 60), new Dimension(240, 22));
		oDCIco_dph = new SingleLineEdit(this, "Ico_dph", new Point(508, 60), new Dimension(240, 22));
		oDCtheFixedText5 = new FixedText(this, "theFixedText5", new Point(758, 60), new Dimension(240, 22), "Meno");
		oDCPriezvisko = new SingleLineEdit(this, "Priezvisko", new Point(8, 86), new Dimension(240, 22));
		oDCMeno = new SingleLineEdit(this, "Meno", new Point(258, 86), new Dimension(240, 22));
		oDCtitul = new ComboBox(this, "titul", new Point(508, 86), new Dimension(240, 22));
		oDCFOfirma = new SingleLineEdit(this, "FOfirma", new Point(758, 86), new Dimension(240, 22));
		oDCtheFixedText4 = new FixedText(this, "theFixedText4", new Point(8, 112), new Dimension(240, 22), "Titul");
		oDCtheFixedText3 = new FixedText(this, "theFixedText3", new Point(258, 112), new Dimension(240, 22), "Priezvisko");
		oDCtheGroupBox1 = new GroupBox(this, "theGroupBox1", new Point(508, 112), new Dimension(240, 22), "Trvalé bydlisko");
		oDCpov_rodcis = new SingleLineEdit(this, "pov_rodcis", new Point(758, 112), new Dimension(240, 22));
		oDCulica = new ComboBox(this, "ulica", new Point(8, 138), new Dimension(240, 22));
		oDCcisul = new SingleLineEdit(this, "cisul", new Point(258, 138), new Dimension(240, 22));
		oDCObec = new SingleLineEdit(this, "Obec", new Point(508, 138), new Dimension(240, 22));
		PostalCodeEdit = new SingleLineEdit(this, "Psc", new Point(758, 138), new Dimension(240, 22));
		CityEdit = new SingleLineEdit(this, "Nazov", new Point(8, 164), new Dimension(240, 22));
		oDCstatt = new ComboBox(this, "statt", new Point(258, 164), new Dimension(240, 22));
		oDCTelefon = new SingleLineEdit(this, "Telefon", new Point(508, 164), new Dimension(240, 22));
		oDCFax = new SingleLineEdit(this, "Fax", new Point(758, 164), new Dimension(240, 22));
		oDCemail = new SingleLineEdit(this, "email", new Point(8, 190), new Dimension(240, 22));
		oDCtheFixedText6 = new FixedText(this, "theFixedText6", new Point(258, 190), new Dimension(240, 22), "Text 6");
		oDCtxtObec = new FixedText(this, "txtObec", new Point(508, 190), new Dimension(240, 22), "Obec");
		oDCtheFixedText8 = new FixedText(this, "theFixedText8", new Point(758, 190), new Dimension(240, 22), "Text 8");
		oDCtheFixedText9 = new FixedText(this, "theFixedText9", new Point(8, 216), new Dimension(240, 22), "Text 9");
		oDCtheFixedText10 = new FixedText(this, "theFixedText10", new Point(258, 216), new Dimension(240, 22), "Text 10");
		oDCtheFixedText16 = new FixedText(this, "theFixedText16", new Point(508, 216), new Dimension(240, 22), "Text 16");
		oDCPen_ust = new SingleLineEdit(this, "Pen_ust", new Point(758, 216), new Dimension(240, 22));
		oDCNSKB = new SingleLineEdit(this, "NSKB", new Point(8, 242), new Dimension(240, 22));
		oDCUcet = new SingleLineEdit(this, "Ucet", new Point(258, 242), new Dimension(240, 22));
		oDCtheGroupBox4 = new GroupBox(this, "theGroupBox4", new Point(508, 242), new Dimension(240, 22), "Ostatné");
		OkButton = new PushButton(this, "btnOK", new Point(758, 242), new Dimension(240, 22), "OK");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(8, 268), new Dimension(240, 22), "Opustiť");
		oDCtheFixedText18 = new FixedText(this, "theFixedText18", new Point(258, 268), new Dimension(240, 22), "Text 18");
		oDCtheFixedText17 = new FixedText(this, "theFixedText17", new Point(508, 268), new Dimension(240, 22), "Text 17");
		oDCprav = new CheckBox(this, "prav", new Point(758, 268), new Dimension(240, 22), "Právnická osoba");
		oDCpozntxt = new FixedText(this, "pozntxt", new Point(8, 294), new Dimension(240, 22), "pozn");
		SecondaryEdit = new SingleLineEdit(this, "rozdel", new Point(258, 294), new Dimension(240, 22));
		oDCFixedText19 = new FixedText(this, "FixedText19", new Point(508, 294), new Dimension(240, 22), "FixedText19");
		oCCbtnkopia = new PushButton(this, "btnkopia", new Point(758, 294), new Dimension(240, 22), "Kópia");
		oDCGroupBox5 = new GroupBox(this, "GroupBox5", new Point(8, 320), new Dimension(240, 22), "Fakturačná adresa");
		oDCf_meno = new SingleLineEdit(this, "f_meno", new Point(258, 320), new Dimension(240, 22));
		oDCf_ulica = new ComboBox(this, "f_ulica", new Point(508, 320), new Dimension(240, 22));
		oDCf_cisul = new SingleLineEdit(this, "f_cisul", new Point(758, 320), new Dimension(240, 22));
		PostalCodeEdit2 = new SingleLineEdit(this, "f_psc", new Point(8, 346), new Dimension(240, 22));
		oDCf_mesto = new SingleLineEdit(this, "f_mesto", new Point(258, 346), new Dimension(240, 22));
		oDCtxt_fpriezvisko = new FixedText(this, "txt_fpriezvisko", new Point(508, 346), new Dimension(240, 22), "_fpriezvisko");
		oDCtxt_fulica = new FixedText(this, "txt_fulica", new Point(758, 346), new Dimension(240, 22), "_fulica");
		oDCtxt_fpsc = new FixedText(this, "txt_fpsc", new Point(8, 372), new Dimension(240, 22), "_fpsc");
		oDCtxt_fmesto = new FixedText(this, "txt_fmesto", new Point(258, 372), new Dimension(240, 22), "_fmesto");
		oCCbtnEditUlice = new PushButton(this, "btnEditUlice", new Point(508, 372), new Dimension(240, 22), "Ulice");
		oDCtxtICO = new FixedText(this, "txtICO", new Point(758, 372), new Dimension(240, 22), "ICO");
		oDCchkDP = new CheckBox(this, "chkDP", new Point(8, 398), new Dimension(240, 22), "Daňové priznanie");
		oDCGroupBox6 = new GroupBox(this, "GroupBox6", new Point(258, 398), new Dimension(240, 22), "Doklady");
		oDCtxtFOico = new FixedText(this, "txtFOico", new Point(508, 398), new Dimension(240, 22), "FOico");
		oDCtxtFOfirma = new FixedText(this, "txtFOfirma", new Point(758, 398), new Dimension(240, 22), "FOfirma");
		oDCpravna_forma = new ComboBox(this, "pravna_forma", new Point(8, 424), new Dimension(240, 22));
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", new Point(258, 424), new Dimension(240, 22), "Text 12");
		oDCpozn = new MultiLineEdit(this, "pozn", new Point(508, 424), new Dimension(240, 22));
		oDCID_MCASTI = new SingleLineEdit(this, "ID_MCASTI", new Point(758, 424), new Dimension(240, 22));
		oDCtxtID_MCASTI = new FixedText(this, "txtID_MCASTI", new Point(8, 450), new Dimension(240, 22), "ID_MCASTI");
		oDCchkDP2006 = new CheckBox(this, "chkDP2006", new Point(258, 450), new Dimension(240, 22), "e-mail");
		oDCtxtrodinnyStav = new FixedText(this, "txtrodinnyStav", new Point(508, 450), new Dimension(240, 22), "rodinnyStav");
		oCCbtnInterneRC = new PushButton(this, "btnInterneRC", new Point(758, 450), new Dimension(240, 22), "Interné RČ");
		oCCbtnEditDorRajon = new PushButton(this, "btnEditDorRajon", new Point(8, 476), new Dimension(240, 22), "Rajóny");
		oDCf_stat = new ComboBox(this, "f_stat", new Point(258, 476), new Dimension(240, 22));
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", new Point(508, 476), new Dimension(240, 22), "Text 13");
		oDCtxtDic = new FixedText(this, "txtDic", new Point(758, 476), new Dimension(240, 22), "Dic");
		oCCbtnEmail = new PushButton(this, "btnEmail", new Point(8, 502), new Dimension(240, 22), "E-mail");
		oDCtxtPov_rodcis = new FixedText(this, "txtPov_rodcis", new Point(258, 502), new Dimension(240, 22), "Pov_rodcis");
		oDCtxtIco_Dph = new FixedText(this, "txtIco_Dph", new Point(508, 502), new Dimension(240, 22), "Ico_Dph");
		oDCtxtPov_rodcis1 = new FixedText(this, "txtPov_rodcis1", new Point(758, 502), new Dimension(240, 22), "Pov_rodcis1");
		oDCtxtFax = new FixedText(this, "txtFax", new Point(8, 528), new Dimension(240, 22), "Fax");
		oCCbtnIDCA = new PushButton(this, "btnIDCA", new Point(258, 528), new Dimension(240, 22), "ID CA");
		oDCIDCA = new SingleLineEdit(this, "IDCA", new Point(508, 528), new Dimension(240, 22));
		oDCIDGovis = new SingleLineEdit(this, "IDGovis", new Point(758, 528), new Dimension(240, 22));
		oDCtxtIDGovis = new FixedText(this, "txtIDGovis", new Point(8, 554), new Dimension(240, 22), "IDGovis");
		oDCtxtCA = new FixedText(this, "txtCA", new Point(258, 554), new Dimension(240, 22), "CA");
		oDCtxtRCmanzel = new FixedText(this, "txtRCmanzel", new Point(508, 554), new Dimension(240, 22), "RCmanzel");
		oDCchkZtp = new CheckBox(this, "chkZtp", new Point(758, 554), new Dimension(240, 22), "ZŤP");
		oDCdatplatztp = new SingleLineEdit(this, "datplatztp", new Point(8, 580), new Dimension(240, 22));
		oDCtxtZtp = new FixedText(this, "txtZtp", new Point(258, 580), new Dimension(240, 22), "Ztp");
		oDCcisloOP = new SingleLineEdit(this, "cisloOP", new Point(508, 580), new Dimension(240, 22));
		oDCplatnostOP = new SingleLineEdit(this, "platnostOP", new Point(758, 580), new Dimension(240, 22));
		oDCrodnePriezvisko = new SingleLineEdit(this, "rodnePriezvisko", new Point(8, 606), new Dimension(240, 22));
		oDCmiestoNarodenia = new SingleLineEdit(this, "miestoNarodenia", new Point(258, 606), new Dimension(240, 22));
		oDCtxtrodnePriezvisko = new FixedText(this, "txtrodnePriezvisko", new Point(508, 606), new Dimension(240, 22), "rodnePriezvisko");
		oDCtxtmiestoNarodenia = new FixedText(this, "txtmiestoNarodenia", new Point(758, 606), new Dimension(240, 22), "miestoNarodenia");
		oDCtxtplatnostOP = new FixedText(this, "txtplatnostOP", new Point(8, 632), new Dimension(240, 22), "platnostOP");
		oDCtxtcisloOP = new FixedText(this, "txtcisloOP", new Point(258, 632), new Dimension(240, 22), "cisloOP");
		oDCstatnaPrislusnost = new SingleLineEdit(this, "statnaPrislusnost", new Point(508, 632), new Dimension(240, 22));
		oDCtxtstatnaPrislusnost = new FixedText(this, "txtstatnaPrislusnost", new Point(758, 632), new Dimension(240, 22), "statnaPrislusnost");
		oDCpom_ind = new SingleLineEdit(this, "pom_ind", new Point(8, 658), new Dimension(240, 22));
		oCCbtnKontrolaEO = new PushButton(this, "btnKontrolaEO", new Point(258, 658), new Dimension(240, 22), "Kontrola EO");
		// shown by PostInit/ButtonClick only where the version, the options or a legal person need them
		foreach (Control oSkryte in new Control[] { oDCpom_ind, oDCrodinnyStav, oDCIDGovis, oDCtxtIDGovis, oDCIDCA, oDCtxtCA, oCCbtnIDCA,
			oDCdatum_podania, oDCtxtPov_rodcis, oCCbtnEditDorRajon, oDCtheFixedText12, oDCpravna_forma, oDCtxtICO, oDCICO })
		{
			oSkryte.Hide();
		}
		oCCbtnInterneRC.Disable();
		// the numeric fields of evidpopl/kataster_ico/e_skratka (the code compares and Str()s their values)
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { oDCRodcis, oDCFOico, oDCICO, oDCObec, PostalCodeEdit, oDCpov_rodcis, oDCID_MCASTI, oDCpom_ind, SecondaryEdit })
		{
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 12, 0);
			oCislo.Value = 0;
		}
		oDCZalozka1 = new TabControl(this, "Zalozka1", new Point(8, 690), new Dimension(990, 200));
		oTPPRECHBYDLISKO = new Prechbydlisko(this, 0);
		oDCZalozka1.AppendTab(FormSymbols._prechbydlisko, "Prechodné bydlisko", oTPPRECHBYDLISKO, 0);
		oTPZASTUPCA = new Zastupca(this, 0);
		oDCZalozka1.AppendTab(new __Symbol("ZASTUPCA"), "Zákonný zástupca", oTPZASTUPCA, 0);
		NativeForm.ClientSize = new System.Drawing.Size(1006, 900);
		__Usual oServer = args.Length > 2 ? args[2] : __Usual._NIL;
		if (!oServer.IsNil)
		{
			Use(oServer);
		}
		PostInit(args);
	}

	// split a stored street "Hlavná 12" into {street, number} as the server form does (the number after the last
	// space or dot; without the street list (G_CISULIC) the whole text is the street)
	public virtual __Usual RozdelUlicu(string cUlica)
	{
		string cUl = Core.AllTrim(cUlica);
		int i = cUl.Length;
		if (!G_CISULIC)
		{
			return new __Array(new __Usual[] { cUl, "" });
		}
		while (i > 0)
		{
			i -= 1;
			if (RT.SubStr(cUl, i, 1) == " " || RT.SubStr(cUl, i, 1) == ".")
			{
				break;
			}
		}
		if (i <= 0)
		{
			return new __Array(new __Usual[] { cUl, "" });
		}
		return new __Array(new __Usual[] { Core.AllTrim(RT.SubStr(cUl, 1, i - 1)), Core.AllTrim(RT.SubStr(cUl, i + 1)) });
	}

	// the reverse of ZapisCRC: the cadastre owners linked to this taxpayer through the IČO/RČ that was removed are free again
	[ClipperCallingConvention(new string[] { "prodcis", "pIco", "pPrav" })]
	public virtual __Usual NulujCRC(params __Usual[] f)
	{
		int nArgs = f != null ? f.Length : 0;
		string cRodcis = Core.AllTrim(RT.Str(nArgs >= 1 ? f[0] : __Usual._NIL));
		string cIco = nArgs >= 2 && !f[1].IsNil ? Core.AllTrim(RT.AsString(f[1])) : "";
		string cKpv = nArgs >= 3 && (bool)f[2] ? "1" : "3";
		if (!G_KATASTER || RT.Empty(cIco) || cIco == "0")
		{
			return true;
		}
		foreach (string cPrikaz in new string[] {
			"update " + G_IKNtext + "vl set crc=0 where kpv=" + cKpv + " and crc=" + cRodcis + " and ico=" + cIco,
			"update " + G_IKNtext + "vl set crc1=0 where kpv=" + cKpv + " and crc1=" + cRodcis + " and rci=" + cIco,
			"update " + G_IKNtext + "uz set crc=0 where kpv=" + cKpv + " and crc=" + cRodcis + " and ico=" + cIco })
		{
			if (!(bool)RT.Send(oShellOkno, "StmtExec", cPrikaz))
			{
				return false;
			}
		}
		return true;
	}

	// btnOK for an existing taxpayer (pAKCIA "E"): checks as NovyPoplatnik, rewrites the evidpopl row of G_RODCIS,
	// carries a new surname/legal form (ZmenaPriezviska) and a new street (ZmenaUlice) into the fee tables, then the
	// card's other tables (note, billing address, cadastre IČO, representative, e-mail) and the journal
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ZmenaPoplatnika(params __Usual[] f)
	{
		SQLSelect oSel;
		string cSql, cTmst, cStaraUlica, cStarePriezvisko, cStarePrav, cUlica, cPrav;
		__Usual uVysledok;
		if (RT.Empty(Core.AllTrim((string)oDCPriezvisko.Value)))
		{
			OZT("Chyba", "Nezadané priezvisko/obchodné meno firmy");
			return false;
		}
		if (!OverUlicu())
		{
			return false;
		}
		if ((bool)oDCchkDP2006.Value && !ISSAMO.Core.Mail.EMail.IsEmailValid((string)oDCemail.Value) && !G_EMAILBEZKONTROLY)
		{
			OZT("Chyba", "Neplatný Email.");
			return false;
		}
		if (RT.Len(Core.AllTrim((string)BirthNumberEdit.CurrentText)) > 0 && Core.AllTrim((string)BirthNumberEdit.CurrentText) != "/" && !(bool)oDCprav.Value)
		{
			if (!(bool)Poplatnik.Functions.KontrolaRC(BirthNumberEdit.CurrentText))
			{
				return false;
			}
		}
		oSel = new SQLSelect("select tmst,priezvisko,ulica,prav from evidpopl where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)), oSpojenie1);
		oSel.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSel) || ((bool)oSel.BoF && (bool)oSel.EoF))
		{
			OZT(Core.AllTrim(RT.Str(G_RODCIS)), "Poplatník nie je v evidencii");
			return false;
		}
		cTmst = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._tmst));
		cStarePriezvisko = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._priezvisko));
		cStaraUlica = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._ulica));
		cStarePrav = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._prav));
		oSel.Close();
		cUlica = RT.SubStr(Core.AllTrim((string)oDCulica.CurrentText) + " " + Core.AllTrim((string)oDCcisul.CurrentText), 1, 40);
		cPrav = (bool)oDCprav.Value ? ".T." : ".F.";
		cSql = "update evidpopl set ";
		if ((bool)oDCprav.Value)
		{
			cSql += "priezv='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("priezv"))) + "',";
			cSql += "meno='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("sz_meno"))) + "',";
			cSql += "titul='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("sz_titul"))) + "',";
		}
		else
		{
			cSql += "priezv=' ',";
			cSql += "meno='" + SqlText(Core.AllTrim((string)oDCMeno.CurrentText)) + "',";
			cSql += "titul='" + SqlText(Core.AllTrim((string)oDCtitul.CurrentText)) + "',";
		}
		cSql += "ulica='" + SqlText(cUlica) + "',";
		cSql += "obec=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oDCObec.Value)))) + ",";
		cSql += "psc=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(PostalCodeEdit.Value)))) + ",";
		cSql += "nazov='" + SqlText(Core.AllTrim((string)CityEdit.CurrentText)) + "',";
		cSql += "statt='" + SqlText(RT.SubStr(Core.AllTrim((string)oDCstatt.CurrentText), 1, 30)) + "',";
		cSql += "telefon='" + SqlText(Core.AllTrim((string)oDCTelefon.CurrentText)) + "',";
		cSql += "fax='" + SqlText(Core.AllTrim((string)oDCFax.CurrentText)) + "',";
		cSql += "ulicap='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("ulicap")) + " " + Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("cisulp"))) + "',";
		cSql += "obecp=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oTPPRECHBYDLISKO.VratHodnotuPola("obecp"))))) + ",";
		cSql += "pscp=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oTPPRECHBYDLISKO.VratHodnotuPola("pscp"))))) + ",";
		cSql += "nazovp='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("nazovp"))) + "',";
		cSql += "statp='" + SqlText(RT.SubStr(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("statp")), 1, 30)) + "',";
		cSql += "telefp='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("telefp"))) + "',";
		cSql += "faxp='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("faxp"))) + "',";
		cSql += "pen_ust='" + SqlText(Core.AllTrim((string)oDCPen_ust.CurrentText)) + "',";
		cSql += "ucet='" + SqlText(Core.AllTrim((string)oDCUcet.CurrentText)) + "',";
		cSql += "nskb='" + SqlText(Core.AllTrim((string)oDCNSKB.CurrentText)) + "',";
		cSql += "pozn='" + SqlText(Core.AllTrim((string)oDCpozn.CurrentText)) + "',";
		cSql += "rc='" + SqlText(Core.AllTrim((string)BirthNumberEdit.CurrentText)) + "',";
		cSql += "prav='" + cPrav + "',";
		cSql += "priezvisko='" + SqlText(Core.AllTrim((string)oDCPriezvisko.CurrentText)) + "',";
		cSql += "priezv_bez_abc='" + SqlText(Core.AllTrim((string)BezDiakrit(oDCPriezvisko.CurrentText))) + "',";
		cSql += "chkdp='" + ((bool)oDCchkDP.Value ? ".T." : ".F.") + "',";
		cSql += "foico=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oDCFOico.Value)))) + ",";
		cSql += "fofirma='" + SqlText(Core.AllTrim((string)oDCFOfirma.CurrentText)) + "',";
		cSql += "pravna_forma='" + SqlText(Core.Left(Core.AllTrim((string)oDCpravna_forma.CurrentText), 3)) + "',";
		cSql += "postav_k_po='" + SqlText(Core.AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("postav_k_po"))) + "',";
		cSql += "pov_rodcis=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oDCpov_rodcis.Value)))) + ",";
		cSql += "id_mcasti=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oDCID_MCASTI.Value)))) + ",";
		cSql += "datum_podania='" + SqlText(Core.AllTrim(RT.AsString(oDCdatum_podania.Value))) + "',";
		cSql += "chkdp2006='" + ((bool)oDCchkDP2006.Value ? ".T." : ".F.") + "',";
		cSql += "idgovis='" + SqlText(Core.AllTrim(RT.AsString(oDCIDGovis.Value))) + "',";
		cSql += "rcmanzel='" + SqlText(Core.AllTrim(RT.AsString(oDCrcmanzel.Value))) + "',";
		cSql += "chkztp='" + ((bool)oDCchkZtp.Value ? ".T." : ".F.") + "'";
		cSql += " where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)) + " and tmst='" + SqlText(cTmst) + "'";
		if (!(bool)RT.Send(oShellOkno, "StmtExec", cSql))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		if (cStarePriezvisko != Core.AllTrim((string)oDCPriezvisko.CurrentText) || cStarePrav != cPrav)
		{
			// both return FALSE on an error (after their own Rollback), NIL when done
			uVysledok = Poplatnik.Functions.ZmenaPriezviska(G_RODCIS, G_RODCIS, oDCprav.Value, Core.AllTrim((string)oDCPriezvisko.CurrentText));
			if (uVysledok.IsLogic && !(bool)uVysledok)
			{
				RT.Send(oShellOkno, "Rollback");
				return false;
			}
		}
		if (cStaraUlica != Core.AllTrim(cUlica))
		{
			uVysledok = Poplatnik.Functions.ZmenaUlice(G_RODCIS, cUlica);
			if (uVysledok.IsLogic && !(bool)uVysledok)
			{
				RT.Send(oShellOkno, "Rollback");
				return false;
			}
		}
		if (G_POZNAMKA && !(bool)ZapisPoznamky(G_RODCIS, oDCpozn.CurrentText))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		if (!(bool)ZapisFaktAdresa(G_RODCIS) || !(bool)ZapisKatasterIco(G_RODCIS) || !(bool)oTPZASTUPCA.ZapisZastupcu(cTmst) || !(bool)ZapisEmail(cTmst))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		RT.Send(oShellOkno, "P_Zurnal", cTmst, CCODE, G_RODCIS, "Z", "M", "evidpopl", 0);
		RT.Send(oShellOkno, "Commit");
		EndWindow(true);
		G_PRIEZV = Core.AllTrim((string)oDCPriezvisko.CurrentText);
		RT.Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS, G_PRIEZV);
		return true;
	}
}

// the tab page "temporary address / authorised person" of WinEdit
public partial class Prechbydlisko : DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public Prechbydlisko(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Prechbydlisko")
	{
		oDCtheFixedText20 = new FixedText(this, "theFixedText20", new Point(8, 8), new Dimension(110, 20), "Oprávnená osoba:");
		SurnameEdit = new SingleLineEdit(this, "priezv", new Point(120, 6), new Dimension(160, 22));
		oDCtheFixedText21 = new FixedText(this, "theFixedText21", new Point(290, 8), new Dimension(50, 20), "Meno:");
		oDCsz_meno = new SingleLineEdit(this, "sz_meno", new Point(340, 6), new Dimension(120, 22));
		oDCFixedText21 = new FixedText(this, "FixedText21", new Point(470, 8), new Dimension(40, 20), "Titul:");
		oDCsz_titul = new SingleLineEdit(this, "sz_titul", new Point(510, 6), new Dimension(80, 22));
		oDCFixedText22 = new FixedText(this, "FixedText22", new Point(600, 8), new Dimension(100, 20), "Postavenie k PO:");
		oDCpostav_k_PO = new SingleLineEdit(this, "postav_k_PO", new Point(700, 6), new Dimension(160, 22));
		oDCtheFixedText11 = new FixedText(this, "theFixedText11", new Point(8, 36), new Dimension(110, 20), "Ulica, číslo:");
		oDCulicap = new ComboBox(this, "ulicap", new Point(120, 34), new Dimension(220, 22));
		oDCcisulp = new SingleLineEdit(this, "cisulp", new Point(350, 34), new Dimension(80, 22));
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", new Point(8, 64), new Dimension(110, 20), "Obec, PSČ:");
		MunicipalityEdit = new SingleLineEdit(this, "obecp", new Point(120, 62), new Dimension(80, 22));
		PostalCodeEdit = new SingleLineEdit(this, "pscp", new Point(210, 62), new Dimension(80, 22));
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", new Point(300, 64), new Dimension(50, 20), "Pošta:");
		PostOfficeNameEdit = new SingleLineEdit(this, "nazovp", new Point(350, 62), new Dimension(200, 22));
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { MunicipalityEdit, PostalCodeEdit })
		{
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 6, 0);
			oCislo.Value = 0;
		}
		oDCtheFixedText14 = new FixedText(this, "theFixedText14", new Point(8, 92), new Dimension(110, 20), "Štát:");
		oDCStatp = new SingleLineEdit(this, "Statp", new Point(120, 90), new Dimension(160, 22));
		oDCtheFixedText15 = new FixedText(this, "theFixedText15", new Point(290, 92), new Dimension(60, 20), "Telefón:");
		oDCTelefp = new SingleLineEdit(this, "Telefp", new Point(350, 90), new Dimension(120, 22));
		oDCFaxp = new SingleLineEdit(this, "Faxp", new Point(480, 90), new Dimension(120, 22));
		PostInit(args);
	}
}

// the tab page "legal representative" of WinEdit
public partial class Zastupca : DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public Zastupca(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Zastupca")
	{
		oDCtheFixedText20 = new FixedText(this, "theFixedText20", new Point(8, 8), new Dimension(110, 20), "Zástupca:");
		oDCpriezv = new SingleLineEdit(this, "priezv", new Point(120, 6), new Dimension(160, 22));
		oDCtheFixedText21 = new FixedText(this, "theFixedText21", new Point(290, 8), new Dimension(50, 20), "Meno:");
		oDCsz_meno = new SingleLineEdit(this, "sz_meno", new Point(340, 6), new Dimension(120, 22));
		oDCFixedText21 = new FixedText(this, "FixedText21", new Point(470, 8), new Dimension(40, 20), "Titul:");
		oDCsz_titul = new SingleLineEdit(this, "sz_titul", new Point(510, 6), new Dimension(80, 22));
		oDCFixedText22 = new FixedText(this, "FixedText22", new Point(600, 8), new Dimension(40, 20), "RČ:");
		oDCrc = new SingleLineEdit(this, "rc", new Point(640, 6), new Dimension(120, 22));
		oDCtheFixedText11 = new FixedText(this, "theFixedText11", new Point(8, 36), new Dimension(110, 20), "Ulica, číslo:");
		oDCulicap = new ComboBox(this, "ulicap", new Point(120, 34), new Dimension(220, 22));
		oDCcisulp = new SingleLineEdit(this, "cisulp", new Point(350, 34), new Dimension(80, 22));
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", new Point(8, 64), new Dimension(110, 20), "Obec, PSČ:");
		oDCObecp = new SingleLineEdit(this, "Obecp", new Point(120, 62), new Dimension(80, 22));
		oDCPscp = new SingleLineEdit(this, "Pscp", new Point(210, 62), new Dimension(80, 22));
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", new Point(300, 64), new Dimension(50, 20), "Pošta:");
		oDCNazovp = new SingleLineEdit(this, "Nazovp", new Point(350, 62), new Dimension(200, 22));
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { oDCObecp, oDCPscp })
		{
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 6, 0);
			oCislo.Value = 0;
		}
		oDCtheFixedText14 = new FixedText(this, "theFixedText14", new Point(8, 92), new Dimension(110, 20), "Štát:");
		oDCStatp = new SingleLineEdit(this, "Statp", new Point(120, 90), new Dimension(160, 22));
		oDCtheFixedText15 = new FixedText(this, "theFixedText15", new Point(290, 92), new Dimension(60, 20), "Telefón:");
		oDCTelefp = new SingleLineEdit(this, "Telefp", new Point(350, 90), new Dimension(120, 22));
		oDCFaxp = new SingleLineEdit(this, "Faxp", new Point(480, 90), new Dimension(120, 22));
		PostInit(args);
	}
}

// the pick list of WinEdit's duplicate search: ZoznamPopl{oOwner, cOdkial} ("evidpopl", "evidobyv", "central", "uctadresy")
public partial class ZoznamPopl : DialogWindow
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public ZoznamPopl(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ZoznamPopl", true)
	{
		oDCPoplView = new ListView(this, "PoplView", new Point(8, 8), new Dimension(760, 320));
		oCCbtnVyber = new PushButton(this, "btnVyber", new Point(8, 336), new Dimension(100, 26), "Vyber");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(668, 336), new Dimension(100, 26), "Návrat");
		NativeForm.ClientSize = new System.Drawing.Size(776, 370);
		PostInit(args);
	}
}

// the list of taxpayers found by surname; btnNastav moves the register to the chosen one
public partial class TaxpayerListDialog : DialogWindow
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public TaxpayerListDialog(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "TaxpayerListDialog", true)
	{
		Caption = "Zoznam poplatníkov";
		ResultsListView = new ListView(this, "ZoznamView", new Point(8, 8), new Dimension(760, 320));
		oCCbtnNastav = new PushButton(this, "btnNastav", new Point(8, 336), new Dimension(100, 26), "Nastav");
		ReturnButton = new PushButton(this, "btnNavrat", new Point(668, 336), new Dimension(100, 26), "Návrat");
		NativeForm.ClientSize = new System.Drawing.Size(776, 370);
		PostInit(args);
	}
}
