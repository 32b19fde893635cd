/*
 * Builds a printable list of the changed parcels in the old parcel table (rows of PAOLD with
 * zmena='Z') and opens it in the report viewer. Each changed row is checked against the current PA
 * table, formatted as one fixed-width text line and appended to a temporary one-column table made
 * by CreateGENRPT. The heading, column header and total line are set in shared Global.Functions
 * fields. The template path is then sent to the shell window's PrezeranieZostavy. The progress
 * window oInfoOkno is shown while rows are processed and hidden on each path that follows a failed
 * query or reaches the viewer call.
 */
using Xs = XSharp;
using System.Linq;

#pragma warning disable 1591, 649 
#pragma warning disable RCS1213, RCS1110
#pragma warning disable RCS1036, RCS1037, RCS1163
#pragma warning disable RCS1021, RCS1014, RCS1036, RCS1037, RCS1012, RCS1163, RCS1124 
#pragma warning disable RCS1124, RCS1036, RCS1037, RCS1213, RCS1003, RCS1046 
#pragma warning disable RCS1158, RCS1049 
#pragma warning disable RCS1037 
#pragma warning disable CS0162
#pragma warning disable CS0108
#pragma warning disable CS0219
#pragma warning disable CS0164
#pragma warning disable CS0168
#pragma warning disable CS0628
#pragma warning disable IDE0055  // formatting
#pragma warning disable CS9036    // recordtype hash, equals, and toString
#pragma warning disable IDE1006
public partial class DlgZmeny : VO.DialogWindow
{

    /// <summary>
    /// Returns NIL once the report is handed to the viewer. Returns false if the temporary table
    /// cannot be created or either query reports an error.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual Xs.__Usual btnTalmelorZmienPAOLD([System.Runtime.CompilerServices.CompilerGenerated] params Xs.__Usual[] c)
    {
        string cSql, cAaa;
        VO.SQLSelect oData, oData1;
        int i, poc;
        VO.DbServer oRpt;
        // Each entry of aPom describes one column of the temporary table as {name, type, length,
        // decimals}.
        Xs.__Array aPom = new Xs.__Array(new Xs.__Usual[0]);
        string cVzor = "";
        string clv = "";
        string cpa = "";
        Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v starej databáze parciel (PAOLD)";
        cVzor = Global.Functions.G_TalmelorVzor + "\\kataster\\ZmenyPA.rpt";
        // The report table has a single character column "aaa" that is 200 wide, and each report
        // line is stored whole in it.
        XSharp.RT.Functions.AAdd(aPom, new Xs.__Array(new Xs.__Usual[] { "aaa", "C", 200, 0 }));
        // RDD na absolutnu databazu
        oRpt = (VO.DbServer)Xs.__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(aPom));
        if (oRpt != null)
        {
            Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače");
            // Sorting by clv and then cpa gives the report lines in that order, because rows are
            // appended as they are read.
            cSql = "select * from  " + Global.Functions.G_IKNtext + "PAOLD where zmena='Z' order by clv,cpa";
            oData = new VO.SQLSelect(cSql, Xs.__Usual.op_Implicit((object)Global.Functions.oSpojenie1));
            oData.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, Xs.__Usual.op_Implicit((object)oData)))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            // The total row count is kept in i for the progress display and the total line.
            i = (int)oData.RecCount;
            poc = 0;
            Global.Functions.G_TALMELOR_RP2HLAV = "              CLV   Parcela   Výmera   DRP PEC    CEL   UMP PVZ    MIV DRV      ";
            while (!oData.EoF)
            {
                poc = poc + 1;
                // Shows progress as two five-wide numbers, so the 3rd of 12 rows reads "    3/
                // 12".
                Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače",
                                XSharp.RT.Functions.Str(poc, 5) + "/" + XSharp.RT.Functions.Str(i, 5));
                clv = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.ClvCode)));
                cpa = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.CpaCode)));
                // Looks up the same clv/cpa pair in the current PA table. Numeric fields go
                // through Str and AllTrim, so 123 becomes "123" in the SQL.
                cSql = "select clv,cpa from  " + Global.Functions.G_IKNtext + "PA where clv=" + clv + " and cpa=" + cpa;
                oData1 = new VO.SQLSelect(cSql, Xs.__Usual.op_Implicit((object)Global.Functions.oSpojenie1));
                oData1.Execute();
                if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, Xs.__Usual.op_Implicit((object)oData1)))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }
                // A result that is both BoF and EoF is empty, which means the parcel no longer
                // exists in PA and the line is marked as deleted.
                if ((bool)oData1.BoF && (bool)oData1.EoF)
                {
                    cAaa = "vymaz.parcela";
                }
                else
                {
                    // Thirteen spaces match the length of "vymaz.parcela", so the columns that
                    // follow stay aligned either way.
                    cAaa = "             ";
                }
                oData1.Close();
                // Each field is trimmed and left-justified to a fixed width (5, 9, 8, 3, 6, 5, 3,
                // 6, 3, 8), with one space between them, so the values line up under the header
                // text set above.
                cAaa = (string)((Xs.__Usual)cAaa
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.ClvCode))), 5)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.CpaCode))), 9)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.VymCode))), 8)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.DrpCode))), 3)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.PecCode))), 6)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.CelCode))), 5)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.UmpCode))), 3)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.PvzCode))), 6)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.MivCode))), 3)
                    + " " + UTILDZN.Functions.leftJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oData.FIELDGET(DatabaseColumns.DrvCode))), 8));

                oRpt.Append();
                oRpt.FIELDPUT(DatabaseColumns.AaaCode, cAaa);
                // Moving to the next row is required here, or the EoF loop would never end.
                oData.Skip();
            }
            oData.Close();
            // doplnenie prazdnych riadkov na koniec
            cAaa = " ";
            // Two blank rows close the report, one before and one after the total line is set.
            oRpt.Append();
            oRpt.FIELDPUT(DatabaseColumns.AaaCode, cAaa);

            Global.Functions.G_TALMELOR_RP2SUCET = "Počet zmien:" + XSharp.RT.Functions.Str(i, 5);
            oRpt.Append();
            oRpt.FIELDPUT(DatabaseColumns.AaaCode, cAaa);
            oRpt.Close();
            Global.Functions.oInfoOkno.Hide();
            //zobrazenie zostavy priamo v Clippera
            XSharp.RT.Functions.__InternalSend(Xs.__Usual.op_Implicit((object)Global.Functions.oShellOkno), "PrezeranieZostavy", cVzor);
            return Xs.__Usual._NIL;
        }
        return false;
    }

}
