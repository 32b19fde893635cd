/*
 * Checks, for doklady rows with DruhPredpisu '9', whether the summed sumadokl per rodcis and
 * rodcis2 differs from the summed nedopl in the nedopl table, and writes any mismatches to a text
 * report. It works through the global temporary table ##kontrvym in a fixed order: clear it, fill
 * it from doklady, update its nedopl column from nedopl, read the differing rows, then drop it.
 * Each statement goes through oShellOkno and is committed or rolled back at once, while the read
 * uses a SQLSelect on oSpojenie1. The report text accumulates in the shared POMOCNE.Functions.buf.
 */
using XSharp;
using VO;
using static Global.Functions;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns true only when the report step finishes and the temporary table is dropped;
        /// every other path returns false. The params argument is not read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual Kontrola_vymerov_rozdiel_Nedopl(params __Usual[] x)
        {
            // Проверка дифференциальных сборов на дефицит.

            // Ответ: 
            // logical

            string buf;
            SQLSelect oSel;
            // If this delete fails the routine rolls back and returns false, so ##kontrvym must
            // already exist; since the success path drops it, a later call fails here unless the
            // table is created again.
            buf = "delete from ##kontrvym";
            if ((bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
            {
                XSharp.RT.Functions.Send(oShellOkno, "Commit");
                buf = "insert into ##kontrvym ";
                // Inserts eight values per group: the three keys, the summed sumadokl, and four
                // zeros. G_RokPodmienka and G_KSPodmienka are pasted in as raw SQL text.
                buf = buf + " select rodcis,rodcis2,druhpredpisu,SUM(sumadokl),0,0,0,0 from doklady where ";
                buf = buf + G_RokPodmienka + " and " + G_KSPodmienka;
                buf = buf + " and DruhPredpisu='9'";
                // The prijata filter applies only when G_DANZNEHN is false and
                // GKontrolaVymerovPreRodcis2 is true.
                if (!G_DANZNEHN && GKontrolaVymerovPreRodcis2)
                {
                    buf = buf + " and prijata<>'.T.'";
                }
                // ks is in the grouping but not selected, so one pair yields several rows when it
                // has more than one ks value.
                buf = buf + " group by rodcis,rodcis2,druhpredpisu,ks";
                // Groups whose total already equals the pair's summed nedopl under the year
                // condition are left out here, before the final select compares anything.
                buf = buf + " having sum(sumadokl) not in (select sum(nedopl) from nedopl where " + G_RokPodmienkaNedopl + " and rodcis=doklady.rodcis and rodcis2=doklady.rodcis2)";
                buf = buf + " order by rodcis";
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
                {
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    return false;
                }

                XSharp.RT.Functions.Send(oShellOkno, "Commit");
                buf = "update ##kontrvym set ";
                // isnull turns a pair with no nedopl rows into 0, so it still shows as a
                // difference against a nonzero doklady sum.
                buf = buf + " nedopl=(select isnull(sum(nedopl),0) from nedopl where " + G_RokPodmienkaNedopl;
                buf = buf + " and rodcis=##kontrvym.rodcis and rodcis2=##kontrvym.rodcis2 and " + G_KSPodmienka + ") ";
                if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
                {
                    XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                    buf = "drop table ##kontrvym";
                    // Both outcomes of this drop return false; its result only decides commit
                    // versus rollback.
                    if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
                    {
                        XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                        return false;
                    }
                    else
                    {
                        XSharp.RT.Functions.Send(oShellOkno, "Commit");
                        return false;
                    }
                }
                else
                {
                    XSharp.RT.Functions.Send(oShellOkno, "Commit");
                    // Example: doklady 120.00 with nedopl 100.00 is listed; a row with doklady 0
                    // is skipped even when nedopl is nonzero.
                    buf = "select * from ##kontrvym where druhpredpisu='9' and doklady<>0 and doklady <> nedopl order by rodcis";
                    oSel = new SQLSelect(buf, oSpojenie1);
                    oSel.Execute();
                    if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oSel))
                    {
                        buf = "drop table ##kontrvym";
                        if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
                        {
                            XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                            return false;
                        }
                        else
                        {
                            XSharp.RT.Functions.Send(oShellOkno, "Commit");
                            return false;
                        }
                    }
                    else
                    {
                        // BoF and EoF both true means an empty result, so no header lines are
                        // added.
                        if ((bool)oSel.BoF && (bool)oSel.EoF)
                        {
                        }
                        else
                        {
                            POMOCNE.Functions.buf = POMOCNE.Functions.buf + "\r\n" + "Kontrola na sumu výmerov v dokladoch so sumou nerovnajúcou sa sume nedoplatku " + "\r\n";
                            POMOCNE.Functions.buf = POMOCNE.Functions.buf + "   VS    Č.popl. Druh     Doklady             Nedoplatok       Rozdiel" + "\r\n";
                            POMOCNE.Functions.buf = POMOCNE.Functions.buf + "---------------------------------------------------------------------------------" + "\r\n";
                            while (!(bool)oSel.EoF)
                            {
                                // Str pads each key to width 5 and each amount to width 15 with 2
                                // decimals, keeping the columns aligned under the header.
                                POMOCNE.Functions.buf = POMOCNE.Functions.buf + XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._rodcis), 5) + "   ";
                                POMOCNE.Functions.buf = POMOCNE.Functions.buf + XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._rodcis2), 5) + "   ";
                                POMOCNE.Functions.buf = (string)(POMOCNE.Functions.buf + (oSel.FIELDGET(FieldSymbols._druhpredpisu) + (__Usual)"   "));
                                POMOCNE.Functions.buf = POMOCNE.Functions.buf + XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._doklady), 15, 2) + "   ";
                                POMOCNE.Functions.buf = POMOCNE.Functions.buf + XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._nedopl), 15, 2) + "   ";
                                // Rozdiel is computed per row, e.g. 120.00 - 100.00 gives 20.00
                                // right-aligned in 15 characters.
                                POMOCNE.Functions.buf = POMOCNE.Functions.buf + XSharp.RT.Functions.Str(oSel.FIELDGET(FieldSymbols._doklady) - oSel.FIELDGET(FieldSymbols._nedopl), 15, 2) + "\r\n";
                                oSel.Skip();
                            }
                        }
                        oSel.Close();
                        // The text is appended to whatever the shared buffer held before the call,
                        // so the 'Bez závad' message appears only if it was empty and no rows were
                        // found.
                        if (POMOCNE.Functions.buf == "")
                        {
                            AssessmentUtils.Functions.OZT("Kontrola výmerov", "Bez závad");
                        }
                        else
                        {
                            // Otherwise the whole buffer is written to kontrvy.txt under
                            // G_TEMP_TXT and then opened.
                            XSharp.Core.Functions.MemoWrit(G_TEMP_TXT + "\\kontrvy.txt", POMOCNE.Functions.buf);
                            AssessmentUtils.Functions.FileOpen(G_TEMP_TXT + "\\kontrvy.txt");
                        }
                        // The table is dropped after the report; a failed drop still returns false
                        // even though the report was already produced.
                        buf = "drop table ##kontrvym";
                        if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", buf))
                        {
                            XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                            return false;
                        }
                        else
                        {
                            XSharp.RT.Functions.Send(oShellOkno, "Commit");
                            return true;
                        }
                    }
                }
            }
            else
            {
                XSharp.RT.Functions.Send(oShellOkno, "Rollback");
                return false;
            }
        }
    }
}
