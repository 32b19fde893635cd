/*
 * Static functions, each taking its arguments as an array of XSharp usual values, that run reports
 * and checks for the shell window held in Global.Functions.oShellOkno. Most of the work is
 * forwarded by name to that window through ShellSend. Kontrola_vymerov_rozdiel_poplatky builds the
 * temporary table ##kontrvym in a fixed sequence of SQL steps, each committed before the next one
 * runs. It then lists the rows whose document sum differs from the other amounts and appends a
 * text report to its first argument. Kontrola_Verzie matches a value against a comma-separated
 * string from Z09_TaldaNor, and VernostnaKarta chooses a shell method by number.
 */
using XSharp;
using XSharp.Internal;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// Wraps oShellOkno in a usual and calls the named method on it late-bound through Send,
        /// passing args through. Every statement, commit and rollback in this file depends on
        /// oShellOkno being set.
        /// </summary>
        private static __Usual ShellSend(string method, params __Usual[] args)
        {
            return XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), method, args);
        }

        /// <summary>
        /// Fills ##kontrvym one step at a time and appends a report of mismatching rows to the
        /// value in x[0]. It returns false when any step fails and NIL when it completes.
        /// </summary>
        [ClipperCallingConvention(new string[] { "buf" })]
        public static __Usual Kontrola_vymerov_rozdiel_poplatky(params __Usual[] x)
        {
            int pocet = x == null ? 0 : x.Length;
            // With no argument, av starts as NIL, and the finally block has nowhere to write the
            // report.
            __Usual av = pocet >= 1 ? x[0] : __Usual._NIL;
            string lcSQL;
            VO.SQLSelect oSel;
            bool lOK;
            TestOznam oOznam;
            __Float doklady, nedopl, pokuta, predpis, dovpredpis, roznica, suma1;

            try
            {
                lcSQL = "";
                // A progress window is kept open while the statements run and is closed before the
                // final select.
                oOznam = new TestOznam(new __Usual((object)Global.Functions.oShellOkno)); // Inofrmacia o kontrole
                oOznam.Show();
                suma1 = (__Float)0;
                oOznam.info("Kontrola výmerov", "Príprava");

                //doklady
                lcSQL = "insert into ##kontrvym select rodcis,0,'',SUM(sumadokl),0,0,0,0 from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka;
                // This step inserts one row per rodcis with the sum of sumadokl for types 6, 3 and
                // 9. The third column is '' and the other amounts start at 0, to be filled by the
                // updates below.
                lcSQL += " and DruhPredpisu in ('6','3','9') group by rodcis order by rodcis";
                // When StmtExec returns false, the window is closed, the shell rolls back and the
                // function returns false. Steps that ran before it stay committed, because each
                // success is committed before the next statement.
                lOK = (bool)ShellSend("StmtExec", lcSQL);
                if (!lOK)
                {
                    oOznam.EndWindow();
                    ShellSend("Rollback");
                    return false;
                }
                ShellSend("Commit");
                oOznam.info("Kontrola výmerov", "Splátky");

                // predpis
                lcSQL = (string)((__Usual)"update ##kontrvym set predpis=(select isnull(sum(p_dan),0) from " + Global.Functions.G_FORMAT[0] + (__Usual)" where rodcis=##kontrvym.rodcis)");
                // Only rodcis values that have a type '6' document get predpis. The others keep 0.
                // The source table name G_FORMAT[0] is also used as a column header in the report.
                lcSQL += " where rodcis in (select rodcis from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu='6')";
                lOK = (bool)ShellSend("StmtExec", lcSQL);
                if (!lOK)
                {
                    oOznam.EndWindow();
                    ShellSend("Rollback");
                    return false;
                }
                ShellSend("Commit");
                // nedoplatky
                lcSQL = "update ##kontrvym set nedopl=(select isnull(sum(nedopl),0) from nedopl where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                lcSQL += " and rodcis=##kontrvym.rodcis";
                lcSQL += ")";

                // nedopl is filled only for rodcis values that have a type '9' document.
                lcSQL += " where rodcis in (select rodcis from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu='9')";

                lOK = (bool)ShellSend("StmtExec", lcSQL);
                if (!lOK)
                {
                    oOznam.EndWindow();
                    ShellSend("Rollback");
                    return false;
                }

                ShellSend("Commit");
                // dov.predpis
                lcSQL = "update ##kontrvym set dovpredpis=(select isnull(sum(dovpredpis),0) from dovpredpis where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                lcSQL += " and rodcis=##kontrvym.rodcis";
                lcSQL += ")";

                // dovpredpis is filled for rodcis values that have a type '6' or '3' document.
                lcSQL += " where rodcis in (select rodcis from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu in ('6','3'))";

                lOK = (bool)ShellSend("StmtExec", lcSQL);
                if (!lOK)
                {
                    oOznam.EndWindow();
                    ShellSend("Rollback");
                    return false;
                }

                ShellSend("Commit");
                // When G_ROZDEL is 2, a second row is added per rodcis for type '8' documents,
                // marked '8' in the third column. pokuta is then set on every ##kontrvym row whose
                // rodcis has a type '8' document.
                if (Global.Functions.G_ROZDEL == 2) // separatny predpis na pokutu
                {
                    lcSQL = "insert into ##kontrvym select rodcis,0,'8',sum(sumadokl),0,0,0,0 from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka;
                    lcSQL += " and DruhPredpisu in ('8') group by rodcis order by rodcis";
                    lOK = (bool)ShellSend("StmtExec", lcSQL);
                    if (!lOK)
                    {
                        oOznam.EndWindow();
                        ShellSend("Rollback");
                        return false;
                    }
                    ShellSend("Commit");
                    // pokuta
                    lcSQL = "update ##kontrvym set pokuta=(select isnull(sum(pokuta),0) from pokuty where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                    lcSQL += " and rodcis=##kontrvym.rodcis and DruhPredpisu in ('8')";
                    lcSQL += ")";
                    lcSQL += " where rodcis in (select rodcis from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu in ('8'))";
                    lOK = (bool)ShellSend("StmtExec", lcSQL);
                    if (!lOK)
                    {
                        oOznam.EndWindow();
                        ShellSend("Rollback");
                        return false;
                    }
                    ShellSend("Commit");
                }
                oOznam.EndWindow();
                // A row is listed only when the amounts differ. For example, doklady 100 with
                // predpis 80 and nedopl 20 is equal and left out, while nedopl 15 would list it
                // with Rozdiel 5.00.
                lcSQL = "select * from ##kontrvym where doklady <> (predpis+nedopl+dovpredpis+pokuta) order by rodcis";
                // The select runs directly on oSpojenie1, not through the shell.
                oSel = new VO.SQLSelect(lcSQL, new __Usual((object)Global.Functions.oSpojenie1));
                oSel.Execute();
                // If ShowSelError_xide reports an error, the function returns false without adding
                // any report lines.
                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel)))
                {
                    oOznam.EndWindow();
                    return false;
                }

                // BoF and EoF both true means no row differs. The header and the rows are then
                // skipped, but the closing line and a total of 0.00 are still appended.
                if (!((bool)oSel.BoF && (bool)oSel.EoF))
                {
                    av += "\r\nSuma dokladov pre VS sa nerovná sa sume predpisu,nedoplatku, pokuty a dov.predpisu\r\n\r\n";
                    av += (__Usual)"   VS         Doklady      " + AssessmentUtils.Functions.leftJustify(Global.Functions.G_FORMAT[0], 15) + " Nedoplatok     Dov.predpis          Pokuta         Rozdiel" + "\r\n";
                    av += "-----------------------------------------------------------------------------------------------------" + "\r\n";
                    while (!(bool)oSel.EoF)
                    {
                        doklady = (__Float)oSel.FIELDGET(FieldSymbols._doklady);
                        predpis = (__Float)oSel.FIELDGET(FieldSymbols._predpis);
                        dovpredpis = (__Float)oSel.FIELDGET(FieldSymbols._dovpredpis);
                        pokuta = (__Float)oSel.FIELDGET(FieldSymbols._pokuta);
                        nedopl = (__Float)oSel.FIELDGET(FieldSymbols._nedopl);
                        // The layout is rodcis in 5 characters, then five amounts of 15 characters
                        // with 2 decimals, each followed by a space. That puts the Rozdiel column
                        // at position 86.
                        av += XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._rodcis), 5) + " " + XSharp.RT.Functions.Str(doklady, 15, 2) + " " + XSharp.RT.Functions.Str(predpis, 15, 2) + " " + XSharp.RT.Functions.Str(nedopl, 15, 2) + " " + XSharp.RT.Functions.Str(dovpredpis, 15, 2) + " " + XSharp.RT.Functions.Str(pokuta, 15, 2) + " ";
                        roznica = doklady - (predpis + nedopl + dovpredpis + pokuta);
                        // suma1 totals the differences. Space(86) followed by a 15-wide number
                        // places the total under Rozdiel, and 86 + 15 gives the 101-character dash
                        // line.
                        suma1 += roznica;
                        av += XSharp.RT.Functions.Str(roznica, 15, 2) + "\r\n";
                        oSel.Skip();
                    }
                }
                oSel.Close();
                av += XSharp.Core.Functions.Replicate("-", 101) + "\r\n";
                av += XSharp.Core.Functions.Space(86) + XSharp.RT.Functions.Str(suma1, 15, 2);
            }
            finally
            {
                // The finally block writes av back to the caller's array on every exit, including
                // the early return false exits.
                if (pocet >= 1)
                {
                    x[0] = av;
                }
            }
            return __Usual._NIL;
        }

        // napocitanie dakovych uhrad
        [ClipperCallingConvention(new string[] { })]
        public static __Usual ENaplnUhrady(params __Usual[] x)
        {
            // spojenie s tabulkou Uhrady
            Z09_TaldaNor.Functions.NaplnUhrady(true);
            // Only calls NaplnUhrady(true) and returns NIL.
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { })]
        public static __Usual Evidpopl_TalmelorSocDavka(params __Usual[] x)
        {
            string cPath = "";

            // The shell call's result is discarded, and the function returns an empty string.
            ShellSend("Najom_TalmelorSocDavka");

            return cPath;
        }

        [ClipperCallingConvention(new string[] { "pcislo" })]
        public static __Usual VernostnaKarta(params __Usual[] x)
        {
            int pocet = x == null ? 0 : x.Length;
            __Usual pcislo = pocet >= 1 ? x[0] : __Usual._NIL;
            string cPath = "";

            // Only 2013, 2014 and 2015 are mapped to a shell method, whose result is returned as
            // the path. Any other value shows an error naming it and returns "".
            if (__Usual.__InexactEquals(pcislo, 2013))
            {
                cPath = (string)ShellSend("VernostnaKartaDS2013");
            }
            else if (__Usual.__InexactEquals(pcislo, 2014))
            {
                cPath = (string)ShellSend("VernostnaKartaDS2014");
            }
            else if (__Usual.__InexactEquals(pcislo, 2015))
            {
                cPath = (string)ShellSend("VernostnaKartaDS2015");
            }
            else
            {
                AssessmentUtils.Functions.OZT("Chyba", "Neexistujúca vernostná karta " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pcislo)));
                cPath = "";
            }

            return cPath;
        }

        /// <summary>
        /// Returns the raw string from _KontrolaVerzie when BezKontroly is true. Otherwise it
        /// returns true or false depending on whether pzakaznik matches an entry of that string.
        /// </summary>
        [ClipperCallingConvention(new string[] { "BezKontroly", "pzakaznik" })]
        public static __Usual Kontrola_Verzie(params __Usual[] x)
        {
            int pocet = x != null ? x.Length : 0;
            __Usual BezKontroly = pocet >= 1 ? x[0] : __Usual._NIL;
            __Usual pzakaznik = pocet >= 2 ? x[1] : __Usual._NIL;

            try
            {
                string ax = "";
                string s = "";
                if (XSharp.RT.Functions.IsNil(pzakaznik))
                {
                    // A missing pzakaznik defaults to G_VERSION. If the caller passed two
                    // arguments, this value is written back to x[1] in finally.
                    pzakaznik = Global.Functions.G_VERSION;
                }
                ax = (string)Z09_TaldaNor.Functions._KontrolaVerzie();
                s = ax;
                if (!XSharp.RT.Functions.IsNil(BezKontroly) && (bool)BezKontroly)
                {
                    return ax;
                }
                // The loop checks up to 11 leading comma-separated entries. For example, with ax
                // "A,B,C" and pzakaznik "B": the first pass finds i=2, "A" does not match and ax
                // becomes "B,C"; the second pass matches "B" and returns true.
                for (uint n = 1; n <= 11; n++)
                {
                    uint i = XSharp.Core.Functions.At(",", ax);
                    if (i != 0)
                    {
                        if (__Usual.__InexactEquals(pzakaznik, XSharp.Core.Functions.Left(ax, i - 1)))
                        {
                            return true;
                        }
                        ax = XSharp.RT.Functions.SubStr(ax, i + 1);
                    }
                    else
                    {
                        // With no comma left, the loop ends and the remainder is compared as a
                        // whole below. After 11 entries, the remainder is compared even if it
                        // still has commas.
                        break;
                    }
                }
                if (!__Usual.__InexactEquals(pzakaznik, ax))
                {
                    // The message shows pzakaznik and the full string s, not the shortened ax.
                    AssessmentUtils.Functions.OZT("Rôzne verzie databázy a programu", (__Usual)"Zákazník v databáze(tabuľka SAMO)  : " + pzakaznik + "\r\n" + "Prilinkovaný modul : " + s);
                    return false;
                }
                return true;
            }
            finally
            {
                if (pocet >= 2)
                {
                    x[1] = pzakaznik;
                }
            }
        }
    }
}
