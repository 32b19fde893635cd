/*
 * Prompt for one whole number. The result goes to P_RODCIS and, unless uExtra was "Daltanix" or
 * "NORRODEX", also to the global G_RODCIS. A result of 0 stands for cancel. Non-numeric text also
 * gives 0, since Val returns 0 for it.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class Dialog : DialogWindow
{
	protected FixedText oDCFixedText1;
	protected SingleLineEdit ReadingEdit;
	protected PushButton oCCdNavrat;
	protected PushButton OkButton;

	public int P_RODCIS;
	protected string P_EXTRA;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual dNavrat(params __Usual[] args)
	{
		P_RODCIS = 0;

		// For these two extras the global is left untouched on both cancel and OK.
		if (__StringEquals(P_EXTRA, "Daltanix") || __StringEquals(P_EXTRA, "NORRODEX"))
		{
		}
		else
		{
			Global.Functions.G_RODCIS = 0;
		}

		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual OnOkClicked(params __Usual[] args)
	{
		if (__StringEquals(P_EXTRA, "Daltanix") || __StringEquals(P_EXTRA, "NORRODEX"))
		{
		}
		else
		{
			Global.Functions.G_RODCIS = (int)Val((string)ReadingEdit.TextValue);
		}

		// The field is always set from the edit, whatever the extra is.
		P_RODCIS = (int)Val((string)ReadingEdit.TextValue);
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		int x0 = args == null ? 0 : args.Length;
		__Usual oParent = x0 >= 1 ? args[0] : __Usual._NIL;
		__Usual uExtra = x0 >= 2 ? args[1] : __Usual._NIL;

		P_RODCIS = 0;
		if (IsNil(uExtra))
		{
			P_EXTRA = "";
		}
		else
		{
			P_EXTRA = (string)uExtra;
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "rc" })]
	public virtual __Usual SetText(params __Usual[] args)
	{
		int x0 = args == null ? 0 : args.Length;
		__Usual rc = x0 < 1 ? __Usual._NIL : args[0];
		// This fills the edit, not the label; SetText1 sets the label.
		ReadingEdit.TextValue = rc;

		return this;
	}

	[ClipperCallingConvention(new string[] { "pTxt" })]
	public virtual __Usual SetText1(params __Usual[] args)
	{
		int x0 = args == null ? 0 : args.Length;
		__Usual pTxt = x0 < 1 ? __Usual._NIL : args[0];
		oDCFixedText1.TextValue = pTxt;

		return this;
	}
}
