// The window layout of DialogTelverel that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class DialogTelverel : DialogWindow
{
    /// <summary>
    /// Takes its owner from args[0] (NIL when no arguments are passed) and hands it to DialogWindow
    /// together with the resource name "DialogTelverel"; the controls below are then created on
    /// this window in a fixed order.
    /// </summary>
    public DialogTelverel(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DialogTelverel", true)
    {
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        Caption = "TELVEREL";
        // Controls start on a grid of four 235-wide columns at x 10, 255, 500 and 745 (235 plus a
        // 10-pixel gap each), with rows 26 apart from y 10, so the fifth control, fromText, opens
        // the second row at (10, 36).
        okButton = new PushButton(this, "btnOK", new Point(10, 10), new Dimension(235, 22), "OK");
        oDCRodcis = new SingleLineEdit(this, "Rodcis", new Point(255, 10), new Dimension(235, 22));
        // Rodcis takes a whole number of up to 10 digits with no decimals.
        oDCRodcis.FieldSpec = new FieldSpec(new HyperLabel("Rodcis"), "N", 10, 0);
        oDCDatumDo = new SingleLineEdit(this, "DatumDo", new Point(500, 10), new Dimension(235, 22));
        // DatumDo uses the shared DATUM spec, a date field of type "D" and length 10, like the
        // date columns of the views.
        oDCDatumDo.FieldSpec = new DATUM();
        contractTypeComboBox = new ComboBox(this, "cmbTypZmluvy", new Point(745, 10), new Dimension(235, 22));
        fromText = new FixedText(this, "txtOd", new Point(10, 36), new Dimension(235, 22), "txtOd");
        oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(255, 36), new Dimension(235, 22), "Návrat");
        oDCchkNadoba = new CheckBox(this, "chkNadoba", new Point(500, 36), new Dimension(235, 22), "chkNadoba");
        subjectCheckBox = new CheckBox(this, "chkSubjekt", new Point(745, 36), new Dimension(235, 22), "chkSubjekt");
        oDCchkSubjektNehnutelnost = new CheckBox(this, "chkSubjektNehnutelnost", new Point(10, 62), new Dimension(235, 22), "chkSubjektNehnutelnost");
        oDCchkPorovnaj = new CheckBox(this, "chkPorovnaj", new Point(255, 62), new Dimension(235, 22), "chkPorovnaj");
        oDCchkBlokujIDNehnutelnost = new CheckBox(this, "chkBlokujIDNehnutelnost", new Point(500, 62), new Dimension(235, 22), "chkBlokujIDNehnutelnost");
        oDCchkBlokujIDNadoba = new CheckBox(this, "chkBlokujIDNadoba", new Point(745, 62), new Dimension(235, 22), "chkBlokujIDNadoba");
        oDCchkBlokujPredpis = new CheckBox(this, "chkBlokujPredpis", new Point(10, 88), new Dimension(235, 22), "chkBlokujPredpis");
        oDCchkBlokujSplatky = new CheckBox(this, "chkBlokujSplatky", new Point(255, 88), new Dimension(235, 22), "chkBlokujSplatky");
        oDCchkBlokujNedopl = new CheckBox(this, "chkBlokujNedopl", new Point(500, 88), new Dimension(235, 22), "chkBlokujNedopl");
        oDCchkBlokujDovPredpis = new CheckBox(this, "chkBlokujDovPredpis", new Point(745, 88), new Dimension(235, 22), "chkBlokujDovPredpis");
        oDCchkBlokujPokutu = new CheckBox(this, "chkBlokujPokutu", new Point(10, 114), new Dimension(235, 22), "chkBlokujPokutu");
        oDCchkNehnutelnost = new CheckBox(this, "chkNehnutelnost", new Point(255, 114), new Dimension(235, 22), "chkNehnutelnost");
        oDCchkRozhodnutie = new CheckBox(this, "chkRozhodnutie", new Point(500, 114), new Dimension(235, 22), "chkRozhodnutie");
        // Layout.Arrange is called only after every control exists, so it can place all of them;
        // unlike CiselnikDlg, no field names are given here.
        Layout.Arrange(this, 2);
        // PostInit gets the same arguments and runs last, after the layout, so its code finds
        // every control already created and placed.
        PostInit(args);
    }
}
