using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;

public partial class SumaDlg : VO.DialogWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnSuma(params __Usual[] x)
	{
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "suma", "oSpec" })]
	public virtual __Usual SetText(params __Usual[] x)
	{
		int pcount = x == null ? 0 : x.Length;
		__Usual suma = pcount < 1 ? __Usual._NIL : x[0];
		oDCSuma.Value = suma;
		return this;
	}

	protected VO.SingleLineEdit oDCSuma;
	protected VO.PushButton oCCbtnSuma;
	protected VO.FixedText oDCtxtSuma;
}
