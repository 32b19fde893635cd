/*
 * Builds per-taxpayer totals in the table named by G_VYMERC by running a long chain of SQL UPDATE
 * statements through UpdateVymerc. Each statement adds a SUM from a source table (splatky, penale
 * or penale1, nedopl, dovpredpis, pokuty, urok or urok1, the payments table G_DBUHRADY) to one
 * column of each G_VYMERC row, matched on rodcis. Which statements run depends on the codes in
 * G_PRISTUP: fixed groups cover STA/POZ/BYT, PES, AUP and AUN, and loops cover every other code
 * using the same-position entries of G_FORMAT and G_KS. A progress window reports each stage, and
 * oShellOkno is told to commit after each stage. The run ends by computing saldo from the summed
 * columns. The first failed update returns false at once.
 */
using System.Runtime.CompilerServices;
using XSharp;
using VO;
using static Global.Functions;
using static XSharp.RT.Functions;
namespace EVIDPOPL
{
	public static partial class Functions
	{
		/// <summary>
		/// The Clipper calling convention lets callers pass a variable number of untyped arguments;
		/// the only named one, paktualny, is read from the first slot.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "paktualny" })]
		public static __Usual AktCitajVymer2014([CompilerGenerated] params __Usual[] x)
		{
			// A null or empty argument array yields NIL instead of an index error.
			__Usual paktualny = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
			// lOk is the result, returned as a logical inside a __Usual: false as soon as any
			// update fails, true only after the final saldo update succeeds.
			__Usual lOk;
			string cSprava;
			// j is a 1-based position in G_PRISTUP, converted to a 0-based index whenever an array
			// is read.
			uint j;
			string cProgres;
			string cDanPov;
			lOk = true;
			// cSprava holds the SQL text of the statement being built and is rebuilt from scratch
			// before each UpdateVymerc call.
			cSprava = "";
			// cProgres remembers the G_KS value handled last in each per-code loop, so that
			// consecutive entries with the same code are processed only once.
			cProgres = "";
			cDanPov = "";
			// Progress window owned by oShellOkno; each info call shows the current stage under
			// the same title.
			var oInfo = new TestOznam(oShellOkno);
			oInfo.Show();
			oInfo.info("Celkový výmer", "Daň");
			// AScan returns a 1-based position, or 0 if the value is absent, so this group runs
			// only when all three codes STA, POZ and BYT are present.
			if (AScan(G_PRISTUP, "STA") > 0 && AScan(G_PRISTUP, "POZ") > 0 && AScan(G_PRISTUP, "BYT") > 0)
			{
				// Adds instalment sums from splatky with KS '02', restricted to pov_rodcis 1 or to
				// pov_rodcis above 4 where the flat, building or land sums are non-zero. Every
				// statement in this method adds to the column's current value, so running it on a
				// table that already holds totals adds them a second time.
				cSprava = "update " + G_VYMERC + " set dan=dan+";
				// G_RokPodmienka and G_KSPodmienkaIbaKS are SQL fragments pasted in verbatim; the
				// second is an expression compared here with the literal '02'.
				cSprava += " (select SUM(suma) from splatky where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02'";
				cSprava += " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
				cSprava += ")";
				// The outer WHERE limits the update to taxpayers found in splatky under a similar
				// filter. For a taxpayer with no matching rows, SQL SUM returns NULL, and adding
				// NULL to a column makes the column NULL.
				cSprava += " where rodcis in (select rodcis from splatky where "+G_RokPodmienka+" and rtrim(ks)='02'";
				cSprava += " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
				cSprava += ")";
				// A failed statement ends the method with false. Later stages, the commits and the
				// window close are then skipped.
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// GPenale1 selects the penalty table (penale1 when true, penale otherwise), and
				// ks1=2 picks this group's penalty rows.
				cSprava = " update "+G_VYMERC+" set penale=penale + (select SUM(sumapen) from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and ks1=2)";
				cSprava += " where rodcis IN (select rodcis from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where "+G_RokPodmienka+" and ks1=2 and sumapen<>0 and "+G_KSPodmienkaIbaKS+"='02')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Arrears use G_RokPodmienkaNedopl instead of G_RokPodmienka and are picked by the
				// text in typ, not by a numeric code.
				cSprava = " update "+G_VYMERC+" set nedopl=nedopl + (select SUM(nedopl) from nedopl ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienkaNedopl+" and "+G_KSPodmienkaIbaKS+"='02' and typ='Daň z nehnuteľností')";
				cSprava += " where rodcis IN (select rodcis from nedopl where "+G_RokPodmienkaNedopl+" and nedopl<>0 and "+G_KSPodmienkaIbaKS+"='02' and typ='Daň z nehnuteľností')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Additional assessments for this group are picked by id_mcasti=2, the same number
				// used as ks1 for penalties and interest.
				cSprava = " update "+G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=2)";
				cSprava += " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=2)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Fines are read from pokuty with the same id_mcasti=2 filter.
				cSprava = " update "+G_VYMERC+" set pokuta=pokuta + (select SUM(pokuta) from pokuty ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=2)";
				cSprava += " where rodcis IN (select rodcis from pokuty where "+G_RokPodmienka+" and pokuta<>0 and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=2)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// GUrok1 selects the interest source: urok1 summing sumapen, or urok summing
				// urokcelkom. Both paths build a statement that the single call below then runs.
				if (GUrok1)
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(sumapen) from urok1 where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=2)";
					cSprava += " where rodcis IN (select rodcis from urok1 where "+G_RokPodmienka+" and sumapen<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=2)";
				}
				else
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(urokcelkom) from urok where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=2)";
					cSprava += " where rodcis IN (select rodcis from urok where "+G_RokPodmienka+" and urokcelkom<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=2)";
				}
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Payments come from the table named by G_DBUHRADY, filtered by the G_Okruh
				// fragment (cast to string) instead of by the year condition, and matched through
				// G_KSPodmienkaIbaKSUhrady.
				cSprava = "update "+G_VYMERC+" set ";
				cSprava += "uhradene=uhradene+(select SUM(suma) from "+G_DBUHRADY+" where rodcis="+G_VYMERC+".rodcis and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='02')";
				cSprava += " where rodcis in (select rodcis from "+G_DBUHRADY+" where suma<>0 and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='02')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

			}

			// This group has the same seven steps as the STA/POZ/BYT group, but uses pov_rodcis=2,
			// the suma_pes column and code 31. The splatky sum still filters on KS '02'.
			if (AScan(G_PRISTUP, "PES") > 0)
			{
				cSprava = "update "+G_VYMERC+" set dan=dan+";
				cSprava += " (select SUM(suma) from splatky where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02'";
				cSprava += " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
				cSprava += ")";
				cSprava += " where rodcis in (select rodcis from splatky where "+G_RokPodmienka+" and rtrim(ks)='02'";
				cSprava += " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
				cSprava += ")";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}


				// Penalties for this group use ks1=31 in both the inner and the outer subquery.
				cSprava = " update "+G_VYMERC+" set penale=penale + (select SUM(sumapen) from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and ks1=31)";
				cSprava += " where rodcis IN (select rodcis from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where "+G_RokPodmienka+" and ks1=31 and sumapen<>0 and "+G_KSPodmienkaIbaKS+"='02')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Arrears are picked here by the typ text 'Pes'.
				cSprava = " update "+G_VYMERC+" set nedopl=nedopl + (select SUM(nedopl) from nedopl ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienkaNedopl+" and "+G_KSPodmienkaIbaKS+"='02' and typ='Pes')";
				cSprava += " where rodcis IN (select rodcis from nedopl where "+G_RokPodmienkaNedopl+" and nedopl<>0 and "+G_KSPodmienkaIbaKS+"='02' and typ='Pes')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				cSprava = " update "+G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=31)";
				cSprava += " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=31)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				cSprava = " update "+G_VYMERC+" set pokuta=pokuta + (select SUM(pokuta) from pokuty ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=31)";
				cSprava += " where rodcis IN (select rodcis from pokuty where "+G_RokPodmienka+" and pokuta<>0 and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=31)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// The same GUrok1 switch between urok1 and urok applies, now with ks1=31.
				if (GUrok1)
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(sumapen) from urok1 where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=31)";
					cSprava += " where rodcis IN (select rodcis from urok1 where "+G_RokPodmienka+" and sumapen<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=31)";
				}
				else
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(urokcelkom) from urok where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=31)";
					cSprava += " where rodcis IN (select rodcis from urok where "+G_RokPodmienka+" and urokcelkom<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=31)";
				}
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

				// Payments for this group are matched on code '31'.
				cSprava = "update "+G_VYMERC+" set ";
				cSprava += "uhradene=uhradene+(select SUM(suma) from "+G_DBUHRADY+" where rodcis="+G_VYMERC+".rodcis and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='31')";
				cSprava += " where rodcis in (select rodcis from "+G_DBUHRADY+" where suma<>0 and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='31')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

			}

			// This group uses pov_rodcis=3, the suma_aup column, code 23 for penalties,
			// assessments, fines and interest, and '23' for payments.
			if (AScan(G_PRISTUP, "AUP") > 0)
			{
				cSprava = "update "+G_VYMERC+" set dan=dan+";
				cSprava += " (select SUM(suma) from splatky where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02'";
				cSprava += " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
				cSprava += ")";
				cSprava += " where rodcis in (select rodcis from splatky where "+G_RokPodmienka+" and rtrim(ks)='02'";
				cSprava += " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
				cSprava += ")";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set penale=penale + (select SUM(sumapen) from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and ks1=23)";
				cSprava += " where rodcis IN (select rodcis from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where "+G_RokPodmienka+" and ks1=23 and sumapen<>0 and "+G_KSPodmienkaIbaKS+"='02')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				// Arrears are picked by a typ text of their own, unlike the numeric codes in the
				// other steps.
				cSprava = " update "+G_VYMERC+" set nedopl=nedopl + (select SUM(nedopl) from nedopl ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienkaNedopl+" and "+G_KSPodmienkaIbaKS+"='02' and typ='Automaty predajné')";
				cSprava += " where rodcis IN (select rodcis from nedopl where "+G_RokPodmienkaNedopl+" and nedopl<>0 and "+G_KSPodmienkaIbaKS+"='02' and typ='Automaty predajné')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=23)";
				cSprava += " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=23)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set pokuta=pokuta + (select SUM(pokuta) from pokuty ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=23)";
				cSprava += " where rodcis IN (select rodcis from pokuty where "+G_RokPodmienka+" and pokuta<>0 and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=23)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				if (GUrok1)
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(sumapen) from urok1 where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=23)";
					cSprava += " where rodcis IN (select rodcis from urok1 where "+G_RokPodmienka+" and sumapen<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=23)";
				}
				else
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(urokcelkom) from urok where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=23)";
					cSprava += " where rodcis IN (select rodcis from urok where "+G_RokPodmienka+" and urokcelkom<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=23)";
				}
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = "update "+G_VYMERC+" set ";
				cSprava += "uhradene=uhradene+(select SUM(suma) from "+G_DBUHRADY+" where rodcis="+G_VYMERC+".rodcis and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='23')";
				cSprava += " where rodcis in (select rodcis from "+G_DBUHRADY+" where suma<>0 and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='23')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

			}

			// This group uses pov_rodcis=4 and code 24 throughout. Note that its splatky filter
			// tests the column suma_auz.
			if (AScan(G_PRISTUP, "AUN") > 0)
			{
				cSprava = "update "+G_VYMERC+" set dan=dan+";
				cSprava += " (select SUM(suma) from splatky where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02'";
				cSprava += " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
				cSprava += ")";
				cSprava += " where rodcis in (select rodcis from splatky where "+G_RokPodmienka+" and rtrim(ks)='02'";
				cSprava += " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
				cSprava += ")";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set penale=penale + (select SUM(sumapen) from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and ks1=24)";
				cSprava += " where rodcis IN (select rodcis from ";
				cSprava += (!GPenale1 ? "penale" : "penale1");
				cSprava += " where "+G_RokPodmienka+" and ks1=24 and sumapen<>0 and "+G_KSPodmienkaIbaKS+"='02')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				// Arrears are picked by the typ text for this group.
				cSprava = " update "+G_VYMERC+" set nedopl=nedopl + (select SUM(nedopl) from nedopl ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienkaNedopl+" and "+G_KSPodmienkaIbaKS+"='02' and typ='Automaty nevýherné')";
				cSprava += " where rodcis IN (select rodcis from nedopl where "+G_RokPodmienkaNedopl+" and nedopl<>0 and "+G_KSPodmienkaIbaKS+"='02' and typ='Automaty nevýherné')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=24)";
				cSprava += " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=24)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				cSprava = " update "+G_VYMERC+" set pokuta=pokuta + (select SUM(pokuta) from pokuty ";
				cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=24)";
				cSprava += " where rodcis IN (select rodcis from pokuty where "+G_RokPodmienka+" and pokuta<>0 and "+G_KSPodmienkaIbaKS+"='02' and id_mcasti=24)";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				if (GUrok1)
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(sumapen) from urok1 where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=24)";
					cSprava += " where rodcis IN (select rodcis from urok1 where "+G_RokPodmienka+" and sumapen<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=24)";
				}
				else
				{
					cSprava = "update "+G_VYMERC+" set ";
					cSprava += " urok=urok+(select SUM(urokcelkom) from urok where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='02' and ks1=24)";
					cSprava += " where rodcis IN (select rodcis from urok where "+G_RokPodmienka+" and urokcelkom<>0  and "+G_KSPodmienkaIbaKS+"='02' and ks1=24)";
				}
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}
				// Payments are matched on code '24', completing this group before the generic
				// per-code loops.
				cSprava = "update "+G_VYMERC+" set ";
				cSprava += "uhradene=uhradene+(select SUM(suma) from "+G_DBUHRADY+" where rodcis="+G_VYMERC+".rodcis and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='24')";
				cSprava += " where rodcis in (select rodcis from "+G_DBUHRADY+" where suma<>0 and "+(string)G_Okruh;
				cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='24')";
				if (!UpdateVymerc(cSprava))
				{
					lOk = false;
					return lOk;
				}

			}
			// Walks every access code. G_PRISTUP, G_FORMAT and G_KS are read at the same index, so
			// they must be at least as long as G_PRISTUP. The six codes handled above are skipped
			// by inexact comparison.
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					// The trimmed G_FORMAT entry is used as the name of the table to sum. A blank
					// entry means the code has no table and is skipped.
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					// Tax for these codes is SUM(p_dan) from that table, with no year or KS
					// condition, except in the case below.
					cSprava = "update "+G_VYMERC+" set dan=dan+";
					cSprava += "(select SUM(p_dan) from "+cDanPov+" where rodcis="+G_VYMERC+".rodcis";
					// Only when G_VERSION is "Dralatix" and the table name upper-cases to VEREJ
					// does the sum also filter on this entry's G_KS. The same test below adds the
					// matching filter to the outer subquery.
					if (__StringEquals(G_VERSION, "Dralatix") && __StringEquals(XSharp.Core.Functions.Upper(cDanPov), "VEREJ"))
					{
						cSprava += " and ks='"+(string)G_KS[(int)j - 1]+"'";
					}
					cSprava += ")";
					cSprava += " where rodcis in (select rodcis from "+cDanPov;
					if (__StringEquals(G_VERSION, "Dralatix") && __StringEquals(XSharp.Core.Functions.Upper(cDanPov), "VEREJ"))
					{
						// The outer subquery has no other WHERE, so the KS filter is opened here
						// with "where" rather than "and".
						cSprava += " where ks='"+(string)G_KS[(int)j - 1]+"'";
					}
					cSprava += ")";
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
				}
			}
			// Late-bound call of oShellOkno's Commit method after the tax stage. The same call
			// follows each loop below.
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Sankčný úrok");
			// "xxxxx" is a starting value that no real G_KS entry is expected to match, so the
			// first eligible entry always runs.
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					// Only consecutive duplicates are skipped, because cProgres holds just the
					// last code handled. With G_KS "10","10","12","10", updates run for entries 1,
					// 3 and 4. Entries skipped for a blank table leave cProgres unchanged, so
					// "10", blank, "10" runs once.
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// Penalties here are picked only by this entry's G_KS value, with no ks1
					// condition.
					cSprava = " update "+G_VYMERC+" set penale=penale + (select SUM(sumapen) from ";
					cSprava += (!GPenale1 ? "penale" : "penale1");
					cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					cSprava += " where rodcis IN (select rodcis from ";
					cSprava += (!GPenale1 ? "penale" : "penale1");
					cSprava += " where "+G_RokPodmienka+" and sumapen<>0 and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					// cProgres is set only after the update succeeds.
					cProgres = (string)G_KS[(int)j - 1];
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Nedoplatok");
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// Arrears for the generic codes are matched by G_KS instead of by typ.
					cSprava = " update "+G_VYMERC+" set nedopl=nedopl + (select SUM(nedopl) from nedopl ";
					cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienkaNedopl+" and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					cSprava += " where rodcis IN (select rodcis from nedopl where "+G_RokPodmienkaNedopl+" and nedopl<>0 and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					cProgres = (string)G_KS[(int)j - 1];
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Dovyrubený predpis");
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// Additional assessments per code follow the same KS pattern and the same
					// duplicate skip.
					cSprava = " update "+G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(dovpredpis) from dovpredpis ";
					cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					cSprava += " where rodcis IN (select rodcis from dovpredpis where dovpredpis<>0 and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					cProgres = (string)G_KS[(int)j - 1];
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Pokuty");
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// Fines per code, with the same skip rules as the loops above.
					cSprava = " update "+G_VYMERC+" set pokuta=pokuta + (select SUM(pokuta) from pokuty ";
					cSprava += " where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+" and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					cSprava += " where rodcis IN (select rodcis from pokuty where "+G_RokPodmienka+" and pokuta<>0 and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					cProgres = (string)G_KS[(int)j - 1];
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Úrok");
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// The GUrok1 switch again selects urok1.sumapen or urok.urokcelkom, now
					// filtered by this entry's G_KS.
					if (GUrok1)
					{
						cSprava = "update "+G_VYMERC+" set ";
						cSprava += " urok=urok+(select SUM(sumapen) from urok1 where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
						cSprava += " where rodcis IN (select rodcis from urok1 where "+G_RokPodmienka+" and sumapen<>0  and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					}
					else
					{
						cSprava = "update "+G_VYMERC+" set ";
						cSprava += " urok=urok+(select SUM(urokcelkom) from urok where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+"  and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
						cSprava += " where rodcis IN (select rodcis from urok where "+G_RokPodmienka+" and urokcelkom<>0  and "+G_KSPodmienkaIbaKS+"='"+(string)G_KS[(int)j - 1]+"')";
					}
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					cProgres = (string)G_KS[(int)j - 1];
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			oInfo.info("Celkový výmer", "Úhrady");
			cProgres = "xxxxx";
			for (j = 1; j <= Len(G_PRISTUP); j++)
			{
				if (!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "STA") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "POZ") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "BYT") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "PES") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUP") &&
					!__Usual.__InexactEquals(G_PRISTUP[(int)j - 1], "AUN"))
				{
					cDanPov = XSharp.Core.Functions.AllTrim((string)G_FORMAT[(int)j - 1]);
					if (Len(cDanPov) == 0)
					{
						continue;
					}
					if (__Usual.__InexactEquals(G_KS[(int)j - 1], cProgres))
					{
						continue;
					}
					// Payments stage. Its statement has three shapes, and two of them ignore the
					// entry's code.
					cSprava = "update "+G_VYMERC+" set ";
					// With G_SumyCezVIEW set, payments come from the view ViewSumaUhradZaRodcis,
					// filtered only by G_RokPodmienka.
					if (G_SumyCezVIEW)
					{
						cSprava += "uhradene=uhradene+(select SUM(suma) from ViewSumaUhradZaRodcis where rodcis="+G_VYMERC+".rodcis and "+G_RokPodmienka+")";
						cSprava += " where rodcis in (select rodcis from ViewSumaUhradZaRodcis where suma<>0)";
					}
					else
					{
						cSprava += "uhradene=uhradene+(select SUM(suma) from "+G_DBUHRADY+" where rodcis="+G_VYMERC+".rodcis and "+(string)G_Okruh;
						// When Val(G_ROK) is at least 2013 and G_DANZNEHN is set, payments match
						// any kspopl in the G_KSUHRADYDZN2013 list, which is pasted in verbatim
						// and must be a parenthesised SQL list.
						if (Val(G_ROK) >= 2013 && G_DANZNEHN)
						{
							cSprava += " and kspopl in "+G_KSUHRADYDZN2013+")";
						}
						else
						{
							cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='"+(string)G_KS[(int)j - 1]+"')";
						}
						// The outer subquery repeats the same choice, so the set of taxpayers
						// updated stays consistent with the summed rows.
						cSprava += " where rodcis in (select rodcis from "+G_DBUHRADY+" where suma<>0 and "+(string)G_Okruh;
						if (Val(G_ROK) >= 2013 && G_DANZNEHN)
						{
							cSprava += " and kspopl in "+G_KSUHRADYDZN2013+")";
						}
						else
						{
							cSprava += " and "+G_KSPodmienkaIbaKSUhrady+"='"+(string)G_KS[(int)j - 1]+"')";
						}
					}
					if (!UpdateVymerc(cSprava))
					{
						lOk = false;
						return lOk;
					}
					cProgres = (string)G_KS[(int)j - 1];
					// In the view case the statement does not depend on the entry, so the loop
					// stops after the first successful update. Otherwise the same payments would
					// be added once per remaining code.
					if (G_SumyCezVIEW)
					{
						break;
					}
					// The same early stop applies in the 2013+ case. For example, G_ROK "2014"
					// with G_DANZNEHN true runs exactly one payment update, whatever the number of
					// codes.
					if (Val(G_ROK) >= 2013 && G_DANZNEHN)
					{
						break;
					}
				}
			}
			__InternalSend(oShellOkno, "Commit", new __Usual[0]);
			// The last stage runs after all component columns have been filled and committed.
			oInfo.info("Celkový výmer", "K úhrade");

			// Recomputes saldo on every row, with no WHERE. For example, dan 100, penale 5, pokuta
			// 0, nedopl 20, dovpredpis 0, urok 2 and uhradene 50 give saldo 77. A NULL in any
			// column makes saldo NULL.
			cSprava = "update "+G_VYMERC+" set saldo=dan+penale+pokuta+nedopl+dovpredpis+urok-uhradene";
			if (!UpdateVymerc(cSprava))
			{
				lOk = false;
			}
			else
			{
				// The progress window is closed only on this successful path.
				oInfo.EndWindow();
				lOk = true;
			}

			// Returns the result: true when saldo was computed, false when any step failed.
			return lOk;
		}
	}
}
