public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnOk(params XSharp.__Usual[] x)
    {
        // The caption picks the action. If it contains "úprava", the row is updated. If it
        // contains "nová", a row is inserted. Any other caption only shows a message. At returns 0
        // when the text is not found.
        if ( XSharp.Core.Functions.At( "úprava", (string)this.Caption ) != 0 )
        {
            this.UpdateOkno();
            XSharp.RT.Functions.Send(Global.Functions.oMainWindow, "NaplnListView");
        }
        else
        {
            if ( XSharp.Core.Functions.At( "nová", (string)this.Caption ) != 0 )
            {
                // InsCiselnik returns the inserted timestamp, or "" if the insert failed.
                // UpdateOkno uses G_CISKOEF to find the row it changes.
                Global.Functions.G_CISKOEF = (string)this.InsCiselnik();
                XSharp.RT.Functions.Send(Global.Functions.oMainWindow, "NaplnListView", -1);
            }
            else
            {
                UtilityFunctions.Functions.OZT( this.Caption, "Neznámy druh činnosti" );
            }
        }
        // Every branch reaches this, so the dialog closes even after the unknown-caption message.
        this.EndWindow( true );
        return XSharp.__Usual._NIL;
    }
}
