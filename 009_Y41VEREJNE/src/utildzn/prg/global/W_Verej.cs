/*
 * Adds three kinds of handler to a VO data window whose Server points at the current record.
 * PoplZmenaVlastnika asks a dialog for a payer number and checks it with a SELECT. It then
 * rewrites that record's owner columns in table G_FORMAT[0] through the owner's StmtExec,
 * optionally updates related tables, writes a journal entry and commits. VypocetPoctuDni counts
 * the days in a date range taken from one of thirteen sets of date and checkbox controls, by
 * calendar, working days or chosen weekdays. Užívateľ__9 and MouseButtonDoubleClick only forward
 * to other methods of the window.
 */
using Usual = XSharp.__Usual;

public partial class W_Verej : VO.DataWindow
{
    /// <summary>
    /// Moves the Server's current row to the payer number entered in Dialog, copying that payer's
    /// priezvisko and prav into the row. It returns NIL without writing anything if the dialog
    /// value is empty, if no matching payer row is found or if the user declines the confirmation.
    /// It returns false after a Rollback if the UPDATE fails. Every write goes through Owner's
    /// StmtExec, and Owner's Commit is sent only after all writes and the journal call.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pov_rodcis" })]
    public virtual Usual PoplZmenaVlastnika(params Usual[] args)
    {
        // The record count is read before any change; the last step uses it to decide between
        // closing the window and reopening it.
        int nrec = (int)XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "RecCount");
        int i, nidOdpad = 0, nidUlica = 0;
        string c1, c2, c3, cSelect, ctmst, ctmst1;
        bool lOk;

        // P_RODCIS is read right after Show returns. An empty value ends the method before any
        // query is run.
        Dialog dlg = new Dialog(new Usual((object)this));
        dlg.Origin = new Usual((object)new VO.Point(70, 65));
        dlg.Show();
        if (XSharp.RT.Functions.Empty(dlg.P_RODCIS))
        {
            return Usual._NIL;
        }
        i = dlg.P_RODCIS;
        // The payer must exist in evidpopl and also appear in the table named by G_DBESKRATKA with
        // ks equal to G_INDKS[0]. The number is put into the SQL through Str, not as a quoted
        // string.
        cSelect = "select priezvisko,prav from evidpopl where rodcis=" + XSharp.RT.Functions.Str(i);
        cSelect = cSelect + " and rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks='" + (string)Global.Functions.G_INDKS[0] + "')";
        VO.SQLSelect PriezviskoRodCis = new VO.SQLSelect(cSelect, new Usual((object)Global.Functions.oSpojenie1));
        PriezviskoRodCis.Execute();
        UTILDZN.Functions.ShowSelError_xide(false, false, new Usual((object)PriezviskoRodCis));
        // BoF and EoF both true means the SELECT returned no rows. The warning shows the number
        // padded by Str(i, 5) together with the G_FORMAT[0] table name.
        if ((bool)PriezviskoRodCis.BoF && (bool)PriezviskoRodCis.EoF)
        {
            XSharp.RT.Functions.__InternalSend(this.Owner, "WarningMessage", new Usual[] { XSharp.RT.Functions.Str(i, 5), "Var.symbol neexistuje v poplatku" + (string)Global.Functions.G_FORMAT[0] });
            PriezviskoRodCis.Close();
            return Usual._NIL;
        }

        // Only the first returned row is used. The cursor is closed before the update so it is not
        // left open during the writes.
        c1 = (string)PriezviskoRodCis.FIELDGET(FormFieldSymbols._priezvisko);
        c2 = (string)PriezviskoRodCis.FIELDGET(FormFieldSymbols._prav);
        PriezviskoRodCis.Close();

        ctmst = (string)XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "tmst");
        // ctmst1 is always different from ctmst: the first 21 characters plus "111". If that
        // happens to equal ctmst, the suffix "222" is used instead. For example, a 24-character
        // tmst ending in "111" gets "…222", and any other tmst gets "…111".
        ctmst1 = XSharp.Core.Functions.Left(ctmst, 21) + "111";
        if (XSharp.RT.Functions.__StringEquals(ctmst1, ctmst))
        {
            ctmst1 = XSharp.Core.Functions.Left(ctmst, 21) + "222";
        }
        // This block runs only for this exact G_VERSION value with a G_FORMAT_BEZ_ROK[0] that
        // inexactly matches "ODPADY". The same test is repeated after the UPDATE, so both parts
        // always run together.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            nidUlica = (int)XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "id_ulica");
            // The number read from lozkokap in the year-suffixed ODPADY table for this tmst is
            // shown in the question and used later as IdOdpadovaNadoba.
            nidOdpad = (int)UTILDZN.Functions.SelectValueNumeric("ODPADY" + Global.Functions.G_ROK, "lozkokap", "tmst='" + ctmst + "'");
            // A negative answer returns before any statement is sent, so nothing needs rolling
            // back.
            if (!(bool)UTILDZN.Functions.OznamOtazka("Prevod nádoby", "Chceš naozaj preniesť nádobu " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nidOdpad)) + " na poplatníka " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)) + "/" + XSharp.Core.Functions.AllTrim(c1) + " ? "))
            {
                return Usual._NIL;
            }
        }

        // Apostrophes in c1 and c2 are doubled and a null becomes an empty string, so the values
        // stay inside their SQL string literals.
        c3 = "update " + (string)Global.Functions.G_FORMAT[0] + " set rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i));
        c3 = c3 + ",priezvisko='" + (c1 ?? "").Replace("'", "''") + "'";
        c3 = c3 + ",prav='" + (c2 ?? "").Replace("'", "''") + "'";
        // rodcis1 gets the next sequence number within the target payer, and 0 when the payer has
        // no rows yet. For example, if payer 123 already has rows with rodcis1 0 and 1, the moved
        // row gets 2.
        c3 = c3 + ",rodcis1=(select case when max(rodcis1) is null then 0 else max(rodcis1)+1 end from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)) + ")";
        // The row is found by the tmst read again from Server, the same value that was used to
        // build ctmst1.
        c3 = c3 + " where tmst='" + (string)XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "tmst") + "'";

        // A failed statement is answered with Rollback and the return value false. Every other
        // exit returns NIL.
        lOk = (bool)XSharp.RT.Functions.__InternalSend(this.Owner, "StmtExec", new Usual[] { c3 });
        if (!lOk)
        {
            XSharp.RT.Functions.__InternalSend(this.Owner, "Rollback", new Usual[0]);
            return false;
        }

        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            // The copy tables keyed by tmstOdpady are moved from ctmst to ctmst1. The main tables
            // get stav='Z' for the container id looked up earlier and for the Server's id_ulica.
            // All four calls run only after the UPDATE succeeded and before Commit.
            UTILDZN.Functions.UpdateTable("TELVEREL_NADOBY1", "tmstOdpady='" + ctmst1 + "'", "tmstOdpady='" + ctmst + "'", true);
            UTILDZN.Functions.UpdateTable("TELVEREL_NADOBY", "stav='Z'", "IdOdpadovaNadoba=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nidOdpad)), true);
            UTILDZN.Functions.UpdateTable("TELVEREL_NEHNUTELNOSTI1", "tmstOdpady='" + ctmst1 + "'", "tmstOdpady='" + ctmst + "'", true);
            UTILDZN.Functions.UpdateTable("TELVEREL_NEHNUTELNOSTI", "stav='Z'", "IdNehnutelnost=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nidUlica)), true);
        }
        // The journal entry gets the tmst and rodcis read from Server now, CCODE, the markers "U"
        // and "Z", the table name and the new payer number i.
        XSharp.RT.Functions.__InternalSend(this.Owner, "P_Zurnal", new Usual[] {
            XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "tmst"),
            (Usual)Global.Functions.CCODE,
            XSharp.RT.Functions.IVarGet(Usual.ToObject(Server), "rodcis"),
            "U",
            "Z",
            Global.Functions.G_FORMAT[0],
            i });
        XSharp.RT.Functions.__InternalSend(this.Owner, "Commit", new Usual[0]);
        // With a single record, the window is closed. Otherwise the window is reopened through
        // SP4_ReOpenPoplatokOkno, which receives this window as its last argument.
        if (nrec == 1)
        {
            this.EndWindow();
        }
        else
        {
            UTILDZN.Functions.SP4_ReOpenPoplatokOkno(Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, new Usual((object)this));
        }
        return Usual._NIL;
    }

    /// <summary>
    /// Ignores its arguments, calls ZmenaObjektuNaNedanovyPopl and returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual Usual Užívateľ__9(params Usual[] args)
    {
        this.ZmenaObjektuNaNedanovyPopl();
        return Usual._NIL;
    }

    /// <summary>
    /// Returns a day count for the control set chosen by pPoc (0 to 12). It first reads that set's
    /// from and to dates, its working-days box and its seven weekday boxes, then picks one of four
    /// counting rules from those flags.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pPoc" })]
    public virtual Usual VypocetPoctuDni(params Usual[] args)
    {
        // If no argument is passed, pPoc is NIL and matches none of the branches, so the dates and
        // flags keep their defaults.
        Usual pPoc = (args != null && args.Length >= 1) ? args[0] : Usual._NIL;
        XSharp.__Date dDOD = default, dDDO = default;
        bool lPrac = false, lPondelok = false, lUtorok = false, lStreda = false, lStvrtok = false, lPiatok = false, lSobota = false, lNedela = false, lEx;
        int i, xx;

        // Each branch reads the same ten controls. Set 0 has no suffix and sets 1 to 12 use the
        // number as suffix, so a new set needs a new branch here.
        if (Usual.__InexactEquals(pPoc, 0))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO.Value;
            lPrac     = (bool)this.oDCchkPracDni.Value;
            lPondelok = (bool)this.oDCchkPondelok.Value;
            lUtorok   = (bool)this.oDCchkUtorok.Value;
            lStreda   = (bool)this.oDCchkStreda.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok.Value;
            lPiatok   = (bool)this.oDCchkPiatok.Value;
            lSobota   = (bool)this.oDCchkSobota.Value;
            lNedela   = (bool)this.oDCchkNedela.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 1))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD1.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO1.Value;
            lPrac     = (bool)this.oDCchkPracDni1.Value;
            lPondelok = (bool)this.oDCchkPondelok1.Value;
            lUtorok   = (bool)this.oDCchkUtorok1.Value;
            lStreda   = (bool)this.oDCchkStreda1.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok1.Value;
            lPiatok   = (bool)this.oDCchkPiatok1.Value;
            lSobota   = (bool)this.oDCchkSobota1.Value;
            lNedela   = (bool)this.oDCchkNedela1.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 2))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD2.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO2.Value;
            lPrac     = (bool)this.oDCchkPracDni2.Value;
            lPondelok = (bool)this.oDCchkPondelok2.Value;
            lUtorok   = (bool)this.oDCchkUtorok2.Value;
            lStreda   = (bool)this.oDCchkStreda2.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok2.Value;
            lPiatok   = (bool)this.oDCchkPiatok2.Value;
            lSobota   = (bool)this.oDCchkSobota2.Value;
            lNedela   = (bool)this.oDCchkNedela2.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 3))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD3.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO3.Value;
            lPrac     = (bool)this.oDCchkPracDni3.Value;
            lPondelok = (bool)this.oDCchkPondelok3.Value;
            lUtorok   = (bool)this.oDCchkUtorok3.Value;
            lStreda   = (bool)this.oDCchkStreda3.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok3.Value;
            lPiatok   = (bool)this.oDCchkPiatok3.Value;
            lSobota   = (bool)this.oDCchkSobota3.Value;
            lNedela   = (bool)this.oDCchkNedela3.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 4))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD4.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO4.Value;
            lPrac     = (bool)this.oDCchkPracDni4.Value;
            lPondelok = (bool)this.oDCchkPondelok4.Value;
            lUtorok   = (bool)this.oDCchkUtorok4.Value;
            lStreda   = (bool)this.oDCchkStreda4.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok4.Value;
            lPiatok   = (bool)this.oDCchkPiatok4.Value;
            lSobota   = (bool)this.oDCchkSobota4.Value;
            lNedela   = (bool)this.oDCchkNedela4.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 5))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD5.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO5.Value;
            lPrac     = (bool)this.oDCchkPracDni5.Value;
            lPondelok = (bool)this.oDCchkPondelok5.Value;
            lUtorok   = (bool)this.oDCchkUtorok5.Value;
            lStreda   = (bool)this.oDCchkStreda5.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok5.Value;
            lPiatok   = (bool)this.oDCchkPiatok5.Value;
            lSobota   = (bool)this.oDCchkSobota5.Value;
            lNedela   = (bool)this.oDCchkNedela5.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 6))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD6.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO6.Value;
            lPrac     = (bool)this.oDCchkPracDni6.Value;
            lPondelok = (bool)this.oDCchkPondelok6.Value;
            lUtorok   = (bool)this.oDCchkUtorok6.Value;
            lStreda   = (bool)this.oDCchkStreda6.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok6.Value;
            lPiatok   = (bool)this.oDCchkPiatok6.Value;
            lSobota   = (bool)this.oDCchkSobota6.Value;
            lNedela   = (bool)this.oDCchkNedela6.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 7))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD7.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO7.Value;
            lPrac     = (bool)this.oDCchkPracDni7.Value;
            lPondelok = (bool)this.oDCchkPondelok7.Value;
            lUtorok   = (bool)this.oDCchkUtorok7.Value;
            lStreda   = (bool)this.oDCchkStreda7.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok7.Value;
            lPiatok   = (bool)this.oDCchkPiatok7.Value;
            lSobota   = (bool)this.oDCchkSobota7.Value;
            lNedela   = (bool)this.oDCchkNedela7.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 8))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD8.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO8.Value;
            lPrac     = (bool)this.oDCchkPracDni8.Value;
            lPondelok = (bool)this.oDCchkPondelok8.Value;
            lUtorok   = (bool)this.oDCchkUtorok8.Value;
            lStreda   = (bool)this.oDCchkStreda8.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok8.Value;
            lPiatok   = (bool)this.oDCchkPiatok8.Value;
            lSobota   = (bool)this.oDCchkSobota8.Value;
            lNedela   = (bool)this.oDCchkNedela8.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 9))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD9.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO9.Value;
            lPrac     = (bool)this.oDCchkPracDni9.Value;
            lPondelok = (bool)this.oDCchkPondelok9.Value;
            lUtorok   = (bool)this.oDCchkUtorok9.Value;
            lStreda   = (bool)this.oDCchkStreda9.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok9.Value;
            lPiatok   = (bool)this.oDCchkPiatok9.Value;
            lSobota   = (bool)this.oDCchkSobota9.Value;
            lNedela   = (bool)this.oDCchkNedela9.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 10))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD10.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO10.Value;
            lPrac     = (bool)this.oDCchkPracDni10.Value;
            lPondelok = (bool)this.oDCchkPondelok10.Value;
            lUtorok   = (bool)this.oDCchkUtorok10.Value;
            lStreda   = (bool)this.oDCchkStreda10.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok10.Value;
            lPiatok   = (bool)this.oDCchkPiatok10.Value;
            lSobota   = (bool)this.oDCchkSobota10.Value;
            lNedela   = (bool)this.oDCchkNedela10.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 11))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD11.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO11.Value;
            lPrac     = (bool)this.oDCchkPracDni11.Value;
            lPondelok = (bool)this.oDCchkPondelok11.Value;
            lUtorok   = (bool)this.oDCchkUtorok11.Value;
            lStreda   = (bool)this.oDCchkStreda11.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok11.Value;
            lPiatok   = (bool)this.oDCchkPiatok11.Value;
            lSobota   = (bool)this.oDCchkSobota11.Value;
            lNedela   = (bool)this.oDCchkNedela11.Value;
        }
        else if (Usual.__InexactEquals(pPoc, 12))
        {
            dDOD      = (XSharp.__Date)this.oDCDATUMOD12.Value;
            dDDO      = (XSharp.__Date)this.oDCDATUMDO12.Value;
            lPrac     = (bool)this.oDCchkPracDni12.Value;
            lPondelok = (bool)this.oDCchkPondelok12.Value;
            lUtorok   = (bool)this.oDCchkUtorok12.Value;
            lStreda   = (bool)this.oDCchkStreda12.Value;
            lStvrtok  = (bool)this.oDCchkStvrtok12.Value;
            lPiatok   = (bool)this.oDCchkPiatok12.Value;
            lSobota   = (bool)this.oDCchkSobota12.Value;
            lNedela   = (bool)this.oDCchkNedela12.Value;
        }

        // lEx is true when at least one weekday box is checked. Together with lPrac it selects the
        // counting rule below.
        if (lPondelok || lUtorok || lStreda || lStvrtok || lPiatok || lSobota || lNedela) { lEx = true; } else { lEx = false; }

        // A null date at either end gives 0, whatever boxes are checked.
        if (dDDO == XSharp.__Date.NullDate() || dDOD == XSharp.__Date.NullDate())
        {
            xx = 0;
        }
        else if (!lPrac && !lEx)
        {
            // With no boxes checked, the count is the inclusive calendar span. For example, 1 to
            // 10 of a month gives 10 - 1 + 1 = 10.
            xx = dDDO - dDOD + 1;
        }
        else if (lPrac && !lEx)
        {
            xx = 0;
            // The loop visits each date from dDOD to dDDO as dDOD + i - 1. A day is skipped when
            // CDoW gives the Saturday or Sunday name, or when its DToC text is found in
            // P_aSviatky. A Monday-to-Sunday week with no holidays counts 5. The result depends on
            // CDoW returning these lowercase day names and on DToC matching the format of the
            // P_aSviatky entries.
            for (i = 1; i <= dDDO - dDOD + 1; i++)
            {
                if (!(XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "sobota") || XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "nedeľa") ||
                      XSharp.RT.Functions.AScan(P_aSviatky, XSharp.RT.Functions.DToC(dDOD + i - 1)) > 0))
                {
                    xx++;
                }
            }
        }
        else if (lEx && !lPrac)
        {
            xx = 0;
            // Counts only the days whose name matches a checked box. Holidays are not checked in
            // this rule.
            for (i = 1; i <= dDDO - dDOD + 1; i++)
            {
                if ((XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "pondelok") && lPondelok) ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "utorok")   && lUtorok)   ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "streda")   && lStreda)   ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "štvrtok")  && lStvrtok)  ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "piatok")   && lPiatok)   ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "sobota")   && lSobota)   ||
                    (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "nedeľa")   && lNedela))
                {
                    xx++;
                }
            }
        }
        else
        {
            xx = 0;
            // With both kinds of flag set, a day counts only if JeSviatok reports it as no holiday
            // and its name matches a checked Monday-to-Friday box.
            for (i = 1; i <= dDDO - dDOD + 1; i++)
            {
                if (!(bool)UTILDZN.Functions.JeSviatok(XSharp.RT.Functions.DToC(dDOD + i - 1)))
                {
                    if ((XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "pondelok") && lPondelok) ||
                        (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "utorok")   && lUtorok)   ||
                        (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "streda")   && lStreda)   ||
                        (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "štvrtok")  && lStvrtok)  ||
                        (XSharp.RT.Functions.__StringEquals(XSharp.RT.Functions.CDoW(dDOD + i - 1), "piatok")   && lPiatok))
                    {
                        xx++;
                    }
                }
            }
        }
        // A count above 1000 shows a warning, but the count is still returned unchanged.
        if (xx > 1000)
        {
            UTILDZN.Functions.OZT("Upozornenie", "Počet dni " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(xx)) + " presahuje počet dní v roku - pravdepodobne je chybne zadaný dátum");
        }

        return xx;
    }

    /// <summary>
    /// A double click calls Rôzne_Riadok unless CurrentView is the browse view symbol, in which
    /// case it calls Rôzne_Obraz. It always returns the window itself.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oMouseEvent" })]
    public override Usual MouseButtonDoubleClick(params Usual[] args)
    {
        if (!((XSharp.__Symbol)CurrentView == FormFieldSymbols._browseview))
        {
            this.Rôzne_Riadok();
        }
        else
        {
            this.Rôzne_Obraz();
        }

        return new Usual((object)this);
    }
}
