/*
 * Shows the rows of a SpravPop_cisel table whose ks column equals E_KSYMBOL in oDCCiselnikList,
 * and lets the user add, edit or delete them. PostInit splits its extra argument into the caption
 * and E_KSYMBOL, registers the list in Global.Functions.oListWindow, builds the columns and fills
 * the list through NaplnListView. Edit and delete first copy the selected row's Tmst value into
 * the global G_CISKOEF. NaplnListView uses G_CISKOEF to find the row to reselect when it is given
 * -1. Deletes run as SQL through oShellOkno and are committed or rolled back there.
 */
using XSharp;
using VO;
using CoreFunctions = XSharp.Core.Functions;
using RuntimeFunctions = XSharp.RT.Functions;

public partial class CiselnikPnl : DataDialog
{
	/// <summary>
	/// Win32 MessageBox values: MB_YESNO plus MB_ICONQUESTION gives 36, a Yes/No box with a
	/// question icon, and IDYES is what Show returns when the user presses Yes.
	/// </summary>
	private const int MB_YESNO = 4;
	private const int MB_ICONQUESTION = 32;
	private const int IDYES = 6;

	/// <summary>
	/// Control fields for the panel's buttons and list; the list is also published as
	/// Global.Functions.oListWindow in PostInit.
	/// </summary>
	protected PushButton oCCbtnUpravit;
	protected PushButton oCCbtnOpustit;
	protected PushButton oCCbtnVymazat;
	protected PushButton oCCbtnPridat;
	protected ListView oDCCiselnikList;
	/// <summary>
	/// Value taken from the part of PostInit's extra argument before "["; every query here filters
	/// ks on it, and the value "35" switches NaplnListView to its two-pass loading.
	/// </summary>
	public string E_KSYMBOL;

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOpustit(params __Usual[] x)
	{
		// Closes the panel; no data is saved or reloaded here.
		this.EndWindow(true);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPridat(params __Usual[] x)
	{
		// The new-row dialog gets this panel's caption with a suffix as its own caption.
		this.OpenCiselnikDlg(this.Caption + " - nová veta");
		this.oDCCiselnikList.SetFocus();

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnUpravit(params __Usual[] x)
	{
		// Reads the Tmst column of the item selected in the list registered as oListWindow and
		// stores it globally, so the edit dialog and a later reload with -1 can find the same row.
		Global.Functions.G_CISKOEF = (string)UtilityFunctions.Functions.FGetItemText(new __Usual(Global.Functions.oListWindow), ControlSymbols.Tmst);
		// A result of "FALSE" means no dialog opens.
		if (!RuntimeFunctions.__StringEquals(Global.Functions.G_CISKOEF, "FALSE"))
		{
			this.OpenCiselnikDlg(this.Caption + " - úprava");
			this.oDCCiselnikList.SetFocus();
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnVymazat(params __Usual[] x)
	{
		string cStav;
		bool lSuccess;
		int nIndex;
		// Works on the list registered in oListWindow, which PostInit set to this panel's list.
		ListViewItem OVelaItem = (ListViewItem)__Usual.ToObject(RuntimeFunctions.Send(new __Usual(Global.Functions.oListWindow), "GetSelectedItem"));
		if (OVelaItem == null)
		{
			UtilityFunctions.Functions.OZT("Chyba", "Neoznačená položka");
			return __Usual._NIL;
		}
		Global.Functions.G_CISKOEF = (string)OVelaItem.GetText(ControlSymbols.Tmst);
		// ItemIndex is 1-based here; the value one lower is what gets passed on to the reload.
		nIndex = (int)(OVelaItem.ItemIndex - 1);
		TextBox oTextBox = new TextBox(new __Usual(Global.Functions.oShellOkno), "Vymazanie", "Skutocne chceš vymazať ?");
		oTextBox.Type = MB_YESNO + MB_ICONQUESTION;
		// Any answer other than Yes leaves the data unchanged.
		if (oTextBox.Show() != IDYES)
		{
			this.oDCCiselnikList.SetFocus();
			return __Usual._NIL;
		}
		RuntimeFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "Číselník", "Vymazanie");
		// When G_ROK equals "2011" the table name has no suffix; otherwise G_ROK is appended, so
		// "2012" targets SpravPop_cisel2012. The key is quoted through SqlText.
		cStav = "delete from SpravPop_cisel" + (RuntimeFunctions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK) + " where tmst='" + SqlText(Global.Functions.G_CISKOEF) + "'";
		lSuccess = (bool)RuntimeFunctions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStav);
		// On failure the progress window is hidden and the transaction rolled back; the list is
		// not reloaded.
		if (!lSuccess)
		{
			RuntimeFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
			RuntimeFunctions.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
			return __Usual._NIL;
		}
		RuntimeFunctions.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
		RuntimeFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
		// The reload is requested from oMainWindow, not from this panel.
		RuntimeFunctions.Send(new __Usual(Global.Functions.oMainWindow), "NaplnListView", nIndex);
		this.oDCCiselnikList.SetFocus();

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "itemindex" })]
	public virtual __Usual NaplnListView(params __Usual[] x)
	{
		// A NIL argument means "keep the current selection": the selected item's index is used
		// instead.
		__Usual uItemIndex = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		string cStav;
		SQLSelect OSQLselect;
		ListViewItem OVelaItem;

		cStav = "";
		if (RuntimeFunctions.IsNil(uItemIndex))
		{
			OVelaItem = (ListViewItem)__Usual.ToObject(this.oDCCiselnikList.GetSelectedItem());
			uItemIndex = OVelaItem.ItemIndex;
		}

		// For ks "35" the list is unsorted and filled in two passes, so rows whose popis starts
		// with "§7" come after all the others, each group ordered by popis.
		if (RuntimeFunctions.__StringEquals(E_KSYMBOL, "35"))
		{
			this.oDCCiselnikList.EnableSort(ControlSymbols.CbsNoSort);
			cStav = "select * from SpravPop_cisel" + (RuntimeFunctions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK) + " where left(popis,2)<>'§7' and left(popis1,1)<>'7' and ks='" + SqlText(E_KSYMBOL) + "' order by popis ";
			OSQLselect = new SQLSelect(cStav, new __Usual(Global.Functions.oSpojenie1));
			OSQLselect.Execute();
			// On a query error the query is closed, the info window hidden and false returned,
			// leaving the list as it was.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(OSQLselect)))
			{
				OSQLselect.Close();
				Global.Functions.oInfoOkno.Hide();
				return false;
			}
			OVelaItem = new ListViewItem();
			// The list is cleared only after the first query succeeds; the second pass appends
			// without clearing.
			this.oDCCiselnikList.DeleteAll();
			while (!(bool)OSQLselect.EoF)
			{
				OVelaItem.SetText(OSQLselect.FIELDGET(ControlSymbols.Tmst), ControlSymbols.Tmst);
				OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis)), ControlSymbols.Popis);
				// Str with width 8 and 3 decimals, then trimmed: 12.5 becomes "12.500".
				OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Poplatok), 8, 3)), ControlSymbols.Poplatok);
				OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Cspisu))), ControlSymbols.Cspisu);
				OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis1)), ControlSymbols.Popis1);
				this.oDCCiselnikList.AddItem(new __Usual(OVelaItem));
				OSQLselect.Skip();
			}
			OSQLselect.Close();
			cStav = "select * from SpravPop_cisel" + (RuntimeFunctions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK) + " where left(popis,2)='§7' and ks='" + SqlText(E_KSYMBOL) + "' order by popis";
			OSQLselect = new SQLSelect(cStav, new __Usual(Global.Functions.oSpojenie1));
			OSQLselect.Execute();
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(OSQLselect)))
			{
				OSQLselect.Close();
				Global.Functions.oInfoOkno.Hide();
				return false;
			}
			while (!(bool)OSQLselect.EoF)
			{
				OVelaItem.SetText(OSQLselect.FIELDGET(ControlSymbols.Tmst), ControlSymbols.Tmst);
				OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis)), ControlSymbols.Popis);
				OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Poplatok), 8, 3)), ControlSymbols.Poplatok);
				OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Cspisu))), ControlSymbols.Cspisu);
				OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis1)), ControlSymbols.Popis1);
				this.oDCCiselnikList.AddItem(new __Usual(OVelaItem));
				OSQLselect.Skip();
			}
			OSQLselect.Close();
			// -1 asks for the row whose Tmst equals G_CISKOEF, found by MySeek; any other value is
			// used directly as the index to select.
			if (uItemIndex == -1)
			{
				uItemIndex = UtilityFunctions.Functions.MySeek(new __Usual(this.oDCCiselnikList), Global.Functions.G_CISKOEF, ControlSymbols.Tmst);
				this.oDCCiselnikList.SelectItem(uItemIndex);
			}
			else
			{
				this.oDCCiselnikList.SelectItem(uItemIndex);
			}
			this.oDCCiselnikList.SetFocus();
			return __Usual._NIL;
		}
		// All other ks values load in one query, newest Tmst first.
		cStav = "select * from SpravPop_cisel" + (RuntimeFunctions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK) + " where ks='" + SqlText(E_KSYMBOL) + "' order by tmst desc";

		OSQLselect = new SQLSelect(cStav, new __Usual(Global.Functions.oSpojenie1));
		OSQLselect.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(OSQLselect)))
		{
			OSQLselect.Close();
			Global.Functions.oInfoOkno.Hide();
			return false;
		}
		OVelaItem = new ListViewItem();
		this.oDCCiselnikList.DeleteAll();
		while (!(bool)OSQLselect.EoF)
		{
			OVelaItem.SetText(OSQLselect.FIELDGET(ControlSymbols.Tmst), ControlSymbols.Tmst);
			OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis)), ControlSymbols.Popis);
			OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Poplatok), 8, 3)), ControlSymbols.Poplatok);
			OVelaItem.SetText(CoreFunctions.AllTrim(RuntimeFunctions.Str(OSQLselect.FIELDGET(ControlSymbols.Cspisu))), ControlSymbols.Cspisu);
			OVelaItem.SetText(CoreFunctions.AllTrim((string)OSQLselect.FIELDGET(ControlSymbols.Popis1)), ControlSymbols.Popis1);
			this.oDCCiselnikList.AddItem(new __Usual(OVelaItem));
			OSQLselect.Skip();
		}
		OSQLselect.Close();
		if (uItemIndex == -1)
		{
			uItemIndex = UtilityFunctions.Functions.MySeek(new __Usual(this.oDCCiselnikList), Global.Functions.G_CISKOEF, ControlSymbols.Tmst);
			this.oDCCiselnikList.SelectItem(uItemIndex);
		}
		else
		{
			this.oDCCiselnikList.SelectItem(uItemIndex);
		}
		this.oDCCiselnikList.SetFocus();
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pCaption" })]
	public virtual __Usual OpenCiselnikDlg(params __Usual[] x)
	{
		__Usual pCaption = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
		object oOkno;

		// The dialog gets this panel as owner and the caption as its fourth argument.
		oOkno = new CiselnikDlg(new __Usual(this), __Usual._NIL, __Usual._NIL, pCaption);
		RuntimeFunctions.Send(new __Usual(oOkno), "show");
		this.oDCCiselnikList.SetFocus();

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		__Usual uExtra = x != null && x.Length >= 4 ? x[3] : __Usual._NIL;

		Global.Functions.oListWindow = this.oDCCiselnikList;
		// At returns a 1-based position, so for "35[Title]" the caption becomes "[Title]" and
		// E_KSYMBOL "35". The extra argument must contain "[": with none, At returns 0 and the
		// checked subtraction below throws OverflowException.
		this.Caption = RuntimeFunctions.SubStr(uExtra, CoreFunctions.At("[", (string)uExtra));
		this.E_KSYMBOL = RuntimeFunctions.SubStr(uExtra, 1, checked(CoreFunctions.At("[", (string)uExtra) - 1u));
		this.PridajColumn(new __Usual(this.oDCCiselnikList), ControlSymbols.Popis, 30, "Popis");
		this.PridajColumn(new __Usual(this.oDCCiselnikList), ControlSymbols.Poplatok, 10, "Poplatok", true);
		this.PridajColumn(new __Usual(this.oDCCiselnikList), ControlSymbols.Cspisu, 8, "Č.spisu", true);
		// The Tmst column has width 0 and no caption, so it carries the row key without visible
		// space.
		this.PridajColumn(new __Usual(this.oDCCiselnikList), ControlSymbols.Tmst, 0, "");
		this.PridajColumn(new __Usual(this.oDCCiselnikList), ControlSymbols.Popis1, 35, "Popis1");
		this.oDCCiselnikList.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
		this.oDCCiselnikList.BackgroundColor = new __Usual(new Color(235, 234, 203));
		// Passes 1 so the first row is selected after the initial load.
		this.NaplnListView(1);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
	public virtual __Usual PridajColumn(params __Usual[] x)
	{
		int nArgs = x == null ? 0 : x.Length;
		__Usual oxplist = nArgs >= 1 ? x[0] : __Usual._NIL;
		__Usual oxpsymname = nArgs >= 2 ? x[1] : __Usual._NIL;
		__Usual oxpdlzka = nArgs >= 3 ? x[2] : __Usual._NIL;
		__Usual oxpcaption = nArgs >= 4 ? x[3] : __Usual._NIL;
		__Usual oxpright = nArgs >= 5 ? x[4] : __Usual._NIL;

		// The alignment flag is optional and defaults to false, which keeps the default alignment.
		if (RuntimeFunctions.IsNil(oxpright))
		{
			oxpright = false;
		}
		ListViewColumn oColumn = new ListViewColumn();
		oColumn.NameSym = oxpsymname;
		oColumn.Width = oxpdlzka;
		oColumn.Caption = oxpcaption;
		if ((bool)oxpright)
		{
			// Alignment 1 right-justifies numeric columns such as Poplatok and Cspisu.
			oColumn.Alignment = 1; //right just
		}
		RuntimeFunctions.Send(oxplist, "addColumn", new __Usual(oColumn));
		// Returns the panel itself, so calls can be chained.
		return new __Usual(this);
	}

	private static string SqlText(string cText)
	{
		// Doubles each single quote so the value can sit inside a quoted SQL literal: O'Neil
		// becomes O''Neil. Null is returned unchanged.
		return cText == null ? cText : cText.Replace("'", "''");
	}
}
