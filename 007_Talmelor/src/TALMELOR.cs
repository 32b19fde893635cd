/*
 * Runs the print-library window: its button handlers print, export to Excel or email output, and
 * they navigate the browser of the subform oSFSub_Form3. The window can also write a row
 * describing the current selection into tlaclib or tlaclib1, and it opens dialogs that fill period
 * values. Most methods read the current record of oSFSub_Form3.Server by field name through
 * late-bound IVarGet calls. PostInit chooses between correction mode and print mode from
 * G_TLACOPRAVA, and PreValidate later tests the caption set there. Emailing first prints through
 * btntlac(true), then attaches a file in G_TEMP_TALMELOR whose name is derived from the row's
 * template path.
 */
using System;
using XSharp;

public partial class TalmelorOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTlacAutzostava(params __Usual[] x)
    {
        // The report is prepared before btntlac is called, so the print step runs only after
        // CreateVzorAutZostava has finished.
        this.CreateVzorAutZostava();
        this.btntlac(false, true, true);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnTlacExcel(params __Usual[] x)
    {
        this.CreateZostavaExcel();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZaslanieEmailom(params __Usual[] x)
    {
        string l_popis, l_riad, l_program;
        string p1;
        // The method goes straight on when GEmail is non-empty and contains "@". For an empty or
        // invalid address, G_THINK decides between the developer handling below and an error.
        if ((XSharp.RT.Functions.Empty(Global.Functions.GEmail) || XSharp.Core.Functions.At("@", Global.Functions.GEmail) == 0))
        {
            if (Global.Functions.G_THINK)
            {
                // In G_THINK mode the fixed developer address passes with no question and an empty
                // address is replaced by it. Any other invalid address needs the user to confirm
                // in OznamOtazka, and declining returns NIL before anything is printed.
                if (XSharp.RT.Functions.__StringEquals(Global.Functions.GEmail, "developer@mail.example"))
                {

                }
                else if (XSharp.RT.Functions.Empty(Global.Functions.GEmail))
                {
                    Global.Functions.GEmail = "developer@mail.example";
                }
                else
                {
                    if (!((bool)UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Chceš naozaj zaslať email do OUTLOOK na adresu " + Global.Functions.GEmail)))
                    {
                        return __Usual._NIL;
                    }
                }
            }
            else
            {
                // Outside G_THINK mode an empty or invalid address shows a message through OZT and
                // stops before any printing.
                UtilityFunctions.Functions.OZT(Global.Functions.GEmail, "Nezadaná alebo neplatná emailová adresa prijímatela");
                return __Usual._NIL;
            }
        }
        // The row fields are trimmed, T_RIAD is lowercased and T_PROGRAM is uppercased. The later
        // comparisons with "hrm", "rpt", "exe", "hrz" and "RP2" therefore use a fixed case.
        l_popis = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_POPIS"));
        l_riad = XSharp.Core.Functions.Lower(XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD")));
        l_program = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_PROGRAM")));
        // For RP2 rows the attachment name is derived from T_TMPSUB, and for all others from
        // T_VZOR.
        if (XSharp.RT.Functions.__StringEquals(l_program, "RP2"))
        {
            p1 = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_TMPSUB"));
        }
        else
        {
            p1 = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));
        }
        // Printing runs before the attachment name is built and before the mail is sent. The
        // attachment path points into G_TEMP_TALMELOR.
        this.btntlac(true);
        if (XSharp.RT.Functions.__StringEquals(l_riad, "hrm"))
        {
            int i;
            // This strips the directory part. Each pass drops everything up to and including the
            // first backslash (At is 1-based, so SubStr starts just after it), for at most 10
            // passes. Example: "C:\vzory\rozh.docx" becomes "vzory\rozh.docx", then "rozh.docx",
            // then no backslash is left and the loop breaks.
            for (i = 1; i <= 10; i++)
            {
                int n2;
                n2 = (int)XSharp.Core.Functions.At("\\", p1);
                if (n2 > 0)
                {
                    p1 = XSharp.RT.Functions.SubStr(p1, n2 + 1);
                }
                else
                {
                    break;
                }
            }
            // The extension is swapped for ".pdf". If ".docx" appears anywhere, the last 5
            // characters are cut, otherwise the last 4. Example: "rozh.docx" gives "rozh.pdf" and
            // "rozh.doc" gives "rozh.pdf".
            if (XSharp.Core.Functions.At(".docx", p1) != 0)
            {
                p1 = XSharp.Core.Functions.Left(p1, (uint)(XSharp.RT.Functions.Len(p1) - 5)) + ".pdf";
            }
            else
            {
                p1 = XSharp.Core.Functions.Left(p1, (uint)(XSharp.RT.Functions.Len(p1) - 4)) + ".pdf";
            }
            // The hrm branch mails GEmail with a fixed body and the PDF as its only attachment,
            // then returns NIL.
            UtilityFunctions.Functions.MyRozneEmail(l_popis, Global.Functions.GEmailFrom, Global.Functions.GEmail, "V prílohe Vám zasielame rozhodnutie.", new __Array(new __Usual[] { Global.Functions.G_TEMP_TALMELOR + @"\" + p1 }), true);
            return __Usual._NIL;
        }
        else if ((XSharp.RT.Functions.__StringEquals(l_riad, "rpt") || XSharp.RT.Functions.__StringEquals(l_riad, "exe") || XSharp.RT.Functions.__StringEquals(l_riad, "hrz")) || XSharp.RT.Functions.__StringEquals(l_program, "RP2"))
        {
            // Rows of type rpt, exe or hrz, and every RP2 row, strip the path the same way but
            // always cut 4 characters and append ".RTF". They send to GParamEmailTo with an empty
            // body. Rows that match neither branch are printed but not mailed.
            int i;
            for (i = 1; i <= 10; i++)
            {
                int n2;
                n2 = (int)XSharp.Core.Functions.At("\\", p1);
                if (n2 > 0)
                {
                    p1 = XSharp.RT.Functions.SubStr(p1, n2 + 1);
                }
                else
                {
                    break;
                }
            }
            p1 = XSharp.Core.Functions.Left(p1, (uint)(XSharp.RT.Functions.Len(p1) - 4)) + ".RTF";
            UtilityFunctions.Functions.MyRozneEmail(l_popis, Global.Functions.GEmailFrom, Global.Functions.GParamEmailTo, "",
                new __Array(new __Usual[] { Global.Functions.G_TEMP_TALMELOR + @"\" + p1 }), true);
        }
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual ShowButtons(params __Usual[] x)
    {
        this.oCCbtneditriad.Show();
        this.HelpButton.Show();
        __Usual retval = this;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ButtonClick(params __Usual[] x)
    {
        // The first argument is the control event. Its Control property is read late-bound, and
        // the control's Name then selects the extra handling.
        __Usual oControlEvent = (x != null && x.Length > 0) ? x[0] : __Usual._NIL;
        VO.Control oControl = (VO.Control)(__Usual.ToObject(oControlEvent) != null ? __Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlEvent), "Control")) : null);
        // The base class handles the click first, and the checks below add per-control behaviour
        // after it.
        base.ButtonClick(oControlEvent);
        if (oControl.Name == (__Usual)"CHECK_OPAKTLAC")
        {
            // Checking the box sets zapdodokl to true. Unchecking leaves it unchanged.
            if ((bool)this.Check_OpakTalmelor)
            {
                this.zapdodokl = true;
            }
        }
        else if (oControl.Name == (__Usual)"CHKULOZPOCKOPII")
        {
            // When checked, the copy count in oDCkopii is saved to the global G_PocetKopii, which
            // PostInit restores in later windows. When unchecked, both the global and the field
            // are cleared.
            if ((bool)this.SaveCopiesChecked)
            {
                Global.Functions.G_PocetKopii = (string)this.oDCkopii.Value;
            }
            else
            {
                Global.Functions.G_PocetKopii = "";
                this.oDCkopii.Value = "";
            }
        }
        __Usual retval = this;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual DokladyNulujRodcis2(params __Usual[] x)
    {
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual GoBottom(params __Usual[] x)
    {
        // Focus moves to the subform browser before the move, so the row reached is the focused
        // one. The subform's own return value is passed back.
        XSharp.RT.Functions.__InternalSend(this.oSFSub_Form3.Browser, "SetFocus");
        return this.oSFSub_Form3.GoBottom();
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual GoTop(params __Usual[] x)
    {
        XSharp.RT.Functions.__InternalSend(this.oSFSub_Form3.Browser, "SetFocus");
        return this.oSFSub_Form3.GoTop();
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual HideGenerujSpolu(params __Usual[] x)
    {
        // Destroy removes the button rather than hiding it, so ShowButtons cannot bring it back.
        this.oCCbtnGeneruj1.Destroy();
        __Usual retval = this;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual InsTalmelorOkno(params __Usual[] x)
    {
        // Inserts one positional row into tlaclib or tlaclib1 and returns cp, the server timestamp
        // string used as the row's first value. It returns "" when the insert fails, and also when
        // the timestamp query gave nothing, in which case the SQL computes the timestamp itself.
        string cSQL = "";
        bool ok;
        __Usual cp = "";
        object oSel;
        __Usual txtICO = "";
        __Usual tmpvzor = "", tmpRiad = "", txtTyp = "", pp = "", tmpvzorDevin = "", typ = "", txtIs = "", txtRodcis = "", mena = "";
        string druhpzd = "", druhPZD = "";
        __Usual m1 = "";
        __Usual r1 = (__Usual)Global.Functions.G_ROK;
        string cHrmHlavicka = "";
        string pocetkopii = "";
        string extSign = "";
        // Row fields are copied only when the server sits on a real record, neither BOF nor EOF.
        // Otherwise most values stay empty, txtTyp gets a fixed label and r1 keeps G_ROK.
        if (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "BOF") && !(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "EOF"))
        {
            txtICO = "xxxxxxxxxxxxxxxxxxxx";
            tmpvzor = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_vzor");
            cHrmHlavicka = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_hrm");
            tmpRiad = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_RIAD");
            txtTyp = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_format");
            pp = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_tmpsub");
            tmpvzorDevin = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_program");
            typ = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_typ");
            txtIs = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_doklad");
            txtRodcis = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_IbaDMS");
            mena = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_KS");
            // A NIL t_kod becomes "", so the later string cast and AllTrim work on a string.
            m1 = __Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_kod"), __Usual._NIL) ? (__Usual)"" : XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_kod");
            druhpzd = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "druhdokl");
            druhPZD = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "druhpredpisu");
            r1 = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_rok");
            extSign = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "t_formular");
            // T_PocetKopii is read only when PostInit found that column in tlaclib.
            if (this.P_T_POCET_KOPII)
            {
                pocetkopii = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_PocetKopii");
            }
        }
        else
        {
            druhpzd = "";
            druhPZD = "";
            txtTyp = "Evid.poplatníkov";
        }
        // The timestamp is taken as text in convert style 113, 24 characters in the form dd mon
        // yyyy hh:mi:ss:mmm.
        cSQL = "select SelectChar=convert(char(24),current_timestamp,113)";
        oSel = new VO.SQLSelect(new __Usual[]{(__Usual)cSQL,(__Usual)Global.Functions.oSpojenie1});
        XSharp.RT.Functions.__InternalSend(oSel, "execute");
        // cp is set only when ShowSelError_xide reports success and the value is not NIL. The
        // statement is closed in either case.
        if ((bool)(UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSel))))
        {
            if (__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oSel, "SelectChar"), __Usual._NIL))
            {
                cp = XSharp.RT.Functions.IVarGet(oSel, "SelectChar");
            }
        }
        XSharp.RT.Functions.__InternalSend(oSel, "close");
        if (Global.Functions.G_Tlaclib1)
        {
            cSQL = "insert into tlaclib1 Values (";
        }
        else
        {
            cSQL = "insert into tlaclib Values (";
        }
        // When a timestamp was fetched it is inserted as a literal, so the stored value equals the
        // returned cp. Otherwise the server computes one inside the insert.
        if (XSharp.RT.Functions.Len(cp) != 0)
        {
            cSQL += "'" + EscapeSql((string)cp) + "','";
        }
        else
        {
            cSQL += " convert(char(24),current_timestamp,113),'";
        }
        // The values are positional, so their order must match the table's columns: timestamp,
        // ICO, vzor, riad, format, tmpsub, program, typ, doklad, KS, druhdokl, kod, druhpredpisu.
        // Each value is trimmed and has its quotes doubled.
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)txtICO)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)tmpvzor)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)tmpRiad)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)txtTyp)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)pp)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)tmpvzorDevin)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)typ)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)txtIs)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)mena)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim(druhpzd)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim((string)m1)) + "','";
        cSQL = cSQL + EscapeSql(XSharp.Core.Functions.AllTrim(druhPZD)) + "'";
        // Three empty strings, a zero and one more empty string fill the columns this window does
        // not set.
        cSQL = cSQL + ",'','','',0,''";
        cSQL = cSQL + ",'" + EscapeSql(XSharp.Core.Functions.AllTrim((string)r1)) + "'";
        cSQL = cSQL + ",'" + EscapeSql(XSharp.Core.Functions.AllTrim(cHrmHlavicka)) + "'";
        // The copy-count value is added only when tlaclib has T_POCETKOPII, which keeps the value
        // count in line with that table's column count.
        if ((bool)(UtilityFunctions.Functions.ExistujeVTabulke("tlaclib", "T_POCETKOPII")))
        {
            cSQL = cSQL + ",'" + EscapeSql(XSharp.Core.Functions.AllTrim(pocetkopii)) + "'";
        }
        cSQL = cSQL + ",'" + EscapeSql(XSharp.Core.Functions.AllTrim(extSign)) + "'";
        cSQL = cSQL + ",'" + EscapeSql(XSharp.Core.Functions.AllTrim((string)txtRodcis)) + "'";
        cSQL += ")";
        // The statement runs through the shell window's StmtExec. A false result empties cp, so
        // callers see an empty return as failure.
        ok = (bool)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[]{(__Usual)cSQL});
        if (!ok)
        {
            cp = "";
        }
        return cp;
    }

    private static string EscapeSql(string value)
    {
        // Doubles each single quote so the value fits inside a quoted SQL literal, for example a'b
        // becomes a''b. null is returned unchanged.
        return value == null ? value : value.Replace("'", "''");
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnVariable(params __Usual[] x)
    {
        object oDlg;
        // The dialog is owned by this window. It is prefilled with the current month as a trimmed
        // number, for example "7", and with today's date formatted by DToC.
        oDlg = new DIALOG2(new __Usual[] { (__Usual)this });
        XSharp.RT.Functions.IVarPut(oDlg, "Caption", "Zadaj mesiac a dátum");
        XSharp.RT.Functions.__InternalSend(oDlg, "setValue1", new __Usual[]{(__Usual)XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Month(XSharp.RT.Functions.Today())))});
        XSharp.RT.Functions.__InternalSend(oDlg, "setValue2", new __Usual[]{(__Usual)XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today())});
        XSharp.RT.Functions.__InternalSend(oDlg, "show");

        // The test reads this window's P_DIALOG1. If it holds "_NAVRAT", both values are cleared.
        // Otherwise both are copied from the dialog's fields after show.
        if (XSharp.RT.Functions.__StringEquals(P_DIALOG1, "_NAVRAT"))
        {
            P_DIALOG1 = "";
            P_DIALOG2 = "";
        }
        else
        {
            P_DIALOG1 = (string)XSharp.RT.Functions.IVarGet(oDlg, "P_DIALOG1");
            P_DIALOG2 = (string)XSharp.RT.Functions.IVarGet(oDlg, "P_DIALOG2");
        }
        __Usual retval = __Usual._NIL;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnVariableDennySumar(params __Usual[] x)
    {
        DialogOdDo oDlg;
        oDlg = new DialogOdDo(new __Usual[]{(__Usual)this});
        XSharp.RT.Functions.IVarPut(oDlg, "Caption", "Zadaj obdobie");
        // Both ends of the period default to today.
        XSharp.RT.Functions.__InternalSend(oDlg, "NaplnOdDoPoukaz", new __Usual[]{(__Usual)XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()),(__Usual)XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today())});
        XSharp.RT.Functions.__InternalSend(oDlg, "show");
        // When G_DATUMOD equals the date parsed from "01.01.2099", both period globals are reset
        // to null dates. CToD parses the literal according to the current date format.
        if (Global.Functions.G_DATUMOD == XSharp.RT.Functions.CToD("01.01.2099"))
        {
            Global.Functions.G_DATUMOD = __Date.NullDate();
            Global.Functions.G_DATUMDO = __Date.NullDate();
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pointer" })]
    public virtual __Usual NaplnVlastnik1(params __Usual[] x)
    {
        __Usual pointer = (x != null && x.Length > 0) ? x[0] : __Usual._NIL;
        this.OwnerWindowAlt = __Usual.ToObject(pointer);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "ppockopii" })]
    public virtual __Usual NastavPOcetKopii(params __Usual[] x)
    {
        __Usual pPOceKopii = (x != null && x.Length > 0) ? x[0] : __Usual._NIL;
        // The default is applied only when the field is still empty and the copy-count column
        // exists. A value the user typed, or one restored in PostInit, is kept.
        if (XSharp.RT.Functions.Empty(this.oDCkopii.CurrentText) && this.P_T_POCET_KOPII)
        {
            this.oDCkopii.CurrentText = pPOceKopii;
        }
        __Usual retval = this;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Opustiť(params __Usual[] x)
    {
        this.EndWindow();
        __Usual retval = this;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] x)
    {
        // Only the fourth argument, uExtra, is used. It becomes OwnerWindow, and correction mode
        // loads the subform from that window's server.
        __Usual uExtra = (x != null && x.Length > 3) ? x[3] : __Usual._NIL;
        this.OwnerWindow = __Usual.ToObject(uExtra);
        this.oCCbtnZaslanieEmailom.Show();
        // P_T_POCET_KOPII records whether tlaclib has the copy-count column. It gates
        // InsTalmelorOkno and NastavPOcetKopii, and when the column is missing the subform hides
        // its copy-count controls.
        if ((bool)(UtilityFunctions.Functions.ExistujeVTabulke("tlaclib", "T_POCETKOPII")))
        {
            this.P_T_POCET_KOPII = true;
        }
        else
        {
            this.P_T_POCET_KOPII = false;
            this.oSFSub_Form3.HidePocetKopii();
        }
        if (Global.Functions.G_TLACOPRAVA)
        {
            // In correction mode the caption is set to "[Tlač-oprava]", which PreValidate compares
            // against. The subform is then filled from the owner's server, its combos are loaded,
            // and two sets of buttons are removed.
            this.Menu = new ZAPMENU();
            this.Caption = "[Tlač-oprava]";
            this.oSFSub_Form3.NaplnTalmelorOkno(XSharp.RT.Functions.IVarGet(this.OwnerWindow, "server"));
            this.oSFSub_Form3.EnableTalmelor();
            this.oSFSub_Form3.NaplnCmbTyp();
            this.oSFSub_Form3.NaplnCmbGinis();
            this.ZrusButton();
            this.ZrusButton1();
        }
        else
        {
            // In print mode the caption shows the current template and which table, tlaclib1 or
            // tlaclib, will receive the rows.
            this.Caption = "[Tlač] " + Global.Functions.G_TalmelorVzor;
            if (Global.Functions.G_Tlaclib1)
            {
                this.Caption += "    TLACLIB1";
            }
            else
            {
                this.Caption += "    Tlaclib";
            }
            this.Menu = new KNIZNICAMENU();
            this.oDCtlacpo.Value = "";
            this.oDCtlacpocet.Value = "";
            // This restores the copy count that ButtonClick saved in G_PocetKopii and ticks the
            // checkbox to match.
            if (XSharp.RT.Functions.Empty(Global.Functions.G_PocetKopii))
            {
                this.oDCkopii.Value = "";
                this.SaveCopiesCheck.Value = false;
            }
            else
            {
                this.oDCkopii.Value = Global.Functions.G_PocetKopii;
                this.SaveCopiesCheck.Value = true;
            }
            XSharp.RT.Functions.__InternalSend(this.oSFSub_Form3.Browser, "SetStandardStyle", new __Usual[]{(__Usual)0});
            // The repeat buttons appear only when the last print file or the last report file
            // still exists on disk.
            if (XSharp.Core.Functions.File(Global.Functions.G_TEMP_TALMELOR + "\\_talmelor.doc"))
            {
                this.oCCbtnOpakPoslednejTlace.Show();
            }
            if (XSharp.Core.Functions.File(Global.Functions.GPoslednaZostava))
            {
                this.oCCbtnOpakPoslednejZostavy.Show();
            }
            this.oCCbtnGeneruj1.Show();
            this.oCCbtnGeneruj1.Caption = "ÚPVS";
        }
        this.SetFocus();
        __Usual retval = __Usual._NIL;
        return retval;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] x)
    {
        base.PreValidate();
        // The caption is compared inexactly to the text set by PostInit in correction mode.
        // BolaZmena is only ever set to true here and is never reset.
        if (__Usual.__InexactEquals(this.Caption, "[Tlač-oprava]"))
        {
            this.BolaZmena = true;
        }
        return __Usual._NIL;
    }
}
