/*
 * Runs the print action of the template window: it unpacks up to eight optional arguments, resets
 * many shared Global.Functions fields, and reads the selected template row (through TalmelorPole)
 * and the owner window's current record (through VlastnikPole). It then runs a series of checks
 * that can stop the run early and return NIL. Finally it dispatches to one output routine chosen
 * in order by template path, output type cVystup (hrz, hrm/hrr/hrh, rpt, exe), program RP2 or
 * document kind (VS, ZMLUVY, tax return), falling back to TalmelorRIA. The called routines read
 * the Global.Functions fields set here, so the resets and assignments must happen before dispatch.
 * Exceptions are caught and shown in a dialog, and normal completion returns the window itself.
 */
using System;
using System.IO;
using vs2012lib;

public partial class TalmelorOkno : VO.DataWindow
{
	/// <summary>
	/// The attribute lists the eight positional parameter names in call order, and the method body
	/// maps x[0]..x[7] onto them in that same order.
	/// </summary>
	[XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pEmail", "pPohlad", "pAutZostava", "pUpvs", "pTypOdoslaniaDoUpvs", "pVystupnyFormat", "pOdoslaniedOuPVS", "pTypSchvalovaciehoProcesu" })]
	virtual public XSharp.__Usual btntlac(params XSharp.__Usual[] x)
	{
		// y is the number of supplied arguments, and a null array counts as zero. For example, a
		// call with two arguments fills pEmail and pPohlad, and the other six become NIL.
		int y = x?.Length ?? 0;
		XSharp.__Usual pEmail = y >= 1 ? x[0] : XSharp.__Usual._NIL;
		XSharp.__Usual pPohlad = y >= 2 ? x[1] : XSharp.__Usual._NIL;
		XSharp.__Usual pAutZostava = y >= 3 ? x[2] : XSharp.__Usual._NIL;
		XSharp.__Usual pUpvs = y >= 4 ? x[3] : XSharp.__Usual._NIL;
		XSharp.__Usual pTypOdoslaniaDoUpvs = y >= 5 ? x[4] : XSharp.__Usual._NIL;
		XSharp.__Usual pVystupnyFormat = y >= 6 ? x[5] : XSharp.__Usual._NIL;
		XSharp.__Usual pOdoslaniedOuPVS = y >= 7 ? x[6] : XSharp.__Usual._NIL;
		XSharp.__Usual pTypSchvalovaciehoProcesu = y >= 8 ? x[7] : XSharp.__Usual._NIL;

		// Working values start empty so that branches which never assign them pass empty strings
		// on. For example, cTypeImport is set only on the non-automatic path, and cVysledok stays
		// empty unless ZobrazDokumentZPosty runs.
		string cDruhDokl = "";
		string cSetProc = "";
		string cHeslo = "";
		string cProgram = "";
		string cVzor = "";
		string cIns = "";
		string cSQL = "";
		string cTyp = "";
		string cDruhPredpisu = "";
		string cEvc = "";
		string cWhereDoklady = "";
		string cTmst = "";
		string cWhereDMS = "";
		string cPesIDS1 = "";
		string cVystup = "";
		string cWhereU = "";
		string cArchive = "";
		string cIdUpvs = "";
		string cSubName = "";
		string cFUBKySuctomNieci = "";
		string cTypeImport = "";
		string cVysledok = "";
		string cParam = "";
		string cVzorDayType = "";
		string cWHERE_HRM = "";
		string cTmpV_Old = "";
		// sSelect is reused for the two direct SQL reads below, the pesidzanik lookup and the
		// zmluvy lookup, and stays null otherwise.
		VO.SQLSelect sSelect = null;
		int nCount = 0;
		int nPocetDokladov = 0;
		int nPocetDMS = 0;
		int nPesids = 0;
		int nOrder = 0;
		uint nPoz = 0;
		// This flag is set as the inverse of pPohlad below and is passed to the TalmelorRIA,
		// TalmelorDP, TalmelorEXE and RunWord paths.
		bool GbezzapisuDoPosty = false;
		bool lNep = false;
		bool lIbaDMS = false;
		// nUhrt is assigned only inside the payment check for the rozh99eods10 templates.
		XSharp.__Float nUhrt;
		XSharp.__Usual retVal = default;

		// Reads a named field of the current row of oSFSub_Form3's server through late-bound
		// IVarGet. Every template attribute (T_VZOR, T_RIAD, T_DOKLAD and so on) comes from
		// whichever row is selected there.
		XSharp.__Usual TalmelorPole(string cPole) => XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oSFSub_Form3.Server), cPole);
		// Reads a named field from the server of the owner window, the record the document is
		// printed for (rodcis, rodcis1, ID_UPVS, tmst).
		XSharp.__Usual VlastnikPole(string cPole) => XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(OwnerWindow, "server")), cPole);

		// Decides whether the owner's document view is refilled after writing. It returns false
		// for an empty caption, for a caption holding any listed fragment, for "úrok"/"doklad"
		// when lAjUrokADoklad is set, or for a blocked format. Otherwise it returns true. For
		// example, caption "Doklady" returns false with lAjUrokADoklad and can return true without
		// it.
		bool PotrebneNaplnitDoklady(bool lAjUrokADoklad)
		{
			string cCaption = (string)XSharp.RT.Functions.IVarGet(OwnerWindow, "Caption");
			if (XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim(cCaption)))
				return false;
			// Lowercasing makes the fragment tests case-insensitive, e.g. "Pokuty" matches
			// "pokut".
			cCaption = XSharp.Core.Functions.Lower(cCaption);
			if (XSharp.Core.Functions.At("nedopl", cCaption) > 0 || XSharp.Core.Functions.At("pokut", cCaption) > 0 || XSharp.Core.Functions.At("sankčn", cCaption) > 0 || XSharp.Core.Functions.At("dovyrub", cCaption) > 0)
				return false;
			if (lAjUrokADoklad && (XSharp.Core.Functions.At("úrok", cCaption) > 0 || XSharp.Core.Functions.At("doklad", cCaption) > 0))
				return false;
			// The element at index 0 of G_FORMAT_BEZ_ROK is the format tested against the fixed
			// list and the MAJETOK prefix.
			XSharp.__Usual uFormat = Global.Functions.G_FORMAT_BEZ_ROK[0];
			foreach (string cFormat in new string[] { "VJAZD", "ODTAH", "PARKKARTY", "RYBARSKE", "PARKOVANIE", "VEREJ1", "VEREJ2", "FIRMY", "ROZVOJ", "TERASY" })
			{
				if (XSharp.__Usual.__InexactEquals(uFormat, cFormat))
					return false;
			}
			// Only the first seven characters are compared, so any format that begins with MAJETOK
			// also returns false.
			return !XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left((string)uFormat, 7), "MAJETOK");
		}

		try
		{
			Konzola.WriteBeginningLine("TalmelorOkno.btnTalmelor()");
			// These globals are cleared at the start of each run so that values from a previous
			// print are not read by the routines called later.
			Global.Functions.GBezZapisuDoPosty = false;
			Global.Functions.G_TalmelorVzor_dzn = "";
			Global.Functions.G_IBAN_CISBANUCET = "";
			Global.Functions.G_BIC_CISBANUCET = "";
			Global.Functions.G_KONSYM_CISBANUCET = "";
			Global.Functions.G_VARSYM = "";

			// A missing pEmail becomes false so that the later if (pEmail) tests and the
			// aTalmelorOknoUpvs[8] assignment see a boolean.
			if (pEmail == XSharp.__Usual._NIL)
				pEmail = false;

			// From year 2013 on, when G_DANZNEHN is set, the document timestamp is fetched from
			// the evidence browse window by a late-bound send; otherwise it is cleared. For years
			// before 2013, G_TMST keeps its previous value.
			if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
			{
				if (Global.Functions.G_DANZNEHN)
					Global.Functions.G_TMST = (string)XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oEvidOknoBr, "ZistiTmstDokladu");
				else
					Global.Functions.G_TMST = "";
			}

			if (pOdoslaniedOuPVS == XSharp.__Usual._NIL)
				pOdoslaniedOuPVS = false;
			if (pTypSchvalovaciehoProcesu == XSharp.__Usual._NIL)
				pTypSchvalovaciehoProcesu = "";

			// These are per-document identifiers filled by the insert and generation routines, so
			// they are reset before any of them runs.
			Global.Functions.G_TALMELOR_CISDOKL = XSharp.__Usual._NIL;
			Global.Functions.GEvcZaznamRok = 0;
			Global.Functions.GID_ZAZNAM_INSERT = "";
			Global.Functions.G_CISLO_ROZHODNUTIA = "";
			Global.Functions.G_TALMELOR_MIESTO = "";
			Global.Functions.G_CISLO_KONANIA = "";

			// The ten slots, zero-based, as used here: [0] send to UPVS, [1] archive name, [2]
			// ID_UPVS, [3] send type, [4] output format, [5] pOdoslaniedOuPVS, [8] email, [9]
			// DMS-only. Slots 6 and 7 stay empty in this method.
			Global.Functions.aTalmelorOknoUpvs = new XSharp.__Array(new XSharp.__Usual[] { false, "", "", "", "", false, "", "", false, false });
			if (pEmail)
				Global.Functions.aTalmelorOknoUpvs[8] = true;

			// obalka sa zapisuje iba do DMS
			lIbaDMS = XSharp.__Usual.__InexactEquals(TalmelorPole("T_IbaDMS"), ".T.");
			if (!lIbaDMS)
				lIbaDMS = (bool)chkZapisBezTlace;
			Global.Functions.aTalmelorOknoUpvs[9] = lIbaDMS;

			// cParam only builds a diagnostic text for the debug log below. For example, with no
			// pUpvs and email on, it starts with "pUpvs=" and ends with " EMAIL" plus the
			// G_T_FORMULAR part.
			cParam = "pUpvs=" + (pUpvs != XSharp.__Usual._NIL ? "ANO" : "");
			cParam = cParam + " GPriamyZapisDoPosty=" + Global.Functions.GPriamyZapisDoPosty;
			cParam = cParam + " G_Talmelor_cez_SQL=" + (!Global.Functions.G_Talmelor_cez_SQL ? "NIE" : "ANO");
			cParam = cParam + " GDMScezSQL=" + (!Global.Functions.GDMSCezSQL ? "NIE" : "ANO");
			cParam = cParam + " G_TalmelorDMS=" + Global.Functions.G_TalmelorDMS;
			if (pEmail)
				cParam = cParam + " EMAIL";

			Global.Functions.G_T_FORMULAR = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_FORMULAR"));
			Global.Functions.G_TypSchvalovaciehoProcesu = 0;
			// The approval process type is taken only for these three form kinds: the first three
			// characters go through Val, so "12 xyz" gives 12 and non-numeric text gives 0.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "VseobecnaAgenda") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyList") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_T_FORMULAR, "UradnyDokument"))
			{
				if (!XSharp.RT.Functions.Empty(pTypSchvalovaciehoProcesu))
					Global.Functions.G_TypSchvalovaciehoProcesu = (int)XSharp.RT.Functions.Val(XSharp.Core.Functions.Left((string)pTypSchvalovaciehoProcesu, 3));
			}

			cParam = cParam + " G_T_FORMULAR=" + Global.Functions.G_T_FORMULAR;

			// Both log writes happen only when pVystupnyFormat was not supplied.
			if (pVystupnyFormat == XSharp.__Usual._NIL)
				UtilityFunctions.Functions.OztWrite(new XSharp.__Usual[] { 1, "OZT_TLAČ", Check_OpakTalmelor, "btnTlač", XSharp.__Usual._NIL, XSharp.__Usual._NIL, true });
			if (pVystupnyFormat == XSharp.__Usual._NIL)
				UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { 1, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "Nastavenie aTalmelorOknoUpvs", cParam });

			// The UPVS block runs only when pUpvs is supplied and true; otherwise slot [0] stays
			// false from the array built above.
			if (pUpvs != XSharp.__Usual._NIL && (bool)pUpvs)
			{
				bool lMaIdUpvs;
				// When G_DANZNEHN is set, the ID_UPVS is looked up in the table named cSubName
				// followed by the year. For example, cSubName "sub" with year "2019" gives table
				// "sub2019". This lookup happens only from 2018 on with G_OPBK set and a non-empty
				// cSubName. Otherwise the owner record's field decides.
				if (Global.Functions.G_DANZNEHN)
				{
					cSubName = (string)TALMELOR.Functions.NaplnSubName(Global.Functions.G_RODCIS);
					if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK) && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2018 && !XSharp.RT.Functions.Empty(cSubName))
						cIdUpvs = (string)UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { cSubName + Global.Functions.G_ROK, "ID_UPVS", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " and len(id_upvs)>0" });
					else
						cIdUpvs = "";
					lMaIdUpvs = !XSharp.RT.Functions.Empty(cIdUpvs);
				}
				else
					lMaIdUpvs = !XSharp.RT.Functions.Empty(VlastnikPole("ID_UPVS"));

				// The confirmation is asked only when an ID exists and pOdoslaniedOuPVS is true.
				// Answering no returns NIL before any globals tied to the template are set.
				if (lMaIdUpvs && (bool)pOdoslaniedOuPVS)
				{
					if (!UtilityFunctions.Functions.OznamOtazka(new XSharp.__Usual[] { "Zaslanie do UPVS", TalmelorPole("T_POPIS") + "\r\n" + "\r\n" + "Chceš naozaj zaslať tento dokument do ÚPVS?" }))
						return XSharp.__Usual._NIL;
				}

				cArchive = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_OBALKAGINIS"));
				// The array is rebuilt with [0] true and the supplied send type and format. Slot
				// [8] is set to false here, replacing the email flag set earlier.
				Global.Functions.aTalmelorOknoUpvs = new XSharp.__Array(new XSharp.__Usual[] { true, cArchive, "", pTypOdoslaniaDoUpvs, pVystupnyFormat, pOdoslaniedOuPVS, "", "", false, lIbaDMS });

				UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "Naplnenie aTalmelorOknoUpvs:={true,...", "pTypOdoslaniaDoUpvs=" + pTypOdoslaniaDoUpvs + "  VystupnyFormat=" + pVystupnyFormat });
			}

			// G_RODCIS1 becomes 0 when the owner record has no rodcis1 value.
			if (VlastnikPole("rodcis1") == XSharp.__Usual._NIL)
				Global.Functions.G_RODCIS1 = 0;
			else
				Global.Functions.G_RODCIS1 = (int)VlastnikPole("rodcis1");

			// pPohlad selects preview. G_POHLAD follows it, and GbezzapisuDoPosty is set to its
			// opposite, so a normal print runs with GbezzapisuDoPosty true.
			if (pPohlad == XSharp.__Usual._NIL)
				pPohlad = false;
			if (pPohlad)
			{
				Global.Functions.G_POHLAD = true;
				GbezzapisuDoPosty = false;
			}
			else
			{
				Global.Functions.G_POHLAD = false;
				GbezzapisuDoPosty = true;
			}

			// The automatic report uses the fixed autzostava.rp2 under G_TalmelorVzor with text
			// output and one copy. It skips every read from the template row below, so those
			// values stay empty.
			if (pAutZostava != XSharp.__Usual._NIL && (bool)pAutZostava)
			{
				cSetProc = Global.Functions.G_TalmelorVzor + "\\autzostava.rp2";
				cVystup = "txt"; // netlaci sa, iba do textoveho suboru
				UtilityFunctions.Functions.DeleteDirTalmelor(new XSharp.__Usual[] { });
				cIns = "Automatická tlač";
				cDruhDokl = "Zostava";
				cProgram = "RP2 ";
				cTyp = "Zostava";
				cDruhPredpisu = "";
				nCount = 1;
				cVzor = "RP2zost2.rpt";
			}
			else
			{
				// A template list with both BOF and EOF set is empty, so there is nothing to
				// print.
				if ((bool)TalmelorPole("BOF") && (bool)TalmelorPole("EOF"))
					return XSharp.__Usual._NIL;

				// cVystup is lowercased here, so the later output-type comparisons see lowercase
				// text.
				cVystup = XSharp.Core.Functions.Lower(XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_RIAD")));
				UtilityFunctions.Functions.DeleteDirTalmelor(new XSharp.__Usual[] { });

				cTmst = (string)TalmelorPole("tmst");

				// pocitadlo pouzitia vzoru
				UtilityFunctions.Functions.UpdateTable(new XSharp.__Usual[] { "tlaclib", "t_kodobalka=t_kodobalka+1", "tmst='" + (cTmst ?? "").Replace("'", "''") + "'", true });
				// Both updates are keyed on the template's tmst with single quotes doubled so the
				// literal stays intact. The second update keeps t_popis1 from character 11 on, at
				// most 20 characters, and appends today's date.
				UtilityFunctions.Functions.UpdateTable(new XSharp.__Usual[] { "tlaclib", "t_popis1=substring(t_popis1,11,20)+'" + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + "'", "tmst='" + (cTmst ?? "").Replace("'", "''") + "'", true });

				cIns = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_POPIS"));
				cDruhDokl = XSharp.Core.Functions.AllTrim((string)TalmelorPole("druhdokl"));
				Global.Functions.G_TALMELOR_DRUHDOKL = cDruhDokl;

				cProgram = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_PROGRAM"));
				// An empty T_PROGRAM falls back to the global G_TalmelorProgram.
				if (XSharp.RT.Functions.Len(cProgram) == 0)
					cProgram = Global.Functions.G_TalmelorProgram;

				cTyp = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_TYP"));
				cDruhPredpisu = XSharp.Core.Functions.AllTrim((string)TalmelorPole("DruhPredpisu"));

				// An empty copies field is pre-filled from tlaclib.T_PocetKopii only when
				// P_T_POCET_KOPII is set.
				if (XSharp.RT.Functions.Empty(oDCkopii.CurrentText))
				{
					if (P_T_POCET_KOPII)
						oDCkopii.CurrentText = UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { "tlaclib", "T_PocetKopii", "tmst='" + (cTmst ?? "").Replace("'", "''") + "'" });
				}
				// The copy count comes from the field text: "3" gives 3, while empty text gives 0,
				// which becomes 1. Preview always uses 1 copy. The field is cleared afterwards, so
				// the next run starts empty.
				nCount = (int)XSharp.RT.Functions.Val(XSharp.Core.Functions.AllTrim((string)oDCkopii.CurrentText));
				if (XSharp.RT.Functions.Empty(nCount) || (bool)pPohlad)
					nCount = 1;

				oDCkopii.CurrentText = "";

				cSetProc = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_VZOR"));
				cHeslo = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_HRM"));

				if (Global.Functions.GVzorCezCopyDoTalmelor && XSharp.Core.Functions.At("\\", cSetProc) != 0)
				{
					cTmpV_Old = cSetProc;
					nOrder = 1;
					while (nOrder <= 10)
					{
						nPoz = XSharp.Core.Functions.At("\\", cTmpV_Old);
						if (nPoz != 0)
							cTmpV_Old = XSharp.RT.Functions.SubStr(cTmpV_Old, nPoz + 1);
						else
							break;
						nOrder = nOrder + 1;
					}
					if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrm") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrr") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "doc"))
					{
						// A failed copy shows a warning with both paths and stops with NIL.
						if (!XSharp.Core.Functions.FCopy(Global.Functions.G_TalmelorVzor + "\\" + cSetProc, "c:\\talmelor\\vzor_" + cTmpV_Old))
						{
							UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Upozornenie - Chyba pri FCopy", Global.Functions.G_TalmelorVzor + "\\" + cSetProc + " do c:\\talmelor\\vzor_" + cTmpV_Old });
							return XSharp.__Usual._NIL;
						}
						UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "VzorCezCopyDoTalmelor", "c:\\talmelor\\vzor_" + cTmpV_Old });
					}
				}

				// From 2017 on, a template containing "rozvoj" and "@_1" is switched to the "@_4"
				// variant when SPLATKY.pocet for this person and year is above 1. For example,
				// pocet "3" switches it, while "1" or empty keeps "@_1". Four listed G_VERSION
				// values are exempt.
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2017 && XSharp.Core.Functions.At("rozvoj", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.Core.Functions.At("@_1", XSharp.Core.Functions.Lower(cSetProc)) != 0)
				{
					cFUBKySuctomNieci = (string)UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { "SPLATKY", "pocet", "a_rok='" + Global.Functions.G_ROK + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " and pov_rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)) + " and ks='" + Global.Functions.G_INDKS[0] + "'" });
					if (!XSharp.RT.Functions.Empty(cFUBKySuctomNieci) && XSharp.RT.Functions.Val(cFUBKySuctomNieci) > 1)
					{
						if (!(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "GalteNia") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Elberel")))
							cSetProc = XSharp.RT.Functions.StrTran(cSetProc, "@_1", "@_4");
					}
				}

				// The lowercase template name stored here is what the rozh99eods10 checks below
				// search.
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
					Global.Functions.G_TalmelorVzor_dzn = XSharp.Core.Functions.Lower(cSetProc);

				// G_TalmelorVzor_meno is the file name without folders and extension. For example,
				// "a\b\rozh.doc" gives "rozh", and a name without a dot is kept whole. nPoz is at
				// least 1 in the subtraction because 0 takes the other branch.
				cVzorDayType = cSetProc;
				nOrder = 1;
				while (nOrder <= 10)
				{
					nPoz = XSharp.Core.Functions.At("\\", cVzorDayType);
					if (nPoz != 0)
						cVzorDayType = XSharp.RT.Functions.SubStr(cVzorDayType, nPoz + 1);
					else
						break;
					nOrder = nOrder + 1;
				}
				nPoz = XSharp.Core.Functions.At(".", cVzorDayType);
				Global.Functions.G_TalmelorVzor_meno = nPoz == 0 ? cVzorDayType : XSharp.RT.Functions.SubStr(cVzorDayType, 1, checked(nPoz - 1));

				// From 2015 on, the rozh99eods10 templates require a record in pesidzanik for this
				// person and year. The highest id is taken, and a missing record stops the run
				// with a notice.
				if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2015 && XSharp.Core.Functions.At("rozh99eods10", Global.Functions.G_TalmelorVzor_dzn) != 0)
				{
					nPesids = 0;
					cSQL = "select top 1 pesidzanik from pesidzanik where A_ROK='" + Global.Functions.G_ROK + "' and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " order by rodcis,id desc";
					sSelect = new VO.SQLSelect(new XSharp.__Usual[] { cSQL, (XSharp.__Usual)Global.Functions.oSpojenie1 });
					sSelect.Execute();
					// On a query error the helper reports it and the run stops with NIL.
					if (!UtilityFunctions.Functions.ShowSelError_xide(new XSharp.__Usual[] { false, false, (XSharp.__Usual)sSelect }))
					{
						sSelect = null;
						return XSharp.__Usual._NIL;
					}
					if (!XSharp.RT.Functions.Empty(sSelect.FIELDGET(ControlSymbols._pesidzanik)))
						nPesids = (int)sSelect.FIELDGET(ControlSymbols._pesidzanik);
					sSelect.Close();
					if (nPesids == 0)
					{
						UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Upozornenie", "Nebol vykonaný zánik psa" });
						return XSharp.__Usual._NIL;
					}

					// The splatka value of that record becomes the rodcis1 filter for the
					// payments; "0" is replaced by "2".
					cPesIDS1 = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(UtilityFunctions.Functions.SelectValueNumeric(new XSharp.__Usual[] { "sub_" + Global.Functions.G_DBPES, "splatka", "id=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPesids)) })));
					if (XSharp.RT.Functions.__StringEquals(cPesIDS1, "0"))
						cPesIDS1 = "2";

					// This is the base payment filter: the listed okruh codes, druh blank or "6",
					// and the current rodcis.
					cWhereU = " (okruh ='DA' or okruh ='PO' or okruh ='VA' or okruh ='HB' or okruh='BA')";
					cWhereU = cWhereU + " and druh in (' ','6') and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));

					// vzor s uhradou vyzaduje existujucu uhradu, vzor bez uhrady jej neexistenciu
					string cPodmienkaUhrady = "";
					bool lUhradaMusiExistovat = false;
					// The first matching variant wins. The "@_uhr" names require an existing
					// payment and the "@_bu" names require none, with kspopl 31 and rodcis1 from
					// the record for "pes", kspopl 24 with rodcis1 4 for "aun", and kspopl 23 with
					// rodcis1 3 for "aup".
					if (XSharp.Core.Functions.At("rozh99eods10pes@_uhr", Global.Functions.G_TalmelorVzor_dzn) != 0)
					{
						cPodmienkaUhrady = " and RTrim(kspopl)='31' and rodcis1=" + cPesIDS1;
						lUhradaMusiExistovat = true;
					}
					else if (XSharp.Core.Functions.At("rozh99eods10pes@_bu", Global.Functions.G_TalmelorVzor_dzn) != 0)
						cPodmienkaUhrady = " and RTrim(kspopl)='31' and rodcis1=" + cPesIDS1;
					else if (XSharp.Core.Functions.At("rozh99eods10aun@_uhr", Global.Functions.G_TalmelorVzor_dzn) != 0)
					{
						cPodmienkaUhrady = " and RTrim(kspopl)='24' and rodcis1=4 ";
						lUhradaMusiExistovat = true;
					}
					else if (XSharp.Core.Functions.At("rozh99eods10aun@_bu", Global.Functions.G_TalmelorVzor_dzn) != 0)
						cPodmienkaUhrady = " and RTrim(kspopl)='24' and rodcis1=4 ";
					else if (XSharp.Core.Functions.At("rozh99eods10aup@_uhr", Global.Functions.G_TalmelorVzor_dzn) != 0)
					{
						cPodmienkaUhrady = " and RTrim(kspopl)='23' and rodcis1=3 ";
						lUhradaMusiExistovat = true;
					}
					else if (XSharp.Core.Functions.At("rozh99eods10aup@_bu", Global.Functions.G_TalmelorVzor_dzn) != 0)
						cPodmienkaUhrady = " and RTrim(kspopl)='23' and rodcis1=3 ";

					// A template name matching no variant adds no payment condition and skips the
					// check.
					if (cPodmienkaUhrady != "")
					{
						cWhereU = cWhereU + cPodmienkaUhrady;
						nUhrt = (XSharp.__Float)UtilityFunctions.Functions.SelectValueNumeric(new XSharp.__Usual[] { Global.Functions.G_DBUHRADY, "sum(suma) as suma", cWhereU });
						// The payment sum must fit the variant. A sum of 0 with a "@_uhr"
						// template, or a non-zero sum with a "@_bu" template, shows the sum and
						// the variant to use, then stops.
						if (lUhradaMusiExistovat && (double)nUhrt == 0)
						{
							UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Sumaúhrady:" + XSharp.RT.Functions.Str(nUhrt, 12, 2), "Úhrada neexistuje, je nutné použiť Rozhodnutie ods.10 bez úhrady" });
							return XSharp.__Usual._NIL;
						}
						if (!lUhradaMusiExistovat && (double)nUhrt != 0)
						{
							UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Sumaúhrady:" + XSharp.RT.Functions.Str(nUhrt, 12, 2), "Úhrada existuje, je nutné použiť Rozhodnutie ods.10 s úhradou" });
							return XSharp.__Usual._NIL;
						}
					}
				}

				// A path without a colon is treated as relative and prefixed: paths containing
				// "zakladnevzory" use G_TalmelorVzorZakladneVzory, and all others use
				// G_TalmelorVzor.
				if (XSharp.Core.Functions.At(":", cSetProc) == 0)
				{
					if (XSharp.Core.Functions.At("zakladnevzory", XSharp.Core.Functions.Lower(cSetProc)) != 0)
						cSetProc = Global.Functions.G_TalmelorVzorZakladneVzory + "\\" + cSetProc;
					else
						cSetProc = Global.Functions.G_TalmelorVzor + "\\" + cSetProc;
				}

				// The extension is found by substring test, with .doc as the fallback. cTypeImport
				// is used only when building the ZMLUVY file name below.
				if (XSharp.Core.Functions.At(".docx", XSharp.Core.Functions.Lower(cSetProc)) != 0)
					cTypeImport = ".docx";
				else if (XSharp.Core.Functions.At(".docm", XSharp.Core.Functions.Lower(cSetProc)) != 0)
					cTypeImport = ".docm";
				else
					cTypeImport = ".doc";
			}

			// These special templates are recognised on the lowercased path and handed off before
			// any print range or duplicate check. Each branch returns without closing the window.
			if (XSharp.Core.Functions.At("sumnehn.doc", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
			{
				this.TalmelorEXE("DZN2013-SUMAR", cSetProc, false, false);
				return XSharp.__Usual._NIL;
			}

			if (XSharp.Core.Functions.At("vykaz.doc", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2016 && Global.Functions.G_DANZNEHN)
			{
				TALMELOR.Functions.BuildTaxReport(cSetProc);
				return XSharp.__Usual._NIL;
			}

			if (XSharp.Core.Functions.At("obduhr.doc", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
			{
				// The inner test is case-sensitive. In G_DANZNEHN mode a path spelled "OBDUHR.doc"
				// falls through to the normal processing, while any other spelling goes to
				// UhradyZaObdobie.
				if (!(XSharp.Core.Functions.At("OBDUHR.doc", cSetProc) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN))
				{
					TALMELOR.Functions.UhradyZaObdobie(cSetProc);
					return XSharp.__Usual._NIL;
				}
			}

			if (XSharp.Core.Functions.At("mesuhr.doc", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
			{
				// As above, an exact "MESUHR.doc" spelling falls through to normal processing,
				// while other spellings, such as "mesuhr.doc", run the monthly payments program.
				if (!(XSharp.Core.Functions.At("MESUHR.doc", cSetProc) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013))
				{
					this.TalmelorEXE("MESACNEUHRADY2013", cSetProc, false, false);
					return XSharp.__Usual._NIL;
				}
			}

			if (XSharp.Core.Functions.At("mesuhr1.doc", XSharp.Core.Functions.Lower(cSetProc)) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
			{
				if (!(XSharp.Core.Functions.At("MESUHR1.doc", cSetProc) > 0 && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013))
				{
					this.TalmelorEXE("MESACNEUHRADY2013", cSetProc, false, false);
					return XSharp.__Usual._NIL;
				}
			}

			// These two dialog fields bound repeated printing: G_TALMELOR_PO is an upper rodcis
			// limit and G_TALMELOR_POCET is a count. Both are read by the generation routines.
			Global.Functions.G_TALMELOR_PO = XSharp.Core.Functions.AllTrim((string)oDCtlacpo.CurrentText);
			Global.Functions.G_TALMELOR_POCET = XSharp.Core.Functions.AllTrim((string)oDCtlacpocet.CurrentText);

			// A repeated print with both fields empty asks for confirmation before printing
			// everything.
			if ((bool)Check_OpakTalmelor && XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_POCET) && XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_PO))
			{
				if (!UtilityFunctions.Functions.OznamOtazka(new XSharp.__Usual[] { "Nezadaný počet", "Chceš naozaj tlačiť všetky dokumenty ?" }))
					return XSharp.__Usual._NIL;
			}

			Global.Functions.G_TalmelorEOF = false;
			// For one G_VERSION value, an upper limit given without a count is turned into a count
			// of evidpopl rows. For example, owner RODCIS 100 and limit "150" counts rows with
			// rodcis 100..150 within the owner's filter, and the count is written back to the
			// dialog.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
			{
				cWHERE_HRM = (string)XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oShellOkno, "ZistiWhere", VlastnikPole("SQLString"));
				if (!XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_PO) && XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_POCET))
				{
					Global.Functions.G_TALMELOR_POCET = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(UtilityFunctions.Functions.SelectPocet(new XSharp.__Usual[] { "evidpopl", cWHERE_HRM + " and rodcis>=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(VlastnikPole("RODCIS"))) + " and rodcis<=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Val(Global.Functions.G_TALMELOR_PO))) })));
					oDCtlacpocet.Value = Global.Functions.G_TALMELOR_POCET;
				}
			}

			if (!(pAutZostava != XSharp.__Usual._NIL && (bool)pAutZostava))
			{
				// "MENO" in the T_TMPSUB name is replaced by G_IDMENO.
				cVzor = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_TMPSUB"));
				cVzor = XSharp.RT.Functions.StrTran(cVzor, "MENO", Global.Functions.G_IDMENO);
				// When the write-to-documents box is ticked but the template forbids writing, the
				// user must confirm. The box is then cleared, so the later branches act as if it
				// was never ticked.
				if ((bool)zapdodokl && XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".F."))
				{
					if (!UtilityFunctions.Functions.OznamOtazka(new XSharp.__Usual[] { "Upozornenie-zápis do dokladov sa nevykoná", "Tlačový vzor nemá povolený zápis do dokladov - je nutné povolenie zápisu do dokladov v tlačovej knižnici\r\n\r\nChceš pokračovať ?" }))
						return XSharp.__Usual._NIL;
					zapdodokl = false;
				}
				// For a repeated print with writing allowed by the template but the box unticked,
				// only a warning is shown in print mode, and processing continues.
				if ((bool)Check_OpakTalmelor && !(bool)zapdodokl && XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".T."))
				{
					if (!(bool)pPohlad)
						UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Upozornenie-zápis do dokladov sa nevykoná", "Pre zápis do dokladov pre opakovanú tlač je nutné zaškrtnutie boxu Zápis do dokladov" });
				}
			}

			// opakovana talmelor je povolena iba pre vybrane typy suborov
			if (Check_OpakTalmelor)
			{
				// Repeated printing always allows hrm, hrr, hrh and doc. It allows wpd only
				// outside preview, and txt only outside preview and when the document kind has no
				// "zostava". Any other type stops with a notice that mentions preview when in
				// preview.
				if (!(XSharp.RT.Functions.__StringEquals(cVystup, "hrm") || XSharp.RT.Functions.__StringEquals(cVystup, "hrr") || XSharp.RT.Functions.__StringEquals(cVystup, "hrh") || XSharp.RT.Functions.__StringEquals(cVystup, "doc")))
				{
					if (!((XSharp.RT.Functions.__StringEquals(cVystup, "wpd") && GbezzapisuDoPosty) || (XSharp.RT.Functions.__StringEquals(cVystup, "txt") && GbezzapisuDoPosty && XSharp.Core.Functions.At("zostava", XSharp.Core.Functions.Lower(cDruhDokl)) == 0)))
					{
						UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Upozornenie", "Opakovaná tlač " + (!GbezzapisuDoPosty ? "pre POHĽAD " : "") + "je pre typ súboru " + cVystup + " blokovaná" });
						return XSharp.__Usual._NIL;
					}
				}
			}

			// The hrz output runs a report over the owner's server. On success, "poukaz" templates
			// get the date range as headers, with CCODE as the title fallback, and others get
			// "zostava". The preview opens the sibling file with "_SQL" before the extension, e.g.
			// "C:\v\rep.doc" gives "C:\v\rep_SQL.doc".
			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrz"))
			{
				Global.Functions.ZostavaPointer = (VO.SQLSelect)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(OwnerWindow, "server"));
				Global.Functions.G_TALMELOR_RP2NADPIS = "";
				if (TALMELOR.Functions.HrmPohladTalmelorZostava(cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, true, false, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cDruhDokl, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cVzor))
				{
					this.EndWindow();
					if (XSharp.Core.Functions.At("poukaz", XSharp.Core.Functions.Lower(cSetProc)) != 0)
					{
						Global.Functions.G_TALMELOR_RP2HLAV = XSharp.RT.Functions.DToC(Global.Functions.G_DATUMOD);
						Global.Functions.G_TALMELOR_RP2HLAV1 = XSharp.RT.Functions.DToC(Global.Functions.G_DATUMDO);
						if (XSharp.RT.Functions.Empty(Global.Functions.G_TALMELOR_RP2NADPIS))
							Global.Functions.G_TALMELOR_RP2NADPIS = Global.Functions.CCODE;
					}
					else
						Global.Functions.G_TALMELOR_RP2HLAV = "zostava";
					TALMELOR.Functions.PrezeranieZostavy(Path.Combine(Path.GetDirectoryName(cSetProc), Path.GetFileNameWithoutExtension(cSetProc) + "_SQL" + Path.GetExtension(cSetProc)), "", "", "", cVystup);
				}
				else
					this.EndWindow();
				XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oEvidOknoBr, "NastavPrav");
				XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oEvidOkno, "StavRiadok");
				return XSharp.__Usual._NIL;
			}

			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrm") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrr") || XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrh"))
			{
				// lNep is true only for hrr and is passed as the first argument to every
				// generation routine below.
				lNep = XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "hrr");
				Global.Functions.ZostavaPointer = (VO.SQLSelect)XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(OwnerWindow, "server"));

				// The dp_stavbyviac templates fill the PUB data from the owner's tmst, free1 and
				// rodcis before generation.
				if (XSharp.Core.Functions.At("dp_stavbyviac", XSharp.Core.Functions.Lower(cSetProc)) != 0)
				{
					Global.Functions.G_TMST = (string)VlastnikPole("tmst");
					UtilityFunctions.Functions.ViacNaplnPUB(new XSharp.__Usual[] { XSharp.Core.Functions.AllTrim((string)VlastnikPole("free1")), XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) });
				}

				// A negative rodcis marks an object for which printing is blocked.
				if (VlastnikPole("rodcis") < 0)
				{
					UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Upozornenie", "Pre nedaňový objekt je tlač blokovaná" });
					return XSharp.__Usual._NIL;
				}

				// kontrola, ci uz neexistuje doklad
				if (!(bool)Check_OpakTalmelor && (((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || !XSharp.RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty)) && Global.Functions.G_POSTA) || !XSharp.RT.Functions.Empty(Global.Functions.G_TalmelorDMS)))
				{
					cWhereDoklady = Global.Functions.G_RokPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
					// rodcis2 is left out of the filter only for G_DANZNEHN with one G_VERSION
					// value. Otherwise it uses the owner's rodcis1, or 0 when that is missing.
					if (!(Global.Functions.G_DANZNEHN && XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix")))
					{
						if (VlastnikPole("rodcis1") == XSharp.__Usual._NIL)
							cWhereDoklady = cWhereDoklady + " and rodcis2=0";
						else
							cWhereDoklady = cWhereDoklady + " and rodcis2=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(VlastnikPole("rodcis1")));
					}
					cWhereDoklady = cWhereDoklady + " and " + Global.Functions.G_KSPodmienka;
					// The description condition matches the template description exactly, with
					// quotes doubled, and len(datstorno)=0 keeps only documents that were not
					// cancelled.
					cWhereDoklady = cWhereDoklady + " and popis='" + (cIns ?? "").Replace("'", "''") + "'";
					cWhereDoklady = cWhereDoklady + " and len(datstorno)=0";
					nPocetDokladov = (int)UtilityFunctions.Functions.SelectPocet(new XSharp.__Usual[] { "doklady", cWhereDoklady });

					// This counts DMS records of kind Pošta or Výmer whose ID is the envelope code
					// of a matching document.
					cWhereDMS = " ID in (select KodObalka from doklady where " + Global.Functions.G_RokPodmienka + " and " + cWhereDoklady + ")";
					cWhereDMS = cWhereDMS + " and (DRUH = 'Pošta'  or  DRUH = 'Výmer')";
					nPocetDMS = (int)UtilityFunctions.Functions.SelectPocet(new XSharp.__Usual[] { Global.Functions.SQL_UCTZDROJ + ".dbo.DMS_METADATA ", cWhereDMS });

					UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "kontrola či už neexistuje doklad", "ak pocetdokladov>0-ZobrazDokumentZPosty " });

					// Only when both a document and its DMS record exist is the stored document
					// offered. A result of "true" ends the run, and "pokračuj" lets the same-day
					// check below pass.
					if (nPocetDokladov > 0 && nPocetDMS > 0)
					{
						cVysledok = (string)this.ZobrazDokumentZPosty(cSetProc, cWhereDoklady, pPohlad);
						if (XSharp.RT.Functions.__StringEquals(cVysledok, "true"))
							return XSharp.__Usual._NIL;
					}

					// The same-day check applies to a real print, or to a preview that writes
					// documents. A matching document dated today stops the run unless the offer
					// above returned "pokračuj".
					if ((XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".T.") && (bool)pPohlad && (bool)zapdodokl) || !(bool)pPohlad)
					{
						cWhereDoklady = cWhereDoklady + " and datum='" + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + "'";
						cWhereDoklady = cWhereDoklady + " and len(datstorno)=0";
						nPocetDokladov = (int)UtilityFunctions.Functions.SelectPocet(new XSharp.__Usual[] { "doklady", cWhereDoklady });
						if (nPocetDokladov > 0 && !XSharp.RT.Functions.__StringEquals(cVysledok, "pokračuj"))
						{
							UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Oznam", "Dokument pre aktuálny dátum " + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + " existuje, vytvorenie nového dukumentu je možné iba v inom dátume" });
							return XSharp.__Usual._NIL;
						}
					}
				}

				if (pPohlad)
				{
					UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "Pohľad", " Opak.tlač=" + (!(bool)Check_OpakTalmelor ? "NIE" : "ÁNO") });

					// In preview, documents are written only when the box is ticked and the
					// template allows writing.
					if ((bool)zapdodokl && XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".T."))
					{
						// For UPVS without G_ZENMENEX and with no existing document, the ID_UPVS
						// is resolved into slot [2]. A notice naming INSERT_R_ZAZNAM_OPBK is then
						// shown, and no record is inserted here.
						if ((bool)Global.Functions.aTalmelorOknoUpvs[0] && !Global.Functions.G_ZENMENEX)
						{
							if (nPocetDokladov == 0)
							{
								if (XSharp.RT.Functions.Empty(VlastnikPole("ID_UPVS")))
								{
									cIdUpvs = "";
									if (Global.Functions.G_DANZNEHN)
									{
										cSubName = (string)TALMELOR.Functions.NaplnSubName(Global.Functions.G_RODCIS);
										if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK) && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2018 && !XSharp.RT.Functions.Empty(cSubName))
											cIdUpvs = (string)UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { cSubName + Global.Functions.G_ROK, "ID_UPVS", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) });
									}
								}
								else
									cIdUpvs = XSharp.Core.Functions.AllTrim((string)VlastnikPole("ID_UPVS"));

								Global.Functions.aTalmelorOknoUpvs[2] = cIdUpvs;
								if (Global.Functions.G_MONITOR1)
									UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "btnTalmelor pred INSERT_R_ZAZNAM_OPBK ", cIns + cIdUpvs });

								Global.Functions.G_TALMELOR_MIESTO = "btntlac-Pohľad";
								UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "INSERT_R_ZAZNAM_OPBK", "Zrušené" });
							}
						}
						else if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Global.Functions.G_ZENMENEX && (bool)Global.Functions.aTalmelorOknoUpvs[0]) || !XSharp.RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty)) && Global.Functions.G_POSTA && !(bool)Check_OpakTalmelor)
						{
							if (nPocetDokladov == 0)
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-Pohľad";
								if (!TALMELOR.Functions.INSERT_R_ZAZNAM(cIns, Global.Functions.G_PRIEZV, new XSharp.__Usual(OwnerWindow), XSharp.__Usual._NIL, "ZenmeNex-UPVS/bez UPVS"))
								{
									UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Chyba", "Chyba pri zápise do pošty" });
									return XSharp.__Usual._NIL;
								}
							}
						}

						// The generator is chosen next. Repeated prints with post or DMS use the
						// SQL writer when G_Talmelor_cez_SQL is set, and the DBF variants only set
						// G_TALMELOR_MIESTO and call no generator. All other cases use
						// HrmPohladTalmelor. In preview the sixth argument is false.
						if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || !XSharp.RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty)) && Global.Functions.G_POSTA && (bool)Check_OpakTalmelor)
						{
							if (Global.Functions.G_Talmelor_cez_SQL)
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-P1 Pošta Opak.tlač cez SQL";
								TALMELOR.Functions.HrmPohladTalmelor_ZapisDoPostySQL(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, false, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
							}
							else
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-P2 Pošta Opak.tlač cez DBF";
						}
						else if (!XSharp.RT.Functions.Empty(Global.Functions.G_TalmelorDMS) && (bool)Check_OpakTalmelor)
						{
							if (Global.Functions.G_Talmelor_cez_SQL)
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-P3 DMS Opak.tlač cez SQL";
								TALMELOR.Functions.HrmPohladTalmelor_ZapisDoPostySQL(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, false, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
							}
							else
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-P4 DMS Opak.tlač cez DBF";
						}
						else
						{
							Global.Functions.G_TALMELOR_MIESTO = "btntlac-P5 Otherwise";
							TALMELOR.Functions.HrmPohladTalmelor(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, false, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, XSharp.__Usual._NIL, XSharp.__Usual._NIL, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
						}

						// After a first print under one G_VERSION value, documents are refreshed
						// and the owner's document view is refilled when
						// PotrebneNaplnitDoklady(true) allows it.
						if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") && !(bool)Check_OpakTalmelor)
						{
							XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oShellOkno, "AktualizujDoklady");
							if (PotrebneNaplnitDoklady(true))
								XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(OwnerWindow), "NaplnDokladyView", VlastnikPole("rodcis"), VlastnikPole("rodcis1"));
						}
					}
					else
					{
						// Without writing, a template flagged ".F." (except for labels) uses the
						// routine without documents. Otherwise HrmPohladTalmelor runs without the
						// window argument but with pEmail.
						if (XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".F.") && Global.Functions.G_TALMELOR_DRUHDOKL != "Štítky" && Global.Functions.G_TALMELOR_DRUHDOKL != "Lepky")
						{
							Global.Functions.G_TALMELOR_MIESTO = "TalmelorOkno:btntlac ";
							UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "T7-pred HrmPohladTalmelor_bezdokladov ", "Opak.tlač=" + (!(bool)Check_OpakTalmelor ? "NIE" : "ANO") + "   Tlačítko UPVS=" + (!(bool)Global.Functions.aTalmelorOknoUpvs[0] ? "NIE" : "ÁNO") });
							TALMELOR.Functions.HrmPohladTalmelor_bezdokladov(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, false, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cDruhDokl, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, nCount, XSharp.__Usual._NIL, cVystup, cHeslo);
						}
						else
						{
							Global.Functions.G_TALMELOR_MIESTO = "btntlac-P6 bez zápisu do dokladov";
							TALMELOR.Functions.HrmPohladTalmelor(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, false, XSharp.__Usual._NIL, cIns, cDruhDokl, XSharp.__Usual._NIL, XSharp.__Usual._NIL, pEmail, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cVystup, cHeslo, cTmst);
						}
					}
				}
				else
				{
					UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "TLAČ", "Tlač Opak.tlač=" + (!(bool)Check_OpakTalmelor ? "NIE" : "ÁNO") });

					// The print branch mirrors the preview one, but passes true as the sixth
					// argument and passes the copy count nCount.
					if (XSharp.__Usual.__InexactEquals(TalmelorPole("T_DOKLAD"), ".T."))
					{
						// Outside G_DANZNEHN, the UPVS lookup uses the table named by
						// G_FORMAT_BEZ_ROK[0] followed by the year, and filters on rodcis1 as
						// well.
						if ((bool)Global.Functions.aTalmelorOknoUpvs[0] && !(bool)Check_OpakTalmelor && !Global.Functions.G_ZENMENEX)
						{
							if (nPocetDokladov == 0)
							{
								if (XSharp.RT.Functions.Empty(VlastnikPole("ID_UPVS")))
								{
									cIdUpvs = "";
									if (Global.Functions.G_DANZNEHN)
									{
										cSubName = (string)TALMELOR.Functions.NaplnSubName(Global.Functions.G_RODCIS);
										if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK) && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2018 && !XSharp.RT.Functions.Empty(cSubName))
											cIdUpvs = (string)UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { cSubName + Global.Functions.G_ROK, "ID_UPVS", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) });
									}
									else
									{
										cSubName = (string)Global.Functions.G_FORMAT_BEZ_ROK[0];
										if (!XSharp.RT.Functions.Empty(Global.Functions.G_OPBK) && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2018)
											cIdUpvs = (string)UtilityFunctions.Functions.SelectValueString(new XSharp.__Usual[] { cSubName + Global.Functions.G_ROK, "ID_UPVS", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " and rodcis1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)) });
									}
								}
								else
									cIdUpvs = XSharp.Core.Functions.AllTrim((string)VlastnikPole("ID_UPVS"));

								Global.Functions.aTalmelorOknoUpvs[2] = cIdUpvs;
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-" + (!(bool)Check_OpakTalmelor ? "Tlač" : "Opak.tlač");
								UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "INSERT_R_ZAZNAM_OPBK", "Zrušené" });
							}
						}
						else if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && Global.Functions.G_ZENMENEX && (bool)Global.Functions.aTalmelorOknoUpvs[0]) || !XSharp.RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty)) && Global.Functions.G_POSTA && !(bool)Check_OpakTalmelor)
						{
							if (nPocetDokladov == 0)
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-" + (!(bool)Check_OpakTalmelor ? "jedn.tlač" : "Opak.tlač");
								if (!TALMELOR.Functions.INSERT_R_ZAZNAM(cIns, Global.Functions.G_PRIEZV, new XSharp.__Usual(OwnerWindow), XSharp.__Usual._NIL, "ZENMENEX-UPVS/bez UPVS"))
								{
									UtilityFunctions.Functions.OZT(new XSharp.__Usual[] { "Chyba", "Chyba pri zápise do pošty" });
									return XSharp.__Usual._NIL;
								}
							}
						}

						// Generation with document writing happens for a first print, or for a
						// repeated print with the box ticked.
						if (!(bool)Check_OpakTalmelor || (bool)zapdodokl)
						{
							// For two G_VERSION values, a repeated print with UPVS and post always
							// goes through the SQL writer, regardless of G_Talmelor_cez_SQL.
							if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "EvdeLia")) && (bool)Global.Functions.aTalmelorOknoUpvs[0] && Global.Functions.G_POSTA && (bool)Check_OpakTalmelor)
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-T1 Velrifen Pošta Opak.tlač cez SQL";
								TALMELOR.Functions.HrmPohladTalmelor_ZapisDoPostySQL(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, pEmail, nCount, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
							}
							else if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") || !XSharp.RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty)) && Global.Functions.G_POSTA && (bool)Check_OpakTalmelor)
							{
								if (Global.Functions.G_Talmelor_cez_SQL)
								{
									Global.Functions.G_TALMELOR_MIESTO = "btntlac-T1 Pošta Opak.tlač cez SQL";
									TALMELOR.Functions.HrmPohladTalmelor_ZapisDoPostySQL(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, pEmail, nCount, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
								}
								else
									Global.Functions.G_TALMELOR_MIESTO = "btntlac-T2 Pošta Opak.tlač cez DBF";
							}
							else if (!XSharp.RT.Functions.Empty(Global.Functions.G_TalmelorDMS) && (bool)Check_OpakTalmelor)
							{
								if (Global.Functions.G_Talmelor_cez_SQL)
								{
									Global.Functions.G_TALMELOR_MIESTO = "btntlac-T3 DMS Opak.tlač cez SQL";
									TALMELOR.Functions.HrmPohladTalmelor_ZapisDoPostySQL(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, XSharp.__Usual._NIL, nCount, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
								}
								else
									Global.Functions.G_TALMELOR_MIESTO = "btntlac-T4 DMS Opak.tlač cez DBF";
							}
							else
							{
								Global.Functions.G_TALMELOR_MIESTO = "btntlac-T5 Otherwise jedn.tlač";
								TALMELOR.Functions.HrmPohladTalmelor(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, (XSharp.__Usual)this, cIns, cDruhDokl, cTyp, cDruhPredpisu, pEmail, nCount, new XSharp.__Usual(OwnerWindow), cVystup, cHeslo, cTmst);
								// After the plain print, Delete_R_ZAZNAM_Po_chybe runs. If it
								// returns false, the method returns false at once, without closing
								// the window or refreshing the evidence windows.
								if (!TALMELOR.Functions.Delete_R_ZAZNAM_Po_chybe())
									return false;
							}

							// The refill check passes false here, so "úrok" and "doklad" captions
							// do not block the owner's document view refill.
							if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "ElmeTia") && !(bool)Check_OpakTalmelor)
							{
								XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oShellOkno, "AktualizujDoklady");
								if (PotrebneNaplnitDoklady(false))
									XSharp.RT.Functions.__InternalSend(new XSharp.__Usual(OwnerWindow), "NaplnDokladyView", VlastnikPole("rodcis"), VlastnikPole("rodcis1"));
							}
						}
						else
						{
							// A repeated print with the box unticked generates without
							// description, type or window, so nothing is tied to documents.
							Global.Functions.G_TALMELOR_MIESTO = "TalmelorOkno:btntlac ";
							UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "T6-pred HrmPohladTalmelor ", "Opak.tlač=" + (!(bool)Check_OpakTalmelor ? "NIE" : "ANO") + "   Tlačítko UPVS=" + (!(bool)Global.Functions.aTalmelorOknoUpvs[0] ? "NIE" : "ÁNO") });
							TALMELOR.Functions.HrmPohladTalmelor(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cDruhDokl, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, nCount, XSharp.__Usual._NIL, cVystup, cHeslo, cTmst);
						}
					}
					else
					{
						// Templates not flagged ".T." print through the routine that writes no
						// documents.
						Global.Functions.G_TALMELOR_MIESTO = "TalmelorOkno:btntlac ";
						UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "T7-pred HrmPohladTalmelor_bezdokladov ", "Opak.tlač=" + (!(bool)Check_OpakTalmelor ? "NIE" : "ANO") + "   Tlačítko UPVS=" + (!(bool)Global.Functions.aTalmelorOknoUpvs[0] ? "NIE" : "ÁNO") });
						TALMELOR.Functions.HrmPohladTalmelor_bezdokladov(lNep, cSetProc, cProgram, (XSharp.__Usual)Global.Functions.ZostavaPointer, Check_OpakTalmelor, true, XSharp.__Usual._NIL, XSharp.__Usual._NIL, cDruhDokl, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, nCount, XSharp.__Usual._NIL, cVystup, cHeslo);
					}
				}

				// Every hrm/hrr/hrh path that gets this far closes the window and refreshes the
				// evidence windows.
				this.EndWindow();
				XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oEvidOknoBr, "NastavPrav");
				XSharp.RT.Functions.__InternalSend((XSharp.__Usual)Global.Functions.oEvidOkno, "StavRiadok");
				UtilityFunctions.Functions.debugwrite(new XSharp.__Usual[] { XSharp.__Usual._NIL, "DEBUG_TLAČ", "TalmelorOkno:btnTlač", "koniec IF Lower(TypSuboru) = hrm", "KONIEC if Pohlad else Tlač" });
				return XSharp.__Usual._NIL;
			}

			// The rpt output returns without closing the window here.
			if (XSharp.RT.Functions.__StringEquals(cVystup, "rpt"))
			{
				this.TalmelorRPT(cSetProc, pEmail);
				return XSharp.__Usual._NIL;
			}

			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(cProgram), "RP2"))
			{
				// Only the automatic report passes cVzor, which holds RP2zost2.rpt from the
				// automatic setup above.
				if (pAutZostava != XSharp.__Usual._NIL && (bool)pAutZostava)
					this.TalmelorRP2(cSetProc, cVystup, pEmail, cVzor);
				else
					this.TalmelorRP2(cSetProc, cVystup, pEmail);
				return XSharp.__Usual._NIL;
			}

			// For the VS document kind, a marker file autotlac.txt containing "auto" is written to
			// the temp folder before Word runs on _talmelor.doc.
			if (XSharp.Core.Functions.Upper(cDruhDokl) == "VS")
			{
				XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TALMELOR + "\\autotlac.txt", "auto");
				TALMELOR.Functions.RunWord(cProgram, Global.Functions.G_TEMP_TALMELOR + "\\_talmelor.doc", "TalmelorDzN", GbezzapisuDoPosty, 1, false, 1);
				this.EndWindow();
				return XSharp.__Usual._NIL;
			}

			if (XSharp.Core.Functions.Upper(cDruhDokl) == "ZMLUVY")
			{
				// The contracts table name carries the year suffix except for 2011. For example,
				// "2015" gives zmluvy2015, while "2011" gives plain zmluvy.
				cSQL = "select evc from zmluvy" + (!XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2011") ? Global.Functions.G_ROK : "") + " where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
				sSelect = new VO.SQLSelect(new XSharp.__Usual[] { cSQL, (XSharp.__Usual)Global.Functions.oSpojenie1 });
				sSelect.Execute();
				if (!UtilityFunctions.Functions.ShowSelError_xide(new XSharp.__Usual[] { false, false, (XSharp.__Usual)sSelect }))
				{
					this.EndWindow();
					return XSharp.__Usual._NIL;
				}
				// With no contract row, nothing is opened. Otherwise the first evc is stored and
				// appended to the template path with the import extension, e.g. template
				// "C:\v\zml_" with evc "7" gives "C:\v\zml_7.docx".
				if ((bool)sSelect.BoF && (bool)sSelect.EoF)
					sSelect.Close();
				else
				{
					cEvc = XSharp.Core.Functions.AllTrim((string)sSelect.FIELDGET(ControlSymbols._evc));
					Global.Functions.G_TALMELOR_CISDOKL = cEvc;
					sSelect.Close();
					cSetProc = cSetProc + cEvc + cTypeImport;
					TALMELOR.Functions.RunWord(cProgram, cSetProc);
				}
				// The window closes whether or not a contract was found, and also after a query
				// error above.
				this.EndWindow();
				return XSharp.__Usual._NIL;
			}

			if (!(pAutZostava != XSharp.__Usual._NIL && (bool)pAutZostava))
				Global.Functions.G_TLACKS = XSharp.Core.Functions.AllTrim((string)TalmelorPole("T_KS"));

			if (XSharp.Core.Functions.At("DAŇOVÉ PRIZNANIE", XSharp.Core.Functions.Upper(cDruhDokl)) != 0)
			{
				// The flag passed to TalmelorDP is true when the document kind contains "DAŇOVÉ
				// PRIZNANIE P".
				this.TalmelorDP(cSetProc, cProgram, cVzor, cVystup, cIns, XSharp.Core.Functions.At("DAŇOVÉ PRIZNANIE P", XSharp.Core.Functions.Upper(cDruhDokl)) != 0, GbezzapisuDoPosty);
				return XSharp.__Usual._NIL;
			}

			// These document kinds end the run without output and without closing the window.
			if (XSharp.Core.Functions.At("AUTPRED", XSharp.Core.Functions.Upper(cDruhDokl)) > 0 || XSharp.Core.Functions.At("AUTNEVYH", XSharp.Core.Functions.Upper(cDruhDokl)) != 0)
				return XSharp.__Usual._NIL;

			if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Lower(cVystup), "exe"))
			{
				this.TalmelorEXE(cDruhDokl, cSetProc, GbezzapisuDoPosty, pEmail);
				return XSharp.__Usual._NIL;
			}

			// Every remaining output type goes to TalmelorRIA with one copy count and the mode
			// flag, and then the window closes.
			this.TalmelorRIA(cSetProc, cVystup, cDruhDokl, cTyp, cDruhPredpisu, cProgram, nCount, cVzor, XSharp.__Usual._NIL, GbezzapisuDoPosty);
			this.EndWindow();
		}
		catch (Exception ex)
		{
			Konzola.WriteLine("TalmelorOkno.btnTalmelor()", ex.Message);
			XSharp.__Usual[] arrayOZT25 = new XSharp.__Usual[]
			{ "Chyba", ex.Message};
			UtilityFunctions.Functions.OZT(arrayOZT25);
		}
		// Only runs that finish without an early return reach this point, whether they completed
		// normally or ended in the exception handler.
		retVal = this;
		return retVal;
	}
}
