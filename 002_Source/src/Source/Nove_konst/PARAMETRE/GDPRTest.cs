/*
 * Reads up to four Clipper-style arguments into locals, filling any that are missing with NIL, and
 * always returns NIL.
 */
using System.Windows.Forms;

namespace Parametre
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pspojenie", "pRodcis", "pObnovenie", "pOdRoku" })]
        static public XSharp.__Usual GDPRTest(params XSharp.__Usual[] u)
        {
            // A null argument array counts as zero arguments, so each local falls back to NIL
            // instead of indexing past the end.
            int pocet = (u == null ? 0 : u.Length);
            XSharp.__Usual pspojenie = (pocet < 1 ? XSharp.__Usual._NIL : u[0]);
            XSharp.__Usual pRodcis = (pocet < 2 ? XSharp.__Usual._NIL : u[1]);
            XSharp.__Usual pObnovenie = (pocet < 3 ? XSharp.__Usual._NIL : u[2]);
            XSharp.__Usual pOdRoku = (pocet < 4 ? XSharp.__Usual._NIL : u[3]);
            return XSharp.__Usual._NIL;
        }
    }
}
