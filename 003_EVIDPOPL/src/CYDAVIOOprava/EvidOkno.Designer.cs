public partial class EvidOkno : VO.DataWindow
{
    public virtual XSharp.__Usual Telverel_Evidpopl_iba_VS(params XSharp.__Usual[] args)
    {
        string cSuper = "";
        bool fTest, fTestAll;
        string cRodCis = "";
        XSharp.__Array aNadoby, aNadoby1, aNehnut, aNehnut1;
        uint nPolOdp;

        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        cRodCis = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS));
        aNadoby = (XSharp.__Array)AssessmentUtils.Functions.SelectPole("odpady" + Global.Functions.G_ROK, "distinct lozkokap", "rodcis=" + cRodCis + " and lozkokap>0");
        if (XSharp.RT.Functions.Empty(aNadoby))
        {
            aNadoby = new XSharp.__Array(new XSharp.__Usual[0]);
        }
        aNadoby1 = (XSharp.__Array)AssessmentUtils.Functions.SelectPole("TELVEREL_NADOBY1", "distinct IDOdpadovaNadoba", "IDSubjektERP=" + cRodCis);
        for (nPolOdp = 1; nPolOdp <= XSharp.RT.Functions.Len(aNadoby1); nPolOdp++)
        {
            if (XSharp.__Usual.__InexactEquals(aNadoby1[(int)nPolOdp - 1], 0))
            {
                continue;
            }
            if (XSharp.RT.Functions.AScan(aNadoby, aNadoby1[(int)nPolOdp - 1]) != 0)
            {
                continue;
            }
            XSharp.RT.Functions.AAdd(aNadoby, aNadoby1[(int)nPolOdp - 1]);
        }
        aNehnut = (XSharp.__Array)AssessmentUtils.Functions.SelectPole("odpady" + Global.Functions.G_ROK, "distinct id_ulica", "rodcis=" + cRodCis + " and id_ulica>0");
        if (XSharp.RT.Functions.Empty(aNehnut))
        {
            aNehnut = new XSharp.__Array(new XSharp.__Usual[0]);
        }
        aNehnut1 = (XSharp.__Array)AssessmentUtils.Functions.SelectPole("TELVEREL_NEHNUTELNOSTI1", "distinct IDnehnutelnost", "IDSubjektERP=" + cRodCis);
        for (nPolOdp = 1; nPolOdp <= XSharp.RT.Functions.Len(aNehnut1); nPolOdp++)
        {
            if (XSharp.__Usual.__InexactEquals(aNehnut1[(int)nPolOdp - 1], 0))
            {
                continue;
            }
            if (XSharp.RT.Functions.AScan(aNehnut, aNehnut1[(int)nPolOdp - 1]) != 0)
            {
                continue;
            }
            XSharp.RT.Functions.AAdd(aNehnut, aNehnut1[(int)nPolOdp - 1]);
        }

        fTest = false;
        fTestAll = false;
        if (Global.Functions.G_THINK || XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN) == "tester")
        {
            if ((bool)AssessmentUtils.Functions.OznamOtazka("test", "Chceš test ?"))
            {
                fTest = true;
            }
        }

        AssessmentUtils.Functions.debugwrite(1, "PREVOD_ROKU", "Evidpopl_iba_VS " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS)), "Today:" + XSharp.RT.Functions.DToC(Global.Functions.GToDay) + " Time:" + XSharp.Core.Functions.Time() + " Test=" + (fTest ? "áno" : "nie"), "Nadoby:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Len(aNadoby))) + " Nehnuteľnosti:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Len(aNehnut))));

        cSuper = (string)AssessmentUtils.Functions.Vrat_Dap_ini("btnTELVEREL_AktualizujVS");
        if (XSharp.RT.Functions.Empty(cSuper))
        {
            return false;
        }
        if (!XSharp.__Usual.__InexactEquals(AssessmentUtils.Functions.VYB_PARAM("BlokujEvidpopl", cSuper), "ano"))
        {
            // Znovu nanovo aktualizacia evidpopl
            AssessmentUtils.Functions.UpdateTable("telverel_evidpopl", "stav='Z'", "rodcis=" + cRodCis, true);
            if (!(bool)Z09_TaldaNor.Functions.TELVEREL_Aktualizuj_Evidpopl(fTest, cRodCis, fTestAll))
            {
                if (!(bool)AssessmentUtils.Functions.OznamOtazka("Chyba TELVEREL_Aktualizuj_Evidpopl", "Chceš pokračovať?"))
                {
                    return false;
                }
            }
        }
        if (!XSharp.__Usual.__InexactEquals(AssessmentUtils.Functions.VYB_PARAM("BlokujNehnutelnost", cSuper), "ano"))
        {
            for (nPolOdp = 1; nPolOdp <= XSharp.RT.Functions.Len(aNehnut); nPolOdp++)
            {
                AssessmentUtils.Functions.UpdateTable("telverel_nehnutelnosti", "stav='Z'", "idnehnutelnost=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aNehnut[(int)nPolOdp - 1])), true);
                if (!(bool)Z09_TaldaNor.Functions.TELVEREL_Aktualizuj_Nehnutelnosti(fTest, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aNehnut[(int)nPolOdp - 1])), fTestAll))
                {
                    if (!(bool)AssessmentUtils.Functions.OznamOtazka("Chyba TELVEREL_Aktualizuj_Nehnutelnost", "Chceš pokračovať?"))
                    {
                        return false;
                    }
                }
            }
        }
        if (!XSharp.__Usual.__InexactEquals(AssessmentUtils.Functions.VYB_PARAM("BlokujNadoby", cSuper), "ano"))
        {
            for (nPolOdp = 1; nPolOdp <= XSharp.RT.Functions.Len(aNadoby); nPolOdp++)
            {
                AssessmentUtils.Functions.UpdateTable("telverel_nadoby", "stav='Z'", "idOdpadovaNadoba=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aNadoby[(int)nPolOdp - 1])), true);
                if (!(bool)Z09_TaldaNor.Functions.TELVEREL_Aktualizuj_Nadoby(fTest, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aNadoby[(int)nPolOdp - 1])), fTestAll))
                {
                    if (!(bool)AssessmentUtils.Functions.OznamOtazka("Chyba TELVEREL_Aktualizuj_Nadoby", "Chceš pokračovať?"))
                    {
                        return false;
                    }
                }
            }
        }
        if (!XSharp.__Usual.__InexactEquals(AssessmentUtils.Functions.VYB_PARAM("BlokujRozhodnutia", cSuper), "ano"))
        {
            if (!(bool)Z09_TaldaNor.Functions.TELVEREL_Aktualizuj_Rozhodnutia(fTest, cRodCis, fTestAll))
            {
                if (!(bool)AssessmentUtils.Functions.OznamOtazka("Chyba TELVEREL_Aktualizuj_Rozhodnutie", "Chceš pokračovať?"))
                {
                    return false;
                }
            }
        }
        AssessmentUtils.Functions.OZT("Oznam", "Koniec aktualizácie VS:" + cRodCis);
        return true;
    }

    public virtual XSharp.__Usual Telverel_Nadoba(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "nadoba");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_Nehnutelnost(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "nehnutelnost");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_Rozhodnutie(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "rozhodnutie");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_Subjekt(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "subjekt");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_SubjektNehnutelnost(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "subjektnehnutelnost");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_tri_kontroly(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "tri kontroly");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Telverel_tri_kontroly_bez_porovnania(params XSharp.__Usual[] args)
    {
        XSharp.__Usual result;
        if (!(Global.Functions.G_VERSION == "Velrifen"))
        {
            return true;
        }
        DialogTelverel oDialog = new DialogTelverel(new XSharp.__Usual((object)Global.Functions.oShellOkno), XSharp.RT.Functions.Str(oSFEvidOknoBr.RODCIS, 5) + "bez porovnania tri kontroly");
        oDialog.Show();
        if ((bool)XSharp.RT.Functions.IVarGet(oDialog, "E_NAVRAT"))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    public virtual XSharp.__Usual Evidencia_poplatníkov_Info(params XSharp.__Usual[] args)
    {
        string cInfo = "";
        string cSQL = "";
        int i;
        VO.SQLSelect oSqlPrist;
        XSharp.__Array aDruhy = new XSharp.__Array(new XSharp.__Usual[] { "Daň z nehnuteľností", "Pes", "Automaty predajné", "Automaty nevýherné" });

        cInfo = Global.Functions.G_NazovUradu + ", " + Global.Functions.G_UlicaUradu + "," + Global.Functions.G_PscMestoUradu + "\r\n";
        cInfo += "IČO úradu:" + Global.Functions.G_IcoUradu + "\r\n";
        for (i = 1; i <= 4; i++)
        {
            cInfo = (string)((XSharp.__Usual)cInfo + (aDruhy[i - 1] + (XSharp.__Usual)"    Účet:" + Global.Functions.G_UCET_PRE_VYMER[i - 1]
                + (XSharp.__Usual)"  Pobočka:" + Global.Functions.G_POBOCKA[i - 1]
                + (XSharp.__Usual)"  V meste:" + Global.Functions.G_V_MESTE[i - 1]
                + (XSharp.__Usual)"  Konšt.symbol:" + Global.Functions.G_KS_PRE_VYMER[i - 1]
                + (XSharp.__Usual)"\r\n"));
        }
        cInfo += "\r\n\r\n";
        cInfo += "------------------------------------------------\r\n";
        cInfo = (string)((XSharp.__Usual)cInfo + (AssessmentUtils.Functions.SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'") + (XSharp.__Usual)"\r\n"));
        cInfo = (string)((XSharp.__Usual)cInfo + ((XSharp.__Usual)"\r\n" + Z09_TaldaNor.Functions.NaplnInfo() + (XSharp.__Usual)"\r\n"));
        cSQL = "select PRISTUP,POPIS,MENO,FORMAT,KSYMBOL,typ_ws,spis  from " + Global.Functions.GCISPRISTUP + " where " + Global.Functions.G_RokPodmienka + " and  program='POPLATKY' order by 5";
        oSqlPrist = new VO.SQLSelect(cSQL, new XSharp.__Usual((object)Global.Functions.oSpojenie1));
        oSqlPrist.Execute();
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new XSharp.__Usual((object)oSqlPrist)))
        {
            return XSharp.__Usual._NIL;
        }
        cInfo += "PRISTUP                   POPIS                    MENO    FORMAT   KSYMBOL        Spis typ_ws\r\n";
        cInfo += "------------------------------------------------------------------------------------------------\r\n";
        while (!(bool)oSqlPrist.EoF)
        {
            cInfo = (string)((XSharp.__Usual)cInfo + ((XSharp.__Usual)"\r\n" + oSqlPrist.FIELDGET(FieldSymbols._pristup) + (XSharp.__Usual)" "
                + oSqlPrist.FIELDGET(FieldSymbols._popis) + (XSharp.__Usual)" "
                + oSqlPrist.FIELDGET(FieldSymbols._meno) + (XSharp.__Usual)" "
                + oSqlPrist.FIELDGET(FieldSymbols._format) + (XSharp.__Usual)" "
                + oSqlPrist.FIELDGET(FieldSymbols._ksymbol) + (XSharp.__Usual)" "
                + AssessmentUtils.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSqlPrist.FIELDGET(FieldSymbols._spis))), 5)));
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (XSharp.__Usual)2015)
            {
                cInfo = (string)((XSharp.__Usual)cInfo + ((XSharp.__Usual)" " + oSqlPrist.FIELDGET(FieldSymbols._typ_ws)));
            }
            oSqlPrist.Skip();
        }
        oSqlPrist.Close();

        AssessmentUtils.Functions.Notepad(cInfo);
        return XSharp.__Usual._NIL;
    }

    public virtual XSharp.__Usual Evidencia_poplatníkov_Kontrola_predpisov(params XSharp.__Usual[] args)
    {
        AssessmentUtils.Functions.OZT("Upozornenie", "Kontrola predpisov nie je aktívna");
        return XSharp.__Usual._NIL;
    }
}
