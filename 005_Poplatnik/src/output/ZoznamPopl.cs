/*
 * Presents a selection dialog that fills a list view from one of four sources (taxpayer register,
 * residents, accounting addresses or a central list) and hands the picked row back through global
 * fields. PostInit stores the source key in odkial and sets the caption; one of the
 * PridajListBoxy* methods then runs the given SQL on Global.Functions.oSpojenie1, adds columns
 * through PridajColumn and loads rows. btnVyber dispatches on odkial: three sources have simple
 * handlers that copy one value into G_PRIEZV, while the taxpayer path runs register checks first.
 * The dialog is closed with EndDialog only when a value is accepted or loading fails; otherwise it
 * stays open.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;

using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Util = Utilities.Functions;
#pragma warning disable 1591

/// <summary>
/// The ZoznamPopl class.
/// </summary>
public partial class ZoznamPopl : DialogWindow
{
    /// <summary>
    /// Value 1 is the Win32 list-view column format flag for right alignment; PridajColumn assigns
    /// it when its right flag is true.
    /// </summary>
    private const int LVCFMT_RIGHT = 1;

    protected ListView oDCPoplView;
    protected PushButton oCCbtnNavrat;
    protected PushButton oCCbtnVyber;
    /// <summary>
    /// Source key taken from the second PostInit argument; btnVyber reads it to choose which
    /// selection handler runs.
    /// </summary>
    public string odkial;
    /// <summary>
    /// Address id of the last row picked through btnVyberCentral.
    /// </summary>
    public int E_ID_ADR;

    /// <summary>
    /// Reads optional late-bound arguments: gives args[index] when present and NIL when args is
    /// null or shorter than index + 1, so callers can omit trailing arguments.
    /// </summary>
    private static __Usual Arg(__Usual[] args, int index)
    {
        if (args != null && index < args.Length)
        {
            return args[index];
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Closes the dialog without writing any global selection value.
    /// </summary>
    public virtual __Usual btnNavrat(params __Usual[] args)
    {
        EndDialog(true);
        return true;
    }

    /// <summary>
    /// Only "evidobyv", "uctadresy" and "central" are delegated; any other odkial, including
    /// "evidpopl", takes the taxpayer path below.
    /// </summary>
    public virtual __Usual btnVyber(params __Usual[] args)
    {
        ListViewItem lv;
        string rc, meno, foico, rozdel;

        if (odkial == "evidobyv")
        {
            btnVyberEvidObyv();
            return __Usual._NIL;
        }
        else if (odkial == "uctadresy")
        {
            btnVyberUctAdresy();
            return __Usual._NIL;
        }
        else if (odkial == "central")
        {
            btnVyberCentral();
            return __Usual._NIL;
        }

        // GetSelectedItem is unwrapped from __Usual; lv is null when no row is selected, which
        // shows a message and keeps the dialog open.
        lv = (ListViewItem)__Usual.ToObject(oDCPoplView.GetSelectedItem());

        if (lv == null)
        {
            Util.OZT("Chyba", "Neoznačená položka");
            return __Usual._NIL;
        }

        // The _vs cell holds the trimmed rodcis text written by PridajListBoxyPopl, so rc is a
        // number as text, e.g. "1234".
        rc = (string)lv.GetValue(FormSymbols._vs);
        meno = (string)lv.GetValue(FormSymbols._priezvisko);
        foico = (string)lv.GetValue(FormSymbols._objekt);
        // Rows without a rozdel value are read as "", so the comparisons below work with a string.
        rozdel = RT.IsNil(lv.GetValue(FormSymbols._rozdel)) ? "" : (string)lv.GetValue(FormSymbols._rozdel);

        // With G_DANZNEHN set, the At check on the row's tax labels decides whether only a message
        // is shown; otherwise the pick must pass the "DZN" register check.
        if (Global.Functions.G_DANZNEHN)
        {
            if (Core.At("", foico) != 0)
            {
                // G_ROZDEL is turned into trimmed text before comparing, e.g. 3 becomes "3", to
                // match the rozdel cell; the message varies with whether the row has the user's
                // own rozdel.
                if (rozdel == Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL)))
                {
                    Util.OZT(rc + "/" + meno, "Poplatník existuje v tvojej Evidencii poplatníkov dane z nehnuteľností !");
                }
                else
                {
                    Util.OZT(rc + "/" + meno, "Poplatník existuje v Evidencii poplatníkov dane z nehnuteľností !");
                }
                // Returns without EndDialog, so the dialog stays open for another choice.
                return __Usual._NIL;
            }

            if (!(bool)Poplatnik.Functions.ExistujeVTvojejEvidencii("DZN", rc))
            {
                return __Usual._NIL;
            }
        }
        else
        {
            // Applies when the row's label text contains the upper-cased first G_FORMAT entry and
            // G_KSPodsubor is off; every other case uses the "PoplBezRozdel" check.
            if (Core.At(Core.Upper((string)Global.Functions.G_FORMAT[0]), foico) > 0 && !Global.Functions.G_KSPodsubor)
            {
                // Only a row from another rozdel with G_ROZDEL_PRISTUP non-empty can go on; a row
                // from the user's own rozdel, or with no access set, gets the message and stays
                // unselected.
                if (!RT.Empty(Global.Functions.G_ROZDEL_PRISTUP) && rozdel != Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL)))
                {
                    if (!(bool)Poplatnik.Functions.ExistujeVTvojejEvidencii("PoplSRozdel", rc))
                    {
                        return __Usual._NIL;
                    }

                    // When "PoplSRozdel1" also holds, the dialog closes with only G_PRIEZV set;
                    // G_RODCIS1 is left unchanged, unlike the shared exit below.
                    if ((bool)Poplatnik.Functions.ExistujeVTvojejEvidencii("PoplSRozdel1", rc))
                    {
                        EndDialog(true);
                        Global.Functions.G_PRIEZV = meno;
                        return __Usual._NIL;
                    }
                }
                else
                {
                    Util.OZT(rc + "/" + meno, "Poplatník existuje v tvojej Evidencii poplatníkov !");
                    return __Usual._NIL;
                }
            }
            else
            {
                if (!(bool)Poplatnik.Functions.ExistujeVTvojejEvidencii("PoplBezRozdel", rc))
                {
                    return __Usual._NIL;
                }
            }
        }

        // Common exit for accepted picks: after closing the dialog, G_RODCIS1 receives the numeric
        // value of rc (e.g. "1234" gives 1234) and G_PRIEZV receives the displayed name.
        EndDialog(true);
        Global.Functions.G_RODCIS1 = (int)RT.Val(rc);
        Global.Functions.G_PRIEZV = meno;

        return __Usual._NIL;
    }

    /// <summary>
    /// Selection handler for the "central" source; both E_ID_ADR and G_PRIEZV receive the row's
    /// address id.
    /// </summary>
    public virtual __Usual btnVyberCentral(params __Usual[] args)
    {
        ListViewItem lv;

        lv = (ListViewItem)__Usual.ToObject(oDCPoplView.GetSelectedItem());

        if (lv == null)
        {
            Util.OZT("Chyba", "Neoznačená položka");
            return __Usual._NIL;
        }

        // The _id_adr cell holds the raw field value from PridajListBoxyCentral and is cast
        // straight to int.
        E_ID_ADR = (int)lv.GetValue(FormSymbols._id_adr);

        EndDialog(true);
        // RT.Str pads numbers with leading spaces, so AllTrim is needed; id 42 is stored as "42".
        Global.Functions.G_PRIEZV = Core.AllTrim(RT.Str(E_ID_ADR));

        return __Usual._NIL;
    }

    /// <summary>
    /// Selection handler for "evidobyv": puts the row's _rc cell, filled from rodcis, into G_PRIEZV
    /// after closing the dialog.
    /// </summary>
    public virtual __Usual btnVyberEvidObyv(params __Usual[] args)
    {
        ListViewItem lv;
        string rc;

        lv = (ListViewItem)__Usual.ToObject(oDCPoplView.GetSelectedItem());

        if (lv == null)
        {
            Util.OZT("Chyba", "Neoznačená položka");
            return __Usual._NIL;
        }

        rc = (string)lv.GetValue(FormSymbols._rc);

        EndDialog(true);
        Global.Functions.G_PRIEZV = rc;

        return __Usual._NIL;
    }

    /// <summary>
    /// Selection handler for "uctadresy"; the _rc cell here holds the ico field written by
    /// PridajListBoxyUctAdresy.
    /// </summary>
    public virtual __Usual btnVyberUctAdresy(params __Usual[] args)
    {
        ListViewItem lv;
        string rc;

        lv = (ListViewItem)__Usual.ToObject(oDCPoplView.GetSelectedItem());

        if (lv == null)
        {
            Util.OZT("Chyba", "Neoznačená položka");
            return __Usual._NIL;
        }

        rc = (string)lv.GetValue(FormSymbols._rc);

        EndDialog(true);
        Global.Functions.G_PRIEZV = rc;

        return __Usual._NIL;
    }

    /// <summary>
    /// The second argument selects the data source; the first is not read here.
    /// </summary>
    public override __Usual PostInit(params __Usual[] args)
    {
        __Usual uExtra = Arg(args, 1);

        // The value is cast to string with no check, and odkial keeps the value even when it
        // matches no known source.
        odkial = (string)uExtra;

        if (odkial == "evidpopl")
        {
            Caption = "Výber z Evidencie poplatníkov";
        }
        else if (odkial == "evidobyv")
        {
            Caption = "Výber z Evidencie obyvateľstva";
        }
        else if (odkial == "uctadresy")
        {
            Caption = "Výber z účtovných adries";
        }
        else if (odkial == "central")
        {
            Caption = "Výber z centrálneho číselníka";
        }
        else
        {
            // An unknown key only shows a message; the dialog is not closed and Caption is left as
            // it was.
            Util.OZT("ZoznamPopl-init", odkial + "-neexistujúci výber");
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Arguments are list view, column symbol, width, caption and an optional right-align flag; the
    /// column is added by sending "addColumn" by name to the list, and the dialog itself is
    /// returned.
    /// </summary>
    public virtual __Usual PridajColumn(params __Usual[] args)
    {
        __Usual plist = Arg(args, 0);
        __Usual cSymName = Arg(args, 1);
        __Usual dlzka = Arg(args, 2);
        __Usual caption = Arg(args, 3);
        __Usual right = Arg(args, 4);
        ListViewColumn oLvcolumn;

        // A missing flag becomes false so the bool cast below works; every call in this class
        // passes four arguments, so all columns shown here stay at the default alignment.
        if (RT.IsNil(right))
        {
            right = false;
        }

        oLvcolumn = new ListViewColumn();
        oLvcolumn.NameSym = cSymName;
        oLvcolumn.Width = dlzka;
        oLvcolumn.Caption = caption;
        if ((bool)right)
        {
            oLvcolumn.Alignment = LVCFMT_RIGHT;
        }

        RT.Send(plist, "addColumn", new __Usual(oLvcolumn));

        return new __Usual(this);
    }

    /// <summary>
    /// The first argument is the SQL text; the second, when true, shows the company name instead of
    /// surname and first name.
    /// </summary>
    public virtual __Usual PridajListBoxyCentral(params __Usual[] args)
    {
        __Usual lStmtSelect = Arg(args, 0);
        __Usual pprav = Arg(args, 1);
        ListViewItem lv;
        SQLSelect selectStatement;
        string priezvisko;

        // A single ListViewItem is created once and its values are set again for each row before
        // AddItem.
        lv = new ListViewItem();

        PridajColumn(new __Usual(oDCPoplView), FormSymbols._vs, 5, "VS");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._rc, 9, "RČ");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._id_adr, 9, "ID_ADR");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._priezvisko, 16, "POPLATNÍK");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._ulica, 15, "Ulica");

        oDCPoplView.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
        oDCPoplView.BackgroundColor = new __Usual(new Color(235, 234, 203));

        selectStatement = new SQLSelect(lStmtSelect, new __Usual(Global.Functions.oSpojenie1));
        selectStatement.Execute();
        // When ShowSelError_xide reports failure, the dialog closes but the method still returns
        // true, unlike PridajListBoxyPopl, which returns false.
        if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(selectStatement)))
        {
            EndDialog(true);
            return true;
        }

        // BoF and EoF both set means an empty result; the cursor is closed and false returned with
        // the dialog left open.
        if ((bool)selectStatement.BoF && (bool)selectStatement.EoF)
        {
            selectStatement.Close();
            return false;
        }

        while (!(bool)selectStatement.EoF)
        {
            lv.SetValue(selectStatement.FIELDGET(FormSymbols._rodcis), FormSymbols._rc);
            lv.SetValue(selectStatement.FIELDGET(FormSymbols._id_adr), FormSymbols._id_adr);

            if (!(bool)pprav)
            {
                priezvisko = Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._priezvisko)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._meno));
            }
            else
            {
                priezvisko = Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._nazfir1));
            }
            lv.SetValue(priezvisko, FormSymbols._priezvisko);

            // The street text comes from the ubc field when G_UCT_GDPR is "ANO" and from ulica_bc
            // otherwise, with cislo_or appended after a space.
            if (Global.Functions.G_UCT_GDPR == "ANO")
            {
                lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._ubc)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._cislo_or)), FormSymbols._ulica);
            }
            else
            {
                lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._ulica_bc)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._cislo_or)), FormSymbols._ulica);
            }

            oDCPoplView.AddItem(new __Usual(lv));

            selectStatement.Skip();
        }
        selectStatement.Close();
        // After loading, the first row is selected, "NulujZoznam" is sent to the oEvidOkno window
        // and the list gets focus, so keyboard choice can start at once; the other loaders end the
        // same way.
        oDCPoplView.SelectItem(1);
        RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
        oDCPoplView.SetFocus();

        return true;
    }

    /// <summary>
    /// Loads residents from the given SQL; the name cell joins trimmed surname and first name, and
    /// the street cell joins trv_ulica with trv_cislo_or.
    /// </summary>
    public virtual __Usual PridajListBoxyEvidObyv(params __Usual[] args)
    {
        __Usual lStmtSelect = Arg(args, 0);
        ListViewItem lv;
        SQLSelect selectStatement;
        string lm;

        lv = new ListViewItem();

        PridajColumn(new __Usual(oDCPoplView), FormSymbols._vs, 5, "VS");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._rc, 9, "RČ");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._priezvisko, 16, "POPLATNÍK");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._ulica, 15, "Ulica");

        oDCPoplView.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
        oDCPoplView.BackgroundColor = new __Usual(new Color(235, 234, 203));

        selectStatement = new SQLSelect(lStmtSelect, new __Usual(Global.Functions.oSpojenie1));
        selectStatement.Execute();
        if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(selectStatement)))
        {
            EndDialog(true);
            return true;
        }

        if ((bool)selectStatement.BoF && (bool)selectStatement.EoF)
        {
            selectStatement.Close();
            return false;
        }

        while (!(bool)selectStatement.EoF)
        {
            lv.SetValue(selectStatement.FIELDGET(FormSymbols._rodcis), FormSymbols._rc);

            lm = Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._priezvisko)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._meno));
            lv.SetValue(lm, FormSymbols._priezvisko);

            // trv_cislo_or goes through RT.Str before trimming, so a numeric house number is
            // turned into text, e.g. 12 gives "12".
            lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._trv_ulica)) + " " + Core.AllTrim(RT.Str(selectStatement.FIELDGET(FormSymbols._trv_cislo_or))), FormSymbols._ulica);

            oDCPoplView.AddItem(new __Usual(lv));

            selectStatement.Skip();
        }
        selectStatement.Close();
        oDCPoplView.SelectItem(1);
        RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
        oDCPoplView.SetFocus();

        return true;
    }

    /// <summary>
    /// Builds the taxpayer list: first it reads the access rows for the current year condition and
    /// program 'POPLATKY', then for each taxpayer it queries G_DBESKRATKA twice through the Util
    /// helpers and once directly, to get the rozdel value and the tax label text.
    /// </summary>
    public virtual __Usual PridajListBoxyPopl(params __Usual[] args)
    {
        __Usual lStmtSelect = Arg(args, 0);
        ListViewItem lv;
        string cStat, cStat1;
        SQLSelect selectStatement, select1;
        string m, nazov, ks, p;
        int cRodCis, nRozdel, pocet, ii;
        uint ndx;
        bool viem;
        __Array aDane = new __Array(new __Usual[0]);
        __Array aKS = new __Array(new __Usual[0]);

        lv = new ListViewItem();

        PridajColumn(new __Usual(oDCPoplView), FormSymbols._vs, 5, "VS");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._rc, 9, "IČO/RČ");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._foico, 9, "FOIČO");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._prav, 6, "P/F");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._rozdel, 3, "R");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._priezvisko, 16, "POPLATNÍK");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._ulica, 15, "Ulica");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._objekt, 36, "Daň/Poplatky");

        oDCPoplView.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
        oDCPoplView.BackgroundColor = new __Usual(new Color(235, 234, 203));

        // Each access row supplies a format name and a ksymbol; they are stored in aDane and aKS
        // at the same position, so a ksymbol found in aKS gives its name in aDane.
        cStat = "select * from " + Global.Functions.GCISPRISTUP + " where " + Global.Functions.G_RokPodmienka + " and  program='POPLATKY'";
        select1 = new SQLSelect(cStat, new __Usual(Global.Functions.oSpojenie1));

        select1.Execute();

        // On failure the SQL text is shown, the evidence window is cleared and the dialog closes,
        // before the main query runs.
        if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(select1)))
        {
            Util.OZT("Chyba", cStat);
            RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
            EndDialog(true);
            return false;
        }

        while (!(bool)select1.EoF)
        {
            RT.AAdd(aDane, Core.AllTrim((string)select1.FIELDGET(FormSymbols._format)));
            RT.AAdd(aKS, Core.AllTrim((string)select1.FIELDGET(FormSymbols._ksymbol)));

            select1.Skip();
        }

        select1.Close();

        selectStatement = new SQLSelect(lStmtSelect, new __Usual(Global.Functions.oSpojenie1));

        selectStatement.Execute();

        if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(selectStatement)))
        {
            EndDialog(true);
            return false;
        }

        if ((bool)selectStatement.BoF && (bool)selectStatement.EoF)
        {
            selectStatement.Close();
            return false;
        }

        viem = false;
        ii = 0;
        // ii is incremented before the skip test, so the count added to Caption covers every
        // fetched row, including rows that are skipped.
        while (!(bool)selectStatement.EoF)
        {
            ii += 1;

            cRodCis = (int)selectStatement.FIELDGET(FormSymbols._rodcis);
            // pocet counts G_DBESKRATKA rows for this rodcis that match G_KSPodmienka; with any
            // such rows and G_DANZNEHN off, the taxpayer is left out of the list.
            pocet = (int)Util.SelectPocet(Global.Functions.G_DBESKRATKA, "rodcis=" + Core.AllTrim(RT.Str(cRodCis)) + " and " + Global.Functions.G_KSPodmienka);
            if (pocet > 0 && !Global.Functions.G_DANZNEHN)
            {
                selectStatement.Skip();
                continue;
            }

            lv.SetValue(selectStatement.FIELDGET(FormSymbols._rc), FormSymbols._rc);
            lv.SetValue(selectStatement.FIELDGET(FormSymbols._foico), FormSymbols._foico);

            // The VS cell is the trimmed rodcis, which btnVyber later turns back into a number for
            // G_RODCIS1.
            lv.SetValue(Core.AllTrim(RT.Str(selectStatement.FIELDGET(FormSymbols._rodcis))), FormSymbols._vs);
            // The prav field is compared with the text ".T." or ".F."; only ".F." rows get first
            // name and title appended to the surname.
            lv.SetValue(__Usual.__InexactEquals(selectStatement.FIELDGET(FormSymbols._prav), ".T.") ? "Právn." : "Fyz.", FormSymbols._prav);

            m = Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._priezvisko));
            if (__Usual.__InexactEquals(selectStatement.FIELDGET(FormSymbols._prav), ".F."))
            {
                m = m + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._meno)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._titul));
            }
            lv.SetValue(m, FormSymbols._priezvisko);

            // The rozdel shown is the numeric value SelectValueNumeric returns for the same
            // condition as the count above.
            nRozdel = (int)Util.SelectValueNumeric(Global.Functions.G_DBESKRATKA, "rozdel", "rodcis=" + Core.AllTrim(RT.Str(cRodCis)) + " and " + Global.Functions.G_KSPodmienka);
            lv.SetValue(Core.AllTrim(RT.Str(nRozdel)), FormSymbols._rozdel);
            lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._ulica)), FormSymbols._ulica);

            p = "";
            // This query takes every G_DBESKRATKA row of the taxpayer, without G_KSPodmienka, to
            // build the label text p.
            cStat1 = "select * from " + Global.Functions.G_DBESKRATKA + " where rodcis=" + Core.AllTrim(RT.Str(cRodCis));

            select1 = new SQLSelect(cStat1, new __Usual(Global.Functions.oSpojenie1));

            select1.Execute();

            // An error here closes the outer cursor too, hides the oHodinyOkno window, clears the
            // evidence window and ends the dialog.
            if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(select1)))
            {
                selectStatement.Close();
                RT.Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
                Util.OZT("Chyba", "Chyba pri hľadaní v e_skratka");
                RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
                EndDialog(true);
                return false;
            }

            while (!(bool)select1.EoF)
            {
                ks = Core.AllTrim((string)select1.FIELDGET(FormSymbols._ks));
                // AScan returns a 1-based position and 0 when ks is not in aKS; such rows add
                // nothing to p.
                ndx = RT.AScan(aKS, ks);   // číslo pozície v poli

                if (ndx == 0)
                {
                    select1.Skip();
                    continue;
                }

                // The __Array indexer is used with ndx - 1 here; with aKS {"10","20"} and aDane
                // {"X","Y"}, ks "20" gives ndx 2 and nazov "Y", so "Y " is appended to p.
                nazov = (string)aDane[(int)ndx - 1];
                // The names byt, stavby and pozemky, in any letter case, share one combined label,
                // added only through the guarded branch below, while every other name is appended
                // with a trailing space.
                if (Core.Lower(nazov) == "byt" ||
                    Core.Lower(nazov) == "stavby" ||
                    Core.Lower(nazov) == "pozemky")
                {
                    if (Core.At("", p) == 0)
                    {
                        p += "Daň z nehn. ";
                    }
                }
                else
                {
                    p += nazov + " ";
                }

                select1.Skip();
            }
            select1.Close();
            select1 = null;

            // With G_BlokujZoznam set, the label cell gets the first G_FORMAT entry instead of the
            // built text p.
            if (Global.Functions.G_BlokujZoznam)
            {
                lv.SetValue(Global.Functions.G_FORMAT[0], FormSymbols._objekt);
            }
            else
            {
                lv.SetValue(p, FormSymbols._objekt);
            }

            oDCPoplView.AddItem(new __Usual(lv));
            // viem records that at least one row was added; if every row was skipped, the dialog
            // closes and false is returned.
            viem = true;

            selectStatement.Skip();
        }
        selectStatement.Close();

        // The count is appended to the current Caption, such as the one set by PostInit, e.g. "
        // Počet:7".
        Caption = Caption + "   Počet:" + Core.AllTrim(RT.Str(ii));

        if (!viem)
        {
            EndDialog(true);
            return false;
        }

        oDCPoplView.SelectItem(1);
        RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
        oDCPoplView.SetFocus();
        return true;
    }

    /// <summary>
    /// Loads accounting addresses: ico goes into the _rc cell read by btnVyberUctAdresy, the name
    /// joins nazfir1 and nazfir2, and pscmes fills the extra Mesto column.
    /// </summary>
    public virtual __Usual PridajListBoxyUctAdresy(params __Usual[] args)
    {
        __Usual lStmtSelect = Arg(args, 0);
        ListViewItem lv;
        SQLSelect selectStatement;
        string lm;

        lv = new ListViewItem();

        PridajColumn(new __Usual(oDCPoplView), FormSymbols._vs, 5, "VS");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._rc, 9, "RČ");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._priezvisko, 16, "POPLATNÍK");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._ulica, 15, "Ulica");
        PridajColumn(new __Usual(oDCPoplView), FormSymbols._mesto, 20, "Mesto");

        oDCPoplView.TextBackgroundColor = new __Usual(new Color(235, 234, 203));
        oDCPoplView.BackgroundColor = new __Usual(new Color(235, 234, 203));

        selectStatement = new SQLSelect(lStmtSelect, new __Usual(Global.Functions.oSpojenie1));
        selectStatement.Execute();
        if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(selectStatement)))
        {
            // As in the other simple loaders, a query error closes the dialog and returns true,
            // while an empty result returns false and keeps it open.
            EndDialog(true);
            return true;
        }

        if ((bool)selectStatement.BoF && (bool)selectStatement.EoF)
        {
            selectStatement.Close();
            return false;
        }

        while (!(bool)selectStatement.EoF)
        {
            lv.SetValue(selectStatement.FIELDGET(FormSymbols._ico), FormSymbols._rc);

            lm = Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._nazfir1)) + " " + Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._nazfir2));
            lv.SetValue(lm, FormSymbols._priezvisko);
            lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._ulica)), FormSymbols._ulica);
            lv.SetValue(Core.AllTrim((string)selectStatement.FIELDGET(FormSymbols._pscmes)), FormSymbols._mesto);

            oDCPoplView.AddItem(new __Usual(lv));

            selectStatement.Skip();
        }
        selectStatement.Close();
        oDCPoplView.SelectItem(1);
        RT.Send(new __Usual(Global.Functions.oEvidOkno), "NulujZoznam");
        oDCPoplView.SetFocus();

        return true;
    }
}
