/*
 * Builds and runs SQL INSERT statements that add one row to the PREDPISY table or one row to the
 * POLOZKY table, both in the database named by Global.Functions.SQL_UCTZDROJ. Each public function
 * unpacks positional Clipper-style arguments, where any argument not passed becomes NIL. It
 * splices in text values, escaped by doubling single quotes, and numbers, formatted by Str with
 * commas turned into dots. It then sends the statement by name to Global.Functions.oShellOkno as
 * StmtExec. If that call fails, it sends Rollback to the same object and returns false; neither
 * function begins or commits a transaction itself.
 */
using System.Linq;
using XSharp;
#pragma warning disable 1591

namespace Utilities
{
	public static partial class Functions
	{
		/// <summary>
		/// Arguments are matched purely by position in this name list, so callers must pass them in
		/// exactly this order.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "IDp", "TYPp", "DDp", "STAVUHRp", "EVCp", "OBJEDp", "AKCIAp", "VARSYMp", "KONSYMp", "DAT_VYSp", "DAT_SPLp", "DAT_PLNp", "TEXTFAp", "POZNFAp", "PODNIKp", "ICOp", "FUp", "SK_TOTp", "UHRADENEp", "KUHRADEp", "BKODp", "BANKAp", "BUCETp", "SPESYMp", "TEFAp", "HSp", "DOKUHRp", "DATUHRp", "ZAL_TOTALp", "AUTOMATp", "DAT_PRIJp", "VALUTAp", "MENAp", "ATEXTp", "NEUCTp", "DAT_HKp", "TYP_FPZp", "bezkomit" })]
		public static __Usual zapisFAK(params __Usual[] x)
		{
			// A null argument array counts as zero arguments, so every parameter below falls back
			// to NIL instead of indexing past the end.
			int VO_Var__count = x == null ? 0 : x.Length;
			__Usual IDp = VO_Var__count < 1 ? __Usual._NIL : x[0];
			__Usual TYPp = VO_Var__count < 2 ? __Usual._NIL : x[1];
			__Usual DDp = VO_Var__count < 3 ? __Usual._NIL : x[2];
			__Usual STAVUHRp = VO_Var__count < 4 ? __Usual._NIL : x[3];
			__Usual EVCp = VO_Var__count < 5 ? __Usual._NIL : x[4];
			__Usual OBJEDp = VO_Var__count < 6 ? __Usual._NIL : x[5];
			__Usual AKCIAp = VO_Var__count < 7 ? __Usual._NIL : x[6];
			__Usual VARSYMp = VO_Var__count < 8 ? __Usual._NIL : x[7];
			__Usual KONSYMp = VO_Var__count < 9 ? __Usual._NIL : x[8];
			__Usual DAT_VYSp = VO_Var__count < 10 ? __Usual._NIL : x[9];
			__Usual DAT_SPLp = VO_Var__count < 11 ? __Usual._NIL : x[10];
			__Usual DAT_PLNp = VO_Var__count < 12 ? __Usual._NIL : x[11];
			__Usual TEXTFAp = VO_Var__count < 13 ? __Usual._NIL : x[12];
			__Usual POZNFAp = VO_Var__count < 14 ? __Usual._NIL : x[13];
			__Usual PODNIKp = VO_Var__count < 15 ? __Usual._NIL : x[14];
			__Usual ICOp = VO_Var__count < 16 ? __Usual._NIL : x[15];
			__Usual FUp = VO_Var__count < 17 ? __Usual._NIL : x[16];
			__Usual SK_TOTp = VO_Var__count < 18 ? __Usual._NIL : x[17];
			__Usual UHRADENEp = VO_Var__count < 19 ? __Usual._NIL : x[18];
			__Usual KUHRADEp = VO_Var__count < 20 ? __Usual._NIL : x[19];
			__Usual BKODp = VO_Var__count < 21 ? __Usual._NIL : x[20];
			__Usual BANKAp = VO_Var__count < 22 ? __Usual._NIL : x[21];
			__Usual BUCETp = VO_Var__count < 23 ? __Usual._NIL : x[22];
			__Usual SPESYMp = VO_Var__count < 24 ? __Usual._NIL : x[23];
			__Usual TEFAp = VO_Var__count < 25 ? __Usual._NIL : x[24];
			__Usual HSp = VO_Var__count < 26 ? __Usual._NIL : x[25];
			__Usual DOKUHRp = VO_Var__count < 27 ? __Usual._NIL : x[26];
			__Usual DATUHRp = VO_Var__count < 28 ? __Usual._NIL : x[27];
			__Usual ZAL_TOTALp = VO_Var__count < 29 ? __Usual._NIL : x[28];
			__Usual AUTOMATp = VO_Var__count < 30 ? __Usual._NIL : x[29];
			__Usual DAT_PRIJp = VO_Var__count < 31 ? __Usual._NIL : x[30];
			__Usual VALUTAp = VO_Var__count < 32 ? __Usual._NIL : x[31];
			__Usual MENAp = VO_Var__count < 33 ? __Usual._NIL : x[32];
			__Usual ATEXTp = VO_Var__count < 34 ? __Usual._NIL : x[33];
			__Usual NEUCTp = VO_Var__count < 35 ? __Usual._NIL : x[34];
			__Usual DAT_HKp = VO_Var__count < 36 ? __Usual._NIL : x[35];
			__Usual TYP_FPZp = VO_Var__count < 37 ? __Usual._NIL : x[36];
			__Usual bezkomit = VO_Var__count < 38 ? __Usual._NIL : x[37];

			// The VALUES list carries no column names, so the order and count of values built
			// below must match the table's column order exactly.
			string cQuery = string.Concat("INSERT INTO ", Global.Functions.SQL_UCTZDROJ, ".dbo.PREDPISY VALUES ('");
			cQuery = (string)(cQuery + (EscapeSqlText(IDp) + "','" + EscapeSqlText(TYPp) + "','" + EscapeSqlText(DDp) + "','" + EscapeSqlText(STAVUHRp) + "','" + EscapeSqlText(EVCp) + "','" + EscapeSqlText(OBJEDp) + "','" + EscapeSqlText(AKCIAp) + "','"));
			// The date arguments are cast to __Date and rendered by DToC, so the text that is
			// inserted follows the runtime's current date format.
			cQuery = (string)(cQuery + (EscapeSqlText(VARSYMp) + "','" + EscapeSqlText(KONSYMp) + "','" + XSharp.RT.Functions.DToC((__Date)DAT_VYSp) + "','" + XSharp.RT.Functions.DToC((__Date)DAT_SPLp) + "','"));
			// The company name is cut to its first 30 characters before quotes are doubled.
			cQuery = (string)(cQuery + (XSharp.RT.Functions.DToC((__Date)DAT_PLNp) + "','" + EscapeSqlText(TEXTFAp) + "','" + EscapeSqlText(POZNFAp) + "','" + EscapeSqlText(XSharp.Core.Functions.Left((string)PODNIKp, 30u)) + "','" + EscapeSqlText(ICOp) + "','"));
			// Numbers are inserted unquoted and right-aligned to width 14 with two decimals, e.g.
			// 1234.5 becomes "       1234.50"; the leading spaces are harmless in SQL.
			cQuery = (string)(cQuery + (EscapeSqlText(FUp) + "'," + FormatSqlNumber(SK_TOTp, 14, 2) + "," + FormatSqlNumber(UHRADENEp, 14, 2) + ","));
			// The bank code is cut to its first 4 characters before escaping.
			cQuery = (string)(cQuery + (FormatSqlNumber(KUHRADEp, 14, 2) + ",'" + EscapeSqlText(XSharp.Core.Functions.Left((string)BKODp, 4u)) + "','" + EscapeSqlText(BANKAp) + "','" + EscapeSqlText(BUCETp) + "','" + EscapeSqlText(SPESYMp) + "','"));
			cQuery = (string)(cQuery + (EscapeSqlText(TEFAp) + "','" + EscapeSqlText(HSp) + "','" + EscapeSqlText(DOKUHRp) + "','" + EscapeSqlText(DATUHRp) + "'," + FormatSqlNumber(ZAL_TOTALp, 14, 2) + ",'" + EscapeSqlText(AUTOMATp) + "',"));
			// A literal 0.00 fills a column that no argument supplies, and TYP_FPZp is written
			// before DAT_PRIJp even though the argument list names them in the opposite order.
			cQuery = (string)(cQuery + ("0.00,'" + EscapeSqlText(TYP_FPZp) + "','" + EscapeSqlText(DAT_PRIJp) + "'," + FormatSqlNumber(VALUTAp, 12, 2) + ",'" + EscapeSqlText(MENAp) + "','" + EscapeSqlText(ATEXTp) + "','" + EscapeSqlText(NEUCTp) + "','" + EscapeSqlText(DAT_HKp) + "'"));
			// The remaining columns are filled with fixed single-space and empty-string values so
			// that the value count matches the table.
			cQuery = string.Concat(cQuery, ",' ',' ',' '");
			cQuery = string.Concat(cQuery, ",' ',' '");
			cQuery = string.Concat(cQuery, ",' '");
			cQuery = string.Concat(cQuery, ",'','','',''");
			cQuery = string.Concat(cQuery, ")");
			// StmtExec is resolved late by name on the shell object, and its result is negated, so
			// a false or failed result takes the rollback path.
			bool failed = (bool)!XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "StmtExec", cQuery);
			if (failed)
			{
				XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Rollback");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes one line item. Arguments are positional in this order, and the trailing ones may
		/// be omitted.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "TYPp", "IDVLp", "IDPREDPp", "KODp", "POLOZKAp", "DPHp", "MNOZSTVOp", "MJp", "JED_CENAp", "CELKOMp", "UMDp", "UDALp", "PORADIEp", "POZNp", "SUMA_ZRETp", "IDPARp", "PARco", "HS_MDp", "HS_DALp", "POCSp", "KONSp", "VALUTAp", "MENAp", "AKCIAp", "DPHUPLp", "bezkomit", "pIcop", "pCISPOL" })]
		public static __Usual zapPOLFAK(params __Usual[] x)
		{
			int VO_Var__count = x == null ? 0 : x.Length;
			__Usual TYPp = VO_Var__count < 1 ? __Usual._NIL : x[0];
			__Usual IDVLp = VO_Var__count < 2 ? __Usual._NIL : x[1];
			__Usual IDPREDPp = VO_Var__count < 3 ? __Usual._NIL : x[2];
			__Usual KODp = VO_Var__count < 4 ? __Usual._NIL : x[3];
			__Usual POLOZKAp = VO_Var__count < 5 ? __Usual._NIL : x[4];
			__Usual DPHp = VO_Var__count < 6 ? __Usual._NIL : x[5];
			__Usual MNOZSTVOp = VO_Var__count < 7 ? __Usual._NIL : x[6];
			__Usual MJp = VO_Var__count < 8 ? __Usual._NIL : x[7];
			__Usual JED_CENAp = VO_Var__count < 9 ? __Usual._NIL : x[8];
			__Usual CELKOMp = VO_Var__count < 10 ? __Usual._NIL : x[9];
			__Usual UMDp = VO_Var__count < 11 ? __Usual._NIL : x[10];
			__Usual UDALp = VO_Var__count < 12 ? __Usual._NIL : x[11];
			__Usual PORADIEp = VO_Var__count < 13 ? __Usual._NIL : x[12];
			__Usual POZNp = VO_Var__count < 14 ? __Usual._NIL : x[13];
			__Usual SUMA_ZRETp = VO_Var__count < 15 ? __Usual._NIL : x[14];
			__Usual IDPARp = VO_Var__count < 16 ? __Usual._NIL : x[15];
			__Usual PARco = VO_Var__count < 17 ? __Usual._NIL : x[16];
			__Usual HS_MDp = VO_Var__count < 18 ? __Usual._NIL : x[17];
			__Usual HS_DALp = VO_Var__count < 19 ? __Usual._NIL : x[18];
			__Usual POCSp = VO_Var__count < 20 ? __Usual._NIL : x[19];
			__Usual KONSp = VO_Var__count < 21 ? __Usual._NIL : x[20];
			__Usual VALUTAp = VO_Var__count < 22 ? __Usual._NIL : x[21];
			__Usual MENAp = VO_Var__count < 23 ? __Usual._NIL : x[22];
			__Usual AKCIAp = VO_Var__count < 24 ? __Usual._NIL : x[23];
			__Usual DPHUPLp = VO_Var__count < 25 ? __Usual._NIL : x[24];
			__Usual bezkomit = VO_Var__count < 26 ? __Usual._NIL : x[25];
			__Usual pIcop = VO_Var__count < 27 ? __Usual._NIL : x[26];
			__Usual pCISPOL = VO_Var__count < 28 ? __Usual._NIL : x[27];
			try
			{
				string cQuery = "";
				// Missing debit and credit codes become a single space, and a missing amount
				// becomes 0.00, so those columns always receive a value instead of NIL.
				if (__Usual.__InexactEquals(UMDp, __Usual._NIL))
				{
					UMDp = " ";
				}
				if (__Usual.__InexactEquals(UDALp, __Usual._NIL))
				{
					UDALp = " ";
				}
				if (__Usual.__InexactEquals(SUMA_ZRETp, __Usual._NIL))
				{
					SUMA_ZRETp = new __Float(0d, 0, 2);
				}

				cQuery = (string)(string.Concat("INSERT INTO ", Global.Functions.SQL_UCTZDROJ, ".dbo.POLOZKY VALUES ('") + EscapeSqlText(TYPp) + "','" + EscapeSqlText(IDVLp) + "','" + EscapeSqlText(IDPREDPp));
				// The item text is cut to 40 characters before its quotes are doubled.
				cQuery = (string)(cQuery + ("','" + EscapeSqlText(KODp) + "','" + EscapeSqlText(XSharp.Core.Functions.Left((string)POLOZKAp, 40u)) + "','" + EscapeSqlText(DPHp) + "',"));
				cQuery = (string)(cQuery + (FormatSqlNumber(MNOZSTVOp, 8, 2) + ",'" + EscapeSqlText(MJp) + "',"));
				cQuery = (string)(cQuery + (FormatSqlNumber(JED_CENAp, 12, 2) + ","));
				cQuery = (string)(cQuery + (FormatSqlNumber(CELKOMp, 12, 2) + ",'" + EscapeSqlText(UMDp) + "','" + EscapeSqlText(UDALp) + "',"));
				// The ordinal is formatted with width 3 and no decimals, e.g. 7 becomes "  7".
				cQuery = (string)(cQuery + (FormatSqlNumber(PORADIEp, 3, 0) + ",'" + EscapeSqlText(POZNp) + "',"));
				cQuery = (string)(cQuery + (FormatSqlNumber(SUMA_ZRETp, 12, 2) + ",'"));
				cQuery = (string)(cQuery + (EscapeSqlText(IDPARp) + "','" + EscapeSqlText(PARco) + "','" + EscapeSqlText(HS_MDp) + "','" + EscapeSqlText(HS_DALp) + "',"));
				// Both of these counters are formatted as whole numbers of width 8.
				cQuery = (string)(cQuery + (FormatSqlNumber(POCSp, 8, 0) + "," + FormatSqlNumber(KONSp, 8, 0) + ","));
				cQuery = (string)(cQuery + (FormatSqlNumber(VALUTAp, 12, 2) + ",'" + EscapeSqlText(MENAp) + "','" + EscapeSqlText(AKCIAp) + "','"));
				// pIcop goes through QuoteSqlLiteral, which adds its own quotes around strings, so
				// the literal text here carries none; a non-string value is inserted unquoted.
				cQuery = (string)(cQuery + (EscapeSqlText(DPHUPLp) + "'," + QuoteSqlLiteral(pIcop) + ",'"));
				cQuery = (string)(cQuery + (EscapeSqlText(pCISPOL) + "')"));
				bool failed = (bool)!XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "StmtExec", cQuery);
				if (failed)
				{
					XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Rollback");
					return false;
				}
				return true;
			}
			finally
			{
				// The defaulted values are copied back into the caller's argument array, but only
				// into slots the caller actually passed, so an array with fewer elements is never
				// indexed out of range.
				if (VO_Var__count >= 11)
				{
					x[10] = UMDp;
					if (VO_Var__count >= 12)
					{
						x[11] = UDALp;
						if (VO_Var__count >= 15)
						{
							x[14] = SUMA_ZRETp;
						}
					}
				}
			}
		}

		/// <summary>
		/// Str pads the number to the given width with the given decimals, e.g. (12.5, 12, 2) gives
		/// "       12.50"; replacing a comma with a dot keeps the SQL valid when the runtime's
		/// decimal separator is a comma.
		/// </summary>
		private static string FormatSqlNumber(__Usual value, int length, int decimals)
		{
			return XSharp.RT.Functions.StrTran(XSharp.RT.Functions.Str(value, length, decimals), ",", ".");
		}

		/// <summary>
		/// Doubles each single quote in a string, e.g. O'Neil becomes O''Neil, so the text stays
		/// inside the surrounding quoted literal; values that are not strings are returned
		/// unchanged.
		/// </summary>
		private static __Usual EscapeSqlText(__Usual value)
		{
			if (XSharp.RT.Functions.IsString(value))
			{
				return XSharp.RT.Functions.StrTran(value, "'", "''");
			}
			return value;
		}

		private static __Usual QuoteSqlLiteral(__Usual value) // quoted; the QuoteSqlText of UTILDZN_functions.cs escapes without quotes
		{
			// Values that are not strings skip quoting and are returned as they are, so the caller
			// inserts them without quotes.
			if (XSharp.RT.Functions.IsString(value))
			{
				return string.Concat("'", (string)EscapeSqlText(value), "'");
			}
			return value;
		}
	}
}
