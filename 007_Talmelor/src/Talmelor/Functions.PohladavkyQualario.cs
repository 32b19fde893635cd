/*
 * Rebuilds the PohladavkyQualario SQL table and fills it one row per receivable through the shell
 * object's StmtExec, committing or rolling back after each statement. PohladavkyQualarioCreate
 * drops and recreates the table, so it has to run before any PohladavkyQualarioInsert calls. Each
 * insert reads its Clipper-style arguments positionally through Arg, fills in defaults and warns
 * when the balance differs from the sum of the ageing buckets. It also records each pRodcis in the
 * shared array aExistRodcis, so the first row for a given pRodcis gets the full name and address
 * and later rows leave them blank.
 */
using System;
using VO;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        // Funkcia create dočasná pre pohľadávky
        [ClipperCallingConvention(new string[] { })]
        public static __Usual PohladavkyQualarioCreate(params __Usual[] x)
        {
            string cqry;
            // The shell object runs every statement and owns the transaction that Commit and
            // Rollback end.
            dynamic shell = Global.Functions.oShellOkno;

            cqry = "";
            UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "---------- PohladavkyQualarioCreate ", "Call from StavovaZostava");

            // The result of the drop is not checked, so the create runs whether or not the drop
            // succeeded.
            cqry = "drop table POhladavkyQualario";
            shell.StmtExec(cqry, false);

            // The order of the columns matters, because the insert lists its values without column
            // names and relies on this order; por_cis is an identity column and takes no value.
            cqry = "create table dbo.PohladavkyQualario (";
            cqry = cqry + "[por_cis] [int] identity,";
            cqry = cqry + "[tried] [char](1) not null,";
            cqry = cqry + "[rodcis] [int] not null,";
            cqry = cqry + "[rodcis1] [int] not null,";
            cqry = cqry + "[poplatnik1] [char](100) not null,";
            cqry = cqry + "[rcico] [char](11) not null,";
            cqry = cqry + "[poplatnik] [char](100) not null,";
            cqry = cqry + "[ulica] [char](45) not null,";
            cqry = cqry + "[VS] [char](20) not null,";
            cqry = cqry + "[druh] [char](20) not null,";
            cqry = cqry + "[popis] [char](40) not null,";
            cqry = cqry + "[datsplat] [char](10) not null,";
            cqry = cqry + "[pohl_in] [numeric](14, 2) not null,";
            cqry = cqry + "[pohl_out30] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_out60] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_out90] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_out180] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_out360] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_outnad360] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_bez_datumu] [numeric](14,2) not null,";
            cqry = cqry + "[pohl_preplatok] [numeric](14,2) not null,";
            cqry = cqry + "[saldo] [numeric](14,2) not null,";
            cqry = cqry + "[druh1] [char](1) not null,";
            cqry = cqry + "[pohl_outnad720] [numeric](14,2) not null,";
            cqry = cqry + "[opravka50] [numeric](14,2) not null";
            cqry = cqry + ") ON [PRIMARY]";

            // Returns true only if the create statement succeeded, after committing; otherwise it
            // rolls back and returns false.
            if (!(bool)shell.StmtExec(cqry))
            {
                shell.Rollback();
                return false;
            }
            else
            {
                shell.Commit();
                return true;
            }
        }

        // Funkcia insert dočasná pre pohľadávky
        [ClipperCallingConvention(new string[] { "pRodcis", "pRodcis1", "prcico", "pPoplatnik", "pUlica", "pDruh", "pPopis", "pDatSplat", "ppohl_in", "ppohl_out30", "ppohl_out60", "ppohl_out90", "ppohl_out180", "ppohl_out360", "ppohl_outnad360", "psaldo", "pVS", "pdruh1", "ppohl_bez_datumu", "ppohl_preplatok", "ppohl_outnad720" })]
        public static __Usual PohladavkyQualarioInsert(params __Usual[] x)
        {
            // The count is kept so that the finally block writes defaults back only into slots the
            // caller actually passed.
            int count = x == null ? 0 : x.Length;
            // Arguments are read by position, and Arg returns NIL past the end, so with 17
            // arguments pdruh1 and everything after it are NIL.
            __Usual pRodcis = Arg(x, 0);
            __Usual pRodcis1 = Arg(x, 1);
            __Usual prcico = Arg(x, 2);
            __Usual pPoplatnik = Arg(x, 3);
            __Usual pUlica = Arg(x, 4);
            __Usual pDruh = Arg(x, 5);
            __Usual pPopis = Arg(x, 6);
            __Usual pDatSplat = Arg(x, 7);
            __Usual ppohl_in = Arg(x, 8);
            __Usual ppohl_out30 = Arg(x, 9);
            __Usual ppohl_out60 = Arg(x, 10);
            __Usual ppohl_out90 = Arg(x, 11);
            __Usual ppohl_out180 = Arg(x, 12);
            __Usual ppohl_out360 = Arg(x, 13);
            __Usual ppohl_outnad360 = Arg(x, 14);
            __Usual psaldo = Arg(x, 15);
            __Usual pVS = Arg(x, 16);
            __Usual pdruh1 = Arg(x, 17);
            __Usual ppohl_bez_datumu = Arg(x, 18);
            __Usual ppohl_preplatok = Arg(x, 19);
            __Usual ppohl_outnad720 = Arg(x, 20);

            __Usual upohl_out;
            string cqryIn;
            string ctried;
            string crodcis1;
            string crodcis;
            dynamic shell = Global.Functions.oShellOkno;

            cqryIn = "";
            ctried = "";
            crodcis1 = "";

            try
            {
                if (RT.IsNil(pdruh1))
                {
                    pdruh1 = "";
                }

                if (RT.IsNil(ppohl_bez_datumu))
                {
                    ppohl_bez_datumu = 0;
                }

                if (RT.IsNil(ppohl_preplatok))
                {
                    ppohl_preplatok = 0;
                }

                // The first row for a pRodcis gets tried " " and adds pRodcis to aExistRodcis; any
                // later row with the same pRodcis gets "x".
                if (RT.AScan(aExistRodcis, pRodcis) == 0)
                {
                    RT.AAdd(aExistRodcis, pRodcis);
                    ctried = " ";
                }
                else
                {
                    ctried = "x";
                }

                // Str pads numbers, so AllTrim is needed to put bare digits into the SQL text and
                // the warning.
                crodcis1 = Core.AllTrim(RT.Str(pRodcis1));
                crodcis = Core.AllTrim(RT.Str(pRodcis));

                // Both sides are formatted as width 12 with 2 decimals and compared as strings, so
                // a saldo of 150.00 matches buckets of 100.00 and 50.00; a NIL outnad720 counts as
                // 0.
                if (RT.Str(psaldo, 12, 2) != RT.Str(ppohl_in + ppohl_out30 + ppohl_out60 + ppohl_out90 + ppohl_out180 + ppohl_out360 + ppohl_outnad360 + (RT.IsNil(ppohl_outnad720) ? (__Usual)0 : ppohl_outnad720) + ppohl_bez_datumu + ppohl_preplatok, 12, 2))
                {
                    // Only warns through OZT; the row is still inserted with the given saldo.
                    UtilityFunctions.Functions.OZT((__Usual)"druh:" + pDruh + (__Usual)"   Popis:" + pPopis + (__Usual)" VS:" + (__Usual)crodcis + (__Usual)"/" + (__Usual)crodcis1, "Saldo " + RT.Str(psaldo, 12, 2) + " sa nerovná sume pohľadávok " + RT.Str(ppohl_in + ppohl_out30 + ppohl_out60 + ppohl_out90 + ppohl_out180 + ppohl_out360 + ppohl_outnad360 + (RT.IsNil(ppohl_outnad720) ? (__Usual)0 : ppohl_outnad720) + ppohl_bez_datumu + ppohl_preplatok, 12, 2));
                }

                // The values follow the column order of the create statement, from tried through
                // opravka50.
                cqryIn = "insert into dbo.PohladavkyQualario values(";
                cqryIn = cqryIn + "'" + ctried + "'";
                cqryIn = cqryIn + "," + crodcis;
                cqryIn = cqryIn + "," + crodcis1;
                // SqlText doubles single quotes, so a name such as O'Neil becomes O''Neil inside
                // the literal.
                cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pPoplatnik)) + "'";
                // Only the first row for a pRodcis gets rcico, the name again and the street;
                // repeated rows store empty strings in those three columns.
                if (ctried == " ")
                {
                    cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)prcico)) + "'";
                    cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pPoplatnik)) + "'";
                    cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pUlica)) + "'";
                }
                else
                {
                    cqryIn = cqryIn + ",''";
                    cqryIn = cqryIn + ",''";
                    cqryIn = cqryIn + ",''";
                }

                // A NIL pVS is stored as an empty string rather than cast.
                if (RT.IsNil(pVS))
                {
                    cqryIn = cqryIn + ",''";
                }
                else
                {
                    cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pVS)) + "'";
                }

                cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pDruh)) + "'";
                // Unlike the other text fields, pPopis is not trimmed, so its padding is kept.
                cqryIn = cqryIn + ",'" + SqlText((string)pPopis) + "'";
                cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pDatSplat)) + "'";
                // StrTran turns a comma decimal separator into a dot for SQL, so "1234,50" becomes
                // "1234.50".
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_in, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_out30, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_out60, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_out90, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_out180, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_out360, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_outnad360, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_bez_datumu, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(ppohl_preplatok, 12, 2), ",", ".");
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(psaldo, 12, 2), ",", ".");
                cqryIn = cqryIn + ",'" + SqlText(Core.AllTrim((string)pdruh1)) + "'";
                cqryIn = cqryIn + "," + RT.StrTran(RT.Str(RT.IsNil(ppohl_outnad720) ? (__Usual)0 : ppohl_outnad720, 12, 2), ",", ".");

                // The opravka50 column is 0 when ppohl_outnad720 is NIL; otherwise it holds half
                // of ppohl_outnad360.
                if (RT.IsNil(ppohl_outnad720))
                {
                    cqryIn = cqryIn + "," + "0";
                }
                else
                {
                    // For example, an outnad360 of 300.00 stores 150.00 in opravka50.
                    upohl_out = ppohl_outnad360 / (__Usual)2;
                    cqryIn = cqryIn + "," + RT.StrTran(RT.Str(upohl_out, 12, 2), ",", ".");
                }

                cqryIn = cqryIn + ")";

                // On failure the info window is hidden before the rollback, and false is returned.
                if (!(bool)shell.StmtExec(cqryIn))
                {
                    ((Window)Global.Functions.oInfoOkno).Hide();
                    shell.Rollback();
                    return false;
                }
                else
                {
                    shell.Commit();
                    return true;
                }
            }
            finally
            {
                // The defaults set above are copied back into the caller's argument slots, and
                // this happens even if an exception escapes, e.g. a NIL ppohl_preplatok comes back
                // as 0.
                if (count > 17)
                {
                    x[17] = pdruh1;
                }
                if (count > 18)
                {
                    x[18] = ppohl_bez_datumu;
                }
                if (count > 19)
                {
                    x[19] = ppohl_preplatok;
                }
            }
        }

        /// <summary>
        /// Returns NIL for a null array or an index past its end, so missing trailing arguments
        /// behave like NIL parameters.
        /// </summary>
        private static __Usual Arg(__Usual[] x, int index)
        {
            return x != null && index < x.Length ? x[index] : __Usual._NIL;
        }

        /// <summary>
        /// A null value becomes an empty string, and each single quote is doubled for use inside an
        /// SQL string literal.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
