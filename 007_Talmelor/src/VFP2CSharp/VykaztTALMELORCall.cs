/*
 * Builds the land section of a yearly tax report. For each land kind it counts taxpayers, sums
 * areas from SQL queries and rounds amounts returned by helper functions, then appends the figures
 * to a statement string and, optionally, to a CSV buffer. Each measure lives in a nine-slot array:
 * slots 0–7 follow the kind order in LandKindCodes, and slot 8 holds the total. Results go back to
 * the caller through the args array, which the finally block rewrites even after an early return.
 */
using XSharp;

namespace TALMELOR;

public static partial class Functions
{
	/// <summary>
	/// Maps a kind's first letter to its slot in every totals array. This order, not alphabetical
	/// order, fixes the slot numbers: 'h' is slot 4 and 'd' is slot 6. Reordering it changes which
	/// kind each CSV row R1–R8 describes.
	/// </summary>
	private static readonly string[] LandKindCodes = { "a", "b", "c", "f", "h", "e", "d", "g" };

	/// <summary>
	/// Arguments arrive by position and are written back in finally, so they act as outputs. stmt
	/// and lbufcsv are appended to, and the l-prefixed values are running totals that receive this
	/// section's grand totals. Returns the extended stmt, or empty text if an area query fails.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "stmt", "csv", "lbufcsv", "lZnizenaDan", "lNedoplatkyBSP", "lZaplatenePokuty", "lZaplatenaDanBSP", "lPokutyBSP", "lVyrubenaDanBSP" })]
	public static __Usual BuildLandTaxReport(params __Usual[] args)
	{
		// Missing trailing arguments become NIL, so a caller may pass fewer than nine.
		int count = args == null ? 0 : args.Length;
		__Usual stmt = count < 1 ? __Usual._NIL : args[0];
		__Usual csv = count < 2 ? __Usual._NIL : args[1];
		__Usual lbufcsv = count < 3 ? __Usual._NIL : args[2];
		__Usual lZnizenaDan = count < 4 ? __Usual._NIL : args[3];
		__Usual lNedoplatkyBSP = count < 5 ? __Usual._NIL : args[4];
		__Usual lZaplatenaDanBSP = count < 7 ? __Usual._NIL : args[6];
		__Usual lPokutyBSP = count < 8 ? __Usual._NIL : args[7];
		__Usual lVyrubenaDanBSP = count < 9 ? __Usual._NIL : args[8];
		__Array values = default;
		try
		{
			TestOznam notice = new TestOznam(new __Usual(Global.Functions.oShellOkno));
			((VO.Window)notice).Show();

			// Nine slots each: eight land kinds, then the total in slot 8.
			__Float[] matchingArea = NewLandTotals();
			__Float[] reliefArea = NewLandTotals();
			__Float[] areaDifference = NewLandTotals();
			__Float[] assessedTax = NewLandTotals();
			__Float[] paidTax = NewLandTotals();
			__Float[] reducedTax = NewLandTotals();
			__Float[] arrears = NewLandTotals();
			__Float[] penalties = NewLandTotals();
			__Float[] taxpayers = NewLandTotals();

			string title = string.Concat("Výkaz Dzn ", Global.Functions.G_ROK, " Pozemky");

			notice.info(title, "S1-S4 Počet daňovníkov");
			// The first eight filters match LandKindCodes slot by slot. The ninth, a bare closing
			// parenthesis, counts every taxpayer with any land. So slot 8 here is a separate
			// count, and SumLandKinds is never applied to taxpayers.
			string[] countFilters =
			{
				" where rodcis>0 and substring(druh,1,1)='a' )",
				" where rodcis>0 and substring(druh,1,1)='b' )",
				" where rodcis>0 and substring(druh,1,1)='c' )",
				" where rodcis>0 and substring(druh,1,1)='f' )",
				" where rodcis>0 and substring(druh,1,1)='h' )",
				" where rodcis>0 and substring(druh,1,1)='e' )",
				"  where rodcis>0 and substring(druh,1,1)='d' )",
				" where rodcis>0 and substring(druh,1,1)in ('g') )",
				")"
			};
			for (int i = 0; i < countFilters.Length; i++)
			{
				taxpayers[i] = (__Float)UtilityFunctions.Functions.SelectPocet("Evidpopl", string.Concat("rodcis in(select rodcis from ", Global.Functions.G_DBPOZEMKY, countFilters[i]));
			}

			notice.info(title, "S2 S3 S4 Výmera");
			string statement = string.Concat("select substring(druh,1,1) as druh,sum(r15) as vymera from ", Global.Functions.G_DBPOZEMKY, " where rodcis>0 and r15=r13 group by substring(druh,1,1)");
			// On failure the statement built so far is dropped by returning empty text, but
			// finally still writes args back.
			if (!LoadLandSumsByKind(statement, ColumnNames._vymera, false, matchingArea))
			{
				return (__Usual)"";
			}
			SumLandKinds(matchingArea);

			statement = string.Concat("select substring(druh,1,1) as druh,sum(r15) as vymera from ", Global.Functions.G_DBPOZEMKY, " where rodcis>0 and r22 <> 0 group by substring(druh,1,1)");
			if (!LoadLandSumsByKind(statement, ColumnNames._vymera, false, reliefArea))
			{
				return (__Usual)"";
			}
			SumLandKinds(reliefArea);

			// Only rows where r15 differs from r13 contribute, each adding r13-r15; for example,
			// r13=500 and r15=320 adds 180 to that kind.
			statement = string.Concat("select substring(druh,1,1) as druh,sum(r13-r15) as vymera from ", Global.Functions.G_DBPOZEMKY, " where rodcis>0 and r15<>r13 group by substring(druh,1,1)");
			if (!LoadLandSumsByKind(statement, ColumnNames._vymera, false, areaDifference))
			{
				return (__Usual)"";
			}
			SumLandKinds(areaDifference);

			notice.info(title, "S5 Vyrubená daň");
			values = (__Array)VyrubenaDanPozemky(values);
			RoundLandAmounts(values, assessedTax, false);
			SumLandKinds(assessedTax);
			// Adds this section's total to the caller's running total. Paid tax, reduced tax,
			// arrears and penalties follow the same pattern below.
			lVyrubenaDanBSP = (__Float)lVyrubenaDanBSP + assessedTax[8];

			notice.info(title, "S6 Zaplatená daň");
			values = (__Array)ZaplatenaDanPozemky(values);
			RoundLandAmounts(values, paidTax, false);
			SumLandKinds(paidTax);
			lZaplatenaDanBSP = (__Float)lZaplatenaDanBSP + paidTax[8];

			notice.info(title, "S7 Znížená daň");
			statement = string.Concat("select substring(druh,1,1) as druh,sum(r22) as ulava from ", Global.Functions.G_DBPOZEMKY, " where rodcis>0  group by substring(druh,1,1)");
			// Reduced tax is the summed r22, rounded to two decimals here, unlike the area sums
			// loaded above.
			if (!LoadLandSumsByKind(statement, ColumnNames._ulava, true, reducedTax))
			{
				return (__Usual)"";
			}
			SumLandKinds(reducedTax);
			lZnizenaDan = (__Float)lZnizenaDan + reducedTax[8];

			notice.info(title, "S8 Nedoplatky");
			values = (__Array)NedoplatkyPozemky(values);
			RoundLandAmounts(values, arrears, false);
			// Undivided arrears are added onto the kind-level arrears loaded just before. This
			// call must therefore follow the add=false rounding, which overwrites the slots.
			values = (__Array)NedoplatkyNerozdelene(values, "pozemky");
			RoundLandAmounts(values, arrears, true);
			SumLandKinds(arrears);
			lNedoplatkyBSP = (__Float)lNedoplatkyBSP + arrears[8];

			notice.info(title, "S9 Pokuty");
			values = (__Array)Pokuty(values, "pozemky");
			RoundLandAmounts(values, penalties, false);
			SumLandKinds(penalties);
			lPokutyBSP = (__Float)lPokutyBSP + penalties[8];

			((VO.AppWindow)notice).EndWindow(true);

			// CSV rows R1–R8 follow LandKindCodes order. Row R9 holds the totals with S1 left
			// empty, since the taxpayer total is a separate count.
			if ((bool)csv)
			{
				const string amountPicture = "999999999.99";
				lbufcsv = lbufcsv + (__Usual)"\r\n\r\n\"dan-z-pozemkov,9\"";
				lbufcsv = lbufcsv + (__Usual)"\r\n\"R\",\"S1\",\"S2\",\"S3\",\"S4\",\"S5\",\"S6\",\"S7\",\"S8\",\"S9\"";
				for (int i = 0; i < 8; i++)
				{
					lbufcsv = lbufcsv + (__Usual)("\r\n\"R" + (i + 1) + "\"");
					lbufcsv = lbufcsv + (__Usual)string.Concat(",\"", FormatLandCsvValue(taxpayers[i], "9999999"), "\",\"", FormatLandCsvValue(matchingArea[i], amountPicture), "\",\"", FormatLandCsvValue(reliefArea[i], amountPicture), "\",\"", FormatLandCsvValue(areaDifference[i], amountPicture), "\"");
					lbufcsv = lbufcsv + (__Usual)string.Concat(",\"", FormatLandCsvValue(assessedTax[i], amountPicture), "\",\"", FormatLandCsvValue(paidTax[i], amountPicture), "\",\"", FormatLandCsvValue(reducedTax[i], amountPicture), "\",\"", FormatLandCsvValue(arrears[i], amountPicture), "\"");
					lbufcsv = lbufcsv + (__Usual)string.Concat(",\"", FormatLandCsvValue(penalties[i], amountPicture), "\"");
				}
				lbufcsv = lbufcsv + (__Usual)"\r\n\"R9\"";
				lbufcsv = lbufcsv + (__Usual)string.Concat(",,\"", FormatLandCsvValue(matchingArea[8], amountPicture), "\",\"", FormatLandCsvValue(reliefArea[8], amountPicture), "\",\"", FormatLandCsvValue(areaDifference[8], amountPicture), "\"");
				lbufcsv = lbufcsv + (__Usual)string.Concat(",\"", FormatLandCsvValue(assessedTax[8], amountPicture), "\",\"", FormatLandCsvValue(paidTax[8], amountPicture), "\",\"", FormatLandCsvValue(reducedTax[8], amountPicture), "\",\"", FormatLandCsvValue(arrears[8], amountPicture), "\"");
				lbufcsv = lbufcsv + (__Usual)string.Concat(",\"", FormatLandCsvValue(penalties[8], amountPicture), "\"");
			}

			const string valuePicture = "9,999,999.99";
			// Visits slots in alphabetical kind order: 0,1,2,6,5,3,7,4 map to a,b,c,d,e,f,g,h,
			// then 8 for the totals. Each slot appends nine quoted, comma-prefixed values.
			int[] reportOrder = { 0, 1, 2, 6, 5, 3, 7, 4, 8 };
			foreach (int i in reportOrder)
			{
				stmt = stmt + ((__Usual)",'" + FormatLandReportValue(taxpayers[i], "9,999,999") + (__Usual)"','" + FormatLandReportValue(matchingArea[i], "999,999,999.99") + (__Usual)"','" + FormatLandReportValue(reliefArea[i], valuePicture) + (__Usual)"','" + FormatLandReportValue(areaDifference[i], valuePicture) + (__Usual)"'");
				stmt = stmt + ((__Usual)",'" + FormatLandReportValue(assessedTax[i], valuePicture) + (__Usual)"','" + FormatLandReportValue(paidTax[i], valuePicture) + (__Usual)"','" + FormatLandReportValue(reducedTax[i], valuePicture) + (__Usual)"','" + FormatLandReportValue(arrears[i], valuePicture) + (__Usual)"'");
				stmt = stmt + ((__Usual)",'" + FormatLandReportValue(penalties[i], valuePicture) + (__Usual)"'");
			}
			return stmt;
		}
		finally
		{
			// Copies the locals back into args so the caller sees the updates. Index 1 (csv) is
			// input only, and indexes at or beyond count are skipped so a short array is never
			// overrun.
			if (count >= 1)
			{
				args[0] = stmt;
			}
			if (count >= 3)
			{
				args[2] = lbufcsv;
			}
			if (count >= 4)
			{
				args[3] = lZnizenaDan;
			}
			if (count >= 5)
			{
				args[4] = lNedoplatkyBSP;
			}
			if (count >= 7)
			{
				args[6] = lZaplatenaDanBSP;
			}
			if (count >= 8)
			{
				args[7] = lPokutyBSP;
			}
			if (count >= 9)
			{
				args[8] = lVyrubenaDanBSP;
			}
		}
	}

	/// <summary>
	/// Filled with zeros so kinds missing from a query still report 0.
	/// </summary>
	private static __Float[] NewLandTotals()
	{
		__Float[] totals = new __Float[9];
		for (int i = 0; i < totals.Length; i++)
		{
			totals[i] = (__Float)0;
		}
		return totals;
	}

	/// <summary>
	/// Returns -1 for an unknown letter, and LoadLandSumsByKind then skips that row.
	/// </summary>
	private static int FindLandKind(string kind)
	{
		for (int i = 0; i < LandKindCodes.Length; i++)
		{
			if (XSharp.RT.Functions.__StringEquals(kind, LandKindCodes[i]))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Runs the statement on the shared connection and stores each row's field value in the slot
	/// for its lowercased druh letter. Values are assigned, not added, so a kind that appeared
	/// twice would keep only its last row. Returns false when ShowSelError_xide reports a failed
	/// select.
	/// </summary>
	private static bool LoadLandSumsByKind(string statement, __Usual field, bool roundValues, __Float[] sums)
	{
		VO.SQLSelect select = new VO.SQLSelect(statement, new __Usual(Global.Functions.oSpojenie1));
		select.Execute();
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(select)))
		{
			return false;
		}
		while (!(bool)select.EoF)
		{
			string kind = XSharp.Core.Functions.Lower((string)select.FIELDGET(ColumnNames._druh));
			int index = FindLandKind(kind);
			if (index >= 0)
			{
				__Usual value = select.FIELDGET(field);
				sums[index] = roundValues ? (__Float)XSharp.RT.Functions.Round(value, 2) : (__Float)value;
			}
			select.Skip();
		}
		select.Close();
		return true;
	}

	/// <summary>
	/// Sets slot 8 to the sum of slots 0–7; for example, values 1 through 8 give 36. Call it only
	/// after all eight slots are final.
	/// </summary>
	private static void SumLandKinds(__Float[] values)
	{
		__Float total = values[0];
		for (int i = 1; i < 8; i++)
		{
			total = total + values[i];
		}
		values[8] = total;
	}

	/// <summary>
	/// Copies the first eight elements of a helper's result into target, rounded to two decimals.
	/// With add=true it accumulates instead: 10.004 added to an existing 5.00 gives 15.00.
	/// </summary>
	private static void RoundLandAmounts(__Array values, __Float[] target, bool add)
	{
		for (int i = 0; i < 8; i++)
		{
			__Float rounded = (__Float)XSharp.RT.Functions.Round(values[i], 2);
			target[i] = add ? target[i] + rounded : rounded;
		}
	}

	/// <summary>
	/// Trimmed so CSV fields carry no picture padding, whereas FormatLandReportValue keeps the
	/// padded output.
	/// </summary>
	private static string FormatLandCsvValue(__Float value, string picture)
	{
		return XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.fTransform(value, picture));
	}

	private static __Usual FormatLandReportValue(__Float value, string picture)
	{
		return UtilityFunctions.Functions.fTransform(value, picture);
	}
}
