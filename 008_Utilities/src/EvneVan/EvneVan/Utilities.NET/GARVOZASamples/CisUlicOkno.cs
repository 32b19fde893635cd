/*
 * Maintains two lookup tables through one data window: cisulic, holding streets with their postal
 * code and post office, and doruc_rajon, assigning a delivery district to a street and number. The
 * window Caption doubles as the mode: the two base captions mean browsing, while captions ending
 * in Nový záznam or Úprava mean an add or edit is open, and MetRefres reads it to choose which
 * table to load into the oSFCisUlicList subform. btnPridat and btnUpravit unlock the edit fields
 * and set that caption. btnOk dispatches on it to an insert or update method, then reloads the
 * list on the saved row, and btnNavrat cancels or closes. SQL is built as text, run through
 * StmtExec and followed by Commit or Rollback.
 */
using XSharp;
using XSharp.Internal;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Globals = Global.Functions;
using Utils = Utilities.Functions;

public partial class CisUlicOkno : DataWindow
{
    /// <summary>
    /// MB_YESNO and MB_ICONQUESTION are added together into the TextBox Type in btnVymazat, and
    /// IDYES is compared with the value Show returns to detect the Yes answer.
    /// </summary>
    private const int MB_YESNO = 0x04;
    private const int MB_ICONQUESTION = 0x20;
    private const int IDYES = 6;

    protected DataColumn oDBULICA;
    protected DataColumn oDBORIENT;
    protected DataColumn oDBPSC;
    protected DataColumn oDBID_ULICA;
    protected DataColumn oDBID;
    protected DataColumn oDBMESTO;
    protected DataColumn oDBPOPIS;
    protected DataColumn oDBPOLEHLADAJ;
    protected SingleLineEdit oDCPoleHladaj;
    protected PushButton oCCBtnHladat;
    protected PushButton oCCBtnHladatDalej;
    protected SingleLineEdit oDCUlica;
    protected SingleLineEdit oDCorient;
    protected SingleLineEdit oDCpsc;
    protected SingleLineEdit oDCMesto;
    protected SingleLineEdit oDCPopis;
    protected PushButton oCCbtnOk;
    protected PushButton oCCbtnNavrat;
    protected PushButton oCCbtnPridat;
    protected PushButton oCCbtnUpravit;
    protected PushButton oCCbtnVymazat;
    protected FixedText oDCFixedText1;
    protected FixedText oDCFixedText2;
    protected FixedText oDCFixedText3;
    protected FixedText oDCFixedText4;
    protected GroupBox oDCGroupBox1;
    protected SingleLineEdit oDCid_ulica;
    protected FixedText oDCtxtId_Ulica;
    protected PushButton oCCbtnZoznam;
    protected SingleLineEdit oDCId;
    /// <summary>
    /// The subform that browses the loaded table; MetRefres hands it the SQLSelect with Use, and
    /// edit, delete and update code read the current row through its Server.
    /// </summary>
    protected CisUlicList oSFCisUlicList;
    /// <summary>
    /// Set to "rajon" only in PostInit when uExtra is "rajon"; every later branch tests it to
    /// choose between the district table and the street table and their captions.
    /// </summary>
    public string expTabulka;

    /// <summary>
    /// Each property below forwards to FIELDGET/FIELDPUT with a ControlSymbols symbol, so reading
    /// or assigning it goes through the window's data field rather than a backing variable; psc
    /// maps to the PostalCode symbol.
    /// </summary>
    public virtual __Usual Id
    {
        get { return FIELDGET(ControlSymbols.Id); }
        set { FIELDPUT(ControlSymbols.Id, value); }
    }

    public virtual __Usual id_ulica
    {
        get { return FIELDGET(ControlSymbols._id_ulica); }
        set { FIELDPUT(ControlSymbols._id_ulica, value); }
    }

    public virtual __Usual Mesto
    {
        get { return FIELDGET(ControlSymbols._mesto); }
        set { FIELDPUT(ControlSymbols._mesto, value); }
    }

    public virtual __Usual orient
    {
        get { return FIELDGET(ControlSymbols._orient); }
        set { FIELDPUT(ControlSymbols._orient, value); }
    }

    public virtual __Usual PoleHladaj
    {
        get { return FIELDGET(ControlSymbols._polehladaj); }
        set { FIELDPUT(ControlSymbols._polehladaj, value); }
    }

    public virtual __Usual Popis
    {
        get { return FIELDGET(ControlSymbols._popis); }
        set { FIELDPUT(ControlSymbols._popis, value); }
    }

    public virtual __Usual psc
    {
        get { return FIELDGET(ControlSymbols.PostalCode); }
        set { FIELDPUT(ControlSymbols.PostalCode, value); }
    }

    public virtual __Usual Ulica
    {
        get { return FIELDGET(ControlSymbols._ulica); }
        set { FIELDPUT(ControlSymbols._ulica, value); }
    }

    /// <summary>
    /// Doubles every single quote so a value can be placed inside a quoted SQL string literal, e.g.
    /// O'Neil becomes O''Neil; null is returned unchanged.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual BtnHladat(params __Usual[] x)
    {
        // Passes the search text as pulica, NIL as ppsc and "FIND" as pmesto, which selects
        // MetRefres' substring-search branch from the first row; a result of 0 means no row
        // matched, and only then is the warning shown.
        if (MetRefres(oDCPoleHladaj.Value, __Usual._NIL, "FIND") > 0)
        {
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Zadaná hodnota sa nenašla");
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual BtnHladatDalej(params __Usual[] x)
    {
        // FINDNEXT makes MetRefres start at Globals.G_RECNO + 1, and G_RECNO is the record number
        // the previous successful FIND or FINDNEXT stored, so repeated presses walk forward
        // through the matches.
        if (MetRefres(oDCPoleHladaj.Value, __Usual._NIL, "FINDNEXT", Globals.G_RECNO) > 0)
        {
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Ďalšia hodnota sa nenašla");
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNavrat(params __Usual[] x)
    {
        // The two base captions mean the window is browsing, so the button closes it; any other
        // caption means an add or edit is open, and the else branch cancels it instead.
        if (Caption == "Číselník ulíc" || Caption == "Číselník doručovacích rajónov")
        {
            if (Caption == "Číselník ulíc")
            {
                // Closing the street window also sends NaplnCisUlic to the shell window after
                // EndWindow; closing the district window sends nothing.
                EndWindow();
                RT.__InternalSend(Globals.oShellOkno, "NaplnCisUlic");
            }
            else
            {
                EndWindow();
            }
        }
        else
        {
            // Cancel path: restores the browse caption for the current table, clears and locks the
            // fields, re-enables the list buttons and hides OK, leaving the database untouched.
            if (RT.__StringEquals(expTabulka, "rajon"))
            {
                Caption = "Číselník doručovacích rajónov";
            }
            else
            {
                Caption = "Číselník ulíc";
            }
            NulujPolia();
            ReadOnly("ANO");
            DisableBtn("NIE");
            oCCbtnOk.Hide();
        }
        return this;
    }

    /// <summary>
    /// Dispatches on the caption set by btnPridat or btnUpravit; the match uses __InexactEquals, so
    /// the caption text must begin the same way as these literals.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOk(params __Usual[] x)
    {
        // Stays 0 for an unknown caption or a failed or declined save, so the shared reset at the
        // end runs only when the chosen method reported 1.
        int nPomocna = 0;
        if (__Usual.__InexactEquals(Caption, "Číselník ulíc - Nový záznam"))
        {
            nPomocna = (int)InsCisUlic();
            if (nPomocna == 1)
            {
                ReadOnly("ANO");
                // MetRefres must run before NulujPolia because it reads the edit fields to find
                // the saved row; clearing them first would lose the row to reposition on.
                MetRefres(oDCUlica.Value, oDCpsc.Value, oDCMesto.Value);
                NulujPolia();
            }
        }
        else if (__Usual.__InexactEquals(Caption, "Číselník ulíc - Úprava"))
        {
            nPomocna = (int)UpdateCisUlic();
            if (nPomocna == 1)
            {
                ReadOnly("ANO");
                MetRefres(oDCUlica.Value, oDCpsc.Value, oDCMesto.Value);
                NulujPolia();
            }
        }
        else if (__Usual.__InexactEquals(Caption, "Číselník doruč. rajónov - Nový záznam"))
        {
            nPomocna = (int)InsDorRajon();
            if (nPomocna == 1)
            {
                ReadOnly("ANO");
                // The fourth argument lands in MetRefres' precno slot, which the three-value match
                // branch does not read; the table is picked from the caption, which here still
                // contains "raj".
                MetRefres(oDCUlica.Value, oDCpsc.Value, oDCMesto.Value, "RAJON");
                NulujPolia();
            }
        }
        else if (__Usual.__InexactEquals(Caption, "Číselník doruč. rajónov - Úprava"))
        {
            nPomocna = (int)UpdateDorRajon();
            if (nPomocna == 1)
            {
                ReadOnly("ANO");
                MetRefres(oDCUlica.Value, oDCpsc.Value, oDCMesto.Value, "RAJON");
                NulujPolia();
            }
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Neznámy kód činnosti");
        }

        // After a successful save the caption returns to the browse form; this must follow the
        // MetRefres call above, because MetRefres reads the caption to pick the table.
        if (nPomocna == 1)
        {
            if (RT.__StringEquals(expTabulka, "rajon"))
            {
                Caption = "Číselník doručovacích rajónov";
            }
            else
            {
                Caption = "Číselník ulíc";
            }
            ReadOnly("ANO");
            DisableBtn("NIE");
            oCCbtnOk.Hide();
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPridat(params __Usual[] x)
    {
        // Unlocking the fields and disabling the list buttons puts the window into add mode; the
        // caption set next is what btnOk later dispatches on.
        ReadOnly("NIE");
        DisableBtn("ANO");
        if (RT.__StringEquals(expTabulka, "rajon"))
        {
            Caption = "Číselník doruč. rajónov - Nový záznam";
        }
        else
        {
            Caption = "Číselník ulíc - Nový záznam";
        }
        // For the two named G_VERSION values the city and postal code are prefilled with fixed
        // values; for any other version both start empty.
        if (RT.__StringEquals(Globals.G_VERSION, "Velrifen"))
        {
            oDCMesto.Value = "Velrifen";
            oDCpsc.Value = "90301";
        }
        else if (RT.__StringEquals(Globals.G_VERSION, "DravaLin"))
        {
            oDCMesto.Value = "DravaLin";
            oDCpsc.Value = "90029";
        }
        else
        {
            oDCMesto.Value = "";
            oDCpsc.Value = "";
        }
        oCCbtnOk.Show();
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnUpravit(params __Usual[] x)
    {
        string cUlica = "";
        string cObezna = "";
        __Array aPomocna;
        ReadOnly("NIE");
        DisableBtn("ANO");
        if (RT.__StringEquals(expTabulka, "rajon"))
        {
            Caption = "Číselník doruč. rajónov - Úprava";
            // In the district table the Posta column holds the district number, so it is converted
            // with Str before trimming; in the street table it is a string and is cast directly.
            oDCMesto.Value = Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "Posta")));
        }
        else
        {
            Caption = "Číselník ulíc - Úprava";
            oDCMesto.Value = Core.AllTrim((string)RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "Posta"));
        }

        // A street row without an id cannot be targeted by UpdateCisUlic's where id= clause, so
        // the edit is refused and the window closes; district rows are updated by id_zaznam
        // instead and skip this check.
        if (!RT.__StringEquals(expTabulka, "rajon") && __Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id"), __Usual._NIL))
        {
            oCCbtnOk.Disable();
            Utils.OZT("Oznam", "Tabuľka Cisulic neobsahuje ID identity, úprava nie je možná");
            EndWindow();
            return this;
        }

        // UpdateCisUlic later reads this hidden field as the row key, so btnOk's update path
        // depends on it being filled here.
        oDCId.Value = RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id");

        // RozdelUlicu splits the stored street text into two parts: the first fills the street
        // field and the second the orientation-number field, so the two can be edited separately
        // and recombined on save.
        aPomocna = (__Array)Utils.RozdelUlicu(Core.AllTrim((string)RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "ULICA")));
        cUlica = (string)aPomocna[0];
        cObezna = (string)aPomocna[1];
        oDCUlica.Value = cUlica;
        oDCorient.Value = cObezna;
        oDCpsc.Value = Core.AllTrim((string)RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "PSC"));
        oDCUlica.SetFocus();
        oCCbtnOk.Show();

        // The G_ROK, G_VERSION and G_FORMAT_BEZ_ROK test is the same one that controls the
        // id_ulica column in PostInit and InsCisUlic; only when it holds is the row's id_ulica
        // shown.
        if (RT.Val(Globals.G_ROK) >= 2019 && (RT.__StringEquals(Globals.G_VERSION, "Velrifen") || RT.__StringEquals(Globals.G_VERSION, "DravaLin")) && __Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            oDCid_ulica.Value = RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id_ulica");
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnVymazat(params __Usual[] x)
    {
        TextBox oOkno1;
        string cPomocna = "";
        bool lPomocna2 = false;
        string cPomocna1 = "";
        string cPomocna3 = "";
        string cPomocna4 = "";
        string cPomocna5 = "";
        int nID = 0;

        // Streets are deleted by id, so a row with a NIL id is rejected before asking; for
        // districts the delete uses the list's ID_zaznam instead.
        if (!RT.__StringEquals(expTabulka, "rajon") && __Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id"), __Usual._NIL))
        {
            oCCbtnOk.Disable();
            Utils.OZT("Oznam", "Tabuľka Cisulic neobsahuje ID identity, vymazanie nie je možné");
            return this;
        }

        if (!RT.__StringEquals(expTabulka, "rajon"))
        {
            nID = (int)RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id");
        }

        if (RT.__StringEquals(expTabulka, "rajon"))
        {
            cPomocna5 = "Výmaz z číselníka doruč. rajónov";
        }
        else
        {
            cPomocna5 = "Výmaz z číselníka ulíc";
        }
        oOkno1 = new TextBox(this, cPomocna5, "Ulica --> " + RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "ulica"));
        oOkno1.Type = MB_ICONQUESTION + MB_YESNO;

        if (oOkno1.Show() == IDYES)
        {
            if (RT.__StringEquals(expTabulka, "rajon"))
            {
                cPomocna = "delete from doruc_rajon where id_zaznam=" + Core.AllTrim(RT.Str(oSFCisUlicList.ID_zaznam));
            }
            else
            {
                cPomocna = "delete from cisulic where id=" + Core.AllTrim(RT.Str(nID));
            }

            // Before deleting, the list steps one row back and records that neighbour's street,
            // code and post office, so that after the delete MetRefres can reposition on it.
            RT.__InternalSend(oSFCisUlicList.Server, "Skip", -1);

            if (!RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "BOF"))
            {
                cPomocna1 = (string)oSFCisUlicList.Ulica;
            }
            else
            {
                // At BOF there is no previous row and "Z" is stored in each slot; unless some row
                // matches those three values, MetRefres falls back to the first row.
                cPomocna1 = "Z";
            }

            if (!RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "BOF"))
            {
                cPomocna3 = (string)oSFCisUlicList.psc;
            }
            else
            {
                cPomocna3 = "Z";
            }

            if (RT.__StringEquals(expTabulka, "rajon"))
            {
                if (!RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "BOF"))
                {
                    // The district row's post-office column holds a number, hence Str before
                    // trimming; the street table's value is cast to string directly.
                    cPomocna4 = Core.AllTrim(RT.Str(oSFCisUlicList.posta));
                }
                else
                {
                    cPomocna4 = "Z";
                }
            }
            else
            {
                if (!RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "BOF"))
                {
                    cPomocna4 = (string)oSFCisUlicList.posta;
                }
                else
                {
                    cPomocna4 = "Z";
                }
            }

            // Unlike the insert and update methods, which use Globals.oShellOkno, this delete
            // sends StmtExec, Commit and Rollback to the window's Owner; on failure the method
            // returns NIL without refreshing the list.
            lPomocna2 = RT.__InternalSend(Owner, "StmtExec", cPomocna);
            if (!lPomocna2)
            {
                RT.__InternalSend(Owner, "Rollback");
                return __Usual._NIL;
            }
            else
            {
                RT.__InternalSend(Owner, "Commit");
                MetRefres(cPomocna1, cPomocna3, cPomocna4);
            }
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZoznam(params __Usual[] x)
    {
        string query = "";
        string get = "";

        // Lists only rows whose id_ulica exceeds 9000, the range InsCisUlic assigns from 9001
        // upward.
        query = "select * from cisulic Where id_ulica>9000 order by ulica";
        SQLSelect sel = new SQLSelect(query, Globals.oSpojenie1);
        sel.Execute();
        if (!Utils.ShowSelError_xide(false, false, sel))
        {
            return __Usual._NIL;
        }
        if (sel.BoF)
        {
            sel.Close();
            sel = null;
            return __Usual._NIL;
        }

        get = "Zoznam špec.ulíc\r\n\r\n";
        while (!sel.EoF)
        {
            // Each row becomes one line in the form ulica, two spaces, psc, a comma, posta, then "
            // ID:" and id_ulica, all trimmed; the whole text is shown once the cursor reaches EOF.
            get = get +
                Core.AllTrim((string)sel.FIELDGET(ControlSymbols._ulica)) +
                "  " +
                Core.AllTrim((string)sel.FIELDGET(ControlSymbols.PostalCode)) +
                "," +
                Core.AllTrim((string)sel.FIELDGET(ControlSymbols._posta)) +
                " ID:" +
                Core.AllTrim(RT.Str(sel.FIELDGET(ControlSymbols._id_ulica))) +
                "\r\n";
            sel.Skip();
        }
        sel.Close();

        Utils.ZobrazCezWrite(get);

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "A_N" })]
    public virtual __Usual DisableBtn(params __Usual[] x)
    {
        // "ANO" disables the add, edit and delete buttons and hides the search controls; any other
        // value, NIL included, restores them.
        int argCount = x == null ? 0 : x.Length;
        __Usual A_N = argCount < 1 ? __Usual._NIL : x[0];

        if (__Usual.__InexactEquals(A_N, "ANO"))
        {
            oCCbtnPridat.Disable();
            oCCbtnUpravit.Disable();
            oCCbtnVymazat.Disable();
            oDCGroupBox1.Hide();
            oDCPoleHladaj.Hide();
            oCCBtnHladat.Hide();
            oCCBtnHladatDalej.Hide();
        }
        else
        {
            oCCbtnPridat.Enable();
            oCCbtnUpravit.Enable();
            oCCbtnVymazat.Enable();
            oDCGroupBox1.Show();
            oDCPoleHladaj.Show();
            oCCBtnHladat.Show();
            oCCBtnHladatDalej.Show();
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual InsCisUlic(params __Usual[] x)
    {
        string cPomocna = "";
        string cPomocna1 = "";
        string cPomocna2 = "";
        string cPomocna3 = "";
        string cPomocna4 = "";
        bool lPomocna2 = false;
        int nPomID = 0;
        __Array aPomocna;

        // All three of street, code and city must be non-NIL and non-empty; the orientation number
        // is optional and is appended to the street only when present.
        if (!__Usual.__InexactEquals(oDCUlica.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCpsc.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCMesto.Value, __Usual._NIL) &&
            RT.Len(oDCUlica.Value) != 0 && RT.Len(oDCpsc.Value) != 0 && RT.Len(oDCMesto.Value) != 0)
        {
            cPomocna1 = Core.AllTrim((string)oDCUlica.Value);
            if (!RT.Empty(oDCorient.Value))
            {
                cPomocna4 = Core.AllTrim((string)oDCorient.Value);
            }
            cPomocna2 = Core.AllTrim((string)oDCpsc.Value);
            cPomocna3 = Core.AllTrim((string)oDCMesto.Value);
            if (!RT.Empty(cPomocna4))
            {
                cPomocna1 = cPomocna1 + " " + cPomocna4;
            }
            // Removes a space after a slash, e.g. street "Lipová" plus orientation "12/ A" gives
            // "Lipová 12/ A", which becomes "Lipová 12/A".
            cPomocna1 = RT.StrTran(cPomocna1, "/ ", "/");

            // In the id_ulica mode an exact duplicate of street, code and city is refused, and a
            // new id_ulica is taken as max+1, e.g. 9005 gives 9006; when the max comes back as 0
            // the sequence starts at 9001.
            if (RT.Val(Globals.G_ROK) >= 2019 && (RT.__StringEquals(Globals.G_VERSION, "Velrifen") || RT.__StringEquals(Globals.G_VERSION, "DravaLin")) && __Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "ODPADY"))
            {
                if ((int)Utils.SelectPocet("cisulic", "ulica='" + EscapeSql(cPomocna1) + "' and psc='" + EscapeSql(cPomocna2) + "' and posta='" + EscapeSql(cPomocna3) + "'") > 0)
                {
                    Utils.OZT("Upozornenie", "Ulica " + cPomocna1 + "," + cPomocna2 + " " + cPomocna3 + " už v CISPOPL existuje");
                    return 0;
                }
                nPomID = (int)Utils.SelectValueNumeric("cisulic", "max(id_ulica) as MAXID");
                if (nPomID == 0)
                {
                    nPomID = 9001;
                }
                else
                {
                    nPomID = nPomID + 1;
                }
            }
            else
            {
                // Outside that mode no id is assigned and the insert below carries only three
                // values.
                nPomID = 0;
            }

            aPomocna = (__Array)Utils.RozdelUlicu(cPomocna1);

            // Compares each stored street's text up to its first space with the first part
            // returned by RozdelUlicu; when nothing matches, the user must confirm adding a new
            // street, and declining returns 0 without writing.
            if ((int)Utils.SelectPocet("Cisulic", "left(ulica,charindex(' ',ulica))='" + EscapeSql(RT.AsString(aPomocna[0])) + "'") == 0)
            {
                if (!Utils.OznamOtazka("Ulica " + Core.AllTrim((string)oDCUlica.Value) + " neexistuje v číselníku", "Chceš naozaj pridať novú ulicu ?"))
                {
                    return 0;
                }
            }

            // The insert lists values by position with no column names, so their order must follow
            // the cisulic column order: street, postal code, post office, then id_ulica in that
            // mode.
            cPomocna = "insert into cisulic values (";
            cPomocna = cPomocna + "'" + EscapeSql(cPomocna1) + "'";
            cPomocna = cPomocna + ",'" + EscapeSql(cPomocna2) + "','" + EscapeSql(cPomocna3) + "'";
            if (RT.Val(Globals.G_ROK) >= 2019 && (RT.__StringEquals(Globals.G_VERSION, "Velrifen") || RT.__StringEquals(Globals.G_VERSION, "DravaLin")) && __Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "ODPADY"))
            {
                cPomocna = cPomocna + "," + Core.AllTrim(RT.Str(nPomID));
            }
            cPomocna = cPomocna + ")";

            // Returns 1 only after Commit; btnOk treats any other result as a failed save and
            // keeps the form open.
            lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
            if (!lPomocna2)
            {
                RT.__InternalSend(Globals.oShellOkno, "Rollback");
                return 0;
            }
            else
            {
                RT.__InternalSend(Globals.oShellOkno, "Commit");
                return 1;
            }
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Nezadané potrebné údaje!");
            return 0;
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual InsDorRajon(params __Usual[] x)
    {
        string cPomocna = "";
        string cPomocna1 = "";
        string cPomocna2 = "";
        string cPomocna3 = "";
        bool lPomocna2 = false;

        if (!__Usual.__InexactEquals(oDCUlica.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCpsc.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCMesto.Value, __Usual._NIL) &&
            RT.Len(oDCUlica.Value) != 0 && RT.Len(oDCpsc.Value) != 0 && RT.Len(oDCMesto.Value) != 0)
        {
            cPomocna1 = Core.AllTrim((string)oDCUlica.Value);
            cPomocna2 = Core.AllTrim((string)oDCpsc.Value);
            cPomocna3 = Core.AllTrim((string)oDCMesto.Value);

            // The fields hold district data here: the city field is the district, the street field
            // the street, and the code field the house number, matching the labels PostInit sets,
            // and they are inserted positionally in the order district, street, number.
            cPomocna = "insert into doruc_rajon values (";
            cPomocna = cPomocna + "'" + EscapeSql(cPomocna3) + "'";
            cPomocna = cPomocna + ",'" + EscapeSql(cPomocna1) + "'";
            cPomocna = cPomocna + ",'" + EscapeSql(cPomocna2) + "')";

            lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
            if (!lPomocna2)
            {
                RT.__InternalSend(Globals.oShellOkno, "Rollback");
                return 0;
            }
            else
            {
                // After the district row is inserted, evidpopl.hro is set from doruc_rajon for
                // rows whose ulica matches and whose nazov contains "senec"; Commit is sent only
                // after both statements succeed, and a failure at either step sends Rollback.
                cPomocna = "update evidpopl set hro=(select rajon from doruc_rajon where ulica='" + EscapeSql(cPomocna1) + "' and cislo='" + EscapeSql(cPomocna2) + "')";
                cPomocna = cPomocna + " where ulica like '";
                // When the number text contains "celá", any ulica beginning with the street
                // matches via a trailing %; otherwise the pattern is street, a space and the
                // number, with no wildcard.
                if (Core.At("celá", Core.Lower(cPomocna2)) != 0)
                {
                    cPomocna = cPomocna + EscapeSql(cPomocna1) + "%";
                }
                else
                {
                    cPomocna = cPomocna + EscapeSql(cPomocna1) + " " + EscapeSql(cPomocna2);
                }
                cPomocna = cPomocna + "' and nazov like '%senec%'";

                lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
                if (!lPomocna2)
                {
                    RT.__InternalSend(Globals.oShellOkno, "Rollback");
                    return 0;
                }
                else
                {
                    RT.__InternalSend(Globals.oShellOkno, "Commit");
                    return 1;
                }
            }
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Nezadané potrebné údaje!");
            return 0;
        }
    }

    [ClipperCallingConvention(new string[] { "pulica", "ppsc", "pmesto", "precno", "pTabulka" })]
    public virtual __Usual MetRefres(params __Usual[] x)
    {
        int argCount = x == null ? 0 : x.Length;
        __Usual pulica = argCount < 1 ? __Usual._NIL : x[0];
        __Usual ppsc = argCount < 2 ? __Usual._NIL : x[1];
        __Usual pmesto = argCount < 3 ? __Usual._NIL : x[2];
        __Usual precno = argCount < 4 ? __Usual._NIL : x[3];
        __Usual pTabulka = argCount < 5 ? __Usual._NIL : x[4];
        int nPomocnaRec = 0;
        SQLSelect oPomocnaTable;
        string cCompare = "";
        string cPomocna = "";

        // The caption chooses the table: any caption containing "raj", in browse or edit form,
        // loads doruc_rajon with cislo and rajon aliased to psc and posta, so the rest of the
        // method reads both tables through the same field symbols.
        if (Core.At("raj", (string)Caption) != 0)
        {
            cCompare = "select ulica, psc=cislo, posta=rajon,id_zaznam from doruc_rajon order by ulica";
        }
        else
        {
            cCompare = "select * from cisulic order by ulica";
        }
        oPomocnaTable = new SQLSelect(cCompare, Globals.oSpojenie1);
        oPomocnaTable.Execute();
        if (!Utils.ShowSelError_xide(false, false, oPomocnaTable))
        {
            return nPomocnaRec;
        }
        // BoF right after Execute means the query returned no rows; the browser is hidden and 0
        // returned.
        if (oPomocnaTable.BoF)
        {
            oPomocnaTable.Close();
            oPomocnaTable = null;
            RT.__InternalSend(oSFCisUlicList.Browser, "Hide");
            return nPomocnaRec;
        }

        RT.__InternalSend(oSFCisUlicList.Browser, "Show");

        // Mode one: with all three values given, the first row whose ulica, psc and posta equal
        // them is taken; posta goes through AsString because the district table stores it as a
        // number.
        if (__Usual.__InexactNotEquals(pulica, __Usual._NIL) && __Usual.__InexactNotEquals(ppsc, __Usual._NIL) && __Usual.__InexactNotEquals(pmesto, __Usual._NIL))
        {
            oPomocnaTable.GoTop();
            while (!oPomocnaTable.EoF)
            {
                if (__Usual.__InexactEquals(oPomocnaTable.FIELDGET(ControlSymbols._ulica), pulica) &&
                    __Usual.__InexactEquals(oPomocnaTable.FIELDGET(ControlSymbols.PostalCode), ppsc) &&
                    __Usual.__InexactEquals(RT.AsString(oPomocnaTable.FIELDGET(ControlSymbols._posta)), pmesto))
                {
                    nPomocnaRec = (int)oPomocnaTable.RecNo;
                    break;
                }
                oPomocnaTable.Skip();
            }
        }
        else if (__Usual.__InexactNotEquals(pulica, __Usual._NIL) && __Usual.__InexactEquals(ppsc, __Usual._NIL) && (pmesto == "FIND" || pmesto == "FINDNEXT"))
        {
            if (pmesto == "FINDNEXT")
            {
                oPomocnaTable.GoTo(precno + 1);
            }
            else
            {
                oPomocnaTable.GoTop();
            }
            while (!oPomocnaTable.EoF)
            {
                cPomocna = Core.AllTrim((string)oPomocnaTable.FIELDGET(ControlSymbols._ulica)) + ", ";
                cPomocna = cPomocna + Core.AllTrim((string)oPomocnaTable.FIELDGET(ControlSymbols.PostalCode)) + ", ";
                cPomocna = cPomocna + Core.AllTrim(RT.AsString(oPomocnaTable.FIELDGET(ControlSymbols._posta)));
                if (Core.At(Core.Lower((string)pulica), Core.Lower(cPomocna)) != 0)
                {
                    nPomocnaRec = (int)oPomocnaTable.RecNo;
                    Globals.G_RECNO = nPomocnaRec;
                    break;
                }
                oPomocnaTable.Skip();
            }
        }
        else
        {
            // With no usable arguments, as from PostInit, the list simply starts at the first row.
            oPomocnaTable.GoTop();
        }

        // The fresh SQLSelect replaces the subform's data source each call; the list then moves to
        // the found record, or to the top when the result is 0, which is also the return value.
        oSFCisUlicList.Use(oPomocnaTable);
        RT.__InternalSend(oSFCisUlicList.Browser, "SetStandardStyle", 0);
        RT.__InternalSend(oSFCisUlicList.Browser, "SetFocus");
        if (nPomocnaRec > 0)
        {
            oSFCisUlicList.GoTo(nPomocnaRec);
        }
        else
        {
            oSFCisUlicList.GoTop();
        }
        oSFCisUlicList.SetFocus();
        return nPomocnaRec;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NulujPolia(params __Usual[] x)
    {
        oDCUlica.Value = "";
        oDCorient.Value = "";
        oDCpsc.Value = "";
        oDCMesto.Value = "";
        oDCPopis.Value = "";
        return this;
    }

    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] x)
    {
        int argCount = x != null ? x.Length : 0;
        __Usual oWindow = argCount >= 1 ? x[0] : __Usual._NIL;
        __Usual iCtlID = argCount >= 2 ? x[1] : __Usual._NIL;
        __Usual oServer = argCount >= 3 ? x[2] : __Usual._NIL;
        __Usual uExtra = argCount >= 4 ? x[3] : __Usual._NIL;

        // Any uExtra other than "rajon", NIL included, leaves the window in street mode with its
        // designed caption and labels.
        if (__Usual.__InexactNotEquals(uExtra, __Usual._NIL))
        {
            if (__Usual.__InexactEquals(uExtra, "rajon"))
            {
                Caption = "Číselník doručovacích rajónov";
                expTabulka = "rajon";
                // In district mode the code field holds the house number and the city field the
                // district, which the insert and update methods rely on.
                oDCFixedText2.Caption = "Číslo";
                oDCFixedText3.Caption = "Rajón";
            }
        }

        if (RT.Val(Globals.G_ROK) >= 2019 && (RT.__StringEquals(Globals.G_VERSION, "Velrifen") || RT.__StringEquals(Globals.G_VERSION, "DravaLin")) && __Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            oDCid_ulica.Show();
            oDCtxtId_Ulica.Show();
            oCCbtnZoznam.Show();
        }

        // Called with no arguments, so the table is chosen from the caption just set and the list
        // opens at its first row.
        MetRefres();

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "A_N" })]
    public virtual __Usual ReadOnly(params __Usual[] x)
    {
        int argCount = x == null ? 0 : x.Length;
        __Usual A_N = argCount < 1 ? __Usual._NIL : x[0];

        // "NIE" unlocks the five edit fields and focuses the street field; any other value, NIL
        // included, locks them and returns focus to the list.
        if (__Usual.__InexactEquals(A_N, "NIE"))
        {
            oDCUlica.ReadOnly = false;
            oDCorient.ReadOnly = false;
            oDCpsc.ReadOnly = false;
            oDCMesto.ReadOnly = false;
            oDCPopis.ReadOnly = false;
            oDCUlica.SetFocus();
        }
        else
        {
            oDCUlica.ReadOnly = true;
            oDCorient.ReadOnly = true;
            oDCpsc.ReadOnly = true;
            oDCMesto.ReadOnly = true;
            oDCPopis.ReadOnly = true;
            oSFCisUlicList.SetFocus();
        }
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual UpdateCisUlic(params __Usual[] x)
    {
        string cPomocna = "";
        string cPomocna1 = "";
        string cPomocna2 = "";
        string cPomocna3 = "";
        string cPomocna4 = "";
        bool lPomocna2 = false;
        int nPomID = 0;
        __Array aPomocna;

        if (!__Usual.__InexactEquals(oDCUlica.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCpsc.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCMesto.Value, __Usual._NIL) &&
            RT.Len(oDCUlica.Value) != 0 && RT.Len(oDCpsc.Value) != 0 && RT.Len(oDCMesto.Value) != 0)
        {
            // The row key comes from the hidden id field filled by btnUpravit, so this update is
            // valid only after that method has run for the same row.
            nPomID = (int)oDCId.Value;
            cPomocna1 = Core.AllTrim((string)oDCUlica.Value);
            // Unlike InsCisUlic, the orientation field is trimmed without an empty check; an empty
            // result is skipped by the test below, so nothing is appended.
            cPomocna4 = Core.AllTrim((string)oDCorient.Value);
            cPomocna2 = Core.AllTrim((string)oDCpsc.Value);
            cPomocna3 = Core.AllTrim((string)oDCMesto.Value);
            if (!RT.Empty(cPomocna4))
            {
                cPomocna1 = cPomocna1 + " " + cPomocna4;
            }
            cPomocna1 = RT.StrTran(cPomocna1, "/ ", "/");

            aPomocna = (__Array)Utils.RozdelUlicu(cPomocna1);

            // The same first-word check as in InsCisUlic: an unknown street name needs
            // confirmation, and declining returns 0 with nothing written.
            if ((int)Utils.SelectPocet("Cisulic", "left(ulica,charindex(' ',ulica))='" + EscapeSql(RT.AsString(aPomocna[0])) + "'") == 0)
            {
                if (!Utils.OznamOtazka("Ulica " + cPomocna1 + " neexistuje v číselníku", "Chceš naozaj pridať novú ulicu ?"))
                {
                    return 0;
                }
            }

            cPomocna = "update cisulic set ";
            cPomocna = cPomocna + "ulica = '" + EscapeSql(cPomocna1) + "', ";
            cPomocna = cPomocna + "psc = '" + EscapeSql(cPomocna2) + "', ";
            cPomocna = cPomocna + "posta = '" + EscapeSql(cPomocna3) + "'";
            cPomocna = cPomocna + " where id=" + Core.AllTrim(RT.Str(nPomID));

            lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
            if (!lPomocna2)
            {
                RT.__InternalSend(Globals.oShellOkno, "Rollback");
                return 0;
            }
            else
            {
                RT.__InternalSend(Globals.oShellOkno, "Commit");
                return 1;
            }
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Nezadané potrebné údaje!");
            return 0;
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual UpdateDorRajon(params __Usual[] x)
    {
        string cPomocna = "";
        string cPomocna1 = "";
        string cPomocna2 = "";
        string cPomocna3 = "";
        string cPomocna4 = "";
        bool lPomocna2 = false;

        if (!__Usual.__InexactEquals(oDCUlica.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCpsc.Value, __Usual._NIL) && !__Usual.__InexactEquals(oDCMesto.Value, __Usual._NIL) &&
            RT.Len(oDCUlica.Value) != 0 && RT.Len(oDCpsc.Value) != 0 && RT.Len(oDCMesto.Value) != 0)
        {
            cPomocna1 = Core.AllTrim((string)oDCUlica.Value);
            cPomocna2 = Core.AllTrim((string)oDCpsc.Value);
            cPomocna3 = Core.AllTrim((string)oDCMesto.Value);
            // The key is read from the list's current row at save time, so it relies on that row
            // still being the one btnUpravit opened.
            cPomocna4 = Core.AllTrim(RT.Str(RT.IVarGet(__Usual.ToObject(oSFCisUlicList.Server), "id_zaznam")));

            cPomocna = "update doruc_rajon set ";
            cPomocna = cPomocna + "rajon = '" + EscapeSql(cPomocna3) + "', ";
            cPomocna = cPomocna + "ulica = '" + EscapeSql(cPomocna1) + "', ";
            cPomocna = cPomocna + "cislo = '" + EscapeSql(cPomocna2) + "' where id_zaznam=" + cPomocna4;

            lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
            if (!lPomocna2)
            {
                RT.__InternalSend(Globals.oShellOkno, "Rollback");
                return 0;
            }
            else
            {
                // As in InsDorRajon, evidpopl.hro is recomputed for the edited street and number,
                // and Commit comes only after both statements succeed; if the street or number
                // changed, rows matching the old values are not touched by this statement.
                cPomocna = "update evidpopl set hro=(select rajon from doruc_rajon where ulica='" + EscapeSql(cPomocna1) + "' and cislo='" + EscapeSql(cPomocna2) + "')";
                cPomocna = cPomocna + " where ulica like '";
                if (Core.At("celá", Core.Lower(cPomocna2)) != 0)
                {
                    cPomocna = cPomocna + EscapeSql(cPomocna1) + "%";
                }
                else
                {
                    cPomocna = cPomocna + EscapeSql(cPomocna1) + " " + EscapeSql(cPomocna2);
                }
                cPomocna = cPomocna + "' and nazov like '%senec%'";

                lPomocna2 = RT.__InternalSend(Globals.oShellOkno, "StmtExec", cPomocna);
                if (!lPomocna2)
                {
                    RT.__InternalSend(Globals.oShellOkno, "Rollback");
                    return 0;
                }
                else
                {
                    RT.__InternalSend(Globals.oShellOkno, "Commit");
                    return 1;
                }
            }
        }
        else
        {
            Utils.OZT("UPOZORNENIE", "Nezadané potrebné údaje!");
            return 0;
        }
    }
}
