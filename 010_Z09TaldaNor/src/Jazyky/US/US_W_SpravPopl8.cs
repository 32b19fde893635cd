/*
 * Runs a fee-record window in one of two roles, chosen in PostInit. As a list, it browses a SQL
 * server. As an edit form, opened by the list passing itself as the fourth constructor argument,
 * it is tied through oAktBrowser to the list's current row. The form loads that row with
 * NaplnSpravPopl8 and recomputes amounts with PrepocetDane on each PreValidate, setting BolaZmena.
 * UpdSpravPopl8 writes the row back by tmst in one UPDATE, logs a tax change through the owner's
 * P_Zurnal, then commits. List-side menu handlers build SQL text for the owner's StmtExec, Commit
 * and Rollback, reopen the fee window through SP4_ReOpenPoplatokOkno, and share focus, filter and
 * order state through globals in G.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using G = Global.Functions;
using Util = Utilities.Functions;
using AppFunctions = Z09_TaldaNor.Functions;

public partial class W_SpravPopl8 : VO.DataWindow
{
	/// <summary>
	/// The message-box type is BUTTONYESNO plus BOXICONQUESTIONMARK. Show() returning BUTTONYES is
	/// the only answer treated as consent in Opustiť, Rôzne_Vyplň and Rôzne_Vymaž_vetu.
	/// </summary>
	private const int BUTTONYESNO = 4;
	private const int BOXICONQUESTIONMARK = 32;
	private const int BUTTONYES = 6;

	protected VO.DataColumn oDBRODCIS;
	protected VO.DataColumn oDBVarsym;
	protected VO.DataColumn oDBrodcis1;
	protected VO.DataColumn oDBPRIEZVISKO;
	protected VO.DataColumn oDBSadzba;
	protected VO.DataColumn oDBPocet;
	protected VO.DataColumn oDBPoplatok;
	protected VO.DataColumn oDBulava;
	protected VO.DataColumn oDBP_DAN;
	protected VO.DataColumn oDBuhrp_dan;
	protected VO.DataColumn oDBspolu;
	protected VO.DataColumn oDBdatum;
	protected VO.SingleLineEdit oDCrodcis1;
	protected VO.ComboBox oDCComboPopis;
	protected VO.FixedText oDCSC_RODCIS;
	protected VO.FixedText oDCSC_NAZOV;
	protected VO.FixedText oDCSC_POZN;
	protected VO.SingleLineEdit oDCRODCIS;
	protected VO.SingleLineEdit oDCPRIEZVISKO;
	protected VO.GroupBox oDCGroupBox1;
	protected VO.GroupBox oDCGroupBox2;
	protected VO.FixedText oDCFixedText17;
	protected VO.FixedText oDCFixedText19;
	protected VO.SingleLineEdit oDCKs;
	protected VO.FixedText oDCtxtKS;
	protected VO.GroupBox oDCGroupBox6;
	protected VO.CheckBox oDCprav;
	protected VO.FixedText oDCFixedText21;
	protected VO.SingleLineEdit oDCPokuty;
	protected VO.GroupBox oDCGroupBox7;
	protected VO.SingleLineEdit oDCuhrpok;
	protected VO.SingleLineEdit oDCzvyspok;
	protected VO.SingleLineEdit oDCzvysp_dan;
	protected VO.PushButton oCCbtnEdit;
	protected VO.FixedText oDCFixedText12;
	protected VO.SingleLineEdit oDCSadzba;
	protected VO.FixedText oDCFixedText13;
	protected VO.SingleLineEdit oDCPocet;
	protected VO.FixedText oDCFixedText14;
	protected VO.FixedText oDCFixedText15;
	protected VO.SingleLineEdit oDCPoplatok;
	protected VO.FixedText oDCFixedText16;
	protected VO.SingleLineEdit oDCulavaperc;
	protected VO.SingleLineEdit oDCulava;
	protected VO.SingleLineEdit oDCVarsym;
	protected VO.SingleLineEdit oDCdatum;
	protected VO.SingleLineEdit oDCdatsplat;
	protected VO.SingleLineEdit oDCcspisu;
	protected VO.FixedText oDCFixedText18;
	protected VO.SingleLineEdit oDCPOZN;
	protected VO.SingleLineEdit oDCspolu;
	protected VO.FixedText oDCSC_SALDO2;
	protected VO.SingleLineEdit oDCuhrp_dan;
	protected VO.FixedText oDCFixedText22;
	protected VO.SingleLineEdit oDCP_DAN;
	protected VO.FixedText oDCFixedText24;
	protected VO.FixedText oDCFixedText23;
	protected VO.FixedText oDCFixedText25;
	/// <summary>
	/// List window whose server the edit form reads and writes through AktServer. It is set only in
	/// PostInit's edit branch, so in the plain list window it stays null and AktServer must not be
	/// used there.
	/// </summary>
	protected object oAktBrowser;
	/// <summary>
	/// Set by PreValidate while the edit form is active and cleared after a save in UpdSpravPopl8
	/// or OK. Navigation saves first when it is set, and Opustiť asks before discarding.
	/// </summary>
	protected bool BolaZmena;

	/// <summary>
	/// Wraps any object as a late-bound usual so it can be passed to RT.Send and RT.IVarGet, which
	/// work on usuals.
	/// </summary>
	private static __Usual U(object oValue)
	{
		return new __Usual(oValue);
	}

	/// <summary>
	/// Reads a property by name at run time, so a misspelled name fails only when this line runs,
	/// not at compile time.
	/// </summary>
	private static __Usual IVar(__Usual oTarget, string cName)
	{
		return RT.IVarGet(__Usual.ToObject(oTarget), cName);
	}

	/// <summary>
	/// Calls a method by name at run time, with the given arguments passed in order.
	/// </summary>
	private static __Usual SendTo(__Usual oTarget, string cMethod, params __Usual[] aArgs)
	{
		return RT.Send(oTarget, cMethod, aArgs);
	}

	/// <summary>
	/// Doubles single quotes so the text can sit inside a quoted SQL literal, for example a'b
	/// becomes a''b. Null becomes an empty string so the concatenation never sees null.
	/// </summary>
	private static string SqlText(string cText)
	{
		return cText == null ? "" : cText.Replace("'", "''");
	}

	/// <summary>
	/// Formats a number for SQL as Str with the given width and decimals, trimmed, with any comma
	/// turned into a dot. For example, 1234.5 with 13,2 gives 1234.50, and a comma decimal
	/// separator would become a dot.
	/// </summary>
	private static string SqlNum(__Usual uValue, int nLen, int nDec)
	{
		return (string)RT.StrTran(Core.AllTrim(RT.Str(uValue, nLen, nDec)), ",", ".");
	}

	/// <summary>
	/// Server of the list window stored in oAktBrowser, which is the source of the record the edit
	/// form shows.
	/// </summary>
	private __Usual AktServer()
	{
		return RT.IVarGet(oAktBrowser, "server");
	}

	/// <summary>
	/// True when the window currently shows its browse view rather than the form view. The search,
	/// filter, sum and info handlers use this to decide where the field name comes from.
	/// </summary>
	private bool JeBrowser()
	{
		return (__Symbol)CurrentView == ControlSymbols._browseview;
	}

	/// <summary>
	/// This and the following properties read and write the window's field values by symbol through
	/// FIELDGET and FIELDPUT, so each control name maps to the server column of the same symbol.
	/// </summary>
	public virtual __Usual ComboPopis
	{
		get { return FIELDGET(ControlSymbols._combopopis); }
		set { FIELDPUT(ControlSymbols._combopopis, value); }
	}

	public virtual __Usual cspisu
	{
		get { return FIELDGET(ControlSymbols._cspisu); }
		set { FIELDPUT(ControlSymbols._cspisu, value); }
	}

	public virtual __Usual datsplat
	{
		get { return FIELDGET(ControlSymbols._datsplat); }
		set { FIELDPUT(ControlSymbols._datsplat, value); }
	}

	public virtual __Usual datum
	{
		get { return FIELDGET(ControlSymbols._datum); }
		set { FIELDPUT(ControlSymbols._datum, value); }
	}

	public virtual __Usual Ks
	{
		get { return FIELDGET(ControlSymbols.Ks); }
		set { FIELDPUT(ControlSymbols.Ks, value); }
	}

	public virtual __Usual P_DAN
	{
		get { return FIELDGET(ControlSymbols.PDan); }
		set { FIELDPUT(ControlSymbols.PDan, value); }
	}

	public virtual __Usual Pocet
	{
		get { return FIELDGET(ControlSymbols._pocet); }
		set { FIELDPUT(ControlSymbols._pocet, value); }
	}

	public virtual __Usual Pokuty
	{
		get { return FIELDGET(ControlSymbols._pokuty); }
		set { FIELDPUT(ControlSymbols._pokuty, value); }
	}

	public virtual __Usual Poplatok
	{
		get { return FIELDGET(ControlSymbols._poplatok); }
		set { FIELDPUT(ControlSymbols._poplatok, value); }
	}

	public virtual __Usual POZN
	{
		get { return FIELDGET(ControlSymbols.Pozn); }
		set { FIELDPUT(ControlSymbols.Pozn, value); }
	}

	public virtual __Usual prav
	{
		get { return FIELDGET(ControlSymbols._prav); }
		set { FIELDPUT(ControlSymbols._prav, value); }
	}

	public virtual __Usual PRIEZVISKO
	{
		get { return FIELDGET(ControlSymbols._priezvisko); }
		set { FIELDPUT(ControlSymbols._priezvisko, value); }
	}

	public virtual __Usual RODCIS
	{
		get { return FIELDGET(ControlSymbols._rodcis); }
		set { FIELDPUT(ControlSymbols._rodcis, value); }
	}

	public virtual __Usual rodcis1
	{
		get { return FIELDGET(ControlSymbols._rodcis1); }
		set { FIELDPUT(ControlSymbols._rodcis1, value); }
	}

	public virtual __Usual Sadzba
	{
		get { return FIELDGET(ControlSymbols.Sadzba); }
		set { FIELDPUT(ControlSymbols.Sadzba, value); }
	}

	public virtual __Usual spolu
	{
		get { return FIELDGET(ControlSymbols._spolu); }
		set { FIELDPUT(ControlSymbols._spolu, value); }
	}

	public virtual __Usual uhrp_dan
	{
		get { return FIELDGET(ControlSymbols.UhrpDan); }
		set { FIELDPUT(ControlSymbols.UhrpDan, value); }
	}

	public virtual __Usual uhrpok
	{
		get { return FIELDGET(ControlSymbols.Uhrpok); }
		set { FIELDPUT(ControlSymbols.Uhrpok, value); }
	}

	public virtual __Usual ulava
	{
		get { return FIELDGET(ControlSymbols._ulava); }
		set { FIELDPUT(ControlSymbols._ulava, value); }
	}

	public virtual __Usual ulavaperc
	{
		get { return FIELDGET(ControlSymbols._ulavaperc); }
		set { FIELDPUT(ControlSymbols._ulavaperc, value); }
	}

	public virtual __Usual Varsym
	{
		get { return FIELDGET(ControlSymbols._varsym); }
		set { FIELDPUT(ControlSymbols._varsym, value); }
	}

	public virtual __Usual zvysp_dan
	{
		get { return FIELDGET(ControlSymbols.ZvyspDan); }
		set { FIELDPUT(ControlSymbols.ZvyspDan, value); }
	}

	public virtual __Usual zvyspok
	{
		get { return FIELDGET(ControlSymbols.Zvyspok); }
		set { FIELDPUT(ControlSymbols.Zvyspok, value); }
	}

	/// <summary>
	/// Moves the edit form to the next record of the list's server. Pending edits are saved before
	/// the skip so they are not lost, then the form is refilled and the list caption's record
	/// counter is refreshed.
	/// </summary>
	public virtual __Usual _Dopredu(params __Usual[] x)
	{
		// At the last record (RECNO equal to RECCOUNT) there is nothing to move to, so it returns
		// without saving or skipping.
		if (__Usual.__InexactEquals(IVar(AktServer(), "RECNO"), IVar(AktServer(), "RECCOUNT")))
		{
			return __Usual._NIL;
		}
		SendTo(U(G.oHodinyOkno), "Info", "     >>", " ");
		if (BolaZmena)
		{
			UpdSpravPopl8();
			SendTo(Menu, "DisableItem", 14181);
		}
		SendTo(AktServer(), "skip");
		SendTo(U(G.oHodinyOkno), "hide");
		NaplnSpravPopl8();
		StavRiadok(U(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// Moves the edit form one record back, saving pending edits first in the same way as _Dopredu.
	/// </summary>
	public virtual __Usual _Späť(params __Usual[] x)
	{
		// The early return depends only on RECCOUNT being 1. At the first of several records, the
		// skip -1 and refill still run.
		if (__Usual.__InexactEquals(IVar(AktServer(), "RECCOUNT"), 1))
		{
			return __Usual._NIL;
		}
		SendTo(U(G.oHodinyOkno), "Info", "     <<", " ");
		if (BolaZmena)
		{
			UpdSpravPopl8();
			SendTo(Menu, "DisableItem", 14182);
		}
		SendTo(AktServer(), "skip", -1);
		SendTo(U(G.oHodinyOkno), "hide");
		NaplnSpravPopl8();
		StavRiadok(U(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// Rewrites a window's caption to its bracketed title followed by the record position and any
	/// active filter and order. The optional first argument chooses the window (Rôzne_Oprava passes
	/// the list window); otherwise this window is used.
	/// </summary>
	public virtual __Usual StavRiadok(params __Usual[] x)
	{
		__Usual p1 = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		__Usual oServer = !(p1 == __Usual._NIL) ? p1 : U(this);
		__Usual cString;
		// Both brackets must be present. If either At result is 0, a warning is shown and the
		// caption stays unchanged.
		int nZac = (int)Core.At("[", (string)IVar(oServer, "Caption"));
		int nKon = (int)Core.At("]", (string)IVar(oServer, "Caption"));
		if (nZac == 0 || nKon == 0)
		{
			SendTo(U(G.oShellOkno), "WarningMessage", "StavRiadok", IVar(oServer, "Caption") + (__Usual)"-caption nemá tvar [...]");
			return __Usual._NIL;
		}
		// Keeps only the bracketed part, so earlier status text is dropped before new text is
		// added. For example, "[Poplatky]  Veta:3/9" with At values 1 and 10 becomes "[Poplatky]",
		// then "[Poplatky]  Veta:5/120".
		cString = RT.SubStr(IVar(oServer, "Caption"), nZac, nKon - nZac + 1);
		cString = cString + (__Usual)("  Veta:" + Core.AllTrim(RT.Str(IVar(IVar(oServer, "server"), "RecNo"), 6)));
		cString = cString + (__Usual)"/";
		cString = cString + (__Usual)Core.AllTrim(RT.Str(IVar(IVar(oServer, "server"), "RecCount"), 6));
		// Filter and index text come from globals set by the filter and order handlers, so they
		// appear only while those globals are non-empty.
		if (RT.Len((__Usual)G.UnicavoFilter) != 0)
		{
			cString = cString + (__Usual)(" Filter:" + G.UnicavoFilter);
		}
		if (RT.Len((__Usual)G.SQL_BYORDER) != 0)
		{
			cString = cString + (__Usual)(" Index:" + G.SQL_BYORDER);
		}
		RT.IVarPut(__Usual.ToObject(oServer), "Caption", cString);
		return __Usual._NIL;
	}

	public virtual __Usual btnEdit(params __Usual[] x)
	{
		// Opens the fee-rate code list panel and stores it in the global main-window slot,
		// replacing whatever that slot held.
		G.oMainWindow = new CiselnikPnl(U(this), __Usual._NIL, __Usual._NIL, (__Usual)(G.G_KSYMBOL + "[Pokuty - číselník správnych poplatkov]"));
		SendTo(U(G.oMainWindow), "show", 3);
		return __Usual._NIL;
	}

	/// <summary>
	/// Called on a new edit form to unlock its user-entered fields and the rate combo and to hide
	/// the code-list button. Controls not listed here keep the read-only state they were created
	/// with.
	/// </summary>
	public virtual __Usual EnableSpravPopl8(params __Usual[] x)
	{
		oDCrodcis1.ReadOnly = false;
		oDCulavaperc.ReadOnly = false;
		oDCulava.ReadOnly = false;
		oDCdatum.ReadOnly = false;
		oDCPOZN.ReadOnly = false;
		oDCPocet.ReadOnly = false;
		oDCcspisu.ReadOnly = false;
		oCCbtnEdit.Hide();
		oDCComboPopis.Enable();
		oDCdatsplat.ReadOnly = false;
		oDCVarsym.ReadOnly = false;
		oDCSadzba.ReadOnly = false;
		return __Usual._NIL;
	}

	/// <summary>
	/// When the rate combo changes, its value is copied into Sadzba and all amounts are recomputed
	/// at once. Other list boxes only get the base handling.
	/// </summary>
	public override __Usual ListBoxSelect(params __Usual[] x)
	{
		__Usual oControlEvent = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		VO.Control oControl;
		// The control is taken from the event when the event is not null. The name check that
		// follows assumes a control was found.
		oControl = (VO.Control)__Usual.ToObject(__Usual.ToObject(oControlEvent) != null ? IVar(oControlEvent, "Control") : default(__Usual));
		base.ListBoxSelect(oControlEvent);
		if (Core.Upper((string)oControl.Name) == "COMBOPOPIS")
		{
			oDCSadzba.Value = oControl.Value;
			PrepocetDane();
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Copies every edited column of a server row into the form controls. It reads the server
	/// passed as the first argument, or the list's server when none is given.
	/// </summary>
	public virtual __Usual NaplnSpravPopl8(params __Usual[] x)
	{
		__Usual p_server = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		if (__Usual.__InexactEquals(p_server, __Usual._NIL))
		{
			p_server = AktServer();
		}
		oDCRODCIS.Value = IVar(p_server, "rodcis");
		oDCrodcis1.Value = IVar(p_server, "rodcis1");
		oDCPRIEZVISKO.Value = IVar(p_server, "priezvisko");
		oDCKs.Value = IVar(p_server, "ks");
		// The prav column holds the text .T. or .F., which UpdSpravPopl8 writes, so the check box
		// is ticked only for the exact .T. text.
		oDCprav.Value = __Usual.__InexactEquals(IVar(p_server, "prav"), ".T.");
		oDCComboPopis.Value = Core.AllTrim((string)IVar(p_server, "combopopis"));
		oDCdatum.Value = Core.AllTrim((string)IVar(p_server, "datum"));
		oDCPoplatok.Value = IVar(p_server, "poplatok");
		oDCulavaperc.Value = IVar(p_server, "ulavaperc");
		oDCulava.Value = IVar(p_server, "ulava");
		oDCP_DAN.Value = IVar(p_server, "p_dan");
		oDCuhrp_dan.Value = IVar(p_server, "uhrp_dan");
		oDCzvysp_dan.Value = IVar(p_server, "zvysp_dan");
		oDCPokuty.Value = IVar(p_server, "pokuty");
		oDCuhrpok.Value = IVar(p_server, "uhrpok");
		oDCzvyspok.Value = IVar(p_server, "zvyspok");
		oDCspolu.Value = IVar(p_server, "spolu");
		oDCPOZN.Value = Core.AllTrim((string)IVar(p_server, "pozn"));
		oDCSadzba.Value = IVar(p_server, "sadzba");
		oDCPocet.Value = IVar(p_server, "pocet");
		oDCcspisu.Value = Core.AllTrim((string)IVar(p_server, "cspisu"));
		oDCdatsplat.Value = Core.AllTrim((string)IVar(p_server, "datsplat"));
		oDCVarsym.Value = Core.AllTrim((string)IVar(p_server, "varsym"));
		return __Usual._NIL;
	}

	/// <summary>
	/// Saves the form, closes it and reopens the fee window at the record number taken before
	/// saving. Taking np first matters because the save and close may change the server's position.
	/// </summary>
	public override __Usual OK(params __Usual[] x)
	{
		__Usual np = IVar(AktServer(), "RECNO");
		SendTo(U(G.oHodinyOkno), "Info", "OK", IVar(AktServer(), "Name"));
		UpdSpravPopl8();
		SendTo(U(G.oHodinyOkno), "hide");
		BolaZmena = false;
		EndWindow();
		Util.SP4_ReOpenPoplatokOkno(np, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// Closes the edit form without saving. If BolaZmena is set, the user must confirm: Yes rolls
	/// back the owner's transaction and closes, No leaves the form open.
	/// </summary>
	public virtual __Usual Opustiť(params __Usual[] x)
	{
		__Usual np = IVar(AktServer(), "RECNO");
		VO.TextBox oMsg;
		if (BolaZmena)
		{
			oMsg = new VO.TextBox(Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			oMsg.Type = BUTTONYESNO + BOXICONQUESTIONMARK;
			if (oMsg.Show() == (__Usual)BUTTONYES)
			{
				SendTo(Owner, "Rollback");
			}
			else
			{
				return __Usual._NIL;
			}
		}
		EndWindow(true);
		Util.SP4_ReOpenPoplatokOkno(np, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// The fourth constructor argument chooses the role. NIL builds the list window with its menu;
	/// any other value is the list window that opens this edit form, stored in oAktBrowser.
	/// </summary>
	public override __Usual PostInit(params __Usual[] x)
	{
		__Usual uExtra = x != null && x.Length >= 4 ? x[3] : __Usual._NIL;
		// When the first indicator in G_INDKS is the text "32", the KS label is changed to "Karta
		// seniora".
		if (__Usual.__InexactEquals(G.G_INDKS[0], "32"))
		{
			oDCtxtKS.Value = "Karta seniora";
		}

		if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
		{
			SendTo(Browser, "SetStandardStyle", 0);
			Menu = U(new Z_UPDATEMENU());
		}
		else
		{
			Background = U(new VO.Brush(U(new VO.Color(190, 190, 190))));
			oAktBrowser = __Usual.ToObject(uExtra);
			ViewAs(ControlSymbols._formview);
			Menu = U(new UHRMENU());
			// This exact caption is what PreValidate compares against and what
			// MouseButtonDoubleClick searches for ("oprava"), so changing it changes both
			// behaviours.
			Caption = "[Správne poplatky - oprava]";
			NaplnSpravPopl8();
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Recomputes the derived amounts from the form controls in a fixed order and returns the new
	/// P_DAN. Worked example: Pocet 3 and Sadzba 10 give Poplatok EuroOdsekni(30); ulavaperc 50
	/// gives ulava 15; P_DAN is EuroOdsekni(15); uhrp_dan 5 gives zvysp_dan 10; Pokuty 2 and uhrpok
	/// 0 give zvyspok 2; spolu is EuroOdsekni(12).
	/// </summary>
	public virtual __Usual PrepocetDane(params __Usual[] x)
	{
		// A count of zero or less charges the rate once instead of multiplying by it.
		if (oDCPocet.Value > 0)
		{
			oDCPoplatok.Value = Util.EuroOdsekni(oDCPocet.Value * oDCSadzba.Value);
		}
		else
		{
			oDCPoplatok.Value = Util.EuroOdsekni(oDCSadzba.Value);
		}

		// The relief is recomputed only for a positive percentage. Otherwise the ulava value
		// already in the control is kept and subtracted.
		if (oDCulavaperc.Value > 0)
		{
			oDCulava.Value = oDCPoplatok.Value / 100 * oDCulavaperc.Value;
		}

		oDCP_DAN.Value = Util.EuroOdsekni(oDCPoplatok.Value - oDCulava.Value);

		// The outstanding tax and fine amounts are plain differences, and only the final total
		// goes through EuroOdsekni.
		oDCzvysp_dan.Value = oDCP_DAN.Value - oDCuhrp_dan.Value;
		oDCzvyspok.Value = oDCPokuty.Value - oDCuhrpok.Value;
		oDCspolu.Value = Util.EuroOdsekni(oDCzvysp_dan.Value + oDCzvyspok.Value);

		return oDCP_DAN.Value;
	}

	/// <summary>
	/// In the edit form, every validation step recomputes the amounts and marks the record as
	/// changed, even if no value differs. This is what makes navigation and OK save.
	/// </summary>
	public override __Usual PreValidate(params __Usual[] x)
	{
		base.PreValidate();
		if (__Usual.__InexactEquals(Caption, "[Správne poplatky - oprava]"))
		{
			PrepocetDane();
			BolaZmena = true;
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Inserts a new fee record and opens it for editing. The count of rows matching the list's
	/// current SQL condition, plus one, is passed to InsSpravPopl8; for example 14 matching rows
	/// give 15.
	/// </summary>
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
	{
		string cMessage = "";
		__Usual cSQL = SendTo(Owner, "ZistiWhere", IVar(Server, "SQLString"));
		int nIdent = (int)Util.SelectPocet(G.G_FORMAT[0], cSQL);
		nIdent = checked(nIdent + 1);
		SendTo(U(G.oHodinyOkno), "Info", G.G_FORMAT[0], "Nová veta");
		// Asks the owner to set up identification data for the current record's ks before the
		// insert builds the new row.
		SendTo(Owner, "ZistiIdentUdaje", IVar(Server, "ks"));

		cMessage = (string)AppFunctions.InsSpravPopl8(nIdent);

		if (RT.Len((__Usual)cMessage) == 0) // povinné nevyplnené
		{
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			SendTo(Owner, "Commit");
			// After a commit, the fee window is reopened at the position named by the returned
			// message, and an edit form is opened on it.
			Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, cMessage, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));
			Rôzne_Oprava();
			SendTo(U(G.oHodinyOkno), "hide");
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Opens an edit form over the list's current record. The list passes itself as the fourth
	/// argument, so the new window runs PostInit's edit branch.
	/// </summary>
	public virtual __Usual Rôzne_Oprava(params __Usual[] x)
	{
		object oOkno;
		// BOF and EOF together mean the current selection has no rows, so there is nothing to
		// edit.
		if ((bool)IVar(Server, "BOF") && (bool)IVar(Server, "EOF"))
		{
			Util.OZT("Oznam", "Prázdny výber");
			return __Usual._NIL;
		}
		else
		{
			oOkno = new W_SpravPopl8(Owner, __Usual._NIL, __Usual._NIL, U(this));
			RT.IVarPut(oOkno, "Size", U(G.G_POPL_SIZE));
			RT.IVarPut(oOkno, "Origin", U(new VO.Point(1, 1)));
			SendTo(U(oOkno), "EnableSpravPopl8");
			SendTo(U(oOkno), "show");
			// The list window is passed as StavRiadok's argument, so the caption refreshed is the
			// list's caption, not the new form's.
			SendTo(U(oOkno), "StavRiadok", U(this));
			return __Usual._NIL;
		}
	}

	/// <summary>
	/// Writes every form control back to the row with the same tmst as the given server's current
	/// row. It rolls back and returns false if the statement fails, and commits and returns true
	/// otherwise.
	/// </summary>
	public virtual __Usual UpdSpravPopl8(params __Usual[] x)
	{
		__Usual p_server = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		string cString = "";

		if (__Usual.__InexactEquals(p_server, __Usual._NIL))
		{
			p_server = AktServer();
		}
		// Compares the stored tax with the form's tax before the update, so the journal call below
		// still sees the old value.
		bool lToto = !(IVar(p_server, "p_dan") == oDCP_DAN.Value);

		cString = "update " + (string)G.G_FORMAT[0] + " set rodcis=" + Core.AllTrim((string)oDCRODCIS.CurrentText);
		cString = cString + ",rodcis1=" + Core.AllTrim((string)oDCrodcis1.CurrentText);
		cString = cString + ",priezvisko='" + SqlText(Core.AllTrim((string)oDCPRIEZVISKO.CurrentText));
		cString = cString + "',ks='" + SqlText(Core.AllTrim((string)oDCKs.CurrentText));
		// The logical flag is stored as the text .T. or .F., matching what NaplnSpravPopl8 reads
		// back.
		cString = cString + "',prav='" + ((bool)oDCprav.Value ? ".T." : ".F.");
		cString = cString + "',combopopis='" + SqlText(Core.AllTrim((string)oDCComboPopis.CurrentText));
		cString = cString + "',poplatok=" + SqlNum(oDCPoplatok.Value, 13, 2);
		cString = cString + ",ulavaperc=" + SqlNum(oDCulavaperc.Value, 13, 2);
		cString = cString + ",ulava=" + SqlNum(oDCulava.Value, 13, 2);
		cString = cString + ",p_dan=" + SqlNum(oDCP_DAN.Value, 13, 2);
		cString = cString + ",uhrp_dan=" + SqlNum(oDCuhrp_dan.Value, 13, 2);
		cString = cString + ",zvysp_dan=" + SqlNum(oDCzvysp_dan.Value, 13, 2);
		cString = cString + ",pokuty=" + SqlNum(oDCPokuty.Value, 13, 2);
		cString = cString + ",uhrpok=" + SqlNum(oDCuhrpok.Value, 13, 2);
		cString = cString + ",zvyspok=" + SqlNum(oDCzvyspok.Value, 13, 2);
		cString = cString + ",spolu=" + SqlNum(oDCspolu.Value, 13, 2);
		// The rate is written with 3 decimals in width 8. The other amounts use width 13 with 2
		// decimals.
		cString = cString + ",sadzba=" + SqlNum(oDCSadzba.Value, 8, 3);
		cString = cString + ",pocet=" + SqlNum(oDCPocet.Value, 13, 2);
		cString = cString + ",cspisu='" + SqlText(Core.AllTrim((string)oDCcspisu.CurrentText));
		cString = cString + "',pozn='" + SqlText(Core.AllTrim((string)oDCPOZN.Value));
		// An empty date is written as ten spaces rather than DToC of an empty date.
		if (__Usual.__InexactEquals(oDCdatum.Value, (__Usual)default(__Date)))
		{
			cString = cString + "',datum='" + Core.Space(10u);
		}
		else
		{
			cString = cString + "',datum='" + RT.DToC((__Date)oDCdatum.Value);
		}

		if (__Usual.__InexactEquals(oDCdatsplat.Value, (__Usual)default(__Date)))
		{
			cString = cString + "',datsplat='" + Core.Space(10u);
		}
		else
		{
			cString = cString + "',datsplat='" + RT.DToC((__Date)oDCdatsplat.Value);
		}

		cString = cString + "',varsym='" + SqlText(Core.AllTrim((string)oDCVarsym.Value));
		cString = cString + "' where tmst='" + (string)IVar(p_server, "tmst") + "'";

		if (!(bool)SendTo(Owner, "StmtExec", cString))
		{
			SendTo(Owner, "Rollback");
			return false;
		}
		// The journal entry records old and new tax and is written only when the form was marked
		// changed and the tax actually differs. BolaZmena is cleared either way once the update
		// succeeds.
		if (BolaZmena)
		{
			if (lToto)
			{
				SendTo(Owner, "P_Zurnal", IVar(p_server, "tmst"), G.CCODE, oDCRODCIS.Value, "U", "M", G.G_FORMAT[0], oDCP_DAN.Value, __Usual._NIL, IVar(p_server, "p_dan"));
			}
			BolaZmena = false;
		}

		SendTo(Owner, "Commit");
		return true;
	}

	/// <summary>
	/// Runs a full recalculation over the list's current SQL selection in update mode, then reopens
	/// the fee window to show the new values. The new W_SpravPopl8 instance is used only to host
	/// CelkPrepocet and is never shown here.
	/// </summary>
	public virtual __Usual Užívateľ__1(params __Usual[] x)
	{
		object oW;
		oW = new W_SpravPopl8(Owner, __Usual._NIL, __Usual._NIL, U(this));
		RT.IVarPut(oW, "Size", U(G.G_POPL_SIZE));
		RT.IVarPut(oW, "Origin", U(new VO.Point(1, 1)));

		SendTo(U(oW), "CelkPrepocet", IVar(Server, "SQLString"));

		Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));
		return __Usual._NIL;
	}

	/// <summary>
	/// Same as Užívateľ__1, but passes true as CelkPrepocet's second argument, so rows are compared
	/// and reported without writing.
	/// </summary>
	public virtual __Usual Užívateľ__2(params __Usual[] x)
	{
		object oW;
		oW = new W_SpravPopl8(Owner, __Usual._NIL, __Usual._NIL, U(this));
		RT.IVarPut(oW, "Size", U(G.G_POPL_SIZE));
		RT.IVarPut(oW, "Origin", U(new VO.Point(1, 1)));
		SendTo(U(oW), "CelkPrepocet", IVar(Server, "SQLString"), true);

		Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));
		return __Usual._NIL;
	}

	public virtual __Usual Užívateľ__7(params __Usual[] x)
	{
		PoplZmenaVlastnika(oDCRODCIS.Value);
		return __Usual._NIL;
	}

	/// <summary>
	/// Moves the current fee record to another payer. The user picks the new payer in Dialog, which
	/// is validated against evidpopl for the current KS competence. The record's rodcis, name, prav
	/// and the next free rodcis1 are then updated, and the change is journaled with type Z.
	/// </summary>
	public virtual __Usual PoplZmenaVlastnika(params __Usual[] x)
	{
		VO.SQLSelect oSQL;
		Dialog oOkno;
		string lc_priezvisko = "";
		string lc_prav = "";
		string lc_sSQL = "";
		int nRC_El;
		int pov_rodcis;
		string lc_txt = "";
		string lc_txt2 = "";
		int ln_id_element = 0, ln_id_ulica = 0;

		// The record count is taken before the update, because a one-row selection means the
		// window is closed afterwards instead of reopened.
		nRC_El = (int)IVar(Server, "RecCount");
		oOkno = new Dialog(U(this));
		oOkno.Origin = U(new VO.Point(70, 65));
		oOkno.Show();
		// An empty P_RODCIS means the dialog was left without choosing a payer.
		if (RT.Empty(oOkno.P_RODCIS))
		{
			return __Usual._NIL;
		}

		pov_rodcis = (int)oOkno.P_RODCIS;
		lc_sSQL = "select priezvisko,prav from evidpopl where rodcis=" + RT.Str(pov_rodcis);
		lc_sSQL = lc_sSQL + " and rodcis in (select rodcis from " + G.G_DBESKRATKA + " where ks='" + (string)G.G_INDKS[0] + "')"; // v ramci kompetencii
		oSQL = new VO.SQLSelect(lc_sSQL, U(G.oSpojenie1));
		oSQL.Execute();

		if (!(bool)Util.ShowSelError_xide(false, false, U(oSQL)))
		{
			// SQL select sa nepodaril - chybova hlaska
		}

		// No row means the chosen payer is not in evidpopl within the allowed KS, so nothing is
		// changed.
		if ((bool)oSQL.BoF && (bool)oSQL.EoF)
		{
			SendTo(Owner, "WarningMessage", RT.Str(pov_rodcis, 5), (__Usual)"Var.symbol neexistuje v poplatku" + G.G_FORMAT[0]);
			oSQL.Close();
			return __Usual._NIL;
		}

		lc_priezvisko = (string)oSQL.FIELDGET(ControlSymbols._priezvisko);
		lc_prav = (string)oSQL.FIELDGET(ControlSymbols._prav);
		oSQL.Close();

		lc_txt2 = (string)IVar(Server, "tmst");
		// Builds a replacement tmst from the first 21 characters plus 111, or plus 222 if that
		// would equal the original, so the new value always differs from lc_txt2. The
		// waste-container tables are re-pointed to it below.
		lc_txt = Core.Left(lc_txt2, 21u) + "111";
		if (RT.__StringEquals(lc_txt, lc_txt2))
		{
			lc_txt = Core.Left(lc_txt2, 21u) + "222";
		}

		// poplatky za komunalny odpad - nastavit aj ID_ELEMENT a ID_ULICA
		if (RT.__StringEquals(G.G_VERSION, "Velrifen") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ODPADY"))
		{
			ln_id_ulica = (int)IVar(Server, "id_ulica");
			ln_id_element = (int)Util.SelectValueNumeric("ODPADY" + G.G_ROK, "lozkokap", "tmst='" + lc_txt2 + "'");

			if (!(bool)Util.OznamOtazka("Prevod nádoby", "Chceš naozaj preniesť nádobu " + Core.AllTrim(RT.Str(ln_id_element)) + " na poplatníka " + Core.AllTrim(RT.Str(pov_rodcis)) + "/" + Core.AllTrim(lc_priezvisko) + " ? "))
			{
				return __Usual._NIL;
			}
		}

		lc_sSQL = "update " + (string)G.G_FORMAT[0] + " set rodcis=";
		lc_sSQL = lc_sSQL + Core.AllTrim(RT.Str(pov_rodcis));
		lc_sSQL = lc_sSQL + ",priezvisko='" + SqlText(lc_priezvisko) + "'";
		lc_sSQL = lc_sSQL + ",prav='" + SqlText(lc_prav) + "'";
		// The subquery gives the new payer the next free sequence number. No rows yields 0;
		// existing rodcis1 values 0, 1 and 2 yield 3.
		lc_sSQL = lc_sSQL + ",rodcis1=(select case when max(rodcis1) is null then 0 else max(rodcis1)+1 end from " + (string)G.G_FORMAT[0] + " where rodcis=" + Core.AllTrim(RT.Str(pov_rodcis)) + ")";
		lc_sSQL = lc_sSQL + " where tmst='" + (string)IVar(Server, "tmst") + "'";
		if (!(bool)SendTo(Owner, "StmtExec", lc_sSQL))
		{
			SendTo(Owner, "Rollback");
			return false;
		}
		if (RT.__StringEquals(G.G_VERSION, "Velrifen") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ODPADY"))
		{
			// These updates re-point container and property links from the old tmst to the
			// replacement one and set stav Z on the moved container and street item. They run
			// before the journal and commit.
			Util.UpdateTable("TELVEREL_NADOBY1", "tmstOdpady='" + lc_txt + "'", "tmstOdpady='" + lc_txt2 + "'", true);
			Util.UpdateTable("TELVEREL_NADOBY", "stav='Z'", "IdOdpadovaNadoba=" + Core.AllTrim(RT.Str(ln_id_element)), true);
			Util.UpdateTable("TELVEREL_NEHNUTELNOSTI1", "tmstOdpady='" + lc_txt + "'", "tmstOdpady='" + lc_txt2 + "'", true);
			Util.UpdateTable("TELVEREL_NEHNUTELNOSTI", "stav='Z'", "IdNehnutelnost=" + Core.AllTrim(RT.Str(ln_id_ulica)), true);
		}
		SendTo(Owner, "P_Zurnal", IVar(Server, "tmst"), G.CCODE, IVar(Server, "rodcis"), "U", "Z", G.G_FORMAT[0], pov_rodcis); // ULOZENIE DO ZURNALA
		SendTo(Owner, "Commit");
		if (nRC_El == 1)
		{
			EndWindow();
		}
		else
		{
			Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Switches to the single-record form view and returns the window.
	/// </summary>
	public virtual __Usual Rôzne_Obraz(params __Usual[] x)
	{
		ViewAs(ControlSymbols._formview);
		return U(this);
	}

	/// <summary>
	/// Switches to the browse view, first hiding the cadastre info window when G_DANZNEHN is set.
	/// </summary>
	public virtual __Usual Rôzne_Riadok(params __Usual[] x)
	{
		if (G.G_DANZNEHN)
		{
			SendTo(U(G.oInfoKataster), "hide");
		}
		ViewAs(ControlSymbols._browseview);

		return U(this);
	}

	/// <summary>
	/// Steps one record back in the list, staying put at record 1, then refreshes the caption and
	/// gives focus back to the browser when it is showing.
	/// </summary>
	public virtual __Usual Rôzne_Späť(params __Usual[] x)
	{
		if (!__Usual.__InexactEquals(IVar(Server, "RECNO"), 1))
		{
			SendTo(Server, "Skip", -1);
		}
		StavRiadok();
		if (JeBrowser())
		{
			SendTo(Browser, "SetFocus");
		}
		return U(this);
	}

	public virtual __Usual Rôzne_Začiatok_súboru(params __Usual[] x)
	{
		SendTo(Server, "GoTop");
		StavRiadok();

		return U(this);
	}

	public virtual __Usual Rôzne_Koniec_súboru(params __Usual[] x)
	{
		SendTo(Server, "GoBottom");
		StavRiadok();

		return U(this);
	}

	/// <summary>
	/// Steps one record forward unless already at the last one. The caption and focus are refreshed
	/// only when a skip happened.
	/// </summary>
	public virtual __Usual Rôzne_Dopredu(params __Usual[] x)
	{
		if (!__Usual.__InexactEquals(IVar(Server, "recno"), IVar(Server, "RECCOUNT")))
		{
			SendTo(Server, "Skip");
			StavRiadok();
			if (JeBrowser())
			{
				SendTo(Browser, "SetFocus");
			}
		}

		return U(this);
	}

	public virtual __Usual Rôzne_Info(params __Usual[] x)
	{
		// The column for the info query comes from the browser's current column in browse view, or
		// from the last focused form field otherwise.
		Util.InfoSQL(U(this), U(G.oShellOkno), __Usual._NIL, !JeBrowser() ? (__Usual)G.pFokusMenoDBFPrem : IVar(IVar(Browser, "CurrentColumn"), "Name"));
		return U(this);
	}

	public virtual __Usual Rôzne_Žurnál_práce(params __Usual[] x)
	{
		// The payments table (G_DBUHRADY) is journaled by id, and every other table by tmst.
		if (RT.__StringEquals(Core.Lower((string)IVar(Server, "name")), Core.Lower(G.G_DBUHRADY)))
		{
			SendTo(U(G.oEvidOkno), "Rôzne_Žurnál_práce", IVar(Server, "id"));
		}
		else
		{
			SendTo(U(G.oEvidOkno), "Rôzne_Žurnál_práce", IVar(Server, "tmst"));
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Fills one column across all rows matching the list's current condition with one UPDATE. The
	/// column is the focused field, and the value comes from VyplnOkno, which sets G.VyplnBUTTON
	/// and G.PodmVypln.
	/// </summary>
	public virtual __Usual Rôzne_Vyplň(params __Usual[] x)
	{
		string cField = "";
		__Usual oMsg;
		string cString = "";
		__Usual lBrowser = JeBrowser();
		string cEuro = "";
		__Usual cSQLString = IVar(Server, "SQLString");
		string cString_where = "";
		__Usual cStringOld = Caption;
		__Usual oFieldType;
		object objVyplnOkno;
		bool lSuccessful;

		// Preset to END so that closing VyplnOkno without confirming aborts the fill at the check
		// below.
		G.VyplnBUTTON = "END";
		cField = (string)Util.ZistiMenoPola(U(this));

		if (RT.__StringEquals(Core.Upper((string)IVar(Server, "Name")), Core.Upper(G.G_DBUHRADY)))
		{
			Util.OZT(cField, (__Usual)"Tabuľku " + IVar(Server, "Name") + (__Usual)" nie je možné meniť príkazom Vyplň");
			return __Usual._NIL;
		}
		else if (cField == "RODCIS" || cField == "PRIEZVISKO" || cField == "KS" || cField == "POCET")
		{
			Util.OZT(cField, "Položku nie je možné meniť príkazom Vyplň");
			return __Usual._NIL;
		}
		else if (cField == "P_DAN")
		{
			if (!(bool)Util.OznamOtazka(cField, "Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?"))
			{
				return __Usual._NIL;
			}
		}

		// The field type decides below whether the new value is quoted, with C meaning character.
		oFieldType = SendTo(Server, "FIELDInfo", 2, cField);
		objVyplnOkno = new VyplnOkno(U(G.oShellOkno));
		SendTo(U(objVyplnOkno), "SetText", cField);
		SendTo(U(objVyplnOkno), "show");
		if (G.VyplnBUTTON == "END")
		{
			return __Usual._NIL;
		}

		// The input has three forms: a leading & makes the rest an expression evaluated here; a
		// leading ( takes the text up to the first ); anything else is used as is.
		if (RT.SubStr(G.PodmVypln, 1, 1) == "&")
		{
			cEuro = (string)RT.Evaluate(RT.SubStr(G.PodmVypln, 2));
		}
		else
		{
			if (RT.SubStr(G.PodmVypln, 1, 1) == "(")
			{
				cEuro = RT.SubStr(G.PodmVypln, 2, (int)Core.At(")", G.PodmVypln) - 2);
			}
			else
			{
				cEuro = G.PodmVypln;
			}
		}

		// The input Euro means convert the column itself instead of assigning a value. The
		// rounding mode and number of places are read from VyplnOkno.
		if (RT.__StringEquals(G.PodmVypln, "Euro"))
		{
			oMsg = U(new VO.TextBox(U(G.oShellOkno), "Prepočet pola " + cField + " na Euro",
				(__Usual)"Zaokrúhlenie:" + RT.IVarGet(objVyplnOkno, "E_Zaokruhlenie") + (__Usual)" Počet miest:" + (__Usual)Core.AllTrim(RT.Str(RT.IVarGet(objVyplnOkno, "E_PocetMiest"))) + (__Usual)" - Pokračovať ?"));
		}
		else
		{
			oMsg = U(new VO.TextBox(U(G.oShellOkno), "Vyplnenie poľa výrazom " + cEuro, "Pokračovať ?"));
		}
		RT.IVarPut(__Usual.ToObject(oMsg), "Type", BUTTONYESNO + BOXICONQUESTIONMARK);
		if (__Usual.__InexactNotEquals(SendTo(oMsg, "show"), BUTTONYES))
		{
			return __Usual._NIL;
		}

		cString = "UPDATE " + (string)IVar(Server, "NAME") + " set ";
		cString = cString + cField;
		cString = cString + "=";

		if (RT.__StringEquals(G.PodmVypln, "Euro"))
		{
			// Mode M uses SQL round to the chosen places. Mode D truncates by converting to int
			// after scaling by 10, 100 or 1000 to the power of places. Mode H does the same after
			// ceiling, so it rounds up.
			if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_Zaokruhlenie"), "M")) // mestske zaokruhlenie
			{
				cString = cString + "round(" + cField + "/30.126," + Core.AllTrim(RT.Str(RT.IVarGet(objVyplnOkno, "E_PocetMiest"))) + ")";
			}
			else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_Zaokruhlenie"), "D"))
			{
				if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 2))
				{
					cString = cString + "convert(int,(" + cField + "/30.126)*100)/100.00";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 3))
				{
					cString = cString + "convert(int,(" + cField + "/30.126)*1000)/1000.00";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 4))
				{
					cString = cString + "convert(int,(" + cField + "/30.126)*10000)/10000.00";
				}
			}
			else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_Zaokruhlenie"), "H"))
			{
				if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 2))
				{
					cString = cString + "convert(int,ceiling((" + cField + "/30.126)*100))/100.00";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 3))
				{
					cString = cString + "convert(int,ceiling((" + cField + "/30.126)*1000))/1000.00";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(objVyplnOkno, "E_PocetMiest"), 4))
				{
					cString = cString + "convert(int,ceiling((" + cField + "/30.126)*10000))/10000.00";
				}
			}
		}
		else
		{
			// Character columns get the value inside single quotes; others get the raw expression
			// text, so a numeric column can take an SQL expression such as another column.
			if (__Usual.__InexactEquals(oFieldType, "C"))
			{
				cString = cString + "'";
			}
			cString = cString + cEuro;
			if (__Usual.__InexactEquals(oFieldType, "C"))
			{
				cString = cString + "'";
			}
		}

		cString = cString + " ";

		// The WHERE part is taken from the list's current SQL, so the fill affects exactly the
		// rows currently selected. An empty condition updates the whole table.
		cString_where = (string)SendTo(Owner, "ZistiWhere", cSQLString);

		if (RT.Len((__Usual)cString_where) != 0)
		{
			cString = cString + "where " + cString_where;
		}

		G.oInfoOkno.info("Vyplň:" + cField, "[" + cEuro + "]");

		// The second argument false is passed so that the owner's StmtExec runs the statement as
		// the fill's own step. On failure the text is shown and rolled back.
		lSuccessful = (bool)SendTo(Owner, "StmtExec", cString, false);

		G.oInfoOkno.Hide();
		if (!lSuccessful)
		{
			WarningMessage("Chybný výraz", cString);
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			SendTo(Owner, "Commit");
			G.oInfoOkno.Hide();

			// Helper windows, recognised from the old caption by JePomocna, are reopened by the
			// owner for the same RODCIS. Otherwise this window closes, and the fee window is
			// reopened only if it is not already open.
			if (!RT.Empty(Util.JePomocna(cStringOld)))
			{
				SendTo(Owner, "ReopenOkno", U(this), IVar(Server, "RODCIS"));
				return __Usual._NIL;
			}
			else
			{
				EndWindow(true);
				if (!(bool)SendTo(U(G.oShellOkno), "JeObjekt", Core.Lower((string)G.G_FORMAT[0])))
				{
					AppFunctions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lBrowser);
				}

				return __Usual._NIL;
			}
		}
	}

	/// <summary>
	/// Starts a search on the browser's server. In form view the focused field must be a real
	/// column, not one of the listed helper search fields or a control whose name starts with
	/// SINGLE_.
	/// </summary>
	public virtual __Usual _Hľadaj(params __Usual[] x)
	{
		__Usual lBrowser = JeBrowser();
		__Usual aHladaj = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		if (!(bool)lBrowser)
		{
			if (RT.AScanExact((__Array)aHladaj, Core.Upper(G.pFokusMenoDBFPrem)) > 0
				|| RT.__StringEquals(Core.Upper(RT.SubStr(G.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
			{
				Util.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
				return __Usual._NIL;
			}
		}
		SendTo(Browser, "SetFocus");
		Util._Hladaj(U(this), Server);
		return U(this);
	}

	/// <summary>
	/// Applies a filter. An unusable focused field is reported but still passed on as lNenastavena
	/// instead of aborting. If Util._Filter reports a change, the measure window is closed and the
	/// fee window reopened.
	/// </summary>
	public virtual __Usual _Filter(params __Usual[] x)
	{
		__Usual lBrowser = JeBrowser();
		__Usual aHladaj = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		bool lNenastavena = false;
		if (!(bool)lBrowser)
		{
			if (RT.AScanExact((__Array)aHladaj, Core.Upper(G.pFokusMenoDBFPrem)) > 0
				|| RT.__StringEquals(Core.Upper(RT.SubStr(G.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
			{
				Util.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
				lNenastavena = true;
			}
		}
		SendTo(Browser, "SetFocus");
		if ((bool)Util._Filter(Caption, __Usual._NIL, lNenastavena, U(this)))
		{
			if ((object)G.oVymerOkno != null)
			{
				SendTo(U(G.oVymerOkno), "EndWindow", true);
				G.oVymerOkno = null;
			}
			AppFunctions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lBrowser);
		}
		Util.InfoDokladyListview(G.G_RODCIS);
		return __Usual._NIL;
	}

	/// <summary>
	/// Sums one numeric column over the current selection and shows the total in SumaDlg. The
	/// column is the browser's current column or, in form view, the last focused field.
	/// </summary>
	public virtual __Usual _Suma(params __Usual[] x)
	{
		__Usual nSuma = 0;
		__Usual cPole;
		object oSQL, oDlg;
		string cWhere = "";
		string cSQL = "";
		int nRecNo;
		G.PodmSuma = "";
		if (JeBrowser())
		{
			G.PodmSuma = (string)IVar(IVar(Browser, "CurrentColumn"), "Name");
		}
		else if ((__Symbol)CurrentView == ControlSymbols._formview)
		{
			G.PodmSuma = G.pFokusMenoDBFPrem;
		}
		cPole = G.PodmSuma;
		// The server's FIELDInfo type code must be N. Any other type stops before any SQL is
		// built.
		if (__Usual.__InexactNotEquals(SendTo(Server, "FIELDInfo", 2, G.PodmSuma), "N"))
		{
			Util.OZT("Upozornenie", "Nenumerické pole");
			return __Usual._NIL;
		}

		cSQL = "select PoplSuma = SUM(" + (string)cPole + ") from ";
		cSQL = cSQL + (string)IVar(Server, "NAME");
		cWhere = (string)SendTo(Owner, "ZistiWhere", IVar(Server, "SQLString"));
		if (RT.Len((__Usual)cWhere) != 0)
		{
			cSQL = cSQL + " where " + cWhere;
		}
		SendTo(U(G.oHodinyOkno), "info", "Suma", cPole);
		oSQL = new VO.SQLSelect(cSQL, U(G.oSpojenie1));
		SendTo(U(oSQL), "execute");
		SendTo(U(G.oHodinyOkno), "hide");
		// When the SUM select succeeds, its alias PoplSuma is used, and a NIL sum (no rows) leaves
		// 0. When it fails, rows are summed on the client instead.
		if ((bool)Util.ShowSelError_xide(false, false, U(oSQL)))
		{
			if (__Usual.__InexactNotEquals(RT.IVarGet(oSQL, "PoplSuma"), __Usual._NIL))
			{
				nSuma = RT.IVarGet(oSQL, "PoplSuma");
			}
		}
		else
		{
			// The fallback walks the server from the top with notifications suspended, so the
			// browser does not redraw per row, and then returns to the saved record.
			nRecNo = (int)IVar(Server, "REcNO");
			SendTo(Server, "gotop");
			SendTo(Server, "SuspendNotification");
			while (!(bool)IVar(Server, "EOF"))
			{
				nSuma = nSuma + SendTo(Server, "GetData", cPole);
				SendTo(Server, "skip");
			}
			SendTo(Server, "goto", nRecNo);
			SendTo(Server, "ResetNotification");
		}
		SendTo(U(oSQL), "close");
		oSQL = null;
		oDlg = new SumaDlg(U(this));
		SendTo(U(oDlg), "SetText", nSuma);
		SendTo(U(oDlg), "show");
		StavRiadok();
		return U(this);
	}

	/// <summary>
	/// Changes the sort order with the same focused-field check as _Hľadaj. It returns false when
	/// the field is unusable and true otherwise, reopening the fee window only when F_Index reports
	/// a change.
	/// </summary>
	public virtual __Usual _Index(params __Usual[] x)
	{
		__Usual lBrowser = JeBrowser();
		__Usual aHladaj = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		if (!(bool)lBrowser)
		{
			if (RT.AScanExact((__Array)aHladaj, Core.Upper(G.pFokusMenoDBFPrem)) > 0
				|| RT.__StringEquals(Core.Upper(RT.SubStr(G.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
			{
				Util.OZT("Nenastavená triediaca položka", "Nastav kurzor na položku, podľa ktorej chceš triediť!");
				return false;
			}
		}
		SendTo(Browser, "SetFocus");
		if ((bool)Util.F_Index(Caption, U(this)))
		{
			AppFunctions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lBrowser);
		}
		return true;
	}

	public virtual __Usual _Pokračuj(params __Usual[] x)
	{
		Util._Pokračuj(U(this));
		return U(this);
	}

	public virtual __Usual _Tlač(params __Usual[] x)
	{
		// The flag is cleared so the print run started next is treated as a normal print, not a
		// correction print.
		G.G_TLACOPRAVA = false;
		SendTo(U(G.oHodinyOkno), "Info", "Tlač", "");
		TALMELOR.Functions.OpenTalmelorSQL(Caption, U(this));
		SendTo(U(G.oHodinyOkno), "Hide");
		return U(this);
	}

	public virtual __Usual _Návrat(params __Usual[] x)
	{
		__Usual pPocet = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		Util.F_Návrat(pPocet, U(this));
		return U(this);
	}

	/// <summary>
	/// Records the name of each control that gains focus in a global. Form-view search, filter,
	/// sum, info and fill rely on it to know the current field.
	/// </summary>
	public override __Usual EditFocusChange(params __Usual[] x)
	{
		__Usual oEditFocusChangeEvent = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		base.EditFocusChange(oEditFocusChangeEvent);
		if ((bool)IVar(oEditFocusChangeEvent, "GotFocus"))
		{
			G.pFokusMenoDBFPrem = (string)IVar(oEditFocusChangeEvent, "Name");
		}

		return __Usual._NIL;
	}

	public virtual __Usual HelpPreOkno(params __Usual[] x)
	{
		string lcHelp = "";

		lcHelp = (string)G.G_FORMAT[0] + "\r\n" + "\r\n";

		G.oInfoPanel = new InfoPanel(U(G.oShellOkno));
		SendTo(U(G.oInfoPanel), "napln", "Help", lcHelp);
		SendTo(U(G.oInfoPanel), "show");

		return __Usual._NIL;
	}

	/// <summary>
	/// Copies the current record as a new row for the same payer through a temporary table named
	/// after the format plus _KOPIA. The copy is selected into it, adjusted there with a new tmst,
	/// positive rodcis and next rodcis1, inserted back, and the temporary table is dropped before
	/// one commit.
	/// </summary>
	public virtual __Usual KopiaZaznamu(params __Usual[] x)
	{
		int lp_match, lPom, lp_rodcis1_najvys, lPom2;
		string lc_sSql = "";
		string lp_tmst_new = "";
		string lp_tmst = "";
		string lp_priezvisko = "";
		string lp_dan_pop = "";
		string lc_rok_akt = "";
		string lc_rok = "";
		// By default the source year is G_ROK_PREDCH and the target year G_ROK_LAST. If the
		// working year equals the previous year N, the target becomes N and the source N minus 1.
		lc_rok_akt = G.G_ROK_PREDCH;
		lc_rok = G.G_ROK_LAST;

		if (RT.__StringEquals(G.G_ROK, lc_rok_akt))
		{
			lc_rok = lc_rok_akt;
			lc_rok_akt = Core.AllTrim(RT.Str(RT.Val(lc_rok_akt) - 1));
		}

		lp_match = (int)RT.Abs(IVar(Server, "RODCIS"));
		lPom = (int)IVar(Server, "rodcis1");
		lp_tmst = (string)IVar(Server, "tmst");
		lp_priezvisko = Core.AllTrim((string)IVar(Server, "priezvisko"));
		lp_dan_pop = lp_priezvisko + ",VS=" + Core.AllTrim(RT.Str(lp_match)) + ",VS1=" + Core.AllTrim(RT.Str(lPom));
		// For one G_VERSION value with the VEREJDK format, the source row is taken from that
		// format's table of the source year by rodcis. A missing row stops with a notice.
		if (RT.__StringEquals(G.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			lp_tmst = (string)Util.SelectValueString("VEREJDK" + lc_rok_akt, "tmst", "rodcis=" + Core.AllTrim(RT.Str(lp_match)));
			if (RT.Empty(lp_tmst))
			{
				Util.OZT("Upozornenie", "Daňovník " + Core.AllTrim(RT.Str(lp_match)) + " nemá záznam v roku " + lc_rok_akt);
				return U(this);
			}
			lp_priezvisko = (string)Util.SelectValueString("VEREJDK" + lc_rok_akt, "priezvisko", "rodcis=" + Core.AllTrim(RT.Str(lp_match)));
			lp_dan_pop = lp_priezvisko + ",VS=" + Core.AllTrim(RT.Str(lp_match));
			if (!(bool)Util.OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu z roku " + lc_rok_akt + " - " + lp_dan_pop))
			{
				return __Usual._NIL;
			}
			// Removes the current table's empty placeholder rows for this payer (rodcis1 0 and
			// zero amounts) before the copy, and commits that deletion on its own.
			lc_sSql = "delete from " + (string)G.G_FORMAT[0] + " where rodcis=" + Core.AllTrim(RT.Str(lp_match)) + " and rodcis1=0 and  p_dan=0 and spolu=0 and vymera=0";
			if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
			{
				SendTo(Owner, "Rollback");
				return __Usual._NIL;
			}
			SendTo(Owner, "commit");
		}
		else
		{
			if (!(bool)Util.OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu " + lp_dan_pop))
			{
				return __Usual._NIL;
			}
		}

		lp_tmst_new = (string)Util.ZistiTimeStamp();
		// The highest existing sequence number for this payer, by absolute rodcis, gives the
		// copy's rodcis1. Existing rows 0 and 1 give 2.
		lp_rodcis1_najvys = (int)Util.SelectValueNumeric(G.G_FORMAT[0], "max(rodcis1) as rodcis1", "abs(rodcis)=" + Core.AllTrim(RT.Str(lp_match)));
		if (RT.__StringEquals(G.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			lc_sSql = "select * into dbo." + (string)G.G_FORMAT[0] + "_KOPIA from VEREJDK" + lc_rok_akt + " where tmst='" + lp_tmst + "'";
			if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
			{
				SendTo(Owner, "Rollback");
				return __Usual._NIL;
			}
		}
		else
		{
			lc_sSql = "select * into dbo." + (string)G.G_FORMAT[0] + "_KOPIA from " + (string)G.G_FORMAT[0] + " where tmst='" + lp_tmst + "'";
			if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
			{
				SendTo(Owner, "Rollback");
				return __Usual._NIL;
			}
		}

		lc_sSql = "update dbo." + (string)G.G_FORMAT[0] + "_KOPIA set tmst='" + lp_tmst_new + "'";
		lc_sSql = lc_sSql + ", rodcis=abs(rodcis)";

		if (RT.__StringEquals(G.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			lPom2 = (int)Util.SelectPocet(G.G_FORMAT[0], "abs(rodcis)=" + Core.AllTrim(RT.Str(lp_match)));
			// In the VEREJDK case, a payer with no remaining rows after the placeholder delete
			// gets rodcis1 0 instead of max plus 1.
			if (lPom2 == 0)
			{
				lc_sSql = lc_sSql + ", rodcis1=0";
			}
			else
			{
				lc_sSql = lc_sSql + ", rodcis1=" + Core.AllTrim(RT.Str(checked(lp_rodcis1_najvys + 1)));
			}
		}
		else
		{
			lc_sSql = lc_sSql + ", rodcis1=" + Core.AllTrim(RT.Str(checked(lp_rodcis1_najvys + 1)));
		}

		// FIELDInfo returning non-NIL means the column exists, so these optional columns are set
		// only in tables that have them. The note appended records the source VS1.
		if (__Usual.__InexactNotEquals(SendTo(Server, "FIELDInfo", 1, "RODCIS_DODV"), __Usual._NIL))
		{
			lc_sSql = lc_sSql + ", rodcis_dodv=" + Core.AllTrim(RT.Str(lPom));
		}

		if (__Usual.__InexactNotEquals(SendTo(Server, "FIELDInfo", 1, "POZN"), __Usual._NIL))
		{
			lc_sSql = lc_sSql + ", pozn=rtrim(ltrim(pozn))+' kópia zaznamu VS1=" + Core.AllTrim(RT.Str(lPom)) + "'";
		}

		if (__Usual.__InexactNotEquals(SendTo(Server, "FIELDInfo", 1, "POZNAMKA"), __Usual._NIL))
		{
			lc_sSql = lc_sSql + ", poznamka=rtrim(ltrim(poznamka))+' kópia zaznamu VS1=" + Core.AllTrim(RT.Str(lPom)) + "'";
		}

		if (RT.__StringEquals(G.G_VERSION, "Ixtevik") && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			// The copied record's validity is set to cover the whole target year.
			lc_sSql = lc_sSql + ",datumod='01.01." + lc_rok + "',datumdo='31.12." + lc_rok + "'";
		}

		if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
		{
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}

		lc_sSql = "insert into " + (string)G.G_FORMAT[0] + " select * from dbo." + (string)G.G_FORMAT[0] + "_KOPIA";
		if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
		{
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}

		lc_sSql = "drop table dbo." + (string)G.G_FORMAT[0] + "_KOPIA";
		if (!(bool)SendTo(Owner, "StmtExec", lc_sSql))
		{
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}

		SendTo(Owner, "commit");

		// The fee window is reopened positioned on the new row by its new tmst.
		Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, lp_tmst_new, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));

		return U(this);
	}

	/// <summary>
	/// Double click switches between browse and form view, except in the edit form, whose caption
	/// contains oprava.
	/// </summary>
	public override __Usual MouseButtonDoubleClick(params __Usual[] x)
	{
		__Usual lBrowser = JeBrowser();

		if (Core.At("oprava", (string)Caption) < 1u)
		{
			if (!(bool)lBrowser)
			{
				Rôzne_Riadok();
			}
			else
			{
				Rôzne_Obraz();
			}
		}
		return U(this);
	}

	/// <summary>
	/// Deletes the list's current row after confirmation, journals the deletion with the old tax,
	/// and commits. It then reopens the window at the following row, or leaves through _Návrat when
	/// no rows remain.
	/// </summary>
	public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
	{
		__Usual ncurrrecno = IVar(Server, "RECNO");
		string cSQL = "";
		__Usual c_RODCIS = IVar(Server, "rodcis");
		__Usual c_p_dan = IVar(Server, "p_dan");
		string c_tmst = "";
		string cMsg = "";
		VO.TextBox oMsg;
		bool lSuccess;
		__Usual nrecnum = IVar(Server, "reccount");

		oMsg = new VO.TextBox(Owner, "Vymazanie", "Skutočne chceš vymazať?");
		oMsg.Type = BUTTONYESNO + BOXICONQUESTIONMARK;
		if (__Usual.__InexactNotEquals(oMsg.Show(), BUTTONYES))
		{
			return __Usual._NIL;
		}

		SendTo(U(G.oHodinyOkno), "Info", "stocne", "Vymazanie vety");
		c_tmst = (string)IVar(Server, "tmst");
		// The reopen position is found before deleting. At the last record it is EOF; otherwise it
		// is the next row's tmst, after which the server steps back. If that skip hits EOF, the
		// position stays empty.
		if (__Usual.__InexactEquals(ncurrrecno, nrecnum))
		{
			cMsg = "EOF";
		}
		else
		{
			SendTo(Server, "skip");
			if (!(bool)IVar(Server, "EOF"))
			{
				cMsg = (string)IVar(Server, "tmst");
				SendTo(Server, "skip", -1);
			}
		}

		cSQL = "delete from " + (string)G.G_FORMAT[0] + " where tmst='" + c_tmst + "'";
		lSuccess = (bool)SendTo(Owner, "StmtExec", cSQL);
		if (!lSuccess)
		{
			SendTo(Owner, "Rollback");
			return __Usual._NIL;
		}
		// The local count tracks the rows left, and 0 means the selection is now empty, so the
		// window is left with _Návrat(-1) instead of reopened.
		nrecnum = nrecnum - 1;
		SendTo(Owner, "P_Zurnal", c_tmst, G.CCODE, c_RODCIS, "V", "M", G.G_FORMAT[0], 0, __Usual._NIL, c_p_dan);
		SendTo(Owner, "Commit");

		if (__Usual.__InexactEquals(nrecnum, 0))
		{
			SendTo(U(G.oHodinyOkno), "hide");
			_Návrat(-1);
			return __Usual._NIL;
		}
		else
		{
			SendTo(U(G.oHodinyOkno), "hide");
			Util.SP4_ReOpenPoplatokOkno(__Usual._NIL, cMsg, __Usual._NIL, __Usual._NIL, __Usual._NIL, U(this));
		}

		return U(this);
	}

	/// <summary>
	/// Recomputes the tax of every row returned by the SQL in the first argument using the format
	/// object from F2_CaseFormat. The second argument requests check only (no writes), and the
	/// third skips the mode dialog and treats every row as selected.
	/// </summary>
	public virtual __Usual CelkPrepocet(params __Usual[] x)
	{
		__Usual pstring = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		__Usual IbaKontrola = x != null && x.Length >= 2 ? x[1] : __Usual._NIL;
		__Usual BezDialogu = x != null && x.Length >= 3 ? x[2] : __Usual._NIL;
		__Float p_dan_pop, p_dan_novy;
		int p_rodcis;
		int p_chyb;
		string p_log = "";
		string cHlaska = "";
		string p_vypis = "";
		int wWA, suma;
		VO.SQLSelect spoj2;
		object oTMP, oFormat, oDialog;
		string vr2 = "";
		p_chyb = 0;
		p_vypis = p_log + "   " + RT.DToC(RT.Today()) + "   " + Core.Time() + "\r\n\r\n";
		p_vypis = p_vypis + "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n\r\n";
		p_dan_pop = 0;
		p_dan_novy = 0;
		oFormat = __Usual.ToObject(AppFunctions.F2_CaseFormat(G.G_FORMAT[0], "init"));
		p_log = (string)(G.G_FORMAT[0] + (__Usual)"- celkový prepočet");

		if (__Usual.__InexactNotEquals(BezDialogu, __Usual._NIL) && (bool)BezDialogu)
		{
			vr2 = "Vsetky";
		}
		else
		{
			oDialog = new DialogPrepocet(U(this), G.G_FORMAT[0]);
			if (__Usual.__InexactNotEquals(IbaKontrola, __Usual._NIL) && (bool)IbaKontrola)
			{
				SendTo(U(oDialog), "IbaKontrola");
			}
			SendTo(U(oDialog), "show");
			// The dialog result Navrat cancels. Any other result is kept as the mode, and Vsetky
			// means handle every row, not only differing ones.
			if (__Usual.__InexactEquals(RT.IVarGet(oDialog, "eDialogprepocet"), "Navrat"))
			{
				return __Usual._NIL;
			}
			vr2 = (string)RT.IVarGet(oDialog, "eDialogprepocet");
		}

		spoj2 = new VO.SQLSelect(pstring, U(G.oSpojenie1));
		spoj2.Execute();

		if (!(bool)Util.ShowSelError_xide(false, false, U(spoj2)))
		{
			return __Usual._NIL;
		}

		wWA = 0;
		suma = (int)spoj2.RecCount;

		oTMP = new TestOznam(U(G.oShellOkno));
		SendTo(U(oTMP), "Info", RT.Str(wWA, 6) + "/" + RT.Str(suma, 6), p_log);
		SendTo(U(oTMP), "show");

		while (!(bool)spoj2.EoF)
		{
			wWA = checked(wWA + 1);

			// The payer number is read before napln fills the format object, so the check below
			// can detect that the database row and the filled data no longer agree.
			p_rodcis = (int)spoj2.FIELDGET(ControlSymbols._rodcis);
			AppFunctions.F2_CaseFormat(G.G_FORMAT[0], "napln", U(oFormat), U(spoj2));

			p_dan_pop = (__Float)spoj2.FIELDGET(ControlSymbols.PDan);
			p_dan_novy = (__Float)SendTo(U(oFormat), "PrepocetDane", IbaKontrola);

			// The progress box is refreshed only every 20 rows to limit redraws, for example at
			// rows 20, 40 and 60.
			if (wWA % 20 == 0)
			{
				SendTo(U(oTMP), "Info", RT.Str(wWA, 6) + "/" + RT.Str(suma, 6), p_log);
			}

			// Old and new tax are compared as Str text with 2 decimals, so differences below that
			// precision are ignored. For example, 10.00 and 10.50 differ and are handled, and the
			// report shows a difference of -0.50.
			if (RT.Str(p_dan_pop, 15, 2) != RT.Str(p_dan_novy, 15, 2) || RT.__StringEquals(vr2, "Vsetky"))
			{
				if (__Usual.__InexactNotEquals(p_rodcis, spoj2.FIELDGET(ControlSymbols._rodcis)))
				{
					cHlaska = "VS databázy:" + Core.AllTrim(RT.Str(p_rodcis)) + "  VS okna:" + Core.AllTrim(RT.Str(spoj2.FIELDGET(ControlSymbols._rodcis))) + "\n";
					Util.OZT("!!! Chyba pri celk.prepočte - rozdielne údaje databázy a okna (VS)", cHlaska);
					p_chyb = checked(p_chyb + 1);
					// A payer mismatch stops the whole run, and the rows after it are not
					// processed.
					break;
				}

				if (!(__Usual.__InexactNotEquals(IbaKontrola, __Usual._NIL) && (bool)IbaKontrola))
				{
					// In update mode, each differing row is written, journaled with old and new
					// tax, and committed on its own, so rows written before a failure stay saved.
					AppFunctions.F2_CaseFormat(G.G_FORMAT[0], "update", U(oFormat), U(spoj2));
					SendTo(Owner, "P_Zurnal", spoj2.FIELDGET(ControlSymbols.Tmst), G.CCODE, spoj2.FIELDGET(ControlSymbols._rodcis), "U", "M", G.G_FORMAT[0], p_dan_novy, __Usual._NIL, p_dan_pop); // ULOZENIE DO ZURNALA
					SendTo(U(G.oShellOkno), "commit");
				}

				// Differences are counted and listed only when G_PRIVILEG is off. With it on, the
				// run ends with the no-faults notice even when rows were changed.
				if (!G.G_PRIVILEG)
				{
					p_chyb = checked(p_chyb + 1);
					p_vypis = p_vypis + RT.Str(spoj2.FIELDGET(ControlSymbols._rodcis), 7) + "  " +
						RT.Str(p_dan_pop, 15, 2) + "  " +
						RT.Str(p_dan_novy, 15, 2) + "  " +
						RT.Str(p_dan_pop - p_dan_novy, 15, 2);
					p_vypis = p_vypis + "\r\n";
				}
			}
			spoj2.Skip();
		}
		spoj2.Close();

		SendTo(U(oTMP), "EndWindow", true);
		// With no counted differences, a no-faults notice is shown. Otherwise the report text is
		// displayed, except when the run was started without dialogs.
		if (p_chyb == 0)
		{
			Util.OZT("Kontrola", "Bez závad");
		}
		else
		{
			if (!(__Usual.__InexactNotEquals(BezDialogu, __Usual._NIL) && (bool)BezDialogu))
			{
				Util.ZobrazCezWrite(p_vypis);
			}
		}
		return __Usual._NIL;
	}
}
