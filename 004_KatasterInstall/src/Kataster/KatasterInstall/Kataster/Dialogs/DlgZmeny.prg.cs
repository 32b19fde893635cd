/*
 * Builds a text report of changed entries and opens it for viewing. It reads every row of the
 * G_IKNtext "BP" table marked zmena='Z', in clv, pcs, bnp order. For each row it runs two lookups
 * on the same connection: "BPOLD", to choose a 13-character prefix, and "VL", for vla and crc. It
 * joins these with the row's own fields into one fixed-width line and appends that line to the
 * single-column server from CreateGENRPT. After the loop it sets the report globals and passes the
 * .rpt path to the shell window. Any select failure hides the info window and returns false.
 */
#pragma warning disable 1591
using XSharp;

public partial class DlgZmeny : VO.DialogWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTalmelorZmienBP(params __Usual[] args)
    {
        string x = "";
        string cRiadok = "";
        VO.SQLSelect sel1, sel2;
        int nPoc, nPocDat;
        VO.DbServer o;
        __Array a = new __Array(new __Usual[0]);
        string cSuborTein = "";
        string cClv = "";
        string cPcs = "";
        string cBnp = "";
        string cVla = "";
        string cCrc = "";

        Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v novej databáze bytov (BP)";
        cSuborTein = string.Concat(Global.Functions.G_TalmelorVzor, "\\kataster\\ZmenyBP.rpt");
        // The only column is "aaa", character type, 200 wide, 0 decimals; every report line goes
        // into it through AaaCode. If each justify call returns exactly its stated width, one line
        // is 191 characters long.
        XSharp.RT.Functions.AAdd(a, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
        o = (VO.DbServer)__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(a));
        if (o == null)
        {
            return false;
        }

        Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače");
        x = string.Concat("select * from  ", Global.Functions.G_IKNtext, "BP where zmena='Z' order by clv,pcs,bnp");
        sel1 = new VO.SQLSelect(x, Global.Functions.oSpojenie1);
        sel1.Execute();
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, sel1))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }

        // nPoc is the denominator of the progress text and also the total printed at the end.
        // nPocDat counts the rows actually visited.
        nPoc = (int)sel1.RecCount;
        nPocDat = 0;
        Global.Functions.G_TALMELOR_RP2HLAV = "              CLV   PCS  BNP VS    CIP   CIB CIV        PEC    Výmera    CIT/MEN    PVZ   Vlastník";
        while (!(bool)sel1.EoF)
        {
            nPocDat = nPocDat + 1;
            // Str with width 5 pads both numbers, so the third of 12 rows shows as "    3/   12".
            Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače",
                string.Concat(XSharp.RT.Functions.Str(nPocDat, 5), "/", XSharp.RT.Functions.Str(nPoc, 5)));
            cClv = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.ClvCode)));
            cPcs = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.PcsCode)));
            cBnp = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.BnpCode)));

            x = string.Concat("select clv,pcs from  ", Global.Functions.G_IKNtext, "BPOLD ");
            x = string.Concat(x, " where clv=", cClv, " and pcs=", cPcs, " and bnp=", cBnp);
            sel2 = new VO.SQLSelect(x, Global.Functions.oSpojenie1);
            sel2.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, sel2))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            // When BoF and EoF are both true, BPOLD has no row with this clv/pcs/bnp, so the entry
            // is marked as new. Any match leaves the prefix blank.
            if ((bool)sel2.BoF && (bool)sel2.EoF)
            {
                if (XSharp.RT.Functions.__StringEquals(cBnp, "1"))
                {
                    cRiadok = "nový byt     ";
                }
                else
                {
                    cRiadok = "nový neb.pr. ";
                }
            }
            else
            {
                // All three prefixes are 13 characters long. With the separating space, clv starts
                // at column 15, matching the 14 leading spaces of the header in
                // G_TALMELOR_RP2HLAV.
                cRiadok = "             ";
            }
            sel2.Close();

            // These are reset for every row, so a row with no VL match prints empty vla and crc
            // instead of the previous row's values.
            cVla = "";
            cCrc = "";
            x = string.Concat("select vla,crc from  ", Global.Functions.G_IKNtext, "VL ");
            x = string.Concat(x, " where clv=", cClv, " and pcs=", cPcs);
            sel2 = new VO.SQLSelect(x, Global.Functions.oSpojenie1);
            sel2.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, sel2))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            // Only the first VL row found for clv/pcs is used.
            if (!((bool)sel2.BoF && (bool)sel2.EoF))
            {
                cVla = XSharp.Core.Functions.AllTrim((string)sel2.FIELDGET(DatabaseColumns.VlaCode));
                cCrc = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel2.FIELDGET(DatabaseColumns.CrcCode)));
            }
            sel2.Close();

            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(cClv, 5);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(cPcs, 4);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(cBnp, 3);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(cCrc, 5);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.CipCode), 5, 0)), 5);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.CibCode))), 3);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim((string)sel1.FIELDGET(DatabaseColumns.CivCode)), 10);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.PecCode))), 6);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.VymCode))), 8);
            // CIT is right-justified and MEN left-justified around the "/", so the pair reads as
            // one "CIT/MEN" column under that header.
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.rightJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.CitCode))), 5);
            cRiadok = cRiadok + "/" + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.MenCode))), 5);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(
                XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sel1.FIELDGET(DatabaseColumns.PvzCode))), 6);
            cRiadok = cRiadok + " " + (string)UTILDZN.Functions.leftJustify(cVla, 100);
            o.Append();
            o.FIELDPUT(DatabaseColumns.AaaCode, cRiadok);
            sel1.Skip();
        }
        sel1.Close();

        // Two rows holding a single space are appended after the data rows.
        cRiadok = " ";
        o.Append();
        o.FIELDPUT(DatabaseColumns.AaaCode, cRiadok);
        // The total uses nPoc, the record count taken before the loop.
        Global.Functions.G_TALMELOR_RP2SUCET = string.Concat("Počet zmien:", XSharp.RT.Functions.Str(nPoc, 5));
        o.Append();
        o.FIELDPUT(DatabaseColumns.AaaCode, cRiadok);
        // The server is closed before the report file cSuborTein is sent, late-bound, to
        // PrezeranieZostavy on the shell window.
        o.Close();
        Global.Functions.oInfoOkno.Hide();
        XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "PrezeranieZostavy", cSuborTein);
        return __Usual._NIL;
    }
}
