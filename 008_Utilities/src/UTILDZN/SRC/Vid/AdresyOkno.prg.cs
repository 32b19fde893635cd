/*
 * Dialog that lists address records and returns the chosen one's IČO in P_RET. PridajColumnAdresy
 * builds four columns through PridajColumn, and PridajListBoxy then fills one row per record of a
 * selection cursor. btnVyber stores the trimmed IČO of the selected row and closes, while
 * btnNavrat closes with P_RET empty. The column symbols must match the ones PridajListBoxy sets
 * values for, or those cells stay blank.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class AdresyOkno : DialogWindow
{
	protected ListView oDCListAdresy;
	protected PushButton oCCbtnVyber;
	protected PushButton oCCbtnNavrat;
	/// <summary>
	/// An empty string means no address was chosen. Both buttons set it before closing the dialog.
	/// </summary>
	public string P_RET = "";

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		P_RET = "";
		EndDialog(true);
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnVyber(params __Usual[] args)
	{
		ListViewItem oItem;

		// With no selected row, an error message is shown and NIL is returned while the dialog
		// stays open.
		oItem = (ListViewItem)__Usual.ToObject(oDCListAdresy.GetSelectedItem());
		if (oItem == null)
		{
			Utilities.Functions.OZT("Chyba", "Neoznačená položka");
			return __Usual._NIL;
		}
		P_RET = AllTrim((string)oItem.GetValue(ControlSymbols._ico));
		EndDialog(true);
		return true;
	}

	/// <summary>
	/// plist gets addColumn through late-bound Send, so any object with that method can take the
	/// column. A true right sets Alignment 1, and NIL counts as false. Returns the dialog itself.
	/// </summary>
	[ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
	public virtual __Usual PridajColumn(params __Usual[] args)
	{
		//Pomocna metoda pridena listviewboxu
		int argCount = args == null ? 0 : args.Length;
		__Usual plist = argCount < 1 ? __Usual._NIL : args[0];
		__Usual symName = argCount < 2 ? __Usual._NIL : args[1];
		__Usual dlzka = argCount < 3 ? __Usual._NIL : args[2];
		__Usual caption = argCount < 4 ? __Usual._NIL : args[3];
		__Usual right = argCount < 5 ? __Usual._NIL : args[4];
		ListViewColumn oColumn;
		if (right.IsNil)
		{
			right = false;
		}

		oColumn = new ListViewColumn();
		oColumn.NameSym = symName;
		oColumn.Width = dlzka;
		oColumn.Caption = caption;
		if ((bool)right)
		{
			oColumn.Alignment = 1;
		}
		Send(plist, "addColumn", new __Usual(oColumn));

		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual PridajColumnAdresy(params __Usual[] args)
	{
		PridajColumn(new __Usual(oDCListAdresy), ControlSymbols._ico, 9, "IČO");
		PridajColumn(new __Usual(oDCListAdresy), ControlSymbols.Title, 25, "Názov");
		PridajColumn(new __Usual(oDCListAdresy), ControlSymbols._ulica, 25, "Ulica");
		PridajColumn(new __Usual(oDCListAdresy), ControlSymbols._pscmes, 25, "PSČ Mesto");
		// The same color is used for the text background and the list background, so rows blend
		// with the empty area.
		oDCListAdresy.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
		oDCListAdresy.BackgroundColor = new __Usual(new Color(235, 234, 203));

		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "oSel" })]
	public virtual __Usual PridajListBoxy(params __Usual[] args)
	{
		//Zaplni hodnotami ListView - Zoznam vyberov
		int argCount = args == null ? 0 : args.Length;
		__Usual oSel = argCount < 1 ? __Usual._NIL : args[0];
		ListViewItem oItem;
		oItem = new ListViewItem();

		// Reading starts at the cursor's current position, so the caller positions it first. Each
		// pass ends with skip, which leaves the cursor at EoF afterward.
		while (!(bool)IVarGet(__Usual.ToObject(oSel), "EoF"))
		{
			oItem.SetValue(AllTrim((string)Send(oSel, "FIELDGET", ControlSymbols._ico)), ControlSymbols._ico);
			// The CompanyName1 field goes into the column keyed by Title.
			oItem.SetValue(AllTrim((string)Send(oSel, "FIELDGET", ControlSymbols.CompanyName1)), ControlSymbols.Title);
			// When G_UCT_GDPR equals "ANO", the street cell is filled from field Ua instead of
			// _ulica. The column symbol stays _ulica in both cases.
			if (__StringEquals(Global.Functions.G_UCT_GDPR, "ANO"))
			{
				oItem.SetValue(AllTrim((string)Send(oSel, "FIELDGET", ControlSymbols.Ua)), ControlSymbols._ulica);
			}
			else
			{
				oItem.SetValue(AllTrim((string)Send(oSel, "FIELDGET", ControlSymbols._ulica)), ControlSymbols._ulica);
			}
			oItem.SetValue(AllTrim((string)Send(oSel, "FIELDGET", ControlSymbols._pscmes)), ControlSymbols._pscmes);

			oDCListAdresy.AddItem(oItem);
			Send(oSel, "skip");
		}
		return true;
	}
}
