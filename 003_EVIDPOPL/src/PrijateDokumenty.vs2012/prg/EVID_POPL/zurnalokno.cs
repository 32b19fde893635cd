/*
 * Shows the journal records of a data server as a browse grid or a form and lets the user act on
 * the current record. The properties read and write the current record's fields through FIELDGET
 * and FIELDPUT, keyed by field symbol. The navigation handlers move the record pointer and then
 * call StavRiadok, which rebuilds the caption's status text from its bracketed part.
 * EditFocusChange keeps the global pFokusMenoDBFPrem set to the last focused control, which is how
 * the search, filter, sort, sum and info handlers find their column in form view. KopiaZaznamu
 * copies a record through a scratch table and gives the copy a new timestamp and the next rodcis1.
 */
using System;
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ZurnalOkno : DataWindow
{

    /// <summary>
    /// Browse-view column objects for ten of the fields; FAX, OBEC, Pozn, Prav, RC, STATT and
    /// TELEFON have properties below but no column field here.
    /// </summary>
    protected DataColumn oDBRODCIS;

    protected DataColumn oDBPRIEZVISKO;

    protected DataColumn oDBMENO;

    protected DataColumn oDBTITUL;

    protected DataColumn oDBULICA;

    protected DataColumn oDBPSC;

    protected DataColumn oDBNAZOV;

    protected DataColumn oDBdatum;

    protected DataColumn oDBcas;

    protected DataColumn oDBkod;


    #region AccessAssigns

    /// <summary>
    /// Each property in this region passes straight through to the server's current record: the
    /// getter calls FIELDGET and the setter calls base.FIELDPUT with the same field symbol, so
    /// nothing is cached in the window.
    /// </summary>
    public virtual __Usual cas
    {
        get
        {
            return this.FIELDGET(FieldSymbols._cas);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._cas, uValue);
        }
    }

    public virtual __Usual datum
    {
        get
        {
            return this.FIELDGET(FieldSymbols._datum);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._datum, uValue);
        }
    }

    public virtual __Usual FAX
    {
        get
        {
            return this.FIELDGET(FieldSymbols._fax);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._fax, uValue);
        }
    }

    public virtual __Usual kod
    {
        get
        {
            return this.FIELDGET(FieldSymbols._kod);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._kod, uValue);
        }
    }

    public virtual __Usual MENO
    {
        get
        {
            return this.FIELDGET(FieldSymbols._meno);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._meno, uValue);
        }
    }

    public virtual __Usual NAZOV
    {
        get
        {
            return this.FIELDGET(FieldSymbols._nazov);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._nazov, uValue);
        }
    }

    public virtual __Usual OBEC
    {
        get
        {
            return this.FIELDGET(FieldSymbols._obec);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._obec, uValue);
        }
    }

    public virtual __Usual Pozn
    {
        get
        {
            return this.FIELDGET(FieldSymbols._pozn);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._pozn, uValue);
        }
    }

    public virtual __Usual Prav
    {
        get
        {
            return this.FIELDGET(FieldSymbols._prav);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._prav, uValue);
        }
    }

    public virtual __Usual PRIEZVISKO
    {
        get
        {
            return this.FIELDGET(FieldSymbols._priezvisko);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._priezvisko, uValue);
        }
    }

    public virtual __Usual PSC
    {
        get
        {
            return this.FIELDGET(FieldSymbols._psc);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._psc, uValue);
        }
    }

    public virtual __Usual RC
    {
        get
        {
            return this.FIELDGET(FieldSymbols._rc);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._rc, uValue);
        }
    }

    public virtual __Usual RODCIS
    {
        get
        {
            return this.FIELDGET(FieldSymbols._rodcis);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._rodcis, uValue);
        }
    }

    public virtual __Usual STATT
    {
        get
        {
            return this.FIELDGET(FieldSymbols._statt);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._statt, uValue);
        }
    }

    public virtual __Usual TELEFON
    {
        get
        {
            return this.FIELDGET(FieldSymbols._telefon);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._telefon, uValue);
        }
    }

    public virtual __Usual TITUL
    {
        get
        {
            return this.FIELDGET(FieldSymbols._titul);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._titul, uValue);
        }
    }

    public virtual __Usual ULICA
    {
        get
        {
            return this.FIELDGET(FieldSymbols._ulica);
        }
        set
        {
            __Usual uValue = value;
            base.FIELDPUT(FieldSymbols._ulica, uValue);
        }
    }
    #endregion


    #region Screen Layout and fields

    /// <summary>
    /// Form-view controls: a label, edit or checkbox per field, plus group boxes and extra labels;
    /// oDCPrav is the only checkbox.
    /// </summary>
    protected FixedText oDCSC_RODCIS;

    protected FixedText oDCSC_ULICA;

    protected FixedText oDCSC_OBEC;

    protected FixedText oDCSC_PSC;

    protected FixedText oDCSC_TELEFON;

    protected FixedText oDCSC_RC;

    protected SingleLineEdit oDCRODCIS;

    protected SingleLineEdit oDCdatum;

    protected SingleLineEdit oDCcas;

    protected SingleLineEdit oDCkod;

    protected SingleLineEdit oDCPRIEZVISKO;

    protected SingleLineEdit oDCMENO;

    protected SingleLineEdit oDCTITUL;

    protected CheckBox oDCPrav;

    protected SingleLineEdit oDCRC;

    protected SingleLineEdit oDCULICA;

    protected SingleLineEdit oDCPSC;

    protected SingleLineEdit oDCNAZOV;

    protected SingleLineEdit oDCOBEC;

    protected SingleLineEdit oDCSTATT;

    protected SingleLineEdit oDCTELEFON;

    protected SingleLineEdit oDCFAX;

    protected FixedText oDCFixedText25;

    protected FixedText oDCFixedText26;

    protected FixedText oDCFixedText27;

    protected SingleLineEdit oDCPozn;

    protected FixedText oDCFixedText19;

    protected GroupBox oDCGroupBox1;

    protected GroupBox oDCGroupBox2;

    protected GroupBox oDCGroupBox3;

    protected GroupBox oDCGroupBox4;

    protected GroupBox oDCGroupBox5;

    protected GroupBox oDCGroupBox6;

    protected FixedText oDCSC_RC1;

    protected FixedText oDCSC_RC2;

    protected FixedText oDCSC_RC3;

    #region Events

    #region Event Handling

    /// <summary>
    /// Runs after the window is built: it gives the browser the standard style and disables the
    /// menu item with id 13420 for this window.
    /// </summary>
    public override __Usual PostInit(params __Usual[] args)
    {
        RT.Send(Browser, "SetStandardStyle", 0);
        RT.Send(this.Menu, "DisableItem", 13420);
        return __Usual._NIL;
    }

    /// <summary>
    /// Rewrites a window's caption as its bracketed part followed by a record position and any
    /// active filter and order. The window comes from the optional first argument, or is this
    /// window when none is given. Text before "[" and after "]" is dropped, so earlier status text
    /// is replaced each time and never piles up. For example, with caption "X [ZURNAL]", RecNo 5
    /// and RecCount 120, the new caption is "[ZURNAL]  Veta:5/120".
    /// </summary>
    public virtual __Usual StavRiadok(params __Usual[] args)
    {
        __Usual ppointer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        string cPom;
        __Usual apoint;
        int nPoz;
        int nPoz1;
        if (!(ppointer == __Usual._NIL))
        {
            apoint = ppointer;
        }
        else
        {
            apoint = new __Usual(this);
        }
        // At gives the 1-based position of the first match, or 0 when there is none; in the
        // example above nPoz is 3 and nPoz1 is 10.
        nPoz = (int)Core.At("[", (string)RT.IVarGet(__Usual.ToObject(apoint), "Caption"));
        nPoz1 = (int)Core.At("]", (string)RT.IVarGet(__Usual.ToObject(apoint), "Caption"));
        // If either bracket is missing, a warning goes to the shell window and the caption is left
        // as it is.
        if (nPoz == 0 || nPoz1 == 0)
        {
            RT.Send(new __Usual(Global.Functions.oShellOkno), "WarningMessage", "StavRiadok", RT.IVarGet(__Usual.ToObject(apoint), "Caption") + "-caption nemá tvar [...]");
            return __Usual._NIL;
        }
        // The length nPoz1 - nPoz + 1 keeps both brackets: 10 - 3 + 1 = 8 characters, giving
        // "[ZURNAL]".
        cPom = RT.SubStr(RT.IVarGet(__Usual.ToObject(apoint), "Caption"), nPoz, (nPoz1 - nPoz) + 1);
        // Record number and count are formatted with width 6 and then trimmed, so no padding
        // reaches the caption.
        cPom = cPom + "  Veta:" + Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(apoint), "Server")), "RecNo"), 6));
        cPom = cPom + "/";
        cPom = cPom + Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(apoint), "Server")), "RecCount"), 6));
        // The global filter and order texts are appended only when they are not empty; both are
        // read from globals, not from this window's server.
        if (RT.Len(Global.Functions.TaltavoFilter) != 0)
        {
            cPom = cPom + " Filter:" + Global.Functions.TaltavoFilter;
        }
        if (RT.Len(Global.Functions.SQL_BYORDER) != 0)
        {
            cPom = cPom + " Index:" + Global.Functions.SQL_BYORDER;
        }
        RT.IVarPut(__Usual.ToObject(apoint), "Caption", cPom);
        return __Usual._NIL;
    }

    /// <summary>
    /// A double-click switches between form and browse view, but only while the caption does not
    /// contain "oprava" (At &lt; 1). In that case the double-click does nothing.
    /// </summary>
    public override __Usual MouseButtonDoubleClick(params __Usual[] args)
    {
        bool lBrowse = (__Symbol)CurrentView == FieldSymbols._browseview;

        if (Core.At("oprava", (string)this.Caption) < 1)
        {
            if (!lBrowse)
            {
                this.Rôzne_Riadok();
            }
            else
            {
                this.Rôzne_Obraz();
            }
        }
        return new __Usual(this);
    }

    /// <summary>
    /// Moves to the first record and refreshes the caption status.
    /// </summary>
    public virtual __Usual Rôzne_Začiatok_súboru(params __Usual[] args)
    {
        RT.Send(Server, "GoTop");
        this.StavRiadok();
        return new __Usual(this);
    }

    /// <summary>
    /// Moves to the last record and refreshes the caption status.
    /// </summary>
    public virtual __Usual Rôzne_Koniec_súboru(params __Usual[] args)
    {
        RT.Send(Server, "GoBottom");
        this.StavRiadok();
        return new __Usual(this);
    }

    /// <summary>
    /// Switches to form view; the caption is not refreshed here.
    /// </summary>
    public virtual __Usual Rôzne_Obraz(params __Usual[] args)
    {
        this.ViewAs(FieldSymbols._formview);
        return new __Usual(this);
    }

    /// <summary>
    /// When G_DANZNEHN is set, the oInfoKataster window is hidden before the browse view is shown.
    /// </summary>
    public virtual __Usual Rôzne_Riadok(params __Usual[] args)
    {
        if (Global.Functions.G_DANZNEHN)
        {
            RT.Send(new __Usual(Global.Functions.oInfoKataster), "hide");
        }
        this.ViewAs(FieldSymbols._browseview);
        return new __Usual(this);
    }

    /// <summary>
    /// Steps back one record unless the record number is already 1, refreshes the caption in both
    /// cases, and gives focus back to the grid in browse view.
    /// </summary>
    public virtual __Usual Rôzne_Späť(params __Usual[] args)
    {
        if (!(RT.IVarGet(__Usual.ToObject(Server), "RECNO") == 1))
        {
            RT.Send(Server, "Skip", -1);
        }
        this.StavRiadok();
        if ((__Symbol)CurrentView == FieldSymbols._browseview)
        {
            RT.Send(Browser, "SetFocus");
        }
        return new __Usual(this);
    }

    /// <summary>
    /// At the last record (recno equal to RECCOUNT) it returns at once, without moving and without
    /// refreshing the caption. Otherwise it skips forward, refreshes, and refocuses the grid in
    /// browse view.
    /// </summary>
    public virtual __Usual Rôzne_Dopredu(params __Usual[] args)
    {
        if (RT.IVarGet(__Usual.ToObject(Server), "recno") == RT.IVarGet(__Usual.ToObject(Server), "RECCOUNT"))
        {
            return new __Usual(this);
        }
        RT.Send(Server, "Skip");
        this.StavRiadok();
        if ((__Symbol)CurrentView == FieldSymbols._browseview)
        {
            RT.Send(Browser, "SetFocus");
        }
        return new __Usual(this);
    }

    public virtual __Usual Rôzne_Info(params __Usual[] args)
    {
        // The column passed to InfoSQL is the grid's current column name in browse view, or the
        // last focused control name in form view.
        AssessmentUtils.Functions.InfoSQL(new __Usual(this), new __Usual(Global.Functions.oShellOkno), __Usual._NIL, ((__Symbol)CurrentView == FieldSymbols._browseview) ? RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(Browser), "CurrentColumn")), "Name") : (__Usual)Global.Functions.pFokusMenoDBFPrem);
        return new __Usual(this);
    }

    /// <summary>
    /// In browse view it always searches. In form view it refuses when the focused control is one
    /// of the four names in carr or starts with "SINGLE_", shows a notice, and returns NIL.
    /// </summary>
    public virtual __Usual _Hľadaj(params __Usual[] args)
    {
        __Array carr;
        bool ltest;
        ltest = ((__Symbol)CurrentView == FieldSymbols._browseview) ? true : false;
        carr = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        if (!ltest)
        {
            // AScanExact returns a position above 0 only for an exact match of the uppercased
            // name; the prefix test compares the first 7 characters.
            if (RT.AScanExact(carr, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
            {
                AssessmentUtils.Functions.OZT("Nenastavená vyhľadávacia položka", "Nastav kurzor na položku, podľa ktorej chceš vyhľadávať!");
                return __Usual._NIL;
            }
        }
        // The grid gets focus before the search helper runs on this window and its server.
        RT.Send(Browser, "SetFocus");
        AssessmentUtils.Functions._Hladaj(new __Usual(this), Server);
        return new __Usual(this);
    }

    /// <summary>
    /// Uses the same guard as _Hľadaj, but a refused field does not stop the call: lOprava becomes
    /// true and is passed on to the filter helper.
    /// </summary>
    public virtual __Usual _Filter(params __Usual[] args)
    {
        __Array carr;
        bool ltest;
        bool lOprava;
        ltest = ((__Symbol)CurrentView == FieldSymbols._browseview) ? true : false;
        carr = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        lOprava = false;
        if (!ltest)
        {
            if (RT.AScanExact(carr, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
            {
                AssessmentUtils.Functions.OZT("Nenastavená filtrovacia položka", "Nastav kurzor na položku, podľa ktorej chceš filtrovať!");
                lOprava = true;
            }
        }
        RT.Send(Browser, "SetFocus");
        // When the filter helper returns true, any open oVymerOkno is ended and its global
        // reference cleared, and a new ZurnalOkno is opened with the same owner.
        if ((bool)AssessmentUtils.Functions._Filter(this.Caption, __Usual._NIL, lOprava, new __Usual(this)))
        {
            if (Global.Functions.oVymerOkno != null)
            {
                RT.Send(new __Usual(Global.Functions.oVymerOkno), "EndWindow", true);
                Global.Functions.oVymerOkno = null;
            }
            new ZurnalOkno(this.Owner);
        }
        // Runs whether or not the filter was applied, and always returns NIL.
        AssessmentUtils.Functions.InfoDokladyListview(Global.Functions.G_RODCIS);
        return __Usual._NIL;
    }

    /// <summary>
    /// Shows the sum of a numeric column in a SumaDlg. The column is the grid's current column in
    /// browse view, or the focused control in form view. PodmSuma is cleared first, so in any other
    /// view the name stays empty.
    /// </summary>
    public virtual __Usual _Suma(params __Usual[] args)
    {
        __Usual xSuma;
        __Usual xPom;
        object aoValue;
        string cPom;
        string cFileSuma;
        int nRec;
        cPom = "";
        cFileSuma = "";
        xSuma = 0;
        Global.Functions.PodmSuma = "";
        if ((__Symbol)CurrentView == FieldSymbols._browseview)
        {
            Global.Functions.PodmSuma = (string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(Browser), "CurrentColumn")), "Name");
        }
        else if ((__Symbol)CurrentView == FieldSymbols._formview)
        {
            Global.Functions.PodmSuma = Global.Functions.pFokusMenoDBFPrem;
        }
        xPom = Global.Functions.PodmSuma;

        // Field info query 2 for the chosen name must be "N"; any other result shows a notice and
        // ends the method.
        if (RT.Send(Server, "FIELDInfo", 2, Global.Functions.PodmSuma) != "N")
        {
            AssessmentUtils.Functions.OZT("Upozornenie", "Nenumerické pole");
            return __Usual._NIL;
        }
        else
        {
            // Builds the SQL sum over the server's table, plus the WHERE text that the owner's
            // ZistiWhere takes from the server's SQLString, when that text is not empty. With
            // column SPOLU, table T and WHERE text "x=1", the query is "select PoplSuma =
            // SUM(SPOLU) from T where x=1".
            cFileSuma = (string)("select PoplSuma = SUM(" + xPom + ") from ");
            cFileSuma = (string)(cFileSuma + RT.IVarGet(__Usual.ToObject(Server), "NAME"));
            cPom = (string)RT.Send(this.Owner, "ZistiWhere", RT.IVarGet(__Usual.ToObject(Server), "SQLString"));
            if (RT.Len(cPom) != 0)
            {
                cFileSuma = cFileSuma + " where " + cPom;
            }
            // The oHodinyOkno info window is shown only while the query executes and is hidden
            // before the result is checked.
            RT.Send(new __Usual(Global.Functions.oHodinyOkno), "info", "Suma", xPom);
            aoValue = new SQLSelect(cFileSuma, new __Usual(Global.Functions.oSpojenie1));
            RT.Send(new __Usual(aoValue), "execute");
            RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
            // If ShowSelError_xide returns true, the query result is used. A NIL PoplSuma, as SQL
            // SUM gives over zero rows, leaves xSuma at 0.
            if ((bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(aoValue)))
            {
                if (RT.IVarGet(aoValue, "PoplSuma") != __Usual._NIL)
                {
                    xSuma = RT.IVarGet(aoValue, "PoplSuma");
                }
            }
            else
            {
                // Otherwise the sum is built by walking every record from the top. Notifications
                // are suspended during the walk, and the saved record is restored with goto before
                // notifications resume.
                nRec = (int)RT.IVarGet(__Usual.ToObject(Server), "REcNO");
                RT.Send(Server, "gotop");
                RT.Send(Server, "SuspendNotification");
                while (!(bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
                {
                    xSuma = xSuma + RT.Send(Server, "GetData", xPom);
                    RT.Send(Server, "skip");
                }
                RT.Send(Server, "goto", nRec);
                RT.Send(Server, "ResetNotification");
            }
            // The select is closed in both paths, and aoValue is then reused for the dialog that
            // shows xSuma.
            RT.Send(new __Usual(aoValue), "close");
            aoValue = null;
            aoValue = new SumaDlg(new __Usual(this));
            RT.Send(new __Usual(aoValue), "SetText", xSuma);
            RT.Send(new __Usual(aoValue), "show");
            this.StavRiadok();
        }
        return new __Usual(this);
    }

    /// <summary>
    /// Uses the same guard as _Hľadaj but returns false when it refuses. When F_Index returns true,
    /// a new ZurnalOkno is opened with the same owner, and true is returned whether or not the
    /// order changed.
    /// </summary>
    public virtual __Usual _Index(params __Usual[] args)
    {
        __Array carr;
        bool ltest;
        ltest = ((__Symbol)CurrentView == FieldSymbols._browseview) ? true : false;
        carr = new __Array(new __Usual[] { "RODCISHLADAJ", "PRIEZVHLADAJ", "RCHLADAJ", "ZOZNAM" });
        if (!ltest)
        {
            if (RT.AScanExact(carr, Core.Upper(Global.Functions.pFokusMenoDBFPrem)) > 0 || Core.Upper(RT.SubStr(Global.Functions.pFokusMenoDBFPrem, 1, 7)) == "SINGLE_")
            {
                AssessmentUtils.Functions.OZT("Nenastavená triediaca položka", "Nastav kurzor na položku, podľa ktorej chceš triediť!");
                return false;
            }
        }
        RT.Send(Browser, "SetFocus");
        if ((bool)AssessmentUtils.Functions.F_Index(this.Caption, new __Usual(this)))
        {
            new ZurnalOkno(this.Owner);
        }
        return true;
    }

    /// <summary>
    /// Hands this window to the helper of the same name.
    /// </summary>
    public virtual __Usual _Pokračuj(params __Usual[] args)
    {
        AssessmentUtils.Functions._Pokračuj(new __Usual(this));
        return new __Usual(this);
    }

    /// <summary>
    /// Clears G_TLACOPRAVA before printing, and shows the oHodinyOkno info window only while
    /// OpenTalmelorSQL runs with this window's caption.
    /// </summary>
    public virtual __Usual _Tlač(params __Usual[] args)
    {
        Global.Functions.G_TLACOPRAVA = false;
        RT.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "Tlač", "");
        TALMELOR.Functions.OpenTalmelorSQL(this.Caption, new __Usual(this));
        RT.Send(new __Usual(Global.Functions.oHodinyOkno), "Hide");
        return new __Usual(this);
    }

    /// <summary>
    /// The optional first argument is passed to F_Návrat as is, or as NIL when missing.
    /// </summary>
    public virtual __Usual _Návrat(params __Usual[] args)
    {
        __Usual pPocet = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        AssessmentUtils.Functions.F_Návrat(pPocet, new __Usual(this));
        return new __Usual(this);
    }

    /// <summary>
    /// Each call creates a new InfoPanel owned by the shell window, stores it in the global
    /// oInfoPanel, fills it with the first G_FORMAT entry plus two line breaks, and shows it.
    /// </summary>
    public virtual __Usual HelpPreOkno(params __Usual[] args)
    {
        string cnazov;
        cnazov = "";
        cnazov = (string)(Global.Functions.G_FORMAT[0] + "\r\n" + "\r\n");
        Global.Functions.oInfoPanel = new InfoPanel(new __Usual(Global.Functions.oShellOkno));
        RT.Send(new __Usual(Global.Functions.oInfoPanel), "napln", "Help", cnazov);
        RT.Send(new __Usual(Global.Functions.oInfoPanel), "show");
        return new __Usual(this);
    }

    /// <summary>
    /// The base handler runs first. Then, only when a control gains focus, its name is stored in
    /// the global pFokusMenoDBFPrem; losing focus leaves the stored name unchanged.
    /// </summary>
    public override __Usual EditFocusChange(params __Usual[] args)
    {
        __Usual oEditFocusChangeEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        base.EditFocusChange(oEditFocusChangeEvent);
        if ((bool)RT.IVarGet(__Usual.ToObject(oEditFocusChangeEvent), "GotFocus"))
            Global.Functions.pFokusMenoDBFPrem = (string)RT.IVarGet(__Usual.ToObject(oEditFocusChangeEvent), "Name");
        return __Usual._NIL;
    }

    /// <summary>
    /// Copies the current record back into the table as a new row. The row is first copied into the
    /// scratch table dbo.&lt;table&gt;_KOPIA and changed there, then inserted back, and the scratch
    /// table is dropped. Every failed statement rolls back through the owner and returns NIL. In
    /// the "Ixtevik"/VEREJDK case the source row comes from the previous year's VEREJDK table
    /// instead of the current table.
    /// </summary>
    public virtual __Usual KopiaZaznamu(params __Usual[] args)
    {
        int nRodCis;
        int nVS1;
        int nRod1;
        int nPocet;
        string cFile;
        string cNovyTmst;
        string cmst;
        string cMenoPrez;
        string cpom;
        string cRokPred;
        string cRokLast;
        cRokPred = Global.Functions.G_ROK_PREDCH;
        cRokLast = Global.Functions.G_ROK_LAST;

        // When G_ROK equals the previous-year setting, both years move back by one: cRokLast takes
        // the old previous year, and cRokPred becomes that year minus one, through Val, Str and
        // AllTrim.
        if (Global.Functions.G_ROK == cRokPred)
        {
            cRokLast = cRokPred;
            cRokPred = Core.AllTrim(RT.Str(RT.Val(cRokPred) - 1));
        }
        // RODCIS is taken as an absolute value, so all the lookups below match on the positive
        // number.
        nRodCis = (int)RT.Abs(RT.IVarGet(__Usual.ToObject(Server), "RODCIS"));
        nVS1 = (int)RT.IVarGet(__Usual.ToObject(Server), "rodcis1");
        cmst = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
        cMenoPrez = Core.AllTrim((string)RT.IVarGet(__Usual.ToObject(Server), "priezvisko"));

        cpom = cMenoPrez + ",VS=" + Core.AllTrim(RT.Str(nRodCis)) + ",VS1=" + Core.AllTrim(RT.Str(nVS1));

        // This branch runs only when G_VERSION is "Ixtevik" and the first G_FORMAT_BEZ_ROK entry
        // matches "VEREJDK" by inexact comparison.
        if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
        {
            // The source timestamp is looked up in "VEREJDK" + cRokPred by rodcis. An empty result
            // means there is no row for that year, so a notice is shown and no data is changed.
            cmst = (string)AssessmentUtils.Functions.SelectValueString("VEREJDK" + cRokPred, "tmst", "rodcis=" + Core.AllTrim(RT.Str(nRodCis)));
            if (RT.Empty(cmst))
            {
                AssessmentUtils.Functions.OZT("Upozornenie", "Daňovník " + Core.AllTrim(RT.Str(nRodCis)) + " nemá záznam v roku " + cRokPred);
                return new __Usual(this);
            }
            cMenoPrez = (string)AssessmentUtils.Functions.SelectValueString("VEREJDK" + cRokPred, "priezvisko", "rodcis=" + Core.AllTrim(RT.Str(nRodCis)));
            cpom = cMenoPrez + ",VS=" + Core.AllTrim(RT.Str(nRodCis));
            if (!(bool)AssessmentUtils.Functions.OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu z roku " + cRokPred + " - " + cpom))
            {
                return __Usual._NIL;
            }
            // After confirmation, rows for this rodcis that have rodcis1 = 0 and zero p_dan, spolu
            // and vymera are deleted and committed. This happens before nPocet is counted below.
            cFile = "delete from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=" + Core.AllTrim(RT.Str(nRodCis)) + " and rodcis1=0 and  p_dan=0 and spolu=0 and vymera=0";
            if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
            {
                RT.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            RT.Send(this.Owner, "commit");
        }
        else
        {
            if (!(bool)AssessmentUtils.Functions.OznamOtazka("Kópia záznamu", "Chceš naozaj kópiu záznamu " + cpom))
            {
                return __Usual._NIL;
            }
        }

        // The new timestamp and the highest existing rodcis1 for this number are read before the
        // copy, and they set the copy's values.
        cNovyTmst = (string)AssessmentUtils.Functions.ZistiTimeStamp();
        nRod1 = (int)AssessmentUtils.Functions.SelectValueNumeric(Global.Functions.G_FORMAT[0], "max(rodcis1) as rodcis1", "abs(rodcis)=" + Core.AllTrim(RT.Str(nRodCis)));
        if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
        {
            // SELECT INTO creates the scratch table from the row with the source timestamp, so the
            // table must not exist yet. The drop at the end is what allows the next copy.
            cFile = "select * into dbo." + (string)Global.Functions.G_FORMAT[0] + "_KOPIA from VEREJDK" + cRokPred + " where tmst='" + cmst + "'";
            if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
            {
                RT.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
        }
        else
        {
            cFile = "select * into dbo." + (string)Global.Functions.G_FORMAT[0] + "_KOPIA from " + (string)Global.Functions.G_FORMAT[0] + " where tmst='" + cmst + "'";
            if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
            {
                RT.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
        }
        // Every row in the scratch table gets the new timestamp and a positive rodcis, so the
        // inserted row does not share the source's tmst.
        cFile = "update dbo." + (string)Global.Functions.G_FORMAT[0] + "_KOPIA set tmst='" + cNovyTmst + "'";
        cFile = cFile + ", rodcis=abs(rodcis)";
        if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
        {
            // In the VEREJDK case, if no rows remain for this rodcis (for example after the delete
            // above), the copy gets rodcis1 0. Otherwise it gets max + 1: with existing rodcis1
            // values 0 and 1, the copy gets 2. The checked addition throws on int overflow.
            nPocet = (int)AssessmentUtils.Functions.SelectPocet(Global.Functions.G_FORMAT[0], "abs(rodcis)=" + Core.AllTrim(RT.Str(nRodCis)));
            if (nPocet == 0)
            {
                cFile = cFile + ", rodcis1=0";
            }
            else
            {
                cFile = cFile + ", rodcis1=" + Core.AllTrim(RT.Str(checked(nRod1 + 1)));
            }
        }
        else
        {
            cFile = cFile + ", rodcis1=" + Core.AllTrim(RT.Str(checked(nRod1 + 1)));
        }
        // Optional columns are updated only when field info query 1 on the server returns a
        // non-NIL value for them. rodcis_dodv takes the source rodcis1, and pozn or poznamka get
        // the trimmed text followed by a copy note with that value.
        if (RT.Send(Server, "FIELDInfo", 1, "RODCIS_DODV") != __Usual._NIL)
        {
            cFile = cFile + ", rodcis_dodv=" + Core.AllTrim(RT.Str(nVS1));
        }
        if (RT.Send(Server, "FIELDInfo", 1, "POZN") != __Usual._NIL)
        {
            cFile = cFile + ", pozn=rtrim(ltrim(pozn))+' kópia zaznamu VS1=" + Core.AllTrim(RT.Str(nVS1)) + "'";
        }
        if (RT.Send(Server, "FIELDInfo", 1, "POZNAMKA") != __Usual._NIL)
        {
            cFile = cFile + ", poznamka=rtrim(ltrim(poznamka))+' kópia zaznamu VS1=" + Core.AllTrim(RT.Str(nVS1)) + "'";
        }
        if (Global.Functions.G_VERSION == "Ixtevik" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJDK"))
        {
            // In the VEREJDK case the copy covers the whole cRokLast year, from 01.01 to 31.12.
            cFile = cFile + ",datumod='01.01." + cRokLast + "',datumdo='31.12." + cRokLast + "'";
        }
        if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
        {
            RT.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        // SELECT * inserts the scratch row back, so the scratch table's columns must line up with
        // the target table; in the VEREJDK case the source is the previous year's table.
        cFile = "insert into " + (string)Global.Functions.G_FORMAT[0] + " select * from dbo." + (string)Global.Functions.G_FORMAT[0] + "_KOPIA";
        if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
        {
            RT.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        cFile = "drop table dbo." + (string)Global.Functions.G_FORMAT[0] + "_KOPIA";
        if (!(bool)RT.Send(this.Owner, "StmtExec", cFile))
        {
            RT.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        // The commit comes only after the drop succeeds. The window is then reopened on the new
        // row by its timestamp.
        RT.Send(this.Owner, "commit");
        AssessmentUtils.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cNovyTmst, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
        return new __Usual(this);
    }

    #endregion
    #endregion

    #endregion
}
