// Part 008 (Utilities): the window constructors the VO window editor made (not in the first commit): the controls each
// window's code uses, in the order they stand (VO.Layout.Arrange places them: each label beside its field, worded from
// the code's names where the code gives no caption; the buttons in a row below), its sub-window and menu, then PostInit.
using XSharp;
using VO;

public partial class HodinyOkno
{
	/// <summary>
	/// Builds a window with two labels, both with empty captions, and passes no field-caption pairs
	/// to Arrange, so Arrange gets only the window and 1. The base call gets false as its third
	/// argument, as InfoPanel, ProgressOkno and RtfHelp do, whereas the dialogs in this file pass
	/// true. Only the first two caller arguments are forwarded to PostInit.
	/// </summary>
	public HodinyOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "HodinyOkno", false)
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		// Arrange runs after both labels exist, because it places the controls the window already
		// holds; a control created after this call would be left out of the layout pass.
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class SplatkovyKalendar
{
	/// <summary>
	/// A data window with a description edit and twelve instalment date edits, datspl1 to datspl12,
	/// each also shown as a browse column of the same field name. It takes up to four caller
	/// arguments: the owner, a second value, an optional server at index 2 and a fourth value, and
	/// passes all four to PostInit.
	/// </summary>
	public SplatkovyKalendar(params __Usual[] args) : base(VoArgs.Arg(args, 0), "SplatkovyKalendar")
	{
		oDCpopis = new SingleLineEdit(this, "popis");
		// FixedText1 to FixedText13 are created with empty captions and none of them is named in
		// the Arrange call below, which gives its own caption text for each edit instead.
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCdatspl1 = new SingleLineEdit(this, "datspl1");
		oDCdatspl2 = new SingleLineEdit(this, "datspl2");
		oDCdatspl3 = new SingleLineEdit(this, "datspl3");
		oDCdatspl4 = new SingleLineEdit(this, "datspl4");
		oDCdatspl5 = new SingleLineEdit(this, "datspl5");
		oDCdatspl6 = new SingleLineEdit(this, "datspl6");
		oDCdatspl7 = new SingleLineEdit(this, "datspl7");
		oDCdatspl8 = new SingleLineEdit(this, "datspl8");
		oDCdatspl9 = new SingleLineEdit(this, "datspl9");
		oDCdatspl10 = new SingleLineEdit(this, "datspl10");
		oDCdatspl11 = new SingleLineEdit(this, "datspl11");
		oDCdatspl12 = new SingleLineEdit(this, "datspl12");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "");
		oDCFixedText4 = new FixedText(this, "FixedText4", null, null, "");
		oDCFixedText5 = new FixedText(this, "FixedText5", null, null, "");
		oDCFixedText6 = new FixedText(this, "FixedText6", null, null, "");
		oDCFixedText7 = new FixedText(this, "FixedText7", null, null, "");
		oDCFixedText8 = new FixedText(this, "FixedText8", null, null, "");
		oDCFixedText9 = new FixedText(this, "FixedText9", null, null, "");
		oDCFixedText10 = new FixedText(this, "FixedText10", null, null, "");
		oDCFixedText11 = new FixedText(this, "FixedText11", null, null, "");
		oDCFixedText12 = new FixedText(this, "FixedText12", null, null, "");
		oDCFixedText13 = new FixedText(this, "FixedText13", null, null, "");
		// The list is read in pairs, field name then caption: popis gets "Popis" and datspl1 to
		// datspl12 get "1. splátka" to "12. splátka", so thirteen edits are labelled. Arrange runs
		// before any browse column exists.
		VO.Layout.Arrange(this, 2, "popis", "Popis", "datspl1", "1. splátka", "datspl2", "2. splátka", "datspl3", "3. splátka",
			"datspl4", "4. splátka", "datspl5", "5. splátka", "datspl6", "6. splátka", "datspl7", "7. splátka", "datspl8", "8. splátka",
			"datspl9", "9. splátka", "datspl10", "10. splátka", "datspl11", "11. splátka", "datspl12", "12. splátka");
		// Every column here gets 12 as its first argument and an upper-case field name. The browse
		// shows the columns in AddColumn order, POPIS then DATSPL1 to DATSPL12, which matches the
		// order of the edits; moving an AddColumn call reorders the browse.
		oDBPOPIS = new DataColumn(12, "POPIS");
		this.Browser.AddColumn(oDBPOPIS);
		oDBDATSPL1 = new DataColumn(12, "DATSPL1");
		this.Browser.AddColumn(oDBDATSPL1);
		oDBDATSPL2 = new DataColumn(12, "DATSPL2");
		this.Browser.AddColumn(oDBDATSPL2);
		oDBDATSPL3 = new DataColumn(12, "DATSPL3");
		this.Browser.AddColumn(oDBDATSPL3);
		oDBDATSPL4 = new DataColumn(12, "DATSPL4");
		this.Browser.AddColumn(oDBDATSPL4);
		oDBDATSPL5 = new DataColumn(12, "DATSPL5");
		this.Browser.AddColumn(oDBDATSPL5);
		oDBDATSPL6 = new DataColumn(12, "DATSPL6");
		this.Browser.AddColumn(oDBDATSPL6);
		oDBDATSPL7 = new DataColumn(12, "DATSPL7");
		this.Browser.AddColumn(oDBDATSPL7);
		oDBDATSPL8 = new DataColumn(12, "DATSPL8");
		this.Browser.AddColumn(oDBDATSPL8);
		oDBDATSPL9 = new DataColumn(12, "DATSPL9");
		this.Browser.AddColumn(oDBDATSPL9);
		oDBDATSPL10 = new DataColumn(12, "DATSPL10");
		this.Browser.AddColumn(oDBDATSPL10);
		oDBDATSPL11 = new DataColumn(12, "DATSPL11");
		this.Browser.AddColumn(oDBDATSPL11);
		oDBDATSPL12 = new DataColumn(12, "DATSPL12");
		this.Browser.AddColumn(oDBDATSPL12);
		// Use is called only when the caller passed a non-NIL third argument. Otherwise it is
		// skipped, and PostInit still receives that NIL third argument unchanged.
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		// PostInit comes last, after the controls, the layout, the browse columns and any server
		// set by Use, so code in it can rely on all of them being there.
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class CisUlicOkno
{
	/// <summary>
	/// The street register window: edits for street, orientation numbers, postal code, post office,
	/// description and id, a hidden street id with its label, a search field in a group box, the
	/// CisUlicList sub-window and two rows of buttons. Up to four caller arguments are taken and
	/// all of them reach PostInit.
	/// </summary>
	public CisUlicOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisUlicOkno")
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "Ulica");
		oDCUlica = new SingleLineEdit(this, "Ulica");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "Orient. čísla");
		oDCorient = new SingleLineEdit(this, "orient");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "PSČ");
		oDCpsc = new SingleLineEdit(this, "psc");
		oDCFixedText4 = new FixedText(this, "FixedText4", null, null, "Pošta");
		oDCMesto = new SingleLineEdit(this, "Mesto");
		oDCPopis = new SingleLineEdit(this, "Popis");
		oDCId = new SingleLineEdit(this, "Id");
		oDCtxtId_Ulica = new FixedText(this, "txtId_Ulica", null, null, "Id ulice");
		oDCid_ulica = new SingleLineEdit(this, "id_ulica");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", null, null, "Hľadanie");
		oDCPoleHladaj = new SingleLineEdit(this, "PoleHladaj");
		// The sub-window is built with this window as its owner. It sits between the search field
		// and the buttons in creation order.
		oSFCisUlicList = new CisUlicList(this, "CisUlicList");
		oCCBtnHladat = new PushButton(this, "BtnHladat", null, null, "Hľadaj");
		oCCBtnHladatDalej = new PushButton(this, "BtnHladatDalej", null, null, "Hľadaj ďalej");
		oCCbtnOk = new PushButton(this, "btnOk", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		oCCbtnPridat = new PushButton(this, "btnPridat", null, null, "Pridať");
		oCCbtnUpravit = new PushButton(this, "btnUpravit", null, null, "Upraviť");
		oCCbtnVymazat = new PushButton(this, "btnVymazat", null, null, "Vymazať");
		oCCbtnZoznam = new PushButton(this, "btnZoznam", null, null, "Zoznam");
		// Eight browse columns are added, in the order ULICA, ORIENT, PSC, ID_ULICA, ID, MESTO,
		// POPIS, POLEHLADAJ; the search edit PoleHladaj also has a column of its own name.
		oDBULICA = new DataColumn(12, "ULICA");
		this.Browser.AddColumn(oDBULICA);
		oDBORIENT = new DataColumn(12, "ORIENT");
		this.Browser.AddColumn(oDBORIENT);
		oDBPSC = new DataColumn(12, "PSC");
		this.Browser.AddColumn(oDBPSC);
		oDBID_ULICA = new DataColumn(12, "ID_ULICA");
		this.Browser.AddColumn(oDBID_ULICA);
		oDBID = new DataColumn(12, "ID");
		this.Browser.AddColumn(oDBID);
		oDBMESTO = new DataColumn(12, "MESTO");
		this.Browser.AddColumn(oDBMESTO);
		oDBPOPIS = new DataColumn(12, "POPIS");
		this.Browser.AddColumn(oDBPOPIS);
		oDBPOLEHLADAJ = new DataColumn(12, "POLEHLADAJ");
		this.Browser.AddColumn(oDBPOLEHLADAJ);
		// The hidden controls are still created and assigned, so code that refers to oDCid_ulica,
		// oDCtxtId_Ulica, oCCbtnZoznam or oCCbtnOk finds a control rather than null.
		oDCid_ulica.Hide();
		oDCtxtId_Ulica.Hide();
		oCCbtnZoznam.Hide();
		// The caption, the hiding of the OK button and the ReadOnly("ANO") call all come before
		// Arrange and before any server is attached by Use.
		Caption = "Číselník ulíc";
		oCCbtnOk.Hide();
		ReadOnly("ANO");
		// The first four pairs name label controls created above, whose captions "Ulica", "Orient.
		// čísla", "PSČ" and "Pošta" were set there. The last pair gives "Hľadaný text" as literal
		// text because PoleHladaj has no label control. Popis, Id and id_ulica are not listed.
		Layout.Arrange(this, 2, "Ulica", "FixedText1", "orient", "FixedText2", "psc", "FixedText3", "Mesto", "FixedText4", "PoleHladaj", "Hľadaný text");
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class DialogPrepocet
{
	/// <summary>
	/// A dialog with the caption "Prepočet", an empty label, two radio buttons ("Iba rozdielne",
	/// "Všetky") inside an empty group box, and OK and Návrat buttons. Arrange gets no pairs. The
	/// OK button is stored in BtnOk under the control name "btnOK".
	/// </summary>
	public DialogPrepocet(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPrepocet", true)
	{
		oDCtxtPrepocet = new FixedText(this, "txtPrepocet", null, null, "Prepočet");
		oDCtxtPoplatok = new FixedText(this, "txtPoplatok", null, null, "");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", null, null, "");
		oCCRadioIbaRozne = new RadioButton(this, "RadioIbaRozne", null, null, "Iba rozdielne");
		oCCRadioVsetky = new RadioButton(this, "RadioVsetky", null, null, "Všetky");
		BtnOk = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 2);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class Dialog1
{
	/// <summary>
	/// One edit with an empty-captioned label above it, plus Návrat and OK. In Arrange the edit is
	/// paired with an empty caption, so no text is added beside it at layout time.
	/// </summary>
	public Dialog1(params __Usual[] args) : base(VoArgs.Arg(args, 0), "Dialog1", true)
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 2, "theSingleLineEdit1", "");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DIALOG2
{
	/// <summary>
	/// Two edits, FirstEdit and SecondEdit, each with a label that has an empty caption. Both are
	/// paired with "" in Arrange, so any label text beside them has to be set after construction.
	/// </summary>
	public DIALOG2(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DIALOG2", true)
	{
		oDCDialog2Txt1 = new FixedText(this, "Dialog2Txt1", null, null, "");
		FirstEdit = new SingleLineEdit(this, "FirstEdit");
		oDCDialog2Txt2 = new FixedText(this, "Dialog2Txt2", null, null, "");
		SecondEdit = new SingleLineEdit(this, "SecondEdit");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 2, "FirstEdit", "", "SecondEdit", "");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DIALOG4
{
	/// <summary>
	/// Four item edits with empty captions (their FixedText1 to FixedText4 labels are empty too),
	/// then month, water, sewer and other-fee edits captioned "Mesiac", "Vodné", "Stočné" and "Iný
	/// poplatok". The "Iba zostava" check box and the two buttons are not in the Arrange list.
	/// </summary>
	public DIALOG4(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DIALOG4", true)
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		ItemEdit1 = new SingleLineEdit(this, "ItemEdit1");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		ItemEdit2 = new SingleLineEdit(this, "ItemEdit2");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "");
		ItemEdit3 = new SingleLineEdit(this, "ItemEdit3");
		oDCFixedText4 = new FixedText(this, "FixedText4", null, null, "");
		ItemEdit4 = new SingleLineEdit(this, "ItemEdit4");
		MonthEdit = new SingleLineEdit(this, "MonthEdit");
		WaterEdit = new SingleLineEdit(this, "WaterEdit");
		SewerEdit = new SingleLineEdit(this, "SewerEdit");
		ExtraFeeEdit = new SingleLineEdit(this, "ExtraFeeEdit");
		oDCchkIbaZostava = new CheckBox(this, "chkIbaZostava", null, null, "Iba zostava");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 2, "ItemEdit1", "", "ItemEdit2", "", "ItemEdit3", "", "ItemEdit4", "", "MonthEdit", "Mesiac", "WaterEdit", "Vodné",
			"SewerEdit", "Stočné", "ExtraFeeEdit", "Iný poplatok");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class Dialog
{
	/// <summary>
	/// One edit for the number, with Návrat and OK buttons. Like the other dialogs, it forwards
	/// only the first two caller arguments to PostInit.
	/// </summary>
	public Dialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "Dialog", true)
	{
		// every caller takes the number typed as a variable symbol (P_RODCIS; WinEdit offers the next free one)
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "Variabilný symbol");
		ReadingEdit = new SingleLineEdit(this, "ReadingEdit");
		oCCdNavrat = new PushButton(this, "dNavrat", null, null, "Návrat");
		// The OK button's control name is "OnOkClicked", not the "btnOK" used by most dialogs
		// here, so any lookup by name has to use that string.
		OkButton = new PushButton(this, "OnOkClicked", null, null, "OK");
		// ReadingEdit is paired with an empty caption; the visible text comes from the FixedText1
		// label created above it.
		VO.Layout.Arrange(this, 2, "ReadingEdit", "");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class sqfilter
{
	/// <summary>
	/// A data window over stored filters: edits for window, description and KS, plus two 420 by 110
	/// multi-line edits for the filter texts. Up to four caller arguments are taken and forwarded
	/// to PostInit.
	/// </summary>
	public sqfilter(params __Usual[] args) : base(VoArgs.Arg(args, 0), "sqfilter")
	{
		oDCokno = new SingleLineEdit(this, "okno");
		oDCpopis = new SingleLineEdit(this, "popis");
		oDCks = new SingleLineEdit(this, "ks");
		oDCfilter1 = new MultiLineEdit(this, "filter1", null, new Dimension(420, 110));
		oDCfilter2 = new MultiLineEdit(this, "filter2", null, new Dimension(420, 110));
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "");
		oDCFixedText4 = new FixedText(this, "FixedText4", null, null, "");
		oDCFixedText6 = new FixedText(this, "FixedText6", null, null, "");
		// Five pairs, each edit with a literal caption; FixedText1 to FixedText4 and FixedText6
		// keep their empty captions and are not named here.
		VO.Layout.Arrange(this, 2, "okno", "Okno", "popis", "Popis", "ks", "KS", "filter1", "Filter", "filter2", "Filter 2");
		// The browse shows only OKNO, KS and POPIS, in that order; the two filter texts appear
		// only in their multi-line edits.
		oDBokno = new DataColumn(12, "OKNO");
		this.Browser.AddColumn(oDBokno);
		oDBks = new DataColumn(12, "KS");
		this.Browser.AddColumn(oDBks);
		oDBpopis = new DataColumn(12, "POPIS");
		this.Browser.AddColumn(oDBpopis);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class AdresyOkno
{
	/// <summary>
	/// A list view 620 by 260 with Výber and Návrat buttons. There is no Use call and only two
	/// arguments go to PostInit, so any rows come from the window's own code.
	/// </summary>
	public AdresyOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "AdresyOkno", true)
	{
		oDCListAdresy = new ListView(this, "ListAdresy", null, new Dimension(620, 260));
		oCCbtnVyber = new PushButton(this, "btnVyber", null, null, "Výber");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class EmailOkno
{
	/// <summary>
	/// Edits for sender, recipient, subject, body and attachments, with the body and attachments as
	/// 420 by 110 multi-line edits, and an "Odoslať" button. FixedText1 to FixedText4 are empty,
	/// and Arrange gives the captions Od, Komu, Predmet, Text and Prílohy directly.
	/// </summary>
	public EmailOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "EmailOkno", true)
	{
		oDCEmailFrom = new SingleLineEdit(this, "EmailFrom");
		oDCEmailTo = new SingleLineEdit(this, "EmailTo");
		oDCEmailSubject = new SingleLineEdit(this, "EmailSubject");
		oDCEmailText = new MultiLineEdit(this, "EmailText", null, new Dimension(420, 110));
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "");
		oDCEmailPrilohy = new MultiLineEdit(this, "EmailPrilohy", null, new Dimension(420, 110));
		oDCFixedText4 = new FixedText(this, "FixedText4", null, null, "");
		oCCbtnSend = new PushButton(this, "btnSend", null, null, "Odoslať");
		VO.Layout.Arrange(this, 2, "EmailFrom", "Od", "EmailTo", "Komu", "EmailSubject", "Predmet", "EmailText", "Text", "EmailPrilohy", "Prílohy");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class ZoznameDesk
{
	/// <summary>
	/// Built the same way as AdresyOkno, a 620 by 260 list view and two buttons, except that Návrat
	/// is created before Výber.
	/// </summary>
	public ZoznameDesk(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ZoznameDesk", true)
	{
		oDCZoznamViev = new ListView(this, "ZoznamViev", null, new Dimension(620, 260));
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		oCCbtnVyber = new PushButton(this, "btnVyber", null, null, "Výber");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogPredmetPribevex
{
	/// <summary>
	/// A single combo box captioned "Dôvod" and one OK button; there is no Návrat button here,
	/// unlike most dialogs in this file.
	/// </summary>
	public DialogPredmetPribevex(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPredmetPribevex", true)
	{
		oDCcmbDovod = new ComboBox(this, "cmbDovod");
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 1, "cmbDovod", "Dôvod");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class IndexOkno
{
	/// <summary>
	/// The edit is paired with the label control txtTriedenie, so its caption "Triedenie" serves as
	/// the edit's label. theFixedText1 and txtTriedenieTyp start empty, and the three index buttons
	/// are not listed.
	/// </summary>
	public IndexOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "IndexOkno", true)
	{
		oDCtxtTriedenie = new FixedText(this, "txtTriedenie", null, null, "Triedenie");
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1");
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", null, null, "");
		oDCtxtTriedenieTyp = new FixedText(this, "txtTriedenieTyp", null, null, "");
		oCCbtnZrusIndex = new PushButton(this, "btnZrusIndex", null, null, "Zruš index");
		oCCbtnPridajIndex = new PushButton(this, "btnPridajIndex", null, null, "Pridaj index");
		oCCbtnIndex = new PushButton(this, "btnIndex", null, null, "Index");
		VO.Layout.Arrange(this, 2, "theSingleLineEdit1", "txtTriedenie");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class HladajOkno
{
	/// <summary>
	/// The label theFixedText1 is itself passed to Arrange as a field captioned "Položka", beside
	/// the condition combo "Podmienka" and the value edit "Hodnota"; theFixedText2 stays empty and
	/// unlisted.
	/// </summary>
	public HladajOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "HladajOkno", true)
	{
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", null, null, "");
		oDCtheComboBox1 = new ComboBox(this, "theComboBox1");
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1");
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", null, null, "");
		oDCtxtHladaj = new FixedText(this, "txtHladaj", null, null, "Hľadaj");
		oCCbtnHladaj = new PushButton(this, "btnHladaj", null, null, "Hľadaj");
		VO.Layout.Arrange(this, 2, "theFixedText1", "Položka", "theComboBox1", "Podmienka", "theSingleLineEdit1", "Hodnota");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

namespace Utilities {
public partial class InfoPanel
{
	/// <summary>
	/// A text panel in the Utilities namespace: a 420 by 110 multi-line edit captioned "Text" and
	/// four buttons (OK, Help, "Zobraz cez Write", Návrat). The base gets false as its third
	/// argument.
	/// </summary>
	public InfoPanel(params __Usual[] args) : base(VoArgs.Arg(args, 0), "InfoPanel", false)
	{
		oDCMultiLineEdit1 = new MultiLineEdit(this, "MultiLineEdit1", null, new Dimension(420, 110));
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnHelp = new PushButton(this, "btnHelp", null, null, "Help");
		oCCbtnZobrazCezWrite = new PushButton(this, "btnZobrazCezWrite", null, null, "Zobraz cez Write");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 1, "MultiLineEdit1", "Text");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

namespace Utilities {
public partial class ProgressOkno
{
	/// <summary>
	/// A progress bar with a "Prerušiť" button. The base gets false, and only two arguments reach
	/// PostInit.
	/// </summary>
	public ProgressOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ProgressOkno", false)
	{
		oDCProgressBar1 = new ProgressBar(this, "ProgressBar1");
		oCCPushButton1 = new PushButton(this, "PushButton1", null, null, "Prerušiť");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

namespace Utilities {
public partial class ProgresOkno
{
	/// <summary>
	/// A progress bar alone, with no button. It is built like the data windows: a two-argument base
	/// call, Use when a third argument is given, and all four arguments forwarded to PostInit.
	/// </summary>
	public ProgresOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ProgresOkno")
	{
		oDCProgressBar1 = new ProgressBar(this, "ProgressBar1");
		VO.Layout.Arrange(this, 1);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}
}

namespace Utilities {
public partial class RtfHelp
{
	/// <summary>
	/// A RichEdit of 620 by 380 and an OK button, arranged with no pairs.
	/// </summary>
	public RtfHelp(params __Usual[] args) : base(VoArgs.Arg(args, 0), "RtfHelp", false)
	{
		oDCrtfHelp = new RichEdit(this, "rtfHelp", null, new Dimension(620, 380));
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

public partial class DialogPredmet
{
	/// <summary>
	/// The contract dialog: a contract-type combo, from and to date edits, and check boxes for
	/// report options and for blocking the separate recalculation steps (sankčný úrok, úrok,
	/// predpis, splátky, nedoplatok, dov. predpis, pokuta). Only the combo and the two dates are
	/// given to Arrange, each with its label control.
	/// </summary>
	public DialogPredmet(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPredmet", true)
	{
		oDCtxtNajom = new FixedText(this, "txtNajom", null, null, "Typ zmluvy");
		oDCcmbTypZmluvy = new ComboBox(this, "cmbTypZmluvy");
		oDCtxtOd = new FixedText(this, "txtOd", null, null, "Dátum od");
		oDCDatumOd = new SingleLineEdit(this, "DatumOd");
		oDCtxtDo = new FixedText(this, "txtDo", null, null, "Dátum do");
		oDCDatumDo = new SingleLineEdit(this, "DatumDo");
		oDCchkNovaZostava = new CheckBox(this, "chkNovaZostava", null, null, "Nová zostava");
		oDCchkBezDatumu = new CheckBox(this, "chkBezDatumu", null, null, "Bez dátumu");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", null, null, "");
		oDCchkIbaNenulove = new CheckBox(this, "chkIbaNenulove", null, null, "Iba nenulové");
		oDCchkZohladnenieDokladov = new CheckBox(this, "chkZohladnenieDokladov", null, null, "Zohľadnenie dokladov");
		oDCchkBlokujSU = new CheckBox(this, "chkBlokujSU", null, null, "Blokuj sankčný úrok");
		oDCchkBlokujUrok = new CheckBox(this, "chkBlokujUrok", null, null, "Blokuj úrok");
		oDCchkBlokujPredpis = new CheckBox(this, "chkBlokujPredpis", null, null, "Blokuj predpis");
		oDCchkBlokujSplatky = new CheckBox(this, "chkBlokujSplatky", null, null, "Blokuj splátky");
		oDCchkBlokujNedopl = new CheckBox(this, "chkBlokujNedopl", null, null, "Blokuj nedoplatok");
		oDCchkBlokujDovPredpis = new CheckBox(this, "chkBlokujDovPredpis", null, null, "Blokuj dov. predpis");
		oDCchkBlokujPokutu = new CheckBox(this, "chkBlokujPokutu", null, null, "Blokuj pokutu");
		oDCchkSumar = new CheckBox(this, "chkSumar", null, null, "Sumár");
		oDCchkExcel = new CheckBox(this, "chkExcel", null, null, "Excel");
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		oCCbtnHelp = new PushButton(this, "btnHelp", null, null, "Help");
		// btnHelp is hidden before Arrange and chkExcel after it. Both stay assigned, so code that
		// refers to them does not meet null.
		oCCbtnHelp.Hide();
		VO.Layout.Arrange(this, 2, "cmbTypZmluvy", "txtNajom", "DatumOd", "txtOd", "DatumDo", "txtDo");
		oDCchkExcel.Hide();
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class CisKoefDlg
{
	/// <summary>
	/// A coefficient data window: edits for abbreviation, kind, description, rates, percentage, two
	/// parameters and the cadastral area, with OK and Opustiť buttons. Up to four caller arguments
	/// are taken and forwarded.
	/// </summary>
	public CisKoefDlg(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisKoefDlg")
	{
		AbbreviationEdit = new SingleLineEdit(this, "AbbreviationEdit");
		KindEdit = new SingleLineEdit(this, "KindEdit");
		oDCPopis = new SingleLineEdit(this, "Popis");
		BaseRateLabel = new FixedText(this, "BaseRateLabel", null, null, "Základ");
		BaseRateEdit = new SingleLineEdit(this, "BaseRateEdit");
		Percent75Label = new FixedText(this, "Percent75Label", null, null, "75 %");
		Percent75Edit = new SingleLineEdit(this, "Percent75Edit");
		oDCSC_pPodn = new FixedText(this, "SC_pPodn", null, null, "Podnikatelia");
		oDCpPodn = new SingleLineEdit(this, "pPodn");
		ResidentRateLabel = new FixedText(this, "ResidentRateLabel", null, null, "Obyvatelia");
		ResidentRateEdit = new SingleLineEdit(this, "ResidentRateEdit");
		oDCSC_pPerc = new FixedText(this, "SC_pPerc", null, null, "Percento");
		oDCpPerc = new SingleLineEdit(this, "pPerc");
		oDCparam1 = new SingleLineEdit(this, "param1");
		oDCparam2 = new SingleLineEdit(this, "param2");
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		oDCFixedText3 = new FixedText(this, "FixedText3", null, null, "");
		oDCFixedText8 = new FixedText(this, "FixedText8", null, null, "");
		oDCFixedText9 = new FixedText(this, "FixedText9", null, null, "");
		oDCkataster = new SingleLineEdit(this, "kataster");
		oDCFixedText10 = new FixedText(this, "FixedText10", null, null, "");
		OkButton = new PushButton(this, "btnOk", null, null, "OK");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", null, null, "Opustiť");
		// Eleven pairs mix two forms. Literal captions are given for Skratka, Druh, Popis,
		// Parameter 1, Parameter 2 and Kataster, while label control names are given for the rate
		// edits (BaseRateLabel "Základ", Percent75Label "75 %", SC_pPodn "Podnikatelia",
		// ResidentRateLabel "Obyvatelia", SC_pPerc "Percento"). The "Popis", "Popis" pair uses the
		// same string for field and caption.
		VO.Layout.Arrange(this, 2, "AbbreviationEdit", "Skratka", "KindEdit", "Druh", "Popis", "Popis", "BaseRateEdit", "BaseRateLabel",
			"Percent75Edit", "Percent75Label", "pPodn", "SC_pPodn", "ResidentRateEdit", "ResidentRateLabel", "pPerc", "SC_pPerc",
			"param1", "Parameter 1", "param2", "Parameter 2", "kataster", "Kataster");
		// The browse column order is KATASTER, PARAM2, PARAM1, POPIS, SKRATKA, DRUH, ZAKL, PERC75,
		// PPODN, POBYV, PPERC, which differs from the order of the edits; the browse follows
		// AddColumn order.
		oDBKATASTER = new DataColumn(12, "KATASTER");
		this.Browser.AddColumn(oDBKATASTER);
		oDBPARAM2 = new DataColumn(12, "PARAM2");
		this.Browser.AddColumn(oDBPARAM2);
		oDBPARAM1 = new DataColumn(12, "PARAM1");
		this.Browser.AddColumn(oDBPARAM1);
		oDBPOPIS = new DataColumn(12, "POPIS");
		this.Browser.AddColumn(oDBPOPIS);
		AbbreviationColumn = new DataColumn(12, "SKRATKA");
		this.Browser.AddColumn(AbbreviationColumn);
		KindColumn = new DataColumn(12, "DRUH");
		this.Browser.AddColumn(KindColumn);
		BaseRateColumn = new DataColumn(12, "ZAKL");
		this.Browser.AddColumn(BaseRateColumn);
		Percent75Column = new DataColumn(12, "PERC75");
		this.Browser.AddColumn(Percent75Column);
		BusinessRateColumn = new DataColumn(12, "PPODN");
		this.Browser.AddColumn(BusinessRateColumn);
		ResidentRateColumn = new DataColumn(12, "POBYV");
		this.Browser.AddColumn(ResidentRateColumn);
		oDBPPERC = new DataColumn(12, "PPERC");
		this.Browser.AddColumn(oDBPPERC);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class PaymentDialog
{
	/// <summary>
	/// Two 620 by 260 list views, for matched and unmatched payments, two empty labels and a back
	/// button whose control name is "OnBackClicked". Arrange gets no pairs.
	/// </summary>
	public PaymentDialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "PaymentDialog", true)
	{
		MatchedPaymentsList = new ListView(this, "MatchedPaymentsList", null, new Dimension(620, 260));
		UnmatchedPaymentsList = new ListView(this, "UnmatchedPaymentsList", null, new Dimension(620, 260));
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		BackButton = new PushButton(this, "OnBackClicked", null, null, "Návrat");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class TypeDialog
{
	/// <summary>
	/// One combo captioned "Typ objektu", with OK and Návrat buttons.
	/// </summary>
	public TypeDialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "TypeDialog", true)
	{
		oDCTypObj = new ComboBox(this, "TypObj");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 1, "TypObj", "Typ objektu");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

namespace Utilities {
public partial class CisKoefPnl
{
	/// <summary>
	/// A 620 by 260 list view with five buttons, including "Povoliť úpravy"; up to four caller
	/// arguments are taken and forwarded.
	/// </summary>
	public CisKoefPnl(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisKoefPnl")
	{
		oDCCisKoefList = new ListView(this, "CisKoefList", null, new Dimension(620, 260));
		oCCbtnUpravit = new PushButton(this, "btnUpravit", null, null, "Upraviť");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", null, null, "Opustiť");
		oCCbtnVymazat = new PushButton(this, "btnVymazat", null, null, "Vymazať");
		oCCbtnPridat = new PushButton(this, "btnPridat", null, null, "Pridať");
		oCCbtnEnable = new PushButton(this, "btnEnable", null, null, "Povoliť úpravy");
		VO.Layout.Arrange(this, 1);
		// The delete button is disabled after layout and before Use and PostInit, so the panel
		// opens with it unavailable until some code enables it.
		oCCbtnVymazat.Disable();
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}
}

public partial class SumaDlg
{
	/// <summary>
	/// A single amount edit labelled by txtSuma ("Suma"); the confirming button is btnSuma,
	/// captioned OK, and there is no Návrat button.
	/// </summary>
	public SumaDlg(params __Usual[] args) : base(VoArgs.Arg(args, 0), "SumaDlg", true)
	{
		oDCtxtSuma = new FixedText(this, "txtSuma", null, null, "Suma");
		oDCSuma = new SingleLineEdit(this, "Suma");
		oCCbtnSuma = new PushButton(this, "btnSuma", null, null, "OK");
		VO.Layout.Arrange(this, 1, "Suma", "txtSuma");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class VyplnOkno
{
	/// <summary>
	/// An item label, an expression edit, two radio groups (rounding: Matematicky, Nadol, Nahor;
	/// decimal places: 2, 3, 4), three more empty labels, and "Prepočet na euro" and "Vyplň"
	/// buttons.
	/// </summary>
	public VyplnOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "VyplnOkno", true)
	{
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", null, null, "");
		oDCvyraz = new SingleLineEdit(this, "vyraz");
		oDCRadioButtonGroup1 = new RadioButtonGroup(this, "RadioButtonGroup1", null, null, "Zaokrúhlenie");
		oCCRadioM = new RadioButton(this, "RadioM", null, null, "Matematicky");
		oCCRadioD = new RadioButton(this, "RadioD", null, null, "Nadol");
		oCCRadioH = new RadioButton(this, "RadioH", null, null, "Nahor");
		oDCRadioButtonGroup2 = new RadioButtonGroup(this, "RadioButtonGroup2", null, null, "Počet desatinných miest");
		oCCRadio2 = new RadioButton(this, "Radio2", null, null, "2");
		oCCRadio3 = new RadioButton(this, "Radio3", null, null, "3");
		oCCRadio4 = new RadioButton(this, "Radio4", null, null, "4");
		oDCtheFixedText4 = new FixedText(this, "theFixedText4", null, null, "");
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", null, null, "");
		oDCtheFixedText5 = new FixedText(this, "theFixedText5", null, null, "");
		oCCbtnPrepocetNaEuro = new PushButton(this, "btnPrepocetNaEuro", null, null, "Prepočet na euro");
		oCCbtnVypln = new PushButton(this, "btnVypln", null, null, "Vyplň");
		VO.Layout.Arrange(this, 2, "theFixedText1", "Položka", "vyraz", "Výraz");
		// FillUsing pairs each radio button with its own name string. It has to follow the
		// creation of the buttons it lists.
		oDCRadioButtonGroup1.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { oCCRadioM, "RadioM" }), new __Array(new __Usual[] { oCCRadioD, "RadioD" }), new __Array(new __Usual[] { oCCRadioH, "RadioH" }) }));
		oDCRadioButtonGroup2.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { oCCRadio2, "Radio2" }), new __Array(new __Usual[] { oCCRadio3, "Radio3" }), new __Array(new __Usual[] { oCCRadio4, "Radio4" }) }));
		// Both groups and all six radio buttons are hidden after being filled, so the rounding and
		// decimal-place choices are set up but not shown when the dialog opens.
		oDCRadioButtonGroup1.Hide();
		oCCRadioM.Hide();
		oCCRadioD.Hide();
		oCCRadioH.Hide();
		oDCRadioButtonGroup2.Hide();
		oCCRadio2.Hide();
		oCCRadio3.Hide();
		oCCRadio4.Hide();
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogOdDo
{
	/// <summary>
	/// Date-from and date-to edits, a stredisko combo, "Iba daň" and "Aktualizovaný" check boxes,
	/// and four instalment check boxes inside the "Splátky" group. Only the two dates and the combo
	/// go to Arrange, each with its label control.
	/// </summary>
	public DialogOdDo(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogOdDo", true)
	{
		oDCtxtDatumod = new FixedText(this, "txtDatumod", null, null, "Dátum od");
		oDCdatumod = new SingleLineEdit(this, "datumod");
		oDCtxtDatumdo = new FixedText(this, "txtDatumdo", null, null, "Dátum do");
		oDCdatumdo = new SingleLineEdit(this, "datumdo");
		oDCtxtStredisko = new FixedText(this, "txtStredisko", null, null, "Stredisko");
		oDCstredisko = new ComboBox(this, "stredisko");
		OnlyDayBox = new CheckBox(this, "OnlyDayBox", null, null, "Iba daň");
		oDCAktualizovany = new CheckBox(this, "Aktualizovany", null, null, "Aktualizovaný");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", null, null, "Splátky");
		Installment1Box = new CheckBox(this, "Installment1Box", null, null, "1. splátka");
		Installment2Box = new CheckBox(this, "Installment2Box", null, null, "2. splátka");
		Installment3Box = new CheckBox(this, "Installment3Box", null, null, "3. splátka");
		Installment4Box = new CheckBox(this, "Installment4Box", null, null, "4. splátka");
		OkButton = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 2, "datumod", "txtDatumod", "datumdo", "txtDatumdo", "stredisko", "txtStredisko");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class FilterOkno
{
	/// <summary>
	/// The label columname1 is placed as a field captioned "Položka", beside the condition combo
	/// and the value edit. Several button control names take the form OnCancel, OnSave, OnSelect
	/// and OnBack instead of the btn prefix used by the others.
	/// </summary>
	public FilterOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "FilterOkno", true)
	{
		oDCcolumname1 = new FixedText(this, "columname1", null, null, "");
		oDCComboBox1 = new ComboBox(this, "ComboBox1");
		oDCSingleLineEdit1 = new SingleLineEdit(this, "SingleLineEdit1");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", null, null, "");
		oDCGroupBox2 = new GroupBox(this, "GroupBox2", null, null, "");
		oDCtxtFilter = new FixedText(this, "txtFilter", null, null, "Filter");
		CancelButton = new PushButton(this, "OnCancel", null, null, "Zruš filter");
		oCCbtnfilter = new PushButton(this, "btnfilter", null, null, "Filter");
		oCCbtnaddfilter = new PushButton(this, "btnaddfilter", null, null, "Pridaj podmienku");
		SaveButton = new PushButton(this, "OnSave", null, null, "Ulož filter");
		SelectButton = new PushButton(this, "OnSelect", null, null, "Vyber filter");
		oCCbtnoprava = new PushButton(this, "btnoprava", null, null, "Oprava filtra");
		BackButton = new PushButton(this, "OnBack", null, null, "Návrat");
		oCCbtnTmstFilter = new PushButton(this, "btnTmstFilter", null, null, "Filter označených");
		// This button is created but stored in no field; the window holds no reference to it in
		// this constructor.
		new PushButton(this, "OnDelete", null, null, "Vymaž filter");
		VO.Layout.Arrange(this, 2, "columname1", "Položka", "ComboBox1", "Podmienka", "SingleLineEdit1", "Hodnota");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogDatum
{
	/// <summary>
	/// A month calendar and an OK button, arranged with no pairs.
	/// </summary>
	public DialogDatum(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogDatum", true)
	{
		oDCMonthCalendar1 = new MonthCalendar(this, "MonthCalendar1");
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		VO.Layout.Arrange(this, 1);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogPenale
{
	/// <summary>
	/// The penalty dialog: edits for the instalment year, the start date and the recalculation
	/// date, a remark combo, option check boxes, and two 420 by 110 description edits. Five empty
	/// labels and the check boxes are not in the Arrange list.
	/// </summary>
	public DialogPenale(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPenale", true)
	{
		oDCrokspl = new SingleLineEdit(this, "rokspl");
		oDCdatum_od = new SingleLineEdit(this, "datum_od");
		oDCdatum = new SingleLineEdit(this, "datum");
		oDCpozn = new ComboBox(this, "pozn");
		oDCchkdvoj_sadzba = new CheckBox(this, "chkdvoj_sadzba", null, null, "Dvojnásobná sadzba");
		oDCIbaUhradene = new CheckBox(this, "IbaUhradene", null, null, "Iba uhradené");
		oDCchkIbaZostava = new CheckBox(this, "chkIbaZostava", null, null, "Iba zostava");
		oDCchkIbaTalmelorZostavy = new CheckBox(this, "chkIbaTalmelorZostavy", null, null, "Iba zostavy tlačovej knižnice");
		oDCchkO = new CheckBox(this, "chkO", null, null, "O");
		oDCchkd2 = new CheckBox(this, "chkd2", null, null, "D 2");
		oDCchkd3 = new CheckBox(this, "chkd3", null, null, "D 3");
		oDCchkd4 = new CheckBox(this, "chkd4", null, null, "D 4");
		oDCPopisIbaUhradene = new MultiLineEdit(this, "PopisIbaUhradene", null, new Dimension(420, 110));
		oDCPopisIbaZostava = new MultiLineEdit(this, "PopisIbaZostava", null, new Dimension(420, 110));
		oDCFixedText1 = new FixedText(this, "FixedText1", null, null, "");
		oDCFixedText2 = new FixedText(this, "FixedText2", null, null, "");
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", null, null, "");
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", null, null, "");
		oDCtheFixedText3 = new FixedText(this, "theFixedText3", null, null, "");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		// Six pairs with literal captions; the two multi-line edits are captioned as descriptions
		// for the "only paid" and "only report" options.
		VO.Layout.Arrange(this, 2, "rokspl", "Rok splátok", "datum_od", "Dátum od", "datum", "Dátum prepočtu", "pozn", "Poznámka",
			"PopisIbaUhradene", "Popis (iba uhradené)", "PopisIbaZostava", "Popis (iba zostava)");
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogSuma
{
	/// <summary>
	/// Amount and month edits with their labels, and OK and Návrat buttons. Both edits are given to
	/// Arrange with their label controls.
	/// </summary>
	public DialogSuma(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogSuma", true)
	{
		oDCtxtZadajMesiac1 = new FixedText(this, "txtZadajMesiac1", null, null, "Suma");
		oDCsuma = new SingleLineEdit(this, "suma");
		oDCtxtZadajMesiac = new FixedText(this, "txtZadajMesiac", null, null, "Mesiac");
		oDCmesiac = new SingleLineEdit(this, "mesiac");
		oCCbtnOK = new PushButton(this, "btnOK", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 1, "suma", "txtZadajMesiac1", "mesiac", "txtZadajMesiac");
		// The month edit and its label are hidden after layout, so only the amount is shown at
		// first; they remain assigned for code that shows them later.
		oDCmesiac.Hide();
		oDCtxtZadajMesiac.Hide();
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

