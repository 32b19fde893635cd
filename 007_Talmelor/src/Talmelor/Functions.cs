/*
 * Three functions cut marked passages out of a text used to build XML submissions, and one
 * rebuilds the dbo.ZostavaUpvs report table in MS SQL. All three extraction functions follow the
 * same path. They unpack their Clipper-style arguments and load the text, either from the argument
 * itself or from a file. They then find start and end markers with 1-based positions and return
 * the text between them, or "" when a marker is missing. CreateZostavaUpvs first collects table
 * names from two lookup queries, then drops and recreates the report table, then copies rows from
 * each listed table with one INSERT and one commit per row. SqlQuoteEscape prepares every text
 * value placed in those INSERT statements.
 */
using System;
using XSharp;
using XSharp.Internal;

namespace TALMELOR
{
    public static partial class Functions
    {
        //
        //	 výber poučenia z txt "Poučenie" a do "30 dní" cez xmleditor - do xml podania
        //
        [ClipperCallingConvention(new string[] { "pnametxt", "pOdkialVolane", "pRange" })]
        public static __Usual VytvorPouceniePreXML(params __Usual[] args)
        {
            #region Local Variables
            // Arguments arrive as a params array, so any that are missing, or a null array, become
            // NIL rather than causing an index error.
            int argCount = args != null ? args.Length : 0;
            __Usual pnametxt = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual pOdkialVolane = argCount >= 2 ? args[1] : __Usual._NIL;
            __Usual pRange = argCount >= 3 ? args[2] : __Usual._NIL;
            string cueldata;
            string lvyberpouc;
            int lokud;
            int lokdo;
            #endregion
            try
            {
                cueldata = "";
                lvyberpouc = "";
                // A missing caller tag becomes "", so the debug log line below always gets a
                // string.
                if (__Usual.__InexactEquals(pOdkialVolane, __Usual._NIL))
                {
                    pOdkialVolane = "";
                }
                lvyberpouc = "";
                // When pRange is true, pnametxt holds the text itself and every character with
                // code 7 is removed from it. Otherwise pnametxt is a file name and its contents
                // are read below.
                if (__Usual.__InexactNotEquals(pRange, __Usual._NIL) && (bool)pRange)
                {
                    cueldata = (string)pnametxt;
                    cueldata = XSharp.RT.Functions.StrTran(cueldata, "\x0007", "");
                }
                else
                {
                    cueldata = XSharp.Core.Functions.MemoRead((string)pnametxt);         // file.txt
                }
                // At returns a 1-based position, or 0 when the keyword is absent. It searches a
                // lowercased copy, so "Poučenie" also matches. The end phrase "30 dní" is then
                // searched in the original text and is case-sensitive.
                lokud = (int)XSharp.Core.Functions.At("poučenie", XSharp.Core.Functions.Lower(cueldata));
                if (lokud > 0)
                {
                    // The keyword has 8 characters, so adding 7 points at its last letter. The
                    // substring below then starts 2 further on, one character past the keyword.
                    lokud = lokud + 7;
                    lokdo = (int)XSharp.Core.Functions.At3("30 dní", cueldata, (uint)lokud);
                    if (lokdo > 0)
                    {
                        lokdo = lokdo + 7;
                        // Trace: keyword at 10 and "30 dní" at 50 give lokud 17 and lokdo 57.
                        // SubStr then takes 38 characters from position 19, which is positions 19
                        // to 56. The result includes the whole end phrase and the one character
                        // after it.
                        lvyberpouc = XSharp.RT.Functions.SubStr(new __Usual[] { cueldata, lokud + 2, lokdo - lokud - 2 });
                    }
                }
                // The /Range or /Save label in the log comes from the global G_TXTPREXML_RANGE,
                // not from this call's pRange, so the two can disagree.
                UtilityFunctions.Functions.debugwrite(new __Usual[] { __Usual._NIL, (__Usual)"DEBUG_TLAČ", pOdkialVolane, (__Usual)"VytvorPouceniePreXML", (__Usual)(Global.Functions.G_TXTPREXML_RANGE ? "/Range " : "/Save ") + pnametxt + (__Usual)" Poučenie pre xml=" + (__Usual)lvyberpouc });
                // Returns "" when either the keyword or the end phrase is missing.
                return lvyberpouc;
            }
            // ASIGNOVANE PARAMETRI
            finally
            {
                // The possibly defaulted caller tag is written back into args[1], so a caller
                // passing by reference sees "" instead of NIL. Nothing is written when fewer than
                // two arguments were given.
                if (argCount >= 2)
                    args[1] = pOdkialVolane;
            }
        }

        //
        //	 výber box1 z prenetWELNOZO.txt pre XSHARP
        //
        [ClipperCallingConvention(new string[] { "pnametxt", "pOdkialVolane", "pRange" })]
        public static __Usual VytvorTxtPreXML(params __Usual[] args)
        {
            #region Local Variables
            // Argument unpacking and defaulting work the same way as in VytvorPouceniePreXML.
            int argCount = args != null ? args.Length : 0;
            __Usual pnametxt = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual pOdkialVolane = argCount >= 2 ? args[1] : __Usual._NIL;
            __Usual pRange = argCount >= 3 ? args[2] : __Usual._NIL;
            string cueldata;
            string lvyberbuf1;
            int lokud;
            int lokdo;
            #endregion
            try
            {
                cueldata = "";
                lvyberbuf1 = "";
                lvyberbuf1 = "";
                if (__Usual.__InexactEquals(pOdkialVolane, __Usual._NIL))
                {
                    pOdkialVolane = "";
                }
                // If pRange is true, the text is taken directly and characters with code 7 are
                // stripped; otherwise it is read from the file named by pnametxt.
                if (__Usual.__InexactNotEquals(pRange, __Usual._NIL) && (bool)pRange)
                {
                    cueldata = (string)pnametxt;
                    cueldata = XSharp.RT.Functions.StrTran(cueldata, "\x0007", "");
                }
                else
                {
                    cueldata = XSharp.Core.Functions.MemoRead((string)pnametxt);         // file.txt
                }
                // The first block is the text between "<<" and the first ">>" at or after it. If
                // there is no ">>", the buffer stays "".
                lokud = (int)XSharp.Core.Functions.At("<<", XSharp.Core.Functions.Lower(cueldata));
                if (lokud > 0)
                {
                    lokdo = (int)XSharp.Core.Functions.At3(">>", cueldata, (uint)lokud);
                    if (lokdo > 0)
                    {
                        // Starting 2 past "<<" skips the marker, and the length stops just before
                        // ">>". Example: "<<" at 5 and ">>" at 20 take 13 characters, positions 7
                        // to 19.
                        lvyberbuf1 = XSharp.RT.Functions.SubStr(new __Usual[] { cueldata, lokud + 2, lokdo - lokud - 2 });
                    }
                }
                // These removals and the collapsing of "A. dan" through "D. dan" into "dan" apply
                // only to the "<<" ">>" block. The "[[" and "((" blocks appended later are left
                // unchanged.
                lvyberbuf1 = XSharp.RT.Functions.StrTran(lvyberbuf1, "PayBySquare", "");
                lvyberbuf1 = XSharp.RT.Functions.StrTran(lvyberbuf1, "A. dan", "dan");
                lvyberbuf1 = XSharp.RT.Functions.StrTran(lvyberbuf1, "B. dan", "dan");
                lvyberbuf1 = XSharp.RT.Functions.StrTran(lvyberbuf1, "C. dan", "dan");
                lvyberbuf1 = XSharp.RT.Functions.StrTran(lvyberbuf1, "D. dan", "dan");
                // The debug line is written before the "[[" and "((" parts are appended, so it
                // shows only the first block.
                UtilityFunctions.Functions.debugwrite(new __Usual[] { __Usual._NIL, (__Usual)"DEBUG_TLAČ", pOdkialVolane, (__Usual)(" VytvorTxtPreXML " + (Global.Functions.G_TXTPREXML_RANGE ? "/Range " : "/Save ")), pnametxt + (__Usual)" buf1 pre xml=" + (__Usual)lvyberbuf1 });
                // Text between "[[" and "]]" is appended directly after the first block with no
                // separator. It uses the same 2-character offset rule.
                lokud = (int)XSharp.Core.Functions.At("[[", XSharp.Core.Functions.Lower(cueldata));
                if (lokud > 0)
                {
                    lokdo = (int)XSharp.Core.Functions.At3("]]", cueldata, (uint)lokud);
                    if (lokdo > 0)
                    {
                        lvyberbuf1 = lvyberbuf1 + XSharp.RT.Functions.SubStr(new __Usual[] { cueldata, lokud + 2, lokdo - lokud - 2 });
                    }

                    // Matched case-insensitively against both the login code and the INI code. OZT
                    // reports the marker and both positions even when "]]" was not found, in which
                    // case the end position shown is 0.
                    if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "welnozo") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_Z_INI), "welnozo"))
                    {
                        UtilityFunctions.Functions.OZT(new __Usual[] { "[[", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lokud)), XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lokdo)) });
                    }
                }
                // The "((" "))" block is appended last, so the returned order is always "<<"
                // block, then "[[" block, then "((" block.
                lokud = (int)XSharp.Core.Functions.At("((", XSharp.Core.Functions.Lower(cueldata));
                if (lokud > 0)
                {
                    lokdo = (int)XSharp.Core.Functions.At3("))", cueldata, (uint)lokud);
                    if (lokdo > 0)
                    {
                        lvyberbuf1 = lvyberbuf1 + XSharp.RT.Functions.SubStr(new __Usual[] { cueldata, lokud + 2, lokdo - lokud - 2 });
                    }

                    if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "welnozo") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_Z_INI), "welnozo"))
                    {
                        UtilityFunctions.Functions.OZT(new __Usual[] { "((", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lokud)), XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lokdo)) });
                    }
                }
                // When G_ASUS is set, the buffer is also saved to a fixed file. Range and file
                // modes use different names, and each call overwrites the earlier file of its
                // mode.
                if (Global.Functions.G_ASUS)
                {
                    if (__Usual.__InexactNotEquals(pRange, __Usual._NIL) && (bool)pRange)
                    {
                        XSharp.Core.Functions.MemoWrit("c:\\aaaa\\range_lbuf1.txt", lvyberbuf1);
                    }
                    else
                    {
                        XSharp.Core.Functions.MemoWrit("c:\\aaaa\\save_lbuf1.txt", lvyberbuf1);
                    }
                }
                // Returns "" only when none of the three marker pairs was found complete.
                return lvyberbuf1;
            }
            // ASIGNOVANE PARAMETRI
            finally
            {
                if (argCount >= 2)
                    args[1] = pOdkialVolane;
            }
        }

        //
        //	 výber Vec zatajené v buf1 z prenetWELNOZO.txt vo fcvoNahlNaOsob.prg
        //
        //  10.03.2018 rozšírenie na Range
        //
        [ClipperCallingConvention(new string[] { "pnametxt", "pOdkialVolane", "pRange" })]
        public static __Usual VytvorVecPreXML(params __Usual[] args)
        {
            #region Local Variables
            // Unpacking and the Range-or-file choice are the same as in the two functions above.
            int argCount = args != null ? args.Length : 0;
            __Usual pnametxt = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual pOdkialVolane = argCount >= 2 ? args[1] : __Usual._NIL;
            __Usual pRange = argCount >= 3 ? args[2] : __Usual._NIL;
            string cueldata;
            string lvyber;
            int lokud;
            int lokdo;
            #endregion
            try
            {
                cueldata = "";
                lvyber = "";
                lvyber = "";
                if (__Usual.__InexactEquals(pOdkialVolane, __Usual._NIL))
                {
                    pOdkialVolane = "";
                }
                if (__Usual.__InexactNotEquals(pRange, __Usual._NIL) && (bool)pRange)
                {
                    cueldata = (string)pnametxt;
                    cueldata = XSharp.RT.Functions.StrTran(cueldata, "\x0007", "");
                }
                else
                {
                    cueldata = XSharp.Core.Functions.MemoRead((string)pnametxt);         // file.txt
                }
                // The start keyword "vec:" is matched case-insensitively. The end marker "<<" is
                // the same marker that opens the first block in VytvorTxtPreXML.
                lokud = (int)XSharp.Core.Functions.At("vec:", XSharp.Core.Functions.Lower(cueldata));
                if (lokud > 0)
                {
                    // Adding the 4 characters of "vec:" moves to the character right after the
                    // colon, and the substring starts there.
                    lokud = lokud + 4;
                    lokdo = (int)XSharp.Core.Functions.At3("<<", cueldata, (uint)lokud);
                    if (lokdo > 0)
                    {
                        // The length stops two characters before "<<". Example: "vec:" at 1 and
                        // "<<" at 20 give lokud 5 and 13 characters, positions 5 to 17, so
                        // positions 18 and 19 are dropped.
                        lvyber = XSharp.RT.Functions.SubStr(new __Usual[] { cueldata, lokud, lokdo - lokud - 2 });
                    }
                }
                UtilityFunctions.Functions.debugwrite(new __Usual[] { __Usual._NIL, (__Usual)"DEBUG_TLAČ", pOdkialVolane, (__Usual)"VytvorVecPreXML", (__Usual)(Global.Functions.G_TXTPREXML_RANGE ? "/Range " : "/Save ") + pnametxt + (__Usual)" Vec pre xml=" + (__Usual)lvyber });
                // Returns "" unless both "vec:" and a later "<<" are present.
                return lvyber;
            }
            // ASIGNOVANE PARAMETRI
            finally
            {
                if (argCount >= 2)
                    args[1] = pOdkialVolane;
            }
        }

        //
        //                           DOĆASNÁ ZOSTAVA   PRE  ÚPVS
        //  - vznik databázy dbo.ZostavaUpvs vo formáte MSSQL
        //  - naplnenie novej tab. z tabuliek byt,stavby,formularbezrc,formbyrc,formstavby ...
        //
        [ClipperCallingConvention(new string[] { })]
        public static __Usual CreateZostavaUpvs(params __Usual[] args)
        {
            #region Local Variables
            string lcSelect;
            __Array naSubory;
            int nCntr;
            string lcSag;
            string lcRC;
            string lcId_GovIS;
            int lnRodcis;
            #endregion
            // naSubory collects the names of the tables to copy. Each name is a format code
            // followed by the year in G_ROK.
            lcSelect = "";
            naSubory = new __Array(new __Usual[0]);
            // Only formats whose typ_ws is non-empty for the current year are listed.
            lcSelect = "select format from cispristup where a_rok='" + Global.Functions.G_ROK + "' and len(typ_ws)>0";
            var oCurs = new VO.SQLSelect(lcSelect, Global.Functions.oSpojenie1);
            oCurs.Execute();
            // If this first query reports failure, the function returns before the report table is
            // touched.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oCurs }))
            {
                return __Usual._NIL;
            }
            if ((bool)((VO.DataServer)oCurs).BoF && (bool)((VO.DataServer)oCurs).EoF)
            {
                ((VO.DataServer)oCurs).Close();
            }
            else
            {
                while (!(bool)((VO.DataServer)oCurs).EoF)
                {
                    // Format codes are trimmed and lowercased. Three codes are renamed with a
                    // "sub_" prefix, so "pes" becomes "sub_pes" followed by G_ROK.
                    lcSag = XSharp.Core.Functions.Lower(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._format)));
                    if (XSharp.RT.Functions.__StringEquals(lcSag, "pes"))
                    {
                        lcSag = "sub_pes";
                    }
                    if (XSharp.RT.Functions.__StringEquals(lcSag, "autpred"))
                    {
                        lcSag = "sub_autpred";
                    }
                    if (XSharp.RT.Functions.__StringEquals(lcSag, "autnevyh"))
                    {
                        lcSag = "sub_autnevyh";
                    }
                    XSharp.RT.Functions.AAdd(naSubory, (__Usual)(lcSag + Global.Functions.G_ROK));
                    ((VO.DataServer)oCurs).Skip();
                }
            }
            ((VO.DataServer)oCurs).Close();

            // Formats from cispristup_opbk are only trimmed, not lowercased or renamed. A format
            // listed by both queries is copied twice.
            lcSelect = "select format from cispristup_opbk where a_rok='" + Global.Functions.G_ROK + "'";
            oCurs = new VO.SQLSelect(lcSelect, Global.Functions.oSpojenie1);
            oCurs.Execute();
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oCurs }))
            {
                return __Usual._NIL;
            }
            if ((bool)((VO.DataServer)oCurs).BoF && (bool)((VO.DataServer)oCurs).EoF)
            {
                ((VO.DataServer)oCurs).Close();
                // An empty result only shows a warning. The report is still built from the first
                // list.
                UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"Upozornenie", (__Usual)("CISPRISTUP_OPBK - Prázdny výber - zoznam bude obsahovať údaje ÚPVS iba pre formáty s nastaveným TYP_WS v CISPRISTUP pre rok " + Global.Functions.G_ROK) });
            }
            else
            {
                while (!(bool)((VO.DataServer)oCurs).EoF)
                {
                    XSharp.RT.Functions.AAdd(naSubory, (__Usual)(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._format)) + Global.Functions.G_ROK));
                    ((VO.DataServer)oCurs).Skip();
                }
            }
            ((VO.DataServer)oCurs).Close();

            // * DROP tabuľky  tlačovej zostavy UPVS

            lcSelect = "drop table dbo.ZostavaUpvs";
            // The DROP result is not checked, so the CREATE below still runs when the table does
            // not exist yet.
            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { (__Usual)lcSelect, (__Usual)false });

            // The column order here must match the order of values in the INSERT below, because
            // that INSERT names no columns.
            lcSelect = "create table dbo.ZostavaUpvs(";
            lcSelect = lcSelect + "rodcis int,rodcis1 int,priezvisko char(150),format char(20),typ_ws char(3), id_upvs char(30),popis_ws char(150)";
            lcSelect = lcSelect + ",DatumPodania char(10),CasPodania char(8),DatumPrevzatia char(10),DatumNotifikacie char(10)";
            lcSelect = lcSelect + ",RC char(12)";
            lcSelect = lcSelect + ",id_edesk char(50)";
            lcSelect = lcSelect + ")";
            // If the table cannot be created, the work is rolled back and the function stops
            // before copying any rows.
            if (!(bool)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { (__Usual)lcSelect }))
            {
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[] { });
                return __Usual._NIL;
            }
            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Commit", new __Usual[] { });

            // The loop counts from 1 up to Len. The C# array is 0-based, hence each naSubory[nCntr
            // - 1].
            for (nCntr = 1; nCntr <= (long)XSharp.RT.Functions.Len((__Usual)naSubory); nCntr += 1)
            {
                // *  INSERT tabuľky  tlačovej zostavy na Záznamník
                lcSelect = "select rodcis,priezvisko,typ_ws,id_upvs,popis_ws,DatumPodania,CasPodania,DatumPrevzatia,DatumNotifikacie";
                // For the three property tables the second person number is read from pov_rodcis
                // under the alias rodcis1. Every other table must have its own rodcis1 column.
                if ((__Usual.__InexactEquals(naSubory[nCntr - 1], "byt" + Global.Functions.G_ROK) || __Usual.__InexactEquals(naSubory[nCntr - 1], "stavby" + Global.Functions.G_ROK)) || __Usual.__InexactEquals(naSubory[nCntr - 1], "pozemky" + Global.Functions.G_ROK))
                {
                    lcSelect = lcSelect + ",pov_rodcis as rodcis1";
                }
                else
                {
                    lcSelect = lcSelect + ",rodcis1";
                }

                lcSelect = (string)(lcSelect + ((__Usual)"  from " + naSubory[nCntr - 1]));
                lcSelect = lcSelect + " where len(typ_ws)>0";
                oCurs = new VO.SQLSelect(lcSelect, Global.Functions.oSpojenie1);
                oCurs.Execute();
                // A table whose query fails is reported with its name and SQL and then skipped;
                // the remaining tables are still processed.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oCurs }))
                {
                    UtilityFunctions.Functions.OZT(new __Usual[] { naSubory[nCntr - 1], (__Usual)lcSelect });
                    continue;
                }
                if ((bool)((VO.DataServer)oCurs).BoF && (bool)((VO.DataServer)oCurs).EoF)
                {
                    ((VO.DataServer)oCurs).Close();
                }
                else
                {
                    while (!(bool)((VO.DataServer)oCurs).EoF)
                    {
                        lnRodcis = (int)((VO.DataServer)oCurs).FIELDGET(FieldNames._rodcis);
                        // RC is looked up in Evidpopl by the row's rodcis, with one extra query
                        // per row.
                        lcRC = (string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { "Evidpopl", "RC", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) });
                        // For the two listed G_VERSION values, datum_podania from Evidpopl is
                        // stored instead of IdGovis. Both end up in the id_edesk column.
                        if (!(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Obsanor") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")))
                        {
                            lcId_GovIS = (string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { "Evidpopl", "IdGovis", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) });
                        }
                        else
                        {
                            lcId_GovIS = (string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { "Evidpopl", "datum_podania", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) });
                        }
                        // The two person numbers are inserted unquoted as numbers. All other
                        // values are quoted after their apostrophes are doubled.
                        lcSelect = "insert into dbo.ZostavaUpvs values (";
                        lcSelect = lcSelect + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis));
                        lcSelect = lcSelect + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(((VO.DataServer)oCurs).FIELDGET(FieldNames._rodcis1)));
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._priezvisko))) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape((string)naSubory[nCntr - 1]) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._typ_ws)) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._id_upvs))) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._popis_ws))) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._datumpodania)) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._caspodania))) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._datumprevzatia)) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape((string)((VO.DataServer)oCurs).FIELDGET(FieldNames._datumnotifikacie)) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim(lcRC)) + "'";
                        lcSelect = lcSelect + ",'" + SqlQuoteEscape(XSharp.Core.Functions.AllTrim(lcId_GovIS)) + "'";
                        lcSelect = lcSelect + ")";
                        // Each row is committed on its own. If an insert fails, only that
                        // statement is rolled back and the function stops, so rows already
                        // inserted stay in the table.
                        if (!(bool)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { (__Usual)lcSelect }))
                        {
                            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback", new __Usual[] { });
                            return __Usual._NIL;
                        }
                        XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Commit", new __Usual[] { });

                        ((VO.DataServer)oCurs).Skip();
                    }
                    ((VO.DataServer)oCurs).Close();
                }
            }
            // Every path returns NIL. Success is visible only through the contents of
            // dbo.ZostavaUpvs.
            return __Usual._NIL;
        }

        // zdvojenie apostrofov pre textové hodnoty vkladané do SQL príkazu
        private static string SqlQuoteEscape(string value)
        {
            // A null value becomes "". Each apostrophe is doubled, so ab'c becomes ab''c and the
            // value stays inside its SQL quotes.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
