/*
 * Rebuilds per-person totals in the table named by G_VYMERC by running a chain of SQL UPDATE
 * statements through the shell window's StmtExec, each adding a summed amount from one source
 * table into one column. Years from 2013 on are handed to AktCitajVymerAktualny2014. Earlier years
 * run the phases in a fixed order: tax, penalties, arrears, additional assessments, fines and
 * interest, then a final saldo total. The global arrays G_PRISTUP, G_FORMAT, G_KS and
 * G_FORMAT_BEZ_ROK are read in parallel by the same 1-based K. Each phase commits once at its end,
 * and any failed statement rolls back, closes the progress window and returns false.
 */
using System.Linq;
using XSharp;
using VO;

public partial class ShellOkno_external_class : ShellOkno {
	/// <summary>
	/// Takes no arguments that it reads. It returns true only after the final saldo update commits.
	/// A false means the last uncommitted phase was rolled back, but earlier phases stay committed.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual AktCitajVymerAktualny(params __Usual[] x) {
		uint I = default;
		string cUpdHelp = "";
		uint K;
		string cVymer = "";
		string cVymerBegin = "";
		// Progress window parented to the shell window. Each phase calls info with a new second
		// text before its statements run.
		TestOznam oFrmX = new TestOznam(Global.Functions.oShellOkno);
		oFrmX.info("Celkový výmer","Vytváram");
		oFrmX.Show();
		// Runs before the year test, so both the 2014 path and the older path start after it.
		AssessmentUtils.Functions.CreateVymer();
		// Val turns the year text into a number. For example, "2012" takes the older path below,
		// while "2013" returns whatever AktCitajVymerAktualny2014 reports.
		if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013) {
			if ((bool)this.AktCitajVymerAktualny2014()) {
				return true;
			} else {
				return false;
			}
		} else {
			oFrmX.info("Celkový výmer","Daň");
			// AScan returns a 1-based position or 0. This branch runs only when STA, POZ and BYT
			// all appear among the access codes.
			if (XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP,"STA")>0 && XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP,"POZ")>0 && XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP,"BYT")!=0) {
				I = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP,"BYT");
				cUpdHelp = "update "+Global.Functions.G_VYMERC+" set dan=dan+";
				// Adds the sum of splzvysok from splatky, limited by the year condition and the KS
				// condition, to this person's dan.
				cUpdHelp = (string)(cUpdHelp+" (select SUM(splzvysok) from splatky where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+" and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)I-1]+"')");
				// The outer WHERE limits the update to persons who have splatky rows for that KS.
				// Without it, a person with none would get dan plus a NULL sum.
				cUpdHelp = (string)(cUpdHelp+" where rodcis in (select rodcis from splatky where "+Global.Functions.G_RokPodmienka+" and rtrim(ks)='"+Global.Functions.G_KS[(int)I-1]+"')");
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				} else {
					// The BYT statement is committed on its own, before the per-table loop starts.
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
				}
				K = 1;
				while (K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP)) {
					// Every entry other than STA, POZ and BYT adds zvysp_dan from the table whose
					// name is in G_FORMAT.
					if (!(__Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)K-1],"STA") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)K-1],"POZ") || __Usual.__InexactEquals(Global.Functions.G_PRISTUP[(int)K-1],"BYT"))) {
						cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
						// An entry with a blank table name produces no statement.
						if (XSharp.RT.Functions.Len(cVymer)!=0) {
							cUpdHelp = "update "+Global.Functions.G_VYMERC+" set dan=dan+";
							cUpdHelp +="(select SUM(zvysp_dan) from "+cVymer+" where rodcis="+Global.Functions.G_VYMERC+".rodcis ";
							// Only for the Dralatix version and a table named VEREJ (any case) is
							// the sum narrowed by ks. For example, table verej with KS 123 yields
							// "... from verej where ks='123')", which also closes the IN subquery.
							if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION,"Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(cVymer),"VEREJ")) {
								cUpdHelp = (string)(cUpdHelp+" and ks='"+Global.Functions.G_KS[(int)K-1]+"'");
							}
							cUpdHelp +=")"+" where rodcis in (select rodcis from "+cVymer;
							if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION,"Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(cVymer),"VEREJ")) {
								cUpdHelp = (string)(cUpdHelp+" where ks='"+Global.Functions.G_KS[(int)K-1]+"')");
							}else {
								cUpdHelp +=")";
							}
							if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
								XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
								oFrmX.EndWindow();
								return false;
							}
						}
					}
					K++;
				}
				// One commit covers every table statement in the loop. A failure inside the loop
				// rolls back only those statements, not the already committed BYT update.
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			} else {
				// Used when any of STA, POZ or BYT is missing. Every entry with a table name adds
				// its zvysp_dan. The VEREJ test reads G_FORMAT_BEZ_ROK here, not the G_FORMAT name
				// used in the other branch.
				for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
					cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
					if (XSharp.RT.Functions.Len(cVymer)==0) {
						continue;
					}
					cUpdHelp = "update "+Global.Functions.G_VYMERC+" set dan=dan+";
					cUpdHelp +="(select SUM(zvysp_dan) from "+cVymer+" where rodcis="+Global.Functions.G_VYMERC+".rodcis ";
					if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION,"Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT_BEZ_ROK[(int)K-1]),"VEREJ")) {
						cUpdHelp = (string)(cUpdHelp+" and ks='"+Global.Functions.G_KS[(int)K-1]+"'");
					}
					cUpdHelp +=")"+" where rodcis in (select rodcis from "+cVymer;
					if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION,"Dralatix") && XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT_BEZ_ROK[(int)K-1]),"VEREJ")) {
						cUpdHelp = (string)(cUpdHelp+" where ks='"+Global.Functions.G_KS[(int)K-1]+"')");
					}else {
						cUpdHelp +=")";
					}
					if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
						XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
						oFrmX.EndWindow();
						return false;
					}
				}
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			}
			oFrmX.info("Celkový výmer","Sankčný úrok");
			// cVymerBegin holds the KS handled last and starts as a marker so the first entry is
			// not skipped. Only adjacent entries with the same KS are skipped. For example, KS
			// list A, A, B, A adds A's sums twice: once for the first A and again for the last.
			cVymerBegin = "xxxxx";
			for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
				// The table name is only used as a gate here. The penalty tables are fixed, and
				// entries with a blank name are ignored.
				cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
				if (XSharp.RT.Functions.Len(cVymer)==0) {
					continue;
				}
				if (__Usual.__InexactEquals(Global.Functions.G_KS[(int)K-1],cVymerBegin)) {
					continue;
				}
				// GPenale1 picks the penale1 table instead of penale for both the sum and the IN
				// subquery.
				cUpdHelp = " update "+Global.Functions.G_VYMERC+" set penale=penale + (select SUM(zvysok) from "+(Global.Functions.GPenale1 ? "penale1" : "penale");
				cUpdHelp = (string)(cUpdHelp+" where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+" and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				// The IN subquery also requires zvysok<>0, so only persons with an open remainder
				// for this KS are updated.
				cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from "+(Global.Functions.GPenale1 ? "penale1" : "penale")+" where "+Global.Functions.G_RokPodmienka+" and zvysok<>0 and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				}
				cVymerBegin = (string)Global.Functions.G_KS[(int)K-1];
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			oFrmX.info("Celkový výmer","Nedoplatok");
			cVymerBegin = "xxxxx";
			for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
				cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
				if (XSharp.RT.Functions.Len(cVymer)==0) {
					continue;
				}
				if (__Usual.__InexactEquals(Global.Functions.G_KS[(int)K-1],cVymerBegin)) {
					continue;
				}
				// Arrears use G_RokPodmienkaNedopl as their year condition instead of
				// G_RokPodmienka.
				cUpdHelp = " update "+Global.Functions.G_VYMERC+" set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
				cUpdHelp = (string)(cUpdHelp+" where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienkaNedopl+" and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from nedopl where "+Global.Functions.G_RokPodmienkaNedopl+" and zvysok<>0 and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				}
				cVymerBegin = (string)Global.Functions.G_KS[(int)K-1];
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			oFrmX.info("Celkový výmer","Dovyrubený predpis");
			cVymerBegin = "xxxxx";
			for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
				cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
				if (XSharp.RT.Functions.Len(cVymer)==0) {
					continue;
				}
				if (__Usual.__InexactEquals(Global.Functions.G_KS[(int)K-1],cVymerBegin)) {
					continue;
				}
				// Same pattern as the penalties phase, summing zvysok from dovpredpis into the
				// dovpredpis column.
				cUpdHelp = " update "+Global.Functions.G_VYMERC+" set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
				cUpdHelp = (string)(cUpdHelp+" where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+" and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from dovpredpis where "+Global.Functions.G_RokPodmienka+" and zvysok<>0 and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				}
				cVymerBegin = (string)Global.Functions.G_KS[(int)K-1];
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			oFrmX.info("Celkový výmer","Pokuty");
			cVymerBegin = "xxxxx";
			for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
				cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
				if (XSharp.RT.Functions.Len(cVymer)==0) {
					continue;
				}
				if (__Usual.__InexactEquals(Global.Functions.G_KS[(int)K-1],cVymerBegin)) {
					continue;
				}
				// Same pattern again, summing zvysok from pokuty into the pokuta column.
				cUpdHelp = " update "+Global.Functions.G_VYMERC+" set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
				cUpdHelp = (string)(cUpdHelp+" where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+" and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from pokuty where "+Global.Functions.G_RokPodmienka+" and zvysok<>0 and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				}
				cVymerBegin = (string)Global.Functions.G_KS[(int)K-1];
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			oFrmX.info("Celkový výmer","Úrok");
			cVymerBegin = "xxxxx";
			for (K=1 ; K<=XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) ; K++) {
				cVymer = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[(int)K-1]);
				if (XSharp.RT.Functions.Len(cVymer)==0) {
					continue;
				}
				if (__Usual.__InexactEquals(Global.Functions.G_KS[(int)K-1],cVymerBegin)) {
					continue;
				}
				// GUrok1 picks urok1 with its zvysok column. Otherwise the urok table is read, and
				// both the sum and the nonzero test use urokzvysok.
				if (Global.Functions.GUrok1) {
					cUpdHelp = "update "+Global.Functions.G_VYMERC+" set ";
					cUpdHelp = (string)(cUpdHelp+" urok=urok+(select SUM(zvysok) from urok1 where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+"  and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
					cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from urok1 where "+Global.Functions.G_RokPodmienka+" and zvysok<>0  and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				}else {
					cUpdHelp = "update "+Global.Functions.G_VYMERC+" set ";
					cUpdHelp = (string)(cUpdHelp+" urok=urok+(select SUM(urokzvysok) from urok where rodcis="+Global.Functions.G_VYMERC+".rodcis and "+Global.Functions.G_RokPodmienka+"  and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
					cUpdHelp = (string)(cUpdHelp+" where rodcis IN (select rodcis from urok where "+Global.Functions.G_RokPodmienka+" and urokzvysok<>0  and "+Global.Functions.G_KSPodmienkaIbaKS+"='"+Global.Functions.G_KS[(int)K-1]+"')");
				}
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
					XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
					oFrmX.EndWindow();
					return false;
				}
				cVymerBegin = (string)Global.Functions.G_KS[(int)K-1];
			}
			XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
			oFrmX.info("Celkový výmer","K úhrade");
			// Adds the six columns for every row. For example, dan 100, penale 5, pokuta 0, nedopl
			// 20, dovpredpis 0 and urok 3 give saldo 128.
			cUpdHelp = "update "+Global.Functions.G_VYMERC+" set saldo=dan+penale+pokuta+nedopl+dovpredpis+urok";
			if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cUpdHelp)) {
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
				oFrmX.EndWindow();
				return false;
			}else {
				// Only this success path closes the window and returns true after the final
				// commit.
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
				oFrmX.EndWindow();
				return true;
			}
		}
	}
}
