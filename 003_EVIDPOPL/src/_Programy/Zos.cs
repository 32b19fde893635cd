/*
 * Checks, for the kind selected by G_ROZDEL, whether each rodcis's total from doklady equals the
 * summed amounts from splatky, nedopl, dovpredpis and pokuty, and appends a fixed-width text
 * report of the mismatches to a caller-supplied buffer. A global temp table ##kontrvym gets one
 * row per rodcis, and later statements fill its other columns. Each statement runs and commits
 * through oShellOkno while a progress window is shown. The unequal rows are then read back over
 * oSpojenie1 and printed with a grand total of differences.
 */
using VO;
using XSharp;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// The first argument is the report buffer. Text is appended to it, and the finally block
        /// writes it back into args[0], so the caller sees the appended text even after an early
        /// return. Returns false if any step fails, otherwise NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "buf" })]
        public static __Usual Kontrola_vymerov_rozdiel_Dzn2013(params __Usual[] args)
        {
            // A call with no arguments still runs; buf then starts as NIL and nothing is written
            // back.
            int argCount = args == null ? 0 : args.Length;
            __Usual buf = argCount < 1 ? __Usual._NIL : args[0];
            string cSql1 = "";
            string cSql2 = "";
            string p = "";
            string p1 = "";
            string dzn = "";
            string p2 = "";
            SQLSelect oq;
            __Float doklady, predpis, dovpredpis, pokuta, rozdiel, rozdielSpolu, nedopl;
            try
            {
                __Usual oShellOkno = new __Usual(Global.Functions.oShellOkno);
                TestOznam oznam = new TestOznam(oShellOkno);
                oznam.Show();
                // Sum of every printed difference, shown under the Rozdiel column in the last line
                // of the report.
                rozdielSpolu = 0.0;
                if (Global.Functions.G_ROZDEL == 2)
                {
                    // Each part is truncated to two decimals before summing. For example, a row
                    // total of 12.347 becomes floor(1234.7)/100 = 12.34.
                    dzn = "sum(floor((byty+stavby+pozemky)*100)/100)";
                    // p filters doklady, p1 filters splatky and p2 filters nedopl, so all three
                    // queries restrict to the same kind.
                    p = " and byty+stavby+pozemky<>0 ";
                    p1 = " and  sumabyty+sumastavby+sumapozemky<>0";
                    p2 = " and typ='Daň z nehnuteľností' ";
                }
                else if (Global.Functions.G_ROZDEL == 31)
                {
                    dzn = "sum(pes)";
                    p = " and pes<>0 ";
                    p1 = " and suma_pes<>0";
                    p2 = " and typ='Pes' ";
                }
                else if (Global.Functions.G_ROZDEL == 23)
                {
                    dzn = "sum(autpred)";
                    p = " and autpred<>0 ";
                    p1 = " and suma_aup<>0";
                    p2 = " and typ='Automaty predajné' ";
                }
                else if (Global.Functions.G_ROZDEL == 24)
                {
                    dzn = "sum(autnevyh) ";
                    p = " and autnevyh<>0 ";
                    p1 = " and suma_auz<>0";
                    p2 = " and typ='Automaty nevýherné'";
                }
                oznam.info("Kontrola výmerov", "Príprava");
                // Adds one row per rodcis, with the kind-specific aggregate from dzn as the fourth
                // value and zeros in the other numeric columns. The later updates fill those zeros
                // in.
                cSql1 = "insert into ##kontrvym select rodcis,0,''," + dzn + ",0,0,0,0 " +
                  "from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka;
                cSql1 += p;
                cSql1 += " and DruhPredpisu in ('6','3','9') group by rodcis order by rodcis";
                // Every step uses the same pattern. On failure the window closes, a rollback is
                // sent and false is returned. On success a commit follows, so each finished step
                // stays in place before the next one runs.
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                {
                    oznam.EndWindow();
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(oShellOkno, "Commit");

                oznam.info("Kontrola výmerov", "Splátky");
                cSql1 = "update ##kontrvym set predpis=(select isnull(sum(suma),0) from splatky " +
                  "where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                cSql1 += " and rodcis=##kontrvym.rodcis" + p1 + ")";
                // Only rows whose rodcis has a druhpredpisu '6' document get predpis. The rest
                // keep the 0 from the insert.
                cSql1 += " where rodcis in (select rodcis from doklady " +
                  "where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu='6')";
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                {
                    oznam.EndWindow();
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(oShellOkno, "Commit");

                cSql1 = "update ##kontrvym set nedopl=(select isnull(sum(nedopl),0) from nedopl " +
                  "where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                cSql1 += " and rodcis=##kontrvym.rodcis";
                cSql1 += p2;
                cSql1 += ")";
                // nedopl is filled only for rodcis that have a druhpredpisu '9' document.
                cSql1 += " where rodcis in (select rodcis from doklady " +
                  "where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu='9')";
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                {
                    oznam.EndWindow();
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(oShellOkno, "Commit");

                cSql1 = "update ##kontrvym set dovpredpis=(select isnull(sum(dovpredpis),0) " +
                  "from dovpredpis " +
                  "where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                cSql1 += " and rodcis=##kontrvym.rodcis";
                // Str of the number is padded, so AllTrim is needed to give a bare literal. For
                // example, G_ROZDEL 31 yields "id_mcasti=31".
                cSql1 += " and id_mcasti=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                cSql1 += ")";
                cSql1 += " where rodcis in (select rodcis from doklady " +
                  "where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu in ('6','3'))";
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                {
                    oznam.EndWindow();
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    return false;
                }
                XSharp.RT.Functions.Send(oShellOkno, "Commit");

                // Only kind 2 adds druhpredpisu '8' rows (marked '8' in the third column) and
                // fills pokuta for them. For other kinds, pokuta stays 0.
                if (Global.Functions.G_ROZDEL == 2)
                {
                    cSql1 = "insert into ##kontrvym select rodcis,0,'8',sum(sumadokl),0,0,0,0 " +
                      "from doklady where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka;
                    cSql1 += " and DruhPredpisu in ('8') group by rodcis order by rodcis";
                    if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                    {
                        oznam.EndWindow();
                        XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                        return false;
                    }
                    XSharp.RT.Functions.Send(oShellOkno, "Commit");
                    cSql1 = "update ##kontrvym set pokuta=(select isnull(sum(pokuta),0) from pokuty " +
                      "where " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienka;
                    cSql1 += " and rodcis=##kontrvym.rodcis and DruhPredpisu in ('8')";
                    cSql1 += ")";
                    cSql1 += " where rodcis in (select rodcis from doklady " +
                      "where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and druhpredpisu in ('8'))";
                    if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql1))
                    {
                        oznam.EndWindow();
                        XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                        return false;
                    }
                    XSharp.RT.Functions.Send(oShellOkno, "Commit");
                }
                oznam.EndWindow();

                // A ## table is a SQL Server global temporary table that other connections can
                // see. That is why rows committed through oShellOkno can be read here through
                // oSpojenie1.
                cSql2 = "select * from ##kontrvym where doklady <> (predpis+nedopl+dovpredpis+pokuta) order by rodcis";
                oq = new SQLSelect(cSql2, new __Usual(Global.Functions.oSpojenie1));
                oq.Execute();
                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oq)))
                {
                    oznam.EndWindow();
                    return false;
                }
                // BoF and EoF both true means the result is empty. The heading is then skipped,
                // but the closing rule and a total of 0.00 are still appended below.
                if (!((bool)oq.BoF && (bool)oq.EoF))
                {
                    buf += "\r\nSuma dokladov pre VS sa nerovná sa sume splátky,nedoplatku, pokuty a dov.predpisu\r\n\r\n";
                    buf += "   VS         Doklady         Splátky      Nedoplatok     Dov.predpis          Pokuta         Rozdiel\r\n";
                    buf += "-----------------------------------------------------------------------------------------------------\r\n";
                    while (!(bool)oq.EoF)
                    {
                        doklady = (__Float)oq.FIELDGET(FieldSymbols._doklady);
                        predpis = (__Float)oq.FIELDGET(FieldSymbols._predpis);
                        dovpredpis = (__Float)oq.FIELDGET(FieldSymbols._dovpredpis);
                        pokuta = (__Float)oq.FIELDGET(FieldSymbols._pokuta);
                        nedopl = (__Float)oq.FIELDGET(FieldSymbols._nedopl);
                        // The rodcis is 5 wide and each amount is 15 wide with 2 decimals, each
                        // followed by a space. A full line is therefore 5+1+5*16+15 = 101
                        // characters, which matches the 101-character rule below.
                        buf += XSharp.RT.Functions.Str(oq.FIELDGET(FieldSymbols._rodcis), 5) + " ";
                        buf += XSharp.RT.Functions.Str(doklady, 15, 2) + " ";
                        buf += XSharp.RT.Functions.Str(predpis, 15, 2) + " ";
                        buf += XSharp.RT.Functions.Str(nedopl, 15, 2) + " ";
                        buf += XSharp.RT.Functions.Str(dovpredpis, 15, 2) + " ";
                        buf += XSharp.RT.Functions.Str(pokuta, 15, 2) + " ";
                        // The same difference the SQL filter tested. For example, doklady 100.00
                        // minus (60.00+10.00+20.00+0.00) gives 10.00.
                        rozdiel = doklady - (predpis + nedopl + dovpredpis + pokuta);
                        rozdielSpolu = rozdielSpolu + rozdiel;
                        buf += XSharp.RT.Functions.Str(rozdiel, 15, 2) + "\r\n";
                        oq.Skip();
                    }
                }
                oq.Close();
                buf += XSharp.Core.Functions.Replicate("-", 101u) + "\r\n";
                // 86 spaces equal 5+1+5*16, which places the total exactly under the Rozdiel
                // column.
                buf += XSharp.Core.Functions.Space(86u) + XSharp.RT.Functions.Str(rozdielSpolu, 15, 2);
                return __Usual._NIL;
            }
            finally
            {
                if (argCount >= 1)
                {
                    // Writing back here, rather than before each return, covers every exit,
                    // including exceptions.
                    args[0] = buf;
                }
            }
        }
    }
}
