/*
 * Fills a temporary DBF, hrmtlac.dbf in the directory given as the eleventh argument, with one
 * record per row of a source cursor. It reads a control file that sits beside the template given
 * as the first argument, parses its `{key}=content;` entries into parallel arrays, and builds the
 * table's field list from the plain keys. Header entries marked EMPTY_H are evaluated once before
 * the loop. Every other entry is evaluated for each row of the third argument, or of the global
 * dbtlac when that is set, and written to the newly appended record. Its guard conditions come
 * from `&` keys and its numeric picture formats from `*` keys. The cursor actually used is written
 * back into the caller's third argument.
 */
using System;
using XSharp;
using static Global.Functions;


namespace TALMELOR {
    public static partial class Functions {

        /// <summary>
        /// Returns false after reporting the problem through OZT on any parse, structure or open
        /// error, and true once every source row has been copied; arguments are read by position,
        /// so missing ones stay NIL.
        /// </summary>
        public static __Usual HrmPohladTalmelorZostava(params __Usual[] x) {
            int nParams = x == null ? 0 : x.Length;
            __Usual TalmelorVzor = nParams < 1 ? __Usual._NIL : x[0];
            // Passed by position so that the finally block can store the cursor actually used back
            // into x[2] for the caller.
            __Usual ZostavaPointer = nParams < 3 ? __Usual._NIL : x[2];
            __Usual TmpSubor = nParams < 11 ? __Usual._NIL : x[10];

            // aHRMpodm, aHRMsql2, aHRMmenopola, aHRMlen and aHRMdlzkapola stay index-aligned per
            // field entry, aHRMdekl/aHRMdsql pair condition keys with expressions, and
            // aHRMhrm/aHRMtlacove pair format keys with pictures.
            __Array aHRMmenopola, aHRMlen, aHRMdlzkapola, aHRMpodm, aHRMsql2, aHRMdekl, aHRMdsql, aHRMhrm, aHRMtlacove, aHRMvzorcovanie;
            string buff, cAdrSubor, cko, lcklad, lcobsah, cpolka, cdl, cStrana, CNet, cTmpSubor;
            uint lknt, li, lj, li2, rc, nPole, nStrana;
            int dokdl, clad, cplus;
            bool lkyvko = false;
            __Float CNetVal = default(__Float);
            VO.DbServer dbf_;
            __Usual oStaryErrorBlock;
            try {
                aHRMmenopola = XSharp.RT.Functions.ArrayBuild();
                aHRMlen = XSharp.RT.Functions.ArrayBuild();
                aHRMdlzkapola = XSharp.RT.Functions.ArrayBuild();
                aHRMpodm = XSharp.RT.Functions.ArrayBuild();
                aHRMsql2 = XSharp.RT.Functions.ArrayBuild();
                aHRMdekl = XSharp.RT.Functions.ArrayBuild();
                aHRMdsql = XSharp.RT.Functions.ArrayBuild();
                aHRMhrm = XSharp.RT.Functions.ArrayBuild();
                aHRMtlacove = XSharp.RT.Functions.ArrayBuild();
                aHRMvzorcovanie = XSharp.RT.Functions.ArrayBuild();
                CNet = "";
                cTmpSubor = (string)TmpSubor;

                // The control file name swaps the template's last three characters for "hrz", e.g.
                // "c:\\vz\\faktura.tlm" becomes "c:\\vz\\faktura.hrz".
                cAdrSubor = XSharp.RT.Functions.SubStr(TalmelorVzor, 1, XSharp.RT.Functions.Len(TalmelorVzor) - 3) + "hrz";

                if (!XSharp.Core.Functions.File(cAdrSubor)) {
                    UtilityFunctions.Functions.OZT(cAdrSubor, "Neexistuje riadiaci súbor pre hromadnú tlač ");
                    return false;
                }

                buff = XSharp.Core.Functions.MemoRead(cAdrSubor);

                cko = buff;

                Global.Functions.t_info = false;

                // Each pass consumes one entry; text before the next "{" is skipped, and the loop
                // ends when no "{" remains.
                while (true) {
                    lknt = XSharp.Core.Functions.At("{", cko);
                    if (lknt == 0) {
                        break;
                    }
                    li = XSharp.Core.Functions.At("}=", cko);
                    if (li == 0) {
                        UtilityFunctions.Functions.OZT("Neexistujúca }=", buff);
                        return false;
                    }
                    // The key is the text between the first "{" and the first "}=", e.g.
                    // "{CENA,N,10,2}=Cena*2;" gives lknt=1, li=13 and SubStr(cko,2,11) =
                    // "CENA,N,10,2".
                    lcklad = XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(cko, lknt + 1, li - lknt - 1));
                    // PUB and A_PUB keys add nothing to the key arrays; only their content is
                    // handled further down.
                    if (!XSharp.RT.Functions.__StringEquals(lcklad, "PUB") && !XSharp.RT.Functions.__StringEquals(lcklad, "A_PUB")) {
                        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(lcklad, 1), "&")) {
                            XSharp.RT.Functions.AAdd(aHRMdekl, lcklad);
                        } else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(lcklad, 1), "*")) {
                            XSharp.RT.Functions.AAdd(aHRMhrm, lcklad);
                        } else {
                            // Plain keys must be unique, because later lookups by field name take
                            // the first match; only the exact key EMPTY may repeat.
                            if (lcklad != "EMPTY" && XSharp.RT.Functions.AScanExact(aHRMpodm, lcklad) != 0) {
                                UtilityFunctions.Functions.OZT(lcklad, "Zadané meno už existuje v HRM");
                                return false;
                            }
                            XSharp.RT.Functions.AAdd(aHRMpodm, lcklad);
                        }
                    }

                    // Drops everything up to and including "}=", so the content starts at position
                    // 1 of cko.
                    cko = XSharp.RT.Functions.SubStr(cko, li + 2);
                    lj = XSharp.Core.Functions.At(";", cko);
                    if (lj == 0) {
                        UtilityFunctions.Functions.OZT("Neexistujúca ;", cko);
                        return false;
                    }
                    // The content runs to the first ";", and a brace before that point means the
                    // ";" or the closing brace is missing, so parsing stops.
                    li2 = XSharp.Core.Functions.At("{", cko);
                    if (li2 > 0 && lj > li2) {
                        UtilityFunctions.Functions.OZT("Zložená zátvorka { skôr ako bodkočiarka", cko);
                        return false;
                    }
                    li2 = XSharp.Core.Functions.At("}", cko);
                    if (li2 > 0 && lj > li2) {
                        UtilityFunctions.Functions.OZT("Zložená zátvorka } skôr ako bodkočiarka", cko);
                        return false;
                    }
                    lcobsah = XSharp.RT.Functions.SubStr(cko, 1, lj - 1);
                    if (XSharp.RT.Functions.__StringEquals(lcklad, "PUB")) {
                    } else if (XSharp.RT.Functions.__StringEquals(lcklad, "A_PUB")) {
                        // A_PUB resizes the global A_PUB array to the numeric value of its
                        // content.
                        XSharp.RT.Functions.ASize(Global.Functions.A_PUB, (uint)XSharp.RT.Functions.Val(lcobsah));
                    } else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(lcklad, 1), "&")) {
                        XSharp.RT.Functions.AAdd(aHRMdsql, lcobsah);
                    } else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(lcklad, 1), "*")) {
                        XSharp.RT.Functions.AAdd(aHRMtlacove, lcobsah);
                    } else {
                        // Plain-key content goes into aHRMsql2 in the same branch order as the key
                        // went into aHRMpodm, which keeps both arrays on the same index.
                        XSharp.RT.Functions.AAdd(aHRMsql2, lcobsah);
                    }

                    cko = XSharp.RT.Functions.SubStr(cko, lj + 1);
                    // With G_MONITOR1 set, each parsed key=content pair and the remaining text are
                    // shown for tracing.
                    if (Global.Functions.G_MONITOR1) {
                        UtilityFunctions.Functions.OZT(lcklad + "=" + lcobsah, cko);
                    }
                }

                if (XSharp.RT.Functions.ALen(aHRMpodm) == 0) {
                    UtilityFunctions.Functions.OZT("Riadiaci súbor HRM neobsahuje ani jeden príkaz {}", cko);
                    return false;
                }


                for (dokdl = 1; dokdl <= XSharp.RT.Functions.ALen(aHRMpodm); dokdl++) {
                    // EMPTY entries get placeholder name, type and length so that the parallel
                    // arrays stay aligned, but they produce no table field.
                    if (XSharp.RT.Functions.Empty(aHRMpodm[dokdl - 1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)aHRMpodm[dokdl - 1])) != 0) {
                        XSharp.RT.Functions.AAdd(aHRMmenopola, XSharp.Core.Functions.Upper((string)aHRMpodm[dokdl - 1]));
                        XSharp.RT.Functions.AAdd(aHRMlen, "");
                        XSharp.RT.Functions.AAdd(aHRMdlzkapola, 0);
                        continue;
                    }
                    // A field key reads name,type,length[,decimals], e.g. "CENA,N,10,2" yields the
                    // row {"CENA","N",10,2}; without a third comma the decimals default to 0.
                    cko = (string)aHRMpodm[dokdl - 1];
                    li = XSharp.Core.Functions.At(",", cko);
                    if (li == 0) {
                        UtilityFunctions.Functions.OZT("HrmPohladTalmelorZostava", "Neexistujúci typ " + (string)aHRMpodm[dokdl - 1]);
                        return false;
                    }
                    cpolka = XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(cko, 1, li - 1));
                    cko = XSharp.RT.Functions.SubStr(cko, li + 1);
                    li = XSharp.Core.Functions.At(",", cko);
                    if (li == 0) {
                        UtilityFunctions.Functions.OZT("Neexistujúca dĺžka poľa ;", aHRMpodm[dokdl - 1]);
                        return false;
                    }
                    cdl = XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(cko, 1, li - 1));
                    cko = XSharp.RT.Functions.SubStr(cko, li + 1);
                    li = XSharp.Core.Functions.At(",", cko);
                    if (li == 0) {
                        clad = (int)XSharp.RT.Functions.Val(cko);
                        cplus = 0;
                    } else {
                        clad = (int)XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(cko, 1, li - 1));
                        cplus = (int)XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(cko, li + 1));
                    }
                    // These rows are used directly as the DbCreate structure, so the order of
                    // field keys in the control file is the column order.
                    XSharp.RT.Functions.AAdd(aHRMvzorcovanie, new __Array(new __Usual[] { cpolka, cdl, clad, cplus }));

                    XSharp.RT.Functions.AAdd(aHRMmenopola, cpolka);
                    XSharp.RT.Functions.AAdd(aHRMlen, cdl);
                    XSharp.RT.Functions.AAdd(aHRMdlzkapola, clad);
                }

                if (XSharp.RT.Functions.ALen(aHRMvzorcovanie) == 0) {
                    UtilityFunctions.Functions.OZT("Chyba", "Žiadne pole pre opakovanú tlač");
                    return false;
                }


                XSharp.RT.Functions.DbCreate(cTmpSubor + "\\hrmtlac.dbf", aHRMvzorcovanie, "DBFCDX"); // pole aj s dlzkou pola pre PCWin

                dbf_ = new VO.DbServer(cTmpSubor + "\\hrmtlac.dbf");   // nesmie tu byt *** :=dbserver{"***.dbf" , .f.} lebo vypadne pri server.open run time error R6025 pri append blank

                if (!(bool)dbf_.Used) {
                    UtilityFunctions.Functions.OZT(cTmpSubor + "\\hrmtlac.dbf", "Chyba pri otvorení");
                    return false;
                }

                // uvodne a zaverecne hlavicky (EMPTY_H) sa vyhodnotia len raz
                for (dokdl = 1; dokdl <= XSharp.RT.Functions.ALen(aHRMpodm); dokdl++) {
                    // Only EMPTY_H entries run in this pass; they are evaluated once, and nothing
                    // is written to the table for them.
                    if (XSharp.Core.Functions.At("EMPTY_H", XSharp.Core.Functions.Upper((string)aHRMpodm[dokdl - 1])) == 0) {
                        continue;
                    }

                    // evaluate podmienky
                    rc = XSharp.RT.Functions.AScanExact(aHRMdekl, (__Usual)"&" + aHRMmenopola[dokdl - 1]);
                    // A condition applies when a declaration named "&" plus the field name exists,
                    // e.g. "&CENA" guards CENA; with no such declaration the entry always runs.
                    if (rc != 0) {
                        // The stored expression is replaced by its StrtranPreVista result, so the
                        // rewrite is fed its own output on each later evaluation.
                        aHRMdsql[(int)rc - 1] = StrtranPreVista(aHRMdsql[(int)rc - 1]);
                        Global.Functions.ErrGenCode = 0;
                        // The custom error block routes runtime errors raised by Evaluate to
                        // MyError, and ErrGenCode is reset just before so the failure message
                        // shows the code from this evaluation.
                        oStaryErrorBlock = XSharp.RT.Functions.ErrorBlock(new MyErrorCodeblock());
                        try {
                            try {
                                XSharp.Internal.CompilerServices.EnterBeginSequence();
                                lkyvko = (bool)XSharp.RT.Functions.Evaluate((string)aHRMdsql[(int)rc - 1]);
                            } finally {
                                XSharp.Internal.CompilerServices.ExitBeginSequence();
                            }
                        } catch (Exception) {
                            UtilityFunctions.Functions.OZT("Evaluate - podmienka=" + XSharp.RT.Functions.Str(Global.Functions.ErrGenCode), aHRMdsql[(int)rc - 1]);
                        }
                        // The previous error block is restored whether or not the evaluation
                        // failed, so the handler never leaks outside the condition.
                        XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oStaryErrorBlock);
                        // After a failed evaluation lkyvko keeps its value from the last
                        // successful one.
                        if (!lkyvko) {
                            continue;
                        }
                    }

                    // When the expression mentions SLOVNE, DokDlzkaPola is first taken from the
                    // declared length of the field with this name.
                    if (XSharp.Core.Functions.At("SLOVNE", XSharp.Core.Functions.Upper((string)aHRMsql2[dokdl - 1])) != 0) {
                        nPole = HrmNajdiPole(aHRMvzorcovanie, aHRMmenopola[dokdl - 1]);
                        if (nPole != 0) Global.Functions.DokDlzkaPola = (uint)((IIndexer)aHRMvzorcovanie[(int)nPole - 1])[2];
                    }

                    rc = XSharp.RT.Functions.AScanExact(aHRMhrm, (__Usual)"*" + aHRMmenopola[dokdl - 1]);
                    // Type N fields and fields with a "*" format are evaluated numerically into
                    // CNetVal; all others become the string CNet. In both cases the entry's
                    // declared length is put into DokDlzkaPola before DOPLN runs.
                    if (aHRMlen[dokdl - 1] == (__Usual)"N" || rc != 0) {
                        Global.Functions.DokDlzkaPola = (uint)aHRMdlzkapola[dokdl - 1];
                        CNetVal = (__Float)XSharp.RT.Functions.Val(XSharp.RT.Functions.AsString(DOPLN(aHRMsql2[dokdl - 1], true)));
                    } else {
                        Global.Functions.DokDlzkaPola = (uint)aHRMdlzkapola[dokdl - 1];
                        CNet = XSharp.RT.Functions.AsString(DOPLN(aHRMsql2[dokdl - 1], true));
                    }
                }

                // A global dbtlac replaces the passed cursor, and the finally block returns it to
                // the caller through x[2].
                if ((object)Global.Functions.dbtlac != null) {
                    ZostavaPointer = new __Usual((object)Global.Functions.dbtlac);
                }

                nStrana = 0;
                // Each source row becomes one page number in the progress window and one appended
                // record.
                while (!(bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(ZostavaPointer), "EOF")) {
                    nStrana++;
                    cStrana = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nStrana));
                    Global.Functions.oInfoOkno.info("Stránka:" + cStrana, "Príprava tlače");
                    // The blank record is appended before any field is filled, so a field whose
                    // condition is false stays empty in that record.
                    dbf_.Append();

                    for (dokdl = 1; dokdl <= XSharp.RT.Functions.ALen(aHRMpodm); dokdl++) {
                        if (XSharp.Core.Functions.At("EMPTY_H", XSharp.Core.Functions.Upper((string)aHRMpodm[dokdl - 1])) != 0) {
                            continue;
                        }

                        // evaluate podmienky
                        rc = XSharp.RT.Functions.AScanExact(aHRMdekl, (__Usual)"&" + aHRMmenopola[dokdl - 1]);
                        if (rc != 0) {
                            aHRMdsql[(int)rc - 1] = StrtranPreVista(aHRMdsql[(int)rc - 1]);
                            Global.Functions.ErrGenCode = 0;
                            oStaryErrorBlock = XSharp.RT.Functions.ErrorBlock(new MyErrorCodeblock());
                            try {
                                try {
                                    XSharp.Internal.CompilerServices.EnterBeginSequence();
                                    lkyvko = (bool)XSharp.RT.Functions.Evaluate((string)aHRMdsql[(int)rc - 1]);
                                } finally {
                                    XSharp.Internal.CompilerServices.ExitBeginSequence();
                                }
                            } catch (Exception) {
                                UtilityFunctions.Functions.OZT("Evaluate - podmienka=" + XSharp.RT.Functions.Str(Global.Functions.ErrGenCode), aHRMdsql[(int)rc - 1]);
                            }
                            XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oStaryErrorBlock);
                            if (!lkyvko) {
                                continue;
                            }
                        }

                        if (XSharp.Core.Functions.At("SLOVNE", XSharp.Core.Functions.Upper((string)aHRMsql2[dokdl - 1])) != 0) {
                            nPole = HrmNajdiPole(aHRMvzorcovanie, aHRMmenopola[dokdl - 1]);
                            if (nPole != 0) Global.Functions.DokDlzkaPola = (uint)((IIndexer)aHRMvzorcovanie[(int)nPole - 1])[2];
                        }

                        rc = XSharp.RT.Functions.AScanExact(aHRMhrm, (__Usual)"*" + aHRMmenopola[dokdl - 1]);
                        if (aHRMlen[dokdl - 1] == (__Usual)"N" || rc != 0) {
                            Global.Functions.DokDlzkaPola = (uint)aHRMdlzkapola[dokdl - 1];
                            CNetVal = (__Float)XSharp.RT.Functions.Val(XSharp.RT.Functions.AsString(DOPLN(aHRMsql2[dokdl - 1], true)));
                        } else {
                            Global.Functions.DokDlzkaPola = (uint)aHRMdlzkapola[dokdl - 1];
                            CNet = XSharp.RT.Functions.AsString(DOPLN(aHRMsql2[dokdl - 1], true));
                        }

                        // A format key turns the numeric result into text with Transform. The
                        // field's declared length is compared with the picture length minus three,
                        // e.g. "@Z 99999.99" (11 characters) gives 8; a mismatch only produces a
                        // warning.
                        if (rc != 0) {
                            nPole = HrmNajdiPole(aHRMvzorcovanie, aHRMmenopola[dokdl - 1]); // rozsireny format fomatovacieho prikazu
                            if (nPole != 0) {
                                __Usual aRiadok = aHRMvzorcovanie[(int)nPole - 1];
                                uint nDlzkaFormatu = (uint)Math.Max(0, (int)XSharp.RT.Functions.Len(aHRMtlacove[(int)rc - 1]) - 3);
                                if (__Usual.__InexactNotEquals(((IIndexer)aRiadok)[2], nDlzkaFormatu)) {
                                    UtilityFunctions.Functions.OZT("HrmPohladTalmelorZostava-UPOZORNENIE", "Dĺžka poľa " + XSharp.RT.Functions.AsString(((IIndexer)aRiadok)[0]) + " (" + XSharp.RT.Functions.AsString(((IIndexer)aRiadok)[2]) + ") sa nezhoduje s dĺžkou formátovacieho príkazu " + XSharp.RT.Functions.AsString(aHRMtlacove[(int)rc - 1]) + " (" + XSharp.RT.Functions.AsString(nDlzkaFormatu) + ")");
                                }
                            }
                            CNet = XSharp.RT.Functions.Transform(CNetVal, (string)aHRMtlacove[(int)rc - 1]);
                        }

                        // EMPTY and EMPTY_H-like entries are still evaluated above but have no
                        // column, so nothing is stored for them.
                        if (XSharp.RT.Functions.Empty(aHRMpodm[dokdl - 1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)aHRMpodm[dokdl - 1])) != 0) {
                            continue;
                        }
                        // Type N columns receive the number and every other column receives the
                        // text, so a formatted field with a non-N type receives the Transform
                        // result.
                        if (aHRMlen[dokdl - 1] == (__Usual)"N") {
                            dbf_.FIELDPUT(aHRMmenopola[dokdl - 1], CNetVal);
                        } else {
                            dbf_.FIELDPUT(aHRMmenopola[dokdl - 1], CNet);
                        }
                    }

                    // Advancing the cursor here is what moves the loop toward EOF.
                    XSharp.RT.Functions.Send(ZostavaPointer, "skip");
                }

                // A global dbtlac cursor is closed and the related globals are cleared once all
                // rows are copied; a passed cursor is left open.
                if ((object)Global.Functions.dbtlac != null) {
                    XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.dbtlac), "close");
                    Global.Functions.dbtlac = null;
                    Global.Functions.G_TalmelorEOF = false;
                }

                dbf_.Close();
                Global.Functions.oInfoOkno.Hide();

                return true;
            } finally {
                // Also runs on every early return, so the caller's third argument reflects the
                // cursor chosen above.
                if (nParams >= 3) {
                    x[2] = ZostavaPointer;
                }
            }
        }

        /// <summary>
        /// Linear search over the structure rows by field name; returns the 1-based position of the
        /// first row whose name matches, or 0 when none matches.
        /// </summary>
        private static uint HrmNajdiPole(__Array aHRMvzorcovanie, __Usual cMenoPola) {
            for (uint i = 1; i <= XSharp.RT.Functions.ALen(aHRMvzorcovanie); i++) {
                if (((IIndexer)aHRMvzorcovanie[(int)i - 1])[0] == cMenoPola) {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// One-parameter codeblock installed as the error block around Evaluate; it passes the
        /// error argument (NIL when none) to MyError and returns that result.
        /// </summary>
        private sealed class MyErrorCodeblock : XSharp.Codeblock {
            public MyErrorCodeblock() : base(1) {
            }

            public override __Usual Eval(params __Usual[] args) {
                return MyError(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
            }
        }
    }
}
