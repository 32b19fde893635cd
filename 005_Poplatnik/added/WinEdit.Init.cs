// New code of part 005 (not in the first commit): the window layouts the VO window editor made for the taxpayer card
// WinEdit (its controls, and the tab control Zalozka1 with the pages Prechbydlisko and Zastupca), Prechbydlisko,
// Zastupca, ZoznamPopl and TaxpayerListDialog; and the WinEdit members its code calls and nobody defines:
// ZmenaPoplatnika (btnOK saves an existing taxpayer), NulujCRC (ZapisKatasterIco unlinks the cadastre) and the string
// form of RozdelUlicu (PostInit splits a stored street into street and number).
// The controls stand in the order of the card; VO.Layout.Arrange places them (each label beside its field, the shown ones only).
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
		// the controls in the order they stand on the card; VO.Layout.Arrange places them, each label beside its field
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", null, null, "Var. symbol");
		// Rodcis holds the variable symbol; it is one of the edits given a numeric N 12,0
		// FieldSpec further down, so it starts at 0 rather than empty.
		oDCRodcis = new SingleLineEdit(this, "Rodcis");
		RcCaptionLabel = new FixedText(this, "RCtxt", null, null, "Rodné číslo");
		// ZmenaPoplatnika reads this birth-number field as CurrentText, stores it in column rc,
		// and passes it to KontrolaRC unless it is empty, just "/", or the card is a legal person.
		BirthNumberEdit = new SingleLineEdit(this, "rc");
		// The legal-person box switches where ZmenaPoplatnika takes priezv, meno and titul from:
		// the authorised person on the Prechbydlisko page when ticked, this card's Meno and titul
		// when not. It is also stored as the text ".T." or ".F.".
		oDCprav = new CheckBox(this, "prav", null, null, "Právnická osoba");
		oDCtheFixedText3 = new FixedText(this, "theFixedText3", null, null, "Priezvisko");
		oDCPriezvisko = new SingleLineEdit(this, "Priezvisko");
		oDCtheFixedText5 = new FixedText(this, "theFixedText5", null, null, "Meno");
		oDCMeno = new SingleLineEdit(this, "Meno");
		oDCtheFixedText4 = new FixedText(this, "theFixedText4", null, null, "Titul");
		// For a natural person the title is saved from this combo's CurrentText, so free text
		// typed into it is kept as well as list entries.
		oDCtitul = new ComboBox(this, "titul");
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", null, null, "Právna forma");
		// Saved as only the first three characters of the combo text, so an entry such as "112
		// something" is stored as "112". The combo starts hidden.
		oDCpravna_forma = new ComboBox(this, "pravna_forma");
		oDCtxtFOfirma = new FixedText(this, "txtFOfirma", null, null, "Obch. meno FO");
		oDCFOfirma = new SingleLineEdit(this, "FOfirma");
		oDCtxtFOico = new FixedText(this, "txtFOico", null, null, "IČO FO");
		oDCFOico = new SingleLineEdit(this, "FOico");
		oDCtxtDic = new FixedText(this, "txtDic", null, null, "DIČ");
		oDCDIC = new SingleLineEdit(this, "DIC");
		oDCtxtIco_Dph = new FixedText(this, "txtIco_Dph", null, null, "IČ DPH");
		oDCIco_dph = new SingleLineEdit(this, "Ico_dph");
		oDCtxtICO = new FixedText(this, "txtICO", null, null, "IČO");
		oDCICO = new SingleLineEdit(this, "ICO");
		oDCtxtrodnePriezvisko = new FixedText(this, "txtrodnePriezvisko", null, null, "Rodné priezvisko");
		oDCrodnePriezvisko = new SingleLineEdit(this, "rodnePriezvisko");
		oDCtxtmiestoNarodenia = new FixedText(this, "txtmiestoNarodenia", null, null, "Miesto narodenia");
		oDCmiestoNarodenia = new SingleLineEdit(this, "miestoNarodenia");
		oDCtxtcisloOP = new FixedText(this, "txtcisloOP", null, null, "Číslo OP");
		oDCcisloOP = new SingleLineEdit(this, "cisloOP");
		oDCtxtplatnostOP = new FixedText(this, "txtplatnostOP", null, null, "Platnosť OP");
		oDCplatnostOP = new SingleLineEdit(this, "platnostOP");
		oDCtxtstatnaPrislusnost = new FixedText(this, "txtstatnaPrislusnost", null, null, "Štátna príslušnosť");
		oDCstatnaPrislusnost = new SingleLineEdit(this, "statnaPrislusnost");
		oDCtxtrodinnyStav = new FixedText(this, "txtrodinnyStav", null, null, "Rodinný stav");
		oDCrodinnyStav = new SingleLineEdit(this, "rodinnyStav");
		oDCtxtRCmanzel = new FixedText(this, "txtRCmanzel", null, null, "RČ manžela");
		oDCrcmanzel = new SingleLineEdit(this, "rcmanzel");
		oDCFixedText19 = new FixedText(this, "FixedText19", null, null, "Rozdelenie");
		// Rozdelenie is numeric like the other edits listed in the FieldSpec loop below.
		SecondaryEdit = new SingleLineEdit(this, "rozdel");
		oDCGroupBox6 = new GroupBox(this, "GroupBox6", null, null, "Doklady");   // the identity card's fields stand with the name: no own section
		oDCGroupBox6.Hide();
		oDCtheGroupBox1 = new GroupBox(this, "theGroupBox1", null, null, "Trvalé bydlisko");
		oDCtheFixedText6 = new FixedText(this, "theFixedText6", null, null, "Ulica");
		// The street combo and the number edit cisul are joined by ZmenaPoplatnika into one ulica
		// column; RozdelUlicu splits a stored value back into the two.
		oDCulica = new ComboBox(this, "ulica");
		oDCulica.FillUsing(A_CISULIC);   // the street list (ExternEvid: NaplnCisUlic) as the card's PreValidate looks the street up in it
		oDCcisul = new SingleLineEdit(this, "cisul");
		oDCtxtObec = new FixedText(this, "txtObec", null, null, "Obec");
		oDCObec = new SingleLineEdit(this, "Obec");
		oDCtheFixedText8 = new FixedText(this, "theFixedText8", null, null, "PSČ");
		// PSČ is numeric: its Value goes through Val and Str when saved, so the SQL gets a bare
		// number.
		PostalCodeEdit = new SingleLineEdit(this, "Psc");
		oDCtheFixedText9 = new FixedText(this, "theFixedText9", null, null, "Pošta");
		// The field named Nazov, labelled Pošta, is saved as nazov with its surrounding blanks
		// trimmed.
		CityEdit = new SingleLineEdit(this, "Nazov");
		oDCtheFixedText10 = new FixedText(this, "theFixedText10", null, null, "Štát");
		// The country combo is cut to 30 characters when saved, as is statp from the
		// temporary-address page.
		oDCstatt = new ComboBox(this, "statt");
		oDCtheFixedText16 = new FixedText(this, "theFixedText16", null, null, "Telefón");
		oDCTelefon = new SingleLineEdit(this, "Telefon");
		oDCtxtFax = new FixedText(this, "txtFax", null, null, "Fax");
		oDCFax = new SingleLineEdit(this, "Fax");
		oDCtheFixedText17 = new FixedText(this, "theFixedText17", null, null, "E-mail");
		oDCemail = new SingleLineEdit(this, "email");
		oDCtheGroupBox4 = new GroupBox(this, "theGroupBox4", null, null, "Ostatné");
		oDCtheFixedText18 = new FixedText(this, "theFixedText18", null, null, "Peňažný ústav");
		oDCPen_ust = new SingleLineEdit(this, "Pen_ust");
		oDCUcet = new SingleLineEdit(this, "Ucet");
		oDCNSKB = new SingleLineEdit(this, "NSKB");
		oDCtxtPov_rodcis1 = new FixedText(this, "txtPov_rodcis1", null, null, "Pôvodný VS");
		oDCpov_rodcis = new SingleLineEdit(this, "pov_rodcis");
		oDCtxtID_MCASTI = new FixedText(this, "txtID_MCASTI", null, null, "Mestská časť");
		oDCID_MCASTI = new SingleLineEdit(this, "ID_MCASTI");
		oDCchkDP = new CheckBox(this, "chkDP", null, null, "Daňové priznanie");
		// When this box is ticked, ZmenaPoplatnika refuses an invalid e-mail address unless
		// G_EMAILBEZKONTROLY is set.
		oDCchkDP2006 = new CheckBox(this, "chkDP2006", null, null, "e-mail");
		oDCchkZtp = new CheckBox(this, "chkZtp", null, null, "ZŤP");
		oDCtxtZtp = new FixedText(this, "txtZtp", null, null, "Platnosť ZŤP");
		oDCdatplatztp = new SingleLineEdit(this, "datplatztp");
		oDCtxtPov_rodcis = new FixedText(this, "txtPov_rodcis", null, null, "Dátum podania");
		oDCdatum_podania = new SingleLineEdit(this, "datum_podania");
		oDCtxtIDGovis = new FixedText(this, "txtIDGovis", null, null, "ID Govis");
		oDCIDGovis = new SingleLineEdit(this, "IDGovis");
		oDCtxtCA = new FixedText(this, "txtCA", null, null, "ID CA");
		oDCIDCA = new SingleLineEdit(this, "IDCA");
		// pom_ind has no label of its own and is both hidden and numeric from the start.
		oDCpom_ind = new SingleLineEdit(this, "pom_ind");
		oDCpozntxt = new FixedText(this, "pozntxt", null, null, "Poznámka");
		// The note is saved in evidpopl.pozn and, when G_POZNAMKA is set, also through
		// ZapisPoznamky within the same save.
		oDCpozn = new MultiLineEdit(this, "pozn", null, new Dimension(100, 40));
		oDCGroupBox5 = new GroupBox(this, "GroupBox5", null, null, "Fakturačná adresa");
		oDCtxt_fpriezvisko = new FixedText(this, "txt_fpriezvisko", null, null, "Meno");
		oDCf_meno = new SingleLineEdit(this, "f_meno");
		oDCtxt_fulica = new FixedText(this, "txt_fulica", null, null, "Ulica");
		oDCf_ulica = new ComboBox(this, "f_ulica");
		// The billing street gets the same street list as the main street, so both combos offer
		// the same entries.
		oDCf_ulica.FillUsing(A_CISULIC);
		oDCf_cisul = new SingleLineEdit(this, "f_cisul");
		oDCtxt_fpsc = new FixedText(this, "txt_fpsc", null, null, "PSČ");
		PostalCodeEdit2 = new SingleLineEdit(this, "f_psc");
		oDCtxt_fmesto = new FixedText(this, "txt_fmesto", null, null, "Mesto");
		oDCf_mesto = new SingleLineEdit(this, "f_mesto");
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", null, null, "Štát");
		oDCf_stat = new ComboBox(this, "f_stat");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", null, null, "Opustiť");
		oCCbtnkopia = new PushButton(this, "btnkopia", null, null, "Kópia");
		oCCbtnEditUlice = new PushButton(this, "btnEditUlice", null, null, "Ulice");
		oCCbtnInterneRC = new PushButton(this, "btnInterneRC", null, null, "Interné RČ");
		oCCbtnEditDorRajon = new PushButton(this, "btnEditDorRajon", null, null, "Rajóny");
		oCCbtnEmail = new PushButton(this, "btnEmail", null, null, "E-mail");
		oCCbtnIDCA = new PushButton(this, "btnIDCA", null, null, "ID CA");
		oCCbtnKontrolaEO = new PushButton(this, "btnKontrolaEO", null, null, "Kontrola EO");
		// shown by PostInit/ButtonClick only where the version, the options or a legal person need them (a label is
		// on the screen only with its field)
		foreach (Control oSkryte in new Control[] { oDCpom_ind, oDCrodinnyStav, oDCIDGovis, oDCIDCA, oCCbtnIDCA,
			oDCdatum_podania, oCCbtnEditDorRajon, oDCpravna_forma, oDCICO })
		{
			oSkryte.Hide();
		}
		// Interné RČ is created disabled; this constructor never enables it.
		oCCbtnInterneRC.Disable();
		// the numeric fields of evidpopl/kataster_ico/e_skratka (the code compares and Str()s their values)
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { oDCRodcis, oDCFOico, oDCICO, oDCObec, PostalCodeEdit, oDCpov_rodcis, oDCID_MCASTI, oDCpom_ind, SecondaryEdit })
		{
			// N with width 12 and no decimals makes Value a number. ZmenaPoplatnika turns it back
			// with Val(AsString(...)) and then Str/AllTrim: 81234 gives "81234", and a blank or
			// non-numeric entry gives 0, so the SQL text never has an empty numeric literal.
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 12, 0);
			// Starting each numeric field at 0 means a new card shows and saves 0 instead of an
			// empty value.
			oCislo.Value = 0;
		}
		// The tab control is built after the card's own fields, so both pages can be attached to
		// it right away.
		oDCZalozka1 = new TabControl(this, "Zalozka1", null, new Dimension(100, 136));
		// The page gets this window as owner and control id 0. ZmenaPoplatnika reads its fields by
		// name through VratHodnotuPola, so those names have to match the control names the
		// Prechbydlisko constructor creates (priezv, sz_meno, ulicap, cisulp, obecp, pscp, ...).
		oTPPRECHBYDLISKO = new Prechbydlisko(this, 0);
		oDCZalozka1.AppendTab(FormSymbols._prechbydlisko, "Prechodné bydlisko", oTPPRECHBYDLISKO, 0);
		// The Zastupca page is saved by ZmenaPoplatnika through oTPZASTUPCA.ZapisZastupcu with the
		// row's tmst.
		oTPZASTUPCA = new Zastupca(this, 0);
		oDCZalozka1.AppendTab(new __Symbol("ZASTUPCA"), "Zákonný zástupca", oTPZASTUPCA, 0);
		// The names come in pairs, field first and label second. Where a field has no FixedText of
		// its own (cisul, Ucet, NSKB, f_cisul), a plain text such as "Číslo" or "Kód banky" takes
		// the label's place. Controls left out of this list, for example FOfirma, ICO, DIC or Fax,
		// are not given positions by this call.
		Layout.Arrange(this, 3, "Rodcis", "theFixedText1", "rc", "RCtxt", "Priezvisko", "theFixedText3", "Meno", "theFixedText5",
			"titul", "theFixedText4", "pravna_forma", "theFixedText12", "rozdel", "FixedText19", "datum_podania", "txtPov_rodcis",
			"pov_rodcis", "txtPov_rodcis1", "ulica", "theFixedText6", "cisul", "Číslo", "Psc", "theFixedText8", "Nazov", "theFixedText9",
			"statt", "theFixedText10", "Telefon", "theFixedText16", "email", "theFixedText17", "Pen_ust", "theFixedText18",
			"Ucet", "Číslo účtu", "NSKB", "Kód banky", "datplatztp", "txtZtp", "IDCA", "txtCA", "pozn", "pozntxt",
			"f_meno", "txt_fpriezvisko", "f_ulica", "txt_fulica", "f_cisul", "Číslo", "f_psc", "txt_fpsc", "f_mesto", "txt_fmesto", "f_stat", "theFixedText13");
		// The server is the third argument; when it is NIL or absent, no Use is done and the
		// window has no bound server.
		__Usual oServer = args.Length > 2 ? args[2] : __Usual._NIL;
		if (!oServer.IsNil)
		{
			Use(oServer);
		}
		// PostInit runs last, so every control, both tab pages and any server already exist when
		// it shows, hides or fills them; it gets the same arguments as the constructor.
		PostInit(args);
	}

	// split a stored street "Hlavná 12" into {street, number} as the server form does (the number after the last
	// space or dot; without the street list (G_CISULIC) the whole text is the street)
	public virtual __Usual RozdelUlicu(string cUlica)
	{
		// The text is trimmed first, so a trailing blank cannot act as the separator; an empty
		// input ends as {"", ""}.
		string cUl = Core.AllTrim(cUlica);
		int i = cUl.Length;
		// With no street list there is nothing to split against, so the whole text stays the
		// street and the number is empty.
		if (!G_CISULIC)
		{
			return new __Array(new __Usual[] { cUl, "" });
		}
		// Scans backwards over 1-based positions, decrementing before each test. The first
		// position checked is Length-1, so a separator in the final character never splits. For
		// "Hlavná 12" (length 9) positions 8 and 7 are tested, and the loop stops at 7, the space.
		while (i > 0)
		{
			i -= 1;
			if (RT.SubStr(cUl, i, 1) == " " || RT.SubStr(cUl, i, 1) == ".")
			{
				break;
			}
		}
		// No space or dot was found, so the text is returned as the street with an empty number.
		if (i <= 0)
		{
			return new __Array(new __Usual[] { cUl, "" });
		}
		// Everything before the separator becomes the street and everything after it the number,
		// each trimmed: i=7 gives SubStr(1,6)="Hlavná" and SubStr(8)="12". Because the scan runs
		// from the end, the last separator wins, so "Nám. SNP 5" splits into "Nám. SNP" and "5".
		return new __Array(new __Usual[] { Core.AllTrim(RT.SubStr(cUl, 1, i - 1)), Core.AllTrim(RT.SubStr(cUl, i + 1)) });
	}

	// the reverse of ZapisCRC: the cadastre owners linked to this taxpayer through the IČO/RČ that was removed are free again
	[ClipperCallingConvention(new string[] { "prodcis", "pIco", "pPrav" })]
	public virtual __Usual NulujCRC(params __Usual[] f)
	{
		// A call with no arguments leaves f null, so the argument count is taken with a null
		// check.
		int nArgs = f != null ? f.Length : 0;
		// The taxpayer number is turned to text with Str and trimmed, because it is spliced
		// straight into the WHERE clauses below.
		string cRodcis = Core.AllTrim(RT.Str(nArgs >= 1 ? f[0] : __Usual._NIL));
		// A missing or NIL IČO becomes "", which the guard below treats as nothing to unlink.
		string cIco = nArgs >= 2 && !f[1].IsNil ? Core.AllTrim(RT.AsString(f[1])) : "";
		// The kpv value in the cadastre rows is "1" when pPrav is true and "3" otherwise,
		// including when the third argument is absent.
		string cKpv = nArgs >= 3 && (bool)f[2] ? "1" : "3";
		// With the cadastre off, or no IČO (empty or "0"), there is nothing to clear, and the
		// method answers true so the caller's save goes on.
		if (!G_KATASTER || RT.Empty(cIco) || cIco == "0")
		{
			return true;
		}
		// Three statements clear the links. In the vl table crc is matched against ico, and crc1
		// against rci. In the uz table crc is matched against ico. Each clears only rows whose
		// kpv, link and IČO all match.
		foreach (string cPrikaz in new string[] {
			"update " + G_IKNtext + "vl set crc=0 where kpv=" + cKpv + " and crc=" + cRodcis + " and ico=" + cIco,
			"update " + G_IKNtext + "vl set crc1=0 where kpv=" + cKpv + " and crc1=" + cRodcis + " and rci=" + cIco,
			"update " + G_IKNtext + "uz set crc=0 where kpv=" + cKpv + " and crc=" + cRodcis + " and ico=" + cIco })
		{
			// The method stops at the first statement that fails and returns false. It issues no
			// Rollback itself: statements already run are undone by the caller's Rollback, as
			// ZmenaPoplatnika does when ZapisKatasterIco fails.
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
		// A blank surname or company name stops the save before anything touches the database.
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
		// The birth number is checked only for a natural person and only when it holds more than a
		// bare "/".
		if (RT.Len(Core.AllTrim((string)BirthNumberEdit.CurrentText)) > 0 && Core.AllTrim((string)BirthNumberEdit.CurrentText) != "/" && !(bool)oDCprav.Value)
		{
			if (!(bool)Poplatnik.Functions.KontrolaRC(BirthNumberEdit.CurrentText))
			{
				return false;
			}
		}
		// The current row is read first. Its tmst guards the update, and the old surname, street
		// and legal flag decide which follow-up changes are needed.
		oSel = new SQLSelect("select tmst,priezvisko,ulica,prav from evidpopl where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)), oSpojenie1);
		oSel.Execute();
		// A select error or an empty result (BoF and EoF both set) is reported as the taxpayer
		// missing from the register.
		if (!(bool)ShowSelError_xide(false, false, oSel) || ((bool)oSel.BoF && (bool)oSel.EoF))
		{
			OZT(Core.AllTrim(RT.Str(G_RODCIS)), "Poplatník nie je v evidencii");
			return false;
		}
		cTmst = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._tmst));
		cStarePriezvisko = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._priezvisko));
		cStaraUlica = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._ulica));
		cStarePrav = Core.AllTrim((string)oSel.FIELDGET(FormSymbols._prav));
		// The select is closed before the update is run on the same data.
		oSel.Close();
		// Street and number are joined with one space and cut to 40 characters. "Hlavná" and "12"
		// give "Hlavná 12"; with an empty number the stored text keeps a trailing blank.
		cUlica = RT.SubStr(Core.AllTrim((string)oDCulica.CurrentText) + " " + Core.AllTrim((string)oDCcisul.CurrentText), 1, 40);
		// The legal flag is kept as the same ".T."/".F." text that the prav column holds, so it
		// can be compared with cStarePrav below.
		cPrav = (bool)oDCprav.Value ? ".T." : ".F.";
		cSql = "update evidpopl set ";
		// For a legal person, priezv, meno and titul describe the authorised person from the
		// Prechbydlisko page. For a natural person, priezv is set to a single blank.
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
		// Numeric columns go in without quotes: Val of the text, then Str and AllTrim, so a blank
		// field writes obec=0.
		cSql += "obec=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(oDCObec.Value)))) + ",";
		cSql += "psc=" + Core.AllTrim(RT.Str(RT.Val(RT.AsString(PostalCodeEdit.Value)))) + ",";
		cSql += "nazov='" + SqlText(Core.AllTrim((string)CityEdit.CurrentText)) + "',";
		cSql += "statt='" + SqlText(RT.SubStr(Core.AllTrim((string)oDCstatt.CurrentText), 1, 30)) + "',";
		cSql += "telefon='" + SqlText(Core.AllTrim((string)oDCTelefon.CurrentText)) + "',";
		cSql += "fax='" + SqlText(Core.AllTrim((string)oDCFax.CurrentText)) + "',";
		// The temporary street is joined from ulicap and cisulp like the main street, but it is
		// not cut to 40 characters.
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
		// priezv_bez_abc stores the same surname passed through BezDiakrit, so it is the
		// diacritic-free copy of priezvisko.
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
		// The tmst read above is part of the condition, so the update applies only to the row in
		// the state it was read.
		cSql += " where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)) + " and tmst='" + SqlText(cTmst) + "'";
		// From here on, every failure rolls back the whole save before returning false.
		if (!(bool)RT.Send(oShellOkno, "StmtExec", cSql))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		// The surname or legal-form change is carried into the fee tables only when either one
		// actually differs from the stored row.
		if (cStarePriezvisko != Core.AllTrim((string)oDCPriezvisko.CurrentText) || cStarePrav != cPrav)
		{
			// both return FALSE on an error (after their own Rollback), NIL when done
			uVysledok = Poplatnik.Functions.ZmenaPriezviska(G_RODCIS, G_RODCIS, oDCprav.Value, Core.AllTrim((string)oDCPriezvisko.CurrentText));
			// Only a logical false counts as an error; NIL, which means done, lets the save
			// continue.
			if (uVysledok.IsLogic && !(bool)uVysledok)
			{
				RT.Send(oShellOkno, "Rollback");
				return false;
			}
		}
		// Both sides are trimmed, so the trailing blank left by an empty house number does not by
		// itself count as a street change.
		if (cStaraUlica != Core.AllTrim(cUlica))
		{
			uVysledok = Poplatnik.Functions.ZmenaUlice(G_RODCIS, cUlica);
			if (uVysledok.IsLogic && !(bool)uVysledok)
			{
				RT.Send(oShellOkno, "Rollback");
				return false;
			}
		}
		// The note table is written only when G_POZNAMKA is set; its failure rolls back everything
		// written so far.
		if (G_POZNAMKA && !(bool)ZapisPoznamky(G_RODCIS, oDCpozn.CurrentText))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		// The four writes run in this order and stop at the first false, through short-circuit
		// evaluation: billing address, cadastre IČO, representative, e-mail. Later ones are then
		// skipped, and all of them are rolled back.
		if (!(bool)ZapisFaktAdresa(G_RODCIS) || !(bool)ZapisKatasterIco(G_RODCIS) || !(bool)oTPZASTUPCA.ZapisZastupcu(cTmst) || !(bool)ZapisEmail(cTmst))
		{
			RT.Send(oShellOkno, "Rollback");
			return false;
		}
		// The journal entry ("Z", "M", evidpopl) is written before Commit, so it is committed
		// together with the changes.
		RT.Send(oShellOkno, "P_Zurnal", cTmst, CCODE, G_RODCIS, "Z", "M", "evidpopl", 0);
		RT.Send(oShellOkno, "Commit");
		// The card closes only after the commit succeeds; every false return above leaves it open
		// with the entered values.
		EndWindow(true);
		// G_PRIEZV gets the new surname so that ReOpenEvidOkno can reopen the register positioned
		// on G_RODCIS under that name.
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
		oDCtheFixedText20 = new FixedText(this, "theFixedText20", null, null, "Oprávnená osoba");
		// For a legal person, ZmenaPoplatnika saves this field as evidpopl.priezv, with sz_meno
		// and sz_titul as meno and titul.
		SurnameEdit = new SingleLineEdit(this, "priezv");
		oDCtheFixedText21 = new FixedText(this, "theFixedText21", null, null, "Meno");
		oDCsz_meno = new SingleLineEdit(this, "sz_meno");
		oDCFixedText21 = new FixedText(this, "FixedText21", null, null, "Titul");
		oDCsz_titul = new SingleLineEdit(this, "sz_titul");
		oDCFixedText22 = new FixedText(this, "FixedText22", null, null, "Postavenie k PO");
		oDCpostav_k_PO = new SingleLineEdit(this, "postav_k_PO");
		oDCtheFixedText11 = new FixedText(this, "theFixedText11", null, null, "Ulica");
		oDCulicap = new ComboBox(this, "ulicap");
		// The temporary street takes the same street list as the card's main street.
		oDCulicap.FillUsing(A_CISULIC);
		oDCcisulp = new SingleLineEdit(this, "cisulp");
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", null, null, "Obec");
		MunicipalityEdit = new SingleLineEdit(this, "obecp");
		PostalCodeEdit = new SingleLineEdit(this, "pscp");
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", null, null, "Pošta");
		PostOfficeNameEdit = new SingleLineEdit(this, "nazovp");
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { MunicipalityEdit, PostalCodeEdit })
		{
			// Municipality and postal code here are numeric with width 6, narrower than the
			// width-12 fields on WinEdit; the save passes them through Val and Str like the
			// others.
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 6, 0);
			oCislo.Value = 0;
		}
		oDCtheFixedText14 = new FixedText(this, "theFixedText14", null, null, "Štát");
		oDCStatp = new SingleLineEdit(this, "Statp");
		oDCtheFixedText15 = new FixedText(this, "theFixedText15", null, null, "Telefón");
		oDCTelefp = new SingleLineEdit(this, "Telefp");
		oDCFaxp = new SingleLineEdit(this, "Faxp");
		// As on the card, fields without their own FixedText (cisulp, pscp, Faxp) get a plain text
		// label in the pair.
		Layout.Arrange(this, 3, "priezv", "theFixedText20", "sz_meno", "theFixedText21", "sz_titul", "FixedText21", "postav_k_PO", "FixedText22",
			"ulicap", "theFixedText11", "cisulp", "Číslo", "obecp", "theFixedText12", "pscp", "PSČ", "nazovp", "theFixedText13",
			"Statp", "theFixedText14", "Telefp", "theFixedText15", "Faxp", "Fax");
		// PostInit runs after every control and the layout exist, with the constructor's
		// arguments.
		PostInit(args);
	}
}

// the tab page "legal representative" of WinEdit
public partial class Zastupca : DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public Zastupca(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Zastupca")
	{
		oDCtheFixedText20 = new FixedText(this, "theFixedText20", null, null, "Zástupca");
		oDCpriezv = new SingleLineEdit(this, "priezv");
		oDCtheFixedText21 = new FixedText(this, "theFixedText21", null, null, "Meno");
		oDCsz_meno = new SingleLineEdit(this, "sz_meno");
		oDCFixedText21 = new FixedText(this, "FixedText21", null, null, "Titul");
		oDCsz_titul = new SingleLineEdit(this, "sz_titul");
		oDCFixedText22 = new FixedText(this, "FixedText22", null, null, "RČ");
		// The representative's birth number lives on this page, apart from the taxpayer's own rc
		// field on WinEdit.
		oDCrc = new SingleLineEdit(this, "rc");
		oDCtheFixedText11 = new FixedText(this, "theFixedText11", null, null, "Ulica");
		oDCulicap = new ComboBox(this, "ulicap");
		oDCulicap.FillUsing(A_CISULIC);
		oDCcisulp = new SingleLineEdit(this, "cisulp");
		oDCtheFixedText12 = new FixedText(this, "theFixedText12", null, null, "Obec");
		oDCObecp = new SingleLineEdit(this, "Obecp");
		oDCPscp = new SingleLineEdit(this, "Pscp");
		oDCtheFixedText13 = new FixedText(this, "theFixedText13", null, null, "Pošta");
		oDCNazovp = new SingleLineEdit(this, "Nazovp");
		foreach (SingleLineEdit oCislo in new SingleLineEdit[] { oDCObecp, oDCPscp })
		{
			// Municipality and postal code of the representative are numeric with width 6, as on
			// the Prechbydlisko page.
			oCislo.FieldSpec = new FieldSpec(new HyperLabel(oCislo.NameSym), "N", 6, 0);
			oCislo.Value = 0;
		}
		oDCtheFixedText14 = new FixedText(this, "theFixedText14", null, null, "Štát");
		oDCStatp = new SingleLineEdit(this, "Statp");
		oDCtheFixedText15 = new FixedText(this, "theFixedText15", null, null, "Telefón");
		oDCTelefp = new SingleLineEdit(this, "Telefp");
		oDCFaxp = new SingleLineEdit(this, "Faxp");
		// The pairs follow the same field-then-label order; rc takes the place that postav_k_PO
		// has on the Prechbydlisko page.
		Layout.Arrange(this, 3, "priezv", "theFixedText20", "sz_meno", "theFixedText21", "sz_titul", "FixedText21", "rc", "FixedText22",
			"ulicap", "theFixedText11", "cisulp", "Číslo", "Obecp", "theFixedText12", "Pscp", "PSČ", "Nazovp", "theFixedText13",
			"Statp", "theFixedText14", "Telefp", "theFixedText15", "Faxp", "Fax");
		PostInit(args);
	}
}

// the pick list of WinEdit's duplicate search: ZoznamPopl{oOwner, cOdkial} ("evidpopl", "evidobyv", "central", "uctadresy")
public partial class ZoznamPopl : DialogWindow
{
	/// <summary>
	/// The third base argument, true, opens the list as a modal dialog.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public ZoznamPopl(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ZoznamPopl", true)
	{
		// Positions are fixed rather than arranged. The list is 760 wide at x=8, which leaves 8 on
		// each side of the 776-wide client area; the buttons at y=336 with height 26 leave 8 below
		// within the height of 370.
		oDCPoplView = new ListView(this, "PoplView", new Point(8, 8), new Dimension(760, 320));
		oCCbtnVyber = new PushButton(this, "btnVyber", new Point(8, 336), new Dimension(100, 26), "Vyber");
		// Návrat stands at x=668, so its right edge (668+100=768) lines up with the list's right
		// edge.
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
		// Uses the same geometry as ZoznamPopl, with the list at 8,8 sized 760 by 320 and the
		// buttons along the bottom.
		ResultsListView = new ListView(this, "ZoznamView", new Point(8, 8), new Dimension(760, 320));
		oCCbtnNastav = new PushButton(this, "btnNastav", new Point(8, 336), new Dimension(100, 26), "Nastav");
		// The button keeps the control name btnNavrat as in ZoznamPopl, while the field holding it
		// is called ReturnButton.
		ReturnButton = new PushButton(this, "btnNavrat", new Point(668, 336), new Dimension(100, 26), "Návrat");
		NativeForm.ClientSize = new System.Drawing.Size(776, 370);
		PostInit(args);
	}
}
