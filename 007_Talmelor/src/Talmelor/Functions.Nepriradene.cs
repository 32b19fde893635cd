/*
 * Checks for records that have no matching counterpart row, listing them in a text file, and
 * builds an optional filter clause. NepriradeneDoklady runs one special query and then one query
 * per category. It writes every hit to a temp text file, opens it, and lets the user stop.
 * NepriradeneNedoplatky writes a similar report for one table but never blocks the caller.
 * PodmCezRozdel returns an SQL fragment chosen from G_ROZDEL. The queries share the connection
 * oSpojenie1, the year condition G_RokPodmienka, the record filter EvidStmt and the progress
 * window behind GOLEAutoObjectFenrevia.
 */
using XSharp;
using XSharp.RT;
using XSharp.Internal;
using VO;

#pragma warning disable 1634, 1591
namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// The NepriradeneDoklady function.
		/// </summary>
		/// <param name="x">An array with the following items : 
		/// <list type="bullet">
		/// <item>Parameter pFormat of type Usual</item>
		/// <item>Parameter pKS of type Usual</item>
		/// </list>
		/// </param>
		/// <returns>
		/// The <see cref="__Usual"/>.
		/// </returns>
		[ClipperCallingConvention(new string[] { "pFormat", "pks" })]
		public static __Usual NepriradeneDoklady(params __Usual[] x)
		{
			// Missing trailing arguments become NIL, so the function can be called with zero, one
			// or two arguments.
			int nArgs = x != null ? x.Length : 0;
			__Usual pFormat = nArgs >= 1 ? x[0] : __Usual._NIL;
			__Usual Pks = nArgs >= 2 ? x[1] : __Usual._NIL;
			SQLSelect oSql;
			string sCon = "";
			string cMsg = "";
			bool lProbl;
			int nCounter;
			int nRecord;
			int nRecCount;

			// A NIL argument is logged as an empty string rather than a NIL value.
			UtilityFunctions.Functions.debugwrite(
				__Usual._NIL,
				"DEBUG_CELKOVÝ_VÝMER",
				Global.Functions.G_TALMELOR_MIESTO,
				"NepriradeneDoklady",
				(__Usual)"pFormat=" + (!__Usual.__InexactEquals(pFormat, __Usual._NIL) ? pFormat : (__Usual)"") + (__Usual)" pKS=" + (!__Usual.__InexactEquals(Pks, __Usual._NIL) ? Pks : (__Usual)""));

			// Each category name here must match one branch in both if-chains of the loop below.
			// Those branches add both the druhpredpisu filter and the subquery opening that the
			// closing text depends on.
			__Array aNe = new __Array(new __Usual[] { "Pokuty", "Úrok z omeškania", "Dov.predpis", "Úrok1" });

			lProbl = false;
			cMsg = "";
			// When G_DANZNEHN is set, the check is skipped entirely and the caller is told to
			// continue.
			if (Global.Functions.G_DANZNEHN)
			{
				return true;
			}

			sCon = "select rodcis,priezvisko,rodcis2,ks,druhpredpisu from doklady where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='" + XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[0]) + "'";
			// Selects druhpredpisu 6 rows whose rodcis/rodcis2 pair does not appear as
			// abs(rodcis)/rodcis1 in the table named by G_FORMAT[0]. A null rodcis2 counts as
			// unmatched.
			sCon = (string)((__Usual)sCon + ((__Usual)" and druhpredpisu='6' and (rodcis2 is null or str(rodcis)+str(rodcis2) not IN (select str(abs(rodcis))+str(rodcis1) from " + Global.Functions.G_FORMAT[0] + (__Usual)"))"));
			sCon = sCon + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

			oSql = new SQLSelect((__Usual)sCon, new __Usual(Global.Functions.oSpojenie1));
			oSql.Execute();
			// If the select reports an error, the function returns false at once and the caller is
			// told not to continue.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
			{
				return false;
			}

			// BoF and EoF both true means an empty result, so the loop and its progress display
			// are skipped.
			if (!((bool)oSql.BoF && (bool)oSql.EoF))
			{
				nCounter = 0;
				nRecCount = (int)oSql.RecCount;
				while (!(bool)oSql.EoF)
				{
					nCounter++;
					// Cancelling the progress window ends only this first pass. The category loop
					// below still runs.
					if ((bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Canceled"))
					{
						XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");
						break;
					}
					XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Show", "Nepriradené doklady ", XSharp.RT.Functions.Str(nCounter) + " / " + XSharp.RT.Functions.Str(nRecCount), true);

					// An unmatched row is reported only when its rodcis already occurs somewhere
					// in the G_FORMAT[0] table. Unmatched rows whose rodcis is absent there are
					// passed over.
					if ((int)UtilityFunctions.Functions.SelectPocet(Global.Functions.G_FORMAT[0], "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis)))) != 0)
					{
						lProbl = true;
						cMsg = (string)((__Usual)cMsg + (Global.Functions.G_FORMAT[0] + (__Usual)"  Doklad Rodcis:" + (__Usual)XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis), 5) + (__Usual)"  Rodcis2:" + (__Usual)XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis2)))));
						cMsg = (string)((__Usual)cMsg + ((__Usual)"   KS:" + oSql.FIELDGET(FieldNames._ks)));
						cMsg = (string)((__Usual)cMsg + ((__Usual)"   druh:" + oSql.FIELDGET(FieldNames._druhpredpisu) + (__Usual)"\r\n"));
					}

					oSql.Skip();
				}
			}
			oSql.Close();
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");

			// aNe is walked from 1 to its length, and the index is shifted by one because the C#
			// indexer of __Array starts at zero.
			for (nCounter = 1; nCounter <= (int)XSharp.RT.Functions.Len((__Usual)aNe); nCounter++)
			{
				// Each category rebuilds the query from scratch, so nothing from the previous
				// category carries over.
				sCon = "select rodcis,priezvisko,rodcis2,ks,druhpredpisu from doklady where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='" + XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[0]) + "'";

				if (__Usual.__InexactEquals(aNe[nCounter - 1], "Pokuty"))
				{
					sCon = sCon + " and druhpredpisu='8'";
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Úrok z omeškania"))
				{
					sCon = sCon + " and druhpredpisu='7'";
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Dov.predpis"))
				{
					sCon = sCon + " and druhpredpisu='3'";
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Úrok1"))
				{
					sCon = sCon + " and druhpredpisu='4'";
				}

				if (__Usual.__InexactEquals(aNe[nCounter - 1], "Pokuty"))
				{
					sCon = sCon + " and (rodcis2 is null or str(rodcis)+str(rodcis2) not in ";
					sCon = sCon + " (select str(rodcis)+str(rodcis1) from pokuty";
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Úrok z omeškania"))
				{
					sCon = sCon + " and (rodcis2 is null or str(rodcis)+str(rodcis2) not in ";
					// GPenale1 picks penale1 instead of penale. GUrok1 does the same for urok1 and
					// urok further down.
					sCon = sCon + " (select str(rodcis)+str(rodcis1) from " + (!Global.Functions.GPenale1 ? "penale" : "penale1");
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Dov.predpis"))
				{
					// Only this category trims the str() output on both sides, so the concatenated
					// keys compare without the padding spaces.
					sCon = sCon + " and (rodcis2 is null or str(rodcis)+rtrim(ltrim(str(rodcis2))) not in ";
					sCon = sCon + " (select str(rodcis)+rtrim(ltrim(str(rodcis1))) from dovpredpis";
				}
				else if (__Usual.__InexactEquals(aNe[nCounter - 1], "Úrok1"))
				{
					sCon = sCon + " and (rodcis2 is null or str(rodcis)+str(rodcis2) not in ";
					sCon = sCon + " (select str(rodcis)+str(rodcis1) from " + (!Global.Functions.GUrok1 ? "urok" : "urok1");
				}
				// The subselect is limited to the same year condition and ks value as the outer
				// query.
				sCon = sCon + " where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='" + XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[0]) + "'))";
				sCon = sCon + " and rodcis IN (" + Global.Functions.EvidStmt + ")";

				oSql = new SQLSelect((__Usual)sCon, new __Usual(Global.Functions.oSpojenie1));
				oSql.Execute();
				if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
				{
					return false;
				}

				if (!((bool)oSql.BoF && (bool)oSql.EoF))
				{
					// Unlike the first pass, any row returned here counts as a problem, with no
					// further lookup per row.
					lProbl = true;

					nRecord = 0;
					nRecCount = (int)oSql.RecCount;
					while (!(bool)oSql.EoF)
					{
						nRecord++;
						// A cancel breaks only this category's loop. The for loop then moves on to
						// the next category and opens a new query.
						if ((bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Canceled"))
						{
							XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");
							break;
						}
						XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Show", (__Usual)"Nepriradené doklady " + aNe[nCounter - 1], XSharp.RT.Functions.Str(nRecord) + " / " + XSharp.RT.Functions.Str(nRecCount), true);

						cMsg = (string)((__Usual)cMsg + (aNe[nCounter - 1] + (__Usual)" - doklad Rodcis:" + (__Usual)XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis), 5) + (__Usual)"  Rodcis2:" + (__Usual)XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis2)))));
						cMsg = (string)((__Usual)cMsg + ((__Usual)"   KS:" + oSql.FIELDGET(FieldNames._ks) + (__Usual)"   Druh:" + oSql.FIELDGET(FieldNames._druhpredpisu) + (__Usual)"\r\n"));

						oSql.Skip();
					}
				}
				oSql.Close();
			}
			// Hides the progress window once after all categories, whether they finished or were
			// cancelled.
			XSharp.RT.Functions.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");

			if (lProbl)
			{
				// The report is written and opened before the question is asked, so the user can
				// read it while deciding.
				XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\doklady2.txt", cMsg);
				UtilityFunctions.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\doklady2.txt");
				// Declining returns false to stop the caller. Agreeing falls through to true.
				if (!(bool)UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Tabuľka dokladov obsahuje nepriradené doklady, chceš pokračovať?"))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// The NepriradeneNedoplatky function.
		/// </summary>
		/// <param name="x">An array with the following items : 
		/// <list type="bullet">
		/// <item>Parameter pFormat of type Usual</item>
		/// <item>Parameter pKS of type Usual</item>
		/// </list>
		/// </param>
		/// <returns>
		/// The <see cref="__Usual"/>.
		/// </returns>
		[ClipperCallingConvention(new string[] { "pFormat", "pks" })]
		public static __Usual NepriradeneNedoplatky(params __Usual[] x)
		{
			// Arguments are unpacked the same way as in NepriradeneDoklady. Here both pFormat and
			// Pks are used in the SQL.
			int nArgs = x != null ? x.Length : 0;
			__Usual pFormat = nArgs >= 1 ? x[0] : __Usual._NIL;
			__Usual Pks = nArgs >= 2 ? x[1] : __Usual._NIL;
			SQLSelect oSql;
			string sCon = "";
			string cMsg = "";

			UtilityFunctions.Functions.debugwrite(
				__Usual._NIL,
				"DEBUG_CELKOVÝ_VÝMER",
				"NepriradeneNedoplatky",
				"Call from Stavovazostava",
				(__Usual)"pFormat=" + (!__Usual.__InexactEquals(pFormat, __Usual._NIL) ? pFormat : (__Usual)"") + (__Usual)" pKS=" + (!__Usual.__InexactEquals(Pks, __Usual._NIL) ? Pks : (__Usual)""));

			// Doubling single quotes keeps a string ks value inside its SQL literal. For example,
			// "A'B" becomes "A''B". Non-string values are inserted unchanged.
			__Usual ksValue = XSharp.RT.Functions.IsString(Pks) ? (__Usual)((string)Pks).Replace("'", "''") : Pks;
			sCon = (string)((__Usual)("select * from nedopl where " + Global.Functions.G_RokPodmienka + " AND ks='") + ksValue + (__Usual)"' and rodcis in (" + (__Usual)Global.Functions.EvidStmt + (__Usual)")");
			// Both key pairs are trimmed before concatenation. For example, rodcis 12 and rodcis2
			// 3 give "123" on each side.
			sCon = sCon + " and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis2)))  ";
			// pFormat is inserted as the name of the table that holds the matching rows.
			sCon = (string)((__Usual)sCon + ((__Usual)" not in (select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + pFormat + (__Usual)")"));

			oSql = new SQLSelect((__Usual)sCon, new __Usual(Global.Functions.oSpojenie1));
			oSql.Execute();
			// Every exit returns true, so a select error or a non-empty report never stops the
			// caller.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
			{
				return true;
			}
			else if ((bool)oSql.BoF && (bool)oSql.EoF)
			{
				oSql.Close();
				return true;
			}
			else
			{
				// The heading is written only when at least one unmatched row exists. Otherwise no
				// file is created.
				cMsg = "Nepriradené nedoplatky\r\n";

				while (!(bool)oSql.EoF)
				{
					cMsg = cMsg + "  Nedoplatok Rodcis:" + XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis), 5) + "  Rodcis2:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSql.FIELDGET(FieldNames._rodcis2)));
					cMsg = (string)((__Usual)cMsg + ((__Usual)"   KS:" + oSql.FIELDGET(FieldNames._ks)));
					cMsg = (string)((__Usual)cMsg + ((__Usual)"   Popis:" + oSql.FIELDGET(FieldNames._popis) + (__Usual)"\r\n"));
					oSql.Skip();
				}
				oSql.Close();
				// The report overwrites nedoplatky.txt in G_TEMP_TXT and then opens it for the
				// user.
				XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\nedoplatky.txt", cMsg);
				UtilityFunctions.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\nedoplatky.txt");
				return true;
			}
		}

		/// <summary>
		/// The PodmCezRozdel function.
		/// </summary>
		/// <param name="x">Parameter pdruh of type Usual</param>
		/// <returns>
		/// The <see cref="__Usual"/>.
		/// </returns>
		[ClipperCallingConvention(new string[] { "pdruh" })]
		public static __Usual PodmCezRozdel(params __Usual[] x)
		{
			// pdruh is compared against "nedopl", and only that value produces a clause.
			int nArgs = x != null ? x.Length : 0;
			__Usual pdruh = nArgs >= 1 ? x[0] : __Usual._NIL;
			string cPodmienka = "";

			// G_ROZDEL 0 and any value other than 2, 31, 23 or 24 give an empty string. The listed
			// values also give an empty string when pdruh is not "nedopl".
			if (Global.Functions.G_ROZDEL == 0)
			{
				cPodmienka = "";
				return cPodmienka;
			}
			else if (Global.Functions.G_ROZDEL == 2)
			{
				if (__Usual.__InexactEquals(pdruh, "nedopl"))
				{
					// The clauses for 2 and 31 begin with "and" with no leading space, while those
					// for 23 and 24 begin with a space. Where the caller appends the result
					// affects whether the separation is correct.
					cPodmienka = "and typ='Daň z nehnuteľností'";
				}
			}
			else if (Global.Functions.G_ROZDEL == 31)
			{
				if (__Usual.__InexactEquals(pdruh, "nedopl"))
				{
					cPodmienka = "and typ='Pes'";
				}
			}
			else if (Global.Functions.G_ROZDEL == 23)
			{
				if (__Usual.__InexactEquals(pdruh, "nedopl"))
				{
					cPodmienka = " and typ='Automaty predajné'";
				}
			}
			else if (Global.Functions.G_ROZDEL == 24)
			{
				if (__Usual.__InexactEquals(pdruh, "nedopl"))
				{
					cPodmienka = " and typ='Automaty nevýherné'";
				}
			}

			return cPodmienka;
		}
	}
}
#pragma warning restore 1634, 1591
