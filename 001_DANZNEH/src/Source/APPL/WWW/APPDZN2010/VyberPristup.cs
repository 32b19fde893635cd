/*
 * Turns the logged-in code and password (SQL_KOD, SQL_HESLO) into the program's global session
 * settings. First it checks the password against the INI service password or the KODY table. It
 * then takes the code's settings from its KODY row, or from a built-in profile for the codes opbk
 * and welnozo. Next it reads the access rows from the table named in GCISPRISTUP and fills the
 * arrays G_PRISTUP, G_KS, G_FORMAT_BEZ_ROK, G_FORMAT and G_NAME one entry per access, plus
 * G_TYP_WS, the distinct constant-symbol list G_INDKS and its zeroed sums G_SUMAKS. Last, it
 * builds SQL filter fragments from the first collected symbol and the year G_ROK. It reads and
 * writes only shared globals, so the code, password, year and version globals must be set before
 * the call, and later code can rely on the arrays only after it returns true.
 */
using System;
using VO;
using XSharp;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns false in a __Usual when access is refused or a needed query fails, and true when
        /// all globals are filled. In one G_THINK configuration branch it returns NIL instead. The
        /// parameters g are not read.
        /// </summary>
        public static __Usual VyberPristup(params __Usual[] g)
        {
            // h walks the access rows, i reads the KODY rows, and k probes the mail database and
            // the first format table.
            SQLSelect h, i, k;
            string source = "";
            string pristup = "";
            string ksNehnut = "";
            string ksPes = "";
            string typWs = "";
            string podm = "";
            string zoznam = "";
            string Heslo, hesloKody, formatTab, Par, Adresa;
            int spis, spisPristup, vysledok;
            uint pos, u;
            bool IbaCitanieAdmin = false;

            // Every per-session array is replaced with a new empty one here, so a repeated call
            // starts from empty lists and does not append to entries left from a previous login.
            G_TYP_WS = new __Array(new __Usual[0]);
            G_TYP_WS_TXT = "";
            G_PRISTUP = new __Array(new __Usual[0]);
            G_KS = new __Array(new __Usual[0]);
            G_FORMAT = new __Array(new __Usual[0]);
            G_FORMAT_BEZ_ROK = new __Array(new __Usual[0]);
            G_NAME = new __Array(new __Usual[0]);
            G_INDKS = new __Array(new __Usual[0]);
            G_SUMAKS = new __Array(new __Usual[0]);
            // servisné heslo je v DaP.ini (HlavneHeslo); bez neho servisné heslo neplatí
            Heslo = (string)Utilities.Functions.VYB_PARAM("HlavneHeslo", Utilities.Functions.Vrat_Dap_ini("VyberPristup"));

            // ak je definovane heslo je nacitany to co nasleduje kontrola proti tomu
            // G_KontrolaHesla znamena kontrolu proti heslam v tabulke KODY
            if ((RT.Empty(Heslo) || !RT.__StringEquals(SQL_HESLO, Heslo)) && !G_THINK && (RT.Len(G_PRISTUPP) <= 0 || RT.AScan(G_PRISTUPP, Core.AllTrim(SQL_KOD)) <= 0) && !RT.__StringEquals(SQL_HESLO, "OpBk"))
            {
                // This is reached only when the password is not the INI service password, G_THINK
                // is off, the code is not already in G_PRISTUPP, and the password is not OpBk.
                // With Gkontrolahesla_a_user set, the password is checked by
                // kontrola_zakodovaneho_hesla. Failing that check refuses the login.
                if (Gkontrolahesla_a_user)
                {
                    if (!(bool)Utilities.Functions.kontrola_zakodovaneho_hesla(SQL_KOD, SQL_HESLO))
                    {
                        return false;
                    }
                    // Passing the encoded check sets this flag, and its only effect in this method
                    // is to skip the KODY password check below.
                    IbaCitanieAdmin = true;
                }
            }

            // The KODY table check runs only in the G_KontrolaHesla modes iba_kody and
            // kody_aj_sql. It keeps the same exemptions as above and adds one more: a user who
            // passed the encoded check is not checked again.
            if (RT.__StringEquals(G_KontrolaHesla, "iba_kody") || RT.__StringEquals(G_KontrolaHesla, "kody_aj_sql"))
            {
                if ((RT.Empty(Heslo) || !RT.__StringEquals(SQL_HESLO, Heslo)) && !G_THINK && (RT.Len(G_PRISTUPP) <= 0 || RT.AScan(G_PRISTUPP, Core.AllTrim(SQL_KOD)) <= 0) && !RT.__StringEquals(SQL_HESLO, "OpBk") && !IbaCitanieAdmin)
                {
                    // The code is trimmed and passed through SqlText before it is quoted into the
                    // query text.
                    source = "select heslo from kody where kod='" + SqlText(Core.AllTrim(SQL_KOD)) + "'";

                    i = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                    // A null cursor or a cursor at BoF both mean there is no KODY row for this
                    // code, so a message is shown and the login fails.
                    if (i == null || (bool)i.BoF)
                    {
                        Utilities.Functions.OZT(Core.AllTrim(SQL_KOD), "Zadaný kód neexistuje v tabuľke KODY");
                        return false;
                    }

                    // The stored password is decrypted with Odkryptuj before the comparison, and
                    // the cursor is closed as soon as this one field has been read.
                    hesloKody = (string)Utilities.Functions.Odkryptuj(Core.AllTrim((string)i.FIELDGET(SymbolTable._heslo)));
                    i.Close();

                    // If a stored password exists, the entered password must equal it or, failing
                    // that, the INI service password. If the stored password is empty, the login
                    // passes only when the entered password is empty too.
                    if (!RT.Empty(hesloKody))
                    {
                        // iba ak je zaheslovaný správe heslo kontrolujem ho
                        if (hesloKody != SQL_HESLO)
                        {
                            if (RT.Empty(Heslo) || !RT.__StringEquals(SQL_HESLO, Heslo))
                            {
                                Utilities.Functions.OZT("KÓDY", "Chybné heslo ");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        if (!RT.Empty(SQL_HESLO))
                        {
                            Utilities.Functions.OZT("KÓDY", "Chybné heslo ");
                            return false;
                        }
                    }
                }
            }

            // G_FAKT_ADRESA records whether sysobjects of the current database lists an object
            // named fakt_adresa, and a count of 0 turns it off.
            if (__Usual.__InexactEquals(Utilities.Functions.SelectPocet("sysobjects", "name='fakt_adresa'"), 0))
            {
                G_FAKT_ADRESA = false;
            }
            else
            {
                G_FAKT_ADRESA = true;
            }

            // nastavenie databaza pre maily
            if (G_POSTA)
            {
                // For a mail database other than DATALAN (compared in upper case), that database's
                // sysobjects is first probed for cisdennik before the table is read.
                if (!RT.__StringEquals(Core.Upper(G_POSTA_DATABAZA), "DATALAN"))
                {
                    source = "select * from " + G_POSTA_DATABAZA + ".DBO.sysobjects where name='cisdennik'";
                    k = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                    // A null probe result means the query itself failed. In G_THINK mode the user
                    // may then clear the posta value in paramsamo. Otherwise only a message is
                    // shown. In both cases the login goes on.
                    if (k == null)
                    {
                        if (G_THINK)
                        {
                            if ((bool)Utilities.Functions.OznamOtazka("THINK", "Chceš zrušiť nastavenie pošty ?"))
                            {
                                Utilities.Functions.UpdateTable("paramsamo", "hodnota=''", "kod='posta'", true);
                            }
                        }
                        else
                        {
                            Utilities.Functions.OZT("Databáza pošty " + G_POSTA_DATABAZA, "Databáza pošty zadaná v SAMO neexistuje");
                        }
                    }
                    else if (!(bool)k.BoF)
                    {
                        k.Close();
                        source = "select * from " + G_POSTA_DATABAZA + ".DBO.cisdennik";
                        k = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                        if (k == null)
                        {
                            // A failed cisdennik query aborts the login, unlike a failed probe
                            // above.
                            return false;
                        }

                        if ((bool)k.BoF)
                        {
                            Utilities.Functions.OZT("Upozornenie- " + G_POSTA_DATABAZA, "Chyba pri načítaní kódu denníka pre poštu");
                        }
                        else
                        {
                            // The value field of the first cisdennik row becomes the journal code
                            // used for mail.
                            G_POSTA_DENNIK = Core.AllTrim((string)k.FIELDGET(SymbolTable._value));
                        }
                        k.Close();
                    }
                }
            }

            // Built-in opbk profile. Code opbk with password OpBk, or with any password in G_THINK
            // mode, gets read-only access to all payers, both natural and legal persons, without
            // any KODY lookup.
            if (RT.__StringEquals(Core.Lower(SQL_KOD), "opbk") && (RT.__StringEquals(SQL_HESLO, "OpBk") || G_THINK))
            {
                G_IbaCitanie = true;
                G_IbaCitanie_kody = G_IbaCitanie;
                G_ALLPOPL = true;
                G_PRISTUPP = new __Array(new __Usual[] { "opbk" });
                G_ROZDEL = 0;
                G_FYZ = true;
                G_PRAVN = true;
                G_CHECKFYZ = true;
                G_CHECKPRAV = true;

                // This fixed list replaces the one-element list assigned a few lines above.
                G_PRISTUPP = new __Array(new __Usual[] { "opbk", "verejp", "prevadzky", "svadba", "stravovanie", "uvitanie", "kod009", "kod011",
                    "kod025", "kod026", "kod027", "kod028", "kod029", "kod034", "kod037", "kod078",
                    "kod079", "kod089", "kod105",
                    "kod112", "kod114", "kod115", "kod117", "kod118", "kod126", "kod132" });
                // G_PRISTUPPCezHviezdicku gets one empty marker per G_PRISTUPP entry, so both
                // arrays keep the same length and can be read by the same index.
                G_PRISTUPPCezHviezdicku = new __Array(new __Usual[0]);
                for (u = 1; u <= RT.Len(G_PRISTUPP); u++)
                {
                    RT.AAdd(G_PRISTUPPCezHviezdicku, "");
                }
            }
            else
            {
                // chcem aby aj keď je zmenené heslo welnozo, bol User funkčný
                if (RT.__StringEquals(Core.Lower(SQL_KOD), "welnozo") && ((!RT.Empty(Heslo) && RT.__StringEquals(Core.Lower(SQL_HESLO), Heslo)) || G_THINK))
                {
                    // Built-in welnozo profile. It gets read-only access to all payers, and
                    // G_PRISTUPP starts with welnozo itself before the qualifying KODY codes are
                    // appended below.
                    G_IbaCitanie = true;
                    G_IbaCitanie_kody = G_IbaCitanie;
                    G_ALLPOPL = true;
                    G_PRISTUPP = new __Array(new __Usual[] { "welnozo" });
                    G_PRISTUPPCezHviezdicku = new __Array(new __Usual[] { "" });

                    G_ROZDEL = 0;
                    G_FYZ = true;
                    G_PRAVN = true;
                    G_CHECKFYZ = true;
                    G_CHECKPRAV = true;

                    // This selects codes that either have chkdzn set or are linked through
                    // GPRISTUP to an access defined in GCISPRISTUP for year G_ROK. Codes that are
                    // read-only or see all payers are excluded.
                    source = "select * from kody where (chkdzn='.T.' or  ";

                    source += "kod in (select kod from " + GPRISTUP + " where pristup in (select pristup from " + GCISPRISTUP +
                        " where a_rok='" + G_ROK + "')))";
                    source += " and IbaCitanie='.F.' and allpopl='.F.'";

                    // The rozne filter accepts a code whose rozne is empty or contains the year
                    // text. For example, G_ROK "2015" gives rozne like '%2015%' or rozne like
                    // '%2013%', because from 2014 on 2013 is accepted too.
                    source += " and (len(rozne)=0 or rozne like '%" + G_ROK + "%'";

                    if (RT.Val(G_ROK) >= 2014)
                    {
                        source += " or rozne like '%2013%'";
                    }
                    source += ")";
                    source += " order by kod";

                    i = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                    // If no code qualifies, the login fails, and the cursor is closed first if the
                    // query returned one.
                    if (i == null || (bool)i.BoF)
                    {
                        if (i != null)
                        {
                            i.Close();
                        }
                        return false;
                    }

                    // Each qualifying code is appended together with an empty star marker, which
                    // keeps the two arrays aligned.
                    while (!(bool)i.EoF)
                    {
                        RT.AAdd(G_PRISTUPP, Core.AllTrim((string)i.FIELDGET(SymbolTable._kod)));
                        RT.AAdd(G_PRISTUPPCezHviezdicku, "");
                        i.Skip();
                    }
                    i.Close();
                }
                else
                {
                    // Ordinary codes are looked up lower-cased, trimmed and escaped through
                    // SqlText, with the same rozne and year filter as the welnozo list.
                    source = "select * from kody where kod='" + SqlText(Core.Lower(Core.AllTrim(SQL_KOD))) + "'";
                    source += " and (len(rozne)=0 or rozne like '%" + G_ROK + "%'";

                    if (RT.Val(G_ROK) >= 2014)
                    {
                        source += " or rozne like '%2013%'";
                    }

                    source += ")";

                    i = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                    if (i == null || (bool)i.BoF)
                    {
                        // For an unknown code in G_THINK mode with welnozo as the INI code, the
                        // user may switch to welnozo. The new code is written to a file and the
                        // program has to be restarted, so this call returns false.
                        if (G_THINK && RT.__StringEquals(Core.Lower(SQL_KOD_Z_INI), "welnozo"))
                        {
                            if ((bool)Utilities.Functions.OznamOtazka("KODY/" + SQL_KOD, "Nesprávny kód - chceš nastaviť kód welnozo ?"))
                            {
                                SQL_KOD = "welnozo";
                                Core.MemoWrit("c:\\_fenrevia\\fenrevia.sql", SQL_KOD);
                                if (i != null)
                                {
                                    i.Close();
                                }
                                Utilities.Functions.OZT("Upozornenie", "Je nastavený welnozo - reštartuj program");
                                return false;
                            }
                        }
                        else
                        {
                            Utilities.Functions.OZT("KODY/" + SQL_KOD, "Nesprávny kód");
                            if (i != null)
                            {
                                i.Close();
                            }
                        }

                        // In that same mode, the INI file named by Vrat_Dap_ini is opened in
                        // notepad through the run method of the shell window's owner. Execution
                        // falls through to read fields from i only when SQL_KOD already equals
                        // welnozo; in every other case it returns false.
                        if (G_THINK && RT.__StringEquals(Core.Lower(SQL_KOD_Z_INI), "welnozo"))
                        {
                            Adresa = (string)Utilities.Functions.Vrat_Dap_ini("VyberPristup");
                            if (RT.Empty(Adresa))
                            {
                                // An empty INI address returns NIL rather than false.
                                return __Usual._NIL;
                            }

                            Par = "notepad \"" + Adresa + "\"";

                            vysledok = (int)RT.__InternalSend(RT.IVarGet(oShellOkno, "Owner"), "run", new __Usual[] { Par });
                            // A run result from 1 through 32 is reported as an error, while 0 and
                            // values above 32 pass silently.
                            if (vysledok > 0 && vysledok <= 32)
                            {
                                Utilities.Functions.OZT(Par, "Chyba");
                            }

                            if (!RT.__StringEquals(SQL_KOD, "welnozo"))
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // FieldInfo gives NIL for a column that does not exist, so the optional
                    // columns rozne and priezvisko are read only when present.
                    if (__Usual.__InexactNotEquals(i.FieldInfo(1, "rozne"), __Usual._NIL))
                    {
                        G_KODY_ROZNE = Core.Lower(Core.AllTrim((string)i.FIELDGET(SymbolTable._rozne)));
                    }

                    G_KODY_TMST = (string)i.FIELDGET(SymbolTable._tmst);

                    // The contact fields are filled only if the priezvisko column exists and holds
                    // a non-NIL value. Otherwise all three are cleared.
                    if (__Usual.__InexactNotEquals(i.FieldInfo(1, "priezvisko"), __Usual._NIL) && __Usual.__InexactNotEquals(i.FIELDGET(SymbolTable._priezvisko), __Usual._NIL))
                    {
                        G_KODY_PRIEZVISKO = Core.AllTrim((string)i.FIELDGET(SymbolTable._priezvisko));
                        G_KODY_TELEFON = Core.AllTrim((string)i.FIELDGET(SymbolTable._telefon));
                        G_KODY_EMAIL = Core.Lower(Core.AllTrim((string)i.FIELDGET(SymbolTable._email)));
                    }
                    else
                    {
                        G_KODY_PRIEZVISKO = "";
                        G_KODY_TELEFON = "";
                        G_KODY_EMAIL = "";
                    }

                    // Name and phone values already set beforehand are kept, and KODY only fills
                    // the ones that are empty.
                    if (RT.Empty(G_IDMENO))
                    {
                        G_IDMENO = G_KODY_PRIEZVISKO;
                    }
                    if (RT.Empty(G_TELEFON))
                    {
                        G_TELEFON = G_KODY_TELEFON;
                    }

                    // Either phrase found in rozne lifts the blocking of arrears. At returns 0
                    // when the text is absent, so both tests mean "found".
                    if (Core.At("zruš blokovanie nedoplatku", G_KODY_ROZNE) > 0 || Core.At("odblokuj storno nedoplatku", G_KODY_ROZNE) != 0)
                    {
                        G_BLOKUJ_NEDOPLATKY = false;
                        G_ZRUS_BLOKUJ_NEDOPLATKY = true;
                    }

                    // Logical flags are stored as text, so each one counts as true only when the
                    // field equals ".T.".
                    G_FYZ = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._fyz), ".T.");
                    G_PRAVN = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._prav), ".T.");
                    G_CHECKFYZ = G_FYZ;
                    G_CHECKPRAV = G_PRAVN;
                    G_IbaCitanie = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._ibacitanie), ".T.");

                    G_IbaCitanie_kody = G_IbaCitanie;

                    // While active work is blocked, the session becomes read-only unless the
                    // lower-cased CCODE occurs inside G_ODBLOKUJ_AKTIVNU_PRACU.
                    if (G_BLOKUJ_AKTIVNU_PRACU)
                    {
                        if (RT.Len(G_ODBLOKUJ_AKTIVNU_PRACU) > 0 && Core.At(Core.Lower(CCODE), Core.Lower(G_ODBLOKUJ_AKTIVNU_PRACU)) != 0)
                        {
                            // vynimka
                        }
                        else
                        {
                            G_IbaCitanie = true;
                            G_IbaCitanie_kody = G_IbaCitanie;
                        }
                    }
                    G_SYSTEM = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._system), ".T.");
                    G_ALLPOPL = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._allpopl), ".T.");

                    // A non-empty sqlmeno switches to SQL assessments, with G_VYMERC as the name.
                    // Otherwise G_VYMERC and G_VYMERSQL keep their earlier values.
                    if (__Usual.__InexactNotEquals(i.FIELDGET(SymbolTable._sqlmeno), __Usual._NIL) && RT.Len(Core.AllTrim((string)i.FIELDGET(SymbolTable._sqlmeno))) != 0)
                    {
                        G_VYMERC = Core.AllTrim((string)i.FIELDGET(SymbolTable._sqlmeno));
                        G_VYMERSQL = true;
                    }
                    G_KODY_KOMENTAR = (string)i.FIELDGET(SymbolTable._komentar);

                    // The INI comment keeps any value it already has, and the KODY comment fills
                    // it only when it is empty.
                    if (RT.Empty(G_KODY_KOMENTAR_INI))
                    {
                        G_KODY_KOMENTAR_INI = G_KODY_KOMENTAR;
                    }

                    // G_DANZNEHN, read from chkdzn, decides which branches run in the rest of the
                    // method: the G_DANZNEHN branches or the POPLATKY fee branches.
                    G_DANZNEHN = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._chkdzn), ".T.");

                    if (G_DANZNEHN && RT.Val(G_ROK) >= 2013)
                    {
                        // G_ROZDEL comes from rozdel. Later, the values 2, 31, 23 and 24 are
                        // matched with the formats BYT, PES, AUTPRED and AUTNEVYH.
                        G_ROZDEL = (int)i.FIELDGET(SymbolTable._rozdel);
                    }
                    else
                    {
                        G_ROZDEL = (int)i.FIELDGET(SymbolTable._rozdel);
                    }

                    // The condition text podm is never taken from podmienka for a welnozo login,
                    // and is always taken when G_PRISTUPP is empty. With a non-empty G_PRISTUPP it
                    // is taken only in the Senec version, and there only for G_DANZNEHN with
                    // G_ROZDEL 2 or when CCODE starts with ROZVOJ.
                    if (RT.__StringEquals(Core.Lower(SQL_KOD_LOGIN), "welnozo"))
                    {
                        podm = "";
                    }
                    else
                    {
                        if (RT.Len(G_PRISTUPP) > 0)
                        {
                            if (RT.__StringEquals(G_VERSION, "Senec"))
                            {
                                if (G_DANZNEHN && G_ROZDEL == 2)
                                {
                                    podm = Core.AllTrim((string)i.FIELDGET(SymbolTable._podmienka));
                                }
                                else
                                {
                                    if (RT.__StringEquals(Core.Upper(Core.Left(CCODE, 6)), "ROZVOJ"))
                                    {
                                        podm = Core.AllTrim((string)i.FIELDGET(SymbolTable._podmienka));
                                    }
                                    else
                                    {
                                        podm = "";
                                    }
                                }
                            }
                        }
                        else
                        {
                            podm = Core.AllTrim((string)i.FIELDGET(SymbolTable._podmienka));
                        }
                    }
                    if (!RT.Empty(podm))
                    {
                        // podmienka may carry a fee list in square brackets. The text before "["
                        // stays as the condition, and the list becomes the new G_PRISTUPP. For
                        // example, "x=1[a,b*,c]" gives podm "x=1", G_PRISTUPP {a,b,c} and star
                        // markers {"","*",""}.
                        pos = Core.At("[", podm);
                        if (pos != 0)
                        {
                            podm = RT.SubStr(podm, 1, pos - 1);
                            zoznam = RT.SubStr(Core.AllTrim((string)i.FIELDGET(SymbolTable._podmienka)), pos + 1);
                            pos = Core.At("]", zoznam);
                            // If the closing "]" is missing, only a message is shown and
                            // G_PRISTUPP stays unchanged.
                            if (pos == 0)
                            {
                                Utilities.Functions.OZT("Prepínanie poplatkov - chýba koncový znak ]", zoznam);
                            }
                            else
                            {
                                zoznam = RT.SubStr(zoznam, 1, pos - 1);
                                // Both arrays are emptied so that the bracket list fully replaces
                                // any entries set earlier.
                                G_PRISTUPP = new __Array(new __Usual[0]);
                                G_PRISTUPPCezHviezdicku = new __Array(new __Usual[0]);
                                if (RT.Empty(G_PRISTUPP))
                                {
                                    while (true)
                                    {
                                        // Each pass cuts off the item before the next comma. A "*"
                                        // in an item is removed with StrTran and recorded as "*"
                                        // at the same index in G_PRISTUPPCezHviezdicku. The last
                                        // item, which has no comma after it, ends the loop.
                                        pos = Core.At(",", zoznam);
                                        if (pos == 0)
                                        {
                                            if (Core.At("*", zoznam) != 0)
                                            {
                                                RT.AAdd(G_PRISTUPP, RT.StrTran(zoznam, "*", ""));
                                                RT.AAdd(G_PRISTUPPCezHviezdicku, "*");
                                            }
                                            else
                                            {
                                                RT.AAdd(G_PRISTUPP, zoznam);
                                                RT.AAdd(G_PRISTUPPCezHviezdicku, "");
                                            }

                                            break;
                                        }
                                        if (Core.At("*", RT.SubStr(zoznam, 1, pos - 1)) != 0)
                                        {
                                            RT.AAdd(G_PRISTUPP, RT.StrTran(RT.SubStr(zoznam, 1, pos - 1), "*", ""));
                                            RT.AAdd(G_PRISTUPPCezHviezdicku, "*");
                                        }
                                        else
                                        {
                                            RT.AAdd(G_PRISTUPP, RT.SubStr(zoznam, 1, pos - 1));
                                            RT.AAdd(G_PRISTUPPCezHviezdicku, "");
                                        }

                                        zoznam = RT.SubStr(zoznam, pos + 1);
                                    }
                                }
                            }

                            // In Senec, for the same cases as above, the condition becomes the
                            // trimmed text after "]". For example, "x=1[a]y=2" leaves podm "y=2".
                            if (RT.__StringEquals(G_VERSION, "Senec"))
                            {
                                if (G_DANZNEHN && G_ROZDEL == 2 || RT.__StringEquals(Core.Upper(Core.Left(CCODE, 6)), "ROZVOJ"))
                                {
                                    podm = (string)i.FIELDGET(SymbolTable._podmienka);
                                    pos = Core.At("]", podm);

                                    if (pos == 0)
                                    {
                                        Utilities.Functions.OZT("Chýba koncový znak ]", podm);
                                    }
                                    else
                                    {
                                        podm = Core.AllTrim(RT.SubStr(podm, pos + 1));
                                    }
                                }
                            }
                        }
                    }

                    // A "//" splits the condition into two parts. For example, "a=1//b=2" gives
                    // G_PODMIENKA "a=1" and G_PODMIENKAP "b=2". Without "//", the whole text goes
                    // to G_PODMIENKA and G_PODMIENKAP is empty.
                    pos = Core.At("//", podm);
                    if (pos != 0)
                    {
                        G_PODMIENKA = RT.SubStr(podm, 1, pos - 1);
                        G_PODMIENKAP = RT.SubStr(podm, pos + 2);
                    }
                    else
                    {
                        G_PODMIENKA = podm;
                        G_PODMIENKAP = "";
                    }

                    // triedenie chooses the list order: "rodcis" when true, "priezv" otherwise.
                    PAR_INDEX = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._triedenie), ".T.") ? "rodcis" : "priezv";
                    G_PAR_GENRPT = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._genrpt), ".T.");

                    G_PRIAMY_ZAPIS = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._priamy_zapis), ".T.");
                    G_PRIAMY_ZAPIS_param = G_PRIAMY_ZAPIS;

                    GEuro = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._euro), ".T.");
                    // G_TYP is 1 when typvymeru is ".T." and 2 for any other value.
                    G_TYP = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._typvymeru), ".T.") ? 1 : 2;
                    GKontrolaPrenosuNedoplatkov = __Usual.__InexactEquals(i.FIELDGET(SymbolTable._prenosnedopl), ".T.");

                    G_KOD_POSTA = Core.AllTrim((string)i.FIELDGET(SymbolTable._kod_posta));

                    i.Close();
                }
            }

            // Flag path: the symbol of the BYT access for the year is looked up, or of the PES
            // access when G_Bratislava is set. Then every POPLATKY access with that symbol in that
            // year is selected.
            if (G_DANZNEHN)
            {
                G_KS_Dzn = Core.AllTrim((string)Utilities.Functions.SelectValueString(GCISPRISTUP, "ksymbol",
                    (!G_Bratislava ? "pristup='BYT'" : "pristup='PES'") + " and  a_rok='" + G_ROK + "'"));
                source = "select * from " + GCISPRISTUP + " where ksymbol='" + G_KS_Dzn + "' and program='POPLATKY'";
                source += " and  a_rok='" + G_ROK + "'";
            }
            else
            {
                // Fee path: view sums and triggers are switched off. Accesses are selected from
                // all POPLATKY accesses when G_ALLPOPL is set, or otherwise only from those linked
                // to this code in GPRISTUP.
                G_SumyCezVIEW = false;
                G_Trigger = false;
                G_TriggerSAMO = false;
                if (G_ALLPOPL)
                {
                    source = "select * from " + GCISPRISTUP + " where ";
                    source += "pristup IN (Select pristup from " + GPRISTUP + " where program='POPLATKY')";
                }
                else
                {
                    source = "select * from " + GCISPRISTUP + " where ";
                    source += "pristup IN (Select pristup from " + GPRISTUP + " where kod='" + SqlText(SQL_KOD) + "' and program='POPLATKY')";
                }

                // The year filter is added only when GCISPRISTUP has an A_ROK column.
                if ((bool)Utilities.Functions.ExistujeVTabulke(GCISPRISTUP, "A_ROK"))
                {
                    source += " and  a_rok='" + G_ROK + "'";
                }
            }

            // This sort order sets the order of every array entry built below, and so it also
            // decides which symbol ends up first in G_INDKS.
            if (RT.__StringEquals(G_VERSION, "Vrakuňa"))
            {
                source += " order by format";
            }
            else
            {
                source += " order by KSymbol";
            }

            h = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

            // No access rows means the code has no rights, so a message is shown and the login
            // fails.
            if (h == null || (bool)h.BoF)
            {
                Utilities.Functions.OZT("KODY/" + SQL_KOD, "Zadaný kód nemá žiadne prístupové práva");
                if (h != null)
                {
                    h.Close();
                }
                return false;
            }

            // These settings are read from the first access row only, before the loop moves the
            // cursor. zaokr_5centov is used only if the column exists and holds a non-NIL value.
            if (__Usual.__InexactNotEquals(h.FieldInfo(1, "ZAOKR_5CENTOV"), __Usual._NIL))
            {
                if (__Usual.__InexactNotEquals(h.FIELDGET(SymbolTable._zaokr_5centov), __Usual._NIL))
                {
                    G_zaokr_5centov = __Usual.__InexactEquals(h.FIELDGET(SymbolTable._zaokr_5centov), ".T.");
                }
            }
            if (!G_DANZNEHN && !RT.Empty(h.FIELDGET(SymbolTable._datum_su)))
            {
                G_DATUM_SANKCNY_UROK = Core.AllTrim((string)h.FIELDGET(SymbolTable._datum_su));
            }
            if (!RT.Empty(h.FIELDGET(SymbolTable._spis)))
            {
                G_SPIS_CISPRISTUP = (int)h.FIELDGET(SymbolTable._spis);
                G_SPIS = G_SPIS_CISPRISTUP;
            }

            ksNehnut = "";
            ksPes = "";
            // G_KSPodmienkaALL becomes an OR list in parentheses with one term per distinct
            // symbol. For example, symbols 12 and 13 give "( rtrim(ks)='12' or  rtrim(ks)='13')".
            // With no terms it is "()".
            G_KSPodmienkaALL = "(";

            while (!(bool)h.EoF)
            {
                pristup = Core.AllTrim((string)h.FIELDGET(SymbolTable._pristup));
                // typ_ws is read only when the column is found under both spellings. A comma list
                // is expanded into full e-form type names: the earlier names are added to G_TYP_WS
                // here, and the last one stays in typWs for the steps below.
                if (!__Usual.__InexactEquals(h.FieldInfo(1, "TYP_WS"), __Usual._NIL) && !__Usual.__InexactEquals(h.FieldInfo(1, "typ_ws"), __Usual._NIL))
                {
                    typWs = Core.AllTrim((string)h.FIELDGET(SymbolTable._typ_ws));

                    if (RT.Len(typWs) != 0)
                    {
                        if (RT.__StringEquals(typWs, "032,102"))
                        {
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_032");
                            typWs = "esmao.eforms.bratislava.obec_102";
                        }
                        else if (RT.__StringEquals(typWs, "019,033"))
                        {
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_019");
                            typWs = "esmao.eforms.bratislava.obec_033";
                        }
                        else if (RT.__StringEquals(typWs, "010,030,031,086,106"))
                        {
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_010");
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_030");
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_031");
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_086");
                            typWs = "esmao.eforms.bratislava.obec_106";
                        }
                        else if (RT.__StringEquals(typWs, "016,036") || RT.__StringEquals(typWs, "036,016"))
                        {
                            // The 016 form is added only for a G_DANZNEHN code with G_ROZDEL 31,
                            // and the 012 form only for one with G_ROZDEL 2.
                            if (G_DANZNEHN && G_ROZDEL == 31)
                            {
                                RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_016");
                            }
                            typWs = "esmao.eforms.bratislava.obec_036";
                        }
                        else if (RT.__StringEquals(typWs, "012,024") || RT.__StringEquals(typWs, "024,012"))
                        {
                            if (G_DANZNEHN && G_ROZDEL == 2)
                            {
                                RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_012");
                            }
                            typWs = "esmao.eforms.bratislava.obec_024";
                        }
                        else if (RT.__StringEquals(typWs, "019,033"))
                        {
                            RT.AAdd(G_TYP_WS, "esmao.eforms.bratislava.obec_019");
                            typWs = "esmao.eforms.bratislava.obec_033";
                        }
                        else
                        {
                            // Any other value longer than three characters is reported as unknown
                            // and left as it is. A value of up to three characters gets the type
                            // prefix, so "045" becomes "esmao.eforms.bratislava.obec_045".
                            if (RT.Len(typWs) > 3)
                            {
                                Utilities.Functions.OZT("Typ_WS:" + typWs, "Neznámy typ_WS");
                            }
                            else
                            {
                                typWs = "esmao.eforms.bratislava.obec_" + typWs;
                            }
                        }
                    }
                }
                else
                {
                    typWs = "";
                }

                spis = (int)h.FIELDGET(SymbolTable._spis);

                // On the fee path, BYT, POZ and STA rows are not added one by one. Only their
                // symbol is kept in ksNehnut, and from 2013 PES, AUP and AUN rows likewise keep
                // ksPes. Each group is appended as a fixed triple after the loop.
                if (!G_DANZNEHN && (RT.__StringEquals(pristup, "BYT") || RT.__StringEquals(pristup, "POZ") || RT.__StringEquals(pristup, "STA")))
                {
                    ksNehnut = Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol));
                }
                else if (!G_DANZNEHN && (RT.__StringEquals(pristup, "PES") || RT.__StringEquals(pristup, "AUP") || RT.__StringEquals(pristup, "AUN")) && RT.Val(G_ROK) >= 2013)
                {
                    ksPes = Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol));
                }
                else
                {
                    // With G_ZENMENEX, a G_DANZNEHN STA or POZ row whose type contains 001 gets an
                    // empty type slot. PES, AUP and AUN rows add no type unless G_ROZDEL is 31, 23
                    // or 24 respectively. Any other non-empty type is added to G_TYP_WS and also
                    // appended to G_TYP_WS_TXT.
                    if (G_ZENMENEX)
                    {
                        if (G_DANZNEHN && Core.At("001", typWs) > 0 && (RT.__StringEquals(Core.Upper(pristup), "STA") || RT.__StringEquals(Core.Upper(pristup), "POZ")))
                        {
                            RT.AAdd(G_TYP_WS, "");
                        }
                        else if (RT.__StringEquals(pristup, "PES") && G_ROZDEL != 31)
                        {
                        }
                        else if (RT.__StringEquals(pristup, "AUP") && G_ROZDEL != 23)
                        {
                        }
                        else if (RT.__StringEquals(pristup, "AUN") && G_ROZDEL != 24)
                        {
                        }
                        else if (RT.Len(typWs) != 0)
                        {
                            RT.AAdd(G_TYP_WS, typWs);
                            G_TYP_WS_TXT += typWs;
                        }
                    }
                    else
                    {
                        // Without G_ZENMENEX, the same empty-slot rule applies to types containing
                        // 024, and any other non-empty type is added.
                        if (G_DANZNEHN && Core.At("024", typWs) > 0 && (RT.__StringEquals(Core.Upper(pristup), "STA") || RT.__StringEquals(Core.Upper(pristup), "POZ")))
                        {
                            RT.AAdd(G_TYP_WS, "");
                        }
                        else if (RT.Len(typWs) != 0)
                        {
                            RT.AAdd(G_TYP_WS, typWs);
                            G_TYP_WS_TXT += typWs;
                        }
                    }
                    // G_PRISTUP, G_KS, G_FORMAT_BEZ_ROK, G_FORMAT and G_NAME each get exactly one
                    // entry per row here, which keeps them aligned by index.
                    RT.AAdd(G_PRISTUP, pristup);
                    RT.AAdd(G_KS, Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol)));

                    formatTab = Core.AllTrim((string)h.FIELDGET(SymbolTable._format));
                    RT.AAdd(G_FORMAT_BEZ_ROK, Core.Upper(formatTab));
                    // From 2012 on, the year is appended to the table name. For example, format
                    // "verej" in 2015 gives "VEREJ2015" in G_FORMAT and "VEREJ" in
                    // G_FORMAT_BEZ_ROK.
                    if (RT.Val(G_ROK) > 2011)
                    {
                        formatTab += G_ROK;
                    }
                    RT.AAdd(G_FORMAT, Core.Upper(formatTab));

                    RT.AAdd(G_NAME, Core.AllTrim((string)h.FIELDGET(SymbolTable._meno)));

                    // Each symbol enters G_INDKS only once. It gets a zero in G_SUMAKS at the same
                    // index and one OR term in G_KSPodmienkaALL.
                    if (RT.AScan(G_INDKS, Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol))) == 0)
                    {
                        RT.AAdd(G_INDKS, Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol)));
                        RT.AAdd(G_SUMAKS, 0);
                        if (RT.Len(G_KSPodmienkaALL) > 1)
                        {
                            G_KSPodmienkaALL += " or ";
                        }
                        G_KSPodmienkaALL += " rtrim(ks)='" + Core.AllTrim((string)h.FIELDGET(SymbolTable._ksymbol)) + "'";
                    }

                    // For G_DANZNEHN, a row's non-empty spis is used only when its format matches
                    // G_ROZDEL: 2 with BYT, 31 with PES, 23 with AUTPRED, 24 with AUTNEVYH.
                    if (G_DANZNEHN)
                    {
                        if (!RT.Empty(spis))
                        {
                            if (G_ROZDEL == 2 && RT.__StringEquals(Core.Upper(Core.AllTrim((string)h.FIELDGET(SymbolTable._format))), "BYT"))
                            {
                                G_SPIS = spis;
                                G_SPIS_CISPRISTUP = spis;
                            }
                            else if (G_ROZDEL == 31 && RT.__StringEquals(Core.Upper(Core.AllTrim((string)h.FIELDGET(SymbolTable._format))), "PES"))
                            {
                                G_SPIS = spis;
                                G_SPIS_CISPRISTUP = spis;
                            }
                            else if (G_ROZDEL == 23 && RT.__StringEquals(Core.Upper(Core.AllTrim((string)h.FIELDGET(SymbolTable._format))), "AUTPRED"))
                            {
                                G_SPIS = spis;
                                G_SPIS_CISPRISTUP = spis;
                            }
                            else if (G_ROZDEL == 24 && RT.__StringEquals(Core.Upper(Core.AllTrim((string)h.FIELDGET(SymbolTable._format))), "AUTNEVYH"))
                            {
                                G_SPIS = spis;
                                G_SPIS_CISPRISTUP = spis;
                            }
                        }
                    }

                    // A BYT row's predpis always overwrites G_PREDPIS, while other rows fill it
                    // only while it is still empty.
                    if (RT.__StringEquals(Core.Upper(pristup), "BYT") && __Usual.__InexactNotEquals(h.FieldInfo(1, "PREDPIS"), __Usual._NIL))
                    {
                        G_PREDPIS = Core.AllTrim((string)h.FIELDGET(SymbolTable._predpis));
                    }
                    if (RT.Empty(G_PREDPIS) && __Usual.__InexactNotEquals(h.FieldInfo(1, "PREDPIS"), __Usual._NIL))
                    {
                        G_PREDPIS = Core.AllTrim((string)h.FIELDGET(SymbolTable._predpis));
                    }
                }
                h.Skip();
            }
            G_KSPodmienkaALL += ")";
            // The TYP_WS column check is made while the cursor is still open, and its result later
            // decides whether the PES-group types are added.
            bool maTypWs = __Usual.__InexactNotEquals(h.FieldInfo(1, "TYP_WS"), __Usual._NIL);
            h.Close();

            // In these two versions, on the fee path with exactly one access, a positive spis
            // stored for this code and access in GPRISTUP replaces the GCISPRISTUP value, and
            // G_SPIS_CISPRISTUP is set to 0.
            if (RT.__StringEquals(G_VERSION, "Podunajské Biskupice") || RT.__StringEquals(G_VERSION, "Stupava"))
            {
                if (!G_DANZNEHN)
                {
                    if ((bool)Utilities.Functions.ExistujeVTabulke(GPRISTUP, "SPIS"))
                    {
                        if (RT.Len(G_PRISTUP) == 1)
                        {
                            spisPristup = (int)Utilities.Functions.SelectValueNumeric(GPRISTUP, "spis",
                                "kod='" + SqlText(SQL_KOD) + "' and program='POPLATKY' and pristup='" + (string)G_PRISTUP[0] + "'");

                            G_SPIS_PRISTUP = spisPristup;
                            if (G_SPIS_PRISTUP > 0)
                            {
                                G_SPIS = G_SPIS_PRISTUP;
                                G_SPIS_CISPRISTUP = 0;
                            }
                        }
                    }
                }
            }
            // BYT, POZ and STA are appended as a triple that shares ksNehnut. The year is added to
            // each format name for every year other than 2011.
            if (!G_DANZNEHN && !RT.Empty(ksNehnut))
            {
                RT.AAdd(G_PRISTUP, "BYT");
                RT.AAdd(G_PRISTUP, "POZ");
                RT.AAdd(G_PRISTUP, "STA");

                RT.AAdd(G_KS, ksNehnut);
                RT.AAdd(G_KS, ksNehnut);
                RT.AAdd(G_KS, ksNehnut);

                RT.AAdd(G_FORMAT_BEZ_ROK, "BYT");
                RT.AAdd(G_FORMAT_BEZ_ROK, "POZEMKY");
                RT.AAdd(G_FORMAT_BEZ_ROK, "STAVBY");

                RT.AAdd(G_FORMAT, "BYT" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                RT.AAdd(G_FORMAT, "POZEMKY" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                RT.AAdd(G_FORMAT, "STAVBY" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));

                RT.AAdd(G_NAME, "Byt");
                RT.AAdd(G_NAME, "Pozemky");
                RT.AAdd(G_NAME, "stavby");
                // Senec without G_ZENMENEX puts the raw text "012,024" into the first type slot of
                // the triple, and the other versions add three empty slots.
                if (RT.__StringEquals(G_VERSION, "Senec") && !G_ZENMENEX)
                {
                    RT.AAdd(G_TYP_WS, "012,024");
                    RT.AAdd(G_TYP_WS, "");
                    RT.AAdd(G_TYP_WS, "");
                }
                else
                {
                    RT.AAdd(G_TYP_WS, "");
                    RT.AAdd(G_TYP_WS, "");
                    RT.AAdd(G_TYP_WS, "");
                }
                // ksNehnut gets its own G_INDKS entry with a zero sum.
                RT.AAdd(G_INDKS, ksNehnut);
                RT.AAdd(G_SUMAKS, 0);
            }

            if (!G_DANZNEHN && !RT.Empty(ksPes))
            {
                if (RT.Val(G_ROK) >= 2013)
                {
                    // With old_dzn in rozne, only ksPes is put into G_INDKS and no PES, AUP and
                    // AUN triple is added. In the two other branches the same triple is added.
                    if (Core.At("old_dzn", G_KODY_ROZNE) != 0)
                    {
                        RT.AAdd(G_INDKS, ksPes);
                    }
                    else if (G_IbaCitanie)
                    {
                        RT.AAdd(G_PRISTUP, "PES");
                        RT.AAdd(G_PRISTUP, "AUP");
                        RT.AAdd(G_PRISTUP, "AUN");
                        RT.AAdd(G_KS, ksPes);
                        RT.AAdd(G_KS, ksPes);
                        RT.AAdd(G_KS, ksPes);

                        RT.AAdd(G_FORMAT_BEZ_ROK, "PES");
                        RT.AAdd(G_FORMAT_BEZ_ROK, "AUTPRED");
                        RT.AAdd(G_FORMAT_BEZ_ROK, "AUTNEVYH");

                        RT.AAdd(G_FORMAT, "PES" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_FORMAT, "AUTPRED" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_FORMAT, "AUTNEVYH" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_NAME, "Pes");
                        RT.AAdd(G_NAME, "Aut.pred.");
                        RT.AAdd(G_NAME, "Aut.nevyh.");
                    }
                    else
                    {
                        RT.AAdd(G_PRISTUP, "PES");
                        RT.AAdd(G_PRISTUP, "AUP");
                        RT.AAdd(G_PRISTUP, "AUN");
                        RT.AAdd(G_KS, ksPes);
                        RT.AAdd(G_KS, ksPes);
                        RT.AAdd(G_KS, ksPes);

                        RT.AAdd(G_FORMAT_BEZ_ROK, "PES");
                        RT.AAdd(G_FORMAT_BEZ_ROK, "AUTPRED");
                        RT.AAdd(G_FORMAT_BEZ_ROK, "AUTNEVYH");

                        RT.AAdd(G_FORMAT, "PES" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_FORMAT, "AUTPRED" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_FORMAT, "AUTNEVYH" + (!RT.__StringEquals(G_ROK, "2011") ? G_ROK : ""));
                        RT.AAdd(G_NAME, "Pes");
                        RT.AAdd(G_NAME, "Aut.pred.");
                        RT.AAdd(G_NAME, "Aut.nevyh.");
                    }
                    // If the access table has a TYP_WS column, four e-form types are appended.
                    if (maTypWs)
                    {
                        typWs = "esmao.eforms.bratislava.obec_036";
                        RT.AAdd(G_TYP_WS, typWs);

                        typWs = "esmao.eforms.bratislava.obec_016";
                        RT.AAdd(G_TYP_WS, typWs);

                        typWs = "esmao.eforms.bratislava.obec_015";
                        RT.AAdd(G_TYP_WS, typWs);

                        typWs = "esmao.eforms.bratislava.obec_014";
                        RT.AAdd(G_TYP_WS, typWs);
                    }
                }

                // ksPes is added with a zero sum only when it is not already in G_INDKS.
                if (RT.AScan(G_INDKS, ksPes) == 0)
                {
                    RT.AAdd(G_INDKS, ksPes);
                    RT.AAdd(G_SUMAKS, 0);
                }
            }
            // On the fee path, the cadastre text and the cadastre flag are always cleared.
            if (!G_DANZNEHN)
            {
                G_IKNtext = "";
                G_KATASTER = false;
            }

            // More than one distinct symbol forces read-only mode and shows a warning, unless
            // rozne contains old_dzn.
            if (RT.Len(G_INDKS) > 1 && !G_IbaCitanie)
            {
                if (Core.At("old_dzn", G_KODY_ROZNE) == 0)
                {
                    RT.__InternalSend(oShellOkno, "WarningMessage", new __Usual[] { "Oznam", "Súčasná práca s viacerými KS je povolená iba v pasívnom režime" });
                    G_IbaCitanie = true;
                }
            }
            // The first collected symbol becomes G_KSYMBOL and is also the basis of the filters
            // below.
            G_KSYMBOL = (string)G_INDKS[0];

            // These defaults hold unless the Petržalka branch below changes them, and the year
            // filters always compare A_ROK with G_ROK.
            G_KSPodmienkaHlavny = "rtrim(ks) in ('13','12')";
            G_KSPodsubor = false;
            G_KSHlavnySubor = false;
            G_RokPodmienka = "A_ROK='" + G_ROK + "'";
            G_RokPodmienkaNedopl = "A_ROK='" + G_ROK + "'";
            // Petržalka with a single VEREJ access is a special case. CCODE IBAVEREJ, or a first
            // symbol of 12, makes the session a sub-file filtered by that one symbol. Otherwise it
            // is the main file filtered by 13 and 12 together.
            if (RT.__StringEquals(G_VERSION, "Petržalka") && Core.Upper((string)G_FORMAT_BEZ_ROK[0]) == "VEREJ" && RT.Len(G_FORMAT_BEZ_ROK) == 1)
            {
                if (RT.__StringEquals(Core.Upper(CCODE), "IBAVEREJ"))
                {
                    G_KSPodmienka = "rtrim(ks)='" + (string)G_INDKS[0] + "'";
                    G_KSPodmienkaUhrady = "rtrim(kspopl)='" + (string)G_INDKS[0] + "'";
                    G_KSPodmienkaIbaKS = "rtrim(ks)";
                    G_KSPodmienkaIbaKSUhrady = "rtrim(kspopl)";
                    G_KSPodsubor = true;
                }
                else if (__Usual.__InexactEquals(G_INDKS[0], "12"))
                {
                    G_KSPodmienka = "rtrim(ks)='" + (string)G_INDKS[0] + "'";
                    G_KSPodmienkaUhrady = "rtrim(kspopl)='" + (string)G_INDKS[0] + "'";
                    G_KSPodmienkaIbaKS = "rtrim(ks)";
                    G_KSPodmienkaIbaKSUhrady = "rtrim(kspopl)";
                    G_KSPodsubor = true;
                }
                else
                {
                    G_KSPodmienka = G_KSPodmienkaHlavny;
                    G_KSPodmienkaUhrady = "rtrim(kspopl) in ('13','12')";
                    G_KSPodmienkaIbaKS = "rtrim(ks)";
                    G_KSPodmienkaIbaKSUhrady = "rtrim(kspopl)";
                    G_KSHlavnySubor = true;
                }
            }
            else
            {
                // In all other cases, records are filtered by the first symbol, and so are
                // payments unless the 2013 rule below applies.
                G_KSPodmienka = "rtrim(ks)='" + (string)G_INDKS[0] + "'";
                // From 2013, payments for a G_DANZNEHN code are matched against the four symbols
                // 02, 31, 23 and 24 instead of the first symbol.
                if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    G_KSUHRADYDZN2013 = "('02','31','23','24')";
                    G_KSPodmienkaUhrady = "rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    G_KSPodmienkaUhrady = "rtrim(kspopl)='" + (string)G_INDKS[0] + "'";
                }
                G_KSPodmienkaIbaKS = "rtrim(ks)";
                G_KSPodmienkaIbaKSUhrady = "rtrim(kspopl)";
            }

            // A writable fee-path session with exactly one table fetches that table's first row
            // only to find the optional columns PREPLATOK and UHRADA_BEZ_UHRADY. A failed query
            // refuses the login.
            if (!G_DANZNEHN && RT.Len(G_FORMAT) == 1 && !G_IbaCitanie)
            {
                source = "select TOP 1 * from " + (string)G_FORMAT[0];
                k = (SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(source));

                if (k == null)
                {
                    return false;
                }
                // These flags are only ever set to true here and are never cleared in this method.
                if (__Usual.__InexactNotEquals(k.FieldInfo(1, "PREPLATOK"), __Usual._NIL))
                {
                    G_PREPL_DO_POPLATKU = true;
                }
                if (__Usual.__InexactNotEquals(k.FieldInfo(1, "UHRADA_BEZ_UHRADY"), __Usual._NIL))
                {
                    G_UHRADA_BEZ_UHRADY = true;
                }
            }

            // Multiple installments are switched on for every fee-path session, and for G_DANZNEHN
            // sessions only from 2013.
            if (!G_DANZNEHN)
            {
                G_ZMLUVY_VIAC_SPLATOK = true;
            }
            else
            {
                if (RT.Val(G_ROK) >= 2013)
                {
                    G_ZMLUVY_VIAC_SPLATOK = true;
                }
            }

            // A welnozo login is shown the collected G_TYP_WS list so it can be checked.
            if (RT.__StringEquals(Core.Lower(SQL_KOD_LOGIN), "welnozo") && RT.Len(G_TYP_WS) != 0)
            {
                Utilities.Functions.ZobrazPole(G_TYP_WS, "G_TYP_WS nastavený vo VyberPristup");
            }

            // All globals are filled, so the caller may proceed with the session.
            return true;
        }
    }
}
