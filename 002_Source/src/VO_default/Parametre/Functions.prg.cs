/*
 * Rolls yearly tables forward to the year in G_ROK_LAST: each routine builds a new table by
 * copying the previous year's table, empties it, and in most paths adds indexes, a schema and a
 * public grant. Table existence is checked first through SelectPocet against SQL Server's
 * sysobjects, so an existing table is never recreated. All DDL and DML run through
 * Send(oShellOkno, "StmtExec", ...). Every failed statement is followed by a "Rollback" send and
 * by OZT receiving the failing SQL, and the routine returns false. Successful steps are closed by
 * a "Commit" send, and the routines return true on success or when the target already exists.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;

namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// Creates one new-year table for each POPLATKY format in cispristup not in the excluded
        /// list, and stops at the first failure. Tables finished before a failure stay committed.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual CreatePopl(params __Usual[] u)
        {
            string cSQL = "";
            string cText = "";
            string cText2 = "";
            // aFormat and aKsymbol are filled in step from the same query row, so position k in
            // one matches position k in the other.
            __Array aFormat = new __Array();
            __Array aKsymbol = new __Array();
            uint i;

            // G_RokPodmienka is inserted as raw SQL text, so it must already be a complete boolean
            // condition.
            cSQL = "select format,ksymbol from cispristup where " + G_RokPodmienka + " and program='POPLATKY'";
            cSQL = cSQL + "  and format not in ('BYT','STAVBY','POZEMKY','PES','AUTPRED','AUTNEVYH')";

            SQLSelect nError = new SQLSelect(cSQL, oSpojenie1);
            nError.Execute();
            // When ShowSelError_xide reports a failed select, the routine returns false before any
            // table is touched.
            if (!(bool)ShowSelError_xide(false, false, nError))
            {
                OZT("Chyba", cSQL);
                return false;
            }
            while (!(bool)nError.EoF)
            {
                AAdd(aFormat, AllTrim((string)nError.FIELDGET(ControlSymbols._format)));
                AAdd(aKsymbol, AllTrim((string)nError.FIELDGET(ControlSymbols._ksymbol)));
                nError.Skip();
            }
            nError.Close();

            // The loop counter starts at 1 while the array is read at i - 1. With an empty result
            // the loop body never runs and true is returned.
            for (i = 1; i <= ALen(aFormat); i++)
            {
                cText = (string)(aFormat[(int)i - 1] + G_ROK_LAST);
                // The source year comes from G_ROK_LAST rather than G_ROK_PREDCH. For example,
                // format "ABC" with G_ROK_LAST "2025" gives target "ABC2025" and source "ABC2024".
                cText2 = (string)(aFormat[(int)i - 1] + AllTrim(Str(Val(G_ROK_LAST) - 1)));
                oInfoOkno.info("Príprava roku " + G_ROK_LAST, cText);

                // Single quotes in the name are doubled so it fits inside the quoted literal. An
                // existing target skips only this format, and the loop goes on to the next one.
                if (SelectPocet("sysobjects", "name='" + cText.Replace("'", "''") + "'") > 0)
                {
                    continue;
                }

                // SELECT INTO makes a new table with the source's columns and copies all of its
                // rows. The delete further down removes those rows, leaving an empty table.
                cSQL = "select * into dbo." + cText + " from " + cText2;

                if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                {
                    Send(oShellOkno, "Rollback");
                    OZT("Chyba", cSQL);
                    return false;
                }

                // --------- doplnenie indexov su stare a u novych sa uz nedavaju
                if (__StringEquals(G_VERSION, "Dralatix") && __StringEquals(Lower(cText), "nebytk"))
                {
                    // When the version is "Dralatix" and the lowercased target name equals
                    // "nebytk", the copy is only emptied and committed. The primary key, indexes,
                    // schema and grant are skipped.
                    cSQL = "delete from " + cText;
                    if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                    {
                        Send(oShellOkno, "Rollback");
                        OZT("Chyba", cSQL);
                        return false;
                    }
                    Send(oShellOkno, "Commit");
                    continue;
                }

                cSQL = "ALTER TABLE [" + cText + "] ADD ";
                cSQL = cSQL + "CONSTRAINT [PK_" + cText + "] PRIMARY KEY  NONCLUSTERED ([tmst]) ";
                cSQL = cSQL + " with  FILLFACTOR = 90  ON [PRIMARY]";

                // The result of this send is not checked, and a fourth argument false is passed. A
                // failure here does not stop the rest of the steps.
                Send(oShellOkno, "StmtExec", cSQL, false);

                cSQL = "delete from " + cText;
                if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                {
                    Send(oShellOkno, "Rollback");
                    OZT("Chyba", cSQL);
                    return false;
                }

                // Two CREATE INDEX statements are concatenated into one batch, on RODCIS and on
                // PRIEZVISKO, and run as a single StmtExec call.
                cSQL = "CREATE  INDEX [" + cText + "1] ON [" + cText + "]([RODCIS]) with  FILLFACTOR = 90 ON [PRIMARY]";
                cSQL = cSQL + "CREATE  INDEX [" + cText + "2] ON [" + cText + "]([PRIEZVISKO]) with  FILLFACTOR = 90 ON [PRIMARY]";

                if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                {
                    Send(oShellOkno, "Rollback");
                    OZT("Chyba", cSQL);
                    return false;
                }
                else
                {
                    // The schema and grant run only after the index batch succeeds. A failure in
                    // either of them rolls back and returns false.
                    cSQL = "CREATE SCHEMA " + cText;
                    if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                    {
                        Send(oShellOkno, "Rollback");
                        OZT("Chyba", cSQL);
                        return false;
                    }

                    cSQL = "grant all on " + cText + " to public";
                    if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
                    {
                        Send(oShellOkno, "Rollback");
                        OZT("Chyba", cSQL);
                        return false;
                    }
                }

                // Each format gets its own commit, so every target completed in this loop persists
                // independently.
                Send(oShellOkno, "Commit");
            }

            return true;
        }

        /// <summary>
        /// Builds the payments table for G_ROK_LAST from the G_ROK_PREDCH one. It returns true at
        /// once if the target already exists.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual CreateUhrady(params __Usual[] u)
        {
            string cSQL = "";
            string cText = "";

            cText = "uhrady" + G_ROK_LAST;

            if (SelectPocet("sysobjects", "name='" + cText.Replace("'", "''") + "'") > 0)
            {
                return true;
            }

            // Only one row is copied ("top 1"); it serves to create the column layout and is
            // deleted next.
            cSQL = "select top 1 * into dbo." + cText + " from uhrady" + G_ROK_PREDCH;

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "delete from dbo." + cText;

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            // The emptied table is committed before the index, schema and grant steps. A later
            // failure rolls back only work done after this point, and the empty table remains.
            Send(oShellOkno, "Commit");

            // The two statements are separated by CRLF and run as one batch: uhr1 on RODCIS and
            // KS, and uhr2 on RODCIS, SUMA and KS.
            cSQL = "CREATE  INDEX [uhr1] ON [" + cText + "]([RODCIS], [KS]) with  FILLFACTOR = 90 ON [PRIMARY]";
            cSQL = cSQL + "\r\nCREATE  INDEX [uhr2] ON [" + cText + "]([RODCIS], [SUMA], [KS]) with  FILLFACTOR = 90 ON [PRIMARY]";

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "CREATE SCHEMA " + cText;
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "grant all on " + cText + " to public";
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            Send(oShellOkno, "Commit");

            return true;
        }

        /// <summary>
        /// Same copy, empty, index, schema and grant sequence as in CreateUhrady, but the table
        /// prefix comes from the caller.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pname" })]
        public static __Usual Create_Automaty(params __Usual[] u)
        {
            // When no argument is passed, pname is NIL, and the table name then rests only on the
            // concatenation with G_ROK_LAST.
            __Usual pname = (u != null && u.Length >= 1) ? u[0] : __Usual._NIL;
            string cSQL = "";
            string cText = "";

            cText = (string)(pname + G_ROK_LAST);

            if (SelectPocet("sysobjects", "name='" + cText.Replace("'", "''") + "'") > 0)
            {
                return true;
            }

            // The source is pname followed by G_ROK_PREDCH. For example, "AUT" with years "2024"
            // and "2025" copies AUT2024 into AUT2025.
            cSQL = (string)("select * into dbo." + cText + " from " + pname + G_ROK_PREDCH);

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "delete from dbo." + cText;

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            Send(oShellOkno, "Commit");

            // Unlike the CRLF-joined batch in CreateUhrady, these two index statements are joined
            // with no separator. Both are sent in one StmtExec call.
            cSQL = "CREATE  INDEX [" + cText + "1] ON [" + cText + "]([RODCIS]) with  FILLFACTOR = 90 ON [PRIMARY]";
            cSQL = cSQL + "CREATE  INDEX [" + cText + "2] ON [" + cText + "]([PRIEZVISKO]) with  FILLFACTOR = 90 ON [PRIMARY]";

            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "CREATE SCHEMA " + cText;
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = "grant all on " + cText + " to public";
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            Send(oShellOkno, "Commit");

            return true;
        }

        /// <summary>
        /// Only copies and empties the previous-year table for pname. It adds no indexes, schema or
        /// grant.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pname" })]
        public static __Usual Create_Penale_browser(params __Usual[] u)
        {
            __Usual pname = (u != null && u.Length >= 1) ? u[0] : __Usual._NIL;
            string cSQL = "";

            if (SelectPocet("sysobjects", "name='" + ((string)(pname + G_ROK_LAST)).Replace("'", "''") + "'") > 0)
            {
                return true;
            }

            // The target name is rebuilt from pname and G_ROK_LAST here and again for the delete.
            // Both must match the name checked above.
            cSQL = (string)("select * into dbo." + pname + G_ROK_LAST + " from " + pname + G_ROK_PREDCH);
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            cSQL = (string)("delete from dbo." + pname + G_ROK_LAST);
            if (!(bool)Send(oShellOkno, "StmtExec", cSQL))
            {
                Send(oShellOkno, "Rollback");
                OZT("Chyba", cSQL);
                return false;
            }

            // A single commit covers both the copy and the delete.
            Send(oShellOkno, "Commit");

            return true;
        }
    }
}
