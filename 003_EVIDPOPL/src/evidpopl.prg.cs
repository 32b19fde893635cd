/*
 * Builds and drives a browser of documents inside a data window, and routes several buttons to
 * other windows or to the owner. ZadefinujbBrowserDoklady2012 puts an in-memory array server
 * behind the grid and defines four display columns. Double-clicking a cell can store a value in
 * P_TMST_DOKLAD. CellEdit later passes P_TMST_DOKLAD, with the edited date, to
 * EvidOkno_DokladyCellEdit. CellEdit returns false to reject an edit or stop further handling, and
 * true to let it proceed.
 */
using XSharp;
using XSharp.Internal;
using VO;
using bTools.bServer;
using bTools.bBrowser;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;
#pragma warning disable 1591

public partial class EvidOknoBr : VO.DataWindow {

	/// <summary>
	/// Zadefinuje sa objekt pre browsovanie Datovych dokladov 
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ZadefinujbBrowserDoklady2012(params __Usual[] args) {
		// The first brush is the normal cell background for every column. The second brush is not
		// used in this method.
		Brush[] brb = { new Brush(new Color(7)), new Brush(new Color(255, 0, 0)) };
		// With no data rows the grid is left untouched, and no server or columns are created.
		if (Len(auDatabBrowserDoklady) == 0) {
			return this;
		}
		oFont = new Font(__Usual._NIL, 8, "Microsoft Sans Serif");
		bArrayServer oDatasvrbBrowserDoklady = new bArrayServer(auStructbBrowserDoklady, auDatabBrowserDoklady, 2);
		oDCbBrowserDoklady.Use(oDatasvrbBrowserDoklady, new __Array());
		// Farbenie bunky pre statistický riadok brow 
		bColorCondition oColorCondition = new bColorCondition(
			"server:popis='Celková suma dokladov'  .or. server:recno=1",
			oDatasvrbBrowserDoklady, new Color(0), new Brush(new Color(1)));

		// Each expression block gets a lambda and the same logic as codeblock source text. A zero
		// suma shows as an empty cell instead of 0.
		bDataColumn oColumn = new bDataColumn(oDCbBrowserDoklady, oDatasvrbBrowserDoklady,
			new ExpressionBlock(server => {
				object row = __Usual.ToObject(server);
				if (IVarGet(row, "suma") == 0) {
					return "";
				}
				return IVarGet(row, "suma");
			}, "{|server|iif(server:suma=0,\"\",server:suma)}"),
			FieldSymbols._expression);
		oColumn.Caption = "suma";
		oColumn.ValType = "N";
		oColumn.Width = 70;
		oColumn.FieldSpec = new Euro();
		oColumn.Background = brb[0];
		oColumn.Font = oFont;
		// Only the suma column gets the color condition. It highlights the summary row whose popis
		// is 'Celková suma dokladov', and the first record.
		Send(oColumn.ColorCondition, "Add", oColorCondition);
		oDCbBrowserDoklady.AddColumn(oColumn);
		oDCbBrowserDoklady.OpenColumn(oColumn, 1);

		oColumn = new bDataColumn(oDCbBrowserDoklady, oDatasvrbBrowserDoklady, FieldSymbols._datum, FieldSymbols._field);
		oColumn.Caption = "Dátum";
		oColumn.ValType = "M";
		oColumn.Width = 62;
		oColumn.Background = brb[0];
		oColumn.Font = oFont;
		oDCbBrowserDoklady.AddColumn(oColumn);
		oDCbBrowserDoklady.OpenColumn(oColumn, 2);

		// Shows the two number parts joined by a slash, for example rodcis1 12 and rodcis2 3 give
		// "12/3". It is blank whenever rodcis1 is 0, whatever rodcis2 holds.
		oColumn = new bDataColumn(oDCbBrowserDoklady, oDatasvrbBrowserDoklady,
			new ExpressionBlock(server => {
				object row = __Usual.ToObject(server);
				if (IVarGet(row, "rodcis1") == 0) {
					return "";
				}
				return AllTrim(Str(IVarGet(row, "rodcis1"))) + "/" + AllTrim(Str(IVarGet(row, "rodcis2")));
			}, "{|server|iif(server:rodcis1=0,\"\",AllTrim(Str(server:rodcis1))+\"/\"+AllTrim(Str(server:rodcis2)))}"),
			FieldSymbols._expression);
		oColumn.Caption = "Č.";
		oColumn.ValType = "M";
		oColumn.Width = 30;
		oColumn.Background = brb[0];
		oColumn.Font = oFont;
		oDCbBrowserDoklady.AddColumn(oColumn);
		oDCbBrowserDoklady.OpenColumn(oColumn, 3);

		oColumn = new bDataColumn(oDCbBrowserDoklady, oDatasvrbBrowserDoklady,
			new ExpressionBlock(server => IVarGet(__Usual.ToObject(server), "popis"), "{|server|server:popis}"),
			FieldSymbols._expression);
		oColumn.Caption = "Popis";
		oColumn.ValType = "M";
		oColumn.Width = 300;
		oColumn.Background = brb[0];
		oColumn.Font = oFont;
		oDCbBrowserDoklady.AddColumn(oColumn);
		oDCbBrowserDoklady.OpenColumn(oColumn, 4);

		// Selected rows use the reverse of the summary highlight, with color 1 as background and
		// color 7 as text.
		oDCbBrowserDoklady.SelectedBackground = new Brush(new Color(1));
		oDCbBrowserDoklady.SelectedForeground = new Color(7);
		oDCbBrowserDoklady.RowHeight = 15;
		oDCbBrowserDoklady.EnableRowResize(true);
		oDCbBrowserDoklady.EnableSelector(false);
		oDCbBrowserDoklady.CaptionHeight = 0;
		// Recalculate and Refresh run once, after all four columns have been added and opened.
		oDCbBrowserDoklady.Recalculate();
		oDCbBrowserDoklady.Refresh();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual AUNT(params __Usual[] args) {
		// AUNT, AUPT and BYTT differ only in the code they pass to OtvorButtonOknoDzN.
		OtvorButtonOknoDzN("AUN");
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual AUPT(params __Usual[] args) {
		OtvorButtonOknoDzN("AUP");
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btneDesk(params __Usual[] args) {
		Send(Owner, "WriteIdentitySPrepisom");
		return this;
	}

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ButtonClick(params __Usual[] args) {
		// Intercepts ButtonClick for Controls in the Window Editor.
		__Usual oControlEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// Calls the base handler with just the first argument. If no argument is given, it passes
		// NIL.
		base.ButtonClick(oControlEvent);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual BYTT(params __Usual[] args) {
		OtvorButtonOknoDzN("BYT");
		return this;
	}

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public virtual __Usual CellDoubleClick(params __Usual[] args) {
		// P_TMST_DOKLAD is set only if the column exists and has an empty caption. Otherwise the
		// double-click changes nothing.
		if (!Empty(oDCbBrowserDoklady.GetColumn(1))) {
			bDataColumn aDataCol = (bDataColumn)oDCbBrowserDoklady.GetColumn(1);
			if (Empty(aDataCol.Caption)) {
				P_TMST_DOKLAD = (string)aDataCol.Value;
			}
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { "oCellEditEvent" })]
	public virtual __Usual CellEdit(params __Usual[] args) {
		// EditMode = 2           //  klik bol na NavigateArea buď E-Evid alebo O-Odkaz
		// EditMode = 3           //  naeditovanie dátumu na N-Navigate
		// EditMode = 1           //  editácia Normal s textbox-om
		// EditMode = 7           //  stlačenia klavesy ENTER nad bunkou
		__Usual uEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		object oEvent = __Usual.ToObject(uEvent);
		string cDatum = "";
		// In mode 1, columns 1–5 and 7 are refused with false. Any other column falls through to
		// the focus reset and returns true.
		if (IVarGet(oEvent, "EditMode") == 1) {
			__Usual nColumn = IVarGet(__Usual.ToObject(IVarGet(oEvent, "EditCell")), "Column");
			if (nColumn == 1
				|| nColumn == 2
				|| nColumn == 3
				|| nColumn == 4
				|| nColumn == 5
				|| nColumn == 7) {
				return false;
			}
		} else if (IVarGet(oEvent, "EditMode") == 3) {
			// Read-only mode blocks date edits except when G_VERSION is "Velrifen". It returns
			// true at once, so focus is not reset.
			if (G_IbaCitanie && G_VERSION != "Velrifen") {
				OZT("Iba čítanie", "Zmena dátumu je blokovaná");
				return true;
			}
			cDatum = AllTrim((string)IVarGet(__Usual.ToObject(IVarGet(oEvent, "EditControl")), "TextValue"));
			// The text ".  ." is what an empty date mask looks like. It is treated as no date at
			// all.
			if (cDatum == ".  .") {
				cDatum = "";
			}
			if (!OknaPriStarte.Functions.EvidOkno_DokladyCellEdit(cDatum, IVarGet(__Usual.ToObject(IVarGet(oEvent, "EditCell")), "Column"), P_TMST_DOKLAD)) {
				// operácia urobená
				return false;
			}
			// This checks the raw TextValue again, not cDatum. An empty input stops here even if
			// the helper accepted it.
			if (Empty(IVarGet(__Usual.ToObject(IVarGet(oEvent, "EditControl")), "TextValue"))) {
				// vstup bez hodnoty
				return false;
			}
		} else if (IVarGet(oEvent, "EditMode") == 7) {
			// keyboard 
			Send(IVarGet(__Usual.ToObject(IVarGet(oEvent, "Control")), "Server"), "Commit");
			// After committing the keyboard edit, the browser is set up again for the current
			// G_RODCIS, passed as trimmed text.
			NastavPravbBrowserPreDoklady2013(AllTrim(Str(G_RODCIS)));
		}

		Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);

		return true;
	}

	[ClipperCallingConvention(new string[] { "pCiskon" })]
	public virtual __Usual NaplnCiskon(params __Usual[] args) {
		// The pCiskon argument is ignored and true is always returned.
		return true;
	}

	[ClipperCallingConvention(new string[] { "pDP2006", "pDP" })]
	public virtual __Usual NastavCHKDP2006(params __Usual[] args) {
		// Táto metóda nastavy checkboxy pre výber daní PO alebo FO.
		__Usual pDP2006 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual pDP = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		// A missing argument leaves the checkbox value as NIL.
		oDCFilter_chkDP2006.Value = pDP2006;
		oDCFilter_chkDP.Value = pDP;
		return __Usual._NIL;
	}
}
