/*
 * Lists rows of the UZ table flagged zmena='Z' and labels each against the UZOLD table, then shows
 * the result as a report. The handler first creates a one-column work file. It then walks the
 * flagged rows in cel, ico order, runs up to two lookups per row, and appends one fixed-width text
 * line per row. The heading, title and count strings are set as globals for the report. After
 * closing the work file and hiding the progress window, it sends the report template path to the
 * shell window.
 */
using System;
using System.Linq;
using VO;
using Utilities;
using XSharp.RDD;
using TALMELOR;
using Global;


public partial class DlgZmeny : DialogWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual btnTalmelorZmienUZ(params XSharp.__Usual[] args)
	{
		string de1;
		string cR;
		string cc1, cc2, cUzi;
		SQLSelect xSel1, xSel2;
		int nPoc, n;
		DbServer oDs;
		XSharp.__Array aStru = new XSharp.__Array(new XSharp.__Usual[0]);
		string cRpt;

		Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v novej databáze užívateľov (UZ)";

		cRpt = Global.Functions.G_TalmelorVzor + "\\kataster\\ZmenyUZ.rpt";


		// The work file holds one character field named aaa, 200 wide, so each report line is one
		// record.
		XSharp.RT.Functions.AAdd(aStru, new XSharp.__Array(new XSharp.__Usual[] { "aaa", "C", 200, 0 }));
		oDs = (DbServer)XSharp.__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(new XSharp.__Usual[] { aStru }));
		// Failure to create the work file ends the handler before any progress window is shown.
		if (oDs == null)
		{
			return false;
		}

		Global.Functions.oInfoOkno.info(new XSharp.__Usual[] { "Zmeny v katastri - príprava tlače" });

		de1 = "select * from  " + Global.Functions.G_IKNtext + "UZ where zmena='Z' order by cel,ico";
		xSel1 = new SQLSelect(de1, Global.Functions.oSpojenie1);
		xSel1.Execute();
		// On a failed select the progress window is hidden and false is returned, as on the later
		// failure paths.
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(new XSharp.__Usual[] { false, false, xSel1 }))
		{
			Global.Functions.oInfoOkno.Hide();
			return false;
		}

		// nPoc comes from the record count and serves both the n/nPoc progress text and the final
		// total.
		nPoc = (int)xSel1.RecCount;
		n = 0;

		Global.Functions.G_TALMELOR_RP2HLAV = "               IČO       CEL   VS    Vlastník" + XSharp.Core.Functions.Space(52) + " SIP    SEK PKS PVZ    RZP PPE ";

		while (!(bool)xSel1.EoF)
		{
			n++;
			Global.Functions.oInfoOkno.info(new XSharp.__Usual[] { "Zmeny v katastri - príprava tlače", XSharp.RT.Functions.Str(n, 5) + "/" + XSharp.RT.Functions.Str(nPoc, 5) });
			cc1 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.CelCode)));
			cc2 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.IcoCode)));
			cUzi = XSharp.Core.Functions.AllTrim((string)xSel1.FIELDGET(DatabaseColumns.UziCode));
			// cR starts as 14 blanks, the same width as both labels, so the label column keeps one
			// width. Left blank, it means the CEL exists in UZOLD and CEL, ICO and UZI all still
			// match.
			cR = "              ";

			// cc1 is placed unquoted, so the cel comparison is numeric.
			de1 = "select cel from  " + Global.Functions.G_IKNtext + "UZOLD where cel=" + cc1;
			xSel2 = new SQLSelect(de1, Global.Functions.oSpojenie1);
			xSel2.Execute();
			if (!(bool)UTILDZN.Functions.ShowSelError_xide(new XSharp.__Usual[] { false, false, xSel2 }))
			{
				Global.Functions.oInfoOkno.Hide();
				return false;
			}
			// BoF and EoF both true means the lookup returned no rows.
			if ((bool)xSel2.BoF && (bool)xSel2.EoF)
			{
				cR = "nový CEL      ";
			}
			xSel2.Close();

			// The second lookup runs only when the CEL was found in UZOLD. If no old row matches
			// CEL, ICO and UZI together, the row is marked as a changed ICO/UZI.
			if (XSharp.RT.Functions.Empty(cR))
			{
				de1 = "select cel,ico from  " + Global.Functions.G_IKNtext + "UZOLD where cel=" + cc1 + " and ico=" + cc2;
				// Single quotes in the name are doubled so the string literal stays valid SQL.
				de1 += " and uzi='" + cUzi.Replace("'", "''") + "'";
				xSel2 = new SQLSelect(de1, Global.Functions.oSpojenie1);
				xSel2.Execute();
				if (!(bool)UTILDZN.Functions.ShowSelError_xide(new XSharp.__Usual[] { false, false, xSel2 }))
				{
					Global.Functions.oInfoOkno.Hide();
					return false;
				}
				if ((bool)xSel2.BoF && (bool)xSel2.EoF)
				{
					cR = "zmena IČO/UZI ";
				}
				xSel2.Close();
			}

			// Each value is trimmed and padded to a width (9, 5, 6, 60, 6, 3, 3, 6, 3, 4) after
			// one space. The 14-wide label plus that space puts ICO at column 16, under the
			// heading's 15 leading blanks.
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.IcoCode))), 9 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.CelCode))), 5 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.CrcCode))), 6 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim((string)xSel1.FIELDGET(DatabaseColumns.UziCode)), 60 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.SipCode))), 6 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.SekCode))), 3 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.PksCode))), 3 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.PvzCode))), 6 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.RzpCode))), 3 });
			cR = cR + " " + (string)UTILDZN.Functions.leftJustify(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xSel1.FIELDGET(DatabaseColumns.PpeCode))), 4 });

			oDs.Append();
			oDs.FIELDPUT(DatabaseColumns.AaaCode, cR);

			xSel1.Skip();

		}

		xSel1.Close();

		// After the loop, two records holding a single blank are appended below the data lines.
		cR = " ";
		oDs.Append();
		oDs.FIELDPUT(DatabaseColumns.AaaCode, cR);

		// The total reports nPoc, the select's record count, rather than the loop counter n.
		Global.Functions.G_TALMELOR_RP2SUCET = "Počet zmien:" + XSharp.RT.Functions.Str(nPoc, 5);
		oDs.Append();
		oDs.FIELDPUT(DatabaseColumns.AaaCode, cR);

		oDs.Close();

		Global.Functions.oInfoOkno.Hide();

		// The viewer is reached by a late-bound message carrying only the template path.
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "PrezeranieZostavy", cRpt);


		// Success returns NIL, while each failure path returns false.
		return XSharp.__Usual._NIL;
	}
}
