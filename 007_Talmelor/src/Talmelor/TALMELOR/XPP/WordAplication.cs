/*
 * Opens a Word document template through Word automation and prepares the Word window for it.
 * WordAplication starts a new Word instance and keeps it and its documents in the globals G_oApp,
 * G_oDocs and G_oVzor. It calls NaplnVzor to split the template path into file name, base name and
 * extension. It then opens the template either in place or as a "vzor_" copy under c:\talmelor,
 * and on Word 15.0 or 16.0 calls WordAplication_View, which retries switching the active document
 * to normal view. Results go back to the caller by writing into the shared __params array in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Utilities;
using XSharp.RT;
using VOWin32APILibrary;
using vs2012lib;
using ISSAMO.Core;
using Global;
using XSharp;
using XSharp.Core;
using static Global.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {

        /// <summary>
        /// Splits the path in the first argument into parts and returns them through the caller's
        /// array: slot 1 gets the file name with extension, slot 2 the part before the first dot,
        /// and slot 3 the rest from that dot. For "C:\t\vzor_a.doc" the slots get "vzor_a.doc",
        /// "vzor_a" and ".doc".
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "TalmelorVzor", "lvzor", "lvzor1", "ldocx" })]
        public static __Usual NaplnVzor(params __Usual[] __params)
        {
            __Usual cVzor = __params.Length >= 1 ? __params[0] : __Usual._NIL;
            __Usual cPath = __params.Length >= 2 ? __params[1] : __Usual._NIL;
            __Usual cFile = __params.Length >= 3 ? __params[2] : __Usual._NIL;
            __Usual cExt = __params.Length >= 4 ? __params[3] : __Usual._NIL;

            checked
            {
                try
                {
                    // Returns false before any splitting, so the finally block writes back the
                    // caller's own values for the other slots.
                    if (XSharp.RT.Functions.Empty(cVzor))
                    {
                        return false;
                    }

                    //------------------------------------------------------
                    // zrusenie lomitok z cVzor
                    // obsahuje len cestu ktoru odoberieme
                    //------------------------------------------------------
                    cPath = cVzor;
                    // Each pass drops everything up to and including the first backslash, for at
                    // most 10 passes, so a path deeper than 10 folders keeps its remaining leading
                    // folders. Despite its name, cPath ends up holding only the file name.
                    for (uint a = 1; a <= 10; a++)
                    {
                        uint lvyskytpath = XSharp.Core.Functions.At("\\", (string)cPath);

                        if ((lvyskytpath != 0))
                        {
                            cPath = XSharp.RT.Functions.SubStr(cPath, lvyskytpath + 1);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Takes the text before the first dot. A name such as "a.b.doc" gives "a" here
                    // and ".b.doc" as the extension.
                    cFile = XSharp.RT.Functions.SubStr(cPath, 1, XSharp.Core.Functions.At(".", (string)cPath) - 1);

                    cExt = XSharp.RT.Functions.SubStr(cPath, XSharp.Core.Functions.At(".", (string)cPath));

                    return true;
                }
                finally
                {
                    // Runs on both return paths and copies the locals into the caller's array,
                    // which is how the outputs leave this function; a shorter array simply
                    // receives fewer of them.
                    if (__params.Length >= 2) __params[1] = cPath;
                    if (__params.Length >= 3) __params[2] = cFile;
                    if (__params.Length >= 4) __params[3] = cExt;
                }
            }
        }



        /// <summary>
        /// Returns true once the template is open and the window is raised, or false if NaplnVzor
        /// rejects an empty template path. It updates slots 3–6 and 8 of the caller's array.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oApp", "oVzor", "oDocs", "lvzor", "lvzor1", "ldocx", "TalmelorVzor", "ZostavaPointer", "pdruhdokl" })]
        public static __Usual WordAplication(params __Usual[] __params)
        {
            __Usual oApp = __params.Length >= 1 ? __params[0] : __Usual._NIL;
            __Usual oVzor = __params.Length >= 2 ? __params[1] : __Usual._NIL;
            __Usual oDocs = __params.Length >= 3 ? __params[2] : __Usual._NIL;
            __Usual cVzor = __params.Length >= 4 ? __params[3] : __Usual._NIL;
            __Usual cPath = __params.Length >= 5 ? __params[4] : __Usual._NIL;
            __Usual cExt = __params.Length >= 6 ? __params[5] : __Usual._NIL;
            __Usual cTalmelorVzor = __params.Length >= 7 ? __params[6] : __Usual._NIL;
            __Usual ZostavaPointer = __params.Length >= 8 ? __params[7] : __Usual._NIL;
            __Usual pdruhdokl = __params.Length >= 9 ? __params[8] : __Usual._NIL;

            checked
            {

                // Holds the native strings that String2Psz creates for FindWindow, so the finally
                // block can release them.
                List<IntPtr> __pinned1 = new List<IntPtr>();

                try
                {
                    Konzola.WriteBeginningLine("TALMELOR.WordAplication()");

                    string cWordVerzia = "";
                    string ccTalmelorVzor = "";

                    // A NIL value is replaced with an empty string so that the string cast and At
                    // below work on it.
                    if (__Usual.__InexactEquals(pdruhdokl, __Usual._NIL))
                    {
                        pdruhdokl = "";
                    }

                    // Every call creates a new Word instance and stores it in the global that
                    // WordAplication_View also reads.
                    G_oApp = new Microsoft.Office.Interop.Word.ApplicationClass();
                    cWordVerzia = G_oApp.Version;
                    GWordVerzia = cWordVerzia;

                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", G_TALMELOR_MIESTO, "WordAplication", @$"oApp := OLEAutoObject{{word.application,,,true}} - vytvorenie ukazovateľa na word.application verzia:{cWordVerzia}");

                    G_oDocs = G_oApp.Documents;

                    // 2024-11-22 osetrenie ked mame cesty a new priznanie 2025
                    if ((XSharp.Core.Functions.At("DaňovéPriznanie", (string)pdruhdokl) != 0))
                    {
                        ccTalmelorVzor = (string)cTalmelorVzor;
                        for (uint a = 1; a <= 10; a++)
                        {
                            uint lVyskytPath = XSharp.Core.Functions.At(@"\", ccTalmelorVzor);

                            if ((lVyskytPath != 0))
                            {
                                ccTalmelorVzor = XSharp.RT.Functions.SubStr(ccTalmelorVzor, lVyskytPath + 1);
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Drops the last 7 characters and appends ".doc". For example,
                        // "C:\vz\DP2025_d.docx" becomes "C:\vz\DP2025.doc".
                        cTalmelorVzor = XSharp.RT.Functions.SubStr(cTalmelorVzor, 1, XSharp.RT.Functions.Len(cTalmelorVzor) - 7) + ".doc";
                    }


                    // Puts the template path first because NaplnVzor splits its first slot. Its
                    // outputs come back in slots 1–3, which map to cVzor (file name), cPath (base
                    // name) and cExt (extension).
                    __Usual[] aNaplnVzor = new __Usual[] { cTalmelorVzor, cVzor, cPath, cExt };
                    __Usual lNaplnVzor = NaplnVzor(aNaplnVzor);
                    cVzor = aNaplnVzor[1];
                    cPath = aNaplnVzor[2];
                    cExt = aNaplnVzor[3];

                    if ( !lNaplnVzor )
                    {
                        return false;
                    }

                    // Word stays hidden unless the GWordVisible flag is set.
                    G_oApp.Visible = false;

                    if ( GWordVisible )
                    {
                        G_oApp.Visible = true;
                    }

                    // "btnEditVzor" opens the template file itself with write access. Other
                    // callers get either a writable "vzor_" copy under c:\talmelor or the original
                    // opened read-only.
                    if (__Usual.__InexactEquals(pdruhdokl, "btnEditVzor"))
                    {
                        G_oVzor = G_oDocs.Open(FileName: __Usual.ToObject(cTalmelorVzor), ConfirmConversions: null, ReadOnly: false);
                    }
                    else
                    {
                        if ( GVzorCezCopyDoTalmelor )
                        {
                            // The "vzor_" prefix is added only when the file name does not already
                            // contain it. For example, "a.doc" opens c:\talmelor\vzor_a.doc, and
                            // "vzor_a.doc" opens c:\talmelor\vzor_a.doc.
                            if ((XSharp.Core.Functions.At("vzor_", (string)cVzor)!=0))
                            {
                                G_oVzor = G_oDocs.Open(FileName: __Usual.ToObject("c:\\talmelor\\" + cVzor), ConfirmConversions: null, ReadOnly: false);
                            }
                            else
                            {
                                G_oVzor = G_oDocs.Open(FileName: __Usual.ToObject("c:\\talmelor\\vzor_" + cVzor), ConfirmConversions: null, ReadOnly: false);
                            }
                        }
                        else
                        {
                            G_oVzor = G_oDocs.Open(FileName: __Usual.ToObject(cTalmelorVzor), ConfirmConversions: null, ReadOnly: true);
                        }
                    }

                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", G_TALMELOR_MIESTO, "WordAplication", "oVzor := oDocs:open(c:\\talmelor\\vzor_" + cVzor + " - otvorenie vzoru vo Worde");

                    // The view switch runs only when the version string contains "15.0" or "16.0".
                    // Any other version keeps the view Word opened with.
                    if ( XSharp.Core.Functions.At("15.0",cWordVerzia)!=0 )
                    {               // WORD 2013
                        WordAplication_View(G_oApp);
                    }
                    if ( XSharp.Core.Functions.At("16.0",cWordVerzia)!=0 )
                    {   // word 2016
                        WordAplication_View(G_oApp);
                    }

                    // Finds a top-level window by the class name "OpusApp" and brings it to the
                    // foreground.
                    VOWin32APILibrary.Functions.SetForegroundWindow(VOWin32APILibrary.Functions.FindWindow(new __Psz(XSharp.Internal.CompilerServices.String2Psz("OpusApp", __pinned1)), new __Psz(XSharp.Internal.CompilerServices.String2Psz("", __pinned1))));

                    Konzola.WriteEndLine("TALMELOR.WordAplication()");

                    return true;
                }
                finally
                {
                    // Releases the pinned native strings before the outputs are written back. This
                    // runs on every exit, including the early false return.
                    XSharp.Internal.CompilerServices.String2PszRelease(__pinned1);

                    if (__params.Length >= 4) __params[3] = cVzor;
                    if (__params.Length >= 5) __params[4] = cPath;
                    if (__params.Length >= 6) __params[5] = cExt;
                    if (__params.Length >= 7) __params[6] = cTalmelorVzor;
                    if (__params.Length >= 9) __params[8] = pdruhdokl;

                }
            }
        }

        /// <summary>
        /// Tries up to 20 times to set the active document's view to normal view through the global
        /// G_oApp. It returns true at the first success and false if all 20 attempts fail.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oApp" })]
        public static __Usual WordAplication_View(params __Usual[] __params)
        {
            //-- ukazuje background dialog word.
            __Usual oApp = __params.Length >= 1 ? __params[0] : __Usual._NIL;

            checked
            {

                // Each attempt installs MyError as the runtime error block and restores the
                // previous block afterwards, so an error raised during the attempt does not reach
                // the caller's handler.
                for (int s1 = 1; s1 <= 20; s1 += 1)
                {
                    bool cMyError1 = false;
                    CodeBlock oMyError1 = new CodeBlock(new Evaluator<__Usual, __Usual>(infErr => MyError(infErr)), " {|inf_err|MYERROR(inf_err)}");
                    __Usual oOldError1 = XSharp.RT.Functions.ErrorBlock(oMyError1);
                    try
                    {
                        try
                        {
                            XSharp.Internal.CompilerServices.EnterBeginSequence();
                            {
                                // This assignment can fail while Word is still opening the
                                // document. Such a failure is caught below and the loop retries.
                                G_oApp.ActiveDocument.ActiveWindow.View.Type = WdViewType.wdNormalView;
                            }
                        }
                        finally
                        {
                            XSharp.Internal.CompilerServices.ExitBeginSequence();
                        }
                    }
                    catch (Exception ex)
                    {
                        XSharp.__Usual oErrorParam1;
                        // Converts the caught exception into a runtime error value. Only the flag
                        // set next decides whether the loop retries.
                        if (ex is XSharp.Internal.WrappedException)
                        {
                            oErrorParam1 = ((XSharp.Internal.WrappedException)(object)ex).Value;
                        }
                        else if (ex is XSharp.Error)
                        {
                            oErrorParam1 = new __Usual((object)ex);
                        }
                        else
                        {
                            oErrorParam1 = XSharp.Error.WrapRawException(ex);
                        }
                        cMyError1 = true;
                    }
                    XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oOldError1);

                    if (!cMyError1)
                    {
                        // Logs which attempt succeeded, such as "FOR Count=1 to 3 (max 20)" when
                        // the third try works.
                        UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", G_TALMELOR_MIESTO, "WordAplication_View - pred return true", "FOR Count=1 to " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(s1)) + " (max 20)");
                        return true;
                    }

                    // Pauses with MyWait(1) before the next attempt so Word has time to finish
                    // loading.
                    UtilityFunctions.Functions.MyWait(1);
                }

                return false;
            }
        }

        /// <summary>
        /// Performs the same view switch as WordAplication_View for up to 20 attempts. It differs
        /// in retrying immediately, without swapping the error block, pausing or logging.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oApp" })]
        public static __Usual xxxWordAplication_View(params __Usual[] __params)
        {
            __Usual oApp = __params.Length >= 1 ? __params[0] : __Usual._NIL;

            checked
            {
                for (int nPokus = 1; nPokus <= 20; nPokus++)
                {
                    bool lChyba = false;

                    try
                    {
                        try
                        {
                            XSharp.Internal.CompilerServices.EnterBeginSequence();
                            G_oApp.ActiveDocument.ActiveWindow.View.Type = WdViewType.wdNormalView;
                        }
                        finally
                        {
                            XSharp.Internal.CompilerServices.ExitBeginSequence();
                        }
                    }
                    catch (Exception ex)
                    {
                        XSharp.__Usual oChyba;
                        if (ex is XSharp.Internal.WrappedException)
                        {
                            oChyba = ((XSharp.Internal.WrappedException)(object)ex).Value;
                        }
                        else if (ex is XSharp.Error)
                        {
                            oChyba = new __Usual((object)ex);
                        }
                        else
                        {
                            oChyba = XSharp.Error.WrapRawException(ex);
                        }
                        lChyba = true;
                    }

                    if (!lChyba)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
    }
}
