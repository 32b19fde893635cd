/*
 * Deletes the server's current row through SQL after a Yes/No confirmation, journals the delete
 * and reopens the window at the row that followed it. It also recalculates tax across the rows of
 * a query, compares each result with the stored tax, and either only checks or also updates,
 * journals and commits the changed rows. The first method needs the cursor on the row to delete.
 * The second method reuses one formatter object for every row.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;

public partial class W_ParkKarty : DataWindow
{
    /// <summary>
    /// These are Windows message-box values. The style is their sum, 4 + 32 = 36, which gives a
    /// Yes/No box with a question icon.
    /// </summary>
    private const int MB_YESNO = 4;
    private const int MB_ICONQUESTION = 32;
    private const int IDYES = 6;

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] x)
    {
        // These are read before the cursor moves, so they describe the row being deleted. rodcis
        // and p_dan are later passed to the journal.
        __Usual recNo = IVarGet(__Usual.ToObject(Server), "RECNO");
        __Usual rodCis = IVarGet(__Usual.ToObject(Server), "rodcis");
        __Usual pDan = IVarGet(__Usual.ToObject(Server), "p_dan");
        __Usual recCount = IVarGet(__Usual.ToObject(Server), "reccount");
        string tmstDalej = "";

        TextBox confirm = new TextBox(Owner, "Vymazanie", "Skutočne chceš vymazať?");
        confirm.Type = MB_YESNO + MB_ICONQUESTION;
        if ((int)confirm.Show() != IDYES)
        {
            return __Usual._NIL;
        }

        Send(Global.Functions.oHodinyOkno, "Info", "stocne", "Vymazanie vety");

        string tmst = (string)IVarGet(__Usual.ToObject(Server), "tmst");
        // For the last row (for example, recNo 5 of 5) the next position is "EOF". Otherwise the
        // server skips forward to read the next tmst and skips back, leaving the cursor on the row
        // to delete. If the skip reaches EOF, tmstDalej stays empty.
        if ((int)recNo == (int)recCount)
        {
            // posledný záznam
            tmstDalej = "EOF";
        }
        else
        {
            Send(Server, "skip");
            if (!(bool)IVarGet(__Usual.ToObject(Server), "EOF"))
            {
                tmstDalej = (string)IVarGet(__Usual.ToObject(Server), "tmst");
                Send(Server, "skip", -1);
            }
        }

        // Single quotes in tmst are doubled so the value stays one SQL string literal, and a null
        // tmst becomes empty. The table name is the first G_FORMAT element.
        string cSql = "delete from " + (string)Global.Functions.G_FORMAT[0] + " where tmst='" + (tmst ?? "").Replace("'", "''") + "'";

        // A failed statement rolls back and returns before any journal entry or commit.
        if (!(bool)Send(Owner, "StmtExec", cSql))
        {
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }

        // The count is reduced only to see whether the deleted row was the only one. From 1 it
        // becomes 0, and the window closes through _Návrat(-1) instead of reopening.
        recCount = (int)recCount - 1;
        Send(Owner, "P_Zurnal", tmst, Global.Functions.CCODE, rodCis, "V", "M", Global.Functions.G_FORMAT[0], 0, __Usual._NIL, pDan);
        Send(Owner, "Commit");

        Send(Global.Functions.oHodinyOkno, "hide");
        if ((int)recCount == 0)
        {
            this._Návrat(-1);
            return __Usual._NIL;
        }

        // The window reopens positioned by tmstDalej: the next row's tmst, "EOF" or empty.
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, tmstDalej, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "pstring", "IbaKontrola", "BezDialogu" })]
    public virtual __Usual CelkPrepocet(params __Usual[] x)
    {
        // Missing trailing arguments become NIL, which IsFlagSet treats as false.
        int argCount = x == null ? 0 : x.Length;
        __Usual pstring = argCount < 1 ? __Usual._NIL : x[0];
        __Usual IbaKontrola = argCount < 2 ? __Usual._NIL : x[1];
        __Usual BezDialogu = argCount < 3 ? __Usual._NIL : x[2];

        __Usual format = Global.Functions.G_FORMAT[0];
        int nZaznamov = 0;
        string eZapis = "";

        string cZurnal = "   " + DToC(Today()) + "   " + XSharp.Core.Functions.Time() + "\r\n\r\n";
        cZurnal = cZurnal + "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n\r\n";
        __Float _p_dan = 0;
        __Float novaDan = 0;

        // The formatter is created once with "init". For each row, "napln" loads it, PrepocetDane
        // returns the new tax and "update" writes it.
        __Usual formatter = Z09_TaldaNor.Functions.F2_CaseFormat(format, "init");
        string eOkno = (string)(format + "- celkový prepočet");

        // "Vsetky" makes every row count as differing. Without BezDialogu, the dialog's result
        // decides, and "Navrat" cancels.
        if (IsFlagSet(BezDialogu))
        {
            eZapis = "Vsetky";
        }
        else
        {
            // dialog kontroly alebo prepočtu všetkých
            DialogPrepocet dialog = new DialogPrepocet(this, format);
            if (IsFlagSet(IbaKontrola))
            {
                Send(dialog, "IbaKontrola");
            }
            Send(dialog, "show");
            if ((string)IVarGet(dialog, "eDialogprepocet") == "Navrat")
            {
                return __Usual._NIL;
            }
            eZapis = (string)IVarGet(dialog, "eDialogprepocet");
        }

        SQLSelect aSpojenie = new SQLSelect(pstring, Global.Functions.oSpojenie1);
        aSpojenie.Execute();

        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, aSpojenie))
        {
            return __Usual._NIL;
        }

        int nX = 0;
        int nPocetVz = (int)aSpojenie.RecCount;

        TestOznam oOkno = new TestOznam(Global.Functions.oShellOkno);
        Send(oOkno, "Info", Str(nX, 6) + "/" + Str(nPocetVz, 6), eOkno);
        Send(oOkno, "show");

        while (!(bool)aSpojenie.EoF)
        {
            nX++;
            int cRodCis = (int)aSpojenie.FIELDGET(ControlSymbols._rodcis);
            Z09_TaldaNor.Functions.F2_CaseFormat(format, "napln", formatter, aSpojenie);
            _p_dan = (__Float)aSpojenie.FIELDGET(ControlSymbols.PDan);
            novaDan = (__Float)Send(formatter, "PrepocetDane", IbaKontrola);

            // Progress is refreshed every 20 rows, at 20, 40, 60 and so on.
            if (nX % 20 == 0)
            {
                Send(oOkno, "Info", Str(nX, 6) + "/" + Str(nPocetVz, 6), eOkno);
            }

            // The taxes are compared as width-15, two-decimal strings, so 100.004 and 100.001 both
            // become "100.00" and count as equal.
            if (Str(_p_dan, 15, 2) != Str(novaDan, 15, 2) || eZapis == "Vsetky")
            {
                // cRodCis was read before "napln". If the row's rodcis differs afterwards, an
                // error is shown, nZaznamov rises so "Bez závad" is skipped, and the loop stops.
                if (cRodCis != (int)aSpojenie.FIELDGET(ControlSymbols._rodcis))
                {
                    string cChyba = "VS databázy:" + XSharp.Core.Functions.AllTrim(Str(cRodCis))
                        + "  VS okna:" + XSharp.Core.Functions.AllTrim(Str(aSpojenie.FIELDGET(ControlSymbols._rodcis)))
                        + "\n";
                    UtilityFunctions.Functions.OZT("!!! Chyba pri celk.prepočte - rozdielne údaje databázy a okna (VS)", cChyba);
                    nZaznamov++;
                    break;
                }

                // In check-only mode nothing is written. Otherwise each differing row is updated,
                // journaled as "U" with the new and old tax, and committed.
                if (!IsFlagSet(IbaKontrola))
                {
                    Z09_TaldaNor.Functions.F2_CaseFormat(format, "update", formatter, aSpojenie);
                    Send(Owner, "P_Zurnal", aSpojenie.FIELDGET(ControlSymbols.Tmst), Global.Functions.CCODE,
                        aSpojenie.FIELDGET(ControlSymbols._rodcis), "U", "M", format, novaDan, __Usual._NIL, _p_dan);
                    Send(Global.Functions.oShellOkno, "commit");
                }

                // výpis závad ak user nemá privilégiá
                if (!Global.Functions.G_PRIVILEG)
                {
                    // Report lines are added only without G_PRIVILEG. With privilege, nZaznamov
                    // stays 0 for ordinary differences, so "Bez závad" appears.
                    nZaznamov++;
                    // Each line holds the VS and the old tax, the new tax and their difference;
                    // 120.00 and 100.00 give 20.00.
                    cZurnal = cZurnal + Str(aSpojenie.FIELDGET(ControlSymbols._rodcis), 7) + "  "
                        + Str(_p_dan, 15, 2) + "  "
                        + Str(novaDan, 15, 2) + "  "
                        + Str(_p_dan - novaDan, 15, 2);
                    cZurnal = cZurnal + "\r\n";
                }
            }

            aSpojenie.Skip();
        }

        aSpojenie.Close();
        Send(oOkno, "EndWindow", true);

        if (nZaznamov == 0)
        {
            UtilityFunctions.Functions.OZT("Kontrola", "Bez závad");
            return __Usual._NIL;
        }

        // The report is shown only when the dialog path was taken.
        if (!IsFlagSet(BezDialogu))
        {
            UtilityFunctions.Functions.ZobrazCezWrite(cZurnal);
        }
        return __Usual._NIL;
    }

    private static bool IsFlagSet(__Usual flag)
    {
        // NIL counts as false, and any other value is cast to bool.
        return !IsNil(flag) && (bool)flag;
    }
}
