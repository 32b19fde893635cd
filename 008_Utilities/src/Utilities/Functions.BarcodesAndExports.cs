/*
 * Turns report requests into files through automation objects reached via GOLEAutoObjectFenrevia.
 * The two barcode functions parse a "width,height,margin" string and pass it to a CodeGenerator
 * object. SQLExportDoCSV runs a select on oSpojenie1 and writes the rows as semicolon-separated
 * text. SQLExportDoExcel picks server, database and credentials from G_VERSION and G_THINK, and
 * either calls SQLExportDoCSV (when GExcelCezCsv is set) or a vsclass export. Both exports store
 * the produced file name in GPoslednaZostava.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using XSharp;
using XSharp.Internal;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace Utilities
{
	public static partial class Functions
	{
		// [DllImport("shell32.dll", CharSet = CharSet.Auto)]  opening a file in another program: a host not rebuilt here (out/run)
		private static IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd) { ZapisPreHost("run", "ShellExecute.txt", lpOperation + " " + lpFile + " -> " + NaDisk(lpFile)); return IntPtr.Zero; }

		#region 128

		/// <summary>
		/// Arguments arrive as a params array and are read by position, so a caller may pass fewer
		/// than two and the missing ones become NIL.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pRozhodnutie", "pRozmery" })]
		public static __Usual Save128Code(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual pRozhodnutie = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pRozmery = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual oZXing;
			string cStr;
			string cRozmery;
			int nWidth, nOkraj, nHeight;
			uint nPos;
			cStr = "";
			cRozmery = (string)pRozmery;
			nWidth = 0;
			nHeight = 0;
			nOkraj = 0;
			// All three sizes come from one string with two commas. For "300,100,10" the first
			// comma is at 4, giving width 300; the rest "100,10" gives height 100, and "10" gives
			// margin 10. With only "300,100" the second search finds no comma, so height stays 0.
			nPos = Core.At(",", cRozmery);
			if (nPos != 0)
			{
				nWidth = (int)RT.Val(RT.SubStr(cRozmery, 1, nPos - 1));
				cRozmery = RT.SubStr(cRozmery, nPos + 1);
				nPos = Core.At(",", cRozmery);
				if (nPos != 0)
				{
					nHeight = (int)RT.Val(RT.SubStr(cRozmery, 1, nPos - 1));
					cRozmery = RT.SubStr(cRozmery, nPos + 1);
					nOkraj = (int)RT.Val(cRozmery);
				}
			}

			// Width and height are both required and the margin may be 0, so "300,100,0" passes
			// but "300,100" does not.
			if (nWidth == 0 || nHeight == 0)
			{
				OZT("Save128Code Nesprávne rozmery", "Šírka:" + Core.AllTrim(RT.Str(nWidth)) + "\r\nVýška:" + Core.AllTrim(RT.Str(nHeight)) + "\r\nOkraj:" + Core.AllTrim(RT.Str(nOkraj)) + "\r\n");
				// Failure returns the string "false", not a logical, so callers get a string on
				// both paths.
				return "false";
			}
			// A new generator object is created on each call, and its return value is passed back
			// unchanged.
			oZXing = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.ZXingLib.CodeGenerator");
			cStr = (string)RT.Send(oZXing, "Save128Code", pRozhodnutie, nWidth, nHeight, nOkraj);
			return cStr;
		}

		#endregion


		#region QrCode

		[ClipperCallingConvention(new string[] { "pRozhodnutie", "pRozmery" })]
		public static __Usual SaveQRCode(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual pRozhodnutie = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pRozmery = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual oZXing;
			string cStr;
			string cRozmery;
			int nWidth, nOkraj, nHeight;
			uint nPos;
			cStr = "";
			cRozmery = (string)pRozmery;
			nWidth = 0;
			nHeight = 0;
			nOkraj = 0;
			// Same three-part parsing and checks as Save128Code; only the generator method called
			// differs.
			nPos = Core.At(",", cRozmery);
			if (nPos != 0)
			{
				nWidth = (int)RT.Val(RT.SubStr(cRozmery, 1, nPos - 1));
				cRozmery = RT.SubStr(cRozmery, nPos + 1);
				nPos = Core.At(",", cRozmery);
				if (nPos != 0)
				{
					nHeight = (int)RT.Val(RT.SubStr(cRozmery, 1, nPos - 1));
					cRozmery = RT.SubStr(cRozmery, nPos + 1);
					nOkraj = (int)RT.Val(cRozmery);
				}
			}

			if (nWidth == 0 || nHeight == 0)
			{
				OZT("SaveQRCode Nesprávne rozmery", "Šírka:" + Core.AllTrim(RT.Str(nWidth)) + "\r\nVýška:" + Core.AllTrim(RT.Str(nHeight)) + "\r\nOkraj:" + Core.AllTrim(RT.Str(nOkraj)) + "\r\n");
				return "false";
			}
			oZXing = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.ZXingLib.CodeGenerator");
			cStr = (string)RT.Send(oZXing, "SaveQRCode", pRozhodnutie, nWidth, nHeight, nOkraj);
			return cStr;
		}

		#endregion

		[ClipperCallingConvention(new string[] { "psubor", "pselect", "pZobraz" })]
		public static __Usual SQLExportDoCSV(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual psubor = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pselect = nArgs < 2 ? __Usual._NIL : args[1];
			__Array StructName;
			__Array StructTyp;
			__Array aStruct;
			SQLSelect oZostava;
			string cStr;
			uint pocc;
			uint pocpol;

			StructName = new __Array(new __Usual[0]);
			StructTyp = new __Array(new __Usual[0]);
			cStr = "";

			// The query runs on the second connection, oSpojenie1; on failure the select text is
			// shown in the error box and nothing is written.
			oZostava = new SQLSelect(pselect, new __Usual(Global.Functions.oSpojenie1));
			oZostava.Execute();
			if (!(bool)ShowSelError_xide(false, false, new __Usual(oZostava)))
			{
				OZT("Chyba SQLExportDoCsv", pselect);
				return __Usual._NIL;
			}

			// Each DBStruct entry is an array whose element 0 is the field name and element 1 the
			// type letter. They are copied into two parallel arrays indexed alike.
			aStruct = (__Array)oZostava.DBStruct;
			foreach (__Usual aField in aStruct)
			{
				RT.AAdd(StructName, ((__Array)aField)[0]);   // DBS_NAME
			}
			foreach (__Usual aField in aStruct)
			{
				RT.AAdd(StructTyp, ((__Array)aField)[1]);    // DBS_TYPE
			}

			pocpol = RT.ALen(StructName);

			cStr = "";
			// Every name, the last one included, is followed by ";". For fields MENO and SUMA the
			// header is "MENO;SUMA;" then CRLF.
			for (pocc = 1; pocc <= pocpol; pocc++)
			{
				cStr = (string)(cStr + StructName[(int)pocc - 1] + ";");
			}
			cStr = cStr + "\r\n";

			while (!(bool)oZostava.EoF)
			{
				for (pocc = 1; pocc <= pocpol; pocc++)
				{
					// Only the letters C, N, D and L are written. Character values are trimmed,
					// numbers go through Str and are trimmed, dates through DToC and logicals
					// through LTOC.
					if (StructTyp[(int)pocc - 1] == "C")
					{
						cStr = cStr + Core.AllTrim((string)oZostava.FIELDGET(pocc)) + ";";
					}
					else if (StructTyp[(int)pocc - 1] == "N")
					{
						cStr = cStr + Core.AllTrim(RT.Str(oZostava.FIELDGET(pocc))) + ";";
					}
					else if (StructTyp[(int)pocc - 1] == "D")
					{
						cStr = cStr + RT.DToC((__Date)oZostava.FIELDGET(pocc)) + ";";
					}
					else if (StructTyp[(int)pocc - 1] == "L")
					{
						cStr = cStr + Core.LTOC((bool)oZostava.FIELDGET(pocc)) + ";";
					}
					else
					{
						// An unknown type only shows a box and adds nothing, so that row has one
						// column fewer than the header.
						OZT("Chyba", "Neznámy typ StructTyp[pocc]=" + StructTyp[(int)pocc - 1]);
					}
				}
				// Skip moves to the next row; without it EoF would never be reached.
				cStr = cStr + "\r\n";
				oZostava.Skip();
			}

			oZostava.Close();

			// ulozenie stringu do suboru
			Core.MemoWrit((string)(psubor + ".csv"), cStr);
			// The file written is psubor plus ".csv", and that full name is remembered as the last
			// report.
			Global.Functions.GPoslednaZostava = (string)(psubor + ".csv");
			ShellExecute(IntPtr.Zero, "open", (string)(psubor + ".csv"), null, null, 1);

			return __Usual._NIL;
		}

		#region SQLExportDoExcel

		/// <summary>
		/// pPoplatok is a report name used in the output path and, in the ElmeTia branch without a
		/// select, in the table name.
		/// </summary>
		[ClipperCallingConvention(new string[] { "pPoplatok", "pselect", "pZobraz" })]
		public static __Usual SQLExportDoExcel(params __Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			__Usual pPoplatok = nArgs < 1 ? __Usual._NIL : args[0];
			__Usual pselect = nArgs < 2 ? __Usual._NIL : args[1];
			__Usual pZobraz = nArgs < 3 ? __Usual._NIL : args[2];
			__Usual oExcel;
			string DocPath = "";
			string cStr = "";
			string oserver0 = "";
			string databaza = "";
			string cUser = "";
			string cHeslo = "";
			string cSelect = "";
			string cServerName = "";
			SQLSelect oZostava;

			// pZobraz decides at the end whether the file is passed to ShellExecute or a message
			// box is shown; NIL counts as false.
			if (RT.IsNil(pZobraz))
			{
				pZobraz = false;
			}

			// For ElmeTia the server and database are fixed values, and DocPath goes into an
			// "excel" subfolder with "Zostava" appended.
			if (RT.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
			{
				oserver0 = "dbserver.example";
				databaza = "municipality2011";
				cUser = "sa";
				cHeslo = "<password>";
				if (!RT.IsNil(pselect))
				{
					DocPath = (string)(Global.Functions.G_TalmelorVzor + "\\excel\\" + pPoplatok + "Zostava");
					cSelect = (string)pselect;
				}
				else
				{
					DocPath = (string)(Global.Functions.G_TalmelorVzor + "\\excel\\" + pPoplatok + "Zostava");
					// Without a select, the whole table named after the report is read. A "]" in
					// the name is doubled so it stays inside the bracketed name, e.g. "Psy" gives
					// "select * from [Psyzostava]".
					cSelect = "select * from [" + (((string)pPoplatok) ?? "").Replace("]", "]]") + "zostava]";
				}
			}
			else
			{
				// For Telderen and the default branch, DocPath and cSelect stay empty when no
				// select is given.
				if (RT.__StringEquals(Global.Functions.G_VERSION, "Telderen"))
				{
					oserver0 = Global.Functions.GServerName;
					databaza = Global.Functions.SQL_DATABAZA;
					cUser = "tzmeny";
					cHeslo = "<password>";
					if (!RT.IsNil(pselect))
					{
						DocPath = (string)(Global.Functions.G_TalmelorVzor + "\\" + pPoplatok);
						cSelect = (string)pselect;
					}
				}
				else
				{
					// An empty GServerName is replaced by the name the server reports through
					// @@servername on oSpojenie1.
					oserver0 = Global.Functions.GServerName;
					if (RT.Empty(oserver0))
					{
						oZostava = new SQLSelect("select @@servername as servername", new __Usual(Global.Functions.oSpojenie1));
						oZostava.Execute();
						if (!(bool)ShowSelError_xide(false, false, new __Usual(oZostava)))
						{
							OZT("Chyba pri synchronizácii dokladov", cStr);
							return __Usual._NIL;
						}
						cServerName = (string)oZostava.FIELDGET(ControlSymbols._servername);
						oZostava.Close();
						oserver0 = cServerName;
					}
					databaza = Global.Functions.SQL_DATABAZA;
					cUser = "tl";
					cHeslo = "<password>";
					if (!RT.IsNil(pselect))
					{
						DocPath = (string)(Global.Functions.G_TalmelorVzor + "\\" + pPoplatok);
						cSelect = (string)pselect;
					}
				}
			}

			// On this path the CSV export writes DocPath.csv on oSpojenie1, and the server and
			// credentials chosen above are not used. The old .xls and .csv files are erased first;
			// a failed erase is only reported.
			if (Global.Functions.GExcelCezCsv)
			{
				if (Core.File(DocPath + ".xls"))
				{
					if (!Core.FErase(DocPath + ".xls"))
					{
						OZT("SQLExportDoExcel", "Chyba FErase " + DocPath + ".xls");
					}
				}
				if (Core.File(DocPath + ".csv"))
				{
					if (!Core.FErase(DocPath + ".csv"))
					{
						OZT("SQLExportDoExcel", "Chyba FErase " + DocPath + ".csv");
					}
				}
				// DocPath is passed without an extension because SQLExportDoCSV appends ".csv"
				// itself.
				SQLExportDoCSV(DocPath, cSelect, false);
				if ((bool)pZobraz)
				{
					ShellExecute(IntPtr.Zero, "open", DocPath + ".xls", null, null, 1);
				}
				else
				{
					OZT("Zostava:" + DocPath, "Zostava v tvare XLS bola vytvorená");
				}
				return __Usual._NIL;
			}

			// When G_THINK is set it overrides the server, database and user chosen by version.
			// Being placed after the CSV return, it affects only the automation path.
			if (Global.Functions.G_THINK)
			{
				oserver0 = Global.Functions.GServerName;
				if (RT.Empty(oserver0))
				{
					oZostava = new SQLSelect("select @@servername as servername", new __Usual(Global.Functions.oSpojenie1));
					oZostava.Execute();
					if (!(bool)ShowSelError_xide(false, false, new __Usual(oZostava)))
					{
						OZT("Chyba pri synchronizácii dokladov", cStr);
						return __Usual._NIL;
					}
					cServerName = (string)oZostava.FIELDGET(ControlSymbols._servername);
					oZostava.Close();
					oserver0 = cServerName;
				}
				databaza = Global.Functions.SQL_DATABAZA;
				cUser = "sa";
				cHeslo = "<password>";
			}

			// The old .xls is deleted before the export object writes the new one.
			oExcel = RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "CreateObject", "vs2012lib.vsclass");

			if (Core.File(DocPath + ".xls"))
			{
				if (!Core.FErase(DocPath + ".xls"))
				{
					OZT("SQLExportDoExcel", "Chyba FErase " + DocPath + ".xls");
				}
			}

			// ElmeTia calls sqlExport_Excel and every other version calls sqlExport, each with the
			// same six arguments.
			if (RT.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
			{
				RT.Send(oExcel, "sqlExport_Excel", DocPath, cSelect, oserver0, databaza, cUser, cHeslo);
			}
			else
			{
				RT.Send(oExcel, "sqlExport", DocPath, cSelect, oserver0, databaza, cUser, cHeslo);
			}
			Global.Functions.GPoslednaZostava = DocPath + ".xls";   // the last report (TalmelorOkno btnOpakPoslednejZostavy)

			// The shown or announced file is DocPath.xls, matching the name stored in
			// GPoslednaZostava.
			if ((bool)pZobraz)
			{
				ShellExecute(IntPtr.Zero, "open", DocPath + ".xls", null, null, 1);
			}
			else
			{
				OZT("Zostava:" + DocPath, "Zostava v tvare EXCEL bola vytvorená");
			}
			return __Usual._NIL;
		}

		#endregion

		#region verzie

		/// <summary>
		/// The check itself is done by the automation object, and its reply is converted to a
		/// logical before it is returned.
		/// </summary>
		public static __Usual VersionCheck(string pModul, string pVerzia, string pCesta)
		{
			bool xRetVal;
			// A null path is sent as an empty string.
			if (pCesta == null)
			{
				pCesta = "";
			}
			xRetVal = (bool)RT.Send(new __Usual(Global.Functions.GOLEAutoObjectFenrevia), "VersionCheck", pModul, pVerzia, pCesta);
			return xRetVal;
		}

		/// <summary>
		/// Unlike VersionCheck, this one runs in process through the VersionCheck class.
		/// </summary>
		public static __Usual VersionCheck2(string pModul, string pVerzia, string pCesta)
		{
			if (pCesta == null)
			{
				pCesta = "";
			}
			else
			{
				// A given folder gets the package name appended: "upd" becomes "upd\DaPUpdate.zip"
				// on Windows, and "" becomes "DaPUpdate.zip". A null path stays "" with no file
				// name.
				pCesta = Path.Combine(pCesta, "DaPUpdate.zip");
			}
			ISSAMO.ProgramModules.Common.VersionCheck oVersionCheck = new ISSAMO.ProgramModules.Common.VersionCheck();
			return oVersionCheck.CheckVersion(pModul, pVerzia, pCesta);
		}

		#endregion
	}
}
