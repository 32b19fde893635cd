/*
 * Rebuilds a table of monthly figures for the report year, then passes the template name on to
 * Talmelor_cez_sql. MesacneUhrady2013 drops and recreates the table named by
 * G_Talmelor_cez_sql_File. One or two helper routines then accumulate totals and build a statement
 * in cSql through by-reference arguments, and that statement is executed. Each SQL step is
 * committed on success, while a failing create or final statement is rolled back and ends the run
 * with NIL. The global flags G_DANZNEHN and G_ROZDEL choose which helpers run.
 */
using System;
using XSharp;
using XSharp.Internal;
using static System.Math;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;
using static TALMELOR.Functions;

// globalne funkcie musia byt IN metody v publicej statickej clase s Using v hlavicke suboru
// a meno clasy sa singluje v references 
namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// MesacneUhrady2013() //
        /// </summary>
        [ClipperCallingConvention(new string[] { "pTalmelorVzor" })]
        static public __Usual MesacneUhrady2013(params __Usual[] x)
        {
            // PARAMETRE funkcie
            //      pTalmelorVzor   STRING    meno suboru vzoroveho dokumentu

            __Usual pTalmelorVzor = (x == null || x.Length < 1) ? __Usual._NIL : x[0];

            // Logs the call with the template name; a missing first argument was turned into NIL
            // just above, so this also runs when no arguments are given.
            MONITOR("**************MesacneUhrady2013(pTalmelorVzor)", pTalmelorVzor);

            // The progress dialog stays open through the SQL work and is closed only after the
            // final statement has committed.
            var dialog = new TestOznam(oShellOkno);
            dialog.Show();
            dialog.info("Mesačné úhrady", ReportYear);

            __Float pBu, pDn, pNu, pBSPu, pD311, pPu;
            __Float pBuCE, pDnCE, pNuCE, pBSPuCE, pD311CE, pPuCE;
            __Array aRocPolPeCE;

            // najskor zrus tabulku
            var cSql = "drop table " + G_Talmelor_cez_sql_File;
            // The result of the drop is not checked, so a table that does not exist yet does not
            // stop the run; the create that follows needs the name to be free.
            oShellOkno.StmtExec(cSql, false); // nemusi existovat

            // potom ju vytvor
            cSql = "create table " + G_Talmelor_cez_sql_File + " (";
            // Four leading text columns come first, then two blocks of 105 columns each: 15 groups
            // of 7, one group per month JAN to DEC plus SPR, BDR and SPO, all stored as char(12)
            // text.
            cSql += "datum char(10)";            // datum
            cSql += ",cas char(8)";
            cSql += ",rok char(4)";
            cSql += ",popl char(100)";

            cSql += ",CEJAN char(12),DAJAN char(12),NEJAN char(12),POJAN char(12),PEJAN char(12),URJAN char(12),DOJAN char(12)";
            cSql += ",CEFEB char(12),DAFEB char(12),NEFEB char(12),POFEB char(12),PEFEB char(12),URFEB char(12),DOFEB char(12)";
            cSql += ",CEMAR char(12),DAMAR char(12),NEMAR char(12),POMAR char(12),PEMAR char(12),URMAR char(12),DOMAR char(12)";
            cSql += ",CEAPR char(12),DAAPR char(12),NEAPR char(12),POAPR char(12),PEAPR char(12),URAPR char(12),DOAPR char(12)";
            cSql += ",CEMAJ char(12),DAMAJ char(12),NEMAJ char(12),POMAJ char(12),PEMAJ char(12),URMAJ char(12),DOMAJ char(12)";
            cSql += ",CEJUN char(12),DAJUN char(12),NEJUN char(12),POJUN char(12),PEJUN char(12),URJUN char(12),DOJUN char(12)";
            cSql += ",CEJUL char(12),DAJUL char(12),NEJUL char(12),POJUL char(12),PEJUL char(12),URJUL char(12),DOJUL char(12)";
            cSql += ",CEAUG char(12),DAAUG char(12),NEAUG char(12),POAUG char(12),PEAUG char(12),URAUG char(12),DOAUG char(12)";
            cSql += ",CESEP char(12),DASEP char(12),NESEP char(12),POSEP char(12),PESEP char(12),URSEP char(12),DOSEP char(12)";
            cSql += ",CEOKT char(12),DAOKT char(12),NEOKT char(12),POOKT char(12),PEOKT char(12),UROKT char(12),DOOKT char(12)";
            cSql += ",CENOV char(12),DANOV char(12),NENOV char(12),PONOV char(12),PENOV char(12),URNOV char(12),DONOV char(12)";
            cSql += ",CEDEC char(12),DADEC char(12),NEDEC char(12),PODEC char(12),PEDEC char(12),URDEC char(12),DODEC char(12)";
            cSql += ",CESPR char(12),DASPR char(12),NESPR char(12),POSPR char(12),PESPR char(12),URSPR char(12),DOSPR char(12)";
            cSql += ",CEBDR char(12),DABDR char(12),NEBDR char(12),POBDR char(12),PEBDR char(12),URBDR char(12),DOBDR char(12)";
            cSql += ",CESPO char(12),DASPO char(12),NESPO char(12),POSPO char(12),PESPO char(12),URSPO char(12),DOSPO char(12)";

            // The second block keeps the same 15 by 7 layout with other prefixes; the SPR group
            // uses BEZSPO, NBEZSPO and SPOSPO, and the SPO group uses C-prefixed names for those
            // three, so every column name stays distinct.
            cSql += ",BJAN char(12),SJAN char(12),PJAN char(12),BSPJAN char(12),BEZJAN char(12),NBEZJAN char(12),SPOJAN char(12)";
            cSql += ",BFEB char(12),SFEB char(12),PFEB char(12),BSPFEB char(12),BEZFEB char(12),NBEZFEB char(12),SPOFEB char(12)";
            cSql += ",BMAR char(12),SMAR char(12),PMAR char(12),BSPMAR char(12),BEZMAR char(12),NBEZMAR char(12),SPOMAR char(12)";
            cSql += ",BAPR char(12),SAPR char(12),PAPR char(12),BSPAPR char(12),BEZAPR char(12),NBEZAPR char(12),SPOAPR char(12)";
            cSql += ",BMAJ char(12),SMAJ char(12),PMAJ char(12),BSPMAJ char(12),BEZMAJ char(12),NBEZMAJ char(12),SPOMAJ char(12)";
            cSql += ",BJUN char(12),SJUN char(12),PJUN char(12),BSPJUN char(12),BEZJUN char(12),NBEZJUN char(12),SPOJUN char(12)";
            cSql += ",BJUL char(12),SJUL char(12),PJUL char(12),BSPJUL char(12),BEZJUL char(12),NBEZJUL char(12),SPOJUL char(12)";
            cSql += ",BAUG char(12),SAUG char(12),PAUG char(12),BSPAUG char(12),BEZAUG char(12),NBEZAUG char(12),SPOAUG char(12)";
            cSql += ",BSEP char(12),SSEP char(12),PSEP char(12),BSPSEP char(12),BEZSEP char(12),NBEZSEP char(12),SPOSEP char(12)";
            cSql += ",BOKT char(12),SOKT char(12),POKT char(12),BSPOKT char(12),BEZOKT char(12),NBEZOKT char(12),SPOOKT char(12)";
            cSql += ",BNOV char(12),SNOV char(12),PNOV char(12),BSPNOV char(12),BEZNOV char(12),NBEZNOV char(12),SPONOV char(12)";
            cSql += ",BDEC char(12),SDEC char(12),PDEC char(12),BSPDEC char(12),BEZDEC char(12),NBEZDEC char(12),SPODEC char(12)";
            cSql += ",BSPR char(12),SSPR char(12),PSPR char(12),BSPSPR char(12),BEZSPO char(12),NBEZSPO char(12),SPOSPO char(12)";
            cSql += ",BBDR char(12),SBDR char(12),PBDR char(12),BSPBDR char(12),BEZBDR char(12),NBEZBDR char(12),SPOBDR char(12)";
            cSql += ",BSPO char(12),SSPO char(12),PSPO char(12),BSPSPO char(12),CBEZSPO char(12),CNBEZSPO char(12),CSPOSPO char(12)";

            // The server numbers the rows itself through the identity column.
            cSql += ", id_wordsql int identity"; //primery kluc
            cSql += ")";

            // A failed create rolls back and returns NIL before any figures are gathered.
            if (!(bool)oShellOkno.StmtExec(cSql))
            {
                oShellOkno.Rollback();
                return __Usual._NIL;
            }
            else
                oShellOkno.Commit();

            // cSql is reused and emptied here, so the first helper starts from an empty string;
            // all twelve totals start at zero and aRocPolPeCE starts empty.
            cSql = "";
            pBu = 0;
            pDn = 0;
            pNu = 0;
            pBSPu = 0;
            pD311 = 0;
            pPu = 0;
            pBuCE = 0;
            pDnCE = 0;
            pNuCE = 0;
            pBSPuCE = 0;
            pD311CE = 0;
            pPuCE = 0;
            aRocPolPeCE = new __Array { };

            // parametre sa odovzdavaju odkazom, po volani sa hodnoty prevezmu spat
            void CallWithRefs(Action<__Usual[]> function)
            {
                // Each of the 14 locals is wrapped as a by-reference usual in a fixed order: cSql
                // first, then the six plain totals, aRocPolPeCE, then the six CE totals. The
                // copies after the call read back the same positions, so this order must match the
                // helper's parameter list.
                var args = new __Usual[]
                {
                    new __Usual((__Usual)cSql, true),
                    new __Usual((__Usual)pBu, true),
                    new __Usual((__Usual)pDn, true),
                    new __Usual((__Usual)pNu, true),
                    new __Usual((__Usual)pBSPu, true),
                    new __Usual((__Usual)pD311, true),
                    new __Usual((__Usual)pPu, true),
                    new __Usual((__Usual)aRocPolPeCE, true),
                    new __Usual((__Usual)pBuCE, true),
                    new __Usual((__Usual)pDnCE, true),
                    new __Usual((__Usual)pNuCE, true),
                    new __Usual((__Usual)pBSPuCE, true),
                    new __Usual((__Usual)pD311CE, true),
                    new __Usual((__Usual)pPuCE, true)
                };
                // After the call the possibly changed values are copied back into the locals, so a
                // second helper call continues from the first one's cSql and totals.
                function(args);
                cSql = (string)args[0];
                pBu = (__Float)args[1];
                pDn = (__Float)args[2];
                pNu = (__Float)args[3];
                pBSPu = (__Float)args[4];
                pD311 = (__Float)args[5];
                pPu = (__Float)args[6];
                aRocPolPeCE = (__Array)args[7];
                pBuCE = (__Float)args[8];
                pDnCE = (__Float)args[9];
                pNuCE = (__Float)args[10];
                pBSPuCE = (__Float)args[11];
                pD311CE = (__Float)args[12];
                pPuCE = (__Float)args[13];
            }

            // Exactly one of the two base helpers runs, chosen by G_DANZNEHN.
            if (G_DANZNEHN)
            {
                CallWithRefs(args => MesacneUhrady2013_bezBSP_DANZNEH(args));
            }
            else
            {
                CallWithRefs(args => MesacneUhrady2013_bezBSP(args));
            }

            //ATTENTION - v wordsql4 vsetky sql int polia maju byt definovane float type
            if (G_DANZNEHN && G_ROZDEL == 2) //ak je prijemca 2x iba cez mesačnú úhradu
            {
                // At returns the 1-based position of the substring, or 0 when it is absent;
                // lowering the template name makes the match case-insensitive, so a name ending in
                // MesUhr1.DOC also matches.
                if (At("mesuhr1.doc", Lower((string)pTalmelorVzor)) != 0)
                {
                    // Appends 15 lines of 7 zero strings, 105 values, as many as the second column
                    // block has, then closes the parenthesis instead of calling
                    // MesacneUhrady2013_BSP.
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ",'0','0','0','0','0','0','0'";
                    cSql += ")";
                }
                else
                    CallWithRefs(args => MesacneUhrady2013_BSP(args));
            }

            // Executes whatever statement the helpers and the branch above left in cSql; when
            // G_DANZNEHN is false or G_ROZDEL is not 2, that is the first helper's cSql unchanged.
            if (!(bool)oShellOkno.StmtExec(cSql))
            {
                oShellOkno.Rollback();
                return __Usual._NIL;
            }
            else
                oShellOkno.Commit();

            // Reached only after the final statement has committed, before the template step
            // starts.
            dialog.EndWindow();

            // Passes the original template argument on once the table has been rebuilt and
            // committed.
            Talmelor_cez_sql(pTalmelorVzor);

            return __Usual._NIL;
        }
    }
}
