/*
 * Rewrites a formula string so that it refers to dynamic memory variables instead of program
 * globals, and returns the rewritten text. StrtranPreVista first opens a memvar scope and declares
 * a long list of PUB_, PP and PP_PUB variables, each loaded with the current value of a global or
 * a PublicVariable member. It then applies a fixed sequence of textual replacements to the
 * formula. These include A_PUB[ to PP_PUB[, handing PUB1 to PUB9 references to Evaluate_PUBB,
 * inlining GEuroKurz as a number, and finally mapping every G_ prefix to PUB_. The scope is
 * released in a finally block, so the declared variables exist only while the rewriting runs,
 * including during the Evaluate_PUBB call.
 */
using XSharp;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.Common;
using System.Runtime.CompilerServices;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using Usual = XSharp.__Usual;



namespace TALMELOR 

{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions 
	{
		/// <summary>
		/// The StrtranPreVista function.
		/// </summary>
		/// <returns>
		/// The rewritten formula.
		/// </returns>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pParam1" })]
		public static Usual StrtranPreVista(  params Usual[] x  )
		{
			// The method takes its arguments through a Clipper-style params array, so a call with
			// no arguments gives a null or empty array; paramCount then becomes 0 instead of
			// throwing.
			int paramCount = x != null ? x.Length : 0;
			// Only the first argument is used, as the formula text; any further arguments are
			// ignored, and a missing one becomes NIL.
			Usual pFormula = paramCount >= 1 ? x[0] : Usual._NIL;

			// Opens a runtime memvar scope and keeps its handle, which the finally block passes to
			// __MemVarRelease so that every variable declared below is released when the method
			// exits.
			int memVarScope = __MemVarInit();
			// The try/finally ties the release of the memvar scope to every exit path, whether the
			// method returns normally or an exception escapes from the casts, Evaluate_PUBB or the
			// logging call.
			try
			{
			// Working copy of the formula; each replacement step below reads and reassigns it, so
			// the steps compound in the order they appear.
			string cFormula = "";
			// Each pair of calls declares a memvar and then stores the current global under the
			// PUB_ name. After the G_ to PUB_ rewrite at the end, a formula reference such as
			// G_POMOCNA1 reads the value copied here.
			__MemVarDecl("PUB_POMOCNA1", false);
			__MemVarPut("PUB_POMOCNA1",(Usual)(Global.Functions.G_POMOCNA1));
			__MemVarDecl("PUB_POMOCNA2", false);
			__MemVarPut("PUB_POMOCNA2",(Usual)(Global.Functions.G_POMOCNA2));
			__MemVarDecl("PUB_IbanGen", false);
			__MemVarPut("PUB_IbanGen",(Usual)(Global.Functions.G_IbanGen));
			__MemVarDecl("PUB_VARSYM", false);
			__MemVarPut("PUB_VARSYM",(Usual)(Global.Functions.G_VARSYM));
			__MemVarDecl("PUB_IBAN_CISBANUCET", false);
			__MemVarPut("PUB_IBAN_CISBANUCET",(Usual)(Global.Functions.G_IBAN_CISBANUCET));
			__MemVarDecl("PUB_SUMA_PAY", false);
			__MemVarPut("PUB_SUMA_PAY",(Usual)(Global.Functions.G_SUMA_PAY));
			__MemVarDecl("PUB_aPenale_browser", false);
			__MemVarPut("PUB_aPenale_browser",(Usual)(Global.Functions.G_aPenale_browser));
			__MemVarDecl("PUB_POPIS", false);
			__MemVarPut("PUB_POPIS",(Usual)(Global.Functions.G_POPIS));
			__MemVarDecl("PUB_SelectRozne", false);
			__MemVarPut("PUB_SelectRozne",(Usual)(Global.Functions.G_SelectRozne));
			__MemVarDecl("PUB_TalmelorVzor_dzn", false);
			__MemVarPut("PUB_TalmelorVzor_dzn",(Usual)(Global.Functions.G_TalmelorVzor_dzn));
			__MemVarDecl("PUB_TalmelorVzor_meno", false);
			__MemVarPut("PUB_TalmelorVzor_meno",(Usual)(Global.Functions.G_TalmelorVzor_meno));
			__MemVarDecl("PUB_ROZDEL", false);
			__MemVarPut("PUB_ROZDEL",(Usual)(Global.Functions.G_ROZDEL));
			__MemVarDecl("PUB_TMST", false);
			__MemVarPut("PUB_TMST",(Usual)(Global.Functions.G_TMST));
			// Eight numbered PUB_HodnotaNPreVymerDZN variables, N from 1 to 8, each take the
			// global with the same suffix. Adding a ninth needs both a global and a matching
			// declaration pair here.
			__MemVarDecl("PUB_Hodnota1PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota1PreVymerDZN",(Usual)(Global.Functions.G_Hodnota1PreVymerDZN));
			__MemVarDecl("PUB_Hodnota2PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota2PreVymerDZN",(Usual)(Global.Functions.G_Hodnota2PreVymerDZN));
			__MemVarDecl("PUB_Hodnota3PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota3PreVymerDZN",(Usual)(Global.Functions.G_Hodnota3PreVymerDZN));
			__MemVarDecl("PUB_Hodnota4PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota4PreVymerDZN",(Usual)(Global.Functions.G_Hodnota4PreVymerDZN));
			__MemVarDecl("PUB_Hodnota5PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota5PreVymerDZN",(Usual)(Global.Functions.G_Hodnota5PreVymerDZN));
			__MemVarDecl("PUB_Hodnota6PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota6PreVymerDZN",(Usual)(Global.Functions.G_Hodnota6PreVymerDZN));
			__MemVarDecl("PUB_Hodnota7PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota7PreVymerDZN",(Usual)(Global.Functions.G_Hodnota7PreVymerDZN));
			__MemVarDecl("PUB_Hodnota8PreVymerDZN", false);
			__MemVarPut("PUB_Hodnota8PreVymerDZN",(Usual)(Global.Functions.G_Hodnota8PreVymerDZN));
			__MemVarDecl("PUB_aPesRozhodnutie", false);
			__MemVarPut("PUB_aPesRozhodnutie",(Usual)(Global.Functions.G_aPESRozhodnutie));
			__MemVarDecl("PUB_aAutpredRozhodnutie", false);
			__MemVarPut("PUB_aAutpredRozhodnutie",(Usual)(Global.Functions.G_aAutpredRozhodnutie));
			__MemVarDecl("PUB_aAutnevyhRozhodnutie", false);
			__MemVarPut("PUB_aAutnevyhRozhodnutie",(Usual)(Global.Functions.G_aAutnevyhRozhodnutie));
			// These PUB_ names match the G_ globals letter for letter apart from the prefix, so
			// the textual G_ to PUB_ rewrite reaches them without any special case.
			__MemVarDecl("PUB_CISLO_KONANIA", false);
			__MemVarPut("PUB_CISLO_KONANIA",(Usual)(Global.Functions.G_CISLO_KONANIA));
			__MemVarDecl("PUB_CISLO_ROZHODNUTIA", false);
			__MemVarPut("PUB_CISLO_ROZHODNUTIA",(Usual)(Global.Functions.G_CISLO_ROZHODNUTIA));
			__MemVarDecl("PUB_PocetPreVymerpes", false);
			__MemVarPut("PUB_PocetPreVymerpes",(Usual)(Global.Functions.G_PocetPreVymerPES));
			__MemVarDecl("PUB_SadzbaPreVymerpes", false);
			__MemVarPut("PUB_SadzbaPreVymerpes",(Usual)(Global.Functions.G_SadzbaPreVymerPES));
			__MemVarDecl("PUB_SumaPreVymerpes", false);
			__MemVarPut("PUB_SumaPreVymerpes",(Usual)(Global.Functions.G_SumaPreVymerPES));
			__MemVarDecl("PUB_PocetPreVymerAUP", false);
			__MemVarPut("PUB_PocetPreVymerAUP",(Usual)(Global.Functions.G_PocetPreVymerAUP));
			__MemVarDecl("PUB_SadzbaPreVymerAUP", false);
			__MemVarPut("PUB_SadzbaPreVymerAUP",(Usual)(Global.Functions.G_SadzbaPreVymerAUP));
			__MemVarDecl("PUB_SumaPreVymerAUP", false);
			__MemVarPut("PUB_SumaPreVymerAUP",(Usual)(Global.Functions.G_SumaPreVymerAUP));
			__MemVarDecl("PUB_PocetPreVymerAUN", false);
			__MemVarPut("PUB_PocetPreVymerAUN",(Usual)(Global.Functions.G_PocetPreVymerAUN));
			__MemVarDecl("PUB_SadzbaPreVymerAUN", false);
			__MemVarPut("PUB_SadzbaPreVymerAUN",(Usual)(Global.Functions.G_SadzbaPreVymerAUN));
			__MemVarDecl("PUB_SumaPreVymerAUN", false);
			__MemVarPut("PUB_SumaPreVymerAUN",(Usual)(Global.Functions.G_SumaPreVymerAUN));
			__MemVarDecl("PUB_FUNKCIA", false);
			__MemVarPut("PUB_FUNKCIA",(Usual)(Global.Functions.G_FUNKCIA));
			__MemVarDecl("PUB_MENO_STAROSTU", false);
			__MemVarPut("PUB_MENO_STAROSTU",(Usual)(Global.Functions.G_MENO_STAROSTU));
			__MemVarDecl("PUB_VEDUCI", false);
			__MemVarPut("PUB_VEDUCI",(Usual)(Global.Functions.G_VEDUCI));
			__MemVarDecl("PUB_CISLO_VZN", false);
			__MemVarPut("PUB_CISLO_VZN",(Usual)(Global.Functions.G_CISLO_VZN));
			__MemVarDecl("PUB_V_OBCI", false);
			__MemVarPut("PUB_V_OBCI",(Usual)(Global.Functions.G_V_OBCI));
			__MemVarDecl("PUB_V_MESTE", false);
			__MemVarPut("PUB_V_MESTE",(Usual)(Global.Functions.G_V_MESTE));
			__MemVarDecl("PUB_POBOCKA", false);
			__MemVarPut("PUB_POBOCKA",(Usual)(Global.Functions.G_POBOCKA));
			__MemVarDecl("PUB_KS_pre_vymer", false);
			__MemVarPut("PUB_KS_pre_vymer",(Usual)(Global.Functions.G_KS_PRE_VYMER));
			__MemVarDecl("PUB_Ucet_pre_vymer", false);
			__MemVarPut("PUB_Ucet_pre_vymer",(Usual)(Global.Functions.G_UCET_PRE_VYMER));
			__MemVarDecl("PUB_PocetSplDzn", false);
			__MemVarPut("PUB_PocetSplDzn",(Usual)(Global.Functions.G_PocetSplDzn));
			__MemVarDecl("PUB_PocetSplPes", false);
			__MemVarPut("PUB_PocetSplPes",(Usual)(Global.Functions.G_PocetSplPes));
			__MemVarDecl("PUB_PocetSplAup", false);
			__MemVarPut("PUB_PocetSplAup",(Usual)(Global.Functions.G_PocetSplAup));
			__MemVarDecl("PUB_PocetSplAun", false);
			__MemVarPut("PUB_PocetSplAun",(Usual)(Global.Functions.G_PocetSplAun));
			__MemVarDecl("PUB_NazovUraduBezMestskaCast", false);
			__MemVarPut("PUB_NazovUraduBezMestskaCast",(Usual)(Global.Functions.G_NazovUraduBezMestskaCast));
			__MemVarDecl("PUB_NazovUradu", false);
			__MemVarPut("PUB_NazovUradu",(Usual)(Global.Functions.G_NazovUradu));
			__MemVarDecl("PUB_UlicaUradu", false);
			__MemVarPut("PUB_UlicaUradu",(Usual)(Global.Functions.G_UlicaUradu));
			__MemVarDecl("PUB_PscMestoUradu", false);
			__MemVarPut("PUB_PscMestoUradu",(Usual)(Global.Functions.G_PscMestoUradu));
			__MemVarDecl("PUB_IcoUradu", false);
			__MemVarPut("PUB_IcoUradu",(Usual)(Global.Functions.G_IcoUradu));
			__MemVarDecl("PUB_DOVYRUB", false);
			__MemVarPut("PUB_DOVYRUB",(Usual)(Global.Functions.G_DOVYRUB));
			__MemVarDecl("PUB_DATUMOD", false);
			__MemVarPut("PUB_DATUMOD",(Usual)(Global.Functions.G_DATUMOD));
			__MemVarDecl("PUB_DATUMDO", false);
			__MemVarPut("PUB_DATUMDO",(Usual)(Global.Functions.G_DATUMDO));
			__MemVarDecl("PUB_FORMAT", false);
			__MemVarPut("PUB_FORMAT",(Usual)(Global.Functions.G_FORMAT));
			__MemVarDecl("PUB_FORMAT_BEZ_ROK", false);
			__MemVarPut("PUB_FORMAT_BEZ_ROK",(Usual)(Global.Functions.G_FORMAT_BEZ_ROK));
			__MemVarDecl("PUB_CHECKFYZ", false);
			__MemVarPut("PUB_CHECKFYZ",(Usual)(Global.Functions.G_CHECKFYZ));
			__MemVarDecl("PUB_CHECKPRAV", false);
			__MemVarPut("PUB_CHECKPRAV",(Usual)(Global.Functions.G_CHECKPRAV));
			__MemVarDecl("PUB_OPAK_TALMELOR", false);
			__MemVarPut("PUB_OPAK_TALMELOR",(Usual)(Global.Functions.G_OPAK_TALMELOR));
			__MemVarDecl("PUB_TALMELOR_SUMA", false);
			__MemVarPut("PUB_TALMELOR_SUMA",(Usual)(Global.Functions.G_TALMELOR_SUMA));
			__MemVarDecl("PUB_TALMELOR_CISDOKL", false);
			__MemVarPut("PUB_TALMELOR_CISDOKL",(Usual)(Global.Functions.G_TALMELOR_CISDOKL));
			__MemVarDecl("PUB_TalmelorVzor", false);
			__MemVarPut("PUB_TalmelorVzor",(Usual)(Global.Functions.G_TalmelorVzor));
			__MemVarDecl("PUB_IDENT", false);
			__MemVarPut("PUB_IDENT",(Usual)(Global.Functions.G_IDENT));
			__MemVarDecl("PUB_MENO", false);
			__MemVarPut("PUB_MENO",(Usual)(Global.Functions.G_MENO));
			__MemVarDecl("PUB_VEDUCI", false);
			__MemVarPut("PUB_VEDUCI",(Usual)(Global.Functions.G_VEDUCI));
			__MemVarDecl("PUB_TITUL", false);
			__MemVarPut("PUB_TITUL",(Usual)(Global.Functions.G_TITUL));
			__MemVarDecl("PUB_PRIEZV", false);
			__MemVarPut("PUB_PRIEZV",(Usual)(Global.Functions.G_PRIEZV));
			__MemVarDecl("PUB_ULICA", false);
			__MemVarPut("PUB_ULICA",(Usual)(Global.Functions.G_ULICA));
			__MemVarDecl("PUB_MESTO", false);
			__MemVarPut("PUB_MESTO",(Usual)(Global.Functions.G_MESTO));
			__MemVarDecl("PUB_PRAV", false);
			__MemVarPut("PUB_PRAV",(Usual)(Global.Functions.G_PRAV));
			__MemVarDecl("PUB_ICO", false);
			__MemVarPut("PUB_ICO",(Usual)(Global.Functions.G_ICO));
			__MemVarDecl("PUB_RC", false);
			__MemVarPut("PUB_RC",(Usual)(Global.Functions.G_RC));
			__MemVarDecl("PUB_PSC", false);
			__MemVarPut("PUB_PSC",(Usual)(Global.Functions.G_PSC));
			__MemVarDecl("PUB_ID1", false);
			__MemVarPut("PUB_ID1",(Usual)(Global.Functions.G_ID1));
			__MemVarDecl("PUB_ID2", false);
			__MemVarPut("PUB_ID2",(Usual)(Global.Functions.G_ID2));
			__MemVarDecl("PUB_IDMENO", false);
			__MemVarPut("PUB_IDMENO",(Usual)(Global.Functions.G_IDMENO));
			__MemVarDecl("PUB_TELEFON", false);
			__MemVarPut("PUB_TELEFON",(Usual)(Global.Functions.G_TELEFON));
			__MemVarDecl("PUB_STAT", false);
			__MemVarPut("PUB_STAT",(Usual)(Global.Functions.G_STAT));
			__MemVarDecl("PUB_VERSION", false);
			__MemVarPut("PUB_VERSION",(Usual)(Global.Functions.G_VERSION));
			__MemVarDecl("PUB_ROK", false);
			__MemVarPut("PUB_ROK",(Usual)(Global.Functions.G_ROK));
			__MemVarDecl("PUB_KSYMBOL", false);
			__MemVarPut("PUB_KSYMBOL",(Usual)(Global.Functions.G_KSYMBOL));
			__MemVarDecl("PUB_RODCIS1", false);
			__MemVarPut("PUB_RODCIS1",(Usual)(Global.Functions.G_RODCIS1));
			__MemVarDecl("PUB_RODCIS", false);
			__MemVarPut("PUB_RODCIS",(Usual)(Global.Functions.G_RODCIS));
			__MemVarDecl("PUB_POCETSPL", false);
			__MemVarPut("PUB_POCETSPL",(Usual)(Global.Functions.G_PocetSpl));
			__MemVarDecl("PUB_VYMERC", false);
			__MemVarPut("PUB_VYMERC",(Usual)(Global.Functions.G_VYMERC));
			__MemVarDecl("PUB_ZASTUPCA", false);
			__MemVarPut("PUB_ZASTUPCA",(Usual)(Global.Functions.G_ZASTUPCA));
			__MemVarDecl("PUB_PARAM1", false);
			__MemVarPut("PUB_PARAM1",(Usual)(Global.Functions.G_PARAM1));
			__MemVarDecl("PUB_PARAM1", false);
			__MemVarPut("PUB_PARAM1",(Usual)(Global.Functions.G_PARAM1));
			__MemVarDecl("PUB_FOFIRMA", false);
			__MemVarPut("PUB_FOFIRMA",(Usual)(Global.Functions.G_FOFIRMA));
			__MemVarDecl("PUB_POC", false);
			__MemVarPut("PUB_POC",(Usual)(Global.Functions.G_POC));
			// PUB_s1 to PUB_s50 copy G_s1 to G_s50 one by one; a formula using G_s51 would be
			// rewritten to PUB_s51, which is not declared here.
			__MemVarDecl("PUB_s1", false);
			__MemVarPut("PUB_s1",(Usual)(Global.Functions.G_s1));
			__MemVarDecl("PUB_s2", false);
			__MemVarPut("PUB_s2",(Usual)(Global.Functions.G_s2));
			__MemVarDecl("PUB_s3", false);
			__MemVarPut("PUB_s3",(Usual)(Global.Functions.G_s3));
			__MemVarDecl("PUB_s4", false);
			__MemVarPut("PUB_s4",(Usual)(Global.Functions.G_s4));
			__MemVarDecl("PUB_s5", false);
			__MemVarPut("PUB_s5",(Usual)(Global.Functions.G_s5));
			__MemVarDecl("PUB_s6", false);
			__MemVarPut("PUB_s6",(Usual)(Global.Functions.G_s6));
			__MemVarDecl("PUB_s7", false);
			__MemVarPut("PUB_s7",(Usual)(Global.Functions.G_s7));
			__MemVarDecl("PUB_s8", false);
			__MemVarPut("PUB_s8",(Usual)(Global.Functions.G_s8));
			__MemVarDecl("PUB_s9", false);
			__MemVarPut("PUB_s9",(Usual)(Global.Functions.G_s9));
			__MemVarDecl("PUB_s10", false);
			__MemVarPut("PUB_s10",(Usual)(Global.Functions.G_s10));
			__MemVarDecl("PUB_s11", false);
			__MemVarPut("PUB_s11",(Usual)(Global.Functions.G_s11));
			__MemVarDecl("PUB_s12", false);
			__MemVarPut("PUB_s12",(Usual)(Global.Functions.G_s12));
			__MemVarDecl("PUB_s13", false);
			__MemVarPut("PUB_s13",(Usual)(Global.Functions.G_s13));
			__MemVarDecl("PUB_s14", false);
			__MemVarPut("PUB_s14",(Usual)(Global.Functions.G_s14));
			__MemVarDecl("PUB_s15", false);
			__MemVarPut("PUB_s15",(Usual)(Global.Functions.G_s15));
			__MemVarDecl("PUB_s16", false);
			__MemVarPut("PUB_s16",(Usual)(Global.Functions.G_s16));
			__MemVarDecl("PUB_s17", false);
			__MemVarPut("PUB_s17",(Usual)(Global.Functions.G_s17));
			__MemVarDecl("PUB_s18", false);
			__MemVarPut("PUB_s18",(Usual)(Global.Functions.G_s18));
			__MemVarDecl("PUB_s19", false);
			__MemVarPut("PUB_s19",(Usual)(Global.Functions.G_s19));
			__MemVarDecl("PUB_s20", false);
			__MemVarPut("PUB_s20",(Usual)(Global.Functions.G_s20));
			__MemVarDecl("PUB_s21", false);
			__MemVarPut("PUB_s21",(Usual)(Global.Functions.G_s21));
			__MemVarDecl("PUB_s22", false);
			__MemVarPut("PUB_s22",(Usual)(Global.Functions.G_s22));
			__MemVarDecl("PUB_s23", false);
			__MemVarPut("PUB_s23",(Usual)(Global.Functions.G_s23));
			__MemVarDecl("PUB_s24", false);
			__MemVarPut("PUB_s24",(Usual)(Global.Functions.G_s24));
			__MemVarDecl("PUB_s25", false);
			__MemVarPut("PUB_s25",(Usual)(Global.Functions.G_s25));
			__MemVarDecl("PUB_s26", false);
			__MemVarPut("PUB_s26",(Usual)(Global.Functions.G_s26));
			__MemVarDecl("PUB_s27", false);
			__MemVarPut("PUB_s27",(Usual)(Global.Functions.G_s27));
			__MemVarDecl("PUB_s28", false);
			__MemVarPut("PUB_s28",(Usual)(Global.Functions.G_s28));
			__MemVarDecl("PUB_s29", false);
			__MemVarPut("PUB_s29",(Usual)(Global.Functions.G_s29));
			__MemVarDecl("PUB_s30", false);
			__MemVarPut("PUB_s30",(Usual)(Global.Functions.G_s30));
			__MemVarDecl("PUB_s31", false);
			__MemVarPut("PUB_s31",(Usual)(Global.Functions.G_s31));
			__MemVarDecl("PUB_s32", false);
			__MemVarPut("PUB_s32",(Usual)(Global.Functions.G_s32));
			__MemVarDecl("PUB_s33", false);
			__MemVarPut("PUB_s33",(Usual)(Global.Functions.G_s33));
			__MemVarDecl("PUB_s34", false);
			__MemVarPut("PUB_s34",(Usual)(Global.Functions.G_s34));
			__MemVarDecl("PUB_s35", false);
			__MemVarPut("PUB_s35",(Usual)(Global.Functions.G_s35));
			__MemVarDecl("PUB_s36", false);
			__MemVarPut("PUB_s36",(Usual)(Global.Functions.G_s36));
			__MemVarDecl("PUB_s37", false);
			__MemVarPut("PUB_s37",(Usual)(Global.Functions.G_s37));
			__MemVarDecl("PUB_s38", false);
			__MemVarPut("PUB_s38",(Usual)(Global.Functions.G_s38));
			__MemVarDecl("PUB_s39", false);
			__MemVarPut("PUB_s39",(Usual)(Global.Functions.G_s39));
			__MemVarDecl("PUB_s40", false);
			__MemVarPut("PUB_s40",(Usual)(Global.Functions.G_s40));
			__MemVarDecl("PUB_s41", false);
			__MemVarPut("PUB_s41",(Usual)(Global.Functions.G_s41));
			__MemVarDecl("PUB_s42", false);
			__MemVarPut("PUB_s42",(Usual)(Global.Functions.G_s42));
			__MemVarDecl("PUB_s43", false);
			__MemVarPut("PUB_s43",(Usual)(Global.Functions.G_s43));
			__MemVarDecl("PUB_s44", false);
			__MemVarPut("PUB_s44",(Usual)(Global.Functions.G_s44));
			__MemVarDecl("PUB_s45", false);
			__MemVarPut("PUB_s45",(Usual)(Global.Functions.G_s45));
			__MemVarDecl("PUB_s46", false);
			__MemVarPut("PUB_s46",(Usual)(Global.Functions.G_s46));
			__MemVarDecl("PUB_s47", false);
			__MemVarPut("PUB_s47",(Usual)(Global.Functions.G_s47));
			__MemVarDecl("PUB_s48", false);
			__MemVarPut("PUB_s48",(Usual)(Global.Functions.G_s48));
			__MemVarDecl("PUB_s49", false);
			__MemVarPut("PUB_s49",(Usual)(Global.Functions.G_s49));
			__MemVarDecl("PUB_s50", false);
			__MemVarPut("PUB_s50",(Usual)(Global.Functions.G_s50));
			// PUB_M1 to PUB_M10 are loaded from G_m1 to G_m10, and the global names use a
			// lowercase m.
			__MemVarDecl("PUB_M1", false);
			__MemVarPut("PUB_M1",(Usual)(Global.Functions.G_m1));
			__MemVarDecl("PUB_M2", false);
			__MemVarPut("PUB_M2",(Usual)(Global.Functions.G_m2));
			__MemVarDecl("PUB_M3", false);
			__MemVarPut("PUB_M3",(Usual)(Global.Functions.G_m3));
			__MemVarDecl("PUB_M4", false);
			__MemVarPut("PUB_M4",(Usual)(Global.Functions.G_m4));
			__MemVarDecl("PUB_M5", false);
			__MemVarPut("PUB_M5",(Usual)(Global.Functions.G_m5));
			__MemVarDecl("PUB_M6", false);
			__MemVarPut("PUB_M6",(Usual)(Global.Functions.G_m6));
			__MemVarDecl("PUB_M7", false);
			__MemVarPut("PUB_M7",(Usual)(Global.Functions.G_m7));
			__MemVarDecl("PUB_M8", false);
			__MemVarPut("PUB_M8",(Usual)(Global.Functions.G_m8));
			__MemVarDecl("PUB_M9", false);
			__MemVarPut("PUB_M9",(Usual)(Global.Functions.G_m9));
			__MemVarDecl("PUB_M10", false);
			__MemVarPut("PUB_M10",(Usual)(Global.Functions.G_m10));
			__MemVarDecl("PUB_SUMASPL", false);
			__MemVarPut("PUB_SUMASPL",(Usual)(Global.Functions.G_SUMASPL));
			__MemVarDecl("PUB_SUMAPES", false);
			__MemVarPut("PUB_SUMAPES",(Usual)(Global.Functions.G_SUMAPES));
			__MemVarDecl("PUB_SUMAAUP", false);
			__MemVarPut("PUB_SUMAAUP",(Usual)(Global.Functions.G_SUMAAUP));
			__MemVarDecl("PUB_SUMAAUN", false);
			__MemVarPut("PUB_SUMAAUN",(Usual)(Global.Functions.G_SUMAAUN));
			__MemVarDecl("PUB_ZMLUVY", false);
			__MemVarPut("PUB_ZMLUVY",(Usual)(Global.Functions.G_ZMLUVY));
			// The four PUB_DATSPLn variables copy G_DATSPL1 to G_DATSPL4 for the same G_ to PUB_
			// mapping.
			__MemVarDecl("PUB_DATSPL1", false);
			__MemVarPut("PUB_DATSPL1",(Usual)(Global.Functions.G_DATSPL1));
			__MemVarDecl("PUB_DATSPL2", false);
			__MemVarPut("PUB_DATSPL2",(Usual)(Global.Functions.G_DATSPL2));
			__MemVarDecl("PUB_DATSPL3", false);
			__MemVarPut("PUB_DATSPL3",(Usual)(Global.Functions.G_DATSPL3));
			__MemVarDecl("PUB_DATSPL4", false);
			__MemVarPut("PUB_DATSPL4",(Usual)(Global.Functions.G_DATSPL4));
			// CLIP_DIALOG1 and CLIP_DIALOG2 have no G_ prefix, so the generic rewrite cannot reach
			// them; the explicit replacements after the A_PUB and PUB1 to PUB9 handling map them
			// to these names.
			__MemVarDecl("PUB_CLIP_DIALOG1", false);
			__MemVarPut("PUB_CLIP_DIALOG1",(Usual)(Global.Functions.CLIP_DIALOG1));
			__MemVarDecl("PUB_CLIP_DIALOG2", false);
			__MemVarPut("PUB_CLIP_DIALOG2",(Usual)(Global.Functions.CLIP_DIALOG2));
			// EvidPocetViet also lacks a G_ prefix and is mapped to this variable by the
			// case-specific checks further down.
			__MemVarDecl("PUB_EVIDPOCETVIET", false);
			__MemVarPut("PUB_EVIDPOCETVIET",(Usual)(Global.Functions.EvidPocetViet));
			__MemVarDecl("PUB_EvcZaznamRok", false);
			// The year global is stored as trimmed text from Str and AllTrim, not as a number, so
			// a formula that reads PUB_EvcZaznamRok receives a string.
			__MemVarPut("PUB_EvcZaznamRok",(Usual)(AllTrim(Str(Global.Functions.GEvcZaznamRok))));
			// CCODE is declared under PUB_CCODE because the formula's CCODE token is renamed to
			// this later.
			__MemVarDecl("PUB_CCODE", false);
			__MemVarPut("PUB_CCODE",(Usual)(Global.Functions.CCODE));
			// No replacement below produces PUB_SQL_KOD_LOGIN, so a formula has to name it
			// directly to use this value.
			__MemVarDecl("PUB_SQL_KOD_LOGIN", false);
			__MemVarPut("PUB_SQL_KOD_LOGIN",(Usual)(Global.Functions.SQL_KOD_LOGIN));
			// PP1 to PP60 copy the PublicVariable members in index order; slots 11, 12, 13, 41 and
			// 43 take differently named members instead. Formulas that use PPn names are not
			// rewritten here and read these directly.
			__MemVarDecl("PP1", false);
			__MemVarPut("PP1",PublicVariable1);
			__MemVarDecl("PP2", false);
			__MemVarPut("PP2",PublicVariable2);
			__MemVarDecl("PP3", false);
			__MemVarPut("PP3",PublicVariable3);
			__MemVarDecl("PP4", false);
			__MemVarPut("PP4",PublicVariable4);
			__MemVarDecl("PP5", false);
			__MemVarPut("PP5",PublicVariable5);
			__MemVarDecl("PP6", false);
			__MemVarPut("PP6",PublicVariable6);
			__MemVarDecl("PP7", false);
			__MemVarPut("PP7",PublicVariable7);
			__MemVarDecl("PP8", false);
			__MemVarPut("PP8",PublicVariable8);
			__MemVarDecl("PP9", false);
			__MemVarPut("PP9",PublicVariable9);
			__MemVarDecl("PP10", false);
			__MemVarPut("PP10",PublicVariable10);
			__MemVarDecl("PP11", false);
			__MemVarPut("PP11",LandValue);
			__MemVarDecl("PP12", false);
			__MemVarPut("PP12",BuildingValue);
			__MemVarDecl("PP13", false);
			__MemVarPut("PP13",ApartmentValue);
			__MemVarDecl("PP14", false);
			__MemVarPut("PP14",PublicVariable14);
			__MemVarDecl("PP15", false);
			__MemVarPut("PP15",PublicVariable15);
			__MemVarDecl("PP16", false);
			__MemVarPut("PP16",PublicVariable16);
			__MemVarDecl("PP17", false);
			__MemVarPut("PP17",PublicVariable17);
			__MemVarDecl("PP18", false);
			__MemVarPut("PP18",PublicVariable18);
			__MemVarDecl("PP19", false);
			__MemVarPut("PP19",PublicVariable19);
			__MemVarDecl("PP20", false);
			__MemVarPut("PP20",PublicVariable20);
			__MemVarDecl("PP21", false);
			__MemVarPut("PP21",PublicVariable21);
			__MemVarDecl("PP22", false);
			__MemVarPut("PP22",PublicVariable22);
			__MemVarDecl("PP23", false);
			__MemVarPut("PP23",PublicVariable23);
			__MemVarDecl("PP24", false);
			__MemVarPut("PP24",PublicVariable24);
			__MemVarDecl("PP25", false);
			__MemVarPut("PP25",PublicVariable25);
			__MemVarDecl("PP26", false);
			__MemVarPut("PP26",PublicVariable26);
			__MemVarDecl("PP27", false);
			__MemVarPut("PP27",PublicVariable27);
			__MemVarDecl("PP28", false);
			__MemVarPut("PP28",PublicVariable28);
			__MemVarDecl("PP29", false);
			__MemVarPut("PP29",PublicVariable29);
			__MemVarDecl("PP30", false);
			__MemVarPut("PP30",PublicVariable30);
			__MemVarDecl("PP31", false);
			__MemVarPut("PP31",PublicVariable31);
			__MemVarDecl("PP32", false);
			__MemVarPut("PP32",PublicVariable32);
			__MemVarDecl("PP33", false);
			__MemVarPut("PP33",PublicVariable33);
			__MemVarDecl("PP34", false);
			__MemVarPut("PP34",PublicVariable34);
			__MemVarDecl("PP35", false);
			__MemVarPut("PP35",PublicVariable35);
			__MemVarDecl("PP36", false);
			__MemVarPut("PP36",PublicVariable36);
			__MemVarDecl("PP37", false);
			__MemVarPut("PP37",PublicVariable37);
			__MemVarDecl("PP38", false);
			__MemVarPut("PP38",PublicVariable38);
			__MemVarDecl("PP39", false);
			__MemVarPut("PP39",PublicVariable39);
			__MemVarDecl("PP40", false);
			__MemVarPut("PP40",PublicVariable40);
			__MemVarDecl("PP41", false);
			__MemVarPut("PP41",FirstTestValue);
			__MemVarDecl("PP42", false);
			__MemVarPut("PP42",PublicVariable42);
			__MemVarDecl("PP43", false);
			__MemVarPut("PP43",PubTextSecond);
			__MemVarDecl("PP44", false);
			__MemVarPut("PP44",PublicVariable44);
			__MemVarDecl("PP45", false);
			__MemVarPut("PP45",PublicVariable45);
			__MemVarDecl("PP46", false);
			__MemVarPut("PP46",PublicVariable46);
			__MemVarDecl("PP47", false);
			__MemVarPut("PP47",PublicVariable47);
			__MemVarDecl("PP48", false);
			__MemVarPut("PP48",PublicVariable48);
			__MemVarDecl("PP49", false);
			__MemVarPut("PP49",PublicVariable49);
			__MemVarDecl("PP50", false);
			__MemVarPut("PP50",PublicVariable50);
			__MemVarDecl("PP51", false);
			__MemVarPut("PP51",PublicVariable51);
			__MemVarDecl("PP52", false);
			__MemVarPut("PP52",PublicVariable52);
			__MemVarDecl("PP53", false);
			__MemVarPut("PP53",PublicVariable53);
			__MemVarDecl("PP54", false);
			__MemVarPut("PP54",PublicVariable54);
			__MemVarDecl("PP55", false);
			__MemVarPut("PP55",PublicVariable55);
			__MemVarDecl("PP56", false);
			__MemVarPut("PP56",PublicVariable56);
			__MemVarDecl("PP57", false);
			__MemVarPut("PP57",PublicVariable57);
			__MemVarDecl("PP58", false);
			__MemVarPut("PP58",PublicVariable58);
			__MemVarDecl("PP59", false);
			__MemVarPut("PP59",PublicVariable59);
			__MemVarDecl("PP60", false);
			__MemVarPut("PP60",PublicVariable60);
			// PP_PUB holds the A_PUB global, and the rewrite below turns A_PUB[ into PP_PUB[, so
			// an indexed A_PUB reference in a formula reads through this memvar. For example,
			// A_PUB[3] becomes PP_PUB[3].
			__MemVarDecl("PP_PUB", false);
			__MemVarPut("PP_PUB",(Usual)(Global.Functions.A_PUB));



			// The rewriting starts only after every memvar is in place, because Evaluate_PUBB
			// below runs while the scope is still open.
			cFormula = (string)pFormula;

			// At returns a 1-based position, or 0 when the text is absent, so a non-zero result
			// means the substring occurs somewhere. The test runs on an uppercased copy, while
			// cFormula itself is not changed by Upper.
			if (At( "A_PUB[", Upper(cFormula) ) != 0)
			{
				// StrTran replaces every occurrence, so a formula such as A_PUB[1]+A_PUB[2]
				// becomes PP_PUB[1]+PP_PUB[2].
				cFormula = StrTran(cFormula, "A_PUB[", "PP_PUB[");
			}
			// This is a plain substring test on the uppercased text, so PUB12 or PUB10 also match
			// through PUB1. The mixed > 0 and != 0 comparisons are equivalent, because At never
			// returns a negative value.
			if (At( "PUB1", Upper(cFormula) ) > 0 || At( "PUB2", Upper(cFormula) ) > 0 || At( "PUB3", Upper(cFormula) ) > 0 || At( "PUB4", Upper(cFormula) ) > 0 || At( "PUB5", Upper(cFormula) ) > 0 || At( "PUB6", Upper(cFormula) ) > 0  || At( "PUB7", Upper(cFormula) ) > 0  || At( "PUB8", Upper(cFormula) ) > 0  || At( "PUB9", Upper(cFormula) ) != 0)
			{
				// Formulas that mention PUB1 to PUB9 are passed whole to Evaluate_PUBB, and its
				// result, cast to string, replaces the working formula. The memvars declared above
				// are still in scope during this call.
				cFormula = (string)Evaluate_PUBB(cFormula);
			}
			
			
			// StrTran leaves the text unchanged when there is no match, so these two replacements
			// run without a guard. For example, CLIP_DIALOG1 becomes PUB_CLIP_DIALOG1.
			cFormula = StrTran(cFormula, "CLIP_DIALOG1", "PUB_CLIP_DIALOG1");
			cFormula = StrTran(cFormula, "CLIP_DIALOG2", "PUB_CLIP_DIALOG2");


	// This check and the ones below search cFormula directly, not its uppercased copy, so they
	// match only the exact spelling given.
	if (At( "CCODE", cFormula ) != 0)
	{
	cFormula = StrTran(cFormula, "CCODE", "PUB_CCODE");
	}

	// GEuroKurz is not mapped to a memvar; its current value is written into the formula as
	// literal text, once for each of the two spellings checked here and below.
	if (At( "GEUROKURZ", cFormula ) != 0)
	{
	// The value goes through Str and AllTrim, and then any comma becomes a period. For example, a
	// value rendered as 30,126 is inserted as 30.126, so the number keeps a period as its decimal
	// separator.
	cFormula = StrTran(cFormula, "GEUROKURZ", StrTran(AllTrim(Str(Global.Functions.GEuroKurz)), ",", "."));
	    }
		
		// The same inlining for the mixed-case spelling, which the uppercase check above does not
		// match because At is case-sensitive.
		if (At( "GEuroKurz", cFormula ) != 0)
	{
	cFormula = StrTran(cFormula, "GEuroKurz", StrTran(AllTrim(Str(Global.Functions.GEuroKurz)), ",", "."));
	    }
		

	// The uppercase form maps to PUB_EVIDPOCETVIET, which is declared above.
	if (At( "EVIDPOCETVIET", cFormula ) != 0)
	{
	cFormula = StrTran(cFormula, "EVIDPOCETVIET", "PUB_EVIDPOCETVIET");
	}

	// The mixed-case form is renamed to PUB_EvidPocetViet, which keeps the original casing after
	// the prefix.
	if (At( "EvidPocetViet", cFormula ) != 0)
	{
	cFormula = StrTran(cFormula, "EvidPocetViet", "PUB_EvidPocetViet");
	}
	
	// GEvcZaznamRok is not followed by an underscore after its G, so the generic G_ rewrite would
	// miss it. It maps to the text-valued PUB_EvcZaznamRok declared above.
	if (At( "GEvcZaznamRok", cFormula ) != 0)
	{
	cFormula = StrTran(cFormula, "GEvcZaznamRok", "PUB_EvcZaznamRok");
	}
	
	
	// This generic rewrite runs last and is plain text replacement, so every G_ anywhere in the
	// formula becomes PUB_. For example, G_ROK+1 becomes PUB_ROK+1. The names replaced earlier
	// contain no G_, so this step leaves them alone.
	cFormula = StrTran(cFormula, "G_", "PUB_");


// G_MONITOR1 switches on a trace of the rewrite; when it is false, nothing is written.
if (Global.Functions.G_MONITOR1)
{
// Logs a label joined with the original argument, together with the rewritten formula, through
// ozttwrite, so both forms can be compared.
UtilityFunctions.Functions.ozttwrite((Usual)"====== strtranvista:" + pFormula, 20, cFormula, 20);
}

// Returns the rewritten text as a Usual.
return (Usual)cFormula;
			}
			finally
			{
				// Releases the scope opened at the start. This runs on every exit, including
				// exceptions, so the declared variables do not outlive the call.
				__MemVarRelease(memVarScope);
			}
	}
}
}
