// New code of part 004 (not in the first commit): the window layouts the VO window editor made for DlgZmeny
// ("Zmeny v katastri") and VyberRodcis (constructors with the controls their code uses), and the DlgZmeny buttons
// whose controls exist but whose handlers are missing: btnOznacZmeny (calls OznacZmenyVL/PA/CS/BP/UZ),
// btnTalmelorZmienVLOLD (the VLOLD change report, as ...UZOLD/...VL), btnPovIco, btnManualneNaplnenieVLCRC1.
// Plainest working layout; written from the code that uses the controls.
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class DlgZmeny : DialogWindow
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public DlgZmeny(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DlgZmeny", true)
	{
		Caption = "Zmeny v katastri";
		// Positions and sizes are explicit client coordinates. GroupBox1 covers x 8–308 and
		// GroupBox2 x 316–736, which matches the 746-wide client area set below.
		oDCGroupBox1 = new GroupBox(this, "GroupBox1", new Point(8, 6), new Dimension(300, 222), "Tabuľky");
		oDCchkVL = new CheckBox(this, "chkVL", new Point(20, 28), new Dimension(60, 20), "VL");
		oDCchkPA = new CheckBox(this, "chkPA", new Point(20, 52), new Dimension(60, 20), "PA");
		oDCchkCS = new CheckBox(this, "chkCS", new Point(20, 76), new Dimension(60, 20), "CS");
		oDCchkBP = new CheckBox(this, "chkBP", new Point(20, 100), new Dimension(60, 20), "BP");
		oDCchkUZ = new CheckBox(this, "chkUZ", new Point(20, 124), new Dimension(60, 20), "UZ");
		// Each report button sits 2 pixels above the check box of the same table (26/28, 50/52,
		// …), one row every 24 pixels. The OLD variants stand in a second column at x 196.
		oCCbtnTalmelorZmienVL = new PushButton(this, "btnTalmelorZmienVL", new Point(90, 26), new Dimension(100, 22), "Zmeny VL");
		oCCbtnTalmelorZmienPA = new PushButton(this, "btnTalmelorZmienPA", new Point(90, 50), new Dimension(100, 22), "Zmeny PA");
		oCCbtnTalmelorZmienCS = new PushButton(this, "btnTalmelorZmienCS", new Point(90, 74), new Dimension(100, 22), "Zmeny CS");
		oCCbtnTalmelorZmienBP = new PushButton(this, "btnTalmelorZmienBP", new Point(90, 98), new Dimension(100, 22), "Zmeny BP");
		oCCbtnTalmelorZmienUZ = new PushButton(this, "btnTalmelorZmienUZ", new Point(90, 122), new Dimension(100, 22), "Zmeny UZ");
		oCCbtnTalmelorZmienVLOLD = new PushButton(this, "btnTalmelorZmienVLOLD", new Point(196, 26), new Dimension(100, 22), "Zmeny VLOLD");
		oCCbtnTalmelorZmienPAOLD = new PushButton(this, "btnTalmelorZmienPAOLD", new Point(196, 50), new Dimension(100, 22), "Zmeny PAOLD");
		oCCbtnTalmelorZmienCSOLD = new PushButton(this, "btnTalmelorZmienCSOLD", new Point(196, 74), new Dimension(100, 22), "Zmeny CSOLD");
		oCCbtnTalmelorZmienBPOLD = new PushButton(this, "btnTalmelorZmienBPOLD", new Point(196, 98), new Dimension(100, 22), "Zmeny BPOLD");
		oCCbtnTalmelorZmienUZOLD = new PushButton(this, "btnTalmelorZmienUZOLD", new Point(196, 122), new Dimension(100, 22), "Zmeny UZOLD");
		oDCFixedText1 = new FixedText(this, "FixedText1", new Point(20, 152), new Dimension(280, 20), "Prevod do OLD, Nový kataster, Označ zmeny");
		oDCFixedText2 = new FixedText(this, "FixedText2", new Point(20, 174), new Dimension(280, 20), "Tlač zmien: nové (VL...) a staré (VLOLD...) údaje");
		oDCtxtRDD = new FixedText(this, "txtRDD", new Point(20, 200), new Dimension(40, 20), "RDD:");
		oDCsRDD = new SingleLineEdit(this, "sRDD", new Point(64, 198), new Dimension(90, 22));

		oDCGroupBox2 = new GroupBox(this, "GroupBox2", new Point(316, 6), new Dimension(420, 222), "Správa katastra");
		oCCbtnOldTabulky = new PushButton(this, "btnOldTabulky", new Point(328, 26), new Dimension(130, 22), "Prevod do OLD");
		oCCbtnNovyKataster = new PushButton(this, "btnNovyKataster", new Point(328, 50), new Dimension(130, 22), "Nový kataster");
		oCCbtnOznacZmeny = new PushButton(this, "btnOznacZmeny", new Point(328, 74), new Dimension(130, 22), "Označ zmeny");
		oCCbtnCreateCiselniky = new PushButton(this, "btnCreateCiselniky", new Point(328, 98), new Dimension(130, 22), "Číselníky");
		oCCbtnKontrolaCiselnikov = new PushButton(this, "btnKontrolaCiselnikov", new Point(328, 122), new Dimension(130, 22), "Kontrola číselníkov");
		oCCbtnKatasterIco = new PushButton(this, "btnKatasterIco", new Point(328, 146), new Dimension(130, 22), "Kataster_ico");
		oCCbtnEvidpoplICO = new PushButton(this, "btnEvidpoplICO", new Point(328, 170), new Dimension(130, 22), "IČO do evidpopl");
		oCCbtnDiakritika = new PushButton(this, "btnDiakritika", new Point(328, 194), new Dimension(130, 22), "Bez diakritiky");
		oCCbtnPovIco = new PushButton(this, "btnPovIco", new Point(464, 26), new Dimension(130, 22), "Pôvodné IČO");
		oDCtxtPovIco = new FixedText(this, "txtPovIco", new Point(600, 28), new Dimension(130, 20), "");
		oCCbtnIND = new PushButton(this, "btnIND", new Point(464, 50), new Dimension(130, 22), "Obnov IND");
		oDCtxtInd = new FixedText(this, "txtInd", new Point(600, 52), new Dimension(130, 20), "");
		oCCbtnBytVL = new PushButton(this, "btnBytVL", new Point(464, 74), new Dimension(130, 22), "Byty - LV");
		oDCchkIcoRodcis = new CheckBox(this, "chkIcoRodcis", new Point(600, 76), new Dimension(130, 20), "IČO = Rodcis");
		oCCbtnNaplnVLCRC = new PushButton(this, "btnNaplnVLCRC", new Point(464, 98), new Dimension(130, 22), "VL crc cez RČ/IČO");
		oCCbtnNaplnUZCRC = new PushButton(this, "btnNaplnUZCRC", new Point(464, 122), new Dimension(130, 22), "UZ crc cez RČ/IČO");
		oCCbtnAutomatickeNaplnenieVLCRC = new PushButton(this, "btnAutomatickeNaplnenieVLCRC", new Point(464, 146), new Dimension(130, 22), "VL crc podľa mena");
		oCCbtnManualneNaplnenieVLCRC = new PushButton(this, "btnManualneNaplnenieVLCRC", new Point(600, 98), new Dimension(130, 22), "Ručne: meno+ulica");
		oCCbtnManualneNaplnenieVLCRC1 = new PushButton(this, "btnManualneNaplnenieVLCRC1", new Point(600, 122), new Dimension(130, 22), "Ručne: meno");
		oCCbtnManualneNaplnenieVLCRC2 = new PushButton(this, "btnManualneNaplnenieVLCRC2", new Point(600, 146), new Dimension(130, 22), "Ručne: IČO/RČ");
		oCCbtnManualneNaplnenieVLCRC3 = new PushButton(this, "btnManualneNaplnenieVLCRC3", new Point(600, 170), new Dimension(130, 22), "Ručne: IČO+meno");
		FixedTextRow1 = new FixedText(this, "txt1", new Point(8, 236), new Dimension(728, 18), "Poradie: Prevod do OLD, Nový kataster, Označ zmeny, tlač zmien.");
		FixedTextRow2 = new FixedText(this, "txt2", new Point(8, 256), new Dimension(728, 18), "Kataster_ico, IČO do evidpopl, Bez diakritiky pripravia kľúče.");
		FixedTextRow3 = new FixedText(this, "txt3", new Point(8, 276), new Dimension(728, 18), "VL/UZ crc cez RČ/IČO priradia vlastníkov poplatníkom automaticky.");
		FixedTextRow4 = new FixedText(this, "txt4", new Point(8, 296), new Dimension(728, 18), "VL crc podľa mena: automaticky podľa priezviska, mena a ulice.");
		FixedTextRow5 = new FixedText(this, "txt5", new Point(8, 316), new Dimension(728, 18), "Ručne: výber poplatníka pre každého vlastníka.");
		oCCbtnOdblokuj = new PushButton(this, "btnOdblokuj", new Point(8, 344), new Dimension(100, 26), "Odblokuj");
		oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(636, 344), new Dimension(100, 26), "Návrat");
		// The client size is set on the native form: the bottom buttons end at 344+26 = 370,
		// inside the 380 height.
		NativeForm.ClientSize = new System.Drawing.Size(746, 380);
		// the expert buttons stay hidden until btnOdblokuj shows them
		foreach (Control oSkryte in new Control[] { oCCbtnOldTabulky, oCCbtnNovyKataster, oDCsRDD, oDCtxtRDD, oCCbtnKatasterIco,
			oCCbtnCreateCiselniky, oCCbtnKontrolaCiselnikov, oCCbtnOznacZmeny, oDCchkBP, oDCchkVL, oDCchkCS, oDCchkUZ, oDCchkPA,
			oCCbtnPovIco, oCCbtnIND, oDCtxtPovIco, oDCtxtInd, oCCbtnDiakritika, oCCbtnEvidpoplICO, oCCbtnNaplnVLCRC, oCCbtnNaplnUZCRC,
			FixedTextRow1, FixedTextRow2, FixedTextRow3, FixedTextRow4, FixedTextRow5, oCCbtnAutomatickeNaplnenieVLCRC,
			oCCbtnManualneNaplnenieVLCRC, oCCbtnManualneNaplnenieVLCRC1, oCCbtnManualneNaplnenieVLCRC2, oCCbtnManualneNaplnenieVLCRC3, oCCbtnBytVL })
		{
			// Left visible are the two group boxes, the ten change-report buttons, FixedText1/2,
			// chkIcoRodcis, btnOdblokuj and btnNavrat. Hide only changes visibility, so the hidden
			// controls keep their values.
			oSkryte.Hide();
		}
		PostInit(args);
	}

	// mark the changes new against OLD in the ticked tables (zmena 'E' equal / 'Z' changed) and tell the counts
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnOznacZmeny(params __Usual[] args)
	{
		// Collects one line per processed table, shown together at the end.
		string cOznam = "";
		__Usual[] aPocet;
		// Any answer other than yes returns before a single table is touched.
		if (!(bool)OznamOtazka("Označenie zmien v katastri", "Chceš pokračovať ?"))
		{
			return __Usual._NIL;
		}
		// aChk, aTab and the switch cases must stay in the same order, because index i chooses the
		// check box, the printed name and the OznacZmeny procedure all at once.
		CheckBox[] aChk = { oDCchkVL, oDCchkPA, oDCchkCS, oDCchkBP, oDCchkUZ };
		string[] aTab = { "VL", "PA", "CS", "BP", "UZ" };
		for (int i = 0; i < aTab.Length; i++)
		{
			// Unticked tables are skipped. If none is ticked, cOznam stays "" and OZT shows an
			// empty message.
			if (!(bool)aChk[i].Value)
			{
				continue;
			}
			// A fresh one-element array starting at 0 is passed for each table and read back after
			// the call. If the procedure leaves it unchanged, 0 is reported.
			aPocet = new __Usual[] { 0 };
			switch (i)
			{
				case 0: OznacZmenyVL(aPocet); break;
				case 1: OznacZmenyPA(aPocet); break;
				case 2: OznacZmenyCS(aPocet); break;
				case 3: OznacZmenyBP(aPocet); break;
				default: OznacZmenyUZ(aPocet); break;
			}
			// Str with width 8 pads the count to eight characters; for example, 12 changes in VL
			// give "VL:      12" followed by a line break.
			cOznam = cOznam + aTab[i] + ":" + RT.Str(aPocet[0], 8) + "\r\n";
		}
		OZT("Počet zmien", cOznam);
		return __Usual._NIL;
	}

	// report of the changes in the old owners (VLOLD rows marked 'Z'), as btnTalmelorZmienVL does for VL
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnTalmelorZmienVLOLD(params __Usual[] args)
	{
		string cSQL, cRiadok, cVla, cClv, cPcs, cIco, cZostava;
		SQLSelect oSel, oSel1;
		int nPoc, nAkt;
		DbServer oRpt;
		// The report table has a single 200-character field "aaa", and each printed line is one
		// record of it.
		__Array aStruct = new __Array(new __Usual[0]);
		G_TALMELOR_RP2NADPIS = "Zmeny v starej databáze vlastníkov (VLOLD)";
		cZostava = G_TalmelorVzor + "\\kataster\\ZmenyVL.rpt";
		RT.AAdd(aStruct, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
		// If the table cannot be created, the method returns false before the info window is
		// shown. Every later early return hides that window again.
		oRpt = (DbServer)__Usual.ToObject(CreateGENRPT(aStruct));
		if (oRpt == null)
		{
			return false;
		}
		oInfoOkno.info("Zmeny v katastri - príprava tlače");
		// Only VLOLD rows with zmena='Z' are read, ordered by clv, pcs, ico so the printout is
		// grouped by sheet and position.
		oSel = new SQLSelect("select * from  " + G_IKNtext + "VLOLD where zmena='Z' order by clv,pcs,ico", oSpojenie1);
		oSel.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSel))
		{
			oInfoOkno.Hide();
			return false;
		}
		// RecCount is read once. It drives the "n/total" progress text and the final count.
		nPoc = (int)oSel.RecCount;
		nAkt = 0;
		G_TALMELOR_RP2HLAV = "              IČO         CLV   PCS   VS    CIT/MEN   RCI         PVZ       KPV TVL Vlastník";
		while (!(bool)oSel.EoF)
		{
			nAkt++;
			oInfoOkno.info("Zmeny v katastri - príprava tlače", RT.Str(nAkt, 5) + "/" + RT.Str(nPoc, 5));
			cClv = Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.ClvCode)));
			cPcs = Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.PcsCode)));
			cIco = Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.IcoCode)));
			cVla = Core.AllTrim((string)oSel.FIELDGET(DatabaseColumns.VlaCode));
			// The line starts with a 14-character blank status column, which lines up with the 14
			// leading spaces of the header.
			cRiadok = Core.Space(14u);
			oSel1 = new SQLSelect("select clv from  " + G_IKNtext + "VL where clv=" + cClv + " and pcs=" + cPcs, oSpojenie1);
			oSel1.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSel1))
			{
				oInfoOkno.Hide();
				return false;
			}
			if ((bool)oSel1.BoF && (bool)oSel1.EoF)
			{
				cRiadok = "vymazané CLV/PCS";
			}
			oSel1.Close();
			// Empty is true for the all-blank start value, so the second check runs only when the
			// first found the clv/pcs pair.
			if (RT.Empty(cRiadok))
			{
				cSQL = "select clv from  " + G_IKNtext + "VL where clv=" + cClv + " and pcs=" + cPcs;
				// clv, pcs and ico go in as numbers from Str, and only the owner text vla is
				// quoted and escaped. No match means the position exists but its IČO or owner
				// differs: "zmena IČO/VLA " is exactly 14 characters.
				cSQL = cSQL + " and ico=" + cIco + " and vla='" + EscapeSqlText(cVla) + "'";
				oSel1 = new SQLSelect(cSQL, oSpojenie1);
				oSel1.Execute();
				if (!(bool)ShowSelError_xide(false, false, oSel1))
				{
					oInfoOkno.Hide();
					return false;
				}
				if ((bool)oSel1.BoF && (bool)oSel1.EoF)
				{
					cRiadok = "zmena IČO/VLA ";
				}
				oSel1.Close();
			}
			// The columns after the status follow the header's order at fixed widths: ico 11, clv
			// 5, pcs 3, crc 6, cit right-justified 5 + "/" + men 5, rci 11, pvz 9, kpv 3, sheet 4,
			// owner 50.
			cRiadok = cRiadok + (string)leftJustify(cIco, 11) + " "
				+ (string)leftJustify(cClv, 5) + " "
				+ (string)leftJustify(cPcs, 3) + " "
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.CrcCode))), 6) + " "
				+ (string)rightJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.CitCode))), 5) + "/"
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.MenCode))), 5) + " "
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.RciCode))), 11) + " "
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.PvzCode))), 9) + " "
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.KpvCode))), 3) + " "
				+ (string)leftJustify(Core.AllTrim(RT.Str(oSel.FIELDGET(DatabaseColumns.SheetCode))), 4) + " "
				+ (string)leftJustify(cVla, 50);
			oRpt.Append();
			oRpt.FIELDPUT(DatabaseColumns.AaaCode, cRiadok);
			oSel.Skip();
		}
		oSel.Close();
		// Two blank records close the report. The total text, e.g. 37 rows giving "Počet zmien:
		// 37", is set in the global between them.
		oRpt.Append();
		oRpt.FIELDPUT(DatabaseColumns.AaaCode, " ");
		G_TALMELOR_RP2SUCET = "Počet zmien:" + RT.Str(nPoc, 5);
		oRpt.Append();
		oRpt.FIELDPUT(DatabaseColumns.AaaCode, " ");
		// The report table is closed and the info window hidden before the shell's
		// PrezeranieZostavy opens the template.
		oRpt.Close();
		oInfoOkno.Hide();
		RT.Send(oShellOkno, "PrezeranieZostavy", cZostava);
		return __Usual._NIL;
	}

	// keep the owner's original IČO (VL.pov_ico, filled by btnNovyKataster) where it is still empty, before
	// btnEvidpoplICO cuts the "19" of the natural persons' IČO; txtPovIco shows how many rows have it
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPovIco(params __Usual[] args)
	{
		string cPrikaz;
		SQLSelect oSel;
		if (!(bool)OznamOtazka("Doplnenie pôvodného IČO (pov_ico) vo VL", "Chceš pokračovať ?"))
		{
			return __Usual._NIL;
		}
		// Only rows whose pov_ico is NULL, blank or '0' get ico copied in. Filled rows are left
		// alone, so a repeated run changes only rows still empty.
		cPrikaz = "update " + G_IKNtext + "VL set pov_ico=ico where pov_ico is null or LTrim(RTrim(pov_ico))='' or pov_ico='0'";
		// If the update fails, it is rolled back and the method returns without refreshing the
		// counter.
		if (!(bool)RT.Send(oShellOkno, "StmtExec", cPrikaz))
		{
			RT.Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		RT.Send(oShellOkno, "Commit");
		// The count covers non-blank pov_ico. A NULL pov_ico makes the comparison unknown in SQL,
		// so such rows are not counted.
		oSel = new SQLSelect("select pocet=count(*) from " + G_IKNtext + "VL where LTrim(RTrim(pov_ico))<>''", oSpojenie1);
		oSel.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSel))
		{
			return __Usual._NIL;
		}
		// The counter text is padded to width 8, e.g. "pov_ico:    1520".
		oDCtxtPovIco.Caption = "pov_ico:" + RT.Str(oSel.FIELDGET(DatabaseColumns._pocet), 8);
		oSel.Close();
		return __Usual._NIL;
	}

	// manual linking by surname and first name only (btnManualneNaplnenieVLCRC adds the street): for each taxpayer of the
	// property tax with a matching unlinked owner, VyberRodcis lets the user pick the VL rows
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnManualneNaplnenieVLCRC1(params __Usual[] args)
	{
		string cSql, cPodm;
		SQLSelect oSql;
		__Array aRodcis = new __Array(new __Usual[0]);
		__Array aPodm = new __Array(new __Usual[0]);
		__Usual oVyber;
		TextBox oMessage;
		// NastavObecp1 runs before the select, which then takes only taxpayers with obecp=0.
		NastavObecp1();
		// The candidates are evidpopl taxpayers whose rodcis has a ks='02' row in G_DBESKRATKA.
		cSql = "select rodcis,RC,ico,priezv_bez_abc,meno from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and obecp=0 ";
		oSql = new SQLSelect(cSql, oSpojenie1);
		oSql.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSql))
		{
			return __Usual._NIL;
		}
		while (!(bool)oSql.EoF)
		{
			// The condition holds two LIKE tests on vlabezdiakritiky: the surname from
			// priezv_bez_abc as stored, and meno passed through BezDiakrit. Both are escaped and
			// wrapped in '%…%', so each can match anywhere in the owner text.
			cPodm = " and vlabezdiakritiky like '%" + EscapeSqlText(Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns.SurnameWithoutAbc))) + "%'";
			cPodm += " and vlabezdiakritiky like '%" + EscapeSqlText((string)BezDiakrit(Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns._meno)))) + "%'";
			// A taxpayer is kept only if at least one unlinked VL row (crc=0) matches both parts.
			// aRodcis and aPodm grow together, so the same index refers to the same taxpayer.
			if ((int)SelectPocet(G_IKNtext + "vl", "crc=0" + cPodm) > 0)
			{
				RT.AAdd(aRodcis, Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns._rodcis))));
				RT.AAdd(aPodm, cPodm);
			}
			oSql.Skip();
		}
		oSql.Close();
		// The question shows how many taxpayers qualified; any reply but yes ends the method
		// before any dialog opens.
		oMessage = new TextBox(this.Owner, "Počet " + RT.Str(RT.Len(aRodcis), 6), "Chceš pokračovať ?");
		oMessage.Type = YesNoQuestion;
		if ((int)oMessage.Show() != BoxReplyYes)
		{
			return __Usual._NIL;
		}
		// E_KONIEC is cleared before the loop and checked after each dialog. Once it is true, the
		// remaining taxpayers are skipped.
		E_KONIEC = false;
		// n runs from 1, while the arrays are read at n-1.
		for (int n = 1; n <= (int)RT.Len(aRodcis); n++)
		{
			oVyber = new __Usual(new VyberRodcis(new __Usual(this)));
			// The progress text is width 6 on both sides, e.g. "     3/    12".
			RT.Send(oVyber, "NaplnTxtVlastnik", aRodcis[n - 1], RT.Str(n, 6) + "/" + RT.Str(RT.Len(aRodcis), 6));
			// The stored condition is run again with crc=0 for each taxpayer. Rows given a crc in
			// an earlier dialog drop out of the list.
			oSql = new SQLSelect("select * from " + G_IKNtext + "vl where crc=0" + (string)aPodm[n - 1], oSpojenie1);
			oSql.Execute();
			// A failed select ends the whole run, and the later taxpayers are not offered.
			if (!(bool)ShowSelError_xide(false, false, oSql))
			{
				return __Usual._NIL;
			}
			while (!(bool)oSql.EoF)
			{
				// Each matching VL row is passed with nine values: clv, pcs, owner, crc, ico,
				// cadastre, rci, the identifier (untrimmed, not converted to text) and the
				// alternate crc.
				RT.Send(oVyber, "NaplnListViewVL", Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns.ClvCode))), Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns.PcsCode))),
					Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns.VlaCode)), Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns.CrcCode))),
					Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns._ico))), Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns._kataster))),
					Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns.RciCode))), oSql.FIELDGET(DatabaseColumns.Identifier), Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns.CrcCodeAlt))));
				oSql.Skip();
			}
			oSql.Close();
			// The taxpayer's own evidpopl row fills the other list, as one text of surname, first
			// name and street together with ico and rc.
			oSql = new SQLSelect("select rodcis,ico,priezvisko,meno,ulica,rc from evidpopl where rodcis=" + (string)aRodcis[n - 1], oSpojenie1);
			oSql.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSql))
			{
				return __Usual._NIL;
			}
			while (!(bool)oSql.EoF)
			{
				RT.Send(oVyber, "NaplnListViewE", Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns._rodcis))),
					Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns._priezvisko)) + " " + Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns._meno)) + " " + Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns._ulica)),
					Core.AllTrim(RT.Str(oSql.FIELDGET(DatabaseColumns._ico))), Core.AllTrim((string)oSql.FIELDGET(DatabaseColumns.RcCode)));
				oSql.Skip();
			}
			oSql.Close();
			// The dialog is shown only after both lists are filled; E_KONIEC is read once it
			// closes.
			RT.Send(oVyber, "show");
			if (E_KONIEC)
			{
				break;
			}
		}
		return __Usual._NIL;
	}
}

public partial class VyberRodcis : DialogWindow
{
	// VyberRodcis{oOwner}: the owner is the DlgZmeny that fills the lists and reads E_KONIEC
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public VyberRodcis(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "VyberRodcis", true)
	{
		Caption = "Výber poplatníka pre vlastníka";
		oDCFixedText1 = new FixedText(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_FIXEDTEXT1, new Point(8, 10), new Dimension(110, 20), "Vlastník / IČO:");
		// Each control gets its id from SelectCadastreIds and then a NameSym. VO finds the control
		// by this symbol name when it dispatches events and reads or writes fields.
		oDCFixedText1.NameSym = DatabaseColumns._fixedtext1;
		oDCico = new SingleLineEdit(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_ICO, new Point(120, 8), new Dimension(120, 22));
		oDCico.NameSym = DatabaseColumns._ico;
		oDCtxtPocet = new FixedText(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_TXTPOCET, new Point(250, 10), new Dimension(200, 20), "");
		oDCtxtPocet.NameSym = DatabaseColumns._txtpocet;
		oDCListViewEvidpopl = new ListView(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_LISTVIEWEVIDPOPL, new Point(8, 36), new Dimension(760, 120));
		oDCListViewEvidpopl.NameSym = DatabaseColumns._listviewevidpopl;
		oDCListViewVL = new ListView(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_LISTVIEWVL, new Point(8, 162), new Dimension(760, 200));
		oDCListViewVL.NameSym = DatabaseColumns._listviewvl;
		// The three buttons are Priraď (btnOK), Ďalší (btnNavrat) and Koniec. Their handlers are
		// found through the NameSym symbols set here.
		oCCbtnOK = new PushButton(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_BTNOK, new Point(8, 370), new Dimension(100, 26), "Priraď");
		oCCbtnOK.NameSym = DatabaseColumns.OkButton;
		oCCbtnNavrat = new PushButton(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_BTNNAVRAT, new Point(560, 370), new Dimension(100, 26), "Ďalší");
		oCCbtnNavrat.NameSym = DatabaseColumns.BackButton;
		oCCbtnKoniec = new PushButton(this, KatasterInstall.SelectCadastreIds.VYBERRODCIS_BTNKONIEC, new Point(668, 370), new Dimension(100, 26), "Koniec");
		oCCbtnKoniec.NameSym = DatabaseColumns._btnkoniec;
		// The client size of 776×404 leaves room for the button row, which ends at 370+26 = 396.
		NativeForm.ClientSize = new System.Drawing.Size(776, 404);
		PostInit(args);
	}
}
