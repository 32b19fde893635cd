/*
 * Implements a modal dialog that stores the user's choice in eDialogPrepocet and then closes:
 * "Navrat" from the return button, or "Vsetky"/"IbaRozne" from OK depending on the radio buttons.
 * PostInit preselects the IbaRozne radio button and can show an extra value, while IbaKOntrola
 * hides the choice controls and retitles the dialog.
 */
using XSharp;
using System.Runtime.CompilerServices;

public partial class DialogPrepocet : VO.DialogWindow
{
    protected VO.RadioButton oCCRadioIbaRozne;
    protected VO.RadioButton oCCRadioVsetky;
    protected VO.PushButton BtnOk;
    protected VO.PushButton oCCbtnNavrat;
    protected VO.GroupBox oDCGroupBox1;
    protected VO.FixedText oDCtxtPoplatok;
    protected VO.FixedText oDCtxtPrepocet;
    public string eDialogPrepocet;
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNavrat([CompilerGenerated] params __Usual[] x)
    {
        // The result is set before EndDialog so it is already in place when the dialog closes.
        this.eDialogPrepocet = "Navrat";
        EndDialog();
        return __Usual.op_Implicit((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOK([CompilerGenerated] params __Usual[] x)
    {
        // Only the Vsetky button is tested, so any other state, including neither button selected,
        // gives "IbaRozne".
        bool vsetky = oCCRadioVsetky.Value;
        if (vsetky)
        {
            this.eDialogPrepocet = "Vsetky";
        }
        else
        {
            this.eDialogPrepocet = "IbaRozne";
        }
        EndDialog();
        return __Usual.op_Implicit((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual IbaKOntrola([CompilerGenerated] params __Usual[] x)
    {
        // The radio buttons are only hidden, so OK still reports from their current state.
        oCCRadioIbaRozne.Hide();
        oCCRadioVsetky.Hide();
        oDCGroupBox1.Hide();
        this.Caption = "Kontrola prepočtu";
        oDCtxtPrepocet.Caption = "Kontrola prepočtu";
        return __Usual.op_Implicit((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
    public override __Usual PostInit([CompilerGenerated] params __Usual[] x)
    {
        // Arguments are positional, and any missing argument stays NIL.
        int argCount = x is null ? 0 : x.Length;
        var oParent = __Usual._NIL;
        if (argCount >= 1)
            oParent = x[0];
        var uExtra = __Usual._NIL;
        if (argCount >= 2)
            uExtra = x[1];

        this.oCCRadioIbaRozne.Value = true;
        // Without a second argument, the fee text keeps its existing value.
        if (__Usual.__InexactNotEquals(uExtra, __Usual._NIL))
        {
            oDCtxtPoplatok.Value = uExtra;
        }
        return __Usual._NIL;
    }

}
