/*
 * Builds and runs SQL for the entry table named by G_FORMAT[0], using values from this window's
 * controls and from globals, through the shell window's StmtExec. InsVjazdKopia inserts a full row
 * keyed by a fresh timestamp, records it with P_Zurnal and returns that timestamp. NaplnCiskon
 * then writes the record number into the row matching the server's current tmst, and commits or
 * rolls back. ListBoxSelect copies the combo's value into RateEdit and recalculates. Three private
 * helpers turn values into SQL literals.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;

using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class EntryWindow : DataWindow
{
	[ClipperCallingConvention(new string[] { "maxrodcis1" })]
	public virtual __Usual InsVjazdKopia(params __Usual[] x)
	{
		// A missing or NIL argument becomes 0 and is written as the third value.
		__Usual vrod = (x != null && x.Length > 0) ? x[0] : __Usual._NIL;
		string cVetaOstatne;
		__Usual cVstup;
		string ccsql;

		if (vrod.IsNil)
		{
			vrod = 0;
		}
		cVetaOstatne = "";
		cVstup = ZistiTimeStamp();
		ccsql = "";
		// The timestamp is the row's first value and the method's result, so an empty one returns
		// "" before any SQL runs.
		if (Len(cVstup) == 0)
		{
			return "";
		}

		// The values list names no columns, so the order of the appends below must match the
		// table's columns exactly, including the year-gated blocks further down.
		ccsql = "insert into " + (string)G_FORMAT[0] + " values (";

		ccsql += "'" + SqlText(cVstup) + "',";
		ccsql += AllTrim(Str(G_RODCIS, 5)) + ",";
		ccsql += AllTrim(Str(vrod)) + ",'";
		ccsql += SqlText(AllTrim(G_PRIEZV)) + "','" + SqlText(G_KSYMBOL) + "','" + SqlText(G_PRAV) + "'";
		ccsql += ",'" + SqlText(oDCComboPopis.Value) + "'";
		ccsql += ",'" + DToC((__Date)oDCdatum.Value) + "'";

		// The same oDCPoplatok amount fills four of these positions, and literal zeros fill the
		// others.
		ccsql += "," + FormatAmount(oDCPoplatok.Value);
		ccsql += ",0";
		ccsql += ",0";
		ccsql += "," + FormatAmount(oDCPoplatok.Value);
		ccsql += ",0";
		ccsql += "," + FormatAmount(oDCPoplatok.Value);
		ccsql += ",0,0,0";
		ccsql += "," + FormatAmount(oDCPoplatok.Value);
		ccsql += ",'" + SqlText(NoteEdit.Value) + "'";
		ccsql += "," + FormatAmount(RateEdit.Value);
		ccsql += "," + AllTrim(Str(oDCPocet.Value));
		ccsql += ",'" + SqlText(oDCcspisu.Value) + "'";
		ccsql += ",'" + DToC((__Date)oDCdatumOd.Value) + "'";
		ccsql += ",'" + DToC((__Date)oDCdatumDo.Value) + "'";
		// Only when GVjazd5 is set and the combo text matches this entry is 0 written in place of
		// the day count.
		if (GVjazd5 && __Usual.__InexactEquals(oDCComboPopis.Value, "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov"))
		{
			ccsql += ",0";
		}
		else
		{
			ccsql += "," + AllTrim(Str(DayCountEdit.Value));
		}
		ccsql += "," + AllTrim(Str(oDCPocetVozidiel.Value));
		ccsql += ",'" + SqlText(RecordNumberEdit.Value) + "'";
		ccsql += ",'" + SqlText(oDCevidcislo.Value) + "'";
		ccsql += ",'" + SqlText(oDCulica.Value) + "'";

		ccsql += "," + SqlLogic(oDCchkPausal.Value);  // pausal_d
		ccsql += "," + FormatAmount(oDCkarta.Value);

		ccsql += "," + SqlLogic(oDCchkPracDni.Value);
		ccsql += "," + SqlLogic(RecordDaysCheck.Value);

		ccsql += "," + SqlLogic(oDCchkSpis.Value);

		ccsql += "," + SqlLogic(oDCchkPondelok.Value);
		ccsql += "," + SqlLogic(oDCchkUtorok.Value);
		ccsql += "," + SqlLogic(oDCchkStreda.Value);
		ccsql += "," + SqlLogic(oDCchkStvrtok.Value);
		ccsql += "," + SqlLogic(oDCchkPiatok.Value);
		ccsql += "," + SqlLogic(oDCchkSobota.Value);

		// From year 2015, and only with G_OPBK non-empty, eight empty text values are added.
		if (Val(G_ROK) >= 2015 && !Empty(G_OPBK))
		{
			ccsql += ",'','',''";
			ccsql += ",'','',''";
			ccsql += ",'',''";
		}

		if (Val(G_ROK) >= 2016)
		{
			ccsql += ",'" + SqlText(oDCparkovanie.Value) + "'";
		}
		ccsql += ",";
		ccsql += FormatAmount(oDCPoplatokPredZanikom.Value);
		if (Empty(oDCdatumDoPredZanikom.Value))
		{
			ccsql += ",''";
		}
		else
		{
			ccsql += ",'" + DToC((__Date)oDCdatumDoPredZanikom.Value) + "'";
		}

		ccsql += ",'.F.'";

		if (Empty(oDCdatumOznameniaZaniku.Value))
		{
			ccsql += ",''";
		}
		else
		{
			ccsql += ",'" + DToC((__Date)oDCdatumOznameniaZaniku.Value) + "'";
		}

		if (Empty(oDCdatumOznameniaVzniku.Value))
		{
			ccsql += ",''";
		}
		else
		{
			ccsql += ",'" + DToC((__Date)oDCdatumOznameniaVzniku.Value) + "'";
		}

		ccsql += "," + SqlLogic(oDCchkNedela.Value);

		if (Val(G_ROK) >= 2023)
		{
			ccsql += "," + AllTrim(Str(oDCRokOznamenia.Value));
			ccsql += "," + AllTrim(Str(oDCCisloZaznamuOznamenia.Value));
		}

		ccsql += ")";

		// On failure the method returns "" and skips the journal entry, with no commit or rollback
		// here.
		if (!(bool)Send(oShellOkno, "StmtExec", ccsql))
		{
			return "";
		}
		Send(oShellOkno, "P_Zurnal", cVstup, CCODE, G_RODCIS, "N", "M", G_FORMAT[0], 0);
		return cVstup;
	}

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ListBoxSelect(params __Usual[] x)
	{
		__Usual oControlEvent = (x != null && x.Length > 0) ? x[0] : __Usual._NIL;
		Control oControl = null;
		if (!oControlEvent.IsNil)
		{
			oControl = (Control)__Usual.ToObject(IVarGet(__Usual.ToObject(oControlEvent), "Control"));
		}

		base.ListBoxSelect(oControlEvent);
		// Only the control named COMBOPOPIS, compared case-insensitively, triggers the rate copy.
		if (Upper((string)oControl.Name) == "COMBOPOPIS")
		{
			RateEdit.Value = oControl.Value;
			PrepocetDane();
		}

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "pCiskon" })]
	public virtual __Usual NaplnCiskon(params __Usual[] x)
	{
		string lcquery = "";

		// The edit field is set before the update, so it keeps the new value even if the update
		// fails.
		RecordNumberEdit.Value = AllTrim(Str(GEvcZaznamRok));

		lcquery = "update " + (string)G_FORMAT[0] + " set czaznamu='" + AllTrim(Str(GEvcZaznamRok)) + "'";
		// The row to update is found by the tmst of the server's current record.
		lcquery += " where tmst='" + SqlText(IVarGet(Server, "tmst")) + "'";

		if (!(bool)Send(oShellOkno, "StmtExec", lcquery))
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		else
		{
			Send(oShellOkno, "commit");
			return true;
		}
	}

	private static string FormatAmount(__Usual value)
	{
		// For example, Str(12.5, 13, 2) gives a padded "12.50" that is then trimmed, and any comma
		// becomes a dot as the decimal separator.
		return StrTran(AllTrim(Str(value, 13, 2)), ",", ".");
	}

	private static string SqlLogic(__Usual value)
	{
		// Logical values are stored as the quoted text '.T.' or '.F.'.
		return (bool)value ? "'.T.'" : "'.F.'";
	}

	private static string SqlText(__Usual value)
	{
		// Each single quote is doubled, so O'Neil becomes O''Neil inside the quoted literal.
		return AsString(value).Replace("'", "''");
	}
}
