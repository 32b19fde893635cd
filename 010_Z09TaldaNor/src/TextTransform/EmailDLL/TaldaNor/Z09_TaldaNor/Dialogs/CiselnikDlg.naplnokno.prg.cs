public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual NaplnOkno(params XSharp.__Usual[] x)
    {
        VO.ListViewItem oPol;
        // The "nová veta" caption clears only popis. The other controls keep their current values.
        if ( XSharp.Core.Functions.At( "nová veta", (string)this.Caption ) != 0 )
        {
            oDCpopis.Value = "";
        }
        else
        {
            // Needs an item selected in oListWindow. Each column is read by the same symbol the
            // properties use.
            oPol = (VO.ListViewItem)XSharp.__Usual.ToObject(XSharp.RT.Functions.Send(Global.Functions.oListWindow, "GetSelectedItem"));
            oDCpopis.Value = XSharp.Core.Functions.AllTrim((string)oPol.GetText(ControlSymbols._popis));
            // Val turns the column text into numbers for the numeric edits, while text columns are
            // only trimmed.
            oDCpoplatok.Value = XSharp.RT.Functions.Val((string)oPol.GetText(ControlSymbols._poplatok));
            oDCcspisu.Value = XSharp.RT.Functions.Val((string)oPol.GetText(ControlSymbols._cspisu));
            oDCpopis1.Value = XSharp.Core.Functions.AllTrim((string)oPol.GetText(ControlSymbols._popis1));
        }
        return XSharp.__Usual._NIL;
    }
}
