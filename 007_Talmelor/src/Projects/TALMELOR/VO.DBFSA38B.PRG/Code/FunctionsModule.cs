/*
 * Builds the installment section of a status report from the splatky table and formats a suffix
 * from the same global selector. The report method reads the installment rows once into six
 * parallel arrays, closes the query, and only then walks the arrays. For each row it gathers
 * payments, any overpayment and a matching document from doklady, splits the amount by comparing
 * dates with the cutoff date in the first argument, and passes the figures to
 * StavovaZostavaNaplnZostatky. G_ROZDEL chooses both the SQL filter and the suffix, and a progress
 * window stays open until every exit path closes it.
 */
global using System;
global using System.Collections;
global using System.Collections.Generic;
global using System.Diagnostics;
global using System.Linq;
global using System.Runtime.CompilerServices;
global using XSharp;
global using XSharp.Internal;
global using VO;
using static Global.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Returns NIL when the cutoff date is earlier than 1 January of ReportYear, false when the
		/// query reports an error, and true when no rows match or all rows are processed.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pDruh", "pIbaNenulove", "ppredmet" })]
		public static __Usual StavovaZostavaSplatkyDzn2013CelkovyVymerPes(params __Usual[] x)
		{
			int ks = default;
			var y = x != null ? x.Length : 0;
			var @as = (y >= 1 ? x[0] : __Usual._NIL);
			var by = (y >= 2 ? x[1] : __Usual._NIL);
			var @do = (y >= 3 ? x[2] : __Usual._NIL);
			var @if = (y >= 4 ? x[3] : __Usual._NIL);
			var @in = (y >= 5 ? x[4] : __Usual._NIL);
			var @is = (y >= 6 ? x[5] : __Usual._NIL);
			// Holds the current row's key text, rodcis and pov_rodcis; the overpayment scan's
			// callback is a method of this same instance, so these fields are set before that
			// scan.
			var memVar = new InstallmentRow();
			SQLSelect sqlSelect;
			uint ui; uint ui2;
			int numsplatok;
			uint ui3;
			string cStmt = "";
			string cWhere = "";
			string cPlatnost = "";
			string cDatspl = "";
			string cStavek = "";
			__Float nSuma;
			memVar.KeyText = "";
			string cVsSpojkaPlatnost = "";
			UtilityFunctions.Functions.MONITOR(new __Usual[] { "**************StavovaZostavaSplatkyDzn2013CelkovyVymer", @as });
			// Each return below first calls EndWindow on this window, so the window never stays
			// open after the method exits.
			var oInfo = new TestOznam(new __Usual[] { oShellOkno });
			oInfo.Show();
			if (@as != (__Usual)__Date.NullDate() && (__Date)@as < XSharp.RT.Functions.CToD("01.01." + ReportYear))
			{
				oInfo.EndWindow(true);
				return __Usual._NIL;
			}
			var aSplatkyHodnoty = new __Array(new __Usual[] { });
			var aSplatkyHodnotyPoverRodcis = new __Array(new __Usual[] { });
			var aSplatkyHodnotyKS = new __Array(new __Usual[] { });
			var aSplatkyHodnotyDatum = new __Array(new __Usual[] { });
			var aSplatkyHodnotyCiastka = new __Array(new __Usual[] { });
			var aSplatkyHodnotyPocet = new __Array(new __Usual[] { });
			// Only the first entry of G_INDKS is used as the ks filter.
			cStmt = (string)("select * from splatky where " + G_RokPodmienka + " and ks='" + G_INDKS[0] + "' and rodcis in (" + EvidStmt + ")");
			// Each G_ROZDEL code keeps one pov_rodcis value from 1 to 4, plus rows with pov_rodcis
			// 5 or more whose matching sum column is nonzero; any other code adds no pov_rodcis
			// filter.
			if (G_ROZDEL == 2)
			{
				cStmt += " and (pov_rodcis=1 or (pov_rodcis>=5 and (sumabyty+sumastavby+sumapozemky)<>0))";
			}
			else if (G_ROZDEL == 31)
			{
				cStmt += " and (pov_rodcis=2 or (pov_rodcis>=5 and suma_pes<>0))";
			}
			else if (G_ROZDEL == 23)
			{
				cStmt += " and (pov_rodcis=3 or (pov_rodcis>=5 and suma_aup<>0))";
			}
			else if (G_ROZDEL == 24)
			{
				cStmt += " and (pov_rodcis=4 or (pov_rodcis>=5 and suma_auz<>0))";
			}
			sqlSelect = new SQLSelect(new __Usual[] { cStmt, oSpojenie1 });
			sqlSelect.Execute();
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, sqlSelect))
			{
				oInfo.EndWindow(true);
				return false;
			}
			// EoF and BoF both true means the query returned no rows, which counts as success.
			if ((bool)sqlSelect.EoF && (bool)sqlSelect.BoF)
			{
				sqlSelect.Close();
				oInfo.EndWindow(true);
				UtilityFunctions.Functions.debugwrite(new __Usual[] { __Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymerPes", "select * from splatky where ...žiadne splátky", "pDruh=" + @if + " predmet=" + XSharp.RT.Functions.StrTran(@is, "'", "") });
				return true;
			}
			__Float nLDOPL_FINAL = 0;
			ui = 0;
			// RecCount serves only as the denominator of the progress text.
			ui2 = (uint)sqlSelect.RecCount;
			while (!sqlSelect.EoF)
			{
				ui += 1;
				// Progress is updated every 100 rows, e.g. with 350 rows the text reads 100/350,
				// 200/350, 300/350.
				if (ui % 100 == 0)
				{
					oInfo.info(new __Usual[] { ui.ToString().Trim() + "/" + ui2.ToString().Trim(), "Príprava splátok" });
				}
				// The six arrays stay in lockstep: index i in each describes the same row, so any
				// new append must add to all six.
				XSharp.RT.Functions.AAdd(aSplatkyHodnoty, sqlSelect.FIELDGET(FieldNames._rodcis));
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPoverRodcis, sqlSelect.FIELDGET(FieldNames._pov_rodcis));
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyKS, sqlSelect.FIELDGET(FieldNames._ks));
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyDatum, sqlSelect.FIELDGET(FieldNames._datspl1));
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyCiastka, sqlSelect.FIELDGET(FieldNames._spl1));
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPocet, sqlSelect.FIELDGET(FieldNames._pocet));
				sqlSelect.Skip();
			}
			sqlSelect.Close();
			// For report year 2020 four fixed rows with a zero amount, count "1" and date
			// 31.12.2020 are appended and go through the same loop as the queried rows.
			if (XSharp.RT.Functions.Val(ReportYear) == 2020)
			{
				XSharp.RT.Functions.AAdd(aSplatkyHodnoty, 7801);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPoverRodcis, 2);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyKS, "02");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyDatum, "31.12.2020");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyCiastka, 0);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPocet, "1");
				XSharp.RT.Functions.AAdd(aSplatkyHodnoty, 46051);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPoverRodcis, 2);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyKS, "02");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyDatum, "31.12.2020");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyCiastka, 0);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPocet, "1");
				XSharp.RT.Functions.AAdd(aSplatkyHodnoty, 9001);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPoverRodcis, 2);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyKS, "02");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyDatum, "31.12.2020");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyCiastka, 0);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPocet, "1");
				XSharp.RT.Functions.AAdd(aSplatkyHodnoty, 9001);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPoverRodcis, 5);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyKS, "02");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyDatum, "31.12.2020");
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyCiastka, 0);
				XSharp.RT.Functions.AAdd(aSplatkyHodnotyPocet, "1");
			}
			ui2 = XSharp.RT.Functions.Len(aSplatkyHodnoty);
			// ui counts from 1 and the arrays are read at ui - 1.
			for (ui = 1; ui <= ui2; ui += 1)
			{
				if (ui % 100 == 0)
				{
					oInfo.info(new __Usual[] { ui.ToString().Trim() + "/" + ui2.ToString().Trim(), "Príprava splátok" });
				}
				// All amounts are reset for each row so nothing carries over from the previous
				// row.
				__Float nUCT_CASTKA = 0;
				__Float nDLZKA_CASTKA = 0;
				__Float nPREPLATOK = 0;
				__Float nDLZKA_DNIOVE_URUH = 0;
				__Float nDLZKA_NEDOPL_UHRADY = 0;
				__Float nDLZKA_DODP_UHRADY = 0;
				__Float nDLZKA_UROK = 0;
				__Float nDLZKA_GROSCE = 0;
				__Float nDLZKA_FINAL = 0;
				bool lPreskocKod = false;
				memVar.KeyText = XSharp.Core.Functions.AllTrim((string)aSplatkyHodnotyKS[(int)ui - 1]);
				ui3 = XSharp.RT.Functions.AScan(G_INDKS, memVar.KeyText);
				memVar.lrodcis = (int)aSplatkyHodnoty[(int)ui - 1];
				memVar.lpov_rodcis = (int)aSplatkyHodnotyPoverRodcis[(int)ui - 1];
				ui3 = XSharp.RT.Functions.AScan(aRodcis, memVar.lrodcis);
				// The installment count arrives as text and is converted with Val.
				ks = (int)XSharp.RT.Functions.Val((string)aSplatkyHodnotyPocet[(int)ui - 1]);
				nDLZKA_DODP_UHRADY = (__Float)PripocitajUhradyDo(new __Usual[] { "splatka", memVar.lrodcis, memVar.lpov_rodcis, memVar.KeyText });
				__Float nPREPLATOK_DNIOVE = 0;
				// A matching overpayment entry adds the absolute value of its third element to the
				// payments, e.g. -15 adds 15.
				if (XSharp.RT.Functions.Len(aPreplatokRodcis) != 0)
				{
					ui3 = XSharp.RT.Functions.AScan(aPreplatokRodcis, new CodeBlock(new Callback<__Usual, __Usual>(memVar.MatchPovKeyB), "{|x|x[1]=lrodcis .and. x[2]=lpov_rodcis .and. x[4]=lks }"));
					if (ui3 != 0)
					{
						nPREPLATOK_DNIOVE = (__Float)XSharp.RT.Functions.Abs(aPreplatokRodcis[(int)ui3 - 1][2]);
						nDLZKA_DODP_UHRADY += nPREPLATOK_DNIOVE;
					}
				}
				cWhere = "a_rok='" + ReportYear + "' and druhpredpisu='6' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(memVar.lrodcis));
				// Single quotes in the key text are doubled so the value stays inside its SQL
				// literal.
				cWhere = cWhere + " and ks='" + memVar.KeyText.Replace("'", "''") + "'";
				// With G_DANZNEHN set, a year after 2013 and pov_rodcis below 5, documents with
				// rodcis2=0 are matched; otherwise rodcis2 must equal pov_rodcis.
				if (G_DANZNEHN && XSharp.RT.Functions.Val(ReportYear) > 2013 && memVar.lpov_rodcis < 5)
				{
					cWhere = cWhere + " and rodcis2=0";
				}
				else
				{
					cWhere = cWhere + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(memVar.lpov_rodcis));
				}
				numsplatok = (int)UtilityFunctions.Functions.SelectPocet(new __Usual[] { "doklady", cWhere });
				// A document is valid at the cutoff when dated on or before it and either not
				// cancelled or cancelled after it with a positive sum; both sides are converted
				// with SQL Server style 103, day/month/year.
				cPlatnost = " and convert(datetime,datum,103)<=convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)@as) + "',103)";
				cPlatnost += " and (len(datstorno)=0 or (len(datstorno)>0 and sumadokl>0 and convert(datetime,datstorno,103)>convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)@as) + "',103)))";
				// The validity filter applies only when more than one document matches; a single
				// document is read without it.
				if (numsplatok > 1)
				{
					cDatspl = (string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { "doklady", "datum", cWhere + cPlatnost });
					nSuma = (__Float)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] { "doklady", "sumadokl", cWhere + cPlatnost });
				}
				else
				{
					cDatspl = (string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { "doklady", "datum", cWhere });
					nSuma = (__Float)UtilityFunctions.Functions.SelectValueNumeric(new __Usual[] { "doklady", "sumadokl", cWhere });
				}
				// The row is skipped when no document date exists or the document date is later
				// than the cutoff, and cStavek records which reason applied.
				if (@as != (__Usual)__Date.NullDate() && XSharp.RT.Functions.Empty(cDatspl))
				{
					lPreskocKod = true;
					cStavek = "neex.dokl.";
				}
				if (@as != (__Usual)__Date.NullDate() && XSharp.RT.Functions.CToD(cDatspl) > (__Date)@as)
				{
					cStavek = "dat.od.>";
					lPreskocKod = true;
				}
				// A skipped row keeps a zero amount, so its final value is minus the payments,
				// e.g. payments of 40 give a final of -40 and urok of 40.
				if (lPreskocKod)
				{
					nUCT_CASTKA = 0;
					nDLZKA_CASTKA = 0;
					nDLZKA_DNIOVE_URUH = 0;
					nDLZKA_FINAL = nUCT_CASTKA - nDLZKA_DODP_UHRADY;
					nDLZKA_GROSCE = nDLZKA_FINAL;
					nDLZKA_NEDOPL_UHRADY = 0;
					nDLZKA_UROK = nDLZKA_DODP_UHRADY;
					nPREPLATOK = 0;
					// The running total grows only when StavovaZostavaNaplnZostatky reports
					// success.
					if (!StavovaZostavaNaplnZostatky(new __Usual[] { @in, @do, 5, "" + cVsSpojkaPlatnost + ".splátka", cStavek, "6", memVar.lrodcis, memVar.lpov_rodcis, nDLZKA_FINAL, nDLZKA_GROSCE, nDLZKA_NEDOPL_UHRADY, nUCT_CASTKA, nDLZKA_CASTKA, nDLZKA_DNIOVE_URUH, nDLZKA_DODP_UHRADY, nDLZKA_UROK, nPREPLATOK }))
					{
						continue;
					}
					nLDOPL_FINAL += nDLZKA_FINAL;
				}
				else
				{
					// The last argument is passed by reference, so Priprav_aUhrady_Pes can update
					// the payments read back on the next line; the first element of its returned
					// array later replaces that value before use.
					var aUhradyArgs = new __Usual[] { aSplatkyHodnotyDatum[(int)ui - 1], aSplatkyHodnotyCiastka[(int)ui - 1], ks, 0, __Usual._NIL, new __Usual(nDLZKA_DODP_UHRADY, true) };
					var aRetArray = (__Array)Priprav_aUhrady_Pes(aUhradyArgs);
					nDLZKA_DODP_UHRADY = (__Float)aUhradyArgs[5];
					// cStavek now carries the installment's due date text.
					cStavek = (string)aSplatkyHodnotyDatum[(int)ui - 1];
					nUCT_CASTKA = (__Float)aSplatkyHodnotyCiastka[(int)ui - 1];
					// The document sum replaces a differing installment amount only for G_ROZDEL
					// 23 or 24, or for G_ROZDEL 31 with one of the three listed rodcis values.
					if (nUCT_CASTKA != nSuma)
					{
						if (G_ROZDEL == 23 || G_ROZDEL == 24)
						{
							nUCT_CASTKA = nSuma;
						}
						else if (G_ROZDEL == 31 && (memVar.lrodcis == 93984 || memVar.lrodcis == 88819 || memVar.lrodcis == 85978))
						{
							nUCT_CASTKA = nSuma;
						}
					}
					// A due date that is empty or on or after the cutoff puts the amount in
					// nDLZKA_CASTKA; an earlier date puts it in nDLZKA_DNIOVE_URUH.
					if (XSharp.RT.Functions.Empty(cStavek) || XSharp.RT.Functions.CToD(cStavek) >= (__Date)@as)
					{
						nDLZKA_CASTKA = nUCT_CASTKA;
						nDLZKA_DNIOVE_URUH = 0;
					}
					else
					{
						nDLZKA_DNIOVE_URUH = nUCT_CASTKA;
						nDLZKA_CASTKA = 0;
					}
					nDLZKA_DODP_UHRADY = (__Float)aRetArray[0];
					// A zero amount, also caught when Str prints it as 0,00, is handled here
					// unless G_DANZNEHN is set and amount minus payments is nonzero; such a row
					// with no due date is dropped, otherwise it takes the document sum.
					if ((nUCT_CASTKA == 0 || XSharp.RT.Functions.Str(nUCT_CASTKA).Trim() == "0,00") && !(G_DANZNEHN && nUCT_CASTKA - nDLZKA_DODP_UHRADY != 0))
					{
						if (XSharp.RT.Functions.Empty(cStavek))
						{
							continue;
						}
						nUCT_CASTKA = nSuma;
					}
					// For example an amount of 120 with payments of 50 gives a final value of 70.
					nDLZKA_FINAL = nUCT_CASTKA - nDLZKA_DODP_UHRADY;
					// The same date split decides the rest: on or after the cutoff the final goes
					// to grosce and payments to urok, earlier it goes to unpaid with payments as
					// overpayment.
					if (XSharp.RT.Functions.Empty(cStavek) || XSharp.RT.Functions.CToD(cStavek) >= (__Date)@as)
					{
						nDLZKA_GROSCE = nDLZKA_FINAL;
						nDLZKA_NEDOPL_UHRADY = 0;
						nDLZKA_UROK = nDLZKA_DODP_UHRADY;
						nPREPLATOK = 0;
					}
					else
					{
						nDLZKA_NEDOPL_UHRADY = nDLZKA_FINAL;
						nDLZKA_GROSCE = 0;
						nPREPLATOK = nDLZKA_DODP_UHRADY;
						nDLZKA_UROK = 0;
					}
					StavovaZostavaNaplnZostatky(new __Usual[] { @in, @do, 5, "" + cVsSpojkaPlatnost + ".splátka", cStavek, "6", memVar.lrodcis, memVar.lpov_rodcis, nDLZKA_FINAL, nDLZKA_GROSCE, nDLZKA_NEDOPL_UHRADY, nUCT_CASTKA, nDLZKA_CASTKA, nDLZKA_DNIOVE_URUH, nDLZKA_DODP_UHRADY, nDLZKA_UROK, nPREPLATOK });
				}
			}
			// ks in this log line is the count of the last processed row, not a total.
			UtilityFunctions.Functions.debugwrite(new __Usual[] { __Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer", "za SPLATKY", "počet splátok=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ks)) + " pDruh=" + @if + " predmet=" + XSharp.RT.Functions.StrTran(@is, "'", "") });
			oInfo.EndWindow(true);
			return true;
		}

		/// <summary>
		/// Maps the same four G_ROZDEL codes used by the installment filter to a text suffix; zero
		/// or any other code gives an empty string.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual FormatCezRozdel(params __Usual[] x)
		{
			var cRet = "";
			if (G_ROZDEL == 0)
			{
				cRet = "";
				return cRet;
			}
			if (G_ROZDEL == 2)
			{
				cRet = "Dzn";
			}
			else if (G_ROZDEL == 31)
			{
				cRet = "Pes";
			}
			else if (G_ROZDEL == 23)
			{
				cRet = "Autpred";
			}
			else if (G_ROZDEL == 24)
			{
				cRet = "Autnevyh";
			}
			return cRet;

		}

	}
}
