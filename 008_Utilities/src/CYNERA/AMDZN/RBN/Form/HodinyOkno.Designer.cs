using System;
using System.Windows.Forms;

using VO;

using XSharp;
using static XSharp.Core.Functions;

public partial class HodinyOkno : DialogWindow
{
    protected FixedText oDCFixedText1;
	protected FixedText oDCFixedText2;
	
	[XSharp.Internal.ClipperCallingConvention(new string[] { "txt1", "txt2" })]
	public virtual __Usual Info(params __Usual[] __VarParams) { var x=new __Usual[__VarParams == null ? 0 : __VarParams.Length];  if (__VarParams != null) __VarParams.CopyTo(x,0);
	
		__Usual txt1 = x.Length < 1 ? __Usual._NIL : x[1-1];
		__Usual txt2 = x.Length < 2 ? __Usual._NIL : x[2-1];
		
		this.Show();
		if (txt1 != __Usual._NIL)
		{
			oDCFixedText1.TextValue = txt1;
		}
		else
		{
			oDCFixedText1.TextValue = Time();
		}
		if (txt2 != __Usual._NIL)
		{
			oDCFixedText2.TextValue = txt2;
		}
		else
		{
			oDCFixedText2.TextValue = Time();
		}
		
		SetFocus();
		
		return this;
	}
}
