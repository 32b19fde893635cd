public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual UpdateOkno(params XSharp.__Usual[] x)
    {
        string cSql = "";

        // Same table-name rule as InsCiselnik, so inserts and updates hit the same table.
        cSql = "update SpravPop_cisel" + (Global.Functions.G_ROK != "2011" ? Global.Functions.G_ROK : "") + " set ";
        cSql += "popis='" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCpopis.Value)) + "', poplatok=";
        // Uses the same number formatting as InsCiselnik, so "12,500" is written as 12.500.
        cSql += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCpoplatok.Value, 8, 3)), ",", ".") + ", cspisu=";
        cSql += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCcspisu.Value));
        cSql += ",popis1='" + SqlText(XSharp.Core.Functions.AllTrim((string)oDCpopis1.Value)) + "'";

        // Only the row whose tmst equals G_CISKOEF changes, so that value must be set before btnOk
        // calls this.
        cSql += " where tmst='" + SqlText(Global.Functions.G_CISKOEF) + "'";

        // Commits on success and rolls back on failure. Either way the method returns NIL and
        // reports nothing to btnOk.
        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSql))
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
        }
        else
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
        }
        return XSharp.__Usual._NIL;
    }
}
