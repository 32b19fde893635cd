/*
 * Connects the program to components reached by late-bound calls on a shared automation object.
 * These components cover version checks and updates, converting a file to UTF-8, sending a reply
 * or attaching a file through an Irsp object, and opening or fetching stored documents through a
 * Dms object. Most routines take Clipper-style argument arrays and read them by position with
 * GetClipperArg, so omitted trailing arguments arrive as NIL. Each reply object's ErrorCode is
 * checked before its result is used. Paths that change rows build SQL text with EscapeSqlLiteral,
 * run it through oShellOkno's StmtExec, then send commit on success or Rollback on failure.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using XSharp;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        #region Fetched Routines
        /// <summary>
        /// Forwards both paths to the VersionCheckRun method of the shared automation object and
        /// casts the reply to bool, so that reply must be a logical value.
        /// </summary>
        public static __Usual VersionCheckRun(string filePath, string directory)
        {
            bool result = (bool)RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "VersionCheckRun", filePath, directory);
            return result;
        }
        public static __Usual VersionCheckRun2(string updateFilePath, string directory)
        {
            string appPath;
            ISSAMO.ProgramModules.Common.VersionCheck poModul;
            // The incoming updateFilePath is replaced here, so the archive is always DaPUpdate.zip
            // inside directory; for example, directory C:\App gives C:\App\DaPUpdate.zip.
            updateFilePath = Path.Combine(directory, "DaPUpdate.zip");
            poModul = new ISSAMO.ProgramModules.Common.VersionCheck();

            // The running executable's full path is handed to RunUpdate together with directory
            // twice and the literal 3, and true is returned without looking at any outcome of
            // RunUpdate.
            appPath = Process.GetCurrentProcess().MainModule.FileName;
            poModul.RunUpdate(updateFilePath, directory, 3, appPath, directory);
            return true;
        }
        [XSharp.Internal.ClipperCallingConvention(new string[] { "psource", "pdestination" })]
        public static __Usual DownloadFenrevia(params __Usual[] x)
        {
            // Only reports through OZT and returns false; neither argument is read.
            OZT("DownloadFenrevia", "zápis vzoru z FTP do vzory zákazníka");
            return false;
        }
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pSubor_in", "pSubor_out" })]
        public static __Usual PrevodDoUTF8(params __Usual[] x)
        {
            __Usual pSubor_in = GetClipperArg(x, 0);
            __Usual pSubor_out = GetClipperArg(x, 1);
            __Usual voFile;
            __Usual result;
            // The converter object is created through the shared automation object, and its reply
            // carries ErrorCode and ErrorMessage.
            voFile = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.General.TFile");
            result = RT.Send(voFile, "Convert_File_ToUTF8", pSubor_in, pSubor_out);
            // Any nonzero ErrorCode counts as failure: the input path and the message go to OZT
            // and false is returned, so callers get either false or the whole reply object.
            if (RT.IVarGet(__Usual.ToObject(result), "ErrorCode") != 0)
            {
                OZT("Zdrojový súbor:" + pSubor_in, RT.IVarGet(__Usual.ToObject(result), "ErrorMessage"));
                return false;
            }
            else
            {
                return result;
            }
        }
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pID_Upvs", "pID_Zaznam", "ptmstdoklad", "pOdosliDoUpvs" })]
        public static __Usual OdosliDoUpvs(params __Usual[] x)
        {
            __Usual pID_Upvs = GetClipperArg(x, 0);
            __Usual pID_Zaznam = GetClipperArg(x, 1);
            __Usual ptmstdoklad = GetClipperArg(x, 2);
            __Usual oIRSP;
            __Usual poIRSP;
            string c_update_ot = "";
            // With G_IR_Work off, nothing is sent and only a debug trace is written, yet true is
            // returned just as on a successful send.
            if (!Global.Functions.G_IR_Work)
            {
                debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO + "/OdosliDoUpvs", "IRSP=NIE  R_ZAZNAM=29 Jan 2021 09:39:23:070", "Bez odoslania do UPVS");
                return true;
            }
            // A new Irsp object is created on every call, and the client and credentials must be
            // set on it before OdosliOdpoved is sent.
            oIRSP = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.Fenrevia.Irsp.Irsp");
            // activation parameters
            RT.Send(oIRSP, "VytvorKlienta", Global.Functions.GHttp_OPBK);
            // User name and password are read from the paramsam table under the codes
            // IRSP_DAP_MENO and IRSP_DAP_HESLO and trimmed before being passed.
            RT.Send(oIRSP, "NastavPrihlasovacieUdaje", Core.AllTrim((string)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='IRSP_DAP_MENO'")), Core.AllTrim((string)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='IRSP_DAP_HESLO'")));
            // Argument order differs from this method's own: the record id comes first, then the
            // UPVS id, then 0.
            poIRSP = RT.Send(oIRSP, "OdosliOdpoved", pID_Zaznam, pID_Upvs, 0);
            if (RT.IVarGet(__Usual.ToObject(poIRSP), "errorCode") != 0)
            {
                OZT("oIRSP:OdosliDoUpvs", RT.IVarGet(__Usual.ToObject(poIRSP), "errorMessage"));
                return false;
            }
            else
            {
                // After a successful send, the doklady row with the given tmst gets pov_rodcis=2;
                // quotes in the timestamp are doubled, so ab'c becomes ab''c inside the literal.
                c_update_ot = "update doklady set pov_rodcis=2 where tmst='" + EscapeSqlLiteral(RT.AsString(ptmstdoklad)) + "'";
                // A failed statement is rolled back and false is returned even though the reply
                // was already sent; success commits before the trace is written.
                if (!(bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", c_update_ot))
                {
                    RT.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
                    return false;
                }
                else
                {
                    RT.Send(new __Usual(Global.Functions.oShellOkno), "commit");
                }
                debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO + "/OdosliDoUpvs", "DOKLADY pov_rodcis:=2");
                return true;
            }
        }
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pID_ZAZNAM", "pStartFolder", "pOznam", "pMeta_name", "pMeta_version", "pNaOdoslanie" })]
        public static __Usual PripojPrilohu_IRSP(params __Usual[] x)
        {
            __Usual pID_ZAZNAM = GetClipperArg(x, 0);
            __Usual pStartFolder = GetClipperArg(x, 1);
            __Usual pOznam = GetClipperArg(x, 2);
            __Usual pMeta_name = GetClipperArg(x, 3);
            __Usual pMeta_version = GetClipperArg(x, 4);
            __Usual pNaOdoslanie = GetClipperArg(x, 5);
            __Usual oIRSP;
            __Usual pradok;
            int vid_dms;
            string c_update = "";
            string defaultUzivatel = "";
            // pNaOdoslanie defaults to false when omitted and is used only as the last argument to
            // PripojPrilohuKZaznamu.
            if (pNaOdoslanie == __Usual._NIL)
            {
                pNaOdoslanie = false;
            }
            // With G_THINK set, the file goes through WS_ZapisDoDMS instead of the Irsp object,
            // and the returned id, as trimmed text, becomes the result.
            if (Global.Functions.G_THINK)
            {
                debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO, "PripojPrilohu_IRSP", "pID_ZAZNAM:" + pID_ZAZNAM + " GEvcZaznamRok:" + Core.AllTrim(RT.Str(Global.Functions.GEvcZaznamRok)));
                // The reply is cast to int, and a value of -1 is reported through OZT.
                vid_dms = (int)WS_ZapisDoDMS("pošta", pID_ZAZNAM, Global.Functions.GEvcZaznamRok, Global.Functions.G_KOD_POSTA, pStartFolder, __Usual._NIL, "PripojPrilohu_IRSP");
                defaultUzivatel = Core.AllTrim(RT.Str(vid_dms));
                if (vid_dms == -1)
                {
                    OZT("PripojPrilohu_IRSP", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
                }
                //ak je subor xml tak sa nezapisuje do dms_metadata
                if (Core.At(".xml", Core.Lower((string)pStartFolder)) == 0)
                {
                    // This runs only when ".xml" occurs nowhere in the lowercased path, since At
                    // returns 0 when nothing is found; for example, scan.PDF updates the row while
                    // data.XML skips it.
                    c_update = "update " + Global.Functions.SQL_UCTZDROJ + ".dbo.dms_metadata set zar_uzivatel='" + EscapeSqlLiteral(Global.Functions.G_KOD_POSTA) + "' where id=" + defaultUzivatel;
                    if (!(bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", c_update))
                    {
                        RT.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
                        // If the update fails, the transaction is rolled back and an empty string
                        // is returned in place of the id.
                        return "";
                    }
                    else
                    {
                        RT.Send(new __Usual(Global.Functions.oShellOkno), "commit");
                    }
                }
                return defaultUzivatel;
            }
            else if (!Global.Functions.G_IR_Work)
            {
                // Without G_THINK and with G_IR_Work off, nothing is attached and the constant
                // DEF_PripojPrilohu_ID_DMS is returned in place of an id.
                debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO, "PripojPrilohu_IRSP", "IRSP=NIE " + DEF_PripojPrilohu_ID_DMS);
                return DEF_PripojPrilohu_ID_DMS;
            }
            // Uses the same setup sequence as OdosliDoUpvs: create the object, set the client, set
            // credentials from paramsam, then make the call.
            oIRSP = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.Fenrevia.Irsp.Irsp");
            // activation parameters
            RT.Send(oIRSP, "VytvorKlienta", Global.Functions.GHttp_OPBK);
            RT.Send(oIRSP, "NastavPrihlasovacieUdaje", Core.AllTrim((string)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='IRSP_DAP_MENO'")), Core.AllTrim((string)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='IRSP_DAP_HESLO'")));
            pradok = RT.Send(oIRSP, "PripojPrilohuKZaznamu", pID_ZAZNAM, pStartFolder, pMeta_name, pMeta_version, pNaOdoslanie);
            // A nonzero ErrorCode returns an empty string, the same failure value as the update
            // branches.
            if (RT.IVarGet(__Usual.ToObject(pradok), "ErrorCode") != 0)
            {
                OZT("PripojPrilohuKZaznamu", RT.IVarGet(__Usual.ToObject(pradok), "ErrorMessage"));
                return "";
            }
            else
            {
                // The info box is shown only when pOznam was passed and is true.
                if (pOznam != __Usual._NIL && (bool)pOznam)
                {
                    new InfoBox(__Usual._NIL, "PripojPrilohu", "Príloha " + pStartFolder + " bola pripojená ...").Show();
                }
                debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO, "PripojPrilohu_IRSP", "ID_ZAZNAM=" + pID_ZAZNAM + " StartFolder=" + pStartFolder + " " + RT.IVarGet(__Usual.ToObject(pradok), "result") + " aut.zápis do DMS");
                //ak je subor xml tak sa nezapisuje do dms_metadata
                if (Core.At(".xml", Core.Lower((string)pStartFolder)) == 0)
                {
                    // The reply's Result is placed unquoted as the dms_metadata row id, and the
                    // same value is what the method finally returns.
                    c_update = (string)("update " + Global.Functions.SQL_UCTZDROJ + ".dbo.dms_metadata set zar_uzivatel='" + EscapeSqlLiteral(Global.Functions.G_KOD_POSTA) + "' where id=" + RT.IVarGet(__Usual.ToObject(pradok), "Result"));
                    if (!(bool)RT.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", c_update))
                    {
                        RT.Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
                        return "";
                    }
                    else
                    {
                        RT.Send(new __Usual(Global.Functions.oShellOkno), "commit");
                    }
                }
                return RT.IVarGet(__Usual.ToObject(pradok), "result");
            }
        }
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pid_dms", "pVratSubor", "pNotifikacia", "pDorucenka", "pTalmelorDMS" })]
        public static __Usual WS_OtvorDMS(params __Usual[] x)
        {
            __Usual pid_dms = GetClipperArg(x, 0);
            __Usual pVratSubor = GetClipperArg(x, 1);
            __Usual pNotifikacia = GetClipperArg(x, 2);
            __Usual pDorucenka = GetClipperArg(x, 3);
            __Usual pTalmelorDMS = GetClipperArg(x, 4);
            __Usual oDms, presult;
            __Usual fileResult = __Usual._NIL;
            string cSubor = "";
            string filepath = "";
            // Omitted flags default to false, while a pDorucenka of true is rejected with a
            // warning and false before any Dms object is created.
            if (pVratSubor == __Usual._NIL)
            {
                pVratSubor = false;
            }
            if (pNotifikacia == __Usual._NIL)
            {
                pNotifikacia = false;
            }
            if (pDorucenka == __Usual._NIL)
            {
                pDorucenka = false;
            }
            else
            {
                if ((bool)pDorucenka)
                {
                    OZT("Upozornenie", "Parameter Dorucenka v WS_OtvorDMS nemôže byť true");
                    return false;
                }
            }
            if (pTalmelorDMS == __Usual._NIL)
            {
                pTalmelorDMS = false;
            }
            // There are three outcomes. Without pVratSubor, the document is opened and true is
            // returned. With pVratSubor and pNotifikacia, it is saved to G_TEMP_TALMELOR and a
            // path is returned. With pVratSubor alone, the result of VratSuborSMetadata is
            // returned.
            oDms = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.Fenrevia.Dms.Dms");
            if ((bool)pVratSubor)
            {
                if ((bool)pNotifikacia)
                {
                    RT.Send(oDms, "UlozSuborSMetadata", pid_dms, Global.Functions.G_TEMP_TALMELOR);
                    // The file name is looked up in DMS_METADATA.SUBOR_FS by id after saving, and
                    // with pTalmelorDMS only that bare name is returned.
                    cSubor = Core.AllTrim((string)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.DMS_METADATA", "SUBOR_FS", "ID=" + pid_dms));
                    if ((bool)pTalmelorDMS)
                    {
                        return cSubor;
                    }
                    // For example, folder C:\T and name a.pdf give C:\T\a.pdf; a missing file is
                    // only reported, and the path is still returned.
                    filepath = Global.Functions.G_TEMP_TALMELOR + "\\" + cSubor;
                    if (!Core.File(filepath))
                    {
                        OZT("Upozornenie", Global.Functions.G_TEMP_TALMELOR + "\\" + cSubor + " sa nenašiel");
                    }
                    return filepath;
                }
                else
                {
                    presult = RT.Send(oDms, "VratSuborSMetadata", pid_dms);
                    // On error, fileResult keeps its NIL start value, so callers receive NIL after
                    // the message.
                    if (RT.IVarGet(__Usual.ToObject(presult), "ErrorCode") == 0)
                    {
                        fileResult = RT.IVarGet(__Usual.ToObject(presult), "result");
                    }
                    else
                    {
                        OZT("Chyba", RT.IVarGet(__Usual.ToObject(presult), "errorMessage"));
                    }
                    return fileResult;
                }
            }
            else
            {
                // The reply of OtvorSuborSMetadata is not checked; true is returned regardless.
                RT.Send(oDms, "OtvorSuborSMetadata", pid_dms);
                return true;
            }
        }
        #endregion

        private static __Usual GetClipperArg(__Usual[] args, int index)
        {
            // Turns a null array or an index past the end into NIL; for example, two arguments
            // read at index 4 give NIL.
            return args != null && args.Length > index ? args[index] : __Usual._NIL;
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value can sit between quotes in SQL text, and
            // passes null through unchanged.
            return value == null ? value : value.Replace("'", "''");
        }
    }
}
