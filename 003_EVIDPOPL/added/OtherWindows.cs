// New code of part 003 (not in the first commit): the windows that part 003 opens and that are not in the repo,
// written from their callers in their plainest form -- W_Zoznam (the population-register changes, from VyberOkno),
// ListVymer/ListVymer1 (a taxpayer's assessments, from EvidOkno.btnVymer), PenaleOkno and Urok1Okno (the batch
// recalculation of penalties and interest, from the register's menu), ZoznamUpvsOkno (the ÚPVS list),
// W_MesPredpisHlavny(2013) (the prescription sent to the accounting) and DlgKataster (the cadastre of a taxpayer).
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

// the list of changes of EVOBYVZMENY: its grid W_Zoznam_sub on the select VyberOkno.BtnZobraz made
public class W_Zoznam : VO.DataDialog
{
	protected W_Zoznam_sub oSFW_Zoznam_sub;
	protected string cAktSelect = "";

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public W_Zoznam(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_Zoznam")
	{
		Caption = "Zmeny v evidencii obyvateľstva";
		Size = new VO.Dimension(900, 500);
		oSFW_Zoznam_sub = new W_Zoznam_sub(this, __Usual._NIL, args.Length > 3 ? args[3] : __Usual._NIL);
		PostInit(args);
	}

	// the select of the list: the caller closes its own, the window keeps one of its own on the same statement
	[ClipperCallingConvention(new string[] { "cSelect" })]
	public virtual __Usual NaplnAktSelect(params __Usual[] x)
	{
		cAktSelect = (x == null || x.Length < 1) ? "" : RT.AsString(x[0]);
		VO.SQLSelect oSel = new VO.SQLSelect(cAktSelect, new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			return false;
		}
		oSFW_Zoznam_sub.Use(oSel);
		return this;
	}
}

// the assessment of the taxpayer G_RODCIS: his rows of the fee tables of the access (G_FORMAT)
public class ListVymer : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public ListVymer(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ListVymer")
	{
		Caption = "[Výmer]  VS:" + Core.AllTrim(RT.Str(Global.Functions.G_RODCIS)) + " " + Global.Functions.G_PRIEZV;
		// the columns of PridajListBoxy's select, worded
		foreach (string[] aStlpec in new[] { new[] { "poplatok", "Poplatok" }, new[] { "rodcis1", "Číslo" }, new[] { "p_dan", "Predpis" }, new[] { "zvysp_dan", "Zvyšok" } })
		{
			Browser.AddColumn(new VO.DataColumn(14, aStlpec[0]) { Caption = aStlpec[1] });
		}
		PostInit(args);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual PridajListBoxy(params __Usual[] x)
	{
		string cSql = "";
		for (int i = 0; i < (int)RT.Len(Global.Functions.G_FORMAT); i++)
		{
			string cTab = Core.AllTrim(RT.AsString(Global.Functions.G_FORMAT[i]));
			if (cTab == "")
			{
				continue;
			}
			cSql += (cSql == "" ? "" : " union all ") + "select '" + cTab + "' as poplatok,rodcis1,p_dan,zvysp_dan from " + cTab
				+ " where rodcis=" + Core.AllTrim(RT.Str(Global.Functions.G_RODCIS));
		}
		if (cSql == "")
		{
			return false;
		}
		VO.SQLSelect oSel = new VO.SQLSelect(cSql + " order by 1,2", new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			return false;
		}
		Use(oSel);
		ViewAs(FieldSymbols._browseview);
		return this;
	}
}

public class ListVymer1 : ListVymer
{
	public ListVymer1(params __Usual[] args) : base(args) { }
}

// the batch recalculation of penalties: the shell's AktualizujPenale over the whole register (EvidStmt)
public class PenaleOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public PenaleOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "PenaleOkno")
	{
		Caption = "[Sankčný úrok]";
		PostInit(args);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual HromadnyPrepocet(params __Usual[] x)
	{
		RT.Send(Global.Functions.oShellOkno, "AktualizujPenale");
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual HromadnyPrepocetPopl(params __Usual[] x)
	{
		return HromadnyPrepocet();
	}
}

// the batch recalculation of interest (urok1) and penalties (penale1): what is left of each after the payments
// of its kind ('4' interest, '7' penalties) in the register (EvidStmt)
public class Urok1Okno : VO.DataWindow
{
	protected string cTabulka = "urok1";

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public Urok1Okno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "Urok1Okno")
	{
		if (args.Length > 3 && !args[3].IsNil)
		{
			cTabulka = Core.Lower(Core.AllTrim(RT.AsString(args[3])));
		}
		Caption = "[" + cTabulka + "]";
		PostInit(args);
	}

	[ClipperCallingConvention(new string[] { "lOtazka" })]
	public virtual __Usual HromadnyPrepocet(params __Usual[] x)
	{
		if (cTabulka == "penale1")
		{
			RT.Send(Global.Functions.oShellOkno, "AktualizujPenale");
			return true;
		}
		string cWhk = Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and rodcis IN (" + Global.Functions.EvidStmt + ")";
		string cSql = "update " + cTabulka + " set urokzvysok=urokcelkom-isnull((select sum(suma) from " + Global.Functions.G_DBUHRADY + " where druh='4'"
			+ " and rtrim(kspopl)=rtrim(" + cTabulka + ".ks) and " + Global.Functions.G_Okruh + " and rodcis=" + cTabulka + ".rodcis and rodcis1=" + cTabulka + ".rodcis1),0)"
			+ " where " + cWhk;
		if (!(bool)RT.Send(Global.Functions.oShellOkno, "StmtExec", cSql))
		{
			RT.Send(Global.Functions.oShellOkno, "Rollback");
			return false;
		}
		RT.Send(Global.Functions.oShellOkno, "Commit");
		return true;
	}
}

// the ÚPVS submissions list (dbo.ZostavaUpvs)
public class ZoznamUpvsOkno : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public ZoznamUpvsOkno(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "ZoznamUpvsOkno")
	{
		Caption = "[Prehľad ÚPVS]";
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}

// the prescription of the year for the accounting: the documents' sums per constant symbol and kind
public class W_MesPredpisHlavny : VO.DataWindow
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public W_MesPredpisHlavny(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "W_MesPredpisHlavny")
	{
		Caption = "[Predpis do účtovníctva " + Global.Functions.G_ROK + "]";
		VO.SQLSelect oSel = new VO.SQLSelect("select ks,DruhPredpisu,sum(sumadokl) as suma from doklady where " + Global.Functions.G_RokPodmienka
			+ " group by ks,DruhPredpisu order by ks,DruhPredpisu", new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if ((bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			Use(oSel);
		}
		ViewAs(FieldSymbols._browseview);
		PostInit(args);
	}
}

public class W_MesPredpisHlavny2013 : W_MesPredpisHlavny
{
	public W_MesPredpisHlavny2013(params __Usual[] args) : base(args) { }
}

// the cadastre of a taxpayer: his ownership sheets (LV) by his IČO in kataster_ico, then their parcels (PA),
// buildings (CS) and flats (BP) from the imported cadastre tables (G_IKNtext + VL/PA/CS/BP), and his objects
// of the real-estate tax; one line each in a text field
public class DlgKataster : VO.DialogWindow
{
	protected VO.MultiLineEdit oDCZoznam;
	protected __Usual pParcela = __Usual._NIL;
	protected string cCLV = "";

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public DlgKataster(params __Usual[] args) : base(args.Length > 0 ? args[0] : __Usual._NIL, "DlgKataster", false)
	{
		Size = new VO.Dimension(760, 480);
		oDCZoznam = new VO.MultiLineEdit(this, "Zoznam", new VO.Point(8, 8), new VO.Dimension(730, 420));
		PostInit(args);
	}

	[ClipperCallingConvention(new string[] { "pParcela" })]
	public virtual __Usual NaplnParc(params __Usual[] x)
	{
		pParcela = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
		return this;
	}

	[ClipperCallingConvention(new string[] { "cRodcis" })]
	public virtual __Usual Napln_aCLV_cez_RODCIS(params __Usual[] x)
	{
		string cRodcis = (x == null || x.Length < 1) ? "0" : Core.AllTrim(RT.AsString(x[0]));
		string cIco = Core.AllTrim((string)AssessmentUtils.Functions.SelectValueString("kataster_ico", "ico", "rodcis=" + cRodcis));
		if (cIco == "")
		{
			Pridaj("VS " + cRodcis + ": bez IČO v katastri");
			return false;
		}
		cCLV = Zoznam("select distinct CLV from " + Global.Functions.G_IKNtext + "VL where ICO='" + cIco.Replace("'", "''") + "' order by 1", "LV");
		return cCLV != "";
	}

	public virtual __Usual Napln_CTRLT_PA(params __Usual[] x) { return Riadky("PA", "Parcely"); }
	public virtual __Usual Napln_CTRLT_CS(params __Usual[] x) { return Riadky("CS", "Stavby"); }
	public virtual __Usual Napln_CTRLT_BP(params __Usual[] x) { return Riadky("BP", "Byty a priestory"); }

	[ClipperCallingConvention(new string[] { "cRodcis" })]
	public virtual __Usual Napln_CTRLT_DzN(params __Usual[] x)
	{
		string cRodcis = (x == null || x.Length < 1) ? "0" : Core.AllTrim(RT.AsString(x[0]));
		Zoznam("select * from " + Global.Functions.G_DBSTAVBY + " where rodcis=" + cRodcis, "DzN stavby");
		Zoznam("select * from " + Global.Functions.G_DBPOZEMKY + " where rodcis=" + cRodcis, "DzN pozemky");
		return this;
	}

	[ClipperCallingConvention(new string[] { "cRodcis" })]
	public virtual __Usual Napln_CTRLT_DzNByty(params __Usual[] x)
	{
		string cRodcis = (x == null || x.Length < 1) ? "0" : Core.AllTrim(RT.AsString(x[0]));
		Zoznam("select * from " + Global.Functions.G_DBBYT + " where rodcis=" + cRodcis, "DzN byty");
		return this;
	}

	private __Usual Riadky(string cTab, string cNadpis)
	{
		if (cCLV == "")
		{
			return false;
		}
		string cPodm = "CLV in (" + cCLV + ")";
		if (cTab == "PA" && !RT.IsNil(pParcela) && !RT.Empty(pParcela))
		{
			cPodm += " and CPA='" + Core.AllTrim(RT.AsString(pParcela)).Replace("'", "''") + "'";
		}
		Zoznam("select * from " + Global.Functions.G_IKNtext + cTab + " where " + cPodm, cNadpis);
		return this;
	}

	// the rows of a select as lines under a heading; returns the first column's values joined by commas
	private string Zoznam(string cSql, string cNadpis)
	{
		string cPrvy = "";
		VO.SQLSelect oSel = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
		oSel.Execute();
		if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
		{
			return "";
		}
		Pridaj("---- " + cNadpis);
		int nPocet = (int)oSel.FCount;
		while (!(bool)oSel.EoF)
		{
			string cRiadok = "";
			for (int i = 1; i <= nPocet; i++)
			{
				cRiadok += (i > 1 ? "  " : "") + Core.AllTrim(RT.AsString(oSel.FIELDGET(i)));
			}
			cPrvy += (cPrvy == "" ? "" : ",") + Core.AllTrim(RT.AsString(oSel.FIELDGET(1)));
			Pridaj(cRiadok);
			oSel.Skip();
		}
		oSel.Close();
		return cPrvy;
	}

	private void Pridaj(string cRiadok)
	{
		oDCZoznam.TextValue = oDCZoznam.TextValue + cRiadok + "\r\n";
	}
}
