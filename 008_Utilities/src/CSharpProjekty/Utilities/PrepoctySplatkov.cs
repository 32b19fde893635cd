/*
 * Recalculates a taxpayer's installment schedule in the splatky table for years before 2013, when
 * the computed tax no longer matches the stored one. AktPocetSplatok computes the current-year
 * amount, and with G_DOVYRUB a separate old-year part. It then reads the existing splatky row and
 * either returns early, inserts a new row or updates the existing one. ZistiSumy1 runs before
 * either write, and both statements read the shared globals G_SUMASPL and G_PocetSpl afterwards.
 * Each successful write is committed; each failure calls Rollback and returns false.
 */
using System;
using System.Linq;
using XSharp;
using VO;
using static Utilities.Functions;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ShellOkno : VO.ShellWindow
{
    /// <summary>
    /// A missing argument becomes NIL. Returns true when the schedule is left as it is or written
    /// successfully, and false when the timestamp is empty, the select fails or a write fails.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "RODCIS" })]
    public virtual __Usual AktPocetSplatok(params __Usual[] args)
    {
        __Usual rodcis = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        bool lok = true;
        bool lBezPrepoctu = false;
        bool lsucc;
        string cSQLSel, cSQLIns, cSQLUpd;
        string mtimestamp;
        string cRodcis;
        string cPriezvisko, cPrav, cPracovnik;
        string cDatSpl1, cDatSpl2, cDatSpl3, cDatSpl4;
        string cDbDatSpl1 = "", cDbDatSpl2 = "", cDbDatSpl3 = "", cDbDatSpl4 = "";
        __Usual nSuma, nSumaOldYear, nSumaCurYear;
        __Usual nSumaSplatky = 0;
        __Usual nSpl13 = 0;
        SQLSelect oSQL;
        TextBox oBox;

        // From 2013 on, this method does no work of its own: it calls AktPocetSplatokDzn2013 only
        // when G_DANZNEHN is set, and returns true either way.
        if (RT.Val(G_ROK) >= 2013)
        {
            if (G_DANZNEHN)
            {
                AktPocetSplatokDzn2013(rodcis);
            }
            return true;
        }

        // On insert this fresh timestamp becomes the row key; on update it is overwritten by the
        // stored row's tmst, so the update targets that existing row.
        mtimestamp = (string)ZistiTimeStamp();
        if (string.IsNullOrEmpty(mtimestamp))
        {
            return false;
        }

        cDatSpl1 = (string)G_DATSPL1[0];
        cDatSpl2 = (string)G_DATSPL2[0];
        cDatSpl3 = (string)G_DATSPL3[0];
        cDatSpl4 = (string)G_DATSPL4[0];

        MONITOR("**********************AktPocetSplato k(rodcis)", rodcis);

        // Resets the twelve installment amounts and the count, so values from an earlier call
        // cannot reach this call's SQL.
        G_SUMASPL = new __Array(Enumerable.Repeat((__Usual)0, 12).ToArray());
        G_PocetSpl = "";

        if (G_DOVYRUB)
        {
            // The current-year part and the old-year part are summed separately, and the limit
            // applies only to the current-year part: with G_DANLIMIT[0] = 5 and nSuma = 3.40,
            // nSuma becomes 0 and only the old-year part remains.
            nSuma = EuroOdsekni(SumaDanZObjektov(RT.Val((string)rodcis), "IbaSpl"));

            if (G_DANLIMIT[0] > 0)
            {
                if (nSuma < G_DANLIMIT[0])
                {
                    nSuma = 0;
                }
            }

            nSumaOldYear = EuroOdsekni(SumaDanZObjektov(RT.Val((string)rodcis), "Dovyrub"));

            // EuroOdsekni is applied to the absolute value and the sign is restored afterwards, so
            // it never receives a negative amount.
            if (nSumaOldYear < 0)
            {
                nSumaOldYear = EuroOdsekni(RT.Abs(nSumaOldYear)) * -1;
            }

            nSumaCurYear = nSuma + nSumaOldYear;
        }
        else
        {
            // Without back assessment the whole sum counts as the current year and the old-year
            // part is 0.
            nSumaCurYear = EuroOdsekni(SumaDanZObjektov(RT.Val((string)rodcis)));

            if (G_DANLIMIT[0] > 0)
            {
                if (nSumaCurYear < G_DANLIMIT[0])
                {
                    nSumaCurYear = 0;
                }
            }

            nSuma = nSumaCurYear;
            nSumaOldYear = 0;
        }

        // Surname and prav are read before the indicator check, but only the insert statement uses
        // them.
        cPriezvisko = RT.SubStr(RT.__InternalSend(dbevidpopl, "FIELDGET", new __Usual[] { ControlSymbols._priezvisko }), 1, 100);
        cPrav = (string)RT.__InternalSend(dbevidpopl, "FIELDGET", new __Usual[] { ControlSymbols._prav });
        cPracovnik = "";

        // An empty installment indicator ends the call with true before any database access.
        if (string.IsNullOrEmpty(Core.AllTrim((string)G_INDSPLATKY[0])))
        {
            return true;
        }

        // Width 20 with 0 decimals, trimmed, yields a bare digit string for the SQL text.
        cRodcis = Core.AllTrim(RT.Str(RT.Val((string)rodcis), 20, 0));

        cSQLSel = "select suma,pocet,tmst,ulava,datspl1,datspl2,datspl3,datspl4,spl13,datspl13,SplatkaBezPrepoctu from splatky where " + G_RokPodmienka + " and rodcis = " + cRodcis;
        cSQLSel = cSQLSel + " and " + G_KSPodmienka;
        oSQL = new SQLSelect(cSQLSel, oSpojenie1);
        oSQL.Execute();
        if (!(bool)ShowSelError_xide(false, false, oSQL))
        {
            Rollback();
            return false;
        }

        // BoF and EoF both true means no stored row; lok = false then selects the insert branch
        // below.
        if ((bool)oSQL.BoF && (bool)oSQL.EoF)
        {
            lok = false;
        }
        else
        {
            nSumaSplatky = oSQL.FIELDGET(ControlSymbols._suma);
            mtimestamp = (string)oSQL.FIELDGET(ControlSymbols.Tmst);
            nSpl13 = oSQL.FIELDGET(ControlSymbols.Installment13);
            cDbDatSpl1 = (string)oSQL.FIELDGET(ControlSymbols._datspl1);
            cDbDatSpl2 = (string)oSQL.FIELDGET(ControlSymbols._datspl2);
            cDbDatSpl3 = (string)oSQL.FIELDGET(ControlSymbols._datspl3);
            cDbDatSpl4 = (string)oSQL.FIELDGET(ControlSymbols._datspl4);
            // The lock flag is stored as text and compared inexactly with ".T.".
            lBezPrepoctu = __Usual.__InexactEquals(oSQL.FIELDGET(ControlSymbols._splatkabezprepoctu), ".T.");
        }
        oSQL.Close();

        // Nothing is written when the stored total equals the computed one and, with back
        // assessment, the stored spl13 also equals the old-year part.
        if (lok && nSumaCurYear == nSumaSplatky)
        {
            if (!G_DOVYRUB || nSumaOldYear == nSpl13)
            {
                return true;
            }
        }

        // With indicator "r" the user is asked first. Type 36 is a Windows Yes/No box with a
        // question icon, and 6 is Yes; any other answer returns true and leaves the row unchanged.
        if (Core.Lower((string)G_INDSPLATKY[0]) == "r")
        {
            oBox = new TextBox(this, "Splátky", "Zmenila sa suma dane - chceš prepočítať splátky ?");
            oBox.Type = 36;
            if (oBox.Show() != 6)
            {
                return true;
            }
        }

        if (!lok)
        {
            lsucc = (bool)ZistiSumy1(nSuma, cPrav, true);
            if (!lsucc)
            {
                Rollback();
                return false;
            }

            // A zero rodcis only produces a warning; the insert still proceeds.
            if (RT.Val((string)rodcis) == 0)
            {
                OZT("Upozornenie-AktPocetSplatok", "Vytvorenie splátky pre rodcis=0");
            }

            // Values are positional, so their order must match the table's columns. suma is
            // written twice from nSumaCurYear, followed by two blocks of spl1–spl4, eight zeros
            // and the old-year part.
            cSQLIns = "insert into splatky Values (";
            cSQLIns += "'" + SqlRetazec(mtimestamp) + "',";
            cSQLIns += cRodcis + ",";
            cSQLIns += "' ',";
            cSQLIns += "'" + SqlRetazec((string)G_INDKS[0]) + "',";
            cSQLIns += "'" + SqlRetazec(cPrav) + "','" + SqlRetazec(cPriezvisko) + "',";
            cSQLIns += SqlCislo(nSumaCurYear);
            cSQLIns += "," + SqlCislo(nSumaCurYear);
            cSQLIns += ",'" + SqlRetazec((string)G_PocetSpl) + "'";
            cSQLIns += "," + SqlCislo(G_SUMASPL[0]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[1]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[2]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[3]);
            cSQLIns += ",0,0,0,0,0,0,0,0";
            cSQLIns += "," + SqlCislo(nSumaOldYear);
            cSQLIns += "," + SqlCislo(G_SUMASPL[0]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[1]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[2]);
            cSQLIns += "," + SqlCislo(G_SUMASPL[3]);
            cSQLIns += ",0,0,0,0,0,0,0,0";
            cSQLIns += "," + SqlCislo(nSumaOldYear);
            cSQLIns += ",'" + SqlRetazec(cDatSpl1) + "'";
            // Due dates 2–4 are filled only when that installment is positive; otherwise a single
            // space is stored.
            if (G_SUMASPL[1] > 0)
            {
                cSQLIns += ",'" + SqlRetazec(cDatSpl2) + "'";
            }
            else
            {
                cSQLIns += ",' '";
            }
            if (G_SUMASPL[2] > 0)
            {
                cSQLIns += ",'" + SqlRetazec(cDatSpl3) + "'";
            }
            else
            {
                cSQLIns += ",' '";
            }
            if (G_SUMASPL[3] > 0)
            {
                cSQLIns += ",'" + SqlRetazec(cDatSpl4) + "'";
            }
            else
            {
                cSQLIns += ",' '";
            }
            cSQLIns += ",' ',' ',' ',' ',' ',' ',' ',' ',' ',";      // Datumy splatok od 5 do 12
            cSQLIns += "'" + SqlRetazec((string)A_ROK) + "'";
            cSQLIns += ",0,0,0,0,' ','.F.',0,'" + SqlRetazec(Core.AllTrim(cPracovnik)) + "'";
            cSQLIns += ",0,0,0";
            cSQLIns += ",0";
            cSQLIns += ",0";
            cSQLIns += ",0,0,0";
            cSQLIns += ",''";
            cSQLIns += ")";

            lsucc = (bool)StmtExec(cSQLIns);
            if (!lsucc)
            {
                Rollback();
                return false;
            }
            Commit();
            return true;
        }
        else
        {
            // A locked row is not recalculated: the user is told that only manual changes are
            // possible, and true is returned.
            if (lBezPrepoctu)
            {
                OZT("Var.symbol:" + rodcis, "Splátka bez prepočtu - je možná iba manuálna zmena splátkového kalendára");
                return true;
            }

            lsucc = (bool)ZistiSumy1(nSuma, cPrav, true);
            if (!lsucc)
            {
                Rollback();
                return false;
            }

            cSQLUpd = "update splatky set pocet='" + SqlRetazec((string)G_PocetSpl);
            // suma is rebuilt from the four installments plus the old-year part, not from
            // nSumaCurYear.
            cSQLUpd += "',suma=" + SqlCislo(G_SUMASPL[0] + G_SUMASPL[1] + G_SUMASPL[2] + G_SUMASPL[3] + nSumaOldYear);
            cSQLUpd += ",spl1=" + SqlCislo(G_SUMASPL[0]);
            cSQLUpd += ",spl2=" + SqlCislo(G_SUMASPL[1]);
            cSQLUpd += ",spl3=" + SqlCislo(G_SUMASPL[2]);
            cSQLUpd += ",spl4=" + SqlCislo(G_SUMASPL[3]);
            cSQLUpd += ",spl13=" + SqlCislo(nSumaOldYear);
            // Due dates already stored are kept; only blank ones get the current global dates.
            if (RT.Empty(cDbDatSpl1))
            {
                cSQLUpd += ",datspl1='" + SqlRetazec(cDatSpl1) + "'";
            }
            if (G_SUMASPL[1] > 0)
            {
                if (RT.Empty(cDbDatSpl2))
                {
                    cSQLUpd += ",datspl2='" + SqlRetazec(cDatSpl2) + "'";
                }
            }
            if (G_SUMASPL[2] > 0)
            {
                if (RT.Empty(cDbDatSpl3))
                {
                    cSQLUpd += ",datspl3='" + SqlRetazec(cDatSpl3) + "'";
                }
            }
            if (G_SUMASPL[3] > 0)
            {
                if (RT.Empty(cDbDatSpl4))
                {
                    cSQLUpd += ",datspl4='" + SqlRetazec(cDatSpl4) + "'";
                }
            }

            // Installments 5–12 and their dates are cleared, because only the first four are
            // recalculated here.
            cSQLUpd += ",spl5=0,datspl5='',spl6=0,datspl6='',spl7=0,datspl7='',spl8=0,datspl8='',spl9=0,datspl9='',spl10=0,datspl10='',spl11=0,datspl11='',spl12=0,datspl12=''";
            cSQLUpd += " where tmst='" + SqlRetazec(mtimestamp) + "'";

            lsucc = (bool)StmtExec(cSQLUpd);
            if (!lsucc)
            {
                Rollback();
                return false;
            }
            Commit();

            // Triggers are switched off only for AktualizujSplatky and switched back on right
            // after it.
            SetTrigger(false);
            AktualizujSplatky(rodcis);
            SetTrigger(true);

            // The journal records the new total next to the previously stored sum nSumaSplatky,
            // and is committed separately from the update.
            P_Zurnal(mtimestamp, CCODE, RT.Val((string)rodcis), "U", "P", "splatky", G_SUMASPL[0] + G_SUMASPL[1] + G_SUMASPL[2] + G_SUMASPL[3] + nSumaOldYear, __Usual._NIL, nSumaSplatky);
            Commit();
            return true;
        }
    }

    /// <summary>
    /// Formats with two decimals, trims and swaps a comma for a dot, so 1234.5 becomes "1234.50".
    /// </summary>
    private static string SqlCislo(__Usual nHodnota)
    {
        return RT.StrTran(Core.AllTrim(RT.Str(nHodnota, 14, 2)), ",", ".");
    }

    /// <summary>
    /// Doubles apostrophes so the text stays inside its SQL quotes, e.g. it's becomes it''s; null
    /// yields an empty string.
    /// </summary>
    private static string SqlRetazec(string cText)
    {
        return cText == null ? "" : cText.Replace("'", "''");
    }
}
