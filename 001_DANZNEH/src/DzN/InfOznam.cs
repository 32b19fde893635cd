// InfOznam, the small information window of DaP (Global oInfoOkno, created by NastavGlobal with the shell as owner),
// missing from the first commit: info(cCaption[, cText]) shows what a long job is doing, Hide() takes it away.
using XSharp;
using XSharp.Internal;
using VO;

public class InfOznam : DialogWindow
{
    protected FixedText oDCText1;
    protected FixedText oDCText2;

    public InfOznam(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "InfOznam", false)
    {
        Caption = "Informácia";
        Size = new Dimension(420, 130);
        oDCText1 = new FixedText(this, "Text1", new Point(15, 15), new Dimension(380, 22), "");
        oDCText2 = new FixedText(this, "Text2", new Point(15, 45), new Dimension(380, 22), "");
        PostInit(args);
    }

    [ClipperCallingConvention(new string[] { "c1", "c2" })]
    public virtual __Usual info(params __Usual[] args)
    {
        __Usual c1 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual c2 = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
        oDCText1.Caption = XSharp.RT.Functions.AsString(c1);
        oDCText2.Caption = XSharp.RT.Functions.IsNil(c2) ? "" : XSharp.RT.Functions.AsString(c2);
        Show();
        return __Usual._NIL;
    }
}
