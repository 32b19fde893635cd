/*
 * Recomputes stored columns of the doklady table, either for one rodcis value or for the set
 * returned by EvidStmt, by building SQL text and running it through StmtExec. Work happens in
 * stages: an optional copy of cisposta from the R_IMPORT table of the G_POSTA_DATABAZA database,
 * an optional user-confirmed fill of datprav1 from datdor, and then a recalculation of sumauhr and
 * sumazost from the payment table named by G_DBUHRADY. Each stage reads the Global.Functions
 * settings and shares the filter string odtah. A failed statement calls Rollback and ends the
 * method; a finished stage calls Commit.
 */
using System;
using System.Linq;
using XSharp;

public partial class ShellOkno : VO.ShellWindow {
    /// <summary>
    /// The attribute lists p_rodcis as the one declared parameter for the Clipper calling
    /// convention; callers may pass any number of arguments and only the first is read.
    /// </summary>
    [XSharp.Internal.ClipperCallingConventionAttribute(new string[1] {
            "p_rodcis"})]
    public virtual XSharp.__Usual AktualizujDoklady([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] x) {
        // A null or empty argument array leaves p_rodcis as NIL, which selects the EvidStmt branch
        // when odtah is built below.
        int xx;
        if (x == null) {
            xx = 0;
        }
        else {
            xx = x.Length;
        }
        int xP = xx;
        XSharp.__Usual xD;
        if (xP < 1) {
            xD = XSharp.__Usual._NIL;
        }
        else {
            xD = x[0];
        }
        XSharp.__Usual p_rodcis = xD;
        // SQL fragments and message text are assembled in these strings; the definizn_* and zastp*
        // pairs are used only in the ODPADY branch.
        string cPkt = "";
        string cSay = "";
        string cText = "";
        string zastp = "";
        string definizn = "";
        string odtah = "";
        string zastp_wher = "";
        string definizn_wher = "";
        string zastp2 = "";
        string zastp_wher2 = "";
        string definizn_wher2 = "";
        string definizn_podm = "";
        string definizn_podm2 = "";
        Utilities.Functions.MONITOR("******************AktualizujDoklady(p_rodcis)", p_rodcis);
        // A true G_IbaCitanie ends the method with NIL before any statement runs; it is checked
        // again before the recalculation.
        if (Global.Functions.G_IbaCitanie) {
            return XSharp.__Usual._NIL;
        }
        // odtah joins G_KSPodmienka with a rodcis filter. For example p_rodcis 123 gives "... and
        // rodcis=123", because AllTrim strips the padding that Str adds; NIL gives "rodcis IN (" +
        // EvidStmt + ")".
        odtah = Global.Functions.G_KSPodmienka;
        if (XSharp.__Usual.__InexactNotEquals(p_rodcis, XSharp.__Usual._NIL)) {
            odtah = odtah + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
        }
        else {
            odtah = odtah + " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
        }
        // This first odtah also carries the year condition; it is rebuilt without it before the
        // recalculation, where every statement adds G_RokPodmienka itself.
        odtah = odtah + " and " + Global.Functions.G_RokPodmienka;
        if (Global.Functions.G_POSTA && Global.Functions.G_R_IMPORT) {
            // The import stage runs only when G_ROK is at most one below G_ROK_LAST: G_ROK "2023"
            // with G_ROK_LAST "2024" gives 2023 >= 2023 and runs, while "2022" skips it.
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (Double)(XSharp.RT.Functions.Val(Global.Functions.G_ROK_LAST) - (Double)1)) {
                XSharp.__Array prebytok_doklad;
                prebytok_doklad = new XSharp.__Array(new XSharp.__Usual[0]);
                cText = "";
                // Finds zdroj_id_zaznam values that occur more than once among R_IMPORT rows with
                // evc_zaznam_rok>0 and that also match a tmst in doklady.
                cPkt = "select zdroj_id_zaznam from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_IMPORT where evc_zaznam_rok>0 and zdroj_id_zaznam in (select tmst from doklady ) group by zdroj_id_zaznam having count(*)>1";
                VO.SQLSelect rez = new VO.SQLSelect(cPkt, Global.Functions.oSpojenie1);
                rez.Execute();
                // A false result from ShowSelError_xide ends the method with NIL before any update
                // is made.
                if (Utilities.Functions.ShowSelError_xide(false, false, rez)) {
                    while (!((VO.DataServer)rez).EoF) {
                        XSharp.RT.Functions.AAdd(prebytok_doklad, ((VO.DataServer)rez).FIELDGET(ControlSymbols.SourceRecordId));
                        ((VO.DataServer)rez).Skip();
                    }
                    ((VO.DataServer)rez).Close();
                    // When duplicates exist, they are shown one per line and the subquery takes
                    // "top 1", because a scalar subquery that returns several rows fails in SQL
                    // Server.
                    if (XSharp.RT.Functions.Len(prebytok_doklad) != 0) {
                        // The loop counts from 1 to Len, so the array is read at i-1.
                        for (uint i = 1; i <= XSharp.RT.Functions.Len(prebytok_doklad); i++) {
                            cText = (string)((XSharp.__Usual)cText + (prebytok_doklad[(int)i - 1] + (XSharp.__Usual)"\r\n"));
                        }
                        Utilities.Functions.OZT("Upozornenie", Global.Functions.G_POSTA_DATABAZA + ".dbo.R_IMPORT obsahuje double zdroj_id_zaznam\r\n" + cText);
                        cPkt = "update doklady set cisposta=(select top 1 str(evc_zaznam_rok) from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_IMPORT where evc_zaznam_rok>0 and zdroj_id_zaznam=doklady.tmst)";
                    }
                    else {
                        cPkt = "update doklady set cisposta=(select str(evc_zaznam_rok) from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_IMPORT where evc_zaznam_rok>0 and zdroj_id_zaznam=doklady.tmst)";
                    }
                    cPkt = cPkt + " where " + Global.Functions.G_RokPodmienka + " and " + odtah;
                    // Limiting the update to rows whose tmst has an import row keeps the scalar
                    // subquery from writing NULL into cisposta of unmatched rows.
                    cPkt = cPkt + " and tmst IN (select zdroj_id_zaznam from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_IMPORT where evc_zaznam_rok>0)";
                    // StmtExec is sent late-bound to the global oShellOkno. False rolls back and
                    // returns NIL; true commits this stage before the following stages start.
                    if (!(Boolean)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new XSharp.__Usual[] { cPkt })) {
                        this.Rollback();
                        return XSharp.__Usual._NIL;
                    }
                    else {
                        this.Commit();
                    }
                }
                else {
                    return XSharp.__Usual._NIL;
                }
            }
        }
        // The datprav1 fill runs when the first G_DATSPL1 entry is empty or equals "15 dní" in any
        // letter case, since Lower is applied first.
        if (XSharp.RT.Functions.Empty(Global.Functions.G_DATSPL1[0]) || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower((string)Global.Functions.G_DATSPL1[0]), "15 dní")) {
            // Targets rows with a non-empty datdor, an empty datprav1 and a first datdor character
            // that compares at or above '0'.
            definizn = Global.Functions.G_RokPodmienka + " and " + odtah + " and len(datdor)>0 and len(datprav1)=0 and left(datdor,1)>='0'";
            // When SelectPocet counts no matching rows, no statement is built and no question is
            // asked.
            if ((int)Utilities.Functions.SelectPocet("doklady", definizn) > 0) {
                // datdor is parsed with style 103 (dd/mm/yyyy) and moved forward 45 days when
                // G_ROK is 2018 or later, otherwise 30. Example: '20/01/2019' plus 45 days is 6
                // March 2019, written as '6.3.2019' because rtrim of the char parts adds no
                // leading zeros.
                if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (Double)2018)) {
                    cPkt = "update doklady set datprav1=rtrim(convert(char,datepart(day,convert(datetime,datdor,103)+45)))+'.'";
                    cPkt = cPkt + "+rtrim(convert(char,datepart(month,convert(datetime,datdor,103)+45)))+'.'";
                    cPkt = cPkt + "+rtrim(convert(char,datepart(year,convert(datetime,datdor,103)+45)))";
                }
                else {
                    cPkt = "update doklady set datprav1=rtrim(convert(char,datepart(day,convert(datetime,datdor,103)+30)))+'.'";
                    cPkt = cPkt + "+rtrim(convert(char,datepart(month,convert(datetime,datdor,103)+30)))+'.'";
                    cPkt = cPkt + "+rtrim(convert(char,datepart(year,convert(datetime,datdor,103)+30)))";
                }
                cPkt = cPkt + " where " + definizn;
                // The question shows a description followed by the full statement, and the update
                // runs only when OznamOtazka returns true.
                cSay = "Aktualizácia dokladov so zadaným dátumom doručenia a nevyplneným dátumom právoplatnosti\r\n\r\n";
                cSay = cSay + cPkt;
                if ((Boolean)Utilities.Functions.OznamOtazka("Chceš automatickú aktualizáciu dokladov s nezadaným datprav1 ?", cSay)) {
                    if (!(Boolean)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new XSharp.__Usual[] { cPkt })) {
                        this.Rollback();
                        return XSharp.__Usual._NIL;
                    }
                    else {
                        this.Commit();
                    }
                }
            }
        }
        // When G_VERSION equals this literal, the recalculation is skipped for the listed
        // G_FORMAT_BEZ_ROK[0] values: exact inexact-equality matches, or At finding the substring
        // (At > 0). For any other G_VERSION it is skipped when G_ROK is below 2013.
        bool jeSM = XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto");
        if (jeSM) {
            if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODTAH") || (XSharp.Core.Functions.At("POKUTY", (string)Global.Functions.G_FORMAT_BEZ_ROK[0]) > 0) || (XSharp.Core.Functions.At("ZMLUVY", (string)Global.Functions.G_FORMAT_BEZ_ROK[0]) > 0) || XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "DOR") || (XSharp.Core.Functions.At("KOPC", (string)Global.Functions.G_FORMAT_BEZ_ROK[0]) > 0) || (XSharp.Core.Functions.At("POKUTY6", (string)Global.Functions.G_FORMAT_BEZ_ROK[0]) > 0) || XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "SAUD") || XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "OBECNE")) {
                return XSharp.__Usual._NIL;
            }
        }
        else {
            if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) < (Double)2013)) {
                return XSharp.__Usual._NIL;
            }
        }
        // G_Trigger also stops the method here, after the cisposta and datprav1 stages have
        // already been committed.
        if (Global.Functions.G_IbaCitanie || Global.Functions.G_Trigger) {
            return XSharp.__Usual._NIL;
        }
        Utilities.Functions.MONITOR("**************AktualizujDoklady(p_rodcis) Staré Mesto", p_rodcis);
        // odtah is rebuilt from G_KSPodmienka and the rodcis filter, without the year condition.
        odtah = Global.Functions.G_KSPodmienka;
        if (XSharp.__Usual.__InexactNotEquals(p_rodcis, XSharp.__Usual._NIL)) {
            odtah = odtah + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(p_rodcis));
        }
        else {
            odtah = odtah + " and rodcis IN  (" + Global.Functions.EvidStmt + ")";
        }
        // Resets every selected row to sumauhr 0 and sumazost equal to sumadokl. Rows that the
        // later updates do not touch keep these values, so this statement has to run first. Commit
        // is not called until the recalculation below finishes.
        definizn = "update doklady set sumauhr=0,sumazost=sumadokl where " + Global.Functions.G_RokPodmienka + " and " + odtah;
        if (!(Boolean)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new XSharp.__Usual[] { definizn })) {
            this.Rollback();
            return XSharp.__Usual._NIL;
        }
        // This branch ends with its own Commit and returns true, or false after a Rollback, so the
        // general recalculation below does not run for it.
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY")) {
            // The zastp* filters match payments of druh ' ' or '6', and the definizn_* filters
            // match druh '3'. The variants ending in 2 add rodcis1=doklady.rodcis2, which ties
            // each payment to the row's rodcis2.
            zastp_wher = " (druh=' ' or druh='6') and rtrim(kspopl)= rtrim(doklady.KS) and " + Global.Functions.G_Okruh + " and rodcis =doklady.rodcis";
            zastp_wher2 = zastp_wher + " and rodcis1=doklady.rodcis2";
            zastp = "sumadokl<>0  and DruhPredpisu='6' and rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where " + zastp_wher + ") and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            // zastp ends inside an unclosed "group by rodcis,druhpredpisu" subquery. Each update
            // appends " having count(*)=N)" to close it, which picks the rodcis values that have
            // exactly that many doklady rows with ks '40' in the year.
            zastp = zastp + " and rodcis in (select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='40' and druhpredpisu in ('6') and sumadokl<>0 group by rodcis,druhpredpisu ";
            zastp2 = "sumadokl<>0  and DruhPredpisu='6' and rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where " + zastp_wher2 + ") and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            zastp2 = zastp2 + " and rodcis in (select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='40' and druhpredpisu in ('6') and sumadokl<>0 group by rodcis,druhpredpisu ";
            definizn_wher = " druh='3' and rtrim(kspopl)= rtrim(doklady.KS) and " + Global.Functions.G_Okruh + " and rodcis =doklady.rodcis";
            definizn_wher2 = definizn_wher + " and rodcis1=doklady.rodcis2";
            definizn_podm = "sumadokl>0  and DruhPredpisu='3' and rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where " + definizn_wher + ") and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            definizn_podm = definizn_podm + " and rodcis in (select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='40' and druhpredpisu in ('3') and sumadokl>0 group by rodcis,druhpredpisu ";
            definizn_podm2 = "sumadokl>0  and DruhPredpisu='3' and rodcis in (select rodcis from " + Global.Functions.G_DBUHRADY + " where " + definizn_wher2 + ") and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            definizn_podm2 = definizn_podm2 + " and rodcis in (select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='40' and druhpredpisu in ('3') and sumadokl>0 group by rodcis,druhpredpisu ";
            // A rodcis with a single qualifying row gets the sum of all its matching payments,
            // with no rodcis1 condition.
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + zastp_wher + ") where " + zastp + " having count(*)=1)";
            // In this branch StmtExec is called directly on this instance rather than sent to
            // oShellOkno.
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + definizn_wher + ") where " + definizn_podm + " having count(*)=1)";
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            // With two or with more than two qualifying rows, each row receives only the payments
            // whose rodcis1 equals its rodcis2.
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + zastp_wher2 + ") where " + zastp2 + " having count(*)=2)";
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + definizn_wher2 + ") where " + definizn_podm2 + " having count(*)=2)";
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + zastp_wher2 + ") where " + zastp2 + " having count(*)>2)";
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            definizn = "update doklady set sumauhr=(select sum(suma) from " + Global.Functions.G_DBUHRADY + " where " + definizn_wher2 + ") where " + definizn_podm2 + " having count(*)>2)";
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            // Adds the sum of abs(preplatok) from NEDOPL rows that match the year, ks and rodcis.
            // The "rodcis in" filter limits this to rows that have such NEDOPL rows.
            definizn = "update doklady set sumauhr=sumauhr+";
            definizn = definizn + " (select sum(abs(preplatok)) from NEDOPL where " + Global.Functions.G_RokPodmienka;
            definizn = definizn + " and rtrim(ks)= rtrim(doklady.KS)";
            definizn = definizn + " and rodcis =doklady.rodcis";
            definizn = definizn + ")";
            definizn = definizn + " where sumadokl>0 ";
            definizn = definizn + " and len(DruhPredpisu)>0 and rodcis in";
            definizn = definizn + " (select rodcis from NEDOPL where " + Global.Functions.G_RokPodmienka;
            definizn = definizn + " and rtrim(ks)= rtrim(doklady.KS)";
            definizn = definizn + " and rodcis =doklady.rodcis ";
            definizn = definizn + " ) and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            // sumazost is derived after all sumauhr changes, so it reflects both the payments and
            // the NEDOPL additions.
            definizn = "update doklady set sumazost=sumadokl-sumauhr where " + Global.Functions.G_RokPodmienka + " and " + odtah;
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            this.Commit();
            return true;
        }

        // The "rodcis in" subquery repeats the conditions of the sum, so only rows with at least
        // one matching payment are updated. The rest keep the 0 from the reset instead of the NULL
        // an empty sum would give.
        if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (Double)2013) && Global.Functions.G_DANZNEHN) {
            definizn = "update doklady set sumauhr=";
            // A payment with druh ' ' counts only toward rows with druhpredpisu '6'; any other
            // payment counts toward rows whose druhpredpisu equals its druh.
            definizn = definizn + " (select sum(suma) from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            // G_KSUHRADYDZN2013 is placed directly after "in", so it has to hold a parenthesized
            // SQL list.
            definizn = definizn + " and rtrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013 + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1=doklady.rodcis2";
            definizn = definizn + ")";
            definizn = definizn + " where sumadokl>0 ";
            definizn = definizn + " and len(DruhPredpisu)>0 and rodcis in";
            definizn = definizn + " (select rodcis from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            definizn = definizn + " and rtrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013 + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1=doklady.rodcis2";
            definizn = definizn + " ) and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
            // Runs after the first update and overwrites sumauhr for rows with rodcis2=0 and
            // DruhPredpisu '6'. Those rows get the sum of druh ' ' or '6' payments whose rodcis1
            // is 0 to 4, rather than requiring rodcis1 to equal rodcis2.
            definizn = "update doklady set sumauhr=";
            definizn = definizn + " (select sum(suma) from " + Global.Functions.G_DBUHRADY + " where (druh=' ' or druh='6')";
            definizn = definizn + " and rtrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013 + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1 in (0,1,2,3,4)";
            definizn = definizn + ")";
            definizn = definizn + " where sumadokl>0 and rodcis2=0";
            definizn = definizn + " and DruhPredpisu='6' and rodcis in";
            definizn = definizn + " (select rodcis from " + Global.Functions.G_DBUHRADY + " where (druh=' ' or druh='6')";
            definizn = definizn + " and rtrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013 + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1 in (0,1,2,3,4)";
            definizn = definizn + " ) and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
        }
        else {
            // A single update that matches payments to rows by druh, kspopl, G_Okruh, rodcis and
            // rodcis1=rodcis2.
            definizn = "update doklady set sumauhr=";
            if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ")) {
                definizn = definizn + " (select sum(suma) from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            }
            else {
                definizn = definizn + " (select sum(suma) from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            }
            if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= (Double)2013) && Global.Functions.G_DANZNEHN) {
                definizn = definizn + " and rtrim(kspopl) in " + Global.Functions.G_KSUHRADYDZN2013;
            }
            else {
                definizn = definizn + " and rtrim(kspopl)= rtrim(doklady.KS)";
            }
            definizn = definizn + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1=doklady.rodcis2";
            definizn = definizn + ")";
            definizn = definizn + " where sumadokl>0 ";
            definizn = definizn + " and len(DruhPredpisu)>0 and rodcis in";
            if (XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ")) {
                definizn = definizn + " (select rodcis from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            }
            else {
                definizn = definizn + " (select rodcis from " + Global.Functions.G_DBUHRADY + " where ((druh=' ' and doklady.druhpredpisu='6') or druh=doklady.druhpredpisu)";
            }
            // The row filter matches kspopl against doklady.KS.
            definizn = definizn + " and rtrim(kspopl)= rtrim(doklady.KS)";
            definizn = definizn + " and " + Global.Functions.G_Okruh;
            definizn = definizn + " and rodcis =doklady.rodcis and rodcis1=doklady.rodcis2";
            definizn = definizn + " ) and " + Global.Functions.G_RokPodmienka + " and " + odtah;
            if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
                this.Rollback();
                return false;
            }
        }
        // sumazost becomes sumadokl-sumauhr for every selected row, including rows that kept the
        // reset value 0. A failure rolls back and returns false.
        definizn = "update doklady set sumazost=sumadokl-sumauhr where " + Global.Functions.G_RokPodmienka + " and " + odtah;
        if (!this.StmtExec(new XSharp.__Usual[] { definizn })) {
            this.Rollback();
            return false;
        }
        else {
            this.Commit();
        }
        // On this path the method returns the window itself. Other paths return NIL, false or
        // true, as shown above.
        return this;
    }
}
