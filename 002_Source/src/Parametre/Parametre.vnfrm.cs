/*
 * Adds command handlers to the ParamOkno dialog. Prikaz runs a statement typed into the multi-line
 * field, after a code check that depends on the day and after extending its WHERE clause according
 * to pTyp. The two BTN_DovPredpis handlers copy dovpredpis rows that match P_OldRokPodmienka and
 * have nonzero zvysok: the first copies them into nedopl, the second back into dovpredpis. Reads
 * run through SQLSelect on oSpojenie1. Changes run through late-bound Send calls on oShellOkno
 * ("StmtExec", then "Commit" or "Rollback"), so each changing statement is committed or rolled
 * back on its own.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Utilities.Functions;
using static Global.Functions;
using static Parametre.Functions;

public partial class ParamOkno : DialogWindow
{
	[ClipperCallingConvention(new string[] { "pTyp" })]
	public virtual __Usual Prikaz(params __Usual[] args)
	{
		__Usual pTyp = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		bool Vysledok;
		string cPrikaz = "";
		string cKod = "";
		string cDatum = "";
		int nRok = 0;

		// The code is the sum of the digits at character positions 1, 2, 4, 5, 7, 8, 9 and 10 of
		// the DToC text, skipping positions 3 and 6. Eight single digits sum to at most 72, so the
		// sum never needs more than two characters.
		cDatum = DToC(GToDay);
		nRok = (int)(Val(SubStr(cDatum, 1, 1)) + Val(SubStr(cDatum, 2, 1)));
		nRok = (int)(nRok + (Val(SubStr(cDatum, 4, 1)) + Val(SubStr(cDatum, 5, 1))));
		nRok = (int)(nRok + (Val(SubStr(cDatum, 7, 1)) + Val(SubStr(cDatum, 8, 1)) + Val(SubStr(cDatum, 9, 1)) + Val(SubStr(cDatum, 10, 1))));

		// The sum is padded to two characters, so cKod is always six characters long; a sum of 7
		// gives "trim07". The Left(…, 6) checks and SubStr(…, 7) cuts below depend on that length.
		cKod = "trim" + (string)rightJustify(AllTrim(Str(nRok)), 2, "0");

		if (Empty(oDCMultiLinePrikaz.Value))
		{
			OZT("Chyba", "Prázdny príkaz");
			return false;
		}
		else
		{
			cPrikaz = (string)oDCMultiLinePrikaz.Value;
		}

		// SQL, CelkPohlad and Fenrevia require the command to start with cKod, and the prefix is
		// removed before execution. VS has no code check. Any other pTyp runs the text unchanged.
		if (__Usual.__InexactEquals(pTyp, "SQL"))
		{
			if (Left(cPrikaz, 6) != cKod)
			{
				OZT("Chyba", "Nezadaný alebo nesprávny kód");
				return false;
			}
			else
			{
				cPrikaz = SubStr(cPrikaz, 7, Len(cPrikaz));
			}
		}
		else if (__Usual.__InexactEquals(pTyp, "VS"))
		{
			// At returns 0 when "where" is absent, so the filter starts a new WHERE clause;
			// otherwise it is joined with AND. Only this branch trims the text before searching.
			if (At("where", AllTrim(Lower(cPrikaz))) == 0)
			{
				cPrikaz = cPrikaz + " where ";
			}
			else
			{
				cPrikaz = cPrikaz + " and ";
			}
			cPrikaz = cPrikaz + " rodcis=" + AllTrim(Str(G_RODCIS));
		}
		else if (__Usual.__InexactEquals(pTyp, "CelkPohlad"))
		{
			if (Left(cPrikaz, 6) != cKod)
			{
				OZT("Chyba", "Nezadaný alebo nesprávny kód");
				return false;
			}
			else
			{
				cPrikaz = SubStr(cPrikaz, 7, Len(cPrikaz));
			}
			if (At("where", Lower(cPrikaz)) == 0)
			{
				cPrikaz = cPrikaz + " where ";
			}
			else
			{
				cPrikaz = cPrikaz + " and ";
			}
			// Limits the statement to the rodcis values returned by the EvidStmt subquery.
			cPrikaz = cPrikaz + " rodcis IN (" + EvidStmt + ")";
		}
		else if (__Usual.__InexactEquals(pTyp, "Fenrevia"))
		{
			if (Left(cPrikaz, 6) != cKod)
			{
				OZT("Chyba", "Nezadaný kód");
				return false;
			}
			else
			{
				cPrikaz = SubStr(cPrikaz, 7, Len(cPrikaz));
			}
		}
		// Declining the confirmation returns false without executing anything.
		if (!OznamOtazka("Chceš naozaj vykonať príkaz ?", cPrikaz))
		{
			return false;
		}
		// A failed statement is rolled back and Prikaz returns false; a successful one is
		// committed and Prikaz returns true.
		Vysledok = Send(oShellOkno, "StmtExec", cPrikaz);
		if (!Vysledok)
		{
			oInfoOkno.Hide();
			Send(oShellOkno, "Rollback");
			return false;
		}
		else
		{
			Send(oShellOkno, "Commit");
		}

		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual CPrepEnable(params __Usual[] args)
	{
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnSqlIni1(params __Usual[] args)
	{
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnDeveloperMode(params __Usual[] args)
	{
		// Passes the negation of G_DEV, so each click toggles developer mode.
		DeveloperMode(!G_DEV);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual btnCheckEmails(params __Usual[] args)
	{
		CheckEmails();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "lkspodmienka2013" })]
	public virtual __Usual BTN_DovPredpis(params __Usual[] args)
	{
		__Usual lKSPodmienka2013 = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		SQLSelect oSQLSelect;
		string cTmst, cPren;
		int nRodcis;
		int nCislo;
		int nPocet;
		string cStmt;
		string cTimeStamp, cDatTmst;
		ProgressOkno oProgressOkno;

		cTmst = "";
		cDatTmst = "";
		cPren = "";
		cStmt = "";
		cTimeStamp = "";
		oProgressOkno = new ProgressOkno(oShellOkno);
		oProgressOkno.Show();

		// When no condition is passed, it defaults to G_KSPodmienka. It is used only when
		// G_DANZNEHN is false; otherwise ks is fixed to '02'.
		if (IsNil(lKSPodmienka2013))
		{
			lKSPodmienka2013 = G_KSPodmienka;
		}

		// The first 12 characters of the timestamp are shared by every row. VytvorTmst combines
		// them with the row counter to give each inserted row its own tmst.
		cTimeStamp = (string)ZistiTimeStamp();
		cDatTmst = SubStr(cTimeStamp, 1, 12);

		cStmt = "select tmst,rodcis,ks from dovpredpis where " + P_OldRokPodmienka + " and zvysok<>0 ";
		cStmt = cStmt + "  and rodcis<99990";
		if (G_DANZNEHN)
		{
			cStmt = cStmt + " and ks='02'";
		}
		else
		{
			cStmt = (string)(cStmt + (" and " + lKSPodmienka2013));
		}
		// G_ROZDEL values 2, 31, 23 and 24 restrict id_mcasti to the same number. Any other value
		// adds no id_mcasti filter.
		if (G_ROZDEL == 2)
		{
			cStmt = cStmt + " and id_mcasti=2";
		}
		else if (G_ROZDEL == 31)
		{
			cStmt = cStmt + " and id_mcasti=31";
		}
		else if (G_ROZDEL == 23)
		{
			cStmt = cStmt + " and id_mcasti=23";
		}
		else if (G_ROZDEL == 24)
		{
			cStmt = cStmt + " and id_mcasti=24";
		}

		oSQLSelect = new SQLSelect(cStmt, oSpojenie1);

		oSQLSelect.Execute();
		if (!ShowSelError_xide(false, false, oSQLSelect))
		{
			oProgressOkno.EndDialog();
			oSQLSelect = null;
			OZT("Prevod neuhradených dov. predpisov", "Chyba");
			return __Usual._NIL;
		}

		nCislo = 0;
		oProgressOkno.NastavRange(oSQLSelect.RecCount, "Prevod neuhradených dov. predpisov");
		while (!oSQLSelect.EoF)
		{
			nCislo++;

			nRodcis = (int)oSQLSelect.FIELDGET("rodcis");
			cPren = (string)oSQLSelect.FIELDGET("tmst");

			oProgressOkno.NastavPocet(nCislo);
			// Looks up the highest rodcis1 already in nedopl for this rodcis under the current
			// year and ks conditions. The insert then writes that value plus one.
			nPocet = (int)SelectValueNumeric("nedopl", "max(rodcis1) as maxrodcis1",
				G_RokPodmienka + " and " + G_KSPodmienka + " and rodcis=" + AllTrim(Str(nRodcis)));

			cTmst = (string)VytvorTmst(nCislo, cDatTmst);

			// The INSERT … SELECT fills nedopl by column position, so the order of literals and
			// source columns must match nedopl's column order.
			cStmt = "insert into nedopl select '" + cTmst + "'," + AllTrim(Str(nRodcis)) + ",'dovpredpis'";
			if (G_DANZNEHN)
			{
				cStmt = cStmt + ",'02'";
			}
			else
			{
				cStmt = cStmt + ",'" + (string)G_INDKS[0] + "'";
			}
			cStmt = cStmt + ",prav,zvysok,rok,";
			cStmt = cStmt + "'Nedoplatok dov. predpisu '+rtrim(ltrim(ks)),'" + G_ROK + "',priezvisko,zvysok," + AllTrim(Str(nPocet + 1)) + ",";
			cStmt = cStmt + "zvysok,0,datvyrub,0,0,'','',0,zvysok,'',''";
			// The G_ROZDEL branch decides which of the trailing numeric columns receives zvysok.
			// The fallback leaves all of them at 0 with an empty label.
			if (G_ROZDEL == 2)
			{
				cStmt = cStmt + ",'Daň z nehnuteľností'";
				cStmt = cStmt + ",'3'";
				cStmt = cStmt + ",0,0,zvysok,popis,0,0,0";
			}
			else if (G_ROZDEL == 31)
			{
				cStmt = cStmt + ",'Pes'";
				cStmt = cStmt + ",'3'";
				cStmt = cStmt + ",0,0,0,popis,zvysok,0,0";
			}
			else if (G_ROZDEL == 23)
			{
				cStmt = cStmt + ",'Automaty predajné'";
				cStmt = cStmt + ",'3'";
				cStmt = cStmt + ",0,0,0,popis,0,zvysok,0";
			}
			else if (G_ROZDEL == 24)
			{
				cStmt = cStmt + ",'Automaty nevýherné'";
				cStmt = cStmt + ",'3'";
				cStmt = cStmt + ",0,0,0,popis,0,0,zvysok";
			}
			else
			{
				cStmt = cStmt + ",''";
				cStmt = cStmt + ",'3'";
				cStmt = cStmt + ",0,0,0,popis,0,0,0";
			}
			cStmt = cStmt + ",''";
			cStmt = cStmt + ",0";
			cStmt = cStmt + " from dovpredpis where tmst='" + cPren + "'";

			// Each row is committed separately. If the user continues after a failure, only that
			// row is rolled back and earlier rows stay committed. If the user stops, the handler
			// rolls back and returns NIL.
			if (!Send(oShellOkno, "StmtExec", cStmt))
			{
				if (OznamOtazka("Varovanie", "Chceš pokračovať?"))
				{
					Send(oShellOkno, "Rollback");
					oSQLSelect.Skip();
				}
				else
				{
					oProgressOkno.EndDialog();
					oInfoOkno.Hide();
					Send(oShellOkno, "Rollback");
					return __Usual._NIL;
				}
			}
			else
			{
				Send(oShellOkno, "Commit");
				oSQLSelect.Skip();
			}
		}

		oSQLSelect.Close();

		oProgressOkno.EndDialog();
		oInfoOkno.Hide();

		// Returns the dialog itself after the loop finishes, and NIL on the error paths.
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual BTN_DovPredpis_Rallavia(params __Usual[] args)
	{
		SQLSelect oSQLSelect;
		string cTmst, cPren;
		string cStmt, cPodmienka;
		string cTimeStamp, cDatTmst;
		int nCislo;

		cTmst = "";
		cPren = "";
		cStmt = "";
		cTimeStamp = "";
		cDatTmst = "";
		cPodmienka = "";

		cTimeStamp = (string)ZistiTimeStamp();
		cDatTmst = SubStr(cTimeStamp, 1, 12);

		// Before copying, deletes rows for G_ROK whose priezv is 'prevod' under G_KSPodmienka. The
		// inserts below write the literal 'prevod' as their third column, so rows from an earlier
		// run are cleared first.
		cStmt = "delete from dovpredpis where a_rok='" + G_ROK + "' ";
		cStmt = cStmt + " and priezv='prevod'";
		cStmt = cStmt + " and " + G_KSPodmienka;
		if (!Send(oShellOkno, "StmtExec", cStmt))
		{
			oInfoOkno.Hide();
			Send(oShellOkno, "Rollback");
			return __Usual._NIL;
		}
		else
		{
			Send(oShellOkno, "Commit");
		}

		cPodmienka = "select tmst,rodcis,ks from dovpredpis where " + P_OldRokPodmienka + " and zvysok<>0 ";
		cPodmienka = cPodmienka + "  and rodcis<99990";
		cPodmienka = cPodmienka + " and " + G_KSPodmienka;
		oSQLSelect = new SQLSelect(cPodmienka, oSpojenie1);

		oSQLSelect.Execute();
		if (!ShowSelError_xide(false, false, oSQLSelect))
		{
			oSQLSelect = null;
			OZT("Prevod neuhradených dov. predpisov", "Chyba");
			return __Usual._NIL;
		}

		nCislo = 0;
		while (!oSQLSelect.EoF)
		{
			nCislo++;

			cPren = (string)oSQLSelect.FIELDGET("tmst");

			// Shows the running row count, right-aligned in five characters.
			oInfoOkno.info(Str(nCislo, 5), "Prevod nenulových zábezpiek");

			cTmst = (string)VytvorTmst(nCislo, cDatTmst);
			// An empty tmst stops the whole transfer with a rollback.
			if (Empty(cTmst))
			{
				oInfoOkno.Hide();
				Send(oShellOkno, "Rollback");
				return __Usual._NIL;
			}

			// The copy keeps rodcis, ks, rodcis1 and the byty…aun columns from the source row.
			// zvysok is written into several positions, and cTmst becomes the new row's tmst.
			cStmt = "insert into dovpredpis select '" + cTmst + "',rodcis,'prevod'";
			cStmt = cStmt + ",ks";
			cStmt = cStmt + ",prav,zvysok,rok,";
			cStmt = cStmt + "popis,'" + G_ROK + "',priezvisko,zvysok,rodcis1,";
			cStmt = cStmt + "zvysok,0,datvyrub,0,0,'','',0,0";
			cStmt = cStmt + ",byty,stavby,pozemky,pes,aup,aun";
			cStmt = cStmt + " from dovpredpis where tmst='" + cPren + "'";

			// If the user chooses to continue, control falls through to the Commit and Skip below.
			// Declining hides the info window, rolls back and returns NIL.
			if (!Send(oShellOkno, "StmtExec", cStmt))
			{
				if (!OznamOtazka("Varovanie", "Chceš pokračovať?"))
				{
					oInfoOkno.Hide();
					Send(oShellOkno, "Rollback");
					return __Usual._NIL;
				}
			}
			Send(oShellOkno, "Commit");
			oSQLSelect.Skip();
		}

		oSQLSelect.Close();

		oInfoOkno.Hide();

		return this;
	}
}
