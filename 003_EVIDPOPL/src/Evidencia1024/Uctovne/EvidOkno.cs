/*
 * Adds two actions to the record window: one deletes the current record together with its
 * dependent rows, the other opens a window over the address journal. Deletion checks the view mode
 * and the record count, then counts linked rows in several tables for ks 43 and 46. Any such rows
 * block the deletion and are listed. Otherwise, after confirmation, it deletes rows through the
 * owner's StmtExec, journals them, commits and reopens the window on a neighbouring record. The
 * journal action builds a SELECT on E_ZURNAL from shared flags and filter text in
 * Global.Functions.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;
using VO;
using System.Windows.Forms;

using static XSharp.Core.Functions;
using Usual = XSharp.__Usual;
using static XSharp.RT.Functions;

#pragma warning disable CS0105

public partial class EvidOkno : DataWindow
{
	/// <summary>
	/// Returns NIL whenever it stops early and the window itself on success. Every failed statement
	/// calls the owner's Rollback, so all deletes succeed or none are kept.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
    public virtual Usual Rôzne_Vymaž_vetu_kromkova(params Usual[] args)
	{
		Usual result = true;
        // The interest and penalty table names switch on GUrok1 and GPenale1. Only "splatky" is
        // not treated as a blocking table.
        Usual[] oTabVymaz = { "splatky", Global.Functions.GUrok1 ? "urok1" : "urok", Global.Functions.GPenale1 ? "penale1" : "penale", "doklady","uhrady","pokuty","nedopl","dovpredpis" };

        Usual rc = IVarGet(oSFEvidOknoBr.Server, "RodCis");
        Usual oldtmst = IVarGet(oSFEvidOknoBr.Server, "tmst");
        SQLSelect sqlsel;
        Usual sqlString;
        int nPocet1, nPocet2;
        uint j;
        int nvymaz_rodcislo;
        string cVymaz_PrezSkr = "";
        Usual oldsumaS = 0;
        Usual oldtmstS = "";
        // Deletion works only in form view; in browse view it shows a notice and returns NIL.
        if ((__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview)
        {
            AssessmentUtils.Functions.OZT(new Usual[2] { "Oznam", "Vymazanie je možné iba v obrazovkovom režime" });
			
		    return Usual._NIL;
        }
		// A server with a single record refuses deletion, so the window never becomes empty.
		if(IVarGet(oSFEvidOknoBr.Server,"RecCount") == 1)
        {
            AssessmentUtils.Functions.OZT(new Usual[2] { "Oznam", "Vymazanie posledného záznamu je blokované" });
			
		    return Usual._NIL;
        }
		string cTextPlatBlok = "";
		// Contract table names carry the G_ROK suffix. If either count is positive, both lines are
		// added, so counts of 2 and 0 still produce two lines.
		nPocet1 = AssessmentUtils.Functions.SelectPocet(new Usual[2] { "ZMLUVYNAJB" + Global.Functions.G_ROK, "rodcis=" + AllTrim(Str(rc)) + " and ks='43'" });
		nPocet2 = AssessmentUtils.Functions.SelectPocet(new Usual[2] { "ZMLUVYGO" + Global.Functions.G_ROK, "rodcis=" + AllTrim(Str(rc)) + " and ks='46'" });
		if( nPocet1 > 0 || nPocet2 > 0)
		{
			cTextPlatBlok += "ZMLUVYNAJB - počet záznamov "+Str(nPocet1,6)+"\r\n";
			cTextPlatBlok += "ZMLUVYGO - počet záznamov "+Str(nPocet2,6)+"\r\n";
		}


        // j is 1-based and indexes with j-1. "uhrady" is filtered by G_Okruh and kspopl instead of
        // the year condition used for the other tables.
        for (j = 1; j <= oTabVymaz.Length; j++)
   			{ 
                if (oTabVymaz[j-1] == "uhrady")
                {
                    sqlString = "select id,suma from " + Global.Functions.G_DBUHRADY + " where " + Global.Functions.G_Okruh + " and rodcis=" + AllTrim( Str( rc ) );
                    sqlString += " and  kspopl in ('43','46')";
                }
                else
                {
                    sqlString = "select * from " + oTabVymaz[j-1] + " where rodcis=" + AllTrim( Str( rc ) ) + " and  ks in ('43','46')";
                    sqlString += " and " + Global.Functions.G_RokPodmienka;
                }

   				sqlsel = new SQLSelect(sqlString, Global.Functions.oSpojenie1);
                sqlsel.Execute();
                // A failed select hides the info window and rolls back before returning.
                if (!AssessmentUtils.Functions.ShowSelError_xide(new Usual[3] { false, false, sqlsel }))
                {
                    Global.Functions.oInfoOkno.Hide();
					Send(Owner, "Rollback");
                    return Usual._NIL;
                }
				nPocet1 = sqlsel.RecCount;
	
				// Rows in "splatky" do not block; their tmst and suma are kept from the row
				// current after Execute, for the later delete and journal entry. Rows in any other
				// table are added to the block text.
				if (nPocet1 > 0 && oTabVymaz[j-1] == "splatky")
				{
					oldtmstS =sqlsel.FIELDGET("tmst");
					oldsumaS =sqlsel.FIELDGET("suma");
				}
				else
				if(nPocet1 > 0)
				   cTextPlatBlok += oTabVymaz[j-1]+" - pocet záznamov "+Str(nPocet1,6)+"\r\n";

				sqlsel.Close();

   			}

       // Non-empty block text shows the counts and stops before the confirmation question.
       if(Len(cTextPlatBlok) > 0)
       {
	     AssessmentUtils.Functions.OZT(new Usual[2] { "Vymazanie je blokované",cTextPlatBlok });
	     return Usual._NIL;
       }

       if(!AssessmentUtils.Functions.OznamOtazka(new Usual[2] {"Vymazanie","Skutocne chceš vymazat ?"}))
           return Usual._NIL;


       // Picks the record to show after reopening. With G_IbaJeden the window moves back, or
       // forward if it is still on the same rodcis, and G_RODCIS is read there. Otherwise
       // dbevidpopl moves back one row and its values are kept. If that hits BOF, it moves
       // forward, reads that row's values and steps back.
       if(Global.Functions.G_IbaJeden)
       {
          SkipPrevious(true);
          if(Global.Functions.G_RODCIS == rc)
             SkipNext(true);
          nvymaz_rodcislo = Global.Functions.G_RODCIS;
       }
       else
       {
           Send(Global.Functions.dbevidpopl, "skip", -1);
           nvymaz_rodcislo=IVarGet(Global.Functions.dbevidpopl,"RodCis");
           cVymaz_PrezSkr=IVarGet(Global.Functions.dbevidpopl,"priezvisko");
           if(!IVarGet(Global.Functions.dbevidpopl,"BOF"))
              Send(Global.Functions.dbevidpopl, "skip"); 
           else {
              Send(Global.Functions.dbevidpopl, "skip");
              nvymaz_rodcislo=IVarGet(Global.Functions.dbevidpopl,"RodCis");
              cVymaz_PrezSkr=IVarGet(Global.Functions.dbevidpopl,"priezvisko");
              Send(Global.Functions.dbevidpopl, "skip", -1);
           }
       }
		
	// "splatky" is deleted and journaled only when a row was found there, using the saved tmst and
	// suma.
	if(Len(AllTrim(oldtmstS)) > 0) 
	{
		sqlString="delete from splatky where rodcis="+AllTrim(Str(rc));
    	sqlString+=" and  ks in ('43','46') and "+Global.Functions.G_RokPodmienka;
		result=Send(this.Owner, "StmtExec", sqlString);
    	if(!result)
		{
		   Global.Functions.oInfoOkno.Hide();
		   Send(Owner, "Rollback");
		   return Usual._NIL;
		}

        Send(this.Owner, "P_Zurnal", oldtmstS,Global.Functions.CCODE,rc,"V","P","splatky",0,Usual._NIL,oldsumaS);
	}


           // Shows the surname in the info window while the deletes run.
           Global.Functions.oInfoOkno.info(new Usual[2] { "Vyradujem z evidencie poplatníkov", AllTrim(IVarGet(oSFEvidOknoBr.Server, "priezvisko")) });

           // This delete has no year condition, unlike "splatky" and "poznamka".
           sqlString = "delete from " + Global.Functions.G_DBESKRATKA;
           sqlString += " where rodcis=" + AllTrim(Str(rc)) + " and ks in ('43','46')";

           result = Send(this.Owner, "StmtExec", sqlString);
           if (!result)
           {
               Global.Functions.oInfoOkno.Hide();
               Send(Owner, "Rollback");
               return Usual._NIL;
           }

           if (Global.Functions.G_POZNAMKA)
           {
               sqlString = "delete from poznamka where " + Global.Functions.G_RokPodmienka;
               sqlString += " and rodcis=" + AllTrim(Str(rc)) + " and ks in ('43','46')";

               result = Send(this.Owner, "StmtExec", sqlString);
               if (!result)
               {
                   Send(Owner, "Rollback");
                   return Usual._NIL;
               }
           }

            // Journals the main record with the tmst read at the start, then commits all the
            // deletes together.
            Send(this.Owner, "P_Zurnal", oldtmst,Global.Functions.CCODE,rc,"V","M","evidpopl",0);

            Send(this.Owner, "Commit");

           Global.Functions.oInfoOkno.Hide();

           // In the G_IbaJeden branch cVymaz_PrezSkr stays empty.
           Send(Owner, "ReOpenEvidOkno", nvymaz_rodcislo,cVymaz_PrezSkr);

           Global.Functions.oInfoOkno.Hide();

		   return this;
	}
	
	/// <summary>
	/// Shows journal rows for the current record, or for the filtered set when CheckBox2 is
	/// checked. An empty result gives a notice instead of a window.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
    public virtual Usual Rôzne_Žurnál_adries(params Usual[] args)
	{
		SQLSelect oSel;
		DataWindow oZurnal_Okno;
		string cSqlString="";

		// Stores the focus name in lowercase in G_FOCUS_EVIDPOPL.
		Global.Functions.G_FOCUS_EVIDPOPL=Lower(Global.Functions.pFokusMenoDBFPrem); // prenechat focus

   		cSqlString="select * from E_ZURNAL";

		// Unchecked, this selects by the current tmst and sorts newest first by datum plus cas.
		// Checked without G_ALLPOPL, it limits rodcis to EvidStmt. Checked with G_ALLPOPL, no
		// WHERE exists yet, so the filter below opens one and SQL_BYORDER may set the order.
		if(!IVarGet(Global.Functions.oEvidOkno,"CheckBox2"))
    		cSqlString+=" where tmst='" + IVarGet(Global.Functions.dbevidpopl,"tmst") + "'";
		else
		if(!Global.Functions.G_ALLPOPL)
		  cSqlString+=" where rodcis IN ("+Global.Functions.EvidStmt+")";
		
   		if(Len(AllTrim(Global.Functions.UnicavoFilter)) != 0)
        {
   			if((bool)Global.Functions.G_ALLPOPL && (bool)IVarGet(Global.Functions.oEvidOkno,"CheckBox2"))
		      cSqlString+=" where "+Global.Functions.UnicavoFilter;
    		else
			  cSqlString+=" and "+Global.Functions.UnicavoFilter;
        }

		// usporiadanie - odmienne pri filteri alebo jednom rodnom cisle

		if(!IVarGet(Global.Functions.oEvidOkno,"CheckBox2"))
   			cSqlString+=" order by convert(datetime,datum,103)+cas DESC";
		else
		if(Len(AllTrim(Global.Functions.SQL_BYORDER)) != 0)
   			cSqlString+=" order by "+Global.Functions.SQL_BYORDER;



		oSel=new SQLSelect(cSqlString,Global.Functions.oSpojenie1);

		oSel.Execute();

        if(!AssessmentUtils.Functions.ShowSelError_xide(new Usual[3] { false, false, oSel })) 
			return Usual._NIL;

		// BoF together with EoF means no rows. The message depends on CheckBox2 and on whether a
		// filter is set.
		if(oSel.BoF && oSel.EoF) 
		{
			oSel.Close(); 

			if(IVarGet(Global.Functions.oEvidOkno,"CheckBox2"))
			{
				if(Len(AllTrim(Global.Functions.UnicavoFilter)) != 0)
				   AssessmentUtils.Functions.OZT(new Usual[2] { AllTrim(Global.Functions.UnicavoFilter),"Pre zadanú podmienku filtra neexistuje žiadny záznam" });
				else
				   AssessmentUtils.Functions.OZT(new Usual[2] { "Oznam","Žurnál adries je prázdny" });
			}
			else
			{
				if(Len(AllTrim(Global.Functions.UnicavoFilter)) != 0)
				   AssessmentUtils.Functions.OZT(new Usual[2] { AllTrim(Global.Functions.UnicavoFilter),"Pre zadanú podmienku filtra neexistuje žiadny záznam" });
				else
				   AssessmentUtils.Functions.OZT(new Usual[2] { AllTrim(Str(IVarGet(Global.Functions.dbevidpopl,"RODCIS"))),"Poplatník nemá záznam v žurnáli adries"});
			}

			// UnicavoFilter is cleared only here, on an empty result.
			Global.Functions.UnicavoFilter="";
			return Usual._NIL;
   		}
		
		// The select is passed to the journal window still open, not closed here.
		oZurnal_Okno = new ZurnalOkno(this.Owner);
		oZurnal_Okno.Use(oSel);
		oZurnal_Okno.Show();

		return this;
	}
}
