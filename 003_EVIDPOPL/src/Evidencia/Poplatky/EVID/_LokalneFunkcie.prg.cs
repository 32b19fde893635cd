/*
 * Both functions add one report line of money totals to a text buffer that the caller supplies,
 * and hand the buffer back through the first argument. Each reads buff and the label pdruh from
 * the argument array. It then appends the label, a row of amounts separated by spaces and a
 * 103-dash rule, and stores buff into x[0] in a finally block. TestVymer sums eight columns of the
 * table named by G_VYMERC in one query. TestZostavaPohladavok empties PohladavkyQualario, runs
 * StavovaZostava and sums the saldo column for each druh1 code. Both return NIL.
 */
using XSharp;

#pragma warning disable 1591

namespace EVIDPOPL
{
    public static partial class Functions {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "buff", "pdruh" })]
        public static __Usual TestVymer(params __Usual[] x) {
            // Missing arguments become NIL. With no arguments at all, buff starts as NIL and
            // nothing is written back.
            int nPocet = x == null ? 0 : x.Length;
            __Usual buff = nPocet < 1 ? __Usual._NIL : x[0];
            __Usual pdruh = nPocet < 2 ? __Usual._NIL : x[1];
            try {
                string cSql;
                cSql = "";
                cSql = "select sum(saldo) as saldo,sum(dan) as dan,sum(nedopl) as nedopl";
                cSql += ",sum(pokuta) as pokuta,sum(dovpredpis) as dovpredpis";
                cSql += ",sum(penale) as surok,sum(urok) as urok";
                cSql += ",sum(uhradene) as uhradene";
                cSql += " from "+Global.Functions.G_VYMERC;
                var sel = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
                sel.Execute();
                // If the select fails, the SQL text is shown and the function returns early. The
                // finally block still writes buff back, unchanged.
                if (!(AssessmentUtils.Functions.ShowSelError_xide(false, false, sel)))
                {
                    AssessmentUtils.Functions.OZT("Chyba", cSql);
                    return __Usual._NIL;
                }
                // Example: with pdruh "Test", the buffer gets "Test" and a CRLF before the
                // amounts.
                buff = buff + (pdruh + "\r\n");
                // Str pads each amount to 12 characters with two decimals, so 1234.5 appears as "
                // 1234.50".
                buff = buff + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._saldo)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._dan)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._nedopl)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._pokuta)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._dovpredpis)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._surok)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._urok)),12,2);
                buff = buff + " " + XSharp.RT.Functions.Str((sel.FIELDGET(FieldSymbols._uhradene)),12,2);
                buff = buff + "\r\n";
                buff = buff + XSharp.Core.Functions.Replicate("-",103) + "\r\n";
                sel.Close();
                return __Usual._NIL;
            }
            finally {
                // Writing back into the array is what lets the caller see the appended text, as if
                // buff were passed by reference.
                if (nPocet >= 1)
                    x[0] = buff;
            }
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "buff", "pdruh" })]
        public static __Usual TestZostavaPohladavok(params __Usual[] x) {
            int nPocet = x == null ? 0 : x.Length;
            __Usual buff = nPocet < 1 ? __Usual._NIL : x[0];
            __Usual pdruh = nPocet < 2 ? __Usual._NIL : x[1];
            try {
                string cSql;
                double nSaldo, nDan, nNedopl, nPokuta, nDovPredpis, nSurok, nUrok;
                cSql = "";
                // The work table is emptied first, so the later sums cover only the rows produced
                // by the StavovaZostava call below.
                cSql = "delete from PohladavkyQualario";
                if (!(XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"StmtExec",cSql,false)))
                {
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Rollback");
                }
                // Commit is sent whether or not the delete succeeded. When the delete fails, it
                // follows a Rollback.
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Commit");
                if (TALMELOR.Functions.StavovaZostava(false,"test",true,true,true))
                {
                    // Each later total sums saldo for one druh1 code only, so this line has seven
                    // amounts rather than the eight in TestVymer.
                    nSaldo = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as saldo");
                    buff = buff + (pdruh + "\r\n");
                    buff = buff + XSharp.RT.Functions.Str((nSaldo),12,2);
                    nDan = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as dan","druh1='6'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nDan),12,2);
                    nNedopl = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as nedopl","druh1 = '9'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nNedopl),12,2);
                    nPokuta = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as pokuta","druh1 = '8'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nPokuta),12,2);
                    nDovPredpis = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as dovpredpis","druh1='3'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nDovPredpis),12,2);
                    nSurok = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as surok","druh1 = '7'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nSurok),12,2);
                    nUrok = AssessmentUtils.Functions.SelectValueNumeric("PohladavkyQualario","sum(saldo) as urok","druh1 = '4'");
                    buff = buff + " " + XSharp.RT.Functions.Str((nUrok),12,2);
                    buff = buff + "\r\n";
                    buff = buff + XSharp.Core.Functions.Replicate("-",103) + "\r\n";
                }
                else
                {
                    // When the report fails, only the label and ":Chyba" are appended, with no
                    // amounts and no dash rule.
                    buff = buff + (pdruh + ":Chyba"+ "\r\n");
                }
                return __Usual._NIL;
            }
            finally {
                if (nPocet >= 1)
                    x[0] = buff;
            }
        }

    }
}
