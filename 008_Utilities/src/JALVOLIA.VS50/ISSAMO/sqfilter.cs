// ==========================================
// Entity sqfilter
// ==========================================
using System;
using ISSAMO.Model;
using ISSAMO.TypeExtensions;
using XSharp;
using Global;
using Utilities;
using VO;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using CoreFn = XSharp.Core.Functions;


public partial class sqfilter : DataDialog
{

	// Column and instance var declarations
	protected DataColumn oDBokno;
	protected DataColumn oDBks;
	protected DataColumn oDBpopis;
	protected SingleLineEdit oDCokno;
	protected FixedText oDCFixedText1;
	protected SingleLineEdit oDCpopis;
	protected FixedText oDCFixedText2;
	protected FixedText oDCFixedText3;
	protected FixedText oDCFixedText4;
	protected MultiLineEdit oDCfilter1;
	protected SingleLineEdit oDCks;
	protected FixedText oDCFixedText6;
	protected MultiLineEdit oDCfilter2;


	/// <summary>
	/// Holds the action the dialog runs when OK is pressed: one of the strings "ulož", "výber" or
	/// "vymaž", or, when opened from another sqfilter, that browser's current tmst value, which OK
	/// recognises by its length of 24.
	/// </summary>
	protected string mode;
	/// <summary>
	/// The sqfilter window that opened this dialog through Rôzne_Oprava; set only when PostInit
	/// receives a non-string extra argument, and used by the update branch of OK.
	/// </summary>
	protected object oAktBrowser = null;

	/// <summary>
	/// Standard Windows message-box values: a Yes/No button pair, a question icon, and the code
	/// returned when Yes is chosen.
	/// </summary>
	private const int MB_YESNO = 4;
	private const int MB_ICONQUESTION = 32;
	private const int IDYES = 6;


	// Methods
	#region Columns

	public virtual __Usual filter1
	{
		get
		{
			return this.FIELDGET(ControlSymbols._filter1);
		}
		set
		{
			this.FIELDPUT(ControlSymbols._filter1, value);
		}
	}

	public virtual __Usual filter2
	{
		get
		{
			return this.FIELDGET(ControlSymbols._filter2);
		}
		set
		{
			this.FIELDPUT(ControlSymbols._filter2, value);
		}
	}

	public virtual __Usual ks
	{
		get
		{
			return this.FIELDGET(ControlSymbols.SymbolKs);
		}
		set
		{
			this.FIELDPUT(ControlSymbols.SymbolKs, value);
		}
	}

	public virtual __Usual okno
	{
		get
		{
			return this.FIELDGET(ControlSymbols.Window);
		}
		set
		{
			this.FIELDPUT(ControlSymbols.Window, value);
		}
	}

	public virtual __Usual popis
	{
		get
		{
			return this.FIELDGET(ControlSymbols._popis);
		}
		set
		{
			this.FIELDPUT(ControlSymbols._popis, value);
		}
	}

	#endregion


	/// <summary>
	/// Doubles each single quote so a value can sit inside a quoted SQL literal, for example O'Neil
	/// becomes O''Neil; null is returned as null.
	/// </summary>
	private static string SqlText(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}

	/// <summary>
	/// Moves the server one record forward and beeps when that runs past the last record.
	/// </summary>
	public virtual __Usual _Dopredu(params __Usual[] args)
	{
		RT.__InternalSend(this.Server, "skip", new __Usual[0]);
		if ((bool)RT.IVarGet(__Usual.ToObject(this.Server), "EOF"))
		{
			RT.Tone(100, 3);
			return __Usual._NIL;
		}
		return __Usual._NIL;
	}

	public virtual __Usual _Návrat(params __Usual[] args)
	{
		this.EndWindow();
		return this;
	}

	/// <summary>
	/// Moves the server one record back and beeps when that runs before the first record.
	/// </summary>
	public virtual __Usual _Späť(params __Usual[] args)
	{
		RT.__InternalSend(this.Server, "skip", new __Usual[] { -1 });
		if ((bool)RT.IVarGet(__Usual.ToObject(this.Server), "BOF"))
		{
			RT.Tone(100, 3);
			return __Usual._NIL;
		}
		return __Usual._NIL;
	}

	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		this.EndWindow();
		return this;
	}

	/// <summary>
	/// Copies up to five positional arguments (okno, ks, popis, filter1, filter2) into the edit
	/// controls; any argument that is not passed sets its control to NIL.
	/// </summary>
	public virtual __Usual NaplnOkno(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual uokno = count >= 1 ? args[0] : __Usual._NIL;
		__Usual uks = count >= 2 ? args[1] : __Usual._NIL;
		__Usual upopis = count >= 3 ? args[2] : __Usual._NIL;
		__Usual ufilter1 = count >= 4 ? args[3] : __Usual._NIL;
		__Usual ufilter2 = count >= 5 ? args[4] : __Usual._NIL;

		oDCokno.Value = uokno;
		oDCks.Value = uks;
		oDCpopis.Value = upopis;
		oDCfilter1.Value = ufilter1;
		oDCfilter2.Value = ufilter2;

		return __Usual._NIL;
	}

	public override __Usual OK(params __Usual[] args)
	{
		string vprik = "";
		bool lOK;

		// A 24-character mode is treated as the tmst key of a record to update, since inserts
		// store tmst as char(24).
		if (RT.Len(mode) == 24)
		{
			vprik = "update sqfilter set okno='";
			vprik += SqlText(CoreFn.AllTrim((string)oDCokno.CurrentText)) + "',";
			vprik += "ks='" + SqlText(CoreFn.AllTrim((string)oDCks.CurrentText)) + "',";
			vprik += "popis='" + SqlText(CoreFn.AllTrim((string)oDCpopis.CurrentText)) + "',";
			// In the filter texts, single quotes are stored as '#' instead of being doubled; the
			// "výber" branch turns them back into quotes.
			vprik += "filter1='" + RT.StrTran(CoreFn.AllTrim((string)oDCfilter1.CurrentText), "'", "#") + "',";
			vprik += "filter2='" + RT.StrTran(CoreFn.AllTrim((string)oDCfilter2.CurrentText), "'", "#") + "'";
			// The row to update is the current record of the opening browser's server, not of this
			// dialog's server.
			vprik += " where tmst = '" + SqlText((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "tmst")) + "'";

			// A commit is sent whether or not StmtExec succeeded; a failed statement gets a
			// rollback first.
			lOK = (bool)RT.__InternalSend(oShellOkno, "StmtExec", new __Usual[] { vprik });
			if (!lOK)
			{
				RT.__InternalSend(oShellOkno, "Rollback", new __Usual[0]);
			}
			RT.__InternalSend(oShellOkno, "commit", new __Usual[0]);
			// The opening browser reloads its rows and moves back to the edited record by its
			// tmst.
			RT.__InternalSend(oAktBrowser, "ReopenSQFilter", new __Usual[] { RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "tmst") });
			this.EndWindow(true);
			return __Usual._NIL;
		}
		else if (RT.__StringEquals(mode, "ulož"))
		{
			vprik = "insert into sqfilter Values (";
			vprik += " convert(char(24),current_timestamp,113),'";
			vprik += SqlText(CoreFn.AllTrim((string)oDCokno.CurrentText)) + "','";
			vprik += SqlText(CoreFn.AllTrim((string)oDCks.CurrentText)) + "','";
			vprik += SqlText(CoreFn.AllTrim((string)oDCpopis.CurrentText)) + "','";
			vprik += RT.StrTran(CoreFn.AllTrim((string)oDCfilter1.CurrentText), "'", "#") + "','";
			vprik += RT.StrTran(CoreFn.AllTrim((string)oDCfilter2.CurrentText), "'", "#") + "')";

			lOK = (bool)RT.__InternalSend(oShellOkno, "StmtExec", new __Usual[] { vprik });
			if (!lOK)
			{
				RT.__InternalSend(oShellOkno, "Rollback", new __Usual[0]);
			}
			RT.__InternalSend(oShellOkno, "commit", new __Usual[0]);
		}
		else if (RT.__StringEquals(mode, "výber"))
		{
			// Turns the selected record into global filter strings, restores quotes from '#' and
			// replaces the G_VYMERC and G_ROK placeholders with their current values.
			if (RT.IVarGet(__Usual.ToObject(this.Server), "filter1") != __Usual._NIL)
			{
				// A filter1 whose first six characters read UPDATE in any case goes to
				// UpdateFilter and clears PodmFilter; any other filter1 becomes the condition, and
				// its popis becomes the filter name.
				if (RT.__StringEquals(CoreFn.Upper(RT.SubStr(RT.IVarGet(__Usual.ToObject(this.Server), "filter1"), 1, 6)), "UPDATE"))
				{
					UpdateFilter = RT.StrTran(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "filter1")), "#", "'");
					UpdateFilter = RT.StrTran(UpdateFilter, "G_VYMERC", G_VYMERC);
					UpdateFilter = RT.StrTran(UpdateFilter, "G_ROK", G_ROK);
					PodmFilter = "";
				}
				else
				{
					PodmFilter = RT.StrTran(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "filter1")), "#", "'");
					PodmFilter = RT.StrTran(PodmFilter, "G_VYMERC", G_VYMERC);
					PodmFilter = RT.StrTran(PodmFilter, "G_ROK", G_ROK);
					GNazovFiltra = CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "popis"));
					GNazovFiltra_podm = PodmFilter;
				}

				// A non-empty filter2 is added to the condition with " and ". For example, filter1
				// "a=#x#" and filter2 "b=1" give "a='x' and b=1".
				if (RT.Len(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "filter2"))) != 0)
				{
					if (RT.Len(PodmFilter) == 0)
					{
						PodmFilter = RT.StrTran(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "filter2")), "#", "'");
					}
					else
					{
						PodmFilter = PodmFilter + " and " + RT.StrTran(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "filter2")), "#", "'");
					}
				}
			}

			FilterBUTTON = "";
		}
		else if (RT.__StringEquals(mode, "vymaž"))
		{
			this.Rôzne_Vymaž_vetu();
		}
		else
		{
			// Any other mode only shows a message; the dialog still closes below.
			Utilities.Functions.OZT("self:mode", "Neznámy druh činnosti");
		}

		// Every branch that reaches this point rewrites the years 2013 to 2017 after a dot to the
		// current G_ROK. For example, with G_ROK "2024", "d>'01.01.2015'" becomes
		// "d>'01.01.2024'".
		PodmFilter = RT.StrTran(PodmFilter, ".2013", string.Concat(".", G_ROK));
		PodmFilter = RT.StrTran(PodmFilter, ".2014", string.Concat(".", G_ROK));
		PodmFilter = RT.StrTran(PodmFilter, ".2015", string.Concat(".", G_ROK));
		PodmFilter = RT.StrTran(PodmFilter, ".2016", string.Concat(".", G_ROK));
		PodmFilter = RT.StrTran(PodmFilter, ".2017", string.Concat(".", G_ROK));


		this.EndWindow();

		return __Usual._NIL;
	}

	public virtual __Usual Opustiť(params __Usual[] args)
	{
		this.EndWindow(true);
		return this;
	}

	public override __Usual PostInit(params __Usual[] args)
	{
		// The fourth constructor argument chooses the mode: a string sets it directly, and
		// "oprava" also selects UPDMENU; anything else is taken to be an opening browser.
		__Usual uExtra = args != null && args.Length >= 4 ? args[3] : __Usual._NIL;

		if (RT.ValType(uExtra) == "C")
		{
			if (uExtra == "oprava")
			{
				this.Menu = new UPDMENU();
			}
			else
			{
				this.Menu = new UHRMENU();
			}

			this.mode = (string)uExtra;
		}
		else
		{
			this.Menu = new UHRMENU();
			// The browser's current tmst becomes the mode, and OK then runs its update branch for
			// that record.
			this.mode = (string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(uExtra), "server")), "tmst");
			oAktBrowser = __Usual.ToObject(uExtra);
		}


		return __Usual._NIL;
	}

	/// <summary>
	/// Reloads every sqfilter row ordered by tmst read as a datetime, then binds the result to this
	/// window.
	/// </summary>
	public virtual __Usual ReopenSQFilter(params __Usual[] args)
	{
		__Usual tmst = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		SQLSelect oSel;

		oSel = new SQLSelect("select * from sqfilter" +
			" order by convert(datetime,tmst)", oSpojenie1);

		RT.__InternalSend(oSel, "execute", new __Usual[0]);

		// On a select error the owner is told to roll back, and the window keeps its previous
		// server.
		if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, oSel))
		{
			RT.__InternalSend(this.Owner, "Rollback", new __Usual[0]);
			return __Usual._NIL;
		}

		if (tmst != __Usual._NIL)
		{
			// When a tmst is given, the cursor is moved forward to the row with that tmst; if no
			// row matches, the cursor stays at EOF.
			while (!(bool)RT.IVarGet(oSel, "EOF") && !(RT.__InternalSend(oSel, "FIELDGET", new __Usual[] { ControlSymbols.Tmst }) == tmst))
			{
				RT.__InternalSend(oSel, "skip", new __Usual[0]);
			}
			this.Use(oSel);
		}
		else
		{
			this.Use(oSel);
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Adds a placeholder row that copies okno and ks from the current record, with popis
	/// 'xxxxxxxxx' and blank filters; ks is stored with a trailing space inside the quotes.
	/// </summary>
	public virtual __Usual Rôzne_Nová_veta(params __Usual[] args)
	{
		string vprik = "";
		bool lOK;
		RT.__InternalSend(oHodinyOkno, "Info", new __Usual[] { "Databáza filtrov", "Nová veta" });
		vprik = "insert into sqfilter Values (";
		vprik += " convert(char(24),current_timestamp,113),";
		vprik += "'" + SqlText(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "okno"))) + "','" + SqlText(CoreFn.AllTrim((string)RT.IVarGet(__Usual.ToObject(this.Server), "ks"))) + " ',";
		vprik += "'xxxxxxxxx'";
		vprik += ",'" + " " + "',";
		vprik += "' ')";

		lOK = (bool)RT.__InternalSend(oShellOkno, "StmtExec", new __Usual[] { vprik });
		if (!lOK)
		{
			RT.__InternalSend(oHodinyOkno, "hide", new __Usual[0]);
			RT.__InternalSend(oShellOkno, "Rollback", new __Usual[0]);
		}
		RT.__InternalSend(oShellOkno, "commit", new __Usual[0]);

		// The new row carries the current time, so after reloading in tmst order it lands at the
		// end, where GoBottom places the cursor.
		this.ReopenSQFilter();

		RT.__InternalSend(this.Server, "GoBottom", new __Usual[0]);

		RT.__InternalSend(oHodinyOkno, "hide", new __Usual[0]);

		return __Usual._NIL;
	}

	public virtual __Usual Rôzne_Oprava(params __Usual[] args)
	{
		object oDlg;
		__Usual lokno, lks, lpopis, lfilter1, lfilter2;

		lokno = RT.IVarGet(__Usual.ToObject(this.Server), "okno");
		lks = RT.IVarGet(__Usual.ToObject(this.Server), "ks");
		lpopis = RT.IVarGet(__Usual.ToObject(this.Server), "popis");
		lfilter1 = RT.IVarGet(__Usual.ToObject(this.Server), "filter1");
		lfilter2 = RT.IVarGet(__Usual.ToObject(this.Server), "filter2");

		// Passing this window as the fourth argument makes the new dialog's PostInit take this
		// window's current tmst as its mode, so its OK updates that row.
		oDlg = new sqfilter(this, __Usual._NIL, __Usual._NIL, this);
		RT.__InternalSend(oDlg, "NaplnOkno", new __Usual[] { lokno, lks, lpopis, lfilter1, lfilter2 });
		RT.__InternalSend(oDlg, "show", new __Usual[0]);

		return this;
	}

	public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] args)
	{
		string vprik = "";
		bool lOK;
		string tmstVym = "";
		TextBox oTextBox;

		// The key is read before the confirmation box is shown; choosing anything but Yes leaves
		// the table unchanged.
		tmstVym = (string)RT.IVarGet(__Usual.ToObject(this.Server), "tmst");
		oTextBox = new TextBox(this.Owner, "Vymazanie filtra", "Skutocne chceš vymazať ?");
		oTextBox.Type = MB_YESNO + MB_ICONQUESTION;

		if (oTextBox.Show() != IDYES)
		{
			return __Usual._NIL;
		}

		vprik = "delete from sqfilter" +
			" where tmst='" + SqlText(tmstVym) + "'";

		lOK = (bool)RT.__InternalSend(oShellOkno, "StmtExec", new __Usual[] { vprik });
		if (!lOK)
		{
			RT.__InternalSend(oShellOkno, "Rollback", new __Usual[0]);
		}
		RT.__InternalSend(oShellOkno, "commit", new __Usual[0]);

		// Reloads without a tmst, so the cursor starts at the first row.
		this.ReopenSQFilter();
		return __Usual._NIL;
	}
}
