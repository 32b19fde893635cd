/*
 * Dialog with two modes, chosen by the uExtra string given to PostInit. In "Najom" mode it asks
 * for a month, three amounts and a checkbox. In any other mode it asks for up to four free-text
 * items. Results go to the public E_Dialog4_* fields, and "_NAVRAT" in E_Dialog4_1 marks a cancel.
 * SetValue reads P_Extra, so it must be called after PostInit has set the mode.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class DIALOG4 : DialogWindow
{
	protected SingleLineEdit ItemEdit1;
	protected SingleLineEdit ItemEdit2;
	protected SingleLineEdit ItemEdit3;
	protected SingleLineEdit ItemEdit4;
	protected PushButton oCCbtnNavrat;
	protected PushButton OkButton;
	protected FixedText oDCFixedText1;
	protected FixedText oDCFixedText2;
	protected FixedText oDCFixedText3;
	protected FixedText oDCFixedText4;
	protected SingleLineEdit MonthEdit;
	protected SingleLineEdit WaterEdit;
	protected SingleLineEdit SewerEdit;
	protected SingleLineEdit ExtraFeeEdit;
	protected CheckBox oDCchkIbaZostava;
	public string E_Dialog4_1;
	public string E_Dialog4_2;
	public string E_Dialog4_3;
	public string E_Dialog4_4;

	/// <summary>
	/// E_Dialog4_5 to E_Dialog4_8 are filled only by a "Najom" OK that passes the checks below.
	/// </summary>
	public int E_Dialog4_5; // MESIAC
	public __Float E_Dialog4_6; // VODNE
	public __Float E_Dialog4_7; // STOCNE
	public __Float E_Dialog4_8; // SRAZKOVA

	/// <summary>
	/// Holds the mode. It is "" when uExtra is NIL, otherwise uExtra cast to a string.
	/// </summary>
	protected string P_Extra;
	public bool P_IbaZostava;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNavrat(params __Usual[] args)
	{
		// Cancel sets only E_Dialog4_1. The other result fields keep whatever values they already
		// had.
		E_Dialog4_1 = "_NAVRAT";
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		if (__StringEquals(P_Extra, "Najom"))
		{
			// The month must be between 1 and 12. For 13, the message shows "13", since Str pads
			// the number and AllTrim strips it. The return leaves the dialog open.
			if (MonthEdit.Value < 1 || MonthEdit.Value > 12)
			{
				Utilities.Functions.OZT("Chyba", "Neplatný zadaný mesiac " + XSharp.Core.Functions.AllTrim(Str(MonthEdit.Value)));
				return this;
			}
			// Empty is true for zero, so an amount of 0 is rejected as not entered, just like a
			// blank one.
			if (Empty(WaterEdit.Value) || Empty(SewerEdit.Value) || Empty(ExtraFeeEdit.Value))
			{
				Utilities.Functions.OZT("Chyba", "Nezadané vodné/stočné");
				return this;
			}
			E_Dialog4_5 = (int)MonthEdit.Value;
			E_Dialog4_6 = (__Float)WaterEdit.Value;
			E_Dialog4_7 = (__Float)SewerEdit.Value;
			E_Dialog4_8 = (__Float)ExtraFeeEdit.Value;
			// "Najom" in E_Dialog4_1 tells the caller that this mode succeeded, as opposed to
			// "_NAVRAT".
			E_Dialog4_1 = "Najom";
			P_IbaZostava = (bool)oDCchkIbaZostava.Value;
		}
		else
		{
			// All four edits are read, including any that SetValue hid. Each value is trimmed at
			// both ends.
			E_Dialog4_1 = XSharp.Core.Functions.AllTrim((string)ItemEdit1.TextValue);
			E_Dialog4_2 = XSharp.Core.Functions.AllTrim((string)ItemEdit2.TextValue);
			E_Dialog4_3 = XSharp.Core.Functions.AllTrim((string)ItemEdit3.TextValue);
			E_Dialog4_4 = XSharp.Core.Functions.AllTrim((string)ItemEdit4.TextValue);
		}
		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] args)
	{
		__Usual ox = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		base.Close(ox);
		// An empty first result becomes the cancel marker. That covers a result never set and a
		// free-text OK with a blank first item.
		if (Empty(E_Dialog4_1))
		{
			E_Dialog4_1 = "_NAVRAT";
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		__Usual oParent = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		__Usual uExtra = args == null || args.Length < 2 ? __Usual._NIL : args[1];

		if (IsNil(uExtra))
		{
			P_Extra = "";
		}
		else
		{
			P_Extra = (string)uExtra;
		}
		// Clears the first result and the checkbox flag, so state from an earlier showing does not
		// carry over.
		E_Dialog4_1 = "";
		oDCchkIbaZostava.Value = false;
		P_IbaZostava = false;
		if (__StringEquals(P_Extra, "Najom"))
		{
			// In this mode the four item edits are hidden but their labels are not.
			ItemEdit1.Hide();
			ItemEdit2.Hide();
			ItemEdit3.Hide();
			ItemEdit4.Hide();
			Caption = "Zadaj mesiac a sumu vodné/stočné";
		}
		else
		{
			ItemEdit1.Value = "";
			ItemEdit2.Value = "";
			ItemEdit3.Value = "";
			ItemEdit4.Value = "";
			// The checkbox matters only in "Najom" mode, so it is hidden here.
			oDCchkIbaZostava.Hide();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "rc", "rc2", "rc3", "rc4" })]
	public virtual __Usual SetText(params __Usual[] args)
	{
		int x0 = args == null ? 0 : args.Length;
		__Usual rc = x0 < 1 ? __Usual._NIL : args[0];
		__Usual rc2 = x0 < 2 ? __Usual._NIL : args[1];
		__Usual rc3 = x0 < 3 ? __Usual._NIL : args[2];
		__Usual rc4 = x0 < 4 ? __Usual._NIL : args[3];

		// A label changes only when its argument is given. A NIL argument keeps the current text.
		if (!IsNil(rc))
		{
			oDCFixedText1.TextValue = rc;
		}
		if (!IsNil(rc2))
		{
			oDCFixedText2.TextValue = rc2;
		}
		if (!IsNil(rc3))
		{
			oDCFixedText3.TextValue = rc3;
		}
		if (!IsNil(rc4))
		{
			oDCFixedText4.TextValue = rc4;
		}

		return this;
	}

	[ClipperCallingConvention(new string[] { "txt", "txt2", "txt3", "txt4" })]
	public virtual __Usual SetValue(params __Usual[] args)
	{
		int x0 = args == null ? 0 : args.Length;
		__Usual txt = x0 < 1 ? __Usual._NIL : args[0];
		__Usual txt2 = x0 < 2 ? __Usual._NIL : args[1];
		__Usual txt3 = x0 < 3 ? __Usual._NIL : args[2];
		__Usual txt4 = x0 < 4 ? __Usual._NIL : args[3];

		if (__StringEquals(P_Extra, "Najom"))
		{
			// In "Najom" mode all four values are assigned as given, NIL included, in the order
			// month, water, sewer, extra fee.
			MonthEdit.Value = txt;
			WaterEdit.Value = txt2;
			SewerEdit.Value = txt3;
			ExtraFeeEdit.Value = txt4;
		}
		else
		{
			if (!IsNil(txt))
			{
				ItemEdit1.Value = txt;
			}
			if (!IsNil(txt2))
			{
				ItemEdit2.Value = txt2;
			}
			else
			{
				ItemEdit2.Hide();
				oDCFixedText2.Hide();
			}
			if (!IsNil(txt3))
			{
				ItemEdit3.Value = txt3;
			}
			else
			{
				ItemEdit3.Hide();
				oDCFixedText3.Hide();
			}
			if (!IsNil(txt4))
			{
				ItemEdit4.Value = txt4;
			}
			else
			{
				ItemEdit4.Hide();
				oDCFixedText4.Hide();
			}
		}
		return this;
	}
}
