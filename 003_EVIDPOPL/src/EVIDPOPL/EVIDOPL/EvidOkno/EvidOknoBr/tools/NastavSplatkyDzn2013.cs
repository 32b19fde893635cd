/*
 * Loads a taxpayer's installment rows for the current year, shows each installment and its
 * remainder in the window, and checks them against computed totals. Each row's amounts are added
 * into caller-supplied running totals. The row's own installment sums are compared with its stated
 * total and remainder. Its total is also compared with a recomputed object sum. Mismatches are
 * written as text into pbuff and make the method return false. Once all rows are read, the
 * collected values are padded with zeros to 13 entries. The first eleven are then bound to label,
 * installment and remainder controls, and the twelfth set is hidden.
 */
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class EvidOknoBr : VO.DataWindow
{
	// NastavSplatkyDzn2013([lTalmelor] [, nSumaSplatok] [, nPredpis] [, nZvysokSplatok] [, nSucetZvysok] [, pbuff])
	// Zobrazi splatky poplatnika; pri nezhode sum vrati FALSE a popis rozdielov doplni do pbuff.
	[XSharp.Internal.ClipperCallingConvention(new string[] { "opakuj", "CSumaSplatok", "CPredpis", "CZvysokSplatok", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavSplatkyDzn2013(params __Usual[] args)
	{
		// Missing trailing arguments become NIL. Positions 1 to 5 are written back to args in the
		// finally block, so callers passing references see the updated totals.
		int nArgs = args == null ? 0 : args.Length;
		__Usual lTalmelor = nArgs < 1 ? __Usual._NIL : args[0];
		__Usual nSumaSplatok = nArgs < 2 ? __Usual._NIL : args[1];
		__Usual nPredpis = nArgs < 3 ? __Usual._NIL : args[2];
		__Usual nZvysokSplatok = nArgs < 4 ? __Usual._NIL : args[3];
		__Usual nSucetZvysok = nArgs < 5 ? __Usual._NIL : args[4];
		__Usual pbuff = nArgs < 6 ? __Usual._NIL : args[5];

		__Float nSuma = default, nZvysok = default;
		__Float nSumaObjektov;
		__Float nSucetSplatok = default, nSucetZvyskov = default;
		string cSQL = "";
		string cRODCIS = "";
		string cIdx = "";
		string cMcast = "";
		string cPodmienka = "";
		string cPocet = "";
		string cWhere = "";
		int nPocetSpl;
		int nPovRodCis;
		int nDoklad;
		VO.SQLSelect oSql;
		__Array aTexty, aSplatky, aZvysky;
		bool opakuj = true;

		try
		{
			aTexty = new __Array(new __Usual[0]);
			cRODCIS = Core.AllTrim(RT.Str(oDCRODCIS.Value));
			nPocetSpl = 0;
			aSplatky = new __Array(new __Usual[0]);
			aZvysky = new __Array(new __Usual[0]);

			// The flag is logged only when it was supplied.
			AssessmentUtils.Functions.MONITOR("******************NastavSplatkyDzn2013",
				__Usual.__InexactNotEquals(lTalmelor, __Usual._NIL) ? Core.LTOC((bool)lTalmelor) : "");

			// When no flag is passed, the object sum and a summed total are computed first. The
			// loop below reassigns nSuma from each row whose suma is not NIL.
			if (__Usual.__InexactEquals(lTalmelor, __Usual._NIL))
			{
				nSumaObjektov = (__Float)AssessmentUtils.Functions.DanOdsekni(AssessmentUtils.Functions.SumaDanZObjektov2013(oDCRODCIS.Value));
				nSuma = (__Float)AssessmentUtils.Functions.SelectValueNumeric("splatky", "sum(suma) as suma",
					"rodcis=" + cRODCIS + " and  " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka);
				// This runs before the installment query is built, so the select reads the rows as
				// they are after this call.
				AssessmentUtils.Functions.AktPocetSplatokDzn2013(cRODCIS);
			}

			cSQL = "select suma,splzvysok,spl1,spl2,spl3,spl4,spl5,spl6,spl7,spl8,spl9,spl10,spl11,spl12,spl13,";
			cSQL = cSQL + "splzvys1,splzvys2,splzvys3,splzvys4,splzvys5,splzvys6,splzvys7,splzvys8,splzvys9,splzvys10,splzvys11,splzvys12,splzvys13,";
			// Rows are restricted to the year condition, the window's rodcis and the parenthesised
			// condition appended next, and are ordered by pov_rodcis so the labels follow that
			// order.
			cSQL = cSQL + "pocet,id_mcasti,pov_rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + cRODCIS + " and (";
			cSQL = (string)((__Usual)cSQL + AssessmentUtils.Functions.KSPodmienkaPoc());
			cSQL = cSQL + ")";
			cSQL = cSQL + " order by pov_rodcis";

			oSql = new VO.SQLSelect(cSQL, new __Usual((object)Global.Functions.oSpojenie1));
			oSql.Execute();
			// The select result is checked for errors before it is read.
			AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSql));

			// BoF and EoF are both true only for an empty result. In that case nothing is summed,
			// and the arrays are later filled only with zeros.
			if ((bool)oSql.BoF && (bool)oSql.EoF)
			{
				oSql.Close();
			}
			else
			{
				while (!(bool)oSql.EoF)
				{
					// When pocet is NIL, cPocet keeps its value from the previous row, or stays
					// empty on the first row. This count decides how many splN columns are read
					// below.
					if (__Usual.__InexactNotEquals(oSql.FIELDGET(FieldSymbols._pocet), __Usual._NIL))
					{
						cPocet = Core.AllTrim((string)oSql.FIELDGET(FieldSymbols._pocet));
						nPocetSpl = (int)((__Usual)nPocetSpl + RT.Val(cPocet));
					}
					if (__Usual.__InexactNotEquals(oSql.FIELDGET(FieldSymbols._suma), __Usual._NIL))
					{
						// A NIL suma or splzvysok leaves nSuma or nZvysok at the previous row's
						// value, so those values still feed the totals and checks for this row.
						nSuma = (__Float)oSql.FIELDGET(FieldSymbols._suma);
					}
					nPredpis = (__Usual)((__Float)nPredpis + nSuma);
					nSumaSplatok = (__Usual)((__Float)nSumaSplatok + nSuma);
					if (__Usual.__InexactNotEquals(oSql.FIELDGET(FieldSymbols._splzvysok), __Usual._NIL))
					{
						nZvysok = (__Float)oSql.FIELDGET(FieldSymbols._splzvysok);
					}
					nZvysokSplatok = (__Usual)((__Float)nZvysokSplatok + nZvysok);
					// The per-row sums start again at zero. Only nSucetZvysok carries the
					// remainder sums across rows.
					nSucetSplatok = (__Float)0;
					nSucetZvyskov = (__Float)0;
					cMcast = Core.AllTrim((string)oSql.FIELDGET(FieldSymbols._id_mcasti));
					nPovRodCis = (int)oSql.FIELDGET(FieldSymbols._pov_rodcis);

					// DODP rows contribute only spl1 and splzvys1, whatever their pocet.
					if (RT.__StringEquals(Core.Upper(cMcast), "DODP"))
					{
						RT.AAdd(aSplatky, oSql.FIELDGET(FieldSymbols._spl1));
						nSucetSplatok = nSucetSplatok + (__Float)oSql.FIELDGET(FieldSymbols._spl1);
						RT.AAdd(aZvysky, oSql.FIELDGET(FieldSymbols._splzvys1));
						nSucetZvyskov = nSucetZvyskov + (__Float)oSql.FIELDGET(FieldSymbols._splzvys1);
						cWhere = "rodcis=" + cRODCIS + " and  " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
						cWhere = cWhere + " and rodcis2=" + Core.AllTrim(RT.Str(nPovRodCis));
						// This looks up a document number linked to pov_rodcis. If none is found
						// (empty or zero), the label omits the document prefix and is
						// right-justified to 13 instead of 16.
						nDoklad = (int)AssessmentUtils.Functions.SelectValueNumeric("doklady", "rodcis1", cWhere);
						if (RT.Empty(nDoklad))
						{
							RT.AAdd(aTexty, AssessmentUtils.Functions.rightJustify(Core.AllTrim(RT.Str(nPovRodCis)) + "." + cMcast + ":", 13));
						}
						else
						{
							RT.AAdd(aTexty, AssessmentUtils.Functions.rightJustify("Doklad č." + Core.AllTrim(RT.Str(nDoklad)) + " " + Core.AllTrim(RT.Str(nPovRodCis)) + "." + cMcast + ":", 16));
						}
					}
					else
					{
						// The loop runs from 1 to Val(cPocet). An empty or non-numeric count gives
						// 0 iterations. Columns spl1 to spl13 exist in the select.
						for (int n = 1; (__Usual)n <= RT.Val(cPocet); n++)
						{
							cIdx = Core.AllTrim(RT.Str(n));
							if (__Usual.__InexactNotEquals(oSql.FIELDGET("spl" + cIdx), __Usual._NIL))
							{
								RT.AAdd(aSplatky, oSql.FIELDGET("spl" + cIdx));
								// A single installment is labelled with pov_rodcis and the part
								// name; several are labelled by their ordinal, such as
								// "2.splátka:".
								if (__Usual.__InexactEquals(RT.Val(cPocet), 1))
								{
									RT.AAdd(aTexty, AssessmentUtils.Functions.rightJustify(Core.AllTrim(RT.Str(nPovRodCis)) + "." + cMcast + ":", 13));
								}
								else
								{
									RT.AAdd(aTexty, cMcast + "  " + cIdx + ".splátka:");
								}
								nSucetSplatok = nSucetSplatok + (__Float)oSql.FIELDGET("spl" + cIdx);
							}
							if (__Usual.__InexactNotEquals(oSql.FIELDGET("SplZvys" + cIdx), __Usual._NIL))
							{
								RT.AAdd(aZvysky, oSql.FIELDGET("SplZvys" + cIdx));
								nSucetZvyskov = nSucetZvyskov + (__Float)oSql.FIELDGET("SplZvys" + cIdx);
							}
						}
					}
					nSucetZvysok = (__Usual)((__Float)nSucetZvysok + nSucetZvyskov);

					// The totals are compared as trimmed Str text rather than as numbers. A
					// mismatch here only shows a message and does not change the return value.
					if (Core.AllTrim(RT.Str(nSuma)) != Core.AllTrim(RT.Str(nSucetSplatok)))
					{
						AssessmentUtils.Functions.OZT("Celková suma splátok sa nerovná sume jednotlivých splátok ",
							cMcast + "\r\n     Celková suma splátok:" + Core.AllTrim(RT.Str(nSuma, 14, 2)) +
							"\r\nSuma jednotlivých splátok:" + Core.AllTrim(RT.Str(nSucetSplatok, 14, 2)));
					}

					if (Core.AllTrim(RT.Str(nZvysok)) != Core.AllTrim(RT.Str(nSucetZvyskov)))
					{
						// Remainder and object-sum mismatches are recorded, and the result set to
						// false, only when the window's rodcis is below the numeric value of
						// G_NEZNAMY_0.
						if (oDCRODCIS.Value < RT.Val(Global.Functions.G_NEZNAMY_0))
						{
							pbuff = pbuff + (__Usual)cMcast;
							pbuff = pbuff + (__Usual)(" -  Celková suma zvyšku splátok:" + Core.AllTrim(RT.Str(nZvysok, 14, 2)) + "\r\n sa nerovná ");
							pbuff = pbuff + (__Usual)("Sume zvyškov jednotlivých splátok:" + Core.AllTrim(RT.Str(nSucetZvyskov, 14, 2)) + "\r\n\r\n");
							opakuj = false;
						}
					}

					// Parts whose trimmed id_mcasti has exactly three characters are checked
					// against the object-based tax sum for that part.
					if (RT.Len((__Usual)cMcast) == 3u)
					{
						nSumaObjektov = (__Float)AssessmentUtils.Functions.DanOdsekni(AssessmentUtils.Functions.SumaDanZObjektov2013(oDCRODCIS.Value, "IbaSpl", cMcast));
						// Only for DZN with a positive first limit: an object sum under the limit
						// counts as 0. For example, with a limit of 5 and a sum of 3.20, the
						// comparison uses 0.00.
						bool lDanLimit = RT.__StringEquals(cMcast, "DZN") ? Global.Functions.G_DANLIMIT[0] > (__Usual)0 : false;
						if (lDanLimit)
						{
							if (nSumaObjektov < (__Float)Global.Functions.G_DANLIMIT[0])
							{
								nSumaObjektov = (__Float)0;
							}
						}
						// Str with width 14 and 2 decimals rounds both values to cents before
						// comparing them.
						if (RT.Str(nSumaObjektov, 14, 2) != RT.Str(nSuma, 14, 2))
						{
							if (oDCRODCIS.Value < RT.Val(Global.Functions.G_NEZNAMY_0))
							{
								pbuff = pbuff + (__Usual)(cMcast + " - Suma splátok " + Core.AllTrim(RT.Str(nSuma, 14, 2)) +
									"sa nerovná sume objektov " + Core.AllTrim(RT.Str(nSumaObjektov, 14, 2)) + "\r\n\r\n");
								opakuj = false;
							}
						}
					}
					else
					{
						// Any other part is checked against pov_rodcis-keyed additional
						// assessments plus dog and machine sub-table sums.
						nSumaObjektov = (__Float)0;
						__Float nDovyrub1 = (__Float)0;
						__Float nDovyrub2 = (__Float)0;
						__Float nDovyrub3 = (__Float)0;
						cPodmienka = " rodcis=" + cRODCIS + " and dop_vym='.T.' and id_mcasti=" + Core.AllTrim(RT.Str(nPovRodCis));
						// The three values are passed by reference inside aRef and read back from
						// aRef[1] to aRef[3] after the call.
						__Usual[] aRef = new __Usual[] { cPodmienka, new __Usual((__Usual)nDovyrub1, true), new __Usual((__Usual)nDovyrub2, true), new __Usual((__Usual)nDovyrub3, true) };
						AssessmentUtils.Functions.SumaDovyrubDzn2013(aRef);
						nDovyrub1 = (__Float)aRef[1];
						nDovyrub2 = (__Float)aRef[2];
						nDovyrub3 = (__Float)aRef[3];
						nSumaObjektov = (__Float)((__Usual)nSumaObjektov + AssessmentUtils.Functions.EuroOdsekni(nDovyrub1 + nDovyrub2 + nDovyrub3));

						__Float nPes = (__Float)0;
						__Float nAutPred = (__Float)0;
						__Float nAutNevyh = (__Float)0;
						cPodmienka = " rodcis=" + cRODCIS + " and chkdodvymer='.T.' and splatka=" + Core.AllTrim(RT.Str(nPovRodCis));

						// Each sub-table call writes its result into aRef[2], which is copied out
						// before aRef is replaced.
						aRef = new __Usual[] { "sub_" + Global.Functions.G_DBPES, cPodmienka, new __Usual((__Usual)nPes, true) };
						AssessmentUtils.Functions.SumaPesAutomaty(aRef);
						nPes = (__Float)aRef[2];

						aRef = new __Usual[] { "sub_" + Global.Functions.G_DBAUTPRED, cPodmienka, new __Usual((__Usual)nAutPred, true) };
						AssessmentUtils.Functions.SumaPesAutomaty(aRef);
						nAutPred = (__Float)aRef[2];

						aRef = new __Usual[] { "sub_" + Global.Functions.G_DBAUTNEVYH, cPodmienka, new __Usual((__Usual)nAutNevyh, true) };
						AssessmentUtils.Functions.SumaPesAutomaty(aRef);
						nAutNevyh = (__Float)aRef[2];

						nSumaObjektov = nSumaObjektov + (nPes + nAutPred + nAutNevyh);
						// A negative total is rounded by its magnitude and then negated again.
						if (nSumaObjektov < (__Float)0)
						{
							nSumaObjektov = (__Float)(AssessmentUtils.Functions.DanOdsekni(RT.Abs((__Usual)nSumaObjektov)) * (__Usual)(-1));
						}
						if (RT.Str(nSumaObjektov, 14, 2) != RT.Str(nSuma, 14, 2))
						{
							if (oDCRODCIS.Value < RT.Val(Global.Functions.G_NEZNAMY_0))
							{
								pbuff = pbuff + (__Usual)(cMcast + " č." + Core.AllTrim(RT.Str(nPovRodCis)) + "\r\nSuma splátok " + Core.AllTrim(RT.Str(nSuma, 14, 2)));
								pbuff = pbuff + (__Usual)(" sa nerovná sume objektov " + Core.AllTrim(RT.Str(nSumaObjektov, 14, 2)));
								opakuj = false;
							}
						}
					}
					oSql.Skip();
				}
				oSql.Close();
			}

			// Both arrays are extended by the count missing from aSplatky up to 13. For example, 5
			// installments means 8 zeros are appended to each array. With 13 or more, nothing is
			// added.
			for (uint m = RT.Len((__Usual)aSplatky) + 1u; m <= 13u; m++)
			{
				RT.AAdd(aSplatky, 0);
				RT.AAdd(aZvysky, 0);
			}

			// The three arrays line up by index, with eleven controls each, so entry i of the data
			// is shown in column i.
			VO.Control[] aPopisy = { LabelInstallment1, LabelInstallment2, LabelInstallment3, LabelInstallment4, LabelInstallment5, LabelInstallment6,
				LabelInstallment7, LabelInstallment8, LabelInstallment9, LabelInstallment10, LabelInstallment11 };
			VO.Control[] aSplatkyCtl = { oDCsingle_spl1, oDCsingle_spl2, oDCsingle_spl3, oDCsingle_spl4, oDCsingle_spl5, oDCsingle_spl6,
				oDCsingle_spl7, oDCsingle_spl8, oDCsingle_spl9, oDCsingle_spl10, oDCsingle_spl11 };
			VO.Control[] aZvyskyCtl = { oDCsingle_spl1zvysok, oDCsingle_spl2zvysok, oDCsingle_spl3zvysok, oDCsingle_spl4zvysok, oDCsingle_spl5zvysok, oDCsingle_spl6zvysok,
				oDCsingle_spl7zvysok, oDCsingle_spl8zvysok, oDCsingle_spl9zvysok, oDCsingle_spl10zvysok, oDCsingle_spl11zvysok };

			for (int i = 0; i < aPopisy.Length; i++)
			{
				// A column is shown when either its installment or its remainder is non-zero;
				// otherwise all three controls of that column are hidden.
				if (__Usual.__InexactNotEquals(aSplatky[i], 0) || __Usual.__InexactNotEquals(aZvysky[i], 0))
				{
					aPopisy[i].Value = aTexty[i];
					aSplatkyCtl[i].Value = aSplatky[i];
					aZvyskyCtl[i].Value = aZvysky[i];
					aSplatkyCtl[i].Show();
					aZvyskyCtl[i].Show();
					aPopisy[i].Show();
					NastavPravFarby(new __Usual((object)aSplatkyCtl[i]), new __Usual((object)aZvyskyCtl[i]));
				}
				else
				{
					aSplatkyCtl[i].Hide();
					aZvyskyCtl[i].Hide();
					aPopisy[i].Hide();
				}
			}

			// The twelfth column is always hidden, even when it has data.
			oDCsingle_spl12.Hide();
			oDCsingle_spl12zvysok.Hide();
			LabelInstallment12.Hide();

			AssessmentUtils.Functions.MONITOR("############### koniec NastavSplatkyDzn2013");
			// The result is true unless a remainder or object-sum mismatch was recorded in pbuff.
			return (__Usual)opakuj;
		}
		finally
		{
			// This runs even when an exception is thrown. It copies back only the positions the
			// caller supplied, and the flag in args[0] is never written back.
			if (nArgs >= 2)
			{
				args[1] = nSumaSplatok;
				if (nArgs >= 3)
				{
					args[2] = nPredpis;
					if (nArgs >= 4)
					{
						args[3] = nZvysokSplatok;
						if (nArgs >= 5)
						{
							args[4] = nSucetZvysok;
							if (nArgs >= 6)
							{
								args[5] = pbuff;
							}
						}
					}
				}
			}
		}
	}
}
