/*
 * Rebuilds and refills an SQL summary table from four in-memory arrays, one row per payer, through
 * the shell window's StmtExec, Commit and Rollback messages. With the optional pKS suffix the
 * target table is first recreated as a copy of dbo.zmluvybzostds. After the target is emptied,
 * payers are sorted and each one gathers its matching instalment, arrears and prescription rows
 * into totals. Rows it uses are marked with -1 so no later payer sees them. It returns false on
 * the first failed statement and true otherwise.
 */
using System;
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pKS" })]
		public static __Usual ZmluvybDSinsert(params __Usual[] x)
		{
			int lp = x == null ? 0 : x.Length;
			// pKS is NIL when no argument is passed, and then every statement targets the base
			// table itself.
			__Usual pKS = lp < 1 ? __Usual._NIL : x[0];
			string cSQL = "";
			uint lpos;
			uint lposicia;
			string cTyp = "";
			string lprik = "";
			string lprik51 = "";
			__Float lsuma;
			__Float lx;
			__Float lsuma1;
			__Float lsuma2;
			__Float lsuma3;
			int lPocet;
			int lrodcis = 0;
			int lrodcis1 = 0;
			if (!RT.IsNil(pKS))
			{
				// The result of the drop is not checked, so a missing table does not stop the copy
				// that follows.
				cSQL = "drop table dbo.zmluvybzostds" + (RT.IsNil(pKS) ? "" : (string)pKS);
				RT.Send(Global.Functions.oShellOkno, "StmtExec", cSQL, false);
				RT.Send(Global.Functions.oShellOkno, "Commit");
				cSQL = "select * into dbo.zmluvybzostds" + (RT.IsNil(pKS) ? "" : (string)pKS) + " from dbo.zmluvybzostds";
				if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cSQL, false))
				{
					// Nutne wex zmluvybzost pre priehlad
					RT.Send(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				RT.Send(Global.Functions.oShellOkno, "Commit");
			}
			// The target is emptied in both paths, so a rebuilt copy also starts without rows.
			cSQL = "delete from dbo.zmluvybzostds" + (RT.IsNil(pKS) ? "" : (string)pKS);
			if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
			{
				// nutne wex zmluvybzost pre priehlad
				((VO.Window)Global.Functions.oInfoOkno).Hide();
				RT.Send(Global.Functions.oShellOkno, "Rollback");
				return false;
			}
			RT.Send(Global.Functions.oShellOkno, "Commit");
			// Orders payer rows before the loop with a comparer on their second and first
			// elements.
			RT.ASort(aStavovaZostavaPoplatnik, __Usual._NIL, __Usual._NIL,
				new CodeBlockComparer(new Combiner<__Usual, __Usual, __Usual>((left, right) => ((__Array)left)[1] <= ((__Array)right)[1] && ((__Array)left)[0] <= ((__Array)right)[0]), " {|x, y| x[2] <= y[2] .and. x[1] <= y[1]}"));
			for (uint lPosledny = 1; lPosledny <= RT.Len(aStavovaZostavaPoplatnik); lPosledny++)
			{
				__Array poplatnik = (__Array)aStavovaZostavaPoplatnik[(int)lPosledny - 1];
				lsuma = (__Float)0;
				lrodcis = (int)poplatnik[1];
				lrodcis1 = (int)poplatnik[2];
				lprik = Core.AllTrim((string)poplatnik[3]);
				// A payer with neither a prescription nor an arrears row for its lrodcis gets no
				// row.
				if (RT.AScan(aStavovaZostavaPredpis, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis)), "{|x|x[1]=lrodcis}")) <= 0
					&& RT.AScan(aStavovaZostavaNedopl, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis)), "{|x|x[1]=lrodcis}")) == 0)
				{
					continue;
				}
				// lsuma3 is read from the first matching instalment row before the loop below
				// marks those rows as used.
				lposicia = RT.AScan(aStavovaZostavaSplatky, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis) && __Usual.__InexactEquals(((__Array)row)[1], lrodcis1)), "{|x|x[1]=lrodcis .and. x[2]=lrodcis1}"));
				if (lposicia != 0)
				{
					lsuma3 = (__Float)((__Array)aStavovaZostavaSplatky[(int)lposicia - 1])[5];
				}
				else
				{
					lsuma3 = (__Float)0;
				}
				lsuma1 = (__Float)0;
				// Sums column five of every instalment row that matches both keys. Setting element
				// zero to -1 hides each row from the next scan, which lets the loop end. For
				// example, rows of 100 and 50 give lsuma1 = 150.
				while (true)
				{
					lposicia = RT.AScan(aStavovaZostavaSplatky, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis) && __Usual.__InexactEquals(((__Array)row)[1], lrodcis1)), "{|x|x[1]=lrodcis .and. x[2]=lrodcis1}"));
					if (lposicia == 0)
					{
						break;
					}
					__Array splatka = (__Array)aStavovaZostavaSplatky[(int)lposicia - 1];
					lsuma1 = lsuma1 + (__Float)splatka[4];
					splatka[0] = -1;
				}
				lsuma2 = (__Float)0;
				while (true)
				{
					// Arrears are matched on lrodcis alone, so the first payer with that key takes
					// all of them.
					lposicia = RT.AScan(aStavovaZostavaNedopl, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis)), "{|x|x[1]=lrodcis }"));
					if (lposicia == 0)
					{
						break;
					}
					__Array nedoplatok = (__Array)aStavovaZostavaNedopl[(int)lposicia - 1];
					lsuma2 = lsuma2 + (__Float)nedoplatok[3];
					nedoplatok[0] = -1;
				}
				lpos = RT.AScan(aStavovaZostavaPredpis, new CodeBlock(new Projector<__Usual, __Usual>(row => __Usual.__InexactEquals(((__Array)row)[0], lrodcis) && __Usual.__InexactEquals(((__Array)row)[9], lrodcis1)), "{|x|x[1]=lrodcis .and. x[10]=lrodcis1}"));
				cSQL = "insert into dbo.zmluvybzostds" + (RT.IsNil(pKS) ? "" : (string)pKS) + " values(";
				cSQL += Core.AllTrim(RT.Str(poplatnik[0]));
				cSQL += "," + Core.AllTrim(RT.Str(poplatnik[1], 5));
				cSQL += ",'" + Core.AllTrim(cTyp) + "'";
				cSQL += ",'" + EscapeSqlText(lprik) + "'";
				cSQL += ",'" + EscapeSqlText(Core.AllTrim((string)poplatnik[4])) + "'";
				lprik51 = "";
				if (lpos != 0)
				{
					__Array predpis = (__Array)aStavovaZostavaPredpis[(int)lpos - 1];
					lprik51 = (string)predpis[8];
					cSQL += ",'" + EscapeSqlText((string)predpis[7]) + "'";
					cSQL += ",'" + EscapeSqlText((string)predpis[6]) + "'";
					cSQL += ",'" + EscapeSqlText((string)predpis[4]) + "'";
					cSQL += ",'" + EscapeSqlText((string)predpis[5]) + "'";
					// Str pads the value to width 14 with 2 decimals, and AllTrim and StrTran turn
					// it into an SQL number. For example, 1234.5 becomes 1234.50, with any comma
					// separator changed to a dot.
					cSQL += "," + RT.StrTran(Core.AllTrim(RT.Str(lsuma3, 14, 2)), ",", ".");
					predpis[0] = -1;
					// lsuma1 counts toward the total only when a prescription row matched.
					lsuma = lsuma + lsuma1;
				}
				else
				{
					cSQL += ",'','','','',0";
				}
				cSQL += ",0,''";
				cSQL += ",'rokn'";
				cSQL += "," + RT.StrTran(Core.AllTrim(RT.Str(lsuma2, 14, 2)), ",", ".") + ",' ',0";
				lsuma = lsuma + lsuma2;
				cSQL += ",0,''";
				// With a zero total, no row is inserted if the table already holds one for the
				// same keys. Rows consumed above stay marked in that case.
				if (lsuma == (__Float)0)
				{
					lPocet = (int)UtilityFunctions.Functions.SelectPocet("dbo.ZmluvyBZostDS" + (RT.IsNil(pKS) ? "" : (string)pKS), "rodcis=" + Core.AllTrim(RT.Str(lrodcis)) + " and rodcis1=" + Core.AllTrim(RT.Str(lrodcis1)));
					if (lPocet != 0)
					{
						continue;
					}
				}
				lx = lsuma;
				cSQL += ",'" + RT.StrTran(Core.AllTrim(RT.Str(lsuma, 14, 2)), ",", ".") + "'";
				cSQL += "," + RT.StrTran(Core.AllTrim(RT.Str(lx, 14, 2)), ",", ".");
				cSQL += ",'" + EscapeSqlText(lprik51) + "'";
				cSQL += "," + Core.AllTrim(RT.Str(poplatnik[2], 5));
				cSQL += ")";
				// Each row is committed on its own, so a later failure returns false but keeps the
				// earlier inserts.
				if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
				{
					// nutne wex zmluvybzost pre priehlad
					((VO.Window)Global.Functions.oInfoOkno).Hide();
					RT.Send(Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				RT.Send(Global.Functions.oShellOkno, "Commit");
			}
			return true;
		}
	}
}
