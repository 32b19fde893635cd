// New code of part 003 (not in the first commit): the window layouts that the VO window editor made for the
// totals window WinVymer and its grid VymerSubOkno, the journals PZurnalOkno (work, P_ZURNAL<year>) and ZurnalOkno
// (addresses, E_ZURNAL), the dialog VyberOkno (changes in the population register) and the grid W_Zoznam_sub:
// one control per field their code declares, named as VO dispatch and the data binding use them. Plainest layout.
using XSharp;
using XSharp.Internal;
using static EVIDPOPL.Functions;

public partial class WinVymer : VO.DataWindow
{
	/// <summary>
	/// The VO arguments arrive by position (owner, control id, server, extra). Only the owner goes
	/// to the base constructor, and PostInit gets the whole array once every control exists.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public WinVymer(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "WinVymer")
	{
		Caption = "[Celkový výmer]";
		// the controls in the order they stand; VO.Layout.Arrange places them (each label beside its field), the grid of
		// the taxpayers below them, the buttons at the bottom
		oDCtheFixedText4 = new VO.FixedText(this, "theFixedText4", null, null, "Saldo:");
		// VSaldo has no caption of its own; the Arrange call below pairs it with theFixedText4
		// ("Saldo:").
		oDCVSaldo = new VO.SingleLineEdit(this, "VSaldo");
		oDCchkNenuloveSaldo = new VO.CheckBox(this, "chkNenuloveSaldo", null, null, "Nenulové saldo");
		oDCchkAktualizovanyVymer = new VO.CheckBox(this, "chkAktualizovanyVymer", null, null, "Aktualizovaný výmer");
		oDCchkibaUrok = new VO.CheckBox(this, "chkibaUrok", null, null, "iba úrok");
		// The "iba" check boxes, their group box and the city-part field are created so the fields
		// exist, then hidden at once. They stay invisible until some code calls Show on them.
		oDCchkibaUrok.Hide();
		oDCchkibaSankcnyUrok = new VO.CheckBox(this, "chkibaSankcnyUrok", null, null, "iba sankčný úrok");
		oDCchkibaSankcnyUrok.Hide();
		oDCchkibaPredpis = new VO.CheckBox(this, "chkibaPredpis", null, null, "iba predpis");
		oDCchkibaPredpis.Hide();
		oDCchkibaPokuty = new VO.CheckBox(this, "chkibaPokuty", null, null, "iba pokuty");
		oDCchkibaPokuty.Hide();
		oDCchkibaDovPredpis = new VO.CheckBox(this, "chkibaDovPredpis", null, null, "iba dov. predpis");
		oDCchkibaDovPredpis.Hide();
		oDCGroupBoxIba = new VO.GroupBox(this, "GroupBoxIba", null, null, "Iba");
		oDCGroupBoxIba.Hide();
		oDCtxtid_mcasti = new VO.FixedText(this, "txtid_mcasti", null, null, "Mestská časť");
		oDCtxtid_mcasti.Hide();
		oDCid_mcasti = new VO.SingleLineEdit(this, "id_mcasti");
		oDCid_mcasti.Hide();
		oDCtheFixedText5 = new VO.FixedText(this, "theFixedText5", null, null, "Súčty:");
		// The eight sum fields dan…saldo have no FixedText of their own. In the Arrange list each
		// is followed by a plain caption ("Daň", "Sankč. úrok", …) instead of a control name.
		oDCdan = new VO.SingleLineEdit(this, "dan");
		oDCpenale = new VO.SingleLineEdit(this, "penale");
		oDCpokuta = new VO.SingleLineEdit(this, "pokuta");
		oDCnedopl = new VO.SingleLineEdit(this, "nedopl");
		oDCurok = new VO.SingleLineEdit(this, "urok");
		oDCdovpredpis = new VO.SingleLineEdit(this, "dovpredpis");
		oDCuhradene = new VO.SingleLineEdit(this, "uhradene");
		oDCsaldo = new VO.SingleLineEdit(this, "saldo");
		oCCbtnUhrady = new VO.PushButton(this, "btnUhrady", null, null, "Úhrady");
		oCCbtnDoklady = new VO.PushButton(this, "btnDoklady", null, null, "Doklady");
		oCCbtnPenale = new VO.PushButton(this, "btnPenale", null, null, "Sankč. úrok");
		oCCbtnPokuta = new VO.PushButton(this, "btnPokuta", null, null, "Pokuty");
		oCCbtnSplatky = new VO.PushButton(this, "btnSplatky", null, null, "Splátky");
		oCCbtnNedopl = new VO.PushButton(this, "btnNedopl", null, null, "Nedoplatky");
		oCCbtnUrok = new VO.PushButton(this, "btnUrok", null, null, "Úrok");
		oCCbtnDovpredpis = new VO.PushButton(this, "btnDovpredpis", null, null, "Dov. predpis");
		oCCbtnAktual = new VO.PushButton(this, "btnAktual", null, null, "Aktualizuj");
		// Only the owner is passed, so args has one element and VymerSubOkno skips its Use branch.
		// The grid starts with no server until code attaches one.
		oSFVymerSubOkno = new VymerSubOkno(this);
		// Names come in pairs: field first, then its label, which is either a FixedText created
		// above or a literal caption text. The order of the pairs is the order of the fields on
		// the form.
		VO.Layout.Arrange(this, 5, "VSaldo", "theFixedText4", "id_mcasti", "txtid_mcasti", "dan", "Daň", "penale", "Sankč. úrok", "pokuta", "Pokuty",
			"nedopl", "Nedoplatky", "urok", "Úrok", "dovpredpis", "Dov. predpis", "uhradene", "Uhradené", "saldo", "Saldo");
		// The menu is set before PostInit, so PostInit already sees it.
		Menu = new MENUEVID();
		PostInit(args);
	}
}

public partial class VymerSubOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public VymerSubOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "VymerSubOkno")
	{
		// Every column is width 12 and bound by the field name of the server given to Use. The
		// names must match the server's columns, or the column finds no field.
		oDBRODCIS = new VO.DataColumn(12, "RODCIS");
		oDBRODCIS.Caption = "VS";
		Browser.AddColumn(oDBRODCIS);
		oDBPRIEZVISKO = new VO.DataColumn(12, "PRIEZVISKO");
		oDBPRIEZVISKO.Caption = "Priezvisko";
		Browser.AddColumn(oDBPRIEZVISKO);
		oDBDAN = new VO.DataColumn(12, "DAN");
		oDBDAN.Caption = "Daň";
		Browser.AddColumn(oDBDAN);
		oDBPENALE = new VO.DataColumn(12, "PENALE");
		oDBPENALE.Caption = "Sankč. úrok";
		Browser.AddColumn(oDBPENALE);
		oDBPOKUTA = new VO.DataColumn(12, "POKUTA");
		oDBPOKUTA.Caption = "Pokuta";
		Browser.AddColumn(oDBPOKUTA);
		oDBNEDOPL = new VO.DataColumn(12, "NEDOPL");
		oDBNEDOPL.Caption = "Nedoplatok";
		Browser.AddColumn(oDBNEDOPL);
		oDBUROK = new VO.DataColumn(12, "UROK");
		oDBUROK.Caption = "Úrok";
		Browser.AddColumn(oDBUROK);
		oDBDOVPREDPIS = new VO.DataColumn(12, "DOVPREDPIS");
		oDBDOVPREDPIS.Caption = "Dov. predpis";
		Browser.AddColumn(oDBDOVPREDPIS);
		oDBUHRADENE = new VO.DataColumn(12, "UHRADENE");
		oDBUHRADENE.Caption = "Uhradené";
		Browser.AddColumn(oDBUHRADENE);
		oDBSALDO = new VO.DataColumn(12, "SALDO");
		oDBSALDO.Caption = "Saldo";
		Browser.AddColumn(oDBSALDO);
		// A server is attached only when a non-NIL third argument (oServer) is given. With fewer
		// arguments the grid stays empty.
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
		// ViewAs comes after the columns and the optional Use, so the browse view opens with its
		// columns already in place.
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}

public partial class PZurnalOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public PZurnalOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "PZurnalOkno")
	{
		Caption = "[Žurnál práce]";
		oDCFixedText1 = new VO.FixedText(this, "FixedText1", null, null, "Dátum");
		oDCdatum = new VO.SingleLineEdit(this, "datum");
		oDCFixedText2 = new VO.FixedText(this, "FixedText2", null, null, "Čas");
		oDCcas = new VO.SingleLineEdit(this, "cas");
		oDCFixedText3 = new VO.FixedText(this, "FixedText3", null, null, "Kód");
		oDCkod = new VO.SingleLineEdit(this, "kod");
		oDCFixedText4 = new VO.FixedText(this, "FixedText4", null, null, "VS");
		oDCrodcis = new VO.SingleLineEdit(this, "rodcis");
		oDCFixedText5 = new VO.FixedText(this, "FixedText5", null, null, "Činnosť");
		oDCcinnost = new VO.SingleLineEdit(this, "cinnost");
		oDCFixedText6 = new VO.FixedText(this, "FixedText6", null, null, "Skupina");
		oDCskupina = new VO.SingleLineEdit(this, "skupina");
		oDCFixedText7 = new VO.FixedText(this, "FixedText7", null, null, "Objekt");
		oDCobjekt = new VO.SingleLineEdit(this, "objekt");
		oDCFixedText8 = new VO.FixedText(this, "FixedText8", null, null, "Saldo pred");
		oDCsaldo_old = new VO.SingleLineEdit(this, "saldo_old");
		oDCsaldo_rozdiel = new VO.SingleLineEdit(this, "saldo_rozdiel");
		oDCsaldo = new VO.SingleLineEdit(this, "saldo");
		oDCFixedText9 = new VO.FixedText(this, "FixedText9", null, null, "Popis činnosti");
		oDCpopiscin = new VO.SingleLineEdit(this, "popiscin");
		oDCFixedText10 = new VO.FixedText(this, "FixedText10", null, null, "Popis skupiny");
		oDCpopisskup = new VO.SingleLineEdit(this, "popisskup");
		oDCtxtZurnalPrace = new VO.FixedText(this, "txtZurnalPrace", null, null, "Žurnál práce");
		// saldo_rozdiel and saldo have no FixedText, so their pairs carry the literal captions
		// "Rozdiel salda" and "Saldo po". The other fields pair with FixedText1..10.
		VO.Layout.Arrange(this, 3, "datum", "FixedText1", "cas", "FixedText2", "kod", "FixedText3", "rodcis", "FixedText4",
			"cinnost", "FixedText5", "skupina", "FixedText6", "objekt", "FixedText7", "saldo_old", "FixedText8", "saldo_rozdiel", "Rozdiel salda",
			"saldo", "Saldo po", "popiscin", "FixedText9", "popisskup", "FixedText10");
		Size = new VO.Dimension(900, 560);     // it opens as the list of its rows
		// The browse shows ten of the form's fields; popiscin and popisskup appear only in the
		// form view.
		oDBdatum = new VO.DataColumn(12, "datum");
		oDBdatum.Caption = "Dátum";
		Browser.AddColumn(oDBdatum);
		oDBcas = new VO.DataColumn(12, "cas");
		oDBcas.Caption = "Čas";
		Browser.AddColumn(oDBcas);
		oDBkod = new VO.DataColumn(12, "kod");
		oDBkod.Caption = "Kód";
		Browser.AddColumn(oDBkod);
		oDBrodcis = new VO.DataColumn(12, "rodcis");
		oDBrodcis.Caption = "VS";
		Browser.AddColumn(oDBrodcis);
		oDBcinnost = new VO.DataColumn(12, "cinnost");
		oDBcinnost.Caption = "Činnosť";
		Browser.AddColumn(oDBcinnost);
		oDBskupina = new VO.DataColumn(12, "skupina");
		oDBskupina.Caption = "Skupina";
		Browser.AddColumn(oDBskupina);
		oDBobjekt = new VO.DataColumn(12, "objekt");
		oDBobjekt.Caption = "Objekt";
		Browser.AddColumn(oDBobjekt);
		oDBsaldo_old = new VO.DataColumn(12, "saldo_old");
		oDBsaldo_old.Caption = "Saldo pred";
		Browser.AddColumn(oDBsaldo_old);
		oDBsaldo_rozdiel = new VO.DataColumn(12, "saldo_rozdiel");
		oDBsaldo_rozdiel.Caption = "Rozdiel salda";
		Browser.AddColumn(oDBsaldo_rozdiel);
		oDBsaldo = new VO.DataColumn(12, "saldo");
		oDBsaldo.Caption = "Saldo po";
		Browser.AddColumn(oDBsaldo);
		Menu = new UPDMENU();
		// As in the sub-grids, the server is attached only from a non-NIL third argument, before
		// ViewAs switches to the list.
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}

public partial class ZurnalOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public ZurnalOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ZurnalOkno")
	{
		Caption = "[Žurnál adries]";
		oDCSC_RODCIS = new VO.FixedText(this, "SC_RODCIS", null, null, "VS");
		oDCRODCIS = new VO.SingleLineEdit(this, "RODCIS");
		oDCSC_RC1 = new VO.FixedText(this, "SC_RC1", null, null, "Dátum");
		oDCdatum = new VO.SingleLineEdit(this, "datum");
		oDCSC_RC2 = new VO.FixedText(this, "SC_RC2", null, null, "Čas");
		oDCcas = new VO.SingleLineEdit(this, "cas");
		oDCSC_RC3 = new VO.FixedText(this, "SC_RC3", null, null, "Kód");
		oDCkod = new VO.SingleLineEdit(this, "kod");
		oDCFixedText25 = new VO.FixedText(this, "FixedText25", null, null, "Priezvisko");
		oDCPRIEZVISKO = new VO.SingleLineEdit(this, "PRIEZVISKO");
		oDCFixedText26 = new VO.FixedText(this, "FixedText26", null, null, "Meno");
		oDCMENO = new VO.SingleLineEdit(this, "MENO");
		oDCFixedText27 = new VO.FixedText(this, "FixedText27", null, null, "Titul");
		oDCTITUL = new VO.SingleLineEdit(this, "TITUL");
		// Prav is not named in the Arrange call below; only the edit/label pairs are.
		oDCPrav = new VO.CheckBox(this, "Prav", null, null, "Právnická osoba");
		oDCSC_RC = new VO.FixedText(this, "SC_RC", null, null, "RČ/IČO");
		oDCRC = new VO.SingleLineEdit(this, "RC");
		oDCSC_ULICA = new VO.FixedText(this, "SC_ULICA", null, null, "Ulica");
		oDCULICA = new VO.SingleLineEdit(this, "ULICA");
		oDCSC_PSC = new VO.FixedText(this, "SC_PSC", null, null, "PSČ");
		oDCPSC = new VO.SingleLineEdit(this, "PSC");
		oDCNAZOV = new VO.SingleLineEdit(this, "NAZOV");
		oDCSC_OBEC = new VO.FixedText(this, "SC_OBEC", null, null, "Obec");
		oDCOBEC = new VO.SingleLineEdit(this, "OBEC");
		oDCSTATT = new VO.SingleLineEdit(this, "STATT");
		oDCSC_TELEFON = new VO.FixedText(this, "SC_TELEFON", null, null, "Telefón");
		oDCTELEFON = new VO.SingleLineEdit(this, "TELEFON");
		oDCFAX = new VO.SingleLineEdit(this, "FAX");
		oDCFixedText19 = new VO.FixedText(this, "FixedText19", null, null, "Poznámka");
		oDCPozn = new VO.SingleLineEdit(this, "Pozn");
		// The six group boxes are created without captions and hidden straight away, so they take
		// no visible part in the layout.
		oDCGroupBox1 = new VO.GroupBox(this, "GroupBox1");
		oDCGroupBox1.Hide();
		oDCGroupBox2 = new VO.GroupBox(this, "GroupBox2");
		oDCGroupBox2.Hide();
		oDCGroupBox3 = new VO.GroupBox(this, "GroupBox3");
		oDCGroupBox3.Hide();
		oDCGroupBox4 = new VO.GroupBox(this, "GroupBox4");
		oDCGroupBox4.Hide();
		oDCGroupBox5 = new VO.GroupBox(this, "GroupBox5");
		oDCGroupBox5.Hide();
		oDCGroupBox6 = new VO.GroupBox(this, "GroupBox6");
		oDCGroupBox6.Hide();
		// NAZOV, STATT and FAX have no FixedText and are paired with the literal captions "Pošta",
		// "Štát" and "Fax". The rest pair with the SC_… and FixedText… labels.
		VO.Layout.Arrange(this, 3, "RODCIS", "SC_RODCIS", "datum", "SC_RC1", "cas", "SC_RC2", "kod", "SC_RC3", "PRIEZVISKO", "FixedText25",
			"MENO", "FixedText26", "TITUL", "FixedText27", "RC", "SC_RC", "ULICA", "SC_ULICA", "PSC", "SC_PSC", "NAZOV", "Pošta", "OBEC", "SC_OBEC",
			"STATT", "Štát", "TELEFON", "SC_TELEFON", "FAX", "Fax", "Pozn", "FixedText19");
		Size = new VO.Dimension(900, 560);     // it opens as the list of its rows
		// The list shows ten columns; RC, OBEC, STATT, TELEFON, FAX and Pozn are left to the form
		// view.
		oDBRODCIS = new VO.DataColumn(12, "RODCIS");
		oDBRODCIS.Caption = "VS";
		Browser.AddColumn(oDBRODCIS);
		oDBPRIEZVISKO = new VO.DataColumn(12, "PRIEZVISKO");
		oDBPRIEZVISKO.Caption = "Priezvisko";
		Browser.AddColumn(oDBPRIEZVISKO);
		oDBMENO = new VO.DataColumn(12, "MENO");
		oDBMENO.Caption = "Meno";
		Browser.AddColumn(oDBMENO);
		oDBTITUL = new VO.DataColumn(12, "TITUL");
		oDBTITUL.Caption = "Titul";
		Browser.AddColumn(oDBTITUL);
		oDBULICA = new VO.DataColumn(12, "ULICA");
		oDBULICA.Caption = "Ulica";
		Browser.AddColumn(oDBULICA);
		oDBPSC = new VO.DataColumn(12, "PSC");
		oDBPSC.Caption = "PSČ";
		Browser.AddColumn(oDBPSC);
		oDBNAZOV = new VO.DataColumn(12, "NAZOV");
		oDBNAZOV.Caption = "Pošta";
		Browser.AddColumn(oDBNAZOV);
		oDBdatum = new VO.DataColumn(12, "datum");
		oDBdatum.Caption = "Dátum";
		Browser.AddColumn(oDBdatum);
		oDBcas = new VO.DataColumn(12, "cas");
		oDBcas.Caption = "Čas";
		Browser.AddColumn(oDBcas);
		oDBkod = new VO.DataColumn(12, "kod");
		oDBkod.Caption = "Kód";
		Browser.AddColumn(oDBkod);
		Menu = new UPDMENU();
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}

// VyberOkno is opened as `new VyberOkno(this)` and then ended: the dialog runs while it is being made
public partial class VyberOkno : VO.DataDialog
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public VyberOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "VyberOkno")
	{
		Caption = "Zmeny v evidencii obyvateľstva";
		oDCGroupBox1 = new VO.GroupBox(this, "GroupBox1", null, null, "Stav");
		oDCGroupBox1.Hide();
		oDCText1 = new VO.FixedText(this, "Text1", null, null, "Typ zmeny:");
		// The combo box takes its field name "ciszmien" from its control name, not from the
		// ChangeCombo property that holds it.
		ChangeCombo = new VO.ComboBox(this, "ciszmien");
		oDCGroupStav = new VO.RadioButtonGroup(this, "GroupStav", null, null, "Stav");
		SettledRadio = new VO.RadioButton(this, "radVybavene", null, null, "Vybavené");
		UnsettledRadio = new VO.RadioButton(this, "radNevybavene", null, null, "Nevybavené");
		AllRadio = new VO.RadioButton(this, "radVsetky", null, null, "Všetky");
		ShowButton = new VO.PushButton(this, "BtnZobraz", null, null, "Zobraz");
		oCCbtnNavrat = new VO.PushButton(this, "btnNavrat", null, null, "Návrat");
		VO.Layout.Arrange(this, 2, "ciszmien", "Text1");
		// FillUsing pairs each radio button with a value. Choosing Vybavené, Nevybavené or Všetky
		// sets the group's Value to "V", "N" or "A".
		oDCGroupStav.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { SettledRadio, "V" }), new __Array(new __Usual[] { UnsettledRadio, "N" }), new __Array(new __Usual[] { AllRadio, "A" }) }));
		// PostInit must run before ShowModal. ShowModal does not return until the dialog closes,
		// so anything placed after it runs only once the user has left the dialog.
		PostInit(args);
		ShowModal();
	}
}

public partial class W_Zoznam_sub : VO.DataWindow
{
	/// <summary>
	/// W_Zoznam creates this grid with (owner, NIL, its own fourth argument), so that argument
	/// lands in args[2] here. W_Zoznam.NaplnAktSelect later replaces the server with Use(oSel).
	/// </summary>
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public W_Zoznam_sub(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_Zoznam_sub")
	{
		oDCFixedText6 = new VO.FixedText(this, "FixedText6", null, null, "PSČ");
		oDCPSC = new VO.SingleLineEdit(this, "PSC");
		oDCFixedText5 = new VO.FixedText(this, "FixedText5", null, null, "Mesto");
		oDCMesto = new VO.SingleLineEdit(this, "Mesto");
		oDCFixedText4 = new VO.FixedText(this, "FixedText4", null, null, "Ulica");
		oDCUlica = new VO.SingleLineEdit(this, "Ulica");
		oDCFixedText3 = new VO.FixedText(this, "FixedText3", null, null, "Meno");
		oDCMeno = new VO.SingleLineEdit(this, "Meno");
		oDCFixedText2 = new VO.FixedText(this, "FixedText2", null, null, "RČ");
		oDCRC = new VO.SingleLineEdit(this, "RC");
		oDCFixedText1 = new VO.FixedText(this, "FixedText1", null, null, "Typ zmeny");
		oDCTypZmeny = new VO.SingleLineEdit(this, "TypZmeny");
		oDCFixedText7 = new VO.FixedText(this, "FixedText7", null, null, "Stav");
		oDCStav = new VO.SingleLineEdit(this, "Stav");
		// tmst and DatumZmeny have no FixedText; the Arrange list gives them the captions "Čas
		// zápisu" and "Dátum zmeny".
		oDCtmst = new VO.SingleLineEdit(this, "tmst");
		oDCFixedText8 = new VO.FixedText(this, "FixedText8", null, null, "Poznámka");
		oDCPozn = new VO.SingleLineEdit(this, "Pozn");
		oDCDatumZmeny = new VO.SingleLineEdit(this, "DatumZmeny");
		VO.Layout.Arrange(this, 3, "PSC", "FixedText6", "Mesto", "FixedText5", "Ulica", "FixedText4", "Meno", "FixedText3", "RC", "FixedText2",
			"TypZmeny", "FixedText1", "Stav", "FixedText7", "tmst", "Čas zápisu", "Pozn", "FixedText8", "DatumZmeny", "Dátum zmeny");
		// The grid lists nine fields; tmst is left to the form view.
		oDBTypZmeny = new VO.DataColumn(12, "TypZmeny");
		oDBTypZmeny.Caption = "Typ zmeny";
		Browser.AddColumn(oDBTypZmeny);
		oDBRC = new VO.DataColumn(12, "RC");
		oDBRC.Caption = "RČ";
		Browser.AddColumn(oDBRC);
		oDBMeno = new VO.DataColumn(12, "Meno");
		oDBMeno.Caption = "Meno";
		Browser.AddColumn(oDBMeno);
		oDBUlica = new VO.DataColumn(12, "Ulica");
		oDBUlica.Caption = "Ulica";
		Browser.AddColumn(oDBUlica);
		oDBMesto = new VO.DataColumn(12, "Mesto");
		oDBMesto.Caption = "Mesto";
		Browser.AddColumn(oDBMesto);
		oDBPSC = new VO.DataColumn(12, "PSC");
		oDBPSC.Caption = "PSČ";
		Browser.AddColumn(oDBPSC);
		oDBStav = new VO.DataColumn(12, "Stav");
		oDBStav.Caption = "Stav";
		Browser.AddColumn(oDBStav);
		oDBPozn = new VO.DataColumn(12, "Pozn");
		oDBPozn.Caption = "Poznámka";
		Browser.AddColumn(oDBPozn);
		oDBDatumZmeny = new VO.DataColumn(12, "DatumZmeny");
		oDBDatumZmeny.Caption = "Dátum zmeny";
		Browser.AddColumn(oDBDatumZmeny);
		// With a NIL fourth argument to W_Zoznam, args[2] is NIL, so no server is set and the grid
		// waits for NaplnAktSelect.
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}
