/*
 * Saves two optional side records from this window's edit controls: an email and personal-details
 * row keyed by the passed timestamp, and a billing-address row keyed by a numeric id plus a global
 * condition. Each save method first decides whether the relevant controls hold any data, then
 * queries for an existing row, and then inserts, updates or deletes through a StmtExec message
 * sent to the global shell window. Text values are trimmed, have single quotes doubled by
 * EscapeSql, and are concatenated into the SQL. Each method returns false after a reported query
 * error or a failed statement, and true otherwise.
 */
using System;
using XSharp;
using Data = XSharp.__Usual;
using RTFunctions = XSharp.RT.Functions;
using CoreFunctions = XSharp.Core.Functions;
using UtilFunctions = Utilities.Functions;

public partial class WinEdit : VO.DataWindow
{
    /// <summary>
    /// Uses the Clipper calling convention, so the timestamp arrives as the first element of the
    /// params array; if no argument is passed, it becomes NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "ptmst" })]
    public virtual Data ZapisEmail(params Data[] f)
    {
        Data tmst = (f == null || f.Length < 1) ? Data._NIL : f[0];
        VO.SQLSelect oSQLSelect;
        string c;
        bool l_Edit;

        // l_Edit is false only when all seven controls are empty. In that case no row is inserted,
        // and an existing row is deleted.
        if (RTFunctions.Empty(oDCemail.Value) &&
            RTFunctions.Empty(oDCrodnePriezvisko.Value) &&
            RTFunctions.Empty(oDCcisloOP.Value) && RTFunctions.Empty(oDCplatnostOP.Value) &&
            RTFunctions.Empty(oDCrodinnyStav.Value) && RTFunctions.Empty(oDCmiestoNarodenia.Value) &&
            RTFunctions.Empty(oDCstatnaPrislusnost.Value))
        {
            l_Edit = false;
        }
        else
        {
            l_Edit = true;
        }
        c = (string)("select * from email where tmst='" + EscapeSql((string)tmst) + "'");
        oSQLSelect = new VO.SQLSelect(c, Global.Functions.oSpojenie1);
        oSQLSelect.Execute();
        // A false result from ShowSelError_xide means the select failed; the timestamp is reported
        // through OZT before the method returns false.
        if (!(bool)UtilFunctions.ShowSelError_xide(false, false, oSQLSelect))
        {
            UtilFunctions.OZT(tmst, "Chyba pri hľadaní emailu");
            return false;
        }

        // BoF and EoF both true means the select returned no row for this timestamp.
        if ((bool)oSQLSelect.BoF && (bool)oSQLSelect.EoF)
        {
            oSQLSelect.Close();
            if (l_Edit)
            {
                // The insert has no column list, so its values must match the email table's column
                // order: the timestamp, then the seven fields in the order they are written here.
                c = (string)("insert into email values ('" + EscapeSql((string)tmst) + "',");
                c = c + "'" + (RTFunctions.IsNil(oDCemail.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCemail.Value))) + "',";
                c = c + "'" + (RTFunctions.IsNil(oDCrodnePriezvisko.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCrodnePriezvisko.Value))) + "',";
                c = c + "'" + (RTFunctions.IsNil(oDCcisloOP.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCcisloOP.Value))) + "',";
                // The validity date is written with DToC and trimmed; unlike the text fields, it
                // is not passed through EscapeSql.
                c = c + "'" + (RTFunctions.IsNil(oDCplatnostOP.Value) ? "" : CoreFunctions.AllTrim(RTFunctions.DToC((XSharp.__Date)oDCplatnostOP.Value))) + "',";
                c = c + "'" + (RTFunctions.IsNil(oDCrodinnyStav.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCrodinnyStav.Value))) + "',";
                c = c + "'" + (RTFunctions.IsNil(oDCmiestoNarodenia.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCmiestoNarodenia.Value))) + "',";
                c = c + "'" + (RTFunctions.IsNil(oDCstatnaPrislusnost.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCstatnaPrislusnost.Value)));
                c = c + "')";
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
        }
        else
        {
            oSQLSelect.Close();
            if (l_Edit)
            {
                c = "update email set ";
                c = c + "email='" + (RTFunctions.IsNil(oDCemail.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCemail.Value))) + "'";
                c = c + ",rodnePriezvisko='" + (RTFunctions.IsNil(oDCrodnePriezvisko.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCrodnePriezvisko.Value))) + "'";
                c = c + ",cisloOP='" + (RTFunctions.IsNil(oDCcisloOP.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCcisloOP.Value))) + "'";
                // Here the update reads the control's CurrentText instead of Value. If the first
                // character sorts ordinally at or after "0", the trimmed text is stored; otherwise
                // ten spaces are stored. For example, text that starts with a space sorts below
                // "0" and becomes ten spaces.
                c = c + ",platnostOP='" + (string.CompareOrdinal(RTFunctions.SubStr(oDCplatnostOP.CurrentText, 1, 1), "0") >= 0 ? EscapeSql(CoreFunctions.AllTrim((string)oDCplatnostOP.CurrentText)) : CoreFunctions.Space(10)) + "'";
                c = c + ",rodinnyStav='" + (RTFunctions.IsNil(oDCrodinnyStav.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCrodinnyStav.Value))) + "'";
                c = c + ",miestoNarodenia='" + (RTFunctions.IsNil(oDCmiestoNarodenia.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCmiestoNarodenia.Value))) + "'";
                c = c + ",statnaPrislusnost='" + (RTFunctions.IsNil(oDCstatnaPrislusnost.Value) ? "" : EscapeSql(CoreFunctions.AllTrim((string)oDCstatnaPrislusnost.Value))) + "'";
                c = (string)(c + " where tmst='" + EscapeSql((string)tmst) + "'");
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
            else
            {
                // A row exists but every control was cleared, so the row is removed.
                c = (string)("delete from email where tmst='" + EscapeSql((string)tmst) + "'");
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
        }
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "lrodcis" })]
    public virtual Data ZapisFaktAdresa(params Data[] f)
    {
        // The id is later formatted with Str, trimmed, and placed unquoted in the SQL as a number.
        Data rodcis = (f == null || f.Length < 1) ? Data._NIL : f[0];
        VO.SQLSelect oSQLSelect;
        string c;
        string tmst;
        bool l_Edit;
        bool l_fakt_stat;

        // When the global billing-address flag is off, nothing is saved and the method still
        // reports success.
        if (!Global.Functions.G_FAKT_ADRESA)
        {
            return true;
        }

        // Only the name, street, postal code and city controls decide l_Edit; the house number and
        // state controls are not checked.
        if (RTFunctions.Empty(oDCf_meno.Value) && RTFunctions.Empty(oDCf_ulica.Value) &&
            RTFunctions.Empty(PostalCodeEdit2.Value) && RTFunctions.Empty(oDCf_mesto.Value))
        {
            l_Edit = false;
        }
        else
        {
            l_Edit = true;
        }

        c = "select * from fakt_adresa where rodcis=" + CoreFunctions.AllTrim(RTFunctions.Str(rodcis));
        // The global condition is appended with "and", so it must be a valid SQL boolean
        // expression.
        c = c + " and " + Global.Functions.G_KSPodmienka;
        oSQLSelect = new VO.SQLSelect(c, Global.Functions.oSpojenie1);
        oSQLSelect.Execute();
        if (!(bool)UtilFunctions.ShowSelError_xide(false, false, oSQLSelect))
        {
            UtilFunctions.OZT(CoreFunctions.AllTrim(RTFunctions.Str(rodcis)) + "/" + Global.Functions.G_INDKS[0], "Chyba pri hľadaní fakturačnej adresy");
            return false;
        }

        // The table may or may not have an F_STAT column. Its presence in the result set decides
        // whether the insert and update also write the state value.
        if (!RTFunctions.IsNil(oSQLSelect.FieldInfo(1, "F_STAT")))
        {
            l_fakt_stat = true;
        }
        else
        {
            l_fakt_stat = false;
        }

        if ((bool)oSQLSelect.BoF && (bool)oSQLSelect.EoF)
        {
            oSQLSelect.Close();
            if (l_Edit)
            {
                // A new row gets a fresh timestamp as its key. The street and house number are
                // stored together in one column, joined by a single space, and are followed by a
                // literal 0 and the global G_ID_MCASTI value.
                tmst = (string)UtilFunctions.ZistiTimeStamp();
                c = "insert into fakt_adresa values ('" + tmst + "'," +
                    CoreFunctions.AllTrim(RTFunctions.Str(rodcis)) + ",'" + Global.Functions.G_KSYMBOL + "','" +
                    EscapeSql(CoreFunctions.AllTrim((string)oDCf_meno.Value)) + "','" +
                    EscapeSql(CoreFunctions.AllTrim((string)oDCf_ulica.Value)) + " " + EscapeSql(CoreFunctions.AllTrim((string)oDCf_cisul.Value)) + "','" +
                    EscapeSql(CoreFunctions.AllTrim((string)PostalCodeEdit2.Value)) + "','" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_mesto.Value)) + "',0," +
                    CoreFunctions.AllTrim(RTFunctions.Str(Global.Functions.G_ID_MCASTI));
                if (l_fakt_stat)
                {
                    c += ",'" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_stat.Value)) + "'";
                }

                c += ")";
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
        }
        else
        {
            // The existing row's timestamp is read before Close, because it becomes the key for
            // the following update or delete.
            tmst = (string)oSQLSelect.FIELDGET(FormSymbols._tmst);
            oSQLSelect.Close();
            if (l_Edit)
            {
                c = "update fakt_adresa set " +
                    "meno='" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_meno.Value)) + "'," +
                    "ulica='" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_ulica.Value)) + " " + EscapeSql(CoreFunctions.AllTrim((string)oDCf_cisul.Value)) + "'," +
                    "psc='" + EscapeSql(CoreFunctions.AllTrim((string)PostalCodeEdit2.Value)) + "'," +
                    "mesto='" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_mesto.Value)) + "' ";

                if (l_fakt_stat)
                {
                    c += ",f_stat='" + EscapeSql(CoreFunctions.AllTrim((string)oDCf_stat.Value)) + "' ";
                }

                c += " where tmst='" + tmst + "'";
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
            else
            {
                // A row exists but the checked address controls are all empty, so the stored
                // address is deleted.
                c = "delete from fakt_adresa where tmst='" + tmst + "'";
                if (!(bool)RTFunctions.Send(Global.Functions.oShellOkno, "StmtExec", c))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Doubles every single quote so a value stays inside its SQL string literal; for example,
    /// O'Neil becomes O''Neil. A null value is returned unchanged.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }
}
