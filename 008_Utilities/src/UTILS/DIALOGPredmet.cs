/*
 * Dialog that collects the options for one family of balance reports and hands them back to the
 * caller through the public E_ fields. The caller first calls PostInit with a mode string to
 * choose which checkboxes, dates and the contract-type combo are shown, preset or disabled, and
 * may call NaplnBox or NaplnBoxVrakunaZmluvy to fill the date range and the combo. ButtonClick
 * keeps the date fields and the summary checkbox in step while the dialog is open. btnOK copies
 * every control value into the E_ fields and closes the dialog, while btnNavrat only marks the
 * dialog as cancelled; the caller reads the E_ fields after the dialog ends.
 */
#pragma warning disable 1591

using System;
using System.Text.RegularExpressions;

public partial class DialogPredmet : VO.DialogWindow
{
    /// <summary>
    /// Controls bound to the dialog layout; hiding or disabling one does not stop btnOK from
    /// reading its Value, so a hidden checkbox that PostInit presets still reaches the matching E_
    /// field.
    /// </summary>
    protected VO.PushButton oCCbtnOK;
    protected VO.SingleLineEdit oDCDatumOd;
    protected VO.SingleLineEdit oDCDatumDo;
    protected VO.ComboBox oDCcmbTypZmluvy;
    protected VO.FixedText oDCtxtDo;
    protected VO.FixedText oDCtxtOd;
    protected VO.PushButton oCCbtnNavrat;
    protected VO.FixedText oDCtxtNajom;
    protected VO.CheckBox oDCchkNovaZostava;
    protected VO.CheckBox oDCchkBezDatumu;
    protected VO.GroupBox oDCGroupBox1;
    protected VO.PushButton oCCbtnHelp;
    protected VO.CheckBox oDCchkIbaNenulove;
    protected VO.CheckBox oDCchkZohladnenieDokladov;
    protected VO.CheckBox oDCchkBlokujSU;
    protected VO.CheckBox oDCchkBlokujUrok;
    protected VO.CheckBox oDCchkBlokujPredpis;
    protected VO.CheckBox oDCchkBlokujSplatky;
    protected VO.CheckBox oDCchkBlokujNedopl;
    protected VO.CheckBox oDCchkBlokujDovPredpis;
    protected VO.CheckBox oDCchkBlokujPokutu;
    protected VO.CheckBox oDCchkSumar;
    protected VO.CheckBox oDCchkExcel;
    /// <summary>
    /// Result fields read by the caller after EndDialog; only btnOK writes all of them, so after
    /// btnNavrat or the automatic close in PostInit they keep their earlier or initial values.
    /// </summary>
    public string E_TypZmluvy;
    public XSharp.__Date E_DATUMOD;
    public XSharp.__Date E_DATUMDO;
    public bool E_NAVRAT;
    public bool E_NOVAZOSTAVA;
    public bool E_BEZDATUMU;
    public bool E_SUMARNA_ZOSTAVA;
    /// <summary>
    /// These flags start false, so any of them the closing path never assigns stays false.
    /// </summary>
    public bool E_IbaNenulove = false;
    public bool E_ZohladnenieDokladov = false;
    public bool E_BlokujSU = false;
    public bool E_BlokujUrok = false;
    public bool E_BlokujPredpis = false;
    public bool E_BlokujSplatky = false;
    public bool E_BlokujNedopl = false;
    public bool E_BlokujDovPredpis = false;
    public bool E_BlokujPokutu = false;
    public bool E_Sumar = false;
    public bool E_Excel = false;

    /// <summary>
    /// Builds a fixed help text about how balances are computed with and without a date range, then
    /// shows it in a new info panel.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual XSharp.__Usual btnHelp(params XSharp.__Usual[] args)
    {
        const string CRLF = "\r\n";
        string cHelp = "";
        cHelp = "";
        // Lines are joined with CR LF and blank lines separate the sections, which the panel
        // displays as given.
        cHelp = cHelp + "    Bez dátumu:" + CRLF;
        cHelp = cHelp + "    --------" + CRLF + CRLF;
        cHelp = cHelp + "        Všetky zostatky predpisu,nedoplatkov, dov.predpisov, sankčných úrokov, pokút a úrokov  obsahujú aktuálne zostatky," + CRLF;
        cHelp = cHelp + "        t.j.zostatky k aktuálnemu dátumu." + CRLF + CRLF;
        cHelp = cHelp + "    Zadané obdobie OD-DO:" + CRLF;
        cHelp = cHelp + "    ---------------------" + CRLF + CRLF;

        cHelp = cHelp + "       Zostatok k zadanému obdobia sa vypočíta nasl.:" + CRLF + CRLF;
        cHelp = cHelp + "             zostatok = predpis - úhrady s dátumom prevodu v zadanom období" + CRLF + CRLF;
        cHelp = cHelp + "       Predpis : 1.Pokiaľ poplatok obsahuje dátum vyrubenia, dátum sa zohľadní - predpis sa" + CRLF;
        cHelp = cHelp + "                   nezaradí do zostavy ak sa dátum vyrubenia nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_VYRUBENIA > DATUMDO alebo DATUM_VYRUBENIA < DATUMOD" + CRLF + CRLF;
        cHelp = cHelp + "                   UPOZORNENIE:Pokiaľ bola pre poplatok vytvorená splátka, do zostavy zostatkov sa ako predpis zaradí " + CRLF;
        cHelp = cHelp + "                             suma splátok s dátumom splatnosti v zadanom období " + CRLF + CRLF;
        cHelp = cHelp + "                 2. Úľava sa zohľadní ak je dátum úľavy nezadaný alebo sa nachádza v zadanom období" + CRLF + CRLF;

        cHelp = cHelp + "      Nedoplatky : Nedoplatok sa nezaradí do zostavy ak sa dátum vyrubenia nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_VYRUBENIA > DATUMDO alebo DATUM_VYRUBENIA < DATUMOD" + CRLF + CRLF;

        cHelp = cHelp + "     Dov.predpis : Dov.predpis sa nezaradí do zostavy ak sa dátum vyrubenia nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_VYRUBENIA > DATUMDO alebo DATUM_VYRUBENIA < DATUMOD" + CRLF + CRLF;

        cHelp = cHelp + "    Sankčný úrok : Sankčný úrok sa nezaradí do zostavy ak sa dátum prepočtu nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_PREPOČTU > DATUMDO alebo DATUM_PREPOČTU < DATUMOD" + CRLF + CRLF;

        cHelp = cHelp + "          Pokuty : Pokuta sa nezaradí do zostavy ak sa dátum pokuty nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_POKUTY > DATUMDO alebo DATUM_POKUTY < DATUMOD" + CRLF + CRLF;

        cHelp = cHelp + "            Úrok : Úrok sa nezaradí do zostavy ak sa dátum výpočtu nenachádza v zadanom období," + CRLF;
        cHelp = cHelp + "                   t.j. DATUM_VYPOCTU > DATUMDO alebo DATUM_VYPOCTU < DATUMOD" + CRLF + CRLF;

        cHelp = cHelp + "    Súčtová zostava - pre každého poplatníka zostava obsahuje jeden riadok so sumami jednotlivých zostatkov" + CRLF;
        cHelp = cHelp + "    ---------------------" + CRLF + CRLF;
        cHelp = cHelp + "    Položková zostava (nezaškrtnutá súčtová zostava) - pre každého poplatníka zostava obsahuje riadky jednotlivých zostatkov" + CRLF;
        cHelp = cHelp + "    ---------------------" + CRLF + CRLF;

        // A new panel is created on every click and stored in the shared global, replacing any
        // earlier reference; its owner is the main shell window.
        Global.Functions.oInfoPanel = new InfoPanel(new XSharp.__Usual((object)Global.Functions.oShellOkno));
        // Napln fills the panel with a title key and the text; Show must come after it so the
        // panel appears already filled.
        XSharp.RT.Functions.Send(new XSharp.__Usual((object)Global.Functions.oInfoPanel), "Napln", "ZOSTATKY", cHelp);
        XSharp.RT.Functions.Send(new XSharp.__Usual((object)Global.Functions.oInfoPanel), "Show");

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Cancel path: the caller detects it through E_NAVRAT being true; only E_TypZmluvy is cleared,
    /// the other result fields are left as they were.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual XSharp.__Usual btnNavrat(params XSharp.__Usual[] args)
    {
        E_TypZmluvy = "";
        E_NAVRAT = true;
        EndDialog();
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Confirm path: copies every control into its E_ field, including controls PostInit hid, then
    /// closes the dialog.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual XSharp.__Usual btnOK(params XSharp.__Usual[] args)
    {
        // The combo text is trimmed, so a selection with padding compares equal to the stored
        // description; the first item added by NaplnBox yields the all-types value.
        E_TypZmluvy = XSharp.Core.Functions.AllTrim((string)oDCcmbTypZmluvy.CurrentText);
        E_NAVRAT = false;
        E_NOVAZOSTAVA = (bool)oDCchkNovaZostava.Value;
        // The dates are copied even when the no-date checkbox is ticked; the caller has to test
        // E_BEZDATUMU before using them.
        E_DATUMOD = (XSharp.__Date)oDCDatumOd.Value;
        E_DATUMDO = (XSharp.__Date)oDCDatumDo.Value;
        E_BEZDATUMU = (bool)oDCchkBezDatumu.Value;
        E_IbaNenulove = (bool)oDCchkIbaNenulove.Value;
        E_ZohladnenieDokladov = (bool)oDCchkZohladnenieDokladov.Value;
        E_BlokujSU = (bool)oDCchkBlokujSU.Value;
        E_BlokujUrok = (bool)oDCchkBlokujUrok.Value;
        E_BlokujPredpis = (bool)oDCchkBlokujPredpis.Value;
        E_BlokujSplatky = (bool)oDCchkBlokujSplatky.Value;
        E_BlokujNedopl = (bool)oDCchkBlokujNedopl.Value;
        E_BlokujDovPredpis = (bool)oDCchkBlokujDovPredpis.Value;
        E_BlokujPokutu = (bool)oDCchkBlokujPokutu.Value;
        E_Sumar = (bool)oDCchkSumar.Value;
        E_Excel = (bool)oDCchkExcel.Value;

        // EndDialog is called only after all fields are set, so the caller never sees a
        // half-filled result.
        EndDialog();
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Reacts to checkbox clicks after the base handler has run, so the checkbox Value read here is
    /// already the toggled one.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oControlEvent" })]
    public override XSharp.__Usual ButtonClick(params XSharp.__Usual[] args)
    {
        // The event arrives as the first loose argument; with no argument it stays NIL and the
        // Control lookup is skipped.
        XSharp.__Usual oControlEvent = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
        XSharp.__Usual uControl = default(XSharp.__Usual);
        if (XSharp.__Usual.ToObject(oControlEvent) != null)
        {
            uControl = XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oControlEvent), "Control");
        }
        VO.Control oControl = (VO.Control)XSharp.__Usual.ToObject(uControl);

        // Default processing runs before the checks below so the clicked checkbox state is already
        // updated.
        base.ButtonClick(oControlEvent);

        // Ticking the no-date checkbox hides both date fields and their labels; unticking shows
        // all four again, whatever PostInit had hidden before.
        if (oControl.Name == (XSharp.__Usual)"CHKBEZDATUMU")
        {
            if ((bool)oDCchkBezDatumu.Value)
            {
                oDCDatumOd.Hide();
                oDCtxtOd.Hide();
                oDCDatumDo.Hide();
                oDCtxtDo.Hide();
            }
            else
            {
                oDCDatumOd.Show();
                oDCtxtOd.Show();
                oDCDatumDo.Show();
                oDCtxtDo.Show();
            }
        }
        else if (oControl.Name == (XSharp.__Usual)"CHKEXCEL")
        {
            // Any click on the Excel checkbox clears the summary option, whether Excel was just
            // ticked or unticked.
            oDCchkSumar.Value = false;
        }

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Sets the default date range and fills the contract-type combo from a table; pOdkial chooses
    /// the table, with NIL meaning the default table and an empty non-NIL value meaning no combo
    /// fill at all.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pOdkial" })]
    public virtual XSharp.__Usual NaplnBox(params XSharp.__Usual[] args)
    {
        XSharp.__Usual pOdkial = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
        string cSkratka = "";
        string cSqlPom = "";
        cSkratka = "všetky";
        // The start date is the first day of the year held in G_ROK and the end date is today;
        // both are set before any early return, so they apply even when the combo is left
        // untouched.
        oDCDatumOd.Value = XSharp.RT.Functions.CToD("01.01." + Global.Functions.G_ROK);
        oDCDatumDo.Value = XSharp.RT.Functions.Today();
        // NIL and empty are told apart here: NIL uses the default table, while an empty value
        // returns at once with the combo unchanged.
        if (XSharp.__Usual.__InexactEquals(pOdkial, XSharp.__Usual._NIL))
        {
            cSqlPom = "select * from cispredmet";
        }
        else if (XSharp.RT.Functions.Empty(pOdkial))
        {
            return XSharp.__Usual._NIL;
        }
        else
        {
            // The given name is pasted straight into the SQL text, so it must contain only
            // letters, digits, underscores and dots; any other character ends the method with the
            // combo unchanged.
            string cTabulka = pOdkial.ToString();
            if (!Regex.IsMatch(cTabulka, @"^[A-Za-z0-9_.]+$"))
            {
                return XSharp.__Usual._NIL;
            }
            cSqlPom = "select * from " + cTabulka;
            // For one particular version value the query is narrowed to rows with a fixed
            // abbreviation and the current year, sorted by the druh column.
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
            {
                // Single quotes in G_ROK are doubled so the year stays one SQL string literal; a
                // null G_ROK becomes an empty literal.
                cSqlPom += " where skratka='VER' and a_rok='" + (Global.Functions.G_ROK ?? "").Replace("'", "''") + "' order by druh";
            }
        }

        // The combo is rebuilt from scratch and the catch-all entry goes first, so it sits above
        // every row from the query.
        oDCcmbTypZmluvy.Clear();
        oDCcmbTypZmluvy.AddItem(cSkratka);
        VO.SQLSelect oSelect = new VO.SQLSelect(cSqlPom, new XSharp.__Usual((object)Global.Functions.oSpojenie1));
        oSelect.Execute();
        // Rows are read only when ShowSelError_xide returns false after Execute; otherwise the
        // combo holds just the catch-all entry and the select is not closed here.
        if ((bool)!Utilities.Functions.ShowSelError_xide(false, false, new XSharp.__Usual((object)oSelect)))
        {
            while ((bool)!oSelect.EoF)
            {
                // Each row adds its description column as one combo item, in the order the query
                // returns them.
                oDCcmbTypZmluvy.AddItem(oSelect.FIELDGET(ControlSymbols._popis));
                oSelect.Skip();
            }
            oSelect.Close();
        }
        // Chooses the preselected item; because an empty non-NIL pOdkial already returned, the
        // Empty test here is true only for NIL, which for that version selects a fixed item name
        // instead of the catch-all entry.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
        {
            if (XSharp.RT.Functions.Empty(pOdkial))
            {
                oDCcmbTypZmluvy.Value = "umiestnenie exteriérového sedenia";
            }
            else
            {
                oDCcmbTypZmluvy.Value = cSkratka;
            }
        }
        else
        {
            oDCcmbTypZmluvy.Value = cSkratka;
        }

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Variant used when no contract type applies: sets the same year-start to today range as
    /// NaplnBox and hides the combo; pOdkial is accepted but unused.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pOdkial" })]
    public virtual XSharp.__Usual NaplnBoxVrakunaZmluvy(params XSharp.__Usual[] args)
    {
        oDCDatumOd.Value = XSharp.RT.Functions.CToD("01.01." + Global.Functions.G_ROK);
        oDCDatumDo.Value = XSharp.RT.Functions.Today();
        oDCcmbTypZmluvy.Hide();

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Applies common defaults first, then version and login specific visibility, then one block
    /// per mode string in uExtra; later steps override earlier ones, so a mode can undo a default.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oParent", "uExtra" })]
    public override XSharp.__Usual PostInit(params XSharp.__Usual[] args)
    {
        // uExtra is the second loose argument; a missing one becomes an empty string so the string
        // tests below run against a string.
        XSharp.__Usual uExtra = (args != null && args.Length >= 2) ? args[1] : XSharp.__Usual._NIL;

        // New report and all rows are the defaults; a mode block may override them.
        oDCchkNovaZostava.Value = true;
        oDCchkIbaNenulove.Value = false;
        if (XSharp.__Usual.__InexactEquals(uExtra, XSharp.__Usual._NIL))
        {
            uExtra = "";
        }

        // Summary on and Excel off are the starting state; the Excel checkbox stays hidden unless
        // a mode shows it.
        oDCchkSumar.Value = true;
        oDCchkExcel.Value = false;
        Utilities.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", "DialogPredmet PostInit", (XSharp.__Usual)"uExtra=" + uExtra);
        // For this version value the interest blocking checkboxes become visible but stay
        // unticked.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik"))
        {
            oDCchkBlokujSU.Show();
            oDCchkBlokujUrok.Show();
        }
        // For this version combined with the ZMLUVYBP format the three blocking checkboxes are
        // shown and preset ticked, so confirming without touching them blocks those parts.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && Global.Functions.G_FORMAT_BEZ_ROK[0] == (XSharp.__Usual)"ZMLUVYBP")
        {
            oDCchkBlokujSU.Show();
            oDCchkBlokujUrok.Show();
            oDCchkBlokujDovPredpis.Show();
            oDCchkBlokujSU.Value = true;
            oDCchkBlokujUrok.Value = true;
            oDCchkBlokujDovPredpis.Value = true;
        }

        // A login equal to tester, compared in lower case, reveals every blocking checkbox without
        // changing its value.
        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "tester"))
        {
            oDCchkBlokujPredpis.Show();
            oDCchkBlokujSplatky.Show();
            oDCchkBlokujNedopl.Show();
            oDCchkBlokujDovPredpis.Show();
            oDCchkBlokujPokutu.Show();
            oDCchkBlokujSU.Show();
            oDCchkBlokujUrok.Show();
        }

        // Corrections mode: only the end date remains, and the hidden options are fixed as
        // documents considered, non-zero rows only, no summary and with dates.
        if (XSharp.__Usual.__InexactEquals(uExtra, "Opravky"))
        {
            this.Caption = "Opravky";
            oDCchkExcel.Show();
            oDCtxtNajom.Hide();
            oDCcmbTypZmluvy.Hide();
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();
            oDCchkZohladnenieDokladov.Value = true;
            oDCchkZohladnenieDokladov.Hide();
            oDCchkIbaNenulove.Hide();
            // Hidden but ticked, so btnOK still returns E_IbaNenulove as true.
            oDCchkIbaNenulove.Value = true;
            oDCchkSumar.Value = false;
            oDCchkSumar.Hide();
            oDCchkBezDatumu.Value = false;
            oDCchkBezDatumu.Hide();
            this.E_BEZDATUMU = false;
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "priestupky"))
        {
            oDCchkExcel.Show();
            oDCcmbTypZmluvy.Hide();
            oDCtxtNajom.Hide();
            oDCchkNovaZostava.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkZohladnenieDokladov.Hide();
            oDCchkBezDatumu.Hide();
            oDCchkSumar.Hide();
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "Štatistika"))
        {
            oDCcmbTypZmluvy.Hide();
            oDCtxtNajom.Hide();
            oDCchkNovaZostava.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkZohladnenieDokladov.Hide();
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "Zostatky3060"))
        {
            // Balance mode with a read-only start date; the new-report checkbox is relabelled as
            // the summary option. The combo stays visible only when the format starts with ZMLUVY
            // or VEREJ.
            oDCchkNovaZostava.Caption = "Súčtová zostava";
            oDCDatumOd.ReadOnly = true;
            oDCchkBezDatumu.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkZohladnenieDokladov.Hide();
            // The empty branch keeps the combo; its only purpose is that the else branch hides the
            // combo and its label for every other format.
            if ((XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left((string)Global.Functions.G_FORMAT_BEZ_ROK[0], 6u), "ZMLUVY") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left((string)Global.Functions.G_FORMAT_BEZ_ROK[0], 5u), "VEREJ")) || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)uExtra), "nedopl"))
            {
            }
            else
            {
                oDCcmbTypZmluvy.Hide();
                oDCtxtNajom.Hide();
            }
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "ZostatkyZostava"))
        {
            // Balance report up to one date: the start date is hidden and the non-zero option is
            // relabelled, ticked and disabled so the user cannot clear it.
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();
            oDCchkZohladnenieDokladov.Value = true;
            oDCchkZohladnenieDokladov.Hide();
            oDCchkSumar.Value = false;
            oDCchkBezDatumu.Hide();
            oDCchkIbaNenulove.Caption = "Iba zostatky";
            oDCchkIbaNenulove.Value = true;
            oDCchkIbaNenulove.Disable();
            oDCtxtNajom.Hide();
            // The combo is kept only for one version with the VEREJ format; every other
            // combination hides it.
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
            {
            }
            else
            {
                oDCcmbTypZmluvy.Hide();
            }
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "Zostatky"))
        {
            // Same layout as the 3060 balance mode, but the help button is shown and the no-date
            // checkbox stays available.
            oDCchkNovaZostava.Caption = "Súčtová zostava";
            oDCDatumOd.ReadOnly = true;
            // The help button opens the text built in btnHelp, which explains the date-range and
            // no-date balance rules used in this mode.
            oCCbtnHelp.Show();
            oDCchkIbaNenulove.Hide();
            oDCchkZohladnenieDokladov.Hide();
            if ((XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left((string)Global.Functions.G_FORMAT_BEZ_ROK[0], 6u), "ZMLUVY") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left((string)Global.Functions.G_FORMAT_BEZ_ROK[0], 5u), "VEREJ")) || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)uExtra), "nedopl"))
            {
            }
            else
            {
                oDCcmbTypZmluvy.Hide();
                oDCtxtNajom.Hide();
            }
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "PohladavkyVrakuna"))
        {
            // Receivables mode: no start date or combo; the document option is shown and
            // balances-only is forced on and disabled.
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();
            oDCcmbTypZmluvy.Hide();
            oDCtxtNajom.Hide();
            oDCchkZohladnenieDokladov.Show();
            oDCchkIbaNenulove.Caption = "Iba zostatky";
            oDCchkIbaNenulove.Value = true;
            oDCchkIbaNenulove.Disable();
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "StavovaZostava") || XSharp.__Usual.__InexactEquals(uExtra, "Zostava pohľadávok"))
        {
            // Shared block for the status report and the receivables report; both use only an end
            // date and consider documents by default.
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();

            oDCchkZohladnenieDokladov.Value = true;
            // Receivables report: balances-only is ticked and locked, and the no-date option is
            // removed.
            if (XSharp.__Usual.__InexactEquals(uExtra, "Zostava pohľadávok"))
            {
                oDCchkBezDatumu.Hide();
                oDCchkIbaNenulove.Caption = "Iba zostatky";
                oDCchkIbaNenulove.Value = true;
                oDCchkIbaNenulove.Disable();
            }

            // Status report: detailed rows, document option locked on, balances-only ticked but
            // still editable.
            if (XSharp.__Usual.__InexactEquals(uExtra, "StavovaZostava"))
            {
                oDCchkSumar.Value = false;
                oDCchkBezDatumu.Hide();
                oDCchkZohladnenieDokladov.Disable();
                oDCchkIbaNenulove.Caption = "Iba zostatky";
                oDCchkIbaNenulove.Value = true;
            }

            // The combo stays only for three version and format pairs; any other pair hides it,
            // while its label is hidden in all cases.
            if (!((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP")) ||
                  (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBYT")) ||
                  (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))))
            {
                oDCcmbTypZmluvy.Hide();
            }
            oDCtxtNajom.Hide();
            oDCchkExcel.Show();
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "zmluvybp2"))
        {
            // ZmluvyBP2 mode: end date only, all rows, detailed output with Excel export preset
            // on.
            this.Caption = "ZmluvyBP2";
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();
            oDCchkZohladnenieDokladov.Value = true;
            oDCchkZohladnenieDokladov.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkIbaNenulove.Value = false;
            oDCchkNovaZostava.Hide();
            oDCchkSumar.Value = false;
            // The three blocking checkboxes are disabled with whatever value the earlier version
            // check gave them, so their preset still reaches the result.
            oDCchkBlokujSU.Disable();
            oDCchkBlokujUrok.Disable();
            oDCchkBlokujDovPredpis.Disable();
            oDCchkExcel.Show();
            oDCchkExcel.Value = true;
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "zmluvybds"))
        {
            // ZmluvyB-DS mode: nearly every option is hidden and fixed, leaving the end date and
            // Excel export.
            this.Caption = "ZmluvyB-DS";
            oDCchkExcel.Show();
            oDCtxtNajom.Hide();
            oDCcmbTypZmluvy.Hide();
            oDCDatumOd.Hide();
            oDCtxtOd.Hide();
            oDCchkZohladnenieDokladov.Value = false;
            oDCchkZohladnenieDokladov.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkIbaNenulove.Value = true;
            oDCchkNovaZostava.Hide();
            oDCchkSumar.Value = false;
            oDCchkSumar.Hide();
            oDCchkBezDatumu.Value = false;
            oDCchkBezDatumu.Hide();
            oDCchkBlokujSU.Disable();
            oDCchkBlokujUrok.Disable();
            oDCchkBlokujDovPredpis.Disable();
            // The inner test picks out the longer key within this branch; in that case the result
            // fields are filled with fixed values, including an empty end date, and the dialog
            // closes at once without user input.
            if (XSharp.__Usual.__InexactEquals(uExtra, "zmluvybds46"))
            {
                this.E_TypZmluvy = "";
                this.E_NAVRAT = false;
                this.E_NOVAZOSTAVA = true;
                this.E_DATUMDO = XSharp.__Date.NullDate();
                this.E_BlokujSU = false;
                this.E_BlokujUrok = false;
                this.E_BlokujPredpis = false;
                this.E_BlokujSplatky = false;
                this.E_BlokujNedopl = false;
                this.E_BlokujDovPredpis = false;
                this.E_BlokujPokutu = false;
                this.E_BEZDATUMU = false;
                // E_NAVRAT is false here, so the caller treats this automatic close like a
                // confirmed dialog.
                this.EndDialog();
            }
        }
        else if (XSharp.__Usual.__InexactEquals(uExtra, "nedopl"))
        {
            // Paid arrears report: the combo stays, documents and non-zero rows are forced on and
            // hidden, and detailed output is fixed.
            this.Caption = "Zostava uhradených nedoplatkov";
            oDCtxtNajom.Hide();
            oDCchkZohladnenieDokladov.Value = true;
            oDCchkZohladnenieDokladov.Hide();
            oDCchkIbaNenulove.Hide();
            oDCchkIbaNenulove.Value = true;
            oDCchkSumar.Value = false;
            oDCchkSumar.Hide();
            // Every blocking checkbox is hidden, undoing any the version or login checks above had
            // shown.
            oDCchkBlokujSU.Hide();
            oDCchkBlokujUrok.Hide();
            oDCchkBlokujDovPredpis.Hide();
            oDCchkBlokujPredpis.Hide();
            oDCchkBlokujSplatky.Hide();
            oDCchkBlokujPokutu.Hide();
            oDCchkBlokujNedopl.Hide();
        }
        // An uExtra matching none of the modes keeps only the common defaults set above.
        return XSharp.__Usual._NIL;
    }
}
