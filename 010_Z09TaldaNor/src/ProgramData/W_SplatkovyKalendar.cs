/*
 * Edits a repayment calendar table (SplatkovyKalendar), where each row holds a description and
 * twelve date texts keyed by a tmst value. PostInit picks the mode. Without a fourth argument the
 * window is a list with its own menu. With one, it is an edit form bound to the list window it
 * came from, which is kept in oAktBrowser. In edit mode NaplnOkno copies the list's current record
 * into the controls, PreValidate raises BolaZmena, and UpdateOkno writes the controls back with
 * one SQL update and then commits through Owner. Navigation and closing check BolaZmena first.
 */
using XSharp;
using System;
using System.Runtime.CompilerServices;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class W_SplatkovyKalendar : DataWindow
{
	protected DataColumn oDBPOPIS;
	protected DataColumn oDBDATSPL1;
	protected DataColumn oDBDATSPL2;
	protected DataColumn oDBDATSPL3;
	protected DataColumn oDBDATSPL4;
	protected DataColumn oDBDATSPL5;
	protected DataColumn oDBDATSPL6;
	protected DataColumn oDBDATSPL7;
	protected DataColumn oDBDATSPL8;
	protected DataColumn oDBDATSPL9;
	protected DataColumn oDBDATSPL10;
	protected DataColumn oDBDATSPL11;
	protected DataColumn oDBDATSPL12;
	protected SingleLineEdit oDCpopis;
	protected FixedText oDCFixedText1;
	protected SingleLineEdit oDCdatspl1;
	protected SingleLineEdit oDCdatspl2;
	protected SingleLineEdit oDCdatspl3;
	protected SingleLineEdit oDCdatspl4;
	protected SingleLineEdit oDCdatspl5;
	protected SingleLineEdit oDCdatspl6;
	protected SingleLineEdit oDCdatspl7;
	protected SingleLineEdit oDCdatspl8;
	protected SingleLineEdit oDCdatspl9;
	protected SingleLineEdit oDCdatspl10;
	protected SingleLineEdit oDCdatspl11;
	protected SingleLineEdit oDCdatspl12;
	protected FixedText oDCFixedText2;
	protected FixedText oDCFixedText3;
	protected FixedText oDCFixedText4;
	protected FixedText oDCFixedText5;
	protected FixedText oDCFixedText6;
	protected FixedText oDCFixedText7;
	protected FixedText oDCFixedText8;
	protected FixedText oDCFixedText9;
	protected FixedText oDCFixedText10;
	protected FixedText oDCFixedText11;
	protected FixedText oDCFixedText12;
	protected FixedText oDCFixedText13;
	/// <summary>
	/// Set only in PostInit's edit branch. NaplnOkno, UpdateOkno, OK and both navigation methods
	/// read its server, so they belong to the edit form.
	/// </summary>
	protected object oAktBrowser;
	/// <summary>
	/// Set by PreValidate in edit mode and cleared only after a successful UpdateOkno. Navigation
	/// and Opustiť check it to decide whether to save or confirm.
	/// </summary>
	protected bool BolaZmena;
	/// <summary>
	/// Each property reads or writes the server field of the same symbol through FIELDGET and
	/// FIELDPUT.
	/// </summary>
	public virtual __Usual datspl1 { get { return FIELDGET(ControlSymbols._datspl1); } set { FIELDPUT(ControlSymbols._datspl1, value); } }
	public virtual __Usual datspl10 { get { return FIELDGET(ControlSymbols._datspl10); } set { FIELDPUT(ControlSymbols._datspl10, value); } }
	public virtual __Usual datspl11 { get { return FIELDGET(ControlSymbols._datspl11); } set { FIELDPUT(ControlSymbols._datspl11, value); } }
	public virtual __Usual datspl12 { get { return FIELDGET(ControlSymbols._datspl12); } set { FIELDPUT(ControlSymbols._datspl12, value); } }
	public virtual __Usual datspl2 { get { return FIELDGET(ControlSymbols._datspl2); } set { FIELDPUT(ControlSymbols._datspl2, value); } }
	public virtual __Usual datspl3 { get { return FIELDGET(ControlSymbols._datspl3); } set { FIELDPUT(ControlSymbols._datspl3, value); } }
	public virtual __Usual datspl4 { get { return FIELDGET(ControlSymbols._datspl4); } set { FIELDPUT(ControlSymbols._datspl4, value); } }
	public virtual __Usual datspl5 { get { return FIELDGET(ControlSymbols._datspl5); } set { FIELDPUT(ControlSymbols._datspl5, value); } }
	public virtual __Usual datspl6 { get { return FIELDGET(ControlSymbols._datspl6); } set { FIELDPUT(ControlSymbols._datspl6, value); } }
	public virtual __Usual datspl7 { get { return FIELDGET(ControlSymbols._datspl7); } set { FIELDPUT(ControlSymbols._datspl7, value); } }
	public virtual __Usual datspl8 { get { return FIELDGET(ControlSymbols._datspl8); } set { FIELDPUT(ControlSymbols._datspl8, value); } }
	public virtual __Usual datspl9 { get { return FIELDGET(ControlSymbols._datspl9); } set { FIELDPUT(ControlSymbols._datspl9, value); } }
	public virtual __Usual popis { get { return FIELDGET(ControlSymbols._popis); } set { FIELDPUT(ControlSymbols._popis, value); } }

	/// <summary>
	/// Doubles each single quote so the text can sit inside a quoted SQL literal, so a'b becomes
	/// a''b. Null becomes an empty string.
	/// </summary>
	private static string SqlText(string text)
	{
		return text == null ? "" : text.Replace("'", "''");
	}

	/// <summary>
	/// Saves pending edits before the move, so they land on the record that was shown. If the skip
	/// reaches EOF, it steps back one record, beeps and leaves the form unchanged.
	/// </summary>
	public virtual __Usual _Dopredu(params __Usual[] x)
	{
		RT.__InternalSend(Global.Functions.oHodinyOkno, "Info", "     >>", " ");
		if (BolaZmena)
		{
			UpdateOkno();
			RT.__InternalSend(this.Menu, "DisableItem", 14181);
			RT.__InternalSend(this.Owner, "commit");
		}
		RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip");
		RT.__InternalSend(Global.Functions.oHodinyOkno, "Hide");
		if ((bool)RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "EOF"))
		{
			RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip", -1);
			RT.Tone(100, 3);
			return __Usual._NIL;
		}
		NaplnOkno();
		StavRiadok(new __Usual(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// Clears the global order and filter texts that StavRiadok appends to captions, then closes
	/// the window.
	/// </summary>
	public virtual __Usual _Návrat(params __Usual[] x)
	{
		Global.Functions.SQL_BYORDER = "";
		Global.Functions.UnicavoFilter = "";
		((AppWindow)this).EndWindow(true);
		return __Usual._NIL;
	}

	/// <summary>
	/// Mirror of _Dopredu going backward. At BOF it only beeps and does not refill the form.
	/// </summary>
	public virtual __Usual _Späť(params __Usual[] x)
	{
		RT.__InternalSend(Global.Functions.oHodinyOkno, "Info", "     <<", " ");
		if (BolaZmena)
		{
			UpdateOkno();
			RT.__InternalSend(this.Menu, "DisableItem", 14182);
			RT.__InternalSend(this.Owner, "commit");
		}
		RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip", -1);
		RT.__InternalSend(Global.Functions.oHodinyOkno, "Hide");
		if ((bool)RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "BOF"))
		{
			RT.Tone(100, 3);
			return __Usual._NIL;
		}
		NaplnOkno();
		StavRiadok(new __Usual(oAktBrowser));
		return __Usual._NIL;
	}

	/// <summary>
	/// Rebuilds the caption of the window passed in, or of this window when none is passed. It
	/// keeps the text from the first "[" through the first "]" and drops everything after it. For
	/// example, "[A]  Veta:3/10" gives At positions 1 and 3, SubStr(1,3) is "[A]", and the new
	/// status is appended to that. Repeated calls therefore replace the old status instead of
	/// stacking it. Without either bracket it warns and leaves the caption as it is.
	/// </summary>
	public virtual __Usual StavRiadok(params __Usual[] x)
	{
		__Usual ppointer = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		object okno = __Usual.ToObject(ppointer == __Usual._NIL ? (__Usual)this : ppointer);
		string caption = (string)RT.IVarGet(okno, "Caption");
		__Usual zaciatok = Core.At("[", caption);
		__Usual koniec = Core.At("]", caption);
		if (zaciatok == 0 || koniec == 0)
		{
			RT.__InternalSend(Global.Functions.oShellOkno, "WarningMessage", "StavRiadok", caption + "-caption nemá tvar [...]");
			return __Usual._NIL;
		}
		__Usual stav = RT.SubStr(caption, zaciatok, koniec - zaciatok + 1);
		object server = __Usual.ToObject(RT.IVarGet(okno, "server"));
		stav = stav + ("  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(server, "RecNo"), 6)));
		stav = stav + "/";
		stav = stav + Core.AllTrim(RT.Str(RT.IVarGet(server, "RecCount"), 6));
		if (RT.Len(Global.Functions.UnicavoFilter) != 0)
		{
			stav = stav + (" Filter:" + Global.Functions.UnicavoFilter);
		}
		if (RT.Len(Global.Functions.SQL_BYORDER) != 0)
		{
			stav = stav + (" Index:" + Global.Functions.SQL_BYORDER);
		}
		RT.IVarPut(okno, "Caption", stav);
		return __Usual._NIL;
	}

	/// <summary>
	/// Makes the description and all twelve date edits writable. Rôzne_Oprava calls it on each edit
	/// window it opens.
	/// </summary>
	public virtual __Usual EnableSplKalendar(params __Usual[] x)
	{
		oDCpopis.ReadOnly = false;
		oDCdatspl1.ReadOnly = false;
		oDCdatspl2.ReadOnly = false;
		oDCdatspl3.ReadOnly = false;
		oDCdatspl4.ReadOnly = false;
		oDCdatspl5.ReadOnly = false;
		oDCdatspl6.ReadOnly = false;
		oDCdatspl7.ReadOnly = false;
		oDCdatspl8.ReadOnly = false;
		oDCdatspl9.ReadOnly = false;
		oDCdatspl10.ReadOnly = false;
		oDCdatspl11.ReadOnly = false;
		oDCdatspl12.ReadOnly = false;
		return __Usual._NIL;
	}

	/// <summary>
	/// Inserts positional values in this order: the timestamp key, G_KSYMBOL, a fixed ten-X text,
	/// and twelve single spaces. When ZistiTimeStamp returns nothing, the SQL uses the server's
	/// current_timestamp instead.
	/// </summary>
	public virtual __Usual InsSplKalendar(params __Usual[] x)
	{
		string cCmd = "";
		string symTmSt = "";
		symTmSt = (string)UtilityFunctions.Functions.ZistiTimeStamp();
		cCmd = "insert into SplatkovyKalendar values (";
		if (RT.Len(symTmSt) != 0)
		{
			cCmd = cCmd + "'" + SqlText(symTmSt) + "',";
		}
		else
		{
			cCmd += " convert(char(24),current_timestamp,113),";
		}
		cCmd = cCmd + "'" + SqlText(Global.Functions.G_KSYMBOL) + "','XXXXXXXXXX',";
		cCmd += "' ',' ',' ',' ',' ',' ',' ',' ',' ',' ',' ',' ')";
		// On failure it rolls back and returns an empty string. Otherwise it returns symTmSt,
		// which is also empty when the server-timestamp branch ran.
		if (!(bool)RT.__InternalSend(this.Owner, "StmtExec", cCmd))
		{
			RT.__InternalSend(this.Owner, "Rollback");
			return "";
		}
		return symTmSt;
	}

	/// <summary>
	/// Only the description is right-trimmed. The dates are copied as the server returns them.
	/// </summary>
	public virtual __Usual NaplnOkno(params __Usual[] x)
	{
		object server = __Usual.ToObject(RT.IVarGet(oAktBrowser, "server"));
		oDCpopis.Value = Core.RTrim((string)RT.IVarGet(server, "popis"));
		oDCdatspl1.Value = RT.IVarGet(server, "datspl1");
		oDCdatspl2.Value = RT.IVarGet(server, "datspl2");
		oDCdatspl3.Value = RT.IVarGet(server, "datspl3");
		oDCdatspl4.Value = RT.IVarGet(server, "datspl4");
		oDCdatspl5.Value = RT.IVarGet(server, "datspl5");
		oDCdatspl6.Value = RT.IVarGet(server, "datspl6");
		oDCdatspl7.Value = RT.IVarGet(server, "datspl7");
		oDCdatspl8.Value = RT.IVarGet(server, "datspl8");
		oDCdatspl9.Value = RT.IVarGet(server, "datspl9");
		oDCdatspl10.Value = RT.IVarGet(server, "datspl10");
		oDCdatspl11.Value = RT.IVarGet(server, "datspl11");
		oDCdatspl12.Value = RT.IVarGet(server, "datspl12");
		return __Usual._NIL;
	}

	public override __Usual OK(params __Usual[] x)
	{
		// Reads the key before saving and closing, so the list can reopen positioned on the same
		// record.
		__Usual symTmSt = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "tmst");
		UpdateOkno();
		RT.__InternalSend(this.Owner, "Commit");
		((AppWindow)this).EndWindow(true);
		RT.__InternalSend(oAktBrowser, "ReOpenPoplatokOkno", __Usual._NIL, symTmSt);
		RT.__InternalSend(oAktBrowser, "show");
		return __Usual._NIL;
	}

	/// <summary>
	/// Asks for confirmation only when there are unsaved changes. Any answer other than 6 keeps the
	/// window open. A confirmed exit rolls back before closing.
	/// </summary>
	public virtual __Usual Opustiť(params __Usual[] x)
	{
		if (BolaZmena)
		{
			TextBox oTB = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			oTB.Type = 36;
			if (!(oTB.Show() == 6))
			{
				return __Usual._NIL;
			}
			RT.__InternalSend(this.Owner, "Rollback");
		}
		((AppWindow)this).EndWindow();
		RT.__InternalSend(oAktBrowser, "show");
		return __Usual._NIL;
	}

	public override __Usual PostInit(params __Usual[] x)
	{
		// uExtra is the fourth argument, which Rôzne_Oprava fills with the list window.
		__Usual uExtra = (x == null || x.Length < 4) ? __Usual._NIL : x[3];
		if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
		{
			this.Menu = new Z_UPDATEMENU();
			RT.__InternalSend(Browser, "SetStandardStyle", 0);
		}
		else
		{
			oAktBrowser = __Usual.ToObject(uExtra);
			this.ViewAs(ControlSymbols._formview);
			this.Menu = new UHRMENU();
			// The caption has a bracket pair so StavRiadok can parse it. PreValidate also compares
			// against this exact text.
			this.Caption = "[[Splátkový kalendár - oprava]";
			NaplnOkno();
		}
		return __Usual._NIL;
	}

	public override __Usual PreValidate(params __Usual[] x)
	{
		// Edit mode is detected by the exact caption. StavRiadok calls here pass oAktBrowser, so
		// they change the list's caption, not this one.
		base.PreValidate();
		if (__Usual.__InexactEquals(this.Caption, "[[Splátkový kalendár - oprava]"))
		{
			BolaZmena = true;
		}
		return __Usual._NIL;
	}

	/// <summary>
	/// Inserts a row, commits, reopens the list positioned on the new key, and then opens the edit
	/// form for it.
	/// </summary>
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
	{
		string symTmST = "";
		// An empty key means the insert failed or used the server timestamp, so the row is not
		// committed.
		symTmST = (string)InsSplKalendar();
		if (RT.Len(symTmST) == 0)
		{
			RT.__InternalSend(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		RT.__InternalSend(this.Owner, "Commit");
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, symTmST, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
		Rôzne_Oprava();
		return __Usual._NIL;
	}

	public virtual __Usual Rôzne_Oprava(params __Usual[] x)
	{
		// BOF and EOF together mean the server has no records.
		if ((bool)RT.IVarGet(__Usual.ToObject(Server), "BOF") && (bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
		{
			UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
			return __Usual._NIL;
		}
		this.Hide();
		// Hides the list and passes it as the fourth argument, so the new instance edits this
		// window's current record.
		object oSK = new W_SplatkovyKalendar(this.Owner, __Usual._NIL, __Usual._NIL, this);
		RT.__InternalSend(oSK, "EnableSplKalendar");
		RT.__InternalSend(oSK, "show", 3);
		return __Usual._NIL;
	}

	/// <summary>
	/// Deletes the current row by tmst, then reopens the list on the following row. If the deleted
	/// row was the last one, the marker "EOF" is passed instead.
	/// </summary>
	public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
	{
		string cCmd = "";
		string symTmSt = "";
		string symNewTmSt = "";
		// The count is taken before the delete. For example, with 5 records deleting one leaves 4,
		// and the window closes only when the count drops to 0.
		__Usual nRecCnt = RT.IVarGet(__Usual.ToObject(Server), "reccount");
		TextBox oTB = new TextBox(this.Owner, "Vymazanie", "Skutocne chceš vymazať ?");
		oTB.Type = 36;
		if (__Usual.__InexactNotEquals(oTB.Show(), 6))
		{
			return __Usual._NIL;
		}
		symTmSt = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
		// Peeks at the next record's key, then steps back so the delete still targets the original
		// row.
		RT.__InternalSend(Server, "skip");
		if (!(bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
		{
			symNewTmSt = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
			RT.__InternalSend(Server, "skip", -1);
		}
		else
		{
			RT.__InternalSend(Server, "skip", -1);
			symNewTmSt = "EOF";
		}
		cCmd = "delete from SplatkovyKalendar where tmst='";
		cCmd = cCmd + SqlText(symTmSt) + "'";
		if (!(bool)RT.__InternalSend(this.Owner, "StmtExec", cCmd))
		{
			RT.__InternalSend(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		RT.__InternalSend(this.Owner, "Commit");
		nRecCnt = nRecCnt - 1;
		if (__Usual.__InexactEquals(nRecCnt, 0))
		{
			_Návrat();
			return __Usual._NIL;
		}
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, symNewTmSt, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
		return __Usual._NIL;
	}

	/// <summary>
	/// Builds one update statement. Each value's closing quote is written by the next piece, giving
	/// popis='…',datspl1='…' … ' where tmst='…'.
	/// </summary>
	public virtual __Usual UpdateOkno(params __Usual[] x)
	{
		string cCmd = "";
		cCmd = "update SplatkovyKalendar set popis='" + SqlText(Core.AllTrim((string)oDCpopis.CurrentText));
		SingleLineEdit[] datumy = { oDCdatspl1, oDCdatspl2, oDCdatspl3, oDCdatspl4, oDCdatspl5, oDCdatspl6,
			oDCdatspl7, oDCdatspl8, oDCdatspl9, oDCdatspl10, oDCdatspl11, oDCdatspl12 };
		for (int i = 0; i < datumy.Length; i++)
		{
			string text = (string)datumy[i].CurrentText;
			// A text whose first character sorts before "0", such as a leading space, is stored as
			// ten spaces. Any other text is stored trimmed.
			if (RT.__StringCompare((string)RT.SubStr(text, 1, 1), "0") < 0)
			{
				cCmd = cCmd + "',datspl" + (i + 1) + "='" + Core.Space(10);
			}
			else
			{
				cCmd = cCmd + "',datspl" + (i + 1) + "='" + SqlText(Core.AllTrim(text));
			}
		}
		// The row is chosen by the key of the list's current record, not by anything held in this
		// window.
		cCmd = cCmd + "' where tmst='" + SqlText((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "Server")), "tmst")) + "'";
		if (!(bool)RT.__InternalSend(this.Owner, "StmtExec", cCmd))
		{
			RT.__InternalSend(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		RT.__InternalSend(this.Owner, "Commit");
		// Cleared only after a successful commit. If the update fails, the flag stays set.
		BolaZmena = false;
		return __Usual._NIL;
	}
}
