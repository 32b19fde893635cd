/*
 * Holds shared constants for the program: menu names, numeric menu command identifiers, flag and
 * label strings, and day counts kept both as numbers and as text. It also holds helper functions
 * that take loosely typed arguments through a params array and treat any missing position as NIL.
 * Each dialog helper creates a dialog owned by Global.Functions.oShellOkno, passes on the
 * arguments it was given, then calls show and returns NIL. BezDiakrit lowercases a string, swaps
 * accented letters for plain ones and writes the result back into the caller's array. btnHelp
 * picks how to open a help target from its argument: a URL or a doc/docx file goes to the Windows
 * shell, and any other file goes to an RtfHelp window.
 */
using System;
using System.Collections.Generic;

namespace Utilities
{

/// <summary>
/// Exported Functions for complete .prg
/// </summary>
    public static partial class Functions
    {
        /// <summary>
        /// For each menu, the IDA_ and IDM_ string constants hold identical text, so a comparison
        /// gives the same result with either.
        /// </summary>
        public const string IDA_NavratMenu = "NavratMenu";
        public const string IDA_UHRMENU = "UHRMENU";
        public const string IDA_UPDATEMENU = "UPDATEMENU";
        public const string IDA_UPDMENU = "UPDMENU";
        public const string IDA_ZAPMENU = "ZAPMENU";
        public const string IDM_NavratMenu = "NavratMenu";
        /// <summary>
        /// The numeric command identifiers in this class are all distinct from one another.
        /// Identifiers of one menu sit in a contiguous block, such as UHRMENU at 14181 to 14184.
        /// </summary>
        public const int IDM_NavratMenu_Návrat_ID = 311;
        public const string IDM_UHRMENU = "UHRMENU";
        public const int IDM_UHRMENU_Dopredu_ID = 14182;
        public const int IDM_UHRMENU_Návrat_ID = 14183;
        public const int IDM_UHRMENU_OK_ID = 14184;
        public const int IDM_UHRMENU_Späť_ID = 14181;
        public const string IDM_UPDMENU = "UPDMENU";
        public const int IDM_UPDMENU_Filter_ID = 13440;
        public const int IDM_UPDMENU_Help_ID = 13455;
        public const int IDM_UPDMENU_Hľadaj_ID = 13437;
        public const int IDM_UPDMENU_Index_ID = 13439;
        public const int IDM_UPDMENU_Návrat_ID = 13456;
        public const int IDM_UPDMENU_Pokračuj_ID = 13438;
        /// <summary>
        /// Rôzne itself is 13418, and its entries use numbers between 13419 and 13436. The numbers
        /// 13421, 13426, 13431 and 13434 are not assigned here.
        /// </summary>
        public const int IDM_UPDMENU_Rôzne_Dopredu_ID = 13423;
        public const int IDM_UPDMENU_Rôzne_ID = 13418;
        public const int IDM_UPDMENU_Rôzne_Info_ID = 13429;
        public const int IDM_UPDMENU_Rôzne_Kataster_ID = 13435;
        public const int IDM_UPDMENU_Rôzne_Koniec_súboru_ID = 13425;
        public const int IDM_UPDMENU_Rôzne_Kópia_záznamu_ID = 13436;
        public const int IDM_UPDMENU_Rôzne_Nová_veta_ID = 13419;
        public const int IDM_UPDMENU_Rôzne_Obraz_ID = 13432;
        public const int IDM_UPDMENU_Rôzne_Oprava_ID = 13427;
        public const int IDM_UPDMENU_Rôzne_Riadok_ID = 13433;
        public const int IDM_UPDMENU_Rôzne_Späť_ID = 13422;
        public const int IDM_UPDMENU_Rôzne_Vymaž_vetu_ID = 13420;
        public const int IDM_UPDMENU_Rôzne_Vyplň_ID = 13428;
        public const int IDM_UPDMENU_Rôzne_Začiatok_súboru_ID = 13424;
        public const int IDM_UPDMENU_Rôzne_Žurnál_práce_ID = 13430;
        public const int IDM_UPDMENU_Suma_ID = 13441;
        public const int IDM_UPDMENU_Tlač_ID = 13442;
        /// <summary>
        /// User entries follow the pattern 13443 + n for entry n. For example, entry 10 is 13443 +
        /// 10 = 13453, and the unnumbered Užívateľ entry takes the base 13443.
        /// </summary>
        public const int IDM_UPDMENU_Užívateľ__1_ID = 13444;
        public const int IDM_UPDMENU_Užívateľ__10_ID = 13453;
        public const int IDM_UPDMENU_Užívateľ__11_ID = 13454;
        public const int IDM_UPDMENU_Užívateľ__2_ID = 13445;
        public const int IDM_UPDMENU_Užívateľ__3_ID = 13446;
        public const int IDM_UPDMENU_Užívateľ__4_ID = 13447;
        public const int IDM_UPDMENU_Užívateľ__5_ID = 13448;
        public const int IDM_UPDMENU_Užívateľ__6_ID = 13449;
        public const int IDM_UPDMENU_Užívateľ__7_ID = 13450;
        public const int IDM_UPDMENU_Užívateľ__8_ID = 13451;
        public const int IDM_UPDMENU_Užívateľ__9_ID = 13452;
        public const int IDM_UPDMENU_Užívateľ_ID = 13443;
        public const string IDM_ZAPMENU = "ZAPMENU";
        public const int IDM_ZAPMENU_Návrat_ID = 6087;
        public const int IDM_ZAPMENU_Návratx_ID = 302;
        public const int IDM_ZAPMENU_OK_ID = 303;
        public const int IDM_ContextKontroly_Kontroly_Context_Kontrola_1_ID = 1929;
        public const int IDM_ContextKontroly_Kontroly_ID = 14959;
        public const int IDM_ContextKontroly_Kontroly_Návrat_do_Evidencie_poplatníkov_ID = 14960;
        public const int IDM_ContextKontroly_Kontroly_Zaraď_do_filtra_ID = 14961;
        public const string DEF_DEBUG_GET_FORMULAR = "DEBUG_GET_FORMULAR";
        public const string DEF_DEBUG_TALMELOR = "DEBUG_TLAČ";
        public const string DEF_DEBUG_VYMERC = "DEBUG_CELKOVÝ_VÝMER";
        public const string DEF_IR_OZNAM1 = " (Integračné rozhranie je vypnuté)";
        public const string DEF_OZT_GETIDENTITY = "OZT_GETIDENTITY";
        public const string DEF_OZT_TALMELOR = "OZT_TLAČ";
        /// <summary>
        /// 2.3.2018 - Posun lehoty právoplatnosti
        /// </summary>
        public const int DEF_POSUN_PRAVOPLATNOSTI_2018_N = 30; // 2.3.2018 - Posun lehoty právoplatnosti
        /// <summary>
        /// The string twin has to be changed together with the numeric constant above it, because
        /// nothing here derives one from the other.
        /// </summary>
        public const string DEF_POSUN_PRAVOPLATNOSTI_2018_S = "30"; // 2.3.2018 - Posun lehoty právoplatnosti
        /// <summary>
        /// 11.6.2018 - Posun lehoty právoplatnosti z 30 na 45 dňov
        /// </summary>
        public const int DEF_POSUN_PRAVOPLATNOSTI1_2018_N = 45; // 11.6.2018 - Posun lehoty právoplatnosti z 30 na 45 dňov
        /// <summary>
        /// Same pairing as the previous day count: this string must stay equal to the numeric value
        /// 45.
        /// </summary>
        public const string DEF_POSUN_PRAVOPLATNOSTI1_2018_S = "45"; // 11.6.2018 - Posun lehoty právoplatnosti z 30 na 45 dňov
        public const string DEF_PREVOD_ROKU = "PREVOD_ROKU";
        public const string DEF_PripojPrilohu_ID_DMS = "200983";
        public const string DEF_UROK_D2 = "D2 - dvojnásobná diskontná sadzba";
        public const string DEF_UROK_D3 = "D3 - trojnásobná diskontná sadzba";
        public const string DEF_UROK_D4 = "D4 - štvornásobná diskontná sadzba";
        public const string DEF_UROK_O = "O  - úrok za každý deň omeškania";
        public const string DEF_UROK_DP100BB = "DP100BB - diskontná sadzba +100 bázických bodov";
        public const string DEF_VJAZD5 = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";
        public const int DEF_VytvorOdpoved_EVC_ZAZNAM_ROK = 19092;
        public const string Def_VytvorOdpoved_ID_ZAZNAM = "29 Jan 2021 09:39:23:070";
        public const string xDEF_VJAZD5 = "§7-h/fyz. a prav. s trvalým pobytom 5 vjazdov oslobodené";
        public const string ZaradZCelkom = "Zaraď z celkovej evidencie";
        public const int IDM_ContextMenuSubOkno_Menu_ID = 16937;
        public const int IDM_ContextMenuSubOkno_Menu_Pridaj_ID = 16938;
        public const int IDM_ContextMenuSubOkno_Menu_Pridaj_kópiu_ID = 16940;
        public const int IDM_ContextMenuSubOkno_Menu_Vymaž_ID = 16939;
        /// <summary>
        /// 27.2.2020 - Blokuj záznam v evidencii poplatníkov (iba pre čítanie)
        /// </summary>
        public const string DEF_GDPR_BLOKUJ1 = "blokuj evidokno pre iba čítanie"; // 27.2.2020 - Blokuj záznam v evidencii poplatníkov (iba pre čítanie)
        public const string DEF_GDPR_RC = "rcico";
        public const string DEF_NEPREVZATE_UPVS = "Neprevzaté ÚPVS";
        public const string DEF_TALMELOR_UPVS_IBA_REG = "UPVS_IBA_REGISTRATURA";
        public const string DEF_TALMELOR_UPVS_ODOSLANIE = "UPVS_ODOSLANIEC";
        public const string DEF_TALMELOR_UPVS_POHLAD = "UPVS_POHLAD";
        public const string DEF_TALMELOR_UPVS_TALMELOR = "UPVS_TALMELOR";
        /// <summary>
        /// DEF_TlacitkoUPVS (1) and DEF_UpvsSPrilohou (2) are different values, so the two can be
        /// told apart when compared.
        /// </summary>
        public const int DEF_TlacitkoUPVS = 1;
        public const string DEF_UPVS_bezPM = "Úpvs-bez PM";
        public const string DEF_UPVS_IbaPosta = "Úpvs-iba pošta";
        public const string DEF_UPVS_IbaPosta_bezPM = "Úpvs-iba pošta,bez PM";
        public const int DEF_UpvsSPrilohou = 2;
        /// <summary>
        /// ID_ID to ID_FORMAT each take one value from 1 to 5, in the order ID, REFERENT, TYP, KS,
        /// FORMAT.
        /// </summary>
        public const int ID_FORMAT = 5;
        public const int ID_ID = 1;
        public const int ID_KS = 4;
        public const int ID_REFERENT = 2;
        public const int ID_TYP = 3;

		/// <summary>
		/// Optional arguments are the caption first and then the text. Both are applied before
		/// show, so the dialog is displayed with them already set.
		/// </summary>
		public static XSharp.__Usual fdialog1(params XSharp.__Usual[] args)
		{
			// A null args array is treated as an empty one, so every value below becomes NIL and
			// no index is read out of range.
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            XSharp.__Usual value2 = (num < 2) ? XSharp.__Usual._NIL : args[1];
            object obj = new Dialog1(new XSharp.__Usual[] { Global.Functions.oShellOkno });
			// An argument passed explicitly as NIL is handled the same as an omitted one, and the
			// caption is left as the dialog sets it.
			bool flag = XSharp.__Usual.__InexactNotEquals(value, XSharp.__Usual._NIL);
			if (flag)
			{
				XSharp.RT.Functions.IVarPut(obj, "caption", value);
			}
			bool flag2 = XSharp.__Usual.__InexactNotEquals(value2, XSharp.__Usual._NIL);
			if (flag2)
			{
				XSharp.RT.Functions.__InternalSend(obj, "SetText", value2);
			}
			XSharp.RT.Functions.__InternalSend(obj, "show");
			return XSharp.__Usual._NIL;
		}

		/// <summary>
		/// The first two arguments go to SetValue1 and SetValue2, and the optional third one sets
		/// the caption.
		/// </summary>
		public static XSharp.__Usual fdialog2(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            XSharp.__Usual value2 = (num < 2) ? XSharp.__Usual._NIL : args[1];
            XSharp.__Usual value3 = (num < 3) ? XSharp.__Usual._NIL : args[2];
            object obj = new DIALOG2(new XSharp.__Usual[] { Global.Functions.oShellOkno });
            // Unlike the caption, these two calls are made even when the value is NIL, so the
            // dialog receives NIL for any value that was left out.
            XSharp.RT.Functions.__InternalSend(obj, "SetValue1", value);
            XSharp.RT.Functions.__InternalSend(obj, "SetValue2", value2);
			bool flag = XSharp.__Usual.__InexactNotEquals(value3, XSharp.__Usual._NIL);
			if (flag)
			{
				XSharp.RT.Functions.IVarPut(obj, "caption", value3);
			}
			XSharp.RT.Functions.__InternalSend(obj, "show");
			return XSharp.__Usual._NIL;
		}

		/// <summary>
		/// Opens DialogOdDo filled through NaplnOd. fdialogoddo below uses the same dialog class
		/// and differs only in calling NaplnOdDo.
		/// </summary>
		public static XSharp.__Usual fdialogod(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            object obj = new DialogOdDo(new XSharp.__Usual[] { Global.Functions.oShellOkno });
			// The value is sent without a NIL check, so a call with no arguments passes NIL to
			// NaplnOd.
			XSharp.RT.Functions.__InternalSend(obj, "NaplnOd", value);
			XSharp.RT.Functions.__InternalSend(obj, "show");
			return XSharp.__Usual._NIL;
		}

		public static XSharp.__Usual fdialogoddo(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            object obj = new DialogOdDo(new XSharp.__Usual[] { Global.Functions.oShellOkno });
			XSharp.RT.Functions.__InternalSend(obj, "NaplnOdDo", value);
			XSharp.RT.Functions.__InternalSend(obj, "show");
			return XSharp.__Usual._NIL;
		}

		/// <summary>
		/// Follows the same pattern as fdialog1 (optional caption, then optional SetText, then
		/// show), but with DialogSuma.
		/// </summary>
		public static XSharp.__Usual fdialogsuma(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            XSharp.__Usual value2 = (num < 2) ? XSharp.__Usual._NIL : args[1];
            object obj = new DialogSuma(new XSharp.__Usual[] { Global.Functions.oShellOkno });
			bool flag = XSharp.__Usual.__InexactNotEquals(value, XSharp.__Usual._NIL);
			if (flag)
			{
				XSharp.RT.Functions.IVarPut(obj, "caption", value);
			}
			bool flag2 = XSharp.__Usual.__InexactNotEquals(value2, XSharp.__Usual._NIL);
			if (flag2)
			{
				XSharp.RT.Functions.__InternalSend(obj, "SetText", value2);
			}
			XSharp.RT.Functions.__InternalSend(obj, "show");
			return XSharp.__Usual._NIL;
		}

		/// <summary>
		/// The two arrays below are parallel, 26 entries each: the character at position i of the
		/// first is replaced by the one at position i of the second. The apostrophe becomes a
		/// backtick.
		/// </summary>
		public static XSharp.__Usual BezDiakrit(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            try
			{
				XSharp.__Array accented = new XSharp.__Array(new XSharp.__Usual[]
				{
					"á",
					"ä",
					"č",
					"ć",
					"ď",
					"é",
					"ě",
					"í",
					"ľ",
					"ĺ",
					"ó",
					"ö",
					"ő",
					"ô",
					"ü",
					"ů",
					"ú",
					"ű",
					"ý",
					"š",
					"ť",
					"ž",
					"ň",
					"ř",
					"ŕ",
					"'"
				});
                XSharp.__Array plain = new XSharp.__Array(new XSharp.__Usual[]
				{
					"a",
					"a",
					"c",
					"c",
					"d",
					"e",
					"e",
					"i",
					"l",
					"l",
					"o",
					"o",
					"o",
					"o",
					"u",
					"u",
					"u",
					"u",
					"y",
					"s",
					"t",
					"z",
					"n",
					"r",
					"r",
					"`"
				});
				// Lowercasing first means uppercase accented letters are also mapped. For example,
				// "Šťastný" becomes "šťastný" and then "stastny". The cast requires the argument
				// to be a string.
				value = XSharp.Core.Functions.Lower((string)value);
                // The counter runs from 1 to Len(accented), and 1 is subtracted for the array
                // indexer. Checked arithmetic throws instead of wrapping.
                uint index = 1u;
				while (!(index > XSharp.RT.Functions.Len(accented)))
				{
					// Each pass replaces every occurrence of one accented character in the whole
					// string, so the order of the pairs does not change the result.
					value = XSharp.RT.Functions.StrTran(value, accented[checked((int)index) - 1], plain[checked((int)index) - 1]);
					index = checked(index + 1u);
				}
				return value;
			}
			finally
			{
				// The finally block writes the current value back into args[0] so the caller's
				// array holds the converted text. This is skipped when no argument was given,
				// because args[0] does not exist then.
				if (num >= 1)
				{
					args[0] = value;
				}
			}
		}

		public static unsafe XSharp.__Usual btnHelp(params XSharp.__Usual[] args)
		{
			int num = args == null ? 0 : args.Length;
            XSharp.__Usual value = (num < 1) ? XSharp.__Usual._NIL : args[0];
            // Every native string made by String2Psz is recorded in this list so that all of them
            // are released together in the finally block.
            List<nint> list = new List<nint>();
			string text;
			string text2;
			object obj;
			uint num2;
			bool flag;
			bool flag2;
			XSharp.__Usual result;
			try
			{
				text = "";
				text2 = "";
				// The prefix test is case-sensitive, so only a lowercase "http" start takes the
				// URL path.
				flag = XSharp.Core.Functions.Left((string)value, 4u) == "http";
				flag2 = flag;
				if (flag2)
				{
					// The URL goes straight to ShellExecute with the "open" verb and show command
					// 1. True is returned at once, and the finally block still frees the native
					// strings.
					VOWin32APILibrary.Functions.ShellExecute(null, new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("open", list)), new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz((string)value, list)), (nint)0, (nint)0, 1);
					result = true;
                    return result;
				}
				bool flag3;
				// The extension is lowercased before the comparison, so "DOC" and "Docx" count as
				// document files.
				if (!XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Right(XSharp.Core.Functions.Lower((string)value), 3u), "doc"))
				{
					flag3 = XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Right(XSharp.Core.Functions.Lower((string)value), 4u), "docx");
				}
				else
				{
					flag3 = true;
				}
				bool flag4 = flag3;
				if (flag4)
				{
					// When G_THINK is set, a fixed local help folder is used and the argument is
					// appended unchanged.
					bool g_THINK = Global.Functions.G_THINK;
					if (g_THINK)
					{
						text = "c:\\cavowork\\help\\" + (string)value;
					}
					else
					{
						// A specific G_VERSION value takes help files from the help folder under
						// G_TalmelorVzor instead of WorkDir.
						bool flag5 = XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto");
						if (flag5)
						{
							text = Global.Functions.G_TalmelorVzor + "\\help\\" + (string)value;
						}
						else
						{
							// In every other case the name is cut at the first dot. For example,
							// for "navod.docx", At gives 6 and SubStr(1, 5) gives "navod".
							num2 = XSharp.Core.Functions.At(".", (string)value);
							text2 = XSharp.RT.Functions.SubStr(value, 1, checked(num2 - 1u));
							// If both "navod.doc" and "navod.docx" exist in WorkDir's help folder,
							// the .doc file is chosen.
							bool flag6 = XSharp.Core.Functions.File(XSharp.Core.Functions.WorkDir() + "\\help\\" + text2 + ".doc");
							if (flag6)
							{
								text = XSharp.Core.Functions.WorkDir() + "\\help\\" + text2 + ".doc";
							}
							else
							{
								bool flag7 = XSharp.Core.Functions.File(XSharp.Core.Functions.WorkDir() + "\\help\\" + text2 + ".docx");
								if (flag7)
								{
									text = XSharp.Core.Functions.WorkDir() + "\\help\\" + text2 + ".docx";
								}
							}
						}
					}
					// The resolved path is checked before opening. If it is missing, OZT gets a
					// title and the path with a message, and the method returns false.
					bool flag8 = XSharp.Core.Functions.File(text);
					if (!flag8)
					{
						OZT(new XSharp.__Usual[]
						{
							"Upozornenie",
							text + " sa nenašiel"
						});
						result = false;
						return result;
					}
					bool flag9;
					if (!XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Right(XSharp.Core.Functions.Lower((string)value), 3u), "doc"))
					{
						flag9 = XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Right(XSharp.Core.Functions.Lower((string)value), 4u), "docx");
					}
					else
					{
						flag9 = true;
					}
					bool flag10 = flag9;
					if (flag10)
					{
						// After the shell opens the file, SetForegroundWindow brings forward the
						// window that FindWindow finds for the "OpusApp" class name.
						VOWin32APILibrary.Functions.ShellExecute(null, new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("open", list)), new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz(text, list)), (nint)0, (nint)0, 1);
						VOWin32APILibrary.Functions.SetForegroundWindow(VOWin32APILibrary.Functions.FindWindow(new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("OpusApp", list)), new XSharp.__Psz(XSharp.Internal.CompilerServices.String2Psz("", list))));
					}
				}
				else
				{
					// For files that are not doc/docx, the argument is used as given, either in
					// the fixed folder or in WorkDir's help folder.
					bool g_THINK2 = Global.Functions.G_THINK;
					if (g_THINK2)
					{
						text = "c:\\cavowork\\help\\" + (string)value;
					}
					else
					{
						text = XSharp.Core.Functions.WorkDir() + "\\help\\" + (string)value;
					}
					bool flag11 = XSharp.Core.Functions.File(text);
					// A missing file here makes the method return false without any message,
					// unlike the doc/docx path.
					if (!flag11)
					{
						result = false;
                        return result;
                    }
					// The help window gets the title "Help" and the full path through napln, and
					// it is shown only after being filled.
					obj = new RtfHelp(new XSharp.__Usual[] { Global.Functions.oShellOkno });
					XSharp.RT.Functions.__InternalSend(obj, "napln", new XSharp.__Usual[]
					{
						"Help",
						text
					});
					XSharp.RT.Functions.__InternalSend(obj, "show");
				}
			}
			finally
			{
				// Runs on every exit, including the early returns, and frees all native strings
				// collected in the list.
				XSharp.Internal.CompilerServices.String2PszRelease(list);
			}
			// True is returned whenever a target was handed to the shell or to the help window.
			result = true;
			return result;
		}
	}
}
