/*
 * Creates a new taxpayer record from the values in this edit window. It first checks the input
 * and, in mode N, searches the existing registries for the person. It then lets the user pick a
 * free variable symbol and writes the record and its dependent rows through the shell window's
 * StmtExec. Every write from the main insert through the journal entry happens before a single
 * Commit, and any failed step sends Rollback and returns false. The chosen symbol is passed around
 * in the global G_RODCIS, and the timestamp from ZistiTimeStamp is the key for the follow-up
 * writes.
 */
using System;
using VO;
using XSharp;
using ISSAMO.Core.Mail;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class WinEdit : DataWindow
{
    /// <summary>
    /// Returns true when the record was created, or when the user chose in the search step to file
    /// the person from the overall registry. Returns false on any failed check, a cancelled symbol
    /// choice or a failed write. The params argument is never read.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual NovyPoplatnik(params __Usual[] f)
    {
        SQLSelect oSQLSelect;
        string cMaxRodcis, cSql, cOldButton;
        bool lOK;
        object oDialog;
        int nRodcis, nPovodnyRodcis;
        string cRcKataster;
        string cPriezvisko;
        string NAdpr, NAdzr, NAdvn, NAdll;
        string cFirma, cUlica, cPsc, cNazov, cMeno, cRodneCislo, cTitul, cUcKod;
        string cFax, cTelefon, cEmail, cPoznamka, cUcet, cIdca;

        // The surname or company name is required in every case; a blank value stops the method
        // before any query runs.
        if (Empty(AllTrim((string)oDCPriezvisko.Value)))
        {
            OZT("Chyba", "Nezadané priezvisko/obchodné meno firmy");
            return false;
        }

        // OverUlicu also checks the street entry, and its false result aborts before anything is
        // written.
        if (!OverUlicu())
        {
            return false;
        }

        // The email is checked only when chkDP2006 is ticked, and setting G_EMAILBEZKONTROLY
        // switches the check off even then.
        if (oDCchkDP2006.Value)
        {
            if (!EMail.IsEmailValid((string)oDCemail.Value) && !G_EMAILBEZKONTROLY)
            {
                OZT("Chyba", "Neplatný Email.");
                return false;
            }
        }

        // The birth number is checked only for non-legal persons (prav unticked) and only when it
        // holds more than the bare separator, so an empty entry or "/" alone passes unchecked.
        if (Len(AllTrim((string)BirthNumberEdit.CurrentText)) > 0 && AllTrim((string)BirthNumberEdit.CurrentText) != "/" && !(bool)oDCprav.Value)
        {
            if (!Poplatnik.Functions.KontrolaRC(BirthNumberEdit.CurrentText))
            {
                return false;
            }
        }

        // Each search returns the caption of the button the user pressed, and "return" means
        // cancel.
        if (__StringEquals(pAKCIA, "N"))
        {
            cOldButton = (string)HladajEvidPoplNovyPoplatnik("novy");
            if (__StringEquals(cOldButton, "Zaraď z celkovej evidencie"))
            {
                // Choosing to file from the overall registry closes the window with success, and
                // this method inserts nothing itself.
                EndWindow(true);
                return true;
            }
            else if (__StringEquals(cOldButton, "return"))
            {
                return false;
            }

            cOldButton = (string)HladajEvidObyv("novy");
            if (__StringEquals(cOldButton, "return"))
            {
                return false;
            }

            // The central address search runs only when the population search returned "go" and
            // G_CA is set.
            if (__StringEquals(cOldButton, "go") && G_CA)
            {
                cOldButton = (string)HladajCentralAdress("novy");
                if (__StringEquals(cOldButton, "return"))
                {
                    return false;
                }
            }
        }

        // Each pass proposes the current maximum symbol and lets the user accept or change it. The
        // loop repeats until a free number no larger than the proposal is chosen, or until the
        // dialog leaves G_RODCIS empty.
        while (true)
        {
            nRodcis = (int)ZistiMaxRodcis();
            cSql = "select rodcis from evidpopl where rodcis=" + Str(nRodcis);
            oSQLSelect = new SQLSelect(cSql, oSpojenie1);
            oSQLSelect.Execute();
            if (!ShowSelError_xide(false, false, oSQLSelect))
            {
                return false;
            }
            // The proposed maximum must not already exist. If it does, the counters named in the
            // message are out of step, and the method stops instead of looping.
            if ((bool)!oSQLSelect.BoF && (bool)!oSQLSelect.EoF)
            {
                OZT("Max. var.symbol " + AllTrim(Str(nRodcis, 6)) + " už existuje (chyba MAXPRAV, MAXFYZ, MAXDZN, MAXPOPL)", "");
                oSQLSelect.Close();
                return false;
            }
            oSQLSelect.Close();

            oDialog = new Dialog(this, "");
            // The dialog reports its choice through the global G_RODCIS, so the old value is saved
            // and G_RODCIS is zeroed first; if it is still empty after show, the user cancelled.
            nPovodnyRodcis = G_RODCIS;
            G_RODCIS = 0;
            Send(oDialog, "SetText", Str(nRodcis, 6));
            IVarPut(oDialog, "Origin", new Point(70, 65));
            Send(oDialog, "show");
            if (Empty(G_RODCIS))
            {
                break;
            }
            // Example: if 120 is proposed, entering 125 is refused and the loop proposes again,
            // while entering 100 goes on to the existence check.
            if (G_RODCIS > nRodcis)
            {
                OZT(AllTrim(Str(G_RODCIS)), "Nepovolený var.symbol - zadaný var.symbol je väčší ako ponúkaný max. var.symbol v Evidencii poplatníkov ");
                continue;
            }

            cSql = "select rodcis from evidpopl where rodcis=";
            cSql += Str(G_RODCIS);
            oSQLSelect = new SQLSelect(cSql, oSpojenie1);
            oSQLSelect.Execute();
            if (!ShowSelError_xide(false, false, oSQLSelect))
            {
                return false;
            }
            // A symbol that is already taken only warns and loops back, unlike the proposed
            // maximum above, which ends the method.
            if ((bool)!oSQLSelect.BoF && (bool)!oSQLSelect.EoF)
            {
                Send(oShellOkno, "WarningMessage", Str(G_RODCIS, 6), "Var.symbol už existuje");
                oSQLSelect.Close();
                continue;
            }
            else
            {
                oSQLSelect.Close();
                oSQLSelect = null;
                break;
            }
        }

        // Reached after a cancel: the previous G_RODCIS is put back before returning false.
        if (G_RODCIS == 0)
        {
            G_RODCIS = nPovodnyRodcis;
            return false;
        }

        // The timestamp becomes the tmst key of the new row. It is later passed to the
        // representative, email and journal writes and used by the final idca update.
        cMaxRodcis = (string)ZistiTimeStamp();
        if (Len(cMaxRodcis) == 0)
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        // With G_DANZNEHN, a state entered as SLOVENSKO or SR (trimmed, in any case) requires a
        // birth number or company ID, and "/" alone counts as empty.
        if (G_DANZNEHN)
        {
            if (__StringEquals(Upper(AllTrim((string)oDCstatt.Value)), "SLOVENSKO") || __StringEquals(Upper(AllTrim((string)oDCstatt.Value)), "SR"))
            {
                if (Empty(StrTran(BirthNumberEdit.Value, "/", "")))
                {
                    OZT("Chyba", "Nezadané rodné číslo/IČO");
                    Send(oShellOkno, "Rollback");
                    return false;
                }
            }
        }

        // The insert names no columns, so every value must appear in the table's column order;
        // adding, dropping or moving a value here shifts every later column.
        cSql = "insert into evidpopl Values ('";
        cSql += cMaxRodcis + "',";

        cSql += AllTrim(Str(G_RODCIS, 6)) + ",'";
        // For legal persons the surname, first name and title come from the oTPPRECHBYDLISKO tab.
        // Otherwise the first slot gets one space, name and title come from this window, and the
        // surname is written near the end of the row.
        if (oDCprav.Value)
        {
            cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("priezv"))) + "','";
            cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("sz_meno"))) + "','";
            cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("sz_titul"))) + "','";
        }
        else
        {
            cSql += " " + "','";
            cSql += SqlText(AllTrim((string)oDCMeno.CurrentText)) + "','";
            cSql += SqlText(AllTrim((string)oDCtitul.CurrentText)) + "','";
        }
        // Street and house number are joined with one space and cut to 40 characters, and the
        // state below is cut to 30.
        cSql += SqlText(SubStr(AllTrim((string)oDCulica.CurrentText) + " " + AllTrim((string)oDCcisul.CurrentText), 1, 40)) + "',";

        // The municipality and postal code are numeric and are written without quotes.
        cSql += AllTrim(Str(oDCObec.Value)) + ",";
        cSql += AllTrim(Str(PostalCodeEdit.Value)) + ",'";
        cSql += SqlText(AllTrim((string)CityEdit.CurrentText)) + "','";
        cSql += SqlText(SubStr(AllTrim((string)oDCstatt.CurrentText), 1, 30)) + "','";
        cSql += SqlText(AllTrim((string)oDCTelefon.CurrentText)) + "','";
        cSql += SqlText(AllTrim((string)oDCFax.CurrentText)) + "','";
        // The second address block comes from the ulicap, cisulp, obecp and related fields of the
        // oTPPRECHBYDLISKO tab.
        cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("ulicap")) + " " + AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("cisulp"))) + "',";

        cSql += AllTrim(Str(oTPPRECHBYDLISKO.VratHodnotuPola("obecp"))) + ",";
        cSql += AllTrim(Str(oTPPRECHBYDLISKO.VratHodnotuPola("pscp"))) + ",'";
        cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("nazovp"))) + "','";
        cSql += SqlText(SubStr(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("statp")), 1, 30)) + "','";
        cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("telefp"))) + "','";
        cSql += SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("faxp"))) + "','";
        cSql += SqlText(AllTrim((string)oDCPen_ust.CurrentText)) + "','";
        cSql += SqlText(AllTrim((string)oDCUcet.CurrentText)) + "','";
        cSql += SqlText(AllTrim((string)oDCNSKB.CurrentText)) + "','";
        cSql += SqlText(AllTrim((string)oDCpozn.CurrentText)) + "',";

        // When G_DAP_GDPR contains rcico, the birth number is wrapped in the Crypt function of the
        // database named by GCryptZdroj, so the server stores the function's result. Otherwise the
        // text is stored as entered.
        if (oDCprav.Value)
        {
            if (At("rcico", G_DAP_GDPR) > 0)
            {
                cSql += "[" + GCryptZdroj + "].[dbo].[Crypt]('" + SqlText(AllTrim((string)BirthNumberEdit.CurrentText)) + "',31),'";
            }
            else
            {
                cSql += "'" + SqlText(AllTrim((string)BirthNumberEdit.CurrentText)) + "'," + "'";
            }
        }
        else
        {
            if (At("rcico", G_DAP_GDPR) > 0)
            {
                cSql += "[" + GCryptZdroj + "].[dbo].[Crypt]('" + SqlText(AllTrim((string)BirthNumberEdit.CurrentText)) + "',31),'";
            }
            else
            {
                cSql += "'" + SqlText(AllTrim((string)BirthNumberEdit.CurrentText)) + "'," + "'";
            }
        }
        // Logical values are stored as the text .T. or .F. throughout this row.
        cSql += ((bool)oDCprav.Value ? ".T." : ".F.") + "','";
        // For one G_VERSION value, G_ROK is put in front of the index code; in all other versions
        // only the first element of G_INDKS is written.
        if (__StringEquals(G_VERSION, "Staré Mesto"))
        {
            cSql = (string)(cSql + (G_ROK + G_INDKS[0] + "','"));
        }
        else
        {
            cSql = (string)(cSql + (G_INDKS[0] + "','"));
        }
        cSql += SqlText(AllTrim((string)oDCPriezvisko.CurrentText)) + "'";

        // With G_KATASTER, a number made from the birth number or ID is stored. The slash is
        // removed; for non-legal persons only the first six digits are kept, and 5 is taken off
        // the third digit when it is 5 or more. Example: 855120/1234 becomes 8551201234, then
        // 855120, then 850120. Legal persons keep the full digit string, and an empty entry gives
        // 0.
        if (G_KATASTER)
        {
            cRcKataster = StrTran(AllTrim((string)BirthNumberEdit.CurrentText), "/", "");
            if (Empty(cRcKataster))
            {
                cSql += ",0";
            }
            else
            {
                if (!(bool)oDCprav.Value)
                {
                    cRcKataster = Left(cRcKataster, 6);
                    if (Val(SubStr(cRcKataster, 3, 1)) >= 5)
                    {
                        cRcKataster = SubStr(cRcKataster, 1, 2) + AllTrim(Str(Val(SubStr(cRcKataster, 3, 1)) - 5)) + SubStr(cRcKataster, 4, 3);
                    }
                }
                cSql += "," + AllTrim(Str(Val(cRcKataster)));
            }
        }
        else
        {
            cSql += ",0";
        }

        // The surname is written a second time with its diacritics removed.
        cSql += ",'" + SqlText(AllTrim((string)BezDiakrit(oDCPriezvisko.CurrentText))) + "'";
        cSql += ",'" + ((bool)oDCchkDP.Value ? ".T." : ".F.") + "'";
        // Val turns a non-numeric company ID into 0, and the legal form below keeps only its first
        // three characters.
        cSql += "," + AllTrim(Str(Val(AllTrim((string)oDCFOico.CurrentText))));
        cSql += ",'" + SqlText(AllTrim((string)oDCFOfirma.CurrentText)) + "'";
        cSql += ",'" + SqlText(Left(AllTrim((string)oDCpravna_forma.CurrentText), 3)) + "'";
        cSql += ",'" + SqlText(AllTrim((string)oTPPRECHBYDLISKO.VratHodnotuPola("postav_k_po"))) + "'";
        cSql += "," + AllTrim(Str(oDCpov_rodcis.Value)) + ",";
        cSql = (string)(cSql + (AllTrim(Str(oDCID_MCASTI.Value)) + ",'" + oDCdatum_podania.Value + "'"));

        // The pom_ind column gets a real value only for one G_VERSION, and only when G_PODMIENKA
        // mentions pom_ind and either G_DANZNEHN with G_ROZDEL 2 or the ROZVOJ format applies.
        // Every other case writes 0.
        if (__StringEquals(G_VERSION, "Velrifen") && At("pom_ind", Lower(G_PODMIENKA)) > 0)
        {
            if ((G_DANZNEHN && G_ROZDEL == 2) || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
            {
                cPriezvisko = Upper(AllTrim((string)oDCPriezvisko.CurrentText));
                NAdpr = "Kováčová";
                NAdzr = "Horáková";
                NAdvn = "Tóthová";
                NAdll = "Vargová";
                // Values 1 to 4 are each checked by Podmienka_Pom_ind against the upper-cased
                // surname. A failed check, or any other value, stops the method before the insert
                // is executed.
                if (__Usual.__InexactEquals(oDCpom_ind.Value, 1))
                {
                    if (!(bool)Podmienka_Pom_ind(cPriezvisko, 1, "NovyPoplatnik"))
                    {
                        OZT("Upozornenie", "Nový poplatník " + cPriezvisko + " nie je v povolenej oblasti pre " + NAdpr);
                        return false;
                    }
                }
                else if (__Usual.__InexactEquals(oDCpom_ind.Value, 2))
                {
                    if (!(bool)Podmienka_Pom_ind(cPriezvisko, 2, "NovyPoplatnik"))
                    {
                        OZT("Upozornenie", "Nový poplatník " + cPriezvisko + " nie je v povolenej oblasti pre " + NAdzr);
                        return false;
                    }
                }
                else if (__Usual.__InexactEquals(oDCpom_ind.Value, 3))
                {
                    if (!(bool)Podmienka_Pom_ind(cPriezvisko, 3, "NovyPoplatnik"))
                    {
                        OZT("Upozornenie", "Nový poplatník " + cPriezvisko + " nie je v povolenej oblasti pre " + NAdvn);
                        return false;
                    }
                }
                else if (__Usual.__InexactEquals(oDCpom_ind.Value, 4))
                {
                    if (!(bool)Podmienka_Pom_ind(cPriezvisko, 4, "NovyPoplatnik"))
                    {
                        OZT("Upozornenie", "Nový poplatník " + cPriezvisko + " nie je v povolenej oblasti pre " + NAdll);
                        return false;
                    }
                }
                else
                {
                    OZT("Chyba", "Neexistujúce POM_IND:" + AsString(oDCpom_ind.Value));
                    return false;
                }
                cSql += "," + AllTrim(Str(oDCpom_ind.Value));
            }
            else
            {
                cSql += ",0";
            }
        }
        else
        {
            cSql += ",0";
        }
        cSql += ",'" + ((bool)oDCchkDP2006.Value ? ".T." : ".F.") + "'";

        // P_ICODPH and G_FAKT_ADRESA each add empty placeholder values, so the number of values
        // written depends on these flags.
        if (P_ICODPH)
        {
            cSql += ",'',''";
        }
        if (G_FAKT_ADRESA)
        {
            cSql += ",''";
        }
        cSql += ",'" + SqlText(AllTrim((string)oDCIDGovis.Value)) + "'";
        // With G_CA the IDCA value is written as a number, and an empty value is written as 0;
        // without G_CA it is written as quoted text.
        if (G_CA)
        {
            cSql += "," + (!Empty(oDCIDCA.Value) ? AllTrim((string)oDCIDCA.Value) : "0");
        }
        else
        {
            cSql += ",'" + SqlText(AllTrim((string)oDCIDCA.Value)) + "'";
        }
        cSql += ",'" + SqlText(AllTrim((string)oDCrcmanzel.Value)) + "'";
        cSql += ",'" + ((bool)oDCchkZtp.Value ? ".T." : ".F.") + "'";
        // A ZTP date equal to the null date is written as ten spaces instead of the control's
        // text.
        cSql = (string)(cSql + (",'" + (!__Usual.__InexactEquals(oDCdatplatztp.Value, __Date.NullDate()) ? oDCdatplatztp.CurrentText : (__Usual)Space(10)) + "'"));

        cSql += ")";

        // From here on, every write happens before the Commit below, so a failure at any step
        // sends Rollback and returns false.
        lOK = (bool)Send(oShellOkno, "StmtExec", cSql);
        if (!lOK)
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        // CRIC receives the unencrypted birth number under the key G_RODCIS*1000-G_RODCIS; for
        // example, symbol 12 gives 11988.
        if (At("rcico", G_DAP_GDPR) > 0)
        {
            cSql = "insert into CRIC  values(";
            cSql += AllTrim(Str(G_RODCIS * 1000 - G_RODCIS)) + ",'";
            cSql += SqlText(AllTrim((string)BirthNumberEdit.CurrentText)) + "')\r\n";
            lOK = (bool)Send(oShellOkno, "StmtExec", cSql);
            if (!lOK)
            {
                Send(oShellOkno, "Rollback");
                return false;
            }
        }

        // Adds a row to the table named by G_DBESKRATKA. Its third value is the SecondaryEdit
        // choice only when both G_DANZNEHN and G_SYSTEM are set, and G_ROZDEL otherwise.
        cSql = "insert into " + G_DBESKRATKA + " values(";
        cSql += AllTrim(Str(G_RODCIS, 6));
        cSql = (string)(cSql + ",'" + G_INDKS[0] + "'");

        if (G_DANZNEHN)
        {
            if (G_SYSTEM)
            {
                cSql += "," + AllTrim(Str(SecondaryEdit.Value));
            }
            else
            {
                cSql += "," + AllTrim(Str(G_ROZDEL));
            }
        }
        else
        {
            cSql += "," + AllTrim(Str(G_ROZDEL));
        }

        cSql += ")";
        lOK = (bool)Send(oShellOkno, "StmtExec", cSql);
        if (!lOK)
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        // The note is written separately only when G_POZNAMKA is set and the note is not blank.
        if (G_POZNAMKA && !Empty(AllTrim((string)oDCpozn.CurrentText)))
        {
            if (!ZapisPoznamky(G_RODCIS, oDCpozn.CurrentText))
            {
                Send(oShellOkno, "Rollback");
                return false;
            }
        }

        // These helper writes run in every case, and a false result from any of them rolls the
        // record back.
        if (!ZapisFaktAdresa(G_RODCIS))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        if (!ZapisKatasterIco(G_RODCIS))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        if (!ZapisCRC(G_RODCIS, AllTrim((string)BirthNumberEdit.Value), oDCprav.Value))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        if (!oTPZASTUPCA.ZapisZastupcu(cMaxRodcis))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        if (!ZapisEmail(cMaxRodcis))
        {
            Send(oShellOkno, "Rollback");
            return false;
        }

        // The journal entry records the insert into evidpopl and is covered by the same Commit.
        Send(oShellOkno, "P_Zurnal", cMaxRodcis, CCODE, G_RODCIS, "N", "M", "evidpopl", 0);
        Send(oShellOkno, "Commit");

        // Runs after the commit, when G_CA is set and no address ID was entered. An address-book
        // entry is created from the window's fields, and its ID is stored on the new row, found by
        // its tmst; email and account code are passed empty.
        if (G_CA)
        {
            if (Empty(oDCIDCA.Value) || __Usual.__InexactEquals(oDCIDCA.Value, "0"))
            {
                cFirma = AllTrim((string)oDCFOfirma.CurrentText);
                cUlica = AllTrim((string)oDCulica.CurrentText) + " " + AllTrim((string)oDCcisul.CurrentText);
                cUlica = SubStr(cUlica, 1, 40);
                cPsc = (string)rightJustify(AllTrim(Str(PostalCodeEdit.Value)), 5, "0");
                cNazov = AllTrim((string)CityEdit.CurrentText);
                cPriezvisko = AllTrim((string)oDCPriezvisko.CurrentText);
                cMeno = AllTrim((string)oDCMeno.CurrentText);
                cRodneCislo = AllTrim((string)BirthNumberEdit.CurrentText);
                // A birth number without a slash is split after six characters, so 8501201234
                // becomes 850120/1234. Legal persons, entries of one character and entries that
                // already contain a slash are passed unchanged.
                if (!(bool)oDCprav.Value && Len(cRodneCislo) > 1 && At("/", cRodneCislo) == 0)
                {
                    cRodneCislo = SubStr(cRodneCislo, 1, 6) + "/" + SubStr(cRodneCislo, 7, 4);
                }
                cTitul = AllTrim((string)oDCtitul.CurrentText);
                cUcKod = "";
                cFax = AllTrim((string)oDCFax.CurrentText);
                cTelefon = AllTrim((string)oDCTelefon.CurrentText);
                cEmail = "";
                cPoznamka = AllTrim((string)oDCpozn.CurrentText);
                cUcet = AllTrim((string)oDCUcet.CurrentText);
                cIdca = (string)InsertAdresar(G_RODCIS, oDCprav.Value, cFirma, cUlica, cPsc, cNazov, cPriezvisko, cMeno, cRodneCislo, cTitul, cUcKod, cFax, cTelefon, cEmail, cPoznamka, cUcet, CCODE);
                // An empty ID ends the method with false, and the evidpopl row committed above
                // remains.
                if (Empty(cIdca))
                {
                    OZT("cHYBA", "Chyba pri inserte do ADRESAR");
                    return false;
                }
                cSql = "update evidpopl set idca=" + AllTrim(cIdca) + " where tmst='" + cMaxRodcis + "'";
                lOK = (bool)Send(oShellOkno, "StmtExec", cSql);
                if (!lOK)
                {
                    Send(oShellOkno, "Rollback");
                    return false;
                }
                // This second Commit covers only the idca update.
                Send(oShellOkno, "Commit");
            }
        }
        // The window is closed before the registry list is reopened, and the info window shown
        // meanwhile is hidden at the end.
        EndWindow(true);
        oInfoOkno.info("Zaraďujem do evidencie poplatníkov", AllTrim((string)oDCPriezvisko.CurrentText));
        // With G_IbaJeden and a surname index, G_PRIEZV is updated and the list is reopened with
        // the new symbol and surname. With any other index it is reopened without arguments.
        if (G_IbaJeden)
        {
            if (__StringEquals(PAR_INDEX, "priezv"))
            {
                G_PRIEZV = AllTrim((string)oDCPriezvisko.CurrentText);
                Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS, G_PRIEZV);
            }
            else
            {
                Send(oShellOkno, "ReOpenEvidOkno");
            }
        }
        else
        {
            Send(oShellOkno, "ReOpenEvidOkno", G_RODCIS, oDCPriezvisko.CurrentText);
        }
        oInfoOkno.Hide();

        return true;
    }
}
