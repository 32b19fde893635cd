/*
 * Checks and repairs how evidpopl rows are split into groups 1 to 4 by the pom_ind column, using
 * surname-prefix ranges held in aRozdelenieABC. It also creates a report table, either a DBF file
 * or a per-login SQL table, moves a date forward past weekends and holidays, and tests whether a
 * table has a named column. The routines that change data send SQL through oShellOkno with
 * StmtExec, then follow it with Commit, or with Rollback on failure.
 */
using System;
using XSharp;
using static Global.Functions;
using XCore = XSharp.Core.Functions;
using XRT = XSharp.RT.Functions;

namespace Utilities
{
	public static partial class Functions
	{
		/// <summary>
		/// Counts the selected evidpopl rows in total and for pom_ind 1 to 4. If the total differs
		/// from the sum, it lists the rows outside those values. For each group it then lists up to
		/// 100 rows whose first three surname letters fall in that group's ranges but whose pom_ind
		/// differs. If any rows are misplaced, it asks the user and runs one batch of four updates.
		/// pOznam true adds summary and "none found" messages, while false stays silent when
		/// nothing is wrong.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pOznam" })]
		public static __Usual btnRozdelenieABC_2022(params __Usual[] x)
		{
			__Usual pOznam = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

			string cOznam = "";
			string cOznam2 = "";
			string cKS = "";
			string kPodmSkratky = "";
			string cPomSelect = "";
			string cPomSelect1 = "";
			string cPomSelect2 = "";
			string cPomSelect3 = "";
			string priezvisko = "";
			int rodcis = 0;
			int pom_ind = 0;
			int i = 0;
			int j = 0;
			VO.SQLSelect kSelectPopl = null;

			// At returns 0 when the text is not found, and G_PODMIENKA is lowered first, so the
			// match ignores case; without "pom_ind" in it nothing is done.
			if (XCore.At("pom_ind", XCore.Lower(G_PODMIENKA)) == 0)
			{
				return __Usual._NIL;
			}

			if (G_DANZNEHN && G_ROZDEL == 2)		// 2 - ABC
			{
				// kPodmSkratky is a SQL fragment that limits rows to the rodcis values listed in
				// the e_skratka table for year G_ROK with this ks code; every count, select and
				// update below reuses it.
				cKS = "02";

				kPodmSkratky = " rodcis in (select rodcis from e_skratka" + G_ROK + " where ks='" + cKS + "' and rozdel=2)";
			}
			else if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
			{
				// This branch uses the same subquery but without the rozdel=2 filter of the first
				// branch.
				cKS = "43";

				kPodmSkratky = " rodcis in (select rodcis from e_skratka" + G_ROK + " where ks='" + cKS + "')";
			}
			else
			{
				OZT("Chyba", "Nie je G_DANZNEHN  .and. G_ROZDEL=2 alebo G_FORMAT_BEZ_ROK[1]=ROZVOJ");

				return __Usual._NIL;
			}

			// Each row of aRozdelenieABC holds two inclusive ranges for group row+1, in items 0–1
			// and 2–3. Quotes are doubled so the values can sit inside SQL literals, for example
			// O'B becomes O''B; a null entry stays null and concatenates as an empty string.
			string IAbc1 = ((string)((IIndexer)aRozdelenieABC[0])[0])?.Replace("'", "''");
			string IAbc2 = ((string)((IIndexer)aRozdelenieABC[0])[1])?.Replace("'", "''");

			string IiAbc1 = ((string)((IIndexer)aRozdelenieABC[0])[2])?.Replace("'", "''");
			string IiAbc2 = ((string)((IIndexer)aRozdelenieABC[0])[3])?.Replace("'", "''");

			string IIAbc1 = ((string)((IIndexer)aRozdelenieABC[1])[0])?.Replace("'", "''");
			string IIAbc2 = ((string)((IIndexer)aRozdelenieABC[1])[1])?.Replace("'", "''");

			string IIiAbc1 = ((string)((IIndexer)aRozdelenieABC[1])[2])?.Replace("'", "''");
			string IIiAbc2 = ((string)((IIndexer)aRozdelenieABC[1])[3])?.Replace("'", "''");

			string IIIAbc1 = ((string)((IIndexer)aRozdelenieABC[2])[0])?.Replace("'", "''");
			string IIIAbc2 = ((string)((IIndexer)aRozdelenieABC[2])[1])?.Replace("'", "''");

			string IIIiAbc1 = ((string)((IIndexer)aRozdelenieABC[2])[2])?.Replace("'", "''");
			string IIIiAbc2 = ((string)((IIndexer)aRozdelenieABC[2])[3])?.Replace("'", "''");

			string IVAbc1 = ((string)((IIndexer)aRozdelenieABC[3])[0])?.Replace("'", "''");
			string IVAbc2 = ((string)((IIndexer)aRozdelenieABC[3])[1])?.Replace("'", "''");

			string IVIAbc1 = ((string)((IIndexer)aRozdelenieABC[3])[2])?.Replace("'", "''");
			string IVIAbc2 = ((string)((IIndexer)aRozdelenieABC[3])[3])?.Replace("'", "''");

			// These four labels only name groups 1 to 4 in the summary text and take no part in
			// any query.
			string comma1 = "Kováčová";
			string comma2 = "Šimková";
			string comma3 = "Bartošová";
			string comma4 = "Ondrusova";

			// The four per-group counts are summed below and compared with this total.
			int cPocLen = (int)SelectPocet("evidpopl", kPodmSkratky);

			int cPocPom_ind1 = (int)SelectPocet("evidpopl", "pom_ind=1 and " + kPodmSkratky);

			int cPocPom_ind2 = (int)SelectPocet("evidpopl", "pom_ind=2 and " + kPodmSkratky);

			int cPocPom_ind3 = (int)SelectPocet("evidpopl", "pom_ind=3 and " + kPodmSkratky);

			int cPocPom_ind4 = (int)SelectPocet("evidpopl", "pom_ind=4 and " + kPodmSkratky);

			if ((bool)pOznam)
			{
				cOznam = "Celkový počet daňovníkov:" + XCore.AllTrim(XRT.Str(cPocLen));

				cOznam += "\r\n\r\nPočet daňovníkov " + comma1 + ":" + XCore.AllTrim(XRT.Str(cPocPom_ind1)) + "\r\nPočet daňovníkov " + comma2 + ":" + XCore.AllTrim(XRT.Str(cPocPom_ind2)) + "\r\nPočet daňovníkov " + comma3 + ":" + XCore.AllTrim(XRT.Str(cPocPom_ind3)) + "\r\nPočet daňovníkov " + comma4 + ":" + XCore.AllTrim(XRT.Str(cPocPom_ind4)) + "\r\n---------------------------------------------------";

				cOznam += "\r\nPočet daňovníkov spolu:" + XCore.AllTrim(XRT.Str(cPocPom_ind1 + cPocPom_ind2 + cPocPom_ind3 + cPocPom_ind4));

				OZT("KOntrola pom_ind", cOznam);
			}

			// For example, a total of 120 against 30+30+30+28=118 leaves two rows with some other
			// pom_ind, and section 1 lists them.
			if (cPocLen != cPocPom_ind1 + cPocPom_ind2 + cPocPom_ind3 + cPocPom_ind4)	// nie je ok
			{
				cOznam = "\r\n\r\nCelkový počet daňovníkov " + XCore.AllTrim(XRT.Str(cPocLen)) + " sa nerovná súčtu daňovníkov s rozdelením podľa abecedy " + XCore.AllTrim(XRT.Str(cPocPom_ind1 + cPocPom_ind2 + cPocPom_ind3 + cPocPom_ind4));

				cOznam += "\r\n\r\n1. Nerozdelení daňovníci - daňovníci s pom_ind iným ako 1,2,3,4:\r\n";

				cPomSelect = "select priezvisko,pom_ind,rodcis from evidpopl ";

				cPomSelect += " where " + kPodmSkratky + " and pom_ind not in (1,2,3,4)";

				kSelectPopl = (VO.SQLSelect)__Usual.ToObject(SQLSel(cPomSelect));

				if (kSelectPopl == null)
				{
					return __Usual._NIL;
				}

				// An empty result ends the routine here, before the per-group range checks run.
				if ((bool)kSelectPopl.EoF && (bool)kSelectPopl.BoF)
				{
					kSelectPopl.Close();

					return __Usual._NIL;
				}

				cOznam += "\r\n";

				while (!(bool)kSelectPopl.EoF)
				{
					rodcis = (int)kSelectPopl.FIELDGET(global::ControlSymbols._rodcis);
					pom_ind = (int)kSelectPopl.FIELDGET(global::ControlSymbols.HelperIndexField);
					priezvisko = XCore.AllTrim((string)kSelectPopl.FIELDGET(global::ControlSymbols._priezvisko));
					// rodcis and pom_ind are padded to width 5 and the surname by leftJustify, so
					// the listed rows line up.
					cOznam += "Rodcis:" + XRT.Str(rodcis, 5) + " POM_IND:" + XRT.Str(pom_ind, 5) + " Priezvisko:" + (string)leftJustify(priezvisko, DEF_POSUN_PRAVOPLATNOSTI_2018_N) + "\r\n";

					kSelectPopl.Skip();
				}

				kSelectPopl.Close();
			}

			// "Rodcis" appears only once a row line has been appended, so its absence means no
			// unassigned rows; the pOznam summary built above lacks it too and is replaced, since
			// it was already shown.
			if (XCore.At("Rodcis", cOznam) == 0)
			{
				if ((bool)pOznam)
				{
					cOznam = "1. Žiaden daňovník s pom_ind iným ako 1,2,3,4\r\n";
				}
				else
				{
					cOznam = "";
				}
			}

			cOznam2 = "2. Nesprávne rozdelení daňovníci - s POM_IND nezodpovedajúcom podmienke rozdelenia ABC\r\n";

			// For group i, this selects rows whose pom_ind is not i but whose three-letter surname
			// prefix lies inside either of group i's ranges; the database collation decides how
			// the strings compare.
			for (i = 1; i <= 4; i++)
			{
				switch (i)
				{
					case 1:
						cPomSelect = "select * from evidpopl where " +
									 "pom_ind<>" + XRT.Str(1, 1) + " and " + kPodmSkratky +
									 " and ((left(priezvisko,3)>='" + IAbc1 + "' and left(priezvisko,3)<='" + IAbc2 + "') or " +
									 "(left(priezvisko,3)>='" + IiAbc1 + "' and left(priezvisko,3)<='" + IiAbc2 + "'))";
						break;

					case 2:
						cPomSelect = "select * from evidpopl where " +
									 "pom_ind<>" + XRT.Str(2, 1) + " and " + kPodmSkratky +
									 " and ((left(priezvisko,3)>='" + IIAbc1 + "' and left(priezvisko,3)<='" + IIAbc2 + "') or " +
									 "(left(priezvisko,3)>='" + IIiAbc1 + "' and left(priezvisko,3)<='" + IIiAbc2 + "'))";
						break;

					case 3:
						cPomSelect = "select * from evidpopl where " +
									 "pom_ind<>" + XRT.Str(3, 1) + " and " + kPodmSkratky +
									 " and ((left(priezvisko,3)>='" + IIIAbc1 + "' and left(priezvisko,3)<='" + IIIAbc2 + "') or " +
									 "(left(priezvisko,3)>='" + IIIiAbc1 + "' and left(priezvisko,3)<='" + IIIiAbc2 + "'))";
						break;

					case 4:
						cPomSelect = "select * from evidpopl where " +
									 "pom_ind<>" + XRT.Str(4, 1) + " and " + kPodmSkratky +
									 " and ((left(priezvisko,3)>='" + IVAbc1 + "' and left(priezvisko,3)<='" + IVAbc2 + "') or " +
									 "(left(priezvisko,3)>='" + IVIAbc1 + "' and left(priezvisko,3)<='" + IVIAbc2 + "'))";
						break;
				}

				kSelectPopl = (VO.SQLSelect)__Usual.ToObject(SQLSel(cPomSelect));

				if (kSelectPopl == null)
				{
					return __Usual._NIL;
				}

				if (!((bool)kSelectPopl.EoF && (bool)kSelectPopl.BoF))
				{
					cOznam2 += "\r\n";

					// Lists at most 100 rows per group; Skip followed by the EoF test stops early,
					// so a group with 3 rows runs j = 1..3.
					for (j = 1; j <= 100; j++)
					{
						rodcis = (int)kSelectPopl.FIELDGET(global::ControlSymbols._rodcis);
						pom_ind = (int)kSelectPopl.FIELDGET(global::ControlSymbols.HelperIndexField);
						priezvisko = XCore.AllTrim((string)kSelectPopl.FIELDGET(global::ControlSymbols._priezvisko));

						cOznam2 += "Rodcis:" + XRT.Str(rodcis, 5) + " POM_IND:" + XRT.Str(pom_ind, 5) + " Priezvisko:" + (string)leftJustify(priezvisko, DEF_POSUN_PRAVOPLATNOSTI_2018_N) + "\r\n";

						kSelectPopl.Skip();

						if ((bool)kSelectPopl.EoF)
						{
							break;
						}
					}
				}

				kSelectPopl.Close();
			}

			// The same marker test as for section 1 decides whether any misplaced row was found.
			if (XCore.At("Rodcis", cOznam2) == 0) 	// co znamena ZIADEN
			{
				if ((bool)pOznam)
				{
					cOznam2 = "2. Žiaden zle rozdelený daňovník - s POM_IND nezodpovedajúcom podmienke rozdelenia ABC \r\n";
				}
				else
				{
					cOznam2 = "";
				}
			}
			else
			{
				// Shows both sections together; declining leaves the table unchanged.
				if (!(bool)OznamOtazka("Chceš opraviť rozdelenie daňovníkov ?", cOznam + "\r\n\r\n" + cOznam2))
				{
					OZT("Oznam", "Oprava rozdelenia nebola vykonaná");

					return __Usual._NIL;
				}

				// urobim sql command

				cPomSelect1 = "update evidpopl set pom_ind=" + XRT.Str(1, 1) + " where " +
							  kPodmSkratky + "  and ((left(priezvisko,3)>='" + IAbc1 + "' and left(priezvisko,3)<='" + IAbc2 + "') or " +
							  "(left(priezvisko,3)>='" + IiAbc1 + "' and left(priezvisko,3)<='" + IiAbc2 + "'))";

				// The four updates are chained with CRLF, so in the end cPomSelect1 holds the
				// whole batch. Each update sets pom_ind=i for every row in group i's ranges
				// whatever its current value, and because they run in order, a row that falls in
				// the ranges of groups 1 and 3 ends with 3.
				cPomSelect2 = cPomSelect1 + "\r\nupdate evidpopl set pom_ind=" + XRT.Str(2, 1) + " where " +
							  kPodmSkratky + " and rodcis in (select rodcis from e_skratka" + G_ROK + " where ks='" + cKS + "') and ((left(priezvisko,3)>='" + IIAbc1 + "' and left(priezvisko,3)<='" + IIAbc2 + "') or " +
							  "(left(priezvisko,3)>='" + IIiAbc1 + "' and left(priezvisko,3)<='" + IIiAbc2 + "'))";

				cPomSelect3 = cPomSelect2 + "\r\nupdate evidpopl set pom_ind=" + XRT.Str(3, 1) + " where " +
							  kPodmSkratky + "  and rodcis in (select rodcis from e_skratka" + G_ROK + " where ks='" + cKS + "') and ((left(priezvisko,3)>='" + IIIAbc1 + "' and left(priezvisko,3)<='" + IIIAbc2 + "') or " +
							  "(left(priezvisko,3)>='" + IIIiAbc1 + "' and left(priezvisko,3)<='" + IIIiAbc2 + "'))";

				cPomSelect1 = cPomSelect3 + "\r\nupdate evidpopl set pom_ind=" + XRT.Str(4, 1) + " where " +
							  kPodmSkratky + " and rodcis in (select rodcis from e_skratka" + G_ROK + " where ks='" + cKS + "') and ((left(priezvisko,3)>='" + IVAbc1 + "' and left(priezvisko,3)<='" + IVAbc2 + "') or " +
							  "(left(priezvisko,3)>='" + IVIAbc1 + "' and left(priezvisko,3)<='" + IVIAbc2 + "'))";

				// The whole batch goes in one StmtExec; on failure Rollback undoes it, otherwise
				// it is committed. Rows outside all ranges keep their pom_ind.
				if (!(bool)XRT.Send(oShellOkno, "StmtExec", cPomSelect1))
				{
					XRT.Send(oShellOkno, "Rollback");

					return __Usual._NIL;
				}

				XRT.Send(oShellOkno, "Commit");

				OZT("Oznam", "Oprava rozdelenie t.j. priradenie správneho POM_IND na základe podmienky ABC bolo úspešne vykonané");

				return __Usual._NIL;
			}

			// This point is reached only when no misplaced rows were found, and with pOznam false
			// and nothing wrong, both texts are empty and no message appears.
			if (!XRT.Empty(cOznam) || !XRT.Empty(cOznam2))
			{
				OZT("Konec", cOznam + "\r\n\r\n" + cOznam2);
			}

			return __Usual._NIL;
		}

		/// <summary>
		/// Without an array argument, this drops and recreates the per-login table
		/// Genrpt_&lt;SQL_KOD_LOGIN&gt; in SQL_DATABAZA with one varchar(250) column aaa, and
		/// returns true once committed or false after a rollback.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static __Usual CreateGENRPT(params __Usual[] x)
		{
			string cSelect = "";

			// called with the structure of the report table (004 DlgZmeny btnTalmelorZmien*, 007 ROZPIS, PES statistics...):
			// the table GENRPT.DBF in the text output folder, made empty with that structure and handed back open (NIL when it can't)
			if (x != null && x.Length > 0 && x[0].IsArray)
			{
				// Uses the DBFNTX driver; if creation fails, NIL is returned and no server is
				// opened.
				if (!XRT.DbCreate(G_TEMP_TXT + "\\GENRPT", (__Array)x[0], "DBFNTX"))
				{
					return __Usual._NIL;
				}
				return new VO.DbServer(G_TEMP_TXT + "\\GENRPT");
			}

			cSelect = "drop table " + SQL_DATABAZA + ".dbo.Genrpt_" + SQL_KOD_LOGIN;

			// The drop result is ignored, so a table that does not exist yet does not stop the
			// create.
			XRT.Send(oShellOkno, "StmtExec", cSelect, false);

			cSelect = "create table " + SQL_DATABAZA + ".dbo.Genrpt_" + SQL_KOD_LOGIN + " (aaa varchar(250) COLLATE SQL_Slovak_CP1250_CI_AS)";

			if (!(bool)XRT.Send(oShellOkno, "StmtExec", cSelect))
			{
				XRT.Send(oShellOkno, "Rollback");
				return false;
			}

			XRT.Send(oShellOkno, "Commit");

			return true;
		}

		/// <summary>
		/// Moves a date forward to a working day: Sunday gains 1 day and Saturday gains 2, both
		/// landing on Monday. When a sviatky table exists, each holiday adds 1 day and the loop
		/// checks again, so a holiday Friday becomes Saturday and then Monday, which is checked
		/// once more.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pDatprav1" })]
		public static __Usual DatumPravoplatnostiPosuv(params __Usual[] x)
		{
			__Usual pDatprav1 = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

			while (true)
			{
				// CDoW is compared with Slovak day names, so the shift depends on the runtime
				// returning day names in that language.
				if (XRT.CDoW((__Date)pDatprav1) == "nedeľa")
				{
					pDatprav1 += 1;
				}

				if (XRT.CDoW((__Date)pDatprav1) == "sobota")
				{
					pDatprav1 += 2;
				}

				// Without a sviatky table only the weekend shift applies; the table's existence is
				// checked again on each pass.
				if (__Usual.__InexactEquals(SelectPocet("sysobjects", "name='sviatky'"), 0))
				{
					break;
				}

				if ((bool)JeSviatok(XRT.DToC((__Date)pDatprav1)))
				{
					pDatprav1 += 1;
				}
				else
				{
					break;
				}
			}

			return pDatprav1;
		}

		/// <summary>
		/// Returns true when table pTabulka can be queried and FieldInfo finds column pMeno. It
		/// shows a message and returns false when the select fails, and returns false without a
		/// message when the column is absent.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pTabulka", "pMeno" })]
		public static __Usual ExistujeVTabulke(params __Usual[] x)
		{
			__Usual pTabulka = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
			__Usual pMeno = x != null && x.Length >= 2 ? x[1] : __Usual._NIL;

			string cSelect = "";

			cSelect = (string)("select top 1 * from " + pTabulka);

			VO.SQLSelect kExistujeSelect = (VO.SQLSelect)__Usual.ToObject(SQLSel(cSelect));

			if (kExistujeSelect == null)
			{
				OZT("Existenia položky " + pMeno, "Neexistujúca tabulka " + pTabulka);

				kExistujeSelect?.Close();

				return false;
			}

			if (__Usual.__InexactEquals(kExistujeSelect.FieldInfo(1, pMeno), __Usual._NIL))
			{
				kExistujeSelect.Close();

				return false;
			}

			kExistujeSelect.Close();

			return true;
		}
	}
}
