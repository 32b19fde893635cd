public partial class CiselnikDlg
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual InsCiselnik(params XSharp.__Usual[] x)
    {
        string cSQL = "";
        string tim = "";

        // The timestamp is both the first inserted value and the return value, which btnOk keeps.
        tim = (string)UtilityFunctions.Functions.ZistiTimeStamp();
        // G_ROK is appended to the table name unless it equals "2011": with "2014" the target is
        // SpravPop_cisel2014. Values are positional, so their order must match the table's column
        // order.
        cSQL = "insert into SpravPop_cisel" + (Global.Functions.G_ROK != "2011" ? Global.Functions.G_ROK : "") + " values ('" + tim;
        cSQL += "','" + SqlText(XSharp.RT.Functions.AsString(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Owner), "E_KSYMBOL"))) + "','" + SqlText((string)oDCpopis.Value) + "',";
        // Str(value, 8, 3) is trimmed, then commas become dots, so a locale decimal comma such as
        // "12,500" is written as 12.500.
        cSQL += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCpoplatok.Value, 8, 3)), ",", ".") + ",";
        cSQL += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oDCcspisu.Value));
        cSQL += ",'" + SqlText((string)oDCpopis1.Value) + "'";
        cSQL += ")";

        // On failure the transaction is rolled back and tim is cleared, so the caller receives "".
        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSQL))
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            tim = "";
        }
        else
        {
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
        }
        return tim;
    }
}
