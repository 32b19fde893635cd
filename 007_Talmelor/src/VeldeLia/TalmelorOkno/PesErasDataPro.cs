/*
 * Rebuilds the table dbo.PesErasDataPro from scratch, fills it with one row per active record of a
 * yearly join, and then exports it to Excel. PesErasDataPro drops and recreates the table, then
 * reads sub_pes, evidpopl and pes for ReportYear. For each row it sums two amounts from splatky,
 * splits two street strings with RozdelUlicu, and inserts the result through oShellOkno's
 * StmtExec, committing after each insert. When G_VERSION equals "Velrifen", two extra int columns
 * appear in the create, the select and the insert, so those three places must change together.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;

/// <summary>
/// The TalmelorOkno class.
/// </summary>
public partial class TalmelorOkno : DataWindow
{
    #region Methods

    /// <summary>
    /// The PesErasDataPro method.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual PesErasDataPro(params __Usual[] x)
    {
        VO.SQLSelect sq;
        int sid, srodcis;
        string udaje = "", cSql = "", cTabName = "", prav = "", rc = "", priezvisko = "", meno = "", obec = "", almantspol_nazev = "", ulica = "";
        string vlastnik = "", drzitel = "";
        string porcis_druh = "", porcis_porcis = "", znamka_plemeno = "", kategoria = "";
        string ulica_platenia = "", kod_payer = "";
        string ulica_chovu = "";
        string druh = "", zdan_druh = "";
        __Float predpis, platba, dan_za_psa;
        int ppocet, ulavaperc, obec_chovu = 0, obec_platenia = 0;
        __Array michadr;
        TestOznam tws = new TestOznam();
        tws.Show();
        cTabName = "dbo.PesErasDataPro";
        cSql = "drop table " + cTabName;
        // The result of the drop is not checked, so the rebuild goes on whether or not the drop
        // succeeded; only the create below decides whether the method continues.
        XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql, false);
        // The insert uses "values (...)" with no column list, so values bind by position: any
        // column added or moved here needs its value at the same position in the insert.
        cSql = "create table " + cTabName + " (id int,rc_ico char(12),nazov char(100)";
        cSql += ",celkovy_predpis numeric(12,2),platba numeric(12,2),kod char(50),dan_za_psa numeric(12,2)";
        cSql += ",pocetpsov int";
        cSql += ",obec char(30),adresa char(50),orient_c char(10)";
        if (Global.Functions.G_VERSION == "Velrifen")
        {
            cSql += ",id_adresa int"; // id bodu pre platenie
        }
        cSql += ",evidcislo char(20),druh char(30)";
        cSql += ",percznizenie int, pravnyvztah char(10)";
        cSql += ",plemeno char(50)";
        cSql += ",adresa_chovu char(50),orient_c_chovu char(10)";
        if (Global.Functions.G_VERSION == "Velrifen")
        {
            cSql += ",id_adresa_chovu int"; // id bodu pre chov
        }
        cSql += ")";
        // A failed create is rolled back and returns false before any data is read.
        if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql))
        {
            XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
            return false;
        }
        XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
        if (Global.Functions.G_THINK)
        {
            tws.info("PES - ErasDataPro", "THINK   Čakaj - pracujem");
        }
        else
        {
            tws.info("PES - ErasDataPro", "Čakaj - pracujem");
        }

        // The aliases here must match the ControlSymbols read in the loop; rc has no alias and is
        // read through _rc.
        udaje = "select s.id as sid,s.porcis as sporcis,s.rodcis as srodcis,s.rodcis1 as srodcis1,s.predpis as sdan_za_psa,s.typ_majit as styp_majit,s.znamka as sznamka";
        udaje += ", s.druh as sdruh,s.chovpr as schovpr,s.ulavaperc as sulavaperc";
        udaje += ",p.pocet as ppocet,p.chkvlastnik as pchkvlastnik,p.chkdrzitel as pchkdrzitel";
        udaje += ",e.prav as eprav,e.priezvisko as epriezvisko,rc,e.meno as emeno,e.nazov as eobec";
        udaje += ",e.ulica as ulica_platenia";
        if (Global.Functions.G_VERSION == "Velrifen")
        {
            udaje += ",e.obecp as id_adresa_platenia";
            udaje += ",id_chovpr as id_adresa_chovu";
        }
        // ReportYear is appended to the sub_pes and pes table names. Both tables join evidpopl on
        // rodcis, only rows with aktualny='A' are kept, and the ordering by priezvisko then meno
        // becomes the insert order.
        udaje += " from sub_pes" + Global.Functions.ReportYear + " s,evidpopl e, pes" + Global.Functions.ReportYear + " p where s.rodcis=e.rodcis and p.rodcis=e.rodcis ";
        udaje += " and s.aktualny='A'";
        udaje += " order by e.priezvisko,e.meno";
        sq = new VO.SQLSelect(udaje, new __Usual(Global.Functions.oSpojenie1));
        sq.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(sq)))
        {
            tws.EndWindow();
            UtilityFunctions.Functions.OZT("PesErasDataPro-ShowSelError", udaje);
            return false;
        }
        // EoF and BoF both true means the select returned nothing; the method returns false and
        // leaves the new table empty.
        if ((bool)sq.EoF && (bool)sq.BoF)
        {
            tws.EndWindow();
            UtilityFunctions.Functions.OZT("PesErasDataPro-žiaden záznam", udaje);
            sq.Close();
            return false;
        }
        while (!(bool)sq.EoF)
        {
            sid = (int)sq.FIELDGET(ControlSymbols._sid);
            srodcis = (int)sq.FIELDGET(ControlSymbols._srodcis);
            prav = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._eprav));
            rc = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._rc));
            priezvisko = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._epriezvisko));
            meno = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._emeno));
            obec = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._eobec));
            // When prav is ".T.", priezvisko alone becomes the name; otherwise meno is appended
            // after a space, so "A" and "B" give "A B".
            if (prav == ".T.")
            {
                almantspol_nazev = priezvisko;
            }
            else
            {
                almantspol_nazev = priezvisko + " " + meno;
            }
            // Each row runs two further queries on splatky with the same filter: ReportYear, this
            // srodcis, ks '02', and pov_rodcis 2 or at least 5 with a nonzero suma_pes. This one
            // sums suma and the next sums uhrady. Str pads the number, and AllTrim strips the
            // padding so that 123 becomes "123".
            predpis = (__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(suma) as celkovy_predpis", "a_rok='" + Global.Functions.ReportYear + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(srodcis)) + " and ks='02' and (pov_rodcis=2 or (pov_rodcis>=5 and suma_pes<>0))");
            platba = (__Float)UtilityFunctions.Functions.SelectValueNumeric("splatky", "sum(uhrady) as platba", "a_rok='" + Global.Functions.ReportYear + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(srodcis)) + " and ks='02' and (pov_rodcis=2 or (pov_rodcis>=5 and suma_pes<>0))");
            druh = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._styp_majit));
            dan_za_psa = (__Float)sq.FIELDGET(ControlSymbols._sdan_za_psa);

            ppocet = (int)sq.FIELDGET(ControlSymbols._ppocet);
            porcis_porcis = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._sznamka));
            porcis_druh = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._sdruh));
            znamka_plemeno = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._schovpr));
            ulica_platenia = XSharp.Core.Functions.AllTrim((string)sq.FIELDGET(ControlSymbols._ulica_platenia));
            // Outside this version the two ids keep their initial 0 and are not written anywhere.
            if (Global.Functions.G_VERSION == "Velrifen")
            {
                obec_platenia = (int)sq.FIELDGET(ControlSymbols._id_adresa_platenia);
                obec_chovu = (int)sq.FIELDGET(ControlSymbols._id_adresa_chovu);
            }
            // Element 0 of the RozdelUlicu result replaces the street and element 1 becomes
            // kod_payer, which fills the orient_c column. An empty street resets kod_payer so that
            // the value from the previous row is not carried over.
            if (!XSharp.RT.Functions.Empty(ulica_platenia))
            {
                michadr = (__Array)UtilityFunctions.Functions.RozdelUlicu(ulica_platenia);
                ulica_platenia = (string)michadr[0];
                kod_payer = (string)michadr[1];
            }
            else
            {
                kod_payer = "";
            }
            ulica = ulica_platenia;
            // The same split applies to the chovpr value: element 0 goes to the adresa_chovu
            // column and element 1 to orient_c_chovu.
            if (!XSharp.RT.Functions.Empty(znamka_plemeno))
            {
                michadr = (__Array)UtilityFunctions.Functions.RozdelUlicu(znamka_plemeno);
                znamka_plemeno = (string)michadr[0];
                ulica_chovu = (string)michadr[1];
            }
            else
            {
                ulica_chovu = "";
            }
            // kategoria is always empty here and fills the druh column of the table.
            kategoria = "";
            ulavaperc = (int)sq.FIELDGET(ControlSymbols._sulavaperc);
            vlastnik = (string)sq.FIELDGET(ControlSymbols._pchkvlastnik);
            drzitel = (string)sq.FIELDGET(ControlSymbols._pchkdrzitel);
            // vlastnik is checked first, so a row where both flags are ".T." gets "vlastník"; a
            // row with neither flag gets an empty string.
            if (vlastnik == ".T.")
            {
                zdan_druh = "vlastník";
            }
            else
            {
                if (drzitel == ".T.")
                {
                    zdan_druh = "držiteľ";
                }
                else
                {
                    zdan_druh = "";
                }
            }
            // Each numeric value is formatted by Str and trimmed, and amounts get width 12 with 2
            // decimals, so 1234.5 is written as 1234.50. StrTran turns any comma in the formatted
            // number into a dot, so the SQL receives a dot as the decimal separator.
            cSql = "insert into " + cTabName + " values (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(sid));
            cSql += ",'" + SqlTextPes(rc) + "','" + SqlTextPes(almantspol_nazev) + "'";
            cSql += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(predpis, 12, 2)), ",", ".");
            cSql += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(platba, 12, 2)), ",", ".");
            // The typ_majit value goes into the kod column.
            cSql += ",'" + SqlTextPes(druh) + "',";
            cSql += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(dan_za_psa, 12, 2)), ",", ".");
            cSql += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ppocet));
            cSql += ",'" + SqlTextPes(obec) + "','" + SqlTextPes(ulica) + "','" + SqlTextPes(kod_payer) + "'";
            if (Global.Functions.G_VERSION == "Velrifen")
            {
                cSql += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(obec_platenia));
            }
            // porcis_porcis, taken from the znamka field, fills evidcislo.
            cSql += ",'" + SqlTextPes(porcis_porcis) + "','" + SqlTextPes(kategoria) + "'";
            cSql += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ulavaperc));
            // zdan_druh fills pravnyvztah, and porcis_druh, taken from the druh field, fills
            // plemeno.
            cSql += ",'" + SqlTextPes(zdan_druh) + "','" + SqlTextPes(porcis_druh) + "'";
            cSql += ",'" + SqlTextPes(znamka_plemeno) + "'";
            cSql += ",'" + SqlTextPes(ulica_chovu) + "'";
            if (Global.Functions.G_VERSION == "Velrifen")
            {
                cSql += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(obec_chovu));
            }

            cSql += ")";
            // A failed insert is rolled back and returns false. Rows from earlier iterations were
            // already committed one by one and stay in the table.
            if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql))
            {
                XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "Commit");
            // Skip moves to the next result row, and the loop ends once EoF is reached.
            sq.Skip();
        }
        sq.Close();
        tws.EndWindow();
        // The export reads the whole rebuilt table after the cursor and the progress window are
        // closed.
        UtilityFunctions.Functions.SQLExportDoExcel("PesErasDataPro", "select * from " + cTabName, true);
        return true;
    }

    /// <summary>
    /// Makes a value usable inside a quoted SQL literal by doubling every single quote, so a'b
    /// becomes a''b; null becomes an empty string.
    /// </summary>
    private static string SqlTextPes(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    #endregion
}
