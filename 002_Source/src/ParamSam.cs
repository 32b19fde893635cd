/*
 * Shows a code list of kod, hodnota, popis and id rows from a table whose name ZistiTabulku
 * derives from the window caption, filtered by the global G_RokPodmienka condition, and lets the
 * user add, edit and delete rows. PostInit must run first: it publishes the list control as Global
 * oListWindow, sets the caption from uExtra, builds the columns and loads the rows. The edit and
 * delete handlers read the selection through that global and store the chosen code in E_KOD. Edit
 * opens ParamSamoDlg, while delete runs an SQL delete that is committed or rolled back through the
 * shell window. After a delete the list is reloaded through the main window's NaplnListView, which
 * reselects by position or, given -1, by E_KOD.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class ParamSamoPnl : DataDialog
{
    /// <summary>
    /// Assigned to a column's Alignment only when PridajColumn receives a true right flag.
    /// </summary>
    private const int ALIGN_RIGHT = 1;

    protected PushButton oCCbtnUpravit;
    protected PushButton oCCbtnOpustit;
    protected PushButton oCCbtnVymazat;
    protected PushButton oCCbtnPridat;
    protected ListView oDCCiselnikList;
    protected PushButton oCCbtnZoznam;

    /// <summary>
    /// Code of the row last chosen for editing or deletion; NaplnListView seeks this code when
    /// asked to select index -1.
    /// </summary>
    public string E_KOD;

    /// <summary>
    /// Calls a method by name at run time, so methods on the global windows, typed only as object,
    /// resolve late and return __Usual.
    /// </summary>
    private static __Usual LateSend(object target, string method, params __Usual[] args)
    {
        return XSharp.RT.Functions.__InternalSend(target, method, args);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOpustit(params __Usual[] u)
    {
        Parametre.Functions.ZistiTabulku(Caption);
        this.EndWindow(true);
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPridat(params __Usual[] u)
    {
        this.OpenParamSamoDlg(Caption + " - nová veta");
        oDCCiselnikList.SetFocus();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnUpravit(params __Usual[] u)
    {
        // Reads the selection through the global list window, which PostInit points at this
        // panel's list control.
        ListViewItem o_list = (ListViewItem)__Usual.ToObject(LateSend(Global.Functions.oListWindow, "GetSelectedItem"));

        if (o_list == null)
        {
            UTILDZN.Functions.OZT("Chyba", "Neoznačená položka");
            return "FALSE";
        }
        // The code is stored before the dialog opens, so it is already set while the dialog is
        // shown.
        this.E_KOD = (string)o_list.GetText(ControlSymbols._kod);
        this.OpenParamSamoDlg(Caption + " - úprava");
        oDCCiselnikList.SetFocus();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnVymazat(params __Usual[] u)
    {
        string cSelect = "";
        bool lOk;
        ListViewItem aIndex;
        string Tabulka = "";
        int lnItemIndex;

        // The table name is resolved from the caption before the selection is checked.
        Tabulka = (string)Parametre.Functions.ZistiTabulku(Caption);
        aIndex = (ListViewItem)__Usual.ToObject(LateSend(Global.Functions.oListWindow, "GetSelectedItem"));
        if (aIndex == null)
        {
            UTILDZN.Functions.OZT("Chyba", "Neoznačená položka");
            return this;
        }

        // The confirmation shows the row's code, value and description; declining only returns
        // focus to the list.
        if (!UTILDZN.Functions.OznamOtazka("Skutocne chceš vymazať ?",
                       "Kód:" + aIndex.GetText(ControlSymbols._kod) + "\r\n" +
                       "Hodnota:" + aIndex.GetText(ControlSymbols._hodnota) + "\r\n" +
                       "Popis:" + aIndex.GetText(ControlSymbols._popis)))
        {
            oDCCiselnikList.SetFocus();
            return __Usual._NIL;
        }
        else
        {
            // The status window is shown for the deletion and hidden again on both the success and
            // the failure path.
            LateSend(Global.Functions.oHodinyOkno, "Info", "Číselník", "Vymazanie");
            this.E_KOD = (string)aIndex.GetText(ControlSymbols._kod);
            // For example, an ItemIndex of 5 asks the reload to select 4; a result of -1 makes
            // NaplnListView seek the deleted code in E_KOD instead.
            lnItemIndex = (int)(aIndex.ItemIndex - 1);
            // Single quotes in the code are doubled, so O'K becomes 'O''K'. The G_RokPodmienka
            // condition limits the delete to rows matching the same filter used when loading.
            cSelect = "delete from " + Tabulka + " where " +
                      Global.Functions.G_RokPodmienka +
                      " and kod='" + (E_KOD ?? "").Replace("'", "''") + "'";
            // On failure the status window is hidden and the statement rolled back, and the list
            // is not reloaded.
            lOk = LateSend(Global.Functions.oShellOkno, "StmtExec", cSelect);
            if (!lOk)
            {
                LateSend(Global.Functions.oHodinyOkno, "hide");
                LateSend(Global.Functions.oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            // The commit comes before the reload, so the list is refilled after the transaction
            // ends.
            LateSend(Global.Functions.oShellOkno, "Commit");
            LateSend(Global.Functions.oHodinyOkno, "hide");
            LateSend(Global.Functions.oMainWindow, "NaplnListView", lnItemIndex);
            oDCCiselnikList.SetFocus();
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnZoznam(params __Usual[] u)
    {
        string cText;
        // The help text pads its second lines with spaces so that the explanations line up under
        // the first column of codes.
        cText = "DruhNedopl  A - druh nedoplatku aktívny" + "\r\n";
        cText = cText + "            N - druh nedoplatku neaktívny" + "\r\n" + "\r\n";
        cText = cText + "UCT_ID      prenos do účtovníctva - hodnota DD pre účtovný záznam, implicitná hodnota je ID=ID" + "\r\n";
        cText = cText + "OKRUH       prenos do účtovníctva - hodnota OKRUH pre účtovný záznam, implicitná hodnota je OKRUH=DA" + "\r\n";

        InfoPanel oInfoOkno = new InfoPanel(this);
        LateSend(oInfoOkno, "napln", "Zoznam použiteľných kódov", cText);
        LateSend(oInfoOkno, "show");

        // The panel closes right after showing the info panel, which was created with this panel
        // as its owner.
        this.EndWindow(true);
        return this;
    }

    [ClipperCallingConvention(new string[] { "itemindex" })]
    public virtual __Usual NaplnListView(params __Usual[] u)
    {
        // A nil index means the position of the currently selected item is reused.
        __Usual lnIndex = (u != null && u.Length >= 1) ? u[0] : __Usual._NIL;
        string cSelect = "", Tabulka = "";
        SQLSelect oSel;
        ListViewItem oListView;

        if (XSharp.RT.Functions.IsNil(lnIndex))
        {
            oListView = (ListViewItem)__Usual.ToObject(oDCCiselnikList.GetSelectedItem());
            lnIndex = oListView.ItemIndex;
        }

        Tabulka = (string)Parametre.Functions.ZistiTabulku(Caption);

        cSelect = "select * from " + Tabulka + " where " + Global.Functions.G_RokPodmienka + " order by kod";
        oSel = new SQLSelect(cSelect, Global.Functions.oSpojenie1);
        oSel.Execute();
        // On a query error the select is closed, the global info window hidden and false returned,
        // leaving the list unchanged.
        if (!UTILDZN.Functions.ShowSelError_xide(false, false, oSel))
        {
            oSel.Close();
            ((Window)Global.Functions.oInfoOkno).Hide();
            return false;
        }
        else
        {
            // Each row sets all four columns on the item before AddItem, after the list has been
            // emptied.
            oListView = new ListViewItem();
            oDCCiselnikList.DeleteAll();
            while (!oSel.EoF)
            {
                oListView.SetText(oSel.FIELDGET(ControlSymbols._kod), ControlSymbols._kod);
                oListView.SetText(oSel.FIELDGET(ControlSymbols._hodnota), ControlSymbols._hodnota);
                oListView.SetText(XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._popis)), ControlSymbols._popis);
                // The numeric id goes through Str and AllTrim, so a value of 7 becomes the text
                // "7" without padding.
                oListView.SetText(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSel.FIELDGET(ControlSymbols._id))), ControlSymbols._id);
                oDCCiselnikList.AddItem(oListView);
                oSel.Skip();
            }
            oSel.Close();
            // An index of -1 selects by content: MySeek finds the row whose kod column equals
            // E_KOD, and that position is selected.
            if (lnIndex == -1)
            {
                lnIndex = UTILDZN.Functions.MySeek(oDCCiselnikList, E_KOD, ControlSymbols._kod);
                oDCCiselnikList.SelectItem(lnIndex);
            }
            else
            {
                oDCCiselnikList.SelectItem(lnIndex);
            }
            oDCCiselnikList.SetFocus();
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "pCaption" })]
    public virtual __Usual OpenParamSamoDlg(params __Usual[] u)
    {
        __Usual pCaption = (u != null && u.Length >= 1) ? u[0] : __Usual._NIL;
        ParamSamoDlg oDlg;
        // The dialog receives this panel as owner and the given caption, and focus then returns to
        // the list.
        oDlg = new ParamSamoDlg(this, __Usual._NIL, __Usual._NIL, pCaption);
        LateSend(oDlg, "show");

        oDCCiselnikList.SetFocus();

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
    public virtual __Usual PridajColumn(params __Usual[] u)
    {
        // Arguments are positional: list, column symbol, width, caption and an optional right flag
        // that counts as false when omitted or nil.
        int nArgs = u == null ? 0 : u.Length;
        __Usual pList = nArgs >= 1 ? u[0] : __Usual._NIL;
        __Usual symName = nArgs >= 2 ? u[1] : __Usual._NIL;
        __Usual dlzka = nArgs >= 3 ? u[2] : __Usual._NIL;
        __Usual caption = nArgs >= 4 ? u[3] : __Usual._NIL;
        __Usual right = nArgs >= 5 ? u[4] : __Usual._NIL;
        ListViewColumn oListViewColumn;

        if (XSharp.RT.Functions.IsNil(right))
        {
            right = false;
        }

        oListViewColumn = new ListViewColumn();
        oListViewColumn.NameSym = symName;
        oListViewColumn.Width = dlzka;
        oListViewColumn.Caption = caption;
        if (right)
        {
            oListViewColumn.Alignment = ALIGN_RIGHT;
        }

        // The column is added through a late-bound addColumn call, so pList only needs to answer
        // that method.
        LateSend(pList, "addColumn", oListViewColumn);

        return this;
    }

    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] u)
    {
        // Only the fourth argument is used; it becomes the caption, from which ZistiTabulku
        // derives the table name.
        __Usual uExtra = (u != null && u.Length >= 4) ? u[3] : __Usual._NIL;
        Global.Functions.oListWindow = oDCCiselnikList;
        Caption = uExtra;

        this.PridajColumn(oDCCiselnikList, ControlSymbols._kod, 25, "Kód");
        this.PridajColumn(oDCCiselnikList, ControlSymbols._hodnota, 15, "Hodnota");
        this.PridajColumn(oDCCiselnikList, ControlSymbols._popis, 25, "Popis");
        // The id column has zero width, so ids are kept in each item but take no visible space.
        this.PridajColumn(oDCCiselnikList, ControlSymbols._id, 0, "");

        oDCCiselnikList.TextBackgroundColor = new Color(235, 234, 203);
        oDCCiselnikList.BackgroundColor = new Color(235, 234, 203);
        // The initial load selects the item at index 1.
        this.NaplnListView(1);
        return __Usual._NIL;
    }
}
