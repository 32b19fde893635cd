/*
 * Computes, for the single row returned by a SELECT statement the caller supplies, how much of up
 * to twelve installment amounts falls due inside a date range, and how that amount splits by age
 * counted back from the range end. ZostatkyZostavaSplatky3060 runs the query on
 * Global.Functions.oSpojenie1. It returns 0 for a query error, an empty result or more than one
 * row. When either date bound is missing, it returns the row's _suma field without splitting it.
 * Otherwise it walks the installments and adds each _splzvysK amount either to the in-range total
 * and one of three age buckets, or to the out-of-range total. The totals reach the caller through
 * the params array, which the finally block writes back into slots 3 to 7.
 */
using VO;

namespace TALMELOR {
    public static partial class Functions {
        /// <summary>
        /// Callers pass positional Clipper-style arguments. Slots 3 to 7 behave as by-reference
        /// outputs because the finally block copies the locals back into the same array the caller
        /// passed.
        /// </summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new [] {"pStmtSelect", "pdatumod", "pdatumdo", "lZostatokPoLehote", "lZostatokDoLehoty", "lZostatokPoLehote30", "lZostatokPoLehote60", "lZostatokPoLehoteNad60"})]
        public static XSharp.__Usual ZostatkyZostavaSplatky3060(params XSharp.__Usual[] x) {
        // A missing trailing argument becomes NIL. A call that passes only the statement therefore
        // reaches the early _suma return below instead of the installment split.
        XSharp.__Usual pStmtSelect = (x == null || x.Length < 1) ? XSharp.__Usual._NIL : x[0];
        XSharp.__Usual pdatumod = (x == null || x.Length < 2) ? XSharp.__Usual._NIL : x[1];
        XSharp.__Usual pdatumdo = (x == null || x.Length < 3) ? XSharp.__Usual._NIL : x[2];
        XSharp.__Usual lZostatokPoLehote = (x == null || x.Length < 4) ? XSharp.__Usual._NIL : x[3];
        XSharp.__Usual lZostatokDoLehoty = (x == null || x.Length < 5) ? XSharp.__Usual._NIL : x[4];
        XSharp.__Usual lZostatokPoLehote30 = (x == null || x.Length < 6) ? XSharp.__Usual._NIL : x[5];
        XSharp.__Usual lZostatokPoLehote60 = (x == null || x.Length < 7) ? XSharp.__Usual._NIL : x[6];
        XSharp.__Usual lZostatokPoLehoteNad60 = (x == null || x.Length < 8) ? XSharp.__Usual._NIL : x[7];
        // The finally block runs on every return path, including the early ones. Paths that leave
        // before the accumulators are reset write the caller's own incoming values back unchanged.
        try {
            // dat1 to dat12 hold the installment dates as text. Each one is converted with CToD at
            // every comparison, so the result depends on the runtime's current date format
            // setting.
            string dat1 = "";
            string dat2 = "";
            string dat3 = "";
            string dat4 = "";
            string dat5 = "";
            string dat6 = "";
            string dat7 = "";
            string dat8 = "";
            string dat9 = "";
            string dat10 = "";
            string dat11 = "";
            string dat12 = "";
             // The statement text comes straight from the caller. The function only returns
             // something other than 0 when the statement yields exactly one row.
             SQLSelect Pom = new SQLSelect(pStmtSelect, Global.Functions.oSpojenie1);
            Pom.Execute();
            // A false result from ShowSelError_xide counts as failure. The info window is hidden
            // and 0 is returned, and the outputs keep the values the caller passed in.
            if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, Pom)) {
                Global.Functions.oInfoOkno.Hide(); return 0; 
            }
            // EoF and BoF both true means the result set has no rows.
            if (Pom.EoF && Pom.BoF) {
                Pom.Close(); return 0; 
            }
            // More than one row is rejected. A message built from the row's _rodcis field and the
            // row count is shown through OZT, and 0 is returned.
            if (Pom.RecCount > 1) {
                UtilityFunctions.Functions.OZT("cHYBA VS:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Pom.FIELDGET(FieldNames._rodcis))), "Počet splátok " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Pom.RecCount)) + " - nesmie byť >1"); Pom.Close(); return 0; 
            }
            // Without both bounds nothing is split. The _suma field becomes both the return value
            // and output slot 3, while slots 4 to 7 keep their incoming values.
            if ((pdatumod == XSharp.__Usual._NIL) || (pdatumdo == XSharp.__Usual._NIL)) {
                lZostatokPoLehote = Pom.FIELDGET(FieldNames._suma); Pom.Close(); return lZostatokPoLehote; 
            }
            // The accumulators are reset only here, after every early exit. The additions below
            // therefore start from zero rather than from whatever the caller passed in.
            lZostatokPoLehote = 0;
            lZostatokDoLehoty = 0;
            lZostatokPoLehoteNad60 = 0;
            lZostatokPoLehote60 = 0;
            lZostatokPoLehote30 = 0;
            // _pocet goes through Val, so an empty or non-numeric field gives 0. Installment 1
            // below is processed whatever this count is. Installment K from 2 to 12 is processed
            // only when the count is at least K, so a count above 12 behaves like 12.
            int pocetSplatok = (int)XSharp.RT.Functions.Val(Pom.FIELDGET(FieldNames._pocet));
            dat1 = Pom.FIELDGET(FieldNames._datspl1);
            // Both bounds are inclusive, so an installment due exactly on pdatumod or on pdatumdo
            // counts as in range and lands in the age buckets.
            if ((XSharp.RT.Functions.CToD(dat1) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat1) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys1);
                // The age is the number of days from the installment date to pdatumdo, and it is
                // never negative here because the date is at most pdatumdo. For example, 30 days
                // goes to the first bucket, 31 or 60 days to the second, and 61 days to the
                // over-60 bucket. The three branches cover every such count, so the three buckets
                // sum to lZostatokPoLehote.
                if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat1) <= 30) {
                    lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys1);
                } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat1) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat1) <= 60) {
                    lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys1);
                } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat1) > 60) {
                    lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys1);
                }
            } else {
                // The out-of-range total covers both sides: installments due before pdatumod and
                // installments due after pdatumdo accumulate here alike.
                lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys1);
            }
            // Installments 2 to 12 repeat the logic of installment 1, reading _datsplK and
            // _splzvysK. A change to the bounds or the bucket limits has to be made in all twelve
            // blocks to keep them consistent.
            if (pocetSplatok > 1) {
                dat2 = Pom.FIELDGET(FieldNames._datspl2);
                if ((XSharp.RT.Functions.CToD(dat2) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat2) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys2);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat2) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys2);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat2) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat2) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys2);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat2) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys2);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys2);
                }
            }
            // Example: with _pocet equal to 3, this block and the one above run, and the blocks
            // for installments 4 to 12 are skipped. Their amounts then add to no total at all.
            if (pocetSplatok > 2) {
                dat3 = Pom.FIELDGET(FieldNames._datspl3);
                if ((XSharp.RT.Functions.CToD(dat3) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat3) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys3);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat3) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys3);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat3) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat3) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys3);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat3) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys3);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys3);
                }
            }
            if (pocetSplatok > 3) {
                dat4 = Pom.FIELDGET(FieldNames._datspl4);
                if ((XSharp.RT.Functions.CToD(dat4) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat4) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys4);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat4) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys4);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat4) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat4) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys4);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat4) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys4);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys4);
                }
            }
            if (pocetSplatok > 4) {
                dat5 = Pom.FIELDGET(FieldNames._datspl5);
                if ((XSharp.RT.Functions.CToD(dat5) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat5) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys5);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat5) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys5);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat5) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat5) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys5);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat5) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys5);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys5);
                }
            }
            // An installment whose date falls inside the range lands in exactly one bucket and
            // also in lZostatokPoLehote. An installment outside the range lands only in
            // lZostatokDoLehoty, so each amount read counts once on one side.
            if (pocetSplatok > 5) {
                dat6 = Pom.FIELDGET(FieldNames._datspl6);
                if ((XSharp.RT.Functions.CToD(dat6) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat6) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys6);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat6) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys6);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat6) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat6) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys6);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat6) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys6);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys6);
                }
            }
            if (pocetSplatok > 6) {
                dat7 = Pom.FIELDGET(FieldNames._datspl7);
                if ((XSharp.RT.Functions.CToD(dat7) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat7) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys7);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat7) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys7);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat7) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat7) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys7);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat7) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys7);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys7);
                }
            }
            if (pocetSplatok > 7) {
                dat8 = Pom.FIELDGET(FieldNames._datspl8);
                if ((XSharp.RT.Functions.CToD(dat8) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat8) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys8);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat8) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys8);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat8) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat8) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys8);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat8) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys8);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys8);
                }
            }
            if (pocetSplatok > 8) {
                dat9 = Pom.FIELDGET(FieldNames._datspl9);
                if ((XSharp.RT.Functions.CToD(dat9) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat9) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys9);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat9) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys9);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat9) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat9) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys9);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat9) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys9);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys9);
                }
            }
            if (pocetSplatok > 9) {
                dat10 = Pom.FIELDGET(FieldNames._datspl10);
                if ((XSharp.RT.Functions.CToD(dat10) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat10) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys10);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat10) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys10);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat10) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat10) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys10);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat10) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys10);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys10);
                }
            }
            if (pocetSplatok > 10) {
                dat11 = Pom.FIELDGET(FieldNames._datspl11);
                if ((XSharp.RT.Functions.CToD(dat11) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat11) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys11);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat11) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys11);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat11) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat11) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys11);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat11) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys11);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys11);
                }
            }
            // This is the last block, so fields beyond _datspl12 and _splzvys12 are never read,
            // whatever _pocet says.
            if (pocetSplatok > 11) {
                dat12 = Pom.FIELDGET(FieldNames._datspl12);
                if ((XSharp.RT.Functions.CToD(dat12) >= XSharp.RT.Functions.CToD(pdatumod)) && (XSharp.RT.Functions.CToD(dat12) <= XSharp.RT.Functions.CToD(pdatumdo))) {
                    lZostatokPoLehote += Pom.FIELDGET(FieldNames._splzvys12);
                    if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat12) <= 30) {
                        lZostatokPoLehote30 += Pom.FIELDGET(FieldNames._splzvys12);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat12) > 30 && XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat12) <= 60) {
                        lZostatokPoLehote60 += Pom.FIELDGET(FieldNames._splzvys12);
                    } else if (XSharp.RT.Functions.CToD(pdatumdo) - XSharp.RT.Functions.CToD(dat12) > 60) {
                        lZostatokPoLehoteNad60 += Pom.FIELDGET(FieldNames._splzvys12);
                    }
                } else {
                    lZostatokDoLehoty += Pom.FIELDGET(FieldNames._splzvys12);
                }
            }
            // The return value equals output slot 3: the total of the installments due inside the
            // range. The split of that total is available only through slots 5 to 7.
            Pom.Close(); return lZostatokPoLehote; 
        } finally {
            // The write-back is nested by array length, so a shorter argument array receives only
            // the leading outputs. An array with fewer than four elements gets nothing back. The
            // slots are: 3 in-range total, 4 out-of-range total, 5 up to 30 days, 6 from 31 to 60
            // days, 7 over 60 days.
            if (x != null && x.Length >= 4) {
                x[3] = lZostatokPoLehote;
                if (x.Length >= 5) {
                    x[4] = lZostatokDoLehoty;
                    if (x.Length >= 6) {
                        x[5] = lZostatokPoLehote30;
                        if (x.Length >= 7) {
                            x[6] = lZostatokPoLehote60;
                            if (x.Length >= 8) {
                                x[7] = lZostatokPoLehoteNad60;
                            }
                        }
                    }
                }
            }
        }
    }
    }
}
