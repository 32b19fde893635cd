/*
 * Builds a printable list of parcels marked as changed. Each PA row with zmena='Z' is looked up in
 * PAOLD to flag parcels that were not there before, then formatted into one fixed-width text line
 * and appended to a one-column table from CreateGENRPT. Globals set here give the report its
 * title, header and count. The shell window then shows the report file.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

/// <summary>
/// The DlgZmeny class.
/// </summary>
public partial class DlgZmeny : DialogWindow
{
	/// <summary>
	/// Returns false if the report table cannot be created or either query reports an error, hiding
	/// the progress window first for query errors; otherwise returns NIL.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnTalmelorZmienPA(params __Usual[] args)
	{
		string cSelect1, cSelect2;
		string ch;
		SQLSelect oSel, oSel2;
		int nRz, i;
		DbServer oRpt;
		__Array aStruct = new __Array();
		string cFile;
		string p, q;

		G_TALMELOR_RP2NADPIS = "Zmeny v novej databáze parciel (PA)";
		cFile = G_TalmelorVzor + "\\kataster\\ZmenyPA.rpt";

		// The table has a single 200-character field, and each formatted row is written into it.
		AAdd(aStruct, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
		oRpt = (DbServer)__Usual.ToObject(CreateGENRPT(aStruct));
		if (oRpt == null)
		{
			return false;
		}

		oInfoOkno.info("Zmeny v katastri - príprava tlače");
		cSelect1 = "select * from  " + G_IKNtext + "PA where zmena='Z' order by clv,cpa";
		oSel = new SQLSelect(cSelect1, new __Usual(oSpojenie1));
		oSel.Execute();
		if (!(bool)ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			oInfoOkno.Hide();
			return false;
		}

		// nRz is read once before the loop and feeds both the progress counter and the final
		// "Počet zmien" total.
		nRz = oSel.RecCount;
		i = 0;
		G_TALMELOR_RP2HLAV = "              CLV   Parcela   Výmera   DRP PEC    CEL   UMP PVZ    MIV DRV      ";
		while (!(bool)oSel.EoF)
		{
			i++;
			oInfoOkno.info("Zmeny v katastri - príprava tlače", Str(i, 5) + "/" + Str(nRz, 5));
			p = AllTrim(Str(oSel.FIELDGET(DatabaseColumns.ClvCode)));
			q = AllTrim(Str(oSel.FIELDGET(DatabaseColumns.CpaCode)));
			cSelect2 = "select clv,cpa from  " + G_IKNtext + "PAOLD where clv=" + p + " and cpa=" + q;
			oSel2 = new SQLSelect(cSelect2, new __Usual(oSpojenie1));
			oSel2.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oSel2)))
			{
				oInfoOkno.Hide();
				return false;
			}

			// PAOLD returning no row (BoF and EoF both true) marks a new parcel; the blank
			// alternative has the same width so the columns stay aligned.
			if ((bool)oSel2.BoF && (bool)oSel2.EoF)
			{
				ch = "nová parcela ";
			}
			else
			{
				ch = "             ";
			}
			oSel2.Close();
			// Each value is trimmed and passed to leftJustify with its column width, so rows line
			// up under the header.
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.ClvCode))), 5);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.CpaCode))), 9);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.VymCode))), 8);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.DrpCode))), 3);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.PecCode))), 6);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.CelCode))), 5);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.UmpCode))), 3);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.PvzCode))), 6);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.MivCode))), 3);
			ch = ch + " " + (string)leftJustify(AllTrim(Str(oSel.FIELDGET(DatabaseColumns.DrvCode))), 8);

			oRpt.Append();
			oRpt.FIELDPUT(DatabaseColumns.AaaCode, ch);
			// Skip advances the outer cursor; without it the loop would never reach EoF.
			oSel.Skip();
		}
		oSel.Close();
		// Two blank rows are appended after the last change.
		ch = " ";
		oRpt.Append();
		oRpt.FIELDPUT(DatabaseColumns.AaaCode, ch);
		G_TALMELOR_RP2SUCET = "Počet zmien:" + Str(nRz, 5);
		oRpt.Append();
		oRpt.FIELDPUT(DatabaseColumns.AaaCode, ch);
		oRpt.Close();
		oInfoOkno.Hide();
		// The report table is closed before the viewer opens cFile.
		Send(new __Usual(oShellOkno), "PrezeranieZostavy", cFile);

		return __Usual._NIL;
	}
}
