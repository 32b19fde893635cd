/*
 * Lets the user set the post-registry defaults for fees: the spis (file number) linked to the
 * current fee type, the shipment type, postage, media type and registry-plan mark. When the
 * registry is not ISSAMO, btnDialogPosta hands spis selection to the O_DaP automation object and
 * does nothing more. Otherwise it shows DialogPosta, checks the entered values against tables in
 * the G_POSTA_DATABAZA database, and writes them to cispristup or cispristup_opbk, pristup and
 * preddef_posta. Each write is committed through oShellOkno, and the G_SPIS globals and the
 * window's controls are updated to match. The other handlers reveal the hidden admin buttons, turn
 * on the Tlaclib flag, and show a help panel.
 */
using System;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using static Utilities.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ParamOkno
{
    /// <summary>
    /// Runs the whole post-settings flow, and stops at the first failed check. Writes made before
    /// that point stay committed. It returns NIL when the dialog is cancelled or a statement fails,
    /// and this in every other case.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnDialogPosta(params __Usual[] u)
    {
        object oDialog;
        string E_TypZasielky = "";
        string SQL = "";
        string cE_Postovne = "";
        string cE_DruhMedia = "";
        string cE_REG_ZNACKA = "";
        string cE_REG_ID = "";
        string cE_Registratura = "";
        string SQLW = "";
        int lSelectSpisCisPristup = 0;
        int lSelectSpisPristup = 0;
        __Float E_Postovne;

        object oResponse = __Usual.ToObject(RT.Send(RT.IVarGet(GOLEAutoObjectFenrevia, "O_DaP"), "CAVO_VratTypRegistratury"));
        // A nonzero ErrorCode only shows a message. Execution still goes on to the Result_String
        // test below.
        if (__Usual.__InexactNotEquals(RT.IVarGet(oResponse, "ErrorCode"), 0))
        {
            OZT("Chyba GOLEAutoObjectFenrevia:O_DaP:CAVO_VratTypRegistratury()", "oResponse:ErrorMessage:" + Core.AllTrim((string)RT.IVarGet(oResponse, "ErrorMessage")));
        }

        if (Core.Upper((string)RT.IVarGet(oResponse, "Result_String")) != "ISSAMO")
        {
            // Passes the login code, the numeric year, KSYMBOL and ROZDEL. The method returns this
            // whatever the call's outcome, and no local tables are touched on this path.
            oResponse = __Usual.ToObject(RT.Send(RT.IVarGet(GOLEAutoObjectFenrevia, "O_DaP"), "CAVO_Registratura_VyberSpis", SQL_KOD_LOGIN, RT.Val(G_ROK), G_KSYMBOL, G_ROZDEL));
            if (__Usual.__InexactNotEquals(RT.IVarGet(oResponse, "ErrorCode"), 0))
            {
                OZT("Vyber spis", Core.AllTrim((string)RT.IVarGet(oResponse, "ErrorMessage")));
            }
            return this;
        }

        if (RT.Empty(G_POSTA_DATABAZA))
        {
            OZT("Chyba", "Nenastavená registratúra.");
            return this;
        }

        oDialog = new DialogPosta(this, "ParamOkno");
        RT.IVarPut(oDialog, "Origin", new VO.Point(70, 65));
        RT.Send(oDialog, "Show");

        // The value "Návrat" in E_TypZasielky signals that the dialog was cancelled. In that case
        // nothing is validated or written.
        if (__Usual.__InexactEquals(RT.IVarGet(oDialog, "E_TypZasielky"), "Návrat"))
        {
            return __Usual._NIL;
        }

        E_TypZasielky = Core.AllTrim((string)RT.IVarGet(oDialog, "E_TypZasielky"));
        E_Postovne = (__Float)RT.IVarGet(oDialog, "E_Postovne");
        // Str formats the value to width 8 with two decimals. StrTran then swaps any comma for a
        // dot so the value works as an SQL numeric literal; for example 12,5 becomes "   12.50".
        cE_Postovne = RT.StrTran(RT.Str(E_Postovne, 8, 2), ",", ".");
        cE_DruhMedia = Core.AllTrim((string)RT.IVarGet(oDialog, "E_DruhMedia"));
        cE_REG_ID = Core.AllTrim((string)RT.IVarGet(oDialog, "E_REG_ID"));
        cE_REG_ZNACKA = Core.AllTrim((string)RT.IVarGet(oDialog, "E_REG_ZNACKA"));

        lSelectSpisCisPristup = (int)RT.IVarGet(oDialog, "E_spis_cispristup");
        lSelectSpisPristup = (int)RT.IVarGet(oDialog, "E_spis_pristup");

        // RT.Empty is true for an int 0, so 0 means no spis number was entered. A nonzero number
        // must exist in R_SPIS for the current G_ROK before anything is written.
        if (!RT.Empty(lSelectSpisCisPristup))
        {
            if (__Usual.__InexactEquals(SelectPocet(G_POSTA_DATABAZA + ".DBO.R_SPIS", "ROK_DENNIK=" + G_ROK + " and EVC_ROK = " + Core.AllTrim(RT.Str(lSelectSpisCisPristup))), 0))
            {
                OZT(Core.AllTrim(RT.Str(lSelectSpisCisPristup)), "Zadané číslo spisu v CISPRISTUP " + Core.AllTrim(RT.Str(lSelectSpisCisPristup)) + " neexistuje v Registratúre");
                return this;
            }
        }

        if (!RT.Empty(lSelectSpisPristup))
        {
            if (__Usual.__InexactEquals(SelectPocet(G_POSTA_DATABAZA + ".DBO.R_SPIS", "ROK_DENNIK=" + G_ROK + " and EVC_ROK = " + Core.AllTrim(RT.Str(lSelectSpisPristup))), 0))
            {
                OZT(Core.AllTrim(RT.Str(lSelectSpisPristup)), "Zadané číslo spisu  v PRISTUP " + Core.AllTrim(RT.Str(lSelectSpisPristup)) + "neexistuje v Registratúre");
                return this;
            }
        }

        // aktualizuje tabulku CISPRISTUP aby spis vypisoval to co pouziva Danzneh
        cE_Registratura = G_RokPodmienka;

        // Builds the WHERE filter that picks the cispristup rows for the current fee. Under
        // G_DANZNEHN, ROZDEL values 2, 31, 23 and 24 map to fixed format values, and any other
        // ROZDEL keeps only the year condition. Otherwise the first element of G_FORMAT_BEZ_ROK is
        // used.
        if (G_DANZNEHN)
        {
            if (G_ROZDEL == 2)
            {
                cE_Registratura = cE_Registratura + " and format in ('byty','stavby','pozemky')";
            }
            else if (G_ROZDEL == 31)
            {
                cE_Registratura = cE_Registratura + " and format='Pes'";
            }
            else if (G_ROZDEL == 23)
            {
                cE_Registratura = cE_Registratura + " and format='autpred'";
            }
            else if (G_ROZDEL == 24)
            {
                cE_Registratura = cE_Registratura + " and format='autnevyh'";
            }
        }
        else
        {
            cE_Registratura = (string)(cE_Registratura + " and FORmat='" + G_FORMAT_BEZ_ROK[0] + "'");
        }
        // Limits the pristup update to the row for the current SQL_KOD, the POPLATKY program and
        // the first element of G_PRISTUP.
        SQLW = (string)(" kod='" + SQL_KOD + "' and program='POPLATKY' and pristup='" + G_PRISTUP[0] + "'");

        // A CISPRISTUP spis takes priority over a PRISTUP spis. Writing it also resets pristup's
        // spis to 0, so only one table carries a nonzero value, and G_SPIS mirrors whichever one
        // was kept.
        if (!RT.Empty(lSelectSpisCisPristup))
        {
            if (G_OPBK == "OPBK")
            {
                UpdateTable("cispristup_opbk", "spis=" + Core.AllTrim(RT.Str(lSelectSpisCisPristup)), cE_Registratura, true);
            }
            else
            {
                UpdateTable("cispristup", "spis=" + Core.AllTrim(RT.Str(lSelectSpisCisPristup)), cE_Registratura, true);
            }
            UpdateTable("pristup", "spis=0", SQLW, true);
            G_SPIS_CISPRISTUP = lSelectSpisCisPristup;
            G_SPIS_PRISTUP = 0;
            G_SPIS = G_SPIS_CISPRISTUP;
        }
        else
        {
            if (!RT.Empty(lSelectSpisPristup))
            {
                UpdateTable("pristup", "spis=" + Core.AllTrim(RT.Str(lSelectSpisPristup)), SQLW, true);
                G_SPIS_PRISTUP = lSelectSpisPristup;
                G_SPIS_CISPRISTUP = 0;
                G_SPIS = G_SPIS_PRISTUP;
            }
            else
            {
                UpdateTable("pristup", "spis=0", SQLW, true);
                G_SPIS_PRISTUP = 0;
                // When neither number was entered, pristup is cleared and the spis already stored
                // in cispristup is read. If that value is positive, the user chooses whether to
                // keep it or reset it to 0.
                lSelectSpisCisPristup = (int)SelectValueNumeric(G_OPBK == "OPBK" ? "cispristup_opbk" : "cispristup", "spis", cE_Registratura);
                if (lSelectSpisCisPristup > 0)
                {
                    if ((bool)OznamOtazka("Otázka",
                        "v CISPRISTUP je pre poplatok " + G_FORMAT[0] + " zadaná hodnota spisu " + Core.AllTrim(RT.Str(lSelectSpisCisPristup)) + " ,chceš ju zachovať ?"))
                    {
                        G_SPIS_CISPRISTUP = lSelectSpisCisPristup;
                        G_SPIS = G_SPIS_CISPRISTUP;
                    }
                    else
                    {
                        if (G_OPBK == "OPBK")
                        {
                            UpdateTable("cispristup_opbk", "spis=0", cE_Registratura, true);
                        }
                        else
                        {
                            UpdateTable("cispristup", "spis=0", cE_Registratura, true);
                        }
                        G_SPIS_CISPRISTUP = 0;
                        G_SPIS = 0;
                    }
                }
                else
                {
                    G_SPIS_CISPRISTUP = 0;
                    G_SPIS = 0;
                }
            }
        }

        if (!RT.Empty(E_TypZasielky))
        {
            // The shipment type is checked only after the spis updates above. A type not found in
            // TypZasielky returns early, but those updates stay in place.
            if (__Usual.__InexactEquals(SelectPocet(G_POSTA_DATABAZA + ".DBO.TypZasielky", "VALUE = '" + SqlText(E_TypZasielky) + "'"), 0))
            {
                OZT(E_TypZasielky, "Zadaný typ zásielky neexistuje");
                return this;
            }
        }

        // aktualizuj nastavenia pomocnej tabulky
        if ((int)SelectPocet("Preddef_posta") == 0)
        {
            // An empty preddef_posta gets a single row with 0 in its first column. When rows
            // exist, the update has no WHERE clause and so rewrites every row.
            SQL = "insert into preddef_posta values(0,'" + SqlText(E_TypZasielky) + "'," + cE_Postovne + ",'" + SqlText(cE_DruhMedia) + "')";
        }
        else
        {
            SQL = "update preddef_posta set TypZasielky='" + SqlText(E_TypZasielky) + "',postovne=" + cE_Postovne;
            SQL = SQL + ",DruhMedia='" + SqlText(cE_DruhMedia) + "'";
        }

        // A failed statement rolls back and returns NIL, which skips the reg_plan_id update and
        // leaves the controls unchanged.
        if (!(bool)RT.Send(oShellOkno, "StmtExec", SQL)) // nastavil issamo DruhMedia postovne v preddefinovanych hodnotach
        {
            RT.Send(oShellOkno, "Rollback");
            return __Usual._NIL;
        }

        RT.Send(oShellOkno, "Commit");

        // An empty registry mark stores plan ID "0". A mark that is given but not found in
        // R_REG_PLAN shows a warning and returns before reg_plan_id is written.
        if (RT.Empty(cE_REG_ZNACKA))
        {
            cE_REG_ID = "0";
        }
        else
        {
            cE_REG_ID = Core.AllTrim((string)SelectValueString(G_POSTA_DATABAZA + ".dbo.R_REG_PLAN", "ID", "znacka='" + SqlText(Core.AllTrim(cE_REG_ZNACKA)) + "'"));
            if (RT.Empty(cE_REG_ID))
            {
                cE_REG_ID = "0";
                OZT("Upozornenie", "Reg.značka " + Core.AllTrim(cE_REG_ZNACKA) + " sa nenašla");
                return this;
            }
        }

        // Uses the same table choice and format filter as cE_Registratura, but selects the year by
        // a_rok = G_ROK instead of G_RokPodmienka.
        if (G_OPBK == "OPBK")
        {
            SQLW = "update cispristup_opbk set reg_plan_id='" + SqlText(cE_REG_ID) + "' where a_rok='" + G_ROK + "'";
        }
        else
        {
            SQLW = "update cispristup set reg_plan_id='" + SqlText(cE_REG_ID) + "' where a_rok='" + G_ROK + "'";
        }

        if (G_DANZNEHN)
        {
            if (G_ROZDEL == 2)
            {
                SQLW = SQLW + " and format in ('byty','stavby','pozemky')";
            }
            else if (G_ROZDEL == 31)
            {
                SQLW = SQLW + " and format='Pes'";
            }
            else if (G_ROZDEL == 23)
            {
                SQLW = SQLW + " and format='autpred'";
            }
            else if (G_ROZDEL == 24)
            {
                SQLW = SQLW + " and format='autnevyh'";
            }
        }
        else
        {
            SQLW = (string)(SQLW + " and FORmat='" + G_FORMAT_BEZ_ROK[0] + "'");
        }

        if (!(bool)RT.Send(oShellOkno, "StmtExec", SQLW))
        {
            RT.Send(oShellOkno, "Rollback");
            return __Usual._NIL;
        }

        RT.Send(oShellOkno, "Commit");

        // Copies the saved values back into the window. Postage goes back through Val of the
        // dot-formatted string, so the control shows the two-decimal value that was stored.
        oDCTypZasielky.Value = E_TypZasielky;
        oDCDruhMedia.Value = cE_DruhMedia;
        oDCpostovne.Value = RT.Val(cE_Postovne);
        oDCspis.Value = G_SPIS;
        oDCreg_znacka.Value = cE_REG_ZNACKA;
        oDCreg_plan_id.Value = cE_REG_ID;
        return this;
    }

    /// <summary>
    /// Doubles each single quote so the text can sit inside an SQL string literal, and turns null
    /// into an empty string; for example O'Hara becomes O''Hara.
    /// </summary>
    private static string SqlText(string cText)
    {
        return cText == null ? "" : cText.Replace("'", "''");
    }

    /// <summary>
    /// Reveals the admin and maintenance controls, which stay hidden until this is pressed. The
    /// customer-command button gets its caption and appears only for the Zalmezo version. The
    /// year-transfer and missing-table buttons appear only when the open year G_ROK equals
    /// G_ROK_LAST.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEnable(params __Usual[] u)
    {
        oCCNastavE_SKRATKA.Show();
        oCCCreatePomTables.Show();
        oCCbtnEnableTlaclib.Show();
        oCCbtnPrivileg.Show();
        oCCbtnPrikazVS.Show();
        oCCbtnPrikazCelkPohlad.Show();
        oCCbtnPrikazFenrevia.Show();
        oDCMultiLinePrikaz.Show();
        oCCbtnDiakritika.Show();
        oCCbtnViewPredp.Show();
        oCCbtnViewPriloha.Show();
        oCCbtnTrigger.Show();
        oCCbtnZrusCitanie.Show();
        oCCbtnZrusKataster.Show();
        oCCbtnObnovKataster.Show();
        oCCbtnDeveloperMode.Show();
        oCCbtnCheckEmails.Show();
        if (G_VERSION == "Zalmezo")
        {
            oCCbtnPrikazZakaznik.Caption = "Príkaz zákazník";
            oCCbtnPrikazZakaznik.Show();
        }
        oCCbtnPrikazSQL.Show();
        oDCdatum_su.Show();
        oDCtxtdatum_su.Show();
        oCCbtnZrusBlokovanie.Show();
        oCCbtnTlaclib1.Show();
        if (G_ROK == G_ROK_LAST)
        {
            oCCbtnPrenosNedopl.Show();
            oCCbtnPrecislujPes.Show();
            oCCbtnPrenosPredpis.Show();
            oCCbtnMissingTabSelectInto.Show();
            oCCbtnMissingTabDrop.Show();
        }
        oCCbtn_PodrobnaKontrola.Show();

        return this;
    }

    /// <summary>
    /// Sets the global Tlaclib flag, then has oEvidOkno re-run EnabDisEvidOkno so its controls
    /// reflect the new flag.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnEnableTlaclib(params __Usual[] u)
    {
        G_EnableTlaclib = true;
        RT.Send(oEvidOkno, "EnabDisEvidOkno");

        return this;
    }

    /// <summary>
    /// Builds fixed help text about the conditions under which btnZrusCitanie can allow active work
    /// in old years. The text is never empty, so each call creates a new InfoPanel, stores it in
    /// oInfoPanel, fills it and shows it.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnHelp(params __Usual[] u)
    {
        string cTxt = "";

        cTxt = "btnZrusCitanie( ) CLASS ParamOkno" + "\r\n";
        cTxt = cTxt + "--------------------------------" + "\r\n";
        cTxt = cTxt + "Cieľom tlačítka je umožniť dočasnú aktívnu prácu v OLD rokoch." + "\r\n" + "\r\n";
        cTxt = cTxt + "  1.Nastavenie aktívnej práce je možné iba ak IbaCitanie bolo nastavené cez G_BLOKUJ_AKTIVNU_PRACU" + "\r\n";
        cTxt = cTxt + "  2.ak Nastavenie aktívnej práce nie je možné ak bolo IbaCitanie nastavené cez G_IbaCitanie_kody alebo " +
                " G_IbaCitanieCezHviezdicku = * - btnZrusCitanie by sa nemalo zobrazovať" + "\r\n";
        cTxt = cTxt + "  3.iný prípad by sa nemal vyskytnúť" + "\r\n";

        if (!RT.Empty(cTxt))
        {
            oInfoPanel = new InfoPanel(oShellOkno);
            RT.Send(oInfoPanel, "napln", "Help", cTxt);
            RT.Send(oInfoPanel, "Show");
        }
        return this;
    }
}
