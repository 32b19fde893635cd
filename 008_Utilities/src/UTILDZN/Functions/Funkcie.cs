/*
 * Rebuilds two global lists from database tables: contract descriptions from ciszmlbyt, filtered
 * by the first entry of G_FORMAT_BEZ_ROK, and place descriptions from cismiesto. Callers read the
 * results from G_ZMLUVY and G_CIS_ROZNE.
 */
using System.Linq;
using VO;
using XSharp;
using global::Global;
using global::ISSAMO.Core;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static global::Global.Functions;
using ClipperCallingConventionAttribute = XSharp.Internal.ClipperCallingConventionAttribute;


namespace Utilities
{
    public static partial class Functions
    {
        [ClipperCallingConvention(new string[] { })]
        public static __Usual NaplnG_Zmluvy(params __Usual[] x)
        {
            // Both arrays are replaced before querying, so repeated calls never pile up entries,
            // and a failed query leaves its list empty.
            G_ZMLUVY = new __Array(new __Usual[0]);
            G_CIS_ROZNE = new __Array(new __Usual[0]);

            SQLSelect oSel = new SQLSelect("select * from ciszmlbyt", oSpojenie1);
            oSel.Execute();
            if (ShowSelError_xide(false, false, oSel))
            {
                while (!oSel.EoF)
                {
                    // Format "zmluvybp1" keeps rows whose Kind inexactly equals "d", "zmluvybp"
                    // keeps all other rows, and any other format adds nothing.
                    if (__StringEquals(Lower((string)G_FORMAT_BEZ_ROK[0]), "zmluvybp1") && __Usual.__InexactEquals(oSel.FIELDGET(ControlSymbols.Kind), "d"))
                        AAdd(G_ZMLUVY, oSel.FIELDGET(ControlSymbols._popis));
                    else if (Lower((string)G_FORMAT_BEZ_ROK[0]) == "zmluvybp" && __Usual.__InexactNotEquals(oSel.FIELDGET(ControlSymbols.Kind), "d"))
                        AAdd(G_ZMLUVY, oSel.FIELDGET(ControlSymbols._popis));

                    // Advancing is what lets EoF end the loop.
                    oSel.Skip();
                }
                oSel.Close();
            }

            oSel = new SQLSelect("select * from cismiesto", oSpojenie1);
            oSel.Execute();
            if (ShowSelError_xide(false, false, oSel))
            {
                while (!oSel.EoF)
                {
                    AAdd(G_CIS_ROZNE, oSel.FIELDGET(ControlSymbols._popis));
                    oSel.Skip();
                }
                oSel.Close();
            }
            // Returns NIL.
            return __Usual._NIL;

        }
	}
} // Utilities
