using System;
using System.Collections.Generic;
using Global;
using XSharp;
using VO;
// using VOSQLClasses;  (the VO SQL classes stand in namespace VO here)
// using VOSystemClasses;  (nothing of it is used)
// using RP3RuntimeLibrary;  (nothing of the report engine is used here)
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Win32 = VOWin32APILibrary.Functions;

/// <summary>
/// The Utilities namespace.
/// </summary>
namespace Utilities
{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions
	{

		/// <summary>
		/// Overloaded method for ClipperCalling. Procedure.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static __Usual IknIsRun( params __Usual[] x )
		{
			// This always shows the message and returns -1, whatever arguments are passed.
			OZT( (__Usual)"Aplikácia IKN nie je pripojená",(__Usual)"Je nutné pripojiť IKN a medzi DLL zaradiť cgsiknco.dll" ) ;
            return (__Usual)(-1);

		}

		/// <summary>
		/// The IknShowDlgPar function.
		/// </summary>
		/// <param name="strReg">The strReg Parameter.</param>
		/// <param name="strCku">The strCku Parameter.</param>
		/// <param name="strCpa">The strCpa Parameter.</param>
		/// <param name="strCpu">The strCpu Parameter.</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		public static __Usual IknShowDlgPar( __Psz strReg , __Psz strCku , __Psz strCpa , __Psz strCpu )
		{
			return __Usual._NIL;
		}

		/// <summary>
		/// The IknShowGraPar function.
		/// </summary>
		/// <param name="strReg">The strReg Parameter.</param>
		/// <param name="strCku">The strCku Parameter.</param>
		/// <param name="strCpa">The strCpa Parameter.</param>
		/// <param name="strCpu">The strCpu Parameter.</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		public static __Usual IknShowGraPar( __Psz strReg , __Psz strCku , __Psz strCpa , __Psz strCpu )
		{
			return __Usual._NIL;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static __Usual NastavObecp1( params __Usual[] x )
		{
			string cStmt = "" ;
			cStmt = "update evidpopl set obecp=0 where rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ")" ;
			// The reset runs first, so people no longer found in the IKN tables end up at 0.
			if (!(bool)RT.__InternalSend(new __Usual(oShellOkno), "StmtExec", new __Usual[] { cStmt }))
			{
				((Window)oInfoOkno).Hide(new __Usual[0]) ;
				OZT( "Chyba pri update" , cStmt ) ;
				RT.__InternalSend(new __Usual(oShellOkno), "Rollback", new __Usual[0]) ;
				// Failure returns false and success returns NIL.
				return false;
			}
			else
			{
				RT.__InternalSend(new __Usual(oShellOkno), "Commit", new __Usual[0]) ;
				// The zero reset above is already committed, so a failure in this second update
				// rolls back only this step.
				cStmt = "update evidpopl set obecp=1 where rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ") and " ;
				// A person counts as present if the number appears as crc or crc1 in the "vl"
				// table, or as crc in the "uz" table.
				cStmt += " ( rodcis IN (select crc from " + G_IKNtext + "vl) or rodcis IN (select crc1 from " + G_IKNtext + "vl)" ;
				cStmt += " or rodcis IN (select crc from " + G_IKNtext + "uz) )" ;
				if (!(bool)RT.__InternalSend(new __Usual(oShellOkno), "StmtExec", new __Usual[] { cStmt }))
				{
					((Window)oInfoOkno).Hide(new __Usual[0]) ;
					OZT( "Chyba pri update" , cStmt ) ;
					RT.__InternalSend(new __Usual(oShellOkno), "Rollback", new __Usual[0]) ;
					return false ;
				}
				RT.__InternalSend(new __Usual(oShellOkno), "Commit", new __Usual[0]) ;
			}
			return __Usual._NIL;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static __Usual SelectIdentity( params __Usual[] x )
		{
			// @@IDENTITY is scoped to the connection, so oSpojenie must be the connection that ran
			// the insert.
			object oSQ = new SQLSelect(new __Usual[] { "SELECT @@IDENTITY AS 'Identity'", new __Usual(oSpojenie) }) ; 
			RT.__InternalSend(new __Usual(oSQ), "execute", new __Usual[0]) ;
			int nIDENT ;
			// Passing false for PrazdnyVyber means an empty result is not an error; only a Status
			// error makes this return 0.
			if (!(bool)ShowSelError_xide( false , false , new __Usual(oSQ) ))
			{
				return 0 ;
			}
			nIDENT = (int)RT.IVarGet(oSQ, "Identity") ;
			RT.__InternalSend(new __Usual(oSQ), "close", new __Usual[0]) ;
			return nIDENT ;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "oSQLErrorInfo" })]
		public static unsafe __Usual ShowError( params __Usual[] x )
		{
			__Usual u1 = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			List<IntPtr> pszList = new List<IntPtr>() ;
			try
			{
				string ok = "" ;
				// A NIL argument shows nothing.
				if (__Usual.__InexactNotEquals(u1, __Usual._NIL))
				{
					object oError = __Usual.ToObject(u1) ;
					if (RT.IsInstanceOf(oError, "SQLErrorInfo"))
					{
						// 64u is MB_ICONINFORMATION; the SQLState is shown as the caption.
						Win32.MessageBox(0 , new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)RT.IVarGet(oError, "ErrorMessage"), pszList)), new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)RT.IVarGet(oError, "SQLState"), pszList)), 64u ) ;
					}
					else
					{
// Chyba v SQLstdmethode
						ok = "Subsys: " + RT.AsString( RT.IVarGet(oError, "Subsystem") ) +" MethodSelf: " + RT.AsString( RT.IVarGet(oError, "MethodSelf") ) +
							" FuncSym: " + RT.AsString( RT.IVarGet(oError, "FuncSym") ) + " CallFuncSym: " + RT.AsString( RT.IVarGet(oError, "CallFuncSym") ) ;
						Win32.MessageBox(0 , new __Psz(XSharp.Internal.CompilerServices.String2Psz(ok, pszList)) , new __Psz(XSharp.Internal.CompilerServices.String2Psz((string)RT.IVarGet(oError, "Description"), pszList)) , 64u ) ;
					}
				}

				return __Usual._NIL ;
			}
			finally
			{
				// The unmanaged strings passed to MessageBox stay in pszList until here, so they
				// are released only after the call returns.
				XSharp.Internal.CompilerServices.String2PszRelease(pszList) ;
			}

		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "zobraz", "PrazdnyVyber", "pSel" })]
		public static __Usual ShowSelError_xide( params __Usual[] x )
		{
			int nArgs = x != null ? x.Length : 0 ;
			__Usual zobraz = nArgs >= 1 ? x[0] : __Usual._NIL ;
			__Usual PrazdnyVyber = nArgs >= 2 ? x[1] : __Usual._NIL ;
			__Usual pSel = nArgs >= 3 ? x[2] : __Usual._NIL ;
			try
			{
				__Usual clp = new __Usual(new Clipboard(new __Usual[0])) ;
				// A NIL zobraz or PrazdnyVyber means true.
				if (__Usual.__InexactEquals(zobraz, __Usual._NIL))
				{
					zobraz = true ;
				}
				if (__Usual.__InexactEquals(PrazdnyVyber, __Usual._NIL))
				{
					PrazdnyVyber = true ;
				}

				object oSel = __Usual.ToObject(pSel) ;
				if (G_MONITOR)
				{
					RT.__InternalSend(clp, "Clear", new __Usual[0]) ;
					RT.__InternalSend(clp, "Insert", new __Usual[] { RT.IVarGet(oSel, "SQLString") }) ;
					MONITOR( "ShowSelError_xide" , RT.IVarGet(oSel, "SQLString") ) ;
				}
				if (__Usual.__InexactNotEquals(RT.IVarGet(oSel, "Status"), new __Usual((object)null)))
				{
					OZT( "SQLSelect" , RT.IVarGet(__Usual.ToObject(RT.IVarGet(oSel, "Status")), "description") ) ;
					return false ;
				}
				// GoTop runs before the check, so BOF and EOF both true means the result set is
				// empty.
				RT.__InternalSend(pSel, "GoTop", new __Usual[0]) ;
				if ((bool)RT.IVarGet(oSel, "BOF") && (bool)RT.IVarGet(oSel, "EOF"))
				{
					if ((bool)zobraz)
					{
						OZT( RT.IVarGet(oSel, "NAME") + (__Usual)":Prázdny výber" , RT.IVarGet(oSel, "SQLString") ) ;
					}
					if ((bool)PrazdnyVyber)
					{
						return false ;
					}
				}
				return true ;
			}
			finally
			{
				// The defaults are written back into the caller's argument slots, matching
				// by-reference Clipper parameters.
				if (nArgs >= 1)
				{
					x[0] = zobraz ;
					if (nArgs >= 2)
					{
						x[1] = PrazdnyVyber ;
					}
				}
			}
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "stmt" })]
		public static __Usual SQLO( params __Usual[] x )
		{
			__Usual stmt = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			if (G_MONITOR)
			{
				// Answering no turns off G_MONITOR for later calls; the statement is still
				// returned unchanged.
				if (!(bool)OznamOtazka( "Kontrolné oznamy", stmt ))
				{
					G_MONITOR = false ;
				}
			}
			return stmt ;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pStmtSelect" })]
		public static __Usual SQLSel( params __Usual[] x )
		{
			__Usual pStmtSelect = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			SQLSelect oSQL ;
			__Usual clp = new __Usual(new Clipboard(new __Usual[0])) ;

			// The statement is lowercased but G_IRSP_DB is not, so the block matches only when
			// G_IRSP_DB is stored in lowercase.
			if (!RT.Empty((__Usual)G_IRSP_DB) && Core.At( G_IRSP_DB + ".dbo." , Core.Lower((string)pStmtSelect) ) != 0)
			{
				if (!G_THINK)
				{
					OZT( "Práca s "+ G_IRSP_DB +".dbo. mimo G_THINK je blokovaná" , pStmtSelect ) ;
					// Callers get a NULL object both when the statement is blocked and when it
					// fails, and a SQLSelect otherwise.
					return new __Usual((object)null) ;
				}
			}
			if (G_MONITOR)
			{
				// Declining turns off both monitor flags for later calls, but this statement is
				// still copied to the clipboard.
				if (!(bool)OznamOtazka( "Monitor" , pStmtSelect ))
				{
					G_MONITOR = false ;
					G_MONITOR1 = false ;
				}
				RT.__InternalSend(clp, "Clear", new __Usual[0]) ;
				RT.__InternalSend(clp, "Insert", new __Usual[] { pStmtSelect }) ;
			}
			if (G_MONITOR1)
			{
				// Each monitored statement is appended with CRLF, so G_TEST_BUF grows for as long
				// as G_MONITOR1 stays on.
				G_TEST_BUF = (string)((__Usual)G_TEST_BUF + (pStmtSelect + (__Usual)"\r\n")) ;
				ozttwrite( pStmtSelect ) ;
			}

			oSQL = new SQLSelect(new __Usual[] { pStmtSelect , new __Usual(oSpojenie1) }) ;
			oSQL.Execute(new __Usual[0]) ;
			if (__Usual.__InexactNotEquals(((DataServer)oSQL).Status, new __Usual((object)null)))
			{
				OZT( "Chyba SQLSelect" , RT.IVarGet(__Usual.ToObject(((DataServer)oSQL).Status), "description") + (__Usual)"\r\n" + (__Usual)"\r\n" + oSQL.SQLString ) ;     
				return new __Usual((object)null) ;
			}
			else
			{
				return new __Usual(oSQL) ;
			}
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pBarCode", "pIbaCislo" })]
		public static __Usual Code128C( params __Usual[] x )
		{
			__Usual pBarCode = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			__Usual pIbaCislo = x != null && x.Length >= 2 ? x[1] : __Usual._NIL ;
			int offset , soucet = 0 , vx , i ;
			string kod , kod1 , chk = "" , lcSymbols1 , lcString1 ;
			lcString1 = "}" ;
			// Weights for the first 49 digits of pBarCode; each digit is multiplied by the weight
			// at the same position and the products are summed.
			kod = "7864235978642359786423597864235978642359786423597" ;
			i = 1 ;
			while (true)
			{
				offset = (int)(RT.Val(RT.SubStr(new __Usual[] { kod, i, 1 })) * RT.Val(RT.SubStr(new __Usual[] { pBarCode, i, 1 }))) ;
				soucet = soucet + offset ;
				i = i + 1 ;
				if (i > RT.Len((__Usual)kod))
				{
					break ;
				}
			}
			// vx is always 1 to 11. For example, soucet 24 gives 24 % 11 = 2 and vx 9, so chk is
			// "9"; soucet 100 gives remainder 1 and vx 10, so chk is "0"; soucet 99 gives
			// remainder 0 and vx 11, so chk is "5".
			vx = 11 - soucet % 11 ;
			if (vx < 10)
			{
				chk = Core.AllTrim(RT.Str(new __Usual[] { vx })) ;
			}
			else if (vx == 10)
			{
				chk = "0" ; // 48
			}
			else if (vx == 11)
			{
				chk = "5" ; // 53
			}
			kod1 = (string)(pBarCode + (__Usual)chk) ;
			if (__Usual.__InexactNotEquals(pIbaCislo, __Usual._NIL) && (bool)pIbaCislo)
			{
				return kod1 ;
			}
			// A 49-digit pBarCode plus chk makes 50 digits, read here as 25 digit pairs, each
			// turned into one symbol.
			for (i = 1 ; i <= 25 ; i++)
			{
				lcSymbols1 = (string)Code128C_NajdiAscii( RT.SubStr(new __Usual[] { kod1 , 2 * i - 1 , 2 }) ) ;
				lcString1 += lcSymbols1 ;
			}
			// The leading "}" is skipped by starting at position 2, and "~" is appended only after
			// the checksum, so neither one enters the sum.
			chk = (string)Code128C_CheckSum( RT.SubStr(new __Usual[] { lcString1 , 2 }) ) ;
			lcString1 += chk + "~" ;
			return lcString1 ;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pString" })]
		public static __Usual Code128C_CheckSum( params __Usual[] x )
		{
			__Usual pString = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			int soucet , pozice , i ;
			__Array lcControlMatrix ;  //Array kontrolních znaků
			string lcSymbols ;
			lcSymbols = (string)pString ;
			// Each multi-character entry of the Code128C_NajdiAscii table becomes one character
			// here, so every symbol takes exactly one position in the weighted sum below.
			lcSymbols = RT.StrTran( new __Usual[] { lcSymbols , "ËËËË#" , "á" } ) ;
			lcSymbols = RT.StrTran( new __Usual[] { lcSymbols , "ËËËË$" , "ň" } ) ;
			lcSymbols = RT.StrTran( new __Usual[] { lcSymbols , "ËËËË%" , "ž" } ) ;
			lcSymbols = RT.StrTran( new __Usual[] { lcSymbols , "ËËËË&" , "š" } ) ;
			lcSymbols = RT.StrTran( new __Usual[] { lcSymbols , "ËËËË*" , "č" } ) ;

			// This table must keep the same order as the one in Code128C_NajdiAscii, with the
			// single replacement characters in place of its multi-character entries, or symbol
			// values stop matching.
			lcControlMatrix = new __Array(new __Usual[] {"!","\"","#","$","%","&","'","(",")", "*","+",",","-",".","/","0",
			"1","2","3","4","5","6","7","8","9",":",";","<","=",">","?","@","A","B","C","D","E","F",
			"G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z","[","\\","]",
			"^","_","`","a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t",
			"u","v","w","x","y","z","Â","á","Ä","ň","ž","Ç","š","É","č","Ë"}) ;

			//V tomto místě provádím výpočet kontrolního znaku

			i = 1 ;
			// Symbols are weighted by their 1-based position on top of 105. For example, values 12
			// and 34 at positions 1 and 2 give 105 + 12 + 68 = 185, and 185 % 103 = 82.
			soucet = 105 ;
			while (true)
			{
				if (i > RT.Len((__Usual)lcSymbols))
				{
					break ;
				}
				pozice = (int)RT.AScan( lcControlMatrix , RT.SubStr(new __Usual[] { lcSymbols , i , 1 }) ) ; //Najdi v kontrolní matici znak pBarCode (znak po číslo)
				// Characters missing from the table are skipped and add nothing.
				if (pozice != 0)
				{
					pozice -- ; //Protože pole začíná na nule
					soucet = soucet + i * pozice ; //Ke stávajícímu součtu přičítám hodnotu v MATRIXOVÉM dolaru
				}
				i ++ ;
			}
			soucet = soucet % 103 ; //Vytáhneme zbytek po celočíselném dělení modulem
			lcSymbols = (string)Code128C_NajdiAscii( Core.AllTrim( RT.Str( new __Usual[] { soucet } ) ) ) ; //Převedu (2) kontrolní znak na písmeno
			return lcSymbols ;
		}

		/// <summary>
		/// Overloaded method for ClipperCalling. function.
		/// </summary>
		/// <param name="x">parameter array for Overload resolution</param>
		/// <returns>
		/// The <see cref="__Usual" />.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pString" })]
		public static __Usual Code128C_NajdiAscii( params __Usual[] x )
		{
			__Usual pString = x != null && x.Length >= 1 ? x[0] : __Usual._NIL ;
			__Array lcSymbols ;

			lcSymbols = new __Array(new __Usual[] {"!","\"","#","$","%","&","'","(",")", "*","+",",","-",".","/","0",
			"1","2","3","4","5","6","7","8","9",":",";","<","=",">","?","@","A","B","C","D","E","F",
			"G","H","I","J","K","L","M","N","O","P","Q","R","S","T","U","V","W","X","Y","Z","[","\\","]",
			"^","_","`","a","b","c","d","e","f","g","h","i","j","k","l","m","n","o","p","q","r","s","t",
			"u","v","w","x","y","z","Â","ËËËË#","Ä","ËËËË$","ËËËË%","Ç","ËËËË&","É","ËËËË*","Ë",
			"I","Í","Î","â","{","|","}","~"}) ;
			// pString is parsed with Val, so both a two-digit pair ("00" to "99") and a checksum
			// value (0 to 102) pick a table entry.
			return lcSymbols[ (int)RT.Val((string)pString) ] ;
		}

	}
}
