/*
 * Marks which land-register rows changed between a current table and its OLD counterpart, for the
 * pairs BP/BPOLD, CS/CSOLD and PA/PAOLD. Each method builds, in SQL, a pipe-joined string of a
 * row's trimmed field values. It sets zmena to 'E' where that string also occurs in the other
 * table, then to 'Z' on the remaining rows, first in the current table and then in the OLD one.
 * Each update runs through oShellOkno and is committed on its own; a failure rolls back and leaves
 * early. The count of current-table 'Z' rows goes back through the first argument while oInfoOkno
 * shows progress.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;
#pragma warning disable RS0016, RS0009, RS0029
public partial class DlgZmeny : VO.DialogWindow
{
    /// <summary>
    /// Compares BP with BPOLD and stores the number of BP rows marked 'Z' in PocetZmien. It returns
    /// NIL both on success and when an update fails, and false only when the count query reports an
    /// error, so callers read the count from the argument, not the return value.
    /// </summary>
    [ClipperCallingConvention(new string[] { "PocetZmien" })]
    public virtual __Usual OznacZmenyBP(params __Usual[] c)
    {
        // A caller may pass no arguments; then nPar is 0 and no count is written back.
        int nPar = c == null ? 0 : c.Length;
        // Starts from the caller's own value, so on an early exit the finally block hands that
        // same value back unchanged.
        __Usual PocetZmien = nPar < 1 ? __Usual._NIL : c[0];
        string cSql, cSql2;
        SQLSelect oSel;
        bool lOk;

        try
        {
            cSql = ""; cSql2 = "";


            oInfoOkno.info("Označenie zmien v katastri BP");

            // A BP row counts as 'E' when its key string, built from fifteen columns, equals the
            // key string of any BPOLD row, so duplicates in BPOLD do not matter; one differing
            // column leaves it for the 'Z' step.
            cSql = "update " + G_IKNtext + "BP set zmena='E' where ";
            // Numeric columns go through Str with its default width and no decimals and are then
            // trimmed, e.g. icp 7 becomes '7'. The '|' separators keep neighbours apart: clv 1
            // with pcs 23 gives '1|23', while 12 with 3 gives '12|3'.
            cSql += "RTrim(LTrim(Str(icp)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))";
            // Only cip keeps one decimal, through Str(cip,5,1): 12.34 becomes ' 12.3', then
            // '12.3', so values that round to the same tenth compare equal.
            cSql += "+'|'+RTrim(LTrim(Str(bnp)))+'|'+RTrim(LTrim(Str(cip,5,1)))+'|'+RTrim(LTrim(Str(cib)))";
            // cnp, civ and vym are only trimmed, without Str, so leading or trailing blanks do not
            // count as a difference.
            cSql += "+'|'+RTrim(LTrim(cnp))+'|'+RTrim(LTrim(civ))+'|'+RTrim(LTrim(vym))";
            cSql += "+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(cit)))+'|'+RTrim(LTrim(str(men)))";
            cSql += "+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(icp)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))";
            cSql += "+'|'+RTrim(LTrim(Str(bnp)))+'|'+RTrim(LTrim(Str(cip,5,1)))+'|'+RTrim(LTrim(Str(cib)))";
            cSql += "+'|'+RTrim(LTrim(cnp))+'|'+RTrim(LTrim(civ))+'|'+RTrim(LTrim(vym))";
            cSql += "+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(cit)))+'|'+RTrim(LTrim(str(men)))";
            cSql += "+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "BPOLD)";

            // A false result from StmtExec hides the progress window, rolls back and returns NIL,
            // skipping every later step.
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            // Committing after each statement keeps the marks of finished steps when a later step
            // fails and is rolled back.
            Send(oShellOkno, "Commit");


            // Must run after the 'E' step, because it selects rows by zmena <> 'E', which that
            // step leaves on BP rows without a BPOLD match.
            cSql = "update " + G_IKNtext + "BP set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");

            oInfoOkno.info("Označenie zmien v katastri BPOLD");

            // The same comparison runs the other way, so BPOLD rows with no equal key in BP,
            // including rows that exist only in the old data, end up 'Z'.
            cSql = "update " + G_IKNtext + "BPOLD set zmena='E' where ";
            cSql += "RTrim(LTrim(Str(icp)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))";
            cSql += "+'|'+RTrim(LTrim(Str(bnp)))+'|'+RTrim(LTrim(Str(cip,5,1)))+'|'+RTrim(LTrim(Str(cib)))";
            cSql += "+'|'+RTrim(LTrim(cnp))+'|'+RTrim(LTrim(civ))+'|'+RTrim(LTrim(vym))";
            cSql += "+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(cit)))+'|'+RTrim(LTrim(str(men)))";
            cSql += "+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(icp)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))";
            cSql += "+'|'+RTrim(LTrim(Str(bnp)))+'|'+RTrim(LTrim(Str(cip,5,1)))+'|'+RTrim(LTrim(Str(cib)))";
            cSql += "+'|'+RTrim(LTrim(cnp))+'|'+RTrim(LTrim(civ))+'|'+RTrim(LTrim(vym))";
            cSql += "+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(cit)))+'|'+RTrim(LTrim(str(men)))";
            cSql += "+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "BP)";

            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            Send(oShellOkno, "Commit");


            cSql = "update " + G_IKNtext + "BPOLD set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");

            // Counts only the current table's 'Z' rows; the BPOLD marks do not enter the result.
            // The pocet=count(*) alias names the column read back below.
            cSql2 = "select pocet=count(*) from  " + G_IKNtext + "BP where zmena='Z'";
            // The count runs on oSpojenie1, not through oShellOkno, after all four commits.
            oSel = new SQLSelect(cSql2, oSpojenie1);
            oSel.Execute();
            if (!ShowSelError_xide(false, false, oSel))
            {
                oInfoOkno.Hide();
                // This path returns false instead of NIL and leaves PocetZmien at the caller's
                // value.
                return false;
            }
            // This value is what the finally block copies into c[0].
            PocetZmien = oSel.FIELDGET(DatabaseColumns._pocet);
            oSel.Close();
            oInfoOkno.Hide();
            return __Usual._NIL;
        }
        finally
        {
            // Runs on every exit, including the early returns, and writes PocetZmien into c[0] so
            // that a by-reference caller receives it.
            if (nPar >= 1)
                c[0] = PocetZmien;
        }
    }

    /// <summary>
    /// Same steps as OznacZmenyBP for the CS and CSOLD tables, with the same return values and the
    /// same write-back of the 'Z' count into the first argument.
    /// </summary>
    [ClipperCallingConvention(new string[] { "PocetZmien" })]
    public virtual __Usual OznacZmenyCS(params __Usual[] c)
    {
        int nPar = c == null ? 0 : c.Length;
        __Usual PocetZmien = nPar < 1 ? __Usual._NIL : c[0];
        string cSql, cSql2;
        SQLSelect oSel;
        bool lOk;

        try
        {
            cSql = ""; cSql2 = "";

            oInfoOkno.info("Označenie zmien v katastri CS");

            cSql = "update " + G_IKNtext + "CS set zmena='E' where ";
            // The CS key joins eleven columns (ics, clv, cel, cpa, pec, vym, pkk, drs, pvz, kpv,
            // kataster); a difference in any one of them leaves the row for the 'Z' step.
            cSql += "RTrim(LTrim(Str(ics)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(cel)))";
            cSql += "+'|'+RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(vym)))";
            // Here pkk and pvz are trimmed as text, while the PA key passes them through Str.
            cSql += "+'|'+RTrim(LTrim(pkk))+'|'+RTrim(LTrim(str(drs)))+'|'+RTrim(LTrim(pvz))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(ics)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(cel)))";
            cSql += "+'|'+RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(vym)))";
            cSql += "+'|'+RTrim(LTrim(pkk))+'|'+RTrim(LTrim(str(drs)))+'|'+RTrim(LTrim(pvz))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "CSOLD)";

            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            Send(oShellOkno, "Commit");

            // Depends on the preceding 'E' step having run, as in the BP method.
            cSql = "update " + G_IKNtext + "CS set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");
            oInfoOkno.info("Označenie zmien v katastri CSOLD");

            // CSOLD is compared against CS, so rows present only in the old data are marked 'Z' as
            // well.
            cSql = "update " + G_IKNtext + "CSOLD set zmena='E' where ";
            cSql += "RTrim(LTrim(Str(ics)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(cel)))";
            cSql += "+'|'+RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(vym)))";
            cSql += "+'|'+RTrim(LTrim(pkk))+'|'+RTrim(LTrim(str(drs)))+'|'+RTrim(LTrim(pvz))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(ics)))+'|'+RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(cel)))";
            cSql += "+'|'+RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(Str(vym)))";
            cSql += "+'|'+RTrim(LTrim(pkk))+'|'+RTrim(LTrim(str(drs)))+'|'+RTrim(LTrim(pvz))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "CS)";

            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            Send(oShellOkno, "Commit");

            cSql = "update " + G_IKNtext + "CSOLD set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");

            // Only CS rows are counted, not CSOLD.
            cSql2 = "select pocet=count(*) from  " + G_IKNtext + "CS where zmena='Z'";
            oSel = new SQLSelect(cSql2, oSpojenie1);
            oSel.Execute();
            if (!ShowSelError_xide(false, false, oSel))
            {
                oInfoOkno.Hide();
                return false;
            }
            PocetZmien = oSel.FIELDGET(DatabaseColumns._pocet);
            oSel.Close();
            oInfoOkno.Hide();
            return __Usual._NIL;
        }
        finally
        {
            // Copies the count, or the caller's unchanged value after an early exit, back into
            // c[0].
            if (nPar >= 1)
                c[0] = PocetZmien;
        }
    }

    /// <summary>
    /// Same steps again for the PA and PAOLD tables, with identical return values and write-back.
    /// </summary>
    [ClipperCallingConvention(new string[] { "PocetZmien" })]
    public virtual __Usual OznacZmenyPA(params __Usual[] c)
    {
        int nPar = c == null ? 0 : c.Length;
        __Usual PocetZmien = nPar < 1 ? __Usual._NIL : c[0];
        string cSql, cSql2;
        SQLSelect oSel;
        bool lOk;

        try
        {
            cSql = ""; cSql2 = "";
            oInfoOkno.info("Označenie zmien v katastri PA");

            cSql = "update " + G_IKNtext + "PA set zmena='E' where ";
            // The PA key joins nineteen columns, each through Str with default width and no
            // decimals. Fractional values therefore compare rounded to whole numbers, e.g. vym
            // 10.4 and 10.2 both give '10'.
            cSql += "RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(vym)))+'|'+RTrim(LTrim(Str(kvv)))";
            cSql += "+'|'+RTrim(LTrim(Str(drp)))+'|'+RTrim(LTrim(Str(don)))+'|'+RTrim(LTrim(Str(pkk)))";
            cSql += "+'|'+RTrim(LTrim(Str(mss)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(str(cel)))+'|'+RTrim(LTrim(str(clv)))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ump)))+'|'+RTrim(LTrim(str(pvz)))";
            cSql += "+'|'+RTrim(LTrim(Str(miv)))+'|'+RTrim(LTrim(Str(clm)))+'|'+RTrim(LTrim(str(drv)))";
            cSql += "+'|'+RTrim(LTrim(Str(prp)))+'|'+RTrim(LTrim(Str(spn)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(vym)))+'|'+RTrim(LTrim(Str(kvv)))";
            cSql += "+'|'+RTrim(LTrim(Str(drp)))+'|'+RTrim(LTrim(Str(don)))+'|'+RTrim(LTrim(Str(pkk)))";
            cSql += "+'|'+RTrim(LTrim(Str(mss)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(str(cel)))+'|'+RTrim(LTrim(str(clv)))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ump)))+'|'+RTrim(LTrim(str(pvz)))";
            cSql += "+'|'+RTrim(LTrim(Str(miv)))+'|'+RTrim(LTrim(Str(clm)))+'|'+RTrim(LTrim(str(drv)))";
            cSql += "+'|'+RTrim(LTrim(Str(prp)))+'|'+RTrim(LTrim(Str(spn)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "PAOLD)";

            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            Send(oShellOkno, "Commit");

            // Relies on the 'E' marks just set on PA.
            cSql = "update " + G_IKNtext + "PA set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");
            oInfoOkno.info("Označenie zmien v katastri PAOLD");


            // PAOLD is checked against PA afterwards, mirroring the PA step.
            cSql = "update " + G_IKNtext + "PAOLD set zmena='E' where ";
            cSql += "RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(vym)))+'|'+RTrim(LTrim(Str(kvv)))";
            cSql += "+'|'+RTrim(LTrim(Str(drp)))+'|'+RTrim(LTrim(Str(don)))+'|'+RTrim(LTrim(Str(pkk)))";
            cSql += "+'|'+RTrim(LTrim(Str(mss)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(str(cel)))+'|'+RTrim(LTrim(str(clv)))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ump)))+'|'+RTrim(LTrim(str(pvz)))";
            cSql += "+'|'+RTrim(LTrim(Str(miv)))+'|'+RTrim(LTrim(Str(clm)))+'|'+RTrim(LTrim(str(drv)))";
            cSql += "+'|'+RTrim(LTrim(Str(prp)))+'|'+RTrim(LTrim(Str(spn)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            cSql += "RTrim(LTrim(Str(cpa)))+'|'+RTrim(LTrim(Str(vym)))+'|'+RTrim(LTrim(Str(kvv)))";
            cSql += "+'|'+RTrim(LTrim(Str(drp)))+'|'+RTrim(LTrim(Str(don)))+'|'+RTrim(LTrim(Str(pkk)))";
            cSql += "+'|'+RTrim(LTrim(Str(mss)))+'|'+RTrim(LTrim(Str(pec)))+'|'+RTrim(LTrim(str(cel)))+'|'+RTrim(LTrim(str(clv)))";
            cSql += "+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ump)))+'|'+RTrim(LTrim(str(pvz)))";
            cSql += "+'|'+RTrim(LTrim(Str(miv)))+'|'+RTrim(LTrim(Str(clm)))+'|'+RTrim(LTrim(str(drv)))";
            cSql += "+'|'+RTrim(LTrim(Str(prp)))+'|'+RTrim(LTrim(Str(spn)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "PA)";

            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }
            Send(oShellOkno, "Commit");

            cSql = "update " + G_IKNtext + "PAOLD set zmena='Z' where zmena <> 'E'";
            lOk = Send(oShellOkno, "StmtExec", cSql);
            if (!lOk)
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return __Usual._NIL;
            }

            Send(oShellOkno, "Commit");

            // Only PA rows marked 'Z' are counted.
            cSql2 = "select pocet=count(*) from  " + G_IKNtext + "PA where zmena='Z'";
            oSel = new SQLSelect(cSql2, oSpojenie1);
            oSel.Execute();
            if (!ShowSelError_xide(false, false, oSel))
            {
                oInfoOkno.Hide();
                return false;
            }
            PocetZmien = oSel.FIELDGET(DatabaseColumns._pocet);
            oSel.Close();
            oInfoOkno.Hide();
            return __Usual._NIL;
        }
        finally
        {
            // Writes the result into c[0] on every exit path when a first argument exists.
            if (nPar >= 1)
                c[0] = PocetZmien;
        }
    }
}
#pragma warning restore RS0016, RS0009, RS0029
