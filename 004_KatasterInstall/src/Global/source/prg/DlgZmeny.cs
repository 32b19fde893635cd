/*
 * Builds a printable report of the VL records flagged with zmena='Z' and labels each one by
 * checking it against the VLOLD table. The code creates a one-column temporary table and runs the
 * main query. For each row it runs up to two lookups in VLOLD, then appends a fixed-width text
 * line to the table. It sets the global report title, column header and summary before the report
 * file is opened through the shell window. Any failed query hides the progress window and returns
 * false.
 */
using System;
using VO;
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Util = Utilities.Functions;
using G = Global.Functions;

public partial class DlgZmeny : DialogWindow
{

    /// <summary>
    /// The args are not read. The method returns NIL after the report is shown and false on any
    /// failure path.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTalmelorZmienVL(params __Usual[] args)
    {
        string cSQL, cNovyClen, cVla;
        SQLSelect oSQLS1, oSQLS2;
        int nRecs, nAkt;
        DbServer oDBRP2;
        __Array aDbs = new __Array(new __Usual[0]);
        string cClv, cPcs, cIco, cNamSubor;
        G.G_TALMELOR_RP2NADPIS = "Zmeny v novej databáze vlastníkov (VL)";
        cNamSubor = G.G_TalmelorVzor + "\\kataster\\ZmenyVL.rpt";
        // The single character column "aaa" is 200 wide and holds one whole report line per row.
        RT.AAdd(aDbs,
                new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
        // A null result means the report table could not be created, so the method falls through
        // to the final return false.
        oDBRP2 = (DbServer)__Usual.ToObject(Util.CreateGENRPT(aDbs));
        if (oDBRP2 != null)
        {
            G.oInfoOkno.info("Zmeny v katastri - príprava tlače");
            cSQL = "select * from  " + G.G_IKNtext + "VL where zmena='Z' order by clv,pcs,ico";

            oSQLS1 = new SQLSelect(cSQL, new __Usual(G.oSpojenie1));
            oSQLS1.Execute();

            if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(oSQLS1)))
            {
                G.oInfoOkno.Hide();
                return false;
            }

            // nRecs is read once and used both for the progress counter and for the summary count.
            nRecs = (int)oSQLS1.RecCount;
            nAkt = 0;
            G.G_TALMELOR_RP2HLAV = "              IČO         CLV   PCS   VS    CIT/MEN   RCI         PVZ       KPV TVL Vlastník";
            while (!(bool)oSQLS1.EoF)
            {
                nAkt++;
                G.oInfoOkno.info("Zmeny v katastri - príprava tlače", RT.Str(nAkt, 5) + "/" + RT.Str(nRecs, 5));
                cClv = Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.ClvCode)));
                cPcs = Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.PcsCode)));
                cIco = Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.IcoCode)));
                cVla = Core.AllTrim((string)oSQLS1.FIELDGET(DatabaseColumns.VlaCode));
                // The label starts as 14 spaces, which RT.Empty treats as empty and so means no
                // label yet. Both labels below are also 14 characters long, so the columns stay
                // aligned with the header.
                cNovyClen = Core.Space(14u);
                cSQL = "select clv from  " + G.G_IKNtext + "VLOLD where clv=" + cClv + " and pcs=" + cPcs;
                oSQLS2 = new SQLSelect(cSQL, new __Usual(G.oSpojenie1));
                oSQLS2.Execute();
                if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(oSQLS2)))
                {
                    G.oInfoOkno.Hide();
                    return false;
                }
                // BoF and EoF both true means no VLOLD row has this clv/pcs.
                if ((bool)oSQLS2.BoF && (bool)oSQLS2.EoF)
                {
                    // nenasiel ani podla PCS, vsetko sa meni
                    cNovyClen = "nové CLV/PCS  ";
                }
                oSQLS2.Close();
                // The second lookup runs only when clv/pcs exists in VLOLD. It narrows the match
                // by ico and by vla, with apostrophes doubled so the quoted literal stays valid.
                if (RT.Empty(cNovyClen))
                {
                    // je a podla CLV/PCS, hladam podla ICO/VLA
                    cSQL = "select clv from  " + G.G_IKNtext + "VLOLD where clv=" + cClv + " and pcs=" + cPcs;
                    cSQL = cSQL + " and ico=" + cIco + " and vla='" + cVla.Replace("'", "''") + "'";
                    oSQLS2 = new SQLSelect(cSQL, new __Usual(G.oSpojenie1));
                    oSQLS2.Execute();
                    if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(oSQLS2)))
                    {
                        G.oInfoOkno.Hide();
                        return false;
                    }
                    if ((bool)oSQLS2.BoF && (bool)oSQLS2.EoF)
                    {
                        cNovyClen = "zmena IČO/VLA ";
                    }
                    oSQLS2.Close();
                }

                // The widths 11, 5, 3, 6, 5/5, 11, 9, 3, 4 and 50, plus the 14-character label and
                // the separators, give 136 characters when each piece is exactly its width.
                cNovyClen = cNovyClen + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.IcoCode))), 11) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.ClvCode))), 5) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.PcsCode))), 3) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.CrcCode))), 6) + " "
                            + (string)Util.rightJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.CitCode))), 5) + "/"
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.MenCode))), 5) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.RciCode))), 11) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.PvzCode))), 9) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.KpvCode))), 3) + " "
                            + (string)Util.leftJustify(Core.AllTrim(RT.Str(oSQLS1.FIELDGET(DatabaseColumns.SheetCode))), 4) + " "
                            + (string)Util.leftJustify(Core.AllTrim((string)oSQLS1.FIELDGET(DatabaseColumns.VlaCode)), 50);
                oDBRP2.Append();
                oDBRP2.FIELDPUT(DatabaseColumns.AaaCode, cNovyClen);
                // Without Skip the EoF test would never become true.
                oSQLS1.Skip();
            }
            oSQLS1.Close();
            // After the data, two rows holding a single space are appended around setting the
            // summary.
            cNovyClen = " ";
            oDBRP2.Append();
            oDBRP2.FIELDPUT(DatabaseColumns.AaaCode, cNovyClen);
            // Every selected row is counted, since the query only returns rows flagged 'Z'.
            G.G_TALMELOR_RP2SUCET = "Počet zmien:" + RT.Str(nRecs, 5);

            oDBRP2.Append();
            oDBRP2.FIELDPUT(DatabaseColumns.AaaCode, cNovyClen);
            // The table is closed before the shell window is asked to open the report.
            oDBRP2.Close();
            G.oInfoOkno.Hide();

            // talmelor zostavy
            RT.Send(new __Usual(G.oShellOkno), "PrezeranieZostavy", cNamSubor);
            return __Usual._NIL;
        }

        return false;
    }
}
