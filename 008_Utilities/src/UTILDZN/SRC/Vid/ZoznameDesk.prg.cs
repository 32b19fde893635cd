/*
 * Dialog that lists electronic mailbox entries and returns the chosen one.
 * PridajListBoxyZoznamOkno builds three columns, fills rows from an array of rows, then selects
 * the first row and focuses the list. btnVyber returns the row's status and mailbox in E_STATUS
 * and E_eDesk. btnNavrat clears E_eDesk.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class ZoznameDesk : DialogWindow
{
	protected ListView oDCZoznamViev;
	protected PushButton oCCbtnNavrat;
	protected PushButton oCCbtnVyber;
	public string E_eDesk = "";
	/// <summary>
	/// Only btnVyber sets this; btnNavrat leaves it as it was.
	/// </summary>
	public string E_STATUS;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		E_eDesk = "";
		EndDialog(true);
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnVyber(params __Usual[] args)
	{
		ListViewItem oItem;

		// With no selected row, an error message is shown and the dialog stays open.
		oItem = (ListViewItem)__Usual.ToObject(oDCZoznamViev.GetSelectedItem());
		if (oItem == null)
		{
			Utilities.Functions.OZT("Chyba", "Neoznačená položka");
			return __Usual._NIL;
		}

		E_STATUS = AllTrim((string)oItem.GetValue(ControlSymbols._status));
		E_eDesk = AllTrim((string)oItem.GetValue(ControlSymbols._edesk));
		EndDialog(true);
		return __Usual._NIL;
	}

	/// <summary>
	/// Same column helper as in the address dialog, but it returns NIL rather than the dialog.
	/// </summary>
	[ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "Right" })]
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

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "auData" })]
	public virtual __Usual PridajListBoxyZoznamOkno(params __Usual[] args)
	{
		//Zaplni hodnotami ListView
		int argCount = args == null ? 0 : args.Length;
		__Usual auData = argCount < 1 ? __Usual._NIL : args[0];
		int a;
		ListViewItem oItem;

		oItem = new ListViewItem();

		PridajColumn(new __Usual(oDCZoznamViev), ControlSymbols.Title, 50, "Názov");
		PridajColumn(new __Usual(oDCZoznamViev), ControlSymbols._edesk, 20, "Elektronická schránka");
		PridajColumn(new __Usual(oDCZoznamViev), ControlSymbols._status, 7, "Status");
		oDCZoznamViev.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
		oDCZoznamViev.BackgroundColor = new __Usual(new Color(235, 234, 203));

		// auData holds rows read by index 0 to 2 as name, mailbox and status. If it is empty, no
		// rows are added, but SelectItem(1) is still called.
		for (a = 1; a <= Len(auData); a++)
		{
			__Usual row = ((IIndexer)auData)[a - 1];
			// The name and mailbox are trimmed and passed to leftJustify with 85 and 30; the
			// status is only trimmed.
			oItem.SetValue(Utilities.Functions.leftJustify(AllTrim((string)((IIndexer)row)[0]), 85), ControlSymbols.Title);

			oItem.SetValue(Utilities.Functions.leftJustify(AllTrim((string)((IIndexer)row)[1]), 30), ControlSymbols._edesk);

			oItem.SetValue(AllTrim((string)((IIndexer)row)[2]), ControlSymbols._status);

			oDCZoznamViev.AddItem(oItem);
		}
		// Selecting the first row lets btnVyber work without a click.
		oDCZoznamViev.SelectItem(1);
		oDCZoznamViev.SetFocus();
		return true;
	}
}
