/*
 * Single-line prompt dialog. It returns the trimmed entry in P_DIALOG1 and copies it into the
 * global CLIP_DIALOG1, with "_NAVRAT" marking a cancel. PostInit clears the result, SetText and
 * SetValue fill the label and the edit, and btnOK checks the entry according to the current
 * Caption.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class Dialog1 : DialogWindow
{
	protected SingleLineEdit oDCtheSingleLineEdit1;
	protected PushButton oCCbtnNavrat;
	protected FixedText oDCFixedText1;
	protected PushButton OkButton;

	public string P_DIALOG1;
	public string P_DIALOG2;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		// Cancel writes the marker into both the field and the global, so a caller reading either
		// one sees the same result.
		P_DIALOG1 = "_NAVRAT";
		Global.Functions.CLIP_DIALOG1 = "_NAVRAT";
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		P_DIALOG1 = XSharp.Core.Functions.AllTrim((string)oDCtheSingleLineEdit1.TextValue);
		Global.Functions.CLIP_DIALOG1 = XSharp.Core.Functions.AllTrim((string)oDCtheSingleLineEdit1.TextValue);
		P_DIALOG2 = "OK";

		// An empty entry counts as a cancel, except under the caption "Zadaj heslo", where an
		// empty string stays a valid answer.
		if (Empty(P_DIALOG1) && !__Usual.__InexactEquals(Caption, "Zadaj heslo"))
		{
			P_DIALOG1 = "_NAVRAT";
			Global.Functions.CLIP_DIALOG1 = "_NAVRAT";
		}

		if (__Usual.__InexactEquals(Caption, "Zadaj sekciu"))
		{
			// Under "Zadaj sekciu", only A, B, C or D are accepted. An entry such as "E" calls
			// OZT, clears the edit and sets the marker. The early return skips EndDialog, so the
			// dialog stays open for another try.
			if (!__StringEquals(XSharp.Core.Functions.AllTrim(P_DIALOG1), "A") && !__StringEquals(XSharp.Core.Functions.AllTrim(P_DIALOG1), "B") && !__StringEquals(XSharp.Core.Functions.AllTrim(P_DIALOG1), "C") && !__StringEquals(XSharp.Core.Functions.AllTrim(P_DIALOG1), "D"))
			{
				Utilities.Functions.OZT("Nesprávna sekcia", "Povolené sekcie sú A,B,C,D");
				oDCtheSingleLineEdit1.TextValue = "";
				P_DIALOG1 = "_NAVRAT";
				Global.Functions.CLIP_DIALOG1 = "_NAVRAT";
				return this;
			}
		}

		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] args)
	{
		__Usual ox = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		base.Close(ox);
		// After the base close, an empty result becomes the marker unless the caption is "Zadaj
		// heslo". Only the field changes here; CLIP_DIALOG1 keeps its last value.
		if (Empty(P_DIALOG1))
		{
			if (!__Usual.__InexactEquals(Caption, "Zadaj heslo"))
			{
				P_DIALOG1 = "_NAVRAT";
			}
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		__Usual oParent = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		__Usual uExtra = args == null || args.Length < 2 ? __Usual._NIL : args[1];

		P_DIALOG1 = "";
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "rc" })]
	public virtual __Usual SetText(params __Usual[] args)
	{
		__Usual rc = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		oDCFixedText1.TextValue = rc;

		return this;
	}

	[ClipperCallingConvention(new string[] { "rc" })]
	public virtual __Usual SetValue(params __Usual[] args)
	{
		__Usual rc = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		oDCtheSingleLineEdit1.TextValue = rc;

		return this;
	}
}
