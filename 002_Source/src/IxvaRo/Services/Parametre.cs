public partial class ParamOkno : VO.DialogWindow
{
    /// <summary>
    /// Checks that the unpaid balances left in the previous year were carried correctly into the
    /// current year's "nedopl" table. It compares the two years one category at a time, builds a
    /// text report, and returns false when the overall totals differ. When the caller passes a true
    /// BlokujOzn, the progress messages and the result panel are skipped and only the return value
    /// reports the outcome. When G_DANZNEHN is set, the whole check is handed to
    /// KontrolaPrenosuNedoplatkuDzn instead.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "BlokujOzn" })]
    public virtual XSharp.__Usual KontrolaPrenosuNedoplatku([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] u)
    {
        // u can be null when the method is called with no arguments, so the count falls back to 0
        // and blokujOzn becomes NIL.
        int pocet = (u == null ? 0 : u.Length);
        XSharp.__Usual blokujOzn = ((pocet >= 1) ? u[0] : XSharp.__Usual._NIL);

        string sprava = "", typ = "", podmOld = "", podmNew = "", penale1 = "", urok1 = "", ksPodmienka = "";
        // The trace records "DANZNEH" when G_DANZNEHN is set, and otherwise the first element of
        // G_FORMAT.
        UTILDZN.Functions.debugwrite(XSharp.__Usual._NIL, "PREVOD_ROKU", "KontrolaPrenosuNedoplatkov", (Global.Functions.G_DANZNEHN ? (XSharp.__Usual)"DANZNEH" : Global.Functions.G_FORMAT[0]));
        // This copy feeds only the old-year condition; the new-year condition reads G_KSPodmienka
        // directly from the globals.
        ksPodmienka = Global.Functions.G_KSPodmienka;
        double nedoplOld, nedoplNew, spoluOld, spoluNew, prenesene, splatkyNew = default(double), suborNew, pokutyNew, urokNew, penaleNew,
            dovPredpisOld = default(double), dovPredpisNew = default(double), suborOld, splatkyOld, urokOld, pokutyOld, penaleOld,
            rozdielNedopl, rozdielDovPredpis = default(double), rozdielSubor, rozdielSplatky = default(double), rozdielUrok, rozdielPokuty, rozdielPenale, vzniknute;
        bool vysledok;
        object panel;

        if (Global.Functions.G_DANZNEHN)
        {
            typ = "dzn";
            // The delegated check returns a usual value, which is cast to bool so both branches
            // end at the same return.
            vysledok = (bool)this.KontrolaPrenosuNedoplatkuDzn(blokujOzn);
        }
        else
        {
            // typ is still empty at this point, so the test against "celkom" succeeds and the KS
            // condition is appended. For example, an old condition X becomes "X and rodcis<>99999
            // and <ks>", which also drops rows whose rodcis is 99999.
            podmOld = P_OldRokPodmienka + " and rodcis<>99999" + ((!(typ != "celkom")) ? "" : " and " + ksPodmienka);
            podmNew = Global.Functions.G_RokPodmienka + " and rodcis<>99999" + ((!(typ != "celkom")) ? "" : " and " + Global.Functions.G_KSPodmienka);
            // The global error flag is cleared before the series of queries runs.
            Global.Functions.P_ERROR = false;
            suborOld = 0;
            splatkyOld = 0;
            spoluOld = 0;
            spoluNew = 0;
            vysledok = true;
            typ = "popl";
            Global.Functions.oInfoOkno.info("Kontrola nedoplatkov");
            // Every progress message is shown only when blokujOzn does not suppress it; the same
            // test guards each later info call.
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info("Nedoplatky za 2013");
            // Each old-year value is the remaining balance (zvysok) of a source table, filtered by
            // the old-year condition.
            nedoplOld = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(zvysok) as zvysok", podmOld);
            spoluOld += nedoplOld;
            // On the new side every category lives in the one "nedopl" table and is told apart by
            // the priezv marker: 'oldnedopl', 'dovpredpis', the format name, 'urok', 'pokuty' and
            // 'penale'.
            nedoplNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as Nedopl2014", podmNew + " and priezv='oldnedopl'");
            spoluNew += nedoplNew;
            // Each difference is old minus new, so a positive value means less was carried than
            // remained. For example, 1200.50 old and 1000.00 new give 200.50.
            rozdielNedopl = nedoplOld - nedoplNew;
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info("Dov.predpis");
            // This category is skipped for one G_VERSION value combined with the "ZMLUVYBP"
            // format; both dovPredpis amounts then stay at zero.
            if (!(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP")))
            {
                dovPredpisOld = (double)UTILDZN.Functions.SelectValueNumeric("dovpredpis", "sum(zvysok) as zvysok", podmOld);
                spoluOld += dovPredpisOld;
                dovPredpisNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", podmNew + " and priezv='dovpredpis'");
                rozdielDovPredpis = dovPredpisOld - dovPredpisNew;
            }
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info((string)P_FILE_OLD);
            // The old file is the table named by P_FILE_OLD and is filtered only by rodcis>0, not
            // by the old-year condition. The KS condition is added only for that same G_VERSION
            // value with the "VEREJ" format.
            suborOld = (double)UTILDZN.Functions.SelectValueNumeric((string)P_FILE_OLD, "sum(zvysp_dan) as zvysok", " rodcis>0 " + ((!XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") || !XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ")) ? "" : " and " + Global.Functions.G_KSPodmienka));
            spoluOld += suborOld;
            // The marker for this category is the current format name taken from G_FORMAT_BEZ_ROK.
            suborNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", podmNew + " and priezv='" + Global.Functions.G_FORMAT_BEZ_ROK[0] + "'");
            rozdielSubor = suborOld - suborNew;
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info("Úrok");
            // The previous year's 'urok1' parameter picks the source. After trimming and
            // upper-casing, "A" reads zvysok from urok1; any other value reads urokzvysok from
            // urok.
            urok1 = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota", "a_rok='" + Global.Functions.G_ROK_PREDCH + "' and kod='urok1'")));
            urokOld = (XSharp.RT.Functions.__StringEquals(urok1, "A") ? (double)UTILDZN.Functions.SelectValueNumeric("urok1", "sum(zvysok) as zvysok", podmOld) : (double)UTILDZN.Functions.SelectValueNumeric("urok", "sum(urokzvysok) as zvysok", podmOld));
            spoluOld += urokOld;
            urokNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", podmNew + " and priezv='urok'");
            rozdielUrok = urokOld - urokNew;
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info("Pokuty");
            pokutyOld = (double)UTILDZN.Functions.SelectValueNumeric("pokuty", "sum(zvysok) as zvysok", podmOld);
            spoluOld += pokutyOld;
            pokutyNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", podmNew + " and priezv='pokuty'");
            rozdielPokuty = pokutyOld - pokutyNew;
            if ((bool)(!blokujOzn))
                Global.Functions.oInfoOkno.info("Penále");
            // 'penale1' works the same way: "A" selects the penale1 table, and anything else
            // selects penale.
            penale1 = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota", "a_rok='" + Global.Functions.G_ROK_PREDCH + "' and kod='penale1'")));
            penaleOld = (double)UTILDZN.Functions.SelectValueNumeric((!XSharp.RT.Functions.__StringEquals(penale1, "A") ? "penale" : "penale1"), "sum(zvysok) as zvysok", podmOld);
            spoluOld += penaleOld;
            penaleNew = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", podmNew + " and priezv='penale'");
            rozdielPenale = penaleOld - penaleNew;
            // One query sums every current-year row whose priezv is non-empty and not 'oldnedopl',
            // so it covers all the per-category carried amounts at once. Adding it gives spoluNew
            // = nedoplNew + prenesene, rather than a sum of the individual ...New values.
            prenesene = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", Global.Functions.G_RokPodmienka + " and len(priezv)>0 and priezv<>'oldnedopl'" + ((!(typ != "celkom")) ? "" : " and " + Global.Functions.G_KSPodmienka));
            spoluNew += prenesene;
            // Rows with a four-character a_rok and an empty priezv are amounts that arose this
            // year rather than being carried. They are only printed and never enter either total.
            vzniknute = (double)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", Global.Functions.G_RokPodmienka + " and len(a_rok)=4 and len(priezv)=0" + ((!(typ != "celkom")) ? "" : " and " + Global.Functions.G_KSPodmienka));
            ((VO.Window)Global.Functions.oInfoOkno).Hide();
            // Each label is right-justified to 42 characters and each amount is formatted 15 wide
            // with 2 decimals. An old-year row ends with CRLF, while a new-year row is followed on
            // the same line by its Rozdiel.
            sprava = (string)(UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nedoplOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(nedoplNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielNedopl, 15, 2) + "\r\n";
            sprava = sprava + "-------------------------------------------------------------------\r\n";
            if (XSharp.RT.Functions.__StringEquals(typ, "dzn"))
            {
                sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok splátok " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(splatkyOld, 15, 2) + "\r\n");
                sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok splátok " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(splatkyNew, 15, 2));
                sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielSplatky, 15, 2) + "\r\n";
            }
            else
            {
                // The file-format rows compare the P_FILE_OLD balance with the amount carried
                // under the format-name marker.
                sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok " + Global.Functions.G_FORMAT_BEZ_ROK[0] + " " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(suborOld, 15, 2) + "\r\n");
                sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok " + Global.Functions.G_FORMAT_BEZ_ROK[0] + " " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(suborNew, 15, 2));
                sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielSubor, 15, 2) + "\r\n";
            }
            sprava = sprava + "-------------------------------------------------------------------\r\n";
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok dov.predpisu " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(dovPredpisOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok dov.predpisu " + Global.Functions.G_ROK + " v roku " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(dovPredpisNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielDovPredpis, 15, 2) + "\r\n";
            sprava = sprava + "-------------------------------------------------------------------\r\n";
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok pokuty " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(pokutyOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok pokuty " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(pokutyNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielPokuty, 15, 2) + "\r\n";
            sprava = sprava + "-------------------------------------------------------------------\r\n";
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok sankčného úroku " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(penaleOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok sankčného úroku " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(penaleNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielPenale, 15, 2) + "\r\n";
            sprava = sprava + "-----------------------------------------------------------------\r\n";
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Zvyšok  úroku " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(urokOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatok úrok " + Global.Functions.G_ROK + " :", 42) + XSharp.RT.Functions.Str(urokNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(rozdielUrok, 15, 2) + "\r\n";
            sprava = sprava + "---------------------------------------------------------------\r\n";
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Nedoplatky celkom " + Global.Functions.G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(spoluOld, 15, 2) + "\r\n");
            sprava = (string)(sprava + UTILDZN.Functions.rightJustify("Prenesené nedoplatky do " + Global.Functions.G_ROK + ":", 42) + XSharp.RT.Functions.Str(spoluNew, 15, 2));
            sprava = sprava + "     Rozdiel:" + XSharp.RT.Functions.Str(spoluOld - spoluNew, 15, 2) + "\r\n";
            // The section for amounts that arose this year is appended only when that sum is
            // non-zero.
            if (vzniknute != 0)
            {
                sprava = sprava + "\r\n\r\n\r\n";
                sprava = sprava + "Nedoplatky vzniknuté v roku " + Global.Functions.G_ROK + ":" + XSharp.RT.Functions.Str(vzniknute, 15, 2);
            }
            // The totals are compared as 2-decimal strings, so floating differences smaller than
            // the rounding do not fail the check. For example, 100.004 and 100.001 both become
            // "100.00".
            if (XSharp.RT.Functions.Str(spoluOld, 15, 2) != XSharp.RT.Functions.Str(spoluNew, 15, 2))
            {
                if ((bool)(!blokujOzn))
                {
                    // The panel is given this dialog as its owner, then filled with a mismatch
                    // title and the report before being shown.
                    panel = new InfoPanel(new XSharp.__Usual((object)this));
                    XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(panel), "napln", "Chyba - nedoplatky " + Global.Functions.G_ROK_OLD + " sa nerovnajú nedoplatkom " + Global.Functions.G_ROK, sprava);
                    XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(panel), "show");
                }
                vysledok = false;
            }
            else
            {
                if ((bool)(!blokujOzn))
                {
                    // On a match the same report is shown under a title saying the two years
                    // agree.
                    panel = new InfoPanel(new XSharp.__Usual((object)this));
                    XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(panel), "napln", "Nedoplatky " + Global.Functions.G_ROK_OLD + " sa rovnajú nedoplatkom " + Global.Functions.G_ROK, sprava);
                    XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(panel), "show");
                }
            }
        }
        // The bool result is converted to the method's usual return type for the caller.
        return vysledok;
    }
}
