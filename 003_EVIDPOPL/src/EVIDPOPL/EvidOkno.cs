/*
 * Cross-checks print templates between the template table (tlaclib1 or tlaclib, chosen by
 * G_Tlaclib1) and the template folder on disk, and builds a text report of mismatches. First it
 * walks every table row, lists rows whose file is missing, and after two confirmations deletes
 * chosen rows through the Owner's StmtExec, then commits. Then it lists the folder and its
 * subfolders two levels deep, and queries the table once per .txt, .doc or .rpt file to report
 * files no row refers to. A progress window stays open throughout and is closed on every exit
 * path. The report is written to a temp file and opened only when something was found.
 */
using System;
using XSharp;
using VO;

public partial class EvidOkno : VO.DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Evidencia_poplatníkov_Kontrola_TLACLIB(params __Usual[] x)
    {
        SQLSelect oSqlSelect;
        string cSelect = "", cText = "", cVzor, cTmst;
        TestOznam oTest;
        bool lNotEmpt = false, lVzorNenajdenyL = false;
        bool lDovolitVymazanieZTlaclib = false;
        // aTmst and aVzor are parallel: entry h of each describes the same row picked for
        // deletion. aVzor is later reset and reused for file names.
        __Array aTmst = new __Array(new __Usual[0]), aVzor = new __Array(new __Usual[0]);
        // Directory() entries are arrays whose element 0 is the name and element 4 the attribute
        // string; aSubdir and aSubdir1 hold first- and second-level folder names.
        __Array aVzor1, aVzor2, aSubdir, aSubdir1;
        __Array aPolozka;
        uint i, l;
        int k;

        oTest = new TestOznam(new __Usual(Global.Functions.oShellOkno));
        oTest.Show();
        // The window is shown before any query so that every early return below can close it with
        // EndWindow.
        oTest.info(Global.Functions.G_FORMAT[0], "Kontrola TLACLIB");

        cSelect = Global.Functions.G_Tlaclib1 ? "select * from tlaclib1 order by t_format" : "select * from tlaclib order by t_format";
        oSqlSelect = new SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
        oSqlSelect.Execute();
        // A false result from ShowSelError_xide is taken as a failed query; the window is closed
        // and the method ends without a report.
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSqlSelect)))
        {
            oTest.EndWindow();
            return __Usual._NIL;
        }
        // BoF and EoF together mean the result set has no rows.
        if ((bool)oSqlSelect.BoF && (bool)oSqlSelect.EoF)
        {
            oTest.EndWindow();
            AssessmentUtils.Functions.OZT("Prázdne TLACLIB", cSelect);
            return __Usual._NIL;
        }

        cText += "Vzor existujúci v TLACLIB a neexistujúci v " + Global.Functions.G_TalmelorVzor + "-----------\n\n";
        while (!(bool)oSqlSelect.EoF)
        {
            // t_vzor is trimmed before use, so stored padding does not affect the file check.
            cVzor = XSharp.Core.Functions.AllTrim((string)oSqlSelect.FIELDGET(FieldSymbols._t_vzor));
            cTmst = XSharp.Core.Functions.AllTrim((string)oSqlSelect.FIELDGET(FieldSymbols._tmst));
            // A value without ":" has no drive part and is read as relative to a base folder. For
            // example, "ZakladneVzory\a.rpt" gets G_TalmelorVzorZakladneVzory in front, while
            // "a.rpt" gets G_TalmelorVzor.
            if (XSharp.Core.Functions.At(":", cVzor) == 0)
            {
                if (XSharp.Core.Functions.At("zakladnevzory", XSharp.Core.Functions.Lower(cVzor)) != 0)
                {
                    cVzor = Global.Functions.G_TalmelorVzorZakladneVzory + "\\" + cVzor;
                }
                else
                {
                    cVzor = Global.Functions.G_TalmelorVzor + "\\" + cVzor;
                }
            }
            if (!XSharp.Core.Functions.File(cVzor))
            {
                // The question whether deletion is allowed is asked only at the first missing
                // file; that one answer then applies to every later missing row.
                if (!lVzorNenajdenyL)
                {
                    lVzorNenajdenyL = true;
                    lDovolitVymazanieZTlaclib = (bool)AssessmentUtils.Functions.OznamOtazka("Vzor existujúci v TLACLIB a neexistujúci na disku", "Chceš aj vymazanie z TalmelorLib?");
                }
                // Each missing row adds a report line: t_format padded to 20, t_popis padded to
                // 50, then the resolved path.
                cText += (string)AssessmentUtils.Functions.leftJustify(oSqlSelect.FIELDGET(FieldSymbols._t_format), 20) + " " + (string)AssessmentUtils.Functions.leftJustify(oSqlSelect.FIELDGET(FieldSymbols._t_popis), 50) + cVzor + "\n";
                lNotEmpt = true;
                if (lDovolitVymazanieZTlaclib)
                {
                    if ((bool)AssessmentUtils.Functions.OznamOtazka("Chceš vymazať z Tlaclib?", (string)AssessmentUtils.Functions.leftJustify(oSqlSelect.FIELDGET(FieldSymbols._t_format), 20) + "\n" + (string)AssessmentUtils.Functions.leftJustify(oSqlSelect.FIELDGET(FieldSymbols._t_popis), 50) + "\n" + cVzor))
                    {
                        XSharp.RT.Functions.AAdd(aTmst, cTmst);
                        // The raw field value is stored, not the resolved cVzor, so the DELETE
                        // below compares against the column as stored.
                        XSharp.RT.Functions.AAdd(aVzor, oSqlSelect.FIELDGET(FieldSymbols._t_vzor));
                    }
                }
            }
            oSqlSelect.Skip();
        }
        // Deletions wait until the select is closed, so rows are never removed while the result
        // set is still being read.
        oSqlSelect.Close();
        if (XSharp.RT.Functions.ALen(aTmst) != 0)
        {
            for (int h = 0; h < (int)XSharp.RT.Functions.ALen(aTmst); h++)
            {
                // Each row picked for deletion is confirmed a second time before its DELETE runs.
                if ((bool)AssessmentUtils.Functions.OznamOtazka("Chceš naozaj vymazať z TalmelorLib?", aVzor[h]))
                {
                    if (Global.Functions.G_Tlaclib1)
                    {
                        cSelect = "delete from tlaclib1 where tmst='" + EscapeSqlLiteral((string)aTmst[h]) + "' and t_vzor='" + EscapeSqlLiteral((string)aVzor[h]) + "'";
                    }
                    else
                    {
                        cSelect = "delete from tlaclib where tmst='" + EscapeSqlLiteral((string)aTmst[h]) + "' and t_vzor='" + EscapeSqlLiteral((string)aVzor[h]) + "'";
                    }
                    // If a DELETE fails, the Owner rolls back and the method returns, so no later
                    // step runs and no report is written.
                    if (!(bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", cSelect))
                    {
                        oTest.EndWindow();
                        XSharp.RT.Functions.Send(this.Owner, "Rollback");
                        return __Usual._NIL;
                    }
                }
            }
        }
        // Commit is sent even when no row was deleted.
        XSharp.RT.Functions.Send(this.Owner, "Commit");

        // The "D" attribute makes Directory() return folders as well as files.
        aVzor1 = XSharp.RT.Functions.Directory(Global.Functions.G_TalmelorVzor + "\\*.*", "D");
        i = XSharp.RT.Functions.ALen(aVzor1);
        if (i == 0)
        {
            oTest.EndWindow();
            AssessmentUtils.Functions.OZT("Žiadne vzory", Global.Functions.G_TalmelorVzor + "\\*.*");
            return __Usual._NIL;
        }
        aVzor = new __Array(new __Usual[0]);
        aSubdir = new __Array(new __Usual[0]);
        // k counts the template files in aVzor. The check loop below runs to k, not to the array
        // length.
        k = 0;
        // najskor zaznamenat vsetky adresare
        for (int j = 0; j < i; j++)
        {
            aPolozka = (__Array)aVzor1[j];
            // "." and ".." are skipped so the scan never walks back up or repeats the current
            // folder.
            if (!__Usual.__InexactEquals(aPolozka[0], ".") && !__Usual.__InexactEquals(aPolozka[0], ".."))
            {
                // An entry whose attribute matches "D" is recorded as a folder and not checked as
                // a file.
                if (__Usual.__InexactEquals(aPolozka[4], "D"))
                {
                    XSharp.RT.Functions.AAdd(aSubdir, aPolozka[0]);
                    continue;
                }
                else if (XSharp.Core.Functions.At(".txt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".doc", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".rpt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0)
                {
                    k += 1;
                    XSharp.RT.Functions.AAdd(aVzor, aPolozka[0]);
                }
            }
        }
        // ak nie je subor v tlaclib, vypisat
        cText += "\n\nVzor existujúci v " + Global.Functions.G_TalmelorVzor + " a neexistujúci v TLACLIB -----------\n\n";
        for (int j = 0; j < k; j++)
        {
            if (Global.Functions.G_Tlaclib1)
            {
                // Root-level files are looked up by bare file name, so they match only rows whose
                // t_vzor holds just that name.
                cSelect = "select * from tlaclib1 where t_vzor='" + EscapeSqlLiteral((string)aVzor[j]) + "'";
            }
            else
            {
                cSelect = "select * from tlaclib where t_vzor='" + EscapeSqlLiteral((string)aVzor[j]) + "'";
            }
            oSqlSelect = new SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
            oSqlSelect.Execute();
            if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSqlSelect)))
            {
                oTest.EndWindow();
                return __Usual._NIL;
            }
            // No row with that t_vzor means the file is not in the table, and its full path is
            // reported.
            if ((bool)oSqlSelect.BoF && (bool)oSqlSelect.EoF)
            {
                cText = cText + Global.Functions.G_TalmelorVzor + "\\" + (string)aVzor[j] + "\n";
                lNotEmpt = true;
            }
            oSqlSelect.Close();
        }
        // skontrolovat existenciu adresarov a ich obsah
        for (int j = 0; j < (int)XSharp.RT.Functions.ALen(aSubdir); j++)
        {
            // aSubdir1 is recreated for each first-level folder, so second-level folders are never
            // mixed between parents.
            aSubdir1 = new __Array(new __Usual[0]);
            aVzor2 = XSharp.RT.Functions.Directory(Global.Functions.G_TalmelorVzor + "\\" + (string)aSubdir[j] + "\\*.*", "D");
            l = XSharp.RT.Functions.ALen(aVzor2);
            for (int h = 0; h < l; h++)
            {
                aPolozka = (__Array)aVzor2[h];
                if (!__Usual.__InexactEquals(aPolozka[0], ".") && !__Usual.__InexactEquals(aPolozka[0], ".."))
                {
                    if (__Usual.__InexactEquals(aPolozka[4], "D"))
                    {
                        XSharp.RT.Functions.AAdd(aSubdir1, aPolozka[0]);
                        continue;
                    }
                    else if (XSharp.Core.Functions.At(".txt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".doc", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".rpt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0)
                    {
                        if (Global.Functions.G_Tlaclib1)
                        {
                            // The key looked up is the path relative to G_TalmelorVzor, for
                            // example "sub\a.txt".
                            cSelect = "select * from tlaclib1 where t_vzor='" + EscapeSqlLiteral((string)aSubdir[j] + "\\" + (string)aPolozka[0]) + "'";
                        }
                        else
                        {
                            cSelect = "select * from tlaclib where t_vzor='" + EscapeSqlLiteral((string)aSubdir[j] + "\\" + (string)aPolozka[0]) + "'";
                        }
                        oSqlSelect = new SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
                        oSqlSelect.Execute();
                        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSqlSelect)))
                        {
                            oTest.EndWindow();
                            return __Usual._NIL;
                        }
                        if ((bool)oSqlSelect.BoF && (bool)oSqlSelect.EoF)
                        {
                            cText = cText + Global.Functions.G_TalmelorVzor + "\\" + (string)aSubdir[j] + "\\" + (string)aPolozka[0] + "\n";
                            lNotEmpt = true;
                        }
                        oSqlSelect.Close();
                    }
                }
            }
            // Second-level folders are scanned in the same way, with keys such as
            // "sub\inner\a.txt".
            if (XSharp.RT.Functions.ALen(aSubdir1) != 0)
            {
                for (int z = 0; z < (int)XSharp.RT.Functions.ALen(aSubdir1); z++)
                {
                    aVzor2 = XSharp.RT.Functions.Directory(Global.Functions.G_TalmelorVzor + "\\" + (string)aSubdir[j] + "\\" + (string)aSubdir1[z] + "\\*.*", "D");
                    l = XSharp.RT.Functions.ALen(aVzor2);
                    for (int h = 0; h < l; h++)
                    {
                        aPolozka = (__Array)aVzor2[h];
                        if (!__Usual.__InexactEquals(aPolozka[0], ".") && !__Usual.__InexactEquals(aPolozka[0], ".."))
                        {
                            // Folders at the third level are not descended into. Each one is only
                            // listed in the report as an unchecked subfolder, and this alone makes
                            // the report non-empty.
                            if (__Usual.__InexactEquals(aPolozka[4], "D"))
                            {
                                cText = cText + "Nekontrolovaný podadresár - " + Global.Functions.G_TalmelorVzor + "\\" + (string)aSubdir[j] + "\\" + (string)aSubdir1[z] + "\\" + (string)aPolozka[0] + "\n";
                                lNotEmpt = true;
                                continue;
                            }
                            else if (XSharp.Core.Functions.At(".txt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".doc", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0 || XSharp.Core.Functions.At(".rpt", XSharp.Core.Functions.Lower((string)aPolozka[0])) > 0)
                            {
                                if (Global.Functions.G_Tlaclib1)
                                {
                                    cSelect = "select * from tlaclib1 where t_vzor='" + EscapeSqlLiteral((string)aSubdir[j] + "\\" + (string)aSubdir1[z] + "\\" + (string)aPolozka[0]) + "'";
                                }
                                else
                                {
                                    cSelect = "select * from tlaclib where t_vzor='" + EscapeSqlLiteral((string)aSubdir[j] + "\\" + (string)aSubdir1[z] + "\\" + (string)aPolozka[0]) + "'";
                                }
                                oSqlSelect = new SQLSelect(cSelect, new __Usual(Global.Functions.oSpojenie1));
                                oSqlSelect.Execute();
                                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSqlSelect)))
                                {
                                    oTest.EndWindow();
                                    return __Usual._NIL;
                                }
                                if ((bool)oSqlSelect.BoF && (bool)oSqlSelect.EoF)
                                {
                                    cText = cText + Global.Functions.G_TalmelorVzor + "\\" + (string)aSubdir[j] + "\\" + (string)aSubdir1[z] + "\\" + (string)aPolozka[0] + "\n";
                                    lNotEmpt = true;
                                }
                                oSqlSelect.Close();
                            }
                        }
                    }
                }
            }
        }
        // The window is closed before the report file is opened or the final message shown.
        oTest.EndWindow();
        if (lNotEmpt)
        {
            // The report is written to kontrtlaclib.txt in G_TEMP_TXT, overwriting any earlier
            // one, and then opened.
            XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\kontrtlaclib.txt", cText);
            AssessmentUtils.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\kontrtlaclib.txt");
        }
        else
        {
            // With nothing found, only a short message is shown and no file is written.
            AssessmentUtils.Functions.OZT("Kontrola TLACLIB", "Bez závad");
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal. For example,
    /// "O'Neil.rpt" becomes "O''Neil.rpt". A null value is returned unchanged.
    /// </summary>
    private static string EscapeSqlLiteral(string cText)
    {
        return cText == null ? cText : cText.Replace("'", "''");
    }
}
