/*
 * Selects fines from the pokuty table and passes the result set, with the caller's arguments and
 * the fixed values "8", "pokuta", "pokuta", to StavovaZostava3478. The filters are a year
 * condition, the given ks list, the EvidStmt subquery, an optional date cutoff and an optional
 * subject filter. It returns false when ShowSelError_xide reports a failed select and true
 * otherwise, including when no fine matches. Arguments five and six get defaults and are copied
 * back into args, so a caller passing an array sees the filled values.
 */
using XSharp;
using System.Linq;
using System;
using Global;
using VO;
using Utilities;
namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "ppohladavkyzostava" })]
        static public __Usual StavovaZostavaPokuta(params __Usual[] args)
        {
            int argCount = 0;
            if (args != null) argCount = args.Length; // FuncArgCount
            // Arguments the caller leaves out stay NIL.
            __Usual pdatumdo = __Usual._NIL;
            if (argCount >= 1)
                pdatumdo = args[0];
            __Usual pindks = __Usual._NIL;
            if (argCount >= 2)
                pindks = args[1];
            __Usual psumarnazostava = __Usual._NIL;
            if (argCount >= 3)
                psumarnazostava = args[2];
            __Usual pdruh = __Usual._NIL;
            if (argCount >= 4)
                pdruh = args[3];
            __Usual pIbaNenulove = __Usual._NIL;
            if (argCount >= 5)
                pIbaNenulove = args[4];
            __Usual pZohladnenieDokladov = __Usual._NIL;
            if (argCount >= 6)
                pZohladnenieDokladov = args[5];
            __Usual ppredmet = __Usual._NIL;
            if (argCount >= 7)
                ppredmet = args[6];
            __Usual ppohladavkyzostava = __Usual._NIL;
            if (argCount >= 8)
                ppohladavkyzostava = args[7];
            string cPredmet;
            VO.SQLSelect ISQLLocalPOKUTY;
            try
            {
                cPredmet = "";
                // Only these two parameters get defaults, so StavovaZostava3478 receives false and
                // an empty string instead of NIL; the other parameters can still arrive as NIL.
                if (__Usual.__InexactEquals(pIbaNenulove, __Usual._NIL))
                {
                    pIbaNenulove = false;
                }
                if (__Usual.__InexactEquals(pZohladnenieDokladov, __Usual._NIL))
                {
                    pZohladnenieDokladov = "";
                }
                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaPokuta", pdatumdo);
                // pindks is appended right after "in", so it must already be a complete list text
                // such as "(1,2)".
                cPredmet = "select * from pokuty where " + Global.Functions.G_RokPodmienka + " AND ks in " + pindks + " and rodcis in (" + Global.Functions.EvidStmt + ")";
                if (__Usual.__InexactNotEquals(pdatumdo, __Date.NullDate()))
                {
                    // Both sides use SQL Server style 103 (dd/mm/yyyy), so DToC must produce that
                    // same day-first format for the comparison to hold.
                    cPredmet = cPredmet + " and convert(datetime,datpok,103)<=convert(datetime,'" + XSharp.RT.Functions.DToC(pdatumdo) + "',103)";
                }
                if (!XSharp.RT.Functions.Empty(ppredmet))
                {
                    // Matches a fine when its rodcis and rodcis2, trimmed and joined as text,
                    // equal rodcis and rodcis1 of a G_FORMAT[0] row meeting ppredmet. For example,
                    // 123 and 4 give "1234". ppredmet is inserted as raw SQL.
                    cPredmet = cPredmet + " and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis2))) in " +
                        "(select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) from " + Global.Functions.G_FORMAT[0] +
                        " where " + ppredmet + ")";
                }
                cPredmet = cPredmet + " order by priezvisko,rodcis";
                ISQLLocalPOKUTY = new VO.SQLSelect(cPredmet, Global.Functions.oSpojenie1);
                ISQLLocalPOKUTY.Execute();
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(ISQLLocalPOKUTY)))
                {
                    return false;
                }
                // EoF and BoF are both true only on an empty result, so the report step is
                // skipped.
                if ((bool)ISQLLocalPOKUTY.EoF && (bool)ISQLLocalPOKUTY.BoF)
                {
                    ISQLLocalPOKUTY.Close();
                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaPokuta", "select * from pokuty where ...žiadna pokuta", "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));
                    return true;
                }
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-------------StavovaZostavaPokuta", "Počet pokút" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ISQLLocalPOKUTY.RecCount)),
                    "pDruh=" + pdruh + " predmet=" + XSharp.RT.Functions.StrTran(ppredmet, "'", ""));

                StavovaZostava3478((ISQLLocalPOKUTY), pdatumdo, pindks, psumarnazostava, pdruh, pIbaNenulove,
                    pZohladnenieDokladov, ppredmet, ppohladavkyzostava, "8", "pokuta", "pokuta");
                // The select stays open through StavovaZostava3478 and is closed only after it
                // returns.
                ISQLLocalPOKUTY.Close();
                return true;
            }
            finally
            {
                // Positions are written back only if the caller passed them, and position six only
                // exists when position five does.
                if (argCount >= 5)
                {
                    args[4] = pIbaNenulove;
                    if (argCount >= 6)
                    {
                        args[5] = pZohladnenieDokladov;
                    }
                }
            }
        } // # StavovaZostavaPokuta
    }
}
