/*
 * Builds a plain-text history of one payer's record across years, read from per-year payer
 * databases over the given connection, and returns it as a string. G_DPRPrehlad resolves the
 * record number and the database name, then reads a year marker from the GDPR table. It builds a
 * descending list of years down to that marker or down to 1994, and can prepend an identity header
 * from evidpopl. Years up to 2010 are read from per-year evidpopl tables and years from 2011 from
 * e_skratka and e_zurnal tables, with each item described through cispristup. The small private
 * helpers wrap VO.SQLSelect so every query follows the same open, check, read and close steps.
 */
using XSharp;
using Rt = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// The attribute maps positional arguments to these names, so callers may pass fewer than
        /// nine; the finally block copies some of the locals back into args so the caller sees the
        /// resolved values.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pspojenie", "pRodcis", "pID", "rok", "psql_popl", "psql_uct", "pDAP_GDPR", "pCryptZdroj", "pDEF_GDPR_RC" })]
        public static __Usual G_DPRPrehlad(params __Usual[] args)
        {
            // A null args array counts as zero arguments, so every parameter below falls back to
            // NIL.
            int pocet = args == null ? 0 : args.Length;
            __Usual pspojenie = pocet > 0 ? args[0] : __Usual._NIL;
            __Usual pRodcis = pocet > 1 ? args[1] : __Usual._NIL;
            __Usual pID = pocet > 2 ? args[2] : __Usual._NIL;
            __Usual rok = pocet > 3 ? args[3] : __Usual._NIL;
            __Usual psql_popl = pocet > 4 ? args[4] : __Usual._NIL;
            __Usual psql_uct = pocet > 5 ? args[5] : __Usual._NIL;
            __Usual pDAP_GDPR = pocet > 6 ? args[6] : __Usual._NIL;
            __Usual pCryptZdroj = pocet > 7 ? args[7] : __Usual._NIL;
            __Usual pDEF_GDPR_RC = pocet > 8 ? args[8] : __Usual._NIL;

            int LNmodul = 1994;
            VO.SQLSelect oSql;
            string hciova = "", RCIO = "", PriezviskoNazov = "", Meno = "", Titul = "", prav = "", MenoFirma = "", Mmesto = "";
            string mysql = "", msg = "", rodcisText = "", OpisPoplatku, chyba, ZURNAL, text, nazovPola;
            string priezviskoRok = "", menoRok = "", ulicaRok = "", pscRok = "", mestoRok = "", rcRok = "";
            int nCIslo = 0, RodID, rokCislo;
            XSharp.__Array part;
            try
            {
                // Defaults for the three optional GDPR settings; they are also written back to
                // args in the finally block when the caller passed those positions.
                if (Rt.IsNil(pDAP_GDPR))
                    pDAP_GDPR = false;
                if (Rt.IsNil(pCryptZdroj))
                    pCryptZdroj = "";
                if (Rt.IsNil(pDEF_GDPR_RC))
                    pDEF_GDPR_RC = "";

                // Without a record number, the database name is recomputed from the year and
                // psql_uct, replacing whatever the caller passed in psql_popl.
                if (Rt.IsNil(pRodcis))
                    psql_popl = GDPR_ZistiMenoPoplatkovejDatabazy(rok, psql_uct);

                // A given pRodcis is used directly; otherwise the record number is looked up from
                // pID in the payer database.
                if (!Rt.IsNil(pRodcis))
                    RodID = (int)pRodcis;
                else
                    RodID = (int)GDPR_Prehlad_HladajRodcisCezID(pspojenie, pID, rok, psql_popl, psql_uct);

                // A zero or negative number means no record was found, so the function returns an
                // explanatory message instead of a report.
                if (RodID > 0)
                    rodcisText = Core.AllTrim(Rt.Str(RodID));
                else
                    return (string)("Zadané ID=" + Core.AllTrim(Rt.Str(pID)) + " nemá záznam v poplatkovej databáze " + psql_popl);

                msg = "";
                part = new XSharp.__Array();
                ZURNAL = "";

                // Reads the GDPR row of this record with a fixed druh value; its rok column
                // (ZURNAL) gives the year from which the payer is treated as forgotten.
                mysql = (string)("select * from " + psql_popl + ".dbo.GDPR where rodcis=" + Core.AllTrim(Rt.Str(RodID)) + " and druh='" + "Y__qclrphc`" + "'");
                oSql = OtvorSelect(mysql, pspojenie);
                // On a query error the error is shown and an empty string returned; the finally
                // block still runs.
                if (MaChybu(oSql))
                {
                    UkazChybu(oSql);
                    return "";
                }

                // Without a GDPR row, ZURNAL stays empty and the full year range is used below.
                if (JePrazdny(oSql))
                {
                    Zatvor(oSql);
                }
                else
                {
                    ZURNAL = (string)Hodnota(oSql, ControlSymbols._rok);
                    Zatvor(oSql);
                }

                if (!Rt.Empty(ZURNAL))
                {
                    // When the marker equals the requested year there is nothing to list, so only
                    // the forgotten message is returned.
                    if (__Usual.__InexactEquals(ZURNAL, rok))
                    {
                        msg = "V poplatkovej databáze je poplatník je zabudnutý";
                        return msg;
                    }
                    // Collects years as strings from rok down to the marker year; e.g. rok "2015"
                    // and ZURNAL "2012" give 2015, 2014, 2013, 2012. If the marker is later than
                    // rok the list stays empty.
                    rokCislo = (int)Rt.Val((string)rok);
                    while (rokCislo >= Rt.Val(ZURNAL))
                    {
                        Rt.AAdd(part, Core.AllTrim(Rt.Str(rokCislo)));
                        rokCislo--;
                    }
                }
                else
                {
                    // Without a marker the list runs down to LNmodul; e.g. rok "1996" gives 1996,
                    // 1995, 1994.
                    rokCislo = (int)Rt.Val((string)rok);
                    while (rokCislo >= LNmodul)
                    {
                        Rt.AAdd(part, Core.AllTrim(Rt.Str(rokCislo)));
                        rokCislo--;
                    }
                }

                // The identity header, and the values later compared against each year, are only
                // loaded when the caller passed the record number.
                if (!Rt.IsNil(pRodcis))
                {
                    // When the At test of pDEF_GDPR_RC within the text of pDAP_GDPR succeeds and
                    // the year is 2018 or later, rc is passed through the Crypt function of the
                    // pCryptZdroj database; SqlNazov escapes that name for the brackets.
                    if (Core.At((string)pDEF_GDPR_RC, Rt.AsString(pDAP_GDPR)) > 0 && Rt.Val((string)rok) >= 2018)
                        mysql = (string)("select rodcis,[" + SqlNazov(pCryptZdroj) + "].[dbo].[Crypt](RTrim(rc),31) as rc,priezvisko,prav,ulica,titul,meno,psc,nazov from " + psql_popl + ".dbo.evidpopl where rodcis=" + rodcisText);
                    else
                        mysql = (string)("select rodcis,rc,priezvisko,prav,ulica,titul,meno,psc,nazov from " + psql_popl + ".dbo.evidpopl where rodcis=" + rodcisText);

                    oSql = OtvorSelect(mysql, pspojenie);
                    if (MaChybu(oSql))
                    {
                        UkazChybu(oSql);
                        return "";
                    }

                    // A missing evidpopl row shows a notice and ends with an empty string.
                    if (JePrazdny(oSql))
                    {
                        Zatvor(oSql);
                        UTILDZN.Functions.OZT("Upozornenie", "V " + psql_popl + ".dbo.evidpopl neexistuje VS:" + rodcisText);
                        return "";
                    }

                    // These header values are kept for the comparisons in the year loop;
                    // PriezviskoNazov stays empty when no header was read.
                    prav = Pole(oSql, ControlSymbols._prav);
                    hciova = Pole(oSql, ControlSymbols._ulica);
                    RCIO = Pole(oSql, ControlSymbols._rc);
                    PriezviskoNazov = Pole(oSql, ControlSymbols._priezvisko);
                    nCIslo = (int)Hodnota(oSql, ControlSymbols._psc);
                    Mmesto = Pole(oSql, ControlSymbols._nazov);

                    // A prav value other than ".T." adds first name and title; with ".T." only the
                    // surname/name column forms the display name.
                    if (prav != ".T.")
                    {
                        Meno = Pole(oSql, ControlSymbols._meno);
                        Titul = Pole(oSql, ControlSymbols._titul);
                        MenoFirma = PriezviskoNazov + " " + Meno + " " + Titul;
                    }
                    else
                    {
                        Meno = "";
                        Titul = "";
                        MenoFirma = PriezviskoNazov;
                    }
                    Zatvor(oSql);

                    msg = "VS:" + rodcisText + "   ";
                    // The ".T." branch labels the rc value as IČO and prints the company name; the
                    // other branch labels it RČ and prints title, first name and surname.
                    if (prav != ".T.")
                    {
                        msg = msg + "RČ:" + RCIO + "\r\n";
                        msg = msg + "Meno:" + Titul + " " + Meno + " " + PriezviskoNazov;
                    }
                    else
                    {
                        msg = msg + "IČO:" + RCIO + "\r\n";
                        msg = msg + "Názov firmy:" + MenoFirma;
                    }
                    // Address line: street, postal code as a trimmed number, then town, followed
                    // by a separator line.
                    msg = msg + "\r\nAdresa:" + hciova + "," + Core.AllTrim(Rt.Str(nCIslo)) + " " + Mmesto;
                    msg = msg + "\r\n-------------------------------------------------------------\r\n";
                }

                // text holds the database name with "2010" removed, filled in while processing
                // 2010 and used as a name prefix for earlier years.
                text = "";
                for (int i = 0; i < Rt.ALen(part); i++)
                {
                    XSharp.__Array aMErozdel = new XSharp.__Array();
                    XSharp.__Array aMEpoplatky = new XSharp.__Array();
                    __Usual rokPart = part[i];

                    // Years up to 2010 use the per-year evidpopl layout; later years use the
                    // e_skratka and e_zurnal tables of the current database.
                    if (Rt.Val((string)rokPart) <= 2010)
                    {
                        // The marker year gets the forgotten note instead of its data.
                        if (!Rt.Empty(ZURNAL) && __Usual.__InexactEquals(rokPart, ZURNAL))
                        {
                            msg = msg + "\r\n\r\nOd roku " + ZURNAL + " je v poplatkovej databáze poplatník je zabudnutý";
                        }
                        else
                        {
                            // Each old year resolves its own database name; the descending order
                            // puts 2010 before earlier years, so text is known by then when the
                            // range includes 2010.
                            psql_popl = GDPR_ZistiMenoPoplatkovejDatabazy(rokPart, psql_uct);
                            if (__Usual.__InexactEquals(rokPart, "2010") && !Rt.Empty(psql_popl))
                                text = Rt.StrTran(psql_popl, "2010", "");

                            // When no name is configured for a year, the prefix is reused; e.g. a
                            // 2010 name "POPL2010" gives prefix "POPL" and year 2008 becomes
                            // "POPL2008". Without a prefix the year is skipped.
                            if (Rt.Empty(psql_popl))
                            {
                                if (!Rt.Empty(text))
                                    psql_popl = text + rokPart;
                                else
                                    continue;
                            }

                            // A database name that does not contain its year is reported and that
                            // year skipped.
                            if (Core.At((string)rokPart, (string)psql_popl) == 0)
                            {
                                UTILDZN.Functions.OZT("Oznam", "Pravdepodobne nesprávne zadaná DBPOPL=" + psql_popl + "  v PARAMSAM pre rok " + rokPart + "- neobsahuje " + rokPart);
                                continue;
                            }

                            mysql = (string)("select * from " + psql_popl + ".dbo.evidpopl where rodcis=" + rodcisText);
                            oSql = OtvorSelect(mysql, pspojenie);
                            if (MaChybu(oSql))
                            {
                                // The error description is read from the Status object; errors
                                // containing "invalid object" are not shown, others are shown with
                                // the year as title, and the year produces no output.
                                chyba = (string)Rt.IVarGet(__Usual.ToObject(Stav(oSql)), "description");
                                if (Core.At("invalid object", Core.Lower(chyba)) == 0)
                                    UTILDZN.Functions.OZT(rokPart, chyba);
                                oSql = null;
                            }
                            else
                            {
                                if (JePrazdny(oSql))
                                    continue;

                                priezviskoRok = Pole(oSql, ControlSymbols._priezvisko);
                                menoRok = Pole(oSql, ControlSymbols._meno);
                                ulicaRok = Pole(oSql, ControlSymbols._ulica);
                                pscRok = Core.AllTrim(Rt.Str(Hodnota(oSql, ControlSymbols._psc)));
                                mestoRok = Pole(oSql, ControlSymbols._nazov);
                                rcRok = Pole(oSql, ControlSymbols._rc);

                                XSharp.__Array stlpcePristup = new XSharp.__Array();
                                bool zaPrav = false;
                                bool danZNehnutelnosti = false;
                                // Scans columns in table order: columns before prav are ignored,
                                // after it each positive column other than a_rok, priezvisko and
                                // neh is either a property-tax column (byt, sta, oby, pod, ost,
                                // gar, poz) that sets the flag or is collected as an access code.
                                // The scan stops at dzn, whose positive value also sets the flag.
                                for (int stlpec = 1; stlpec <= PocetPoli(oSql); stlpec++)
                                {
                                    nazovPola = Core.Lower((string)oSql.FieldInfo(1, stlpec));
                                    if (Rt.__StringEquals(nazovPola, "dzn"))
                                    {
                                        if (Hodnota(oSql, nazovPola) > 0)
                                            danZNehnutelnosti = true;
                                        break;
                                    }
                                    if (Rt.__StringEquals(nazovPola, "prav"))
                                    {
                                        zaPrav = true;
                                    }
                                    else if (zaPrav
                                        && !Rt.__StringEquals(nazovPola, "a_rok")
                                        && !Rt.__StringEquals(nazovPola, "priezvisko")
                                        && !Rt.__StringEquals(nazovPola, "neh")
                                        && Hodnota(oSql, nazovPola) > 0)
                                    {
                                        if (Rt.__StringEquals(nazovPola, "byt") || Rt.__StringEquals(nazovPola, "sta") || Rt.__StringEquals(nazovPola, "oby")
                                            || Rt.__StringEquals(nazovPola, "pod") || Rt.__StringEquals(nazovPola, "ost") || Rt.__StringEquals(nazovPola, "gar")
                                            || Rt.__StringEquals(nazovPola, "poz"))
                                            danZNehnutelnosti = true;
                                        else
                                            Rt.AAdd(stlpcePristup, nazovPola);
                                    }
                                }

                                // 2010 is the first old-style year after the newer ones, so a
                                // double separator divides the two layouts.
                                if (__Usual.__InexactEquals(rokPart, "2010"))
                                    msg = msg + "\r\n==============================================================";
                                msg = (string)(msg + ("\r\n" + rokPart + "\r\n"));

                                // The year's surname is compared with the header; when no header
                                // was read PriezviskoNazov is empty, so any non-empty surname
                                // prints a change line.
                                if (PriezviskoNazov != priezviskoRok)
                                    msg = msg + "    Zmena poplatníka:  " + rcRok + "  " + priezviskoRok + " " + menoRok + "," + ulicaRok + "," + pscRok + " " + mestoRok + "\r\n";

                                if (danZNehnutelnosti)
                                    msg = msg + "   Daň z nehnuteľností ";

                                // Each collected column name is looked up as a pristup code in
                                // cispristup and its popis appended on the same line.
                                for (int k = 0; k < Rt.ALen(stlpcePristup); k++)
                                {
                                    mysql = (string)("select * from " + psql_popl + ".dbo.cispristup where pristup='" + SqlText(stlpcePristup[k]) + "'");
                                    VO.SQLSelect oSqlPristup = OtvorSelect(mysql, pspojenie);
                                    if (MaChybu(oSqlPristup))
                                    {
                                        UkazChybu(oSqlPristup);
                                        return "";
                                    }
                                    if (JePrazdny(oSqlPristup))
                                    {
                                        Zatvor(oSqlPristup);
                                        Dalsi(oSqlPristup);
                                    }
                                    else
                                    {
                                        msg = msg + "  " + Pole(oSqlPristup, ControlSymbols._popis);
                                        Zatvor(oSqlPristup);
                                    }
                                }
                                // Ends the year's line of items and closes its evidpopl query.
                                msg = msg + "\r\n";
                                Zatvor(oSql);
                            }
                        }
                    }
                    else
                    {
                        // For 2011 the table name has no suffix; later years use the year as
                        // suffix, e.g. e_skratka2013.
                        if (Rt.Val((string)rokPart) >= 2011)
                        {
                            if (!Rt.Empty(ZURNAL) && __Usual.__InexactEquals(rokPart, ZURNAL))
                            {
                                msg = msg + "\r\n\r\nOd roku " + ZURNAL + " je v poplatkovej databáze poplatník je zabudnutý";
                                continue;
                            }
                            if (__Usual.__InexactEquals(rokPart, "2011"))
                                mysql = (string)("select * from " + psql_popl + ".dbo.e_skratka where rodcis=" + rodcisText);
                            else
                                mysql = (string)("select * from " + psql_popl + ".dbo.e_skratka" + rokPart + " where rodcis=" + rodcisText);
                        }

                        // A query error here leaves the whole year loop, so the text gathered so
                        // far is returned.
                        oSql = OtvorSelect(mysql, pspojenie);
                        if (MaChybu(oSql))
                        {
                            oSql = null;
                            break;
                        }

                        // Collects ks and rozdel of every row into two parallel arrays, so index j
                        // refers to the same row in both.
                        if (!JePrazdny(oSql))
                        {
                            while (!JeKoniec(oSql))
                            {
                                Rt.AAdd(aMEpoplatky, Pole(oSql, ControlSymbols._ks));
                                Rt.AAdd(aMErozdel, Hodnota(oSql, ControlSymbols._rozdel));
                                Dalsi(oSql);
                            }
                        }
                        Zatvor(oSql);

                        // Only years with at least one entry get a heading and an address journal.
                        if (Rt.ALen(aMEpoplatky) != 0)
                        {
                            msg = (string)(msg + ("\r\n" + rokPart + "\r\n"));
                            // Journal rows are matched by the last four characters of datum being
                            // the year.
                            mysql = (string)("select * from " + psql_popl + ".dbo.e_zurnal where rodcis=" + rodcisText + " and right(datum,4)='" + rokPart + "'");
                            oSql = OtvorSelect(mysql, pspojenie);
                            if (MaChybu(oSql))
                            {
                                UkazChybu(oSql);
                                return "";
                            }

                            if (JePrazdny(oSql))
                            {
                                Zatvor(oSql);
                            }
                            else
                            {
                                while (!JeKoniec(oSql))
                                {
                                    priezviskoRok = Pole(oSql, ControlSymbols._priezvisko);
                                    menoRok = Pole(oSql, ControlSymbols._meno);
                                    ulicaRok = Pole(oSql, ControlSymbols._ulica);
                                    pscRok = Core.AllTrim(Rt.Str(Hodnota(oSql, ControlSymbols._psc)));
                                    mestoRok = Pole(oSql, ControlSymbols._nazov);
                                    rcRok = Pole(oSql, ControlSymbols._rc);
                                    // A journal row is printed only when any of rc, surname, first
                                    // name, street, postal code or town differs from the header
                                    // values.
                                    if (!(Rt.__StringEquals(RCIO, rcRok)
                                        && Rt.__StringEquals(PriezviskoNazov, priezviskoRok)
                                        && Rt.__StringEquals(Meno, menoRok)
                                        && Rt.__StringEquals(hciova, ulicaRok)
                                        && Rt.__StringEquals(Core.AllTrim(Rt.Str(nCIslo)), pscRok)
                                        && Rt.__StringEquals(Mmesto, mestoRok)))
                                    {
                                        msg = msg + "    Žurnál adries:  " + rcRok + "  " + priezviskoRok + " " + menoRok + "," + ulicaRok + "," + pscRok + " " + mestoRok + "\r\n";
                                    }
                                    Dalsi(oSql);
                                }
                                Zatvor(oSql);
                            }
                        }

                        // Each ks is described through cispristup for that year; an empty lookup
                        // gives an empty description, which is still appended.
                        for (int j = 0; j < Rt.ALen(aMEpoplatky); j++)
                        {
                            mysql = (string)("select * from " + psql_popl + ".dbo.cispristup where a_rok='" + rokPart + "' and ksymbol='" + SqlText(aMEpoplatky[j]) + "'");
                            oSql = OtvorSelect(mysql, pspojenie);
                            if (MaChybu(oSql))
                            {
                                UkazChybu(oSql);
                                return "";
                            }

                            if (JePrazdny(oSql))
                            {
                                OpisPoplatku = "";
                                Zatvor(oSql);
                            }
                            else if (__Usual.__InexactEquals(aMEpoplatky[j], "02") && __Usual.__InexactEquals(aMErozdel[j], 2))
                            {
                                OpisPoplatku = "Daň z nehnuteľností";
                            }
                            else if (__Usual.__InexactEquals(aMEpoplatky[j], "02") && __Usual.__InexactEquals(aMErozdel[j], 31))
                            {
                                OpisPoplatku = "Pes";
                            }
                            else if (__Usual.__InexactEquals(aMEpoplatky[j], "02") && __Usual.__InexactEquals(aMErozdel[j], 23))
                            {
                                OpisPoplatku = "Automaty predajné";
                            }
                            else if (__Usual.__InexactEquals(aMEpoplatky[j], "02") && __Usual.__InexactEquals(aMErozdel[j], 24))
                            {
                                OpisPoplatku = "Automaty nevýherné";
                            }
                            else if (__Usual.__InexactEquals(Hodnota(oSql, ControlSymbols._pristup), "BYT")
                                || __Usual.__InexactEquals(Hodnota(oSql, ControlSymbols._pristup), "STA")
                                || __Usual.__InexactEquals(Hodnota(oSql, ControlSymbols._pristup), "POZ"))
                            {
                                OpisPoplatku = "Daň z nehnuteľností";
                            }
                            else
                            {
                                OpisPoplatku = Pole(oSql, ControlSymbols._popis);
                            }
                            Zatvor(oSql);
                            msg = msg + "      " + OpisPoplatku;
                        }
                    }
                }
                return msg;
            }
            finally
            {
                // Emulates by-reference parameters: positions 4, 6, 7 and 8 are copied back only
                // when the caller passed that many arguments; positions 0 to 3 and 5 are not
                // written.
                if (pocet >= 5)
                {
                    args[4] = psql_popl;
                    if (pocet >= 7)
                    {
                        args[6] = pDAP_GDPR;
                        if (pocet >= 8)
                        {
                            args[7] = pCryptZdroj;
                            if (pocet >= 9)
                                args[8] = pDEF_GDPR_RC;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the SQL text through UTILDZN SQLO, binds it to the connection and executes it
        /// before returning, so callers check MaChybu first.
        /// </summary>
        private static VO.SQLSelect OtvorSelect(string mysql, __Usual pspojenie)
        {
            VO.SQLSelect oSql = new VO.SQLSelect(UTILDZN.Functions.SQLO(mysql), pspojenie);
            oSql.Execute();
            return oSql;
        }

        private static __Usual Stav(VO.DataServer server) => server.Status;

        /// <summary>
        /// A non-NIL Status is treated as a failed query.
        /// </summary>
        private static bool MaChybu(VO.DataServer server) => !Rt.IsNil(server.Status);

        private static void UkazChybu(VO.SQLSelect oSql) => Rt.Send(oSql.ErrInfo, "ShowErrorMsg");

        /// <summary>
        /// A result with no rows is both at beginning and end of file at once.
        /// </summary>
        private static bool JePrazdny(VO.DataServer server) => (bool)server.BoF && (bool)server.EoF;

        private static bool JeKoniec(VO.DataServer server) => (bool)server.EoF;

        private static int PocetPoli(VO.DataServer server) => (int)server.FCount;

        private static __Usual Hodnota(VO.DataServer server, __Usual pole) => server.FIELDGET(pole);

        /// <summary>
        /// Reads a field as a string with surrounding spaces trimmed; Hodnota is used instead for
        /// numeric fields.
        /// </summary>
        private static string Pole(VO.DataServer server, __Usual pole) => Core.AllTrim((string)server.FIELDGET(pole));

        private static void Zatvor(VO.DataServer server) => server.Close();

        private static void Dalsi(VO.DataServer server) => server.Skip();

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal; a null string is
        /// returned as is.
        /// </summary>
        private static string SqlText(__Usual hodnota)
        {
            string s = (string)hodnota;
            return s == null ? s : s.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so a name can sit inside [ ] as an identifier; non-string
        /// values are returned unchanged.
        /// </summary>
        private static __Usual SqlNazov(__Usual nazov)
        {
            if (!Rt.IsString(nazov))
                return nazov;
            string s = (string)nazov;
            return s == null ? nazov : (__Usual)s.Replace("]", "]]");
        }
    }
}
