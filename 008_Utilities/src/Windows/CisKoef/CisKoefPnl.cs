/*
 * Shows rows of the koef table in a list view and lets the user add, edit and delete them.
 * PostInit builds the columns and calls NaplnListView, which builds a SELECT from global settings,
 * refills the list and chooses the row to select. Edit and delete copy the selected row's hidden
 * Tmst column into Globals.G_CISKOEF, which NaplnListView later seeks to reselect that row. Add
 * and edit open CisKoefDlg through OpenKoefDlg. Delete runs its SQL through Globals.oShellOkno by
 * late-bound calls and then asks Globals.oMainWindow to refill.
 */
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Globals = Global.Functions;

namespace Utilities
{
    public partial class CisKoefPnl : DataDialog
    {
        /// <summary>
        /// The TextBox in btnVymazat gets MessageBoxYesNoQuestion as its Type, and its Show result
        /// is compared with DialogResultYes; any other result cancels the delete.
        /// </summary>
        private const int MessageBoxYesNoQuestion = 36;
        private const int DialogResultYes = 6;
        /// <summary>
        /// PridajColumn sets this alignment only when its Right argument is true.
        /// </summary>
        private const int ColumnAlignRight = 1;

        protected PushButton oCCbtnUpravit;
        protected PushButton oCCbtnOpustit;
        protected PushButton oCCbtnVymazat;
        protected PushButton oCCbtnPridat;
        protected ListView oDCCisKoefList;
        protected PushButton oCCbtnEnable;

        /// <summary>
        /// Enables the delete button and sets its caption to "&amp;Zmazať". btnUpravit checks for
        /// that caption to choose its dialog title.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnEnable(params __Usual[] x)
        {
            oCCbtnVymazat.Enable();
            oCCbtnVymazat.Caption = "&Zmazať";
            oDCCisKoefList.SetFocus();
            return new __Usual(this);
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnOpustit(params __Usual[] x)
        {
            this.EndWindow(true);
            return new __Usual(this);
        }

        /// <summary>
        /// Adding is refused only when the list has rows and none is selected, so an empty list
        /// still lets the first row be added. The refusal returns this, and success returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnPridat(params __Usual[] x)
        {
            object selectedItem = __Usual.ToObject(oDCCisKoefList.GetSelectedItem());
            if (oDCCisKoefList.ItemCount > 0 && selectedItem == null)
            {
                Functions.OZT("Chyba", "Neoznačená položka");
                return new __Usual(this);
            }
            else
            {
                this.OpenKoefDlg(this.Caption + "  " + "Pridať");
                oDCCisKoefList.SetFocus();
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// Without a selection it shows an error and returns the string "FALSE". With one, it
        /// stores the row's Tmst key globally so the list can reselect it after a refill. The title
        /// suffix is "Úprava" when the delete button carries the caption set by btnEnable, and
        /// "Upraviť" otherwise.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnUpravit(params __Usual[] x)
        {
            ListViewItem oItem = (ListViewItem)__Usual.ToObject(oDCCisKoefList.GetSelectedItem());
            if (oItem == null)
            {
                Functions.OZT("Chyba", "Neoznačená položka");
                return "FALSE";
            }
            else
            {
                Globals.G_CISKOEF = (string)oItem.GetText(ControlSymbols.Tmst);
                if (__Usual.__InexactEquals(oCCbtnVymazat.Caption, "&Zmazať"))
                {
                    this.OpenKoefDlg(this.Caption + "  " + "Úprava");
                }
                else
                {
                    this.OpenKoefDlg(this.Caption + "  " + "Upraviť");
                }
                oDCCisKoefList.SetFocus();
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Asks for confirmation, deletes the koef row with the selected Tmst, commits, and has the
        /// main window refill its list one position higher. For example, deleting item 3 passes 2,
        /// so the row above the removed one gets selected.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual __Usual btnVymazat(params __Usual[] x)
        {
            TextBox oDlg;
            string Sqlstr = "";
            ListViewItem oItem = (ListViewItem)__Usual.ToObject(oDCCisKoefList.GetSelectedItem());
            int ItemIndex;

            if (oItem == null)
            {
                Functions.OZT("Chyba", "Neoznačená položka");
                return __Usual._NIL;
            }
            else
            {
                Globals.G_CISKOEF = (string)oItem.GetText(ControlSymbols.Tmst);
                ItemIndex = (int)(oItem.ItemIndex - 1);

                // The confirmation title joins the trimmed abbreviation and kind of the row,
                // separated by "/".
                oDlg = new TextBox(this.Owner, Core.AllTrim((string)oItem.GetText(ControlSymbols.Abbreviation)) + "/" + Core.AllTrim((string)oItem.GetText(ControlSymbols.Kind)), "Skutocne chceš vymazať?");
                oDlg.Type = MessageBoxYesNoQuestion;

                if (oDlg.Show() != DialogResultYes)
                {
                    oDCCisKoefList.SetFocus();
                    return __Usual._NIL;
                }

                // The info window is shown before the delete starts and hidden again on both the
                // failure and the success path.
                LateCall(Globals.oHodinyOkno, "Info", "Číselník", "Vymazanie");
                Sqlstr = "delete from  koef where tmst='" + EscapeSql(Globals.G_CISKOEF) + "'";
                // On a failed statement the work is rolled back and the list is not refilled, so
                // it still shows the row.
                if (!(bool)LateCall(Globals.oShellOkno, "StmtExec", Sqlstr))
                {
                    LateCall(Globals.oShellOkno, "RollBack");
                    LateCall(Globals.oHodinyOkno, "hide");
                    return __Usual._NIL;
                }
                LateCall(Globals.oShellOkno, "Commit");
                LateCall(Globals.oHodinyOkno, "hide");
                // The refill is sent to Globals.oMainWindow, not to this panel.
                LateCall(Globals.oMainWindow, "NaplnListView", ItemIndex);
                oDCCisKoefList.SetFocus();
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// itemindex picks the row to select afterwards. NIL means the current selection's index,
        /// -1 means search for the row, and any other value is selected directly. A non-NIL pDruh
        /// overrides itemindex: text longer than 2 characters is sought in the description column,
        /// and shorter text in the kind column.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "itemindex", "pdruh" })]
        public virtual __Usual NaplnListView(params __Usual[] x)
        {
            __Usual itemindex = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
            __Usual pDruh = x != null && x.Length >= 2 ? x[1] : __Usual._NIL;
            string Sqlstr = "";
            ListViewItem oItem;
            SQLSelect oStmt;
            ListViewItem aItem;
            int rowCount;

            if (RT.IsNil(itemindex))
            {
                oItem = (ListViewItem)__Usual.ToObject(oDCCisKoefList.GetSelectedItem());
                itemindex = oItem.ItemIndex;
            }
            // With G_DANZNEHN set and no abbreviation chosen, a fixed set of abbreviations is
            // loaded, and years from 2013 on add three more. Otherwise only rows with abbreviation
            // G_SKRATKA are loaded. Every branch keeps the G_RokPodmienka condition.
            if (Globals.G_DANZNEHN)
            {
                if (RT.Empty(Globals.G_SKRATKA))
                {
                    if (RT.Val(Globals.G_ROK) >= 2013)
                    {
                        Sqlstr = "select * from  koef where " + Globals.G_RokPodmienka + " and skratka in ('BYT','STA','POZ','PES','AUP','AUN')";
                    }
                    else
                    {
                        Sqlstr = "select * from  koef where " + Globals.G_RokPodmienka + " and skratka in ('BYT','STA','POZ')";
                    }
                }
                else
                {
                    Sqlstr = "select * from  koef where " + Globals.G_RokPodmienka + " and skratka='" + EscapeSql(Globals.G_SKRATKA) + "'";
                }
            }
            else
            {
                Sqlstr = "select * from  koef where " + Globals.G_RokPodmienka + " and skratka='" + EscapeSql(Globals.G_SKRATKA) + "'";
            }
            // For "URO" the rows are narrowed further. With G_DANZNEHN set, only kind 'di' is
            // kept. Otherwise characters 5 to 14 of popis, trimmed, must equal G_KSYMBOL.
            if (Globals.G_SKRATKA == "URO")
            {
                if (Globals.G_DANZNEHN)
                {
                    Sqlstr += " and druh='di'";
                }
                else
                {
                    Sqlstr += " and rtrim(ltrim(substring(popis,5,10)))='" + EscapeSql(Globals.G_KSYMBOL) + "'";
                }
            }
            Sqlstr += " order by skratka,druh";
            oStmt = (SQLSelect)__Usual.ToObject(Functions.SQLSel(Sqlstr));
            // A failed query returns before DeleteAll, so the list keeps its previous rows.
            if (oStmt == null)
            {
                return __Usual._NIL;
            }

            // A single ListViewItem is created once and refilled with each row's fields before
            // AddItem.
            aItem = new ListViewItem();
            oDCCisKoefList.DeleteAll();
            rowCount = 0;
            while (!(bool)oStmt.EoF)
            {
                rowCount++;
                // Text fields are trimmed, and numeric fields are turned into strings with Str and
                // then trimmed of padding. Kind and Tmst are stored as fetched.
                aItem.SetText(Core.AllTrim((string)oStmt.FIELDGET(ControlSymbols.Abbreviation)), ControlSymbols.Abbreviation);
                aItem.SetText(oStmt.FIELDGET(ControlSymbols.Kind), ControlSymbols.Kind);
                aItem.SetText(Core.AllTrim((string)oStmt.FIELDGET(ControlSymbols._popis)), ControlSymbols._popis);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols.Percent75))), ControlSymbols.Percent75);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols.BasePayment))), ControlSymbols.BasePayment);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols._ppodn))), ControlSymbols._ppodn);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols.ResidentPercent))), ControlSymbols.ResidentPercent);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols._pperc))), ControlSymbols._pperc);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols._param1))), ControlSymbols._param1);
                aItem.SetText(Core.AllTrim(RT.Str(oStmt.FIELDGET(ControlSymbols._param2))), ControlSymbols._param2);
                aItem.SetText(oStmt.FIELDGET(ControlSymbols.Tmst), ControlSymbols.Tmst);
                oDCCisKoefList.AddItem(new __Usual(aItem));
                oStmt.Skip();
            }
            oStmt.Close();

            if (!RT.IsNil(pDruh))
            {
                // Example: "di" has length 2 and is sought in the kind column, while a longer text
                // is matched against the description.
                if (RT.Len(pDruh) > 2)
                {
                    itemindex = Functions.MySeek(new __Usual(oDCCisKoefList), Core.AllTrim((string)pDruh), ControlSymbols._popis);
                }
                else
                {
                    itemindex = Functions.MySeek(new __Usual(oDCCisKoefList), Core.AllTrim((string)pDruh), ControlSymbols.Kind);
                }
                oDCCisKoefList.SelectItem(itemindex);
            }
            else
            {
                // With -1 and exactly one fetched row, row 1 is selected and the method returns
                // early. With more rows, it seeks the Tmst key last stored in G_CISKOEF.
                if (itemindex == -1)
                {
                    if (rowCount == 1)
                    {
                        itemindex = 1;
                        oDCCisKoefList.SelectItem(itemindex);
                        oDCCisKoefList.EnsureVisible(itemindex);
                        return __Usual._NIL;
                    }
                    else
                    {
                        itemindex = Functions.MySeek(new __Usual(oDCCisKoefList), Globals.G_CISKOEF, ControlSymbols.Tmst);
                        oDCCisKoefList.SelectItem(itemindex);
                    }
                }
                else
                {
                    oDCCisKoefList.SelectItem(itemindex);
                }
            }
            // Scrolls the chosen row into view on every path that reaches here.
            oDCCisKoefList.EnsureVisible(itemindex);

            return __Usual._NIL;
        }

        /// <summary>
        /// Opens CisKoefDlg with this panel as owner and pCaption as the fourth argument, then puts
        /// focus back on the list after Show.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pCaption" })]
        public virtual __Usual OpenKoefDlg(params __Usual[] x)
        {
            __Usual pCaption = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
            (new CisKoefDlg(new __Usual(this), __Usual._NIL, __Usual._NIL, pCaption)).Show();
            oDCCisKoefList.SetFocus();
            return __Usual._NIL;
        }

        /// <summary>
        /// Registers the list in Globals.oListWindow and adds the columns in display order. The
        /// order of the calls fixes the column order.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
        public override __Usual PostInit(params __Usual[] x)
        {
            __Usual uExtra = x != null && x.Length >= 4 ? x[3] : __Usual._NIL;

            Globals.oListWindow = oDCCisKoefList;
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.Abbreviation, 6, "Skratka");
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.Kind, 4, "Druh");
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols._popis, 20, "Popis");
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.Percent75, 5, "P75", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.BasePayment, 5, "Pzakl", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols._ppodn, 5, "Ppodn", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.ResidentPercent, 5, "Pobyv", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols._pperc, 5, "Pperc", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols._param1, 6, "Param1", true);
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols._param2, 6, "Param2", true);
            // A column with an empty symbol and width 1 comes before the Tmst column. Tmst has
            // width 0, so its key is not visible but GetText can still read it.
            this.PridajColumn(new __Usual(oDCCisKoefList), "", 1, "");
            this.PridajColumn(new __Usual(oDCCisKoefList), ControlSymbols.Tmst, 0, "");

            oDCCisKoefList.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
            oDCCisKoefList.BackgroundColor = new __Usual(new Color(235, 234, 203));
            // Without uExtra, row 1 is selected. With uExtra, -1 is passed together with uExtra as
            // pDruh, so the row matching that value is sought.
            if (RT.IsNil(uExtra))
            {
                this.NaplnListView(1);
            }
            else
            {
                this.NaplnListView(-1, uExtra);
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Builds one list column from a symbol, width and caption, and adds it to pList by a
        /// late-bound addColumn call. Right defaults to false, which leaves the default alignment.
        /// Returns this.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "Right" })]
        public virtual __Usual PridajColumn(params __Usual[] x)
        {
            __Usual pList = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
            __Usual symname = x != null && x.Length >= 2 ? x[1] : __Usual._NIL;
            __Usual dlzka = x != null && x.Length >= 3 ? x[2] : __Usual._NIL;
            __Usual caption = x != null && x.Length >= 4 ? x[3] : __Usual._NIL;
            __Usual Right = x != null && x.Length >= 5 ? x[4] : __Usual._NIL;

            if (RT.IsNil(Right))
            {
                Right = false;
            }
            ListViewColumn oColumn = new ListViewColumn();
            oColumn.NameSym = symname;
            oColumn.Width = dlzka;
            oColumn.Caption = caption;
            if ((bool)Right)
            {
                oColumn.Alignment = ColumnAlignRight;
            }
            RT.Send(pList, "addColumn", new __Usual(oColumn));

            return new __Usual(this);
        }

        /// <summary>
        /// Wraps the target in a __Usual and sends the method by name, so the method is resolved
        /// only at run time on whatever object the global holds.
        /// </summary>
        private static __Usual LateCall(object target, string method, params __Usual[] args)
        {
            return RT.Send(new __Usual(target), method, args);
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal. For example, a'b
        /// becomes a''b. Null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
