/*
 * Edit form for one record, shown in form view over a browser's current row. PostInit stores the
 * browser passed as uExtra, fills the controls from its server with NaplnKP4528, and sets an
 * "-oprava" caption that PreValidate later checks to recognise edit mode. Edits trigger
 * PrepocetDane, which derives the tax fields and sets BolaZmena. OK saves through UpdKP4528, while
 * Opustiť asks before discarding changes and rolls back. Both then reopen the list at the
 * remembered record number. Rôzne_Nová_veta inserts a new row numbered from the current maximum
 * rodcis1.
 */
using System;
using XSharp;
using VO;

using N_Class = Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
#pragma warning disable 1591

public partial class CreateInstallmentWindow : DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableKP4528(params __Usual[] args)
    {
        oDCRODCIS1.ReadOnly        = false;
        oDCEVC.ReadOnly            = false;
        oDCEVC1.ReadOnly           = false;
        oDCpov_ucel.Enable();
        oDCpredmet.Enable();
        oDCPARCCISLO.ReadOnly      = false;
        oDCsupisne.ReadOnly        = false;
        oDCPLATNOD.ReadOnly        = false;
        oDCPLATNDO.ReadOnly        = false;
        oDCAKTOD.ReadOnly          = false;
        oDCAKTDO.ReadOnly          = false;
        oDCpozn.ReadOnly           = false;
        oDCpopis.ReadOnly          = false;
        oDCnazov.ReadOnly          = false;
        oDCkataster.ReadOnly       = false;
        oDCKorekcia.Enable();
        oDCpoplatok.ReadOnly       = false;
        oDCulava.ReadOnly          = false;
        oDCulava_perc.ReadOnly     = false;
        oDCsadzba.ReadOnly         = false;
        oDCVS.ReadOnly             = false;
        oDCucel.ReadOnly           = false;

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ListBoxSelect(params __Usual[] args)
    {
        // Clipper calling convention: a missing argument becomes NIL, so the Control lookup below
        // runs only for a real event.
        __Usual oControlEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        Control oControl;
        oControl = (Control)__Usual.ToObject(oControlEvent == __Usual._NIL ? __Usual._NIL : RT.IVarGet(__Usual.ToObject(oControlEvent), "Control"));
        // The base handler runs first, so the selection is already applied when its value is
        // copied below.
        base.ListBoxSelect(oControlEvent);

        // Upper makes the name test case-insensitive; choosing a pov_ucel entry copies its value
        // into poplatok and recalculates the tax immediately.
        if (Core.Upper((string)oControl.Name) == "POV_UCEL")
        {
            oDCpoplatok.Value = oControl.Value;
            PrepocetDane();
        }

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pserver" })]
    public virtual __Usual NaplnKP4528(params __Usual[] args)
    {
        __Usual pserver = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        // With no server argument, the server of the browser stored in PostInit is used, so
        // PostInit must set oAktBrowser before this runs.
        if (__Usual.__InexactEquals(pserver, __Usual._NIL))
            pserver = RT.IVarGet(oAktBrowser, "server");
        object server = __Usual.ToObject(pserver);

        oDCRODCIS.Value            = RT.IVarGet(server, "rodcis");
        oDCRODCIS1.Value           = RT.IVarGet(server, "rodcis1");
        oDCPRIEZVISKO.Value        = RT.IVarGet(server, "priezvisko");
        // Text columns are AllTrim'med to drop padding; numeric and date columns are assigned as
        // returned.
        oDCDruh.Value              = Core.AllTrim((string)RT.IVarGet(server, "druh"));
        oDCKs.Value                = RT.IVarGet(server, "KS");
        oDCprav.Value              = RT.IVarGet(server, "prav");
        oDCEVC.Value               = Core.AllTrim((string)RT.IVarGet(server, "evc"));
        oDCEVC1.Value              = Core.AllTrim((string)RT.IVarGet(server, "evc1"));
        oDCpov_ucel.Value          = Core.AllTrim((string)RT.IVarGet(server, "pov_ucel"));
        oDCpredmet.Value           = Core.AllTrim((string)RT.IVarGet(server, "predmet"));
        oDCPARCCISLO.Value         = Core.AllTrim((string)RT.IVarGet(server, "parccislo"));
        oDCsupisne.Value           = RT.IVarGet(server, "supisne");
        oDCPLATNOD.Value           = RT.IVarGet(server, "platnod");
        oDCPLATNDO.Value           = RT.IVarGet(server, "platndo");
        oDCAKTOD.Value             = RT.IVarGet(server, "aktod");
        oDCAKTDO.Value             = RT.IVarGet(server, "aktdo");
        oDCVymera.Value            = RT.IVarGet(server, "vymera");
        oDCsadzba.Value            = RT.IVarGet(server, "sadzba");
        oDCp_dan.Value             = RT.IVarGet(server, "p_dan");
        oDCpoplatok.Value          = RT.IVarGet(server, "poplatok");
        oDCuhrp_dan.Value          = RT.IVarGet(server, "uhrp_dan");
        oDCzvysp_dan.Value         = RT.IVarGet(server, "zvysp_dan");
        oDCpokuty.Value            = RT.IVarGet(server, "pokuty");
        oDCuhrpok.Value            = RT.IVarGet(server, "uhrpok");
        oDCzvyspok.Value           = RT.IVarGet(server, "zvyspok");
        oDCspolu.Value             = RT.IVarGet(server, "spolu");
        oDCpozn.Value              = Core.AllTrim((string)RT.IVarGet(server, "pozn"));
        oDCpopis.Value             = Core.AllTrim((string)RT.IVarGet(server, "popis"));
        oDCnazov.Value             = Core.AllTrim((string)RT.IVarGet(server, "nazov"));
        oDCkataster.Value          = Core.AllTrim((string)RT.IVarGet(server, "kataster"));
        oDCpocet_rok.Value         = RT.IVarGet(server, "pocet_rok");
        oDCulava.Value             = RT.IVarGet(server, "ulava");
        oDCulava_perc.Value        = RT.IVarGet(server, "ulava_perc");
        // The stored flag counts as true only when it inexactly equals the string ".T.", so any
        // other content leaves the checkbox unchecked.
        oDCKorekcia.Value          = __Usual.__InexactEquals(RT.IVarGet(server, "Korekcia"), ".T.");
        oDCchk_neurcito.Value      = __Usual.__InexactEquals(RT.IVarGet(server, "chk_neurcito"), ".T.");
        oDCVS.Value                = Core.AllTrim((string)RT.IVarGet(server, "VS"));
        oDCucel.Value              = Core.AllTrim((string)RT.IVarGet(server, "ucel"));

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual OK(params __Usual[] args)
    {
        // The record number is read before saving and closing, so the reopened list can return to
        // this same row.
        __Usual nrec = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");

        RT.Send(Global.Functions.oHodinyOkno, "Info", "OK", RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "Name"));
        UpdKP4528();
        RT.Send(Global.Functions.oHodinyOkno, "hide");
        // Cleared before EndWindow so no unsaved-change state remains for this window.
        BolaZmena = false;
        this.EndWindow();
        N_Class.SP4_ReOpenPoplatokOkno(nrec, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Opustiť(params __Usual[] args)
    {
        // Standard Windows message-box values: Type becomes 4 + 32 = 36, a Yes/No box with a
        // question icon, and Show() returns 6 when Yes is chosen.
        const int MB_YESNO = 4;
        const int MB_ICONQUESTION = 32;
        const int IDYES = 6;
        __Usual nrec = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
        TextBox box;

        if (BolaZmena)
        {
            box = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
            box.Type = MB_YESNO + MB_ICONQUESTION;
            if (box.Show() == IDYES)
            {
                // Yes discards the pending changes through the owner's Rollback; No returns early
                // and leaves the window open.
                RT.Send(this.Owner, "Rollback");
            }
            else
            {
                return __Usual._NIL;
            }
        }
        this.EndWindow(true);
        N_Class.SP4_ReOpenPoplatokOkno(nrec, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] args)
    {
        __Usual uExtra = (args != null && args.Length >= 4) ? args[3] : __Usual._NIL;

        // Without uExtra the window is a plain browse with the standard style; with it, uExtra is
        // the browser whose current row is edited.
        if (__Usual.__InexactEquals(uExtra, __Usual._NIL))
        {
            RT.Send(Browser, "SetStandardStyle", 0);
            this.Menu = new Z_UPDATEMENU();
        }
        else
        {
            this.Background = new Brush(new Color(190, 190, 190));
            oAktBrowser = __Usual.ToObject(uExtra);
            this.ViewAs(ControlSymbols._formview);
            this.Menu = new UHRMENU();
            // This exact caption is compared in PreValidate to detect edit mode, so changing the
            // text here requires changing it there too.
            this.Caption = "[" + Global.Functions.G_FORMAT_BEZ_ROK[0] + "-oprava]";
            NaplnKP4528();
        }

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual PrepocetDane(params __Usual[] args)
    {
        // Activity dates are filled only when both validity dates are set and both activity dates
        // are still empty, so a value entered by hand is never overwritten.
        if (__Usual.__InexactNotEquals(oDCPLATNOD.Value, RT.CToD("")) &&
            __Usual.__InexactNotEquals(oDCPLATNDO.Value, RT.CToD("")) &&
            __Usual.__InexactEquals(oDCAKTOD.Value, RT.CToD("")) &&
            __Usual.__InexactEquals(oDCAKTDO.Value, RT.CToD("")))
        {
            // Clamps the activity period to the year G_ROK; for example, valid from 15.03 of that
            // year to some date in the next year gives activity 15.03 to 31.12.
            if ((__Date)oDCPLATNOD.Value <= RT.CToD("01.01." + Global.Functions.G_ROK))
            {
                oDCAKTOD.Value = "01.01." + Global.Functions.G_ROK;
            }
            else
            {
                oDCAKTOD.Value = oDCPLATNOD.Value;
            }

            if ((__Date)oDCPLATNDO.Value >= RT.CToD("31.12." + Global.Functions.G_ROK))
            {
                oDCAKTDO.Value = "31.12." + Global.Functions.G_ROK;
            }
            else
            {
                oDCAKTDO.Value = oDCPLATNDO.Value;
            }
        }

        // A positive percentage overrides the discount amount: poplatok 40 and ulava_perc 25 give
        // ulava 40 * 25 / 100 = 10. With zero, a manually entered ulava is kept.
        if (oDCulava_perc.Value > 0)
        {
            oDCulava.Value = oDCpoplatok.Value * oDCulava_perc.Value / 100;
        }

        // The fee minus the discount, passed through EuroOdsekni. With the figures above, p_dan =
        // EuroOdsekni(30).
        oDCp_dan.Value = N_Class.EuroOdsekni(oDCpoplatok.Value - oDCulava.Value);

        // Each pair is the assessed amount minus the paid amount. spolu combines both differences
        // and is passed through EuroOdsekni again.
        oDCzvysp_dan.Value = oDCp_dan.Value - oDCuhrp_dan.Value;
        oDCzvyspok.Value = oDCpokuty.Value - oDCuhrpok.Value;
        oDCspolu.Value = N_Class.EuroOdsekni(oDCzvysp_dan.Value + oDCzvyspok.Value);

        // Returns the recomputed tax, so callers can use the value as well as the updated
        // controls.
        return oDCp_dan.Value;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] args)
    {
        base.PreValidate();
        // No recalculation while rodcis is 0 or NIL, which covers an empty form.
        if (__Usual.__InexactEquals(oDCRODCIS.Value, 0) || __Usual.__InexactEquals(oDCRODCIS.Value, __Usual._NIL))
        {
            return __Usual._NIL;
        }
        if (__Usual.__InexactEquals(this.Caption, "[" + Global.Functions.G_FORMAT_BEZ_ROK[0] + "-oprava]"))
        {
            // In edit mode every pre-validation recalculates and marks the form changed, so
            // Opustiť asks before leaving even if the values end up the same.
            PrepocetDane();
            BolaZmena = true;
            // p_dan can be typed directly only while Korekcia is checked; otherwise it stays
            // read-only and comes from PrepocetDane.
            if ((bool)oDCKorekcia.Value)
            {
                oDCp_dan.ReadOnly = false;
            }
            else
            {
                oDCp_dan.ReadOnly = true;
            }
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] args)
    {
        string cError = "";
        __Usual cWhere;
        SQLSelect _Select;
        int POcetViet;

        // The owner builds the WHERE clause from the server's current SQL, so the maximum is taken
        // only within the same selection.
        cWhere = RT.Send(this.Owner, "ZistiWhere", RT.IVarGet(__Usual.ToObject(Server), "SQLString"));
        _Select = new SQLSelect("select POcetViet=Max(rodcis1) from " +
            Global.Functions.G_FORMAT[0] + " where " +
            cWhere, Global.Functions.oSpojenie1);
        _Select.Execute();

        // On a failed query the error is reported and nothing is inserted.
        if (!(bool)N_Class.ShowSelError_xide(false, false, _Select))
        {
            N_Class.OZT("Chyba pri hľadaní max.rodcis1", cWhere);
            return __Usual._NIL;
        }
        // A NULL maximum (no matching rows) gives 0; otherwise the next number is maximum + 1, so
        // a maximum of 7 gives 8.
        if (__Usual.__InexactEquals(_Select.FIELDGET(ControlSymbols._pocetviet), __Usual._NIL))
            POcetViet = 0;
        else
            POcetViet = (int)(_Select.FIELDGET(ControlSymbols._pocetviet) + 1);

        _Select.Close();

        RT.Send(Global.Functions.oHodinyOkno, "Info", Global.Functions.G_FORMAT[0], "Nová veta");

        // Passes the server's ks to the owner before inserting; InsKP4528 receives only the new
        // number.
        RT.Send(this.Owner, "ZistiIdentUdaje", RT.IVarGet(__Usual.ToObject(Server), "ks"));

        cError = (string)Z09_TaldaNor.Functions.InsKP4528(POcetViet);

        // An empty result from InsKP4528 rolls the transaction back; any non-empty result is
        // committed and passed to the reopened list as its second argument.
        if (RT.Len(cError) == 0)
        {
            RT.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        else
        {
            RT.Send(this.Owner, "Commit");

            N_Class.SP4_ReOpenPoplatokOkno(__Usual._NIL, cError, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
            // After reopening, Rôzne_Oprava is called so the new row can be edited straight away.
            Rôzne_Oprava();
            RT.Send(Global.Functions.oHodinyOkno, "hide");
            return __Usual._NIL;
        }
    }
}
