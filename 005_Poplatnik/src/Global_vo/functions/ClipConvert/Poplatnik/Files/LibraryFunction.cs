/*
 * Helpers for the taxpayer records in the SQL tables reached through oSpojenie1.
 * ExistujeVTvojejEvidencii loads one record by rodcis and looks for other records with the same
 * surname, name, rc, foico and street, limited by a scope filter. KontrolaRC checks an RČ value's
 * length and divisibility by 11, and asks the user whether to save it anyway. ZmenaPriezviska and
 * ZmenaUlice copy a new rodcis, surname or street into every table built from the years read from
 * samo, sending each update through oShellOkno's StmtExec and sending Rollback when one fails.
 * Values are put into SQL text through SqlText and SqlNumber.
 */
using System;
using System.Globalization;
using XSharp;
using XSharp.Internal;
using VO;
using static global::XSharp.Core.Functions;
using static global::XSharp.RT.Functions;
using static global::Global.Functions;
using static global::Utilities.Functions;

namespace Poplatnik
{
	public static class Functions
	{
		/// <summary>
		/// Assigned to TextBox.Type in KontrolaRC, and BoxReplyYes is compared with the result of
		/// Show().
		/// </summary>
		private const int BoxYesNoQuestion = 36;
		private const int BoxReplyYes = 6;

		/// <summary>
		/// Returns NIL if the first query fails and false if the second one fails. Otherwise an
		/// empty second result gives true, except for PoplSRozdel1, which gives false. A found row
		/// gives true for PoplSRozdel1, and for the other types it gives true only when that row's
		/// surname differs from pPriezv.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pTyp", "pVS", "pPriezv", "pPrav" })]
		public static __Usual ExistujeVTvojejEvidencii(params __Usual[] args)
		{
			// Missing trailing arguments, or a null args array, become NIL, so callers may pass
			// fewer values than the attribute lists.
			int nArgs = args == null ? 0 : args.Length;
			__Usual pTyp = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pVS = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual pPriezv = nArgs < 3 ? __Usual._NIL : args[2];
			__Usual pPrav = nArgs < 4 ? __Usual._NIL : args[3];

			SQLSelect oSelectHlad;
			string cSQLcmd = "";
			string cmeno = "";
			string cprijmeno = "";
			string rc = "";
			string ulica = "";
			string ico = "";
			// When G_DAP_GDPR contains "rcico", the rc column is read through the Crypt function
			// in the GCryptZdroj database. The same check is repeated before each part of the
			// query that uses rc.
			bool lSelect = At("rcico", G_DAP_GDPR) != 0;
			if (lSelect)
			{
				// SqlNumber leaves numeric text unquoted and quotes anything else, so a
				// non-numeric pVS still makes valid SQL.
				oSelectHlad = new SQLSelect("select [" + GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,* from evidpopl where rodcis=" + SqlNumber(AllTrim((string)pVS)), oSpojenie1);
			}
			else
			{
				oSelectHlad = new SQLSelect("select * from evidpopl where rodcis=" + SqlNumber(AllTrim((string)pVS)), oSpojenie1);
			}
			oSelectHlad.Execute();
			if (!ShowSelError_xide(false, false, oSelectHlad))
			{
				return __Usual._NIL;
			}

			// A surname given by the caller replaces the stored one. The other four fields always
			// come from the record loaded by rodcis.
			if (IsNil(pPriezv))
			{
				cprijmeno = AllTrim((string)oSelectHlad.FIELDGET(FormSymbols._priezvisko));
			}
			else
			{
				cprijmeno = (string)pPriezv;
			}

			cmeno = AllTrim((string)oSelectHlad.FIELDGET(FormSymbols._meno));
			rc = AllTrim((string)oSelectHlad.FIELDGET(FormSymbols._rc));
			ico = AllTrim(Str(oSelectHlad.FIELDGET(FormSymbols._foico)));
			ulica = AllTrim((string)oSelectHlad.FIELDGET(FormSymbols._ulica));
			oSelectHlad.Close();

			lSelect = At("rcico", G_DAP_GDPR) != 0;
			if (lSelect)
			{
				cSQLcmd = "select [" + GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,* from evidpopl where priezvisko='" + SqlText(cprijmeno) + "'";
			}
			else
			{
				cSQLcmd = "select * from evidpopl where priezvisko='" + SqlText(cprijmeno) + "'";
			}
			cSQLcmd = cSQLcmd + " and meno='" + SqlText(cmeno) + "'";
			lSelect = At("rcico", G_DAP_GDPR) != 0;
			if (lSelect)
			{
				// Under the rcico setting, the stored rc is compared after decryption, matching
				// the value read in the first query.
				cSQLcmd = cSQLcmd + " and [" + GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31)='" + SqlText(rc) + "'";
			}
			else
			{
				cSQLcmd = cSQLcmd + " and rc='" + SqlText(rc) + "'";
			}
			// foico is inserted without quotes, as the trimmed Str() of the numeric field.
			cSQLcmd = cSQLcmd + " and foico=" + ico;
			cSQLcmd = cSQLcmd + " and ulica='" + SqlText(ulica) + "'";
			// Every type except PoplSRozdel1 limits matches to rodcis values in G_DBESKRATKA that
			// meet G_KSPodmienka. PoplSRozdel1 instead excludes those rodcis values.
			if (!__Usual.__InexactEquals(pTyp, "PoplSRozdel1"))
			{
				cSQLcmd = cSQLcmd + " and rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ")";
			}

			if (__Usual.__InexactEquals(pTyp, "DZN"))
			{
				cSQLcmd = cSQLcmd + " and rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ")";
			}
			else if (__Usual.__InexactEquals(pTyp, "PoplBezRozdel"))
			{
				cSQLcmd = cSQLcmd + " and rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ")";
			}
			else if (__Usual.__InexactEquals(pTyp, "PoplSRozdel1"))
			{
				OZT("ExistujeVTvojejEvidencii", "PoplSRozdel1");
				cSQLcmd = cSQLcmd + " and rodcis not in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + ")";
			}
			else if (__Usual.__InexactEquals(pTyp, "PoplSRozdel"))
			{
				// PoplSRozdel also requires rozdel to equal G_ROZDEL. For example, G_ROZDEL 3 adds
				// " and rozdel=3" inside the subquery.
				cSQLcmd = cSQLcmd + " and rodcis in (select rodcis from " + G_DBESKRATKA + " where " + G_KSPodmienka + " and rozdel=" + AllTrim(Str(G_ROZDEL)) + ")";
			}
			if (!IsNil(pPrav))
			{
				cSQLcmd = cSQLcmd + " and prav='" + SqlText((string)pPrav) + "'";
			}

			oSelectHlad = new SQLSelect(cSQLcmd, oSpojenie1);
			oSelectHlad.Execute();
			if (!ShowSelError_xide(false, false, oSelectHlad))
			{
				return false;
			}
			// BoF and EoF are both true only when the query returned no rows.
			if ((bool)oSelectHlad.BoF && (bool)oSelectHlad.EoF)
			{
				oSelectHlad.Close();
				if (__Usual.__InexactEquals(pTyp, "PoplSRozdel1"))
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				if (__Usual.__InexactEquals(pTyp, "PoplSRozdel1"))
				{
					// The first matching row's rodcis is stored in the global G_RODCIS1 before the
					// result set is closed.
					G_RODCIS1 = (int)oSelectHlad.FIELDGET(FormSymbols._rodcis);
					oSelectHlad.Close();
					return true;
				}
				else
				{
					// Only the first returned row is compared. On this path the result set is
					// returned without being closed.
					if (__Usual.__InexactNotEquals(oSelectHlad.FIELDGET(FormSymbols._priezvisko), pPriezv))
					{
						return true;
					}
					else
					{
						oSelectHlad.Close();
						OZT(pVS + "/" + cprijmeno, "Poplatník existuje v tvojej Evidencii poplatníkov !");
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the check is switched off by G_KONTROLA_RC, when the value starts with
		/// "000000", when it passes, or when the user answers yes. Otherwise it returns false.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pRC" })]
		public static __Usual KontrolaRC(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual pRC = nArgs < 1 ? __Usual._NIL : args[0];

			try
			{
				TextBox oInfo = null;
				bool lVelRC;
				string cKontrolaRC = "";
				string cZnenie = "";
				uint nAktualnyRok;

				if (!G_KONTROLA_RC)
				{
					return true;
				}
				if (SubStr(pRC, 1, 6) == "000000")
				{
					return true;
				}
				lVelRC = true;
				// Slashes are removed before measuring, so "123456/7890" counts as 10 characters.
				pRC = AllTrim(StrTran(pRC, "/", ""));
				// Two-digit current year. For 2024 this is 24.
				nAktualnyRok = checked(Year(Today()) - 2000u);
				// With the current year at 24, a prefix of 40 is above 24 and below 54, so the
				// value must have 9 characters. A prefix of 85 or 10 goes to the next branch and
				// needs 10.
				if (Val(SubStr(pRC, 1, 2)) > nAktualnyRok && Val(SubStr(pRC, 1, 2)) < 54 && Len(pRC) != 9)
				{
					cKontrolaRC = (string)pRC + "-nesprávny počet znakov RČ";
					cZnenie = "RČ osôb narodených pred rokom 1954 musí mať 9 znakov";
					lVelRC = false;
				}
				else if ((Val(SubStr(pRC, 1, 2)) >= 54 || Val(SubStr(pRC, 1, 2)) <= nAktualnyRok) && Len(pRC) != 10)
				{
					cKontrolaRC = (string)pRC + "-nesprávny počet znakov RČ";
					cZnenie = "RČ osôb narodených po roku 1953 musí mať 10 znakov";
					lVelRC = false;
				}
				if (lVelRC && Len(pRC) == 10)
				{
					// The whole 10-character value is parsed as a number and must leave no
					// remainder when divided by 11.
					if (!__Usual.__InexactEquals(Val((string)pRC) % 11, 0))
					{
						cKontrolaRC = (string)pRC + "-nesprávne RČ";
						cZnenie = "RČ nie je deliteľné číslom 11 bezo zvyšku";
						lVelRC = false;
					}
				}
				if (!lVelRC)
				{
					oInfo = new TextBox(oShellOkno, "Chceš zápis ?", cKontrolaRC + "\r\n\r\n" + cZnenie);
					oInfo.Type = BoxYesNoQuestion;
					// Any answer other than yes rejects the value.
					if (__Usual.__InexactNotEquals(oInfo.Show(), BoxReplyYes))
					{
						return false;
					}
				}
				return true;
			}
			finally
			{
				// The slash-free, trimmed value is written back into the caller's argument slot.
				// The early returns leave it unchanged, because pRC has not been altered by then.
				if (nArgs >= 1)
				{
					args[0] = pRC;
				}
			}
		}

		/// <summary>
		/// Moves every row for the old rodcis (lrodcis) to oDCrodcis, setting the surname and prav
		/// to '.T.' or '.F.'. Table names are formed by adding the year, except for 2011, which
		/// uses the bare name. This method sends no Commit; it hides oInfoOkno and sends Rollback
		/// when an update fails.
		/// </summary>
		[ClipperCallingConvention(new string[] { "lrodcis", "oDCrodcis", "oDCprav", "oDCpriezvisko", "pmeno" })]
		public static __Usual ZmenaPriezviska(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual lrodcis = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual oDCrodcis = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual oDCprav = nArgs < 3 ? __Usual._NIL : args[2];
			__Usual oDCpriezvisko = nArgs < 4 ? __Usual._NIL : args[3];

			string cSQLcmd = "";
			string cSQLcmd2 = "";
			string cOkruh = "";
			SQLSelect oSelectHlad1;
			SQLSelect oSelectHlad2;
			SQLSelect oSelectHlad;
			bool lreturn;
			// GUrok1 and GPenale1 choose between the urok/urok1 and penale/penale1 tables.
			__Array aTable = new __Array(new __Usual[] { "splatky", !GUrok1 ? "urok" : "urok1", !GPenale1 ? "penale" : "penale1", "doklady", "uhrady", "pokuty", "nedopl", "poznamka", "dovpredpis" });
			__Array aRokPoplatkov = new __Array(new __Usual[0]);

			cSQLcmd = "select * from samo";

			oSelectHlad = new SQLSelect(cSQLcmd, oSpojenie1);
			oSelectHlad.Execute();
			if (!ShowSelError_xide(false, false, oSelectHlad))
			{
				OZT("samo", "Chyba pri read SAMO");
				return false;
			}
			// Each row of samo adds one year to aRokPoplatkov, and both phases below loop over
			// these years.
			while (!(bool)oSelectHlad.EoF)
			{
				AAdd(aRokPoplatkov, oSelectHlad.FIELDGET(FormSymbols._rok));
				oSelectHlad.Skip();
			}
			oSelectHlad.Close();

			for (int nrok = 1; nrok <= Len(aRokPoplatkov); nrok++)
			{
				// Each access row for this year and the POPLATKY program may name a table in its
				// format column. Rows with an empty format are skipped.
				cSQLcmd = "select * from " + GCISPRISTUP + " where A_ROK='" + SqlText((string)aRokPoplatkov[nrok - 1]) + "' and  program='POPLATKY'";
				oSelectHlad1 = new SQLSelect(cSQLcmd, oSpojenie1);
				oSelectHlad1.Execute();
				if (!ShowSelError_xide(false, false, oSelectHlad1))
				{
					((Window)oInfoOkno).Hide();
					OZT("CisPristup", "Chyba pri výbere prístupových práv");
					return false;
				}
				while (!(bool)oSelectHlad1.EoF)
				{
					if (Len(AllTrim((string)IVarGet(oSelectHlad1, "format"))) == 0)
					{
						oSelectHlad1.Skip();
						continue;
					}
					if (!__Usual.__InexactEquals(aRokPoplatkov[nrok - 1], "2011"))
					{
						cOkruh = AllTrim(AllTrim((string)IVarGet(oSelectHlad1, "format")) + (string)aRokPoplatkov[nrok - 1]);
					}
					else
					{
						cOkruh = AllTrim((string)IVarGet(oSelectHlad1, "format"));
					}

					cSQLcmd = "select Pocet=count(*) from " + cOkruh;
					cSQLcmd = cSQLcmd + " where rodcis=" + AllTrim(Str(lrodcis));
					oSelectHlad2 = new SQLSelect(cSQLcmd, oSpojenie1);
					oSelectHlad2.Execute();
					// A failed count is reported and that table is skipped; the loop goes on with
					// the next access row.
					if (!ShowSelError_xide(false, false, oSelectHlad2))
					{
						((Window)oInfoOkno).Hide();
						OZT("Evidpopl", "Chyba pri výbere " + AllTrim((string)IVarGet(oSelectHlad1, "pristup")));
						oSelectHlad1.Skip();
					}
					else if (IsNil(oSelectHlad2.FIELDGET(FormSymbols._pocet)) || __Usual.__InexactEquals(oSelectHlad2.FIELDGET(FormSymbols._pocet), 0))
					{
						oSelectHlad2.Close();
						oSelectHlad1.Skip();
					}
					else
					{
						oSelectHlad2.Close();
						cSQLcmd2 = "update " + cOkruh + " set rodcis=";
						cSQLcmd2 = cSQLcmd2 + AllTrim(Str(oDCrodcis));
						cSQLcmd2 = cSQLcmd2 + ", priezvisko = '" + SqlText(AllTrim((string)oDCpriezvisko));
						cSQLcmd2 = cSQLcmd2 + "', prav = " + (__Usual.__InexactEquals(oDCprav, true) ? "'.T.'" : "'.F.'");
						cSQLcmd2 = cSQLcmd2 + " where rodcis=" + AllTrim(Str(lrodcis));
						lreturn = (bool)__InternalSend(oShellOkno, "StmtExec", cSQLcmd2);
						if (!lreturn)
						{
							((Window)oInfoOkno).Hide();
							__InternalSend(oShellOkno, "Rollback");
							oSelectHlad1.Close();
							oSelectHlad1 = null;
							return false;
						}
						// For years after 2012, tables whose names contain PES, AUTPRED or
						// AUTNEVYH also have a sub_ table. There only rodcis and the surname are
						// updated, not prav.
						if (Val((string)aRokPoplatkov[nrok - 1]) > 2012)
						{
							if (At("PES", Upper(cOkruh)) > 0 || At("AUTPRED", Upper(cOkruh)) > 0 || At("AUTNEVYH", Upper(cOkruh)) > 0)
							{
								if (SelectPocet("sub_" + cOkruh, "rodcis=" + AllTrim(Str(lrodcis))) > 0)
								{
									cSQLcmd2 = "update sub_" + cOkruh + " set rodcis=" + AllTrim(Str(oDCrodcis));
									cSQLcmd2 = cSQLcmd2 + ", priezvisko = '" + SqlText(AllTrim((string)oDCpriezvisko)) + "'";
									cSQLcmd2 = cSQLcmd2 + " where rodcis=" + AllTrim(Str(lrodcis));
									lreturn = (bool)__InternalSend(oShellOkno, "StmtExec", cSQLcmd2);
									if (!lreturn)
									{
										((Window)oInfoOkno).Hide();
										__InternalSend(oShellOkno, "Rollback");
										oSelectHlad1.Close();
										oSelectHlad1 = null;
										return false;
									}
								}
							}
						}
						oSelectHlad1.Skip();
					}
				}
				oSelectHlad1.Close();
			}

			for (int nrok = 1; nrok <= Len(aRokPoplatkov); nrok++)
			{
				for (int r = 1; r <= Len(aTable); r++)
				{
					// uhrady gets the year suffix (none for 2011), sets podnik instead of
					// priezvisko, and is filtered by G_Okruh rather than by a_rok.
					if (__Usual.__InexactEquals(aTable[r - 1], "uhrady"))
					{
						cSQLcmd = "update uhrady" + (!__Usual.__InexactEquals(aRokPoplatkov[nrok - 1], "2011") ? (string)aRokPoplatkov[nrok - 1] : "") + " set rodcis=";
						cSQLcmd = cSQLcmd + AllTrim(Str(oDCrodcis));
						cSQLcmd = cSQLcmd + ", podnik = '" + SqlText(AllTrim((string)oDCpriezvisko));
						cSQLcmd = cSQLcmd + "', prav = " + (__Usual.__InexactEquals(oDCprav, true) ? "'.T.'" : "'.F.'");
					}
					else if (__Usual.__InexactEquals(aTable[r - 1], "poznamka"))
					{
						// poznamka is updated only when G_POZNAMKA is set, and then only its
						// rodcis changes.
						if (G_POZNAMKA)
						{
							cSQLcmd = "update " + (string)aTable[r - 1] + " set rodcis=";
							cSQLcmd = cSQLcmd + AllTrim(Str(oDCrodcis));
						}
						else
						{
							continue;
						}
					}
					else
					{
						cSQLcmd = "update " + (string)aTable[r - 1] + " set rodcis=";
						cSQLcmd = cSQLcmd + AllTrim(Str(oDCrodcis));
						cSQLcmd = cSQLcmd + ", priezvisko = '" + SqlText(AllTrim((string)oDCpriezvisko));
						cSQLcmd = cSQLcmd + "', prav = " + (__Usual.__InexactEquals(oDCprav, true) ? "'.T.'" : "'.F.'");
					}

					if (__Usual.__InexactEquals(aTable[r - 1], "uhrady"))
					{
						cSQLcmd = cSQLcmd + " where rodcis=" + AllTrim(Str(lrodcis));
						cSQLcmd = cSQLcmd + " and " + G_Okruh;
					}
					else
					{
						// The other fixed tables are matched by the a_rok column and the old
						// rodcis.
						cSQLcmd = cSQLcmd + " where a_rok='" + SqlText((string)aRokPoplatkov[nrok - 1]) + "' and rodcis=" + AllTrim(Str(lrodcis));
					}

					lreturn = (bool)__InternalSend(oShellOkno, "StmtExec", cSQLcmd);
					if (!lreturn)
					{
						((Window)oInfoOkno).Hide();
						__InternalSend(oShellOkno, "Rollback");
						return false;
					}
				}
			}

			((Window)oInfoOkno).Hide();

			return __Usual._NIL;
		}

		/// <summary>
		/// Updates the street for prodcis in the odpady tables of every year listed in samo. From
		/// G_ROK 2014 on, three base tables are used instead of five.
		/// </summary>
		[ClipperCallingConvention(new string[] { "prodcis", "pulica" })]
		public static __Usual ZmenaUlice(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual prodcis = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pulica = nArgs < 2 ? __Usual._NIL : args[1];

			string cSQLcmd = "";
			string cSQLcmd1 = "";
			SQLSelect oSelectHlad;
			bool lreturn;
			__Array aTable;
			__Array aRokPoplatkov;
			int i;
			if (Val(G_ROK) >= 2014)
			{
				aTable = new __Array(new __Usual[] { "odpady48", "odpady44", "odpady04" });
			}
			else
			{
				aTable = new __Array(new __Usual[] { "odpady48", "odpady50", "odpady60", "odpady44", "odpady04" });
			}
			aRokPoplatkov = new __Array(new __Usual[0]);

			cSQLcmd = "select * from samo";

			oSelectHlad = new SQLSelect(cSQLcmd, oSpojenie1);
			oSelectHlad.Execute();
			if (!ShowSelError_xide(false, false, oSelectHlad))
			{
				OZT("samo", "Chyba pri read SAMO");
				return false;
			}
			while (!(bool)oSelectHlad.EoF)
			{
				AAdd(aRokPoplatkov, oSelectHlad.FIELDGET(FormSymbols._rok));
				oSelectHlad.Skip();
			}
			oSelectHlad.Close();

			for (int nrok = 1; nrok <= Len(aRokPoplatkov); nrok++)
			{
				for (int r = 1; r <= Len(aTable); r++)
				{
					if (!__Usual.__InexactEquals(aRokPoplatkov[nrok - 1], "2011"))
					{
						// The year "2015" with "odpady48" gives the table odpady482015, while 2011
						// uses the bare name.
						cSQLcmd1 = (string)(aTable[r - 1] + aRokPoplatkov[nrok - 1]);
					}
					else
					{
						cSQLcmd1 = (string)aTable[r - 1];
					}
					// Tables with no rows for this rodcis are skipped without sending an update.
					i = (int)SelectPocet(cSQLcmd1, "rodcis=" + AllTrim(Str(prodcis)));
					if (i == 0)
					{
						continue;
					}

					cSQLcmd1 = "update " + cSQLcmd1 + " set ulica = '" + SqlText(AllTrim((string)pulica)) + "' where rodcis=" + AllTrim(Str(prodcis));

					lreturn = (bool)__InternalSend(oShellOkno, "StmtExec", cSQLcmd1);
					if (!lreturn)
					{
						__InternalSend(oShellOkno, "Rollback");
						return false;
					}
					// A Commit follows each successful update, so updates made before a later
					// failure stay committed, and Rollback affects only the failing statement.
					__InternalSend(oShellOkno, "Commit");
				}
			}

			return __Usual._NIL;
		}

		/// <summary>
		/// Doubles each single quote so the value can sit inside '...' in SQL, turning O'Neil into
		/// O''Neil. A null value is returned unchanged.
		/// </summary>
		private static string SqlText(string value)
		{
			if (value == null)
			{
				return value;
			}
			return value.Replace("'", "''");
		}

		/// <summary>
		/// Text that parses as a decimal under the invariant culture with Float style is returned
		/// as it is, so "123" stays 123 and "1e3" is also kept. Other text, such as "12a", is
		/// quoted as '12a', and null becomes ''.
		/// </summary>
		private static string SqlNumber(string value)
		{
			decimal number;
			if (value != null && decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				return value;
			}
			return "'" + SqlText(value) + "'";
		}
	}
}
