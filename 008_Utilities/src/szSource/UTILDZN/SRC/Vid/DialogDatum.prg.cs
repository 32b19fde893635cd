/*
 * Date-picker dialog whose OK button stores the calendar's text value in eDialogDatum and closes.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class DialogDatum : DialogWindow
{
	protected MonthCalendar oDCMonthCalendar1;
	protected PushButton oCCbtnOK;
	public string eDialogDatum;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOK(params __Usual[] args)
	{
		eDialogDatum = (string)oDCMonthCalendar1.TextValue;
		EndDialog();
		return new __Usual(this);
	}
}
