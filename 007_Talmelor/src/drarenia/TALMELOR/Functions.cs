/*
 * Three static functions that fill the table named by G_Talmelor_cez_sql_File, or a record object,
 * from a set of parallel arrays that describe fields. Deletesql empties that table. FieldPut and
 * Insertsql walk the field list in the same way: evaluate an optional per-field condition, set the
 * shared global DokDlzkaPola, compute the value through DOPLN, and optionally format it with
 * Transform. FieldPut then writes each value with FIELDPUT. Insertsql builds one INSERT statement
 * from the values and commits or rolls back through oShellOkno. In both, a true pWordReplace
 * instead collects values and names into aValue and aMenoPola, and G_TalmelorEOF_BezOznamu stops
 * the walk early.
 */
using System;

namespace TALMELOR
{
	public static partial class Functions
	{
		//
		// HrmPohladTalmelor_Deletesql( [any, ...] ) --> NIL
		//
		
		public static XSharp.__Usual HrmPohladTalmelor_Deletesql(params XSharp.__Usual[] x)
		{
			string cSql;
			// The statement has no WHERE clause, so it removes every row of the target table.
			cSql = "delete from " + Global.Functions.G_Talmelor_cez_sql_File;
			// A false result from StmtExec leads to Rollback and any other result to Commit. Both
			// paths return NIL, so a caller cannot learn the outcome from the return value.
			if (!(bool)XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "StmtExec", cSql))
			{
				XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "Rollback");
				return XSharp.__Usual._NIL;
			}
			else
			{
				XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "Commit");
				return XSharp.__Usual._NIL;
			}
		}
		
		
		
		/// <summary>
		/// Arguments are positional and any that are missing become NIL. aHRMmenopola, aHRMprikaz,
		/// aHRMtyp and aHRMlen are indexed with the same 1-based nPoz as aHRMpole, so they must be
		/// at least as long as aHRMpole.
		/// </summary>
		public static XSharp.__Usual HrmPohladTalmelor_FieldPut(params XSharp.__Usual[] x)
		{
			XSharp.__Float nVal2 = default;
			// A null params array counts as zero arguments, which leaves every parameter NIL.
			int nArgs = x == null ? 0 : x.Length;
			XSharp.__Usual aDBF = nArgs>=1?x[0]:XSharp.__Usual._NIL;
			XSharp.__Usual dbfhrmtlac = nArgs>=2?x[1]:XSharp.__Usual._NIL;
			XSharp.__Usual pWordReplace = nArgs>=3?x[2]:XSharp.__Usual._NIL;
			XSharp.__Usual aValue = nArgs>=4?x[3]:XSharp.__Usual._NIL;
			XSharp.__Usual aMenoPola = nArgs>=5?x[4]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpole = nArgs>=6?x[5]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpodmienka = nArgs>=7?x[6]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMmenopola = nArgs>=8?x[7]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpodmprikaz = nArgs>=9?x[8]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMprikaz = nArgs>=10?x[9]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMformat = nArgs>=11?x[10]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMtyp = nArgs>=12?x[11]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMlen = nArgs>=13?x[12]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMformatprikaz = nArgs>=14?x[13]:XSharp.__Usual._NIL;
			string cVal;
			uint nI;
			uint nArrayAt;
			uint nPoz;
			XSharp.__Usual newError;
			XSharp.__Usual oldError;
			bool bError;
			
			// cVal and nVal2 live across iterations and are reassigned only on the branches that
			// use them.
			cVal = "";
			for (nPoz = 1; nPoz <= XSharp.RT.Functions.Len(aHRMpole); nPoz++)
			{
				// Conditions are matched by exact text: field SUMA pairs with the aHRMpodmienka
				// entry "&SUMA". The found position indexes aHRMpodmprikaz.
				nArrayAt = XSharp.RT.Functions.AScanExact((XSharp.__Array)aHRMpodmienka, (XSharp.__Usual)"&" + ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
				if (nArrayAt != 0)
				{
					((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1] = StrtranPreVista(((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1]);
					// The condition text passed through StrtranPreVista is written back into the
					// caller's array before this point, so the rewritten form stays in the array
					// after the call. ErrGenCode is reset and MyError is installed as the error
					// block for the evaluation.
					Global.Functions.ErrGenCode = 0;
					newError = new CodeBlock(inf_err => MyError(inf_err), " {|inf_err|MYERROR(inf_err)}");
					// ErrorBlock returns the previous block, which is restored after the
					// evaluation. The catch swallows exceptions, so the restore is always reached.
					oldError = XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)newError);
					
					try
					{
						
						// Evaluate runs the stored string as an expression. A result that fails
						// the bool cast, or an exception, counts as false.
						bError = (bool)XSharp.RT.Functions.Evaluate((string)((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1]);
						
					}catch (Exception e)
					{
						bError = false;
					}
					
					XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oldError);
					// A false condition skips the whole field, including the end-of-loop flag
					// check below.
					if (!bError)
					{
						continue;
					}
				}
				// A command containing SLOVNE in any letter case looks up the aDBF row whose first
				// element inexactly equals the field name. It takes that row's third element as
				// the length.
				if (XSharp.Core.Functions.At("SLOVNE", XSharp.Core.Functions.Upper((string)((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1])) > 0)
				{
					nI = XSharp.RT.Functions.AScanExact((XSharp.__Array)aDBF, (object)new CodeBlock(row =>
					{
						return XSharp.__Usual.__InexactEquals(((XSharp.__Array)row)[0], ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
					}
					, "{|x|x[1]=aHRMmenopola[pocc]}"));
					if (nI != 0)
					{
						Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2];
					}
				}
				// nArrayAt is reused here: it now points into aHRMformat, matching "*" plus the
				// field name, and the same index selects the picture in aHRMformatprikaz.
				nArrayAt = XSharp.RT.Functions.AScanExact((XSharp.__Array)aHRMformat, (XSharp.__Usual)"*" + ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
				// A numeric or formatted field gets its DOPLN text converted to a number with Val.
				// Every other field keeps the DOPLN text. DokDlzkaPola is set from aHRMlen before
				// each DOPLN call.
				if (((XSharp.__Array)aHRMtyp)[(int)nPoz - 1] == (XSharp.__Usual)"N" || nArrayAt != 0)
				{
					Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)aHRMlen)[(int)nPoz - 1];
					nVal2 = (XSharp.__Float)XSharp.RT.Functions.Val(XSharp.RT.Functions.AsString(DOPLN(((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1], true)));
				}
				else
				{
					Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)aHRMlen)[(int)nPoz - 1];
					cVal = XSharp.RT.Functions.AsString(DOPLN(((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1], true));
				}
				// For a formatted field, a warning is shown when the aDBF length differs from the
				// picture length minus 3. For example, "@Z 999.99" has 9 characters, so 6 is
				// expected. The value is formatted whether or not the warning appears, and no
				// check is made when aDBF has no matching row.
				if (nArrayAt != 0)
				{
					nI = XSharp.RT.Functions.AScanExact((XSharp.__Array)aDBF, (object)new CodeBlock(row =>
					{
						return XSharp.__Usual.__InexactEquals(((XSharp.__Array)row)[0], ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
					}
					, "{|x|x[1]=aHRMmenopola[pocc]}"));
					if (nI != 0)
					{
						if (XSharp.__Usual.__InexactNotEquals(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2], (XSharp.__Usual)(XSharp.RT.Functions.Len(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) - 3u)))
						{
							UtilityFunctions.Functions.OZT("hrmpohladtlac_Fieldput-UPOZORNENIE", 
							"Dĺžka poľa " + XSharp.RT.Functions.AsString(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[0]) + " (" + XSharp.RT.Functions.AsString(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2]) + 
							") sa nezhoduje s dĺžkou formátovacieho príkazu " + XSharp.RT.Functions.AsString(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) + " (" + 
							XSharp.RT.Functions.AsString((XSharp.__Usual)(XSharp.RT.Functions.Len(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) - 3u)) + ")");
						}
					}
					cVal = XSharp.RT.Functions.Transform((XSharp.__Usual)nVal2, (string)((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]);
				}
				// A field is written only when its aHRMpole entry is non-empty and does not
				// contain EMPTY in any letter case.
				if (!(XSharp.RT.Functions.Empty(((XSharp.__Array)aHRMpole)[(int)nPoz - 1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)((XSharp.__Array)aHRMpole)[(int)nPoz - 1])) != 0))
				{
					// A numeric field uses nVal2, not the Transform result, even when a picture
					// exists. In word-replace mode the number goes in as trimmed Str text, and its
					// name goes into aMenoPola at the same position.
					if (((XSharp.__Array)aHRMtyp)[(int)nPoz - 1] == (XSharp.__Usual)"N")
					{
						if ((bool)pWordReplace)
						{
							XSharp.RT.Functions.AAdd((XSharp.__Array)aValue, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)nVal2)));
							XSharp.RT.Functions.AAdd((XSharp.__Array)aMenoPola, ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
						}
						else
						{
							XSharp.RT.Functions.Send(dbfhrmtlac, "FIELDPUT", ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1], (XSharp.__Usual)nVal2);
						}
					}
					else
					{
						if ((bool)pWordReplace)
						{
							XSharp.RT.Functions.AAdd((XSharp.__Array)aValue, cVal);
							XSharp.RT.Functions.AAdd((XSharp.__Array)aMenoPola, ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
						}
						else
						{
							// Ansi2Oem conversion applies only on the direct FIELDPUT path, so
							// text collected into aValue stays unconverted.
							cVal = XSharp.Core.Functions.Ansi2Oem(cVal);
							XSharp.RT.Functions.Send(dbfhrmtlac, "FIELDPUT", ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1], cVal);
						}
					}
				}
				// The global flag is checked after each field that passes its condition, and a
				// true value ends the loop with the remaining fields unprocessed.
				if (Convert.ToBoolean(Global.Functions.G_TalmelorEOF_BezOznamu))
				{
					break;
				}
			}
			return XSharp.__Usual._NIL;
		}
		
		
		/// <summary>
		/// Takes the same positional arguments as FieldPut minus the record object. It emits one
		/// INSERT without a column list, so the values emitted must match the table's columns in
		/// order and count.
		/// </summary>
		public static XSharp.__Usual HrmPohladTalmelor_Insertsql(params XSharp.__Usual[] x)
		{
			XSharp.__Float nVal2 = default;
			string cSql;
			string cMsg;
			int nPocetHodPrik;
			int nArgs = x == null ? 0 : x.Length;
			XSharp.__Usual aDBF = nArgs>=1?x[0]:XSharp.__Usual._NIL;
			XSharp.__Usual pWordReplace = nArgs>=2?x[1]:XSharp.__Usual._NIL;
			XSharp.__Usual aValue = nArgs>=3?x[2]:XSharp.__Usual._NIL;
			XSharp.__Usual aMenoPola = nArgs>=4?x[3]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpole = nArgs>=5?x[4]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpodmienka = nArgs>=6?x[5]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMmenopola = nArgs>=7?x[6]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMpodmprikaz = nArgs>=8?x[7]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMprikaz = nArgs>=9?x[8]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMformat = nArgs>=10?x[9]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMtyp = nArgs>=11?x[10]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMlen = nArgs>=12?x[11]:XSharp.__Usual._NIL;
			XSharp.__Usual aHRMformatprikaz = nArgs>=13?x[12]:XSharp.__Usual._NIL;
			string cVal;
			uint nI;
			uint nArrayAt;
			uint nPoz;
			XSharp.__Usual newError;
			XSharp.__Usual oldError;
			bool bError;
			
			cVal = "";
			
			UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_TLAČ", (XSharp.__Usual)Global.Functions.G_TALMELOR_MIESTO, "Hrmpohladtlac_Insertsql", "insert into " + Global.Functions.G_Talmelor_cez_sql_File + " values " + 
			"-transformácia prikazov z HRM na hodnoty cez DOPLN(aHRMprikaz[pocc]");
			cSql = "insert into " + Global.Functions.G_Talmelor_cez_sql_File + " values (";
			// nPocetHodPrik counts emitted values to place the commas: three written fields
			// produce "(a,b,c" before the closing parenthesis.
			nPocetHodPrik = 0;
			for (nPoz = 1; nPoz <= XSharp.RT.Functions.Len(aHRMpole); nPoz++)
			{
				nArrayAt = XSharp.RT.Functions.AScanExact((XSharp.__Array)aHRMpodmienka, (XSharp.__Usual)"&" + ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
				if (nArrayAt != 0)
				{
					((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1] = StrtranPreVista(((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1]);
					Global.Functions.ErrGenCode = 0;
					newError = new CodeBlock(inf_err => MyError(inf_err), " {|inf_err|MYERROR(inf_err)}");
					oldError = XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)newError);
					try
					{
						bError = (bool)XSharp.RT.Functions.Evaluate((string)((XSharp.__Array)aHRMpodmprikaz)[(int)nArrayAt - 1]);
						
					}catch (Exception e)
					{
						bError = false;
					}
					
					XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)oldError);
					// Unlike FieldPut, a false condition still emits a literal null for a writable
					// field, which keeps later values in their column positions.
					if (!bError)
					{
						if (!(XSharp.RT.Functions.Empty(((XSharp.__Array)aHRMpole)[(int)nPoz - 1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)((XSharp.__Array)aHRMpole)[(int)nPoz - 1])) != 0))
						{
							nPocetHodPrik = (nPocetHodPrik + 1);
							if (nPocetHodPrik > 1)
							{
								cSql = cSql + ",";
							}
							cSql = cSql + "null";
						}
						continue;
					}
				}
				if (XSharp.Core.Functions.At("SLOVNE", XSharp.Core.Functions.Upper((string)((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1])) > 0)
				{
					nI = XSharp.RT.Functions.AScanExact((XSharp.__Array)aDBF, (object)new CodeBlock(row =>
					{
						return XSharp.__Usual.__InexactEquals(((XSharp.__Array)row)[0], ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
					}
					, "{|x|x[1]=aHRMmenopola[pocc]}"));
					if (nI != 0)
					{
						Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2];
					}
				}
				nArrayAt = XSharp.RT.Functions.AScanExact((XSharp.__Array)aHRMformat, (XSharp.__Usual)"*" + ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
				if (((XSharp.__Array)aHRMtyp)[(int)nPoz - 1] == (XSharp.__Usual)"N" || nArrayAt != 0)
				{
					Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)aHRMlen)[(int)nPoz - 1];
					nVal2 = (XSharp.__Float)XSharp.RT.Functions.Val(XSharp.RT.Functions.AsString(DOPLN(((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1], true)));
				}
				else
				{
					Global.Functions.DokDlzkaPola = (uint)((XSharp.__Array)aHRMlen)[(int)nPoz - 1];
					cVal = XSharp.RT.Functions.AsString(DOPLN(((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1], true));
					// Text longer than DokDlzkaPola is cut with Left: a length of 5 turns
					// "ABCDEFG" into "ABCDE". The warning appears only when CCODE or
					// SQL_KOD_LOGIN, lowercased, matches the listed codes, but truncation happens
					// for everyone.
					if (Global.Functions.DokDlzkaPola < XSharp.RT.Functions.Len((XSharp.__Usual)cVal))
					{
						if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), "welnozo") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.CCODE), 
						"p_welnozo") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "welnozo"))
						{
							cMsg = "Dĺžka položky v HRM je menšia ako skutočná dĺžka položky, položka bude skrátená.\r\n\r\n";
							cMsg = cMsg + "Meno položky:" + XSharp.RT.Functions.AsString(((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]) + " " + "Dĺžka položky v HRM:" + 
							XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.DokDlzkaPola)) + "\r\n";
							cMsg = cMsg + "skutočná dĺžka položky:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)XSharp.RT.Functions.Len((XSharp.__Usual)cVal))) + "\r\n";
							cMsg = cMsg + "[" + cVal + "]\r\n";
							cMsg = cMsg + "[" + XSharp.Core.Functions.Left(cVal, Global.Functions.DokDlzkaPola) + "]\r\n\r\n";
							cMsg = cMsg + "Odporúčame upraviť riadiaci súbor HRM.";
							UtilityFunctions.Functions.OZT("Upozornenie", cMsg);
						}
						cVal = XSharp.Core.Functions.Left(cVal, Global.Functions.DokDlzkaPola);
					}
				}
				// This check runs after truncation, so text produced by Transform is not
				// shortened.
				if (nArrayAt != 0)
				{
					nI = XSharp.RT.Functions.AScanExact((XSharp.__Array)aDBF, (object)new CodeBlock(row =>
					{
						return XSharp.__Usual.__InexactEquals(((XSharp.__Array)row)[0], ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
					}
					, "{|x|x[1]=aHRMmenopola[pocc]}"));
					if (nI != 0)
					{
						if (XSharp.__Usual.__InexactNotEquals(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2], (XSharp.__Usual)(XSharp.RT.Functions.Len(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) - 3u)))
						{
							UtilityFunctions.Functions.OZT("HrmPohladTalmelor_Insertsql-UPOZORNENIE", "Dĺžka poľa " + XSharp.RT.Functions.AsString(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[0]) + " (" + XSharp.RT.Functions.AsString(((XSharp.__Array)((XSharp.__Array)aDBF)[(int)nI - 1])[2]) + 
							") sa nezhoduje s dĺžkou formátovacieho príkazu " + XSharp.RT.Functions.AsString(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) + " (" + 
							XSharp.RT.Functions.AsString((XSharp.__Usual)(XSharp.RT.Functions.Len(((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]) - 3u)) + ")");
						}
					}
					cVal = XSharp.RT.Functions.Transform((XSharp.__Usual)nVal2, (string)((XSharp.__Array)aHRMformatprikaz)[(int)nArrayAt - 1]);
				}
				if (!(XSharp.RT.Functions.Empty(((XSharp.__Array)aHRMpole)[(int)nPoz - 1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)((XSharp.__Array)aHRMpole)[(int)nPoz - 1])) != 0))
				{
					nPocetHodPrik = (nPocetHodPrik + 1);
					if (nPocetHodPrik > 1)
					{
						cSql = cSql + ",";
					}
					if (((XSharp.__Array)aHRMtyp)[(int)nPoz - 1] == (XSharp.__Usual)"N")
					{
						if ((bool)pWordReplace)
						{
							XSharp.RT.Functions.AAdd((XSharp.__Array)aValue, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)nVal2)));
							XSharp.RT.Functions.AAdd((XSharp.__Array)aMenoPola, ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
						}
						else
						{
							// In direct mode a numeric field calls DOPLN a second time and appends
							// that text unquoted, not the nVal2 value.
							cSql = cSql + XSharp.RT.Functions.AsString(DOPLN(((XSharp.__Array)aHRMprikaz)[(int)nPoz - 1], true));
						}
					}
					else
					{
						if ((bool)pWordReplace)
						{
							XSharp.RT.Functions.AAdd((XSharp.__Array)aValue, cVal);
							XSharp.RT.Functions.AAdd((XSharp.__Array)aMenoPola, ((XSharp.__Array)aHRMmenopola)[(int)nPoz - 1]);
						}
						else
						{
							// Text is wrapped in single quotes with embedded quotes doubled, so
							// O'Neil becomes 'O''Neil'.
							cSql = cSql + "'" + cVal.Replace("'", "''") + "'";
						}
					}
				}
				// When the flag is set, the function returns at once, so neither the INSERT nor
				// Commit or Rollback runs.
				if (Convert.ToBoolean(Global.Functions.G_TalmelorEOF_BezOznamu))
				{
					return XSharp.__Usual._NIL;
				}
			}
			// The statement is closed and executed, and then committed or rolled back the same way
			// as in Deletesql.
			cSql = cSql + ")";
			if (!(bool)XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "StmtExec", cSql))
			{
				XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "Rollback");
				return XSharp.__Usual._NIL;
			}
			else
			{
				XSharp.RT.Functions.Send((object)Global.Functions.oShellOkno, "Commit");
				return XSharp.__Usual._NIL;
			}
		}
	}
}
