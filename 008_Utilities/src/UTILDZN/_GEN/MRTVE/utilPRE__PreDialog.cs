/*
 * Dialog whose combo box lists "všetky" followed by every entry of G_ZMLUVY. OK copies the chosen
 * text into G_PRE_PRENOS1 and closes the dialog.
 */
using VO;
using XSharp;
using XSharp.Internal;

public partial class DialogPredmetPribevex : DialogWindow
{
    protected ComboBox oDCcmbDovod;
    protected PushButton oCCbtnOK;

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOK(params __Usual[] args)
    {
        // The combo's current text is stored, so the global may hold "všetky" rather than an entry
        // of G_ZMLUVY.
        Global.Functions.G_PRE_PRENOS1 = (string)oDCcmbDovod.CurrentText;
        EndDialog();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnBox(params __Usual[] args)
    {
        string all = "všetky";
        oDCcmbDovod.Clear();
        oDCcmbDovod.AddItem(all);
        // G_ZMLUVY is refilled before it is read, and the loop maps the 1-based counter onto the
        // 0-based indexer.
        Utilities.Functions.NaplnG_Zmluvy();
        for (int i = 1; i <= XSharp.RT.Functions.Len(Global.Functions.G_ZMLUVY); i++)
        {
            oDCcmbDovod.AddItem(Global.Functions.G_ZMLUVY[i - 1]);
        }

        oDCcmbDovod.Value = all;

        return __Usual._NIL;
    }
}
