/*
 * Recomputes the remaining installment amounts in the splatky table, for one rodcis or for the
 * whole EvidStmt set. It first resets each row's remainders to its scheduled amounts. It then
 * collects payments from the uhrady table, plus overpayments from nedopl and dovpredpis, into
 * suma3, and spends suma3 against spl1 to spl4 in order. Every update of splatky is limited by the
 * shared filter cPodmking and runs through StmtExec on the shell window. A failing statement
 * closes the progress window, rolls back and returns NIL.
 */
using System.Text;
using XSharp;
using XSharp.Internal;

/// <summary>
/// Hlavné okno aplikácie.
/// </summary>
public partial class ShellOkno : VO.ShellWindow
{
	/// <summary>
	/// Only the first argument is read, as p_rodcis; with no arguments it is NIL, which widens
	/// every step to the EvidStmt set and turns on the progress messages.
	/// </summary>
	[ClipperCallingConvention(new string[] { "p_rodcis", "NedoplAno" })]
	public virtual __Usual AktualizujSplatkyDzn2013(params __Usual[] args)
	{
		int pocetArg = args == null ? 0 : args.Length;
		__Usual p_rodcis = pocetArg < 1 ? __Usual._NIL : args[0];

		string cSQL;
		string cPodmking;
		int i;
		string cSplzvys, newRodcis;
		string cStmt;
		TestOznam oWinow;
		__Float fSuma;

		int uhrNedopl, uhrDovprepis, uhrBezPovin;

		oWinow = new TestOznam(this);
		oWinow.Show();

		cSQL = "**************AktualizujSplatkyDzn2013(p_rodcis,NedoplAno)";

		Utilities.Functions.MONITOR(cSQL, p_rodcis);
		// The filter combines the base condition, the person or person set, and the year
		// condition, and is reused by every later update.
		cPodmking = (string)(" (" + Utilities.Functions.KSPodmienkaPoc() + ")");
		if (!XSharp.RT.Functions.IsNil(p_rodcis))
		{
			// The value is inserted unquoted, as the digits left by RodcisPreSql.
			cPodmking += " and rodcis = " + RodcisPreSql(p_rodcis);
		}
		else
		{
			cPodmking += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
		}
		cPodmking += " and " + Global.Functions.G_RokPodmienka;

		if (XSharp.RT.Functions.IsNil(p_rodcis))
		{
			oWinow.info("Splátky", "Zvyšok");
		}

		// Each remainder restarts from its scheduled amount and the collected sums are zeroed;
		// this is committed at once, so it stays even if a later step fails or the method returns
		// early.
		cSQL = "update splatky set splzvysok=suma,splzvys1=spl1,splzvys2=spl2,splzvys3=spl3,splzvys4=spl4,suma3=0,uhrady=0,preplatok=0";
		cSQL += " where " + cPodmking;
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}

		Commit();

		//uhrady
		cStmt = Global.Functions.G_KSPodmienkaIbaKSUhrady + " in " + Global.Functions.G_KSUHRADYDZN2013;
		cStmt = (string)(cStmt + " and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan);

		if (!XSharp.RT.Functions.IsNil(p_rodcis))
		{
			cStmt += " and rodcis=" + RodcisPreSql(p_rodcis);
		}

		// Payments with rodcis1=0 go to AktualizujSplatkyDznTemp2013 with the same filter; when
		// the sum it returns is not positive, the count is dropped to 0 so those payments alone do
		// not keep the method going.
		i = (int)Utilities.Functions.SelectPocet(Global.Functions.G_DBUHRADY, cStmt + " and rodcis1=0");
		if (i > 0)
		{
			fSuma = (__Float)AktualizujSplatkyDznTemp2013(p_rodcis, cPodmking);
			if (fSuma <= 0.0)
			{
				i = 0;
			}
		}

		uhrBezPovin = (int)Utilities.Functions.SelectPocet(Global.Functions.G_DBUHRADY, cStmt + " and rodcis1>0");

		uhrNedopl = (int)Utilities.Functions.SelectPocet("nedopl", cPodmking + " and preplatok<>0");

		uhrDovprepis = (int)Utilities.Functions.SelectPocet("dovpredpis", cPodmking + " and preplatok<>0");

		// With nothing to apply, the reset values are the final result.
		if (i + uhrBezPovin + uhrNedopl + uhrDovprepis == 0)
		{
			oWinow.EndWindow();
			return __Usual._NIL;
		}

		cSQL = "update splatky set ";

		//uhrady pre povinnu osobu
		cSQL += " suma3=suma3+(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis and rodcis1>0 and " + cStmt + " and rodcis1=splatky.pov_rodcis)";

		cSQL += " ,uhrady=uhrady+(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis and rodcis1>0 and " + cStmt + " and rodcis1=splatky.pov_rodcis)";

		// Only rows with at least one matching payment are updated, so a sum() over no rows cannot
		// turn suma3 and uhrady into NULL.
		cSQL += " where rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where rodcis1>0 and rodcis=splatky.rodcis ";
		cSQL += " and " + cStmt + " and rodcis1=splatky.pov_rodcis)";

		cSQL += " and  " + cPodmking;

		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}
		Commit();

		if (uhrNedopl != 0)
		{
			// Overpayments for the same rodcis and pov_rodcis pair are stored negated; the pair is
			// matched by concatenating str() of both numbers.
			cSQL = "update splatky set preplatok=";
			cSQL += "-(select sum(preplatok) from nedopl where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0";
			cSQL += " and rodcis=splatky.rodcis and rodcis2=splatky.pov_rodcis)";

			cSQL += " where str(rodcis)+str(pov_rodcis) IN (select str(rodcis)+str(rodcis2) ";
			cSQL += " from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0)";

			cSQL += " and  " + cPodmking;

			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
			{
				oWinow.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();
		}

		if (uhrDovprepis != 0)
		{
			cSQL = "update splatky set preplatok=";
			cSQL += "-(select sum(preplatok) from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0";
			cSQL += " and rodcis=splatky.rodcis and rodcis2=splatky.pov_rodcis)";

			cSQL += " where str(rodcis)+str(pov_rodcis) IN (select str(rodcis)+str(rodcis2)";
			cSQL += " from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0)";

			cSQL += " and  " + cPodmking;

			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
			{
				oWinow.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();
		}

		// Adding the negated preplatok means a positive overpayment in nedopl or dovpredpis lowers
		// the amount left in suma3.
		cSQL = "update splatky set suma3=suma3+preplatok where preplatok <> 0 and " + cPodmking;
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}
		Commit();

		//splatky
		cSQL = "update splatky set splzvys1=spl1-suma3,suma3=0";
		cSQL += " where  " + cPodmking;

		cSQL += " and spl1=0 and spl2=0";

		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}

		// Installments 1 to 3 are consumed in order; the text of i and i+1 builds the column
		// names, e.g. spl2 and spl3.
		for (i = 1; i <= 3; i++)
		{
			cSplzvys = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i));
			newRodcis = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i + 1));

			if (XSharp.RT.Functions.IsNil(p_rodcis))
			{
				oWinow.info("Splátky", cSplzvys);
			}

			// When the next installment is 0, splN is treated as the last one: the whole remaining
			// suma3 is taken off it.
			cSQL = "update splatky set splzvys" + cSplzvys + "=spl" + cSplzvys + "-suma3,suma3=spl" + cSplzvys + "-suma3";
			cSQL += " where  " + cPodmking;
			cSQL += " and spl" + cSplzvys + "<>0 and spl" + newRodcis + "=0";

			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
			{
				oWinow.EndWindow();
				Rollback();
				return __Usual._NIL;
			}

			// Waterfall step, e.g. spl1=100, spl2=100, spl3=0, suma3=150: i=1 gives splzvys1=0 and
			// suma3=50; at i=2 the last-installment case above gives splzvys2=50.
			cSQL = "update splatky set ";
			cSQL += "splzvys" + cSplzvys + "=CASE when suma3 >= spl" + cSplzvys +
				" then 0 ELSE spl" + cSplzvys + "-suma3 END";
			cSQL += ",suma3=CASE when suma3 >= spl" + cSplzvys +
				" then suma3-spl" + cSplzvys + " ELSE 0 END";

			cSQL += " where  " + cPodmking;
			cSQL += " and spl" + cSplzvys + ">0 and spl" + newRodcis + ">0";

			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
			{
				oWinow.EndWindow();
				Rollback();
				return __Usual._NIL;
			}
			Commit();
		}

		// Installment 4 has no following column to check, so it always takes the rest of suma3.
		cSplzvys = "4";

		cSQL = "update splatky set splzvys" + cSplzvys + "=spl" + cSplzvys + "-suma3";
		cSQL += ",suma3=0";
		cSQL += " where  " + cPodmking;
		cSQL += " and spl" + cSplzvys + "<>0";

		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}

		Commit();

		// splzvys5 to splzvys13 are not changed by this method after the reset, so they still hold
		// their scheduled amounts in this total.
		cSQL = "update splatky set splzvysok = splzvys1+splzvys2+splzvys3+splzvys4+splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12+splzvys13 ";

		cSQL += " where " + cPodmking;
		if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
		{
			oWinow.EndWindow();
			Rollback();
			return __Usual._NIL;
		}

		oWinow.EndWindow();
		Commit();
		Utilities.Functions.MONITOR("############# koniec AktualizujSplatkyDzn2013(p_rodcis,NedoplAno)", p_rodcis);
		return __Usual._NIL;
	}

	/// <summary>
	/// Converts the value to text and keeps only the characters 0 to 9, e.g. "12/34" becomes
	/// "1234"; NIL or text without digits gives an empty string.
	/// </summary>
	private static string RodcisPreSql(__Usual rodcis)
	{
		string text = XSharp.RT.Functions.AsString(rodcis) ?? string.Empty;
		StringBuilder cisla = new StringBuilder();
		foreach (char znak in text)
		{
			if (znak >= '0' && znak <= '9')
			{
				cisla.Append(znak);
			}
		}
		return cisla.ToString();
	}
}
