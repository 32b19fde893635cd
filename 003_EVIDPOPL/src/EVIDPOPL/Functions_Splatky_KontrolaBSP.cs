/*
 * Checks instalment rows in the splatky table and appends one fixed-width error line per
 * suspicious row to a caller-supplied text buffer, setting a flag when any row is reported. When
 * the year in G_ROK is 2013 or later, three section checks (AUP, AUN, PES) look for rows where
 * suma is nonzero but that section's own amount is zero while the person has nonzero p_dan in the
 * matching table. A fourth check runs for every year and reports rows whose sumabsp differs from
 * suma. All queries share the year, KS and EvidStmt filters and the oSpojenie1 connection, and the
 * buffer and flag are written back into the argument array in the finally block.
 */
using XSharp;
using VO;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// buf and pInd arrive as the first two elements of x, and a missing element becomes NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "buf", "pInd" })]
        public static __Usual Splatky_KontrolaBSP(params __Usual[] x)
        {
            int _a;
            // _a counts the supplied arguments, with a null array counted as zero, and it later
            // decides which elements the finally block may write back.
            if (x == null) _a = 0; else _a = x.Length;
            __Usual buf = _a >= 1 ? x[0] : __Usual._NIL;
            __Usual pInd = _a >= 2 ? x[1] : __Usual._NIL;

            try
            {
                string lcSql;
                TestOznam lo_TestOznam;
                SQLSelect selSplatky;

                lcSql = "";
                lo_TestOznam = new TestOznam(Global.Functions.oShellOkno);

                // Val turns G_ROK into a number: "2012" gives 2012, which skips the three section
                // checks and runs only the sumabsp check below.
                if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
                {
                    Global.Functions.oInfoOkno.info("Kontrola BSP", "aut.predajné");
                    // The subquery limits the rows to persons with nonzero p_dan in the
                    // G_DBAUTPRED table, and suma_aup=0 picks rows where the total is nonzero but
                    // this section's amount is zero.
                    lcSql = "select rodcis,priezvisko,suma_aup from splatky where " + Global.Functions.G_RokPodmienka + " and suma<>0 and suma_aup=0 and rodcis IN (select rodcis from " + Global.Functions.G_DBAUTPRED + " where p_dan<>0)";
                    lcSql = lcSql + " and " + Global.Functions.G_KSPodmienka + " and rodcis IN (" + Global.Functions.EvidStmt + ")";
                    lcSql = lcSql + " and id_mcasti='AUP'";
                    selSplatky = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                    selSplatky.Execute();
                    // A false result from ShowSelError_xide ends the run early with false, and
                    // whatever buf and pInd hold so far is still copied back by the finally block.
                    if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, selSplatky))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        // The TestOznam window is ended before each false return.
                        lo_TestOznam.EndWindow();
                        return false;
                    }
                    // BoF and EoF both true means the result set is empty, so pInd is left alone.
                    // pInd is only ever set to true here, so a true passed in by the caller stays
                    // true.
                    if (!((bool)selSplatky.BoF && (bool)selSplatky.EoF))
                    {
                        pInd = true;
                        while (!(bool)selSplatky.EoF)
                        {
                            // Str pads rodcis to width 6, the name is passed to leftJustify with
                            // width 40, and Str with 15 and 2 turns an amount of 1234.5 into
                            // "1234.50" right-aligned in 15 characters, so the report lines up in
                            // columns.
                            __Usual line = "Chyba BSP v splátkach-aut.predajné " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._rodcis), 6) + " ";
                            buf = buf + (line + AssessmentUtils.Functions.leftJustify(selSplatky.FIELDGET(FieldSymbols._priezvisko), 40) + " " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._suma_aup), 15, 2) + "\n");
                            selSplatky.Skip();
                        }
                    }
                    // Each result set is closed before the variable is reused for the next query.
                    selSplatky.Close();

                    Global.Functions.oInfoOkno.info("Kontrola BSP", "aut.nevýherné");
                    // This follows the same pattern for the AUN section, using G_DBAUTNEVYH and
                    // suma_auz.
                    lcSql = "select rodcis,priezvisko,suma_auz from splatky where " + Global.Functions.G_RokPodmienka + " and suma<>0 and suma_auz=0 and rodcis IN (select rodcis from " + Global.Functions.G_DBAUTNEVYH + " where p_dan<>0)";
                    lcSql = lcSql + " and " + Global.Functions.G_KSPodmienka + " and rodcis IN (" + Global.Functions.EvidStmt + ")";
                    lcSql = lcSql + " and id_mcasti='AUN'";
                    selSplatky = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                    selSplatky.Execute();
                    if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, selSplatky))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        lo_TestOznam.EndWindow();
                        return false;
                    }
                    if (!((bool)selSplatky.BoF && (bool)selSplatky.EoF))
                    {
                        pInd = true;
                        while (!(bool)selSplatky.EoF)
                        {
                            __Usual line = "Chyba BSP v splátkach-aut.nevýherné " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._rodcis), 6) + " ";
                            buf = buf + (line + AssessmentUtils.Functions.leftJustify(selSplatky.FIELDGET(FieldSymbols._priezvisko), 40) + " " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._suma_auz), 15, 2) + "\n");
                            selSplatky.Skip();
                        }
                    }
                    selSplatky.Close();

                    Global.Functions.oInfoOkno.info("Kontrola BSP", "Pes");
                    // This follows the same pattern for the PES section, using G_DBPES and
                    // suma_pes.
                    lcSql = "select rodcis,priezvisko,suma_pes from splatky where " + Global.Functions.G_RokPodmienka + " and suma<>0 and suma_pes=0 and rodcis IN (select rodcis from " + Global.Functions.G_DBPES + " where p_dan<>0)";
                    lcSql = lcSql + " and " + Global.Functions.G_KSPodmienka + " and rodcis IN (" + Global.Functions.EvidStmt + ")";	// -- v rámci kom.služby
                    lcSql = lcSql + " and id_mcasti='PES'";
                    selSplatky = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                    selSplatky.Execute();
                    if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, selSplatky))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        lo_TestOznam.EndWindow();
                        return false;
                    }
                    if (!((bool)selSplatky.BoF && (bool)selSplatky.EoF))
                    {
                        pInd = true;
                        while (!(bool)selSplatky.EoF)
                        {
                            __Usual line = "Chyba BSP v splátkach-pes " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._rodcis), 6) + " ";
                            buf = buf + (line + AssessmentUtils.Functions.leftJustify(selSplatky.FIELDGET(FieldSymbols._priezvisko), 40) + " " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._suma_pes), 15, 2) + "\n");
                            selSplatky.Skip();
                        }
                    }
                    selSplatky.Close();
                }

                Global.Functions.oInfoOkno.info("Kontrola BSP", "Splátky");
                // This check sits outside the year condition, so it runs for every year and
                // compares each row's sumabsp with its suma.
                lcSql = "select rodcis,priezvisko,sumabsp,suma from splatky where " + Global.Functions.G_RokPodmienka + " and sumabsp<>suma";

                lcSql = lcSql + " and " + Global.Functions.G_KSPodmienka + " and rodcis IN (" + Global.Functions.EvidStmt + ")";	// -- v rámci kom.služby
                selSplatky = new SQLSelect(lcSql, Global.Functions.oSpojenie1);
                selSplatky.Execute();
                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, selSplatky))
                {
                    Global.Functions.oInfoOkno.Hide();
                    lo_TestOznam.EndWindow();
                    return false;
                }
                if (!((bool)selSplatky.BoF && (bool)selSplatky.EoF))
                {
                    pInd = true;
                    while (!(bool)selSplatky.EoF)
                    {
                        // Each report line is built across three appends, and only the last one
                        // adds the newline.
                        __Usual line = "Chyba BSP v splátkach - suma splátok<>sumaBSP " + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._rodcis), 6) + " ";
                        buf = buf + (line + AssessmentUtils.Functions.leftJustify(selSplatky.FIELDGET(FieldSymbols._priezvisko), 40));
                        buf = buf + (" sumaBSP:" + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._sumabsp), 15, 2));
                        buf = buf + (" suma:" + XSharp.RT.Functions.Str(selSplatky.FIELDGET(FieldSymbols._suma), 15, 2) + "\n");
                        selSplatky.Skip();
                    }
                }
                selSplatky.Close();

                Global.Functions.oInfoOkno.Hide();
                // True means every query ran, not that the data was clean, and pInd tells the
                // caller whether anything was reported.
                return true;
            }
            finally
            {
                // The finally block runs on every return path and on exceptions, and it copies
                // each local back only if the caller supplied that argument.
                if (_a >= 1)
                    x[0] = buf;
                if (_a >= 2)
                    x[1] = pInd;
            }
        }
    }
}
