/*
 * Builds a payment-analysis report for the TalmelorOkno window. It runs one SQL query for all
 * payment rows, ordered by rodcis and payment date. For each new rodcis it loads up to four
 * installment amounts, their due dates and an overpayment from the splatky table, and the issue
 * and delivery dates from the doklady table. Each payment is then applied against the installments
 * still open, in order, and the row is labelled as late, partial or excess. Flagged rows go either
 * to a text file opened with RunWord or, when G_PAR_GENRPT is set, to a GENRPT table whose
 * headings are left in global variables.
 */
using TALMELOR;
    using Global;
    using VO;
    using XSharp;
    using XSharp.Internal;
    using XSharp.RT;
    using XSharp.VO;
    using RtFunctions = XSharp.RT.Functions;

    public partial class TalmelorOkno : DataWindow
    {
        /// <summary>
        /// Under the Clipper calling convention the arguments arrive as a params array. Only the
        /// first one, talmelor, is read; when it is absent it becomes NIL. Every exit returns NIL,
        /// except a failed GENRPT creation, which returns false.
        /// </summary>
        [ClipperCallingConvention(new string[] { "talmelor" })]
        public virtual __Usual Analyza(params __Usual[] x)
        {
            // splatka1..4 hold the installment amounts as loaded and are printed unchanged. They
            // are declared outside the loop so they keep their values across payment rows of the
            // same rodcis.
            __Float splatka1 = default(__Float);
            __Float splatka2 = default(__Float);
            __Float splatka3 = default(__Float);
            __Float splatka4 = default(__Float);
            // The *Nah copies are the amounts still open for the current rodcis. Each payment row
            // lowers them, so a later payment of the same rodcis only fills what earlier payments
            // left.
            __Float splatka1Nah = default(__Float);
            __Float splatka2Nah = default(__Float);
            __Float splatka3Nah = default(__Float);
            __Float splatka4Nah = default(__Float);
            // Stays null unless G_PAR_GENRPT is set. Every later use of genRpt sits behind that
            // same flag.
            DbServer genRpt = null;
            int argCount;
            if (x == null)
            {
                argCount = 0;
            }
            else
            {
                argCount = x.Length;
            }

            __Usual talmelor;
            if (argCount < 1)
            {
                talmelor = __Usual._NIL;
            }
            else
            {
                talmelor = x[0];
            }

            // Sets up a memvar level for this call. The finally block releases it on every return
            // path, including the early returns inside the loop.
            int memVarLevel = RtFunctions.__MemVarInit();
            try
            {
                // fin collects the whole text report: a title, the chosen range, column headings
                // and then one line per flagged payment row.
                string fin = "                     Analýza úhrad" + '\r' + '\n';
                string milubez = "";
                __Usual counter = 0;
                __Usual suma2 = 0;
                __Usual uhrada = 0;
                __Usual preplatok = 0;
                string popis = "";
                string datSpl2 = "";
                string datSpl3 = "";
                string datSpl4 = "";
                string datVysl = "";
                string datDoru = "";
                string datDoru2 = "";
                __Usual structure = new __Array(new __Usual[0]);
                string oline = "";
                // In GENRPT mode the output table has a single character column "aaa" of width
                // 200, and each report line is stored as one record.
                if (Global.Functions.G_PAR_GENRPT)
                {
                    RtFunctions.AAdd((__Array) structure,
                        new __Array(new __Usual[] { "aaa", "C", 200, 0 }));
                    // If the table cannot be created, the method stops before any dialog or query
                    // runs and returns false.
                    genRpt = (DbServer) __Usual.ToObject(UtilityFunctions.Functions.CreateGENRPT(structure));
                    if (genRpt == null)
                    {
                        return false;
                    }
                }

                // The dialog asks for a range of installments, from P_DIALOG1 to P_DIALOG2, with 1
                // and 4 as defaults. Later checks turn these strings into numbers with Val, so the
                // range limits which installments can be labelled, not which are applied.
                object data = new DIALOG2(new __Usual((object) this));
                RtFunctions.IVarPut(data, "Caption", "Zadaj od splátky po splátku");
                RtFunctions.Send(new __Usual(data), "setValue1", "1");
                RtFunctions.Send(new __Usual(data), "setValue2", "4");
                RtFunctions.Send(new __Usual(data), "show");
                // The value "_NAVRAT" in P_DIALOG1 means the dialog was left without a range. Both
                // fields are cleared and nothing is queried.
                if (__Usual.__InexactEquals(RtFunctions.IVarGet(data, "P_DIALOG1"), "_NAVRAT"))
                {
                    RtFunctions.IVarPut(data, "P_DIALOG1", "");
                    RtFunctions.IVarPut(data, "P_DIALOG2", "");
                    return __Usual._NIL;
                }

                fin = fin + "                 od splátky " + (string) RtFunctions.IVarGet(data, "P_DIALOG1") +
                      " po splátku " + (string) RtFunctions.IVarGet(data, "P_DIALOG2") + '\r' + '\n' + '\r' + '\n';
                fin = fin +
                      " V.S.     Úhrada   1.spl.   2.spl.   3.spl.   4.spl.   Dát.odosl.  Dát.úhr.   Popis" +
                      '\r' + '\n';
                fin = fin +
                      "==========================================================================================" +
                      '\r' + '\n';
                Global.Functions.oInfoOkno.info("Analýza úhrad", "Čakaj - pracujem");
                // The payment filter depends on the year and the G_DANZNEHN flag. For G_ROK 2013
                // or later with the flag set, kspopl must be in G_KSUHRADYDZN2013. Otherwise the
                // KS column must start with the first character of G_INDKS.
                if ((RtFunctions.Val(Global.Functions.G_ROK) >= 2013) && Global.Functions.G_DANZNEHN)
                {
                    milubez = "select * from " + Global.Functions.G_DBUHRADY + " where kspopl in " +
                              Global.Functions.G_KSUHRADYDZN2013;
                }
                else
                {
                    milubez = "select * from " + Global.Functions.G_DBUHRADY + " where " +
                              Global.Functions.G_KSPodmienkaIbaKSUhrady + " like '" +
                              (string) Global.Functions.G_INDKS[0] + "%'";
                }

                // The district, tax and evidence conditions from globals are ANDed on. EvidStmt
                // supplies a subquery that limits rodcis.
                milubez = milubez + " and " + (string) Global.Functions.G_Okruh;
                milubez = milubez + " and " + Global.Functions.G_StmtUhrDan;
                milubez = milubez + " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
                // The order matters. Sorting by rodcis keeps each person's rows together, which
                // the predRodcis check needs. Sorting by datuhr, read with SQL Server style 103
                // (dd/mm/yyyy), makes earlier payments fill earlier installments first.
                milubez = milubez + " order by rodcis,convert(datetime,datuhr,103)";
                SQLSelect nakna1 = new SQLSelect(milubez, new __Usual((object) Global.Functions.oSpojenie1));
                nakna1.Execute();
                // This is the only query error that sends Rollback to Owner before leaving.
                if (!(bool) UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object) nakna1)))
                {
                    RtFunctions.Send(Owner, "Rollback");
                    return __Usual._NIL;
                }

                // The value -1 starts the loop off, so the first payment row always loads its
                // installment and document data.
                int predRodcis = -1;
                while (!(bool) nakna1.EoF)
                {
                    // The counter is only shown in the info window as progress.
                    counter = counter + 1;
                    Global.Functions.oInfoOkno.info(RtFunctions.Str(counter, 5), "Analýza úhrad");
                    // suma2 is the part of this payment not yet used up by the installment logic
                    // below. uhrada keeps the full amount for printing.
                    suma2 = nakna1.FIELDGET((__Usual) ControlSymbols._suma);
                    uhrada = suma2;
                    int rodcis = (int) nakna1.FIELDGET((__Usual) ControlSymbols._rodcis);
                    // The payment date is parsed from text with CToD, so it follows the runtime's
                    // current date format.
                    __Date datumUhrady = RtFunctions.CToD((string) nakna1.FIELDGET((__Usual) ControlSymbols._datuhr));

                    // Installment and document data are loaded once per rodcis. Because the rows
                    // are sorted, this happens on the first payment row of each person.
                    if (rodcis != predRodcis)
                    {
                        // Only the first matching splatky row is read, filtered by year, rodcis
                        // and the KS prefix.
                        milubez = "select * from splatky where " + Global.Functions.G_RokPodmienka + " and rodcis=" +
                                  XSharp.Core.Functions.AllTrim(RtFunctions.Str(rodcis));
                        milubez = milubez + " and " + Global.Functions.G_KSPodmienkaIbaKS + " like '" +
                                  (string) Global.Functions.G_INDKS[0] + "%'";
                        SQLSelect nakna2 = new SQLSelect(milubez, new __Usual((object) Global.Functions.oSpojenie1));
                        nakna2.Execute();
                        if (!(bool) UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object) nakna2)))
                        {
                            return __Usual._NIL;
                        }

                        // The values are reset before reading. If a rodcis has no splatky row, all
                        // installments stay zero and any payment of that person is labelled only
                        // "Preplatok".
                        splatka1 = default(__Float);
                        splatka2 = default(__Float);
                        splatka3 = default(__Float);
                        splatka4 = default(__Float);
                        preplatok = 0;
                        datSpl2 = "";
                        datSpl3 = "";
                        datSpl4 = "";
                        if ((!(bool) nakna2.BoF) && (!(bool) nakna2.EoF))
                        {
                            splatka1 = (__Float) nakna2.FIELDGET((__Usual) ControlSymbols._spl1);
                            splatka2 = (__Float) nakna2.FIELDGET((__Usual) ControlSymbols._spl2);
                            splatka3 = (__Float) nakna2.FIELDGET((__Usual) ControlSymbols._spl3);
                            splatka4 = (__Float) nakna2.FIELDGET((__Usual) ControlSymbols._spl4);
                            preplatok = nakna2.FIELDGET((__Usual) ControlSymbols._preplatok);
                            datSpl2 = (string) nakna2.FIELDGET((__Usual) ControlSymbols._datspl2);
                            datSpl3 = (string) nakna2.FIELDGET((__Usual) ControlSymbols._datspl3);
                            datSpl4 = (string) nakna2.FIELDGET((__Usual) ControlSymbols._datspl4);
                        }

                        nakna2.Close();
                        // This query takes the first doklady row whose druhdokl contains "výmer".
                        // Its datum and datdor are used as the issue and delivery dates.
                        milubez = "select * from doklady where " + Global.Functions.G_RokPodmienka + " and rodcis=" +
                                  XSharp.Core.Functions.AllTrim(RtFunctions.Str(rodcis));
                        milubez = milubez + " and " + Global.Functions.G_KSPodmienkaIbaKS + " like '" +
                                  (string) Global.Functions.G_INDKS[0] + "%' and druhdokl like '%výmer%'";
                        SQLSelect nakna3 = new SQLSelect(milubez, new __Usual((object) Global.Functions.oSpojenie1));
                        nakna3.Execute();
                        if (!(bool) UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object) nakna3)))
                        {
                            return __Usual._NIL;
                        }

                        datVysl = "";
                        datDoru = "";
                        if ((!(bool) nakna3.BoF) && (!(bool) nakna3.EoF))
                        {
                            datVysl = (string) nakna3.FIELDGET((__Usual) ControlSymbols._datum);
                            datDoru = (string) nakna3.FIELDGET((__Usual) ControlSymbols._datdor);
                        }

                        nakna3.Close();
                        // The first installment's due date, datDoru2, is the delivery date plus
                        // Val(G_PocetDni) days. If the delivery date is empty, the issue date is
                        // used instead. For example, a delivery on the 1st with G_PocetDni "15"
                        // gives a due date of the 16th.
                        if (RtFunctions.Empty(datDoru))
                        {
                            datDoru2 = RtFunctions.DToC((__Date) ((__Usual) RtFunctions.CToD(datVysl) +
                                                                  RtFunctions.Val(Global.Functions.G_PocetDni)));
                        }
                        else
                        {
                            datDoru2 = RtFunctions.DToC((__Date) ((__Usual) RtFunctions.CToD(datDoru) +
                                                                  RtFunctions.Val(Global.Functions.G_PocetDni)));
                        }

                        // The open amounts start from the full installments and are then lowered
                        // by the stored overpayment before any payment is applied.
                        splatka1Nah = splatka1;
                        splatka2Nah = splatka2;
                        splatka3Nah = splatka3;
                        splatka4Nah = splatka4;
                        // The overpayment is used up across installments 1 to 4 in order, skipping
                        // any that are zero. Example: preplatok 30, installment 1 is 20 and
                        // installment 2 is 50. Installment 1 becomes 0 and 10 is left over.
                        // Installment 2 becomes 40 and preplatok is 0. Installments 3 and 4 then
                        // lose nothing.
                        if (preplatok > 0)
                        {
                            if ((double) splatka1Nah > 0.0)
                            {
                                if ((__Float) preplatok <= splatka1Nah)
                                {
                                    splatka1Nah = (__Float) ((__Usual) splatka1Nah - preplatok);
                                    preplatok = 0;
                                }
                                else
                                {
                                    preplatok = preplatok - (__Usual) splatka1Nah;
                                    splatka1Nah = (__Float) 0;
                                }
                            }

                            if ((double) splatka2Nah > 0.0)
                            {
                                if ((__Float) preplatok <= splatka2Nah)
                                {
                                    splatka2Nah = (__Float) ((__Usual) splatka2Nah - preplatok);
                                    preplatok = 0;
                                }
                                else
                                {
                                    preplatok = preplatok - (__Usual) splatka2Nah;
                                    splatka2Nah = (__Float) 0;
                                }
                            }

                            if ((double) splatka3Nah > 0.0)
                            {
                                if ((__Float) preplatok <= splatka3Nah)
                                {
                                    splatka3Nah = (__Float) ((__Usual) splatka3Nah - preplatok);
                                    preplatok = 0;
                                }
                                else
                                {
                                    preplatok = preplatok - (__Usual) splatka3Nah;
                                    splatka3Nah = (__Float) 0;
                                }
                            }

                            if ((double) splatka4Nah > 0.0)
                            {
                                if ((__Float) preplatok <= splatka4Nah)
                                {
                                    splatka4Nah = (__Float) ((__Usual) splatka4Nah - preplatok);
                                    preplatok = 0;
                                }
                                else
                                {
                                    preplatok = preplatok - (__Usual) splatka4Nah;
                                    splatka4Nah = (__Float) 0;
                                }
                            }
                        }

                        // predRodcis is updated only after all lookups succeed. An early return
                        // from a failed lookup leaves it unchanged.
                        predRodcis = rodcis;
                    }

                    // popis collects every label for this payment row. Only rows with at least one
                    // label are reported.
                    popis = "";
                    // Installment 1 is checked first and has no suma2 > 0 guard. A payment always
                    // touches it while it is still open.
                    if ((double) splatka1Nah > 0.0)
                    {
                        if ((__Float) suma2 >= splatka1Nah)
                        {
                            // A payment dated after datDoru2 is labelled late, but only when the
                            // chosen range starts at 1. P_DIALOG2 is not checked for installment
                            // 1.
                            if (!(datumUhrady <= RtFunctions.CToD(datDoru2)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) == 1))
                            {
                                popis = popis + "I. splátka po T ";
                            }

                            // A payment that covers the open amount closes the installment and
                            // passes the rest on to the next installment.
                            suma2 = suma2 - (__Usual) splatka1Nah;
                            splatka1Nah = (__Float) 0;
                        }
                        else
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datDoru2)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) == 1))
                            {
                                popis = popis + "Č.ú. I. splátky po T ";
                            }

                            // A partial payment ("Č.ú.") lowers the open amount and uses the whole
                            // payment. suma2 becomes 0, so installments 2 to 4 are skipped for
                            // this row.
                            splatka1Nah = (__Float) ((__Usual) splatka1Nah - suma2);
                            suma2 = 0;
                        }
                    }

                    // Installments 2 to 4 follow the same pattern. Their due dates come from
                    // datspl2..4, and they are labelled only when the installment number lies
                    // between P_DIALOG1 and P_DIALOG2. Example: suma2 60 against an open
                    // installment 2 of 40 closes it and leaves 20. That 20 then partly pays
                    // installment 3 (50), leaving 30 open.
                    if ((suma2 > 0) && ((double) splatka2Nah > 0.0))
                    {
                        if ((__Float) suma2 >= splatka2Nah)
                        {
                            // The same comparison appears in the full and partial branches. Only
                            // the label text differs, so a change to the lateness rule must be
                            // made in both.
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl2)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 2) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 2))
                            {
                                popis = popis + "II. splátka po T ";
                            }

                            suma2 = suma2 - (__Usual) splatka2Nah;
                            splatka2Nah = (__Float) 0;
                        }
                        else
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl2)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 2) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 2))
                            {
                                popis = popis + "Č.ú. II. splátky po T ";
                            }

                            splatka2Nah = (__Float) ((__Usual) splatka2Nah - suma2);
                            suma2 = 0;
                        }
                    }

                    if ((suma2 > 0) && ((double) splatka3Nah > 0.0))
                    {
                        if ((__Float) suma2 >= splatka3Nah)
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl3)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 3) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 3))
                            {
                                popis = popis + "III. splátka po T ";
                            }

                            suma2 = suma2 - (__Usual) splatka3Nah;
                            splatka3Nah = (__Float) 0;
                        }
                        else
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl3)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 3) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 3))
                            {
                                popis = popis + "Č.ú. III. splátky po T ";
                            }

                            splatka3Nah = (__Float) ((__Usual) splatka3Nah - suma2);
                            suma2 = 0;
                        }
                    }

                    // This is the last installment. Whatever suma2 is left after this block counts
                    // as excess.
                    if ((suma2 > 0) && ((double) splatka4Nah > 0.0))
                    {
                        if ((__Float) suma2 >= splatka4Nah)
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl4)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 4) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 4))
                            {
                                popis = popis + "IV. splátka po T ";
                            }

                            suma2 = suma2 - (__Usual) splatka4Nah;
                            splatka4Nah = (__Float) 0;
                        }
                        else
                        {
                            if (!(datumUhrady <= RtFunctions.CToD(datSpl4)) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG1")) <= 4) &&
                                (RtFunctions.Val((string) RtFunctions.IVarGet(data, "P_DIALOG2")) >= 4))
                            {
                                popis = popis + "Č.ú. IV. splátky po T ";
                            }

                            splatka4Nah = (__Float) ((__Usual) splatka4Nah - suma2);
                            suma2 = 0;
                        }
                    }

                    // Money left after all four installments is labelled "Preplatok", whether or
                    // not the range was chosen.
                    if (suma2 > 0)
                    {
                        popis = popis + "Preplatok ";
                    }

                    // Unlabelled payment rows produce no output, but they have still used up open
                    // installment amounts for later rows.
                    if (RtFunctions.Len(popis) != 0)
                    {
                        fin = fin + RtFunctions.Str(nakna1.FIELDGET((__Usual) ControlSymbols._rodcis), 6) + "|  ";
                        // The printed installment columns are the original splatka1..4, not the
                        // remaining open amounts.
                        fin = fin + RtFunctions.Str(uhrada, 13, 2) + "|" + RtFunctions.Str(splatka1, 13, 2);
                        fin = fin + "|" + RtFunctions.Str(splatka2, 13, 2) + "|" + RtFunctions.Str(splatka3, 13, 2) +
                              "|" + RtFunctions.Str(splatka4, 13, 2) + "| " + RtFunctions.DToC(datumUhrady);
                        fin = fin + "| " + popis;
                        fin = fin + '\r' + '\n';
                        // The GENRPT line uses spaces instead of "|" and adds the issue date, the
                        // delivery date and a day count. The text report's fin is still built, but
                        // it is not written out in this mode.
                        if (Global.Functions.G_PAR_GENRPT)
                        {
                            oline = RtFunctions.Str(nakna1.FIELDGET((__Usual) ControlSymbols._rodcis), 6) + "   ";
                            oline = oline + RtFunctions.Str(uhrada, 13, 2) + " " + RtFunctions.Str(splatka1, 13, 2);
                            oline = oline + " " + RtFunctions.Str(splatka2, 13, 2) + " " +
                                    RtFunctions.Str(splatka3, 13, 2) + " " + RtFunctions.Str(splatka4, 13, 2) + "  ";
                            oline = oline + datVysl + " " + datDoru + " " + RtFunctions.DToC(datumUhrady);
                            // The day count is the payment date minus the delivery date (or the
                            // issue date if there is no delivery date), minus 15. Example: a
                            // payment 40 days after delivery prints 25.
                            oline = oline + " " +
                                    RtFunctions.Str((datumUhrady - RtFunctions.CToD(
                                        !RtFunctions.Empty(datDoru) ? datDoru : datVysl)) - 15, 7, 0);
                            oline = oline + "  " + popis;
                            // Each flagged row is appended as a new record, with the whole
                            // formatted line in the single "aaa" field.
                            genRpt.Append();
                            genRpt.FIELDPUT((__Usual) ControlSymbols._aaa, oline);
                        }
                    }

                    // Skip moves to the next payment row. The open installment amounts carry over
                    // if that row has the same rodcis.
                    nakna1.Skip();
                }

                // The info window is hidden only on this normal path. The early returns inside the
                // loop leave it shown.
                nakna1.Close();
                if (Global.Functions.G_PAR_GENRPT)
                {
                    genRpt.Close();
                }

                ((Window) Global.Functions.oInfoOkno).Hide();
                // The "$$$" string is appended as a closing marker after the last report line.
                fin = fin + "$$$";
                // In GENRPT mode the heading, title and empty sum and order strings are stored in
                // globals for the report that reads the table. The method returns before any text
                // file is written.
                if (Global.Functions.G_PAR_GENRPT)
                {
                    Global.Functions.G_TALMELOR_RP2HLAV =
                        " V.S.     Úhrada   1.spl.   2.spl.   3.spl.   4.spl.   Dát.odosl. Dát.doruč. Dát.úhr.   Poč.dní Popis";
                    Global.Functions.G_TALMELOR_RP2SUCET = "";
                    Global.Functions.G_TALMELOR_RP2NADPIS = "Analýza úhrad  od splátky " +
                                                        (string) RtFunctions.IVarGet(data, "P_DIALOG1") +
                                                        " po splátku " +
                                                        (string) RtFunctions.IVarGet(data, "P_DIALOG2");
                    Global.Functions.G_TALMELOR_RP2ORDER = "";
                    return __Usual._NIL;
                }

                // The text report replaces neskuhr.txt in the G_TEMP_TXT folder on each run.
                XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + @"\neskuhr.txt", fin);
                // talmelor chooses between the "write /p " and "write " command prefixes passed to
                // RunWord for the same file.
                if ((bool) talmelor)
                {
                    TALMELOR.Functions.RunWord("write /p ", Global.Functions.G_TEMP_TXT + @"\neskuhr.txt", "write");
                }
                else
                {
                    TALMELOR.Functions.RunWord("write ", Global.Functions.G_TEMP_TXT + @"\neskuhr.txt", "write");
                }

                return __Usual._NIL;
            }
            finally
            {
                // Runs on every exit, including the early returns after a dialog cancel or a
                // failed query.
                RtFunctions.__MemVarRelease(memVarLevel);
            }
        }
    }
