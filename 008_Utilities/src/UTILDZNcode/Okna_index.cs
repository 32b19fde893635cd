/*
 * A dialog that records which of its buttons closed it in IndexBUTTON and PodmTried and then ends
 * itself. SetText shows the current PodmTried text and puts the focus on the index button. The
 * values left in those two names are the dialog's only result.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class IndexOkno : DialogWindow
{
	protected SingleLineEdit oDCtheSingleLineEdit1;
	protected PushButton oCCbtnZrusIndex;
	protected PushButton oCCbtnPridajIndex;
	protected PushButton oCCbtnIndex;
	protected FixedText oDCtheFixedText1;
	protected FixedText oDCtxtTriedenie;
	protected FixedText oDCtxtTriedenieTyp;

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnIndex(params __Usual[] _args)
	{
		IndexBUTTON = ""; 			// obnovenie Indexu
		EndDialog();

		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPridajIndex(params __Usual[] _args)
	{
		// This button leaves PodmTried unchanged, so the result differs from btnIndex only by the
		// marker in IndexBUTTON.
		IndexBUTTON = "_Pridaj_index";

		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZrusIndex(params __Usual[] _args)
	{
		// Both btnIndex and btnZrusIndex leave IndexBUTTON empty, so this case can be told apart
		// only by the marker written into PodmTried.
		PodmTried = "_Zrus_index";
		IndexBUTTON = "";

		EndDialog();
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual SetText(params __Usual[] _args)
	{
		// The same string goes to both the edit box and the label, so the controls must already
		// exist when this runs.
		oDCtheSingleLineEdit1.TextValue = PodmTried;
		oDCtxtTriedenieTyp.TextValue = PodmTried;
		oCCbtnIndex.SetFocus();
		return this;
	}
}
