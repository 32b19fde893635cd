/*
 * Adds search and sort actions to a data window, both working on the field under the cursor (the
 * current browse column or, in form view, the focused field). Searching validates that field
 * through FIELDInfo, prefills a HladajOkno dialog and reads back the button and condition the
 * dialog leaves in Glob. It then walks the server from the top, evaluating the condition as a
 * macro until a record matches. Sorting builds an order string from the field, for example a SQL
 * date conversion or an appended previous order, and stores it in Glob.SQL_EVIDORDER or
 * Glob.SQL_BYORDER, reopening the window in the latter case.
 */
using System;
using XSharp.Internal;
using Glob = Global.Functions;
using RT = XSharp.RT.Functions;

public partial class EvidOknoBr : VO.DataWindow {
    /// <summary>
    /// Selectors passed to the server's FIELDInfo; the results are cast to a type letter string and
    /// a uint length.
    /// </summary>
    private const int FieldInfoType = 2;
    private const int FieldInfoLen = 3;

    /// <summary>
    /// Finds the first record, from the top of the server, where the condition entered in the
    /// search dialog is true, and leaves the server on it; if none matches, it returns to the
    /// record that was current on entry.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual XSharp.__Usual _Hľadaj(params XSharp.__Usual[] x) {
        // Saved so a failed search can return to this record.
        XSharp.__Usual nAktRecView = RT.IVarGet(XSharp.__Usual.ToObject(Server), "RecNo");
        XSharp.__Usual nAss = default(XSharp.__Usual);
        XSharp.__Usual uPom1;
        XSharp.__Usual oHladaj;
        bool lAny = true;

        // Preset so that closing the dialog without a choice ends the search at the END check
        // below.
        Glob.HladajBUTTON = "END";

        // vybratie položky pre vyhľadávanie - z Browse alebo z Form
        if ((XSharp.__Symbol)CurrentView == FieldSymbols._browseview) {
            Glob.PodmHladaj = (string)RT.IVarGet(XSharp.__Usual.ToObject(RT.IVarGet(XSharp.__Usual.ToObject(Browser), "CurrentColumn")), "Name");
        } else if ((XSharp.__Symbol)CurrentView == FieldSymbols._formview) {
            Glob.PodmHladaj = Glob.pFokusMenoDBFPrem;
        }
        Glob.PodmMeno = Glob.PodmHladaj;

        oHladaj = new XSharp.__Usual(new HladajOkno(new XSharp.__Usual(this)));

        // A NIL length or type means the name is not a field of the server, so no valid column or
        // field is selected.
        if (XSharp.__Usual.__InexactEquals(RT.__InternalSend(Server, "FIELDInfo", FieldInfoLen, Glob.PodmHladaj), XSharp.__Usual._NIL) ||
            XSharp.__Usual.__InexactEquals(RT.__InternalSend(Server, "FIELDInfo", FieldInfoType, Glob.PodmHladaj), XSharp.__Usual._NIL)) {
            AssessmentUtils.Functions.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
            return false;
        }

        Glob.SG_TYPE = (string)RT.__InternalSend(Server, "FIELDInfo", FieldInfoType, Glob.PodmHladaj);
        Glob.SG_LEN  = (uint)RT.__InternalSend(Server, "FIELDInfo", FieldInfoLen, Glob.PodmHladaj);
        uPom1        = RT.__InternalSend(Server, "FIELDGET", Glob.PodmHladaj);
        if (Glob.SG_TYPE == "C") {
            RT.__InternalSend(oHladaj, "SetText", uPom1);
        } else if (Glob.SG_TYPE == "N") {
            RT.__InternalSend(oHladaj, "SetText", RT.Str(uPom1));
        } else if (Glob.SG_TYPE == "L") {
            // A logical field is compared as text, so the condition expression wraps the field in
            // LTOC.
            Glob.PodmHladaj = "LTOC(" + Glob.PodmHladaj + ")";
            RT.__InternalSend(oHladaj, "SetText", XSharp.Core.Functions.LTOC((bool)uPom1));
        } else {
            this.WarningMessage(Glob.SG_TYPE, "Neplatný typ poľa");
            return XSharp.__Usual._NIL;
        }

        // The dialog sets Glob.HladajBUTTON and Glob.PodmHladaj before the code below reads them.
        RT.__InternalSend(oHladaj, "show");

        //
        // Test podmienky Hladaj
        //
        if (Glob.HladajBUTTON == "BAD") {
            this.WarningMessage(Glob.PodmHladaj, "Chybná podmienka");
            return XSharp.__Usual._NIL;
        }
        if (Glob.HladajBUTTON == "END") {
            return XSharp.__Usual._NIL;
        }

        // hlási chyby, pokiaľ tu je BEGIN SEQU....s parametrami
        try {
            // Creates a memory variable named after the field and holding the current record's
            // value, so that the macro in PodmHladaj can refer to it; this runs once as a test
            // evaluation before any record movement.
            RT.MAssign(Glob.PodmMeno, RT.__InternalSend(Server, "FIELDGET", Glob.PodmMeno));
            nAss = RT.Evaluate(Glob.PodmHladaj);
        } catch (Exception) {
            lAny = false;
            AssessmentUtils.Functions.OZT("Hľadaj - BEGIN SEQUENCE Error", "Podmienka hľadania " + Glob.PodmMeno + "/" + Glob.PodmHladaj + " chybne nastavená");
        }
        if (!lAny) {
            return XSharp.__Usual._NIL;
        }
        // The condition must evaluate to a logical value, or the loop below could not test it per
        // record.
        if (RT.ValType(nAss) != "L") {
            AssessmentUtils.Functions.OZT("Hľadaj", "Podmienka hľadania je chybne nastavená");
            return XSharp.__Usual._NIL;
        }

        // With exactly one record, the condition is evaluated once in place and the record pointer
        // is not moved.
        if (XSharp.__Usual.__InexactEquals(RT.IVarGet(XSharp.__Usual.ToObject(Server), "RecCount"), 1)) {
            RT.MAssign(Glob.PodmMeno, RT.__InternalSend(Server, "FIELDGET", Glob.PodmMeno));
            if (!(bool)RT.Evaluate(Glob.PodmHladaj)) {
                this.WarningMessage(Glob.PodmHladaj, "Veta sa nenašla");
            }
            return XSharp.__Usual._NIL;
        }

        // infookno
        Glob.oInfoOkno.info("Hľadaj", Glob.PodmHladaj);

        RT.__InternalSend(Server, "GoTop");
        // Notifications stay suspended while skipping, so the window is not refreshed for every
        // record; ResetNotification follows the loop.
        RT.__InternalSend(Server, "SuspendNotification");

        while (!(bool)RT.IVarGet(XSharp.__Usual.ToObject(Server), "EOF")) {
            // The memory variable is refreshed from each record before the condition is evaluated.
            RT.MAssign(Glob.PodmMeno, RT.__InternalSend(Server, "FIELDGET", Glob.PodmMeno));
            if ((bool)RT.Evaluate(Glob.PodmHladaj)) {
                break;
            }
            RT.__InternalSend(Server, "skip");
        }
        RT.__InternalSend(Server, "ResetNotification");
        Glob.oInfoOkno.Hide();
        // EOF here means the loop ran past the last record without a match.
        if ((bool)RT.IVarGet(XSharp.__Usual.ToObject(Server), "EOF")) {
            this.WarningMessage(Glob.PodmHladaj, "Veta sa nenašla");
            RT.__InternalSend(Server, "GoTo", nAktRecView);
        }

        // Stepping back one record and forward again ends on the same record; at the first record
        // the skip -1 sets BOF, so the order is reversed to get back.
        RT.__InternalSend(Server, "skip", -1);
        if (!(bool)RT.IVarGet(XSharp.__Usual.ToObject(Server), "BOF")) {
            RT.__InternalSend(Server, "skip");
        } else {
            RT.__InternalSend(Server, "skip");
            RT.__InternalSend(Server, "skip", -1);
        }

        // STAV RIADKA
        if (XSharp.__Usual.__InexactEquals(RT.IVarGet(XSharp.__Usual.ToObject(Server), "Name"), "EVIDPOPL")) {
            RT.__InternalSend(new XSharp.__Usual(Glob.oEvidOkno), "StavRiadok");
        } else if (XSharp.__Usual.__InexactEquals(RT.IVarGet(XSharp.__Usual.ToObject(Server), "Name"), XSharp.Core.Functions.Upper(Glob.G_VYMERC))) {
            RT.__InternalSend(new XSharp.__Usual(Glob.oVymerOkno), "StavRiadok");
        } else {
            StavRiadok();
        }

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Shows the sort dialog for the selected field and turns the choice into an order string;
    /// p_caption, if given, replaces the window caption in the checks against "[Evid.
    /// poplatníkov]".
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "p_caption" })]
    public virtual XSharp.__Usual _Index(params XSharp.__Usual[] x) {
        // p_caption - nazov okna
        XSharp.__Usual p_caption = (x == null || x.Length < 1) ? XSharp.__Usual._NIL : x[0];
        // True in browse view; also passed on when the window is reopened.
        bool lPoplatok = (XSharp.__Symbol)CurrentView == FieldSymbols._browseview;
        XSharp.__Usual caption = !XSharp.__Usual.__InexactEquals(p_caption, XSharp.__Usual._NIL) ? p_caption : (XSharp.__Usual)this.Caption;
        XSharp.__Usual uPom1, uPom2;
        XSharp.__Usual oIndexOkno;
        // The previous order strings are kept so that _Pridaj_index can append the new field to
        // them.
        XSharp.__Usual indexMenoDBFPrem = Glob.PodmTried, indexORDERPREM = Glob.SQL_EVIDORDER;

        Glob.IndexBUTTON = "END";

        // vybratie položky pre triedenie - z Browse alebo z Form
        if (lPoplatok) {
            Glob.PodmTried = (string)RT.IVarGet(XSharp.__Usual.ToObject(RT.IVarGet(XSharp.__Usual.ToObject(Browser), "CurrentColumn")), "Name");
        } else if (!lPoplatok) {
            Glob.PodmTried = Glob.pFokusMenoDBFPrem;
        }
        if (XSharp.__Usual.__InexactEquals(RT.__InternalSend(Server, "FIELDInfo", FieldInfoLen, Glob.PodmTried), XSharp.__Usual._NIL) ||
            XSharp.__Usual.__InexactEquals(RT.__InternalSend(Server, "FIELDInfo", FieldInfoType, Glob.PodmTried), XSharp.__Usual._NIL)) {
            AssessmentUtils.Functions.OZT("Nenastavená triediaca položka", "Nastav kurzor na položku, podľa ktorej chceš  triediť!");
            return false;
        }

        Glob.SG_TYPE = (string)RT.__InternalSend(Server, "FIELDInfo", FieldInfoType, Glob.PodmTried);
        uPom2        = RT.__InternalSend(Server, "FIELDInfo", FieldInfoLen, Glob.PodmTried);
        uPom1        = RT.__InternalSend(Server, "FIELDGET", Glob.PodmTried);
        // A character field of length 10 whose value CToD parses to a non-empty date is sorted as
        // a date through a SQL convert with style 103.
        if (Glob.SG_TYPE == "C" && XSharp.__Usual.__InexactEquals(uPom2, 10)) {
            if (RT.CToD((string)uPom1) != RT.CToD("")) {
                Glob.PodmTried = "convert(datetime," + Glob.PodmTried + ",103)";
                Glob.SG_TYPE = "D";
            }
        }
        oIndexOkno = new XSharp.__Usual(new IndexOkno(new XSharp.__Usual(this)));
        RT.__InternalSend(oIndexOkno, "SetText");
        RT.__InternalSend(oIndexOkno, "show");

        //
        // Test podmienky Hladaj
        //
        if (Glob.IndexBUTTON == "END") {
            // END means the dialog was closed without a choice, because it was preset before the
            // dialog opened.
            return false;
        }
        // The dialog can set this marker to clear the sort order instead of choosing a field.
        if (Glob.PodmTried == "_Zrus_index") {
            Glob.SQL_BYORDER = "";
            Glob.PodmTried = "";

            // For this caption, only the stored order is cleared and the window stays open; other
            // captions reopen the window below.
            if (XSharp.__Usual.__InexactEquals(caption, "[Evid. poplatníkov]")) {
                Glob.SQL_EVIDORDER = "";
                return true;
            }
            RT.__InternalSend(new XSharp.__Usual(Glob.oHodinyOkno), "Info", "Index", "Zruš index");
            this.EndWindow(true);
            EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, lPoplatok);
            RT.__InternalSend(new XSharp.__Usual(Glob.oHodinyOkno), "hide");
            return XSharp.__Usual._NIL;
        }

        // Street sorting becomes two keys: the text up to the first space, then the trimmed name
        // right-aligned with dots to 32 characters, e.g. "Main 5" becomes 26 dots plus "Main 5".
        if (RT.__StringEquals(XSharp.Core.Functions.Upper(Glob.PodmTried), "ULICA")) {
            Glob.PodmTried = "substring(ulica,1,charindex(' ',rtrim(ulica)))," +
                             "Replicate('.',32-Len(RTrim(ulica)))+RTrim(ulica)";
        }

        // Adding appends the field to the previous order, e.g. previous "A" and new "B" give
        // "A,B"; nothing is prepended when the previous order is empty or equal to the new field.
        if (Glob.IndexBUTTON == "_Pridaj_index") {
            if (XSharp.__Usual.__InexactEquals(caption, "[Evid. poplatníkov]")) {
                if (!RT.Empty(indexORDERPREM) && XSharp.__Usual.__InexactNotEquals(indexORDERPREM, Glob.PodmTried)) {
                    Glob.PodmTried = (string)(indexORDERPREM + "," + Glob.PodmTried);
                }
            } else {
                if (!RT.Empty(indexMenoDBFPrem) && XSharp.__Usual.__InexactNotEquals(indexMenoDBFPrem, Glob.PodmTried)) {
                    Glob.PodmTried = (string)(indexMenoDBFPrem + "," + Glob.PodmTried);
                }
            }
        }

        Glob.SQL_BYORDER = Glob.PodmTried;

        // For this caption, the order goes to SQL_EVIDORDER and the caller gets true without
        // reopening the window.
        if (XSharp.__Usual.__InexactEquals(caption, "[Evid. poplatníkov]")) {
            Glob.SQL_BYORDER = "";
            Glob.SQL_EVIDORDER = Glob.PodmTried;
            Glob.PodmTried = "";
            return true;
        }
        // In other cases, the current window is closed and reopened so that SQL_BYORDER takes
        // effect, with an info window shown meanwhile.
        RT.__InternalSend(new XSharp.__Usual(Glob.oHodinyOkno), "Info", "Index", Glob.PodmTried);
        this.EndWindow(true);
        EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, lPoplatok);
        RT.__InternalSend(new XSharp.__Usual(Glob.oHodinyOkno), "hide");
        return XSharp.__Usual._NIL;
    }
}
