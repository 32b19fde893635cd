/*
 * Handles the taxpayer edit window's buttons and its lookup in a central address register. btnOK
 * runs optional checks, then saves through NovyPoplatnik or ZmenaPoplatnika depending on the
 * action code in pAKCIA. ButtonClick switches the form between a natural-person layout and a
 * legal-entity layout when PRAV is clicked. HladajCentralAdress builds a SQL query from the typed
 * identifier, name and address, runs it, and returns "go", "found" or "return". The flag P_IDCA is
 * shared between calls: once it is set, later lookups return "found" straight away without
 * querying again.
 */
using System;
using XSharp;
using VO;
using static Global.Functions;

public partial class WinEdit : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnOK(params XSharp.__Usual[] args)
    {
        // The variable symbol check applies only when G_VERSION equals the literal "Dralatix" and
        // the first element of G_FORMAT_BEZ_ROK, lowercased, equals "zmluvybp1"; in every other
        // case s is false.
        bool s;
        if (XSharp.RT.Functions.__StringEquals(G_VERSION, "Dralatix"))
        {
            s = XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)G_FORMAT_BEZ_ROK[0]), "zmluvybp1");
        }
        else
        {
            s = false;
        }
        if (s)
        {
            // Warns only when the trimmed value has 1 to 9 characters, so an empty value passes
            // without a warning. The warning does not stop the save that follows.
            if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCdatum_podania.Value)) > 0 && XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCdatum_podania.Value)) < 10)
            {
                UTILDZN.Functions.OZT("Upozornenie", "Zadaný variabilný symbol má menej ako 10 znakov");
            }
        }

        // Asks for confirmation only when the feature is on, a previous IDGovis exists and the
        // field now holds a different value. Answering no returns before any save.
        if (G_Govis && !XSharp.RT.Functions.Empty(P_IDGovis) && XSharp.__Usual.__InexactNotEquals(P_IDGovis, oDCIDGovis.Value))
        {
            if (!(bool)UTILDZN.Functions.OznamOtazka("Upozornenie", "Chceš naozaj zmenu IDGovis ?"))
            {
                return this;
            }
        }
        // New ("N") and copied ("K") records are both saved as new taxpayers, and edited ("E")
        // records go through ZmenaPoplatnika. Each of these paths then moves focus back to the
        // list window. Any other action code saves nothing and returns the window itself.
        if (pAKCIA == "N") //nový
        {
            NovyPoplatnik();
            XSharp.RT.Functions.Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);
            return XSharp.__Usual._NIL;
        }
        else if (pAKCIA == "K") //kopírovaný
        {
            NovyPoplatnik();
            XSharp.RT.Functions.Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);
            return XSharp.__Usual._NIL;
        }
        else if (pAKCIA == "E") //zmena
        {
            ZmenaPoplatnika();
            XSharp.RT.Functions.Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);
            return XSharp.__Usual._NIL;
        }
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnOpustit(params XSharp.__Usual[] args)
    {
        // Closes the window first, then gives focus back to the list window and shows the
        // documents info.
        this.EndWindow(true);
        XSharp.RT.Functions.Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);
        UTILDZN.Functions.InfoDokladyShow();
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override XSharp.__Usual ButtonClick(params XSharp.__Usual[] args)
    {
        // The event arrives as the first Clipper-style argument. A missing or null argument
        // becomes NIL.
        XSharp.__Usual oControlEvent = (args == null || args.Length < 1) ? XSharp.__Usual._NIL : args[0];
        VO.Control oControl;
        string cRC = "";
        if (XSharp.__Usual.ToObject(oControlEvent) != null)
        {
            oControl = (VO.Control)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControlEvent), "Control"));
        }
        else
        {
            oControl = null;
        }
        // Clicks on CHKDP2006 return before the base handler runs, so that checkbox gets none of
        // the default DataWindow click handling.
        if (oControl.Name == "CHKDP2006")
        {
            return XSharp.__Usual._NIL;
        }
        base.ButtonClick(oControlEvent);
        if (oControl.Name == "PRAV")
        {
            // Keeps the current identifier before the picture mask is changed, so that it can be
            // written back after the change.
            cRC = (string)(BirthNumberEdit.Value != XSharp.__Usual._NIL ? BirthNumberEdit.Value : (XSharp.__Usual)"");
            if ((bool)oDCprav.Value)
            {
                // For a legal entity the mask becomes ten digits with no separator, and any slash
                // is stripped from the kept value. For example, "123456/7890" becomes
                // "1234567890". The mask and the slash are changed only when G_RC_LOMITKO is set.
                if (G_RC_LOMITKO)
                {
                    BirthNumberEdit.Picture = "@R 9999999999";
                }
                BirthNumberEdit.Value = cRC; //toto je preto, lebo pri zmene mask.picture sa RC stratí
                if (G_RC_LOMITKO)
                {
                    BirthNumberEdit.Value = XSharp.RT.Functions.StrTran(BirthNumberEdit.Value, "/", ""); //toto je preto, lebo pri zmene mask.picture sa RC stratí
                }
                // Relabels the address group and the name caption for a company. It shows the
                // legal-form field, hides the first-name, title and sole-trader fields, and the
                // identifier caption becomes IČO.
                oDCtheGroupBox1.Value = "Sídlo";
                oDCtheFixedText3.Value = "Obchodné meno";
                oTPPRECHBYDLISKO.HideShowPolia(true);
                oDCtheFixedText4.Hide();
                oDCtheFixedText5.Hide();
                oDCtheFixedText12.Show();
                oDCpravna_forma.Show();
                oDCMeno.Hide();
                oDCtitul.Hide();
                oDCtxtFOfirma.Hide();
                oDCFOfirma.Hide();
                oDCFOico.Hide();
                oDCtxtFOico.Hide();
                RcCaptionLabel.Value = "IČO";
            }
            else
            {
                // Unchecking PRAV restores the slashed birth-number mask and every person-only
                // field. It also undoes the label changes made above, so the two branches must
                // stay mirror images.
                if (G_RC_LOMITKO)
                {
                    BirthNumberEdit.Picture = "@R 999999/9999";
                }
                BirthNumberEdit.Value = cRC; //toto je preto, lebo pri zmene mask.picture sa RC stratí
                oDCtheGroupBox1.Value = "Bydlisko";
                oDCtheFixedText3.Value = "Priezvisko";
                oDCMeno.Show();
                oDCtitul.Show();
                oDCtheFixedText4.Show();
                oDCtheFixedText5.Show();
                oDCtheFixedText12.Hide();
                oDCpravna_forma.Hide();
                oDCtxtFOfirma.Show();
                oDCFOfirma.Show();
                oDCFOico.Show();
                oDCtxtFOico.Show();
                RcCaptionLabel.Value = "Rodné číslo";
                oTPPRECHBYDLISKO.HideShowPolia(false);
            }
        }
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "podkial" })]
    public virtual XSharp.__Usual HladajCentralAdress(params XSharp.__Usual[] args)
    {
        string cSql = "";
        string cRC = "";
        string cPriezvisko = "";
        VO.SQLSelect oSel;
        ZoznamPopl oZoznamPopl;
        // The lookup runs only for new records while G_CA is on; copies, edits and a disabled
        // feature get "go" without any query.
        if (G_CA && pAKCIA == "N")
        {
        }
        else
        {
            return "go";
        }
        // Once a central record has been chosen or the choice finished, P_IDCA stays true and
        // stops repeated lookups.
        if (P_IDCA)
        {
            return "found";
        }
        cRC = XSharp.Core.Functions.AllTrim((string)BirthNumberEdit.CurrentText);
        cPriezvisko = XSharp.Core.Functions.AllTrim((string)oDCPriezvisko.CurrentText);
        oInfoOkno.info("Hľadám v Centrálnom číselníku", cRC);
        if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
        {
            // Both FROM strings end in a space, and the WHERE clauses below that start with
            // "where" and no leading space rely on it.
            cSql = "Select * from " + SQL_UCTZDROJ + ".DBO.Adresar A," + SQL_UCTZDROJ + ".DBO.KIRT K ";
        }
        else
        {
            cSql = "Select * from " + SQL_UCTZDROJ + ".DBO.Adresar ";
        }
        if (!(bool)oDCprav.Value)
        {
            // For a person, a typed birth number is matched in two pieces: characters 1-6 against
            // the first six of rodcis, and four characters against positions 8-11. With
            // G_RC_LOMITKO the input "123456/7890" gives "123456" and SubStr(cRC, 8, 4) = "7890".
            // Without it, "1234567890" gives "7890" from position 7. A lone "/" counts as empty
            // and falls through to the name search.
            if (XSharp.RT.Functions.Len(cRC) > 0 && cRC != "/")
            {
                cSql = cSql + " where substring(rodcis,1,6)='" + SqlText(XSharp.RT.Functions.SubStr(cRC, 1, 6)) + "'";
                cSql = cSql + " and ltrim(substring(rodcis,8,4))='" + SqlText(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(cRC, !G_RC_LOMITKO ? 7 : 8, 4))) + "'";
            }
            else
            {
                // With no usable birth number the search is by surname prefix, with first name,
                // street and house number added only when they are filled in.
                cSql = cSql + "where priezvisko LIKE '";
                cSql = cSql + SqlText(cPriezvisko) + "%'";
                if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCMeno.CurrentText)) != 0)
                {
                    cSql = cSql + " AND rtrim(ltrim(meno)) LIKE '";
                    cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCMeno.CurrentText)) + "%'";
                }
                // With G_CISULIC the street and the house number are matched as separate prefixes.
                // Otherwise they are joined into one pattern: street "Hlavná" and number "12" give
                // LIKE 'Hlavná 12%'. An empty number still leaves "Hlavná %", which requires a
                // space after the street.
                if (G_CISULIC)
                {
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) != 0)
                    {
                        // In GDPR mode the street column is ubc instead of ulica_bc.
                        if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                        {
                            cSql = cSql + " AND ubc LIKE '";
                        }
                        else
                        {
                            cSql = cSql + " AND ulica_bc LIKE '";
                        }
                        cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) + "%'";
                    }
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) != 0)
                    {
                        cSql = cSql + " AND rtrim(ltrim(cislo_or)) LIKE '";
                        cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) + "%'";
                    }
                }
                else
                {
                    if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) != 0)
                    {
                        if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                        {
                            cSql = cSql + " AND rtrim(ubc)+' '+rtrim(ltrim(cislo_or)) LIKE '";
                        }
                        else
                        {
                            cSql = cSql + " AND rtrim(ulica_bc)+' '+rtrim(ltrim(cislo_or)) LIKE '";
                        }
                        cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) + " " + SqlText(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) + "%'";
                    }
                }
            }
            // Limits persons to druh 'F'. In GDPR mode it adds the join condition that ties KIRT
            // rows to Adresar rows; without it the two-table FROM would pair every row with every
            // other row.
            cSql = cSql + " and druh='F'";
            if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
            {
                cSql = cSql + " and k.kiri=a.id_adr*3";
            }
        }
        else
        {
            if ((bool)oDCprav.Value)
            {
                // For a company the identifier is matched exactly against ICO_ORG. The first three
                // characters of the name and of the street then narrow the match when they are
                // filled in.
                if (XSharp.RT.Functions.Len(cRC) != 0)
                {
                    cSql = cSql + " where rtrim(ltrim(ICO_ORG))='" + SqlText(cRC) + "'";
                    if (!XSharp.RT.Functions.Empty(cPriezvisko))
                    {
                        cSql = cSql + " and left(nazfir1,3)='" + SqlText(XSharp.Core.Functions.Left(cPriezvisko, 3)) + "'";
                    }
                    if (!XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)))
                    {
                        cSql = cSql + " and left(ulica_bc,3)='" + SqlText(XSharp.Core.Functions.Left(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText), 3)) + "'";
                    }
                }
                else
                {
                    // Without an IČO, companies are searched by name prefix in nazfir1, with
                    // street and number handled the same way as for persons.
                    cSql = cSql + "where nazfir1 LIKE '";
                    cSql = cSql + SqlText(cPriezvisko) + "%'";
                    if (G_CISULIC)
                    {
                        if (!XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)))
                        {
                            if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                            {
                                cSql = cSql + " AND ubc LIKE '";
                            }
                            else
                            {
                                cSql = cSql + " AND ulica_bc LIKE '";
                            }
                            cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) + "%'";
                        }
                        if (XSharp.RT.Functions.Len(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) != 0)
                        {
                            cSql = cSql + " AND rtrim(ltrim(cislo_or)) LIKE '";
                            cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) + "%'";
                        }
                    }
                    else
                    {
                        if (!XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)))
                        {
                            if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                            {
                                cSql = cSql + " AND rtrim(ubc)+' '+rtrim(ltrim(cislo_or)) LIKE '";
                            }
                            else
                            {
                                cSql = cSql + " AND rtrim(ulica_bc)+' '+rtrim(ltrim(cislo_or)) LIKE '";
                            }
                            cSql = cSql + SqlText(XSharp.Core.Functions.AllTrim((string)oDCulica.CurrentText)) + " " + SqlText(XSharp.Core.Functions.AllTrim((string)oDCcisul.CurrentText)) + "%'";
                        }
                    }
                }
                // Limits companies to druh 'P', with the same GDPR join condition as for persons.
                cSql = cSql + " and druh='P'";
                if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                {
                    cSql = cSql + " and k.kiri=a.id_adr*3";
                }
            }
        }
        oSel = new VO.SQLSelect(cSql, oSpojenie1);
        oSel.Execute();
        // A failed query hides the progress window and returns "return", which is distinct from
        // the "go" that means no match.
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSel))
        {
            oInfoOkno.Hide();
            return "return";
        }
        oInfoOkno.Hide();
        // BoF and EoF both true means the result is empty, so the edit continues as a fresh entry.
        if ((bool)oSel.BoF && (bool)oSel.EoF)
        {
            oSel.Close();
            return "go";
        }
        // With several matches the user picks one from a list window. G_PRIEZV is cleared first,
        // so if it is still empty after show, the lookup is treated as no pick. P_IDCA is still
        // set in that case, so the search is not offered again.
        if (oSel.RecCount > 1)
        {
            oSel.Close();
            G_PRIEZV = "";
            oZoznamPopl = new ZoznamPopl(oShellOkno, "central");
            XSharp.RT.Functions.Send(oZoznamPopl, "PridajListBoxyCentral", cSql, oDCprav.Value);
            XSharp.RT.Functions.IVarPut(oZoznamPopl, "Origin", new VO.Point(5, 20));
            XSharp.RT.Functions.Send(oZoznamPopl, "show");
            if (XSharp.RT.Functions.Empty(G_PRIEZV))
            {
                P_IDCA = true;
                return "go";
            }
            else
            {
                // Reloads only the chosen row by the E_ID_ADR read from the list window, with the
                // same GDPR join when that mode is on.
                if (XSharp.RT.Functions.__StringEquals(G_UCT_GDPR, "ANO"))
                {
                    cSql = "Select * from " + SQL_UCTZDROJ + ".DBO.Adresar A," + SQL_UCTZDROJ + ".DBO.KIRT K ";
                    cSql = cSql + " where id_adr=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oZoznamPopl, "E_ID_ADR")));
                    cSql = cSql + " and k.kiri=a.id_adr*3";
                }
                else
                {
                    cSql = "Select * from " + SQL_UCTZDROJ + ".DBO.Adresar ";
                    cSql = cSql + " where id_adr=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oZoznamPopl, "E_ID_ADR")));
                }
                oSel = new VO.SQLSelect(cSql, oSpojenie1);
                oSel.Execute();
                if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSel))
                {
                    oInfoOkno.Hide();
                    return "return";
                }
                // After the chosen record is taken over, the identifier, surname, first name and
                // street are disabled, so the data from the central register cannot be edited.
                this.NasielCentralAdress(oSel);
                oSel.Close();
                P_IDCA = true;
                BirthNumberEdit.Disable();
                oDCPriezvisko.Disable();
                oDCMeno.Disable();
                oDCulica.Disable();
                return "found";
            }
        }
        else
        {
            // NasielCentralAdress is evaluated as the second argument before the question is
            // shown, so it runs whatever the answer. Declining clears P_IDCA and the IDCA field,
            // so a later call will search again.
            if (!(bool)UTILDZN.Functions.OznamOtazka("Chceš doplniť poplatníka z centrálneho číselníka do tvojej evidencie poplatníkov?", this.NasielCentralAdress(oSel)))
            {
                oSel.Close();
                P_IDCA = false;
                oDCIDCA.Value = 0;
                return "go";
            }
            else
            {
                oSel.Close();
                P_IDCA = true;
                BirthNumberEdit.Disable();
                oDCPriezvisko.Disable();
                oDCMeno.Disable();
                oDCulica.Disable();
                return "found";
            }
        }
    }
}
