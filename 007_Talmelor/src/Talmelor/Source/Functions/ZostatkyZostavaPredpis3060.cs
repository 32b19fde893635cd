/*
 * Runs the caller's select and, for each returned row, builds a query over the splatky table for
 * pRodcis and passes it to ZostatkyZostavaSplatky3060. That call fills five amounts by reference,
 * and each amount is added into its own running total. While the running sum splatky is nonzero,
 * the row's amounts are written into the ZostatkyZostava3060 row keyed by the next element of
 * aPor_cis, and each update is committed at once. A failed select or update returns 0; otherwise
 * the five totals are returned as an array.
 */
using XSharp;
using XSharp.Internal;
using VO;
using Core = XSharp.Core.Functions;
using Rt = XSharp.RT.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		[ClipperCallingConvention(new string[] { "pStmtSelect", "pRodcis", "puhradapodmDatum", "aPor_cis", "ppoplatnik", "pulica", "prc_ico", "pdatumod", "pdatumdo" })]
		public static __Usual ZostatkyZostavaPredpis3060(params __Usual[] args)
		{
			int argCount = args == null ? 0 : args.Length;
			// Missing trailing arguments read as NIL, so callers may pass fewer than nine.
			__Usual Param(int index) => index < argCount ? args[index] : __Usual._NIL;

			__Usual pStmtSelect = Param(0);
			__Usual pRodcis = Param(1);
			__Usual puhradapodmDatum = Param(2);
			__Usual aPor_cis = Param(3);
			__Usual ppoplatnik = Param(4);
			__Usual pulica = Param(5);
			__Usual prc_ico = Param(6);
			__Usual pdatumod = Param(7);
			__Usual pdatumdo = Param(8);

			__Float splatnostDoLehoty;
			__Float splatnostPoLehote;
			__Float splatnostDo30;
			__Float splatnostDo60;
			__Float splatnostNad60;
			__Float splatky = default;
			__Float dlzna = default;
			__Float dlznaDoLehoty = default;
			__Float dlznaDo30 = default;
			__Float dlznaDo60 = default;
			__Float dlznaNad60 = default;
			string stmtSelect = "";
			string stmtUpdate = "";
			int nZost, c, ncol;
			uint nREAD = 0;

			SQLSelect sqlNajstSplatky;

			sqlNajstSplatky = new SQLSelect(pStmtSelect, new __Usual((object)Global.Functions.oSpojenie1));
			sqlNajstSplatky.Execute();

			// If the select reported an error, the info window is hidden and 0 is returned instead
			// of an array.
			if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)sqlNajstSplatky)))
			{
				((Window)Global.Functions.oInfoOkno).Hide();
				return 0;
			}

			c = 0;
			splatnostPoLehote = (__Float)0;
			splatnostDoLehoty = (__Float)0;
			splatnostDo30 = (__Float)0;
			splatnostDo60 = (__Float)0;
			splatnostNad60 = (__Float)0;

			// nREAD is pre-incremented, so with 3 records the body runs for nREAD 1, 2 and 3.
			while ((__Usual)(++nREAD) <= sqlNajstSplatky.RecCount)
			{
				nZost = (int)sqlNajstSplatky.FIELDGET((__Usual)FieldNames._rodcis1);
				// pRodcis is the same on every pass; only the pov_rodcis filter varies with the
				// row, and only when G_DANZNEHN is false.
				stmtSelect = "select * from splatky where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=" + Core.AllTrim(Rt.Str(pRodcis));
				if (!Global.Functions.G_DANZNEHN)
				{
					stmtSelect += " and pov_rodcis=" + Core.AllTrim(Rt.Str((__Usual)nZost));
				}

				// Elements 3 to 7 are passed by reference, and the callee's results are read back
				// from the array right after the call.
				__Usual[] splatkyArgs = new __Usual[]
				{
					stmtSelect,
					pdatumod,
					pdatumdo,
					new __Usual((__Usual)dlzna, true),
					new __Usual((__Usual)dlznaDoLehoty, true),
					new __Usual((__Usual)dlznaDo30, true),
					new __Usual((__Usual)dlznaDo60, true),
					new __Usual((__Usual)dlznaNad60, true)
				};
				ZostatkyZostavaSplatky3060(splatkyArgs);
				dlzna = (__Float)splatkyArgs[3];
				dlznaDoLehoty = (__Float)splatkyArgs[4];
				dlznaDo30 = (__Float)splatkyArgs[5];
				dlznaDo60 = (__Float)splatkyArgs[6];
				dlznaNad60 = (__Float)splatkyArgs[7];

				splatnostDoLehoty = splatnostDoLehoty + dlznaDoLehoty;
				splatnostPoLehote = splatnostPoLehote + dlzna;
				splatnostDo30 = splatnostDo30 + dlznaDo30;
				splatnostDo60 = splatnostDo60 + dlznaDo60;
				splatnostNad60 = splatnostNad60 + dlznaNad60;

				// splatky is never reset, so once it is nonzero every later row is written too,
				// unless later amounts bring it back to exactly zero.
				splatky = splatky + (dlznaDoLehoty + dlzna);
				if (splatky != (__Float)0)
				{
					++c;
					// c counts written rows, so the c-th write uses aPor_cis element c at index
					// c-1. When c exceeds its length, an empty row is inserted and its key
					// appended: with 2 keys, the third write creates a third row.
					if (c > Rt.Len(aPor_cis))
					{
						ncol = (int)zOSTATKYZostavaInsertEmpty3060(pRodcis, ppoplatnik, pulica, prc_ico);
						Rt.AAdd((__Array)aPor_cis, (__Usual)ncol);
					}

					stmtUpdate = "update ZostatkyZostava3060 set ";
					stmtUpdate += " rodcis1=" + Core.AllTrim(Rt.Str((__Usual)nZost));
					// Amounts use width 14 with 2 decimals, are trimmed, and have commas turned
					// into dots so the SQL always gets a dot decimal separator.
					stmtUpdate += " ,ZostatokDoLehoty=" + Rt.StrTran(Core.AllTrim(Rt.Str((__Usual)dlznaDoLehoty, 14, 2)), ",", ".");
					stmtUpdate += " ,ZostatokPoLehote=" + Rt.StrTran(Core.AllTrim(Rt.Str((__Usual)dlzna, 14, 2)), ",", ".");
					stmtUpdate += " ,ZostatokPoLehote30=" + Rt.StrTran(Core.AllTrim(Rt.Str((__Usual)dlznaDo30, 14, 2)), ",", ".");
					stmtUpdate += " ,ZostatokPoLehote60=" + Rt.StrTran(Core.AllTrim(Rt.Str((__Usual)dlznaDo60, 14, 2)), ",", ".");
					stmtUpdate += " ,ZostatokPoLehoteNad60=" + Rt.StrTran(Core.AllTrim(Rt.Str((__Usual)dlznaNad60, 14, 2)), ",", ".");
					stmtUpdate += " where por_cis=" + Core.AllTrim(Rt.Str(((IIndexer)aPor_cis)[c - 1]));

					// On failure the info window is hidden, the work is rolled back and 0
					// returned; on success each row is committed on its own.
					if (!(bool)Rt.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", stmtUpdate))
					{
						((Window)Global.Functions.oInfoOkno).Hide();
						Rt.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
						return 0;
					}
					Rt.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
				}

				sqlNajstSplatky.Skip();
			}

			sqlNajstSplatky.Close();

			// The order is before the due date, overdue, up to 30, up to 60, then over 60.
			return new __Array(new __Usual[] { (__Usual)splatnostDoLehoty, (__Usual)splatnostPoLehote, (__Usual)splatnostDo30, (__Usual)splatnostDo60, (__Usual)splatnostNad60 });
		}
	}
}
