/*
 * Rebuilds the work table dbo.TKOErasDataPro from the rows of odpady (suffixed with G_ROK) joined
 * to evidpopl, ordered by surname, then exports that table to Excel. Every statement that changes
 * data runs through oShellOkno via late-bound Send, and each one is committed on its own.
 * G_VERSION decides which columns are selected and how the last two numeric columns are derived. A
 * version with no branch ends the run with false. A TestOznam window is shown for the duration of
 * the work, and SqlText escapes every quoted text value.
 */
using System;
using XSharp;
using VO;

/// <summary>
/// The TalmelorOkno WorkSpace.
/// </summary>
public partial class TalmelorOkno : DataWindow {
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual TKOErasDataPro(params __Usual[] x) {
		uint n;
		SQLSelect oSel;
		string cSQL, cRC, cPriezv, cMeno, cPrav;
		string cNazov, cSpojenie, cUlica, cVyplnu;
		string cDruh, cPocet, cTabLNaz, cNaditeksitky, cNazl;
		Double nPredpis, nUhradene;
		TestOznam oTO;
		int nGFZ, nGFA;
		// Both counters are declared outside the loop and are not reset per row. Each non-Senec
		// branch assigns both of them for every row. Senec never writes or reads them; it uses
		// cNaditeksitky and cNazl instead.
		int nPocet = 0, nStolicky = 0;
		string cSkrp_n, cSkrp_o;

		cSQL = "";
		cTabLNaz = "";
		cPrav = "";
		cRC = "";
		cPriezv = "";
		cMeno = "";
		cNazov = "";
		cSpojenie = "";
		cUlica = "";
		cVyplnu = "";
		cDruh = "";
		cPocet = "";
		cNaditeksitky = "";
		cNazl = "";
		cSkrp_n = "";
		cSkrp_o = "";

		// spustenie info okna
		oTO = new TestOznam();
		oTO.Show();

		// drop & vytvorenie docasne tabulky
		// - nemusi sa replace (ostava pre zalohu a info pre siroku paletu)

		cTabLNaz = "dbo.TKOErasDataPro";
		// The result of the drop is ignored, so a table that does not exist yet does not stop the
		// run.
		cSQL = "drop table " + cTabLNaz;
		// nemusi existovat
		XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", cSQL, false);
		// The 14 columns here must stay in the same order as the positional values in the insert
		// below. Note that cNazov is stored in obec and the combined name in nazov.
		cSQL = "create table " + cTabLNaz + " (rc_ico char(12),nazov char(100)";
		cSQL = cSQL + ",predpis numeric(12,2),platba numeric(12,2)";
		cSQL = cSQL + ",obec char(50),AdresaPlatenia char(50),orient_c_platenia char(10),id_ulica_platenia int";
		cSQL = cSQL + ",Adresanadoby char(50),orient_c_nadoby char(10),id_ulica_nadoby int";
		cSQL = cSQL + ",kategoria char(60),pocetvyvozov int,pocetnadob int";
		cSQL = cSQL + ")";

		// If the create fails, the work is rolled back and the method returns false before any
		// source row is read.
		if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", cSQL)) {
			XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
			return false;
		} else {
			XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
		}

		// - - - - - - - - - - - - - - - - - - - - - - - - - - -

		if (Global.Functions.G_THINK) {
			oTO.info("TKO - ErasDataPro", "THINK   Čakaj - pracujem");
		} else {
			oTO.info("TKO - ErasDataPro", "Čakaj - pracujem");
		}

		cSQL = "select o.rodcis as orodcis,o.rodcis1 as orodcis1,e.prav as eprav,e.priezvisko as epriezvisko,rc,meno,nazov,p_dan,uhrp_dan";
		// adresa platenia
		cSQL = cSQL + ",e.ulica as ulica_platenia,e.obecp as id_ulica_platenia";

		// adresa nadoby
		cSQL = cSQL + ",o.ulica as ulica_nadoby";
		// id_ulica is selected only for Senec, and only the Senec path reads it. stolicky is left
		// out for Jur and Rohožník, so those branches read pocet instead.
		if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec")) {
			cSQL = cSQL + ",id_ulica";
		}
		cSQL = cSQL + ",typ_odpad";
		if (!(XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Jur") || XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Rohožník"))) {
			cSQL = cSQL + ",stolicky";
		}
		cSQL = cSQL + ",pocet,druhnadoby";
		cSQL = cSQL + " from odpady" + Global.Functions.G_ROK + " o,evidpopl e where o.rodcis=e.rodcis";
		cSQL = cSQL + " order by e.priezvisko";

		oSel = new SQLSelect(cSQL, new __Usual((object)Global.Functions.oSpojenie1));
		oSel.Execute();
		// ShowSelError_xide returns false when the select failed. The SQL text is then logged
		// through OZT and the method returns.
		if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel))) {
			oTO.EndWindow();
			UtilityFunctions.Functions.OZT("TKOErasDataPro-ShowSelError", cSQL);
			return false;
		}

		// EoF and BoF both true means the result set is empty.
		if ((bool)oSel.EoF && (bool)oSel.BoF) {
			oTO.EndWindow();
			UtilityFunctions.Functions.OZT("TKOErasDataPro-žiaden záznam", cSQL);
			oSel.Close();
			return false;
		}
		while (!(bool)oSel.EoF) {

			cPrav = (string)oSel.FIELDGET(ControlSymbols._eprav);
			cRC = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._rc));
			cPriezv = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._epriezvisko));
			cMeno = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._meno));
			// When eprav holds the text ".T.", the whole name is already in the surname column.
			// Otherwise the stored name is the surname, a space, and the first name.
			if (XSharp.RT.Functions.__StringEquals(cPrav, ".T.")) {
				cVyplnu = cPriezv; // nazov v priezviku
			} else {
				cVyplnu = cPriezv + " " + cMeno;
			}
			cNazov = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._nazov));
			nPredpis = (double)oSel.FIELDGET(ControlSymbols._p_dan);
			nUhradene = (double)oSel.FIELDGET(ControlSymbols._uhrp_dan);

			// ADRESA PLATENIA
			cUlica = "";
			// RozdelUlicu splits the trimmed street into the shared aUlica array. Element 0
			// becomes the street text and element 1 becomes the value for the orient_c column. An
			// empty street leaves that second value empty.
			cUlica = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._ulica_platenia));
			nGFZ = (int)oSel.FIELDGET(ControlSymbols._id_ulica_platenia);
			if (!XSharp.RT.Functions.Empty(cUlica)) {
				TALMELOR.Functions.aUlica = (__Array)UtilityFunctions.Functions.RozdelUlicu(cUlica);
				cUlica = (string)TALMELOR.Functions.aUlica[0];
				cSkrp_o = (string)TALMELOR.Functions.aUlica[1];
			} else { // PRAZDNE
				cSkrp_o = "";
			}
			// The payment street is copied to cSpojenie here because cUlica is reused next for the
			// container street.
			cSpojenie = cUlica;

			// ADRESA NADOBY
			cUlica = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._ulica_nadoby));
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec")) {
				nGFA = (int)oSel.FIELDGET(ControlSymbols._id_ulica);
			} else {
				nGFA = 0;
			}
			if (!XSharp.RT.Functions.Empty(cUlica)) {
				TALMELOR.Functions.aUlica = (__Array)UtilityFunctions.Functions.RozdelUlicu(cUlica);
				cUlica = (string)TALMELOR.Functions.aUlica[0];
				cSkrp_n = (string)TALMELOR.Functions.aUlica[1];
			} else { // PRAZDNE
				cSkrp_n = "";
			}

			// Each version maps the trimmed typ_odpad text to nPocet by exact match, and any
			// unmatched text gives 0. For example, "240 l nádoba" gives 26.
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Veľké Leváre")) {
				cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._typ_odpad));

				if (XSharp.RT.Functions.__StringEquals(cDruh, "FO - trvalý pobyt")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "FO - prechodný pobyt")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "FO - dve nádoby")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "Nebývajúci")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "110 l nádoba")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "120 l nádoba")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "240 l nádoba")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "paušál")) {
					nPocet = 0;
				} else {
					nPocet = 0;
				}
				nStolicky = (int)oSel.FIELDGET(ControlSymbols._stolicky);

			} else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Šenkvice")) {
				cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._typ_odpad));

				if (XSharp.RT.Functions.__StringEquals(cDruh, "fyz.osoby")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "240 l, 26 vývozov, prenajatá nádoba")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 52 vývozov, vlastná nádoba")) {
					nPocet = 52;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 52 vývozov, prenajatá nádoba")) {
					nPocet = 52;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "110 l,  52 vývozov")) {
					// Matching is exact, so the double space inside this literal must also appear
					// in the data.
					nPocet = 52;
				} else {
					nPocet = 0;
				}
				nStolicky = (int)oSel.FIELDGET(ControlSymbols._stolicky);

			} else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Jur")) {
				cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._typ_odpad));

				if (XSharp.RT.Functions.__StringEquals(cDruh, "fyz.osoby")) {
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "Množstvový zber 110 l")) {
					nPocet = 26;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 52 vývozov, vlastná nádoba")) {
					nPocet = 52;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 52 vývozov, prenajatá nádoba")) {
					nPocet = 52;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "110 l,  52 vývozov")) {
					nPocet = 52;
				} else {
					nPocet = 0;
				}
				// Jur reads the pocet column here because stolicky was not selected for this
				// version.
				nStolicky = (int)oSel.FIELDGET(ControlSymbols._pocet);

			} else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec")) {
				cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._typ_odpad));
				// druhnadoby is expected as "a / b". For "Množ" types, cNaditeksitky takes the
				// trimmed part after "/" with any comma turned into a dot. Other types, including
				// those containing the substring "chat", get "0".
				cPocet = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._druhnadoby));
				if (XSharp.RT.Functions.__StringEquals(cDruh, "FO - vlastná nádoba")) {
					cNaditeksitky = "0";
				} else if (XSharp.Core.Functions.At("chat", cDruh) != 0) { // chata
					cNaditeksitky = "0";
				} else if (XSharp.Core.Functions.At("Množ", cDruh) != 0) { // mnozstv.
					n = XSharp.Core.Functions.At("/", cPocet);
					if (n != 0) {
						cNaditeksitky = XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(cPocet, checked(n + 1))), ",", ".");
					} else {
						cNaditeksitky = "0";
					}
				} else {
					cNaditeksitky = "0";
				}

				// nazl 4 / 1 => 4
				n = XSharp.Core.Functions.At("/", cPocet);
				if (n != 0) {
					// For "4 / 1,5", "/" is at position 3. SubStr(1, 2) gives "4 ", which trims to
					// "4". The part after "/" becomes "1.5". When there is no "/", cNazl is "1".
					cNazl = XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(cPocet, 1, checked(n - 1))), ",", ".");
				} else {
					cNazl = "1";
				}

			} else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Rohožník")) {
				cDruh = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ControlSymbols._typ_odpad));

				// Rohožník counts are taken from the "Nx mesačne" text: 1, 2 or 4. Entries with no
				// container get 0.
				if (XSharp.RT.Functions.__StringEquals(cDruh, "Domácnosť") || (XSharp.Core.Functions.At("Chata", cDruh) != 0)) { // nema nadobu
					nPocet = 0;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 1x mesačne")) {
					nPocet = 1;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 2x mesačne")) {
					nPocet = 2;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "1100 l, 4x mesačne")) {
					nPocet = 4;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "240 l, 1x mesačne")) {
					nPocet = 1;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "240 l, 2x mesačne")) {
					nPocet = 2;
				} else if (XSharp.RT.Functions.__StringEquals(cDruh, "240 l, 4x mesačne")) {
					nPocet = 4;
				} else {
					nPocet = 0;
				}
				nStolicky = (int)oSel.FIELDGET(ControlSymbols._pocet);

			} else {
				// Any G_VERSION without a branch is logged with its name and the method returns
				// false.
				UtilityFunctions.Functions.OZT("TKOErasDataPro", "Nezapojená verzia " + Global.Functions.G_VERSION);
				return false;
			}

			// INSERT do GNP tabulky
			cSQL = "insert into " + cTabLNaz + " values ('" + SqlText(cRC) + "','" + SqlText(cVyplnu) + "'";
			// Str with width 12 and 2 decimals yields padded text such as "       12.50". AllTrim
			// removes the padding, and StrTran changes a comma decimal separator into the dot that
			// SQL expects.
			cSQL = cSQL + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPredpis, 12, 2)), ",", ".");
			cSQL = cSQL + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nUhradene, 12, 2)), ",", ".");
			cSQL = cSQL + ",'" + SqlText(cNazov) + "'";

			// platenia
			cSQL = cSQL + ",'" + SqlText(cSpojenie) + "','" + SqlText(cSkrp_o) + "'";
			// The untrimmed Str output only adds leading spaces, which SQL ignores before a
			// numeric literal.
			cSQL = cSQL + "," + XSharp.RT.Functions.Str(nGFZ);

			// uloziska nadoby
			cSQL = cSQL + ",'" + SqlText(cUlica) + "','" + SqlText(cSkrp_n) + "',";
			cSQL = cSQL + XSharp.RT.Functions.Str(nGFA);

			cSQL = cSQL + ",'" + SqlText(cDruh) + "'";
			if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec")) {
				// For Senec these text values are inserted unquoted, so they must read as numbers.
				// The "0" and "1" defaults keep the statement valid when "/" is absent.
				cSQL = cSQL + "," + cNaditeksitky;
				cSQL = cSQL + "," + cNazl;
			} else {
				cSQL = cSQL + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nPocet));
				cSQL = cSQL + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nStolicky));
			}
			cSQL = cSQL + ")";
			// Each row is committed on its own. If an insert fails, only that statement is rolled
			// back, rows committed earlier stay in the table, and the method returns false.
			if (!(bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", cSQL)) {
				XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
				return false;
			} else {
				XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
			}

			// Skip is the last step of the body, so each selected row is inserted exactly once
			// before EoF ends the loop.
			oSel.Skip();
		}
		oSel.Close();
		oTO.EndWindow();
		// The cursor and progress window are closed first, then the whole work table is exported
		// with select *.
		UtilityFunctions.Functions.SQLExportDoExcel("TKOErasDataPro", "select * from " + cTabLNaz, true);

		return true;
	}

	/// <summary>
	/// Doubles every single quote so the text can sit inside a quoted SQL literal; for example, a'b
	/// becomes a''b. A null argument yields an empty string.
	/// </summary>
	private static string SqlText(string cText) {
		return (cText ?? "").Replace("'", "''");
	}

}
