/*
 * Sets the global year strings from an optional first argument or from the year of GToDay, derives
 * the previous year, and fixes the two-digit-year epoch.
 */
using System;
using Global;
using XSharp;

namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// Setup Year For System(G_ROK&A_ROK) and previous year (G_ROK_OLD)
        /// Usage : NastavRok(), NastavRok(cROK)
        /// </summary>
        public static __Usual NastavRok(params __Usual[] x)
        {
            int count = x != null ? x.Length : 0;
            // A null or empty argument array gives NIL, which selects the GToDay fallback below.
            __Usual lrok = count >= 1 ? x[0] : __Usual._NIL;
            if ((lrok != __Usual._NIL))
                Global.Functions.G_ROK = (String) lrok;
            else
                Global.Functions.G_ROK = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[1] { (__Usual) XSharp.RT.Functions.Year(Global.Functions.GToDay) })); 
            Global.Functions.A_ROK = Global.Functions.G_ROK;
            // Trailing example: G_ROK "2024" gives Val 2024, minus 1 is 2023, and AllTrim removes
            // Str's padding to give "2023".
            Global.Functions.G_ROK_OLD = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[1] { XSharp.RT.Functions.Val(Global.Functions.G_ROK) - (__Usual) (1) }));
            // Two-digit years are then read as 2000 to 2099.
            XSharp.Core.Functions.SetEpoch((uint) (2000));
            return __Usual._NIL;
        }
    }
}
