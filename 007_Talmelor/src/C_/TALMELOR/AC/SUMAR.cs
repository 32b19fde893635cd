/*
 * Builds report balance rows from the year's `splatky` rows. Rows are filtered by the year
 * condition, the first `G_INDKS` key and the `EvidStmt` set. For each row it totals payments with
 * `PripocitajUhradyDo` and looks for type-6 `doklady` documents up to `pdatumdo`. It then writes
 * either one row for the whole record or one row per installment, spreading payments through
 * `Priprav_aUhrady`, via `StavovaZostavaNaplnZostatky`. A progress window on
 * `GOLEAutoObjectTrimel` is updated each record and can cancel the loop.
 */
using System;
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using G = Global.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
#pragma warning disable 1591

	public static partial class Functions
	{
		///<summary>Fills the report balances of the installment records of the chosen year up to pdatumdo.
		///</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pDruh", "pIbaNenulove", "ppredmet" })]
		public static __Usual StavovaZostavaSplatkyPoplatkyCelkovyVymer(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual pdatumdo = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual psumarnazostava = nArgs < 3 ? __Usual._NIL : args[2];
			__Usual pDruh = nArgs < 4 ? __Usual._NIL : args[3];
			__Usual pIbaNenulove = nArgs < 5 ? __Usual._NIL : args[4];
			__Usual ppredmet = nArgs < 6 ? __Usual._NIL : args[5];

			// True only for "Nové Mesto" when the format is exactly JASLE or OPATRUJ.
			bool JeJasleOpatruj() =>
				G.G_VERSION == "Nové Mesto" &&
				(__Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "JASLE") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "OPATRUJ"));

			// Like the check above, but any format beginning with JASLE qualifies.
			bool JeJasleOpatrujZaciatok() =>
				G.G_VERSION == "Nové Mesto" &&
				(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5) == "JASLE" || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "OPATRUJ"));

			var state = new PaymentState();
			VO.SQLSelect oPollish;
			int nSplatok;
			int nRec;
			int nCount;
			int nDoklady;
			string cSql = "";
			string cSqlDoklad = "";
			string cSqlDatum = "";
			string zobraz_suma = "";
			string cPoradie = "";
			string cDatum = "";
			state.KeyText = "";
			__Float suma, sumaNesplatna, sumaSplatna, sumauhr, uhradaNesplatna, uhradaSplatna, zostatok, zostatokNesplatny, zostatokSplatny;
			__Array aUhrady;
			bool lzKu;

			// False when `pdatumdo` is the null date; the SQL date filter and the date-based
			// checks below are then skipped.
			bool maDatumDo = __Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate());

			// A cut-off date before January 1 of `G_ROK` yields NIL and nothing is written.
			if (maDatumDo && (__Date)pdatumdo < RT.CToD("01.01." + G.G_ROK))
				return __Usual._NIL;

			cSql = (string)((__Usual)("select * from splatky where " + G.G_RokPodmienka + " and ks='") + G.G_INDKS[0] + "' and rodcis in (" + G.EvidStmt + ")");

			// `ppredmet` is appended as a raw SQL condition on the year's VEREJ table, keeping
			// only record pairs it matches.
			if (G.G_VERSION == "Staré Mesto" && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "VEREJ") && !RT.Empty(ppredmet))
				cSql = (string)((__Usual)cSql + ((__Usual)(" and str(rodcis)+str(pov_rodcis) in (select str(rodcis)+str(rodcis1) from VEREJ" + G.G_ROK + " where ") + ppredmet + ")"));

			oPollish = new VO.SQLSelect(cSql, G.oSpojenie1);
			oPollish.Execute();

			// A failed select returns false; an empty one below returns true after logging.
			if (!(bool)Util.ShowSelError_xide(false, false, oPollish))
				return false;

			if ((bool)oPollish.EoF && (bool)oPollish.BoF)
			{
				oPollish.Close();

				Util.debugwrite(__Usual._NIL,
					"DEBUG_CELKOVÝ_VÝMER",
					"StavovaZostavaSplatkyPOplatkyCelkovyVymer",
					"select * from splatky where ...žiadne splátky",
					(__Usual)"pDruh=" + pDruh + " predmet=" + RT.StrTran(ppredmet, "'", ""));

				return true;
			}

			nRec = 0;
			nCount = (int)oPollish.RecCount;

			Util.debugwrite(__Usual._NIL,
				"DEBUG_CELKOVÝ_VÝMER",
				"StavovaZostavaSplatkyPOplatkyCelkovyVymer",
				"select * from splatky where ...Počet:" + Core.AllTrim(RT.Str(nCount)) + " StavovaZostavaNaplnZostatky(",
				(__Usual)("Rozdel=" + Core.AllTrim(RT.Str(G.G_ROZDEL)) + " KS=") + G.G_INDKS[0]);

			while (!(bool)oPollish.EoF)
			{
				nRec++;

				// If canceled
				if ((bool)RT.__InternalSend(G.GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Canceled", new __Usual[0]))
				{
					RT.__InternalSend(G.GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);
					break;
				}

				RT.__InternalSend(G.GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Show",
					new __Usual[] { "StavovaZostavaSplatkyPoplatkyCelkovyVymer", RT.Str(nRec) + " / " + RT.Str(nCount), true });

				// All amounts and the flag are reset so values from the previous record do not
				// carry over.
				suma = (__Float)0;
				sumaNesplatna = (__Float)0;
				sumaSplatna = (__Float)0;
				zostatok = (__Float)0;
				zostatokNesplatny = (__Float)0;
				zostatokSplatny = (__Float)0;
				sumauhr = (__Float)0;
				uhradaNesplatna = (__Float)0;
				uhradaSplatna = (__Float)0;
				lzKu = false;

				state.KeyText = Core.AllTrim((string)oPollish.FIELDGET(ColumnNames._ks));
				state.lrodcis = (int)oPollish.FIELDGET(ColumnNames._rodcis);
				state.lpov_rodcis = (int)oPollish.FIELDGET(ColumnNames._pov_rodcis);

				// The installment count is stored as text; `Val` turns non-numeric text into 0,
				// which yields no installment rows.
				nSplatok = (int)RT.Val((string)oPollish.FIELDGET(ColumnNames._pocet));

				sumauhr = (__Float)PripocitajUhradyDo("splatka", state.lrodcis, state.lpov_rodcis, state.KeyText);

				cSqlDoklad = "a_rok='" + G.G_ROK + "' and druhpredpisu='6' and rodcis=" + Core.AllTrim(RT.Str(state.lrodcis));
				// Quotes in the KS value are doubled so the value stays inside the SQL string
				// literal.
				cSqlDoklad += " and ks='" + (state.KeyText ?? "").Replace("'", "''") + "'";
				cSqlDoklad += " and rodcis2=" + Core.AllTrim(RT.Str(state.lpov_rodcis));

				// A document counts if it is dated on or before the cut-off and is either not
				// cancelled or cancelled after the cut-off with a nonzero amount; style 103 parses
				// dd/mm/yyyy text.
				cSqlDatum = " and convert(datetime,datum,103)<=convert(datetime,'" + RT.DToC((__Date)pdatumdo) + "',103)";
				cSqlDatum += " and (len(datstorno)=0 or (len(datstorno)>0 and sumadokl<>0 and convert(datetime,datstorno,103)>convert(datetime,'" + RT.DToC((__Date)pdatumdo) + "',103)))";
				if (!maDatumDo)
					cSqlDatum = "";

				nDoklady = (int)Util.SelectPocet("doklady", cSqlDoklad + cSqlDatum);

				if (nDoklady == 0)
					cDatum = "";
				else
					cDatum = (string)Util.SelectValueString("doklady", "datum", cSqlDoklad + cSqlDatum);

				// JASLE/OPATRUJ records are kept even without documents, dated at year start.
				// Other records with no document are skipped, and `Skip` must run before
				// `continue` or the loop never advances.
				if (JeJasleOpatruj())
				{
					cDatum = "01.01." + G.G_ROK;
				}
				else if (nDoklady == 0)
				{
					oPollish.Skip();
					continue;
				}

				// A missing document date or one after the cut-off switches to a single summary
				// row labelled with the reason.
				if (maDatumDo && RT.Empty(cDatum))
				{
					lzKu = true;
					zobraz_suma = "neex.dokl.";
				}
				if (maDatumDo && RT.CToD(cDatum) > (__Date)pdatumdo)
				{
					zobraz_suma = "dat.od.>";
					lzKu = true;
				}

				if (G.G_VERSION == "Nové Mesto" && __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ZMLUVYO"))
					lzKu = false;

				if (G.G_VERSION == "Vrakuňa" && Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6) == "ZMLUVY")
					lzKu = false;

				// `suma` is 0 here, so all payments become a negative unpaid balance: payments of
				// 50 give a balance of -50.
				if (lzKu)
				{
					zostatok = suma - sumauhr;
					zostatokNesplatny = zostatok;
					zostatokSplatny = (__Float)0;
					uhradaNesplatna = sumauhr;
					uhradaSplatna = (__Float)0;

					StavovaZostavaNaplnZostatky(
						pIbaNenulove,
						psumarnazostava,
						5,
						cPoradie + ".splátka",
						zobraz_suma,
						"6",
						state.lrodcis,
						state.lpov_rodcis,
						zostatok,
						zostatokNesplatny,
						zostatokSplatny,
						suma,
						sumaNesplatna,
						sumaSplatna,
						sumauhr,
						uhradaNesplatna,
						uhradaSplatna,
						"StavovaZostavaSplatkyPoplatkyCelkovyVymer");
				}
				else
				{
					// Gives a JASLE-prefixed record with no installments but with payments one
					// installment, so its payments are still reported.
					if (nSplatok == 0 && sumauhr != (__Float)0 && JeJasleOpatrujZaciatok())
						nSplatok = 1;

					var aUhradyArgs = new __Usual[] { oPollish, nSplatok, 0, __Usual._NIL, new __Usual((__Usual)sumauhr, true) };
					aUhrady = (__Array)Priprav_aUhrady(aUhradyArgs);
					// `sumauhr` is read back from slot 4, since `Priprav_aUhrady` receives it in
					// that slot and its updated value is kept.
					sumauhr = (__Float)aUhradyArgs[4];

					// Installment n reads columns `datspl<n>` and `spl<n>`, and its payment from
					// `aUhrady[n-1]`.
					for (int nSplatka = 1; nSplatka <= nSplatok; nSplatka++)
					{
						cPoradie = Core.AllTrim(RT.Str(nSplatka));
						zobraz_suma = (string)oPollish.FIELDGET("datspl" + cPoradie);
						suma = (__Float)oPollish.FIELDGET("spl" + cPoradie);

						// Not yet due when the due date is empty or on or after the cut-off. For
						// JASLE variants, the amount is zeroed only when the date is empty or
						// strictly later, so a date equal to the cut-off keeps its amount but
						// still counts as not due.
						bool nesplatna = RT.Empty(zobraz_suma) || RT.CToD(zobraz_suma) >= (__Date)pdatumdo;

						if (nesplatna)
						{
							sumaNesplatna = suma;
							sumaSplatna = (__Float)0;

							if (JeJasleOpatrujZaciatok() && (RT.Empty(zobraz_suma) || RT.CToD(zobraz_suma) > (__Date)pdatumdo))
								suma = (__Float)0;
						}
						else
						{
							sumaSplatna = suma;
							sumaNesplatna = (__Float)0;
						}

						sumauhr = (__Float)aUhrady[nSplatka - 1];

						// Example: installment 100 with 30 paid gives 70, placed in the due or
						// not-due column to match `nesplatna`.
						zostatok = suma - sumauhr;

						if (nesplatna)
						{
							zostatokNesplatny = zostatok;
							zostatokSplatny = (__Float)0;
							uhradaNesplatna = sumauhr;
							uhradaSplatna = (__Float)0;
						}
						else
						{
							zostatokSplatny = zostatok;
							zostatokNesplatny = (__Float)0;
							uhradaSplatna = sumauhr;
							uhradaNesplatna = (__Float)0;
						}

						StavovaZostavaNaplnZostatky(
							pIbaNenulove,
							psumarnazostava,
							5,
							cPoradie + ".splátka",
							zobraz_suma,
							"6",
							state.lrodcis,
							state.lpov_rodcis,
							zostatok,
							zostatokNesplatny,
							zostatokSplatny,
							suma,
							sumaNesplatna,
							sumaSplatna,
							sumauhr,
							uhradaNesplatna,
							uhradaSplatna);
					}
				}

				oPollish.Skip();
			}

			// This runs after a cancel too, so the function returns true even when the loop
			// stopped early.
			Util.debugwrite(__Usual._NIL,
				"DEBUG_CELKOVÝ_VÝMER",
				"StavovaZostavaSplatkyCelkovyVymer",
				"za SPLATKY",
				(__Usual)("sumarnazostava=" + ((bool)psumarnazostava ? "ANO" : "NIE") + " pDruh=") + pDruh + " predmet=" + RT.StrTran(ppredmet, "'", ""));

			oPollish.Close();

			RT.__InternalSend(G.GOLEAutoObjectTrimel, "CAVO_TaskProgressWindow_Hide", new __Usual[0]);

			return true;
		}
	}
}
