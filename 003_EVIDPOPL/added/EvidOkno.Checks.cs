// New code of part 003 (not in the first commit): the register's checks that its code calls and nobody defines --
// the pieces of Rôzne_Kontrola_integrity (Kontrola_integrity_Pomocne/_Poplatky/_system/..., which add to the report
// buffer `buf` and set IsIndexed when they find something), the instalment checks of Rôzne_Kontrola_splátok
// ({lError, cChyba} by reference), the dispatchers of the assessment checks (Kontrola_vymerov_neex/_rozdiel: the
// ##kontrvym work table the EVIDPOPL.Kontrola_vymerov_* functions fill), the pairing check Rôzne_Kontrola_párovania
// (called by 007 before the totals report) and the menu's Rôzne_Info. Written from their callers.
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : VO.DataWindow
{
	// rows of a select, one report line each (the first columns), under a heading; TRUE when there was a row
	private bool KontrolaRiadky(string cSql, string cNadpis, string cRiadok)
	{
		VO.SQLSelect oSel = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			return false;
		}
		bool lNasiel = false;
		while (!(bool)oSel.EoF)
		{
			if (!lNasiel)
			{
				buf += "\r\n" + cNadpis + " --------------- " + RT.DToC(RT.Today()) + "\r\n";
				lNasiel = true;
			}
			buf += cRiadok + " VS:" + Core.AllTrim(RT.Str(oSel.FIELDGET(1)));
			if (oSel.FCount > 1)
			{
				buf += "  " + Core.AllTrim(RT.AsString(oSel.FIELDGET(2)));
			}
			buf += "\r\n";
			oSel.Skip();
		}
		oSel.Close();
		if (lNasiel)
		{
			IsIndexed = true;
		}
		return lNasiel;
	}

	// rows of the auxiliary tables (aPomocne) whose taxpayer is not in the register
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_Pomocne(params __Usual[] x)
	{
		for (int i = 0; i < (int)RT.Len(aPomocne); i++)
		{
			string cTab = (string)aPomocne[i];
			string cSql;
			if (cTab == "uhrady")
			{
				cSql = "select distinct rodcis from " + Global.Functions.G_DBUHRADY + " where " + Global.Functions.G_KSPodmienkaUhrady + " and " + Global.Functions.G_Okruh;
			}
			else
			{
				cSql = "select distinct rodcis from " + cTab + " where " + Global.Functions.G_KSPodmienka + " and " + (cTab == "nedopl" ? Global.Functions.G_RokPodmienkaNedopl : Global.Functions.G_RokPodmienka);
			}
			cSql += " and rodcis not in (select rodcis from evidpopl) order by rodcis";
			KontrolaRiadky(cSql, (string)aNazPomocne[i] + " bez poplatníka v evidencii", (string)aNazPomocne[i] + ":");
		}
		return this;
	}

	// rows of the fee tables of the access (G_FORMAT) whose taxpayer is not in the register
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_Poplatky(params __Usual[] x)
	{
		for (int i = 0; i < (int)RT.Len(Global.Functions.G_FORMAT); i++)
		{
			string cTab = Core.AllTrim(RT.AsString(Global.Functions.G_FORMAT[i]));
			if (cTab == "")
			{
				continue;
			}
			KontrolaRiadky("select distinct abs(rodcis) from " + cTab + " where abs(rodcis) not in (select rodcis from evidpopl) order by 1",
				"Poplatok " + cTab + " bez poplatníka v evidencii", cTab + ":");
		}
		return this;
	}

	// the register itself: a variable symbol twice, a taxpayer without a surname
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_system(params __Usual[] x)
	{
		KontrolaRiadky("select rodcis,count(*) from evidpopl group by rodcis having count(*)>1 order by rodcis", "Evidpopl - duplicitný VS", "Duplicitný");
		KontrolaRiadky("select rodcis from evidpopl where len(rtrim(isnull(priezvisko,'')))=0 order by rodcis", "Evidpopl - prázdne priezvisko/názov", "Bez priezviska");
		return this;
	}

	// contracts of the Dralatix ZMLUVYBP1 fee: a contract with a tax and no instalments
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_zmluvybp1_petrzalka(params __Usual[] x)
	{
		string cTab = Core.AllTrim(RT.AsString(Global.Functions.G_FORMAT[0]));
		KontrolaRiadky("select distinct rodcis from " + cTab + " where p_dan<>0 and rodcis not in (select rodcis from splatky where "
			+ Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + ") order by rodcis", cTab + " - zmluva bez splátok", "Bez splátok");
		return this;
	}

	// Staré Mesto: a fee without its documents
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_taldanor(params __Usual[] x)
	{
		string cTab = Core.AllTrim(RT.AsString(Global.Functions.G_FORMAT[0]));
		KontrolaRiadky("select distinct rodcis from " + cTab + " where p_dan<>0 and rodcis not in (select rodcis from doklady where "
			+ Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + ") order by rodcis", cTab + " - predpis bez dokladu", "Bez dokladu");
		return this;
	}

	// tax on real estate from 2013: instalments whose sum differs from their parts
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Kontrola_integrity_danzneh2013(params __Usual[] x)
	{
		KontrolaRiadky("select rodcis,pov_rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka
			+ " and suma<>spl1+spl2+spl3+spl4+spl5+spl6+spl7+spl8+spl9+spl10+spl11+spl12+spl13 order by rodcis", "[DZN] Splátky - suma sa nerovná súčtu splátok", "Splátky");
		return this;
	}

	// {lError, cChyba}: taxpayers with a tax in C_VYMER and no instalments
	[ClipperCallingConvention(new string[] { "lError", "cChyba" })]
	public virtual __Usual KontrolaNeexSplatok(params __Usual[] x)
	{
		return KontrolaDoChyby(x, "select rodcis,dan from " + Global.Functions.G_VYMERC + " where dan<>0 and rodcis not in (select rodcis from splatky where "
			+ Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + ") order by rodcis", "Neexistujúca splátka pre daň");
	}

	// {lError, cChyba}: instalments whose sum differs from the sum of their parts, remainders from theirs
	[ClipperCallingConvention(new string[] { "lError", "cChyba" })]
	public virtual __Usual KontrolaSplatokPo2013(params __Usual[] x)
	{
		KontrolaDoChyby(x, "select rodcis,suma from splatky where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka
			+ " and suma<>spl1+spl2+spl3+spl4+spl5+spl6+spl7+spl8+spl9+spl10+spl11+spl12+spl13 order by rodcis", "Suma splátok sa nerovná súčtu splátok");
		return KontrolaDoChyby(x, "select rodcis,splzvysok from splatky where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka
			+ " and splzvysok<>splzvys1+splzvys2+splzvys3+splzvys4+splzvys5+splzvys6+splzvys7+splzvys8+splzvys9+splzvys10+splzvys11+splzvys12+splzvys13 order by rodcis", "Zvyšok splátok sa nerovná súčtu zvyškov");
	}

	private __Usual KontrolaDoChyby(__Usual[] x, string cSql, string cText)
	{
		VO.SQLSelect oSel = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			return false;
		}
		while (!(bool)oSel.EoF)
		{
			if (x != null && x.Length >= 2)
			{
				x[0] = true;
				x[1] = RT.AsString(x[1]) + cText + " VS:" + RT.Str(oSel.FIELDGET(1), 6) + "  " + Core.AllTrim(RT.Str(oSel.FIELDGET(2), 15, 2)) + "\r\n";
			}
			oSel.Skip();
		}
		oSel.Close();
		return this;
	}

	// the assessment checks: the work table ##kontrvym in the shape the EVIDPOPL.Kontrola_vymerov_* functions fill,
	// the check, the report kontrvy.txt
	[ClipperCallingConvention(new string[] { "lZobraz" })]
	public virtual __Usual Kontrola_vymerov_neex(params __Usual[] x)
	{
		if (!KontrvymZaloz("rodcis numeric(10),doklady_predpis numeric(15,2),doklady_dovpredpis numeric(15,2),doklady_pokuta numeric(15,2),poplatok numeric(15,2),dovpredpis numeric(15,2),pokuta numeric(15,2),oznac char(3)"))
		{
			return false;
		}
		__Usual[] aArgs = new __Usual[] { "" };
		EVIDPOPL.Functions.Kontrola_vymerov_neex_Poplatky(aArgs);
		return KontrvymVysledok(RT.AsString(aArgs[0]));
	}

	[ClipperCallingConvention(new string[] { "lZobraz" })]
	public virtual __Usual Kontrola_vymerov_rozdiel(params __Usual[] x)
	{
		if (!KontrvymZaloz("rodcis numeric(10),rodcis2 numeric(10),druhpredpisu char(1),doklady numeric(15,2),predpis numeric(15,2),nedopl numeric(15,2),dovpredpis numeric(15,2),pokuta numeric(15,2)"))
		{
			return false;
		}
		__Usual[] aArgs = new __Usual[] { "" };
		string cBuf;
		if (Global.Functions.G_DANZNEHN && RT.Val(Global.Functions.G_ROK) >= 2013)
		{
			EVIDPOPL.Functions.Kontrola_vymerov_rozdiel_Dzn2013(aArgs);
			cBuf = RT.AsString(aArgs[0]);
		}
		else
		{
			EVIDPOPL.Functions.Kontrola_vymerov_rozdiel_poplatky(aArgs);
			POMOCNE.Functions.buf = "";
			EVIDPOPL.Functions.Kontrola_vymerov_rozdiel_Nedopl();
			cBuf = RT.AsString(aArgs[0]) + "\r\n" + POMOCNE.Functions.buf;
		}
		return KontrvymVysledok(cBuf);
	}

	private bool KontrvymZaloz(string cStlpce)
	{
		if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", "drop table ##kontrvym", false))
		{
			RT.Send(Global.Functions.oShellOkno, "Commit");
		}
		else
		{
			RT.Send(Global.Functions.oShellOkno, "Rollback");
		}
		if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", "create table ##kontrvym (" + cStlpce + ")"))
		{
			RT.Send(Global.Functions.oShellOkno, "Rollback");
			return false;
		}
		RT.Send(Global.Functions.oShellOkno, "Commit");
		return true;
	}

	private __Usual KontrvymVysledok(string cBuf)
	{
		if ((bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", "drop table ##kontrvym", false))
		{
			RT.Send(Global.Functions.oShellOkno, "Commit");
		}
		else
		{
			RT.Send(Global.Functions.oShellOkno, "Rollback");
		}
		if (RT.Empty(Core.AllTrim(cBuf)))
		{
			AssessmentUtils.Functions.OZT("Kontrola výmerov", "Bez závad");
			return true;
		}
		Core.MemoWrit(Global.Functions.G_TEMP_TXT + "\\kontrvy.txt", cBuf);
		AssessmentUtils.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\kontrvy.txt");
		return false;
	}

	// pairing of the payments: payments of the year on a variable symbol that is not in the register or on an
	// "unknown taxpayer" (VS from G_NEZNAMY_0 on); TRUE = none. pret: no message when all is well (007 asks so)
	[ClipperCallingConvention(new string[] { "pret" })]
	public virtual __Usual Rôzne_Kontrola_párovania(params __Usual[] x)
	{
		__Usual pret = (x == null || x.Length < 1 || x[0].IsNil) ? (__Usual)false : x[0];
		string cBufOld = buf;
		bool lOld = IsIndexed;
		buf = "Kontrola párovania  Kód:" + Global.Functions.CCODE + " KS:" + RT.AsString(Global.Functions.G_INDKS[0]) + " Dátum:" + RT.DToC(RT.Today()) + "\r\n";
		IsIndexed = false;
		string cUhr = " from " + Global.Functions.G_DBUHRADY + " where " + Global.Functions.G_KSPodmienkaUhrady + " and " + Global.Functions.G_Okruh;
		KontrolaRiadky("select rodcis,sum(suma)" + cUhr + " and rodcis not in (select rodcis from evidpopl) group by rodcis order by rodcis",
			"Úhrady na VS, ktorý nie je v evidencii poplatníkov", "Nespárovaná úhrada");
		if (RT.Val(Global.Functions.G_NEZNAMY_0) > 0)
		{
			KontrolaRiadky("select rodcis,sum(suma)" + cUhr + " and rodcis>=" + Core.AllTrim(RT.Str(RT.Val(Global.Functions.G_NEZNAMY_0))) + " group by rodcis order by rodcis",
				"Úhrady neznámych poplatníkov", "Neznámy poplatník");
		}
		bool lChyba = IsIndexed;
		if (lChyba)
		{
			Core.MemoWrit(Global.Functions.G_TEMP_TXT + "\\kontrpar.txt", buf);
			if (!(bool)pret)
			{
				AssessmentUtils.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\kontrpar.txt");
			}
		}
		else if (!(bool)pret)
		{
			AssessmentUtils.Functions.OZT("Kontrola párovania", "Bez závad");
		}
		buf = cBufOld;
		IsIndexed = lOld;
		return !lChyba;
	}

	// the menu's Info on the register: the row's data as the totals window shows its own (InfoSQL)
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Rôzne_Info(params __Usual[] x)
	{
		AssessmentUtils.Functions.InfoSQL(oSFEvidOknoBr.Server, this.Owner, true,
			(__Symbol)oSFEvidOknoBr.CurrentView == FieldSymbols._browseview
				? RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oSFEvidOknoBr.Browser), "CurrentColumn")), "Name")
				: (__Usual)Global.Functions.pFokusMenoDBFPrem);
		return this;
	}
	// eDesk button of the form / context menu: the taxpayer's ÚPVS identity (GetIdentity) written over idgovis/faxp
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual WriteIdentitySPrepisom(params __Usual[] x)
	{
		object oServer = __Usual.ToObject(oSFEvidOknoBr.Server);
		__Usual nRodcis = RT.IVarGet(oServer, "rodcis");
		bool lPrav = __Usual.__InexactEquals(RT.IVarGet(oServer, "prav"), ".T.");
		__Usual[] aArgs = new __Usual[] { RT.IVarGet(oServer, "idgovis"), RT.IVarGet(oServer, "meno"), RT.IVarGet(oServer, "priezvisko"), RT.IVarGet(oServer, "rc"),
			lPrav ? RT.IVarGet(oServer, "rc") : RT.IVarGet(oServer, "foico"), lPrav, nRodcis, false };
		__Array aRes = (__Array)EVIDPOPL.Functions.GetIdentity(aArgs);
		if (RT.Len(aRes) < 2 || (RT.Empty(aRes[0, 1]) && RT.Empty(aRes[1, 1])))
		{
			AssessmentUtils.Functions.OZT("VS:" + Core.AllTrim(RT.Str(nRodcis)), "Identita ÚPVS sa nenašla");
			return false;
		}
		AssessmentUtils.Functions.UpdateTable("Evidpopl", "idgovis='" + RT.AsString(aRes[0, 1]).Replace("'", "''") + "',faxp='" + RT.AsString(aRes[1, 1]).Replace("'", "''") + "'",
			"rodcis=" + Core.AllTrim(RT.Str(nRodcis)), true);
		RT.Send(Global.Functions.oShellOkno, "ReOpenEvidOkno", nRodcis);
		return true;
	}
}
