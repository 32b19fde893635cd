/*
 * Spreads each person's summed payments over their installment rows in order, working in two SQL
 * Server global temporary tables, and writes the result back to the splatky table. The first table
 * holds the unspent payment total per rodcis and the second copies the matching splatky rows. The
 * loops fill spl1 to spl4 of each part in the fixed order of sIdcasti, and any leftover then goes
 * to the first part with a positive suma. Every statement is followed by Commit, and any failed
 * statement rolls back, closes the progress dialog and returns -1.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using static Utilities.Functions;

public partial class ShellOkno : VO.ShellWindow
{
    [ClipperCallingConvention(new string[] { "p_rodcis", "lwhere" })]
    public virtual __Usual AktualizujSplatkyDznTemp2013(params __Usual[] x)
    {
        // Missing arguments become NIL, so a call with no arguments leaves p_rodcis NIL and shows
        // the extra progress text below.
        __Usual p_rodcis = (x == null ? 0 : x.Length) >= 1 ? x[0] : __Usual._NIL;
        __Usual lwhere = (x == null ? 0 : x.Length) >= 2 ? x[1] : __Usual._NIL;
        // The order of these codes is the allocation priority: payment left after one part moves
        // on to the next.
        string[] sIdcasti = { "DZN", "PES", "AUP", "AUN" };
        string cstmt = "";
        string cwhere = "";
        string cwhere1 = "";
        string cidcasti = "";
        string cpsplcolor = "";
        string ctabudh = "";
        string ctabudhtemp = "";
        __Float cela_suma;
        int i, j;

        MONITOR("***************AktualizujSplatkyDznTemp2013(p_rodcis,lwhere)", p_rodcis);
        //uhrady v KS - vsetko
        ctabudh = "##dznuhrady" + G_ROK + "_" + CCODE;

        // From year 2013 on with G_DANZNEHN set, payments are matched against a whole IN list;
        // otherwise only against the first element of G_INDKS.
        if (XSharp.RT.Functions.Val(G_ROK) >= 2013 && G_DANZNEHN)
        {
            cwhere1 = G_KSPodmienkaIbaKSUhrady + " in " + G_KSUHRADYDZN2013;
        }
        else
        {
            cwhere1 = (string)((__Usual)(G_KSPodmienkaIbaKSUhrady + "='") + G_INDKS[0] + (__Usual)"'");
        }
        cwhere1 = (string)((__Usual)cwhere1 + ((__Usual)" and " + G_Okruh + (__Usual)" and " + (__Usual)G_StmtUhrDan));

        cstmt = "drop table " + ctabudh;
        // The result is ignored because the table may not exist yet, as the original comment
        // notes.
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt, false))
        {
            // neexistuje
        }

        // select uhrady v KS
        cstmt = "select rodcis,sum(suma) as suma into ";
        cstmt += ctabudh + "  from " + G_DBUHRADY + " where " + cwhere1;
        // Only rows with rodcis1=0 are summed, giving one row per rodcis with its total payment.
        cstmt += " and rodcis1=0";
        cstmt += " group by rodcis";
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
        {
            Rollback();
            return -1;
        }
        Commit();
        cstmt = "CREATE NONCLUSTERED INDEX uhr_rodcis ON " + ctabudh + "(rodcis)";
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
        {
            XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "Rollback");
            return -1;
        }
        Commit();

        // DZN splatky (TEMP)

        ctabudhtemp = "##dznsplatky" + G_ROK + "_" + CCODE;
        cstmt = "drop table " + ctabudhtemp;
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt, false))
        {
            // neexistuje
        }

        // lwhere is pasted in as raw SQL, so the caller must pass a predicate that can be followed
        // by "and".
        cwhere = (string)(lwhere + (__Usual)" and rodcis in (select rodcis from " + (__Usual)ctabudh + (__Usual)")");

        cstmt = "select rodcis,pov_rodcis,id_mcasti,uhrady,suma,splzvysok,spl1,spl2,spl3,spl4,suma3 into " + ctabudhtemp + "  from splatky";
        cstmt += " where " + cwhere;

        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
        {
            Rollback();
            return -1;
        }
        Commit();

        cstmt = "CREATE NONCLUSTERED INDEX uhr_rodcis ON " + ctabudhtemp + "(rodcis)";
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
        {
            XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "Rollback");
            return -1;
        }
        Commit();

        // Both columns are cleared so that suma3 can be accumulated from zero and uhrady can act
        // as a per-step scratch value.
        cstmt = "update " + ctabudhtemp + " set uhrady=0,suma3=0";
        if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
        {
            Rollback();
            return -1;
        }
        Commit();

        TestOznam dlg;

        dlg = new TestOznam(new __Usual((object)this));
        dlg.Show();
        // The extra text is shown only when no p_rodcis was passed.
        if (p_rodcis.IsNil) //test
        {
            dlg.info("Splátky", "Naplnenie ##dznsplatky");
        }

        for (i = 1; i <= 4; i++)
        {
            cidcasti = sIdcasti[i - 1];

            // Parts with no rows in the temporary copy are skipped.
            if (SelectPocet(ctabudhtemp, "id_mcasti='" + cidcasti + "'") == 0)
            {
                continue;
            }

            for (j = 1; j <= 4; j++)
            {
                // Str pads the number, so AllTrim is needed to build the column names spl1 to
                // spl4.
                cpsplcolor = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(j));
                // A zero installment value read for this part ends its installment loop, so later
                // installment columns of that part are not used.
                if (SelectValueNumeric(ctabudhtemp, "spl" + cpsplcolor, "id_mcasti='" + cidcasti + "'") == 0)
                {
                    break;
                }

                // Each row takes the person's whole remaining payment, but only while that
                // remainder is positive.
                cstmt = "update " + ctabudhtemp + " set uhrady=(select isnull(suma,0) from " + ctabudh;
                cstmt += " where rodcis=" + ctabudhtemp + ".rodcis) ";
                cstmt += " where spl" + cpsplcolor + ">0 and id_mcasti='" + cidcasti + "'";
                cstmt += " and rodcis in (select rodcis from " + ctabudh + " where suma>0)";

                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();
                // The payment is capped at the installment amount; for example, a payment of 150
                // with spl1=100 gives uhrady=100.
                cstmt = "update " + ctabudhtemp + " set uhrady=case when uhrady>=spl" + cpsplcolor;
                cstmt += " then spl" + cpsplcolor + " else uhrady end";
                cstmt += " where id_mcasti='" + cidcasti + "' and spl" + cpsplcolor + ">0 and uhrady>0";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();
                // The assigned amount is taken out of the pool, so in the example 50 is left for
                // spl2.
                cstmt = "update " + ctabudh + " set suma=suma-(select isnull(uhrady,0) from " + ctabudhtemp + " where id_mcasti='" + cidcasti + "'";
                cstmt += " and spl" + cpsplcolor + ">0 and rodcis=" + ctabudh + ".rodcis and uhrady>0)";
                cstmt += " where rodcis in (select rodcis from " + ctabudhtemp + " where spl" + cpsplcolor + ">0 and id_mcasti='" + cidcasti + "'";
                cstmt += " and uhrady>0)";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();

                // The step amount is added to suma3 and uhrady is reset for the next installment;
                // with spl2=80 the person from the example ends with suma3=150 and a pool of 0.
                cstmt = "update " + ctabudhtemp + " set suma3=suma3+uhrady";
                cstmt += ",uhrady=0";
                cstmt += " where  id_mcasti='" + cidcasti + "' and spl" + cpsplcolor + ">0 and uhrady>0";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();

                // When the whole pool is spent, the inner loop stops and the check after it also
                // ends the outer loop.
                if (SelectValueNumeric(ctabudh, "sum(suma) as suma") == 0) //nezostali sumou pre dalsie id_mcasti
                {
                    break;
                }
            }
            if (SelectValueNumeric(ctabudh, "sum(suma) as suma") == 0) //nezostali sumou pre dalsie id_mcasti
            {
                break;
            }
        }
        // Money that is still left after every installment has been filled is handed out as an
        // overpayment.
        if (SelectValueNumeric(ctabudh, "sum(suma) as suma") > 0)
        {
            for (i = 1; i <= 4; i++)
            {
                cidcasti = sIdcasti[i - 1];

                if (SelectPocet(ctabudhtemp, "id_mcasti='" + cidcasti + "'") == 0)
                {
                    continue;
                }
                // A person's whole remainder is added to the suma3 of rows of this part that have
                // a positive suma.
                cstmt = "update " + ctabudhtemp + " set suma3=suma3+";
                cstmt += "     (select isnull(suma,0) from " + ctabudh + " where rodcis=" + ctabudhtemp + ".rodcis) ";
                cstmt += " where suma>0 and id_mcasti='" + cidcasti + "'";
                cstmt += " and rodcis in (select rodcis from " + ctabudh + " where suma>0)";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();

                // The pool is cleared for the people just credited, so a later part cannot receive
                // the same leftover twice.
                cstmt = "update " + ctabudh + " set suma=0";
                cstmt += " where rodcis in (select rodcis from " + ctabudhtemp + " where suma>0 and id_mcasti='" + cidcasti + "')";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
                {
                    dlg.EndWindow();
                    Rollback();
                    return -1;
                }
                Commit();
            }
        }

        // The sum of all assigned amounts is both the return value and the test for whether
        // anything has to be written back.
        cela_suma = (__Float)SelectValueNumeric(ctabudhtemp, "sum(suma3) as suma3");
        if (cela_suma != 0)
        {
            cstmt = "update splatky set ";
            cstmt += "suma3=(select suma3 from " + ctabudhtemp;
            // Rows are matched on rodcis and id_mcasti, and only three-character codes are
            // matched; all four codes in sIdcasti have that length.
            cstmt += " where rodcis=splatky.rodcis and id_mcasti=splatky.id_mcasti and len(id_mcasti)=3)";
            // uhrady in splatky gets the same total as suma3.
            cstmt += ",uhrady=(select suma3 from " + ctabudhtemp;
            cstmt += " where rodcis=splatky.rodcis and id_mcasti=splatky.id_mcasti and len(id_mcasti)=3)";
            cstmt += " where rodcis in (select rodcis from " + ctabudhtemp + " where id_mcasti=splatky.id_mcasti and len(id_mcasti)=3)";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)oShellOkno), "StmtExec", cstmt))
            {
                dlg.EndWindow();
                Rollback();
                return -1;
            }
            Commit();
        }

        dlg.EndWindow();

        MONITOR("############## koniec AktualizujSplatkyDznTemp2013(p_rodcis,lwhere)", p_rodcis);

        // The total assigned amount is returned on success; this is 0 when nothing was assigned.
        return (__Usual)cela_suma;
    }
}
