/*
 * Runs a data window that shows journal records either as a browse grid or as a single-record
 * form, over a SQL server object. The search, filter, sort, sum and info actions find the target
 * column in one of two ways: in browse view from the browser's current column, and in form view
 * from the global field name that EditFocusChange stores. The form-view path therefore depends on
 * focus events having run first. StavRiadok rebuilds the caption after moves, SetForm fills two
 * description boxes from one-letter codes, and KopiaZaznamu duplicates a record through a work
 * table, rolling back on the owner at the first failed statement.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Utilities.Functions;
using static TALMELOR.Functions;
using static Global.Functions;
using static Z09_TaldaNor.Functions;

#pragma warning disable RK0431
#pragma warning disable RK0436
public partial class PZurnalOkno : DataWindow
{
	/// <summary>
	/// The oDB columns are the browse-view bindings, and the oDC controls are the form-view edits
	/// and labels. oDCpopiscin and oDCpopisskup have no column here; SetForm fills them with text
	/// derived from the cinnost and skupina codes.
	/// </summary>
	protected DataColumn oDBdatum;
	protected DataColumn oDBcas;
	protected DataColumn oDBkod;
	protected DataColumn oDBrodcis;
	protected DataColumn oDBcinnost;
	protected DataColumn oDBskupina;
	protected DataColumn oDBobjekt;
	protected DataColumn oDBsaldo_old;
	protected DataColumn oDBsaldo_rozdiel;
	protected DataColumn oDBsaldo;
	protected SingleLineEdit oDCdatum;
	protected FixedText oDCFixedText1;
	protected SingleLineEdit oDCcas;
	protected FixedText oDCFixedText2;
	protected SingleLineEdit oDCkod;
	protected FixedText oDCFixedText3;
	protected SingleLineEdit oDCrodcis;
	protected FixedText oDCFixedText4;
	protected SingleLineEdit oDCcinnost;
	protected FixedText oDCFixedText5;
	protected SingleLineEdit oDCskupina;
	protected FixedText oDCFixedText6;
	protected SingleLineEdit oDCobjekt;
	protected FixedText oDCFixedText7;
	protected SingleLineEdit oDCsaldo_old;
	protected SingleLineEdit oDCsaldo_rozdiel;
	protected SingleLineEdit oDCsaldo;
	protected FixedText oDCFixedText8;
	protected SingleLineEdit oDCpopiscin;
	protected SingleLineEdit oDCpopisskup;
	protected FixedText oDCFixedText9;
	protected FixedText oDCFixedText10;
	protected FixedText oDCtxtZurnalPrace;
	/// <summary>
	/// Each property reads and writes the current server record's field through FIELDGET/FIELDPUT
	/// with the matching field symbol, so assignments go straight to the record buffer.
	/// </summary>
	public virtual __Usual cas
	{ get { return FIELDGET(FieldSymbols._cas); } set { FIELDPUT(FieldSymbols._cas, value); } }
	public virtual __Usual cinnost
	{ get { return FIELDGET(FieldSymbols._cinnost); } set { FIELDPUT(FieldSymbols._cinnost, value); } }
	public virtual __Usual datum
	{ get { return FIELDGET(FieldSymbols._datum); } set { FIELDPUT(FieldSymbols._datum, value); } }
	public virtual __Usual kod
	{ get { return FIELDGET(FieldSymbols._kod); } set { FIELDPUT(FieldSymbols._kod, value); } }
	public virtual __Usual objekt
	{ get { return FIELDGET(FieldSymbols._objekt); } set { FIELDPUT(FieldSymbols._objekt, value); } }
	public virtual __Usual popiscin
	{ get { return FIELDGET(FieldSymbols._popiscin); } set { FIELDPUT(FieldSymbols._popiscin, value); } }
	public virtual __Usual popisskup
	{ get { return FIELDGET(FieldSymbols._popisskup); } set { FIELDPUT(FieldSymbols._popisskup, value); } }
	public virtual __Usual rodcis
	{ get { return FIELDGET(FieldSymbols._rodcis); } set { FIELDPUT(FieldSymbols._rodcis, value); } }
	public virtual __Usual saldo
	{ get { return FIELDGET(FieldSymbols._saldo); } set { FIELDPUT(FieldSymbols._saldo, value); } }
	public virtual __Usual saldo_old
	{ get { return FIELDGET(FieldSymbols._saldo_old); } set { FIELDPUT(FieldSymbols._saldo_old, value); } }
	public virtual __Usual saldo_rozdiel
	{ get { return FIELDGET(FieldSymbols._saldo_rozdiel); } set { FIELDPUT(FieldSymbols._saldo_rozdiel, value); } }
	public virtual __Usual skupina
	{ get { return FIELDGET(FieldSymbols._skupina); } set { FIELDPUT(FieldSymbols._skupina, value); } }
	public override __Usual PostInit(params __Usual[] args)
	{
		// Runs once the window is built: it applies the standard browser style and disables menu
		// command 13420 for this window.
		Send(this.Browser, "SetStandardStyle", 0);
		Send(this.Menu, "DisableItem", 13420);
		return __Usual._NIL;
	}
	public override __Usual PreValidate(params __Usual[] args)
	{
		base.PreValidate();
		// Descriptions are refreshed only in form view and only when the edit shows a positive
		// rodcis. An empty or zero record therefore skips SetForm and its warnings for unknown
		// codes.
		if ((__Symbol)CurrentView == FieldSymbols._formview)
		{
			if (oDCrodcis.Value > (__Usual)0)
			{
				this.SetForm();
			}
		}
		return __Usual._NIL;
	}
	public virtual __Usual SetForm(params __Usual[] args)
	{
		string cTmpCin = "";
		string cTmpSkup = "";
		if ((__Symbol)CurrentView == FieldSymbols._formview)
		{
			// The code is trimmed before comparison, so " N" and "N" match the same branch. An
			// empty field falls through to the warning with an empty code.
			cTmpCin = AllTrim((string)((SingleLineEdit)oDCcinnost).Value);
			if (cTmpCin == "N")
			{
				((TextControl)oDCpopiscin).CurrentText = "Nová";
			}
			else if (cTmpCin == "Z")
			{
				((TextControl)oDCpopiscin).CurrentText = "Zaradená";
			}
			else if (cTmpCin == "U")
			{
				((TextControl)oDCpopiscin).CurrentText = "Úprava";
			}
			else if (cTmpCin == "V")
			{
				((TextControl)oDCpopiscin).CurrentText = "Vymazanie";
			}
			else if (cTmpCin == "Š")
			{
				((TextControl)oDCpopiscin).CurrentText = "Štart programu";
			}
			else if (cTmpCin == "K")
			{
				((TextControl)oDCpopiscin).CurrentText = "Koniec programu";
			}
			else if (cTmpCin == "P")
			{
				((TextControl)oDCpopiscin).CurrentText = "Neznámy poplatník";
			}
			else if (cTmpCin == "S")
			{
				((TextControl)oDCpopiscin).CurrentText = "Storno";
			}
			else
			{
				// Any unmatched code, including an empty one, shows a message with the raw code
				// and leaves the previous description text in place.
				OZT(cTmpCin, "Neznámy druh činnosti");
			}
			// The second code is handled independently of the first, so a bad activity code still
			// lets the group description be filled. Letters such as "Z" and "V" map to different
			// texts here than in the first chain.
			cTmpSkup = AllTrim((string)((SingleLineEdit)oDCskupina).Value);
			if (cTmpSkup == "P")
			{
				((TextControl)oDCpopisskup).CurrentText = "Prepočet";
			}
			else if (cTmpSkup == "M")
			{
				((TextControl)oDCpopisskup).CurrentText = "Manuálne";
			}
			else if (cTmpSkup == "H")
			{
				((TextControl)oDCpopisskup).CurrentText = "Zmena rozdelenia";
			}
			else if (cTmpSkup == "Z")
			{
				((TextControl)oDCpopisskup).CurrentText = "Zmena var.symbolu/priezviska,vlastníka";
			}
			else if (cTmpSkup == "V")
			{
				((TextControl)oDCpopisskup).CurrentText = "Vyplň položku";
			}
			else if (cTmpSkup == "Š")
			{
				((TextControl)oDCpopisskup).CurrentText = "Štart programu";
			}
			else if (cTmpSkup == "K")
			{
				((TextControl)oDCpopisskup).CurrentText = "Koniec programu";
			}
			else if (cTmpSkup == "*")
			{
				((TextControl)oDCpopisskup).CurrentText = "Zmena na daňový/nedaňový objekt";
			}
			else
			{
				// An unmatched group code warns the same way and leaves oDCpopisskup unchanged.
				OZT(cTmpSkup, "Neznáma činnosť");
			}
		}
		return __Usual._NIL;
	}
	public virtual __Usual StavRiadok(params __Usual[] args)
	{ 
		// predava aktualny pointer z metod, pre pripady ze sa metoda vola z inych okien
		__Usual ppointer = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		__Usual ap = ppointer != __Usual._NIL ? ppointer : this;
		__Usual pc1 = At("[", (string)IVarGet(__Usual.ToObject(ap), "Caption"));
		__Usual pc2 = At("]", (string)IVarGet(__Usual.ToObject(ap), "Caption"));
		// At returns 0 when the character is missing. The caption must contain both brackets,
		// otherwise only a warning is shown and the caption stays unchanged.
		if (pc1 == 0 || pc2 == 0)
		{
			Send(Global.Functions.oShellOkno, "WarningMessage", "StavRiadok", IVarGet(__Usual.ToObject(ap), "Caption") + "-caption nemá tvar [...]");
			return __Usual._NIL;
		}
		// Keeps only the bracketed part, brackets included. For a caption "Journal [AB] x", pc1 is
		// 9 and pc2 is 12, so SubStr takes 4 characters and gives "[AB]". Text outside the
		// brackets is dropped.
		__Usual cSeek = XSharp.RT.Functions.SubStr(IVarGet(__Usual.ToObject(ap), "Caption"), pc1, ((pc2 - pc1) + 1));
		// Appends the position as record number / record count, each formatted in width 6 and
		// trimmed. Record 5 of 120 gives "[AB]  Veta:5/120". Because the new caption still starts
		// with the bracketed part, later calls rebuild it the same way.
		cSeek = cSeek + "  Veta:" + AllTrim(Str(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(ap), "server")), "RecNo"), 6)) + "/";
		cSeek = cSeek + AllTrim(Str(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(ap), "server")), "RecCount"), 6));
		// Filter and index parts are added only when the shared globals are non-empty.
		if (Len(Global.Functions.UnicavoFilter) != 0)
			cSeek = cSeek + " Filter:" + Global.Functions.UnicavoFilter;
		if (Len(Global.Functions.SQL_BYORDER) != 0)
			cSeek = cSeek + " Index:" + Global.Functions.SQL_BYORDER;
		IVarPut(__Usual.ToObject(ap), "Caption", cSeek);
		return __Usual._NIL;
	}
	public override __Usual MouseButtonDoubleClick(params __Usual[] args)
	{
		__Usual oMouseEvent = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		// lDoplnPrijmy is true in browse view. The double-click therefore toggles: browse switches
		// to form and form switches to browse.
		__Usual lDoplnPrijmy = (__Usual)((__Symbol)CurrentView == FieldSymbols._browseview ? true : false);
		// When the caption contains "oprava", the double-click does nothing.
		if (At("oprava", (string)this.Caption) < 1)
		{
			if (!lDoplnPrijmy)
			{
				this.Rôzne_Riadok();
			}
			else
				this.Rôzne_Obraz();
		}
		return this;
	}
	public virtual __Usual Rôzne_Začiatok_súboru(params __Usual[] args)
	{
		// After jumping to the first or last record, the caption is refreshed so the Veta counter
		// matches.
		Send(this.Server, "GoTop");
		this.StavRiadok();
		return this;
	}
	public virtual __Usual Rôzne_Koniec_súboru(params __Usual[] args)
	{
		Send(this.Server, "GoBottom");
		this.StavRiadok();
		return this;
	}
	public virtual __Usual Rôzne_Obraz(params __Usual[] args)
	{
		this.ViewAs(FieldSymbols._formview);
		return this;
	}
	public virtual __Usual Rôzne_Riadok(params __Usual[] args)
	{
		// When G_DANZNEHN is set, the shared oInfoKataster window is hidden before returning to
		// the grid.
		if (G_DANZNEHN)
			Send(Global.Functions.oInfoKataster, "hide");
		this.ViewAs(FieldSymbols._browseview);
		return this;
	}
	public virtual __Usual Rôzne_Späť(params __Usual[] args)
	{
		// On record 1 no skip is made, but the caption is still refreshed and browse focus
		// restored.
		if (IVarGet(__Usual.ToObject(this.Server), "RECNO") == 1)
		{ }
		else
			Send(this.Server, "Skip", -1);
		this.StavRiadok();
		if ((__Symbol)CurrentView == FieldSymbols._browseview)
			Send(this.Browser, "SetFocus");
		return this;
	}
	public virtual __Usual Rôzne_Dopredu(params __Usual[] args)
	{
		// On the last record the method returns at once, without refreshing the caption or
		// refocusing the browser.
		if (IVarGet(__Usual.ToObject(this.Server), "recno") == IVarGet(__Usual.ToObject(this.Server), "RECCOUNT"))
		{
			return this;
		}
		else
			Send(this.Server, "Skip");
		this.StavRiadok();
		if ((__Symbol)CurrentView == FieldSymbols._browseview)
			Send(this.Browser, "SetFocus");
		return this;
	}
	public virtual __Usual Rôzne_Info(params __Usual[] args)
	{
		// Passes the column to describe: the browser's current column name in browse view, or the
		// last focused field name in form view.
		AssessmentUtils.Functions.InfoSQL(this, Global.Functions.oShellOkno, __Usual._NIL, ((__Symbol)CurrentView == FieldSymbols._browseview ? IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Browser), "CurrentColumn")), "Name") : (__Usual)Global.Functions.pFokusMenoDBFPrem));
		return this;
	}
	public virtual __Usual _Hľadaj(params __Usual[] args)
	{ 
		// lXIDE is true in browse view, where the browser column always names a field, so the
		// focus check applies only to form view.
		__Usual lXIDE = (__Usual)((__Symbol)CurrentView == FieldSymbols._browseview ? true : false);
		__Array aZoznamPocuvadiel = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		if (!lXIDE)
		{
			// In form view the search is refused when focus is on one of the listed helper
			// controls, or on any control whose name starts with "SINGLE_", because those are not
			// data fields. The name is compared in upper case.
			if (AScanExact(aZoznamPocuvadiel, Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
			{
				OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
				return __Usual._NIL;
			}
		}
		Send(this.Browser, "SetFocus");
		AssessmentUtils.Functions._Hladaj(this, this.Server);
		return this;
	}
	public virtual __Usual _Filter(params __Usual[] args)
	{
		__Usual lXIDE = (__Usual)((__Symbol)CurrentView == FieldSymbols._browseview ? true : false);
		__Array aZoznamPocuvadiel = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		// Unlike search and sort, a refused field does not stop filtering: lOkam is set to true
		// and handed to the filter routine.
		__Usual lOkam = false;
		if (!lXIDE)
		{
			if (AScanExact(aZoznamPocuvadiel, Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
			{
				OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
				lOkam = true;
			}
		}
		Send(this.Browser, "SetFocus");
		// When the filter routine returns true, any open oVymerOkno is ended and its global
		// cleared before the fee window is reopened. The browse/form flag is passed along.
		if (AssessmentUtils.Functions._Filter(this.Caption, __Usual._NIL, lOkam, this))
		{
			if (Global.Functions.oVymerOkno != null)
			{
				Send(Global.Functions.oVymerOkno, "EndWindow", true);
				Global.Functions.oVymerOkno = null;
			}
			Z09_TaldaNor.Functions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lXIDE);
		}
		// The document list view is refreshed for G_RODCIS on every path, whether or not filtering
		// succeeded.
		AssessmentUtils.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
		return __Usual._NIL;
	}
	public virtual __Usual _Suma(params __Usual[] args)
	{
		__Usual nSucet = (__Usual)0;
		__Usual cSeek;
		__Usual oServer;
		__Usual oSumaDlg;
		string cString = "";
		string cString2 = "";
		// PodmSuma is cleared first, so in a view that is neither browse nor form it stays empty
		// and fails the numeric check below.
		Global.Functions.PodmSuma = "";
		int nAktRecord;	// aktualny zaznam
		if ((__Symbol)CurrentView == FieldSymbols._browseview)
		{
			Global.Functions.PodmSuma = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Browser), "CurrentColumn")), "Name");	// pokial sa da tu meno stlpca
		}
		else if ((__Symbol)CurrentView == FieldSymbols._formview)
		{
			Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;			// pokial sa da tu meno stlpca
		}
		cSeek = Global.Functions.PodmSuma;
		// Only numeric fields can be summed, because the server field type must be "N". Otherwise
		// the method warns and returns before any query is built.
		if (Send(this.Server, "FIELDInfo", DBS_TYPE, Global.Functions.PodmSuma) != "N")
		{
			OZT("Upozornenie", "Nenumerické pole");
			return __Usual._NIL;
		}
		// Builds "select PoplSuma = SUM(col) from table" and adds the WHERE clause that the
		// owner's ZistiWhere derives from the server's current SQL. This way the total covers the
		// same rows that the window shows.
		cString2 = (string)("select PoplSuma = SUM(" + cSeek + ") from ");
		cString2 = (string)(cString2 + IVarGet(__Usual.ToObject(this.Server), "NAME"));
		cString = (string)Send(this.Owner, "ZistiWhere", IVarGet(__Usual.ToObject(this.Server), "SQLString"));
		if (Len(cString) != 0)
			cString2 = cString2 + " where " + cString;
		Send(Global.Functions.oHodinyOkno, "info", "Suma", cSeek);
		oServer = new SQLSelect(cString2, Global.Functions.oSpojenie1);
		Send(oServer, "execute");
		Send(Global.Functions.oHodinyOkno, "hide");
		// When the helper returns true the single result column is read. A NIL sum, as SUM returns
		// over no rows, leaves the total at 0.
		if (AssessmentUtils.Functions.ShowSelError_xide(false, false, oServer))
		{
			if (IVarGet(__Usual.ToObject(oServer), "PoplSuma") != __Usual._NIL)
				nSucet = IVarGet(__Usual.ToObject(oServer), "PoplSuma");
		}
		else
		{
			// Otherwise the total is summed record by record on the window's own server.
			// Notifications are suspended during the walk so the browser does not repaint, and the
			// saved record number is restored afterwards.
			nAktRecord = (int)IVarGet(__Usual.ToObject(this.Server), "REcNO");
			Send(this.Server, "gotop");
			Send(this.Server, "SuspendNotification");
			while (!IVarGet(__Usual.ToObject(this.Server), "EOF"))
			{
				nSucet = nSucet + Send(this.Server, "GetData", cSeek);
				Send(this.Server, "skip");
			}
			Send(this.Server, "goto", nAktRecord);
			Send(this.Server, "ResetNotification");
		}
		// The query server is closed on both paths before the result dialog shows nTotal.
		Send(oServer, "close");
		oServer = __Usual._NIL;
		oSumaDlg = new SumaDlg(this);
		Send(oSumaDlg, "SetText", nSucet);
		Send(oSumaDlg, "show");
		this.StavRiadok();
		return this;
	}
	public virtual __Usual _Index(params __Usual[] args)
	{
		__Usual lXIDE = (__Usual)((__Symbol)CurrentView == FieldSymbols._browseview ? true : false);
		__Array aZoznamPocuvadiel = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
		if (!lXIDE)
		{
			if (AScanExact(aZoznamPocuvadiel, Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
			{
				OZT("Nenastavená triediaca položka", "Nastav kurzor na položku, podľa ktorej chceš triediť!");
				// A refused field returns false. Otherwise the method returns true whether or not
				// sorting succeeded, and on success a new window of this class is opened for the
				// same owner.
				return false;
			}
		}
		Send(this.Browser, "SetFocus");
		if (AssessmentUtils.Functions.F_Index(this.Caption, this))
			new PZurnalOkno(this.Owner);
		return (true);
	}
	public virtual __Usual _Pokračuj(params __Usual[] args)
	{
		AssessmentUtils.Functions._Pokračuj(this);
		return this;
	}
	public virtual __Usual _Tlač(params __Usual[] args)
	{
		// G_TLACOPRAVA is cleared before printing, and the busy window surrounds the report call.
		Global.Functions.G_TLACOPRAVA = false;
		Send(Global.Functions.oHodinyOkno, "Info", "Tlač", "");
		TALMELOR.Functions.OpenTalmelorSQL(this.Caption, this);
		Send(Global.Functions.oHodinyOkno, "Hide");
		return this;
	}
	public virtual __Usual _Návrat(params __Usual[] args)
	{
		// The optional count is passed unchanged to F_Návrat.
		__Usual pPocet = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		AssessmentUtils.Functions.F_Návrat(pPocet, this);
		return this;
	}
	public virtual __Usual HelpPreOkno(params __Usual[] args)
	{
		string cText = "";
		cText = (string)(Global.Functions.G_FORMAT[0] + "\r\n" + "\r\n");
		// Each call replaces the global oInfoPanel with a new panel whose text is the first
		// G_FORMAT entry followed by two line breaks.
		Global.Functions.oInfoPanel = new InfoPanel(Global.Functions.oShellOkno);
		Send(Global.Functions.oInfoPanel, "napln", "Help", cText);
		Send(Global.Functions.oInfoPanel, "show");
		return this;
	}
	public override __Usual EditFocusChange(params __Usual[] args)
	{
		__Usual oEditFocusChangeEvent = args == null || args.Length < 1 ? __Usual._NIL : args[0];
		// Stores the name of the control that gained focus in the shared pFokusMenoDBFPrem.
		// Search, filter, sort, sum and info read this name in form view, and losing focus leaves
		// the last name in place.
		base.EditFocusChange(oEditFocusChangeEvent);
		if ((bool)IVarGet(__Usual.ToObject(oEditFocusChangeEvent), "GotFocus"))
		{
			Global.Functions.pFokusMenoDBFPrem = (string)IVarGet(__Usual.ToObject(oEditFocusChangeEvent), "Name");
		}
		return __Usual._NIL;
	}
	public virtual __Usual KopiaZaznamu(params __Usual[] args)
	{
		int nRodCis;
		int nRodCis1;
		int nMaxRodCis1;
		int nPocet;
		string cString = "";
		string cZalDatum = "";
		string cDatum = "";
		string cPriezvisko = "";
		string cText = "";
		string cRokPred = "";
		string cRokAkt = "";
		cRokPred = G_ROK_PREDCH;
		cRokAkt = G_ROK_LAST;
		// When the working year G_ROK equals the previous year, both years shift back by one. With
		// the previous year Y, the current year becomes Y and the previous year becomes Y-1.
		if (G_ROK == cRokPred)
		{
			cRokAkt = cRokPred;
			cRokPred = AllTrim(Str(Val(cRokPred) - 1));
		}
		// The sign of RODCIS is dropped for the lookups, while rodcis1 and tmst come from the
		// current record. The tmst value is the key that selects the row to copy.
		nRodCis = (int) Abs(IVarGet(__Usual.ToObject(this.Server), "RODCIS"));
		nRodCis1 = (int) IVarGet(__Usual.ToObject(this.Server), "rodcis1");
		cDatum = (string) IVarGet(__Usual.ToObject(this.Server), "tmst");
		cPriezvisko = AllTrim((string)IVarGet(__Usual.ToObject(this.Server), "priezvisko"));
		cText = cPriezvisko + ",VS=" + AllTrim(Str(nRodCis)) + ",VS1=" + AllTrim(Str(nRodCis1));
		// In this configuration the source row comes from the previous-year VEREJDK table, which
		// is found by VS. An empty timestamp means no row exists there, and the copy stops with a
		// warning.
		if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			cDatum = (string)SelectValueString("VEREJDK" + cRokPred, "tmst", "rodcis=" + AllTrim(Str(nRodCis)));
			if (Empty(cDatum))
			{
				OZT("Upozornenie", "Daňovník " + AllTrim(Str(nRodCis)) + " nemá záznam v roku " + cRokPred);
				return this;
			}
			cPriezvisko = (string)SelectValueString("VEREJDK" + cRokPred, "priezvisko", "rodcis=" + AllTrim(Str(nRodCis)));
			cText = cPriezvisko + ",VS=" + AllTrim(Str(nRodCis));
			if (!OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu z roku " + cRokPred + " - " + cText))
			{
				return __Usual._NIL;
			}
			// Before copying, rows for this VS whose rodcis1, p_dan, spolu and vymera are all zero
			// are deleted and committed. This happens separately from the copy that follows.
			cString = (string)("delete from " + G_FORMAT[0] + " where rodcis=" + AllTrim(Str(nRodCis)) + " and rodcis1=0 and  p_dan=0 and spolu=0 and vymera=0");
			if (!Send(this.Owner, "StmtExec", cString))
			{
				Send(this.Owner, "Rollback");
				return __Usual._NIL;
			}
			Send(this.Owner, "commit");
		}
		else if (!OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu " + cText))
		{
			return __Usual._NIL;
		}
		cZalDatum = (string) ZistiTimeStamp();
		// The highest rodcis1 for this VS in the current table, ignoring sign, is read after any
		// delete. The copy gets the next value, for example max 2 gives rodcis1 3.
		nMaxRodCis1 = (int) AssessmentUtils.Functions.SelectValueNumeric(G_FORMAT[0], "max(rodcis1) as rodcis1", "abs(rodcis)=" + AllTrim(Str(nRodCis)));
		if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			// SELECT INTO creates the work table from the row with the matching timestamp, so that
			// table must not exist beforehand. A failure rolls back and stops.
			cString = (string)("select * into dbo." + G_FORMAT[0] + "_KOPIA from VEREJDK" + cRokPred + " where tmst='" + cDatum + "'");
			if (!Send(this.Owner, "StmtExec", cString))
			{
				Send(this.Owner, "Rollback");
				return __Usual._NIL;
			}
		}
		else
		{
			cString = (string)("select * into dbo." + G_FORMAT[0] + "_KOPIA from " + G_FORMAT[0] + " where tmst='" + cDatum + "'");
			if (!Send(this.Owner, "StmtExec", cString))
			{
				Send(this.Owner, "Rollback");
				return __Usual._NIL;
			}
		}
		// The copy gets a fresh timestamp and a positive rodcis, so it can be told apart from its
		// source and found again when the window reopens.
		cString = (string)("update dbo." + G_FORMAT[0] + "_KOPIA set tmst='" + cZalDatum + "'");
		cString = cString + ", rodcis=abs(rodcis)";
		if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJDK"))
		{
			// In the previous-year case a VS with no remaining rows in the current table gets
			// rodcis1 0 instead of max+1.
			nPocet = (int) AssessmentUtils.Functions.SelectPocet(G_FORMAT[0], "abs(rodcis)=" + AllTrim(Str(nRodCis)));
			if (nPocet == 0)
				cString += ", rodcis1=0";
			else
				cString = cString + ", rodcis1=" + AllTrim(Str(nMaxRodCis1 + 1));
		}
		else
			cString = cString + ", rodcis1=" + AllTrim(Str(nMaxRodCis1 + 1));
		// Optional columns are set only when the window's server has them. rodcis_dodv and the
		// appended note record the source record's rodcis1.
		if (Send(this.Server, "FIELDInfo", DBS_NAME, "RODCIS_DODV") != __Usual._NIL)           // ci to ma aj ine DBFka v aplikacii
			cString = cString + ", rodcis_dodv=" + AllTrim(Str(nRodCis1));
		if (Send(this.Server, "FIELDInfo", DBS_NAME, "POZN") != __Usual._NIL)           // ci to ma aj ine DBFka v aplikacii
			cString = cString + ", pozn=rtrim(ltrim(pozn))+' kópia zaznamu VS1=" + AllTrim(Str(nRodCis1)) + "'";
		if (Send(this.Server, "FIELDInfo", DBS_NAME, "POZNAMKA") != __Usual._NIL)           // ci to ma aj ine DBFka v aplikacii
			cString = cString + ", poznamka=rtrim(ltrim(poznamka))+' kópia zaznamu VS1=" + AllTrim(Str(nRodCis1)) + "'";
		// In the previous-year case the validity range is reset to the whole current year, from
		// 01.01 to 31.12.
		if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VEREJDK"))
			cString = cString + ",datumod='01.01." + cRokAkt + "',datumdo='31.12." + cRokAkt + "'";
		// The update, the insert back into the main table and the drop of the work table each roll
		// back and stop on failure. Only when all three succeed is the commit issued.
		if (!Send(this.Owner, "StmtExec", cString))
		{
			Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		cString = (string)("insert into " + G_FORMAT[0] + " select * from dbo." + G_FORMAT[0] + "_KOPIA");
		if (!Send(this.Owner, "StmtExec", cString))
		{
			Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		cString = (string)("drop table dbo." + G_FORMAT[0] + "_KOPIA");
		if (!Send(this.Owner, "StmtExec", cString))
		{
			Send(this.Owner, "Rollback");
			return __Usual._NIL;
		}
		Send(this.Owner, "commit");
		// The window is reopened and positioned on the new record by passing its new timestamp.
		AssessmentUtils.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cZalDatum, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
		return this;
	}
}
#pragma warning restore RK0431
#pragma warning restore RK0436
