// New code of part 003 (not in the first commit): functions of EVIDPOPL.Functions that the part calls and nobody
// defines (UpdateVymerc, NastavShellCaption, AktCitajVymer), written from their callers.
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace EVIDPOPL
{
	public static partial class Functions
	{
		// one statement of the C_VYMER build (G_VYMERC) through the shell's transaction; rolled back when it fails
		// (the callers commit)
		public static bool UpdateVymerc(string cSql)
		{
			if (!(bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql))
			{
				RT.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
				return false;
			}
			return true;
		}

		// the C_VYMER build now lives on the shell (ShellOkno_external_class.xxxAktCitajVymer, same parameter); committed here
		[ClipperCallingConvention(new string[] { "paktualny" })]
		public static __Usual AktCitajVymer(params __Usual[] x)
		{
			__Usual paktualny = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
			__Usual lOk = RT.Send(new __Usual(Global.Functions.oShellOkno), "xxxAktCitajVymer", paktualny);
			if ((bool)lOk)
				RT.Send(new __Usual(Global.Functions.oShellOkno), "Commit");      // the build's last statement (saldo): its callers show C_VYMER right after
			return lOk;
		}

		// the shell caption as the start sets it, plus what the totals window (WinVymer) shows
		[ClipperCallingConvention(new string[] { "kDatumu", "lAkt", "datOd", "datDo", "ibaDan", "spl1", "spl2", "spl3", "spl4" })]
		public static __Usual NastavShellCaption(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual kDatumu = n >= 1 ? x[0] : __Usual._NIL;
			__Usual lAkt = n >= 2 ? x[1] : __Usual._NIL;
			string cCaption = "[ " + Global.Functions.G_ROK + "]  [" + Global.Functions.CCODE + "] [" + Global.Functions.SQL_DATABAZA + "] " + Global.Functions.G_VERSION
				+ "     " + RT.DToC(Global.Functions.GToDay);
			if (!RT.IsNil(kDatumu) && (bool)kDatumu)
			{
				cCaption += "     Výmer k dátumu " + (n >= 3 && !RT.IsNil(x[2]) ? RT.DToC(x[2]) : "") + " - " + (n >= 4 && !RT.IsNil(x[3]) ? RT.DToC(x[3]) : "");
			}
			if (!RT.IsNil(lAkt) && (bool)lAkt)
			{
				cCaption += "     Aktualizovaný výmer";
			}
			if (n >= 5 && !RT.IsNil(x[4]) && (bool)x[4])
			{
				cCaption += " (iba daň)";
			}
			string cSpl = "";
			for (int i = 5; i < n && i < 9; i++)
			{
				if (!RT.IsNil(x[i]) && (bool)x[i])
				{
					cSpl += " " + Core.AllTrim(RT.Str(i - 4));
				}
			}
			if (cSpl != "")
			{
				cCaption += " splátky:" + cSpl;
			}
			RT.IVarPut(Global.Functions.oShellOkno, "Caption", cCaption);
			return __Usual._NIL;
		}
	}
}
