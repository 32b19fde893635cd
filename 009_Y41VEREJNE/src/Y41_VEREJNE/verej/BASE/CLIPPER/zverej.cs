/*
 * Validates, saves and closes an edit form for records in the W_Verej data window, and prepares
 * that form when it opens. OK rejects dates before 1900, saves through UpdVerej, and can delete
 * matching installment rows in a committed transaction. Opustiť confirms before discarding unsaved
 * changes. Both read the record number from oAktBrowser's server before EndWindow, then reopen the
 * fee window at that row. PostInit loads the holiday list into P_aSviatky. It then chooses browse
 * mode or correction mode from its fourth argument, which in correction mode also becomes
 * oAktBrowser.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class W_Verej : DataWindow
{
    /// <summary>
    /// Win32 message box values: MB_YESNO plus MB_ICONQUESTION gives 36, a Yes/No box with a
    /// question icon, and IDYES (6) is what Show returns for Yes.
    /// </summary>
    private const int MB_YESNO = 4;
    private const int MB_ICONQUESTION = 32;
    private const int IDYES = 6;

    public override __Usual OK(params __Usual[] s)
    {
        // Captured before any saving or closing so SP4_ReOpenPoplatokOkno can return to the same
        // row.
        __Usual ltkey = IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");
        // Opens the progress window; each date-check exit hides it before returning.
        Send(new __Usual(oHodinyOkno), "Info", "OK", IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "Name"));
        // A blank date equals CToD("") and passes. Only a filled date earlier than 01.01.1900,
        // such as 31.12.1899, is reported, and OK returns without saving. The same check follows
        // for six more date fields, and the first failure stops the rest.
        if (oDCDATUMOD.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCDATUMOD.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCDATUMOD.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCDATUMDO.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCDATUMDO.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCDATUMDO.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCDAT_ROZ.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCDAT_ROZ.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCDAT_ROZ.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCziadost.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCziadost.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCziadost.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCdatohlasod.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCdatohlasod.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCdatohlasod.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCdatohlasdo.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCdatohlasdo.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCdatohlasdo.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }
        if (oDCsplatnost.Value != (__Usual)CToD(""))
        {
            if ((__Date)oDCsplatnost.Value < CToD("01.01.1900"))
            {
                Send(new __Usual(oHodinyOkno), "hide");
                OZT(DToC((__Date)oDCsplatnost.Value), "Nesprávny dátum");
                return __Usual._NIL;
            }
        }

        // Runs only after every date check has passed.
        UpdVerej();
        // Installments are considered only when ulava is positive and P_DAN is zero. The filter
        // joins the global year and KS conditions with the two numeric identifiers, each turned
        // into text by Str and trimmed.
        if (oDCulava.Value > (__Usual)0 && oDCP_DAN.Value == (__Usual)0)
        {
            string cPodmienka = G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=" + AllTrim(Str(oDCRODCIS.Value));
            cPodmienka += " and pov_rodcis=" + AllTrim(Str(oDCrodcis1.Value));
            // Counting first means the question is asked only when matching installment rows
            // exist.
            int u = (int)SelectPocet("splatky", cPodmienka);
            if (u > 0)
            {
                if ((bool)OznamOtazka("Storno poplatku", "Chceš zrušiť aj splátku ?"))
                {
                    string s1 = "delete from splatky where " + G_RokPodmienka + " and " + G_KSPodmienka
                        + " and rodcis=" + AllTrim(Str(oDCRODCIS.Value));
                    s1 += " and pov_rodcis=" + AllTrim(Str(oDCrodcis1.Value));
                    // On a failed delete the owner rolls back and OK returns, so the window stays
                    // open.
                    if (!(bool)Send(this.Owner, "StmtExec", s1))
                    {
                        Send(this.Owner, "Rollback");
                        return __Usual._NIL;
                    }
                    else
                    {
                        Send(this.Owner, "Commit");
                    }
                }
            }
        }
        Send(new __Usual(oHodinyOkno), "hide");
        // Cleared before closing so the window does not count as having unsaved changes.
        BolaZmena = false;
        this.EndWindow();
        // Reopens the fee window at the saved row, passing the edited identifiers and P_DAN.
        SP4_ReOpenPoplatokOkno(
            ltkey,                      // nAktRecno
            __Usual._NIL,               // cMeno
            oDCRODCIS.Value,            // cValue
            oDCrodcis1.Value,           // cValue2
            oDCP_DAN.Value,             // nAcct_no
            new __Usual(oAktBrowser));  // oBrowse
        return __Usual._NIL;
    }

    public virtual __Usual Opustiť(params __Usual[] s)
    {
        __Usual ltkey = IVarGet(__Usual.ToObject(IVarGet(oAktBrowser, "server")), "RECNO");

        if (BolaZmena)
        {
            TextBox m = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
            m.Type = MB_YESNO + MB_ICONQUESTION;
            // Only Yes rolls back and closes. No returns and leaves the window open with its
            // changes pending. If BolaZmena is false, the window closes with no prompt and no
            // rollback.
            if (m.Show() == (__Usual)IDYES)
            {
                Send(this.Owner, "Rollback");
            }
            else
            {
                return __Usual._NIL;
            }
        }

        this.EndWindow(true);
        // Only the row and the browser are passed, because nothing was saved.
        SP4_ReOpenPoplatokOkno(
            ltkey,                      // nAktRecno
            __Usual._NIL,               // cMeno
            __Usual._NIL,               // cValue
            __Usual._NIL,               // cValue2
            __Usual._NIL,               // nAcct_no
            new __Usual(oAktBrowser));  // oBrowse
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] s)
    {
        // A null array or fewer than four arguments yields NIL, which selects browse mode below.
        __Usual uExtra = (s != null && s.Length >= 4) ? s[3] : __Usual._NIL;
        int nI;
        string cString;
        // Each entry lists name, type, length and decimals; for example, SUMA is numeric, 14 wide,
        // with 2 decimals.
        auStructSplView = new __Array(new __Usual[] {
            (__Usual)new __Array(new __Usual[] { "dan", "N", 15, 0 }),
            (__Usual)new __Array(new __Usual[] { "danzvysok", "N", 15, 0 }),
            (__Usual)new __Array(new __Usual[] { "DANPOPIS", "C", 200, 0 }),
            (__Usual)new __Array(new __Usual[] { "danrodcis1", "N", 2, 0 }) });
        auStructbBrowserDokladyView = new __Array(new __Usual[] {
            (__Usual)new __Array(new __Usual[] { "tmst", "C", 24, 0 }),
            (__Usual)new __Array(new __Usual[] { "rodcis1", "N", 2, 0 }),
            (__Usual)new __Array(new __Usual[] { "rodcis2", "N", 2, 0 }),
            (__Usual)new __Array(new __Usual[] { "DATUM", "C", 10, 0 }),
            (__Usual)new __Array(new __Usual[] { "DATDOR", "C", 10, 0 }),
            (__Usual)new __Array(new __Usual[] { "DATPRAV1", "C", 10, 0 }),
            (__Usual)new __Array(new __Usual[] { "SUMA", "N", 14, 2 }),
            (__Usual)new __Array(new __Usual[] { "SUMAUHR", "N", 14, 2 }),
            (__Usual)new __Array(new __Usual[] { "SUMAZOST", "N", 14, 2 }),
            (__Usual)new __Array(new __Usual[] { "druh", "C", 30, 0 }),
            (__Usual)new __Array(new __Usual[] { "ciskon", "C", 100, 0 }),
            (__Usual)new __Array(new __Usual[] { "Popis", "C", 200, 0 }) });

        cString = "select * from sviatky";
        SQLSelect oSQL = new SQLSelect(cString, new __Usual(oSpojenie1));
        oSQL.Execute();
        // A query error or an empty SVIATKY table returns 0 before any mode setup runs.
        if (!(bool)ShowSelError_xide(false, false, new __Usual(oSQL)))
        {
            OZT("Chyba pri hľadaní sviatku", cString);
            return 0;
        }
        if ((bool)oSQL.BoF && (bool)oSQL.EoF)
        {
            OZT("Chyba", "Nenaplnená tabuľka SVIATKY", cString);
            return 0;
        }
        // Recreated empty so that a repeated PostInit does not append the holidays twice.
        P_aSviatky = new __Array(new __Usual[0]);
        // Reads RecCount rows, moving forward with Skip after each sviatok value is taken.
        for (nI = 1; nI <= (int)oSQL.RecCount; nI++)
        {
            AAdd(P_aSviatky, oSQL.FIELDGET((__Usual)FormFieldSymbols._sviatok));
            oSQL.Skip();
        }
        oSQL.Close();

        if (__StringEquals(G_VERSION, "Nová Obec"))
        {
            oDCtxtUlava.Value = "Storno";
        }

        // With no fourth argument the form keeps its browser in standard style with the update
        // menu. Otherwise uExtra becomes oAktBrowser, which OK and Opustiť later read, and the
        // form switches to form view on a grey background.
        if (IsNil(uExtra))
        {
            Send(this.Browser, "SetStandardStyle", 0);
            this.Menu = new __Usual(new Z_UPDATEMENU());
        }
        else
        {
            this.Background = new __Usual(new Brush(new __Usual(new Color(190, 190, 190))));
            oAktBrowser = __Usual.ToObject(uExtra);
            this.ViewAs((__Usual)FormFieldSymbols._formview);
            this.Menu = new __Usual(new UHRMENU());
            this.Caption = "[Verejné-oprava]";

            // Fills the fields for correction, and the button that creates an installment is
            // hidden in this mode.
            this.NaplnVerej();
            oCCbtnVytvorSplatku1.Hide();
        }
        return __Usual._NIL;
    }
}
