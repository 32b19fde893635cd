// New code of part 003 (not in the first commit): the window layout of EvidOkno that the VO window editor made
// (constructor with the controls its code declares, the sub-window EvidOknoBr, the menus MENUEVID and ContMenuEvid),
// and the EvidOkno members its callers use and nobody defines (HladajRodcis, HladajPriezv, EnabDisEvidOkno,
// Rôzne_Obraz, the menu items without a method of their own, the buttons of the taxpayer's sub-tables ...).
// Laid out by VO.Layout.Arrange (the search fields and switches, the sub-window, the buttons below); written from the
// code that uses the controls.
using XSharp;
using XSharp.Internal;
using static EVIDPOPL.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : VO.DataWindow
{
	/// <summary>
	/// The VO Init parameter names; PostInit receives the whole args array unchanged.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public EvidOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "EvidOkno")
	{
		// The brackets are part of the caption text.
		Caption = "[Evid. poplatníkov]";
		// the controls in the order they stand; VO.Layout.Arrange places them (each label beside its field, the shown ones
		// only) and the sub-window with the taxpayer below them, the buttons at the bottom
		oDCFixedText1 = new VO.FixedText(this, "FixedText1", null, null, "VS:");
		// EditFocusChange looks for this edit under the name RODCISHLADAJ when it loses focus and
		// then searches by variable symbol.
		oDCRodcisHladaj = new VO.SingleLineEdit(this, "RodcisHladaj");
		oDCFixedText2 = new VO.FixedText(this, "FixedText2", null, null, "Priezvisko:");
		// The control name PriezvHladaj, not the field name, is what EditFocusChange matches, as
		// PRIEZVHLADAJ, for the surname search.
		SurnameSearchEdit = new VO.SingleLineEdit(this, "PriezvHladaj");
		oDCFixedText3 = new VO.FixedText(this, "FixedText3", null, null, "RČ:");
		BirthNumberSearchEdit = new VO.SingleLineEdit(this, "RcHladaj");
		// Zoznam is laid out like the search boxes, but EditFocusChange does nothing when it loses
		// focus.
		oDCFixedText4 = new VO.FixedText(this, "FixedText4", null, null, "Zoznam:");
		ItemList = new VO.SingleLineEdit(this, "Zoznam");
		// The access combo is hidden right after creation, and the Arrange call still lists it
		// among its names.
		AccessComboBox = new VO.ComboBox(this, "cmbZmena");
		AccessComboBox.Hide();
		YearCombo = new VO.ComboBox(this, "cmbRok");
		YearCombo.Hide();
		// ButtonClick turns this choice into PAR_INDEX "rodcis" and the next one into "priezv",
		// then reopens the register.
		oCCradRodcis = new VO.RadioButton(this, "radRodcis", null, null, "Podľa VS");
		oCCradPriezvisko = new VO.RadioButton(this, "radPriezvisko", null, null, "Podľa priezviska");

		// Unlike the other check boxes, this one only resets the taxpayer button in ButtonClick
		// and does not reopen the register.
		oDCCheckBox2 = new VO.CheckBox(this, "CheckBox2", null, null, "Celkový pohľad");
		oDCCheckBoxPrav = new VO.CheckBox(this, "CheckBoxPrav", null, null, "Právnické");
		oDCCheckBoxFyz = new VO.CheckBox(this, "CheckBoxFyz", null, null, "Fyzické");
		// Hidden, but ButtonClick still handles its name CHK_IBA_DAN should it be shown and
		// clicked.
		OnlyTaxCheck = new VO.CheckBox(this, "chk_Iba_Dan", null, null, "Iba daň");
		OnlyTaxCheck.Hide();
		oDCIbaJeden = new VO.CheckBox(this, "IbaJeden", null, null, "Iba jeden");
		oDCCheckBoxFA = new VO.CheckBox(this, "CheckBoxFA", null, null, "Fakt. adresa");
		oDCCheckBoxBezFA = new VO.CheckBox(this, "CheckBoxBezFA", null, null, "Bez fakt. adresy");
		oDCCheckBoxVymer = new VO.CheckBox(this, "CheckBoxVymer", null, null, "S výmerom");
		oDCCheckBoxBezVymeru = new VO.CheckBox(this, "CheckBoxBezVymeru", null, null, "Bez výmeru");
		OnlyUpvsCheck = new VO.CheckBox(this, "chkIbaUpvs", null, null, "Iba ÚPVS");
		// Both eDesk boxes are hidden at creation; their flags G_CHK_EDESK_NIE/_ANO are still set
		// in ButtonClick.
		oDCchk_eDesk_Nie = new VO.CheckBox(this, "chk_eDesk_Nie", null, null, "eDesk nie");
		oDCchk_eDesk_Nie.Hide();
		oDCchk_eDesk_Ano = new VO.CheckBox(this, "chk_eDesk_Ano", null, null, "eDesk áno");
		oDCchk_eDesk_Ano.Hide();

		// btnPopl is enabled through NastavbtnPopl and not by the loop of EnabDisEvidOkno, which
		// disables it when there is no record.
		oCCbtnPopl = new VO.PushButton(this, "btnPopl", null, null, "Poplatník");
		oCCbtnVymer = new VO.PushButton(this, "btnVymer", null, null, "Výmer");
		PaymentsButton = new VO.PushButton(this, "btnUhrady", null, null, "Úhrady");
		oCCbtnSplatky = new VO.PushButton(this, "btnSplatky", null, null, "Splátky");
		oCCbtnNedopl = new VO.PushButton(this, "btnNedopl", null, null, "Nedoplatky");
		// This hidden button opens the same table, "nedopl", as btnNedopl.
		oCCbtnNedopl_nv = new VO.PushButton(this, "btnNedopl_nv", null, null, "Nedopl. nv");
		oCCbtnNedopl_nv.Hide();
		oCCbtnDovpredpis = new VO.PushButton(this, "btnDovpredpis", null, null, "Dov. predpis");
		oCCbtnPenale = new VO.PushButton(this, "btnPenale", null, null, "Sankč. úrok");
		oCCbtnPokuty = new VO.PushButton(this, "btnPokuty", null, null, "Pokuty");
		// The field is YearButton, but the control name btnUrok is what links it to the method
		// btnUrok.
		YearButton = new VO.PushButton(this, "btnUrok", null, null, "Úrok");
		oCCbtnDoklady = new VO.PushButton(this, "btnDoklady", null, null, "Doklady");
		// This button is not in EnabDisEvidOkno's list, so the access and record checks there
		// leave it as it is.
		oCCbtnInfoDoklady = new VO.PushButton(this, "btnInfoDoklady", null, null, "Info doklady");

		// The sub-window must exist before Arrange, which places it, and before any search, since
		// NajdiRodcis, EditFocusChange and OpenPom read its Server.
		oSFEvidOknoBr = new EvidOknoBr(this);
		// These strings must match the control names given above, so renaming a control also means
		// changing it here.
		VO.Layout.Arrange(this, 5, "RodcisHladaj", "FixedText1", "PriezvHladaj", "FixedText2", "RcHladaj", "FixedText3", "Zoznam", "FixedText4",
			"cmbZmena", "Prístup", "cmbRok", "Rok");
		// Both menus are in place before PostInit, so code run from there can enable or disable
		// their items.
		Menu = new MENUEVID();
		ContextMenu = new ContMenuEvid();
		PostInit(args);
	}

	// ---- search, navigation and view (members called by 001, 005, 007, 008 and the menu) ----

	// positions the register on the taxpayer with this variable symbol; FALSE when he is not in it
	[ClipperCallingConvention(new string[] { "prodcis" })]
	public virtual __Usual HladajRodcis(params __Usual[] x)
	{
		// A missing argument becomes NIL, which AsString and Val turn into 0; a text value such as
		// " 1234 " is trimmed and read as 1234.
		__Usual prodcis = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		return NajdiRodcis(RT.Val(Core.AllTrim(RT.AsString(prodcis))), __Usual._NIL);
	}

	// the same in the register ordered by surname: the row of this surname and variable symbol
	[ClipperCallingConvention(new string[] { "prodcis", "ppriezv" })]
	public virtual __Usual HladajPriezv(params __Usual[] x)
	{
		// Same as HladajRodcis, but a second argument restricts the match to that surname.
		__Usual prodcis = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		__Usual ppriezv = (x == null || x.Length < 2) ? __Usual._NIL : x[1];
		return NajdiRodcis(RT.Val(Core.AllTrim(RT.AsString(prodcis))), ppriezv);
	}

	// in the register's select (dbevidpopl: ReOpenEvidOkno searches it before it gives it to the sub-window)
	private __Usual NajdiRodcis(__Usual nRodcis, __Usual cPriezv)
	{
		// The global select dbevidpopl comes first, and the sub-window's server is used only when
		// that is null; with neither, the search fails without a message.
		object oServer = (object)Global.Functions.dbevidpopl ?? __Usual.ToObject(oSFEvidOknoBr.Server);
		if (oServer == null)
		{
			return false;
		}
		// The current record is kept so that a failed search can return to it.
		__Usual nRecno = RT.IVarGet(oServer, "RECNO");
		// The scan starts from the top and checks every row in turn, so the first row that matches
		// wins.
		RT.Send(oServer, "GoTop");
		while (!(bool)RT.IVarGet(oServer, "EOF"))
		{
			// The variable symbol must match; the surname, trimmed on both sides, is checked only
			// when the caller gave one.
			if (__Usual.__InexactEquals(RT.Send(oServer, "FIELDGET", FieldSymbols._rodcis), nRodcis)
				&& (RT.IsNil(cPriezv) || __Usual.__InexactEquals(Core.AllTrim((string)RT.Send(oServer, "FIELDGET", FieldSymbols._priezvisko)), Core.AllTrim(RT.AsString(cPriezv)))))
			{
				// On a match, the server is left on the found row, and the taxpayer's symbol,
				// surname and district go into the globals that the other windows read.
				Global.Functions.G_RODCIS = (int)RT.Send(oServer, "FIELDGET", FieldSymbols._rodcis);
				Global.Functions.G_PRIEZV = Core.AllTrim((string)RT.Send(oServer, "FIELDGET", FieldSymbols._priezvisko));
				Global.Functions.G_ID_MCASTI = (int)RT.Send(oServer, "FIELDGET", FieldSymbols._id_mcasti);
				return true;
			}
			RT.Send(oServer, "Skip");
		}
		// No row matched: the server goes back to the saved record, then the user is told which
		// symbol was not found.
		RT.Send(oServer, "GoTo", nRecno);
		AssessmentUtils.Functions.OZT("Evidencia poplatníkov", "VS: " + Core.AllTrim(RT.Str(nRodcis)) + " sa nenašlo");
		return false;
	}

	// the search boxes: leaving one with a value finds the taxpayer
	[ClipperCallingConvention(new string[] { "oEditFocusChangeEvent" })]
	public override __Usual EditFocusChange(params __Usual[] x)
	{
		// The base handler runs first, whichever control the event comes from.
		__Usual oEvent = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		base.EditFocusChange(oEvent);
		string cName = Core.Upper((string)RT.IVarGet(__Usual.ToObject(oEvent), "Name"));
		// On gaining focus, only the control's upper-case name is recorded; Rôzne_Nová_veta and
		// OpenPom copy it, lower-cased, into G_FOCUS_EVIDPOPL.
		if ((bool)RT.IVarGet(__Usual.ToObject(oEvent), "GotFocus"))
		{
			Global.Functions.pFokusMenoDBFPrem = cName;
			return __Usual._NIL;
		}
		// Only leaving the box with a non-blank value searches; an empty box does nothing.
		if (cName == "RODCISHLADAJ" && !RT.Empty(Core.AllTrim(oDCRodcisHladaj.TextValue)))
		{
			// The fields and status line are refreshed only on a hit; NulujRodcis runs either way.
			if ((bool)HladajRodcis(oDCRodcisHladaj.TextValue))
			{
				oSFEvidOknoBr.NastavPrav();
				StavRiadok();
			}
			NulujRodcis();
		}
		else if (cName == "PRIEZVHLADAJ" && !RT.Empty(Core.AllTrim(SurnameSearchEdit.TextValue)))
		{
			// Matching is by start of surname, ignoring case: "nov" becomes "NOV" and stops at the
			// first row whose trimmed, upper-cased surname begins with it, such as "NOVÁKOVÁ".
			string cPriezv = Core.Upper(Core.AllTrim(SurnameSearchEdit.TextValue));
			object oServer = __Usual.ToObject(oSFEvidOknoBr.Server);
			// The row is remembered because the scan moves the server, and a miss returns to it.
			__Usual nRecno = RT.IVarGet(oServer, "RECNO");
			RT.Send(oServer, "GoTop");
			while (!(bool)RT.IVarGet(oServer, "EOF") && !Core.Upper(Core.AllTrim((string)RT.Send(oServer, "FIELDGET", FieldSymbols._priezvisko))).StartsWith(cPriezv))
			{
				RT.Send(oServer, "Skip");
			}
			if ((bool)RT.IVarGet(oServer, "EOF"))
			{
				RT.Send(oServer, "GoTo", nRecno);   // not found: the register stays on its taxpayer, as HladajRodcis does
				AssessmentUtils.Functions.OZT("Evidencia poplatníkov", "Priezvisko: " + cPriezv + " sa nenašlo");
			}
			else
			{
				// The found row's symbol goes to HladajRodcis, which scans again from the top,
				// possibly in dbevidpopl instead of this server, and stops at the first row with
				// that symbol.
				HladajRodcis(RT.Send(oServer, "FIELDGET", FieldSymbols._rodcis));
			}
			oSFEvidOknoBr.NastavPrav();   // found or not, the fields as a move shows them (the search went through the rows)
			StavRiadok();
			// The surname box is cleared after every search, hit or miss.
			ClearSurnameSearch();
		}
		return __Usual._NIL;
	}

	// the check boxes of the register's filter: the flag of the check box, then the register again
	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ButtonClick(params __Usual[] x)
	{
		// The base handler runs before the name and value are read.
		__Usual oEvent = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		base.ButtonClick(oEvent);
		string cName = Core.Upper((string)RT.IVarGet(__Usual.ToObject(oEvent), "Name"));
		// Value is read as bool before the switch, for every control whose click arrives here.
		bool lValue = (bool)RT.IVarGet(__Usual.ToObject(oEvent), "Value");
		switch (cName)
		{
			case "CHECKBOXPRAV": Global.Functions.G_CHECKPRAV = lValue; break;
			case "CHECKBOXFYZ": Global.Functions.G_CHECKFYZ = lValue; break;
			case "CHK_IBA_DAN": Global.Functions.G_CHK_IBA_DAN = lValue; break;
			case "CHECKBOXFA": Global.Functions.G_CHK_FA = lValue; break;
			case "CHECKBOXBEZFA": Global.Functions.G_CHK_BEZ_FA = lValue; break;
			case "CHECKBOXVYMER": Global.Functions.G_CHK_VYMER = lValue; break;
			case "CHECKBOXBEZVYMERU": Global.Functions.G_CHK_BEZ_VYMER = lValue; break;
			case "CHKIBAUPVS": Global.Functions.G_CHK_IBAUPVS = lValue; break;
			case "CHK_EDESK_NIE": Global.Functions.G_CHK_EDESK_NIE = lValue; break;
			case "CHK_EDESK_ANO": Global.Functions.G_CHK_EDESK_ANO = lValue; break;
			case "IBAJEDEN": Global.Functions.G_IbaJeden = lValue; break;
			// The overall view only changes which taxpayer button applies and returns at once, so
			// the register is not reopened.
			case "CHECKBOX2":
				Global.Functions.G_CelkovyPohlad = lValue;
				NastavbtnPopl();
				return __Usual._NIL;
			case "RADRODCIS": Global.Functions.PAR_INDEX = "rodcis"; break;
			case "RADPRIEZVISKO": Global.Functions.PAR_INDEX = "priezv"; break;
			// Any other control's click ends here, leaving the flags and the register untouched.
			default: return __Usual._NIL;
		}
		// Each filter or order change reopens the register in the view ZistiView picks, so the new
		// flag takes effect.
		OpenEvidOkno(ZistiView());
		return __Usual._NIL;
	}

	// the register's menu and buttons as the access allows them
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual EnabDisEvidOkno(params __Usual[] x)
	{
		VO.Menu oMenu = (VO.Menu)__Usual.ToObject(Menu);
		// EvidPocetViet of -1 means no record, which disables the sub-table buttons and btnPopl.
		bool lZaznam = Global.Functions.EvidPocetViet != -1;
		bool lZapis = !Global.Functions.G_IbaCitanie;
		// These six items write data, so read-only access (G_IbaCitanie) disables them all, and
		// otherwise they are enabled.
		int[] aZapis = { IDM_MENUEVID_Rôzne_Nová_veta_ID, IDM_MENUEVID_Rôzne_Vymaž_vetu_ID, IDM_MENUEVID_Rôzne_Prepočet_splátok_ID,
			IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_úroku_ID, IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_sankčného_úroku_ID,
			IDM_MENUEVID_Rôzne_Hromadný_prepočet_sankčného_úroku_ID };
		foreach (int nId in aZapis)
		{
			if (lZapis) oMenu.EnableItem(nId); else oMenu.DisableItem(nId);
		}
		// The print library is available when either G_EnableTlaclib or G_THINK is set.
		if (Global.Functions.G_EnableTlaclib || Global.Functions.G_THINK)
		{
			oMenu.EnableItem(IDM_MENUEVID_Rôzne_TLačová_knižnica_ID);
		}
		else
		{
			oMenu.DisableItem(IDM_MENUEVID_Rôzne_TLačová_knižnica_ID);
		}
		VO.PushButton[] aButtons = { oCCbtnVymer, PaymentsButton, oCCbtnSplatky, oCCbtnNedopl, oCCbtnNedopl_nv, oCCbtnDovpredpis, oCCbtnPenale, oCCbtnPokuty, YearButton, oCCbtnDoklady };
		foreach (VO.PushButton oButton in aButtons)
		{
			if (lZaznam) oButton.Enable(); else oButton.Disable();
		}
		// With a record, NastavbtnPopl decides the taxpayer button's state instead of enabling it
		// outright.
		if (lZaznam)
		{
			NastavbtnPopl();
		}
		else
		{
			oCCbtnPopl.Disable();
		}
		return this;
	}

	// the FO/PO switches are of no use when the register holds only one kind of person
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual HideFyzPrav(params __Usual[] x)
	{
		// An empty filter becomes "1=1" so that the " and prav..." appended below still forms a
		// valid condition, for example "1=1 and prav='.T.'".
		string cPodm = RT.Empty(Global.Functions.FEvidPodm) ? "1=1" : Global.Functions.FEvidPodm;
		// Legal persons are counted as prav='.T.', natural ones as every other value.
		__Usual nPrav = AssessmentUtils.Functions.SelectValueNumeric("evidpopl", "count(*) as pocet", cPodm + " and prav='.T.'");
		__Usual nFyz = AssessmentUtils.Functions.SelectValueNumeric("evidpopl", "count(*) as pocet", cPodm + " and prav<>'.T.'");
		// If either count is 0, both boxes are hidden; this method never shows them again.
		if (__Usual.__InexactEquals(nPrav, 0) || __Usual.__InexactEquals(nFyz, 0))
		{
			oDCCheckBoxPrav.Hide();
			oDCCheckBoxFyz.Hide();
		}
		return this;
	}

	// Rôzne_Obraz: the taxpayer's form (double click on a row of the register); Rôzne_Riadok: the rows
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Obraz(params __Usual[] x)
	{
		// The sub-window switches to its form first; the field settings and status line then
		// follow the new view.
		oSFEvidOknoBr.Rôzne_Obraz();
		oSFEvidOknoBr.NastavPrav();
		StavRiadok();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Riadok(params __Usual[] x)
	{
		// Only the status line is refreshed after returning to the rows; NastavPrav is not called
		// here.
		oSFEvidOknoBr.Rôzne_Riadok();
		StavRiadok();
		return this;
	}

	// ---- menu items whose window or function lives elsewhere ----

	// new taxpayer: WinEdit as btnPopl opens it, in the action "N"
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
	{
		// The focused control's name is stored in lower case before the form opens.
		Global.Functions.G_FOCUS_EVIDPOPL = Core.Lower(Global.Functions.pFokusMenoDBFPrem);
		AssessmentUtils.Functions.InfoDokladyHide();
		// The action "N" puts the form into new-record mode, and it must be set before WinEdit is
		// created.
		Global.Functions.pAKCIA = "N";
		object aTable = new WinEdit(Owner);
		RT.IVarPut(aTable, "Size", Global.Functions.G_POPL_SIZE);
		RT.IVarPut(aTable, "Origin", new VO.Point(1, 1));
		RT.Send(aTable, "EnableSystemMenu", false);
		RT.Send(aTable, "EnableMinBox", false);
		// The new window becomes the current window before it is shown.
		Global.Functions.oAktualneOkno = aTable;
		RT.Send(aTable, "show");
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Parametre(params __Usual[] x)
	{
		// The parameters window is owned by the register's owner, not by the register.
		ParamOkno oParam = new ParamOkno(Owner);
		oParam.Show();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Kataster_Zmeny(params __Usual[] x)
	{
		DlgZmeny oZmeny = new DlgZmeny(Owner);
		oZmeny.Show();
		return this;
	}

	// the print library: the templates window of the report engine (TALMELOR) without a caption
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_TLačová_knižnica(params __Usual[] x)
	{
		TALMELOR.Functions.OpenTalmelorSQL();
		return this;
	}

	// recalculation of all instalments of the register (the shell's AktualizujSplatky), as Hromadny_prepocet_uroku
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Prepočet_splátok(params __Usual[] x)
	{
		// After the recalculation, the register is reopened through the shell so the rows show the
		// new instalments; unlike its neighbours, this method returns NIL.
		RT.Send(Global.Functions.oShellOkno, "AktualizujSplatky");
		RT.Send(Global.Functions.oShellOkno, "ReOpenEvidOkno");
		return __Usual._NIL;
	}

	// ---- the buttons of the taxpayer's sub-tables (as WinVymer's buttons) ----

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnUhrady(params __Usual[] x) { return OpenPom("uhrady"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnSplatky(params __Usual[] x) { return OpenPom("splatky"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNedopl(params __Usual[] x) { return OpenPom("nedopl"); }

	/// <summary>
	/// The hidden Nedopl. nv button opens the same table as Nedoplatky.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNedopl_nv(params __Usual[] x) { return OpenPom("nedopl"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnDovpredpis(params __Usual[] x) { return OpenPom("dovpredpis"); }

	/// <summary>
	/// GPenale1 selects the table "penale1" instead of "penale"; btnUrok chooses "urok1" or "urok"
	/// the same way with GUrok1.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPenale(params __Usual[] x) { return OpenPom(Global.Functions.GPenale1 ? "penale1" : "penale"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPokuty(params __Usual[] x) { return OpenPom("pokuty"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnUrok(params __Usual[] x) { return OpenPom(Global.Functions.GUrok1 ? "urok1" : "urok"); }

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnDoklady(params __Usual[] x) { return OpenPom("doklady"); }

	/// <summary>
	/// The symbol comes from the sub-window server's current row, not from the search globals, so
	/// the table opens for the row the user sees.
	/// </summary>
	private __Usual OpenPom(string cTabulka)
	{
		Global.Functions.G_FOCUS_EVIDPOPL = Core.Lower(Global.Functions.pFokusMenoDBFPrem);
		Global.Functions.G_RODCIS = (int)RT.IVarGet(__Usual.ToObject(oSFEvidOknoBr.Server), "rodcis");
		POMOCNE.Functions.OpenPomSQL(Global.Functions.G_RODCIS, cTabulka);
		return this;
	}
}

// The register's menu: its items are the IDM_MENUEVID_ constants; each calls the EvidOkno method of its name, and the
// items whose method has another name call that method (Dopredu = SkipNext, Späť = SkipPrevious, Začiatok = GoTop ...).
public class MENUEVID : VO.Menu
{
	/// <summary>
	/// Each AddItem takes the ID, the method the item calls, the caption, and, for submenu items,
	/// the popup path with "|" between levels, plus an optional shortcut key.
	/// </summary>
	public MENUEVID(params __Usual[] a) : base()
	{
		AddItem(IDM_MENUEVID_Hľadaj_ID, "_Hľadaj", "&Hľadaj");
		AddItem(IDM_MENUEVID_Pokračuj_ID, "_Pokračuj", "&Pokračuj");
		AddItem(IDM_MENUEVID_Filter_ID, "_Filter", "&Filter");
		AddItem(IDM_MENUEVID_Index_ID, "_Index", "&Index");
		AddItem(IDM_MENUEVID_Tlač_ID, "_Tlač", "&Tlač");
		// The four navigation items call the server-style methods SkipPrevious, SkipNext, GoTop
		// and GoBottom, bound to PgUp, PgDn, Ctrl+Home and Ctrl+End.
		AddItem(IDM_MENUEVID_Rôzne_Späť_ID, "SkipPrevious", "&Späť", "&Rôzne", "PgUp");
		AddItem(IDM_MENUEVID_Rôzne_Dopredu_ID, "SkipNext", "&Dopredu", "&Rôzne", "PgDn");
		AddItem(IDM_MENUEVID_Rôzne_Začiatok_ID, "GoTop", "&Začiatok", "&Rôzne", "Ctrl+Home");
		AddItem(IDM_MENUEVID_Rôzne_Koniec_ID, "GoBottom", "&Koniec", "&Rôzne", "Ctrl+End");
		// Nová veta, Vymaž vetu, Prepočet splátok and the three mass recalculation items are the
		// IDs EnabDisEvidOkno disables under read-only access.
		AddItem(IDM_MENUEVID_Rôzne_Nová_veta_ID, "Rôzne_Nová_veta", "&Nová veta", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Vymaž_vetu_ID, "Rôzne_Vymaž_vetu_kromkova", "&Vymaž vetu", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_TLačová_knižnica_ID, "Rôzne_TLačová_knižnica", "&Tlačová knižnica", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Info_ID, "Rôzne_Info", "&Info", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Riadok_ID, "Rôzne_Riadok", "&Riadok", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Obraz_ID, "Rôzne_Obraz", "&Obraz", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Parametre_ID, "Rôzne_Parametre", "&Parametre", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Prepočet_splátok_ID, "Rôzne_Prepočet_splátok", "&Prepočet splátok", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Žurnál_adries_ID, "Rôzne_Žurnál_adries", "Žurnál &adries", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Žurnál_práce_ID, "Rôzne_Žurnál_práce", "&Žurnál práce", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Kontrola_splátok_ID, "Rôzne_Kontrola_splátok", "Kontrola &splátok", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Kontrola_párovania_ID, "Rôzne_Kontrola_párovania", "Kontrola &párovania", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Kontrola_integrity_ID, "Rôzne_Kontrola_integrity", "Kontrola &integrity", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Email_ID, "Rôzne_Email", "&Email", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Kontroly_výmerov_Existencia_výmeru_pre_nenulovú_daň_ID, "Rôzne_Kontroly_výmerov_Existencia_výmeru_pre_nenulovú_daň", "&Existencia výmeru pre nenulovú daň", "&Rôzne|Kontroly &výmerov");
		AddItem(IDM_MENUEVID_Rôzne_Kontroly_výmerov_Rozdielna_suma_výmeru_a_dane_ID, "Rôzne_Kontroly_výmerov_Rozdielna_suma_výmeru_a_dane", "&Rozdielna suma výmeru a dane", "&Rôzne|Kontroly &výmerov");
		AddItem(IDM_MENUEVID_Rôzne_Kataster_Kataster_ID, "EvidKataster", "&Kataster", "&Rôzne|&Kataster");
		AddItem(IDM_MENUEVID_Rôzne_Kataster_Zostavy_ID, "Rôzne_Kataster_Zostavy", "Z&ostavy", "&Rôzne|&Kataster");
		AddItem(IDM_MENUEVID_Rôzne_Kataster_Zmeny_ID, "Rôzne_Kataster_Zmeny", "&Zmeny", "&Rôzne|&Kataster");
		AddItem(IDM_MENUEVID_Rôzne_Neznámy_ID, "Rôzne_Neznámy", "Nez&námy", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_úroku_ID, "Hromadny_prepocet_uroku", "Hromadný prepočet &úroku", "&Rôzne|&Hromadný prepočet úroku");
		// This item and the next top-level one have different IDs but call the same method,
		// Hromadny_prepocet_sankcneho_uroku.
		AddItem(IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_sankčného_úroku_ID, "Hromadny_prepocet_sankcneho_uroku", "Hromadný prepočet &sankčného úroku", "&Rôzne|&Hromadný prepočet úroku");
		AddItem(IDM_MENUEVID_Rôzne_Hromadný_prepočet_sankčného_úroku_ID, "Hromadny_prepocet_sankcneho_uroku", "Hromadný prepočet sankčného úroku", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Hromadné_nahrávanie_úhrad_ID, "Rôzne_Hromadné_nahrávanie_úhrad", "Hromadné nahrávanie úhrad", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Zaslanie_predpisu_do_účtovníctva_ID, "UctovnyPredpis", "Zaslanie predpisu do účtovníctva", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Kvartálny_predpis_do_účtovníctva_ID, "Rôzne_Kvartálny_predpis_do_účtovníctva", "Kvartálny predpis do účtovníctva", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Zmeny_v_evidencii_obyvateľstva_ID, "ZmenyEvidObyv", "Zmeny v evidencii obyvateľstva", "&Rôzne");
		AddItem(IDM_MENUEVID_Rôzne_Príručky_Príručka_používateľa_ID, "PriruckaPouzivatela", "Príručka používateľa", "&Rôzne|Príručky");
		AddItem(IDM_MENUEVID_Rôzne_Príručky_Príručka_používateľa_ÚPVS_ID, "PriruckaPouzivatelaUPVS", "Príručka používateľa ÚPVS", "&Rôzne|Príručky");
		AddItem(IDM_MENUEVID_Rôzne_Príručky_Správca_systému_ID, "SpravcaSystemu", "Správca systému", "&Rôzne|Príručky");
		AddItem(IDM_MENUEVID_Rôzne_Príručky_Správca_systému_ÚPVS_ID, "SpravcaSystemuUPVS", "Správca systému ÚPVS", "&Rôzne|Príručky");
		AddItem(IDM_MENUEVID_Rôzne_Príručky_Prepojenie_s_účtovníctvom_ID, "PrepojeniesUctovnictvom", "Prepojenie s účtovníctvom", "&Rôzne|Príručky");
		AddItem(IDM_MENUEVID_Návrat_ID, "_Návrat", "&Návrat");
	}
}

// The register's context menu (right mouse button): the IDM_ContMenuEvid_ constants, each to the EvidOkno method
// that does it.
public class ContMenuEvid : VO.Menu
{
	/// <summary>
	/// Every item of this menu lies under the single popup P, and some go one level deeper through
	/// "|".
	/// </summary>
	public ContMenuEvid(params __Usual[] a) : base()
	{
		const string P = "&Evidencia poplatníkov";
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Info_ID, "Evidencia_poplatníkov_Info", "&Info", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Monitor_ID, "Evidencia_poplatníkov_Monitor", "Monitor", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Monitor1_ID, "Evidencia_poplatníkov_Monitor1", "Monitor1", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Test_ID, "Evidencia_poplatníkov_Test", "Test", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_predpisov_ID, "Evidencia_poplatníkov_Kontrola_predpisov", "Kontrola predpisov", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_TLACLIB_ID, "Evidencia_poplatníkov_Kontrola_TLACLIB", "Kontrola TLACLIB", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_úhrad_ID, "Evidencia_poplatníkov_Kontrola_úhrad", "Kontrola úhrad", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_BSP_v_splátkach_ID, "Evidencia_poplatníkov_Kontrola_BSP_v_splátkach", "Kontrola BSP v splátkach", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_MAG_DANE_ID_ID, "Evidencia_poplatníkov_Kontrola_MAG_DANE_ID", "Kontrola MAG DANE ID", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Oprava_nesprávneho_počtu_ID, "Evidencia_poplatníkov_Oprava_nesprávneho_počtu", "Oprava nesprávneho počtu", P);
		// Several items call a method named apart from their ID, such as ContextDebug and
		// Aktualizacia.
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_ContextDebug_ID, "ContextDebug", "Debug", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_ZobrazDebug_ID, "Evidencia_poplatníkov_ZobrazDebug", "Zobraz debug", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Aktualizácia_ID, "Aktualizacia", "Aktualizácia", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Test_stavovej_zostavy_ID, "TestStavovejZostavy", "Test stavovej zostavy", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Zaraď_do_filtra_ID, "Evidencia_poplatníkov_Zaraď_do_filtra", "Zaraď do filtra", P);
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Dátum_narodenia_z_RC_ID, "DatumNarodeniaZRC", "Dátum narodenia z RC", P + "|Rôzne");
		// TestGetIdentity is reached from two places, this item and one under Webové služby, with
		// different IDs.
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_TestGetIdentity_ID, "TestGetIdentity", "TestGetIdentity", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Prehľad_ÚPVS_ID, "ContextPrehladUpvs", "Prehľad ÚPVS", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Zruš_autlogin_ID, "ContextZrusAutLogin", "Zruš autlogin", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Zruš_iba_čítanie_ID, "ContextZrusIbaCitanie", "Zruš iba čítanie", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavDMSPreThink_ID, "Evidencia_poplatníkov_Rôzne_NastavDMSPreThink", "NastavDMSPreThink", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicDzn_ID, "Evidencia_poplatníkov_Rôzne_NastavenieIdUlicDzn", "Nastavenie IdUlic DzN", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicEvidpopl_ID, "Evidencia_poplatníkov_Rôzne_NastavenieIdUlicEvidpopl", "Nastavenie IdUlic Evidpopl", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicOdpady_ID, "Evidencia_poplatníkov_Rôzne_NastavenieIdUlicOdpady", "Nastavenie IdUlic Odpady", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicPes_ID, "Evidencia_poplatníkov_Rôzne_NastavenieIdUlicPes", "Nastavenie IdUlic Pes", P + "|Rôzne");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_GetIdentity_ID, "Evidencia_poplatníkov_Webové_služby_GetIdentity", "GetIdentity", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_TestGetIdentity_ID, "TestGetIdentity", "TestGetIdentity", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentity_ID, "Evidencia_poplatníkov_Webové_služby_WriteIdentity", "WriteIdentity", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentity_bez_prepisu_ID, "Evidencia_poplatníkov_Webové_služby_WriteIdentity_bez_prepisu", "WriteIdentity bez prepisu", P + "|Webové služby");
		// Calls WriteIdentitySPrepisom, which writes the identity found by GetIdentity over
		// idgovis and faxp of the current taxpayer.
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentitySPrepisom_ID, "WriteIdentitySPrepisom", "WriteIdentity s prepisom", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registrácia_ID, "EmailRegistracia", "Registrácia", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registrácia_2008_ID, "Evidencia_poplatníkov_Webové_služby_Registrácia_2008", "Registrácia 2008", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registracia2012_ID, "Evidencia_poplatníkov_Webové_služby_Registracia2012", "Registrácia 2012", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Ixrelia_ID, "WebSluzbaIxrelia", "Služba Ixrelia", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Fenrevia1_ID, "Evidencia_poplatníkov_Webové_služby_Služba_Fenrevia1", "Služba Fenrevia1", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Trimelzápis_do_Doklady_ID, "WebSluzbaFenrevia_Doklady", "Služba Trimelzápis do Doklady", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Trimelzápis_do_Evidpopl_ID, "WebSluzbaFenrevia_Evidpopl", "Služba Trimelzápis do Evidpopl", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Synchronizácia_ID, "Evidencia_poplatníkov_Webové_služby_Synchronizácia", "Synchronizácia", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Test_doručeniek_ID, "Evidencia_poplatníkov_Webové_služby_Test_doručeniek", "Test doručeniek", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Test_Objednávky_PDF_ID, "Evidencia_poplatníkov_Webové_služby_Test_Objednávky_PDF", "Test objednávky PDF", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_TestAdresar_ID, "Evidencia_poplatníkov_Webové_služby_TestAdresar", "TestAdresar", P + "|Webové služby");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_iba_VS_ID, "Telverel_Evidpopl_iba_VS", "Evidpopl iba VS", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Nádoba_ID, "Telverel_Nadoba", "Nádoba", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Nehnutelnost_ID, "Telverel_Nehnutelnost", "Nehnuteľnosť", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Rozhodnutie_ID, "Telverel_Rozhodnutie", "Rozhodnutie", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Subjekt_ID, "Telverel_Subjekt", "Subjekt", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_SubjektNehnutelnost_ID, "Telverel_SubjektNehnutelnost", "Subjekt - nehnuteľnosť", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Tri_kontroly_ID, "Telverel_tri_kontroly", "Tri kontroly", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Tri_kontroly_bez_porovnania_ID, "Telverel_tri_kontroly_bez_porovnania", "Tri kontroly bez porovnania", P + "|Telverel");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_ID, "Evidencia_poplatníkov_Help_Help", "Help", P + "|Help");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_pre_ContextMenu_ID, "Evidencia_poplatníkov_Help_Help_pre_ContextMenu", "Help pre ContextMenu", P + "|Help");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_pre_Fenrevia_ID, "Evidencia_poplatníkov_Help_Help_pre_Fenrevia", "Help pre Fenrevia", P + "|Help");
		AddItem(IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Zaslanie_emailu_ID, "Evidencia_poplatníkov_Help_Zaslanie_emailu", "Zaslanie emailu", P + "|Help");
	}
}
