/*
 * Handles actions of the W_Verej data window. It passes a trimmed identifier to the shell window,
 * unlocks the form's edit and check-box controls, shows a help panel, and writes a ciskon value
 * back to the database row behind the window. Every action goes through the shared
 * Global.Functions.oShellOkno with late-bound sends, so each named message must exist on that
 * object at run time. NaplnCiskon also depends on the table name in Global.Functions.G_FORMAT[0]
 * and on the window's Server exposing a tmst field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using System.ComponentModel;
using XSharp;
#pragma warning disable 1591

public partial class W_Verej : VO.DataWindow
{
    /// <summary>
    /// Trims the current text of oDCid_upvs at both ends and sends it to the shell window's
    /// InfoPrilohyInit. The cast to string means CurrentText must hold a string. Always returns
    /// NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZobrazPrilohy(params __Usual[] s)
    {
        XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "InfoPrilohyInit", XSharp.Core.Functions.AllTrim((string)oDCid_upvs.CurrentText));
        return __Usual._NIL;
    }

    /// <summary>
    /// Reads the event's Control ivar only when an event was passed, then forwards the same event
    /// to the base DataWindow.ButtonClick. Always returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ButtonClick(params __Usual[] s)
    {
        // Under the Clipper calling convention a call with no arguments gives a null or empty
        // array, so oControlEvent falls back to NIL instead of indexing past the end.
        __Usual oControlEvent = (s == null || s.Length < 1) ? __Usual._NIL : s[0];
        VO.Control oControl = (VO.Control)__Usual.ToObject(!oControlEvent.IsNil ? XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlEvent), "Control") : default(__Usual));
        base.ButtonClick(oControlEvent);
        return __Usual._NIL;
    }

    /// <summary>
    /// Switches the form into edit mode. Edit fields get ReadOnly set to false, while check boxes
    /// and oDCpopis get Enable() instead. It covers thirteen period blocks, one unsuffixed and one
    /// for each suffix 1 to 12. Each block has a date-from field, a date-to field, an amount field
    /// and eight day check boxes. The method never restores read-only state itself and always
    /// returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableVerej(params __Usual[] s)
    {
        oDCrodcis_dodv.ReadOnly = false;
        oDCrodcis1.ReadOnly = false;
        oDCciskon.ReadOnly = false;
        oDCR_Z.ReadOnly = false;
        oDCDAT_ROZ.ReadOnly = false;
        oDCziadost.ReadOnly = false;
        oDCsplatnost.ReadOnly = false;
        oDCVYUZITIE.ReadOnly = false;
        oDCUmiestnenie.ReadOnly = false;
        oDCspz.ReadOnly = false;
        // TaxByDaysCheckBox is enabled with Enable() like the other check boxes, not through
        // ReadOnly.
        TaxByDaysCheckBox.Enable();
        oDCdatohlasod.ReadOnly = false;
        oDCdatohlasdo.ReadOnly = false;
        oDCpovolvymera.ReadOnly = false;
        oDCDATUMOD.ReadOnly = false;
        oDCDATUMDO.ReadOnly = false;
        oDCVYMERA.ReadOnly = false;
        oDCchkPondelok.Enable();
        oDCchkUtorok.Enable();
        oDCchkStreda.Enable();
        oDCchkStvrtok.Enable();
        oDCchkPiatok.Enable();
        oDCchkSobota.Enable();
        oDCchkNedela.Enable();
        oDCchkPracDni.Enable();
        oDCDATUMOD1.ReadOnly = false;
        oDCDATUMDO1.ReadOnly = false;
        oDCVYMERA1.ReadOnly = false;
        oDCchkPondelok1.Enable();
        oDCchkUtorok1.Enable();
        oDCchkStreda1.Enable();
        oDCchkStvrtok1.Enable();
        oDCchkPiatok1.Enable();
        oDCchkSobota1.Enable();
        oDCchkNedela1.Enable();
        oDCchkPracDni1.Enable();
        oDCDATUMOD2.ReadOnly = false;
        oDCDATUMDO2.ReadOnly = false;
        oDCVYMERA2.ReadOnly = false;
        oDCchkPondelok2.Enable();
        oDCchkUtorok2.Enable();
        oDCchkStreda2.Enable();
        oDCchkStvrtok2.Enable();
        oDCchkPiatok2.Enable();
        oDCchkSobota2.Enable();
        oDCchkNedela2.Enable();
        oDCchkPracDni2.Enable();
        oDCDATUMOD3.ReadOnly = false;
        oDCDATUMDO3.ReadOnly = false;
        oDCVYMERA3.ReadOnly = false;
        oDCchkPondelok3.Enable();
        oDCchkUtorok3.Enable();
        oDCchkStreda3.Enable();
        oDCchkStvrtok3.Enable();
        oDCchkPiatok3.Enable();
        oDCchkSobota3.Enable();
        oDCchkNedela3.Enable();
        oDCchkPracDni3.Enable();
        oDCDATUMOD4.ReadOnly = false;
        oDCDATUMDO4.ReadOnly = false;
        oDCVYMERA4.ReadOnly = false;
        oDCchkPondelok4.Enable();
        oDCchkUtorok4.Enable();
        oDCchkStreda4.Enable();
        oDCchkStvrtok4.Enable();
        oDCchkPiatok4.Enable();
        oDCchkSobota4.Enable();
        oDCchkNedela4.Enable();
        oDCchkPracDni4.Enable();
        oDCDATUMOD5.ReadOnly = false;
        oDCDATUMDO5.ReadOnly = false;
        oDCVYMERA5.ReadOnly = false;
        oDCchkPondelok5.Enable();
        oDCchkUtorok5.Enable();
        oDCchkStreda5.Enable();
        oDCchkStvrtok5.Enable();
        oDCchkPiatok5.Enable();
        oDCchkSobota5.Enable();
        oDCchkNedela5.Enable();
        oDCchkPracDni5.Enable();
        oDCDATUMOD6.ReadOnly = false;
        oDCDATUMDO6.ReadOnly = false;
        oDCVYMERA6.ReadOnly = false;
        oDCchkPondelok6.Enable();
        oDCchkUtorok6.Enable();
        oDCchkStreda6.Enable();
        oDCchkStvrtok6.Enable();
        oDCchkPiatok6.Enable();
        oDCchkSobota6.Enable();
        oDCchkNedela6.Enable();
        oDCchkPracDni6.Enable();
        oDCDATUMOD7.ReadOnly = false;
        oDCDATUMDO7.ReadOnly = false;
        // In block 7 the amount field is AreaEdit7, not an oDCVYMERA7 control, so code that loops
        // over or renames these blocks must treat this one separately.
        AreaEdit7.ReadOnly = false;
        oDCchkPondelok7.Enable();
        oDCchkUtorok7.Enable();
        oDCchkStreda7.Enable();
        oDCchkStvrtok7.Enable();
        oDCchkPiatok7.Enable();
        oDCchkSobota7.Enable();
        oDCchkNedela7.Enable();
        oDCchkPracDni7.Enable();
        oDCDATUMOD8.ReadOnly = false;
        oDCDATUMDO8.ReadOnly = false;
        oDCVYMERA8.ReadOnly = false;
        oDCchkPondelok8.Enable();
        oDCchkUtorok8.Enable();
        oDCchkStreda8.Enable();
        oDCchkStvrtok8.Enable();
        oDCchkPiatok8.Enable();
        oDCchkSobota8.Enable();
        oDCchkNedela8.Enable();
        oDCchkPracDni8.Enable();
        oDCDATUMOD9.ReadOnly = false;
        oDCDATUMDO9.ReadOnly = false;
        oDCVYMERA9.ReadOnly = false;
        oDCchkPondelok9.Enable();
        oDCchkUtorok9.Enable();
        oDCchkStreda9.Enable();
        oDCchkStvrtok9.Enable();
        oDCchkPiatok9.Enable();
        oDCchkSobota9.Enable();
        oDCchkNedela9.Enable();
        oDCchkPracDni9.Enable();
        oDCDATUMOD10.ReadOnly = false;
        oDCDATUMDO10.ReadOnly = false;
        oDCVYMERA10.ReadOnly = false;
        oDCchkPondelok10.Enable();
        oDCchkUtorok10.Enable();
        oDCchkStreda10.Enable();
        oDCchkStvrtok10.Enable();
        oDCchkPiatok10.Enable();
        oDCchkSobota10.Enable();
        oDCchkNedela10.Enable();
        oDCchkPracDni10.Enable();
        oDCDATUMOD11.ReadOnly = false;
        oDCDATUMDO11.ReadOnly = false;
        oDCVYMERA11.ReadOnly = false;
        oDCchkPondelok11.Enable();
        oDCchkUtorok11.Enable();
        oDCchkStreda11.Enable();
        oDCchkStvrtok11.Enable();
        oDCchkPiatok11.Enable();
        oDCchkSobota11.Enable();
        oDCchkNedela11.Enable();
        oDCchkPracDni11.Enable();
        oDCDATUMOD12.ReadOnly = false;
        oDCDATUMDO12.ReadOnly = false;
        oDCVYMERA12.ReadOnly = false;
        oDCchkPondelok12.Enable();
        oDCchkUtorok12.Enable();
        oDCchkStreda12.Enable();
        oDCchkStvrtok12.Enable();
        oDCchkPiatok12.Enable();
        oDCchkSobota12.Enable();
        oDCchkNedela12.Enable();
        oDCchkPracDni12.Enable();
        // The percentage-style fields are oDCperc plus eleven numbered fields, oDCperc0 to
        // oDCperc10. Their suffixes run from 0, unlike the period blocks, which start at 1.
        oDCperc.ReadOnly = false;
        oDCulava.ReadOnly = false;
        NoteEdit.ReadOnly = false;
        oDCperc0.ReadOnly = false;
        oDCperc1.ReadOnly = false;
        oDCperc2.ReadOnly = false;
        oDCperc3.ReadOnly = false;
        oDCperc4.ReadOnly = false;
        oDCperc5.ReadOnly = false;
        oDCperc6.ReadOnly = false;
        oDCperc7.ReadOnly = false;
        oDCperc8.ReadOnly = false;
        oDCperc9.ReadOnly = false;
        oDCperc10.ReadOnly = false;
        oDCpopis.Enable();
        return __Usual._NIL;
    }

    /// <summary>
    /// Builds a fixed help text line by line, with CRLF between lines and tabs for indentation. It
    /// then appends the text from UTILDZN.Functions.HelpPreZapisDoPosty() and shows the result in
    /// an InfoPanel owned by the shell window. Always returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual HelpPreOkno(params __Usual[] s)
    {
        string cText = "";

        cText = "Verejné" + "\r\n" + "\r\n";
        cText = cText + "Nový platobný výmeru VEREJ" + "\r\n";
        cText = cText + "\t" + "1. vytvorenie predpisu" + "\r\n";
        cText = cText + "\t" + "2. tlač dokladu Platobný výmer VEREJ - automatické vytvorenie dokladu so sumou predpisu" + "\r\n";

        cText = cText + " Zrušenie platobného výmeru VEREJ" + "\r\n";
        cText = cText + "\t" + "1. vynulovanie predpisu cez 100% storno" + "\r\n";
        cText = cText + "\t" + "2. tlač dokladu Zruš platobný výmer VEREJ - automatické vytvorenie dokladu so zápornou sumou  pôv. výmeru" + "\r\n";

        cText = cText + " Dodatočný výmer VEREJ" + "\r\n";
        cText = cText + "\t" + "1. vytvorenie doplňujúceho predpisu - do položky Dod. výmer k predpisu č. je nutné uviesť číslo pôv.predpisu" + "\r\n";
        cText = cText + "\t" + "2. tlač dokladu Dodatočný platobný výmer VEREJ - automatické vytvorenie dokladu so sumou dodatočného predpisu" + "\r\n";

        cText = cText + " Oprava platobného výmeru VEREJ" + "\r\n";
        cText = cText + "\t" + "1. Zmena opravovaného predpisu na nedaňový subjekt - automatické vytvorenie dokladu so zápornou sumou predpisu" + "\r\n";
        cText = cText + "\t" + "2. Pomocou Rôzne - Kópia záznamu (CTRL/C) vytvorenie kópie záznamu" + "\r\n";
        cText = cText + "\t" + "3. tlač dokladu Oprava platobného výmeru VEREJ - automatické vytvorenie dokladu so sumou nového predpisu" + "\r\n";

        cText = cText + "POZNÁMKA: " + "\r\n";
        cText = cText + "\t" + "Z dôvodu značnej rôznorodosti v prípade dodatočného výmeru a opravy výmeru je obvykle nutné odôvodnenie" + "\r\n";
        cText = cText + "\t" + "zapísať alebo upraviť manuálne. Odporúčaný postup je nasl." + "\r\n";
        cText = cText + "\t" + "1.Namiesto tlače dokladu použiť na prípravu dokladu POHĽAD so zápisom do dokladov " + "\r\n";
        cText = cText + "  " + "\t" + "2.Zápis alebo úprava textu odôvodnenia  " + "\r\n";
        cText = cText + "\t" + "3.Tlač výmeru" + "\r\n";

        // The helper's result is a usual, so the text is promoted to __Usual for the
        // concatenation. The sum is cast back to string, which needs the helper to return a
        // string.
        cText = (string)((__Usual)cText + UTILDZN.Functions.HelpPreZapisDoPosty());

        // Each call creates a new panel and replaces the global oInfoPanel reference. The panel is
        // filled through napln, with "VEREJ" as its first argument, before show is sent, so it
        // appears with its content already in place.
        Global.Functions.oInfoPanel = new InfoPanel(Global.Functions.oShellOkno);
        XSharp.RT.Functions.__InternalSend(Global.Functions.oInfoPanel, "napln", "VEREJ", cText);
        XSharp.RT.Functions.__InternalSend(Global.Functions.oInfoPanel, "show");

        return __Usual._NIL;
    }

    /// <summary>
    /// Puts pCiskon into the oDCciskon control and then saves it in one UPDATE statement on the row
    /// whose tmst matches the current Server record. It returns true after a commit, or false after
    /// a rollback when StmtExec reports failure. The control keeps the new value even when the
    /// update fails.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pCiskon" })]
    public virtual __Usual NaplnCiskon(params __Usual[] s)
    {
        __Usual pCiskon = (s == null || s.Length < 1) ? __Usual._NIL : s[0];
        string cUpdt = "";

        oDCciskon.Value = pCiskon;

        // Single quotes are doubled so each value stays inside its SQL string literal. For
        // example, ab'c becomes ab''c and is written as 'ab''c'.
        string cCiskon = XSharp.RT.Functions.AsString(pCiskon).Replace("'", "''");
        string cTmst = XSharp.RT.Functions.AsString(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "tmst")).Replace("'", "''");
        // G_FORMAT[0] comes right after "update", so it gives the table name. With table T, ciskon
        // 12 and tmst X, the statement reads: update T set ciskon='12' where tmst='X'.
        cUpdt = (string)("update " + Global.Functions.G_FORMAT[0] + (__Usual)" set ciskon='" + cCiskon + "' where tmst='" + cTmst + "'");

        // StmtExec's result is cast to bool, so the shell window must return a logical value.
        // Anything other than true takes the rollback branch.
        if (!(bool)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", cUpdt))
        {
            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback");
            return false;
        }
        else
        {
            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "commit");
            return true;
        }
    }
}
