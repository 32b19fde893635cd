/*
 * Methods of a dialog window that handle year-end carry-over of unpaid balances, build a
 * comma-separated column fragment from an account-code list, and renumber duplicate Porcis values
 * in a table whose name is built from a global. All of them read shared state from
 * Global.Functions. Database changes are committed or rolled back by sending "StmtExec", "Commit"
 * or "Rollback" to the global oShellOkno, and queries run on the global connection oSpojenie1. The
 * two button handlers only hand off to other methods of the class and return the window itself.
 */
using XSharp;

public partial class ParamOkno : VO.DialogWindow
{

	/// <summary>
	/// Decides whether unpaid balances are carried into the new year, asking the user at each step.
	/// Every path returns true. Only paths that get past the early returns reach the final Commit.
	/// </summary>
	public virtual __Usual PrevodyDoNovehoRokuNedoplatok(params __Usual[] args)
	{
		bool pPrenosNedopl;
		string lIbaCitanie = "";
		string pProgram = "";
		string puzivatel1 = "";

		pPrenosNedopl = false;

		puzivatel1 = Global.Functions.G_CCODE_podmienka;

		// Reads the IbaCitanie setting from the "kody" row chosen by the global condition
		// G_CCODE_podmienka.
		lIbaCitanie = (string)UTILDZN.Functions.SelectValueString("kody", "IbaCitanie", puzivatel1);

		// An empty setting counts as ".T.". So when the global G_IbaCitanie flag is set, the
		// method exits unless the row holds some other value.
		if (XSharp.RT.Functions.Empty(lIbaCitanie))
		{
			lIbaCitanie = ".T.";
		}

		if (Global.Functions.G_IbaCitanie && XSharp.RT.Functions.__StringEquals(lIbaCitanie, ".T."))
		{
			return true;
		}

		// pProgram is used only in the question texts. When G_DANZNEHN is set and G_ROZDEL matches
		// none of the listed values, it stays empty.
		if (Global.Functions.G_DANZNEHN)
		{
			if (Global.Functions.G_ROZDEL == 2)
			{
				pProgram = "Daň z nehnuteľností";
			}
			else if (Global.Functions.G_ROZDEL == 31)
			{
				pProgram = "Pes";
			}
			else if (Global.Functions.G_ROZDEL == 23)
			{
				pProgram = "Automaty predajné";
			}
			else if (Global.Functions.G_ROZDEL == 24)
			{
				pProgram = "Automaty nevýherné";
			}
		}
		else
		{
			pProgram = (string)Global.Functions.G_FORMAT_BEZ_ROK[0];
		}

		if (__Usual.__InexactEquals(UTILDZN.Functions.SelectValueString("kody", "prenosnedopl", puzivatel1), ".T."))
		{
			pPrenosNedopl = true;
		}

		// If the "prenosnedopl" setting in "kody" is not ".T.", nothing is transferred and nothing
		// is committed.
		if (!pPrenosNedopl)
		{
			return true;
		}

		// This branch only writes a log entry. The transfer branch below runs only while the check
		// is enabled and G_DatumKontrolyNedoplatkov is still later than GToDay.
		if (Global.Functions.G_DatumKontrolyNedoplatkov <= Global.Functions.GToDay || !Global.Functions.GKontrolaPrenosuNedoplatkov)
		{
			if (!Global.Functions.GKontrolaPrenosuNedoplatkov)
			{
				UTILDZN.Functions.debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodyDoNovehoRokuNedoplatok",
					"GKontrolaPrenosuNedoplatkov:" + XSharp.Core.Functions.LTOC(Global.Functions.GKontrolaPrenosuNedoplatkov),
					"PrenosNedopl v KODY:" + XSharp.Core.Functions.LTOC(pPrenosNedopl));
			}
			else
			{
				UTILDZN.Functions.debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodyDoNovehoRokuNedoplatok", "BEZ PRENOSU NEDOPLATKU",
					"Today:" + XSharp.RT.Functions.DToC(Global.Functions.GToDay) + ">DatumKontrolyNedoplatkov:" + XSharp.RT.Functions.DToC(Global.Functions.G_DatumKontrolyNedoplatkov) + "-Kontrola nedoplatkov je ukončená");
			}
		}
		else
		{
			UTILDZN.Functions.debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodyDoNovehoRokuNedoplatok", "Nasleduje PRENOS nedoplatkov",
				"DatumKontrolyNedoplatkov:" + XSharp.RT.Functions.DToC(Global.Functions.G_DatumKontrolyNedoplatkov) + ">=" + XSharp.RT.Functions.DToC(Global.Functions.GToDay));

			// Both comparisons use Val on the year strings. For example, if G_ROK is one less than
			// G_ROK_LAST, the program counts as working in the old year, even when the calendar
			// year already matches.
			if ((__Usual)XSharp.RT.Functions.Year(Global.Functions.GToDay) < XSharp.RT.Functions.Val(Global.Functions.G_ROK_LAST) || XSharp.RT.Functions.Val(Global.Functions.G_ROK) < XSharp.RT.Functions.Val(Global.Functions.G_ROK_LAST))
			{
				// In the old year, only G_THINK or the login "servis1" may go on, compared
				// case-insensitively through Lower, and only when not in read-only mode. Everyone
				// else gets a log entry and an early return.
				if ((Global.Functions.G_THINK || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "servis1")) && !Global.Functions.G_IbaCitanie)
				{
					// Because of short-circuiting, the question appears only when
					// KontrolaPrenosuNedoplatku(true) returns false. Declining it returns without
					// a commit.
					if (!(bool)KontrolaPrenosuNedoplatku(true) && !(bool)UTILDZN.Functions.OznamOtazka("Iba pre THINK alebo SERVIS1", "Chceš prevod nedoplatkov aj keď si v starom roku " + Global.Functions.G_ROK + "?"))
					{
						return true;
					}
					UTILDZN.Functions.debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodyDoNovehoRokuNedoplatok", "PRENOS nedoplatkov povolený pre THINK",
						XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Year(Global.Functions.GToDay))) + "+<" + Global.Functions.G_ROK_LAST + " alebo " + Global.Functions.G_ROK + "<" + Global.Functions.G_ROK_LAST);
				}
				else  // not THINK
				{
					UTILDZN.Functions.debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodyDoNovehoRokuNedoplatok", "PRENOS nedoplatkov blokovaný-som v starom roku",
						"Rok Today() " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Year(Global.Functions.GToDay))) + "<" + Global.Functions.G_ROK_LAST + " alebo rok G_ROK " + Global.Functions.G_ROK + "<G_ROK_LAST " + Global.Functions.G_ROK_LAST);
					return true;
				}
			}

			// When the check returns true, nothing is transferred here and the method goes
			// straight to the commit.
			if (!(bool)KontrolaPrenosuNedoplatku(true))
			{
				if ((bool)UTILDZN.Functions.OznamOtazka("Prevod zostatkov "
					+ pProgram + " "
					+ Global.Functions.G_ROK_PREDCH + " do "
					+ pProgram + " "
					+ Global.Functions.G_ROK_LAST, "Nezaplatené zostatky "
					+ Global.Functions.G_ROK_PREDCH + " sa nerovnajú nedoplatkom "
					+ Global.Functions.G_ROK + "\r\n\r\nChceš prevod zostatkov z roku "
					+ Global.Functions.G_ROK_PREDCH + " do roku "
					+ Global.Functions.G_ROK + " ?"))
				{
					// Privileged users get one more confirmation that shows the dates and
					// G_ROK_LAST before the transfer.
					if (Global.Functions.G_THINK || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(Global.Functions.SQL_KOD_LOGIN), "servis1"))
					{
						if (!(bool)UTILDZN.Functions.OznamOtazka("iba pre THINK a servis1", "Today:" + XSharp.RT.Functions.DToC(Global.Functions.GToDay) + "  G_DatumKontrolyNedoplatkov:" + XSharp.RT.Functions.DToC(Global.Functions.G_DatumKontrolyNedoplatkov) + "  G_ROK_LAST:" + Global.Functions.G_ROK_LAST + "\r\nPREVOD NEDOPLATKOV"
							+ "\r\nChceš naozaj?"))
						{
							return true;
						}
					}

					PrevodNedoplatkov();
				}
				else
				{
					// Declining the transfer offers to turn off the startup check. Saying yes
					// stores false both in the parameter memory and in the global, so later calls
					// take only the log branch at the first date test.
					if ((bool)UTILDZN.Functions.OznamOtazka(Global.Functions.CCODE + " - prevod zostatkov "
						+ pProgram + " "
						+ Global.Functions.G_ROK_PREDCH + " do "
						+ pProgram + " "
						+ Global.Functions.G_ROK_LAST + " nepotvrdený",
						"Chceš zrušiť kontrolu prevodu zostatkov z roku "
						+ Global.Functions.G_ROK_PREDCH + " do roku "
						+ Global.Functions.G_ROK + " pri štarte programu ?"))
					{
						UTILDZN.Functions.WriteParamMem(Global.Functions.PAR_KONTROLA_PRENOSU, false);
						Global.Functions.GKontrolaPrenosuNedoplatkov = false;
					}
				}
			}
		}

		// Commits through the shell window on every path that reaches this point, including paths
		// that only wrote log entries.
		XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");

		return true;
	}


	/// <summary>
	/// Returns a string that always starts with a comma. It holds three fragments chosen by
	/// matching pov_ks against the first element of P_aPrevodNaDznKS, then the literal '', then
	/// three fragments from the second to fourth elements. Example: pov_ks equals only the first
	/// element, pDruh is "nedopl" and the sum is nonzero, giving ",byty,stavby,pozemky,'',0,0,0".
	/// </summary>
	public virtual __Usual StmtPreBSP(params __Usual[] args)
	{
		// Arguments that were not passed become NIL, so they never match a non-empty list element.
		int pocetArg = args != null ? args.Length : 0;
		__Usual pov_ks = pocetArg >= 1 ? args[0] : __Usual._NIL;
		__Usual pDruh = pocetArg >= 2 ? args[1] : __Usual._NIL;
		__Usual pbyty = pocetArg >= 3 ? args[2] : __Usual._NIL;
		__Usual pstavby = pocetArg >= 4 ? args[3] : __Usual._NIL;
		__Usual ppozemky = pocetArg >= 5 ? args[4] : __Usual._NIL;

		string pretNedopl;

		pretNedopl = "";
		// An empty first element never matches, even when pov_ks is empty too.
		if (!XSharp.RT.Functions.Empty(P_aPrevodNaDznKS[0]) && __Usual.__InexactEquals(pov_ks, P_aPrevodNaDznKS[0]))
		{
			if (__Usual.__InexactEquals(pDruh, "nedopl") && __Usual.__InexactNotEquals(pbyty + pstavby + ppozemky, 0))
			{
				pretNedopl += ",byty,stavby,pozemky";
			}
			else
			{
				pretNedopl += ",zvysok,0,0";
			}
		}
		else
		{
			pretNedopl += ",0,0,0";
		}
		pretNedopl += ",''";

		// The second element is read without a length check. The third and fourth are compared
		// only when ALen shows they exist.
		if (__Usual.__InexactEquals(pov_ks, P_aPrevodNaDznKS[1]))
		{
			pretNedopl += ",zvysok,0,0";
		}
		else if (XSharp.RT.Functions.ALen(P_aPrevodNaDznKS) >= 3 && __Usual.__InexactEquals(pov_ks, P_aPrevodNaDznKS[2]))
		{
			pretNedopl += ",0,zvysok,0";
		}
		else if (XSharp.RT.Functions.ALen(P_aPrevodNaDznKS) >= 4 && __Usual.__InexactEquals(pov_ks, P_aPrevodNaDznKS[3]))
		{
			pretNedopl += ",0,0,zvysok";
		}
		else
		{
			pretNedopl += ",0,0,0";
		}
		return pretNedopl;
	}


	public virtual __Usual btnKontrPrenosPredpis(params __Usual[] args)
	{
		KontrolaPrenosuPredpis();

		return this;
	}


	/// <summary>
	/// Renumbers Porcis, from 1 upward, for every rodcis that has duplicate rodcis/porcis pairs,
	/// after the user confirms. Each row update is committed separately.
	/// </summary>
	public virtual __Usual btnPrecislujPes(params __Usual[] args)
	{
		bool lProdPor = true;
		VO.SQLSelect oSelect;
		string sqlVYSTUP = "";
		int pValue;
		int pPorcis;
		string myPes;

		myPes = "sub_" + Global.Functions.G_DBPES;

		__Array aPrecislenie;
		__Array aNovyPorcis;
		__Array aRodCis;
		__Array aRodCis1;

		aPrecislenie = new __Array();
		aNovyPorcis = new __Array();
		aRodCis = new __Array();
		aRodCis1 = new __Array();

		if (!(bool)UTILDZN.Functions.OznamOtazka("tabuľka=" + myPes, "Chceš prečíslovanie Porcis ?"))
		{
			return __Usual._NIL;
		}

		sqlVYSTUP = "select count(*) as pocet from .dbo." + myPes + " group by rodcis,porcis having count(*)>1";

		oSelect = new VO.SQLSelect(sqlVYSTUP, Global.Functions.oSpojenie1);
		oSelect.Execute();
		// On a query error the SQL text is shown and the method stops.
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSelect))
		{
			oSelect = null;
			UTILDZN.Functions.OZT("Prečíslovanie", sqlVYSTUP);
			return __Usual._NIL;
		}

		// A NIL count, as when the grouping returns no rows, becomes 0 and ends the method with a
		// message.
		pValue = (int)(__Usual.__InexactEquals(((VO.DataServer)oSelect).FIELDGET(new __Symbol("pocet")), __Usual._NIL) ? (__Usual)0 : ((VO.DataServer)oSelect).FIELDGET(new __Symbol("pocet")));
		((VO.DataServer)oSelect).Close();
		if (pValue == 0)
		{
			UTILDZN.Functions.OZT("Prečíslovanie", "Pre zadanú tabuľku=" + myPes + " neexistuje double porcis");
			return __Usual._NIL;
		}

		// nastavenie pekneho stavu
		UTILDZN.Functions.UpdateTable(myPes, "Porcis=1", __Usual._NIL, true);

		// double tabulka
		sqlVYSTUP = "select rodcis,porcis from .dbo." + myPes + " group by rodcis,porcis having count(*)>1";

		oSelect = new VO.SQLSelect(sqlVYSTUP, Global.Functions.oSpojenie1);
		oSelect.Execute();
		if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSelect))
		{
			oSelect = null;
			UTILDZN.Functions.OZT("Prečíslovanie", sqlVYSTUP);
			return __Usual._NIL;
		}

		// Porcis was set to 1 by the UpdateTable call above, so this grouping yields each rodcis
		// that has more than one row.
		aPrecislenie = (__Array)oSelect.GetLookupTable(((VO.DataServer)oSelect).RecCount, new __Symbol("rodcis"), new __Symbol("porcis"));
		((VO.DataServer)oSelect).Close();

		// For each such rodcis, all of its rows are read and given 1, 2, 3 in result order. For
		// example, three rows give 1, 2 and 3. The three arrays stay parallel by index.
		for (int lenpole = 1; lenpole <= XSharp.RT.Functions.ALen(aPrecislenie); lenpole++)
		{
			sqlVYSTUP = "select rodcis,Rodcis1 from .dbo." + myPes + " where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(((__Array)aPrecislenie[lenpole - 1])[0]));

			oSelect = new VO.SQLSelect(sqlVYSTUP, Global.Functions.oSpojenie1);

			oSelect.Execute();
			if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSelect))
			{
				oSelect = null;
				UTILDZN.Functions.OZT("Prečíslovanie", sqlVYSTUP);
				return __Usual._NIL;
			}

			// The counter restarts for each rodcis, so numbering is per rodcis.
			pPorcis = 1;
			while (!(bool)((VO.DataServer)oSelect).EoF)
			{
				if (pPorcis > 0)
				{
					XSharp.RT.Functions.AAdd(aNovyPorcis, pPorcis);
					XSharp.RT.Functions.AAdd(aRodCis1, ((VO.DataServer)oSelect).FIELDGET(new __Symbol("rodcis1")));
					XSharp.RT.Functions.AAdd(aRodCis, ((VO.DataServer)oSelect).FIELDGET(new __Symbol("rodcis")));
				}
				((VO.DataServer)oSelect).Skip();
				pPorcis++;
			}
		}

		// nasledovne cislovanie starym a novym prisposobene

		for (int lenpole = 1; lenpole <= XSharp.RT.Functions.ALen(aRodCis1); lenpole++)
		{
			// Each row is identified by its Rodcis and Rodcis1 values, which come from the
			// parallel arrays at the same index.
			sqlVYSTUP = "update " + myPes + " set Porcis="
				+ XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aNovyPorcis[lenpole - 1]))
				+ " where Rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aRodCis[lenpole - 1]))
				+ " and Rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(aRodCis1[lenpole - 1]));

			// A failed statement triggers a Rollback and ends the method. Updates committed in
			// earlier iterations stay in place.
			lProdPor = (bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", sqlVYSTUP);
			if (!lProdPor)
			{
				XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
				return __Usual._NIL;
			}

			XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
		}

		UTILDZN.Functions.OZT("Prečíslovanie", "koniec");
		return __Usual._NIL;
	}

	/// <summary>
	/// Runs PrevodyDoNovehoRokuPredpis with true and returns the window itself.
	/// </summary>
	public virtual __Usual btnPrenosPredpis(params __Usual[] args)
	{
		this.PrevodyDoNovehoRokuPredpis(true);

		return this;
	}
}
