/*
 * Implements the W_ParkKarty window's commands that act on the field under the cursor: a bulk fill
 * that builds and runs a SQL UPDATE, search and filter that first check that a usable field has
 * focus, and a column total. Rôzne_Vyplň and _Suma both read the server's table name and
 * SQLString, and pass the SQLString to the owner's ZistiWhere to get an optional where clause. The
 * fill reads the shared globals VyplnBUTTON and PodmVypln after the VyplnOkno dialog's Show
 * returns. The fill's UPDATE goes through the owner's StmtExec and is then ended with the owner's
 * Commit or Rollback.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class W_ParkKarty : VO.DataWindow
{
    /// <summary>
    /// Passed to the server's FIELDInfo together with a field name; the result is compared with "C"
    /// and "N" below.
    /// </summary>
    private const int DbsType = 2;
    /// <summary>
    /// ButtonYesNo and IconQuestionMark are added together (4 + 32 = 36) and stored in a TextBox's
    /// Type; IdYes is compared with the result of its Show.
    /// </summary>
    private const int ButtonYesNo = 4;
    private const int IconQuestionMark = 32;
    private const int IdYes = 6;

    /// <summary>
    /// Refuses the fill for table G_DBUHRADY and for a fixed set of fields, and asks first for
    /// P_DAN. It then reads the expression from VyplnOkno, confirms it, and runs "UPDATE table set
    /// field=value [where ...]". Afterwards it commits and either reopens or closes the window, or
    /// rolls back on failure.
    /// </summary>
    public virtual __Usual Rôzne_Vyplň(params __Usual[] p)
    {
        string pMENOPOLA, dotaz;
        string PodmVyplnPocitana;
        __Usual oMF;
        __Usual cPole;
        object VyplnObj;
        object oOtaznik;
        string cText;
        // True when the browse view is current; it is passed on to F_OpenPoplatokOkno after a
        // successful fill.
        bool lRodCis = (__Symbol)CurrentView == ControlSymbols._browseview;
        PodmVyplnPocitana = "";
        // Captured before the dialog runs and passed to ZistiWhere when the where clause is built.
        __Usual cObdobie = XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "SQLString");
        dotaz = "";
        oMF = this.Caption;
        // Preset so that, if VyplnBUTTON still holds "END" after the dialog's Show returns, the
        // method stops without touching data.
        Global.Functions.VyplnBUTTON = "END";
        pMENOPOLA = (string)UtilityFunctions.Functions.ZistiMenoPola(this);
        // Both sides go through Upper, so the table name matches G_DBUHRADY regardless of letter
        // case.
        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "Name")), XSharp.Core.Functions.Upper(Global.Functions.G_DBUHRADY)))
        {
            UtilityFunctions.Functions.OZT(pMENOPOLA, (__Usual)"Tabuľku " + XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "Name") + (__Usual)" nie je možné meniť príkazom Vyplň");
            return __Usual._NIL;
        }
        if (pMENOPOLA == "RODCIS" || pMENOPOLA == "PRIEZVISKO" || pMENOPOLA == "KS"
                                  || pMENOPOLA == "POCET")
        {
            UtilityFunctions.Functions.OZT(pMENOPOLA, "Položku nie je možné meniť príkazom Vyplň");
            return __Usual._NIL;
        }
        if (pMENOPOLA == "P_DAN"
                && (bool)!UtilityFunctions.Functions.OznamOtazka(pMENOPOLA, "Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?"))
        {
            return __Usual._NIL;
        }

        // The result decides quoting later: only "C" wraps the value in quotes and doubles
        // embedded apostrophes.
        cPole = XSharp.RT.Functions.Send(Server, "FIELDInfo", DbsType, pMENOPOLA);
        VyplnObj = new VyplnOkno(Global.Functions.oShellOkno);
        XSharp.RT.Functions.Send(VyplnObj, "SetText", pMENOPOLA);
        XSharp.RT.Functions.Send(VyplnObj, "Show");

        if (Global.Functions.VyplnBUTTON == "END")
        {
            return __Usual._NIL;
        }
        else
        {
            // PodmVypln has three forms. A leading "&" evaluates the rest at runtime and uses the
            // result as text. A leading "(" keeps the text up to the first ")"; for example
            // "(abc)def" gives At = 5 and SubStr(2, 3) = "abc", and with no ")" everything after
            // "(" is kept. Any other text is used as it stands.
            if (XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 1, 1) == "&")
            {
                PodmVyplnPocitana = (string)XSharp.RT.Functions.Evaluate(XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 2));
            }
            else if (XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 1, 1) == "(")
            {
                PodmVyplnPocitana = XSharp.Core.Functions.At(")", Global.Functions.PodmVypln) > 0u ? XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 2, checked(XSharp.Core.Functions.At(")", Global.Functions.PodmVypln) - 2u)) : XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 2);
            }
            else
            {
                PodmVyplnPocitana = Global.Functions.PodmVypln;
            }
            // The literal "Euro" selects a conversion prompt that shows the rounding mode and
            // digit count read back from the dialog.
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.PodmVypln, "Euro"))
            {
                oOtaznik = new VO.TextBox(Global.Functions.oShellOkno, "Prepočet pola " + pMENOPOLA + " na Euro", (__Usual)"Zaokrúhlenie:" + XSharp.RT.Functions.IVarGet(VyplnObj, "E_Zaokruhlenie") + (__Usual)" Počet miest:" + (__Usual)XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest"))) + (__Usual)" - Pokračovať ?");
            }
            else
            {
                oOtaznik = new VO.TextBox(Global.Functions.oShellOkno, "Vyplnenie poľa výrazom " + PodmVyplnPocitana, "Pokračovať ?");
            }
            XSharp.RT.Functions.IVarPut(oOtaznik, "Type", ButtonYesNo + IconQuestionMark);
            // Any answer other than IdYes ends the method before any SQL is built.
            if (XSharp.RT.Functions.Send(oOtaznik, "Show") != IdYes)
            {
                return __Usual._NIL;
            }
        }
        // The table name comes from the server's NAME property.
        dotaz = (string)((__Usual)"UPDATE " + XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "NAME") + (__Usual)" set ");
        dotaz += pMENOPOLA;
        dotaz += "=";
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.PodmVypln, "Euro"))
        {
            // In Euro mode the field is divided by 30.126. "M" uses SQL round to E_PocetMiest
            // digits. For a field value of 100, 100/30.126 = 3.3194, which rounds to 3.32 at two
            // digits.
            if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_Zaokruhlenie") == "M")
            {
                dotaz = dotaz + "round(" + pMENOPOLA + "/30.126," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest"))) + ")";
            }
            else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_Zaokruhlenie") == "D")
            {
                // "D" truncates: it scales by 10^digits, converts to int and divides back. For 100
                // at two digits: 331.94 becomes 331, then 3.31.
                if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 2)
                {
                    dotaz = dotaz + "convert(int,(" + pMENOPOLA + "/30.126)*100)/100.00";
                }
                else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 3)
                {
                    dotaz = dotaz + "convert(int,(" + pMENOPOLA + "/30.126)*1000)/1000.00";
                }
                else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 4)
                {
                    dotaz = dotaz + "convert(int,(" + pMENOPOLA + "/30.126)*10000)/10000.00";
                }
            }
            else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_Zaokruhlenie") == "H")
            {
                // "H" rounds upward with ceiling before the int conversion. For 100 at two digits:
                // ceiling(331.94) = 332, then 3.32.
                if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 2)
                {
                    dotaz = dotaz + "convert(int,ceiling((" + pMENOPOLA + "/30.126)*100))/100.00";
                }
                else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 3)
                {
                    dotaz = dotaz + "convert(int,ceiling((" + pMENOPOLA + "/30.126)*1000))/1000.00";
                }
                else if (XSharp.RT.Functions.IVarGet(VyplnObj, "E_PocetMiest") == 4)
                {
                    dotaz = dotaz + "convert(int,ceiling((" + pMENOPOLA + "/30.126)*10000))/10000.00";
                }
            }
        }
        else
        {
            // Character fields are quoted, and single quotes inside the value are doubled. For
            // example, a'b becomes 'a''b'. Values of other types are inserted as raw SQL text.
            if (cPole == "C")                 //character
            {
                dotaz = dotaz + "'";
            }
            dotaz = dotaz + (cPole == "C" && PodmVyplnPocitana != null ? PodmVyplnPocitana.Replace("'", "''") : PodmVyplnPocitana);
            if (cPole == "C")
            {
                dotaz = dotaz + "'";
            }
        }
        dotaz = dotaz + " ";
        // An empty where text leaves the UPDATE without a where clause, so it applies to every row
        // of the table.
        cText = (string)XSharp.RT.Functions.Send(this.Owner, "ZistiWhere", cObdobie);
        if (XSharp.RT.Functions.Len((__Usual)cText) != 0)
        {
            dotaz = dotaz + "where " + cText;
        }

        Global.Functions.oInfoOkno.info("Vyplň:" + pMENOPOLA, "[" + PodmVyplnPocitana + "]");
        // The info window is shown only while the statement runs and is hidden whatever the
        // outcome.
        bool ld2lSQLEXEC = (bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", dotaz, false);
        Global.Functions.oInfoOkno.Hide();
        if (!ld2lSQLEXEC)
        {
            // The warning shows the full SQL text so that the failing expression can be seen, and
            // the owner then rolls back.
            this.WarningMessage("Chybný výraz", dotaz);
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
        }
        else
        {
            XSharp.RT.Functions.Send(this.Owner, "Commit");
            Global.Functions.oInfoOkno.Hide();
            // If JePomocna gives a non-empty result for the caption, the owner reopens this window
            // using the server's current RODCIS. Otherwise this window closes, and
            // F_OpenPoplatokOkno opens one unless the shell reports an object named by the
            // lower-cased first G_FORMAT entry.
            if (!XSharp.RT.Functions.Empty(UtilityFunctions.Functions.JePomocna(oMF)))
            {
                XSharp.RT.Functions.Send(this.Owner, "ReopenOkno", this, XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "RODCIS"));
            }
            else
            {
                this.EndWindow(true);
                if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "JeObjekt", XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[0])))
                {
                    Z09_TaldaNor.Functions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lRodCis);
                }
            }
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// In form view, the search runs only when the focused field is one of the four listed names or
    /// starts with "SINGLE_" (compared in upper case). The browse view skips this check. On success
    /// the browser gets focus and the search is handed to UtilityFunctions._Hladaj.
    /// </summary>
    public virtual __Usual _Hľadaj(params __Usual[] p)
    {
        bool lRodCis;
        lRodCis = (__Symbol)CurrentView == ControlSymbols._browseview;
        __Array aHodnOkrA = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        if (!lRodCis)
        {
            // A result of 0 or less from AScanExact means the name was not found in the list.
            if (XSharp.RT.Functions.AScanExact(aHodnOkrA, XSharp.Core.Functions.Upper(Global.Functions.pFokusMenoDBFPrem)) <= 0
                && !XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
            {
                UtilityFunctions.Functions.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
                return __Usual._NIL;
            }
        }
        XSharp.RT.Functions.Send(Browser, "SetFocus");
        UtilityFunctions.Functions._Hladaj(this, Server);
        return this;
    }

    /// <summary>
    /// Uses the same focused-field test as _Hľadaj, but a failed test does not stop the filter. It
    /// only warns and passes lPrazdnyStlpec = true on to UtilityFunctions._Filter.
    /// </summary>
    public virtual __Usual _Filter(params __Usual[] p)
    {
        bool lRodCis, lPrazdnyStlpec;
        lRodCis = (__Symbol)CurrentView == ControlSymbols._browseview;
        __Array aHodnOkrA = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        lPrazdnyStlpec = false;
        if (!lRodCis && XSharp.RT.Functions.AScanExact(aHodnOkrA, XSharp.Core.Functions.Upper(Global.Functions.pFokusMenoDBFPrem)) <= 0 && !XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)), "SINGLE_"))
        {
            UtilityFunctions.Functions.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
            lPrazdnyStlpec = true;
        }
        XSharp.RT.Functions.Send(Browser, "SetFocus");
        if ((bool)UtilityFunctions.Functions._Filter(this.Caption, __Usual._NIL, lPrazdnyStlpec, this))
        {
            // When the filter reports true, any open oVymerOkno is closed and cleared before the
            // charge window is reopened.
            if (Global.Functions.oVymerOkno != null)
            {
                XSharp.RT.Functions.Send(Global.Functions.oVymerOkno, "EndWindow", true);
                Global.Functions.oVymerOkno = null;
            }
            Z09_TaldaNor.Functions.F_OpenPoplatokOkno(__Usual._NIL, __Usual._NIL, true, __Usual._NIL, lRodCis);
        }
        // Runs whether or not the filter was applied, refreshing the list for G_RODCIS.
        UtilityFunctions.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
        return __Usual._NIL;
    }

    /// <summary>
    /// Totals one column: the current browse column in browse view, or pFokusMenoDBFPrem in form
    /// view. In any other view PodmSuma stays "", which is then passed to the field test.
    /// </summary>
    public virtual __Usual _Suma(params __Usual[] p)
    {
        __Usual nSum = 0;
        string select_cmd;
        string cText;
        object nacitajObj;
        Global.Functions.PodmSuma = "";
        if ((__Symbol)CurrentView == ControlSymbols._browseview)
        {
            Global.Functions.PodmSuma = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Browser), "CurrentColumn")), "Name");
        }
        else if ((__Symbol)CurrentView == ControlSymbols._formview)
        {
            Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;
        }
        __Usual pColumn;
        pColumn = Global.Functions.PodmSuma;
        // Only fields for which FIELDInfo returns "N" are totalled; any other result warns and
        // stops.
        if (XSharp.RT.Functions.Send(Server, "FIELDInfo", DbsType, Global.Functions.PodmSuma) != "N")
        {
            UtilityFunctions.Functions.OZT("Upozornenie", "Nenumerické pole");
            return __Usual._NIL;
        }
        // The total is aliased PoplSuma so it can be read back as a property of the SQLSelect.
        select_cmd = (string)((__Usual)"select PoplSuma = SUM(" + pColumn + (__Usual)") from ");
        select_cmd = (string)((__Usual)select_cmd + XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "NAME"));
        cText = (string)XSharp.RT.Functions.Send(this.Owner, "ZistiWhere", XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "SQLString"));
        if (XSharp.RT.Functions.Len((__Usual)cText) != 0)
        {
            select_cmd = select_cmd + " where " + cText;
        }
        XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "Suma", pColumn);
        nacitajObj = new VO.SQLSelect(select_cmd, Global.Functions.oSpojenie1);
        XSharp.RT.Functions.Send(nacitajObj, "Execute");
        XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Hide");
        bool lChyba;
        lChyba = (bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(nacitajObj));
        // When ShowSelError_xide returns true, the SQL total is used, and a NIL result leaves nSum
        // at 0. Otherwise the total is summed record by record through the server.
        if (lChyba)
        {
            if (XSharp.RT.Functions.IVarGet(nacitajObj, "PoplSuma") != __Usual._NIL)
            {
                nSum = XSharp.RT.Functions.IVarGet(nacitajObj, "PoplSuma");
            }
        }
        else
        {
            int nRecNo;
            // The record position is saved, notifications are suspended for the scan, and both are
            // restored afterwards, so the scan does not move the visible cursor.
            nRecNo = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "RecNo");
            XSharp.RT.Functions.Send(Server, "GoTop");
            XSharp.RT.Functions.Send(Server, "SuspendNotification");
            while (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Server), "EOF"))
            {
                nSum = nSum + XSharp.RT.Functions.Send(Server, "GetData", pColumn);
                XSharp.RT.Functions.Send(Server, "Skip");
            }
            XSharp.RT.Functions.Send(Server, "Goto", nRecNo);
            XSharp.RT.Functions.Send(Server, "ResetNotification");
        }
        // The select is closed on both paths before the result dialog opens.
        XSharp.RT.Functions.Send(nacitajObj, "Close");
        nacitajObj = null;
        object oDlg;
        // SumaDlg displays nSum, and StavRiadok runs once the dialog's Show returns.
        oDlg = new SumaDlg(this);
        XSharp.RT.Functions.Send(oDlg, "SetText", nSum);
        XSharp.RT.Functions.Send(oDlg, "Show");
        this.StavRiadok();
        return this;
    }
}
