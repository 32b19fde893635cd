/*
 * Builds a one-row summary of payments in a chosen date range in an SQL table and then hands over
 * to Talmelor_cez_sql. UhradyZaObdobie gets the range through DialogOdDo and recreates the table
 * named by G_Talmelor_cez_sql_File. It then builds one shared filter from NastavKS_pre_podmuhrady,
 * G_Okruh, EvidStmt and the range. Sums per druh code come from SelectValueNumeric, and splits
 * into the byty, stavby and pozemky columns come from SumaZaBSP. Creating the table and inserting
 * the row each commit through oShell, and a failure at either step rolls back and ends the run.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.RT;
using VO;
using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pTalmelorVzor" })]
        public static __Usual UhradyZaObdobie(
          [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x
        )
        {
            // The single optional argument is NIL when the caller passes nothing, and it is only
            // forwarded to Talmelor_cez_sql at the end.
            int length = (x != null ? x.Length : 0);
            var _localPTalmelorVzor = length >= 1 ? x[0] : __Usual._NIL;
            string cky = "";
            string pUhradaVeobec = "";
            string ret = "";
            string odDatum = "";
            string doDatum = "";
            string cas = "";
            string ppK1 = "";
            string cRozdel = "";
            int nKontrola;
            __Float nCELKONPRED, nSplatnostDok, nPOK, nPEN, nLEHSPL, nURO, nDOVPRED, nUHRCELKON;
            __Float nBCEL = 0, nSCEL = 0, nPCEL = 0;
            __Float nBNED = 0, nSNED = 0, nPNED = 0;
            __Float nBPOK = 0, nSPOK = 0, nPPOK = 0;
            __Float nBPEN = 0, nSPEN = 0, nPPEN = 0;
            __Float nBDAN = 0, nSDAN = 0, nPDAN = 0;
            __Float nBURO = 0, nSURO = 0, nPURO = 0;
            __Float nBDOV = 0, nSDOV = 0, nPDOV = 0;

            // Both globals are cleared before the dialog is shown and read back after Show, so the
            // dates used are whatever the dialog leaves in them.
            Global.Functions.G_DATUMOD = XSharp.RT.Functions.CToD("");
            Global.Functions.G_DATUMDO = XSharp.RT.Functions.CToD("");

            __Usual oShell = new __Usual(Global.Functions.oShellOkno);
            DialogOdDo oDialog = new DialogOdDo(oShell);
            // The dialog is pre-filled with 1 January of ReportYear through today, e.g. ReportYear
            // 2023 gives "01.01.2023".
            oDialog.NaplnOdDo(
                XSharp.RT.Functions.CToD(string.Concat("01.01.", Global.Functions.ReportYear)),
                XSharp.RT.Functions.Today(),
                __Usual._NIL,
                __Usual._NIL,
                "Zadaj obdobie    (Program UhradyZaObdobie)");
            oDialog.Show();

            // If the dialog leaves G_DATUMOD at 01.01.2099, the method returns before touching the
            // table.
            if (Global.Functions.G_DATUMOD == XSharp.RT.Functions.CToD("01.01.2099"))
                return __Usual._NIL;

            // These strings are compared in SQL with convert style 103, which reads dd/mm/yyyy, so
            // DToC must produce day-month-year text.
            odDatum = XSharp.RT.Functions.DToC(Global.Functions.G_DATUMOD);
            doDatum = XSharp.RT.Functions.DToC(Global.Functions.G_DATUMDO);
            cas = XSharp.Core.Functions.Time();
            ppK1 = XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today());

            // The drop's result is not checked, so a table that does not exist yet does not stop
            // the run.
            cky = "drop table " + Global.Functions.G_Talmelor_cez_sql_File;
            XSharp.RT.Functions.__InternalSend(oShell, "StmtExec", cky, false);
            // Five text columns plus 28 amount columns, seven groups of UHR, B, S and P. The
            // identity column is filled by the server, so the insert below supplies exactly 33
            // values in this column order.
            cky = "create table " + Global.Functions.G_Talmelor_cez_sql_File + " (";
            cky += "datum char(10),datumod char(10),datumdo char(10)";
            cky += ",cas char(8)";
            cky += ",poplatok char(20)";
            cky += ",UHRCEL char(12),BCEL char(12),SCEL char(12),PCEL char(12)";
            cky += ",UHRNED char(12),BNED char(12),SNED char(12),PNED char(12)";
            cky += ",UHRPOK char(12),BPOK char(12),SPOK char(12),PPOK char(12)";
            cky += ",UHRPEN char(12),BPEN char(12),SPEN char(12),PPEN char(12)";
            cky += ",UHRDAN char(12),BDAN char(12),SDAN char(12),PDAN char(12)";
            cky += ",UHRURO char(12),BURO char(12),SURO char(12),PURO char(12)";
            cky += ",UHRDOV char(12),BDOV char(12),SDOV char(12),PDOV char(12)";
            cky += ", id_wordsql int identity";
            cky += ")";

            // A failed create rolls back and ends the run before any sums are computed.
            if (!XSharp.RT.Functions.__InternalSend(oShell, "StmtExec", cky))
            {
                XSharp.RT.Functions.__InternalSend(oShell, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.__InternalSend(oShell, "commit");

            cRozdel = (string)ZistiNazovKS();
            pUhradaVeobec = (string)NastavKS_pre_podmuhrady();
            // NastavKS_pre_podmuhrady's condition is joined by AND with the district condition,
            // the register list and the DatPrev range, both bounds inclusive. Every later query
            // adds its druh condition to this string.
            pUhradaVeobec = (string)(pUhradaVeobec + (" and " + Global.Functions.G_Okruh + " and rodcis IN (" + Global.Functions.EvidStmt + ")"));
            pUhradaVeobec += " and convert(Datetime,DatPrev,103)>=convert(Datetime,'" + odDatum + "',103)";
            pUhradaVeobec += " and convert(Datetime,DatPrev,103) <= convert (Datetime,'" + doDatum + "',103)";

            nKontrola = 0;
            // A druh of '6' or a blank druh counts as one group. Its sum goes into the UHRDAN
            // column, not a column of its own.
            nLEHSPL = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and (druh = '6' or druh = ' ')");
            nSplatnostDok = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and druh ='9'");
            nDOVPRED = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and druh ='3'");
            nPOK = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and druh ='8'");
            nPEN = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and druh ='7'");
            nURO = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec + " and druh ='4'");

            // Only codes 6/blank, 9, 3, 8, 7 and 4 enter this total. Payments with any other druh
            // are counted in nUHRCELKON but not here.
            nCELKONPRED = nLEHSPL + nSplatnostDok + nDOVPRED + nPOK + nPEN + nURO;

            nUHRCELKON = (__Float)UtilityFunctions.Functions.SelectValueNumeric(Global.Functions.G_DBUHRADY, "sum(suma) as suma", pUhradaVeobec);

            // nKontrola is set to 0 just above, so this check runs on every call.
            if (nKontrola == 0)
            {
                // Both sums are compared as 14-wide, 2-decimal strings, so values that differ only
                // past the second decimal count as equal. For example, 100.004 and 100.0 both give
                // "100.00".
                if (XSharp.RT.Functions.Str(nUHRCELKON, 14, 2) != XSharp.RT.Functions.Str(nCELKONPRED, 14, 2))
                {
                    ret = "Suma úhrad celkom:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nUHRCELKON, 14, 2));
                    ret = ret + " sa nerovná súčtu súm úhrad za daň, nedoplatky,dov.predpisy,pokuty a úroky:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nCELKONPRED, 14, 2));
                    // The warning is only shown; the run continues and the insert still happens.
                    UtilityFunctions.Functions.OZT("Chyba", ret);
                }
            }

            // The CEL values use the filter without any druh condition. The other groups add the
            // same druh conditions as the SelectValueNumeric calls above, so each B/S/P triple
            // splits the matching group.
            nBCEL = (__Float)SumaZaBSP(pUhradaVeobec, "BYTY");
            nSCEL = (__Float)SumaZaBSP(pUhradaVeobec, "STAVBY");
            nPCEL = (__Float)SumaZaBSP(pUhradaVeobec, "POZEMKY");
            nBNED = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='9'", "BYTY");
            nSNED = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='9'", "STAVBY");
            nPNED = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='9'", "POZEMKY");
            nBPOK = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='8'", "BYTY");
            nSPOK = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='8'", "STAVBY");
            nPPOK = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='8'", "POZEMKY");
            nBPEN = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='7'", "BYTY");
            nSPEN = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='7'", "STAVBY");
            nPPEN = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='7'", "POZEMKY");
            nBDAN = (__Float)SumaZaBSP(pUhradaVeobec + " and (druh = '6' or druh = ' ')", "BYTY");
            nSDAN = (__Float)SumaZaBSP(pUhradaVeobec + " and (druh = '6' or druh = ' ')", "STAVBY");
            nPDAN = (__Float)SumaZaBSP(pUhradaVeobec + " and (druh = '6' or druh = ' ')", "POZEMKY");
            nBURO = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='4'", "BYTY");
            nSURO = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='4'", "STAVBY");
            nPURO = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='4'", "POZEMKY");
            nBDOV = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='3'", "BYTY");
            nSDOV = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='3'", "STAVBY");
            nPDOV = (__Float)SumaZaBSP(pUhradaVeobec + " and druh ='3'", "POZEMKY");

            cky = "insert into " + Global.Functions.G_Talmelor_cez_sql_File + " values (";
            cky += "'" + ppK1 + "','" + odDatum + "','" + doDatum + "'";
            cky += ",'" + cas + "'";
            // Single quotes in the fee name are doubled so it stays one SQL string literal.
            cky += ",'" + (cRozdel ?? "").Replace("'", "''") + "'";

            // The order here must follow the table's column order: CEL, NED, POK, PEN, DAN, URO,
            // DOV, each as total then B, S, P. UHRCEL receives nCELKONPRED, the sum of the six
            // groups, and not nUHRCELKON.
            __Float[] aSumy =
            {
                nCELKONPRED, nBCEL, nSCEL, nPCEL,
                nSplatnostDok, nBNED, nSNED, nPNED,
                nPOK, nBPOK, nSPOK, nPPOK,
                nPEN, nBPEN, nSPEN, nPPEN,
                nLEHSPL, nBDAN, nSDAN, nPDAN,
                nURO, nBURO, nSURO, nPURO,
                nDOVPRED, nBDOV, nSDOV, nPDOV
            };
            foreach (__Float nSuma in aSumy)
            {
                // Each amount is formatted with the mask "9,999,999.99", which is 12 characters
                // and matches the char(12) columns.
                cky = (string)(cky + (",'" + UtilityFunctions.Functions.fTransform(nSuma, "9,999,999.99") + "'"));
            }
            cky += ")";

            if (!XSharp.RT.Functions.__InternalSend(oShell, "StmtExec", cky))
            {
                XSharp.RT.Functions.__InternalSend(oShell, "Rollback");
                return __Usual._NIL;
            }
            XSharp.RT.Functions.__InternalSend(oShell, "commit");

            // The report step runs only after the row has been committed.
            Talmelor_cez_sql(_localPTalmelorVzor);
            return __Usual._NIL;
        }

        /// <summary>
        /// Returns the WHERE fragment that picks payments by kspopl for the current fee setting.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual NastavKS_pre_podmuhrady(
          [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x
        )
        {
            string pUhrada = "";
            // When G_DANZNEHN is false, the fragment is only kspopl equal to the first G_INDKS
            // entry, with no district condition.
            if (Global.Functions.G_DANZNEHN)
            {
                // With G_ROZDEL 2, rows with kspopl '02' are taken when kspopl1 is empty or also
                // '02'.
                if (Global.Functions.G_ROZDEL == 2)
                {
                    pUhrada = " kspopl='02'";
                    pUhrada += " and (len(kspopl1)=0 or kspopl1='02')";
                }
                else
                {
                    // For other G_ROZDEL values, rows match on kspopl equal to the number as a
                    // two-character code. They also match on kspopl '02' with kspopl1 equal to
                    // that number. For example, G_ROZDEL 5 passes "5" to rightJustify with width 2
                    // and fill "0".
                    pUhrada = (string)(" ((kspopl='" + UtilityFunctions.Functions.rightJustify(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)), 2, "0") + "')");
                    pUhrada = pUhrada + " or (kspopl='02' and convert(int,kspopl1)=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + "))";
                }
                // The district condition is added here as well, and UhradyZaObdobie adds it again.
                pUhrada = (string)(pUhrada + (" and " + Global.Functions.G_Okruh));
            }
            else
            {
                pUhrada = (string)("kspopl='" + Global.Functions.G_INDKS[0] + "'");
            }
            return pUhrada;
        }

        /// <summary>
        /// The caller's filter is used as the WHERE clause as given. pdruh chooses which column
        /// SQLEuroOdsekni wraps.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pPodmUhrady", "pdruh" })]
        public static __Usual SumaZaBSP(
          [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x
        )
        {
            int length = (x != null ? x.Length : 0);
            var _localPPodmUhrady = length >= 1 ? x[0] : __Usual._NIL;
            var _localPdruh = length >= 2 ? x[1] : __Usual._NIL;
            string cSql = "";
            VO.SQLSelect oSql;
            __Float pFloat = 0;

            // A missing pdruh sums byty+stavby+pozemky together. A pdruh that is none of the three
            // names leaves cSql empty.
            if (__Usual.__InexactNotEquals(_localPdruh, __Usual._NIL))
            {
                if (__Usual.__InexactEquals(_localPdruh, "BYTY"))
                    cSql = (string)("select " + UtilityFunctions.Functions.SQLEuroOdsekni("byty") + " as suma_bsp from " + Global.Functions.G_DBUHRADY + " where " + _localPPodmUhrady);
                else if (__Usual.__InexactEquals(_localPdruh, "STAVBY"))
                    cSql = (string)("select " + UtilityFunctions.Functions.SQLEuroOdsekni("stavby") + " as suma_bsp from " + Global.Functions.G_DBUHRADY + " where " + _localPPodmUhrady);
                else if (__Usual.__InexactEquals(_localPdruh, "POZEMKY"))
                    cSql = (string)("select " + UtilityFunctions.Functions.SQLEuroOdsekni("pozemky") + " as suma_bsp from " + Global.Functions.G_DBUHRADY + " where " + _localPPodmUhrady);
            }
            else
            {
                cSql = (string)("select " + UtilityFunctions.Functions.SQLEuroOdsekni("byty+stavby+pozemky") + " as suma_bsp from " + Global.Functions.G_DBUHRADY + " where " + _localPPodmUhrady);
            }

            oSql = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            oSql.Execute();
            // When ShowSelError_xide reports a failed select, -1 is returned. Callers add that -1
            // into their totals as an ordinary amount.
            if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual(oSql)))
                return -1;

            // All returned rows are added up, so a select returning several rows still yields one
            // number, and no rows yields 0.
            while (!oSql.EoF)
            {
                pFloat += (__Float)oSql.FIELDGET(FieldNames._suma_bsp);
                oSql.Skip();
            }
            oSql.Close();
            return pFloat;
        }
    }
}
