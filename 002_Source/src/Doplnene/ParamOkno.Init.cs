// Added for the port (part 002): the constructor of the parameters window ParamOkno (the VO window editor made it; the
// first commit has none). It creates the controls the window's code declares and uses (plainest layout), the radio
// buttons in their groups, hides what btnEnable / PostInit show later, and calls PostInit as VO does.
using XSharp;
using VO;

public partial class ParamOkno : VO.DialogWindow
{
	/// <summary>
	/// The first argument, when one is given, goes to DialogWindow as the owner, and NIL otherwise.
	/// All controls are made in the body before PostInit, so PostInit finds every field already
	/// set.
	/// </summary>
	public ParamOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ParamOkno", true)
	{
		Caption = "Parametre";

		// column 1: program flags
		oDCchkPriamy = new CheckBox(this, "chkPriamy", new Point(10, 10), new Dimension(230, 20), "Priamy zápis");
		// Column 1 stacks six check boxes at x 10, from y 10 to y 120 in steps of 22. Each box is
		// 20 high, which leaves a 2-point gap between them.
		GenerateReportCheck = new CheckBox(this, "GenerateReportCheck", new Point(10, 32), new Dimension(230, 20), "Generovanie zostáv");
		oDCchkBezDiakrit = new CheckBox(this, "chkBezDiakrit", new Point(10, 54), new Dimension(230, 20), "Bez diakritiky");
		oDCchkeurodual = new CheckBox(this, "chkeurodual", new Point(10, 76), new Dimension(230, 20), "Euro duálne");
		oDCchkKontrolaPrenosu = new CheckBox(this, "chkKontrolaPrenosu", new Point(10, 98), new Dimension(230, 20), "Kontrola prenosu nedoplatkov");
		EnableOzttCheck = new CheckBox(this, "EnableOzttCheck", new Point(10, 120), new Dimension(230, 20), "Oznamy cez OZTT");
		// Each radio pair is made before its group box, in a row at the group's top plus 20, with
		// the first button at x 20 and the second at x 130. Skupina then ties the pair into the
		// box it builds at the y it is given.
		oCCCPrepEnable = new RadioButton(this, "CPrepEnable", new Point(20, 166), new Dimension(100, 20), "Áno");
		oCCCPrepDisable = new RadioButton(this, "CPrepDisable", new Point(130, 166), new Dimension(100, 20), "Nie");
		// The groups sit 54 points apart (146, 200, 254, 308) and are 50 high, so this box ends at
		// 196, 4 points above the next. Moving one group means changing both its buttons' y and
		// the y passed here.
		oDCGroupBox2 = Skupina("GroupBox2", 146, "Celkový prepočet", oCCCPrepEnable, oCCCPrepDisable);
		oCCchktyp1 = new RadioButton(this, "chktyp1", new Point(20, 220), new Dimension(100, 20), "Hotové");
		oCCchktyp2 = new RadioButton(this, "chktyp2", new Point(130, 220), new Dimension(100, 20), "Všetky");
		oDCGroupBox3 = Skupina("GroupBox3", 200, "Typ výmeru", oCCchktyp1, oCCchktyp2);
		oCCCKopiaEnable = new RadioButton(this, "CKopiaEnable", new Point(20, 274), new Dimension(100, 20), "Áno");
		oCCCKopiaDisable = new RadioButton(this, "CKopiaDisable", new Point(130, 274), new Dimension(100, 20), "Nie");
		oDCGroupBox7 = Skupina("GroupBox7", 254, "Kópia poplatníka", oCCCKopiaEnable, oCCCKopiaDisable);
		oCCPrenosFiltraEnable = new RadioButton(this, "PrenosFiltraEnable", new Point(20, 328), new Dimension(100, 20), "Áno");
		oCCPrenosFiltraDisable = new RadioButton(this, "PrenosFiltraDisable", new Point(130, 328), new Dimension(100, 20), "Nie");
		oDCGroupBox12 = Skupina("GroupBox12", 308, "Prenos filtra", oCCPrenosFiltraEnable, oCCPrenosFiltraDisable);
		// The label sits 2 points lower than its 22-high edit, so their middles nearly line up
		// (376 and 375). The pair ends at 386, below the last group's bottom at 358.
		oDCtxtdatum_su = new FixedText(this, "txtdatum_su", new Point(10, 366), new Dimension(120, 20), "Dátum sankč. úroku");
		oDCdatum_su = new SingleLineEdit(this, "datum_su", new Point(134, 364), new Dimension(106, 22));

		// column 2: password and the user's card
		oDCGroupBox9 = new GroupBox(this, "GroupBox9", new Point(250, 4), new Dimension(260, 140), "Heslo");
		// Column 2 starts at x 250, to the right of column 1's 240-wide controls. Its buttons and
		// edits end at x 500, inside the 260-wide group boxes, which end at 510.
		oCCbtnZmenaHesla = new PushButton(this, "btnZmenaHesla", new Point(260, 24), new Dimension(240, 24), "Zmena hesla");
		oDCtxtOldHeslo = new FixedText(this, "txtOldHeslo", new Point(260, 56), new Dimension(90, 20), "Pôvodné heslo");
		// Each password row is a label, an edit and a 42-wide OK button. The OK button for the old
		// password is hidden below together with both labels, while the one for the new password
		// stays visible.
		oDCOldHeslo = new SingleLineEdit(this, "OldHeslo", new Point(354, 54), new Dimension(100, 22));
		oCCbtnOKOldHeslo = new PushButton(this, "btnOKOldHeslo", new Point(458, 54), new Dimension(42, 22), "OK");
		oDCtxtNewHeslo = new FixedText(this, "txtNewHeslo", new Point(260, 86), new Dimension(90, 20), "Nové heslo");
		oDCNewHeslo = new SingleLineEdit(this, "NewHeslo", new Point(354, 84), new Dimension(100, 22));
		oCCbtnOKNewHeslo = new PushButton(this, "btnOKNewHeslo", new Point(458, 84), new Dimension(42, 22), "OK");
		oDCGroupBox11 = new GroupBox(this, "GroupBox11", new Point(250, 150), new Dimension(260, 236), "Používateľ");
		oDCSC_KOMENTAR4 = new FixedText(this, "SC_KOMENTAR4", new Point(260, 172), new Dimension(80, 20), "Priezvisko");
		oDCpriezvisko = new SingleLineEdit(this, "priezvisko", new Point(344, 170), new Dimension(156, 22));
		oDCSC_KOMENTAR1 = new FixedText(this, "SC_KOMENTAR1", new Point(260, 198), new Dimension(80, 20), "Kód pošta");
		oDCKOD_POSTA = new SingleLineEdit(this, "KOD_POSTA", new Point(344, 196), new Dimension(156, 22));
		oDCSC_KOMENTAR2 = new FixedText(this, "SC_KOMENTAR2", new Point(260, 224), new Dimension(80, 20), "Telefón");
		oDCtelefon = new SingleLineEdit(this, "telefon", new Point(344, 222), new Dimension(156, 22));
		oDCSC_KOMENTAR5 = new FixedText(this, "SC_KOMENTAR5", new Point(260, 250), new Dimension(80, 20), "E-mail");
		oDCemail = new SingleLineEdit(this, "email", new Point(344, 248), new Dimension(156, 22));
		oDCSC_KOMENTAR = new FixedText(this, "SC_KOMENTAR", new Point(260, 276), new Dimension(80, 20), "Komentár");
		oDCKOMENTAR = new SingleLineEdit(this, "KOMENTAR", new Point(344, 274), new Dimension(156, 22));
		oDCSC_KOMENTAR6 = new FixedText(this, "SC_KOMENTAR6", new Point(260, 302), new Dimension(80, 20), "Rôzne");
		oDCrozne = new SingleLineEdit(this, "rozne", new Point(344, 300), new Dimension(156, 22));
		// This edit has no label and is hidden in the body. It takes G_KODY_TMST when the window
		// is constructed.
		oDCtmst_kody = new SingleLineEdit(this, "tmst_kody", new Point(344, 326), new Dimension(156, 22));
		oCCbtnZmenaKody = new PushButton(this, "btnZmenaKody", new Point(344, 354), new Dimension(156, 24), "Zmena údajov");

		// under column 2: registry and post; under column 1: the SQL command (shown to the administrator)
		oDCGroupBox10 = new GroupBox(this, "GroupBox10", new Point(250, 396), new Dimension(230, 214), "Registratúra");
		oDCtxtSpis = new FixedText(this, "txtSpis", new Point(260, 418), new Dimension(90, 20), "Spis");
		oDCspis = new SingleLineEdit(this, "spis", new Point(354, 416), new Dimension(116, 22));
		oDCtxtSpis1 = new FixedText(this, "txtSpis1", new Point(260, 444), new Dimension(90, 20), "Reg. plán ID");
		oDCreg_plan_id = new SingleLineEdit(this, "reg_plan_id", new Point(354, 442), new Dimension(116, 22));
		oDCtxtSpis2 = new FixedText(this, "txtSpis2", new Point(260, 470), new Dimension(90, 20), "Reg. značka");
		oDCreg_znacka = new SingleLineEdit(this, "reg_znacka", new Point(354, 468), new Dimension(116, 22));
		oDCtxtTypDokumentu = new FixedText(this, "txtTypDokumentu", new Point(260, 496), new Dimension(90, 20), "Typ zásielky");
		oDCTypZasielky = new SingleLineEdit(this, "TypZasielky", new Point(354, 494), new Dimension(116, 22));
		oDCtxtTypDokumentu1 = new FixedText(this, "txtTypDokumentu1", new Point(260, 522), new Dimension(90, 20), "Druh média");
		oDCDruhMedia = new SingleLineEdit(this, "DruhMedia", new Point(354, 520), new Dimension(116, 22));
		oDCtxtPostovne = new FixedText(this, "txtPostovne", new Point(260, 548), new Dimension(90, 20), "Poštovné");
		oDCpostovne = new SingleLineEdit(this, "postovne", new Point(354, 546), new Dimension(116, 22));
		oCCbtnDialogPosta = new PushButton(this, "btnDialogPosta", new Point(260, 576), new Dimension(210, 24), "Nastavenie registratúry");
		// The SQL command edit runs from y 400 to 690 under column 1, and the registry box from
		// 396 to 610 in column 2; the edit's bottom is why the window is 700 high.
		oDCMultiLinePrikaz = new MultiLineEdit(this, "MultiLinePrikaz", new Point(10, 400), new Dimension(230, 290));

		// columns 3 and 4: the buttons (the dialog fits the shell's 1000 points)
		oCCbtnOK = Tlacidlo("btnOK", "OK");
		// Buttons are placed only by call order through nTlacidlo. The 47 calls fill 26 slots in
		// the first column (y 8 to 608) and 21 in the second (y 8 to 488), so CreatePomTables, the
		// 27th call, opens the second column. Inserting a call shifts every later button.
		oCCbtnNavrat = Tlacidlo("btnNavrat", "Návrat");
		oCCbtnEnable = Tlacidlo("btnEnable", "Správca");
		oCCbtnHelp = Tlacidlo("btnHelp", "Pomoc");
		oCCbtnParamsamo = Tlacidlo("btnParamsamo", "PARAMSAMO");
		oCCbtnKoef = Tlacidlo("btnKoef", "Koeficienty");
		oCCbtnSqlIni = Tlacidlo("btnSqlIni", "DaP.ini");
		oCCbtnUpravaCmd = Tlacidlo("btnUpravaCmd", "DaP.cmd");
		oCCbtnZobrazSamo = Tlacidlo("btnZobrazSamo", "Zobraz SAMO");
		oCCbtnZrusCitanie = Tlacidlo("btnZrusCitanie", "Povolenie aktívnej práce");
		oCCbtnPrenosPredpis = Tlacidlo("btnPrenosPredpis", "Prenos predpisu");
		oCCbtnPrenosPredpisPes = Tlacidlo("btnPrenosPredpisPes", "Prenos predpisu psov");
		oCCbtnKontrPrenosPredpis = Tlacidlo("btnKontrPrenosPredpis", "Kontrola prenosu predpisu");
		oCCbtnPrenosNedopl = Tlacidlo("btnPrenosNedopl", "Prenos zostatkov");
		oCCbtnKontrPrenosNedopl = Tlacidlo("btnKontrPrenosNedopl", "Kontrola prenosu zostatkov");
		oCCbtnKontrPrenosNedoplCezPorovnanieVymerov = Tlacidlo("btnKontrPrenosNedoplCezPorovnanieVymerov", "Kontrola zostatkov cez výmery");
		oCCbtnKontrPrenosPoznamka = Tlacidlo("btnKontrPrenosPoznamka", "Kontrola prenosu poznámok");
		oCCbtnKontrola_Prenos_E_skratka = Tlacidlo("btnKOntrola_Prenos_E_skratka", "Kontrola prenosu E_SKRATKA");
		oCCbtn_PodrobnaKontrola = Tlacidlo("BTN_PodrobnaKontrola", "Podrobná kontrola");
		oCCbtnRozdelenieABC_2022 = Tlacidlo("btnRozdelenieABC_2022", "Rozdelenie ABC");
		oCCbtnGDPRinfo = Tlacidlo("btnGDPRinfo", "GDPR info");
		oCCbtnGDPRZabudnutie = Tlacidlo("btnGDPRZabudnutie", "GDPR zabudnutie");
		oCCbtnGDPRZabudnutieObnovenie = Tlacidlo("btnGDPRZabudnutieObnovenie", "GDPR obnovenie");
		oCCbtnGDPRTest = Tlacidlo("btnGDPRTest", "GDPR test");
		oCCNastavE_SKRATKA = Tlacidlo("NastavE_SKRATKA", "Nastav E_SKRATKA");
		oCCNulujE_SKRATKA = Tlacidlo("NulujE_SKRATKA", "Nuluj E_SKRATKA");
		oCCCreatePomTables = Tlacidlo("CreatePomTables", "Pomocné tabuľky");
		oCCbtnPrikazSQL = Tlacidlo("btnPrikazSQL", "Príkaz SQL");
		oCCbtnPrikazVS = Tlacidlo("btnPrikazVS", "Príkaz pre VS");
		oCCbtnPrikazCelkPohlad = Tlacidlo("btnPrikazCelkPohlad", "Príkaz celk. pohľad");
		oCCbtnPrikazFenrevia = Tlacidlo("btnPrikazFenrevia", "Príkaz Fenrevia");
		oCCbtnPrikazZakaznik = Tlacidlo("btnPrikazZakaznik", "Príkaz zákazník");
		oCCbtnViewPredp = Tlacidlo("btnViewPredp", "View predpis");
		oCCbtnViewPriloha = Tlacidlo("btnViewPriloha", "View PrilohaPV");
		oCCbtnDiakritika = Tlacidlo("btnDiakritika", "Diakritika");
		oCCbtnPrecislujPes = Tlacidlo("btnPrecislujPes", "Prečísluj psov");
		oCCbtnMissingTabSelectInto = Tlacidlo("btnMissingTabSelectInto", "Chýbajúce tabuľky - select into");
		oCCbtnMissingTabDrop = Tlacidlo("btnMissingTabDrop", "Chýbajúce tabuľky - drop");
		oCCbtnEnableTlaclib = Tlacidlo("btnEnableTlaclib", "Povoľ Tlaclib");
		oCCbtnTlaclib1 = Tlacidlo("btnTlaclib1", "Tlaclib1");
		oCCbtnPrivileg = Tlacidlo("btnPrivileg", "Privileg");
		oCCbtnTrigger = Tlacidlo("btnTrigger", "Trigger");
		oCCbtnZrusBlokovanie = Tlacidlo("btnZrusBlokovanie", "Zruš blokovanie");
		oCCbtnZrusKataster = Tlacidlo("btnZrusKataster", "Zruš kataster");
		oCCbtnObnovKataster = Tlacidlo("btnObnovKataster", "Obnov kataster");
		oCCbtnDeveloperMode = Tlacidlo("btnDeveloperMode", "Developer mode");
		oCCbtnCheckEmails = Tlacidlo("btnCheckEmails", "Kontrola e-mailov");

		// Thirty-three controls start hidden. Hidden buttons keep the slots Tlacidlo gave them, so
		// the visible columns show gaps where they sit rather than closing up.
		foreach (Control c in new Control[] { oDCtxtOldHeslo, oDCtxtNewHeslo, oCCbtnOKOldHeslo,
			oCCNastavE_SKRATKA, oCCCreatePomTables, oCCbtnEnableTlaclib, oCCbtnPrivileg, oCCbtnPrikazVS, oCCbtnPrikazCelkPohlad,
			oCCbtnPrikazFenrevia, oDCMultiLinePrikaz, oCCbtnDiakritika, oCCbtnViewPredp, oCCbtnViewPriloha, oCCbtnTrigger,
			oCCbtnZrusCitanie, oCCbtnZrusKataster, oCCbtnObnovKataster, oCCbtnDeveloperMode, oCCbtnCheckEmails, oCCbtnPrikazZakaznik,
			oCCbtnPrikazSQL, oCCbtnZrusBlokovanie, oCCbtnTlaclib1, oCCbtnPrecislujPes, oCCbtnMissingTabSelectInto,
			oCCbtnMissingTabDrop, oCCbtn_PodrobnaKontrola, oCCbtnRozdelenieABC_2022, oCCbtnGDPRinfo, oCCbtnGDPRZabudnutie,
			oCCbtnGDPRZabudnutieObnovenie, oCCbtnGDPRTest })
		{
			// Hide runs before PostInit, so anything PostInit shows overrides this starting state.
			c.Hide();
		}
		// Both password edits are masked and start disabled, so nothing can be typed into them
		// until the window's code enables them.
		Layout.Password(oDCOldHeslo, oDCNewHeslo);
		oDCOldHeslo.Disable();
		oDCNewHeslo.Disable();
		oDCtmst_kody.Hide();
		// The global is read once, while the window is constructed, and nothing in this
		// constructor reads it again.
		oDCtmst_kody.Value = Global.Functions.G_KODY_TMST;

		// The size is set after the controls and before PostInit. 990 by 700 takes in the second
		// button column, which ends at x 975, and the command edit, which ends at y 690.
		Size = new Dimension(990, 700);
		// PostInit runs last, as in VO, so it works on a window whose controls, hidden states and
		// size are all in place.
		PostInit(args);
	}

	/// <summary>
	/// A per-instance count of the buttons made so far, starting at 0. Only Tlacidlo reads and
	/// increments it, and nothing resets it, so an index of 52 or more would reuse second-column
	/// slots from y 8.
	/// </summary>
	int nTlacidlo;

	// the buttons in two columns at the right, in the order made
	PushButton Tlacidlo(string cName, string cCaption)
	{
		int nX = nTlacidlo < 26 ? 520 : 765;     // (the first column wide enough for 'Kontrola prenosu zostatkov z roku ...')
		// The row is the index modulo 26. Index 25 gives 8 + 25*24 = 608; index 26 gives 8 again,
		// in the second column; index 46, the last call, gives 8 + 20*24 = 488. The 24-point steps
		// leave 2 points between 22-high buttons.
		int nY = 8 + (nTlacidlo % 26) * 24;
		nTlacidlo++;
		// The width follows the column. First-column buttons are 240 wide at x 520 and end at 760,
		// 5 points before the second column's 210-wide buttons, which end at 975.
		return new PushButton(this, cName, new Point(nX, nY), new Dimension(nX == 520 ? 240 : 210, 22), cCaption);
	}

	// a group box holding two radio buttons that press each other out (VO: one radio button group per box)
	GroupBox Skupina(string cName, int nY, string cCaption, RadioButton oPrve, RadioButton oDruhe)
	{
		// The box is 230 wide at x 10 and 50 high. That fits buttons at x 20 and 130, each 100
		// wide, in a row at nY + 20.
		var oGroup = new RadioButtonGroup(this, cName, new Point(10, nY), new Dimension(230, 50), cCaption);
		// FillUsing gets pairs of button and value, true for the first button and false for the
		// second. The group's value therefore tells which of the two is pressed.
		oGroup.FillUsing(new __Array(new __Usual[] { new __Array(new __Usual[] { oPrve, true }), new __Array(new __Usual[] { oDruhe, false }) }));
		return oGroup;
	}
}
