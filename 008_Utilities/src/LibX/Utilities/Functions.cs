/*
 * Clipper-style routines that take a params array of usual values, map it by position to named
 * locals and treat missing arguments as NIL. CountPeriodDays counts the inclusive days of a date
 * range and reports odd results through OZT. RozdelDokladNaBSP splits pSuma over three amounts
 * fetched through oShellOkno and writes them with SQL statements. RozdelUlicu cuts a trailing
 * house number off a street string. SelectPocet and SelectPole build select text from their
 * arguments and run it on oSpojenie1.
 */
#pragma warning disable 1591

using XSharp;
using static Global.Functions;

namespace Utilities {
	public static partial class Functions {
	/// <summary>
	/// The finally block writes pZG_ROK and pErrOznam back into x, so a caller that passed those
	/// slots sees the defaults filled in here.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"pRodcis","DatumOd","DatumDo","pZG_ROK","pErrOznam"})]
public static XSharp.__Usual CountPeriodDays(params XSharp.__Usual[] x) {
// A null array is treated as no arguments, so PCount___ is 0 and every parameter is NIL.
if (x == null) x = new XSharp.__Usual[0];
int PCount___ = x.Length;
XSharp.__Usual pRodcis = PCount___>0?x[0]:XSharp.__Usual._NIL;
XSharp.__Usual DatumOd = PCount___>1?x[1]:XSharp.__Usual._NIL;
XSharp.__Usual DatumDo = PCount___>2?x[2]:XSharp.__Usual._NIL;
XSharp.__Usual pZG_ROK = PCount___>3?x[3]:XSharp.__Usual._NIL;
XSharp.__Usual pErrOznam = PCount___>4?x[4]:XSharp.__Usual._NIL;
try {
 // Defaults apply only to NIL. An explicit false for pErrOznam silences the empty-period message,
 // and pZG_ROK stays off unless it is passed as true.
 if (XSharp.__Usual.__InexactEquals ( pErrOznam, XSharp.__Usual._NIL )) { 
pErrOznam  = true; 
}; if (XSharp.__Usual.__InexactEquals ( pZG_ROK, XSharp.__Usual._NIL )) { 
pZG_ROK  = false; 
}; int nZostava;
 // With both dates null the result is 0, or the length of year G_ROK when pZG_ROK is true. With
 // G_ROK 2023 and a day.month.year date format, 31.12.2023 minus 01.01.2023 is 364, plus 1 gives
 // 365.
 nZostava  = 0; if ( (bool) (XSharp.__Usual.__InexactEquals (DatumOd, XSharp.__Date.NullDate()) &&XSharp.__Usual.__InexactEquals (DatumDo, XSharp.__Date.NullDate())) ) {
 nZostava  =  0; if ((bool)(pZG_ROK)) { 
nZostava  =  ( ( XSharp.RT.Functions.CToD ( ( "31.12."+ (G_ROK) ) ) - XSharp.RT.Functions.CToD ( ( "01.01." + ( G_ROK ) ) ) ) + 1 ); 
}; 
}  else if ( (bool) (XSharp.__Usual.__InexactEquals (DatumOd, XSharp.__Date.NullDate()) ||XSharp.__Usual.__InexactEquals (DatumDo, XSharp.__Date.NullDate())) ) {
 // Only one date given counts as no period, so the zero check below reports it when pErrOznam is
 // true.
 nZostava  =  0; 
}  else {
// The count includes both ends: 01.03 to 31.03 gives 30 + 1 = 31, and a single day gives 1.
// DatumDo one day before DatumOd gives 0 and is reported as an empty period, not as a negative
// one.
nZostava  =  (int) ( ( DatumDo - DatumOd ) + 1 ); 
}; if ( nZostava < 0 ) {
// A negative count is only reported; the value is still returned to the caller.
OZT ( ( XSharp.RT.Functions.DToC ( DatumDo ) ) + " - " + ( XSharp.RT.Functions.DToC ( DatumOd ) ) + " = " + ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nZostava ) ) ) ), "VS:" + ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( pRodcis ) ) ) ) + " -  nesprávne zadané obdobie od - do" ); 
}; if ( nZostava > 366 ) {
// 366 is allowed so that a whole leap year passes.
OZT ( ( XSharp.RT.Functions.DToC ( DatumDo ) ) + " - " + ( XSharp.RT.Functions.DToC ( DatumOd ) ) + " = " + ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nZostava ) ) ) ), "VS:" + ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( pRodcis ) ) ) ) + " -  zadané obdobie od - do presahuje obdobie jedného roka" ); 
}; if ( nZostava == 0 && (bool)(pErrOznam) ) {
OZT ( "od:" + ( XSharp.RT.Functions.DToC ( DatumOd ) ) + " - do:" + ( XSharp.RT.Functions.DToC ( DatumDo ) ), "VS:" + ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( pRodcis ) ) ) ) + " -  nezadané obdobie od - do" ); 
}; return (nZostava); }
finally { if (PCount___ >3) {x[3]=pZG_ROK;};if (PCount___>4) {x[4]=pErrOznam;}}
}
	
	/// <summary>
	/// Fetches three amounts for G_RODCIS, splits pSuma over them and inserts one PredpisDoDokladu
	/// row keyed by pTimeStamp. When a statement fails it sends Rollback and returns false.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"pTyp","pTimeStamp","pSuma","pDelete"})]
public static XSharp.__Usual RozdelDokladNaBSP(params XSharp.__Usual[] x) {
if (x == null) x = new XSharp.__Usual[0];
int PCount___ = x.Length;
XSharp.__Usual pTyp = PCount___>0?x[0]:XSharp.__Usual._NIL;
XSharp.__Usual pTimeStamp = PCount___>1?x[1]:XSharp.__Usual._NIL;
XSharp.__Usual pSuma  = PCount___>2?x[2]:XSharp.__Usual._NIL;
XSharp.__Usual pDelete = PCount___>3?x[3]:XSharp.__Usual._NIL;
// nRozd1..3 hold the fetched amounts for BYT, STAVBY and POZEMKY; nRozS1..3 hold the matching
// shares of pSuma.
double nRozd1,nRozd2,nRozd3,nSuma,nRozS1,nRozS2,nRozS3;
 bool lOK;
string cZapisPredpis="";
// Existing rows for the timestamp are deleted only when pDelete is given and true. Quotes are
// doubled so the timestamp stays a single SQL string literal.
if ((XSharp.__Usual.__InexactNotEquals ( pDelete, XSharp.__Usual._NIL ) && (bool)(pDelete))) { 
cZapisPredpis  =  "delete from PredpisDoDokladu where tmst='" + ( XSharp.RT.Functions.StrTran ( pTimeStamp, "'", "''" ) ) + "'"; 
 lOK = (bool)(XSharp.RT.Functions.__InternalSend(oShellOkno,"StmtExec",cZapisPredpis));
if ( (bool) (( ! lOK )) ) {
XSharp.RT.Functions.__InternalSend(oShellOkno,"Rollback"); return (false); 
}}; if ((XSharp.__Usual.__InexactEquals ( pTyp, "Výmer D" ) )) { 
nRozd1  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"BYT",true) ; 
nRozd2  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"STAVBY",true) ; 
nRozd3  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"POZEMKY",true) ; 
}  else {
nRozd1  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"BYT") ; 
nRozd2  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"STAVBY") ; 
nRozd3  =  XSharp.RT.Functions.__InternalSend(oShellOkno,"SumaDanObjektuPreRodcis", XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( G_RODCIS ) ) ),"POZEMKY") ; 
}; nRozS1  =  0; nRozS2  =  0; nRozS3  =  0; nSuma  =  (double)EuroOdsekni(nRozd1 + nRozd2 + nRozd3); nRozS1  =  0; nRozS2  =  0; nRozS3  =  0; if ( (bool) (nSuma > 0) ) {
// When nSuma is 0 or less, every share stays 0 and the row is still inserted. When pSuma equals
// both the EuroOdsekni total and the raw sum, each amount is taken as its own share.
if ( (bool) (( nSuma == (pSuma) ) && nSuma == nRozd1 + nRozd2 + nRozd3) ) {
// A single positive category takes all of pSuma.
nRozS1  =  nRozd1; nRozS2  =  nRozd2; nRozS3  =  nRozd3; }  else if ( (bool) (( nRozd1 > 0 && nRozd2 == 0 && nRozd3 == 0 ) ) ) {
nRozS1  =  pSuma; }  else if ( (bool) (( nRozd2 > 0 && nRozd1 == 0 && nRozd3 == 0 ) ) ) {
nRozS2  =  pSuma; }  else if ( (bool) (( nRozd3 > 0 && nRozd2 == 0 && nRozd1 == 0 ) ) ) {
nRozS3  =  pSuma; }  else if ( (bool) (( nRozd1 > 0 && nRozd2 > 0 && nRozd3 == 0 ) ) ) {
// For two categories, the first share is rounded in proportion and the second takes the remainder,
// so the shares add up exactly to pSuma. With pSuma 100, nRozd1 30, nRozd2 10 and nSuma 40, the
// shares are 75 and 25.
nRozS1  =  XSharp.RT.Functions.Round ( ( ( (pSuma) / nSuma ) * nRozd1 ), 2 ); nRozS2  =  (pSuma) - nRozS1; }  else if ( (bool) (( nRozd1 > 0 && nRozd2 == 0 && nRozd3 >0)) ) {
nRozS1  =  XSharp.RT.Functions.Round ( ( ( (pSuma) / nSuma ) * nRozd1 ), 2 ); nRozS3  =  (pSuma) - nRozS1; }  else if ( (bool) (nRozd1 == 0 && nRozd2 > 0 && nRozd3 > 0) ) {
nRozS2  =  XSharp.RT.Functions.Round ( ( ( (pSuma) / nSuma ) * nRozd2 ), 2 ); nRozS3  =  (pSuma) - nRozS2; }  else {
// Any other mix gives rounded shares to the first two and the remainder to the third: 10 over 1,
// 1, 1 gives 3.33, 3.33 and 3.34. Numbers are written with Str(n,16,3), and commas become dots so
// the SQL always gets a decimal point. The column order is timestamp, the three amounts, then the
// three shares.
nRozS1  =  XSharp.RT.Functions.Round ( ( ( ( pSuma ) / nSuma ) * nRozd1 ), 2 ); nRozS2  =  XSharp.RT.Functions.Round ( ( ( ( pSuma ) / nSuma ) * nRozd2 ), 2 ); nRozS3  =  ( pSuma ) - nRozS1 - nRozS2; }}; cZapisPredpis  =  "insert into PredpisDoDokladu values('" + ( XSharp.RT.Functions.StrTran ( pTimeStamp, "'", "''" ) ) + "'" + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozd1 ,16,3) ) ), ",", "." ) ) + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozd2 ,16,3) ) ), ",", "." ) ) + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozd3 ,16,3) ) ), ",", "." ) ) + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozS1 ,16,3) ) ), ",", "." ) ) + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozS2 ,16,3) ) ), ",", "." ) ) + "," + ( XSharp.RT.Functions.StrTran ( XSharp.Core.Functions.AllTrim ( ( XSharp.RT.Functions.Str ( nRozS3 ,16,3) ) ), ",", "." ) ) + ")"; lOK = (bool)(XSharp.RT.Functions.__InternalSend(oShellOkno,"StmtExec",cZapisPredpis));
if ( (bool) (( ! lOK )) ) {
XSharp.RT.Functions.__InternalSend(oShellOkno,"Rollback"); return (false); }  else {
return (true); } }
	
	/// <summary>
	/// Returns a two-element array of street and number. The number is the last space-separated
	/// word, and only if that word contains a digit.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"pulica"})]
public static XSharp.__Usual RozdelUlicu(params XSharp.__Usual[] x) {
if (x == null) x = new XSharp.__Usual[0];
int PCount___ = x.Length;
XSharp.__Usual pulica = PCount___>0?x[0]:XSharp.__Usual._NIL;
string cUlica="";
string cCislo="";
uint i;
 XSharp.__Array cRet = new XSharp.__Array(new XSharp.__Usual[]{});
bool okCislo=false;
// An empty or blank input returns two empty strings.
cUlica  =  XSharp.Core.Functions.AllTrim ( (string)((pulica) )); if ( (bool) (XSharp.RT.Functions.Empty(cUlica)) ) {
// i starts at the last character, and a digit there already marks the trailing word as holding a
// number.
XSharp.RT.Functions.AAdd ( cRet, ""); XSharp.RT.Functions.AAdd ( cRet, ""); return ((cRet)); }; cCislo  =  ""; i  =  XSharp.RT.Functions.Len ( cUlica ); if ( (bool) (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr ( cUlica, i, 1 ),"0") >= 0 && !(XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr ( cUlica, i, 1 ),"9") > 0)) ) {
okCislo  =  true; }; while ( (true) ) {
// Walks backwards until a space or position 0. For "Hlavna 12A" it stops at 7, which gives number
// "12A" and street "Hlavna".
i--; if ( (bool) (XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr ( cUlica, i, 1 ),"0") >= 0 && !(XSharp.RT.Functions.__StringCompare(XSharp.RT.Functions.SubStr ( cUlica, i, 1 ),"9") > 0)) ) {
okCislo  =  true; }; if ( (bool) (XSharp.RT.Functions.SubStr ( cUlica, i, 1 ) == " ") ) {
break; }
; if ( (bool) (i == 0) ) {
break; }
} if ( (bool) ((i == 0) || (!okCislo) ) ) {
cCislo  =  ""; }  else {
cCislo  =  XSharp.RT.Functions.SubStr ( cUlica, ( i + 1 ) ); cUlica  =  XSharp.RT.Functions.SubStr ( cUlica, 1, ( i - 1 ) ); }; XSharp.RT.Functions.AAdd ( cRet, cUlica); XSharp.RT.Functions.AAdd ( cRet, cCislo); return (cRet); }

	/// <summary>
	/// Runs select * on pTabulka and returns the row count. It returns 0 when ShowSelError_xide
	/// returns false or when no row is found.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"pTabulka","pPodmienka"})]
public static XSharp.__Usual SelectPocet(params XSharp.__Usual[] x) {
if (x == null) x = new XSharp.__Usual[0];
int PCount___ = x.Length;
XSharp.__Usual pTabulka = PCount___>0?x[0]:XSharp.__Usual._NIL;
XSharp.__Usual pPodmienka= PCount___>1?x[1]:XSharp.__Usual._NIL;
VO.SQLSelect oTab;
string cWhere="";
int nPocet;
// pPodmienka is appended as raw condition text after " where ", so it must not contain the keyword
// itself.
cWhere  =  "select * from " + ( pTabulka ) + ""; if ( (bool) (!XSharp.RT.Functions.Empty(pPodmienka)) ) {
cWhere  =  cWhere + " where " + ( pPodmienka ) + ""; }; oTab  =  new VO.SQLSelect((XSharp.__Usual)(cWhere), oSpojenie1); oTab.Execute(); if ( (bool) ( ! ShowSelError_xide(false, false, oTab ) ) ) {
return (0); }; if ( (bool) (oTab.EoF) ) {
oTab.Close(); return (0); }; nPocet  =  (int)oTab.RecCount; oTab.Close(); return (nPocet); }
	
	/// <summary>
	/// Returns an array with the value of pValue for each selected row. It returns null, not an
	/// empty array, on error or when no rows are found.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] {"pTabulka","pValue","pPodmienka"})]
public static XSharp.__Usual SelectPole(params XSharp.__Usual[] x) {
if (x == null) x = new XSharp.__Usual[0];
int PCount___ = x.Length;
XSharp.__Usual pTabulka = PCount___>0?x[0]:XSharp.__Usual._NIL;
XSharp.__Usual pValue = PCount___>1?x[1]:XSharp.__Usual._NIL;
XSharp.__Usual pPodmienka= PCount___>2?x[2]:XSharp.__Usual._NIL;
try {
 VO.SQLSelect oTab;
string cWhere="";
XSharp.__Usual _Value;
 XSharp.__Array oPole = new XSharp.__Array(new XSharp.__Usual[]{});
cWhere  =  "select " + ( pValue ) + " from " + ( pTabulka ) + ""; if ( (bool) (!XSharp.RT.Functions.Empty(pPodmienka)) ) {
cWhere  =  cWhere + " where " + ( pPodmienka ) + ""; }; oTab  =  new VO.SQLSelect((XSharp.__Usual)(cWhere), oSpojenie1); oTab.Execute(); if ( (bool) ( ! ShowSelError_xide(false, false, oTab ) ) ) {
return ((XSharp.__Array)null); }; if ( (bool) (oTab.EoF) ) {
// "distinct " is removed so that "distinct NAZOV" reads field NAZOV. The finally block writes this
// trimmed name back into x[1].
oTab.Close(); return ((XSharp.__Array)null); }; pValue  =  XSharp.RT.Functions.StrTran ( pValue, "distinct ", ""); while ( ! (bool) (oTab.EoF) ) {
// Values are added in cursor order, one element per row.
_Value  =  oTab.FIELDGET(pValue); XSharp.RT.Functions.AAdd ( oPole, _Value); oTab.Skip(); }; oTab.Close(); return (oPole); }
finally { if (PCount___>1) {x[1]=pValue;}}
}
}
	
}

#pragma warning restore 1591
