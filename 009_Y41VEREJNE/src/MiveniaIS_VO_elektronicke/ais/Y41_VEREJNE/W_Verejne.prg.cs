/*
 * Builds the rows that a browser on the W_Verej data window shows for one pair of argument values.
 * NaplnSplView empties the shared auDataSplView array and queries the splatky table, narrowed by
 * both arguments and by two global condition strings. It turns the numbered spl columns of the
 * first returned row into four-element rows. It then calls ZadefinujbBrowserSplView on every path,
 * so the browser is rebuilt from whatever the array holds, even when it stays empty.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class W_Verej : DataWindow
{
    [ClipperCallingConvention(new string[] { "pRodcis", "pRodcis1" })]
    public virtual __Usual NaplnSplView(params __Usual[] args)
    {
        // A missing argument becomes NIL instead of raising an error, so callers may pass fewer
        // than two values.
        __Usual pRodcis = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Usual pRodcis1 = (args != null && args.Length >= 2) ? args[1] : __Usual._NIL;
        string cSql = "";

        // The array is reset before the query so that a call finding no row does not keep rows
        // from an earlier call.
        auDataSplView = new __Array(new __Usual[0]);
        // Str pads a number with leading spaces, and AllTrim strips them so each value follows its
        // equals sign directly. G_RokPodmienka and G_KSPodmienka are joined with AND, so each must
        // be a complete SQL predicate on its own.
        cSql = "select * from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pRodcis)) +
            " and pov_rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pRodcis1)) + " and " + Global.Functions.G_KSPodmienka;
        SQLSelect oSplatky = new SQLSelect(cSql, Global.Functions.oSpojenie1);
        oSplatky.Execute();

        // BoF and EoF are both true only when the result has no rows, and then the array stays
        // empty.
        if ((bool)oSplatky.BoF && (bool)oSplatky.EoF)
        {
            oSplatky.Close();
        }
        else
        {
            // Only the current, first row is read, because the cursor is never moved to later
            // rows. When spl1 is NIL, none of the thirteen columns is examined.
            if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl1), __Usual._NIL))
            {
                // 1
                if (oSplatky.FIELDGET(FormFieldSymbols._suma) > oSplatky.FIELDGET(FormFieldSymbols._spl1))
                {
                    // spl1 is added only when it is above zero and strictly below suma. With suma
                    // 1000 and spl1 400, the row [400, splzvys1, "I. splátka", 0] is added. With
                    // spl1 at 1000, nothing is added.
                    if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl1), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl1) > 0)
                    {
                        // Each row holds the spl value, the splzvys value with the same number, a
                        // label, and a trailing 0.
                        XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl1), oSplatky.FIELDGET(FormFieldSymbols._splzvys1), "I. splátka", 0 }));
                    }
                }
                // 2
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl2), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl2) > 0)
                {
                    // Columns 2 to 12 follow the spl1 rule without the suma check. A value is
                    // added when it is not NIL and greater than zero, and rows are appended in
                    // column order.
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl2), oSplatky.FIELDGET(FormFieldSymbols._splzvys2), "II. splátka", 0 }));
                }
                // 3
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl3), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl3) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl3), oSplatky.FIELDGET(FormFieldSymbols._splzvys3), "III. splátka", 0 }));
                }
                // 4
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl4), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl4) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl4), oSplatky.FIELDGET(FormFieldSymbols._splzvys4), "IV. splátka", 0 }));
                }
                // 5
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl5), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl5) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl5), oSplatky.FIELDGET(FormFieldSymbols._splzvys5), "V. splátka", 0 }));
                }
                // 6
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl6), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl6) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl6), oSplatky.FIELDGET(FormFieldSymbols._splzvys6), "VI. splátka", 0 }));
                }
                // 7
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl7), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl7) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl7), oSplatky.FIELDGET(FormFieldSymbols._splzvys7), "VII. splátka", 0 }));
                }
                // 8
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl8), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl8) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl8), oSplatky.FIELDGET(FormFieldSymbols._splzvys8), "VIII. splátka", 0 }));
                }
                // 9
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl9), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl9) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl9), oSplatky.FIELDGET(FormFieldSymbols._splzvys9), "IX. splátka", 0 }));
                }
                // 10
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl10), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl10) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl10), oSplatky.FIELDGET(FormFieldSymbols._splzvys10), "X. splátka", 0 }));
                }
                // 11
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl11), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl11) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl11), oSplatky.FIELDGET(FormFieldSymbols._splzvys11), "XI. splátka", 0 }));
                }
                // 12
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl12), __Usual._NIL) && oSplatky.FIELDGET(FormFieldSymbols._spl12) > 0)
                {
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl12), oSplatky.FIELDGET(FormFieldSymbols._splzvys12), "XII. splátka", 0 }));
                }
                // 13
                if (__Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl13), __Usual._NIL) && __Usual.__InexactNotEquals(oSplatky.FIELDGET(FormFieldSymbols._spl13), 0))
                {
                    // Unlike the earlier columns, spl13 is only tested for being non-zero, so a
                    // negative value such as -50 is still added under the label "Dod.výmer".
                    XSharp.RT.Functions.AAdd(auDataSplView, new __Array(new __Usual[] { oSplatky.FIELDGET(FormFieldSymbols._spl13), oSplatky.FIELDGET(FormFieldSymbols._splzvys13), "Dod.výmer", 0 }));
                }
            }

            // The cursor is closed only after all thirteen columns have been read from it.
            oSplatky.Close();
        }
        // This call runs after both branches, so the browser is redefined whether or not any row
        // was added.
        ZadefinujbBrowserSplView();
        return __Usual._NIL;
    }
}
