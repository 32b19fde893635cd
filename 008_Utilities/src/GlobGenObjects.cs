/*
 * Two-field prompt dialog. It returns both trimmed entries in P_DIALOG1 and P_DIALOG2 and copies
 * them into the globals CLIP_DIALOG1 and CLIP_DIALOG2. A true uExtra in PostInit hides the second
 * edit. Cancel is shown by "_NAVRAT" in P_DIALOG1 only.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class DIALOG2 : DialogWindow
{
	protected SingleLineEdit FirstEdit;
	protected SingleLineEdit SecondEdit;
	protected PushButton oCCbtnNavrat;
	protected PushButton OkButton;
	protected FixedText oDCDialog2Txt1;
	protected FixedText oDCDialog2Txt2;

	public string P_DIALOG1;
	public string P_DIALOG2;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		// The marker goes only into the field. Both globals are set to "", so a caller that reads
		// the globals sees empty strings on cancel, not "_NAVRAT".
		P_DIALOG1 = "_NAVRAT";
		P_DIALOG2 = "";
		Global.Functions.CLIP_DIALOG1 = "";
		Global.Functions.CLIP_DIALOG2 = "";
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		// Both edits are read even when the second one is hidden. The globals are copied from the
		// already trimmed fields.
		P_DIALOG1 = XSharp.Core.Functions.AllTrim((string)FirstEdit.TextValue);
		P_DIALOG2 = XSharp.Core.Functions.AllTrim((string)SecondEdit.TextValue);
		Global.Functions.CLIP_DIALOG1 = P_DIALOG1;
		Global.Functions.CLIP_DIALOG2 = P_DIALOG2;
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] args)
	{
		__Usual ox = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		base.Close(ox);
		// Unlike Dialog1, an empty first result becomes the marker whatever the caption is. The
		// globals are left untouched.
		if (Empty(P_DIALOG1))
		{
			P_DIALOG1 = "_NAVRAT";
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		__Usual oParent = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		__Usual uExtra = args == null || args.Length < 2 ? __Usual._NIL : args[1];

		P_DIALOG1 = "";
		P_DIALOG2 = "";
		// A NIL or false uExtra leaves both edits visible. Only a true value hides the second one.
		if (!IsNil(uExtra) && (bool)uExtra)
		{
			SecondEdit.Hide();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "pText1", "pText2" })]
	public virtual __Usual SetText(params __Usual[] args)
	{
		__Usual pText1 = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		__Usual pText2 = args == null || args.Length < 2 ? __Usual._NIL : args[1];
		oDCDialog2Txt1.TextValue = pText1;
		oDCDialog2Txt2.TextValue = pText2;

		return this;
	}

	[ClipperCallingConvention(new string[] { "txt" })]
	public virtual __Usual SetValue1(params __Usual[] args)
	{
		__Usual txt = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		// Writes the edit's Value. The first SetValue1 argument goes to FirstEdit and SetValue2's
		// goes to SecondEdit.
		FirstEdit.Value = txt;

		return this;
	}

	[ClipperCallingConvention(new string[] { "txt" })]
	public virtual __Usual SetValue2(params __Usual[] args)
	{
		__Usual txt = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		SecondEdit.Value = txt;

		return this;
	}
}
