// The window layout of CiselnikPnl that the VO window editor made (no copy of it came with the code): the controls its
// code declares and uses, placed by VO.Layout.Arrange (each label beside its field), and the VO Init order:
// controls, server, PostInit.
using VO;
using XSharp;
using bTools.bBrowser;

public partial class CiselnikPnl : DataDialog
{
    public CiselnikPnl(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "CiselnikPnl")
    {
        var oServer = args.Length > 2 ? args[2] : __Usual._NIL;
        Caption = "Číselník";
        oCCbtnUpravit = new PushButton(this, "btnUpravit", new Point(10, 10), new Dimension(235, 22), "Upraviť");
        oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(255, 10), new Dimension(235, 22), "Opustiť");
        oCCbtnVymazat = new PushButton(this, "btnVymazat", new Point(500, 10), new Dimension(235, 22), "Vymazať");
        oCCbtnPridat = new PushButton(this, "btnPridat", new Point(745, 10), new Dimension(235, 22), "Pridať");
        oDCCiselnikList = new ListView(this, "CiselnikList", new Point(10, 36), new Dimension(960, 180));
        Layout.Arrange(this, 2);
        if (!oServer.IsNil) Use(oServer);
        PostInit(args);
    }
}
