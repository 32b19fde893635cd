/*
 * A dialog that links a record picked in the oDCListViewEvidpopl list to a row picked in the
 * oDCListViewVL list by writing the record's rodcis value into that row's crc or crc1 column. The
 * caller fills both lists one row per call through NaplnListViewE and NaplnListViewVL, and sets
 * the header text through NaplnTxtVlastnik. The columns those rows use are created in PostInit.
 * btnOK checks both selections, runs two UPDATE statements through Global.Functions.oShellOkno and
 * then removes the linked row from the VL list.
 */
using XSharp;
using VO;

public partial class VyberRodcis : DialogWindow
{
	private const int AlignRight = 1;

	protected PushButton oCCbtnOK;
	protected PushButton oCCbtnNavrat;
	protected SingleLineEdit oDCico;
	protected FixedText oDCFixedText1;
	protected ListView oDCListViewEvidpopl;
	protected ListView oDCListViewVL;
	protected PushButton oCCbtnKoniec;
	protected FixedText oDCtxtPocet;

	/// <summary>
	/// Returns NIL when args is null or the index is past its end, so callers may pass fewer
	/// arguments than the parameter names list and the missing ones become NIL.
	/// </summary>
	private static __Usual GetArg(__Usual[] args, int index)
	{
		if (args == null || index >= args.Length)
		{
			return __Usual._NIL;
		}
		return args[index];
	}

	/// <summary>
	/// True only for a non-empty trimmed string made entirely of ASCII digits. For example, "12 "
	/// gives true, while "-5", "1.5" and "" give false.
	/// </summary>
	private static bool IsNumeric(string cValue)
	{
		if (cValue == null)
		{
			return false;
		}
		string cTrimmed = cValue.Trim();
		if (cTrimmed.Length == 0)
		{
			return false;
		}
		foreach (char ch in cTrimmed)
		{
			if (ch < '0' || ch > '9')
			{
				return false;
			}
		}
		return true;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKoniec(params __Usual[] args)
	{
		// Differs from btnNavrat only in setting the owner's E_KONIEC to true before closing.
		XSharp.RT.Functions.IVarPut(__Usual.ToObject(Owner), "E_KONIEC", true);
		EndDialog();
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		EndDialog();
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		ListViewItem oItemE;
		ListViewItem oItemVL;
		string cRodcis;
		string cIdVL;
		string cUpdate;
		int nIndex;

		// Both lists must have a selection. If either is missing, a message is shown and nothing
		// is written.
		oItemE = (ListViewItem)__Usual.ToObject(oDCListViewEvidpopl.GetSelectedItem());
		if (oItemE == null)
		{
			UTILDZN.Functions.OZT("Chyba", "Neoznačená položka");
			return __Usual._NIL;
		}
		cRodcis = (string)oItemE.GetValue(DatabaseColumns._rodcis);
		oItemVL = (ListViewItem)__Usual.ToObject(oDCListViewVL.GetSelectedItem());
		if (oItemVL == null)
		{
			UTILDZN.Functions.OZT("Chyba", "Neoznačená položka");
			return __Usual._NIL;
		}
		// Str pads a number with leading spaces, so AllTrim is needed for a value like 42 to reach
		// the SQL text as "42".
		cIdVL = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oItemVL.GetValue(DatabaseColumns.Identifier)));
		// Both values are concatenated directly into the SQL text, so each must be digits only
		// before any statement runs.
		if (!IsNumeric(cRodcis) || !IsNumeric(cIdVL))
		{
			UTILDZN.Functions.OZT("Chyba", "Neplatná hodnota");
			return __Usual._NIL;
		}
		// Zapis do vl rodcis
		cUpdate = "update " + Global.Functions.G_IKNtext + "vl set crc=" + cRodcis + " where crc=0 and id=" + cIdVL;
		// Sets crc only where it is still 0, so an existing crc is never overwritten. On failure
		// the statement is rolled back and the row stays in the list.
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cUpdate))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		}
		// Committed separately from the first update, so a failure here leaves the crc change in
		// place. Trace with rodcis 12: if crc was 0, it is now 12, so crc<>12 fails and crc1
		// stays. If crc was 7 and crc1 was 0, crc1 becomes 12. If both are already set, neither
		// changes, yet the row is still removed.
		cUpdate = "update " + Global.Functions.G_IKNtext + "vl set crc1=" + cRodcis + " where crc<>" + cRodcis + " and crc1=0 and id=" + cIdVL;
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cUpdate))
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		}
		// vymaz riadok
		nIndex = (int)oItemVL.ItemIndex;
		oDCListViewVL.DeleteItem(nIndex);
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pRodcis", "pNazov", "pIco", "pRC" })]
	public virtual __Usual NaplnListViewE(params __Usual[] args)
	{
		// Stores one row. The positional argument order here differs from the column order set in
		// PostInit.
		__Usual pRodcis = GetArg(args, 0);
		__Usual pNazov = GetArg(args, 1);
		__Usual pIco = GetArg(args, 2);
		__Usual pRC = GetArg(args, 3);
		ListViewItem oItem = new ListViewItem();
		oItem.SetValue(pRodcis, DatabaseColumns._rodcis);
		oItem.SetValue(pRC, DatabaseColumns.RcCode);
		oItem.SetValue(pNazov, DatabaseColumns.Title);
		oItem.SetValue(pIco, DatabaseColumns._ico);
		oDCListViewEvidpopl.AddItem(oItem);
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pClv", "pPcs", "pVla", "pCrc", "pIco", "pKataster", "prci", "pId", "pCrc1" })]
	public virtual __Usual NaplnListViewVL(params __Usual[] args)
	{
		// Identifier (the eighth argument) is the value btnOK later reads as the row id for the
		// UPDATEs.
		__Usual pClv = GetArg(args, 0);
		__Usual pPcs = GetArg(args, 1);
		__Usual pVla = GetArg(args, 2);
		__Usual pCrc = GetArg(args, 3);
		__Usual pIco = GetArg(args, 4);
		__Usual pKataster = GetArg(args, 5);
		__Usual pRci = GetArg(args, 6);
		__Usual pId = GetArg(args, 7);
		__Usual pCrc1 = GetArg(args, 8);
		ListViewItem oItem = new ListViewItem();
		oItem.SetValue(pClv, DatabaseColumns.ClvCode);
		oItem.SetValue(pPcs, DatabaseColumns.PcsCode);
		oItem.SetValue(pVla, DatabaseColumns.Owner);
		oItem.SetValue(pCrc, DatabaseColumns.CrcCode);
		oItem.SetValue(pCrc1, DatabaseColumns.CrcCodeAlt);
		oItem.SetValue(pIco, DatabaseColumns._ico);
		oItem.SetValue(pRci, DatabaseColumns.RciCode);
		oItem.SetValue(pKataster, DatabaseColumns._kataster);
		oItem.SetValue(pId, DatabaseColumns.Identifier);
		oDCListViewVL.AddItem(oItem);
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pIco", "pTxt" })]
	public virtual __Usual NaplnTxtVlastnik(params __Usual[] args)
	{
		__Usual pIco = GetArg(args, 0);
		__Usual pTxt = GetArg(args, 1);
		oDCico.Value = pIco;
		oDCtxtPocet.Value = pTxt;
		return this;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		// The column symbols defined here are the same keys that NaplnListViewE, NaplnListViewVL
		// and btnOK pass to SetValue and GetValue. No call passes a fifth argument, so every
		// column uses the default alignment.
		this.PridajColumn(oDCListViewEvidpopl, DatabaseColumns._rodcis, 5, "rodcis");
		this.PridajColumn(oDCListViewEvidpopl, DatabaseColumns._ico, 8, "ico");
		this.PridajColumn(oDCListViewEvidpopl, DatabaseColumns.RcCode, 10, "RC");
		this.PridajColumn(oDCListViewEvidpopl, DatabaseColumns.Title, 60, "Názov");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.CrcCode, 5, "crc");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.CrcCodeAlt, 5, "crc1");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.ClvCode, 5, "clv");
		this.PridajColumn(oDCListViewVL, DatabaseColumns._ico, 8, "ico");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.RciCode, 8, "rci");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.PcsCode, 5, "pcs");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.Owner, 60, "Vlastník");
		this.PridajColumn(oDCListViewVL, DatabaseColumns._kataster, 10, "Kataster");
		this.PridajColumn(oDCListViewVL, DatabaseColumns.Identifier, 8, "ID");
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
	public virtual __Usual PridajColumn(params __Usual[] args)
	{
		__Usual plist = GetArg(args, 0);
		__Usual symname = GetArg(args, 1);
		__Usual dlzka = GetArg(args, 2);
		__Usual caption = GetArg(args, 3);
		__Usual right = GetArg(args, 4);
		ListViewColumn col;
		// A missing alignment argument counts as false. Only an explicit true sets AlignRight.
		if (right.IsNil)
		{
			right = false;
		}
		col = new ListViewColumn();
		col.NameSym = symname;
		col.Width = dlzka;
		col.Caption = caption;
		if ((bool)right)
		{
			col.Alignment = AlignRight;
		}
		// The column is added through a late-bound addColumn call on whichever list was passed in.
		XSharp.RT.Functions.Send(plist, "addColumn", col);
		return this;
	}
}
