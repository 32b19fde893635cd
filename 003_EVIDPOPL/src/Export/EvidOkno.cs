/*
 * Checks one record's dov. predpis against its payments and shows the result in three controls.
 * Sumadovpredpis, keyed by oDCRODCIS, returns pUskut: [0] is the predpis or NIL, [1] is the stored
 * remainder, and [2] is an extra amount. The payment sum comes from the shell window's SumaUhrad.
 * The computed remainder is added to running totals that the caller passes in x and gets back in
 * the finally block, so repeated calls over several records accumulate.
 */
using System.Runtime.CompilerServices;
using XSharp;
using VO;

public partial class EvidOknoBr : DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "opakuj", "SumaDovPredpis", "CPredpis", "SucetZvysok", "pbuff" })]
	public virtual __Usual NastavPravDovPredpis(params __Usual[] x)
	{
		// Trailing arguments the caller leaves out become NIL.
		int nPCount = ((x != null) ? x.Length : 0);
		__Usual opakuj = ((nPCount >= 1) ? x[0] : __Usual._NIL);
		__Usual CPredpis = ((nPCount >= 2) ? x[1] : __Usual._NIL);
		__Usual SumaDovPredpis = ((nPCount >= 3) ? x[2] : __Usual._NIL);
		__Usual SucetZvysok = ((nPCount >= 4) ? x[3] : __Usual._NIL);
		__Usual pbuff = ((nPCount >= 5) ? x[4] : __Usual._NIL);
		try
		{
			string buff = "";
			__Usual lRc = true;
			__Array pUskut = new __Array(new __Usual[0]);
			CPredpis = 0;
			__Float ssdosPredpis = 0.0;
			buff = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[1] { oDCRODCIS.Value }));
			bool lNakup = false;
			pUskut = (__Array)AssessmentUtils.Functions.Sumadovpredpis(new __Usual[1] { oDCRODCIS.Value });
			// A NIL predpis sets lNakup. The remainder is then just the negated payment sum, and
			// SumaDovPredpis is not increased.
			if (pUskut[0] == __Usual._NIL)
			{
				CPredpis = 0;
				lNakup = true;
			}
			else
			{
				CPredpis = pUskut[0];
			}
			if (!lNakup)
			{
				SumaDovPredpis += CPredpis;
			}
			double uUhrada = (double)XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "SumaUhrad", new __Usual[3] { (__Usual)buff, (__Usual)"3", __Usual._NIL });
			if (lNakup)
			{
				ssdosPredpis = 0.0 - uUhrada;
			}
			else
			{
				// Example: a predpis of 100.00 and payments of 30.00 give 70.00. A pUskut[2] of -5
				// then adds 5, for 75.00.
				ssdosPredpis = (__Float)(CPredpis - (__Usual)uUhrada);
			}
			if (!(pUskut[2] == 0))
			{
				ssdosPredpis = ssdosPredpis + (__Float)XSharp.RT.Functions.Abs(pUskut[2]);
			}
			SucetZvysok = (__Usual)((__Float)SucetZvysok + ssdosPredpis);
			// Both sides are formatted as Str(…,14,2), so they are compared to two decimals. A
			// mismatch is reported only when the record value is below Val(G_NEZNAMY_0), and only
			// then does the method return false.
			if (XSharp.RT.Functions.Str(new __Usual[3] { ssdosPredpis, 14, 2 }) != XSharp.RT.Functions.Str(new __Usual[3] { pUskut[1], 14, 2 }))
			{
				if (oDCRODCIS.Value < XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_0))
				{
					pbuff += "Suma dov.predpisu (" + XSharp.RT.Functions.Str(new __Usual[3] { CPredpis, 14, 2 }) + ") - suma úhrad(" + XSharp.RT.Functions.Str(new __Usual[3] { uUhrada, 14, 2 }) + ") :" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[3] { ssdosPredpis, 14, 2 })) + " <> Zvyšok dov.predpisu:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[3] { pUskut[1], 14, 2 })) + "\r\n";
					lRc = false;
				}
			}
			// Without a predpis, the controls appear only for a non-zero remainder and show 0 as
			// the predpis. In every lNakup case, CPredpis goes back to the caller as 0.
			if (!lNakup)
			{
				oDCtd_dovpredpis.Value = "Dov. predpis:";
				oDCsingle_dovpredpis.Value = CPredpis;
				oDCsingle_dovpredpiszvysok.Value = ssdosPredpis;
				oDCsingle_dovpredpis.Show();
				oDCsingle_dovpredpiszvysok.Show();
				oDCtd_dovpredpis.Show();
				NastavPravFarby(new __Usual((object)oDCsingle_dovpredpis), new __Usual((object)oDCsingle_dovpredpiszvysok));
			}
			else if (ssdosPredpis != 0.0)
			{
				oDCtd_dovpredpis.Value = "Dov. predpis:";
				oDCsingle_dovpredpis.Value = ((!lNakup) ? CPredpis : ((__Usual)0));
				oDCsingle_dovpredpiszvysok.Value = (__Usual)ssdosPredpis;
				CPredpis = 0;
				oDCsingle_dovpredpis.Show();
				oDCsingle_dovpredpiszvysok.Show();
				oDCtd_dovpredpis.Show();
				NastavPravFarby(new __Usual((object)oDCsingle_dovpredpis), new __Usual((object)oDCsingle_dovpredpiszvysok));
			}
			else
			{
				CPredpis = 0;
				oDCtd_dovpredpis.Hide();
				oDCsingle_dovpredpis.Hide();
				oDCsingle_dovpredpiszvysok.Hide();
			}
			return lRc;
		}
		finally
		{
			// Only the positions the caller supplied are written back into x. This also runs when
			// an exception leaves the try block.
			if (nPCount >= 2)
			{
				x[1] = CPredpis;
				if (nPCount >= 3)
				{
					x[2] = SumaDovPredpis;
					if (nPCount >= 4)
					{
						x[3] = SucetZvysok;
						if (nPCount >= 5)
						{
							x[4] = pbuff;
						}
					}
				}
			}
		}
	}
}
