// Part 008 (Utilities): functions the parts call here that the first commit lacks, written from their callers.
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

namespace Utilities
{
	public static partial class Functions
	{
		// first column of the first row of "select pStlpec from pTabulka [where pPodmienka]" (NIL when no row or error)
		private static __Usual PrvaHodnota(__Usual pTabulka, __Usual pStlpec, __Usual pPodmienka)
		{
			string cSql = "select " + (string)pStlpec + " from " + (string)pTabulka;
			if (!RT.IsNil(pPodmienka) && !RT.Empty(pPodmienka))
				cSql += " where " + (string)pPodmienka;
			SQLSelect oSel = new SQLSelect(cSql, oSpojenie1);
			oSel.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSel))
				return __Usual._NIL;
			__Usual uHodn = __Usual._NIL;
			if (!(bool)oSel.EoF)
				uHodn = oSel.FIELDGET(1);
			oSel.Close();
			return uHodn;
		}

		[ClipperCallingConvention(new string[] { "pTabulka", "pStlpec", "pPodmienka" })]
		public static __Usual SelectValueNumeric(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual uHodn = PrvaHodnota(n > 0 ? x[0] : __Usual._NIL, n > 1 ? x[1] : __Usual._NIL, n > 2 ? x[2] : __Usual._NIL);
			if (RT.IsNil(uHodn))
				return 0;
			if (RT.IsString(uHodn))
				return RT.Val((string)uHodn);
			return uHodn;
		}

		[ClipperCallingConvention(new string[] { "pTabulka", "pStlpec", "pPodmienka" })]
		public static __Usual SelectValueString(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual uHodn = PrvaHodnota(n > 0 ? x[0] : __Usual._NIL, n > 1 ? x[1] : __Usual._NIL, n > 2 ? x[2] : __Usual._NIL);
			if (RT.IsNil(uHodn))
				return "";
			return Core.AllTrim(RT.AsString(uHodn));
		}

		// counterpart of rightJustify: cut to dlzka, pad on the right with znak
		[ClipperCallingConvention(new string[] { "pvalue", "dlzka", "znak" })]
		public static __Usual leftJustify(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual pvalue = n > 0 ? x[0] : __Usual._NIL;
			__Usual dlzka = n > 1 ? x[1] : __Usual._NIL;
			__Usual znak = n > 2 ? x[2] : __Usual._NIL;
			if (RT.IsNil(znak))
				znak = " ";
			string cText = RT.IsNil(pvalue) ? "" : RT.AsString(pvalue);
			if (RT.IsNil(dlzka))
				return cText;
			int nDlzka = (int)dlzka;
			if (cText.Length > nDlzka)
				cText = cText.Substring(0, nDlzka);
			return cText + Core.Replicate((string)znak, (uint)(nDlzka - cText.Length));
		}

		// number with a picture such as "9,999,999.99": width of the picture, "," between digits only, "*" on overflow
		[ClipperCallingConvention(new string[] { "pCislo", "pMaska" })]
		public static __Usual fTransform(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual pCislo = n > 0 ? x[0] : __Usual._NIL;
			string cMaska = n > 1 && !RT.IsNil(x[1]) ? (string)x[1] : "";
			double nCislo = RT.IsNil(pCislo) ? 0 : (RT.IsString(pCislo) ? (double)RT.Val((string)pCislo) : (double)pCislo);
			if (cMaska.Length == 0)
				return RT.AsString(pCislo);
			int nBodka = cMaska.IndexOf('.');
			int nDes = nBodka < 0 ? 0 : cMaska.Length - nBodka - 1;
			string cCele = nBodka < 0 ? cMaska : cMaska.Substring(0, nBodka);
			string cCislo = Math.Abs(Math.Round(nCislo, nDes, MidpointRounding.AwayFromZero)).ToString("F" + nDes, System.Globalization.CultureInfo.InvariantCulture);
			string cCifry = nDes > 0 ? cCislo.Substring(0, cCislo.Length - nDes - 1) : cCislo;
			string cVysl = nDes > 0 ? "." + cCislo.Substring(cCislo.Length - nDes) : "";
			if (cCifry == "0" && nDes > 0)
				cCifry = "";
			int j = cCifry.Length - 1;
			for (int i = cCele.Length - 1; i >= 0; i--)
			{
				char c = cCele[i];
				if (c == ',')
					cVysl = (j >= 0 ? "," : " ") + cVysl;
				else if (j >= 0)
					cVysl = cCifry[j--] + cVysl;
				else
					cVysl = (nDes > 0 && i == cCele.Length - 1 ? "0" : " ") + cVysl;
			}
			if (j >= 0 || (nCislo < 0 && cVysl[0] != ' '))
				return new string('*', cMaska.Length);
			if (nCislo < 0)
			{
				int k = 0;
				while (k + 1 < cVysl.Length && cVysl[k + 1] == ' ')
					k++;
				cVysl = cVysl.Substring(0, k) + "-" + cVysl.Substring(k + 1);
			}
			return cVysl;
		}

		// debug log of the program's DEBUG_x points: written when G_DEBUGWRITE names the point
		[ClipperCallingConvention(new string[] { "pUroven", "pDebug", "pMiesto", "ptxt1", "ptxt2" })]
		public static __Usual debugwrite(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual pDebug = n > 1 ? x[1] : __Usual._NIL;
			if (RT.Empty(G_DEBUGWRITE) || RT.IsNil(pDebug) || Core.At(Core.Upper((string)pDebug), Core.Upper(G_DEBUGWRITE)) == 0)
				return __Usual._NIL;
			ozttwrite(pDebug, 30, n > 2 ? RT.AsString(x[2]) : "", 50, n > 3 ? RT.AsString(x[3]) : "", 60, n > 4 ? RT.AsString(x[4]) : "", 60);
			return __Usual._NIL;
		}

		// trace of the batch runs in monitor mode (as StmtExec does): G_MONITOR1 writes the log, G_MONITOR shows it
		[ClipperCallingConvention(new string[] { "ptext", "pHodnota" })]
		public static __Usual MONITOR(params __Usual[] x)
		{
			if (!G_MONITOR && !G_MONITOR1)
				return __Usual._NIL;
			int n = x == null ? 0 : x.Length;
			string cText = (n > 0 ? RT.AsString(x[0]) : "") + (n > 1 && !RT.IsNil(x[1]) ? " " + RT.AsString(x[1]) : "");
			if (G_MONITOR1)
			{
				G_TEST_BUF += cText + "\r\n";
				ozttwrite(cText);
			}
			if (G_MONITOR && !(bool)OznamOtazka("Monitor", cText))
			{
				G_MONITOR = false;
				G_MONITOR1 = false;
			}
			return __Usual._NIL;
		}

		// re-query the window's server and stand on the record: recno, tmst ("EOF" = last), or rodcis/rodcis1
		[ClipperCallingConvention(new string[] { "GoToRecno", "TimeStamp", "pRodcis", "pRodcis1", "pHodnota", "oOkno" })]
		public static __Usual SP4_ReOpenPoplatokOkno(params __Usual[] x)
		{
			int n = x == null ? 0 : x.Length;
			__Usual GoToRecno = n > 0 ? x[0] : __Usual._NIL;
			__Usual TimeStamp = n > 1 ? x[1] : __Usual._NIL;
			__Usual pRodcis = n > 2 ? x[2] : __Usual._NIL;
			__Usual pRodcis1 = n > 3 ? x[3] : __Usual._NIL;
			__Usual oOkno = n > 5 ? x[5] : __Usual._NIL;
			if (RT.IsNil(oOkno))
				return __Usual._NIL;
			__Usual oServer = RT.IVarGet(oOkno, "Server");
			if (RT.IsNil(oServer))
				return __Usual._NIL;
			SQLSelect oSel = new SQLSelect(RT.IVarGet(oServer, "SQLString"), oSpojenie1);
			oSel.Execute();
			if (!(bool)ShowSelError_xide(false, false, oSel))
				return __Usual._NIL;
			if (!RT.IsNil(GoToRecno))
			{
				if ((int)GoToRecno > (int)oSel.RecCount)
					oSel.GoBottom();
				else
					oSel.GoTo(GoToRecno);
			}
			else if (!RT.IsNil(TimeStamp) && RT.Len(TimeStamp) != 0)
			{
				if (__Usual.__InexactEquals(TimeStamp, "EOF"))
					oSel.GoBottom();
				else
					while (!(bool)oSel.EoF && Core.AllTrim(RT.AsString(oSel.FIELDGET("TMST"))) != Core.AllTrim((string)TimeStamp))
						oSel.Skip();
			}
			else if (!RT.IsNil(pRodcis))
			{
				while (!(bool)oSel.EoF && !(RT.Val(RT.AsString(oSel.FIELDGET("RODCIS"))) == RT.Val(RT.AsString(pRodcis))
					&& (RT.IsNil(pRodcis1) || RT.Val(RT.AsString(oSel.FIELDGET("RODCIS1"))) == RT.Val(RT.AsString(pRodcis1)))))
					oSel.Skip();
			}
			if ((bool)oSel.EoF && !(bool)oSel.BoF)
				oSel.GoBottom();
			RT.Send(oOkno, "Use", oSel);
			return __Usual._NIL;
		}

		// euro amount cut down to whole cents (tax and fees are rounded down)
		[ClipperCallingConvention(new string[] { "pSuma" })]
		public static __Usual EuroOdsekni(params __Usual[] x)
		{
			double nSuma = x == null || x.Length == 0 || RT.IsNil(x[0]) ? 0 : (double)x[0];
			return (__Float)(Math.Sign(nSuma) * Math.Floor(Math.Abs(nSuma) * 100 + 1e-6) / 100);
		}

		[ClipperCallingConvention(new string[] { "pDan" })]
		public static __Usual DanOdsekni(params __Usual[] x)
		{
			return EuroOdsekni(x);
		}

		// the same in SQL: sum of a column cut down to cents
		[ClipperCallingConvention(new string[] { "pStlpec" })]
		public static __Usual SQLEuroOdsekni(params __Usual[] x)
		{
			string cStlpec = (string)x[0];
			return "floor(isnull(sum(" + cStlpec + "),0)*100)/100";
		}

		// dual display (SKK x euro rate): rounded to whole cents
		[ClipperCallingConvention(new string[] { "pSuma" })]
		public static __Usual ZaokrDualSk(params __Usual[] x)
		{
			double nSuma = x == null || x.Length == 0 || RT.IsNil(x[0]) ? 0 : (double)x[0];
			return (__Float)Math.Round(nSuma, 2, MidpointRounding.AwayFromZero);
		}

		private static string cPoslednyTmst = "";

		// new tmst from the server (convert(char(24),current_timestamp,113), as the inserts use); "" on failure
		[ClipperCallingConvention(new string[] { })]
		public static __Usual ZistiTimeStamp(params __Usual[] x)
		{
			for (int i = 0; i < 100; i++)
			{
				__Usual uTmst = PrvaHodnota("(select convert(char(24),current_timestamp,113) as tmst) t", "tmst", __Usual._NIL);
				if (RT.IsNil(uTmst))
				{
					OZT("Chyba ZistiTimeStamp", "convert(char(24),current_timestamp,113)");
					return "";
				}
				string cTmst = RT.AsString(uTmst);
				if (cTmst != cPoslednyTmst)
				{
					cPoslednyTmst = cTmst;
					return cTmst;
				}
				System.Threading.Thread.Sleep(2);
			}
			return "";
		}

		[ClipperCallingConvention(new string[] { })]
		public static __Usual ZistiServerTime(params __Usual[] x)
		{
			__Usual uCas = PrvaHodnota("(select convert(char(8),current_timestamp,108) as cas) t", "cas", __Usual._NIL);
			if (RT.IsNil(uCas))
			{
				OZT("Chyba ZistiServerTime", "convert(char(8),current_timestamp,108)");
				return "";
			}
			return RT.AsString(uCas);
		}

		// report parameter PAR_x into the user's KODY row, whose column VyberPristup reads at the next start
		[ClipperCallingConvention(new string[] { "pIndex", "pHodnota" })]
		public static __Usual WriteParamMem(params __Usual[] x)
		{
			int nIndex = (int)x[0];
			string cStlpec = nIndex == PAR_PRIAMY ? "priamy_zapis" : nIndex == PAR_GENRPT ? "genrpt" : nIndex == PAR_EURODUAL ? "euro"
				: nIndex == PAR_TYPVYMER ? "typvymeru" : nIndex == PAR_KONTROLA_PRENOSU ? "prenosnedopl" : "";
			if (cStlpec.Length > 0 && (bool)RT.Send(oShellOkno, "StmtExec", "update kody set " + cStlpec + "='" + ((bool)x[1] ? ".T." : ".F.") + "' where " + G_CCODE_podmienka))
				RT.Send(oShellOkno, "Commit");
			return __Usual._NIL;
		}

		// KS condition for the instalment tables: the 2013 tax joins the KS of its objects
		[ClipperCallingConvention(new string[] { })]
		public static __Usual KSPodmienkaPoc(params __Usual[] x)
		{
			if (G_DANZNEHN && RT.Val(G_ROK) >= 2013 && !RT.Empty(G_KSUHRADYDZN2013))
				return "rtrim(ks) in " + G_KSUHRADYDZN2013;
			return G_KSPodmienka;
		}

		// the surname falls into ABC group n: aRozdelenieABC[n] = {from, to, from2, to2}, compared on the first three
		// letters as btnRozdelenieABC_2022 checks the register (left(priezvisko,3) between from and to)
		[ClipperCallingConvention(new string[] { "pPriezvisko", "pSkupina", "pVolane" })]
		public static bool Podmienka_Pom_ind(params __Usual[] x)
		{
			string cPriezvisko = Core.Upper(Core.AllTrim(RT.AsString(x[0])));
			string cLeft3 = cPriezvisko.Length > 3 ? cPriezvisko.Substring(0, 3) : cPriezvisko;
			int nSkupina = (int)x[1];
			if (RT.IsNil(aRozdelenieABC) || (int)RT.ALen(aRozdelenieABC) < nSkupina)
				return false;
			IIndexer aSkupina = (IIndexer)aRozdelenieABC[nSkupina - 1];
			for (int i = 0; i < 4; i += 2)
			{
				string cOd = Core.Upper(Core.AllTrim(RT.AsString(aSkupina[i])));
				string cDo = Core.Upper(Core.AllTrim(RT.AsString(aSkupina[i + 1])));
				if (cOd.Length == 0 && cDo.Length == 0)
					continue;
				if (string.CompareOrdinal(cLeft3, cOd) >= 0 && string.CompareOrdinal(cLeft3, cDo) <= 0)
					return true;
			}
			return false;
		}

		// a sub-table window of the register (reopened by its owner's ReopenOkno): the table name, else ""
		[ClipperCallingConvention(new string[] { "pCaption" })]
		public static __Usual JePomocna(params __Usual[] x)
		{
			string cCaption = Core.Lower(Core.AllTrim(RT.AsString(x[0]))).Replace("[", " ").Replace("]", " ").Trim();
			foreach (string cTab in new string[] { G_DBBYT, G_DBSTAVBY, G_DBPOZEMKY, G_DBPES, G_DBAUTPRED, G_DBAUTNEVYH })
				if (!string.IsNullOrEmpty(cTab) && cCaption.StartsWith(Core.Lower(Core.AllTrim(cTab))))
					return Core.AllTrim(cTab);
			return cCaption.Contains("pomocn") ? cCaption : "";
		}

		// Hľadaj: condition on the window's field (the browse's current column, in the form view the field under the cursor,
		// as the windows' Suma takes it) through HladajOkno, then the first row that meets it
		[ClipperCallingConvention(new string[] { "oOkno", "oServer" })]
		public static __Usual _Hladaj(params __Usual[] x)
		{
			__Usual oOkno = x[0];
			__Usual oServer = x.Length > 1 && !RT.IsNil(x[1]) ? x[1] : RT.IVarGet(oOkno, "Server");
			PodmMeno = Core.AllTrim(RT.AsString((__Symbol)RT.IVarGet(oOkno, "CurrentView") == FieldSymbols._formview ? (__Usual)pFokusMenoDBFPrem
				: RT.IVarGet(RT.IVarGet(RT.IVarGet(oOkno, "Browser"), "CurrentColumn"), "Name")));
			if (PodmMeno.Length == 0 || RT.IsNil(RT.Send(oServer, "FIELDInfo", 2, PodmMeno)))
			{
				OZT("Nenastavená položka hľadania", "Nastav kurzor na položku, podľa ktorej chceš hľadať!");
				return __Usual._NIL;
			}
			SG_TYPE = (string)RT.Send(oServer, "FIELDInfo", 2, PodmMeno);
			SG_LEN = (uint)RT.Send(oServer, "FIELDInfo", 3, PodmMeno);
			__Usual uHodnota = RT.Send(oServer, "FIELDGET", PodmMeno);
			PodmHladaj = PodmMeno;
			HladajBUTTON = "ESC";
			HladajOkno oHladaj = new HladajOkno(RT.IVarGet(oOkno, "Owner"));
			oHladaj.SetText(RT.IsNil(uHodnota) ? "" : RT.AsString(uHodnota));
			oHladaj.Show();
			if (HladajBUTTON == "BAD")
			{
				OZT("Hľadaj", "Chybne zadaná hodnota: " + PodmHladaj);
				return __Usual._NIL;
			}
			if (HladajBUTTON != "")
				return __Usual._NIL;
			RT.Send(oServer, "GoTop");
			RT.MAssign(PodmMeno, RT.Send(oServer, "FIELDGET", PodmMeno));
			if ((bool)RT.Evaluate(PodmHladaj))		// the first row meets it (_Pokračuj looks from the next row on)
				return __Usual._NIL;
			return _Pokračuj(oOkno);
		}

		// Index: sort order of the window on its field (as _Hladaj) through IndexOkno; true when the window must be re-opened
		// in the new order; the window is ended, as _Filter ends it
		[ClipperCallingConvention(new string[] { "pCaption", "oOkno" })]
		public static __Usual F_Index(params __Usual[] x)
		{
			__Usual oOkno = x[1];
			string cStlpec = Core.AllTrim(RT.AsString((__Symbol)RT.IVarGet(oOkno, "CurrentView") == FieldSymbols._formview ? (__Usual)pFokusMenoDBFPrem
				: RT.IVarGet(RT.IVarGet(RT.IVarGet(oOkno, "Browser"), "CurrentColumn"), "Name")));
			if (cStlpec.Length > 0)
				PodmTried = cStlpec;
			IndexBUTTON = "ESC";
			IndexOkno oIndex = new IndexOkno(RT.IVarGet(oOkno, "Owner"));
			oIndex.SetText();
			oIndex.Show();
			if (IndexBUTTON == "ESC")
				return false;
			if (PodmTried == "_Zrus_index")
				PodmTried = "";
			if (Core.Upper(RT.AsString(x[0])).StartsWith("[CELK"))		// WinVymer's select and caption read its own order
				SQL_VYMERORDER = PodmTried;
			else
				SQL_BYORDER = PodmTried;
			RT.Send(oOkno, "EndWindow", true);
			if (__Usual.__InexactEquals(x[0], "[Žurnál práce]"))		// the journals again through the register, as _Filter
				RT.Send(oEvidOkno, "Rôzne_Žurnál_práce");
			else if (__Usual.__InexactEquals(x[0], "[Žurnál adries]"))
				RT.Send(oEvidOkno, "Rôzne_Žurnál_adries");
			else
				return true;
			return false;
		}

		// Návrat: close the browse window and return to the register as WinVymer._Návrat does: the fee the register's
		// button opened is no longer the open one (OtvorButtonOkno: "Poplatok je už otvorený"), the taxpayer's sums are
		// read again (NastavPrav) and the focus goes back to its field; the window's order and filter end with it, as in
		// W_SplatkovyKalendar._Návrat
		[ClipperCallingConvention(new string[] { "pPocet", "oOkno" })]
		public static __Usual F_Návrat(params __Usual[] x)
		{
			SQL_BYORDER = "";
			UnicavoFilter = "";
			RT.Send(x[1], "EndWindow", true);
			if (oEvidOknoBr != null && !oEvidOknoBr.IsDestroyed)
			{
				FORMATNAME = "EVIDPOPL";
				RT.Send(oEvidOknoBr, "NastavPrav");
				RT.Send(oEvidOkno, "NastavFocus", G_FOCUS_EVIDPOPL);
			}
			return __Usual._NIL;
		}

		// date of birth "dd.mm.yyyy" from the birth number: the program's Narodeny of part 001
		[ClipperCallingConvention(new string[] { "pRC" })]
		public static __Usual UDatumNarodeniazRC(params __Usual[] x)
		{
			return PropertyTax.Exe.Functions.Narodeny(x);
		}

		// the empty init procedure of Module1
		public static void NoOperation()
		{
		}

		// show a text in Write: the text goes to G_TEMP_TXT\notepad.txt, which FileOpen opens
		[ClipperCallingConvention(new string[] { "pText" })]
		public static __Usual ZobrazCezWrite(params __Usual[] x)
		{
			string cSubor = G_TEMP_TXT + "\\notepad.txt";
			Core.MemoWrit(cSubor, RT.AsString(x[0]));
			FileOpen(cSubor);
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { "pSekundy" })]
		public static __Usual MyWait(params __Usual[] x)
		{
			System.Threading.Thread.Sleep((int)((double)x[0] * 1000));
			return __Usual._NIL;
		}

		// recalculation by the database triggers off (false: the program recalculates) / back to the setting "trigger" (true)
		[ClipperCallingConvention(new string[] { "pZapni" })]
		public static __Usual SetTrigger(params __Usual[] x)
		{
			G_Trigger = (bool)x[0] && G_TriggerSAMO;
			return __Usual._NIL;
		}

		// holiday: the date (DToC form) is in table sviatky (column sviatok, as 009 reads it)
		[ClipperCallingConvention(new string[] { "pDatum" })]
		public static __Usual JeSviatok(params __Usual[] x)
		{
			return (int)SelectPocet("sviatky", "rtrim(sviatok)='" + Core.AllTrim(RT.AsString(x[0])) + "'") > 0;
		}
	}
}
