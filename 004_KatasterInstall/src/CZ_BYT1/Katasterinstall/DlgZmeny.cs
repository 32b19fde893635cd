/*
 * Fills the lv and el columns of BYT rows from land-register tables. One select collects candidate
 * rows, and three lookup arrays are read from it in the same record order, so a single index lines
 * them up. After the user confirms, each row's apartment number, house number, rodcis and parcel
 * are checked and used to query the register tables joined on clv. On a match the row is updated
 * by tmst and committed. Statement execution, Commit and Rollback are all sent by name to the
 * owner window.
 */
using System;
using VO;

using Xs = XSharp;

public partial class DlgZmeny : VO.DialogWindow
{
    /// <summary>
    /// The btnBytVL() function evaluates and processes various database queries and actions related to the BYT table, updating records and displaying information to the user.
    /// </summary>
    public virtual Xs.__Usual btnBytVL(params Xs.__Usual[] c)
    {
        VO.TextBox confirmBox;
        string rodCis = "";
        string sql = "";
        string parcela = "";
        string updateSql = "";
        SQLSelect bytSelect;
        SQLSelect katasterSelect;
        string lv = "";
        string pcs = "";
        string tmst = "";
        string cisBytu = "";
        string supis = "";
        Global.Functions.oInfoOkno.info("Byt - naplnenie LV a PCS z katastra");
        sql = "select rodcis,tmst,cisbytu,supis,priezvisko,parcela from " + Global.Functions.G_DBBYT;
        // Rows qualify only with non-blank cisbytu and supis, a positive parcela, and lv and el
        // both still zero, so rows already filled are skipped on a rerun.
        sql = sql + " where Len(LTrim(RTrim(cisbytu)))>0 and Len(LTrim(RTrim(supis)))>0";
        sql = sql + " and ascii(substring(LTrim(RTrim(supis)),1,1))>0";
        sql = sql + " and parcela>0 and lv=0 and el=0";
        sql = sql + " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        sql = sql + " order by priezvisko";
        bytSelect = new SQLSelect(sql, Global.Functions.oSpojenie1);
        bytSelect.Execute();
        // A false result from ShowSelError_xide counts as a failed select, and the method returns
        // false before any Rollback is sent.
        bool hasSelErr3 = !(bool)UTILDZN.Functions.ShowSelError_xide(false, false, bytSelect);
        if (!!hasSelErr3)
        {
            return false;
        }
        int pocet = (int)((DataServer)bytSelect).RecCount;
        Xs.__Array arrRodCisParc = (Xs.__Array)bytSelect.GetLookupTable(pocet, DatabaseColumns._rodcis, DatabaseColumns._parcela);
        // GoTop before each GetLookupTable call makes all three arrays start at the first record
        // in priezvisko order; indexing them with r1rec - 1 depends on this.
        bytSelect.GoTop();
        Xs.__Array arrRodCisPriezv = (Xs.__Array)bytSelect.GetLookupTable(pocet, DatabaseColumns.TmstCode, DatabaseColumns._priezvisko);
        bytSelect.GoTop();
        Xs.__Array arrListVl = (Xs.__Array)bytSelect.GetLookupTable(pocet, DatabaseColumns.HouseNumber, DatabaseColumns._supis);
        bytSelect.Close();
        confirmBox = new VO.TextBox(base.Owner, "Počet viet Byt = " + Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(pocet)), "Chceš pokračovať ?");
        confirmBox.Type = 36;
        // Any answer other than 6 cancels: the info window hides, Rollback is sent and NIL is
        // returned.
        bool YesNo = confirmBox.Show() != 6;
        if (!!YesNo)
        {
            Global.Functions.oInfoOkno.Hide();
            Xs.RT.Functions.__InternalSend(base.Owner, "Rollback", new Xs.__Usual[0]);
            return Xs.__Usual._NIL;
        }
        for (uint r1rec = 1U; r1rec <= Xs.RT.Functions.Len(arrRodCisParc); r1rec += 1U)
        {
            rodCis = Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(((Xs.IIndexer)arrRodCisParc[(int)r1rec - 1])[0]));
            parcela = Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(((Xs.IIndexer)arrRodCisParc[(int)r1rec - 1])[1]));
            // Any character outside '0'..'9' turns the value into "-1", so only digits are placed
            // unquoted into the SQL; for example parcela "12/3" becomes "-1". The same check
            // follows for cisBytu and supis.
            for (uint ii = 1U; ii <= Xs.RT.Functions.Len(parcela); ii += 1U)
            {
                if (Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(parcela, ii, 1), "0") < 0 || Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(parcela, ii, 1), "9") > 0)
                {
                    parcela = "-1";
                    break;
                }
            }
            // tmst comes from the TmstCode column and is the key of the later update.
            tmst = Xs.Core.Functions.AllTrim((string)((Xs.IIndexer)arrRodCisPriezv[(int)r1rec - 1])[0]);
            cisBytu = Xs.Core.Functions.AllTrim((string)((Xs.IIndexer)arrListVl[(int)r1rec - 1])[0]);
            for (uint ii = 1U; ii <= Xs.RT.Functions.Len(cisBytu); ii += 1U)
            {
                if (Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(cisBytu, ii, 1), "0") < 0 || Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(cisBytu, ii, 1), "9") > 0)
                {
                    cisBytu = "-1";
                    break;
                }
            }
            supis = Xs.Core.Functions.AllTrim((string)((Xs.IIndexer)arrListVl[(int)r1rec - 1])[1]);
            for (uint ii = 1U; ii <= Xs.RT.Functions.Len(supis); ii += 1U)
            {
                if (Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(supis, ii, 1), "0") < 0 || Xs.RT.Functions.__StringCompare(Xs.RT.Functions.SubStr(supis, ii, 1), "9") > 0)
                {
                    supis = "-1";
                    break;
                }
            }
            // Progress is shown as the current record number out of pocet.
            Global.Functions.oInfoOkno.info(Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(r1rec)), Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(pocet)));
            sql = "select V.clv,V.pcs from " + Global.Functions.G_IKNtext + "bp B," + Global.Functions.G_IKNtext + "vl V," + Global.Functions.G_IKNtext + "cs C";
            sql = sql + " where B.clv=V.clv and C.clv=V.clv and B.pcs=V.pcs ";
            // These values are spliced in as unquoted numbers, which is why they were reduced to
            // digits or -1 above.
            sql = sql + " and B.cib=" + cisBytu + " and C.pec=" + supis;
            sql = sql + " and V.crc=" + rodCis + " and C.cpa=" + parcela;
            katasterSelect = new SQLSelect(sql, Global.Functions.oSpojenie1);
            katasterSelect.Execute();
            bool hasSelErr5 = !(bool)UTILDZN.Functions.ShowSelError_xide(false, false, katasterSelect);
            if (!!hasSelErr5)
            {
                Global.Functions.oInfoOkno.Hide();
                UTILDZN.Functions.OZT("Chyba pri select", sql);
                Xs.RT.Functions.__InternalSend(base.Owner, "Rollback", new Xs.__Usual[0]);
                return false;
            }
            // EoF and BoF together mean no register row matched, so the BYT row is left unchanged.
            if ((bool)((DataServer)katasterSelect).EoF && (bool)((DataServer)katasterSelect).BoF)
            {
                ((DataServer)katasterSelect).Close();
            }
            else
            {
                // Only the first matching row's clv and pcs are read, even if the join returns
                // several.
                lv = Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(((DataServer)katasterSelect).FIELDGET(DatabaseColumns.ClvCode)));
                pcs = Xs.Core.Functions.AllTrim(Xs.RT.Functions.Str(((DataServer)katasterSelect).FIELDGET(DatabaseColumns.PcsCode)));
                ((DataServer)katasterSelect).Close();
                // Quotes in tmst are doubled to keep the literal intact; pcs is written into el.
                updateSql = "update byt set lv=" + lv + ",el=" + pcs + " where tmst='" + tmst.Replace("'", "''") + "'";
                bool hasValue6 = (bool)Xs.RT.Functions.__InternalSend(base.Owner, "StmtExec", new Xs.__Usual[] { updateSql });
                if (!hasValue6)
                {
                    UTILDZN.Functions.OZT("Chyba pri update", updateSql);
                    // Rollback here undoes only the current row, because every earlier row was
                    // committed in its own iteration.
                    Xs.RT.Functions.__InternalSend(base.Owner, "Rollback", new Xs.__Usual[0]);
                    return false;
                }
                // Committing per row keeps finished updates even if a later row fails.
                Xs.RT.Functions.__InternalSend(base.Owner, "Commit", new Xs.__Usual[0]);
            }
        }
        Global.Functions.oInfoOkno.Hide();
        // Every update has already been committed, so this Rollback ends the transaction. Success
        // returns this, while failures return false.
        Xs.RT.Functions.__InternalSend(base.Owner, "Rollback", new Xs.__Usual[0]);
        return this;
    }
}
