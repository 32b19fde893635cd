/*
 * Copies the IND='A' mark from vlold to VL: each marked vlold row triggers an update of the VL row
 * matching its clv, kataster and ico, committed on its own, while the info window shows a progress
 * counter. A failed select or update hides the window and stops, and a failed update is rolled
 * back first.
 */
using XSharp;
using VO;

#pragma warning disable 1591

public partial class DlgZmeny
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnIND(params __Usual[] c)
    {
        string hstmt = "";
        string cSqlExecut = "";
        var oInfoOkno = Global.Functions.oInfoOkno;
        oInfoOkno.info(new __Usual[] { "Zmeny v katastri - obnovenie IND" });
        // G_IKNtext prefixes both table names, so the read and the update use the same prefix.
        cSqlExecut = "select clv,crc,kataster,ico from " + Global.Functions.G_IKNtext + "vlold where IND='A'";
        SQLSelect oStmt = new SQLSelect(new __Usual[] { cSqlExecut, new __Usual((object)Global.Functions.oSpojenie1) });
        oStmt.Execute();

        if (!(bool)UTILDZN.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oStmt) }))
        {
            Global.Functions.oInfoOkno.Hide();
            return __Usual._NIL;
        }

        dynamic oShellOkno = Global.Functions.oShellOkno;
        __Float nRecCount = (__Float)oStmt.RecCount;
        int nCounter = 0;
        while (!(bool)oStmt.EoF)
        {
            nCounter++;
            Global.Functions.oInfoOkno.info(new __Usual[]
            {
                "Zmeny v katastri - obnovenie IND",
                XSharp.RT.Functions.Str(new __Usual[] { nCounter, 5 }) + "/" + XSharp.RT.Functions.Str(new __Usual[] { nRecCount, 5 })
            });

            int nClv = (int)oStmt.FIELDGET(new __Usual[] { DatabaseColumns.ClvCode });
            int nKataster = (int)oStmt.FIELDGET(new __Usual[] { DatabaseColumns._kataster });
            __Float nIco = (__Float)oStmt.FIELDGET(new __Usual[] { DatabaseColumns._ico });

            // AllTrim strips the padding Str adds, so the condition reads "clv=123".
            hstmt = "update " + Global.Functions.G_IKNtext + "VL set IND='A' where clv=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { nClv }));
            hstmt += " and kataster=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { nKataster }));
            hstmt += " and ico=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { nIco }));

            if (!(bool)oShellOkno.StmtExec(hstmt))
            {
                Global.Functions.oInfoOkno.Hide();
                oShellOkno.Rollback();
                return __Usual._NIL;
            }
            // Committing per row means a later failure rolls back only the current update, and
            // earlier rows stay marked.
            oShellOkno.Commit();

            oStmt.Skip();
        }
        Global.Functions.oInfoOkno.Hide();
        oStmt.Close();
        return __Usual._NIL;
    }
}
