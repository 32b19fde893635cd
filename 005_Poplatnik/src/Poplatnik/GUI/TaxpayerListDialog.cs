/*
 * Shows a list of taxpayer rows from evidpopl, found either by a surname search or from a cursor
 * the caller passes in, and hands the chosen row back to the evidence window. PridajListBoxy runs
 * PridajListBoxy2013 instead when G_ROK is 2013 or later. Both methods build the columns through
 * PridajColumn, load a lookup of format/ksymbol pairs, and then for each taxpayer query
 * G_DBESKRATKA to build the "Daň/Poplatky" summary. btnNastav reads the VS value of the selected
 * row, checks it against the global EvidStmt filter and then sends late-bound messages to
 * oEvidOkno, oShellOkno, oEvidOknoBr and oHodinyOkno. All queries use the shared global connection
 * oSpojenie1.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;


public partial class TaxpayerListDialog : DialogWindow
{
    /// <summary>
    /// Shared NIL value. It fills in missing Clipper-style arguments and is also the "no result"
    /// return value of btnNastav.
    /// </summary>
    private static readonly __Usual NIL = __Usual._NIL;

    protected PushButton ReturnButton;

    /// <summary>
    /// The list that PridajListBoxy fills; btnNastav reads the _vs value of its selected item.
    /// </summary>
    protected ListView ResultsListView;

    /// <summary>
    /// Disabled by PridajListBoxy when pbloknastav is true, so the btnNastav handler cannot be
    /// clicked for that list.
    /// </summary>
    protected PushButton oCCbtnNastav;

    /// <summary>
    /// Passes the selected taxpayer to the evidence window. It first looks the rodcis up inside the
    /// EvidStmt set; on a miss it repeats the query without that filter to tell an out-of-set
    /// taxpayer from an unknown one. On a hit it either reopens the window through the shell
    /// (G_IbaJeden) or asks oEvidOkno to seek by surname or by rodcis, depending on PAR_INDEX.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNastav(params __Usual[] f)
    {
        ListViewItem lvItem;
        int del;
        string cSql = "";
        string cPriezvisko = "";

        // GetSelectedItem gives null when no row is selected; the dialog then stays open and only
        // an error is shown.
        lvItem = (ListViewItem)__Usual.ToObject(ResultsListView.GetSelectedItem());
        if (lvItem == null)
        {
            OZT("Chyba", "Neoznačená položka");
            return NIL;
        }
        // The dialog is ended before the lookup, so it closes even when the search below fails.
        EndDialog(true);
        // The VS column holds rodcis as trimmed text (see PridajListBoxy), and Val turns it back
        // into a number, e.g. "1234" gives 1234.
        del = (int)Val((string)lvItem.GetValue(FormSymbols._vs));
        // Shows the oHodinyOkno info window while the queries run; most branches below send "hide"
        // to it before returning.
        Send(oHodinyOkno, "Info");
        cSql =
            "select rodcis,priezvisko from evidpopl where ";
        cSql += "rodcis=" + AllTrim(Str(del));
        // The IN clause restricts the match to rows chosen by the global EvidStmt subquery, so an
        // empty result means either no such rodcis or one outside that set.
        cSql += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
        var sql = new SQLSelect(cSql, Global.Functions.oSpojenie1);
        sql.Execute();
        if (!ShowSelError_xide(false, false, sql))
        {
            OZT(del, "Chyba pri hľadaní");
            Send(oEvidOkno, "NulujRodcis");
            return NIL;
        }
        // BoF and EoF both true means the result set is empty.
        if ((bool)sql.BoF && (bool)sql.EoF)
        {
            sql.Close();
            // Same rodcis without the EvidStmt restriction, to find out whether the taxpayer
            // exists at all.
            cSql = "select * from evidpopl where ";
            cSql += "rodcis=" + AllTrim(Str(del));
            sql = new SQLSelect(cSql, Global.Functions.oSpojenie1);
            sql.Execute();
            if (!ShowSelError_xide(false, false, sql))
            {
                Send(oHodinyOkno, "hide");
                OZT(del, "Chyba pri hľadaní");
                Send(oEvidOkno, "NulujRodcis");
                return false;
            }
            if ((bool)sql.BoF && (bool)sql.EoF)
            {
                sql.Close();
                Send(oHodinyOkno, "hide");
                OZT("VS:" + AllTrim(Str(del)), "Daňovník sa nenašiel");
                Send(oEvidOkno, "NulujRodcis");
                return false;
            }
            else
            {
                Send(oHodinyOkno, "hide");
                // The unrestricted cursor is handed to oEvidOkno's "nasiel", and whatever it
                // returns is shown with del. The cursor is closed only afterwards, so "nasiel"
                // must read it during the call.
                OZT(del, Send(oEvidOkno, "nasiel", sql));
                Send(oEvidOkno, "NulujRodcis");
                sql.Close();
            }
        }
        else
        {
            // The surname is read before Close, while the cursor is still positioned on the found
            // row.
            cPriezvisko = AllTrim((string)sql.FIELDGET(FormSymbols._priezvisko));
            sql.Close();
            Send(oHodinyOkno, "Info", AllTrim(Str(del)), "Hľadanie");
            // With PAR_INDEX "priezv" both rodcis and surname are passed on (ReOpenEvidOkno
            // arguments, HladajPriezv); otherwise only rodcis is used for the seek.
            if (Global.Functions.PAR_INDEX == "priezv")
            {
                // With G_IbaJeden the globals G_RODCIS and G_PRIEZV are set and the evidence
                // window is reopened through oShellOkno instead of positioning the existing one.
                if (Global.Functions.G_IbaJeden)
                {
                    Send(oHodinyOkno, "hide");
                    Global.Functions.G_RODCIS = del;
                    Global.Functions.G_PRIEZV = cPriezvisko;
                    Send(oShellOkno, "ReOpenEvidOkno", Global.Functions.G_RODCIS, Global.Functions.G_PRIEZV);
                    Send(oEvidOkno, "NulujRodcis");
                    return NIL;
                }
                else
                {
                    Send(oEvidOkno, "HladajPriezv", del, cPriezvisko);
                    Send(oHodinyOkno, "hide");
                    Send(oEvidOkno, "NulujRodcis");
                    Send(oEvidOkno, "StavRiadok");
                    // After the seek the status line is refreshed and oEvidOknoBr gets NastavPrav.
                    Send(oEvidOknoBr, "NastavPrav");
                    return NIL;
                }
            }
            else
            {
                if (Global.Functions.G_IbaJeden)
                {
                    Send(oHodinyOkno, "hide");
                    Global.Functions.G_RODCIS = del;
                    Global.Functions.G_PRIEZV = cPriezvisko;
                    // Here ReOpenEvidOkno is sent without arguments, so the receiver has only the
                    // G_RODCIS and G_PRIEZV globals set just above.
                    Send(oShellOkno, "ReOpenEvidOkno");
                    Send(oEvidOkno, "NulujRodcis");
                    return NIL;
                }
                else
                {
                    Send(oEvidOkno, "HladajRodcis", del);
                    Send(oHodinyOkno, "hide");
                    Send(oEvidOkno, "StavRiadok");
                    Send(oEvidOknoBr, "NastavPrav");
                    return NIL;
                }
            }
        }
        return NIL;
    }

    /// <summary>
    /// Return button: closes the dialog and returns true without touching the evidence window.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnNavrat(params __Usual[] f)
    {

        EndDialog(true);
        return true;
    }

    /// <summary>
    /// Adds one column to plist, which can be any object that answers "addColumn". symname becomes
    /// the column key that ListViewItem.SetValue uses, dlzka the width and caption the header. A
    /// true right sets Alignment to 1. Returns this.
    /// </summary>
    [ClipperCallingConvention(new string[] { "plist", "symname", "dlzka", "caption", "right" })]
    public virtual __Usual PridajColumn(params __Usual[] f)
    {
        __Usual plist = f.Length < 1 ? NIL : f[0];
        __Usual symname = f.Length < 2 ? NIL : f[1];
        __Usual dlzka = f.Length < 3 ? NIL : f[2];
        __Usual caption = f.Length < 4 ? NIL : f[3];
        __Usual right = f.Length < 5 ? NIL : f[4];
        try
        {

            // right defaults to false when omitted. Every call in this class passes four
            // arguments, so Alignment is never set there.
            if (right == NIL)
            {
                right = false;
            }
            var plvc = new ListViewColumn();
            plvc.NameSym = symname;
            plvc.Width = dlzka;
            plvc.Caption = caption;
            if (right)
            {
                plvc.Alignment = 1;
            }
            Send(plist, "addColumn", plvc);
            return this;
        }
        finally
        {
            // When a fifth argument was passed, the defaulted right is written back into f[4], so
            // a by-reference caller sees it.
            if (f.Length >= 5)
            {
                f[4] = right;
            }
        }
    }// END PridajColumn

    [ClipperCallingConvention(new string[] { "ppriezv", "pdbevid", "pbloknastav" })]
    public virtual __Usual PridajListBoxy(params __Usual[] f)
    {
        // Fills the list in one of two modes. With ppriezv it runs a surname search; otherwise
        // pdbevid is used as an already executed SQLSelect. A leading "*" makes the search a
        // contains-match, e.g. "*ab" gives like '%ab%', while "ab" gives substring(col,1,2)='ab'.
        // Returns true when the list was filled, and false for empty text, a query error or no
        // match.
        __Usual ppriezv = f.Length < 1 ? NIL : f[0];
        __Usual pdbevid = f.Length < 2 ? NIL : f[1];
        __Usual pbloknastav = f.Length < 3 ? NIL : f[2];
        try
        {
            ListViewItem item = new ListViewItem();
            string cSql = "";
            string cKsKod;
            string cRozdpol;
            string cRodCis;
            string cPriezvisko;
            string cObjekt;
            bool top = false;
            SQLSelect sel;
            int n;
            uint nPoz;
            // From 2013 on the other variant does the whole job. The finally block still copies
            // ppriezv back into f[0].
            if (Val(Global.Functions.G_ROK) >= 2013)
            {
                return PridajListBoxy2013(ppriezv, pdbevid, pbloknastav);
            }

            top = false;
            // pbloknastav is only checked when given; NIL or false leaves the button enabled.
            if (pbloknastav != NIL)
            {
                if (pbloknastav == true)
                {
                    oCCbtnNastav.Disable();
                }
            }
            if (ppriezv != NIL)
            {
                if (SubStr(ppriezv, 1, 1) == "*")
                {
                    top = true;
                    ppriezv = SubStr(ppriezv, 2);
                }
                // ll is measured after the "*" is stripped but before BezDiakrit, so a bare "*" or
                // empty text returns false without a query.
                uint ll = Len(ppriezv);
                if (ll == 0)
                {
                    return false;
                }
                cSql = "select * from evidpopl where ";
                // With G_BEZ_DIAKRITIKY the text is run through BezDiakrit and compared to the
                // priezv_bez_abc column instead of priezvisko.
                if (Global.Functions.G_BEZ_DIAKRITIKY)
                {
                    ppriezv = BezDiakrit(ppriezv);
                    if (top)
                    {
                        // Single quotes are doubled so the text stays inside the SQL string
                        // literal.
                        cSql += "priezv_bez_abc like '%" + ((string)ppriezv).Replace("'", "''") + "%'";
                    }
                    else
                    {
                        cSql += "substring(priezv_bez_abc,1," + AllTrim(Str(ll)) + ")='" + ((string)ppriezv).Replace("'", "''") + "'";
                    }
                }
                else
                {
                    if (top)
                    {
                        cSql += "priezvisko like '%" + ((string)ppriezv).Replace("'", "''") + "%'";
                    }
                    else
                    {
                        cSql += "substring(priezvisko,1," + AllTrim(Str(ll)) + ")='" + ((string)ppriezv).Replace("'", "''") + "'";
                    }
                }
                if (Global.Functions.G_BlokujZoznam)
                {
                    // With G_BlokujZoznam only rows whose column, named by the first element of
                    // G_PRISTUP, is non-zero are listed.
                    cSql = (string)(cSql + " and " + Global.Functions.G_PRISTUP[0] + "<>0");
                }
                cSql = cSql + " ORDER BY priezvisko,meno";
                sel = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                sel.Execute();
                // On a query error the dialog is ended and false returned; ShowSelError_xide is
                // given the cursor to report on.
                if (!ShowSelError_xide(false, false, sel))
                {
                    EndDialog(true);
                    return false;
                }
                if ((bool)sel.BoF && (bool)sel.EoF)
                {
                    sel.Close();
                    OZT("Daňovník :" + ppriezv, "Daňovník sa nenašiel");
                    EndDialog(true);
                    return false;
                }
            }
            else
            {
                // The caller's cursor is read from its current position to EoF and is closed by
                // this method at the end.
                sel = (SQLSelect)__Usual.ToObject(pdbevid);
            }
            // The column keys must match the FormSymbols used in the SetValue calls below, or the
            // values don't reach a column.
            PridajColumn(ResultsListView, FormSymbols._rc, 9, "IČO/RČ");
            PridajColumn(ResultsListView, FormSymbols._foico, 9, "FOIČO");
            PridajColumn(ResultsListView, FormSymbols._vs, 5, "VS");
            PridajColumn(ResultsListView, FormSymbols._rozdel, 3, "R.");
            PridajColumn(ResultsListView, FormSymbols._priezvisko, 16, "POPLATNÍK");
            PridajColumn(ResultsListView, FormSymbols._ulica, 15, "Ulica");
            PridajColumn(ResultsListView, FormSymbols._objekt, 36, "Daň/Poplatky");
            // The same RGB color is used for the text background and the list background.
            ResultsListView.TextBackgroundColor = new Color(235, 234, 203);
            ResultsListView.BackgroundColor = new Color(235, 234, 203);
            var aP = new XSharp.__Array();
            var aks = new XSharp.__Array();
            // Loads the GCISPRISTUP rows for the year condition and program POPLATKY into two
            // parallel arrays. aks[i] holds the ksymbol and aP[i] the format of the same row, so
            // the AScan position in aks selects the matching aP entry.
            cSql = "select * from " + Global.Functions.GCISPRISTUP + " where " + Global.Functions.G_RokPodmienka + " and  program='POPLATKY'";
            var sel2 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
            sel2.Execute();
            if (!ShowSelError_xide(false, false, sel2))
            {
                sel.Close();
                Send(oHodinyOkno, "hide");
                OZT("Chyba", "Chyba pri hľadaní rozdel v " + Global.Functions.GCISPRISTUP);
                // On this error the dialog also resets the evidence window's list through
                // NulujZoznam before closing.
                Send(oEvidOkno, "NulujZoznam");
                EndDialog(true);
                return false;
            }
            while (!sel2.EoF)
            {
                AAdd(aP, AllTrim((string)sel2.FIELDGET(FormSymbols._format)));
                AAdd(aks, AllTrim((string)sel2.FIELDGET(FormSymbols._ksymbol)));
                sel2.Skip(1);
            }
            sel2.Close();
            n = 0;
            // n counts the listed rows for the caption.
            while (!sel.EoF)
            {
                n += 1;
                item.SetValue(sel.FIELDGET(FormSymbols._rc), FormSymbols._rc);
                item.SetValue(sel.FIELDGET(FormSymbols._foico), FormSymbols._foico);

                cRodCis = AllTrim(Str(sel.FIELDGET(FormSymbols._rodcis)));
                item.SetValue(cRodCis, FormSymbols._vs);
                ppriezv = AllTrim((string)sel.FIELDGET(FormSymbols._priezvisko));

                // When prav holds the text ".F.", the given name and title are appended, e.g.
                // surname "X", meno "Y", titul "Z" gives "X Y Z".
                if (sel.FIELDGET(FormSymbols._prav) == ".F.")
                {
                    ppriezv = ppriezv + " " + AllTrim((string)sel.FIELDGET(FormSymbols._meno)) + " " + AllTrim((string)sel.FIELDGET(FormSymbols._titul));
                }
                item.SetValue(ppriezv, FormSymbols._priezvisko);
                // The R. column is the rozdel value SelectValueNumeric reads from G_DBESKRATKA for
                // this rodcis under G_KSPodmienka, shown as trimmed text.
                item.SetValue(AllTrim(Str(SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + cRodCis + " and " + Global.Functions.G_KSPodmienka))), FormSymbols._rozdel);
                // cPriezvisko holds the street here, not a surname.
                cPriezvisko = AllTrim((string)sel.FIELDGET(FormSymbols._ulica));
                item.SetValue(cPriezvisko, FormSymbols._ulica);
                cObjekt = "";
                // A second query per taxpayer reads every G_DBESKRATKA row of this rodcis to build
                // the Daň/Poplatky text.
                cSql =
                    "select * from " + Global.Functions.G_DBESKRATKA + " where rodcis=" + cRodCis;
                var sel2b = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                sel2b.Execute();
                if (!ShowSelError_xide(false, false, sel2b))
                {
                    sel.Close();
                    Send(oHodinyOkno, "hide");
                    OZT("Chyba", "Chyba pri hľadaní v e_skratka");
                    Send(oEvidOkno, "NulujZoznam");
                    EndDialog(true);
                    return false;
                }
                while (!sel2b.EoF)
                {
                    cKsKod = AllTrim((string)sel2b.FIELDGET(FormSymbols._ks));
                    // AScan returns a 1-based position or 0 for no match, hence the -1 for the
                    // indexer. A match at the 2nd entry gives nPoz 2 and reads aP[1]; ks codes
                    // missing from the lookup add nothing.
                    if ((nPoz = AScan(aks, cKsKod)) != 0)
                    {
                        cRozdpol = (string)aP[(int)nPoz - 1];
                        // byt, stavby and pozemky collapse into one "Daň z nehn. " entry that the
                        // At check adds only once. Other formats are appended with a trailing
                        // space, e.g. byt, pozemky, F gives "Daň z nehn. F ".
                        if (Lower(cRozdpol) == "byt" || Lower(cRozdpol) == "stavby" || Lower(cRozdpol) == "pozemky")
                        {
                            if (At("Daň z nehn.", cObjekt) == 0)
                            {
                                cObjekt = cObjekt + "Daň z nehn. ";
                            }
                        }
                        else
                        {
                            cObjekt = cObjekt + cRozdpol + " ";
                        }
                    }
                    sel2b.Skip(1);
                }
                sel2b.Close();
                sel2b = null;

                // With G_BlokujZoznam the column shows the first element of G_FORMAT instead of
                // the computed summary.
                if (Global.Functions.G_BlokujZoznam)
                {
                    item.SetValue(Global.Functions.G_FORMAT[0], FormSymbols._objekt);
                }
                else
                {
                    item.SetValue(cObjekt, FormSymbols._objekt);
                }
                ResultsListView.AddItem(item);
                sel.Skip(1);
            }
            sel.Close();
            // The row count is appended to the caption, e.g. n = 3 adds "   Počet:3".
            this.Caption = this.Caption + "   Počet:" + AllTrim(Str(n));
            ResultsListView.SelectItem(1);
            // Selects the first row, clears the evidence window's list via NulujZoznam and moves
            // the focus to the results.
            Send(oEvidOkno, "NulujZoznam");
            ResultsListView.SetFocus();
            return true;
        }
        finally
        {
            // Copies ppriezv back into f[0]. After a full run it holds the display name of the
            // last row; on an early return it holds the stripped or BezDiakrit search text.
            if (f.Length >= 1)
            {
                f[0] = ppriezv;
            }
        }
    }
    // PridajListBoxy

    [ClipperCallingConvention(new string[] { "ppriezv", "pdbevid", "pbloknastav" })]
    public virtual __Usual PridajListBoxy2013(params __Usual[] f)
    {
        // Same search, lookup and list building as PridajListBoxy. It differs in two places: the
        // Ulica column falls back to nazov plus obec, and the pes, autpred and autnevyh formats
        // are labeled by the row's rozdel.
        __Usual ppriezv = f.Length < 1 ? NIL : f[0];
        __Usual pdbevid = f.Length < 2 ? NIL : f[1];
        __Usual pbloknastav = f.Length < 3 ? NIL : f[2];
        try
        {
            ListViewItem item = new ListViewItem();
            string cSql = "";
            string cKsKod;
            string cRozdpol;
            string cRodCis;
            string cObjekt;
            string cNazov;
            bool top = false;
            string cUlica;
            int cObec;
            int nRozdel;
            SQLSelect sel;
            int n;
            uint nPoz;

            top = false;
            if (pbloknastav != NIL)
            {
                if (pbloknastav == true)
                {
                    oCCbtnNastav.Disable();
                }
            }
            // The "*" contains-search and the prefix search work exactly as in PridajListBoxy,
            // including the doubled quotes.
            if (ppriezv != NIL)
            {
                if (SubStr(ppriezv, 1, 1) == "*")
                {
                    top = true;
                    ppriezv = SubStr(ppriezv, 2);
                }
                uint ll = Len(ppriezv);
                if (ll == 0)
                {
                    return false;
                }
                cSql = "select * from evidpopl where ";
                if (Global.Functions.G_BEZ_DIAKRITIKY)
                {
                    ppriezv = BezDiakrit(ppriezv);
                    if (top)
                    {
                        cSql += "priezv_bez_abc like '%" + ((string)ppriezv).Replace("'", "''") + "%'";
                    }
                    else
                    {
                        cSql += "substring(priezv_bez_abc,1," + AllTrim(Str(ll)) + ")='" + ((string)ppriezv).Replace("'", "''") + "'";
                    }
                }
                else
                {
                    if (top)
                    {
                        cSql += "priezvisko like '%" + ((string)ppriezv).Replace("'", "''") + "%'";
                    }
                    else
                    {
                        cSql += "substring(priezvisko,1," + AllTrim(Str(ll)) + ")='" + ((string)ppriezv).Replace("'", "''") + "'";
                    }
                }
                if (Global.Functions.G_BlokujZoznam)
                {
                    cSql = (string)(cSql + " and " + Global.Functions.G_PRISTUP[0] + "<>0");
                }
                cSql = cSql + " ORDER BY priezvisko,meno";
                sel = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                sel.Execute();
                if (!ShowSelError_xide(false, false, sel))
                {
                    EndDialog(true);
                    return false;
                }
                if ((bool)sel.BoF && (bool)sel.EoF)
                {
                    sel.Close();
                    OZT("Daňovník :" + ppriezv, "Daňovník sa nenašiel");
                    EndDialog(true);
                    return false;
                }
            }
            else
            {
                // The passed cursor is read to EoF and closed here, just as in PridajListBoxy.
                sel = (SQLSelect)__Usual.ToObject(pdbevid);
            }
            PridajColumn(ResultsListView, FormSymbols._rc, 9, "IČO/RČ");
            PridajColumn(ResultsListView, FormSymbols._foico, 9, "FOIČO");
            PridajColumn(ResultsListView, FormSymbols._vs, 5, "VS");
            PridajColumn(ResultsListView, FormSymbols._rozdel, 3, "R.");
            PridajColumn(ResultsListView, FormSymbols._priezvisko, 16, "POPLATNÍK");
            PridajColumn(ResultsListView, FormSymbols._ulica, 15, "Ulica");
            PridajColumn(ResultsListView, FormSymbols._objekt, 36, "Daň/Poplatky");
            ResultsListView.TextBackgroundColor = new Color(235, 234, 203);
            ResultsListView.BackgroundColor = new Color(235, 234, 203);
            var aP = new XSharp.__Array();
            var aks = new XSharp.__Array();
            // Fills the parallel aP/aks lookup arrays, as in PridajListBoxy.
            cSql = "select * from " + Global.Functions.GCISPRISTUP + " where " + Global.Functions.G_RokPodmienka + " and  program='POPLATKY'";
            var sel2 = new SQLSelect(cSql, Global.Functions.oSpojenie1);
            sel2.Execute();
            if (!ShowSelError_xide(false, false, sel2))
            {
                sel.Close();
                Send(oHodinyOkno, "hide");
                OZT("Chyba", "Chyba pri hľadaní rozdel v " + Global.Functions.GCISPRISTUP);
                Send(oEvidOkno, "NulujZoznam");
                EndDialog(true);
                return false;
            }
            while (!sel2.EoF)
            {
                AAdd(aP, AllTrim((string)sel2.FIELDGET(FormSymbols._format)));
                AAdd(aks, AllTrim((string)sel2.FIELDGET(FormSymbols._ksymbol)));
                sel2.Skip(1);
            }
            sel2.Close();
            n = 0;
            while (!sel.EoF)
            {
                n += 1;
                item.SetValue(sel.FIELDGET(FormSymbols._rc), FormSymbols._rc);
                item.SetValue(sel.FIELDGET(FormSymbols._foico), FormSymbols._foico);

                cRodCis = AllTrim(Str(sel.FIELDGET(FormSymbols._rodcis)));
                item.SetValue(cRodCis, FormSymbols._vs);
                ppriezv = AllTrim((string)sel.FIELDGET(FormSymbols._priezvisko));

                if (sel.FIELDGET(FormSymbols._prav) == ".F.")
                {
                    ppriezv = ppriezv + " " + AllTrim((string)sel.FIELDGET(FormSymbols._meno)) + " " + AllTrim((string)sel.FIELDGET(FormSymbols._titul));
                }

                item.SetValue(ppriezv, FormSymbols._priezvisko);
                item.SetValue(AllTrim(Str(SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + cRodCis + " and " + Global.Functions.G_KSPodmienka))), FormSymbols._rozdel);
                // nazov and obec are read only to build the fallback Ulica text below.
                cNazov = AllTrim((string)sel.FIELDGET(FormSymbols._nazov));
                cUlica = AllTrim((string)sel.FIELDGET(FormSymbols._ulica));
                // The cast needs obec to be numeric in evidpopl.
                cObec = (int)sel.FIELDGET(FormSymbols._obec);
                // With an empty street and obec below 9999, the column shows nazov and the obec
                // number, e.g. "N" and 12 give "N 12"; otherwise the street is shown.
                if (Empty(cUlica) && cObec < 9999)
                {
                    item.SetValue(cNazov + " " + AllTrim(Str(cObec)), FormSymbols._ulica);
                }
                else
                {
                    item.SetValue(cUlica, FormSymbols._ulica);
                }
                cObjekt = "";
                cSql =
                    "select * from " + Global.Functions.G_DBESKRATKA + " where rodcis=" + cRodCis;
                var sel2b = new SQLSelect(cSql, Global.Functions.oSpojenie1);
                sel2b.Execute();
                if (!ShowSelError_xide(false, false, sel2b))
                {
                    sel.Close();
                    Send(oHodinyOkno, "hide");
                    OZT("Chyba", "Chyba pri hľadaní v e_skratka");
                    Send(oEvidOkno, "NulujZoznam");
                    EndDialog(true);
                    return false;
                }
                while (!sel2b.EoF)
                {
                    cKsKod = AllTrim((string)sel2b.FIELDGET(FormSymbols._ks));
                    // rozdel is read for every row, but it is used only for the three formats
                    // checked below.
                    nRozdel = (int)sel2b.FIELDGET(FormSymbols._rozdel);
                    if ((nPoz = AScan(aks, cKsKod)) != 0)
                    {
                        cRozdpol = (string)aP[(int)nPoz - 1];
                        // For pes, autpred and autnevyh the label comes from rozdel, not from the
                        // format: 31 adds " PES", 23 " AUTPRED", 24 " AUTNEVYH", and any other
                        // value adds nothing. These labels begin with a space.
                        if (Lower(cRozdpol) == "pes" || Lower(cRozdpol) == "autpred" || Lower(cRozdpol) == "autnevyh")
                        {
                            if (nRozdel == 31) cObjekt += " PES";
                            if (nRozdel == 23) cObjekt += " AUTPRED";
                            if (nRozdel == 24) cObjekt += " AUTNEVYH";
                        }
                        else
                        {

                            // All remaining formats are handled as in PridajListBoxy: real-estate
                            // formats merge into one entry, others are appended.
                            if (Lower(cRozdpol) == "byt" || Lower(cRozdpol) == "stavby" || Lower(cRozdpol) == "pozemky")
                            {
                                if (At("Daň z nehn.", cObjekt) == 0)
                                {
                                    cObjekt = cObjekt + "Daň z nehn. ";
                                }
                            }
                            else
                            {
                                cObjekt = cObjekt + cRozdpol + " ";
                            }
                        }

                    }

                    sel2b.Skip(1);
                }
                sel2b.Close();
                sel2b = null;

                // G_BlokujZoznam replaces the computed summary with the first element of G_FORMAT,
                // as in PridajListBoxy.
                if (Global.Functions.G_BlokujZoznam)
                {
                    item.SetValue(Global.Functions.G_FORMAT[0], FormSymbols._objekt);
                }
                else
                {
                    item.SetValue(cObjekt, FormSymbols._objekt);
                }
                ResultsListView.AddItem(item);
                sel.Skip(1);
            }
            sel.Close();
            // The caption again gets the row count, and the list is focused with row 1 selected.
            this.Caption = this.Caption + "   Počet:" + AllTrim(Str(n));
            ResultsListView.SelectItem(1);
            Send(oEvidOkno, "NulujZoznam");
            ResultsListView.SetFocus();
            return true;
        }
        finally
        {
            // As in PridajListBoxy, f[0] gets the last display name or the prepared search text.
            if (f.Length >= 1)
            {
                f[0] = ppriezv;
            }
        }
    }// PridajListBoxy2013
}
