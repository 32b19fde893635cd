/*
 * Loads lookup lists from the database over oSpojenie1 into shared global arrays and returns small
 * fixed texts. NaplnDodavatel and NaplnMestoDodavatel load only once: each records a marker in
 * G_NaplnenyCiselnik after a successful load and skips the query while that marker is present.
 * NaplnR_Z and NaplnTypZmluvy rebuild their arrays on every call. Every query is checked with
 * ShowSelError_xide, and on failure the function returns NIL early.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;


namespace Z09_TaldaNor
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual _KontrolaVerzie(params __Usual[] x)
        {
            // Returns the same fixed text whatever arguments are passed.
            return "Staré Mesto";
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnDodavatel(params __Usual[] x)
        {
            SQLSelect oSel;
            string cSel = "";
            // AScan returns 0 when the marker is absent, so the list is loaded only on the first
            // call.
            if (AScan(G_NaplnenyCiselnik, "dodavatel") == 0)
            {
                // The list is emptied before the query runs. On a query error it stays empty, but
                // no marker is added, so the next call tries again.
                G_CISNAZKU = new __Array(new __Usual[0]);
                cSel = "select priezvisko from evidpopl where prav='.T.' order by 1";
                oSel = new SQLSelect(cSel, new __Usual(oSpojenie1));
                oSel.Execute();
                if (!ShowSelError_xide(false, false, new __Usual(oSel)))
                {
                    return __Usual._NIL;
                }
                if (!oSel.EoF)
                {
                    while (!oSel.EoF)
                    {
                        AAdd(G_CISNAZKU, AllTrim((string)oSel.FIELDGET(ControlSymbols.Priezvisko)));
                        oSel.Skip();
                    }
                }
                oSel.Close();
                // The marker is added only after every row is read, so a failed query is never
                // cached.
                AAdd(G_NaplnenyCiselnik, "dodavatel");
            }
            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnInfo(params __Usual[] x)
        {
            string cInfo = "";
            // Builds a CRLF-separated text with one line per entry.
            cInfo = "Pes - príjem dokladov, iba výpočet" + "\r\n";
            cInfo += "Verej - UhradyIba6=ano" + "\r\n";
            cInfo += "Vjazd - ExportDoExcel=ano" + "\r\n";
            return cInfo;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnMestoDodavatel(params __Usual[] x)
        {
            SQLSelect oSel;
            string cSel = "";
            // Uses the same load-once marker scheme as NaplnDodavatel, but under its own marker
            // "mestodod".
            if (AScan(G_NaplnenyCiselnik, "mestodod") == 0)
            {
                G_CISPOPIS = new __Array(new __Usual[0]);
                // The distinct clause keeps each name only once in G_CISPOPIS.
                cSel = "select distinct(nazov) as nazov from evidpopl where prav='.T.' order by 1";
                oSel = new SQLSelect(cSel, new __Usual(oSpojenie1));
                oSel.Execute();
                if (!ShowSelError_xide(false, false, new __Usual(oSel)))
                {
                    return __Usual._NIL;
                }
                if (!oSel.EoF)
                {
                    while (!oSel.EoF)
                    {
                        AAdd(G_CISPOPIS, AllTrim((string)oSel.FIELDGET(ControlSymbols.Nazov)));
                        oSel.Skip();
                    }
                }
                oSel.Close();
                AAdd(G_NaplnenyCiselnik, "mestodod");
            }
            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnR_Z(params __Usual[] x)
        {
            SQLSelect oQry;
            string cQry = "select * from cisr_z";
            oQry = new SQLSelect(cQry, new __Usual(oSpojenie1));
            oQry.Execute();
            if (!ShowSelError_xide(false, false, new __Usual(oQry)))
            {
                return __Usual._NIL;
            }
            // The array is reset only after the error check, so a failed query leaves the earlier
            // G_CIS_ROZNE contents in place.
            G_CIS_ROZNE = new __Array(new __Usual[0]);
            while (!oQry.EoF)
            {
                AAdd(G_CIS_ROZNE, oQry.FIELDGET(ControlSymbols.RZ));
                oQry.Skip();
            }
            oQry.Close();
            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnTypZmluvy(params __Usual[] x)
        {
            SQLSelect oQry;
            // A null first element becomes an empty string. Single quotes are doubled so the value
            // stays inside the SQL string literal.
            string cKs = ((string)G_INDKS[0] ?? "").Replace("'", "''");
            // The table name gets the year as a suffix except for 2011: for example, G_ROK "2012"
            // gives SpravPop_cisel2012, while "2011" gives plain SpravPop_cisel.
            string cQry = "select * from SpravPop_cisel" +
                          (G_ROK == "2011" ? "" : G_ROK) +
                          " where ks='" + cKs + "' order by popis";
            oQry = new SQLSelect(cQry, new __Usual(oSpojenie1));
            oQry.Execute();
            if (!ShowSelError_xide(false, false, new __Usual(oQry)))
            {
                return __Usual._NIL;
            }
            // As in NaplnR_Z, G_NAZKU is replaced only after a successful query.
            G_NAZKU = new __Array(new __Usual[0]);
            while (!oQry.EoF)
            {
                AAdd(G_NAZKU, oQry.FIELDGET(ControlSymbols.Popis));
                oQry.Skip();
            }
            oQry.Close();
            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh" })]
        public static __Usual NaplnUhrady(params __Usual[] x)
        {
            // The pDruh argument is ignored, and the function always returns NIL without touching
            // any global.
            return __Usual._NIL;
        }
    }
}
