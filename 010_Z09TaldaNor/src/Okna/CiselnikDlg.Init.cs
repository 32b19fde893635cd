// The window layout of CiselnikDlg that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class CiselnikDlg : VO.DataDialog
{
    public CiselnikDlg(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "CiselnikDlg")
    {
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        Caption = "Číselník";
        oDCpopis = new SingleLineEdit(this, "popis", new Point(10, 10), new Dimension(235, 22));
        oDCpoplatok = new SingleLineEdit(this, "poplatok", new Point(255, 10), new Dimension(235, 22));
        oDCpoplatok.FieldSpec = new FieldSpec(new HyperLabel("poplatok"), "N", 15, 2);
        oCCbtnOK = new PushButton(this, "btnOK", new Point(500, 10), new Dimension(235, 22), "OK");
        oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(745, 10), new Dimension(235, 22), "Opustiť");
        oDCtxt_popis = new FixedText(this, "txt_popis", new Point(10, 36), new Dimension(235, 22), "txt_popis");
        oDCtxt_poplatok = new FixedText(this, "txt_poplatok", new Point(255, 36), new Dimension(235, 22), "txt_poplatok");
        oDCcspisu = new SingleLineEdit(this, "cspisu", new Point(500, 36), new Dimension(235, 22));
        oDCcspisu.FieldSpec = new FieldSpec(new HyperLabel("cspisu"), "N", 10, 0);
        oDCtxt_spis = new FixedText(this, "txt_spis", new Point(745, 36), new Dimension(235, 22), "txt_spis");
        oDCpopis1 = new SingleLineEdit(this, "popis1", new Point(10, 62), new Dimension(235, 22));
        oDCtxt_popis1 = new FixedText(this, "txt_popis1", new Point(255, 62), new Dimension(235, 22), "txt_popis1");
        Layout.Arrange(this, 2, "cspisu", "txt_spis");
        if (!oServer.IsNil) Use(oServer);
        PostInit(args);
    }
}
