/*
 * Adds menu handlers and a save routine to a data window over fee records. Rôzne_Oprava stops on
 * an empty record set. Otherwise it reloads global lists of trimmed popis values from ciszml and
 * SplatkovyKalendar, then opens a second CreateInstallmentWindow under the same owner and sends it
 * EnableKP4528 and StavRiadok. UpdKP4528 builds one UPDATE statement from the form controls for
 * the row whose tmst matches. It runs the statement through the owner and either rolls back or,
 * after an optional p_dan journal entry, commits. The Užívateľ handlers run CelkPrepocet on a
 * helper window over the current server's SQLString and reopen the fee window, or pass RODCIS to
 * PoplZmenaVlastnika.
 */
using XSharp;
using VO;
using CoreFn = XSharp.Core.Functions;
using RtFn = XSharp.RT.Functions;

public partial class CreateInstallmentWindow : DataWindow
{
    ////////////////////////////////////////////////////////////////////
    // METHOD Rôzne_Oprava
    /////////////////////////////////////////////////////////////////////
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Oprava(params __Usual[] x)
    {
        CreateInstallmentWindow oKP;
        bool lSerEmpty;
        SQLSelect oSel1;
        // A set is treated as empty only when BOF and EOF are both true at once; a non-empty set
        // can report just one of them at its edges.
        lSerEmpty = (bool)RtFn.IVarGet(__Usual.ToObject(Server), "BOF") && (bool)RtFn.IVarGet(__Usual.ToObject(Server), "EOF");
        if (lSerEmpty)
        {
            UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
            return __Usual._NIL;
        }
        // Nacitame si hodnoty popis
        Global.Functions.G_NAZKU = new __Array(new __Usual[0]);
        // G_CISNAZKU is only reset to an empty array here; this method adds nothing to it.
        Global.Functions.G_CISNAZKU = new __Array(new __Usual[0]);
        oSel1 = new SQLSelect("select * from ciszml", Global.Functions.oSpojenie1);
        oSel1.Execute();
        // The negation means ShowSelError_xide returns true when the select failed; the read loop
        // and Close run only when it reports no error.
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel1))
        {
            while (!(bool)oSel1.EoF)
            {
                // Each row's popis is trimmed and appended in the order the database returns rows,
                // since the query has no ORDER BY.
                RtFn.AAdd(Global.Functions.G_NAZKU, CoreFn.AllTrim((string)oSel1.FIELDGET(ControlSymbols._popis)));
                oSel1.Skip();
            }
            oSel1.Close();
        }
        // Nacitame si hodnoty popis pre splatkovy kalendar
        Global.Functions.G_INDSPLATKY = new __Array(new __Usual[0]);
        // Same pattern as above, filling G_INDSPLATKY from the installment calendar table.
        oSel1 = new SQLSelect("select * from SplatkovyKalendar", Global.Functions.oSpojenie1);
        oSel1.Execute();
        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel1))
        {
            while (!(bool)oSel1.EoF)
            {
                RtFn.AAdd(Global.Functions.G_INDSPLATKY, CoreFn.AllTrim((string)oSel1.FIELDGET(ControlSymbols._popis)));
                oSel1.Skip();
            }
            oSel1.Close();
        }
        // The current window is passed as the last constructor argument, and the new window gets
        // the same owner.
        oKP = new CreateInstallmentWindow(this.Owner, __Usual._NIL, __Usual._NIL, this);
        RtFn.IVarPut(oKP, "Size", Global.Functions.G_POPL_SIZE);
        RtFn.IVarPut(oKP, "Origin", new Point(1, 1));
        RtFn.Send(oKP, "Show");
        // EnableKP4528 and StavRiadok are sent by name after Show, so they are resolved at run
        // time on the new window.
        RtFn.Send(oKP, "EnableKP4528");
        RtFn.Send(oKP, "StavRiadok", this);
        return __Usual._NIL;
    }

    ////////////////////////////////////////////////////////////////////
    // METHOD UpdKP4528
    /////////////////////////////////////////////////////////////////////
    [XSharp.Internal.ClipperCallingConvention(new string[] { "ppointer" })]
    public virtual __Usual UpdKP4528(params __Usual[] x)
    {
        // The server is an optional first argument; when it is missing or NIL, the active
        // browser's server is used.
        __Usual pServer = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
        string cSQLCommand;
        bool lHasErr;
        bool lDanChange;
        cSQLCommand = "";
        if (pServer == __Usual._NIL)
        {
            pServer = RtFn.IVarGet(oAktBrowser, "server");
        }
        // Compares the stored p_dan with the form value before the update, so the old value is
        // still available for the journal call below.
        lDanChange = (RtFn.IVarGet(__Usual.ToObject(pServer), "p_dan") != oDCp_dan.Value);
        // G_FORMAT[0] supplies the table name. Every text value is trimmed and passed through
        // SqlText, so O'Neil is written as 'O''Neil'.
        cSQLCommand = "update " + (string)Global.Functions.G_FORMAT[0] + " set rodcis='" + SqlText(CoreFn.AllTrim((string)oDCRODCIS.CurrentText));
        cSQLCommand += "',rodcis1='" + SqlText(CoreFn.AllTrim((string)oDCRODCIS1.CurrentText));
        cSQLCommand += "',priezvisko='" + SqlText(CoreFn.AllTrim((string)oDCPRIEZVISKO.CurrentText));
        cSQLCommand += "',ks='" + SqlText(CoreFn.AllTrim((string)oDCKs.CurrentText));
        // Logical columns are written as the strings '.T.' or '.F.'.
        cSQLCommand += "',prav='" + ((bool)oDCprav.Value ? ".T." : ".F.");
        cSQLCommand += "',evc='" + SqlText(CoreFn.AllTrim((string)oDCEVC.CurrentText));
        cSQLCommand += "',evc1='" + SqlText(CoreFn.AllTrim((string)oDCEVC1.CurrentText));
        // druh is always reset to a single space, whatever the form holds.
        cSQLCommand += "',druh=' '";
        cSQLCommand += ",pov_ucel='" + SqlText(CoreFn.AllTrim((string)oDCpov_ucel.CurrentText));
        cSQLCommand += "',predmet='" + SqlText(CoreFn.AllTrim((string)oDCpredmet.CurrentText));
        cSQLCommand += "',parccislo='" + SqlText(CoreFn.AllTrim((string)oDCPARCCISLO.CurrentText));
        // If the first character sorts before "0", the date is written as ten spaces; a leading
        // blank (0x20 < 0x30) and empty text, whose Left is "", both count. Otherwise the trimmed
        // text is written.
        if (string.CompareOrdinal(CoreFn.Left((string)oDCPLATNOD.CurrentText, 1), "0") < 0)
        {
            cSQLCommand += "',platnod='" + CoreFn.Space(10);
        }
        else
        {
            cSQLCommand += "',platnod='" + SqlText(CoreFn.AllTrim((string)oDCPLATNOD.CurrentText));
        }
        if (string.CompareOrdinal(CoreFn.Left((string)oDCPLATNDO.CurrentText, 1), "0") < 0)
        {
            cSQLCommand += "',platndo='" + CoreFn.Space(10);
        }
        else
        {
            cSQLCommand += "',platndo='" + SqlText(CoreFn.AllTrim((string)oDCPLATNDO.CurrentText));
        }
        if (string.CompareOrdinal(CoreFn.Left((string)oDCAKTOD.CurrentText, 1), "0") < 0)
        {
            cSQLCommand += "',aktod='" + CoreFn.Space(10);
        }
        else
        {
            cSQLCommand += "',aktod='" + SqlText(CoreFn.AllTrim((string)oDCAKTOD.CurrentText));
        }
        if (string.CompareOrdinal(CoreFn.Left((string)oDCAKTDO.CurrentText, 1), "0") < 0)
        {
            cSQLCommand += "',aktdo='" + CoreFn.Space(10);
        }
        else
        {
            cSQLCommand += "',aktdo='" + SqlText(CoreFn.AllTrim((string)oDCAKTDO.CurrentText));
        }
        // Str(value, 13, 2) forces two decimals, and commas become dots so the literal has a dot
        // separator; for example, 1234.5 becomes 1234.50. These numeric columns are written
        // unquoted.
        cSQLCommand += "',vymera=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCVymera.Value, 13, 2)), ",", ".");
        cSQLCommand += ",sadzba=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCsadzba.Value, 13, 2)), ",", ".");
        cSQLCommand += ",poplatok=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCpoplatok.Value, 13, 2)), ",", ".");
        cSQLCommand += ",p_dan=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCp_dan.Value, 13, 2)), ",", ".");
        cSQLCommand += ",uhrp_dan=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCuhrp_dan.Value, 13, 2)), ",", ".");
        cSQLCommand += ",zvysp_dan=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCzvysp_dan.Value, 13, 2)), ",", ".");
        cSQLCommand += ",pokuty=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCpokuty.Value, 13, 2)), ",", ".");
        cSQLCommand += ",uhrpok=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCuhrpok.Value, 13, 2)), ",", ".");
        cSQLCommand += ",zvyspok=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCzvyspok.Value, 13, 2)), ",", ".");
        cSQLCommand += ",ulava_perc=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCulava_perc.Value, 13, 2)), ",", ".");
        cSQLCommand += ",ulava=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCulava.Value, 13, 2)), ",", ".");
        // spolu is the one amount wrapped in quotes.
        cSQLCommand += ",spolu='" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCspolu.Value, 13, 2)), ",", ".") + "'";
        cSQLCommand += ",pozn='" + SqlText(CoreFn.AllTrim((string)oDCpozn.CurrentText));
        cSQLCommand += "',popis='" + SqlText(CoreFn.AllTrim((string)oDCpopis.CurrentText));
        cSQLCommand += "',nazov='" + SqlText(CoreFn.AllTrim((string)oDCnazov.CurrentText));
        cSQLCommand += "',kataster='" + SqlText(CoreFn.AllTrim((string)oDCkataster.CurrentText));
        cSQLCommand += "',korekcia='" + ((bool)oDCKorekcia.Value ? ".T." : ".F.");
        cSQLCommand += "',chk_neurcito='" + ((bool)oDCchk_neurcito.Value ? ".T." : ".F.");
        // The leading quote closes the kataster/chk_neurcito string; supisne itself is written
        // unquoted.
        cSQLCommand += "',supisne=" + (string)RtFn.StrTran(CoreFn.AllTrim(RtFn.Str(oDCsupisne.Value, 13, 2)), ",", ".");
        // pocet_rok uses Str without width or decimal arguments and gets no comma replacement,
        // unlike the other numbers.
        cSQLCommand += ",pocet_rok=" + CoreFn.AllTrim(RtFn.Str(oDCpocet_rok.Value));
        cSQLCommand += ",VS='" + SqlText(CoreFn.AllTrim((string)oDCVS.CurrentText)) + "'";
        cSQLCommand += ",ucel='" + SqlText(CoreFn.AllTrim((string)oDCucel.CurrentText)) + "'";
        // The row is chosen by the server's tmst, not by any form field, so the server must be
        // positioned on the edited record.
        cSQLCommand += " where tmst='" + SqlText((string)RtFn.IVarGet(__Usual.ToObject(pServer), "tmst")) + "'";
        // StmtExec returns success; on failure the owner rolls back and the method returns false
        // without committing.
        lHasErr = !(bool)RtFn.Send(this.Owner, "StmtExec", cSQLCommand);
        if (lHasErr)
        {
            RtFn.Send(this.Owner, "Rollback");
            return false;
        }
        // The journal entry is written only when BolaZmena is set and p_dan changed; it receives
        // the new form value and the old server value. BolaZmena is cleared in either case.
        if (BolaZmena)
        {
            if (lDanChange)
            {
                RtFn.Send(this.Owner, "P_Zurnal", RtFn.IVarGet(__Usual.ToObject(pServer), "tmst"), Global.Functions.CCODE, oDCRODCIS.Value, "U", "M", Global.Functions.G_FORMAT[0], oDCp_dan.Value, __Usual._NIL, RtFn.IVarGet(__Usual.ToObject(pServer), "p_dan"));
            }
            BolaZmena = false;
        }
        // Commit is sent only after the journal call, and only on the success path.
        RtFn.Send(this.Owner, "Commit");
        return true;
    }

    private static string SqlText(string value)
    {
        // Null becomes an empty string, and each single quote is doubled for use inside a quoted
        // SQL literal.
        return value == null ? "" : value.Replace("'", "''");
    }

    ////////////////////////////////////////////////////////////////////
    // METHOD Užívateľ__1
    ////////////////////////////////////////////////////////////////////
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__1(params __Usual[] x)
    {
        CreateInstallmentWindow oKP;
        oKP = new CreateInstallmentWindow(this.Owner, __Usual._NIL, __Usual._NIL, this);
        RtFn.IVarPut(oKP, "Size", Global.Functions.G_POPL_SIZE);
        RtFn.IVarPut(oKP, "Origin", new Point(1, 1));
        // The helper window is sized but never shown; it is used only to run CelkPrepocet on the
        // current server's SQL text.
        RtFn.Send(oKP, "CelkPrepocet", RtFn.IVarGet(__Usual.ToObject(Server), "SQLString"));
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
        return __Usual._NIL;
    }

    ////////////////////////////////////////////////////////////////////
    // METHOD Užívateľ__2
    ////////////////////////////////////////////////////////////////////
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__2(params __Usual[] x)
    {
        CreateInstallmentWindow oKP;
        oKP = new CreateInstallmentWindow(this.Owner, __Usual._NIL, __Usual._NIL, this);
        RtFn.IVarPut(oKP, "Size", Global.Functions.G_POPL_SIZE);
        RtFn.IVarPut(oKP, "Origin", new Point(1, 1));
        // Same as Užívateľ__1, except that CelkPrepocet gets an extra true argument.
        RtFn.Send(oKP, "CelkPrepocet", RtFn.IVarGet(__Usual.ToObject(Server), "SQLString"), true);
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, this);
        return __Usual._NIL;
    }

    ////////////////////////////////////////////////////////////////////
    // METHOD Užívateľ__7
    ////////////////////////////////////////////////////////////////////
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__7(params __Usual[] x)
    {
        // Passes the current RODCIS control value to PoplZmenaVlastnika.
        PoplZmenaVlastnika(oDCRODCIS.Value);
        return __Usual._NIL;
    }
}
