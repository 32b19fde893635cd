/*
 * Rebuilds a one-column street table from the registry database of the town chosen by G_VERSION,
 * then exports it to Excel. The table is dropped and recreated through oShellOkno. Distinct street
 * names are read with SQLSelect over oSpojenie1, and each trimmed name is inserted and committed
 * in turn. A TestOznam window shows progress. An unknown version, a failed select or an empty
 * result closes that window, logs via OZT and returns false; true follows the export.
 */
using VO;
using XSharp;
using static Global.Functions;
using static Utilities.Functions;

/// <exclude/>
public partial class TalmelorOkno : DataWindow
{
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual __Usual UliceErasDataPro(params __Usual[] args)
    {
        string hlavny;
        string ulica;
        TestOznam oBrowse;
        SQLSelect oServer;

        hlavny = "";
        ulica = "";
        oBrowse = new TestOznam();
        oBrowse.Show();
        //========================================================================================================================================
        string nazoubtable = "dbo.UliceErasDataPro", cSql = "";

        // najprv vyhoď bývalú TABUĽKU
        cSql = "drop table " + nazoubtable;
        // The drop's result is not tested, so a failing drop, such as when the table does not
        // exist yet, does not stop the run.
        XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql, false);
        cSql = "create table " + nazoubtable + " (ulica char(100)";
        cSql += ")";
        if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql))
        {
            XSharp.RT.Functions.Send(oShellOkno, "Rollback");
            return false;
        }
        XSharp.RT.Functions.Send(oShellOkno, "Commit");
        //*******************************************************************************************
        if (G_THINK)
        {
            oBrowse.info("Ulice - ErasDataPro", "THINK   Čakaj - pracujem");
        }
        else
        {
            oBrowse.info("Ulice - ErasDataPro", "Čakaj - pracujem");
        }
        // Only these three versions have a query, and any other ends the run. Šenkvice compares
        // the upper-cased town name, the others the lower-cased one, and streets equal to '.' are
        // left out.
        if (XSharp.RT.Functions.__StringEquals(G_VERSION, "Šenkvice"))
        {
            hlavny = " select distinct ULICA from " + G_EVIDOBYV + ".dbo.eo_ulica where Upper(obec) = 'ŠENKVICE' AND ulica <> '.' ORDER BY ULICA";
        }
        else
        {
            if (XSharp.RT.Functions.__StringEquals(G_VERSION, "Jur"))
            {
                hlavny = " select distinct ULICA from " + G_EVIDOBYV + ".dbo.eo_ulica where lower(obec) = 'svätý jur' AND ulica <> '.' ORDER BY ULICA";
            }
            else
            {
                if (XSharp.RT.Functions.__StringEquals(G_VERSION, "Senec"))
                {
                    hlavny = " select distinct ULICA from " + G_EVIDOBYV + ".dbo.eo_ulica where lower(obec) = 'senec' AND ulica <> '.' ORDER BY ULICA";
                }
                else
                {
                    oBrowse.EndWindow();
                    OZT("UliceErasDataPro", "Nezapojená verzia " + G_VERSION);
                    return false;
                }
            }
        }
        oServer = new SQLSelect(hlavny, oSpojenie1);
        oServer.Execute();

        // Errors are checked before emptiness; BoF and EoF both true means no rows came back.
        if (!(bool)ShowSelError_xide(false, false, oServer))
        {
            oBrowse.EndWindow();
            OZT("UliceErasDataPro-ShowSelError", hlavny);
            return false;
        }
        else if ((bool)oServer.EoF && (bool)oServer.BoF)
        {
            oBrowse.EndWindow();
            OZT("UliceErasDataPro-žiaden záznam", hlavny);
            oServer.Close();
            return false;
        }
        while (!(bool)oServer.EoF)
        {
            ulica = XSharp.Core.Functions.AllTrim((string)oServer.FIELDGET(new __Symbol("ULICA")));

            // Each ' is doubled, so a name a'b is written as 'a''b' and stays one literal; a null
            // field becomes an empty string.
            cSql = "insert into " + nazoubtable + " values ('" + (ulica ?? "").Replace("'", "''") + "'";
            cSql += ")";
            if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql))
            {
                XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                return false;
            }
            // Each row is committed on its own, so a failed insert rolls back only that statement
            // and earlier rows stay.
            XSharp.RT.Functions.Send(oShellOkno, "Commit");

            oServer.Skip();
        }
        oServer.Close();
        oBrowse.EndWindow();

        SQLExportDoExcel("UliceErasDataPro", "select ulica from " + nazoubtable, true);
        return true;
    }
}
