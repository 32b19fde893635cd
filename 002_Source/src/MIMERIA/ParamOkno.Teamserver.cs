/*
 * Moves unpaid instalment balances from the previous year into new arrears rows, and lets the user
 * check the carried-over amounts. btn_PESAutomaty sums splzvysok per rodcis from splatky for
 * G_ROK_OLD, limited by G_ROZDEL to one of three account kinds. It then inserts one nedopl row per
 * rodcis through oShellOkno, committing each row on its own. BTN_PodrobnaKontrola joins two
 * user-chosen tables by rodcis, writes rows whose saldo and nedopl differ to a text file, and
 * opens that file.
 */
using XSharp;

public partial class ParamOkno : VO.DialogWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btn_PESAutomaty(params __Usual[] uParam)
    {
        int nTypUctu = 0;
        bool lOK;
        string cPoznUpom;
        int nRodcis;
        int nRodCis1;
        int nR;
        string cItem;
        string cIntCislo;
        string cSql;
        string cZaokruhli;
        ProgressOkno oPopisOkno;
        VO.SQLSelect oSel;
        VO.SQLSelect oSel1;
        __Float nSplatNedopl;
        __Float nSplatNedopl1;
        __Float nSplatNedopl2;
        __Float nSplatNedopl3;
        string cPriezvisko;
        string cPrav;
        string[] aUcet;
        string[] aNazov;

        oPopisOkno = new ProgressOkno(Global.Functions.oShellOkno);
        oPopisOkno.Show();
        // cIntCislo keeps the first 12 characters of the timestamp; VytvorTmst later combines it
        // with the running row count nR to build each inserted item key.
        cPoznUpom = (string)UTILDZN.Functions.ZistiTimeStamp();
        cIntCislo = XSharp.RT.Functions.SubStr(cPoznUpom, 1, 12);
        aUcet = new string[] { "PES", "AUTPRED", "AUTNEVYH" };
        aNazov = new string[] { "Pes", "Automaty predajné", "Automaty nevýherné" };
        cSql = "select rodcis,sum(splzvysok) as splzvysok from splatky"
            + " where a_rok='" + Global.Functions.G_ROK_OLD + "'" + " and ks='02'";

        // G_ROZDEL 31, 23 and 24 set nTypUctu to 1, 2 and 3, which index aUcet and aNazov from 1
        // and pick which suma_ column the filter tests.
        if (Global.Functions.G_ROZDEL == 31)
        {
            nTypUctu = 1;
            cSql += " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
        }
        else if (Global.Functions.G_ROZDEL == 23)
        {
            nTypUctu = 2;
            cSql += " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
        }
        else if (Global.Functions.G_ROZDEL == 24)
        {
            nTypUctu = 3;
            cSql += " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
        }
        // Rows with rodcis 99999 are excluded, and the HAVING clause drops any rodcis whose total
        // is zero, so only real balances are inserted.
        cSql += " and rodcis<>99999";
        cSql += " group by rodcis";
        cSql += " having sum(splzvysok)<>0";

        oSel = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
        oSel.Execute();
        lOK = (bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSel);

        if (!lOK)
        {
            UTILDZN.Functions.OZT("Prevod neuhradených splátok", "Chyba");
            return __Usual._NIL;
        }

        nR = 0;
        // The progress range is the number of grouped rodcis rows, and the caption takes the
        // account name chosen above.
        oPopisOkno.NastavRange(oSel.RecCount, "Prevod zostatkov " + aNazov[nTypUctu - 1]);

        while (!(bool)oSel.EoF)
        {
            nRodcis = (int)oSel.FIELDGET(ControlSymbols._rodcis);

            nSplatNedopl = (__Float)oSel.FIELDGET(ControlSymbols._splzvysok);
            // Str with width 14 and 2 decimals, then AllTrim and a comma-to-dot swap, gives a SQL
            // numeric literal; for example 1234.5 becomes "1234.50".
            cZaokruhli = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nSplatNedopl, 14, 2));
            cZaokruhli = XSharp.RT.Functions.StrTran(cZaokruhli, ",", ".");
            nSplatNedopl1 = (__Float)0;
            nSplatNedopl2 = (__Float)0;
            nSplatNedopl3 = (__Float)0;

            // The whole balance goes into exactly one of the three amount columns and the other
            // two stay 0; their order in the insert is the 31, 23, 24 order.
            if (Global.Functions.G_ROZDEL == 31)
            {
                nSplatNedopl2 = nSplatNedopl;
            }
            else if (Global.Functions.G_ROZDEL == 23)
            {
                nSplatNedopl1 = nSplatNedopl;
            }
            else if (Global.Functions.G_ROZDEL == 24)
            {
                nSplatNedopl3 = nSplatNedopl;
            }

            // Surname and prav come from evidpopl for the same rodcis; their single quotes are
            // doubled in the insert.
            cPriezvisko = XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("evidpopl", "priezvisko", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis))));
            cPrav = (string)UTILDZN.Functions.SelectValueString("evidpopl", "prav", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)));
            nR = nR + 1;
            // The progress bar is refreshed only every 20 rows, at 20, 40 and so on.
            if (nR % 20 == 0)
            {
                oPopisOkno.NastavPocet(nR);
            }
            cSql = "select MaxRodcis=max(rodcis1) from dbo.nedopl where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));

            oSel1 = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
            oSel1.Execute();
            lOK = (bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSel1);

            if (!lOK)
            {
                UTILDZN.Functions.OZT("Zisťovanie max(rodcis1) nedoplatkov", "Chyba");
                oPopisOkno.EndDialog();
                return __Usual._NIL;
            }
            // The new rodcis1 is the current maximum for this rodcis plus one, for example 3
            // becomes 4; if no nedopl row exists yet, the max is NIL and 0 is used.
            nRodCis1 = !XSharp.RT.Functions.IsNil(oSel1.FIELDGET(ControlSymbols._maxrodcis)) ? (int)(oSel1.FIELDGET(ControlSymbols._maxrodcis) + 1) : 0;
            oSel1.Close();

            cItem = (string)Parametre.Functions.VytvorTmst(nR, cIntCislo);
            // The values are positional, so their order must match the column order of the nedopl
            // table; the date is always 1 January of G_ROK.
            cSql = "insert into nedopl values('" + cItem + "'," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) + ",'" + aUcet[nTypUctu - 1] + "','02','" + (cPrav ?? "").Replace("'", "''") + "'," + cZaokruhli + ",'" + Global.Functions.G_ROK_OLD + "',"
                + "'Nedoplatok dane','" + Global.Functions.G_ROK + "','" + (cPriezvisko ?? "").Replace("'", "''") + "'," + cZaokruhli + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodCis1)) + ","
                + cZaokruhli + ",0,'01.01." + Global.Functions.G_ROK + "',0,0,'',''," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)) + ","
                + cZaokruhli + ",'','','" + aNazov[nTypUctu - 1] + "'" + ",'6'," + "0,0,0" + ",''"
                + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nSplatNedopl2, 14, 2)), ",", ".")
                + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nSplatNedopl1, 14, 2)), ",", ".")
                + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nSplatNedopl3, 14, 2)), ",", ".")
                + ",''" + ",0" + ")";

            // If an insert fails, the user chooses between stopping, which rolls back the open
            // transaction, and continuing, which commits and moves on.
            lOK = (bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cSql);
            if (!lOK)
            {
                if (!(bool)UTILDZN.Functions.OznamOtazka("Varovanie", "Chceš pokračovať?"))
                {
                    oPopisOkno.EndDialog();
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                    return __Usual._NIL;
                }
            }
            // Each row is committed separately, so rows inserted before a later stop stay saved.
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oSel.Skip();
        }
        oPopisOkno.EndDialog();
        oSel.Close();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual BTN_PodrobnaKontrola(params __Usual[] uParam)
    {
        VO.SQLSelect oSql;
        string cSql;
        string cHead;
        string cText;
        string cDalej;
        string cDalej1;
        string cValue;
        string cBanObd = "";
        string cSubor;
        DIALOG2 oDlgZadajRok;

        oDlgZadajRok = new DIALOG2(this);
        XSharp.RT.Functions.IVarPut(oDlgZadajRok, "Caption", "Zadaj z roku do roku");
        // The second default is the current table name, and the first is the same name with G_ROK
        // replaced by G_ROK_OLD. For example, if the name ends in "2024" and G_ROK_OLD is "2023",
        // the first value ends in "2023".
        cBanObd = Global.Functions.SQL_DATABAZA + "." + Global.Functions.G_VYMERC;
        cValue = XSharp.RT.Functions.StrTran(cBanObd, Global.Functions.G_ROK, Global.Functions.G_ROK_OLD);

        XSharp.RT.Functions.Send(oDlgZadajRok, "setValue1", cValue);
        XSharp.RT.Functions.Send(oDlgZadajRok, "setValue2", cBanObd);
        XSharp.RT.Functions.Send(oDlgZadajRok, "show");

        // A P_DIALOG1 value of "_NAVRAT" leaves without running the query.
        if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oDlgZadajRok, "P_DIALOG1"), "_NAVRAT"))
        {
            return __Usual._NIL;
        }

        cDalej = (string)XSharp.RT.Functions.IVarGet(oDlgZadajRok, "P_DIALOG1");
        cDalej1 = (string)XSharp.RT.Functions.IVarGet(oDlgZadajRok, "P_DIALOG2");

        cSql = "select a.priezvisko,a.rodcis,a.saldo as saldo_old,b.nedopl as nedopl_akt ";
        // Table a gives the old saldo and table b gives the current nedopl; only rodcis present in
        // both tables with unequal amounts are listed.
        cSql = cSql + " from " + cDalej + " a," + cDalej1 + " b";
        cSql = cSql + " where a.rodcis=b.rodcis and (a.saldo<>b.nedopl)";

        oSql = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
        oSql.Execute();
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSql))
        {
            // On a query error the message shows the SQL text itself.
            UTILDZN.Functions.OZT("Podrobná kontrola prenosu nedoplatkov", cSql);
            return __Usual._NIL;
        }

        // EoF and BoF both true means the result set is empty.
        if ((bool)oSql.EoF && (bool)oSql.BoF)
        {
            oSql.Close();
            UTILDZN.Functions.OZT("Podrobná kontrola prenosu nedoplatkov", "Žiadna rozdielna položka");
            return __Usual._NIL;
        }

        cHead = "Podrobná kontrola prenosu nedoplatkov z roku " + Global.Functions.G_ROK_OLD + " do roku " + Global.Functions.G_ROK + "\r\n\r\n";
        cHead = cHead + "Rodcis Priezvisko                     saldo " + Global.Functions.G_ROK_OLD + "    Nedoplatok " + Global.Functions.G_ROK + "\r\n";
        cHead = cHead + "-------------------------------------------------------------------\r\n";
        cText = cHead;

        while (!(bool)oSql.EoF)
        {
            // Fixed widths keep the columns aligned under the header: rodcis takes 5 characters,
            // the surname is left-justified to 30, and each amount takes 12 characters with 2
            // decimals.
            cText = cText + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._rodcis), 5, 0) + "  " + (string)UTILDZN.Functions.leftJustify(oSql.FIELDGET(ControlSymbols._priezvisko), 30);
            cText = cText + "  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._saldo_old), 12, 2) + "  " + XSharp.RT.Functions.Str(oSql.FIELDGET(ControlSymbols._nedopl_akt), 12, 2) + "\r\n";
            oSql.Skip();
        }

        oSql.Close();

        // The report always goes to kontrolanedopl.txt in G_TEMP_TXT, and MemoWrit replaces the
        // previous content on each run.
        cSubor = Global.Functions.G_TEMP_TXT + "\\kontrolanedopl.txt";

        XSharp.Core.Functions.MemoWrit(cSubor, cText);

        UTILDZN.Functions.FileOpen(cSubor);

        // On success the method returns the window itself, not NIL.
        return this;
    }
}
