/*
 * Runs aggregate and detail SELECTs on oSpojenie1 through VO.SQLSelect and hands the results back
 * to Clipper-style callers. SumaUrok builds one SUM query, on urok1 or urok depending on GUrok1,
 * filtered by the year condition, KSPodmienkaPoc and either one rodcis or the EvidStmt subquery,
 * and returns a two-element array. BuildPenaltyRatings reads rows from a caller-named table, joins
 * each column into CRLF-separated strings, stores six of them in G_aPESRozhodnutie and writes the
 * total and three strings back into the caller's argument slots. After each Execute,
 * ShowSelError_xide decides whether to stop early, in some paths after sending Rollback to
 * oShellOkno.
 */
using XSharp;

namespace Utilities {
	public static partial class Functions {
		[XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis", "p_rodcis1" })]
		public static __Usual SumaUrok(params __Usual[] x) {
			// Arguments the caller omits become NIL; a NIL p_rodcis widens the filter to every
			// rodcis returned by EvidStmt.
			int count = x == null ? 0 : x.Length;
			__Usual p_rodcis = count >= 1 ? x[0] : __Usual._NIL;
			__Usual p_rodcis1 = count >= 2 ? x[1] : __Usual._NIL;
			// Defaults to {0, 0}, which is returned unchanged on a query error or when a SUM comes
			// back NULL.
			__Array aUrok = new __Array(new __Usual[] { 0, 0 });
			VO.SQLSelect oSel = null;
			__Usual cSql = "";
			__Usual cMonitor = (__Usual)("****SumaUrok(p_rodcis)");
			MONITOR(cMonitor, p_rodcis);
			if (Global.Functions.GUrok1) {
				cSql = "select PenaleSuma=sum(sumapen),PoplSuma=sum(zvysok) from urok1";
				cSql += " where " + Global.Functions.G_RokPodmienka + " and (" + KSPodmienkaPoc() + ")";
				// The rodcis1 filter exists only in the urok1 branch.
				if (p_rodcis1 != __Usual._NIL) {
					cSql += " and rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis1));
				}
				if (p_rodcis == __Usual._NIL) {
					cSql += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
				} else {
					cSql += " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
				}
				// G_ROK is a string parsed with Val; from 2013 on, with G_DANZNEHN set and
				// G_ROZDEL positive, a ks1 filter is added. G_ROZDEL 2 or 31 both give "in
				// (2,31)", while for example 5 gives " and ks1=5".
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN && (Global.Functions.G_ROZDEL > 0)) {
					if (Global.Functions.G_ROZDEL == 2 || Global.Functions.G_ROZDEL == 31) {
						cSql += " and ks1  in (2,31)";
					} else {
						cSql += " and ks1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
					}
				}
				oSel = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
				oSel.Execute();
				// A false result from ShowSelError_xide means the select failed.
				if (!(bool)ShowSelError_xide(false, false, oSel)) {
					XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback");
					return aUrok;
				}
				// SUM over no matching rows yields NULL, so this check keeps the default 0.
				if (oSel.FIELDGET(ControlSymbols._penalesuma) != __Usual._NIL) {
					aUrok[0] = oSel.FIELDGET(ControlSymbols._penalesuma);
				}
				if (oSel.FIELDGET(ControlSymbols._poplsuma) != __Usual._NIL) {
					aUrok[1] = oSel.FIELDGET(ControlSymbols._poplsuma);
				}
				oSel.Close();
			} else {
				cSql = "select sum(urokcelkom) as urokcelkom,sum(urokzvysok) as urokzvysok from urok";
				cSql += " where " + Global.Functions.G_RokPodmienka + " and (" + KSPodmienkaPoc() + ")";
				if (p_rodcis == __Usual._NIL) {
					cSql += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
				} else {
					cSql += " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
				}
				oSel = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
				oSel.Execute();
				if (!(bool)ShowSelError_xide(false, false, oSel)) {
					return aUrok;
				}
				// Only urokcelkom is tested; element 1 is then copied from the InterestHigh field
				// whatever it holds.
				if (oSel.FIELDGET(ControlSymbols._urokcelkom) != __Usual._NIL) {
					aUrok[0] = oSel.FIELDGET(ControlSymbols._urokcelkom);
					aUrok[1] = oSel.FIELDGET(ControlSymbols.InterestHigh);
				}
				oSel.Close();
			}
			return aUrok;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "aObjekt", "pPodm", "Suma", "pPocetPreVymer", "pSadzbaPreVymer", "pSumaPreVymer" })]
		public static __Usual BuildPenaltyRatings(params __Usual[] x) {
			int count = x == null ? 0 : x.Length;
			__Usual aObjekt = count >= 1 ? x[0] : __Usual._NIL;
			__Usual pPodm = count >= 2 ? x[1] : __Usual._NIL;
			__Usual Suma = count >= 3 ? x[2] : __Usual._NIL;
			__Usual pPocetPreVymer = count >= 4 ? x[3] : __Usual._NIL;
			__Usual pSadzbaPreVymer = count >= 5 ? x[4] : __Usual._NIL;
			__Usual pSumaPreVymer = count >= 6 ? x[5] : __Usual._NIL;
			int i = 0;
			int pPocetP = 0;
			__Float pSadzba = 0;
			__Float pPredpis = 0;
			__Usual cSql = "";
			VO.SQLSelect oSel = null;
			__Float pSaldoZnPes = 0;
			string cZnamka = "";
			string cDatumOD = "";
			string cDatumDO = "";
			string cDruh = "";
			string cDrzanie = "";
			string pZnamka = "";
			string pDatumOD = "";
			string pDatumDO = "";
			string pDruh = "";
			string pDrzanie = "";
			string pPenUrok = "";
			try {
				// aObjekt and pPodm are inserted as raw SQL text, so the caller supplies a table
				// name and a complete condition.
				cSql = "select porcis,predpis,sadzba,znamka,datumod,datumdo,druh,drzanie_od,ulava from " + aObjekt + " where " + pPodm;
				// Rows are ordered by znamka and then by datumod converted with style 103, which
				// reads it as dd/mm/yyyy.
				cSql += " order by znamka,convert(datetime,datumod,103)";
				oSel = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
				oSel.Execute();
				if (!(bool)ShowSelError_xide(false, false, oSel)) {
					XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				// Both flags set means no rows; returning true leaves G_aPESRozhodnutie untouched
				// and the finally block hands back the incoming output values.
				if ((bool)oSel.EoF && (bool)oSel.BoF) {
					oSel.Close();
					return true;
				}
				i = 0;
				while (!(bool)oSel.EoF) {
					i++;
					pPocetP = (int)oSel.FIELDGET(ControlSymbols._porcis);
					pSadzba = (__Float)oSel.FIELDGET(ControlSymbols.Rate);
					pPredpis = (__Float)oSel.FIELDGET(ControlSymbols._predpis);
					cZnamka = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols.Brand));
					cDatumOD = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._datumod));
					cDatumDO = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._datumdo));
					cDrzanie = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._drzanie_od));
					cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols.Kind));
					// The first row starts each string and later rows append CRLF plus their
					// value, so two rows with znamka A and B give "A\r\nB".
					if (i == 1) {
						pZnamka = cZnamka;
						pDatumOD = cDatumOD;
						pDatumDO = cDatumDO;
						pDruh = cDruh;
						pDrzanie = cDrzanie;
						// Str(…, 12, 2) pads to width 12 with two decimals, keeping the amount
						// lines aligned; the rate uses width 6.
						pPenUrok = XSharp.RT.Functions.Str(oSel.FIELDGET(ControlSymbols._ulava), 12, 2);
						pPocetPreVymer = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocetP));
						pSadzbaPreVymer = XSharp.RT.Functions.Str(pSadzba, 6, 2);
						pSumaPreVymer = XSharp.RT.Functions.Str(pPredpis, 12, 2);
					} else {
						pZnamka = pZnamka + "\r\n" + cZnamka;
						pDatumOD = pDatumOD + "\r\n" + cDatumOD;
						pDatumDO = pDatumDO + "\r\n" + cDatumDO;
						pDruh = pDruh + "\r\n" + cDruh;
						pDrzanie = pDrzanie + "\r\n" + cDrzanie;
						pPenUrok = pPenUrok + "\r\n" + XSharp.RT.Functions.Str(oSel.FIELDGET(ControlSymbols._ulava), 12, 2);
						pPocetPreVymer = pPocetPreVymer + "\r\n" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocetP));
						pSadzbaPreVymer = pSadzbaPreVymer + "\r\n" + XSharp.RT.Functions.Str(pSadzba, 6, 2);
						pSumaPreVymer = pSumaPreVymer + "\r\n" + XSharp.RT.Functions.Str(pPredpis, 12, 2);
					}
					// The running total of predpis becomes Suma.
					pSaldoZnPes += pPredpis;
					oSel.Skip();
				}
				oSel.Close();
				Suma = pSaldoZnPes;
				Global.Functions.G_aPESRozhodnutie[0] = pZnamka;
				Global.Functions.G_aPESRozhodnutie[1] = pDatumOD;
				Global.Functions.G_aPESRozhodnutie[2] = pDatumDO;
				Global.Functions.G_aPESRozhodnutie[3] = pDruh;
				Global.Functions.G_aPESRozhodnutie[4] = pDrzanie;
				Global.Functions.G_aPESRozhodnutie[5] = pPenUrok;
			} finally {
				// Writes outputs back only into the slots the caller actually passed, so they act
				// as by-reference results; because this is a finally block it also runs on the
				// early returns.
				if (count >= 3) {
					x[2] = Suma;
					if (count >= 4) {
						x[3] = pPocetPreVymer;
						if (count >= 5) {
							x[4] = pSadzbaPreVymer;
							if (count >= 6) {
								x[5] = pSumaPreVymer;
							}
						}
					}
				}
			}
			return true;
		}
	}
}
