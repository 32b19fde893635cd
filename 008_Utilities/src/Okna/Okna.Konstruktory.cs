// Part 008 (Utilities): the window constructors the VO window editor made (not in the first commit): the controls each
// window's code uses (one column, the buttons in a row below; where VO.Layout.Arrange is called it places them), its
// sub-window and menu, then PostInit as VO.
using XSharp;
using VO;

public partial class HodinyOkno
{
	public HodinyOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "HodinyOkno", false)
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 10), new Dimension(300, 20), "");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 36), new Dimension(300, 20), "");
		VoArgs.Plocha(this, 450, 78);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class SplatkovyKalendar
{
	public SplatkovyKalendar(params __Usual[] args) : base(VoArgs.Arg(args, 0), "SplatkovyKalendar")
	{
		oDCpopis = new SingleLineEdit(this, "popis", new Point(10, 10), new Dimension(220, 22));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 38), new Dimension(300, 20), "");
		oDCdatspl1 = new SingleLineEdit(this, "datspl1", new Point(10, 64), new Dimension(220, 22));
		oDCdatspl2 = new SingleLineEdit(this, "datspl2", new Point(10, 92), new Dimension(220, 22));
		oDCdatspl3 = new SingleLineEdit(this, "datspl3", new Point(10, 120), new Dimension(220, 22));
		oDCdatspl4 = new SingleLineEdit(this, "datspl4", new Point(10, 148), new Dimension(220, 22));
		oDCdatspl5 = new SingleLineEdit(this, "datspl5", new Point(10, 176), new Dimension(220, 22));
		oDCdatspl6 = new SingleLineEdit(this, "datspl6", new Point(10, 204), new Dimension(220, 22));
		oDCdatspl7 = new SingleLineEdit(this, "datspl7", new Point(10, 232), new Dimension(220, 22));
		oDCdatspl8 = new SingleLineEdit(this, "datspl8", new Point(10, 260), new Dimension(220, 22));
		oDCdatspl9 = new SingleLineEdit(this, "datspl9", new Point(10, 288), new Dimension(220, 22));
		oDCdatspl10 = new SingleLineEdit(this, "datspl10", new Point(10, 316), new Dimension(220, 22));
		oDCdatspl11 = new SingleLineEdit(this, "datspl11", new Point(10, 344), new Dimension(220, 22));
		oDCdatspl12 = new SingleLineEdit(this, "datspl12", new Point(10, 372), new Dimension(220, 22));
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 400), new Dimension(300, 20), "");
		oDCFixedText3 = new FixedText(this, "FixedText3", new Point(10, 426), new Dimension(300, 20), "");
		oDCFixedText4 = new FixedText(this, "FixedText4", new Point(10, 452), new Dimension(300, 20), "");
		oDCFixedText5 = new FixedText(this, "FixedText5", new Point(10, 478), new Dimension(300, 20), "");
		oDCFixedText6 = new FixedText(this, "FixedText6", new Point(10, 504), new Dimension(300, 20), "");
		oDCFixedText7 = new FixedText(this, "FixedText7", new Point(10, 530), new Dimension(300, 20), "");
		oDCFixedText8 = new FixedText(this, "FixedText8", new Point(10, 556), new Dimension(300, 20), "");
		oDCFixedText9 = new FixedText(this, "FixedText9", new Point(450, 10), new Dimension(300, 20), "");
		oDCFixedText10 = new FixedText(this, "FixedText10", new Point(450, 36), new Dimension(300, 20), "");
		oDCFixedText11 = new FixedText(this, "FixedText11", new Point(450, 62), new Dimension(300, 20), "");
		oDCFixedText12 = new FixedText(this, "FixedText12", new Point(450, 88), new Dimension(300, 20), "");
		oDCFixedText13 = new FixedText(this, "FixedText13", new Point(450, 114), new Dimension(300, 20), "");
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
		VoArgs.Plocha(this, 890, 598);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class CisUlicOkno
{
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
		oSFCisUlicList = new CisUlicList(this, "CisUlicList");
		oCCBtnHladat = new PushButton(this, "BtnHladat", null, null, "Hľadaj");
		oCCBtnHladatDalej = new PushButton(this, "BtnHladatDalej", null, null, "Hľadaj ďalej");
		oCCbtnOk = new PushButton(this, "btnOk", null, null, "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", null, null, "Návrat");
		oCCbtnPridat = new PushButton(this, "btnPridat", null, null, "Pridať");
		oCCbtnUpravit = new PushButton(this, "btnUpravit", null, null, "Upraviť");
		oCCbtnVymazat = new PushButton(this, "btnVymazat", null, null, "Vymazať");
		oCCbtnZoznam = new PushButton(this, "btnZoznam", null, null, "Zoznam");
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
		oDCid_ulica.Hide();
		oDCtxtId_Ulica.Hide();
		oCCbtnZoznam.Hide();
		Caption = "Číselník ulíc";
		oCCbtnOk.Hide();
		ReadOnly("ANO");
		Layout.Arrange(this, 2, "Ulica", "FixedText1", "orient", "FixedText2", "psc", "FixedText3", "Mesto", "FixedText4", "PoleHladaj", "Hľadaný text");
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class DialogPrepocet
{
	public DialogPrepocet(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPrepocet", true)
	{
		oCCRadioIbaRozne = new RadioButton(this, "RadioIbaRozne", new Point(10, 10), new Dimension(220, 22), "Iba Rozne");
		oCCRadioVsetky = new RadioButton(this, "RadioVsetky", new Point(10, 38), new Dimension(220, 22), "Vsetky");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(10, 66), new Dimension(420, 20), "");
		oDCtxtPoplatok = new FixedText(this, "txtPoplatok", new Point(10, 92), new Dimension(300, 20), "Poplatok");
		oDCtxtPrepocet = new FixedText(this, "txtPrepocet", new Point(10, 118), new Dimension(300, 20), "Prepocet");
		BtnOk = new PushButton(this, "btnOK", new Point(10, 152), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 152), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 192);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class Dialog1
{
	public Dialog1(params __Usual[] args) : base(VoArgs.Arg(args, 0), "Dialog1", true)
	{
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1", new Point(10, 10), new Dimension(220, 22));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 38), new Dimension(300, 20), "");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(10, 72), new Dimension(110, 26), "Návrat");
		OkButton = new PushButton(this, "btnOK", new Point(128, 72), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 112);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DIALOG2
{
	public DIALOG2(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DIALOG2", true)
	{
		FirstEdit = new SingleLineEdit(this, "FirstEdit", new Point(10, 10), new Dimension(220, 22));
		SecondEdit = new SingleLineEdit(this, "SecondEdit", new Point(10, 38), new Dimension(220, 22));
		oDCDialog2Txt1 = new FixedText(this, "Dialog2Txt1", new Point(10, 66), new Dimension(300, 20), "");
		oDCDialog2Txt2 = new FixedText(this, "Dialog2Txt2", new Point(10, 92), new Dimension(300, 20), "");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(10, 126), new Dimension(110, 26), "Návrat");
		OkButton = new PushButton(this, "btnOK", new Point(128, 126), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 166);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DIALOG4
{
	public DIALOG4(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DIALOG4", true)
	{
		ItemEdit1 = new SingleLineEdit(this, "ItemEdit1", new Point(10, 10), new Dimension(220, 22));
		ItemEdit2 = new SingleLineEdit(this, "ItemEdit2", new Point(10, 38), new Dimension(220, 22));
		ItemEdit3 = new SingleLineEdit(this, "ItemEdit3", new Point(10, 66), new Dimension(220, 22));
		ItemEdit4 = new SingleLineEdit(this, "ItemEdit4", new Point(10, 94), new Dimension(220, 22));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 122), new Dimension(300, 20), "");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 148), new Dimension(300, 20), "");
		oDCFixedText3 = new FixedText(this, "FixedText3", new Point(10, 174), new Dimension(300, 20), "");
		oDCFixedText4 = new FixedText(this, "FixedText4", new Point(10, 200), new Dimension(300, 20), "");
		MonthEdit = new SingleLineEdit(this, "MonthEdit", new Point(10, 226), new Dimension(220, 22));
		WaterEdit = new SingleLineEdit(this, "WaterEdit", new Point(10, 254), new Dimension(220, 22));
		SewerEdit = new SingleLineEdit(this, "SewerEdit", new Point(10, 282), new Dimension(220, 22));
		ExtraFeeEdit = new SingleLineEdit(this, "ExtraFeeEdit", new Point(10, 310), new Dimension(220, 22));
		oDCchkIbaZostava = new CheckBox(this, "chkIbaZostava", new Point(10, 338), new Dimension(300, 22), "Iba Zostava");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(10, 374), new Dimension(110, 26), "Návrat");
		OkButton = new PushButton(this, "btnOK", new Point(128, 374), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 414);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class Dialog
{
	public Dialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "Dialog", true)
	{
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 10), new Dimension(300, 20), "");
		ReadingEdit = new SingleLineEdit(this, "ReadingEdit", new Point(10, 36), new Dimension(220, 22));
		oCCdNavrat = new PushButton(this, "dNavrat", new Point(10, 72), new Dimension(110, 26), "Návrat");
		OkButton = new PushButton(this, "OnOkClicked", new Point(128, 72), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 112);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class sqfilter
{
	public sqfilter(params __Usual[] args) : base(VoArgs.Arg(args, 0), "sqfilter")
	{
		oDCokno = new SingleLineEdit(this, "okno", new Point(10, 10), new Dimension(220, 22));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 38), new Dimension(300, 20), "");
		oDCpopis = new SingleLineEdit(this, "popis", new Point(10, 64), new Dimension(220, 22));
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 92), new Dimension(300, 20), "");
		oDCFixedText3 = new FixedText(this, "FixedText3", new Point(10, 118), new Dimension(300, 20), "");
		oDCFixedText4 = new FixedText(this, "FixedText4", new Point(10, 144), new Dimension(300, 20), "");
		oDCfilter1 = new MultiLineEdit(this, "filter1", new Point(10, 170), new Dimension(420, 110));
		oDCks = new SingleLineEdit(this, "ks", new Point(10, 286), new Dimension(220, 22));
		oDCFixedText6 = new FixedText(this, "FixedText6", new Point(10, 314), new Dimension(300, 20), "");
		oDCfilter2 = new MultiLineEdit(this, "filter2", new Point(10, 340), new Dimension(420, 110));
		oDBokno = new DataColumn(12, "OKNO");
		this.Browser.AddColumn(oDBokno);
		oDBks = new DataColumn(12, "KS");
		this.Browser.AddColumn(oDBks);
		oDBpopis = new DataColumn(12, "POPIS");
		this.Browser.AddColumn(oDBpopis);
		VoArgs.Plocha(this, 450, 472);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class AdresyOkno
{
	public AdresyOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "AdresyOkno", true)
	{
		oDCListAdresy = new ListView(this, "ListAdresy", new Point(10, 10), new Dimension(620, 260));
		oCCbtnVyber = new PushButton(this, "btnVyber", new Point(10, 284), new Dimension(110, 26), "Výber");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 284), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 324);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class EmailOkno
{
	public EmailOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "EmailOkno", true)
	{
		oDCEmailFrom = new SingleLineEdit(this, "EmailFrom", new Point(10, 10), new Dimension(220, 22));
		oDCEmailTo = new SingleLineEdit(this, "EmailTo", new Point(10, 38), new Dimension(220, 22));
		oDCEmailSubject = new SingleLineEdit(this, "EmailSubject", new Point(10, 66), new Dimension(220, 22));
		oDCEmailText = new MultiLineEdit(this, "EmailText", new Point(10, 94), new Dimension(420, 110));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 210), new Dimension(300, 20), "");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 236), new Dimension(300, 20), "");
		oDCFixedText3 = new FixedText(this, "FixedText3", new Point(10, 262), new Dimension(300, 20), "");
		oDCEmailPrilohy = new MultiLineEdit(this, "EmailPrilohy", new Point(10, 288), new Dimension(420, 110));
		oDCFixedText4 = new FixedText(this, "FixedText4", new Point(10, 404), new Dimension(300, 20), "");
		oCCbtnSend = new PushButton(this, "btnSend", new Point(10, 438), new Dimension(110, 26), "Odoslať");
		VoArgs.Plocha(this, 450, 478);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class ZoznameDesk
{
	public ZoznameDesk(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ZoznameDesk", true)
	{
		oDCZoznamViev = new ListView(this, "ZoznamViev", new Point(10, 10), new Dimension(620, 260));
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(10, 284), new Dimension(110, 26), "Návrat");
		oCCbtnVyber = new PushButton(this, "btnVyber", new Point(128, 284), new Dimension(110, 26), "Výber");
		VoArgs.Plocha(this, 450, 324);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogPredmetPribevex
{
	public DialogPredmetPribevex(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPredmetPribevex", true)
	{
		oDCcmbDovod = new ComboBox(this, "cmbDovod", new Point(10, 10), new Dimension(220, 22));
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 46), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 86);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class IndexOkno
{
	public IndexOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "IndexOkno", true)
	{
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1", new Point(10, 10), new Dimension(220, 22));
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", new Point(10, 38), new Dimension(300, 20), "");
		oDCtxtTriedenie = new FixedText(this, "txtTriedenie", new Point(10, 64), new Dimension(300, 20), "Triedenie");
		oDCtxtTriedenieTyp = new FixedText(this, "txtTriedenieTyp", new Point(10, 90), new Dimension(300, 20), "Triedenie Typ");
		oCCbtnZrusIndex = new PushButton(this, "btnZrusIndex", new Point(10, 124), new Dimension(110, 26), "Zruš index");
		oCCbtnPridajIndex = new PushButton(this, "btnPridajIndex", new Point(128, 124), new Dimension(110, 26), "Pridaj index");
		oCCbtnIndex = new PushButton(this, "btnIndex", new Point(246, 124), new Dimension(110, 26), "Index");
		VoArgs.Plocha(this, 450, 164);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class HladajOkno
{
	public HladajOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "HladajOkno", true)
	{
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", new Point(10, 10), new Dimension(300, 20), "");
		oDCtheComboBox1 = new ComboBox(this, "theComboBox1", new Point(10, 36), new Dimension(220, 22));
		oDCtheSingleLineEdit1 = new SingleLineEdit(this, "theSingleLineEdit1", new Point(10, 64), new Dimension(220, 22));
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", new Point(10, 92), new Dimension(300, 20), "");
		oDCtxtHladaj = new FixedText(this, "txtHladaj", new Point(10, 118), new Dimension(300, 20), "Hladaj");
		oCCbtnHladaj = new PushButton(this, "btnHladaj", new Point(10, 152), new Dimension(110, 26), "Hľadaj");
		VoArgs.Plocha(this, 450, 192);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

namespace Utilities {
public partial class InfoPanel
{
	public InfoPanel(params __Usual[] args) : base(VoArgs.Arg(args, 0), "InfoPanel", false)
	{
		oDCMultiLineEdit1 = new MultiLineEdit(this, "MultiLineEdit1", new Point(10, 10), new Dimension(420, 110));
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 134), new Dimension(110, 26), "OK");
		oCCbtnHelp = new PushButton(this, "btnHelp", new Point(128, 134), new Dimension(110, 26), "Help");
		oCCbtnZobrazCezWrite = new PushButton(this, "btnZobrazCezWrite", new Point(246, 134), new Dimension(110, 26), "Zobraz cez Write");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(364, 134), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 484, 174);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

namespace Utilities {
public partial class ProgressOkno
{
	public ProgressOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ProgressOkno", false)
	{
		oDCProgressBar1 = new ProgressBar(this, "ProgressBar1", new Point(10, 10), new Dimension(320, 20));
		oCCPushButton1 = new PushButton(this, "PushButton1", new Point(10, 44), new Dimension(110, 26), "Prerušiť");
		VoArgs.Plocha(this, 450, 84);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

namespace Utilities {
public partial class ProgresOkno
{
	public ProgresOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "ProgresOkno")
	{
		oDCProgressBar1 = new ProgressBar(this, "ProgressBar1", new Point(10, 10), new Dimension(320, 20));
		VoArgs.Plocha(this, 450, 52);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}
}

namespace Utilities {
public partial class RtfHelp
{
	public RtfHelp(params __Usual[] args) : base(VoArgs.Arg(args, 0), "RtfHelp", false)
	{
		oDCrtfHelp = new RichEdit(this, "rtfHelp", new Point(10, 10), new Dimension(620, 380));
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 404), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 444);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}
}

public partial class DialogPredmet
{
	public DialogPredmet(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPredmet", true)
	{
		oDCDatumOd = new SingleLineEdit(this, "DatumOd", new Point(10, 10), new Dimension(220, 22));
		oDCDatumDo = new SingleLineEdit(this, "DatumDo", new Point(10, 38), new Dimension(220, 22));
		oDCcmbTypZmluvy = new ComboBox(this, "cmbTypZmluvy", new Point(10, 66), new Dimension(220, 22));
		oDCtxtDo = new FixedText(this, "txtDo", new Point(10, 94), new Dimension(300, 20), "Do");
		oDCtxtOd = new FixedText(this, "txtOd", new Point(10, 120), new Dimension(300, 20), "Od");
		oDCtxtNajom = new FixedText(this, "txtNajom", new Point(10, 146), new Dimension(300, 20), "Najom");
		oDCchkNovaZostava = new CheckBox(this, "chkNovaZostava", new Point(10, 172), new Dimension(300, 22), "Nova Zostava");
		oDCchkBezDatumu = new CheckBox(this, "chkBezDatumu", new Point(10, 200), new Dimension(300, 22), "Bez Datumu");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(10, 228), new Dimension(420, 20), "");
		oDCchkIbaNenulove = new CheckBox(this, "chkIbaNenulove", new Point(10, 254), new Dimension(300, 22), "Iba Nenulove");
		oDCchkZohladnenieDokladov = new CheckBox(this, "chkZohladnenieDokladov", new Point(10, 282), new Dimension(300, 22), "Zohladnenie Dokladov");
		oDCchkBlokujSU = new CheckBox(this, "chkBlokujSU", new Point(10, 310), new Dimension(300, 22), "Blokuj SU");
		oDCchkBlokujUrok = new CheckBox(this, "chkBlokujUrok", new Point(10, 338), new Dimension(300, 22), "Blokuj Urok");
		oDCchkBlokujPredpis = new CheckBox(this, "chkBlokujPredpis", new Point(10, 366), new Dimension(300, 22), "Blokuj Predpis");
		oDCchkBlokujSplatky = new CheckBox(this, "chkBlokujSplatky", new Point(10, 394), new Dimension(300, 22), "Blokuj Splatky");
		oDCchkBlokujNedopl = new CheckBox(this, "chkBlokujNedopl", new Point(10, 422), new Dimension(300, 22), "Blokuj Nedopl");
		oDCchkBlokujDovPredpis = new CheckBox(this, "chkBlokujDovPredpis", new Point(10, 450), new Dimension(300, 22), "Blokuj Dov Predpis");
		oDCchkBlokujPokutu = new CheckBox(this, "chkBlokujPokutu", new Point(10, 478), new Dimension(300, 22), "Blokuj Pokutu");
		oDCchkSumar = new CheckBox(this, "chkSumar", new Point(10, 506), new Dimension(300, 22), "Sumar");
		oDCchkExcel = new CheckBox(this, "chkExcel", new Point(10, 534), new Dimension(300, 22), "Excel");
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 570), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 570), new Dimension(110, 26), "Návrat");
		oCCbtnHelp = new PushButton(this, "btnHelp", new Point(246, 570), new Dimension(110, 26), "Help");
		oCCbtnHelp.Hide();
		oDCchkExcel.Hide();
		VoArgs.Plocha(this, 450, 610);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class CisKoefDlg
{
	public CisKoefDlg(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisKoefDlg")
	{
		AbbreviationEdit = new SingleLineEdit(this, "AbbreviationEdit", new Point(10, 10), new Dimension(220, 22));
		KindEdit = new SingleLineEdit(this, "KindEdit", new Point(10, 38), new Dimension(220, 22));
		oDCPopis = new SingleLineEdit(this, "Popis", new Point(10, 66), new Dimension(220, 22));
		BaseRateEdit = new SingleLineEdit(this, "BaseRateEdit", new Point(10, 94), new Dimension(220, 22));
		Percent75Edit = new SingleLineEdit(this, "Percent75Edit", new Point(10, 122), new Dimension(220, 22));
		oDCpPodn = new SingleLineEdit(this, "pPodn", new Point(10, 150), new Dimension(220, 22));
		ResidentRateEdit = new SingleLineEdit(this, "ResidentRateEdit", new Point(10, 178), new Dimension(220, 22));
		oDCpPerc = new SingleLineEdit(this, "pPerc", new Point(10, 206), new Dimension(220, 22));
		oDCparam1 = new SingleLineEdit(this, "param1", new Point(10, 234), new Dimension(220, 22));
		oDCparam2 = new SingleLineEdit(this, "param2", new Point(10, 262), new Dimension(220, 22));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 290), new Dimension(300, 20), "");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 316), new Dimension(300, 20), "");
		oDCFixedText3 = new FixedText(this, "FixedText3", new Point(10, 342), new Dimension(300, 20), "");
		Percent75Label = new FixedText(this, "Percent75Label", new Point(10, 368), new Dimension(300, 20), "Percent 75Label");
		BaseRateLabel = new FixedText(this, "BaseRateLabel", new Point(10, 394), new Dimension(300, 20), "Base Rate Label");
		oDCSC_pPodn = new FixedText(this, "SC_pPodn", new Point(10, 420), new Dimension(300, 20), "SC p Podn");
		ResidentRateLabel = new FixedText(this, "ResidentRateLabel", new Point(10, 446), new Dimension(300, 20), "Resident Rate Label");
		oDCSC_pPerc = new FixedText(this, "SC_pPerc", new Point(10, 472), new Dimension(300, 20), "SC p Perc");
		oDCFixedText8 = new FixedText(this, "FixedText8", new Point(10, 498), new Dimension(300, 20), "");
		oDCFixedText9 = new FixedText(this, "FixedText9", new Point(10, 524), new Dimension(300, 20), "");
		oDCkataster = new SingleLineEdit(this, "kataster", new Point(10, 550), new Dimension(220, 22));
		oDCFixedText10 = new FixedText(this, "FixedText10", new Point(10, 578), new Dimension(300, 20), "");
		OkButton = new PushButton(this, "btnOk", new Point(10, 612), new Dimension(110, 26), "OK");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(128, 612), new Dimension(110, 26), "Opustiť");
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
		VoArgs.Plocha(this, 450, 652);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}

public partial class PaymentDialog
{
	public PaymentDialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "PaymentDialog", true)
	{
		MatchedPaymentsList = new ListView(this, "MatchedPaymentsList", new Point(10, 10), new Dimension(620, 260));
		UnmatchedPaymentsList = new ListView(this, "UnmatchedPaymentsList", new Point(10, 276), new Dimension(620, 260));
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 542), new Dimension(300, 20), "");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 568), new Dimension(300, 20), "");
		BackButton = new PushButton(this, "OnBackClicked", new Point(10, 602), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 642);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class TypeDialog
{
	public TypeDialog(params __Usual[] args) : base(VoArgs.Arg(args, 0), "TypeDialog", true)
	{
		oDCTypObj = new ComboBox(this, "TypObj", new Point(10, 10), new Dimension(220, 22));
		OkButton = new PushButton(this, "btnOK", new Point(10, 46), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 46), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 86);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

namespace Utilities {
public partial class CisKoefPnl
{
	public CisKoefPnl(params __Usual[] args) : base(VoArgs.Arg(args, 0), "CisKoefPnl")
	{
		oDCCisKoefList = new ListView(this, "CisKoefList", new Point(10, 10), new Dimension(620, 260));
		oCCbtnUpravit = new PushButton(this, "btnUpravit", new Point(10, 284), new Dimension(110, 26), "Upraviť");
		oCCbtnOpustit = new PushButton(this, "btnOpustit", new Point(128, 284), new Dimension(110, 26), "Opustiť");
		oCCbtnVymazat = new PushButton(this, "btnVymazat", new Point(246, 284), new Dimension(110, 26), "Vymazať");
		oCCbtnPridat = new PushButton(this, "btnPridat", new Point(364, 284), new Dimension(110, 26), "Pridať");
		oCCbtnEnable = new PushButton(this, "btnEnable", new Point(482, 284), new Dimension(110, 26), "Povoliť úpravy");
		oCCbtnVymazat.Disable();
		VoArgs.Plocha(this, 602, 324);
		if (!VoArgs.Arg(args, 2).IsNil)
			Use(VoArgs.Arg(args, 2));
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1), VoArgs.Arg(args, 2), VoArgs.Arg(args, 3));
	}
}
}

public partial class SumaDlg
{
	public SumaDlg(params __Usual[] args) : base(VoArgs.Arg(args, 0), "SumaDlg", true)
	{
		oDCSuma = new SingleLineEdit(this, "Suma", new Point(10, 10), new Dimension(220, 22));
		oDCtxtSuma = new FixedText(this, "txtSuma", new Point(10, 38), new Dimension(300, 20), "Suma");
		oCCbtnSuma = new PushButton(this, "btnSuma", new Point(10, 72), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 112);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class VyplnOkno
{
	public VyplnOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "VyplnOkno", true)
	{
		oDCRadioButtonGroup1 = new RadioButtonGroup(this, "RadioButtonGroup1", new Point(10, 10), new Dimension(420, 20), "Button Group 1");
		oCCRadioM = new RadioButton(this, "RadioM", new Point(10, 36), new Dimension(220, 22), "M");
		oCCRadioD = new RadioButton(this, "RadioD", new Point(10, 64), new Dimension(220, 22), "D");
		oCCRadioH = new RadioButton(this, "RadioH", new Point(10, 92), new Dimension(220, 22), "H");
		oDCRadioButtonGroup2 = new RadioButtonGroup(this, "RadioButtonGroup2", new Point(10, 120), new Dimension(420, 20), "Button Group 2");
		oCCRadio2 = new RadioButton(this, "Radio2", new Point(10, 146), new Dimension(220, 22), "2");
		oCCRadio3 = new RadioButton(this, "Radio3", new Point(10, 174), new Dimension(220, 22), "3");
		oCCRadio4 = new RadioButton(this, "Radio4", new Point(10, 202), new Dimension(220, 22), "4");
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", new Point(10, 230), new Dimension(300, 20), "");
		oDCvyraz = new SingleLineEdit(this, "vyraz", new Point(10, 256), new Dimension(220, 22));
		oDCtheFixedText4 = new FixedText(this, "theFixedText4", new Point(10, 284), new Dimension(300, 20), "");
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", new Point(10, 310), new Dimension(300, 20), "");
		oDCtheFixedText5 = new FixedText(this, "theFixedText5", new Point(10, 336), new Dimension(300, 20), "");
		oCCbtnPrepocetNaEuro = new PushButton(this, "btnPrepocetNaEuro", new Point(10, 370), new Dimension(110, 26), "Prepočet na euro");
		oCCbtnVypln = new PushButton(this, "btnVypln", new Point(128, 370), new Dimension(110, 26), "Vyplň");
		oDCRadioButtonGroup1.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { oCCRadioM, "RadioM" }), new __Array(new __Usual[] { oCCRadioD, "RadioD" }), new __Array(new __Usual[] { oCCRadioH, "RadioH" }) }));
		oDCRadioButtonGroup2.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { oCCRadio2, "Radio2" }), new __Array(new __Usual[] { oCCRadio3, "Radio3" }), new __Array(new __Usual[] { oCCRadio4, "Radio4" }) }));
		oDCRadioButtonGroup1.Hide();
		oCCRadioM.Hide();
		oCCRadioD.Hide();
		oCCRadioH.Hide();
		oDCRadioButtonGroup2.Hide();
		oCCRadio2.Hide();
		oCCRadio3.Hide();
		oCCRadio4.Hide();
		VoArgs.Plocha(this, 450, 410);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogOdDo
{
	public DialogOdDo(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogOdDo", true)
	{
		Installment1Box = new CheckBox(this, "Installment1Box", new Point(10, 10), new Dimension(300, 22), "Installment 1Box");
		OnlyDayBox = new CheckBox(this, "OnlyDayBox", new Point(10, 38), new Dimension(300, 22), "Only Day Box");
		oDCAktualizovany = new CheckBox(this, "Aktualizovany", new Point(10, 66), new Dimension(300, 22), "Aktualizovany");
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(10, 94), new Dimension(420, 20), "");
		Installment2Box = new CheckBox(this, "Installment2Box", new Point(10, 120), new Dimension(300, 22), "Installment 2Box");
		Installment3Box = new CheckBox(this, "Installment3Box", new Point(10, 148), new Dimension(300, 22), "Installment 3Box");
		Installment4Box = new CheckBox(this, "Installment4Box", new Point(10, 176), new Dimension(300, 22), "Installment 4Box");
		oDCtxtStredisko = new FixedText(this, "txtStredisko", new Point(10, 204), new Dimension(300, 20), "Stredisko");
		oDCdatumod = new SingleLineEdit(this, "datumod", new Point(10, 230), new Dimension(220, 22));
		oDCtxtDatumod = new FixedText(this, "txtDatumod", new Point(10, 258), new Dimension(300, 20), "Datumod");
		oDCdatumdo = new SingleLineEdit(this, "datumdo", new Point(10, 284), new Dimension(220, 22));
		oDCtxtDatumdo = new FixedText(this, "txtDatumdo", new Point(10, 312), new Dimension(300, 20), "Datumdo");
		oDCstredisko = new ComboBox(this, "stredisko", new Point(10, 338), new Dimension(220, 22));
		OkButton = new PushButton(this, "btnOK", new Point(10, 374), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 374), new Dimension(110, 26), "Návrat");
		VoArgs.Plocha(this, 450, 414);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class FilterOkno
{
	public FilterOkno(params __Usual[] args) : base(VoArgs.Arg(args, 0), "FilterOkno", true)
	{
		oDCcolumname1 = new FixedText(this, "columname1", new Point(10, 10), new Dimension(300, 20), "Columname 1");
		oDCComboBox1 = new ComboBox(this, "ComboBox1", new Point(10, 36), new Dimension(220, 22));
		oDCSingleLineEdit1 = new SingleLineEdit(this, "SingleLineEdit1", new Point(10, 64), new Dimension(220, 22));
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(10, 92), new Dimension(420, 20), "");
		oDCGroupBox2 = new GroupBox(this, "GroupBox2", new Point(10, 118), new Dimension(420, 20), "");
		oDCtxtFilter = new FixedText(this, "txtFilter", new Point(10, 144), new Dimension(300, 20), "Filter");
		CancelButton = new PushButton(this, "OnCancel", new Point(10, 178), new Dimension(110, 26), "Zruš filter");
		oCCbtnfilter = new PushButton(this, "btnfilter", new Point(128, 178), new Dimension(110, 26), "Filter");
		oCCbtnaddfilter = new PushButton(this, "btnaddfilter", new Point(246, 178), new Dimension(110, 26), "Pridaj podmienku");
		SaveButton = new PushButton(this, "OnSave", new Point(364, 178), new Dimension(110, 26), "Ulož filter");
		SelectButton = new PushButton(this, "OnSelect", new Point(482, 178), new Dimension(110, 26), "Vyber filter");
		oCCbtnoprava = new PushButton(this, "btnoprava", new Point(10, 210), new Dimension(110, 26), "Oprava filtra");
		BackButton = new PushButton(this, "OnBack", new Point(128, 210), new Dimension(110, 26), "Návrat");
		oCCbtnTmstFilter = new PushButton(this, "btnTmstFilter", new Point(246, 210), new Dimension(110, 26), "Filter označených");
		new PushButton(this, "OnDelete", new Point(364, 210), new Dimension(110, 26), "Vymaž filter");
		VoArgs.Plocha(this, 602, 250);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogDatum
{
	public DialogDatum(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogDatum", true)
	{
		oDCMonthCalendar1 = new MonthCalendar(this, "MonthCalendar1", new Point(10, 10), new Dimension(240, 170));
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 194), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 450, 234);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogPenale
{
	public DialogPenale(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogPenale", true)
	{
		oDCrokspl = new SingleLineEdit(this, "rokspl", new Point(10, 10), new Dimension(220, 22));
		oDCdatum_od = new SingleLineEdit(this, "datum_od", new Point(10, 38), new Dimension(220, 22));
		oDCchkdvoj_sadzba = new CheckBox(this, "chkdvoj_sadzba", new Point(10, 66), new Dimension(300, 22), "Dvoj sadzba");
		oDCIbaUhradene = new CheckBox(this, "IbaUhradene", new Point(10, 94), new Dimension(300, 22), "Iba Uhradene");
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(10, 122), new Dimension(300, 20), "");
		oDCpozn = new ComboBox(this, "pozn", new Point(10, 148), new Dimension(220, 22));
		oDCchkIbaZostava = new CheckBox(this, "chkIbaZostava", new Point(10, 176), new Dimension(300, 22), "Iba Zostava");
		oDCPopisIbaUhradene = new MultiLineEdit(this, "PopisIbaUhradene", new Point(10, 204), new Dimension(420, 110));
		oDCPopisIbaZostava = new MultiLineEdit(this, "PopisIbaZostava", new Point(10, 320), new Dimension(420, 110));
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(10, 436), new Dimension(300, 20), "");
		oDCchkIbaTalmelorZostavy = new CheckBox(this, "chkIbaTalmelorZostavy", new Point(10, 462), new Dimension(300, 22), "Iba Talmelor Zostavy");
		oDCtheFixedText2 = new FixedText(this, "theFixedText2", new Point(10, 490), new Dimension(300, 20), "");
		oDCtheFixedText1 = new FixedText(this, "theFixedText1", new Point(10, 516), new Dimension(300, 20), "");
		oDCdatum = new SingleLineEdit(this, "datum", new Point(10, 542), new Dimension(220, 22));
		oDCchkO = new CheckBox(this, "chkO", new Point(10, 570), new Dimension(300, 22), "O");
		oDCchkd4 = new CheckBox(this, "chkd4", new Point(450, 10), new Dimension(300, 22), "D 4");
		oDCchkd2 = new CheckBox(this, "chkd2", new Point(450, 38), new Dimension(300, 22), "D 2");
		oDCtheFixedText3 = new FixedText(this, "theFixedText3", new Point(450, 66), new Dimension(300, 20), "");
		oDCchkd3 = new CheckBox(this, "chkd3", new Point(450, 92), new Dimension(300, 22), "D 3");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(10, 606), new Dimension(110, 26), "Návrat");
		oCCbtnOK = new PushButton(this, "btnOK", new Point(128, 606), new Dimension(110, 26), "OK");
		VoArgs.Plocha(this, 890, 646);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

public partial class DialogSuma
{
	public DialogSuma(params __Usual[] args) : base(VoArgs.Arg(args, 0), "DialogSuma", true)
	{
		oDCsuma = new SingleLineEdit(this, "suma", new Point(10, 10), new Dimension(220, 22));
		oDCmesiac = new SingleLineEdit(this, "mesiac", new Point(10, 38), new Dimension(220, 22));
		oDCtxtZadajMesiac = new FixedText(this, "txtZadajMesiac", new Point(10, 66), new Dimension(300, 20), "Zadaj Mesiac");
		oDCtxtZadajMesiac1 = new FixedText(this, "txtZadajMesiac1", new Point(10, 92), new Dimension(300, 20), "Zadaj Mesiac 1");
		oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 126), new Dimension(110, 26), "OK");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(128, 126), new Dimension(110, 26), "Návrat");
		oDCmesiac.Hide();
		oDCtxtZadajMesiac.Hide();
		VoArgs.Plocha(this, 450, 166);
		PostInit(VoArgs.Arg(args, 0), VoArgs.Arg(args, 1));
	}
}

