// New code of part 003 (not in the first commit): functions of modules that only part 003 calls and that are not
// in the repo (OknaPriStarte, Z06_OPBK, POMOCNE, SQLNEHN, X3_Rozvoj, Kataster06), written from the calls of 003.
// Where a call needs a module of another customer's build that is not here (the DzN overview SQLNEHN, the
// development fee X3_Rozvoj, the ÚPVS info panel of Z06_OPBK), the function says so to the user and returns.
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace OknaPriStarte
{
	public static partial class Functions
	{
		// the documents panel of the register: shown and filled for the current taxpayer
		public static __Usual InfoDokladyInit(params __Usual[] x)
		{
			AssessmentUtils.Functions.InfoDokladyShow();
			AssessmentUtils.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
			return true;
		}

		// reminders (upomienky) panel at the start: the reminders module is not part of this build
		public static __Usual InfoUpomienkyInit(params __Usual[] x)
		{
			return false;
		}

		// edit of a document's delivery date in the register's document grid: doklady.datdor of the row
		// with time stamp pTmst; FALSE = done (the grid keeps its own value), TRUE = nothing was written
		[ClipperCallingConvention(new string[] { "cDatum", "nColumn", "pTmst" })]
		public static bool EvidOkno_DokladyCellEdit(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			string cDatum = n >= 1 && !RT.IsNil(x[0]) ? Core.AllTrim(RT.AsString(x[0])) : "";
			string cTmst = n >= 3 && !RT.IsNil(x[2]) ? Core.AllTrim(RT.AsString(x[2])) : "";
			if (cTmst == "")
			{
				return true;
			}
			string cSql = "update doklady set datdor='" + cDatum.Replace("'", "''") + "' where tmst='" + cTmst.Replace("'", "''") + "'";
			if (!(bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql))
			{
				RT.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
				return true;
			}
			RT.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
			return false;
		}
	}
}

namespace Z06_OPBK
{
	public static partial class Functions
	{
		// the ÚPVS info panel of the Z06_OPBK build is not part of this program
		public static __Usual InfoUPVSInit(params __Usual[] x)
		{
			return false;
		}
	}
}

namespace POMOCNE
{
	public static partial class Functions
	{
		// text buffer of the checks (EVIDPOPL.Kontrola_vymerov_*)
		public static string buf = "";

		// browse of one taxpayer's rows in an auxiliary table (doklady, nedopl, penale, uhrady, splatky ...)
		[ClipperCallingConvention(new string[] { "prodcis", "ptabulka" })]
		public static __Usual OpenPomSQL(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			string cRodcis = n >= 1 && !RT.IsNil(x[0]) ? Core.AllTrim(RT.Str(x[0])) : Core.AllTrim(RT.Str(Global.Functions.G_RODCIS));
			string cTab = n >= 2 && !RT.IsNil(x[1]) ? Core.AllTrim(RT.AsString(x[1])) : "";
			string cSql;
			if (Core.Lower(cTab) == "uhrady")
			{
				cSql = "select * from " + Global.Functions.G_DBUHRADY + " where rodcis=" + cRodcis + " and " + Global.Functions.G_KSPodmienkaUhrady + " and " + Global.Functions.G_Okruh;
			}
			else if (Core.Lower(cTab) == "nedopl")
			{
				cSql = "select * from nedopl where rodcis=" + cRodcis + " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienkaNedopl;
			}
			else
			{
				cSql = "select * from " + cTab + " where rodcis=" + cRodcis + " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
			}
			VO.SQLSelect oSel = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
			oSel.Execute();
			if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
			{
				return __Usual._NIL;
			}
			if ((bool)oSel.BoF && (bool)oSel.EoF)
			{
				oSel.Close();
				AssessmentUtils.Functions.OZT("VS:" + cRodcis, "Poplatník nemá záznam v tabuľke " + cTab);
				return __Usual._NIL;
			}
			VO.DataWindow oOkno = new VO.DataWindow(new __Usual(Global.Functions.oShellOkno));
			oOkno.Caption = "[" + cTab + "]  VS:" + cRodcis;
			oOkno.Use(oSel);
			oOkno.ViewAs(FieldSymbols._browseview);
			oOkno.Show();
			return oOkno;
		}
	}
}

namespace SQLNEHN
{
	public static partial class Functions
	{
		// the overview of the tax on real estate (DzN) is a module of its own that is not part of this program
		public static __Usual OpenPrehladDzn1(params __Usual[] x)
		{
			AssessmentUtils.Functions.OZT("Daň z nehnuteľností", "Prehľad DzN nie je súčasťou tohto programu");
			return false;
		}

		[ClipperCallingConvention(new string[] { "lCelkovy", "pRecno", "lBrowse", "pTmst", "lNovy" })]
		public static __Usual SP4_OpenObjekt(params __Usual[] x)
		{
			AssessmentUtils.Functions.OZT("Daň z nehnuteľností", "Objekty DzN nie sú súčasťou tohto programu");
			return __Usual._NIL;
		}
	}
}

namespace X3_Rozvoj
{
	public static partial class Functions
	{
		// the development fee (ROZVOJ) window belongs to a build that is not part of this program
		[ClipperCallingConvention(new string[] { "pformat", "pakcia", "oSel" })]
		public static __Usual F1_CaseFormat_rozvoj(params __Usual[] x)
		{
			AssessmentUtils.Functions.OZT("Poplatok za rozvoj", "Okno poplatku za rozvoj nie je súčasťou tohto programu");
			return __Usual._NIL;
		}
	}
}

namespace Kataster06
{
	public static partial class Functions
	{
		// the cadastre search texts (owner, user, ownership sheet, e-register) that EvidKataster clears
		public static string G_VLASTNIK = "";
		public static string G_UZIVATEL = "";
		public static string G_LV = "";
		public static string G_EL = "";
	}
}
