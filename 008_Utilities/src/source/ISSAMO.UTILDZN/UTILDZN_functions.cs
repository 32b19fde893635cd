/*
 * Moves a record, found by the tmst value of a late-bound server's current row, to a rodcis chosen
 * in a dialog. It copies priezvisko and prav from evidpopl and, for some tables, renumbers the
 * matching rows in a sub_ table, then journals and commits. A second routine fills two parallel
 * global arrays. Every statement, Commit, Rollback and journal call goes by method name to
 * Global.Functions.oShellOkno. G_ROK and G_DANZNEHN decide which path runs, and text values are
 * embedded in SQL through QuoteSqlText.
 */
using System;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
#pragma warning disable 1591

namespace Utilities
{ 
public static partial class Functions
{
	/// <summary>
	/// Arguments are positional: x[0] is the table name, x[2] the window that receives follow-up
	/// messages and x[3] the server whose row supplies tmst, RecCount and rodcis. Missing trailing
	/// arguments become NIL. It returns NIL when P_RODCIS is empty or the number is not found, and
	/// returns pSelf after a failed statement in the newer path.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"p_format", "prodcis", "pSELF", "pserver"})] 
		public static __Usual ChangeOwnerDzn(params __Usual[] x) {
			int nArgs = x == null ? 0 : x.Length;
			__Usual p_format = nArgs < 1 ? __Usual._NIL : x[0];
			__Usual pSelf = nArgs < 3 ? __Usual._NIL : x[2];
			__Usual pServer = nArgs < 4 ? __Usual._NIL : x[3];
			__Array G_UVA_SPLATKOV;
			VO.SQLSelect oSelect;
			Dialog dlg;
			string cPriezvisko = "";
			string cPrav = "";
			string cTable = "";
			int nRecCount;
			int nSplatok;
			int nSubCount;
			int nPocet;
			int nSubSplatok;
			int nRodCis1;
			int nPorCis;
			int nId;
			int nRozdelOld;
			uint nCnt;
			
			bool lOk;
			string cSql = "";
			string pHeslo = "";
			string cTmst = "";
			
			// RecCount decides at the end whether the window gets _Návrat (one record) or is
			// reopened. tmst selects the row in every update below.
			nRecCount = (int)RT.IVarGet(__Usual.ToObject(pServer), "RecCount");
			
			cTmst = (string)RT.IVarGet(__Usual.ToObject(pServer), "tmst");
			
			// P_RODCIS is read as soon as Show returns, and an empty value ends the method before
			// any statement runs.
			dlg = new Dialog(new __Usual[] { pSelf });
			dlg.Origin = AsUsual(new VO.Point(70, 65));
			dlg.Show();
			if (RT.Empty(dlg.P_RODCIS))
				return __Usual._NIL;
			nSplatok = dlg.P_RODCIS;
			// In the newer path a rodcis is accepted only if it is listed in G_DBESKRATKA with ks
			// '02' and the current G_ROZDEL.
			if (RT.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
			{
				pHeslo = (string)p_format;
				cSql = "select priezvisko,prav from evidpopl where rodcis=" + RT.Str(nSplatok);
				cSql += " and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='02' and rozdel=" + Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL)) + ")";
				oSelect = new VO.SQLSelect(cSql, AsUsual(Global.Functions.oSpojenie1));
				oSelect.Execute();
				ShowSelError_xide(false, false, AsUsual(oSelect));
				// BoF and EoF together mean the select returned no row.
				if ((bool)oSelect.BoF && (bool)oSelect.EoF)
				{
					LateSend(ShellWindow(), "WarningMessage", RT.Str(nSplatok, 5), "Var.symbol neexistuje v " + pHeslo);
					oSelect.Close();
					return __Usual._NIL;
				}
				cPriezvisko = (string)oSelect.FIELDGET(ControlSymbols._priezvisko);
				cPrav = (string)oSelect.FIELDGET(ControlSymbols._prav);
				oSelect.Close();
				cSql = "update " + pHeslo + " set rodcis=" + Core.AllTrim(RT.Str(nSplatok)) + ",priezvisko='" + QuoteSqlText(cPriezvisko) + "',prav='" + QuoteSqlText(cPrav) + "'";
				// For these three tables the row gets the next rodcis1 under its new rodcis, and
				// other tables get the next pov_rodcis. The subquery yields 0 when no row exists,
				// otherwise the maximum plus 1, so existing values 0 and 1 give 2.
				if (RT.__StringEquals(pHeslo, Global.Functions.G_DBPES) || RT.__StringEquals(pHeslo, Global.Functions.G_DBAUTPRED) || RT.__StringEquals(pHeslo, Global.Functions.G_DBAUTNEVYH))
				{
					cSql += ",rodcis1=(select case when max(rodcis1) is null then 0 else max(rodcis1)+1 end from " + pHeslo + " where rodcis=" + Core.AllTrim(RT.Str(nSplatok)) + ")";
				}
				else
				{
					cSql += ",pov_rodcis=(select case when max(pov_rodcis) is null then 0 else max(pov_rodcis)+1 end from " + pHeslo + " where rodcis=" + Core.AllTrim(RT.Str(nSplatok)) + ")";
				}
				cSql += " where tmst='" + QuoteSqlText(cTmst) + "'";
				lOk = (bool)LateSend(ShellWindow(), "StmtExec", cSql);
				if (!lOk)
				{
					LateSend(ShellWindow(), "Rollback");
					return pSelf;
				}
				// Tables other than the three finish here, and only the three go on to the sub_
				// table.
				if (!(RT.__StringEquals(pHeslo, Global.Functions.G_DBPES) || RT.__StringEquals(pHeslo, Global.Functions.G_DBAUTPRED) || RT.__StringEquals(pHeslo, Global.Functions.G_DBAUTNEVYH)))
				{
					LateSend(ShellWindow(), "P_Zurnal", cTmst, Global.Functions.CCODE, RT.IVarGet(__Usual.ToObject(pServer), "rodcis"), "U", "Z", p_format, nSplatok);
					LateSend(ShellWindow(), "Commit");
					if (nRecCount == 1)
						LateSend(pSelf, "_Návrat");
					else
						LateSend(pSelf, "ReOpenDzNOkno");
					return pSelf;
				}
				
				cTable = "sub_" + pHeslo;
				// Renumbering starts from the rows already under the target rodcis, for example
				// max rodcis1 4 and max porcis 2. With no such rows both starts are 0.
				nSubCount = (int)SelectPocet(cTable, "rodcis=" + Core.AllTrim(RT.Str(nSplatok)));
				if (nSubCount > 0)
				{
					nRodCis1 = (int)SelectValueNumeric(cTable, "max(rodcis1) as maxrodcis1", "rodcis=" + Core.AllTrim(RT.Str(nSplatok)));
					nPorCis = (int)SelectValueNumeric(cTable, "max(porcis) as maxporcis", "rodcis=" + Core.AllTrim(RT.Str(nSplatok)));
				}
				else
				{
					nRodCis1 = 0;
					nPorCis = 0;
				}
				nPocet = (int)SelectPocet(cTable, "tmst='" + QuoteSqlText(cTmst) + "'");
				if (nPocet > 0)
				{
					// This update is committed at once, while the renumbering below is committed
					// only by the final Commit.
					cSql = "update sub_" + pHeslo + " set rodcis=" + Core.AllTrim(RT.Str(nSplatok)) + ",priezvisko='" +
						QuoteSqlText(cPriezvisko) + "'";
					cSql += " where tmst='" + QuoteSqlText(cTmst) + "'";
					lOk = (bool)LateSend(ShellWindow(), "StmtExec", cSql);
					if (!lOk)
					{
						LateSend(ShellWindow(), "Rollback");
						return pSelf;
					}
					LateSend(ShellWindow(), "Commit");
					// Ordering by porcis after rodcis keeps rows with the same old porcis
					// adjacent, which the grouping in the loop depends on.
					cSql = "select * from sub_" + pHeslo + " where tmst='" + QuoteSqlText(cTmst) + "' order by rodcis,porcis,id";
					oSelect = new VO.SQLSelect(cSql, AsUsual(Global.Functions.oSpojenie1));
					oSelect.Execute();
					if ((bool)!ShowSelError_xide(false, false, AsUsual(oSelect)))
						return pSelf;
					G_UVA_SPLATKOV = new __Array(new __Usual[0]);
					while (!(bool)oSelect.EoF)
					{
						// Each entry holds rodcis, porcis and id, which the loop reads back by
						// zero-based index 1 for porcis and 2 for id.
						RT.AAdd(G_UVA_SPLATKOV, (__Usual)new __Array(new __Usual[] { oSelect.FIELDGET(ControlSymbols._rodcis), oSelect.FIELDGET(ControlSymbols._porcis), oSelect.FIELDGET(ControlSymbols.Id) }));
						oSelect.Skip();
					}
					oSelect.Close();
					
					nCnt = 1;
					
					// Each row gets the next rodcis1, but porcis advances only when the following
					// row's old porcis differs, so rows that shared an old porcis share a new one.
					// With starts 4 and 2 and old porcis 1, 1, 3, rodcis1 becomes 5, 6, 7 and
					// porcis becomes 3, 3, 4.
					while (nCnt <= RT.Len((__Usual)G_UVA_SPLATKOV))
					{
						nId = (int)((__Array)G_UVA_SPLATKOV[(int)nCnt - 1])[2];
						nRozdelOld = (int)((__Array)G_UVA_SPLATKOV[(int)nCnt - 1])[1];
						cSql = "update sub_" + pHeslo + " set rodcis1=" + Core.AllTrim(RT.Str(nRodCis1 + 1));
						cSql += ",porcis=" + Core.AllTrim(RT.Str(nPorCis + 1));
						cSql += " where id=" + Core.AllTrim(RT.Str(nId));
						lOk = (bool)LateSend(ShellWindow(), "StmtExec", cSql);
						if (!lOk)
						{
							LateSend(ShellWindow(), "Rollback");
							return pSelf;
						}
						nRodCis1 += 1;
						if (RT.Len((__Usual)G_UVA_SPLATKOV) >= nCnt + 1)
							nSubSplatok = (int)((__Array)G_UVA_SPLATKOV[(int)nCnt])[1];
						else
							nSubSplatok = 0;
						// When there is no next row, or its porcis is 0, nPorCis does not advance.
						if (nSubSplatok > 0 && nSubSplatok != nRozdelOld)
							nPorCis += 1;
						++nCnt;
					}
				}
			}
			else
			{
				// In the older path the number must exist in G_DBESKRATKA under the first G_INDKS
				// code, and rozdel is not checked.
				cSql = "select priezvisko,prav from evidpopl where rodcis=" + RT.Str(nSplatok);
				cSql = (string)((__Usual)cSql + ((__Usual)(" and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='") + Global.Functions.G_INDKS[0] + (__Usual)"')"));
				oSelect = new VO.SQLSelect(cSql, AsUsual(Global.Functions.oSpojenie1));
				oSelect.Execute();
				ShowSelError_xide(false, false, AsUsual(oSelect));
				if ((bool)oSelect.BoF && (bool)oSelect.EoF)
				{
					LateSend(ShellWindow(), "WarningMessage", RT.Str(nSplatok, 7), "Var.symbol neexistuje v evidencii dane z nehnuteľností");
					oSelect.Close();
					return __Usual._NIL;
				}
				cPriezvisko = (string)oSelect.FIELDGET(ControlSymbols._priezvisko);
				cPrav = (string)oSelect.FIELDGET(ControlSymbols._prav);
				oSelect.Close();
				cSql = (string)((__Usual)"update " + p_format + (__Usual)" set rodcis=" + (__Usual)Core.AllTrim(RT.Str(nSplatok)));
				cSql += ",priezvisko='" + QuoteSqlText(cPriezvisko) + "'";
				cSql += ",prav='" + QuoteSqlText(cPrav) + "'";
				cSql += " where tmst='" + QuoteSqlText(cTmst) + "'";
				lOk = (bool)LateSend(ShellWindow(), "StmtExec", cSql);
				if (!lOk)
				{
					LateSend(ShellWindow(), "Rollback");
					return __Usual._NIL;
				}
				// The owner change is committed before AktPocetSplatok, so the Rollback after a
				// failed recount only reaches work done after this point.
				LateSend(ShellWindow(), "Commit");
				
				if ((bool)!LateSend(ShellWindow(), "AktPocetSplatok", Core.AllTrim(RT.Str(nSplatok))))
				{
					LateSend(pSelf, "WarningMessage", "Chyba pri aktualizácii splátok", "Je nutný prepočet splátok");
					LateSend(ShellWindow(), "Rollback");
					return __Usual._NIL;
				}
			}
			// Both paths meet here. The change is journaled with the server's old rodcis and the
			// new number, then committed, and more than one record reopens the list through
			// SP4_ReOpenDzNOkno.
			LateSend(ShellWindow(), "P_Zurnal", cTmst, Global.Functions.CCODE, RT.IVarGet(__Usual.ToObject(pServer), "rodcis"), "U", "Z", p_format, nSplatok);
			LateSend(ShellWindow(), "Commit");
			if (nRecCount == 1)
				LateSend(pSelf, "_Návrat");
			else
				SP4_ReOpenDzNOkno(__Usual._NIL, cTmst, pSelf);
			return __Usual._NIL;
		}

		/// <summary>
		/// Rebuilds G_CIS_ROZNE and G_FLIMIT as parallel arrays holding one trimmed popis and its
		/// poplatok per row for G_KSYMBOL, sorted by popis. The table name takes the G_ROK suffix
		/// except for 2011, so 2015 reads SpravPop_cisel2015. Both arrays are reset first, so a
		/// select error leaves them empty.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static __Usual NaplnComboPopis(params __Usual[] x) {
			VO.SQLSelect oSelect; string popis = "";
			string cSql = "";
			int nLimit;
			Global.Functions.G_CIS_ROZNE = new __Array(new __Usual[0]);
			Global.Functions.G_FLIMIT = new __Array(new __Usual[0]);
			cSql = "select * from SpravPop_cisel" + (!RT.__StringEquals(Global.Functions.G_ROK, "2011") ? Global.Functions.G_ROK : "") + " where ks='" + Global.Functions.G_KSYMBOL + "' order by popis";
			oSelect = new VO.SQLSelect(cSql, AsUsual(Global.Functions.oSpojenie1));
			oSelect.Execute();
			if ((bool)!ShowSelError_xide(false, false, AsUsual(oSelect)))
				return __Usual._NIL;
			if (!(bool)oSelect.EoF)
			{
				while (!(bool)oSelect.EoF)
				{
					popis = Core.AllTrim((string)oSelect.FIELDGET(ControlSymbols._popis));
					RT.AAdd(Global.Functions.G_CIS_ROZNE, popis);
					nLimit = (int)oSelect.FIELDGET(ControlSymbols._poplatok);
					RT.AAdd(Global.Functions.G_FLIMIT, nLimit);
					oSelect.Skip();
				}
			}
			oSelect.Close();
			return __Usual._NIL;
		} 

		private static __Usual AsUsual(object value) {
			return new __Usual(value);
		}

		private static __Usual ShellWindow() {
			return AsUsual(Global.Functions.oShellOkno);
		}

		/// <summary>
		/// Calls the named method on a late-bound target with the given arguments and returns
		/// whatever that method returns.
		/// </summary>
		private static __Usual LateSend(__Usual target, string method, params __Usual[] args) {
			return RT.__InternalSend(target, method, args);
		}

		/// <summary>
		/// Doubles each single quote so the text can sit inside a quoted SQL literal, so a'b
		/// becomes a''b, and null becomes an empty string.
		/// </summary>
		private static string QuoteSqlText(string value) {
			return value == null ? "" : value.Replace("'", "''");
		}

	}
}
