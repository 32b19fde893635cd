/*
 * Rebuilds the helper table zmluvyzostbp2P as a report of contracts. It drops and recreates the
 * table, may let the user pick one pov_ucel value, and warns about nedopl rows that belong to no
 * contract and about pairing errors. It then walks the contracts of the G_FORMAT[0] table, sorted
 * by surname. Each contract gets one main row holding the name, street, contract fields, p_dan,
 * the first payment of druh 6 or blank, the first nedopl row and the first druh 9 payment; further
 * records spill onto continuation rows with rodcis 0. The balance is written once per contract, on
 * its last row, and each contract is committed once all its rows are in.
 */
using System;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns NIL if the table cannot be created. Returns false on a failed select, a contract
        /// whose rodcis is missing from evidpopl, a declined question or a failed insert. Returns
        /// true after the last contract. The params arguments are never read.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
        public static XSharp.__Usual ZmluvyBP2Zostava(params XSharp.__Usual[] x)
        {
            string cselect = "";
            string itmp = "";
            string cst = "";
            bool lSucces;
            // sele1 is reused: first for the unassigned nedopl check, then once per contract for
            // that contract's nedopl rows.
            VO.SQLSelect sele1, sele2, sele3, sele4;
            // Both start at the contract's spolu and receive the same zvysok additions, so they
            // always hold the same number; xSpolu is written as text into saldo and celkspolu as
            // numeric into saldo1.
            XSharp.__Float xSpolu, celkspolu;
            // First element of G_INDKS, with quotes doubled; used as the ks or kspopl filter in
            // every query below. SqlText is a local function, so it can be called before its
            // declaration.
            string cKs = SqlText((string)Global.Functions.G_INDKS[0]);
            // nVyp numbers every inserted row, continuation rows included, and fills por_cis.
            // nRiadok counts contracts only and drives the progress text.
            int nVyp = 0;
            int nRiadok = 0;
            int nPoz;
            int nlensp = 0;
            // The six arrays collect records beyond the first one for the current contract, in
            // pairs: aCiasttd/aCiasttdo hold payments of druh 6 or blank with their datprev,
            // aCiastp/aCiastpo hold druh 9 payments with their datprev, and aCiast/aCiasto hold
            // nedopl amounts with their rok. Each pair is appended together, so the two arrays in
            // a pair keep equal length.
            XSharp.__Array aCiasttd = new XSharp.__Array();
            XSharp.__Array aCiasttdo = new XSharp.__Array();
            XSharp.__Array aCiastp = new XSharp.__Array();
            XSharp.__Array aCiastpo = new XSharp.__Array();
            XSharp.__Array aCiast = new XSharp.__Array();
            XSharp.__Array aCiasto = new XSharp.__Array();
            int nCrows, nRodcis, nRodcis1;
            string cpr = "";
            string cPrikaz = "";
            string cUlica = "";
            XSharp.__Array aMeno, aTitul, aUlica;
            object oEr;
            string cNepriradene = "";
            int nErr;
            bool lNepriradene = false;

            XSharp.__Usual Pole(VO.SQLSelect oServer, string cPole)
            {
                return oServer.FIELDGET(new XSharp.__Symbol(cPole));
            }

            // Formats an amount as an SQL numeric literal: Str with width 14 and 2 decimals,
            // trimmed, with any comma turned into a dot, e.g. 1234.5 gives "1234.50" whatever the
            // decimal separator.
            string Cislo(XSharp.__Usual nHodnota)
            {
                return XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nHodnota, 14, 2)), ",", ".");
            }

            // Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null is passed through unchanged.
            string SqlText(string cHodnota)
            {
                return cHodnota == null ? cHodnota : cHodnota.Replace("'", "''");
            }

            // True when ShowSelError_xide returns false, which every caller treats as a failed
            // select and answers by returning false.
            bool ChybaSelectu(VO.SQLSelect oServer)
            {
                return !(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new XSharp.__Usual(oServer));
            }

            // vytvorenie pomocnej table kvoli rychlosti
            cst = "zmluvyzostbp2P";
            // Cleared so that, when no dialog is shown below, no pov_ucel filter is applied to the
            // contract select.
            Global.Functions.G_PRE_PRENOS1 = "";
            itmp = "drop table " + cst;
            // The drop result is not checked, so a missing table does not stop the rebuild.
            XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", itmp, false);

            itmp = "create table dbo." + cst + " (";
            itmp += "[por_cis] [int] NOT NULL,";
            itmp += "[rodcis] [int] NOT NULL,";
            itmp += "[varsym] [char](10) NOT NULL,";
            itmp += "[poplatnik] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[ulica] [char](100) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[rozhod] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[spos_uhrady] [char](50) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[platnod] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[platndo] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[dan] [numeric](14, 2) NOT NULL,";
            itmp += "[uhrady] [numeric](14, 2) NOT NULL,";
            itmp += "[datuhr] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[roknedopl] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[nedopl] [numeric](14, 2) NOT NULL,";
            itmp += "[roknedoplp] [char](4) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[nedoplp] [numeric](14, 2) NOT NULL,";
            itmp += "[uhr_nedopl] [numeric](14, 2) NOT NULL,";
            itmp += "[datuhr_nedopl] [char](10) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[saldo] [char](14) COLLATE SQL_Slovak_CP1250_CI_AS NOT NULL,";
            itmp += "[saldo1] [numeric](14, 2) NOT NULL";
            itmp += ")";

            // Unlike the later failures, this one returns NIL rather than false.
            lSucces = (bool)XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", itmp);
            if (!lSucces)
            {
                XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Rollback");
                return XSharp.__Usual._NIL;
            }
            XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");

            UtilityFunctions.Functions.NaplnG_Zmluvy();

            // The dialog is shown only when G_ZMLUVY has more than one entry. Its choice arrives
            // in G_PRE_PRENOS1, and "všetky" is turned back into an empty string, meaning no
            // filter.
            if (XSharp.RT.Functions.Len(Global.Functions.G_ZMLUVY) > 1)
            {
                oEr = new DialogPredmetPribevex(new XSharp.__Usual(Global.Functions.oShellOkno));
                XSharp.RT.Functions.IVarPut(oEr, "Caption", "Zadaj miesto nájmu");
                XSharp.RT.Functions.Send(new XSharp.__Usual(oEr), "NaplnBox");
                XSharp.RT.Functions.Send(new XSharp.__Usual(oEr), "show");
                if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_PRE_PRENOS1, "všetky"))
                {
                    Global.Functions.G_PRE_PRENOS1 = "";
                }

                Global.Functions.G_TALMELOR_RP2HLAV = Global.Functions.G_PRE_PRENOS1;
            }

            // Finds nedopl rows for the year condition and ks whose rodcis2 is null or does not
            // match any rodcis1 of a contract with the same rodcis; such rows would otherwise
            // never appear in the report.
            cselect = "select rodcis,priezvisko,rodcis2 from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + cKs + "'";
            cselect += " and (rodcis2 is null ";
            cselect += " or convert(int,rodcis2) not IN (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=nedopl.rodcis))";
            cselect += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
            sele1 = new VO.SQLSelect(cselect, new XSharp.__Usual(Global.Functions.oSpojenie1));
            sele1.Execute();
            if (ChybaSelectu(sele1))
            {
                return false;
            }

            // BoF and EoF are both true only for an empty result, so the list is built only when
            // at least one such row exists.
            if (!((bool)sele1.BoF && (bool)sele1.EoF))
            {
                lNepriradene = true;
                while (!(bool)sele1.EoF)
                {
                    cNepriradene += "Nedoplatok Rodcis:" + XSharp.RT.Functions.Str(Pole(sele1, "rodcis"), 5)
                        + "  Rodcis2:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Pole(sele1, "rodcis2"))) + "\n";
                    sele1.Skip();
                }
                sele1.Close();
            }

            if (lNepriradene)
            {
                // The list is written to nedopl2.txt in G_TEMP_TXT and opened in notepad; a run
                // result from 1 to 32 is reported with the command text. The user may still
                // cancel.
                XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\nedopl2.txt", cNepriradene);
                cPrikaz = "notepad " + Global.Functions.G_TEMP_TXT + "\\nedopl2.txt";
                nErr = (int)XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(Global.Functions.oShellOkno, "Owner"), "run", cPrikaz);
                if (nErr > 0 && nErr <= 32)
                {
                    UtilityFunctions.Functions.OZT(cPrikaz, "Chyba");
                }
                if (!(bool)UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Tabuľka nedoplatkov alebo dov.predpisov obsahuje nepriradené nedoplatky alebo dov.predpisy, chceš pokračovať?"))
                {
                    return false;
                }
            }

            // Runs the pairing check on the evidence window; a false result only asks whether to
            // continue.
            if (!(bool)XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oEvidOkno), "Rôzne_Kontrola_párovania", true))
            {
                if (!(bool)UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Kontrola párovania zistila chyby párovania, chceš pokračovať?"))
                {
                    return false;
                }
            }

            Global.Functions.oInfoOkno.info("Celková zostava", "Čakaj - pracujem");

            // Loads only evidpopl rows that have at least one contract. The three lookup tables
            // below come from the same rows in the same order, so an index found in aMeno
            // addresses the same person in aTitul and aUlica.
            sele3 = new VO.SQLSelect("select rodcis,meno,titul,prav,ulica,nazov from evidpopl where rodcis IN (" + Global.Functions.EvidStmt
                + ") and rodcis in (select rodcis from  " + (string)Global.Functions.G_FORMAT[0] + " )", new XSharp.__Usual(Global.Functions.oSpojenie1));
            sele3.Execute();
            if (ChybaSelectu(sele3))
            {
                return false;
            }

            aMeno = (XSharp.__Array)sele3.GetLookupTable(sele3.RecCount, new XSharp.__Symbol("rodcis"), new XSharp.__Symbol("meno"));
            // GoTop is needed because reading a lookup table moves the cursor; without it the next
            // table would start part way through.
            sele3.GoTop();
            aTitul = (XSharp.__Array)sele3.GetLookupTable(sele3.RecCount, new XSharp.__Symbol("prav"), new XSharp.__Symbol("titul"));
            sele3.GoTop();
            aUlica = (XSharp.__Array)sele3.GetLookupTable(sele3.RecCount, new XSharp.__Symbol("ulica"), new XSharp.__Symbol("nazov"));
            sele3.Close();

            // The contract select honours the pov_ucel choice when one was made. The sort by
            // priezvisko and tmst fixes the por_cis order of the report.
            cselect = "select * from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis IN (" + Global.Functions.EvidStmt + ")";
            if (!XSharp.RT.Functions.Empty(Global.Functions.G_PRE_PRENOS1))
            {
                cselect += " and  pov_ucel='" + SqlText(Global.Functions.G_PRE_PRENOS1) + "'";
            }
            cselect += " order by priezvisko,tmst";
            sele2 = new VO.SQLSelect(cselect, new XSharp.__Usual(Global.Functions.oSpojenie1));
            sele2.Execute();
            if (ChybaSelectu(sele2))
            {
                return false;
            }

            while (!(bool)sele2.EoF)
            {
                nRiadok++;
                Global.Functions.oInfoOkno.info(XSharp.RT.Functions.Str(nRiadok, 5), "Celková zostava");

                // The contract's spolu is the starting balance, to which zvysok of its nedopl rows
                // is added below.
                xSpolu = (XSharp.__Float)Pole(sele2, "spolu");
                celkspolu = xSpolu;
                nRodcis = (int)Pole(sele2, "rodcis");
                nRodcis1 = (int)Pole(sele2, "rodcis1");
                cpr = XSharp.Core.Functions.AllTrim((string)Pole(sele2, "priezvisko"));

                // Linear search of aMeno by rodcis; the first match wins.
                nPoz = -1;
                for (nCrows = 0; nCrows < (int)XSharp.RT.Functions.ALen(aMeno); nCrows++)
                {
                    if (((XSharp.__Array)aMeno[nCrows])[0] == nRodcis)
                    {
                        nPoz = nCrows;
                        break;
                    }
                }
                if (nPoz < 0)
                {
                    UtilityFunctions.Functions.OZT(nRodcis, "Neexistuje v EvidPopl");
                    return false;
                }

                // When the first column of the aTitul entry equals ".F.", meno and titul are
                // appended, e.g. priezvisko A, meno B and titul C give "A B,C"; otherwise only the
                // surname is used.
                if (XSharp.RT.Functions.__StringEquals((string)((XSharp.__Array)aTitul[nPoz])[0], ".F."))
                {
                    cpr += " " + XSharp.Core.Functions.AllTrim((string)((XSharp.__Array)aMeno[nPoz])[1]);
                    cpr += "," + XSharp.Core.Functions.AllTrim((string)((XSharp.__Array)aTitul[nPoz])[1]);
                }
                // The street text is the first column of the aUlica entry at the same index.
                cUlica = XSharp.Core.Functions.AllTrim((string)((XSharp.__Array)aUlica[nPoz])[0]);

                nVyp++;
                // Main row values, in table column order: por_cis, rodcis, varsym, poplatnik,
                // ulica, rozhod, spos_uhrady, platnod, platndo, then dan.
                itmp = "insert into " + cst + " values(";
                itmp += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nVyp, 5));
                itmp += "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis, 5));
                itmp += ",'" + SqlText(XSharp.Core.Functions.AllTrim((string)Pole(sele2, "vs"))) + "'";
                itmp += ",'" + SqlText(cpr) + "'";
                itmp += ",'" + SqlText(cUlica) + "'";
                itmp += ",'" + SqlText(XSharp.Core.Functions.AllTrim((string)Pole(sele2, "predmet"))) + "'";
                itmp += ",'" + SqlText(XSharp.Core.Functions.AllTrim((string)Pole(sele2, "ucel"))) + "'";
                itmp += ",'" + XSharp.Core.Functions.AllTrim((string)Pole(sele2, "platnod")) + "'";
                // An empty platndo is written as "neurčitá".
                if (!XSharp.RT.Functions.Empty(Pole(sele2, "platndo")))
                {
                    itmp += ",'" + XSharp.Core.Functions.AllTrim((string)Pole(sele2, "platndo")) + "'";
                }
                else
                {
                    itmp += ",'neurčitá'";
                }
                itmp += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Pole(sele2, "p_dan"))), ",", ".");

                // Payments of druh 6 or blank for this rodcis and rodcis1, oldest first. datprev
                // is parsed with style 103 (dd/mm/yyyy), so the sort is by date and not by text.
                cselect = "select rodcis,suma,datprev from " + Global.Functions.G_DBUHRADY + " where kspopl='" + cKs + "' and " + (string)Global.Functions.G_Okruh;
                cselect += " and (druh='6' or druh=' ') ";
                cselect += " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));
                cselect += " and rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis1));
                cselect += " order by convert(datetime,datprev,103)";
                sele4 = new VO.SQLSelect(cselect, new XSharp.__Usual(Global.Functions.oSpojenie1));
                sele4.Execute();
                if (ChybaSelectu(sele4))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                // The first record is current after Execute and fills uhrady and datuhr. The loop
                // starting at 2 skips to each later record and queues it for continuation rows;
                // with no payments, 0 and a blank date are written.
                if (sele4.RecCount > 0)
                {
                    itmp += "," + Cislo(Pole(sele4, "suma"));
                    itmp += ",'" + XSharp.Core.Functions.AllTrim((string)Pole(sele4, "datprev")) + "'";
                    for (nCrows = 2; nCrows <= (int)sele4.RecCount; nCrows++)
                    {
                        sele4.Skip();
                        XSharp.RT.Functions.AAdd(aCiasttd, Pole(sele4, "suma"));
                        XSharp.RT.Functions.AAdd(aCiasttdo, Pole(sele4, "datprev"));
                    }
                }
                else
                {
                    itmp += ",0,' '";
                }
                sele4.Close();

                // nedopl rows for this contract are matched by rodcis and by rodcis2 equal to the
                // contract's rodcis1.
                cselect = "select rodcis,nedopl,rok,popis,zvysok from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + cKs + "'";
                cselect += " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));
                cselect += " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis1));
                sele1 = new VO.SQLSelect(cselect, new XSharp.__Usual(Global.Functions.oSpojenie1));
                sele1.Execute();
                if (ChybaSelectu(sele1))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                if (sele1.RecCount > 0)
                {
                    // The sign of the first amount picks the column pair: a positive amount, e.g.
                    // 30.00, fills roknedopl and nedopl and leaves roknedoplp/nedoplp as blank and
                    // 0; zero or a negative amount goes into roknedoplp and nedoplp instead.
                    if (Pole(sele1, "nedopl") > 0)
                    {
                        itmp += ",'" + (string)Pole(sele1, "rok") + "'";
                        itmp += "," + Cislo(Pole(sele1, "nedopl")) + ",' ',0";
                    }
                    else
                    {
                        itmp += ",' ',0,'" + (string)Pole(sele1, "rok") + "'," + Cislo(Pole(sele1, "nedopl"));
                    }
                    // zvysok of every nedopl row, the first one and all later ones, is added to
                    // the balance, e.g. spolu 100.00 with zvysok 20.00 and 5.00 gives 125.00.
                    xSpolu += (XSharp.__Float)Pole(sele1, "zvysok");
                    celkspolu += (XSharp.__Float)Pole(sele1, "zvysok");
                    for (nCrows = 2; nCrows <= (int)sele1.RecCount; nCrows++)
                    {
                        sele1.Skip();
                        XSharp.RT.Functions.AAdd(aCiast, Pole(sele1, "nedopl"));
                        XSharp.RT.Functions.AAdd(aCiasto, Pole(sele1, "rok"));
                        xSpolu += (XSharp.__Float)Pole(sele1, "zvysok");
                        celkspolu += (XSharp.__Float)Pole(sele1, "zvysok");
                    }
                }
                else
                {
                    itmp += ",' ',0,' ',0";
                }
                sele1.Close();

                // druh 9 payments count only when their rodcis and rodcis1 pair also appears in
                // nedopl for the year condition, ks and this contract. The pair is compared as the
                // concatenation of two str() texts.
                cselect = "select rodcis,suma,datprev from " + Global.Functions.G_DBUHRADY + " where kspopl='" + cKs + "' and " + (string)Global.Functions.G_Okruh;
                cselect += " and druh='9'";
                cselect += " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));
                cselect += " and str(rodcis)+str(rodcis1) IN (select str(rodcis)+str(rodcis1)  from nedopl where " + Global.Functions.G_RokPodmienka
                    + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis));
                cselect += " and ks='" + cKs + "'";
                cselect += " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis1)) + ")";
                cselect += " order by convert(datetime,datprev,103)";
                sele4 = new VO.SQLSelect(cselect, new XSharp.__Usual(Global.Functions.oSpojenie1));
                sele4.Execute();
                if (ChybaSelectu(sele4))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                // As with the regular payments, the first record fills uhr_nedopl and
                // datuhr_nedopl, and the rest are queued.
                if (sele4.RecCount > 0)
                {
                    itmp += "," + Cislo(Pole(sele4, "suma"));
                    itmp += ",'" + XSharp.Core.Functions.AllTrim((string)Pole(sele4, "datprev")) + "'";
                    for (nCrows = 2; nCrows <= (int)sele4.RecCount; nCrows++)
                    {
                        sele4.Skip();
                        XSharp.RT.Functions.AAdd(aCiastp, Pole(sele4, "suma"));
                        XSharp.RT.Functions.AAdd(aCiastpo, Pole(sele4, "datprev"));
                    }
                }
                else
                {
                    itmp += ",0,' '";
                }
                sele4.Close();

                // The number of continuation rows is the longest of the three queues, e.g. 3 extra
                // payments, 1 extra nedopl row and no extra druh 9 payment give 3.
                nlensp = (int)XSharp.RT.Functions.ALen(aCiasttd);
                if ((int)XSharp.RT.Functions.ALen(aCiastp) > nlensp)
                {
                    nlensp = (int)XSharp.RT.Functions.ALen(aCiastp);
                }
                if ((int)XSharp.RT.Functions.ALen(aCiast) > nlensp)
                {
                    nlensp = (int)XSharp.RT.Functions.ALen(aCiast);
                }

                // The balance goes on the contract's last row: the main row when nothing spilled
                // over, otherwise blank and 0 here, with the totals written on the final
                // continuation row.
                if (nlensp == 0)
                {
                    itmp += ",'" + Cislo(xSpolu) + "'";
                    itmp += "," + Cislo(celkspolu) + ")";
                }
                else
                {
                    itmp += ",' ',0)";
                }

                lSucces = (bool)XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", itmp);
                if (!lSucces)
                {
                    Global.Functions.oInfoOkno.Hide();
                    XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Rollback");
                    return false;
                }

                if (nlensp > 0)
                {
                    // ASize pads the shorter arrays with NIL up to nlensp. The loop below turns
                    // each NIL into 0 for an amount and " " for its date or year, so every
                    // continuation row has values in all columns.
                    XSharp.RT.Functions.ASize(aCiasttd, (uint)nlensp);
                    XSharp.RT.Functions.ASize(aCiasttdo, (uint)nlensp);
                    XSharp.RT.Functions.ASize(aCiastp, (uint)nlensp);
                    XSharp.RT.Functions.ASize(aCiastpo, (uint)nlensp);
                    XSharp.RT.Functions.ASize(aCiast, (uint)nlensp);
                    XSharp.RT.Functions.ASize(aCiasto, (uint)nlensp);

                    for (nCrows = 0; nCrows < nlensp; nCrows++)
                    {
                        if (XSharp.RT.Functions.IsNil(aCiasttd[nCrows]))
                        {
                            aCiasttd[nCrows] = 0;
                            aCiasttdo[nCrows] = " ";
                        }
                        if (XSharp.RT.Functions.IsNil(aCiastp[nCrows]))
                        {
                            aCiastp[nCrows] = 0;
                            aCiastpo[nCrows] = " ";
                        }
                        if (XSharp.RT.Functions.IsNil(aCiast[nCrows]))
                        {
                            aCiast[nCrows] = 0;
                            aCiasto[nCrows] = " ";
                        }
                    }

                    for (nCrows = 0; nCrows < nlensp; nCrows++)
                    {
                        nVyp++;
                        // A continuation row leaves rodcis 0 and the text fields blank, so only
                        // the amounts, dates and years identify it. The two extra empty values for
                        // platnod and platndo are added only when G_FORMAT_BEZ_ROK[0] equals
                        // "zmluvybp", ignoring case.
                        itmp = "insert into " + cst + " values(";
                        itmp += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nVyp)) + ",";
                        itmp += "0,'',' ',' ',' ',''";
                        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_FORMAT_BEZ_ROK[0]), "zmluvybp"))
                        {
                            itmp += ",'',''";
                        }
                        itmp += ",0,";
                        itmp += Cislo(aCiasttd[nCrows]);
                        itmp += ",'" + XSharp.Core.Functions.AllTrim((string)aCiasttdo[nCrows]) + "'";
                        // Same sign rule as on the main row. Padded entries are 0, so they land in
                        // the nedoplp pair as 0 with an empty year.
                        if (aCiast[nCrows] > 0)
                        {
                            itmp += ",'" + XSharp.Core.Functions.AllTrim((string)aCiasto[nCrows]) + "'";
                            itmp += "," + Cislo(aCiast[nCrows]) + ",' ',0";
                        }
                        else
                        {
                            itmp += ",' ',0,'" + XSharp.Core.Functions.AllTrim((string)aCiasto[nCrows]) + "'," + Cislo(aCiast[nCrows]);
                        }
                        itmp += "," + Cislo(aCiastp[nCrows]);
                        itmp += ",'" + XSharp.Core.Functions.AllTrim((string)aCiastpo[nCrows]) + "'";
                        // Only the last continuation row carries saldo and saldo1.
                        if (nCrows == nlensp - 1)
                        {
                            itmp += ",'" + Cislo(xSpolu) + "'";
                            itmp += "," + Cislo(celkspolu) + ")";
                        }
                        else
                        {
                            itmp += ",' ',0)";
                        }

                        lSucces = (bool)XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "StmtExec", itmp);
                        if (!lSucces)
                        {
                            Global.Functions.oInfoOkno.Hide();
                            XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Rollback");
                            return false;
                        }
                    }
                }

                // The commit runs once per contract, after its main row and all its continuation
                // rows. The queues are then replaced with empty arrays, so records of this
                // contract do not reappear as continuation rows of the next one.
                XSharp.RT.Functions.Send(new XSharp.__Usual(Global.Functions.oShellOkno), "Commit");
                aCiasttd = new XSharp.__Array();
                aCiasttdo = new XSharp.__Array();
                aCiastp = new XSharp.__Array();
                aCiastpo = new XSharp.__Array();
                aCiast = new XSharp.__Array();
                aCiasto = new XSharp.__Array();
                nlensp = 0;
                sele2.Skip();
            }

            // Reached only after every contract has been written; the progress window is then
            // hidden.
            sele2.Close();
            Global.Functions.oInfoOkno.Hide();
            return true;
        }
    }
}
