/*
 * Partial W_Terasy data-window handlers that add a record, open an edit copy of the window, save
 * the edit fields with one SQL UPDATE, and start a recalculation. Owner handles the database work:
 * InsTerasy, StmtExec, Commit, Rollback and P_Zurnal. Server supplies the current row for checks
 * and keys. Rôzne_Nová_veta calls Rôzne_Oprava after a successful insert, so a new record opens
 * straight into an edit window. UpdTerasy reads the BolaZmena flag and clears it after it writes a
 * P_Zurnal entry.
 */
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

#pragma warning disable RCS1010 // Consider using fluent initialization.
#pragma warning disable RCS1037 // Remove trailing white-space.
#pragma warning disable RCS1127 // Use 'var' instead of explicit type.
#pragma warning disable RCS1143 // Use coalesce expression.
#pragma warning disable RCS1186 // Use Literal Suffix.
#pragma warning disable RCS1188 // Remove redundant auto-property initialization.
#pragma warning disable RCS1194 // Implement exception constructors.
#pragma warning disable RCS1213 // Remove unused member declaration.
#pragma warning disable RCS1225 // Make class sealed.

public partial class W_Terasy : VO.DataWindow
{

    /// <summary>
    /// Inserts a record through Owner and commits or rolls back depending on whether InsTerasy
    /// returns a non-empty string. On success it reopens with that string and opens the edit
    /// window.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual Rôzne_Nová_veta(params XSharp.__Usual[] x)
    {

        string ccasoper = "";

        // Shows the status text on oHodinyOkno. It is hidden only on the success path below.
        Send(Global.Functions.oHodinyOkno, "Info", Global.Functions.G_FORMAT[0], "Nová veta");
        // Passes the current row's ks to Owner, ahead of InsTerasy.
        Send(Owner, "ZistiIdentUdaje", IVarGet(XSharp.__Usual.ToObject(Server), "ks"));
        ccasoper = (string)Send(Owner, "InsTerasy");
        // An empty or null return from InsTerasy counts as failure, and the transaction is rolled
        // back.
        if (string.IsNullOrEmpty(ccasoper))
        {
            Send(Owner, "Rollback");
        }
        else
        {
            Send(Owner, "Commit");
            // The string returned by InsTerasy is passed as the second argument so the reopened
            // view can use it.
            UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(default, ccasoper, default, default, default, this);
            Rôzne_Oprava();
            Send(Global.Functions.oHodinyOkno, "hide");
            return default;
        }
        return default;
    }


    /// <summary>
    /// Opens a second W_Terasy for the current server row, with this window passed as the fourth
    /// constructor argument and again to StavRiadok.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual Rôzne_Oprava(params XSharp.__Usual[] x)
    {
        // BOF and EOF are both true only when the server has no rows. In that case a message is
        // shown instead of an editor.
        if ((bool)IVarGet(XSharp.__Usual.ToObject(Server), "BOF") && (bool)IVarGet(XSharp.__Usual.ToObject(Server), "EOF"))
        {
            UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
        }
        else
        {


            var W_Terasy = new W_Terasy(this.Owner, default, default, this);

            // Every window this class opens gets the same G_POPL_SIZE and an origin of (1,1).
            IVarPut(W_Terasy, "Size", Global.Functions.G_POPL_SIZE);
            IVarPut(W_Terasy, "Origin", new VO.Point(1, 1));
            Send(W_Terasy, "EnableTerasy");
            Send(W_Terasy, "show");
            Send(W_Terasy, "StavRiadok", this);

            return default;
        }
        return default;
    }


    /// <summary>
    /// Builds and runs one UPDATE from the edit controls for the row that ppointer points to. It
    /// returns true after Commit, or false after Rollback when StmtExec fails.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "ppointer", "pnotifikacia" })]
    public virtual XSharp.__Usual UpdTerasy(params XSharp.__Usual[] x)
    {
        // Arguments are taken by position, and missing ones default to NIL.
        XSharp.__Usual ppointer = x == null || x.Length<1 ? default : x[0];
        XSharp.__Usual pnotifikacia = x == null || x.Length<2 ? default : x[1];
        string ccasoper;

        try
        {
            ccasoper = "";
            // With no pointer given, the active browser's server is the row source. The finally
            // block writes it back into x[0].
            if (IsNil(ppointer))
            {
                ppointer = IVarGet(oAktBrowser, "server");
            }


            // The stored p_dan is compared with the control before the update, so the journal
            // entry below can record both the old and the new value.
            bool lzmena = IVarGet(XSharp.__Usual.ToObject(ppointer), "p_dan") != ((VO.Control)oDCP_DAN).Value;

            // Each fragment after this one opens with a quote that closes the previous text value.
            // Numeric values are written without quotes, which is why some fragments start with a
            // bare comma.
            ccasoper = (string)("update " + Global.Functions.G_FORMAT[0] + " set rodcis=" + AllTrim((string)((VO.TextControl)oDCRODCIS).CurrentText));
            ccasoper += (",rodcis1='" + AllTrim((string)((VO.TextControl)oDCrodcis1).CurrentText));
            ccasoper += ("',priezvisko='" + SqlText(AllTrim((string)((VO.TextControl)oDCPRIEZVISKO).CurrentText)));
            ccasoper += ("',ks='" + SqlText(AllTrim((string)((VO.TextControl)oDCKS).CurrentText)));
            // Logic controls are written as the text .T. or .F. in single quotes.
            ccasoper += ("',prav='" + (((VO.Control)oDCprav).Value ? ".T." : ".F."));
            ccasoper += ("',r_z='" + SqlText(AllTrim((string)((VO.TextControl)oDCR_Z).CurrentText)));
            // A date whose first character sorts below "0" is replaced by ten spaces. This covers
            // an empty text, where SubStr gives "" and the ordinal compare is negative, and a
            // leading space. Otherwise the trimmed text is used.
            if (string.CompareOrdinal(SubStr((string)((VO.TextControl)oDCDAT_ROZ).CurrentText, 1, 1), "0") < 0) { ccasoper += ("',dat_roz='" + Space(10)); } else { ccasoper += ("',dat_roz='" + AllTrim((string)((VO.TextControl)oDCDAT_ROZ).CurrentText)); }
            ccasoper += ("',rozhodnutie='" + SqlText(AllTrim((string)((VO.TextControl)oDCrozhodnutie).CurrentText)));
            ccasoper += ("',ciskon='" + SqlText(AllTrim((string)((VO.TextControl)oDCciskon).CurrentText)));
            ccasoper += ("',ztp='" + (((VO.Control)oDCztp).Value ? ".T." : ".F."));
            ccasoper += ("',korekcia='" + (((VO.Control)oDCkorekcia).Value ? ".T." : ".F."));
            ccasoper += ("',R_Z1='" + SqlText(AllTrim((string)((VO.TextControl)oDCR_Z1).CurrentText)));
            ccasoper += ("',popis='" + SqlText(AllTrim((string)((VO.TextControl)oDCpopis).CurrentText)));
            ccasoper += ("',zrusenie='" + (((VO.Control)oDCZrusenie).Value ? ".T." : ".F."));
            ccasoper += ("',vyuzitie='" + SqlText(AllTrim((string)((VO.TextControl)oDCvyuzitie).CurrentText)));
            ccasoper += ("',umiestnenie='" + SqlText(AllTrim((string)((VO.TextControl)oDCumiestnenie).CurrentText)));
            ccasoper += ("',spz='" + SqlText(AllTrim((string)((VO.TextControl)oDCSPZ).CurrentText)));
            // Str with width 13 and 2 decimals is trimmed, and any comma is changed to a dot. For
            // example, 12,5 gives "12.50", which keeps the SQL decimal separator independent of
            // locale.
            ccasoper += ("',vymera=" + StrTran(AllTrim(Str(((VO.Control)oDCVYMERA).Value, 13, 2)), ",", "."));
            if (string.CompareOrdinal(SubStr((string)((VO.TextControl)oDCDATUMOD).CurrentText, 1, 1), "0") < 0) { ccasoper += (",datumod='" + Space(10)); } else { ccasoper += (",datumod='" + AllTrim((string)((VO.TextControl)oDCDATUMOD).CurrentText)); }
            if (string.CompareOrdinal(SubStr((string)((VO.TextControl)oDCDATUMDO).CurrentText, 1, 1), "0") < 0) { ccasoper += ("',datumdo='" + Space(10)); } else { ccasoper += ("',datumdo='" + AllTrim((string)((VO.TextControl)oDCDATUMDO).CurrentText)); }
            ccasoper += ("',dni=" + AllTrim(Str(((VO.Control)oDCDNI).Value)));
            ccasoper += (",sadzba=" + StrTran(AllTrim(Str(((VO.Control)oDCSADZBA).Value, 8, 3)), ",", "."));
            ccasoper += (",ma_dat=" + StrTran(AllTrim(Str(((VO.Control)oDCMA_DAT).Value, 13, 2)), ",", "."));
            ccasoper += (",ulica='" + SqlText(AllTrim((string)((VO.TextControl)oDCulica).CurrentText)));
            ccasoper += ("',evc_zaznam_D='" + SqlText(AllTrim((string)((VO.TextControl)oDCevc_zaznam_D).CurrentText)));
            ccasoper += ("',pocmiest=" + AllTrim(Str(((VO.Control)oDCpocmiest).Value)));
            ccasoper += (",dlzka=" + StrTran(AllTrim(Str(((VO.Control)oDCdlzka).Value, 7, 2)), ",", "."));
            ccasoper += (",sirka=" + StrTran(AllTrim(Str(((VO.Control)oDCsirka).Value, 7, 2)), ",", "."));

            if (string.CompareOrdinal(SubStr((string)((VO.TextControl)oDCziadost).CurrentText, 1, 1), "0") < 0) { ccasoper += (",ziadost='" + Space(10)); } else { ccasoper += (",ziadost='" + AllTrim((string)((VO.TextControl)oDCziadost).CurrentText)); }

            if (string.CompareOrdinal(SubStr((string)((VO.TextControl)oDCsplatnost).CurrentText, 1, 1), "0") < 0) { ccasoper += ("',splatnost='" + Space(10)); } else { ccasoper += ("',splatnost='" + AllTrim((string)((VO.TextControl)oDCsplatnost).CurrentText)); }
            // R_Z2 is written as an unquoted integer that uses Str's default formatting.
            ccasoper += ("',R_Z2=" + AllTrim(Str(((VO.Control)oDCR_Z2).Value)));

            ccasoper += (",ulava=" + StrTran(AllTrim(Str(((VO.Control)oDCulava).Value, 13, 2)), ",", "."));
            ccasoper += (",p_dan=" + StrTran(AllTrim(Str(((VO.Control)oDCP_DAN).Value, 13, 2)), ",", "."));
            ccasoper += (",spolu=" + StrTran(AllTrim(Str(((VO.Control)oDCspolu).Value, 13, 2)), ",", "."));
            // The pokuty and pokuta10 values are quoted but are not passed through SqlText, unlike
            // most text fields.
            ccasoper += (",pokuty='" + AllTrim((string)((VO.Control)oDCPokuty).Value) + "'");
            ccasoper += (",uhrp_dan=" + StrTran(AllTrim(Str(((VO.Control)oDCuhrp_dan).Value, 13, 2)), ",", "."));
            ccasoper += (",uhrpok=" + StrTran(AllTrim(Str(((VO.Control)oDCuhrpok).Value, 13, 2)), ",", "."));
            ccasoper += (",zvysp_dan=" + StrTran(AllTrim(Str(((VO.Control)oDCzvysp_dan).Value, 13, 2)), ",", "."));
            ccasoper += (",zvyspok=" + StrTran(AllTrim(Str(((VO.Control)oDCzvyspok).Value, 13, 2)), ",", "."));
            ccasoper += (",pozn='" + SqlText(AllTrim((string)((VO.Control)oDCpozn).Value)) + "'");
            ccasoper += (",pokuta10='" + AllTrim((string)((VO.Control)oDCpokuta10).Value) + "'");
            ccasoper += (",pokuta=" + StrTran(AllTrim(Str(((VO.Control)oDCpokuta).Value, 13, 2)), ",", "."));
            ccasoper += (",dodavatel='" + SqlText(AllTrim((string)((VO.TextControl)oDCdodavatel).CurrentText)) + "'");
            ccasoper += (",ulica_dod='" + SqlText(AllTrim((string)((VO.TextControl)oDCulica_dod).CurrentText)) + "'");
            ccasoper += (",cis_ul_dod=" + AllTrim(Str(((VO.Control)oDCcis_ul_dod).Value)));
            ccasoper += (",mesto_dod='" + SqlText(AllTrim((string)((VO.TextControl)oDCmesto_dod).CurrentText)) + "'");
            ccasoper += (",psc_dod='" + SqlText(AllTrim((string)((VO.TextControl)oDCpsc_dod).CurrentText)) + "'");
            ccasoper += (",zodp_ziad='" + SqlText(AllTrim((string)((VO.TextControl)oDCzodp_ziad).CurrentText)) + "'");
            ccasoper += (",zodp_dod='" + SqlText(AllTrim((string)((VO.TextControl)oDCzodp_dod).CurrentText)) + "'");
            ccasoper += (",rozmer_ext1='" + SqlText(AllTrim((string)((VO.TextControl)oDCrozmer_ext1).CurrentText)) + "'");

            // oShellOkno adds its own SET fragment built from the notification and the three ws
            // controls before the WHERE clause.
            ccasoper = (string)(ccasoper + Send(Global.Functions.oShellOkno, "UpdUpvs", pnotifikacia, oDCtyp_ws, oDCpopis_ws, oDCDatumNotifikacie));
            // The row is identified only by its tmst value.
            ccasoper = (string)(ccasoper + (" where tmst='" + IVarGet(XSharp.__Usual.ToObject(ppointer), "tmst") + "'"));

            if (!(bool)Send(Owner, "StmtExec", ccasoper))
            {
                Send(Owner, "Rollback");
                return false;
            }
            // A journal entry is written only when BolaZmena is set and p_dan changed. BolaZmena
            // is then cleared, but only on this success path.
            if (BolaZmena)
            {
                if (lzmena)
                {
                    // P_Zurnal receives the tmst key, the rodcis value, the new p_dan and the old
                    // p_dan.
                    Send(Owner, "P_Zurnal", IVarGet(XSharp.__Usual.ToObject(ppointer), "tmst"), Global.Functions.CCODE, ((VO.Control)oDCRODCIS).Value, "U",
                        "M", Global.Functions.G_FORMAT[0], ((VO.Control)oDCP_DAN).Value, default(XSharp.__Usual), IVarGet(XSharp.__Usual.ToObject(ppointer), "p_dan"));
                }
                BolaZmena = false;
            }

            Send(Owner, "Commit");
            return true;
        }
        finally
        {
            // The possibly defaulted pointer is written back into the argument array, so a caller
            // that passed a slot sees the server that was used.
            if (x != null && x.Length>=1)
            {
                x[0] = ppointer;
            }
        }
    }


    /// <summary>
    /// Opens a new W_Terasy, runs CelkPrepocet on it with the current server's SQLString, and then
    /// calls SP4_ReOpenPoplatokOkno with this window and no key.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual Užívateľ__1(params XSharp.__Usual[] x)
    {

        var W_Terasy = new W_Terasy(this.Owner, default, default, this);

        IVarPut(W_Terasy, "Size", Global.Functions.G_POPL_SIZE);
        IVarPut(W_Terasy, "Origin", new VO.Point(1, 1));
        Send(W_Terasy, "CelkPrepocet", IVarGet(XSharp.__Usual.ToObject(Server), "SQLString"));
        // Called without a key string, unlike the call in Rôzne_Nová_veta.
        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(default, default, default, default, default, this);
        return default;
    }

}
