/*
 * Shows one record at a time from a browser's server in a form, lets the user edit it, and writes
 * it back with a hand-built SQL UPDATE inside the owner's transaction. PostInit picks the mode:
 * with no extra argument the window is a browse list, and with one it becomes an edit form whose
 * parent list is kept in oAktBrowser and whose controls are filled by NaplnPriestupky. In edit
 * mode PreValidate recomputes amounts through PrepocetDane and sets BolaZmena. Navigation, OK and
 * Opustiť read that flag to save, journal or roll back. The list-mode handlers open an edit form,
 * insert a record, run batch recalculation or move a record to another rodcis, and most of them
 * finish by reopening the list through SP4_ReOpenPoplatokOkno.
 */
using System;
using System.Globalization;
using Usual = XSharp.__Usual;
using Float = XSharp.__Float;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class W_Priestupky : VO.DataWindow
{
	/// <summary>
	/// These match the Win32 message box values: Opustiť sums the first two into the TextBox type
	/// and compares the result of Show with IDYES.
	/// </summary>
	private const int BUTTONYESNO = 4;
	private const int ICONQUESTION = 32;
	private const int IDYES = 6;

	/// <summary>
	/// Parent list window whose server supplies the current record for navigation, filling and
	/// updating. It is assigned only in PostInit when an extra argument is passed, so only the edit
	/// form has it.
	/// </summary>
	protected object oAktBrowser;
	/// <summary>
	/// Set by PreValidate in edit mode and cleared after a successful save. While it is true,
	/// navigating saves first, UpdPriestupky may write a journal entry, and Opustiť asks before
	/// closing.
	/// </summary>
	protected bool BolaZmena;

	/// <summary>
	/// Each of these properties reads and writes the data field named by its ControlSymbols symbol
	/// through FIELDGET and FIELDPUT, with no conversion.
	/// </summary>
	public virtual Usual ciskon
	{
		get { return FIELDGET((Usual)ControlSymbols._ciskon); }
		set { FIELDPUT((Usual)ControlSymbols._ciskon, value); }
	}
	public virtual Usual eP_DAN
	{
		get { return FIELDGET((Usual)ControlSymbols.EpDan); }
		set { FIELDPUT((Usual)ControlSymbols.EpDan, value); }
	}
	public virtual Usual espolu
	{
		get { return FIELDGET((Usual)ControlSymbols._espolu); }
		set { FIELDPUT((Usual)ControlSymbols._espolu, value); }
	}
	public virtual Usual euhrp_dan
	{
		get { return FIELDGET((Usual)ControlSymbols.EuhrpDan); }
		set { FIELDPUT((Usual)ControlSymbols.EuhrpDan, value); }
	}
	public virtual Usual korekcia
	{
		get { return FIELDGET((Usual)ControlSymbols.Korekcia); }
		set { FIELDPUT((Usual)ControlSymbols.Korekcia, value); }
	}
	public virtual Usual KS
	{
		get { return FIELDGET((Usual)ControlSymbols.Ks); }
		set { FIELDPUT((Usual)ControlSymbols.Ks, value); }
	}
	public virtual Usual P_DAN
	{
		get { return FIELDGET((Usual)ControlSymbols.PDan); }
		set { FIELDPUT((Usual)ControlSymbols.PDan, value); }
	}
	public virtual Usual pokuty
	{
		get { return FIELDGET((Usual)ControlSymbols._pokuty); }
		set { FIELDPUT((Usual)ControlSymbols._pokuty, value); }
	}
	public virtual Usual POZN
	{
		get { return FIELDGET((Usual)ControlSymbols.Pozn); }
		set { FIELDPUT((Usual)ControlSymbols.Pozn, value); }
	}
	public virtual Usual Prav
	{
		get { return FIELDGET((Usual)ControlSymbols._prav); }
		set { FIELDPUT((Usual)ControlSymbols._prav, value); }
	}
	public virtual Usual PRIEZVISKO
	{
		get { return FIELDGET((Usual)ControlSymbols._priezvisko); }
		set { FIELDPUT((Usual)ControlSymbols._priezvisko, value); }
	}
	public virtual Usual RODCIS
	{
		get { return FIELDGET((Usual)ControlSymbols._rodcis); }
		set { FIELDPUT((Usual)ControlSymbols._rodcis, value); }
	}
	public virtual Usual rodcis1
	{
		get { return FIELDGET((Usual)ControlSymbols._rodcis1); }
		set { FIELDPUT((Usual)ControlSymbols._rodcis1, value); }
	}
	public virtual Usual SADZBA
	{
		get { return FIELDGET((Usual)ControlSymbols.Sadzba); }
		set { FIELDPUT((Usual)ControlSymbols.Sadzba, value); }
	}
	public virtual Usual splatnost
	{
		get { return FIELDGET((Usual)ControlSymbols._splatnost); }
		set { FIELDPUT((Usual)ControlSymbols._splatnost, value); }
	}
	public virtual Usual spolu
	{
		get { return FIELDGET((Usual)ControlSymbols._spolu); }
		set { FIELDPUT((Usual)ControlSymbols._spolu, value); }
	}
	public virtual Usual typ
	{
		get { return FIELDGET((Usual)ControlSymbols.Typ); }
		set { FIELDPUT((Usual)ControlSymbols.Typ, value); }
	}
	public virtual Usual UBYTKAP
	{
		get { return FIELDGET((Usual)ControlSymbols.Ubytkap); }
		set { FIELDPUT((Usual)ControlSymbols.Ubytkap, value); }
	}
	public virtual Usual uhrp_dan
	{
		get { return FIELDGET((Usual)ControlSymbols.UhrpDan); }
		set { FIELDPUT((Usual)ControlSymbols.UhrpDan, value); }
	}
	public virtual Usual uhrpok
	{
		get { return FIELDGET((Usual)ControlSymbols.Uhrpok); }
		set { FIELDPUT((Usual)ControlSymbols.Uhrpok, value); }
	}
	public virtual Usual ulava
	{
		get { return FIELDGET((Usual)ControlSymbols._ulava); }
		set { FIELDPUT((Usual)ControlSymbols._ulava, value); }
	}
	public virtual Usual zariadenie
	{
		get { return FIELDGET((Usual)ControlSymbols._zariadenie); }
		set { FIELDPUT((Usual)ControlSymbols._zariadenie, value); }
	}
	public virtual Usual ziadulav
	{
		get { return FIELDGET((Usual)ControlSymbols._ziadulav); }
		set { FIELDPUT((Usual)ControlSymbols._ziadulav, value); }
	}
	public virtual Usual zvysp_dan
	{
		get { return FIELDGET((Usual)ControlSymbols.ZvyspDan); }
		set { FIELDPUT((Usual)ControlSymbols.ZvyspDan, value); }
	}
	public virtual Usual zvyspok
	{
		get { return FIELDGET((Usual)ControlSymbols.Zvyspok); }
		set { FIELDPUT((Usual)ControlSymbols.Zvyspok, value); }
	}

	/// <summary>
	/// Doubles every single quote so the text can sit between quotes in an SQL literal, e.g. O'Hara
	/// becomes O''Hara. A null value becomes an empty string.
	/// </summary>
	private static string SqlText(string value)
	{
		return value == null ? "" : value.Replace("'", "''");
	}

	/// <summary>
	/// Accepts only an optional leading sign, digits and a decimal point, parsed with the invariant
	/// culture, so "-12.50" gives "-12.50" while "1,5", "1e3" and "" fail. Leading spaces also
	/// fail, which is why callers trim first. On failure the out value is empty.
	/// </summary>
	private static bool SqlNumber(string value, out string number)
	{
		decimal d;
		bool ok = decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d);
		number = ok ? d.ToString(CultureInfo.InvariantCulture) : "";
		return ok;
	}

	/// <summary>
	/// Moves one record forward unless the current record number equals the record count, i.e. the
	/// last record. The controls and caption are then refilled for the new record.
	/// </summary>
	public virtual Usual _Dopredu(params Usual[] args)
	{
		if (Usual.__InexactEquals(RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO"), RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECCOUNT")))
		{
		}
		else
		{
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "Info", new Usual[] { "     >>", " " });
			if (BolaZmena)
			{
				// The save has to happen before the skip, because UpdPriestupky keys its UPDATE on
				// the tmst of the server's current record. After the skip it would write onto the
				// next row.
				this.UpdPriestupky();
				RT.__InternalSend(this.Menu, "DisableItem", new Usual[] { 14181 });
			}
			RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip", new Usual[0]);
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "hide", new Usual[0]);
			this.NaplnPriestupky();
			this.StavRiadok(new Usual(oAktBrowser));
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Steps back one record. The guard checks only that the set holds more than one record, not
	/// the current position.
	/// </summary>
	public virtual Usual _Späť(params Usual[] args)
	{
		if (Usual.__InexactEquals(RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECCOUNT"), 1))
		{
		}
		else
		{
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "Info", new Usual[] { "     <<", " " });
			if (BolaZmena)
			{
				// Saves before skip(-1) for the same reason as in _Dopredu: the UPDATE targets the
				// current record's tmst.
				this.UpdPriestupky();
				RT.__InternalSend(this.Menu, "DisableItem", new Usual[] { 14182 });
			}
			RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip", new Usual[] { -1 });
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "hide", new Usual[0]);
			this.NaplnPriestupky();
			this.StavRiadok(new Usual(oAktBrowser));
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Rebuilds the caption of the given window, or of this window when no argument is passed. It
	/// keeps the bracketed prefix and appends the record number and count, plus the active filter
	/// and order when they are set.
	/// </summary>
	public virtual Usual StavRiadok(params Usual[] args)
	{
		int nArgCount;
		if (args == null)
			nArgCount = 0;
		else
			nArgCount = args.Length;
		Usual pointer = nArgCount < 1 ? Usual._NIL : args[0];
		Usual oBrw = pointer != Usual._NIL ? pointer : new Usual((object)this);
		Usual openPos = Core.At("[", (string)RT.IVarGet(Usual.ToObject(oBrw), "Caption"));
		Usual closePos = Core.At("]", (string)RT.IVarGet(Usual.ToObject(oBrw), "Caption"));
		// If either bracket is missing, a warning is shown and the caption is left untouched.
		if (openPos == 0 || closePos == 0)
			RT.__InternalSend(new Usual((object)Global.Functions.oShellOkno), "WarningMessage", new Usual[] { "StavRiadok", RT.IVarGet(Usual.ToObject(oBrw), "Caption") + "-caption nemá tvar [...]" });
		else
		{
			// The length closePos - openPos + 1 keeps both brackets. For example,
			// "[Priestupky-oprava]  Veta:3/10" has brackets at 1 and 19, so everything after
			// position 19 is dropped, and repeated calls replace the old suffix instead of growing
			// it.
			Usual cCaption = RT.SubStr(RT.IVarGet(Usual.ToObject(oBrw), "Caption"), openPos, closePos - openPos + 1);
			if (Usual.__InexactEquals(oBrw, Usual._NIL))
				cCaption = cCaption + ("  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(Usual.ToObject(RT.IVarGet(Usual.ToObject(oBrw), "Server")), "RecNo"), 6)));
			else
				cCaption = cCaption + ("  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(Usual.ToObject(RT.IVarGet(Usual.ToObject(oBrw), "server")), "RecNo"), 6)));
			cCaption = cCaption + "/";
			cCaption = cCaption + Core.AllTrim(RT.Str(RT.IVarGet(Usual.ToObject(RT.IVarGet(Usual.ToObject(oBrw), "server")), "RecCount"), 6));
			// Filter and index parts are added only when their global strings are non-empty.
			if (RT.Len((Usual)Global.Functions.UnicavoFilter) != 0)
			{
				cCaption = cCaption + (" Filter:" + Global.Functions.UnicavoFilter);
			}
			if (RT.Len((Usual)Global.Functions.SQL_BYORDER) != 0)
			{
				cCaption = cCaption + (" Index:" + Global.Functions.SQL_BYORDER);
			}
			RT.IVarPut(Usual.ToObject(oBrw), "Caption", cCaption);
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Clears ReadOnly on the editable data fields. Rôzne_Oprava calls this after showing a new
	/// edit form. Controls not listed here, such as RODCIS, PRIEZVISKO, KS and the amount fields,
	/// keep their current state. The korekcia checkbox is enabled only for one specific G_VERSION
	/// value.
	/// </summary>
	public virtual Usual EnablePriestupky(params Usual[] args)
	{
		oDCrodcis1.ReadOnly = false;
		oDCzariadenie.ReadOnly = false;
		oDCtyp.ReadOnly = false;
		oDCciskon.ReadOnly = false;
		oDCziadulav.ReadOnly = false;
		oDCsplatnost.ReadOnly = false;
		oDCUBYTKAP.ReadOnly = false;
		oDCSADZBA.ReadOnly = false;
		oDCulava.ReadOnly = false;
		oDCPOZN.ReadOnly = false;
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			oDCkorekcia.Enable();
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Copies the fields of a server record, by default oAktBrowser's server, into the form
	/// controls. It needs oAktBrowser to be set when called without an argument.
	/// </summary>
	public virtual Usual NaplnPriestupky(params Usual[] args)
	{
		int nArgCount;
		if (args == null)
			nArgCount = 0;
		else
			nArgCount = args.Length;
		Usual pserver = nArgCount < 1 ? Usual._NIL : args[0];
		if (Usual.__InexactEquals(pserver, Usual._NIL))
		{
			pserver = RT.IVarGet(oAktBrowser, "server");
		}
		oDCRODCIS.Value = RT.IVarGet(Usual.ToObject(pserver), "rodcis");
		oDCrodcis1.Value = RT.IVarGet(Usual.ToObject(pserver), "rodcis1");
		oDCPRIEZVISKO.Value = RT.IVarGet(Usual.ToObject(pserver), "priezvisko");
		oDCKS.Value = RT.IVarGet(Usual.ToObject(pserver), "ks");
		// Logical fields are stored as the text ".T." or ".F.". A checkbox is checked only when
		// the stored text equals ".T.".
		oDCPrav.Value = Usual.__InexactEquals(RT.IVarGet(Usual.ToObject(pserver), "prav"), ".T.");
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			oDCkorekcia.Value = Usual.__InexactEquals(RT.IVarGet(Usual.ToObject(pserver), "korekcia"), ".T.");
		}
		// Character fields are trimmed so trailing padding from the record does not show in the
		// edit controls.
		oDCzariadenie.Value = Core.AllTrim((string)RT.IVarGet(Usual.ToObject(pserver), "zariadenie"));
		oDCtyp.Value = Core.AllTrim((string)RT.IVarGet(Usual.ToObject(pserver), "typ"));
		oDCciskon.Value = Core.AllTrim((string)RT.IVarGet(Usual.ToObject(pserver), "ciskon"));
		oDCziadulav.Value = RT.IVarGet(Usual.ToObject(pserver), "ziadulav");
		oDCsplatnost.Value = RT.IVarGet(Usual.ToObject(pserver), "splatnost");
		oDCUBYTKAP.Value = RT.IVarGet(Usual.ToObject(pserver), "ubytkap");
		oDCSADZBA.Value = RT.IVarGet(Usual.ToObject(pserver), "sadzba");
		oDCulava.Value = RT.IVarGet(Usual.ToObject(pserver), "ulava");
		oDCP_DAN.Value = RT.IVarGet(Usual.ToObject(pserver), "p_dan");
		oDCPOZN.Value = Core.AllTrim((string)RT.IVarGet(Usual.ToObject(pserver), "POZN"));
		oDCpokuty.Value = RT.IVarGet(Usual.ToObject(pserver), "pokuty");
		oDCuhrp_dan.Value = RT.IVarGet(Usual.ToObject(pserver), "uhrp_dan");
		oDCuhrpok.Value = RT.IVarGet(Usual.ToObject(pserver), "uhrpok");
		oDCzvysp_dan.Value = RT.IVarGet(Usual.ToObject(pserver), "zvysp_dan");
		oDCzvyspok.Value = RT.IVarGet(Usual.ToObject(pserver), "zvyspok");
		oDCspolu.Value = RT.IVarGet(Usual.ToObject(pserver), "spolu");
		// When korekcia is checked, P_DAN becomes editable, so PrepocetDane later starts from the
		// typed value instead of SADZBA.
		if ((bool)oDCkorekcia.Value)
		{
			oDCP_DAN.ReadOnly = false;
		}
		// The euro fields are not read from the record. They are derived by multiplying the crown
		// amounts by GEuroKurz and rounding through ZaokrDualSk.
		if (Global.Functions.GEuro)
		{
			oDCeP_DAN.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCP_DAN.Value * Global.Functions.GEuroKurz));
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCspolu.Value * Global.Functions.GEuroKurz));
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Saves the edited record. If the save fails, the form stays open, because UpdPriestupky has
	/// already rolled back. If it succeeds, the form closes and the list is reopened.
	/// </summary>
	public override Usual OK(params Usual[] args)
	{
		// The record number is captured before the form closes and is handed to
		// SP4_ReOpenPoplatokOkno together with the saved key values.
		Usual lcTmst = RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
		RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "Info", new Usual[] { "OK", RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "Name") });
		if (!(bool)this.UpdPriestupky())
		{
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "hide", new Usual[0]);
			return Usual._NIL;
		}
		RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "hide", new Usual[0]);
		// Cleared so that nothing later treats the record as having unsaved changes once the form
		// has ended.
		BolaZmena = false;
		this.EndWindow();
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(lcTmst, Usual._NIL, oDCRODCIS.Value, oDCrodcis1.Value, oDCP_DAN.Value, new Usual(oAktBrowser));
		return default(Usual);
	}

	/// <summary>
	/// Closes the edit form without saving. If BolaZmena is set, the user must confirm. Yes rolls
	/// back the owner's transaction and closes. No returns and keeps the form open.
	/// </summary>
	public virtual Usual Opustiť(params Usual[] args)
	{
		Usual lcTmst = RT.IVarGet(Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
		if (BolaZmena)
		{
			VO.TextBox oMessageBox;
			oMessageBox = new VO.TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			// 4 + 32 = 36 gives Yes/No buttons with a question icon.
			oMessageBox.Type = BUTTONYESNO + ICONQUESTION;
			if (oMessageBox.Show() == IDYES)
			{
				RT.__InternalSend(this.Owner, "Rollback", new Usual[0]);
			}
			else
			{
				return Usual._NIL;
			}
		}
		this.EndWindow(true);
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(lcTmst, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new Usual(oAktBrowser));
		return default(Usual);
	}

	/// <summary>
	/// The arguments are taken by position: window, control ID, server and extra. Only the extra
	/// argument affects behaviour here.
	/// </summary>
	public override Usual PostInit(params Usual[] args)
	{
		int nArgCount;
		if (args == null)
			nArgCount = 0;
		else
			nArgCount = args.Length;
		Usual oWindow = nArgCount < 1 ? Usual._NIL : args[0];
		Usual iCtlID = nArgCount < 2 ? Usual._NIL : args[1];
		Usual oServer = nArgCount < 3 ? Usual._NIL : args[2];
		Usual uExtra = nArgCount < 4 ? Usual._NIL : args[3];
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			oDCkorekcia.Show();
		}
		// Without euro mode, the three euro edit controls and their labels are hidden and their
		// browse columns are removed.
		if (!Global.Functions.GEuro)
		{
			oDCeP_DAN.Hide();
			oDCtxtep_dan.Hide();
			oDCeuhrp_dan.Hide();
			oDCtxteuhrp_dan.Hide();
			oDCespolu.Hide();
			oDCtxtespolu.Hide();
			RT.__InternalSend(Browser, "RemoveColumn", new Usual[] { new Usual((object)oDBEP_DAN) });
			RT.__InternalSend(Browser, "RemoveColumn", new Usual[] { new Usual((object)oDBEUHRP_DAN) });
			RT.__InternalSend(Browser, "RemoveColumn", new Usual[] { new Usual((object)oDBESPOLU) });
		}
		// With no extra argument the window acts as a list with the standard browse style and
		// Z_UPDATEMENU. Otherwise it becomes the edit form.
		if (Usual.__InexactEquals(uExtra, Usual._NIL))
		{
			RT.__InternalSend(Browser, "SetStandardStyle", new Usual[] { 0 });
			this.Menu = new Usual((object)new Z_UPDATEMENU());
		}
		else
		{
			this.Background = new Usual((object)new VO.Brush(new Usual((object)new VO.Color(190, 190, 190))));
			oAktBrowser = Usual.ToObject(uExtra);
			this.ViewAs((Usual)ControlSymbols._formview);
			this.Menu = new Usual((object)new UHRMENU());
			// PreValidate compares against exactly this caption to detect edit mode, and
			// StavRiadok needs its brackets, so changing the text affects both.
			this.Caption = "[Priestupky-oprava]";
			// Runs after oAktBrowser is assigned, because NaplnPriestupky reads that window's
			// server when called without an argument.
			this.NaplnPriestupky();
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Recomputes the tax amount, the remainder and the total, writes them into the controls, and
	/// returns the new P_DAN. For example, with korekcia off, SADZBA 120 and ulava 25, p_dan = 120
	/// - 120/100*25 = 90. With uhrp_dan 40, zvysp_dan becomes 50 and spolu becomes EuroOdsekni(50).
	/// </summary>
	public virtual Usual PrepocetDane(params Usual[] args)
	{
		Float p_dan;
		// With korekcia set, the base is whatever P_DAN currently shows. Otherwise the base is
		// SADZBA passed through EuroOdsekni.
		if ((bool)this.oDCkorekcia.Value)
		{
			this.oDCP_DAN.ReadOnly = false;
			p_dan = (Float)oDCP_DAN.Value;
		}
		else
		{
			p_dan = (Float)UtilityFunctions.Functions.EuroOdsekni(this.oDCSADZBA.Value);
		}
		// The percentage in ulava is subtracted only when it is positive. A zero or negative value
		// leaves the base unchanged.
		if (oDCulava.Value > 0)
		{
			p_dan -= p_dan / (Float)100 * (Float)oDCulava.Value;
		}
		oDCP_DAN.Value = p_dan;
		oDCzvysp_dan.Value = oDCP_DAN.Value - oDCuhrp_dan.Value;
		oDCspolu.Value = UtilityFunctions.Functions.EuroOdsekni(oDCzvysp_dan.Value);
		if (Global.Functions.GEuro)
		{
			oDCeP_DAN.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCP_DAN.Value * Global.Functions.GEuroKurz));
			oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
			oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCspolu.Value * Global.Functions.GEuroKurz));
		}
		return oDCP_DAN.Value;
	}

	/// <summary>
	/// In edit mode, every call recomputes the amounts and sets BolaZmena, whether or not a value
	/// actually changed. In list mode, only the euro equivalents are refreshed.
	/// </summary>
	public override Usual PreValidate(params Usual[] args)
	{
		base.PreValidate();
		if (Usual.__InexactEquals(this.Caption, "[Priestupky-oprava]"))
		{
			if ((bool)this.oDCkorekcia.Value)
			{
				this.oDCP_DAN.ReadOnly = false;
			}
			this.PrepocetDane();
			BolaZmena = true;
		}
		else
		{
			if (Global.Functions.GEuro)
			{
				oDCeP_DAN.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCP_DAN.Value * Global.Functions.GEuroKurz));
				oDCeuhrp_dan.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCuhrp_dan.Value * Global.Functions.GEuroKurz));
				oDCespolu.Value = UtilityFunctions.Functions.ZaokrDualSk((Usual)((Float)oDCspolu.Value * Global.Functions.GEuroKurz));
			}
		}
		return Usual._NIL;
	}

	/// <summary>
	/// Inserts a new record for the current list. Its rodcis1 is one more than the largest rodcis1
	/// matching the list's WHERE clause: a maximum of 7 gives 8, and an empty match gives 0 + 1 =
	/// 1.
	/// </summary>
	public virtual Usual Rôzne_Nová_veta(params Usual[] args)
	{
		string cUdaj = "";
		Usual where = RT.__InternalSend(this.Owner, "ZistiWhere", new Usual[] { RT.IVarGet(Usual.ToObject(Server), "SQLString") });
		string select1 = (string)("select POcetViet=case when max(rodcis1) is null then 0 else max(rodcis1) end from " + Global.Functions.G_FORMAT[0] + " where " + where);
		VO.SQLSelect oSel = new VO.SQLSelect(select1, new Usual((object)Global.Functions.oSpojenie1));
		oSel.Execute();
		// If the SELECT reports an error, the method stops before any insert.
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new Usual((object)oSel)))
		{
			return Usual._NIL;
		}
		int i = (int)(oSel.FIELDGET((Usual)ControlSymbols._pocetviet) + 1);
		oSel.Close();
		RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "Info", new Usual[] { "Priestupky.kap.", "Nová veta" });
		// The owner gathers identification data for the current record's ks before InsPriestupky
		// runs.
		RT.__InternalSend(this.Owner, "ZistiIdentUdaje", new Usual[] { RT.IVarGet(Usual.ToObject(Server), "ks") });
		cUdaj = (string)RT.__InternalSend(this.Owner, "InsPriestupky", new Usual[] { i });
		// An empty result from InsPriestupky counts as failure and rolls back. Otherwise the
		// insert is committed, the list is reopened with cUdaj passed to it, and an edit form is
		// opened on the reopened list.
		if (RT.Len((Usual)cUdaj) == 0)
		{
			RT.__InternalSend(this.Owner, "Rollback", new Usual[0]);
			return Usual._NIL;
		}
		else
		{
			RT.__InternalSend(this.Owner, "Commit", new Usual[0]);
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, cUdaj, Usual._NIL, Usual._NIL, Usual._NIL, new Usual((object)this));
			this.Rôzne_Oprava();
			RT.__InternalSend(new Usual((object)Global.Functions.oHodinyOkno), "hide", new Usual[0]);
		}
		return default(Usual);
	}

	/// <summary>
	/// Opens an edit form for this list's current record. A set that is at both BOF and EOF is
	/// empty, so only a notice is shown.
	/// </summary>
	public virtual Usual Rôzne_Oprava(params Usual[] args)
	{
		if ((bool)RT.IVarGet(Usual.ToObject(Server), "BOF") && (bool)RT.IVarGet(Usual.ToObject(Server), "EOF"))
		{
			UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
			return Usual._NIL;
		}
		object oW;
		// Passing this window as the extra argument puts the new form into edit mode with this
		// list as its oAktBrowser.
		oW = new W_Priestupky(this.Owner, Usual._NIL, Usual._NIL, new Usual((object)this));
		RT.IVarPut(oW, "Size", new Usual((object)Global.Functions.G_POPL_SIZE));
		RT.IVarPut(oW, "Origin", new Usual((object)new VO.Point(1, 1)));
		RT.__InternalSend(new Usual(oW), "show", new Usual[0]);
		RT.__InternalSend(new Usual(oW), "EnablePriestupky", new Usual[0]);
		// StavRiadok is sent to the new form but given this list as its argument, so it is the
		// list's caption that gets rewritten. That caption needs its [...] part.
		RT.__InternalSend(new Usual(oW), "StavRiadok", new Usual[] { new Usual((object)this) });
		return default(Usual);
	}

	/// <summary>
	/// Writes every form field back to the record with the given server's tmst, by default
	/// oAktBrowser's current record. On success it commits and returns true. On failure it rolls
	/// back and returns false, which OK uses to keep the form open.
	/// </summary>
	public virtual Usual UpdPriestupky(params Usual[] args)
	{
		int nArgCount;
		if (args == null)
			nArgCount = 0;
		else
			nArgCount = args.Length;
		Usual pserver = nArgCount < 1 ? Usual._NIL : args[0];
		bool rozdiel = false;
		string select1 = "";
		if (Usual.__InexactEquals(pserver, Usual._NIL))
		{
			pserver = RT.IVarGet(oAktBrowser, "server");
		}
		string cRodcis, cRodcis1, cUbytkap;
		// rodcis, rodcis1 and ubytkap are written unquoted, so each must pass SqlNumber. If any
		// one fails, nothing is sent.
		if (!SqlNumber(Core.AllTrim((string)oDCRODCIS.CurrentText), out cRodcis) || !SqlNumber(Core.AllTrim((string)oDCrodcis1.CurrentText), out cRodcis1) || !SqlNumber(Core.AllTrim((string)oDCUBYTKAP.CurrentText), out cUbytkap))
		{
			RT.__InternalSend(this.Owner, "Rollback", new Usual[0]);
			return false;
		}
		// Compares the stored P_DAN with the control before the UPDATE, so the journal step below
		// still knows whether the amount changed.
		rozdiel = RT.IVarGet(Usual.ToObject(pserver), "p_dan") != oDCP_DAN.Value;
		select1 = (string)("update " + Global.Functions.G_FORMAT[0] + " set rodcis=" + cRodcis);
		select1 += ",rodcis1=" + cRodcis1;
		select1 += ",priezvisko='" + SqlText(Core.AllTrim((string)oDCPRIEZVISKO.CurrentText));
		select1 += "',ks='" + SqlText(Core.AllTrim((string)oDCKS.CurrentText));
		select1 += "',prav='" + ((bool)oDCPrav.Value ? ".T." : ".F.");
		select1 += "',zariadenie='" + SqlText(Core.AllTrim((string)oDCzariadenie.CurrentText));
		select1 += "',typ='" + SqlText(Core.AllTrim((string)oDCtyp.CurrentText));
		select1 += "',ciskon='" + SqlText(Core.AllTrim((string)oDCciskon.CurrentText)) + "'";
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
		{
			select1 += ",korekcia='" + ((bool)oDCkorekcia.Value ? ".T." : ".F.") + "'";
		}
		// If the first character of a date field sorts below "0", for example a blank or empty
		// picture, ten spaces are stored instead of the text.
		if (RT.__StringCompare(RT.SubStr(oDCziadulav.CurrentText, 1, 1), "0") < 0)
		{
			select1 += ",ziadulav='" + Core.Space(10u);
		}
		else
		{
			select1 += ",ziadulav='" + SqlText(Core.AllTrim((string)oDCziadulav.CurrentText));
		}
		if (RT.__StringCompare(RT.SubStr(oDCsplatnost.CurrentText, 1, 1), "0") < 0)
		{
			select1 += "',splatnost='" + Core.Space(10u);
		}
		else
		{
			select1 += "',splatnost='" + SqlText(Core.AllTrim((string)oDCsplatnost.CurrentText));
		}
		select1 += "',ubytkap=" + cUbytkap;
		// Each amount is formatted with a fixed width and number of decimals, trimmed, and has any
		// comma turned into a dot. For example, Str(90, 13, 2) becomes "90.00".
		select1 += ",sadzba=" + RT.StrTran(Core.AllTrim(RT.Str(oDCSADZBA.Value, 8, 3)), ",", ".");
		select1 += ",ulava=" + RT.StrTran(Core.AllTrim(RT.Str(oDCulava.Value, 4, 1)), ",", ".");
		select1 += ",p_dan=" + RT.StrTran(Core.AllTrim(RT.Str(oDCP_DAN.Value, 13, 2)), ",", ".");
		select1 += ",pozn='" + SqlText(Core.AllTrim((string)oDCPOZN.Value));
		select1 += "',pokuty=" + RT.StrTran(Core.AllTrim(RT.Str(oDCpokuty.Value, 13, 2)), ",", ".");
		select1 += ",uhrp_dan=" + RT.StrTran(Core.AllTrim(RT.Str(oDCuhrp_dan.Value, 13, 2)), ",", ".");
		select1 += ",uhrpok=" + RT.StrTran(Core.AllTrim(RT.Str(oDCuhrpok.Value, 13, 2)), ",", ".");
		select1 += ",zvysp_dan=" + RT.StrTran(Core.AllTrim(RT.Str(oDCzvysp_dan.Value, 13, 2)), ",", ".");
		select1 += ",zvyspok=" + RT.StrTran(Core.AllTrim(RT.Str(oDCzvyspok.Value, 13, 2)), ",", ".");
		select1 += ",spolu=" + RT.StrTran(Core.AllTrim(RT.Str(oDCspolu.Value, 13, 2)), ",", ".");
		// tmst from the server record is the row key.
		select1 = (string)(select1 + (" where tmst='" + RT.IVarGet(Usual.ToObject(pserver), "tmst") + "'"));
		if (!(bool)RT.__InternalSend(this.Owner, "StmtExec", new Usual[] { select1 }))
		{
			RT.__InternalSend(this.Owner, "Rollback", new Usual[0]);
			return false;
		}
		// A journal entry is written only when the form was flagged as changed and P_DAN differs.
		// It carries the new amount and the previously stored amount.
		if (BolaZmena)
		{
			if (rozdiel)
			{
				RT.__InternalSend(this.Owner, "P_Zurnal", new Usual[] { RT.IVarGet(Usual.ToObject(pserver), "tmst"), Global.Functions.CCODE, oDCRODCIS.Value, "U", "M", Global.Functions.G_FORMAT[0], oDCP_DAN.Value, Usual._NIL, RT.IVarGet(Usual.ToObject(pserver), "p_dan") });
			}
			BolaZmena = false;
		}
		RT.__InternalSend(this.Owner, "Commit", new Usual[0]);
		return true;
	}

	/// <summary>
	/// Builds an edit form without showing it, only to run CelkPrepocet over the list's SQL, and
	/// then reopens the list.
	/// </summary>
	public virtual Usual Užívateľ__1(params Usual[] args)
	{
		object oW;
		oW = new W_Priestupky(this.Owner, Usual._NIL, Usual._NIL, new Usual((object)this));
		RT.IVarPut(oW, "Size", new Usual((object)Global.Functions.G_POPL_SIZE));
		RT.IVarPut(oW, "Origin", new Usual((object)new VO.Point(1, 1)));
		RT.__InternalSend(new Usual(oW), "CelkPrepocet", new Usual[] { RT.IVarGet(Usual.ToObject(Server), "SQLString") });
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new Usual((object)this));
		return Usual._NIL;
	}

	public virtual Usual Užívateľ__2(params Usual[] args)
	{
		object oW;
		oW = new W_Priestupky(this.Owner, Usual._NIL, Usual._NIL, new Usual((object)this));
		RT.IVarPut(oW, "Size", new Usual((object)Global.Functions.G_POPL_SIZE));
		RT.IVarPut(oW, "Origin", new Usual((object)new VO.Point(1, 1)));
		// Same as Užívateľ__1, but passes true as the second argument to CelkPrepocet.
		RT.__InternalSend(new Usual(oW), "CelkPrepocet", new Usual[] { RT.IVarGet(Usual.ToObject(Server), "SQLString"), true });
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new Usual((object)this));
		return Usual._NIL;
	}

	public virtual Usual Užívateľ__7(params Usual[] args)
	{
		this.PoplZmenaVlastnika(oDCRODCIS.Value);
		return Usual._NIL;
	}

	/// <summary>
	/// Moves the current record to a rodcis chosen in a dialog. It copies that rodcis's priezvisko
	/// and prav from evidpopl, renumbers rodcis1, journals the change and commits. If the list held
	/// a single record, the window closes afterwards.
	/// </summary>
	public virtual Usual PoplZmenaVlastnika(params Usual[] args)
	{
		int rokaky, qrese;
		int qnumdok = 0, qnumvylad = 0;
		Dialog dialog;
		VO.SQLSelect oSel;
		string prav = "", priezvisko = "", sel_nrc = "", cudaj = "", picture = "", updname = "";
		// The record count is read before the change to decide at the end whether to close the
		// window or reopen the list.
		rokaky = (int)RT.IVarGet(Usual.ToObject(Server), "RecCount");
		dialog = new Dialog(new Usual((object)this));
		((VO.Window)dialog).Origin = new Usual((object)new VO.Point(70, 65));
		((VO.Window)dialog).Show();
		// An empty dialog value cancels without touching the database.
		if (RT.Empty(dialog.P_RODCIS))
		{
			return Usual._NIL;
		}
		qrese = dialog.P_RODCIS;
		sel_nrc = "select priezvisko,prav from evidpopl where rodcis=" + RT.Str(qrese);
		// The target rodcis must also appear in G_DBESKRATKA with the first G_INDKS value as ks.
		// If no row matches, the method warns and stops.
		sel_nrc = (string)(sel_nrc + (" and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='" + Global.Functions.G_INDKS[0] + "')"));
		oSel = new VO.SQLSelect(sel_nrc, new Usual((object)Global.Functions.oSpojenie1));
		oSel.Execute();
		UtilityFunctions.Functions.ShowSelError_xide(false, false, new Usual((object)oSel));
		if ((bool)oSel.BoF && (bool)oSel.EoF)
		{
			RT.__InternalSend(this.Owner, "WarningMessage", new Usual[] { RT.Str(qrese, 5), "Var.symbol neexistuje v poplatku" + Global.Functions.G_FORMAT[0] });
			oSel.Close();
			return Usual._NIL;
		}
		priezvisko = (string)oSel.FIELDGET((Usual)ControlSymbols._priezvisko);
		prav = (string)oSel.FIELDGET((Usual)ControlSymbols._prav);
		oSel.Close();
		cudaj = (string)RT.IVarGet(Usual.ToObject(Server), "tmst");
		// Builds a key guaranteed to differ from the current tmst by replacing everything after
		// its first 21 characters with "111", or with "222" if the result would equal tmst. It is
		// used below to detach the related rows from this record.
		picture = Core.Left(cudaj, 21u) + "111";
		if (RT.__StringEquals(picture, cudaj))
		{
			picture = Core.Left(cudaj, 21u) + "222";
		}
		// The container step runs only for a specific G_VERSION value when the first
		// G_FORMAT_BEZ_ROK entry is "ODPADY". It reads id_ulica and lozkokap and asks the user to
		// confirm before any update.
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
		{
			qnumvylad = (int)RT.IVarGet(Usual.ToObject(Server), "id_ulica");
			qnumdok = (int)UtilityFunctions.Functions.SelectValueNumeric("ODPADY" + Global.Functions.G_ROK, "lozkokap", "tmst='" + cudaj + "'");
			if (!(bool)UtilityFunctions.Functions.OznamOtazka("Prevod nádoby", "Chceš naozaj preniesť nádobu " + Core.AllTrim(RT.Str(qnumdok)) + " na poplatníka " + Core.AllTrim(RT.Str(qrese)) + "/" + Core.AllTrim(priezvisko) + " ? "))
			{
				return Usual._NIL;
			}
		}
		updname = (string)("update " + Global.Functions.G_FORMAT[0] + " set rodcis=" + Core.AllTrim(RT.Str(qrese)));
		updname += ",priezvisko='" + SqlText(priezvisko) + "'";
		updname += ",prav='" + SqlText(prav) + "'";
		// The moved record gets rodcis1 equal to the largest existing rodcis1 for the target
		// rodcis plus one, or 0 when that rodcis has no rows yet.
		updname = (string)(updname + (",rodcis1=(select case when max(rodcis1) is null then 0 else max(rodcis1)+1 end from " + Global.Functions.G_FORMAT[0] + " where rodcis=" + Core.AllTrim(RT.Str(qrese)) + ")"));
		updname = (string)(updname + (" where tmst='" + RT.IVarGet(Usual.ToObject(Server), "tmst") + "'"));
		if (!(bool)RT.__InternalSend(this.Owner, "StmtExec", new Usual[] { updname }))
		{
			RT.__InternalSend(this.Owner, "Rollback", new Usual[0]);
			return false;
		}
		if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
		{
			// Re-tags rows in four related tables from the old tmst to the new key built above,
			// and sets stav='Z' on the rows with the read ids. Their results are not checked
			// before the commit.
			UtilityFunctions.Functions.UpdateTable("TELVEREL_NADOBY1", "tmstOdpady='" + picture + "'", "tmstOdpady='" + cudaj + "'", true);
			UtilityFunctions.Functions.UpdateTable("TELVEREL_NADOBY", "stav='Z'", "IdOdpadovaNadoba=" + Core.AllTrim(RT.Str(qnumdok)), true);
			UtilityFunctions.Functions.UpdateTable("TELVEREL_NEHNUTELNOSTI1", "tmstOdpady='" + picture + "'", "tmstOdpady='" + cudaj + "'", true);
			UtilityFunctions.Functions.UpdateTable("TELVEREL_NEHNUTELNOSTI", "stav='Z'", "IdNehnutelnost=" + Core.AllTrim(RT.Str(qnumvylad)), true);
		}
		// The journal receives the old rodcis, still read from the server's current record, and
		// the new one in qrese.
		RT.__InternalSend(this.Owner, "P_Zurnal", new Usual[] { RT.IVarGet(Usual.ToObject(Server), "tmst"), Global.Functions.CCODE, RT.IVarGet(Usual.ToObject(Server), "rodcis"), "U", "Z", Global.Functions.G_FORMAT[0], qrese });
		RT.__InternalSend(this.Owner, "Commit", new Usual[0]);
		if (rokaky == 1)
		{
			this.EndWindow();
		}
		else
		{
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new Usual((object)this));
		}
		return Usual._NIL;
	}
}
