/*
 * Inserts one row into dbo.StavovaZostava from up to fifteen positional arguments and records it
 * in memory. A rodcis seen for the first time in the shared aExistRodcis list gets kind " " and
 * its name and street columns, and a repeat gets "x" with those columns blank. The incoming and
 * outgoing balances are split into positive parts and a summed negative part, and a warning is
 * shown when both are given and do not add up to psaldo. The SQL text runs through oShellOkno and
 * is committed or rolled back, and on success the new identity and key fields are added to
 * aStavovaZostavaPoplatnik.
 */
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		[XSharp.Internal.ClipperCallingConvention(new string[] { "prodcis", "pRodcis1", "prcico", "pPoplatnik", "pUlica", "pdruh", "pPopis", "pDatSplat", "pma_dat", "pdal", "psaldo", "pVS", "pdruh1", "psaldo_in", "psaldo_out" })]
		public static __Usual StavovaZostavaInsert(params __Usual[] Args)
		{
			// A null Args array counts as no arguments, so every parameter stays NIL.
			int nArgs = Args == null ? 0 : Args.Length;
			__Usual prodcis = nArgs > 0 ? Args[0] : __Usual._NIL;
			__Usual pRodcis1 = nArgs > 1 ? Args[1] : __Usual._NIL;
			__Usual prcico = nArgs > 2 ? Args[2] : __Usual._NIL;
			__Usual pPoplatnik = nArgs > 3 ? Args[3] : __Usual._NIL;
			__Usual pUlica = nArgs > 4 ? Args[4] : __Usual._NIL;
			__Usual pdruh = nArgs > 5 ? Args[5] : __Usual._NIL;
			__Usual pPopis = nArgs > 6 ? Args[6] : __Usual._NIL;
			__Usual pDatSplat = nArgs > 7 ? Args[7] : __Usual._NIL;
			__Usual pma_dat = nArgs > 8 ? Args[8] : __Usual._NIL;
			__Usual pdal = nArgs > 9 ? Args[9] : __Usual._NIL;
			__Usual psaldo = nArgs > 10 ? Args[10] : __Usual._NIL;
			__Usual pVS = nArgs > 11 ? Args[11] : __Usual._NIL;
			__Usual pdruh1 = nArgs > 12 ? Args[12] : __Usual._NIL;
			__Usual psaldo_in = nArgs > 13 ? Args[13] : __Usual._NIL;
			__Usual psaldo_out = nArgs > 14 ? Args[14] : __Usual._NIL;
			try
			{
				string cSQL = ""; string cDruh = ""; string cProdcis = ""; string cProdcisN = ""; string cPoznamka = "";
				// The check is decided before NIL balances are set to 0, so it runs only when the
				// caller passed both of them.
				bool lCheckSaldo = !IsNil(psaldo_in) && !IsNil(psaldo_out);
				if (IsNil(psaldo_in))
				{
					psaldo_in = 0;
				}
				if (IsNil(psaldo_out))
				{
					psaldo_out = 0;
				}
				// aExistRodcis keeps its entries across calls and keeps this one even if the
				// insert below fails.
				if (AScan(aExistRodcis, prodcis) == 0)
				{
					AAdd(aExistRodcis, prodcis);
					cDruh = " ";
				}
				else
				{
					cDruh = "x";
				}
				// Negative balances add into nkon and leave their own part at 0. For example, in
				// -10 and out 25 give nkon -10, npre 0 and nPre 25.
				__Float nkon = 0.00;
				__Float npre;
				__Float nPre;
				if (psaldo_in < 0)
				{
					nkon = nkon + (__Float)psaldo_in;
					npre = 0.00;
				}
				else
				{
					npre = (__Float)psaldo_in;
				}
				if (psaldo_out < 0)
				{
					nkon = nkon + (__Float)psaldo_out;
					nPre = 0.00;
				}
				else
				{
					nPre = (__Float)psaldo_out;
				}
				if (lCheckSaldo)
				{
					// Continuing the example, psaldo 15 gives 15 - (0 + 25 - 10) = 0, so no
					// warning is shown.
					__Float nrozdiel = (__Float)(psaldo - (__Usual)(npre + nPre + nkon));
					// Comparing the two-decimal string treats any difference that rounds to zero
					// as a match.
					if (!(AllTrim(Str(nrozdiel, 12, 2)) == "0,00" || AllTrim(Str(nrozdiel, 12, 2)) == "-0,00"))
					{
						cPoznamka = cPoznamka + "VS:" + AllTrim(Str(prodcis)) + "  Saldo:" + Str(psaldo, 12, 2) + "  Preplatky,v splatnosti,po splatnosti:" + Str(npre + nPre + nkon) + "\r\n";
						OZT("Upozornenie StavovaZostavaInsert", cPoznamka);
					}
				}
				cProdcis = AllTrim(Str(prodcis));
				cProdcisN = AllTrim(Str(pRodcis1));
				// No column list is given, so the order of the values below must follow the
				// table's column order.
				cSQL = "insert into dbo.StavovaZostava values(";
				cSQL = cSQL + "'" + cDruh + "'";
				cSQL = cSQL + "," + cProdcis;
				cSQL = cSQL + "," + cProdcisN;
				cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pPoplatnik)) + "'";
				if (cDruh == " ")
				{
					cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)prcico)) + "'";
					cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pPoplatnik)) + "'";
					cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pUlica)) + "'";
				}
				else
				{
					cSQL = cSQL + ",''";
					cSQL = cSQL + ",''";
					cSQL = cSQL + ",''";
				}
				if (IsNil(pVS))
				{
					cSQL = cSQL + ",''";
				}
				else
				{
					cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pVS)) + "'";
				}
				cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pdruh)) + "'";
				cSQL = cSQL + ",'" + EscapeSqlText((string)pPopis) + "'";
				cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pDatSplat)) + "'";
				// Str writes a decimal comma here, and it is changed to a dot so SQL reads a
				// numeric literal.
				cSQL = cSQL + "," + StrTran(Str(pma_dat, 12, 2), ",", ".");
				cSQL = cSQL + "," + StrTran(Str(pdal, 12, 2), ",", ".");
				cSQL = cSQL + "," + StrTran(Str(psaldo, 12, 2), ",", ".");
				cSQL = cSQL + ",'" + EscapeSqlText(AllTrim((string)pdruh1)) + "'";
				cSQL = cSQL + "," + StrTran(Str(npre, 12, 2), ",", ".");
				cSQL = cSQL + "," + StrTran(Str(nPre, 12, 2), ",", ".");
				cSQL = cSQL + "," + StrTran(Str(nkon, 12, 2), ",", ".");
				cSQL = cSQL + ")";
				// On failure the row is not added to aStavovaZostavaPoplatnik and the function
				// returns false.
				if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
				{
					oInfoOkno.Hide();
					Send(oShellOkno, "Rollback");
					return false;
				}
				Send(oShellOkno, "Commit");
				// SelectIdentity is read after the commit to get the key of the row just inserted.
				int nIDRec = (int)SelectIdentity();
				AAdd(aStavovaZostavaPoplatnik, new __Array(new __Usual[] { nIDRec, prodcis, pRodcis1, pPoplatnik, pUlica, AllTrim((string)pdruh), AllTrim((string)pPopis) }));
				return true;
			}
			finally
			{
				// The finally block writes the balances back into Args even on failure, so a
				// caller that passed NIL sees 0 there.
				if (nArgs >= 14)
				{
					Args[13] = psaldo_in;
					if (nArgs >= 15)
					{
						Args[14] = psaldo_out;
					}
				}
			}
		}
	}
}
