/*
 * Two record-level actions for a data window whose rows are keyed by a tmst value. One deletes the
 * current row: it asks for confirmation, records the key of the following row, deletes through
 * SQL, writes a journal entry, commits, then either closes the window when no rows remain or
 * reopens it at the remembered row. The other recalculates tax over the rows of a caller-supplied
 * SELECT. For each row it compares the stored and recalculated amounts, optionally writes the new
 * amount with a journal entry, and collects differing rows into a text report.
 */
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EntryWindow : DataWindow
{
    /// <summary>
    /// Deletes the Server's current row after confirmation and returns this window, or NIL when
    /// cancelled, when the delete fails or when the window is closed.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Vymaž_vetu(params __Usual[] args)
    {
        // Record number, VS, old tax and row count are read before the cursor moves, so the
        // journal gets the deleted row's values.
        __Usual nRec      = RT.IVarGet(__Usual.ToObject(Server), "RECNO");
        string cSqlText   = "";
        __Usual cRodcis   = RT.IVarGet(__Usual.ToObject(Server), "rodcis");
        __Usual nPDan     = RT.IVarGet(__Usual.ToObject(Server), "p_dan");
        string cXideKey   = "";
        string dLastDateTime = "";
        __Usual nRecCnt   = RT.IVarGet(__Usual.ToObject(Server), "reccount");

        TextBox oBox = new TextBox(Owner, "Vymazanie", "Skutočne chceš vymazať?");
        oBox.Type = 36;
        // Any result other than 6 from the typed box aborts before anything is shown or changed.
        if (__Usual.__InexactNotEquals(oBox.Show(), 6))
        {
            return __Usual._NIL;
        }

        RT.Send(new __Usual(Global.Functions.oHodinyOkno), "Info", "stocne", "Vymazanie vety");
        cXideKey = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");

        // On the last row there is no next row, so the marker "EOF" is passed to the reopen call
        // instead of a timestamp.
        if (__Usual.__InexactEquals(nRec, nRecCnt))
        {
            dLastDateTime = "EOF";
        }
        else
        {
            // The tmst of the next row is where the reopened window should land; the cursor is
            // stepped back so the current row stays positioned. If the skip reaches EOF,
            // dLastDateTime stays empty and no step back is made.
            RT.Send(Server, "skip");

            if (!(bool)RT.IVarGet(__Usual.ToObject(Server), "EOF"))
            {
                dLastDateTime = (string)RT.IVarGet(__Usual.ToObject(Server), "tmst");
                RT.Send(Server, "skip", -1);
            }
        }

        // Single quotes in the key are doubled, so a key like a'b becomes 'a''b' inside the
        // literal.
        cSqlText = "delete from " + (string)Global.Functions.G_FORMAT[0] + " where tmst='" + (cXideKey ?? "").Replace("'", "''") + "'";
        if (!(bool)RT.Send(Owner, "StmtExec", cSqlText))
        {
            RT.Send(Owner, "Rollback");
            return __Usual._NIL;
        }

        // Counts the row just deleted: a count of 1 becomes 0, which triggers the close branch
        // below.
        nRecCnt = nRecCnt - 1;

        // The journal write sits between the successful delete and the commit, so both land in the
        // same commit.
        RT.Send(Owner, "P_Zurnal", cXideKey, Global.Functions.CCODE, cRodcis, "V", "M", Global.Functions.G_FORMAT[0], 0, __Usual._NIL, nPDan);
        RT.Send(Owner, "Commit");

        if (__Usual.__InexactEquals(nRecCnt, 0))
        {
            RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
            _Návrat(-1);
            return __Usual._NIL;
        }

        RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");

        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL,
            dLastDateTime, __Usual._NIL, __Usual._NIL, __Usual._NIL,
            new __Usual(this));

        return new __Usual(this);
    }

    /// <summary>
    /// Arguments are the SELECT text, a check-only flag and a no-dialog flag; missing arguments are
    /// NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pstring", "IbaKontrola", "BezDialogu" })]
    public virtual __Usual CelkPrepocet(params __Usual[] args)
    {
        int nArgs = args == null ? 0 : args.Length;
        __Usual pstring     = nArgs < 1 ? __Usual._NIL : args[0];
        __Usual IbaKontrola = nArgs < 2 ? __Usual._NIL : args[1];
        __Usual BezDialogu  = nArgs < 3 ? __Usual._NIL : args[2];

        int nChyby = 0;
        string cNadpis = "";
        string cErrorHlaska = "";
        string cVoprace = "";

        string cMessage = cNadpis + "   " + RT.DToC(RT.Today()) + "   " + Core.Time() + "\r\n\r\n";
        cMessage = cMessage + "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n\r\n";

        __Float nPovDan = 0.0;
        __Float nNovaDan = 0.0;

        object oFormat = __Usual.ToObject(Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "init"));
        cNadpis = (string)(Global.Functions.G_FORMAT[0] + "- celkový prepočet");

        // Without the dialog every row is reported, as if "Vsetky" had been chosen.
        if (!RT.IsNil(BezDialogu) && (bool)BezDialogu)
        {
            cVoprace = "Vsetky";
        }
        else
        {
            object oFinder = new DialogPrepocet(new __Usual(this), Global.Functions.G_FORMAT[0]);

            if (!RT.IsNil(IbaKontrola) && (bool)IbaKontrola)
            {
                RT.Send(new __Usual(oFinder), "IbaKontrola");
            }

            RT.Send(new __Usual(oFinder), "show");
            if (__Usual.__InexactEquals(RT.IVarGet(oFinder, "eDialogprepocet"), "Navrat"))
            {
                return __Usual._NIL;
            }
            cVoprace = (string)RT.IVarGet(oFinder, "eDialogprepocet");
        }

        // The caller's SQL must return at least the Rodcis, PDan and Tmst fields read below.
        SQLSelect oSelect = new SQLSelect(pstring, new __Usual(Global.Functions.oSpojenie1));
        oSelect.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSelect)))
        {
            return __Usual._NIL;
        }

        int nPoradie = 0;
        int nPocet = (int)oSelect.RecCount;

        object oNoOznam = new TestOznam(new __Usual(Global.Functions.oShellOkno));
        RT.Send(new __Usual(oNoOznam), "Info", RT.Str(nPoradie, 6) + "/" + RT.Str(nPocet, 6), cNadpis);
        RT.Send(new __Usual(oNoOznam), "show");

        while (!(bool)oSelect.EoF)
        {
            nPoradie++;
            int nVS = (int)oSelect.FIELDGET(ControlSymbols.Rodcis);

            // "napln" fills the shared format object from the current row before PrepocetDane
            // reads it.
            Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "napln", new __Usual(oFormat), new __Usual(oSelect));

            nPovDan = (__Float)oSelect.FIELDGET(ControlSymbols.PDan);
            nNovaDan = (__Float)RT.Send(new __Usual(oFormat), "PrepocetDane", IbaKontrola);

            // The progress text is refreshed only every 20th row (20, 40, …) to limit redraws.
            if (nPoradie % 20 == 0)
            {
                RT.Send(new __Usual(oNoOznam), "Info", RT.Str(nPoradie, 6) + "/" + RT.Str(nPocet, 6), cNadpis);
            }

            // Amounts are compared as text with two decimals, so 10.001 and 10.004 both give 10.00
            // and count as equal.
            if (RT.Str(nPovDan, 15, 2) != RT.Str(nNovaDan, 15, 2) || RT.__StringEquals(cVoprace, "Vsetky"))
            {
                // nVS was read before "napln"; a different Rodcis now counts one error and stops
                // the loop, and the report is still shown.
                if (__Usual.__InexactNotEquals(nVS, oSelect.FIELDGET(ControlSymbols.Rodcis)))
                {
                    cErrorHlaska = "VS databázy:" + Core.AllTrim(RT.Str(nVS))
                        + "  VS okna:" + Core.AllTrim(RT.Str(oSelect.FIELDGET(ControlSymbols.Rodcis))) + "\n";
                    UtilityFunctions.Functions.OZT("!!! Chyba pri celk.prepočte - rozdielne údaje databázy a okna (VS)", cErrorHlaska);
                    nChyby++;
                    break;
                }

                // In check-only mode nothing is written; otherwise each differing row is updated,
                // journalled and committed on its own.
                if (!(!RT.IsNil(IbaKontrola) && (bool)IbaKontrola))
                {
                    Z09_TaldaNor.Functions.F2_CaseFormat(Global.Functions.G_FORMAT[0], "update", new __Usual(oFormat), new __Usual(oSelect));
                    RT.Send(Owner, "P_Zurnal",
                        oSelect.FIELDGET(ControlSymbols.Tmst),
                        Global.Functions.CCODE,
                        oSelect.FIELDGET(ControlSymbols.Rodcis),
                        "U", "M",
                        Global.Functions.G_FORMAT[0],
                        nNovaDan,
                        __Usual._NIL,
                        nPovDan);
                    RT.Send(new __Usual(Global.Functions.oShellOkno), "commit");
                }

                // With G_PRIVILEG set, differing rows are neither counted nor listed, so the
                // result reads "Bez závad" unless a VS mismatch stopped the loop.
                if (!Global.Functions.G_PRIVILEG)
                {
                    nChyby++;
                    cMessage = cMessage
                        + RT.Str(oSelect.FIELDGET(ControlSymbols.Rodcis), 7) + "  "
                        + RT.Str(nPovDan, 15, 2) + "  "
                        + RT.Str(nNovaDan, 15, 2) + "  "
                        + RT.Str(nPovDan - nNovaDan, 15, 2);
                    cMessage = cMessage + "\r\n";
                }
            }

            oSelect.Skip();
        }

        oSelect.Close();
        RT.Send(new __Usual(oNoOznam), "EndWindow", true);

        if (nChyby == 0)
        {
            UtilityFunctions.Functions.OZT("Kontrola", "Bez závad");
            return __Usual._NIL;
        }

        // With BezDialogu set, errors are counted but the report text is not displayed.
        if (!(!RT.IsNil(BezDialogu) && (bool)BezDialogu))
        {
            UtilityFunctions.Functions.ZobrazCezWrite(cMessage);
        }

        return __Usual._NIL;
    }
}
