// Part 008 (Utilities): ShellOkno members the parts send (Send(oShellOkno, "X", ...)) that the first commit lacks,
// written from their callers.
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class ShellOkno
{
	// the recalculations of one taxpayer (p_rodcis) or of the register (NIL) after a change: arrears, late interest,
	// supplementary assessments, fines, then instalments (tax) or fees, then the documents
	[ClipperCallingConvention(new string[] { "p_rodcis", "lBezOznamu", "lNedoplAno" })]
	public virtual __Usual AktualizujVsetko(params __Usual[] x)
	{
		__Usual p_rodcis = GetArg(x, 0);
		if (G_IbaCitanie && !GParovaniePreIbaCitanie)
			return false;
		Utilities.Functions.MONITOR("************AktualizujVsetko(p_rodcis)", p_rodcis);
		AktualizujNedoplatok(p_rodcis);
		AktualizujPenale(p_rodcis);
		AktualizujDovpredpis(p_rodcis);
		AktualizujPokutu(p_rodcis);
		if (G_DANZNEHN)
		{
			if (RT.Val(G_ROK) >= 2013)
				AktualizujSplatkyDzn2013(p_rodcis, GetArg(x, 2));
			else
				AktualizujSplatky(p_rodcis);
		}
		else
			AktualizujPoplatok(p_rodcis);
		AktualizujDoklady(p_rodcis);
		return true;
	}

	// sum of the taxpayer's payments (G_DBUHRADY) of the user's KS in this section; pDruh: only the payments of that kind,
	// "6" the fees' principal payments (G_StmtUhrDan, as the fee recompute sums them) of the accesses SumaPoplatok sums
	[ClipperCallingConvention(new string[] { "p_rodcis", "pDruh" })]
	public virtual __Usual SumaUhrad(params __Usual[] x)
	{
		string cPodm = "rodcis=" + Core.AllTrim(RT.AsString(GetArg(x, 0))) + " and " + G_KSPodmienkaUhrady + " and " + G_Okruh;
		if (!RT.IsNil(GetArg(x, 1)) && Core.AllTrim(RT.AsString(GetArg(x, 1))) == "6")
		{
			string cKS = "''";
			for (int i = 0; i < (int)RT.ALen(G_PRISTUP) && i < (int)RT.ALen(G_KS); i++)
				if (!PristupDane(G_PRISTUP[i]))
					cKS += ",'" + Core.AllTrim(RT.AsString(G_KS[i])) + "'";
			cPodm += " and " + G_StmtUhrDan + " and rtrim(kspopl) in (" + cKS + ")";
		}
		else if (!RT.IsNil(GetArg(x, 1)))
			cPodm += " and druh='" + Core.AllTrim(RT.AsString(GetArg(x, 1))) + "'";
		return (__Float)(double)Utilities.Functions.SelectValueNumeric(G_DBUHRADY, "sum(suma)", cPodm);
	}

	// the overpayment carried over from arrears into the taxpayer's fees (column preplatok of the fee tables G_FORMAT of the
	// non-tax accesses, which the fee recompute fills from nedopl and takes off zvysp_dan), as a positive amount
	[ClipperCallingConvention(new string[] { "p_rodcis" })]
	public virtual __Usual SumaPoplatokPreplatok(params __Usual[] x)
	{
		double nSuma = 0;
		for (int i = 0; !RT.IsNil(G_FORMAT) && i < (int)RT.ALen(G_FORMAT) && i < (int)RT.ALen(G_PRISTUP); i++)
		{
			if (PristupDane(G_PRISTUP[i]))
				continue;
			string cTab = Core.AllTrim(RT.AsString(G_FORMAT[i]));
			if (cTab.Length > 0)
				nSuma += (double)Utilities.Functions.SelectValueNumeric(cTab, "sum(preplatok)", "rodcis=" + Core.AllTrim(RT.AsString(GetArg(x, 0))));
		}
		return (__Float)Math.Abs(nSuma);
	}

	// an access of the taxes, which the fee sums (SumaPoplatok) leave out: the property tax, since 2013 the dogs and the machines too
	internal static bool PristupDane(__Usual uPristup)
	{
		string cPristup = Core.AllTrim(RT.AsString(uPristup));
		return cPristup == "STA" || cPristup == "POZ" || cPristup == "BYT" || (RT.Val(G_ROK) >= 2013 && (cPristup == "PES" || cPristup == "AUP" || cPristup == "AUN"));
	}

	// the tax of one kind of object (BYT, STAVBY, POZEMKY) of the taxpayer; lDovyrub: only the supplementary assessment
	[ClipperCallingConvention(new string[] { "p_rodcis", "pObjekt", "lDovyrub" })]
	public virtual __Usual SumaDanObjektuPreRodcis(params __Usual[] x)
	{
		string cObjekt = Core.Upper(Core.AllTrim(RT.AsString(GetArg(x, 1))));
		string cTab = (cObjekt == "BYT" ? "byt" : cObjekt == "STAVBY" ? "stavby" : "pozemky") + G_ROK;
		string cPodm = "rodcis=" + Core.AllTrim(RT.AsString(GetArg(x, 0)));
		if (!RT.IsNil(GetArg(x, 2)) && (bool)GetArg(x, 2))
			cPodm += " and dop_vym='.T.'";
		return (__Float)(double)Utilities.Functions.SelectValueNumeric(cTab, "sum(p_dan)", cPodm);
	}

	// the report viewer of the print engine (part 007)
	[ClipperCallingConvention(new string[] { "sMenoZostavy_P", "SQLFilterWhere_P", "SQLOrder_P", "Nadpis_P" })]
	public virtual __Usual PrezeranieZostavy(params __Usual[] x)
	{
		return TALMELOR.Functions.PrezeranieZostavy(x);
	}

	// the UPVS fields of a fee window from its server (the window shows and colours them itself through ShowUpvs)
	[ClipperCallingConvention(new string[] { "pServer", "oDCpopis_ws", "oDCtyp_ws", "oDCtxttyp_ws", "oDCid_upvs", "oDCtxtid_upvs", "oDCDatumPodania", "oDCtxtDatumPodania", "oDCCasPodania", "oDCtxtCasPodania", "oDCFormaVystupu", "oDCtxtFormaVystupu", "oDCGroupUpvs", "oDCDatumPrevzatia", "oDCtxtDatumPrevzatia", "oDCDatumNotifikacie", "oDCtxtDatumNotifikacie" })]
	public virtual __Usual NaplnUpvs(params __Usual[] x)
	{
		__Usual pServer = GetArg(x, 0);
		string[] aPolia = { "popis_ws", "typ_ws", null, "id_upvs", null, "DatumPodania", null, "CasPodania", null, "FormaVystupu", null, null, "DatumPrevzatia", null, "DatumNotifikacie", null };
		for (int i = 0; i < aPolia.Length; i++)
		{
			if (aPolia[i] == null || RT.IsNil(GetArg(x, i + 1)) || RT.IsNil(pServer))
				continue;
			__Usual uHodn = RT.Send(pServer, "FIELDGET", aPolia[i]);
			RT.IVarPut(GetArg(x, i + 1), "Value", RT.IsNil(uHodn) ? (__Usual)"" : (RT.IsString(uHodn) ? (__Usual)Core.AllTrim((string)uHodn) : uHodn));
		}
		return this;
	}

	// a new row of the fee table G_FORMAT[0] for the taxpayer ZistiIdentUdaje found (G_RODCIS, G_PRIEZV, G_PRAV, G_KSYMBOL);
	// returns its tmst, "" when it failed (the caller commits or rolls back and re-opens the window on the tmst)
	private string InsPoplatok(__Usual nRodcis1)
	{
		string cTab = RT.AsString(G_FORMAT[0]);
		string cTmst = (string)Utilities.Functions.ZistiTimeStamp();
		if (cTmst.Length == 0)
			return "";
		if (RT.IsNil(nRodcis1))
			nRodcis1 = (int)Utilities.Functions.SelectValueNumeric(cTab, "max(rodcis1)", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS))) + 1;
		string cSql = "insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,prav,ks) values ('" + cTmst + "'," + Core.AllTrim(RT.Str(G_RODCIS)) + ","
			+ Core.AllTrim(RT.AsString(nRodcis1)) + ",'" + RT.AsString(G_PRIEZV).Replace("'", "''") + "','" + RT.AsString(G_PRAV).Replace("'", "''") + "','"
			+ RT.AsString(G_KSYMBOL).Replace("'", "''") + "')";
		return (bool)StmtExec(cSql) ? cTmst : "";
	}

	// "Nová veta" of the terraces, public-space and offences windows (part 010): the new row of their fee table
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual InsTerasy(params __Usual[] x)
	{
		return InsPoplatok(__Usual._NIL);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual InsVerej1(params __Usual[] x)
	{
		return InsPoplatok(__Usual._NIL);
	}

	[ClipperCallingConvention(new string[] { "nRodcis1" })]
	public virtual __Usual InsPriestupky(params __Usual[] x)
	{
		return InsPoplatok(GetArg(x, 0));
	}

	// a sub-table window again after its filter changed: its table with the current filter (UnicavoFilter) in the same
	// order, standing on the taxpayer pRodcis
	[ClipperCallingConvention(new string[] { "oOkno", "pRodcis" })]
	public virtual __Usual ReopenOkno(params __Usual[] x)
	{
		__Usual oOkno = GetArg(x, 0);
		string cSql = RT.AsString(RT.IVarGet(RT.IVarGet(oOkno, "Server"), "SQLString"));
		string cOrder = RT.AsString(ZistiOrder(cSql));
		int nFrom = cSql.ToUpperInvariant().IndexOf(" FROM ");
		if (nFrom < 0)
			return false;
		string cTab = cSql.Substring(nFrom + 6).TrimStart().Split(' ')[0];
		string cNovy = "select * from " + cTab + (Core.AllTrim(UnicavoFilter).Length > 0 ? " where " + UnicavoFilter : "") + (cOrder.Trim().Length > 0 ? " order by " + cOrder : "");
		SQLSelect oSel = new SQLSelect(cNovy, oSpojenie1);
		oSel.Execute();
		if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, oSel))
			return false;
		if (!RT.IsNil(GetArg(x, 1)))
			while (!(bool)oSel.EoF && RT.Val(RT.AsString(oSel.FIELDGET("RODCIS"))) != RT.Val(RT.AsString(GetArg(x, 1))))
				oSel.Skip();
		if ((bool)oSel.EoF && !(bool)oSel.BoF)
			oSel.GoTop();
		RT.Send(oOkno, "Use", oSel);
		return true;
	}

	// the contract report of the print engine (part 007 writes it)
	[ClipperCallingConvention(new string[] { "talmelor" })]
	public virtual __Usual ZmluvyZostava(params __Usual[] x)
	{
		return TALMELOR.Functions.ZmluvyZostava(x);
	}

	// the statement of the property tax (007 library keyword VYKAZ, then the report over vykazdzn): part 007's builders
	// of the land tax ("Výkaz Dzn <rok> Pozemky") and of the tax rates add their values to the insert into vykazdzn and
	// fill the CSV buffer, which goes beside it to G_TEMP_TXT\vykaz.csv
	[ClipperCallingConvention(new string[] { "KeyDokl" })]
	public virtual __Usual Vykaz(params __Usual[] x)
	{
		__Usual[] a = { "insert into vykazdzn values ('" + G_ROK + "'", true, "", 0, 0, 0, 0, 0, 0 };
		a[0] = TALMELOR.Functions.BuildLandTaxReport(a);
		if (RT.Empty(a[0]))
			return false;
		a[0] = TALMELOR.Functions.VykazDzn_Sadzby_Zalmezo(a);
		if (!(bool)StmtExec("delete from vykazdzn") || !(bool)StmtExec(RT.AsString(a[0]) + ")"))
		{
			Rollback();
			return false;
		}
		Commit();
		Core.MemoWrit(G_TEMP_TXT + "\\vykaz.csv", RT.AsString(a[2]));
		return true;
	}

	// the PUB print fields of multi-purpose buildings (the function of this part)
	[ClipperCallingConvention(new string[] { "pFree1", "pRodcis" })]
	public virtual __Usual ViacNaplnPUB(params __Usual[] x)
	{
		return Utilities.Functions.ViacNaplnPUB(x);
	}

	// the attachments of an UPVS filing are in the UPVS/DMS service (a host not rebuilt): the request goes to out/upvs
	[ClipperCallingConvention(new string[] { "pid_upvs" })]
	public virtual __Usual InfoPrilohyInit(params __Usual[] x)
	{
		Utilities.Functions.ZapisPreHost("upvs", "InfoPrilohyInit.txt", RT.AsString(GetArg(x, 0)));
		return __Usual._NIL;
	}

	// the fee of the entry permits (Staré Mesto "vjazd"): the same recalculation of the fee table, that fee has no fine
	[ClipperCallingConvention(new string[] { "p_rodcis" })]
	public virtual __Usual AktualizujPoplatokVjazd(params __Usual[] x)
	{
		return AktualizujPoplatokBezPokuty(GetArg(x, 0));
	}

	// "edit template" of a ReportPro template of the print library (TalmelorOkno.btneditvzor, t_riad rpt; the library's
	// window is owned by the shell): the report opens in the ReportPro editor over the program's ODBC source, the way
	// btneditvzor opens its ret templates
	[ClipperCallingConvention(new string[] { "cVzor" })]
	public virtual __Usual OpenReport(params __Usual[] x)
	{
		ReportQueue oReport = new ReportQueue(this);
		oReport.ConnectToDB(SQL_ODBC_ZDROJ, SQL_KOD, (string)RT.IVarGet(oSpojenie, "Password"));
		oReport.Open(RT.AsString(GetArg(x, 0)));
		oReport.Edit();
		oReport.Show(1);
		return this;
	}

	// the e_skratka<rok> row (rodcis, ks, rozdel) of a new taxpayer; lCommit: commit at once
	[ClipperCallingConvention(new string[] { "p_rodcis", "pKS", "pRozdel", "lCommit" })]
	public virtual __Usual InsertE_SKRATKA(params __Usual[] x)
	{
		string cRodcis = Core.AllTrim(RT.AsString(GetArg(x, 0)));
		string cKS = Core.AllTrim(RT.AsString(GetArg(x, 1))).Replace("'", "''");
		if ((int)Utilities.Functions.SelectPocet(G_DBESKRATKA, "rodcis=" + cRodcis + " and rtrim(ks)='" + cKS + "'") > 0)
			return true;
		if (!(bool)StmtExec("insert into " + G_DBESKRATKA + " values(" + cRodcis + ",'" + cKS + "'," + Core.AllTrim(RT.AsString(GetArg(x, 2))) + ")"))
		{
			Rollback();
			return false;
		}
		if (!RT.IsNil(GetArg(x, 3)) && (bool)GetArg(x, 3))
			Commit();
		return true;
	}
}
