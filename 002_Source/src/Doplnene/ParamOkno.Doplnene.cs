// Added for the port (part 002): members of ParamOkno that its code calls and the first commit lacks, written from
// their callers and their siblings: the carry-over of interest and penalties into the new year's arrears (BTN_Urok,
// BTN_Penale, as BTN_Pokuta; the rows KontrolaPrenosuNedoplatku checks: priezv='urok'/'penale'), the clean-up after
// the carry-over (BTN_Vymaz), the carry-over of the property-tax and dog assessments (PrenosPredpisDzn/Pes, as
// PrenosPredpisAUN/AUP), and the handlers of the buttons the window declares without one.
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;
using static Parametre.Functions;

public partial class ParamOkno : DialogWindow
{
	// (druh of the arrears row: the payment kinds of the demo schema, '4' interest, '7' penalties, as '8' fines, '3' additional)
	// old year's unpaid interest (urok, or urok1 when PARAMSAMO urok1='A' in that year) into nedopl as priezv='urok'
	[XSharp.Internal.ClipperCallingConvention(new string[] { "lkspodmienka2013" })]
	public virtual __Usual BTN_Urok(params __Usual[] u)
	{
		// The urok1 variant applies when the previous year's PARAMSAMO has urok1='A'. It reads
		// column zvysok and filters ks1; plain urok reads urokzvysok without ks1.
		bool lUrok1 = Upper(AllTrim((string)SelectValueString("paramsamo", "hodnota", "a_rok='" + G_ROK_PREDCH + "' and kod='urok1'"))) == "A";
		return PrenosSankcie(u, lUrok1 ? "urok1" : "urok", lUrok1 ? "zvysok" : "urokzvysok", lUrok1, "urok", "4", "Nedoplatok úroku ", "Prevod neuhradených úrokov");
	}

	// old year's unpaid penalties (penale, or penale1 when PARAMSAMO penale1='A' in that year) into nedopl as priezv='penale'
	[XSharp.Internal.ClipperCallingConvention(new string[] { "lkspodmienka2013" })]
	public virtual __Usual BTN_Penale(params __Usual[] u)
	{
		bool lPenale1 = Upper(AllTrim((string)SelectValueString("paramsamo", "hodnota", "a_rok='" + G_ROK_PREDCH + "' and kod='penale1'"))) == "A";
		return PrenosSankcie(u, lPenale1 ? "penale1" : "penale", "zvysok", true, "penale", "7", "Nedoplatok sankčného úroku ", "Prevod neuhradeného sankčného úroku");
	}

	/// <summary>
	/// For each old-year row of cTab with a non-zero remainder, one nedopl row of the new year is
	/// inserted, built by insert-select from that same row by tmst. A failed row rolls back and the
	/// user chooses to skip it or stop. The result is NIL on a failed select or a stop, and the
	/// window otherwise.
	/// </summary>
	private __Usual PrenosSankcie(__Usual[] u, string cTab, string cZvysok, bool lKs1, string cPriezv, string cDruh, string cPopis, string cNadpis)
	{
		__Usual param1 = (u == null || u.Length < 1) ? __Usual._NIL : u[0];
		string cStmt, cTmst, cRokN, cPrav;
		int nRec, nRodcis;
		__Usual nMaxRodcisPL;
		// The argument's condition, default G_KSPodmienka, is used only outside the property tax.
		// The property tax filters ks='02' instead.
		if (param1.IsNil)
		{
			param1 = G_KSPodmienka;
		}
		// The first 12 characters of the timestamp are the common part of the new tmst values. The
		// row counter passed with them to VytvorTmst tells the rows apart.
		cRokN = SubStr((string)ZistiTimeStamp(), 1, 12);
		// rodcis 99990 and above are never carried.
		cStmt = "select tmst,rodcis from " + cTab + " where " + P_OldRokPodmienka + " and " + cZvysok + "<>0 and rodcis<99990";
		if (G_DANZNEHN)
		{
			cStmt += " and ks='02'";
			if (lKs1)
			{
				cStmt += " and ks1='" + AllTrim(Str(G_ROZDEL)) + "'";
			}
		}
		else
		{
			cStmt += " and " + (string)param1;
		}
		SQLSelect oSelect = new SQLSelect(cStmt, oSpojenie1);
		oSelect.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSelect))
		{
			OZT(cNadpis, "Chyba");
			return __Usual._NIL;
		}
		ProgressOkno oProgrOkno = new ProgressOkno(oShellOkno);
		oProgrOkno.Show();
		oProgrOkno.NastavRange(oSelect.RecCount, cNadpis);
		nRec = 0;
		while (!(bool)oSelect.EoF)
		{
			nRec += 1;
			nRodcis = (int)oSelect.FIELDGET("rodcis");
			cTmst = (string)oSelect.FIELDGET("tmst");
			oProgrOkno.NastavPocet(nRec);
			// rodcis1 numbers a taxpayer's arrears rows in the new year; the new row takes the
			// highest plus one, so 1, 2 and 3 give 4.
			nMaxRodcisPL = SelectValueNumeric("nedopl", "max(rodcis1) as maxrodcis1",
				G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=" + AllTrim(Str(nRodcis)));
			cPrav = AllTrim((string)SelectValueString("evidpopl", "prav", "rodcis=" + AllTrim(Str(nRodcis))));
			// No column list is given, so the order of these values must match the columns of
			// nedopl.
			cStmt = "insert into nedopl select '" + (string)VytvorTmst(nRec, cRokN) + "'," + AllTrim(Str(nRodcis)) + ",'" + cPriezv + "'";
			cStmt += ",'" + (G_DANZNEHN ? "02" : (string)G_INDKS[0]) + "'";
			cStmt += ",'" + cPrav.Replace("'", "''") + "'," + cZvysok + ",'" + G_ROK_OLD + "','" + cPopis + "'+rtrim(ltrim(ks))";
			cStmt += ",'" + G_ROK + "',priezvisko," + cZvysok + "," + AllTrim(Str(nMaxRodcisPL + 1)) + "," + cZvysok + ",0,datprep,0,0,'','',0," + cZvysok + ",'',''";
			// Each fee kind puts the remainder into its own slot of the last group: rozdel 2 the
			// third value, 31 the one after the empty text, then 23 and 24 the next two. Any other
			// rozdel leaves all of them 0.
			if (G_ROZDEL == 2)
			{
				cStmt += ",'Daň z nehnuteľností','" + cDruh + "',0,0," + cZvysok + ",'',0,0,0";
			}
			else if (G_ROZDEL == 31)
			{
				cStmt += ",'Pes','" + cDruh + "',0,0,0,''," + cZvysok + ",0,0";
			}
			else if (G_ROZDEL == 23)
			{
				cStmt += ",'Automaty predajné','" + cDruh + "',0,0,0,'',0," + cZvysok + ",0";
			}
			else if (G_ROZDEL == 24)
			{
				cStmt += ",'Automaty nevýherné','" + cDruh + "',0,0,0,'',0,0," + cZvysok;
			}
			else
			{
				cStmt += ",'','" + cDruh + "',0,0,0,'',0,0,0";
			}
			cStmt += ",'',0 from " + cTab + " where tmst='" + cTmst.Replace("'", "''") + "'";
			// When the user goes on, the Commit below still runs and the next row follows.
			if (!(bool)Send(oShellOkno, "StmtExec", cStmt))
			{
				Send(oShellOkno, "Rollback");
				if (!(bool)OznamOtazka("Varovanie", "Chceš pokračovať?"))
				{
					oProgrOkno.EndDialog();
					return __Usual._NIL;
				}
			}
			Send(oShellOkno, "Commit");
			oSelect.Skip();
		}
		oSelect.Close();
		oProgrOkno.EndDialog();
		return this;
	}

	// after the carry-over: the carried rows of the new year that carry nothing are removed
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual BTN_Vymaz(params __Usual[] u)
	{
		// Only carried rows, those with a non-empty priezv, of the current year and KS are
		// removed, and only when their remainder is 0.
		string cStmt = "delete from nedopl where " + G_RokPodmienka + " and " + G_KSPodmienka + " and len(priezv)>0 and zvysok=0";
		if (!(bool)Send(oShellOkno, "StmtExec", cStmt))
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		return true;
	}

	// the property tax's flats, buildings and land of the old year into the new year's tables
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pDelete" })]
	public virtual __Usual PrenosPredpisDzn(params __Usual[] args)
	{
		// pDelete defaults to false. The result is false only after an SQL error; a refused or
		// unconfirmed carry-over gives true.
		__Usual pDelete = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		string[] aNove = { G_DBBYT, G_DBSTAVBY, G_DBPOZEMKY };
		string[] aStare = { P_BYT_OLD, P_STAVBY_OLD, P_POZEMKY_OLD };
		if (IsNil(pDelete))
		{
			pDelete = false;
		}
		bool? lPrenos = PrenosTabuliek(pDelete, aNove, aStare, "dane z nehnuteľností", "BYT");
		if (lPrenos != true)
		{
			return lPrenos == null;
		}
		Nastav_E_SKRATKA();
		OZT("Upozornenie", "Prenos predpisu dane z nehnuteľností z roku " + G_ROK_OLD + " do " + G_ROK_LAST + " úspešne vykonaný" + NoticeText);
		return true;
	}

	// the dogs of the old year (pes, and the current rows of sub_pes) into the new year's tables
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pDelete" })]
	public virtual __Usual PrenosPredpisPes(params __Usual[] args)
	{
		__Usual pDelete = (args != null && args.Length > 0) ? args[0] : __Usual._NIL;
		string[] aNove = { G_DBPES, "sub_" + G_DBPES };
		// The where clause travels inside the name. PrenosTabuliek takes the table name with
		// Split(' ')[0] and appends " and rodcis>0" to it.
		string[] aStare = { P_PES_OLD, P_SUB_PES_OLD + " where aktualny='A'" };
		if (IsNil(pDelete))
		{
			pDelete = false;
		}
		bool? lPrenos = PrenosTabuliek(pDelete, aNove, aStare, "psov", "PES");
		if (lPrenos != true)
		{
			return lPrenos == null;
		}
		Nastav_E_SKRATKA();
		OZT("Upozornenie", "Prenos predpisu psov z " + P_PES_OLD + " do " + G_DBPES + " úspešne vykonaný" + NoticeText);
		return true;
	}

	// the columns of table cTab but its identity id, which the new year's table gives itself (as PrenosPredpisAUN/AUP
	// leave the id out of the sub_ tables they carry)
	private static string StlpceBezId(string cTab)
	{
		// "where 1=0" returns no rows but all field names. FieldName counts from 1, and the id
		// test ignores case and padding.
		SQLSelect oSel = new SQLSelect("select * from " + cTab + " where 1=0", oSpojenie1);
		oSel.Execute();
		var aStlpce = new System.Collections.Generic.List<string>();
		for (int j = 1; j <= oSel.FCount; j++)
			if (Lower(AllTrim(oSel.FieldName(j))) != "id") aStlpce.Add(AllTrim(oSel.FieldName(j)));
		oSel.Close();
		return string.Join(",", aStlpce);
	}

	// copies the old year's rows into the new year's tables; rows already carried are refused, or (pDelete) deleted first;
	// null when nothing was carried (refused or not confirmed)
	private bool? PrenosTabuliek(__Usual pDelete, string[] aNove, string[] aStare, string cNazov, string cFormat)
	{
		string x;
		// A carry-over is detected by old tmst values already present in the new table. Only the
		// first pair of tables is checked.
		string cPodm = "tmst in (select tmst from " + aStare[0].Split(' ')[0] + ")";
		int nPocet = (int)SelectPocet(aNove[0], cPodm);
		if (nPocet > 0)
		{
			if (!(bool)pDelete)
			{
				OZT("Upozornenie", aNove[0] + " pre rok " + G_ROK_LAST + " obsahuje " + AllTrim(Str(nPocet)) + " záznamov z roku " + G_ROK_OLD + ", prenos je blokovaný");
				return null;
			}
			if (!(bool)OznamOtazka("Upozornenie", "Chceš naozaj vymazať prenesený predpis a opakovať prenos predpisu " + cNazov + " z roku " + G_ROK_OLD + " do " + G_ROK_LAST + "?"))
			{
				return null;
			}
			// The deletes of all pairs are committed together, and a failure rolls back the ones
			// not yet committed.
			for (int i = 0; i < aNove.Length; i++)
			{
				x = "delete from " + aNove[i] + " where tmst in (select tmst from " + aStare[i].Split(' ')[0] + ")";
				if (!(bool)Send(oShellOkno, "StmtExec", x))
				{
					Send(oShellOkno, "Rollback");
					OZT("Chyba", x);
					return false;
				}
			}
			Send(oShellOkno, "Commit");
		}
		else if (!(bool)OznamOtazka("Prevod predpisu " + cNazov + " ešte nebol vykonaný", "Chceš prevod predpisu " + cNazov + " z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?"))
		{
			return null;
		}
		// The deletes above are already committed, so a rollback here undoes only the inserts of
		// this loop.
		for (int i = 0; i < aNove.Length; i++)
		{
			string cStlpce = StlpceBezId(aStare[i].Split(' ')[0]);
			// The inserted columns come from the old table without id, and rows with rodcis 0 or
			// below are skipped. "T where aktualny='A'" becomes "T where aktualny='A' and
			// rodcis>0".
			x = "insert into " + aNove[i] + " (" + cStlpce + ") select " + cStlpce + " from " + aStare[i] + (aStare[i].Contains(" where ") ? " and" : " where") + " rodcis>0";
			if (!(bool)Send(oShellOkno, "StmtExec", x))
			{
				Send(oShellOkno, "Rollback");
				OZT("Chyba", x);
				return false;
			}
		}
		Send(oShellOkno, "Commit");
		// After the carry-over, the current year's cispristup rows of this format are set to
		// blokuj='.T.'.
		UpdateTable("cispristup", "blokuj='.T.'", G_RokPodmienka + " and format='" + cFormat + "'", true);
		Send(oShellOkno, "Commit");
		// PrevodPoznamky runs only on a first carry-over, not on a repeated one.
		if (!(bool)pDelete)
		{
			PrevodPoznamky();
		}
		return true;
	}

	// ---- buttons of the window without a handler in the first commit ----

	// "Nuluj E_SKRATKA": the first half of NastavE_SKRATKA, the rows of the current KS are removed
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual NulujE_SKRATKA(params __Usual[] u)
	{
		string cSql;
		if (!(bool)OznamOtazka("Nuluj E_SKRATKA", "Chceš vymazať " + G_DBESKRATKA + " pre ks=" + G_INDKS[0] + " ?"))
		{
			return false;
		}
		// From 2013 on, the property tax's rows are selected by rozdel and ks='02'; otherwise by
		// G_KSPodmienka.
		if (Val(G_ROK) >= 2013 && G_DANZNEHN)
		{
			cSql = "delete from " + G_DBESKRATKA + " where rozdel=" + AllTrim(Str(G_ROZDEL)) + " and ks='02'";
		}
		else
		{
			cSql = "delete from " + G_DBESKRATKA + " where " + G_KSPodmienka;
		}
		if (!(bool)Send(oShellOkno, "StmtExec", cSql))
		{
			Send(oShellOkno, "Rollback");
			return false;
		}
		Send(oShellOkno, "Commit");
		OZT("Oznam", "Nulovanie bolo vykonané");
		return true;
	}

	// "Pomocné tabuľky": the browse tables of interest and penalties for the new year (Create_Penale_browser)
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreatePomTables(params __Usual[] u)
	{
		if (!(bool)OznamOtazka("Pomocné tabuľky", "Chceš vytvoriť pomocné tabuľky pre rok " + G_ROK_LAST + " ?"))
		{
			return false;
		}
		// G_ROK is removed from the configured names, so with G_ROK 2024 a name X2024 becomes X.
		// The message then shows them with G_ROK_LAST.
		string cUrok = StrTran(G_UROK_BROWSER, G_ROK, "");
		string cPenale = StrTran(G_PENALE_BROWSER, G_ROK, "");
		if ((bool)Create_Penale_browser(cUrok) && (bool)Create_Penale_browser(cPenale))
		{
			OZT("Pomocné tabuľky", cUrok + G_ROK_LAST + ", " + cPenale + G_ROK_LAST + " sú vytvorené");
			return true;
		}
		return false;
	}

	// "View predpis": the view of the assessed objects, as btnViewPriloha makes PrilohaPV
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnViewPredp(params __Usual[] u)
	{
		// Dropping fails when the view does not exist yet; that is rolled back and the create
		// still runs.
		string cTemp = "drop view dbo.PredpisPV";
		if (!(bool)Send(oShellOkno, "StmtExec", cTemp))
		{
			Send(oShellOkno, "Rollback");
		}
		cTemp = "create view dbo.PredpisPV as\n";
		cTemp += "select rodcis,ks,priezvisko,typpril='Byt',p_dan,zvysp_dan from " + G_DBBYT + "\nUNION ALL\n";
		cTemp += "select rodcis,ks,priezvisko,typpril='Stavba',p_dan,zvysp_dan from " + G_DBSTAVBY + "\nUNION ALL\n";
		cTemp += "select rodcis,ks,priezvisko,typpril='Pozemok',p_dan,zvysp_dan from " + G_DBPOZEMKY + "\n";
		if (!(bool)Send(oShellOkno, "StmtExec", cTemp))
		{
			Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		Send(oShellOkno, "Commit");
		MemoWrit(G_TEMP_TXT + "\\viewpredp.txt", cTemp);
		OZT("View PredpisPV - OK", "View bol vytvorený");
		return this;
	}

	// "Kontrola prenosu zostatkov": the arrears check with its report
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKontrPrenosNedopl(params __Usual[] u)
	{
		KontrolaPrenosuNedoplatku(false);
		return this;
	}

	// "Kontrola zostatkov cez výmery": per taxpayer, the old year's unpaid assessment (the fee's table, or for the property
	// tax the instalments) against the arrears carried from it into the new year (priezv = the fee / 'DzN', as
	// BTN_Popl / Prevod_SPLATKY_DZN mark them): the comparison KontrolaPrenosuNedoplatku makes in sums
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnKontrPrenosNedoplCezPorovnanieVymerov(params __Usual[] u)
	{
		string cStmt, cText, cStary, cZvysok, cPriezv, cPodm;
		int nPocet = 0;
		if (G_DANZNEHN)
		{
			cStary = "splatky"; cZvysok = "splzvysok"; cPriezv = "DzN"; cPodm = "a_rok='" + G_ROK_OLD + "' and ks='02' and rodcis<>99999";
		}
		else
		{
			cStary = P_FILE_OLD; cZvysok = "zvysp_dan"; cPriezv = (string)G_FORMAT_BEZ_ROK[0]; cPodm = "rodcis>0";
		}
		// Per rodcis, the old year's remainder, with zero sums left out, is compared with the new
		// year's arrears rows of priezv cPriezv. isnull makes a taxpayer with nothing carried
		// count as 0.
		cStmt = "select a.rodcis,a.zvysok,isnull((select sum(n.nedopl) from nedopl n where " + G_RokPodmienka + " and n.rodcis=a.rodcis and n.priezv='" + cPriezv + "'),0) as nedopl";
		cStmt += " from (select rodcis,sum(" + cZvysok + ") as zvysok from " + cStary + " where " + cPodm + " group by rodcis having sum(" + cZvysok + ")<>0) a";
		SQLSelect oSel = new SQLSelect(cStmt, oSpojenie1);
		oSel.Execute();
		if (!(bool)ShowSelError_xide(false, false, oSel))
		{
			OZT("Chyba", cStmt);
			return false;
		}
		cText = "Kontrola prenosu zostatkov " + cStary + " " + G_ROK_OLD + " do " + G_ROK + "\r\n";
		while (!(bool)oSel.EoF)
		{
			// Both sums are compared as Str with 2 decimals, so a difference that rounds away at
			// the cent is not reported.
			if (Str(oSel.FIELDGET("zvysok"), 15, 2) != Str(oSel.FIELDGET("nedopl"), 15, 2))
			{
				nPocet++;
				cText += Str(oSel.FIELDGET("rodcis"), 8) + Str(oSel.FIELDGET("zvysok"), 15, 2) + Str(oSel.FIELDGET("nedopl"), 15, 2) + "\r\n";
			}
			oSel.Skip();
		}
		oSel.Close();
		MemoWrit(G_TEMP_TXT + "\\kontrolanedoplvymer.txt", cText);
		OZT("Kontrola prenosu zostatkov", nPocet == 0 ? "Zostatky sa rovnajú" : "Počet rozdielov: " + AllTrim(Str(nPocet)) + "\r\n" + G_TEMP_TXT + "\\kontrolanedoplvymer.txt");
		// The report file is written in any case; the result is true only when nothing differs.
		return nPocet == 0;
	}

	// "Zruš blokovanie": active work blocked by PARAMSAMO blokuj_aktivnu_pracu is released (OdblokujAktivnuPracu)
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnZrusBlokovanie(params __Usual[] u)
	{
		if ((bool)OdblokujAktivnuPracu())
		{
			OZT("Zruš blokovanie", "Blokovanie aktívnej práce bolo zrušené");
		}
		else
		{
			OZT("Zruš blokovanie", "Aktívna práca nie je blokovaná");
		}
		return this;
	}

	// "Prenos predpisu psov": the dogs' carry-over on its own, repeatable (as btnPrenosPredpis for the whole fee)
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnPrenosPredpisPes(params __Usual[] u)
	{
		// true allows a repeat: after confirmation the carried dogs are deleted and copied again.
		PrenosPredpisPes(true);
		return this;
	}
}
