/*
 * Hands out the next document number for a code, month and year pair kept in the ACIS table, and
 * provides the SQL lookup helpers it uses. ACIS_OBSAD either takes the code apart itself or asks
 * nastavPARACIS for a fixed-layout key. That key is a flag character, a three-character code, a
 * two-character month and a four-character year. It then reuses the lowest row flagged 'F' or
 * inserts a new row after the current maximum. nastavPARACIS reads the flag character through
 * FindSqlValue, and string values going into SQL literals pass through EscapeSql.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns the number right-aligned in a 10-character string, or 11 characters for dd
        /// "ICO". It returns "0" or " " on the early exits and logical false when a statement
        /// fails, so callers receive mixed types.
        /// </summary>
        [ClipperCallingConvention(new string[] { "dd", "mes", "rok" })]
        public static __Usual ACIS_OBSAD(params __Usual[] x)
        {
            // A missing or short argument array leaves the absent parameters as NIL instead of
            // throwing.
            int count = (x != null) ? x.Length : 0;
            var dd = ((count >= 1) ? x[0] : __Usual._NIL);
            var mes = ((count >= 2) ? x[1] : __Usual._NIL);
            var rok = ((count >= 3) ? x[2] : __Usual._NIL);

            try
            {

                __Usual hodn = 0;
                string hodn_pom = "";
                string text = "";
                string sdd = "";
                string P2 = "";
                string P3 = "";
                string P4 = "";

                // An omitted month or year becomes two spaces, and the finally block writes these
                // defaults back into the caller's array.
                if (__Usual.__InexactEquals(mes, __Usual._NIL))
                {
                    mes = "  ";
                }
                if (__Usual.__InexactEquals(rok, __Usual._NIL))
                {
                    rok = "  ";
                }
                // Without a code nothing is allocated, and the procedure name and message go to
                // OZT.
                if (__Usual.__InexactEquals(dd, __Usual._NIL))
                {
                    __Usual[] aErr = { "ACIS_OBSAD", "Nezadaný DD v ACIS_OBSAD" };
                    OZT(aErr);
                    return "0";
                }

                if (__Usual.__InexactEquals(dd, "TO"))
                {
                    // "TO" keys are numbered per month only: the year is forced to a single space
                    // and nastavPARACIS is not consulted.
                    sdd = "S";
                    P2 = "TO";
                    P3 = (string)mes;
                    P4 = " ";
                }
                else if (__Usual.__InexactEquals(dd, "PV"))
                {
                    sdd = "S";
                    P2 = "PV";
                    P3 = (string)mes;
                    P4 = (string)rok;

                }
                else
                {
                    // The key is split by position, as 1 flag, 2-4 code, 5-6 month and 7-10 year.
                    // For example "MID1032024" gives sdd "M", P2 "ID1", P3 "03" and P4 "2024".
                    __Usual[] arr = { dd, mes, rok };
                    text = (string)nastavPARACIS(arr);
                    sdd = Left(text, 1);
                    __Usual[] aP2 = { (string)text, (long)2, (long)3 };
                    P2 = SubStr(aP2);
                    __Usual[] aP3 = { (string)text, (long)5, (long)2 };
                    P3 = SubStr(aP3);
                    __Usual[] aP4 = { (string)text, (long)7, (long)4 };
                    P4 = SubStr(aP4);
                }
                // Flag "N" means the code takes no numbering, so the method returns a blank
                // without touching the table.
                if (sdd == "N")
                {
                    return " ";
                }
                // Rows flagged 'F' for this key are taken first, lowest DOKLAD first, before any
                // new number is created.
                var sSQLcmd = "Select * from " + Global.Functions.SQL_UCTZDROJ + ".dbo.ACIS where DD='" + EscapeSql(P2) + "' and mes='" + EscapeSql(P3) + "' and rok='" + EscapeSql(P4) + "' AND PRIZNAK='F' ORDER BY DOKLAD";
                VO.SQLSelect sqlPOM = new SQLSelect(sSQLcmd, Global.Functions.oSpojenie1);

                sqlPOM.Execute();
                // A non-NIL Status is treated as a failed query. The error info goes to ShowError,
                // the procedure name and SQL text go to OZT, and a blank is returned.
                if (__Usual.__InexactNotEquals(sqlPOM.Status, __Usual._NIL))
                {
                    __Usual[] m000 = { sqlPOM.ErrInfo };
                    ShowError(m000);
                    __Usual[] m001 = { "ACIS_OBSAD", sSQLcmd };
                    OZT(m001);
                    return " ";
                }
                // A result not positioned at BoF is taken to hold at least one row, so the first
                // row's DOKLAD is claimed.
                if (!sqlPOM.BoF)
                {
                    hodn = sqlPOM.FIELDGET(ControlSymbols._doklad);
                    sqlPOM.Close();
                    // Only the single claimed DOKLAD is re-flagged 'U', so a later call will not
                    // hand it out again.
                    sSQLcmd = "UPDATE " + Global.Functions.SQL_UCTZDROJ + ".dbo.ACIS SET PRIZNAK='U' WHERE DD='" + EscapeSql(P2) + "' and MES='" + EscapeSql(P3) + "' and ROK='" + EscapeSql(P4) + "' and DOKLAD=" + Str(hodn);
                    // If the late-bound StmtExec on oShellOkno reports failure, a Rollback is sent
                    // on the same object and false is returned.
                    if (!Send(Global.Functions.oShellOkno, "StmtExec", sSQLcmd))
                    {
                        Send(Global.Functions.oShellOkno, "Rollback");
                        return false;
                    }
                }
                else
                {
                    // With no reusable row, every row of the key is read regardless of flag, to
                    // find the current highest DOKLAD.
                    sSQLcmd = "Select * from " + Global.Functions.SQL_UCTZDROJ + ".dbo.ACIS where DD='" + EscapeSql(P2) + "' and MES='" + EscapeSql(P3) + "' and ROK='" + EscapeSql(P4) + "' ORDER BY DOKLAD";
                    VO.SQLSelect sqlUP = new SQLSelect(sSQLcmd, Global.Functions.oSpojenie1);
                    sqlUP.Execute();
                    if (__Usual.__InexactNotEquals(sqlUP.Status, __Usual._NIL))
                    {
                        __Usual[] m002 = { sqlUP.ErrInfo };
                        ShowError(m002);
                        __Usual[] m003 = { "ACIS_OBSAD", sSQLcmd };
                        OZT(m003);
                        return " ";
                    }
                    if (!sqlUP.BoF)
                    {
                        // Rows are ordered by DOKLAD, so the last row holds the maximum and the
                        // new number is one above it.
                        sqlUP.GoBottom();
                        hodn = sqlUP.FIELDGET(ControlSymbols._doklad) + 1;
                    }
                    else
                    {
                        // For an empty key the starting number depends on the flag. Flags "S" and
                        // "I" always start at 1.
                        if (Instr(sdd, "SI"))
                        {
                            hodn = 1;
                        }
                        else
                        {
                            if (!Empty(P3))
                            {
                                // The first number embeds the year and month. P4 "2024" and P3
                                // "03" give "2" + "4" + "03" + "001", so Val returns 2403001.
                                hodn = Val(Left(P4, 1) + Right(P4, 1) + P3 + "001");
                            }
                            else
                            {
                                hodn = 1;
                            }
                        }
                    }
                    sqlUP.Close();
                    // The new number is stored immediately with flag 'U', so it counts toward the
                    // maximum on the next call.
                    if (!Send(Global.Functions.oShellOkno, "StmtExec", "INSERT INTO " + Global.Functions.SQL_UCTZDROJ + ".dbo.ACIS VALUES ('" + EscapeSql(P2) + "','" + EscapeSql(P3) + "','" + EscapeSql(P4) + "'," + Str(hodn) + ",'U')"))
                    {
                        Send(Global.Functions.oShellOkno, "Rollback");
                        return false;
                    }
                }
                // The width is 10, or 11 for "ICO" keys.
                var k1 = 10;
                if (__Usual.__InexactEquals(dd, "ICO")) k1 = 11;
                __Usual[] n1 = { hodn };
                __Usual[] n2 = { hodn };
                // Leading spaces right-align the number: 57 in width 10 becomes eight spaces and
                // "57". The checked uint subtraction throws OverflowException if the number has
                // more digits than k1.
                hodn_pom = Space(checked((uint)k1 - Len(AllTrim(Str(n1))))) + AllTrim(Str(n2));
                return hodn_pom;
            }
            finally
            {
                // Copies mes and rok back to the caller's array, passed-by-reference style,
                // including the two-space defaults set above.
                if (count >= 2)
                {
                    x[1] = mes;
                    if (count >= 3)
                    {
                        x[2] = rok;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the key string that ACIS_OBSAD cuts apart. When FindSqlValue returns "M" the
        /// month is kept in positions 5-6; otherwise those positions are blank. A code matching no
        /// branch yields an empty string.
        /// </summary>
        [ClipperCallingConvention(new string[] { "dd", "mes", "rok" })]
        public static __Usual nastavPARACIS(params __Usual[] x)
        {
            int count = (x != null) ? x.Length : 0;
            __Usual dd = (count >= 1) ? x[0] : __Usual._NIL;
            var mes = (count >= 2) ? x[1] : __Usual._NIL;
            var rok = (count >= 3) ? x[2] : __Usual._NIL;
            string vysl = "";
            string tr = "";
            uint k = 0;
            string ipodm = "";
            // Because this is set here, the FO branch below reads k = 2 unless the code ends in P
            // or Z.
            Global.Functions.F_ACISFO23 = "2";

            // For "ID" codes the flag is looked up by the full code and year. With flag "M", dd
            // "ID1", mes "03" and rok "2024`" the key becomes "MID1032024".
            if ((Left((string)dd, 2) == "ID"))
            {
                k = 3;
                ipodm = (string)("DD='" + EscapeSql(dd) + "' and ROK='" + EscapeSql(rok) + "'");
                tr = (string)FindSqlValue("DD", "ACIS", ipodm);
                if (tr == "M")
                {
                    vysl = (string)("M" + dd + mes + rok);
                }
                else
                {
                    vysl = (string)(tr + dd + "  " + rok);
                }
            }
            else
            {
                // The "IC" key is fixed: flag "I", code "ICO" and blank month and year, so
                // numbering for it is not split by period.
                if (__Usual.__InexactEquals(dd, "IC"))
                {
                    vysl = "IICO      ";
                }
                else
                {
                    // "TO" and "SPV" return only the flag "S", with no code, month or year
                    // appended.
                    if (__Usual.__InexactEquals(dd, "TO"))
                    {
                        vysl = "S";
                    }
                    else
                    {
                        if (__Usual.__InexactEquals(dd, "SPV"))
                        {
                            vysl = "S";
                        }
                        else
                        {
                            // Other "I" codes are grouped by their first two letters, padded with
                            // one space to fill the three-character code field.
                            if (Left((string)dd, 1) == "I")
                            {
                                tr = (string)FindSqlValue("DD", "ACIS", "rok='" + EscapeSql(rok) + "' and Left(DD,2)='" + EscapeSql(Left((string)dd, 2)) + "'");
                                if (tr == "M")
                                {
                                    vysl = (string)("M" + Left((string)dd, 2) + " " + mes + rok);
                                }
                                else
                                {
                                    vysl = (string)(tr + Left((string)dd, 2) + "   " + rok);
                                }
                            }
                            else
                            {
                                // "PI", "RE" and "PL" are fixed to flag "S" plus the year with a
                                // blank month. "RE" also gets a blank code field.
                                switch (Left((string)dd, 2))
                                {
                                    case "PI":
                                        vysl = (string)("SPI   " + rok);
                                        break;
                                    case "RE":
                                        vysl = (string)("S     " + rok);
                                        break;
                                    case "PL":
                                        vysl = (string)("SPL   " + rok);
                                        break;
                                    default:
                                        {
                                            // Remaining "P" codes look up the flag by exact code
                                            // and year, like the "ID" branch.
                                            if (Left((string)dd, 1) == "P")
                                            {
                                                tr = (string)FindSqlValue("DD", "ACIS", "rok='" + EscapeSql(rok) + "' and DD='" + EscapeSql(dd) + "'");
                                                if (tr == "M")
                                                {
                                                    vysl = (string)("M" + dd + mes + rok);
                                                }
                                                else
                                                {
                                                    vysl = (string)(tr + dd + "  " + rok);
                                                }
                                            }
                                            else
                                            {
                                                switch (Left((string)dd, 2))
                                                {
                                                    case "FO":
                                                        {
                                                            // Instr tests whether the last character is P or Z.
                                                            // Those codes match on three leading characters, and
                                                            // the others match on two.
                                                            if (Instr(Right((string)dd, 1), "PZ"))
                                                            {
                                                                k = 3;
                                                            }
                                                            else
                                                            {
                                                                k = (uint)Val(Global.Functions.F_ACISFO23);
                                                            }
                                                            // The LEFT(DD,k) condition groups all codes sharing
                                                            // the first k characters. A single space pads a
                                                            // two-character prefix to the three-character code
                                                            // field.
                                                            ipodm = (string)("Left(DD," + Str(k, 1, 0) + ")='" + EscapeSql(Left((string)dd, k)) + "' and ROK='" + EscapeSql(rok) + "'");
                                                            tr = (string)FindSqlValue("DD", "ACIS", ipodm);
                                                            if (tr == "M")
                                                            {
                                                                vysl = (string)("M" + Left((string)dd, k) + (k == 2 ? " " : "") + mes + rok);
                                                            }
                                                            else
                                                            {
                                                                vysl = (string)(tr + Left((string)dd, k) + (k == 2 ? " " : "") + "  " + rok);
                                                            }
                                                        }
                                                        break;
                                                    case "FD":
                                                        {
                                                            // FD codes ending in Z use a three-character prefix;
                                                            // all others use two.
                                                            if ((Right((string)dd, 1) == "Z"))
                                                            {
                                                                k = 3;
                                                            }
                                                            else
                                                            {
                                                                k = 2;
                                                            }
                                                            ipodm = (string)("Left(DD," + Str(k, 1, 0) + ")='" + EscapeSql(Left((string)dd, k)) + "' and ROK='" + EscapeSql(rok) + "'");
                                                            tr = (string)FindSqlValue("DD", "ACIS", ipodm);
                                                            if (tr == "M")
                                                            {
                                                                vysl = (string)("M" + Left((string)dd, k) + (k == 2 ? " " : "") + mes + rok);
                                                            }
                                                            else
                                                            {
                                                                vysl = (string)(tr + Left((string)dd, k) + (k == 2 ? " " : "") + "  " + rok);
                                                            }
                                                        }
                                                        break;
                                                    default:
                                                        // "B" codes use the exact-code lookup. Any other
                                                        // code leaves vysl empty.
                                                        if (Left((string)dd, 1) == "B")
                                                        {
                                                            tr = (string)FindSqlValue("DD", "ACIS", "rok='" + EscapeSql(rok) + "' and DD='" + EscapeSql(dd) + "'");
                                                            if (tr == "M")
                                                            {
                                                                vysl = (string)("M" + dd + mes + rok);
                                                            }
                                                            else
                                                            {
                                                                vysl = (string)(tr + dd + "  " + rok);
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            return vysl;
        }

        /// <summary>
        /// Reads one value from table tab, column stlpec, where condition podmienka, as a string.
        /// It returns " " when no row matches and "" when ShowSelError_xide reports an error.
        /// Column and condition are inserted verbatim, so callers must escape any literals inside
        /// them.
        /// </summary>
        [ClipperCallingConvention(new string[] { "tab", "stlpec", "podmienka" })]
        public static __Usual FindSqlValue(params __Usual[] x)
        {
            int count = (x != null) ? x.Length : 0;
            var tab = (count >= 1) ? x[0] : __Usual._NIL;
            var stlpec = (count >= 2) ? x[1] : __Usual._NIL;
            var podmienka = (count >= 3) ? x[2] : __Usual._NIL;

            try
            {
                string hodnsql = "";
                uint i;

                // A name without "dbo" is qualified with the SQL_UCTZDROJ database. For example
                // "DD" becomes SQL_UCTZDROJ + ".dbo.DD".
                i = At("dbo", (string)tab);
                if (i == 0)
                {
                    tab = Global.Functions.SQL_UCTZDROJ + ".dbo." + tab;
                }
                // In T-SQL "hodn=" aliases the selected column, so the value arrives under a fixed
                // column name.
                VO.SQLSelect sqlPOM = new VO.SQLSelect("Select hodn=" + stlpec + " from " + tab + " where " + podmienka, Global.Functions.oSpojenie1);
                sqlPOM.Execute();
                if (!ShowSelError_xide(false, false, sqlPOM))
                {
                    return "";
                }

                // The result counts as empty only when both BoF and EoF are set.
                if ((bool)sqlPOM.BoF && (bool)sqlPOM.EoF)
                {
                    hodnsql = " ";
                }
                else
                {
                    // Character values are returned as they are; any other type is converted with
                    // Str.
                    if (ValType(sqlPOM.FIELDGET(ControlSymbols.ResultValue)) == "C")
                    {
                        hodnsql = (string)sqlPOM.FIELDGET(ControlSymbols.ResultValue);
                    }
                    else
                    {
                        hodnsql = Str(sqlPOM.FIELDGET(ControlSymbols.ResultValue));
                    }
                }
                sqlPOM.Close();
                return hodnsql;
            }
            finally
            {
                // Writes the possibly qualified table name back into the caller's array.
                if (count >= 1)
                {
                    x[0] = tab;
                }
            }
        }
        /// <summary>
        /// Ignores its arguments and returns whatever ZistiTimeStamp yields.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual Pridel_ID(params __Usual[] args)
        {
            var cas = ZistiTimeStamp();
            return cas;

        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a T-SQL '...' literal; null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Applies the same quote doubling to a string usual; values of any other type pass through
        /// untouched.
        /// </summary>
        private static __Usual EscapeSql(__Usual value)
        {
            if (!IsString(value))
            {
                return value;
            }
            string text = (string)value;
            return text == null ? value : (__Usual)text.Replace("'", "''");
        }
    }
}
