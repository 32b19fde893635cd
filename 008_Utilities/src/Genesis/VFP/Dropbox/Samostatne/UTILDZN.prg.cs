/*
 * Checks a password against a policy whose minimum length is read from the PARAMSAM table, then
 * verifies a user's login either against an MD5 hex hash computed by the SQL server or by
 * case-insensitive text comparison. kontrola_zakodovaneho_hesla drives the login check: SQLnasiel
 * reads the HASH_LOGIN flag, KOHES checks the policy with its messages suppressed, SQLnajdi_heslo
 * fetches the stored password and SQLnajdi_master hashes the entered one. The query helpers build
 * SELECT text from table, column and condition fragments and run it on the shared connection
 * oSpojenie1. CreateOleObjectTRimel fills the global GOLEAutoObjectTrimel object with database
 * names and login data chosen from the server name, and SP4_ReOpenDzNOkno re-runs a browser's
 * query and repositions it by record number or TMST value.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using VO;

#pragma warning disable 1591

namespace Utilities
{
	public static partial class Functions
	{
		[ClipperCallingConvention(new string[] { "HESLO", "bezoznamu" })]
		public static __Usual KOHES(params __Usual[] __ClippArgs) 
		{
			var heslo = __ClippArgs != null && __ClippArgs.Length >= 1 ? __ClippArgs[0] : __Usual._NIL;
			// Any non-NIL second argument suppresses the error boxes; kontrola_zakodovaneho_hesla
			// passes "bez oznamu" for this.
			var oznam = __ClippArgs != null && __ClippArgs.Length >= 2 ? __ClippArgs[1] : __Usual._NIL;

			UInt32 i;
			bool lPlatnoststi;
			bool ldlzkaDostacujuca;
			bool lVelkePismenoUloha;
			bool lCisloUloha;

			// The minimum length comes from the PARAMSAM row KOD='KOHESDL' as text; if the row is
			// missing, SQLnajdi_heslo returns " ", Val gives 0 and every length passes.
			UInt32 dlzka = (UInt32) XSharp.RT.Functions.Val((string)SQLnajdi_heslo(Global.Functions.SQL_UCTZDROJ +".dbo.PARAMSAM", "hodnota","KOD='KOHESDL'"));
			ldlzkaDostacujuca = true;
			// Example: with dlzka 8, "Abc1234" has length 7 and fails here.
			if (XSharp.RT.Functions.Len(heslo) < dlzka)
			{
				ldlzkaDostacujuca = false;
				// This message covers only the length; the combined message below is shown too, so
				// a short password with no second argument produces two boxes.
				if (__Usual.__InexactEquals(oznam, __Usual._NIL))
				{
					((TextBox)new ErrorBox(__Usual._NIL, "Heslo nesmie byť kratšie ako "+XSharp.RT.Functions.Str(dlzka,2,0)+" znakov")).Show();
				}
			}
			lVelkePismenoUloha = false;
			// Positions are 1-based for SubStr; only ASCII A–Z counts as an uppercase letter, so
			// an accented capital does not satisfy this rule.
			for(i = 1; i <= XSharp.RT.Functions.Len(heslo); i++) 
			{
				if (XSharp.Core.Functions.Instr(XSharp.RT.Functions.SubStr(heslo,i,1),"ABCDEFGHIJKLMNOPQRSTUVWXYZ"))
				{
					lVelkePismenoUloha = true;
					break;
				}
			}
			lCisloUloha = false;
			for(i = 1; i <= XSharp.RT.Functions.Len(heslo); i++) 
			{
				if (XSharp.Core.Functions.Instr(XSharp.RT.Functions.SubStr(heslo,i,1),"0123456789"))
				{
					lCisloUloha = true;
					break;
				}
			}
			
			lPlatnoststi = true;
			for(i = 1; i <= XSharp.RT.Functions.Len(heslo); i++) 
			{
				// Any character outside ASCII letters and digits, such as a space, "!" or an
				// accented letter, makes the password invalid; "Heslo1!" fails on "!".
				if (!XSharp.Core.Functions.Instr(XSharp.RT.Functions.SubStr(heslo,i,1),"0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz"))
				{
					lPlatnoststi = false;
					break;
				}
			}
			// A lowercase letter is not required: with dlzka 8, "ABCDEFG1" passes, while
			// "abcdefg1" fails for lacking an uppercase letter.
			if (!(ldlzkaDostacujuca && lVelkePismenoUloha && lCisloUloha) || !lPlatnoststi)
			{
				if (__Usual.__InexactEquals(oznam, __Usual._NIL))
				{
					((TextBox)new ErrorBox(__Usual._NIL, "Heslo nesplňuje predpísané podmienky : \r\n\r\n- nesmie byť kratšie ako "+XSharp.RT.Functions.Str(dlzka,2,0)+" znakov\r\n- nesmie obsahovať diakritiku\r\n- musí obsahovať aspoň jedno číslo\r\n- musí obsahovať aspoň jedno veľké písmeno")).Show();
				}
				return false;
			}
			return true;
		}
		[ClipperCallingConvention(new string[] { "uziv", "nacitane_HESLO" })]
		public static __Usual kontrola_zakodovaneho_hesla(params __Usual[] __ClippArgs) 
		{
			var uziv = __ClippArgs != null && __ClippArgs.Length >= 1 ? __ClippArgs[0] : __Usual._NIL;
			var nacitaneheslo = __ClippArgs != null && __ClippArgs.Length >= 2 ? __ClippArgs[1] : __Usual._NIL;

			var heslo = "";
			var istopersonal = "";
			var lt_ades = false;
			// The policy is checked only when HASH_LOGIN is ANO, and before the user lookup, so a
			// password breaking the policy is rejected even if it matches the stored one.
			if ((bool)SQLnasiel(Global.Functions.SQL_UCTZDROJ + ".dbo.PARAMSAM", "KOD='HASH_LOGIN' and HODNOTA='ANO'")) 
				if (!(bool)KOHES(nacitaneheslo, "bez oznamu")) 
				{
					((TextBox)new ErrorBox(__Usual._NIL, "Pozor, prihlasovacie heslo nesplňuje stanovené požiadavky")).Show();
					return false;
				}
			// A row for this user with a non-blank exe column blocks the login; EscapeSql doubles
			// single quotes in the user name before it goes into the condition.
			if ((bool)SQLnasiel(Global.Functions.SQL_UCTZDROJ+".dbo.A_USER", "UZIVATEL='"+EscapeSql(uziv)+"' and exe>' '")) 
			{
				lt_ades=true;
				((TextBox)new ErrorBox(__Usual._NIL, "Nepovolené prihlasovanie na archívneho užívateľa")).Show();
				return false;
			}
			// For an unknown user SQLnajdi_heslo returns " ", which trims to an empty string and
			// cannot equal a 32-character hash.
			heslo = (string)SQLnajdi_heslo(Global.Functions.SQL_UCTZDROJ + ".dbo.A_USER", "HESLO", "Uzivatel='"+EscapeSql(uziv)+"'");
			if ((bool)SQLnasiel(Global.Functions.SQL_UCTZDROJ + ".dbo.PARAMSAM", "KOD='HASH_LOGIN' and HODNOTA='ANO'")) 
			{
				// The server computes MD5 of the trimmed entered password; convert style 2 yields
				// uppercase hex without a 0x prefix, and the C# comparison below is
				// case-sensitive, so the stored HESLO must be in that exact form.
				istopersonal = (string)SQLnajdi_master("convert(varchar, HashBytes('MD5', '"+ XSharp.Core.Functions.AllTrim((string)nacitaneheslo)          +"'), 2)");
				if (XSharp.Core.Functions.AllTrim(istopersonal) != XSharp.Core.Functions.AllTrim(heslo)) 
				{
					lt_ades=true;
					((TextBox)new ErrorBox(__Usual._NIL, "Chybné meno alebo heslo  v Autorizácii (HASH_LOGIN='ANO') ")).Show();
					return false;
				}
			}
			else
				if (XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Upper((string)nacitaneheslo)) != XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Upper(heslo))) 
				{
					// Without hashing both sides are trimmed and uppercased, so an entered "heslo"
					// matches a stored "HESLO ".
					lt_ades=true;
					((TextBox)new ErrorBox(__Usual._NIL, "Chybné meno alebo heslo  v Autorizácii (HASH_LOGIN='NIE')")).Show();
					return false;
			}
			if (lt_ades) 
				return false;
			return true;
		}
		/// <summary>
		/// Example: "O'Neil" becomes "O''Neil"; non-string values are returned unchanged.
		/// </summary>
		private static __Usual EscapeSql_Genesis(__Usual value) // second copy of Functions.Acis.cs EscapeSql(__Usual): the calls here use that one
		{
			if (XSharp.RT.Functions.IsString(value))
				return ((string)value).Replace("'", "''");
			return value;
		}
		[ClipperCallingConvention(new string[] { "tab", "stlpec", "podmienka" })]
		public static __Usual SQLnajdi_heslo(params __Usual[] __ClippArgs) 
		{
			#region DEFAULTS
			int PCount = __ClippArgs == null ? 0 : __ClippArgs.Length;
			__Usual tab = PCount >= 1 ? __ClippArgs[0] : __Usual._NIL;
			__Usual stlpec = PCount >= 2 ? __ClippArgs[1] : __Usual._NIL;
			__Usual podmienka = PCount >= 3 ? __ClippArgs[2] : __Usual._NIL;
			#endregion

			SQLSelect do1;
			var cmd = "";
			var vysledok = "";
			// Aliasing the column as hodn lets the reader below use one field name; for example
			// "hodnota", "X.dbo.PARAMSAM" and "KOD='KOHESDL'" give "Select hodn=hodnota from
			// X.dbo.PARAMSAM where KOD='KOHESDL'".
			cmd = (string)("Select hodn="+stlpec);
			var cmdtest = !__Usual.__InexactEquals(tab, __Usual._NIL);
			if (cmdtest) cmd = (string)(cmd + " from " + tab);
			// The WHERE clause is added only for a non-NIL, non-empty condition; a NIL table
			// leaves a bare expression select.
			if (!__Usual.__InexactEquals(podmienka, __Usual._NIL) && !XSharp.RT.Functions.Empty(podmienka)) cmd = (string)(cmd + " where " + podmienka);
			do1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
			do1.Execute();
			if (__Usual.ToObject(do1.Status) != null) 
				((TextBox)new ErrorBox(__Usual._NIL, "Nepovolené prihlasovanie na archívneho užívateľa")).Show();
			// BoF true means no row came back, and the result is then a single space;
			// non-character values are turned into text with Str.
			if (!(bool)do1.BoF)
			{
				if (XSharp.RT.Functions.ValType(do1.FIELDGET("hodn")) == "C")
					vysledok = (string)do1.FIELDGET("hodn");
				else
					vysledok = XSharp.RT.Functions.Str(do1.FIELDGET("hodn"));
			}
			else
				vysledok = " ";
			do1.Close();
			return vysledok;
		}
		[ClipperCallingConvention(new string[] { "prikaz" })]
		public static __Usual SQLnajdi_master(params __Usual[] __ClippArgs) 
		{
			#region DEFAULTS
			int PCount = __ClippArgs == null ? 0 : __ClippArgs.Length;
			__Usual prikaz = PCount >= 1 ? __ClippArgs[0] : __Usual._NIL;
			#endregion

			SQLSelect do1;
			var vysledok = "";
			// prikaz is a bare SQL expression with no FROM clause; the result is kept only when it
			// is character data, otherwise, or with no row, an empty string is returned.
			var cmd = "Select hodn="+prikaz;
			do1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
			do1.Execute();
			if (!(bool)do1.BoF) 
			{
				if (XSharp.RT.Functions.ValType(do1.FIELDGET("hodn")) == "C")
					vysledok = (string)do1.FIELDGET("hodn");
				else
					vysledok = "";
			}
			do1.Close();
			return vysledok;
		}
		[ClipperCallingConvention(new string[] { "tab", "podmienka" })]
		public static __Usual SQLnasiel(params __Usual[] __ClippArgs) 
		{
			#region DEFAULTS
			int PCount = __ClippArgs == null ? 0 : __ClippArgs.Length;
			__Usual tab = PCount >= 1 ? __ClippArgs[0] : __Usual._NIL;
			__Usual podmienka = PCount >= 2 ? __ClippArgs[1] : __Usual._NIL;
			#endregion

			SQLSelect do1;
			var cmd = "";
			// top 1 only tests whether a matching row exists.
			cmd = (string)("Select top 1 * from "+tab);
			if (!__Usual.__InexactEquals(podmienka, __Usual._NIL) && !XSharp.RT.Functions.Empty(podmienka)) cmd = (string)(cmd + " where " + podmienka);
			do1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
			do1.Execute();
			// On a query error the command text is shown and false is returned, so callers cannot
			// tell an error from a missing row.
			if (__Usual.ToObject(do1.Status) != null) 
			{
				((TextBox)new ErrorBox(__Usual._NIL, cmd)).Show();
				return false;
			}
			if ((bool)do1.BoF) 
			{
				do1.Close();
				return false;
			}
			else
			{
				do1.Close();
				return true;
			}
		}
		[ClipperCallingConvention(new string[] { })]
		public static __Usual CreateOleObjectTRimel(params __Usual[] __ClippArgs) 
		{
			vs2012lib.Konzola.WriteBeginningLine("WebSluzby1.CreateOleObjectTRimel()");
			string hash=""; var cmd ="";
			// The server's own name is read into hash and used as the server for the login data
			// below.
			cmd = "select SERVERPROPERTY('ServerName') as servername";
            SQLSelect do1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
			do1.Execute();
			// ShowSelError_xide returning false marks a failed query; OZT records the command and
			// false is returned.
			if (!(bool)ShowSelError_xide(false, false, do1))
			{
				OZT("CreateOleObjectTRimel()",cmd);
				return false;
			}
			hash = (string)do1.FIELDGET("servername");
			do1.Close();
			vs2012lib.Trimel.Sql.Databazy GOLEAutoObjectTrimel_Databazy = (vs2012lib.Trimel.Sql.Databazy)__Usual.ToObject(XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "CreateObject", "vs2012lib.Trimel.Sql.Databazy"));
			// Pridaj registers logical names DaP, Samoneur and Posta with database names; the last
			// two only when their globals are not empty.
			GOLEAutoObjectTrimel_Databazy.Pridaj("DaP", Global.Functions.SQL_DATABAZA);
			if (!XSharp.RT.Functions.Empty(Global.Functions.SQL_UCTZDROJ)) GOLEAutoObjectTrimel_Databazy.Pridaj("Samoneur", Global.Functions.SQL_UCTZDROJ);
			// For other servers the reported name is tried first; if OverSQLSpojenie fails and
			// SQL_UCTZDROJ is set, hash is replaced by the PARAMSAM NAZOV_SERVERA value.
			if (hash != "devhost.example")
			{
				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "NastavPrihlasovacieUdaje", hash, "<SQL_USER>", "<SQL_PASSWORD>", GOLEAutoObjectTrimel_Databazy);
				if (!(bool)XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "OverSQLSpojenie")
					&& !XSharp.RT.Functions.Empty(Global.Functions.SQL_UCTZDROJ))
				{
					cmd = "select HODNOTA as servername from "+Global.Functions.SQL_UCTZDROJ+ ".dbo.PARAMSAM where KOD='NAZOV_SERVERA'";
		            do1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
					do1.Execute();
					if (!(bool)ShowSelError_xide(false, false, do1))
					{
						OZT("CreateOleObjectTRimel()",cmd);
						return false;
					}
					hash = (string)do1.FIELDGET("servername");
					do1.Close();
				}
			}
			if (!XSharp.RT.Functions.Empty(Global.Functions.G_POSTA_DATABAZA)) GOLEAutoObjectTrimel_Databazy.Pridaj("Posta", Global.Functions.G_POSTA_DATABAZA);
			// The final login data depend on the server name and GTrimelOwner; a non-owner gets an
			// empty user and password.
			if (hash == "devhost.example")
				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "NastavPrihlasovacieUdaje", hash, "sa", "<SA_PASSWORD>", GOLEAutoObjectTrimel_Databazy);
			else
				if (Global.Functions.GTrimelOwner)
					XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "NastavPrihlasovacieUdaje", hash, "<SQL_USER>", "<SQL_PASSWORD>", GOLEAutoObjectTrimel_Databazy);
				else
					XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "NastavPrihlasovacieUdaje", hash, "", "", GOLEAutoObjectTrimel_Databazy);
			// A failure in the DMS setup is only written to the console; the function still
			// returns NIL.
			if (!(bool)XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(Global.Functions.GOLEAutoObjectTrimel, "O_DMS"), "Try_Nastav_Databazy_DMS", __Usual._NIL))
				vs2012lib.Konzola.WriteLine("WebSluzby1.CreateOleObjectTRimel()",  "Chyba pri Nastav_Databazy_DMS()");
            vs2012lib.Konzola.WriteEndLine("WebSluzby1.CreateOleObjectTRimel()");
            return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "GoToRecno", "TimeStamp", "pAktBrowser" })]
		public static __Usual SP4_ReOpenDzNOkno(params __Usual[] __ClippArgs) 
		{
			#region DEFAULTS
			int PCount = __ClippArgs == null ? 0 : __ClippArgs.Length;
			__Usual GoToRecno = PCount >= 1 ? __ClippArgs[0] : __Usual._NIL;
			__Usual TimeStamp = PCount >= 2 ? __ClippArgs[1] : __Usual._NIL;
			__Usual pAktBrowser = PCount >= 3 ? __ClippArgs[2] : __Usual._NIL;
			#endregion

			string scmd;
			SQLSelect oSel;
			if (__Usual.__InexactEquals(TimeStamp, __Usual._NIL)) 
				TimeStamp = "";
			scmd = "";
			// The query text is taken from the browser's server object and re-executed on the
			// shared connection, giving a fresh result set.
			scmd = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(pAktBrowser), "server")), "SQLString");
			oSel = new SQLSelect(scmd, Global.Functions.oSpojenie1);
			oSel.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSel))
				return __Usual._NIL;
			// With no rows, the filter globals are cleared, FORMATNAME is set and the browser
			// window is closed instead of being reloaded.
			if ((bool)oSel.EoF && (bool)oSel.BoF) 
			{
				Global.Functions.UnicavoFilter = "";
				Global.Functions.PodmTried = "";
				Global.Functions.FORMATNAME = "EVIDPOPL";
				XSharp.RT.Functions.Send(pAktBrowser, "EndWindow", true);
				return __Usual._NIL;
			}

			if (!__Usual.__InexactEquals(GoToRecno, __Usual._NIL)) 
			{
				// For a record number above RecCount the cursor is moved to the top and then the
				// bottom before GoTo.
				if (GoToRecno > oSel.RecCount) 
				{
					oSel.GoTop();
					oSel.GoBottom();
				}
				oSel.GoTo(GoToRecno);
			}
			// A timestamp search restarts from the top, so it overrides any GoToRecno position;
			// "EOF" means the last record, and with no TMST match the cursor ends at EoF.
			if (XSharp.RT.Functions.Len(TimeStamp) != 0) 
			{
				oSel.GoTop();
				if (__Usual.__InexactEquals(TimeStamp, "EOF")) 
				{
					oSel.GoBottom();
				}
				else
				{
					while (!(bool)oSel.EoF) 
					{
						if (oSel.FIELDGET("TMST") == TimeStamp) 
							break;
						oSel.Skip();
					}
				}
			}
			// The repositioned selection is handed to the browser with USE, then StavRiadok is
			// sent to it.
			XSharp.RT.Functions.Send(pAktBrowser, "USE", oSel);
			XSharp.RT.Functions.Send(pAktBrowser, "StavRiadok");
			return __Usual._NIL;
		}
		[ClipperCallingConvention(new string[] { })]
		public static __Usual F_ReOpenPoplatokOkno(params __Usual[] __ClippArgs) 
		{
			// Only shows a notice through OZT and returns NIL.
			OZT(" iba oznam nepoužíva sa ","ReOpenPoplatokOkno() Class DataWindo w");
			return __Usual._NIL;
		}
	}
}


#pragma warning restore 1591
