/*
 * Rebuilds the permanent table dbo.PesZverejnenieId from the rows of sub_ plus G_DBPES where
 * aktualny='A', and appends prefilled rows to ZostatkyZostava or ZostatkyZostava3060. Every write
 * is a SQL string sent to oShellOkno through "StmtExec", followed by "Commit" on success or
 * "Rollback" and a false return on failure. Reads use an SQLSelect on oSpojenie1, walked with EoF
 * and Skip. Both PesZverejnenieId builders drop and refill the same table, so calling either one
 * replaces what the other wrote. The insert helpers return the table's max por_cis after
 * committing.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;
#pragma warning disable RCS1036 // Remove unnecessary blank line.
#pragma warning disable RCS1163 // Unused parameter.

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Copies id, rodcis, porcis and znamka of every current row into a freshly created
        /// dbo.PesZverejnenieId, leaving pozn empty. It returns false on any failure, including an
        /// empty source, and NIL on success.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual VytvorPesZverejnenieId(params __Usual[] x)
        {
            string cSelect, cSelect1, cTable;

            cTable = "dbo.PesZverejnenieId"; // nie tempora table, aby to bolo normalne pre joiny
            cSelect = "drop table " + cTable;
            // The drop's result is not checked, so a missing table does not stop the create that
            // follows.
            Send(oShellOkno, "StmtExec", cSelect, false);

            cSelect = "create table " + cTable + " (";
            cSelect += "id int,";
            cSelect += "rodcis int,";
            cSelect += "porcis int,";
            cSelect += "znamka char(20),";
            cSelect += "pozn char(20)";
            cSelect += ")";
            // If the create fails, the function rolls back and returns false before any select
            // runs.
            if (!(bool)Send(oShellOkno, "StmtExec", cSelect))
            {
                Send(oShellOkno, "Rollback");
                return false;
            }
            Send(oShellOkno, "Commit");

            cSelect1 = "select ";
            cSelect1 += "id,rodcis,znamka,porcis,typ_majit,datumodhl";
            cSelect1 += " from sub_" + Global.Functions.G_DBPES;
            cSelect1 += " where aktualny='A'";
            cSelect1 += " order by rodcis,porcis,id";
            SQLSelect oSel = new SQLSelect(cSelect1, oSpojenie1);
            oSel.Execute();
            // On a select error, the query text is logged through OZT and false is returned.
            if (!(bool)ShowSelError_xide(false, false, oSel))
            {
                OZT("PesZverejnenieId-ShowSelError", cSelect1);
                return false;
            }
            // EoF and BoF both true means the select returned no rows. The table then stays
            // created but empty, and the call still returns false.
            if ((bool)oSel.EoF && (bool)oSel.BoF)
            {
                OZT("PesZverejnenieId-žiaden záznam", cSelect1);
                oSel.Close();
                return false;
            }
            else
            {
                while (!(bool)oSel.EoF)
                {
                    int nId = (int)oSel.FIELDGET(FieldNames._id);
                    int nRod = (int)oSel.FIELDGET(FieldNames._rodcis);
                    int nPor = (int)oSel.FIELDGET(FieldNames._porcis);
                    string cZnamka = AllTrim((string)oSel.FIELDGET(FieldNames._znamka));
                    // pozn sa nesplni na zaciatku

                    cSelect = "insert into " + cTable + " values (";
                    // Str pads numbers and AllTrim strips the padding. Example: id 15, rodcis 7,
                    // porcis 2 and znamka O'K build the statement values (15,7,2,'O''K','').
                    cSelect += AllTrim(Str(nId)) + ",";
                    cSelect += AllTrim(Str(nRod)) + ",";
                    cSelect += AllTrim(Str(nPor)) + ",";
                    cSelect += "'" + cZnamka.Replace("'", "''") + "','')";
                    // Each insert is committed on its own, so a failure partway through leaves the
                    // earlier rows in the table.
                    if (!(bool)Send(oShellOkno, "StmtExec", cSelect))
                    {
                        Send(oShellOkno, "Rollback");
                        return (false);
                    }
                    else Send(oShellOkno, "Commit");
                    // Skip is the loop's only advance, so removing it would loop forever on the
                    // first row.
                    oSel.Skip();
                }
                oSel.Close();
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// Like VytvorPesZverejnenieId, but it keeps one row per rodcis/porcis pair. It then
        /// deletes every pair that has any row with typ_majit "Vyradený" or a non-empty datumodhl.
        /// When passed, aVyradenyPes collects those pairs as well.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pStatistika", "aVyradenyPes" })]
        public static __Usual VytvorPesZverejnenieId_statistika(params __Usual[] x)
        {
            uint qq;
            string cSelect, cTable;
            SQLSelect oSel;
            int nId, nRod, nPor;
            __Array aHakOdoberatel;
            int porRodcis = -1, porPorcis = -1;
            int nArgs = x == null ? 0 : x.Length;
            __Usual pStatistika = nArgs >= 1 ? x[0] : __Usual._NIL;
            __Usual aVyradenyPes = nArgs >= 2 ? x[1] : __Usual._NIL;

            cTable = "dbo.PesZverejnenieId"; // nie tempora table, aby to bolo normalne pre joiny
            aHakOdoberatel = new __Array(new __Usual[0]);
            // A NIL pStatistika becomes false and is written back into x[0] if that slot exists,
            // so the caller's argument array sees the value.
            if (pStatistika == __Usual._NIL)
            {
                pStatistika = false; // ak je nil tak nic, teda prve volanie 
                if (nArgs >= 1)
                    x[0] = pStatistika;
            }

            cSelect = "drop table " + cTable;
            Send(oShellOkno, "StmtExec", cSelect, false);

            cSelect = "create table " + cTable + " (";
            cSelect += "id int,";
            cSelect += "rodcis int,";
            cSelect += "porcis int,";
            cSelect += "znamka char(20),";
            cSelect += "pozn char(20)";
            cSelect += ")";
            if (!(bool)Send(oShellOkno, "StmtExec", cSelect))
            {
                Send(oShellOkno, "Rollback");
                return false;
            }
            Send(oShellOkno, "Commit");

            cSelect = "select ";
            cSelect += "id,rodcis,znamka,porcis,typ_majit,datumodhl";
            cSelect += " from sub_" + Global.Functions.G_DBPES;
            cSelect += " where aktualny='A'";
            cSelect += " order by rodcis,porcis,id"; // ak to nie su desc, tak skipuju...
            // " desc" applies only to id, the last sort key, so rodcis and porcis stay ascending.
            // Within a pair the first row, which is the one kept, has the lowest id, or the
            // highest id with pStatistika. Example: pair 7/2 with ids 10 and 12 keeps 10, or 12
            // with desc.
            if ((bool)pStatistika)
                cSelect += " desc";
            oSel = new SQLSelect(cSelect, oSpojenie1);
            oSel.Execute();
            if (!(bool)ShowSelError_xide(false, false, oSel))
            {
                OZT("PesZverejnenieId-ShowSelError", cSelect);
                return false;
            }
            if ((bool)oSel.EoF && (bool)oSel.BoF)
            {
                OZT("PesZverejnenieId-žiaden záznam", cSelect);
                oSel.Close();
                return false;
            }
            else
            {
                while (!(bool)oSel.EoF)
                {
                    nId = (int)oSel.FIELDGET(FieldNames._id);
                    nRod = (int)oSel.FIELDGET(FieldNames._rodcis);
                    nPor = (int)oSel.FIELDGET(FieldNames._porcis);
                    string cZnamka = AllTrim((string)oSel.FIELDGET(FieldNames._znamka));
                    string cMajit = AllTrim((string)oSel.FIELDGET(FieldNames._typ_majit));
                    string cDatumOdhl = AllTrim((string)oSel.FIELDGET(FieldNames._datumodhl));
                    // pozn sa nesplni na zaciatku

                    if (cMajit == "Vyradený" || !Empty(cDatumOdhl))
                    {
                        // Flagging happens before the duplicate check, so a pair is added once per
                        // flagged row and can appear several times. aVyradenyPes must be an
                        // __Array when not NIL.
                        AAdd(aHakOdoberatel, new __Array(new __Usual[] { nRod, nPor }));
                        if (aVyradenyPes != __Usual._NIL)
                            AAdd((__Array)aVyradenyPes, new __Array(new __Usual[] { nRod, nPor }));
                    }
                    // The skip relies on the ordering by rodcis, porcis, which makes equal pairs
                    // adjacent. The -1 starting values make the first row always count as new.
                    if (nRod == porRodcis && nPor == porPorcis)
                    {
                        oSel.Skip();
                        continue;
                    }
                    porRodcis = nRod;
                    porPorcis = nPor;

                    cSelect = "insert into " + cTable + " values (";

                    cSelect += AllTrim(Str(nId)) + ",";
                    cSelect += AllTrim(Str(nRod)) + ",";
                    cSelect += AllTrim(Str(nPor)) + ",";
                    cSelect += "'" + cZnamka.Replace("'", "''") + "','')";

                    if (!(bool)Send(oShellOkno, "StmtExec", cSelect))
                    {
                        Send(oShellOkno, "Rollback");
                        return (false);
                    }
                    else Send(oShellOkno, "Commit");
                    oSel.Skip();
                }
                oSel.Close();
            }

            // qq is 1-based and indexes qq-1. The delete removes the pair's row whatever its id,
            // so a pair is dropped even when only a skipped row was flagged. Repeated entries
            // rerun a delete that affects nothing.
            for (qq = 1; qq <= ALen(aHakOdoberatel); qq++)
            {
                cSelect = "delete from " + cTable;
                // Example: entry {7,2} builds "delete from dbo.PesZverejnenieId where rodcis=7 and
                // porcis=2".
                cSelect += " where rodcis=" + AllTrim(Str(((__Array)aHakOdoberatel[(int)qq - 1])[0]));
                cSelect += " and porcis=" + AllTrim(Str(((__Array)aHakOdoberatel[(int)qq - 1])[1]));
                if (!(bool)Send(oShellOkno, "StmtExec", cSelect))
                {
                    Send(oShellOkno, "Rollback");
                    return (false);
                }
                else Send(oShellOkno, "Commit");
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// Inserts one row by position into ZostatkyZostava: an empty first column, then rodcis,
        /// rodcis1, poplatnik, ulica, rc_ico, and eight zeros. The value order must match the
        /// table's column order. prodcis1 is the fifth argument but fills the third column.
        /// </summary>
        [ClipperCallingConvention(new string[] { "prodcis", "ppoplatnik", "pulica", "prc_ico", "prodcis1" })]
        public static __Usual zOSTATKYZostavaInsertEmpty(params __Usual[] x)
        {
            int nArgs = x == null ? 0 : x.Length;
            __Usual rodcis = nArgs >= 1 ? x[0] : __Usual._NIL;        /* init value RODCIS                   */
            __Usual ppoplatnik = nArgs >= 2 ? x[1] : __Usual._NIL;    /* init value PPOPLATNIK               */
            __Usual pulica = nArgs >= 3 ? x[2] : __Usual._NIL;        /* init value ULICA                    */
            __Usual prc_ico = nArgs >= 4 ? x[3] : __Usual._NIL;       /* init value RC_ICO                   */
            __Usual prodcis1 = nArgs >= 5 ? x[4] : __Usual._NIL;      /* init value RODCIS1                  */
            string cInsert, cIdTable, cMaxPrc;

            /// INSERT #1
            cInsert = "insert into ZostatkyZostava values(";
            cInsert += "''";
            // NIL numeric arguments become 0 and NIL text arguments become ''. Text values are
            // cast to string and their single quotes are doubled.
            if (rodcis == __Usual._NIL)
                cInsert += ",0";
            else
                cInsert += "," + AllTrim(Str(rodcis));
            if (prodcis1 == __Usual._NIL)
                cInsert += ",0";
            else
                cInsert += "," + AllTrim(Str(prodcis1));
            if (ppoplatnik == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)ppoplatnik).Replace("'", "''") + "'";
            if (pulica == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)pulica).Replace("'", "''") + "'";
            if (prc_ico == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)prc_ico).Replace("'", "''") + "'";
            /// nuly
            cInsert += ",0";
            // These lines and the one above write the eight zero columns, which give 14 values in
            // total.
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ")";

            if (!(bool)Send(oShellOkno, "StmtExec", cInsert))
            {
                // On failure oInfoOkno is hidden before the rollback, and false is returned
                // instead of a number.
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return (false);
            }
            else
            {
                Send(oShellOkno, "Commit");
                cIdTable = "ZostatkyZostava";
                cMaxPrc = "max(por_cis) as por_cis";
                // SelectValueNumeric reads max(por_cis) over the whole table after the commit,
                // with no filter on the row just inserted.
                return (int)SelectValueNumeric(cIdTable, cMaxPrc);
            }
        }

        /// <summary>
        /// Same as zOSTATKYZostavaInsertEmpty, but it targets ZostatkyZostava3060 and writes seven
        /// zero columns, giving 13 values in total.
        /// </summary>
        [ClipperCallingConvention(new string[] { "prodcis", "ppoplatnik", "pulica", "prc_ico", "prodcis1" })]
        public static __Usual zOSTATKYZostavaInsertEmpty3060(params __Usual[] x)
        {
            int nArgs = x == null ? 0 : x.Length;
            __Usual rodcis = nArgs >= 1 ? x[0] : __Usual._NIL;        /* init value RODCIS                   */
            __Usual ppoplatnik = nArgs >= 2 ? x[1] : __Usual._NIL;    /* init value PPOPLATNIK               */
            __Usual pulica = nArgs >= 3 ? x[2] : __Usual._NIL;        /* init value ULICA                    */
            __Usual prc_ico = nArgs >= 4 ? x[3] : __Usual._NIL;       /* init value RC_ICO                   */
            __Usual prodcis1 = nArgs >= 5 ? x[4] : __Usual._NIL;      /* init value RODCIS1                  */
            string cInsert, cIdTable, cMaxPrc;

            /// INSERT #1
            cInsert = "insert into ZostatkyZostava3060 values(";
            cInsert += "''";
            if (rodcis == __Usual._NIL)
                cInsert += ",0";
            else
                cInsert += "," + AllTrim(Str(rodcis));
            if (prodcis1 == __Usual._NIL)
                cInsert += ",0";
            else
                cInsert += "," + AllTrim(Str(prodcis1));
            if (ppoplatnik == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)ppoplatnik).Replace("'", "''") + "'";
            if (pulica == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)pulica).Replace("'", "''") + "'";
            if (prc_ico == __Usual._NIL)
                cInsert += ",''";
            else
                cInsert += "," + "'" + ((string)prc_ico).Replace("'", "''") + "'";
            /// nuly
            cInsert += ",0";
            // These lines and the one above write the seven zero columns.
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ",0";
            cInsert += ")";

            if (!(bool)Send(oShellOkno, "StmtExec", cInsert))
            {
                oInfoOkno.Hide();
                Send(oShellOkno, "Rollback");
                return (false);
            }
            else
            {
                Send(oShellOkno, "Commit");
                cIdTable = "ZostatkyZostava3060";
                cMaxPrc = "max(por_cis) as por_cis";
                // Returns max(por_cis) of ZostatkyZostava3060, read after the commit.
                return (int)SelectValueNumeric(cIdTable, cMaxPrc);
            }
        }

    }
}
