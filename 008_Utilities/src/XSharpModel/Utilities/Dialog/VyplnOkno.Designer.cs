using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;

public partial class VyplnOkno : VO.DialogWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPrepocetNaEuro(params __Usual[] x)
	{
		oDCRadioButtonGroup1.Show();
		this.oCCRadioM.Show();
		this.oCCRadioD.Show();
		this.oCCRadioH.Show();
		oDCRadioButtonGroup2.Show();
		this.oCCRadio2.Show();
		this.oCCRadio3.Show();
		this.oCCRadio4.Show();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnVypln(params __Usual[] x)
	{
		__Usual vyraz = oDCvyraz.TextValue;
		if ((bool) oCCRadioM.Value || (bool) this.oCCRadioD.Value || (bool) this.oCCRadioH.Value)
		{
			if ((bool) this.oCCRadio2.Value || (bool) this.oCCRadio3.Value || (bool) this.oCCRadio4.Value)
			{
			}
			else
			{
				Utilities.Functions.OZT("uPOZORNENIE", "Zadaj počet miest");
				return __Usual._NIL;
			}

			if ((bool) oCCRadioM.Value)
			{
				E_Zaokruhlenie = "M";
			}
			else 
			{
				if ((bool) oCCRadioD.Value)
				{
					E_Zaokruhlenie = "D";
				}
				else 
				{
					if ((bool) oCCRadioH.Value)
					{
						E_Zaokruhlenie = "H";
					}
				}
			}

			if ((bool) oCCRadio2.Value)
			{
				E_PocetMiest = 2;
			}
			else 
			{
				if ((bool) oCCRadio3.Value)
				{
					E_PocetMiest = 3;
				}
				else 
				{
					if ((bool) oCCRadio4.Value)
					{
						E_PocetMiest = 4;
					}
				}
			}

			Global.Functions.PodmVypln = "Euro";
			Global.Functions.VyplnBUTTON = "";
			EndDialog();
			return __Usual._NIL;
		}
		else
		{
			if (!XSharp.RT.Functions.Empty(vyraz))
			{
				Global.Functions.PodmVypln = (string) vyraz;
			}
			Global.Functions.VyplnBUTTON = "";
			EndDialog();
		}

		return this;
	}

	[ClipperCallingConvention(new string[] { "MenoPola" })]
	public virtual __Usual SetText(params __Usual[] x)
	{
		int pcount = x == null ? 0 : x.Length;
		__Usual menopola = pcount < 1 ? __Usual._NIL : x[0];
		oDCtheFixedText1.TextValue = menopola;
		return this;
	}

	protected VO.PushButton oCCbtnPrepocetNaEuro;
	protected VO.RadioButtonGroup oDCRadioButtonGroup1;
	protected VO.RadioButton oCCRadioM;
	protected VO.RadioButton oCCRadioD;
	protected VO.RadioButton oCCRadioH;
	protected VO.RadioButtonGroup oDCRadioButtonGroup2;
	protected VO.RadioButton oCCRadio2;
	protected VO.RadioButton oCCRadio3;
	protected VO.RadioButton oCCRadio4;
	protected VO.FixedText oDCtheFixedText1;
	protected VO.SingleLineEdit oDCvyraz;
	protected VO.PushButton oCCbtnVypln;
	protected VO.FixedText oDCtheFixedText4;
	protected VO.FixedText oDCtheFixedText2;
	protected VO.FixedText oDCtheFixedText5;
	public string E_Zaokruhlenie;
	public int E_PocetMiest;
}
