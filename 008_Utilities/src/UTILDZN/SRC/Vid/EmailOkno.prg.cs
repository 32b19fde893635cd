/*
 * Email compose dialog. NaplnOkno pre-fills the fields and an attachment list from its arguments
 * and resets E_Send. btnSend copies the possibly edited field values into the public E_ fields,
 * sets E_Send and closes. A caller reads E_Send after the dialog closes to learn whether to send.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public partial class EmailOkno : DialogWindow
{
	protected SingleLineEdit oDCEmailFrom;
	protected SingleLineEdit oDCEmailTo;
	protected SingleLineEdit oDCEmailSubject;
	protected MultiLineEdit oDCEmailText;
	protected FixedText oDCFixedText1;
	protected FixedText oDCFixedText2;
	protected FixedText oDCFixedText3;
	protected PushButton oCCbtnSend;
	protected MultiLineEdit oDCEmailPrilohy;
	protected FixedText oDCFixedText4;
	/// <summary>
	/// E_Send stays false after NaplnOkno unless btnSend runs.
	/// </summary>
	public bool E_Send;
	public string E_FROM;
	public string E_TO;
	public string E_SUBJECT;
	public string E_TEXT;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnSend(params __Usual[] args)
	{
		E_Send = true;
		E_FROM = (string)oDCEmailFrom.Value;
		E_TO = (string)oDCEmailTo.Value;
		E_SUBJECT = (string)oDCEmailSubject.Value;
		E_TEXT = (string)oDCEmailText.Value;
		EndDialog();
		return new __Usual(this);
	}

	[ClipperCallingConvention(new string[] { "pSubject", "pEmailFrom", "pEmailTo", "pText", "aPrilohy" })]
	public virtual __Usual NaplnOkno(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual pSubject = argCount < 1 ? __Usual._NIL : args[0];
		__Usual pEmailFrom = argCount < 2 ? __Usual._NIL : args[1];
		__Usual pEmailTo = argCount < 3 ? __Usual._NIL : args[2];
		__Usual pText = argCount < 4 ? __Usual._NIL : args[3];
		__Usual aPrilohy = argCount < 5 ? __Usual._NIL : args[4];
		string cStr;
		uint nI;
		// Attachment items are joined, each followed by CRLF; two items a and b give "a\r\nb\r\n".
		// The counter is 1-based against Len, while the indexer is 0-based. btnSend does not read
		// this list back.
		if (!aPrilohy.IsNil)
		{
			cStr = "";
			nI = 1;
			while (nI <= Len(aPrilohy))
			{
				cStr = (string)(cStr + (((IIndexer)aPrilohy)[(int)nI - 1] + "\r\n"));
				nI++;
			}
			oDCEmailPrilohy.Value = cStr;
		}
		E_Send = false;
		oDCEmailFrom.Value = pEmailFrom;
		oDCEmailTo.Value = pEmailTo;
		oDCEmailSubject.Value = pSubject;
		oDCEmailText.Value = pText;
		// When GEmailStatus equals "TEST", only the send button's caption changes to "TEST".
		if (__StringEquals(Global.Functions.GEmailStatus, "TEST"))
		{
			oCCbtnSend.Caption = "TEST";
		}
		return new __Usual(this);
	}
}
