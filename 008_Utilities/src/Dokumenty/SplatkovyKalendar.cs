/*
 * A data dialog over the SplatkovyKalendar table, which holds a description and twelve installment
 * text fields per row keyed by tmst, runs in one of two modes that PostInit picks from the uExtra
 * argument. Without uExtra it is a browse list whose menu actions insert, delete or open a row for
 * editing. With uExtra it is an edit form bound to that browser (oAktBrowser), filled from the
 * browser's server row by NaplnOkno and written back by UpdateOkno as one SQL update sent through
 * the owner's StmtExec and then committed. PreValidate raises BolaZmena in the edit form, and
 * forward/back navigation and Opustiť use it to save or discard pending edits first. _Suma copies
 * the current row into the public E_ fields and counts the installments for the caller before
 * closing.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using RTFunctions = XSharp.RT.Functions;
using CoreFunctions = XSharp.Core.Functions;

public partial class SplatkovyKalendar : DataDialog
{
    /// <summary>
    /// Column objects for popis and datspl1 to datspl12; the methods below reach the same fields by
    /// name through the server instead.
    /// </summary>
    protected DataColumn oDBPOPIS;
    protected DataColumn oDBDATSPL1;
    protected DataColumn oDBDATSPL2;
    protected DataColumn oDBDATSPL3;
    protected DataColumn oDBDATSPL4;
    protected DataColumn oDBDATSPL5;
    protected DataColumn oDBDATSPL6;
    protected DataColumn oDBDATSPL7;
    protected DataColumn oDBDATSPL8;
    protected DataColumn oDBDATSPL9;
    protected DataColumn oDBDATSPL10;
    protected DataColumn oDBDATSPL11;
    protected DataColumn oDBDATSPL12;
    /// <summary>
    /// Edit controls that NaplnOkno fills, UpdateOkno reads through CurrentText, and
    /// EnableSplKalendar makes writable.
    /// </summary>
    protected SingleLineEdit oDCpopis;
    protected FixedText oDCFixedText1;
    protected SingleLineEdit oDCdatspl1;
    protected SingleLineEdit oDCdatspl2;
    protected SingleLineEdit oDCdatspl3;
    protected SingleLineEdit oDCdatspl4;
    protected SingleLineEdit oDCdatspl5;
    protected SingleLineEdit oDCdatspl6;
    protected SingleLineEdit oDCdatspl7;
    protected SingleLineEdit oDCdatspl8;
    protected SingleLineEdit oDCdatspl9;
    protected SingleLineEdit oDCdatspl10;
    protected SingleLineEdit oDCdatspl11;
    protected SingleLineEdit oDCdatspl12;
    protected FixedText oDCFixedText2;
    protected FixedText oDCFixedText3;
    protected FixedText oDCFixedText4;
    protected FixedText oDCFixedText5;
    protected FixedText oDCFixedText6;
    protected FixedText oDCFixedText7;
    protected FixedText oDCFixedText8;
    protected FixedText oDCFixedText9;
    protected FixedText oDCFixedText10;
    protected FixedText oDCFixedText11;
    protected FixedText oDCFixedText12;
    protected FixedText oDCFixedText13;
    /// <summary>
    /// Browse dialog whose server row is being edited; it is set only in PostInit's edit mode, so
    /// NaplnOkno, UpdateOkno, OK and the navigation methods rely on that mode.
    /// </summary>
    protected object oAktBrowser;
    /// <summary>
    /// Pending-change flag: PreValidate sets it in the edit form and a successful UpdateOkno clears
    /// it; _Dopredu, _Späť and Opustiť check it.
    /// </summary>
    protected bool BolaZmena;
    /// <summary>
    /// Results filled by _Suma from the current row and read by the caller after the dialog ends.
    /// </summary>
    public string E_POPIS;
    /// <summary>
    /// Number of leading installments, worked out in _Suma; NaplnOkno resets it to 0.
    /// </summary>
    public int E_PocetSplatok;
    public string E_DATSPL1;
    public string E_DATSPL2;
    public string E_DATSPL3;
    public string E_DATSPL4;
    public string E_DATSPL5;
    public string E_DATSPL6;
    public string E_DATSPL7;
    public string E_DATSPL8;
    public string E_DATSPL9;
    public string E_DATSPL10;
    public string E_DATSPL11;
    public string E_DATSPL12;
    /// <summary>
    /// Value that InsSplKalendar stores in the third column of a new row; when it is empty a fixed
    /// placeholder string goes in instead.
    /// </summary>
    public string E_ODKIAL;

    /// <summary>
    /// Each of these properties reads or writes the like-named server field through its control
    /// symbol, so binding code can reach the fields as dialog properties.
    /// </summary>
    public virtual __Usual datspl1
    {
        get { return this.FIELDGET(ControlSymbols._datspl1); }
        set { this.FIELDPUT(ControlSymbols._datspl1, value); }
    }

    public virtual __Usual datspl10
    {
        get { return this.FIELDGET(ControlSymbols._datspl10); }
        set { this.FIELDPUT(ControlSymbols._datspl10, value); }
    }

    public virtual __Usual datspl11
    {
        get { return this.FIELDGET(ControlSymbols._datspl11); }
        set { this.FIELDPUT(ControlSymbols._datspl11, value); }
    }

    public virtual __Usual datspl12
    {
        get { return this.FIELDGET(ControlSymbols._datspl12); }
        set { this.FIELDPUT(ControlSymbols._datspl12, value); }
    }

    public virtual __Usual datspl2
    {
        get { return this.FIELDGET(ControlSymbols._datspl2); }
        set { this.FIELDPUT(ControlSymbols._datspl2, value); }
    }

    public virtual __Usual datspl3
    {
        get { return this.FIELDGET(ControlSymbols._datspl3); }
        set { this.FIELDPUT(ControlSymbols._datspl3, value); }
    }

    public virtual __Usual datspl4
    {
        get { return this.FIELDGET(ControlSymbols._datspl4); }
        set { this.FIELDPUT(ControlSymbols._datspl4, value); }
    }

    public virtual __Usual datspl5
    {
        get { return this.FIELDGET(ControlSymbols._datspl5); }
        set { this.FIELDPUT(ControlSymbols._datspl5, value); }
    }

    public virtual __Usual datspl6
    {
        get { return this.FIELDGET(ControlSymbols._datspl6); }
        set { this.FIELDPUT(ControlSymbols._datspl6, value); }
    }

    public virtual __Usual datspl7
    {
        get { return this.FIELDGET(ControlSymbols._datspl7); }
        set { this.FIELDPUT(ControlSymbols._datspl7, value); }
    }

    public virtual __Usual datspl8
    {
        get { return this.FIELDGET(ControlSymbols._datspl8); }
        set { this.FIELDPUT(ControlSymbols._datspl8, value); }
    }

    public virtual __Usual datspl9
    {
        get { return this.FIELDGET(ControlSymbols._datspl9); }
        set { this.FIELDPUT(ControlSymbols._datspl9, value); }
    }

    public virtual __Usual popis
    {
        get { return this.FIELDGET(ControlSymbols._popis); }
        set { this.FIELDPUT(ControlSymbols._popis, value); }
    }

    /// <summary>
    /// Doubles each single quote so the text can sit inside a '...' SQL literal, e.g. a'b becomes
    /// a''b; null is returned unchanged and then adds nothing when concatenated.
    /// </summary>
    private static string SqlText(string text)
    {
        return text == null ? text : text.Replace("'", "''");
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Dopredu(params __Usual[] x)
    {
        // Shows a progress marker in the shared info window while the move runs; it is hidden
        // again after the skip.
        RTFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "     >>", " ");
        // Pending edits are written first; otherwise NaplnOkno would overwrite the controls with
        // the next row and drop them. UpdateOkno commits on its own before the extra owner commit.
        if (BolaZmena)
        {
            this.UpdateOkno();
            RTFunctions.Send(this.Menu, "DisableItem", 14181);
            RTFunctions.Send(this.Owner, "commit");
        }
        // The skip moves the browser's own server, so the list behind the form follows the edit
        // form.
        RTFunctions.Send(RTFunctions.IVarGet(oAktBrowser, "server"), "skip");
        RTFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "Hide");
        // At EOF the cursor is stepped back one so it stays on the last real record, a tone
        // sounds, and the controls keep their current values.
        if ((bool)RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "EOF"))
        {
            RTFunctions.Send(RTFunctions.IVarGet(oAktBrowser, "server"), "skip", -1);
            RTFunctions.Tone(100, 3);
        }
        else
        {
            // Refills the controls from the new row and rebuilds the caption's record counter.
            this.NaplnOkno();
            this.StavRiadok(new __Usual(oAktBrowser));
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Návrat(params __Usual[] x)
    {
        // Clears the global sort and filter text so later StavRiadok captions no longer show them.
        Global.Functions.SQL_BYORDER = "";
        Global.Functions.UnicavoFilter = "";
        this.EndWindow(true);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Späť(params __Usual[] x)
    {
        // Mirrors _Dopredu in the other direction; at BOF only a tone follows, with no corrective
        // skip.
        RTFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "     <<", " ");
        if (BolaZmena)
        {
            this.UpdateOkno();
            RTFunctions.Send(this.Menu, "DisableItem", 14182);
            RTFunctions.Send(this.Owner, "commit");
        }
        RTFunctions.Send(RTFunctions.IVarGet(oAktBrowser, "server"), "skip", -1);
        RTFunctions.Send(new __Usual(Global.Functions.oHodinyOkno), "Hide");
        if ((bool)RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "BOF"))
        {
            RTFunctions.Tone(100, 3);
        }
        else
        {
            this.NaplnOkno();
            this.StavRiadok(new __Usual(oAktBrowser));
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual _Suma(params __Usual[] x)
    {
        // With no current record it warns and returns without closing, leaving the E_ fields
        // untouched.
        if ((bool)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "EoF"))
        {
            Utilities.Functions.OZT("Upozornenie", "Žiadny záznam");
            return new __Usual(this);
        }
        // Copies the trimmed row values from this dialog's own server, so the caller can read them
        // after EndWindow.
        E_POPIS = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "popis"));
        E_DATSPL1 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl1"));
        E_DATSPL2 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl2"));
        E_DATSPL3 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl3"));
        E_DATSPL4 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl4"));
        E_DATSPL5 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl5"));
        E_DATSPL6 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl6"));
        E_DATSPL7 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl7"));
        E_DATSPL8 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl8"));
        E_DATSPL9 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl9"));
        E_DATSPL10 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl10"));
        E_DATSPL11 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl11"));
        E_DATSPL12 = CoreFunctions.AllTrim((string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "datspl12"));

        // The count is decided by the first empty field from datspl2 upward, e.g. datspl1 to
        // datspl3 filled and datspl4 empty gives 3. Filled fields after a gap are ignored: with
        // datspl3 empty and datspl5 filled the result is 2. datspl1 is never tested, so the result
        // is at least 1.
        if (RTFunctions.Empty(E_DATSPL2))
            E_PocetSplatok = 1;
        else if (RTFunctions.Empty(E_DATSPL3))
            E_PocetSplatok = 2;
        else if (RTFunctions.Empty(E_DATSPL4))
            E_PocetSplatok = 3;
        else if (RTFunctions.Empty(E_DATSPL5))
            E_PocetSplatok = 4;
        else if (RTFunctions.Empty(E_DATSPL6))
            E_PocetSplatok = 5;
        else if (RTFunctions.Empty(E_DATSPL7))
            E_PocetSplatok = 6;
        else if (RTFunctions.Empty(E_DATSPL8))
            E_PocetSplatok = 7;
        else if (RTFunctions.Empty(E_DATSPL9))
            E_PocetSplatok = 8;
        else if (RTFunctions.Empty(E_DATSPL10))
            E_PocetSplatok = 9;
        else if (RTFunctions.Empty(E_DATSPL11))
            E_PocetSplatok = 10;
        else if (RTFunctions.Empty(E_DATSPL12))
            E_PocetSplatok = 11;
        else
            E_PocetSplatok = 12;

        // The dialog closes only on this success path, and the caller then reads the E_ fields.
        this.EndWindow();
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableSplKalendar(params __Usual[] x)
    {
        // Rôzne_Oprava sends this to each new edit form before showing it.
        oDCpopis.ReadOnly = false;
        oDCdatspl1.ReadOnly = false;
        oDCdatspl2.ReadOnly = false;
        oDCdatspl3.ReadOnly = false;
        oDCdatspl4.ReadOnly = false;
        oDCdatspl5.ReadOnly = false;
        oDCdatspl6.ReadOnly = false;
        oDCdatspl7.ReadOnly = false;
        oDCdatspl8.ReadOnly = false;
        oDCdatspl9.ReadOnly = false;
        oDCdatspl10.ReadOnly = false;
        oDCdatspl11.ReadOnly = false;
        oDCdatspl12.ReadOnly = false;
        return __Usual._NIL;
    }

    /// <summary>
    /// Vloz.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual InsSplKalendar(params __Usual[] x)
    {
        // Adds a row filled with blanks and returns its tmst key, or an empty string when the
        // insert fails. The values are positional, so the statement depends on the table's column
        // order.
        string cVolane = "";
        string cTries = "";
        // The key comes from ZistiTimeStamp and is returned so the caller can reopen the list on
        // the new row.
        cTries = (string)Utilities.Functions.ZistiTimeStamp();
        cVolane = "insert into SplatkovyKalendar values (";
        if (RTFunctions.Len(cTries) != 0)
        {
            cVolane += "'" + cTries + "',";
        }
        else
        {
            // With no client-side key, the server formats its current timestamp as the key value
            // instead.
            cVolane += " convert(char(24),current_timestamp,113),";
        }
        // The global G_KSYMBOL goes in the second column, with its quotes doubled.
        cVolane += "'" + SqlText(Global.Functions.G_KSYMBOL) + "'";
        if (RTFunctions.Empty(E_ODKIAL))
        {
            cVolane += ",'XXXXXXXXXX'";
        }
        else
        {
            cVolane += ",'" + SqlText(E_ODKIAL) + "'";
        }
        // Twelve single-space values fill the remaining columns of the new row.
        cVolane += ",' ',' ',' ',' ',' ',' ',' ',' ',' ',' ',' ',' ')";
        // On failure the transaction is rolled back and an empty string is returned, which
        // Rôzne_Nová_veta treats as failure.
        if (!(bool)RTFunctions.Send(this.Owner, "StmtExec", cVolane))
        {
            RTFunctions.Send(this.Owner, "Rollback");
            return "";
        }
        return cTries;
    }

    /// <summary>
    /// Naplň okno dátami z browseru.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnOkno(params __Usual[] x)
    {
        // Reads the browser's current row: popis is right-trimmed, and the datspl values are
        // assigned as they come from the server.
        oDCpopis.Value = CoreFunctions.RTrim((string)RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "popis"));
        oDCdatspl1.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl1");
        oDCdatspl2.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl2");
        oDCdatspl3.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl3");
        oDCdatspl4.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl4");
        oDCdatspl5.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl5");
        oDCdatspl6.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl6");
        oDCdatspl7.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl7");
        oDCdatspl8.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl8");
        oDCdatspl9.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl9");
        oDCdatspl10.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl10");
        oDCdatspl11.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl11");
        oDCdatspl12.Value = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "datspl12");
        E_PocetSplatok = 0;
        return __Usual._NIL;
    }

    /// <summary>
    /// Ok.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public override __Usual OK(params __Usual[] x)
    {
        // The key is read before the update and EndWindow so the list can be reopened on the same
        // row afterwards.
        __Usual TMST = RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "server")), "tmst");
        this.UpdateOkno();
        RTFunctions.Send(this.Owner, "Commit");
        this.EndWindow(true);
        // Reopens the browser's data with the saved key, then shows the browser that Rôzne_Oprava
        // hid.
        Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, TMST, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(oAktBrowser));
        RTFunctions.Send(new __Usual(oAktBrowser), "show");
        return __Usual._NIL;
    }

    /// <summary>
    /// Opustiť.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Opustiť(params __Usual[] x)
    {
        // With unsaved edits it asks first. Only the answer 6 rolls back and closes; any other
        // answer keeps the form open. With no edits it closes at once.
        if (BolaZmena)
        {
            TextBox oTextBox = new TextBox(this.Owner, "Varovanie", "Chceš skutočne návrat bez zápisu ?");
            oTextBox.Type = 36;
            if (oTextBox.Show() == 6)
            {
                RTFunctions.Send(this.Owner, "Rollback");
            }
            else
            {
                return __Usual._NIL;
            }
        }
        this.EndWindow();
        // Brings back the browse window that was hidden while the form was open.
        RTFunctions.Send(new __Usual(oAktBrowser), "show");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] x)
    {
        // A missing or nil uExtra means browse mode; any other value is the browser this form will
        // edit.
        int nCount = x == null ? 0 : x.Length;
        __Usual uExtra = nCount >= 4 ? x[3] : __Usual._NIL;
        if (uExtra == __Usual._NIL)
        {
            this.Menu = new __Usual(new ZSPLATKY_UPDATEMENU());
            RTFunctions.Send(this.Browser, "SetStandardStyle", 0);
        }
        else
        {
            oAktBrowser = __Usual.ToObject(uExtra);
            this.ViewAs(ControlSymbols._formview);
            this.Menu = new __Usual(new UHRMENU());
            // This exact caption text marks the edit form for PreValidate, and its bracketed part
            // is what StavRiadok keeps.
            this.Caption = "[[Splátkový kalendár - oprava]";
            this.NaplnOkno();
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] x)
    {
        base.PreValidate();
        // An inexact comparison is used, so a caption that StavRiadok has already extended with
        // counters still matches, as long as it starts with this text.
        if (__Usual.__InexactEquals(this.Caption, "[[Splátkový kalendár - oprava]"))
        {
            BolaZmena = true;
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Rôzne. Nová veta.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
    {
        // Inserts a blank row, commits, reopens the list on the new key, and then opens the edit
        // form on it.
        string txttmst = "";
        txttmst = (string)this.InsSplKalendar();
        // An empty key means the insert failed; the work is rolled back and no form opens.
        if (RTFunctions.Len(txttmst) == 0)
        {
            RTFunctions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        RTFunctions.Send(this.Owner, "Commit");
        Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, txttmst, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
        this.Rôzne_Oprava();
        return new __Usual(this);
    }

    /// <summary>
    /// Rôzne. Oprava.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Oprava(params __Usual[] x)
    {
        // BOF and EOF together mean the result set is empty, so there is no row to edit.
        if ((bool)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "BOF") && (bool)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "EOF"))
        {
            Utilities.Functions.OZT("Oznam", "Prázdny výber");
            return __Usual._NIL;
        }
        this.Hide();
        // Passing this dialog as uExtra makes the new instance start in edit mode, bound to this
        // browser's current row.
        __Usual SplatkovyKalendarOkno = new __Usual(new SplatkovyKalendar(this.Owner, __Usual._NIL, __Usual._NIL, new __Usual(this)));
        RTFunctions.Send(SplatkovyKalendarOkno, "EnableSplKalendar");
        RTFunctions.Send(SplatkovyKalendarOkno, "show", 3);
        return new __Usual(this);
    }

    /// <summary>
    /// Rôzne. Vymaž vetu.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
    {
        string cOdpoved = "";
        string cTries = "";
        string cVeta = "";

        // Only the answer 6 from the confirmation lets the delete go ahead.
        TextBox oTextBox = new TextBox(this.Owner, "Vymazanie", "Skutocne chceš vymazať ?");
        oTextBox.Type = 36;
        if (oTextBox.Show() != 6)
        {
            return __Usual._NIL;
        }

        // Saves the key of the row to delete, then peeks at the next row's key so the list can be
        // reopened there. The skip back restores the position; with no next row the text EOF is
        // passed instead.
        cTries = (string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "tmst");
        RTFunctions.Send(this.Server, "skip");
        if (!(bool)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "EOF"))
        {
            cVeta = (string)RTFunctions.IVarGet(__Usual.ToObject(this.Server), "tmst");
            RTFunctions.Send(this.Server, "skip", -1);
        }
        else
        {
            cVeta = "EOF";
        }
        // The row is removed by its tmst key with a direct SQL delete.
        cOdpoved = "delete from SplatkovyKalendar where tmst='";
        cOdpoved = cOdpoved + cTries + "'";
        if (!(bool)RTFunctions.Send(this.Owner, "StmtExec", cOdpoved))
        {
            RTFunctions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        RTFunctions.Send(this.Owner, "Commit");
        // Reopens the list positioned by the key of the row after the deleted one.
        Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cVeta, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "ppointer" })]
    public virtual __Usual StavRiadok(params __Usual[] x)
    {
        // With no argument, the caption of this dialog is used.
        int nCount = x == null ? 0 : x.Length;
        __Usual pPointer = nCount >= 1 ? x[0] : __Usual._NIL;
        if (pPointer == __Usual._NIL)
        {
            pPointer = new __Usual(this);
        }
        // The caption must contain both [ and ]; otherwise a warning is shown and the caption
        // stays as it is.
        __Usual aA = CoreFunctions.At("[", (string)RTFunctions.IVarGet(__Usual.ToObject(pPointer), "Caption"));
        __Usual aB = CoreFunctions.At("]", (string)RTFunctions.IVarGet(__Usual.ToObject(pPointer), "Caption"));
        if (aA == 0 || aB == 0)
        {
            RTFunctions.Send(new __Usual(Global.Functions.oShellOkno), "WarningMessage", "StavRiadok", RTFunctions.IVarGet(__Usual.ToObject(pPointer), "Caption") + "-caption nemá tvar [...]");
            return __Usual._NIL;
        }
        // Only the text from the first [ to the first ] is kept, so repeated calls replace old
        // counters instead of adding to them. For example, "[Abc]  Veta:2/9" with the cursor on
        // record 3 becomes "[Abc]  Veta:3/9".
        __Usual cCaption = RTFunctions.SubStr(RTFunctions.IVarGet(__Usual.ToObject(pPointer), "Caption"), aA, aB - aA + 1);
        cCaption = cCaption + ("  Veta:" + CoreFunctions.AllTrim(RTFunctions.Str(RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(__Usual.ToObject(pPointer), "server")), "RecNo"), 6)));
        cCaption = cCaption + "/";
        cCaption = cCaption + CoreFunctions.AllTrim(RTFunctions.Str(RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(__Usual.ToObject(pPointer), "server")), "RecCount"), 6));
        // Filter and sort text from the globals are appended only when set.
        if (RTFunctions.Len(Global.Functions.UnicavoFilter) != 0)
        {
            cCaption = cCaption + (" Filter:" + Global.Functions.UnicavoFilter);
        }
        if (RTFunctions.Len(Global.Functions.SQL_BYORDER) != 0)
        {
            cCaption = cCaption + (" Index:" + Global.Functions.SQL_BYORDER);
        }
        RTFunctions.IVarPut(__Usual.ToObject(pPointer), "Caption", cCaption);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual UpdateOkno(params __Usual[] x)
    {
        string cVolane = "";
        // Builds a single update for the description and all twelve dates from the controls'
        // current text.
        cVolane = "update SplatkovyKalendar set popis='" + SqlText(CoreFunctions.AllTrim((string)oDCpopis.CurrentText));
        // A date whose first character sorts below "0", such as a leading space, is stored as ten
        // spaces. Other text is stored trimmed, with its quotes doubled.
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl1.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl1='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl1='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl1.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl2.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl2='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl2='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl2.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl3.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl3='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl3='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl3.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl4.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl4='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl4='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl4.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl5.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl5='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl5='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl5.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl6.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl6='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl6='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl6.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl7.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl7='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl7='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl7.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl8.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl8='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl8='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl8.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl9.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl9='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl9='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl9.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl10.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl10='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl10='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl10.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl11.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl11='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl11='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl11.CurrentText));
        }
        if (RTFunctions.__StringCompare(RTFunctions.SubStr(oDCdatspl12.CurrentText, 1, 1), "0") < 0)
        {
            cVolane = cVolane + "',datspl12='" + CoreFunctions.Space(10);
        }
        else
        {
            cVolane = cVolane + "',datspl12='" + SqlText(CoreFunctions.AllTrim((string)oDCdatspl12.CurrentText));
        }

        // The row is picked by the tmst of the browser's current record, so this method needs edit
        // mode.
        cVolane = (string)(cVolane + "' where tmst='" + RTFunctions.IVarGet(__Usual.ToObject(RTFunctions.IVarGet(oAktBrowser, "Server")), "tmst") + "'");
        // On failure it rolls back and leaves BolaZmena set, so the edit still counts as unsaved.
        if (!(bool)RTFunctions.Send(this.Owner, "StmtExec", cVolane))
        {
            RTFunctions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        RTFunctions.Send(this.Owner, "Commit");
        // The flag is cleared only after a successful commit.
        BolaZmena = false;
        return __Usual._NIL;
    }
}
