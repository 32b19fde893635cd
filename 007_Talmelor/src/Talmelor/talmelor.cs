/*
 * Rebuilds a report table of contracts, one row per contract plus extra continuation rows. It
 * empties the target table, or creates it when the delete fails. It can ask the user to choose a
 * pov_ucel value. It warns about nedopl and dovpredpis rows that are not tied to a contract and
 * runs a pairing check. It then walks the contracts ordered by priezvisko and tmst. For each
 * contract it gathers payments, nedopl amounts and nedopl payments and inserts the rows. All
 * statements, commits and rollbacks go through oShellOkno, and all selects go through oSpojenie1.
 */
using System;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{ 
	public static partial class Functions
	{ 
		/// <summary>
		/// Returns NIL when the table can be neither emptied nor created, false when a query fails,
		/// an insert fails or the user stops, and true when every contract row was written.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
		public static __Usual BuildContractStatement(params __Usual[] x)
		{ 
			// Holds the rodcis of the current contract in lrodcis; the code block used in the
			// AScan at the top of the loop reads it through MatchesValueCode.
			var rodcisLookup = new RodcisLookup();
			var cStmt = "";
			var cSql = "";
			var cStmt1 = "";
			var cExe = "";
			var lzBP1 = default(bool);
			// First element of G_INDKS, used as the ks or kspopl filter in every nedopl,
			// dovpredpis and payment query below.
			var cStmt_VS = (string)Global.Functions.G_INDKS[0];
			SQLSelect oSQL1;
			SQLSelect oSQL2;
			SQLSelect oSQLEvid;
			SQLSelect oRPqa;
			var ln = 0;
			var nRiadok = 0;
			var ss = 0;
			__Usual nSpolu = 0;
			var nDlzka = 0;
			var aSuma = new __Array();
			var aDatUhradaOd = new __Array();
			var aSumaStrNedopl = new __Array();
			var aDatUhradaNedopl = new __Array();
			var aSumaNedopl = new __Array();
			var aRokNedopl = new __Array();
			var aDatUhradaNedoplDo = new __Array();
			var aDatUhradaNedoplOd = new __Array();
			var i = 0;
			var nRodcis1 = 0;
			var cPopl = "";
			var cUlica = "";
			var cVs = "";
			__Array aRodcisEvid;
			__Array aSplitterEvid;
			__Array aMenoEvid;
			object oDialog;
			var nRun = 0;
			var lNedopl = false;
			var lDovPredpis = false;
			// The comparison runs on the lowered value, so it ignores case; only the value
			// zmluvybp1 selects the zmluvyzostbp1 table.
			lzBP1 = RT.__StringEquals(Core.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp1");
			if (lzBP1)
			{ 
				cStmt1 = "zmluvyzostbp1";
			}
			else
			{ 
				cStmt1 = "zmluvyzostbp";
			}
			// Cleared so that, when the pov_ucel dialog is not shown, the contract query adds no
			// pov_ucel filter.
			Global.Functions.G_PRE_PRENOS1 = "";
			cStmt = "delete from " + cStmt1;
			// When the delete fails, the code rolls back and builds the table with CREATE TABLE,
			// so a failed delete leads to creation.
			if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cStmt, false))
			{ 
			}
			else
			{ 
				RT.Send(Global.Functions.oShellOkno, "Rollback");
				cStmt = "create table dbo." + cStmt1 + " (";
				cStmt += "[por_cis] [int] NOT NULL,";
				cStmt += "[rodcis] [int] NOT NULL,";
				cStmt += "[varsym] [char](10) NOT NULL,";
				cStmt += "[poplatnik] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[ulica] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[rozhod] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[spos_uhrady] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				// The platnod and platndo columns exist only when the format is exactly zmluvybp.
				// Every insert below repeats this test so that the number of values matches the
				// columns.
				if (RT.__StringEquals(Core.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
				{ 
					cStmt += "[platnod] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
					cStmt += "[platndo] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				}
				cStmt += "[dan] [numeric](14, 2) NOT NULL,";
				cStmt += "[uhrady] [numeric](14, 2) NOT NULL,";
				cStmt += "[datuhr] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[roknedopl] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[nedopl] [numeric](14, 2) NOT NULL,";
				cStmt += "[roknedoplp] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[nedoplp] [numeric](14, 2) NOT NULL,";
				cStmt += "[uhr_nedopl] [numeric](14, 2) NOT NULL,";
				cStmt += "[datuhr_nedopl] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[saldo] [char](14) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
				cStmt += "[saldo1] [numeric](14, 2) NOT NULL";
				cStmt += ")";
				if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
				{ 
				}
				else
				{ 
					RT.Send(Global.Functions.oShellOkno, "Rollback");
					return __Usual._NIL;
				}
			}
			// Commits the emptied or new table before any dialog or check, so the table stays
			// empty even if the user stops later.
			RT.Send(Global.Functions.oShellOkno, "Commit");
			Util.NaplnG_Zmluvy();
			// The pov_ucel dialog appears only when G_ZMLUVY has more than one entry. The choice
			// všetky becomes an empty string, which means no filter, and the result is also copied
			// to G_TALMELOR_RP2HLAV.
			if (RT.Len(Global.Functions.G_ZMLUVY) > 1)
			{ 
				oDialog = new DialogPredmetPribevex(Global.Functions.oShellOkno);
				RT.IVarPut(oDialog, "Caption", "Zadaj miesto nájmu");
				RT.Send(oDialog, "NaplnBox");
				RT.Send(oDialog, "show");
				if (RT.__StringEquals(Global.Functions.G_PRE_PRENOS1, "všetky"))
				{ 
					Global.Functions.G_PRE_PRENOS1 = "";
				}
				Global.Functions.G_TALMELOR_RP2HLAV = Global.Functions.G_PRE_PRENOS1;
			}
			// Finds nedopl rows for the year condition and ks that belong to the EvidStmt set. It
			// keeps those whose rodcis2 is null or matches no rodcis1 of a contract with the same
			// rodcis.
			cSql = "select rodcis,priezvisko,rodcis2 from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + SqlText(cStmt_VS) + "'";
			cSql += " and (rodcis2 is null ";
			cSql += " or convert(int,rodcis2) not IN (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=nedopl.rodcis))";
			cSql += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
			oRPqa = new SQLSelect(cSql, Global.Functions.oSpojenie1);
			oRPqa.Execute();
			if (!(bool)Util.ShowSelError_xide(false, false, oRPqa))
			{ 
				return false;
			}
			// BoF and EoF both true means the select returned no rows, so nothing is listed.
			if ((bool)oRPqa.BoF && (bool)oRPqa.EoF)
			{ 
			}
			else
			{ 
				lNedopl = true;
				while (!(bool)oRPqa.EoF)
				{ 
					// Appends one text line per unmatched row to cVs; both lists share this
					// buffer.
					cVs = cVs + "Nedoplatok Rodcis:" + RT.Str(oRPqa.FIELDGET(FieldNames._rodcis), 5) + "  Rodcis2:" + Core.AllTrim(RT.Str(oRPqa.FIELDGET(FieldNames._rodcis2))) + "\n";
					oRPqa.Skip();
				}
				oRPqa.Close();
			}
			// Same check as for nedopl, applied to dovpredpis.
			cSql = "select rodcis,priezvisko,rodcis2 from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + SqlText(cStmt_VS) + "'";
			cSql += " and (rodcis2 is null ";
			cSql += " or convert(int,rodcis2) not IN (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=dovpredpis.rodcis))";
			cSql += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
			oRPqa = new SQLSelect(cSql, Global.Functions.oSpojenie1);
			oRPqa.Execute();
			if (!(bool)Util.ShowSelError_xide(false, false, oRPqa))
			{ 
				return false;
			}
			if ((bool)oRPqa.BoF && (bool)oRPqa.EoF)
			{ 
			}
			else
			{ 
				lDovPredpis = true;
				while (!(bool)oRPqa.EoF)
				{ 
					cVs = cVs + "Dov.predpis Rodcis:" + RT.Str(oRPqa.FIELDGET(FieldNames._rodcis), 5) + "  Rodcis2:" + Core.AllTrim((string)oRPqa.FIELDGET(FieldNames._rodcis2)) + "\n";
					oRPqa.Skip();
				}
				oRPqa.Close();
			}
			// When either list is non-empty, the text is written to nedopl2.txt under G_TEMP_TXT
			// and opened in notepad. A run result from 1 to 32 is reported as an error; 0 is not.
			if (lNedopl || lDovPredpis)
			{ 
				Core.MemoWrit(Global.Functions.G_TEMP_TXT + "\\nedopl2.txt", cVs);
				cExe = "notepad " + Global.Functions.G_TEMP_TXT + "\\nedopl2.txt";
				nRun = (int)RT.Send(RT.IVarGet(Global.Functions.oShellOkno, "Owner"), "run", cExe);
				if (nRun > 0 && nRun <= 32)
				{ 
					Util.OZT(cExe, "Chyba");
				}
				// Declining stops the build with false, leaving the table empty.
				if (!(bool)Util.OznamOtazka("Upozornenie", "Tabuľka nedoplatkov alebo dov.predpisov obsahuje nepriradené nedoplatky alebo " + "dov.predpisy, chceš pokračovať?"))
				{ 
					return false;
				}
			}
			// The pairing check runs whether or not unmatched rows were found; a false result only
			// asks the user and does not stop the build on its own.
			if (!(bool)RT.Send(Global.Functions.oEvidOkno, "Rôzne_Kontrola_párovania", true))
			{ 
				if (!(bool)Util.OznamOtazka("Upozornenie", "Kontrola párovania zistila chyby párovania, " + "chceš pokračovať?"))
				{ 
					return false;
				}
			}
			Global.Functions.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");
			// Loads evidpopl rows only for rodcis values present in the contract table.
			cSql = "select rodcis,meno,titul,prav,ulica,nazov from evidpopl where " + "rodcis in (select rodcis from  " + (string)Global.Functions.G_FORMAT[0] + " )";
			oSQLEvid = new SQLSelect(cSql, Global.Functions.oSpojenie1);
			oSQLEvid.Execute();
			if (!(bool)Util.ShowSelError_xide(false, false, oSQLEvid))
			{ 
				return false;
			}
			// Three lookup tables are built from the same result, rewinding with GoTop between
			// them. Row k therefore holds (rodcis, meno), (prav, titul) and (ulica, nazov) of the
			// same evidpopl row, and one index ss serves all three.
			aRodcisEvid = (__Array)oSQLEvid.GetLookupTable(oSQLEvid.RecCount, FieldNames._rodcis, FieldNames._meno);
			oSQLEvid.GoTop();
			aSplitterEvid = (__Array)oSQLEvid.GetLookupTable(oSQLEvid.RecCount, FieldNames._prav, FieldNames._titul);
			oSQLEvid.GoTop();
			aMenoEvid = (__Array)oSQLEvid.GetLookupTable(oSQLEvid.RecCount, FieldNames._ulica, FieldNames._nazov);
			oSQLEvid.Close();
			// Contracts are limited to the EvidStmt set and, when one was chosen, to the selected
			// pov_ucel.
			cSql = "select * from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
			if (!RT.Empty(Global.Functions.G_PRE_PRENOS1))
			{ 
				cSql = cSql + " and  pov_ucel='" + SqlText(Global.Functions.G_PRE_PRENOS1) + "'";
			}
			cSql = cSql + " order by priezvisko,tmst";
			oSQL1 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
			oSQL1.Execute();
			if (!(bool)Util.ShowSelError_xide(false, false, oSQL1))
			{ 
				return false;
			}
			// Each pass writes one contract's main row and any continuation rows, then commits.
			while (!(bool)oSQL1.EoF)
			{ 
				nRiadok = nRiadok + 1;
				Global.Functions.oInfoOkno.info(RT.Str(nRiadok, 5), "Celková zostava");
				// nSpolu starts as the contract's spolu and later gains the zvysok of every
				// matching nedopl row; it ends up in the saldo columns.
				nSpolu = oSQL1.FIELDGET(FieldNames._spolu);
				rodcisLookup.lrodcis = (int)oSQL1.FIELDGET(FieldNames._rodcis);
				nRodcis1 = (int)oSQL1.FIELDGET(FieldNames._rodcis1);
				cPopl = Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._priezvisko));
				// AScan gives the 1-based index of the first lookup row whose first element equals
				// lrodcis, or 0 when none does. A missing rodcis stops the whole build, and
				// contracts committed earlier stay in the table.
				ss = (int)RT.AScan(aRodcisEvid, new CodeBlock(new Evaluator<__Usual, __Usual>(rodcisLookup.MatchesValueCode), "{|x|x[1]=lrodcis}"));
				if (ss == 0)
				{ 
					Util.OZT(rodcisLookup.lrodcis, "Neexistuje v EvidPopl");
					return false;
				}
				// When prav equals .F. under inexact comparison, meno and titul are appended,
				// giving "<priezvisko> <meno>,<titul>".
				if (__Usual.__InexactEquals(aSplitterEvid[ss - 1][0], ".F."))
				{ 
					cPopl = cPopl + " " + Core.AllTrim((string)aRodcisEvid[ss - 1][1]);
					cPopl = cPopl + "," + Core.AllTrim((string)aSplitterEvid[ss - 1][1]);
				}
				cUlica = Core.AllTrim((string)aMenoEvid[ss - 1][0]);
				ln = ln + 1;
				// ln numbers every inserted row, main or continuation, so por_cis rises by one
				// with each insert across the whole build.
				cStmt = "insert into " + cStmt1 + " values(";
				cStmt = cStmt + Core.AllTrim(RT.Str(ln, 5));
				cStmt = cStmt + "," + Core.AllTrim(RT.Str(rodcisLookup.lrodcis, 5));
				cStmt = cStmt + ",'" + SqlText(Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._vs))) + "'";
				cStmt = cStmt + ",'" + SqlText(cPopl) + "'";
				cStmt = cStmt + ",'" + SqlText(cUlica) + "'";
				cStmt = cStmt + ",'" + SqlText(Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._predmet))) + "'";
				cStmt = cStmt + ",'" + SqlText(Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._ucel))) + "'";
				if (RT.__StringEquals(Core.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
				{ 
					cStmt = cStmt + ",'" + SqlText(Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._platnod))) + "'";
					cStmt = cStmt + ",'" + (!RT.Empty(oSQL1.FIELDGET(FieldNames._platndo)) ? SqlText(Core.AllTrim((string)oSQL1.FIELDGET(FieldNames._platndo))) : "neurčitá") + "'";
				}
				// Str can produce a decimal comma; StrTran turns it into a dot so the SQL literal
				// parses, e.g. "12,50" becomes 12.50.
				cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(oSQL1.FIELDGET(FieldNames._p_dan))), ",", ".");
				// Payments with druh 6 or blank for this rodcis and rodcis1, oldest first. Style
				// 103 reads datuhr as day/month/year.
				cSql = "select rodcis,suma,datuhr from " + Global.Functions.G_DBUHRADY + " where kspopl='" + SqlText(cStmt_VS) + "' and ";
				// G_Okruh is appended as a __Usual and cast back; the preceding "and " means it
				// must be a full condition.
				cSql = (string)((__Usual)cSql + Global.Functions.G_Okruh);
				cSql = cSql + " and (druh='6' or druh=' ') ";
				cSql = cSql + " and rodcis=" + Core.AllTrim(RT.Str(rodcisLookup.lrodcis));
				cSql = cSql + " and rodcis1=" + Core.AllTrim(RT.Str(nRodcis1));
				cSql = cSql + " order by convert(datetime,datuhr,103)";
				oSQL2 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
				oSQL2.Execute();
				if (!(bool)Util.ShowSelError_xide(false, false, oSQL2))
				{ 
					Global.Functions.oInfoOkno.Hide();
					return false;
				}
				// The first payment fills uhrady and datuhr of the main row; each later one goes
				// into aSuma and aDatUhradaOd for continuation rows.
				if (oSQL2.RecCount > 0)
				{ 
					cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(oSQL2.FIELDGET(FieldNames._suma), 14, 2)), ",", ".");
					cStmt = cStmt + ",'" + Core.AllTrim((string)oSQL2.FIELDGET(FieldNames._datuhr)) + "'";
					if (oSQL2.RecCount > 1)
					{ 
						// Starts at 2 because record 1 was already read; Skip comes before each
						// read.
						for (i = 2; i <= oSQL2.RecCount; i++)
						{ 
							oSQL2.Skip();
							RT.AAdd(aSuma, oSQL2.FIELDGET(FieldNames._suma));
							RT.AAdd(aDatUhradaOd, oSQL2.FIELDGET(FieldNames._datuhr));
						}
					}
				}
				else
				{ 
					cStmt = cStmt + ",0,' '";
				}
				oSQL2.Close();
				//rok nedoplatku-Ne
				cSql = "select rodcis,nedopl,rok,popis,zvysok from nedopl"
				    + " where " + Global.Functions.G_RokPodmienka + " and ks='" + SqlText(cStmt_VS) + "'";
				cSql = cSql + " and rodcis=" + Core.AllTrim(RT.Str(rodcisLookup.lrodcis));
				cSql = cSql + " and rodcis2=" + Core.AllTrim(RT.Str(nRodcis1));
				oRPqa = new SQLSelect(cSql, Global.Functions.oSpojenie1);
				oRPqa.Execute();
				if (!(bool)Util.ShowSelError_xide(false, false, oRPqa))
				{ 
					Global.Functions.oInfoOkno.Hide();
					return false;
				}
				// The first row always puts Ne in roknedopl. A positive amount goes to nedopl with
				// nedoplp 0; otherwise nedopl is 0 and the amount goes to nedoplp, e.g. -15.00
				// gives nedopl 0 and nedoplp -15.00.
				if (oRPqa.RecCount > 0)
				{ 
					cStmt = cStmt + ",'Ne'";
					if (oRPqa.FIELDGET(FieldNames._nedopl) > 0)
					{ 
						cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(oRPqa.FIELDGET(FieldNames._nedopl), 14, 2)), ",", ".");
						cStmt = cStmt + ",' ',0";
					}
					else
					{ 
						cStmt = cStmt + ",0,' '," + RT.StrTran(Core.AllTrim(RT.Str(oRPqa.FIELDGET(FieldNames._nedopl), 14, 2)), ",", ".");
					}
					// zvysok of the first and every further nedopl row is added to nSpolu; only
					// the nedopl amounts of further rows go to the overflow arrays.
					nSpolu = nSpolu + oRPqa.FIELDGET(FieldNames._zvysok);
					if (oRPqa.RecCount > 1)
					{ 
						for (i = 2; i <= oRPqa.RecCount; i++)
						{ 
							oRPqa.Skip();
							RT.AAdd(aSumaNedopl, oRPqa.FIELDGET(FieldNames._nedopl));
							RT.AAdd(aRokNedopl, "Ne");
							nSpolu = nSpolu + oRPqa.FIELDGET(FieldNames._zvysok);
						}
					}
				}
				else
				{ 
					// No nedopl row: blank labels and zero amounts for the four nedopl columns.
					cStmt = cStmt + ",' ',0,' ',0";
				}
				oRPqa.Close();
				//platengie
				cSql = "select rodcis,suma,datuhr from " + Global.Functions.G_DBUHRADY;
				cSql = cSql + " where kspopl='" + SqlText(cStmt_VS) + "' and ";
				cSql = (string)((__Usual)cSql + Global.Functions.G_Okruh);
				cSql = cSql + " and (druh='9'";
				cSql = cSql + " or druh='3'";
				cSql = cSql + ")";
				cSql = cSql + " and rodcis=" + Core.AllTrim(RT.Str(rodcisLookup.lrodcis));
				cSql = cSql + " and (rodcis1";
				cSql = cSql + " IN (select rodcis1 from nedopl where ";
				cSql = cSql + Global.Functions.G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(rodcisLookup.lrodcis));
				cSql = cSql + " and rodcis2=" + Core.AllTrim(RT.Str(nRodcis1)) + ")";
				cSql = cSql + " or rodcis1";
				cSql = cSql + " IN (select rodcis1 from dovpredpis where ";
				cSql = cSql + Global.Functions.G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(rodcisLookup.lrodcis));
				cSql = cSql + " and rodcis2=" + Core.AllTrim(RT.Str(nRodcis1)) + ")";
				cSql = cSql + ") order by convert(datetime,datuhr,103)";
				oSQL2 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
				oSQL2.Execute();
				if (!(bool)Util.ShowSelError_xide(false, false, oSQL2))
				{ 
					Global.Functions.oInfoOkno.Hide();
					return false;
				}
				if (oSQL2.RecCount > 0)
				{ 
					cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(oSQL2.FIELDGET(FieldNames._suma), 14, 2)), ",", ".");
					cStmt = cStmt + ",'" + Core.AllTrim((string)oSQL2.FIELDGET(FieldNames._datuhr)) + "'";
					if (oSQL2.RecCount > 1)
					{ 
						for (i = 2; i <= oSQL2.RecCount; i++)
						{ 
							oSQL2.Skip();
							RT.AAdd(aSumaStrNedopl, oSQL2.FIELDGET(FieldNames._suma));
							RT.AAdd(aDatUhradaNedopl, oSQL2.FIELDGET(FieldNames._datuhr));
						}
					}
				}
				else
				{ 
					cStmt = cStmt + ",0,' '";
				}
				oSQL2.Close();
				// nDlzka is the longest overflow list, so it is the number of continuation rows.
				// For example, 2 extra payments and 3 extra nedopl rows give 3.
				nDlzka = (int)RT.ALen(aSuma);
				if ((int)RT.ALen(aSumaStrNedopl) > nDlzka)
				{ 
					nDlzka = (int)RT.ALen(aSumaStrNedopl);
				}
				if ((int)RT.ALen(aSumaNedopl) > nDlzka)
				{ 
					nDlzka = (int)RT.ALen(aSumaNedopl);
				}
				if ((int)RT.ALen(aDatUhradaNedoplDo) > nDlzka)
				{ 
					nDlzka = (int)RT.ALen(aDatUhradaNedoplDo);
				}
				// Without continuation rows the main row carries the total, as text in saldo and
				// as a number in saldo1. Otherwise it gets a blank and 0, and the total goes on
				// the last continuation row.
				if (nDlzka == 0)
				{ 
					cStmt = cStmt + ",'" + RT.StrTran(Core.AllTrim(RT.Str(nSpolu, 14, 2)), ",", ".") + "'";
					cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(nSpolu, 14, 2)), ",", ".") + ")";
				}
				else
				{ 
					cStmt = cStmt + ",' ',0)";
				}
				// A failed insert rolls back this contract's uncommitted rows and stops; earlier
				// contracts stay committed.
				if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
				{ 
				}
				else
				{ 
					Global.Functions.oInfoOkno.Hide();
					RT.Send(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				//pole poli
				if (nDlzka > 0)
				{ 
					// Every list is padded with NIL to nDlzka. The loop then replaces NIL amounts
					// with 0 and their paired dates or labels with a space, so every continuation
					// row has a value in each column.
					RT.ASize(aSuma, (uint)nDlzka);
					RT.ASize(aDatUhradaOd, (uint)nDlzka);
					RT.ASize(aSumaStrNedopl, (uint)nDlzka);
					RT.ASize(aDatUhradaNedopl, (uint)nDlzka);
					RT.ASize(aSumaNedopl, (uint)nDlzka);
					RT.ASize(aRokNedopl, (uint)nDlzka);
					RT.ASize(aDatUhradaNedoplDo, (uint)nDlzka);
					RT.ASize(aDatUhradaNedoplOd, (uint)nDlzka);
					for (i = 1; i <= nDlzka; i++)
					{ 
						if (RT.IsNil(aSuma[i - 1]))
						{ 
							aSuma[i - 1] = 0;
							aDatUhradaOd[i - 1] = " ";
						}
						if (RT.IsNil(aSumaStrNedopl[i - 1]))
						{ 
							aSumaStrNedopl[i - 1] = 0;
							aDatUhradaNedopl[i - 1] = " ";
						}
						if (RT.IsNil(aSumaNedopl[i - 1]))
						{ 
							aSumaNedopl[i - 1] = 0;
							aRokNedopl[i - 1] = " ";
						}
						if (RT.IsNil(aDatUhradaNedoplDo[i - 1]))
						{ 
							aDatUhradaNedoplDo[i - 1] = 0;
							aDatUhradaNedoplOd[i - 1] = " ";
						}
					}
					for (i = 1; i <= nDlzka; i++)
					{ 
						ln = ln + 1;
						// Continuation rows have rodcis 0, empty name fields and dan 0; only the
						// amount and date columns carry data.
						cStmt = "insert into " + cStmt1 + " values(";
						cStmt = cStmt + Core.AllTrim(RT.Str(ln)) + ",";
						cStmt = cStmt + "0,'',' ',' ',' ',''";
						if (RT.__StringEquals(Core.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
						{ 
							cStmt = cStmt + ",'',''";
						}
						cStmt = cStmt + ",0," + RT.StrTran(Core.AllTrim(RT.Str(aSuma[i - 1], 14, 2)), ",", ".");
						cStmt = cStmt + ",'" + Core.AllTrim((string)aDatUhradaOd[i - 1]) + "'";
						// A positive amount fills roknedopl and nedopl. Otherwise the label moves
						// to roknedoplp and the amount to nedoplp, with roknedopl blank and nedopl
						// 0.
						if (aSumaNedopl[i - 1] > 0)
						{ 
							cStmt = cStmt + ",'" + Core.AllTrim((string)aRokNedopl[i - 1]) + "'";
							cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(aSumaNedopl[i - 1], 14, 2)), ",", ".");
							cStmt = cStmt + ",' ',0";
						}
						else
						{ 
							cStmt = cStmt + ",' ',0,'" + Core.AllTrim((string)aRokNedopl[i - 1]) + "'," + RT.StrTran(Core.AllTrim(RT.Str(aSumaNedopl[i - 1], 14, 2)), ",", ".");
						}
						cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(aSumaStrNedopl[i - 1], 14, 2)), ",", ".");
						cStmt = cStmt + ",'" + Core.AllTrim((string)aDatUhradaNedopl[i - 1]) + "'";
						// Only the last continuation row receives the nSpolu total.
						if (i == nDlzka)
						{ 
							cStmt = cStmt + ",'" + RT.StrTran(Core.AllTrim(RT.Str(nSpolu, 14, 2)), ",", ".") + "'";
							cStmt = cStmt + "," + RT.StrTran(Core.AllTrim(RT.Str(nSpolu, 14, 2)), ",", ".") + ")";
						}
						else
						{ 
							cStmt = cStmt + ",' ',0)";
						}
						if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
						{ 
						}
						else
						{ 
							Global.Functions.oInfoOkno.Hide();
							RT.Send(Global.Functions.oShellOkno, "Rollback");
							return false;
						}
					}
				}
				// Commits per contract, so each contract's rows are permanent before the next
				// contract is read.
				RT.Send(Global.Functions.oShellOkno, "Commit");
				// The overflow lists and nDlzka are reset so no values carry over to the next
				// contract.
				aSuma = new __Array();
				aDatUhradaOd = new __Array();
				aSumaStrNedopl = new __Array();
				aDatUhradaNedopl = new __Array();
				aSumaNedopl = new __Array();
				aRokNedopl = new __Array();
				aDatUhradaNedoplDo = new __Array();
				aDatUhradaNedoplOd = new __Array();
				nDlzka = 0;
				aSuma = new __Array();
				aDatUhradaOd = new __Array();
				aSumaStrNedopl = new __Array();
				aDatUhradaNedopl = new __Array();
				aSumaNedopl = new __Array();
				aRokNedopl = new __Array();
				aDatUhradaNedoplDo = new __Array();
				aDatUhradaNedoplOd = new __Array();
				nDlzka = 0;
				oSQL1.Skip();
			}
			oSQL1.Close();
			// Hides the progress window shown during the loop before the success result.
			Global.Functions.oInfoOkno.Hide();
			return true;
		}
	}
}
