/*
 * Looks up a taxpayer in the evidpopl table from the birth number or the name and address fields
 * on the form. It then shows a matching record, files it into the current register, or opens a
 * ZoznamPopl list so the user can pick one. HladajPreRCaPriezvisko runs this lookup, then
 * HladajEvidObyv, then HladajCentralAdress, and stops at the first that returns a final status.
 * The methods share Glob.G_RODCIS1 and Glob.G_PRIEZV and hide Glob.oInfoOkno when they finish
 * early. NaplnStatt fills the two country lists from CTKrajina.
 */
using XSharp;
using VO;
using CoreFn = XSharp.Core.Functions;
using RtFn = XSharp.RT.Functions;
using Glob = Global.Functions;
using Util = Utilities.Functions;

/// <summary>
/// The WinEdit class.
/// </summary>
public partial class WinEdit : VO.DataWindow
{
    /// <summary>
    /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, for
    /// example O'Brien becomes O''Brien; null gives an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// The HladajEvidPoplNovyPoplatnik routine.
    /// </summary>
    public virtual __Usual HladajEvidPoplNovyPoplatnik(params __Usual[] args)
    {
        // The optional first argument changes what happens on a hit: the value "novy" makes a
        // found record display and return "return" instead of "found".
        __Usual podkial = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        string StrSql;
        string cspravne;
        string cStrSqlGDPR;
        string cRC;
        string cStrSql;
        string cRetVal;
        ZoznamPopl o;
        SQLSelect oSelect;
        bool lFound;
        bool lPrav;
        int nRodCis;
        int nPocet;
        int nRozo = 0;

        StrSql = "";
        cspravne = "";
        cStrSqlGDPR = "";
        cRC = "";
        cStrSql = "";
        cRetVal = "";

        if (podkial.IsNil)
        {
            podkial = "";
        }

        cspravne = "";

        // When Glob.G_DAP_GDPR contains "rcico", the rc column is passed through the Crypt
        // function in the Glob.GCryptZdroj database. The result is selected as RC and is also what
        // the WHERE clause compares.
        if (CoreFn.At("rcico", Glob.G_DAP_GDPR) != 0)
        {
            StrSql = "select [" + Glob.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) as RC,* from evidpopl where ";
        }
        else
        {
            StrSql = "select * from evidpopl where ";
        }
        // The birth-number path is taken only when the field holds more than a lone "/". Otherwise
        // the search falls back to surname, name, title and street.
        if (CoreFn.AllTrim((string)BirthNumberEdit.CurrentText).Length > 0 && CoreFn.AllTrim((string)BirthNumberEdit.CurrentText) != "/")
        {
            if (CoreFn.At("rcico", Glob.G_DAP_GDPR) != 0)
            {
                StrSql = StrSql + "[" + Glob.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) = '" + SqlText(CoreFn.AllTrim((string)BirthNumberEdit.CurrentText)) + "'";
            }
            else
            {
                StrSql = StrSql + "rc = '" + SqlText(CoreFn.AllTrim((string)BirthNumberEdit.CurrentText)) + "'";
            }
            // A non-empty cspravne marks a birth-number search, and this later decides whether a
            // counted match is displayed.
            cspravne = CoreFn.AllTrim((string)BirthNumberEdit.CurrentText);
            if (!(bool)oDCprav.Value)
            {
                StrSql = StrSql + " and foico = " + CoreFn.AllTrim(RtFn.Str(oDCFOico.Value));
            }
        }
        else
        {
            // Builds prefix LIKE conditions, but the query actually executed turns them into exact
            // matches. An empty surname therefore becomes priezvisko = '' there.
            StrSql = StrSql + "priezvisko LIKE '";
            StrSql = StrSql + SqlText(CoreFn.AllTrim((string)oDCPriezvisko.CurrentText)) + "%";
            StrSql = StrSql + "'";
            if (!(bool)oDCprav.Value)
            {
                if (CoreFn.AllTrim((string)oDCMeno.CurrentText).Length != 0)
                {
                    StrSql = StrSql + " AND rtrim(ltrim(meno)) LIKE '";
                    StrSql = StrSql + SqlText(CoreFn.AllTrim((string)oDCMeno.CurrentText)) + "%";
                    StrSql = StrSql + "'";
                }
                if (CoreFn.AllTrim((string)oDCtitul.CurrentText).Length != 0)
                {
                    StrSql = StrSql + " AND titul LIKE '";
                    StrSql = StrSql + SqlText(CoreFn.AllTrim((string)oDCtitul.CurrentText)) + "%";
                    StrSql = StrSql + "'";
                }
                if (oDCFOico.Value > 0)
                {
                    StrSql = StrSql + " AND foico=";
                    StrSql = StrSql + CoreFn.AllTrim(RtFn.Str(oDCFOico.Value));
                }
            }
            if (CoreFn.AllTrim((string)oDCulica.CurrentText).Length != 0)
            {
                StrSql = StrSql + " AND ulica LIKE '";
                // Street and house number are joined with a space, so "Main" and "5" give LIKE
                // 'Main 5%'. An empty number gives 'Main %'.
                StrSql = StrSql + SqlText(CoreFn.AllTrim((string)oDCulica.CurrentText)) + " " + SqlText(CoreFn.AllTrim((string)oDCcisul.CurrentText)) + "%'";
            }
            // Adds an exact filing-date filter only under this one version and format setting.
            if (Glob.G_VERSION == "Dralatix" && __Usual.__InexactEquals(Glob.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP1"))
            {
                StrSql = StrSql + " AND datum_podania='" + SqlText(CoreFn.AllTrim((string)oDCdatum_podania.CurrentText)) + "'";
            }
        }
        // The prav filter is appended in every path, so both the birth-number and the name
        // searches end with it.
        if ((bool)oDCprav.Value)
        {
            StrSql = StrSql + " AND prav='.T.'";
        }
        else
        {
            StrSql = StrSql + " AND prav='.F.'";
        }
        // Replaces every LIKE with = and removes every %, so 'Nov%' is compared as = 'Nov'. StrSql
        // keeps the prefix form for the list window.
        cStrSqlGDPR = RtFn.StrTran(StrSql, "LIKE", "=");
        cStrSqlGDPR = RtFn.StrTran(cStrSqlGDPR, "%", "");

        oSelect = new SQLSelect(cStrSqlGDPR, Glob.oSpojenie1);
        oSelect.Execute();
        // On a query error the lookup ends with "return", which the caller treats as final.
        if (!(bool)Util.ShowSelError_xide(false, false, oSelect))
        {
            Glob.oInfoOkno.Hide();
            return "return";
        }

        // A set that is at both EoF and BoF has no rows.
        if ((bool)oSelect.EoF && (bool)oSelect.BoF)
        {
            lFound = false;
        }
        else
        {
            lFound = true;
            while (!(bool)oSelect.EoF)
            {
                nRodCis = (int)oSelect.FIELDGET(new __Symbol("RODCIS"));
                // From year 2013, when G_DANZNEHN is set and G_ROZDEL is positive, the count in
                // G_DBESKRATKA is also limited to the current rozdel.
                if (RtFn.Val(Glob.G_ROK) >= 2013 && Glob.G_DANZNEHN && Glob.G_ROZDEL > 0)
                {
                    nPocet = (int)Util.SelectPocet(Glob.G_DBESKRATKA, "rodcis=" + CoreFn.AllTrim(RtFn.Str(nRodCis)) + " and " + Glob.G_KSPodmienka + " and rozdel=" + CoreFn.AllTrim(RtFn.Str(Glob.G_ROZDEL)));
                }
                else
                {
                    nPocet = (int)Util.SelectPocet(Glob.G_DBESKRATKA, "rodcis=" + CoreFn.AllTrim(RtFn.Str(nRodCis)) + " and " + Glob.G_KSPodmienka);
                }
                if (nPocet > 0)
                {
                    // nRozo is read without the rozdel filter, so it reflects the record's own
                    // split value for the comparison below.
                    nRozo = (int)Util.SelectValueNumeric(Glob.G_DBESKRATKA, "rozdel", "rodcis=" + CoreFn.AllTrim(RtFn.Str(nRodCis)) + " and " + Glob.G_KSPodmienka);
                }
                // The first counted record decides the result. It is "tvoja" when its rozdel
                // matches G_ROZDEL, or when G_DANZNEHN is off and G_ROZDEL is 0; otherwise it is
                // "DZN". For example, G_DANZNEHN off with G_ROZDEL 0 always gives "tvoja".
                if (nPocet > 0)
                {
                    if (Glob.G_DANZNEHN)
                    {
                        if (nRozo == Glob.G_ROZDEL)
                        {
                            cRetVal = "tvoja";
                        }
                        else
                        {
                            cRetVal = "DZN";
                        }
                    }
                    else if (Glob.G_ROZDEL == 0 || nRozo == Glob.G_ROZDEL)
                    {
                        cRetVal = "tvoja";
                    }
                    else
                    {
                        cRetVal = "DZN";
                    }
                    // Outside "novy" mode the record is shown only for a birth-number search, but
                    // either way the method returns "found".
                    if (__Usual.__InexactEquals(podkial, "novy"))
                    {
                        this.NasielZobraz(oSelect, cRetVal);
                        oSelect.Close();
                        return "return";
                    }
                    else if (!RtFn.Empty(cspravne))
                    {
                        this.NasielZobraz(oSelect, cRetVal);
                        oSelect.Close();
                    }
                    return "found";
                }

                // Reached only for a row with no count. When it is the only row, it is displayed
                // and filed from the overall register. nRozo is still 0 here.
                if (oSelect.RecCount == 1)
                {
                    // If NasielZobraz returns false, P_EvidPopl is cleared and the lookup stops.
                    if (!(bool)this.NasielZobraz(oSelect, "celkom"))
                    {
                        P_EvidPopl = false;
                        return "return";
                    }
                    Glob.G_RODCIS1 = (int)oSelect.FIELDGET(new __Symbol("RODCIS"));
                    Glob.G_PRIEZV = CoreFn.AllTrim((string)oSelect.FIELDGET(new __Symbol("PRIEZVISKO")));
                    cRC = CoreFn.AllTrim((string)oSelect.FIELDGET(new __Symbol("RC")));
                    lPrav = __Usual.__InexactEquals(oSelect.FIELDGET(new __Symbol("PRAV")), ".T.");
                    this.ZaradZCelkovejEvidencie(cRC, lPrav, nRozo);
                    oSelect.Close();
                    return "Zaraď z celkovej evidencie";
                }
                oSelect.Skip();
            }
        }

        // Reached when nothing matched exactly, or several rows matched and none had a count.
        // G_RODCIS1 is zeroed so a later positive value means a selection was made in the list.
        oSelect.Close();
        Glob.G_RODCIS1 = 0;
        o = new ZoznamPopl(Glob.oShellOkno, "evidpopl");
        // The list receives the LIKE form of the query, so it shows prefix matches. If it cannot
        // be filled, it is closed and "go" lets the caller try the next source.
        if ((bool)o.PridajListBoxyPopl(StrSql))
        {
            o.Origin = new Point(5, 20);
            o.Show();
            // A positive G_RODCIS1 after the list closes means a record was chosen. That record is
            // reloaded by rodcis with the same rc decryption rule.
            if (Glob.G_RODCIS1 > 0)
            {
                if (CoreFn.At("rcico", Glob.G_DAP_GDPR) != 0)
                {
                    cStrSql = "select [" + Glob.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) as RC,* from evidpopl where rodcis=" + CoreFn.AllTrim(RtFn.Str(Glob.G_RODCIS1));
                }
                else
                {
                    cStrSql = "select * from evidpopl where rodcis=" + CoreFn.AllTrim(RtFn.Str(Glob.G_RODCIS1));
                }
                oSelect = new SQLSelect(cStrSql, Glob.oSpojenie1);
                oSelect.Execute();
                if (!(bool)Util.ShowSelError_xide(false, false, oSelect))
                {
                    Glob.oInfoOkno.Hide();
                    return "return";
                }
                if (!(bool)this.NasielZobraz(oSelect, "celkom"))
                {
                    P_EvidPopl = false;
                    return "go";
                }
                Glob.G_PRIEZV = CoreFn.AllTrim((string)oSelect.FIELDGET(new __Symbol("PRIEZVISKO")));
                cRC = CoreFn.AllTrim((string)oSelect.FIELDGET(new __Symbol("RC")));
                lPrav = __Usual.__InexactEquals(oSelect.FIELDGET(new __Symbol("PRAV")), ".T.");
                // The split value comes from the column named in G_ROZDEL_PRISTUP, or 0 when that
                // setting is empty.
                nRozo = RtFn.Empty(Glob.G_ROZDEL_PRISTUP) ? 0 : (int)oSelect.FIELDGET(Glob.G_ROZDEL_PRISTUP);
                this.ZaradZCelkovejEvidencie(cRC, lPrav, nRozo);
                oSelect.Close();
                return "Zaraď z celkovej evidencie";
            }
            else if (!lFound)
            {
                return "go";
            }
            else
            {
                return "return";
            }
        }
        else
        {
            o.EndDialog(true);
            return "go";
        }
    }

    /// <summary>
    /// The HladajPreRCaPriezvisko routine.
    /// </summary>
    public virtual __Usual HladajPreRCaPriezvisko(params __Usual[] args)
    {
        string cRetVal = "";
        // Each stage returns a status. "return", "found" and "Zaraď z celkovej evidencie" end the
        // chain after hiding the info window, and any other value moves on to the next source.
        cRetVal = (string)HladajEvidPoplNovyPoplatnik();
        if (cRetVal == "return" || cRetVal == "found" ||
            cRetVal == "Zaraď z celkovej evidencie")
        {
            Glob.oInfoOkno.Hide();
            return cRetVal;
        }
        cRetVal = (string)HladajEvidObyv();
        if (cRetVal == "return" || cRetVal == "found" ||
            cRetVal == "Zaraď z celkovej evidencie")
        {
            Glob.oInfoOkno.Hide();
            return cRetVal;
        }
        cRetVal = (string)HladajCentralAdress();
        if (cRetVal == "return" || cRetVal == "found" ||
            cRetVal == "Zaraď z celkovej evidencie")
        {
            Glob.oInfoOkno.Hide();
            return cRetVal;
        }
        // An empty string means none of the three sources gave a final status.
        return "";
    }

    /// <summary>
    /// The NaplnStatt routine.
    /// </summary>
    public virtual __Usual NaplnStatt(params __Usual[] args)
    {
        string cSQL;
        SQLSelect oStat;

        // Country descriptions are read in alphabetical order.
        cSQL = "select Krajina_popis from CTKrajina order by Krajina_popis";
        oStat = new SQLSelect(cSQL, Glob.oSpojenie1);
        oStat.Execute();
        if (!(bool)Util.ShowSelError_xide(false, false, oStat))
        {
            // On a query error, neither list gets any item.
            return __Usual._NIL;
        }
        if ((bool)oStat.EoF && (bool)oStat.BoF)
        {
            // With an empty table only oDCstatt gets "Slovensko", and oDCf_stat stays unchanged.
            oDCstatt.AddItem("Slovensko");
        }
        else
        {
            // "Slovensko" is placed first in both lists, ahead of the sorted table rows, which can
            // also contain it.
            oDCstatt.AddItem("Slovensko");
            oDCf_stat.AddItem("Slovensko");
            while (!(bool)oStat.EoF)
            {
                oDCstatt.AddItem(oStat.FIELDGET(new __Symbol("KRAJINA_POPIS")));
                oDCf_stat.AddItem(oStat.FIELDGET(new __Symbol("KRAJINA_POPIS")));
                oStat.Skip();
            }
            oStat.Close();
        }
        return __Usual._NIL;
    }
}
