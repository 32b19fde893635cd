/*
 * Rebuilds the zmluvyzost table as a report after a confirmation prompt and a date dialog: the
 * table is truncated, then refilled one evidpopl record at a time for the rodcis values in
 * EvidStmt. For each row of the G_FORMAT[0] table the code writes a main row with the amount, its
 * first payment and the first linked nedopl or dovpredpis item. When more payments or items exist,
 * continuation rows are built from seven parallel arrays. Unlinked nedopl and dovpredpis rows, the
 * urok penále and the pokuty then follow as single rows built by PolozkaInsert. The local
 * functions share captured state (ev, lObdobie, the date SQL fragments, nRiadok, nSaldo, mx/my and
 * the arrays), and each write goes through StmtExec on oShellOkno followed by Commit, or Rollback
 * on failure.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns true when the user declines the prompt or the run completes, and false when the
        /// date dialog ends the run, a query reports an error, KontrolPriradeniaNedopl fails or an
        /// insert fails.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
        public static __Usual ZmluvyZostava(params __Usual[] x)
        {
            // Filled by NajdiUhrady with the amounts (mx) and document values (my) of the payments
            // found, read from index 0 for the first payment.
            __Array mx = null, my = null;
            // Set from G_INDKS[0] before any query and used as the ks or kspopl filter in every
            // query built here.
            string ev = "";
            // True once the dialog yields at least one date; it switches on the datprev filter in
            // DatumUhrady and the splatky and validity checks in the main loop.
            bool lObdobie = false;
            // Once a period is chosen, cDatumOd and cDatumDo hold SQL convert expressions rather
            // than dates; the initial DToC values are only read when lObdobie is true, which never
            // happens before they are replaced.
            string cDatumOd = RT.DToC(__Date.NullDate());
            string cDatumDo = RT.DToC(__Date.NullDate());
            // Running row number written as the first column of every insert, including the ones
            // PolozkaInsert builds, so rows keep their insertion order.
            int nRiadok = 0;
            // Count shown in the progress window for each format row.
            int nSpracovane = 0;
            // Running balance of the current format row: the starting amount plus linked debts,
            // minus the payments found; it is written on the last row of the row's block.
            __Usual nSaldo = 0;
            // Second and later payments of the main amount, queued for continuation rows;
            // aUhrDoklad runs parallel to it.
            __Array aUhrSuma = new __Array(new __Usual[0]);
            __Array aUhrDoklad = new __Array(new __Usual[0]);
            // aNed* queue the extra nedopl or dovpredpis items and their payments for continuation
            // rows. The item arrays and the payment arrays can grow to different lengths, so they
            // are padded before they are written.
            __Array aNedUhrSuma = new __Array(new __Usual[0]);
            __Array aNedUhrDoklad = new __Array(new __Usual[0]);
            __Array aNedSuma = new __Array(new __Usual[0]);
            __Array aNedRodcis1 = new __Array(new __Usual[0]);
            __Array aNedZvysok = new __Array(new __Usual[0]);

            // Runs a query on oSpojenie1 and returns the open cursor; the caller checks it with
            // ChybaVyberu and closes it.
            SQLSelect Vyber(string cSql)
            {
                SQLSelect oSel = new SQLSelect(new __Usual[] { cSql, Global.Functions.oSpojenie1 });
                oSel.Execute();
                return oSel;
            }

            // Negates the ShowSelError_xide result, so true means the caller must stop and return
            // false.
            bool ChybaVyberu(SQLSelect oSel)
            {
                return !(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, oSel });
            }

            // A cursor that is at both BoF and EoF has no rows.
            bool Prazdny(SQLSelect oSel)
            {
                return (bool)oSel.BoF && (bool)oSel.EoF;
            }

            // Reads a field of the cursor's current record through DataServer.FIELDGET; uPole is
            // either a FieldNames symbol or a built name such as "spl" plus an index.
            __Usual Pole(SQLSelect oSel, __Usual uPole)
            {
                return ((DataServer)oSel).FIELDGET(new __Usual[] { uPole });
            }

            // Trimmed Str output, used for integer keys spliced into SQL; for example 42 gives
            // "42".
            string Retazec(__Usual uHodnota)
            {
                return Core.AllTrim(RT.Str(uHodnota));
            }

            // Formats to width 14 with 2 decimals and swaps a comma for a dot, so the SQL literal
            // always uses a dot as the decimal separator; for example 1234.5 gives "1234.50".
            string Cislo(__Usual uHodnota)
            {
                return RT.StrTran(Core.AllTrim(RT.Str(uHodnota, 14, 2)), ",", ".");
            }

            // Doubles single quotes so text can sit inside a SQL string literal, for example a'b
            // becomes a''b; null passes through unchanged.
            string Esc(string cText)
            {
                return cText == null ? null : cText.Replace("'", "''");
            }

            // Executes one statement through the shell window's StmtExec and returns its success
            // flag; committing is left to the caller through Posli.
            bool Vykonaj(string cSql)
            {
                return (bool)RT.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new __Usual[] { cSql });
            }

            // Calls a method with no arguments on the shell window by name; here it is used only
            // for "Commit" and "Rollback".
            void Posli(string cMetoda)
            {
                RT.__InternalSend(Global.Functions.oShellOkno, cMetoda, new __Usual[0]);
            }

            // Callers put mx and my in slots 1 and 2 as by-reference usuals. Reading those slots
            // back after SumPaidAmounts makes the arrays left there visible to the caller. mx[0]
            // and my[0] are read only when this returns true.
            bool NajdiUhrady(__Usual[] aArgs)
            {
                __Usual lNasiel = SumPaidAmounts(aArgs);
                mx = (__Array)aArgs[1];
                my = (__Array)aArgs[2];
                return (bool)lNasiel;
            }

            // Base payment query for this ev and G_Okruh; callers append the rodcis, druh and
            // rodcis1 filters and DatumUhrady.
            string UhradyZaklad()
            {
                return "select rodcis,suma,datprev from " + Global.Functions.G_DBUHRADY + " where kspopl='" + ev + "' and " + (string)Global.Functions.G_Okruh;
            }

            // Adds nothing when no period is set. Otherwise datprev is converted with style 103
            // (dd/mm/yyyy) and compared with both bounds inclusively.
            string DatumUhrady()
            {
                return lObdobie ? " and convert(datetime,datprev,103) >= " + cDatumOd + " and convert(datetime,datprev,103) <= " + cDatumDo : "";
            }

            // Linear scan of a lookup table, comparing the first column of each row with nRodcis;
            // the 1-based loop index is shifted to the 0-based array.
            bool ObsahujeRodcis(__Array aTab, int nRodcis)
            {
                for (int i = 1; i <= RT.Len(aTab); i++)
                {
                    if (__Usual.__InexactEquals(((IIndexer)aTab[i - 1])[0], nRodcis))
                    {
                        return true;
                    }
                }
                return false;
            }

            // Expects the cursor on record 1, which the caller has already written inline, and
            // handles records 2 to RecCount by skipping before each read. Each record adds one
            // entry to aNedSuma and aNedRodcis1, but one aNedUhr* entry per payment (or a single
            // zero entry when there is none). So an item with two payments grows aNedUhrSuma by 2
            // and aNedSuma by 1. aNedZvysok gets the running remainder: an item of 100 with
            // payments of 30 and 20 adds 70, then 50.
            void DalsieZaznamy(SQLSelect oSel, __Usual uPole, string cDruh, int nRodcis)
            {
                for (int j = 2; j <= oSel.RecCount; j++)
                {
                    oSel.Skip();
                    RT.AAdd(aNedSuma, Pole(oSel, uPole));
                    RT.AAdd(aNedRodcis1, Retazec(Pole(oSel, FieldNames._rodcis1)));
                    nSaldo = nSaldo + Pole(oSel, uPole);
                    __Float nSuma = (__Float)Pole(oSel, uPole);
                    __Float nSumaZvysok = nSuma;
                    string cUhrady = UhradyZaklad() + " and rodcis=" + Retazec(nRodcis) + " and druh='" + cDruh + "'  and rodcis1=" + Retazec(Pole(oSel, FieldNames._rodcis1)) + DatumUhrady();
                    if (!NajdiUhrady(new __Usual[] { cUhrady, new __Usual(mx, true), new __Usual(my, true), true }))
                    {
                        RT.AAdd(aNedUhrSuma, 0);
                        RT.AAdd(aNedUhrDoklad, "");
                        RT.AAdd(aNedZvysok, nSuma);
                    }
                    else
                    {
                        for (int n = 1; n <= RT.Len(mx); n++)
                        {
                            RT.AAdd(aNedUhrSuma, mx[n - 1]);
                            RT.AAdd(aNedUhrDoklad, my[n - 1]);
                            nSaldo = nSaldo - mx[n - 1];
                            nSumaZvysok = nSumaZvysok - (__Float)mx[n - 1];
                            RT.AAdd(aNedZvysok, nSumaZvysok);
                        }
                    }
                }
            }

            // Builds, but does not execute, one standalone row. The first amount group is zeroed
            // and the item goes into the second group (rodcis1, amount, payment, document,
            // remainder). Only the first payment found is used, and both saldo columns get this
            // item's remainder, not nSaldo. nRiadok is advanced here, whether or not the caller's
            // insert succeeds.
            string PolozkaInsert(int nRodcis, string cMenoPlat, string cPopis, string cRodcis1, __Usual uSuma, string cUhrady)
            {
                nRiadok = nRiadok + 1;
                string cVeta = "insert into zmluvyzost values(" + Retazec(nRiadok) + "," + Core.AllTrim(RT.Str(nRodcis, 5)) + ",'','" + Esc(cMenoPlat) + "'";
                cVeta = cVeta + ",'" + cPopis + "',' '";
                cVeta = cVeta + ",0,0,'',0";
                cVeta = cVeta + ",'" + cRodcis1 + "'";
                cVeta = cVeta + "," + Cislo(uSuma);
                nSaldo = nSaldo + uSuma;
                __Float nPolozka = (__Float)uSuma;
                __Float nPolozkaZvysok = nPolozka;
                // The date filter is appended here, so callers pass the payment query without it.
                if (!NajdiUhrady(new __Usual[] { cUhrady + DatumUhrady(), new __Usual(mx, true), new __Usual(my, true), true }))
                {
                    // With no payment, the row gets a zero payment, an empty document and the full
                    // amount as remainder.
                    cVeta = cVeta + ",0,''," + Cislo(nPolozka);
                }
                else
                {
                    cVeta = cVeta + "," + Cislo(mx[0]);
                    cVeta = cVeta + ",'" + Esc(Core.AllTrim((string)my[0])) + "'";
                    nSaldo = nSaldo - mx[0];
                    nPolozkaZvysok = nPolozkaZvysok - (__Float)mx[0];
                    cVeta = cVeta + "," + Cislo(nPolozkaZvysok);
                }
                // The item's remainder ends the row, once as text and once as a number; an item of
                // 200 with a payment of 50 ends with '150.00',150.00.
                return cVeta + ",'" + Cislo(nPolozkaZvysok) + "'," + Cislo(nPolozkaZvysok) + ")";
            }

            // Declining returns true before anything is read or changed.
            if (!(bool)UtilityFunctions.Functions.OznamOtazka(new __Usual[] { "Celková zostava ", "Chceš vytvorenie novej celkovej zostavy?" }))
            {
                return true;
            }

            ev = (string)Global.Functions.G_INDKS[0];
            // The dialog is opened with empty dates. After Show returns, the run reads G_DATUMOD
            // and G_DATUMDO and the dialog's e_aktualny and e_ibadan fields.
            DialogOdDo kod = new DialogOdDo(new __Usual[] { Global.Functions.oShellOkno });
            RT.__InternalSend(kod, "NaplnOdDo", new __Usual[] { RT.CToD(cDatumOd), RT.CToD(cDatumDo), true });
            RT.__InternalSend(kod, "Show", new __Usual[0]);
            // When G_DATUMOD comes back as 01.01.2099, the run stops with false and both globals
            // are reset to empty dates.
            if (Global.Functions.G_DATUMOD == RT.CToD("01.01.2099"))
            {
                Global.Functions.G_DATUMOD = __Date.NullDate();
                Global.Functions.G_DATUMDO = __Date.NullDate();
                return false;
            }

            // With both dates empty, no date filter applies anywhere and the report header text is
            // cleared.
            if (Global.Functions.G_DATUMOD == __Date.NullDate() && Global.Functions.G_DATUMDO == __Date.NullDate())
            {
                Global.Functions.G_TALMELOR_RP2HLAV = "";
                lObdobie = false;
            }
            else
            {
                // The header text is the two dates joined with " - ", taken before an open bound
                // is replaced.
                Global.Functions.G_TALMELOR_RP2HLAV = RT.DToC(Global.Functions.G_DATUMOD) + " - " + RT.DToC(Global.Functions.G_DATUMDO);
                // An open lower bound becomes 01.01.1900 in both the global and the SQL fragment,
                // so the date comparisons in the splatky and validity checks always have a real
                // bound.
                if (Global.Functions.G_DATUMOD == __Date.NullDate())
                {
                    Global.Functions.G_DATUMOD = RT.CToD("01.01.1900");
                    cDatumOd = "convert(datetime,'01.01.1900',103)";
                }
                else
                {
                    cDatumOd = "convert(datetime,'" + RT.DToC(Global.Functions.G_DATUMOD) + "',103)";
                }

                // The upper bound is handled the same way, with 01.01.2099.
                if (Global.Functions.G_DATUMDO == __Date.NullDate())
                {
                    Global.Functions.G_DATUMDO = RT.CToD("01.01.2099");
                    cDatumDo = "convert(datetime,'01.01.2099',103)";
                }
                else
                {
                    cDatumDo = "convert(datetime,'" + RT.DToC(Global.Functions.G_DATUMDO) + "',103)";
                }

                lObdobie = true;
            }

            // e_aktualny requires KontrolPriradeniaNedopl to pass before anything is written, and
            // it also turns on the saldo check at the end.
            if ((bool)RT.IVarGet(kod, "e_aktualny"))
            {
                if (!(bool)KontrolPriradeniaNedopl())
                {
                    return false;
                }
            }

            InfOznam info1 = Global.Functions.oInfoOkno;
            info1.info(new __Usual[] { "Celková zostava", "Čakaj - pracujem" });

            // The order by priezvisko, meno fixes the order of the person blocks in the report.
            string sel = "select rodcis,meno,titul,prav,priezvisko from evidpopl where rodcis IN (" + Global.Functions.EvidStmt + ") order by priezvisko,meno";
            SQLSelect ss = Vyber(sel);
            if (ChybaVyberu(ss))
            {
                return false;
            }

            // Three lookup tables are built from one cursor, with a rewind before each, so index i
            // points to the same person in KL (rodcis, meno), DL (prav, titul) and ND (rodcis,
            // priezvisko).
            __Array KL = (__Array)ss.GetLookupTable(new __Usual[] { ss.RecCount, FieldNames._rodcis, FieldNames._meno });
            ss.GoTop();
            __Array DL = (__Array)ss.GetLookupTable(new __Usual[] { ss.RecCount, FieldNames._prav, FieldNames._titul });
            ss.GoTop();
            __Array ND = (__Array)ss.GetLookupTable(new __Usual[] { ss.RecCount, FieldNames._rodcis, FieldNames._priezvisko });
            ss.Close();

            // DO keeps only rodcis and pokuta; it is used at the end to decide whether the pokuty
            // table is queried for a person. An empty result gives an empty array, which the
            // RT.Len check skips.
            string sam = "select rodcis,pokuta from pokuty where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis IN (" + Global.Functions.EvidStmt + ")";
            SQLSelect sdo = Vyber(sam);
            if (ChybaVyberu(sdo))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }

            __Array DO;
            if (Prazdny(sdo))
            {
                DO = new __Array(new __Usual[0]);
            }
            else
            {
                DO = (__Array)sdo.GetLookupTable(new __Usual[] { sdo.RecCount, FieldNames._rodcis, FieldNames._pokuta });
            }
            sdo.Close();

            // Pen plays the same role for the urok table and the penále row.
            sam = "select rodcis,urokcelkom from urok where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis IN (" + Global.Functions.EvidStmt + ")";
            SQLSelect surok = Vyber(sam);
            if (ChybaVyberu(surok))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }

            __Array Pen;
            if (Prazdny(surok))
            {
                Pen = new __Array(new __Usual[0]);
            }
            else
            {
                Pen = (__Array)surok.GetLookupTable(new __Usual[] { surok.RecCount, FieldNames._rodcis, FieldNames._urokcelkom });
            }
            surok.Close();

            sam = "select rodcis,nedopl from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis IN (" + Global.Functions.EvidStmt + ")";
            sam = sam + " and rodcis2 not in (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + ")";
            SQLSelect sDovPred = Vyber(sam);
            if (ChybaVyberu(sDovPred))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }

            __Array ZA;
            if (Prazdny(sDovPred))
            {
                ZA = new __Array(new __Usual[0]);
            }
            else
            {
                ZA = (__Array)sDovPred.GetLookupTable(new __Usual[] { sDovPred.RecCount, FieldNames._rodcis, FieldNames._nedopl });
            }
            sDovPred.Close();

            sam = "select rodcis,dovpredpis from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis IN (" + Global.Functions.EvidStmt + ")";
            sam = sam + " and rodcis2 not in (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + ")";
            sDovPred = Vyber(sam);
            if (ChybaVyberu(sDovPred))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }

            __Array DoPr;
            if (Prazdny(sDovPred))
            {
                DoPr = new __Array(new __Usual[0]);
            }
            else
            {
                DoPr = (__Array)sDovPred.GetLookupTable(new __Usual[] { sDovPred.RecCount, FieldNames._rodcis, FieldNames._dovpredpis });
            }
            sDovPred.Close();

            // The truncate is committed before any insert, and each later block is committed
            // separately, so a failure mid-run leaves the blocks already written in the table.
            string sooo = "truncate table zmluvyzost";
            if (!Vykonaj(sooo))
            {
                Global.Functions.oInfoOkno.Hide();
                Posli("Rollback");
                return false;
            }
            Posli("Commit");

            for (int i = 1; i <= RT.Len(KL); i++)
            {
                // lrodcis keys all the per-person queries below, and cMeno is written on the
                // person's main rows.
                int lrodcis = (int)((IIndexer)KL[i - 1])[0];
                string cMeno = Core.AllTrim((string)((IIndexer)ND[i - 1])[1]);
                // When DL's first column matches ".F.", meno from KL and titul from DL are
                // appended after priezvisko, each preceded by a space.
                if (__Usual.__InexactEquals(((IIndexer)DL[i - 1])[0], ".F."))
                {
                    cMeno = (string)(cMeno + (" " + ((IIndexer)KL[i - 1])[1]));
                    cMeno = (string)(cMeno + (" " + ((IIndexer)DL[i - 1])[1]));
                }

                // Each row of the G_FORMAT[0] table for this person yields one block of report
                // rows, ordered by rodcis1.
                sam = "select * from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=" + Retazec(lrodcis) + " order by rodcis1";
                SQLSelect sFormat = Vyber(sam);
                if (ChybaVyberu(sFormat))
                {
                    return false;
                }

                while (!(bool)sFormat.EoF)
                {
                    // Refreshes the progress window with the count of rows processed so far.
                    Global.Functions.oInfoOkno.info(new __Usual[] { RT.Str(nSpracovane, 5), "Celková zostava" });
                    int lRodcis1 = (int)Pole(sFormat, FieldNames._rodcis1);
                    __Float nDlh, nDlhZvysok;

                    // In period mode, a format row can be skipped; without a period, every row is
                    // taken with p_dan as its amount.
                    if (lObdobie)
                    {
                        bool lSplatky = false;
                        // With e_ibadan set, a splatky record for this rodcis and pov_rodcis
                        // replaces p_dan as the starting amount.
                        if ((bool)RT.IVarGet(kod, "e_ibadan"))
                        {
                            sam = "select * from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" + Retazec(lrodcis) + " and ks='" + ev + "' and pov_rodcis=" + Retazec(lRodcis1);
                            SQLSelect sSplatky = Vyber(sam);
                            if (ChybaVyberu(sSplatky))
                            {
                                return false;
                            }

                            if (!Prazdny(sSplatky))
                            {
                                lSplatky = true;
                                nSpracovane = nSpracovane + 1;
                                // pocet is stored as text and read with Val. The fields
                                // datspl1..datsplN and spl1..splN are then read by built name; a
                                // pocet of "3" reads three pairs.
                                int nPocet = (int)RT.Val((string)Pole(sSplatky, FieldNames._pocet));
                                nSaldo = 0;
                                __Float nSplatkySum = (__Float)0;
                                for (int n = 1; n <= nPocet; n++)
                                {
                                    string sIdx = Retazec(n);
                                    __Date dSplatka = RT.CToD((string)Pole(sSplatky, "datspl" + sIdx));
                                    __Float nSplatka = (__Float)Pole(sSplatky, "spl" + sIdx);
                                    // An installment with no date always counts; a dated one
                                    // counts only within the inclusive period. For example,
                                    // installments of 50 inside and 50 outside the period give a
                                    // start of 50.
                                    if (RT.Empty(dSplatka) || (dSplatka >= Global.Functions.G_DATUMOD && dSplatka <= Global.Functions.G_DATUMDO))
                                    {
                                        nSaldo = (__Float)nSaldo + nSplatka;
                                        nSplatkySum = nSplatkySum + nSplatka;
                                    }
                                }

                                sSplatky.Close();
                                // When no installment falls in the period, the format row is
                                // skipped and no row is written for it.
                                if (nSplatkySum == (__Float)0)
                                {
                                    sFormat.Skip();
                                    continue;
                                }
                                sSplatky.Close();
                            }
                        }

                        if (!lSplatky)
                        {
                            // Without splatky, the row's validity dates platnod and platndo decide
                            // whether it takes part.
                            __Date dPlatnOd = RT.CToD((string)Pole(sFormat, FieldNames._platnod));
                            __Date dPlatnDo = RT.CToD((string)Pole(sFormat, FieldNames._platndo));
                            // A row with both validity dates empty is always included.
                            if (!(RT.Empty(dPlatnOd) && RT.Empty(dPlatnDo)))
                            {
                                // A row whose validity does not overlap the period is kept only
                                // when some nedopl record has rodcis2 equal to this row's rodcis1.
                                if (Global.Functions.G_DATUMDO < dPlatnOd || Global.Functions.G_DATUMOD > dPlatnDo)
                                {
                                    bool lMaNedopl = false;
                                    sam = "select rodcis,rodcis1,nedopl,rok,popis,zvysok from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "'";
                                    sam = sam + " and rodcis=" + Retazec(lrodcis) + " and rodcis2=" + Retazec(lRodcis1);
                                    sDovPred = Vyber(sam);
                                    if (ChybaVyberu(sDovPred))
                                    {
                                        Global.Functions.oInfoOkno.Hide();
                                        return false;
                                    }
                                    if (sDovPred.RecCount > 0)
                                    {
                                        lMaNedopl = true;
                                    }
                                    sDovPred.Close();
                                    if (!lMaNedopl)
                                    {
                                        sFormat.Skip();
                                        continue;
                                    }
                                }
                            }

                            nSpracovane = nSpracovane + 1;
                            // p_dan is the starting amount and the first term of nSaldo.
                            nSaldo = Pole(sFormat, FieldNames._p_dan);
                        }
                    }
                    else
                    {
                        nSpracovane = nSpracovane + 1;
                        nSaldo = Pole(sFormat, FieldNames._p_dan);
                    }

                    // nPredpis keeps the starting amount, while nZvysok is reduced by each
                    // payment; comparing the two later decides whether a remainder is written on
                    // the last continuation row.
                    __Float nPredpis = (__Float)nSaldo;
                    nRiadok = nRiadok + 1;
                    // The main row opens with the row number, rodcis, an empty column, the name,
                    // evc, spos_uhrady and the amount; the amount uses default Str formatting with
                    // the comma swap instead of Cislo.
                    sooo = "insert into zmluvyzost values(" + Retazec(nRiadok) + ",";
                    sooo = sooo + Core.AllTrim(RT.Str(lrodcis, 5));
                    sooo = sooo + ",''";
                    sooo = sooo + ",'" + Esc(cMeno) + "'";
                    sooo = sooo + ",'" + Esc(Core.AllTrim((string)Pole(sFormat, FieldNames._evc)));
                    sooo = sooo + "','" + Esc(Core.AllTrim((string)Pole(sFormat, FieldNames._spos_uhrady))) + "'";
                    sooo = sooo + "," + RT.StrTran(Core.AllTrim(RT.Str(nPredpis)), ",", ".");
                    __Float nZvysok = nPredpis;

                    // The main amount is matched against payments of druh 6 or blank for this
                    // rodcis and rodcis1.
                    string sUhrady = UhradyZaklad() + " and (druh='6' or druh=' ') ";
                    sUhrady = sUhrady + " and rodcis=" + Retazec(lrodcis) + " and rodcis1=" + Retazec(lRodcis1);
                    sUhrady = sUhrady + DatumUhrady();
                    if (!NajdiUhrady(new __Usual[] { sUhrady, new __Usual(mx, true), new __Usual(my, true) }))
                    {
                        // With no payment, the row gets a zero payment, an empty document and the
                        // full amount as remainder.
                        sooo = sooo + ",0,''," + RT.StrTran(Core.AllTrim(RT.Str(nPredpis)), ",", ".");
                    }
                    else
                    {
                        sooo = sooo + "," + Cislo(mx[0]);
                        sooo = sooo + ",'" + Esc(Core.AllTrim((string)my[0])) + "'";
                        nSaldo = nSaldo - mx[0];
                        nZvysok = nZvysok - (__Float)mx[0];
                        // With several payments, the first stays inline and the rest are queued.
                        // The inline remainder is written as 0 because the final remainder goes on
                        // the last continuation row. For example, 100 paid as 30 and 20 gives an
                        // inline 30 and 0, then a continuation row with 20 and a remainder of 50.
                        if (RT.Len(mx) > 1)
                        {
                            for (int j = 2; j <= RT.Len(mx); j++)
                            {
                                RT.AAdd(aUhrSuma, mx[j - 1]);
                                RT.AAdd(aUhrDoklad, my[j - 1]);
                                nSaldo = nSaldo - mx[j - 1];
                                nZvysok = nZvysok - (__Float)mx[j - 1];
                            }
                            sooo = sooo + ",0";
                        }
                        else
                        {
                            // A single payment leaves its remainder inline.
                            sooo = sooo + "," + Cislo(nZvysok);
                        }
                    }

                    // lNedopl records whether the second amount group of the main row is already
                    // taken, which the dovpredpis branch checks.
                    bool lNedopl = false;
                    // The nedopl items linked by rodcis2 to this format row, ordered by rodcis1 so
                    // the first one goes inline.
                    sam = "select rodcis,rodcis1,nedopl,rok,popis,zvysok from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "'";
                    sam = sam + " and rodcis=" + Retazec(lrodcis) + " and rodcis2=" + Retazec(lRodcis1);
                    sam = sam + " order by rodcis1";
                    sDovPred = Vyber(sam);
                    if (ChybaVyberu(sDovPred))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        return false;
                    }

                    if (sDovPred.RecCount > 0)
                    {
                        lNedopl = true;
                        // The first nedopl item fills the second group; its amount is added to
                        // nSaldo and its first druh 9 payment is subtracted.
                        sooo = sooo + ",'" + Retazec(Pole(sDovPred, FieldNames._rodcis1));
                        sooo = sooo + "'," + Cislo(Pole(sDovPred, FieldNames._nedopl));
                        nSaldo = nSaldo + Pole(sDovPred, FieldNames._nedopl);
                        nDlh = (__Float)Pole(sDovPred, FieldNames._nedopl);
                        nDlhZvysok = nDlh;
                        sUhrady = UhradyZaklad() + " and rodcis=" + Retazec(lrodcis);
                        sUhrady = sUhrady + " and druh='9'  and rodcis1=" + Retazec(Pole(sDovPred, FieldNames._rodcis1));
                        sUhrady = sUhrady + DatumUhrady();
                        if (!NajdiUhrady(new __Usual[] { sUhrady, new __Usual(mx, true), new __Usual(my, true), true }))
                        {
                            sooo = sooo + ",0,''," + Cislo(nDlh);
                        }
                        else
                        {
                            sooo = sooo + "," + Cislo(mx[0]);
                            sooo = sooo + ",'" + Esc(Core.AllTrim((string)my[0])) + "'";
                            nSaldo = nSaldo - mx[0];
                            nDlhZvysok = nDlhZvysok - (__Float)mx[0];
                            sooo = sooo + "," + Cislo(nDlhZvysok);
                        }

                        // Further nedopl records go to the continuation arrays; the cursor is
                        // still on record 1, as DalsieZaznamy expects.
                        if (sDovPred.RecCount > 1)
                        {
                            DalsieZaznamy(sDovPred, FieldNames._nedopl, "9", lrodcis);
                        }
                    }
                    sDovPred.Close();

                    sam = "select rodcis,rodcis1,dovpredpis,rok,popis,zvysok from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "'";
                    // Here rodcis2 is compared as trimmed text, not as a number.
                    sam = sam + " and rodcis=" + Retazec(lrodcis) + " and rtrim(ltrim(rodcis2))='" + Retazec(lRodcis1) + "'";
                    sam = sam + " order by rodcis1";
                    sDovPred = Vyber(sam);
                    if (ChybaVyberu(sDovPred))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        return false;
                    }

                    if (sDovPred.RecCount > 0)
                    {
                        // A dovpredpis item goes inline only when no nedopl took the slot;
                        // otherwise it is queued like the items in DalsieZaznamy, with its first
                        // druh 3 payment.
                        if (!lNedopl)
                        {
                            sooo = sooo + ",'" + Retazec(Pole(sDovPred, FieldNames._rodcis1));
                            sooo = sooo + "'," + Cislo(Pole(sDovPred, FieldNames._dovpredpis));
                        }
                        else
                        {
                            RT.AAdd(aNedSuma, Pole(sDovPred, FieldNames._dovpredpis));
                            RT.AAdd(aNedRodcis1, Retazec(Pole(sDovPred, FieldNames._rodcis1)));
                        }

                        nSaldo = nSaldo + Pole(sDovPred, FieldNames._dovpredpis);
                        nDlh = (__Float)Pole(sDovPred, FieldNames._dovpredpis);
                        nDlhZvysok = nDlh;
                        sUhrady = UhradyZaklad() + " and rodcis=" + Retazec(lrodcis);
                        sUhrady = sUhrady + " and druh='3'  and rodcis1=" + Retazec(Pole(sDovPred, FieldNames._rodcis1));
                        sUhrady = sUhrady + DatumUhrady();
                        if (!NajdiUhrady(new __Usual[] { sUhrady, new __Usual(mx, true), new __Usual(my, true), true }))
                        {
                            if (!lNedopl)
                            {
                                sooo = sooo + ",0,''," + Cislo(nDlh);
                            }
                            else
                            {
                                RT.AAdd(aNedUhrSuma, 0);
                                RT.AAdd(aNedUhrDoklad, "");
                                RT.AAdd(aNedZvysok, nDlh);
                            }
                        }
                        else
                        {
                            if (!lNedopl)
                            {
                                sooo = sooo + "," + Cislo(mx[0]);
                                sooo = sooo + ",'" + Esc(Core.AllTrim((string)my[0])) + "'";
                            }
                            else
                            {
                                RT.AAdd(aNedUhrSuma, mx[0]);
                                RT.AAdd(aNedUhrDoklad, my[0]);
                            }

                            nSaldo = nSaldo - mx[0];
                            nDlhZvysok = nDlhZvysok - (__Float)mx[0];
                            if (!lNedopl)
                            {
                                sooo = sooo + "," + Cislo(nDlhZvysok);
                            }
                            else
                            {
                                RT.AAdd(aNedZvysok, nDlhZvysok);
                            }
                        }

                        if (sDovPred.RecCount > 1)
                        {
                            DalsieZaznamy(sDovPred, FieldNames._dovpredpis, "3", lrodcis);
                        }
                    }
                    else
                    {
                        // With neither item type present, the second group is filled with empty
                        // and zero values so the column count stays the same.
                        if (!lNedopl)
                        {
                            sooo = sooo + ",'',0,0,'',0";
                        }
                    }
                    sDovPred.Close();

                    // nRiadkov is the length of the longest of the three queues, because they grow
                    // independently.
                    int nRiadkov = (int)RT.Len(aUhrSuma);
                    if (RT.Len(aNedUhrSuma) > nRiadkov)
                    {
                        nRiadkov = (int)RT.Len(aNedUhrSuma);
                    }
                    if (RT.Len(aNedSuma) > nRiadkov)
                    {
                        nRiadkov = (int)RT.Len(aNedSuma);
                    }

                    // Without continuation rows, the main row carries the saldo as text and as a
                    // number.
                    if (nRiadkov == 0)
                    {
                        sooo = sooo + ",'" + Cislo(nSaldo) + "'";
                        sooo = sooo + "," + Cislo(nSaldo) + ")";
                    }
                    else
                    {
                        // Otherwise the main row gets a blank saldo and the last continuation row
                        // carries it.
                        sooo = sooo + ",' ',0)";
                    }

                    if (!Vykonaj(sooo))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        Posli("Rollback");
                        return false;
                    }

                    if (nRiadkov > 0)
                    {
                        // ASize pads the shorter arrays with NIL, which the loop below turns into
                        // zeros and blanks. For example, with one extra main payment and one
                        // queued item that has two payments, nRiadkov is 2, and row 2 shows no
                        // main payment but the item's second payment.
                        RT.ASize(aUhrSuma, (uint)nRiadkov);
                        RT.ASize(aUhrDoklad, (uint)nRiadkov);
                        RT.ASize(aNedUhrSuma, (uint)nRiadkov);
                        RT.ASize(aNedUhrDoklad, (uint)nRiadkov);
                        RT.ASize(aNedSuma, (uint)nRiadkov);
                        RT.ASize(aNedRodcis1, (uint)nRiadkov);
                        RT.ASize(aNedZvysok, (uint)nRiadkov);
                        for (int j = 1; j <= nRiadkov; j++)
                        {
                            if (__Usual.__InexactEquals(aUhrSuma[j - 1], __Usual._NIL))
                            {
                                aUhrSuma[j - 1] = 0;
                                aUhrDoklad[j - 1] = " ";
                            }
                            if (__Usual.__InexactEquals(aNedUhrSuma[j - 1], __Usual._NIL))
                            {
                                aNedUhrSuma[j - 1] = 0;
                                aNedUhrDoklad[j - 1] = " ";
                            }
                            if (__Usual.__InexactEquals(aNedSuma[j - 1], __Usual._NIL))
                            {
                                aNedSuma[j - 1] = 0;
                                aNedRodcis1[j - 1] = " ";
                                aNedZvysok[j - 1] = 0;
                            }
                        }

                        // Continuation rows have rodcis 0 and blank text columns so they fall
                        // under the main row above them.
                        for (int j = 1; j <= nRiadkov; j++)
                        {
                            nRiadok = nRiadok + 1;
                            sooo = "insert into zmluvyzost values(" + Retazec(nRiadok) + ",";
                            sooo = sooo + "0,'',' ',' ',' '";
                            sooo = sooo + ",0";
                            sooo = sooo + "," + Cislo(aUhrSuma[j - 1]);
                            sooo = sooo + ",'" + Esc(Core.AllTrim((string)aUhrDoklad[j - 1])) + "'";
                            // The main amount's remainder is written only on the last row, and
                            // only when payments changed it.
                            if (j == nRiadkov && nPredpis != nZvysok)
                            {
                                sooo = sooo + "," + Cislo(nZvysok);
                            }
                            else
                            {
                                sooo = sooo + ",0";
                            }
                            sooo = sooo + ",'" + Core.AllTrim((string)aNedRodcis1[j - 1]) + "'";
                            sooo = sooo + "," + Cislo(aNedSuma[j - 1]);
                            sooo = sooo + "," + Cislo(aNedUhrSuma[j - 1]);
                            sooo = sooo + ",'" + Esc(Core.AllTrim((string)aNedUhrDoklad[j - 1])) + "'";
                            sooo = sooo + "," + Cislo(aNedZvysok[j - 1]);
                            // The last row carries the block's nSaldo. For example, an amount of
                            // 100 with payments of 30 and 20 plus an unpaid nedopl of 40 gives 100
                            // - 50 + 40 = 90.
                            if (j == nRiadkov)
                            {
                                sooo = sooo + ",'" + Cislo(nSaldo) + "'";
                                sooo = sooo + "," + Cislo(nSaldo) + ")";
                            }
                            else
                            {
                                sooo = sooo + ",' ',0)";
                            }

                            if (!Vykonaj(sooo))
                            {
                                Global.Functions.oInfoOkno.Hide();
                                Posli("Rollback");
                                return false;
                            }
                        }
                    }

                    // Each block is committed separately, and the queues are replaced with empty
                    // arrays so nothing carries into the next format row.
                    Posli("Commit");
                    aUhrSuma = new __Array(new __Usual[0]);
                    aUhrDoklad = new __Array(new __Usual[0]);
                    aNedUhrSuma = new __Array(new __Usual[0]);
                    aNedUhrDoklad = new __Array(new __Usual[0]);
                    aNedSuma = new __Array(new __Usual[0]);
                    aNedRodcis1 = new __Array(new __Usual[0]);
                    aNedZvysok = new __Array(new __Usual[0]);
                    sFormat.Skip();
                }
                sFormat.Close();

                // nedopl records of this person that no format row of theirs links to become
                // standalone "Nedoplatok" rows matched against druh 9 payments.
                sam = "select rodcis,rodcis1,nedopl,rok,popis,zvysok from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "'";
                sam = sam + " and rodcis=" + Retazec(lrodcis) + " and rodcis2 not in (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=" + Retazec(lrodcis) + ")";
                sam = sam + " order by rodcis1";
                sDovPred = Vyber(sam);
                if (ChybaVyberu(sDovPred))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                if (!Prazdny(sDovPred))
                {
                    while (!(bool)sDovPred.EoF)
                    {
                        string cRodcis1 = Retazec(Pole(sDovPred, FieldNames._rodcis1));
                        sooo = PolozkaInsert(lrodcis, cMeno, "Nedoplatok", cRodcis1, Pole(sDovPred, FieldNames._nedopl),
                            UhradyZaklad() + " and rodcis=" + Retazec(lrodcis) + " and druh='9' and rodcis1=" + cRodcis1);
                        if (!Vykonaj(sooo))
                        {
                            Global.Functions.oInfoOkno.Hide();
                            Posli("Rollback");
                            return false;
                        }
                        sDovPred.Skip();
                    }
                    sDovPred.Close();
                    Posli("Commit");
                }

                // Unlinked dovpredpis records become "Dov.predpis" rows matched against druh 3
                // payments.
                sam = "select rodcis,rodcis1,dovpredpis,rok,popis,zvysok from dovpredpis where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "'";
                sam = sam + " and rodcis=" + Retazec(lrodcis) + " and rodcis2 not in (select rodcis1 from " + (string)Global.Functions.G_FORMAT[0] + " where rodcis=" + Retazec(lrodcis) + ")";
                sam = sam + " order by rodcis1";
                sDovPred = Vyber(sam);
                if (ChybaVyberu(sDovPred))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }

                if (!Prazdny(sDovPred))
                {
                    while (!(bool)sDovPred.EoF)
                    {
                        string cRodcis1 = Retazec(Pole(sDovPred, FieldNames._rodcis1));
                        sooo = PolozkaInsert(lrodcis, cMeno, "Dov.predpis", cRodcis1, Pole(sDovPred, FieldNames._dovpredpis),
                            UhradyZaklad() + " and rodcis=" + Retazec(lrodcis) + " and druh='3'  and rodcis1=" + cRodcis1);
                        if (!Vykonaj(sooo))
                        {
                            Global.Functions.oInfoOkno.Hide();
                            Posli("Rollback");
                            return false;
                        }
                        sDovPred.Skip();
                    }
                    sDovPred.Close();
                    Posli("Commit");
                }

                // The urok table is queried only for people listed in Pen. One "Penále" row is
                // written from the first record found, with rodcis1 "0" and druh 4 payments
                // matched without a rodcis1 filter.
                if (RT.Len(Pen) > 0 && ObsahujeRodcis(Pen, lrodcis))
                {
                    sam = "select rodcis,urokcelkom,datprep,urokzvysok from urok where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis=" + Retazec(lrodcis);
                    surok = Vyber(sam);
                    if (ChybaVyberu(surok))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        return false;
                    }

                    if (!Prazdny(surok))
                    {
                        sooo = PolozkaInsert(lrodcis, cMeno, "Penále", "0", Pole(surok, FieldNames._urokcelkom),
                            UhradyZaklad() + " and rodcis=" + Retazec(lrodcis) + " and druh='4'");
                        surok.Close();
                        if (!Vykonaj(sooo))
                        {
                            Global.Functions.oInfoOkno.Hide();
                            Posli("Rollback");
                            return false;
                        }
                        Posli("Commit");
                    }
                }

                // For people listed in DO, each pokuty record becomes a "Pokuta" row matched
                // against druh 8 payments and committed on its own.
                if (RT.Len(DO) > 0 && ObsahujeRodcis(DO, lrodcis))
                {
                    sam = "select rodcis,rodcis1,pokuta,datpok,zvysok from pokuty where " + Global.Functions.G_RokPodmienka + " and ks='" + ev + "' and rodcis=" + Retazec(lrodcis);
                    sdo = Vyber(sam);
                    if (ChybaVyberu(sdo))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        return false;
                    }

                    if (!Prazdny(sdo))
                    {
                        while (!(bool)sdo.EoF)
                        {
                            string cRodcis1 = Retazec(Pole(sdo, FieldNames._rodcis1));
                            sooo = PolozkaInsert(lrodcis, cMeno, "Pokuta", cRodcis1, Pole(sdo, FieldNames._pokuta),
                                UhradyZaklad() + " and rodcis=" + Retazec(lrodcis) + " and druh='8' and rodcis1=" + cRodcis1);
                            if (!Vykonaj(sooo))
                            {
                                Global.Functions.oInfoOkno.Hide();
                                Posli("Rollback");
                                return false;
                            }
                            Posli("Commit");
                            sdo.Skip();
                        }
                        sdo.Close();
                    }
                }
            }

            Global.Functions.oInfoOkno.Hide();

            // With e_aktualny set, the summed saldo1 of the new report is compared with the summed
            // saldo of the G_VYMERC table.
            if ((bool)RT.IVarGet(kod, "e_aktualny"))
            {
                sam = "select sum(saldo1) as saldo1 from zmluvyzost";
                ss = Vyber(sam);
                if (ChybaVyberu(ss))
                {
                    return false;
                }
                __Float nSaldoZostavy = (__Float)Pole(ss, FieldNames._saldo1);
                ss.Close();

                sam = "select sum(saldo) as saldo from " + Global.Functions.G_VYMERC;
                ss = Vyber(sam);
                if (ChybaVyberu(ss))
                {
                    return false;
                }
                __Float nSaldoVymeru = (__Float)Pole(ss, FieldNames._saldo);
                ss.Close();

                string cSprava = "Zostava:" + RT.Str(nSaldoZostavy, 16, 2) + "\n";
                cSprava = cSprava + "Výmer   :" + RT.Str(nSaldoVymeru, 16, 2) + "\n";
                cSprava = cSprava + "--------------------------------\n";
                cSprava = cSprava + "Rozdiel :" + RT.Str(nSaldoZostavy - nSaldoVymeru);
                // The sums are compared as Str(…,16,2) strings, so values that round to the same
                // two decimals match; for example, 10.004 and 10.001 both give 10.00.
                if (RT.Str(nSaldoZostavy, 16, 2) != RT.Str(nSaldoVymeru, 16, 2))
                {
                    UtilityFunctions.Functions.OZT(new __Usual[] { "BAD - saldo zostavy sa nerovná saldu výmeru", cSprava });
                }
                else
                {
                    UtilityFunctions.Functions.OZT(new __Usual[] { "OK - saldo zostavy sa rovná saldu výmeru", cSprava });
                }
            }

            // True is returned after a completed run whether or not the final check took place.
            return true;
        }
    }
}
