/*
 * Shows a list of records held in two arrays, one describing the fields and one holding the rows,
 * in a grid control on the window. When the data array is non-empty, the method wraps both arrays
 * in one array server and binds the grid to it. It then adds seven columns in display order and
 * attaches three shared colour rules that tint a row by comparing its suma and zostatok values.
 * Finally it sets the selection colours and row sizing and repaints the grid. When the data array
 * is empty, the grid is left exactly as it was.
 */
using XSharp;

public partial class EvidOknoBr : VO.DataWindow
{

	[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
	public virtual XSharp.__Usual ZadefinujbBrowser1Doklady2013(params XSharp.__Usual[] x)
	{
		var server = default(bTools.bServer.bArrayServer);
		var column = default(bTools.bBrowser.bDataColumn);
		var paidCondition = default(bTools.bBrowser.bColorCondition); var partialCondition = default(bTools.bBrowser.bColorCondition); var unpaidCondition = default(bTools.bBrowser.bColorCondition);
		object[] brushes = new object[2];
		// Only brushes[0] is read below, and it becomes the background of every column.
		brushes[0] = new VO.Brush((XSharp.__Usual) new VO.Color(7));
		brushes[1] = new VO.Brush((XSharp.__Usual) new VO.Color(255, 0, 0));
		// An empty data array skips all setup, so no server is created and the grid keeps any
		// earlier binding and columns; the window is still returned.
		if (XSharp.RT.Functions.Len((XSharp.__Usual) this.auDatabBrowser1Doklady) == 0)
		{
		}
		else
		{
			// oFont is a window field, so each call replaces it, and every column below is given
			// this same instance.
			this.oFont = new VO.Font(((XSharp.__Usual)(XSharp.__Usual) __Usual._NIL), 8, ((XSharp.__Usual)(XSharp.__Usual)"Microsoft Sans Serif"));
			// Every colour rule and column below takes this one server, so they all read from the
			// same current row while the grid paints.
			server = new bTools.bServer.bArrayServer(((XSharp.__Usual)(XSharp.__Usual) this.auStructbBrowserDoklady), ((XSharp.__Usual)(XSharp.__Usual) this.auDatabBrowser1Doklady), 2);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).Use(((XSharp.__Usual)server), ((XSharp.__Usual)(new XSharp.__Array( ))));
			// The three rules are macro strings evaluated against the server row. Each one
			// requires a non-blank druhdokl and suma > 0, so rows with a blank type or a suma of
			// zero or less match none and keep the column background. This rule matches rows where
			// zostatok is 0, e.g. suma 100, zostatok 0.
			paidCondition = new bTools.bBrowser.bColorCondition((XSharp.__Usual)"server:druhdokl<>' '  .and. server:suma>0  .and. server:zostatok=0", (XSharp.__Usual)server, (XSharp.__Usual) new VO.Color(0), (XSharp.__Usual) new VO.Brush((XSharp.__Usual) new VO.Color(2)));
			// The zostatok<>server:suma test keeps this rule apart from the next one. For example,
			// suma 100 with zostatok 40 (or -20) matches only here.
			partialCondition = new bTools.bBrowser.bColorCondition((XSharp.__Usual)"server:druhdokl<>' '  .and. server:suma>0  .and. server:zostatok<>0  .and. server:zostatok<>server:suma", (XSharp.__Usual)server, (XSharp.__Usual) new VO.Color(0), (XSharp.__Usual) new VO.Brush((XSharp.__Usual) new VO.Color(1)));
			// This rule matches when zostatok equals suma, e.g. suma 100, zostatok 100. Together
			// the three rules are mutually exclusive, so the order in which they are added does
			// not change which one applies.
			unpaidCondition = new bTools.bBrowser.bColorCondition((XSharp.__Usual)"server:druhdokl<>' '  .and. server:suma>0  .and. server:zostatok=server:suma", (XSharp.__Usual)server, (XSharp.__Usual) new VO.Color(0), (XSharp.__Usual) new VO.Brush((XSharp.__Usual) new VO.Color(4)));
			// The first column is bound to the _tmst field. It has no caption, zero width and no
			// colour rules, so it holds position 1 without taking screen space.
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) FieldSymbols._tmst, (XSharp.__Usual) FieldSymbols._field);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "";
			column.ValType = "M";
			((bTools.bBrowser.bBrowserColumn) column).Width = 0;
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			// The number passed to OpenColumn after each AddColumn sets the display position. The
			// positions 1 to 7 follow creation order, so changing a number reorders the visible
			// columns.
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 1);
			// The cell value comes from a delegate that is created on first use and cached in
			// ColumnCallbacks.CellRodcis, so later calls reuse it. The source text gives the
			// formula: an empty cell when rodcis1 is 0, otherwise rodcis1 and rodcis2 trimmed and
			// joined by a slash, e.g. 12 and 2013 become "12/2013".
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) new ExpressionBlock(ColumnCallbacks.CellRodcis ?? (ColumnCallbacks.CellRodcis = new ValueMapper<XSharp.__Usual, XSharp.__Usual>(ColumnCallbacks.Instance.GetRodcisLabel)), "{|server|iif(server:rodcis1=0,\"\",AllTrim(Str(server:rodcis1))+\"/\"+AllTrim(Str(server:rodcis2)))}"), (XSharp.__Usual) FieldSymbols._expression);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Č.";
			column.ValType = "M";
			((bTools.bBrowser.bBrowserColumn) column).Width = 30;
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			// The same three rule objects are added to columns 2 to 7, so a matching row gets the
			// same tint across all visible columns.
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 2);
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) FieldSymbols._suma, (XSharp.__Usual) FieldSymbols._field);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Suma";
			// The two amount columns are the only ones typed "N", and each gets its own Euro
			// instance as its FieldSpec; the other columns are typed "M".
			column.ValType = "N";
			((bTools.bBrowser.bBrowserColumn) column).Width = 70;
			column.FieldSpec = new Euro();
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 3);
			// zostatok is the value the colour rules compare with suma, so showing it next to Suma
			// lets the user see why a row has its tint.
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) FieldSymbols._zostatok, (XSharp.__Usual) FieldSymbols._field);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Zostatok";
			column.ValType = "N";
			((bTools.bBrowser.bBrowserColumn) column).Width = 70;
			column.FieldSpec = new Euro();
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 4);
			// The two date columns are bound directly to fields, each 62 wide.
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) FieldSymbols._datum, (XSharp.__Usual) FieldSymbols._field);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Dátum";
			column.ValType = "M";
			((bTools.bBrowser.bBrowserColumn) column).Width = 62;
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 5);
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) FieldSymbols._datdor, (XSharp.__Usual) FieldSymbols._field);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Dát.dor.";
			column.ValType = "M";
			((bTools.bBrowser.bBrowserColumn) column).Width = 62;
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 6);
			// This works like the number column: the delegate is cached in
			// ColumnCallbacks.CellPopis, and the source text shows that the cell just returns
			// server:popis. At a width of 300 it is the widest column.
			column = new bTools.bBrowser.bDataColumn(((XSharp.__Usual)this.oDCbBrowser1Doklady), ((XSharp.__Usual)server), (XSharp.__Usual) new ExpressionBlock(ColumnCallbacks.CellPopis ?? (ColumnCallbacks.CellPopis = new ValueMapper<XSharp.__Usual, XSharp.__Usual>(ColumnCallbacks.Instance.GetPopis)), "{|server|server:popis}"), (XSharp.__Usual) FieldSymbols._expression);
			((bTools.bBrowser.bBrowserColumn) column).Caption = (__Usual) "Popis";
			column.ValType = "M";
			((bTools.bBrowser.bBrowserColumn) column).Width = 300;
			((bTools.bBrowser.bBrowserColumn) column).Background = (VO.Brush) brushes[0];
			((bTools.bBrowser.bBrowserColumn) column).Font = this.oFont;
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) paidCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) partialCondition);
			XSharp.RT.Functions.__InternalSend((XSharp.__Usual) column.ColorCondition, "Add", (XSharp.__Usual) unpaidCondition);
			this.oDCbBrowser1Doklady.AddColumn((object) column);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).OpenColumn(((XSharp.__Usual) column), 7);
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).SelectedBackground = new VO.Brush((XSharp.__Usual) new VO.Color(1));
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).SelectedForeground = new VO.Color(7);
			// A fixed row height of 15 is set first, and row resizing is then enabled so the user
			// can change it.
			this.oDCbBrowser1Doklady.RowHeight = 15;
			((bTools.bBrowser.bBrowser) this.oDCbBrowser1Doklady).EnableRowResize(((XSharp.__Usual)(XSharp.__Usual)true));
			// The caption row is collapsed to zero height, so the captions set above take no
			// vertical space.
			this.oDCbBrowser1Doklady.CaptionHeight = 0;
			// Recalculate runs after all columns and sizes are set, and Refresh then repaints
			// using that layout.
			this.oDCbBrowser1Doklady.Recalculate();
			this.oDCbBrowser1Doklady.Refresh();
		}
		// The window itself is returned in both branches, whether or not any data was bound.
		return (XSharp.__Usual) this;
	}

}
