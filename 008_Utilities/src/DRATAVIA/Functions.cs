/*
 * Builds a filter condition for a data window by showing a FilterOkno dialog, then stores it in
 * shared global filter strings. It first takes from the arguments, global state and the window's
 * browser and server the field or table to filter on (PodmFilter) and its type code (SG_TYPE),
 * then fills the dialog with a starting value and shows it. Afterwards it runs any pending
 * UpdateFilter statement with commit or rollback. It then reads FilterBUTTON and PodmFilter to
 * clear, append to or replace UnicavoFilter, EvidFilter or VymercFilter, choosing the target by
 * the window caption. Many paths then close or reopen the window.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        // _Filter(p_caption,p_parcela,p_lNenastPol_hl,p_oOkno)
        // p_parcela je hodnota, ktora sa pri DOP_PARCELY zobrazi vo FilterOkno
        // p_oOkno je okno, z ktoreho sa otvara FilterOkno, a to zobrazi formu pre vytvorenie podmienky
        // p_lNenastPol_hl --> je logicka premenna, ak nie je TRUE, tak hlasi chybu, ze nie je nastavena filtrovacia polozka
        public static __Usual _Filter(params __Usual[] x)
        {
            int nBytes = 0;
            // The four arguments are read by position; any that are missing become NIL, so a call
            // with only a caption still runs, but p_oOkno is needed by nearly every later step.
            int nArgs = (x == null) ? 0 : x.Length;
            __Usual caption = (nArgs < 1) ? __Usual._NIL : x[0];
            __Usual oParcela = (nArgs < 2) ? __Usual._NIL : x[1];
            __Usual lNenastPol_hl = (nArgs < 3) ? __Usual._NIL : x[2];
            __Usual p_oOkno = (nArgs < 4) ? __Usual._NIL : x[3];

            // Defaults to true and is overwritten only by the result of running UpdateFilter
            // further down.
            __Usual lNwOk_hl = (true);
            // True only when the window is showing its browse view; in that case the filter field
            // is taken from the browser's current column instead of from pFokusMenoDBFPrem.
            __Usual oTypeOk = ((__Symbol)IVarGet((object)__Usual.ToObject(p_oOkno), "CurrentView") == ControlSymbols._browseview);
            __Usual uHodnota;
            // An explicit caption argument wins; if it is NIL, the window's own caption is used.
            // This value picks the filter target later, so bracketed window captions such as
            // "[EVID..." decide where the condition is stored.
            __Usual defcap2 = !__Usual.__InexactEquals(caption, __Usual._NIL) ? caption : IVarGet((object)__Usual.ToObject(p_oOkno), "caption");
            string bm = "";

            // Reset before the dialog is shown. If nothing changes it by the time the code after
            // show runs, the END check below returns false and no filter is stored.
            Global.Functions.FilterBUTTON = "END";
            object Okno;
            // Picks the starting PodmFilter. The codes UNI, PES, AUP, AUN, BYT, STA and POZ name a
            // whole table, the sub_ prefix being added for PES, AUP and AUN, while the other cases
            // name a single field.
            if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "UNI"))
            {
                Global.Functions.PodmFilter = (string)Global.Functions.G_FORMAT[0];
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "PES"))
            {
                Global.Functions.PodmFilter = "sub_" + Global.Functions.G_DBPES;
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUP"))
            {
                Global.Functions.PodmFilter = "sub_" + Global.Functions.G_DBAUTPRED;
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUN"))
            {
                Global.Functions.PodmFilter = "sub_" + Global.Functions.G_DBAUTNEVYH;
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "BYT"))
            {
                Global.Functions.PodmFilter = Global.Functions.G_DBBYT;
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "STA"))
            {
                Global.Functions.PodmFilter = Global.Functions.G_DBSTAVBY;
            }
            else if (Global.Functions.pFokusMenoDBFPrem == "POZ")
            {
                Global.Functions.PodmFilter = Global.Functions.G_DBPOZEMKY;
            }
            else if ((__Usual.__InexactEquals(defcap2, "DOP_PARCELY")))
            {
                Global.Functions.PodmFilter = "Parcela";
            }
            else
            {
                // With a browse view this walks Browser, then CurrentColumn, then Name to get the
                // field under the cursor; otherwise pFokusMenoDBFPrem itself is used as the field
                // name.
                Global.Functions.PodmFilter = (string)(!(bool)oTypeOk ? (__Usual)Global.Functions.pFokusMenoDBFPrem : IVarGet((object)__Usual.ToObject(IVarGet((object)__Usual.ToObject(IVarGet((object)__Usual.ToObject(p_oOkno), "Browser")), "CurrentColumn")), "Name"));
            }

            // The dialog is given the window's owner and the resolved caption, not the window
            // itself.
            Okno = new FilterOkno(IVarGet((object)__Usual.ToObject(p_oOkno), "owner"), defcap2);

            // This chain sets SG_TYPE and the starting value uHodnota. The table codes all use
            // type "X" with the value "1"; DOP_PARCELY uses the numeric parcel argument.
            if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "UNI"))
            {
                Global.Functions.SG_TYPE = "X";
                uHodnota = "1";
            }
            else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "PES")
                || __StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUP")
                || __StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUN")
                || __StringEquals(Global.Functions.pFokusMenoDBFPrem, "BYT")
                || __StringEquals(Global.Functions.pFokusMenoDBFPrem, "STA")
                || Global.Functions.pFokusMenoDBFPrem == "POZ")
            {
                Global.Functions.SG_TYPE = "X";
                uHodnota = "1";
            }
            else if (__Usual.__InexactEquals(defcap2, "DOP_PARCELY"))
            {
                Global.Functions.SG_TYPE = "N";
                uHodnota = oParcela;
            }
            else if ((__Usual.__InexactNotEquals(lNenastPol_hl, __Usual._NIL) && (bool)lNenastPol_hl)
                || __Usual.__InexactEquals(Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDInfo", 3, Global.Functions.PodmFilter), __Usual._NIL)
                || __Usual.__InexactEquals(Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDInfo", 2, Global.Functions.PodmFilter), __Usual._NIL))
            {
                // The warning is shown only when the field was not found; a caller passing true
                // skips it and just gets the blank dialog.
                if (!(__Usual.__InexactNotEquals(lNenastPol_hl, __Usual._NIL) && (bool)lNenastPol_hl))
                {
                    OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
                }
                // Hidebtn is sent before the dialog is shown, and PodmFilter is emptied, so this
                // field-less mode starts with no field name.
                Send(Okno, "Hidebtn");
                Global.Functions.PodmFilter = "";
                uHodnota = "";
                Global.Functions.SG_TYPE = "C";
            }
            else
            {
                // For a real field the server supplies the type letter, the length and the current
                // record's value. nBytes is set only here, so the date check below can match only
                // on this path.
                Global.Functions.SG_TYPE = (string)Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDInfo", 2, Global.Functions.PodmFilter);
                Global.Functions.SG_LEN = (uint)Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDInfo", 3, Global.Functions.PodmFilter);
                nBytes = (int)Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDInfo", 3, Global.Functions.PodmFilter);
                // The value in the current record pre-fills the dialog; if it reads as NIL, the
                // field falls back to an empty character value with length 0.
                uHodnota = Send(IVarGet((object)__Usual.ToObject(p_oOkno), "Server"), "FIELDGET", Global.Functions.PodmFilter);
                if (__Usual.__InexactEquals(uHodnota, __Usual._NIL))
                {
                    uHodnota = "";
                    Global.Functions.SG_TYPE = "C";
                    nBytes = 0;
                }
            }

            // Converts uHodnota to text for the dialog by type. For some types it also wraps
            // PodmFilter in an expression so the condition compares the right representation.
            if (Global.Functions.SG_TYPE == "X")
            {
                Send(Okno, "SetText", uHodnota);
            }
            else if (Global.Functions.SG_TYPE == "C" && nBytes == 10 && XSharp.RT.Functions.CToD((string)uHodnota) != __Date.NullDate())
            {
                Global.Functions.SG_TYPE = "D";
                bm = " convert(datetime," + Global.Functions.PodmFilter + ",103)";
                Global.Functions.PodmFilter = bm;
                Send(Okno, "SetText", uHodnota);
            }
            else if (Global.Functions.SG_TYPE == "C")
            {
                Send(Okno, "SetText", uHodnota);
            }
            else if (Global.Functions.SG_TYPE == "N")
            {
                // Numbers are shown through Str, so the dialog always receives text.
                Send(Okno, "SetText", XSharp.RT.Functions.Str(uHodnota));
            }
            else if (Global.Functions.SG_TYPE == "L")
            {
                // For a logical field, the condition field is wrapped as LTOC(field), and the
                // current value is shown as its LTOC text, so the two sides match.
                Global.Functions.PodmFilter = "LTOC(" + Global.Functions.PodmFilter + ")";
                Send(Okno, "SetText", XSharp.Core.Functions.LTOC((bool)uHodnota));
            }
            else
            {
                // Any other type letter shows a warning with that letter and returns false before
                // the dialog is ever shown.
                Send(IVarGet((object)__Usual.ToObject(p_oOkno), "owner"), "WarningMessage", Global.Functions.SG_TYPE, "Neplatný typ poľa");
                return false;
            }
            // Everything after this reads FilterBUTTON, PodmFilter and UpdateFilter, so it relies
            // on them holding the dialog's outcome when show returns.
            Send(Okno, "show");

            // A non-empty UpdateFilter is a statement to run through the shell window before any
            // filter is stored.
            if (XSharp.RT.Functions.Len(Global.Functions.UpdateFilter) != 0)
            {
                lNwOk_hl = Send(Global.Functions.oShellOkno, "StmtExec", Global.Functions.UpdateFilter);

                // On failure the statement is discarded and rolled back, and NIL is returned, so
                // no filter global is changed.
                if (!(bool)lNwOk_hl)
                {
                    Global.Functions.UpdateFilter = "";
                    Send(Global.Functions.oShellOkno, "Rollback");
                    return __Usual._NIL;
                }

                // After a commit the statement is cleared so it is not run again on the next call.
                Send(Global.Functions.oShellOkno, "Commit");
                Global.Functions.UpdateFilter = "";
            }

            // "END" means the dialog left FilterBUTTON as set at the start, so false is returned
            // with the filters untouched.
            if (Global.Functions.FilterBUTTON == "END")
            {
                return false;
            }
            else if (Global.Functions.PodmFilter == "_Zrus_filter")
            {
                // The two journal captions clear UnicavoFilter, close the window and ask oEvidOkno
                // to rebuild that journal, then return NIL instead of true.
                if (__Usual.__InexactEquals(defcap2, "[Žurnál adries]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);
                    Global.Functions.UnicavoFilter = "";
                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_adries");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__Usual.__InexactEquals(defcap2, "[Žurnál práce]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);
                    Global.Functions.UnicavoFilter = "";
                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_práce");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[EVID"))
                {
                    Global.Functions.EvidFilter = "";
                    Global.Functions.VymercFilter = "";
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[CELK"))
                {
                    Global.Functions.VymercFilter = "";
                    Global.Functions.EvidFilter = "";
                }
                else if (!XSharp.RT.Functions.Empty(JePomocna(defcap2)))
                {
                    Global.Functions.UnicavoFilter = "";
                    Send(Global.Functions.oHodinyOkno, "Info", "Zruš", "filter");
                    // For windows that JePomocna reports as non-empty, the owner reopens this
                    // window with the server's current RODCIS value instead of closing it.
                    Send(IVarGet((object)__Usual.ToObject(p_oOkno), "owner"), "ReopenOkno", p_oOkno, IVarGet((object)__Usual.ToObject(IVarGet((object)__Usual.ToObject(p_oOkno), "Server")), "RODCIS"));
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 2)), "[["))
                {
                    Global.Functions.UnicavoFilter = "";
                    Send(Global.Functions.oHodinyOkno, "Info", "Zruš", "filter");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else
                {
                    // The default case closes the window and then passes the lowercased first
                    // G_FORMAT entry to the shell's JeObjekt.
                    Global.Functions.UnicavoFilter = "";
                    Send(Global.Functions.oHodinyOkno, "Info", "Zruš", "filter");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oShellOkno, "JeObjekt", XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[0]));
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
            }
            else if (Global.Functions.FilterBUTTON == "_Pridaj_filter")
            {
                // Adding keeps the existing condition and joins the new one with " and ". For
                // example, UnicavoFilter "a=1" plus PodmFilter "b=2" gives "a=1 and b=2"; a blank
                // or all-space filter is replaced outright.
                if (__Usual.__InexactEquals(defcap2, "[Žurnál adries]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);

                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.UnicavoFilter)) == 0)
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    }
                    else
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + " and " + Global.Functions.PodmFilter;
                    }
                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_adries");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__Usual.__InexactEquals(defcap2, "[Žurnál práce]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.UnicavoFilter)) == 0)
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    }
                    else
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + " and " + Global.Functions.PodmFilter;
                    }

                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_práce");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[EVID"))
                {
                    // For UNI, PodmFilter is appended after "having count(*)", so it must be a
                    // comparison fragment. With a table T and ">1", the result is "rodcis in
                    // (select rodcis from T group by rodcis having count(*)>1)".
                    if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "UNI"))
                    {
                        if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.EvidFilter)) == 0)
                        {
                            Global.Functions.EvidFilter = (string)((__Usual)"rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")");
                        }
                        else
                        {
                            Global.Functions.EvidFilter = (string)((__Usual)Global.Functions.EvidFilter + ((__Usual)" and rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")"));
                        }
                    }
                    else
                    {
                        // For other codes the trimmed condition is appended directly to
                        // EvidFilter.
                        if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.EvidFilter)) == 0)
                        {
                            Global.Functions.EvidFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                        }
                        else
                        {
                            Global.Functions.EvidFilter = Global.Functions.EvidFilter + " and " + XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                        }
                    }

                    // EvidFilter and VymercFilter are never kept together: storing one empties the
                    // other, here and in the CELK and replace branches.
                    Global.Functions.VymercFilter = "";
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[CELK"))
                {
                    // Same appending rule, applied to VymercFilter and trimmed.
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.VymercFilter)) == 0)
                    {
                        Global.Functions.VymercFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                    }
                    else
                    {
                        Global.Functions.VymercFilter = Global.Functions.VymercFilter + " and " + XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                    }

                    Global.Functions.EvidFilter = "";
                }
                else if (!XSharp.RT.Functions.Empty(JePomocna(defcap2)))
                {
                    // Unlike the clear branch, the JePomocna case here sends "Filter" to the info
                    // window, then reopens with the server's rodcis value after extending
                    // UnicavoFilter.
                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");

                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.UnicavoFilter)) == 0)
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    }
                    else
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + " and " + Global.Functions.PodmFilter;
                    }
                    Send(IVarGet((object)__Usual.ToObject(p_oOkno), "owner"), "ReopenOkno", p_oOkno, IVarGet((object)__Usual.ToObject(IVarGet((object)__Usual.ToObject(p_oOkno), "Server")), "rodcis"));
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 2)), "[["))
                {
                    // For "[[" captions UnicavoFilter is extended before the window is closed.
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.UnicavoFilter)) == 0)
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    }
                    else
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + " and " + Global.Functions.PodmFilter;
                    }
                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else
                {
                    // For DOP_PARCELY the condition is applied to rows of dopparcely with
                    // skratka='poz' and matched through tmst. With "x=1" on an empty filter this
                    // gives " tmst IN(select tmstobj from dopparcely  where skratka='poz' and
                    // x=1)"; a non-empty filter gets the same text after " and".
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim(Global.Functions.UnicavoFilter)) == 0)
                    {
                        if (__Usual.__InexactEquals(defcap2, "DOP_PARCELY"))
                        {
                            Global.Functions.UnicavoFilter = " tmst IN(select tmstobj from dopparcely ";
                            Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + @" where skratka='poz' and " + Global.Functions.PodmFilter + ")";
                        }
                        else
                        {
                            Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                        }
                    }
                    else
                    {
                        if (__Usual.__InexactEquals(defcap2, "DOP_PARCELY"))
                        {
                            Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + @" and tmst IN(select tmstobj from dopparcely ";
                            Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + @" where skratka='poz' and " + Global.Functions.PodmFilter + ")";
                        }
                        else
                        {
                            Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + " and " + Global.Functions.PodmFilter;
                        }
                    }

                    // As in the clear branch, the default case closes the window and then calls
                    // JeObjekt with the lowercased first G_FORMAT entry.
                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oShellOkno, "JeObjekt", XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[0]));
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
            }
            else
            {
                // Any other FilterBUTTON replaces the stored condition instead of appending.
                // Journal captions return NIL here too.
                if (__Usual.__InexactEquals(defcap2, "[Žurnál adries]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);
                    Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_adries");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__Usual.__InexactEquals(defcap2, "[Žurnál práce]"))
                {
                    Send(Global.Functions.oHodinyOkno, "Info", "Index", Global.Functions.PodmFilter);
                    Send(p_oOkno, "EndWindow", true);
                    Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    Send(Global.Functions.oEvidOkno, "Rôzne_Žurnál_práce");
                    Send(Global.Functions.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[EVID"))
                {
                    // Only when G_VERSION is "Velrifen" and the first G_FORMAT_BEZ_ROK entry is
                    // "ODPADY" do the PSC and FAX fields get a subquery against the first G_FORMAT
                    // table using WHERE instead of a count.
                    if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "PSC") && __StringEquals(Global.Functions.G_VERSION, "Velrifen") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
                    {
                        Global.Functions.EvidFilter = (string)((__Usual)"rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " where " + Global.Functions.PodmFilter + ")");
                        // A yes answer keeps the subquery and renames the field with StrTran,
                        // which replaces every occurrence of the text in the string. A no answer
                        // drops the subquery and stores the plain trimmed condition.
                        if ((bool)OznamOtazka("Filter", "Chceš filtrovať ID nádoby ?"))
                        {
                            Global.Functions.EvidFilter = XSharp.RT.Functions.StrTran(Global.Functions.EvidFilter, "PSC", "LOZKOKAP");
                        }
                        else
                        {
                            Global.Functions.EvidFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                        }
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "FAX") && __StringEquals(Global.Functions.G_VERSION, "Velrifen") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
                    {
                        Global.Functions.EvidFilter = (string)((__Usual)"rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " where " + Global.Functions.PodmFilter + ")");
                        if ((bool)OznamOtazka("Filter", "Chceš filtrovať ČIP nádoby ?"))
                        {
                            Global.Functions.EvidFilter = XSharp.RT.Functions.StrTran(Global.Functions.EvidFilter, "FAX", "CIP");
                        }
                        else
                        {
                            Global.Functions.EvidFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                        }
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "UNI"))
                    {
                        // The table codes build the same "having count(*)" subquery as in the
                        // append branch, each against the table chosen for PodmFilter at the
                        // start, with the sub_ prefix for PES, AUP and AUN.
                        Global.Functions.EvidFilter = (string)((__Usual)"rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")");
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "PES"))
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from sub_" + Global.Functions.G_DBPES + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUP"))
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from sub_" + Global.Functions.G_DBAUTPRED + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "AUN"))
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from sub_" + Global.Functions.G_DBAUTNEVYH + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "BYT"))
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from " + Global.Functions.G_DBBYT + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else if (__StringEquals(Global.Functions.pFokusMenoDBFPrem, "STA"))
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from " + Global.Functions.G_DBSTAVBY + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else if (Global.Functions.pFokusMenoDBFPrem == "POZ")
                    {
                        Global.Functions.EvidFilter = "rodcis in (select rodcis from " + Global.Functions.G_DBPOZEMKY + " group by rodcis having count(*)" + Global.Functions.PodmFilter + ")";
                    }
                    else
                    {
                        // Field-level conditions are stored trimmed, with no subquery.
                        Global.Functions.EvidFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                    }

                    // Replacing EvidFilter also empties VymercFilter.
                    Global.Functions.VymercFilter = "";
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 5)), "[CELK"))
                {
                    // Replacing VymercFilter also empties EvidFilter.
                    Global.Functions.VymercFilter = XSharp.Core.Functions.AllTrim(Global.Functions.PodmFilter);
                    Global.Functions.EvidFilter = "";
                }
                else if (!XSharp.RT.Functions.Empty(JePomocna(defcap2)))
                {
                    // In replace mode the JePomocna case only sets UnicavoFilter and updates the
                    // info window; the window is neither reopened nor closed.
                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");
                    Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else if (__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(defcap2, 1, 2)), "[["))
                {
                    // For "[[" captions the condition replaces UnicavoFilter and the window is
                    // closed.
                    Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
                else
                {
                    // Builds the same dopparcely subquery as in append mode, but as the whole of
                    // UnicavoFilter.
                    if (__Usual.__InexactEquals(defcap2, "DOP_PARCELY"))
                    {
                        Global.Functions.UnicavoFilter = " tmst IN(select tmstobj from dopparcely ";
                        Global.Functions.UnicavoFilter = Global.Functions.UnicavoFilter + @" where skratka='poz' and " + Global.Functions.PodmFilter + ")";
                    }
                    else
                    {
                        Global.Functions.UnicavoFilter = Global.Functions.PodmFilter;
                    }

                    Send(Global.Functions.oHodinyOkno, "Info", "Filter", "");
                    Send(p_oOkno, "EndWindow", true);
                    Send(Global.Functions.oShellOkno, "JeObjekt", XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[0]));
                    Send(Global.Functions.oHodinyOkno, "hide");
                }
            }

            // Reached after any clear, add or replace that did not return early; NIL comes back
            // only from the journal paths and a failed update, and false only from END or an
            // unsupported type.
            return true;
        }
    }
}
