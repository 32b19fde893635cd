/*
 * Fills each {field} placeholder in the buffer, left to right, with the value DOPLN returns for
 * the text between the braces. The result must be exactly as long as the placeholder, so the
 * buffer never changes length. Any failure returns the string "FALSE". After each replacement,
 * flags in SpecPole can move or swap the shared ZostavaPointer record source.
 */
#pragma warning disable 108
using XSharp;
using XSharp.Internal;


public partial class TalmelorOkno : VO.DataWindow {


    [ClipperCallingConvention(new string[] { "p_buf", "KoniecHladania" })]
    public virtual __Usual SpracujBuf(params __Usual[] x) {
        int argCount = x != null ? x.Length : 0;
        __Usual p_buf = argCount >= 1 ? x[0] : __Usual._NIL;
        __Usual KoniecHladania = argCount >= 2 ? x[1] : __Usual._NIL;
        try {
            __Usual startPos = (__Usual)0;
            __Usual endPos = (__Usual)0;
            string before = "";
            string rest = "";
            string field = "";
            uint realLength = 0u;
            string docField = "";
            // Cleared here and checked after the loop, so DOPLN calls made inside the loop can end
            // printing.
            Global.Functions.G_KoniecTlace = false;
            while (true) {
                startPos = (__Usual)XSharp.Core.Functions.At("{", (string)p_buf);
                // When KoniecHladania is positive, placeholders starting past that position stay
                // untouched. Because each replacement keeps its length, this limit stays valid for
                // the whole loop.
                if (startPos == (__Usual)0 || KoniecHladania > (__Usual)0 && startPos > KoniecHladania) {
                    break;
                }
                if (startPos > (__Usual)1) {
                    before = XSharp.RT.Functions.SubStr(new __Usual[] { p_buf, (__Usual)1, startPos - (__Usual)1 });
                } else {
                    before = "";
                }
                rest = XSharp.RT.Functions.SubStr(new __Usual[] { p_buf, startPos });
                endPos = (__Usual)XSharp.Core.Functions.At("}", rest);
                if (endPos == (__Usual)0) {
                    UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"Chýba koncový znak TLACZNAK2", (__Usual)rest });
                    return (__Usual)"FALSE";
                }
                // Example: for "AB{XYZ}C", startPos is 3, before is "AB", rest is "{XYZ}C", endPos
                // is 5, field is "XYZ" and DokDlzkaPola is 5.
                field = XSharp.RT.Functions.SubStr(new __Usual[] { (__Usual)rest, (__Usual)2, endPos - (__Usual)2 });
                docField = "{" + field + "}";
                Global.Functions.DokDlzkaPola = checked(XSharp.RT.Functions.Len((__Usual)field) + 2u);
                // rest now keeps only the text after "}", which is "C" in that example.
                rest = XSharp.RT.Functions.SubStr(new __Usual[] { (__Usual)rest, endPos + (__Usual)1 });
                field = (string)TALMELOR.Functions.DOPLN(new __Usual[] { (__Usual)field });
                realLength = XSharp.RT.Functions.Len((__Usual)field);
                if (XSharp.RT.Functions.__StringEquals(field, "FALSE")) {
                    return (__Usual)"FALSE";
                }
                // A replacement of any other width would shift everything after it, so it is
                // reported and rejected.
                if (realLength != Global.Functions.DokDlzkaPola) {
                    UtilityFunctions.Functions.OZT(new __Usual[] {
                        (__Usual)"Nesúhlasí skutočná dlžka s dlžkou na doklade",
                        (__Usual)("RealDlzkaPola:" + XSharp.RT.Functions.Str(new __Usual[] { (__Usual)realLength })
                            + "!=DokDlzkaPola:" + XSharp.RT.Functions.Str(new __Usual[] { (__Usual)Global.Functions.DokDlzkaPola })
                            + "\r\nDokladPole:" + docField + "!=t_pole:" + field) });
                    return (__Usual)"FALSE";
                }
                p_buf = (__Usual)(before + field + rest);
                // The record moves only after the field is filled, so the next placeholder reads
                // the next row. At the end of the rows, G_TalmelorEOF is set for the caller.
                if (XSharp.Core.Functions.At("SKIP 1 AFTER", Global.Functions.SpecPole) != 0u) {
                    ((VO.DataServer)Global.Functions.ZostavaPointer).Skip();
                    if ((bool)((VO.DataServer)Global.Functions.ZostavaPointer).EoF) {
                        Global.Functions.G_TalmelorEOF = true;
                    }
                } else if (XSharp.Core.Functions.At("CHANGE_POINTER", Global.Functions.SpecPole) != 0u) {
                    Global.Functions.ZostavaPointer = (VO.SQLSelect)(object)Global.Functions.dbtlac;
                }
            }
            if (Global.Functions.G_KoniecTlace) {
                return (__Usual)"FALSE";
            }
            return p_buf;
        } finally {
            // The finally block writes the final buffer back into the caller's argument array,
            // even when the method returns early.
            if (argCount >= 1) x[0] = p_buf;
        }
    }

}
