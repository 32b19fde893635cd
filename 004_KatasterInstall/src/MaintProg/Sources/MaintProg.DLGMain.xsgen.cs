/*
 * Builds a printable report of the changes recorded in the UZOLD table. It reads every UZOLD row
 * flagged zmena='Z', ordered by cel and ico, and checks each row against the UZ table. It then
 * writes one fixed-width text line per row into a temporary one-column table created by
 * CreateGENRPT. Each line starts with a 14-character status: "vymazaný CEL" when UZ has no row
 * with that cel, "zmena IČO/UZI" when the cel exists but no row matches the same ico and uzi, and
 * blanks otherwise. The title, column header and total are passed through global variables, and
 * the finished report is opened through the shell window's PrezeranieZostavy with the .rpt path.
 */
using System;
using XSharp;
using VO;

public partial class DlgZmeny : VO.DialogWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTalmelorZmienUZOLD(params __Usual[] c)
    {
        string cSql = "", cl = "", cPom = "";
        SQLSelect oStmt, oStmt1;
        int nPoc, nPoc1;
        DbServer oPom;
        __Array laPom = new __Array(new __Usual[0]);
        string cJr = "", cVyk = "", cLau = "";

        Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v starej databáze užívateľov (UZOLD)";

        cVyk = Global.Functions.G_TalmelorVzor + "\\kataster\\ZmenyUZ.rpt";

        // The report table gets a single character column "aaa" that is 200 wide, and every report
        // line is stored in it.
        XSharp.RT.Functions.AAdd(laPom, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
        oPom = (DbServer)__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(laPom));
        // If the table cannot be created, the method returns false before any query runs.
        if (oPom == null)
        {
            return false;
        }
        Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače");
        cSql = "select * from  " + Global.Functions.G_IKNtext + "UZOLD where zmena='Z' order by cel,ico";

        oStmt = new SQLSelect(cSql, Global.Functions.oSpojenie1);
        oStmt.Execute();
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oStmt))
        {
            Global.Functions.oInfoOkno.Hide();
            return false;
        }
        // The total row count feeds the "n/total" progress text and the final count line.
        nPoc = (int)oStmt.RecCount;
        nPoc1 = 0;
        Global.Functions.G_TALMELOR_RP2HLAV = "               IČO       CEL   VS    Vlastník" + XSharp.Core.Functions.Space(52) + " SIP    SEK PKS PVZ    RZP PPE ";
        while (!(bool)oStmt.EoF)
        {
            nPoc1++;
            Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače", XSharp.RT.Functions.Str(nPoc1, 5) + "/" + XSharp.RT.Functions.Str(nPoc, 5));
            cl = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.CelCode)));
            cPom = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.IcoCode)));
            cLau = XSharp.Core.Functions.AllTrim((string)oStmt.FIELDGET(DatabaseColumns.UziCode));
            // cJr starts as 14 spaces, so Empty(cJr) stays true until a check below sets a status
            // text. The spaces also keep unchanged rows aligned with the flagged ones.
            cJr = XSharp.Core.Functions.Space(14);
            cSql = "select cel,ico from  " + Global.Functions.G_IKNtext + "UZ where cel=" + cl;
            oStmt1 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
            oStmt1.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oStmt1))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }

            // BoF and EoF are both true only when the lookup returned no rows, meaning the cel no
            // longer exists in UZ.
            if ((bool)oStmt1.BoF && (bool)oStmt1.EoF)
            {
                cJr = "vymazaný CEL  ";
            }
            oStmt1.Close();
            // The second lookup runs only when the cel was found and needs a row matching cel, ico
            // and uzi together. Any quotes in uzi are doubled so that it stays a valid SQL
            // literal.
            if (XSharp.RT.Functions.Empty(cJr))
            {
                cSql = "select cel,ico from  " + Global.Functions.G_IKNtext + "UZ where cel=" + cl + " and ico=" + cPom;
                cSql = cSql + " and uzi='" + cLau?.Replace("'", "''") + "'";
                oStmt1 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                oStmt1.Execute();
                if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oStmt1))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }
                if ((bool)oStmt1.BoF && (bool)oStmt1.EoF)
                {
                    cJr = "zmena IČO/UZI ";
                }
                oStmt1.Close();
            }
            // After the status come ico, cel, crc, uzi, sip, sek, pks, pvz, rzp and ppe, with
            // widths 9, 5, 6, 60, 6, 3, 3, 6, 3 and 4, each preceded by one space.
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.IcoCode))), 9);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.CelCode))), 5);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.CrcCode))), 6);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim((string)oStmt.FIELDGET(DatabaseColumns.UziCode)), 60);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.SipCode))), 6);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.SekCode))), 3);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.PksCode))), 3);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.PvzCode))), 6);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.RzpCode))), 3);
            cJr = cJr + " " + (string)UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oStmt.FIELDGET(DatabaseColumns.PpeCode))), 4);
            oPom.Append();
            oPom.FIELDPUT(DatabaseColumns.AaaCode, cJr);
            // Skip comes after the line is written; without it the loop would never reach EoF.
            oStmt.Skip();
        }
        oStmt.Close();
        cJr = " ";
        oPom.Append();
        oPom.FIELDPUT(DatabaseColumns.AaaCode, cJr);
        // The total printed is nPoc from RecCount, not the loop counter. A blank line is appended
        // before this total is set and another one after it.
        Global.Functions.G_TALMELOR_RP2SUCET = "Počet zmien:" + XSharp.RT.Functions.Str(nPoc, 5);
        oPom.Append();
        oPom.FIELDPUT(DatabaseColumns.AaaCode, cJr);

        // The report table is closed before the viewer is asked to show the report.
        oPom.Close();

        Global.Functions.oInfoOkno.Hide();
        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "PrezeranieZostavy", cVyk);
        // Success returns NIL, while every failure path returns false.
        return __Usual._NIL;
    }
}
