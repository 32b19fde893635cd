// The window layout of W_Priestupky that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class W_Priestupky : VO.DataWindow
{
    /// <summary>
    /// Takes the owner from args[0] and an optional server from args[2]; args[1] is not read.
    /// F2_CaseFormat(…, "init") finds this class through the "PRIESTUPKY" row of aFormaty and
    /// builds it with a one-element array holding only oShellOkno. In that case the shell is the
    /// owner, oServer stays NIL and no server is attached. CelkPrepocet then fills that window row
    /// by row through NaplnPriestupky instead.
    /// </summary>
    public W_Priestupky(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_Priestupky")
    {
        // Read before any control exists so that Use can attach it at the end, once the fields it
        // binds to are all present.
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        // The square brackets matter: StavRiadok copies only the text from "[" to "]" and appends
        // the record, filter and index details. Without both brackets it leaves the caption
        // unchanged.
        Caption = "[Priestupky]";
        // The starting points form a grid of four columns 245 apart (10, 255, 500, 745) and rows
        // 26 apart (10, 36, 62, …). Each control is 235×22, which leaves 10-pixel gaps;
        // Layout.Arrange later repositions them.
        oDCSC_KS = new FixedText(this, "SC_KS", new Point(10, 10), new Dimension(235, 22), "SC_KS");
        oDCSC_RODCIS = new FixedText(this, "SC_RODCIS", new Point(255, 10), new Dimension(235, 22), "SC_RODCIS");
        oDCSC_NAZOV = new FixedText(this, "SC_NAZOV", new Point(500, 10), new Dimension(235, 22), "SC_NAZOV");
        oDCSC_SADZBA = new FixedText(this, "SC_SADZBA", new Point(745, 10), new Dimension(235, 22), "SC_SADZBA");
        oDCRODCIS = new SingleLineEdit(this, "RODCIS", new Point(10, 36), new Dimension(235, 22));
        // The FieldSpec makes RODCIS numeric with width 10 and no decimals. CelkPrepocet and
        // VymazVetu read this same column from the server as the taxpayer number.
        oDCRODCIS.FieldSpec = new FieldSpec(new HyperLabel("RODCIS"), "N", 10, 0);
        oDCrodcis1 = new SingleLineEdit(this, "rodcis1", new Point(255, 36), new Dimension(235, 22));
        oDCrodcis1.FieldSpec = new FieldSpec(new HyperLabel("rodcis1"), "N", 10, 0);
        oDCPRIEZVISKO = new SingleLineEdit(this, "PRIEZVISKO", new Point(500, 36), new Dimension(235, 22));
        oDCKS = new SingleLineEdit(this, "KS", new Point(745, 36), new Dimension(235, 22));
        oDCPrav = new CheckBox(this, "Prav", new Point(10, 62), new Dimension(235, 22), "Právnická osoba");
        oDCciskon = new SingleLineEdit(this, "ciskon", new Point(255, 62), new Dimension(235, 22));
        oDCtyp = new SingleLineEdit(this, "typ", new Point(500, 62), new Dimension(235, 22));
        oDCzariadenie = new SingleLineEdit(this, "zariadenie", new Point(745, 62), new Dimension(235, 22));
        oDCziadulav = new SingleLineEdit(this, "ziadulav", new Point(10, 88), new Dimension(235, 22));
        oDCsplatnost = new SingleLineEdit(this, "splatnost", new Point(255, 88), new Dimension(235, 22));
        // splatnost is the only field here that takes the DATUM spec instead of a numeric or plain
        // one.
        oDCsplatnost.FieldSpec = new DATUM();
        oDCUBYTKAP = new SingleLineEdit(this, "UBYTKAP", new Point(500, 88), new Dimension(235, 22));
        oDCUBYTKAP.FieldSpec = new FieldSpec(new HyperLabel("UBYTKAP"), "N", 15, 2);
        oDCSADZBA = new SingleLineEdit(this, "SADZBA", new Point(745, 88), new Dimension(235, 22));
        // SADZBA keeps three decimals, while every money field below keeps two, so a rate such as
        // 0.125 survives editing.
        oDCSADZBA.FieldSpec = new FieldSpec(new HyperLabel("SADZBA"), "N", 15, 3);
        oDCulava = new SingleLineEdit(this, "ulava", new Point(10, 114), new Dimension(235, 22));
        oDCulava.FieldSpec = new FieldSpec(new HyperLabel("ulava"), "N", 15, 2);
        oDCPOZN = new SingleLineEdit(this, "POZN", new Point(255, 114), new Dimension(235, 22));
        // The group boxes and FixedText11…21 are given their own names as their text, so they show
        // those names until code sets something else.
        oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(500, 114), new Dimension(235, 22), "GroupBox1");
        oDCFixedText11 = new FixedText(this, "FixedText11", new Point(745, 114), new Dimension(235, 22), "FixedText11");
        oDCFixedText12 = new FixedText(this, "FixedText12", new Point(10, 140), new Dimension(235, 22), "FixedText12");
        oDCFixedText14 = new FixedText(this, "FixedText14", new Point(255, 140), new Dimension(235, 22), "FixedText14");
        oDCFixedText15 = new FixedText(this, "FixedText15", new Point(500, 140), new Dimension(235, 22), "FixedText15");
        oDCGroupBox2 = new GroupBox(this, "GroupBox2", new Point(745, 140), new Dimension(235, 22), "GroupBox2");
        oDCGroupBox4 = new GroupBox(this, "GroupBox4", new Point(10, 166), new Dimension(235, 22), "GroupBox4");
        oDCGroupBox5 = new GroupBox(this, "GroupBox5", new Point(255, 166), new Dimension(235, 22), "GroupBox5");
        oDCSC_SALDO1 = new FixedText(this, "SC_SALDO1", new Point(500, 166), new Dimension(235, 22), "SC_SALDO1");
        // CelkPrepocet reads the server's P_DAN as the old tax and compares it with PrepocetDane
        // after formatting both with Str(…, 15, 2). This width and these decimals match that
        // comparison, so differences beyond two decimals do not count as a change.
        oDCP_DAN = new SingleLineEdit(this, "P_DAN", new Point(745, 166), new Dimension(235, 22));
        oDCP_DAN.FieldSpec = new FieldSpec(new HyperLabel("P_DAN"), "N", 15, 2);
        oDCpokuty = new SingleLineEdit(this, "pokuty", new Point(10, 192), new Dimension(235, 22));
        oDCpokuty.FieldSpec = new FieldSpec(new HyperLabel("pokuty"), "N", 15, 2);
        oDCuhrp_dan = new SingleLineEdit(this, "uhrp_dan", new Point(255, 192), new Dimension(235, 22));
        oDCuhrp_dan.FieldSpec = new FieldSpec(new HyperLabel("uhrp_dan"), "N", 15, 2);
        oDCFixedText20 = new FixedText(this, "FixedText20", new Point(500, 192), new Dimension(235, 22), "FixedText20");
        oDCspolu = new SingleLineEdit(this, "spolu", new Point(745, 192), new Dimension(235, 22));
        oDCspolu.FieldSpec = new FieldSpec(new HyperLabel("spolu"), "N", 15, 2);
        oDCFixedText21 = new FixedText(this, "FixedText21", new Point(10, 218), new Dimension(235, 22), "FixedText21");
        oDCuhrpok = new SingleLineEdit(this, "uhrpok", new Point(255, 218), new Dimension(235, 22));
        oDCuhrpok.FieldSpec = new FieldSpec(new HyperLabel("uhrpok"), "N", 15, 2);
        oDCzvyspok = new SingleLineEdit(this, "zvyspok", new Point(500, 218), new Dimension(235, 22));
        oDCzvyspok.FieldSpec = new FieldSpec(new HyperLabel("zvyspok"), "N", 15, 2);
        oDCzvysp_dan = new SingleLineEdit(this, "zvysp_dan", new Point(745, 218), new Dimension(235, 22));
        oDCzvysp_dan.FieldSpec = new FieldSpec(new HyperLabel("zvysp_dan"), "N", 15, 2);
        oDCtxtespolu = new FixedText(this, "txtespolu", new Point(10, 244), new Dimension(235, 22), "txtespolu");
        oDCespolu = new SingleLineEdit(this, "espolu", new Point(255, 244), new Dimension(235, 22));
        oDCespolu.FieldSpec = new FieldSpec(new HyperLabel("espolu"), "N", 15, 2);
        oDCtxteuhrp_dan = new FixedText(this, "txteuhrp_dan", new Point(500, 244), new Dimension(235, 22), "txteuhrp_dan");
        oDCeuhrp_dan = new SingleLineEdit(this, "euhrp_dan", new Point(745, 244), new Dimension(235, 22));
        oDCeuhrp_dan.FieldSpec = new FieldSpec(new HyperLabel("euhrp_dan"), "N", 15, 2);
        oDCtxtep_dan = new FixedText(this, "txtep_dan", new Point(10, 270), new Dimension(235, 22), "txtep_dan");
        oDCeP_DAN = new SingleLineEdit(this, "eP_DAN", new Point(255, 270), new Dimension(235, 22));
        oDCeP_DAN.FieldSpec = new FieldSpec(new HyperLabel("eP_DAN"), "N", 15, 2);
        // korekcia is the second CheckBox; like Prav, its text is passed as the last constructor
        // argument.
        oDCkorekcia = new CheckBox(this, "korekcia", new Point(500, 270), new Dimension(235, 22), "korekcia");
        // Each browse column is created with width 12 and added to Browser in the order written
        // here, so RODCIS comes first. The browse shows only twelve of the fields; fields such as
        // rodcis1, KS and POZN appear only in the form.
        oDBRODCIS = new DataColumn(12, "RODCIS");
        Browser.AddColumn(oDBRODCIS);
        oDBPRIEZVISKO = new DataColumn(12, "PRIEZVISKO");
        Browser.AddColumn(oDBPRIEZVISKO);
        oDBCISKON = new DataColumn(12, "CISKON");
        Browser.AddColumn(oDBCISKON);
        oDBSPLATNOST = new DataColumn(12, "SPLATNOST");
        Browser.AddColumn(oDBSPLATNOST);
        oDBTYP = new DataColumn(12, "TYP");
        Browser.AddColumn(oDBTYP);
        oDBUBYTKAP = new DataColumn(12, "UBYTKAP");
        Browser.AddColumn(oDBUBYTKAP);
        oDBSADZBA = new DataColumn(12, "SADZBA");
        Browser.AddColumn(oDBSADZBA);
        oDBULAVA = new DataColumn(12, "ULAVA");
        Browser.AddColumn(oDBULAVA);
        oDBSPOLU = new DataColumn(12, "SPOLU");
        Browser.AddColumn(oDBSPOLU);
        oDBEP_DAN = new DataColumn(12, "EP_DAN");
        Browser.AddColumn(oDBEP_DAN);
        oDBEUHRP_DAN = new DataColumn(12, "EUHRP_DAN");
        Browser.AddColumn(oDBEUHRP_DAN);
        oDBESPOLU = new DataColumn(12, "ESPOLU");
        Browser.AddColumn(oDBESPOLU);
        // Runs once all controls and browse columns exist, so the arrangement covers every one of
        // them. It also runs before Use binds the server.
        Layout.Arrange(this, 3);
        // A window made without a server stays unbound here.
        if (!oServer.IsNil) Use(oServer);
        // Called last, as in the VO Init order, so PostInit sees the finished controls and any
        // attached server. It receives the whole args array.
        PostInit(args);
    }
}
