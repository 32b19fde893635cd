/*
 * Adds column commands to the entry window: filling one column of the server's table with an
 * expression through an SQL UPDATE, searching, filtering, and summing a numeric column. The fill
 * and sum commands build SQL over the server's NAME and restrict it with the WHERE text the
 * owner's ZistiWhere derives from the server's SQLString. Values pass between these methods, their
 * dialogs and helpers through Global.Functions fields: VyplnBUTTON and PodmVypln after the fill
 * dialog, pFokusMenoDBFPrem for the focused form field, and PodmSuma for the summed column.
 */
using System;
using System.Linq;
using XSharp;
using VO;

public partial class EntryWindow : VO.DataWindow
{
    public virtual XSharp.__Usual Rôzne_Vyplň(params XSharp.__Usual[] x)
    {
        const int FieldTypeInfo = 2;
        const int YesNoQuestionBox = 36;
        const int ButtonYes = 6;
        string emeno;
        XSharp.__Usual elist;
        string ccmd;
        string cvyraz;
        // Captured at the start because the window may be closed with EndWindow before lSource is
        // passed on to F_OpenPoplatokOkno.
        bool lSource = ((XSharp.__Symbol)this.CurrentView == ControlSymbols._browseview);
        // pre volanie z browse
        XSharp.__Usual cpofilter = XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "SQLString");
        string cp;
        XSharp.__Usual ctitulok;
        object oVyplOkno;
        XSharp.__Usual[] ctext;
        object otextbox;
        XSharp.__Usual iost;
        bool lOK;
        // Preset to "END" so that the check after the dialog treats the fill as cancelled unless
        // the dialog stores another value while it is shown.
        Global.Functions.VyplnBUTTON = "END";
        emeno = (string)UtilityFunctions.Functions.ZistiMenoPola(new XSharp.__Usual(this));
        // The table named by G_DBUHRADY and the fields RODCIS, PRIEZVISKO, KS and POCET are
        // refused before any dialog opens.
        if (XSharp.Core.Functions.Upper((string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "Name")) == XSharp.Core.Functions.Upper(Global.Functions.G_DBUHRADY)) {
            UtilityFunctions.Functions.OZT(emeno, "Tabuľku " + XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "Name") + " nie je možné meniť príkazom Vyplň");
            return XSharp.__Usual._NIL;
        }
        if (emeno == "RODCIS" || emeno == "PRIEZVISKO" || emeno == "KS" || emeno == "POCET") {
            UtilityFunctions.Functions.OZT(emeno, "Položku nie je možné meniť príkazom Vyplň");
            return XSharp.__Usual._NIL;
        }
        if (emeno == "P_DAN") {
            if (!(bool)UtilityFunctions.Functions.OznamOtazka(emeno, "Položka obsahuje vypočítanú daň, chceš ju naozaj vyplniť zadaným výrazom?")) {
                return XSharp.__Usual._NIL;// koniec vyplnenia
            }
        }
        // FieldTypeInfo asks for the field type; "C" later decides whether the value is quoted as
        // text.
        elist = XSharp.RT.Functions.Send(Server, "FIELDInfo", FieldTypeInfo, emeno);
        oVyplOkno = new VyplnOkno(new XSharp.__Usual(Global.Functions.oShellOkno)); XSharp.RT.Functions.Send(new XSharp.__Usual(oVyplOkno), "SetText", emeno);
        XSharp.RT.Functions.Send(new XSharp.__Usual(oVyplOkno), "show");
        if (Global.Functions.VyplnBUTTON == "END") {
            return XSharp.__Usual._NIL;// koniec vyplnenia
        }
        // PodmVypln has three forms. With a leading "&", the rest is evaluated at runtime and its
        // result becomes the value. With a leading "(", the text up to the first ")" is used, so
        // "(abc)" gives At = 5 and SubStr(s, 2, 3) = "abc". Otherwise the text is used as it
        // stands.
        if (XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 1, 1) == "&") {
            cvyraz = (string)XSharp.RT.Functions.Evaluate(XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 2));// ostran " a "
        } else if (XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 1, 1) == "(") {
            cvyraz = XSharp.RT.Functions.SubStr(Global.Functions.PodmVypln, 2, XSharp.Core.Functions.At(")", Global.Functions.PodmVypln) - 2);
        } else {
            cvyraz = Global.Functions.PodmVypln;
        }
        // The literal "Euro" selects a column conversion whose SQL comes from the dialog's
        // rounding and places settings, not from cvyraz.
        if (Global.Functions.PodmVypln == "Euro") {
            ctext = new XSharp.__Usual[] { new XSharp.__Usual(Global.Functions.oShellOkno), "Prepočet pola " + emeno + " na Euro", "Zaokrúhlenie:" + XSharp.RT.Functions.IVarGet(oVyplOkno, "E_Zaokruhlenie") + " Počet miest:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest"))) + " - Pokračovať ?" };
        } else {
            ctext = new XSharp.__Usual[] { new XSharp.__Usual(Global.Functions.oShellOkno), "Vyplnenie poľa výrazom " + cvyraz, "Pokračovať ?" };
        }
        otextbox = new VO.TextBox(ctext);
        // Only a Yes answer from the YesNoQuestionBox continues; any other result ends without
        // touching the database.
        XSharp.RT.Functions.IVarPut(otextbox, "Type", YesNoQuestionBox); iost = XSharp.RT.Functions.Send(new XSharp.__Usual(otextbox), "show");
        if (iost != ButtonYes) {
            return XSharp.__Usual._NIL;// koniec vyplnenia
        }
        ccmd = (string)("UPDATE " + XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "NAME") + " set ");
        ccmd = ccmd + emeno;
        ccmd = ccmd + "=";
        if (Global.Functions.PodmVypln == "Euro") {
            // Rounding mode M uses SQL round. Mode D truncates by scaling, casting to int and
            // scaling back. Mode H takes ceiling before the cast. For a value of 100 with 2
            // places, 100/30.126 = 3.3194, times 100 gives 331.94. D yields 331/100.00 = 3.31 and
            // H yields 332/100.00 = 3.32.
            if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_Zaokruhlenie") == "M") {
                ccmd = ccmd + "round(" + emeno + "/30.126," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest"))) + ")";
            } else
            if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_Zaokruhlenie") == "D") {
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 2) {
                    ccmd = ccmd + "convert(int,(" + emeno + "/30.126)*100)/100.00";
                } else
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 3) {
                    ccmd = ccmd + "convert(int,(" + emeno + "/30.126)*1000)/1000.00";
                } else
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 4) {
                    ccmd = ccmd + "convert(int,(" + emeno + "/30.126)*10000)/10000.00";
                }
            } else
            if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_Zaokruhlenie") == "H") {
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 2) {
                    ccmd = ccmd + "convert(int,ceiling((" + emeno + "/30.126)*100))/100.00";
                } else
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 3) {
                    ccmd = ccmd + "convert(int,ceiling((" + emeno + "/30.126)*1000))/1000.00";
                } else
                if (XSharp.RT.Functions.IVarGet(oVyplOkno, "E_PocetMiest") == 4) {
                    ccmd = ccmd + "convert(int,ceiling((" + emeno + "/30.126)*10000))/10000.00";
                }
            }
        } else {
            // For character fields the value is wrapped in single quotes, and embedded quotes are
            // doubled so O'Neil becomes 'O''Neil'. For every other type, cvyraz is inserted as a
            // raw SQL expression.
            if (elist == "C") {
                ccmd = ccmd + "'";
                ccmd = ccmd + (cvyraz ?? "").Replace("'", "''");
            } else {
                ccmd = ccmd + cvyraz;
            }
            if (elist == "C") {
                ccmd = ccmd + "'";
            }
        }
        ccmd = ccmd + " ";
        cp = (string)XSharp.RT.Functions.Send(this.Owner, "ZistiWhere", cpofilter);
        // When the owner returns an empty condition, no WHERE clause is added and the UPDATE
        // covers every row of the table.
        if (XSharp.RT.Functions.Len(cp) != 0) {
            ccmd = ccmd + "where " + cp;
        }
        Global.Functions.oInfoOkno.info("Vyplň:" + emeno, "[" + cvyraz + "]");
        // StmtExec runs the statement without committing. On failure the command text is shown and
        // the work is rolled back; on success it is committed.
        lOK = (bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", ccmd, false);
        Global.Functions.oInfoOkno.Hide();
        if (!lOK) {
            this.WarningMessage("Chybný výraz", ccmd);
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
        } else {
            XSharp.RT.Functions.Send(this.Owner, "Commit");
            Global.Functions.oInfoOkno.Hide();
            ctitulok = this.Caption;
            // Windows whose caption JePomocna reports as non-empty are reopened by the owner on
            // the current RODCIS. Other windows are closed, and the main window is reopened if the
            // shell has no object named by the lowercased first G_FORMAT entry.
            if (!XSharp.RT.Functions.Empty(UtilityFunctions.Functions.JePomocna(ctitulok))) {
                XSharp.RT.Functions.Send(this.Owner, "ReopenOkno", new XSharp.__Usual(this), XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "RODCIS"));
            } else {
                this.EndWindow(true);
                if (!(bool)XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "JeObjekt", XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT[0]))) {
                    Z09_TaldaNor.Functions.F_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, lSource);
                }
            }
        }
        return XSharp.__Usual._NIL;
    }
    /// <summary>
    /// Returns the window itself, unlike the fill and filter commands, which return NIL.
    /// </summary>
    public virtual XSharp.__Usual _Hľadaj(params XSharp.__Usual[] x)
    {
        bool lSource = ((XSharp.__Symbol)this.CurrentView == ControlSymbols._browseview);
        // pre volanie z browse
        XSharp.__Array list = new XSharp.__Array(new XSharp.__Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        // Browse view skips this check. In form view the focused field must be one of the four
        // listed names, otherwise the search stops here.
        if (!lSource) {
            if (XSharp.RT.Functions.AScanExact(list, XSharp.Core.Functions.Upper(Global.Functions.pFokusMenoDBFPrem)) <= 0 || XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_") {
                UtilityFunctions.Functions.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
                return XSharp.__Usual._NIL;
            }
        }
        XSharp.RT.Functions.Send(this.Browser, "SetFocus");
        UtilityFunctions.Functions._Hladaj(new XSharp.__Usual(this), this.Server);
        return new XSharp.__Usual(this);
    }
    public virtual XSharp.__Usual _Filter(params XSharp.__Usual[] x)
    {
        bool lSource = ((XSharp.__Symbol)this.CurrentView == ControlSymbols._browseview);
        // pre volanie z browse
        XSharp.__Array list = new XSharp.__Array(new XSharp.__Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        bool ChybaPole = false;
        // Unlike search, an unsuitable field does not stop the filter. The failure is passed on to
        // _Filter as ChybaPole.
        if (!lSource) {
            if (XSharp.RT.Functions.AScanExact(list, XSharp.Core.Functions.Upper(Global.Functions.pFokusMenoDBFPrem)) <= 0 || XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_") {
                UtilityFunctions.Functions.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
                ChybaPole = true;
            }
        }
        XSharp.RT.Functions.Send(this.Browser, "SetFocus");
        bool lFilterOK = (bool)UtilityFunctions.Functions._Filter(this.Caption, XSharp.__Usual._NIL, ChybaPole, new XSharp.__Usual(this));
        // After a successful filter, an open oVymerOkno is closed and its global cleared before
        // the main window is reopened on the new row set.
        if (lFilterOK) {
            if (Global.Functions.oVymerOkno != null) {
                XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oVymerOkno), "EndWindow", true);
                Global.Functions.oVymerOkno = null;
            }
            Z09_TaldaNor.Functions.F_OpenPoplatokOkno(XSharp.__Usual._NIL, XSharp.__Usual._NIL, true, XSharp.__Usual._NIL, lSource);
        }
        // Runs whether or not the filter succeeded, refreshing the list for the current G_RODCIS.
        UtilityFunctions.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
        return XSharp.__Usual._NIL;
    }
    public virtual XSharp.__Usual _Suma(params XSharp.__Usual[] x)
    {
        const int FieldTypeInfo = 2;
        XSharp.__Usual suma;
        XSharp.__Usual emeno;
        string vrem1;
        string podm;
        object Sql;
        object oSumaDlg;
        int nRecNo;
        suma = 0;
        Global.Functions.PodmSuma = "";
        // The column comes from the browser's current column in browse view, or from the focused
        // field name in form view.
        if ((XSharp.__Symbol)this.CurrentView == ControlSymbols._browseview) {
            Global.Functions.PodmSuma = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Browser), "CurrentColumn")), "Name");
        } else
        if ((XSharp.__Symbol)this.CurrentView == ControlSymbols._formview) {
            Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;
        }
        emeno = Global.Functions.PodmSuma;
        // Only fields reported as type "N" can be summed.
        if (XSharp.RT.Functions.Send(Server, "FIELDInfo", FieldTypeInfo, Global.Functions.PodmSuma) != "N") {
            UtilityFunctions.Functions.OZT("Upozornenie", "Nenumerické pole");
            return XSharp.__Usual._NIL;
        }
        // The alias PoplSuma lets the result be read back as an ivar of the SQLSelect.
        vrem1 = (string)("select PoplSuma = SUM(" + emeno + ") from ");
        vrem1 = (string)(vrem1 + XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "NAME"));
        podm = (string)XSharp.RT.Functions.Send(this.Owner, "ZistiWhere", XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "SQLString"));
        if (XSharp.RT.Functions.Len(podm) != 0) {
            vrem1 = vrem1 + " where " + podm;
        }
        XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oHodinyOkno), "info", "Suma", emeno);
        Sql = new VO.SQLSelect(vrem1, new XSharp.__Usual(Global.Functions.oSpojenie1));
        XSharp.RT.Functions.Send(new XSharp.__Usual(Sql), "execute");
        XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oHodinyOkno), "hide");
        // When ShowSelError_xide returns true, the query result is taken. SUM over no rows gives
        // NULL, which arrives as NIL and leaves suma at 0.
        if ((bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new XSharp.__Usual(Sql))) {
            if (XSharp.RT.Functions.IVarGet(Sql, "PoplSuma") != XSharp.__Usual._NIL) {
                suma = XSharp.RT.Functions.IVarGet(Sql, "PoplSuma");
            }
        } else {
            // Otherwise the sum is computed client-side by walking the server from the top.
            // Notifications are suspended during the walk, and the original record is restored
            // before they resume.
            nRecNo = (int)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "REcNO");
            XSharp.RT.Functions.Send(Server, "gotop");
            XSharp.RT.Functions.Send(Server, "SuspendNotification");
            while (!(bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(Server), "EOF")) {
                suma = suma + XSharp.RT.Functions.Send(Server, "GetData", emeno);
                XSharp.RT.Functions.Send(Server, "skip");
            }
            XSharp.RT.Functions.Send(Server, "goto", nRecNo);
            XSharp.RT.Functions.Send(Server, "ResetNotification");
        }
        // The SQLSelect is closed on both paths before the result is shown in SumaDlg.
        XSharp.RT.Functions.Send(new XSharp.__Usual(Sql), "close");
        Sql = null;
        oSumaDlg = new SumaDlg(new XSharp.__Usual(this)); XSharp.RT.Functions.Send(new XSharp.__Usual(oSumaDlg), "SetText", suma);
        XSharp.RT.Functions.Send(new XSharp.__Usual(oSumaDlg), "show");
        this.StavRiadok();
        return new XSharp.__Usual(this);
    }


}
