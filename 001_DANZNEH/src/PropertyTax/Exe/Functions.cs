/*
 * Applies schema changes to SQL tables and records progress in the samo table. It uses a shared
 * connection object, Global.Functions.oShellOkno, reached by late-bound calls to StmtExec,
 * Rollback and Commit. AlterTableAdd, AlterTableAlter and AlterTableDrop each read one row of the
 * target table only to test which columns exist. They then issue ALTER statements for each name in
 * parallel 1-based arrays, rolling back and returning false at the first failed statement. After
 * the loop, a positive alterpoc is written to the samo row whose rok equals G_ROK before a final
 * commit; UpdateAlterPoc does that write alone, and the remaining routines create tables, dispatch
 * by G_ROK and seed paramsamo rows.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.RT;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Adds each column named in pAName that the table lacks, with the type at the same index
        /// of pATyp. For a non-identity type it then fills every existing row with the raw SQL text
        /// from pAValue and tightens the column to NOT NULL, so the NOT NULL step never meets null
        /// values. Columns already present are skipped without error. Returns a logic: false when
        /// the probe query or any statement fails, true after the final commit.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "alterpoc", "pTable", "pAName", "pATyp", "pAValue" })]
        public static __Usual AlterTableAdd([CompilerGenerated] params __Usual[] args)
        {
            // Missing trailing arguments become NIL, so callers may pass fewer values than the
            // five named ones.
            __Usual alterpoc = args?.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pTable = args?.Length >= 2 ? args[1] : __Usual._NIL;
            __Usual pAName = args?.Length >= 3 ? args[2] : __Usual._NIL;
            __Usual pATyp = args?.Length >= 4 ? args[3] : __Usual._NIL;
            __Usual pAValue = args?.Length >= 5 ? args[4] : __Usual._NIL;
            string mSql = "";
            string mSelect = "";
            bool lOk;
            // Only one row is fetched; the result set is used for its column metadata, not its
            // data.
            mSelect = (string)("select TOP 1 * from " + pTable);
            VO.SQLSelect oSel = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(mSelect));
            // A null result means the probe query failed, such as for a table that does not exist;
            // the label and query text go to OZT and nothing is changed.
            if ((oSel == null))
            {
                Utilities.Functions.OZT("AlterTable", mSelect);
                return false;
            }
            uint i;
            // Index i is 1-based and each array is read at i - 1. An empty pAName skips the loop,
            // so only the alterpoc update and commit run. pATyp and pAValue must hold at least as
            // many elements as pAName.
            for (i = ((uint)(1)); i <= ((uint)(XSharp.RT.Functions.Len(pAName))); i += 1)
            {
                bool lNew = false;
                // FieldInfo returning NIL for the name is taken as meaning the column is absent.
                if (__Usual.__InexactEquals(oSel.FieldInfo(1, ((IIndexer)pAName)[(int)i - 1]), __Usual._NIL))
                {
                    lNew = true;
                }
                if (lNew)
                {
                    mSql = (string)("alter table " + pTable + " add " + ((IIndexer)pAName)[(int)i - 1] + " " + ((IIndexer)pATyp)[(int)i - 1]);
                    // StmtExec returns a logic; on false, the work done so far is rolled back and
                    // the method stops.
                    lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                    if (!lOk)
                    {
                        XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                        {
                        });
                        return false;
                    }
                    // At returns 0 when the substring is absent, and Lower makes the test
                    // case-insensitive. A type such as 'INT IDENTITY(1,1)' therefore skips the
                    // update and NOT NULL steps for that column.
                    if ((XSharp.Core.Functions.At("identity", XSharp.Core.Functions.Lower((string)(((IIndexer)pATyp)[(int)i - 1]))) != 0))
                    {
                        continue;
                    }
                    // pAValue is concatenated unquoted, so a text value must carry its own quotes:
                    // table t, name x and value 'N' give "update t set x='N'".
                    mSql = (string)("update " + pTable + " set " + ((IIndexer)pAName)[(int)i - 1] + "=" + ((IIndexer)pAValue)[(int)i - 1]);
                    lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                    if (!lOk)
                    {
                        XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                        {
                        });
                        return false;
                    }
                    // Repeats the type from pATyp with NOT NULL appended; this only works because
                    // the update above left no nulls.
                    mSql = (string)("alter table " + pTable + " alter column " + ((IIndexer)pAName)[(int)i - 1] + " " + ((IIndexer)pATyp)[(int)i - 1] + " NOT NULL");
                    lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                    if (!lOk)
                    {
                        XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                        {
                        });
                        return false;
                    }
                }
            }
            oSel.Close();
            // Only a positive alterpoc is recorded; zero or a negative value leaves samo
            // unchanged.
            if (alterpoc > 0)
            {
                // Str pads the number with leading spaces and AllTrim removes them, so alterpoc 7
                // yields "set alterpoc = 7".
                mSql = "update samo set alterpoc = " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(alterpoc)) + " where rok='" + Global.Functions.G_ROK + "'";
                lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                if (!lOk)
                {
                    XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                    {
                    });
                    return false;
                }
            }
            // The commit is issued after every column statement and the alterpoc update of this
            // call.
            XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
            {
            });
            return true;
        }

        /// <summary>
        /// Changes the type of each named column to the type at the same index of pATyp, always
        /// adding NOT NULL, so the column must hold no nulls. A name the table lacks stops the call
        /// with a warning through OZT and a false result. Unlike AlterTableAdd, a commit follows
        /// each successful column, so earlier columns stay changed when a later one fails.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "alterpoc", "pTable", "pAName", "pATyp" })]
        public static __Usual AlterTableAlter([CompilerGenerated] params __Usual[] args)
        {
            __Usual alterpoc = args?.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pTable = args?.Length >= 2 ? args[1] : __Usual._NIL;
            __Usual pAName = args?.Length >= 3 ? args[2] : __Usual._NIL;
            __Usual pATyp = args?.Length >= 4 ? args[3] : __Usual._NIL;
            string mSql = "";
            string mSelect = "";
            mSelect = (string)("select TOP 1 * from " + pTable);
            VO.SQLSelect oSel = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(mSelect));
            if ((oSel == null))
            {
                Utilities.Functions.OZT("AlterTable", mSelect);
                return false;
            }
            bool lOk;
            uint i;
            // Same 1-based walk over the parallel arrays as in AlterTableAdd; pATyp must be at
            // least as long as pAName.
            for (i = ((uint)(1)); i <= ((uint)(XSharp.RT.Functions.Len(pAName))); i += 1)
            {
                if (__Usual.__InexactEquals(oSel.FieldInfo(1, ((IIndexer)pAName)[(int)i - 1]), __Usual._NIL))
                {
                    // The message joins table and column with " - ", e.g. table t and column c
                    // give "t - c".
                    Utilities.Functions.OZT("Upozornenie - pole neexistuje", pTable + " - " + (((IIndexer)pAName)[(int)i - 1]));
                    oSel.Close();
                    return false;
                }
                mSql = (string)("alter table " + pTable + " alter column " + ((IIndexer)pAName)[(int)i - 1] + " " + ((IIndexer)pATyp)[(int)i - 1] + " NOT NULL");
                lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                if (!lOk)
                {
                    XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                    {
                    });
                    return false;
                }
                XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
                {
                });
            }
            oSel.Close();
            // Same alterpoc bookkeeping and final commit as in AlterTableAdd.
            if (alterpoc > 0)
            {
                mSql = "update samo set alterpoc = " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(alterpoc)) + " where rok='" + Global.Functions.G_ROK + "'";
                lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                if (!lOk)
                {
                    XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                    {
                    });
                    return false;
                }
            }
            XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
            {
            });
            return true;
        }

        /// <summary>
        /// Drops each named column the table has, committing after every drop. Names the table
        /// lacks do not stop the loop but turn the result false, while a failed drop rolls back and
        /// returns false at once. With names {a, b} where only b exists, b is dropped, alterpoc is
        /// still recorded, and the result is false.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "alterpoc", "pTable", "pAName" })]
        public static __Usual AlterTableDrop([CompilerGenerated] params __Usual[] args)
        {
            __Usual alterpoc = args?.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pTable = args?.Length >= 2 ? args[1] : __Usual._NIL;
            __Usual pAName = args?.Length >= 3 ? args[2] : __Usual._NIL;
            string mSql = "";
            string mSelect = "";
            mSelect = (string)("select TOP 1 * from " + pTable);
            VO.SQLSelect oSel = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(mSelect));
            bool lOk;
            // Starts true and only a missing column clears it; statement failures return directly
            // instead.
            bool ret = true;
            if ((oSel == null))
            {
                Utilities.Functions.OZT("AlterTable", mSelect);
                return false;
            }
            uint i;
            for (i = ((uint)(1)); i <= ((uint)(XSharp.RT.Functions.Len(pAName))); i += 1)
            {
                if (__Usual.__InexactEquals(oSel.FieldInfo(1, ((IIndexer)pAName)[(int)i - 1]), __Usual._NIL))
                {
                    ret = false;
                    continue;
                }
                mSql = (string)("alter table " + pTable + " drop column " + ((IIndexer)pAName)[(int)i - 1]);
                lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                if (!lOk)
                {
                    XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                    {
                    });
                    return false;
                }
                XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
                {
                });
            }
            oSel.Close();
            // The alterpoc update runs even when some names were missing.
            if (alterpoc > 0)
            {
                mSql = "update samo set alterpoc = " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(alterpoc)) + " where rok='" + Global.Functions.G_ROK + "'";
                lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
                if (!lOk)
                {
                    XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                    {
                    });
                    return false;
                }
            }
            XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
            {
            });
            return ret;
        }

        /// <summary>
        /// Writes pValue to the AlterPoc column of the samo row for G_ROK. It has no positive check
        /// like the alter routines, so zero is written as well. Returns false after a rollback if
        /// the statement fails.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pValue", "pCommit" })]
        public static __Usual UpdateAlterPoc([CompilerGenerated] params __Usual[] args)
        {
            __Usual pValue = args?.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual pCommit = args?.Length >= 2 ? args[1] : __Usual._NIL;
            string mSql = "";
            mSql = "update samo set AlterPoc=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pValue)) + " where rok='" + Global.Functions.G_ROK + "'";
            bool lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
            if (!lOk)
            {
                XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                {
                });
                return false;
            }
            // A NIL or true pCommit commits; only an explicit false leaves the update pending, so
            // the caller can commit it together with other statements. The NIL test comes first,
            // so the logic cast never sees NIL.
            if (__Usual.__InexactEquals(pCommit, __Usual._NIL) || (bool)pCommit)
            {
                XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
                {
                });
            }
            return true;
        }

        /// <summary>
        /// Creates the table odpady_zoznam followed by the G_ROK value (suffix X gives
        /// odpady_zoznamX), but only when sysobjects has no object of that name, so repeated calls
        /// do nothing. Unlike the alter routines it neither commits nor rolls back. It returns
        /// false only when the CREATE statement fails.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual CreateOdpadyZoznam([CompilerGenerated] params __Usual[] args)
        {
            string mSql = "";
            if (__Usual.__InexactEquals(Utilities.Functions.SelectPocet("sysobjects", "name='odpady_zoznam" + Global.Functions.G_ROK + "'"), 0))
            {
                mSql = "CREATE TABLE [dbo].[odpady_zoznam" + Global.Functions.G_ROK + "](";
                // idzoznam is an identity column; every other column is a nullable fixed-width
                // char.
                mSql += "[idzoznam] [int] IDENTITY(1,1) NOT null,";
                mSql += "\t[vla_tmst] [char](24) null,";
                mSql += "\t[priezv] [char](60) null,";
                mSql += "\t[meno] [char](60) null,";
                mSql += "\t[datnar] [char](10) null,";
                mSql += "\t[rc] [char](11) null,";
                mSql += "\t[ulica] [char](50) null,";
                mSql += "\t[poznamka] [char](100) null";
                mSql += ") ON [PRIMARY]";
                if (!(bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql })))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only builds and returns the CREATE TABLE text for priestupky_zostava as a string.
        /// Nothing is executed and no existence check is made; running the text is left to the
        /// caller.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual CreatePriestupkyZostava([CompilerGenerated] params __Usual[] args)
        {
            string mSql = "";
            mSql = "CREATE TABLE [dbo].[priestupky_zostava](";
            mSql += "[tmst] [char](24) NOT null,";
            mSql += "[RODCIS] [int] NOT null,";
            mSql += "[RODCIS1] [int] NOT null,";
            mSql += "[priezvisko] [char](45) NOT null,";
            mSql += "[KS] [char](10) NOT null,";
            mSql += "[PRAV] [char](3) NOT null,";
            mSql += "[DAVKA] [int] NOT null,";
            mSql += "[datnar] [char](10) NOT null,";
            mSql += "[typdoktot] [char](30) NOT null,";
            mSql += "[doktot] [char](20) NOT null,";
            mSql += "[miesto] [char](100) NOT null,";
            mSql += "[ulicap] [char](35) NOT null,";
            mSql += "[datpriest] [char](10) NOT null,";
            mSql += "[cas] [char](8) NOT null,";
            mSql += "[zakon] [char](100) NOT null,";
            mSql += "[popis] [char](250) NOT null,";
            mSql += "[vybavenie] [char](100) NOT null,";
            mSql += "[sankcia] [char](100) NOT null,";
            mSql += "[opatrenie] [char](100) NOT null,";
            mSql += "[organ] [char](100) NOT null,";
            mSql += "[sidlo] [char](100) NOT null,";
            mSql += "[datprej] [char](10) NOT null,";
            mSql += "[spz] [char](10) NOT null,";
            mSql += "[vozidlo] [char](20) NOT null,";
            mSql += "[cispredv] [char](20) NOT null,";
            mSql += "[vystavil] [char](60) NOT null,";
            mSql += "[evc] [char](10) NOT null,";
            // evc1 and seksuma are the only nullable columns before rc; every other column up to
            // poznamka is NOT NULL, so inserts must supply them.
            mSql += "[evc1] [numeric](14, 2) null,";
            mSql += "[ulozil] [char](60) NOT null,";
            mSql += "[seksuma] [numeric](14, 2) null,";
            mSql += "[sekvs] [char](20) NOT null,";
            mSql += "[sprava] [char](20) NOT null,";
            mSql += "[cisziad] [char](20) NOT null,";
            mSql += "[datziad] [char](20) NOT null,";
            mSql += "[chkmiesto] [char](3) NOT null,";
            mSql += "[chkbez] [char](3) NOT null,";
            mSql += "[chkspredv] [char](3) NOT null,";
            mSql += "[chkine] [char](3) NOT null,";
            mSql += "[datexek] [char](10) NOT null,";
            mSql += "[P_DAN] [numeric](14, 2) NOT null,";
            mSql += "[uhrp_dan] [numeric](14, 2) NOT null,";
            mSql += "[zvysp_dan] [numeric](14,2 ) NOT null,";
            mSql += "[spolu] [numeric](14, 2) NOT null,";
            mSql += "[cispredv1] [char](20) NOT null,";
            mSql += "[vystavil1] [char](60) NOT null,";
            mSql += "[poznamka] [char](150) NOT null,";
            mSql += "[rc] [char](12) null,";
            mSql += "[meno] [char](30) null,";
            mSql += "[titul] [char](20) null,";
            mSql += "[ulica] [char](100) null,";
            mSql += "[psc] [int] null,";
            mSql += "[mesto] [char](25) null";
            mSql += ") ON [PRIMARY]";
            return mSql;
        }

        /// <summary>
        /// Routes to the structure routine whose name ends with the current G_ROK value, passing
        /// pAlterPoc through. The cases are checked in turn, and the first match returns its result
        /// as a logic. A G_ROK value with no matching routine returns true with no changes.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pAlterPoc" })]
        public static __Usual DoplnStrukturuTabuliek([CompilerGenerated] params __Usual[] args)
        {
            __Usual pAlterPoc = args?.Length >= 1 ? args[0] : __Usual._NIL;
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2023"))
            {
                return (bool)DoplnStrukturuTabuliek2023(pAlterPoc);
            }
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2024"))
            {
                return (bool)DoplnStrukturuTabuliek2024(pAlterPoc);
            }
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2025"))
            {
                return (bool)DoplnStrukturuTabuliek2025(pAlterPoc);
            }
            return true;
        }

        /// <summary>
        /// Adds a paramsamo row for pkod under the current G_ROK unless one already exists, so a
        /// repeated call returns true without writing. The values go through SqlText and are
        /// inserted without a column list. pkod, phodnota, ppopis and then G_ROK must therefore
        /// follow the table's column order.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pkod", "phodnota", "ppopis" })]
        public static __Usual InsertIntoParamsamo([CompilerGenerated] params __Usual[] args)
        {
            __Usual pkod = args?.Length >= 1 ? args[0] : __Usual._NIL;
            __Usual phodnota = args?.Length >= 2 ? args[1] : __Usual._NIL;
            __Usual ppopis = args?.Length >= 3 ? args[2] : __Usual._NIL;
            string mSql = "";
            // The count filters on both a_rok and kod, so the same kod can have one row for each
            // G_ROK value.
            int m = (int)Utilities.Functions.SelectPocet("paramsamo", "a_rok='" + Global.Functions.G_ROK + "' and kod='" + SqlText(pkod) + "'");
            if ((m > 0))
            {
                return true;
            }
            mSql = (string)("insert into paramsamo values('" + SqlText(pkod) + "','" + SqlText(phodnota) + "','" + SqlText(ppopis) + "','" + (__Usual)Global.Functions.G_ROK + "')");
            bool lOk = (bool)(XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", new __Usual[] { mSql }));
            // A failed insert is rolled back; a successful one is committed at once.
            if (!lOk)
            {
                XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback", new __Usual[]
                {
                });
                return false;
            }
            XSharp.RT.Functions.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit", new __Usual[]
            {
            });
            return true;
        }

    }
}
