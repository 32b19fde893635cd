// Part 007 (TALMELOR): the window layouts the VO window editor made (constructors), the menu KNIZNICAMENU, the dialog
// DlgUpdTyp and the TalmelorOkno members its code calls but nobody defines. Plainest working layout; the
// dialogs' controls placed by VO.Layout.Arrange, each label beside its field.
using System;
using System.Reflection;
using XSharp;
using VO;
using TALMELOR;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
	/// <summary>Creates the controls a window's code declares (fields oDC*/oCC*/oDB* or named controls) top to bottom,
	/// in two columns; a field's control name is its name without the prefix, unless given in aMena {field, NAME, caption}.</summary>
	internal static class Rozlozenie
	{
		/// <summary>
		/// Builds controls by reflection over the window's own fields and those of its base types.
		/// It stops at the first base type outside this assembly, so the framework's fields are
		/// never touched. aMena is read as triples {field, name, caption}. Only fields that are
		/// still null and typed as Control or DataColumn get a new object. Fields set before the
		/// call are left as they are.
		/// </summary>
		internal static void Vytvor(Window oOkno, int nZac, params string[] aMena)
		{
			// nStlpec switches between 0 (left column) and 1 (right column), and nY moves down one
			// row after each right-column control.
			int nX = 10, nY = nZac, nStlpec = 0;
			// DeclaredOnly gives each level only its own fields, so a field inherited from a base
			// type is visited once, at the level that declares it.
			for (Type t = oOkno.GetType(); t != null && t.Assembly == typeof(Rozlozenie).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A null check is what lets a constructor create a control itself first, as
					// DMS_METADATA does with its browser. Vytvor then skips that field instead of
					// replacing it.
					if (f.GetValue(oOkno) != null || !(typeof(Control).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(DataColumn)))
						continue;
					string cMeno = f.Name, cText = null;
					// i + 2 < Length ignores a trailing incomplete triple. When a field appears in
					// several triples, the last one wins.
					for (int i = 0; i + 2 < aMena.Length; i += 3)
						if (aMena[i] == f.Name) { cMeno = aMena[i + 1]; cText = aMena[i + 2]; }
					// Without a matching triple, a three-letter prefix is cut off, so "oDCBP1"
					// becomes "BP1". A name without the prefix, such as "ViewButton", is kept
					// whole.
					if (cMeno == f.Name && f.Name.Length > 3 && (f.Name.StartsWith("oDC") || f.Name.StartsWith("oCC") || f.Name.StartsWith("oDB")))
						cMeno = f.Name.Substring(3);
					// Only a null caption falls back to the control name. An explicit "" (the
					// group boxes of TalmelorOkno) stays empty.
					cText = cText ?? cMeno;
					object oCtl;
					// Browse columns get width 20 and no position, and they do not advance the
					// grid.
					if (f.FieldType == typeof(DataColumn))
						oCtl = new DataColumn(20, cMeno) { Caption = cText };
					else
					{
						bool lTlacidlo = typeof(PushButton).IsAssignableFrom(f.FieldType);
						// The left column is at x = 10 and the right at x = 340. With nZac = 10,
						// the first three controls land at (10,10), (340,10) and (10,36).
						var oPoz = new Point(nX + nStlpec * 330, nY);
						// Push buttons are 150 wide and all other controls 300, so a right-column
						// control (340 + 300) ends at 640.
						var oVel = new Dimension(lTlacidlo ? 150 : 300, 22);
						// Edits and list boxes get "" as their text, so the caption is not put in
						// as their value.
						bool lPole = typeof(SingleLineEdit).IsAssignableFrom(f.FieldType) || typeof(BaseListBox).IsAssignableFrom(f.FieldType);
						// The object array holds one element, a __Usual array. It therefore
						// matches a constructor that takes params __Usual[] and receives owner,
						// name, position, size and text in that order.
						oCtl = Activator.CreateInstance(f.FieldType, new object[] { new __Usual[] { oOkno, cMeno, oPoz, oVel, lPole ? "" : cText } });
						nStlpec = 1 - nStlpec;
						if (nStlpec == 0) nY += 26;
					}
					// Storing the object makes the field non-null, so it is not created again and
					// code after Vytvor can use it.
					f.SetValue(oOkno, oCtl);
				}
		}
	}

	/// <summary>Small dialog asking for a value (the month of a statistic): NaplnBoxBP1 presets it, OK puts it into G_PRE_PRENOS.</summary>
	public class DlgUpdTyp : DialogWindow
	{
		/// <summary>
		/// The one input field. btnOK reads it, and NaplnBoxBP1 fills it.
		/// </summary>
		protected SingleLineEdit oDCBP1;
		protected PushButton oCCbtnOK, oCCbtnNavrat;
		/// <summary>
		/// args[0] is the owner, NIL when there are no arguments.
		/// </summary>
		public DlgUpdTyp(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DlgUpdTyp", true)
		{
			// args[1] is cast to string, so a second argument must be a string. Without one the
			// caption is empty.
			Caption = args.Length > 1 ? (string)args[1] : "";
			Size = new Dimension(320, 140);
			// The label shows the same text as the window caption.
			new FixedText(this, "FixedText1", new Point(10, 12), new Dimension(120, 20), Caption);
			oDCBP1 = new SingleLineEdit(this, "BP1", new Point(140, 10), new Dimension(60, 22));
			oCCbtnOK = new PushButton(this, "btnOK", new Point(10, 50), new Dimension(90, 26), "OK");
			oCCbtnNavrat = new PushButton(this, "btnNavrat", new Point(110, 50), new Dimension(90, 26), "Návrat");
		}
		/// <summary>
		/// With no argument the field is cleared to "".
		/// </summary>
		public virtual __Usual NaplnBoxBP1(params __Usual[] x) { oDCBP1.Value = x.Length > 0 ? x[0] : (__Usual)""; return __Usual._NIL; }
		/// <summary>
		/// The value is trimmed before it goes to G_PRE_PRENOS, and 1 is the dialog's result for
		/// OK.
		/// </summary>
		public virtual __Usual btnOK(params __Usual[] x) { G_PRE_PRENOS = AllTrim(AsString(oDCBP1.Value)); EndDialog(1); return __Usual._NIL; }
		/// <summary>
		/// Cancelling leaves G_PRE_PRENOS as "" and ends the dialog with 0.
		/// </summary>
		public virtual __Usual btnNavrat(params __Usual[] x) { G_PRE_PRENOS = ""; EndDialog(0); return __Usual._NIL; }
	}

	public partial class DialogPohladTalmelor
	{
		public DialogPohladTalmelor(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DialogPohladTalmelor", true)
		{
			Caption = "Zápis do registratúry / ÚPVS";
			Size = new Dimension(700, 330);
			// The triples give the buttons and check boxes their names and Slovak captions. Every
			// one of them is laid out by Vytvor from y = 10.
			Rozlozenie.Vytvor(this, 10, "oCCbtnIbaUpvs", "btnIbaUpvs", "Iba registratúra", "oCCbtnTalmelor", "btnTalmelor", "Tlač a odoslanie",
				"oCCbtnPohlad", "btnPohlad", "Pohľad", "oDCchkDoVlastnychRuk", "chkDoVlastnychRuk", "Do vlastných rúk",
				"oDCchkSFikciouDorucenia", "chkSFikciouDorucenia", "S fikciou doručenia", "oDCchkPecat", "chkPecat", "Pečať",
				"oDCchkOdoslanieDoUpvs", "chkOdoslanieDoUpvs", "Odoslanie do ÚPVS", "oDCchkdoSchvalovaciehoProcesu", "chkdoSchvalovaciehoProcesu", "Do schvaľovacieho procesu");
			// As the pair form in the other constructors shows, the name/label arguments list a
			// field with the text of its label.
			Layout.Arrange(this, 2, "cmbTypProcesu", "Typ procesu");
			// PostInit receives the first two constructor arguments, with NIL for any that were
			// not passed.
			PostInit(args.Length > 0 ? args[0] : __Usual._NIL, args.Length > 1 ? args[1] : __Usual._NIL);
		}
	}

	public partial class DialogZapisDoDokladov
	{
		public DialogZapisDoDokladov(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DialogZapisDoDokladov", true)
		{
			Caption = "Zápis do dokladov";
			Size = new Dimension(700, 260);
			Rozlozenie.Vytvor(this, 10, "oCCRadioPrepis", "RadioPrepis", "Prepísať existujúci doklad", "oCCRadioNovy", "RadioNovy", "Nový doklad",
				"oCCRadioBezZapisu", "RadioBezZapisu", "Bez zápisu", "oDCFixedText2", "FixedText2", "Suma existujúceho dokladu",
				"oDCFixedText3", "FixedText3", "Suma nového dokladu", "oDCFixedText4", "FixedText4", "Dátum existujúceho dokladu",
				"oDCFixedText5", "FixedText5", "Dátum nového dokladu");
			// The arguments pair each amount or date field with the FixedText that labels it, for
			// example ExistSuma beside FixedText2.
			Layout.Arrange(this, 1, "ExistSuma", "FixedText2", "NovaSuma", "FixedText3", "ExistDatum", "FixedText4", "NovyDatum", "FixedText5");
		}
	}
}

/// <summary>Browse-mode menu of the print library window.</summary>
public class KNIZNICAMENU : Menu
{
	/// <summary>
	/// The items that carry "&amp;Rôzne" as their fourth argument are grouped under that menu.
	/// Oprava and Návrat are added without it.
	/// </summary>
	public KNIZNICAMENU(params __Usual[] args) : base(args)
	{
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Späť_ID, "SkipPrevious", "&Späť", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Dopredu_ID, "SkipNext", "&Dopredu", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Začiatok_ID, "GoTop", "&Začiatok", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Koniec_ID, "GoBottom", "&Koniec", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Nová_veta_ID, "Rôzne_Nová_veta", "&Nová veta", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Vymaž_vetu_ID, "Rôzne_Vymaž_vetu", "&Vymaž vetu", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Obraz_ID, "Rôzne_Obraz", "&Obraz", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Rôzne_Riadok_ID, "Rôzne_Riadok", "&Riadok", "&Rôzne");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Oprava_ID, "_Oprava", "&Oprava");
		AddItem(TALMELOR.Functions.IDM_KNIZNICAMENU_Návrat_ID, "_Návrat", "&Návrat");
	}
}

public partial class Sub_Form3
{
	public Sub_Form3(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Sub_Form3")
	{
		Rozlozenie.Vytvor(this, 10, "oDBT_POPIS", "T_POPIS", "Popis", "oDBdruhdokl", "druhdokl", "Druh dokl.", "oDBT_FORMAT", "T_FORMAT", "Formát",
			"oDBT_ROK", "T_ROK", "Rok", "oDBT_RIAD", "T_RIAD", "Riadenie", "oDBt_doklad", "t_doklad", "Doklad", "oDBt_KodObalka", "t_KodObalka", "Kód obálky",
			"oDBT_PocetKopii", "T_PocetKopii", "Počet kópií", "oDCSC_T_VZOR", "SC_T_VZOR", "Vzor", "oDCSC_T_POPIS", "SC_T_POPIS", "Popis",
			"oDCSC_T_RIAD", "SC_T_RIAD", "Riadenie", "oDCSC_T_FORMAT", "SC_T_FORMAT", "Formát", "oDCSC_T_TMPSUB", "SC_T_TMPSUB", "Pomocný súbor",
			"oDCSC_T_PROGRAM", "SC_T_PROGRAM", "Program", "oDCSC_T_KS", "SC_T_KS", "KS", "oDCSC_T_VZOR1", "SC_T_VZOR1", "Vzor 1",
			"oDCSC_T_POPIS1", "SC_T_POPIS1", "Popis 1", "oDCtxtGinis", "txtGinis", "Ginis", "oDCtxtSpis", "txtSpis", "Spis", "oDCtxtT_ROK", "txtT_ROK", "Rok",
			"oDCtxtObalkaGinis", "txtObalkaGinis", "Obálka Ginis", "oDCtxtPocetKopii", "txtPocetKopii", "Počet kópií", "oDCtxtFormular", "txtFormular", "Formulár",
			"oDCt_doklad", "t_doklad", "Doklad", "oDCT_IbaDMS", "T_IbaDMS", "Iba DMS");
		// (shown by PostInit where the version or the ÚPVS mailing uses them)
		foreach (Control oCtl in new Control[] { oDCtxtSpis, oDCt_PidGinis, oDCtxtObalkaGinis, oDCt_obalkaginis }) oCtl.Hide();
		// Arrange runs after the four controls are hidden, so it places them as well.
		Layout.Arrange(this, 3, "T_HRM", "SC_T_VZOR1", "druhdokl", "Druh dokl.", "t_typ", "Typ", "DruhPredpisu", "Druh predpisu", "t_kod", "Kód",
			"t_ginis", "txtGinis", "t_PidGinis", "txtSpis", "t_obalkaginis", "txtObalkaGinis", "T_PocetKopii", "txtPocetKopii", "T_FORMULAR", "txtFormular",
			"t_KodObalka", "Kód obálky");
		// The columns are added in the order of this array, which is the column order of the
		// browse.
		foreach (var oCol in new DataColumn[] { oDBT_POPIS, oDBdruhdokl, oDBT_FORMAT, oDBT_ROK, oDBT_RIAD, oDBt_doklad, oDBt_KodObalka, oDBT_PocetKopii })
			__InternalSend(Browser, "AddColumn", new __Usual[] { oCol });
		// An optional third argument is the server the form opens. A NIL argument opens nothing.
		if (args.Length > 2 && !args[2].IsNil) Use(args[2]);
		PostInit(args);
	}
}

public partial class DMS_METADATA
{
	public DMS_METADATA(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DMS_METADATA")
	{
		Caption = "Dokumenty v DMS";
		// The third argument to the base constructor is not passed here, unlike the dialogs above.
		IsModal = true;     // a modal dialog: its caller (ZobrazDokumentZPosty) reads E_RETURN, the choice made in it, right after Show
		Size = new Dimension(760, 460);
		// The browser is assigned before Vytvor, which leaves already set fields alone. It covers
		// y = 10 to 340.
		oDCbBrowserDMS = new bTools.bBrowser.bBrowser(this, "bBrowserDMS", new Point(10, 10), new Dimension(730, 330));
		// The buttons start at y = 350, just below the browser's bottom edge at 340.
		Rozlozenie.Vytvor(this, 350, "oCCbtnZobrazit", "btnZobrazit", "Zobraziť", "oCCbtnNavrat", "btnNavrat", "Návrat", "oCCbtnNovy", "btnNovy", "Nový",
			"oCCbtnUpvs", "btnUpvs", "ÚPVS", "oCCbtnPripojPrilohu", "btnPripojPrilohu", "Pripoj prílohu", "oCCbtnPokracuj", "btnPokracuj", "Pokračuj");
		Layout.Arrange(this, 3);
		PostInit(args);
	}
}

public partial class TalmelorOkno
{
	public TalmelorOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "TalmelorOkno")
	{
		// The window is large enough for Vytvor's rows and the 240-high sub form placed in it.
		Size = new Dimension(900, 820);
		// The group boxes get "" as their caption on purpose, because only a null caption falls
		// back to the name.
		Rozlozenie.Vytvor(this, 10, "ViewButton", "btnpohlad", "Pohľad", "PrintButton", "btntlac", "Tlač", "EditTemplateButton", "btneditvzor", "Oprava vzoru",
			"HelpButton", "btnHelp", "Pomoc", "SaveCopiesCheck", "CHKULOZPOCKOPII", "Uložiť počet kópií", "oDCCheck_OpakTalmelor", "CHECK_OPAKTLAC", "Opakovaná tlač",
			"oDCzapdodokl", "zapdodokl", "Zápis do dokladov", "oDCchkZapisBezTlace", "chkZapisBezTlace", "Zápis bez tlače",
			"oCCbtntlacExcel", "btnTlacExcel", "Excel", "oCCbtntlacAutzostava", "btnTlacAutzostava", "Automatická zostava",
			"oCCbtnZaslanieEmailom", "btnZaslanieEmailom", "E-mail", "oCCbtnGeneruj1", "btnGeneruj1", "ÚPVS",
			"oCCbtnEditKon", "btnEditKon", "Oprava konca", "oCCbtnEditZac", "btnEditZac", "Oprava začiatku", "oCCbtneditriad", "btneditriad", "Oprava riadku",
			"oCCbtnZobraz", "btnZobraz", "Zobraz doklady", "oCCbtnGeneruj", "btnGeneruj", "Generuj", "oCCbtnOk_Protokol", "btnOk_Protokol", "Protokol OK",
			"oCCbtnError_Protokol", "btnError_Protokol", "Protokol chýb", "oCCbtnOpakPoslednejTlace", "btnOpakPoslednejTlace", "Posledná tlač",
			"oCCbtnOpakPoslednejZostavy", "btnOpakPoslednejZostavy", "Posledná zostava", "oCChladatButton", "hladatButton", "Hľadaj",
			"oDCFixedText2", "FixedText2", "Tlač po VS", "oDCFixedText3", "FixedText3", "Počet viet", "oDCFixedText4", "FixedText4", "Počet kópií",
			"oDCGroupBox1", "GroupBox1", "", "oDCGroupBox3", "GroupBox3", "");
		// The sub form receives this window as owner and the caller's third argument as its
		// server.
		oSFSub_Form3 = new Sub_Form3(this, __Usual._NIL, args.Length > 2 ? args[2] : __Usual._NIL);
		oSFSub_Form3.Size = new Dimension(760, 240);
		// Each input field is paired with the FixedText or caption of its label.
		Layout.Arrange(this, 2, "tlacpo", "FixedText2", "tlacpocet", "FixedText3", "kopii", "FixedText4", "hladatInput", "Hľadaný text");
		// The server is the same optional third argument that was given to the sub form.
		if (args.Length > 2 && !args[2].IsNil) Use(args[2]);
		PostInit(args);
		// the template fields (DOPLN) read the record of the window the print was started from
		if (OwnerWindow is DataWindow oVlastnik && __Usual.ToObject(oVlastnik.Server) is SQLSelect oServer)
			ZostavaPointer = oServer;
	}

	/// <summary>Per-class cache of the converted codeblock delegates (source/Quameren11/.../TALMELOR.cs).</summary>
	public sealed class CallbackCache
	{
		/// <summary>
		/// A single shared instance whose method a delegate can be bound to.
		/// </summary>
		public static readonly CallbackCache Instance = new CallbackCache();
		public static Combiner<__Usual, __Usual, __Usual> CompareDelegate;
		/// <summary>
		/// This is a sort predicate on the element at index 1 of two arrays, compared upper-cased
		/// and ordinally. It returns true when x sorts at or before y. For example, "abc" against
		/// "ABD" compares "ABC" with "ABD" and gives true.
		/// </summary>
		public __Usual CompareByUpperName(__Usual x, __Usual y) => string.CompareOrdinal(Upper(AsString(((__Array)x)[1])), Upper(AsString(((__Array)y)[1]))) <= 0;
	}

	/// <summary>The "Zobraz" button: shows the documents of the taxpayer that are already in DMS.</summary>
	public virtual __Usual btnZobraz(params __Usual[] x) =>
		ZobrazDokumentZPosty(IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"), "rodcis=" + AllTrim(Str(G_RODCIS)) + " and len(datstorno)=0", false);

	/// <summary>One part of a .ria print (Z = customer header, D = document, K = card file): the template file's {fields}
	/// are filled by SpracujBuf/DOPLN and appended to the print file C_TalmelorTmpSubor.</summary>
	public virtual __Usual DOKLAD_TALMELOR(params __Usual[] x)
	{
		// The only argument is the path of the template file. Without one the path is "" and the
		// missing-file branch handles it.
		string cSubor = x.Length > 0 ? AsString(x[0]) : "";
		if (!File(cSubor))
		{
			// The message names the template that was not found, and false stops the caller's
			// print.
			Util.OZT("Tlačový vzor neexistuje", cSubor);
			return false;
		}
		// SpracujBuf reports failure with the string "FALSE". Any other result is the filled text.
		__Usual cBuf = SpracujBuf(MemoRead(cSubor));
		if (IsString(cBuf) && (string)cBuf == "FALSE")
			return false;
		// The parts are appended, so the first part starts from an empty file. The whole file is
		// then rewritten with the old text plus the new part.
		string cStare = File(C_TalmelorTmpSubor) ? MemoRead(C_TalmelorTmpSubor) : "";
		MemoWrit(C_TalmelorTmpSubor, cStare + AsString(cBuf));
		return true;
	}

	/// <summary>Writes the printed document into doklady for the taxpayer of the owner window (kod = tmst of the print).</summary>
	public virtual __Usual ZapisDoDoklad(params __Usual[] x)
	{
		// The owner window must be a data window with a server, because rodcis and priezvisko are
		// read from its current record.
		__Usual oServer = IVarGet(OwnerWindow, "server");
		__Usual rodcis = Send(oServer, "FIELDGET", "rodcis");
		// Without a timestamp argument, today's date and time are used, cut to 24 characters.
		string cTmst = x.Length > 0 && !Empty(x[0]) ? AsString(x[0]) : Left(DToC(Today()) + " " + Time(), 24);
		// Q trims, doubles apostrophes and quotes the value, so O'Hara becomes 'O''Hara'.
		string Q(__Usual u) => "'" + StrTran(AllTrim(AsString(u)), "'", "''") + "'";
		// rodcis and the sum go in unquoted as numbers. The sum has two decimals with any comma
		// turned into a dot, so 1234.5 is written as 1234.50.
		string cSql = "insert into doklady (tmst,rodcis,a_rok,ks,priezvisko,druhdokl,druhpredpisu,popis,sumadokl,datum) values (" +
			Q(cTmst) + "," + AllTrim(Str(rodcis)) + "," + Q(G_ROK) + "," + Q(G_INDKS[0]) + "," + Q(Send(oServer, "FIELDGET", "priezvisko")) + "," +
			Q(x.Length > 1 ? x[1] : (__Usual)"") + "," + Q(x.Length > 3 ? x[3] : (__Usual)"") + "," + Q(G_TALMELOR_CISDOKL) + "," +
			StrTran(AllTrim(Str(G_TALMELOR_SUMA, 15, 2)), ",", ".") + "," + Q(DToC(Today())) + ")";
		// A failed insert is rolled back and returns false. Only a successful one is committed.
		if (!(bool)Send(oShellOkno, "StmtExec", cSql))
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		return true;
	}

	/// <summary>POHLADAVKY-ZOSTAVA: the status report in its claims form (only non-zero balances).</summary>
	public virtual __Usual PohladavkyZostava(params __Usual[] x) => Functions.StavovaZostava(true, __Usual._NIL, true, true);

	/// <summary>NEDOPLATKY-UHRADY: arrears with the payments made and the date of the last payment (table nedopluhrady).</summary>
	public virtual __Usual nedoplDatumUhrady(params __Usual[] x)
	{
		// G_DBUHRADY names the payments table when it is set; otherwise the table is uhrady.
		string cUhrady = Empty(G_DBUHRADY) ? "uhrady" : G_DBUHRADY;
		// The old nedopluhrady is dropped first because select … into creates the table anew and
		// would not run while it still exists.
		Send(oShellOkno, "StmtExec", "drop table nedopluhrady", false);
		// There is one row per rodcis. The sum of arrears comes from nedopl, and isnull turns a
		// taxpayer without payments into uhrady 0 and datuhr ''.
		string cSql = "select n.rodcis, max(n.priezvisko) as priezvisko, sum(n.nedopl) as nedopl," +
			" isnull((select sum(u.suma) from " + cUhrady + " u where u.rodcis=n.rodcis),0) as uhrady," +
			" isnull((select max(u.datuhr) from " + cUhrady + " u where u.rodcis=n.rodcis),'') as datuhr" +
			" into nedopluhrady from nedopl n group by n.rodcis";
		// The select into runs in the open transaction: it is rolled back on failure and committed
		// on success.
		if (!(bool)Send(oShellOkno, "StmtExec", cSql))
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		return true;
	}

	/// <summary>PES-ZVEREJNENIE for Sylanix: the dog register publication in the PB form.</summary>
	public virtual __Usual PesZverejnenieSylanix(params __Usual[] x) => PesZverejneniePB();

	/// <summary>EXPORT_POPLATNIKOV: the taxpayers to Excel.</summary>
	public virtual __Usual ExportPoplatnikov(params __Usual[] x) =>
		Util.SQLExportDoExcel("Poplatnici", "select rodcis,priezvisko,ulica,psc,nazov,ico,dic from evidpopl order by priezvisko", true);

	/// <summary>NOVA_NORTAREN_TELVEREL: the taxpayers with their phone numbers to Excel.</summary>
	public virtual __Usual NovaNortaren_TelverelExcel(params __Usual[] x) =>
		Util.SQLExportDoExcel("Telefony", "select rodcis,priezvisko,ulica,telefon,telefp from evidpopl where len(telefon)>0 or len(telefp)>0 order by priezvisko", true);
}
