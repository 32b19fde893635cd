/*
 * Extends a data-entry window with a caption status line, button handlers and checkbox rules.
 * StavRiadok keeps the bracketed part of a window's caption and appends the server's record
 * number, record count, and any active UnicavoFilter and SQL_BYORDER. ButtonClick runs the base
 * handler first, then handles the chkZanik box and keeps the day-selection boxes mutually
 * exclusive. The chkZanik branch reads the globals G_DATUMOD and G_DATUMDO set by a DialogOdDo,
 * and on a successful change it recalculates with PrepocetDane. EnableVjazd unlocks the entry
 * controls, and btnEdit opens a CiselnikPnl whose caption prefix is derived from G_KSYMBOL.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using Core = XSharp.Core.Functions;
using Rt = XSharp.RT.Functions;

public partial class EntryWindow : DataWindow
{
    /// <summary>
    /// Reformats the caption of the window given as the first argument, or of this window when none
    /// is given, and always returns NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "ppointer" })]
    public virtual __Usual StavRiadok(params __Usual[] args)
    {
        __Usual oMessageWindow; // okno pre hlásenie
        __Usual nAt1, nAt2;
        __Usual SubCaption;

        __Usual p = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
        if (p == __Usual._NIL)
        {
            p = this;
        }
        // Converts the target to a plain object so its Caption and server can be read and written
        // by name at run time.
        object window = __Usual.ToObject(p);

        // At gives a 1-based position, or 0 when the character is missing. For the caption
        // "12[Vjazd]", nAt1 is 3, nAt2 is 9, and the substring taken is 9-3+1 = 7 characters,
        // "[Vjazd]".
        nAt1 = Core.At("[", (string)Rt.IVarGet(window, "Caption"));
        nAt2 = Core.At("]", (string)Rt.IVarGet(window, "Caption"));

        // If either bracket is missing, the caption is left unchanged and a warning goes to the
        // shell window.
        if (nAt1 == 0 || nAt2 == 0) // zle zadany caption
        {
            oMessageWindow = oShellOkno;
            Rt.Send(oMessageWindow, "WarningMessage", "StavRiadok", Rt.IVarGet(window, "Caption") + "-caption nemá tvar [...]");
            return __Usual._NIL;
        }

        // Text before "[" is dropped, so the new caption begins with the bracketed part and a
        // later call still finds the same brackets.
        SubCaption = Rt.SubStr(Rt.IVarGet(window, "Caption"), nAt1, nAt2 - nAt1 + 1);

        // Str pads to width 6 and AllTrim strips the padding, so with RecNo 42 and RecCount 130
        // the text becomes "[Vjazd]  Veta:42/130".
        SubCaption = SubCaption + "  Veta:" + Core.AllTrim(Rt.Str(Rt.IVarGet(__Usual.ToObject(Rt.IVarGet(window, "server")), "RecNo"), 6));

        SubCaption = SubCaption + "/" + Core.AllTrim(Rt.Str(Rt.IVarGet(__Usual.ToObject(Rt.IVarGet(window, "server")), "RecCount"), 6));

        // The filter and the sort order are appended only when their strings are non-empty.
        if (Rt.Len(UnicavoFilter) != 0)
        {
            SubCaption = SubCaption + (" Filter:" + UnicavoFilter);
        }

        if (Rt.Len(SQL_BYORDER) != 0)
        {
            SubCaption = SubCaption + (" Index:" + SQL_BYORDER);
        }

        Rt.IVarPut(window, "Caption", SubCaption);

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEdit(params __Usual[] args)
    {
        // A G_KSYMBOL of "33" gives the caption prefix "35"; any other symbol is used as the
        // prefix unchanged. Either way the caption keeps the "prefix[...]" form that StavRiadok
        // expects.
        if (Rt.__StringEquals(G_KSYMBOL, "33"))
        {
            oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "35[Vjazd - číselník správnych poplatkov]");
        }
        else
        {
            oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, G_KSYMBOL + "[Vjazd - číselník správnych poplatkov]");
        }
        Rt.Send(oMainWindow, "show", 3);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZobrazPrilohy(params __Usual[] args)
    {
        // Passes the trimmed text of IdUpvsEdit to the shell window's InfoPrilohyInit.
        Rt.Send(oShellOkno, "InfoPrilohyInit", Core.AllTrim((string)((TextControl)IdUpvsEdit).CurrentText));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ButtonClick(params __Usual[] args)
    {
        __Usual oControlEvent = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
        object controlEvent = __Usual.ToObject(oControlEvent);
        Control oControl = controlEvent != null ? (Control)__Usual.ToObject(Rt.IVarGet(controlEvent, "Control")) : null;

        // The base handler runs before any of the checks below.
        base.ButtonClick(oControlEvent);

        if (__Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKZANIK"))
        {
            // When chkZanik has just been checked, every failed step unchecks it again and returns
            // without calling PrepocetDane.
            if ((bool)((Control)oDCchkZanik).Value)
            {
                // The globals are read right after show returns. Both dates equal to 01.01.2099
                // are treated as a cancelled dialog.
                Rt.Send(new DialogOdDo(this, "VjazdZanik"), "show");
                if (G_DATUMOD == Rt.CToD("01.01.2099") && G_DATUMDO == Rt.CToD("01.01.2099"))
                {
                    ((Control)oDCchkZanik).Value = false;
                    return __Usual._NIL;
                }

                // A missing end date is refused with a warning.
                if (Rt.Empty(G_DATUMDO))
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Nezadaný dátum zániku");
                    ((Control)oDCchkZanik).Value = false;
                    return __Usual._NIL;
                }

                // Only when ZanikDokladu succeeds are the current fee and end date copied into the
                // PredZanikom fields. The notice date then takes G_DATUMOD and the end date takes
                // G_DATUMDO.
                if (!ZanikDokladu())
                {
                    ((Control)oDCchkZanik).Value = false;
                    return __Usual._NIL;
                }

                ((Control)oDCPoplatokPredZanikom).Value = ((Control)oDCPoplatok).Value;
                ((Control)oDCdatumDoPredZanikom).Value = ((Control)oDCdatumDo).Value;

                ((Control)oDCdatumOznameniaZaniku).Value = Rt.DToC(G_DATUMOD);
                ((Control)oDCdatumDo).Value = Rt.DToC(G_DATUMDO);
            }
            else // zrušenie kliknutia
            {
                // Unchecking undoes the change: if ZrusZanikDokladu fails, the box is checked
                // again. Otherwise the end date is restored from its saved copy, and the saved
                // copy and the notice date are cleared.
                if (!ZrusZanikDokladu())
                {
                    ((Control)oDCchkZanik).Value = true;
                    return __Usual._NIL;
                }
                ((Control)oDCPoplatokPredZanikom).Value = 0;
                ((Control)oDCdatumDo).Value = ((Control)oDCdatumDoPredZanikom).Value;
                ((Control)oDCdatumDoPredZanikom).Value = "";
                ((Control)oDCdatumOznameniaZaniku).Value = "";
            }

            // Runs only after a successful change in either direction.
            PrepocetDane();
        }
        else if (__Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKZAPISDNI"))
        {
            // The record-days box, the working-days box and the seven weekday boxes exclude one
            // another. Checking record days while any weekday or working days is on shows a
            // warning and unchecks it, and both warnings can appear together.
            if ((bool)((Control)RecordDaysCheck).Value)
            {
                if ((bool)((Control)oDCchkPondelok).Value || (bool)((Control)oDCchkUtorok).Value || (bool)((Control)oDCchkStreda).Value || (bool)((Control)oDCchkStvrtok).Value
                    || (bool)((Control)oDCchkPiatok).Value || (bool)((Control)oDCchkSobota).Value || (bool)((Control)oDCchkNedela).Value)
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Je zadaný Výber dní (pondelok,utorok,...)\r\nZápis dní je blokovaný");
                    ((Control)RecordDaysCheck).Value = false;
                }
                if ((bool)((Control)oDCchkPracDni).Value) // zaskrtnute prac dny
                {
                    UtilityFunctions.Functions.OZT("Upozornenie",
                        "Je zadaný Výber pracovných dní\r\nZápis dní je blokovaný");
                    ((Control)RecordDaysCheck).Value = false;
                }
            }
        }
        else if (__Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKPRACDNI"))
        {
            // Mirrors the record-days rule: working days cannot be combined with weekdays or with
            // record days.
            if ((bool)((Control)oDCchkPracDni).Value)
            {
                if ((bool)((Control)oDCchkPondelok).Value || (bool)((Control)oDCchkUtorok).Value || (bool)((Control)oDCchkStreda).Value || (bool)((Control)oDCchkStvrtok).Value
                    || (bool)((Control)oDCchkPiatok).Value || (bool)((Control)oDCchkSobota).Value || (bool)((Control)oDCchkNedela).Value)
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Je zadaný výber dní (pondelok,utorok,...)\r\nVýber pracovných dní je blokovaný");
                    ((Control)oDCchkPracDni).Value = false;
                }
                if ((bool)((Control)RecordDaysCheck).Value) // zaskrtnuty zápis dní
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Je zadaný zápis dní \r\nVýber pracovných dní je blokovaný");
                    ((Control)oDCchkPracDni).Value = false;
                }
            }
        }
        else if (__Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKPONDELOK") && (bool)((Control)oDCchkPondelok).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKUTOROK") && (bool)((Control)oDCchkUtorok).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKSTREDA") && (bool)((Control)oDCchkStreda).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKSTVRTOK") && (bool)((Control)oDCchkStvrtok).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKPIATOK") && (bool)((Control)oDCchkPiatok).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKSOBOTA") && (bool)((Control)oDCchkSobota).Value ||
                 __Usual.__InexactEquals(Rt.IVarGet(controlEvent, "name"), "CHKNEDELA") && (bool)((Control)oDCchkNedela).Value)
        {
            // This branch runs only when the clicked weekday box ended up checked. On a conflict,
            // all seven weekday boxes are cleared, not just the clicked one.
            if ((bool)((Control)oDCchkPracDni).Value) // zaskrtnute prac dny
            {
                UtilityFunctions.Functions.OZT("Upozornenie",
                    "Sú zadané Iba pracovné dni \r\nVýber dní(pondelok,utorok,...) je blokovaný");

                ((Control)oDCchkPondelok).Value = false;
                ((Control)oDCchkUtorok).Value = false;
                ((Control)oDCchkStreda).Value = false;
                ((Control)oDCchkStvrtok).Value = false;
                ((Control)oDCchkPiatok).Value = false;
                ((Control)oDCchkSobota).Value = false;
                ((Control)oDCchkNedela).Value = false;
            }
            if ((bool)((Control)RecordDaysCheck).Value) // zaskrtnuty zápis dní
            {
                UtilityFunctions.Functions.OZT("Upozornenie",
                    "Je zadaný Zápis dní \r\nVýber dní(pondelok,utorok,...) je blokovaný");

                ((Control)oDCchkPondelok).Value = false;
                ((Control)oDCchkUtorok).Value = false;
                ((Control)oDCchkStreda).Value = false;
                ((Control)oDCchkStvrtok).Value = false;
                ((Control)oDCchkPiatok).Value = false;
                ((Control)oDCchkSobota).Value = false;
                ((Control)oDCchkNedela).Value = false;
            }
        }

        // Clicks on other controls get only the base handling.
        return __Usual._NIL;
    }

    /// <summary>
    /// Makes the entry fields editable and enables the combo, street and checkbox controls. It also
    /// hides the edit button, which then opens the fee list through btnEdit.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableVjazd(params __Usual[] args)
    {
        ((Control)oDCulavaperc).ReadOnly = false;
        ((Control)oDCulava).ReadOnly = false;
        ((Control)oDCdatum).ReadOnly = false;
        ((Control)NoteEdit).ReadOnly = false;

        ((Control)oDCPocet).ReadOnly = false;
        ((Control)oDCcspisu).ReadOnly = false;
        ((Control)oCCbtnEdit).Hide();
        ((Control)oDCComboPopis).Enable();
        ((Control)oDCdatumOd).ReadOnly = false;
        ((Control)oDCdatumDo).ReadOnly = false;
        ((Control)oDCPocetVozidiel).ReadOnly = false;
        ((Control)RecordNumberEdit).ReadOnly = false;
        ((Control)oDCevidcislo).ReadOnly = false;
        ((Control)oDCulica).Enable();
        // Parking becomes editable only when G_ROK is 2016 or later; otherwise its ReadOnly state
        // is left as it was.
        if (Rt.Val(G_ROK) >= 2016)
        {
            ((Control)oDCparkovanie).ReadOnly = false;
        }

        ((Control)oDCkarta).ReadOnly = false;

        ((Control)oDCchkPausal).Enable();
        ((Control)RecordDaysCheck).Enable();

        ((Control)oDCchkSpis).Enable();
        ((Control)oDCchkZanik).Enable();
        ((Control)oDCdatumOznameniaZaniku).ReadOnly = false;
        ((Control)oDCdatumOznameniaVzniku).ReadOnly = false;
        ((Control)oDCRokOznamenia).ReadOnly = false;
        ((Control)oDCCisloZaznamuOznamenia).ReadOnly = false;

        return __Usual._NIL;
    }
}
