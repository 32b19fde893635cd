/*
 * Recalculates, in the splatky table, how much of each installment (spl1..spl13) is still unpaid,
 * either for one person or for every person in the current selection. A shared where clause is
 * built first. A chain of SQL updates then runs, each sent to the global shell window's StmtExec
 * and committed on its own. The updates reset the totals, load payments and overpayments, and walk
 * the installments in order, consuming the paid amount. Most failed statements hide the info
 * window, then roll back and return NIL.
 */
using XSharp;
using VO;

#pragma warning disable 219

// namespace Utilities {  (ShellOkno is one class in the global namespace: this piece joins it)
	public partial class ShellOkno : VO.ShellWindow {

#region aktualizujsplatkypoplatok(),
		/// <summary>
		/// Takes an optional p_rodcis. With NIL it processes every rodcis returned by EvidStmt and
		/// shows progress in the info window. It always returns NIL.
		/// </summary>
		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "p_rodcis" })]
		public virtual __Usual AktualizujSplatkyPoplatok(params __Usual[] x)
		{
			__Usual p_rodcis = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
			string cStmt, cWherePodm, cPocet1, cPocet2;
			int nSplatkyPocet, i;
			SQLSelect oSel;

			// In read-only mode nothing is written unless pairing is allowed for read-only.
			if (Global.Functions.G_IbaCitanie && !Global.Functions.GParovaniePreIbaCitanie)
			{
				return __Usual._NIL;
			}

			// The multi-installment setting hands the whole job to the other method and skips
			// everything below.
			if (Global.Functions.G_ZMLUVY_VIAC_SPLATOK)
			{
				AktualizujSplatkyPoplatokViacSplatok(p_rodcis);
				return __Usual._NIL;
			}

			Utilities.Functions.MONITOR("********************AktualizujSplatkyPoplatok(p_rodcis)", p_rodcis);

			cWherePodm = " (";
			cWherePodm = (string)(cWherePodm + Utilities.Functions.KSPodmienkaPoc());
			cWherePodm = cWherePodm + ")";
			if (!p_rodcis.IsNil)
			{
				cWherePodm = (string)(cWherePodm + " and rodcis = " + p_rodcis);
			}
			else
			{
				cWherePodm += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
			}

			// Example: with p_rodcis NIL the clause reads " (<KS condition>) and rodcis IN
			// (<EvidStmt>) and <year condition>", and every statement below reuses it.
			cWherePodm += " and " + Global.Functions.G_RokPodmienka;

			// platby
			cStmt = "select max(convert(int,pocet)) as maxpocet from splatky where " + cWherePodm;

			// The highest pocet decides how many installment columns the loop below visits.
			oSel = new SQLSelect(cStmt, new __Usual(Global.Functions.oSpojenie1));
			oSel.Execute();

			// chyba vo vyhladavani - treba urobit korektny select od zaciatku
			if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			// NIL here means no row matched, so there is nothing to recalculate.
			if (oSel.FIELDGET(ControlSymbols._maxpocet).IsNil)
			{
				oSel.Close();
				return __Usual._NIL;
			}

			nSplatkyPocet = (int)oSel.FIELDGET(ControlSymbols._maxpocet);
			oSel.Close();

			if (p_rodcis.IsNil)
			{
				Global.Functions.oInfoOkno.info("Splátky", "Zvyšok");
			}

			// RESET UHRAD a ZVYSKOV na 0
			cStmt = "update splatky set uhrady=0,splzvysok=0,preplatok=0, ";
			cStmt += "splzvys1=0,splzvys2=0,splzvys3=0,splzvys4=0,splzvys5=0,splzvys6=0,";
			cStmt += "splzvys7=0,splzvys8=0,splzvys9=0,splzvys10=0,splzvys11=0,splzvys12=0,splzvys13=0";
			// All totals are zeroed first, so rows without any payment or overpayment end up at 0
			// instead of keeping old values.
			cStmt += " where " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			// Each step commits separately, so a later failure rolls back only that step, not the
			// earlier ones.
			Commit();

			cStmt = "update splatky set uhrady=";
			cStmt += "(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis ";
			cStmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
			cStmt = (string)(cStmt + ("     and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + ")"));
			// The outer condition limits the update to rows with at least one matching payment,
			// since the subquery sum is NULL otherwise.
			cStmt += " where rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis ";
			cStmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
			cStmt = (string)(cStmt + ("     and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + ")"));

			cStmt += " and  " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			// PREPLATKY z nedopl a dovpredpis do platieb idprop=hypo
			cStmt = "update splatky set preplatok=";
			// The nedopl sum is stored negated. The dovpredpis step below subtracts its own sum
			// from this value, so it must run after this one.
			cStmt += "-(select sum(preplatok) from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienka + " and rodcis=splatky.rodcis)";
			cStmt += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0)";
			cStmt += " and  " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			cStmt = "update splatky set preplatok=preplatok";
			cStmt += "-(select sum(preplatok) from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=splatky.rodcis)";
			cStmt += " where rodcis IN (select rodcis from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0)";
			cStmt += " and  " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			// splzvysok starts as the paid amount and is then reduced installment by installment.
			cStmt = "update splatky set splzvysok=uhrady where uhrady<>0 and  " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			// PREPLATKY  DO SPLATOK - VYUZIVANE NA PRECHODNE OBDOBIE POKIAL SA NEPOUZIVLA NELDOPLATKY  DO MODULU PLATBY 
			cStmt = "update splatky set splzvysok=splzvysok+preplatok where preplatok <> 0 and " + cWherePodm;

			// preplatok is added to the paid amount before that amount is spread over the
			// installments.
			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			// Example with nSplatkyPocet 3 and a row holding splzvysok 150, spl1 100, spl2 100,
			// spl3 0: at i=1 (spl2>0) splzvys1 becomes 0 and splzvysok 50. At i=2 (spl3=0)
			// splzvys2 becomes 100-50=50.
			for (i = 1; i <= nSplatkyPocet - 1; i++)
			{
				cPocet1 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i));
				cPocet2 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i + 1));

				if (p_rodcis.IsNil)
				{
					Global.Functions.oInfoOkno.info("Splátky", cPocet1);
				}

				// odcitava sa zbytok spl1 od sumy uhrad (roz. uhrady minule roky) a odpocita sa od splatky splzvyok
				cStmt = "update splatky set splzvys" + cPocet1 + "=spl" + cPocet1 + "-splzvysok,splzvysok=spl" + cPocet1 + "-splzvysok";
				// Rows whose last installment is number i get the whole remainder here, and the
				// result may go negative. Rows with a later installment take the CASE update
				// below, so the two statements never touch the same row.
				cStmt += " where  " + cWherePodm + " and spl" + cPocet1 + ">0 and spl" + cPocet2 + "=0";

				if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
				{
					Global.Functions.oInfoOkno.Hide();
					Rollback();
					return __Usual._NIL;
				}

				// tie kde je zbytok vakou zostane
				cStmt = "update splatky set ";
				// Paid money either covers the installment fully (splzvys 0, leftover carried on)
				// or partly (the shortfall stays, nothing is carried).
				cStmt += "splzvys" + cPocet1 + "=CASE when splzvysok >= spl" + cPocet1 + " then 0 ELSE spl" + cPocet1 + "-splzvysok END";
				cStmt += ",splzvysok=CASE when splzvysok >= spl" + cPocet1 + " then splzvysok-spl" + cPocet1 + " ELSE 0 END";
				cStmt += " where  " + cWherePodm + " and spl" + cPocet1 + ">0 and spl" + cPocet2 + ">0";

				if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
				{
					Global.Functions.oInfoOkno.Hide();
					Rollback();
					return __Usual._NIL;
				}

				Commit();
			}

			// posledna splatka
			cPocet1 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i));
			// After the loop i equals nSplatkyPocet, or 1 when nSplatkyPocet is 0 or 1. cPocet2 is
			// not used below.
			cPocet2 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i + 1));

			// odcitava sa zbytok spl1 od sumy uhrad (roz. uhrady minule roky) a odpocita sa od splatky splzvyok
			cStmt = "update splatky set splzvys" + cPocet1 + "=spl" + cPocet1 + "-splzvysok,splzvysok=spl" + cPocet1 + "-splzvysok";
			// The final installment has no successor, so it takes the whole remainder without the
			// CASE split, for every row where it is positive.
			cStmt += " where  " + cWherePodm + " and spl" + cPocet1 + ">0";

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			Commit();

			// SPLZVYSOK=SUMA(SPLZVYS1:X) - POLOZKA SPLZVYSOK JE VYPOCTOVA A REPROZENTUJE SUMU VSETKYCH SPLATOK
			cStmt = "update splatky set splzvysok = splzvys1+splzvys2+splzvys3+splzvys4+splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12+splzvys13 ";
			// splzvysok is overwritten with the sum of all 13 per-installment remainders,
			// replacing the carried value used in the loop.
			cStmt += " where " + cWherePodm;

			if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cStmt))
			{
				Global.Functions.oInfoOkno.Hide();
				Rollback();
				return __Usual._NIL;
			}

			Global.Functions.oInfoOkno.Hide();

			Commit();

			return __Usual._NIL;
		}
#endregion

	}
// }
