/*
 * Builds output documents from a template by calling DOKLAD_TALMELOR on the template and on
 * sibling files whose names are the template path minus its last three characters plus "zac",
 * "zzz", "kkk" or "kon". The result is then opened with RunWord, sent by email, or merged.
 * TalmelorRIA has two modes. The repeated mode walks the browser's rows, marking each row in the
 * G_VYMERC table and writing one numbered temp file per page. The single mode writes one file.
 * Both modes share state through globals such as G_TalmelorEOF, C_TalmelorTmpSubor and
 * G_TALMELOR_SUMA, which are reset here before the template calls run. TalmelorRP2 renders a
 * template and then shows a fixed report.
 */
using System;

using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static TALMELOR.Functions;
using static Utilities.Functions;
using vs2012lib;

#pragma warning disable 219

public partial class TalmelorOkno : DataWindow
{
    /// <summary>
    /// The attribute lists the parameter names in positional order. Each args slot maps to one
    /// name, and absent trailing arguments become NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "TalmelorVzor", "TypSuboru", "ldruhdokl", "TalmelorTyp", "lDruhPredpisu", "TalmelorProgram", "pocKopii", "TmpSubor", "pEmail", "pTalmelor" })]
    public virtual __Usual TalmelorRIA(params __Usual[] args)
    {
        // A null args array is treated like a call with no arguments, so every parameter becomes
        // NIL.
        int argCount = args == null ? 0 : args.Length;
        __Usual TalmelorVzor = argCount > 0 ? args[0] : __Usual._NIL;
        __Usual TypSuboru = argCount > 1 ? args[1] : __Usual._NIL;
        __Usual ldruhdokl = argCount > 2 ? args[2] : __Usual._NIL;
        __Usual TalmelorTyp = argCount > 3 ? args[3] : __Usual._NIL;
        __Usual lDruhPredpisu = argCount > 4 ? args[4] : __Usual._NIL;
        __Usual TalmelorProgram = argCount > 5 ? args[5] : __Usual._NIL;
        __Usual pocKopii = argCount > 6 ? args[6] : __Usual._NIL;
        __Usual TmpSubor = argCount > 7 ? args[7] : __Usual._NIL;
        __Usual pEmail = argCount > 8 ? args[8] : __Usual._NIL;
        __Usual pTalmelor = argCount > 9 ? args[9] : __Usual._NIL;

        string TmpSubor_Zakaznik, TmpSubor_Kartotek, udaj_riadiaci, ctlacprerus, KodDoDoklad, SkipPrvy, TalmelorTmpSubor;
        string LeftObr;
        __Usual lZakaznik, lKartotek;
        int pocita, LTalmelorPrerus;
        string cEmailKomu;
        XSharp.__Array aPrilohy;

        try
        {
            TmpSubor_Zakaznik = "";
            TmpSubor_Kartotek = "";
            udaj_riadiaci = "";
            ctlacprerus = "";
            KodDoDoklad = "";
            SkipPrvy = "";
            TalmelorTmpSubor = "";
            lZakaznik = false;
            lKartotek = false;
            cEmailKomu = "";

            // A missing or empty copy count defaults to 1; the finally block writes this value
            // back into args[6].
            if (Empty(pocKopii))
            {
                pocKopii = 1;
            }
            // These globals are cleared before any template section runs, so flags left over from
            // an earlier call cannot end the loop or switch modes.
            G_TalmelorEOF = false;
            C_TalmelorTmpSubor = "";
            G_POHLAD = false;
            G_OPAK_TALMELOR = false;

            // The last three characters of the template path are dropped to form the stem for the
            // sibling files. For example, "C:\V\faktura.doc" gives "C:\V\faktura.", and the
            // opening file becomes "C:\V\faktura.zac".
            LeftObr = SubStr(TalmelorVzor, 1, Len(TalmelorVzor) - 3u);

            // zacistenia documentu
            SkipPrvy = LeftObr + "zac";
            // The optional opening section runs once, before either mode. If it fails, the window
            // is closed and the method returns NIL.
            if (File(SkipPrvy))
            {
                if (!(bool)DOKLAD_TALMELOR(SkipPrvy, "Z", __Usual._NIL, TypSuboru))
                {
                    EndWindow();
                    return __Usual._NIL;
                }
            }

            // Kartotekove subory
            TmpSubor_Zakaznik = LeftObr + "zzz";
            // The customer and card sections are optional. Their presence is checked once here and
            // reused on every page in the loop.
            if (File(TmpSubor_Zakaznik))
            {
                lZakaznik = true;
            }
            TmpSubor_Kartotek = LeftObr + "kkk";
            if (File(TmpSubor_Kartotek))
            {
                lKartotek = true;
            }

            if ((bool)Check_OpakTalmelor)
            {
                G_OPAK_TALMELOR = true;
                pocita = 0;
                // All rows of G_VYMERC get pocet=0 and are committed before the loop. If the
                // update fails, it is rolled back and nothing is printed.
                udaj_riadiaci = "update " + G_VYMERC + " set pocet=0";
                if (!(bool)Send(oShellOkno, "StmtExec", udaj_riadiaci))
                {
                    Send(oShellOkno, "Rollback");
                    return __Usual._NIL;
                }
                Send(oShellOkno, "Commit");
                // -1 serves as the "no previous row" value, so the repeat check cannot fire on the
                // first page.
                LTalmelorPrerus = -1;
                while (true)
                {
                    pocita += 1;
                    ctlacprerus = AllTrim(Str(pocita));
                    // With pTalmelor set, the user is asked whether to continue every
                    // G_PrerusOpakTalmelor pages. For example, a value of 10 prompts at pages 10,
                    // 20 and so on. The value > 0 test keeps the modulo from dividing by zero.
                    if ((bool)pTalmelor && G_PrerusOpakTalmelor > 0 && pocita % G_PrerusOpakTalmelor == 0)
                    {
                        if (!(bool)OznamOtazka("Opakovaná tlač - počet " + ctlacprerus, "Chceš pokračovať v opakovanej tlači ?"))
                        {
                            break;
                        }
                    }
                    // If the browser row's rodcis equals the one from the previous page, the
                    // template did not move to the next record. The loop would then repeat
                    // forever, so the run is rolled back and a warning is shown.
                    if (G_DANZNEHN && __Usual.__InexactEquals(LTalmelorPrerus, IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "rodcis")))
                    {
                        oInfoOkno.Hide();
                        Send(oShellOkno, "Rollback");
                        OZT("Upozornenie " + AllTrim(Str(LTalmelorPrerus)) + "/" + AllTrim(Str(IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "rodcis"))), "Tlačový vzor nie je určený pre opakovanú tlač (neobsahuje skip)");
                        return __Usual._NIL;
                    }
                    LTalmelorPrerus = (int)IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "rodcis");
                    oInfoOkno.info("Stránka:" + ctlacprerus, "Príprava tlače");
                    // Each page gets its own temp file, named from TmpSubor, "_talmelor", the page
                    // number passed through rightJustify with width 4 and fill "0", and TypSuboru.
                    C_TalmelorTmpSubor = (string)(TmpSubor + "_talmelor" + rightJustify(ctlacprerus, 4, "0") + "." + TypSuboru);
                    G_TALMELOR_SUMA = 0;
                    G_TALMELOR_CISDOKL = "";
                    // Only the current row is marked with pocet=1, and this is committed before
                    // the template sections read it.
                    udaj_riadiaci = "update " + G_VYMERC + " set pocet=1 where rodcis=" + AllTrim(Str(IVarGet(__Usual.ToObject(IVarGet(oEvidOknoBr, "server")), "rodcis")));
                    if (!(bool)Send(oShellOkno, "StmtExec", udaj_riadiaci))
                    {
                        oInfoOkno.Hide();
                        Send(oShellOkno, "Rollback");
                        return __Usual._NIL;
                    }
                    Send(oShellOkno, "Commit");

                    // zakaznik
                    if ((bool)lZakaznik)
                    {
                        // When the customer section fails, the page number is taken back. At end
                        // of data the loop stops; otherwise the next iteration retries without
                        // calling StavRiadok.
                        if (!(bool)DOKLAD_TALMELOR(TmpSubor_Zakaznik, "Z", __Usual._NIL, TypSuboru))
                        {
                            if (G_TalmelorEOF)
                            {
                                pocita -= 1;
                                ctlacprerus = AllTrim(Str(pocita));
                                break;
                            }
                            pocita -= 1;
                            ctlacprerus = AllTrim(Str(pocita));
                            continue;
                        }
                    }
                    // doklady
                    if (!(bool)DOKLAD_TALMELOR(TalmelorVzor, "D", __Usual._NIL, TypSuboru))
                    {
                        // Unlike the customer branch, a failed document section at end of data
                        // breaks without decrementing pocita. Otherwise the page number is taken
                        // back and the loop goes on.
                        if (G_TalmelorEOF)
                        {
                            break;
                        }
                        pocita -= 1;
                        ctlacprerus = AllTrim(Str(pocita));
                    }
                    else
                    {
                        // kartotek
                        if ((bool)lKartotek)
                        {
                            // The card section follows the same rule as the customer section: undo
                            // the page number, then either stop at end of data or continue.
                            if (!(bool)DOKLAD_TALMELOR(TmpSubor_Kartotek, "K", __Usual._NIL, TypSuboru))
                            {
                                if (G_TalmelorEOF)
                                {
                                    break;
                                }
                                pocita -= 1;
                                ctlacprerus = AllTrim(Str(pocita));
                                continue;
                            }
                        }

                        // talmelor dokladu
                        if (__Usual.__InexactEquals(IVarGet(oSFSub_Form3.Server, "T_DOKLAD"), ".T.") && (bool)zapdodokl)
                        {
                            // In the loop the write-back also needs zapdodokl. KodDoDoklad is
                            // still "" at this point.
                            ZapisDoDoklad(KodDoDoklad, ldruhdokl, TalmelorTyp, lDruhPredpisu);
                        }
                        // Non-doc pages are opened one by one with "write". Doc pages are only
                        // collected and are merged after the loop.
                        if (__Usual.__InexactNotEquals(TypSuboru, "doc"))
                        {
                            RunWord(TalmelorProgram, C_TalmelorTmpSubor, "write", pTalmelor);
                        }
                        // End of data is checked after the page has been written, so the last
                        // record's page is kept.
                        if (G_TalmelorEOF)
                        {
                            break;
                        }
                        // StavRiadok on the records window runs only after a fully successful
                        // page. Every continue path skips it.
                        Send(oEvidOkno, "StavRiadok");
                    }
                }
                oInfoOkno.Hide();
                // kon
                TalmelorTmpSubor = LeftObr + "kon";
                // The closing section runs once after the loop. If it fails, the window is closed
                // and the method returns NIL.
                if (File(TalmelorTmpSubor))
                {
                    if (!(bool)DOKLAD_TALMELOR(TalmelorTmpSubor, "K", __Usual._NIL, TypSuboru))
                    {
                        EndWindow();
                        return __Usual._NIL;
                    }
                }

                // Non-doc output has already been opened page by page, so there is nothing to
                // merge.
                if (__Usual.__InexactNotEquals(TypSuboru, "doc"))
                {
                    return this;
                }
                // pocita now holds the number of prepared pages. With pTalmelor the user confirms,
                // and the pages are printed with pocKopii copies; otherwise they are merged into
                // _talmelor.doc in G_TEMP_TALMELOR.
                if ((bool)pTalmelor)
                {
                    // talmelor
                    if (!(bool)OznamOtazka("Opakovaná tlač", "Počet pripravených dokumentov:" + AllTrim(Str(pocita)) + "   Chceš tlač ?"))
                    {
                        return __Usual._NIL;
                    }
                    TalmelorPreRiaHromadna(pocita, G_TEMP_TALMELOR + "\\_talmelor.doc", pocKopii);
                }
                else
                {
                    SpojPreHromadna(pocita, G_TEMP_TALMELOR + "\\_talmelor.doc");
                }
            }
            else
            {
                // klasicka talmelor
                G_TALMELOR_SUMA = 0;
                if ((bool)pTalmelor)
                {
                    // With pTalmelor the single file goes beside TmpSubor; otherwise it goes into
                    // the G_TEMP_TALMELOR folder.
                    C_TalmelorTmpSubor = (string)(TmpSubor + "_talmelor." + TypSuboru);
                }
                else
                {
                    C_TalmelorTmpSubor = (string)(G_TEMP_TALMELOR + "\\_talmelor." + TypSuboru);
                }
                // zakaznik
                if ((bool)lZakaznik)
                {
                    // In this mode a failing section returns NIL without calling EndWindow, unlike
                    // the opening section.
                    if (!(bool)DOKLAD_TALMELOR(TmpSubor_Zakaznik, "Z", __Usual._NIL, TypSuboru))
                    {
                        return __Usual._NIL;
                    }
                }

                if (!(bool)DOKLAD_TALMELOR(TalmelorVzor, "D", __Usual._NIL, TypSuboru))
                {
                    return __Usual._NIL;
                }
                // kartotek
                if ((bool)lKartotek)
                {
                    if (!(bool)DOKLAD_TALMELOR(TmpSubor_Kartotek, "K", __Usual._NIL, TypSuboru))
                    {
                        return __Usual._NIL;
                    }
                }
                // talmelor dokladu
                if ((bool)pTalmelor)
                {
                    // Under pTalmelor the write-back to the document depends only on T_DOKLAD;
                    // zapdodokl is not checked.
                    if (__Usual.__InexactEquals(IVarGet(oSFSub_Form3.Server, "T_DOKLAD"), ".T."))
                    {
                        ZapisDoDoklad(KodDoDoklad, ldruhdokl, TalmelorTyp, lDruhPredpisu);
                    }
                }
                else
                {
                    if (__Usual.__InexactEquals(IVarGet(oSFSub_Form3.Server, "T_DOKLAD"), ".T.") && (bool)zapdodokl)
                    {
                        ZapisDoDoklad(KodDoDoklad, ldruhdokl, TalmelorTyp, lDruhPredpisu);
                    }
                }

                // kon
                TalmelorTmpSubor = LeftObr + "kon";
                if (File(TalmelorTmpSubor))
                {
                    if (!(bool)DOKLAD_TALMELOR(TalmelorTmpSubor, "K", __Usual._NIL, TypSuboru))
                    {
                        return __Usual._NIL;
                    }
                }
                // priprava formatu a talmelor
                if (__Usual.__InexactNotEquals(pEmail, __Usual._NIL) && (bool)pEmail)
                {
                    // The generated file is sent as the only attachment.
                    aPrilohy = new XSharp.__Array(new __Usual[] { C_TalmelorTmpSubor });
                    __Usual tmst = Send(dbevidpopl, "FIELDGET", ControlSymbols._tmst);
                    // Single quotes are doubled so tmst can be placed inside the quoted SQL
                    // literal below. For example, O'Neil becomes O''Neil.
                    if (tmst.IsString)
                    {
                        tmst = ((string)tmst).Replace("'", "''");
                    }
                    cEmailKomu = AllTrim((string)SelectValueString("email", "email", "tmst='" + tmst + "'"));
                    // The address check only requires a non-empty value containing "@". When it
                    // fails, the user is warned and the method still returns this.
                    if (Empty(cEmailKomu) || At("@", cEmailKomu) == 0)
                    {
                        OZT("Adresa komu:" + cEmailKomu, "Nezadaná alebo nesprávna adresa");
                        return this;
                    }
                    // After emailing, the file is not opened with RunWord.
                    MyRozneEmail("Zaslanie dokumentu emailom", GEmailFrom, cEmailKomu, KodDoDoklad, aPrilohy, true);
                }
                else if (TypSuboru == "wpd")
                {
                    // wpd and txt files are opened with the "write" action, while doc uses
                    // "TalmelorDzN". Any other type only produces a message.
                    RunWord(TalmelorProgram, C_TalmelorTmpSubor, "write", pTalmelor);
                }
                else if (TypSuboru == "txt")
                {
                    RunWord(TalmelorProgram, C_TalmelorTmpSubor, "write", pTalmelor);
                }
                else if (TypSuboru == "doc")
                {
                    RunWord(TalmelorProgram, C_TalmelorTmpSubor, "TalmelorDzN", pTalmelor);
                }
                else
                {
                    OZT("TalmelorRIA  Typ súboru:" + TypSuboru, "Neznámy typ súboru");
                }
            }
            return this;
        }
        finally
        {
            // The possibly defaulted copy count is copied back into the argument array when the
            // caller passed at least seven arguments, so the caller's array holds the value
            // actually used.
            if (argCount >= 7)
            {
                args[6] = pocKopii;
            }
        }
    }

    /// <summary>
    /// Renders a template in document mode and then opens a fixed report for viewing.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "TalmelorVzor", "TypSuboru", "pEmail", "ptmpsub" })]
    public virtual __Usual TalmelorRP2(params __Usual[] args)
    {
        int argCount = args == null ? 0 : args.Length;
        __Usual TalmelorVzor = argCount > 0 ? args[0] : __Usual._NIL;
        __Usual TypSuboru = argCount > 1 ? args[1] : __Usual._NIL;
        __Usual pEmail = argCount > 2 ? args[2] : __Usual._NIL;
        __Usual ptmpsub = argCount > 3 ? args[3] : __Usual._NIL;

        Konzola.WriteBeginningLine("TALMELOR.TalmelorRP2()");
        string cprezerZost = "";
        // Unlike TalmelorRIA, the third argument to DOKLAD_TALMELOR is true rather than NIL.
        if (!(bool)DOKLAD_TALMELOR(TalmelorVzor, "D", true, TypSuboru))
        {
            EndWindow();
            return __Usual._NIL;
        }
        else
        {
            // The report file name is fixed and looked up in the G_TalmelorVzor folder.
            cprezerZost = G_TalmelorVzor + "\\RP3zost2_sql.rpt";
            PrezeranieZostavy(cprezerZost, "", "", "", "");
            // The window is closed on both branches, but the end log line is written only after a
            // successful render.
            EndWindow();
            Konzola.WriteEndLine("TALMELOR.TalmelorRP2()");
            return this;
        }
    }
}
