/*
 * Adds, edits or shows one row of the koef table through a dialog whose caption sets the mode.
 * PostInit sets the caption from its fourth argument, then NaplnOkno fills the controls: blank for
 * a caption containing "Pridať", or loaded from the row whose tmst equals G_CISKOEF otherwise.
 * btnOk checks the input, then either updates that row through UpdateOkno or, after a duplicate
 * check, inserts a new one through InsertCoefficient. It then asks the main window to refill its
 * list view and closes. SQL text is built by concatenation with SqlText and SqlNumber, and each
 * statement runs through oShellOkno's StmtExec followed by Commit or Rollback.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class CisKoefDlg : VO.DataDialog
{
    /// <summary>
    /// Column and control fields; the edit controls are what NaplnOkno writes and btnOk,
    /// InsertCoefficient and UpdateOkno read.
    /// </summary>
    protected VO.DataColumn oDBKATASTER;
    protected VO.DataColumn oDBPARAM2;
    protected VO.DataColumn oDBPARAM1;
    protected VO.DataColumn oDBPOPIS;
    protected VO.DataColumn AbbreviationColumn;
    protected VO.DataColumn KindColumn;
    protected VO.DataColumn BaseRateColumn;
    protected VO.DataColumn Percent75Column;
    protected VO.DataColumn BusinessRateColumn;
    protected VO.DataColumn ResidentRateColumn;
    protected VO.DataColumn oDBPPERC;
    protected VO.SingleLineEdit AbbreviationEdit;
    protected VO.SingleLineEdit KindEdit;
    protected VO.SingleLineEdit oDCPopis;
    protected VO.SingleLineEdit BaseRateEdit;
    protected VO.SingleLineEdit Percent75Edit;
    protected VO.SingleLineEdit oDCpPodn;
    protected VO.SingleLineEdit ResidentRateEdit;
    protected VO.SingleLineEdit oDCpPerc;
    protected VO.SingleLineEdit oDCparam1;
    protected VO.SingleLineEdit oDCparam2;
    protected VO.PushButton OkButton;
    protected VO.PushButton oCCbtnOpustit;
    protected VO.FixedText oDCFixedText1;
    protected VO.FixedText oDCFixedText2;
    protected VO.FixedText oDCFixedText3;
    protected VO.FixedText Percent75Label;
    protected VO.FixedText BaseRateLabel;
    protected VO.FixedText oDCSC_pPodn;
    protected VO.FixedText ResidentRateLabel;
    protected VO.FixedText oDCSC_pPerc;
    protected VO.FixedText oDCFixedText8;
    protected VO.FixedText oDCFixedText9;
    protected VO.SingleLineEdit oDCkataster;
    protected VO.FixedText oDCFixedText10;

    // Generated Access/Assign methods for Kind
    public virtual __Usual Kind
    {
        // Each property reads and writes the dialog's field through FIELDGET/FIELDPUT with a
        // symbol; the symbol name need not match the property name (ResidentRate uses
        // ResidentPercent, BaseRate uses BasePayment).
        get { return FIELDGET(ControlSymbols.Kind); }
        set { FIELDPUT(ControlSymbols.Kind, value); }
    }

    // Generated Access/Assign methods for kataster
    public virtual __Usual kataster
    {
        get { return FIELDGET(ControlSymbols._kataster); }
        set { FIELDPUT(ControlSymbols._kataster, value); }
    }

    // Generated Access/Assign methods for Percent75
    public virtual __Usual Percent75
    {
        get { return FIELDGET(ControlSymbols.Percent75); }
        set { FIELDPUT(ControlSymbols.Percent75, value); }
    }

    // Generated Access/Assign methods for param1
    public virtual __Usual param1
    {
        get { return FIELDGET(ControlSymbols._param1); }
        set { FIELDPUT(ControlSymbols._param1, value); }
    }

    // Generated Access/Assign methods for param2
    public virtual __Usual param2
    {
        get { return FIELDGET(ControlSymbols._param2); }
        set { FIELDPUT(ControlSymbols._param2, value); }
    }

    // Generated Access/Assign methods for ResidentRate
    public virtual __Usual ResidentRate
    {
        get { return FIELDGET(ControlSymbols.ResidentPercent); }
        set { FIELDPUT(ControlSymbols.ResidentPercent, value); }
    }

    // Generated Access/Assign methods for Popis
    public virtual __Usual Popis
    {
        get { return FIELDGET(ControlSymbols._popis); }
        set { FIELDPUT(ControlSymbols._popis, value); }
    }

    // Generated Access/Assign methods for pPerc
    public virtual __Usual pPerc
    {
        get { return FIELDGET(ControlSymbols._pperc); }
        set { FIELDPUT(ControlSymbols._pperc, value); }
    }

    // Generated Access/Assign methods for pPodn
    public virtual __Usual pPodn
    {
        get { return FIELDGET(ControlSymbols._ppodn); }
        set { FIELDPUT(ControlSymbols._ppodn, value); }
    }

    // Generated Access/Assign methods for BaseRate
    public virtual __Usual BaseRate
    {
        get { return FIELDGET(ControlSymbols.BasePayment); }
        set { FIELDPUT(ControlSymbols.BasePayment, value); }
    }

    // Generated Access/Assign methods for Abbreviation
    public virtual __Usual Abbreviation
    {
        get { return FIELDGET(ControlSymbols.Abbreviation); }
        set { FIELDPUT(ControlSymbols.Abbreviation, value); }
    }

    /// <summary>
    /// Late-bound call of a method by name, so oMainWindow and oShellOkno can be called without a
    /// static type; the target is wrapped in a __Usual and the callee's return value is passed back
    /// unchanged.
    /// </summary>
    private static __Usual SendToPartner(object target, string method, params __Usual[] args)
    {
        return RT.__InternalSend(new __Usual(target), method, args);
    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b becomes
    /// a''b; null is returned as is.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Str pads to the given width and decimals, AllTrim strips the padding and any comma becomes a
    /// dot, e.g. 12.5 with (11, 4) gives "12.5000".
    /// </summary>
    private static string SqlNumber(__Usual value, int length, int decimals)
    {
        return RT.StrTran(Core.AllTrim(RT.Str(value, length, decimals)), ",", ".");
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOk(params __Usual[] x)
    {
        string cSql = "";
        SQLSelect oSqlSel;
        // The abbreviation is required; returning NIL leaves the dialog open with focus on the
        // empty field.
        if (RT.Empty(AbbreviationEdit.Value))
        {
            Utilities.Functions.OZT("Chyba", "Nezadaná skratka");
            AbbreviationEdit.SetFocus();
            return __Usual._NIL;
        }

        // An empty description is accepted only if the user confirms the question.
        if (RT.Empty(oDCPopis.Value))
        {
            if (!(bool)Utilities.Functions.OznamOtazka("Nezadaný popis", "Chceš naozaj prázdny popis ?"))
            {
                oDCPopis.SetFocus();
                return __Usual._NIL;
            }
        }

        // Upravit
        if (Core.At("Upraviť", (string)Caption) > 0 || Core.At("Úprava", (string)Caption) > 0)
        {
            // Edit path, taken when the caption contains "Upraviť" or "Úprava"; a false result
            // means UpdateOkno already rolled back, so the dialog stays open for correction.
            if (!(bool)UpdateOkno())
            {
                return __Usual._NIL;
            }
            // The recalculation warning is shown for every trimmed abbreviation except "URO".
            if (!(Core.AllTrim((string)AbbreviationEdit.Value) == "URO"))
            {
                Utilities.Functions.OZT("Upozornenie", "Po zmene sadzby je nutné vykonať Celkový prepočet");
            }
            // Refresh with no argument after an edit; the add path passes -1 instead.
            SendToPartner(oMainWindow, "NaplnListView");
        }
        else
        {
            //Pridat
            if (Core.At("Pridať", (string)Caption) != 0)
            {
                // Duplicate check: a row with the same abbreviation and trimmed kind inside the
                // G_RokPodmienka condition blocks the insert.
                cSql = "select * from koef where " + G_RokPodmienka + " and ";
                cSql = cSql + "skratka = '" + SqlText((string)AbbreviationEdit.Value) + "'";
                cSql = cSql + " and druh = '" + SqlText(Core.AllTrim((string)KindEdit.Value)) + "'";
                oSqlSel = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(cSql));
                // SQLSel returning null means the query failed; the SQL text itself is shown as
                // the message.
                if (oSqlSel == null)
                {
                    Utilities.Functions.OZT("Koef - chyba pri hľadaní", cSql);
                    return __Usual._NIL;
                }
                // BoF and EoF both true means an empty result; any other state means a matching
                // row already exists.
                if (!((bool)oSqlSel.BoF && (bool)oSqlSel.EoF))
                {
                    oSqlSel.Close();
                    Utilities.Functions.OZT("Koef " + (string)AbbreviationEdit.Value + "/" + (string)KindEdit.Value,
                        "Zadaný koeficient už existuje");
                    KindEdit.SetFocus();
                    SendToPartner(oShellOkno, "Rollback");
                    return __Usual._NIL;
                }
                else
                {
                    oSqlSel.Close();
                    // InsertCoefficient returns the new row's timestamp key, or an empty string
                    // after a failed statement, which ends here with the dialog still open.
                    string cNewKoef = (string)InsertCoefficient();
                    if (RT.Empty(cNewKoef))
                    {
                        return __Usual._NIL;
                    }
                    // The new key goes into G_CISKOEF before the list view refresh.
                    G_CISKOEF = cNewKoef;
                    SendToPartner(oMainWindow, "NaplnListView", -1);
                }
            }
            else
            {
                // neznamy druh
                Utilities.Functions.OZT(Caption, "Neznámy druh činnosti");
            }
        }
        // Reached after a successful edit, a successful insert or the unknown-caption message; the
        // dialog closes in each case.
        EndWindow(true);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOpustit(params __Usual[] x)
    {
        // Closes without saving anything.
        EndWindow(true);
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual InsertCoefficient(params __Usual[] x)
    {
        string cTmstScale;
        string cSql = "";
        // The timestamp becomes the row's tmst key, the value NaplnOkno and UpdateOkno later match
        // against G_CISKOEF.
        cTmstScale = (string)Utilities.Functions.ZistiTimeStamp();

        // A positional insert, so values follow the table's column order: tmst, abbreviation,
        // kind, description, seven numbers, kataster, then the year.
        cSql = "insert into koef values ('" + cTmstScale + "','";
        cSql = cSql + SqlText((string)AbbreviationEdit.Value) + "','" +
            SqlText(Core.AllTrim((string)KindEdit.Value)) + "','" +
            SqlText(Core.AllTrim((string)oDCPopis.Value)) + "',";
        // Percent-like fields use width 11 with 4 decimals; BaseRate and param1 use 16 with 5,
        // param2 16 with 4.
        cSql = cSql + SqlNumber(Percent75Edit.Value, 11, 4) + ",";
        cSql = cSql + SqlNumber(BaseRateEdit.Value, 16, 5) + ",";
        cSql = cSql + SqlNumber(oDCpPodn.Value, 11, 4) + ",";
        cSql = cSql + SqlNumber(ResidentRateEdit.Value, 11, 4) + ",";
        cSql = cSql + SqlNumber(oDCpPerc.Value, 11, 4) + ",";
        cSql = cSql + SqlNumber(oDCparam1.Value, 16, 5) + ",";
        cSql = cSql + SqlNumber(oDCparam2.Value, 16, 4) + ",";
        cSql = cSql + "'" + SqlText(Core.AllTrim((string)oDCkataster.Value)) + "'" + ",";

        // G_ROK is stored as a quoted string in the last column.
        cSql = cSql + "'" + G_ROK + "'";
        cSql = cSql + ")";

        // On a failed statement the transaction is rolled back and the empty string tells btnOk
        // the insert did not happen.
        if (!(bool)SendToPartner(oShellOkno, "StmtExec", cSql))
        {
            SendToPartner(oShellOkno, "Rollback");
            return "";
        }
        else
        {
            // Each successful statement is committed at once.
            SendToPartner(oShellOkno, "Commit");
        }
        // ak je vsetko ok
        return cTmstScale;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnOkno(params __Usual[] x)
    {
        string cSql = "";
        SQLSelect oSqlSel;

        // nove zaznamy
        if (Core.At("Pridať", (string)Caption) != 0)
        {
            // In add mode the abbreviation is editable only when G_DANZNEHN is true; otherwise it
            // is prefilled from G_SKRATKA.
            if (G_DANZNEHN)
            {
                AbbreviationEdit.ReadOnly = false;
            }
            else
            {
                AbbreviationEdit.Value = G_SKRATKA;
            }
            // Every other field is reset to empty or zero and kind, description and kataster are
            // unlocked.
            KindEdit.Value = "";
            oDCPopis.Value = "";
            BaseRateEdit.Value = 0;
            Percent75Edit.Value = 0;
            oDCpPodn.Value = 0;
            ResidentRateEdit.Value = 0;
            oDCpPerc.Value = 0;
            oDCparam1.Value = 0;
            oDCparam2.Value = 0;
            oDCkataster.Value = "";
            KindEdit.ReadOnly = false;
            oDCPopis.ReadOnly = false;
            oDCkataster.ReadOnly = false;
        }
        else
        {
            // Every non-add mode loads the single row whose tmst equals G_CISKOEF.
            cSql = "select * from koef where " +
                "tmst='" + G_CISKOEF + "'";
            oSqlSel = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(cSql));
            // If the query fails the controls keep their designed values and no message is shown.
            if (oSqlSel == null)
            {
                return __Usual._NIL;
            }
            // Only a caption containing "Úprava" unlocks kind and description here; kataster stays
            // as designed.
            if (Core.At("Úprava", (string)Caption) != 0)
            {
                KindEdit.ReadOnly = false;
                oDCPopis.ReadOnly = false;
                // Text fields are trimmed, while numeric fields are assigned as read.
                AbbreviationEdit.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols.Abbreviation));
                KindEdit.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols.Kind));
                oDCPopis.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols._popis));
                BaseRateEdit.Value = oSqlSel.FIELDGET(ControlSymbols.BasePayment);
                Percent75Edit.Value = oSqlSel.FIELDGET(ControlSymbols.Percent75);
                oDCpPodn.Value = oSqlSel.FIELDGET(ControlSymbols._ppodn);
                ResidentRateEdit.Value = oSqlSel.FIELDGET(ControlSymbols.ResidentPercent);
                oDCpPerc.Value = oSqlSel.FIELDGET(ControlSymbols._pperc);
                oDCparam1.Value = oSqlSel.FIELDGET(ControlSymbols._param1);
                oDCparam2.Value = oSqlSel.FIELDGET(ControlSymbols._param2);
                oDCkataster.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols._kataster));
                oSqlSel.Close();
            }
            else
            {
                // zobrazenie
                AbbreviationEdit.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols.Abbreviation));
                // View branch: the same loading as the edit branch, leaving every control's
                // ReadOnly state unchanged.
                KindEdit.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols.Kind));
                oDCPopis.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols._popis));
                BaseRateEdit.Value = oSqlSel.FIELDGET(ControlSymbols.BasePayment);
                Percent75Edit.Value = oSqlSel.FIELDGET(ControlSymbols.Percent75);
                oDCpPodn.Value = oSqlSel.FIELDGET(ControlSymbols._ppodn);
                ResidentRateEdit.Value = oSqlSel.FIELDGET(ControlSymbols.ResidentPercent);
                oDCpPerc.Value = oSqlSel.FIELDGET(ControlSymbols._pperc);
                oDCparam1.Value = oSqlSel.FIELDGET(ControlSymbols._param1);
                oDCparam2.Value = oSqlSel.FIELDGET(ControlSymbols._param2);
                oDCkataster.Value = Core.AllTrim((string)oSqlSel.FIELDGET(ControlSymbols._kataster));
                oSqlSel.Close();
            }
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit(params __Usual[] x)
    {
        // Tolerates a null or short argument array; with fewer than four arguments the caption
        // becomes NIL.
        int count = x != null ? x.Length : 0;
        __Usual uExtra = count >= 4 ? x[3] : __Usual._NIL;

        // The caption must be set before NaplnOkno, because it selects the mode there and again in
        // btnOk.
        Caption = uExtra;
        NaplnOkno();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual UpdateOkno(params __Usual[] x)
    {
        string cSql = "";
        // Text fields are taken from CurrentText, the text now in the control, trimmed and
        // quote-escaped; numeric fields come from Value through SqlNumber with the same widths as
        // the insert.
        cSql = "update koef set skratka='" +
            SqlText(Core.AllTrim((string)AbbreviationEdit.CurrentText)) + "'";
        cSql = cSql + ",druh='" +
            SqlText(Core.AllTrim((string)KindEdit.CurrentText)) + "'";
        cSql = cSql + ",popis='" +
            SqlText(Core.AllTrim((string)oDCPopis.CurrentText)) + "'";
        cSql = cSql +
            ",p75=" +
            SqlNumber(Percent75Edit.Value, 11, 4);
        cSql = cSql +
            ",pZakl=" +
            SqlNumber(BaseRateEdit.Value, 16, 5);
        cSql = cSql +
            ",pPodn=" +
            SqlNumber(oDCpPodn.Value, 11, 4);
        cSql = cSql +
            ",pObyv=" +
            SqlNumber(ResidentRateEdit.Value, 11, 4);
        cSql = cSql +
            ",pPerc=" +
            SqlNumber(oDCpPerc.Value, 11, 4);
        cSql = cSql +
            ",param1=" +
            SqlNumber(oDCparam1.Value, 16, 5);
        cSql = cSql +
            ",param2=" +
            SqlNumber(oDCparam2.Value, 16, 4);
        cSql = cSql +
            ",kataster='" + SqlText(Core.AllTrim((string)oDCkataster.CurrentText)) + "'";

        // The row is matched by the tmst key held in G_CISKOEF, set by the caller or by a previous
        // insert.
        cSql = cSql + " where tmst='" + G_CISKOEF + "'";

        // Returns false after a rollback and true after a commit; btnOk keeps the dialog open on
        // false.
        if (!(bool)SendToPartner(oShellOkno, "StmtExec", cSql))
        {
            SendToPartner(oShellOkno, "Rollback");
            return false;
        }
        else
        {
            SendToPartner(oShellOkno, "Commit");
        }
        return true;
    }
}
