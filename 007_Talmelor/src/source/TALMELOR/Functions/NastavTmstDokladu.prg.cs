/*
 * Provides two functions that read the database and hand results back through globals and the
 * caller's argument array. NastavTmstDokladu works out a document kind from the lowercased "name"
 * of the object passed as p_pointer, the global G_TALMELOR_DRUHDOKL and the flag G_DANZNEHN. It
 * then builds a where clause from that kind and the record's fields, looks up tmst in doklady and
 * stores it in G_TMST. NedoplatkyByty walks nedopl rows with flats. For each row it sums p_dan by
 * the first letter of druh and feeds the sums to VytvorA_DAN_Byty, which builds A_DAN.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Returns true only when a matching doklady row has a non-empty tmst. The kind it chose is
		/// written back to the caller's first argument.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pDruh", "p_rodcis", "prok", "p_pointer" })]
		public static __Usual NastavTmstDokladu( params __Usual[] x )
		{
			// Arguments are positional, and any that are missing default to NIL, so callers may
			// pass fewer than four.
			int nPocet = x != null ? x.Length : 0;
			__Usual pDruh = nPocet >= 1 ? x[0] : __Usual._NIL;
			__Usual p_rodcis = nPocet >= 2 ? x[1] : __Usual._NIL;
			__Usual prok = nPocet >= 3 ? x[2] : __Usual._NIL;
			__Usual p_pointer = nPocet >= 4 ? x[3] : __Usual._NIL;

			string cTmst, cWhere, cDruhPredpisu, cRok, cOkres, cTyp;
			int nRodcis, nRodcis2 = 0;
			try
			{
				cTmst = "";
				cWhere = "";
				cDruhPredpisu = "";
				cRok = "";
				cOkres = "";
				cTyp = "";
				string cDruhDokl = "";

				// The rodcis key comes from the global G_RODCIS rather than from an argument.
				nRodcis = G_RODCIS;

				cOkres = XSharp.Core.Functions.Lower(G_TALMELOR_DRUHDOKL);
				// p_pointer must be an object with a "name" field. Its lowercased value selects
				// the branch below, and that branch replaces whatever pDruh the caller passed.
				cTyp = XSharp.Core.Functions.Lower((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(p_pointer), "name"));

				if (XSharp.RT.Functions.__StringEquals(cTyp, "pokuty"))
				{
					if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
					{
						pDruh = "vyzva_pokuta";
					}
					else
					{
						pDruh = "pokuta";
					}
				}
				else if (XSharp.RT.Functions.__StringEquals(cTyp, "penale1"))
				{
					if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
					{
						pDruh = "vyzva_surok";
					}
					else
					{
						pDruh = "s_urok";
					}
				}
				else if (XSharp.RT.Functions.__StringEquals(cTyp, "nedopl"))
				{
					if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
					{
						pDruh = "vyzva_nedopl";
					}
					else
					{
						// Printing stops for this record with an empty G_TMST. The finally block
						// still hands back the caller's original pDruh.
						UtilityFunctions.Functions.OZT("NastavTmstDokladu", "Pre lname=Nedoplatok musí byť druh dokladu Výzva");
						G_TMST = "";
						return false;
					}
				}
				else
				{
					// For any other name, G_DANZNEHN decides between the dzn and the poplatok
					// kinds of request.
					if (G_DANZNEHN)
					{
						if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
						{
							pDruh = "vyzva_dzn";
						}
						else if (XSharp.Core.Functions.At("rozhodn", XSharp.Core.Functions.Lower(cOkres)) != 0)
						{
							pDruh = "vyzva_dzn";
						}
						else
						{
							UtilityFunctions.Functions.OZT("NastavTmstDokladu", (__Usual)"Pre lname=" + G_FORMAT_BEZ_ROK[0] + " musí byť druh dokladu Výzva");
							G_TMST = "";
							return false;
						}
					}
					else
					{
						if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
						{
							pDruh = "vyzva_poplatok";
						}
						else if (XSharp.Core.Functions.At("", cOkres) > 0 || XSharp.Core.Functions.At("", cOkres) != 0)
						{
							pDruh = "vyzva_poplatok";
						}
						else if (XSharp.Core.Functions.At("", cOkres) != 0)
						{
							pDruh = "vyzva_poplatok";
						}
						else
						{
							UtilityFunctions.Functions.OZT("NastavTmstDokladu", (__Usual)"Pre lname=" + G_FORMAT_BEZ_ROK[0] + " musí byť druh dokladu Výzva");
							G_TMST = "";
							return false;
						}
					}
				}

				cTmst = "";
				// Str pads the number, so AllTrim is needed; for example, 1234 becomes
				// "rodcis=1234".
				cWhere = "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));

				// Each kind fixes the druhpredpisu code, which record field supplies rodcis2
				// (rodcis1, rodcis2 or pov_rodcis) and where the year comes from.
				if (__Usual.__InexactEquals(pDruh, "vyzva_dzn"))
				{
					cDruhPredpisu = "6";
					nRodcis2 = 0;
					cRok = G_ROK;
				}
				else if (__Usual.__InexactEquals(pDruh, "pokuta"))
				{
					cDruhPredpisu = "6";
					if (G_DANZNEHN)
					{
						nRodcis2 = 0;
					}
					else
					{
						nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rodcis2");
					}
					cRok = G_ROK;
				}
				else if (__Usual.__InexactEquals(pDruh, "vyzva_pokuta"))
				{
					cDruhPredpisu = "8";
					nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rodcis1");
					cRok = G_ROK;
				}
				else if (__Usual.__InexactEquals(pDruh, "s_urok"))
				{
					cDruhPredpisu = "6";
					if (G_DANZNEHN)
					{
						nRodcis2 = 0;
					}
					else
					{
						nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "pov_rodcis");
					}
					// The year is read from the record's rokspl field instead of G_ROK and turned
					// into trimmed text.
					cRok = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rokspl")));
				}
				else if (__Usual.__InexactEquals(pDruh, "vyzva_surok"))
				{
					cDruhPredpisu = "7";
					nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rodcis1");
					cRok = G_ROK;
				}
				else if (__Usual.__InexactEquals(pDruh, "vyzva_poplatok"))
				{
					cDruhPredpisu = "6";
					nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rodcis1");
					// This kind alone adds a druhdokl condition further down.
					cDruhDokl = "rozhodnutie";
					cRok = G_ROK;
				}
				else if (__Usual.__InexactEquals(pDruh, "vyzva_nedopl"))
				{
					cDruhPredpisu = "6";
					nRodcis2 = (int)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rodcis2");
					cRok = (string)XSharp.RT.Functions.Send(p_pointer, "FIELDGET", "rok");
				}
				else
				{
					UtilityFunctions.Functions.OZT("Chyba", (__Usual)"Neexistujúci druh=" + pDruh);
				}

				// The conditions are appended in order. With rodcis 1234, code 6 and rodcis2 0,
				// the clause reads "rodcis=1234 and druhpredpisu='6' and A_ROK='…' and KS='…' and
				// rodcis2=0".
				cWhere = cWhere + " and druhpredpisu='" + cDruhPredpisu + "'";
				cWhere = cWhere + " and A_ROK='" + cRok + "'";
				// G_INDKS[0] is a usual, so the concatenation is done as a usual and cast back to
				// string.
				cWhere = (string)(cWhere + ((__Usual)" and KS='" + G_INDKS[0] + "'"));
				cWhere = cWhere + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis2));
				if (!XSharp.RT.Functions.Empty(cDruhDokl))
				{
					cWhere = cWhere + " and druhdokl='" + cDruhDokl + "'";
				}
				// SelectValueString is expected to return the tmst column of the row matching
				// cWhere.
				cTmst = (string)UtilityFunctions.Functions.SelectValueString("doklady", "tmst", cWhere);

				if (XSharp.RT.Functions.Empty(cTmst))
				{
					G_TMST = "";
					// The full query text goes into the message so the missing document can be
					// found by hand.
					UtilityFunctions.Functions.OZT("Doklad sa nenašiel", "select tmst from doklady where " + cWhere);
					if (!(bool)UtilityFunctions.Functions.OznamOtazka("Doklad sa nenašiel", "Chceš napriek tomu pokračovať v tlači? (nesprávne údaje bude treba doplniť alebo opraviť manuálne)"))
					{
						// G_TalmelorEOF is set only when the user declines to continue. Either way
						// the result is false and G_TMST is empty.
						G_TalmelorEOF = true;
					}
					return false;
				}

				G_TMST = cTmst;
				return true;
			}
			finally
			{
				// Runs on every exit, including the early returns, so the caller's first argument
				// always receives the current pDruh.
				if (nPocet >= 1)
				{
					x[0] = pDruh;
				}
			}
		}

		/// <summary>
		/// Fills A_DAN by calling VytvorA_DAN_Byty once per nedopl row. It returns A_DAN, or null
		/// if a tax query fails.
		/// </summary>
		[ClipperCallingConvention(new string[] { "A_DAN" })]
		public static __Usual NedoplatkyByty( params __Usual[] x )
		{
			int nPocet = x != null ? x.Length : 0;
			__Usual A_DAN = nPocet >= 1 ? x[0] : __Usual._NIL;

			string cText, cSelect, cDruh, cRok;
			SQLSelect sqlDane, sqlNedopl;
			__Float nByty, nDan12, nDan34, nDan;
			int nRodcis;
			try
			{
				cText = "";
				cSelect = "";
				cDruh = "";
				cRok = "";

				// Whatever the caller passed is replaced by a fresh two-element zero array, which
				// VytvorA_DAN_Byty then updates.
				A_DAN = new __Array(new __Usual[] { 0, 0 });

				cText = "a_rok='" + G_ROK_LAST + "' and ks='02' and byty<>0 and typ='Daň z nehnuteľností'";
				cSelect = "select rodcis,rodcis1,byty,rok from nedopl where " + cText;
				sqlNedopl = new SQLSelect(cSelect, new __Usual(oSpojenie1));
				sqlNedopl.Execute();
				// If the nedopl query fails, the zeroed A_DAN is returned unchanged.
				if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(sqlNedopl)))
				{
					sqlNedopl = null;
				}
				else
				{
					while (!(bool)sqlNedopl.EoF)
					{
						nRodcis = (int)sqlNedopl.FIELDGET(FieldNames._rodcis);
						nByty = (__Float)sqlNedopl.FIELDGET(FieldNames._byty);
						cRok = (string)sqlNedopl.FIELDGET(FieldNames._rok);

						nDan12 = 0;
						nDan34 = 0;

						// The flats table depends on the row's year. The year G_ROK_PREDCH uses
						// the table named in G_DBBYT. Years above 2011 and below G_ROK_PREDCH use
						// "byt" plus the year, so year X reads table bytX.
						if (XSharp.RT.Functions.__StringEquals(cRok, G_ROK_PREDCH))
						{
							cSelect = "select substring(druh,1,1) as druh,sum(p_dan) as p_dan from " + G_DBBYT + " where rodcis>0 and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) + " ";
							cSelect = cSelect + " group by substring(druh,1,1) ";
						}
						else if (XSharp.RT.Functions.Val(cRok) > 2011 && XSharp.RT.Functions.Val(cRok) < XSharp.RT.Functions.Val(G_ROK_PREDCH))
						{
							cSelect = "select substring(druh,1,1) as druh,sum(p_dan) as p_dan from byt" + cRok + " where rodcis>0 and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) + " ";
							cSelect = cSelect + " group by substring(druh,1,1) ";
						}
						else
						{
							// For years outside both ranges, VytvorA_DAN_Byty is still called,
							// with zero sums. A_DAN is passed by reference and read back from
							// aParam[0]. Skip must come before continue, or the same row would be
							// processed again.
							__Usual[] aParam = new __Usual[] { new __Usual(A_DAN, true), nByty, nDan12, nDan34, "NedoplatkyByty - 0", nRodcis };
							VytvorA_DAN_Byty(aParam);
							A_DAN = aParam[0];
							sqlNedopl.Skip();
							continue;
						}

						sqlDane = new SQLSelect(cSelect, new __Usual(oSpojenie1));
						sqlDane.Execute();
						if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(sqlDane)))
						{
							// The caller gets null, but the finally block still writes the partly
							// built A_DAN into x[0].
							return (__Array)null;
						}

						while (!(bool)sqlDane.EoF)
						{
							cDruh = XSharp.Core.Functions.Lower((string)sqlDane.FIELDGET(FieldNames._druh));
							nDan = (__Float)sqlDane.FIELDGET(FieldNames._p_dan);
							// Zero sums are ignored. Letter "a" adds to nDan12 and every other
							// letter adds to nDan34. For example, a:100, b:40 and c:10 give
							// nDan12=100 and nDan34=50.
							if (nDan != 0)
							{
								if (XSharp.RT.Functions.__StringEquals(cDruh, "a"))
								{
									nDan12 = nDan12 + nDan;
								}
								else if (cDruh != "a")
								{
									nDan34 = nDan34 + nDan;
								}
							}

							sqlDane.Skip();
						}

						sqlDane.Close();
						// The text argument differs from the zero-sum call above, which tells the
						// two call sites apart inside VytvorA_DAN_Byty.
						__Usual[] aParamDan = new __Usual[] { new __Usual(A_DAN, true), nByty, nDan12, nDan34, "NedoplatkyByty", nRodcis };
						VytvorA_DAN_Byty(aParamDan);
						A_DAN = aParamDan[0];
						sqlNedopl.Skip();
					}

					sqlNedopl.Close();
				}

				return A_DAN;
			}
			finally
			{
				if (nPocet >= 1)
				{
					x[0] = A_DAN;
				}
			}
		}
	}
}
