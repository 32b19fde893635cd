/*
 * Builds a per-installment status report for the current year. It selects rows from the splatky
 * table, then for each row counts type-6 documents in doklady and reads that row's payments
 * through PripocitajUhradyDo and Priprav_aUhrady. It splits each installment's amount, payments
 * and remaining balance into due and not-yet-due parts by comparing the due date with pdatumdo,
 * and passes every result to StavovaZostavaNaplnZostatky. A progress window on
 * GOLEAutoObjectFenrevia is updated for every row and can stop the loop. One configuration hands
 * all the work to StavovaZostavaSplatkyDzn2013CelkovyVymerPes instead.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Glob = Global.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
	/// <summary>
	/// Samostatná funkcie  ....
	/// </summary>
	public static partial class Functions
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pDruh", "pIbaNenulove", "ppredmet" })]
		public static __Usual StavovaZostavaSplatkyDzn2013CelkovyVymer(params __Usual[] args)
		{
			// Under the Clipper calling convention, trailing arguments that are left out become
			// NIL, and a null args array counts as zero arguments.
			int nArgs = args == null ? 0 : args.Length;
			__Usual pdatumdo = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pindks = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual psumarnazostava = nArgs < 3 ? __Usual._NIL : args[2];
			__Usual pDruh = nArgs < 4 ? __Usual._NIL : args[3];
			__Usual pIbaNenulove = nArgs < 5 ? __Usual._NIL : args[4];
			__Usual ppredmet = nArgs < 6 ? __Usual._NIL : args[5];

			PaymentKey key = new PaymentKey();
			SQLSelect oSelect;
			uint nPos;
			int npocetSplatok, i, nReccount, nRecNo, nZeroSplatka;
			string lcPodm = "";
			string lcPodm6 = "";
			string lcPodm7 = "";
			string cDatSpl = "";
			string cSplatka = "";
			key.KeyText = "";
			string lcDatum = "";
			__Float ln = default(__Float);
			__Float lnSplatka, lnSplatkaNesplatna, lnSplatkaSplatna;
			__Float lnUhrady, lnUhradyNesplatne, lnUhradySplatne;
			__Float lnZostatok, lnZostatokNesplatny, lnZostatokSplatny;
			__Float lnSumaZostatok;
			__Array aUhrady;
			bool lBezSplatok;
			// lDatum is true whenever pdatumdo differs from the null date; it controls the
			// document date filter and the date-based no-installment cases below.
			bool lDatum = pdatumdo != (__Usual)__Date.NullDate();

			// A cutoff earlier than the first day of year G_ROK returns NIL before any query is
			// run.
			if (lDatum && (__Date)pdatumdo < RT.CToD("01.01." + Glob.G_ROK))
			{
				return __Usual._NIL;
			}

			// For version "Staré Mesto" with G_DANZNEHN set and G_ROZDEL 31, the whole report is
			// delegated and only its boolean result is returned.
			if (RT.__StringEquals(Glob.G_VERSION, "Staré Mesto") && Glob.G_DANZNEHN && Glob.G_ROZDEL == 31)
			{
				if (!StavovaZostavaSplatkyDzn2013CelkovyVymerPes(pdatumdo, pindks, psumarnazostava, pDruh, pIbaNenulove, ppredmet))
				{
					return false;
				}
				return true;
			}

			// Only the first control symbol in G_INDKS is used, and the rows are restricted to the
			// records produced by EvidStmt.
			lcPodm = (string)("select * from splatky where " + Glob.G_RokPodmienka + " and ks='" + Glob.G_INDKS[0] + "' and rodcis in (" + Glob.EvidStmt + ")");
			// Each supported G_ROZDEL keeps rows whose pov_rodcis equals its own value, or rows
			// with pov_rodcis 5 or more whose matching sum column is nonzero; any other value
			// shows a warning and returns false.
			if (Glob.G_ROZDEL == 2)
			{
				lcPodm = lcPodm + " and (pov_rodcis=1 or (pov_rodcis>=5 and (sumabyty+sumastavby+sumapozemky)<>0))";
			}
			else if (Glob.G_ROZDEL == 31)
			{
				lcPodm = lcPodm + " and (pov_rodcis=2 or (pov_rodcis>=5 and suma_pes<>0))";
			}
			else if (Glob.G_ROZDEL == 23)
			{
				lcPodm = lcPodm + " and (pov_rodcis=3 or (pov_rodcis>=5 and suma_aup<>0))";
			}
			else if (Glob.G_ROZDEL == 24)
			{
				lcPodm = lcPodm + " and (pov_rodcis=4 or (pov_rodcis>=5 and suma_auz<>0))";
			}
			else
			{
				Util.OZT("Upozornenie", "Pre poplatky je nutné použiť zostavu StavovaZostavaSplatkyPoplatkyCelkovyVymer");
				return false;
			}
			lcPodm = lcPodm + " order by rodcis";

			oSelect = new SQLSelect(lcPodm, new __Usual(Glob.oSpojenie1));
			oSelect.Execute();
			// If ShowSelError_xide reports an error, the function returns false before any row is
			// processed.
			if (!Util.ShowSelError_xide(false, false, new __Usual(oSelect)))
			{
				return false;
			}

			// An empty result set closes the cursor, writes a debug line and still counts as
			// success.
			if (oSelect.EoF && oSelect.BoF)
			{
				oSelect.Close();
				Util.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer",
					"select * from splatky where ...žiadne splátky",
					"pDruh=" + pDruh + " predmet=" + RT.StrTran(ppredmet, "'", ""));
				return true;
			}

			lnSumaZostatok = (__Float)0;
			nReccount = 0;
			// The total row count is used only for the "current / total" text in the progress
			// window.
			nRecNo = (int)oSelect.RecCount;
			Util.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer",
				"select * from splatky where ...Počet:" + Core.AllTrim(RT.Str(nRecNo)) + " StavovaZostavaNaplnZostatky(",
				"Rozdel=" + Core.AllTrim(RT.Str(Glob.G_ROZDEL)) + " KS=" + Glob.G_INDKS[0]);

			while (!oSelect.EoF)
			{
				nReccount = nReccount + 1;
				// Cancelling hides the window and leaves the loop; the closing steps after the
				// loop still run, and the function returns true.
				if (RT.Send(new __Usual(Glob.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Canceled"))
				{
					RT.Send(new __Usual(Glob.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");
					break;
				}
				RT.Send(new __Usual(Glob.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Show",
					"StavovaZostavaSplatkyDzn2013CelkovyVymer-Príprava splátok",
					RT.Str(nReccount) + " / " + RT.Str(nRecNo), true);

				// Every accumulator is reset for each row, so no totals carry over from the
				// previous row.
				lnSplatka = (__Float)0;
				lnSplatkaNesplatna = (__Float)0;
				lnSplatkaSplatna = (__Float)0;
				lnZostatok = (__Float)0;
				lnZostatokNesplatny = (__Float)0;
				lnZostatokSplatny = (__Float)0;
				lnUhrady = (__Float)0;
				lnUhradyNesplatne = (__Float)0;
				lnUhradySplatne = (__Float)0;
				lBezSplatok = false;

				key.KeyText = Core.AllTrim((string)oSelect.FIELDGET(ControlSymbols._ks));
				nPos = RT.AScan(Glob.G_INDKS, key.KeyText);
				key.lrodcis = (int)oSelect.FIELDGET(ControlSymbols._rodcis);
				key.lpov_rodcis = (int)oSelect.FIELDGET(ControlSymbols._pov_rodcis);
				nPos = RT.AScan(aRodcis, key.lrodcis);
				npocetSplatok = (int)RT.Val((string)oSelect.FIELDGET(ControlSymbols._pocet));
				// lnUhrady starts as the row's total payments. The no-installment branch uses it
				// directly, and the other branch passes it by reference to Priprav_aUhrady.
				lnUhrady = (__Float)PripocitajUhradyDo("splatka", key.lrodcis, key.lpov_rodcis, key.KeyText);

				if (RT.Len(aPreplatokRodcis) != 0)
				{
					nPos = RT.AScan(aPreplatokRodcis, new __Usual(new CodeBlock(new Projector<__Usual, __Usual>(key.MatchPovKeyAlt), "{|x|x[1]=lrodcis .and. x[2]=lpov_rodcis .and. x[4]=lks }")));
				}

				// Example: lrodcis 120 with lpov_rodcis 7 gives "a_rok='…' and druhpredpisu='6'
				// and rodcis=120 and ks='…' and rodcis2=7 and sumadokl<>0"; when lpov_rodcis is
				// below 5, rodcis2 must be 0 instead.
				lcPodm6 = "a_rok='" + Glob.G_ROK + "' and druhpredpisu='6' and rodcis=" + Core.AllTrim(RT.Str(key.lrodcis));
				lcPodm6 = lcPodm6 + " and ks='" + key.KeyText + "'";
				if (key.lpov_rodcis < 5)
				{
					lcPodm6 = lcPodm6 + " and rodcis2=0";
				}
				else
				{
					lcPodm6 = lcPodm6 + " and rodcis2=" + Core.AllTrim(RT.Str(key.lpov_rodcis));
				}
				lcPodm6 = lcPodm6 + " and sumadokl<>0";
				// Keeps documents dated on or before the cutoff that are either not cancelled or
				// cancelled after it. Dates are parsed with SQL style 103 (dd/mm/yyyy).
				lcPodm7 = " and convert(datetime,datum,103)<=convert(datetime,'" + RT.DToC((__Date)pdatumdo) + "',103)";
				lcPodm7 = lcPodm7 + " and (len(datstorno)=0 or (len(datstorno)>0 and sumadokl<>0 and convert(datetime,datstorno,103)>convert(datetime,'" + RT.DToC((__Date)pdatumdo) + "',103)))";
				if (!lDatum)
					lcPodm7 = "";
				nZeroSplatka = (int)Util.SelectPocet("doklady", lcPodm6 + lcPodm7);

				// With no matching document the row is marked as without installments. Otherwise
				// the date and the amount ln are read from doklady, and the column depends on
				// G_ROZDEL; when there are several documents, the G_ROZDEL 31 case sums pes across
				// them.
				if (nZeroSplatka == 0)
				{
					lBezSplatok = true;
					cDatSpl = "storn.dokl.";
				}
				else if (nZeroSplatka > 1)
				{
					lcDatum = (string)Util.SelectValueString("doklady", "datum", lcPodm6 + lcPodm7);
					if (Glob.G_ROZDEL == 2)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "byty+stavby+pozemky as dan", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 31)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "sum(pes) as pes", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 23)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "autpred", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 24)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "autnevy", lcPodm6 + lcPodm7);
					}
				}
				else
				{
					lcDatum = (string)Util.SelectValueString("doklady", "datum", lcPodm6 + lcPodm7);
					if (Glob.G_ROZDEL == 2)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "byty+stavby+pozemky as dan", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 31)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "pes", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 23)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "autpred", lcPodm6 + lcPodm7);
					}
					else if (Glob.G_ROZDEL == 24)
					{
						ln = (__Float)Util.SelectValueNumeric("doklady", "autnevyh", lcPodm6 + lcPodm7);
					}
				}

				// Filling in the start of the year keeps the label "storn.dokl.": the empty-date
				// check is skipped, and the later-than-cutoff check cannot fire because earlier
				// cutoffs were already rejected.
				if (!Glob.G_DANZNEHN && nZeroSplatka == 0)
				{
					lcDatum = "01.01." + Glob.G_ROK;
				}
				if (lDatum && RT.Empty(lcDatum))
				{
					lBezSplatok = true;
					cDatSpl = "neex.dokl.";
				}
				// A document date after the cutoff overrides any earlier label, because the last
				// matching check wins.
				if (lDatum && RT.CToD(lcDatum) > (__Date)pdatumdo)
				{
					cDatSpl = "dat.od.>";
					lBezSplatok = true;
				}

				// A row without installments produces a single report line with zero installment
				// amount. Its balance is minus the payments (payments of 30 give -30), and all of
				// it is treated as not yet due.
				if (lBezSplatok)
				{
					lnSplatka = (__Float)0;
					lnSplatkaNesplatna = (__Float)0;
					lnSplatkaSplatna = (__Float)0;
					lnZostatok = lnSplatka - lnUhrady;
					lnZostatokNesplatny = lnZostatok;
					lnZostatokSplatny = (__Float)0;
					lnUhradyNesplatne = lnUhrady;
					lnUhradySplatne = (__Float)0;
					if (StavovaZostavaNaplnZostatky(pIbaNenulove, psumarnazostava, 5, cSplatka + ".splátka", cDatSpl, "6",
						key.lrodcis, key.lpov_rodcis, lnZostatok, lnZostatokNesplatny, lnZostatokSplatny,
						lnSplatka, lnSplatkaNesplatna, lnSplatkaSplatna, lnUhrady, lnUhradyNesplatne, lnUhradySplatne,
						"StavovaZostavaSplatkyDzn2013CelkovyVymer"))
					{
						// Only this branch adds to lnSumaZostatok, and only when
						// StavovaZostavaNaplnZostatky returns true.
						lnSumaZostatok = lnSumaZostatok + lnZostatok;
					}
				}
				else
				{
					if (npocetSplatok == 0)
					{
						if (Glob.G_ROZDEL == 23 || Glob.G_ROZDEL == 24)
						{
							lnSplatka = ln;
						}
						else if (Glob.G_ROZDEL == 31 && RT.__StringEquals(Glob.G_VERSION, "Nové Mesto"))
						{
							lnSplatka = ln;
						}
					}

					// The last element wraps lnUhrady as a by-reference usual, so any change
					// Priprav_aUhrady makes is read back from aArgs[4]. The returned array holds
					// payments per installment.
					__Usual[] aArgs = new __Usual[] { new __Usual(oSelect), npocetSplatok, 0, __Usual._NIL, new __Usual((__Usual)lnUhrady, true) };
					__Usual uUhrady = Priprav_aUhrady(aArgs);
					lnUhrady = (__Float)aArgs[4];
					aUhrady = (__Array)uUhrady;

					// Installment i takes its due date and amount from the columns datspl{i} and
					// spl{i}; for example, i = 2 reads datspl2 and spl2.
					for (i = 1; i <= npocetSplatok; i++)
					{
						cSplatka = Core.AllTrim(RT.Str(i));
						cDatSpl = (string)oSelect.FIELDGET("datspl" + cSplatka);
						lnSplatka = (__Float)oSelect.FIELDGET("spl" + cSplatka);

						if (npocetSplatok == 1 && lnSplatka != ln)
						{
							if (Glob.G_ROZDEL == 23 || Glob.G_ROZDEL == 24)
							{
								lnSplatka = ln;
							}
							else if (Glob.G_ROZDEL == 31 && RT.__StringEquals(Glob.G_VERSION, "Nové Mesto"))
							{
								lnSplatka = ln;
							}
						}
						// For G_ROZDEL 23 or 24, or 31 under "Nové Mesto", the document amount ln
						// replaces the stored installment amount.
						if (lnSplatka != ln)
						{
							if (Glob.G_ROZDEL == 23 || Glob.G_ROZDEL == 24)
							{
								lnSplatka = ln;
							}
							else if (Glob.G_ROZDEL == 31 && RT.__StringEquals(Glob.G_VERSION, "Nové Mesto"))
							{
								lnSplatka = ln;
							}
						}

						// An installment with no due date, or one due on or after the cutoff,
						// counts as not yet due. An earlier due date makes it due.
						if (RT.Empty(cDatSpl) || RT.CToD(cDatSpl) >= (__Date)pdatumdo)
						{
							lnSplatkaNesplatna = lnSplatka;
							lnSplatkaSplatna = (__Float)0;
						}
						else
						{
							lnSplatkaSplatna = lnSplatka;
							lnSplatkaNesplatna = (__Float)0;
						}
						// Installment i reads zero-based element i - 1 of the payments array.
						lnUhrady = (__Float)aUhrady[i - 1];

						// A zero amount is also caught through its formatted text "0,00". With
						// G_DANZNEHN set and nothing outstanding, an undated installment is
						// skipped, and a dated one takes the amount ln.
						if (lnSplatka == (__Float)0 || RT.__StringEquals(Core.AllTrim(RT.Str(lnSplatka)), "0,00"))
						{
							if (Glob.G_DANZNEHN && lnSplatka - lnUhrady == (__Float)0)
							{
								if (RT.Empty(cDatSpl))
								{
									continue;
								}
								lnSplatka = ln;
							}
						}

						// The balance is amount minus payments (50 - 20 = 30). It goes into the
						// due or not-yet-due column under the same date rule as the amount.
						lnZostatok = lnSplatka - lnUhrady;
						if (RT.Empty(cDatSpl) || RT.CToD(cDatSpl) >= (__Date)pdatumdo)
						{
							lnZostatokNesplatny = lnZostatok;
							lnZostatokSplatny = (__Float)0;
							lnUhradyNesplatne = lnUhrady;
							lnUhradySplatne = (__Float)0;
						}
						else
						{
							lnZostatokSplatny = lnZostatok;
							lnZostatokNesplatny = (__Float)0;
							lnUhradySplatne = lnUhrady;
							lnUhradyNesplatne = (__Float)0;
						}
						// The return value is not used here, so lnSumaZostatok does not include
						// these lines.
						StavovaZostavaNaplnZostatky(pIbaNenulove, psumarnazostava, 5, cSplatka + ".splátka", cDatSpl, "6",
							key.lrodcis, key.lpov_rodcis, lnZostatok, lnZostatokNesplatny, lnZostatokSplatny,
							lnSplatka, lnSplatkaNesplatna, lnSplatkaSplatna, lnUhrady, lnUhradyNesplatne, lnUhradySplatne);
					}
				}
				oSelect.Skip();
			}

			Util.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaSplatkyDzn2013CelkovyVymer", "za SPLATKY",
				"sumarnazostava=" + ((bool)psumarnazostava ? "ANO" : "NIE") + " pDruh=" + pDruh + " predmet=" + RT.StrTran(ppredmet, "'", ""));
			// The progress window is hidden and the cursor closed on both normal completion and
			// cancellation.
			RT.Send(new __Usual(Glob.GOLEAutoObjectFenrevia), "CAVO_TaskProgressWindow_Hide");
			oSelect.Close();
			return true;
		}
	}
}
