/*
 * Copies the previous year's prescription rows (P_FILE_OLD) into the current fee table
 * G_FORMAT[0], after checking whether that transfer should run. PrevodyDoNovehoRokuPredpis is the
 * gatekeeper. It checks the read-only setting, whether cispristup already has blokuj='.T.' for the
 * fee, the calendar month and the year globals, and asks the user. It then hands off to one
 * per-type transfer method, passing its button flag on as the delete flag. All SQL runs through
 * oShellOkno via Send with StmtExec, Commit and Rollback. Setting blokuj='.T.' in cispristup is
 * the shared marker that later calls read to treat the transfer as done.
 */
using System;
using System.Linq;
using VO;
using XSharp;
using vs2012lib;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class ParamOkno : DialogWindow
{
    /// <summary>
    /// Returns false only when an SQL statement fails, after a rollback. Every other outcome
    /// returns true, including a refusal, a blocked transfer or a declined prompt.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pDelete" })]
    public virtual __Usual PrenosPredpisPOplatku(params __Usual[] args)
    {
        __Usual pDelete = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Usual shell = new __Usual((object)oShellOkno);
        string cText = "";
        int nPocet;
        bool lVymazat = false;
        string cAddWhere = "";

        // Rows whose tmst also appears in the old table count as already carried over. The same
        // condition is reused below to delete exactly those rows.
        cAddWhere = "tmst in (select tmst from " + P_FILE_OLD + ")";
        nPocet = (int)SelectPocet(G_FORMAT[0], cAddWhere);

        if (nPocet > 0)
        {
            // With pDelete set, an existing copy can be removed and the transfer repeated. Without
            // it, any existing copy blocks the transfer.
            if ((bool)pDelete)
            {
                if ((bool)OznamOtazka("Upozornenie", "Chceš naozaj vymazať prenesený predpis a opakovať prenos predpisu z " + P_FILE_OLD + " do " + G_FORMAT[0] + "?"))
                {
                    cText = (string)("delete from " + G_FORMAT[0] + " where " + cAddWhere);
                    if (!(bool)Send(shell, "StmtExec", cText))
                    {
                        Send(shell, "Rollback");
                        OZT("Chyba", cText);
                        return false;
                    }
                    // The user has already confirmed the repeat, so the first-time transfer prompt
                    // below is skipped.
                    lVymazat = true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                OZT("Upozornenie", G_FORMAT[0] + " obsahuje " + XSharp.Core.Functions.AllTrim(Str(nPocet)) + " záznamov, prenos je blokovaný");
                return true;
            }
        }

        // prenos
        if (!lVymazat)
        {
            // A declined first-time transfer offers to set the blokuj flag anyway, so the start-up
            // check stops asking.
            if (!(bool)OznamOtazka("Prevod " + P_FILE_OLD + " ešte nebol vykonaný",
                                   "Chceš prevod predpisu " + P_FILE_OLD + " z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?"))
            {
                if ((bool)OznamOtazka("Prevod predpisu",
                                      "Prevod predpisu z " + P_FILE_OLD + " do " + G_FORMAT[0] + " nepotvrdený" + "\r\n" + "\r\n" +
                                      "Chceš zrušiť kontrolu prevodu predpisu z roku " + G_ROK_PREDCH + " do roku " + G_ROK + " pri štarte programu ?"))
                {
                    // Single quotes in the format name are doubled so it stays a valid SQL string
                    // literal.
                    UpdateTable("cispristup", "blokuj='.T.'", G_RokPodmienka + " and format='" + ((string)G_FORMAT_BEZ_ROK[0] ?? "").Replace("'", "''") + "'", true);
                }

                return true;
            }
        }

        // Only rows with rodcis>0 are copied. The select * requires both tables to have the same
        // column layout.
        cText = (string)("insert into " + G_FORMAT[0] + " select * from " + P_FILE_OLD + "  where rodcis>0");

        if (!(bool)Send(shell, "StmtExec", cText))
        {
            ((Window)oInfoOkno).Hide();
            Send(shell, "Rollback");
            return false;
        }

        // The copied rows are committed before the blokuj marker is written, so a failure
        // afterwards does not undo them.
        Send(shell, "Commit");

        // Marks this fee's transfer as done for the year. PrevodyDoNovehoRokuPredpis reads this
        // flag to skip automatic runs.
        UpdateTable("cispristup", "blokuj='.T.'", G_RokPodmienka + " and format='" + ((string)G_FORMAT_BEZ_ROK[0] ?? "").Replace("'", "''") + "'", true);

        Send(shell, "Commit");

        // For ODPADY, od1 and do1 keep their first six characters and get G_ROK_LAST appended,
        // moving the stored period into the new year. Empty values are left alone because of the
        // Len(...)>0 condition.
        if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            // predpis na special zmena roka
            UpdateTable(G_FORMAT[0], "od1=left(od1,6)+'" + G_ROK_LAST + "'", "Len(od1)>0", true);
            UpdateTable(G_FORMAT[0], "do1=left(do1,6)+'" + G_ROK_LAST + "'", "Len(do1)>0", true);
        }
        else if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "HROBY"))
        {
            // The related year-suffixed tables are handled only when sysobjects has an object
            // named hroby_zoznam. The new-year table is emptied first, so a repeated transfer does
            // not duplicate rows.
            if (SelectPocet("sysobjects", "name='hroby_zoznam'") > 0)
            {
                // zmazanie z cielovej suvisiacej tabulky
                cText = "delete from hroby_zoznam" + G_ROK_LAST;
                if (!(bool)Send(shell, "StmtExec", cText))
                {
                    ((Window)oInfoOkno).Hide();
                    Send(shell, "Rollback");
                    return false;
                }
                Send(shell, "Commit");
                // Vytiahni data z suvisiacej tabulky
                cText = "insert into hroby_zoznam" + G_ROK_LAST + " select * from hroby_zoznam" + G_ROK_OLD;
                if (!(bool)Send(shell, "StmtExec", cText))
                {
                    ((Window)oInfoOkno).Hide();
                    Send(shell, "Rollback");
                    return false;
                }
                Send(shell, "Commit");
            }
        }

        // Notes are converted only on the plain first-time transfer, not when a deleted transfer
        // is being repeated.
        if (!(bool)pDelete)
        {
            Parametre.Functions.PrevodPoznamky();
        }

        // final actions

        Nastav_E_SKRATKA();

        // NoticeText is appended to the success message.
        OZT("Upozornenie", "Prenos predpisu z " + P_FILE_OLD + " do " + G_FORMAT[0] + " úspešne vykonaný" + NoticeText);
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pbtnPredpis" })]
    public virtual __Usual PrevodyDoNovehoRokuPredpis(params __Usual[] args)
    {
        // A missing argument becomes NIL and is turned into false below, which marks the call as
        // automatic rather than button-driven.
        __Usual pbtnPredpis = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        bool lOk = false;
        bool lThinkPrenosPredpisu = false;
        string cIbaCitanie = "";
        string cPoplatok = "";

        if (IsNil(pbtnPredpis))
        {
            pbtnPredpis = false;
        }

        // tento predpis sa neprenasa
        cIbaCitanie = (string)SelectValueString("kody", "IbaCitanie", G_CCODE_podmienka);
        // An empty IbaCitanie value counts as ".T.". With G_IbaCitanie set, the transfer is
        // therefore skipped unless kody holds some other value.
        if (Empty(cIbaCitanie))
        {
            cIbaCitanie = ".T.";
        }

        if (G_IbaCitanie)
        {
            if (cIbaCitanie == ".T.")
            {
                return true;
            }
        }

        // cPoplatok is the label used in messages and in the cispristup lookup. For G_DANZNEHN
        // with a G_ROZDEL other than 2, 31, 23 or 24 it stays empty.
        if (G_DANZNEHN)
        {
            if (G_ROZDEL == 2)
            {
                cPoplatok = "Daň z nehnuteľností";
            }
            else if (G_ROZDEL == 31)
            {
                cPoplatok = "Pes";
            }
            else if (G_ROZDEL == 23)
            {
                cPoplatok = "Automaty predajné";
            }
            else if (G_ROZDEL == 24)
            {
                cPoplatok = "Automaty nevýherné";
            }
        }
        else
        {
            cPoplatok = (string)G_FORMAT_BEZ_ROK[0];
        }

        // lOk becomes true when the cispristup row for this year and format has blokuj equal to
        // ".T.", meaning the transfer was already done.
        if (G_DANZNEHN)
        {
            if (G_ROZDEL == 2)
            {
                if (G_Telbetec)
                {
                    return true;
                }
                lOk = __Usual.__InexactEquals(SelectValueString("cispristup", "blokuj", G_RokPodmienka + " and format='BYT'"), ".T.");
            }
            else if (G_ROZDEL == 31)
            {
                lOk = __Usual.__InexactEquals(SelectValueString("cispristup", "blokuj", G_RokPodmienka + " and format='PES'"), ".T.");
            }
            else if (G_ROZDEL == 23)
            {
                lOk = __Usual.__InexactEquals(SelectValueString("cispristup", "blokuj", G_RokPodmienka + " and format='AUTPRED'"), ".T.");
            }
            else if (G_ROZDEL == 24)
            {
                lOk = __Usual.__InexactEquals(SelectValueString("cispristup", "blokuj", G_RokPodmienka + " and format='AUTNEVYH'"), ".T.");
            }
        }
        else
        {
            if (G_OPBK == "OPBK")
            {
                // With G_OPBK equal to "OPBK", the flag is read from the table named by
                // GCISPRISTUP instead of cispristup.
                lOk = __Usual.__InexactEquals(SelectValueString(GCISPRISTUP, "blokuj", G_RokPodmienka + " and format='" + (cPoplatok ?? "").Replace("'", "''") + "'"), ".T.");
            }
            else
            {
                lOk = __Usual.__InexactEquals(SelectValueString("cispristup", "blokuj", G_RokPodmienka + " and format='" + (cPoplatok ?? "").Replace("'", "''") + "'"), ".T.");
            }
        }

        // Automatic calls stop once the transfer is marked done. A button call continues, which
        // means a repeat with deletion.
        if (lOk && !(bool)pbtnPredpis)
        {
            return true;    // uz je prevedeny
        }

        if ((bool)pbtnPredpis)
        {
            if (!(bool)OznamOtazka("THINK Prevod predpisu - PrevodyDoNovehoRoku()",
                                   "Chceš prevod predpisu " + cPoplatok + " do " + G_ROK_LAST + " ?"))
            {
                return true;
            }
        }
        else
        {
            // The automatic path treats the program as still being in the old year when either the
            // system year or the working year G_ROK is below G_ROK_LAST. Only G_THINK users get
            // prompts here; everyone else just gets a log entry.
            if (Year(GToDay) < Val(G_ROK_LAST) || Val(G_ROK) < Val(G_ROK_LAST))
            {
                if (G_THINK)
                {
                    if (Val(G_ROK) < Val(G_ROK_LAST))
                    {
                        return true;
                    }

                    // Fee ROZVOJ is never transferred automatically; this is only logged to the
                    // console.
                    if (XSharp.Core.Functions.Upper(cPoplatok) == "ROZVOJ")
                    {
                        Konzola.WriteLine("Parametre.PrevodyDoNovehoRokuPredpis()", cPoplatok + " prevod predpis blokovaná");
                        return true;
                    }

                    if (G_IbaCitanie)
                    {
                        OZT("THINK Prevod predpisu - PrevodyDoNovehoRoku()  " + cPoplatok + " do " + G_ROK_LAST, "Iba čítanie - prevod je blokovaný");
                        return true;
                    }

                    if (!(bool)OznamOtazka("THINK Prevod predpisu - PrevodyDoNovehoRoku()",
                                           "Chceš prevod predpisu " + cPoplatok + " do " + G_ROK_LAST + " ?"))
                    {
                        return true;
                    }

                    lThinkPrenosPredpisu = true;
                    // G_MONITOR is switched on for the confirmed G_THINK run.
                    G_MONITOR = true;
                }
                else
                {
                    debugwrite(__Usual._NIL, "PREVOD_ROKU", "Start-PrevodyDoNovehoRokuPredpis", "BEZ ORENOSU PREDPISU - som v starom roku", "Year(GToday)<val(G_ROK_LAST)   .or. Val(G_ROK)<val(G_ROK_LAST)");
                    return true;
                }
            }
        }

        // The condition holds only in February. There, an automatic call returns at once and a
        // button call needs one more confirmation.
        if (Month(GToDay) > 1 && Month(GToDay) < 3)
        {
            if (!(bool)pbtnPredpis)
            {
                return true;
            }

            if (lThinkPrenosPredpisu)
            {
                // overeny
            }
            else
            {
                if (!(bool)OznamOtazka(DToC(GToDay), "Chceš naozaj prenos predpisu?"))
                {
                    return true;
                }
            }
        }

        // For G_THINK or the one login checked here, the month limit is replaced by a confirmation
        // showing the relevant dates and year.
        if (G_THINK || XSharp.Core.Functions.Lower(SQL_KOD_LOGIN) == "welnozo")
        {
            if (!(bool)OznamOtazka("iba pre THINK a welnozo",
                                   "Today:" + DToC(GToDay) + "  GDEnPprevoduDoNovehoRoku:" + DToC(GDenPrevoduDoNovehoRoku) + "  G_ROK_LAST:" + G_ROK_LAST +
                                   "\r\nPREVOD PREDPISU\r\nChceš naozaj?"))
            {
                return true;
            }
        }
        else
        {
            // Everyone else may transfer only in January or February. Combined with the February
            // exit above, automatic calls by these users transfer only in January.
            if (!(Month(GToDay) >= 1 && Month(GToDay) < 3))
            {
                OZT("Aktuálny dátum:" + DToC(GToDay) + "  Poplatok:" + cPoplatok,
                    "PRENOS predpisu z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " je blokovaný\r\n\r\n" +
                    "Prenos predpisu do nového roku je povolený iba v mesiaci január alebo február");

                return true;
            }
        }

        debugwrite(__Usual._NIL, "PREVOD_ROKU", "Start-PrevodyDoNovehoRokuPredpis", "Nasleduje PRENOS PREDPISU!!!");

        if (!(bool)pbtnPredpis)
        {
            if (G_BLOKUJ_AKTIVNU_PRACU)
            {
                // An automatic run clears the blokuj_aktivnu_pracu setting in paramsamo for
                // G_ROK_LAST, and also clears the global that mirrors it.
                UpdateTable("paramsamo", "hodnota='N'", "kod='blokuj_aktivnu_pracu' and a_rok='" + G_ROK_LAST + "'", true);
                G_BLOKUJ_AKTIVNU_PRACU = false;
            }
        }

        // The fee type picks the transfer method. pbtnPredpis is passed on as that method's delete
        // flag, so a button call repeats the transfer after deleting the earlier copy.
        if (G_DANZNEHN)
        {
            if (G_ROZDEL == 2)   // byty
            {
                if (!(bool)PrenosPredpisDzn(pbtnPredpis))
                {
                    OZT("Prevod predpisu", "Chyba pre prevode Dzn");
                }
            }
            else if (G_ROZDEL == 31) // pes
            {
                if (!(bool)PrenosPredpisPes(pbtnPredpis))
                {
                    OZT("Prevod predpisu", "Chyba pre prevode Pes");
                }
            }
            else if (G_ROZDEL == 23) // aup
            {
                if (!(bool)PrenosPredpisAUP(pbtnPredpis))
                {
                    OZT("Prevod predpisu", "Chyba pre prevode Aup");
                }
            }
            else if (G_ROZDEL == 24) // aun
            {
                if (!(bool)PrenosPredpisAUN(pbtnPredpis))
                {
                    OZT("Prevod predpisu", "Chyba pre prevode Aun");
                }
            }
        }
        else
        {
            if (!(bool)PrenosPredpisPOplatku(pbtnPredpis))
            {
                OZT("Prevod predpisu", "Chyba pre prevode " + cPoplatok);
            }
        }

        // A failed transfer is only reported to the user, and the method still returns true.
        return true;
    }
}
