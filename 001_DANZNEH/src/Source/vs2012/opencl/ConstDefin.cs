/*
 * Provides argument and quote-escaping helpers, one routine that writes a row into E_ZURNAL, a
 * routine that turns an identifier of nine or more characters into dd.mm.yyyy text, and three
 * setup routines. The setup routines derive G_OPBK, GVykazPovolenyRozdiel and the main window
 * caption from globals in G, and they read and write that same state. NastavCaption shows G_OPBK
 * only as it stands when NastavCaption runs. Database calls and caption changes go to G.oShellOkno
 * through late-bound Send, IVarGet and IVarPut calls.
 */
using System;
using XSharp;
using XSharp.Internal;
using Rt = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using G = Global.Functions;

namespace PropertyTax.Exe
{
	public static partial class Functions
	{
		/// <summary>
		/// Returns NIL when the caller passed fewer arguments than the position asks for, so every
		/// parameter of the Clipper-convention methods below can be left out.
		/// </summary>
		private static __Usual GetArg(__Usual[] args, int index)
		{
			if (args == null || index >= args.Length)
			{
				return __Usual._NIL;
			}
			return args[index];
		}

		/// <summary>
		/// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. it's
		/// becomes it''s; null is returned unchanged.
		/// </summary>
		private static string EscapeSql(string text)
		{
			if (text == null)
			{
				return text;
			}
			return text.Replace("'", "''");
		}

		/// <summary>
		/// Escapes only string values; numbers, dates and NIL pass through untouched and become
		/// text through the usual string concatenation.
		/// </summary>
		private static __Usual SqlText(__Usual value)
		{
			if (Rt.IsString(value))
			{
				return EscapeSql((string)value);
			}
			return value;
		}

		/// <summary>
		/// Builds one positional INSERT with no column list, so the appended values must follow the
		/// column order of E_ZURNAL, not the parameter order: the 13th and 7th arguments come after
		/// the 6th, and the 14th sits between the 8th and 9th. Returns true when StmtExec succeeds;
		/// otherwise it sends Rollback to the shell and returns false.
		/// </summary>
		[ClipperCallingConvention(new string[] { "ptmst", "pRodcis", "pPriezvisko", "pmeno", "ptitul", "pulica", "pPSC", "pnazov", "ptelefon", "pfax", "ppozn", "prc", "pObec", "pStat", "pPobyt" })]
		public static __Usual InsertIntoEZurnal(params __Usual[] args)
		{
			__Usual vrc_ucet1 = GetArg(args, 0);
			__Usual vrc_ucet2 = GetArg(args, 1);
			__Usual vrc_ucet3 = GetArg(args, 2);
			__Usual vrc_ucet4 = GetArg(args, 3);
			__Usual vrc_ucet5 = GetArg(args, 4);
			__Usual vrc_ucet6 = GetArg(args, 5);
			__Usual vrc_ucet7 = GetArg(args, 6);
			__Usual vrc_ucet8 = GetArg(args, 7);
			__Usual vrc_ucet9 = GetArg(args, 8);
			__Usual vrc_ucet10 = GetArg(args, 9);
			__Usual vrc_ucet11 = GetArg(args, 10);
			__Usual vrc_ucet12 = GetArg(args, 11);
			__Usual vrc_ucet13 = GetArg(args, 12);
			__Usual vrc_ucet14 = GetArg(args, 13);
			__Usual vrc_ucet15 = GetArg(args, 14);
			string vrc_Prikazka = "";

			vrc_Prikazka = "insert into E_ZURNAL values('";
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet1) + "',"));
			// The second argument is written unquoted as a number via Str, with AllTrim removing
			// the padding Str adds.
			vrc_Prikazka += Core.AllTrim(Rt.Str(vrc_ucet2)) + ",'";
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet3) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet4) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet5) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet6) + "',"));
			// Arguments 13 and 7 come right after argument 6, both as unquoted numeric literals.
			vrc_Prikazka += Core.AllTrim(Rt.Str(vrc_ucet13)) + ",";
			vrc_Prikazka += Core.AllTrim(Rt.Str(vrc_ucet7)) + ",'";
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet8) + "','"));
			// Argument 14 is cast to string, trimmed and then escaped, while the other text
			// arguments keep their spaces.
			vrc_Prikazka += EscapeSql(Core.AllTrim((string)vrc_ucet14)) + "','";
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet9) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet10) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet11) + "','"));
			vrc_Prikazka = (string)(vrc_Prikazka + (SqlText(vrc_ucet12) + "','"));
			// Fixed trailing values: the text .F., the first G_INDKS entry, -99 and 0, then the
			// program date and the current time as quoted text.
			vrc_Prikazka += ".F.','";
			vrc_Prikazka = (string)(vrc_Prikazka + (G.G_INDKS[0] + "',"));
			vrc_Prikazka += "-99,";
			vrc_Prikazka += "0";
			vrc_Prikazka += ",'" + Rt.DToC(G.GToDay) + "'";
			vrc_Prikazka += ",'" + Core.Time() + "'";
			vrc_Prikazka = (string)(vrc_Prikazka + ((__Usual)",'" + SqlText(vrc_ucet15) + "'"));
			vrc_Prikazka += ")";
			// On failure Rollback is sent before returning false, so callers see only the logical
			// result.
			if (!(bool)Rt.Send((object)G.oShellOkno, "StmtExec", vrc_Prikazka))
			{
				Rt.Send((object)G.oShellOkno, "Rollback");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Turns the identifier into a dd.mm.yyyy text by taking two-digit fields from fixed
		/// positions and choosing the century from G_ROK; too-short input gives an empty string.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pRC" })]
		public static __Usual Narodeny(params __Usual[] args)
		{
			__Usual pRC = GetArg(args, 0);
			string txt = "";
			string rad = "";
			string den = "";
			string m = "";
			string dcs = "";

			// Slashes are removed first, so 855612/1234 counts as 10 characters; anything shorter
			// than 9 returns an empty string.
			pRC = Core.AllTrim(Rt.StrTran(pRC, "/", ""));
			if (Rt.Len(pRC) < 9)
			{
				return "";
			}
			rad = Core.Left((string)pRC, 2);
			// The century is chosen here: yy becomes 19yy when 20yy would be later than G_ROK,
			// else 20yy; with G_ROK 2024, 85 gives 1985 and 15 gives 2015.
			if (Rt.Val(rad) + 2000 > Rt.Val(G.G_ROK))
			{
				rad = "19" + rad;
			}
			else
			{
				rad = "20" + rad;
			}
			den = Rt.SubStr(pRC, 3, 1);
			m = Rt.SubStr(pRC, 4, 1);
			// A third character of 5 or 6 is mapped to 0 or 1, so 56 and 06 in positions 3–4 both
			// give 06; other characters are kept.
			if (Rt.__StringEquals(den, "5"))
			{
				den = "0";
			}
			else if (Rt.__StringEquals(den, "6"))
			{
				den = "1";
			}

			dcs = Rt.SubStr(pRC, 5, 2);

			// Positions 5–6, 3–4 and the four-digit year are joined with dots, e.g. 8556121234
			// becomes 12.06.1985.
			txt = dcs + "." + den + m + "." + rad;

			return txt;
		}

		/// <summary>
		/// Sets G_OPBK to XXXX or empty from the login code, G_VERSION, G_ROK, the G_DANZNEHN flag
		/// and the leading text of G_FORMAT_BEZ_ROK[0]. Versions matching no branch, or years below
		/// a branch's threshold, leave G_OPBK as it was.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual Nastav_G_OPBK_XXXX(params __Usual[] args)
		{
			string mytxt = "";

			// A value of OPBK is kept as is and every other rule is skipped.
			if (Rt.__StringEquals(G.G_OPBK, "OPBK")) // VO 241 nie
			{
				return __Usual._NIL;
			}

			if (Rt.__StringEquals(Core.Lower(G.CCODE), "testuser"))
			{
				G.G_OPBK = "XXXX"; //pre vsetko
			}
			else if (Rt.__StringEquals(G.G_VERSION, "TorteNor") || Rt.__StringEquals(G.G_VERSION, "Obsanor") || Rt.__StringEquals(G.G_VERSION, "GalteNia") || Rt.__StringEquals(G.G_VERSION, "Ixtevik") ||
				Rt.__StringEquals(G.G_VERSION, "EvdeLia") || Rt.__StringEquals(G.G_VERSION, "Teltavik") || Rt.__StringEquals(G.G_VERSION, "Telderen") ||
				Rt.__StringEquals(G.G_VERSION, "BelriNex") || Rt.__StringEquals(G.G_VERSION, "Dralatix"))
			{
				// The year blocks are not exclusive. From 2015 the base rule sets or clears the
				// value, and the 2017, 2019 and 2022 blocks can switch it back to XXXX for one
				// version and format; for G_ROK 2020 the first three blocks run in order.
				if (Rt.Val(G.G_ROK) >= 2015)
				{
					if (G.G_DANZNEHN || Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5) == "VEREJ" || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 8), "RYBARSKY") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 10), "SPRAVPOPL8"))
					{
						G.G_OPBK = "XXXX"; //pre vsetko
					}
					else
					{
						G.G_OPBK = "";
					}
				}
				if (Rt.Val(G.G_ROK) >= 2017)
				{
					if (Rt.__StringEquals(G.G_VERSION, "Dralatix") && Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6) == "PNEBYT")
					{
						G.G_OPBK = "XXXX"; // vykaz o nebytovych priestoroch (full-text)
					}
				}
				if (Rt.Val(G.G_ROK) >= 2019)
				{
					if (Rt.__StringEquals(G.G_VERSION, "Obsanor") && Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6) == "ZMLUVY")
					{
						G.G_OPBK = "XXXX"; // vykaz zmluvnych poplatkov (full-text)
					}
				}
				if (Rt.Val(G.G_ROK) >= 2022)
				{
					if (Rt.__StringEquals(G.G_VERSION, "Teltavik") && Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6) == "ROZVOJ")
					{
						G.G_OPBK = "XXXX";
					}
				}
			}
			else if (Rt.__StringEquals(G.G_VERSION, "ElmeTia"))
			{
				if (Rt.Val(G.G_ROK) >= 2016)
				{
					if (G.G_DANZNEHN || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6), "VEREJ1") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6), "VEREJ2") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6), "TERASY") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "VEREJ") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 8), "RYBARSKE") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "VJAZD") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 10), "PARKOVANIE") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 9), "PARKKARTY") || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "FIRMY")
						|| Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6), "ROZVOJ"))
					{
						G.G_OPBK = "XXXX";
					}
					else
					{
						G.G_OPBK = "";
					}
				}
			}
			else if (Rt.__StringEquals(G.G_VERSION, "Velrifen"))
			{
				if (Rt.Val(G.G_ROK) >= 2016)
				{
					// ODPADY, BYT, STAVBY and POZEMKY use the runtime's inexact comparison instead
					// of a fixed-length Left. When the test passes but G_TYP_WS_TXT is empty,
					// G_OPBK is left unchanged rather than cleared.
					if (G.G_DANZNEHN || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "VEREJ") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ODPADY") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "BYT") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "STAVBY") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "POZEMKY"))
					{
						if (!Rt.Empty(G.G_TYP_WS_TXT))
						{
							G.G_OPBK = "XXXX";  //generovanie ELPO
						}
					}
					else
					{
						G.G_OPBK = "";
					}
				}
			}
			else if (G.G_ZENMENEX)
			{
				// From 2021, XXXX is set first and is withdrawn when ExistujeVTabulke returns
				// false for the year's table and Typ_WS. The table name is a prefix plus G_ROK,
				// e.g. BYT2021.
				if (Rt.Val(G.G_ROK) >= 2021)
				{
					if (G.G_DANZNEHN || Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "VEREJ") || __Usual.__InexactEquals(G.G_FORMAT_BEZ_ROK[0], "ODPADY"))
					{
						if (!Rt.Empty(G.G_TYP_WS_TXT))
						{
							G.G_OPBK = "XXXX";  //generovanie ELPO
							if (G.G_DANZNEHN)
							{
								// Only G_ROZDEL values 2, 31, 23 and 24 are checked; any other
								// value keeps XXXX.
								if (G.G_ROZDEL == 2)
								{
									if (!(bool)Utilities.Functions.ExistujeVTabulke("BYT" + G.G_ROK, "Typ_WS"))
									{
										G.G_OPBK = ""; //for system for which does not exist typ_ws in databases
									}
								}
								else if (G.G_ROZDEL == 31)
								{
									if (!(bool)Utilities.Functions.ExistujeVTabulke("SUB_PES" + G.G_ROK, "Typ_WS"))
									{
										G.G_OPBK = ""; //for system for which does not exist typ_ws in databases
									}
								}
								else if (G.G_ROZDEL == 23)
								{
									if (!(bool)Utilities.Functions.ExistujeVTabulke("SUB_AUTPRED" + G.G_ROK, "Typ_WS"))
									{
										G.G_OPBK = ""; //for system for which does not exist typ_ws in databases
									}
								}
								else if (G.G_ROZDEL == 24)
								{
									if (!(bool)Utilities.Functions.ExistujeVTabulke("SUB_AUTNEVYH" + G.G_ROK, "Typ_WS"))
									{
										G.G_OPBK = ""; //for system for which does not exist typ_ws in databases
									}
								}
							}
							else if (Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 5), "VEREJ"))
							{
								if (!(bool)Utilities.Functions.ExistujeVTabulke("VEREJ" + G.G_ROK, "Typ_WS"))
								{
									G.G_OPBK = "";
								}
							}
							else if (Rt.__StringEquals(Core.Left((string)G.G_FORMAT_BEZ_ROK[0], 6), "ODPADY"))
							{
								if (!(bool)Utilities.Functions.ExistujeVTabulke("ODPADY" + G.G_ROK, "Typ_WS"))
								{
									G.G_OPBK = "";
								}
							}
							else
							{
								// For any other format the user gets a notice through OZT, and
								// G_OPBK is cleared.
								mytxt = "Je nastavená práca s elektronickými podaniam (G_OPBK=XXXX, CISPRISTUP/TYP_WS=" + G.G_TYP_WS_TXT + ")" + "\r\n" + "\r\n";
								mytxt += "Upozornenie: ";
								mytxt += "Štruktúra databáz nebsahuje položky el.podania (typ_ws,popis_ws a pod.)" + "\r\n" + "\r\n";
								mytxt += "Práca pokračuje bez sťahovania elektronických podaní.";
								Utilities.Functions.OZT("Naplnené G_TYP_WS", mytxt);
								G.G_OPBK = ""; //for this system
							}
						}
					}
					else
					{
						G.G_OPBK = "";
					}
				}
			}
			return __Usual._NIL;
		}

		/// <summary>
		/// Sets the allowed report difference. The login-code check wins over the version checks;
		/// two named versions get 10 and 4; one named version keeps the existing value; every other
		/// version gets 1.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual Nastav_GVykazPovolenyRozdiel(params __Usual[] args)
		{
			if (Rt.__StringEquals(Core.Lower(G.SQL_KOD_LOGIN), "testuser"))
			{
				G.GVykazPovolenyRozdiel = 1;
			}
			else if (Rt.__StringEquals(G.G_VERSION, "Zalmezo"))
			{
				G.GVykazPovolenyRozdiel = 10;
			}
			else if (Rt.__StringEquals(G.G_VERSION, "Velrifen"))
			{
				G.GVykazPovolenyRozdiel = 4;
			}
			else if (!Rt.__StringEquals(G.G_VERSION, "Seltelor"))
			{
				G.GVykazPovolenyRozdiel = 1;
			}
			return __Usual._NIL;
		}

		/// <summary>
		/// Rebuilds the main window caption from year, user code, database, version, program date
		/// and optional markers. On the way it adjusts G_VERSION, CCODE and the G_FYZ, G_PRAVN and
		/// check flags, then returns true.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static __Usual NastavCaption(params __Usual[] args)
		{
			uint nPos = 0;

			// Cuts G_VERSION back to the text before its first " [", so markers added by an
			// earlier call are not repeated: "X [systém]" becomes "X", then "X ". At is 1-based
			// and returns 0 when nothing is found.
			nPos = Core.At(" [", G.G_VERSION);
			if (nPos != 0)
			{
				G.G_VERSION = Rt.SubStr(G.G_VERSION, 1, nPos - 1);
			}
			G.G_VERSION += " ";
			// A .P anywhere in the version prefixes the user code with P_ and sets the G_PRAVN and
			// G_CHECKPRAV flags in place of the G_FYZ ones.
			if (Core.At(".P", G.G_VERSION) != 0)
			{
				G.CCODE = "P_" + G.CCODE;
				G.G_FYZ = false;
				G.G_PRAVN = true;
				G.G_CHECKFYZ = false;
				G.G_CHECKPRAV = true;
			}

			if (G.G_IbaCitanie)
			{
				G.G_VERSION += "[Iba čítanie]";
			}
			if (G.G_SYSTEM)
			{
				G.G_VERSION += "[systém]";
			}

			// The caption is reset to the year and then extended in place, reading it back with
			// IVarGet each time; the result looks like "[ 2024]  [code] [database] version
			// date".
			Rt.IVarPut(G.oShellOkno, "Caption", "[ " + G.G_ROK + "] ");
			Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + (" [" + G.CCODE + "] " + "[" + G.SQL_DATABAZA + "] " + G.G_VERSION));
			Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + ("     " + Rt.DToC(G.GToDay)));
			// G_OPBK is shown only when it is not empty and the year is 2015 or later, with a note
			// added when G_IR_Work is off.
			if (!Rt.Empty(G.G_OPBK) && Rt.Val(G.G_ROK) >= 2015)
			{
				Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + ("     " + G.G_OPBK));
				if (!G.G_IR_Work)
				{
					Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + " (Integračné rozhranie je vypnuté)");
				}
			}
			if (G.G_THINK)
			{
				Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + "  THINK");
			}
			if (G.G_ASUS)
			{
				Rt.IVarPut(G.oShellOkno, "Caption", Rt.IVarGet(G.oShellOkno, "Caption") + "  ASUS");
			}
			return true;
		}
	}
}
