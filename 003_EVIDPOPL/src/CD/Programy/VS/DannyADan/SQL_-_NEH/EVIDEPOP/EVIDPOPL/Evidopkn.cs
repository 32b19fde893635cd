/*
 * Cross-checks evidpopl records by comparing each stored eDesk identity with one rebuilt from the
 * record's own columns and with what GetIdentity returns, then writes the differences to a text
 * report. TestGetIdentity works on the current record only, or on every record from the top when
 * CheckBox2 on oEvidOkno is set and the user confirms. A first pass rebuilds the identity URI from
 * rc, foico and the name columns and compares it with the stored idgovis value. A second pass, for
 * records whose faxp is "Ano", calls GetIdentity and compares the returned URI, delivery value and
 * name. Both passes share the dbevidpopl cursor, the progress window and the text sections, and
 * the report file is written only when some identity differs.
 */
using XSharp;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : VO.DataWindow
{
    /// <summary>
    /// Test GetIdentity
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual TestGetIdentity(params __Usual[] args)
    {
        // cText6 and cText7 are passed to GetIdentity by reference; cText6 then holds the name
        // compared with the surname column in the second pass.
        int nri, i, nOpkn, nFico;
        int d;
        ProgressOkno oBrOkno = null;
        string cText1 = "";
        string cFileame = "";
        string cPodania = "";
        string cText2 = "";
        string cText3 = "";
        string cText4 = "";
        string cText5 = "";
        string cNazovIDG1 = "";
        string cNazovIDG2 = "";
        string cNazovEGPU = "";
        string cNazovIDG = "";
        string cRC = "";
        string cEdeskIdG = "";
        string cIdGov = "";
        string cPrav = "";
        string cFico = "";
        string cFaxp = "";
        string cICO = "";
        string cText6 = "";
        string cText7 = "";
        bool lPrav = false;
        bool lrus = false;
        __Array aRes;
        __Usual[] aArgs;

        // CheckBox2 sets the scope: when set, every record of dbevidpopl is checked; when clear,
        // only the record under the cursor.
        bool lAll = (bool)RT.IVarGet(oEvidOkno, "CheckBox2");

        if (lAll)
        {
            // Declining the confirmation returns before any cursor move or suspension of
            // notifications.
            if (!(bool)AssessmentUtils.Functions.OznamOtazka("Test GetIdentity ", "Počet záznamov:" + Core.AllTrim(RT.Str(RT.IVarGet(dbevidpopl, "RECCOUNT"))) + " - chceš naozaj ???"))
            {
                return this;
            }
            nri = (int)RT.IVarGet(dbevidpopl, "RECCOUNT");
            RT.Send(dbevidpopl, "GoTop");
        }
        else
        {
            // With one record no progress window is created and no skip is sent. Every "nri == 1"
            // branch below therefore leaves the cursor in place and lets a record that would
            // otherwise be skipped be processed anyway.
            nri = 1;
        }

        if (nri == 1)
        {
        }
        else
        {
            oBrOkno = new ProgressOkno(RT.IVarGet(oShellOkno, "Owner"));
            oBrOkno.Show();
            oBrOkno.NastavRange(nri, "TestGetIdentity");
        }

        // Progress step: up to 100 records updates on every record, 101 to 1000 on every 10th, and
        // above 1000 on every 100th. For 5000 records d is 100, so the bar moves at 100, 200 and
        // so on.
        d = nri <= 100 ? 1 : (nri > 100 && nri <= 1000 ? 10 : (nri > 1000 ? 100 : 10));

        cPodania = "";

        if (nri == 1)
        {
        }
        else
        {
            // Notifications are suspended once per pass, which is why ResetNotification is sent
            // twice at the end.
            RT.Send(dbevidpopl, "SuspendNotification");
        }

        for (i = 1; i <= nri; i++)
        {
            // rodcis is the key for every SelectValueString and SelectValueNumeric query below, so
            // those columns are read from the evidpopl table by that key.
            nOpkn = (int)RT.IVarGet(dbevidpopl, "rodcis");

            // prav is stored as text, and only a value equal to ".T." sets lPrav.
            cPrav = (string)RT.IVarGet(dbevidpopl, "prav");
            if (RT.__StringEquals(cPrav, ".T."))
            {
                lPrav = true;
            }
            else
            {
                lPrav = false;
            }

            cNazovEGPU = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "priezvisko", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            cNazovIDG = (string)AssessmentUtils.Functions.SelectValueString("evidpopl", "meno", "rodcis=" + Core.AllTrim(RT.Str(nOpkn)));

            // In the "Staré Mesto" version the stored identity is read from datum_podania instead
            // of idgovis.
            if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
            {
                cIdGov = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "datum_podania", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            }
            else
            {
                cIdGov = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "idgovis", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            }

            cRC = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "rc", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            // Slashes are removed, so "850101/1234" becomes "8501011234".
            cRC = RT.StrTran(cRC, "/", "");

            // Both name parts pass through BezDiakrit and lose all spaces before going into the rc
            // URI.
            cNazovIDG1 = RT.StrTran(Core.AllTrim((string)AssessmentUtils.Functions.BezDiakrit(cNazovEGPU)), " ", "");
            cNazovIDG2 = RT.StrTran(Core.AllTrim((string)AssessmentUtils.Functions.BezDiakrit(cNazovIDG)), " ", "");

            nFico = (int)AssessmentUtils.Functions.SelectValueNumeric("evidpopl", "foico", "rodcis=" + Core.AllTrim(RT.Str(nOpkn)));
            cFico = !RT.Empty(nFico) ? Core.AllTrim(RT.Str(nFico)) : "";
            // In this pass foico is ignored when prav is already set, so a nonzero foico only
            // switches a record without prav to the ico form.
            if (lPrav)
            {
                cFico = "";
            }
            if (!RT.Empty(cFico))
            {
                cRC = cFico;
                lPrav = true;
            }

            // In the ico form the number goes through rightJustify with width 8 and fill "0"; an
            // empty result or "00000000" gives an empty identity instead of a URI.
            if (lPrav)
            {
                cRC = (string)AssessmentUtils.Functions.rightJustify(cRC, 8, "0");
                if (RT.Empty(cRC) || cRC == "00000000")
                {
                    cEdeskIdG = "";
                }
                else
                {
                    cEdeskIdG = "ico://sk/" + cRC;
                }
            }
            else
            {
                // Numbers shorter than 5 characters can't form an rc URI; in the all-records run
                // such a record is skipped without a progress update.
                if (RT.Len(cRC) < 5)
                {
                    cEdeskIdG = "";
                    if (nri == 1)
                    {
                    }
                    else
                    {
                        RT.Send(dbevidpopl, "skip");
                        continue;
                    }
                }
                else
                {
                    cEdeskIdG = "rc://sk/" + cRC + "_" + cNazovIDG1 + "_" + cNazovIDG2;
                }
            }

            // Records with no stored identity are not compared.
            if (RT.Empty(cIdGov))
            {
                if (nri == 1)
                {
                }
                else
                {
                    RT.Send(dbevidpopl, "skip");
                    continue;
                }
            }

            // Only mismatches are reported; each adds two lines to cPodania and sets lrus, which
            // later decides whether the report file is written.
            if (cIdGov == cEdeskIdG)
            {
            }
            else
            {
                cText1 = "VS:" + (string)AssessmentUtils.Functions.leftJustify(Core.AllTrim(RT.Str(nOpkn)), 5) +
                    " eDesk z Evidpopl:" + cEdeskIdG + "\r\n";
                cText1 = cText1 + "      eDesk z GetIdentity:" + cIdGov + "\r\n";
                cPodania = cPodania + cText1;
                lrus = true;
            }

            if (nri == 1)
            {
            }
            else
            {
                // Progress is reported only on multiples of d, and the skip always follows so the
                // next iteration reads the next record.
                if ((i % d) == 0)
                {
                    oBrOkno.NastavPocet(i);
                }
                RT.Send(dbevidpopl, "skip");
            }
        }

        if (!RT.Empty(cPodania))
        {
            cPodania = "eDesk vytvorený z Evidpopl sa nerovná eDesku v IDGOVIS (bez volania GetIdentity)" + "\r\n" + Core.Replicate("-", 50) + "\r\n" + cPodania;
        }

        // Rewinds for the second pass, but only in the all-records run, because a single-record
        // run never moved the cursor.
        if ((bool)RT.IVarGet(oEvidOkno, "CheckBox2"))
        {
            RT.Send(dbevidpopl, "GoTop");
        }

        cText2 = "";
        cText3 = "";
        cText4 = "";
        cText5 = "";

        if (nri == 1)
        {
        }
        else
        {
            RT.Send(dbevidpopl, "SuspendNotification");
        }

        for (i = 1; i <= nri; i++)
        {
            // In the all-records run, only records whose faxp is "Ano" are checked against
            // GetIdentity.
            cFaxp = Core.AllTrim((string)RT.IVarGet(dbevidpopl, "faxp"));
            if (!RT.__StringEquals(cFaxp, "Ano"))
            {
                if (nri == 1)
                {
                }
                else
                {
                    RT.Send(dbevidpopl, "skip");
                    continue;
                }
            }

            nOpkn = (int)RT.IVarGet(dbevidpopl, "rodcis");

            cPrav = (string)RT.IVarGet(dbevidpopl, "prav");
            if (RT.__StringEquals(cPrav, ".T."))
            {
                lPrav = true;
            }
            else
            {
                lPrav = false;
            }

            cNazovEGPU = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "priezvisko", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            cNazovIDG = (string)AssessmentUtils.Functions.SelectValueString("evidpopl", "meno", "rodcis=" + Core.AllTrim(RT.Str(nOpkn)));

            if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
            {
                cIdGov = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "datum_podania", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            }
            else
            {
                cIdGov = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "idgovis", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            }

            cRC = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("evidpopl", "rc", "rodcis=" + Core.AllTrim(RT.Str(nOpkn))));
            cRC = RT.StrTran(cRC, "/", "");

            cNazovIDG1 = RT.StrTran(Core.AllTrim((string)AssessmentUtils.Functions.BezDiakrit(cNazovEGPU)), " ", "");
            cNazovIDG2 = RT.StrTran(Core.AllTrim((string)AssessmentUtils.Functions.BezDiakrit(cNazovIDG)), " ", "");

            // Unlike the first pass, a nonzero foico is used here even when prav is set, and it
            // replaces rc as the number.
            nFico = (int)AssessmentUtils.Functions.SelectValueNumeric("evidpopl", "foico", "rodcis=" + Core.AllTrim(RT.Str(nOpkn)));
            cFico = !RT.Empty(nFico) ? Core.AllTrim(RT.Str(nFico)) : "";
            if (!RT.Empty(cFico))
            {
                cRC = cFico;
                lPrav = true;
            }

            // cICO is the number padded by rightJustify to width 8 with "0"; the ico URI is built
            // even when that is all zeros, and the check below handles that case.
            if (lPrav)
            {
                cICO = (string)AssessmentUtils.Functions.rightJustify(cRC, 8, "0");
                cEdeskIdG = "ico://sk/" + cICO;
            }
            else
            {
                if (RT.Len(cRC) < 5)
                {
                    if (nri == 1)
                    {
                    }
                    else
                    {
                        RT.Send(dbevidpopl, "skip");
                        continue;
                    }
                }

                // In the single-record run a short number still reaches this line and builds an rc
                // URI from it.
                cEdeskIdG = "rc://sk/" + cRC + "_" + cNazovIDG1 + "_" + cNazovIDG2;
            }

            // GetIdentity is not called when the number is too short for an rc (under 9
            // characters) or the ico is empty or all zeros. Instead a fixed result is used: an
            // empty URI and the delivery value "NUL".
            if (!lPrav && RT.Len(cRC) < 9)
            {
                aRes = RT.ArrayNew(2, 2);
                aRes[0, 0] = "URI";
                aRes[0, 1] = "";
                aRes[1, 0] = "EdeskDeliveryLimited";
                aRes[1, 1] = "NUL";
            }
            else if (lPrav && (RT.Empty(cICO) || cICO == "00000000"))
            {
                aRes = RT.ArrayNew(2, 2);
                aRes[0, 0] = "URI";
                aRes[0, 1] = "";
                aRes[1, 0] = "EdeskDeliveryLimited";
                aRes[1, 1] = "NUL";
            }
            else
            {
                // The last two elements are by-reference usuals, so the values GetIdentity writes
                // into them are read back from aArgs[8] and aArgs[9] after the call; CheckBox2 is
                // passed along too.
                aArgs = new __Usual[] { cEdeskIdG, cNazovIDG, cNazovEGPU, cRC, cICO, lPrav, nOpkn, RT.IVarGet(oEvidOkno, "CheckBox2"), new __Usual(cText6, true), new __Usual(cText7, true) };
                aRes = (__Array)EVIDPOPL.Functions.GetIdentity(aArgs);
                cText6 = (string)aArgs[8];
                cText7 = (string)aArgs[9];
            }

            // A result with both URI and delivery value empty is reported by a message and, in the
            // all-records run, skipped.
            if (RT.Empty(aRes[0, 1]) && RT.Empty(aRes[1, 1]))
            {
                AssessmentUtils.Functions.OZT("Nemôže nastať", "prázdne aPole");
                if (nri == 1)
                {
                }
                else
                {
                    RT.Send(dbevidpopl, "skip");
                    continue;
                }
            }
            // Row 0 of aRes holds the URI and row 1 the delivery value. A record matches only when
            // both equal the stored identity and faxp.
            if (cIdGov == aRes[0, 1] && cFaxp == aRes[1, 1])
            {
            }
            else
            {
                // Covers the case where the URI matches and only the delivery value differs, with
                // GetIdentity returning "Ano". faxp is then written back to Evidpopl and passed to
                // OztWrite, and the change is listed without setting lrus.
                if (cIdGov == aRes[0, 1] && __Usual.__InexactNotEquals(cFaxp, aRes[1, 1]) && __Usual.__InexactEquals(aRes[1, 1], "Ano"))
                {
                    // Single quotes in the value are doubled before it goes into the SET text.
                    AssessmentUtils.Functions.UpdateTable("Evidpopl", "faxp='" + ((string)aRes[1, 1]).Replace("'", "''") + "'", "rodcis=" + Core.AllTrim(RT.Str(nOpkn)), true);
                    cText1 = (string)("WriteIdentity  Update set idgovis=" + aRes[0, 1] + ",faxp=" + aRes[1, 1]);
                    AssessmentUtils.Functions.OztWrite(2, "OZT_GETIDENTITY", RT.IVarGet(oEvidOkno, "CheckBox2"), Core.AllTrim(RT.Str(nOpkn)) + "/" + cNazovEGPU, cText1, __Usual._NIL, true);
                    cText1 = "   Status bol zmenený na Ano - VS:" + (string)AssessmentUtils.Functions.leftJustify(Core.AllTrim(RT.Str(nOpkn)), 5) + "  IČO:" + cICO + "  Nazov:" + cNazovEGPU + "\r\n";
                    cText2 = cText2 + cText1;
                }
                else
                {
                    // Any other difference lists the record with its IČO or RČ plus both the
                    // stored and returned values, and sets lrus.
                    if (lPrav)
                    {
                        cText1 = "VS:" + (string)AssessmentUtils.Functions.leftJustify(Core.AllTrim(RT.Str(nOpkn)), 5) + "  IČO:" + cICO + "  Nazov:" + cNazovEGPU + "\r\n";
                    }
                    else
                    {
                        cText1 = "VS:" + (string)AssessmentUtils.Functions.leftJustify(Core.AllTrim(RT.Str(nOpkn)), 5) + "  RČ:" + cRC + "  Nazov:" + cNazovEGPU + "\r\n";
                    }
                    cText1 = cText1 + (string)("   eDesk z IDGOVIS:" + cIdGov + "/" + cFaxp + "   eDesk z GetIdentity:" + aRes[0, 1] + "/" + aRes[1, 1] + "\r\n");
                    cText2 = cText2 + cText1;
                    lrus = true;
                }
            }

            // Name check against cText6, the name from the latest GetIdentity call. An exact match
            // adds nothing; different first three letters (ignoring case) go to cText3; the same
            // start with a different full name goes to cText4; a match apart from case goes to
            // cText5. Example: "Novák" against "Novák s.r.o." lands in cText4.
            if (RT.__StringEquals(cNazovEGPU, cText6))
            {
            }
            else if (Core.Lower(Core.Left(cNazovEGPU, 3)) != Core.Lower(Core.Left(cText6, 3)))
            {
                cText3 = cText3 + cNazovEGPU + " <> " + cText6 + "\r\n";
            }
            else if (Core.Lower(cNazovEGPU) != Core.Lower(cText6))
            {
                cText4 = cText4 + cNazovEGPU + " <> " + cText6 + "\r\n";
            }
            else
            {
                cText5 = cText5 + "Otherwise:" + cNazovEGPU + " otherwise " + cText6 + "\r\n";
            }

            if (nri == 1)
            {
            }
            else
            {
                if ((i % d) == 0)
                {
                    oBrOkno.NastavPocet(i);
                }
                RT.Send(dbevidpopl, "skip");
            }
        }

        // A section gets its heading only when it has content, so empty sections add nothing to
        // the report.
        if (!RT.Empty(cText2))
        {
            cText2 = "\r\n" + "\r\n" + "eDesk v Evidpopl-IDGOVIS sa nerovná skutočnému eDesk z GetIdentity" + "\r\n" + Core.Replicate("-", 50) + "\r\n" + cText2;
        }
        if (!RT.Empty(cText3))
        {
            cText3 = "\r\n" + "\r\n" + "Názov z Evidpopl sa nerovná názvu z Edesk:" + "\r\n" + Core.Replicate("-", 50) + "\r\n" + cText3;
        }
        if (!RT.Empty(cText4))
        {
            cText4 = "\r\n" + "\r\n" + "Názov z Evidpopl je podobný názvu z Edesk::" + "\r\n" + Core.Replicate("-", 50) + "\r\n" + cText4;
        }

        if (nri == 1)
        {
        }
        else
        {
            oBrOkno.EndDialog();
            // The two resets match the two SuspendNotification calls, one per pass.
            RT.Send(dbevidpopl, "ResetNotification");
            RT.Send(dbevidpopl, "ResetNotification");
        }

        // lrus is set only by identity mismatches, so name differences alone in cText3, cText4 or
        // cText5 do not cause the file to be written.
        if (lrus)
        {
            // The report is written by MemoWrit to TestGetIdentity.txt in the G_TEMP_TXT folder
            // and then opened.
            cFileame = G_TEMP_TXT + "\\TestGetIdentity.txt";

            Core.MemoWrit(cFileame, cPodania + cText2 + cText3 + cText4 + cText5);
            AssessmentUtils.Functions.FileOpen(cFileame);
        }
        else
        {
            AssessmentUtils.Functions.OZT("Oznam", "Všetky eDesk z Evidpopl sa rovnajú eDesk ÚPVS");
        }

        // The method returns the window itself on every path, including when the user declines.
        return this;
    }
}
