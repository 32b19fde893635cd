/*
 * Window-level handlers for a data window over records reached through oAktBrowser and its server.
 * One handler steps back one record. One rewrites the window caption into a status line. Three
 * open CiselnikPnl panels. One splits an amount into installments and writes them with an SQL
 * update. The step back runs its work in a fixed order: store pending changes, move, reload, then
 * refresh the caption. Most of the state these methods share lives in Global.Functions, such as
 * oMainWindow, oHodinyOkno, oShellOkno, G_ROK and the filter and order strings shown in the
 * caption.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using static Global.Functions;

#pragma warning disable RCS1138 // Add summary to documentation comment.
public partial class W_Terasy : DataWindow
#pragma warning restore RCS1138 // Add summary to documentation comment.
{
    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Moves the browser's server back by one record. When RECCOUNT compares inexactly equal to 1, it
/// returns at once without touching oHodinyOkno, the server or the caption. Otherwise it shows the
/// "&lt;&lt;" text in oHodinyOkno and stores pending changes when BolaZmena is set. It then skips
/// back, hides oHodinyOkno and calls NaplnTerasy. Last, it passes oAktBrowser to StavRiadok so the
/// caption shows the new record number.
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            
        })] 
    public virtual XSharp.__Usual _Späť(params XSharp.__Usual[] x) {
        if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(oAktBrowser, @"server")), @"RECCOUNT"), (XSharp.__Usual)1)) {
            return XSharp.__Usual._NIL;
        }
        else {
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oHodinyOkno), @"Info", new XSharp.__Usual[] {
                        "     <<",
                        " "
                    });
            // UpdTerasy runs before the skip below, so the server is still on the record that was
            // shown before the step back when it is called. Menu item 14182 is disabled right
            // after it.
            if (BolaZmena) {
                UpdTerasy();
                XSharp.RT.Functions.__InternalSend(this.Menu, @"DisableItem", new XSharp.__Usual[] {
                            14182
                        });
            }
            
            // The skip of -1 is sent to the server object read from oAktBrowser, not to the
            // browser itself. NaplnTerasy and StavRiadok run only after this move.
            XSharp.RT.Functions.__InternalSend(XSharp.RT.Functions.IVarGet(oAktBrowser, @"server"), @"skip", new XSharp.__Usual[] {
                        -1
                    });
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oHodinyOkno), @"hide", new XSharp.__Usual[] {
                        
                    });
            NaplnTerasy();
            this.StavRiadok(new XSharp.__Usual[] {
                        XSharp.__Usual.op_Implicit(oAktBrowser)
                    });
            return XSharp.__Usual._NIL;
        }
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.

    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Rewrites the Caption of the given control, or of this window when called with no argument or
/// NIL, as a status line. It keeps only the first bracketed tag from the current caption, so text
/// before and after it, including an earlier status suffix, is dropped and repeated calls do not
/// pile up. Example: caption "Terasy [T] Veta:3/9", with the server on record 4 of 9 and no filter
/// or order, becomes "[T]  Veta:4/9".
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            "ppointer"
        })] 
    public virtual XSharp.__Usual StavRiadok(params XSharp.__Usual[] x) {
        XSharp.__Usual oPointer = (x != null && x.Length >= 1) ? x[0] : XSharp.__Usual._NIL;
        var oControl_ = !(oPointer == XSharp.__Usual._NIL) ? oPointer : XSharp.__Usual.op_Implicit(this);
        XSharp.__Usual cTag;
        XSharp.__Usual nStart = (XSharp.__Usual)XSharp.Core.Functions.At("[", (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"Caption"));
        XSharp.__Usual nEnd = (XSharp.__Usual)XSharp.Core.Functions.At("]", (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"Caption"));
        // At returns 0 when the character is absent, so a caption missing either bracket only gets
        // a warning through oShellOkno and stays unchanged.
        if (nStart == (XSharp.__Usual)0 || nEnd == (XSharp.__Usual)0) {
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), @"WarningMessage", new XSharp.__Usual[] {
                        "StavRiadok",
                        XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"Caption") + "-caption nemá tvar [...]"
                    });
            return XSharp.__Usual._NIL;
        }
        else {
            // At is 1-based, and the length nEnd - nStart + 1 includes both brackets. For
            // "ab[xy]", nStart is 3, nEnd is 6 and the tag is "[xy]".
            cTag = (XSharp.__Usual)XSharp.RT.Functions.SubStr(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"Caption"), nStart, nEnd - nStart + (XSharp.__Usual)1);
            if (XSharp.__Usual.__InexactEquals(oControl_, XSharp.__Usual._NIL)) {
                // RecNo here, and RecCount below, are formatted with Str to a width of 6 and then
                // trimmed, so the caption carries the digits without leading spaces.
                cTag = cTag + "  Veta:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"Server")), @"RecNo"), 6));
            }
            else {
                cTag = cTag + "  Veta:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"server")), @"RecNo"), 6));
            }
            
            cTag = cTag + "/";
            cTag = cTag + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControl_), @"server")), @"RecCount"), 6));
            // The filter and index parts are appended only when the global strings are non-empty,
            // and their text goes into the caption as it stands.
            if (XSharp.RT.Functions.Len((XSharp.__Usual)Global.Functions.UnicavoFilter)!=0u) {
                cTag = cTag + " Filter:" + Global.Functions.UnicavoFilter;
            }
            
            if (XSharp.RT.Functions.Len((XSharp.__Usual)Global.Functions.SQL_BYORDER)!=0u) {
                cTag = cTag + " Index:" + Global.Functions.SQL_BYORDER;
            }
            
            XSharp.RT.Functions.IVarPut(XSharp.__Usual.ToObject(oControl_), @"Caption", cTag);
            return XSharp.__Usual._NIL;
        }
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.

    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Opens a CiselnikPnl with this window as first argument, two NIL arguments and a tag built from
/// G_KSYMBOL followed by "[Druh]". It keeps the panel in the global oMainWindow and sends show with
/// 3. Unlike the two handlers below, it does not check G_FORMAT_BEZ_ROK first.
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            
        })] 
    public virtual XSharp.__Usual btnEdit(params XSharp.__Usual[] x) {

        Global.Functions.oMainWindow = new CiselnikPnl(new XSharp.__Usual[] {
                    XSharp.__Usual.op_Implicit(this),
                    XSharp.__Usual._NIL,
                    XSharp.__Usual._NIL,
                    Global.Functions.G_KSYMBOL+"[Druh]"
                });
        XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oMainWindow), @"show", new XSharp.__Usual[] {
                    3
                });
        return XSharp.__Usual._NIL;
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.

    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Opens a CiselnikPnl for "VE1_1[Ulica]" only when the first element of G_FORMAT_BEZ_ROK compares
/// inexactly equal to "Terasy". Any other value reports the first element of G_FORMAT through OZT
/// as a format that does not exist.
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            
        })] 
    public virtual XSharp.__Usual btnEdit1(params XSharp.__Usual[] x) {
        if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "Terasy")) {
            Global.Functions.oMainWindow = new CiselnikPnl(new XSharp.__Usual[] {
                        XSharp.__Usual.op_Implicit(this),
                        XSharp.__Usual._NIL,
                        XSharp.__Usual._NIL,
                        @"VE1_1[Ulica]"
                    });
        }
        else {
            UtilityFunctions.Functions.OZT(new XSharp.__Usual[] {
                        (XSharp.__Usual)"W_Terasy Formát:"+Global.Functions.G_FORMAT[0],
                        "neexistujúci formát"
                    });
        }
        
        // show is sent on both branches, so after the OZT message it goes to whatever object
        // oMainWindow already held.
        XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oMainWindow), @"show", new XSharp.__Usual[] {
                    3
                });
        return XSharp.__Usual._NIL;
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.

    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Follows the same pattern as btnEdit1, with "VE1_2[Vydal]" as the panel tag. This includes the
/// OZT message on any other format and the show call that follows either branch.
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            
        })] 
    public virtual XSharp.__Usual btnEdit2(params XSharp.__Usual[] x) {
        if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "Terasy")) {
            Global.Functions.oMainWindow = new CiselnikPnl(new XSharp.__Usual[] {
                        XSharp.__Usual.op_Implicit(this),
                        XSharp.__Usual._NIL,
                        XSharp.__Usual._NIL,
                        @"VE1_2[Vydal]"
                    });
        }
        else {
            UtilityFunctions.Functions.OZT(new XSharp.__Usual[] {
                        (XSharp.__Usual)"W_Terasy Formát:"+Global.Functions.G_FORMAT[0],
                        "neexistujúci formát"
                    });
        }
        
        XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oMainWindow), @"show", new XSharp.__Usual[] {
                    3
                });
        return XSharp.__Usual._NIL;
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.

    #pragma warning disable RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning disable RCS1044 // Remove 'out' modifier from type argument.
#pragma warning disable RCS1213
#pragma warning disable RCS1018 // Add accessibility modifiers.
    #pragma warning disable RCS1018 // Add accessibility modifiers.
/// <summary>
/// Copies oDCrodcis1 into G_RODCIS1 and runs btnVytvorSplatku with "Terasy". It then continues only
/// when CheckBox2 on oEvidOkno is unset and DATUMOD falls after 1 January of G_ROK. In that case it
/// splits P_DAN into one to three installments by the quarter DATUMOD falls in. It writes the
/// count, amounts and due dates into the matching splatky rows, then commits or rolls back on the
/// Owner.
/// </summary>
[XSharp.Internal.ClipperCallingConventionAttribute(new string[]
        {
            
        })] 
    public virtual XSharp.__Usual btnVytvorSplatkuTerasy(params XSharp.__Usual[] x) {
        // nRata4 alone starts at zero, because only the three-installment branch assigns it. The
        // other branches therefore write 0 into spl3.
        __Float nRata4 = default;

        __Float nRata3;

        __Float nRata2;

        int nPocet;

        string cCmd = "";

        string cDatum3 = "";

        string cDatum2 = "";

        // The global is assigned ahead of btnVytvorSplatku. The where clause further down reads
        // oDCRODCIS, a separate control.
        Global.Functions.G_RODCIS1 = (int)((Control)this.oDCrodcis1).Value;
        this.btnVytvorSplatku(new XSharp.__Usual[] {
                    "Terasy"
                });
        // Each limit date is built from "dd.mm." text plus G_ROK and parsed with CToD, so these
        // comparisons rely on the runtime accepting dates in day-month-year order.
        if ((bool)!XSharp.RT.Functions.IVarGet((object)Global.Functions.oEvidOkno, @"CheckBox2")&&(__Date)((Control)this.oDCDATUMOD).Value > XSharp.RT.Functions.CToD("01.01."+Global.Functions.G_ROK)) {
            // Before 1 April there are three installments: half of P_DAN into spl1, a quarter into
            // spl2 due 15 July, and the remainder into spl3 due 15 October. Example: P_DAN 100
            // gives 50.00, 25.00 and 25.00. The remainder absorbs any cent lost to rounding, so
            // the parts add up to P_DAN.
            if ((__Date)((Control)this.oDCDATUMOD).Value < XSharp.RT.Functions.CToD("01.04."+Global.Functions.G_ROK)) {
                nPocet = 3;
                nRata2 = (__Float)XSharp.RT.Functions.Round(((Control)this.oDCP_DAN).Value / ((XSharp.__Usual)(2)),2);
                nRata3 = (__Float)XSharp.RT.Functions.Round(((Control)this.oDCP_DAN).Value / ((XSharp.__Usual)(4)),2);
                nRata4 = (__Float)(((Control)this.oDCP_DAN).Value - (XSharp.__Usual)nRata2 - (XSharp.__Usual)nRata3);
                cDatum2 = "15.07."+Global.Functions.G_ROK;
                cDatum3 = "15.10."+Global.Functions.G_ROK;
            }
            else if ((__Date)((Control)this.oDCDATUMOD).Value >= XSharp.RT.Functions.CToD("01.04."+Global.Functions.G_ROK)&&(__Date)((Control)this.oDCDATUMOD).Value < XSharp.RT.Functions.CToD("01.07."+Global.Functions.G_ROK)) {
                // From 1 April to 30 June there are two installments: two thirds of P_DAN,
                // rounded, into spl1, and the rest into spl2 due 15 October. Example: 100 gives
                // 66.67 and 33.33, while spl3 gets 0 and an empty date.
                nPocet = 2;
                nRata2 = (__Float)XSharp.RT.Functions.Round(((Control)this.oDCP_DAN).Value / ((XSharp.__Usual)(3)) * ((XSharp.__Usual)(2)),2);
                nRata3 = (__Float)(((Control)this.oDCP_DAN).Value - (XSharp.__Usual)nRata2);
                cDatum2 = "15.10."+Global.Functions.G_ROK;
                cDatum3 = "";
            }
            else if ((__Date)((Control)this.oDCDATUMOD).Value >= XSharp.RT.Functions.CToD("01.07."+Global.Functions.G_ROK)) {
                // From 1 July on, spl1 takes the whole of P_DAN, and spl2 and spl3 are written as
                // 0 with empty due dates.
                nPocet = 1;
                nRata2 = (__Float)((Control)this.oDCP_DAN).Value;
                nRata3 = (__Float)0;
                cDatum2 = "";
                cDatum3 = "";
            }
            else {
                // Shows DATUMOD with a wrong-date message and leaves without running the update or
                // calling Commit or Rollback.
                UtilityFunctions.Functions.OZT(new XSharp.__Usual[] {
                            ((Control)this.oDCDATUMOD).Value,
                            "Nesprávny dátum od"
                        });
                return XSharp.__Usual._NIL;
            }
            
            // POCET is written as a quoted string, while the amounts go in unquoted. spl4 and
            // datspl4 are cleared by every update built here.
            cCmd = "update splatky set POCET='"+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPocet))+"'";
            // Str with width 13 and 2 decimals fixes two decimal places, and StrTran turns any
            // comma into a dot, so the SQL literal always uses a dot as decimal separator.
            cCmd = cCmd + ",spl1="+XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRata2,13,2)), ",", ".");
            cCmd = cCmd + ",spl2="+XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRata3,13,2)), ",", ".")+",datspl2='"+cDatum2+"'";
            cCmd = cCmd + ",spl3="+XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRata4,13,2)), ",", ".")+",datspl3='"+cDatum3+"'";
            cCmd = cCmd + ",spl4=0, datspl4=''";
            // Rows are chosen by G_RokPodmienka, the trimmed value of oDCRODCIS and G_KSPodmienka,
            // joined with "and". Both globals must therefore hold a complete, non-empty condition.
            cCmd = cCmd + " where "+Global.Functions.G_RokPodmienka+" and rodcis="+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(((Control)this.oDCRODCIS).Value))+" and "+Global.Functions.G_KSPodmienka;
            // A false result from StmtExec on oShellOkno triggers Rollback on the Owner and an
            // early return, and otherwise the Owner commits. Both transaction calls go to the
            // Owner, not to oShellOkno, which ran the statement.
            if ((bool)!XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), @"StmtExec", new XSharp.__Usual[] {
                        cCmd
                    })) {
                XSharp.RT.Functions.__InternalSend(this.Owner, @"Rollback", new XSharp.__Usual[] {
                            
                        });
                return XSharp.__Usual._NIL;
            }
            else {
                XSharp.RT.Functions.__InternalSend(this.Owner, @"Commit", new XSharp.__Usual[] {
                            
                        });
            }
            
        }
        
        // Also reached when CheckBox2 is set or DATUMOD is not after 1 January. In that case only
        // G_RODCIS1 and btnVytvorSplatku have been touched.
        return XSharp.__Usual._NIL;
    }

    #pragma warning restore RCS1018 // Add accessibility modifiers.
    #pragma warning restore RCS1213
        #pragma warning restore RCS1046, RCS1059, RCS1163 // Asynchronous method name should end with 'Async'.
    #pragma warning restore RCS1044 // Remove 'out' modifier from type argument.
}
#pragma warning restore RCS1138 // Add summary to documentation comment.

#pragma warning restore RCS1102 // Make class static.
#pragma warning restore RCS1102 // Make class static.
