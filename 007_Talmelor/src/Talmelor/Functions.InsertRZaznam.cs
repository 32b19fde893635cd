/*
 * Inserts one record into the R_ZAZNAM table of the database named by G_POSTA_DATABAZA for the
 * current G_RODCIS entry, then fills its CISLO_KONANIA from a template, ties it to an R_SPIS row
 * and, when the owner window holds a number in evc_zaznam_D, updates that earlier record too.
 * INSERT_R_ZAZNAM first decides whether to write at all. It then builds the sender address, checks
 * the code from G_KOD_POSTA against R_ADRESY, reads defaults from preddef_posta and resolves or
 * creates the spis. After that it issues the INSERT and the follow-up UPDATEs through the shell
 * window. The private helpers wrap VO.SQLSelect queries on oSpojenie1 and format SQL literals.
 * Each INSERT and UPDATE built here runs through ExecuteStatement, and results are published in
 * globals such as G_CISLO_KONANIA, GID_ZAZNAM_INSERT and GEvcZaznamRok.
 */
using System;
using XSharp;
using static Global.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using Util = Utilities.Functions;

namespace TALMELOR
{
	public static partial class Functions
	{
		/// <summary>
		/// Arguments arrive as a positional __Usual array, and each missing trailing argument
		/// becomes NIL, so callers may pass fewer than five. The method returns true on success and
		/// also when the write is deliberately skipped; it returns false on any validation or SQL
		/// failure.
		/// </summary>
		[XSharp.Internal.ClipperCallingConvention(new string[] { "pVEC", "pKOMU", "pVlastnikOkno", "pBezOtazky", "pOdkial" })]
		public static __Usual INSERT_R_ZAZNAM(params __Usual[] x)
		{
			// A null array counts as zero arguments, so every parameter is NIL.
			int lnArgs = x == null ? 0 : x.Length;
			__Usual pVEC = lnArgs < 1 ? __Usual._NIL : x[0];
			__Usual pKOMU = lnArgs < 2 ? __Usual._NIL : x[1];
			__Usual pVlastnikOkno = lnArgs < 3 ? __Usual._NIL : x[2];
			__Usual pBezOtazky = lnArgs < 4 ? __Usual._NIL : x[3];
			__Usual pOdkial = lnArgs < 5 ? __Usual._NIL : x[4];
			VO.SQLSelect oSqlSelect = null;
			int lnSpis = 0;
			try
			{
				// pBezOtazky defaults to false, and a true aTalmelorOknoUpvs[0] then forces it to
				// true whatever the caller passed, which skips the confirmation prompt below. The
				// finally block copies the final value back into x[3].
				if (__Usual.__InexactEquals(pBezOtazky, __Usual._NIL))
					pBezOtazky = false;
				if ((bool)aTalmelorOknoUpvs[0])
					pBezOtazky = true;
				bool lBezOtazky = (bool)pBezOtazky;
				// For the G_VERSION tested here, the two listed G_FORMAT_BEZ_ROK[0] values skip
				// the write entirely and report success without touching the database.
				bool lBezZapisu = RT.__StringEquals(G_VERSION, "Nové Mesto") &&
					(G_FORMAT_BEZ_ROK[0] == (__Usual)"OPATRUJ" || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "JASLE"));
				if (lBezZapisu)
					return true;
				// Declining the prompt also sets GBezZapisuDoPosty to true before returning true,
				// so other code can tell that no record was written by choice.
				if (!lBezOtazky && !(bool)Util.OznamOtazka("Pošta", "Chceš zápis do pošty ?"))
				{
					GBezZapisuDoPosty = true;
					return true;
				}

				// Trace output only. G_TALMELOR_MIESTO is set to the new id only at the end of a
				// successful call, so here it still holds whatever earlier value it had.
				Util.debugwrite(__Usual._NIL, "DEBUG_TLAČ", (__Usual)(G_TALMELOR_MIESTO + "/") + pOdkial, "INSERT_R_ZAZNAM", (__Usual)"VEC=" + pVEC + "  Komu:" + pKOMU);

				string lcDRUH = "";
				string lcNAZOV_DENNIK = "";
				// lcDRUH drives later branches such as VJAZD, VEREJ and PARKOVANIE. From
				// ReportYear 2015 on with G_DANZNEHN, lcDRUH comes from G_ROZDEL; a G_ROZDEL other
				// than 2, 31, 23 or 24 leaves both strings empty.
				if (G_DANZNEHN && RT.Val(ReportYear) >= 2015)
				{
					if (G_ROZDEL == 2)
					{
						lcDRUH = "BYT";
						lcNAZOV_DENNIK = "Daň z nehnuteľností";
					}
					else if (G_ROZDEL == 31)
					{
						lcNAZOV_DENNIK = "Pes";
						lcDRUH = "PES";
					}
					else if (G_ROZDEL == 23)
					{
						lcNAZOV_DENNIK = "Automaty predajné";
						lcDRUH = "AUTPRED";
					}
					else if (G_ROZDEL == 24)
					{
						lcNAZOV_DENNIK = "Automaty nevýherné";
						lcDRUH = "AUTNEVYH";
					}
				}
				else
				{
					// The year text is removed from the format code, so G_FORMAT[0] "PES2016" with
					// ReportYear "2016" gives lcDRUH "PES". That value doubles as the journal
					// name.
					lcDRUH = RT.StrTran(G_FORMAT[0], ReportYear, "");
					lcNAZOV_DENNIK = lcDRUH;
				}

				// Takes the last four characters of today's date text, which is the year when the
				// date format ends in a four-digit year. This year, not ReportYear, becomes the
				// inserted ROK_DENNIK on every path.
				string lcRokDennik = Core.Right(RT.DToC(RT.Today()), 4u);
				string lcKodDennik;
				if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
					lcKodDennik = "SM";
				else
					lcKodDennik = G_POSTA_DENNIK;
				int lnROK_DENNIK = (int)RT.Val(lcRokDennik);
				string lcDRUH_POSTY1 = lcNAZOV_DENNIK;
				string lcDRUH_POSTY2 = "";
				string lcVEC = (string)pVEC;
				// The timestamp becomes ID_ZAZNAM, and every later UPDATE and read-back finds the
				// new row by this value.
				string lcId_zaznam = (string)Util.ZistiTimeStamp();
				string lcSpisExtra = "";
				string lcKTO_ODOSIELA = "0";

				// Evidpopl.prav is compared with ".T." below to pick the name layout. lnPocetFakt
				// counts the fakt_adresa rows for the current G_RODCIS and G_INDKS[0]; that
				// address is used only if a row exists and GPosta_ZohladniFaktAdresu is on.
				string lcPravnicka = (string)Util.SelectValueString("Evidpopl", "prav", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)));
				__Usual uFaktWhere = (__Usual)("rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)) + " and ks='") + G_INDKS[0] + "'";
				int lnPocetFakt = (int)Util.SelectPocet("fakt_adresa", uFaktWhere);

				string lcPriezv = "";
				string lcMeno = "";
				string lcTitul = "";
				string lcUlica = "";
				string lcPsc = "";
				string lcMesto = "";
				string lcFaktMeno = "";
				string lcNAZOV_ODOSIELA = "";
				// In this branch lcMeno, lcPriezv and lcTitul stay empty and the name comes from
				// fakt_adresa.meno instead. The same condition is tested again when the name
				// column is appended to the INSERT.
				if (lnPocetFakt > 0 && GPosta_ZohladniFaktAdresu)
				{
					lcFaktMeno = Core.AllTrim((string)Util.SelectValueString("fakt_adresa", "meno", uFaktWhere));
					lcMeno = "";
					lcPriezv = "";
					lcTitul = "";
					lcUlica = Core.AllTrim((string)Util.SelectValueString("fakt_adresa", "ulica", uFaktWhere));
					lcPsc = Core.AllTrim((string)Util.SelectValueString("fakt_adresa", "psc", uFaktWhere));
					// Spaces are stripped and the postcode is left-padded with zeros to five
					// characters: "851 01" becomes "85101" and "123" becomes "00123". Math.Max
					// keeps a longer value from producing a negative count, so such a value is
					// kept unchanged.
					lcPsc = RT.StrTran(lcPsc, " ", "");
					lcPsc = Core.Replicate("0", (uint)Math.Max(0, 5 - (int)RT.Len((__Usual)lcPsc))) + lcPsc;
					lcMesto = Core.AllTrim((string)Util.SelectValueString("fakt_adresa", "mesto", uFaktWhere));
					// Commas are removed from the street and the town because the parts of
					// lcNAZOV_ODOSIELA are separated by commas; the fakt_adresa name keeps its own
					// commas.
					lcNAZOV_ODOSIELA = lcFaktMeno + "," + RT.StrTran(lcUlica, ",", "") + "," + lcPsc + " " + RT.StrTran(lcMesto, ",", "");
				}
				else
				{
					// The G_PRIEZV through G_MESTO globals are read only after this VykonajPro
					// call, so the call must stay ahead of them.
					VykonajPro(false, "GetRodcis1", "IDENT", "", "", AsUsual(dbevidpopl));
					lcPriezv = G_PRIEZV;
					lcMeno = G_MENO;
					lcTitul = G_TITUL;
					lcUlica = G_ULICA;
					lcPsc = G_PSC;
					lcMesto = G_MESTO;
					// A ".T." value uses the surname field alone. Otherwise the surname, the first
					// name and any non-empty title are joined with spaces before the
					// comma-separated address.
					if (RT.__StringEquals(lcPravnicka, ".T."))
					{
						lcNAZOV_ODOSIELA = RT.StrTran(lcPriezv, ",", "") + "," + RT.StrTran(lcUlica, ",", "") + "," + lcPsc + " " + RT.StrTran(lcMesto, ",", "");
					}
					else
					{
						lcNAZOV_ODOSIELA = RT.StrTran(lcPriezv, ",", "") + " " + RT.StrTran(lcMeno, ",", "") +
							(RT.Empty(lcTitul) ? "" : " " + lcTitul) + "," +
							RT.StrTran(lcUlica, ",", "") + "," + lcPsc + " " + RT.StrTran(lcMesto, ",", "");
					}
				}

				string lcLOKALNE = "O";
				string lcDRUH_MEDIA = "";
				__Date ldDATUM_POD = RT.Today();
				string lcCAS_POD = Core.Left(Core.Time(), 5u);

				// This code is the id_zam looked up in R_ADRESY and is later stored as PRIJAL_KTO;
				// it must be non-empty before any query runs.
				string lcKodPosta = G_KOD_POSTA;
				if (RT.Empty(lcKodPosta))
				{
					Util.OZT("Kód:" + SQL_KOD, "Nenašiel sa kód pošty v KODY");
					return false;
				}
				// Looks the code up in R_ADRESY up to three times, and each miss is reported.
				// After the first and second misses a Dialog1 asks for another code; the third
				// miss returns false, and "_NAVRAT" from the dialog aborts. A row whose aktivny is
				// not "A" aborts at once.
				for (int lnPokus = 1; lnPokus <= 3; lnPokus++)
				{
					oSqlSelect = RunSelect("select * from " + G_POSTA_DATABAZA + ".dbo.r_adresy where id_zam='" + SqlEscape(lcKodPosta) + "'");
					if (SelectFailed(oSqlSelect))
						return false;
					if (IsEmptyResult(oSqlSelect))
					{
						CloseSelect(oSqlSelect);
						Util.OZT("Kód:" + lcKodPosta, "Kód pošty sa nenašiel v R_ADRESY");
						if (lnPokus == 3)
							return false;
						Dialog1 oDialog = new Dialog1(AsUsual(oShellOkno));
						((VO.Window)oDialog).Caption = "Zadaj kód pošty";
						((VO.Window)oDialog).Show();
						if (RT.__StringEquals(oDialog.P_DIALOG1, "_NAVRAT"))
							return false;
						lcKodPosta = oDialog.P_DIALOG1;
					}
					else
					{
						if (!__Usual.__InexactEquals(FieldValue(oSqlSelect, ControlSymbols._aktivny), "A"))
						{
							CloseSelect(oSqlSelect);
							Util.OZT("Kód:" + lcKodPosta, "Kód pošty nie je aktívny");
							return false;
						}
						// break leaves oSqlSelect open on the found row, so its orgstr1 and
						// orgstr2 can be read after the loop.
						break;
					}
				}

				string lcPRIJAL_ORGSTR1 = (string)FieldValue(oSqlSelect, ControlSymbols._orgstr1);
				string lcPRIJAL_ORGSTR2 = (string)FieldValue(oSqlSelect, ControlSymbols._orgstr2);
				CloseSelect(oSqlSelect);
				string lcPRIJAL_KTO = lcKodPosta;
				string lcPRIJAL_POPIS = (string)Util.SElectPopis(lcKodPosta);
				string lcPOZN_PRIJAL = "";
				__Date ldDATUM_PRIJAL = RT.Today();
				// By default the receiving employee is also the handler (VYBAVUJE); the reply
				// branch below may replace these values with those of the answered record.
				string lcORGSTR_VYBAVUJE1 = lcPRIJAL_ORGSTR1;
				string lcORGSTR_VYBAVUJE2 = lcPRIJAL_ORGSTR2;
				string lcKTO_VYBAVUJE = lcPRIJAL_KTO;
				string lcPOPIS_VYBAVUJE = lcPRIJAL_POPIS;
				string lcORGSTR_ODOSIELA1 = "";
				string lcORGSTR_ODOSIELA2 = "";
				__Date ldDATUM_ODOSL = RT.Today();
				string lcPOZN_ODOSL = "";
				__Date ldDATUM_VYBAV = __Date.NullDate();
				__Date ldDATUM_BEZ_ZS = __Date.NullDate();
				string lcNAVRH_TEXT = "";
				string lcNAVRH_KTO = "";
				string lcNAVRH_SKD = "";
				string lcNAVRH_VYBKTO = "";
				string lcSPOSOB_DOSLANIA = "";
				// The notice date defaults to today plus 30 days; the reply branch resets it to a
				// null date.
				__Date ldDATUM_OZNAM = RT.Today() + 30;
				__Date ldDATUM_VRAT = __Date.NullDate();
				__Date ldDATUM_DORUC = __Date.NullDate();
				string lcCAS_DORUC = "";
				string lcSUVISI_TEXT = "";
				string lcODPOVED_NA = "";
				string lcAKCIA_POPIS = "";
				int lnEPRIPISANE = 0;
				int lnEDORUCENE = 0;
				string lcPOSTA = "";
				string lcPOPIS_PONUKY = "";
				string lcMENO_POTVRDIL = "N";
				string lcTYP_POTVRD = "OD";
				string lcKOREPOSTA;
				// KOREPOSTA is "P" unless GPriamyZapisDoPosty, compared in lower case, equals "bez
				// korešpodencie". It is also cleared for the G_VERSION tested next when G_ZENMENEX
				// and aTalmelorOknoUpvs[0] are both true.
				if (RT.__StringEquals(Core.Lower(GPriamyZapisDoPosty), "bez korešpodencie"))
					lcKOREPOSTA = "";
				else
					lcKOREPOSTA = "P";
				if (RT.__StringEquals(G_VERSION, "Velrifen") && G_ZENMENEX && (bool)aTalmelorOknoUpvs[0])
					lcKOREPOSTA = "";
				int lnDRUH_POSTY;
				// DRUH_POSTY is numeric: 5 for VJAZD and 1 otherwise. Later overrides may set it
				// to 1 or 100.
				if (RT.__StringEquals(lcDRUH, "VJAZD"))
					lnDRUH_POSTY = 5;
				else
					lnDRUH_POSTY = 1;
				string lcD_ODOSLANIA = "Dap";
				string lcCIS_ROZH = "";

				string lcTYP_ZASIELKY;
				__Float lnPOSTOVNE;
				// Defaults come from the first row of preddef_posta; with no row, all three stay
				// empty or zero. Non-empty values must exist in the posta database's TypZasielky
				// or DruhMedia table, otherwise the method returns false.
				oSqlSelect = RunSelect("select * from preddef_posta");
				if (SelectFailed(oSqlSelect))
					return false;
				if (IsEmptyResult(oSqlSelect))
				{
					lcTYP_ZASIELKY = "";
					lnPOSTOVNE = (__Float)0;
					lcDRUH_MEDIA = "";
				}
				else
				{
					lcTYP_ZASIELKY = FieldText(oSqlSelect, ControlSymbols._typzasielky);
					lcDRUH_MEDIA = FieldText(oSqlSelect, ControlSymbols._druhmedia);
					lnPOSTOVNE = (__Float)FieldValue(oSqlSelect, ControlSymbols._postovne);
					if (!RT.Empty(lcTYP_ZASIELKY) &&
						__Usual.__InexactEquals(Util.SelectPocet(G_POSTA_DATABAZA + ".DBO.TypZasielky", "VALUE = '" + SqlEscape(lcTYP_ZASIELKY) + "'"), 0))
					{
						Util.OZT("Upozornenie", "Zadaný typ zásielky " + lcTYP_ZASIELKY + " neexistuje");
						return false;
					}
					if (!RT.Empty(lcDRUH_MEDIA) &&
						__Usual.__InexactEquals(Util.SelectPocet(G_POSTA_DATABAZA + ".DBO.DruhMedia", "VALUE = '" + SqlEscape(lcDRUH_MEDIA) + "'"), 0))
					{
						Util.OZT("Upozornenie", "Zadaný druh média " + lcDRUH_MEDIA + " neexistuje");
						return false;
					}
				}
				CloseSelect(oSqlSelect);

				// The overrides run in this order and the last match wins. Each version default
				// applies only while its field is still empty, VJAZD then forces TYP_ZASIELKY to
				// "osobne", and a true aTalmelorOknoUpvs[0] finally sets both fields to the
				// electronic values with DRUH_POSTY 100.
				if (RT.__StringEquals(G_VERSION, "Dralatix") && RT.Empty(lcTYP_ZASIELKY))
				{
					lcTYP_ZASIELKY = "Úradná zásielka do     (50) g";
					// This holds 1.55 with two decimals; it reaches the INSERT through Str with
					// width 8 and 2 decimals.
					lnPOSTOVNE = new __Float(1.55, 0, 2);
					lcDRUH_MEDIA = "List DVR";
				}
				if (RT.__StringEquals(G_VERSION, "Nové Mesto") && (G_DANZNEHN || RT.__StringEquals(lcDRUH, "VEREJ")) && RT.Empty(lcDRUH_MEDIA))
				{
					lcDRUH_MEDIA = "Pošt.do vl.rúk opako";
					lnDRUH_POSTY = 1;
				}
				if (RT.__StringEquals(lcDRUH, "VJAZD"))
					lcTYP_ZASIELKY = "osobne";
				if ((bool)aTalmelorOknoUpvs[0])
				{
					lcTYP_ZASIELKY = "Elektronická schránka";
					lcDRUH_MEDIA = "Elektronická pošta";
					lnDRUH_POSTY = 100;
				}

				string lcID_SPIS = "";
				// lcRokOdpovede is the ROK_DENNIK used by the final UPDATEs of the answered
				// record. It stays equal to lcRokDennik unless a reply number is looked up.
				string lcRokOdpovede = lcRokDennik;
				__Usual uServer = RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "server");
				// pVlastnikOkno must always have a server ivar, since it is read unconditionally
				// above. A reply is handled only when that server has an EVC_ZAZNAM_D field; an
				// empty or "0" evc_zaznam_D just asks whether to go on without linking.
				if (!__Usual.__InexactEquals(RT.__InternalSend(uServer, "FIELDInfo", new __Usual[] { 1, "EVC_ZAZNAM_D" }), __Usual._NIL))
				{
					__Usual uEvcD = RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "evc_zaznam_D");
					if (RT.Empty(uEvcD) || __Usual.__InexactEquals(uEvcD, "0"))
					{
						if (!(bool)Util.OznamOtazka("Upozornenie", "Nezadané číslo záznamu prijatej pošty - chceš pokračovať ?"))
							return false;
					}
					else
					{
						string lcEvcD = Core.AllTrim((string)uEvcD);
						// SqlNumberText turns the typed number into a plain integer literal, so "
						// 045 " becomes "45".
						string lcEvcSql = SqlNumberText(lcEvcD);
						string lcSelect;
						// Either branch puts the value of ReportYear into the query, because the
						// first branch is taken only when lcRokDennik equals it.
						if (RT.__StringEquals(lcRokDennik, ReportYear))
							lcSelect = "select * from " + G_POSTA_DATABAZA + ".dbo.r_zaznam where ROK_DENNIK=" + lcRokDennik;
						else
							lcSelect = "select * from " + G_POSTA_DATABAZA + ".dbo.r_zaznam where ROK_DENNIK=" + ReportYear;
						lcSelect += " and evc_zaznam_rok=" + lcEvcSql;
						lcRokOdpovede = ReportYear;
						oSqlSelect = RunSelect(lcSelect);
						if (SelectFailed(oSqlSelect))
							return false;
						if (IsEmptyResult(oSqlSelect))
						{
							CloseSelect(oSqlSelect);
							// A missing number is compared with the highest evc_zaznam_rok in
							// ReportYear. A number above that maximum (150 against 120) may belong
							// to the previous year, so the user is offered that search; a number
							// at or below it (80) is reported as missing.
							int lnMaxEvc = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".dbo.r_zaznam", "max(evc_zaznam_rok) as maxevc", "ROK_DENNIK=" + ReportYear);
							if ((__Usual)lnMaxEvc < RT.Val((string)uEvcD))
							{
								if (!(bool)Util.OznamOtazka("Chyba", (__Usual)"Záznam " + uEvcD + " neexistuje v prijatej pošte" + "\r\n" + "Chceš hľadať záznam v predchádzajúcom roku?"))
									return false;
								// The previous year is today's year minus one, not ReportYear
								// minus one. lcRokOdpovede switches to it so that the later
								// UPDATEs hit the same row.
								lcSelect = "select * from " + G_POSTA_DATABAZA + ".dbo.r_zaznam where ROK_DENNIK=" + Core.AllTrim(RT.Str(RT.Val(lcRokDennik) - 1));
								lcRokOdpovede = Core.AllTrim(RT.Str(RT.Val(lcRokDennik) - 1));
								lcSelect += " and evc_zaznam_rok=" + lcEvcSql;
								oSqlSelect = RunSelect(lcSelect);
								if (SelectFailed(oSqlSelect))
									return false;
								if (IsEmptyResult(oSqlSelect))
								{
									CloseSelect(oSqlSelect);
									Util.OZT("Chyba", (__Usual)"Záznam " + uEvcD + " neexistuje v prijatej pošte");
									return false;
								}
							}
							else
							{
								Util.OZT("Chyba", (__Usual)"Záznam " + uEvcD + " neexistuje v prijatej pošte");
								return false;
							}
						}
						// The answered record supplies the spis and the handler: pridelene_komu
						// wins if filled, otherwise vybavuje_kto is used. If neither person is set
						// the method stops, with a different message depending on whether a
						// department was assigned.
						lcID_SPIS = FieldText(oSqlSelect, ControlSymbols._id_spis);
						if (RT.Empty(FieldText(oSqlSelect, ControlSymbols._pridelene_komu)))
						{
							lcKTO_VYBAVUJE = FieldText(oSqlSelect, ControlSymbols._vybavuje_kto);
							if (RT.Empty(lcKTO_VYBAVUJE))
							{
								if (RT.Empty(FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr1)) && RT.Empty(FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr2)))
								{
									Util.OZT("Chyba - nepridelené", (__Usual)"Je nutné pridelenie prijatého záznamu " + uEvcD + " na vybavenie");
									return false;
								}
								Util.OZT("Chyba", "Pridelené na oddelenie " + FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr1) + "/" +
									FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr2) + "\r\nje nutné pridelenie záznamu na vybavenie");
								return false;
							}
							lcPOPIS_VYBAVUJE = FieldText(oSqlSelect, ControlSymbols._vybavuje_popis);
							lcORGSTR_VYBAVUJE1 = FieldText(oSqlSelect, ControlSymbols._vybavuje_orgstr1);
							lcORGSTR_VYBAVUJE2 = FieldText(oSqlSelect, ControlSymbols._vybavuje_orgstr2);
						}
						else
						{
							lcKTO_VYBAVUJE = FieldText(oSqlSelect, ControlSymbols._pridelene_komu);
							lcPOPIS_VYBAVUJE = FieldText(oSqlSelect, ControlSymbols._pridelene_popis);
							lcORGSTR_VYBAVUJE1 = FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr1);
							lcORGSTR_VYBAVUJE2 = FieldText(oSqlSelect, ControlSymbols._pridelene_orgstr2);
						}
						// The answered record's sender becomes this record's sender, and its
						// journal code and DRUH_POSTY1/2 are reused. lnROK_DENNIK is reset to
						// today's year even when the answered record came from another year.
						lcKTO_ODOSIELA = FieldText(oSqlSelect, ControlSymbols._odoslane_kto);
						lcNAZOV_ODOSIELA = FieldText(oSqlSelect, ControlSymbols._odoslane_popis);
						lcORGSTR_ODOSIELA1 = FieldText(oSqlSelect, ControlSymbols._odoslane_orgstr1);
						lcORGSTR_ODOSIELA2 = FieldText(oSqlSelect, ControlSymbols._odoslane_orgstr2);
						lcKodDennik = (string)FieldValue(oSqlSelect, ControlSymbols._kod_dennik);
						lnROK_DENNIK = (int)RT.Val(lcRokDennik);
						lcDRUH_POSTY1 = (string)FieldValue(oSqlSelect, ControlSymbols._druh_posty1);
						lcDRUH_POSTY2 = (string)FieldValue(oSqlSelect, ControlSymbols._druh_posty2);
						ldDATUM_OZNAM = __Date.NullDate();
						// ODPOVED_NA holds the answered number, VEC is prefixed to the answered
						// record's VEC, and D_ODOSLANIA loses its default.
						lcODPOVED_NA = lcEvcD;
						lcPOPIS_PONUKY = "Odpoveď na - " + lcEvcD;
						lcVEC = (string)((__Usual)"Odpoveď - " + FieldValue(oSqlSelect, ControlSymbols._vec));
						lcD_ODOSLANIA = "";
						CloseSelect(oSqlSelect);
					}
				}

				// Without a spis from a reply, the choice depends on G_VERSION. A branch either
				// finds a spis number in lnSpis, which is resolved to an id below, or creates a
				// new R_SPIS row through Insert_R_Spis, which returns the id directly.
				if (RT.Empty(lcID_SPIS))
				{
					if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
					{
						if (RT.__StringEquals(lcDRUH, "VJAZD"))
						{
							// For VJAZD the spis number comes from the owner window's cspisu, and
							// an empty number is only reported here. From ReportYear 2014 on, the
							// id lookup is also limited to today's year.
							lnSpis = (int)RT.Val((string)RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "cspisu"));
							if (RT.Empty(lnSpis))
								Util.OZT("Chyba", "Nezadaný spis");
							if (RT.Val(ReportYear) >= 2014)
								lcID_SPIS = (string)Util.SelectValueString(G_POSTA_DATABAZA + ".DBO.R_SPIS", "id_spis", "ROK_DENNIK=" + lcRokDennik + " and EVC_ROK = " + Core.AllTrim(RT.Str(lnSpis)));
							else
								lcID_SPIS = (string)Util.SelectValueString(G_POSTA_DATABAZA + ".DBO.R_SPIS", "id_spis", "EVC_ROK = " + Core.AllTrim(RT.Str(lnSpis)));
						}
						else if (DruhIn(lcDRUH, "PARKOVANIE", "VEREJ1", "VEREJ2", "FIRMY"))
						{
							// These kinds always get a new R_SPIS row through the nine-argument
							// form of Insert_R_Spis.
							lcID_SPIS = (string)Insert_R_Spis(lcKodDennik, lnROK_DENNIK, lcVEC, lcKTO_ODOSIELA, lcNAZOV_ODOSIELA, lcKTO_VYBAVUJE, lcPOPIS_VYBAVUJE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2);
						}
						else
						{
							// Other kinds reuse the spis matched by SpisWhere for today's year.
							// Only when no match is found (evc 0) is a new row inserted, using the
							// ten-argument form with an empty lcSpisExtra.
							lnSpis = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".DBO.R_SPIS", "evc", SpisWhere(lcRokDennik));
							if (lnSpis == 0)
								lcID_SPIS = (string)Insert_R_Spis(lcKodDennik, lnROK_DENNIK, lcVEC, lcKTO_ODOSIELA, lcNAZOV_ODOSIELA, lcKTO_VYBAVUJE, lcPOPIS_VYBAVUJE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2, lcSpisExtra);
						}
					}
					else if (RT.__StringEquals(G_VERSION, "Nové Mesto"))
					{
						lnSpis = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".DBO.R_SPIS", "evc", SpisWhere(lcRokDennik));
						if (lnSpis == 0)
							lcID_SPIS = (string)Insert_R_Spis(lcKodDennik, lnROK_DENNIK, lcVEC, lcKTO_ODOSIELA, lcNAZOV_ODOSIELA, lcKTO_VYBAVUJE, lcPOPIS_VYBAVUJE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2, lcSpisExtra);
					}
					else if (RT.__StringEquals(G_VERSION, "Obsanor"))
					{
						// For this version a non-empty G_SPIS takes priority over any lookup.
						if (!RT.Empty(G_SPIS))
						{
							lnSpis = G_SPIS;
						}
						else
						{
							lnSpis = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".DBO.R_SPIS", "evc", SpisWhere(lcRokDennik));
							if (lnSpis == 0)
								lcID_SPIS = (string)Insert_R_Spis(lcKodDennik, lnROK_DENNIK, lcVEC, lcKTO_ODOSIELA, lcNAZOV_ODOSIELA, lcKTO_VYBAVUJE, lcPOPIS_VYBAVUJE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2, lcSpisExtra);
						}
					}
					else
					{
						// Remaining versions use G_SPIS when ReportYear is today's year. Otherwise
						// they read the spis column of GCISPRISTUP filtered by year, G_INDKS[0]
						// and, with G_DANZNEHN, the format for G_ROZDEL; for G_ROZDEL 2 three
						// formats qualify.
						if (RT.__StringEquals(ReportYear, lcRokDennik))
						{
							lnSpis = G_SPIS;
						}
						else
						{
							string lcWhere = (string)((__Usual)("a_rok='" + lcRokDennik + "' and ksymbol='") + G_INDKS[0] + "'");
							if (G_DANZNEHN)
							{
								if (G_ROZDEL == 2)
									lcWhere = lcWhere + " and (format='byt' or format='stavby' or format='pozemky')";
								else if (G_ROZDEL == 31)
									lcWhere = lcWhere + " and format='pes'";
								else if (G_ROZDEL == 23)
									lcWhere = lcWhere + " and format='autpred'";
								else if (G_ROZDEL == 24)
									lcWhere = lcWhere + "and format='autnevyh'";
							}
							lnSpis = (int)Util.SelectValueNumeric(GCISPRISTUP, "spis", lcWhere);
						}
					}
				}

				// A spis number without an id must now map to an R_SPIS row of today's year. A
				// zero number or no matching row stops the method before anything is written.
				if (RT.Empty(lcID_SPIS))
				{
					if (RT.Empty(lnSpis))
					{
						Util.OZT("Upozornenie", "Nezadaný spis");
						return false;
					}
					lcID_SPIS = (string)Util.SelectValueString(G_POSTA_DATABAZA + ".DBO.R_SPIS", "id_spis", "ROK_DENNIK=" + lcRokDennik + " and EVC_ROK = " + Core.AllTrim(RT.Str(lnSpis)));
					if (RT.Empty(lcID_SPIS))
					{
						Util.OZT("Upozornenie", "Neexistujúci spis " + Core.AllTrim(RT.Str(lnSpis)));
						return false;
					}
				}

				int lnPORADIE = 0;
				// VALUES is positional with no column list, so the order of appended values must
				// match the R_ZAZNAM columns exactly. Adding, dropping or swapping one value
				// shifts every later column. Each helper appends its own trailing comma.
				string lcSql = "INSERT INTO " + G_POSTA_DATABAZA + ".dbo.R_ZAZNAM ";
				lcSql += "Values(";
				lcSql += SqlTextArg(lcId_zaznam);
				lcSql += SqlTextArg(lcKodDennik);
				lcSql += SqlNumber(lnROK_DENNIK);
				// Two literal zeros follow ROK_DENNIK, then come the spis id and PORADIE 0.
				lcSql += "0,0,";
				lcSql += SqlTextArg(lcID_SPIS);
				lcSql += SqlNumber(lnPORADIE);
				lcSql += SqlTextArg(lcLOKALNE);
				lcSql += SqlTextArg(lcDRUH_POSTY1);
				lcSql += SqlTextArg(lcDRUH_POSTY2);
				lcSql += SqlTextArg(lcDRUH_MEDIA);
				lcSql += SqlTextArg(lcVEC);
				// Date and time are written as a pair, and an empty date gives ten and five
				// spaces. ldDATUM_POD is today, so the filled branch runs, and the time is the
				// first five characters of Time(), hours and minutes.
				if (RT.Empty(ldDATUM_POD))
				{
					lcSql += "'" + Core.Space(10u) + "',";
					lcSql += "'" + Core.Space(5u) + "',";
				}
				else
				{
					lcSql += "'" + RT.DToC(ldDATUM_POD) + "',";
					lcSql += SqlTextArg(lcCAS_POD);
				}
				lcSql += SqlTextArg(lcPRIJAL_ORGSTR1);
				lcSql += SqlTextArg(lcPRIJAL_ORGSTR2);
				lcSql += SqlTextArg(lcPRIJAL_KTO);
				lcSql += SqlTextArg(lcPRIJAL_POPIS);
				lcSql += SqlTextArg(lcPOZN_PRIJAL);
				lcSql += SqlDate(ldDATUM_PRIJAL);
				lcSql += SqlTextArg(lcORGSTR_VYBAVUJE1);
				lcSql += SqlTextArg(lcORGSTR_VYBAVUJE2);
				lcSql += SqlTextArg(lcKTO_VYBAVUJE);
				lcSql += SqlTextArg(lcPOPIS_VYBAVUJE);
				lcSql += SqlTextArg(lcORGSTR_ODOSIELA1);
				lcSql += SqlTextArg(lcORGSTR_ODOSIELA2);
				lcSql += SqlTextArg(lcKTO_ODOSIELA);
				lcSql += SqlTextArg(lcNAZOV_ODOSIELA);
				lcSql += SqlDate(ldDATUM_ODOSL);
				lcSql += SqlTextArg(lcPOZN_ODOSL);
				// SqlDate writes ten spaces for the null dates, so the column count stays the
				// same.
				lcSql += SqlDate(ldDATUM_VYBAV);
				lcSql += SqlDate(ldDATUM_BEZ_ZS);
				lcSql += SqlTextArg(lcNAVRH_TEXT);
				lcSql += SqlTextArg(lcNAVRH_KTO);
				lcSql += SqlTextArg(lcNAVRH_SKD);
				lcSql += SqlTextArg(lcNAVRH_VYBKTO);
				lcSql += SqlTextArg(lcSPOSOB_DOSLANIA);
				lcSql += SqlDate(ldDATUM_OZNAM);
				lcSql += SqlDate(ldDATUM_VRAT);
				// ldDATUM_DORUC is a null date, so the blank pair is written here.
				if (RT.Empty(ldDATUM_DORUC))
				{
					lcSql += "'" + Core.Space(10u) + "',";
					lcSql += "'" + Core.Space(5u) + "',";
				}
				else
				{
					lcSql += "'" + RT.DToC(ldDATUM_DORUC) + "',";
					lcSql += SqlTextArg(lcCAS_DORUC);
				}
				lcSql += SqlTextArg(lcSUVISI_TEXT);
				lcSql += SqlTextArg(lcODPOVED_NA);
				lcSql += SqlTextArg(lcAKCIA_POPIS);
				lcSql += SqlNumber(lnEPRIPISANE);
				lcSql += SqlNumber(lnEDORUCENE);
				lcSql += SqlTextArg(lcTYP_ZASIELKY);
				lcSql += SqlTextArg(lcPOSTA);
				// Postage goes in as an unquoted number: Str with width 8 and 2 decimals, trimmed,
				// with any comma turned into a dot. So 1.55 stays 1.55 and 0 becomes 0.00.
				lcSql += RT.StrTran(Core.AllTrim(RT.Str(lnPOSTOVNE, 8, 2)), ",", ".") + ",";
				lcSql += SqlTextArg(lcPOPIS_PONUKY);
				lcSql += SqlTextArg(lcMENO_POTVRDIL);
				lcSql += SqlTextArg(lcTYP_POTVRD);
				lcSql += SqlTextArg(lcKOREPOSTA);
				lcSql += SqlNumber(lnDRUH_POSTY);
				lcSql += SqlTextArg(lcD_ODOSLANIA);
				lcSql += SqlTextArg(lcCIS_ROZH);
				// An empty literal comes next, then the address block. The last address value has
				// no trailing comma, so the values after it are appended with a leading comma.
				lcSql += "'',";

				int lnAdrCislo1 = 0;
				int lnAdrCislo2 = 0;
				int lnAdrCislo3 = 0;
				string lcAdrText1 = "";
				// CISLO_KONANIA is inserted empty; the UPDATE below fills it, and the read-back
				// treats an empty value as a failure.
				string lcCISLO_KONANIA = "";
				string lcAdrUlica = lcUlica;
				string lcAdrText2 = "";
				// Pads the postcode to five characters with "0".
				string lcAdrPsc = (string)Util.rightJustify(lcPsc, 5, "0");
				string lcAdrMesto = lcMesto;
				string lcAdrText3 = "";
				lcSql += SqlNumber(lnAdrCislo1);
				lcSql += "'" + SqlEscape(lcAdrText1) + "',";
				lcSql += "'" + SqlEscape(lcCISLO_KONANIA) + "',";
				lcSql += "'" + SqlEscape(lcAdrUlica) + "',";
				lcSql += SqlNumber(lnAdrCislo2);
				lcSql += "'" + SqlEscape(lcAdrText2) + "',";
				lcSql += SqlNumber(lnAdrCislo3);
				lcSql += "'" + SqlEscape(lcAdrPsc) + "',";
				lcSql += "'" + SqlEscape(lcAdrMesto) + "'";
				// The name column holds the fakt_adresa name when that address was used. Otherwise
				// it holds surname, first name and title, with commas removed from the first two.
				if (lnPocetFakt > 0 && GPosta_ZohladniFaktAdresu)
					lcSql += ",'" + SqlEscape(lcFaktMeno) + "'";
				else
					lcSql += ",'" + SqlEscape(RT.StrTran(lcPriezv, ",", "") + " " + RT.StrTran(lcMeno, ",", "") + " " + lcTitul) + "'";
				lcSql += ",'" + SqlEscape(lcAdrText3) + "'";
				// With aTalmelorOknoUpvs[0] and G_ZENMENEX, this column is read from evidpopl:
				// datum_podania for two G_VERSION values and idgovis for the rest. Otherwise it
				// stays empty.
				if ((bool)aTalmelorOknoUpvs[0] && G_ZENMENEX)
				{
					string lcGovis;
					if (RT.__StringEquals(G_VERSION, "Obsanor") || RT.__StringEquals(G_VERSION, "Staré Mesto"))
						lcGovis = Core.AllTrim((string)Util.SelectValueString("evidpopl", "datum_podania", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS))));
					else
						lcGovis = Core.AllTrim((string)Util.SelectValueString("evidpopl", "idgovis", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS))));
					lcSql += ",'" + SqlEscape(lcGovis) + "'";
				}
				else
				{
					lcSql += ",''";
				}
				lcSql += ",'','',0";
				lcSql += ")";
				// On failure ExecuteStatement has already sent Rollback and shown the SQL.
				if (!ExecuteStatement(lcSql, "Chyba pri zápise do pošty"))
					return false;

				// Slot 7 of aTalmelorOknoUpvs receives the new id before the numbering UPDATE
				// runs.
				aTalmelorOknoUpvs[7] = lcId_zaznam;
				string lcIdZamVybav = Core.AllTrim(lcKTO_VYBAVUJE);
				// CISLO_KONANIA is built from the paramsam row with kod 'CisloKonania' by
				// replacing SPIS, EVC, ROK, SKRORG1, SKRORG2 and SKRZAM in that order, so
				// "SPIS/EVC" with evc_rok 12 and evc_zaznam_rok 345 becomes "12/345". The
				// abbreviations come from the handler's active R_ADRESY row and its org joins. If
				// no such row matches, nothing is updated and CISLO_KONANIA stays empty.
				if (RT.__StringEquals(G_VERSION, "Seltelor"))
				{
					// This G_VERSION qualifies every column with G_POSTA_DATABAZA. The other form
					// names the tables bare in SET and WHERE, while its FROM list is still
					// qualified.
					lcSql = "    UPDATE " + G_POSTA_DATABAZA + ".dbo.[r_zaznam] SET " + G_POSTA_DATABAZA + ".dbo.[r_zaznam].[cislo_konania] = ";
					lcSql += "            REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(" + G_POSTA_DATABAZA + ".dbo.[paramsam].[hodnota], ";
					lcSql += "            'SPIS', CASE WHEN " + G_POSTA_DATABAZA + ".dbo.[r_spis].[evc_rok] is null THEN '' ELSE CONVERT(VARCHAR," + G_POSTA_DATABAZA + ".dbo.[r_spis].[evc_rok]) end), ";
					lcSql += "            'EVC', CONVERT(VARCHAR," + G_POSTA_DATABAZA + ".dbo.[r_zaznam].[evc_zaznam_rok])), ";
					lcSql += "            'ROK', CONVERT(VARCHAR," + G_POSTA_DATABAZA + ".dbo.[r_zaznam].[rok_dennik])), ";
					lcSql += "            'SKRORG1', RTrim(" + G_POSTA_DATABAZA + ".dbo.[r_orgstr1].[skratka])), ";
					lcSql += "            'SKRORG2', RTrim(" + G_POSTA_DATABAZA + ".dbo.[r_orgstr2].[skratka])), ";
					lcSql += "            'SKRZAM', RTrim(" + G_POSTA_DATABAZA + ".dbo.[r_adresy].[skratka_zam])) ";
					lcSql += "    FROM " + G_POSTA_DATABAZA + ".dbo.paramsam, " + G_POSTA_DATABAZA + ".dbo.r_adresy, " + G_POSTA_DATABAZA + ".dbo.r_orgstr1,";
					lcSql += G_POSTA_DATABAZA + ".dbo.r_orgstr2, " + G_POSTA_DATABAZA + ".dbo.r_zaznam ";
					lcSql += "    LEFT JOIN " + G_POSTA_DATABAZA + ".dbo.r_spis ON " + G_POSTA_DATABAZA + ".dbo.[r_zaznam].[id_spis] = " + G_POSTA_DATABAZA + ".dbo.[r_spis].[id_spis] ";
					lcSql += "    WHERE " + G_POSTA_DATABAZA + ".dbo.[paramsam].[kod] = 'CisloKonania' AND " + G_POSTA_DATABAZA + ".dbo.[r_adresy].[orgstr1] = " + G_POSTA_DATABAZA + ".dbo.[r_orgstr1].[id] AND ";
					lcSql += "    (" + G_POSTA_DATABAZA + ".dbo.[r_adresy].[orgstr1] + " + G_POSTA_DATABAZA + ".dbo.[r_adresy].[orgstr2]) = (" + G_POSTA_DATABAZA + ".dbo.[r_orgstr2].[orgstr1] + " + G_POSTA_DATABAZA + ".dbo.[r_orgstr2].[id]) AND ";
					lcSql += "    " + G_POSTA_DATABAZA + ".dbo.[r_adresy].[aktivny] = 'A' AND";
					lcSql += "    " + G_POSTA_DATABAZA + ".dbo.[r_adresy].[id_zam] = '" + SqlEscape(lcIdZamVybav) + "' ";
					lcSql += "    AND " + G_POSTA_DATABAZA + ".dbo.[r_zaznam].[id_zaznam] = '" + SqlEscape(Core.AllTrim(lcId_zaznam)) + "' ";
				}
				else
				{
					lcSql = "    UPDATE [r_zaznam] SET [r_zaznam].[cislo_konania] = ";
					lcSql += "            REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE([paramsam].[hodnota], ";
					lcSql += "            'SPIS', CASE WHEN [r_spis].[evc_rok] is null THEN '' ELSE CONVERT(VARCHAR,[r_spis].[evc_rok]) end), ";
					lcSql += "            'EVC', CONVERT(VARCHAR,[r_zaznam].[evc_zaznam_rok])), ";
					lcSql += "            'ROK', CONVERT(VARCHAR,[r_zaznam].[rok_dennik])), ";
					lcSql += "            'SKRORG1', RTrim([r_orgstr1].[skratka])), ";
					lcSql += "            'SKRORG2', RTrim([r_orgstr2].[skratka])), ";
					lcSql += "            'SKRZAM', RTrim([r_adresy].[skratka_zam])) ";
					lcSql += "    FROM " + G_POSTA_DATABAZA + ".dbo.paramsam, " + G_POSTA_DATABAZA + ".dbo.r_adresy, " + G_POSTA_DATABAZA + ".dbo.r_orgstr1,";
					lcSql += G_POSTA_DATABAZA + ".dbo.r_orgstr2, " + G_POSTA_DATABAZA + ".dbo.r_zaznam ";
					// The LEFT JOIN lets a record without a matching spis still be numbered, with
					// SPIS replaced by an empty string.
					lcSql += "    LEFT JOIN " + G_POSTA_DATABAZA + ".dbo.r_spis ON [r_zaznam].[id_spis] = [r_spis].[id_spis] ";
					lcSql += "    WHERE [paramsam].[kod] = 'CisloKonania' AND [r_adresy].[orgstr1] = [r_orgstr1].[id] AND ";
					lcSql += "    ([r_adresy].[orgstr1] + [r_adresy].[orgstr2]) = ([r_orgstr2].[orgstr1] + [r_orgstr2].[id]) AND ";
					lcSql += "    [r_adresy].[aktivny] = 'A' AND";
					lcSql += "    [r_adresy].[id_zam] = '" + SqlEscape(lcIdZamVybav) + "' ";
					lcSql += "    AND [r_zaznam].[id_zaznam] = '" + SqlEscape(Core.AllTrim(lcId_zaznam)) + "' ";
				}
				if (!ExecuteStatement(lcSql, "Chyba pri zápise do pošty"))
					return false;

				// Indexes the spis with the handler first and the sender second; the reply branch
				// below calls it again with the two roles swapped.
				if (!(bool)NAPLN_R_SPIS_INDEX(lnROK_DENNIK, lcID_SPIS, lcKTO_VYBAVUJE, lcLOKALNE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2, lcKTO_ODOSIELA, lcORGSTR_ODOSIELA1, lcORGSTR_ODOSIELA2))
					return false;
				// This commit comes before the read-back checks, so a failure found below leaves
				// the committed row in place; that message therefore asks for manual removal.
				RT.__InternalSend(AsUsual(oShellOkno), "commit", new __Usual[0]);

				// Reads back the CISLO_KONANIA set by the UPDATE and the EVC_ZAZNAM_ROK of the new
				// row, and publishes both in globals. A zero number or an empty CISLO_KONANIA
				// fails the call.
				string lcZaznamWhere = "ROK_DENNIK=" + lcRokDennik + " and ID_ZAZNAM='" + SqlEscape(lcId_zaznam) + "'";
				lcCISLO_KONANIA = Core.AllTrim((string)Util.SelectValueString(G_POSTA_DATABAZA + ".dbo.r_zaznam", "CISLO_KONANIA", lcZaznamWhere));
				G_TALMELOR_CISDOKL = lcCISLO_KONANIA;
				G_CISLO_KONANIA = lcCISLO_KONANIA;
				GID_ZAZNAM_INSERT = lcId_zaznam;
				GEvcZaznamRok = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".dbo.r_zaznam", "EVC_ZAZNAM_ROK", lcZaznamWhere);
				if (GEvcZaznamRok == 0 || RT.Empty(lcCISLO_KONANIA))
				{
					Util.OZT("Chyba-EvcZaznamRok=0 alebo prázdne číslo konania", "Chyba pri inserte záznamu do pošty - je nutné manuálne vymazanie chybného záznamu");
					return false;
				}
				// Confirms that the spis id resolves to an R_SPIS row with a non-zero EVC_ROK.
				int lnEVC_ROK = (int)Util.SelectValueNumeric(G_POSTA_DATABAZA + ".dbo.R_SPIS", "EVC_ROK", "ID_SPIS='" + SqlEscape(lcID_SPIS) + "'");
				if (RT.Empty(lnEVC_ROK))
				{
					Util.OZT("ID_SPIS:" + lcID_SPIS, "Nenašiel sa EVC_ROK v R_SPIS");
					return false;
				}

				// For this G_VERSION, VEC is trimmed of outer spaces and gets a line break, an
				// underscore and the CISLO_KONANIA appended.
				if (RT.__StringEquals(G_VERSION, "Nové Mesto"))
				{
					lcSql = "update " + G_POSTA_DATABAZA + ".dbo.r_zaznam set VEC='" + SqlEscape(Core.RTrim(Core.LTrim(lcVEC)) + "\r\n_" + lcCISLO_KONANIA) + "'";
					lcSql += " where id_zaznam='" + SqlEscape(lcId_zaznam) + "'";
					if (!ExecuteStatement(lcSql, "Nové Mesto - Chyba pri update"))
						return false;
				}

				// The reply condition is checked again on the owner window. When true, the
				// answered row in year lcRokOdpovede gets VYBAVENE_POZNAMKA pointing to the new
				// EVC_ZAZNAM_ROK, and it takes the spis id only if its own id_spis is empty.
				uServer = RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "server");
				if (__Usual.__InexactNotEquals(RT.__InternalSend(uServer, "FIELDInfo", new __Usual[] { 1, "EVC_ZAZNAM_D" }), __Usual._NIL) &&
					!RT.Empty(RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "evc_zaznam_D")))
				{
					lcSql = "update " + G_POSTA_DATABAZA + ".dbo.r_zaznam set VYBAVENE_POZNAMKA='Odpoveď-" + Core.AllTrim(RT.Str(GEvcZaznamRok)) + "'";
					lcSql += " where ROK_DENNIK=" + lcRokOdpovede + " and evc_zaznam_rok=" + SqlNumberText((string)RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "evc_zaznam_D"));
					if (!ExecuteStatement(lcSql, "Chyba pri update"))
						return false;
					lcSql = "update " + G_POSTA_DATABAZA + ".dbo.r_zaznam set id_spis='" + SqlEscape(lcID_SPIS) + "'";
					lcSql += " where ROK_DENNIK=" + lcRokOdpovede + "  and evc_zaznam_rok=" + SqlNumberText((string)RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "evc_zaznam_D"));
					lcSql += " and len(id_spis)=0";
					if (!ExecuteStatement(lcSql, "Chyba pri update"))
						return false;
					if (!(bool)NAPLN_R_SPIS_INDEX(lnROK_DENNIK, lcID_SPIS, lcKTO_ODOSIELA, lcLOKALNE, lcORGSTR_ODOSIELA1, lcORGSTR_ODOSIELA2, lcKTO_VYBAVUJE, lcORGSTR_VYBAVUJE1, lcORGSTR_VYBAVUJE2))
						return false;
				}

				// The DMS write runs only with aTalmelorOknoUpvs[0], G_ZENMENEX and an empty
				// G_T_FORMULAR. A -1 result is reported but does not fail the call.
				if ((bool)aTalmelorOknoUpvs[0] && G_ZENMENEX && RT.Len((__Usual)G_T_FORMULAR) == 0u)
				{
					int nPostaResult = (int)Util.WS_ZapisDoDMS_ZENMENEX("pošta", lcId_zaznam, 0, lcKodPosta, __Usual._NIL, "INSERT_R_ZAZNAM");
					if (nPostaResult == -1)
						Util.OZT("INSERT_R_ZAZNAM", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
				}

				// NaplnCiskon goes to the owner window only when its Caption is non-empty,
				// contains none of the excluded substrings (checked in lower case) and lcDRUH
				// qualifies. A false result fails the call although the record is already
				// committed.
				string lcCaption = (string)RT.IVarGet(__Usual.ToObject(pVlastnikOkno), "Caption");
				string lcCaptionLower = Core.Lower(lcCaption);
				if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
				{
					if (!RT.Empty(Core.AllTrim(lcCaption)) && Core.At("nedopl", lcCaptionLower) == 0u && Core.At("dovyrub", lcCaptionLower) == 0u && Core.At("doklady", lcCaptionLower) == 0u)
					{
						// Here a caption containing sankčn, úrok or pokut also qualifies, whatever
						// lcDRUH is.
						if (DruhIn(lcDRUH, "VEREJ", "PES", "AUTNEVYH", "AUTPRED", "VJAZD", "ODTAH", "PARKOVANIE", "VEREJ1", "VEREJ2", "FIRMY", "PARKKARTY", "RYBARSKE") ||
							Core.At("sankčn", lcCaptionLower) > 0u || Core.At("úrok", lcCaptionLower) > 0u || Core.At("pokut", lcCaptionLower) > 0u ||
							DruhIn(lcDRUH, "ROZVOJ", "TERASY"))
						{
							if (!(bool)RT.__InternalSend(pVlastnikOkno, "NaplnCiskon", new __Usual[] { lcCISLO_KONANIA }))
								return false;
						}
					}
				}
				else
				{
					if (!RT.Empty(Core.AllTrim(lcCaption)) && Core.At("nedopl", lcCaptionLower) == 0u && Core.At("pokut", lcCaptionLower) == 0u &&
						Core.At("sankčn", lcCaptionLower) == 0u && Core.At("dovyrub", lcCaptionLower) == 0u)
					{
						// Besides the four listed kinds, any lcDRUH starting with URAD qualifies.
						if (DruhIn(lcDRUH, "VEREJ", "PES", "AUTNEVYH", "AUTPRED") || RT.__StringEquals(Core.Left(lcDRUH, 4u), "URAD"))
						{
							if (!(bool)RT.__InternalSend(pVlastnikOkno, "NaplnCiskon", new __Usual[] { lcCISLO_KONANIA }))
								return false;
						}
					}
				}

				// A second commit follows the statements run after the first one.
				// G_TALMELOR_MIESTO takes the new id only on this full-success path.
				RT.__InternalSend(AsUsual(oShellOkno), "commit", new __Usual[0]);
				G_TALMELOR_MIESTO = lcId_zaznam;
				return true;
			}
			finally
			{
				// The caller's slot x[3] receives pBezOtazky after the defaulting and forcing,
				// even on an early return or an exception, but only when at least four arguments
				// were passed.
				if (lnArgs >= 4)
					x[3] = pBezOtazky;
			}
		}

		/// <summary>
		/// Wraps an object in a __Usual for late-bound calls and VO constructors.
		/// </summary>
		private static __Usual AsUsual(object value)
		{
			return new __Usual(value);
		}

		/// <summary>
		/// Runs a query on oSpojenie1; the caller must close the returned select with CloseSelect.
		/// </summary>
		private static VO.SQLSelect RunSelect(string lcSelect)
		{
			VO.SQLSelect oSelect = new VO.SQLSelect(lcSelect, AsUsual(oSpojenie1));
			oSelect.Execute();
			return oSelect;
		}

		/// <summary>
		/// True when Util.ShowSelError_xide returns false for the select; every caller then returns
		/// false at once.
		/// </summary>
		private static bool SelectFailed(VO.SQLSelect oSelect)
		{
			return !(bool)Util.ShowSelError_xide(false, false, AsUsual(oSelect));
		}

		/// <summary>
		/// A result counts as empty only when the cursor is at both EoF and BoF, which is the state
		/// of a select with no rows.
		/// </summary>
		private static bool IsEmptyResult(VO.SQLSelect oSelect)
		{
			return (bool)((VO.DataServer)oSelect).EoF && (bool)((VO.DataServer)oSelect).BoF;
		}

		private static void CloseSelect(VO.SQLSelect oSelect)
		{
			((VO.DataServer)oSelect).Close();
		}

		private static __Usual FieldValue(VO.SQLSelect oSelect, __Usual uField)
		{
			return ((VO.DataServer)oSelect).FIELDGET(uField);
		}

		/// <summary>
		/// Casts the field value to string and trims both sides; used for values that are compared
		/// or copied as text.
		/// </summary>
		private static string FieldText(VO.SQLSelect oSelect, __Usual uField)
		{
			return Core.AllTrim((string)FieldValue(oSelect, uField));
		}

		/// <summary>
		/// Builds the WHERE text for the spis of the current G_RODCIS and G_INDKS[0] in the given
		/// year, in the form "rok_dennik=&lt;year&gt; and DAN_RODCIS=&lt;number&gt; and
		/// DAN_KS='&lt;ks&gt;'".
		/// </summary>
		private static __Usual SpisWhere(string lcRokDennik)
		{
			return (__Usual)("rok_dennik=" + Core.AllTrim(lcRokDennik) + " and DAN_RODCIS=" + Core.AllTrim(RT.Str(G_RODCIS)) + " and DAN_KS='") + G_INDKS[0] + "'";
		}

		/// <summary>
		/// True when lcDRUH matches any listed value under RT.__StringEquals; an empty list gives
		/// false.
		/// </summary>
		private static bool DruhIn(string lcDRUH, params string[] aHodnoty)
		{
			foreach (string lcHodnota in aHodnoty)
			{
				if (RT.__StringEquals(lcDRUH, lcHodnota))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Runs one statement through the shell window's StmtExec. On failure it sends Rollback,
		/// shows lcSql under the lcNadpis heading and returns false.
		/// </summary>
		private static bool ExecuteStatement(string lcSql, string lcNadpis)
		{
			if (!(bool)RT.__InternalSend(AsUsual(oShellOkno), "StmtExec", new __Usual[] { lcSql }))
			{
				RT.__InternalSend(AsUsual(oShellOkno), "Rollback", new __Usual[0]);
				Util.OZT(lcNadpis, lcSql);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Doubles single quotes for a SQL string literal; null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		/// <summary>
		/// Trims, escapes and quotes the value, then adds a comma, ready for the VALUES list.
		/// </summary>
		private static string SqlTextArg(string value)
		{
			return "'" + SqlEscape(Core.AllTrim(value)) + "',";
		}

		/// <summary>
		/// An empty date becomes ten spaces in quotes. Otherwise the DToC text is used, so the
		/// format follows the current date settings.
		/// </summary>
		private static string SqlDate(__Date value)
		{
			if (RT.Empty(value))
				return "'" + Core.Space(10u) + "',";
			return "'" + RT.DToC(value) + "',";
		}

		/// <summary>
		/// Writes the integer as trimmed Str text followed by a comma.
		/// </summary>
		private static string SqlNumber(int value)
		{
			return Core.AllTrim(RT.Str(value)) + ",";
		}

		/// <summary>
		/// Parses the text with Val and prints it back, so only a number reaches the SQL.
		/// </summary>
		private static string SqlNumberText(string value)
		{
			return Core.AllTrim(RT.Str(RT.Val(value)));
		}
	}
}
