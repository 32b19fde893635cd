/*
 * Marks rows of the table named by G_VYMERC whose dan column has no matching total in splatky, or
 * a different one, then reads those rows back and appends report lines to a text buffer. The
 * method runs one UPDATE through oShellOkno, then two SELECTs over oSpojenie1: one for pocet=-2
 * and one for pocet=-1, and the second issues an extra sum query for each row. The first two
 * arguments act as by-reference outputs (a flag and the buffer) and are written back in the
 * finally block. It returns false if the update fails or a select reports an error.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "IndWrite", "buf" })]
    public virtual __Usual KontrolaSplatokPoplatok(params __Usual[] args)
    {
        // args may be null or shorter than two, and missing values start as NIL. The finally block
        // writes back only the positions that exist.
        int argCount = args == null ? 0 : args.Length;
        __Usual indWrite = argCount < 1 ? __Usual._NIL : args[0];
        __Usual buf = argCount < 2 ? __Usual._NIL : args[1];
        string cSQLTPDPQry, cSQLPDPQry;
        bool lOK;
        SQLSelect oSQLRpd;
        SQLSelect oSQLPDP;
        __Float nSuma;
        try
        {
            cSQLPDPQry = "";
            // The CASE sets pocet to -2 when no splatky rows match, because the sum is NULL. It
            // sets -1 when dan differs from the sum of suma or from the sum of spl1..spl13, and 0
            // otherwise. The NULL branch must come first, since dan <> NULL is unknown and would
            // let missing rows fall through to 0.
            cSQLPDPQry = "update " + Global.Functions.G_VYMERC + " set pocet=case";
            cSQLPDPQry += " when (select sum(suma) from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + Global.Functions.G_VYMERC + ".rodcis and  " + Global.Functions.G_KSPodmienka + ") IS null then -2";
            cSQLPDPQry += " when dan <>(select sum(suma) from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + Global.Functions.G_VYMERC + ".rodcis and  " + Global.Functions.G_KSPodmienka + ") then -1";
            cSQLPDPQry += " when dan <>(select sum(spl1+spl2+spl3+spl4+spl5+spl6+spl7+spl8+spl9+spl10+spl11+spl12+spl13) from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + Global.Functions.G_VYMERC + ".rodcis";
            cSQLPDPQry += " and  " + Global.Functions.G_KSPodmienka + ") then -1";
            cSQLPDPQry += " else 0 end";
            // Only rodcis values that also appear in the table named by G_FORMAT[0] are updated.
            cSQLPDPQry = (string)((__Usual)cSQLPDPQry + ((__Usual)" where rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + ")"));
            // On failure the statement is rolled back and false is returned. Otherwise it is
            // committed before the selects read the new pocet values.
            lOK = (bool)RT.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", cSQLPDPQry);
            if (!lOK)
            {
                RT.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            RT.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            cSQLPDPQry = "select rodcis,pocet,DAN,danpopl from " + Global.Functions.G_VYMERC + " where pocet=-2";
            oSQLRpd = new SQLSelect(cSQLPDPQry, new __Usual((object)Global.Functions.oSpojenie1));
            oSQLRpd.Execute();
            if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSQLRpd)))
            {
                return false;
            }
            // The header line is appended only when at least one row was flagged. An empty result
            // just closes the cursor.
            if (!(bool)oSQLRpd.BoF && !(bool)oSQLRpd.EoF)
            {
                buf += "Neexistujúca splátka/suma splátky   /suma objektov  /VS     --------------" + RT.DToC(RT.Today()) + "\r\n";
                while (!(bool)oSQLRpd.EoF)
                {
                    // The flag tells the caller that at least one warning line went into the
                    // buffer.
                    indWrite = true; //bolo aj upozornenie
                    buf += "Neexistujúca splátka/" + RT.Str(oSQLRpd.FIELDGET(FieldSymbols._dan), 15, 2) + "/" + RT.Str(oSQLRpd.FIELDGET(FieldSymbols._danpopl), 15, 2) + "/" + RT.Str(oSQLRpd.FIELDGET(FieldSymbols._rodcis), 6);
                    buf += "\r\n";
                    oSQLRpd.Skip();
                }
                oSQLRpd.Close();
            }
            else
            {
                oSQLRpd.Close();
            }
            cSQLPDPQry = "select rodcis,pocet,DAN,danpopl from " + Global.Functions.G_VYMERC + " where pocet=-1";
            oSQLRpd = new SQLSelect(cSQLPDPQry, new __Usual((object)Global.Functions.oSpojenie1));
            oSQLRpd.Execute();
            if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSQLRpd)))
            {
                return false;
            }
            if (!(bool)oSQLRpd.BoF && !(bool)oSQLRpd.EoF)
            {
                buf += "Nesprávna suma splátok/suma splátky   /suma objektov  /VS      ------------" + RT.DToC(RT.Today()) + "\r\n";
                while (!(bool)oSQLRpd.EoF)
                {
                    indWrite = true; //bolo aj upozornenie
                    // This recomputes only the suma total for this rodcis. A row flagged -1 solely
                    // because the spl columns differ can match here. For example, with dan 120.00,
                    // suma total 120.00 and spl total 100.00, the row is skipped with no line
                    // written, yet indWrite is already true.
                    cSQLTPDPQry = "select sum(suma) as suma from splatky where " + Global.Functions.G_RokPodmienka + " and  " + Global.Functions.G_KSPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(oSQLRpd.FIELDGET(FieldSymbols._rodcis)));
                    oSQLPDP = new SQLSelect(cSQLTPDPQry, new __Usual((object)Global.Functions.oSpojenie1));
                    oSQLPDP.Execute();
                    if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual((object)oSQLPDP)))
                    {
                        return false;
                    }
                    // A NIL sum, meaning no matching rows, is treated as 0.
                    nSuma = __Usual.__InexactEquals(oSQLPDP.FIELDGET(FieldSymbols._suma), __Usual._NIL) ? (__Float)0 : (__Float)oSQLPDP.FIELDGET(FieldSymbols._suma);
                    oSQLPDP.Close();
                    // Both values are compared as 15-wide strings with 2 decimals, so amounts that
                    // round to the same two decimals count as equal.
                    if (RT.Str(nSuma, 15, 2) == RT.Str(oSQLRpd.FIELDGET(FieldSymbols._dan), 15, 2))
                    {
                        oSQLRpd.Skip();
                        continue;
                    }
                    else
                    {
                        buf += "Nesprávna suma splátok  Suma splátok:" + RT.Str(nSuma, 15, 2) + "   Výmer:" + RT.Str(oSQLRpd.FIELDGET(FieldSymbols._dan), 15, 2) + "   VS:" + RT.Str(oSQLRpd.FIELDGET(FieldSymbols._rodcis), 6);
                        buf += "\r\n";
                    }
                    oSQLRpd.Skip();
                }
                oSQLRpd.Close();
            }
            else
            {
                oSQLRpd.Close();
            }
            return true;
        }
        finally
        {
            // Because this runs in finally, the buffer and flag reach the caller even after an
            // early return false.
            if (argCount >= 1)
            {
                args[0] = indWrite;
                if (argCount >= 2)
                {
                    args[1] = buf;
                }
            }
        }
    }
}
