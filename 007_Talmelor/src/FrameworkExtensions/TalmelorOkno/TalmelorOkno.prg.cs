/*
 * Opens a report preview for a report name, choosing the SQL filter by which keyword the
 * lowercased name contains, and hands it with the optional flag to
 * TALMELOR.Functions.PrezeranieZostavy. Daily-summary reports filter on the G_DATUMOD to G_DATUMDO
 * range, care reports filter on P_DIALOG1, two kinds run unfiltered, and any other name reuses the
 * where and order-by of the owner window's server query. The flag is copied back into the caller's
 * argument array afterwards.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;
public partial class TalmelorOkno : DataWindow
{
    /// <summary>
    /// Takes the report name and an optional flag in Clipper style; a missing argument becomes NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "TalmelorVzor", "pemail" })]
    public virtual __Usual TalmelorRPT(params __Usual[] x) {
        var y = (x == null) ? 0 : x.Length;
        var as1 = (y < 1) ? __Usual._NIL : x[0];
        var by = (y < 2) ? __Usual._NIL : x[1];
    
        String ls1 = "", ls2 = "", ls3 = "";
        try {
            // An omitted or NIL flag is passed on as false.
            if (__Usual.__InexactEquals(by, __Usual._NIL)) {
                by = false;
            }
            if ((At("dennysumar", Lower((String) (as1))) != 0)) {
                // talmelor den. sumaru
                this.NaplnVariableDennySumar();
                G_TALMELOR_RP2HLAV = DToC(G_DATUMOD);
                G_TALMELOR_RP2HLAV1 = DToC(G_DATUMDO);
                // With G_DANZNEHN set, the range applies to dbo.dennysumar itself; otherwise the
                // first G_INDKS entry is appended to the table name, so only a single entry is
                // accepted.
                if (G_DANZNEHN) {
                    // Both sides are converted with SQL Server style 103, so the dates compare as
                    // datetimes.
                    ls1 = "(convert(datetime,dbo.dennysumar.datum,103)>=convert(datetime,'" + DToC(G_DATUMOD) + "',103) and ";
                    ls1 = ls1 + "convert(datetime,dbo.dennysumar.datum,103)<=convert(datetime,'" + DToC(G_DATUMDO) + "',103))";
                } else {
                    if (Len((__Usual) G_INDKS) > 1) {
                        OZT("Upozornenie", "Tlač denného sumáru poplatku je možná iba pre prihlasovací kód poplatku");

                        return __Usual._NIL;
                    }
                    ls1 = (String) ((__Usual) "(convert(datetime,dbo.dennysumar" + G_INDKS[0] + (__Usual) ".datum,103)>=convert(datetime,'" + (__Usual) DToC(G_DATUMOD) + (__Usual) "',103)");
                    ls1 = (String) ((__Usual) ls1 + ((__Usual) " and convert(datetime,dbo.dennysumar" + G_INDKS[0] + (__Usual) ".datum,103)<=convert(datetime,'" + (__Usual) DToC(G_DATUMDO) + (__Usual) "',103))"));
                }
                TALMELOR.Functions.PrezeranieZostavy(as1, ls1, __Usual._NIL, __Usual._NIL, by);
            } else {
                if ((At("opatruj", Lower((String) (as1))) > 0) || (At("jasle", Lower((String) (as1))) != 0)) {
                    // talmelor opatra
                    this.NaplnVariable();
                    G_TALMELOR_RP2HLAV = P_DIALOG2;
                    G_TALMELOR_RP2HLAV1 = P_DIALOG1;
                    if (At("opatruj", Lower((String) (as1))) != 0) {
                        // Doubling single quotes keeps P_DIALOG1 inside the SQL string literal.
                        ls1 = " dbo.opatruj.rodcis1='" + StrTran(P_DIALOG1, "'", "''") + "'";
                    } else if (At("jasle", Lower((String) (as1))) != 0) {
                        ls1 = " dbo.jasle.rodcis1='" + StrTran(P_DIALOG1, "'", "''") + "'";
                    }
                    TALMELOR.Functions.PrezeranieZostavy(as1, ls1, __Usual._NIL, __Usual._NIL, by);
                } else 
                if ((At("zostavachaty", Lower((String) (as1))) != 0)) {
                    TALMELOR.Functions.PrezeranieZostavy(as1, __Usual._NIL, __Usual._NIL, __Usual._NIL, by);
                } else 
                if ((At("tlacsql", Lower((String) (as1))) != 0)) {
                    TALMELOR.Functions.PrezeranieZostavy(as1, __Usual._NIL, __Usual._NIL, __Usual._NIL, by);
                } else {
                    ls2 = (String) IVarGet(__Usual.ToObject(IVarGet(OwnerWindow, "server")), "SQLString");
                    ls1 = (String) Send(oShellOkno, "ZistiWhere", IVarGet(__Usual.ToObject(IVarGet(OwnerWindow, "server")), "SQLString"));
                    // At is 1-based, so adding 9 skips the eight characters of "order by" and the
                    // following space; for "select * from t order by a", At gives 17 and the
                    // result is "a".
                    ls3 = SubStr(ls2, At("order by", Lower(ls2)) + 9);
                    TALMELOR.Functions.PrezeranieZostavy(as1, ls1, ls3, __Usual._NIL, by);
                }
            }
            return __Usual._NIL;
        } finally {
            // Copying the flag back into x[1] lets a caller that passed it see the defaulted
            // value, as with a by-reference argument.
            if (y >= 2) {
                x[1] = by;
            }
        }
    }
}
