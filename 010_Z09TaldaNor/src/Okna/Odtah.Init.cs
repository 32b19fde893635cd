// The window layout of Odtah that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class Odtah : DataWindow
{
    /// <summary>
    /// Set nowhere in this constructor; it starts false whenever the window is created.
    /// </summary>
    protected bool BolaZmena;
    protected object oAktBrowser;
    protected PushButton oCCbtnVytvorSplatku1;
    protected SingleLineEdit oDCAKTDO;
    protected SingleLineEdit oDCAKTOD;
    protected SingleLineEdit oDCDruh;
    protected SingleLineEdit oDCEVC;
    protected SingleLineEdit oDCEVC1;
    protected CheckBox oDCKorekcia;
    protected SingleLineEdit oDCKs;
    protected SingleLineEdit oDCPARCCISLO;
    protected SingleLineEdit oDCPLATNDO;
    protected SingleLineEdit oDCPLATNOD;
    protected SingleLineEdit oDCPRIEZVISKO;
    protected SingleLineEdit oDCRODCIS;
    protected SingleLineEdit oDCRODCIS1;
    protected SingleLineEdit oDCVS;
    protected SingleLineEdit oDCVymera;
    protected CheckBox oDCchk_neurcito;
    protected SingleLineEdit oDCep_dan;
    protected SingleLineEdit oDCespolu;
    protected SingleLineEdit oDCeuhrp_dan;
    protected MultiLineEdit oDCkataster;
    protected SingleLineEdit oDCnazov;
    protected SingleLineEdit oDCp_dan;
    protected SingleLineEdit oDCpocet_rok;
    protected SingleLineEdit oDCpokuty;
    protected SingleLineEdit oDCpopis;
    protected SingleLineEdit oDCpoplatok;
    protected ComboBox oDCpov_ucel;
    protected SingleLineEdit oDCpozn;
    protected CheckBox oDCprav;
    protected ComboBox oDCpredmet;
    protected SingleLineEdit oDCsadzba;
    protected SingleLineEdit oDCspolu;
    protected MultiLineEdit oDCsupisne;
    protected FixedText oDCtxteur;
    protected SingleLineEdit oDCucel;
    protected SingleLineEdit oDCuhrp_dan;
    protected SingleLineEdit oDCuhrpok;
    protected SingleLineEdit oDCulava;
    protected SingleLineEdit oDCulava_perc;
    protected SingleLineEdit oDCzvysp_dan;
    protected SingleLineEdit oDCzvyspok;

    /// <summary>
    /// args[0] is the owner, args[1] is not read, and args[2] is an optional server.
    /// F2_CaseFormat's "init" passes a single element holding the shell window, so that window gets
    /// the shell as owner and no server; CelkPrepocet then fills it row by row through "napln".
    /// </summary>
    public Odtah(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Odtah")
    {
        // A missing third argument gives NIL, so the Use below is skipped instead of failing on a
        // short array.
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        // The brackets are required: StavRiadok keeps only the text from "[" to "]" and appends
        // the record, filter and index parts, and it leaves a caption without both brackets
        // unchanged.
        Caption = "[Odtah]";
        // The points form a four-column grid: x = 10, 255, 500, 745 (235 wide plus a 10 gap) and y
        // rising by 26 (22 high plus 4). Layout.Arrange below receives the controls in this order
        // of creation.
        oCCbtnVytvorSplatku1 = new PushButton(this, "btnVytvorSplatku1", new Point(10, 10), new Dimension(235, 22), "Vytvor splátku");
        oDCAKTDO = new SingleLineEdit(this, "AKTDO", new Point(255, 10), new Dimension(235, 22));
        // Each of the four validity and period fields (AKTDO, AKTOD, PLATNDO, PLATNOD) uses the
        // DATUM spec instead of a numeric FieldSpec.
        oDCAKTDO.FieldSpec = new DATUM();
        oDCAKTOD = new SingleLineEdit(this, "AKTOD", new Point(500, 10), new Dimension(235, 22));
        oDCAKTOD.FieldSpec = new DATUM();
        oDCDruh = new SingleLineEdit(this, "Druh", new Point(745, 10), new Dimension(235, 22));
        oDCEVC = new SingleLineEdit(this, "EVC", new Point(10, 36), new Dimension(235, 22));
        oDCEVC1 = new SingleLineEdit(this, "EVC1", new Point(255, 36), new Dimension(235, 22));
        oDCKorekcia = new CheckBox(this, "Korekcia", new Point(500, 36), new Dimension(235, 22), "Korekcia");
        oDCKs = new SingleLineEdit(this, "Ks", new Point(745, 36), new Dimension(235, 22));
        oDCPARCCISLO = new SingleLineEdit(this, "PARCCISLO", new Point(10, 62), new Dimension(235, 22));
        oDCPLATNDO = new SingleLineEdit(this, "PLATNDO", new Point(255, 62), new Dimension(235, 22));
        oDCPLATNDO.FieldSpec = new DATUM();
        oDCPLATNOD = new SingleLineEdit(this, "PLATNOD", new Point(500, 62), new Dimension(235, 22));
        oDCPLATNOD.FieldSpec = new DATUM();
        oDCPRIEZVISKO = new SingleLineEdit(this, "PRIEZVISKO", new Point(745, 62), new Dimension(235, 22));
        oDCRODCIS = new SingleLineEdit(this, "RODCIS", new Point(10, 88), new Dimension(235, 22));
        // VO FieldSpec takes a type, length and decimals, so "N", 10, 0 holds whole numbers up to
        // 10 characters, such as the taxpayer number.
        oDCRODCIS.FieldSpec = new FieldSpec(new HyperLabel("RODCIS"), "N", 10, 0);
        oDCRODCIS1 = new SingleLineEdit(this, "RODCIS1", new Point(255, 88), new Dimension(235, 22));
        oDCRODCIS1.FieldSpec = new FieldSpec(new HyperLabel("RODCIS1"), "N", 10, 0);
        oDCVS = new SingleLineEdit(this, "VS", new Point(500, 88), new Dimension(235, 22));
        oDCVymera = new SingleLineEdit(this, "Vymera", new Point(745, 88), new Dimension(235, 22));
        // Amounts use length 15 with 2 decimals; the tax fields (p_dan, ep_dan, uhrp_dan,
        // zvysp_dan and the others below) follow the same pattern.
        oDCVymera.FieldSpec = new FieldSpec(new HyperLabel("Vymera"), "N", 15, 2);
        oDCchk_neurcito = new CheckBox(this, "chk_neurcito", new Point(10, 114), new Dimension(235, 22), "chk_neurcito");
        oDCtxteur = new FixedText(this, "txteur", new Point(500, 218), new Dimension(235, 22), "EUR");   // the heading of the euro amounts (shown while GEuro)
        oDCep_dan = new SingleLineEdit(this, "ep_dan", new Point(255, 114), new Dimension(235, 22));
        oDCep_dan.FieldSpec = new FieldSpec(new HyperLabel("ep_dan"), "N", 15, 2);
        oDCespolu = new SingleLineEdit(this, "espolu", new Point(500, 114), new Dimension(235, 22));
        oDCespolu.FieldSpec = new FieldSpec(new HyperLabel("espolu"), "N", 15, 2);
        oDCeuhrp_dan = new SingleLineEdit(this, "euhrp_dan", new Point(745, 114), new Dimension(235, 22));
        oDCeuhrp_dan.FieldSpec = new FieldSpec(new HyperLabel("euhrp_dan"), "N", 15, 2);
        oDCkataster = new MultiLineEdit(this, "kataster", new Point(10, 140), new Dimension(235, 22));
        oDCnazov = new SingleLineEdit(this, "nazov", new Point(255, 140), new Dimension(235, 22));
        oDCp_dan = new SingleLineEdit(this, "p_dan", new Point(500, 140), new Dimension(235, 22));
        oDCp_dan.FieldSpec = new FieldSpec(new HyperLabel("p_dan"), "N", 15, 2);
        oDCpocet_rok = new SingleLineEdit(this, "pocet_rok", new Point(745, 140), new Dimension(235, 22));
        oDCpocet_rok.FieldSpec = new FieldSpec(new HyperLabel("pocet_rok"), "N", 10, 0);
        oDCpokuty = new SingleLineEdit(this, "pokuty", new Point(10, 166), new Dimension(235, 22));
        oDCpokuty.FieldSpec = new FieldSpec(new HyperLabel("pokuty"), "N", 15, 2);
        oDCpopis = new SingleLineEdit(this, "popis", new Point(255, 166), new Dimension(235, 22));
        oDCpoplatok = new SingleLineEdit(this, "poplatok", new Point(500, 166), new Dimension(235, 22));
        oDCpoplatok.FieldSpec = new FieldSpec(new HyperLabel("poplatok"), "N", 15, 2);
        // This combo is filled from the fee catalogue at the end of the constructor. The predmet
        // combo is created here but is not filled anywhere in this constructor.
        oDCpov_ucel = new ComboBox(this, "pov_ucel", new Point(745, 166), new Dimension(235, 22));
        oDCpozn = new SingleLineEdit(this, "pozn", new Point(10, 192), new Dimension(235, 22));
        oDCprav = new CheckBox(this, "prav", new Point(255, 192), new Dimension(235, 22), "Právnická osoba");
        oDCpredmet = new ComboBox(this, "predmet", new Point(500, 192), new Dimension(235, 22));
        oDCsadzba = new SingleLineEdit(this, "sadzba", new Point(745, 192), new Dimension(235, 22));
        // The rate keeps 3 decimals where the amounts keep 2.
        oDCsadzba.FieldSpec = new FieldSpec(new HyperLabel("sadzba"), "N", 15, 3);
        oDCspolu = new SingleLineEdit(this, "spolu", new Point(10, 218), new Dimension(235, 22));
        oDCspolu.FieldSpec = new FieldSpec(new HyperLabel("spolu"), "N", 15, 2);
        oDCsupisne = new MultiLineEdit(this, "supisne", new Point(255, 218), new Dimension(235, 22));
        oDCsupisne.FieldSpec = new FieldSpec(new HyperLabel("supisne"), "N", 15, 2);
        oDCucel = new SingleLineEdit(this, "ucel", new Point(745, 218), new Dimension(235, 22));
        oDCuhrp_dan = new SingleLineEdit(this, "uhrp_dan", new Point(10, 244), new Dimension(235, 22));
        oDCuhrp_dan.FieldSpec = new FieldSpec(new HyperLabel("uhrp_dan"), "N", 15, 2);
        oDCuhrpok = new SingleLineEdit(this, "uhrpok", new Point(255, 244), new Dimension(235, 22));
        oDCuhrpok.FieldSpec = new FieldSpec(new HyperLabel("uhrpok"), "N", 15, 2);
        oDCulava = new SingleLineEdit(this, "ulava", new Point(500, 244), new Dimension(235, 22));
        oDCulava.FieldSpec = new FieldSpec(new HyperLabel("ulava"), "N", 15, 2);
        oDCulava_perc = new SingleLineEdit(this, "ulava_perc", new Point(745, 244), new Dimension(235, 22));
        oDCulava_perc.FieldSpec = new FieldSpec(new HyperLabel("ulava_perc"), "N", 15, 2);
        oDCzvysp_dan = new SingleLineEdit(this, "zvysp_dan", new Point(10, 270), new Dimension(235, 22));
        oDCzvysp_dan.FieldSpec = new FieldSpec(new HyperLabel("zvysp_dan"), "N", 15, 2);
        oDCzvyspok = new SingleLineEdit(this, "zvyspok", new Point(255, 270), new Dimension(235, 22));
        oDCzvyspok.FieldSpec = new FieldSpec(new HyperLabel("zvyspok"), "N", 15, 2);
        // Must run after oDCpov_ucel exists. It loads the catalogue rows for the current G_KSYMBOL
        // and year as {popis, poplatok} pairs, so the combo's value is the rate. It also replaces
        // the shared A_FillUsing. Because lSpis is false, G_PLIMIT keeps its previous value.
        Z09_TaldaNor.Functions.NaplnComboPopis(oDCpov_ucel, false);
        // The 3 is passed to Layout.Arrange only after every control has been created, so controls
        // added later would be left out of the arrangement.
        Layout.Arrange(this, 3);
        // The server is attached only after all controls exist.
        if (!oServer.IsNil) Use(oServer);
        // PostInit comes last and gets the same args, so it sees the finished controls and any
        // server already attached.
        PostInit(args);
    }
}
