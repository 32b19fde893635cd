/*
 * Runs column-level commands for a data window backed by an SQL server object: filling one column
 * of many rows with an expression through a single UPDATE, searching, filtering, and summing a
 * numeric column. Each command takes its field either from the browser's current column or from
 * the focused form control. Fill and sum pass the server's SQLString to the owner's ZistiWhere, so
 * they act only on the rows that query selects. Fill reads the user's input from globals that the
 * VyplnOkno dialog sets (VyplnBUTTON, PodmVypln), then commits or rolls back through the owner and
 * reopens or closes the window.
 */
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ContractDataWindow : VO.DataWindow
{
	/// <summary>
	/// Selector passed to the server's FieldInfo to get a field's type letter, compared below with
	/// "C" and "N".
	/// </summary>
	private const int DBS_TYPE = 2;
	private const int YesNoQuestion = 36; // BUTTONYESNO + BOXICONQUESTIONMARK
	private const int ReplyYes = 6; // BOXREPLYYES

	public virtual XSharp.__Usual Rôzne_Vyplň(params XSharp.__Usual[] args)
	{
		string cField;
		string cFunc;
		bool lOk;
		string cPom;
		// Captured before the window can be closed, so the reopened fee window can get the same
		// browse or form mode back.
		bool uOldOrd = (XSharp.__Symbol)CurrentView == ControlSymbols._browseview;
		string cWhere;
		XSharp.__Usual cSqlString = RT.IVarGet(Server, "SQLString");
		XSharp.__Usual uOldCaption = this.Caption;
		// Preset so that if the dialog closes without setting another value, the check after Show
		// stops the command.
		Global.Functions.VyplnBUTTON = "END";
		cField = (string)UtilityFunctions.Functions.ZistiMenoPola(this);
		if (RT.__StringEquals(Core.Upper((string)RT.IVarGet(Server, "Name")), Core.Upper(Global.Functions.G_DBUHRADY)))
		{
			UtilityFunctions.Functions.OZT(cField, "Tabuľku " + (string)RT.IVarGet(Server, "Name") + " nie je možné meniť príkazom Vyplň");
			return XSharp.__Usual._NIL;
		}
		if (cField == "RODCIS" || cField == "PRIEZVISKO" || cField == "KS" || cField == "POCET")
		{
			UtilityFunctions.Functions.OZT(cField, "Položku nie je možné meniť príkazom Vyplň");
			return XSharp.__Usual._NIL;
		}
		if (cField == "P_DAN" && !(bool)UtilityFunctions.Functions.OznamOtazka(cField, "Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?"))
		{
			return XSharp.__Usual._NIL;
		}
		XSharp.__Usual cTyp;
		cTyp = RT.Send(Server, "FieldInfo", DBS_TYPE, cField);
		VyplnOkno oVyplnOkno;
		oVyplnOkno = new VyplnOkno(Global.Functions.oShellOkno);
		RT.Send(oVyplnOkno, "SetText", cField);
		RT.Send(oVyplnOkno, "Show");
		if (Global.Functions.VyplnBUTTON == "END")
		{
			return XSharp.__Usual._NIL;
		}
		// "&expr" is evaluated as a macro and its result used; "(text)" keeps the part between "("
		// and the first ")", e.g. "(A+B) x" gives At=5, SubStr(s,2,3) = "A+B"; with no ")"
		// everything after "(" is kept.
		if (RT.SubStr(Global.Functions.PodmVypln, 1, 1) == "&")
		{
			cFunc = (string)RT.Evaluate(RT.SubStr(Global.Functions.PodmVypln, 2));
		}
		else if (RT.SubStr(Global.Functions.PodmVypln, 1, 1) == "(")
		{
			cFunc = Core.At(")", Global.Functions.PodmVypln) > 1u
				? RT.SubStr(Global.Functions.PodmVypln, 2, checked(Core.At(")", Global.Functions.PodmVypln) - 2u))
				: RT.SubStr(Global.Functions.PodmVypln, 2);
		}
		else
		{
			cFunc = Global.Functions.PodmVypln;
		}
		VO.TextBox oHlaska;
		// The keyword "Euro" replaces expression filling with a currency recalculation, and the
		// prompt shows the chosen rounding mode and number of places.
		if (RT.__StringEquals(Global.Functions.PodmVypln, "Euro"))
		{
			oHlaska = new VO.TextBox(Global.Functions.oShellOkno, "Prepočet pola " + cField + " na Euro",
				(XSharp.__Usual)"Zaokrúhlenie:" + RT.IVarGet(oVyplnOkno, "E_Zaokruhlenie") + " Počet miest:" + Core.AllTrim(RT.Str(RT.IVarGet(oVyplnOkno, "E_PocetMiest"))) + " - Pokračovať ?");
		}
		else
		{
			oHlaska = new VO.TextBox(Global.Functions.oShellOkno, "Vyplnenie poľa výrazom " + cFunc, "Pokračovať ?");
		}
		oHlaska.Type = YesNoQuestion;
		if (oHlaska.Show() != ReplyYes)
		{
			return XSharp.__Usual._NIL;
		}
		cPom = "UPDATE " + (string)RT.IVarGet(Server, "NAME") + " set ";
		cPom = cPom + cField;
		cPom = cPom + "=";
		// M uses SQL round, D truncates with convert(int, x*10^n)/10^n, and H rounds up with
		// ceiling. For a value of 100 with 2 places, 100/30.126 = 3.3194, so D gives 331/100.00 =
		// 3.31 and H gives 3.32.
		if (RT.__StringEquals(Global.Functions.PodmVypln, "Euro"))
		{
			if (RT.IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "M")
			{
				cPom += "round(" + cField + "/30.126," + Core.AllTrim(RT.Str(RT.IVarGet(oVyplnOkno, "E_PocetMiest"))) + ")";
			}
			else if (RT.IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "D")
			{
				if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 2)
				{
					cPom += "convert(int,(" + cField + "/30.126)*100)/100.00";
				}
				else if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 3)
				{
					cPom += "convert(int,(" + cField + "/30.126)*1000)/1000.00";
				}
				else if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 4)
				{
					cPom += "convert(int,(" + cField + "/30.126)*10000)/10000.00";
				}
			}
			else if (RT.IVarGet(oVyplnOkno, "E_Zaokruhlenie") == "H")
			{
				if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 2)
				{
					cPom += "convert(int,ceiling((" + cField + "/30.126)*100))/100.00";
				}
				else if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 3)
				{
					cPom += "convert(int,ceiling((" + cField + "/30.126)*1000))/1000.00";
				}
				else if (RT.IVarGet(oVyplnOkno, "E_PocetMiest") == 4)
				{
					cPom += "convert(int,ceiling((" + cField + "/30.126)*10000))/10000.00";
				}
			}
		}
		else
		{
			// Character fields get quotes around the value, and embedded quotes are doubled, so
			// O'Neil becomes 'O''Neil'; other types get the expression as raw SQL.
			if (cTyp == "C")
			{
				cPom = cPom + "'";
			}
			cPom = cPom + (cTyp == "C" ? cFunc?.Replace("'", "''") : cFunc);
			if (cTyp == "C")
			{
				cPom = cPom + "'";
			}
		}
		cPom = cPom + " ";
		// An empty result leaves out the WHERE clause, so the UPDATE covers the whole table.
		cWhere = (string)RT.Send(Owner, "ZistiWhere", cSqlString);
		if (!string.IsNullOrEmpty(cWhere))
		{
			cPom = cPom + "where " + cWhere;
		}
		Global.Functions.oInfoOkno.info("Vyplň:" + cField, "[" + cFunc + "]");
		lOk = (bool)RT.Send(Owner, "StmtExec", cPom, false);
		((VO.Window)Global.Functions.oInfoOkno).Hide();
		// On failure the statement text is shown to the user and the transaction is rolled back;
		// only success reaches Commit.
		if (!lOk)
		{
			this.WarningMessage("Chybný výraz", cPom);
			RT.Send(Owner, "Rollback");
			return XSharp.__Usual._NIL;
		}
		RT.Send(Owner, "Commit");
		((VO.Window)Global.Functions.oInfoOkno).Hide();
		// A non-empty JePomocna result for the old caption reopens this window at the current
		// RODCIS. Otherwise the window is closed, and the fee window is reopened unless the shell
		// already has an object named by the lowercased first G_FORMAT entry.
		if (!RT.Empty(UtilityFunctions.Functions.JePomocna(uOldCaption)))
		{
			RT.Send(Owner, "ReopenOkno", this, RT.IVarGet(Server, "RODCIS"));
			return XSharp.__Usual._NIL;
		}
		this.EndWindow(true);
		if (!(bool)RT.Send(Global.Functions.oShellOkno, "JeObjekt", Core.Lower((string)Global.Functions.G_FORMAT[0])))
		{
			Z09_TaldaNor.Functions.F_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, uOldOrd);
		}
		return XSharp.__Usual._NIL;
	}

	/// <summary>
	/// Only in form view does it refuse to search when focus is on one of the listed controls or on
	/// one whose name starts with SINGLE_. Browse view always goes on to the search.
	/// </summary>
	public virtual XSharp.__Usual _Hľadaj(params XSharp.__Usual[] args)
	{
		bool uOldOrd;
		uOldOrd = (XSharp.__Symbol)CurrentView == ControlSymbols._browseview;
		if (!uOldOrd && (RT.AScanExact(new XSharp.__Array(new XSharp.__Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" }),
					Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_"))
		{
			UtilityFunctions.Functions.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
			return XSharp.__Usual._NIL;
		}
		RT.Send(Browser, "SetFocus");
		UtilityFunctions.Functions._Hladaj(this, Server);

		return this;
	}

	/// <summary>
	/// The same focus check as search, but here it only warns and passes lNOrder=true to the
	/// filter. A true filter result closes the area window and reopens the fee window, and the
	/// document list is refreshed for G_RODCIS in every case.
	/// </summary>
	public virtual XSharp.__Usual _Filter(params XSharp.__Usual[] args)
	{
		bool lNOrder = false;
		bool uOldOrd;
		uOldOrd = (XSharp.__Symbol)CurrentView == ControlSymbols._browseview;
		if (!uOldOrd && (RT.AScanExact(new XSharp.__Array(new XSharp.__Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" }),
					Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_"))
		{
			UtilityFunctions.Functions.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
			lNOrder = true;
		}
		RT.Send(Browser, "SetFocus");
		if (UtilityFunctions.Functions._Filter(this.Caption, XSharp.__Usual._NIL, lNOrder, this))
		{
			if (Global.Functions.oVymerOkno != null)
			{
				RT.Send(Global.Functions.oVymerOkno, "EndWindow", true);
				Global.Functions.oVymerOkno = null;
			}
			Z09_TaldaNor.Functions.F_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, uOldOrd);
		}
		UtilityFunctions.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);

		return XSharp.__Usual._NIL;
	}

	public virtual XSharp.__Usual _Suma(params XSharp.__Usual[] args)
	{
		// Stays 0 when SUM returns NULL, for example when no rows match.
		XSharp.__Usual nSum = 0;
		string cWhere;
		Global.Functions.PodmSuma = "";
		if ((XSharp.__Symbol)CurrentView == ControlSymbols._browseview)
		{
			Global.Functions.PodmSuma = (string)RT.IVarGet(RT.IVarGet(Browser, "CurrentColumn"), "Name");
		}
		else if ((XSharp.__Symbol)CurrentView == ControlSymbols._formview)
		{
			Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;
		}
		// Only numeric ("N") fields are summed; any other type is refused before a query is built.
		string cPole = Global.Functions.PodmSuma;
		if (RT.Send(Server, "FieldInfo", DBS_TYPE, Global.Functions.PodmSuma) != "N")
		{
			UtilityFunctions.Functions.OZT("Upozornenie", "Nenumerické pole");
			return XSharp.__Usual._NIL;
		}
		cWhere = "select PoplSuma = SUM(" + cPole + ") from " + (string)RT.IVarGet(Server, "NAME");
		string cCol = (string)RT.Send(Owner, "ZistiWhere", RT.IVarGet(Server, "SQLString"));
		if (!string.IsNullOrEmpty(cCol))
		{
			cWhere = cWhere + " where " + cCol;
		}
		RT.Send(Global.Functions.oHodinyOkno, "Info", "Suma", cPole);
		VO.SQLSelect oSelect;
		oSelect = new VO.SQLSelect(cWhere, Global.Functions.oSpojenie1);
		RT.Send(oSelect, "Execute");
		RT.Send(Global.Functions.oHodinyOkno, "Hide");
		// When the select reports an error, the sum is recalculated by walking the server's rows
		// instead.
		if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSelect))
		{
			if (!RT.IsNil(RT.IVarGet(oSelect, "PoplSuma")))
			{
				nSum = RT.IVarGet(oSelect, "PoplSuma");
			}
		}
		else
		{
			// The record position is saved and notifications are suspended during the walk, then
			// both are restored, so the browser ends on the same record.
			int nRecno = (int)RT.IVarGet(Server, "RECNO");
			RT.Send(Server, "GoTop");
			RT.Send(Server, "SuspendNotification");
			while (!(bool)RT.IVarGet(Server, "EOF"))
			{
				nSum = nSum + RT.Send(Server, "GetData", cPole);
				RT.Send(Server, "Skip");
			}
			RT.Send(Server, "GoTo", nRecno);
			RT.Send(Server, "ResetNotification");
		}
		RT.Send(oSelect, "Close");
		oSelect = null;
		SumaDlg oSumaDlg;
		oSumaDlg = new SumaDlg(this);
		RT.Send(oSumaDlg, "SetText", nSum);
		RT.Send(oSumaDlg, "Show");
		this.StavRiadok();
		return this;
	}
}
