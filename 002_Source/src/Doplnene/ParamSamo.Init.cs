// Added for the port (part 002): the constructors of the PARAMSAMO list ParamSamoPnl and its edit dialog ParamSamoDlg
// (the VO window editor made them; the first commit has none), with the controls their code declares, and the
// registry settings dialog DialogPosta that ParamOkno.btnDialogPosta opens (missing from the first commit; its
// exported values are what btnDialogPosta reads: E_TypZasielky ("Návrat" = cancelled), E_Postovne, E_DruhMedia,
// E_REG_ID, E_REG_ZNACKA, E_spis_cispristup, E_spis_pristup).
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class ParamSamoPnl : DataDialog
{
	// VO: Init(oWindow, iCtlID, oServer, uExtra) — btnParamSamo: new ParamSamoPnl(this, NIL, NIL, "[ParamSamo]")
	public ParamSamoPnl(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ParamSamoPnl")
	{
		// The list fills the left part, and the buttons form a column at x=640 with a 32-pixel
		// pitch (10, 42, 74, 106); Opustiť sits at 364, so its bottom (364+26=390) lines up with
		// the list's bottom (10+380).
		oDCCiselnikList = new ListView(this, "CiselnikList", new Point(10, 10), new Dimension(620, 380));
		oCCbtnPridat = new PushButton(this, "btnPridat", new Point(640, 10), new Dimension(110, 26), "Pridať");
		oCCbtnUpravit = new PushButton(this, "btnUpravit", new Point(640, 42), new Dimension(110, 26), "Upraviť");
		oCCbtnVymazat = new PushButton(this, "btnVymazat", new Point(640, 74), new Dimension(110, 26), "Vymazať");
		oCCbtnZoznam = new PushButton(this, "btnZoznam", new Point(640, 106), new Dimension(110, 26), "Zoznam kódov");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(640, 364), new Dimension(110, 26), "Opustiť");
		// The size is set after the controls, leaving a 30-pixel margin right of the button column
		// (640+110=750, window 780).
		Size = new Dimension(780, 440);
		// PostInit gets the four VO Init arguments in their order, and each one the caller left
		// out becomes NIL; new ParamSamoPnl(this) passes only the owner, which the base
		// constructor also received from args[0].
		PostInit(args.Length > 0 ? args[0] : __Usual._NIL, args.Length > 1 ? args[1] : __Usual._NIL, args.Length > 2 ? args[2] : __Usual._NIL, args.Length > 3 ? args[3] : __Usual._NIL);
	}
}

public partial class ParamSamoDlg : DataDialog
{
	// VO: Init(oWindow, iCtlID, oServer, uExtra) — OpenParamSamoDlg: new ParamSamoDlg(this, NIL, NIL, cCaption)
	public ParamSamoDlg(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ParamSamoDlg")
	{
		// The rows of this dialog are 30 pixels apart (10, 40, 70, 100), with each label 2 pixels
		// lower than its field.
		oDCtxt_kod = new FixedText(this, "txt_kod", new Point(10, 12), new Dimension(80, 20), "Kód");
		// The combo's height of 200, against 22 for the edits, is the room for its dropped list.
		oDCkod = new ComboBox(this, "kod", new Point(94, 10), new Dimension(240, 200));
		oDCtxt_hodnota = new FixedText(this, "txt_hodnota", new Point(10, 42), new Dimension(80, 20), "Hodnota");
		oDChodnota = new SingleLineEdit(this, "hodnota", new Point(94, 40), new Dimension(240, 22));
		oDCtxt_popis1 = new FixedText(this, "txt_popis1", new Point(10, 72), new Dimension(80, 20), "Popis");
		oDCpopis = new SingleLineEdit(this, "popis", new Point(94, 70), new Dimension(400, 22));
		// The ID edit gets a row of its own, though it is hidden at once below.
		oDCID = new SingleLineEdit(this, "ID", new Point(94, 100), new Dimension(80, 22));
		// Hidden, the ID control still exists under the name "ID", so the dialog's code can keep
		// the row's identity in it without the user seeing or editing it.
		oDCID.Hide();
		// The buttons stand below the last row; OK's click goes to the dialog method btnOk.
		oCCbtnOK = new PushButton(this, "btnOk", new Point(94, 130), new Dimension(110, 26), "OK");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(212, 130), new Dimension(110, 26), "Opustiť");
		Size = new Dimension(530, 210);
		// The arguments go to PostInit as in ParamSamoPnl, with each missing one becoming NIL.
		PostInit(args.Length > 0 ? args[0] : __Usual._NIL, args.Length > 1 ? args[1] : __Usual._NIL, args.Length > 2 ? args[2] : __Usual._NIL, args.Length > 3 ? args[3] : __Usual._NIL);
	}
}

public partial class DialogPosta : DialogWindow
{
	/// <summary>
	/// The starting value is the cancel marker, so a caller that reads the fields after the dialog
	/// closed some way other than OK sees "Návrat"; only btnOK replaces it.
	/// </summary>
	public __Usual E_TypZasielky = "Návrat";
	/// <summary>
	/// The defaults below are what the caller reads after a cancel, because btnNavrat changes only
	/// E_TypZasielky.
	/// </summary>
	public __Usual E_Postovne = (__Float)0;
	public __Usual E_DruhMedia = "";
	public __Usual E_REG_ID = "";
	public __Usual E_REG_ZNACKA = "";
	public __Usual E_spis_cispristup = 0;
	public __Usual E_spis_pristup = 0;

	/// <summary>
	/// The six edits are created by Pole in the constructor and read back by btnOK.
	/// </summary>
	protected SingleLineEdit oDCTypZasielky, oDCPostovne, oDCDruhMedia, oDCREG_ZNACKA, oDCspis_cispristup, oDCspis_pristup;

	// new DialogPosta(oOwner, "ParamOkno"): the values shown are the current ones (preddef_posta, the file's spis)
	public DialogPosta(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DialogPosta", true)
	{
		Caption = "Registratúra - nastavenie";
		// The filter "1=1" puts no condition on preddef_posta; the value is trimmed text shown in
		// row 0.
		oDCTypZasielky = Pole("TypZasielky", "Typ zásielky", 0, AllTrim(AsString(Utilities.Functions.SelectValueString("preddef_posta", "TypZasielky", "1=1"))));
		oDCPostovne = Pole("Postovne", "Poštovné", 1, Utilities.Functions.SelectValueNumeric("preddef_posta", "postovne", "1=1"));
		oDCDruhMedia = Pole("DruhMedia", "Druh média", 2, AllTrim(AsString(Utilities.Functions.SelectValueString("preddef_posta", "DruhMedia", "1=1"))));
		// The registry mark always starts empty, unlike the other fields, which show stored
		// values.
		oDCREG_ZNACKA = Pole("REG_ZNACKA", "Reg. značka", 3, "");
		oDCspis_cispristup = Pole("spis_cispristup", "Spis (poplatok)", 4, Global.Functions.G_SPIS_CISPRISTUP);
		oDCspis_pristup = Pole("spis_pristup", "Spis (používateľ)", 5, Global.Functions.G_SPIS_PRISTUP);
		// Neither button is kept in a field; their names are the names of the methods btnOK and
		// btnNavrat below.
		new PushButton(this, "btnOK", new Point(130, 200), new Dimension(100, 26), "OK");
		new PushButton(this, "btnNavrat", new Point(240, 200), new Dimension(100, 26), "Návrat");
		Size = new Dimension(380, 270);
	}

	/// <summary>
	/// Builds one row: label and edit with the same 30-pixel pitch per nRiadok. For example, row 5
	/// puts the label at y=162 and the edit at y=160, just above the buttons at 200.
	/// </summary>
	SingleLineEdit Pole(string cName, string cCaption, int nRiadok, __Usual uValue)
	{
		new FixedText(this, "txt" + cName, new Point(10, 12 + nRiadok * 30), new Dimension(116, 20), cCaption);
		var oEdit = new SingleLineEdit(this, cName, new Point(130, 10 + nRiadok * 30), new Dimension(210, 22));
		oEdit.Value = uValue;
		return oEdit;
	}

	public virtual __Usual btnOK(params __Usual[] u)
	{
		// Text fields are trimmed, and the numeric ones go through Val, so text that is not a
		// number reads as 0; for example, "12.50" gives 12.5 for E_Postovne.
		E_TypZasielky = AllTrim(AsString(oDCTypZasielky.Value));
		E_Postovne = (__Float)Val(AsString(oDCPostovne.Value));
		E_DruhMedia = AllTrim(AsString(oDCDruhMedia.Value));
		E_REG_ZNACKA = AllTrim(AsString(oDCREG_ZNACKA.Value));
		E_spis_cispristup = (int)Val(AsString(oDCspis_cispristup.Value));
		E_spis_pristup = (int)Val(AsString(oDCspis_pristup.Value));
		// EndDialog(1) marks OK, while btnNavrat ends with 0; the exported fields are set before
		// it.
		EndDialog(1);
		return this;
	}

	public virtual __Usual btnNavrat(params __Usual[] u)
	{
		// Only the marker is reset; the other exported fields keep the values they already had.
		E_TypZasielky = "Návrat";
		EndDialog(0);
		return this;
	}
}
