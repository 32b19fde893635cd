/*
 * Builds a one-row summary of charges, payments and balances for the current year and section,
 * then hands it on to Talmelor_cez_sql. Dzn2013_sumar drops and recreates the
 * G_Talmelor_cez_sql_File table and runs AktualizujVymer. It then sums instalments, fines,
 * interest, penalties, arrears and extra charges with many SQL aggregates, all restricted to
 * rodcis in EvidStmt. Along the way it cross-checks several totals and reports each mismatch
 * through Util.OZT without stopping. Finally it inserts every figure as text in one positional
 * INSERT, commits, and calls Talmelor_cez_sql with the caller's template argument. EscapeSqlText
 * doubles single quotes in the text values placed inside that SQL.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Maps the first positional Clipper-style argument to the name pTalmelorVzor; the method
		/// reads no other argument.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pTalmelorVzor" })]
		static public __Usual Dzn2013_sumar(params __Usual[] x)
		{
			// A null argument array counts as zero arguments, so pTalmelorVzor becomes NIL instead
			// of throwing.
			var nArgCount = x == null ? 0 : x.Length;
			var	pTalmelorVzor = nArgCount<1 ? __Usual._NIL :x[1-1];
			string cWhere="";
			string cStvrdenka="";
			VO.SQLSelect sel;
			string cDatum = RT.DToC(RT.Today());string cCas=Core.Time();
			string cCODE="";string cZakaznik="";string cRok="";
			string cRodCislaTest="";
			int nPoc_FO;
			var cSQL = "";
			var cOkresRodCislaWhere = "";
			string cSQLpen = "";
			string cSQLwhere = "";
			// Picture string passed to Util.fTransform for every amount column except the first
			// six, which use RT.Str instead.
			string cPicture = "9,999,999.99";

			// G_ROZDEL 2, 31, 23 and 24 each pick a typ filter for the nedopl queries and a
			// non-zero column test for the splatky query. For any other value both strings stay
			// empty.
			if (Global.Functions.G_ROZDEL == 2) 
			{cStvrdenka = " typ='Daň z nehnuteľností' ";
				cOkresRodCislaWhere = " (sumabyty+sumastavby+sumapozemky)<>0";
			}
			else if (Global.Functions.G_ROZDEL == 31)
			{
				cStvrdenka = " typ='Pes' ";
				cOkresRodCislaWhere = " suma_pes<>0";
			}
			else if (Global.Functions.G_ROZDEL == 23) 
			{
				cStvrdenka = " typ='Automaty predajné' ";
				cOkresRodCislaWhere = " suma_aup<>0";
			}
			else if (Global.Functions.G_ROZDEL == 24) 
			{
				cStvrdenka = " typ='Automaty nevýherné'";
				cOkresRodCislaWhere = " suma_auz<>0";
			}

			// Wraps the shell window in a __Usual so StmtExec, Rollback and commit can be sent to
			// it late-bound.
			__Usual oShell = new __Usual(Global.Functions.oShellOkno);
			cSQL = "drop table "+Global.Functions.G_Talmelor_cez_sql_File;
			// The drop result is not checked, so a table that does not yet exist does not stop the
			// run.
			RT.Send(oShell, "StmtExec", cSQL, false);
			// Every amount column is char(12) text, not numeric, so the values are inserted as
			// formatted strings.
			cSQL = "create table "+Global.Functions.G_Talmelor_cez_sql_File+" (";
			cSQL+= "datum char(10)";
			cSQL+= ",cas char(8)";
			cSQL+= ",code char(15)";
			cSQL+= ",zakaznik char(30)";
			cSQL+= ",pocet int";
			cSQL+= ",rok char(4)";
			cSQL+= ",byty char(12),stavby char(12),pozemky char(12)";
			cSQL+= ",bytyp char(12),stavbyp char(12),pozemkyp char(12)";
			cSQL+= ",spl1 char(12),spl2 char(12),spl3 char(12),spl4 char(12)";
			cSQL+= ",splzvys1 char(12),splzvys2 char(12),splzvys3 char(12),splzvys4 char(12)";
			cSQL+= ",spl_celkom char(12),spl_ost char(12),spl13  char(12)";
			cSQL+= ",r45 char(12),r4 char(12),r18 char(12),r39 char(12)";
			cSQL+= ",r217 char(12),r38 char(12)";
			cSQL+= ",txt_dov char(15)";
			cSQL+= ",r30 char(12),r22 char(12),r6 char(12),r23 char(12),r24 char(12)";
			cSQL+= ",r80 char(12),r46 char(12),r47 char(12),r48 char(12)";
			cSQL+= ",r81 char(12),r82 char(12),r83 char(12),r35 char(12),r20 char(12),r7 char(12)";
			cSQL+= ",r293 char(12)";
			cSQL+= ",r219 char(12),r221 char(12),r289 char(12),r290 char(12),r291 char(12),r292 char(12)";
			cSQL+= ",r5 char(12),r294 char(12),r295 char(12),r296 char(12),r297 char(12),r275 char(12)";
			cSQL+= ",r87 char(12),r276 char(12),r277 char(12),r278 char(12),r279 char(12),r280 char(12)";
			cSQL+= ",r230 char(12),r231 char(12),r232 char(12),r233 char(12),r234 char(12),r235 char(12)";
			cSQL+= ",r281 char(12),r282 char(12),r283 char(12),r284 char(12),r285 char(12)";
			cSQL+= ",r70 char(12),r71 char(12),R50 char(12)";
			// The identity column is filled by the database. The positional INSERT further down
			// supplies exactly the 78 other columns in this declaration order.
			cSQL+= ", id_wordsql int identity";
			cSQL+=")";
			// A failed create rolls back and ends the method before any figures are read.
			if (!(bool)RT.Send(oShell, "StmtExec", cSQL))
			{
				RT.Send(oShell, "Rollback");
				return __Usual._NIL;
			}
			RT.Send(oShell, "commit");
			cZakaznik = (string)Util.SelectValueString("samo","ZAKAZNIK");
			cCODE=(string)Util.leftJustify(Global.Functions.CCODE,12);
			// Counts evidpopl rows whose rodcis appears in G_DBESKRATKA with ks '02' and also in
			// EvidStmt; the count goes into the pocet column.
			nPoc_FO = (int)Util.SelectPocet("evidpopl","rodcis in (select rodcis from "+Global.Functions.G_DBESKRATKA+" where ks='02' and rodcis IN ("+Global.Functions.EvidStmt+"))");
			cRok=Global.Functions.G_ROK;
			// If AktualizujVymer fails, the info window is hidden and the method returns, leaving
			// the freshly created table empty.
			if (!(bool)Util.AktualizujVymer())
			{
				((VO.Window)Global.Functions.oInfoOkno).Hide();
				return __Usual._NIL;
			}
			// Payment filter reused by every G_DBUHRADY query below: kspopl is the trimmed
			// G_ROZDEL number justified to two characters with '0', plus G_Okruh and the EvidStmt
			// restriction.
			cWhere=(string)("kspopl='"+Util.rightJustify(Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL)),2,"0")+"' and "+Global.Functions.G_Okruh+" and rodcis IN ("+Global.Functions.EvidStmt+")");
			// Payments with druh '6' or blank. The same value is reused as nVymPoc in the grand
			// total of payments.
			__Float nSaldoPred= (__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and (druh='6' or druh=' ')");
			__Float nVymPoc=nSaldoPred;
			cRodCislaTest="";
			__Float DoplSplatOst=(__Float)0;
			// One aggregate row from splatky gives the prescribed amounts, the overpayment, the
			// remainder and the instalments. Instalments 5 to 12 are folded into spl_ost and
			// splzvys_ost.
			cSQL="select sum(sumabyty) as sumabyty,sum(sumastavby) as sumastavby,sum(sumapozemky) as sumapozemky";
			cSQL+=",sum(preplatok) as preplatok,sum(splzvysok) as splzvysok";
			cSQL+=",sum(spl1) as spl1,sum(spl2) as spl2,sum(spl3) as spl3,sum(spl4) as spl4";
			cSQL+=",sum(splzvys1) as splzvys1,sum(splzvys2) as splzvys2,sum(splzvys3) as splzvys3,sum(splzvys4) as splzvys4";
			cSQL+=",sum(spl5+spl6+spl7+spl8+spl9+spl10+spl11+spl12) as spl_ost";
			cSQL+=",sum(splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12) as splzvys_ost";
			cSQL+=" from splatky where "+Global.Functions.G_RokPodmienka+" and ks='02'";
			cSQL+=" and "+cOkresRodCislaWhere;
			cSQL+=" and rodcis in ("+Global.Functions.EvidStmt+")";
			sel = new VO.SQLSelect(cSQL, new __Usual(Global.Functions.oSpojenie1));
			sel.Execute();
			// Stops the method when Util.ShowSelError_xide returns false for the executed select.
			if (!(bool)Util.ShowSelError_xide(false, false, new __Usual(sel)))
			{
				return __Usual._NIL;
			}
			// Sum of the three prescribed parts, checked against the per-table predpis total
			// further down.
			__Float byty=(__Float)(sel.FIELDGET(FieldNames._sumabyty)+sel.FIELDGET(FieldNames._sumastavby)+sel.FIELDGET(FieldNames._sumapozemky));
			__Float nPreplatok=(__Float)sel.FIELDGET(FieldNames._preplatok);
			__Float nSplatkyZvys=(__Float)sel.FIELDGET(FieldNames._splzvysok);
			__Float spl1=(__Float)sel.FIELDGET(FieldNames._spl1);
			__Float spl2=(__Float)sel.FIELDGET(FieldNames._spl2);
			__Float spl3=(__Float)sel.FIELDGET(FieldNames._spl3);
			__Float spl4=(__Float)sel.FIELDGET(FieldNames._spl4);
			__Float spl_ost=(__Float)sel.FIELDGET(FieldNames._spl_ost);
			__Float splzvys1=(__Float)sel.FIELDGET(FieldNames._splzvys1);
			__Float splzvys2=(__Float)sel.FIELDGET(FieldNames._splzvys2);
			__Float splzvys3=(__Float)sel.FIELDGET(FieldNames._splzvys3);
			__Float splzvys4=(__Float)sel.FIELDGET(FieldNames._splzvys4);
			__Float splzvys_ost=(__Float)sel.FIELDGET(FieldNames._splzvys_ost);
			__Float SpolSplatOst=(__Float)0;
			// The cursor is closed only after all fields have been copied into locals.
			sel.Close();

			// DoplSplatOst and SpolSplatOst are set to zero in this method, so splatky and zvysok
			// are just the instalment sums.
			__Float splatky=spl1+spl2+spl3+spl4+spl_ost+DoplSplatOst;
			__Float zvysok=splzvys1+splzvys2+splzvys3+splzvys4+splzvys_ost+SpolSplatOst;
			// Compares the Str() text forms, so differences beyond the printed decimals do not
			// raise a report.
			if (RT.Str(zvysok)!=RT.Str(nSplatkyZvys))
			{
				Util.OZT(RT.Str(zvysok,14,2)+"/"+RT.Str(nSplatkyZvys,14,2),"Suma súčtu zvyškov splátok sa nerovná zvyšku sumáru  ");
			}

			// A positive first G_DANLIMIT entry excludes rodcis whose byty+stavby+pozemky total in
			// G_VYMERC is below that limit. The limit is written with a period decimal separator
			// so it reads as an SQL number.
			if (Global.Functions.G_DANLIMIT[0]>(__Usual)0)
			{
				cSQLwhere=" and rodcis not in (select rodcis from "+Global.Functions.G_VYMERC+" group by rodcis ";
				cSQLwhere+=" having sum(byty+stavby+pozemky)< "+RT.StrTran(Core.AllTrim(RT.Str(Global.Functions.G_DANLIMIT[0])),",",".")+")";
			}
			else
			{
				cSQLwhere="";
			}
			__Float nStavbyPred=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBSTAVBY,"sum(p_dan) as stavby","rodcis in ("+Global.Functions.EvidStmt+")"+cSQLwhere);
			__Float nPozemkyPred=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBPOZEMKY,"sum(p_dan) as pozemky","rodcis in ("+Global.Functions.EvidStmt+")"+cSQLwhere);
			// Two specific G_VERSION values for G_ROK 2021 with G_DANZNEHN set add fixed amounts
			// to the land total: one from a single rodcis, the other a constant.
			if (RT.__StringEquals(Global.Functions.G_VERSION,"Galrivan") && RT.__StringEquals(Global.Functions.G_ROK,"2021") && Global.Functions.G_DANZNEHN)
			{
				__Float nPozemkyDopl=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBPOZEMKY,"sum(p_dan) as pozemky","rodcis=7278");
				nPozemkyPred = nPozemkyPred + nPozemkyDopl;
			}
			if (RT.__StringEquals(Global.Functions.G_VERSION,"BrireTia") && RT.__StringEquals(Global.Functions.G_ROK,"2021") && Global.Functions.G_DANZNEHN)
			{
				nPozemkyPred = nPozemkyPred + new __Float(0.19, 0, 2);
			}
			__Float nObytPred=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBBYT,"sum(p_dan) as byty","rodcis in ("+Global.Functions.EvidStmt+")"+cSQLwhere);
			__Float nSumaPred=nStavbyPred+nPozemkyPred+nObytPred;
			// Splits splatky in proportion to the three predpis parts, with a guard that avoids
			// dividing by a zero total. Example: splatky 300, stavby 100, byty 50, pozemky 50
			// gives 150, 75 and 75.
			__Float nR3_PredpScit = nSumaPred>(__Float)0 ? splatky/nSumaPred*nStavbyPred : (__Float)0;
			__Float nR6_PredpScit = nSumaPred>(__Float)0 ? splatky/nSumaPred*nObytPred : (__Float)0;
			__Float nR4_PredpScit = nSumaPred>(__Float)0 ? splatky/nSumaPred*nPozemkyPred : (__Float)0;

			if (RT.Str(byty)!=RT.Str(nSumaPred))
			{
				Util.OZT(RT.Str(byty,14,2)+"/"+RT.Str(nSumaPred,14,2),"Suma splátok sa nerovná predpisu stavby+byty+pozemky");
			}

			// Filter for the pokuty and dovpredpis tables: year, ks '02', id_mcasti equal to
			// G_ROZDEL, and EvidStmt. The year is escaped because it is embedded in quotes.
			cSQL=" a_rok='"+EscapeSqlText(Global.Functions.G_ROK)+"' and ks='02' and id_mcasti=";
			cSQL += Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL));
			cSQL+=" and rodcis in ("+Global.Functions.EvidStmt+")";
			// Fines are split by whether popis contains 'zvýšenie'. For each group, pokuta minus
			// zvysok is the paid part; for example pokuta 80 and zvysok 30 means 50 paid.
			__Float pokuty= (__Float)Util.SelectValueNumeric("pokuty","sum(pokuta) as pokuta",cSQL +" and popis not like '%zvýšenie%'");
			__Float penale=pokuty;
			__Float nZvyskyPokuty = (__Float)Util.SelectValueNumeric("pokuty","sum(zvysok) as zvyspokuta",cSQL +" and popis not like '%zvýšenie%'");
			__Float pokuty_uhrady = pokuty - nZvyskyPokuty;
			__Float nZvyskyPok=pokuty_uhrady;
			__Float pen_uhrady = (__Float)Util.SelectValueNumeric("pokuty","sum(pokuta) as pokuta",cSQL +" and popis like '%zvýšenie%'");
			__Float nPohladavkyVyorov=pen_uhrady;
			__Float platby= (__Float)Util.SelectValueNumeric("pokuty","sum(zvysok) as zvyspokuta",cSQL +" and popis like '%zvýšenie%'");
			__Float nPohladavkyPlatokZvys=pen_uhrady-platby;

			// Three consistency checks follow. All fines must equal both groups together, druh '8'
			// payments must equal both paid parts, and the remaining zvysok must equal fines minus
			// those payments.
			__Float nPohladavka=(__Float)Util.SelectValueNumeric("pokuty","sum(pokuta) as pokuta",cSQL);
			__Float nUhrady=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and druh='8'");
			__Float nPohladavkaOsta=(__Float)Util.SelectValueNumeric("pokuty","sum(zvysok) as zvysok",cSQL);

			if (RT.Str(nPohladavka,14,2)!=RT.Str(penale+nPohladavkyVyorov,14,2))
			{
				Util.OZT(RT.Str(nPohladavka,14,2)+"/"+RT.Str(penale+nPohladavkyVyorov,14,2),"Suma pokút sa nerovná súčtu pokút ");
			}
			if (RT.Str(nUhrady,14,2)!=RT.Str(nZvyskyPok+nPohladavkyPlatokZvys,14,2))
			{
				Util.OZT(RT.Str(nUhrady,14,2)+"/"+RT.Str(nZvyskyPok+nPohladavkyPlatokZvys,14,2),"Suma úhrad pokút sa nerovná súčtu úhrad pokút ");
			}
			if (RT.Str(nPohladavkaOsta,14,2)!=RT.Str(nPohladavka-nUhrady,14,2))
			{
				Util.OZT(RT.Str(nPohladavkaOsta,14,2)+"/"+RT.Str(nPohladavka-nUhrady,14,2),"Suma zvyšku sa nerovná POKUTY - ÚHRADY ");
			}

			// uroky a penale
			cSQLpen=" a_rok='"+EscapeSqlText(Global.Functions.G_ROK)+"' and ks='02' and ks1=";
			cSQLpen += Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL));
			cSQLpen+=" and rodcis in ("+Global.Functions.EvidStmt+")";
			// Interest (urok1) and penalties (penale1) use ks1 rather than id_mcasti. Their
			// remainders are the charged sums minus druh '4' and druh '7' payments.
			__Float nUroky=(__Float)Util.SelectValueNumeric("urok1","sum(sumapen) as sumapen",cSQLpen);
			__Float nUhradyUroky=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and druh='4'");
			__Float nUrokyZvys=nUroky-nUhradyUroky;
			__Float nPenale=(__Float)Util.SelectValueNumeric("penale1","sum(sumapen) as sumapen",cSQLpen);
			__Float nUhradyPenale=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and druh='7'");
			__Float nPenaleZvys=nPenale-nUhradyPenale;

			cSQL=" a_rok='"+EscapeSqlText(Global.Functions.G_ROK)+"' and ks='02' and id_mcasti=";
			cSQL += Core.AllTrim(RT.Str(Global.Functions.G_ROZDEL));
			cSQL+=" and rodcis in ("+Global.Functions.EvidStmt+")";
			// Payments with druh '3' enter only the grand total of payments.
			__Float SPLhlaP = (__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and druh='3'");
			// For dovpredpis, the paid part used below is dovpredpis minus zvysok.
			__Float nDovCelkom=(__Float)Util.SelectValueNumeric("dovpredpis","sum(dovpredpis) as dovpredpis",cSQL);
			__Float nDovPred=(__Float)Util.SelectValueNumeric("dovpredpis","sum(preplatok) as preplatok",cSQL);
			__Float nDovZvys=(__Float)Util.SelectValueNumeric("dovpredpis","sum(zvysok) as zvysok",cSQL);

			// nedoplatky
			cSQL=cStvrdenka+" and a_rok='"+EscapeSqlText(Global.Functions.G_ROK)+"' and ks='02' and rodcis in ("+Global.Functions.EvidStmt+")";
			// Arrears are filtered by the typ chosen from G_ROZDEL. Their payments are druh '9'
			// rows in G_DBUHRADY.
			__Float nNedopl=(__Float)Util.SelectValueNumeric("nedopl","sum(nedopl) as nedopl",cSQL);
			__Float nNedoplZvys=(__Float)Util.SelectValueNumeric("nedopl","sum(zvysok) as zvysok",cSQL);
			__Float nNedoplPred=(__Float)Util.SelectValueNumeric("nedopl","sum(preplatok) as preplatok",cSQL);
			__Float nUhradyNedopl=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere+" and druh='9'");

			// Arrears are split by popis into three named kinds plus a remainder. Example: total
			// 100, dane 60, sank 20, pokuty 10 leaves 10 in the remainder.
			__Float nNedoplDane=(__Float)Util.SelectValueNumeric("nedopl","sum(nedopl) as nedopl",cSQL+" and popis like '%Nedoplatok dane%'");
			__Float nNedoplSank=(__Float)Util.SelectValueNumeric("nedopl","sum(nedopl) as nedopl",cSQL+" and popis like '%Nedoplatok sank%'");
			__Float nNedoplPokuty=(__Float)Util.SelectValueNumeric("nedopl","sum(nedopl) as nedopl",cSQL+" and popis like '%Nedoplatok pokuty%'");
			__Float nNedoplOst=nNedopl-(nNedoplDane+nNedoplSank+nNedoplPokuty);

			__Float nZvysDane=(__Float)Util.SelectValueNumeric("nedopl","sum(zvysok) as zvysok",cSQL+" and popis like '%Nedoplatok dane%'");
			__Float nZvysSank=(__Float)Util.SelectValueNumeric("nedopl","sum(zvysok) as zvysok",cSQL+" and popis like '%Nedoplatok sank%'");
			__Float nZvysPokuty=(__Float)Util.SelectValueNumeric("nedopl","sum(zvysok) as zvysok",cSQL+" and popis like '%Nedoplatok pokuty%'");
			__Float nZvysOst=nNedoplZvys-(nZvysDane+nZvysSank+nZvysPokuty);

			__Float nPredDane=(__Float)Util.SelectValueNumeric("nedopl","sum(preplatok) as preplatok",cSQL+" and popis like '%Nedoplatok dane%'");
			__Float nPredSank=(__Float)Util.SelectValueNumeric("nedopl","sum(preplatok) as preplatok",cSQL+" and popis like '%Nedoplatok sank%'");
			__Float nPredPokuty=(__Float)Util.SelectValueNumeric("nedopl","sum(preplatok) as preplatok",cSQL+" and popis like '%Nedoplatok pokuty%'");
			__Float nPredOst=nNedoplPred-(nPredDane+nPredSank+nPredPokuty);

			// The 'BezPred' values are each kind's arrears minus its overpayment.
			__Float nDaneBezPred=nNedoplDane-nPredDane;
			__Float nSankBezPred=nNedoplSank-nPredSank;
			__Float nPokutyBezPred=nNedoplPokuty-nPredPokuty;
			__Float nOstBezPred=nNedoplOst-nPredOst;
			__Float nNedoplBezPred=nNedopl-nNedoplPred;
			// The paid part per kind is arrears minus overpayment minus remainder. Example: dane
			// 100, preplatok 30, zvysok 50 gives 20 paid.
			__Float nDaneUhr=nNedoplDane-nPredDane-nZvysDane;
			__Float nSankUhr=nNedoplSank-nPredSank-nZvysSank;
			__Float nPokutyUhr=nNedoplPokuty-nPredPokuty-nZvysPokuty;
			__Float nDovUhr=nDovCelkom-nDovZvys;
			__Float nOstUhr=nNedoplOst-nPredOst-nZvysOst;

			// The overpayments from arrears and dovpredpis, taken as an absolute value, must match
			// the preplatok summed from splatky.
			if (RT.Str(RT.Abs(nNedoplPred+nDovPred),15,2)!=RT.Str(nPreplatok,15,2))
			{
				Util.OZT(RT.Str(RT.Abs(nNedoplPred+nDovPred),14,2)+"/"+RT.Str(nPreplatok,14,2),"Suma preplatku v nedoplatku sa nerovná sume preplatku v splátkach");
			}
			// Arrears remainder must equal arrears minus overpayment minus druh '9' payments.
			if (RT.Str(nNedoplZvys)!=RT.Str(nNedopl-nNedoplPred-nUhradyNedopl))
			{
				Util.OZT(RT.Str(nNedoplZvys,14,2)+"/"+RT.Str(nNedopl-nNedoplPred-nUhradyNedopl,14,2),"Suma zvyšku sa nerovná sume NEDOPLATOK-PREPLATOK-ÚHRADY");
			}

			// Grand totals: the prescribed sum covers instalments, both fine groups, interest,
			// penalties, arrears and dovpredpis. The payment sum collects the matching paid parts,
			// so nSaldo is what remains open.
			__Float nPredpisCelkom=splatky+penale+nPohladavkyVyorov+nUroky+nPenale+nNedopl+nDovCelkom;
			__Float nUhradyCelkom=nVymPoc+nZvyskyPok+nPohladavkyPlatokZvys+nUhradyUroky+nUhradyPenale+nUhradyNedopl+SPLhlaP;
			__Float nSaldo=nPredpisCelkom-nUhradyCelkom;

			// Every payment under cWhere regardless of druh. It should equal the categorised
			// total, otherwise a report is raised.
			__Float nUhradySpolu=(__Float)Util.SelectValueNumeric(Global.Functions.G_DBUHRADY,"sum(suma) as suma",cWhere);
			if (RT.Str(nUhradyCelkom)!=RT.Str(nUhradySpolu))
			{
				Util.OZT(RT.Str(nUhradyCelkom,14,2)+"/"+RT.Str(nUhradySpolu,14,2),"Nesúhlasí súčet úhrad s celkovou sumou úhrad");
			}
			// The saldo check sums the whole G_VYMERC table without the EvidStmt filter.
			__Float nSaldoVymer=(__Float)Util.SelectValueNumeric(Global.Functions.G_VYMERC,"sum(saldo) as saldo");
			if (RT.Str(nSaldo,14,2)!=RT.Str(nSaldoVymer,14,2))
			{
				Util.OZT(RT.Str(nSaldo,14,2)+"/"+RT.Str(nSaldoVymer,14,2),"Nesúhlasí saldo sumáru so saldom výmeru");
			}

			// No column list is given, so the order of the values below must follow the create
			// statement exactly; adding a column means changing both places.
			cSQL="insert into "+Global.Functions.G_Talmelor_cez_sql_File+" values (";
			cSQL+="'"+cDatum+"'";
			cSQL+=",'"+cCas+"'";
			cSQL+=",'"+EscapeSqlText(cCODE)+"'";
			cSQL+=",'"+EscapeSqlText(cZakaznik)+"'";
			cSQL+=","+Core.AllTrim(RT.Str(nPoc_FO));
			cSQL+=",'"+EscapeSqlText(cRok)+"'";

			//byty, stavby, pozemky
			cSQL+=",'"+RT.StrTran(RT.Str(nObytPred,12,3),",",".")+"'";
			cSQL+=",'"+RT.StrTran(RT.Str(nStavbyPred,12,3),",",".")+"'";
			cSQL+=",'"+RT.StrTran(RT.Str(nPozemkyPred,12,3),",",".")+"'";
			//bytyp, stavbyp, pozemkyp
			cSQL+=",'"+RT.StrTran(RT.Str(nR6_PredpScit,12,3),",",".")+"'";
			// After bytyp received the byty-based share, stavbyp and pozemkyp get the stavby and
			// pozemky shares. RT.Str at width 12 with 3 decimals has any comma turned into a
			// period.
			cSQL+=",'"+RT.StrTran(RT.Str(nR3_PredpScit,12,3),",",".")+"'";
			cSQL+=",'"+RT.StrTran(RT.Str(nR4_PredpScit,12,3),",",".")+"'";

			// From here on every amount is formatted through Util.fTransform with cPicture and
			// quoted as text.
			cSQL+= ",'"+(string)Util.fTransform(spl1,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(spl2,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(spl3,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(spl4,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(splzvys1,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(splzvys2,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(splzvys3,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(splzvys4,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(splatky,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(spl_ost,cPicture)+"'";
			// spl13 is stored as SQL null, as are r39 and r38 below.
			cSQL+= ",null";
			cSQL+= ",'"+(string)Util.fTransform(nPreplatok,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nSplatkyZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nSaldoPred,cPicture)+"'";
			cSQL+= ",null";
			cSQL+= ",'"+(string)Util.fTransform(splzvys_ost,cPicture)+"'";
			cSQL+= ",null";
			// cRodCislaTest is always empty at this point, so txt_dov receives an empty string.
			cSQL+= ",'"+EscapeSqlText(cRodCislaTest)+"'";

			cSQL+= ",'"+(string)Util.fTransform(pokuty,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(pokuty_uhrady,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nZvyskyPokuty,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(pen_uhrady,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPohladavkyPlatokZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(platby,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPohladavka,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nUhrady,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPohladavkaOsta,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nUroky,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nUhradyUroky,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nUrokyZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPenale,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nUhradyPenale,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPenaleZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nDovCelkom,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nUhradyNedopl,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedopl,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedoplDane,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedoplSank,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedoplPokuty,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedoplOst,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nNedoplZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nZvysDane,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nZvysSank,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nZvysPokuty,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nDovZvys,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nZvysOst,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nNedoplPred,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPredDane,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPredSank,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPredPokuty,cPicture)+"'";
			// r279 is always written as a formatted zero; r233 further down is handled the same
			// way.
			cSQL+= ",'"+(string)Util.fTransform((__Float)0,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPredOst,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nDaneBezPred,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nSankBezPred,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPokutyBezPred,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform((__Float)0,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nOstBezPred,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nNedoplBezPred,cPicture)+"'";

			cSQL+= ",'"+(string)Util.fTransform(nDaneUhr,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nSankUhr,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nPokutyUhr,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nDovUhr,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nOstUhr,cPicture)+"'";

			// The last three values fill r70, r71 and R50 with the prescribed total, the payment
			// total and the saldo.
			cSQL+= ",'"+(string)Util.fTransform(nPredpisCelkom,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nUhradyCelkom,cPicture)+"'";
			cSQL+= ",'"+(string)Util.fTransform(nSaldo,cPicture)+"'";
			cSQL+= ")";
			// A failed insert is rolled back and the method returns without calling
			// Talmelor_cez_sql.
			if (!(bool)RT.Send(oShell, "StmtExec", cSQL))
			{
				RT.Send(oShell, "Rollback");
				return __Usual._NIL;
			}
			RT.Send(oShell, "commit");
			// Called only after the summary row is committed, and it receives only the template
			// argument.
			Talmelor_cez_sql(pTalmelorVzor);
			return __Usual._NIL;
		}

		/// <summary>
		/// Doubles each single quote so text can sit inside a quoted SQL literal; for example a'b
		/// becomes a''b. A null input is returned as null, and concatenating it adds nothing.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return value == null ? value : value.Replace("'", "''");
		}
	}
}
