/*
 * Button handlers on a data window that act on the current row of oSFSub_Form3's server. Each
 * handler reads the template path from T_VZOR. A path with no colon is made absolute under one of
 * two global template folders, chosen by whether it contains "zakladnevzory". btneditvzor picks an
 * editor from T_RIAD and T_PROGRAM, and for "SQL:" templates it round-trips the text through a
 * temp file and the vzory table. btnEditZac opens the template's ".zac" sibling, and
 * btnEmailDokument fetches the template and its companion files through DownloadFenrevia, then
 * lists the file names received.
 */
using System;
using VO;
using XSharp;
using vs2012lib;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class TalmelorOkno : DataWindow
{
    /// <summary>
    /// Returns NIL when the server has no rows. Branches that finish normally close the window with
    /// EndWindow, while early returns and caught exceptions leave it open.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    virtual public __Usual btneditvzor(params __Usual[] x)
    {
        string cVzor = "";
        string cText = "";
        string cObjednavatelTalmelor = "";
        string cConn = "";
        string cStmt = "";
        string cSubor = "";
        string cRiad = "";
        string cProgram = "";
        object oWordApp = null;
        object oWordDocs = null;
        object oWordDoc = null;
        ReportQueue oReport;

        try
        {
            Konzola.WriteBeginningLine("TalmelorOkno.btneditvzor()");

            // BOF and EOF both true means the server holds no records, so there is nothing to
            // edit.
            if ((bool)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "BOF") && (bool)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "EOF"))
            {
                return __Usual._NIL;
            }

            cVzor = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));

            // A colon marks either a drive path or the "SQL:" prefix, and both are left as they
            // are. For example "zakladnevzory\faktura.doc" becomes G_TalmelorVzorZakladneVzory +
            // "\zakladnevzory\faktura.doc".
            if (At(":", cVzor) == 0)
            {
                if (At("zakladnevzory", Lower(cVzor)) != 0)
                {
                    cVzor = Global.Functions.G_TalmelorVzorZakladneVzory + "\\" + cVzor;
                }
                else
                {
                    cVzor = Global.Functions.G_TalmelorVzor + "\\" + cVzor;
                }
            }

            cRiad = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD"));

            cProgram = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_PROGRAM"));

            // An empty T_PROGRAM falls back to the global program, which can send the row into the
            // RP2 branch below.
            if (Empty(cProgram))
            {
                cProgram = Global.Functions.G_TalmelorProgram;
            }

            // The hrz test comes first, so hrz rows only get the warning, even when the program is
            // RP2.
            if (__StringEquals(Lower(cRiad), "hrz"))
            {
                UtilityFunctions.Functions.OZT("Upozornenie", "K zmene vzoru zostavy RPT použi RP2");
            }
            else if (Upper(cProgram) == "RP2" || Lower(cRiad) == "txt")
            {
                // For these templates the text lives in vzory.vzor, keyed by nazov. SubStr from
                // position 5 drops the four-character prefix, so "SQL:dodaci" gives nazov "dodaci"
                // and the temp file G_TEMP_TALMELOR\dodaci.rp2.
                if (__StringEquals(Left(Upper(cVzor), 4), "SQL:"))
                {
                    // Quotes are doubled so that the name stays inside the SQL string literal.
                    cObjednavatelTalmelor = (string)UtilityFunctions.Functions.SelectValueString("vzory", "vzor", "nazov='" + SubStr(cVzor, 5).Replace("'", "''") + "'");

                    MemoWrit(Global.Functions.G_TEMP_TALMELOR + "\\" + SubStr(cVzor, 5) + ".rp2", cObjednavatelTalmelor);

                    TALMELOR.Functions.RunWord("notepad", Global.Functions.G_TEMP_TALMELOR + "\\" + SubStr(cVzor, 5) + ".rp2", "write");

                    // The user must confirm that editing is finished before the temp file is read
                    // back. Answering no returns without saving.
                    if ((bool)UtilityFunctions.Functions.OznamOtazka("Zmena vzoru", "Bola už zmena vzoru vykonaná ?") == false)
                    {
                        return this;
                    }

                    cObjednavatelTalmelor = MemoRead(Global.Functions.G_TEMP_TALMELOR + "\\" + SubStr(cVzor, 5) + ".rp2");

                    // The edited text is shown in the question, so the user sees exactly what will
                    // be written.
                    if ((bool)UtilityFunctions.Functions.OznamOtazka("Chceš uložiť zmenený vzor do SQL ?", cObjednavatelTalmelor) == false)
                    {
                        return this;
                    }

                    cStmt = "update vzory set vzor='" + cObjednavatelTalmelor.Replace("'", "''") + "' where nazov='" + SubStr(cVzor, 5).Replace("'", "''") + "'";

                    // If the update fails, it is rolled back and the window stays open. Only a
                    // successful statement is committed.
                    if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cStmt))
                    {
                        Send(Global.Functions.oShellOkno, "Rollback");

                        return this;
                    }

                    Send(Global.Functions.oShellOkno, "commit");
                }
                else
                {
                    // existujuce vzory su v poznamkovom bloku

                    TALMELOR.Functions.RunWord("notepad", cVzor, "write");
                }
            }

            // eL programove edituje spravidla v programe WORD
            else if (__StringEquals(Lower(cRiad), "hrm") || __StringEquals(Lower(cRiad), "hrr"))
            {
                // hrm and hrr templates must already exist on disk, and a missing file returns
                // false before Word is touched.
                if (File(cVzor) == false)
                {
                    UtilityFunctions.Functions.OZT("RunWord", "Vzor " + cVzor + " neexistuje");

                    return false;
                }

                // The Word object variables start as null and are wrapped in new __Usual values.
                // After a true result the following lines cast G_oApp to a Word application.
                if ((bool)TALMELOR.Functions.WordAplication(new __Usual(oWordApp), new __Usual(oWordDocs), new __Usual(oWordDoc), cConn, cText, cSubor, cVzor, __Usual._NIL, "btnEditVzor") == false)
                {
                    return false;
                }

                Global.Functions.G_oDocs = ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).Documents;

                ((Microsoft.Office.Interop.Word._Application)Global.Functions.G_oApp).Visible = true;

                // FindWindow looks up a top-level window by the class name given and an empty
                // title, and that window is brought to the foreground.
                VOWin32APILibrary.Functions.SetForegroundWindow(VOWin32APILibrary.Functions.FindWindow(new __Psz("OpusApp"), new __Psz("")));

                // Returns true without EndWindow, so this window stays open behind the editor.
                return true;
            }

            // otvarame v programe WORD
            else if (__StringEquals(Lower(cRiad), "doc"))
            {
                // A non-empty global G_EditProgram overrides the row's T_PROGRAM for doc
                // templates.
                if (!Empty(Global.Functions.G_EditProgram))
                {
                    cProgram = Global.Functions.G_EditProgram;
                }
                else
                {
                    cProgram = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_PROGRAM"));
                }

                TALMELOR.Functions.RunWord(cProgram, cVzor);
            }
            else if (__StringEquals(cRiad, "rpt"))
            {
                // rpt templates are handed to the owner window's OpenReport method. This
                // comparison and the ret one below are case-sensitive, unlike the Lower
                // comparisons above.
                Send(this.Owner, "OpenReport", cVzor);
            }
            else if (__StringEquals(cRiad, "ret"))
            {
                // A ret template is opened in a ReportQueue connected with the global ODBC source,
                // SQL_KOD and the password of oSpojenie, then switched to edit mode and shown.
                oReport = new ReportQueue(new __Usual(OwnerWindow));

                oReport.ConnectToDB(Global.Functions.SQL_ODBC_ZDROJ, Global.Functions.SQL_KOD, (string)IVarGet(Global.Functions.oSpojenie, "Password"));

                oReport.Open(cVzor);

                oReport.Edit();

                oReport.Show(1);
            }

            // Reached by every branch that does not return early, including the hrz warning and an
            // unmatched T_RIAD.
            this.EndWindow();
        }
        catch (Exception e)
        {
            // The exception is logged to the console and shown to the user. The window is not
            // closed.
            Konzola.WriteLine("TalmelorOkno.btneditvzor()", e.Message);

            UtilityFunctions.Functions.OZT("Chyba", e.Message);
        }

        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    virtual public __Usual btnEditZac(params __Usual[] x)
    {
        // Held as __Usual so that it can be passed straight to RunWord.
        __Usual cProgram = "notepad";
        string cVzor = "";
        string cOdkaz = "";

        if ((bool)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "BOF") && (bool)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "EOF"))
        {
            return __Usual._NIL;
        }

        cVzor = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));

        if (At(":", cVzor) == 0)
        {
            if (At("zakladnevzory", Lower(cVzor)) != 0)
            {
                cVzor = Global.Functions.G_TalmelorVzorZakladneVzory + "\\" + cVzor;
            }
            else
            {
                cVzor = Global.Functions.G_TalmelorVzor + "\\" + cVzor;
            }
        }

        // Swaps the last three characters for "zac", for example "C:\vzory\faktura.doc" becomes
        // "C:\vzory\faktura.zac". This relies on a three-letter extension.
        cOdkaz = SubStr(cVzor, 1, (Len(cVzor) - 3u)) + "zac";

        if (File(cOdkaz))
        {
            TALMELOR.Functions.RunWord(cProgram, cOdkaz, "write");
        }
        else
        {
            // A missing file only produces a warning through the shell window. EndWindow still
            // runs in both cases.
            Send(Global.Functions.oShellOkno, "WarningMessage", cOdkaz, "Súbor neexistuje");
        }

        this.EndWindow();

        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    virtual public __Usual btnEmailDokument(params __Usual[] x)
    {
        string cOdDoKam = "";
        string cVzorNazov = "";
        string cVzorPath = "";
        string cRiad = "";

        string cOpener = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_VZOR"));

        // The customer name for the current year, with diacritics removed by BezDiakrit, names the
        // remote folder for every download below.
        string cEmailPod = AllTrim((string)UtilityFunctions.Functions.SelectValueString("samo", "zakaznik", "rok='" + Global.Functions.G_ROK + "'"));

        __Array cFileListzip = new __Array();

        String cFileList = "";

        // odstranime priecinky
        cVzorNazov = cOpener;

        cVzorPath = "";

        // Splits T_VZOR into a folder prefix and a file name, following at most 10 backslashes.
        // For example "zakladnevzory\sk\faktura.doc" gives cVzorPath "zakladnevzory\sk\" and
        // cVzorNazov "faktura.doc".
        for (uint i = 1; i <= 10; i += 1)
        {
            if (At("\\", cVzorNazov) != 0)
            {
                cVzorPath = cVzorPath + SubStr(cVzorNazov, 1, At("\\", cVzorNazov));

                cVzorNazov = SubStr(cVzorNazov, At("\\", cVzorNazov) + 1);
            }
            else
            {
                break;
            }
        }

        // A relative path keeps cVzorPath as a subfolder under the chosen base folder. An absolute
        // path becomes the target folder itself, without its trailing backslash, so
        // "C:\vzory\faktura.doc" gives cOdDoKam "C:\vzory" and an empty cVzorPath.
        if ((At(":", cOpener) == 0))
        {
            if (At("zakladnevzory", Lower(cOpener)) != 0)
            {
                cOdDoKam = Global.Functions.G_TalmelorVzorZakladneVzory;
            }
            else
            {
                cOdDoKam = Global.Functions.G_TalmelorVzor;
            }
        }
        else
        {
            cOdDoKam = SubStr(cVzorPath, 1, (Len(cVzorPath) - 1u));

            cVzorPath = "";
        }

        // Fetches "upgrade\vzory\<customer>\<name>" into cOdDoKam\cVzorPath. A false result ends
        // the method without showing the list, and this applies to every download below.
        if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
        {
            return this;
        }

        AAdd(cFileListzip, cVzorNazov);

        cRiad = AllTrim((string)IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_RIAD"));

        // txt, exe and rpt rows need only the main file, which has already been fetched.
        if (__StringEquals(cRiad, "txt") || __StringEquals(cRiad, "exe") || __StringEquals(cRiad, "rpt"))
        {
        }
        else if (__StringEquals(Lower(cRiad), "hrm"))
        {
            // The companion file shares the base name and takes the T_RIAD type as its extension,
            // so "faktura.doc" becomes "faktura.hrm".
            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "hrm";

            if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
            {
                return this;
            }

            AAdd(cFileListzip, cVzorNazov);
        }
        else if (__StringEquals(Lower(cRiad), "hrz"))
        {
            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "hrz";

            if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
            {
                return this;
            }

            AAdd(cFileListzip, cVzorNazov);
        }
        else if (__StringEquals(Lower(cRiad), "hrr"))
        {
            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "hrr";

            if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
            {
                return this;
            }

            AAdd(cFileListzip, cVzorNazov);
        }
        else if (__StringEquals(Lower(cRiad), "doc") || __StringEquals(Lower(cRiad), "wpd"))
        {
            // doc and wpd templates always fetch a ".ria" companion.
            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "ria";

            if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
            {
                return this;
            }

            AAdd(cFileListzip, cVzorNazov);

            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "zzz";

            // The ".zzz" file, and the ".kkk" file below, is fetched only if it already exists at
            // the local target path. Each name is derived from the previous one, so all of them
            // keep the same base name.
            if (File(cOdDoKam + "\\" + cVzorPath + cVzorNazov))
            {
                if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
                {
                    return this;
                }

                AAdd(cFileListzip, cVzorNazov);
            }

            cVzorNazov = SubStr(cVzorNazov, 1, (Len(cVzorNazov) - 3u)) + "kkk";

            if (File(cOdDoKam + "\\" + cVzorPath + cVzorNazov))
            {
                if ((bool)UtilityFunctions.Functions.DownloadFenrevia("upgrade\\vzory\\" + (string)UtilityFunctions.Functions.BezDiakrit(cEmailPod) + "\\" + cVzorNazov, cOdDoKam + "\\" + cVzorPath) == false)
                {
                    return this;
                }

                AAdd(cFileListzip, cVzorNazov);
            }
        }

        uint ii = 1;

        // The array is 1-based in the loop and 0-based in the indexer, hence jj - 1. Each received
        // name ends with CRLF.
        for (uint jj = ii; jj <= Len(cFileListzip); jj += 1)
        {
            cFileList = (cFileList + ((string)cFileListzip[(int)(jj) - 1] + "\r\n"));
        }

        // The summary lists only the files that were actually downloaded.
        UtilityFunctions.Functions.OZT("Príjem vzoru z Trimelu ukončený", cFileList);

        return this;
    }
}
