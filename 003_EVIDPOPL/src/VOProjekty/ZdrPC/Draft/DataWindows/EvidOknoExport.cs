public partial class EvidOkno : VO.DataWindow
{
    /// <summary>
    /// Runs a chain of installment checks and returns true only when no check recorded an error.
    /// When pret is true, the final success message is not shown. When pstart is true, a message
    /// pointing to CTRL/K is shown instead of opening the error file. An active filter, a failed
    /// query or a failed assessment update ends the method early with false.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pret", "pstart" })]
    public virtual XSharp.__Usual Rôzne_Kontrola_splátok(params XSharp.__Usual[] x)
    {
        // Arguments arrive positionally in x. A null or short array leaves the missing parameters
        // NIL.
        int nArgs = x == null ? 0 : x.Length;
        XSharp.__Usual pret = nArgs < 1 ? XSharp.__Usual._NIL : x[0];
        XSharp.__Usual pstart = nArgs < 2 ? XSharp.__Usual._NIL : x[1];
        TestOznam oTest;
        string cChyba = "";
        string cVyraz;
        XSharp.__Usual lError = false;
        VO.SQLSelect sel;
        XSharp.__Usual[] aArgs;

        // Both flags default to false when omitted. A caller that passes nothing therefore gets
        // the interactive behaviour: the success message, or the error file opened.
        if (XSharp.RT.Functions.IsNil(pstart))
        {
            pstart = false;
        }
        if (XSharp.RT.Functions.IsNil(pret))
        {
            pret = false;
        }
        // Writes the defaulted values back into x so that by-reference callers see false rather
        // than NIL. Only slots that exist in the array are touched.
        if (nArgs >= 1)
        {
            x[0] = pret;
            if (nArgs >= 2)
            {
                x[1] = pstart;
            }
        }

        oTest = new TestOznam(new XSharp.__Usual((object)Global.Functions.oShellOkno));
        oTest.Show();
        cChyba = "";
        // The checks are blocked while either filter string is non-empty, and the progress window
        // is closed before the message. VymercFilter is tested first, so when both filters are set
        // only that one is reported.
        if (!string.IsNullOrEmpty(Global.Functions.VymercFilter))
        {
            oTest.EndWindow();
            AssessmentUtils.Functions.OZT("Výmer:" + Global.Functions.VymercFilter, "Kontrola blokovaná - zruš filter");
            return false;
        }
        else if (!string.IsNullOrEmpty(Global.Functions.EvidFilter))
        {
            oTest.EndWindow();
            AssessmentUtils.Functions.OZT("Evid.popl.:" + Global.Functions.EvidFilter, "Kontrola blokovaná - zruš filter");
            return false;
        }
        oTest.info("Kontrola", "Splátky bez prepočtu");
        // The first query lists rows flagged SplatkaBezprepoctu='.T.' within the year condition,
        // the KS condition and the set from EvidStmt. The flag is compared as the text '.T.'.
        cVyraz = "select rodcis,pocet,spl1,spl2,spl3,spl4 from splatky where " + Global.Functions.G_RokPodmienka + " and  " + Global.Functions.G_KSPodmienka;
        cVyraz += " and SplatkaBezprepoctu='.T.' and rodcis IN (" + Global.Functions.EvidStmt + ")";
        sel = new VO.SQLSelect(cVyraz, new XSharp.__Usual((object)Global.Functions.oSpojenie1));
        sel.Execute();
        // On a query error the window is closed and false is returned, so none of the later checks
        // run.
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new XSharp.__Usual((object)sel)))
        {
            oTest.EndWindow();
            return false;
        }
        // The dated header line is added only when the result set is non-empty. Each row then
        // appends one line with rodcis formatted by Str to width 6 and sets lError. These lines
        // therefore also lead to a false result and the error file.
        if (!(bool)sel.BoF && !(bool)sel.EoF)
        {
            cChyba += "---------- Splátky bez prepočtu- " + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + "\r\n";
            while (!(bool)sel.EoF)
            {
                lError = true;
                cChyba += "Iba Informácia - Splátky bez prepočtu/" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 6);
                cChyba += "\r\n";
                sel.Skip();
            }
        }
        sel.Close();
        // The second query finds unflagged rows where suma minus uhrady minus preplatok differs
        // from splzvysok. For example, suma 100, uhrady 40, preplatok 0 and splzvysok 50 give 60
        // against 50, so the row is reported as rodcis/pov_rodcis.
        cVyraz = "select rodcis,pov_rodcis,pocet,suma,splzvysok,preplatok from splatky where " + Global.Functions.G_RokPodmienka + " and  " + Global.Functions.G_KSPodmienka;
        cVyraz += " and rodcis IN (" + Global.Functions.EvidStmt + ") and SplatkaBezprepoctu='.F.'  and suma-uhrady-preplatok<>splzvysok";
        sel = new VO.SQLSelect(cVyraz, new XSharp.__Usual((object)Global.Functions.oSpojenie1));
        sel.Execute();
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new XSharp.__Usual((object)sel)))
        {
            oTest.EndWindow();
            return false;
        }
        if (!(bool)sel.BoF && !(bool)sel.EoF)
        {
            while (!(bool)sel.EoF)
            {
                lError = true;
                // pov_rodcis is formatted to width 2 and joined to rodcis with a slash.
                cChyba += "Nesprávny zvyšok splátok pre VS:" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._rodcis), 6) + "/" + XSharp.RT.Functions.Str(sel.FIELDGET(FieldSymbols._pov_rodcis), 2);
                cChyba += "\r\n";
                sel.Skip();
            }
        }
        sel.Close();

        // The global date range is reset to empty dates before the assessment update runs.
        Global.Functions.G_DATUMOD = default(XSharp.__Date);
        Global.Functions.G_DATUMDO = default(XSharp.__Date);
        // EndWindow(true) closes the first progress window. A new window is opened for the
        // comparison phase only after the update succeeds.
        oTest.EndWindow(true);
        // The update routine is chosen by the year value of G_ROK and by G_DANZNEHN. If the update
        // fails, Rollback is sent to oShellOkno and false is returned; the messages collected so
        // far are not written out.
        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
        {
            if (!(bool)AssessmentUtils.Functions.AktualizujVymerDzn2013())
            {
                XSharp.RT.Functions.Send(new XSharp.__Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
        }
        else
        {
            if (!(bool)AssessmentUtils.Functions.AktualizujVymer())
            {
                XSharp.RT.Functions.Send(new XSharp.__Usual((object)Global.Functions.oShellOkno), "Rollback");
                return false;
            }
        }
        oTest = new TestOznam(new XSharp.__Usual((object)Global.Functions.oShellOkno));
        oTest.Show();
        oTest.info("Kontrola", "Porovnanie sumy splátok");
        // Each check receives lError and cChyba in a fresh two-element array and may change both
        // in place. Reading them back after each call chains the results, so later checks append
        // to earlier text. With G_DANZNEHN and a year at or above the threshold,
        // KontrolaNeexSplatok runs before KontrolaSplatokPo2013; every other case runs a single
        // check.
        if (Global.Functions.G_DANZNEHN)
        {
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
            {
                aArgs = new XSharp.__Usual[] { lError, cChyba };
                KontrolaNeexSplatok(aArgs);
                lError = aArgs[0];
                cChyba = (string)aArgs[1];
                aArgs = new XSharp.__Usual[] { lError, cChyba };
                KontrolaSplatokPo2013(aArgs);
                lError = aArgs[0];
                cChyba = (string)aArgs[1];
            }
            else
            {
                aArgs = new XSharp.__Usual[] { lError, cChyba };
                KontrolaSplatokPred2013(aArgs);
                lError = aArgs[0];
                cChyba = (string)aArgs[1];
            }
        }
        else
        {
            aArgs = new XSharp.__Usual[] { lError, cChyba };
            KontrolaSplatokPoplatok(aArgs);
            lError = aArgs[0];
            cChyba = (string)aArgs[1];
        }
        // The collected text is written with MemoWrit to kontrola.txt under G_TEMP_TXT, then the
        // window is closed. When pstart is set, a message is shown instead of opening the file.
        if ((bool)lError)
        {
            XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\kontrola.txt", cChyba);
            oTest.EndWindow();
            if ((bool)pstart)
            {
                AssessmentUtils.Functions.OZT("Upozornenie", "Chyba pri kontrole splátok (zoznam nesprávnych splátok - CTRL/K");
            }
            else
            {
                AssessmentUtils.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\kontrola.txt");
            }
            return false;
        }
        oTest.EndWindow();
        // pret has already been defaulted, so an omitted argument counts as false and shows the
        // success message.
        if (pret == false)
        {
            AssessmentUtils.Functions.OZT("Kontrola", "Bez závad");
        }
        return true;
    }

    /// <summary>
    /// Calls Kontrola_vymerov_neex with true, discards its result and returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual Rôzne_Kontroly_výmerov_Existencia_výmeru_pre_nenulovú_daň(params XSharp.__Usual[] x)
    {
        Kontrola_vymerov_neex(true);
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Calls Kontrola_vymerov_rozdiel with false, discards its result and returns NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual Rôzne_Kontroly_výmerov_Rozdielna_suma_výmeru_a_dane(params XSharp.__Usual[] x)
    {
        Kontrola_vymerov_rozdiel(false);
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Passes a document name to btnHelp and returns the window itself; the following help handlers
    /// differ only in the name or address they pass.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual PrepojeniesUctovnictvom(params XSharp.__Usual[] x)
    {
        AssessmentUtils.Functions.btnHelp("uctovnictvo.docx");
        return new XSharp.__Usual((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual PriruckaPouzivatela(params XSharp.__Usual[] x)
    {
        AssessmentUtils.Functions.btnHelp("https://docs.example/Media/Documents/DaP/Dane%20a%20poplatky.pdf");
        return new XSharp.__Usual((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual PriruckaPouzivatelaUPVS(params XSharp.__Usual[] x)
    {
        AssessmentUtils.Functions.btnHelp("epouzivatel.docx");
        return new XSharp.__Usual((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual SpravcaSystemu(params XSharp.__Usual[] x)
    {
        AssessmentUtils.Functions.btnHelp("spravca.docx");
        return new XSharp.__Usual((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual SpravcaSystemuUPVS(params XSharp.__Usual[] x)
    {
        AssessmentUtils.Functions.btnHelp("espravca.docx");
        return new XSharp.__Usual((object)this);
    }

    /// <summary>
    /// This and every property below read and write the data-window field of the matching symbol
    /// through FIELDGET and FIELDPUT. Values therefore go through the bound field rather than a
    /// backing variable.
    /// </summary>
    public virtual XSharp.__Usual cmbRok
    {
        get { return FIELDGET(FieldSymbols._cmbrok); }
        set { FIELDPUT(FieldSymbols._cmbrok, value); }
    }

    public virtual XSharp.__Usual cmbZmena
    {
        get { return FIELDGET(FieldSymbols._cmbzmena); }
        set { FIELDPUT(FieldSymbols._cmbzmena, value); }
    }

    public virtual XSharp.__Usual CheckBox2
    {
        get { return FIELDGET(FieldSymbols._checkbox2); }
        set { FIELDPUT(FieldSymbols._checkbox2, value); }
    }

    public virtual XSharp.__Usual CheckBoxBezDP
    {
        get { return FIELDGET(FieldSymbols._checkboxbezdp); }
        set { FIELDPUT(FieldSymbols._checkboxbezdp, value); }
    }

    public virtual XSharp.__Usual CheckBoxBezFA
    {
        get { return FIELDGET(FieldSymbols._checkboxbezfa); }
        set { FIELDPUT(FieldSymbols._checkboxbezfa, value); }
    }

    public virtual XSharp.__Usual CheckBoxBezVymeru
    {
        get { return FIELDGET(FieldSymbols._checkboxbezvymeru); }
        set { FIELDPUT(FieldSymbols._checkboxbezvymeru, value); }
    }

    public virtual XSharp.__Usual CheckBoxDP
    {
        get { return FIELDGET(FieldSymbols._checkboxdp); }
        set { FIELDPUT(FieldSymbols._checkboxdp, value); }
    }

    public virtual XSharp.__Usual CheckBoxFA
    {
        get { return FIELDGET(FieldSymbols._checkboxfa); }
        set { FIELDPUT(FieldSymbols._checkboxfa, value); }
    }

    public virtual XSharp.__Usual CheckBoxFyz
    {
        get { return FIELDGET(FieldSymbols._checkboxfyz); }
        set { FIELDPUT(FieldSymbols._checkboxfyz, value); }
    }

    public virtual XSharp.__Usual CheckBoxPrav
    {
        get { return FIELDGET(FieldSymbols._checkboxprav); }
        set { FIELDPUT(FieldSymbols._checkboxprav, value); }
    }

    public virtual XSharp.__Usual CheckBoxVymer
    {
        get { return FIELDGET(FieldSymbols._checkboxvymer); }
        set { FIELDPUT(FieldSymbols._checkboxvymer, value); }
    }

    public virtual XSharp.__Usual chk_eDesk_Ano
    {
        get { return FIELDGET(FieldSymbols._chk_edesk_ano); }
        set { FIELDPUT(FieldSymbols._chk_edesk_ano, value); }
    }

    public virtual XSharp.__Usual chk_eDesk_Nie
    {
        get { return FIELDGET(FieldSymbols._chk_edesk_nie); }
        set { FIELDPUT(FieldSymbols._chk_edesk_nie, value); }
    }

    public virtual XSharp.__Usual chk_Iba_Dan
    {
        get { return FIELDGET(FieldSymbols._chk_iba_dan); }
        set { FIELDPUT(FieldSymbols._chk_iba_dan, value); }
    }

    public virtual XSharp.__Usual chkIbaUpvs
    {
        get { return FIELDGET(FieldSymbols._chkibaupvs); }
        set { FIELDPUT(FieldSymbols._chkibaupvs, value); }
    }

    public virtual XSharp.__Usual IbaJeden
    {
        get { return FIELDGET(FieldSymbols._ibajeden); }
        set { FIELDPUT(FieldSymbols._ibajeden, value); }
    }

    public virtual XSharp.__Usual PriezvHladaj
    {
        get { return FIELDGET(FieldSymbols._priezvhladaj); }
        set { FIELDPUT(FieldSymbols._priezvhladaj, value); }
    }

    public virtual XSharp.__Usual RcHladaj
    {
        get { return FIELDGET(FieldSymbols._rchladaj); }
        set { FIELDPUT(FieldSymbols._rchladaj, value); }
    }

    public virtual XSharp.__Usual RodcisHladaj
    {
        get { return FIELDGET(FieldSymbols._rodcishladaj); }
        set { FIELDPUT(FieldSymbols._rodcishladaj, value); }
    }

    public virtual XSharp.__Usual Zoznam
    {
        get { return FIELDGET(FieldSymbols._zoznam); }
        set { FIELDPUT(FieldSymbols._zoznam, value); }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual ZistiView(params XSharp.__Usual[] x)
    {
        // Returns true only when the browser's current view, cast to a symbol, equals _browseview;
        // any other view gives false.
        return (XSharp.__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview;
    }
}
