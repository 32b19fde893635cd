/*
 * Two dialogs are defined here. PaymentDialog runs two SQL queries against the G_DBUHRADY table
 * through oSpojenie1. Both select rows for one rodcis, filtered by the G_INDKS values and
 * G_StmtUhrDan. Rows whose rodcis1 equals the given value go into one list and the other rows go
 * into the second list. PridajColumn supplies each list's columns. TypeDialog fills one combo box
 * through one of several Napln* methods, none of which clears earlier items. Its OK button hands
 * the chosen text back through the global G_PRE_PRENOS and the field P_Rozhodnutie, and its back
 * button clears the global.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class PaymentDialog : DialogWindow
{
	/// <summary>
	/// Receives the rows whose rodcis1 equals the second argument of NaplnView.
	/// </summary>
	protected ListView MatchedPaymentsList;
	/// <summary>
	/// Receives the rows for the same rodcis whose rodcis1 differs.
	/// </summary>
	protected ListView UnmatchedPaymentsList;
	protected PushButton BackButton;
	protected FixedText oDCFixedText1;
	protected FixedText oDCFixedText2;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual OnBackClicked(params __Usual[] args)
	{
		EndDialog();
		return __Usual._NIL;
	}

	/// <summary>
	/// Clears both lists and refills them from two queries that differ only in rodcis1 = versus !=.
	/// With p_rodcis 123, p_rodcis1 2 and G_INDKS {"A","B"}, the first query reads: select * from
	/// &lt;G_DBUHRADY&gt; where rodcis=123 and rodcis1=2 and ( rtrim(kspopl)='A' or
	/// rtrim(kspopl)='B') and &lt;G_StmtUhrDan&gt;.
	/// </summary>
	[ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1" })]
	public virtual __Usual NaplnView(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual p_rodcis = count >= 1 ? args[0] : __Usual._NIL;
		__Usual p_rodcis1 = count >= 2 ? args[1] : __Usual._NIL;
		uint i;
		string cA, cB, stmT;
		ListViewItem oLVI;
		SQLSelect oUhm;

		// Str plus AllTrim turns the arguments into unpadded text. That text is spliced in without
		// quotes, so it ends up as numeric literals.
		cA = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
		cB = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis1));
		// A single item object serves every row of both lists, and its cells are overwritten
		// before each AddItem.
		oLVI = new ListViewItem();

		MatchedPaymentsList.DeleteAll();

		stmT = "select * from " + Global.Functions.G_DBUHRADY + " where rodcis=";
		stmT += cA;
		stmT += " and rodcis1=" + cB;
		stmT += " and (";
		// Builds an OR chain with one kspopl comparison per G_INDKS element. Doubling apostrophes
		// keeps a value such as O'K inside its string literal as 'O''K'.
		for (i = 1; i <= XSharp.RT.Functions.Len(Global.Functions.G_INDKS); i++)
		{
			stmT += " rtrim(kspopl)='" + XSharp.RT.Functions.AsString(Global.Functions.G_INDKS[(int)i - 1]).Replace("'", "''") + "'";
			// Puts " or " only between terms, never after the last one.
			if (i < XSharp.RT.Functions.Len(Global.Functions.G_INDKS))
			{
				stmT += " or ";
			}
		}
		stmT += ")";
		stmT += " and " + Global.Functions.G_StmtUhrDan;

		oUhm = new SQLSelect(stmT, Global.Functions.oSpojenie1);
		oUhm.Execute();
		// Rows are read only on a true result; otherwise the list is hidden and the result is not
		// closed.
		if ((bool)Utilities.Functions.ShowSelError_xide(false, false, oUhm))
		{
			// Columns are added only when at least one row came back.
			if (!(bool)oUhm.BoF && !(bool)oUhm.EoF)
			{
				this.PridajColumn(MatchedPaymentsList, ControlSymbols._srodcis1, 3, "PČ");
				this.PridajColumn(MatchedPaymentsList, ControlSymbols._suhrada, 10, "Úhrada", true);
				this.PridajColumn(MatchedPaymentsList, ControlSymbols.ServiceType, 8, "Druh");
				this.PridajColumn(MatchedPaymentsList, ControlSymbols.PaymentDate, 8, "D.úhrady");
				this.PridajColumn(MatchedPaymentsList, ControlSymbols._sdatprev, 8, "D.prevodu");
				this.PridajColumn(MatchedPaymentsList, ControlSymbols._spopis, 14, "Popis");

				while (!(bool)oUhm.EoF)
				{
					oLVI.SetValue(oUhm.FIELDGET(ControlSymbols._rodcis1), ControlSymbols._srodcis1);
					oLVI.SetValue(oUhm.FIELDGET(ControlSymbols._suma), ControlSymbols._suhrada);
					// The Druh column always shows the literal "Daň", not a field value.
					oLVI.SetText("Daň", ControlSymbols.ServiceType);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._datuhr), ControlSymbols.PaymentDate);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._datprev), ControlSymbols._sdatprev);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._popis), ControlSymbols._spopis);
					MatchedPaymentsList.AddItem(oLVI);

					oUhm.Skip();
				}
				MatchedPaymentsList.Show();
			}
			oUhm.Close();
		}
		else
		{
			MatchedPaymentsList.Hide();
		}

		// The second pass uses n-prefixed column symbols, so its names stay separate from those of
		// the first list.
		UnmatchedPaymentsList.DeleteAll();

		stmT = "select * from " + Global.Functions.G_DBUHRADY + " where rodcis=";
		stmT += cA;
		stmT += " and rodcis1 != " + cB;
		stmT += " and (";
		for (i = 1; i <= XSharp.RT.Functions.Len(Global.Functions.G_INDKS); i++)
		{
			stmT += " rtrim(kspopl)='" + XSharp.RT.Functions.AsString(Global.Functions.G_INDKS[(int)i - 1]).Replace("'", "''") + "'";
			if (i < XSharp.RT.Functions.Len(Global.Functions.G_INDKS))
			{
				stmT += " or ";
			}
		}
		stmT += ")";
		stmT += " and " + Global.Functions.G_StmtUhrDan;

		oUhm = new SQLSelect(stmT, Global.Functions.oSpojenie1);
		oUhm.Execute();
		if ((bool)Utilities.Functions.ShowSelError_xide(false, false, oUhm))
		{
			if (!(bool)oUhm.BoF && !(bool)oUhm.EoF)
			{
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols._nrodcis1, 3, "PČ");
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols.NewPayment, 10, "Úhrada", true);
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols.NewType, 8, "Druh");
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols._ndatuhr, 8, "D.úhrady");
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols._ndatprev, 8, "D.prevodu");
				this.PridajColumn(UnmatchedPaymentsList, ControlSymbols._npopis, 14, "Popis");

				while (!(bool)oUhm.EoF)
				{
					oLVI.SetValue(oUhm.FIELDGET(ControlSymbols._rodcis1), ControlSymbols._nrodcis1);
					oLVI.SetValue(oUhm.FIELDGET(ControlSymbols._suma), ControlSymbols.NewPayment);
					oLVI.SetText("Daň", ControlSymbols.NewType);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._datuhr), ControlSymbols._ndatuhr);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._datprev), ControlSymbols._ndatprev);
					oLVI.SetText(oUhm.FIELDGET(ControlSymbols._popis), ControlSymbols._npopis);
					UnmatchedPaymentsList.AddItem(oLVI);

					oUhm.Skip();
				}
				UnmatchedPaymentsList.Show();
			}
			oUhm.Close();
		}
		else
		{
			UnmatchedPaymentsList.Hide();
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Creates a column named symname, dlzka units wide, with the given caption. It appends the
	/// column to plist and returns the dialog itself.
	/// </summary>
	[ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
	public virtual __Usual PridajColumn(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual plist = count >= 1 ? args[0] : __Usual._NIL;
		__Usual symname = count >= 2 ? args[1] : __Usual._NIL;
		__Usual dlzka = count >= 3 ? args[2] : __Usual._NIL;
		__Usual caption = count >= 4 ? args[3] : __Usual._NIL;
		__Usual right = count >= 5 ? args[4] : __Usual._NIL;
		ListViewColumn oCCI;

		// Replaces right only when it is NIL, so leaving out the fifth argument keeps the default
		// alignment.
		XSharp.RT.Functions.Default(ref right, false);
		oCCI = new ListViewColumn();
		oCCI.NameSym = symname;
		oCCI.Width = dlzka;
		oCCI.Caption = caption;

		if ((bool)right)
		{
			// Alignment 1 is set for the Úhrada amount columns, which pass right as true.
			oCCI.Alignment = 1;
		}

		// The late-bound Send calls addColumn on whatever object plist holds.
		XSharp.RT.Functions.Send(plist, "addColumn", oCCI);

		return this;
	}
}

public partial class TypeDialog : DialogWindow
{
	/// <summary>
	/// The single combo box that every fill method adds to.
	/// </summary>
	protected ComboBox oDCTypObj;
	protected PushButton OkButton;
	protected PushButton oCCbtnNavrat;
	/// <summary>
	/// Holds the untrimmed text chosen on OK. PostInit sets it to "" and it stays "" when the
	/// dialog is left through btnNavrat.
	/// </summary>
	public string P_Rozhodnutie;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		// An empty G_PRE_PRENOS tells code reading the global that nothing was chosen.
		Global.Functions.G_PRE_PRENOS = "";

		EndDialog();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		// The global gets the trimmed text, while P_Rozhodnutie keeps it as displayed.
		Global.Functions.G_PRE_PRENOS = XSharp.Core.Functions.AllTrim((string)oDCTypObj.CurrentText);
		P_Rozhodnutie = (string)oDCTypObj.CurrentText;
		EndDialog();

		return __Usual._NIL;
	}

	/// <summary>
	/// Lists the first three G_FORMAT entries, skipping any that match name without regard to case,
	/// and selects the first one listed. With G_FORMAT {"A","B","C"} and name "b", the box shows A
	/// and C with A selected.
	/// </summary>
	[ClipperCallingConvention(new string[] { "name" })]
	public virtual __Usual NaplnBox(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual name = count >= 1 ? args[0] : __Usual._NIL;
		int x;
		int n;
		string cVyber;

		x = 0;
		cVyber = "";
		for (n = 1; n <= 3; n++)
		{
			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[n - 1]), XSharp.Core.Functions.Lower((string)name)))
			{
				continue;
			}
			x++;
			// x counts only the entries that were kept, so the selection skips a match at position
			// 1.
			if (x == 1)
			{
				cVyber = (string)Global.Functions.G_FORMAT[n - 1];
			}
			oDCTypObj.AddItem(Global.Functions.G_FORMAT[n - 1]);
		}
		oDCTypObj.Value = cVyber;

		return __Usual._NIL;
	}

	/// <summary>
	/// Adds "01" through "12" and selects the entry equal to name. For example, Str(7) trimmed to
	/// "7" is padded with "0" to width 2 to give "07".
	/// </summary>
	[ClipperCallingConvention(new string[] { "name" })]
	public virtual __Usual FillNumberedBox(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual name = count >= 1 ? args[0] : __Usual._NIL;
		int x;

		for (x = 1; x <= 12; x++)
		{
			oDCTypObj.AddItem(Utilities.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(x)), 2, "0"));
		}
		oDCTypObj.Value = name;

		return __Usual._NIL;
	}

	/// <summary>
	/// Adds each element of aCspisu in order and selects the first.
	/// </summary>
	[ClipperCallingConvention(new string[] { "aCspisu" })]
	public virtual __Usual NaplnCisloSpisu(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual aCspisu = count >= 1 ? args[0] : __Usual._NIL;
		uint x;

		for (x = 1; x <= XSharp.RT.Functions.Len(aCspisu); x++)
		{
			oDCTypObj.AddItem(((IIndexer)aCspisu)[(int)x - 1]);
		}
		oDCTypObj.Value = ((IIndexer)aCspisu)[0];
		return __Usual._NIL;
	}

	/// <summary>
	/// Adds fixed option names and dashed separator entries; no selection is set.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NaplnDebug(params __Usual[] args)
	{
		oDCTypObj.AddItem("Set ALL");
		oDCTypObj.AddItem("Clear ALL");
		oDCTypObj.AddItem("------------");
		oDCTypObj.AddItem("DEBUG_TLAČ");
		oDCTypObj.AddItem("DEBUG_GET_FORMULAR");
		oDCTypObj.AddItem("DEBUG_CELKOVÝ_VÝMER");
		oDCTypObj.AddItem("------------");
		oDCTypObj.AddItem("OZT_TLAČ");
		oDCTypObj.AddItem("OZT_GETIDENTITY");
		oDCTypObj.AddItem("PREVOD_ROKU");

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NaplnRozhodnutie(params __Usual[] args)
	{
		oDCTypObj.AddItem("Rozhodnutie 1");
		// "Rozhodnutie 2" is left out when G_Bratislava is true. "Rozhodnutie 5" is never offered.
		if (!Global.Functions.G_Bratislava)
		{
			oDCTypObj.AddItem("Rozhodnutie 2");
		}

		oDCTypObj.AddItem("Rozhodnutie 3");
		oDCTypObj.AddItem("Rozhodnutie 4");
		oDCTypObj.AddItem("Rozhodnutie 6");
		oDCTypObj.AddItem("Rozhodnutie 7");
		oDCTypObj.Value = "Rozhodnutie 1";

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual NaplnSkoly(params __Usual[] args)
	{
		string cMs;
		// The first school is kept in cMs so that the same string is also the default selection.
		cMs = "60 MŠ Benedek Elek";

		oDCTypObj.AddItem(cMs);
		oDCTypObj.AddItem("62 MŠ Jesenského");
		oDCTypObj.AddItem("63 MŠ Komenského");
		oDCTypObj.AddItem("65 Nám. SNP");
		oDCTypObj.AddItem("66 MŠ Nám. Priateľstva");
		oDCTypObj.AddItem("68 MŠ Ružový Háj");
		oDCTypObj.AddItem("69 MŠ Rybný trh");
		oDCTypObj.AddItem("70 MŠ Októbrová");
		oDCTypObj.AddItem("71 MŠ Széchényiho");
		oDCTypObj.Value = cMs;
		return __Usual._NIL;
	}

	/// <summary>
	/// Reads only the second argument: a non-NIL uExtra becomes the caption. Resetting
	/// P_Rozhodnutie means that a caller reading it after a cancel gets "".
	/// </summary>
	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual uExtra = count >= 2 ? args[1] : __Usual._NIL;

		if (!XSharp.RT.Functions.IsNil(uExtra))
		{
			this.Caption = uExtra;
		}
		P_Rozhodnutie = "";

		return __Usual._NIL;
	}
}
