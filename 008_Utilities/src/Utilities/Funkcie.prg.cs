/*
 * Two functions turn their arguments into a single SQL INSERT string and run it: zapTRANS_HL
 * writes one header row into a TRANS_HL table and zapisPOL writes one line row into a TRANS_DC
 * table. Each picks its table name from part of one argument. Each builds positional VALUES with
 * no column list, so the order of values must match the table's column order. Both hand the text
 * to StmtExec on Global.Functions.oShellOkno. Neither begins nor commits a transaction; on failure
 * each only sends Rollback and returns false. String values go through SqlQuote and table names
 * through SqlName, both defined at the end.
 */
using XSharp;

namespace Utilities {
    public static partial class Functions {
        /// <summary>
        /// Inserts one header row into SQL_UCTZDROJ.dbo.[TRANS_HL + first four characters of
        /// OBDOBIEp] and returns true, or false if a required argument is NIL or the statement
        /// fails. OBDOBIEp, IDp, DDp and OKRUHp are required, in that order. OBDOBIEp is checked
        /// first because its first four characters form the table name. IDp is written twice, as
        /// the first value and as the last. The amount is fixed to a width of 14 with 2 decimals,
        /// the currency to 'EUR', and the state to 'N'. Nothing is shown to the user when the
        /// statement fails.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "IDp", "OBDOBIEp", "OKRUHp", "DDp", "POPIShl", "TYPhl", "DUDPHp", "EVChl", "SUMAhl", "OPERATOR", "MENOhl", "ICOhl", "DATDOKhl" })]
        public static __Usual zapTRANS_HL(params __Usual[] x) {
            // Arguments the caller leaves out become NIL, so the NIL checks below also catch
            // omitted trailing arguments.
            int Argcount = x == null ? 0 : x.Length;
            __Usual IDp = (( Argcount > 0 ) ? x[0] : __Usual._NIL);
            __Usual OBDOBIEp = (( Argcount > 1 ) ? x[1] : __Usual._NIL);
            __Usual OKRUHp = (( Argcount > 2 ) ? x[2] : __Usual._NIL);
            __Usual DDp = (( Argcount > 3 ) ? x[3] : __Usual._NIL);
            __Usual POPIShl = (( Argcount > 4 ) ? x[4] : __Usual._NIL);
            __Usual TYPhl = (( Argcount > 5 ) ? x[5] : __Usual._NIL);
            __Usual DUDPHp = (( Argcount > 6 ) ? x[6] : __Usual._NIL);
            __Usual EVChl = (( Argcount > 7 ) ? x[7] : __Usual._NIL);
            __Usual SUMAhl = (( Argcount > 8 ) ? x[8] : __Usual._NIL);
            __Usual OPERATOR = (( Argcount > 9 ) ? x[9] : __Usual._NIL);
            __Usual MENOhl = (( Argcount > 10 ) ? x[10] : __Usual._NIL);
            __Usual ICOhl = (( Argcount > 11 ) ? x[11] : __Usual._NIL);
            __Usual DATDOKhl = (( Argcount > 12 ) ? x[12] : __Usual._NIL);
            // Zapisuje H
            string cINSERT= "";
            string cZdrojSkratka="";
            string cStav = "N";
            string cSYMVS=" ";
            string cBudID="PT ";
            string cODPAR = "";
            string cTYPDOKL=" ";
            string cSYMKS=" ";
            string cSYMSS=" ";
            string cDruhDPh = "0308 ";
            string cSposoUhr=" ";
            string cMENODPOS =" ";
            // cSYMVS repeats EVChl and cTYPDOKL repeats DATDOKhl, so each of those values appears
            // twice in the row.
            cSYMVS=(string) EVChl;
            cODPAR ="P";
            cTYPDOKL=(string) DATDOKhl;
            if ( __Usual.__InexactEquals(OBDOBIEp, __Usual._NIL) ) {
                OZT(new __Usual[] {"zapTRANS_HL", "Nie je zadané obdobie"});
                return (__Usual)false;
            }
            // For an OBDOBIEp such as "ABCD01", the suffix is "ABCD" and the target table is
            // [TRANS_HLABCD].
            cZdrojSkratka = XSharp.Core.Functions.Left( (string) OBDOBIEp, 4u);
            if ( __Usual.__InexactEquals(IDp, __Usual._NIL) ) {
                OZT(new __Usual[] {"zapTRANS_HL", "Nie je zadané ID"});
                return (__Usual)false;
            }
            if ( __Usual.__InexactEquals(DDp, __Usual._NIL) ) {
                OZT(new __Usual[] {"zapTRANS_HL", "Nie je zadaný  DD"});
                return (__Usual)false;
            }
            if ( __Usual.__InexactEquals(OKRUHp, __Usual._NIL) ) {
                OZT(new __Usual[] {"zapTRANS_HL", "Nie je zadaný  OKRUH"});
                return (__Usual)false;
            }
            // Strings are embedded with their single quotes doubled by SqlQuote. Non-string values
            // pass through unchanged and are concatenated as they are.
            cINSERT = (string)((__Usual)("INSERT INTO " + Global.Functions.SQL_UCTZDROJ + ".dbo." + SqlName("TRANS_HL" +  cZdrojSkratka) + " VALUES ('") + SqlQuote(IDp) + "','" + SqlQuote(DDp) + "','" + SqlQuote(OKRUHp) + "','" + SqlQuote(EVChl) + "',");
            // Str gives a width-14, 2-decimal string. For example, 1234.5 becomes "
            // 1234.50". StrTran turns any comma into a dot, so the SQL literal keeps a dot decimal
            // separator even if the runtime formats with a comma. The literal 0 and 'EUR' that
            // follow fill the next two columns.
            cINSERT = cINSERT + XSharp.RT.Functions.StrTran( XSharp.RT.Functions.Str( SUMAhl, 14, 2 ), ",", "." ) + ",0,'EUR','";
            // The description is cut to 80 characters and the name to 40, so longer input is
            // silently truncated rather than rejected by the table.
            cINSERT = (string)((__Usual)cINSERT + SqlQuote(DATDOKhl) + "','" + SqlQuote(XSharp.RT.Functions.SubStr( POPIShl, 1, 80 )) + "','" +
                            SqlQuote(XSharp.Core.Functions.Left((string) MENOhl, 40u)) + "','" + SqlQuote(ICOhl) + "','" + cStav + "','" + SqlQuote(OBDOBIEp) + "','");
            cINSERT = (string)((__Usual)cINSERT + SqlQuote(TYPhl) + "','" + SqlQuote(cSYMVS) + "','" + cSYMKS + "','" + cSYMSS + "','" + SqlQuote(OPERATOR) + "','" + cDruhDPh + "','" + cSposoUhr + "','");
            // The tail writes cODPAR, a literal 'P', a single space, and IDp again. Its position
            // must stay last to match the column order.
            cINSERT = (string)((__Usual)(cINSERT + cBudID + "','" + cMENODPOS + "','" + SqlQuote(cTYPDOKL) + "','" + cODPAR + "','P',' ','") + SqlQuote(IDp) + "')");
            // StmtExec is sent late-bound on the shell object. When it reports failure, Rollback
            // is sent and false is returned.
            if ( ! XSharp.RT.Functions.__InternalSend( new __Usual((object) Global.Functions.oShellOkno), "StmtExec", new __Usual[] {cINSERT} ) ) {
                XSharp.RT.Functions.__InternalSend( new __Usual((object) Global.Functions.oShellOkno), "Rollback", new __Usual[0] );
                return (__Usual)false;
            }
            return (__Usual)true;
        }

        /// <summary>
        /// Inserts one line row into SQL_UCTZDROJ.dbo.[TRANS_DC + last four characters of DATUMp]
        /// and returns true or false. IDp, EVCp, DATUMp, SUMAp and IDdcp are required. Other NIL
        /// arguments get defaults, mostly blank strings, a zero amount of 2 decimals, and an order
        /// of 0. The finally block copies those defaulted values back into the argument array, even
        /// when the function returns early. A failed statement shows a message, sends Rollback and
        /// returns false.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "OKRUHp", "IDp", "EVCp", "DATUMp", "HSMDp", "UMDp", "HSDALp", "UDALp", "SUMAp", "VALUTAp", "MENAp", "POPISp", "STAVp", "PORADIEp", "VARSYMdcp", "KONSYMdcp", "ICOdcp", "MENOdcp", "IDPARp", "PARcop", "IDdcp", "VYPp", "TYPDPHp", "AKCIAdcp", "APREDKp", "SUMA_ZRET", "bezkomit" })]
        public static __Usual zapisPOL(params __Usual[] x) {
            int Argcount = x == null ? 0 : x.Length;
            __Usual OKRUHp = (( Argcount > 0 ) ? x[0] : __Usual._NIL);
            __Usual IDp = (( Argcount > 1 ) ? x[1] : __Usual._NIL);
            __Usual EVCp = (( Argcount > 2 ) ? x[2] : __Usual._NIL);
            __Usual DATUMp = (( Argcount > 3 ) ? x[3] : __Usual._NIL);
            __Usual HSMDp = (( Argcount > 4 ) ? x[4] : __Usual._NIL);
            __Usual UMDp = (( Argcount > 5 ) ? x[5] : __Usual._NIL);
            __Usual HSDALp = (( Argcount > 6 ) ? x[6] : __Usual._NIL);
            __Usual UDALp = (( Argcount > 7 ) ? x[7] : __Usual._NIL);
            __Usual SUMAp = (( Argcount > 8 ) ? x[8] : __Usual._NIL);
            __Usual VALUTAp = (( Argcount > 9 ) ? x[9] : __Usual._NIL);
            __Usual MENAp = (( Argcount > 10 ) ? x[10] : __Usual._NIL);
            __Usual POPISp = (( Argcount > 11 ) ? x[11] : __Usual._NIL);
            __Usual STAVp = (( Argcount > 12 ) ? x[12] : __Usual._NIL);
            __Usual PORADIEp = (( Argcount > 13 ) ? x[13] : __Usual._NIL);
            __Usual VARSYMdcp = (( Argcount > 14 ) ? x[14] : __Usual._NIL);
            __Usual KONSYMdcp = (( Argcount > 15 ) ? x[15] : __Usual._NIL);
            __Usual ICOdcp = (( Argcount > 16 ) ? x[16] : __Usual._NIL);
            __Usual MENOdcp = (( Argcount > 17 ) ? x[17] : __Usual._NIL);
            __Usual IDPARp = (( Argcount > 18 ) ? x[18] : __Usual._NIL);
            __Usual PARcop = (( Argcount > 19 ) ? x[19] : __Usual._NIL);
            __Usual IDdcp = (( Argcount > 20 ) ? x[20] : __Usual._NIL);
            __Usual VYPp = (( Argcount > 21 ) ? x[21] : __Usual._NIL);
            __Usual TYPDPHp = (( Argcount > 22 ) ? x[22] : __Usual._NIL);
            __Usual AKCIAdcp = (( Argcount > 23 ) ? x[23] : __Usual._NIL);
            __Usual APREDKp = (( Argcount > 24 ) ? x[24] : __Usual._NIL);
            __Usual SUMA_ZRET = (( Argcount > 25 ) ? x[25] : __Usual._NIL);
            __Usual bezkomit = (( Argcount > 26 ) ? x[26] : __Usual._NIL);
            string cINSERT;
            string cSUMA;
            string cVALUTA;
            try {
                cINSERT = "";
                cSUMA = "";
                cVALUTA = "";
                if ( __Usual.__InexactEquals(IDp, __Usual._NIL) ) {
                    OZT(new __Usual[] {"Chyba", "Nevyplnené ID HL"});
                    return (__Usual)false;
                }
                if ( __Usual.__InexactEquals(EVCp, __Usual._NIL) ) {
                    OZT(new __Usual[] {"Chyba", "Nevyplnené EVC"});
                    return (__Usual)false;
                }
                if ( __Usual.__InexactEquals(DATUMp, __Usual._NIL) ) {
                    OZT(new __Usual[] {"Chyba", "Nevyplnené DATUM DC"});
                    return (__Usual)false;
                }
                // Optional text arguments default to blank strings of fixed length rather than
                // empty strings. The inserted literal then holds at least one space, e.g. ' '.
                if ( __Usual.__InexactEquals(HSMDp, __Usual._NIL) ) {
                    HSMDp = " ";
                }
                if ( __Usual.__InexactEquals(UMDp, __Usual._NIL) ) {
                    UMDp = " ";
                }
                if ( __Usual.__InexactEquals(HSDALp, __Usual._NIL) ) {
                    HSDALp = " ";
                }
                if ( __Usual.__InexactEquals(UDALp, __Usual._NIL) ) {
                    UDALp = " ";
                }
                if ( __Usual.__InexactEquals(SUMAp, __Usual._NIL) ) {
                    OZT(new __Usual[] {"Chyba", "Nevyplnena SUMA"});
                    return (__Usual)false;
                }
                if ( __Usual.__InexactEquals(VALUTAp, __Usual._NIL) ) {
                    // The default is a zero float with 2 decimals, so it formats like any other
                    // amount, e.g. "          0.00".
                    VALUTAp = new __Float(0d, 0, 2);
                }
                if ( __Usual.__InexactEquals(MENAp, __Usual._NIL) ) {
                    MENAp = " ";
                }
                if ( __Usual.__InexactEquals(POPISp, __Usual._NIL) ) {
                    POPISp = " ";
                }
                if ( __Usual.__InexactEquals(STAVp, __Usual._NIL) ) {
                    // The default state is "V" padded with spaces to five characters.
                    STAVp = "V    ";
                }
                if ( __Usual.__InexactEquals(PORADIEp, __Usual._NIL) ) {
                    // An order of 0 is later formatted by Str with width 4, giving "   0".
                    PORADIEp = 0;
                }
                if ( __Usual.__InexactEquals(VARSYMdcp, __Usual._NIL) ) {
                    VARSYMdcp = " ";
                }
                if ( __Usual.__InexactEquals(KONSYMdcp, __Usual._NIL) ) {
                    KONSYMdcp = " ";
                }
                if ( __Usual.__InexactEquals(ICOdcp, __Usual._NIL) ) {
                    ICOdcp = " ";
                }
                if ( __Usual.__InexactEquals(MENOdcp, __Usual._NIL) ) {
                    MENOdcp = " ";
                }
                if ( __Usual.__InexactEquals(IDPARp, __Usual._NIL) ) {
                    IDPARp = " ";
                }
                if ( __Usual.__InexactEquals(PARcop, __Usual._NIL) ) {
                    PARcop = " ";
                }
                if ( __Usual.__InexactEquals(IDdcp, __Usual._NIL) ) {
                    OZT(new __Usual[] {"Chyba", "Nevyplnené ID DC"});
                    return (__Usual)false;
                }
                if ( __Usual.__InexactEquals(VYPp, __Usual._NIL) ) {
                    VYPp = "  ";
                }
                if ( __Usual.__InexactEquals(TYPDPHp, __Usual._NIL) ) {
                    TYPDPHp = "    ";
                }
                if ( __Usual.__InexactEquals(AKCIAdcp, __Usual._NIL) ) {
                    AKCIAdcp = "           ";
                }
                if ( __Usual.__InexactEquals(APREDKp, __Usual._NIL) ) {
                    APREDKp = "           ";
                }
                // A negative amount above -1, e.g. -0.5, is formatted by Str without width and
                // decimals, so the runtime default formatting applies. Every other amount, e.g.
                // 12.3, becomes the width-14, 2-decimal string "         12.30".
                if ( ( SUMAp < 0 ) && ( XSharp.RT.Functions.Abs(SUMAp) < 1 ) ) {
                    cSUMA = XSharp.RT.Functions.Str(SUMAp);
                } else {
                    cSUMA = XSharp.RT.Functions.Str(SUMAp, 14, 2);
                }
                // VALUTAp follows the same rule as SUMAp. Because of its 2-decimal default, an
                // omitted value takes the fixed-width branch.
                if ( ( VALUTAp < 0 ) && ( XSharp.RT.Functions.Abs(VALUTAp) < 1 ) ) {
                    cVALUTA = XSharp.RT.Functions.Str(VALUTAp);
                } else {
                    cVALUTA = XSharp.RT.Functions.Str(VALUTAp, 14, 2);
                }
                // The table suffix is the last four characters of DATUMp after casting to string.
                // A DATUMp ending in "ABCD" writes to [TRANS_DCABCD]. The amount is inserted
                // unquoted, with any comma changed to a dot.
                __Usual uINSERT = (__Usual)("INSERT INTO " + Global.Functions.SQL_UCTZDROJ + ".dbo." + SqlName("TRANS_DC" + XSharp.Core.Functions.Right((string) DATUMp, 4u)) + " VALUES ('") + SqlQuote(IDp) + "','" + SqlQuote(EVCp) + "','" + SqlQuote(DATUMp) + "','" + SqlQuote(HSMDp) + "','" + SqlQuote(UMDp) + "','" + SqlQuote(HSDALp) + "','" + SqlQuote(UDALp) + "'," + XSharp.RT.Functions.StrTran(cSUMA, ",", ".") + ",";
                uINSERT = uINSERT + XSharp.RT.Functions.StrTran(cVALUTA, ",", ".") + ",'" + SqlQuote(MENAp) + "','" + SqlQuote(XSharp.Core.Functions.Left((string) POPISp, 60u)) + "','" + SqlQuote(STAVp) + "',";
                // Variable and constant symbols are cut to 10 characters, the ICO-type fields to
                // 11, and the name to 40. The closing "' ',''" fills the last two columns with a
                // space and an empty string.
                cINSERT = (string)(uINSERT + XSharp.RT.Functions.Str(PORADIEp, 4, 0) + ",'" +
                                SqlQuote(XSharp.Core.Functions.Left((string) VARSYMdcp, 10u)) + "','" + SqlQuote(XSharp.Core.Functions.Left((string) KONSYMdcp, 10u)) + "','" + SqlQuote(XSharp.Core.Functions.Left((string) ICOdcp, 11u)) + "','" + SqlQuote(XSharp.Core.Functions.Left((string) MENOdcp, 40u)) + "','" + SqlQuote(IDPARp) + "','" + SqlQuote(PARcop) + "','" +
                                SqlQuote(IDdcp) + "','" + SqlQuote(VYPp) + "','" + SqlQuote(TYPDPHp) + "','" + SqlQuote(XSharp.Core.Functions.Left((string) AKCIAdcp, 11u)) + "',' ','')");
                // Unlike zapTRANS_HL, a failed StmtExec here calls OZT with a message before
                // sending Rollback.
                if ( ! XSharp.RT.Functions.__InternalSend( new __Usual((object) Global.Functions.oShellOkno), "StmtExec", new __Usual[] {cINSERT} ) ) {
                    OZT(new __Usual[] {"Upozornenie", "Zápis DO TRANS_DC sa nevykonal"});
                    XSharp.RT.Functions.__InternalSend( new __Usual((object) Global.Functions.oShellOkno), "Rollback", new __Usual[0] );
                    return (__Usual)false;
                }
            }
            finally {
                // Each defaulted argument is written back into x only when the caller supplied
                // that position, which the Argcount guard checks before indexing. A caller holding
                // the same array, e.g. one passing six arguments with a NIL at index 4, then finds
                // " " there. Required arguments are not written back.
                if (Argcount >= 5) { x[4] = HSMDp; }
                if (Argcount >= 6) { x[5] = UMDp; }
                if (Argcount >= 7) { x[6] = HSDALp; }
                if (Argcount >= 8) { x[7] = UDALp; }
                if (Argcount >= 10) { x[9] = VALUTAp; }
                if (Argcount >= 11) { x[10] = MENAp; }
                if (Argcount >= 12) { x[11] = POPISp; }
                if (Argcount >= 13) { x[12] = STAVp; }
                if (Argcount >= 14) { x[13] = PORADIEp; }
                if (Argcount >= 15) { x[14] = VARSYMdcp; }
                if (Argcount >= 16) { x[15] = KONSYMdcp; }
                if (Argcount >= 17) { x[16] = ICOdcp; }
                if (Argcount >= 18) { x[17] = MENOdcp; }
                if (Argcount >= 19) { x[18] = IDPARp; }
                if (Argcount >= 20) { x[19] = PARcop; }
                if (Argcount >= 22) { x[21] = VYPp; }
                if (Argcount >= 23) { x[22] = TYPDPHp; }
                if (Argcount >= 24) { x[23] = AKCIAdcp; }
                if (Argcount >= 25) { x[24] = APREDKp; }
            }
            return (__Usual)true;
        }

        /// <summary>
        /// Only string values are escaped. Numbers, dates and other types come back unchanged and
        /// are concatenated into the SQL as the runtime converts them.
        /// </summary>
        private static __Usual SqlQuote(__Usual value) {
            if (XSharp.RT.Functions.IsString(value)) {
                return SqlQuote((string) value);
            }
            return value;
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil inside a quoted literal. A null
        /// string is returned as null.
        /// </summary>
        private static string SqlQuote(string value) {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any closing bracket, so "ab]c" becomes "[ab]]c]".
        /// A null name yields "[]".
        /// </summary>
        private static string SqlName(string name) {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }
    }
}
