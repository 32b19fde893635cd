/*
 * Binds window properties to fields of the current record, and adds two event handlers: one
 * records which control last gained focus, the other looks up a stored date for the entered birth
 * number in a SQL database. Every property getter reads its field with FIELDGET and every setter
 * writes it with FIELDPUT, each keyed by a symbol from FormSymbols. EditFocusChange writes the
 * focused control's name into the shared global pFokusMenoDBFPrem. btnKontrolaEO reads the globals
 * G_Aktualizuj_Evidpopl_z_EO, G_EVIDOBYV and oSpojenie1. It queries the EVIDOBYV table by the text
 * of BirthNumberEdit and can copy the found date into the oDCrcmanzel control.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using XSharp;

public partial class WinEdit : VO.DataWindow
{

    #region Accesses and Assigns

    /// <summary>
    /// Each property is typed XSharp.__Usual, so the value keeps whatever type the record field
    /// holds and callers must cast it themselves.
    /// </summary>
    public virtual XSharp.__Usual cisloOP
    {
        // The getter reads the field afresh on every access, so the value always follows the
        // record the window is currently positioned on.
        get
        {
            return FIELDGET(FormSymbols._cisloop);
        }
        set
        {
            // The incoming value is first copied into a local and then passed on; the setter does
            // nothing else before writing the field.
            var val = value;

            // FIELDPUT writes through the window to the underlying record, so assigning the
            // property changes the stored field rather than a cached copy.
            this.FIELDPUT(FormSymbols._cisloop, val);
        }
    }

    public virtual XSharp.__Usual cisul
    {
        get
        {
            return FIELDGET(FormSymbols._cisul);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._cisul, val);
        }
    }

    public virtual XSharp.__Usual datplatztp
    {
        get
        {
            return FIELDGET(FormSymbols._datplatztp);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._datplatztp, val);
        }
    }

    public virtual XSharp.__Usual datum_podania
    {
        get
        {
            return FIELDGET(FormSymbols._datum_podania);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._datum_podania, val);
        }
    }

    public virtual XSharp.__Usual DIC
    {
        get
        {
            return FIELDGET(FormSymbols._dic);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._dic, val);
        }
    }

    public virtual XSharp.__Usual email
    {
        get
        {
            return FIELDGET(FormSymbols._email);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._email, val);
        }
    }

    /// <summary>
    /// This property and the f_ prefixed ones after it each map to their own FormSymbols key,
    /// separate from the similarly named cisul, Meno, Psc and ulica fields.
    /// </summary>
    public virtual XSharp.__Usual f_cisul
    {
        get
        {
            return FIELDGET(FormSymbols._f_cisul);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_cisul, val);
        }
    }

    public virtual XSharp.__Usual f_meno
    {
        get
        {
            return FIELDGET(FormSymbols._f_meno);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_meno, val);
        }
    }

    public virtual XSharp.__Usual f_mesto
    {
        get
        {
            return FIELDGET(FormSymbols._f_mesto);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_mesto, val);
        }
    }

    public virtual XSharp.__Usual f_psc
    {
        get
        {
            return FIELDGET(FormSymbols._f_psc);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_psc, val);
        }
    }

    public virtual XSharp.__Usual f_stat
    {
        get
        {
            return FIELDGET(FormSymbols._f_stat);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_stat, val);
        }
    }

    public virtual XSharp.__Usual f_ulica
    {
        get
        {
            return FIELDGET(FormSymbols._f_ulica);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._f_ulica, val);
        }
    }

    public virtual XSharp.__Usual Fax
    {
        get
        {
            return FIELDGET(FormSymbols._fax);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._fax, val);
        }
    }

    /// <summary>
    /// The property name and its FormSymbols key differ only in letter case, as with most
    /// properties here; the symbol, not the property name, decides which field is read.
    /// </summary>
    public virtual XSharp.__Usual FOfirma
    {
        get
        {
            return FIELDGET(FormSymbols._fofirma);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._fofirma, val);
        }
    }

    public virtual XSharp.__Usual FOico
    {
        get
        {
            return FIELDGET(FormSymbols._foico);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._foico, val);
        }
    }

    /// <summary>
    /// Check box properties such as this one go through the same FIELDGET/FIELDPUT path, so the
    /// field stores whatever value the bound control hands over.
    /// </summary>
    public virtual XSharp.__Usual chkDP
    {
        get
        {
            return FIELDGET(FormSymbols._chkdp);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._chkdp, val);
        }
    }

    public virtual XSharp.__Usual chkDP2006
    {
        get
        {
            return FIELDGET(FormSymbols._chkdp2006);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._chkdp2006, val);
        }
    }

    public virtual XSharp.__Usual chkZtp
    {
        get
        {
            return FIELDGET(FormSymbols._chkztp);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._chkztp, val);
        }
    }

    public virtual XSharp.__Usual ICO
    {
        get
        {
            return FIELDGET(FormSymbols._ico);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._ico, val);
        }
    }

    public virtual XSharp.__Usual Ico_dph
    {
        get
        {
            return FIELDGET(FormSymbols._ico_dph);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._ico_dph, val);
        }
    }

    public virtual XSharp.__Usual ID_MCASTI
    {
        get
        {
            return FIELDGET(FormSymbols._id_mcasti);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._id_mcasti, val);
        }
    }

    public virtual XSharp.__Usual IDCA
    {
        get
        {
            return FIELDGET(FormSymbols._idca);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._idca, val);
        }
    }

    public virtual XSharp.__Usual IDGovis
    {
        get
        {
            return FIELDGET(FormSymbols._idgovis);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._idgovis, val);
        }
    }

    public virtual XSharp.__Usual Meno
    {
        get
        {
            return FIELDGET(FormSymbols._meno);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._meno, val);
        }
    }

    public virtual XSharp.__Usual miestoNarodenia
    {
        get
        {
            return FIELDGET(FormSymbols._miestonarodenia);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._miestonarodenia, val);
        }
    }

    public virtual XSharp.__Usual Nazov
    {
        get
        {
            return FIELDGET(FormSymbols._nazov);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._nazov, val);
        }
    }

    public virtual XSharp.__Usual neh
    {
        get
        {
            return FIELDGET(FormSymbols._neh);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._neh, val);
        }
    }

    public virtual XSharp.__Usual NSKB
    {
        get
        {
            return FIELDGET(FormSymbols._nskb);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._nskb, val);
        }
    }

    public virtual XSharp.__Usual Obec
    {
        get
        {
            return FIELDGET(FormSymbols._obec);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._obec, val);
        }
    }

    public virtual XSharp.__Usual Pen_ust
    {
        get
        {
            return FIELDGET(FormSymbols._pen_ust);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._pen_ust, val);
        }
    }

    public virtual XSharp.__Usual platnostOP
    {
        get
        {
            return FIELDGET(FormSymbols._platnostop);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._platnostop, val);
        }
    }

    /// <summary>
    /// Like every property in this region, this one adds no validation, trimming or conversion; any
    /// checks must happen in the caller or the data layer.
    /// </summary>
    public virtual XSharp.__Usual pom_ind
    {
        get
        {
            return FIELDGET(FormSymbols._pom_ind);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._pom_ind, val);
        }
    }

    public virtual XSharp.__Usual pov_rodcis
    {
        get
        {
            return FIELDGET(FormSymbols._pov_rodcis);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._pov_rodcis, val);
        }
    }

    public virtual XSharp.__Usual pozn
    {
        get
        {
            return FIELDGET(FormSymbols._pozn);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._pozn, val);
        }
    }

    public virtual XSharp.__Usual prav
    {
        get
        {
            return FIELDGET(FormSymbols._prav);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._prav, val);
        }
    }

    public virtual XSharp.__Usual pravna_forma
    {
        get
        {
            return FIELDGET(FormSymbols._pravna_forma);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._pravna_forma, val);
        }
    }

    public virtual XSharp.__Usual Priezvisko
    {
        get
        {
            return FIELDGET(FormSymbols._priezvisko);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._priezvisko, val);
        }
    }

    public virtual XSharp.__Usual Psc
    {
        get
        {
            return FIELDGET(FormSymbols._psc);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._psc, val);
        }
    }

    public virtual XSharp.__Usual rc
    {
        get
        {
            return FIELDGET(FormSymbols._rc);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._rc, val);
        }
    }

    public virtual XSharp.__Usual rcmanzel
    {
        get
        {
            return FIELDGET(FormSymbols._rcmanzel);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._rcmanzel, val);
        }
    }

    public virtual XSharp.__Usual Rodcis
    {
        get
        {
            return FIELDGET(FormSymbols._rodcis);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._rodcis, val);
        }
    }

    public virtual XSharp.__Usual rodinnyStav
    {
        get
        {
            return FIELDGET(FormSymbols._rodinnystav);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._rodinnystav, val);
        }
    }

    public virtual XSharp.__Usual rodnePriezvisko
    {
        get
        {
            return FIELDGET(FormSymbols._rodnepriezvisko);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._rodnepriezvisko, val);
        }
    }

    public virtual XSharp.__Usual statnaPrislusnost
    {
        get
        {
            return FIELDGET(FormSymbols._statnaprislusnost);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._statnaprislusnost, val);
        }
    }

    public virtual XSharp.__Usual statt
    {
        get
        {
            return FIELDGET(FormSymbols._statt);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._statt, val);
        }
    }

    public virtual XSharp.__Usual Telefon
    {
        get
        {
            return FIELDGET(FormSymbols._telefon);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._telefon, val);
        }
    }

    public virtual XSharp.__Usual titul
    {
        get
        {
            return FIELDGET(FormSymbols._titul);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._titul, val);
        }
    }

    public virtual XSharp.__Usual Ucet
    {
        get
        {
            return FIELDGET(FormSymbols._ucet);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._ucet, val);
        }
    }

    /// <summary>
    /// This is the last field accessor; any new field needs its own FormSymbols entry and a
    /// property built the same way.
    /// </summary>
    public virtual XSharp.__Usual ulica
    {
        get
        {
            return FIELDGET(FormSymbols._ulica);
        }
        set
        {
            var val = value;

            this.FIELDPUT(FormSymbols._ulica, val);
        }
    }

    #endregion

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEditFocusChangeEvent" })]
    public override XSharp.__Usual EditFocusChange(params XSharp.__Usual[] p)
    {
        // A null argument array counts as zero arguments. The event then falls back to NIL, and
        // the late-bound calls below would act on a NIL object.
        int PCount = p == null ? 0 : p.Length;
        var oEditFocusChangeEvent = (PCount >= 1 ? p[0] : XSharp.__Usual._NIL);
        // The base handler runs first, so the default focus processing has completed before the
        // global is updated.
        base.EditFocusChange(oEditFocusChangeEvent);
        // GotFocus is read by late-bound IVarGet. Events for losing focus leave the global
        // untouched, so it always holds the name of the control that gained focus most recently.
        if ((bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEditFocusChangeEvent), "GotFocus"))
        {
            // The control's Name is cast to string and stored in the global, where other code can
            // tell which field the user is in.
            Global.Functions.pFokusMenoDBFPrem = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oEditFocusChangeEvent), "Name");
        }
        // The handler always returns NIL whether or not the global changed.
        return XSharp.__Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual btnKontrolaEO(params XSharp.__Usual[] p)
    {
        // cDatUmrt starts empty. If the query returns no rows it stays empty, and the method
        // reports that no date was found.
        string cSQL = "", cDatUmrt = "";
        VO.SQLSelect oSQL;
        // The lookup runs only when the update flag is set and the database name is non-empty.
        // Otherwise the error message in the else branch is shown.
        if (Global.Functions.G_Aktualizuj_Evidpopl_z_EO && !XSharp.RT.Functions.Empty(Global.Functions.G_EVIDOBYV) && XSharp.RT.Functions.Len(Global.Functions.G_EVIDOBYV) != 0)
        {
            // The database name from the global is spliced into the query text. The birth number
            // is not spliced in; it is bound through the ? placeholder, and only rows with POBYT
            // equal to 'Z' match.
            cSQL = "SELECT [DAT_UMRTIA] FROM [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVIDOBYV] WHERE [RODCIS]=? AND [POBYT]='Z'";
            oSQL = new VO.SQLSelect(cSQL, Global.Functions.oSpojenie1);
            // The birth number is taken from the control's current text, not from the Rodcis
            // field, and trimmed on both sides. For example, " 123 " is sent as "123".
            oSQL.Execute(XSharp.Core.Functions.AllTrim((string)BirthNumberEdit.CurrentText));
            // If the error helper returns false, the method returns false instead of NIL and skips
            // reading rows, closing the query and showing any message.
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSQL))
            {
                return false;
            }
            if (oSQL == null)
            {
                return false;
            }
            // Every row overwrites cDatUmrt, so with several matching rows only the last row's
            // DAT_UMRTIA value survives. For example, rows A then B leave B.
            while (!(bool)oSQL.EoF)
            {
                cDatUmrt = (string)oSQL.FIELDGET(FormSymbols._dat_umrtia);
                oSQL.Skip();
            }
            // The query is closed once the rows are read and before any dialog opens, so it is not
            // held open while the user answers.
            oSQL.Close();
            // A non-empty date, even one made only of spaces, takes the question branch. The
            // not-found message appears only when the length is zero.
            if (XSharp.RT.Functions.Len(cDatUmrt) != 0)
            {
                // The user confirms before anything changes; answering no leaves the control as it
                // was.
                if ((bool)UTILDZN.Functions.OznamOtazka("Otázka", "Dátum úmrtie: " + cDatUmrt + "\r\nChceš doplniť tento údaj?"))
                {
                    // Only the control's displayed text is set, prefixed with "Úmrtie - ". The
                    // rcmanzel field changes only when that control text is later written back to
                    // the record.
                    oDCrcmanzel.CurrentText = "Úmrtie - " + cDatUmrt;
                }
            }
            else
            {
                // This message is shown when the query succeeded but returned no usable date.
                UTILDZN.Functions.OZT("Informácia", "Dátum umrtie sa nenašiel.");
            }
        }
        else
        {
            // This branch covers both a cleared update flag and an empty database name; the user
            // gets the same message either way.
            UTILDZN.Functions.OZT("Chyba", "Kontrolu EO sa nepodarilo dokončiť.");
        }
        // Every path that reaches the end returns NIL. Only the early exit after the error check
        // returns false.
        return XSharp.__Usual._NIL;
    }
}
