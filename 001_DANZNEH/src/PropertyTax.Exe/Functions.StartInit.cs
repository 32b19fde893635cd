/*
 * Brings database tables up to date with the columns and column types the program expects, and
 * sets the shared fields of Global.Functions to their start-up values. The three
 * DoplnStrukturuTabuliek methods each run a series of numbered steps, some only when G_VERSION
 * holds a given string. Each step is one AlterTableAdd or AlterTableAlter call, and a failed step
 * only passes a message to OZT. Read_Samoneur_Paramsam fills server, URL and GDPR globals from the
 * paramsam table over oSpojenie1. InitGlobalSamo resets SQL_UCTZDROJ and InitGlobalEmail resets
 * GHttp_OPBK, and the read depends on both. Calling either init after the read would therefore
 * discard what the read set.
 */
using System.Linq;
using XSharp;

namespace PropertyTax.Exe
{
	public static partial class Functions
	{
		
		/// <summary>
		/// Each step below carries its own number, and that number is passed as the first argument
		/// to AlterTableAdd. A step runs only while pAlterPoc is below its number, so a caller can
		/// skip every step up to and including the value it passes. Numbers are unique across both
		/// version branches, which is why the second branch starts at 4.
		/// </summary>
		public  static XSharp.__Usual DoplnStrukturuTabuliek2023([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) {
			// Only the first argument is read, and any extra arguments are ignored. With no
			// arguments, pAlterPoc is NIL.
			XSharp.__Usual pAlterPoc = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
// The steps in this block run only when G_VERSION equals this exact string. The other branch below
// tests its own string, so an installation matches at most one of the two.
if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"Zalmezo"))
	{
		// The three arrays are parallel: column names, SQL types and default expressions, one
		// entry per column. The default "''" is an SQL empty-string literal, not an empty C#
		// string.
		if (pAlterPoc < (XSharp.__Usual)1) 
			if (!AlterTableAdd((XSharp.__Usual)1,(XSharp.__Usual)"DOKLADY",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"StavRegZaznamu"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(20)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"''"})))
				Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"DOKLADY - položka StavRegZaznamu nebola doplnená");

		// The default "'.F.'" is the quoted text .F. stored in a char(3) column.
		if (pAlterPoc < (XSharp.__Usual)2) 
			if (!AlterTableAdd((XSharp.__Usual)2,(XSharp.__Usual)"cispristup",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"zaokr_5centov"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(3)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"'.F.'"})))
				Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"cispristup - položka zaokr_5centov nebola doplnená");

		// Step 3 has a second gate: it runs only when G_OPBK is not empty. Example: with pAlterPoc
		// = 2 and G_OPBK empty, steps 1 to 3 all do nothing.
		if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
			{
				if (pAlterPoc < (XSharp.__Usual)3) 
			if (!AlterTableAdd((XSharp.__Usual)3,(XSharp.__Usual)"cispristup_opbk",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"zaokr_5centov"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(3)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"'.F.'"})))
				Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"cispristup_opbk - položka zaokr_5centov nebola doplnená");
				
			}
	}
	
			// This branch repeats steps 2 and 3 on the same tables, but under step numbers 4 and
			// 5. A counter that is already past 3 therefore still lets these steps run.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"BrireTia"))
	{
	// Same column, type and default as step 2, but taken only under this G_VERSION value.
	if (pAlterPoc < (XSharp.__Usual)4) 
			if (!AlterTableAdd((XSharp.__Usual)4,(XSharp.__Usual)"cispristup",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"zaokr_5centov"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(3)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"'.F.'"})))
				Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"cispristup - položka zaokr_5centov nebola doplnená");

		if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
			{
				if (pAlterPoc < (XSharp.__Usual)5) 
			if (!AlterTableAdd((XSharp.__Usual)5,(XSharp.__Usual)"cispristup_opbk",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"zaokr_5centov"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(3)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"'.F.'"})))
				Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"cispristup_opbk - položka zaokr_5centov nebola doplnená");
				
			}
			
	}

			// Always returns true, even when steps failed. A failure shows up only through the OZT
			// call, so the caller cannot tell success from failure through this result.
			return (XSharp.__Usual)true;
		}

		/// <summary>
		/// Uses the same resume-counter scheme as the 2023 method, with its own numbering starting
		/// again at 1. Steps in this method are both version-gated and unconditional.
		/// AlterTableAlter takes only names and types, with no default array.
		/// </summary>
		public  static XSharp.__Usual DoplnStrukturuTabuliek2024([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) {
			XSharp.__Usual pAlterPoc = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;

			// Steps 1 and 2 change existing ODPADY2024 columns in place, and only for this
			// G_VERSION value.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"Zalmezo"))
				{
					if (pAlterPoc < (XSharp.__Usual)1) 
					if (!AlterTableAlter((XSharp.__Usual)1,(XSharp.__Usual)"ODPADY2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"prevadzka"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(40)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2024 - položka prevadzka nebola zmenená na char(40)");
		
					if (pAlterPoc < (XSharp.__Usual)2) 
					if (!AlterTableAlter((XSharp.__Usual)2,(XSharp.__Usual)"ODPADY2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"frekvencia"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"int"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2024 - položka frekvencia nebola zmenená na int");
				}
			
			// Steps 3 to 6 apply one pair of changes twice. Each pair turns PocetOsob into
			// numeric(12,2) and adds two numeric(12,2) columns defaulting to 0. The first pair
			// targets ODPADY2024 and the second ODPADY2023.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"Pelnevel"))
				{
					if (pAlterPoc < (XSharp.__Usual)3) 
					if (!AlterTableAlter((XSharp.__Usual)3,(XSharp.__Usual)"ODPADY2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"PocetOsob"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(12,2)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2024 - položka PocetOsob nebola zmenená na numeric(12,2)");
		
					if (pAlterPoc < (XSharp.__Usual)4) 
					if (!AlterTableAdd((XSharp.__Usual)4,(XSharp.__Usual)"ODPADY2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"poplatok_predch_rok",(XSharp.__Usual)"vyuctovanie_predch_rok"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(12,2)",(XSharp.__Usual)"numeric(12,2)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"0",(XSharp.__Usual)"0"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2024 - položka poplatok_predch_rok,vyuctovanie_predch_rok nebola doplnená");

					// Same change as step 3, applied to the previous year's table.
					if (pAlterPoc < (XSharp.__Usual)5) 
					if (!AlterTableAlter((XSharp.__Usual)5,(XSharp.__Usual)"ODPADY2023",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"PocetOsob"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(12,2)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2023 - položka PocetOsob nebola zmenená na numeric(12,2)");
		
					if (pAlterPoc < (XSharp.__Usual)6) 
					if (!AlterTableAdd((XSharp.__Usual)6,(XSharp.__Usual)"ODPADY2023",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"poplatok_predch_rok",(XSharp.__Usual)"vyuctovanie_predch_rok"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(12,2)",(XSharp.__Usual)"numeric(12,2)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"0",(XSharp.__Usual)"0"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"ODPADY2023 - položka poplatok_predch_rok,vyuctovanie_predch_rok nebola doplnená");
				}
			
			// Steps 9 and 10 carry no version gate and run for every installation whose counter is
			// below them.
			if (pAlterPoc < (XSharp.__Usual)9) 
				if (!AlterTableAdd((XSharp.__Usual)9,(XSharp.__Usual)"SAMO",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"NovaVerzia"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(20)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"''"})))
					Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"SAMO - položka NovaVerzia nebola doplnená");	
				
			// Example: pAlterPoc = 9 skips steps 1 to 9 and starts here, whatever G_VERSION holds.
			if (pAlterPoc < (XSharp.__Usual)10) 
				if (!AlterTableAlter((XSharp.__Usual)10,(XSharp.__Usual)"KODY",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"HESLO"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(25)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"KODY - položka HESLO nebola zmenená na char(25)");		
			
			// The VEREJ2024 columns in this block and at step 14 are added and altered only for
			// this G_VERSION value.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"EvdeLia"))
				{
					if (pAlterPoc < (XSharp.__Usual)11) 
					if (!AlterTableAdd((XSharp.__Usual)11,(XSharp.__Usual)"VEREJ2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"parkzona",(XSharp.__Usual)"umiestnenie2"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"varchar(15)",(XSharp.__Usual)"varchar(30)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"''",(XSharp.__Usual)"''"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"VEREJ2024 - položka parkzona, umiestnenie2 nebola doplnená");
					
					if (pAlterPoc < (XSharp.__Usual)12) 
					if (!AlterTableAlter((XSharp.__Usual)12,(XSharp.__Usual)"VEREJ2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"spz"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(50)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"VEREJ2024 - položka SPZ nebola zmenená na char(50)");	
				}

			if (pAlterPoc < (XSharp.__Usual)13) 
				if (!AlterTableAlter((XSharp.__Usual)13,(XSharp.__Usual)"EVIDPOPL",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"NAZOV"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(60)"})))
					Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"EVIDPOPL - položka NAZOV nebola zmenená na char(60)");	

			
			// A second block gated by the same G_VERSION test. Step 14 runs after the
			// unconditional step 13.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"EvdeLia"))
				{
					if (pAlterPoc < (XSharp.__Usual)14) 
					if (!AlterTableAdd((XSharp.__Usual)14,(XSharp.__Usual)"VEREJ2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"meno"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(30)"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"''", (XSharp.__Usual)"''"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"VEREJ2024 - položka MENO nebola doplnená");
				}
			
			
			// The literal contains a non-ASCII character, so the match depends on G_VERSION
			// holding the same characters.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, (XSharp.__Usual)"Častá"))
				{
					if (pAlterPoc < (XSharp.__Usual)15) 
					if (!AlterTableAlter((XSharp.__Usual)15,(XSharp.__Usual)"VEREJ2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"VYMERA"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(7,2)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"VEREJ2024 - položka VYMERA nebola zmenená na numeric(7,2)");

					if (pAlterPoc < (XSharp.__Usual)16) 
					if (!AlterTableAlter((XSharp.__Usual)16,(XSharp.__Usual)"VEREJ2024",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"SADZBA"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"numeric(8,3)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"VEREJ2024 - položka SADZBA nebola zmenená na numeric(8,3)");

				}

			
				// An unconditional final step. It is the highest number in this method, so a
				// counter of 17 or more skips the whole method.
				if (pAlterPoc < (XSharp.__Usual)17) 
					if (!AlterTableAlter((XSharp.__Usual)17,(XSharp.__Usual)"EVIDPOPL",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"RCMANZEL"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(50)"})))
						Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"EVIDPOPL - položka RCMANZEL nebola zmenená na char(50)");

			// Always returns true, as the 2023 method does.
			return (XSharp.__Usual)true;
			
		}
		

		/// <summary>
		/// A single step for the 2025 tables, using the same counter scheme.
		/// </summary>
		public  static XSharp.__Usual DoplnStrukturuTabuliek2025([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) {
			XSharp.__Usual pAlterPoc = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
  	// With pAlterPoc at 1 or higher, nothing runs and the method only returns true.
  	if (pAlterPoc < (XSharp.__Usual)1) 
			if (!AlterTableAlter((XSharp.__Usual)1,(XSharp.__Usual)"P_ZURNAL2025",(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"objekt"}),(XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[]{(XSharp.__Usual)"char(30)"})))
				 Utilities.Functions.OZT((XSharp.__Usual)"Upozornenie",(XSharp.__Usual)"P_ZURNAL2025 - položka objekt nebola zmenená na char(30)");

			return (XSharp.__Usual)true;
		}


		/// <summary>
		/// Loads installation-wide values from the paramsam table into globals. It returns false
		/// only when the first query reports an error.
		/// </summary>
		public static XSharp.__Usual Read_Samoneur_Paramsam([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args) {
			string ccHodnota = "";
			VO.SQLSelect oServerParams;
			
			// When G_THINK is set, the method returns at once. No global is touched, so
			// GServerName, GHttp_OPBK and G_UCT_GDPR keep whatever values they had.
			if (Global.Functions.G_THINK)
				return (XSharp.__Usual)true;
			
			// The database name comes from SQL_UCTZDROJ, which InitGlobalSamo resets. That field
			// and oSpojenie1 must be set before this call.
			oServerParams = new VO.SQLSelect((XSharp.__Usual)("select hodnota from " + Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam where kod='NAZOV_SERVERA'"),Global.Functions.oSpojenie1);
			oServerParams.Execute();
			// On a failed select, GServerName is cleared before returning false, so a stale server
			// name never survives an error. The two later lookups are not made.
			if (!Utilities.Functions.ShowSelError_xide((XSharp.__Usual)false,(XSharp.__Usual)false,oServerParams)) {
				Global.Functions.GServerName = "";
				return (XSharp.__Usual)false;
			}
			// No matching row is treated as an empty server name, not as an error. Otherwise the
			// first row's hodnota is taken with surrounding spaces trimmed.
			if (oServerParams.EoF) Global.Functions.GServerName = "";
			else Global.Functions.GServerName= XSharp.Core.Functions.AllTrim((string)oServerParams.FIELDGET((XSharp.__Usual)SymbolTable._hodnota));
			oServerParams.Close();
			
			// GHttp_OPBK is overwritten only when the lookup returns a non-empty value. Otherwise
			// it keeps its earlier value, such as the empty string set by InitGlobalEmail.
			ccHodnota = (string)Utilities.Functions.SelectValueString((XSharp.__Usual)(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam"),(XSharp.__Usual)"HODNOTA",(XSharp.__Usual)"kod='IRSP_URL'");
			if (!XSharp.RT.Functions.Empty(ccHodnota))
				Global.Functions.GHttp_OPBK = XSharp.Core.Functions.AllTrim(ccHodnota);
				
			// Unlike the URL, this is assigned unconditionally, without trimming or an emptiness
			// check.
			Global.Functions.G_UCT_GDPR = (string)Utilities.Functions.SelectValueString((XSharp.__Usual)(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam"),(XSharp.__Usual)"HODNOTA",(XSharp.__Usual)"kod='GDPR'");

			return (XSharp.__Usual)true;
		}
		
	
		/// <summary>
		/// Clears the three HTTP address globals and returns NIL. Read_Samoneur_Paramsam may later
		/// refill GHttp_OPBK.
		/// </summary>
		public static  XSharp.__Usual  InitGlobalEmail([System.Runtime.CompilerServices.CompilerGenerated]params XSharp.__Usual[] args) {
			Global.Functions.GHttp  = "";
			Global.Functions.GHttp1  = "";
			Global.Functions.GHttp_OPBK = "";

			return XSharp.__Usual._NIL;
		}
			
	
		/// <summary>
		/// Resets the globals that hold the current person's or record's details, clipboard texts,
		/// flags and running amounts. Strings become empty, numbers zero and flags false.
		/// </summary>
		public static  XSharp.__Usual  InitGlobalPub([System.Runtime.CompilerServices.CompilerGenerated]params XSharp.__Usual[] args) {
			Global.Functions.G_ROK = "";
			Global.Functions.G_PRIEZV = "";
			Global.Functions.G_RODCIS = 0;
			Global.Functions.G_RODCIS1 = 0;
			// G_PRAV is a string, and its cleared value is the text .F., not an empty string.
			Global.Functions.G_PRAV = ".F.";
			Global.Functions.G_IDENT = "";
			Global.Functions.G_MENO = "";
			Global.Functions.G_TITUL = "";
			Global.Functions.G_RC = "";
			Global.Functions.G_ULICA = "";
			Global.Functions.G_PSC = "";
			Global.Functions.G_MESTO = "";
			Global.Functions.G_ID1 = "";
			Global.Functions.G_ID2 = "";
			Global.Functions.G_IDMENO = "";
			Global.Functions.G_ICO = "";

			// The two clipboard globals are cleared together with the record data, so nothing
			// copied from a previous record carries over.
			Global.Functions.CLIP_DIALOG1 = "";
			Global.Functions.CLIP_DIALOG2 = "";

			Global.Functions.G_TELEFON = "";
			Global.Functions.G_CHECKFYZ = false;
			Global.Functions.G_CHECKPRAV = false;
			Global.Functions.G_STAT = "";
			
			// The running sum is reset as an XSharp float, so it keeps its type for later
			// arithmetic.
			Global.Functions.G_TALMELOR_SUMA = (XSharp.__Float)0;
			Global.Functions.G_OPAK_TALMELOR = false;
			Global.Functions.G_TALMELOR_CISDOKL = "";
			
			Global.Functions.G_VEDUCI = "";

			return XSharp.__Usual._NIL;
		}
		
	
		/// <summary>
		/// Sets default table names and feature switches for the whole program, and returns NIL.
		/// </summary>
		public static  XSharp.__Usual  InitGlobalSamo([System.Runtime.CompilerServices.CompilerGenerated]params XSharp.__Usual[] args) {
			// Table names used elsewhere are read from these globals, not written as literals.
			Global.Functions.G_DBNAJOM = "NAJOM2013";
			Global.Functions.G_DBUHRADY = "uhrady";
			Global.Functions.G_DBESKRATKA = "E_SKRATKA";
			Global.Functions.G_DBBYT = "BYT";
			Global.Functions.G_DBSTAVBY = "STAVBY";
			Global.Functions.G_DBPOZEMKY = "POZEMKY";
			Global.Functions.G_DBAUTPRED = "AUTPRED";
			Global.Functions.G_DBAUTNEVYH = "AUTNEVYH";
			Global.Functions.G_DBPES = "PES";
			Global.Functions.G_UROK_BROWSER = "UROK_BROWSER";
			Global.Functions.G_PENALE_BROWSER = "PENALE_BROWSER";
			// Most switches default to false. The exceptions set to true are G_RC_LOMITKO,
			// G_ZURNAL, G_POZNAMKA and G_KONTROLA_RC.
			Global.Functions.G_BLOKUJ_ALL_UHRADY = false;
			Global.Functions.G_CISULIC = false;
			Global.Functions.G_RC_LOMITKO = true;
			Global.Functions.G_ZURNAL = true;						// Kniha dokl.
			Global.Functions.G_POSTA = false;
			Global.Functions.G_POSTA_DATABAZA = "";
			Global.Functions.G_EVIDOBYV = "";
			Global.Functions.G_IKNtext = "";
			Global.Functions.G_KATASTER = false;

			Global.Functions.G_POZNAMKA = true;
			Global.Functions.G_IbaJeden = false;
			// The count is set to 100 even though G_IbaJeden itself starts as false.
			Global.Functions.G_Pocet_IbaJeden =100;
			Global.Functions.G_PREPL_DO_POPLATKU = false;

			Global.Functions.G_ZALOHA = false;
			Global.Functions.G_HROMADNE_PENALE = false;
			Global.Functions.G_HROMADNE_UHRADY = false;
			Global.Functions.G_MAXPRAV = "";
			Global.Functions.G_MAXFYZ = "";
			Global.Functions.G_MAXDZN = "";
			Global.Functions.G_MAXPOPL = "";
			Global.Functions.G_BLOKUJ_AKTIVNU_PRACU = false;
			Global.Functions.G_ODBLOKUJ_AKTIVNU_PRACU = "";
			// Clearing SQL_UCTZDROJ here means it must be given a value again before
			// Read_Samoneur_Paramsam builds its queries from it.
			Global.Functions.SQL_UCTZDROJ = "";
			Global.Functions.G_SumyCezVIEW = false;
			Global.Functions.G_Trigger = false;
			Global.Functions.G_TriggerSAMO = false;
			Global.Functions.G_KONTROLA_RC = true;
			Global.Functions.G_POMERNA_CAST = "";
			Global.Functions.G_BLOKUJ_NEDOPLATKY = false;
			Global.Functions.G_StavbyIba10 = false;
			Global.Functions.G_PrerusOpakTalmelor =0;
			Global.Functions.G_PredpisDoDokladu = false;
			Global.Functions.G_PredpisDoMagDane = false;
			Global.Functions.GKontrolaPrenosuNedoplatkov =false;
			// Both rounding settings start with the same string value.
			Global.Functions.GZaokrSankcnyUrokRiadok ="D1";
			Global.Functions.GZaokrSankcnyUrokCelkom ="D1";
			Global.Functions.GUrok1 = false;
			Global.Functions.GPenale1 = false;
			Global.Functions.GZapniOZTT = false;
			Global.Functions.GAutomatickeVytvorenieDokladu = false;
			Global.Functions.GaktualizujEvidpoplzEvidobyv = false;
			Global.Functions.G_Aktualizuj_Evidpopl_z_EO = false;

			return XSharp.__Usual._NIL;
		}

	}
}
