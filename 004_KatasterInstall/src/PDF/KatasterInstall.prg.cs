/*
 * Builds a printable list of changed building records. Rows of CSOLD flagged zmena='Z' are read in
 * clv, cpa order, and each is looked up by clv and cpa in CS. One fixed-width text line per row
 * goes into a one-column temporary table, which the report ZmenyCS.rpt then shows through the
 * shell window. The report's title, column header and total are passed in global fields set before
 * display. Returns false if the table can't be created or a query fails, otherwise NIL.
 */
using System;
using XSharp;
using VO;

public partial class DlgZmeny : DialogWindow
{
	public virtual __Usual btnTalmelorZmienCSOLD(params __Usual[] ignore)
	{
		SQLSelect oRx, oRx2;
		__Array aDbStru;
		Int32 nRecCnt = 0, nCntRec = 0;
		String cSql = " ";
		String cKonst = " ";
		String cKonstCpa = " ";
		String cTalmelorRepRPT = " ";

		Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v starej databáze stavieb (CSOLD)";

		cTalmelorRepRPT = Global.Functions.G_TalmelorVzor + "\\kataster\\ZmenyCS.rpt";

		aDbStru = new __Array();
		// The output table has a single character column aaa, 200 wide, and each report line is
		// stored whole in it.
		XSharp.RT.Functions.AAdd(aDbStru, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
		DbServer dbrOut = (DbServer)__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(aDbStru));
		if (dbrOut != null)
		{
			Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače");

			cSql = "select * from  " + Global.Functions.G_IKNtext +
				"CSOLD where zmena='Z' order by clv,cpa";
			oRx = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
			oRx.Execute();
			// On a query error the progress window is hidden before returning false, so it doesn't
			// stay on screen.
			if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oRx)))
			{
				Global.Functions.oInfoOkno.Hide();
				return false;
			}
			// The count is read once up front; it drives the progress display and later the
			// printed total.
			nCntRec = (int)oRx.RecCount;
			nRecCnt = 0;
			Global.Functions.G_TALMELOR_RP2HLAV = "              CLV   Parcela   Výmera   DRS PEC    CEL   PVZ    KATASTER POPIS";

			while (!(bool)oRx.EoF)
			{
				nRecCnt = nRecCnt + 1;

				Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače", XSharp.RT.Functions.Str(nRecCnt, 5) + "/" + XSharp.RT.Functions.Str(nCntRec, 5));

				cKonst = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.ClvCode)));
				cKonstCpa = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.CpaCode)));
				// clv and cpa go into the SQL as text built with Str and AllTrim, e.g. clv 12 and
				// cpa 345 give where clv=12 and cpa=345.
				cSql = "select clv,cpa from  " + Global.Functions.G_IKNtext +
					"CS where clv=" + cKonst + " and cpa=" + cKonstCpa;
				oRx2 = new SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
				oRx2.Execute();
				if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual(oRx2)))
				{
					Global.Functions.oInfoOkno.Hide();
					return false;
				}
				// An empty result (BoF and EoF both true) means the building is no longer in CS,
				// so the line is marked vymaz.stavba. Otherwise twelve spaces, the marker's
				// length, keep the columns aligned.
				if ((bool)oRx2.BoF && (bool)oRx2.EoF)
				{
					// zmazal stavbu
					cSql = "vymaz.stavba";
				}
				else
				{
					cSql = "            ";
				}
				oRx2.Close();
				// From here cSql holds the report line, not SQL. Widths 5, 9, 8, 3, 6, 5, 6, 6 and
				// 20 follow the column header set earlier.
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.ClvCode))), 5);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.CpaCode))), 9);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.VymCode))), 8);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.DrsCode))), 3);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.PecCode))), 6);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.CelCode))), 5);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.PvzCode))), 6);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRx.FIELDGET(DatabaseColumns.KatasterCode))), 6);
				cSql = cSql + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)oRx.FIELDGET(DatabaseColumns.PkkCode)), 20);

				dbrOut.Append();
				dbrOut.FIELDPUT(DatabaseColumns.AaaCode, cSql);
				// Skip must stay the last step of the loop; without it EoF is never reached.
				oRx.Skip();
			}
			oRx.Close();
			cSql = " ";

			// Two blank lines are appended after the data rows.
			dbrOut.Append();
			dbrOut.FIELDPUT(DatabaseColumns.AaaCode, cSql);
			// The total uses the up-front record count, not the loop counter.
			Global.Functions.G_TALMELOR_RP2SUCET = "Počet zmien:" + XSharp.RT.Functions.Str(nCntRec, 5);
			dbrOut.Append();
			dbrOut.FIELDPUT(DatabaseColumns.AaaCode, cSql);
			dbrOut.Close();
			Global.Functions.oInfoOkno.Hide();
			// The table is closed before the report is opened on it.
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "PrezeranieZostavy", cTalmelorRepRPT);
		}
		else
		{
			return false;
		}
		return __Usual._NIL;
	}
}
