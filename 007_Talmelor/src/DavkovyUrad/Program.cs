/*
 * Checks one kind of amount (chosen by pDruh) per record number rodcis: the stored value in the
 * "_kopia" copy of the G_VYMERC table is compared with the same column summed in G_VYMERC itself.
 * For each row of the copy, SelectValueNumeric runs one more query with a rodcis filter, and both
 * values are formatted by KontrolaSuma before comparing. A mismatch appends a line to that kind's
 * report, and for most kinds adds the difference to the caller's running sum. Progress is shown
 * through a late-bound window object, and results go back to the caller through the by-reference
 * argument array in the finally block.
 */
using XSharp;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Arguments arrive positionally in x: index 0 selects the kind, and indexes 4 to 6 are
        /// read and later written back so the caller sees the updated text and sums.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "aKontrolaRodcis", "aKontrolaPopis", "ldatumdo", "lPUB_OZN", "lPUB_SUMA", "PUB_SUMA_PRENESENY_PREDPIS" })]
        public static __Usual KontrolaStavovejZostavyPodrobnosti_PoAktDatum(params __Usual[] x)
        {
            // A null array counts as zero arguments, and any position past the end reads as NIL,
            // so callers may pass fewer than seven values.
            int argCount = x == null ? 0 : x.Length;
            __Usual pDruh = argCount < 1 ? __Usual._NIL : x[0];
            __Usual lPUB_OZN = argCount < 5 ? __Usual._NIL : x[4];
            __Usual lPUB_SUMA = argCount < 6 ? __Usual._NIL : x[5];
            __Usual PUB_SUMA_PRENESENY_PREDPIS = argCount < 7 ? __Usual._NIL : x[6];
            // Placed once under each section heading, directly after the first mismatch of that
            // kind.
            const string oddelovac = "--------------------------------------------------------------\r\n";
            try
            {
                // pU1 stays empty, so each appended section is preceded only by a line break.
                string pU1 = "";
                string predpisReport = "";
                string uhradeneReport = "";
                string nedoplReport = "";
                string dovpredpisReport = "";
                string pokutaReport = "";
                string urokReport = "";

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaDzn2013", "KOntrolaStavovejZostavy", "KontrolaStavovejZostavyPodrobnosti_PoAktDatum");

                // For "uhradene" and "predpis" no where clause is added and every copy row is
                // checked; "urok" maps to the penale column with document type code "7".
                string psql = "select * from " + Global.Functions.G_VYMERC + "_kopia";
                if (__Usual.__InexactEquals(pDruh, "nedopl"))
                {
                    psql += KontrolaDokladyWhere("nedopl", "9");
                }
                else if (__Usual.__InexactEquals(pDruh, "urok"))
                {
                    psql += KontrolaDokladyWhere("penale", "7");
                }
                else if (__Usual.__InexactEquals(pDruh, "dovpredpis"))
                {
                    psql += KontrolaDokladyWhere("dovpredpis", "3");
                }
                else if (__Usual.__InexactEquals(pDruh, "pokuta"))
                {
                    psql += KontrolaDokladyWhere("pokuta", "8");
                }
                // Ordering by rodcis keeps the report lines in VS order.
                psql += " order by rodcis";

                VO.SQLSelect lobjekt = new VO.SQLSelect(psql, new __Usual((object)Global.Functions.oSpojenie1));
                lobjekt.Execute();
                // When the error check returns false, the function returns NIL at once, but the
                // finally block still writes the unchanged by-ref values back.
                if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)lobjekt)))
                {
                    return __Usual._NIL;
                }

                int predpisCount = 0;
                int uhradeneCount = 0;
                int nedoplCount = 0;
                int dovpredpisCount = 0;
                int pokutaCount = 0;
                int urokCount = 0;
                int recNo = 0;
                // recCount is only used in the progress text.
                int recCount = (int)lobjekt.RecCount;

                while (!(bool)lobjekt.EoF)
                {
                    int rodcis = (int)lobjekt.FIELDGET(FieldNames._rodcis);
                    int mcastId = (int)lobjekt.FIELDGET(FieldNames._nedopl_id_mcasti);
                    recNo++;

                    // Cancel is checked before each row's comparison; after a break the remaining
                    // rows go unchecked, but the lines collected so far are still added to
                    // lPUB_OZN.
                    if ((bool)XSharp.RT.Functions.__InternalSend(KontrolaProgressWindow(), "CAVO_TaskProgressWindow_Canceled"))
                    {
                        XSharp.RT.Functions.__InternalSend(KontrolaProgressWindow(), "CAVO_TaskProgressWindow_Hide");
                        break;
                    }
                    // Progress updates only on every 100th row; e.g. with 250 rows it shows "100 /
                    // 250" and "200 / 250", and nothing for the last 50.
                    if (recNo % 100 == 0)
                    {
                        XSharp.RT.Functions.__InternalSend(KontrolaProgressWindow(), "CAVO_TaskProgressWindow_Show",
                            pDruh + (__Usual)" KontrolaStavovejZostavyPodrobnosti_PoAktDatum ",
                            XSharp.RT.Functions.Str(recNo) + " / " + XSharp.RT.Functions.Str(recCount),
                            true);
                    }

                    // The comparison is done on 2-decimal strings, so values that round to the
                    // same cent (10.004 and 10.00) count as equal. This branch adds nothing to
                    // lPUB_SUMA.
                    if (__Usual.__InexactEquals(pDruh, "uhradene"))
                    {
                        __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._uhradene);
                        __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "uhradene", KontrolaRodcisFilter(rodcis));
                        if (KontrolaSuma(nStavZos) != KontrolaSuma(nSum6))
                        {
                            uhradeneCount++;
                            if (uhradeneCount == 1)
                            {
                                uhradeneReport += "Suma úhrad sa nerovná sume celkového výmeru \r\n";
                                uhradeneReport += oddelovac;
                            }
                            uhradeneReport += KontrolaVsText(lobjekt) + " uhrady k dátumu:" + KontrolaSuma(nStavZos) + " uhrady celkového výmeru: " + KontrolaSuma(nSum6) + "\r\n";
                        }
                    }
                    else if (__Usual.__InexactEquals(pDruh, "predpis"))
                    {
                        // Rows whose nedopl_id_mcasti is -99 are not checked for predpis at all.
                        if (mcastId != -99)
                        {
                            __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._dan);
                            __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "dan", KontrolaRodcisFilter(rodcis));
                            __Float nSaldo = (__Float)lobjekt.FIELDGET(FieldNames._saldo);
                            __Float nNedopl = (__Float)lobjekt.FIELDGET(FieldNames._nedopl);
                            // nSum1 is only shown as ZOSTATOK in the report line and takes no part
                            // in the comparison.
                            __Float nSum1 = (__Float)UtilityFunctions.Functions.SelectValueNumeric("SPLATKY", "sum(splzvysok) as splzvysok", KontrolaZvysokFilter(rodcis));

                            bool prenesenyPredpis = false;
                            // A carried-over predpis is recognised only when the report year is
                            // the current year, the live sum formats to "0,00" (this relies on Str
                            // producing a decimal comma), and the stored dan is non-zero.
                            if (__Usual.__InexactEquals(XSharp.RT.Functions.Val(Global.Functions.ReportYear), XSharp.RT.Functions.Year(XSharp.RT.Functions.Today()))
                                && XSharp.Core.Functions.AllTrim(KontrolaSuma(nSum6)) == "0,00"
                                && nStavZos != (__Float)0)
                            {
                                // Example: dan 120, nedopl 30 and saldo 150 give true, so the row
                                // is treated as carried over instead of being reported.
                                prenesenyPredpis = nSaldo == nStavZos + nNedopl;
                            }

                            if (prenesenyPredpis)
                            {
                                // For a carried-over row the difference (live 0 minus stored 120
                                // gives -120) goes into both the carried-over total and the
                                // general sum, but no report line is written.
                                PUB_SUMA_PRENESENY_PREDPIS = (__Float)PUB_SUMA_PRENESENY_PREDPIS + (nSum6 - nStavZos);
                                lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                            }
                            else if (KontrolaSuma(nSum6) != KontrolaSuma(nStavZos))
                            {
                                // The sum receives live minus stored: a live sum of 100 against a
                                // stored 90 adds +10.
                                lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                                predpisCount++;
                                if (predpisCount == 1)
                                {
                                    predpisReport += "Suma dokladov pre predpis sa nerovná sume vyrubeného predpisu \r\n";
                                    predpisReport += oddelovac;
                                }
                                predpisReport += KontrolaVsText(lobjekt) + " predpis z dokladov:" + KontrolaSuma(nSum6) + "<> vyrubený predpis: " + KontrolaSuma(nStavZos) + " ZOSTATOK:" + KontrolaSuma(nSum1) + "\r\n";
                            }
                        }
                    }
                    else if (__Usual.__InexactEquals(pDruh, "nedopl"))
                    {
                        // Same pattern as predpis, but with no carry-over exception and no
                        // ZOSTATOK column.
                        __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._nedopl);
                        __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "nedopl", KontrolaRodcisFilter(rodcis));
                        if (KontrolaSuma(nSum6) != KontrolaSuma(nStavZos))
                        {
                            nedoplCount++;
                            lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                            if (nedoplCount == 1)
                            {
                                nedoplReport += "Suma dokladov pre nedoplatok sa nerovná sume nedoplatku \r\n";
                                nedoplReport += oddelovac;
                            }
                            nedoplReport += KontrolaVsText(lobjekt) + " nedoplatok v dokladoch:" + KontrolaSuma(nSum6) + " vyrubený nedoplatok: " + KontrolaSuma(nStavZos) + "\r\n";
                        }
                    }
                    else if (__Usual.__InexactEquals(pDruh, "dovpredpis"))
                    {
                        // nSum1 comes from the DOVPREDPIS table filtered by rodcis, ks and year,
                        // and is only printed.
                        __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._dovpredpis);
                        __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "dovpredpis", KontrolaRodcisFilter(rodcis));
                        __Float nSum1 = (__Float)UtilityFunctions.Functions.SelectValueNumeric("DOVPREDPIS", "sum(zvysok) as zvysok", KontrolaZvysokFilter(rodcis));
                        if (KontrolaSuma(nSum6) != KontrolaSuma(nStavZos))
                        {
                            dovpredpisCount++;
                            lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                            if (dovpredpisCount == 1)
                            {
                                dovpredpisReport += "Suma dokladov pre dovyrubený predpis sa nerovná sume dovyrubeného predpisu \r\n";
                                dovpredpisReport += oddelovac;
                            }
                            dovpredpisReport += KontrolaVsText(lobjekt) + " dov.predpis z dokladov:" + KontrolaSuma(nSum6) + "<> dovyrubený predpis: " + KontrolaSuma(nStavZos) + " ZOSTATOK:" + KontrolaSuma(nSum1) + "\r\n";
                        }
                    }
                    else if (__Usual.__InexactEquals(pDruh, "pokuta"))
                    {
                        // Pokuta follows the dovpredpis pattern, with the remainder read from
                        // POKUTY.
                        __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._pokuta);
                        __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "pokuta", KontrolaRodcisFilter(rodcis));
                        __Float nSum1 = (__Float)UtilityFunctions.Functions.SelectValueNumeric("POKUTY", "sum(zvysok) as zvysok", KontrolaZvysokFilter(rodcis));
                        if (KontrolaSuma(nSum6) != KontrolaSuma(nStavZos))
                        {
                            pokutaCount++;
                            lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                            if (pokutaCount == 1)
                            {
                                pokutaReport += "Suma dokladov pre pokutu sa nerovná sume vyrubenej pokuty \r\n";
                                pokutaReport += oddelovac;
                            }
                            pokutaReport += KontrolaVsText(lobjekt) + " pokuta z dokladov:" + KontrolaSuma(nSum6) + "<> vyrubená pokuta: " + KontrolaSuma(nStavZos) + " ZOSTATOK:" + KontrolaSuma(nSum1) + "\r\n";
                        }
                    }
                    else if (__Usual.__InexactEquals(pDruh, "urok"))
                    {
                        // Urok compares the penale column and reads its remainder from PENALE1.
                        __Float nStavZos = (__Float)lobjekt.FIELDGET(FieldNames._penale);
                        __Float nSum6 = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_VYMERC, "penale", KontrolaRodcisFilter(rodcis));
                        __Float nSum1 = (__Float)UtilityFunctions.Functions.SelectValueNumeric("PENALE1", "sum(zvysok) as zvysok", KontrolaZvysokFilter(rodcis));
                        if (KontrolaSuma(nSum6) != KontrolaSuma(nStavZos))
                        {
                            urokCount++;
                            lPUB_SUMA = (__Float)lPUB_SUMA + (nSum6 - nStavZos);
                            if (urokCount == 1)
                            {
                                urokReport += "Suma dokladov pre úrok sa nerovná sume vyrubeného úroku \r\n";
                                urokReport += oddelovac;
                            }
                            urokReport += KontrolaVsText(lobjekt) + " urok z dokladov:" + KontrolaSuma(nSum6) + "<> vyrubený urok: " + KontrolaSuma(nStavZos) + " ZOSTATOK:" + KontrolaSuma(nSum1) + "\r\n";
                        }
                    }

                    // Skip must run on every pass that does not break, or EoF never becomes true.
                    lobjekt.Skip();
                }

                // The select is closed before the progress window is hidden; the window is also
                // hidden on cancel, so Hide can be sent twice.
                lobjekt.Close();
                XSharp.RT.Functions.__InternalSend(KontrolaProgressWindow(), "CAVO_TaskProgressWindow_Hide");

                // Each branch above fills only its own report, so at most one section is appended
                // per call; the fixed order only matters if that changes.
                foreach (string report in new[] { predpisReport, uhradeneReport, nedoplReport, dovpredpisReport, pokutaReport, urokReport })
                {
                    if (!XSharp.RT.Functions.Empty(report))
                    {
                        lPUB_OZN = lPUB_OZN + (__Usual)("\r\n" + pU1 + report);
                    }
                }

                return __Usual._NIL;
            }
            finally
            {
                // The nested checks write back only positions the caller actually passed. Because
                // this is a finally block, it runs on normal return, on the early return and when
                // an exception propagates.
                if (argCount >= 5)
                {
                    x[4] = lPUB_OZN;
                    if (argCount >= 6)
                    {
                        x[5] = lPUB_SUMA;
                        if (argCount >= 7)
                        {
                            x[6] = PUB_SUMA_PRENESENY_PREDPIS;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every progress call goes through __InternalSend with a method name, so a wrong name
        /// fails only at run time.
        /// </summary>
        private static __Usual KontrolaProgressWindow()
        {
            return new __Usual((object)Global.Functions.GOLEAutoObjectFenrevia);
        }

        /// <summary>
        /// Width 12 with 2 decimals right-aligns the value, e.g. 1234.5 becomes "     1234.50" with
        /// the runtime's decimal separator. Both sides of each comparison use this same format.
        /// </summary>
        private static string KontrolaSuma(__Float value)
        {
            return XSharp.RT.Functions.Str(value, 12, 2);
        }

        private static string KontrolaVsText(VO.SQLSelect lobjekt)
        {
            // The rodcis is padded to width 5, e.g. 42 becomes "VS:   42".
            return "VS:" + XSharp.RT.Functions.Str(lobjekt.FIELDGET(FieldNames._rodcis), 5, 0);
        }

        private static string KontrolaSqlText(__Usual value)
        {
            // Doubling single quotes keeps the value inside the quoted SQL literals built below,
            // and null becomes an empty string.
            string text = XSharp.RT.Functions.AsString(value);
            return text == null ? "" : text.Replace("'", "''");
        }

        private static string KontrolaRodcisFilter(int rodcis)
        {
            // Str pads numbers, so AllTrim is needed to get "rodcis=42" instead of a padded value.
            return "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(rodcis));
        }

        private static string KontrolaZvysokFilter(int rodcis)
        {
            // Narrows the remainder queries to the first G_INDKS entry as ks and to the report
            // year as a_rok.
            return KontrolaRodcisFilter(rodcis) + " and ks='" + KontrolaSqlText(Global.Functions.G_INDKS[0]) + "' and a_rok='" + KontrolaSqlText(Global.Functions.ReportYear) + "'";
        }

        private static string KontrolaDokladyWhere(string column, string druhPredpisu)
        {
            // A row is kept when the column is non-zero, or when it is zero but doklady has a row
            // for the same rodcis, ks, year and document type code. For example, "nedopl" with "9"
            // also keeps zero-nedoplatok records that have type 9 documents.
            return " where " + column + "<>0 or (" + column + "=0 and rodcis in (select rodcis from doklady where ks='" + KontrolaSqlText(Global.Functions.G_INDKS[0]) + "' and a_rok='" + KontrolaSqlText(Global.Functions.ReportYear) + "' and DruhPredpisu='" + druhPredpisu + "'))";
        }
    }
}
