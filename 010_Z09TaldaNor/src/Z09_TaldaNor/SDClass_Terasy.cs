/*
 * Code-behind for a data window that edits one record. NaplnTerasy copies column values from a
 * server object into the window's controls and hands a group of related controls to the shell
 * window's NaplnUpvs. EnableTerasy then opens the editable fields. ListBoxSelect reacts to list
 * choices: it refills the umiestnenie choices, or it assigns the next R_Z2 number by checking
 * three tables for the current year. NaplnCiskon writes the ciskon value back to the table for the
 * current record and lets the shell window commit or roll back. All SQL text is built by string
 * concatenation, and SqlText escapes each embedded value.
 */
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Glb = Global.Functions;
using Util = Utilities.Functions;

public partial class W_Terasy : DataWindow
{
    public virtual __Usual btnZobrazPrilohy(params __Usual[] x)
    {
        // The trimmed current text of the id_upvs control is the argument passed to the shell
        // window's InfoPrilohyInit. The method always returns NIL.
        RT.Send(new __Usual(Glb.oShellOkno), "InfoPrilohyInit", Core.AllTrim((string)oDCid_upvs.CurrentText));
        return __Usual._NIL;
    }

    /// <summary>
    /// Makes the record editable by clearing ReadOnly on edit fields and calling Enable() on
    /// list-type controls. Controls such as RODCIS, PRIEZVISKO, KS and spolu are left as they are.
    /// </summary>
    public virtual __Usual EnableTerasy(params __Usual[] x)
    {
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
        oDCrozmer_ext1.ReadOnly = false;
        return __Usual._NIL;
    }

    public override __Usual ListBoxSelect(params __Usual[] x)
    {
        // The first argument is the control event, and it becomes NIL when no argument is given.
        __Usual oControlEvent = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
        Control oControl;
        int ii, jj, kk, ll, mm;
        string cc = "";
        string cRok = "";
        base.ListBoxSelect(oControlEvent);
        // The control is read from the event's Control instance variable, and it is null when the
        // event is NIL.
        oControl = RT.IsNil(oControlEvent) ? null : (Control)__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oControlEvent), "Control"));
        cRok = Glb.G_ROK;
        if (oControl.Name == (__Usual)"VYUZITIE")
        {
            // This call runs before FillUsing, which reads the global Glb.A_FillUsing, so the
            // umiestnenie choices are rebuilt after the new vyuzitie value.
            Util.NaplnFillUsing_A(oControl.Value, Glb.G_KSYMBOL);
            this.oDCumiestnenie.FillUsing(Glb.A_FillUsing);
        }
        else if (oControl.Name == (__Usual)"UMIESTNENIE" || oControl.Name == (__Usual)"POPIS")
        {
        }
        else if (oControl.Name == (__Usual)"R_Z")
        {
            cc = Core.AllTrim((string)oDCR_Z.Value);
            ii = (int)oDCR_Z2.Value;
            // When P_R_Z is not empty and matches the chosen R_Z, the stored P_R_Z2 number is put
            // back instead of a new one being generated.
            if (!RT.Empty(P_R_Z) && cc == P_R_Z)
            {
                oDCR_Z2.Value = P_R_Z2;
            }
            else
            {
                // Each query takes the highest R_Z2 for the same R_Z and year from one
                // year-suffixed table, leaving out the number the control already shows. For
                // example, kk=5, jj=12 and ll=0 give mm=12 and a new R_Z2 of 13. The numbering is
                // therefore shared across the Terasy, verej2 and parkovanie tables.
                kk = (int)Util.SelectValueNumeric("Terasy" + cRok, "max(R_Z2) as R_Z2", "R_Z='" + SqlText(cc) + "' and R_Z2<>" + Core.AllTrim(RT.Str(ii)) + " and R_Z1='" + cRok + "'");
                jj = (int)Util.SelectValueNumeric("verej2" + cRok, "max(R_Z2) as R_Z2", "R_Z='" + SqlText(cc) + "' and R_Z2<>" + Core.AllTrim(RT.Str(ii)) + " and R_Z1='" + cRok + "'");
                ll = (int)Util.SelectValueNumeric("parkovanie" + cRok, "max(R_Z2) as R_Z2", "R_Z='" + SqlText(cc) + "' and R_Z2<>" + Core.AllTrim(RT.Str(ii)) + " and R_Z1='" + cRok + "'");
                mm = kk;
                if (jj > mm)
                {
                    mm = jj;
                }
                if (ll > mm)
                {
                    mm = ll;
                }
                oDCR_Z2.Value = mm + 1;
                // R_Z1 is set to the current year, which matches the year filter used in the
                // queries.
                oDCR_Z1.Value = cRok;
            }
        }
        return __Usual._NIL;
    }

    public virtual __Usual NaplnCiskon(params __Usual[] x)
    {
        __Usual pCiskon = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
        string cc = "";
        // The control is updated first, so it shows the new value even if the database update
        // fails.
        this.oDCciskon.Value = pCiskon;
        // The target table is the first entry of Glb.G_FORMAT. The row is found by the tmst value
        // of the window's server, and both values go through SqlText.
        cc = (string)("update " + Glb.G_FORMAT[0] + " set ciskon='" + SqlText(pCiskon) + "' where tmst='" + SqlText(RT.IVarGet(__Usual.ToObject(this.Server), "tmst")) + "'");
        // A false result from StmtExec triggers Rollback and the method returns false. Otherwise
        // the change is committed and the method returns true.
        if (!(bool)RT.Send(new __Usual(Glb.oShellOkno), "StmtExec", cc))
        {
            RT.Send(new __Usual(Glb.oShellOkno), "Rollback");
            return false;
        }
        else
        {
            RT.Send(new __Usual(Glb.oShellOkno), "commit");
            return true;
        }
    }

    public virtual __Usual NaplnTerasy(params __Usual[] x)
    {
        __Usual pserver = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
        object server;
        if (RT.IsNil(pserver))
        {
            // With no server argument, the method falls back to the server of the active browser,
            // oAktBrowser.
            pserver = RT.IVarGet(oAktBrowser, "server");
        }
        server = __Usual.ToObject(pserver);
        oDCRODCIS.Value = RT.IVarGet(server, "rodcis");
        oDCrodcis1.Value = RT.IVarGet(server, "rodcis1");
        oDCPRIEZVISKO.Value = RT.IVarGet(server, "priezvisko");
        oDCKS.Value = RT.IVarGet(server, "ks");
        // Logical check boxes receive an inexact comparison of the column with the text .T., so
        // these columns hold text rather than logical values.
        oDCprav.Value = __Usual.__InexactEquals(RT.IVarGet(server, "prav"), ".T.");
        oDCR_Z2.Value = RT.IVarGet(server, "R_Z2");
        oDCR_Z1.Value = RT.IVarGet(server, "R_Z1");
        // Character columns are trimmed before display. Numeric and date columns are assigned
        // unchanged.
        oDCR_Z.Value = Core.AllTrim((string)RT.IVarGet(server, "r_z"));
        oDCDAT_ROZ.Value = RT.IVarGet(server, "dat_roz");
        oDCvyuzitie.Value = Core.AllTrim((string)RT.IVarGet(server, "vyuzitie"));
        oDCumiestnenie.Value = Core.AllTrim((string)RT.IVarGet(server, "umiestnenie"));
        oDCrozhodnutie.Value = Core.AllTrim((string)RT.IVarGet(server, "rozhodnutie"));
        oDCciskon.Value = Core.AllTrim((string)RT.IVarGet(server, "ciskon"));
        oDCztp.Value = RT.IVarGet(server, "ztp");
        oDCkorekcia.Value = __Usual.__InexactEquals(RT.IVarGet(server, "korekcia"), ".T.");
        oDCziadost.Value = RT.IVarGet(server, "ziadost");
        oDCsplatnost.Value = RT.IVarGet(server, "splatnost");
        oDCZrusenie.Value = __Usual.__InexactEquals(RT.IVarGet(server, "zrusenie"), ".T.");
        oDCVYMERA.Value = RT.IVarGet(server, "vymera");
        oDCDATUMOD.Value = RT.IVarGet(server, "datumod");
        oDCDATUMDO.Value = RT.IVarGet(server, "datumdo");
        oDCDNI.Value = RT.IVarGet(server, "dni");
        oDCSADZBA.Value = RT.IVarGet(server, "sadzba");
        oDCMA_DAT.Value = RT.IVarGet(server, "ma_dat");
        oDCulica.Value = Core.AllTrim((string)RT.IVarGet(server, "ulica"));
        oDCevc_zaznam_D.Value = Core.AllTrim((string)RT.IVarGet(server, "evc_zaznam_D"));
        oDCpocmiest.Value = RT.IVarGet(server, "pocmiest");
        oDCdlzka.Value = RT.IVarGet(server, "dlzka");
        oDCsirka.Value = RT.IVarGet(server, "sirka");
        oDCrozmer_ext1.Value = Core.AllTrim((string)RT.IVarGet(server, "rozmer_ext1"));
        oDCulava.Value = RT.IVarGet(server, "ulava");
        oDCP_DAN.Value = RT.IVarGet(server, "p_dan");
        oDCPokuty.Value = Core.AllTrim((string)RT.IVarGet(server, "pokuty"));
        oDCuhrp_dan.Value = RT.IVarGet(server, "uhrp_dan");
        oDCuhrpok.Value = RT.IVarGet(server, "uhrpok");
        oDCzvysp_dan.Value = RT.IVarGet(server, "zvysp_dan");
        oDCzvyspok.Value = RT.IVarGet(server, "zvyspok");
        oDCspolu.Value = RT.IVarGet(server, "spolu");
        oDCpozn.Value = Core.AllTrim((string)RT.IVarGet(server, "pozn"));
        oDCSPZ.Value = Core.AllTrim((string)RT.IVarGet(server, "SPZ"));
        oDCpokuta10.Value = Core.AllTrim((string)RT.IVarGet(server, "pokuta10"));
        oDCpokuta.Value = RT.IVarGet(server, "pokuta");
        oDCpopis.Value = Core.AllTrim((string)RT.IVarGet(server, "popis"));
        oDCdodavatel.Value = Core.AllTrim((string)RT.IVarGet(server, "dodavatel"));
        oDCulica_dod.Value = Core.AllTrim((string)RT.IVarGet(server, "ULICA_dod"));
        oDCcis_ul_dod.Value = RT.IVarGet(server, "cis_ul_dod");
        oDCmesto_dod.Value = Core.AllTrim((string)RT.IVarGet(server, "mesto_dod"));
        oDCpsc_dod.Value = Core.AllTrim((string)RT.IVarGet(server, "psc_dod"));
        oDCzodp_ziad.Value = Core.AllTrim((string)RT.IVarGet(server, "zodp_ziad"));
        oDCzodp_dod.Value = Core.AllTrim((string)RT.IVarGet(server, "zodp_dod"));
        // The same server is passed on, along with each UPVS-related field, label and group
        // control. NaplnUpvs on the shell window fills those controls.
        RT.Send(new __Usual(Glb.oShellOkno), "NaplnUpvs", pserver, new __Usual(oDCpopis_ws), new __Usual(oDCtyp_ws), new __Usual(oDCtxttyp_ws),
            new __Usual(oDCid_upvs), new __Usual(oDCtxtid_upvs), new __Usual(oDCDatumPodania), new __Usual(oDCtxtDatumPodania),
            new __Usual(oDCCasPodania), new __Usual(oDCtxtCasPodania), new __Usual(oDCFormaVystupu), new __Usual(oDCtxtFormaVystupu),
            new __Usual(oDCGroupUpvs), new __Usual(oDCDatumPrevzatia), new __Usual(oDCtxtDatumPrevzatia), new __Usual(oDCDatumNotifikacie), new __Usual(oDCtxtDatumNotifikacie));
        return __Usual._NIL;
    }

    /// <summary>
    /// Converts any value to a string and doubles each apostrophe so it fits inside a single-quoted
    /// SQL literal. For example, a'b becomes a''b.
    /// </summary>
    private static string SqlText(__Usual value)
    {
        return RT.AsString(value).Replace("'", "''");
    }
}
