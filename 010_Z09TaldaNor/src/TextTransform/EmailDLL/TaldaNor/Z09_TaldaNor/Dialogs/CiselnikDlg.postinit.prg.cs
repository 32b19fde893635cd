public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override XSharp.__Usual PostInit(params XSharp.__Usual[] x)
    {
        XSharp.__Usual oWindow = x == null || x.Length < 1 ? XSharp.__Usual._NIL : x[0];
        XSharp.__Usual iCtlID = x == null || x.Length < 2 ? XSharp.__Usual._NIL : x[1];
        XSharp.__Usual oServer = x == null || x.Length < 3 ? XSharp.__Usual._NIL : x[2];
        XSharp.__Usual uExtra = x == null || x.Length < 4 ? XSharp.__Usual._NIL : x[3];

        // The caller sets the mode through uExtra: it becomes the Caption that NaplnOkno and btnOk
        // search.
        this.Caption = uExtra;

        // Must follow the Caption assignment, because NaplnOkno decides from the caption whether
        // to clear or load.
        this.NaplnOkno();
        return XSharp.__Usual._NIL;
    }
}
