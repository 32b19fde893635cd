/*
 * Builds a combined report in the pescelkzost table once the user confirms. It loads person,
 * assessment, arrears, tax and payment data through five nested SQL selects into in-memory lookup
 * arrays, then walks the assessed persons in surname order. For each person it writes one main row
 * and, when a person has more than one tax, payment or arrears row, extra continuation rows. Rows
 * are matched by rodcis through the local NajdiRodcis, which reads the captured nRodcis, so that
 * key must be set before each scan. Statements run through the shell window's StmtExec with Commit
 * and Rollback, and CisloSql and TextSql turn values into SQL literal text.
 */
using System;
using XSharp;
using VO;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Celková zostava
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "talmelor" })]
        public static __Usual PesZostava(params __Usual[] args)
        {
            // cStmt holds the text of each select as it is built. cStmtC holds every statement
            // sent through StmtExec: first the truncate, then each insert.
            string cStmt = "";
            string cStmtC = "";
            bool lSent;
            // oFF reads evidpopl, oFC the assessment table, oFN the arrears, oFD the tax data and
            // oFV the payments. Each one is closed as soon as its lookup arrays are built, so only
            // the arrays are used afterwards.
            SQLSelect oFF;
            SQLSelect oFC;
            SQLSelect oFV;
            SQLSelect oFN;
            SQLSelect oFD;
            // PocetOsobVO numbers every inserted row, main and continuation alike, and is written
            // as the first column. KolkoOsobVO counts processed persons and drives the progress
            // text and the commit cadence.
            __Usual PocetOsobVO = 0;
            __Usual KolkoOsobVO = 0;
            // nPoz is the 1-based row position returned by NajdiRodcis, or 0 when no row matches
            // the current rodcis.
            int nPoz;
            int nCount;
            // nDalsie limits the search for further rows of the same person to 20 per data source.
            int nDalsie;
            __Usual nSaldo = 0;
            // nRodcis is the key of the person being processed. NajdiRodcis reads it from this
            // enclosing scope, so it must hold the right value before each search.
            int nRodcis = 0;
            // cKS takes the first element of G_INDKS and limits the arrears select to that ks
            // value.
            __Usual cKS = Global.Functions.G_INDKS[0];
            // PocetCel is the number of continuation rows the current person needs: the largest
            // count among aUhrSuma, aNedopl and aDan.
            int PocetCel = 0;
            // These arrays collect each person's second and later matching rows: payments, arrears
            // and tax. The arrays of one source are filled in parallel and are recreated empty
            // after each person.
            __Array aUhrSuma = new __Array(new __Usual[0]);
            __Array aUhrDatum = new __Array(new __Usual[0]);
            __Array aUhrDruh = new __Array(new __Usual[0]);
            __Array aNedopl = new __Array(new __Usual[0]);
            __Array aDan = new __Array(new __Usual[0]);
            __Array aUlava = new __Array(new __Usual[0]);
            __Array aTypMajit = new __Array(new __Usual[0]);
            string cUlica = "";
            string cMeno = "";
            // Title and question text for the confirmation dialog.
            __Usual[] key = new __Usual[]
            {
                "Celková zostava ",
                "Chceš vytvorenie novej celkovej zostavy?"
            };
            bool hasSucceeded;
            // If the user declines, nothing is done and the method still returns true.
            if (!(bool)UtilityFunctions.Functions.OznamOtazka(key))
            {
                hasSucceeded = true;
            }
            else
            {
                // AktualizujVymer runs before any select, so every select below reads the data as
                // it stands after that update.
                UtilityFunctions.Functions.AktualizujVymer(new __Usual[0]);
                Global.Functions.oInfoOkno.info(new __Usual[]
                {
                    "Celková zostava",
                    "Čakaj - pracujem"
                });
                // Person data for the rodcis set given by EvidStmt: name, title, the prav flag and
                // street.
                oFF = new SQLSelect(new __Usual[]
                {
                    "select rodcis,meno,titul,prav,ulica from evidpopl where rodcis in (" + Global.Functions.EvidStmt + ")",
                    new __Usual((object)Global.Functions.oSpojenie1)
                });
                oFF.Execute(new __Usual[0]);
                // ShowSelError_xide reports whether the select worked. On failure the progress
                // window is hidden and false is returned; every select that follows uses the same
                // pattern.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oFF) }))
                {
                    ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                    hasSucceeded = false;
                }
                else
                {
                    // GetLookupTable returns RecCount rows of {first field, second field}. GoTop
                    // rewinds the cursor so the next lookup reads the same records in the same
                    // order. aFF_1, aFF_2 and aFF_3 are therefore parallel, and one position found
                    // in aFF_1 indexes all three.
                    __Array aFF_1 = (__Array)oFF.GetLookupTable(new __Usual[]
                    {
                        ((DataServer)oFF).RecCount,
                        FieldNames._rodcis,
                        FieldNames._meno
                    });
                    ((DataServer)oFF).GoTop(new __Usual[0]);
                    __Array aFF_2 = (__Array)oFF.GetLookupTable(new __Usual[]
                    {
                        ((DataServer)oFF).RecCount,
                        FieldNames._prav,
                        FieldNames._titul
                    });
                    ((DataServer)oFF).GoTop(new __Usual[0]);
                    __Array aFF_3 = (__Array)oFF.GetLookupTable(new __Usual[]
                    {
                        ((DataServer)oFF).RecCount,
                        FieldNames._rodcis,
                        FieldNames._ulica
                    });
                    ((DataServer)oFF).Close(new __Usual[0]);
                    // OrezDruhy trims the second column of each row in place, so names, titles and
                    // streets carry no padding when they are joined and inserted.
                    XSharp.RT.Functions.AEval(aFF_1, new CodeBlock(new Evaluator<__Usual, __Usual>(OrezDruhy), "{|x|x[2] := AllTrim(x[2])}"));
                    XSharp.RT.Functions.AEval(aFF_2, new CodeBlock(new Evaluator<__Usual, __Usual>(OrezDruhy), "{|x|x[2] := AllTrim(x[2])}"));
                    XSharp.RT.Functions.AEval(aFF_3, new CodeBlock(new Evaluator<__Usual, __Usual>(OrezDruhy), "{|x|x[2] := AllTrim(x[2])}"));
                    // Assessment rows are ordered by priezvisko, so the report's main rows follow
                    // surname order. The table name comes from G_VYMERC.
                    oFC = new SQLSelect(new __Usual[]
                    {
                        "select rodcis,priezvisko,saldo from " + Global.Functions.G_VYMERC + " order by priezvisko",
                        new __Usual((object)Global.Functions.oSpojenie1)
                    });
                    oFC.Execute(new __Usual[0]);
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oFC) }))
                    {
                        ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                        hasSucceeded = false;
                    }
                    else
                    {
                        // aFC_1 pairs rodcis with the surname, and aFC_2 pairs it with saldo, at
                        // the same row positions.
                        __Array aFC_1 = (__Array)oFC.GetLookupTable(new __Usual[]
                        {
                            ((DataServer)oFC).RecCount,
                            FieldNames._rodcis,
                            FieldNames._priezvisko
                        });
                        ((DataServer)oFC).GoTop(new __Usual[0]);
                        __Array aFC_2 = (__Array)oFC.GetLookupTable(new __Usual[]
                        {
                            ((DataServer)oFC).RecCount,
                            FieldNames._rodcis,
                            FieldNames._saldo
                        });
                        ((DataServer)oFC).Close(new __Usual[0]);
                        // Only the surname column is trimmed. Saldo stays numeric.
                        XSharp.RT.Functions.AEval(aFC_1, new CodeBlock(new Evaluator<__Usual, __Usual>(OrezDruhy), "{|x|x[2] := AllTrim(x[2])}"));
                        Global.Functions.oInfoOkno.info(new __Usual[]
                        {
                            "Nedoplatky",
                            "Čakaj - pracujem"
                        });
                        // Arrears are limited by the year condition G_RokPodmienka, the ks value
                        // cKS and the same rodcis set as the person data.
                        cStmt = (string)((__Usual)("select rodcis,nedopl from nedopl where " + Global.Functions.G_RokPodmienka + " and ks='") + cKS + (__Usual)"'");
                        cStmt += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
                        oFN = new SQLSelect(new __Usual[]
                        {
                            cStmt,
                            new __Usual((object)Global.Functions.oSpojenie1)
                        });
                        oFN.Execute(new __Usual[0]);
                        if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oFN) }))
                        {
                            ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                            hasSucceeded = false;
                        }
                        else
                        {
                            __Array aFN_1 = (__Array)oFN.GetLookupTable(new __Usual[]
                            {
                                ((DataServer)oFN).RecCount,
                                FieldNames._rodcis,
                                FieldNames._nedopl
                            });
                            ((DataServer)oFN).Close(new __Usual[0]);
                            Global.Functions.oInfoOkno.info(new __Usual[]
                            {
                                "Pes",
                                "Čakaj - pracujem"
                            });
                            // The tax table name is the first element of G_FORMAT, and rows are
                            // limited to the same rodcis set.
                            cStmt = (string)((__Usual)"select rodcis,p_dan,ulava,typ_majit from " + Global.Functions.G_FORMAT[0] + (__Usual)" where rodcis in (" + (__Usual)Global.Functions.EvidStmt + (__Usual)")");
                            oFD = new SQLSelect(new __Usual[]
                            {
                                cStmt,
                                new __Usual((object)Global.Functions.oSpojenie1)
                            });
                            oFD.Execute(new __Usual[0]);
                            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oFD) }))
                            {
                                ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                hasSucceeded = false;
                            }
                            else
                            {
                                // aFD_1 pairs rodcis with p_dan, and aFD_2 holds ulava and
                                // typ_majit at the same positions. Only typ_majit is trimmed
                                // afterwards.
                                __Array aFD_1 = (__Array)oFD.GetLookupTable(new __Usual[]
                                {
                                    ((DataServer)oFD).RecCount,
                                    FieldNames._rodcis,
                                    FieldNames._p_dan
                                });
                                ((DataServer)oFD).GoTop(new __Usual[0]);
                                __Array aFD_2 = (__Array)oFD.GetLookupTable(new __Usual[]
                                {
                                    ((DataServer)oFD).RecCount,
                                    FieldNames._ulava,
                                    FieldNames._typ_majit
                                });
                                ((DataServer)oFD).Close(new __Usual[0]);
                                XSharp.RT.Functions.AEval(aFD_2, new CodeBlock(new Evaluator<__Usual, __Usual>(OrezDruhy), "{|x|x[2] := AllTrim(x[2])}"));
                                Global.Functions.oInfoOkno.info(new __Usual[]
                                {
                                    "Úhrady",
                                    "Čakaj - pracujem"
                                });
                                // Payments are limited to kspopl '31', the G_Okruh condition and
                                // the rodcis set.
                                cStmt = (string)((__Usual)("select rodcis,suma,datuhr,druh from " + Global.Functions.G_DBUHRADY + " where kspopl='31' and ") + Global.Functions.G_Okruh);
                                cStmt += " and rodcis IN (" + Global.Functions.EvidStmt + ")";
                                oFV = new SQLSelect(new __Usual[]
                                {
                                    cStmt,
                                    new __Usual((object)Global.Functions.oSpojenie1)
                                });
                                oFV.Execute(new __Usual[0]);
                                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(new __Usual[] { false, false, new __Usual((object)oFV) }))
                                {
                                    ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                    hasSucceeded = false;
                                }
                                else
                                {
                                    // aPayment pairs rodcis with suma. aDPayment holds druh at [0]
                                    // and datuhr at [1], in the same row order.
                                    __Array aPayment = (__Array)oFV.GetLookupTable(new __Usual[]
                                    {
                                        ((DataServer)oFV).RecCount,
                                        FieldNames._rodcis,
                                        FieldNames._suma
                                    });
                                    ((DataServer)oFV).GoTop(new __Usual[0]);
                                    __Array aDPayment = (__Array)oFV.GetLookupTable(new __Usual[]
                                    {
                                        ((DataServer)oFV).RecCount,
                                        FieldNames._druh,
                                        FieldNames._datuhr
                                    });
                                    ((DataServer)oFV).Close(new __Usual[0]);
                                    // The target table is emptied first. If that statement fails,
                                    // the work is rolled back and false is returned before any row
                                    // is written.
                                    cStmtC = "truncate table pescelkzost";
                                    lSent = (bool)XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", new __Usual[] { cStmtC });
                                    if (!lSent)
                                    {
                                        ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                        XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Rollback", new __Usual[0]);
                                        hasSucceeded = false;
                                    }
                                    else
                                    {
                                        // This commit makes the truncate final before the first
                                        // insert.
                                        XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Commit", new __Usual[0]);
                                        // One pass for each assessed person, in surname order. A
                                        // person can produce several rows in pescelkzost.
                                        for (int nOsoba = 1; nOsoba <= XSharp.RT.Functions.ALen(aFC_1); nOsoba++)
                                        {
                                            KolkoOsobVO = KolkoOsobVO + 1;
                                            Global.Functions.oInfoOkno.info(new __Usual[]
                                            {
                                                XSharp.RT.Functions.Str(KolkoOsobVO, 5),
                                                "Celková zostava"
                                            });
                                            // Every 20th person commits the inserts made so far. A
                                            // later Rollback therefore undoes only the work done
                                            // since the last of these commits.
                                            if ((KolkoOsobVO % (__Usual)20) == (__Usual)0)
                                            {
                                                XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Commit", new __Usual[0]);
                                            }
                                            // Saldo comes from the parallel aFC_2 row. It is
                                            // written on the person's last row.
                                            nSaldo = ((__Array)aFC_2[nOsoba - 1])[1];
                                            nRodcis = (int)((__Array)aFC_1[nOsoba - 1])[0];
                                            cMeno = (string)((__Array)aFC_1[nOsoba - 1])[1];
                                            // A person missing from evidpopl stops the whole
                                            // report: a message shows the rodcis, the progress
                                            // window is hidden and false is returned.
                                            nPoz = NajdiRodcis(aFF_1);
                                            if (nPoz == 0)
                                            {
                                                UtilityFunctions.Functions.OZT(new __Usual[]
                                                {
                                                    nRodcis,
                                                    "Neexistuje v EvidPopl"
                                                });
                                                ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                                return false;
                                            }
                                            // When the prav value compares inexactly equal to
                                            // ".F.", the given name and the title are appended
                                            // after the surname with single spaces; otherwise the
                                            // surname stands alone.
                                            if (__Usual.__InexactEquals(((__Array)aFF_2[nPoz - 1])[0], ".F."))
                                            {
                                                cMeno = (string)((__Usual)cMeno + ((__Usual)" " + ((__Array)aFF_1[nPoz - 1])[1]));
                                                cMeno = (string)((__Usual)cMeno + ((__Usual)" " + ((__Array)aFF_2[nPoz - 1])[1]));
                                            }
                                            // The street comes from the aFF_3 row at the same
                                            // position as the name.
                                            cUlica = (string)((__Array)aFF_3[nPoz - 1])[1];
                                            PocetOsobVO = PocetOsobVO + 1;
                                            // The main row starts with the sequence number, rodcis
                                            // formatted to width 5 and trimmed, and the quoted
                                            // name and street.
                                            cStmtC = "insert into pescelkzost values(";
                                            cStmtC += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(PocetOsobVO)) + ",";
                                            cStmtC += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis, 5));
                                            cStmtC += ",'" + TextSql(cMeno) + "','" + TextSql(cUlica) + "'";
                                            // The first tax row fills p_dan, ulava and typ_majit
                                            // on the main row. Without one, 0, 0 and a blank are
                                            // written.
                                            nPoz = NajdiRodcis(aFD_1);
                                            if (nPoz == 0)
                                            {
                                                cStmtC += ",0,0,' '";
                                            }
                                            else
                                            {
                                                cStmtC += "," + CisloSql(((__Array)aFD_1[nPoz - 1])[1]);
                                                cStmtC += "," + CisloSql(((__Array)aFD_2[nPoz - 1])[0]);
                                                cStmtC += ",'" + TextSql((string)((__Array)aFD_2[nPoz - 1])[1]) + "'";
                                                ((__Array)aFD_1[nPoz - 1])[0] = -1;
                                                // Setting the found row's rodcis to -1 hides it from
                                                // later searches, so each search finds the next row
                                                // of the same person. Up to 20 more rows go into
                                                // aDan, aUlava and aTypMajit, and the loop stops at
                                                // the first miss.
                                                for (nDalsie = 1; nDalsie <= 20; nDalsie++)
                                                {
                                                    nPoz = NajdiRodcis(aFD_1);
                                                    if (nPoz > 0)
                                                    {
                                                        XSharp.RT.Functions.AAdd(aDan, ((__Array)aFD_1[nPoz - 1])[1]);
                                                        XSharp.RT.Functions.AAdd(aUlava, ((__Array)aFD_2[nPoz - 1])[0]);
                                                        XSharp.RT.Functions.AAdd(aTypMajit, ((__Array)aFD_2[nPoz - 1])[1]);
                                                        ((__Array)aFD_1[nPoz - 1])[0] = -1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            // Payments follow the same pattern. The first payment
                                            // fills suma, date and kind on the main row; further
                                            // payments go to aUhrSuma, aUhrDatum and aUhrDruh.
                                            nPoz = NajdiRodcis(aPayment);
                                            if (nPoz == 0)
                                            {
                                                cStmtC += ",0,' ',' '";
                                            }
                                            else
                                            {
                                                cStmtC += "," + CisloSql(((__Array)aPayment[nPoz - 1])[1]);
                                                // aDPayment[1] is datuhr and [0] is druh, so the
                                                // date is written before the kind.
                                                cStmtC += ",'" + TextSql(XSharp.Core.Functions.AllTrim((string)((__Array)aDPayment[nPoz - 1])[1])) + "'";
                                                cStmtC += ",'" + TextSql(XSharp.Core.Functions.AllTrim((string)((__Array)aDPayment[nPoz - 1])[0])) + "'";
                                                ((__Array)aPayment[nPoz - 1])[0] = -1;
                                                for (nDalsie = 1; nDalsie <= 20; nDalsie++)
                                                {
                                                    nPoz = NajdiRodcis(aPayment);
                                                    if (nPoz > 0)
                                                    {
                                                        XSharp.RT.Functions.AAdd(aUhrSuma, ((__Array)aPayment[nPoz - 1])[1]);
                                                        XSharp.RT.Functions.AAdd(aUhrDatum, ((__Array)aDPayment[nPoz - 1])[1]);
                                                        XSharp.RT.Functions.AAdd(aUhrDruh, ((__Array)aDPayment[nPoz - 1])[0]);
                                                        ((__Array)aPayment[nPoz - 1])[0] = -1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            // Arrears also follow this pattern. The first value
                                            // goes on the main row and further values go into
                                            // aNedopl.
                                            nPoz = NajdiRodcis(aFN_1);
                                            if (nPoz == 0)
                                            {
                                                cStmtC += ",0";
                                            }
                                            else
                                            {
                                                cStmtC += "," + CisloSql(((__Array)aFN_1[nPoz - 1])[1]);
                                                ((__Array)aFN_1[nPoz - 1])[0] = -1;
                                                for (nDalsie = 1; nDalsie <= 20; nDalsie++)
                                                {
                                                    nPoz = NajdiRodcis(aFN_1);
                                                    if (nPoz > 0)
                                                    {
                                                        XSharp.RT.Functions.AAdd(aNedopl, ((__Array)aFN_1[nPoz - 1])[1]);
                                                        ((__Array)aFN_1[nPoz - 1])[0] = -1;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            // PocetCel is the largest count of extra rows among
                                            // the three sources. For example, 2 extra payments, 0
                                            // extra arrears and 1 extra tax row give 2
                                            // continuation rows.
                                            PocetCel = (int)XSharp.RT.Functions.ALen(aUhrSuma);
                                            if ((int)XSharp.RT.Functions.ALen(aNedopl) > PocetCel)
                                            {
                                                PocetCel = (int)XSharp.RT.Functions.ALen(aNedopl);
                                            }
                                            if ((int)XSharp.RT.Functions.ALen(aDan) > PocetCel)
                                            {
                                                PocetCel = (int)XSharp.RT.Functions.ALen(aDan);
                                            }
                                            // The last two columns carry saldo, first as quoted
                                            // text and then as a number. They go only on the
                                            // person's last row, which is the main row only when
                                            // there are no continuation rows.
                                            if (PocetCel == 0)
                                            {
                                                cStmtC += ",'" + CisloSql(nSaldo) + "'";
                                                cStmtC += "," + CisloSql(nSaldo) + ")";
                                            }
                                            else
                                            {
                                                cStmtC += ",' ',0)";
                                            }
                                            // If an insert fails, the work is rolled back and
                                            // false is returned. Rows committed at earlier
                                            // 20-person steps remain.
                                            lSent = (bool)XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", new __Usual[] { cStmtC });
                                            if (!lSent)
                                            {
                                                ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                                XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Rollback", new __Usual[0]);
                                                return false;
                                            }
                                            if (PocetCel > 0)
                                            {
                                                // ASize pads the shorter arrays with NIL up to
                                                // PocetCel, so each position can form one
                                                // continuation row.
                                                XSharp.RT.Functions.ASize(aUhrSuma, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aUhrDatum, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aUhrDruh, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aNedopl, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aDan, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aUlava, (uint)PocetCel);
                                                XSharp.RT.Functions.ASize(aTypMajit, (uint)PocetCel);
                                                for (nCount = 1; nCount <= PocetCel; nCount++)
                                                {
                                                    // NIL entries become 0 or a blank. For payments and
                                                    // tax, one array of each group is checked, because
                                                    // that group's arrays were filled together. For
                                                    // example, with 2 extra payments and 1 extra tax
                                                    // row, the second position gets dan 0, ulava 0 and a
                                                    // blank typ_majit.
                                                    if (XSharp.RT.Functions.IsNil(aUhrSuma[nCount - 1]))
                                                    {
                                                        aUhrSuma[nCount - 1] = 0;
                                                        aUhrDatum[nCount - 1] = " ";
                                                        aUhrDruh[nCount - 1] = " ";
                                                    }
                                                    if (XSharp.RT.Functions.IsNil(aNedopl[nCount - 1]))
                                                    {
                                                        aNedopl[nCount - 1] = 0;
                                                    }
                                                    if (XSharp.RT.Functions.IsNil(aDan[nCount - 1]))
                                                    {
                                                        aDan[nCount - 1] = 0;
                                                        aUlava[nCount - 1] = 0;
                                                        aTypMajit[nCount - 1] = " ";
                                                    }
                                                }
                                                // Continuation rows carry rodcis 0 and a blank name
                                                // and street. They belong to their person only by
                                                // following its main row in sequence number.
                                                for (nCount = 1; nCount <= PocetCel; nCount++)
                                                {
                                                    PocetOsobVO = PocetOsobVO + 1;
                                                    cStmtC = "insert into pescelkzost values(";
                                                    cStmtC += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(PocetOsobVO)) + ",";
                                                    cStmtC += "0,' ',' ',";
                                                    cStmtC += CisloSql(aDan[nCount - 1]);
                                                    cStmtC += "," + CisloSql(aUlava[nCount - 1]);
                                                    cStmtC += ",'" + TextSql(XSharp.Core.Functions.AllTrim((string)aTypMajit[nCount - 1])) + "'";
                                                    cStmtC += "," + CisloSql(aUhrSuma[nCount - 1]);
                                                    cStmtC += ",'" + TextSql(XSharp.Core.Functions.AllTrim((string)aUhrDatum[nCount - 1])) + "'";
                                                    cStmtC += ",'" + TextSql(XSharp.Core.Functions.AllTrim((string)aUhrDruh[nCount - 1])) + "'";
                                                    cStmtC += "," + CisloSql(aNedopl[nCount - 1]);
                                                    // Only the last continuation row carries saldo; the
                                                    // earlier ones get a blank and 0 in those columns.
                                                    if (nCount == PocetCel)
                                                    {
                                                        cStmtC += ",'" + CisloSql(nSaldo) + "'";
                                                        cStmtC += "," + CisloSql(nSaldo) + ")";
                                                    }
                                                    else
                                                    {
                                                        cStmtC += ",' ',0)";
                                                    }
                                                    lSent = (bool)XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", new __Usual[] { cStmtC });
                                                    if (!lSent)
                                                    {
                                                        ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                                        XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Rollback", new __Usual[0]);
                                                        return false;
                                                    }
                                                }
                                            }
                                            // Fresh empty arrays for the next person, so values
                                            // and padding from this person are not carried over.
                                            aUhrSuma = new __Array(new __Usual[0]);
                                            aUhrDatum = new __Array(new __Usual[0]);
                                            aUhrDruh = new __Array(new __Usual[0]);
                                            aNedopl = new __Array(new __Usual[0]);
                                            aDan = new __Array(new __Usual[0]);
                                            aUlava = new __Array(new __Usual[0]);
                                            aTypMajit = new __Array(new __Usual[0]);
                                            PocetCel = 0;
                                        }
                                        // This final commit covers the persons processed since the
                                        // last 20-person commit. The progress window is then
                                        // hidden and true is returned.
                                        XSharp.RT.Functions.__InternalSend(new __Usual((object)Global.Functions.oShellOkno), "Commit", new __Usual[0]);
                                        ((Window)Global.Functions.oInfoOkno).Hide(new __Usual[0]);
                                        hasSucceeded = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return hasSucceeded;

            // AScan applies a block to each row, comparing column [0] with the captured nRodcis by
            // inexact equality. It returns the 1-based position of the first match, or 0. Rows
            // whose key was set to -1 no longer match unless nRodcis is -1.
            int NajdiRodcis(__Array aPole)
            {
                return (int)XSharp.RT.Functions.AScan(aPole, new __Usual((object)new CodeBlock(
                    new Evaluator<__Usual, __Usual>(aRiadok => __Usual.__InexactEquals(((__Array)aRiadok)[0], nRodcis)),
                    "{|x|x[1]=lrodcis}")));
            }
        }

        /// <summary>
        /// Used as the AEval block: it trims element [1] of the row in place and returns the
        /// trimmed value. AEval does not use that return value.
        /// </summary>
        private static __Usual OrezDruhy(__Usual aRiadok)
        {
            __Array aPolozky = (__Array)aRiadok;
            aPolozky[1] = XSharp.Core.Functions.AllTrim((string)aPolozky[1]);
            return aPolozky[1];
        }

        /// <summary>
        /// Formats a number with Str at width 14 and 2 decimals, trims it and turns any comma into
        /// a dot, so the text is a SQL numeric literal. For example, 1234.5 becomes "1234.50".
        /// </summary>
        private static string CisloSql(__Usual nHodnota)
        {
            return XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nHodnota, 14, 2)), ",", ".");
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a quoted SQL literal; for example,
        /// a'b becomes a''b. Null gives an empty string.
        /// </summary>
        private static string TextSql(string cText)
        {
            return cText == null ? "" : cText.Replace("'", "''");
        }
    }
}
