/*
 * Adds amounts into rows of the shared arrays aZostatky, aZostatky_in and aZostatky_out, where
 * each row is identified by its first element. Each function takes a key, a 1-based column number
 * and an amount. It uses AScan to find the first row whose first element equals the key, then adds
 * the amount to that column in place. When no row matches, no array is changed; a message built
 * from the inputs is passed to OZT instead. Every function returns NIL, so callers rely only on
 * the change to the arrays.
 */
using XSharp;
using XSharp.Internal;

namespace TALMELOR
{
    public static partial class Functions
    {
        //--
        [ClipperCallingConvention(new string[] { "prodcis", "ppocc", "psuma" })]
        public static __Usual Napln_aZostatky(params __Usual[] x)
        {
            // Arguments arrive in Clipper style, so any missing trailing argument becomes NIL
            // instead of raising an error.
            int count = x == null ? 0 : x.Length;
            __Usual prodcis = count < 1 ? __Usual._NIL : x[0];
            __Usual ppocc = count < 2 ? __Usual._NIL : x[1];
            __Usual psuma = count < 3 ? __Usual._NIL : x[2];
            uint nPos;

            // AScan returns the 1-based position of the first row whose first element equals
            // prodcis, or 0 when none does. The string is the source text stored with the
            // codeblock; its x[1] is the same element as the lambda's index 0.
            nPos = XSharp.RT.Functions.AScan(aZostatky, new CodeBlock(new Projector<__Usual, __Usual>(item => ((__Array)item)[0] == prodcis), "{|x|x[1]=prodcis}"));

            if (nPos != 0)
            {
                // Converts back to 0-based indexing: an nPos of 2 selects aZostatky[1].
                __Array row = (__Array)aZostatky[(int)nPos - 1];
                // ppocc is a 1-based column, so with ppocc 3 and psuma 10.5 the row's third
                // element grows by 10.5. The row is updated in place, so the shared array holds
                // the new total.
                row[(int)ppocc - 1] = row[(int)ppocc - 1] + psuma;
            }
            else
            {
                // Str(psuma, 8, 2) formats the amount with width 8 and two decimals, so the
                // message shows which amount went unposted.
                UtilityFunctions.Functions.OZT(new __Usual[] { "Chyba ppocc:" + XSharp.RT.Functions.Str(ppocc).Trim(), " VS " + XSharp.RT.Functions.Str(prodcis).Trim() + " suma:" + XSharp.RT.Functions.Str(psuma, 8, 2) +
                    "  sa nenašlo v aZostatky" });
            }
            return __Usual._NIL;
        }

        //--
        [ClipperCallingConvention(new string[] { "prodcis", "ppocc", "psuma", "ldruhpredpisu", "pOdkial" })]
        public static __Usual Napln_aZostatky_in(params __Usual[] x)
        {
            int count = x == null ? 0 : x.Length;
            __Usual prodcis = count < 1 ? __Usual._NIL : x[0];
            __Usual ppocc = count < 2 ? __Usual._NIL : x[1];
            __Usual psuma = count < 3 ? __Usual._NIL : x[2];
            __Usual ldruhpredpisu = count < 4 ? __Usual._NIL : x[3];
            __Usual pOdkial = count < 5 ? __Usual._NIL : x[4];
            uint nPos;

            // This is the same first-element lookup as Napln_aZostatky, but against aZostatky_in.
            nPos = XSharp.RT.Functions.AScan(aZostatky_in, new CodeBlock(new Projector<__Usual, __Usual>(item => ((__Array)item)[0] == prodcis), "{|x|x[1]=prodcis}"));
            if (nPos != 0)
            {
                __Array row = (__Array)aZostatky_in[(int)nPos - 1];
                row[(int)ppocc - 1] = row[(int)ppocc - 1] + psuma;
            }
            else
            {
                // pOdkial and ldruhpredpisu appear only in this message, to show where the
                // unmatched entry came from; they do not affect the update path.
                UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)("Chyba ppocc:" + XSharp.RT.Functions.Str(ppocc).Trim() + " Odkiaľ:") + pOdkial, (__Usual)"ldruhpredpisu:=" + ldruhpredpisu + " VS " + XSharp.RT.Functions.Str(prodcis).Trim() +
                    " sa nenašlo v aZostatky_in" });
            }

            return __Usual._NIL;
        }

        //--
        [ClipperCallingConvention(new string[] { "prodcis", "ppocc", "psuma" })]
        public static __Usual Napln_aZostatky_out(params __Usual[] x)
        {
            int count = x == null ? 0 : x.Length;
            __Usual prodcis = count < 1 ? __Usual._NIL : x[0];
            __Usual ppocc = count < 2 ? __Usual._NIL : x[1];
            __Usual psuma = count < 3 ? __Usual._NIL : x[2];
            uint nPos;

            // This is the same key lookup and in-place add, against aZostatky_out.
            nPos = XSharp.RT.Functions.AScan(aZostatky_out, new CodeBlock(new Projector<__Usual, __Usual>(item => ((__Array)item)[0] == prodcis), "{|x|x[1]=prodcis}"));

            if (nPos != 0)
            {
                __Array row = (__Array)aZostatky_out[(int)nPos - 1];
                row[(int)ppocc - 1] = row[(int)ppocc - 1] + psuma;
            }
            else
            {
                UtilityFunctions.Functions.OZT(new __Usual[] { "Chyba ppocc:" + XSharp.RT.Functions.Str(ppocc).Trim(), " VS " + XSharp.RT.Functions.Str(prodcis).Trim() + " suma:" + XSharp.RT.Functions.Str(psuma, 8, 2) +
                    "  sa nenašlo v aZostatky_out" });
            }
            return __Usual._NIL;
        }

        //--
        [ClipperCallingConvention(new string[] { "prodcis", "ppocc", "psuma" })]
        public static __Usual Napln_aZostatkySuma(params __Usual[] x)
        {
            int count = x == null ? 0 : x.Length;
            __Usual prodcis = count < 1 ? __Usual._NIL : x[0];
            __Usual ppocc = count < 2 ? __Usual._NIL : x[1];
            __Usual psuma = count < 3 ? __Usual._NIL : x[2];
            uint nPos;
            // This searches and updates aZostatky, the same array that Napln_aZostatky uses.
            nPos = XSharp.RT.Functions.AScan(aZostatky, new CodeBlock(new Projector<__Usual, __Usual>(item => ((__Array)item)[0] == prodcis), "{|x|x[1]=prodcis}"));

            if (nPos != 0)
            {
                __Array row = (__Array)aZostatky[(int)nPos - 1];
                row[(int)ppocc - 1] = row[(int)ppocc - 1] + psuma;
            }
            else
            {
                UtilityFunctions.Functions.OZT(new __Usual[] { "Chyba ppocc:" + XSharp.RT.Functions.Str(ppocc).Trim(), " VS " + XSharp.RT.Functions.Str(prodcis).Trim() + " suma:" + XSharp.RT.Functions.Str(psuma, 8, 2) +
                    "  sa nenašlo v aZostatkySuma" });
            }
            return __Usual._NIL;
        }
    }
}
