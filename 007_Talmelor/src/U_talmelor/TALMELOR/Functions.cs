/*
 * Runs a Word mail merge from a template and then files, prints, e-mails or registers the merged
 * document, depending on many global flags and the positional arguments. RunWordSQL_posta
 * validates the template and macro name, opens the merge source (an SQL select or a temporary
 * dbf), merges either one record or a range of records, and then takes one of two filing paths
 * depending on whether DMS goes through SQL. Local helper functions share the method's locals (the
 * current document, the file name, the record id, texts), so they must run only after the values
 * they read are set. Some Word document state is global, through the active document, the template
 * object and the application object. In the finally block, the automation flag, e-mail flag and
 * end flag are written back into the caller's argument array.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using XSharp;
using Word = Microsoft.Office.Interop.Word;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Positions in this name list match the indexes passed to Parameter below, and the finally
        /// block uses the same positions when it writes values back into the argument array.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pTalmelorProgram", "pTalmelorVzor", "pMakro", "pAutoTalmelor", "pPocKopii", "pEmail", "pKoniec", "pPocetViet", "pTmstDoklad", "oApp", "oDocs", "oVzor", "lvzor", "lvzor1", "ldocx", "ptypsuboru" })]
        public static unsafe __Usual RunWordSQL_posta([CompilerGenerated] params __Usual[] x)
        {
            // A null argument array counts as zero arguments, so every Parameter call then yields
            // NIL instead of throwing.
            var nPocetParametrov = x == null ? 0 : x.Length;
            // Any index at or past the supplied count returns NIL, which lets callers omit
            // trailing arguments.
            __Usual Parameter(int nIndex) => nIndex < nPocetParametrov ? x[nIndex] : __Usual._NIL;

            var pTalmelorVzor = Parameter(1);
            var pMakro = Parameter(2);
            var pAutoTalmelor = Parameter(3);
            var pPocKopii = Parameter(4);
            var pEmail = Parameter(5);
            var pKoniec = Parameter(6);
            var pPocetViet = Parameter(7);
            var pTmstDoklad = Parameter(8);
            var lvzor = Parameter(12);
            var lvzor1 = Parameter(13);
            var ldocx = Parameter(14);
            var ptypsuboru = Parameter(15);

            // Holds native strings allocated for the ShellExecute call; they are released in the
            // finally block whichever way the method exits.
            var pszList = new List<System.IntPtr>();
            var cIdZaznam = "";
            var cAdresar = "";
            var cNazovSuboru = "";
            var nazovFileWord = "";
            var cVecZaznamu = "";
            var cText = "";
            var cPoucenie = "";
            var cVec = "";
            var nIdDms = 0;
            var nIdPriloha = 0;
            // Defaults to one copy and is overwritten only when the caller supplies a copy count.
            var nPocKopii = 1;
            var cPocKopii = "";
            Word.Document oDokument = null;
            string cTempAdresar;
            bool lCprnt, lDocDoPDF, lDvePrilohy;

            // Every debug entry goes under the same category and method name, so only the step
            // label and message vary.
            void ZapisDebug(__Usual cKrok, __Usual cSprava) =>
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", "RunWordSQL_posta", cKrok, cSprava);

            // Doubles single quotes so a value can be embedded in a quoted SQL literal; null
            // passes through as null.
            string Quote(string cHodnota) => cHodnota?.Replace("'", "''");

            // Reads the active document fresh on every call, so after a merge or a reopen it
            // returns whichever document Word currently has in front.
            Word.Document AktivnyDokument() => Global.Functions.G_oApp.ActiveDocument;

            void UlozDokument(Word.Document oDok, string cSubor)
            {
                // The format follows the extension argument: ".docx" saves as the XML document
                // format, and any other value saves in the older binary Word format.
                if (__Usual.__InexactEquals(ldocx, ".docx"))
                    oDok.SaveAs(cSubor, Word.WdSaveFormat.wdFormatXMLDocument);
                else
                    oDok.SaveAs(cSubor, Word.WdSaveFormat.wdFormatDocument);
            }

            void Tlacit()
            {
                // Uses nPocKopii, so the copy count must already be resolved before this helper is
                // called.
                oDokument.PrintOut(false, false, Word.WdPrintOutRange.wdPrintAllDocument,
                    Item: Word.WdPrintOutItem.wdPrintDocumentContent, Copies: nPocKopii,
                    PageType: Word.WdPrintOutPages.wdPrintAllPages, PrintToFile: false, Collate: true,
                    ManualDuplexPrint: false);
            }

            // Builds the output file name from globals plus the extension argument; the yearly
            // record number is passed through rightJustify with width 7 and fill "0" before the
            // extension is appended.
            string NazovSuboru()
            {
                // For this installation name, the file name also carries the document type, the
                // surname with dots removed and commas turned into underscores, and the name from
                // ZistiNazovKS with spaces turned into underscores.
                if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix"))
                {
                    var cNazovKS = (string)ZistiNazovKS();
                    cNazovKS = XSharp.RT.Functions.StrTran(cNazovKS, " ", "_");
                    var cPriezvisko = XSharp.RT.Functions.StrTran(Global.Functions.G_PRIEZV, ".", "");
                    cPriezvisko = XSharp.RT.Functions.StrTran(cPriezvisko, ",", "_");
                    return (string)(Global.Functions.G_TALMELOR_DRUHDOKL + "_" + cPriezvisko + "_" + cNazovKS + "_" +
                                    Global.Functions.G_POSTA_DENNIK + Global.Functions.G_ROK +
                                    UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.GEvcZaznamRok)), 7, "0") +
                                    ldocx);
                }

                // Every other installation prefixes the name with the lvzor1 argument instead.
                return (string)(lvzor1 + "_" + Global.Functions.G_POSTA_DENNIK + Global.Functions.G_ROK +
                                UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.GEvcZaznamRok)), 7, "0") +
                                ldocx);
            }

            // Fills cText, cPoucenie and cVec from the merged document; oDokument must already
            // point at it.
            void PripravTexty()
            {
                // Depending on whether the library date global is on or after a fixed cut-off, the
                // text comes either from an OLE automation call or directly from the active
                // document's full character range.
                if (Global.Functions.GDatumVS2012lib >= XSharp.RT.Functions.CToD("12.10.2023"))
                    cText = (string)XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectFenrevia, "Word_GetDocumentText", (object)oDokument);
                else
                    cText = AktivnyDokument().Range(0, AktivnyDokument().Characters.Count).Text;
                // A period is appended and then every ".." pair becomes ".", so a text that
                // already ends in a period does not end up with two.
                cText = (string)(VytvorTxtPreXML(cText, "RunWordSQL_posta", true) + ".");
                cText = XSharp.RT.Functions.StrTran(cText, "..", ".");
                cPoucenie = (string)VytvorPouceniePreXML(cText, "RunWordSQL_posta", true);
                cVec = (string)VytvorVecPreXML(cText, "RunWordSQL_posta", true);
            }

            // Looks up the subject column of the record identified by cIdZaznam, so cIdZaznam must
            // be set first.
            string VecZaznamu() =>
                (string)UtilityFunctions.Functions.SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "vec",
                    "ID_ZAZNAM='" + Quote(cIdZaznam) + "'");

            // Registers a file in DMS under the current record id and yearly number; callers treat
            // -1 as a failure and a positive value as the DMS id.
            int ZapisDoDMS(string cSubor) =>
                (int)UtilityFunctions.Functions.WS_ZapisDoDMS("pošta", cIdZaznam, Global.Functions.GEvcZaznamRok,
                    Global.Functions.G_KOD_POSTA, cSubor, __Usual._NIL, "RunWordSQL_posta");

            // Stores the given id as kodobalka on the document row matched by the timestamp
            // argument. It commits on success, and on failure it rolls back and returns false,
            // which makes the caller return false at once.
            bool ZapisKodObalka(int nId)
            {
                var cSql = "update doklady set kodobalka='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nId)) +
                           "' where tmst='" + Quote(XSharp.RT.Functions.AsString(pTmstDoklad)) + "'";
                if (!(bool)XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "StmtExec", cSql))
                {
                    XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "Rollback");
                    return false;
                }

                XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "commit");
                return true;
            }

            try
            {
                // The PDF flags start from the globals and are narrowed below; later branches read
                // only these local copies.
                lDocDoPDF = Global.Functions.G_DocDoPDF;
                lDvePrilohy = Global.Functions.G_DocDoPDF_dve_prilohy;
                // Slot 0 of the UPVS array marks the UPVS case; outside it, two block flags can
                // switch PDF output and the second attachment off.
                if (!(bool)Global.Functions.aTalmelorOknoUpvs[0]) // nie je to Upvs
                {
                    if (Global.Functions.G_Blokuj_DocDoPDF_talmelor_bez_upvs)
                    {
                        lDocDoPDF = false;
                    }

                    if (Global.Functions.G_Blokuj_DocDoPDF_dve_prilohy_talmelor_bez_upvs)
                    {
                        lDvePrilohy = false;
                    }
                }

                // A second attachment exists only alongside PDF output, so without PDF it is
                // always turned off.
                if (!lDocDoPDF)
                {
                    lDvePrilohy = false;
                }

                // lCprnt is false when the caller location contains "jedn.tlač" and true
                // otherwise. It is computed here because G_TALMELOR_MIESTO is overwritten later in
                // the single-record path.
                var lCprnt_1 = XSharp.Core.Functions.At("jedn.tlač", Global.Functions.G_TALMELOR_MIESTO) != 0;
                if (lCprnt_1)
                {
                    lCprnt = false;
                }
                else
                {
                    lCprnt = true;
                }

                Global.Functions.GPoslednyRunWord = "RunWordSQL_posta";
                // NIL flags become false so the later (bool) casts and the write-back in the
                // finally block see real logical values.
                if (__Usual.__InexactEquals(pAutoTalmelor, __Usual._NIL))
                    pAutoTalmelor = false;
                if (__Usual.__InexactEquals(pEmail, __Usual._NIL))
                    pEmail = false;
                if (__Usual.__InexactEquals(pKoniec, __Usual._NIL))
                    pKoniec = false;
                // Example: no copy count gives nPocKopii 1 and cPocKopii "1"; a supplied 3 gives 3
                // and "3".
                if (__Usual.__InexactEquals(pPocKopii, __Usual._NIL))
                    nPocKopii = 1;
                else
                    nPocKopii = (int)pPocKopii;
                cPocKopii = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPocKopii));

                // The helper temp directory is preferred and the report temp directory is the
                // fallback; only the dbf merge source reads it.
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_TEMP_HRM))
                    cTempAdresar = Global.Functions.G_TEMP_HRM;
                else
                    cTempAdresar = Global.Functions.G_TEMP_RPT;

                // A missing template stops the run with a message and a false result, before Word
                // is touched.
                if (!XSharp.Core.Functions.File((string)pTalmelorVzor))
                {
                    UtilityFunctions.Functions.OZT("RunWordSQL_posta", "Vzor " + pTalmelorVzor + " neexistuje");
                    return false;
                }

                // The inexact comparison is what lets "TalmelorHromadna_sql" through as well, as
                // the message text states.
                if (!__Usual.__InexactEquals(pMakro, "TalmelorHromadna"))
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "RunWordSQL je iba pre makro TalmelorHromadna a TalmelorHromadna_sql");
                    return false;
                }

                // The SQL source is used when the global switch is on or the file type argument is
                // "sql" in any case. The connection string takes the DSN from the connection
                // object and picks either the owner credentials or the application code with the
                // connection's password.
                if (Global.Functions.G_Talmelor_cez_SQL || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)ptypsuboru), "sql"))
                {
                    var cPripojenie = (string)("dsn=" + XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "DataSource") +
                                               ";database=" + Global.Functions.SQL_DATABAZA);
                    if (Global.Functions.GFenreviaOwner)
                    {
                        cPripojenie = cPripojenie + ";UID=" + Global.Functions.GFenreviaUser;
                        cPripojenie = cPripojenie + ";PWD=" + Global.Functions.GFenreviaPassword;
                    }
                    else
                    {
                        cPripojenie = cPripojenie + ";UID=" + Global.Functions.SQL_KOD;
                        cPripojenie = (string)(cPripojenie + (";PWD=" + XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "Password")));
                    }

                    // Rows are read in id_wordsql order so that merge record numbers follow that
                    // column.
                    var cSelect = "select * from " + Global.Functions.G_Talmelor_cez_sql_File;
                    cSelect = cSelect + " order by id_wordsql";
                    AktivnyDokument().MailMerge.OpenDataSource("", Connection: cPripojenie, SQLStatement: cSelect,
                        SubType: Word.WdMergeSubType.wdMergeSubTypeWord2000);
                }
                else
                {
                    // Otherwise the template merges from HRMTLAC.dbf in the chosen temp directory.
                    XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(Global.Functions.G_oVzor, "MailMerge"), "OpenDataSource",
                        cTempAdresar + "\\HRMTLAC.dbf");
                }

                // With more than one record requested, records 1 through pPocetViet merge into one
                // new document. That document is saved in the Talmelor temp directory under the
                // lvzor name, and all DMS handling is skipped, so control goes straight to the
                // final print section.
                if (pPocetViet > 1)
                {
                    var oMailMerge = XSharp.RT.Functions.IVarGet(Global.Functions.G_oVzor, "MailMerge");
                    XSharp.RT.Functions.IVarPut(__Usual.ToObject(oMailMerge), "Destination", (int)Word.WdMailMergeDestination.wdSendToNewDocument);
                    var oZdroj = __Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oMailMerge), "DataSource"));
                    XSharp.RT.Functions.IVarPut(oZdroj, "FirstRecord", 1);
                    XSharp.RT.Functions.IVarPut(oZdroj, "LastRecord", pPocetViet);
                    XSharp.RT.Functions.Send(oMailMerge, "Execute");
                    oDokument = AktivnyDokument();
                    cNazovSuboru = (string)lvzor;
                    nazovFileWord = (string)(Global.Functions.G_TEMP_TALMELOR + "\\" + lvzor);
                    UlozDokument(oDokument, nazovFileWord);
                }
                else
                {
                    // The single-record path merges only record 1 and suppresses blank lines left
                    // by empty fields.
                    var oMailMerge = AktivnyDokument().MailMerge;
                    oMailMerge.SuppressBlankLines = true;
                    oMailMerge.Destination = Word.WdMailMergeDestination.wdSendToNewDocument;
                    oMailMerge.DataSource.FirstRecord = 1;
                    oMailMerge.DataSource.LastRecord = 1;
                    oMailMerge.Execute();
                    ZapisDebug("call from " + Global.Functions.G_TALMELOR_MIESTO,
                        "OpenDataSource(select * from " + Global.Functions.G_Talmelor_cez_sql_File + "), oVzor:MailMerge:Execute()");
                    // Overwritten only after lCprnt was derived from the previous value and after
                    // that value was logged.
                    Global.Functions.G_TALMELOR_MIESTO = "RunWordSQL_posta";

                    if (Global.Functions.GDMSCezSQL)
                    {
                        // In the batch SQL variant, the template and Word stay open and the method
                        // returns true so the next document can follow.
                        var lHromadnaSql = pMakro == "TalmelorHromadna_sql";
                        ZapisDebug("1", "case GDMSCezSQL Makro=" + pMakro);
                        Global.Functions.GPoslednyRunWord = "RunWordSQL_posta GDMSCezSQL=true";
                        // Files in this path always go under the fixed c:\talmelor directory.
                        cAdresar = "c:\\talmelor";
                        cNazovSuboru = NazovSuboru();
                        nazovFileWord = cAdresar + "\\" + cNazovSuboru;
                        oDokument = AktivnyDokument();
                        if (lDocDoPDF)
                        {
                            // With two attachments outside the view mode, the Word file is saved,
                            // closed and reopened so that a second save, as PDF, can be done from
                            // it.
                            if (lDvePrilohy && !__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD"))
                            {
                                UlozDokument(AktivnyDokument(), nazovFileWord);
                                ((Word._Document)oDokument).Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                                oDokument = Global.Functions.G_oApp.Documents.Open(nazovFileWord);
                                ZapisDebug("2", "Convert na PDF - Dve_prílohy- Save as " + nazovFileWord +
                                                " G_oApp:Documents:open( aby mohol opakovať save do PDF");
                            }

                            // In view mode only the Word file is saved; no PDF is produced.
                            if (__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD"))
                            {
                                UlozDokument(AktivnyDokument(), nazovFileWord);
                            }
                            else if (Global.Functions.G_DocDoPDF_Creator)
                            {
                                // The message shows at runtime; the document is then saved in Word
                                // format and closed here, which the close check further down
                                // accounts for.
                                UtilityFunctions.Functions.OZT("Upozornenie", "G_DocDoPDF_Creator - Nemalo by nastať - ak, áno treba doladiť");
                                UlozDokument(oDokument, nazovFileWord);
                                ((Word._Document)oDokument).Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                            }
                            else
                            {
                                // Example: "c:\talmelor\abc.docx" becomes "C:\TALMELOR\ABC.PDF",
                                // because the whole path is uppercased and cut after its first
                                // dot. A name without a dot keeps its Word extension.
                                if (XSharp.Core.Functions.At(".", nazovFileWord) != 0)
                                {
                                    nazovFileWord = XSharp.RT.Functions.SubStr(XSharp.Core.Functions.Upper(nazovFileWord), 1,
                                        XSharp.Core.Functions.At(".", nazovFileWord)) + "PDF";
                                }

                                AktivnyDokument().SaveAs(nazovFileWord, Word.WdSaveFormat.wdFormatPDF);
                                ZapisDebug("3", "Makro=" + pMakro + " Convert na PDF - Save as " + nazovFileWord);
                                // The PDF is saved first and then handed to ConvertToPDF_A1 under
                                // the same name; nazovFileWord now names the PDF for DMS, e-mail
                                // and printing.
                                UtilityFunctions.Functions.ConvertToPDF_A1(nazovFileWord);
                                ZapisDebug("4", "Makro=" + pMakro + " Convert na PDF A1 " + nazovFileWord);
                            }
                        }
                        else
                        {
                            UlozDokument(AktivnyDokument(), nazovFileWord);
                        }

                        // For UPVS with the official-notice form, the document text, instruction
                        // and subject are serialized with the submission date as an attachment,
                        // and that attachment goes into the approval process with DMS id 0.
                        if ((bool)Global.Functions.aTalmelorOknoUpvs[0] &&
                            (Global.Functions.GFormular_UradnyList || XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyList")))
                        {
                            PripravTexty();
                            var cDatumPodania = XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString("evidpopl", "datum_podania",
                                "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS))));
                            UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", "RunWordSQL_posta", "5",
                                Global.Functions.G_T_FORMULAR, "", cDatumPodania);
                            // Slot 4 of the UPVS array is set to a fixed form identifier before
                            // the attachment is built.
                            Global.Functions.aTalmelorOknoUpvs[4] = "esmao.eforms.bratislava.obec_outvrfd";
                            cIdZaznam = Global.Functions.GID_ZAZNAM_INSERT;
                            cVecZaznamu = VecZaznamu();
                            // A subject extracted from the document text takes priority over the
                            // record's stored subject.
                            if (!XSharp.RT.Functions.Empty(cVec))
                            {
                                cVecZaznamu = cVec;
                            }

                            nIdPriloha = (int)UtilityFunctions.Functions.WS_PripojPrilohuSerialize(cDatumPodania, cVecZaznamu,
                                Global.Functions.G_KOD_POSTA, cIdZaznam, cText, cPoucenie, "RunWordSQL_posta");
                            ZapisDoSchvalovaciehoProcesu(cIdZaznam, 0, nIdPriloha, cVecZaznamu, Global.Functions.G_T_FORMULAR);
                        }

                        if ((bool)Global.Functions.aTalmelorOknoUpvs[0] && Global.Functions.G_ZENMENEX &&
                            (XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "VseobecnaAgenda") ||
                             XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyDokument")))
                        {
                            // Text extraction runs only when the Word version string contains one
                            // of two specific versions; otherwise empty texts are sent.
                            if (XSharp.Core.Functions.At("15.0", Global.Functions.GWordVerzia) > 0 ||
                                XSharp.Core.Functions.At("16.0", Global.Functions.GWordVerzia) != 0)
                            {
                                PripravTexty();
                            }
                            else
                            {
                                cText = "";
                                cPoucenie = "";
                                cVec = "";
                            }

                            cIdZaznam = Global.Functions.GID_ZAZNAM_INSERT;
                            nIdPriloha = (int)UtilityFunctions.Functions.WS_ZapisDoDMS_ZENMENEX("pošta", cIdZaznam, 0,
                                Global.Functions.G_KOD_POSTA, cText, "RunWordSQL_posta");
                            // A -1 result only shows a message; processing goes on.
                            if (nIdPriloha == -1)
                            {
                                UtilityFunctions.Functions.OZT("RunWordSQL_posta 1", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
                            }
                        }

                        // Outside the batch variant, the template is closed without saving because
                        // no further records will merge from it.
                        if (!lHromadnaSql)
                        {
                            XSharp.RT.Functions.Send((object)Global.Functions.G_oVzor, "Close", (int)Word.WdSaveOptions.wdDoNotSaveChanges);
                        }

                        cIdZaznam = Global.Functions.GID_ZAZNAM_INSERT;
                        Global.Functions.G_CISLO_KONANIA = "";

                        // Automatic printing is chosen in this order: registry-only and view modes
                        // never print, copy mode prints only for "pdf", the PDF creator sends the
                        // file to the shell "print" verb, the DMS-only flag in slot 9 blocks
                        // printing, and all other cases print through Word.
                        if ((bool)pAutoTalmelor)
                        {
                            if (__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_IBA_REGISTRATURA") ||
                                __Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD"))
                            {
                                ZapisDebug("6", "síce AutoTalmelor, ale pre DEF_TALMELOR_UPVS_IBA_REG .or. aTalmelorOknoUpvs[4]=DEF_TALMELOR_UPVS_POHLAD bez tlače - Počet kópií=" + cPocKopii);
                            }
                            else if (!XSharp.RT.Functions.Empty(Global.Functions.GTalmelorCezCopy))
                            {
                                if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.GTalmelorCezCopy), "pdf"))
                                {
                                    Tlacit();
                                    ZapisDebug("7", "AutoTalmelor TalmelorCezCopy pdf Počet kópií=" + cPocKopii);
                                }
                                else
                                {
                                    ZapisDebug("8", "AutoTalmelor TalmelorCezCopy ano Počet kópií=" + cPocKopii);
                                }
                            }
                            else if (Global.Functions.G_DocDoPDF_Creator && Global.Functions.G_DocDoPDF && !lDvePrilohy)
                            {
                                // The file is handed to the shell "print" verb, so the application
                                // associated with the file does the printing; the two native
                                // strings are tracked in pszList.
                                VOWin32APILibrary.Functions.ShellExecute(default,
                                    new __Psz(XSharp.Internal.CompilerServices.String2Psz("print", pszList)),
                                    new __Psz(XSharp.Internal.CompilerServices.String2Psz(nazovFileWord, pszList)),
                                    default, default, 2);
                                ZapisDebug("9", "AutoTalmelor ShellExecute počet kópií=" + cPocKopii);
                            }
                            else if ((bool)Global.Functions.aTalmelorOknoUpvs[9])
                            {
                                ZapisDebug("10a", "Iba DMS - PrintOut blokované");
                            }
                            else
                            {
                                ZapisDebug("10b", "AutoTalmelor PrintOut Počet kópií=" + cPocKopii);
                                Tlacit();
                            }
                        }

                        // The document is closed unless the PDF creator is active together with
                        // PDF output and either a single attachment or a mode other than view.
                        // This covers the creator branch above, which already closed it.
                        if (!(Global.Functions.G_DocDoPDF_Creator && lDocDoPDF &&
                              (!lDvePrilohy || !__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD"))))
                        {
                            ((Word._Document)oDokument).Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                        }

                        // Word is quit only when no documents are left and the batch variant does
                        // not need it for the next record.
                        if (!lHromadnaSql && Global.Functions.G_oApp.Documents.Count == 0)
                        {
                            ((Word._Application)Global.Functions.G_oApp).Quit(Word.WdSaveOptions.wdDoNotSaveChanges);
                        }

                        // For the official-notice form, a DMS entry is made only outside UPVS,
                        // because the UPVS case was filed as an attachment above. All other forms
                        // always go to DMS and, outside view mode, into the approval process.
                        if (Global.Functions.GFormular_UradnyList || XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyList"))
                        {
                            if (!(bool)Global.Functions.aTalmelorOknoUpvs[0])
                            {
                                nIdDms = ZapisDoDMS(nazovFileWord);
                            }
                        }
                        else
                        {
                            nIdDms = ZapisDoDMS(nazovFileWord);
                            cVecZaznamu = VecZaznamu();
                            if (!__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD"))
                            {
                                // The official-document form goes to the approval process without
                                // an attachment id; other forms pass the attachment id, which
                                // stays 0 unless an earlier branch set it.
                                if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyDokument"))
                                    ZapisDoSchvalovaciehoProcesu(cIdZaznam, nIdDms, __Usual._NIL, cVecZaznamu, "UradnyDokument");
                                else
                                    ZapisDoSchvalovaciehoProcesu(cIdZaznam, nIdDms, nIdPriloha, cVecZaznamu, "VseobecnaAgenda");
                            }
                        }

                        // The second attachment is the saved Word file. Its name is rebuilt from
                        // cAdresar and cNazovSuboru because nazovFileWord may by now name the PDF.
                        if (lDvePrilohy &&
                            !(__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD") ||
                              Global.Functions.GFormular_UradnyList ||
                              XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyList")))
                        {
                            nIdDms = ZapisDoDMS(cAdresar + "\\" + cNazovSuboru);
                            UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", "RunWordSQL_posta",
                                "11 - Dve_prílohy- za zápisom DOC do DMS (doklady aj registratúra)");
                        }

                        // Only the last DMS write is checked here, since each write overwrites
                        // nIdDms.
                        if (nIdDms == -1)
                        {
                            UtilityFunctions.Functions.OZT("RunWordSQL_posta 2", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
                        }

                        // The DMS entry is opened for viewing when printing was not automatic, or
                        // in copy mode when the caller location contained "jedn.tlač". It is never
                        // opened for UPVS registry-only.
                        if (!(bool)pAutoTalmelor || (!XSharp.RT.Functions.Empty(Global.Functions.GTalmelorCezCopy) && !lCprnt))
                        {
                            if (!((bool)Global.Functions.aTalmelorOknoUpvs[0] &&
                                  __Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_IBA_REGISTRATURA")))
                            {
                                UtilityFunctions.Functions.WS_OtvorDMS(nIdDms);
                            }
                        }

                        // Both updates target the same document row, so when both ids are positive
                        // the DMS id written second is the one that remains.
                        if ((Global.Functions.GFormular_UradnyList || XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyList")) &&
                            (bool)Global.Functions.aTalmelorOknoUpvs[0] && nIdPriloha > 0 && !XSharp.RT.Functions.Empty(pTmstDoklad))
                        {
                            if (!ZapisKodObalka(nIdPriloha))
                                return false;
                        }

                        if (nIdDms > 0 && !XSharp.RT.Functions.Empty(pTmstDoklad))
                        {
                            if (!ZapisKodObalka(nIdDms))
                                return false;
                        }

                        // In the batch variant, the recipient address comes from the record linked
                        // by rodcis and that record's timestamp; otherwise it is the global
                        // address. The file in nazovFileWord is attached.
                        if ((bool)pEmail)
                        {
                            cVecZaznamu = VecZaznamu();
                            string cEmail;
                            if (lHromadnaSql)
                            {
                                var cTmstEvid = XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString("evidpopl", "tmst",
                                    "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS))));
                                cEmail = XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString("email", "email",
                                    "tmst='" + Quote(cTmstEvid) + "'"));
                            }
                            else
                            {
                                cEmail = Global.Functions.GEmail;
                            }

                            UtilityFunctions.Functions.MyRozneEmail(cVecZaznamu, Global.Functions.GEmailFrom, cEmail,
                                "V prílohe Vám zasielame rozhodnutie.", new __Array(new __Usual[] { nazovFileWord }), false, true);
                        }

                        // The same year and flag check is repeated in the other filing path.
                        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
                        {
                            NaplnCiskonSplatky(Global.Functions.G_CISLO_KONANIA);
                        }

                        // Returning true lets the batch caller continue with the next document,
                        // while the single-record path returns false here; neither reaches the
                        // final print section below.
                        if (lHromadnaSql)
                        {
                            ZapisDebug("12 - TalmelorHromadna_sql", "pokračuje na ďaľší dokument ");
                            return true;
                        }

                        ZapisDebug("13 - KONIEC", "jedn.tlač");
                        return false;
                    }

                    // When DMS does not go through SQL, the file is saved into a directory read
                    // from the parameter table and its metadata is written through
                    // Napln_DMS_METADATA.
                    ZapisDebug("14", "Otherwise GDMSCezSQL=false");
                    Global.Functions.GPoslednyRunWord = "RunWordSQL_posta GDMSCezSQL=false";
                    var cEvcZaznamRok = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.GEvcZaznamRok));
                    cAdresar = XSharp.Core.Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(
                        Global.Functions.G_POSTA_DATABAZA + ".dbo.paramsam", "hodnota", "kod='CESTA_DMS_DOKUMENT'"));
                    // With G_THINK set, a non-empty configured directory is replaced by the fixed
                    // c:\dms root.
                    if (Global.Functions.G_THINK && !XSharp.RT.Functions.Empty(cAdresar))
                    {
                        cAdresar = "c:\\dms";
                    }

                    // Example: a root of "X:\TlacDokument" gets "\Poplatky\" plus the year, while
                    // any root not containing "tlacdokument" in any case gets "\vlastny\posta\"
                    // plus the year.
                    if (XSharp.Core.Functions.At("tlacdokument", XSharp.Core.Functions.Lower(cAdresar)) != 0)
                        cAdresar = cAdresar + "\\Poplatky\\" + Global.Functions.G_ROK;
                    else
                        cAdresar = cAdresar + "\\vlastny\\posta\\" + Global.Functions.G_ROK;

                    cNazovSuboru = NazovSuboru();
                    nazovFileWord = cAdresar + "\\" + cNazovSuboru;
                    oDokument = AktivnyDokument();
                    UlozDokument(oDokument, nazovFileWord);
                    cIdZaznam = Global.Functions.GID_ZAZNAM_INSERT;
                    var cTmst = (string)pTmstDoklad;
                    cVecZaznamu = VecZaznamu();
                    // The journal year of the inserted record is read so it can be stored with the
                    // DMS metadata.
                    var nRokDennik = (int)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam",
                        "ROK_DENNIK", "ID_ZAZNAM='" + Quote(cIdZaznam) + "'");
                    nIdDms = (int)Napln_DMS_METADATA(cTmst, "Vlastný", "Pošta", "Výmer", Global.Functions.G_FORMAT[0], cVecZaznamu,
                        cEvcZaznamRok, cNazovSuboru, cAdresar, "", nRokDennik);
                    if (nIdDms > 0 && !XSharp.RT.Functions.Empty(pTmstDoklad))
                    {
                        if (!ZapisKodObalka(nIdDms))
                            return false;
                    }

                    if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
                    {
                        NaplnCiskonSplatky(Global.Functions.G_CISLO_KONANIA);
                    }
                }

                // Only the non-SQL DMS path and the multi-record path reach this point. Automatic
                // mode copies or prints the document unless registry-only or view mode is set, and
                // then closes it.
                if ((bool)pAutoTalmelor)
                {
                    if (!(__Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_IBA_REGISTRATURA") ||
                          __Usual.__InexactEquals(Global.Functions.aTalmelorOknoUpvs[3], "UPVS_POHLAD")))
                    {
                        if (!XSharp.RT.Functions.Empty(Global.Functions.GTalmelorCezCopy))
                            TalmelorCezCopy(nazovFileWord, cNazovSuboru);
                        else
                            oDokument.PrintOut(false, Copies: cPocKopii);
                        ZapisDebug("15", "PrintOut");
                    }

                    ((Word._Document)oDokument).Close(Word.WdSaveOptions.wdDoNotSaveChanges);
                }
                else
                {
                    ZapisDebug("16 - ÚPLNÝ KONIEC", "bez Tlače");
                }

                // Reaching the end means the run finished, with or without printing.
                return true;
            }
            finally
            {
                // Frees every native string allocated during the call, even when an early return
                // or an exception left the method.
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
                // The nested checks write back only slots the caller actually passed, so a shorter
                // array never goes out of bounds. The caller then sees the NIL flags replaced by
                // false.
                if (nPocetParametrov >= 4)
                {
                    x[3] = pAutoTalmelor;
                    if (nPocetParametrov >= 6)
                    {
                        x[5] = pEmail;
                        if (nPocetParametrov >= 7)
                        {
                            x[6] = pKoniec;
                        }
                    }
                }
            }
        }
    }
}
