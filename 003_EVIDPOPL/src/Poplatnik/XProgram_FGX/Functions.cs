/*
 * Builds a text report of taxpayers, drawn from evidpopl through the shared EvidStmt subquery,
 * whose summed payment documents are zero while their assessed charge or additional assessment is
 * nonzero, and, when G_ROZDEL is 2, whose fine documents are zero while their fine is nonzero. It
 * seeds the global temp table ##kontrvym, fills its sum columns with correlated UPDATE subqueries
 * and commits after each step. It then selects the matching rows and formats them into the first
 * argument with a totals footer.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

namespace EVIDPOPL
{
	public static partial class Functions
	{
		// Functions for EVIDPOPL

		// ci existuju fyzicky VYMERY k nezaniknutym predpisom
		[ClipperCallingConvention(new string[] { "buf" })]
		public static __Usual Kontrola_vymerov_neex_Poplatky(params __Usual[] x)
		{
			// With the Clipper calling convention the caller's buffer arrives as x[0], and the
			// finally block writes cBuffer back into that slot on every exit.
			int nParams = x == null ? 0 : x.Length;
			__Usual cBuffer = nParams < 1 ? __Usual._NIL : x[0];
			string cStmt;
			SQLSelect oSqlSelect;
			TestOznam oOkno;
			__Float nDoklady_predpis, nDoklady_dovpredpis, nDoklady_p, nDoklady, nPokuta, nRozdielSpolu;
			__Float nRozdiel;

			try
			{
				cStmt = "";
				oOkno = new TestOznam(Global.Functions.oShellOkno);
				oOkno.Show();
				nDoklady_predpis = nDoklady_dovpredpis = nDoklady_p = nDoklady = nPokuta = nRozdielSpolu = 0.0;
				oOkno.info(new __Usual[] { "Kontrola výmerov", "Príprava" });
				// Adds one row per selected rodcis with zeroed columns, so ##kontrvym must already
				// exist and its columns must match this eight-value order.
				cStmt = "insert into ##kontrvym select rodcis,0,0,0,0,0,0,'.F.' from evidpopl where rodcis in (" + Global.Functions.EvidStmt + ")";
				// Any failed statement closes the progress window, rolls back and returns false.
				if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
				{
					oOkno.EndWindow();
					Send(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				Send(Global.Functions.oShellOkno, "Commit");
				oOkno.info(new __Usual[] { "Kontrola výmerov", "Doklady, Splátky" });
				cStmt = "update ##kontrvym ";
				cStmt += " set doklady_predpis=";
				// isnull turns a missing sum into 0 rather than NULL, which the later "=0" and
				// "<>0" tests need, since NULL would make them unknown.
				cStmt += " (select isnull(sum(sumadokl),0) from doklady where " + Global.Functions.G_RokPodmienka + " and rodcis=##kontrvym.rodcis and " + Global.Functions.G_KSPodmienka;
				cStmt += " and DruhPredpisu in ('6') ";
				cStmt += ") ";
				cStmt += " ,doklady_dovpredpis=";
				cStmt += " (select isnull(sum(sumadokl),0) from doklady where " + Global.Functions.G_RokPodmienka + " and rodcis=##kontrvym.rodcis and " + Global.Functions.G_KSPodmienka;
				cStmt += " and DruhPredpisu in ('3') ";
				cStmt += ") ";
				cStmt += " , poplatok= ";
				// The assessed charge is summed from the table named in G_FORMAT[0].
				cStmt = (string)(cStmt + (" (select isnull(sum(p_dan),0) from " + Global.Functions.G_FORMAT[0] + "  where rodcis=##kontrvym.rodcis"));
				cStmt += ") ";
				cStmt += " , dovpredpis= (select isnull(sum(dovpredpis),0) from dovpredpis where " + Global.Functions.G_RokPodmienka + " and rodcis=##kontrvym.rodcis";
				cStmt += " and " + Global.Functions.G_KSPodmienka + ")";

				if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
				{
					oOkno.EndWindow();
					Send(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				Send(Global.Functions.oShellOkno, "Commit");

				oOkno.EndWindow();

				// Fine columns are filled only in this mode, and id_mcasti is compared with
				// G_ROZDEL, which is 2 inside this branch.
				if (Global.Functions.G_ROZDEL == 2)
				{
					cStmt = "update ##kontrvym set doklady_pokuta=";
					cStmt += " (select isnull(sum(sumadokl),0) from doklady where " + Global.Functions.G_RokPodmienka + " and rodcis=##kontrvym.rodcis and " + Global.Functions.G_KSPodmienka;
					cStmt += " and DruhPredpisu in ('8') ";
					cStmt += ") ";
					cStmt += " , pokuta= (select isnull(sum(pokuta),0) from pokuty where " + Global.Functions.G_RokPodmienka + " and rodcis=##kontrvym.rodcis ";
					cStmt += " and " + Global.Functions.G_KSPodmienka + " and id_mcasti=" + XSharp.Core.Functions.AllTrim(Str(Global.Functions.G_ROZDEL));
					cStmt += ") ";
					if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
					{
						oOkno.EndWindow();
						Send(Global.Functions.oShellOkno, "Rollback");
						return false;
					}
					Send(Global.Functions.oShellOkno, "Commit");
				}
				oOkno.EndWindow();

				// Example: doklady_predpis 0, doklady_dovpredpis 0, poplatok 12.00, dovpredpis 0
				// gives a listed row.
				cStmt = "select * from ##kontrvym where ((doklady_predpis+doklady_dovpredpis)=0 and (poplatok+dovpredpis)<>0)";

				if (Global.Functions.G_ROZDEL == 2)
				{
					cStmt += " or (doklady_pokuta=0 and pokuta<>0 )";
				}

				cStmt += " order by rodcis";
				oSqlSelect = new SQLSelect(cStmt, Global.Functions.oSpojenie1);
				oSqlSelect.Execute();
				if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oSqlSelect))
				{
					oOkno.EndWindow();
					return false;
				}
				// BoF and EoF both true means an empty result, so the header and detail lines are
				// skipped.
				if (!((bool)oSqlSelect.BoF && (bool)oSqlSelect.EoF))
				{
					cBuffer = "Kontrola na neexistujúce výmery pre nenulový predpis,dov.predpis a pokutu " + DToC(Today()) + "\r\n";

					cBuffer = cBuffer + "   VS         Doklady             Poplatok           Dov.predpis       Pokuta      Rozdiel\r\n";

					while (!(bool)oSqlSelect.EoF)
					{
						cBuffer = cBuffer + Str(oSqlSelect.FIELDGET(FieldSymbols._rodcis), 6) + "   ";
						// The fine documents join the paid total only when G_ROZDEL is 2.
						nDoklady_p = (__Float)(oSqlSelect.FIELDGET(FieldSymbols._doklady_predpis) + oSqlSelect.FIELDGET(FieldSymbols._doklady_dovpredpis));
						if (Global.Functions.G_ROZDEL == 2)
						{
							nDoklady_p += (__Float)oSqlSelect.FIELDGET(FieldSymbols._doklady_pokuta);
						}
						cBuffer = cBuffer + Str(nDoklady_p, 15, 2) + "   ";
						nDoklady += nDoklady_p;
						cBuffer = cBuffer + Str(oSqlSelect.FIELDGET(FieldSymbols._poplatok), 15, 2) + "   ";
						nDoklady_predpis += (__Float)oSqlSelect.FIELDGET(FieldSymbols._poplatok);
						cBuffer = cBuffer + Str(oSqlSelect.FIELDGET(FieldSymbols._dovpredpis), 15, 2) + "   ";
						nDoklady_dovpredpis += (__Float)oSqlSelect.FIELDGET(FieldSymbols._dovpredpis);
						cBuffer = cBuffer + Str(oSqlSelect.FIELDGET(FieldSymbols._pokuta), 15, 2) + "   ";
						nPokuta += (__Float)oSqlSelect.FIELDGET(FieldSymbols._pokuta);
						// Difference is paid minus assessed, e.g. 0 - (12.00 + 0 + 0) = -12.00.
						// nRozdielSpolu sums these per row.
						nRozdiel = (__Float)((__Usual)nDoklady_p - (oSqlSelect.FIELDGET(FieldSymbols._poplatok) + oSqlSelect.FIELDGET(FieldSymbols._dovpredpis) + oSqlSelect.FIELDGET(FieldSymbols._pokuta)));
						nRozdielSpolu += nRozdiel;
						cBuffer = cBuffer + Str(nRozdiel, 15, 2) + "\r\n";

						oSqlSelect.Skip();
					}
				}
				oSqlSelect.Close();
				// The footer and totals are appended even when no rows matched. With no rows,
				// cBuffer still holds the caller's value, or NIL when no argument was passed.
				cBuffer = cBuffer + XSharp.Core.Functions.Replicate("-", 96) + "\r\n";
				cBuffer = cBuffer + "         ";
				cBuffer = cBuffer + Str(nDoklady, 15, 2) + "   ";
				cBuffer = cBuffer + Str(nDoklady_predpis, 15, 2) + "   ";
				cBuffer = cBuffer + Str(nDoklady_dovpredpis, 15, 2) + "   ";
				cBuffer = cBuffer + Str(nPokuta, 15, 2) + "   ";
				cBuffer = cBuffer + Str(nRozdielSpolu, 15, 2) + "   ";

				// Success returns NIL, while every failure path returns false.
				return __Usual._NIL;
			}
			finally
			{
				if (nParams >= 1)
				{
					// Being in finally, this write-back also happens on the early false returns
					// and on exceptions.
					x[0] = cBuffer;
				}
			}
		}
	}
}
