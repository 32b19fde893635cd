/*
 * Handles the menu and navigation commands of a data window whose subform oSFSub_Form3 shows SQL
 * records in either browse or form view. The insert and delete commands commit or roll back
 * through the owner. After a commit they close this window, clear G_TLACOPRAVA and call
 * OpenTalmelorSQL with the current view mode and a tmst key. The view-switch and skip commands
 * refresh oDCkopii from the subform when P_T_POCET_KOPII is set. UseDBTLAC binds a server to the
 * subform and chooses its view.
 */
using System;
using XSharp;
using XSharp.RT;

public partial class TalmelorOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] x)
    {
        __Usual cTLACLIB = "";
        // The view mode is read before EndWindow, so OpenTalmelorSQL gets the same browse or form
        // choice the user had.
        __Usual lNew = ((__Symbol)oSFSub_Form3.CurrentView == ControlSymbols._browseview);

        cTLACLIB = InsTalmelorOkno();

        // An empty key from InsTalmelorOkno counts as failure. The owner rolls back, and this
        // window stays open.
        if (XSharp.RT.Functions.Len(cTLACLIB) == 0)
        {
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        // Commit runs before the window closes, and the new key cTLACLIB is handed to
        // OpenTalmelorSQL.
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        this.EndWindow();
        Global.Functions.G_TLACOPRAVA = false;
        TALMELOR.Functions.OpenTalmelorSQL(__Usual._NIL, __Usual._NIL, lNew, cTLACLIB);
        return new __Usual(this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Obraz(params __Usual[] x)
    {
        oSFSub_Form3.ViewAs(ControlSymbols._formview);
        if (this.P_T_POCET_KOPII)
        {
            this.oDCkopii.Value = oSFSub_Form3.PocetKopiiServer();
        }
        return new __Usual(this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Riadok(params __Usual[] x)
    {
        oSFSub_Form3.ViewAs(ControlSymbols._browseview);
        if (this.P_T_POCET_KOPII)
        {
            this.oDCkopii.Value = oSFSub_Form3.PocetKopiiServer();
        }

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
    {
        const int YesNoQuestion = 36;
        const int ReplyYes = 6;

        __Usual lNew = ((__Symbol)oSFSub_Form3.CurrentView == ControlSymbols._browseview);
        __Usual cBook, cNext;
        string cSQL;
        __Usual oDATAWINDOW = this.Owner;

        VO.TextBox oTEXTTLAC;
        // The user must confirm first. Any reply other than yes returns before anything is
        // deleted.
        oTEXTTLAC = new VO.TextBox(this.Owner, "Vymazanie", "Skutocne chceš vymazať ?");
        XSharp.RT.Functions.IVarPut(oTEXTTLAC, "Type", YesNoQuestion);
        if (XSharp.RT.Functions.Send(new __Usual(oTEXTTLAC), "show") != ReplyYes)
        {
            return __Usual._NIL;
        }
        // cBook is the tmst of the current row. The code steps one row forward to read the next
        // row's tmst into cNext, then steps back so the server is on the row being deleted again.
        cBook = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "tmst");
        XSharp.RT.Functions.Send(this.oSFSub_Form3.Server, "skip");
        if (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "EOF"))
        {
            cNext = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "tmst");
            XSharp.RT.Functions.Send(this.oSFSub_Form3.Server, "skip", -1);
        }
        else
        {
            // When the deleted row is the last one, the literal "EOF" goes to OpenTalmelorSQL
            // instead of a key.
            cNext = "EOF";
        }

        if (Global.Functions.G_Tlaclib1)
        {
            // Single quotes in the key are doubled so it stays inside the SQL string literal.
            // G_Tlaclib1 picks the table, tlaclib1 or tlaclib.
            cSQL = "delete from tlaclib1 where tmst='" + ((string)cBook).Replace("'", "''") + "'";
        }
        else
        {
            cSQL = "delete from tlaclib where tmst='" + ((string)cBook).Replace("'", "''") + "'";
        }

        // If StmtExec fails, the owner rolls back and this window stays open.
        if (!(bool)XSharp.RT.Functions.Send(oDATAWINDOW, "StmtExec", cSQL))
        {
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        XSharp.RT.Functions.Send(this.Owner, "Commit");

        this.EndWindow();
        Global.Functions.G_TLACOPRAVA = false;
        TALMELOR.Functions.OpenTalmelorSQL(__Usual._NIL, __Usual._NIL, lNew, cNext);
        return new __Usual(this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual SkipNext(params __Usual[] x)
    {
        // The browser gets focus before the subform moves its record.
        XSharp.RT.Functions.Send(this.oSFSub_Form3.Browser, "SetFocus");
        this.oSFSub_Form3.SkipNext();
        if (this.P_T_POCET_KOPII)
        {
            this.oDCkopii.Value = oSFSub_Form3.PocetKopiiServer();
        }

        return new __Usual(this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual SkipPrevious(params __Usual[] x)
    {
        XSharp.RT.Functions.Send(this.oSFSub_Form3.Browser, "SetFocus");
        this.oSFSub_Form3.SkipPrevious();
        if (this.P_T_POCET_KOPII)
        {
            this.oDCkopii.Value = oSFSub_Form3.PocetKopiiServer();
        }

        return new __Usual(this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "dbtlacokno", "ViewBrowse" })]
    public virtual __Usual UseDBTLAC(params __Usual[] x)
    {
        // Clipper-style arguments: any argument the caller leaves out becomes NIL.
        int count = x != null ? x.Length : 0;
        __Usual dbtlacokno = count >= 1 ? x[0] : __Usual._NIL;
        __Usual ViewBrowse = count >= 2 ? x[1] : __Usual._NIL;

        this.oSFSub_Form3.Use(dbtlacokno);
        if ((bool)ViewBrowse)
        {
            this.oSFSub_Form3.ViewAs(ControlSymbols._browseview);
        }
        else
        {
            this.oSFSub_Form3.ViewAs(ControlSymbols._formview);
        }
        return __Usual._NIL;
    }
}
