/*
 * Checks street IDs in the yearly odpady table against the EO_ULICA register in the G_EVIDOBYV
 * database and, when pKontext is false, corrects them. A fixed list of SELECTs is built first and
 * run in order on oSpojenie1, and a failure in any of them ends the call with false. Rows that the
 * queries return go into a text report, and their tmst keys are gathered into a quoted SQL IN
 * list. That list then limits two UPDATEs sent through oShellOkno, which are committed or rolled
 * back together. A second mode, chosen when zoznam_tmst_00 contains '=', only counts the rows each
 * query returns.
 */
#pragma warning disable 1591
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;
using System;
using XSharp;
using XSharp.Internal;

namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// The single optional argument pKontext arrives in the params array. Under this calling
        /// convention, what the finally block writes back into x[0] is visible to the caller.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pKontext" })]
        public static __Usual KontrolaIdUlicaOdpady(params __Usual[] x)
        {
            __Usual result = default;

            // A null args array is treated as zero arguments, so pKontext stays NIL and later
            // becomes false.
            int nArgs = x == null ? 0 : x.Length;
            __Usual pKontext = __Usual._NIL;
            if (nArgs >= 1)
            {
                pKontext = x[0];
            }

            try
            {
                VO.SQLSelect oQuery1;

                string cVystup = "";
                string reSQL = "";
                string zoznam_tmst_nn = "";
                string zoznam_tmst_00 = "";
                string zoznam_tmst = "";
                string cSQL;
                string SqlUpdateOdpady;
                int val_celkom;
                int val_tmp;
                int val_sumar = 0;
                uint p;

                // An omitted argument means false, which is the path that writes to the database
                // rather than only displaying the report.
                if (pKontext == __Usual._NIL)
                {
                    pKontext = false;
                }

                // Report header. It is replaced entirely by cSQL in count mode.
                cVystup = "Ulice v Odpady s ID_ULICA=0 existujúce v EO_ULICA \r\n";
                cVystup += "Ulice v Odpady s ID_ULICA rôznym ako v EO_ULICA \r\n\r\n";

                // Opens the IN list. After the loop, a list holding only "(" becomes "()", which
                // means nothing was found.
                zoznam_tmst += "(";

                // Query 1 finds rows with no ID whose text equals some register street plus
                // orientation number plus suffix, for example "Lipová 3a".
                reSQL = " id_ulica=0 and RTrim(ULICA) in (select RTrim(ULICA)+' '+RTrim(or_cislo)+RTrim(or_cislo1) from " + G_EVIDOBYV + ".dbo.EO_ULICA )";
                var aSQL = new __Array(new __Usual[]{
                    "select tmst,rodcis,ulica,id_ulica from odpady" + G_ROK + "  where " + reSQL
                });

                // Query 2 finds rows with no ID that match street plus supplementary number, for
                // register entries with no orientation number.
                reSQL = " a.id_ulica=0 and rtrim(a.ulica)=rtrim(b.ulica)+' '+rtrim(b.sup_cislo) and b.or_cislo=0 and sup_cislo>0";
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a," + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                // Query 3 finds rows with no ID that match a register street with no numbers at
                // all.
                reSQL = "a.id_ulica=0 and rtrim(a.ulica)=rtrim(b.ulica) and b.or_cislo=0 and b.sup_cislo=0 and len(b.or_cislo1)=0";
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                // This suffix turns the remaining queries into mismatch checks: rows that have an
                // ID that differs from the matching register row. It holds "<>" and no "="
                // character.
                zoznam_tmst_00 = " and a.id_ulica<>b.id_ulica ";
                reSQL = " a.id_ulica>0 and rtrim(a.ulica)=rtrim(b.ulica) and b.or_cislo=0 and b.sup_cislo=0 and len(b.or_cislo1)=0 ";
                reSQL += zoznam_tmst_00;
                AAdd(aSQL, ("select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL));

                // Query 5 uses the same street-plus-orientation-number match as query 1, but for
                // rows that already have an ID. Two addresses are excluded by pattern.
                reSQL = "a.id_ulica>0 and rtrim(a.ulica)=rtrim(b.ulica)+' '+rtrim(b.or_cislo)+rtrim(b.or_cislo1) and b.or_cislo>0 and b.sup_cislo=0 ";
                reSQL += " and a.ulica not like '%Lipová 3%' and a.ulica not like '%Lipová 5%'";
                reSQL += zoznam_tmst_00;
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                reSQL = "a.id_ulica>0 and rtrim(a.ulica)=rtrim(b.ulica)+' '+rtrim(b.or_cislo)+rtrim(b.or_cislo1) and b.or_cislo>0 and b.sup_cislo>0";
                reSQL += zoznam_tmst_00;
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                // Query 7 aliases the register ID as id_ulica_eo. The report loop looks for that
                // alias text to print the register value next to the stored one.
                reSQL = "a.id_ulica>0 and rtrim(a.ulica)=rtrim(b.ulica)+' '+rtrim(b.sup_cislo) and or_cislo=0 and sup_cislo>0";
                reSQL += " and a.ulica not like '%Hlavná 12%' and a.ulica not like '%Krátka 7%'";
                reSQL += zoznam_tmst_00;
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica as id_ulica_eo from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                // Query 8 matches the "street sup/or" form. It rebuilds it from the register, for
                // example "Hlavná 12/5a", and only considers rows whose text contains "/".
                reSQL = "a.id_ulica>0 and rtrim(a.ulica)=RTRIM(b.ulica)+' '+RTrim(LTrim(Str(b.sup_cislo)))+'/'+RTrim(LTrim(Str(b.or_cislo)))+RTrim(LTrim(b.or_cislo1)) and b.or_cislo>0 and sup_cislo>0 and a.ulica like '%/%' ";
                reSQL += zoznam_tmst_00;
                AAdd(aSQL, "select a.tmst,a.rodcis as rodcis,a.ulica,a.id_ulica,b.id_ulica from odpady" + G_ROK + " a, " + G_EVIDOBYV + ".dbo.EO_ULICA b  where " + reSQL);

                cSQL = "";
                val_tmp = 0;

                // The loop uses a 1-based index over the XSharp array. After the loop p equals
                // Len+1, so 9 for the eight queries, which is the label that count mode gives its
                // extra id_ulica=0 line.
                for (p = 1; p <= Len(aSQL); p++)
                {
                    reSQL = (string)aSQL[(int)p - 1];

                    oQuery1 = new VO.SQLSelect(reSQL, oSpojenie1);
                    oQuery1.Execute();

                    // On a query error, the failing SQL is shown and false is returned. No update
                    // has run yet, so nothing needs rolling back.
                    if (!(bool)ShowSelError_xide(false, false, oQuery1))
                    {
                        OZT("false", aSQL[(int)p - 1]);

                        result = false;
                        return result;
                    }

                    // Count mode records only the row count and the SQL text per query. It skips
                    // the report and does not collect tmst keys.
                    if (At("=", zoznam_tmst_00) > 0)
                    {
                        val_tmp += (int)oQuery1.RecCount;
                        cSQL += AllTrim(Str(p)) + " " + AllTrim(Str(oQuery1.RecCount)) + "  " + reSQL + "\r\n";

                        continue;
                    }

                    // A query with no rows adds nothing, not even its SQL text.
                    if (!((bool)oQuery1.EoF && (bool)oQuery1.BoF))
                    {
                        cVystup += reSQL + "\r\n";

                        while ((bool)oQuery1.EoF == false)
                        {
                            zoznam_tmst_nn = (string)oQuery1.FIELDGET(ControlSymbols.Tmst);

                            // Single quotes inside tmst are doubled so each key is a valid SQL
                            // string literal. The same row may appear from several queries, and
                            // duplicates in an IN list are harmless.
                            zoznam_tmst += "'" + (zoznam_tmst_nn ?? "").Replace("'", "''") + "',";
                            // rodcis is padded to width 5, and street and ID are joined with "/".
                            cVystup += Str(oQuery1.FIELDGET(ControlSymbols._rodcis), 5, 0) + "   ";
                            cVystup += AllTrim((string)oQuery1.FIELDGET(ControlSymbols._ulica)) + "/";
                            cVystup += AllTrim(Str(oQuery1.FIELDGET(ControlSymbols._id_ulica)));

                            if (At("id_ulica_eo", reSQL) > 0)
                            {
                                cVystup += " EO_ULICA=" + AllTrim(Str(oQuery1.FIELDGET(ControlSymbols._id_ulica_eo)));
                            }

                            cVystup += "\r\n";
                            oQuery1.Skip();
                        }
                    }

                    oQuery1.Close();
                }

                // Count mode adds all rows with id_ulica=0 to the per-query counts and reports
                // that sum beside the table total. It writes to its own file and returns true
                // without updating.
                if (At("=", zoznam_tmst_00) > 0)
                {
                    val_celkom = (int)SelectPocet("odpady" + G_ROK, "1=1");
                    val_sumar = (int)SelectPocet("odpady" + G_ROK, "id_ulica=0");

                    val_tmp += val_sumar;

                    cSQL += AllTrim(Str(p)) + " " + AllTrim(Str(val_sumar)) + "  id_ulica=0\r\n";

                    cSQL += "Celkom:" + AllTrim(Str(val_celkom)) + " Sumár:" + AllTrim(Str(val_tmp));
                    cVystup = cSQL;

                    MemoWrit(G_TEMP_TXT + "\\KontrolaIdUlicaOdpady.txt", cVystup);

                    FileOpen(G_TEMP_TXT + "\\KontrolaIdUlicaOdpady.txt");

                    result = true;
                }
                else
                {
                    // Closes the list and strips the trailing comma: "('a','b'," becomes
                    // "('a','b')".
                    zoznam_tmst += ")";
                    zoznam_tmst = StrTran(zoznam_tmst, ",)", ")");

                    // No rows from any query. A message is shown only in the interactive context,
                    // and the result is true either way.
                    if (zoznam_tmst == "()")
                    {
                        if ((bool)pKontext)
                        {
                            OZT("Oznam", "Porovnanie id_ulica bez závad");
                        }

                        result = true;
                    }
                    else
                    {
                        // The report is always written before any update so the findings are kept
                        // even if the updates fail.
                        MemoWrit(G_TEMP_TXT + "\\kontrolaulic.txt", cVystup);

                        // The interactive context only opens the report and returns true. It does
                        // not change data.
                        if ((bool)pKontext)
                        {
                            FileOpen(G_TEMP_TXT + "\\kontrolaulic.txt");

                            result = true;
                        }
                        else
                        {
                            if (G_THINK || Lower(SQL_KOD_LOGIN) == "devuser")
                            {
                                if (pKontext == false && G_THINK || Lower(SQL_KOD_LOGIN) == "devuser")
                                {
                                    FileOpen(G_TEMP_TXT + "\\kontrolaulic.txt");
                                }
                            }

                            // The first update fills id_ulica from the register row whose street
                            // plus orientation number plus suffix equals the stored text. It is
                            // limited to collected tmst keys whose text has such a match.
                            SqlUpdateOdpady = "update odpady" + G_ROK + " set id_ulica=";
                            SqlUpdateOdpady += "(select id_ulica from " + G_EVIDOBYV + ".dbo.eo_ulica";
                            SqlUpdateOdpady += " where RTRIM(ulica)+' '+RTRIM(or_cislo)+RTRIM(or_cislo1)=rtrim(odpady" + G_ROK + ".ulica))";
                            SqlUpdateOdpady += " where tmst in " + zoznam_tmst;
                            SqlUpdateOdpady += " and ulica in (select RTRIM(ulica)+' '+RTRIM(or_cislo)+RTRIM(or_cislo1) from " + G_EVIDOBYV + ".dbo.eo_ulica)";

                            if (!(bool)Send(oShellOkno, "StmtExec", SqlUpdateOdpady))
                            {
                                Send(oShellOkno, "Rollback");

                                result = false;
                            }
                            else
                            {
                                // Runs only after the first update succeeded. It handles the
                                // street-plus-supplementary-number form, and only rows still at 0
                                // or NULL, so it does not overwrite IDs set by the first update.
                                SqlUpdateOdpady = "update odpady" + G_ROK + " set id_ulica=";
                                SqlUpdateOdpady += "(select id_ulica from " + G_EVIDOBYV + ".dbo.eo_ulica";
                                SqlUpdateOdpady += " where RTRIM(ulica)+' '+RTRIM(sup_cislo)=rtrim(odpady" + G_ROK + ".ulica) and or_cislo=0)";
                                SqlUpdateOdpady += " where tmst in " + zoznam_tmst;
                                SqlUpdateOdpady += " and (id_ulica=0 or id_ulica is null)";
                                SqlUpdateOdpady += " and ulica in (select RTRIM(ulica)+' '+RTRIM(sup_cislo) from " + G_EVIDOBYV + ".dbo.eo_ulica where or_cislo=0)";

                                if (!(bool)Send(oShellOkno, "StmtExec", SqlUpdateOdpady))
                                {
                                    Send(oShellOkno, "Rollback");

                                    result = false;
                                }
                                else
                                {
                                    // Both updates are committed together. A failure in either one
                                    // rolls back through the same oShellOkno and returns false.
                                    Send(oShellOkno, "Commit");

                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Writes the defaulted pKontext (false in place of NIL) back to the caller's
                // argument slot, including on early returns.
                if (nArgs >= 1)
                {
                    x[0] = pKontext;
                }
            }
            return result;

        }
    }

}
#pragma warning restore 1591
