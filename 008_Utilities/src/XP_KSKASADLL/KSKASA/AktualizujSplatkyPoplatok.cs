/*
 * Recomputes the remaining balance of each row in the splatky table from recorded payments and
 * overpayments, using a fixed sequence of SQL UPDATE statements sent through StmtExec.
 * AktualizujSplatky first dispatches: in read-only mode it returns at once, and some settings hand
 * the work to AktualizujSplatkyPoplatok, AktualizujSplatkyDzn2013 or Splatky_KontrolaSumBSP.
 * Otherwise it zeroes the balance columns, loads each row's paid total and overpayment as a
 * credit, spends that credit on installments 1 to 4 in order and then on installment 13, and
 * finally sums the remainders. Every statement shares the filter cKSPodm, and any failed statement
 * rolls back and returns NIL.
 */
using XSharp;
using static XSharp.RT.Functions;
using static Global.Functions;

public partial class ShellOkno : VO.ShellWindow
{
	public virtual __Usual AktualizujSplatky(params __Usual[] args)
	{
		// The optional first argument selects one rodcis; NIL means every rodcis returned by
		// EvidStmt.
		__Usual p_RodCis = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		string cKSPodm;
		string cSQL, cSuf1, cSuf2;
		int nCount;
		TestOznam o;

		// Read-only sessions do nothing unless GParovaniePreIbaCitanie allows it.
		if (G_IbaCitanie && !GParovaniePreIbaCitanie)
		{
			return __Usual._NIL;
		}

		if (!G_DANZNEHN)
		{
			this.AktualizujSplatkyPoplatok(p_RodCis);
		}
		else if (Val(G_ROK) >= 2013 && G_DANZNEHN)
		{
			this.AktualizujSplatkyDzn2013(p_RodCis);
		}
		else
		{
			// This branch runs only when G_DANZNEHN is true and G_ROK is below 2013.
			Utilities.Functions.MONITOR("********************AktualizujSplatky(p_rodcis,NedoplAno)", p_RodCis);

			// The result has the form " (<KS condition>) and rodcis ... and <year condition>", and
			// every UPDATE below appends it to its WHERE clause.
			cKSPodm = " (";
			cKSPodm = (string)(cKSPodm + Utilities.Functions.KSPodmienkaPoc());
			cKSPodm += ")";

			if (!IsNil(p_RodCis))
			{
				// The rodcis value is concatenated as it stands, with no quotes.
				cKSPodm = (string)(cKSPodm + (" and rodcis = " + p_RodCis));
			}
			else
			{
				cKSPodm += " and rodcis IN  (" + EvidStmt + ")";
			}

			cKSPodm += " and " + G_RokPodmienka;

			// A NIL G_Trigger counts as true, so this path applies unless the trigger flag is
			// explicitly false.
			if (IsNil(G_Trigger) || G_Trigger)
			{
				Utilities.Functions.Splatky_KontrolaSumBSP(cKSPodm, p_RodCis);
				return __Usual._NIL;
			}

			// Progress text is shown only for whole-table runs, when no rodcis is given.
			o = new TestOznam(oShellOkno);
			o.Show();
			if (IsNil(p_RodCis))
			{
				o.info("Splátky", "Zvyšok");
			}

			// All accumulators start at zero, so rows with no matching payments or overpayments
			// keep zero after the filtered updates that follow.
			cSQL = "update splatky set uhrady=0,splzvysok=0,preplatok=0, ";
			cSQL += "splzvys1=0,splzvys2=0,splzvys3=0,splzvys4=0,splzvys5=0,splzvys6=0,";
			cSQL += "splzvys7=0,splzvys8=0,splzvys9=0,splzvys10=0,splzvys11=0,splzvys12=0,splzvys13=0";

			cSQL += " where " + cKSPodm;

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			else
			{
				Commit();
			}

			// The IN condition limits the update to rows that have payments, so the subquery never
			// sets uhrady to NULL.
			if (G_SumyCezVIEW)
			{
				cSQL = "update splatky set uhrady=(select suma from ViewSplatkySumaUhradZaRodcis where rodcis = splatky.rodcis) ";
				cSQL += " where rodcis in (select rodcis from ViewSplatkySumaUhradZaRodcis where rodcis = splatky.rodcis) ";
				cSQL += " and " + cKSPodm;
				if (!(bool)this.StmtExec(cSQL))
				{
					Rollback();
					return false;
				}
			}
			else
			{
				cSQL = "update splatky set uhrady=";
				cSQL += "(select sum(suma) from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
				cSQL += "     and " + G_KSPodmienkaIbaKSUhrady + "='" + G_INDKS[0] + "'";
				cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				cSQL += " where rodcis in (select rodcis from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
				cSQL += "     and " + G_KSPodmienkaIbaKSUhrady + "='" + G_INDKS[0] + "'";
				cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				cSQL += " and  " + cKSPodm;

				if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
				{
					o.EndWindow();
					Rollback();
					return __Usual._NIL;
				}
			}

			Commit();

			// Overpayments are stored as negative credit: preplatok becomes minus the nedopl sum.
			// The dovpredpis sum is subtracted next. For example, nedopl 30 and dovpredpis 20 give
			// -50.
			cSQL = "update splatky set preplatok=";
			cSQL += "-(select sum(preplatok) from nedopl where " + G_RokPodmienkaNedopl + " and " + G_KSPodmienka + " and rodcis=splatky.rodcis)";

			cSQL += " where rodcis IN (select rodcis from nedopl where " + G_RokPodmienkaNedopl + " and " + G_KSPodmienka + " and preplatok<>0)";
			cSQL += " and  " + cKSPodm;

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			cSQL = "update splatky set preplatok=preplatok";
			cSQL += "-(select sum(preplatok) from dovpredpis where " + G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=splatky.rodcis)";

			cSQL += " where rodcis IN (select rodcis from dovpredpis where " + G_RokPodmienka + " and " + G_KSPodmienka + " and preplatok<>0)";
			cSQL += " and  " + cKSPodm;

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// For rows with an installment 13, payments tagged rodcis1=13 are taken out of uhrady
			// so that they do not count against installments 1 to 4. They are charged to
			// installment 13 later.
			if (G_DOVYRUB)
			{
				if (G_SumyCezVIEW)
				{
					cSQL = "update splatky set uhrady=uhrady-";
					cSQL += "(select sum(suma) from ViewSplatkySumaUhradZaRodcis13 where rodcis=splatky.rodcis) ";
					cSQL += " where spl13<>0 and rodcis in (select rodcis from ViewSplatkySumaUhradZaRodcis13 where rodcis=splatky.rodcis) ";
				}
				else
				{
					cSQL = "update splatky set uhrady=uhrady-";
					cSQL += "(select sum(suma) from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
					cSQL += " and rodcis1=13";
					cSQL += "     and " + G_KSPodmienkaUhrady;
					cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
					cSQL += " where spl13<>0 and rodcis in (select rodcis from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
					cSQL += " and rodcis1=13";
					cSQL += "     and " + G_KSPodmienkaUhrady;
					cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				}
				cSQL += " and  " + cKSPodm;

				if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
				{
					o.EndWindow();
					Rollback();
					return __Usual._NIL;
				}
			}

			// splzvysok now holds the credit still to be spent: payments plus overpayment.
			cSQL = "update splatky set splzvysok=uhrady where uhrady<>0 and  " + cKSPodm;
			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			cSQL = "update splatky set splzvysok=splzvysok+preplatok where preplatok <> 0 and " + cKSPodm;
			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// For rows with no installments at all, the whole credit becomes a negative remainder
			// on column 1. For example, credit 50 gives splzvys1 = -50. This update is committed
			// together with the next one.
			cSQL = "update splatky set splzvys1=spl1-splzvysok,splzvysok=spl1-splzvysok";
			cSQL += " where  " + cKSPodm + " and spl1=0 and spl2=0 and spl3=0 and spl4=0 and spl13=0";

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}

			cSQL = "update splatky set ";
			cSQL += "splzvys1=CASE when splzvysok >= spl1 then 0 ELSE spl1-splzvysok END";
			cSQL += ",splzvysok=CASE when splzvysok >= spl1 then splzvysok-spl1 ELSE 0 END";
			cSQL += " where  " + cKSPodm + " and spl1=0 and spl2=0 and spl3=0 and spl4=0 and spl13<>0";

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// Each pass handles installment n. If no later installment follows, it takes the
			// signed difference, so the last installment holds any overpayment. Otherwise the
			// remainder is capped at 0 and the excess is carried forward. Example: spl1=100,
			// spl2=100, credit 150 gives splzvys1=0 with 50 carried, then splzvys2=100-50=50.
			nCount = 1;
			while (nCount <= 3)
			{
				cSuf1 = XSharp.Core.Functions.AllTrim(Str(nCount));
				cSuf2 = XSharp.Core.Functions.AllTrim(Str(nCount + 1));

				if (IsNil(p_RodCis))
				{
					o.info("Splátky", cSuf1);
				}

				cSQL = "update splatky set splzvys" + cSuf1 + "=spl" + cSuf1 + "-splzvysok,splzvysok=spl" + cSuf1 + "-splzvysok";
				cSQL += " where  " + cKSPodm + " and spl" + cSuf1 + ">0 and spl" + cSuf2 + "=0 and spl13=0";

				if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
				{
					o.EndWindow();
					Rollback();
					return __Usual._NIL;
				}

				cSQL = "update splatky set ";
				cSQL += "splzvys" + cSuf1 + "=CASE when splzvysok >= spl" + cSuf1 + " then 0 ELSE spl" + cSuf1 + "-splzvysok END";
				cSQL += ",splzvysok=CASE when splzvysok >= spl" + cSuf1 + " then splzvysok-spl" + cSuf1 + " ELSE 0 END";
				cSQL += " where  " + cKSPodm + " and spl" + cSuf1 + ">0 and (spl" + cSuf2 + ">0 or spl13<>0)";

				if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
				{
					o.EndWindow();
					Rollback();
					return __Usual._NIL;
				}
				Commit();

				nCount++;
			}

			// After the loop nCount is 4, and installment 4 has no numbered successor, so only
			// spl13 decides which rule applies.
			cSuf1 = XSharp.Core.Functions.AllTrim(Str(nCount));

			if (IsNil(p_RodCis))
			{
				o.info("Splátky", cSuf1);
			}

			cSQL = "update splatky set splzvys" + cSuf1 + "=spl" + cSuf1 + "-splzvysok,splzvysok=spl" + cSuf1 + "-splzvysok";
			cSQL += " where  " + cKSPodm + " and spl" + cSuf1 + ">0 and spl13=0";

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			cSQL = "update splatky set ";
			cSQL += "splzvys" + cSuf1 + "=CASE when splzvysok >= spl" + cSuf1 + " then 0 ELSE spl" + cSuf1 + "-splzvysok END";
			cSQL += ",splzvysok=CASE when splzvysok >= spl" + cSuf1 + " then splzvysok-spl" + cSuf1 + " ELSE 0 END";
			cSQL += " where  " + cKSPodm + " and spl" + cSuf1 + ">0 and spl13<>0";

			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// Credit left over after installments 1 to 4 reduces installment 13.
			cSQL = "update splatky set splzvys13=spl13-splzvysok where  " + cKSPodm + " and spl13<>0";
			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// Payments tagged 13 are then subtracted from installment 13, and uhrady is reset to
			// the full payment sum, undoing the subtraction made earlier for these rows.
			if (G_SumyCezVIEW)
			{
				cSQL = "update splatky set splzvys13=splzvys13-";
				cSQL += " (select isnull(sum(suma),0) from ViewSplatkySumaUhradZaRodcis13 where rodcis=splatky.rodcis) ";
				cSQL += ",uhrady=(select sum(suma) from ViewSplatkySumaUhradZaRodcis where rodcis=splatky.rodcis) ";
				cSQL += " where rodcis in (select rodcis from ViewSplatkySumaUhradZaRodcis where rodcis=splatky.rodcis) ";
				cSQL += "     and  " + cKSPodm + "  and spl13<>0";
			}
			else
			{
				cSQL = "update splatky set splzvys13=splzvys13-";
				cSQL += " (select isnull(sum(suma),0) from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
				cSQL += " and rodcis1=13 and " + G_KSPodmienkaUhrady;
				cSQL += (string)(" and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				cSQL += ",uhrady=(select sum(suma) from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
				cSQL += "     and " + G_KSPodmienkaUhrady;
				cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				cSQL += " where rodcis in (select rodcis from " + G_DBUHRADY + " where rodcis=splatky.rodcis ";
				cSQL += "     and " + G_KSPodmienkaUhrady;
				cSQL += (string)("     and " + G_Okruh + " and " + G_StmtUhrDan + ")");
				cSQL += "     and  " + cKSPodm + " " + " and spl13<>0 ";
			}
			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();

			// Columns 5 to 12 were zeroed at the start and are not changed in this method, so they
			// add 0 to the total remaining.
			cSQL = "update splatky set splzvysok = splzvys1+splzvys2+splzvys3+splzvys4+splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12+splzvys13 ";
			cSQL += " where " + cKSPodm;
			if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
			{
				o.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			// The progress window closes before the final commit.
			o.EndWindow();
			Commit();
		}

		return __Usual._NIL;
	}
}
