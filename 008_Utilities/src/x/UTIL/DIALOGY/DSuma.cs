/*
 * Asks for an amount, plus a month in Soc.dávka mode, and hands the result back through globals
 * and public fields. PostInit resets CLIP_DIALOG1 and NUM_DIALOG and takes the mode from uExtra.
 * btnOK writes the amount to NUM_DIALOG and E_SUMA and sets CLIP_DIALOG2 to OK, while a zero
 * amount also yields the same _NAVRAT as cancelling. SetText can prefill the amount.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class DialogSuma : DialogWindow
{
	protected SingleLineEdit oDCsuma;
	protected PushButton oCCbtnOK;
	protected PushButton oCCbtnNavrat;
	protected SingleLineEdit oDCmesiac;
	protected FixedText oDCtxtZadajMesiac;
	protected FixedText oDCtxtZadajMesiac1;
	public __Float E_SUMA;
	public int e_mesiac;
	protected string P_uExtra;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] x)
	{
		Global.Functions.CLIP_DIALOG1 = "_NAVRAT";
		this.EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] x)
	{
		// NUM_DIALOG gets an int cast of the amount, while E_SUMA keeps the __Float value.
		Global.Functions.NUM_DIALOG = (int)oDCsuma.Value;
		E_SUMA = (__Float)oDCsuma.Value;
		if (XSharp.RT.Functions.__StringEquals(P_uExtra, "Soc.dávka"))
		{
			e_mesiac = (int)oDCmesiac.Value;
		}
		Global.Functions.CLIP_DIALOG2 = "OK";
		// A zero amount counts as cancelling: CLIP_DIALOG1 becomes _NAVRAT even though
		// CLIP_DIALOG2 is already OK.
		if (oDCsuma.Value == 0)
		{
			Global.Functions.CLIP_DIALOG1 = "_NAVRAT";
		}
		this.EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		__Usual uExtra = (x != null && x.Length >= 2) ? x[1] : __Usual._NIL;
		Global.Functions.CLIP_DIALOG1 = "";
		Global.Functions.NUM_DIALOG = 0;
		E_SUMA = (__Float)0;
		// uExtra is cast to string; only in Soc.dávka mode is the month field shown and defaulted
		// to the current month, and only then does btnOK read it.
		P_uExtra = (string)uExtra;
		if (XSharp.RT.Functions.__StringEquals(P_uExtra, "Soc.dávka"))
		{
			oDCmesiac.Show();
			oDCmesiac.Value = XSharp.RT.Functions.Month(XSharp.RT.Functions.Today());
			oDCtxtZadajMesiac.Show();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "rc" })]
	public virtual __Usual SetText(params __Usual[] x)
	{
		__Usual rc = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		oDCsuma.Value = rc;
		return this;
	}
}
