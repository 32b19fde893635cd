/*
 * Loads one record into an editing data window, checks and saves it, or discards it. PostInit
 * decides the mode: with no uExtra the window keeps browser style, otherwise uExtra becomes
 * oAktBrowser and NaplnVjazd copies that browser's current server record into the form controls.
 * OK checks the dates only when GBolaKopia5 and GVjazd5 are both set, then saves through
 * UpdateEntry, clears the flags, closes and reopens the fee window at the remembered record.
 * Opustiť asks before dropping unsaved changes, and when both copy flags are set it deletes the
 * copied row before closing. BolaZmena, oAktBrowser and the global flags tie the methods together.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using VO;
using XSharp;
using Utilities;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

#pragma warning disable 219

public partial class EntryWindow : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pserver" })]
	public virtual __Usual NaplnVjazd(params __Usual[] x)
	{
		// The optional first argument is a record source; when it is missing or NIL, the server of
		// oAktBrowser is used, so oAktBrowser must be set before a call without arguments.
		__Usual pserver = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
		if (RT.IsNil(pserver))
		{
			pserver = RT.IVarGet(oAktBrowser, "server");
		}

		object record = __Usual.ToObject(pserver);
		// A field counts as checked when its value matches the string ".T." under the runtime's
		// inexact string comparison.
		bool IsSet(string field) => __Usual.__InexactEquals(RT.IVarGet(record, field), ".T.");

		oDCRODCIS.Value = RT.IVarGet(record, "rodcis");
		oDCrodcis1.Value = RT.IVarGet(record, "rodcis1");
		SurnameEdit.Value = RT.IVarGet(record, "priezvisko");
		SymbolEdit.Value = RT.IVarGet(record, "ks");
		oDCprav.Value = IsSet("prav");
		// Text fields go through AllTrim before display, while numeric fields are assigned as
		// read.
		oDCComboPopis.Value = Core.AllTrim((string)RT.IVarGet(record, "combopopis"));
		oDCdatum.Value = Core.AllTrim((string)RT.IVarGet(record, "datum"));
		oDCPoplatok.Value = RT.IVarGet(record, "poplatok");
		oDCPoplatokPredZanikom.Value = RT.IVarGet(record, "poplatokPredZanikom");
		oDCulavaperc.Value = RT.IVarGet(record, "ulavaperc");
		oDCulava.Value = RT.IVarGet(record, "ulava");
		PDanEdit.Value = RT.IVarGet(record, "p_dan");
		PaidTaxEdit.Value = RT.IVarGet(record, "uhrp_dan");
		ExcessTaxEdit.Value = RT.IVarGet(record, "zvysp_dan");
		oDCPokuty.Value = RT.IVarGet(record, "pokuty");
		PaidPenaltiesEdit.Value = RT.IVarGet(record, "uhrpok");
		ExcessPenaltiesEdit.Value = RT.IVarGet(record, "zvyspok");
		oDCspolu.Value = RT.IVarGet(record, "spolu");
		NoteEdit.Value = Core.AllTrim((string)RT.IVarGet(record, "pozn"));
		RateEdit.Value = RT.IVarGet(record, "sadzba");
		oDCPocet.Value = RT.IVarGet(record, "pocet");
		oDCcspisu.Value = Core.AllTrim((string)RT.IVarGet(record, "cspisu"));
		oDCdatumOd.Value = Core.AllTrim((string)RT.IVarGet(record, "DATUMod"));
		oDCdatumDo.Value = Core.AllTrim((string)RT.IVarGet(record, "DATUMDO"));
		oDCdatumDoPredZanikom.Value = Core.AllTrim((string)RT.IVarGet(record, "DATUMDOPredZanikom"));
		oDCdatumOznameniaZaniku.Value = Core.AllTrim((string)RT.IVarGet(record, "DATUMOznameniaZaniku"));
		oDCdatumOznameniaVzniku.Value = Core.AllTrim((string)RT.IVarGet(record, "DatumOznameniaVzniku"));
		DayCountEdit.Value = RT.IVarGet(record, "PocetDni");
		oDCPocetVozidiel.Value = RT.IVarGet(record, "PocetVozidiel");
		RecordNumberEdit.Value = Core.AllTrim((string)RT.IVarGet(record, "czaznamu"));
		oDCevidcislo.Value = Core.AllTrim((string)RT.IVarGet(record, "evidcislo"));
		oDCulica.Value = Core.AllTrim((string)RT.IVarGet(record, "ULICA"));

		// The parkovanie control is filled only when G_ROK is 2016 or later; PostInit hides it for
		// earlier years, so both year checks must stay in step.
		if (RT.Val(Global.Functions.G_ROK) >= 2016)
		{
			oDCparkovanie.Value = Core.AllTrim((string)RT.IVarGet(record, "parkovanie"));
		}

		oDCchkPausal.Value = IsSet("chkPausal");

		oDCchkPracDni.Value = IsSet("chkPracDni");
		RecordDaysCheck.Value = IsSet("chkZapisDni");
		oDCchkSpis.Value = IsSet("chkSpis");
		oDCchkZanik.Value = IsSet("chkZanik");

		oDCkarta.Value = RT.IVarGet(record, "karta");

		oDCchkPondelok.Value = IsSet("chkPondelok");
		oDCchkUtorok.Value = IsSet("chkUtorok");
		oDCchkStreda.Value = IsSet("chkStreda");
		oDCchkStvrtok.Value = IsSet("chkStvrtok");
		oDCchkPiatok.Value = IsSet("chkPiatok");
		oDCchkSobota.Value = IsSet("chkSobota");
		oDCchkNedela.Value = IsSet("chkNedela");

		oDCRokOznamenia.Value = RT.IVarGet(record, "RokOznamenia");
		oDCCisloZaznamuOznamenia.Value = RT.IVarGet(record, "CisloZaznamuOznamenia");

		// The same record and the UPVS-related controls are handed by late-bound Send to NaplnUpvs
		// on oShellOkno.
		RT.Send(Global.Functions.oShellOkno, "NaplnUpvs",
			pserver,
			oDCpopis_ws,
			oDCtyp_ws,
			oDCtxttyp_ws,
			IdUpvsEdit,
			oDCtxtid_upvs,
			oDCDatumPodania,
			oDCtxtDatumPodania,
			oDCCasPodania,
			oDCtxtCasPodania,
			oDCFormaVystupu,
			oDCtxtFormaVystupu,
			oDCGroupUpvs,
			oDCDatumPrevzatia,
			oDCtxtDatumPrevzatia,
			oDCDatumNotifikacie,
			oDCtxtDatumNotifikacie);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual OK(params __Usual[] x)
	{
		// The record number is read before saving, because EndWindow closes the window and the fee
		// window is reopened at this record afterwards.
		__Usual nRecOld = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
		int nOld;
		string cNext = "";
		string cSOJ = "";

		if (Global.Functions.GBolaKopia5 && Global.Functions.GVjazd5)
		{
			// pokial je datum Od a Do, kontrolujeme stavy!
			if (oDCdatumDo.Value < oDCdatumOd.Value)
			{
				UtilityFunctions.Functions.OZT("Upozornenie", "Dátum do " + RT.DToC((__Date)oDCdatumDo.Value) +
					" nemôže byť menší alebo rovný dátumu od " +
					RT.DToC((__Date)oDCdatumOd.Value));
				return __Usual._NIL;
			}

			cSOJ = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";

			// nOld is the highest rodcis1 under the same rodcis other than the current one; for
			// rodcis1 values 1, 2, 3 while editing 3, nOld is 2. cNext is then that record's
			// datumdo, restricted to ComboPopis equal to cSOJ.
			nOld = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "max(rodcis1) as maxrodcis1",
				"rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and rodcis1<>" + Core.AllTrim(RT.Str(oDCrodcis1.Value)));

			cNext = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_FORMAT[0], "datumdo",
				"rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and rodcis1=" + Core.AllTrim(RT.Str(nOld)) + " and   ComboPopis='" + cSOJ + "'");

			// A start date on or before cNext stops the save; with cNext at 15.03 and datumOd at
			// 10.03, the message appears and nothing is written. An empty day count also stops the
			// save here.
			if (RT.Empty(DayCountEdit.Value) || (__Date)oDCdatumOd.Value <= RT.CToD(cNext))
			{
				UtilityFunctions.Functions.OZT("Upozornenie", "Dátum Od " + RT.DToC((__Date)oDCdatumOd.Value) +
					" nemôže byť menší alebo rovný dátumu do posledného záznamu " +
					Core.AllTrim(RT.Str(nOld)) + "/" + cNext);
				return __Usual._NIL;
			}
			else if (RT.Empty(DayCountEdit.Value) || (__Date)oDCdatumDo.Value <= RT.CToD(cNext))
			{
				UtilityFunctions.Functions.OZT("Upozornenie", "Dátum do " + RT.DToC((__Date)oDCdatumDo.Value) +
					" nemôže byť menší alebo rovný dátumu do posledného záznamu " +
					Core.AllTrim(RT.Str(nOld)) + "/" + cNext);
				return __Usual._NIL;
			}
		}

		// The Info window shows the server Name while UpdateEntry runs and is hidden right after.
		RT.Send(Global.Functions.oHodinyOkno, "Info", "OK", RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "Name"));

		UpdateEntry();

		RT.Send(Global.Functions.oHodinyOkno, "hide");

		// The flags are cleared before closing so the next window does not start in copy mode or
		// report unsaved changes.
		BolaZmena = false;
		Global.Functions.GBolaKopia5 = false;
		Global.Functions.GBolaKopia = false;
		EndWindow();
		UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecOld, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual Opustiť(params __Usual[] x)
	{
		const int ButtonYesNoQuestion = 36;
		const int ReplyYes = 6;

		__Usual nRecOld = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
		VO.TextBox oAsk;
		string cTEMPQ0 = "";
		string cBod = "";
		string cSOJ = "";

		// On unsaved changes a yes reply rolls back through Owner and continues; any other reply
		// returns and leaves the window open.
		if (BolaZmena)
		{
			oAsk = new VO.TextBox(Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
			oAsk.Type = ButtonYesNoQuestion;
			if (oAsk.Show() == ReplyYes)
			{
				RT.Send(Owner, "Rollback");
			}
			else
			{
				return __Usual._NIL;
			}
		}

		if (Global.Functions.GBolaKopia5 && Global.Functions.GVjazd5)
		{
			cSOJ = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";

			// The tmst of the current copy is looked up by rodcis, rodcis1 and ComboPopis, then
			// used as the key of the delete.
			cTEMPQ0 = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_FORMAT[0], "tmst",
				"rodcis=" + Core.AllTrim(RT.Str(oDCRODCIS.Value)) + " and rodcis1=" + Core.AllTrim(RT.Str(oDCrodcis1.Value)) + " and   ComboPopis='" + cSOJ + "'");
			// Single quotes in tmst are doubled so the value stays inside the SQL literal; a null
			// result becomes an empty string.
			cBod = "delete from " + (string)Global.Functions.G_FORMAT[0] + " where tmst='" + (cTEMPQ0 ?? "").Replace("'", "''") + "'";

			// If the delete fails, the shell rolls back and false is returned, leaving the window
			// open.
			if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cBod))
			{
				RT.Send(Global.Functions.oShellOkno, "Rollback");
				return false;
			}

			RT.Send(Global.Functions.oShellOkno, "commit");

			Global.Functions.GBolaKopia5 = false;

			EndWindow(true);
			// The fee window reopens one record earlier than nRecOld, because the row at nRecOld
			// has just been deleted; with RECNO 8 it opens at 7.
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecOld - 1, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
			return __Usual._NIL;
		}
		else
		{
			Global.Functions.GBolaKopia = false;

			EndWindow(true);
			UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecOld, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public override __Usual PostInit(params __Usual[] x)
	{
		// uExtra is the fourth argument; when present it carries the browser whose record is being
		// corrected.
		__Usual uExtra = (x != null && x.Length >= 4) ? x[3] : __Usual._NIL;

		if (RT.Val(Global.Functions.G_ROK) < 2016)
		{
			oDCparkovanie.Hide();
		}

		if (RT.IsNil(uExtra))
		{
			// Without uExtra the window stays in browser mode with the standard style and update
			// menu.
			RT.Send(Browser, "SetStandardStyle", 0);
			Menu = new Z_UPDATEMENU();
		}
		else
		{
			Background = new VO.Brush(new VO.Color(190, 190, 190));

			// oAktBrowser must be assigned before NaplnVjazd, which falls back to its server when
			// called without arguments.
			oAktBrowser = __Usual.ToObject(uExtra);

			ViewAs(ControlSymbols._formview);
			Menu = new UHRMENU();
			Caption = "[Vjazd - oprava]";

			NaplnVjazd();
		}

		// ShowHideZanik runs in both modes, and in the form mode only after the fields have been
		// filled.
		ShowHideZanik();

		return __Usual._NIL;
	}
}
