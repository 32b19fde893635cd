/*
 * Two button handlers for this dialog. The first runs four SQL checks for codes used in the CS and
 * PA tables that have no match in their lookup tables. It gathers the results into one text
 * report, then either opens that report as a file or shows a message that nothing was found. The
 * second optionally empties five tables and imports data once for each row of nazku. It then
 * copies ico into pov_ico in VL. Every statement goes through oShellOkno, in this order.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using static Utilities.Functions;

public partial class DlgZmeny : DialogWindow
{
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKontrolaCiselnikov(params __Usual[] args)
	{
		SQLSelect q;
		string s = "";
		string ss = "";
		oInfoOkno.info(new __Usual[] { "Kontrola", "Čakaj - pracujem" });
		// Each check selects the distinct values of a column that have no matching key in a lookup
		// table. Every table name is built by putting G_IKNtext in front of it.
		s = "select distinct drs from " + G_IKNtext + "cs where drs not IN(select kod from  " + G_IKNtext + "drs)";

		q = new SQLSelect(s, oSpojenie1);
		q.Execute();

		// If any query fails, the info window is hidden and the handler returns at once, so
		// results from checks that already ran are never shown.
		if (!(bool)ShowSelError_xide(false, false, q))
		{
			oInfoOkno.Hide();
			OZT("Chyba pri select", s);
			return __Usual._NIL;
		}
		// BoF and EoF are both true only for an empty result; in that case the check adds neither
		// a heading nor any codes to the report.
		if (!((bool)q.BoF && (bool)q.EoF))
		{
			ss = ss + "1.znak DRS v CS neexistuje  v číselníku DRS (položka KOD)\n";
			while (!(bool)q.EoF)
			{
				// Str followed by AllTrim turns the code into trimmed text, and each code gets its
				// own line under the heading.
				s = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(q.FIELDGET(DatabaseColumns.DrsCode)));
				ss = ss + s + "\n";
				q.Skip();
			}
		}

		q.Close();

		s = "select distinct pkk from  " + G_IKNtext + "pa where pkk not IN(select id from  " + G_IKNtext + "pkk)";

		q = new SQLSelect(s, oSpojenie1);
		q.Execute();

		if (!(bool)ShowSelError_xide(false, false, q))
		{
			oInfoOkno.Hide();
			OZT("Chyba pri select", s);
			return __Usual._NIL;
		}
		if (!((bool)q.BoF && (bool)q.EoF))
		{
			ss = ss + "PKK v PA neexistuje  v číselníku PKK (položka ID)\n";
			while (!(bool)q.EoF)
			{
				s = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(q.FIELDGET(DatabaseColumns.PkkCode)));
				ss = ss + s + "\n";
				q.Skip();
			}
		}

		q.Close();

		s = "select distinct drp from  " + G_IKNtext + "pa where drp not IN(select drp from  " + G_IKNtext + "drp)";

		q = new SQLSelect(s, oSpojenie1);
		q.Execute();

		if (!(bool)ShowSelError_xide(false, false, q))
		{
			oInfoOkno.Hide();
			OZT("Chyba pri select", s);
			return __Usual._NIL;
		}
		if (!((bool)q.BoF && (bool)q.EoF))
		{
			ss = ss + "DRP v PA neexistuje  v číselníku DRP (položka DRP)\n";
			while (!(bool)q.EoF)
			{
				s = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(q.FIELDGET(DatabaseColumns.DrpCode)));
				ss = ss + s + "\n";
				q.Skip();
			}
		}

		q.Close();

		s = "select distinct drv from  " + G_IKNtext + "pa where drv not IN(select id from  " + G_IKNtext + "drv)";

		q = new SQLSelect(s, oSpojenie1);
		q.Execute();

		if (!(bool)ShowSelError_xide(false, false, q))
		{
			oInfoOkno.Hide();
			OZT("Chyba pri select", s);
			return __Usual._NIL;
		}
		if (!((bool)q.BoF && (bool)q.EoF))
		{
			ss = ss + "DRV v PA neexistuje  v číselníku DRV (položka ID)\n";
			while (!(bool)q.EoF)
			{
				s = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(q.FIELDGET(DatabaseColumns.DrvCode)));
				ss = ss + s + "\n";
				q.Skip();
			}
		}

		q.Close();

		oInfoOkno.Hide();
		// ss is still empty only when all four checks found nothing. Otherwise the report is
		// written to kontrcis.txt in G_TEMP_TXT, replacing that file's contents, and then opened.
		if (!XSharp.RT.Functions.Empty(ss))
		{
			ss = ss + "\nAk je to nutné - manuálna oprava";
			XSharp.Core.Functions.MemoWrit(G_TEMP_TXT + "\\kontrcis.txt", ss);
			UTILDZN.Functions.FileOpen(G_TEMP_TXT + "\\kontrcis.txt");
		}
		else
		{
			OZT("Kontrola číselníkov", "Bez závad");
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnNovyKataster(params __Usual[] args)
	{
		int i;
		SQLSelect q;
		string s = "";
		// Answering no to this question ends the handler before anything is changed.
		if (!(bool)OznamOtazka(new __Usual[] { "Otázka", "Pred naplnením nového katastra je nutné vykonať prevod do OLD.\r\n\r\nChceš pokračovať ?" }))
		{
			return __Usual._NIL;
		}
		// Truncation is optional. The first statement that fails triggers a Rollback and a return,
		// so the remaining tables are left alone. Commit is sent only after all five succeed.
		if ((bool)OznamOtazka(new __Usual[] { "truncate VL,PA,CS,BP,UZ", "Chceš truncate ?" }))
		{
			s = "truncate table " + G_IKNtext + "VL";
			if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
			{
				XSharp.RT.Functions.Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			s = "truncate table " + G_IKNtext + "PA";
			if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
			{
				XSharp.RT.Functions.Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			s = "truncate table " + G_IKNtext + "CS";
			if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
			{
				XSharp.RT.Functions.Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			s = "truncate table " + G_IKNtext + "BP";
			if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
			{
				XSharp.RT.Functions.Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			s = "truncate table " + G_IKNtext + "UZ";
			if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
			{
				XSharp.RT.Functions.Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			XSharp.RT.Functions.Send(oShellOkno, "Commit");
		}

		q = new SQLSelect("select * from nazku", oSpojenie1);
		q.Execute();
		// If the query fails or nazku is empty, the handler stops before any import, even though a
		// truncation may already have been committed.
		if (!(bool)ShowSelError_xide(false, true, q) || (bool)q.BoF)
		{
			OZT("Chyba pri select", "select * from nazku");
			return __Usual._NIL;
		}
		while (!(bool)q.EoF)
		{
			// The CisloCode field is read as a string and converted with Val, so "12" becomes 12.
			// Each import also gets the trimmed value of oDCsRDD.
			i = (int)XSharp.RT.Functions.Val((string)q.FIELDGET(DatabaseColumns.CisloCode));
			XSharp.RT.Functions.Send(oShellOkno, "ImportKatasterDBF", i, XSharp.Core.Functions.AllTrim((string)oDCsRDD.Value));
			q.Skip();
		}

		// This runs after all imports and sets pov_ico to ico in every VL row. It ends with Commit
		// on success or Rollback on failure, and returns NIL either way.
		s = "update " + G_IKNtext + "VL set pov_ico=ico";
		if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", s))
		{
			XSharp.RT.Functions.Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			XSharp.RT.Functions.Send(oShellOkno, "Commit");
			return __Usual._NIL;
		}
	}
}
