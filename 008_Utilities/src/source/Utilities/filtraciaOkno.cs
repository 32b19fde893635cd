/*
 * Dialog that turns one column, operator and value into an SQL condition held in the shared global
 * PodmFilter, and opens sqfilter windows to save, pick, edit or delete stored filters. The filter
 * buttons append to whatever PodmFilter already holds, which is the same text SetText shows as the
 * column label. The column type in SG_TYPE decides how the value is quoted and which SQL words
 * replace the operator symbols. The dialog reports back only through globals: PodmFilter gets the
 * condition or the marker "_Zrus_filter", FilterBUTTON records which button closed it, and
 * A_TmstPreFilter is emptied after cancel or a list filter.
 */
using System;
using XSharp;
using VO;
using Global;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

#pragma warning disable RCS1138 // Add summary to documentation comment.
public partial class FilterOkno : VO.DialogWindow
{

    protected VO.FixedText oDCcolumname1;

    protected VO.ComboBox oDCComboBox1;

    protected VO.SingleLineEdit oDCSingleLineEdit1;

    protected VO.PushButton CancelButton;

    protected VO.PushButton oCCbtnfilter;

    protected VO.PushButton oCCbtnaddfilter;

    protected VO.PushButton SaveButton;

    protected VO.PushButton SelectButton;

    protected VO.PushButton oCCbtnoprava;

    protected VO.PushButton BackButton;

    protected VO.GroupBox oDCGroupBox1;

    protected VO.GroupBox oDCGroupBox2;

    protected VO.PushButton oCCbtnTmstFilter;

    protected VO.FixedText oDCtxtFilter;

    /// <summary>
    /// Caption prefix cut from the second PostInit argument; OnSave and OnSelect use it to pick a
    /// stored filter set and to match the okno column.
    /// </summary>
    protected string fcaption;

    /// <summary>
    /// Builds the condition the same way as btnfilter, then leaves "_Pridaj_filter" in
    /// FilterBUTTON, so code reading it after the dialog closes can tell the two buttons apart.
    /// </summary>
    public virtual XSharp.__Usual btnaddfilter(params XSharp.__Usual[] x)
    {
        var nalias = AllTrim(oDCSingleLineEdit1.TextValue);
        // An empty value becomes one space so the literal built below is never empty; with '=' the
        // result is LIKE ' %'.
        if (Len(nalias) == 0u)
        {
            nalias = " ";
        }

        // Doubling single quotes keeps the value inside its SQL string literal; for type X the
        // value goes in unchanged.
        if (SG_TYPE != "X")
        {
            nalias = StrTran(nalias, "'", "''");
        }

        // Appends the operator with a space on each side to the column text, so "meno" becomes
        // "meno $ "; the type branches below then finish the literal.
        PodmFilter = (string)(PodmFilter + ((__Usual)" " + oDCComboBox1.TextValue + (__Usual)" "));
        if (SG_TYPE == "X")
        {
            // Type X discards the column text and everything before it, leaving only operator plus
            // value, so '>' and "5" give ">5".
            PodmFilter = (string)(oDCComboBox1.TextValue + nalias);
        }
        else
        {
            if (SG_TYPE == "C")
            {
                // '$' means contains: "meno $ " plus "'%Ab" becomes "meno LIKE '%Ab", and "%'"
                // closes it to "meno LIKE '%Ab%'". StrTran replaces every "$" in the whole string,
                // not only the operator.
                if (oDCComboBox1.TextValue == (__Usual)"$")
                {
                    PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                    PodmFilter = StrTran(PodmFilter, "$", "LIKE");
                    PodmFilter = string.Concat(PodmFilter, "%'");
                }
                else
                {
                    // '!=' becomes a NOT LIKE contains test, giving "meno NOT LIKE '%Ab%'".
                    if (oDCComboBox1.TextValue == (__Usual)"!=")
                    {
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                        PodmFilter = StrTran(PodmFilter, "!=", "NOT LIKE");
                        PodmFilter = string.Concat(PodmFilter, "%'");
                    }
                    else
                    {
                        // '=' is a prefix match rather than equality: "meno = 'Ab" becomes "meno
                        // LIKE 'Ab", then "meno LIKE 'Ab%'".
                        if (oDCComboBox1.TextValue == (__Usual)"=")
                        {
                            PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias));
                            PodmFilter = StrTran(PodmFilter, "=", "LIKE");
                            PodmFilter = string.Concat(PodmFilter, "%'");
                        }
                        else
                        {
                            // '==' is exact equality against a fixed-width column, so the value is
                            // padded with spaces to SG_LEN. "Ab" with SG_LEN 5 becomes "Ab   ",
                            // giving "meno = 'Ab   '". A value already SG_LEN long or longer is
                            // left as is.
                            if (oDCComboBox1.TextValue == (__Usual)"==")
                            {
                                nalias = nalias + Space(Len(nalias) < Global.Functions.SG_LEN ? checked(Global.Functions.SG_LEN - Len(nalias)) : 0u);
                                PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                                PodmFilter = StrTran(PodmFilter, "==", "=");
                            }
                            else
                            {
                                // '>', '<', '<=' and '>=' keep their symbol with a quoted value,
                                // as in "meno > 'Ab'".
                                PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                            }
                        }
                    }
                }
            }
            else
            {
                if (SG_TYPE == "N")
                {
                    // For numbers '$' still builds a LIKE '%...%' text match; any other operator
                    // takes the value unquoted.
                    if (oDCComboBox1.TextValue == (__Usual)"$")
                    {
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                        PodmFilter = StrTran(PodmFilter, "$", "LIKE");
                        PodmFilter = string.Concat(PodmFilter, "%'");
                    }
                    else
                    {
                        PodmFilter = (string)(PodmFilter + nalias);
                        // A comma becomes a dot so a decimal comma works in SQL: "cena > 1,5"
                        // gives "cena > 1.5". Commas earlier in PodmFilter are rewritten too.
                        PodmFilter = StrTran(PodmFilter, ",", ".");
                    }
                }
                else
                {
                    if (SG_TYPE == "L")
                    {
                        // Logical values are quoted and every dot in the string is removed, so
                        // ".T." ends up as 'T'.
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                        PodmFilter = StrTran(PodmFilter, ".", "");
                    }
                    else
                    {
                        // Any other SG_TYPE leaves only the column text and the operator.
                        if (SG_TYPE == "D")
                        {
                            // Dates go through convert with style 103, which is SQL Server's
                            // dd/mm/yyyy, so the value has to be typed in that form.
                            PodmFilter = (string)(PodmFilter + ((__Usual)"convert(datetime,'" + nalias + (__Usual)"',103)"));
                        }

                    }

                }

            }

        }

        FilterBUTTON = "_Pridaj_filter";
        EndDialog();
        return this;
    }

    /// <summary>
    /// Builds the same condition as btnaddfilter; the empty FilterBUTTON is what marks a plain
    /// filter rather than an added one.
    /// </summary>
    public virtual XSharp.__Usual btnfilter(params XSharp.__Usual[] x)
    {
        var nalias = AllTrim(oDCSingleLineEdit1.TextValue);
        if (Len(nalias) == 0u)
        {
            nalias = " ";
        }

        if (SG_TYPE != "X")
        {
            nalias = StrTran(nalias, "'", "''");
        }

        PodmFilter = (string)(PodmFilter + ((__Usual)" " + oDCComboBox1.TextValue + (__Usual)" "));
        if (SG_TYPE == "X")
        {
            PodmFilter = (string)(oDCComboBox1.TextValue + nalias);
        }
        else
        {
            if (SG_TYPE == "C")
            {
                if (oDCComboBox1.TextValue == (__Usual)"$")
                {
                    PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                    PodmFilter = StrTran(PodmFilter, "$", "LIKE");
                    PodmFilter = string.Concat(PodmFilter, "%'");
                }
                else
                {
                    if (oDCComboBox1.TextValue == (__Usual)"!=")
                    {
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                        PodmFilter = StrTran(PodmFilter, "!=", "NOT LIKE");
                        PodmFilter = string.Concat(PodmFilter, "%'");
                    }
                    else
                    {
                        if (oDCComboBox1.TextValue == (__Usual)"=")
                        {
                            PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias));
                            PodmFilter = StrTran(PodmFilter, "=", "LIKE");
                            PodmFilter = string.Concat(PodmFilter, "%'");
                        }
                        else
                        {
                            if (oDCComboBox1.TextValue == (__Usual)"==")
                            {
                                nalias = nalias + Space(Len(nalias) < Global.Functions.SG_LEN ? checked(Global.Functions.SG_LEN - Len(nalias)) : 0u);
                                PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                                PodmFilter = StrTran(PodmFilter, "==", "=");
                            }
                            else
                            {
                                PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                            }
                        }
                    }
                }
            }
            else
            {
                if (SG_TYPE == "N")
                {
                    if (oDCComboBox1.TextValue == (__Usual)"$")
                    {
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'%" + nalias));
                        PodmFilter = StrTran(PodmFilter, "$", "LIKE");
                        PodmFilter = string.Concat(PodmFilter, "%'");
                    }
                    else
                    {
                        PodmFilter = (string)(PodmFilter + nalias);
                        PodmFilter = StrTran(PodmFilter, ",", ".");
                    }

                }
                else
                {
                    if (SG_TYPE == "L")
                    {
                        PodmFilter = (string)(PodmFilter + ((__Usual)"'" + nalias + (__Usual)"'"));
                        PodmFilter = StrTran(PodmFilter, ".", "");
                    }
                    else
                    {
                        if (SG_TYPE == "D")
                        {
                            PodmFilter = (string)(PodmFilter + ((__Usual)"convert(datetime,'" + nalias + (__Usual)"',103)"));
                        }

                    }

                }

            }

        }

        FilterBUTTON = "";
        EndDialog();
        return this;
    }

    /// <summary>
    /// Closes without touching PodmFilter; "END" in FilterBUTTON is the only sign that the user
    /// went back.
    /// </summary>
    public virtual XSharp.__Usual OnBack(params XSharp.__Usual[] x)
    {
        FilterBUTTON = "END";
        EndDialog();
        return this;
    }

    /// <summary>
    /// Lists every stored filter, oldest tmst first, in a sqfilter browse opened in "oprava" mode.
    /// This dialog is closed before the browse is shown, and the browse is modeless. If the select
    /// check fails, the owner is sent Rollback and nothing opens.
    /// </summary>
    public virtual XSharp.__Usual btnoprava(params XSharp.__Usual[] x)
    {
        var sqlx = (__Usual)"select * from sqfilter";
        sqlx = sqlx + (__Usual)" order by convert(datetime,tmst)";
        var oSel = new VO.SQLSelect(sqlx, oSpojenie1);
        oSel.Execute();
        if (Utilities.Functions.ShowSelError_xide(false, false, oSel))
        {
            sqfilter oTable;
            oTable = new sqfilter(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, "oprava");
            oTable.Use(oSel);
            EndDialog();
            oTable.ViewAs(ControlSymbols._browseview);
            oTable.Show();
        }
        else
        {
            Send(this.Owner, "Rollback");
            return XSharp.__Usual._NIL;
        }

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Builds an IN list from the marked rows in A_TmstPreFilter. The first element only chooses
    /// the column and is not part of the list: text containing "Žurnál práce" gives datum+cas,
    /// "Úhrady" gives id, and anything else gives tmst.
    /// </summary>
    public virtual XSharp.__Usual btnTmstFilter(params XSharp.__Usual[] x)
    {
        if (Len(Global.Functions.A_TmstPreFilter) == 0u)
        {
            Utilities.Functions.OZT((__Usual)"Upozornenie", (__Usual)"Žiadna označená položka");
            return XSharp.__Usual._NIL;
        }
        else
        {
            if (At("Žurnál práce", (__Usual)Global.Functions.A_TmstPreFilter[0]) != 0u)
            {
                PodmFilter = (string)(" datum+cas IN (");
            }
            else
            {
                if (At("Úhrady", (__Usual)Global.Functions.A_TmstPreFilter[0]) != 0u)
                {
                    PodmFilter = (string)(" id IN (");
                }
                else
                {
                    PodmFilter = (string)(" tmst IN (");
                }

            }

            // i counts 1-based from 2 and reads index i-1, so elements from the second onward are
            // quoted and joined with commas: ["Úhrady", "5", "7"] gives " id IN ('5','7')".
            for (var i = 2u; i <= Len(Global.Functions.A_TmstPreFilter); i++)
            {
                PodmFilter = (string)(PodmFilter + ((__Usual)"'" + Global.Functions.A_TmstPreFilter[checked((int)i) - 1] + (__Usual)"'"));
                if (i < Len(Global.Functions.A_TmstPreFilter))
                {
                    PodmFilter = string.Concat(PodmFilter, ",");
                }

            }

            PodmFilter = string.Concat(PodmFilter, ")");
            EndDialog();
            FilterBUTTON = "";
            // Emptying the array after use means the next call starts with no marked rows.
            Global.Functions.A_TmstPreFilter = new XSharp.__Array();
            return XSharp.__Usual._NIL;
        }
    }

    /// <summary>
    /// Chooses which global filter to save from the caption prefix, compared in upper case: "[EVID"
    /// gives EvidFilter, "[CELK" gives VymercFilter, and anything else gives UnicavoFilter. It
    /// hands that filter, the caption and G_INDKS[0] to a sqfilter window in "ulož" mode.
    /// </summary>
    public virtual XSharp.__Usual OnSave(params XSharp.__Usual[] x)
    {
        var filter = (__Usual)"";
        sqfilter oFilter;
        if (Upper(SubStr(fcaption, 1, 5)) == "[EVID")
        {
            filter = (__Usual)Global.Functions.EvidFilter;
        }
        else
        {
            if (Upper(SubStr(fcaption, 1, 5)) == "[CELK")
            {
                filter = (__Usual)Global.Functions.VymercFilter;
            }
            else
            {
                filter = (__Usual)Global.Functions.UnicavoFilter;
            }

        }

        oFilter = new sqfilter(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, "ulož");
        oFilter.NaplnOkno(fcaption, Global.Functions.G_INDKS[0], "xxxxx", filter, "", "");
        oFilter.Show();
        EndDialog();
        return this;
    }

    public virtual XSharp.__Usual OnSelect(params XSharp.__Usual[] x)
    {
        var sqlx = (__Usual)"select * from sqfilter";
        // Only filters with an empty ks or a ks equal to G_INDKS[0] are offered, and only those
        // stored for this window's caption, whose quotes are doubled.
        sqlx = sqlx + (__Usual)" where (len(ks)=0 or rtrim(ks)='" + Global.Functions.G_INDKS[0] + (__Usual)"')";
        sqlx = sqlx + (__Usual)(" and okno='" + fcaption?.Replace("'", "''") + "'");
        sqlx = sqlx + (__Usual)" order by convert(datetime,tmst)";
        var oSel = new VO.SQLSelect(sqlx, Global.Functions.oSpojenie1);
        oSel.Execute();
        if (Utilities.Functions.ShowSelError_xide(false, false, oSel))
        {
            sqfilter oTable;
            oTable = new sqfilter(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, "výber");
            oTable.Use(oSel);
            oTable.ViewAs(ControlSymbols._browseview);
            // ShowModal waits until the browse closes, so this dialog ends only after the pick;
            // the other browse methods use a modeless Show.
            oTable.ShowModal();
            EndDialog();
            return this;
        }
        else
        {
            Send(this.Owner, "Rollback");
            return XSharp.__Usual._NIL;
        }
    }

    /// <summary>
    /// Same listing as btnoprava but in "vymaž" mode, and this dialog is ended after the browse is
    /// shown.
    /// </summary>
    public virtual XSharp.__Usual OnDelete(params XSharp.__Usual[] x)
    {
        var sqlx = "";
        sqlx = "select * from sqfilter";
        sqlx = string.Concat(sqlx, " order by convert(datetime,tmst)");
        var oSel = new VO.SQLSelect(sqlx, Global.Functions.oSpojenie1);
        oSel.Execute();
        if (Utilities.Functions.ShowSelError_xide(false, false, oSel))
        {
            sqfilter oTable;
            oTable = new sqfilter(this.Owner, XSharp.__Usual._NIL, XSharp.__Usual._NIL, "vymaž");
            oTable.Use(oSel);
            oTable.ViewAs(ControlSymbols._browseview);
            oTable.Show();
            EndDialog();
            return this;
        }
        else
        {
            Send(this.Owner, "Rollback");
            return XSharp.__Usual._NIL;
        }
    }

    /// <summary>
    /// Cancel resets the shared filter state: "_Zrus_filter" is left in PodmFilter as a marker,
    /// both filter names are cleared and the marked rows are dropped.
    /// </summary>
    public virtual XSharp.__Usual OnCancel(params XSharp.__Usual[] x)
    {
        PodmFilter = "_Zrus_filter";
        FilterBUTTON = "";
        GNazovFiltra = "";
        GNazovFiltra_podm = "";
        Global.Functions.A_TmstPreFilter = new XSharp.__Array();
        EndDialog();
        return this;
    }

    /// <summary>
    /// Hides both condition-building buttons and leaves the ones that work with stored filters or
    /// close the dialog.
    /// </summary>
    public virtual XSharp.__Usual Hidebtn(params XSharp.__Usual[] x)
    {
        ((VO.Control)oCCbtnfilter).Hide();
        ((VO.Control)oCCbtnaddfilter).Hide();
        return this;
    }

    public override XSharp.__Usual PostInit(params XSharp.__Usual[] x)
    {
        var count = x != null ? x.Length : 0;
        var oParent = count >= 1 ? x[0] : XSharp.__Usual._NIL;
        var uExtra = count >= 2 ? x[1] : XSharp.__Usual._NIL;
        // At is 1-based and the length is At+1, so fcaption keeps uExtra up to the first "]" plus
        // one more character: "[EVID] abc" gives "[EVID] ". With no "]", At is 0 and only the
        // first character is kept.
        fcaption = SubStr(uExtra, 1, checked(At("]", uExtra) + 1u));
        // Save and edit stay visible only when G_THINK or G_SYSTEM is set or the login, compared
        // in lower case, is demouser.
        if (!Global.Functions.G_THINK && !Global.Functions.G_SYSTEM && Lower(Global.Functions.SQL_KOD_LOGIN) != "demouser")
        {
            ((VO.Control)SaveButton).Hide();
            ((VO.Control)oCCbtnoprava).Hide();
        }

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// The label shows the current PodmFilter text, which the filter buttons later extend with
    /// operator and value. Eight operators are listed; text columns default to '$' (contains) and
    /// all other types to '='.
    /// </summary>
    public virtual XSharp.__Usual SetText(params XSharp.__Usual[] x)
    {
        var obsah_pola = x != null && x.Length >= 1 ? x[0] : XSharp.__Usual._NIL;
        ((VO.Control)oDCcolumname1).TextValue = (__Usual)Global.Functions.PodmFilter;
        ((VO.Control)oDCSingleLineEdit1).Value = (__Usual)AllTrim(obsah_pola);
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"$");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"=");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"==");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)">");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"<");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"!=");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)"<=");
        ((VO.BaseListBox)oDCComboBox1).AddItem((__Usual)">=");
        if (Global.Functions.SG_TYPE == "C")
        {
            ((VO.Control)oDCComboBox1).TextValue = (__Usual)"$";
        }
        else
        {
            ((VO.Control)oDCComboBox1).TextValue = (__Usual)"=";
        }

        return this;
    }

}
