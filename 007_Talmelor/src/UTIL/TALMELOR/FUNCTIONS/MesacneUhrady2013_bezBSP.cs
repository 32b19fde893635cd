/*
 * Sums the amounts in the G_DBUHRADY table for the year G_ROK, restricted by a kspopl filter and
 * G_Okruh, per month and per druh code, and builds an SQL INSERT statement for
 * G_Talmelor_cez_sql_File from those sums. A grouped query fills a 12×6 month-by-kind grid.
 * Separate per-month and whole-year sum queries then cross-check that grid and show OZT warnings
 * on any mismatch. More sum queries split each kind into amounts dated inside the year and amounts
 * with a blank or out-of-year DatPrev. The function returns NIL; its results reach the caller by
 * being copied back into the argument array in the finally block, and aDan gets one appended value
 * per month.
 */
using XSharp;
using XSharp.Internal;
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.IO;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;
using global::System.Runtime.InteropServices;
namespace TALMELOR
{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions
	{
		/// <summary>
		/// Lists the parameter names in positional order; the unpacking below and the results array
		/// in the finally block use the same order, so indices 0 to 13 must stay aligned in all
		/// three places.
		/// </summary>
		[ClipperCallingConvention(new string[] { "stmt", "lDASPR", "lNESPR", "lDOSPR", "lDABDR", "lNEBDR", "lDOBDR", "aDan", "lPESPR", "lURSPR", "lPOSPR", "lPEBDR", "lURBDR", "lPOBDR" })]
		public static __Usual MesacneUhrady2013_bezBSP(params __Usual[] x)
		{
			// A null or short argument array is allowed: missing positions become NIL, and count
			// also limits the write-back, so a caller that passes fewer arguments does not receive
			// the later outputs.
			int count = x == null ? 0 : x.Length;
			__Usual stmt = count >= 1 ? x[0] : __Usual._NIL;
			__Usual lDASPR = count >= 2 ? x[1] : __Usual._NIL;
			__Usual lNESPR = count >= 3 ? x[2] : __Usual._NIL;
			__Usual lDOSPR = count >= 4 ? x[3] : __Usual._NIL;
			__Usual lDABDR = count >= 5 ? x[4] : __Usual._NIL;
			__Usual lNEBDR = count >= 6 ? x[5] : __Usual._NIL;
			__Usual lDOBDR = count >= 7 ? x[6] : __Usual._NIL;
			__Usual aDan = count >= 8 ? x[7] : __Usual._NIL;
			__Usual lPESPR = count >= 9 ? x[8] : __Usual._NIL;
			__Usual lURSPR = count >= 10 ? x[9] : __Usual._NIL;
			__Usual lPOSPR = count >= 11 ? x[10] : __Usual._NIL;
			__Usual lPEBDR = count >= 12 ? x[11] : __Usual._NIL;
			__Usual lURBDR = count >= 13 ? x[12] : __Usual._NIL;
			__Usual lPOBDR = count >= 14 ? x[13] : __Usual._NIL;
			// The try/finally writes stmt and the l* sums back into x on every exit, including the
			// early NIL returns after a failed or empty query; those returns leave the values as
			// they were passed in.
			try
			{
				UtilityFunctions.Functions.MONITOR("**************MesacneUhrady2013_bezBSP()", "");
				// Date and time are read once at the start, so the inserted row carries the moment
				// the run began.
				string datum = XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today());
				string cas = XSharp.Core.Functions.Time();
				string rok = Global.Functions.G_ROK;

				// Style 103 makes SQL Server read DatPrev as day/month/year text; outsideYear
				// matches dates before 1 January or after 31 December of G_ROK, and inYear matches
				// the dates between them.
				string outsideYear = string.Concat(" (convert(Datetime,DatPrev,103)<convert(Datetime,'01.01.", Global.Functions.G_ROK, "',103)");
				outsideYear = string.Concat(outsideYear, " or  convert(Datetime,DatPrev,103) > convert (Datetime,'31.12.", Global.Functions.G_ROK, "',103))");
				string inYear = string.Concat(" (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.01.", Global.Functions.G_ROK, "',103)");
				inYear = string.Concat(inYear, " and  convert(Datetime,DatPrev,103) <= convert (Datetime,'31.12.", Global.Functions.G_ROK, "',103))");

				string filter;
				// The kspopl restriction comes from one of three sources, and every branch ends
				// with " and " followed by G_Okruh, so filter can be placed anywhere inside a
				// where clause.
				if (Global.Functions.G_DANZNEHN)
				{
					// The trimmed G_ROZDEL number is passed through rightJustify with width 2 and
					// fill "0" before it is quoted.
					filter = (string)((__Usual)" kspopl='" + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)), 2, "0") + (__Usual)"' and " + Global.Functions.G_Okruh);
				}
				else if (XSharp.RT.Functions.Len((__Usual)Global.Functions.G_INDKS) > 1u)
				{
					// Builds an IN list such as ('01','02') from every G_INDKS element, trimming
					// each one and doubling single quotes so the SQL literal stays intact.
					string ksList = "('";
					for (int i = 1; i <= (int)XSharp.RT.Functions.Len((__Usual)Global.Functions.G_INDKS); i++)
					{
						if (i > 1)
						{
							ksList = string.Concat(ksList, ",'");
						}
						ksList = string.Concat(ksList, (XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[i - 1]) ?? "").Replace("'", "''"), "'");
					}
					ksList = string.Concat(ksList, ")");
					filter = (string)((__Usual)string.Concat(" kspopl in ", ksList, " and ") + Global.Functions.G_Okruh);
				}
				else
				{
					// With a single G_INDKS element the filter is a plain equality, again with
					// single quotes doubled.
					filter = (string)((__Usual)" kspopl='" + (__Usual)((string)Global.Functions.G_INDKS[0] ?? "").Replace("'", "''") + (__Usual)"' and " + Global.Functions.G_Okruh);
				}

				// substring(datprev,4,2) takes characters 4 and 5 of the dd.mm.yyyy text, which is
				// the month; grouping by it and druh yields one sum per month and kind, ordered by
				// month.
				string query = string.Concat("select substring(datprev,4,2) as mesiac,druh,sum(suma) as suma from ", Global.Functions.G_DBUHRADY, " where ", filter, " and ", inYear);
				query = string.Concat(query, " group by substring(datprev,4,2),druh order by 1");
				VO.SQLSelect selection = new VO.SQLSelect(query, __Usual.op_Implicit((object)Global.Functions.oSpojenie1));
				selection.Execute();
				// A failed select shows the query text and ends the run; an empty result, with BoF
				// and EoF both set, ends it with a notice.
				if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, __Usual.op_Implicit((object)selection)))
				{
					UtilityFunctions.Functions.OZT("Chyba", query);
					return __Usual._NIL;
				}
				if ((bool)selection.BoF && (bool)selection.EoF)
				{
					UtilityFunctions.Functions.OZT("Upozornenie", "Žiadne úhrady");
					return __Usual._NIL;
				}

				// Columns per month: 0 = tax ("6" or empty), 1 = "9", 2 = "8", 3 = "7", 4 = "4", 5 = "3"
				string[] kindCodes = { "6", "9", "8", "7", "4", "3" };
				string[] monthCodes = { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" };
				// One row per month and one column per kindCodes position; column 0 is reset
				// explicitly because it is accumulated with + below.
				__Float[,] monthly = new __Float[12, 6];
				for (int m = 0; m < 12; m++)
				{
					monthly[m, 0] = (__Float)0;
				}

				while (!(bool)selection.EoF)
				{
					__Float amount = (__Float)selection.FIELDGET(FieldNames._suma);
					string kind = XSharp.Core.Functions.AllTrim((string)selection.FIELDGET(FieldNames._druh));
					string month = (string)selection.FIELDGET(FieldNames._mesiac);

					// A month value outside 01..12 is reported through OZT and the row is left out
					// of the grid.
					int monthIndex = -1;
					for (int m = 0; m < 12 && monthIndex < 0; m++)
					{
						if (XSharp.RT.Functions.__StringEquals(month, monthCodes[m]))
						{
							monthIndex = m;
						}
					}

					if (monthIndex < 0)
					{
						UtilityFunctions.Functions.OZT("Neznámy mesiac", string.Concat("Mesiac:", month));
					}
					else
					{
						int kindIndex = -1;
						// Both druh "6" and a blank druh map to column 0, because AllTrim turns "
						// " into an empty string, so two grouped rows can land in the same cell;
						// that is why column 0 adds while the other columns assign. Example: March
						// rows ("6", 100.00) and ("", 20.00) give monthly[2,0] = 120.00.
						if (XSharp.RT.Functions.__StringEquals(kind, kindCodes[0]) || XSharp.RT.Functions.Len((__Usual)kind) == 0u)
						{
							kindIndex = 0;
						}
						for (int k = 1; k < 6 && kindIndex < 0; k++)
						{
							if (XSharp.RT.Functions.__StringEquals(kind, kindCodes[k]))
							{
								kindIndex = k;
							}
						}

						if (kindIndex == 0)
						{
							monthly[monthIndex, 0] = monthly[monthIndex, 0] + amount;
						}
						else if (kindIndex > 0)
						{
							monthly[monthIndex, kindIndex] = amount;
						}
						else
						{
							// A row with any other druh code stays out of the grid, so the month
							// check below differs unless that amount is zero.
							UtilityFunctions.Functions.OZT("Neznámy druh", string.Concat("Mesiac:", month, "  Druh:", kind));
						}
					}
					selection.Skip();
				}
				selection.Close();

				string[] monthNames = { "JAN", "FEB", "MAR", "APR", "MAJ", "JUN", "JUL", "AUG", "SEP", "OKT", "NOV", "DEC" };
				// These are the upper bounds per month; February uses "< 01.03." so that 29
				// February in a leap year is included without a leap-year calculation.
				string[] monthEnds =
				{
					"<= convert (Datetime,'31.01.",
					"< convert (Datetime,'01.03.",
					"<= convert (Datetime,'31.03.",
					"<= convert (Datetime,'30.04.",
					"<= convert (Datetime,'31.05.",
					"<= convert (Datetime,'30.06.",
					"<= convert (Datetime,'31.07.",
					"<= convert (Datetime,'31.08.",
					"<= convert (Datetime,'30.09.",
					"<= convert (Datetime,'31.10.",
					"<= convert (Datetime,'30.11.",
					"<= convert (Datetime,'31.12."
				};
				__Float[] monthTotals = new __Float[12];
				for (int m = 0; m < 12; m++)
				{
					string range = string.Concat(" (convert(Datetime,DatPrev,103)>=convert(Datetime,'01.", monthCodes[m], ".", Global.Functions.G_ROK, "',103)");
					range = string.Concat(range, " and  convert(Datetime,DatPrev,103) ", monthEnds[m], Global.Functions.G_ROK, "',103))");
					// Each month total is queried on its own, over all druh values, to cross-check
					// the grid.
					monthTotals[m] = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat(filter, " and ", range));

					__Float kindSum = monthly[m, 0];
					for (int k = 1; k < 6; k++)
					{
						kindSum = kindSum + monthly[m, k];
					}

					// The sums are compared as Str(...,12,2) text, so they are rounded to two
					// decimals and tiny floating-point differences raise no warning.
					string totalText = XSharp.RT.Functions.Str(monthTotals[m], 12, 2);
					string kindText = XSharp.RT.Functions.Str(kindSum, 12, 2);
					if (totalText != kindText)
					{
						UtilityFunctions.Functions.OZT("Upozornenie", string.Concat("Celkové úhrady za ", monthNames[m], " ", totalText, " sa nerovnajú sume úhrad za daň,nedoplatok,pokuty,úrok,dov.predpis ", kindText));
					}
				}

				__Float monthsTotal = monthTotals[0];
				for (int m = 1; m < 12; m++)
				{
					monthsTotal = monthsTotal + monthTotals[m];
				}
				// Second cross-check: the twelve month totals, added together, are compared at two
				// decimals with a single query over the whole year.
				__Float yearTotal = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat(filter, " and ", inYear));
				if (XSharp.RT.Functions.Str(monthsTotal, 12, 2) != XSharp.RT.Functions.Str(yearTotal, 12, 2))
				{
					UtilityFunctions.Functions.OZT("Nesúhlasí súčet súm za jednl. mesiace s celkovou sumou za rok", string.Concat("Suma za jednl. mesiace = ", XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(monthsTotal, 12, 2)), " / Celková suma za rok = ", XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(yearTotal, 12, 2))));
				}

				// The in-year sum of each kind goes to its output parameter; for kind 6 the
				// condition also accepts a single-space druh, matching the blank handling in the
				// grid.
				lDASPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("(druh='6' or druh=' ') and ", filter, " and ", inYear));
				lNESPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='9' and ", filter, " and ", inYear));
				lPOSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='8' and ", filter, " and ", inYear));
				lPESPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='7' and ", filter, " and ", inYear));
				lURSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='4' and ", filter, " and ", inYear));
				lDOSPR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='3' and ", filter, " and ", inYear));

				// Out-of-year amounts also include rows whose DatPrev is ten spaces, that is rows
				// with no date; these sums go to the l*BDR outputs.
				__Float outsideTotal = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat(filter, " and (DatPrev='          ' or ", outsideYear, ")"));
				lDABDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("(druh='6' or druh=' ') and ", filter, " and (DatPrev='          ' or ", outsideYear, ")"));
				lNEBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='9' and ", filter, " and (DatPrev='          ' or ", outsideYear, ")"));
				lPOBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='8' and ", filter, " and (DatPrev='          ' or ", outsideYear, ")"));
				lPEBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='7' and ", filter, " and (DatPrev='          '  or ", outsideYear, ")"));
				lURBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='4' and ", filter, " and (DatPrev='          ' or ", outsideYear, ")"));
				lDOBDR = UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", string.Concat("druh='3' and ", filter, " and (DatPrev='          ' or ", outsideYear, ")"));

				// Each total combines the in-year and out-of-year part of one kind; for example,
				// lDASPR 500.00 plus lDABDR 30.00 gives totalDA 530.00.
				__Float grandTotal = yearTotal + outsideTotal;
				__Float totalDA = (__Float)(lDASPR + lDABDR);
				__Float totalNE = (__Float)(lNESPR + lNEBDR);
				__Float totalPO = (__Float)(lPOSPR + lPOBDR);
				__Float totalPE = (__Float)(lPESPR + lPEBDR);
				__Float totalUR = (__Float)(lURSPR + lURBDR);
				__Float totalDO = (__Float)(lDOSPR + lDOBDR);

				// The name from ZistiNazovKS has its single quotes doubled because it is embedded
				// as a string literal.
				string ksName = ((string)ZistiNazovKS() ?? "").Replace("'", "''");

				stmt = (__Usual)string.Concat("insert into ", Global.Functions.G_Talmelor_cez_sql_File, " values (");
				stmt = stmt + (__Usual)string.Concat("'", datum, "'");
				stmt = stmt + (__Usual)string.Concat(",'", cas, "'");
				stmt = stmt + (__Usual)string.Concat(",'", rok, "'");
				stmt = stmt + (__Usual)string.Concat(",'", ksName, "'");

				// Column order of the insert: for each month the month total and then the six kind
				// columns (84 values), then the in-year block, the out-of-year block and the
				// grand-total block of seven values each, 105 values in all.
				List<__Usual> values = new List<__Usual>();
				for (int m = 0; m < 12; m++)
				{
					values.Add((__Usual)monthTotals[m]);
					for (int k = 0; k < 6; k++)
					{
						values.Add((__Usual)monthly[m, k]);
					}
				}
				values.Add((__Usual)yearTotal);
				values.Add(lDASPR);
				values.Add(lNESPR);
				values.Add(lPOSPR);
				values.Add(lPESPR);
				values.Add(lURSPR);
				values.Add(lDOSPR);
				values.Add((__Usual)outsideTotal);
				values.Add(lDABDR);
				values.Add(lNEBDR);
				values.Add(lPOBDR);
				values.Add(lPEBDR);
				values.Add(lURBDR);
				values.Add(lDOBDR);
				values.Add((__Usual)grandTotal);
				values.Add((__Usual)totalDA);
				values.Add((__Usual)totalNE);
				values.Add((__Usual)totalPO);
				values.Add((__Usual)totalPE);
				values.Add((__Usual)totalUR);
				values.Add((__Usual)totalDO);
				foreach (__Usual value in values)
				{
					// Every value is formatted with the picture 9,999,999.99 and quoted.
					stmt = stmt + (__Usual)",'" + UtilityFunctions.Functions.fTransform(value, "9,999,999.99") + (__Usual)"'";
				}

				// Unless G_DANZNEHN is set and G_ROZDEL is 2, 105 zero columns (15 groups of 7)
				// and the closing parenthesis are appended here; in that one case stmt ends after
				// the value list with no closing parenthesis.
				if (!(Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2))
				{
					for (int i = 0; i < 15; i++)
					{
						stmt = stmt + (__Usual)",'0','0','0','0','0','0','0'";
					}
					stmt = stmt + (__Usual)")";
				}

				for (int m = 0; m < 12; m++)
				{
					// aDan gets twelve appended values, one per month, each the sum of columns 0,
					// 1 and 5 (druh "6" or blank, "9" and "3"); entries already in aDan stay in
					// front of them.
					XSharp.RT.Functions.AAdd((__Array)aDan, (__Usual)(monthly[m, 0] + monthly[m, 1] + monthly[m, 5]));
				}
				return __Usual._NIL;
			}
			finally
			{
				__Usual[] results = { stmt, lDASPR, lNESPR, lDOSPR, lDABDR, lNEBDR, lDOBDR, aDan, lPESPR, lURSPR, lPOSPR, lPEBDR, lURBDR, lPOBDR };
				// Results are copied back position by position, only for positions the caller
				// supplied; index 7 (aDan) is skipped because AddA changes that array in place
				// rather than replacing it.
				for (int i = 0; i < count && i < results.Length; i++)
				{
					if (i != 7)
					{
						x[i] = results[i];
					}
				}
			}
		}
	}
}
