/*
 * Edits one record in a data window opened from a browser. PostInit switches to form-view edit
 * mode when a fourth argument carries the browser; it fills the combobox, loads the fields through
 * NaplnTerasy and keeps the loaded key values. In edit mode, PreValidate recalculates derived
 * fields through PrepocetDane and sets BolaZmena. OK checks for duplicate keys, the year and the
 * dates, then saves through UpdTerasy, closes and reopens the caller. Opustiť asks for
 * confirmation before closing when BolaZmena is set and rolls back if the user agrees.
 */
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class W_Terasy : VO.DataWindow
{
    /// <summary>
    /// These are standard Windows message box values: 4 gives Yes/No buttons, 32 adds the question
    /// icon, and a reply of 6 means Yes.
    /// </summary>
    private const int ButtonYesNo = 4;
    private const int BoxIconQuestionMark = 32;
    private const int BoxReplyYes = 6;

    public override __Usual OK(params __Usual[] x)
    {
        int ltInt;
        string lcTmp;
        __Usual oHodiny;
        // The record number is read before the window closes, so it can still be passed to
        // SP4_ReOpenPoplatokOkno after EndWindow.
        __Usual nRecCislo = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");

        oHodiny = Global.Functions.oHodinyOkno;
        RT.Send(oHodiny, "Info", "OK", RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "Name"));

        // Counts rows that match the three key fields r_z2, r_z and r_z1. Single quotes in the
        // text values are doubled so the literal stays intact.
        ltInt = (int)UtilityFunctions.Functions.SelectPocet(Global.Functions.G_FORMAT[0],
            "r_z2=" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " and r_z='" + Core.AllTrim((string)oDCR_Z.Value).Replace("'", "''") + "' and r_z1='" + Core.AllTrim((string)oDCR_Z1.Value).Replace("'", "''") + "'");
        if (ltInt > 0)
        {
            // A match may be the record being edited. Its tmst is compared with the current server
            // record's tmst, and only a different value is reported as an existing number.
            lcTmp = (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_FORMAT[0], "tmst",
                "r_z2=" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " and r_z='" + Core.AllTrim((string)oDCR_Z.Value).Replace("'", "''") + "' and r_z1='" + Core.AllTrim((string)oDCR_Z1.Value).Replace("'", "''") + "'");
            if (__Usual.__InexactNotEquals(lcTmp, RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "tmst")))
            {
                // The progress window is hidden before every message and every early return.
                // Otherwise it would stay visible while the dialog waits.
                RT.Send(Global.Functions.oHodinyOkno, "hide");
                UtilityFunctions.Functions.OZT("Upozornenie", "Číslo " + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + " pre " + Core.AllTrim((string)oDCR_Z.Value) + " a rok " + Core.AllTrim((string)oDCR_Z1.Value) + " už existuje");
                return __Usual._NIL;
            }
        }

        // A year passes if it equals one of the listed years or is any four-digit number of 2011
        // or more. For example, "2030" passes through the parse below, while "11" or "2009" is
        // rejected.
        bool platnyRok = false;
        foreach (string rok in new[] { "2024", "2023", "2022", "2021", "2020", "2019", "2018", "2017", "2016", "2015", "2014", "2013", "2012", "2011" })
        {
            if (__Usual.__InexactEquals(oDCR_Z1.Value, rok))
            {
                platnyRok = true;
            }
        }
        string rokZ1 = Core.AllTrim((string)oDCR_Z1.Value);
        int rokCislo;
        if (rokZ1.Length == 4 && int.TryParse(rokZ1, out rokCislo) && rokCislo >= 2011)
        {
            platnyRok = true;
        }
        if (!platnyRok)
        {
            RT.Send(Global.Functions.oHodinyOkno, "hide");
            UtilityFunctions.Functions.OZT("Rozhodnutie:" + Core.AllTrim(RT.Str(oDCR_Z2.Value)) + "/" + Core.AllTrim((string)oDCR_Z.Value) + "/" + Core.AllTrim((string)oDCR_Z1.Value), "Nesprávny rok");
            return __Usual._NIL;
        }

        // An empty date is allowed and skipped. A filled date earlier than 01.01.1900 is rejected
        // with its own text shown.
        if (__Usual.__InexactNotEquals(oDCDATUMOD.Value, RT.CToD("")))
        {
            if ((__Date)oDCDATUMOD.Value < RT.CToD("01.01.1900"))
            {
                RT.Send(Global.Functions.oHodinyOkno, "hide");
                UtilityFunctions.Functions.OZT(RT.DToC((__Date)oDCDATUMOD.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }

        if (__Usual.__InexactNotEquals(oDCDATUMDO.Value, RT.CToD("")))
        {
            if ((__Date)oDCDATUMDO.Value < RT.CToD("01.01.1900"))
            {
                RT.Send(Global.Functions.oHodinyOkno, "hide");
                UtilityFunctions.Functions.OZT(RT.DToC((__Date)oDCDATUMDO.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }

        if (__Usual.__InexactNotEquals(oDCDAT_ROZ.Value, RT.CToD("")))
        {
            if ((__Date)oDCDAT_ROZ.Value < RT.CToD("01.01.1900"))
            {
                RT.Send(Global.Functions.oHodinyOkno, "hide");
                UtilityFunctions.Functions.OZT(RT.DToC((__Date)oDCDAT_ROZ.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }

        // The save runs only after every check above has passed, so a rejected entry leaves the
        // record untouched.
        UpdTerasy();

        RT.Send(Global.Functions.oHodinyOkno, "hide");
        BolaZmena = false;
        this.EndWindow();
        // Reopens the calling window at the stored record number and passes the same browser
        // object back.
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecCislo, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    /// <summary>
    /// When BolaZmena is set, the user is asked first. Yes sends Rollback to the owner and closes;
    /// No returns and leaves the window open.
    /// </summary>
    public virtual __Usual Opustiť(params __Usual[] x)
    {
        __Usual nRecCislo = RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "RECNO");
        VO.TextBox amh;
        if (BolaZmena)
        {
            amh = new VO.TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
            amh.Type = ButtonYesNo + BoxIconQuestionMark;
            if (amh.Show() == BoxReplyYes)
            {
                RT.Send(this.Owner, "Rollback");
            }
            else
            {
                return __Usual._NIL;
            }
        }
        this.EndWindow(true);
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(nRecCislo, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] x)
    {
        // The extra value is the fourth argument. When x is null or shorter than four, it is NIL
        // and the window stays in browse mode.
        __Usual uExtra = (x != null && x.Length >= 4) ? x[3] : __Usual._NIL;

        if (Global.Functions.G_IbaCitanie)
        {
            // In read-only mode the button is hidden, whichever mode follows.
            oCCbtnVytvorSplatkuTerasy.Hide();
        }

        if (RT.IsNil(uExtra))
        {
            RT.Send(Browser, "SetStandardStyle", 0);
            this.Menu = new Z_UPDATEMENU();
        }
        else
        {
            this.Background = new VO.Brush(new VO.Color(190, 190, 190));

            oAktBrowser = __Usual.ToObject(uExtra);

            this.ViewAs(ControlSymbols.FormView);

            this.Menu = new UHRMENU();

            this.Caption = "[Terasy-oprava]";

            // NaplnFillUsing_A fills Global.Functions.A_FillUsing, which the next line reads, so
            // the two calls must stay in this order.
            UtilityFunctions.Functions.NaplnFillUsing_A(__Usual._NIL, Global.Functions.G_INDKS[0], RT.IVarGet(__Usual.ToObject(RT.IVarGet(oAktBrowser, "server")), "vyuzitie"));
            oDCumiestnenie.FillUsing(Global.Functions.A_FillUsing);

            NaplnTerasy();

            // Keeps the key values as they were after loading, before the user edits them.
            P_R_Z = Core.AllTrim((string)oDCR_Z.Value);
            P_R_Z2 = (int)oDCR_Z2.Value;
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Returns oDCP_DAN.Value without changing it. When the focused name is "pokuty" in any case
    /// and the Pokuty field is filled, the supplier fields are first filled from evidpopl by rc,
    /// or, if nothing is found there, from adresar by ico_org.
    /// </summary>
    public virtual __Usual PrepocetDane(params __Usual[] x)
    {
        string lcn = "";
        VO.SQLSelect oSqlDatab;
        __Array vNmm;
        bool nj = false;

        if (Core.Lower(Global.Functions.pFokusMenoDBFPrem) == "pokuty" && !RT.Empty(oDCPokuty.Value))
        {
            lcn = "select priezvisko,nazov,ulica,psc from evidpopl where prav='.T.' and rtrim(ltrim(rc))=?";
            oSqlDatab = new VO.SQLSelect(lcn, Global.Functions.oSpojenie1);
            oSqlDatab.Execute(Core.AllTrim((string)oDCPokuty.Value));
            // When ShowSelError_xide returns false, the method returns at once, and the day and
            // area recalculation below is skipped.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlDatab))
            {
                return oDCP_DAN.Value;
            }
            else if ((bool)oSqlDatab.EoF && (bool)oSqlDatab.BoF)
            {
                oSqlDatab.Close();
                lcn = "select nazfir1,mesto,ulica_bc,cislo_or,psc from " + Global.Functions.SQL_UCTZDROJ + ".dbo.adresar where druh='P' and rtrim(ltrim(ico_org))=?";
                oSqlDatab = new VO.SQLSelect(lcn, Global.Functions.oSpojenie1);
                oSqlDatab.Execute(Core.AllTrim((string)oDCPokuty.Value));
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSqlDatab))
                {
                    return oDCP_DAN.Value;
                }
                else if (!((bool)oSqlDatab.EoF && (bool)oSqlDatab.BoF))
                {
                    nj = true;
                    oDCdodavatel.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Nazfir1));
                    oDCulica_dod.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.UlicaBc));
                    oDCcis_ul_dod.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.CisloOr));
                    oDCmesto_dod.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Mesto));
                    // Spaces are removed from the postal code, so "811 01" becomes "81101".
                    oDCpsc_dod.Value = RT.StrTran(Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Psc)), " ", "");
                }
                oSqlDatab.Close();
            }
            else
            {
                nj = true;
                oDCdodavatel.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Priezvisko));
                // RozdelUlicu gives the street name at index 0 and the house number at index 1.
                vNmm = (__Array)UtilityFunctions.Functions.RozdelUlicu(Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Ulica)));
                oDCulica_dod.Value = Core.AllTrim((string)vNmm[0]);
                oDCcis_ul_dod.Value = Core.AllTrim((string)vNmm[1]);
                oDCmesto_dod.Value = Core.AllTrim((string)oSqlDatab.FIELDGET(ControlSymbols.Nazov));
                oDCpsc_dod.Value = Core.AllTrim(RT.Str(oSqlDatab.FIELDGET(ControlSymbols.Psc)));
            }

            oSqlDatab.Close();
            // nj is set only when one of the queries returned a row. Otherwise the entered value
            // is reported as not found.
            if (!nj)
            {
                UtilityFunctions.Functions.OZT("IČO:" + oDCPokuty.Value, "IČO sa nenašlo");
            }
        }

        // With both dates empty, the day count is 0. Otherwise it counts both ends: 01.06 to 30.06
        // gives 29 + 1 = 30.
        if (__Usual.__InexactEquals(oDCDATUMDO.Value, __Date.NullDate()) && __Usual.__InexactEquals(oDCDATUMOD.Value, __Date.NullDate()))
        {
            oDCDNI.Value = 0;
        }
        else
        {
            oDCDNI.Value = oDCDATUMDO.Value - oDCDATUMOD.Value + 1;
        }
        // The area is recomputed only when both sizes are positive, for example 3 × 4 = 12.
        // Otherwise the previous VYMERA stays.
        if (oDCsirka.Value > 0 && oDCdlzka.Value > 0)
        {
            oDCVYMERA.Value = oDCsirka.Value * oDCdlzka.Value;
        }
        return oDCP_DAN.Value;
    }

    public override __Usual PreValidate(params __Usual[] x)
    {
        RT.Send(Global.Functions.oShellOkno, "ShowUpvs", oDCpopis_ws, oDCtyp_ws, oDCtxttyp_ws, oDCid_upvs, oDCtxtid_upvs, oDCDatumPodania, oDCtxtDatumPodania, oDCCasPodania, oDCtxtCasPodania, oDCFormaVystupu, oDCtxtFormaVystupu, oDCGroupUpvs, oDCDatumPrevzatia, oDCtxtDatumPrevzatia,
            oDCDatumNotifikacie, oDCtxtDatumNotifikacie, oDCPocetPriloh, oDCtxtPocetPriloh, oCCbtnZobrazPrilohy, oDCRODCIS, oDCSC_KS);
        base.PreValidate();

        // The caption is set only in PostInit's edit branch. Each PreValidate there recalculates
        // the fields and marks the window changed, so Opustiť will ask before discarding.
        if (__Usual.__InexactEquals(this.Caption, "[Terasy-oprava]"))
        {
            PrepocetDane();
            BolaZmena = true;
        }
        return __Usual._NIL;
    }
}
