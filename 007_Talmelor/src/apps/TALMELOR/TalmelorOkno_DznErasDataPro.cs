/*
 * Builds a reporting table, dbo.DznErasDataPro, from three year-specific property tables joined
 * with the payer register, then exports it to Excel. The method drops and recreates the table
 * first. It then reads each source kind in turn and, for each row, adds payment sums from splatky,
 * splits the street addresses and inserts one row. Every insert is committed on its own. The
 * shared G_VERSION and G_ROK globals decide the extra columns and the source table names.
 */
using System;
using XSharp;

#pragma warning disable 1591

public partial class TalmelorOkno : VO.DataWindow
{
    /// <summary>
    /// Returns true after the Excel export. Returns false if the create, any select or any insert
    /// fails. The params array x is never read.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual DznErasDataPro(params XSharp.__Usual[] x)
    {
        string cSqlSelect = "";
        string cTable = "";
        string cp_vs = "", cp_nazov = "", cp_obecp = "";
        string cp_ulicap = "", cp_orientcp = "";
        int np_id_ulicap = 0;
        string cp_ulica = "", cp_supcis = "", cp_orientc = "", cp_vlastnik = "", cp_spravca = "";
        int np_id_ulica = 0;
        XSharp.__Float np_predpis, np_uhrady, np_dan;
        string cp_konanie = "", cp_pravnyvztah = "";
        int np_percznizenie = 0;
        XSharp.__Float np_vymera = default;
        string cp_cisku = "", cp_parcela = "", cp_lv = "", cp_druh = "";
        string cp_pom_prav = "", cp_priezvisko = "", cp_meno = "";
        XSharp.__Array aL;
        int _rodcis;
        TestOznam oDlg;

        // The progress dialog is shown before any database work so its message stays visible
        // throughout. EndWindow closes it on the select-error path and after the last source kind.
        oDlg = new TestOznam();
        oDlg.Show();
        cTable = "dbo.DznErasDataPro";
        cSqlSelect = "drop table " + cTable;

        // The drop result is not checked, so the run carries on whether or not the table already
        // existed.
        XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "StmtExec", cSqlSelect, false);
        // Column order here must match the value order of the insert below, because that insert
        // has no column list.
        cSqlSelect = "create table " + cTable + " (VS int,rc_ico char(12),nazov char(100)";
        cSqlSelect += ",obec char(50),AdresaPlatenia char(50),orient_c_platenia char(10)";
        // This conditional column pairs with the id_ulica_platenia value added under the same
        // G_VERSION test when the insert is built. Likewise, id_ulica pairs with the id_ulica
        // value, so both statements keep the same column count.
        if (Global.Functions.G_VERSION == "Velrifen") { cSqlSelect += ",id_ulica_platenia int"; }
        cSqlSelect += ",Ulica char(70)";
        if (Global.Functions.G_VERSION == "Velrifen") { cSqlSelect += ",id_ulica int"; }
        cSqlSelect += ",supcis char(20),orient_c char(20)";
        cSqlSelect += ",predpis numeric(12,2),platba numeric(12,2),predmet char(50),dan numeric(12,2)";
        cSqlSelect += ", pravnyvztah char(10),percznizenie int";
        cSqlSelect += ",vymera numeric(12,2),ku char(20),parcela char(9)";
        cSqlSelect += ",lv char(10),kategoria char(50)";
        cSqlSelect += ")";
        // If the create fails, the transaction is rolled back and the method stops before reading
        // any source data.
        if (!(bool)XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "StmtExec", cSqlSelect))
        {
            XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "Rollback");
            return false;
        }
        else
        {
            XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "Commit");
        }
        // G_THINK only changes the text of the waiting message.
        if (Global.Functions.G_THINK)
        {
            oDlg.info("Dzn - ErasDataPro", "THINK   Čakaj - pracujem");
        }
        else
        {
            oDlg.info("Dzn - ErasDataPro", "Čakaj - pracujem");
        }
        // Each entry is both the prefix of a source table name and the text stored in the predmet
        // column of every row read from it.
        string[] aDruh = { "byt", "stavby", "pozemky" };
        for (int nD = 0; nD < aDruh.Length; nD++)
        {
            // These columns are read for every kind. The kind-specific columns are appended by the
            // branches below.
            cSqlSelect = "select d.rodcis as drodcis,d.pov_rodcis as dpov_rodcis,d.p_dan as dp_dan,d.cisku as dcisku,d.parcela as dparcela,d.lv as dlv";
            cSqlSelect += ",d.druh as ddruh,d.perc_znizenie as dperc_znizenie,d.vlastnik as dvlastnik, d.spravca as dspravca";
            if (aDruh[nD] == "byt")
            {
                // For byt, r17a becomes vymera and the street and supis columns are read. stavby
                // does the same with r15, and pozemky reads only r13.
                cSqlSelect += ",d.ulica as dulica, r17a,d.supis as dsupis";
                if (Global.Functions.G_VERSION == "Velrifen")
                {
                    cSqlSelect += ",d.id_ulica as did_ulica";
                }
            }
            else if (aDruh[nD] == "stavby")
            {
                cSqlSelect += ",d.ulica as dulica, r15,d.supis as dsupis";
                if (Global.Functions.G_VERSION == "Velrifen")
                {
                    cSqlSelect += ",d.id_ulica as did_ulica";
                }
            }
            else if (aDruh[nD] == "pozemky")
            {
                cSqlSelect += ",r13";
            }
            cSqlSelect += ",e.prav as eprav,e.priezvisko as epriezvisko,rc,e.meno as emeno,e.nazov as eobec";
            cSqlSelect += ",e.ulica as ulica_platenia";
            if (Global.Functions.G_VERSION == "Velrifen") { cSqlSelect += ",e.obecp as id_ulica_platenia"; }
            // The table name is the kind prefix followed directly by G_ROK. The inner join on
            // rodcis drops property rows whose owner is not in evidpopl.
            cSqlSelect += " from " + aDruh[nD] + Global.Functions.G_ROK + "  d, evidpopl e where d.rodcis=e.rodcis";
            cSqlSelect += " and d.rodcis>0";
            cSqlSelect += " order by d.rodcis,d.pov_rodcis";
            VO.SQLSelect oSel = new VO.SQLSelect(cSqlSelect, AsUsual(Global.Functions.oSpojenie1));
            oSel.Execute();
            // On a select error, the dialog is closed and the statement is logged through OZT
            // before returning false. Rows already inserted for earlier kinds stay committed.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel))
            {
                oDlg.EndWindow();
                UtilityFunctions.Functions.OZT("DznErasDataPro-ShowSelError", cSqlSelect);
                return false;
            }
            // EoF and BoF both true means the result set is empty, so the statement is logged and
            // the next kind is tried.
            if ((bool)oSel.EoF && (bool)oSel.BoF)
            {
                UtilityFunctions.Functions.OZT("Dzn;ErasDataPro-žiaden záznam", cSqlSelect);
                oSel.Close();
                continue;
            }
            while (!(bool)oSel.EoF)
            {
                _rodcis = (int)oSel.FIELDGET(ControlSymbols._drodcis);
                cp_pom_prav = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._eprav));
                cp_vs = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._rc));
                cp_priezvisko = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._epriezvisko));
                cp_meno = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._emeno));
                // When eprav holds ".T.", the surname alone is the name. Otherwise the first name
                // is appended, so surname "A" and first name "B" give "A B".
                if (cp_pom_prav == ".T.")
                {
                    cp_nazov = cp_priezvisko;
                }
                else
                {
                    cp_nazov = cp_priezvisko + " " + cp_meno;
                }

                // Both sums come from splatky for the current year, the same rodcis and ks '02'.
                // Only rows with pov_rodcis 1, or pov_rodcis of 5 or more with nonzero sumaBSP,
                // count. They are queried per source row, so an owner with several property rows
                // gets the same totals on each.
                np_predpis = (XSharp.__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(suma) as predpis", "a_rok='" + Global.Functions.G_ROK + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_rodcis)) + " and ks='02' and (pov_rodcis=1 or (pov_rodcis>=5 and sumaBSP<>0))");
                np_uhrady = (XSharp.__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(uhrady) as platba", "a_rok='" + Global.Functions.G_ROK + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_rodcis)) + " and ks='02' and (pov_rodcis=1 or (pov_rodcis>=5 and sumaBSP<>0))");
                // The current kind name ends up in the predmet column.
                cp_konanie = aDruh[nD];

                np_dan = (XSharp.__Float)oSel.FIELDGET(ControlSymbols._dp_dan);
                cp_cisku = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._dcisku));
                // parcela and lv pass through Str and AllTrim before being stored as text.
                cp_parcela = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSel.FIELDGET(ControlSymbols._dparcela)));
                cp_lv = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oSel.FIELDGET(ControlSymbols._dlv)));
                cp_druh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._ddruh));
                np_percznizenie = (int)oSel.FIELDGET(ControlSymbols._dperc_znizenie);
                cp_vlastnik = (string)oSel.FIELDGET(ControlSymbols._dvlastnik);
                cp_spravca = (string)oSel.FIELDGET(ControlSymbols._dspravca);
                // Reset on every row so an orientation number split from a previous row's street
                // cannot carry over.
                cp_orientc = "";
                if (aDruh[nD] == "byt")
                {
                    np_vymera = (XSharp.__Float)oSel.FIELDGET(ControlSymbols._r17a);
                    cp_ulica = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._dulica));
                    if (Global.Functions.G_VERSION == "Velrifen")
                    {
                        np_id_ulica = (int)oSel.FIELDGET(ControlSymbols._did_ulica);
                    }
                    cp_supcis = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._dsupis));
                }
                else if (aDruh[nD] == "stavby")
                {
                    np_vymera = (XSharp.__Float)oSel.FIELDGET(ControlSymbols._r15);
                    cp_ulica = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._dulica));
                    if (Global.Functions.G_VERSION == "Velrifen")
                    {
                        np_id_ulica = (int)oSel.FIELDGET(ControlSymbols._did_ulica);
                    }
                    cp_supcis = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._dsupis));
                }
                else if (aDruh[nD] == "pozemky")
                {
                    // Land rows have no street, so all street fields are cleared. The empty
                    // cp_ulica also skips the split below.
                    np_vymera = (XSharp.__Float)oSel.FIELDGET(ControlSymbols._r13);
                    cp_ulica = "";
                    np_id_ulica = 0;
                    cp_orientc = "";
                    cp_supcis = "";
                }
                if (Global.Functions.G_VERSION == "Velrifen")
                {
                    // Only this version selects the payment-street id, so the other branch stores
                    // 0 without reading the field.
                    np_id_ulicap = (int)oSel.FIELDGET(ControlSymbols._id_ulica_platenia);
                }
                else
                {
                    np_id_ulicap = 0;
                }
                // RozdelUlicu's result is read by position: element 0 replaces the street text and
                // element 1 becomes the orientation number.
                if (!XSharp.RT.Functions.Empty(cp_ulica))
                {
                    aL = (XSharp.__Array)UtilityFunctions.Functions.RozdelUlicu(cp_ulica);
                    cp_ulica = (string)aL[0];
                    cp_orientc = (string)aL[1];
                }
                // plateniu
                cp_ulicap = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._ulica_platenia));
                cp_obecp = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._eobec));
                cp_orientcp = "";

                // The payment address is split the same way, into cp_ulicap and cp_orientcp.
                if (!XSharp.RT.Functions.Empty(cp_ulicap))
                {
                    aL = (XSharp.__Array)UtilityFunctions.Functions.RozdelUlicu(cp_ulicap);
                    cp_ulicap = (string)aL[0];
                    cp_orientcp = (string)aL[1];
                }

                // The owner flag wins over the administrator flag. If neither holds ".T.", an
                // empty string is stored.
                if (cp_vlastnik == ".T.")
                {
                    cp_pravnyvztah = "vlastník";
                }
                else if (cp_spravca == ".T.")
                {
                    cp_pravnyvztah = "správca";
                }
                else
                {
                    cp_pravnyvztah = "";
                }
                cSqlSelect = "insert into " + cTable + " values (";
                // The VS column receives rodcis, while the rc value from evidpopl goes into
                // rc_ico.
                cSqlSelect += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_rodcis));
                // Each text value goes through EscapeSqlText before it is wrapped in single
                // quotes.
                cSqlSelect += ",'" + EscapeSqlText(cp_vs) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_nazov) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_obecp) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_ulicap) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_orientcp) + "'";
                if (Global.Functions.G_VERSION == "Velrifen") { cSqlSelect += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_id_ulicap)); }
                cSqlSelect += ",'" + EscapeSqlText(cp_ulica) + "'";
                if (Global.Functions.G_VERSION == "Velrifen") { cSqlSelect += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_id_ulica)); }
                cSqlSelect += ",'" + EscapeSqlText(cp_supcis) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_orientc) + "'";
                // Str with width 12 and 2 decimals, trimmed, gives for example "1234.50". StrTran
                // turns any decimal comma into a dot, so "1234,50" also becomes "1234.50" and does
                // not split the SQL value list.
                cSqlSelect += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_predpis, 12, 2)), ",", ".");
                cSqlSelect += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_uhrady, 12, 2)), ",", ".");
                cSqlSelect += ",'" + EscapeSqlText(cp_konanie) + "',";
                cSqlSelect += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_dan, 12, 2)), ",", ".");
                cSqlSelect += ",'" + EscapeSqlText(cp_pravnyvztah) + "'";
                cSqlSelect += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_percznizenie));
                cSqlSelect += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(np_vymera, 12, 2)), ",", ".");
                cSqlSelect += ",'" + EscapeSqlText(cp_cisku) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_parcela) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_lv) + "'";
                cSqlSelect += ",'" + EscapeSqlText(cp_druh) + "'";
                cSqlSelect += ")";
                // Each row is committed on its own. A failed insert rolls back only that statement
                // and returns false, leaving earlier rows in the table.
                if (!(bool)XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "StmtExec", cSqlSelect))
                {
                    XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "Rollback");
                    return false;
                }
                else
                {
                    XSharp.RT.Functions.Send(AsUsual(Global.Functions.oShellOkno), "Commit");
                }
                // Moves to the next row. When EoF is reached, the result set is closed and the
                // loop goes on to the next kind.
                oSel.Skip();
            }
            oSel.Close();
        }
        oDlg.EndWindow();
        // Exports the whole built table, sorted by name, VS and kind.
        UtilityFunctions.Functions.SQLExportDoExcel("DznErasDataPro", "select * from " + cTable + " order by nazov,VS,predmet", true);

        return true;
    }

    /// <summary>
    /// Wraps a value in __Usual so it can be passed to the late-bound Send calls above.
    /// </summary>
    private static XSharp.__Usual AsUsual(object value)
    {
        return new XSharp.__Usual(value);
    }
}
