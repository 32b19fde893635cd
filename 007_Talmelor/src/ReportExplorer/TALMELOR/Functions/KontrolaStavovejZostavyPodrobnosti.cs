/*
 * Checks a tax-assessment status report by comparing, for each rodcis, sums from payment, document
 * or format tables with the totals stored in the G_VYMERC table.
 * KontrolaStavovejZostavyPodrobnosti picks the source query from pDruh and walks its grouped rows.
 * For each row it asks SelectValueNumeric for the matching G_VYMERC sum. Rodcis values whose
 * two-decimal figures differ are appended to the caller's aKontrolaRodcis and aKontrolaPopis
 * arrays, and in the "uhradene" and "penale" checks also to the lPUB_OZN text, which the finally
 * block copies back into the ninth argument. EscapeSqlLiteral quotes the string values spliced
 * into SQL literals.
 */
using XSharp;

using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "aKontrolaRodcis", "aKontrolaPopis", "ppodmienka", "lks", "ldatumdo", "lZdrojPredpisu", "lmenodatumu", "lPUB_OZN" })]
        public static __Usual KontrolaStavovejZostavyPodrobnosti(params __Usual[] x)
        {
            // Arguments arrive positionally in x; a null or short array leaves the missing
            // parameters NIL, so callers may omit trailing ones.
            int pcount = x == null ? 0 : x.Length;
            __Usual pDruh = __Usual._NIL, aKontrolaRodcis = __Usual._NIL, aKontrolaPopis = __Usual._NIL, ppodmienka = __Usual._NIL, lks = __Usual._NIL;
            __Usual ldatumdo = __Usual._NIL, lZdrojPredpisu = __Usual._NIL, lmenodatumu = __Usual._NIL, lPUB_OZN = __Usual._NIL;
            if (pcount >= 1)
                pDruh = x[0];
            if (pcount >= 2)
                aKontrolaRodcis = x[1];
            if (pcount >= 3)
                aKontrolaPopis = x[2];
            if (pcount >= 4)
                ppodmienka = x[3];
            if (pcount >= 5)
                lks = x[4];
            if (pcount >= 6)
                ldatumdo = x[5];
            if (pcount >= 7)
                lZdrojPredpisu = x[6];
            if (pcount >= 8)
                lmenodatumu = x[7];
            if (pcount >= 9)
                lPUB_OZN = x[8];

            string lsql = "", lq1 = "";
            int rodcis;
            // suma holds the source-table total and luhrdat the G_VYMERC total for the current
            // rodcis; they are compared only after formatting to two decimals.
            __Float suma, luhrdat;
            try
            {
                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaDzn2013", "KOntrolaStavovejZostavy", "KontrolaStavovejZostavyPodrobnosti");

                // Shared filter for the doklady queries: year G_ROK, druhpredpisu other than '9',
                // a non-empty datum on or before ldatumdo, matching ks, and rodcis from the
                // EvidStmt subquery. Style 103 reads both dates as dd/mm/yyyy, so ldatumdo must
                // have that form.
                lq1 = "a_rok='" + Global.Functions.G_ROK + "' and druhpredpisu<>'9'";
                lq1 = (string)((__Usual)lq1 + (" and len(datum)>0 and convert(datetime,datum,103)<=convert(datetime,'" + EscapeSqlLiteral(ldatumdo) + "',103)"));
                lq1 = (string)((__Usual)lq1 + (" and ks='" + EscapeSqlLiteral(lks) + "'" + " and rodcis in (" + Global.Functions.EvidStmt + ")"));

                // For payments, ppodmienka is inserted verbatim as the whole WHERE condition, so
                // it must be a complete SQL predicate; only rodcis with nonzero UHRADENE in
                // G_VYMERC are kept.
                if (__Usual.__InexactEquals(pDruh, "uhradene"))
                {
                    // SUMA UHRADENE
                    lsql = (string)("select rodcis,sum(suma) as suma from " + Global.Functions.G_DBUHRADY + " where " + ppodmienka);
                    lsql = lsql + " and rodcis in (select rodcis from " + Global.Functions.G_VYMERC + " where UHRADENE<>0)";
                    lsql = lsql + " group by rodcis";
                    VO.SQLSelect oq = new VO.SQLSelect(lsql, new __Usual((object)Global.Functions.oSpojenie1));
                    oq.Execute();
                    // When the select reports an error the check stops with NIL, and the finally
                    // block still writes lPUB_OZN back.
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oq)))
                        return __Usual._NIL;
                    while (!(bool)oq.EoF)
                    {
                        rodcis = (int)oq.FIELDGET(FieldNames._rodcis);
                        suma = (__Float)oq.FIELDGET(FieldNames._suma);
                        luhrdat = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(uhradene) as uhradene", "rodcis=" + AllTrim(Str(rodcis)));
                        // Comparing Str(...,12,2) strings compares values rounded to two decimals.
                        // For example, 10.004 and 10.00 both give "10.00" and count as equal,
                        // while 10.01 against 10.00 is reported.
                        if (Str(suma, 12, 2) != Str(luhrdat, 12, 2))
                        {
                            AAdd((__Array)aKontrolaRodcis, oq.FIELDGET(FieldNames._rodcis));
                            AAdd((__Array)aKontrolaPopis, "suma úhrady " + Str(suma, 12, 2) + " sa nerovná sume vo výmere " + Str(luhrdat, 12, 2));
                            // Each mismatch adds one CRLF-terminated line "VS:<rodcis>  Suma
                            // úhrady ..." to lPUB_OZN, which reaches the caller only through x[8].
                            lPUB_OZN = lPUB_OZN + ("VS:" + AllTrim(Str(oq.FIELDGET(FieldNames._rodcis)))) + ("  Suma úhrady " + Str(suma, 12, 2) + " sa nerovná sume úhrad vo výmere " + Str(luhrdat, 12, 2) + "\r\n");
                        }
                        oq.Skip();
                    }
                    oq.Close();
                }
                else if (__Usual.__InexactEquals(pDruh, "predpis"))
                {
                    // SUMA PREDPISU podľa zdroja predpisu
                    if (__Usual.__InexactEquals(lZdrojPredpisu, "format"))
                    {
                        // For this G_VERSION with a JASLE or OPATRUJ format, rows are filtered by
                        // rodcis1 equal to characters 4–5 of ldatumdo. In dd/mm/yyyy that is the
                        // month, so "31/05/2013" gives 05, inserted without quotes.
                        if (Global.Functions.G_VERSION == "Nové Mesto" && (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "JASLE") || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "OPATRUJ")))
                        {
                            lsql = (string)("select rodcis,sum(p_dan) as sumadokl from " + Global.Functions.G_FORMAT[0]);
                            lsql = lsql + " where rodcis1=" + XSharp.RT.Functions.SubStr(ldatumdo, 4, 2);
                            lsql = lsql + " group by rodcis";
                        }
                        else
                        {
                            lsql = (string)("select rodcis,sum(p_dan) as sumadokl from " + Global.Functions.G_FORMAT[0]);
                            // lmenodatumu names the date column of the format table and is
                            // inserted as it stands; only ldatumdo passes through
                            // EscapeSqlLiteral.
                            lsql = (string)((__Usual)lsql + (" where convert(datetime," + lmenodatumu + ",103)<=convert(datetime,'" + EscapeSqlLiteral(ldatumdo) + "',103)"));
                            lsql = lsql + " group by rodcis";
                        }
                    }
                    else if (__Usual.__InexactEquals(lZdrojPredpisu, "splatky"))
                    {
                        // The splatky source has no detail check, so the user gets a notice and
                        // nothing is added to the arrays.
                        UtilityFunctions.Functions.OZT("Upozornenie", "Pred zdroj predpisu=splatky nie sú podrobnosti");
                        return __Usual._NIL;
                    }
                    else if (__Usual.__InexactEquals(lZdrojPredpisu, "doklady"))
                    {
                        // From 2013 on, with G_DANZNEHN set, G_ROZDEL picks the summed doklady
                        // column. Value 2 sums byty+stavby+pozemky, cut to cents per row by
                        // floor(x*100)/100; 31 sums pes, 23 autpred, 24 autnevyh, and any other
                        // value sumadokl.
                        if (Global.Functions.G_DANZNEHN && Val(Global.Functions.G_ROK) >= 2013)
                        {
                            lsql = "select rodcis";
                            if (Global.Functions.G_ROZDEL == 2)
                                lsql = lsql + ",sum(floor((byty+stavby+pozemky)*100)/100) as sumadokl";
                            else if (Global.Functions.G_ROZDEL == 31)
                                lsql = lsql + ",sum(pes) as sumadokl";
                            else if (Global.Functions.G_ROZDEL == 23)
                                lsql = lsql + ",sum(autpred) as sumadokl";
                            else if (Global.Functions.G_ROZDEL == 24)
                                lsql = lsql + ",sum(autnevyh) as sumadokl ";
                            else
                                lsql = lsql + ",sum(sumadokl) as sumadokl";
                            // Only druhpredpisu '6' documents are summed here, to be matched
                            // against sum(dan) in G_VYMERC; the penale branch uses '7' instead.
                            lsql = lsql + " from doklady where " + lq1 + " and druhpredpisu='6' group by rodcis";
                        }
                        else
                        {
                            lsql = "select rodcis,sum(sumadokl) as sumadokl from doklady where " + lq1 + " and druhpredpisu='6' group by rodcis";
                        }
                    }
                    VO.SQLSelect oq = new VO.SQLSelect(lsql, new __Usual((object)Global.Functions.oSpojenie1));
                    oq.Execute();
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oq)))
                        return __Usual._NIL;
                    while (!(bool)oq.EoF)
                    {
                        suma = (__Float)oq.FIELDGET(FieldNames._sumadokl);
                        // Each grouped rodcis triggers a separate SelectValueNumeric query, so the
                        // cost grows with the number of rodcis returned.
                        luhrdat = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(dan) as sumapredpis", "rodcis=" + AllTrim(Str(oq.FIELDGET(FieldNames._rodcis))));
                        if (Str(luhrdat, 12, 2) != Str(suma, 12, 2))
                        {
                            // Unlike the uhradene and penale checks, predpis mismatches go only
                            // into the two arrays and not into lPUB_OZN.
                            AAdd((__Array)aKontrolaRodcis, oq.FIELDGET(FieldNames._rodcis));
                            AAdd((__Array)aKontrolaPopis, "Suma dokladov " + Str(suma, 12, 2) + " sa nerovná sume predpisu vo výmere" + Str(luhrdat, 12, 2));
                        }
                        oq.Skip();
                    }
                    oq.Close();
                }
                else if (__Usual.__InexactEquals(pDruh, "penale"))
                {
                    // PENALE
                    lsql = "select rodcis,sum(sumadokl) as sumadokl from doklady where " + lq1 + " and druhpredpisu='7' group by rodcis";
                    VO.SQLSelect oq = new VO.SQLSelect(lsql, new __Usual((object)Global.Functions.oSpojenie1));
                    oq.Execute();
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oq)))
                        return __Usual._NIL;
                    while (!(bool)oq.EoF)
                    {
                        suma = (__Float)oq.FIELDGET(FieldNames._sumadokl);
                        // Sankčný úrok documents (druhpredpisu '7') are compared with sum(penale)
                        // stored in G_VYMERC for the same rodcis.
                        luhrdat = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "sum(penale) as sumapenale", "rodcis=" + AllTrim(Str(oq.FIELDGET(FieldNames._rodcis))));
                        if (Str(luhrdat, 12, 2) != Str(suma, 12, 2))
                        {
                            AAdd((__Array)aKontrolaRodcis, oq.FIELDGET(FieldNames._rodcis));
                            AAdd((__Array)aKontrolaPopis, "Suma dokladov " + Str(suma, 12, 2) + " sa nerovná sume sankčného úroku vo výmere" + Str(luhrdat, 12, 2));
                            // Unlike the uhradene line, this line puts no spaces between the VS
                            // number and the description.
                            lPUB_OZN = lPUB_OZN + ("VS:" + AllTrim(Str(oq.FIELDGET(FieldNames._rodcis)))) + ("Suma dokladov " + Str(suma, 12, 2) + " sa nerovná sume sankčného úroku vo výmere" + Str(luhrdat, 12, 2) + "\r\n");
                        }
                        oq.Skip();
                    }
                    oq.Close();
                }
                // An unrecognised pDruh runs no query and also ends here with NIL; results reach
                // the caller only through the arrays and x[8].
                return __Usual._NIL;
            }
            finally
            {
                // The write-back runs on every exit, including early returns and exceptions, so
                // the caller sees whatever text was accumulated up to that point.
                if (pcount >= 9)
                    x[8] = lPUB_OZN;
            }
        }

        /// <summary>
        /// Doubles single quotes in string values so they can sit inside a '...' SQL literal, for
        /// example a'b becomes a''b; non-string values, including NIL, are returned unchanged.
        /// </summary>
        private static __Usual EscapeSqlLiteral(__Usual value)
        {
            if (IsString(value))
                return ((string)value).Replace("'", "''");
            return value;
        }
    }
}
