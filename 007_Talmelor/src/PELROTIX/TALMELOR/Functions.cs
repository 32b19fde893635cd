/*
 * Builds the rows of a balance report for one kind of charge, chosen by pPomocna, as of the cutoff
 * date pdatumdo. It first reads the matching records from doklady into two index-aligned arrays
 * and closes the recordset. It then walks those arrays, fetches the payments for each record and
 * splits the charged amount, the payments and the remainder into two column groups by comparing
 * DatPrav1 with the cutoff. A second query handles payments that have no matching doklady record,
 * using a zero charged amount. Each row goes to StavovaZostavaNaplnZostatky, and a progress window
 * driven through GOLEAutoObjectTrimel lets the user cancel any loop.
 */
using System;
using XSharp;

namespace TALMELOR
{	public static partial class Functions
	{	[XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "pPomocna" })]
		public static __Usual StavovaZostavaCelkovyVymer3478(params __Usual[] __arguments)
		{	int pocetArg = __arguments == null ? 0 : __arguments.Length;
			__Usual pdatumdo = pocetArg > 0 ? __arguments[0] : __Usual._NIL;
			__Usual pindks = pocetArg > 1 ? __arguments[1] : __Usual._NIL;
			__Usual psumarnazostava = pocetArg > 2 ? __arguments[2] : __Usual._NIL;
			__Usual pdruh = pocetArg > 3 ? __arguments[3] : __Usual._NIL;
			__Usual pIbaNenulove = pocetArg > 4 ? __arguments[4] : __Usual._NIL;
			__Usual pZohladnenieDokladov = pocetArg > 5 ? __arguments[5] : __Usual._NIL;
			__Usual ppredmet = pocetArg > 6 ? __arguments[6] : __Usual._NIL;
			__Usual pPomocna = pocetArg > 7 ? __arguments[7] : __Usual._NIL;
			Double ztostanok=(double)0.0,Num1=(double)0.0,Num2=(double)0.0,Praemie=(double)0.0,tuhrdenne=(double)0.0,tzostatokktum=(double)0.0,tzostatokpoktum=(double)0.0,tsumaUhrK=(double)0.0,tsumaDluhUhrK=(double)0.0,predpisovycastka=(double)0.0,mpocet=(double)0.0;
			int DaneID=(int)0,RodCislo=(int)0,j=(int)0,pocetvcituUhr1=(int)0,rodcistmp=(int)0,pocetatributov=0;
			uint poc;
			String cNazovPredpisu="",cNazovPolozky="",cDruhPredpis="",DatPrav1="",ks="",kspopl="",Datum="",vyraz="",sqlpredpis1="";
			__Array aZoznam,aNaplnSql;
			VO.SQLSelect oRs;
			bool pretrejefiltrescitaj;
			try
			{	UtilityFunctions.Functions.MONITOR("**************StavovaZostavaCelkovyVymer3478",pdatumdo);
				// A NIL pIbaNenulove becomes false here, and the finally block writes the value
				// back to the caller's array.
				if (pIbaNenulove.IsNil)
				{ pIbaNenulove=false; }
				// pPomocna picks the report label, the payment item name, the druhpredpisu code
				// and the attribute count. If no branch matches, cDruhPredpis stays "" and
				// pocetatributov stays 0, so both queries filter on druhpredpisu=''.
				if (__Usual.__InexactEquals(pPomocna,"dovpredpis"))
				{cNazovPredpisu="Dov.predpis";cNazovPolozky="dovpredpis";cDruhPredpis="3";pocetatributov=7;
				} else
				{if (__Usual.__InexactEquals(pPomocna,"pokuty"))
					{cNazovPredpisu="pokuta";cNazovPolozky="pokuta";cDruhPredpis="8";
						pocetatributov=9;
					} else
					{if (__Usual.__InexactEquals(pPomocna,"urok1"))
						{cNazovPredpisu="Zmluvná pokuta";cNazovPolozky="urok1";cDruhPredpis="4";
						pocetatributov=10;
						} else	{
							if (__Usual.__InexactEquals(pPomocna,"penale1"))
							{cNazovPredpisu="Úrok z omeškania";cNazovPolozky="urokzomeskania";cDruhPredpis="7";pocetatributov=8;}
						}
					}
				}
				// zistenie ks a kspopl
				if ((XSharp.RT.Functions.Val(Global.Functions.ReportYear) >= 2013) && Global.Functions.G_DANZNEHN)
				{ ks="02";
				} else
				{
				ks=XSharp.RT.Functions.StrTran(pindks,"('","");ks=XSharp.RT.Functions.StrTran(ks,"')","");kspopl=ks;
				}
				// vstupny select
				vyraz=" rodcis in ("+Global.Functions.EvidStmt+")";
				// Single quotes in ks are doubled before they go into the SQL literal.
				vyraz=vyraz+" and "+Global.Functions.G_RokPodmienka+" and ks='"+XSharp.RT.Functions.StrTran(ks,"'","''")+"'";
				// doplnenie o kriterium rozdelenia KS
				if ((XSharp.RT.Functions.Val(Global.Functions.ReportYear) >= 2013) && Global.Functions.G_DANZNEHN)
				{	if (Global.Functions.G_ROZDEL==2) 		// nehnutelnosti
					{	vyraz=vyraz+" and byty+stavby+pozemky<>0";
						kspopl="02";
					} else if (Global.Functions.G_ROZDEL==31) 	// pes
					{	vyraz=vyraz+" and pes<>0";
						kspopl="31";
					} else if (Global.Functions.G_ROZDEL==23) 	// aut predaj
					{	vyraz=vyraz+" and autpred<>0";
						kspopl="23";
					} else if (Global.Functions.G_ROZDEL==24) 	// aut nevyh
					{	vyraz=vyraz+" and autnevyh<>0";
						kspopl="24";
					}
				}
				// doplnenie o konkretny predpis
				vyraz=vyraz+" and  druhpredpisu='"+cDruhPredpis+"'";
				// select SQL
				sqlpredpis1="select rodcis,rodcis2,druhpredpisu,datprav1,ks,datum ";
				sqlpredpis1=sqlpredpis1+",sumadokl,byty,stavby,pozemky,pes,autpred,autnevyh";
				sqlpredpis1=sqlpredpis1+" from doklady where "+vyraz;

				// The extra ppredmet condition is appended without change, so it must already be
				// valid SQL.
				if ((Global.Functions.G_VERSION=="Staré Mesto") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0],"VEREJ") && !XSharp.RT.Functions.Empty(ppredmet))
				{	sqlpredpis1=(string)((__Usual)sqlpredpis1+((__Usual)(" and rodcis in (select rodcis from VEREJ"+Global.Functions.ReportYear+" where ")+ppredmet+(__Usual)")"));
				}

				sqlpredpis1=sqlpredpis1+" order by priezvisko,rodcis2";

				oRs=new VO.SQLSelect(sqlpredpis1,Global.Functions.oSpojenie1); oRs.Execute();
				// On a select error the method returns false before any progress window is shown.
				if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false,false,oRs)) { return false; }

				// Both arrays are filled in the same iteration, so index i in one always matches
				// index i in the other. The recordset is read fully and closed before the next
				// loop runs its own queries through PripocitajUhradyDo and SelectValueNumeric.
				aZoznam=new __Array(new __Usual[0]); 	//	1-rc , 2-rc2, 3-typ predpisu, 4-datprav1, 5-ks ,6-datum
				aNaplnSql=new __Array(new __Usual[0]);	//  1-sumadokl, 2-byty, 3-stavby, 4-pozemky, 5-pes, 6-autpred, 7-autnevyh
				j=0;
				pocetvcituUhr1=(int)oRs.RecCount;
				UtilityFunctions.Functions.debugwrite(__Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","StavovaZostavaCelkovyVymer3478",(__Usual)"Pomocna="+pPomocna,
					(__Usual)("Počet viet="+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pocetvcituUhr1))+" Druh=")+pdruh+(__Usual)" predmet="+XSharp.RT.Functions.StrTran(ppredmet,"'",""));
				while (!(bool)oRs.EoF)
				{	j=j+1;
					// Cancelling only stops reading here. Rows already buffered are still
					// processed below.
					if ((bool)XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Canceled"))
					{	XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");
						break;
					}
					XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Show",(__Usual)"Pomocna="+pPomocna,
						XSharp.RT.Functions.Str(j)+" / "+XSharp.RT.Functions.Str(pocetvcituUhr1),true);
					mpocet=(double)oRs.FIELDGET(FieldNames._sumadokl);

					XSharp.RT.Functions.AAdd(aZoznam,new __Array(new __Usual[] {oRs.FIELDGET(FieldNames._rodcis),
						oRs.FIELDGET(FieldNames._rodcis2),
						oRs.FIELDGET(FieldNames._druhpredpisu),
						oRs.FIELDGET(FieldNames._datprav1),
						XSharp.Core.Functions.AllTrim((string)oRs.FIELDGET(FieldNames._ks)),
						oRs.FIELDGET(FieldNames._datum)}));
					XSharp.RT.Functions.AAdd(aNaplnSql,new __Array(new __Usual[] {mpocet,
						oRs.FIELDGET(FieldNames._byty),
						oRs.FIELDGET(FieldNames._stavby),
						oRs.FIELDGET(FieldNames._pozemky),
						oRs.FIELDGET(FieldNames._pes),
						oRs.FIELDGET(FieldNames._autpred),
						oRs.FIELDGET(FieldNames._autnevyh) }));

					oRs.Skip();
				}
				oRs.Close();

				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");

				// napnitie FOC8448
				if (__Usual.__InexactEquals(XSharp.RT.Functions.Val(Global.Functions.ReportYear),2020) && (Global.Functions.G_VERSION=="Staré Mesto") && cDruhPredpis=="3" && Global.Functions.G_ROZDEL==31)
				{	XSharp.RT.Functions.AAdd(aZoznam,new __Array(new __Usual[] {17071,0,"3","","02","01.01.2020"}));
					XSharp.RT.Functions.AAdd(aNaplnSql,new __Array(new __Usual[] {-40,0,0,0,-40,0,0}));
					XSharp.RT.Functions.AAdd(aZoznam,new __Array(new __Usual[] {17071,1,"3","","02","01.01.2020"}));
					XSharp.RT.Functions.AAdd(aNaplnSql,new __Array(new __Usual[] {-40,0,0,0,-40,0,0}));
				}

				// poc is 1-based against Len, so each index subtracts 1.
				for (poc=1; poc<=XSharp.RT.Functions.Len(aZoznam); poc++)
				{	if ((bool)XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Canceled"))
					{	XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");
						break;
					}
					XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Show",(__Usual)"Príprava "+pPomocna,
						XSharp.RT.Functions.Str(poc)+" / "+XSharp.RT.Functions.Str(XSharp.RT.Functions.Len(aZoznam)),true);
					// All accumulators are reset for each record so that values from the previous
					// record do not carry over.
					predpisovycastka=0;
					Num1=0;
					Num2=0;
					ztostanok=0;
					tzostatokktum=0;
					tzostatokpoktum=0;
					Praemie=0;
					tsumaUhrK=0;
					tsumaDluhUhrK=0;
					pretrejefiltrescitaj=false;
					__Array zaznam=(__Array)aZoznam[(int)poc-1];
					__Array hodnoty=(__Array)aNaplnSql[(int)poc-1];
					// DaneID comes from rodcis and RodCislo from rodcis2, which are the first two
					// fields stored in zaznam.
					DaneID=(int)zaznam[0];
					RodCislo=(int)zaznam[1];
					predpisovycastka=(double)hodnoty[0];
					DatPrav1=(string)zaznam[3];
					// A record with an empty due date is always placed in the Num1, tzostatokktum
					// and tsumaUhrK columns.
					if (XSharp.RT.Functions.Empty(DatPrav1))
					{	pretrejefiltrescitaj=true;
					}
					Datum=(string)zaznam[5];
					// ci nie je prazdny datum
					if (DatPrav1=="neex.dokl.")
					{	predpisovycastka=0;
						pretrejefiltrescitaj=true;
					} else if (XSharp.RT.Functions.Empty(Datum))
					{	DatPrav1="prázdny d.";
						predpisovycastka=0;
						pretrejefiltrescitaj=true;
					} else if (XSharp.RT.Functions.CToD(Datum)>(__Date)pdatumdo)
					{	DatPrav1="dat.od.>";
						predpisovycastka=0;
						pretrejefiltrescitaj=true;
					}
					// If the flag is set, or the due date is on or after the cutoff, the amount
					// goes to Num1. Otherwise it goes to Num2. Because of short-circuiting, CToD
					// never sees the marker texts. For example, 50 due on 30.06.2020 with a cutoff
					// of 31.12.2020 gives Num2=50.
					if (predpisovycastka!=0)
					{	if (pretrejefiltrescitaj || XSharp.RT.Functions.CToD(DatPrav1)>=(__Date)pdatumdo)
						{	Num1=predpisovycastka;
							Num2=0;
						} else
						{	Num2=predpisovycastka;
							Num1=0;
						}
					}

					Praemie=(double)PripocitajUhradyDo(cNazovPolozky,DaneID,RodCislo,ks);

					// For kind "3", the preplatok value from dovpredpis for this rodcis, ks '02',
					// rodcis2=2 and the report year is added to the payments.
					if (cDruhPredpis=="3")
					{	tuhrdenne=(double)UtilityFunctions.Functions.SelectValueNumeric("dovpredpis","preplatok",
							"rodcis="+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(DaneID))+" and ks='02' and rodcis2=2 and a_rok='"+Global.Functions.ReportYear+"'");
						if (tuhrdenne!=0)
						{	Praemie=Praemie+tuhrdenne;
						}
					}

					// For example, 50 charged and 30 paid gives 20. An overpayment gives a
					// negative remainder.
					ztostanok=predpisovycastka-Praemie;

					if (ztostanok!=0)
					{	if (pretrejefiltrescitaj || XSharp.RT.Functions.CToD(DatPrav1)>=(__Date)pdatumdo)
						{	tzostatokktum=ztostanok;
							tzostatokpoktum=0;
						} else
						{	tzostatokpoktum=ztostanok;
							tzostatokktum=0;
						}
					}

					if (Praemie!=0)
					{	if (pretrejefiltrescitaj || XSharp.RT.Functions.CToD(DatPrav1)>=(__Date)pdatumdo)
						{	tsumaUhrK=Praemie;
							tsumaDluhUhrK=0;
						} else
						{	tsumaDluhUhrK=Praemie;
							tsumaUhrK=0;
						}
					}

					// Only this call passes the method name as the final argument.
					StavovaZostavaNaplnZostatky(pIbaNenulove,psumarnazostava,pocetatributov,cNazovPredpisu,DatPrav1,cDruhPredpis,DaneID,RodCislo,
						ztostanok,tzostatokktum,tzostatokpoktum,predpisovycastka,Num1,Num2,Praemie,tsumaUhrK,tsumaDluhUhrK,"StavovaZostavaCelkovyVymer3478");
				}

				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");

				// spracovanie uhrad, ku ktorym neexistuje doklad
				sqlpredpis1=(string)((__Usual)(" select rodcis,rodcis1,suma from "+Global.Functions.G_DBUHRADY+" where kspopl='"+XSharp.RT.Functions.StrTran(kspopl,"'","''")+"' and ")
					+Global.Functions.G_Okruh+(__Usual)(" and druh='"+cDruhPredpis+"'"));
				// A null pdatumdo means no date limit. Otherwise DatPrev and the cutoff are both
				// converted with SQL Server style 103.
				if (pdatumdo!=(__Usual)__Date.NullDate())
				{	sqlpredpis1=sqlpredpis1+" and convert(Datetime,DatPrev,103)<=convert(Datetime,'"+XSharp.RT.Functions.DToC((__Date)pdatumdo)+"',103)";
				}
				sqlpredpis1=sqlpredpis1+" and rodcis in ("+Global.Functions.EvidStmt+")";
				sqlpredpis1=sqlpredpis1+" and str(rodcis)+str(rodcis1) not in (select str(rodcis)+str(rodcis2) from doklady where "+vyraz+" and  druhpredpisu='"+cDruhPredpis+"')";
				if ((Global.Functions.G_VERSION=="Staré Mesto") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0],"VEREJ") && !XSharp.RT.Functions.Empty(ppredmet))
				{	sqlpredpis1=(string)((__Usual)sqlpredpis1+((__Usual)(" and rodcis in (select rodcis from VEREJ"+Global.Functions.ReportYear+" where ")+ppredmet+(__Usual)")"));
				}
				sqlpredpis1=sqlpredpis1+" order by rodcis";
				oRs=new VO.SQLSelect(sqlpredpis1,Global.Functions.oSpojenie1);oRs.Execute();
				if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false,false,oRs)) { return false; }
				j=0;
				pocetvcituUhr1=(int)oRs.RecCount;
				while (!(bool)oRs.EoF)
				{	j=j+1;
					if ((bool)XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Canceled"))
					{	XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");
						break;
					}
					XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Show",(__Usual)"Príprava "+pPomocna,
						XSharp.RT.Functions.Str(j)+" / "+XSharp.RT.Functions.Str(pocetvcituUhr1),true);
					// The accumulators are reset here as in the first loop. The charged amount
					// stays 0 for these rows.
					predpisovycastka=0;
					Num1=0;
					Num2=0;
					ztostanok=0;
					tzostatokktum=0;
					tzostatokpoktum=0;
					Praemie=0;
					tsumaUhrK=0;
					tsumaDluhUhrK=0;

					DaneID=(int)oRs.FIELDGET(FieldNames._rodcis);
					rodcistmp=(int)oRs.FIELDGET(FieldNames._rodcis1);

					predpisovycastka=0;
					Num1=0;
					Num2=0;
					// These rows are marked "neex.dokl." and always go to the first column group.
					// For example, 25 paid gives ztostanok -25 and tsumaUhrK 25.
					DatPrav1="neex.dokl.";
					// Payments are looked up with ks, not kspopl.
					Praemie=(double)PripocitajUhradyDo(cNazovPolozky,DaneID,rodcistmp,ks);

					ztostanok=predpisovycastka-Praemie;
					tzostatokktum=ztostanok;
					tzostatokpoktum=0;
					tsumaDluhUhrK=0;
					tsumaUhrK=Praemie;

					StavovaZostavaNaplnZostatky(pIbaNenulove,psumarnazostava,pocetatributov,cNazovPredpisu,DatPrav1,cDruhPredpis,DaneID,rodcistmp,
						ztostanok,tzostatokktum,tzostatokpoktum,predpisovycastka,Num1,Num2,Praemie,tsumaUhrK,tsumaDluhUhrK);

					oRs.Skip();
				}
				oRs.Close();

				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");
				XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel,"CAVO_TaskProgressWindow_Hide");

				// The method also returns true after a cancellation, with only the rows processed
				// up to that point sent on.
				return true;
			}
			finally
			{	if (pocetArg>=5)
				{	__arguments[4]=pIbaNenulove;
				}
			}
		}
	}
}
