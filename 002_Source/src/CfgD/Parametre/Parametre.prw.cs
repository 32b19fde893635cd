/*
 * Sets up the parameters dialog once its controls exist. It first derives previous-year table and
 * format names from global settings. It then configures the read-only, GDPR and year-transfer
 * buttons from access flags, and copies global flags into checkboxes. When postal output is on, it
 * loads the postal defaults and register mark with SQL, then loads the KODY row that matches the
 * stored timestamp. A reported SQL error ends setup early, so controls configured after that point
 * keep their designed state.
 */
using System;
using System.Linq;
using XSharp;
using VO;


public partial class ParamOkno : VO.DialogWindow
{
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oParent", "uExtra" })]
    public override XSharp.__Usual PostInit(params XSharp.__Usual[] args)
    {
        VO.SQLSelect oSQLSelect1;
        string cSQLSelect1;
        string cSQLText;
        string cReg_plan_id;
        string cReg_znacka;
        string cIbaCitanie;
        string cPristupHviezdicka = "";
        uint nPristup;

        NastavPrevodNaDzn();

        NoticeText = "\r\nUpozornenie:Po prevode je nutný celkový prepočet";
        // Both conditions are built the same way from the previous year; for example, G_ROK_PREDCH
        // "2023" gives a_rok='2023'.
        P_OldRokPodmienkaNedopl = "a_rok" + "='" + EscapeSqlLiteral(Global.Functions.G_ROK_PREDCH) + "'";
        P_OldRokPodmienka = "a_rok" + "='" + EscapeSqlLiteral(Global.Functions.G_ROK_PREDCH) + "'";

        // StrTran replaces every occurrence of the current-year string with the previous year;
        // with G_ROK "2024" and G_ROK_PREDCH "2023", a name "abc2024" becomes "abc2023".
        P_FILE_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_FORMAT[0], Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);

        P_BYT_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBBYT, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);
        P_STAVBY_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBSTAVBY, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);
        P_POZEMKY_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBPOZEMKY, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);

        P_PES_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBPES, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);
        // The "sub_" prefix is added before the substitution, so only the year part of the
        // prefixed name is rewritten.
        P_SUB_PES_OLD = XSharp.RT.Functions.StrTran("sub_" + Global.Functions.G_DBPES, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);

        P_AUP_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBAUTPRED, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);
        P_SUB_AUP_OLD = XSharp.RT.Functions.StrTran("sub_" + Global.Functions.G_DBAUTPRED, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);

        P_AUN_OLD = XSharp.RT.Functions.StrTran(Global.Functions.G_DBAUTNEVYH, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);
        P_SUB_AUN_OLD = XSharp.RT.Functions.StrTran("sub_" + Global.Functions.G_DBAUTNEVYH, Global.Functions.G_ROK, Global.Functions.G_ROK_PREDCH);

        // The read-only flag for the current code is stored as text and is matched below against
        // the literal ".T.".
        cIbaCitanie = (string)UTILDZN.Functions.SelectValueString("kody", "IbaCitanie", Global.Functions.G_CCODE_podmienka);
        if (!XSharp.RT.Functions.Empty(Global.Functions.G_PRISTUPP))
        {
            // G_PRISTUPP and G_PRISTUPPCezHviezdicku are read as parallel arrays, and AScan
            // returns a 1-based position or 0 when absent; a code found at position 3 reads
            // element index 2.
            nPristup = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUPP, Global.Functions.CCODE);
            if (nPristup != 0)
            {
                cPristupHviezdicka = (string)Global.Functions.G_PRISTUPPCezHviezdicku[(int)nPristup - 1];
            }
        }

        // There are three button states: read-only forced by the code or by a "*" marker
        // (disabled, cannot be lifted), session currently read-only (enabled so it can be lifted),
        // and active work already allowed (disabled).
        if (XSharp.RT.Functions.__StringEquals(cIbaCitanie, ".T.") || XSharp.RT.Functions.__StringEquals(cPristupHviezdicka, "*"))
        {
            oCCbtnZrusCitanie.Caption = "Povolenie aktívnej práce nie je možné";
            oCCbtnZrusCitanie.Disable();
        }
        else if (Global.Functions.G_IbaCitanie)
        {
            oCCbtnZrusCitanie.Caption = "Povolenie aktívnej práce";
            oCCbtnZrusCitanie.Enable();
        }
        else
        {
            oCCbtnZrusCitanie.Caption = "Aktívna práca je povolená";
            oCCbtnZrusCitanie.Disable();
        }

        oCCbtnZrusCitanie.Show();

        // CCODE is lowercased before comparing, so the code match ignores case; system users get
        // only the forget and info buttons, while restore and test need the code match.
        if (Global.Functions.G_SYSTEM || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "welnozo"))
        {
            oCCbtnGDPRZabudnutie.Show();
        }
        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "welnozo"))
        {
            oCCbtnGDPRZabudnutieObnovenie.Show();
            oCCbtnGDPRTest.Show();
        }
        if (Global.Functions.G_SYSTEM || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "welnozo"))
        {
            oCCbtnGDPRinfo.Show();
        }

        // Years are compared numerically through Val, so the transfer buttons appear only when the
        // current year is at least G_ROK_LAST and the session is not read-only; for example,
        // "2024" against "2024" passes.
        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= XSharp.RT.Functions.Val(Global.Functions.G_ROK_LAST) &&
            !Global.Functions.G_IbaCitanie)
        {
            // At returns 0 when "pom_ind" is absent from the lowercased condition. The split
            // button also needs the version match and at least one of three things: no DANZNEHN, a
            // ROZDEL other than 2, or a first format inexactly equal to "ROZVOJ".
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") &&
                XSharp.Core.Functions.At("pom_ind", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0 &&
                (!Global.Functions.G_DANZNEHN || Global.Functions.G_ROZDEL != 2 || XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ROZVOJ")))
            {
                oCCbtnRozdelenieABC_2022.Show();
            }
            oCCbtnPrenosNedopl.Caption = "Prenos zostatkov z roku " + Global.Functions.G_ROK_PREDCH;
            oCCbtnKontrPrenosNedopl.Caption = "Kontrola prenosu zostatkov z roku " + Global.Functions.G_ROK_PREDCH;
        }
        else
        {
            // Otherwise the whole transfer and check group is hidden, including the split button.
            oCCbtnPrenosNedopl.Hide();
            oCCbtnKontrPrenosNedopl.Hide();
            oCCbtnKontrPrenosNedoplCezPorovnanieVymerov.Hide();
            oCCbtnKontrPrenosPredpis.Hide();
            oCCbtnPrenosPredpis.Hide();
            oCCbtnKontrPrenosPoznamka.Hide();
            oCCbtnKontrola_Prenos_E_skratka.Hide();
            oCCbtnRozdelenieABC_2022.Hide();
        }

        if (Global.Functions.G_PRIAMY_ZAPIS)
        {
            // In read-only mode the direct-write checkbox is not touched, and the user is only
            // told that direct writing is blocked.
            if (Global.Functions.G_IbaCitanie)
            {
                UTILDZN.Functions.OZT("Priamy zápis", "Priamy zápis je v režime Iba čítanie blokovaný");
            }
            else
            {
                oDCchkPriamy.Value = true;
            }
        }
        else
        {
            oDCchkPriamy.Value = false;
        }

        // Each of the following flags is copied one-to-one into its checkbox.
        if (Global.Functions.G_PAR_GENRPT)
        {
            GenerateReportCheck.Value = true;
        }
        else
        {
            GenerateReportCheck.Value = false;
        }
        if (Global.Functions.GZapniOZTT)
        {
            EnableOzttCheck.Value = true;
        }
        else
        {
            EnableOzttCheck.Value = false;
        }


        if (Global.Functions.GEuro)
        {
            oDCchkeurodual.Value = true;
        }
        else
        {
            oDCchkeurodual.Value = false;
        }

        if (Global.Functions.GKontrolaPrenosuNedoplatkov)
        {
            oDCchkKontrolaPrenosu.Value = true;
        }
        else
        {
            oDCchkKontrolaPrenosu.Value = false;
        }

        // Records the no-diacritics checkbox value as it stands when the dialog opens.
        WithoutDiacriticsSaved = (bool)oDCchkBezDiakrit.Value;

        // The two type checkboxes act as a pair, and any G_TYP other than 1 selects type 2.
        if (Global.Functions.G_TYP == 1)
        {
            oCCchktyp1.Value = true;
            oCCchktyp2.Value = false;
        }
        else
        {
            oCCchktyp2.Value = true;
            oCCchktyp1.Value = false;
        }

        oCCCPrepEnable.Value = Global.Functions.PAR_CPREPOCET;

        // Each disable box is set to the opposite of its enable box after the enable box is
        // assigned, so exactly one of the pair is checked; the same applies to the two pairs
        // below.
        if ((bool)oCCCPrepEnable.Value)
        {
            oCCCPrepDisable.Value = false;
        }
        else
        {
            oCCCPrepDisable.Value = true;
        }

        oCCPrenosFiltraEnable.Value = Global.Functions.PAR_PRENOS_FILTRA;

        if ((bool)oCCPrenosFiltraEnable.Value)
        {
            oCCPrenosFiltraDisable.Value = false;
        }
        else
        {
            oCCPrenosFiltraDisable.Value = true;
        }

        oCCCKopiaEnable.Value = Global.Functions.PAR_KOPIA_POPLATNIKA;

        if ((bool)oCCCKopiaEnable.Value)
        {
            oCCCKopiaDisable.Value = false;
        }
        else
        {
            oCCCKopiaDisable.Value = true;
        }


        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_KontrolaHesla, "iba_SQL"))
        {
            oCCbtnZmenaHesla.Hide();
        }

        if (Global.Functions.G_POSTA)
        {
            oDCspis.Value = Global.Functions.G_SPIS;
            // Every postal lookup filters on the current year. With DANZNEHN, ROZDEL 2 adds the
            // three property formats, and 31, 23 and 24 each add one format. Any other ROZDEL adds
            // no format clause.
            cSQLSelect1 = " a_rok='" + EscapeSqlLiteral(Global.Functions.G_ROK) + "'";

            if (Global.Functions.G_DANZNEHN)
            {
                if (Global.Functions.G_ROZDEL == 2)
                {
                    cSQLSelect1 = cSQLSelect1 + " and format in ('byty','stavby','pozemky')";
                }
                else if (Global.Functions.G_ROZDEL == 31)
                {
                    cSQLSelect1 = cSQLSelect1 + " and format='Pes'";
                }
                else if (Global.Functions.G_ROZDEL == 23)
                {
                    cSQLSelect1 = cSQLSelect1 + " and format='autpred'";
                }
                else if (Global.Functions.G_ROZDEL == 24)
                {
                    cSQLSelect1 = cSQLSelect1 + " and format='autnevyh'";
                }
            }
            else
            {
                cSQLSelect1 = cSQLSelect1 + " and FORmat='" + EscapeSqlLiteral(XSharp.RT.Functions.AsString(Global.Functions.G_FORMAT_BEZ_ROK[0])) + "'";
            }

            // The table is cispristup unless G_OPBK is "OPBK". The trimmed reg_plan_id then keys
            // the Znacka lookup in R_REG_PLAN of the database named by G_POSTA_DATABAZA.
            cReg_plan_id = XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString(
                !XSharp.RT.Functions.__StringEquals(Global.Functions.G_OPBK, "OPBK") ? "cispristup" : "cispristup_opbk",
                "reg_plan_id",
                cSQLSelect1));
            cReg_znacka = XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString(
                Global.Functions.G_POSTA_DATABAZA + ".dbo.R_REG_PLAN",
                "Znacka",
                "ID='" + EscapeSqlLiteral(cReg_plan_id) + "'"));
            oDCreg_plan_id.Value = cReg_plan_id;
            oDCreg_znacka.Value = cReg_znacka;

            cSQLText = "select * from preddef_posta";
            oSQLSelect1 = new VO.SQLSelect(cSQLText, Global.Functions.oSpojenie1);
            oSQLSelect1.Execute();

            // A reported select error returns at once, skipping the caption and KODY setup below.
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSQLSelect1))
            {
                return XSharp.__Usual._NIL;
            }

            // BoF and EoF both true means no rows. The fields are then cleared and both markers
            // get the literal text "NIL"; otherwise only the first row is read.
            if ((bool)oSQLSelect1.BoF && (bool)oSQLSelect1.EoF)
            {
                oDCTypZasielky.Value = "";
                oDCpostovne.Value = 0;
                oDCDruhMedia.Value = "";
                P_TypZasielky = "NIL";
                P_ActivePosta = "NIL";
            }
            else
            {
                // Reading the column only when FieldInfo reports it covers tables that lack
                // DRUHMEDIA.
                if (!XSharp.RT.Functions.IsNil(oSQLSelect1.FieldInfo(1, "DRUHMEDIA")))
                {
                    oDCDruhMedia.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._druhmedia));
                }
                oDCTypZasielky.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._typzasielky));
                oDCpostovne.Value = oSQLSelect1.FIELDGET(ControlSymbols._postovne);
                P_TypZasielky = (string)oDCTypZasielky.Value;
                // P_POSTOVNE is assigned only when a row exists.
                P_POSTOVNE = (XSharp.__Float)oDCpostovne.Value;
            }

            oSQLSelect1.Close();
        }
        else
        {
            // Without postal output, the file number, postage and document-type controls are
            // hidden.
            oDCspis.Hide();
            oDCtxtSpis.Hide();
            oDCpostovne.Hide();
            oDCtxtPostovne.Hide();
            oDCGroupBox10.Hide();
            oDCtxtTypDokumentu.Hide();
        }

        // The sanction interest date is shown and filled only outside DANZNEHN.
        if (Global.Functions.G_DANZNEHN)
        {
            oDCdatum_su.Hide();
            oDCtxtdatum_su.Hide();
        }
        else
        {
            oDCdatum_su.Value = Global.Functions.G_DATUM_SANKCNY_UROK;
        }

        // The caption suffix lists the formats in use plus the first G_INDKS entry; with
        // G_Telbetec only the three vehicle and dog formats are listed.
        if (Global.Functions.G_DANZNEHN)
        {
            if (Global.Functions.G_Telbetec)
            {
                Caption = Caption + ("   Formát:PES,AUTPRED,AUTNEVYH   KS:" + Global.Functions.G_INDKS[0]);
            }
            else
            {
                Caption = Caption + ("   Formát:BYT,STAVBY,POZEMKY,PES,AUTPRED,AUTNEVYH   KS:" + Global.Functions.G_INDKS[0]);
            }
        }
        else
        {
            Caption = Caption + ("   Formát:" + Global.Functions.G_FORMAT[0] + "   KS:" + Global.Functions.G_INDKS[0]);
        }


        // The KODY row is keyed by the stored timestamp; with no match, all code contact fields
        // and their edit button are hidden.
        cSQLText = "select * from KODY where tmst='" + EscapeSqlLiteral(Global.Functions.G_KODY_TMST) + "'";
        oSQLSelect1 = new VO.SQLSelect(cSQLText, Global.Functions.oSpojenie1);
        oSQLSelect1.Execute();

        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSQLSelect1))
        {
            return XSharp.__Usual._NIL;
        }

        if ((bool)oSQLSelect1.BoF && (bool)oSQLSelect1.EoF)
        {
            oDCKOD_POSTA.Hide();
            oDCKOMENTAR.Hide();
            oDCtelefon.Hide();
            oDCpriezvisko.Hide();
            oDCemail.Hide();
            oDCrozne.Hide();
            oCCbtnZmenaKody.Hide();
        }
        else
        {
            oDCKOD_POSTA.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._kod_posta));
            oDCKOMENTAR.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._komentar));
            oDCtelefon.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._telefon));
            // Surname and email are filled only when the PRIEZVISKO column exists and its value is
            // not NIL; otherwise both are blanked together.
            if (!XSharp.RT.Functions.IsNil(oSQLSelect1.FieldInfo(1, "PRIEZVISKO")) && !XSharp.RT.Functions.IsNil(oSQLSelect1.FIELDGET(ControlSymbols._priezvisko)))
            {
                oDCpriezvisko.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._priezvisko));
                oDCemail.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._email));
            }
            else
            {
                oDCpriezvisko.Value = "";
                oDCemail.Value = "";
            }
            oDCrozne.Value = XSharp.Core.Functions.AllTrim((string)oSQLSelect1.FIELDGET(ControlSymbols._rozne));
            oSQLSelect1.Close();
        }


        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Doubles each single quote so the value stays inside a quoted SQL literal, for example "a'b"
    /// becomes "a''b"; null is returned unchanged.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        // Every string literal built in PostInit passes through here before concatenation.
        return value == null ? value : value.Replace("'", "''");
    }
}
