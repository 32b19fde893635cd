/*
 * Recalculates payments and remaining balances in the splatky rows for one rodcis, or for every
 * rodcis that EvidStmt returns when no argument is passed. A shared filter built from
 * KSPodmienkaPoc, the rodcis choice and G_RokPodmienka limits every splatky statement. In the
 * ZMLUVYBP1 mode, pomuhrady is first rebuilt with each matching payment split into a rent row and
 * a services row. The method then zeroes the totals, sums payments into uhrady, subtracts
 * preplatok from nedopl and dovpredpis, and seeds splzvysok. A month-by-month pass spreads
 * splzvysok over the splzvys columns, and a last statement sums those columns back into splzvysok.
 * Each statement runs through StmtExec and is committed on success; a failure rolls back and
 * returns NIL, and success also returns NIL.
 */
using System;

using VO;
using XSharp;
using XSharp.Internal;

public partial class ShellOkno : ShellWindow
{
    /// <summary>
    /// Binds the single Clipper-style parameter p_rodcis to args[0], so callers pass either no
    /// argument or one.
    /// </summary>
    [ClipperCallingConvention(new string[] { "p_rodcis" })]
    public virtual __Usual AktualizujSplatkyPoplatokViacSplatok(params __Usual[] args)
    {
        // With no arguments, rodcis becomes NIL, and every later rodcis filter switches from a
        // single quoted value to the EvidStmt subquery.
        int argCount = ((args != null) ? args.Length : 0);
        __Usual firstArg = ((argCount < 1) ? __Usual._NIL : args[0]);
        __Usual rodcis = firstArg;

        string stmt = "";
        string selectStmt = "";
        string condition = "";
        string splatkyCondition = "";
        string monthText = "";
        string nextMonthText = "";
        int month = 0;
        int contractMonth = 0;
        int maxCount = 0;
        uint row = 0;
        SQLSelect select = null;
        bool ok = false;
        double rent = 0.0;
        double services = 0.0;
        double installment = 0.0;
        string birthNumber = "";
        __Array idTable;
        __Array idbadcTable;

        // In read-only mode the method returns NIL before touching the database, unless
        // GParovaniePreIbaCitanie allows pairing anyway.
        if (Global.Functions.G_IbaCitanie && !Global.Functions.GParovaniePreIbaCitanie)
        {
            return __Usual._NIL;
        }
        Utilities.Functions.MONITOR("*********************************AktualizujSplatkyPoplatokViacSplatok(p_rodcis)", rodcis);
        // The parentheses around KSPodmienkaPoc keep any OR inside it from binding with the
        // and-terms appended after it, because SQL gives AND higher precedence.
        condition = " (";
        condition = (string)((__Usual)condition + Utilities.Functions.KSPodmienkaPoc());
        condition += ")";
        if (__Usual.__InexactNotEquals(rodcis, __Usual._NIL))
        {
            // QuoteSqlValue doubles embedded quotes, so a value such as a'b becomes 'a''b' and
            // stays one literal.
            condition += " and rodcis = '" + QuoteSqlValue(rodcis) + "'";
        }
        else
        {
            condition += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
        }
        condition += " and " + Global.Functions.G_RokPodmienka;
        bool careVersion = XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "TorteNor") && (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "JASLE") || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "OPATRUJ"));
        // In the JASLE/OPATRUJ mode only a single rodcis may be recalculated; a call without one
        // returns NIL before anything is changed.
        if (careVersion)
        {
            if (__Usual.__InexactEquals(rodcis, __Usual._NIL))
            {
                return __Usual._NIL;
            }
        }
        // ZMLUVYBP1 mode: pomuhrady is emptied and committed first, so rows left from an earlier
        // run cannot be counted twice.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP1"))
        {
            stmt = "delete from pomuhrady";
            ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
            if (!ok)
            {
                Rollback();
                return __Usual._NIL;
            }
            Commit();
            // Each pass n (1 to 12) picks payments with an empty druh whose suma equals
            // sum(mesiacn) of zmluvybp1 for the same rodcis. For n = 3 the subquery reads
            // sum(mesiac3).
            for (contractMonth = 1; contractMonth <= 12; contractMonth++)
            {
                selectStmt = "Select * from " + Global.Functions.G_DBUHRADY + " where len(druh)=0 ";
                selectStmt = (string)((__Usual)selectStmt + ((__Usual)(" and " + Global.Functions.G_KSPodmienkaUhrady + " and ") + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan));
                string[] selectParts = new string[6]
                {
                    selectStmt,
                    " and suma in (select sum(mesiac",
                    XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(contractMonth)),
                    ") from zmluvybp1 where rodcis=",
                    Global.Functions.G_DBUHRADY,
                    ".rodcis )"
                };
                selectStmt = string.Concat(selectParts);
                // Excluding ids already in PomUhrady means a payment matched in an earlier pass is
                // not split again in a later one.
                selectStmt += " and id not in (Select id from PomUhrady)";
                if (__Usual.__InexactNotEquals(rodcis, __Usual._NIL))
                {
                    selectStmt += " and rodcis = '" + QuoteSqlValue(rodcis) + "'";
                }
                else
                {
                    selectStmt += " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
                }
                selectStmt += " order by rodcis";
                select = new SQLSelect(selectStmt, new __Usual(Global.Functions.oSpojenie1));
                select.Execute();
                // ShowSelError_xide returning false means the select failed; the info window is
                // hidden and the work rolled back.
                if (!Utilities.Functions.ShowSelError_xide(false, false, new __Usual(select)))
                {
                    Global.Functions.oInfoOkno.Hide();
                    Rollback();
                    return __Usual._NIL;
                }
                if (!select.EoF)
                {
                    // Two lookup tables are read from the same result set: pairs (rodcis, Id) and
                    // pairs (rodcis, idbadc). GoTop rewinds the cursor before the second read so
                    // that entry row of both tables describes the same payment.
                    idTable = (__Array)select.GetLookupTable(select.RecCount, ControlSymbols._rodcis, ControlSymbols.Id);
                    select.GoTop();
                    idbadcTable = (__Array)select.GetLookupTable(select.RecCount, ControlSymbols._rodcis, ControlSymbols._idbadc);
                    select.Close();
                    // row is 1-based while the arrays are read with row - 1. Element [0] of each
                    // pair is rodcis, and element [1] is the id or the idbadc.
                    for (row = 1u; row <= XSharp.RT.Functions.Len(idTable); row++)
                    {
                        // The trimmed Str of rodcis is placed unquoted in the SelectValueNumeric
                        // conditions below, so those conditions compare rodcis as a number.
                        birthNumber = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(((__Array)idTable[(int)row - 1])[0]));
                        // The rent amount comes from column najomn of the zmluvybp1 row with
                        // rodcis1=0. The services amount comes from sluzbyn of the row with
                        // rodcis1=1.
                        rent = (double)Utilities.Functions.SelectValueNumeric("zmluvybp1", "najom" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(contractMonth)), "rodcis=" + birthNumber + " and rodcis1=0");
                        services = (double)Utilities.Functions.SelectValueNumeric("zmluvybp1", "sluzby" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(contractMonth)), "rodcis=" + birthNumber + " and rodcis1=1");
                        // Copies the payment with SUMA replaced by the rent amount and RODCIS1 set
                        // to the literal 0. Str(rent,15,2) gives two decimals, and StrTran turns a
                        // decimal comma into a dot so SQL reads a number, for example 1234,50
                        // becomes 1234.50.
                        stmt = "insert into pomuhrady select ";
                        stmt = string.Concat(new string[8]
                        {
                            stmt,
                            "ID,DATUHR,DATPREV,EVC,VARSYM,KS,",
                            XSharp.RT.Functions.StrTran(XSharp.RT.Functions.Str(rent, 15, 2), ",", "."),
                            ",ICO,PODNIK,POPIS,PRAV,IDpredp,STAV,OKRUH",
                            ",DD,DRUH,RODCIS,IDparuj,0,BYTY,STAVBY,POZEMKY,kspopl,IDBADC",
                            " from ",
                            Global.Functions.G_DBUHRADY,
                            " where id='"
                        });
                        stmt += QuoteSqlValue(((__Array)idTable[(int)row - 1])[1]) + "'";
                        // The idbadc term is added only when idbadc is non-empty, so payments
                        // without one are matched on id alone.
                        if (!XSharp.RT.Functions.Empty(((__Array)idbadcTable[(int)row - 1])[1]))
                        {
                            stmt += " and idbadc='" + QuoteSqlValue(((__Array)idbadcTable[(int)row - 1])[1]) + "'";
                        }
                        if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                        {
                            Global.Functions.oInfoOkno.Hide();
                            Rollback();
                            return __Usual._NIL;
                        }
                        Commit();
                        // Second copy of the same payment, carrying the services amount and
                        // RODCIS1 = 1. The splatky update later joins rodcis1 to pov_rodcis, so
                        // each part reaches a different splatky row.
                        stmt = "insert into pomuhrady select ";
                        stmt = string.Concat(new string[8]
                        {
                            stmt,
                            "ID,DATUHR,DATPREV,EVC,VARSYM,KS,",
                            XSharp.RT.Functions.StrTran(XSharp.RT.Functions.Str(services, 15, 2), ",", "."),
                            ",ICO,PODNIK,POPIS,PRAV,IDpredp,STAV,OKRUH",
                            ",DD,DRUH,RODCIS,IDparuj,1,BYTY,STAVBY,POZEMKY,kspopl,IDBADC",
                            " from ",
                            Global.Functions.G_DBUHRADY,
                            " where id='"
                        });
                        stmt += QuoteSqlValue(((__Array)idTable[(int)row - 1])[1]) + "'";
                        if (!XSharp.RT.Functions.Empty(((__Array)idbadcTable[(int)row - 1])[1]))
                        {
                            stmt += " and idbadc='" + QuoteSqlValue(((__Array)idbadcTable[(int)row - 1])[1]) + "'";
                        }
                        if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                        {
                            Global.Functions.oInfoOkno.Hide();
                            Rollback();
                            return __Usual._NIL;
                        }
                        Commit();
                    }
                }
            }
            // Adds the remaining payments of every rodcis already in PomUhrady unchanged, with
            // their own SUMA and RODCIS1. The id+idbadc comparison skips payments that were split,
            // so PomUhrady ends up holding each payment of those rodcis once, either split or
            // whole.
            stmt = "insert into pomuhrady select ";
            stmt += "ID,DATUHR,DATPREV,EVC,VARSYM,KS,SUMA,ICO,PODNIK,POPIS,PRAV,IDpredp,STAV,OKRUH";
            stmt += ",DD,DRUH,RODCIS,IDparuj,RODCIS1,BYTY,STAVBY,POZEMKY,kspopl,IDBADC";
            stmt += " from " + Global.Functions.G_DBUHRADY + " where rodcis in (select rodcis from PomUhrady) and id+idbadc not in(Select id+idbadc from PomUhrady)";
            stmt = (string)((__Usual)stmt + ((__Usual)(" and " + Global.Functions.G_KSPodmienkaUhrady + " and ") + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan));
            if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
            {
                Global.Functions.oInfoOkno.Hide();
                Rollback();
                return __Usual._NIL;
            }
            Commit();
        }
        splatkyCondition = condition;
        // maxpocet is the highest pocet converted to int among the filtered splatky rows; it sets
        // how many months the distribution loops walk.
        stmt = "select max(convert(int,pocet)) as maxpocet from splatky where " + splatkyCondition;
        select = new SQLSelect(stmt, new __Usual(Global.Functions.oSpojenie1));
        select.Execute();
        if (!Utilities.Functions.ShowSelError_xide(false, false, new __Usual(select)))
        {
            Global.Functions.oInfoOkno.Hide();
            return __Usual._NIL;
        }
        // NIL here means no splatky row matched, and the method ends before any update.
        if (__Usual.__InexactEquals(select.FIELDGET(ControlSymbols._maxpocet), __Usual._NIL))
        {
            select.Close();
            return __Usual._NIL;
        }
        maxCount = (int)select.FIELDGET(ControlSymbols._maxpocet);
        select.Close();
        // Progress text is shown only for batch runs; a single-rodcis call stays silent.
        if (__Usual.__InexactEquals(rodcis, __Usual._NIL))
        {
            Global.Functions.oInfoOkno.info("Splátky", "Zvyšok");
        }
        // Resets all computed columns, so rows without payments keep 0 after the next update,
        // which touches only rows that have payments.
        stmt = "update splatky set uhrady=0,splzvysok=0,preplatok=0, ";
        stmt += "splzvys1=0,splzvys2=0,splzvys3=0,splzvys4=0,splzvys5=0,splzvys6=0,";
        stmt += "splzvys7=0,splzvys8=0,splzvys9=0,splzvys10=0,splzvys11=0,splzvys12=0,splzvys13=0";
        stmt += " where " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Global.Functions.oInfoOkno.Hide();
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        // uhrady becomes the sum of suma over payments with the same rodcis, kspopl equal to KS
        // after trimming, and rodcis1 equal to pov_rodcis. The WHERE repeats the same filter, so
        // SUM over no rows never writes NULL.
        stmt = "update splatky set uhrady=";
        stmt += "(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis ";
        stmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
        stmt = (string)((__Usual)stmt + ((__Usual)"     and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + " and rodcis1=splatky.pov_rodcis)"));
        stmt += " where rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where rodcis=splatky.rodcis ";
        stmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
        stmt = (string)((__Usual)stmt + ((__Usual)"     and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + " and rodcis1=splatky.pov_rodcis)"));
        stmt += " and  " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Global.Functions.oInfoOkno.Hide();
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP1"))
        {
            // For rodcis present in PomUhrady, uhrady is zeroed and recomputed from PomUhrady
            // instead. The rent and services parts then land on the splatky rows whose pov_rodcis
            // is 0 and 1 respectively.
            stmt = "update splatky set uhrady=0 where rodcis in (select rodcis from PomUhrady)";
            stmt += " and " + splatkyCondition;
            ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
            if (!ok)
            {
                Rollback();
                return __Usual._NIL;
            }
            Commit();
            stmt = "update splatky set uhrady=";
            stmt += "(select sum(suma) from PomUhrady where rodcis=splatky.rodcis ";
            stmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
            stmt = (string)((__Usual)stmt + ((__Usual)"     and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + " and rodcis1=splatky.pov_rodcis)"));
            stmt += " where rodcis in (select rodcis from PomUhrady  where rodcis=splatky.rodcis ";
            stmt += " and rtrim(kspopl)= rtrim(splatky.KS)";
            stmt = (string)((__Usual)stmt + ((__Usual)" and " + Global.Functions.G_Okruh + " and " + Global.Functions.G_StmtUhrDan + " and rodcis1=splatky.pov_rodcis)"));
            stmt += " and  " + splatkyCondition;
            ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
            if (!ok)
            {
                Global.Functions.oInfoOkno.Hide();
                Rollback();
                return __Usual._NIL;
            }
            Commit();
        }
        // preplatok is set to the negated year sum from nedopl for the same rodcis and pov_rodcis;
        // a nedopl preplatok of 50 gives -50.
        stmt = "update splatky set preplatok=" + "-(select sum(preplatok) from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienka + " and rodcis=splatky.rodcis and rodcis2=splatky.pov_rodcis)";
        stmt += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0 and rodcis2=splatky.pov_rodcis)";
        stmt += " and  " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        // Subtracts the dovpredpis preplatok on top of the nedopl value, so -50 with a dovpredpis
        // preplatok of 20 becomes -70.
        stmt = "update splatky set preplatok=preplatok" + "-(select sum(preplatok) from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=splatky.rodcis and rodcis2=splatky.pov_rodcis)";
        stmt += " where rodcis IN (select rodcis from dovpredpis where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and preplatok<>0 and rodcis2=splatky.pov_rodcis)";
        stmt += " and  " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        // splzvysok starts as uhrady and then has preplatok added; uhrady 300 with preplatok -70
        // gives 230, the amount that the month loops consume.
        stmt = "update splatky set splzvysok=uhrady where uhrady<>0 and  " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Global.Functions.oInfoOkno.Hide();
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        stmt = "update splatky set splzvysok=splzvysok+preplatok where preplatok <> 0 and " + splatkyCondition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Global.Functions.oInfoOkno.Hide();
            Rollback();
            return __Usual._NIL;
        }
        Commit();
        // ODPADY mode uses <>0 and abs(), so negative installments are distributed as well as
        // positive ones.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
        {
            for (month = 1; month <= maxCount - 1; month++)
            {
                monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
                nextMonthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month + 1));
                if (__Usual.__InexactEquals(rodcis, __Usual._NIL))
                {
                    Global.Functions.oInfoOkno.info("Splátky", monthText);
                }
                // For a month whose installment is the last nonzero one (the next month is 0), the
                // whole remainder is applied: splzvysn = spln - splzvysok. In one UPDATE every
                // right-hand side reads the row's old values. This statement and the next one
                // filter on disjoint rows, so no row is processed twice in a month.
                string[] setParts = new string[7] { "update splatky set splzvys", monthText, "=spl", monthText, "-splzvysok,splzvysok=spl", monthText, "-splzvysok" };
                stmt = string.Concat(setParts);
                stmt += " where  " + splatkyCondition + " and spl" + monthText + "<>0 and spl" + nextMonthText + "=0";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                {
                    Global.Functions.oInfoOkno.Hide();
                    Rollback();
                    return __Usual._NIL;
                }
                stmt = "update splatky set ";
                // Where a later installment exists, month n is covered if abs(splzvysok) >=
                // abs(spln): splzvysn stays 0 and the installment is subtracted from splzvysok.
                // Otherwise the shortfall spln - splzvysok is stored and splzvysok becomes 0.
                string[] caseParts = new string[7] { "splzvys", monthText, "=CASE when abs(splzvysok) >= abs(spl", monthText, ") then 0 ELSE spl", monthText, "-splzvysok END" };
                stmt += string.Concat(caseParts);
                stmt += "," + string.Concat(new string[5] { "splzvysok=CASE when abs(splzvysok) >= abs(spl", monthText, ") then splzvysok-spl", monthText, " ELSE 0 END" });
                stmt += string.Concat(new string[7] { " where  ", splatkyCondition, " and spl", monthText, "<>0 and spl", nextMonthText, "<>0" });
                if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                {
                    Global.Functions.oInfoOkno.Hide();
                    Rollback();
                    return __Usual._NIL;
                }
                Commit();
            }
            // After the loop, month equals maxCount, or 1 when maxCount is 1 or less, so the last
            // month gets the closing statement only on rows with a nonzero installment.
            monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
            nextMonthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month + 1));
            stmt = "update splatky set splzvys" + monthText + "=spl" + monthText + "-splzvysok," + "splzvysok=case when abs(splzvysok)>=abs(spl" + monthText + ") then " + "spl" + monthText + "-splzvysok else 0 end";
            stmt += " where  " + splatkyCondition + " and spl" + monthText + "<>0";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
            {
                Global.Functions.oInfoOkno.Hide();
                Rollback();
                return __Usual._NIL;
            }
            Commit();
        }
        else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "TorteNor") && (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "JASLE") || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "OPATRUJ")))
        {
            // Walks months 12 down to 1 and takes the first nonzero splatky installment as
            // maxCount. If all are zero, the loop ends without a break and maxCount keeps the
            // maxpocet value.
            for (month = 12; month >= 1; month += -1)
            {
                monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
                installment = (double)Utilities.Functions.SelectValueNumeric("splatky", "spl" + monthText, condition);
                if (installment == 0.0)
                {
                    continue;
                }
                maxCount = month;
                break;
            }
            // This mode walks months 1 to maxCount with no filter on installment values. Month
            // maxCount receives the whole remainder, and earlier months consume their installment
            // from splzvysok.
            for (month = 1; month <= maxCount; month++)
            {
                monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
                nextMonthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month + 1));
                if (__Usual.__InexactEquals(rodcis, __Usual._NIL))
                {
                    Global.Functions.oInfoOkno.info("Splátky", monthText);
                }
                if (month == maxCount)
                {
                    string[] lastParts = new string[7] { "update splatky set splzvys", monthText, "=spl", monthText, "-splzvysok,splzvysok=spl", monthText, "-splzvysok" };
                    stmt = string.Concat(lastParts);
                    stmt += " where  " + splatkyCondition;
                    if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        Rollback();
                        return __Usual._NIL;
                    }
                }
                if (month < maxCount)
                {
                    stmt = "update splatky set ";
                    string[] caseParts = new string[7] { "splzvys", monthText, "=CASE when splzvysok >= spl", monthText, " then 0 ELSE spl", monthText, "-splzvysok END" };
                    stmt += string.Concat(caseParts);
                    stmt += ",splzvysok=CASE when splzvysok >= spl" + monthText + " then splzvysok-spl" + monthText + " ELSE 0 END";
                    stmt += " where  " + splatkyCondition;
                    if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                    {
                        Global.Functions.oInfoOkno.Hide();
                        Rollback();
                        return __Usual._NIL;
                    }
                }
                Commit();
            }
            // After the loop, month is maxCount + 1, and this statement touches only rows whose
            // installment for that month is nonzero.
            monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
            stmt = "update splatky set splzvys" + monthText + "=spl" + monthText + "-splzvysok," + "splzvysok=case when splzvysok>=spl" + monthText + " then " + "spl" + monthText + "-splzvysok else 0 end";
            stmt += " where  " + splatkyCondition + " and spl" + monthText + "<>0";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
            {
                Global.Functions.oInfoOkno.Hide();
                Rollback();
                return __Usual._NIL;
            }
            Commit();
        }
        else
        {
            // Default mode: same scheme as ODPADY, but with >0 and no abs(), so zero or negative
            // installments are skipped. Trace with splzvysok 230 and spl1 to spl3 of 100 each:
            // months 1 and 2 leave splzvysok at 130 and then 30.
            for (month = 1; month <= maxCount - 1; month++)
            {
                monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
                nextMonthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month + 1));
                if (__Usual.__InexactEquals(rodcis, __Usual._NIL))
                {
                    Global.Functions.oInfoOkno.info("Splátky", monthText);
                }
                string[] setParts = new string[7] { "update splatky set splzvys", monthText, "=spl", monthText, "-splzvysok,splzvysok=spl", monthText, "-splzvysok" };
                stmt = string.Concat(setParts);
                stmt += " where  " + splatkyCondition + " and spl" + monthText + ">0 and spl" + nextMonthText + "=0";
                if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                {
                    Global.Functions.oInfoOkno.Hide();
                    Rollback();
                    return __Usual._NIL;
                }
                stmt = "update splatky set ";
                string[] caseParts = new string[7] { "splzvys", monthText, "=CASE when splzvysok >= spl", monthText, " then 0 ELSE spl", monthText, "-splzvysok END" };
                stmt += string.Concat(caseParts);
                stmt += "," + string.Concat(new string[5] { "splzvysok=CASE when splzvysok >= spl", monthText, " then splzvysok-spl", monthText, " ELSE 0 END" });
                stmt += string.Concat(new string[7] { " where  ", splatkyCondition, " and spl", monthText, ">0 and spl", nextMonthText, ">0" });
                if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
                {
                    Global.Functions.oInfoOkno.Hide();
                    Rollback();
                    return __Usual._NIL;
                }
                Commit();
            }
            monthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month));
            nextMonthText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(month + 1));
            // Closing month of the trace: splzvys3 = 100 - 30 = 70 and splzvysok = 0. With
            // splzvysok 350 at the start, 150 would be left here, and splzvys3 and splzvysok would
            // both become -50.
            stmt = "update splatky set splzvys" + monthText + "=spl" + monthText + "-splzvysok," + "splzvysok=case when splzvysok>=spl" + monthText + " then " + "spl" + monthText + "-splzvysok else 0 end";
            stmt += " where  " + splatkyCondition + " and spl" + monthText + ">0";
            if (!(bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt))
            {
                Global.Functions.oInfoOkno.Hide();
                Rollback();
                return __Usual._NIL;
            }
            Commit();
        }
        // splzvysok is overwritten with the sum of splzvys1 to splzvys13, replacing the carried
        // value; the traces above end as 70 and -50.
        stmt = "update splatky set splzvysok = splzvys1+splzvys2+splzvys3+splzvys4+splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12+splzvys13 ";
        stmt += " where " + condition;
        ok = (bool)XSharp.RT.Functions.Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", stmt);
        if (!ok)
        {
            Global.Functions.oInfoOkno.Hide();
            Rollback();
            return __Usual._NIL;
        }
        Global.Functions.oInfoOkno.Hide();
        Commit();
        return __Usual._NIL;
    }

    /// <summary>
    /// A null AsString result becomes an empty string, and each single quote is doubled so the
    /// value cannot end the surrounding SQL literal.
    /// </summary>
    private static string QuoteSqlValue(__Usual value)
    {
        return (XSharp.RT.Functions.AsString(value) ?? "").Replace("'", "''");
    }
}
