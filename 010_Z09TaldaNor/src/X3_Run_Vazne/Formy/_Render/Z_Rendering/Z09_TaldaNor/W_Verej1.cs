/*
 * Edits one record from the browser held in oAktBrowser and saves it back. PostInit picks a plain
 * mode or a correction mode, depending on whether a fourth argument is passed. In correction mode,
 * PreValidate recalculates the derived fields on each validation and sets BolaZmena. OK checks for
 * a duplicate key, a valid year and valid dates, then saves with UpdVerej1 and reopens the browser
 * at the saved record. Opustiť asks before throwing away changes flagged by BolaZmena, rolls back
 * through the owner and reopens the browser the same way.
 */
using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class W_Verej1 : DataWindow
{
	/// <summary>
	/// Win32 message box values: Opustiť adds them to get 36, a question icon with Yes/No buttons,
	/// and compares the result of Show with IDYES.
	/// </summary>
	private const int MB_ICONQUESTION = 32;
	private const int MB_YESNO = 4;
	private const int IDYES = 6;

	public override __Usual OK(params __Usual[] x)
	{
		// The record number is read before the window closes, so SP4_ReOpenPoplatokOkno can put
		// the browser back on this record.
		__Usual nRecno = RT.IVarGet((object)RT.IVarGet(oAktBrowser, "server"), "RECNO");
		int nPocet;
		string ctmst = "";

		RT.Send(oHodinyOkno, "Info", "OK", RT.IVarGet((object)RT.IVarGet(oAktBrowser, "server"), "Name"));
		// Counts rows in the first G_FORMAT table that have the same number, r_z and year. Single
		// quotes are doubled so the text stays inside the SQL literal, e.g. O'Neil becomes
		// 'O''Neil'.
		nPocet = (int)SelectPocet(G_FORMAT[0], "r_z2=" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " and r_z='" + Core.AllTrim((string)oDCR_Z.Value).Replace("'", "''") + "' and r_z1='" + Core.AllTrim((string)oDCR_Z1.Value).Replace("'", "''") + "'");
		if (nPocet > 0)
		{
			ctmst = (string)SelectValueString(G_FORMAT[0], "tmst", "r_z2=" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " and r_z='" + Core.AllTrim((string)oDCR_Z.Value).Replace("'", "''") + "' and r_z1='" + Core.AllTrim((string)oDCR_Z1.Value).Replace("'", "''") + "'");
			// A matching row is only a duplicate when its tmst differs from the edited record's
			// tmst, so saving a record under its own key still passes.
			if (__Usual.__InexactNotEquals(ctmst, RT.IVarGet((object)RT.IVarGet(oAktBrowser, "server"), "tmst")))
			{
				RT.Send(oHodinyOkno, "hide");
				OZT("Upozornenie", "Číslo " + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " pre " + Core.AllTrim((string)oDCR_Z.Value) + " a rok " + Core.AllTrim((string)oDCR_Z1.Value) + " už existuje");
				return __Usual._NIL;
			}
		}

		__Usual cRok = oDCR_Z1.Value;
		// Accepts the listed strings 2011 through 2025, or any trimmed value that parses to a
		// whole number above 2025. For example "2030" passes, while "2010" and "abc" are rejected.
		if (!__Usual.__InexactEquals(cRok, "2012") && !__Usual.__InexactEquals(cRok, "2011") && !__Usual.__InexactEquals(cRok, "2013") && !__Usual.__InexactEquals(cRok, "2014") && !__Usual.__InexactEquals(cRok, "2015") && !__Usual.__InexactEquals(cRok, "2016") && !__Usual.__InexactEquals(cRok, "2017") && !__Usual.__InexactEquals(cRok, "2018") && !__Usual.__InexactEquals(cRok, "2019") && !__Usual.__InexactEquals(cRok, "2020") && !__Usual.__InexactEquals(cRok, "2021") && !__Usual.__InexactEquals(cRok, "2022") && !__Usual.__InexactEquals(cRok, "2023") && !__Usual.__InexactEquals(cRok, "2024") && !__Usual.__InexactEquals(cRok, "2025") && !(int.TryParse(Core.AllTrim((string)cRok), out int nRokCislo) && nRokCislo > 2025))
		{
			RT.Send(oHodinyOkno, "hide");
			OZT("Rozhodnutie:" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + "/" + Core.AllTrim((string)oDCR_Z.Value) + "/" + Core.AllTrim((string)oDCR_Z1.Value), "Nesprávny rok");
			return __Usual._NIL;
		}

		// An empty date is allowed, but a filled one before 01.01.1900 is refused. Each check
		// hides oHodinyOkno before showing its message.
		if (__Usual.__InexactNotEquals(oDCDATUMOD.Value, RT.CToD("")) && (__Date)oDCDATUMOD.Value < RT.CToD("01.01.1900"))
		{
			RT.Send(oHodinyOkno, "hide");
			OZT(RT.DToC((__Date)oDCDATUMOD.Value), "Nesprávny dátum");
			return __Usual._NIL;
		}
		if (__Usual.__InexactNotEquals(oDCDATUMDO.Value, RT.CToD("")) && (__Date)oDCDATUMDO.Value < RT.CToD("01.01.1900"))
		{
			RT.Send(oHodinyOkno, "hide");
			OZT(RT.DToC((__Date)oDCDATUMDO.Value), "Nesprávny dátum");
			return __Usual._NIL;
		}
		if (__Usual.__InexactNotEquals(oDCDAT_ROZ.Value, RT.CToD("")) && (__Date)oDCDAT_ROZ.Value < RT.CToD("01.01.1900"))
		{
			RT.Send(oHodinyOkno, "hide");
			OZT(RT.DToC((__Date)oDCDAT_ROZ.Value), "Nesprávny dátum");
			return __Usual._NIL;
		}

		// Saving happens only after every check has passed. BolaZmena is then cleared, undoing the
		// flag that PreValidate sets.
		this.UpdVerej1();
		RT.Send(oHodinyOkno, "hide");
		BolaZmena = false;
		this.EndWindow();
		SP4_ReOpenPoplatokOkno(nRecno, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));

		return __Usual._NIL;
	}

	public override __Usual PostInit(params __Usual[] x)
	{
		// The fourth argument carries the browser. When it is missing, or the array is shorter,
		// the window opens in plain mode.
		__Usual uExtra = (x != null && x.Length >= 4) ? x[3] : __Usual._NIL;

		if (G_IbaCitanie)
		{
			oCCbtnVytvorSplatkuVerej1.Hide();
		}

		if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
		{
			RT.Send(Browser, "SetStandardStyle", 0);
			this.Menu = new Z_UPDATEMENU();
		}
		else
		{
			// The caption set below is the marker that PreValidate tests before it recalculates.
			this.Background = new Brush(new Color(190, 190, 190));
			oAktBrowser = (object)uExtra;
			this.ViewAs(ControlSymbols._formview);
			this.Menu = new UHRMENU();
			this.Caption = "[Verej1-oprava]";
			// Fills the choices for oDCumiestnenie from the server's vyuzitie before NaplnVerej1
			// loads the field values.
			NaplnFillUsing_A(__Usual._NIL, G_INDKS[0], RT.IVarGet((object)RT.IVarGet(oAktBrowser, "server"), "vyuzitie"));
			oDCumiestnenie.FillUsing(A_FillUsing);
			this.NaplnVerej1();

			// Keeps the key values as they were when the record was loaded.
			P_R_Z = Core.AllTrim((string)oDCR_Z.Value);
			P_R_Z2 = (int)oDCR_Z2.Value;
		}

		return __Usual._NIL;
	}

	public virtual __Usual PrepocetDane(params __Usual[] x)
	{
		string cSQL = "";
		SQLSelect oSel;
		__Array ii;
		bool lNasiel = false;

		// The lookup runs only when the focused table name is pokuty and a value has been entered.
		if (Core.Lower(pFokusMenoDBFPrem) == "pokuty" && !RT.Empty(this.oDCPokuty.Value))
		{
			cSQL = "select priezvisko,nazov,ulica,psc from evidpopl where prav='.T.' and rtrim(ltrim(rc))='" + Core.AllTrim((string)this.oDCPokuty.Value).Replace("'", "''") + "'";
			oSel = new SQLSelect(cSQL, oSpojenie1);
			oSel.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSel))
			{
				return this.TaxAmountEdit.Value;
			}

			// EoF and BoF both true means no row was found, so the lookup tries the address book,
			// with druh='P' and a matching ico_org.
			if ((bool)oSel.EoF && (bool)oSel.BoF)
			{
				oSel.Close();
				cSQL = "select nazfir1,mesto,ulica_bc,cislo_or,psc from " + SQL_UCTZDROJ + ".dbo.adresar where druh='P' and rtrim(ltrim(ico_org))='" + Core.AllTrim((string)this.oDCPokuty.Value).Replace("'", "''") + "'";
				oSel = new SQLSelect(cSQL, oSpojenie1);
				oSel.Execute();
				if (!(bool)ShowSelError_xide(false, false, oSel))
				{
					return this.TaxAmountEdit.Value;
				}

				if (!((bool)oSel.EoF && (bool)oSel.BoF))
				{
					lNasiel = true;
					this.oDCdodavatel.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols.Nazfir1));
					this.oDCulica_dod.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols._ulica_bc));
					this.oDCcis_ul_dod.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols._cislo_or));
					this.oDCmesto_dod.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols._mesto));
					// Spaces are removed from the postal code, e.g. "811 01" becomes "81101".
					this.oDCpsc_dod.Value = RT.StrTran(Core.AllTrim((string)oSel.FIELDGET(ControlSymbols.Psc)), " ", "");
				}
				oSel.Close();
			}
			else
			{
				lNasiel = true;
				this.oDCdodavatel.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols._priezvisko));
				// Element 0 of the RozdelUlicu result is used as the street and element 1 as the
				// house number.
				ii = (__Array)RozdelUlicu(Core.AllTrim((string)oSel.FIELDGET(ControlSymbols._ulica)));
				this.oDCulica_dod.Value = Core.AllTrim((string)ii[0]);
				this.oDCcis_ul_dod.Value = Core.AllTrim((string)ii[1]);
				this.oDCmesto_dod.Value = Core.AllTrim((string)oSel.FIELDGET(ControlSymbols.Nazov));
				this.oDCpsc_dod.Value = Core.AllTrim(RT.Str(oSel.FIELDGET(ControlSymbols.Psc)));
			}
			oSel.Close();

			if (!lNasiel)
			{
				OZT((__Usual)"IČO:" + this.oDCPokuty.Value, "IČO sa nenašlo");
			}
		}

		// Both dates empty gives 0 days. Otherwise the count includes both ends, e.g. 1.3 to 10.3
		// gives 10.
		if (__Usual.__InexactEquals(this.oDCDATUMDO.Value, default(__Date)) && __Usual.__InexactEquals(this.oDCDATUMOD.Value, default(__Date)))
		{
			this.oDCDNI.Value = 0;
		}
		else
		{
			this.oDCDNI.Value = this.oDCDATUMDO.Value - this.oDCDATUMOD.Value + 1;
		}
		// Area is computed only when width and length are both positive, so a zero keeps the
		// earlier area.
		if (this.oDCsirka.Value > 0 && this.oDCdlzka.Value > 0)
		{
			this.oDCVYMERA.Value = this.oDCsirka.Value * this.oDCdlzka.Value;
		}

		// The tax amount is returned on every path, including the early returns after an SQL
		// error.
		return this.TaxAmountEdit.Value;
	}

	public virtual __Usual Opustiť(params __Usual[] x)
	{
		__Usual nRecno = RT.IVarGet((object)RT.IVarGet(oAktBrowser, "server"), "RECNO");
		TextBox oTextBox;

		// With unsaved changes, Yes rolls back through the owner and No keeps the window open.
		if (BolaZmena)
		{
			oTextBox = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			oTextBox.Type = MB_ICONQUESTION + MB_YESNO;
			if (oTextBox.Show() == IDYES)
			{
				RT.Send(this.Owner, "Rollback");
			}
			else
			{
				return __Usual._NIL;
			}
		}
		this.EndWindow(true);
		SP4_ReOpenPoplatokOkno(nRecno, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));

		return __Usual._NIL;
	}

	public override __Usual PreValidate(params __Usual[] x)
	{
		// Hands the UPVS controls to the shell window's ShowUpvs before the base validation runs.
		RT.Send(oShellOkno, "ShowUpvs", oDCpopis_ws, oDCtyp_ws, oDCtxttyp_ws, oDCid_upvs, oDCtxtid_upvs,
			oDCDatumPodania, oDCtxtDatumPodania, oDCCasPodania, oDCtxtCasPodania,
			oDCFormaVystupu, oDCtxtFormaVystupu,
			oDCGroupUpvs,
			oDCDatumPrevzatia, oDCtxtDatumPrevzatia, oDCDatumNotifikacie, oDCtxtDatumNotifikacie,
			oDCPocetPriloh, oDCtxtPocetPriloh, oCCbtnZobrazPrilohy, oDCRODCIS, oDCSC_KS);
		base.PreValidate();
		// Only in correction mode does each prevalidation recalculate the fields and mark the
		// record as changed.
		if (__Usual.__InexactEquals(this.Caption, "[Verej1-oprava]"))
		{
			this.PrepocetDane();
			BolaZmena = true;
		}

		return __Usual._NIL;
	}
}
