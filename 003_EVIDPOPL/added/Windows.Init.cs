// New code of part 003 (not in the first commit): the window layouts that the VO window editor made for the
// totals window WinVymer and its grid VymerSubOkno, the journals PZurnalOkno (work, P_ZURNAL<year>) and ZurnalOkno
// (addresses, E_ZURNAL), the dialog VyberOkno (changes in the population register) and the grid W_Zoznam_sub:
// one control per field their code declares, named as VO dispatch and the data binding use them. Plainest layout.
using XSharp;
using XSharp.Internal;
using static EVIDPOPL.Functions;

public partial class WinVymer : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public WinVymer(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "WinVymer")
	{
		Caption = "[Celkový výmer]";
		Size = new VO.Dimension(1020, 640);
		oCCbtnUhrady = new VO.PushButton(this, "btnUhrady", new VO.Point(8, 8), new VO.Dimension(100, 26), "Úhrady");
		oCCbtnDoklady = new VO.PushButton(this, "btnDoklady", new VO.Point(114, 8), new VO.Dimension(100, 26), "Doklady");
		oDCtheFixedText4 = new VO.FixedText(this, "theFixedText4", new VO.Point(220, 8), new VO.Dimension(110, 20), "Saldo:");
		oDCVSaldo = new VO.SingleLineEdit(this, "VSaldo", new VO.Point(336, 8), new VO.Dimension(110, 22));
		oCCbtnPenale = new VO.PushButton(this, "btnPenale", new VO.Point(452, 8), new VO.Dimension(100, 26), "Sankč. úrok");
		oCCbtnPokuta = new VO.PushButton(this, "btnPokuta", new VO.Point(558, 8), new VO.Dimension(100, 26), "Pokuty");
		oCCbtnSplatky = new VO.PushButton(this, "btnSplatky", new VO.Point(664, 8), new VO.Dimension(100, 26), "Splátky");
		oCCbtnNedopl = new VO.PushButton(this, "btnNedopl", new VO.Point(770, 8), new VO.Dimension(100, 26), "Nedoplatky");
		oDCdan = new VO.SingleLineEdit(this, "dan", new VO.Point(876, 8), new VO.Dimension(110, 22));
		oDCpenale = new VO.SingleLineEdit(this, "penale", new VO.Point(8, 36), new VO.Dimension(110, 22));
		oDCpokuta = new VO.SingleLineEdit(this, "pokuta", new VO.Point(124, 36), new VO.Dimension(110, 22));
		oDCnedopl = new VO.SingleLineEdit(this, "nedopl", new VO.Point(240, 36), new VO.Dimension(110, 22));
		oDCdovpredpis = new VO.SingleLineEdit(this, "dovpredpis", new VO.Point(356, 36), new VO.Dimension(110, 22));
		oDCuhradene = new VO.SingleLineEdit(this, "uhradene", new VO.Point(472, 36), new VO.Dimension(110, 22));
		oDCsaldo = new VO.SingleLineEdit(this, "saldo", new VO.Point(588, 36), new VO.Dimension(110, 22));
		oDCurok = new VO.SingleLineEdit(this, "urok", new VO.Point(704, 36), new VO.Dimension(110, 22));
		oCCbtnUrok = new VO.PushButton(this, "btnUrok", new VO.Point(820, 36), new VO.Dimension(100, 26), "Úrok");
		oCCbtnDovpredpis = new VO.PushButton(this, "btnDovpredpis", new VO.Point(8, 64), new VO.Dimension(100, 26), "Dov. predpis");
		oDCtheFixedText5 = new VO.FixedText(this, "theFixedText5", new VO.Point(114, 64), new VO.Dimension(110, 20), "Súčty (daň, sankč. úrok, pokuty, nedoplatky, dov. predpis, úhrady, saldo, úrok):");
		oDCid_mcasti = new VO.SingleLineEdit(this, "id_mcasti", new VO.Point(230, 64), new VO.Dimension(110, 22));
		oDCid_mcasti.Hide();
		oDCtxtid_mcasti = new VO.FixedText(this, "txtid_mcasti", new VO.Point(346, 64), new VO.Dimension(110, 20), "Mestská časť");
		oDCtxtid_mcasti.Hide();
		oDCchkNenuloveSaldo = new VO.CheckBox(this, "chkNenuloveSaldo", new VO.Point(462, 64), new VO.Dimension(150, 20), "Nenulové saldo");
		oDCchkAktualizovanyVymer = new VO.CheckBox(this, "chkAktualizovanyVymer", new VO.Point(618, 64), new VO.Dimension(150, 20), "Aktualizovaný výmer");
		oDCchkibaUrok = new VO.CheckBox(this, "chkibaUrok", new VO.Point(774, 64), new VO.Dimension(150, 20), "iba úrok");
		oDCchkibaUrok.Hide();
		oDCchkibaSankcnyUrok = new VO.CheckBox(this, "chkibaSankcnyUrok", new VO.Point(8, 92), new VO.Dimension(150, 20), "iba sankčný úrok");
		oDCchkibaSankcnyUrok.Hide();
		oDCchkibaPredpis = new VO.CheckBox(this, "chkibaPredpis", new VO.Point(164, 92), new VO.Dimension(150, 20), "iba predpis");
		oDCchkibaPredpis.Hide();
		oDCchkibaPokuty = new VO.CheckBox(this, "chkibaPokuty", new VO.Point(320, 92), new VO.Dimension(150, 20), "iba pokuty");
		oDCchkibaPokuty.Hide();
		oDCchkibaDovPredpis = new VO.CheckBox(this, "chkibaDovPredpis", new VO.Point(476, 92), new VO.Dimension(150, 20), "iba dov. predpis");
		oDCchkibaDovPredpis.Hide();
		oDCGroupBoxIba = new VO.GroupBox(this, "GroupBoxIba", new VO.Point(0, 0), new VO.Dimension(0, 0), "Iba");
		oDCGroupBoxIba.Hide();
		oCCbtnAktual = new VO.PushButton(this, "btnAktual", new VO.Point(632, 92), new VO.Dimension(100, 26), "Aktualizuj");
		oSFVymerSubOkno = new VymerSubOkno(this);
		Menu = new MENUEVID();
		PostInit(args);
	}
}

public partial class VymerSubOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public VymerSubOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "VymerSubOkno")
	{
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
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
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
		Size = new VO.Dimension(900, 560);
		oDCdatum = new VO.SingleLineEdit(this, "datum", new VO.Point(8, 8), new VO.Dimension(110, 22));
		oDCFixedText1 = new VO.FixedText(this, "FixedText1", new VO.Point(124, 8), new VO.Dimension(110, 20), "Dátum");
		oDCcas = new VO.SingleLineEdit(this, "cas", new VO.Point(240, 8), new VO.Dimension(110, 22));
		oDCFixedText2 = new VO.FixedText(this, "FixedText2", new VO.Point(356, 8), new VO.Dimension(110, 20), "Čas");
		oDCkod = new VO.SingleLineEdit(this, "kod", new VO.Point(472, 8), new VO.Dimension(110, 22));
		oDCFixedText3 = new VO.FixedText(this, "FixedText3", new VO.Point(588, 8), new VO.Dimension(110, 20), "Kód");
		oDCrodcis = new VO.SingleLineEdit(this, "rodcis", new VO.Point(8, 36), new VO.Dimension(110, 22));
		oDCFixedText4 = new VO.FixedText(this, "FixedText4", new VO.Point(124, 36), new VO.Dimension(110, 20), "VS");
		oDCcinnost = new VO.SingleLineEdit(this, "cinnost", new VO.Point(240, 36), new VO.Dimension(110, 22));
		oDCFixedText5 = new VO.FixedText(this, "FixedText5", new VO.Point(356, 36), new VO.Dimension(110, 20), "Činnosť");
		oDCskupina = new VO.SingleLineEdit(this, "skupina", new VO.Point(472, 36), new VO.Dimension(110, 22));
		oDCFixedText6 = new VO.FixedText(this, "FixedText6", new VO.Point(588, 36), new VO.Dimension(110, 20), "Skupina");
		oDCobjekt = new VO.SingleLineEdit(this, "objekt", new VO.Point(8, 64), new VO.Dimension(110, 22));
		oDCFixedText7 = new VO.FixedText(this, "FixedText7", new VO.Point(124, 64), new VO.Dimension(110, 20), "Objekt");
		oDCsaldo_old = new VO.SingleLineEdit(this, "saldo_old", new VO.Point(240, 64), new VO.Dimension(110, 22));
		oDCsaldo_rozdiel = new VO.SingleLineEdit(this, "saldo_rozdiel", new VO.Point(356, 64), new VO.Dimension(110, 22));
		oDCsaldo = new VO.SingleLineEdit(this, "saldo", new VO.Point(472, 64), new VO.Dimension(110, 22));
		oDCFixedText8 = new VO.FixedText(this, "FixedText8", new VO.Point(588, 64), new VO.Dimension(110, 20), "Saldo pred / rozdiel / po");
		oDCpopiscin = new VO.SingleLineEdit(this, "popiscin", new VO.Point(8, 92), new VO.Dimension(110, 22));
		oDCpopisskup = new VO.SingleLineEdit(this, "popisskup", new VO.Point(124, 92), new VO.Dimension(110, 22));
		oDCFixedText9 = new VO.FixedText(this, "FixedText9", new VO.Point(240, 92), new VO.Dimension(110, 20), "Popis činnosti");
		oDCFixedText10 = new VO.FixedText(this, "FixedText10", new VO.Point(356, 92), new VO.Dimension(110, 20), "Popis skupiny");
		oDCtxtZurnalPrace = new VO.FixedText(this, "txtZurnalPrace", new VO.Point(472, 92), new VO.Dimension(110, 20), "Žurnál práce");
		oDBdatum = new VO.DataColumn(12, "datum");
		oDBdatum.Caption = "datum";
		Browser.AddColumn(oDBdatum);
		oDBcas = new VO.DataColumn(12, "cas");
		oDBcas.Caption = "cas";
		Browser.AddColumn(oDBcas);
		oDBkod = new VO.DataColumn(12, "kod");
		oDBkod.Caption = "kod";
		Browser.AddColumn(oDBkod);
		oDBrodcis = new VO.DataColumn(12, "rodcis");
		oDBrodcis.Caption = "rodcis";
		Browser.AddColumn(oDBrodcis);
		oDBcinnost = new VO.DataColumn(12, "cinnost");
		oDBcinnost.Caption = "cinnost";
		Browser.AddColumn(oDBcinnost);
		oDBskupina = new VO.DataColumn(12, "skupina");
		oDBskupina.Caption = "skupina";
		Browser.AddColumn(oDBskupina);
		oDBobjekt = new VO.DataColumn(12, "objekt");
		oDBobjekt.Caption = "objekt";
		Browser.AddColumn(oDBobjekt);
		oDBsaldo_old = new VO.DataColumn(12, "saldo_old");
		oDBsaldo_old.Caption = "saldo_old";
		Browser.AddColumn(oDBsaldo_old);
		oDBsaldo_rozdiel = new VO.DataColumn(12, "saldo_rozdiel");
		oDBsaldo_rozdiel.Caption = "saldo_rozdiel";
		Browser.AddColumn(oDBsaldo_rozdiel);
		oDBsaldo = new VO.DataColumn(12, "saldo");
		oDBsaldo.Caption = "saldo";
		Browser.AddColumn(oDBsaldo);
		Menu = new UPDMENU();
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
		Size = new VO.Dimension(900, 560);
		oDCSC_RODCIS = new VO.FixedText(this, "SC_RODCIS", new VO.Point(8, 8), new VO.Dimension(110, 20), "VS");
		oDCSC_ULICA = new VO.FixedText(this, "SC_ULICA", new VO.Point(124, 8), new VO.Dimension(110, 20), "Ulica");
		oDCSC_OBEC = new VO.FixedText(this, "SC_OBEC", new VO.Point(240, 8), new VO.Dimension(110, 20), "Obec");
		oDCSC_PSC = new VO.FixedText(this, "SC_PSC", new VO.Point(356, 8), new VO.Dimension(110, 20), "PSČ");
		oDCSC_TELEFON = new VO.FixedText(this, "SC_TELEFON", new VO.Point(472, 8), new VO.Dimension(110, 20), "Telefón");
		oDCSC_RC = new VO.FixedText(this, "SC_RC", new VO.Point(588, 8), new VO.Dimension(110, 20), "RČ/IČO");
		oDCRODCIS = new VO.SingleLineEdit(this, "RODCIS", new VO.Point(8, 36), new VO.Dimension(110, 22));
		oDCdatum = new VO.SingleLineEdit(this, "datum", new VO.Point(124, 36), new VO.Dimension(110, 22));
		oDCcas = new VO.SingleLineEdit(this, "cas", new VO.Point(240, 36), new VO.Dimension(110, 22));
		oDCkod = new VO.SingleLineEdit(this, "kod", new VO.Point(356, 36), new VO.Dimension(110, 22));
		oDCPRIEZVISKO = new VO.SingleLineEdit(this, "PRIEZVISKO", new VO.Point(472, 36), new VO.Dimension(110, 22));
		oDCMENO = new VO.SingleLineEdit(this, "MENO", new VO.Point(588, 36), new VO.Dimension(110, 22));
		oDCTITUL = new VO.SingleLineEdit(this, "TITUL", new VO.Point(8, 64), new VO.Dimension(110, 22));
		oDCPrav = new VO.CheckBox(this, "Prav", new VO.Point(124, 64), new VO.Dimension(150, 20), "Právnická osoba");
		oDCRC = new VO.SingleLineEdit(this, "RC", new VO.Point(280, 64), new VO.Dimension(110, 22));
		oDCULICA = new VO.SingleLineEdit(this, "ULICA", new VO.Point(396, 64), new VO.Dimension(110, 22));
		oDCPSC = new VO.SingleLineEdit(this, "PSC", new VO.Point(512, 64), new VO.Dimension(110, 22));
		oDCNAZOV = new VO.SingleLineEdit(this, "NAZOV", new VO.Point(628, 64), new VO.Dimension(110, 22));
		oDCOBEC = new VO.SingleLineEdit(this, "OBEC", new VO.Point(8, 92), new VO.Dimension(110, 22));
		oDCSTATT = new VO.SingleLineEdit(this, "STATT", new VO.Point(124, 92), new VO.Dimension(110, 22));
		oDCTELEFON = new VO.SingleLineEdit(this, "TELEFON", new VO.Point(240, 92), new VO.Dimension(110, 22));
		oDCFAX = new VO.SingleLineEdit(this, "FAX", new VO.Point(356, 92), new VO.Dimension(110, 22));
		oDCFixedText25 = new VO.FixedText(this, "FixedText25", new VO.Point(472, 92), new VO.Dimension(110, 20), "Priezvisko");
		oDCFixedText26 = new VO.FixedText(this, "FixedText26", new VO.Point(588, 92), new VO.Dimension(110, 20), "Meno");
		oDCFixedText27 = new VO.FixedText(this, "FixedText27", new VO.Point(8, 120), new VO.Dimension(110, 20), "Titul");
		oDCPozn = new VO.SingleLineEdit(this, "Pozn", new VO.Point(124, 120), new VO.Dimension(110, 22));
		oDCFixedText19 = new VO.FixedText(this, "FixedText19", new VO.Point(240, 120), new VO.Dimension(110, 20), "Poznámka");
		oDCGroupBox1 = new VO.GroupBox(this, "GroupBox1", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox1.Hide();
		oDCGroupBox2 = new VO.GroupBox(this, "GroupBox2", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox2.Hide();
		oDCGroupBox3 = new VO.GroupBox(this, "GroupBox3", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox3.Hide();
		oDCGroupBox4 = new VO.GroupBox(this, "GroupBox4", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox4.Hide();
		oDCGroupBox5 = new VO.GroupBox(this, "GroupBox5", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox5.Hide();
		oDCGroupBox6 = new VO.GroupBox(this, "GroupBox6", new VO.Point(0, 0), new VO.Dimension(0, 0));
		oDCGroupBox6.Hide();
		oDCSC_RC1 = new VO.FixedText(this, "SC_RC1", new VO.Point(356, 120), new VO.Dimension(110, 20), "Dátum");
		oDCSC_RC2 = new VO.FixedText(this, "SC_RC2", new VO.Point(472, 120), new VO.Dimension(110, 20), "Čas");
		oDCSC_RC3 = new VO.FixedText(this, "SC_RC3", new VO.Point(588, 120), new VO.Dimension(110, 20), "Kód");
		oDBRODCIS = new VO.DataColumn(12, "RODCIS");
		oDBRODCIS.Caption = "RODCIS";
		Browser.AddColumn(oDBRODCIS);
		oDBPRIEZVISKO = new VO.DataColumn(12, "PRIEZVISKO");
		oDBPRIEZVISKO.Caption = "PRIEZVISKO";
		Browser.AddColumn(oDBPRIEZVISKO);
		oDBMENO = new VO.DataColumn(12, "MENO");
		oDBMENO.Caption = "MENO";
		Browser.AddColumn(oDBMENO);
		oDBTITUL = new VO.DataColumn(12, "TITUL");
		oDBTITUL.Caption = "TITUL";
		Browser.AddColumn(oDBTITUL);
		oDBULICA = new VO.DataColumn(12, "ULICA");
		oDBULICA.Caption = "ULICA";
		Browser.AddColumn(oDBULICA);
		oDBPSC = new VO.DataColumn(12, "PSC");
		oDBPSC.Caption = "PSC";
		Browser.AddColumn(oDBPSC);
		oDBNAZOV = new VO.DataColumn(12, "NAZOV");
		oDBNAZOV.Caption = "NAZOV";
		Browser.AddColumn(oDBNAZOV);
		oDBdatum = new VO.DataColumn(12, "datum");
		oDBdatum.Caption = "datum";
		Browser.AddColumn(oDBdatum);
		oDBcas = new VO.DataColumn(12, "cas");
		oDBcas.Caption = "cas";
		Browser.AddColumn(oDBcas);
		oDBkod = new VO.DataColumn(12, "kod");
		oDBkod.Caption = "kod";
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
		Size = new VO.Dimension(460, 160);
		ShowButton = new VO.PushButton(this, "BtnZobraz", new VO.Point(8, 8), new VO.Dimension(100, 26), "Zobraz");
		oDCGroupBox1 = new VO.GroupBox(this, "GroupBox1", new VO.Point(0, 0), new VO.Dimension(0, 0), "Stav");
		oDCGroupBox1.Hide();
		oCCbtnNavrat = new VO.PushButton(this, "btnNavrat", new VO.Point(114, 8), new VO.Dimension(100, 26), "Návrat");
		ChangeCombo = new VO.ComboBox(this, "ciszmien", new VO.Point(220, 8), new VO.Dimension(200, 22));
		SettledRadio = new VO.RadioButton(this, "radVybavene", new VO.Point(8, 36), new VO.Dimension(110, 20), "Vybavené");
		UnsettledRadio = new VO.RadioButton(this, "radNevybavene", new VO.Point(124, 36), new VO.Dimension(110, 20), "Nevybavené");
		AllRadio = new VO.RadioButton(this, "radVsetky", new VO.Point(240, 36), new VO.Dimension(110, 20), "Všetky");
		oDCGroupStav = new VO.RadioButtonGroup(this, "GroupStav", new VO.Point(0, 0), new VO.Dimension(0, 0), "Stav");
		oDCText1 = new VO.FixedText(this, "Text1", new VO.Point(8, 64), new VO.Dimension(110, 20), "Typ zmeny:");
		oDCGroupStav.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { SettledRadio, "V" }), new __Array(new __Usual[] { UnsettledRadio, "N" }), new __Array(new __Usual[] { AllRadio, "A" }) }));
		PostInit(args);
		ShowModal();
	}
}

public partial class W_Zoznam_sub : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public W_Zoznam_sub(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_Zoznam_sub")
	{
		oDCPSC = new VO.SingleLineEdit(this, "PSC", new VO.Point(8, 8), new VO.Dimension(110, 22));
		oDCMesto = new VO.SingleLineEdit(this, "Mesto", new VO.Point(124, 8), new VO.Dimension(110, 22));
		oDCUlica = new VO.SingleLineEdit(this, "Ulica", new VO.Point(240, 8), new VO.Dimension(110, 22));
		oDCMeno = new VO.SingleLineEdit(this, "Meno", new VO.Point(356, 8), new VO.Dimension(110, 22));
		oDCRC = new VO.SingleLineEdit(this, "RC", new VO.Point(472, 8), new VO.Dimension(110, 22));
		oDCTypZmeny = new VO.SingleLineEdit(this, "TypZmeny", new VO.Point(588, 8), new VO.Dimension(110, 22));
		oDCStav = new VO.SingleLineEdit(this, "Stav", new VO.Point(8, 36), new VO.Dimension(110, 22));
		oDCtmst = new VO.SingleLineEdit(this, "tmst", new VO.Point(124, 36), new VO.Dimension(110, 22));
		oDCPozn = new VO.SingleLineEdit(this, "Pozn", new VO.Point(240, 36), new VO.Dimension(110, 22));
		oDCFixedText1 = new VO.FixedText(this, "FixedText1", new VO.Point(356, 36), new VO.Dimension(110, 20), "Typ zmeny");
		oDCFixedText2 = new VO.FixedText(this, "FixedText2", new VO.Point(472, 36), new VO.Dimension(110, 20), "RČ");
		oDCFixedText3 = new VO.FixedText(this, "FixedText3", new VO.Point(588, 36), new VO.Dimension(110, 20), "Meno");
		oDCFixedText4 = new VO.FixedText(this, "FixedText4", new VO.Point(8, 64), new VO.Dimension(110, 20), "Ulica");
		oDCFixedText5 = new VO.FixedText(this, "FixedText5", new VO.Point(124, 64), new VO.Dimension(110, 20), "Mesto");
		oDCFixedText6 = new VO.FixedText(this, "FixedText6", new VO.Point(240, 64), new VO.Dimension(110, 20), "PSČ");
		oDCFixedText7 = new VO.FixedText(this, "FixedText7", new VO.Point(356, 64), new VO.Dimension(110, 20), "Stav");
		oDCFixedText8 = new VO.FixedText(this, "FixedText8", new VO.Point(472, 64), new VO.Dimension(110, 20), "Poznámka");
		oDCDatumZmeny = new VO.SingleLineEdit(this, "DatumZmeny", new VO.Point(588, 64), new VO.Dimension(110, 22));
		oDBTypZmeny = new VO.DataColumn(12, "TypZmeny");
		oDBTypZmeny.Caption = "TypZmeny";
		Browser.AddColumn(oDBTypZmeny);
		oDBRC = new VO.DataColumn(12, "RC");
		oDBRC.Caption = "RC";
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
		oDBPSC.Caption = "PSC";
		Browser.AddColumn(oDBPSC);
		oDBStav = new VO.DataColumn(12, "Stav");
		oDBStav.Caption = "Stav";
		Browser.AddColumn(oDBStav);
		oDBPozn = new VO.DataColumn(12, "Pozn");
		oDBPozn.Caption = "Pozn";
		Browser.AddColumn(oDBPozn);
		oDBDatumZmeny = new VO.DataColumn(12, "DatumZmeny");
		oDBDatumZmeny.Caption = "DatumZmeny";
		Browser.AddColumn(oDBDatumZmeny);
		if (args.Length > 2 && !args[2].IsNil)
		{
			Use(args[2]);
		}
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}
