/*
 * Forgets or restores one taxpayer identified by rodcis by rewriting priezvisko as
 * Crypt(RTrim(priezvisko),31) in every table that holds that rodcis, year by year from a start
 * year down to 1994. The code first reads the taxpayer's evidpopl row, refuses legal persons,
 * checks the GDPR marker table and asks for confirmation. Years up to 2010 are looked up in a
 * separate database per year, whose tables are found by scanning columns. Later years use tables
 * in the current database, found through e_skratka and cispristup. Lookups run on the passed
 * SQLConnection, while all changes go through oShellOkno's StmtExec and end in its Commit or
 * Rollback.
 */
namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// The four arguments arrive positionally in u, in the order listed here. The finally block
        /// writes u[2] and u[3] back, so the caller sees the defaulted flag and the year actually
        /// used.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pspojenie", "pRodcis", "pObnovenie", "pOdRoku" })]
        public static XSharp.__Usual GDPRZabudnutie(params XSharp.__Usual[] u)
        {
            // Missing trailing arguments become NIL, so the function accepts fewer than four
            // values; nParams also guards the write-back in finally.
            int nParams = u == null ? 0 : u.Length;
            XSharp.__Usual oS = nParams < 1 ? XSharp.__Usual._NIL : u[0];
            XSharp.__Usual uRodcis = nParams < 2 ? XSharp.__Usual._NIL : u[1];
            XSharp.__Usual lObnovenie = nParams < 3 ? XSharp.__Usual._NIL : u[2];
            XSharp.__Usual uOdRoku = nParams < 4 ? XSharp.__Usual._NIL : u[3];
            VO.SQLSelect oq;
            string cUlica, cRc, cPriez, cMeno, cTitul, cNazov, cPrav;
            string cUlica_sifra, cRc_sifra, cPriez_sifra, cMeno_sifra, cTitul_sifra, cNazov_sifra;
            string oSt, cOdpoved, cRod_rs, cKMD_old, cT, cKMD, cObj;
            XSharp.__Array aRozdel, aKs, aROK;
            int i, nPSC, h, n;
            uint i1, i2, i5;
            string cStl, cDbPrefix, dbpopl, ccDB;
            bool lDan, lMalo;
            XSharp.__Array aCont, aPom, aObjekty;
            XSharp.__Array aSoz, aProg;
            string cSO;
            bool lPred, lPriez;
            string cSt;
            VO.SQLConnection oSpojenie;
            try
            {
                cUlica = "";
                cRc = "";
                cPriez = "";
                cMeno = "";
                cTitul = "";
                cNazov = "";
                cPrav = "";
                cUlica_sifra = "";
                cRc_sifra = "";
                cPriez_sifra = "";
                cMeno_sifra = "";
                cTitul_sifra = "";
                cNazov_sifra = "";
                oSt = "";
                cOdpoved = "";
                cRod_rs = "";
                cKMD_old = "";
                cT = "";
                cKMD = "";
                cObj = "";
                cStl = "";
                cDbPrefix = "";
                dbpopl = "";
                ccDB = "";
                // aCont tables are updated for every year from 2011 on, filtered by a_rok. aPom
                // and aObjekty are table name stems that get the year appended and are used only
                // when the real estate symbol "02" appears.
                aCont = new XSharp.__Array(new XSharp.__Usual[] { "dovpredpis", "pokuty", "penale1", "urok1", "nedopl", "doklady", "splatky" });
                aPom = new XSharp.__Array(new XSharp.__Usual[] { "byt", "stavby", "pozemky" });
                aObjekty = new XSharp.__Array(new XSharp.__Usual[] { "pes", "autpred", "autnevyh" });
                cSO = "";
                cSt = "";
                // The text of G_DAP_GDPR is searched for "rcico" to choose which RČ the forget
                // report shows, and it is passed as the third argument to CryptEvidpopl.
                cSt = Global.Functions.G_DAP_GDPR;
                oSpojenie = (VO.SQLConnection)XSharp.__Usual.ToObject(oS);
                dbpopl = Global.Functions.SQL_DATABAZA;
                // A missing restore flag means forget mode; the false value also reaches the
                // caller through u[2].
                if (XSharp.__Usual.__InexactEquals(lObnovenie, XSharp.__Usual._NIL)) { lObnovenie = false; }

                // rodcis becomes trimmed numeric text and is concatenated without quotes into
                // every WHERE clause below, e.g. 12345 gives "rodcis=12345".
                cRod_rs = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(uRodcis));
                // Each personal field is selected twice: raw, and passed through the Crypt
                // function of the GCryptZdroj database with the argument 31. The raw values feed
                // the forget report and the _sifra values feed the restore report.
                oSt = "select rodcis,rc,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(rc),31) as rc_sifra,priezvisko,[" +
                    Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(priezvisko),31) as priezvisko_sifra";
                oSt = oSt + ",prav,ulica,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(ulica),31) as ulica_sifra";
                oSt = oSt + ",titul,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(titul),31) as titul_sifra";
                oSt = oSt + ",meno,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(meno),31) as meno_sifra";
                oSt = oSt + ",psc,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(psc),31) as psc_sifra";
                oSt = oSt + ",nazov,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(nazov),31) as nazov_sifra";
                oSt = oSt + " from " + dbpopl + ".dbo.evidpopl where rodcis=" + cRod_rs;
                oq = new VO.SQLSelect(UTILDZN.Functions.SQLO(oSt), oSpojenie); oq.Execute();
                // A non-NIL Status after Execute signals a failed query. The error is shown and an
                // empty string is returned before anything is changed.
                if (!XSharp.__Usual.__InexactEquals(((VO.DataServer)oq).Status, XSharp.__Usual._NIL))
                {
                    XSharp.RT.Functions.Send(oq.ErrInfo, "ShowErrorMsg");
                    oq = null;
                    return "";
                }
                // BoF and EoF both true means an empty result, i.e. this rodcis is not in the
                // current evidpopl.
                if ((bool)((VO.DataServer)oq).BoF && (bool)((VO.DataServer)oq).EoF)
                {
                    ((VO.DataServer)oq).Close();
                    UTILDZN.Functions.OZT("Upozornenie", "V " + dbpopl + ".dbo.evidpopl neexistuje VS:" + cRod_rs);
                    return "";
                }
                cPrav = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("prav"));
                cUlica = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("ulica"));
                cRc = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("rc"));
                cPriez = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("priezvisko"));
                // psc is read as a number, and n keeps a copy for the restore report, so both
                // reports print the postal code as stored.
                nPSC = (int)((VO.DataServer)oq).FIELDGET("psc");
                cNazov = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("nazov"));
                cMeno = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("meno"));
                cTitul = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("titul"));
                cUlica_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("ulica_sifra"));
                cRc_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("rc_sifra"));
                cPriez_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("priezvisko_sifra"));
                n = nPSC;
                cNazov_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("nazov_sifra"));
                cMeno_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("meno_sifra"));
                cTitul_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("titul_sifra"));
                ((VO.DataServer)oq).Close();

                // The text ".T." in prav marks a legal person, which is refused before the GDPR
                // check or any update.
                if (XSharp.RT.Functions.__StringEquals(cPrav, ".T."))
                {
                    UTILDZN.Functions.OZT("Oznam", "Zabudnutie pre právnickú osobu nie je možné");
                    return "";
                }
                // The restore report prints the _sifra values and always takes RČ from rc_sifra.
                // The forget report prints raw values and uses rc_sifra only when cSt contains
                // "rcico".
                if ((bool)lObnovenie)
                {
                    cOdpoved = "VS:" + cRod_rs + "   ";
                    if (XSharp.Core.Functions.At("rcico", cSt) != 0)
                    {
                        cOdpoved = cOdpoved + "RČ:" + cRc_sifra + "\r\n";
                    }
                    else
                    {
                        cOdpoved = cOdpoved + "RČ:" + cRc_sifra + "\r\n";
                    }
                    cOdpoved = cOdpoved + "Meno:" + cTitul_sifra + " " + cMeno_sifra + " " + cPriez_sifra;
                    cOdpoved = cOdpoved + "\r\nAdresa:" + cUlica_sifra + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(n)) + " " + cNazov_sifra;
                    cOdpoved = cOdpoved + "\r\n-------------------------------------------------------------";
                }
                else
                {
                    cOdpoved = "VS:" + cRod_rs + "   ";
                    if (XSharp.Core.Functions.At("rcico", cSt) != 0)
                    {
                        cOdpoved = cOdpoved + "RČ:" + cRc_sifra + "\r\n";
                    }
                    else
                    {
                        cOdpoved = cOdpoved + "RČ:" + cRc + "\r\n";
                    }
                    cOdpoved = cOdpoved + "Meno:" + cTitul + " " + cMeno + " " + cPriez;
                    cOdpoved = cOdpoved + "\r\nAdresa:" + cUlica + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPSC)) + " " + cNazov;
                    cOdpoved = cOdpoved + "\r\n-------------------------------------------------------------";
                }
                lMalo = false;
                // lMalo becomes true only in restore mode once a marker row is found; it later
                // chooses between deleting and inserting that marker.
                if ((bool)lObnovenie)
                {
                    // In restore mode the caller's year is replaced by the year stored in the
                    // marker row, so the same span of years is processed as when the taxpayer was
                    // forgotten.
                    uOdRoku = UTILDZN.Functions.SelectValueString("GDPR", "rok", "rodcis=" + cRod_rs + " and druh=[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt]('Zabudnutie',31)");
                    if (!XSharp.RT.Functions.Empty(uOdRoku))
                    {
                        lMalo = true;
                        aROK = new XSharp.__Array();
                        i = (int)XSharp.RT.Functions.Val((string)uOdRoku);
                        // Years run from the start year down to 1994, e.g. "2015" gives "2015",
                        // "2014" … "1994", which is 22 entries; a value below 1994 leaves aROK
                        // empty.
                        while (i >= 1994)
                        {
                            XSharp.RT.Functions.AAdd(aROK, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)));
                            i -= 1;
                        }
                    }
                    else
                    {
                        UTILDZN.Functions.OZT("Upozornenie", "Poplatník " + cPriez + " nie je zabudnutý");
                        return "";
                    }
                    // Declining the prompt returns before any statement is sent to oShellOkno.
                    if (!(bool)UTILDZN.Functions.OznamOtazka("Obnovenie ", "Chceš naozaj obnoviť poplatníka " + cPriez_sifra))
                    {
                        return "";
                    }
                }
                else
                {
                    // A marker row whose druh equals the encrypted 'Zabudnutie' means the taxpayer
                    // was already forgotten. Going on would pass the surnames through Crypt a
                    // second time.
                    if (UTILDZN.Functions.SelectPocet("GDPR", "rodcis=" + cRod_rs + " and druh=[" +
                        Global.Functions.GCryptZdroj + "].[dbo].[Crypt]('Zabudnutie',31)") > 0)
                    {
                        UTILDZN.Functions.OZT("Upozornenie", "Poplatník je už zabudnutý");
                        return "";
                    }
                    aROK = new XSharp.__Array();
                    // A start year below 1994 gives an empty list, so no year tables are touched,
                    // but the marker row is still inserted at the end.
                    i = (int)XSharp.RT.Functions.Val((string)uOdRoku);
                    while (i >= 1994)
                    {
                        XSharp.RT.Functions.AAdd(aROK, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)));
                        i -= 1;
                    }
                    if (!(bool)UTILDZN.Functions.OznamOtazka("Zabudnutie ", "Chceš naozaj zabudnúť poplatníka " + cPriez))
                    {
                        return "";
                    }
                }
                // cDbPrefix is learned while processing 2010 and reused for older years. The list
                // is descending, so 2010 comes before 2009 … 1994 whenever the start year is 2010
                // or later.
                cDbPrefix = "";
                // The loop counts from 1, while the C# indexer is zero-based, hence i1 - 1.
                for (i1 = 1; i1 <= XSharp.RT.Functions.Len(aROK); i1++)
                {
                    cObj = "";
                    aRozdel = new XSharp.__Array();
                    aKs = new XSharp.__Array();

                    // For years up to 2010, cSt is blanked, so CryptEvidpopl gets an empty third
                    // argument for these databases.
                    if (XSharp.RT.Functions.Val((string)aROK[(int)i1 - 1]) <= 2010)
                    {
                        cSt = "";
                        ccDB = (string)GDPR_ZistiMenoPoplatkovejDatabazy(aROK[(int)i1 - 1], Global.Functions.SQL_UCTZDROJ);
                        if (XSharp.__Usual.__InexactEquals(aROK[(int)i1 - 1], "2010") && !XSharp.RT.Functions.Empty(ccDB))
                        {
                            // Removing "2010" from the 2010 database name gives the prefix, e.g.
                            // abc2010 gives abc. A later year with no registered name, such as
                            // 2008, then falls back to abc2008.
                            cDbPrefix = XSharp.RT.Functions.StrTran(ccDB, "2010", "");
                        }
                        if (XSharp.RT.Functions.Empty(ccDB))
                        {
                            if (!XSharp.RT.Functions.Empty(cDbPrefix))
                            {
                                ccDB = (string)(cDbPrefix + aROK[(int)i1 - 1]);
                            }
                            else
                            {
                                // A year with no registered name and no prefix learned from 2010
                                // is skipped without a message.
                                continue;
                            }
                        }

                        // At returns 0 when the year text is absent from the database name; that
                        // entry is reported as misconfigured and the year is skipped.
                        if (XSharp.Core.Functions.At((string)aROK[(int)i1 - 1], ccDB) == 0)
                        {
                            UTILDZN.Functions.OZT("Oznam", "Pravdepodobne nesprávne zadaná DBPOPL=" + ccDB + "  v PARAMSAM pre rok " + aROK[(int)i1 - 1] + "- neobsahuje " + aROK[(int)i1 - 1]);
                            continue;
                        }
                        oSt = "select [" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(priezvisko),31) as priezvisko_sifra,* from " + ccDB + ".dbo.evidpopl where rodcis=" + cRod_rs;
                        oq = new VO.SQLSelect(UTILDZN.Functions.SQLO(oSt), oSpojenie); oq.Execute();
                        if (!XSharp.__Usual.__InexactEquals(((VO.DataServer)oq).Status, XSharp.__Usual._NIL))
                        {
                            cT = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(((VO.DataServer)oq).Status), "description");
                            // Errors mentioning an invalid object, such as a missing evidpopl in
                            // that database, are skipped silently; other errors are shown titled
                            // with the year.
                            if (XSharp.Core.Functions.At("invalid object", XSharp.Core.Functions.Lower(cT)) == 0)
                            {
                                UTILDZN.Functions.OZT(aROK[(int)i1 - 1], cT);
                            }
                            oq = null;
                            continue;
                        }
                        if ((bool)((VO.DataServer)oq).BoF && (bool)((VO.DataServer)oq).EoF)
                        {
                            UTILDZN.Functions.OZT("Prázdna evidpopl", "BOF - nemalo by nastať");
                            continue;
                        }
                        // A taxpayer missing from that year's evidpopl ends the year at the check
                        // above, so only years where the taxpayer exists reach the table scan.
                        cPriez = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("priezvisko"));
                        cPriez_sifra = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("priezvisko_sifra"));
                        ((VO.DataServer)oq).Close();
                        aProg = new XSharp.__Array();
                        // Each table name from NaplnSysObjects is probed with a one-row select to
                        // read its columns. Tables that fail to open or are empty are left out.
                        aSoz = (XSharp.__Array)NaplnSysObjects(oSpojenie, ccDB);
                        for (i2 = 1; i2 <= XSharp.RT.Functions.Len(aSoz); i2++)
                        {
                            cSO = XSharp.Core.Functions.AllTrim((string)aSoz[(int)i2 - 1]);
                            oSt = "select top 1 * from " + ccDB + ".dbo." + cSO;
                            oq = new VO.SQLSelect(UTILDZN.Functions.SQLO(oSt), oSpojenie); oq.Execute();
                            if (!XSharp.__Usual.__InexactEquals(((VO.DataServer)oq).Status, XSharp.__Usual._NIL))
                            {
                                cT = (string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(((VO.DataServer)oq).Status), "description");
                                UTILDZN.Functions.OZT(aROK[(int)i1 - 1] + "/" + cSO, cT);
                                oq = null;
                                continue;
                            }
                            if ((bool)((VO.DataServer)oq).BoF && (bool)((VO.DataServer)oq).EoF)
                            {
                                continue;
                            }
                            lPred = false;
                            lPriez = false;
                            h = 1;
                            while (h <= ((VO.DataServer)oq).FCount)
                            {
                                // FieldInfo(1, h) is compared as the lowercased column name. A
                                // table qualifies only when it has both a rodcis and a priezvisko
                                // column.
                                cStl = XSharp.Core.Functions.Lower((string)oq.FieldInfo(1, h));
                                if (XSharp.RT.Functions.__StringEquals(cStl, "rodcis"))
                                {
                                    lPred = true;
                                }
                                if (XSharp.RT.Functions.__StringEquals(cStl, "priezvisko"))
                                {
                                    lPriez = true;
                                }
                                h += 1;
                            }
                            if (lPred && lPriez)
                            {
                                XSharp.RT.Functions.AAdd(aProg, cSO);
                            }
                        }
                        for (i5 = 1; i5 <= XSharp.RT.Functions.Len(aProg); i5++)
                        {
                            cObj = (string)(cObj + (" " + aProg[(int)i5 - 1] + " "));
                            cKMD = (string)("update " + ccDB + ".dbo." + aProg[(int)i5 - 1] + " set priezvisko=[" +
                                Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(priezvisko),31) where rodcis=" + cRod_rs);
                            // Only priezvisko is rewritten. A failing statement calls Rollback on
                            // oShellOkno and returns NIL, ending the whole run.
                            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                            {
                                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                return XSharp.__Usual._NIL;
                            }
                        }
                        // The appended label makes cObj non-empty, so every processed year up to
                        // 2010 gets a report section; CryptEvidpopl then handles that database's
                        // evidpopl.
                        cObj = cObj + "\r\nEVIDPOPL ";
                        CryptEvidpopl(ccDB, cRod_rs, cSt);
                        if (!XSharp.RT.Functions.Empty(cObj))
                        {
                            cOdpoved = (string)(cOdpoved + ("\r\n\r\n" + aROK[(int)i1 - 1] + "\r\n" + "-----------------------------------" + "\r\n" + cObj));
                        }
                    }
                    else if (XSharp.RT.Functions.Val((string)aROK[(int)i1 - 1]) >= 2011)
                    {
                        cSt = Global.Functions.G_DAP_GDPR;
                        // 2011 reads e_skratka without a suffix, and later years read e_skratka
                        // plus the year, e.g. e_skratka2015; its rows give the ks symbols this
                        // rodcis has in that year.
                        if (XSharp.__Usual.__InexactEquals(aROK[(int)i1 - 1], "2011"))
                        {
                            oSt = "select * from " + dbpopl + ".dbo.e_skratka where rodcis=" + cRod_rs;
                        }
                        else
                        {
                            oSt = (string)("select * from " + dbpopl + ".dbo.e_skratka" + aROK[(int)i1 - 1] + " where rodcis=" + cRod_rs);
                        }
                        oq = new VO.SQLSelect(UTILDZN.Functions.SQLO(oSt), oSpojenie); oq.Execute();
                        if (!XSharp.__Usual.__InexactEquals(((VO.DataServer)oq).Status, XSharp.__Usual._NIL))
                        {
                            oq = null;
                            // A failed e_skratka query ends the whole year loop, leaving all older
                            // years unprocessed. The code still goes on to the G_ROK_LAST check,
                            // the marker statement and Commit.
                            break;
                        }
                        if (!((bool)((VO.DataServer)oq).BoF && (bool)((VO.DataServer)oq).EoF))
                        {
                            while (!(bool)((VO.DataServer)oq).EoF)
                            {
                                XSharp.RT.Functions.AAdd(aKs, XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("ks")));
                                XSharp.RT.Functions.AAdd(aRozdel, ((VO.DataServer)oq).FIELDGET("rozdel"));
                                ((VO.DataServer)oq).Skip();
                            }
                        }
                        ((VO.DataServer)oq).Close();
                        lDan = false;
                        for (i2 = 1; i2 <= XSharp.RT.Functions.Len(aKs); i2++)
                        {
                            // Each ks symbol is looked up in cispristup for the year; single
                            // quotes are doubled so the symbol stays a valid string literal.
                            oSt = (string)("select * from " + dbpopl + ".dbo.cispristup where a_rok='" + aROK[(int)i1 - 1] + "' and ksymbol='" +
                                XSharp.RT.Functions.StrTran((string)aKs[(int)i2 - 1], "'", "''") + "'");
                            oq = new VO.SQLSelect(UTILDZN.Functions.SQLO(oSt), oSpojenie); oq.Execute();
                            if (!XSharp.__Usual.__InexactEquals(((VO.DataServer)oq).Status, XSharp.__Usual._NIL))
                            {
                                // A failed lookup shows the error, calls Rollback and returns an
                                // empty string rather than NIL.
                                XSharp.RT.Functions.Send(oq.ErrInfo, "ShowErrorMsg");
                                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                oq = null;
                                return "";
                            }
                            if ((bool)((VO.DataServer)oq).BoF && (bool)((VO.DataServer)oq).EoF)
                            {
                                cKMD_old = "";
                            }
                            else
                            {
                                // For 2011 the format column is the table name itself, and symbol
                                // "02" is treated like any other. Later years append the year,
                                // e.g. format X in 2015 updates X2015.
                                if (XSharp.__Usual.__InexactEquals(aROK[(int)i1 - 1], "2011"))
                                {
                                    cKMD_old = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("format"));
                                    cObj = cObj + cKMD_old + " ";
                                    cKMD = "update " + dbpopl + ".dbo." + cKMD_old + " set priezvisko=[" + Global.Functions.GCryptZdroj +
                                        "].[dbo].[Crypt](RTrim(priezvisko),31)";
                                    cKMD = cKMD + " where rodcis=" + cRod_rs;
                                    if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                                    {
                                        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                        return XSharp.__Usual._NIL;
                                    }
                                }
                                else
                                {
                                    // From 2012 on, symbol "02" updates no format table. It only
                                    // flags that the real estate tax tables of this year are
                                    // processed after the loop.
                                    if (XSharp.__Usual.__InexactEquals(aKs[(int)i2 - 1], "02"))
                                    {
                                        lDan = true;
                                    }
                                    else
                                    {
                                        cKMD_old = (string)(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)oq).FIELDGET("format")) + aROK[(int)i1 - 1]);
                                        cObj = cObj + cKMD_old + " ";
                                        cKMD = "update " + dbpopl + ".dbo." + cKMD_old + " set priezvisko=[" + Global.Functions.GCryptZdroj +
                                            "].[dbo].[Crypt](RTrim(priezvisko),31)";
                                        cKMD = cKMD + " where rodcis=" + cRod_rs;
                                        if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                                        {
                                            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                            return XSharp.__Usual._NIL;
                                        }
                                    }
                                }
                            }
                            ((VO.DataServer)oq).Close();
                        }
                        if (lDan)
                        {
                            cObj = cObj + "\r\nDaň z nehnuteľností:  ";
                            // Each aPom stem gets the year appended, e.g. byt2015.
                            for (i5 = 1; i5 <= XSharp.RT.Functions.Len(aPom); i5++)
                            {
                                cObj = (string)(cObj + (" " + aPom[(int)i5 - 1] + aROK[(int)i1 - 1] + " "));
                                cKMD = (string)("update " + dbpopl + ".dbo." + aPom[(int)i5 - 1] + aROK[(int)i1 - 1] + " set priezvisko=[" + Global.Functions.GCryptZdroj +
                                    "].[dbo].[Crypt](RTrim(priezvisko),31) where rodcis=" + cRod_rs);
                                if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                                {
                                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                    return XSharp.__Usual._NIL;
                                }
                            }
                            cObj = cObj + "\r\n";
                            for (i5 = 1; i5 <= XSharp.RT.Functions.Len(aObjekty); i5++)
                            {
                                cObj = (string)(cObj + (" " + aObjekty[(int)i5 - 1] + aROK[(int)i1 - 1] + " "));
                                cKMD = (string)("update " + dbpopl + ".dbo." + aObjekty[(int)i5 - 1] + aROK[(int)i1 - 1] + " set priezvisko=[" + Global.Functions.GCryptZdroj +
                                    "].[dbo].[Crypt](RTrim(priezvisko),31) where rodcis=" + cRod_rs);
                                // Each aObjekty stem updates its main table and the sub_
                                // counterpart in one StmtExec call holding two statements.
                                cKMD = (string)(cKMD + ("\r\nupdate " + dbpopl + ".dbo.sub_" + aObjekty[(int)i5 - 1] + aROK[(int)i1 - 1] + " set priezvisko=[" +
                                    Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(priezvisko),31) where rodcis=" + cRod_rs));
                                if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                                {
                                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                    return XSharp.__Usual._NIL;
                                }
                            }
                        }
                        cObj = cObj + "\r\nPomocné: ";
                        // The aCont tables hold all years, so the update filters by a_rok. The "(
                        // a_rok=...)" note appears in the report only after 2011, though the
                        // filter applies to 2011 too.
                        for (i5 = 1; i5 <= XSharp.RT.Functions.Len(aCont); i5++)
                        {
                            cObj = (string)(cObj + (" " + aCont[(int)i5 - 1]));
                            if (XSharp.RT.Functions.Val((string)aROK[(int)i1 - 1]) > 2011)
                            {
                                cObj = (string)(cObj + ("( a_rok=" + aROK[(int)i1 - 1] + ")"));
                            }
                            cKMD = (string)("update " + dbpopl + ".dbo." + aCont[(int)i5 - 1] +
                                " set priezvisko=[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](RTrim(priezvisko),31)" +
                                " where rodcis=" + cRod_rs + " and a_rok='" + aROK[(int)i1 - 1] + "'");
                            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                            {
                                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                                return XSharp.__Usual._NIL;
                            }
                        }
                        // cObj always holds at least the Pomocné label here, so every processed
                        // year from 2011 on gets a report section.
                        if (!XSharp.RT.Functions.Empty(cObj))
                        {
                            cOdpoved = (string)(cOdpoved + ("\r\n\r\n" + aROK[(int)i1 - 1] + "\r\n" + "--------------------------------" + "\r\n" + cObj));
                        }
                    }
                }
                cSt = Global.Functions.G_DAP_GDPR;
                // The current evidpopl is processed only when the start year equals G_ROK_LAST; in
                // restore mode that start year came from the marker row.
                if (XSharp.__Usual.__InexactEquals(uOdRoku, Global.Functions.G_ROK_LAST))
                {
                    cOdpoved = cOdpoved + "\r\n-------------------------------\r\ncrypt aktuálnej EVIDPOPL\r\n---------------------------";
                    CryptEvidpopl(dbpopl, cRod_rs, cSt);
                }
                // Restore deletes the marker row. Forget inserts one with rodcis, the start year
                // as text and the encrypted 'Zabudnutie', which is what the checks before the year
                // loop look for.
                if (lMalo)
                {
                    cKMD = "delete from " + dbpopl + ".dbo.gdpr where rodcis=" + cRod_rs +
                        " and druh=[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt]('Zabudnutie',31)";
                }
                else
                {
                    cKMD = (string)("insert into " + dbpopl + ".dbo.gdpr values(" + cRod_rs + ",'" +
                        uOdRoku + "',[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt]('Zabudnutie',31))");
                }
                if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cKMD))
                {
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                    return XSharp.__Usual._NIL;
                }
                // Commit is reached when every statement succeeded, including runs whose year loop
                // was cut short by the e_skratka break. The report lists the years and tables that
                // were touched.
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
                return cOdpoved;
            }
            finally
            {
                // This runs on every exit, including early returns and exceptions. u[2] gets the
                // defaulted flag and u[3] the year actually used, which in restore mode is the one
                // read from GDPR.
                if (nParams >= 3)
                {
                    u[2] = lObnovenie;
                    if (nParams >= 4)
                    {
                        u[3] = uOdRoku;
                    }
                }
            }
        }
    }
}
