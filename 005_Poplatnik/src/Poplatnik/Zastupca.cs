/*
 * Loads, checks and saves one "zastupca" record whose data sits in twelve edit controls: name,
 * title, rc, street, street number, obec, psc, post name, state, phone and fax. NaplnUdaje fills
 * the controls from a record source passed in by the caller. PreValidate completes psc and post
 * name from a street lookup in global arrays. ZapisZastupcu then inserts, updates or deletes the
 * zastupca row tied to ptmst, depending on whether a row exists and whether any control holds a
 * value. SQL text is built by concatenation through small helpers that escape quotes and format
 * numbers, and the trailing properties expose the window's own fields by symbol.
 */
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Usual = XSharp.__Usual;

public partial class Zastupca : VO.DataWindow
{
    /// <summary>
    /// Edit controls that hold the saved values; every one is read by OverCiZadany and
    /// ZapisZastupcu.
    /// </summary>
    protected VO.SingleLineEdit oDCpriezv;
    protected VO.SingleLineEdit oDCsz_meno;
    protected VO.SingleLineEdit oDCsz_titul;
    protected VO.SingleLineEdit oDCrc;
    protected VO.ComboBox oDCulicap;
    protected VO.SingleLineEdit oDCcisulp;
    protected VO.SingleLineEdit oDCObecp;
    protected VO.SingleLineEdit oDCPscp;
    protected VO.SingleLineEdit oDCNazovp;
    protected VO.SingleLineEdit oDCStatp;
    protected VO.SingleLineEdit oDCTelefp;
    protected VO.SingleLineEdit oDCFaxp;
    /// <summary>
    /// Label controls only; no method here reads them.
    /// </summary>
    protected VO.FixedText oDCtheFixedText11;
    protected VO.FixedText oDCtheFixedText12;
    protected VO.FixedText oDCtheFixedText13;
    protected VO.FixedText oDCtheFixedText14;
    protected VO.FixedText oDCtheFixedText15;
    protected VO.FixedText oDCtheFixedText20;
    protected VO.FixedText oDCFixedText21;
    protected VO.FixedText oDCFixedText22;
    protected VO.FixedText oDCtheFixedText21;

    [XSharp.Internal.ClipperCallingConvention(new string[] { "dbselect" })]
    public virtual Usual NaplnUdaje(params Usual[] args)
    {
        // A missing first argument leaves dbSelect as NIL instead of raising an index error.
        Usual dbSelect = (args == null || args.Length < 1) ? Usual._NIL : args[0];

        // Text fields are cast to string and trimmed so padded column values do not reach the
        // controls.
        oDCpriezv.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._priezvisko));
        oDCsz_meno.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._meno));
        oDCsz_titul.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._titul));
        oDCrc.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._rc));
        oDCulicap.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._ulica));
        oDCcisulp.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._cisul));
        // obec and psc are assigned without a string cast or trim, so a numeric column stays
        // numeric; SqlCislo later writes these two controls back as unquoted numbers.
        oDCObecp.Value = RT.Send(dbSelect, "FIELDGET", FormSymbols._obec);
        oDCPscp.Value = RT.Send(dbSelect, "FIELDGET", FormSymbols._psc);
        oDCNazovp.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._nazov));
        oDCStatp.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._statt));
        oDCTelefp.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._telefon));
        oDCFaxp.Value = Core.AllTrim((string)RT.Send(dbSelect, "FIELDGET", FormSymbols._fax));

        // Returns the window itself.
        return new Usual((object)this);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual Usual OverCiZadany(params Usual[] args)
    {
        // False only when all twelve controls are empty; a single non-empty control gives true.
        // ZapisZastupcu uses the same test to choose between writing and deleting.
        if (RT.Empty(oDCpriezv.Value) && RT.Empty(oDCsz_meno.Value) && RT.Empty(oDCsz_titul.Value) && RT.Empty(oDCulicap.Value) && RT.Empty(oDCcisulp.Value) && RT.Empty(oDCObecp.Value) && RT.Empty(oDCPscp.Value) && RT.Empty(oDCNazovp.Value) && RT.Empty(oDCStatp.Value) && RT.Empty(oDCTelefp.Value) && RT.Empty(oDCFaxp.Value) && RT.Empty(oDCrc.Value))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override Usual PreValidate(params Usual[] args)
    {
        // Despite its name, this holds the trimmed street text used as the lookup key.
        string lcPSC = "";

        // Base validation runs before the street lookup.
        base.PreValidate();

        // The lookup runs only when the focus variable names the street or street number control,
        // compared in lower case.
        if (Core.Lower(Global.Functions.pFokusMenoDBFPrem) == "ulicap" || Core.Lower(Global.Functions.pFokusMenoDBFPrem) == "cisulp")
        {
            // Upper-cases the first character of the trimmed street and keeps the rest, e.g.
            // "hlavna " becomes "Hlavna".
            oDCulicap.CurrentText = Core.Upper(Core.SubStr3(Core.AllTrim((string)oDCulicap.CurrentText), 1, 1)) + Core.SubStr2(Core.AllTrim((string)oDCulicap.CurrentText), 2);
            lcPSC = Core.AllTrim((string)oDCulicap.CurrentText);

            // AScan gives a 1-based position or 0 when nothing matches, which is why the arrays
            // below are indexed with nxi - 1.
            uint nxi = RT.AScan(Global.Functions.A_CISULIC, lcPSC);
            if (nxi != 0)
            {
                // Spaces are removed before Val, so a psc string like "811 01" becomes the number
                // 81101.
                oDCPscp.Value = RT.Val(RT.StrTran(Global.Functions.A_PSC[(int)nxi - 1], " ", ""));
                // Shows element 1 of the matching entry in A_CISULIC1 as the post name.
                oDCNazovp.Value = ((XSharp.__Array)Global.Functions.A_CISULIC1[(int)nxi - 1])[1];

                // priradenie jednoznačného PSČ resp. čísla pošty
                if (nxi > 1 && nxi < RT.ALen(Global.Functions.A_CISULIC))
                {
                    // With C# 0-based indexing, [nxi] is the entry after the match and [nxi - 2]
                    // the one before it; e.g. nxi = 3 compares the 1-based positions 4 and 2. The
                    // guard above skips this check for a match at the first or last position.
                    if (Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)nxi], lcPSC) || Usual.__InexactEquals(Global.Functions.A_CISULIC[(int)nxi - 2], lcPSC))
                    {
                        // Only a message is shown; the psc and name taken from the first match
                        // stay in the controls.
                        UTILDZN.Functions.OZT(lcPSC, "Priradenie jednoznačného PSČ resp. čísla pošty nie je možné , chybné údaje je nutné opraviť manuálne");
                    }
                }
            }
        }

        return Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "ptmst" })]
    public virtual Usual ZapisZastupcu(params Usual[] args)
    {
        // ptmst is matched against the tmstevidpopl column to find the row belonging to this
        // record.
        Usual ptmst = (args == null || args.Length < 1) ? Usual._NIL : args[0];
        string lcSQL, lcCasTmst, lcTmst;
        bool llok;
        VO.SQLSelect loPoloz;

        lcSQL = "";
        lcCasTmst = "";
        lcTmst = "";

        // je nejake policko neprazdne
        if (!(RT.Empty(oDCpriezv.Value) && RT.Empty(oDCsz_meno.Value) && RT.Empty(oDCsz_titul.Value) && RT.Empty(oDCulicap.Value) && RT.Empty(oDCcisulp.Value) && RT.Empty(oDCObecp.Value) && RT.Empty(oDCPscp.Value) && RT.Empty(oDCNazovp.Value) && RT.Empty(oDCStatp.Value) && RT.Empty(oDCTelefp.Value) && RT.Empty(oDCFaxp.Value) && RT.Empty(oDCrc.Value)))
        {
            // llok true means at least one control has a value, which leads to insert or update;
            // false leads to delete or to nothing.
            llok = true;
        }
        else
        {
            llok = false;
        }

        // SqlText doubles single quotes so the key can sit inside the quoted literal.
        lcSQL = "select * from zastupca where tmstevidpopl='" + SqlText((string)ptmst) + "'";
        loPoloz = new VO.SQLSelect(lcSQL, new Usual((object)Global.Functions.oSpojenie1));
        loPoloz.Execute();
        // ak je nejaka chyba, tak to treba osetrit
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new Usual((object)loPoloz)))
        {
            // On a select error, a message is shown and nothing is written.
            UTILDZN.Functions.OZT(ptmst, "Chyba pri hľadaní zákonného zástupcu");
            return false; // odist
        }
        // BoF and EoF both true means the select returned no rows.
        if ((bool)loPoloz.BoF && (bool)loPoloz.EoF)
        {
            // nie je udaj v zaznamoch
            loPoloz.Close();
            // With no row and all controls empty, nothing is executed and the method still returns
            // true.
            if (llok)
            {
                // novy zapis
                lcCasTmst = (string)UTILDZN.Functions.ZistiTimeStamp();
                lcSQL = "insert into zastupca values ('" + lcCasTmst + "','" + SqlText((string)ptmst) + "',";
                lcSQL += "'" + SqlHodnota(oDCpriezv) + "',";
                lcSQL += "'" + SqlHodnota(oDCsz_meno) + "',";
                lcSQL += "'" + SqlHodnota(oDCsz_titul) + "',";
                lcSQL += "'" + SqlHodnota(oDCrc) + "',";
                lcSQL += "'" + SqlHodnota(oDCulicap) + "',";
                lcSQL += "'" + SqlHodnota(oDCcisulp) + "',";
                lcSQL += SqlCislo(oDCObecp) + ",";
                lcSQL += SqlCislo(oDCPscp) + ",";
                lcSQL += "'" + SqlHodnota(oDCNazovp) + "',";
                lcSQL += "'" + SqlHodnota(oDCStatp) + "',";
                lcSQL += "'" + SqlHodnota(oDCTelefp) + "',";
                lcSQL += "'" + SqlHodnota(oDCFaxp) + "')";
                if (!(bool)RT.Send(new Usual((object)Global.Functions.oShellOkno), "StmtExec", lcSQL))
                {
                    return false; // odist
                }
            }
        }
        else
        {
            // zmena udaja
            lcTmst = (string)loPoloz.FIELDGET(FormSymbols._tmst);
            // The existing row's own tmst is read before the cursor is closed; only the current
            // row's key is used.
            loPoloz.Close();
            if (llok)
            {
                // update udaja
                lcSQL = "update zastupca set ";
                lcSQL += "priezvisko='" + SqlHodnota(oDCpriezv) + "',";
                lcSQL += "meno='" + SqlHodnota(oDCsz_meno) + "',";
                lcSQL += "titul='" + SqlHodnota(oDCsz_titul) + "',";
                lcSQL += "rc='" + SqlHodnota(oDCrc) + "',";
                lcSQL += "ulica='" + SqlHodnota(oDCulicap) + "',";
                lcSQL += "cisul='" + SqlHodnota(oDCcisulp) + "',";
                lcSQL += "obec=" + SqlCislo(oDCObecp) + ",";
                lcSQL += "psc=" + SqlCislo(oDCPscp) + ",";
                lcSQL += "nazov='" + SqlHodnota(oDCNazovp) + "',";
                lcSQL += "statt='" + SqlHodnota(oDCStatp) + "',";
                lcSQL += "TELEFON='" + SqlHodnota(oDCTelefp) + "',";
                lcSQL += "FAX='" + SqlHodnota(oDCFaxp) + "'";
                lcSQL += " where tmst='" + SqlText(lcTmst) + "'";
                if (!(bool)RT.Send(new Usual((object)Global.Functions.oShellOkno), "StmtExec", lcSQL))
                {
                    return false; // odist
                }
            }
            else
            {
                // vymazanie záznamu
                lcSQL = "delete from zastupca where tmst='" + SqlText(lcTmst) + "'";
                // All controls empty with an existing row removes that row.
                if (!(bool)RT.Send(new Usual((object)Global.Functions.oShellOkno), "StmtExec", lcSQL))
                {
                    return false; // odist
                }
            }
        }
        // True also covers the case where nothing needed writing.
        return true;
    }

    private static string SqlText(string text)
    {
        // Null becomes an empty string; each quote is doubled, e.g. O'Neil becomes O''Neil.
        return text == null ? "" : text.Replace("'", "''");
    }

    private static string SqlHodnota(VO.Control control)
    {
        // NIL gives an empty string; otherwise the value is trimmed and escaped for a quoted SQL
        // literal.
        return RT.IsNil(control.Value) ? "" : SqlText(Core.AllTrim((string)control.Value));
    }

    private static string SqlCislo(VO.Control control)
    {
        // NIL gives "0" so the unquoted numeric slot is never empty; Str output is trimmed because
        // it is padded with leading spaces.
        return RT.IsNil(control.Value) ? "0" : Core.AllTrim(RT.Str(control.Value));
    }

    /// <summary>
    /// Each property reads or writes the window's field named by its symbol through FIELDGET and
    /// FIELDPUT. Apart from rc, these symbols differ from the ones NaplnUdaje reads from dbSelect,
    /// e.g. _cisulp here and _cisul there.
    /// </summary>
    public virtual Usual cisulp
    {
        get { return FIELDGET(FormSymbols._cisulp); }
        set { FIELDPUT(FormSymbols._cisulp, value); }
    }

    public virtual Usual Faxp
    {
        get { return FIELDGET(FormSymbols._faxp); }
        set { FIELDPUT(FormSymbols._faxp, value); }
    }

    public virtual Usual Nazovp
    {
        get { return FIELDGET(FormSymbols._nazovp); }
        set { FIELDPUT(FormSymbols._nazovp, value); }
    }

    public virtual Usual Obecp
    {
        get { return FIELDGET(FormSymbols._obecp); }
        set { FIELDPUT(FormSymbols._obecp, value); }
    }

    public virtual Usual priezv
    {
        get { return FIELDGET(FormSymbols._priezv); }
        set { FIELDPUT(FormSymbols._priezv, value); }
    }

    public virtual Usual Pscp
    {
        get { return FIELDGET(FormSymbols._pscp); }
        set { FIELDPUT(FormSymbols._pscp, value); }
    }

    public virtual Usual rc
    {
        get { return FIELDGET(FormSymbols._rc); }
        set { FIELDPUT(FormSymbols._rc, value); }
    }

    public virtual Usual Statp
    {
        get { return FIELDGET(FormSymbols._statp); }
        set { FIELDPUT(FormSymbols._statp, value); }
    }

    public virtual Usual sz_meno
    {
        get { return FIELDGET(FormSymbols._sz_meno); }
        set { FIELDPUT(FormSymbols._sz_meno, value); }
    }

    public virtual Usual sz_titul
    {
        get { return FIELDGET(FormSymbols._sz_titul); }
        set { FIELDPUT(FormSymbols._sz_titul, value); }
    }

    public virtual Usual Telefp
    {
        get { return FIELDGET(FormSymbols._telefp); }
        set { FIELDPUT(FormSymbols._telefp, value); }
    }

    public virtual Usual ulicap
    {
        get { return FIELDGET(FormSymbols._ulicap); }
        set { FIELDPUT(FormSymbols._ulicap, value); }
    }
}
