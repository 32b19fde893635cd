/*
 * Builds one document per selected taxpayer record from a Talmelor template, and can also store it
 * as a record plus archived files. It first loads the print parameters, the expanded HRM command
 * file and its field list. It then copies the template into the print root and walks the SQL
 * selection, evaluating the fields for each record. HRH templates are mail-merged into an HTML
 * file in a fresh print directory; HRM templates fill an SQL table instead. When writing to
 * documents is enabled, each pass inserts a DOKLADY row and writes the result files to DMS inside
 * one commit/rollback scope. The pass ends by optionally opening the main file and deciding
 * whether to move to the next record.
 */
namespace TALMELOR
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static partial class Functions
    {
        /// <summary>Create and print list of documents (letters, payment informations, address labels, etc.).</summary>
        public static unsafe XSharp.__Usual ProcessHRMRecords(
            TalmelorOkno printDialogueWindow,
            string templateID,
            string templateType,
            string templateFilePath,
            VO.SQLSelect records,
            bool bulkPrint,
            string templateDescription,
            string templateDocumentType,
            string templatePrintType,
            string paymentType
        )
        {
            // Local Variables:
            var printDirectoryPath = "";
            var newFilePath = "";
            var printFilePath = "";
            string warningText;
            FieldListHRMItem itemFieldListHRM;
            uint numberOfPrintingFiles;
            TestOznam oInfo;
            ISSAMO.Core.HTML.HTMLMailMerger mailMerger;
            string stringValue;
            int index, value2;
            string dateTime;
            ISSAMO.SQL.MSSQL.Connector connector;
            ISSAMO.SQL.MSSQL.SQLQueryCallerID callerId;
            ISSAMO.SQL.MSSQL.SQLQuery query;
            ISSAMO.Model.Definitions.DaP.Tables.DOKLADY docTable;

            XSharp.__Float pPlatbaNeplatimBytyCastka, pPlatbaNeplatimStavbyCastka, pPlatbaNeplatimPozemkyCastka, pPlatbaNeplatimPesCastka, pPlatbaMasPrednostPredpisCastka, pPlatbaMasPrednostNevyuctovaniaCastka;
            stringValue = "";
            DateTime dateTemp;
            vs2012lib.Trimel.Talmelor.PrintParameters printParameters;

            dateTime = "";

            var vytvorenieEMailOznameniLog = Path.Combine(ISSAMO.Core.Configuration.Instance.PrintTemp, "VytvorenieEMailOznameniLog.txt");
            // WriteAllText overwrites the log on every run, so it only holds the current run: a
            // timestamp line followed by the number of selected records.
            File.WriteAllText(vytvorenieEMailOznameniLog, $"{ISSAMO.TypeExtensions.StaticWrappers.DateTimeExtensionsWrapper.ToDateAndTimeString(System.DateTime.Now, null)}{vs2012lib.CAVO.Helpers.Instance.DoubleLineBreak}");
            File.AppendAllText(vytvorenieEMailOznameniLog, $"Počet záznamov: {records.RecCount}{vs2012lib.CAVO.Helpers.Instance.DoubleLineBreak}");

            connector = ISSAMO.SQL.MSSQL.Connector.DefaultConnector;
            callerId = new ISSAMO.SQL.MSSQL.SQLQueryCallerID("dap-talmelor-ProcessHRMRecords");

            vs2012lib.Trimel.Trimel.Instance.Uzivatel = Global.Functions.G_KOD_POSTA;

            // Upper-casing makes the later "HRH" and "HRM" comparisons case-insensitive for the
            // caller's value.
            templateType = templateType.ToUpper();

            printParameters = vs2012lib.Trimel.Talmelor.PrintParameters.GetPrintParametersByTMST(connector, templateID);
            printParameters.TemplatesRootDirectory = Global.Functions.G_TalmelorVzor;
            printParameters.Records = records;
            // Writing to documents needs three things: a dialog window; either its zapdodokl flag
            // or preview mode (G_POHLAD) being off; and the template record's T_DOKLAD flag
            // reading as true. With no dialog the result is false.
            var writeToDocuments = (printDialogueWindow != null && (printDialogueWindow.zapdodokl == true || !Global.Functions.G_POHLAD)
                && ISSAMO.TypeExtensions.StaticWrappers.StringExtensionsWrapper.ToBoolCAVOLegacy3(printParameters.TemplateRecord.T_DOKLAD.Trim()));

            if (writeToDocuments)
            {
                printParameters.WriteToDocuments = true;
            }

            // Velmi dôležitý riadok, ktorým sa načíta príkazový súbor HRM, expanduje sa a interpretuje
            printParameters.CommandFileContent = Functions.ReadHRM(printParameters.TemplateFullPath, printParameters.CommandFileFullPath);
            // Velmi dôležitý riadok, ktorým sa vytvorí zoznam polí
            printParameters.FieldList = Functions.CreateFieldListHRM(printParameters.CommandFileContent, printParameters.CommandFileContent);

            ISSAMO.Core.IO.FileSystem.CleanPrintDirectories();
            ISSAMO.Core.IO.FileSystem.ClearPrintDirectory();

            // Skopíruje sa HTML vzor a nasledne nad ním prebehnu všetky operácie
            printFilePath = Path.Combine(printParameters.PrintRootDirectory, printParameters.TemplateFileName);
            // File.Copy is called without overwrite, so it throws if a file of that name already
            // exists in the print root. Every merge below reads from this shared copy, not from
            // the caller's original.
            File.Copy(templateFilePath, printFilePath);

            oInfo = new TestOznam(Global.Functions.oShellOkno);
            oInfo.Show();
            numberOfPrintingFiles = 0;
            // The second condition guarantees one pass in single-document mode even when RecNo is
            // already past RecCount, for example on an empty selection. Bulk mode runs only while
            // the record pointer is inside the selection.
            while (records.RecNo <= records.RecCount || (!bulkPrint && numberOfPrintingFiles == 0))
            {
                warningText = null;
                // The counter grows at the top of each pass, so records skipped by the warning
                // branch below also count toward the G_TALMELOR_POCET limit.
                numberOfPrintingFiles += 1;
                if (templateType == "HRH")
                {
                    // Ak je poplatník v UPVS pre HTML šablóny nebude generovať EMail ale inú informáciu.
                    if (vs2012lib.Trimel.Trimel.Instance.O_DaP.JeSchrankaUPVSAktivna((int)XSharp.RT.Functions.IVarGet(records, "RODCIS")))
                    {
                        warningText = "Tento poplatník má aktívnu schránku ÚPVS. Poplatníkovi vytvorte a odošlite riadny úradný dokument elektronickou poštou.";
                    }
                    else if (!vs2012lib.Trimel.Trimel.Instance.O_DaP.JeEMailPovoleny((int)XSharp.RT.Functions.IVarGet(records, "RODCIS")))
                    {
                        warningText = "Tento poplatník nemá povolené odosielanie správ EMailom.";
                    }

                    if (!string.IsNullOrWhiteSpace(warningText))
                    {
                        // In single mode the warning is shown and the loop ends, so no document is
                        // produced for that taxpayer.
                        if (!bulkPrint)
                        {
                            UtilityFunctions.Functions.OZT("Upozornenie", warningText);
                            break;
                        }

                        // In bulk mode the same stop rules as at the end of the loop apply to a
                        // warned record, but that record gets no document before the stop.
                        if (!XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_POCET)
                            && numberOfPrintingFiles >= XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_POCET))
                        {
                            break;
                        }

                        // The empty check comes before indexing the first character. The numeric
                        // match is only tried when G_TALMELOR_PO starts with a digit.
                        if (!XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_PO)
                            && Global.Functions.G_TALMELOR_PO[0] >= '0'
                            && Global.Functions.G_TALMELOR_PO[0] <= '9'
                            && XSharp.RT.Functions.IVarGet(records, "RODCIS") == XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_PO))
                        {
                            break;
                        }

                        // The warned record is skipped without producing a document. If the skip
                        // fails, the loop ends.
                        if (UtilityFunctions.Functions.SQLSelectSkip(records))
                        {
                            continue;
                        }

                        break;
                    }
                }
                // Each pass gets a new print directory, so the merged file keeps the template file
                // name without colliding with earlier records.
                printDirectoryPath = ISSAMO.Core.IO.FileSystem.GetNewPrintDirectory();
                newFilePath = Path.Combine(printDirectoryPath, printParameters.TemplateFileName);

                if (bulkPrint)
                {
                    // Progress shows the counter and a total, both padded by Str to width 5. For
                    // example, pass 3 with G_TALMELOR_POCET "10" shows "    3/10", where "10" is
                    // G_TALMELOR_POCET itself. Without a positive limit the total is RecCount.
                    oInfo.info(new XSharp.__Usual[]
                    {
                        XSharp.RT.Functions.Str(numberOfPrintingFiles, 5) + "/"
                            + (XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_POCET) > 0 ? Global.Functions.G_TALMELOR_POCET : XSharp.RT.Functions.Str(records.RecCount, 5)),
                        "Príprava tlače\r\n" + XSharp.RT.Functions.IVarGet(records, "Priezvisko")
                    });
                }
                else
                {
                    oInfo.info(new XSharp.__Usual[] { "1/1", "Príprava tlače\r\n" + XSharp.RT.Functions.IVarGet(records, "Priezvisko") });
                }

                var printResult = new vs2012lib.Trimel.Talmelor.PrintResult();
                // A NIL Rodcis1 becomes 0. The stored G_RODCIS1 is later written to the document
                // row as rodcis2.
                if (XSharp.RT.Functions.IVarGet(records, "Rodcis1") == XSharp.__Usual._NIL)
                {
                    Global.Functions.G_RODCIS1 = 0;
                }
                else
                {
                    Global.Functions.G_RODCIS1 = (int)XSharp.RT.Functions.IVarGet(records, "Rodcis1");
                }

                // Cleared before field evaluation so a value left by the previous record does not
                // reach this record's Obalka column.
                Global.Functions.G_CISLO_KONANIA = "";

                EvaluateFieldListHRM((FieldListHRM)printParameters.FieldList);

                dateTime = "";

                dateTemp = System.DateTime.Now;
                if (templateType == "HRH")
                {
                    mailMerger = new ISSAMO.Core.HTML.HTMLMailMerger(printFilePath, newFilePath);
                    // Fields flagged Empty are not added to the merger at all. Type C values are
                    // trimmed text, type N values are converted to text, and any other type is
                    // merged as an empty string.
                    for (index = 0; index <= ((FieldListHRM)printParameters.FieldList).Fields.Count - 1; index += 1)
                    {
                        itemFieldListHRM = (FieldListHRMItem)((FieldListHRM)printParameters.FieldList).Fields[index];
                        if (itemFieldListHRM.Empty == true)
                        {
                            continue;
                        }

                        if (itemFieldListHRM.ValueType == "C")
                        {
                            stringValue = itemFieldListHRM.ValueString.Trim();
                        }
                        else if (itemFieldListHRM.ValueType == "N")
                        {
                            stringValue = XSharp.RT.Functions.AsString(itemFieldListHRM.ValueNumeric).Trim();
                        }
                        else
                        {
                            stringValue = string.Empty;
                        }

                        mailMerger.AddValue(itemFieldListHRM.Name, stringValue);
                    }

                    // Merge reads the shared template copy and writes the filled result to
                    // newFilePath in this record's directory.
                    mailMerger.Merge();

                    var printResultItem = new vs2012lib.Trimel.Talmelor.PrintResultItem(newFilePath);
                    // The merged HTML file is the only item added on this path, with the highest
                    // priority and marked for sending. The text "EMail-Priamo" stored next ends up
                    // in the document row's PidGinis.
                    printResultItem.Priority = int.MaxValue;
                    printResultItem.ToSend = true;
                    printResult.Items.Add(printResultItem);
                    dateTime = "EMail-Priamo";
                }
                else if (templateType == "HRM")
                {
                    // The HRM path builds and fills the HRM2 SQL table from the evaluated field
                    // list and adds no item to printResult.
                    Functions.CreateSQLTableHRM2((FieldListHRM)printParameters.FieldList);
                    Functions.InsertSQLTableHRM2((FieldListHRM)printParameters.FieldList);
                }
                var mainFile = printResult.GetMainFile();

                // Amounts are reset on every pass so one taxpayer's split cannot carry over to the
                // next.
                pPlatbaNeplatimBytyCastka = 0.0;
                pPlatbaNeplatimStavbyCastka = 0.0;
                pPlatbaNeplatimPozemkyCastka = 0.0;
                pPlatbaNeplatimPesCastka = 0.0;
                pPlatbaMasPrednostPredpisCastka = 0.0;
                pPlatbaMasPrednostNevyuctovaniaCastka = 0.0;

                // The split is only computed for payment types "6" and "O". Under constant symbol
                // "02", each component is taken only when its source is not NIL, and the three
                // global arrays contribute their first element only when present and non-empty.
                if (paymentType == "6" || paymentType == "O")
                {
                    if (Global.Functions.G_KSYMBOL == "02")
                    {
                        if (ApartmentValue != XSharp.__Usual._NIL)
                        {
                            pPlatbaNeplatimBytyCastka = (XSharp.__Float)ApartmentValue;
                        }

                        if (BuildingValue != XSharp.__Usual._NIL)
                        {
                            pPlatbaNeplatimStavbyCastka = (XSharp.__Float)BuildingValue;
                        }

                        if (LandValue != XSharp.__Usual._NIL)
                        {
                            pPlatbaNeplatimPozemkyCastka = (XSharp.__Float)LandValue;
                        }

                        if (Global.Functions.G_SUMAPES != null && XSharp.RT.Functions.Len(Global.Functions.G_SUMAPES) != 0)
                        {
                            pPlatbaNeplatimPesCastka = (XSharp.__Float)Global.Functions.G_SUMAPES[0];
                        }

                        if (Global.Functions.G_SUMAAUP != null && XSharp.RT.Functions.Len(Global.Functions.G_SUMAAUP) != 0)
                        {
                            pPlatbaMasPrednostPredpisCastka = (XSharp.__Float)Global.Functions.G_SUMAAUP[0];
                        }

                        if (Global.Functions.G_SUMAAUN != null && XSharp.RT.Functions.Len(Global.Functions.G_SUMAAUN) != 0)
                        {
                            pPlatbaMasPrednostNevyuctovaniaCastka = (XSharp.__Float)Global.Functions.G_SUMAAUN[0];
                        }
                    }

                    // For ROZVOJ in Bratislava the sum is split 68% to byty and the rest to
                    // stavby, replacing the values above. For example, a G_TALMELOR_SUMA of 50
                    // gives 34.00 and 16.00.
                    if (Global.Functions.G_FORMAT_BEZ_ROK[0] == "ROZVOJ" && Global.Functions.G_Bratislava)
                    {
                        pPlatbaNeplatimBytyCastka = (XSharp.__Float)XSharp.RT.Functions.Round(Global.Functions.G_TALMELOR_SUMA / 100 * 68, 2);
                        pPlatbaNeplatimStavbyCastka = Global.Functions.G_TALMELOR_SUMA - pPlatbaNeplatimBytyCastka;
                    }
                }

                if (printParameters.WriteToDocuments)
                {
                    query = connector.GetQuery(callerId);
                    try
                    {
                        // Gets the next sequence number for this year, constant symbol and RODCIS.
                        // It becomes rodcis1 and the suffix of cpodania.
                        value2 = vs2012lib.Trimel.DaP.DaP.Instance.DOKLADY_VratNasledujuceRodcis1(Global.Functions.G_ROK, Global.Functions.G_KSYMBOL, (int)XSharp.RT.Functions.IVarGet(records, "RODCIS"));
                        docTable = new ISSAMO.Model.Definitions.DaP.Tables.DOKLADY();
                        // The server timestamp identifies the row and is copied into each archived
                        // file's ID_EXT_APP, linking the files to this row.
                        docTable.tmst = ISSAMO.SQL.MSSQL.Functions.GetServerTimeStamp1(connector);

                        docTable.RODCIS = (int)XSharp.RT.Functions.IVarGet(records, "RODCIS");
                        docTable.PRIEZV = string.Empty;
                        docTable.KS = Global.Functions.G_KSYMBOL;

                        docTable.PRAV = Global.Functions.G_PRAV;

                        docTable.DATUM = dateTemp.ToString("dd.MM.yyyy");
                        docTable.DATDOR = "";
                        docTable.POPIS = templateDescription.Trim();
                        docTable.DRUHDOKL = templateDocumentType.Trim();
                        docTable.CISDOKL = "";
                        docTable.sumadokl = Convert.ToDecimal((double)Global.Functions.G_TALMELOR_SUMA);
                        docTable.A_ROK = Global.Functions.G_ROK;
                        docTable.priezvisko = ((string)XSharp.RT.Functions.IVarGet(records, "Priezvisko")).Trim();
                        docTable.prijata = ".F.";
                        // The filing number joins RODCIS and the sequence number. For example,
                        // RODCIS 1234 with sequence 5 gives "1234-5"; it is also used as the
                        // files' EVC.
                        docTable.cpodania = XSharp.RT.Functions.IVarGet(records, "RODCIS").ToString() + "-" + value2.ToString();
                        docTable.rodcis1 = value2;
                        docTable.rodcis2 = Global.Functions.G_RODCIS1;
                        docTable.cisposta = "";
                        docTable.datposta = "";
                        docTable.datpredpis = "";
                        docTable.datstorno = "";
                        docTable.TalmelorTyp = templateDocumentType.Trim();
                        docTable.DruhPredpisu = paymentType;
                        docTable.POV_RODCIS = 0;
                        docTable.ID_MCASTI = 0;
                        docTable.DatPrav = "";
                        docTable.TypGinis = "";
                        docTable.PidGinis = dateTime;
                        docTable.Obalka = Global.Functions.G_CISLO_KONANIA;
                        docTable.KodObalka = 0;
                        docTable.DatPrav1 = "";
                        docTable.byty = Convert.ToDecimal((double)pPlatbaNeplatimBytyCastka);
                        docTable.stavby = Convert.ToDecimal((double)pPlatbaNeplatimStavbyCastka);
                        docTable.pozemky = Convert.ToDecimal((double)pPlatbaNeplatimPozemkyCastka);
                        docTable.pes = Convert.ToDecimal((double)pPlatbaNeplatimPesCastka);
                        docTable.autpred = Convert.ToDecimal((double)pPlatbaMasPrednostPredpisCastka);
                        docTable.autnevyh = Convert.ToDecimal((double)pPlatbaMasPrednostNevyuctovaniaCastka);
                        docTable.sumauhr = Convert.ToDecimal(0);
                        // Nothing is recorded as paid yet (sumauhr 0), so the remaining amount
                        // equals the full document sum.
                        docTable.sumazost = Convert.ToDecimal((double)Global.Functions.G_TALMELOR_SUMA);
                        docTable.StavRegZaznamu = "";

                        // The row is inserted with KodObalka 0 and updated after the files are
                        // written.
                        docTable.Insert(connector);

                        for (index = 0; index <= printResult.Items.Count - 1; index += 1)
                        {
                            printResult.Items[index].File.metadata.ID_EXT_APP = docTable.tmst;
                            printResult.Items[index].File.metadata.VZNIK = "Vlastný";
                            printResult.Items[index].File.metadata.DRUH = "Pošta";
                            printResult.Items[index].File.metadata.TYP = ((string)Global.Functions.G_FORMAT[0]).Trim();
                            printResult.Items[index].File.metadata.NAZOV = printParameters.TemplateDescription;
                            printResult.Items[index].File.metadata.POPIS = printParameters.TemplateDocumentType;
                            printResult.Items[index].File.metadata.EVC = docTable.cpodania;
                            printResult.Items[index].File.metadata.VERZIA = 0;
                            printResult.Items[index].File.metadata.SUMA = docTable.sumadokl;

                            printResult.Items[index].File.metadata.AUTOR_NAZ = docTable.priezvisko;
                            printResult.Items[index].File.metadata.AUTOR_IDADR = 0;
                            printResult.Items[index].File.metadata.PRISTUP = "xxxx";
                            printResult.Items[index].File.metadata.JAZYK = "";
                            printResult.Items[index].File.metadata.POZN = "";
                            printResult.Items[index].File.metadata.DETAIL1 = "";
                            printResult.Items[index].File.metadata.DETAIL2 = "";
                            printResult.Items[index].File.metadata.ROK = ISSAMO.TypeExtensions.StaticWrappers.ObjectExtensionsWrapper.ConvertToInt32Value(Global.Functions.G_ROK);
                            printResult.Items[index].File.metadata.EVC_DOKLAD = "";
                            printResult.Items[index].File.metadata.STUPEN_OCHR = "";
                            printResult.Items[index].File.metadata.FYZ_ULOZ = "";
                            printResult.Items[index].File.metadata.KAT_DOKL = "";
                            printResult.Items[index].File.metadata.DOBA_ARCH = 0;

                            // The DMS file name is derived from the template file name, the
                            // document type taken from G_FORMAT, RODCIS and the sequence number.
                            printResult.Items[index].File.FileName = vs2012lib.Trimel.DaP.DaP.Instance.VytvorNazovSuboruPreDMS(
                                    printParameters.TemplateFileName,
                                    printResult.Items[index].File.metadata.TYP,
                                    docTable.RODCIS,
                                    docTable.rodcis1
                                );

                            printResult.Items[index].File.metadata_ext.Neplatny = "";
                            printResult.Items[index].File.metadata_ext.Platny_Do = "";
                            printResult.Items[index].File.metadata_ext.Nahradeny_ID = 0;
                            printResult.Items[index].File.metadata_ext.Busy = "";
                            printResult.Items[index].File.metadata_ext.Uziv_Busy = "";
                            printResult.Items[index].File.metadata_ext.ID_Podanie = "";
                            printResult.Items[index].File.metadata_ext.ID_Priloha = "";
                            printResult.Items[index].File.metadata_ext.JePodpis = false;
                            printResult.Items[index].File.metadata_ext.JeFormular = false;
                            printResult.Items[index].File.metadata_ext.NaOdoslanie = false;
                            printResult.Items[index].File.metadata_ext.TypFormulara = "";
                            printResult.Items[index].File.metadata_ext.VerziaFormulara = "";
                            printResult.Items[index].File.metadata_ext.JeBlokovany = false;

                            // Each result item is written to DMS with the metadata set above.
                            vs2012lib.Trimel.Dms.Dms.Instance.ZapisSubor2(printResult.Items[index].File);
                        }

                        // The row's KodObalka is set from the main file's metadata ID after the
                        // loop has written the files, then saved with Update.
                        docTable.KodObalka = mainFile.File.metadata.ID;
                        docTable.Update(connector);

                        query.Commit(callerId);
                    }
                    catch
                    {
                        // On any failure the work is rolled back through the same query and caller
                        // id, and the exception is rethrown. This ends the whole run.
                        query.Rollback(callerId);
                        throw;
                    }
                }

                // Cleared again once the row is written, so the value does not carry over to the
                // next record.
                Global.Functions.G_CISLO_KONANIA = "";

                if (Global.Functions.G_POHLAD)
                {
                    var pszList = new List<IntPtr>();
                    try
                    {
                        // In preview mode the main file is opened with the shell "open" verb and
                        // show mode 1. The native strings collected in pszList are released in the
                        // finally block even if the call throws.
                        VOWin32APILibrary.Functions.ShellExecute(
                            null,
                            new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("open", pszList)),
                            new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(mainFile.FilePath, pszList)),
                            IntPtr.Zero,
                            IntPtr.Zero,
                            1);
                    }
                    finally
                    {
                        XSharp.Internal.CompilerServices.String2PszRelease(pszList);
                    }
                }

                // Single mode produces exactly one document, so the loop ends after its first
                // completed pass.
                if (!bulkPrint)
                {
                    break;
                }

                // Bulk printing stops once the pass counter reaches the numeric value of
                // G_TALMELOR_POCET; for "10" that is after the tenth pass.
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_POCET)
                    && numberOfPrintingFiles >= XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_POCET))
                {
                    break;
                }

                // When G_TALMELOR_PO holds a number, the run stops after the record whose RODCIS
                // equals it. That record is still produced.
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_PO)
                    && Global.Functions.G_TALMELOR_PO[0] >= '0'
                    && Global.Functions.G_TALMELOR_PO[0] <= '9'
                    && XSharp.RT.Functions.IVarGet(records, "RODCIS") == XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_PO))
                {
                    break;
                }

                // Moves to the next record. A failed skip ends the loop; otherwise the while
                // condition checks RecNo again.
                if (!UtilityFunctions.Functions.SQLSelectSkip(records))
                {
                    break;
                }
            }

            // The progress window is closed once the loop ends. The function always returns NIL;
            // the results are the files, rows and DMS entries written along the way.
            oInfo.EndWindow(true);
            return XSharp.__Usual._NIL;
        }
    }
}
