/*
 * Two report entry points build a SQL select over one of two table pairs and hand the open result
 * cursor to StavovaZostava3478. The table is picked by a global flag, and the rows are filtered by
 * a ks list, the evidence statement, an optional date cutoff and an optional predicate subquery.
 * Each method unpacks up to eight Clipper-style arguments, fills defaults for two of them and
 * writes those defaults back to the argument array when it exits. The select runs on the shared
 * connection oSpojenie1. A select error returns false, while an empty result is logged and returns
 * true without calling StavovaZostava3478.
 */
using System;
using XSharp;
using VO;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// The names listed here map in order to argument indexes 0 to 7, which is the order the
        /// unpacking below reads them.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "ppohladavkyzostava" })]
        public static __Usual StavovaZostavaUrok1(params __Usual[] x)
        {
            __Usual pdatumdo;
            // Each slot takes the matching array element, or NIL when the array is null or too
            // short; a call with three arguments leaves pdruh and every later parameter NIL.
            if (x == null || x.Length < 1)
            {
                pdatumdo = __Usual._NIL;
            }
            else
            {
                pdatumdo = x[0];
            }
            __Usual pindks;
            if (x == null || x.Length < 2)
            {
                pindks = __Usual._NIL;
            }
            else
            {
                pindks = x[1];
            }
            __Usual psumarnazostava;
            if (x == null || x.Length < 3)
            {
                psumarnazostava = __Usual._NIL;
            }
            else
            {
                psumarnazostava = x[2];
            }
            __Usual pdruh;
            if (x == null || x.Length < 4)
            {
                pdruh = __Usual._NIL;
            }
            else
            {
                pdruh = x[3];
            }
            __Usual pIbaNenulove;
            if (x == null || x.Length < 5)
            {
                pIbaNenulove = __Usual._NIL;
            }
            else
            {
                pIbaNenulove = x[4];
            }
            __Usual pZohladnenieDokladov;
            if (x == null || x.Length < 6)
            {
                pZohladnenieDokladov = __Usual._NIL;
            }
            else
            {
                pZohladnenieDokladov = x[5];
            }
            __Usual ppredmet;
            if (x == null || x.Length < 7)
            {
                ppredmet = __Usual._NIL;
            }
            else
            {
                ppredmet = x[6];
            }
            __Usual ppohladavkyzostava;
            if (x == null || x.Length < 8)
            {
                ppohladavkyzostava = __Usual._NIL;
            }
            else
            {
                ppohladavkyzostava = x[7];
            }
            String cWhere;
            SQLSelect oSel;
            try
            {
                cWhere = "";
                // Only a NIL flag is replaced, so a false or true supplied by the caller is kept
                // and passed on to StavovaZostava3478.
                if (__Usual.__InexactEquals(pIbaNenulove, __Usual._NIL))
                    pIbaNenulove = false;
                // A NIL value becomes an empty string, so StavovaZostava3478 always receives a
                // string here when it was not supplied.
                if (__Usual.__InexactEquals(pZohladnenieDokladov, __Usual._NIL))
                    pZohladnenieDokladov = "";
                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaUrok1", pdatumdo);
                // GUrok1 true reads urok1, otherwise urok; pindks is appended right after "in", so
                // its text has to carry its own parentheses for the SQL to parse.
                cWhere = (string)("select * from " + (Global.Functions.GUrok1 ? "urok1" : "urok") + " where " + Global.Functions.G_RokPodmienka + " AND ks in " + pindks + " and rodcis in (" + Global.Functions.EvidStmt + ")");
                // The cutoff is added only when pdatumdo differs from the null date; the date text
                // from DToC is parsed with SQL Server style 103 (dd/mm/yyyy), so the runtime date
                // format must produce that layout.
                if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()))
                {
                    cWhere = cWhere + " and convert(datetime,datprep,103)<=convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + "',103)";
                }
                // Matches rows whose trimmed rodcis joined with pov_rodcis appears among rodcis
                // joined with rodcis1 in the first G_FORMAT table filtered by ppredmet; for rodcis
                // 12 and pov_rodcis 5 the key compared is "125".
                if (!XSharp.RT.Functions.Empty(ppredmet))
                {
                    cWhere = (string)(cWhere + (" and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(pov_rodcis))) in (select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + Global.Functions.G_FORMAT[0] +  " where " + ppredmet + ")"));
                }
                // Sorting by priezvisko then rodcis is the order in which StavovaZostava3478
                // receives the rows.
                cWhere = cWhere + " order by priezvisko,rodcis";
                oSel = new SQLSelect(cWhere, Global.Functions.oSpojenie1);
                oSel.Execute();
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
                {
                    return false;
                }
                // EoF and BoF both true means the select returned no rows; that counts as success,
                // and the cursor is closed before returning.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaUrok1", "select * from " + (Global.Functions.GUrok1 ? "urok1" : "urok") + " where ...žiaden úrok", "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));
                    return true;
                }
                // The row count is logged with pdruh and with ppredmet after its single quotes are
                // removed.
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaUrok1", "Počet úrok" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSel.RecCount)), "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));
                // The cursor is still open here and is closed only after StavovaZostava3478
                // returns; "4", "urok1" and the label are fixed for this table pair.
                StavovaZostava3478(oSel, pdatumdo, pindks, psumarnazostava, pdruh, pIbaNenulove, pZohladnenieDokladov, ppredmet, ppohladavkyzostava, "4", "urok1", "Zmluvná pokuta");
                oSel.Close();
                return true;
            }
            finally
            {
                // The finally block runs on every exit, including the early returns and
                // exceptions, so a caller passing these two arguments by reference sees false or
                // an empty string in place of NIL.
                if (x != null && x.Length > 4)
                    x[4] = pIbaNenulove;
                if (x != null && x.Length > 5)
                    x[5] = pZohladnenieDokladov;
            }
        }
        
        /// <summary>
        /// Same flow as StavovaZostavaUrok1; only the table flag, the log text and the three
        /// constants passed to StavovaZostava3478 differ.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "ppohladavkyzostava" })]
        public static __Usual StavovaZostavaUrokzOmeskania(params __Usual[] x)
        {
            __Usual pdatumdo;
            if (x == null || x.Length < 1)
            {
                pdatumdo = __Usual._NIL;
            }
            else
            {
                pdatumdo = x[0];
            }
            __Usual pindks;
            if (x == null || x.Length < 2)
            {
                pindks = __Usual._NIL;
            }
            else
            {
                pindks = x[1];
            }
            __Usual psumarnazostava;
            if (x == null || x.Length < 3)
            {
                psumarnazostava = __Usual._NIL;
            }
            else
            {
                psumarnazostava = x[2];
            }
            __Usual pdruh;
            if (x == null || x.Length < 4)
            {
                pdruh = __Usual._NIL;
            }
            else
            {
                pdruh = x[3];
            }
            __Usual pIbaNenulove;
            if (x == null || x.Length < 5)
            {
                pIbaNenulove = __Usual._NIL;
            }
            else
            {
                pIbaNenulove = x[4];
            }
            __Usual pZohladnenieDokladov;
            if (x == null || x.Length < 6)
            {
                pZohladnenieDokladov = __Usual._NIL;
            }
            else
            {
                pZohladnenieDokladov = x[5];
            }
            __Usual ppredmet;
            if (x == null || x.Length < 7)
            {
                ppredmet = __Usual._NIL;
            }
            else
            {
                ppredmet = x[6];
            }
            __Usual ppohladavkyzostava;
            if (x == null || x.Length < 8)
            {
                ppohladavkyzostava = __Usual._NIL;
            }
            else
            {
                ppohladavkyzostava = x[7];
            }
            String cWhere;
            SQLSelect oSel;
            try
            {
                cWhere = "";
                // As in the method above, only a NIL flag is turned into false.
                if (__Usual.__InexactEquals(pIbaNenulove, __Usual._NIL))
                    pIbaNenulove = false;
                if (__Usual.__InexactEquals(pZohladnenieDokladov, __Usual._NIL))
                    pZohladnenieDokladov = "";
                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaUrokzOmeskania", pdatumdo);
                // GPenale1 true reads penale1, otherwise penale; pindks again must supply the
                // parentheses of the in list.
                cWhere = (string)("select * from " + (Global.Functions.GPenale1 ? "penale1" : "penale") + " where " + Global.Functions.G_RokPodmienka + " AND ks in " + pindks + " and rodcis in (" + Global.Functions.EvidStmt + ")");
                if (__Usual.__InexactNotEquals(pdatumdo, (__Usual)__Date.NullDate()))
                {
                    // The cutoff text is read as dd/mm/yyyy by style 103, so DToC's output has to
                    // follow that layout for the comparison to be correct.
                    cWhere = cWhere + " and convert(datetime,datprep,103)<=convert(datetime,'" + XSharp.RT.Functions.DToC((__Date)pdatumdo) + "',103)";
                }
                if (!XSharp.RT.Functions.Empty(ppredmet))
                {
                    // Same composite-key match against the first G_FORMAT table, filtered by the
                    // raw ppredmet condition.
                    cWhere = (string)(cWhere + (" and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(pov_rodcis))) in (select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + Global.Functions.G_FORMAT[0] +  " where " + ppredmet + ")"));
                }
                cWhere = cWhere + " order by priezvisko,rodcis";
                oSel = new SQLSelect(cWhere, Global.Functions.oSpojenie1);
                oSel.Execute();
                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
                {
                    return false;
                }
                // An empty result closes the cursor and returns true, so no call to
                // StavovaZostava3478 is made for it.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    oSel.Close();
                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaUrokzomeaskanie", "select * from " + (Global.Functions.GPenale1 ? "penale1" : "penale") + " where ...žiaden SÚ", "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));
                    return true;
                }
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaUrokzomeaskanie", "Počet SÚ:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSel.RecCount)), "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));
                // This table pair passes "7", "urokzomeskania" and its own label, with the same
                // arguments as the method above.
                StavovaZostava3478(oSel, pdatumdo, pindks, psumarnazostava, pdruh, pIbaNenulove, pZohladnenieDokladov, ppredmet, ppohladavkyzostava, "7", "urokzomeskania", "Úrok z omeškania");
                oSel.Close();
                return true;
            }
            finally
            {
                // The NIL defaults are copied back to indexes 4 and 5 whenever the array is long
                // enough to hold them.
                if (x != null && x.Length > 4)
                    x[4] = pIbaNenulove;
                if (x != null && x.Length > 5)
                    x[5] = pZohladnenieDokladov;
            }
        }
        
    }
}
