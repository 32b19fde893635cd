using System;
using XSharp;

//- <W_Verej>
public partial class W_Verej : VO.DataWindow {

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pClear" })]
    public virtual XSharp.__Usual ZadefinujbBrowserDokladyView(params XSharp.__Usual[] args) {
        bTools.bServer.bArrayServer server;
        bTools.bBrowser.bColorCondition zaplatene, ciastocne, nezaplatene;

        VO.Brush[] brushes = new VO.Brush[2];
        brushes[0] = new VO.Brush(new XSharp.__Usual[] { new XSharp.__Usual(new VO.Color(new XSharp.__Usual[] { 7 })) });
        brushes[1] = new VO.Brush(new XSharp.__Usual[] { new XSharp.__Usual(new VO.Color(new XSharp.__Usual[] { 255, 0, 0 })) });

        this.oFont = new VO.Font(new XSharp.__Usual[] { XSharp.__Usual._NIL, 8, "Microsoft Sans Serif" });

        // The server wraps the existing structure and data arrays, and the browser is bound to it
        // before any columns or color conditions refer to the same server instance.
        server = new bTools.bServer.bArrayServer(new XSharp.__Usual[] { auStructbBrowserDokladyView, auDatabBrowserDokladyView, 2 });
        oDCbBrowserDoklady.Use(new XSharp.__Usual[] { new XSharp.__Usual(server), new XSharp.__Array(new XSharp.__Usual[0]) });

        // The three rules are mutually exclusive because each needs suma>0. Suma 100 with sumazost
        // 0 counts as paid, sumazost 40 as partial, and sumazost 100 as unpaid. A row with suma 0
        // or less matches none of them.
        zaplatene = VytvorFarebnuPodmienku("server:suma>0  .and. server:sumazost=0", server, 2);
        ciastocne = VytvorFarebnuPodmienku("server:suma>0  .and. server:sumazost<>0  .and. server:sumazost<>server:suma", server, 1);
        nezaplatene = VytvorFarebnuPodmienku("server:suma>0  .and. server:sumazost=server:suma", server, 4);
        bTools.bBrowser.bColorCondition[] podmienky = new bTools.bBrowser.bColorCondition[] { zaplatene, ciastocne, nezaplatene };

        // Existing columns are removed first, so calling this again does not duplicate columns.
        oDCbBrowserDoklady.Clear(true);
        oDCbBrowserDoklady.RemoveColumnAll(System.Array.Empty<XSharp.__Usual>());

        // The timestamp column gets zero width and no color rules, unlike every other column,
        // which all share the same rule array.
        PridajStlpecDoklady(server, FormFieldSymbols._tmst, "", "M", 0u, null, brushes[0], null, 1);
        PridajStlpecDoklady(server, FormFieldSymbols._rodcis1, "VS1", "M", 30u, null, brushes[0], podmienky, 2);
        PridajStlpecDoklady(server, FormFieldSymbols._rodcis2, "Č.popl.", "M", 40u, null, brushes[0], podmienky, 3);
        PridajStlpecDoklady(server, FormFieldSymbols._datum, "Dátum", "M", 70u, null, brushes[0], podmienky, 4);
        // Date columns take a DATUM field spec and amount columns a Euro spec, so these values are
        // formatted. Columns given null keep the browser's default spec.
        PridajStlpecDoklady(server, FormFieldSymbols._datdor, "Dátum dor.", "M", 70u, new DATUM(), brushes[0], podmienky, 5);
        PridajStlpecDoklady(server, FormFieldSymbols._datprav1, "Dátum splat.", "M", 70u, new DATUM(), brushes[0], podmienky, 6);
        PridajStlpecDoklady(server, FormFieldSymbols._suma, "Suma", "N", 65u, new Euro(), brushes[0], podmienky, 7);

        // The paid and remaining-amount columns appear only when the global version string equals
        // this exact value. Otherwise they are skipped and the later columns keep their fixed
        // positions.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
            PridajStlpecDoklady(server, FormFieldSymbols._sumauhr, "Uhradené", "N", 65u, new Euro(), brushes[0], podmienky, 8);
            PridajStlpecDoklady(server, FormFieldSymbols._sumazost, "Zostatok", "N", 65u, new Euro(), brushes[0], podmienky, 9);
        }

        PridajStlpecDoklady(server, FormFieldSymbols._druh, "Druh", "M", 30u, null, brushes[0], podmienky, 10);
        PridajStlpecDoklady(server, FormFieldSymbols._ciskon, "Č.konania", "M", 140u, null, brushes[0], podmienky, 11);
        PridajStlpecDoklady(server, FormFieldSymbols._popis, "Popis", "M", 200u, null, brushes[0], podmienky, 12);

        // Selected rows get their own background and foreground colors, separate from the
        // per-column brush and the color rules.
        oDCbBrowserDoklady.SelectedBackground = new VO.Brush(new XSharp.__Usual[] { new XSharp.__Usual(new VO.Color(new XSharp.__Usual[] { 1 })) });
        oDCbBrowserDoklady.SelectedForeground = new VO.Color(new XSharp.__Usual[] { 7 });
        oDCbBrowserDoklady.RowHeight = 15;
        oDCbBrowserDoklady.EnableRowResize(new XSharp.__Usual[] { true });
        oDCbBrowserDoklady.EnableSelector(new XSharp.__Usual[] { true });
        oDCbBrowserDoklady.CaptionHeight = 18;
        // Recalculate and Refresh run last, after all columns and sizes are set, so the display
        // reflects the new layout.
        oDCbBrowserDoklady.Recalculate(System.Array.Empty<XSharp.__Usual>());
        oDCbBrowserDoklady.Refresh(System.Array.Empty<XSharp.__Usual>());
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Builds one rule from a condition string that the browser evaluates against the given server.
    /// The text color is fixed, and only the background color index varies.
    /// </summary>
    private bTools.bBrowser.bColorCondition VytvorFarebnuPodmienku(string condition, bTools.bServer.bArrayServer server, int backgroundColor) {
        return new bTools.bBrowser.bColorCondition(new XSharp.__Usual[] {
            condition,
            new XSharp.__Usual(server),
            new XSharp.__Usual(new VO.Color(new XSharp.__Usual[] { 0 })),
            new XSharp.__Usual(new VO.Brush(new XSharp.__Usual[] { new XSharp.__Usual(new VO.Color(new XSharp.__Usual[] { backgroundColor })) }))
        });
    }

    /// <summary>
    /// Creates a data column bound to the browser and server for one field, then applies the
    /// caption, value type, width, font and background.
    /// </summary>
    private void PridajStlpecDoklady(bTools.bServer.bArrayServer server, XSharp.__Usual field, string caption, string valType, uint width, VO.FieldSpec fieldSpec, VO.Brush background, bTools.bBrowser.bColorCondition[] colorConditions, int position) {
        bTools.bBrowser.bDataColumn column = new bTools.bBrowser.bDataColumn(new XSharp.__Usual[] {
            new XSharp.__Usual(oDCbBrowserDoklady),
            new XSharp.__Usual(server),
            field,
            FormFieldSymbols._field
        });
        ((bTools.bBrowser.bBrowserColumn)column).Caption = caption;
        column.ValType = valType;
        ((bTools.bBrowser.bBrowserColumn)column).Width = width;
        // The column's field spec is set only when one is passed, so null leaves it unchanged.
        if (fieldSpec != null) {
            column.FieldSpec = fieldSpec;
        }
        ((bTools.bBrowser.bBrowserColumn)column).Background = background;
        ((bTools.bBrowser.bBrowserColumn)column).Font = oFont;
        // Color rules are attached only when the global GFarby flag is on. With the flag off, or a
        // null rule array, rows keep the plain background brush.
        if (colorConditions != null && Global.Functions.GFarby) {
            foreach (bTools.bBrowser.bColorCondition condition in colorConditions) {
                // The column's ColorCondition collection is reached through a late-bound Add call,
                // once per rule, in array order.
                XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(column.ColorCondition), "Add", new XSharp.__Usual[] { new XSharp.__Usual(condition) });
            }
        }
        // The column is first added to the browser, then opened at the requested position.
        oDCbBrowserDoklady.AddColumn((object)column);
        oDCbBrowserDoklady.OpenColumn(new XSharp.__Usual[] { new XSharp.__Usual(column), position });
    }
}
