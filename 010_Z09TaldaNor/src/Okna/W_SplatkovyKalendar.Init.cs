// The window layout of W_SplatkovyKalendar that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class W_SplatkovyKalendar : DataWindow
{
    /// <summary>
    /// Reads its arguments by position: args[0] (NIL when none are passed) goes to the DataWindow
    /// base together with the fixed name "W_SplatkovyKalendar", args[2] is the data server, and the
    /// whole array is handed on to PostInit; args[1] is not read here.
    /// </summary>
    public W_SplatkovyKalendar(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_SplatkovyKalendar")
    {
        // A server can only come as the third argument; with fewer than three arguments this stays
        // NIL, and the window is then left without one further down.
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        Caption = "[Splátkový kalendár]";
        // The starting points follow a grid of four 235-pixel columns 245 apart (x = 10, 255, 500,
        // 745) and rows 26 apart, filled left to right in creation order; for example, datspl3,
        // the fifth control, starts row 1 at (10, 36).
        oDCpopis = new SingleLineEdit(this, "popis", new Point(10, 10), new Dimension(235, 22));
        oDCFixedText1 = new FixedText(this, "FixedText1", new Point(255, 10), new Dimension(235, 22), "FixedText1");
        oDCdatspl1 = new SingleLineEdit(this, "datspl1", new Point(500, 10), new Dimension(235, 22));
        // Each of the twelve date fields datspl1 to datspl12 gets a DATUM instance of its own as
        // its FieldSpec; no spec object is shared between them.
        oDCdatspl1.FieldSpec = new DATUM();
        oDCdatspl2 = new SingleLineEdit(this, "datspl2", new Point(745, 10), new Dimension(235, 22));
        oDCdatspl2.FieldSpec = new DATUM();
        oDCdatspl3 = new SingleLineEdit(this, "datspl3", new Point(10, 36), new Dimension(235, 22));
        oDCdatspl3.FieldSpec = new DATUM();
        oDCdatspl4 = new SingleLineEdit(this, "datspl4", new Point(255, 36), new Dimension(235, 22));
        oDCdatspl4.FieldSpec = new DATUM();
        oDCdatspl5 = new SingleLineEdit(this, "datspl5", new Point(500, 36), new Dimension(235, 22));
        oDCdatspl5.FieldSpec = new DATUM();
        oDCdatspl6 = new SingleLineEdit(this, "datspl6", new Point(745, 36), new Dimension(235, 22));
        oDCdatspl6.FieldSpec = new DATUM();
        oDCdatspl7 = new SingleLineEdit(this, "datspl7", new Point(10, 62), new Dimension(235, 22));
        oDCdatspl7.FieldSpec = new DATUM();
        oDCdatspl8 = new SingleLineEdit(this, "datspl8", new Point(255, 62), new Dimension(235, 22));
        oDCdatspl8.FieldSpec = new DATUM();
        oDCdatspl9 = new SingleLineEdit(this, "datspl9", new Point(500, 62), new Dimension(235, 22));
        oDCdatspl9.FieldSpec = new DATUM();
        oDCdatspl10 = new SingleLineEdit(this, "datspl10", new Point(745, 62), new Dimension(235, 22));
        oDCdatspl10.FieldSpec = new DATUM();
        oDCdatspl11 = new SingleLineEdit(this, "datspl11", new Point(10, 88), new Dimension(235, 22));
        oDCdatspl11.FieldSpec = new DATUM();
        oDCdatspl12 = new SingleLineEdit(this, "datspl12", new Point(255, 88), new Dimension(235, 22));
        oDCdatspl12.FieldSpec = new DATUM();
        // Like FixedText1, FixedText2 to FixedText13 are given their own names as their text,
        // because no other caption is passed to them.
        oDCFixedText2 = new FixedText(this, "FixedText2", new Point(500, 88), new Dimension(235, 22), "FixedText2");
        oDCFixedText3 = new FixedText(this, "FixedText3", new Point(745, 88), new Dimension(235, 22), "FixedText3");
        oDCFixedText4 = new FixedText(this, "FixedText4", new Point(10, 114), new Dimension(235, 22), "FixedText4");
        oDCFixedText5 = new FixedText(this, "FixedText5", new Point(255, 114), new Dimension(235, 22), "FixedText5");
        oDCFixedText6 = new FixedText(this, "FixedText6", new Point(500, 114), new Dimension(235, 22), "FixedText6");
        oDCFixedText7 = new FixedText(this, "FixedText7", new Point(745, 114), new Dimension(235, 22), "FixedText7");
        oDCFixedText8 = new FixedText(this, "FixedText8", new Point(10, 140), new Dimension(235, 22), "FixedText8");
        oDCFixedText9 = new FixedText(this, "FixedText9", new Point(255, 140), new Dimension(235, 22), "FixedText9");
        oDCFixedText10 = new FixedText(this, "FixedText10", new Point(500, 140), new Dimension(235, 22), "FixedText10");
        oDCFixedText11 = new FixedText(this, "FixedText11", new Point(745, 140), new Dimension(235, 22), "FixedText11");
        oDCFixedText12 = new FixedText(this, "FixedText12", new Point(10, 166), new Dimension(235, 22), "FixedText12");
        oDCFixedText13 = new FixedText(this, "FixedText13", new Point(255, 166), new Dimension(235, 22), "FixedText13");
        // The browse columns are added in call order: POPIS, then DATSPL1 to DATSPL12. Each is
        // spelled as the upper-case form of its edit control's name, and each is created with the
        // same first argument, 12.
        oDBPOPIS = new DataColumn(12, "POPIS");
        Browser.AddColumn(oDBPOPIS);
        oDBDATSPL1 = new DataColumn(12, "DATSPL1");
        Browser.AddColumn(oDBDATSPL1);
        oDBDATSPL2 = new DataColumn(12, "DATSPL2");
        Browser.AddColumn(oDBDATSPL2);
        oDBDATSPL3 = new DataColumn(12, "DATSPL3");
        Browser.AddColumn(oDBDATSPL3);
        oDBDATSPL4 = new DataColumn(12, "DATSPL4");
        Browser.AddColumn(oDBDATSPL4);
        oDBDATSPL5 = new DataColumn(12, "DATSPL5");
        Browser.AddColumn(oDBDATSPL5);
        oDBDATSPL6 = new DataColumn(12, "DATSPL6");
        Browser.AddColumn(oDBDATSPL6);
        oDBDATSPL7 = new DataColumn(12, "DATSPL7");
        Browser.AddColumn(oDBDATSPL7);
        oDBDATSPL8 = new DataColumn(12, "DATSPL8");
        Browser.AddColumn(oDBDATSPL8);
        oDBDATSPL9 = new DataColumn(12, "DATSPL9");
        Browser.AddColumn(oDBDATSPL9);
        oDBDATSPL10 = new DataColumn(12, "DATSPL10");
        Browser.AddColumn(oDBDATSPL10);
        oDBDATSPL11 = new DataColumn(12, "DATSPL11");
        Browser.AddColumn(oDBDATSPL11);
        oDBDATSPL12 = new DataColumn(12, "DATSPL12");
        Browser.AddColumn(oDBDATSPL12);
        // This runs only after the last control and browse column exist, so it sees all of them,
        // and before Use attaches a server.
        Layout.Arrange(this, 3);
        // Without a server the window stays unbound, but PostInit still runs.
        if (!oServer.IsNil) Use(oServer);
        // PostInit is the last step, so it finds every control created, the layout applied and any
        // server already in use; it receives the same args array as the constructor.
        PostInit(args);
    }
}
