/*
 * Loads one record into the window's controls, unlocks them for editing, and reacts to list
 * selections. The record comes from a server object, or from the active browser's server when none
 * is passed. Its fields are copied into controls, and a separate group of UPVS controls is passed
 * to the shared shell window to fill. Selecting an R_Z value works out the next free R_Z2 number
 * by querying three year-suffixed tables named with Global.Functions.G_ROK. NaplnCiskon sends its
 * single-column update through the same shell object that the other methods call.
 */
using System;
using System.Globalization;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class W_Verej1 : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnZobrazPrilohy(params XSharp.__Usual[] args)
    {
        // The attachment view is keyed on the trimmed text currently shown in oDCid_upvs, not on a
        // server field, so unsaved edits to that control are used as typed.
        dynamic shell = Global.Functions.oShellOkno;
        shell.InfoPrilohyInit(Core.AllTrim((string)oDCid_upvs.CurrentText));
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual EnableVerej1(params XSharp.__Usual[] args)
    {
        // Controls that cannot be made read-only are switched with Enable() instead. Controls not
        // listed here, such as oDCRODCIS, oDCPRIEZVISKO and oDCKS, keep their current state.
        oDCrodcis1.ReadOnly = false;
        oDCciskon.ReadOnly = false;
        oDCR_Z.Enable();
        oDCR_Z1.ReadOnly = false;
        oDCR_Z2.ReadOnly = false;
        oDCDAT_ROZ.ReadOnly = false;
        oDCziadost.ReadOnly = false;
        oDCsplatnost.ReadOnly = false;
        oDCvyuzitie.Enable();
        oDCumiestnenie.Enable();
        oDCSPZ.ReadOnly = false;
        oDCDNI.ReadOnly = false;
        oDCpocmiest.ReadOnly = false;
        oDCDATUMOD.ReadOnly = false;
        oDCDATUMDO.ReadOnly = false;
        oDCVYMERA.ReadOnly = false;
        oDCulica.Enable();
        oDCevc_zaznam_D.ReadOnly = false;
        oDCulava.ReadOnly = false;
        oDCpozn.ReadOnly = false;
        oDCrozhodnutie.ReadOnly = false;
        oDCpopis.ReadOnly = false;
        oDCpocmiest.ReadOnly = false;
        oDCsirka.ReadOnly = false;
        oDCdlzka.ReadOnly = false;
        oDCSADZBA.ReadOnly = false;
        oDCdodavatel.Enable();
        oDCulica_dod.Enable();
        oDCcis_ul_dod.ReadOnly = false;
        oDCmesto_dod.Enable();
        oDCpsc_dod.ReadOnly = false;
        oDCzodp_ziad.ReadOnly = false;
        oDCzodp_dod.ReadOnly = false;
        oDCPokuty.ReadOnly = false;
        oDCpokuta10.ReadOnly = false;
        oDCpokuta.ReadOnly = false;
        oDCuhrpok.ReadOnly = false;
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override XSharp.__Usual ListBoxSelect(params XSharp.__Usual[] args)
    {
        // Calls without arguments get NIL here, so the lookup below sees no event object.
        XSharp.__Usual oControlEvent = args != null && args.Length > 0 ? args[0] : XSharp.__Usual._NIL;
        object eventObject = XSharp.__Usual.ToObject(oControlEvent);
        // The control that raised the event is read from the event's "Control" property. It stays
        // null when no event object was supplied.
        VO.Control oControl = eventObject == null ? null : (VO.Control)XSharp.__Usual.ToObject(RT.IVarGet(eventObject, "Control"));
        // The base handler runs before the name-specific reactions below.
        base.ListBoxSelect(oControlEvent);
        string rok = Global.Functions.G_ROK;
        // The name comparison is exact and case-sensitive.
        if (oControl.Name == "VYUZITIE")
        {
            // The options of oDCumiestnenie are refilled from Global.Functions.A_FillUsing right
            // after this call, which is keyed on the chosen value and G_KSYMBOL.
            UtilityFunctions.Functions.NaplnFillUsing_A(oControl.Value, Global.Functions.G_KSYMBOL);
            oDCumiestnenie.FillUsing(Global.Functions.A_FillUsing);
        }
        else if (oControl.Name == "R_Z")
        {
            int R_Z2 = (int)oDCR_Z2.Value;
            string cR_Z = Core.AllTrim((string)oDCR_Z.Value);
            // When the code still equals the stored P_R_Z, the stored sequence P_R_Z2 is restored
            // instead of drawing a new number.
            if (!RT.Empty(P_R_Z) && cR_Z == P_R_Z)
            {
                oDCR_Z2.Value = P_R_Z2;
            }
            else
            {
                // Single quotes are doubled so the code can sit inside an SQL string literal. For
                // example, A'B becomes A''B, and a null code becomes an empty string.
                string cR_ZSql = (cR_Z ?? "").Replace("'", "''");
                // Each of the three queries takes the highest R_Z2 with the same code in the
                // current year. The R_Z2 now in the form is excluded, so the record's own number
                // is not counted.
                int R_Z = (int)UtilityFunctions.Functions.SelectValueNumeric("verej1" + rok, "max(R_Z2) as R_Z2", "R_Z='" + cR_ZSql + "' and R_Z2<>" + R_Z2.ToString(CultureInfo.InvariantCulture) + " and R_Z1='" + rok + "'");
                int R_Z1 = (int)UtilityFunctions.Functions.SelectValueNumeric("verej2" + rok, "max(R_Z2) as R_Z2", "R_Z='" + cR_ZSql + "' and R_Z2<>" + R_Z2.ToString(CultureInfo.InvariantCulture) + " and R_Z1='" + rok + "'");
                int R_Zp = (int)UtilityFunctions.Functions.SelectValueNumeric("parkovanie" + rok, "max(R_Z2) as R_Z2", "R_Z='" + cR_ZSql + "' and R_Z2<>" + R_Z2.ToString(CultureInfo.InvariantCulture) + " and R_Z1='" + rok + "'");

                // The largest of the three maxima wins. For example, 4, 7 and 5 give 7, so R_Z2
                // becomes 8.
                R_Z = Math.Max(R_Z, R_Z1);
                if (R_Zp > R_Z)
                {
                    R_Z = R_Zp;
                }
                oDCR_Z2.Value = R_Z + 1;
                // R_Z1 is set to the year used in the queries, which keeps the new number tied to
                // that year.
                oDCR_Z1.Value = rok;
            }
        }
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pCiskon" })]
    public virtual XSharp.__Usual NaplnCiskon(params XSharp.__Usual[] args)
    {
        XSharp.__Usual pCiskon = args != null && args.Length > 0 ? args[0] : XSharp.__Usual._NIL;
        // The control shows the new value before the database write, so it stays changed even if
        // the update fails.
        oDCciskon.Value = pCiskon;
        string cCiskon = ((string)pCiskon ?? "").Replace("'", "''");
        // Only the row whose tmst matches the current Server record is changed, in the table named
        // by the first element of G_FORMAT.
        string cUpdt = (string)("update " + Global.Functions.G_FORMAT[0] + " set ciskon='" + cCiskon + "' where tmst='" + RT.IVarGet(XSharp.__Usual.ToObject(Server), "tmst") + "'");
        dynamic shell = Global.Functions.oShellOkno;
        // A failed statement is rolled back and reported as false. Otherwise the change is
        // committed and true is returned.
        if (!(bool)shell.StmtExec(cUpdt))
        {
            shell.Rollback();
            return false;
        }
        shell.commit();
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pserver" })]
    public virtual XSharp.__Usual NaplnVerej1(params XSharp.__Usual[] args)
    {
        XSharp.__Usual pserver = args != null && args.Length > 0 ? args[0] : XSharp.__Usual._NIL;
        // Without an argument, the record comes from the server of oAktBrowser.
        if (RT.IsNil(pserver))
        {
            pserver = RT.IVarGet(oAktBrowser, "server");
        }
        object oServer = XSharp.__Usual.ToObject(pserver);
        // Logical fields pass through IsTrueText and character fields are trimmed with AllTrim.
        // Other fields are assigned exactly as the server returns them.
        oDCRODCIS.Value = RT.IVarGet(oServer, "rodcis");
        oDCrodcis1.Value = RT.IVarGet(oServer, "rodcis1");
        oDCPRIEZVISKO.Value = RT.IVarGet(oServer, "priezvisko");
        oDCKS.Value = RT.IVarGet(oServer, "ks");
        oDCprav.Value = IsTrueText(RT.IVarGet(oServer, "prav"));
        oDCR_Z2.Value = RT.IVarGet(oServer, "R_Z2");
        oDCR_Z1.Value = RT.IVarGet(oServer, "R_Z1");
        oDCR_Z.Value = Core.AllTrim((string)RT.IVarGet(oServer, "r_z"));
        oDCDAT_ROZ.Value = RT.IVarGet(oServer, "dat_roz");
        oDCvyuzitie.Value = Core.AllTrim((string)RT.IVarGet(oServer, "vyuzitie"));
        oDCumiestnenie.Value = Core.AllTrim((string)RT.IVarGet(oServer, "umiestnenie"));
        oDCrozhodnutie.Value = Core.AllTrim((string)RT.IVarGet(oServer, "rozhodnutie"));
        oDCciskon.Value = Core.AllTrim((string)RT.IVarGet(oServer, "ciskon"));
        oDCztp.Value = RT.IVarGet(oServer, "ztp");
        oDCkorekcia.Value = IsTrueText(RT.IVarGet(oServer, "korekcia"));
        oDCziadost.Value = RT.IVarGet(oServer, "ziadost");
        oDCsplatnost.Value = RT.IVarGet(oServer, "splatnost");
        oDCZrusenie.Value = IsTrueText(RT.IVarGet(oServer, "zrusenie"));
        oDCVYMERA.Value = RT.IVarGet(oServer, "vymera");
        oDCDATUMOD.Value = RT.IVarGet(oServer, "datumod");
        oDCDATUMDO.Value = RT.IVarGet(oServer, "datumdo");
        oDCDNI.Value = RT.IVarGet(oServer, "dni");
        oDCSADZBA.Value = RT.IVarGet(oServer, "sadzba");
        oDCMA_DAT.Value = RT.IVarGet(oServer, "ma_dat");
        oDCulica.Value = Core.AllTrim((string)RT.IVarGet(oServer, "ulica"));
        oDCevc_zaznam_D.Value = Core.AllTrim((string)RT.IVarGet(oServer, "evc_zaznam_D"));
        oDCpocmiest.Value = RT.IVarGet(oServer, "pocmiest");
        oDCdlzka.Value = RT.IVarGet(oServer, "dlzka");
        oDCsirka.Value = RT.IVarGet(oServer, "sirka");
        oDCulava.Value = RT.IVarGet(oServer, "ulava");
        TaxAmountEdit.Value = RT.IVarGet(oServer, "p_dan");
        oDCPokuty.Value = Core.AllTrim((string)RT.IVarGet(oServer, "pokuty"));
        oDCuhrp_dan.Value = RT.IVarGet(oServer, "uhrp_dan");
        oDCuhrpok.Value = RT.IVarGet(oServer, "uhrpok");
        oDCzvysp_dan.Value = RT.IVarGet(oServer, "zvysp_dan");
        oDCzvyspok.Value = RT.IVarGet(oServer, "zvyspok");
        oDCspolu.Value = RT.IVarGet(oServer, "spolu");
        oDCpozn.Value = Core.AllTrim((string)RT.IVarGet(oServer, "pozn"));
        oDCSPZ.Value = Core.AllTrim((string)RT.IVarGet(oServer, "SPZ"));
        oDCpokuta10.Value = Core.AllTrim((string)RT.IVarGet(oServer, "pokuta10"));
        oDCpokuta.Value = RT.IVarGet(oServer, "pokuta");
        oDCpopis.Value = Core.AllTrim((string)RT.IVarGet(oServer, "popis"));
        oDCdodavatel.Value = Core.AllTrim((string)RT.IVarGet(oServer, "dodavatel"));
        oDCulica_dod.Value = Core.AllTrim((string)RT.IVarGet(oServer, "ULICA_dod"));
        oDCcis_ul_dod.Value = RT.IVarGet(oServer, "cis_ul_dod");
        oDCmesto_dod.Value = Core.AllTrim((string)RT.IVarGet(oServer, "mesto_dod"));
        oDCpsc_dod.Value = Core.AllTrim((string)RT.IVarGet(oServer, "psc_dod"));
        oDCzodp_ziad.Value = Core.AllTrim((string)RT.IVarGet(oServer, "zodp_ziad"));
        oDCzodp_dod.Value = Core.AllTrim((string)RT.IVarGet(oServer, "zodp_dod"));
        dynamic shell = Global.Functions.oShellOkno;
        // The resolved pserver is passed on, so the shell fills the UPVS text and caption controls
        // from the same record as above.
        shell.NaplnUpvs(pserver,
            oDCpopis_ws,
            oDCtyp_ws,
            oDCtxttyp_ws,
            oDCid_upvs,
            oDCtxtid_upvs,
            oDCDatumPodania,
            oDCtxtDatumPodania,
            oDCCasPodania,
            oDCtxtCasPodania,
            oDCFormaVystupu,
            oDCtxtFormaVystupu,
            oDCGroupUpvs,
            oDCDatumPrevzatia,
            oDCtxtDatumPrevzatia,
            oDCDatumNotifikacie,
            oDCtxtDatumNotifikacie);
        return XSharp.__Usual._NIL;
    }

    private static bool IsTrueText(XSharp.__Usual value)
    {
        // A value counts as true only if it is a string starting with ".T.". The check is ordinal,
        // so ".T." gives true, while ".t.", ".F." and any non-string give false.
        return RT.IsString(value) && ((string)value).StartsWith(".T.", StringComparison.Ordinal);
    }
}
