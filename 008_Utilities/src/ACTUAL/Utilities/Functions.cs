/*
 * Recomputes one person's installment rows in the splatky table for four categories (DZN, PES,
 * AUP, AUN) so that each row matches a freshly computed amount. For each category it computes a
 * new total and reads any existing row. It then skips the row, deletes it, inserts a full row or
 * updates it in place. The installment split comes from the shared globals Glob.G_SUMASPL and
 * Glob.G_PocetSpl, which are reset each pass and read after ZistiSumy1 returns. Every statement
 * goes through the shell object via SendShell, each write is committed, and any failure rolls back
 * and returns false.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Glob = Global.Functions;

namespace Utilities
{
	public static partial class Functions
	{
		/// <summary>
		/// The single Clipper-style parameter arrives as x[0]; a missing argument becomes NIL.
		/// </summary>
		[ClipperCallingConvention(new string[] { "RODCIS" })]
		public static __Usual AktPocetSplatokDzn2013(params __Usual[] x)
		{
			__Usual selRodcis = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
			string update = "";
			string pomSQL1 = "";
			string prav = "";
			string priezvisko = "";
			string idMCasti = "";
			string selMCasti = "";
			string pomTMST;
			// The array order fixes the category index splMCASTI (DZN=1, PES=2, AUP=3, AUN=4).
			// That index is also written into the tmst suffix and a numeric column of inserted
			// rows.
			string[] aSplatky = { "DZN", "PES", "AUP", "AUN" };
			VO.SQLSelect sql1;
			__Float newSPL, oldSPL;
			// These are declared outside the loop because the DZN pass uses them again when it
			// builds its insert or update.
			__Float newSPLDZN1 = (__Float)0, newSPLDZN2 = (__Float)0, newSPLDZN3 = (__Float)0;
			bool existujeSplatka;
			bool lbezPrepSpl = false;
			bool ok;
			string datSPL1, datSPL2, datSPL3, datSPL4;
			string oldDatSPL1 = "", oldDatSPL2 = "", oldDatSPL3 = "", oldDatSPL4 = "";

			// An empty timestamp aborts before any database work. pomTMST is overwritten later
			// with each row's own key.
			pomTMST = (string)ZistiTimeStamp();
			if (string.IsNullOrEmpty(pomTMST))
			{
				return false;
			}

			MONITOR("**********************AktPocetSplatokDzn2013", selRodcis);

			// The first element of each global array serves as the due date for installments 1 to
			// 4.
			datSPL1 = (string)Glob.G_DATSPL1[0];
			datSPL2 = (string)Glob.G_DATSPL2[0];
			datSPL3 = (string)Glob.G_DATSPL3[0];
			datSPL4 = (string)Glob.G_DATSPL4[0];

			__Usual dbevidpopl = new __Usual((object)Glob.dbevidpopl);
			// The surname and prav come from the current record of Glob.dbevidpopl. The surname is
			// cut to 100 characters, and a NIL field yields an empty string.
			__Usual hodnota = RT.Send(dbevidpopl, "FIELDGET", ControlSymbols._priezvisko);
			if (!RT.IsNil(hodnota))
			{
				priezvisko = RT.SubStr(hodnota, 1, 100);
			}
			else
			{
				priezvisko = "";
			}
			hodnota = RT.Send(dbevidpopl, "FIELDGET", ControlSymbols._prav);
			if (!RT.IsNil(hodnota))
			{
				prav = (string)hodnota;
			}
			else
			{
				prav = "";
			}

			// If G_INDSPLATKY is blank after trimming, the method returns true without touching
			// any rows.
			if (string.IsNullOrEmpty(Core.AllTrim((string)Glob.G_INDSPLATKY[0])))
			{
				return true;
			}

			// Val plus zero decimals turns the code into a bare number, so it is embedded in SQL
			// unquoted.
			string rodcisSql = SqlNumber(RT.Val((string)selRodcis), 0);

			for (uint splMCASTI = 1; splMCASTI <= 4; splMCASTI++)
			{
				idMCasti = aSplatky[splMCASTI - 1];
				newSPL = (__Float)0;
				oldSPL = (__Float)0;
				// Resetting per category stops amounts from the previous category from leaking
				// into this category's insert or update.
				Glob.G_SUMASPL = new __Array(Enumerable.Repeat((__Usual)0, 12).ToArray());
				Glob.G_PocetSpl = "";

				if (idMCasti == "DZN")
				{
					// SumaDovyrubDzn2013 receives three by-reference usuals (constructor flag
					// true). Its results are read back from the argument array after the call.
					selMCasti = string.Concat(" rodcis=", rodcisSql, " and dop_vym='.F.' and id_mcasti=0");
					newSPLDZN1 = (__Float)0;
					newSPLDZN2 = (__Float)0;
					newSPLDZN3 = (__Float)0;
					__Usual[] argsDovyrub = new __Usual[4];
					argsDovyrub[0] = selMCasti;
					argsDovyrub[1] = new __Usual((__Usual)newSPLDZN1, true);
					argsDovyrub[2] = new __Usual((__Usual)newSPLDZN2, true);
					argsDovyrub[3] = new __Usual((__Usual)newSPLDZN3, true);
					SumaDovyrubDzn2013(argsDovyrub);
					newSPLDZN1 = (__Float)argsDovyrub[1];
					newSPLDZN2 = (__Float)argsDovyrub[2];
					newSPLDZN3 = (__Float)argsDovyrub[3];

					// If G_DANLIMIT[0] is positive and the rounded total falls below it, the
					// amount becomes 0. For example, with a limit of 3 and a total of 2.5, newSPL
					// is 0, so the row is deleted or never created.
					newSPL = (__Float)EuroOdsekni(newSPLDZN1 + newSPLDZN2 + newSPLDZN3);
					if (Glob.G_DANLIMIT[0] > (__Usual)0)
					{
						if (newSPL < (__Float)Glob.G_DANLIMIT[0])
						{
							newSPL = (__Float)0;
						}
					}
				}
				else
				{
					// The other categories take their total from SumaDanZObjektov2013, filtered by
					// "IbaSpl" and the category code.
					newSPL = (__Float)EuroOdsekni(SumaDanZObjektov2013(RT.Val((string)selRodcis), "IbaSpl", idMCasti));
				}

				// The row is selected by year condition, person code, G_KSPodmienka and category
				// code, and only the first result row is read.
				pomSQL1 = "select suma,pocet,tmst,ulava,spl1,datspl1,datspl2,datspl3,datspl4,spl13,datspl13,SplatkaBezPrepoctu from splatky ";
				pomSQL1 = (string)((__Usual)pomSQL1 + ((__Usual)string.Concat(" where ", Glob.G_RokPodmienka, " and rodcis = ", rodcisSql) + (__Usual)" and " + (__Usual)Glob.G_KSPodmienka));
				pomSQL1 = string.Concat(pomSQL1, " and id_MCASTI='", idMCasti, "'");

				sql1 = new VO.SQLSelect(pomSQL1, new __Usual((object)Glob.oSpojenie1));
				sql1.Execute();

				// A select error rolls back and returns false, abandoning the remaining
				// categories. Categories processed earlier have already been committed.
				if (!(bool)ShowSelError_xide(false, false, new __Usual((object)sql1)))
				{
					SendShell("Rollback");
					return false;
				}

				// BoF and EoF both true means the query found no row.
				if ((bool)sql1.BoF && (bool)sql1.EoF)
				{
					existujeSplatka = false;
				}
				else
				{
					existujeSplatka = true;
					oldSPL = (__Float)sql1.FIELDGET(ControlSymbols._suma);
					// pomTMST now holds the existing row's tmst, which is the key for the delete
					// or update below.
					pomTMST = (string)sql1.FIELDGET(ControlSymbols.Tmst);
					oldDatSPL1 = (string)sql1.FIELDGET(ControlSymbols._datspl1);
					oldDatSPL2 = (string)sql1.FIELDGET(ControlSymbols._datspl2);
					oldDatSPL3 = (string)sql1.FIELDGET(ControlSymbols._datspl3);
					oldDatSPL4 = (string)sql1.FIELDGET(ControlSymbols._datspl4);
					// The flag is stored as text and compared with ".T.".
					lbezPrepSpl = __Usual.__InexactEquals(sql1.FIELDGET(ControlSymbols._splatkabezprepoctu), ".T.");
				}
				sql1.Close();

				// Example: with no row and a zero amount, or with an old 20.00 and a new 20.00,
				// the category is skipped.
				if ((!existujeSplatka && newSPL == (__Float)0) || (existujeSplatka && newSPL == oldSPL))
				{
					continue;
				}

				if (existujeSplatka && newSPL == (__Float)0)
				{
					update = string.Concat("delete from splatky where tmst='", pomTMST, "'");
					ok = (bool)SendShell("StmtExec", update);
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}
					SendShell("Commit");
				}
				else if (!existujeSplatka)
				{
					// For PES, AUP and AUN, G_PocetSpl is forced to "1" before ZistiSumy1. DZN
					// passes true as a third argument and leaves G_PocetSpl as the reset "".
					if (idMCasti == "PES" || idMCasti == "AUP" || idMCasti == "AUN")
					{
						Glob.G_PocetSpl = "1";
						ok = (bool)ZistiSumy1(newSPL, prav);
					}
					else
					{
						ok = (bool)ZistiSumy1(newSPL, prav, true);
					}
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}

					// The inserted row gets a fresh timestamp key. A person code of 0 only raises
					// a warning through OZT, and the insert still proceeds.
					pomTMST = (string)ZistiTimeStamp();
					if (__Usual.__InexactEquals(RT.Val((string)selRodcis), 0))
					{
						OZT("Upozornenie-AktPocetSplatok", "Vytvorenie splátky pre rodcis=0");
					}

					// Values are listed by position without column names, so their order must
					// match the table's column order exactly. Adding or reordering a column breaks
					// this insert.
					update = "insert into splatky Values (";
					// The tmst is the first 21 characters of the timestamp followed by the
					// category index, passed through leftJustify to width 3 with "0".
					update = (string)((__Usual)update + ((__Usual)string.Concat("'", Core.Left(pomTMST, 21u)) + leftJustify(Core.AllTrim(RT.Str(splMCASTI)), 3, "0") + (__Usual)"',"));
					update = string.Concat(update, rodcisSql, ",");
					update = string.Concat(update, "' ',");
					update = (string)((__Usual)update + ((__Usual)"'" + Glob.G_INDKS[0] + (__Usual)"',"));
					update = string.Concat(update, "'", SqlText(prav), "','", SqlText(priezvisko), "',");
					update = string.Concat(update, SqlNumber(newSPL, 2));
					update = string.Concat(update, ",", SqlNumber(newSPL, 2));
					update = string.Concat(update, ",'", Glob.G_PocetSpl, "'");
					// The four installment amounts are written here and again by the loop below,
					// each group followed by eight zero amounts and one more zero.
					for (int i = 0; i < 4; i++)
					{
						update = string.Concat(update, ",", SqlNumber(Glob.G_SUMASPL[i], 2));
					}
					update = string.Concat(update, ",0,0,0,0,0,0,0,0");
					update = string.Concat(update, ",0");
					for (int i = 0; i < 4; i++)
					{
						update = string.Concat(update, ",", SqlNumber(Glob.G_SUMASPL[i], 2));
					}
					update = string.Concat(update, ",0,0,0,0,0,0,0,0");
					update = string.Concat(update, ",0");
					update = string.Concat(update, ",'", datSPL1, "'");
					// Due date 1 is always written. Due dates 2 to 4 are written only when the
					// matching amount is positive; otherwise a blank is written.
					if (Glob.G_SUMASPL[1] > (__Usual)0)
					{
						update = string.Concat(update, ",'", datSPL2, "'");
					}
					else
					{
						update = string.Concat(update, ",' '");
					}
					if (Glob.G_SUMASPL[2] > (__Usual)0)
					{
						update = string.Concat(update, ",'", datSPL3, "'");
					}
					else
					{
						update = string.Concat(update, ",' '");
					}
					if (Glob.G_SUMASPL[3] > (__Usual)0)
					{
						update = string.Concat(update, ",'", datSPL4, "'");
					}
					else
					{
						update = string.Concat(update, ",' '");
					}
					update = string.Concat(update, ",' ',' ',' ',' ',' ',' ',' ',' ',' ',");
					update = string.Concat(update, "'", Glob.G_ROK, "'");
					update = string.Concat(update, ",0,0,0,0,' ','.F.'");
					update = string.Concat(update, ",", Core.AllTrim(RT.Str(splMCASTI)));
					update = string.Concat(update, ",'", idMCasti, "'");
					// DZN stores its three components with 3 decimals; the other categories store
					// zeros.
					if (idMCasti == "DZN")
					{
						update = string.Concat(update, ",", SqlNumber(newSPLDZN1, 3), ",", SqlNumber(newSPLDZN2, 3), ",", SqlNumber(newSPLDZN3, 3));
					}
					else
					{
						update = string.Concat(update, ",0,0,0");
					}
					update = string.Concat(update, ",", SqlNumber(newSPL, 2));
					update = string.Concat(update, ",0");
					// newSPL goes into exactly one of three per-category columns. The final else
					// branch is reached only if aSplatky gains a code that is not handled here.
					if (idMCasti == "AUP")
					{
						update = string.Concat(update, ",", SqlNumber(newSPL, 2), ",0,0");
					}
					else if (idMCasti == "AUN")
					{
						update = string.Concat(update, ",0,", SqlNumber(newSPL, 2), ",0");
					}
					else if (idMCasti == "PES")
					{
						update = string.Concat(update, ",0,0,", SqlNumber(newSPL, 2));
					}
					else if (idMCasti == "DZN")
					{
						update = string.Concat(update, ",0,0,0");
					}
					else
					{
						SendShell("Rollback");
						OZT("AktPocetSplatokDzn2013- insert into splatky", string.Concat("Chybný objekt ", idMCasti));
						return false;
					}
					update = string.Concat(update, ",''");
					update = string.Concat(update, ")");

					ok = (bool)SendShell("StmtExec", update);
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}
					SendShell("Commit");
				}
				else
				{
					if (idMCasti == "PES" || idMCasti == "AUP" || idMCasti == "AUN")
					{
						Glob.G_PocetSpl = "1";
						ok = (bool)ZistiSumy1(newSPL, prav);
					}
					else
					{
						ok = (bool)ZistiSumy1(newSPL, prav, true);
					}
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}

					// For a row marked SplatkaBezPrepoctu, a computed first installment of zero
					// leaves the row unchanged.
					if (lbezPrepSpl)
					{
						if (__Usual.__InexactEquals(Glob.G_SUMASPL[0], 0))
						{
							continue;
						}
					}

					// suma is the sum of the four installments, not newSPL itself. For example, 10
					// + 10 + 0 + 0 gives suma=20.00.
					update = string.Concat("update splatky set pocet='", Glob.G_PocetSpl);
					update = string.Concat(update, "',suma=", SqlNumber(Glob.G_SUMASPL[0] + Glob.G_SUMASPL[1] + Glob.G_SUMASPL[2] + Glob.G_SUMASPL[3], 2));
					update = string.Concat(update, ",spl1=", SqlNumber(Glob.G_SUMASPL[0], 2));
					update = string.Concat(update, ",spl2=", SqlNumber(Glob.G_SUMASPL[1], 2));
					update = string.Concat(update, ",spl3=", SqlNumber(Glob.G_SUMASPL[2], 2));
					update = string.Concat(update, ",spl4=", SqlNumber(Glob.G_SUMASPL[3], 2));
					// Due dates that already exist are kept; only empty ones are filled.
					if (RT.Empty(oldDatSPL1))
					{
						update = string.Concat(update, ",datspl1='", datSPL1, "'");
					}
					if (Glob.G_SUMASPL[1] > (__Usual)0)
					{
						if (RT.Empty(oldDatSPL2))
						{
							update = string.Concat(update, ",datspl2='", datSPL2, "'");
						}
					}
					if (Glob.G_SUMASPL[2] > (__Usual)0)
					{
						if (RT.Empty(oldDatSPL3))
						{
							update = string.Concat(update, ",datspl3='", datSPL3, "'");
						}
					}
					if (Glob.G_SUMASPL[3] > (__Usual)0)
					{
						if (RT.Empty(oldDatSPL4))
						{
							update = string.Concat(update, ",datspl4='", datSPL4, "'");
						}
					}
					// Installments 5 to 12 and their dates are cleared.
					update = string.Concat(update, ",spl5=0,datspl5='',spl6=0,datspl6='',spl7=0,datspl7='',spl8=0,datspl8='',spl9=0,datspl9=''");
					update = string.Concat(update, ",spl10=0,datspl10='',spl11=0,datspl11='',spl12=0,datspl12=''");
					if (idMCasti == "DZN")
					{
						update = string.Concat(update, ",sumabyty=", SqlNumber(newSPLDZN1, 3));
						update = string.Concat(update, ",sumastavby=", SqlNumber(newSPLDZN2, 3));
						update = string.Concat(update, ",sumapozemky=", SqlNumber(newSPLDZN3, 3));
					}
					else
					{
						update = string.Concat(update, ",sumabyty=0");
						update = string.Concat(update, ",sumastavby=0");
						update = string.Concat(update, ",sumapozemky=0");
					}
					// The flag is cleared, so a later run recalculates this row normally.
					update = string.Concat(update, ",SplatkaBezPrepoctu='.F.'");
					update = string.Concat(update, " where tmst='", pomTMST, "'");

					ok = (bool)SendShell("StmtExec", update);
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}
					SendShell("Commit");

					// This second statement copies the stored amounts into the remaining-balance
					// columns and the per-category sums. It relies on the previous update having
					// already set suma and spl1 to spl4.
					update = "update splatky set splzvysok=suma,splzvys1=spl1,splzvys2=spl2,splzvys3=spl3,splzvys4=spl4 ";
					if (idMCasti == "PES")
					{
						update = string.Concat(update, ",suma_pes=suma");
					}
					else
					{
						update = string.Concat(update, ",suma_Pes=0");
					}
					if (idMCasti == "AUP")
					{
						update = string.Concat(update, ",suma_aup=suma");
					}
					else
					{
						update = string.Concat(update, ",suma_aup=0");
					}
					if (idMCasti == "AUN")
					{
						// AUN amounts go into the suma_auz column.
						update = string.Concat(update, ",suma_auz=suma");
					}
					else
					{
						update = string.Concat(update, ",suma_auz=0");
					}
					update = string.Concat(update, ",sumabsp=suma");
					update = string.Concat(update, " where tmst='", pomTMST, "'");

					ok = (bool)SendShell("StmtExec", update);
					if (!ok)
					{
						SendShell("Rollback");
						return false;
					}
					SendShell("Commit");
				}
			}

			// After all four categories, a final commit runs, followed by the DZN-related
			// follow-up routines.
			SendShell("Commit");
			AktPocetSplatokDovyrub2013(selRodcis);
			SendShell("AktualizujSplatkyDzn2013", selRodcis);
			MONITOR("#################### koniec AktPocetSplatokDzn2013", selRodcis);
			return true;
		}

		/// <summary>
		/// Calls the named method late-bound on Glob.oShellOkno; here it is used for StmtExec,
		/// Commit, Rollback and AktualizujSplatkyDzn2013.
		/// </summary>
		private static __Usual SendShell(string method, params __Usual[] args)
		{
			return RT.Send(new __Usual((object)Glob.oShellOkno), method, args);
		}

		/// <summary>
		/// Formats the value with Str at width 14 and the given decimals, trims it, and turns
		/// commas into dots so SQL always sees a dot. For example, 12.5 with 2 decimals gives
		/// "12.50".
		/// </summary>
		private static string SqlNumber(__Usual value, int decimals)
		{
			return RT.StrTran(Core.AllTrim(RT.Str(value, 14, decimals)), ",", ".");
		}

		/// <summary>
		/// Doubles single quotes so the text can sit inside a quoted SQL literal. For example,
		/// O'Neil becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}
	}
}
