/*
 * Sets up two browse views on this data window. ZadefinujbBrowserSplView binds the split view grid
 * to an array server over auStructSplView and auDataSplView, adds three columns with optional
 * color rules, and can move the selection to the row whose first value matches an argument.
 * NaplnDokladyView queries the doklady table, filtered by the window's two id controls and global
 * year and KS conditions. It copies each row into auDatabBrowserDokladyView, then calls
 * ZadefinujbBrowserDokladyView unless its third argument is true.
 */
using VO;
using XSharp;
using XSharp.Internal;
using bTools.bBrowser;
using bTools.bServer;

public partial class W_Verej : VO.DataWindow
{
    [ClipperCallingConvention(new string[] { "pPocc" })]
    public virtual __Usual ZadefinujbBrowserSplView(params __Usual[] args)
    {
        // A missing first argument leaves pPocc as NIL, which skips the row positioning loop at
        // the end.
        __Usual pPocc = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        bArrayServer lo_server;
        bDataColumn lo_column;
        bColorCondition lo_colorCondition, lo_colorCondition1, lo_colorCondition2;
        VO.Brush oBrush1, oBrush2;
        int nPoloha;

        // SplitView
        oBrush1 = new VO.Brush(new VO.Color(7));
        oBrush2 = new VO.Brush(new VO.Color(255, 0, 0));
        this.oFont = new VO.Font(__Usual._NIL, 8, "Microsoft Sans Serif");

        lo_server = new bArrayServer(auStructSplView, auDataSplView, 2);

        // The grid gets an empty column list here, so only the columns added below are shown.
        this.oDCsplview.Use(lo_server, new __Array(new __Usual[0]));

        // These three rules test dan and danzvysok and cannot overlap when dan is above zero: no
        // remainder, a partial remainder, or a remainder equal to dan. For example, dan=100 with
        // danzvysok=40 matches only the second rule. Rows with dan of zero or less match none of
        // them.
        lo_colorCondition = new bColorCondition("server:dan>0  .and. server:danzvysok=0", lo_server, new VO.Color(0), new VO.Brush(new VO.Color(2)));
        lo_colorCondition1 = new bColorCondition("server:dan>0  .and. server:danzvysok<>0  .and. server:danzvysok<>server:dan", lo_server, new VO.Color(0), new VO.Brush(new VO.Color(1)));
        lo_colorCondition2 = new bColorCondition("server:dan>0  .and. server:danzvysok=server:dan", lo_server, new VO.Color(0), new VO.Brush(new VO.Color(4)));

        lo_column = new bDataColumn(this.oDCsplview, lo_server, FormFieldSymbols._dan, FormFieldSymbols._field);
        lo_column.Caption = "Splátka";
        lo_column.ValType = "N";
        lo_column.Width = 65;
        lo_column.FieldSpec = new Euro();
        lo_column.Background = oBrush1;
        lo_column.Font = this.oFont;

        // Color :
        if (Global.Functions.GFarby)
        {
            // The same three rule objects are added to every column, so a row gets the same colors
            // across the grid, but only when GFarby is set.
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition1);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition2);
        }

        this.oDCsplview.AddColumn(lo_column);
        this.oDCsplview.OpenColumn(lo_column, 2);

        lo_column = new bDataColumn(this.oDCsplview, lo_server, FormFieldSymbols._danzvysok, FormFieldSymbols._field);
        lo_column.Caption = "Zvyšok";
        lo_column.ValType = "N";
        lo_column.Width = 65;
        lo_column.FieldSpec = new Euro();
        lo_column.Background = oBrush1;
        lo_column.Font = this.oFont;

        // Color :
        if (Global.Functions.GFarby)
        {
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition1);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition2);
        }

        this.oDCsplview.AddColumn(lo_column);
        this.oDCsplview.OpenColumn(lo_column, 3);

        // This column reads danpopis through a compiled code block, marked as an expression
        // column, instead of binding a field symbol.
        lo_column = new bDataColumn(this.oDCsplview, lo_server, XSharp.RT.Functions.MCompile("{|server|server:danpopis}"), FormFieldSymbols._expression);
        lo_column.Caption = "Popis";
        lo_column.ValType = "M";
        lo_column.Width = 60;
        lo_column.Background = oBrush1;
        lo_column.Font = this.oFont;

        // Color :
        if (Global.Functions.GFarby)
        {
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition1);
            XSharp.RT.Functions.Send(lo_column.ColorCondition, "Add", lo_colorCondition2);
        }

        this.oDCsplview.AddColumn(lo_column);
        this.oDCsplview.OpenColumn(lo_column, 4);

        this.oDCsplview.SelectedBackground = new VO.Brush(new VO.Color(1));
        this.oDCsplview.SelectedForeground = new VO.Color(7);

        this.oDCsplview.RowHeight = 15;
        this.oDCsplview.EnableRowResize(true);
        this.oDCsplview.EnableSelector(true);

        this.oDCsplview.CaptionHeight = 18;

        // Runs after all columns and layout settings are in place, so the grid is drawn with them.
        this.oDCsplview.Recalculate();
        this.oDCsplview.Refresh();

        if (__Usual.__InexactNotEquals(pPocc, __Usual._NIL))
        {
            this.oDCsplview.GoTop();
            while (true)
            {
                // A value of 0 stops the search. Otherwise the row number is converted to a
                // zero-based index into Global.Functions.auData, so selected row 3 is compared
                // with auData[2,0].
                nPoloha = (int)this.oDCsplview.SelectionFirstRow();
                if (nPoloha == 0 || __Usual.__InexactEquals(pPocc, Global.Functions.auData[nPoloha - 1, 0]))
                {
                    break;
                }
                this.oDCsplview.Skip();
                // When Skip leaves the selection on the same row, the last row has been reached,
                // so the loop ends instead of repeating forever.
                if ((int)this.oDCsplview.SelectionFirstRow() == nPoloha)
                {
                    break;
                }
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "pRodcis", "pRodcis1", "pBlokujDefinujBrowser" })]
    public virtual __Usual NaplnDokladyView(params __Usual[] args)
    {
        // Only the third argument is read; the row filter comes from the oDCRODCIS and oDCrodcis1
        // controls.
        __Usual pBlokujDefinujBrowser = (args != null && args.Length >= 3) ? args[2] : __Usual._NIL;
        __Float zostdokladu;
        __Float zost_uhraf;

        string cprik = "";

        // The array is reset on each call, so a new query replaces earlier rows instead of
        // appending to them.
        auDatabBrowserDokladyView = new __Array(new __Usual[0]);

        cprik = "select tmst,sumadokl,datum,datdor,datprav1,druhpredpisu,rodcis1,rodcis2,popis,obalka as ciskon ";
        // The two extra columns are selected only for this version, and the same test later
        // decides whether they are read.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
        {
            cprik = cprik + ", sumazost,sumauhr";
        }
        // The numeric control values are turned into trimmed text with Str and AllTrim, so a value
        // of 123 yields "rodcis=123".
        cprik = cprik + " from doklady where " + Global.Functions.G_RokPodmienka + " and rodcis=" +
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCRODCIS.Value)) + " and  rodcis2=" +
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCrodcis1.Value));
        cprik = cprik + " and " + Global.Functions.G_KSPodmienka;
        cprik = cprik + " order by rodcis1";

        VO.SQLSelect oDB1;
        oDB1 = new VO.SQLSelect(cprik, Global.Functions.oSpojenie1);

        oDB1.Execute();

        // On a query error, a message built from the id and the first G_INDKS entry is shown with
        // the query text. The method then returns with the array empty and the browser not
        // redefined.
        if ((bool)!UTILDZN.Functions.ShowSelError_xide(false, false, oDB1))
        {
            UTILDZN.Functions.OZT((__Usual)(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(this.oDCRODCIS.Value)) + "/") + Global.Functions.G_INDKS[0] + "-Chyba pri hľadaní v dokladoch",
                cprik);
            return __Usual._NIL;
        }

        // When BoF and EoF are both true the result has no rows, and the array stays empty.
        if ((bool)oDB1.BoF && (bool)oDB1.EoF)
        {
            oDB1.Close();
        }
        else
        {
            while (!(bool)oDB1.EoF)
            {
                // Outside the Staré Mesto version, both balance values are set to zero.
                zost_uhraf = (__Float)(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto") ? oDB1.FIELDGET(FormFieldSymbols._sumazost) : (__Usual)0);
                zostdokladu = (__Float)(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto") ? oDB1.FIELDGET(FormFieldSymbols._sumauhr) : (__Usual)0);

                // Each row holds twelve values whose order differs from the select list. The
                // browser reads them by position, so this order must be kept.
                XSharp.RT.Functions.AAdd(auDatabBrowserDokladyView,
                    new __Array(new __Usual[] {
                        oDB1.FIELDGET(FormFieldSymbols._tmst), oDB1.FIELDGET(FormFieldSymbols._rodcis1), oDB1.FIELDGET(FormFieldSymbols._rodcis2), oDB1.FIELDGET(FormFieldSymbols._datum), oDB1.FIELDGET(FormFieldSymbols._datdor), oDB1.FIELDGET(FormFieldSymbols._datprav1),
                        oDB1.FIELDGET(FormFieldSymbols._sumadokl), zostdokladu, zost_uhraf,
                        oDB1.FIELDGET(FormFieldSymbols._druhpredpisu), oDB1.FIELDGET(FormFieldSymbols._ciskon),
                        oDB1.FIELDGET(FormFieldSymbols._popis) }));

                oDB1.Skip();
            }
            oDB1.Close();
        }

        // A NIL or false third argument rebuilds the browser; true lets the caller refill the data
        // without redefining it.
        if (pBlokujDefinujBrowser.IsNil || !(bool)pBlokujDefinujBrowser)
        {
            this.ZadefinujbBrowserDokladyView();
        }

        return __Usual._NIL;
    }
}
