/*
 * Utility routines that write an address row, build and recreate a report table from a structure
 * array, e-mail documents for selected rows with a log file, open a file through a host request,
 * toggle developer mode and list invalid stored e-mail addresses. The insert and table routines
 * send their SQL, Rollback and Commit through late-bound calls on Global.Functions.oShellOkno, so
 * that object must be set before they run. CreateTableHRM builds its statement through
 * ConstructTableDefinitionHRM, which calls ConstructColumnDefinitionHRM once per column.
 * SendMailTaxRecords walks its cursor with SQLSelectSkip, and CheckEmails shows its report through
 * FileOpen.
 */
using vs2012lib;
using vs2012lib.CAVO;
using XSharp;
using XSharp.Internal;
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using VO;
using ISSAMO.Core;
using ISSAMO.Core.IO;
using ISSAMO.Core.Mail;
using ISSAMO.TypeExtensions;
using ISSAMO.TypeExtensions.StaticWrappers;
using RT = XSharp.RT;
using Core = XSharp.Core;

namespace Utilities
{
	public static partial class Functions
	{
		/// <summary>
		/// Inserts one ADRESAR row from up to 25 positional arguments, filling defaults for missing
		/// or empty values first; it returns false after a failed insert and rollback, and NIL
		/// after a successful one, without committing.
		/// </summary>
		[ClipperCallingConvention(new string[] { "IDp", "ICOp", "DICOp", "DRUHp", "NAZFIR1p", "NAZFIR2p", "ULICAp", "PSCMESp", "FAXp", "TELp", "PRIEZVISKOp", "T_Zp", "POZNp", "DAT_POp", "B_UCETp", "B_SIDLOp", "B_KODp", "SKUPINAp", "RABATp", "DAT_ODp", "KMp", "TYPp", "DUp", "DANICOp", "VYBERp" })]
		public static __Usual zapisADRESY([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x)
		{
			// Counts the supplied arguments; a null array counts as zero, so every parameter below
			// becomes NIL.
			int expressions;
			if (x == null)
			{
				expressions = 0;
			}
			else
			{
				expressions = x.Length;
			}
			// Each parameter takes its positional argument or NIL, so a caller may pass fewer than
			// 25 values.
			__Usual lID = ( expressions >= 1 ? x[0] : (__Usual) __Usual._NIL );
			__Usual lICO = ( expressions >= 2 ? x[1] : (__Usual) __Usual._NIL );
			__Usual lDICO = ( expressions >= 3 ? x[2] : (__Usual) __Usual._NIL );
			__Usual lDRUH = ( expressions >= 4 ? x[3] : (__Usual) __Usual._NIL );
			__Usual lNAZFIR1 = ( expressions >= 5 ? x[4] : (__Usual) __Usual._NIL );
			__Usual lNAZFIR2 = ( expressions >= 6 ? x[5] : (__Usual) __Usual._NIL );
			__Usual lULICA = ( expressions >= 7 ? x[6] : (__Usual) __Usual._NIL );
			__Usual lPSCMES = ( expressions >= 8 ? x[7] : (__Usual) __Usual._NIL );
			__Usual lFAX = ( expressions >= 9 ? x[8] : (__Usual) __Usual._NIL );
			__Usual lTEL = ( expressions >= 10 ? x[9] : (__Usual) __Usual._NIL );
			__Usual lPRIEZVISKO = ( expressions >= 11 ? x[10] : (__Usual) __Usual._NIL );
			__Usual lT_Z = ( expressions >= 12 ? x[11] : (__Usual) __Usual._NIL );
			__Usual lPOZN = ( expressions >= 13 ? x[12] : (__Usual) __Usual._NIL );
			__Usual lDAT_PO = ( expressions >= 14 ? x[13] : (__Usual) __Usual._NIL );
			__Usual lB_UCET = ( expressions >= 15 ? x[14] : (__Usual) __Usual._NIL );
			__Usual lB_SIDLO = ( expressions >= 16 ? x[15] : (__Usual) __Usual._NIL );
			__Usual lB_KOD = ( expressions >= 17 ? x[16] : (__Usual) __Usual._NIL );
			__Usual lSKUPINA = ( expressions >= 18 ? x[17] : (__Usual) __Usual._NIL );
			__Usual lRABAT = ( expressions >= 19 ? x[18] : (__Usual) __Usual._NIL );
			__Usual lDAT_OD = ( expressions >= 20 ? x[19] : (__Usual) __Usual._NIL );
			__Usual lKM = ( expressions >= 21 ? x[20] : (__Usual) __Usual._NIL );
			__Usual lTYP = ( expressions >= 22 ? x[21] : (__Usual) __Usual._NIL );
			__Usual lDU = ( expressions >= 23 ? x[22] : (__Usual) __Usual._NIL );
			__Usual lDANICO = ( expressions >= 24 ? x[23] : (__Usual) __Usual._NIL );
			__Usual lVYBER = ( expressions >= 25 ? x[24] : (__Usual) __Usual._NIL );
			string vCommand = null;
			try {
				vCommand = "";
				// The bank and group fields and the discount fall back to a single space when NIL
				// or empty, so the insert never writes an empty quoted value for them.
				if (( __Usual.__InexactEquals(lB_UCET, __Usual._NIL) || RT.Functions.Empty(lB_UCET) ))
				{
					lB_UCET = " ";
				}
				if (( __Usual.__InexactEquals(lB_SIDLO, __Usual._NIL) || RT.Functions.Empty(lB_SIDLO) ))
				{
					lB_SIDLO = " ";
				}
				if (( __Usual.__InexactEquals(lB_KOD, __Usual._NIL) || RT.Functions.Empty(lB_KOD) ))
				{
					lB_KOD = " ";
				}
				if (( __Usual.__InexactEquals(lSKUPINA, __Usual._NIL) || RT.Functions.Empty(lSKUPINA) ))
				{
					lSKUPINA = " ";
				}
				if (( __Usual.__InexactEquals(lRABAT, __Usual._NIL) || RT.Functions.Empty(lRABAT) ))
				{
					lRABAT = " ";
				}
				// A missing or empty start date becomes today's date, and a missing or empty
				// amount becomes zero.
				if (( __Usual.__InexactEquals(lDAT_OD, __Usual._NIL) || RT.Functions.Empty(lDAT_OD) ))
				{
					lDAT_OD = RT.Functions.Today();
				}
				if (( __Usual.__InexactEquals(lKM, __Usual._NIL) || RT.Functions.Empty(lKM) ))
				{
					lKM = 0;
				}
				// These four fields are replaced only when NIL, so an empty string passed in is
				// written as it is.
				if (__Usual.__InexactEquals(lTYP, __Usual._NIL))
				{
					lTYP = " ";
				}
				if (__Usual.__InexactEquals(lDU, __Usual._NIL))
				{
					lDU = " ";
				}
				if (__Usual.__InexactEquals(lDANICO, __Usual._NIL))
				{
					lDANICO = " ";
				}
				if (__Usual.__InexactEquals(lVYBER, __Usual._NIL))
				{
					lVYBER = " ";
				}
				// Strips double quotes from the surname and cuts it to
				// DEF_POSUN_PRAVOPLATNOSTI_2018_N characters.
				lPRIEZVISKO = RT.Functions.SubStr(RT.Functions.StrTran(lPRIEZVISKO, "\"", ""), 1, DEF_POSUN_PRAVOPLATNOSTI_2018_N);
				// Text values go through EscapeSqlText and are quoted, the note is cut to 80
				// characters, and dates go through DToC. The amount is left unquoted: for 12.5,
				// Str(lKM,14,2) gives "12.50" padded to 14 characters, any comma becomes a dot,
				// and AllTrim leaves 12.50.
				vCommand = (string)((__Usual)("INSERT INTO " + Global.Functions.SQL_UCTZDROJ + ".dbo.ADRESAR VALUES ('") + EscapeSqlText(lID) + "','" + EscapeSqlText(lICO) + "','" + EscapeSqlText(lDICO) + "','" + EscapeSqlText(lDRUH) + "','" + EscapeSqlText(lNAZFIR1) + "','" + EscapeSqlText(lNAZFIR2) + "','" + EscapeSqlText(lULICA) + "','" + EscapeSqlText(lPSCMES) + "','" + EscapeSqlText(lFAX) + "','" + EscapeSqlText(lTEL) + "','" + EscapeSqlText(lPRIEZVISKO) + "','" + EscapeSqlText(lT_Z) + "','" + EscapeSqlText(Core.Functions.Left((string)lPOZN, 80)) + "','" + RT.Functions.DToC((__Date) lDAT_PO) + "','" + EscapeSqlText(lB_UCET) + "','" + EscapeSqlText(lB_SIDLO) + "','" + EscapeSqlText(lB_KOD) + "','" + EscapeSqlText(lSKUPINA) + "','" + EscapeSqlText(lRABAT) + "','" + RT.Functions.DToC((__Date) lDAT_OD) + "'," + Core.Functions.AllTrim(RT.Functions.StrTran(RT.Functions.Str(lKM, 14, 2), ",", ".")) + ",'" + EscapeSqlText(lTYP) + "','" + EscapeSqlText(lDU) + "','" + EscapeSqlText(lDANICO) + "','" + EscapeSqlText(lVYBER) + "')");
				// A failed StmtExec is followed by a Rollback on the same object before returning
				// false.
				if (( !RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "StmtExec", vCommand) ))
				{
					RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "Rollback");
					return false;
				}
				return __Usual._NIL;
			}
			finally {
				// Copies the values changed above back into the argument array, only at positions
				// the caller supplied, so the caller's array holds them after the call. This runs
				// on every return and on any exception.
				if (( expressions >= 11 ))
				{
					x[10] = lPRIEZVISKO;
				}
				if (( expressions >= 15 ))
				{
					x[14] = lB_UCET;
				}
				if (( expressions >= 16 ))
				{
					x[15] = lB_SIDLO;
				}
				if (( expressions >= 17 ))
				{
					x[16] = lB_KOD;
				}
				if (( expressions >= 18 ))
				{
					x[17] = lSKUPINA;
				}
				if (( expressions >= 19 ))
				{
					x[18] = lRABAT;
				}
				if (( expressions >= 20 ))
				{
					x[19] = lDAT_OD;
				}
				if (( expressions >= 21 ))
				{
					x[20] = lKM;
				}
				if (( expressions >= 22 ))
				{
					x[21] = lTYP;
				}
				if (( expressions >= 23 ))
				{
					x[22] = lDU;
				}
				if (( expressions >= 24 ))
				{
					x[23] = lDANICO;
				}
				if (( expressions >= 25 ))
				{
					x[24] = lVYBER;
				}
			}
		}

		private static __Usual EscapeSqlText_quavizo(__Usual value) // second copy of zapisFAKdzn.cs EscapeSqlText: the calls here use that one
		{
			if (RT.Functions.IsString(value))
			{
				return ((string)value).Replace("'", "''");
			}
			return value;
		}

		/// <summary>
		/// Drops the named table, then creates it again from aStructure, committing on success.
		/// </summary>
		public static __Usual CreateTableHRM(string tableName, __Array aStructure)
		{
			string command;
			command = "drop table " + tableName;
			// The drop result is not checked, so creation goes ahead whether or not the table
			// existed.
			__Usual lSucces = RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "StmtExec", (__Usual) command, (__Usual) false);
			command = Functions.ConstructTableDefinitionHRM(tableName, aStructure);
			lSucces = RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "StmtExec", (__Usual) command);
			// A failed create rolls back and throws, so the Commit below runs only after a
			// successful create.
			if (( !lSucces ))
			{
				RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "Rollback");
				throw new System.Exception("Tabuľku údajov zostavy sa nepodarilo vytvoriť.");
			}
			RT.Functions.__InternalSend((__Usual) Global.Functions.oShellOkno, "Commit");
			return __Usual._NIL;
		}

		/// <summary>
		/// Joins one column definition per structure entry, with commas only between entries. Two
		/// entries give "CREATE TABLE T(A VarChar(10) ...,B Int NOT NULL Default(0))"; an empty
		/// array gives "CREATE TABLE T()".
		/// </summary>
		public static string ConstructTableDefinitionHRM(string tableName, __Array aStructure)
		{
			int i;
			string retValue = "";
			retValue = "CREATE TABLE " + tableName + "(";
			i = 1;
			// The counter runs from 1 while the array is read at i - 1.
			while (( i <= RT.Functions.Len(aStructure) )) {
				if (( i > 1 ))
				{
					retValue += ",";
				}
				retValue += Functions.ConstructColumnDefinitionHRM((__Array) aStructure[i - 1]);
				i = i + 1;
			}
			retValue += ")";
			return retValue;
		}

		/// <summary>
		/// Reads aPar as {name, type, length, decimals}. Type "C" gives a VarChar of that length
		/// with a Slovak collation; any other type gives Int when decimals is 0, ignoring length,
		/// else Numeric. For example {"SUMA","N",12,2} gives "SUMA Numeric(12,2) NOT NULL
		/// Default(0)".
		/// </summary>
		public static string ConstructColumnDefinitionHRM(__Array aPar)
		{
			string ret = "";
			string nazPol = "";
			string typ = "";
			nazPol = (string)aPar[0];
			typ = (string)aPar[1];
			int dlzka = (int)aPar[2];
			int desatMiesta = (int)aPar[3];
			// The comparison is exact and case-sensitive, so "c" takes the numeric path.
			if ((typ == "C") )
			{
				// LTrim removes the padding that Str puts in front of the number.
				ret = nazPol + " VarChar(" + Core.Functions.LTrim(RT.Functions.Str((__Usual) dlzka)) + ") NOT NULL Default('') COLLATE SQL_Slovak_CP1250_CI_AS";
			}
			else
			{
				if (( desatMiesta == 0 ))
				{
					ret = nazPol + " Int NOT NULL Default(0)";
				}
				else
				{
					ret = nazPol + " Numeric(" + Core.Functions.LTrim(RT.Functions.Str((__Usual) dlzka)) + "," + Core.Functions.LTrim(RT.Functions.Str((__Usual) desatMiesta)) + ") NOT NULL Default(0)";
				}
			}
			return ret;
		}

		/// <summary>
		/// Sends documents by e-mail for the current row only, or in bulk from the cursor's current
		/// row to the last one, showing progress and logging failures to a text file in PrintTemp.
		/// </summary>
		public static __Usual SendMailTaxRecords(SQLSelect records, bool bulkPrint)
		{
			uint rowCount = default(uint);
			TestOznam oOd = default(TestOznam);
			string logFilePath = "";
			try
			{
				logFilePath = System.IO.Path.Combine(Configuration.Instance.PrintTemp, "DokladyOdoslanieEMailLog.txt");
				// WriteAllText replaces any earlier log, so each run starts with a new file
				// holding the time and the record count.
				System.IO.File.WriteAllText(logFilePath, $"{DateTimeExtensionsWrapper.ToDateAndTimeString(DateTime.Now, null)}{Helpers.Instance.DoubleLineBreak}");
				System.IO.File.AppendAllText(logFilePath, $"Počet záznamov: {(int)(records.RecCount)}{Helpers.Instance.DoubleLineBreak}");
				oOd = new TestOznam((__Usual) Global.Functions.oShellOkno);
				oOd.Show();

				rowCount = 0;
				uint successfulOperations = 0;
				uint failedOperations = 0;

				// In single mode rowCount == 0 lets the first pass run even when the position test
				// fails. The break below ends that mode after one row.
				while (( records.RecNo <= records.RecCount ) || ( !bulkPrint && rowCount == 0 ))
				{
					rowCount = rowCount + 1;
					if (( bulkPrint ))
					{
						oOd.info((__Usual) (RT.Functions.Str((__Usual) rowCount, (__Usual) 5) + "/" + RT.Functions.Str(records.RecCount, (__Usual) 5)), (__Usual) "Odoslanie EMailu\r\n" + RT.Functions.IVarGet(records, "Priezvisko"));
					}
					else
					{
						oOd.info((__Usual) "1/1", (__Usual) "Odoslanie EMailu\r\n" + RT.Functions.IVarGet(records, "Priezvisko"));
					}

					try
					{
						// A row whose RODCIS has e-mail disabled throws, so it is counted and
						// logged as a failure rather than sent.
						if (( !vs2012lib.Trimel.Trimel.Instance.O_DaP.JeEMailPovoleny((int)RT.Functions.IVarGet(records, "RODCIS")) ))
						{
							throw new Exception("nepovolené odosielanie správ EMailom");
						}
						// Sends the row's documents through a late-bound call on the O_DaP object,
						// identifying them by the row's tmst value.
						RT.Functions.__InternalSend(RT.Functions.IVarGet(Global.Functions.GOLEAutoObjectTrimel, "O_DaP"), "DOKLADY_OdosliEMailom", RT.Functions.IVarGet(records, "tmst"), __Usual._NIL, __Usual._NIL);
						successfulOperations = successfulOperations + 1;
					}
					catch (Exception ex)
					{
						// A failure on one row is logged with both VS values and its single-line
						// message, and the loop goes on to the next row.
						failedOperations = failedOperations + 1;
						System.IO.File.AppendAllText(logFilePath, string.Format("VS {0} / {1} - {2}{3}", __Usual.ToObject(RT.Functions.IVarGet(records, "Rodcis")), __Usual.ToObject(RT.Functions.IVarGet(records, "Rodcis1")), StringExtensionsWrapper.LineBreakCharactersToSpaces(ex.Message), Helpers.Instance.LineBreak));
					}

					// Bulk mode stops when SQLSelectSkip reports that the cursor is already on its
					// last row.
					if ((( !bulkPrint ) || ( !SQLSelectSkip(records) )))
					{
						break;
					}
				}

				oOd.EndWindow((__Usual) true);
				// rowCount counts every row attempted, including failed ones.
				System.IO.File.AppendAllText(logFilePath, $"{Helpers.Instance.DoubleLineBreak}Spracované: {rowCount}{Helpers.Instance.LineBreak}");
				System.IO.File.AppendAllText(logFilePath, $"Chybné: {failedOperations}{Helpers.Instance.LineBreak}");

				// The log opens only when some row failed; otherwise a completion message is
				// shown.
				if (failedOperations != 0)
				{
					FileSystem.OpenFile(logFilePath);
				}
				else
				{
					OZT((__Usual) "Odoslanie EMailom.", (__Usual) "Dokončené.");
				}
			}
			catch
			{
				// On an unexpected exception the progress window is closed, and the log is opened
				// if any row was started, before the exception is rethrown.
				if (( oOd != null ))
				{
					oOd.EndWindow((__Usual) true);
				}
				if (( rowCount != 0 ))
				{
					FileSystem.OpenFile(logFilePath);
				}
				throw;
			}

			return __Usual._NIL;
		}

		/// <summary>
		/// Moves to the next row only when one exists and returns whether it moved, so the cursor
		/// never moves past its last row.
		/// </summary>
		public static bool SQLSelectSkip(SQLSelect sqlSelect)
		{
			if (( sqlSelect.RecNo < sqlSelect.RecCount ))
			{
				sqlSelect.Skip();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true when the host request is written without an exception, and false for a
		/// blank path or a thrown exception, showing a message in both false cases.
		/// </summary>
		public static __Usual FileOpen(string filePath)
		{
			if (( string.IsNullOrWhiteSpace(filePath) ))
			{
				OZT((__Usual) "Chyba", (__Usual) "Chýbajúci parameter: filePath");
			}
			else
			{
				Konzola.WriteLine("UTILDZN.FileOpen()", "Path: " + filePath, null);
				try
				{
					ZapisPreHost("run", "FileOpen.txt", filePath + " -> " + NaDisk(filePath));  // opening in another program: a host not rebuilt here
					return true;
				}
				catch (Exception ex)
				{
					OZT((__Usual) "Chyba", (__Usual) "Chyba pri otváraní súboru.");
					Konzola.WriteLine("UTILDZN.FileOpen()", ex.Message, null);
				}
			}

			return false;
		}

		/// <summary>
		/// With null it only returns the current G_DEV value; with a value it sets that flag and
		/// the console's visibility to match, logs the value and returns it.
		/// </summary>
		public static __Usual DeveloperMode(bool? devMode)
		{
			if (( ! devMode.HasValue ))
			{
				return Global.Functions.G_DEV;
			}

			Global.Functions.G_DEV = devMode.Value;
			Konzola.Zobrazena = devMode.Value;
			Konzola.WriteLine("Parametre.DeveloperMode()", Core.Functions.AllTrim(RT.Functions.Str((__Usual) devMode.Value)));
			return (__Usual) devMode.Value;
		}

		/// <summary>
		/// Lists stored e-mail addresses that fail validation, after asking the user to confirm. It
		/// returns false only when the query reports an error, and true otherwise, including when
		/// the user declines.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual CheckEmails([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x)
		{
			string eS1 = "";
			string eS2 = "";
			string eViac5 = "";
			Konzola.WriteBeginningLine("UTILDZN.CheckEmails()");
			if (( (bool) Functions.OznamOtazka((__Usual) "Otázka", (__Usual) "Naozaj chceš skontrolovať e-mailové adresy v databáze?") ))
			{
				eS1 = "SELECT [EVIDPOPL].[RODCIS], [EMAIL].[TMST], [EMAIL].[EMAIL] FROM [EMAIL] JOIN [EVIDPOPL] ON [EMAIL].[TMST] = [EVIDPOPL].[TMST]";
				// A second answer limits the check to rows whose CHKDP column holds the text
				// '.T.'.
				if ((bool) Functions.OznamOtazka((__Usual) "Otázka", (__Usual) "Chceš skontrolovať iba e-maily so súhlasom na zasielanie?"))
				{
					eS1 += " WHERE [EVIDPOPL].[CHKDP] = '.T.'";
				}
				Konzola.WriteLine("UTILDZN.CheckEmails()", eS1);
				var sqlSelect1 = new SQLSelect((__Usual) eS1, (__Usual) Global.Functions.oSpojenie1);
				sqlSelect1.Execute();
				if (( !Functions.ShowSelError_xide(false, false, (__Usual) sqlSelect1) ))
				{
					return false;
				}
				eViac5 = "";
				while (( !sqlSelect1.EoF ))
				{
					eS2 = Core.Functions.AllTrim((string) sqlSelect1.FIELDGET(ControlSymbols._email));
					// Blank addresses are skipped, not reported.
					if (!RT.Functions.Empty(eS2) && RT.Functions.Len(eS2) != 0)
					{
						if (!ISSAMO.Core.Mail.EMail.IsEmailValid(eS2))
						{
							// The heading is added only before the first invalid address, so an
							// empty result string means nothing was found.
							if (RT.Functions.Len(eViac5) < 1)
							{
								eViac5 += "NEPLATNÉ EMAILOVÉ ADRESY\r\n\r\n";
							}
							eViac5 += "VS: " + Core.Functions.AllTrim(RT.Functions.Str(sqlSelect1.FIELDGET(ControlSymbols._rodcis))) + " - email: " + eS2 + "\r\n";
						}
					}
					sqlSelect1.Skip();
				}
				sqlSelect1.Close();
				// Invalid addresses are written to checkEmails.txt under G_TalmelorVzor, replacing
				// an earlier report, and that file is then opened through FileOpen.
				if (( RT.Functions.Len(eViac5) != 0 ))
				{
					Core.Functions.MemoWrit(Global.Functions.G_TalmelorVzor + "\\checkEmails.txt", eViac5);
					Functions.FileOpen(Global.Functions.G_TalmelorVzor + "\\checkEmails.txt");
				}
				else
				{
					OZT((__Usual) "Informácia", (__Usual) "Kontrola prebehla úspešne. Neboli zistené žiadne chyby.");
				}
			}
			Konzola.WriteEndLine("UTILDZN.CheckEmails()");
			return true;
		}
	}
}
