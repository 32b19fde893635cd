/*
 * Builds a text report of building changes: it reads the rows flagged 'Z' from the CS table,
 * ordered by clv and cpa, and looks up each clv/cpa pair in the CSOLD table to label the rows not
 * found there. Each row becomes one fixed-width line in a one-column report table. The report
 * title, column header and total go into globals, and the shell window is then asked to show the
 * report file. Progress appears in an info window. A query error hides that window and returns
 * false.
 */
using System.Windows.Forms;
using XSharp;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using System.Runtime.CompilerServices;


public partial class DlgZmeny : VO.DialogWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual btnTalmelorZmienCS([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
	{
		string vZdroj;
		string cCisStav;
		SQLSelect oDB_IKN, oDBsetR;
		int nZaznamov, nPoc;
		DbServer oTableR;
		// Describes the report table as a single character column "aaa", 200 wide with 0 decimals;
		// every report line is stored in this one field.
		XSharp.__Usual aSirAlias = new XSharp.__Array(new XSharp.__Usual[] { });
		string sCislo;
		string sPar;
		string sUlozSubor;

		G_TALMELOR_RP2NADPIS = "Zmeny v novej databáze stavieb (CS)";
		sUlozSubor = G_TalmelorVzor + "\\kataster\\ZmenyCS.rpt";

		AAdd((XSharp.__Array)aSirAlias, new XSharp.__Array(new XSharp.__Usual[] { "aaa", "C", 200, 0 }));

		oTableR = (DbServer)XSharp.__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(aSirAlias));
		// Failure here returns false before any query runs or the info window is shown.
		if (oTableR == null)
		{
			return (XSharp.__Usual)(false);
		}

		oInfoOkno.info("Zmeny v katastri - príprava tlače");
		vZdroj = "select * from  " + G_IKNtext + "CS where zmena='Z' order by clv,cpa";
		oDB_IKN = new SQLSelect(vZdroj, oSpojenie1);
		oDB_IKN.Execute();
		if (ShowSelError_xide(false, false, oDB_IKN) == false)
		{
			oInfoOkno.Hide();
			return (XSharp.__Usual)(false);
		}
		else
		{
			// The same count drives the progress text, e.g. "    3/   12", and the final total
			// line.
			nZaznamov = (int)oDB_IKN.RecCount;
			nPoc = 0;

			G_TALMELOR_RP2HLAV = "              CLV   Parcela   Výmera   DRS PEC    CEL   PVZ    KATASTER POPIS";

			while (!(oDB_IKN.EoF))
			{
				nPoc += 1;
				oInfoOkno.info("Zmeny v katastri - príprava tlače", Str(nPoc, 5) + "/" + Str(nZaznamov, 5));
				sCislo = XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.ClvCode)));
				sPar = XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.CpaCode)));

				// Overit stav v databaze pred zmenou

				vZdroj = "select clv,cpa from  " + G_IKNtext + "CSOLD where clv=" + sCislo + " and cpa=" + sPar;
				// A fresh query runs for every changed row, and it is closed again before the loop
				// moves on.
				oDBsetR = new SQLSelect(vZdroj, oSpojenie1);
				oDBsetR.Execute();
				if (ShowSelError_xide(false, false, oDBsetR) == false)
				{
					oInfoOkno.Hide();
					return (XSharp.__Usual)(false);
				}

				// BoF and EoF both true means the result is empty, so the pair did not exist in
				// CSOLD.
				if ((bool)(oDBsetR.BoF) && (bool)(oDBsetR.EoF))
				{
					cCisStav = "nová stavba ";
				}
				else
				{
					// Twelve spaces, the same width as the label, keep the following columns
					// aligned for existing rows.
					cCisStav = "            ";
				}
				oDBsetR.Close();

				// Each field is trimmed and passed to leftJustify with widths 5, 9, 8, 3, 6, 5, 6,
				// 6 and 20, in the same order as the header columns, joined by single spaces.
				sCislo = (string)(cCisStav + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.ClvCode))),5 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.CpaCode))),9 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.VymCode))),8 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.DrsCode))),3 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.PecCode))),6 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.CelCode))),5 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns.PvzCode))),6 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim(Str(oDB_IKN.FIELDGET(DatabaseColumns._kataster))),6 })));
				sCislo = (string)((XSharp.__Usual)sCislo + (" " + UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { (XSharp.__Usual)XSharp.Core.Functions.AllTrim((string)(oDB_IKN.FIELDGET(DatabaseColumns.PkkCode))),20 })));
				oTableR.Append();
				oTableR.FIELDPUT(DatabaseColumns.AaaCode, (XSharp.__Usual)sCislo);

				// Without Skip the EoF test never becomes true and the loop does not end.
				oDB_IKN.Skip();
			}

			oDB_IKN.Close();
			sCislo = " ";
			// Two rows holding a single space are added after the data, and the count goes to the
			// total global rather than into the table.
			oTableR.Append();
			oTableR.FIELDPUT(DatabaseColumns.AaaCode, (XSharp.__Usual)sCislo);
			G_TALMELOR_RP2SUCET = "Počet zmien:" + Str(nZaznamov, 5);
			oTableR.Append();
			oTableR.FIELDPUT(DatabaseColumns.AaaCode, (XSharp.__Usual)sCislo);
			// The table is closed and the info window hidden before the viewer is asked to open
			// the report file.
			oTableR.Close();
			oInfoOkno.Hide();
			XSharp.RT.Functions.__InternalSend(oShellOkno, "PrezeranieZostavy", new XSharp.__Usual[] { (XSharp.__Usual)sUlozSubor });

			// Success returns NIL, while every failure path returns false.
			return XSharp.__Usual._NIL;
		}
	}
}
