/*
 * Recalculates the paid amount, remaining balance and total on fee rows of the table named by
 * G_FORMAT[0]. It works either for one person given by rodcis or for every rodcis returned by
 * EvidStmt. The work is a fixed chain of SQL UPDATE statements run through StmtExec: reset the
 * paid amount, sum the payments, fold in overpayments from nedopl and dovpredpis (or keep them in
 * preplatok when G_PREPL_DO_POPLATKU is set), then derive zvysp_dan and spolu. Later statements
 * read columns written by earlier ones, so the order matters. Any failed statement hides
 * oInfoOkno, calls Rollback and returns early, and Commit is called between most steps.
 */
using XSharp;
using static Global.Functions;


#pragma warning disable 1591


public partial class ShellOkno : VO.ShellWindow
{
	/// <summary>
	/// Takes an optional person number as its first argument and returns NIL on every path except
	/// failures in the non-preplatok branch, which return false.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis" })]
	public virtual __Usual AktualizujPoplatokBezPokuty(params __Usual[] args)
	{
		// With no arguments p_rodcis is NIL, which selects the all-persons condition below.
		__Usual p_rodcis = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		string cvetStmt = "";
		bool stmtOk;
		// cfss is the target table and also the outer-row prefix in the correlated subqueries, as
		// in cfss.KS and cfss.rodcis.
		string cfss = (string)G_FORMAT[0];
		string cPodmienka;

		if (!XSharp.RT.Functions.IsNil(p_rodcis))
		{
			// Str pads numbers with leading spaces, so AllTrim turns 1234 into "1234" before it is
			// put into the SQL. The condition is further narrowed by the clause from
			// KSPodmienkaPoc.
			cPodmienka = " rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
			cPodmienka += " and (" + (string)Utilities.Functions.KSPodmienkaPoc() + ")";
		}
		else
		{
			cPodmienka = " rodcis IN  (" + EvidStmt + ")";
		}

		Utilities.Functions.MONITOR("AktualizujPoplatok(p_rodcis)", p_rodcis);
		oInfoOkno.info("Úhrady,pokuty", cfss);
		// The reset is needed because the payment update below only touches rows that have
		// matching payments, so rows without payments would otherwise keep stale values.
		cvetStmt = "update " + cfss + " set uhrp_dan=0";
		if (G_PREPL_DO_POPLATKU)
		{
			cvetStmt += ",preplatok=0";
		}
		cvetStmt += " where " + cPodmienka;
		stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
		if (!stmtOk)
		{
			oInfoOkno.Hide();
			Rollback();
			return __Usual._NIL;
		}
		Commit();

		// Sets uhrp_dan to the sum of suma over payments matched on trimmed KS against kspopl, on
		// rodcis and on rodcis1, and filtered by G_StmtUhrDan and G_Okruh. The outer IN repeats
		// the match, so only rows that have payments are updated and the rest stay 0.
		cvetStmt = "update " + cfss + " set uhrp_dan= (select sum(suma) from " + G_DBUHRADY + " where " + G_StmtUhrDan;
		cvetStmt += " and rtrim(kspopl)= rtrim(" + cfss + ".KS)";
		cvetStmt += " and " + (string)G_Okruh;
		cvetStmt += " and rodcis = " + cfss + ".rodcis";
		cvetStmt += " and rodcis1=" + cfss + ".rodcis1)";
		cvetStmt += " where rodcis in (select rodcis from " + G_DBUHRADY + " where " + G_StmtUhrDan;
		cvetStmt += " and rtrim(kspopl)= rtrim(" + cfss + ".KS)";
		cvetStmt += " and " + (string)G_Okruh;
		cvetStmt += " and rodcis = " + cfss + ".rodcis";
		cvetStmt += " and rodcis1=" + cfss + ".rodcis1) and " + cPodmienka;

		stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
		if (!stmtOk)
		{
			oInfoOkno.Hide();
			Rollback();
			return __Usual._NIL;
		}
		Commit();
		if (G_PREPL_DO_POPLATKU)
		{
			// Here overpayments are stored separately in preplatok as a sum of absolute values,
			// instead of being added into uhrp_dan.
			cvetStmt = "update " + cfss + " set preplatok=";
			cvetStmt += " (select sum(abs(preplatok)) from nedopl where preplatok<>0 and " + G_RokPodmienkaNedopl + " and ";
			cvetStmt += " rtrim(ks)= rtrim(" + cfss + ".KS)";
			cvetStmt += " and rodcis =" + cfss + ".rodcis";
			cvetStmt += " and rodcis2=" + cfss + ".rodcis1)";
			cvetStmt += " where rodcis in (select rodcis from nedopl where preplatok <>0 and " + G_RokPodmienkaNedopl;
			cvetStmt += " and rtrim(ks)= rtrim(" + cfss + ".KS)";
			cvetStmt += " and rodcis =" + cfss + ".rodcis";
			cvetStmt += " and rodcis2=" + cfss + ".rodcis1) and " + cPodmienka;

			stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
			if (!stmtOk)
			{
				oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}
			Commit();
		}
		else
		{
			// In this case the sign matters. Given nedopl rows of -30 and +10, the first update
			// adds 30 and the second subtracts 10, so uhrp_dan rises by 20 net.
			if (XSharp.RT.Functions.__StringEquals(G_VERSION, "Staré Mesto") && XSharp.RT.Functions.__StringEquals((string)G_FORMAT_BEZ_ROK[0], "ODTAH"))
			{
				cvetStmt = "update " + cfss + " set uhrp_dan=uhrp_dan+";
				cvetStmt += " (select sum(abs(preplatok)) from nedopl where preplatok<0 and " + G_RokPodmienkaNedopl + " and ";
				cvetStmt += " rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1)";
				cvetStmt += " where rodcis in (select rodcis from nedopl where preplatok <0 and " + G_RokPodmienkaNedopl;
				cvetStmt += " and rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1) and " + cPodmienka;

				stmtOk = (bool)StmtExec(cvetStmt);
				if (!stmtOk)
				{
					oInfoOkno.Hide();
					Rollback();
					return false;
				}

				cvetStmt = "update " + cfss + " set uhrp_dan=uhrp_dan-";
				cvetStmt += " (select sum(abs(preplatok)) from nedopl where preplatok>0 and " + G_RokPodmienkaNedopl + " and ";
				cvetStmt += " rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1)";
				cvetStmt += " where rodcis in (select rodcis from nedopl where preplatok>0 and " + G_RokPodmienkaNedopl;
				cvetStmt += " and rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1) and " + cPodmienka;

				stmtOk = (bool)StmtExec(cvetStmt);
				if (!stmtOk)
				{
					oInfoOkno.Hide();
					Rollback();
					return false;
				}

			}
			else
			{
				// Here the absolute values are all added: -30 and +10 raise uhrp_dan by 40.
				cvetStmt = "update " + cfss + " set uhrp_dan=uhrp_dan+";
				cvetStmt += " (select sum(abs(preplatok)) from nedopl where preplatok<>0 and " + G_RokPodmienkaNedopl + " and ";
				cvetStmt += " rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1)";
				cvetStmt += " where rodcis in (select rodcis from nedopl where preplatok <>0 and " + G_RokPodmienkaNedopl;
				cvetStmt += " and rtrim(ks)= rtrim(" + cfss + ".KS)";
				cvetStmt += " and rodcis =" + cfss + ".rodcis";
				cvetStmt += " and rodcis2=" + cfss + ".rodcis1) and " + cPodmienka;

				stmtOk = (bool)StmtExec(cvetStmt);
				if (!stmtOk)
				{
					oInfoOkno.Hide();
					Rollback();
					return false;
				}
			}
			// Overpayments from dovpredpis are added as well, filtered by G_RokPodmienka rather
			// than the nedopl year condition.
			cvetStmt = "update " + cfss + " set uhrp_dan=uhrp_dan+";
			cvetStmt += " (select sum(abs(preplatok)) from dovpredpis where " + G_RokPodmienka + " and preplatok<>0 and ";
			cvetStmt += " rtrim(ks)= rtrim(" + cfss + ".KS)";
			cvetStmt += " and rodcis =" + cfss + ".rodcis";
			cvetStmt += " and rodcis2=" + cfss + ".rodcis1)";
			cvetStmt += " where rodcis in (select rodcis from dovpredpis where " + G_RokPodmienka + " and preplatok <>0";
			cvetStmt += " and rtrim(ks)= rtrim(" + cfss + ".KS)";
			cvetStmt += " and rodcis =" + cfss + ".rodcis";
			cvetStmt += " and rodcis2=" + cfss + ".rodcis1) and " + cPodmienka;

			stmtOk = (bool)StmtExec(cvetStmt);
			if (!stmtOk)
			{
				oInfoOkno.Hide();
				Rollback();
				return false;
			}

		}

		// One Commit covers all the updates in the non-preplatok branch.
		Commit();

		oInfoOkno.info("Zvyšok", cfss);

		// Example: p_dan 100 and uhrp_dan 40 give 60, or 50 when G_UHRADA_BEZ_UHRADY subtracts a
		// uhrada_bez_uhrady of 10. The flag also sets zvyspok to pokuty minus uhrpok.
		cvetStmt = "update " + cfss + " set zvysp_dan=p_dan-uhrp_dan";
		if (G_UHRADA_BEZ_UHRADY)
		{
			cvetStmt += "- uhrada_bez_uhrady,zvyspok=pokuty-uhrpok";
		}
		cvetStmt += " where " + cPodmienka;


		stmtOk = (bool)StmtExec(cvetStmt);
		if (!stmtOk)
		{
			oInfoOkno.Hide();
			Rollback();
			return false;
		}
		Commit();
		oInfoOkno.info("Spolu", cfss);

		cvetStmt = "update " + cfss + " set spolu=p_dan-uhrp_dan where " + cPodmienka;

		stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
		if (!stmtOk)
		{
			oInfoOkno.Hide();
			Rollback();
			return __Usual._NIL;
		}
		Commit();

		if (G_PREPL_DO_POPLATKU)
		{
			// Stored overpayments reduce both columns; zvysp_dan 60 with preplatok 15 becomes 45.
			// No Commit follows, so this is committed together with the last step.
			cvetStmt = "update " + cfss + " set spolu=spolu-preplatok,zvysp_dan=zvysp_dan-preplatok where " + cPodmienka;

			stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
			if (!stmtOk)
			{
				oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}
		}
		oInfoOkno.info("Spolu", cfss);
		// spolu ends equal to zvysp_dan, so it carries every deduction applied to zvysp_dan above.
		cvetStmt = "update " + cfss + " set spolu=zvysp_dan where " + cPodmienka;

		stmtOk = (bool)((ShellOkno)oShellOkno).StmtExec(cvetStmt);
		if (!stmtOk)
		{
			oInfoOkno.Hide();
			Rollback();
			return __Usual._NIL;
		}
		else
		{
			oInfoOkno.Hide();
			Commit();
		}
		return __Usual._NIL;
	}
}
