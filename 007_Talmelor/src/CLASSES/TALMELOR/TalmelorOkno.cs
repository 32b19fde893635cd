/*
 * Builds report outputs from the columns of the owner window's browser, and opens documents chosen
 * in a DMS_METADATA window. CreateZostavaNaplnArray walks the browser columns once and fills five
 * parallel arrays: column object, name, type, width and decimals. CreateVzorAutZostava turns these
 * arrays into a text template saved as autzostava.rp2. CreateZostavaExcel turns the names into a
 * SELECT that is exported to Excel. ZobrazDokumentZPosty shows a filtered DMS_METADATA window and
 * acts on the ID or status code it leaves in E_RETURN.
 */
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Util = Utilities.Functions;
using Glob = Global.Functions;

public partial class TalmelorOkno : VO.DataWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "pTalmelorVzor", "pPodmDoklady", "pPohlad" })]
	public virtual __Usual ZobrazDokumentZPosty(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual pPodmDoklady = argCount < 2 ? __Usual._NIL : args[1];
		__Usual pPohlad = argCount < 3 ? __Usual._NIL : args[2];
		string subor = "";
		try
		{
			// The condition gets a "T" prefix when pPohlad is false. It also gets "T" when pPohlad
			// and zapdodokl are both true and the sub-form server's T_DOKLAD compares inexactly
			// equal to ".T.". Every other case gets "F".
			bool lTypT = (__Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(oSFSub_Form3.Server), "T_DOKLAD"), ".T.") && (bool)pPohlad && (bool)zapdodokl) || !(bool)pPohlad;
			if (lTypT)
			{
				pPodmDoklady = (__Usual)"T" + pPodmDoklady;
			}
			else
			{
				pPodmDoklady = (__Usual)"F" + pPodmDoklady;
			}

			object oSharedDokumenty;
			if (!RT.Empty(Glob.G_TalmelorDMS))
			{
				// In DMS mode the filter is narrowed further. For example, an incoming "x" that
				// got the "T" prefix becomes "Tx and kodobalka>0" before the window is built.
				pPodmDoklady = pPodmDoklady + (__Usual)" and kodobalka>0";
				oSharedDokumenty = new DMS_METADATA(new __Usual((object)Glob.oShellOkno), __Usual._NIL, __Usual._NIL, pPodmDoklady);
				RT.Send(new __Usual(oSharedDokumenty), "show");
				// E_RETURN is read after show returns. A value of -3 or an empty value ends with
				// the string "pokračuj", -1 gives "true" and -2 gives "false". Any other value is
				// taken as a DMS_METADATA ID. The results are strings, not logicals.
				if (__Usual.__InexactEquals(RT.IVarGet(oSharedDokumenty, "E_RETURN"), -3) || RT.Empty(RT.IVarGet(oSharedDokumenty, "E_RETURN")))
				{
					return "pokračuj";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(oSharedDokumenty, "E_RETURN"), -1) || RT.Empty(RT.IVarGet(oSharedDokumenty, "E_RETURN")))
				{
					return "true";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(oSharedDokumenty, "E_RETURN"), -2))
				{
					return "false";
				}
				else
				{
					// With GDMSCezSQL set, the ID is handed to WS_OtvorDMS. Otherwise the file
					// path is looked up and the file is opened in Word.
					if (Glob.GDMSCezSQL)
					{
						Util.WS_OtvorDMS(RT.IVarGet(oSharedDokumenty, "E_RETURN"));
						return "true";
					}
					else
					{
						// The path is cesta_fs and subor_fs joined with a backslash, read from the
						// DMS_METADATA table in the SQL_UCTZDROJ database. For example, an
						// E_RETURN of 42 gives the filter "ID=42".
						subor = (string)Util.SelectValueString(Glob.SQL_UCTZDROJ + ".dbo.DMS_METADATA", "cesta_fs+'\\'+subor_fs as subor_fs", "ID=" + Core.AllTrim(RT.Str(RT.IVarGet(oSharedDokumenty, "E_RETURN"))));
						if (Core.File(subor))
						{
							TALMELOR.Functions.RunWord(__Usual._NIL, subor, "TalmelorDzN", false);
							return "true";
						}
						else
						{
							Util.OZT("Chyba", "Dokument " + subor + " neexistuje");
							return "true";
						}
					}
				}
			}
			else
			{
				oSharedDokumenty = new DMS_METADATA(new __Usual((object)Glob.oShellOkno), __Usual._NIL, __Usual._NIL, pPodmDoklady);
				RT.Send(new __Usual(oSharedDokumenty), "show");
				// Without DMS mode there is no -3 branch and no kodobalka filter. The rest matches
				// the branch above.
				if (__Usual.__InexactEquals(RT.IVarGet(oSharedDokumenty, "E_RETURN"), -1) || RT.Empty(RT.IVarGet(oSharedDokumenty, "E_RETURN")))
				{
					return "true";
				}
				else if (__Usual.__InexactEquals(RT.IVarGet(oSharedDokumenty, "E_RETURN"), -2))
				{
					return "false";
				}
				else
				{
					if (Glob.GDMSCezSQL)
					{
						Util.WS_OtvorDMS(RT.IVarGet(oSharedDokumenty, "E_RETURN"));
						return "true";
					}
					else
					{
						subor = (string)Util.SelectValueString(Glob.SQL_UCTZDROJ + ".dbo.DMS_METADATA", "cesta_fs+'\\'+subor_fs as subor_fs", "ID=" + Core.AllTrim(RT.Str(RT.IVarGet(oSharedDokumenty, "E_RETURN"))));
						if (Core.File(subor))
						{
							TALMELOR.Functions.RunWord(__Usual._NIL, subor, "TalmelorDzN", false);
							return "true";
						}
						else
						{
							Util.OZT("Chyba", "Dokument " + subor + " neexistuje");
							return "true";
						}
					}
				}
			}
		}
		finally
		{
			// Writing pPodmDoklady back into args[1] lets a caller that passed the condition by
			// reference see the prefixed (and possibly extended) filter. The finally block makes
			// this happen on every return path.
			if (argCount >= 2)
			{
				args[1] = pPodmDoklady;
			}
		}
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateVzorAutZostava(params __Usual[] args)
	{
		__Array aColumn = new __Array(new __Usual[0]);
		__Array aName = new __Array(new __Usual[0]);
		__Array aType = new __Array(new __Usual[0]);
		__Array aLen = new __Array(new __Usual[0]);
		__Array aDec = new __Array(new __Usual[0]);
		string cCol;
		string cNum;
		uint nLen;
		// The template starts with the server name in brackets on its own line. Next comes a
		// header line where each column name is padded to its width from aLen and followed by a
		// space.
		string pCelkem = (string)((__Usual)"[" + RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "name") + (__Usual)"]" + (__Usual)"\r\n");
		CreateZostavaNaplnArray("Zostava", aColumn, aName, aType, aLen, aDec);
		for (int i = 1; i <= RT.Len(aColumn); i++)
		{
			cCol = (string)aName[i - 1];
			nLen = (uint)aLen[i - 1];
			// The columns RODCIS2, RODCIS1 and RODCIS get the headings VS2, VS1 and VS. All other
			// columns keep their own names.
			if (RT.__StringEquals(cCol, "RODCIS2"))
			{
				pCelkem = (string)((__Usual)pCelkem + (Util.leftJustify("VS2", nLen) + (__Usual)" "));
			}
			else if (RT.__StringEquals(cCol, "RODCIS1"))
			{
				pCelkem = (string)((__Usual)pCelkem + (Util.leftJustify("VS1", nLen) + (__Usual)" "));
			}
			else if (RT.__StringEquals(cCol, "RODCIS"))
			{
				pCelkem = (string)((__Usual)pCelkem + (Util.leftJustify("VS", nLen) + (__Usual)" "));
			}
			else
			{
				pCelkem = (string)((__Usual)pCelkem + (Util.leftJustify(cCol, nLen) + (__Usual)" "));
			}
		}
		pCelkem += "\r\n>>";
		for (int i = 1; i <= RT.Len(aColumn); i++)
		{
			cNum = Core.AllTrim(RT.Str(i));
			nLen = (uint)aLen[i - 1];
			// Each placeholder is "{", the 1-based column number, nLen-2 dots and "}". For
			// example, column 3 with width 5 gives "{3...}". The checked subtraction throws if
			// nLen is below 2. The "Zostava" minimum widths set in CreateZostavaNaplnArray keep
			// nLen at 3 or more.
			pCelkem += "{" + cNum + Core.Replicate(".", checked(nLen - 2u)) + "}";
		}
		pCelkem += "\r\n<<\r\n";
		pCelkem += "$$$\r\n";
		// Columns are fetched again from the browser by index. This relies on the browser order
		// matching the arrays filled above.
		for (int i = 1; i <= RT.Len(aColumn); i++)
		{
			cNum = Core.AllTrim(RT.Str(i));
			VO.DataColumn oGetu = (VO.DataColumn)__Usual.ToObject(RT.Send(RT.IVarGet(OwnerWindow, "browser"), "getcolumn", i));
			string cName = (string)oGetu.Name;
			// This width comes from the FieldSpec length, not from aLen. So the numeric picture
			// follows the declared field size rather than the measured data width.
			nLen = (uint)RT.IVarGet(__Usual.ToObject(oGetu.FieldSpec), "length");
			__Usual nType = RT.IVarGet(__Usual.ToObject(oGetu.FieldSpec), "UsualType");
			if (__Usual.__InexactEquals(nType, (int)__UsualType.String))
			{
				pCelkem += "[" + cNum + "]=%%VykonajPro(FieldGetTrim," + cName + ");";
				pCelkem += "\r\n";
			}
			else
			{
				pCelkem += "[" + cNum + "]=%%VykonajPro(FieldGet," + cName + ");";
				uint nDec = (uint)aDec[i - 1];
				if (nDec != 0u)
				{
					// The integer part of the picture is the length minus the decimals minus one
					// for the point. For example, length 10 with 2 decimals gives "@E 9999999.99".
					// The checked arithmetic throws if the length is less than the decimals plus
					// one.
					pCelkem += "[P" + cNum + "]=@E " + Core.Replicate("9", checked(nLen - nDec - 1u)) + "." + Core.Replicate("9", nDec) + ";\r\n";
				}
				else
				{
					pCelkem += "[P" + cNum + "]=@E " + Core.Replicate("9", nLen) + ";\r\n";
				}
			}
		}
		// The template always overwrites autzostava.rp2 in the G_TalmelorVzor folder.
		Core.MemoWrit(Glob.G_TalmelorVzor + "\\autzostava.rp2", pCelkem);
		return new __Usual((object)this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual CreateZostavaExcel(params __Usual[] args)
	{
		__Array aColumn = new __Array(new __Usual[0]);
		__Array aName = new __Array(new __Usual[0]);
		__Array aType = new __Array(new __Usual[0]);
		__Array aLen = new __Array(new __Usual[0]);
		__Array aDec = new __Array(new __Usual[0]);
		string cText;
		string cSelectPovodny = Core.Lower((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "SQLString"));
		string cTable = Core.Lower((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "name"));
		if ((__Symbol)RT.IVarGet(OwnerWindow, "CurrentView") == ControlSymbols._formview)
		{
			RT.Send(new __Usual(OwnerWindow), "ViewAs", ControlSymbols._browseview);
		}
		CreateZostavaNaplnArray("Excel", aColumn, aName, aType, aLen, aDec);
		string cSelect = "select ";
		for (int i = 1; i <= RT.Len(aColumn); i++)
		{
			cText = (string)aName[i - 1];
			cSelect += cText;
			if (i < RT.Len(aColumn))
			{
				cSelect += ",";
			}
		}
		// The new column list is joined to the original statement from its first "from" onward.
		// This keeps the original tables and conditions and replaces only the selected columns.
		cSelect = cSelect + " " + RT.SubStr(cSelectPovodny, Core.At("from", cSelectPovodny));
		cTable = RT.StrTran(cTable, "dbo.", "");
		// For one specific G_VERSION value, a statement that mentions zmluvybyt or zmluvypoz is
		// lowercased as a whole. Every "druh" in it, including any in the conditions, is replaced
		// with "druh as meno".
		if (RT.__StringEquals(Glob.G_VERSION, "Staré Mesto"))
		{
			if (Core.At("zmluvybyt", Core.Lower(cSelect)) > 0u || Core.At("zmluvypoz", Core.Lower(cSelect)) != 0u)
			{
				cSelect = RT.StrTran(Core.Lower(cSelect), "druh", "druh as meno");
			}
		}
		Util.SQLExportDoExcel(cTable, cSelect, true);
		return new __Usual((object)this);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "pdruh", "aColumn", "aName", "aType", "aLen", "aDecimals" })]
	public virtual __Usual CreateZostavaNaplnArray(params __Usual[] args)
	{
		int argCount = args == null ? 0 : args.Length;
		__Usual pdruh = argCount < 1 ? __Usual._NIL : args[0];
		__Usual aColumn = argCount < 2 ? __Usual._NIL : args[1];
		__Usual aName = argCount < 3 ? __Usual._NIL : args[2];
		__Usual aType = argCount < 4 ? __Usual._NIL : args[3];
		__Usual aLen = argCount < 5 ? __Usual._NIL : args[4];
		__Usual aDecimals = argCount < 6 ? __Usual._NIL : args[5];
		int L;
		string U;
		__Usual T;
		string cText2 = "";
		string cSelect = Core.Lower((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "SQLString"));
		string cTable = Core.Lower((string)RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "name"));
		// Columns are read from the browser, so a form view is switched to browse view first.
		if ((__Symbol)RT.IVarGet(OwnerWindow, "CurrentView") == ControlSymbols._formview)
		{
			RT.Send(new __Usual(OwnerWindow), "ViewAs", ControlSymbols._browseview);
		}
		// Every array gets exactly one entry per browser column, in browser order. Entries are
		// appended, so the caller must pass empty arrays to keep the 1-based indexes aligned with
		// the column numbers.
		for (int I = 1; (__Usual)I <= RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "browser")), "columncount"); I++)
		{
			VO.DataColumn oGetu = (VO.DataColumn)__Usual.ToObject(RT.Send(RT.IVarGet(OwnerWindow, "browser"), "getcolumn", I));
			RT.AAdd((__Array)aColumn, new __Usual((object)oGetu));
			U = (string)oGetu.Name;
			RT.AAdd((__Array)aName, U);
			T = RT.IVarGet(__Usual.ToObject(oGetu.FieldSpec), "UsualType");
			RT.AAdd((__Array)aType, T);
			if (__Usual.__InexactEquals(T, (int)__UsualType.String))
			{
				// The width of a string column is the longest value actually stored, found with
				// Max(len(column)) on the server table. The row filter depends on which fragment
				// the table name contains. Matches are checked in this order: nedopl, doklad,
				// pokut or urok1 first, then uhrady, then evidpopl.
				if (Core.At("nedopl", cTable) > 0u || Core.At("doklad", cTable) > 0u || Core.At("pokut", cTable) > 0u || Core.At("urok1", cTable) != 0u)
				{
					cText2 = (string)((__Usual)("a_rok='" + Glob.G_ROK + "' and ks='") + Glob.G_INDKS[0] + (__Usual)"'");
				}
				else if (Core.At("uhrady", cTable) != 0u)
				{
					if (Glob.G_DANZNEHN)
					{
						cText2 = "kspopl in ('02','31','23','24')";
					}
					else
					{
						cText2 = (string)((__Usual)"kspopl='" + Glob.G_INDKS[0] + (__Usual)"'");
					}
				}
				else if (Core.At("evidpopl", cTable) != 0u)
				{
					cText2 = (string)((__Usual)("rodcis in (select rodcis from " + Glob.G_DBESKRATKA + " where ks='") + Glob.G_INDKS[0] + (__Usual)"')");
				}
				else
				{
					// Any other table falls back to the filter that the shell window's ZistiWhere
					// derives from the current SQL string.
					cText2 = (string)RT.Send(new __Usual((object)Glob.oShellOkno), "ZistiWhere", cSelect);
				}
				// An empty filter means the maximum is taken over the whole table.
				if (RT.Empty(cText2))
				{
					L = (int)Util.SelectValueNumeric(RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "name"), (__Usual)"Max(len(" + ((__Array)aName)[I - 1] + (__Usual)")) as maxlen");
				}
				else
				{
					L = (int)Util.SelectValueNumeric(RT.IVarGet(__Usual.ToObject(RT.IVarGet(OwnerWindow, "server")), "name"), (__Usual)"Max(len(" + ((__Array)aName)[I - 1] + (__Usual)")) as maxlen", cText2);
				}
			}
			else if (__Usual.__InexactEquals(T, (int)__UsualType.Date))
			{
				// Date columns get a fixed width of 10 characters.
				L = 10;
			}
			else
			{
				L = (int)RT.IVarGet(__Usual.ToObject(oGetu.FieldSpec), "length");
			}
			// Only for "Zostava" is a minimum width enforced: 3 for columns 1 to 9 and 4 from
			// column 10 on. This keeps the placeholder dot count in CreateVzorAutZostava at one or
			// more.
			if (__Usual.__InexactEquals(pdruh, "Zostava"))
			{
				if (I <= 9)
				{
					if (L < 3)
					{
						L = 3;
					}
				}
				if (I > 9)
				{
					if (L < 4)
					{
						L = 4;
					}
				}
			}
			RT.AAdd((__Array)aLen, L);
			// The decimals always come from the FieldSpec, whatever the column type.
			int nDec = (int)RT.IVarGet(__Usual.ToObject(oGetu.FieldSpec), "decimals");
			RT.AAdd((__Array)aDecimals, nDec);
		}
		return new __Usual((object)this);
	}
}
