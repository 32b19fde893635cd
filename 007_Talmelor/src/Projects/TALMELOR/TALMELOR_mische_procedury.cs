/*
 * Creates an SQL table, named by G_Talmelor_cez_sql_File, from a field description, issuing every
 * statement through oShellOkno. CreateSQLTableHRM parses a control buffer of "{command}=value;"
 * entries into caller-supplied arrays, then turns each field entry "name,type,length[,decimals]"
 * into a column definition. CreateSQLTableHRM2 builds the same statement from a FieldListHRM
 * object. Both drop the table first without checking the result, append an identity column
 * id_wordsql, and commit on success or roll back on failure. Errors are reported through OZT, and
 * the method returns NIL.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using static Global.Functions;
using static Utilities.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Lists the parameter names in the order callers pass them positionally; the arrays from
		/// aDBF onward are filled by this method and read by the caller afterwards.
		/// </summary>
		[ClipperCallingConvention(new string[] { "hrmbuf", "hrmbufpom", "lnastav_A_PUB", "lreplace_symbol", "aDBF", "aHRMpole", "aHRMpodmienka", "aHRMmenopola", "aHRMpodmprikaz", "aHRMprikaz", "aHRMformat", "aHRMtyp", "aHRMlen", "aHRMformatprikaz" })]
		public static __Usual CreateSQLTableHRM(params __Usual[] x)
		{
			// Arguments the caller did not pass stay NIL, so a short call leaves the later locals
			// NIL.
			int y = x == null ? 0 : x.Length;
			__Usual hrmbuf = y < 1 ? __Usual._NIL : x[0];
			__Usual hrmbufpom = y < 2 ? __Usual._NIL : x[1];
			__Usual lnastav_A_PUB = y < 3 ? __Usual._NIL : x[2];
			__Usual lreplace_symbol = y < 4 ? __Usual._NIL : x[3];
			__Usual aDBF = y < 5 ? __Usual._NIL : x[4];
			__Usual aHRMpole = y < 6 ? __Usual._NIL : x[5];
			__Usual aHRMpodmienka = y < 7 ? __Usual._NIL : x[6];
			__Usual aHRMmenopola = y < 8 ? __Usual._NIL : x[7];
			__Usual aHRMpodmprikaz = y < 9 ? __Usual._NIL : x[8];
			__Usual aHRMprikaz = y < 10 ? __Usual._NIL : x[9];
			__Usual aHRMformat = y < 11 ? __Usual._NIL : x[10];
			__Usual aHRMtyp = y < 12 ? __Usual._NIL : x[11];
			__Usual aHRMlen = y < 13 ? __Usual._NIL : x[12];
			__Usual aHRMformatprikaz = y < 14 ? __Usual._NIL : x[13];
			// The finally block runs on every early return as well, so changes to the by-reference
			// parameters reach the caller even when parsing stops with an error.
			try
			{
				string hrmcom = "";
				string hrmvalue = "";
				string hrmname = "";
				string hrmtyp = "";
				string hrmsql = "";

				debugwrite(__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, "CreateSQLTableHRM", "create table " + Global.Functions.G_Talmelor_cez_sql_File);

				hrmsql = "drop table " + Global.Functions.G_Talmelor_cez_sql_File;
				Send(Global.Functions.oShellOkno, "StmtExec", hrmsql, false);
				hrmsql = "create table " + Global.Functions.G_Talmelor_cez_sql_File + " (";

				// Consumes hrmbufpom one "{command}=value;" entry at a time and stops once no "{"
				// remains.
				while (true)
				{
					var hrmLCom = XSharp.Core.Functions.At("{", (string)(hrmbufpom));
					if (hrmLCom != 0)
					{
						var hrmRCom = XSharp.Core.Functions.At("}=", (string)(hrmbufpom));
						if (hrmRCom == 0)
						{
							OZT("Neexistujúca }=", hrmbuf);
							return __Usual._NIL;
						}
						// Takes the command between the braces; for "{NAME,C,20}=x;" hrmLCom is 1
						// and hrmRCom is 11, so SubStr(buf, 2, 9) yields "NAME,C,20".
						hrmcom = Upper(SubStr((string)hrmbufpom, hrmLCom + 1, hrmRCom - hrmLCom - 1));
						// The REPLACE_SYMBOL, PUB and A_PUB commands set state only, so they are
						// not recorded as conditions, formats or fields.
						if (!__StringEquals(hrmcom, "REPLACE_SYMBOL") && !__StringEquals(hrmcom, "PUB") && !__StringEquals(hrmcom, "A_PUB"))
						{
							if (__StringEquals(Left(hrmcom, 1), "&"))
							{
								AAdd(aHRMpodmienka, hrmcom);
							}
							else if (__StringEquals(Left(hrmcom, 1), "*"))
							{
								AAdd(aHRMformat, hrmcom);
							}
							else
							{
								// Field specs must be unique, except for the literal EMPTY, which
								// may repeat as a placeholder.
								if ((hrmcom != "EMPTY") && (AScanExact(aHRMpole, hrmcom) != 0))
								{
									OZT(hrmcom, "Zadané meno už existuje v HRM");
									return __Usual._NIL;
								}
								else
								{
									AAdd(aHRMpole, hrmcom);
								}
							}
						}
						// Skips past "}=" so that the value starts the buffer; in the example,
						// "x;" remains.
						hrmbufpom = SubStr(hrmbufpom, hrmRCom + 2);
						var hrmSCom = XSharp.Core.Functions.At(";", (string)(hrmbufpom));
						if (hrmSCom == 0)
						{
							OZT("Neexistujúca ;", hrmbufpom);
							return __Usual._NIL;
						}
						// A "{" or "}" before the next ";" means the value was not terminated, so
						// parsing stops instead of swallowing the next entry.
						var hrmLCom2 = XSharp.Core.Functions.At("{", (string)(hrmbufpom));
						if ((hrmLCom2 > 0) && (hrmSCom > hrmLCom2))
						{
							OZT("Zložená zátvorka { skôr ako bodkočiarka", hrmbufpom);
							return __Usual._NIL;
						}
						hrmLCom2 = XSharp.Core.Functions.At("}", (string)(hrmbufpom));
						if ((hrmLCom2 > 0) && (hrmSCom > hrmLCom2))
						{
							OZT("Zložená zátvorka } skôr ako bodkočiarka", hrmbufpom);
							return __Usual._NIL;
						}
						hrmvalue = SubStr(hrmbufpom, 1, hrmSCom - 1);
						if (__StringEquals(hrmcom, "REPLACE_SYMBOL"))
						{
							lreplace_symbol = hrmvalue;
						}
						else if (__StringEquals(hrmcom, "PUB"))
						{
							FirstTestValue = "aaaaa";
							PubTextSecond = "cccccccccccc";
							OZT(FirstTestValue, PubTextSecond);
						}
						else if (__StringEquals(hrmcom, "A_PUB"))
						{
							// Resizes the global A_PUB array to the numeric value and also returns
							// that count to the caller through lnastav_A_PUB.
							XSharp.RT.Functions.ASize(Global.Functions.A_PUB, (uint)XSharp.RT.Functions.Val(hrmvalue));
							lnastav_A_PUB = XSharp.RT.Functions.Val(hrmvalue);
						}
						else if (__StringEquals(Left(hrmcom, 1), "&"))
						{
							AAdd(aHRMpodmprikaz, hrmvalue);
						}
						else if (__StringEquals(Left(hrmcom, 1), "*"))
						{
							AAdd(aHRMformatprikaz, hrmvalue);
						}
						else
						{
							AAdd(aHRMprikaz, hrmvalue);
						}
						hrmbufpom = SubStr(hrmbufpom, hrmSCom + 1);
					}
					else
					{
						break;
					}
				}

				// At least one field or EMPTY entry is required before any SQL is built.
				if (XSharp.RT.Functions.Len(aHRMpole) == 0)
				{
					OZT("Riadiaci súbor HRM neobsahuje ani jeden príkaz {}", hrmbufpom);
					return __Usual._NIL;
				}

				int hrmpocitadlo = 0;
				for (var hrmi = 1; hrmi <= XSharp.RT.Functions.Len(aHRMpole); ++hrmi)
				{
					// Empty and EMPTY entries still get a name, a blank type and a zero length, so
					// aHRMmenopola, aHRMtyp and aHRMlen stay index-aligned with aHRMpole.
					if (Empty(aHRMpole[hrmi - 1]) || (XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)(aHRMpole[hrmi - 1]))) != 0))
					{
						AAdd(aHRMmenopola, Upper((string)aHRMpole[hrmi - 1]));
						AAdd(aHRMtyp, "");
						AAdd(aHRMlen, 0);
					}
					else
					{
						// Counts real columns only, so the comma separator is placed correctly
						// even when EMPTY entries sit in between.
						hrmpocitadlo = hrmpocitadlo + 1;
						hrmbufpom = aHRMpole[hrmi - 1];
						var hrmLCom = XSharp.Core.Functions.At(",", (string)(hrmbufpom));
						if (hrmLCom == 0)
						{
							OZT("CreateSQLTableHRM", "Neexistujúci typ " + aHRMpole[hrmi - 1]);
							return __Usual._NIL;
						}
						// Splits "PRICE,N,10,2" into name PRICE, type N, hrmlenN 10 and hrmlenD 2;
						// with no third comma, as in "NAME,C,20", the decimals default to 0.
						hrmname = Upper(SubStr((string)hrmbufpom, 1, hrmLCom - 1));
						hrmbufpom = SubStr(hrmbufpom, hrmLCom + 1);
						hrmLCom = XSharp.Core.Functions.At(",", (string)(hrmbufpom));
						if (hrmLCom == 0)
						{
							OZT("Neexistujúca dĺžka poľa ;", aHRMpole[hrmi - 1]);
							return __Usual._NIL;
						}
						hrmtyp = Upper(SubStr((string)hrmbufpom, 1, hrmLCom - 1));
						hrmbufpom = SubStr(hrmbufpom, hrmLCom + 1);
						hrmLCom = XSharp.Core.Functions.At(",", (string)(hrmbufpom));
						uint hrmlenN, hrmlenD;
						if (hrmLCom == 0)
						{
							hrmlenN = (uint)XSharp.RT.Functions.Val((string)(SubStr((string)hrmbufpom, 1)));
							hrmlenD = 0;
						}
						else
						{
							hrmlenN = (uint)XSharp.RT.Functions.Val((string)(SubStr((string)hrmbufpom, 1, hrmLCom - 1)));
							hrmlenD = (uint)XSharp.RT.Functions.Val((string)(SubStr((string)hrmbufpom, hrmLCom + 1)));
						}
						// aDBF receives one {name, type, length, decimals} row per real column,
						// for use by the caller.
						AAdd(aDBF, new __Array(new __Usual[] { hrmname, hrmtyp, hrmlenN, hrmlenD }));

						if (hrmpocitadlo > 1)
						{
							hrmsql = hrmsql + "," ;
						}
						hrmsql = hrmsql + hrmname;
						if (__StringEquals(hrmtyp, "C"))
						{
							hrmsql = hrmsql + " varchar(";
							hrmsql = hrmsql + AllTrim(Str(hrmlenN));
						}
						else if (__StringEquals(hrmtyp, "C"))
						{
							OZT("CreateSQLTableHRM", "case hrmtyp=C je opakovaný, tento prípad by nemal nastať");
							if (hrmlenD == 0)
							{
								hrmsql = hrmsql + " int";
							}
							else
							{
								hrmsql = hrmsql + " numeric(";
								hrmsql = hrmsql + AllTrim(Str(hrmlenN)) + "," + AllTrim(Str(hrmlenD));
							}
						}
						else
						{
							OZT("CreateSQLTableHRM", "Neznámy typ " + hrmtyp);
						}
						// For these G_VERSION values, the closing parenthesis of the column type
						// gets a Slovak collation.
						if (__StringEquals(G_VERSION, "Teltavik") || __StringEquals(G_VERSION, "Seltelor"))
						{
							hrmsql = hrmsql + ") COLLATE SQL_Slovak_CP1250_CI_AS";
						}
						else
						{
							hrmsql = hrmsql + ")";
						}
							
						AAdd(aHRMmenopola, hrmname);

						// Names are limited to 10 characters; a longer name aborts the method
						// before any table is created.
						if (Len(hrmname) > 10)
						{
							OZT("              *** Chyba ***",
								"Dĺžka mena " + hrmname + "=" + AllTrim(Str(Len(hrmname))) +
								"\nMax. povolená dĺžka mena položky je 10");
							return __Usual._NIL;
						}

						AAdd(aHRMtyp, hrmtyp);
						AAdd(aHRMlen, hrmlenN);
					}
				}

				// Every generated table ends with an auto-numbered id_wordsql column after the
				// parsed fields.
				hrmsql = hrmsql + ", id_wordsql int identity";
				hrmsql = hrmsql + ")";

				// If every entry was EMPTY, no column was produced and no table is created.
				if (XSharp.RT.Functions.Len(aDBF) == 0)
				{
					OZT("Chyba", "Žiadne pole pre tlač");
					return __Usual._NIL;
				}

				// A failed CREATE is rolled back; otherwise the work is committed.
				if (!Send(Global.Functions.oShellOkno, "StmtExec", hrmsql))
				{
					Send(Global.Functions.oShellOkno, "Rollback");
					return __Usual._NIL;
				}
				Send(Global.Functions.oShellOkno, "commit");
				return __Usual._NIL;
			}
			finally
			{
				// Writes the last buffer remainder, the A_PUB count and the replace symbol back
				// into the params array, but only for arguments the caller actually supplied.
				if (y >= 2) x[1] = hrmbufpom;
				if (y >= 3) x[2] = lnastav_A_PUB;
				if (y >= 4) x[3] = lreplace_symbol;
			}
		}

		/// <summary>
		/// Builds the statement from typed field definitions instead of parsing text. Entries
		/// marked Empty are skipped, and y counts the emitted columns so that ", " goes only
		/// between them.
		/// </summary>
		public static __Usual CreateSQLTableHRM2(FieldListHRM fieldList)
		{
			int x, y;
			string hrmsql = "";
			hrmsql = "DROP table " + Global.Functions.G_Talmelor_cez_sql_File;
			Send(Global.Functions.oShellOkno, "StmtExec", hrmsql, false);
			hrmsql = "CREATE table " + Global.Functions.G_Talmelor_cez_sql_File + " (";
			y = 0;
			for (x = 0; x <= fieldList.Fields.Count - 1; x++)
			{
				var fieldDefinition = fieldList.Fields[x];
				if (!fieldDefinition.Empty)
				{
					if (y > 0)
					{
						hrmsql = hrmsql + ", ";
					}
					hrmsql = hrmsql + fieldDefinition.Name + " ";
					if (fieldDefinition.Type == "C")
					{
						hrmsql = hrmsql + "VarChar(";
						hrmsql = hrmsql + AllTrim(Str((__Usual)fieldDefinition.Length));
						// Character columns always get the Slovak collation here, regardless of
						// G_VERSION.
						hrmsql = hrmsql + ") COLLATE SQL_Slovak_CP1250_CI_AS";
					}
					else if (fieldDefinition.Type == "N")
					{
						// Numbers without decimals map to Int; for example, length 10 with 2
						// decimals gives Numeric(10,2).
						if (fieldDefinition.Decimals == 0)
						{
							hrmsql = hrmsql + "Int";
						}
						else
						{
							hrmsql = hrmsql + "Numeric(";
							hrmsql = hrmsql + AllTrim(Str((__Usual)fieldDefinition.Length));
							hrmsql = hrmsql + "," + AllTrim(Str((__Usual)fieldDefinition.Decimals));
							hrmsql = hrmsql + ")";
						}
					}
					else
					{
						// An unknown type is reported, but its column name stays in the statement
						// and processing continues.
						OZT("CreateSQLTableHRM", "Neznámy typ '" + fieldDefinition.Type + "'.");
					}
					y++;
				}
			}
			hrmsql = hrmsql + ", id_wordsql Int Identity";
			hrmsql = hrmsql + ")";
			// As in CreateSQLTableHRM, a failed execution triggers Rollback, and success triggers
			// commit.
			if (!Send(Global.Functions.oShellOkno, "StmtExec", hrmsql))
			{
				Send(Global.Functions.oShellOkno, "Rollback");
				return __Usual._NIL;
			}
			Send(Global.Functions.oShellOkno, "commit");
			return __Usual._NIL;
		}
	}
}
