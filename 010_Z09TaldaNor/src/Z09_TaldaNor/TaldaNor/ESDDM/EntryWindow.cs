/*
 * Saves the record shown in the window by building one SQL UPDATE from its controls and running it
 * through the owner window inside a transaction. UpdateEntry takes the target server from its
 * argument or the active browser, concatenates SET assignments, adds columns that depend on the
 * working year, and limits the row by tmst. Numeric text is checked by SqlNumber through a shared
 * flag, and a failed check or failed execution ends in Rollback. The other two methods open a
 * second EntryWindow or hand off to ZmenaObjektuNaDanovyPopl.
 */
using System.Globalization;
using VO;
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class EntryWindow : DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "ppointer", "pnotifikacia" })]
    public virtual __Usual UpdateEntry(params __Usual[] x)
    {
        // The argument array may be null or short; any missing argument becomes NIL.
        int argCount = x == null ? 0 : x.Length;
        __Usual ppointer = argCount < 1 ? __Usual._NIL : x[0];
        __Usual pnotifikacia = argCount < 2 ? __Usual._NIL : x[1];
        string cAkcia ;
        bool   ok ;
        bool   lDanovy ;
        bool   lCisla = true;
        if (RT.IsNil(ppointer)) {
            // With no pointer given, the active browser's server is used, and it is written back
            // into x[0] only when that slot exists.
            ppointer = RT.IVarGet(oAktBrowser, "server");
            if (argCount >= 1) {
                x[0] = ppointer;
            }
        }
        object server = __Usual.ToObject(ppointer);
        // Compares the server's p_dan with the edited value before the update, so the journal step
        // later knows whether the tax amount changed.
        lDanovy = !(RT.IVarGet(server, "p_dan") == PDanEdit.Value);

        // G_FORMAT[0] supplies the table name. SqlNumber returns the text unchanged and only
        // clears lCisla on bad input, so building continues and the flag is checked before
        // execution.
        cAkcia = "update " + (string)Global.Functions.G_FORMAT[0] + " set rodcis=" + SqlNumber(Core.AllTrim((string)oDCRODCIS.CurrentText), ref lCisla);
        cAkcia = cAkcia + ",rodcis1=" + SqlNumber(Core.AllTrim((string)oDCrodcis1.CurrentText), ref lCisla);
        // A text value's closing quote is written by the leading "'" of the next line, so
        // reordering these lines breaks the quoting.
        cAkcia = cAkcia + ",priezvisko='" + SqlText(Core.AllTrim((string)SurnameEdit.CurrentText));
        cAkcia = cAkcia + "',ks='" + SqlText(Core.AllTrim((string)SymbolEdit.CurrentText));
        cAkcia = cAkcia + "',prav='" + (!(bool)oDCprav.Value ? ".F." : ".T.");
        cAkcia = cAkcia + "',combopopis='" + SqlText(Core.AllTrim((string)oDCComboPopis.CurrentText));
        // Str formats with a fixed width and decimals, then any comma becomes a dot. For example,
        // 12,5 with 2 decimals gives "12,50", which becomes "12.50".
        cAkcia = cAkcia + "',poplatok=" + Core.AllTrim(RT.Str(oDCPoplatok.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",poplatokPredZanikom=" + Core.AllTrim(RT.Str(oDCPoplatokPredZanikom.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",ulavaperc=" + Core.AllTrim(RT.Str(oDCulavaperc.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",ulava=" + Core.AllTrim(RT.Str(oDCulava.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",p_dan=" + Core.AllTrim(RT.Str(PDanEdit.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",uhrp_dan=" + Core.AllTrim(RT.Str(PaidTaxEdit.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",zvysp_dan=" + Core.AllTrim(RT.Str(ExcessTaxEdit.Value, 13, 2)).Replace(",", ".");
        // Both penalty columns use zero decimals, so any fraction is dropped from the written
        // value.
        cAkcia = cAkcia + ",pokuty=" + Core.AllTrim(RT.Str(oDCPokuty.Value, 6, 0)).Replace(",", ".");
        cAkcia = cAkcia + ",uhrpok=" + Core.AllTrim(RT.Str(PaidPenaltiesEdit.Value, 6, 0)).Replace(",", ".");
        cAkcia = cAkcia + ",zvyspok=" + Core.AllTrim(RT.Str(ExcessPenaltiesEdit.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",spolu=" + Core.AllTrim(RT.Str(oDCspolu.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",sadzba=" + Core.AllTrim(RT.Str(RateEdit.Value, 8, 3)).Replace(",", ".");
        cAkcia = cAkcia + ",pocet=" + Core.AllTrim(RT.Str(oDCPocet.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",cspisu='" + SqlText(Core.AllTrim((string)oDCcspisu.CurrentText));
        cAkcia = cAkcia + "',pozn='" + SqlText(Core.AllTrim((string)NoteEdit.Value));
        // An empty date is stored as ten spaces, not as NULL.
        if (RT.Empty(oDCdatum.Value)) {
            cAkcia = cAkcia + "',datum='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',datum='" + RT.DToC((__Date)oDCdatum.Value);
        }
        if (RT.Empty(oDCdatumOd.Value)) {
            cAkcia = cAkcia + "',datumod='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',datumod='" + RT.DToC((__Date)oDCdatumOd.Value);
        }
        if (RT.Empty(oDCdatumDo.Value)) {
            cAkcia = cAkcia + "',datumdo='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',datumdo='" + RT.DToC((__Date)oDCdatumDo.Value);
        }

        if (RT.Empty(oDCdatumDoPredZanikom.Value)) {
            cAkcia = cAkcia + "',datumdoPredZanikom='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',datumdoPredZanikom='" + RT.DToC((__Date)oDCdatumDoPredZanikom.Value);
        }

        if (RT.Empty(oDCdatumOznameniaZaniku.Value)) {
            cAkcia = cAkcia + "',DatumOznameniaZaniku='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',DatumOznameniaZaniku='" + RT.DToC((__Date)oDCdatumOznameniaZaniku.Value);
        }
        if (RT.Empty(oDCdatumOznameniaVzniku.Value)) {
            cAkcia = cAkcia + "',DatumOznameniaVzniku='" + Core.Space(10);
        } else {
            cAkcia = cAkcia + "',DatumOznameniaVzniku='" + RT.DToC((__Date)oDCdatumOznameniaVzniku.Value);
        }
        cAkcia = cAkcia + "',pocetdni=" + SqlNumber(Core.AllTrim((string)DayCountEdit.CurrentText), ref lCisla);
        cAkcia = cAkcia + ",pocetvozidiel=" + SqlNumber(Core.AllTrim((string)oDCPocetVozidiel.CurrentText), ref lCisla);
        // From here each text value closes its own quote.
        cAkcia = cAkcia + ",czaznamu='" + SqlText(Core.AllTrim((string)RecordNumberEdit.CurrentText)) + "'";
        cAkcia = cAkcia + ",evidcislo='" + SqlText(Core.AllTrim((string)oDCevidcislo.CurrentText)) + "'";
        cAkcia = cAkcia + ",ulica='" + SqlText(Core.AllTrim((string)oDCulica.CurrentText)) + "'";
        // Flags are written as the quoted strings '.T.' or '.F.'.
        cAkcia = cAkcia + ",chkPausal=" + (!(bool)oDCchkPausal.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkPracDni=" + (!(bool)oDCchkPracDni.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkZapisDni=" + (!(bool)RecordDaysCheck.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkSpis=" + (!(bool)oDCchkSpis.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",karta=" + Core.AllTrim(RT.Str(oDCkarta.Value, 13, 2)).Replace(",", ".");
        cAkcia = cAkcia + ",chkPondelok=" + (!(bool)oDCchkPondelok.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkUtorok=" + (!(bool)oDCchkUtorok.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkStreda=" + (!(bool)oDCchkStreda.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkStvrtok=" + (!(bool)oDCchkStvrtok.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkPiatok=" + (!(bool)oDCchkPiatok.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkSobota=" + (!(bool)oDCchkSobota.Value ? "'.F.'" : "'.T.'");
        cAkcia = cAkcia + ",chkNedela=" + (!(bool)oDCchkNedela.Value ? "'.F.'" : "'.T.'");

        // From 2015 on, and only with G_OPBK set, the text returned by UpdUpvs is appended
        // unchanged, so it has to continue the SET list.
        if (RT.Val(Global.Functions.G_ROK) >= 2015 && !RT.Empty(Global.Functions.G_OPBK)) {
            cAkcia = cAkcia + (string)RT.Send(Global.Functions.oShellOkno, "UpdUpvs", pnotifikacia, oDCtyp_ws, oDCpopis_ws);
        }
        if (RT.Val(Global.Functions.G_ROK) >= 2016) {
            cAkcia = cAkcia + ",parkovanie='" + SqlText(Core.AllTrim((string)oDCparkovanie.CurrentText)) + "'";
        }
        // These two columns are numeric and go through the same SqlNumber check.
        if (RT.Val(Global.Functions.G_ROK) >= 2023) {
            cAkcia = cAkcia + ",RokOznamenia=" + SqlNumber(Core.AllTrim((string)oDCRokOznamenia.CurrentText), ref lCisla);
            cAkcia = cAkcia + ",CisloZaznamuOznamenia=" + SqlNumber(Core.AllTrim((string)oDCCisloZaznamuOznamenia.CurrentText), ref lCisla);
        }

        cAkcia = cAkcia + ",chkZanik=" + (!(bool)oDCchkZanik.Value ? "'.F.'" : "'.T.'");

        // The row is picked by its tmst value, read from the server and quote-escaped.
        cAkcia = (string)(cAkcia + " where tmst='" + SqlText((string)RT.IVarGet(server, "tmst")) + "'");

        // If any numeric field failed, no statement is run; the transaction is rolled back and
        // false is returned.
        if (!lCisla) {
            RT.Send(this.Owner, "Rollback");
            return false;
        }

        ok = (bool)RT.Send(this.Owner, "StmtExec", cAkcia);

        if (!ok) {
            RT.Send(this.Owner, "Rollback");
            return false;
        }

        // A journal entry is written only when BolaZmena is set and the tax differs, passing the
        // new and the stored p_dan. The flag is cleared even when no entry is written.
        if (BolaZmena) {
            if (lDanovy) {
                RT.Send(this.Owner, "P_Zurnal", RT.IVarGet(server, "tmst"), Global.Functions.CCODE, oDCRODCIS.Value, "U", "M", Global.Functions.G_FORMAT[0], PDanEdit.Value, __Usual._NIL, RT.IVarGet(server, "p_dan"));
            }
            BolaZmena = false;
        }

        // Commit is reached only after a successful execution.
        RT.Send(this.Owner, "Commit");

        return true;
    }

    private static string SqlText(string text)
    {
        // Doubles each single quote, so O'Neil becomes O''Neil. A null input is returned as null.
        return text == null ? text : text.Replace("'", "''");
    }

    private static string SqlNumber(string text, ref bool valid)
    {
        decimal value;
        // Accepts only an optional leading sign and a dot as the decimal point, so "-12.5" passes
        // but "1,5", "1e3" and "" fail. The flag is only ever cleared here and never reset, so a
        // single failure marks the whole statement invalid.
        if (text == null || !decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value)) {
            valid = false;
        }
        return text;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__1(params __Usual[] x)
    {
        // The new window gets this window as its last argument. It is sized from G_POPL_SIZE,
        // placed at (1,1), and recalculated from this server's SQLString before
        // SP4_ReOpenPoplatokOkno runs with this window.
        object Oprava = new EntryWindow(this.Owner, __Usual._NIL, __Usual._NIL, this);
        RT.IVarPut(Oprava, "Size", Global.Functions.G_POPL_SIZE);
        RT.IVarPut(Oprava, "Origin", new Point(1, 1));
        RT.Send(Oprava, "CelkPrepocet", RT.IVarGet(__Usual.ToObject(Server), "SQLString"));
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__10(params __Usual[] x)
    {
        // All of the work is done by ZmenaObjektuNaDanovyPopl, and the method returns the default
        // usual.
        ZmenaObjektuNaDanovyPopl();

        return default( __Usual );
    }
}
