// Part 007 (TALMELOR): members the first commit's code calls but nobody defines.
// Written from their callers; hosts (Word, notepad) go through the stand-ins that write to <drives>/out/.
using System;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{

		// the delegate and cache types the converter put inside Functions (Functions.EvalMakro.cs)
		public delegate TResult Callback<T1, TResult>(T1 p0);
		public sealed class CallbackCache
		{
			public static readonly CallbackCache Instance = new CallbackCache();
			public static Callback<__Usual, __Usual> ValidationRule10, ValidationRule11;
			public __Usual ReportError10(__Usual oError) => MyError(oError);
			public __Usual ReportError11(__Usual oError) => MyError(oError);
		}

		/// <summary>The error block handler {|inf_err|MYERROR(inf_err)}: notes the error (ErrGenCode) and shows it.</summary>
		public static __Usual MyError(params __Usual[] x)
		{
			__Usual oError = Arg(x, 0);
			ErrGenCode = 1;
			object o = __Usual.ToObject(oError);
			string cText = o is Exception e ? e.Message : AsString(oError);
			Util.debugwrite(__Usual._NIL, "DEBUG_TLAČ", G_TALMELOR_MIESTO, "MyError", cText);
			Util.OZT("Chyba vo výraze", cText);
			return false;
		}

		/// <summary>Print dispatcher: opens (pMakro "write", notepad/write programs) or prints a document. The Word/DMS
		/// path goes to RunWordSQL_posta (registry, the mass-print macro; pAutoTalmelor: print) or RunWordSQL_IbaDMS; else the
		/// file goes to the printer host.</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pTalmelorProgram", "pTalmelorVzor", "pMakro", "pAutoTalmelor", "pPocKopii", "pEmail", "pKoniec", "pPocetViet", "pTmstDoklad" })]
		public static __Usual RunWord(params __Usual[] x)
		{
			string cProgram = IsString(Arg(x, 0)) ? AllTrim((string)Arg(x, 0)) : "";
			string cSubor = IsString(Arg(x, 1)) ? (string)Arg(x, 1) : "";
			string cMakro = IsString(Arg(x, 2)) ? (string)Arg(x, 2) : "";
			GPoslednyRunWord = cSubor;
			if (Empty(cSubor))
				return false;
			if (!File(cSubor))
			{
				Util.OZT("Súbor neexistuje", cSubor);
				return false;
			}
			bool lPis = Lower(cMakro) == "write" || At("notepad", Lower(cProgram)) != 0 || At("write", Lower(cProgram)) != 0;
			if (!lPis && (Lower(cMakro) == "talmelordzn" || At(".doc", Lower(cSubor)) != 0))
			{
				if (G_POSTA && !GBezZapisuDoPosty && Left(cMakro, 16) == "TalmelorHromadna")
					return RunWordSQL_posta(x);
				if (GDMSCezSQL)
					return RunWordSQL_IbaDMS(x);
			}
			string cSloveso = At("/p", Lower(cProgram)) != 0 || (!lPis && Lower(cMakro) != "talmelordzn") ? "print" : "open";
			int nKopii = IsNumeric(Arg(x, 4)) ? (int)Arg(x, 4) : 1;
			for (int i = 1; i <= Math.Max(nKopii, 1); i++)
				VOWin32APILibrary.Functions.ShellExecute(null, new __Psz(cSloveso), new __Psz(cSubor), IntPtr.Zero, IntPtr.Zero, 1);
			return true;
		}

		/// <summary>The 2013+ DzN form of the status report: StavovaZostava branches on G_ROK/G_DANZNEHN itself.</summary>
		public static __Usual StavovaZostavaDzn2013(params __Usual[] x) => StavovaZostava(x);

		/// <summary>Step 6 ("predpis") of the totals as of a date (StavovaZostava "celkový výmer"; pdatumdo, pindks, psumarnazostava,
		/// pDruh, pIbaNenulove as StavovaZostavaCelkovyVymer3478 takes them): the report's tax payments (auhrRodcisDo, up to its
		/// date) on a rodcis1 with no instalment row of the year, which the instalment step does not count, one row each as that
		/// step writes an instalment without its document.</summary>
		public static __Usual StavovaZostavaCelkovyVymer6(params __Usual[] x)
		{
			var aBezSplatky = new System.Collections.Generic.Dictionary<string, __Array>();
			foreach (__Array a in auhrRodcisDo ?? new __Array())
			{
				string cKs = AllTrim(AsString(a[5])), cKluc = Str(a[0]) + Str(a[1]) + cKs;
				if (Array.IndexOf(new[] { "3", "4", "7", "8", "9" }, AllTrim(AsString(a[2]))) >= 0)
					continue;
				if (!aBezSplatky.ContainsKey(cKluc))
					aBezSplatky[cKluc] = (int)Util.SelectPocet("splatky", G_RokPodmienka + " and rodcis=" + AllTrim(Str(a[0])) + " and pov_rodcis=" + AllTrim(Str(a[1]))
						+ " and ks='" + StrTran(cKs, "'", "''") + "'") != 0 ? null : new __Array(new __Usual[] { a[0], a[1], (__Float)0 });
				if (aBezSplatky[cKluc] != null)
					aBezSplatky[cKluc][2] = aBezSplatky[cKluc][2] + a[3];
			}
			foreach (__Array r in aBezSplatky.Values)
				if (r != null)
					StavovaZostavaNaplnZostatky(Arg(x, 4), Arg(x, 2), 5, ".splátka", "neex.dokl.", "6", r[0], r[1], -r[2], -r[2], 0, 0, 0, 0, r[2], r[2], 0, "StavovaZostavaCelkovyVymer6");
			return true;
		}

		public static __Usual StavovaZostavaDovpredpisCelkovyVymer(params __Usual[] x) =>
			StavovaZostavaDovPredpis(Arg(x, 0), Arg(x, 1), Arg(x, 2), Arg(x, 3), false, false, __Usual._NIL, Arg(x, 4));

		/// <summary>Sum of the payments of a taxpayer (rodcis, pov_rodcis) for a kind among the payments the status report
		/// read up to its own date (auhrRodcisDo {rodcis, rodcis1, druh, suma, datuhr, kspopl}), by the payment's druh as
		/// StavovaZostava picks them: "dovpredpis" 3, "urok1" 4, "urokzomeskania" 7, "pokuta" 8, "nedoplatok" 9; "splatka"/"predpis" the rest.</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "prodcis", "prodcis1", "pKlic" })]
		public static __Usual PripocitajUhradyDo(params __Usual[] x)
		{
			if (x != null && x.Length == 1 && IsArray(x[0]))
				x = ((__Array)x[0]).ToArray();
			string cKs = IsString(Arg(x, 3)) ? AllTrim((string)Arg(x, 3)) : "";
			int nDruh = Array.IndexOf(new[] { "dovpredpis", "urok1", "urokzomeskania", "pokuta", "nedoplatok" }, IsString(Arg(x, 0)) ? Lower(AllTrim((string)Arg(x, 0))) : "");
			__Float nSuma = 0;
			foreach (__Array a in auhrRodcisDo ?? new __Array())
			{
				int nDruhUhrady = Array.IndexOf(new[] { "3", "4", "7", "8", "9" }, AllTrim(AsString(a[2])));
				if (a[0] == Arg(x, 1) && (!IsNumeric(Arg(x, 2)) || (int)Arg(x, 2) == 0 || a[1] == Arg(x, 2))
					&& (Empty(cKs) || Len(cKs) > 5 || AllTrim(AsString(a[5])) == cKs) && (nDruh >= 0 ? nDruhUhrady == nDruh : nDruhUhrady < 0))
					nSuma += (__Float)a[3];
			}
			return nSuma;
		}

		/// <summary>One row of the status report: (pIbaNenulove, psumarna, nPocet, cPopis, cDatum, cDruh, rodcis, rodcis1,
		/// zostatok, zostatok nesplatny, zostatok splatny, predpis, predpis nesplatny, predpis splatny, uhrady, uhrady
		/// nesplatne, uhrady splatne, cOdkial) into stavovazostava, or for the summary report (psumarna) into the
		/// taxpayer's sums. An empty balance is left out when pIbaNenulove.</summary>
		public static __Usual StavovaZostavaNaplnZostatky(params __Usual[] x)
		{
			__Float N(int i) => IsNumeric(Arg(x, i)) ? (__Float)Arg(x, i) : (__Float)0;
			if (Arg(x, 0).IsLogic && (bool)Arg(x, 0) && N(8) == 0)
				return false;
			__Usual rodcis = Arg(x, 6), rodcis1 = IsNil(Arg(x, 7)) ? (__Usual)0 : Arg(x, 7);
			if (Arg(x, 1).IsLogic && (bool)Arg(x, 1))
			{   // the summary report: the taxpayer's sums in aZostatky (column nPocet; the payments in 11), as StavovaZostavaNedoplatok
				bool lIbaNenulove = Arg(x, 0).IsLogic && (bool)Arg(x, 0);
				Napln_aZostatky(rodcis, Arg(x, 2), lIbaNenulove ? N(8) : N(11));
				if (!lIbaNenulove)
					Napln_aZostatky(rodcis, 11, N(14));
				return true;
			}
			string cWhere = "rodcis=" + AllTrim(Str(rodcis));
			if (aExistRodcis == null)
				aExistRodcis = new __Array();
			return StavovaZostavaInsert(rodcis, rodcis1, Util.SelectValueString("evidpopl", "rc", cWhere), Util.SelectValueString("evidpopl", "priezvisko", cWhere),
				Util.SelectValueString("evidpopl", "ulica", cWhere), Arg(x, 5), AsString(Arg(x, 3)), AsString(Arg(x, 4)), N(11), N(14), N(8),
				AllTrim(Str(rodcis)), Arg(x, 5), N(9), N(10));
		}

		/// <summary>Late-bound field access of the template interpreter: FieldGet/FieldGetTrim of a server field,
		/// GetRodcis1 fills the taxpayer's name and address globals; other commands are sent to the server.</summary>
		public static __Usual VykonajPro(params __Usual[] x)
		{
			string cPrikaz = AllTrim(AsString(Arg(x, 1)));
			__Usual cPole = Arg(x, 2);
			__Usual oServer = Arg(x, 5);
			if (IsNil(oServer))
				return "";
			if (Upper(cPrikaz) == "GETRODCIS1")
			{
				G_PRIEZV = AllTrim(AsString(Send(oServer, "FIELDGET", "priezvisko")));
				G_MENO = AllTrim(AsString(Send(oServer, "FIELDGET", "meno")));
				G_TITUL = AllTrim(AsString(Send(oServer, "FIELDGET", "titul")));
				G_ULICA = AllTrim(AsString(Send(oServer, "FIELDGET", "ulica")));
				G_PSC = AllTrim(Str(Send(oServer, "FIELDGET", "psc")));
				G_MESTO = AllTrim(AsString(Send(oServer, "FIELDGET", "nazov")));
				return G_PRIEZV;
			}
			if (Upper(cPrikaz) == "FIELDGET")
				return Send(oServer, "FIELDGET", AllTrim(AsString(cPole)));
			if (Upper(cPrikaz) == "FIELDGETTRIM")
				return AllTrim(AsString(Send(oServer, "FIELDGET", AllTrim(AsString(cPole)))));
			return Send(oServer, cPrikaz, cPole);
		}

		/// <summary>Name part of an HRM field definition "name,type,len,dec,...".</summary>
		public static string GetHRMFieldNameFromDefinition(string cDefinicia)
		{
			uint nPos = At(",", cDefinicia ?? "");
			return AllTrim(nPos == 0 ? cDefinicia ?? "" : Left(cDefinicia, nPos - 1));
		}

		/// <summary>Evaluates every field of an HRM list for the current record: condition, then command through DOPLN.</summary>
		public static void EvaluateFieldListHRM(FieldListHRM oList)
		{
			foreach (FieldListHRMItem oItem in oList.Fields)
			{
				oItem.ConditionResult = true;
				DokDlzkaPola = oItem.Length;
				if (!Empty(oItem.Condition))
					try { oItem.ConditionResult = (bool)Evaluate(StrtranPreVista(oItem.Condition)); } catch (Exception) { oItem.ConditionResult = false; }
				__Usual uHodn = oItem.ConditionResult && !Empty(oItem.Command) ? DOPLN(oItem.Command) : (__Usual)"";
				if (oItem.Type == "N")
				{
					oItem.ValueType = "N";
					oItem.ValueNumeric = IsNumeric(uHodn) ? (__Float)uHodn : (__Float)Val(AsString(uHodn));
				}
				else
				{
					oItem.ValueType = "C";
					oItem.ValueString = AllTrim(AsString(uHodn));
				}
			}
		}

		/// <summary>Inserts the evaluated field values into the table CreateSQLTableHRM2 made (G_Talmelor_cez_sql_File).</summary>
		public static __Usual InsertSQLTableHRM2(FieldListHRM oList)
		{
			string cStlpce = "", cHodnoty = "";
			foreach (FieldListHRMItem oItem in oList.Fields)
			{
				if (oItem.Empty)
					continue;
				cStlpce += (cStlpce == "" ? "" : ",") + oItem.Name;
				cHodnoty += (cHodnoty == "" ? "" : ",") + (oItem.ValueType == "N"
					? StrTran(AllTrim(Str(oItem.ValueNumeric, 18, (int)oItem.Decimals)), ",", ".")
					: "'" + StrTran(oItem.ValueString ?? "", "'", "''") + "'");
			}
			string cSql = "insert into " + G_Talmelor_cez_sql_File + " (" + cStlpce + ") values (" + cHodnoty + ")";
			if (!(bool)Send(oShellOkno, "StmtExec", cSql))
			{
				Send(oShellOkno, "Rollback");
				return false;
			}
			Send(oShellOkno, "Commit");
			return true;
		}

		/// <summary>HRM merge of a template for the current taxpayer: the field values (HRM file next to the template,
		/// evaluated by DOPLN) go into a data file beside the document, then the document is printed by RunWord with the
		/// timestamp of its doklady row (written for a template that writes documents); with the registry, through Word and
		/// RunWordSQL_posta, which files it in the DMS folder and list. A failure
		/// is noted as "Error..." in aTalmelorOknoUpvs[6], so Delete_R_ZAZNAM_Po_chybe removes the registry record written for it.</summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "lNep", "cVzor", "cProgram", "ZostavaPointer", "lOpak", "lTlac", "oOkno", "cIns", "cDruhDokl", "cTyp", "cDruhPredpisu", "pEmail", "nCount", "OwnerWindow", "cVystup", "cHeslo", "cTmst" })]
		public static __Usual HrmPohladTalmelor(params __Usual[] x)
		{
			string cVzor = AsString(Arg(x, 1));
			string cHrm = ReadHRM(cVzor, "");
			if (Empty(cHrm))
			{
				Util.OZT("Chýba riadiaci súbor HRM", cVzor);
				aTalmelorOknoUpvs[6] = "Error - chýba riadiaci súbor HRM " + cVzor;
				return false;
			}
			FieldListHRM oList = CreateFieldListHRM(cHrm, "");
			EvaluateFieldListHRM(oList);
			string cData = "";
			foreach (FieldListHRMItem oItem in oList.Fields)
				if (!oItem.Empty)
					cData += oItem.Name + "=" + (oItem.ValueType == "N" ? AllTrim(Str(oItem.ValueNumeric, 18, (int)oItem.Decimals)) : oItem.ValueString) + "\r\n";
			string cSubor = G_TEMP_TALMELOR + "\\_talmelor.doc";
			MemoWrit(cSubor, "[" + cVzor + "]\r\n" + cData);
			if (Arg(x, 5).IsLogic && !(bool)Arg(x, 5) && Arg(x, 0).IsLogic && (bool)Arg(x, 0))
				return true;
			string cTmstDoklad = "";
			if (__Usual.ToObject(Arg(x, 6)) is TalmelorOkno)
			{   // a template that writes documents (its callers pass the library window): the document's row, as the e-mail
				// route of the HRM print writes it (FProcessHRMRecords), which the print's check and the DMS list read
				cTmstDoklad = ISSAMO.SQL.MSSQL.Functions.GetServerTimeStamp1(ISSAMO.SQL.MSSQL.Connector.DefaultConnector);
				int nRodcis = (int)IVarGet(Arg(x, 3), "RODCIS");
				string Q(__Usual u) => "'" + StrTran(AllTrim(AsString(u)), "'", "''") + "'";
				string cSuma = StrTran(AllTrim(Str(G_TALMELOR_SUMA, 15, 2)), ",", ".");
				if (!(bool)Send(oShellOkno, "StmtExec", "insert into doklady (tmst,rodcis,rodcis1,rodcis2,a_rok,ks,priezvisko,popis,druhdokl,druhpredpisu,sumadokl,sumazost,datum,obalka) values (" +
					Q(cTmstDoklad) + "," + nRodcis + "," + vs2012lib.Trimel.DaP.DaP.Instance.DOKLADY_VratNasledujuceRodcis1(G_ROK, G_KSYMBOL, nRodcis) + "," + G_RODCIS1 + "," +
					Q(G_ROK) + "," + Q(G_KSYMBOL) + "," + Q(IVarGet(Arg(x, 3), "Priezvisko")) + "," + Q(Arg(x, 7)) + "," + Q(Arg(x, 8)) + "," + Q(Arg(x, 10)) + "," +
					cSuma + "," + cSuma + "," + Q(DToC(Today())) + "," + Q(G_CISLO_KONANIA) + ")"))
				{
					Send(oShellOkno, "Rollback");
					aTalmelorOknoUpvs[6] = "Error - zápis do dokladov " + cVzor;
					return false;
				}
				Send(oShellOkno, "Commit");
			}
			__Usual lOk;
			if (G_POSTA && !GBezZapisuDoPosty && !Empty(cTmstDoklad))
			{   // the registry's route (RunWordSQL_posta, the mass-print macro): the template open in Word, merged with the
				// fields from the SQL table, the document saved into the DMS folder with its metadata, printed when lTlac
				CreateSQLTableHRM2(oList);
				InsertSQLTableHRM2(oList);
				__Usual[] aWord = { __Usual._NIL, __Usual._NIL, __Usual._NIL, "", "", "", cVzor };
				lOk = WordAplication(aWord);
				if (lOk != false)
					lOk = RunWord(Arg(x, 2), cVzor, "TalmelorHromadna", Arg(x, 5), 1, Arg(x, 11), __Usual._NIL, 1, cTmstDoklad, __Usual._NIL, __Usual._NIL, __Usual._NIL, aWord[3], aWord[4], aWord[5], "sql");
			}
			else
				lOk = RunWord(Arg(x, 2), cSubor, "TalmelorDzN", GBezZapisuDoPosty, 1, Arg(x, 11), __Usual._NIL, __Usual._NIL, cTmstDoklad);
			if (lOk == false)
				aTalmelorOknoUpvs[6] = "Error - tlač " + cVzor;
			return lOk;
		}

		/// <summary>HrmPohladTalmelor with the registry (posta) record: the record is written first (INSERT_R_ZAZNAM)
		/// and removed again when the print fails.</summary>
		public static __Usual HrmPohladTalmelor_ZapisDoPostySQL(params __Usual[] x)
		{
			if (G_POSTA && !GBezZapisuDoPosty && !(bool)INSERT_R_ZAZNAM(Arg(x, 7), G_PRIEZV, Arg(x, 13)))
				return false;
			__Usual lOk = HrmPohladTalmelor(x);
			if (lOk == false && G_POSTA && !GBezZapisuDoPosty)
				Delete_R_ZAZNAM_Po_chybe();
			return lOk;
		}

		/// <summary>HrmPohladTalmelor without writing doklady (a print of a list).</summary>
		public static __Usual HrmPohladTalmelor_bezdokladov(params __Usual[] x)
		{
			bool lStare = GBezZapisuDoPosty;
			GBezZapisuDoPosty = true;
			__Usual[] y = x == null ? x : (__Usual[])x.Clone();
			if (y != null && y.Length > 6)
				y[6] = __Usual._NIL;
			try { return HrmPohladTalmelor(y); }
			finally { GBezZapisuDoPosty = lStare; }
		}

		/// <summary>Word path that is neither posta nor DMS: the template open in Word (G_oVzor) is merged with the rows
		/// of the SQL table the report filled (G_Talmelor_cez_sql_File), and the merged document printed for the number of copies.</summary>
		public static __Usual RunWordSQL_Otherwise(params __Usual[] x)
		{
			Microsoft.Office.Interop.Word.Document oVzor = G_oVzor;
			string cPripojenie = "dsn=" + AsString(IVarGet(oSpojenie, "DataSource")) + ";database=" + SQL_DATABAZA + (GFenreviaOwner
				? ";UID=" + GFenreviaUser + ";PWD=" + GFenreviaPassword : ";UID=" + SQL_KOD + ";PWD=" + AsString(IVarGet(oSpojenie, "Password")));
			oVzor.MailMerge.OpenDataSource("", Connection: cPripojenie, SQLStatement: "select * from " + G_Talmelor_cez_sql_File + " order by id_wordsql",
				SubType: Microsoft.Office.Interop.Word.WdMergeSubType.wdMergeSubTypeWord2000);
			oVzor.MailMerge.Destination = Microsoft.Office.Interop.Word.WdMailMergeDestination.wdSendToNewDocument;
			oVzor.MailMerge.Execute();
			((Microsoft.Office.Interop.Word._Application)G_oApp).ActiveDocument.PrintOut(false, Copies: IsNumeric(Arg(x, 4)) ? (int)Arg(x, 4) : 1);
			return true;
		}

		/// <summary>Writes the document's metadata into the DMS table (SQL_UCTZDROJ.dbo.DMS_METADATA), with its file (name, folder:
		/// the 8th and 9th arguments, which Zobraziť opens); returns its ID.</summary>
		public static __Usual Napln_DMS_METADATA(params __Usual[] x)
		{
			string cDms = (Empty(SQL_UCTZDROJ) ? "" : SQL_UCTZDROJ + ".dbo.") + "DMS_METADATA";
			string cTmst = AsString(Arg(x, 0));
			string cPopis = AllTrim(AsString(Arg(x, 4)));
			string cSql = "insert into " + cDms + " (EVC,POPIS,ZAR_DATUM,SUMA,ID_EXT_APP,DRUH,SUBOR_FS,CESTA_FS) values ('" + StrTran(cTmst, "'", "''") + "','" +
				StrTran(Left(cPopis, 100), "'", "''") + "','" + DToC(Today()) + "',0,'" + StrTran(AsString(Arg(x, 3)), "'", "''") + "','" +
				StrTran(AsString(Arg(x, 2)), "'", "''") + "','" + StrTran(AsString(Arg(x, 7)), "'", "''") + "','" + StrTran(AsString(Arg(x, 8)), "'", "''") + "')";
			if (!(bool)Send(oShellOkno, "StmtExec", cSql))
			{
				Send(oShellOkno, "Rollback");
				return 0;
			}
			Send(oShellOkno, "Commit");
			return (int)Util.SelectValueNumeric(cDms, "max(ID)", "EVC='" + StrTran(cTmst, "'", "''") + "'");
		}

		/// <summary>The claims table of the Vrakuňa form of the status report: the same report as PohladavkyQualario (its
		/// callers pass the 21 values of PohladavkyQualarioInsert, and StavovaZostava3478 & co. insert there directly).</summary>
		public static bool PohladavkyVrakunaCreate()
		{
			return (bool)PohladavkyQualarioCreate();
		}

		public static __Usual PohladavkyVrakunaInsert(params __Usual[] x)
		{
			return PohladavkyQualarioInsert(x);
		}

		/// <summary>The check of the totals as of a date (ldatumdo, lindks, lZdrojPredpisu, lmenodatumu, pibaNenulove):
		/// KontrolaStavovejZostavy_PoAktDatum, which takes these five.</summary>
		public static __Usual KontrolaStavovejZostavy(params __Usual[] x) => KontrolaStavovejZostavy_PoAktDatum(x);

		/// <summary>Adds the flat-tax row {rodcis, nByty, nDan12, nDan34} to A_DAN (aParam[1], by reference):
		/// called as VytvorA_DAN_Byty({@A_DAN, nByty, nDan12, nDan34, cOdkial, nRodcis}).</summary>
		public static __Usual VytvorA_DAN_Byty(params __Usual[] x)
		{
			__Array aDan = IsArray(Arg(x, 0)) ? (__Array)Arg(x, 0) : new __Array();
			AAdd(aDan, new __Array(new __Usual[] { Arg(x, 5), Arg(x, 1), Arg(x, 2), Arg(x, 3) }));
			if (x != null && x.Length > 0)
				x[0] = aDan;
			return true;
		}

		/// <summary>Report of the tax rates (vykaz.doc): the rate table koef of the year into a text file, then printed.</summary>
		public static __Usual BuildTaxReport(params __Usual[] x)
		{
			return BuildTaxRateReport(x);
		}

		// helpers of the land tax report (VFP2CSharp/VykaztTALMELORCall.cs): each gives the report's 8 values by kind of land
		// (LandKindCodes, substring(druh,1,1)), a sum over the year's land (G_DBPOZEMKY, rodcis>0), which the report rounds
		static __Array SumyPozemkov(string cVyraz)
		{
			__Array aSumy = new __Array();
			foreach (string cDruh in LandKindCodes)
				AAdd(aSumy, (__Float)Util.SelectValueNumeric(G_DBPOZEMKY, "isnull(sum(" + cVyraz + "),0)", "rodcis>0 and substring(druh,1,1)='" + cDruh + "'"));
			return aSumy;
		}
		public static __Usual VyrubenaDanPozemky(params __Usual[] x) => SumyPozemkov("p_dan");
		public static __Usual ZaplatenaDanPozemky(params __Usual[] x) => SumyPozemkov("uhrp_dan");
		public static __Usual NedoplatkyPozemky(params __Usual[] x) => SumyPozemkov("zvysp_dan");
		public static __Usual Pokuty(params __Usual[] x) => SumyPozemkov("pokuty");
		// the taxpayers' arrears of the property tax (nedopl, the column pDruh) not divided by kind: each taxpayer's share
		// to a kind as his tax of that kind to his whole land tax (as 007 NedoplatkyByty divides the flats' arrears)
		public static __Usual NedoplatkyNerozdelene(params __Usual[] x) => SumyPozemkov("p_dan*(select isnull(sum(n." + AsString(Arg(x, 1)) +
			"),0) from nedopl n where n.rodcis=" + G_DBPOZEMKY + ".rodcis and n.a_rok='" + G_ROK + "' and n.ks='02' and n.typ='Daň z nehnuteľností')/nullif((select sum(q.p_dan) from " +
			G_DBPOZEMKY + " q where q.rodcis=" + G_DBPOZEMKY + ".rodcis),0)");
	}

	/// <summary>State holders of the converted codeblocks {|x|x[1]=lrodcis .and. x[2]=lpov_rodcis .and. x[4]=lks}.</summary>
	public class PaymentKey
	{
		public __Usual lrodcis, lpov_rodcis, lks;
		public string KeyText = "";
		public __Usual MatchPovKeyAlt(__Usual x) => ((__Array)x)[0] == lrodcis && ((__Array)x)[1] == lpov_rodcis && ((__Array)x)[3] == (__Usual)(IsNil(lks) ? (__Usual)KeyText : lks);
		public __Usual MatchPovKeyB(__Usual x) => MatchPovKeyAlt(x);
	}
	public class PaymentState : PaymentKey { }
	public class InstallmentRow : PaymentKey { }
	public class RodcisHolder
	{
		public __Usual lrodcis;
		public __Usual MatchesValueMatcherCode(__Usual x) => ((__Array)x)[0] == lrodcis;
	}
	public class RodcisLookup
	{
		public __Usual lrodcis;
		public __Usual MatchesValueCode(__Usual x) => ((__Array)x)[0] == lrodcis;
	}
}

/// <summary>The bBrowser column format of amounts (DMS_METADATA: Suma).</summary>
public class SumFieldSpec : VO.FieldSpec
{
	public SumFieldSpec() : base(new HyperLabel("Suma"), "N", 14, 2) { }
}
