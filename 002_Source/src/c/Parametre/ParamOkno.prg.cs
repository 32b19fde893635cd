/*
 * Two dialog methods copy one year's levy records for two kinds of machines from the old tables
 * into the current ones. Each method first counts the target rows whose tmst already appears in
 * the source. That count decides whether the copy is blocked, repeated after deleting earlier
 * copies, or started after the user confirms. The copy itself then inserts the header and sub
 * rows, makes negative rodcis values positive and commits. Last, it sets blokuj in cispristup,
 * closes the dialog and tells the user.
 */
using XSharp;
using VO;

using static Global.Functions;
using static Utilities.Functions;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Parametre.Functions;


#pragma warning disable 162
#pragma warning disable 219
public partial class ParamOkno : DialogWindow
{
	/// <summary>
	/// Returns true when the user cancels or the copy is blocked, false when an SQL statement
	/// fails, and true after a successful copy.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pDelete" })]
	public virtual __Usual PrenosPredpisAUN(params __Usual[] args)
	{
		// The argument is optional under the Clipper calling convention; a missing argument
		// arrives as NIL.
		__Usual pDelete = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		string x, cPodm, cZazi;
		int sele;
		TestOznam oTest;
		x = "";
		cPodm = "";
		cZazi = "";
		oTest = new TestOznam();
		// NIL becomes false, so the later (bool) casts always see a logical value.
		if (IsNil(pDelete))
		{
			pDelete = false;
		}
		// Matches rows by tmst; cZazi applies the same test to the sub tables.
		cPodm = "tmst in (select tmst from " + P_AUN_OLD + ")";
		cZazi = "tmst in (select tmst from " + P_SUB_AUN_OLD + ")";
		// A count above zero means an earlier copy already exists in the target.
		sele = (int)SelectPocet(G_DBAUTNEVYH, cPodm);
		if (sele > 0)
		{
			// Deletes the earlier copy only with pDelete true; with pDelete false the copy is
			// blocked.
			if ((bool)pDelete)
			{
				if (!(bool)OznamOtazka("Upozornenie", "Chceš naozaj vymazať prenesený predpis a opakovať prenos predpisu automatov nevýherných z roku " + G_ROK_OLD + " do " + G_ROK_LAST + "?"))
				{
					return true;
				}
				// Header rows are deleted first and then the sub rows, but both are committed only
				// after each delete succeeds. A failure rolls back and shows the failing
				// statement.
				x = "delete from " + G_DBAUTNEVYH + " where " + cPodm;
				if (!(bool)Send(oShellOkno, "StmtExec", x))
				{
					Send(oShellOkno, "Rollback");
					OZT("Chyba", x);
					return false;
				}
				x = "delete from sub_" + G_DBAUTNEVYH + " where " + cZazi;
				if (!(bool)Send(oShellOkno, "StmtExec", x))
				{
					Send(oShellOkno, "Rollback");
					OZT("Chyba", x);
					return false;
				}
				Send(oShellOkno, "Commit");
			}
			else
			{
				// For example, with a count of 5 the warning reports 5 records and the method
				// returns true without changing any data.
				OZT("Upozornenie", "AUTNEVYH pre rok " + G_ROK_LAST + " obsahuje " + AllTrim(Str(sele)) +
					" záznamov z roku " + G_ROK_OLD + ", prenos je blokovaný");
				return true;
			}
		}
		else
		{
			if (!(bool)OznamOtazka("Prevod automatov nevýherných ešte nebol vykonaný", "Chceš prevod predpisu  automatov nevýherných z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?"))
			{
				return true;
			}
		}
		oTest.Show();
		oTest.info("Prevod predpisu", "insert sub_autnevyh");
		// An INSERT...SELECT with no column list maps columns by position. The order and count of
		// these literals and fields must therefore match the target table's layout.
		x = "insert into " + G_DBAUTNEVYH + " select ";
		x += "TMST,RODCIS,RODCIS1,PRIEZVISKO,KS,PRAV,CISKON,SPLATNOST,ZIADZLAV,POCET,0,0,0,0,POZN";
		x += ",'" + G_ROK_LAST + "',0,0,0,'.F.',rodcis_dodv";
		x += " from " + P_AUN_OLD;
		// Both INSERT statements are sent as one batch, separated by CRLF.
		x += "\r\ninsert into sub_" + G_DBAUTNEVYH + " select ";
		x += "TMST,PORCIS,Rodcis,Rodcis1,Priezvisko,adresa_prev,DRUH,druh_tovarov,ident_cislo,vyrob_cislo,'01.01." + G_ROK_LAST + "','31.12." + G_ROK_LAST + "'";
		x += ",12,SADZBA,PREDPIS,'.F.',0,'" + G_ROK_LAST + "',0,0,0,aktualny";
		// Eight extra columns are selected only when this condition holds, so the sub table's
		// layout has to agree with it.
		if (Val(G_ROK) >= 2016 && __StringEquals(G_OPBK, "XXXX"))
		{
			x += ",popis_ws,typ_ws,id_upvs,DatumPodania,CasPodania,FormaVystupu,DatumPrevzatia,DatumNotifikacie";
		}
		x += " from " + P_SUB_AUN_OLD;
		// Only sub rows with aktualny='A' are copied, whereas the header copy takes every source
		// row.
		x += " where aktualny='A'";
		// On failure the progress window closes and the work rolls back, but no message is shown.
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		// Turns negative rodcis into its absolute value, for example -123 into 123.
		x = "update " + G_DBAUTNEVYH + " set rodcis=Abs(RODCIS) where rodcis<0";
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		x = "update sub_" + G_DBAUTNEVYH + " set rodcis=Abs(RODCIS) where rodcis<0";
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		oTest.EndWindow();
		// Sets blokuj='.T.' for this format, but only after the copy has been committed.
		UpdateTable("cispristup", "blokuj='.T.'", G_RokPodmienka + " and format='AUTNEVYH'", false);
		Send(oShellOkno, "Commit");
		EndDialog();
		// PrevodPoznamky runs only on a first copy, not when an earlier copy was deleted and
		// repeated.
		if (!(bool)pDelete)
		{
			PrevodPoznamky();
		}
		Nastav_E_SKRATKA2013(24);
		OZT("Upozornenie", "Prenos predpisu automatov nevýherných z " + P_AUN_OLD + " do " + G_DBAUTNEVYH + " úspešne vykonaný" + NoticeText);
		return true;
	}

	/// <summary>
	/// Follows the same steps as PrenosPredpisAUN, using the AUP source tables and G_DBAUTPRED.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pDelete" })]
	public virtual __Usual PrenosPredpisAUP(params __Usual[] args)
	{
		__Usual pDelete = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		string x, cPodm, cZazi;
		int sele;
		TestOznam oTest;
		x = "";
		cPodm = "";
		cZazi = "";
		if (IsNil(pDelete))
		{
			pDelete = false;
		}
		oTest = new TestOznam();
		cPodm = "tmst in (select tmst from " + P_AUP_OLD + ")";
		cZazi = "tmst in (select tmst from " + P_SUB_AUP_OLD + ")";
		// A positive count blocks the copy unless pDelete is true.
		sele = (int)SelectPocet(G_DBAUTPRED, cPodm);
		if (sele > 0)
		{
			if ((bool)pDelete)
			{
				if (!(bool)OznamOtazka("Upozornenie", "Chceš naozaj vymazať prenesený predpis a opakovať prenos predpisu automatov predajných z roku " + G_ROK_OLD + " do " + G_ROK_LAST + "?"))
				{
					return true;
				}
				x = "delete from " + G_DBAUTPRED + " where " + cPodm;
				if (!(bool)Send(oShellOkno, "StmtExec", x))
				{
					Send(oShellOkno, "Rollback");
					OZT("Chyba", x);
					return false;
				}
				x = "delete from sub_" + G_DBAUTPRED + " where " + cZazi;
				if (!(bool)Send(oShellOkno, "StmtExec", x))
				{
					Send(oShellOkno, "Rollback");
					OZT("Chyba", x);
					return false;
				}
				Send(oShellOkno, "Commit");
			}
			else
			{
				OZT("Upozornenie", "AUTPRED pre rok " + G_ROK_LAST + " obsahuje " + AllTrim(Str(sele)) +
					" záznamov z roku " + G_ROK_OLD + ", prenos je blokovaný");
				return true;
			}
		}
		else
		{
			if (!(bool)OznamOtazka("Prevod automatov predajných ešte nebol vykonaný", "Chceš prevod predpisu  automatov predajných z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?"))
			{
				return true;
			}
		}
		oTest.Show();
		oTest.info("Prevod predpisu", "insert sub_AUTPRED");
		x = "insert into " + G_DBAUTPRED + " select ";
		x += "TMST,RODCIS,RODCIS1,PRIEZVISKO,KS,PRAV,CISKON,SPLATNOST,ZIADZLAV,POCET,0,0,0,0,POZN";
		x += ",'" + G_ROK_LAST + "',0,0,0,'.F.',rodcis_dodv";
		x += " from " + P_AUP_OLD;
		x += "\r\ninsert into sub_" + G_DBAUTPRED + " select ";
		x += "TMST,PORCIS,Rodcis,Rodcis1,Priezvisko,adresa_prev,DRUH,druh_tovarov,ident_cislo,vyrob_cislo,'01.01." + G_ROK_LAST + "','31.12." + G_ROK_LAST + "'";
		x += ",12,SADZBA,PREDPIS,'.F.',0,'" + G_ROK_LAST + "',0,0,0,aktualny";
		if (Val(G_ROK) >= 2016 && __StringEquals(G_OPBK, "XXXX"))
		{
			x += ",popis_ws,typ_ws,id_upvs,DatumPodania,CasPodania,FormaVystupu,DatumPrevzatia,DatumNotifikacie";
		}
		x += " from " + P_SUB_AUP_OLD;
		x += " where aktualny='A'";
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		x = "update " + G_DBAUTPRED + " set rodcis=Abs(RODCIS) where rodcis<0";
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		x = "update sub_" + G_DBAUTPRED + " set rodcis=Abs(RODCIS) where rodcis<0";
		if (!(bool)Send(oShellOkno, "StmtExec", x))
		{
			oTest.EndWindow();
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		oTest.EndWindow();
		UpdateTable("cispristup", "blokuj='.T.'", G_RokPodmienka + " and format='AUTPRED'", false);
		Send(oShellOkno, "Commit");
		EndDialog();
		if (!(bool)pDelete)
		{
			PrevodPoznamky();
		}
		// Passes 23 here, while PrenosPredpisAUN passes 24.
		Nastav_E_SKRATKA2013(23);
		OZT("Upozornenie", "Prenos predpisu automatov predajných z " + P_AUP_OLD + " do " + G_DBAUTPRED + " úspešne vykonaný" + NoticeText);
		return true;
	}
}
