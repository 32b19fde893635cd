/*
 * Prepares the tables for the year suffix G_ROK_LAST from the tables of the suffix G_ROK_PREDCH,
 * and copies selected rows between them. Each Create_ function first checks sysobjects and returns
 * true at once if the target name already exists. Otherwise it clones the predecessor table with
 * SELECT INTO and then empties it, which leaves a table with the same columns and no rows. All SQL
 * goes through the shared ShellOkno object. On the first failed statement the function calls
 * Rollback and returns false, and Commit is called at fixed points between steps.
 */
using System;
using System.Linq;
using XSharp;

namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// Reads the global oShellOkno on every access, and the dynamic type binds StmtExec,
        /// Rollback and Commit at run time, so all functions here commit and roll back through the
        /// same object.
        /// </summary>
        private static dynamic ShellOkno
        {
            get { return Global.Functions.oShellOkno; }
        }

        /// <summary>
        /// Doubles single quotes so a string can sit inside a SQL literal, e.g. O'Neil becomes
        /// O''Neil; values that are not strings are returned unchanged.
        /// </summary>
        private static __Usual QuoteText(__Usual value)
        {
            return value.IsString ? (__Usual)((string)value).Replace("'", "''") : value;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pname" })]
        public static __Usual Create_Penale1(params __Usual[] args)
        {
            // With no arguments pname is NIL and is concatenated into the names as it stands.
            __Usual pname = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
            string cVeta = "";
            // A count above zero means the target table already exists, so the function returns
            // true and runs nothing; calling it twice is therefore harmless.
            if ((int)UTILDZN.Functions.SelectPocet("sysobjects", "name='" + pname + Global.Functions.G_ROK_LAST + "'") > 0)
            {
                return true;
            }
            // SELECT INTO creates the new table with the predecessor's columns and rows, and the
            // delete below removes the rows, leaving an empty copy.
            cVeta = (string)("select * into dbo." + pname + Global.Functions.G_ROK_LAST + " from " + pname + Global.Functions.G_ROK_PREDCH);
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            cVeta = (string)("delete from dbo." + pname + Global.Functions.G_ROK_LAST);
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            // The empty table is committed here, so a failure in the schema or grant step cannot
            // roll it back; a later call then stops at the existence check above.
            ShellOkno.Commit();
            // Creates a schema with the same name as the table, then grants all on that name to
            // public.
            cVeta = (string)("CREATE SCHEMA " + pname + Global.Functions.G_ROK_LAST);
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            cVeta = (string)("grant all on " + pname + Global.Functions.G_ROK_LAST + " to public");
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            // The schema and the grant are committed together.
            ShellOkno.Commit();
            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual Create_Pes(params __Usual[] args)
        {
            string cVeta;
            string cVeta1;
            cVeta = "";
            cVeta1 = "";
            // The table name is fixed as PES followed by the suffix, and it is cloned from
            // lowercase pes plus the predecessor suffix.
            cVeta1 = "PES" + Global.Functions.G_ROK_LAST;
            // All the work runs only when the table is missing; otherwise the function falls
            // through and returns true.
            if (!((int)UTILDZN.Functions.SelectPocet("sysobjects", "name='" + cVeta1 + "'") > 0))
            {
                cVeta = "select * into dbo." + cVeta1 + " from pes" + Global.Functions.G_ROK_PREDCH;
                if (!ShellOkno.StmtExec(cVeta))
                {
                    ShellOkno.Rollback();
                    UTILDZN.Functions.OZT("Chyba", cVeta);
                    return false;
                }
                cVeta = "delete from dbo." + cVeta1;
                if (!ShellOkno.StmtExec(cVeta))
                {
                    ShellOkno.Rollback();
                    UTILDZN.Functions.OZT("Chyba", cVeta);
                    return false;
                }
                ShellOkno.Commit();
                // The two CREATE INDEX statements are concatenated into one string and sent in a
                // single StmtExec call, so one result covers both indexes.
                cVeta = "CREATE  INDEX [" + cVeta1 + "1] ON [" + cVeta1 + "]([RODCIS]) with  FILLFACTOR = 90 ON [PRIMARY]";
                cVeta = cVeta + "CREATE  INDEX [" + cVeta1 + "2] ON [" + cVeta1 + "]([PRIEZVISKO]) with  FILLFACTOR = 90 ON [PRIMARY]";
                if (!ShellOkno.StmtExec(cVeta))
                {
                    ShellOkno.Rollback();
                    UTILDZN.Functions.OZT("Chyba", cVeta);
                    return false;
                }

                cVeta = "CREATE SCHEMA " + cVeta1;
                if (!ShellOkno.StmtExec(cVeta))
                {
                    ShellOkno.Rollback();
                    UTILDZN.Functions.OZT("Chyba", cVeta);
                    return false;
                }
                cVeta = "grant all on " + cVeta1 + " to public";
                if (!ShellOkno.StmtExec(cVeta))
                {
                    ShellOkno.Rollback();
                    UTILDZN.Functions.OZT("Chyba", cVeta);
                    return false;
                }
                ShellOkno.Commit();
            }
            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pname" })]
        public static __Usual Create_subAutomaty(params __Usual[] args)
        {
            __Usual pname = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
            string cVeta, cVeta1;
            cVeta = "";
            cVeta1 = "";
            // The target name is built once and reused in the existence check, the clone and the
            // delete; unlike Create_Penale1, no schema or grant follows.
            cVeta1 = (string)(pname + Global.Functions.G_ROK_LAST);
            if ((int)UTILDZN.Functions.SelectPocet("sysobjects", "name='" + cVeta1 + "'") > 0)
            {
                return true;
            }
            cVeta = (string)("select * into dbo." + cVeta1 + " from " + pname + Global.Functions.G_ROK_PREDCH);
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            cVeta = "delete from dbo." + cVeta1;
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            ShellOkno.Commit();
            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual Create_subPes(params __Usual[] args)
        {
            string cVeta;
            cVeta = "";

            // The name is fixed as sub_pes plus the suffix, so no argument is read.
            if ((int)UTILDZN.Functions.SelectPocet("sysobjects", "name='sub_pes" + Global.Functions.G_ROK_LAST + "'") > 0)
            {
                return true;
            }

            cVeta = "select * into dbo.sub_pes" + Global.Functions.G_ROK_LAST + " from sub_pes" + Global.Functions.G_ROK_PREDCH;
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            cVeta = "delete from dbo.sub_pes" + Global.Functions.G_ROK_LAST;
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            ShellOkno.Commit();
            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pks", "prozdel" })]
        public static __Usual Prenos_E_skratka(params __Usual[] args)
        {
            // A null argument array counts as zero, and a missing argument becomes NIL, which
            // drops its filter.
            int count = args == null ? 0 : args.Length;
            __Usual pkS = count < 1 ? __Usual._NIL : args[0];
            __Usual prozdel = count < 2 ? __Usual._NIL : args[1];
            string cVeta;

            cVeta = "";
            // The always-true 1=1 lets each optional filter be appended with " and"; for example,
            // pkS "A" and prozdel 3 give "... where 1=1 and ks='A' and rozdel=3".
            cVeta = "delete from dbo.E_SKRATKA" + Global.Functions.G_ROK_LAST + " where 1=1";
            if (!pkS.IsNil)
            {
                cVeta = (string)(cVeta + (" and ks='" + QuoteText(pkS) + "'"));
            }
            if (!prozdel.IsNil)
            {
                // Str followed by AllTrim writes the number without padding spaces.
                cVeta = cVeta + " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prozdel));
            }
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            // The insert uses the same filters as the delete, so only the matching rows are
            // replaced, and they are replaced with the predecessor's rows.
            cVeta = "insert into dbo.E_SKRATKA" + Global.Functions.G_ROK_LAST + " select * from E_SKRATKA" + Global.Functions.G_ROK_PREDCH + " where 1=1";
            if (!pkS.IsNil)
            {
                cVeta = (string)(cVeta + (" and ks='" + QuoteText(pkS) + "'"));
            }
            if (!prozdel.IsNil)
            {
                cVeta = cVeta + " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prozdel));
            }
            // No commit comes between the delete and the insert, so when the insert fails,
            // Rollback is called while the delete is still uncommitted.
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                UTILDZN.Functions.OZT("Chyba", cVeta);
                return false;
            }
            ShellOkno.Commit();

            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual PrevodPoznamky(params __Usual[] args)
        {
            string cVeta;
            // Removes this year's notes for the first G_INDKS entry, except rows whose id_mcasti
            // equals G_ROK_LAST.
            cVeta = (string)("delete from Poznamka where a_rok='" + Global.Functions.G_ROK_LAST + "' and ks='" + Global.Functions.G_INDKS[0] + "' and id_mcasti<>" + Global.Functions.G_ROK_LAST);
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                ((VO.Window)Global.Functions.oInfoOkno).Hide();
                return false;
            }

            // The new tmst keeps the first 7 and the last 13 characters of the old value with
            // G_ROK_LAST placed between them, and a_rok becomes G_ROK_LAST; the other columns are
            // copied unchanged.
            cVeta = "insert into Poznamka select left(tmst,7)+'" + Global.Functions.G_ROK_LAST + "'+right(tmst,13),RODCIS,KS,POZN,POV_RODCIS,ID_MCASTI,'" + Global.Functions.G_ROK_LAST + "'";
            cVeta = cVeta + " from Poznamka where a_rok='" + Global.Functions.G_ROK_PREDCH + "'";
            cVeta = (string)(cVeta + (" and ks='" + Global.Functions.G_INDKS[0] + "'"));
            // Skips rodcis values that still have a row for this year with id_mcasti equal to
            // G_ROK_LAST, which are the rows the delete kept, so those notes are not duplicated.
            cVeta = cVeta + " and rodcis not in (select rodcis from poznamka where a_rok='" + Global.Functions.G_ROK_LAST + "' and id_mcasti=" + Global.Functions.G_ROK_LAST + ")";
            if (!ShellOkno.StmtExec(cVeta))
            {
                ShellOkno.Rollback();
                ((VO.Window)Global.Functions.oInfoOkno).Hide();
                return false;
            }
            // The delete and the insert are committed together, only after both succeed.
            ShellOkno.Commit();
            return true;
        }
    }
}
