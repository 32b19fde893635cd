/*
 * Handles a contract-editing window on top of the VO DataWindow. Each __Usual property reads and
 * writes a window field through FIELDGET/FIELDPUT, keyed by a ControlSymbols symbol. _Dopredu and
 * _Späť move the record pointer of the server held by oAktBrowser one step. If BolaZmena is set,
 * they call UpdZmluvy before the move, and afterwards they call NaplnZmluvy and StavRiadok.
 * StavRiadok rebuilds a caption from its bracketed part, the record position and the global filter
 * and order strings. btnEdit and btnEdit1 create a CiselnikPnl, store it in the global oMainWindow
 * and show it, so each call replaces the previous reference there.
 */
using VO;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class ContractDataWindow : DataWindow
{
    /// <summary>
    /// Column objects for the fields of the bound server; the methods below never read them
    /// directly and go through the properties instead.
    /// </summary>
    protected DataColumn oDBRODCIS;
    protected DataColumn oDBVS;
    protected DataColumn oDBDruh;
    protected DataColumn oDBPRIEZVISKO;
    protected DataColumn oDBPLATNDO;
    protected DataColumn oDBEVC;
    protected DataColumn oDBAKTOD;
    protected DataColumn oDBucel;
    protected DataColumn oDBpoplatok;
    protected DataColumn oDBp_dan;
    protected DataColumn oDBuhrp_dan;
    protected DataColumn oDBspolu;
    protected DataColumn oDBchk_neurcito;
    protected DataColumn oDBsupisne;
    protected DataColumn oDBPARCCISLO;
    protected DataColumn oDBkataster;
    /// <summary>
    /// Edit controls of the form; most pair by suffix with a property further down that has the
    /// same name.
    /// </summary>
    protected SingleLineEdit oDCRODCIS1;
    protected SingleLineEdit oDCRODCIS;
    protected SingleLineEdit oDCDruh;
    protected MultiLineEdit oDCsupisne;
    protected SingleLineEdit oDCsadzba;
    protected CheckBox oDCchk_neurcito;
    protected SingleLineEdit oDCpocet_rok;
    protected SingleLineEdit oDCEVC;
    protected MultiLineEdit oDCkataster;
    protected SingleLineEdit oDCPARCCISLO;
    protected SingleLineEdit oDCEVC1;
    protected SingleLineEdit oDCVS;
    protected SingleLineEdit oDCVymera;
    protected SingleLineEdit oDCPLATNOD;
    protected SingleLineEdit oDCAKTOD;
    protected SingleLineEdit oDCPLATNDO;
    protected SingleLineEdit oDCAKTDO;
    protected SingleLineEdit oDCucel;
    protected SingleLineEdit oDCpoplatok;
    protected SingleLineEdit oDCp_dan;
    protected SingleLineEdit oDCulava_perc;
    protected SingleLineEdit oDCulava;
    protected SingleLineEdit oDCuhrp_dan;
    protected SingleLineEdit oDCnazov;
    protected SingleLineEdit oDCpopis;
    protected SingleLineEdit oDCpozn;
    protected SingleLineEdit oDCPRIEZVISKO;
    protected SingleLineEdit oDCKs;
    protected CheckBox oDCprav;
    protected SingleLineEdit oDCzvysp_dan;
    protected SingleLineEdit oDCpokuty;
    protected SingleLineEdit oDCuhrpok;
    protected SingleLineEdit oDCzvyspok;
    protected SingleLineEdit oDCspolu;
    protected FixedText oDCFixedText26;
    protected FixedText oDCSC_NAZOV1;
    protected FixedText oDCSC_RODCIS1;
    protected FixedText oDCFixedText33;
    protected GroupBox oDCGroupBox13;
    protected FixedText oDCFixedText34;
    protected FixedText oDCFixedText35;
    protected FixedText oDCFixedText36;
    protected FixedText oDCFixedText39;
    protected GroupBox oDCGroupBox16;
    protected FixedText oDCFixedText15;
    protected FixedText oDCFixedText16;
    protected GroupBox oDCGroupBox9;
    protected GroupBox oDCGroupBox6;
    protected FixedText oDCFixedText49;
    protected CheckBox oDCKorekcia;
    protected FixedText oDCFixedText50;
    protected FixedText oDCFixedText51;
    protected ComboBox oDCpov_ucel;
    protected PushButton oCCbtnExport;
    protected ComboBox oDCpredmet;
    protected SingleLineEdit oDCespolu;
    protected SingleLineEdit oDCeuhrp_dan;
    protected SingleLineEdit oDCep_dan;
    protected FixedText oDCFixedText17;
    protected FixedText oDCtxteur;
    protected FixedText oDCFixedText18;
    protected FixedText oDCFixedText42;
    protected FixedText oDCFixedText38;
    protected FixedText oDCFixedText43;
    protected FixedText oDCFixedText19;
    protected FixedText oDCFixedText44;
    protected GroupBox oDCGroupBox18;
    protected GroupBox oDCGroupBox19;
    protected FixedText oDCSC_NAZOV2;
    protected PushButton oCCbtnVytvorSplatku1;
    protected FixedText oDCFixedText40;
    protected FixedText oDCFixedText41;
    protected FixedText oDCSC_NAZOV3;
    protected PushButton oCCbtnEdit1;
    protected PushButton oCCbtnEdit;
    protected FixedText oDCSC_NAZOV4;
    /// <summary>
    /// Browser whose "server" is moved and whose caption is refreshed by the navigation methods. It
    /// is reached late-bound through IVarGet, so it must be assigned to an object exposing "server"
    /// before _Dopredu or _Späť run, or the calls fail at runtime.
    /// </summary>
    protected object oAktBrowser;
    /// <summary>
    /// Pending-change flag checked by both navigation methods; they call UpdZmluvy when it is true
    /// but do not clear it themselves.
    /// </summary>
    protected bool BolaZmena;

    /// <summary>
    /// Each property below only forwards to FIELDGET/FIELDPUT with its own ControlSymbols symbol,
    /// so there is no backing field and values stay untyped __Usual; reading and writing go through
    /// the window's field access.
    /// </summary>
    public virtual __Usual AKTDO
    {
        get { return FIELDGET(ControlSymbols.Aktdo); }
        set { FIELDPUT(ControlSymbols.Aktdo, value); }
    }

    public virtual __Usual AKTOD
    {
        get { return FIELDGET(ControlSymbols._aktod); }
        set { FIELDPUT(ControlSymbols._aktod, value); }
    }

    public virtual __Usual Druh
    {
        get { return FIELDGET(ControlSymbols.Druh); }
        set { FIELDPUT(ControlSymbols.Druh, value); }
    }

    public virtual __Usual ep_dan
    {
        get { return FIELDGET(ControlSymbols.EpDan); }
        set { FIELDPUT(ControlSymbols.EpDan, value); }
    }

    public virtual __Usual espolu
    {
        get { return FIELDGET(ControlSymbols._espolu); }
        set { FIELDPUT(ControlSymbols._espolu, value); }
    }

    public virtual __Usual euhrp_dan
    {
        get { return FIELDGET(ControlSymbols.EuhrpDan); }
        set { FIELDPUT(ControlSymbols.EuhrpDan, value); }
    }

    public virtual __Usual EVC
    {
        get { return FIELDGET(ControlSymbols.Evc); }
        set { FIELDPUT(ControlSymbols.Evc, value); }
    }

    public virtual __Usual EVC1
    {
        get { return FIELDGET(ControlSymbols.Evc1); }
        set { FIELDPUT(ControlSymbols.Evc1, value); }
    }

    public virtual __Usual chk_neurcito
    {
        get { return FIELDGET(ControlSymbols._chk_neurcito); }
        set { FIELDPUT(ControlSymbols._chk_neurcito, value); }
    }

    public virtual __Usual kataster
    {
        get { return FIELDGET(ControlSymbols._kataster); }
        set { FIELDPUT(ControlSymbols._kataster, value); }
    }

    public virtual __Usual Korekcia
    {
        get { return FIELDGET(ControlSymbols.Korekcia); }
        set { FIELDPUT(ControlSymbols.Korekcia, value); }
    }

    public virtual __Usual Ks
    {
        get { return FIELDGET(ControlSymbols.Ks); }
        set { FIELDPUT(ControlSymbols.Ks, value); }
    }

    public virtual __Usual nazov
    {
        get { return FIELDGET(ControlSymbols.Nazov); }
        set { FIELDPUT(ControlSymbols.Nazov, value); }
    }

    public virtual __Usual p_dan
    {
        get { return FIELDGET(ControlSymbols.PDan); }
        set { FIELDPUT(ControlSymbols.PDan, value); }
    }

    public virtual __Usual PARCCISLO
    {
        get { return FIELDGET(ControlSymbols._parccislo); }
        set { FIELDPUT(ControlSymbols._parccislo, value); }
    }

    public virtual __Usual PLATNDO
    {
        get { return FIELDGET(ControlSymbols._platndo); }
        set { FIELDPUT(ControlSymbols._platndo, value); }
    }

    public virtual __Usual PLATNOD
    {
        get { return FIELDGET(ControlSymbols._platnod); }
        set { FIELDPUT(ControlSymbols._platnod, value); }
    }

    public virtual __Usual pocet_rok
    {
        get { return FIELDGET(ControlSymbols._pocet_rok); }
        set { FIELDPUT(ControlSymbols._pocet_rok, value); }
    }

    public virtual __Usual pokuty
    {
        get { return FIELDGET(ControlSymbols._pokuty); }
        set { FIELDPUT(ControlSymbols._pokuty, value); }
    }

    public virtual __Usual popis
    {
        get { return FIELDGET(ControlSymbols._popis); }
        set { FIELDPUT(ControlSymbols._popis, value); }
    }

    public virtual __Usual poplatok
    {
        get { return FIELDGET(ControlSymbols._poplatok); }
        set { FIELDPUT(ControlSymbols._poplatok, value); }
    }

    public virtual __Usual pov_ucel
    {
        get { return FIELDGET(ControlSymbols._pov_ucel); }
        set { FIELDPUT(ControlSymbols._pov_ucel, value); }
    }

    public virtual __Usual pozn
    {
        get { return FIELDGET(ControlSymbols.Pozn); }
        set { FIELDPUT(ControlSymbols.Pozn, value); }
    }

    public virtual __Usual prav
    {
        get { return FIELDGET(ControlSymbols._prav); }
        set { FIELDPUT(ControlSymbols._prav, value); }
    }

    public virtual __Usual predmet
    {
        get { return FIELDGET(ControlSymbols._predmet); }
        set { FIELDPUT(ControlSymbols._predmet, value); }
    }

    public virtual __Usual PRIEZVISKO
    {
        get { return FIELDGET(ControlSymbols._priezvisko); }
        set { FIELDPUT(ControlSymbols._priezvisko, value); }
    }

    public virtual __Usual RODCIS
    {
        get { return FIELDGET(ControlSymbols._rodcis); }
        set { FIELDPUT(ControlSymbols._rodcis, value); }
    }

    public virtual __Usual RODCIS1
    {
        get { return FIELDGET(ControlSymbols._rodcis1); }
        set { FIELDPUT(ControlSymbols._rodcis1, value); }
    }

    public virtual __Usual sadzba
    {
        get { return FIELDGET(ControlSymbols.Sadzba); }
        set { FIELDPUT(ControlSymbols.Sadzba, value); }
    }

    public virtual __Usual spolu
    {
        get { return FIELDGET(ControlSymbols._spolu); }
        set { FIELDPUT(ControlSymbols._spolu, value); }
    }

    public virtual __Usual supisne
    {
        get { return FIELDGET(ControlSymbols._supisne); }
        set { FIELDPUT(ControlSymbols._supisne, value); }
    }

    public virtual __Usual ucel
    {
        get { return FIELDGET(ControlSymbols._ucel); }
        set { FIELDPUT(ControlSymbols._ucel, value); }
    }

    public virtual __Usual uhrp_dan
    {
        get { return FIELDGET(ControlSymbols.UhrpDan); }
        set { FIELDPUT(ControlSymbols.UhrpDan, value); }
    }

    public virtual __Usual uhrpok
    {
        get { return FIELDGET(ControlSymbols.Uhrpok); }
        set { FIELDPUT(ControlSymbols.Uhrpok, value); }
    }

    public virtual __Usual ulava
    {
        get { return FIELDGET(ControlSymbols._ulava); }
        set { FIELDPUT(ControlSymbols._ulava, value); }
    }

    public virtual __Usual ulava_perc
    {
        get { return FIELDGET(ControlSymbols._ulava_perc); }
        set { FIELDPUT(ControlSymbols._ulava_perc, value); }
    }

    public virtual __Usual VS
    {
        get { return FIELDGET(ControlSymbols.Vs); }
        set { FIELDPUT(ControlSymbols.Vs, value); }
    }

    public virtual __Usual Vymera
    {
        get { return FIELDGET(ControlSymbols._vymera); }
        set { FIELDPUT(ControlSymbols._vymera, value); }
    }

    public virtual __Usual zvysp_dan
    {
        get { return FIELDGET(ControlSymbols.ZvyspDan); }
        set { FIELDPUT(ControlSymbols.ZvyspDan, value); }
    }

    public virtual __Usual zvyspok
    {
        get { return FIELDGET(ControlSymbols.Zvyspok); }
        set { FIELDPUT(ControlSymbols.Zvyspok, value); }
    }

    /// <summary>
    /// Moves one record forward, saving first when BolaZmena is set, then refills the form and
    /// refreshes the browser caption.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Dopredu(params __Usual[] args)
    {
        // Stops when RECNO equals RECCOUNT, for example record 5 of 5, so no info text is shown,
        // no save happens and the pointer is not moved past the last record.
        if (__Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO"),
                                    RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECCOUNT")))
        {
            return __Usual._NIL;
        }

        // The progress window shows a forward marker for the duration of the save and the skip,
        // and is hidden once the skip is done.
        RT.__InternalSend(Global.Functions.oHodinyOkno, "Info", "     >>", " ");

        // UpdZmluvy runs before the skip, while the server is still on the record being left;
        // moving it after the skip would make it act on the next record.
        if (BolaZmena)
        {
            UpdZmluvy();
            // Menu item 14181 is disabled only on the path where a save was made.
            RT.__InternalSend(this.Menu, "DisableItem", 14181);
        }

        // A skip with no argument advances the late-bound server by one record.
        RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip");
        RT.__InternalSend(Global.Functions.oHodinyOkno, "hide");

        // NaplnZmluvy follows the skip so it sees the new position; StavRiadok gets oAktBrowser,
        // so the browser's caption is updated, not this window's.
        NaplnZmluvy();
        StavRiadok(new __Usual(oAktBrowser));

        return __Usual._NIL;
    }

    /// <summary>
    /// Moves one record back, following the same save, skip, refill and caption order as _Dopredu.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Späť(params __Usual[] args)
    {
        // Returns early only when the server holds exactly one record. The current position is not
        // compared with the first record, so on record 1 of several the save, skip(-1) and refresh
        // still run.
        if (__Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECCOUNT"), 1))
        {
            return __Usual._NIL;
        }

        RT.__InternalSend(Global.Functions.oHodinyOkno, "Info", "     <<", " ");

        if (BolaZmena)
        {
            UpdZmluvy();
            // Disables menu item 14182, a different item from the one the forward move disables.
            RT.__InternalSend(this.Menu, "DisableItem", 14182);
        }

        // skip with -1 moves the server pointer back one record.
        RT.__InternalSend(RT.IVarGet(oAktBrowser, "server"), "skip", -1);
        RT.__InternalSend(Global.Functions.oHodinyOkno, "hide");

        NaplnZmluvy();
        StavRiadok(new __Usual(oAktBrowser));

        return __Usual._NIL;
    }

    /// <summary>
    /// Rebuilds a caption as "[name]  Veta:recno/reccount", optionally followed by filter and index
    /// text. It works on the window or browser passed in, or on this window when nothing is passed.
    /// </summary>
    [ClipperCallingConvention(new string[] { "ppointer" })]
    public virtual __Usual StavRiadok(params __Usual[] args)
    {
        // The argument is optional; a missing or NIL argument makes the method work on this window
        // itself.
        __Usual pointer = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        __Usual oBrow = pointer;
        if (pointer == __Usual._NIL)
        {
            oBrow = this;
        }

        // At returns the 1-based position of the first bracket, or 0 when the bracket is absent.
        __Usual start = Core.At("[", (string)RT.IVarGet(__Usual.ToObject(oBrow), "Caption"));
        __Usual end = Core.At("]", (string)RT.IVarGet(__Usual.ToObject(oBrow), "Caption"));

        // When either bracket is missing, a warning names the bad caption and the caption is left
        // unchanged.
        if (start == 0 || end == 0)
        {
            RT.__InternalSend(Global.Functions.oShellOkno, "WarningMessage", "StavRiadok",
                RT.IVarGet(__Usual.ToObject(oBrow), "Caption") + (__Usual)"-caption nemá tvar [...]");
            return __Usual._NIL;
        }

        // Keeps the brackets and drops everything around them. For "ABC[Zmluvy]  Veta:3/10", start
        // is 4 and end is 11, so the length is 8 and the result is "[Zmluvy]". This also lets
        // repeated calls replace the old position text instead of piling it up.
        __Usual caption = RT.SubStr(RT.IVarGet(__Usual.ToObject(oBrow), "Caption"), start, end - start + 1);

        // Both branches append the same text, differing only in the case of the ivar name. RecNo
        // is formatted with Str at width 6 and then trimmed, so record 3 gives "  Veta:3".
        if (__Usual.__InexactEquals(oBrow, __Usual._NIL))
        {
            caption = caption + (__Usual)("  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oBrow), "Server")), "RecNo"), 6)));
        }
        else
        {
            caption = caption + (__Usual)("  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oBrow), "server")), "RecNo"), 6)));
        }
        // With RecCount 10 the caption becomes "[Zmluvy]  Veta:3/10".
        caption = caption + (__Usual)"/";
        caption = caption + (__Usual)Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oBrow), "server")), "RecCount"), 6));

        // The global filter text is added only when it is non-empty, and the global order name
        // likewise below, so an unfiltered, unordered view shows position alone.
        if (RT.Len((__Usual)Global.Functions.UnicavoFilter) != 0)
        {
            caption = caption + (__Usual)(" Filter:" + Global.Functions.UnicavoFilter);
        }
        if (RT.Len((__Usual)Global.Functions.SQL_BYORDER) != 0)
        {
            caption = caption + (__Usual)(" Index:" + Global.Functions.SQL_BYORDER);
        }

        // Writes the result back through the late-bound Caption ivar of the same object the text
        // was read from.
        RT.IVarPut(__Usual.ToObject(oBrow), "Caption", caption);

        return __Usual._NIL;
    }

    /// <summary>
    /// Opens a CiselnikPnl owned by this window, captioned with the global G_KSYMBOL prefix
    /// followed by "[Zmluvy - číselník ]". The panel is stored in the global oMainWindow, replacing
    /// any earlier reference, and then shown.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEdit(params __Usual[] args)
    {
        Global.Functions.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, Global.Functions.G_KSYMBOL + "[Zmluvy - číselník ]");
        RT.__InternalSend(Global.Functions.oMainWindow, "show", 3);

        return __Usual._NIL;
    }

    /// <summary>
    /// Opens a panel chosen by the first element of G_FORMAT_BEZ_ROK. For example, "ZMLUVYPOZ"
    /// gives the panel captioned "POZ[Pozemky]", and only three format values are recognised.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEdit1(params __Usual[] args)
    {
        if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBYT"))
        {
            Global.Functions.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "BYT[Byty]");
        }
        else if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYPOZ"))
        {
            Global.Functions.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "POZ[Pozemky]");
        }
        else if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYHNUT"))
        {
            Global.Functions.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "HNUT[Hnut.majetok]");
        }
        else
        {
            // For any other format a message is shown built from G_FORMAT[0], a different array
            // from the one tested above. No panel is created on this path, so oMainWindow keeps
            // its earlier value.
            UtilityFunctions.Functions.OZT((__Usual)"ZmluvyBP Formát:" + Global.Functions.G_FORMAT[0], "neexistujúci formát");
        }

        // Show is sent on every path, including the unrecognised-format one, where it goes to
        // whatever oMainWindow already holds.
        RT.__InternalSend(Global.Functions.oMainWindow, "show", 3);

        return __Usual._NIL;
    }
}
