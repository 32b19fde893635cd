/*
 * Fills a Word template by mail merge from an SQL view or a DBF file, saves the merged result
 * under a number built from the document's codes, registers it in a DMS, optionally prints it, and
 * stores the returned DMS code back on the matching row of the doklady table. Callers pass
 * positional XSharp usual values, and the single method reads them by index and fills in defaults
 * for the ones left out. One of two paths runs, chosen by the global GDMSCezSQL. The first saves
 * under c:\talmelor and registers the file through WS_ZapisDoDMS. The second saves under the DMS
 * folder for the current year and registers through Napln_DMS_METADATA. The method relies on
 * shared globals: the Word application G_oApp, the template G_oVzor, the database shell
 * oShellOkno, and the document codes G_RODCIS and G_RODCIS1.
 */
using System;
#pragma warning disable 1591

namespace TALMELOR
{
    static public partial class Functions
    {
        /// <summary>
        /// Returns false when the template is missing, the macro is not TalmelorHromadna, or the
        /// kodobalka update fails. On the GDMSCezSQL path it returns true only for macro
        /// "TalmelorHromadna_sql" and false otherwise; the other path returns true. Positions 4 to
        /// 7 of the argument array are written back on exit, so the caller sees any defaults set
        /// here.
        /// </summary>
        static public XSharp.__Usual RunWordSQL_IbaDMS(params XSharp.__Usual[] x)
        {
            // Holds the rodcis1 value read from doklady; it forms the third part of both document
            // numbers.
            var ld = 0;

            // A null array counts as zero arguments, so every parameter below becomes NIL.
            int nx = x == null ? 0 : x.Length;

            int y = nx;



            // Argument i+1 goes to the i-th name in order. For example, a call with 3 arguments
            // fills pTalmelorProgram, pTalmelorVzor and pMakro and leaves the rest NIL.
            XSharp.__Usual pTalmelorProgram = y >= 1 ? x[0] : XSharp.__Usual._NIL;
            XSharp.__Usual pTalmelorVzor = y >= 2 ? x[1] : XSharp.__Usual._NIL;
            XSharp.__Usual pMakro = y >= 3 ? x[2] : XSharp.__Usual._NIL;
            XSharp.__Usual pAutoTalmelor = y >= 4 ? x[3] : XSharp.__Usual._NIL;
            XSharp.__Usual pPocKopii = y >= 5 ? x[4] : XSharp.__Usual._NIL;
            XSharp.__Usual pEmail = y >= 6 ? x[5] : XSharp.__Usual._NIL;
            XSharp.__Usual pKoniec = y >= 7 ? x[6] : XSharp.__Usual._NIL;
            XSharp.__Usual pPocetViet = y >= 8 ? x[7] : XSharp.__Usual._NIL;
            XSharp.__Usual pTmstDoklad = y >= 9 ? x[8] : XSharp.__Usual._NIL;
            XSharp.__Usual oApp = y >= 10 ? x[9] : XSharp.__Usual._NIL;
            XSharp.__Usual oDocs = y >= 11 ? x[10] : XSharp.__Usual._NIL;
            XSharp.__Usual oVzor = y >= 12 ? x[11] : XSharp.__Usual._NIL;
            XSharp.__Usual lvzor = y >= 13 ? x[12] : XSharp.__Usual._NIL;
            XSharp.__Usual lvzor1 = y >= 14 ? x[13] : XSharp.__Usual._NIL;
            XSharp.__Usual ldocx = y >= 15 ? x[14] : XSharp.__Usual._NIL;
            XSharp.__Usual ptypsuboru = y >= 16 ? x[15] : XSharp.__Usual._NIL;

            string ltemp;
            string lsql;
            int lrok;
            int lnodn_kod;
            string lcislo;
            string lmiestoPDF;
            string lmiesto;
            string ltmst;
            string lpopis;
            string lcislo2;
            string lprikaz;
            Microsoft.Office.Interop.Word._Document lapp;
            try
            {
                // Records the name of the last Word routine that was started in a shared global.
                Global.Functions.GPoslednyRunWord = "RunWordSQL_IbaDMS";

                UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO,
                   "RunWordSQL_IbaDMS GDMSCezSQL=" + (!Global.Functions.GDMSCezSQL ? "false" : "true"),
                    "ak odpoviem na Chceš zápis do pošty NIE ");

                //parametre nemusia byt vyplnene

                if (XSharp.__Usual.__InexactEquals(pAutoTalmelor, XSharp.__Usual._NIL))
                {
                    // Defaults matter here: pAutoTalmelor and pPocKopii are later cast to bool and
                    // int, which a NIL value would not give as intended.
                    pAutoTalmelor = false;
                }

                if (XSharp.__Usual.__InexactEquals(pEmail, XSharp.__Usual._NIL))
                {
                    pEmail = false;
                }

                if (XSharp.__Usual.__InexactEquals(pKoniec, XSharp.__Usual._NIL))
                {
                    pKoniec = false;
                }

                if (XSharp.__Usual.__InexactEquals(pPocKopii, XSharp.__Usual._NIL))
                {
                    // A missing copy count means one copy; the number is passed straight to
                    // PrintOut.
                    pPocKopii = 1;
                }



                // ltemp is read only on the DBF path. It uses G_TEMP_HRM when that is non-empty
                // and otherwise falls back to G_TEMP_RPT.
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_TEMP_HRM))
                {
                    ltemp = Global.Functions.G_TEMP_HRM;
                }
                else
                {
                    ltemp = Global.Functions.G_TEMP_RPT;
                }


                // The template path is checked only for existence; the merge itself works on
                // documents already open in G_oApp.
                if (!XSharp.Core.Functions.File((string)(pTalmelorVzor)))
                {
                    UtilityFunctions.Functions.OZT("RunWordSQL_IbaDMS", "Vzor " + pTalmelorVzor + " neexistuje");
                    return false;
                }

                // The comparison is inexact. The later branches that test for
                // "TalmelorHromadna_sql" can only be reached when that value also passes this
                // check.
                if (!XSharp.__Usual.__InexactEquals(pMakro, "TalmelorHromadna"))
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "RunWordSQL je iba pre makro TalmelorHromadna");
                    return false;
                }


                //OPEN N DATA SOURCE


                if (Global.Functions.G_Talmelor_cez_SQL == true || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)ptypsuboru), "sql"))
                {
                    // The ODBC connection string names the DSN from the connection object's
                    // DataSource and the database from SQL_DATABAZA. Credentials are added below
                    // from one of two sources.
                    var wMailMergeConnectionString = (string)("dsn=" + XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "DataSource") + ";database=" + Global.Functions.SQL_DATABAZA);

                    // When GFenreviaOwner is set, the Fenrevia user and password are used.
                    // Otherwise the user is SQL_KOD and the password is read from the connection
                    // object.
                    if (Global.Functions.GFenreviaOwner == true)
                    {
                        wMailMergeConnectionString = wMailMergeConnectionString + ";" + "UID=" + Global.Functions.GFenreviaUser + ";" + "PWD=" + Global.Functions.GFenreviaPassword + "";
                    }
                    else
                    {
                        wMailMergeConnectionString = (string)(wMailMergeConnectionString + ";" + "UID=" + Global.Functions.SQL_KOD + ";" + "PWD=" + XSharp.RT.Functions.IVarGet(Global.Functions.oSpojenie, "Password"));
                    }



                    // Every column of the table or view named in G_Talmelor_cez_sql_File is read,
                    // sorted by id_wordsql. Merge record 1 is therefore the row with the lowest
                    // id_wordsql.
                    var wMailMergeSqlQuery = "select * from " + Global.Functions.G_Talmelor_cez_sql_File;
                    wMailMergeSqlQuery = wMailMergeSqlQuery + " order by id_wordsql";


                    // This value goes into the last OpenDataSource argument; the unused arguments
                    // are passed as Missing.
                    int lDataSourceType = 8;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.OpenDataSource("", System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, wMailMergeConnectionString, wMailMergeSqlQuery, System.Reflection.Missing.Value, System.Reflection.Missing.Value, lDataSourceType);

                }
                else
                {
                    // On the DBF path, OpenDataSource is called late-bound on the template's
                    // MailMerge, with HRMTLAC.dbf taken from the temp folder chosen above.
                    XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(Global.Functions.G_oVzor, "MailMerge"), "OpenDataSource", ltemp + "\\HRMTLAC.dbf");
                }


                ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.SuppressBlankLines = true;

                // The merge always starts at record 1. With pPocetViet = 3, records 1 to 3 are
                // merged into one new document; for any count not above 1, only record 1 is
                // merged. Execute sends the output to a new document, which Word makes the active
                // one, so later ActiveDocument reads refer to the merged result.
                if (pPocetViet > 1)
                {
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.DataSource.FirstRecord = 1;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.DataSource.LastRecord = (int)pPocetViet;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.Execute();
                }
                else
                {
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.DataSource.FirstRecord = 1;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.DataSource.LastRecord = 1;
                    ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).MailMerge.Execute();
                }


                // Single quotes are doubled so the timestamp can sit inside the quoted SQL
                // literals below: O'x becomes O''x. A null value becomes an empty string.
                string ltmstSql = ((string)pTmstDoklad ?? "").Replace("'", "''");

                if (Global.Functions.GDMSCezSQL == true)
                {
                    UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "GDMSCezSQL=ANO");

                    // Fetches rodcis1 of the doklady row whose tmst matches the document
                    // timestamp.
                    ld = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "rodcis1", "tmst='" + ltmstSql + "'");
                    // Builds the DMS number from the three codes, each trimmed with no padding.
                    // G_RODCIS 123, G_RODCIS1 5 and ld 7 give "123/5/7".
                    lcislo2 = System.String.Concat(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), "/", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)), "/", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ld)));

                    lmiesto = @"c:\talmelor";

                    // Builds the file name from lvzor1, the first character of G_FORMAT, the three
                    // codes passed through rightJustify with widths 5, 2 and 2 and fill "0", and
                    // the extension in ldocx.
                    lcislo = (string)(lvzor1 + "_" + Global.Functions.G_FORMAT[0] + "_" + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), 5, "0") + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)), 2, "0") + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ld)), 2, "0") + ldocx);
                    lmiestoPDF = lmiesto + @"\" + lcislo;
                    // Keeps a reference to the merged document, because closing the template below
                    // can change which document is active.
                    lapp = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument;
                    // The inexact compare selects the Word XML format for ".docx"; any other
                    // extension is saved in the binary Word format.
                    if (XSharp.__Usual.__InexactEquals(ldocx, ".docx"))
                    {
                        ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).SaveAs(lmiestoPDF, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatXMLDocument);
                    }
                    else
                    {
                        ((Microsoft.Office.Interop.Word._Document)((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument).SaveAs(lmiestoPDF, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument);
                    }

                    // The template stays open for "TalmelorHromadna_sql"; every other macro closes
                    // it without saving.
                    if (!(pMakro == "TalmelorHromadna_sql"))
                    {
                        XSharp.RT.Functions.Send(Global.Functions.G_oVzor, "Close", 0);
                    }

                    // Printing happens only in automatic mode. A non-empty GTalmelorCezCopy other
                    // than "pdf" prints nothing on this path.
                    if ((bool)pAutoTalmelor)
                    {
                        if (!XSharp.RT.Functions.Empty(Global.Functions.GTalmelorCezCopy))
                        {
                            if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.GTalmelorCezCopy), "pdf"))
                            {
                                lapp.PrintOut(false, false, Microsoft.Office.Interop.Word.WdPrintOutRange.wdPrintAllDocument,
                                    Item: Microsoft.Office.Interop.Word.WdPrintOutItem.wdPrintDocumentContent, Copies: (int)pPocKopii,
                                    PageType: Microsoft.Office.Interop.Word.WdPrintOutPages.wdPrintAllPages, PrintToFile: false, Collate: true, ManualDuplexPrint: false);
                                UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "TalmelorCezCopy pdf Počet kópií=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocKopii)));
                            }
                        }
                        else
                        {
                            // With no copy mode set, element 9 of aTalmelorOknoUpvs acts as a
                            // switch: when true, printing is skipped and only logged.
                            if ((bool)Global.Functions.aTalmelorOknoUpvs[9])
                            {
                                UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", "RunWordSQL_IbaDMS", "Iba DMS - PrintOut blokované");
                            }
                            else
                            {
                                lapp.PrintOut(false, false, Microsoft.Office.Interop.Word.WdPrintOutRange.wdPrintAllDocument,
                                    Item: Microsoft.Office.Interop.Word.WdPrintOutItem.wdPrintDocumentContent, Copies: (int)pPocKopii,
                                    PageType: Microsoft.Office.Interop.Word.WdPrintOutPages.wdPrintAllPages, PrintToFile: false, Collate: true, ManualDuplexPrint: false);
                                UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "oMerged:PrintOu t(false,,,,,,,AllTrim(Str(pPocKopii)))");
                            }
                        }
                    }

                    // The merged document is closed without saving, because it was already written
                    // to disk by SaveAs.
                    lapp.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);

                    if (!(pMakro == "TalmelorHromadna_sql"))
                    {
                        // Word is quit only when closing left no document open and the macro is
                        // not "TalmelorHromadna_sql".
                        if (((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).Documents.Count == 0)
                        {
                            Microsoft.Office.Interop.Word.Application wFile1 = Global.Functions.G_oApp;
                            ((Microsoft.Office.Interop.Word._Application)wFile1).Quit(false);
                        }
                    }

                    // Registers the saved file in the DMS, using lcislo2 as both identifiers. The
                    // returned code is -1 on failure and is checked below.
                    lnodn_kod = (int)UtilityFunctions.Functions.WS_ZapisDoDMS("iba DMS", lcislo2, lcislo2, Global.Functions.CCODE, lmiestoPDF, pTmstDoklad, "RunWordSQL_IbaDMS");

                    // A failed write only shows a message; the steps after it still run with the
                    // -1 code.
                    if (lnodn_kod == -1)
                    {
                        UtilityFunctions.Functions.OZT("RunWordSQL_IbaDMS", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
                    }

                    // In interactive mode the DMS entry is opened for the user. The "pdf" copy
                    // mode opens it as well.
                    if (!(bool)pAutoTalmelor)
                    {
                        UtilityFunctions.Functions.WS_OtvorDMS(lnodn_kod);
                    }

                    if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.GTalmelorCezCopy), "pdf"))
                    {
                        UtilityFunctions.Functions.WS_OtvorDMS(lnodn_kod);
                    }

                    // The DMS code is stored in kodobalka only for a positive code and a non-empty
                    // timestamp. A failed statement is rolled back and ends the method with false;
                    // success is committed.
                    if (lnodn_kod > 0 && !XSharp.RT.Functions.Empty(pTmstDoklad))
                    {
                        lsql = "update doklady set kodobalka='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnodn_kod)) + "' where tmst='" + ltmstSql + "'";
                        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", lsql))
                        {
                            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                            return false;
                        }
                        else
                        {
                            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "commit");
                        }

                    }

                    // Only "TalmelorHromadna_sql" reports success from this path; other macros log
                    // and return false.
                    if (pMakro == "TalmelorHromadna_sql")
                    {

                        return true;
                    }
                    UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "Return FALSE");
                    return false;

                }
                else
                {
                    UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "Otherwise - GDMSCezSQL=NIE");


                    ld = (int)UtilityFunctions.Functions.SelectValueNumeric("doklady", "rodcis1", "tmst='" + ltmstSql + "'");
                    lcislo2 = System.String.Concat(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), "/", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)), "/", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ld)));

                    // The save folder is the DMS root plus \vlastny\vymer\ and the year in G_ROK.
                    lmiesto = Global.Functions.G_TalmelorDMS + @"\vlastny\vymer\" + Global.Functions.G_ROK;

                    lcislo = (string)(lvzor1 + "_" + Global.Functions.G_FORMAT[0] + "_" + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)), 5, "0") + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)), 2, "0") + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(ld)), 2, "0") + ldocx);

                    lmiestoPDF = lmiesto + @"\" + lcislo;

                    // Both branches take the active document, which is the merged result after
                    // Execute.
                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
                    {
                        lapp = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument;
                    }
                    else
                    {
                        lapp = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument;
                    }

                    if (XSharp.__Usual.__InexactEquals(ldocx, ".docx"))
                    {
                        lapp.SaveAs(lmiestoPDF, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatXMLDocument);
                    }
                    else
                    {
                        lapp.SaveAs(lmiestoPDF, Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatDocument);
                    }

                    // On the Zalmezo version, the code waits GWait after saving and then reads the
                    // active document again before using it.
                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
                    {
                        UtilityFunctions.Functions.MyWait(Global.Functions.GWait);
                    }

                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
                    {
                        lapp = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument;
                    }
                    else
                    {
                        lapp = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).ActiveDocument;
                    }

                    ltmst = (string)pTmstDoklad;
                    // The document description is read from doklady with both the year condition
                    // in G_RokPodmienka and the matching timestamp.
                    lpopis = (string)UtilityFunctions.Functions.SelectValueString("doklady", "popis", string.Concat(Global.Functions.G_RokPodmienka, " and tmst='") + ltmstSql + "'");
                    lrok = (int)XSharp.RT.Functions.Val(Global.Functions.G_ROK);
                    lprikaz = "";

                    // Set before the metadata call, so later debug lines log this method as their
                    // location.
                    Global.Functions.G_TALMELOR_MIESTO = "RunWordSQL_IbaDMS";

                    // Napln_DMS_METADATA receives the fixed category texts "Vlastný" and "Výmer",
                    // the codes, the names, the folder and the year. Its result is used as the DMS
                    // code in the same way as on the other path.
                    lnodn_kod = (int)Napln_DMS_METADATA(ltmst, "Vlastný", "Výmer", Global.Functions.G_FORMAT[0], lpopis, Global.Functions.G_PRIEZV, lcislo2, lcislo, lmiesto, lprikaz, lrok);
                    // Same rule as the other path: store a positive code on the row, roll back and
                    // return false if the update fails, and commit if it succeeds.
                    if (lnodn_kod > 0 && !XSharp.RT.Functions.Empty(pTmstDoklad))
                    {
                        lsql = "update doklady set kodobalka='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnodn_kod)) + "' where tmst='" + ltmstSql + "'";
                        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", lsql))
                        {
                            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                            return false;
                        }
                        else
                        {
                            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "commit");
                        }

                    }

                    if ((bool)pAutoTalmelor)
                    {
                        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
                        {
                            // At returns 0 when lcislo is not part of the active document's name.
                            // On Zalmezo this shows a message naming the document that is active
                            // instead.
                            if (XSharp.Core.Functions.At(lcislo, lapp.Name) == 0)
                            {
                                UtilityFunctions.Functions.OZT(string.Concat("PrintOut:", lcislo2), lapp.Name);
                            }
                        }

                        if (!XSharp.RT.Functions.Empty(Global.Functions.GTalmelorCezCopy))
                        {
                            if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.GTalmelorCezCopy), "pdf"))
                            {
                                lapp.PrintOut(false, Copies: XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocKopii)));
                            }
                            else
                            {
                                // Any copy mode other than "pdf" hands the saved file path and its
                                // name to TalmelorCezCopy instead of printing here.
                                TalmelorCezCopy(lmiestoPDF, lcislo);
                            }
                        }
                        else
                        {
                            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Zalmezo"))
                            {
                                // On Zalmezo, printing happens only when the active document's
                                // name contains lcislo, so the wrong document is not printed.
                                if (XSharp.Core.Functions.At(lcislo, lapp.Name) != 0)
                                {
                                    lapp.PrintOut(false, Copies: XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocKopii)));
                                }
                            }
                            else
                            {
                                lapp.PrintOut(false, Copies: XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pPocKopii)));
                            }
                        }

                        UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "RunWordSQL_IbaDMS", "PrintOut");

                        // The document is closed without saving only in automatic mode; in
                        // interactive mode it stays open in Word.
                        lapp.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    }

                    return true;
                }
            }
            finally
            {
                // The nested checks write back only the positions the caller actually passed. With
                // 5 arguments, x[3] and x[4] receive the defaulted pAutoTalmelor and pPocKopii,
                // and x[5] and x[6] are left alone.
                if (y >= 4)
                {
                    x[3] = pAutoTalmelor;
                    if (y >= 5)
                    {
                        x[4] = pPocKopii;
                        if (y >= 6)
                        {
                            x[5] = pEmail;
                            if (y >= 7)
                            {
                                x[6] = pKoniec;
                            }
                        }
                    }
                }
            }
        }



    }
}
