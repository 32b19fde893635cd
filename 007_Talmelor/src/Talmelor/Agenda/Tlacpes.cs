/*
 * Builds a per-category count and amount summary and writes it to a one-column report table and to
 * a text buffer. It loads the category names from koef, then gets an id list and a "vyradene"
 * array from VytvorPesZverejnenieId_statistika. It reads the matching sub_ rows and adds each
 * usable row to parallel per-category totals and to the temp table ##pesstatistika. Last, it adds
 * summary lines. The report header is set in the shared G_TALMELOR_RP2* globals, and statements
 * run through the shared oShellOkno. When G_PAR_GENRPT is false, the text is also saved to a file
 * and opened through RunWord.
 */
using XSharp;
using VO;
using CoreFn = XSharp.Core.Functions;
using RtFn = XSharp.RT.Functions;

public partial class TalmelorOkno : VO.DataWindow
{
    /// <summary>
    /// Returns NIL on every path except a failed report-table creation, which returns false.
    /// </summary>
    public virtual __Usual PesStatistika2013(params __Usual[] x)
    {
        string scmd, priezvisko, cString, druh, znamka;
        SQLSelect oServer;
        DbServer o;
        int nn, n, za, hp;
        uint i, ii;
        __Float r, vyr, zasum;
        __Float suma = (__Float)0;
        __Float za1 = (__Float)0;
        // a1naz, a2, a3 and a4 are parallel arrays: position k holds a category name, its amount
        // sum, its row count and its ulava sum.
        __Array a1naz = new __Array();
        __Array a2 = new __Array();
        __Array a3 = new __Array();
        __Array a4 = new __Array();
        __Array a2u = new __Array();
        __Array vyradene;

        // za counts rows skipped for a blank category, and hp counts rows that were added to the
        // totals.
        za = 0;
        hp = 0;

        scmd = "select popis from koef where " + Global.Functions.G_RokPodmienka + " and skratka='PES' and len(popis)>2 and popis not like '%vyraden%'";
        oServer = new SQLSelect(scmd, Global.Functions.oSpojenie1);
        oServer.Execute();

        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oServer))
        {
            return __Usual._NIL;
        }

        while (!(bool)oServer.EoF)
        {
            // Each name gets zero slots in a2, a3 and a4 at the same time, so all four arrays stay
            // the same length and aligned.
            RtFn.AAdd(a1naz, CoreFn.AllTrim((string)oServer.FIELDGET(ControlSymbols._popis)));
            RtFn.AAdd(a2, 0);
            RtFn.AAdd(a3, 0);
            RtFn.AAdd(a4, 0);

            oServer.Skip();
        }

        oServer.Close();

        // The report table has a single character field, aaa, 200 wide, and every output line goes
        // into it.
        RtFn.AAdd(a2u, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
        o = (DbServer)__Usual.ToObject(UtilityFunctions.Functions.CreateGENRPT(a2u));
        if (o == null)
        {
            return false;
        }

        cString = "";
        priezvisko = "                     PES - Štatistika\r\n";
        priezvisko += " druh                                                Počet         Suma\r\n";
        priezvisko += "==========================================================================================\r\n";
        cString += priezvisko + "\r\n";
        Global.Functions.G_TALMELOR_RP2HLAV = "Druh sadzby                              Počet Suma";
        Global.Functions.G_TALMELOR_RP2SUCET = "";
        Global.Functions.G_TALMELOR_RP2NADPIS = "                     PES - Štatistika\r\n";
        Global.Functions.G_TALMELOR_RP2ORDER = "";

        Global.Functions.oInfoOkno.info("PES - Štatistika", "Čakaj - pracujem");

        vyradene = new __Array();
        // vyradene is passed by reference inside the argument array and read back from
        // argumenty[1]; its length later becomes the "Vyradený" count.
        __Usual[] argumenty = new __Usual[] { true, new __Usual(vyradene, true) };
        TALMELOR.Functions.VytvorPesZverejnenieId_statistika(argumenty);
        vyradene = (__Array)argumenty[1];

        scmd = "select * from sub_" + Global.Functions.G_DBPES + " where id in (select id from dbo.PesZverejnenieId)";
        scmd += " order by rodcis,porcis,id";

        oServer = new SQLSelect(scmd, Global.Functions.oSpojenie1);
        oServer.Execute();

        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oServer))
        {
            return __Usual._NIL;
        }

        // EoF and BoF both true means the selection is empty, so the method returns before the
        // temp table is touched.
        if ((bool)oServer.EoF && (bool)oServer.BoF)
        {
            oServer.Close();
            oServer = null;
            return __Usual._NIL;
        }

        // The drop runs before the create so the create starts from no table; its result is not
        // checked.
        scmd = "drop table ##pesstatistika";
        RtFn.Send(Global.Functions.oShellOkno, "StmtExec", scmd, false);

        RtFn.Send(Global.Functions.oShellOkno, "commit");

        scmd = "create table ##pesstatistika (id int,rodcis int,suma numeric(14,2),druh char(60),znamka char(20))";
        if (!(bool)RtFn.Send(Global.Functions.oShellOkno, "StmtExec", scmd))
        {
            RtFn.Send(Global.Functions.oShellOkno, "Rollback");
            return __Usual._NIL;
        }

        RtFn.Send(Global.Functions.oShellOkno, "commit");

        while (!(bool)oServer.EoF)
        {
            nn = (int)oServer.FIELDGET(ControlSymbols._id);
            n = (int)oServer.FIELDGET(ControlSymbols._rodcis);
            znamka = CoreFn.AllTrim((string)oServer.FIELDGET(ControlSymbols._znamka));

            druh = CoreFn.AllTrim((string)oServer.FIELDGET(ControlSymbols._typ_majit));
            // A category shorter than 2 characters is counted in za and skipped, so it adds
            // nothing to the totals or the temp table.
            if (druh.Length < 2)
            {
                za++;
                oServer.Skip();
                continue;
            }

            // AScan gives a 1-based position, or 0 when the name is not in a1naz; such rows are
            // passed to OZT and skipped without being counted in za or hp.
            i = RtFn.AScan(a1naz, druh);
            if (i == 0)
            {
                UtilityFunctions.Functions.OZT(
                    (__Usual)(CoreFn.AllTrim(RtFn.Str(oServer.FIELDGET(ControlSymbols._rodcis))) + "/") + oServer.FIELDGET(ControlSymbols._priezvisko),
                    "Pes- neexistujúci druh [" + druh + "]");
                oServer.Skip();
                continue;
            }

            // The amount is predpis plus predpis1. For example, 10.00 and 5.00 give r = 15.00.
            r = (__Float)oServer.FIELDGET(ControlSymbols._predpis);
            vyr = (__Float)oServer.FIELDGET(ControlSymbols._predpis1);
            if (vyr != (__Float)0)
            {
                r = r + vyr;
            }
            zasum = (__Float)oServer.FIELDGET(ControlSymbols._ulava);
            // The indexer is used zero-based here, so the 1-based AScan result is reduced by one.
            a2[(int)i - 1] = a2[(int)i - 1] + (__Usual)r;
            suma = suma + r;
            a4[(int)i - 1] = a4[(int)i - 1] + (__Usual)zasum;
            a3[(int)i - 1] = a3[(int)i - 1] + (__Usual)1;

            hp++;
            // Str's decimal comma is replaced by a dot for SQL, and single quotes are doubled.
            // Each insert is committed on its own, so a failure rolls back only the current
            // statement and earlier rows stay.
            scmd = "insert into ##pesstatistika values(" + CoreFn.AllTrim(RtFn.Str(nn)) + "," + CoreFn.AllTrim(RtFn.Str(n)) + "," + RtFn.StrTran(RtFn.Str(r, 12, 2), ",", ".") + ",'" + druh.Replace("'", "''") + "','" + znamka.Replace("'", "''") + "')";
            if (!(bool)RtFn.Send(Global.Functions.oShellOkno, "StmtExec", scmd))
            {
                RtFn.Send(Global.Functions.oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            RtFn.Send(Global.Functions.oShellOkno, "commit");

            oServer.Skip();
        }

        oServer.Close();
        oServer = null;

        // Each category gives two lines: the name padded to 40, its count in 5 columns and its sum
        // in 12 columns with 2 decimals, then a blank line.
        for (ii = 1; ii <= RtFn.ALen(a1naz); ii++)
        {
            priezvisko = (string)(UtilityFunctions.Functions.leftJustify(a1naz[(int)ii - 1], 40) + (__Usual)" " + (__Usual)RtFn.Str(a3[(int)ii - 1], 5, 0) + (__Usual)" " + (__Usual)RtFn.Str(a2[(int)ii - 1], 12, 2));
            o.Append();
            o.FIELDPUT(ControlSymbols._aaa, priezvisko);
            cString += priezvisko + "\r\n";
            priezvisko = "";
            o.Append();
            o.FIELDPUT(ControlSymbols._aaa, priezvisko);
            cString += priezvisko + "\r\n";
        }

        // This line uses a fixed zero amount text instead of a computed sum.
        priezvisko = (string)(UtilityFunctions.Functions.leftJustify("Vyradený", 40) + (__Usual)" " + (__Usual)RtFn.Str(RtFn.ALen(vyradene), 5, 0) + (__Usual)"         0,00");
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, priezvisko);
        cString += priezvisko + "\r\n";

        priezvisko = (string)(UtilityFunctions.Functions.leftJustify("Prázdny druh sadzby", 40) + (__Usual)" " + (__Usual)RtFn.Str(za, 5, 0) + (__Usual)"         0,00");
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, priezvisko);
        cString += priezvisko + "\r\n";

        priezvisko = CoreFn.Replicate("-", 60);
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, priezvisko);
        cString += priezvisko + "\r\n";

        // The grand total line holds hp and suma plus za1; za counts and vyradene are not included
        // in hp.
        priezvisko = (string)(UtilityFunctions.Functions.leftJustify(" ", 40) + (__Usual)" " + (__Usual)RtFn.Str(hp, 5, 0) + (__Usual)" " + (__Usual)RtFn.Str(suma + za1, 12, 2));
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, priezvisko);
        cString += priezvisko + "\r\n";

        // This blank line goes only to the report table, not to cString.
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, "");

        priezvisko = "Poznámka: Vyradený - zadaný dátum odhlásenia";
        o.Append();
        o.FIELDPUT(ControlSymbols._aaa, priezvisko);
        cString += priezvisko + "\r\n";

        ((VO.Window)Global.Functions.oInfoOkno).Hide();
        // The "$$$" marker is added only to the text buffer.
        cString += "$$$";

        o.Close();

        // When G_PAR_GENRPT is true, the method stops after the report table is closed, and no
        // text file is written.
        if (Global.Functions.G_PAR_GENRPT)
        {
            return __Usual._NIL;
        }
        CoreFn.MemoWrit(Global.Functions.G_TEMP_TXT + "\\pesstatistika.txt", cString);
        TALMELOR.Functions.RunWord("write ", Global.Functions.G_TEMP_TXT + "\\pesstatistika.txt", "write");

        return __Usual._NIL;
    }
}
