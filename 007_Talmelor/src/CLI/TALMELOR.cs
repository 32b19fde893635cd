/*
 * Builds a dog publication list by recreating the helper table dbo.PesZverejnenie and filling it
 * from the current year's active sub_PES rows, with owner surname, first name and phone looked up
 * in evidpopl. It then reads the table back in street order and passes each row to an OLE
 * automation object through EmailDLL functions. A TestOznam progress window stays open during the
 * work. The copied predpis total must equal a separate SQL sum before the final publish call, and
 * any failing step reports through OZT or rolls back and returns false.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class TalmelorOkno : DataWindow
{
	
	/// <summary>
	/// Returns true only when every stage succeeds; the order of stages matters because the second
	/// query reads the table that the first loop fills.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	// Methods
	public virtual __Usual PesZverejnenieCifer(params __Usual[] x)
	{
		string zap = "";
		string zap_del = "";
		string druh = "";
		SQLSelect sele;
		int idpsa;
		string orient = "";
		string znamka = "";
		string farba = "";
		string rasa = "";
		__Float ss;
		__Float s;
		object zver;
		TestOznam tstm;
		int predpis;
		string ulica = "";
		string priezvisko = "";
		string meno = "";
		string telefon = "";
		// default for tablu PesZverejnenie
		tstm = new TestOznam();  tstm.Show();
		zap_del = "dbo.PesZverejnenie";
		zap = "drop table " + zap_del;
		// The drop's result is not checked, so a missing table does not stop the run; only the
		// following create is checked.
		Send(oShellOkno, "StmtExec", zap, false);
		zap = "create table " + zap_del + " (id int,ulica char(50),orient char(10),znamka char(20),farba char(30),rasa char(50)";
		zap = zap + ",priezvisko char(100),meno char(30),telefon char(50))";
		if ( ! (bool) Send(oShellOkno, "StmtExec", zap)   )
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		else Send(oShellOkno, "Commit");
		// The automation object created here is reused for every row call and the final publish
		// call, and its finit property must be true before any data is read.
		zver = __Usual.ToObject(Send(GOLEAutoObjectFenrevia, "CreateObject", "vs2012lib.vsclass+Psy"));
		
		if ( ! (bool) IVarGet(zver, "finit")  )
		{
			tstm.EndWindow();
			OZT("PesZverejnenieCífer","Bad aOLE:finit");
			return false;
		}
		
		s = 0;
		if ( G_THINK  )
		{
			tstm.info("PES - Zverejnenie","THINK   Čakaj - pracujem");
		}
		else
		{
			tstm.info("PES - Zverejnenie","Čakaj - pracujem");
		}
		// Reference total for the cross-check at the end, taken over the same aktualny='A' filter
		// as the row query below.
		ss = (__Float) SelectValueNumeric("sub_PES" + G_ROK,
		                        "sum(predpis) as predpis",
		                        "aktualny='A'");
		
		// cez SQL
		zap = "select id,rodcis,porcis,farba,znamka,druh as rasa,predpis,datumodhl,typ_majit,chovpr,tmst as tmstpes,orientcislo";
		zap = zap + " from sub_pes" + G_ROK ;
		zap = zap + " where aktualny='A'" ;
		zap = zap + " order by rodcis,porcis,id";
		sele = new SQLSelect(zap, oSpojenie1);
		sele.Execute();
		
		if ( ! (bool) ShowSelError_xide(false,false,sele)   )
		{
			tstm.EndWindow();
			OZT("PesZverejnenieCífer-ShowSelError",zap);
			return false;
		}
		
		
		// EoF and BoF both true means the result set is empty.
		if ( (bool) sele.EoF &&   (bool) sele.BoF )
		{
			tstm.EndWindow();
			OZT("PesZverejnenieCífer-žiaden záznam",zap);
			sele.Close();
			return false;
		}
		
		while ( ! (bool) sele.EoF )
		{
			// Running total of predpis over the copied rows, later compared with ss.
			s = (__Float) ((__Usual) s + sele.FIELDGET(ControlSymbols._predpis));
			idpsa = (int) sele.FIELDGET(ControlSymbols._id);
			znamka = AllTrim((string) sele.FIELDGET(ControlSymbols._znamka));
			farba = AllTrim((string) sele.FIELDGET(ControlSymbols._farba));
			rasa = AllTrim((string) sele.FIELDGET(ControlSymbols._rasa));
			// The chovpr value is what gets written into the ulica column of the helper table.
			druh = AllTrim((string) sele.FIELDGET(ControlSymbols._chovpr));
			// predpis holds the rodcis field here and is the key for the three evidpopl lookups
			// below.
			predpis = (int) sele.FIELDGET(ControlSymbols._rodcis);
			priezvisko = (string) SelectValueString("evidpopl","priezvisko"
			                   ,"rodcis="+AllTrim(Str(predpis)));
			meno = (string) SelectValueString("evidpopl","meno"
			                   , "rodcis="+AllTrim(Str(predpis)));
			telefon = (string) SelectValueString("evidpopl","telefon"
			                   , "rodcis="+AllTrim(Str(predpis)));
			orient = AllTrim((string) sele.FIELDGET(ControlSymbols._orientcislo));
			zap = "insert into " + zap_del + " values (" +  AllTrim(Str(idpsa)) +",'"+ EscapeSqlText(druh) + "','"+ EscapeSqlText(orient)     +
			"','"+ EscapeSqlText(znamka) + "','"+ EscapeSqlText(farba) +"','"+ EscapeSqlText(rasa) +"'";
			zap = zap +",'"+ EscapeSqlText(priezvisko) +"','"+ EscapeSqlText(meno) +"','"+ EscapeSqlText(telefon) +"')";
			// Each insert is committed on its own, so rows inserted before a failure stay in the
			// table after the rollback.
			if ( ! (bool) Send(oShellOkno, "StmtExec", zap)  )
			{                                     
				Send(oShellOkno, "Rollback");
				return false;
			}                                           
			else Send(oShellOkno, "Commit");
			sele.Skip();
		}
		sele.Close();
		
		// z pomocnej tabulky
		zap = "select * from " + zap_del + "  ";
		// Sorts by the first word of ulica, then by ulica left-padded with dots to 32 characters,
		// so shorter text sorts first. For example, 'Hlavna 5' comes before 'Hlavna 12' because it
		// gets one more leading dot.
		zap = zap + " ORDER BY substring(ulica,1,charindex(' ',ulica)),Replicate('.',32-Len(RTrim(ulica)))+RTrim(ulica)";
		sele = new SQLSelect(zap, oSpojenie1);
		sele.Execute();
		
		if ( ! (bool) ShowSelError_xide(false,false,sele)    )
		{
			tstm.EndWindow();
			OZT("PesZverejnenieCifer-ShowSelError",zap);
			return false;
		}
		
		
		if ( (bool) sele.EoF &&   (bool) sele.BoF )
		{
			tstm.EndWindow();
			OZT("PesZverejnenieCifer-žiaden záznam",zap);
			sele.Close();
			return false;
		}
		
		while ( ! (bool) sele.EoF )
		{
			znamka = AllTrim((string) sele.FIELDGET(ControlSymbols._znamka));
			farba = AllTrim((string) sele.FIELDGET(ControlSymbols._farba));
			rasa = AllTrim((string) sele.FIELDGET(ControlSymbols._rasa));
			ulica = AllTrim((string) sele.FIELDGET(ControlSymbols._ulica));
			orient = AllTrim((string) sele.FIELDGET(ControlSymbols._orient));
			priezvisko = AllTrim((string) sele.FIELDGET(ControlSymbols._priezvisko));
			meno = AllTrim((string) sele.FIELDGET(ControlSymbols._meno));
			telefon = AllTrim((string) sele.FIELDGET(ControlSymbols._telefon));
			// A false return from the per-row call stops the run before the totals are compared.
			if ( ! (bool) EmailDLL.Functions.ZverejneniePesTriedaCifer(zver,ulica,orient ,znamka,farba ,rasa, priezvisko,meno ,telefon)  )
			{
				tstm.EndWindow();
				OZT("PesZverejnenieCífer","Chyba ZverejneniePesTrieda");
				return false;
			}
			sele.Skip();
		}
		sele.Close();
		
		tstm.EndWindow();
		// Both totals are formatted with Str to width 12 and 2 decimals, so they are compared as
		// text at two-decimal precision.
		if ( !( Str(ss,12,2) == Str(s,12,2) )   )
		{
			OZT("PesZverejnenieCifer","Suma PES "+Str(ss,12,2)+" sa nerovná suma zoznamu pre zverejnenie "+Str(s,12,2));
			return false;
		}
		if ( ! (bool) EmailDLL.Functions.ZverejneniePesCifer(zver)  )
		{
			return false;
		}
		
		return true;
		
		
	}
	
	private static string EscapeSqlText(string value)
	{
		// Doubles single quotes so the value fits inside a quoted SQL literal, for example O'Neil
		// becomes O''Neil; null is returned unchanged.
		return value == null ? value : value.Replace("'", "''");
	}
	
}
