public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnOpustit(params XSharp.__Usual[] x)
    {
        // Closes without writing anything, unlike btnOk, which saves first.
        this.EndWindow( true );
        return XSharp.__Usual._NIL;
    }
}
