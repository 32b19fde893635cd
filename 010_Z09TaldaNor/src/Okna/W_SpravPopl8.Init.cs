// The window layout of W_SpravPopl8 that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class W_SpravPopl8 : VO.DataWindow
{
    /// <summary>
    /// Reads its arguments by position: args[0] (NIL when none are passed) goes to the DataWindow
    /// base with the fixed name "W_SpravPopl8", args[2] is the optional server, and PostInit gets
    /// the whole array; args[1] is not read.
    /// </summary>
    public W_SpravPopl8(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_SpravPopl8")
    {
        // This is NIL when fewer than three arguments are given, and then the Use call near the
        // end is skipped.
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        Caption = "[Správne poplatky]";
        // Controls are placed on a grid of four 235-pixel columns (x = 10, 255, 500, 745) with
        // rows 26 apart, in creation order; for example, the fifth control, SC_POZN, starts row 1
        // at (10, 36).
        oDCrodcis1 = new SingleLineEdit(this, "rodcis1", new Point(10, 10), new Dimension(235, 22));
        // The spec is type N, length 10 and no decimals, so it takes whole numbers; RODCIS and
        // Pocet get the same shape.
        oDCrodcis1.FieldSpec = new FieldSpec(new HyperLabel("rodcis1"), "N", 10, 0);
        // The combo is created empty here; NaplnComboPopis fills it just before the layout call.
        oDCComboPopis = new ComboBox(this, "ComboPopis", new Point(255, 10), new Dimension(235, 22));
        oDCSC_RODCIS = new FixedText(this, "SC_RODCIS", new Point(500, 10), new Dimension(235, 22), "SC_RODCIS");
        oDCSC_NAZOV = new FixedText(this, "SC_NAZOV", new Point(745, 10), new Dimension(235, 22), "SC_NAZOV");
        oDCSC_POZN = new FixedText(this, "SC_POZN", new Point(10, 36), new Dimension(235, 22), "SC_POZN");
        oDCRODCIS = new SingleLineEdit(this, "RODCIS", new Point(255, 36), new Dimension(235, 22));
        oDCRODCIS.FieldSpec = new FieldSpec(new HyperLabel("RODCIS"), "N", 10, 0);
        oDCPRIEZVISKO = new SingleLineEdit(this, "PRIEZVISKO", new Point(500, 36), new Dimension(235, 22));
        oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(745, 36), new Dimension(235, 22), "GroupBox1");
        oDCGroupBox2 = new GroupBox(this, "GroupBox2", new Point(10, 62), new Dimension(235, 22), "GroupBox2");
        oDCFixedText17 = new FixedText(this, "FixedText17", new Point(255, 62), new Dimension(235, 22), "FixedText17");
        oDCFixedText19 = new FixedText(this, "FixedText19", new Point(500, 62), new Dimension(235, 22), "FixedText19");
        // Ks, PRIEZVISKO, Varsym, cspisu and POZN get no FieldSpec, so this constructor sets no
        // type or length for them.
        oDCKs = new SingleLineEdit(this, "Ks", new Point(745, 62), new Dimension(235, 22));
        oDCtxtKS = new FixedText(this, "txtKS", new Point(10, 88), new Dimension(235, 22), "txtKS");
        oDCGroupBox6 = new GroupBox(this, "GroupBox6", new Point(255, 88), new Dimension(235, 22), "GroupBox6");
        // Apart from the push button, this is the only control here given a real caption; the
        // FixedTexts and GroupBoxes show their own names.
        oDCprav = new CheckBox(this, "prav", new Point(500, 88), new Dimension(235, 22), "Právnická osoba");
        oDCFixedText21 = new FixedText(this, "FixedText21", new Point(745, 88), new Dimension(235, 22), "FixedText21");
        oDCPokuty = new SingleLineEdit(this, "Pokuty", new Point(10, 114), new Dimension(235, 22));
        // Ten fields (Pokuty, uhrpok, zvyspok, zvysp_dan, Poplatok, ulavaperc, ulava, spolu,
        // uhrp_dan, P_DAN) use N 15,2: up to 15 characters with two decimals, for example 1234.50.
        oDCPokuty.FieldSpec = new FieldSpec(new HyperLabel("Pokuty"), "N", 15, 2);
        oDCGroupBox7 = new GroupBox(this, "GroupBox7", new Point(255, 114), new Dimension(235, 22), "GroupBox7");
        oDCuhrpok = new SingleLineEdit(this, "uhrpok", new Point(500, 114), new Dimension(235, 22));
        oDCuhrpok.FieldSpec = new FieldSpec(new HyperLabel("uhrpok"), "N", 15, 2);
        oDCzvyspok = new SingleLineEdit(this, "zvyspok", new Point(745, 114), new Dimension(235, 22));
        oDCzvyspok.FieldSpec = new FieldSpec(new HyperLabel("zvyspok"), "N", 15, 2);
        oDCzvysp_dan = new SingleLineEdit(this, "zvysp_dan", new Point(10, 140), new Dimension(235, 22));
        oDCzvysp_dan.FieldSpec = new FieldSpec(new HyperLabel("zvysp_dan"), "N", 15, 2);
        // The push button is held in an oCC field rather than an oDC one like the other controls,
        // and its caption is a plain word, not its name.
        oCCbtnEdit = new PushButton(this, "btnEdit", new Point(255, 140), new Dimension(235, 22), "Číselník");
        oDCFixedText12 = new FixedText(this, "FixedText12", new Point(500, 140), new Dimension(235, 22), "FixedText12");
        oDCSadzba = new SingleLineEdit(this, "Sadzba", new Point(745, 140), new Dimension(235, 22));
        // Sadzba alone gets three decimals (N 15,3), so a value such as 0.125 fits; the other
        // decimal fields keep two.
        oDCSadzba.FieldSpec = new FieldSpec(new HyperLabel("Sadzba"), "N", 15, 3);
        oDCFixedText13 = new FixedText(this, "FixedText13", new Point(10, 166), new Dimension(235, 22), "FixedText13");
        oDCPocet = new SingleLineEdit(this, "Pocet", new Point(255, 166), new Dimension(235, 22));
        oDCPocet.FieldSpec = new FieldSpec(new HyperLabel("Pocet"), "N", 10, 0);
        oDCFixedText14 = new FixedText(this, "FixedText14", new Point(500, 166), new Dimension(235, 22), "FixedText14");
        oDCFixedText15 = new FixedText(this, "FixedText15", new Point(745, 166), new Dimension(235, 22), "FixedText15");
        oDCPoplatok = new SingleLineEdit(this, "Poplatok", new Point(10, 192), new Dimension(235, 22));
        oDCPoplatok.FieldSpec = new FieldSpec(new HyperLabel("Poplatok"), "N", 15, 2);
        oDCFixedText16 = new FixedText(this, "FixedText16", new Point(255, 192), new Dimension(235, 22), "FixedText16");
        oDCulavaperc = new SingleLineEdit(this, "ulavaperc", new Point(500, 192), new Dimension(235, 22));
        oDCulavaperc.FieldSpec = new FieldSpec(new HyperLabel("ulavaperc"), "N", 15, 2);
        oDCulava = new SingleLineEdit(this, "ulava", new Point(745, 192), new Dimension(235, 22));
        oDCulava.FieldSpec = new FieldSpec(new HyperLabel("ulava"), "N", 15, 2);
        oDCVarsym = new SingleLineEdit(this, "Varsym", new Point(10, 218), new Dimension(235, 22));
        oDCdatum = new SingleLineEdit(this, "datum", new Point(255, 218), new Dimension(235, 22));
        // datum and datsplat are the two date fields, and each gets a DATUM spec of its own.
        oDCdatum.FieldSpec = new DATUM();
        oDCdatsplat = new SingleLineEdit(this, "datsplat", new Point(500, 218), new Dimension(235, 22));
        oDCdatsplat.FieldSpec = new DATUM();
        oDCcspisu = new SingleLineEdit(this, "cspisu", new Point(745, 218), new Dimension(235, 22));
        oDCFixedText18 = new FixedText(this, "FixedText18", new Point(10, 244), new Dimension(235, 22), "FixedText18");
        oDCPOZN = new SingleLineEdit(this, "POZN", new Point(255, 244), new Dimension(235, 22));
        oDCspolu = new SingleLineEdit(this, "spolu", new Point(500, 244), new Dimension(235, 22));
        oDCspolu.FieldSpec = new FieldSpec(new HyperLabel("spolu"), "N", 15, 2);
        oDCSC_SALDO2 = new FixedText(this, "SC_SALDO2", new Point(745, 244), new Dimension(235, 22), "SC_SALDO2");
        oDCuhrp_dan = new SingleLineEdit(this, "uhrp_dan", new Point(10, 270), new Dimension(235, 22));
        oDCuhrp_dan.FieldSpec = new FieldSpec(new HyperLabel("uhrp_dan"), "N", 15, 2);
        oDCFixedText22 = new FixedText(this, "FixedText22", new Point(255, 270), new Dimension(235, 22), "FixedText22");
        oDCP_DAN = new SingleLineEdit(this, "P_DAN", new Point(500, 270), new Dimension(235, 22));
        oDCP_DAN.FieldSpec = new FieldSpec(new HyperLabel("P_DAN"), "N", 15, 2);
        oDCFixedText24 = new FixedText(this, "FixedText24", new Point(745, 270), new Dimension(235, 22), "FixedText24");
        oDCFixedText23 = new FixedText(this, "FixedText23", new Point(10, 296), new Dimension(235, 22), "FixedText23");
        oDCFixedText25 = new FixedText(this, "FixedText25", new Point(255, 296), new Dimension(235, 22), "FixedText25");
        // Only twelve fields get a browse column, in an order of their own: RODCIS, Varsym,
        // rodcis1 and PRIEZVISKO, then Sadzba, Pocet and the amounts, with datum last. Pokuty,
        // ulavaperc, datsplat, Ks and POZN have edit controls here but no column.
        oDBRODCIS = new DataColumn(12, "RODCIS");
        Browser.AddColumn(oDBRODCIS);
        oDBVarsym = new DataColumn(12, "Varsym");
        Browser.AddColumn(oDBVarsym);
        oDBrodcis1 = new DataColumn(12, "rodcis1");
        Browser.AddColumn(oDBrodcis1);
        oDBPRIEZVISKO = new DataColumn(12, "PRIEZVISKO");
        Browser.AddColumn(oDBPRIEZVISKO);
        oDBSadzba = new DataColumn(12, "Sadzba");
        Browser.AddColumn(oDBSadzba);
        oDBPocet = new DataColumn(12, "Pocet");
        Browser.AddColumn(oDBPocet);
        oDBPoplatok = new DataColumn(12, "Poplatok");
        Browser.AddColumn(oDBPoplatok);
        oDBulava = new DataColumn(12, "ulava");
        Browser.AddColumn(oDBulava);
        oDBP_DAN = new DataColumn(12, "P_DAN");
        Browser.AddColumn(oDBP_DAN);
        oDBuhrp_dan = new DataColumn(12, "uhrp_dan");
        Browser.AddColumn(oDBuhrp_dan);
        oDBspolu = new DataColumn(12, "spolu");
        Browser.AddColumn(oDBspolu);
        oDBdatum = new DataColumn(12, "datum");
        Browser.AddColumn(oDBdatum);
        // The combo is filled before Layout.Arrange runs; the second argument is passed as false.
        Z09_TaldaNor.Functions.NaplnComboPopis(oDCComboPopis, false);
        // Unlike a plain Arrange(this, 3), this call also passes the control name ComboPopis and
        // the text "Popis poplatku"; no FixedText in this window carries that text.
        Layout.Arrange(this, 3, "ComboPopis", "Popis poplatku");
        // Use runs only when a server was passed, and it comes after the layout call.
        if (!oServer.IsNil) Use(oServer);
        // PostInit runs last, with the same args array, once every control, the combo items and
        // any server are in place.
        PostInit(args);
    }
}
