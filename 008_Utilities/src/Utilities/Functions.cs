/*
 * Builds one long multi-line text that describes the running configuration, the database
 * connection and a given data server, and shows it in a new info panel. InfoSQL takes
 * Clipper-style positional arguments. The first is either the server itself or an object from
 * which "server" and "caption" are read, depending on the third argument. Most values come from
 * Global.Functions fields, and a few come from SQL lookups: the last payment date through
 * SQLSelect, plus SelectValueNumeric and SelectValueString. The text is handed to InfoPanel.napln
 * before show, and the finally block writes the defaulted third argument back into the caller's
 * array.
 */
using System;

namespace Utilities
{

	public static partial class Functions
	{
		/// <summary>InfoSQL(p_pointer,shell,pserver,columname)</summary>
		[XSharp.Internal.ClipperCallingConventionAttribute(new string[] {"p_pointer","shell","pserver","columname"})]
		public static void InfoSQL(params XSharp.__Usual[] x)
		{
			// A null params array counts as zero arguments, so every positional read below falls
			// back to NIL instead of throwing; the second argument (shell) is never read.
			int nArgs = (x == null) ? 0 : x.Length;
			// First argument: either the data server itself or an owner object exposing server and
			// caption properties; which one is decided by the third argument.
			var _x_aNaPar = (nArgs >= 1) ? x[0] : XSharp.__Usual._NIL;
			// Third argument: a flag telling how to treat the first one; NIL is turned into false
			// further down before it is cast to bool.
			var _x_pserver = (nArgs >= 3) ? x[2] : XSharp.__Usual._NIL;
			// Fourth argument: an optional column name; when NIL or unknown to the server, the
			// column details section is skipped.
			var _x_columname = (nArgs >= 4) ? x[3] : XSharp.__Usual._NIL;
			// The try/finally guarantees that x[2] receives the defaulted flag even if a lookup or
			// late-bound call throws; the exception itself still propagates to the caller.
			try
			{
				// Several of these locals are reused for unrelated values: cSqlString holds the
				// payment query, then the server's SQL text, then a register plan id; pcstring
				// holds a yes/no flag and later a register mark.
				System.String cPath = "";
				System.String cSqlString = "";
				System.String cLastUhr = "";
				System.String cServer = "";
				System.String cInfo = "";
				System.String cZoznam = "";
				System.String cThink = "";
				System.String cNazovPolaPopis = "";
				System.String cBlokujUhrady = "";
				System.String pcstring = "";
				// Accumulator for the whole report; every section is appended with +, so order of
				// the statements below is the order of lines in the panel.
				XSharp.__Usual p_sqlerror = "";
				// The server being described; its Name, NumResultColumns, SQLString and FIELDInfo
				// are all reached by late binding, so it must expose those members at run time.
				XSharp.__Usual oServer;
				// Defaulting NIL to false keeps the bool cast on the next line from failing when
				// fewer than three arguments were passed.
				if (XSharp.__Usual.__InexactEquals(_x_pserver, XSharp.__Usual._NIL)) _x_pserver = false;
				// With the flag set, the caption used by later tests is the literal "SERVER", so
				// neither the "[[" nor the "[Odpady" special cases can apply.
				if (((bool)(_x_pserver))) 
				{
					// Pserver je aktívny
					oServer = _x_aNaPar; cServer = "SERVER";
				}
				else
				{
					// Late-bound reads of server and caption; cServer later decides whether the
					// large settings block is printed (skipped for "[[") and whether the extra
					// waste-fee block appears ("[Odpady").
					oServer = XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(_x_aNaPar),"server"); cServer = ((System.String)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(_x_aNaPar),"caption")));
				}

				// The first flag sets the marker and the second appends to it, so with both flags
				// set both markers appear one after the other.
				if ((Global.Functions.G_THINK)) cThink = "   *** THINK ***"; else cThink = "";
				if ((Global.Functions.G_BlokujTHINK)) cThink = cThink + "   *** Blokuj THINK *** ";
				// Str pads numbers with leading spaces, so AllTrim is wrapped around it here and
				// in most numeric values below to print them compactly.
				p_sqlerror = p_sqlerror + ("Aktuálny rok=" + Global.Functions.G_ROK + "  LastRok=" + Global.Functions.G_ROK_LAST + "  Predch=" + Global.Functions.G_ROK_PREDCH + cThink + " VS:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_RODCIS)) + " INI=" + Global.Functions.G_FPathName + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("Názov a adresa úradu=" + Global.Functions.G_NazovUradu + ", " + Global.Functions.G_UlicaUradu + "," + Global.Functions.G_PscMestoUradu + "      IČO úradu:" + Global.Functions.G_IcoUradu + Environment.NewLine);
				// The data source is read from oSpojenie, while the payment query below runs on
				// oSpojenie1, so the two may report different connections.
				p_sqlerror = p_sqlerror + ("ODBC pripojenie=" + XSharp.RT.Functions.IVarGet((object)Global.Functions.oSpojenie,"DataSource") + "  databáza=" + Global.Functions.SQL_DATABAZA + "  tabuľka=" + XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"Name") + "  server=" + Global.Functions.GServerName);
				// Str with width 5 right-aligns the column count, for example 12 becomes three
				// spaces followed by 12; the line is closed by the newline.
				p_sqlerror = p_sqlerror + ("  Počet položiek=" + XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"NumResultColumns"), 5) + Environment.NewLine);
				// Only the element at index 0 of the G_PRISTUP and G_FORMAT arrays is printed;
				// this line continues without a newline into the next two appends.
				p_sqlerror = p_sqlerror + ("Prístup=" + Global.Functions.G_PRISTUP[0] + "  Formát=" + Global.Functions.G_FORMAT[0] + "  " + (Global.Functions.G_DANZNEHN ? "DANZNEHN" : ""));
				p_sqlerror = p_sqlerror + (" Typ WS=" + Global.Functions.G_TYP_WS_TXT + "  Rozdelenie=" + XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_ROZDEL, 2));
				p_sqlerror = p_sqlerror + ("  GDPR=" + Global.Functions.G_DAP_GDPR);
				// The table name is uhrady followed by G_ROK. Only datuhr values of exactly 10
				// characters are considered, converted with SQL Server style 103 (dd/mm/yyyy) so
				// that descending order puts the newest date first, and top 1 keeps it.
				cSqlString = "select top 1 datuhr from uhrady" + Global.Functions.G_ROK + " where len(datuhr)=10 order by convert(datetime,datuhr,103) desc";
				var _alias_sel = new VO.SQLSelect(cSqlString, new XSharp.__Usual((object)Global.Functions.oSpojenie1));
				_alias_sel.Execute();
				// ShowSelError_xide decides whether the select result may be used; when it returns
				// false the payment text is simply left out of the report.
				if ((bool)ShowSelError_xide(false, false, new XSharp.__Usual((object)_alias_sel)))
				{
					// Reads the datuhr column of the current row of the select, which is the
					// single newest row returned by the query.
					XSharp.__Usual uDatUhr = ((VO.DataServer)_alias_sel).FIELDGET((XSharp.__Usual)ControlSymbols._datuhr);
					// A NIL field (no matching row) is shown as a fixed placeholder text instead
					// of an empty value.
					cLastUhr = (System.String)(XSharp.__Usual.__InexactEquals(uDatUhr, XSharp.__Usual._NIL) ? (XSharp.__Usual)"Žiadna úhrada" : uDatUhr);
					p_sqlerror = p_sqlerror + (" Posledná úhrada:" + cLastUhr);
					((VO.DataServer)_alias_sel).Close();
				}

				// Ends the line begun by the access/format values, so the optional payment date
				// stays on that same line.
				p_sqlerror = p_sqlerror + Environment.NewLine;
				// Resolution is printed as width x height, for example G_nx 1920 and G_ny 1080
				// give 1920x1080.
				p_sqlerror = p_sqlerror + ("Typ obrazovky=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_TYP_OBRAZOVKY)) + "  Rozlíšenie obrazovky=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_nx)) + "x" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_ny)));
				// Looks up Alterpoc in table samo for the previous year; the year is inserted
				// between single quotes directly into the condition text.
				p_sqlerror = p_sqlerror + (" Alterpoc " + Global.Functions.G_ROK_PREDCH + "=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(SelectValueNumeric("samo", "Alterpoc", "rok='" + Global.Functions.G_ROK_PREDCH + "'"))));
				p_sqlerror = p_sqlerror + (" Alterpoc " + Global.Functions.G_ROK_LAST + "=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(SelectValueNumeric("samo", "Alterpoc", "rok='" + Global.Functions.G_ROK_LAST + "'"))) + Environment.NewLine);
				// An empty GNovaVerzia prints three spaces so the following label keeps its place
				// on the line.
				p_sqlerror = p_sqlerror + ("Meno výmeru = " + Global.Functions.G_VYMERC + "    NovaVerzia=" + (XSharp.RT.Functions.Empty(Global.Functions.GNovaVerzia) ? "   " : Global.Functions.GNovaVerzia) + "  Zapni OZTT=" + (Global.Functions.GZapniOZTT ? "Áno" : "Nie"));
				// DToC formats dates by the runtime's current date format settings, so the printed
				// form follows that setting rather than a fixed pattern.
				p_sqlerror = p_sqlerror + ("  Dátum VS2012lib.DLL = " + XSharp.RT.Functions.DToC(Global.Functions.GDatumVS2012lib) + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("  (PARAMSAMO) DenPrevoduDoNovehoRoku=" + XSharp.RT.Functions.DToC(Global.Functions.GDenPrevoduDoNovehoRoku) + " AktualnyDatum=" + XSharp.RT.Functions.DToC(Global.Functions.GToDay) + "(Today() alebo INI)");
				p_sqlerror = p_sqlerror + Environment.NewLine;
				// The same long dashed separator marks every section boundary in the panel.
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("DEBUGWRITE=" + Global.Functions.G_DEBUGWRITE + "  OZTWRITE=" + Global.Functions.G_OZTWRITE + "  INI_OZTT=" + (Global.Functions.G_INI_OZTT ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + Environment.NewLine;
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// Codes section; the password-check flag is rendered as lower-case yes/no words
				// like several other flags in this method.
				p_sqlerror = p_sqlerror + ("K O D Y   CCODE=" + Global.Functions.CCODE + "  SQL_KOD_LOGIN=" + Global.Functions.SQL_KOD_LOGIN + "  SQL_KOD_Z_INI=" + Global.Functions.SQL_KOD_Z_INI + "  Kontrola hesla cez a_user=" + (Global.Functions.Gkontrolahesla_a_user ? "áno" : "nie") + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("  Priezvisko=" + Global.Functions.G_KODY_PRIEZVISKO + "  Telefón=" + Global.Functions.G_KODY_TELEFON + "  Email=" + Global.Functions.G_KODY_EMAIL);
				// G_KODY_ROZNE is appended only when non-empty, so the line otherwise ends right
				// after the email value.
				if (!XSharp.RT.Functions.Empty(Global.Functions.G_KODY_ROZNE)) p_sqlerror = p_sqlerror + ("      G_KODY_ROZNE=" + Global.Functions.G_KODY_ROZNE);
				p_sqlerror = p_sqlerror + Environment.NewLine;
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// cSqlString is reused to hold the server's current SQL text for the two lines
				// below.
				cSqlString = ((System.String)(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"SQLString")));
				// AtC finds "from" case-insensitively and 1-based; the text before it goes on this
				// line. For "select a,b FROM t" AtC returns 12, so SubStr(1, 11) prints "select
				// a,b ". With no "from" the length becomes 0 and this line is empty.
				p_sqlerror = p_sqlerror + ("SQL podmienka=" + XSharp.RT.Functions.SubStr(cSqlString, 1, checked(XSharp.Core.Functions.AtC("from", cSqlString) > 0u ? XSharp.Core.Functions.AtC("from", cSqlString) - 1u : 0u)) + Environment.NewLine);
				// Prints the text from "from" onward on an indented second line, for example "FROM
				// t" in the example above.
				p_sqlerror = p_sqlerror + ("              " + XSharp.RT.Functions.SubStr(cSqlString, XSharp.Core.Functions.AtC("from", cSqlString)) + Environment.NewLine);
				// The column section needs both a supplied name and a non-NIL FIELDInfo result for
				// code 2, so a name the server does not know produces no section instead of empty
				// values.
				if (XSharp.__Usual.__InexactNotEquals(_x_columname, XSharp.__Usual._NIL) && XSharp.__Usual.__InexactNotEquals(XSharp.RT.Functions.__InternalSend(oServer, "FIELDInfo", 2, _x_columname), XSharp.__Usual._NIL))
				{
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("Meno poľa=" + _x_columname);
					// FIELDInfo is called with codes 2, 3 and 4 for the values this code labels as
					// type, length and decimal places.
					p_sqlerror = p_sqlerror + ("  Typ poľa=" + XSharp.RT.Functions.__InternalSend(oServer, "FIELDInfo", 2, _x_columname));
					p_sqlerror = p_sqlerror + ("  Dĺžka poľa=" + XSharp.RT.Functions.Str(XSharp.RT.Functions.__InternalSend(oServer, "FIELDInfo", 3, _x_columname)));
					p_sqlerror = p_sqlerror + ("  Poč.des.miest=" + XSharp.RT.Functions.Str(XSharp.RT.Functions.__InternalSend(oServer, "FIELDInfo", 4, _x_columname)) + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				}

				// Always-printed separator that opens the printing section, whether or not the
				// column block was added.
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// Printing section: template folders, program paths and flags related to document
				// generation.
				p_sqlerror = p_sqlerror + ("T L A Č  TalmelorVzor=" + Global.Functions.G_TalmelorVzor + "   TalmelorVzorZakladneVzory=" + Global.Functions.G_TalmelorVzorZakladneVzory + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("         TalmelorProgram=" + Global.Functions.G_TalmelorProgram + "   EditProgram=" + Global.Functions.G_EditProgram);
				p_sqlerror = p_sqlerror + ("  TalmelorCezSQL=" + (Global.Functions.G_Talmelor_cez_SQL ? "ano" : "nie"));
				p_sqlerror = p_sqlerror + ("  Posledný RunWord=" + Global.Functions.GPoslednyRunWord);
				p_sqlerror = p_sqlerror + ("      Viac splátok=" + (Global.Functions.G_ZMLUVY_VIAC_SPLATOK ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + Environment.NewLine;
				p_sqlerror = p_sqlerror + ("  VjazdZrusenie=" + Global.Functions.GVjazdZrusenie);
				p_sqlerror = p_sqlerror + ("         Tlaclib1=" + (Global.Functions.G_Tlaclib1 ? "Áno" : "Nie") + " WordReplace=" + (Global.Functions.G_WordReplace ? "Áno" : "Nie"));
				// The label and its trimmed number are passed together through leftJustify with
				// width 10 before the next flag is appended.
				p_sqlerror = p_sqlerror + ("  " + leftJustify("PrerusOpakTalmelor=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_PrerusOpakTalmelor)), 10) + " Hromadná=" + (Global.Functions.G_TalmelorDMS_Hromadna ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + (" Verzia word=" + Global.Functions.GWordVerzia + " Tlač cez copy=" + Global.Functions.GTalmelorCezCopy + "    GWait=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.GWait)) + Environment.NewLine);
				// Lists the temporary locations; the parenthesised texts describe which files each
				// location is used for.
				p_sqlerror = p_sqlerror + ("    TempTxt=" + Global.Functions.G_TEMP_TXT + " (*.txt)  TempRpt=" + Global.Functions.G_TEMP_RPT + " (GENRPT.DBF)  TempTalmelor=" + Global.Functions.G_TEMP_TALMELOR + " (*.DOC) TempHrm=" + Global.Functions.G_TEMP_HRM + " (HRMTLAC.DBF)" + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("  TXTPREXML=" + (Global.Functions.G_TXTPREXML ? "áno" : "nie"));
				p_sqlerror = p_sqlerror + ("  povol_xml_prilohu=" + Global.Functions.G_XML_PRILOHA);
				p_sqlerror = p_sqlerror + ("  WordVisible=" + (Global.Functions.GWordVisible ? "ano" : "nie"));
				p_sqlerror = p_sqlerror + ("  VzorCezCopyDoTalmelor=" + (Global.Functions.GVzorCezCopyDoTalmelor ? "ano" : "nie"));
				p_sqlerror = p_sqlerror + ("  Word na PDF=" + (Global.Functions.G_DocDoPDF ? "Áno" : "Nie") + "   blokuj Word na PDF bez UPVS=" + (Global.Functions.G_Blokuj_DocDoPDF_talmelor_bez_upvs ? "Áno" : "Nie") + Environment.NewLine);
				p_sqlerror = p_sqlerror + (" Word na PDF cez creator=" + (Global.Functions.G_DocDoPDF_Creator ? "Áno" : "Nie") + "   Word na PDF dve prílohy=" + (Global.Functions.G_DocDoPDF_dve_prilohy ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + (" blokuj Word na PDF dve prílohy_talmelor_bez_upvs=" + (Global.Functions.G_Blokuj_DocDoPDF_dve_prilohy_talmelor_bez_upvs ? "Áno" : "Nie") + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// The email password is never read here; a fixed row of asterisks is printed in
				// its place.
				p_sqlerror = p_sqlerror + ("E M A I L     EmailStatus=" + Global.Functions.GEmailStatus + " EmailName=" + Global.Functions.GEmailName + " EmailPassword=********");
				// The port is formatted with Str and AllTrim; the SSL flag is printed as true or
				// false.
				p_sqlerror = p_sqlerror + (" EmailSmtp=" + Global.Functions.GEmailSmtp + " EmailPort=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.GEmailPort)) + " EmailSSL=" + (Global.Functions.GEmailSSL ? "true" : "false"));
				p_sqlerror = p_sqlerror + (" EmailTo=" + Global.Functions.GParamEmailTo + " EmailFrom=" + Global.Functions.GEmailFrom + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// OPBK section; these flags and values are printed regardless of the server or
				// caption.
				p_sqlerror = p_sqlerror + ("O P B K  HttpOpbk=" + Global.Functions.GHttp_OPBK);
				p_sqlerror = p_sqlerror + ("  Platobný modul=" + (Global.Functions.GPlatobnyModul ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("  Update (AktualizujEvidpopl)=" + (Global.Functions.G_OPBK_UPDATE ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("  OPBK=" + Global.Functions.G_OPBK);
				p_sqlerror = p_sqlerror + ("  Zápis doručeniek=" + (Global.Functions.GZapisDatdorPovoleny ? "áno" : "nie") + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("  OPBK_NEZOBRAZOVAT=" + (Global.Functions.G_OPBK_NEZOBRAZOVAT ? "áno" : "nie"));
				p_sqlerror = p_sqlerror + ("  ZENMENEX=" + (Global.Functions.G_ZENMENEX ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("  IRSP2=" + (Global.Functions.G_IRSP2 ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("  Formular999=" + (Global.Functions.GFormular999 ? "Áno" : "Nie") + "   Formular_UradnyList=" + (Global.Functions.GFormular_UradnyList ? "Áno" : "Nie") + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// The property tax block appears only when G_DANZNEHN is set; its values come from
				// element 0 of the per-format arrays.
				if (((bool)(Global.Functions.G_DANZNEHN))) 
				{
					p_sqlerror = p_sqlerror + "Daň z nehnuteľností";
					// The limits are numeric values formatted with Str and AllTrim; G_INDSPLATKY
					// is printed as stored.
					p_sqlerror = p_sqlerror + ("     Splátky=" + Global.Functions.G_INDSPLATKY[0] + "    Limit pre právn.os.=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_PLIMIT[0])) + "   Limit pre fyz.os.=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_FLIMIT[0])));
					p_sqlerror = p_sqlerror + ("     Limit pre vyrubenie dane=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_DANLIMIT[0])) + "  Počet dní=" + Global.Functions.G_PocetDni + Environment.NewLine);
					// The four instalment dates are taken from element 0 of G_DATSPL1 through
					// G_DATSPL4 and printed as stored.
					p_sqlerror = p_sqlerror + ("     Splátkový kalendár    " + Global.Functions.G_DATSPL1[0] + "    " + Global.Functions.G_DATSPL2[0] + "    " + Global.Functions.G_DATSPL3[0] + "    " + Global.Functions.G_DATSPL4[0]);
					p_sqlerror = p_sqlerror + ("     Parcela na 8=" + (Global.Functions.G_Parcela8 ? "Áno" : "Nie"));
					// Shows one row of aRozdelenieABC only for one specific G_VERSION value with
					// G_ROZDEL equal to 2.
					if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec") && Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2)
					{
						// G_PODMIENKA is lower-cased and searched for "pom_ind=1" to "pom_ind=4";
						// the first match picks row digit minus one. For example "POM_IND=3 and x"
						// selects aRozdelenieABC[2] and prints its four entries separated by
						// commas.
						if (XSharp.Core.Functions.At("pom_ind=1", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + (" ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[3]);
						else if (XSharp.Core.Functions.At("pom_ind=2", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + (" ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[3]);
						else if (XSharp.Core.Functions.At("pom_ind=3", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + (" ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[3]);
						else if (XSharp.Core.Functions.At("pom_ind=4", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + (" ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[3]);
					}
					// Closes the instalment line, including any ABC values appended above.
					p_sqlerror = p_sqlerror + Environment.NewLine;
					p_sqlerror = p_sqlerror + ("     ---------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					// Each of these flags is printed as Áno or Nie on one indented line ending
					// after Stavby_10.
					p_sqlerror = p_sqlerror + ("      Povinný_dátum BYT=" + (Global.Functions.G_BYT_POVINNY_DATUM ? "Áno" : "Nie"));
					p_sqlerror = p_sqlerror + ("      STAVBA=" + (Global.Functions.G_STAVBA_POVINNY_DATUM ? "Áno" : "Nie"));
					p_sqlerror = p_sqlerror + ("      POZEMOK=" + (Global.Functions.G_POZEMOK_POVINNY_DATUM ? "Áno" : "Nie"));
					p_sqlerror = p_sqlerror + ("      Blokovanie_nedoplatkov=" + (Global.Functions.G_BLOKUJ_NEDOPLATKY ? "Áno" : "Nie"));
					p_sqlerror = p_sqlerror + ("      Stavby_10=" + (Global.Functions.G_StavbyIba10 ? "Áno" : "Nie") + Environment.NewLine);
				}

				// The label appears only when G_ROZDEL_PRISTUP is non-empty; the value itself is
				// appended either way.
				p_sqlerror = p_sqlerror + ((!XSharp.RT.Functions.Empty(Global.Functions.G_ROZDEL_PRISTUP) ? "  Skratka rozdelenia=" : "") + Global.Functions.G_ROZDEL_PRISTUP);
				// For that same G_VERSION and a first G_FORMAT_BEZ_ROK element of "ROZVOJ", only
				// entry [1] of the row chosen by pom_ind is printed, using the same first-match
				// rule as above.
				if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Senec") && XSharp.__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ROZVOJ")) 
				{
					if (XSharp.Core.Functions.At("pom_ind=1", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + ("ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[1]);
					else if (XSharp.Core.Functions.At("pom_ind=2", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + ("ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[1]);
					else if (XSharp.Core.Functions.At("pom_ind=3", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + ("ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[1]);
					else if (XSharp.Core.Functions.At("pom_ind=4", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) != 0) p_sqlerror = p_sqlerror + ("ABC:" + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[1]);
				}

				// A caption of "[[" by X# string comparison suppresses the whole block up to the
				// accounting section; everything after it is printed for every caption.
				if (!XSharp.RT.Functions.__StringEquals(cServer, "[["))
				{
					// These flags are converted to Áno or Nie text into reused locals; the local
					// names do not describe their contents.
					pcstring = (Global.Functions.G_CISULIC ? "Áno" : "Nie");
					cNazovPolaPopis = (Global.Functions.G_RC_LOMITKO ? "Áno" : "Nie");
					cZoznam = (Global.Functions.G_ZURNAL ? "Áno" : "Nie");
					cBlokujUhrady = (Global.Functions.G_BLOKUJ_ALL_UHRADY ? "Áno" : "Nie");
					// Each item is padded by leftJustify to DEF_POSUN_PRAVOPLATNOSTI_2018_N
					// columns, so the items line up in a grid of mostly four per row, and a
					// newline follows the last item of each row.
					p_sqlerror = p_sqlerror + leftJustify("E U R O=" + (Global.Functions.GEuro ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + (leftJustify("Čís.ulíc=" + pcstring, DEF_POSUN_PRAVOPLATNOSTI_2018_N) + leftJustify("Žurnál=" + cZoznam, DEF_POSUN_PRAVOPLATNOSTI_2018_N));
					p_sqlerror = p_sqlerror + (leftJustify("Kontrola hesla=" + Global.Functions.G_KontrolaHesla, DEF_POSUN_PRAVOPLATNOSTI_2018_N) + Environment.NewLine);
					p_sqlerror = p_sqlerror + leftJustify("RC_s_lomítkom=" + cNazovPolaPopis, DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Blokuj_all_úhrady =" + cBlokujUhrady, DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Hľadanie bez interpunkcie=" + (Global.Functions.G_BEZ_DIAKRITIKY ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + (leftJustify("Aut.vytvorenie dokladu=" + (Global.Functions.GAutomatickeVytvorenieDokladu ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N) + Environment.NewLine);
					p_sqlerror = p_sqlerror + leftJustify("Dod.výmer=" + (Global.Functions.G_DOVYRUB ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Záloha=" + (Global.Functions.G_ZALOHA ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Hromadný_sankčný úrok=" + (Global.Functions.G_HROMADNE_PENALE ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + (leftJustify("TrimelOwner=" + (Global.Functions.GTrimelOwner ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N) + Environment.NewLine);
					p_sqlerror = p_sqlerror + leftJustify("Blokovanie_aktívnej_práce=" + (Global.Functions.G_BLOKUJ_AKTIVNU_PRACU ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					// This item is not padded because it ends its row.
					p_sqlerror = p_sqlerror + ("Odblokovanie_aktívnej_práce=" + Global.Functions.G_ODBLOKUJ_AKTIVNU_PRACU + Environment.NewLine);
					p_sqlerror = p_sqlerror + leftJustify("Poznámka=" + (Global.Functions.G_POZNAMKA ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Blokovanie zoznamu=" + (Global.Functions.G_BlokujZoznam ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Hromadné úhrady=" + (Global.Functions.G_HROMADNE_UHRADY ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					// Uses a fixed width of 35 instead of the shared constant, because this label
					// is longer than the others.
					p_sqlerror = p_sqlerror + (leftJustify("Kontrola výmerov pre rodcis2=" + (Global.Functions.GKontrolaVymerovPreRodcis2 ? "Áno" : "Nie"), 35) + Environment.NewLine);
					p_sqlerror = p_sqlerror + leftJustify("Kontrola RČ=" + (Global.Functions.G_KONTROLA_RC ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("Pomerná časť=" + Global.Functions.G_POMERNA_CAST, DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("UhradyIba6=" + (Global.Functions.G_UhradyIba6 ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + leftJustify("ExportDoExcel=" + (Global.Functions.G_ExportDoExcel ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N);
					p_sqlerror = p_sqlerror + (leftJustify("EXCELCEZCSV=" + (Global.Functions.GExcelCezCsv ? "Áno" : "Nie"), DEF_POSUN_PRAVOPLATNOSTI_2018_N) + Environment.NewLine);
					// Width 20, and no newline is added after it, so any MAX values below follow
					// on the same line.
					p_sqlerror = p_sqlerror + leftJustify("UhradyCezIdent=" + (Global.Functions.GUhradyCezIdent ? "Áno" : "Nie"), 20);
					// The outer test only avoids four checks when all are empty; each non-empty
					// value is appended with its label and no separator between them.
					if (!XSharp.RT.Functions.Empty(Global.Functions.G_MAXPRAV) || !XSharp.RT.Functions.Empty(Global.Functions.G_MAXFYZ) || !XSharp.RT.Functions.Empty(Global.Functions.G_MAXDZN) || !XSharp.RT.Functions.Empty(Global.Functions.G_MAXPOPL)) 
					{
						if (!XSharp.RT.Functions.Empty(Global.Functions.G_MAXPRAV)) p_sqlerror = p_sqlerror + ("MAXPRAV " + Global.Functions.G_MAXPRAV);
						if (!XSharp.RT.Functions.Empty(Global.Functions.G_MAXFYZ)) p_sqlerror = p_sqlerror + ("MAXFYZ " + Global.Functions.G_MAXFYZ);
						if (!XSharp.RT.Functions.Empty(Global.Functions.G_MAXDZN)) p_sqlerror = p_sqlerror + ("MAXDZN " + Global.Functions.G_MAXDZN);
						if (!XSharp.RT.Functions.Empty(Global.Functions.G_MAXPOPL)) p_sqlerror = p_sqlerror + ("MAXPOPL " + Global.Functions.G_MAXPOPL);
					}

					p_sqlerror = p_sqlerror + ("  Zmena_poplatnika_pre_poplatok=" + (Global.Functions.G_Zmena_poplatnika_pre_poplatok ? "áno" : "nie"));
					p_sqlerror = p_sqlerror + ("  ZAOKRSTAVBY2=" + (Global.Functions.GZaokrStavby2 ? "Áno" : "Nie"));
					// The extra newline after this one leaves a blank line before the post
					// section.
					p_sqlerror = p_sqlerror + ("  zaokr_5centov=" + (Global.Functions.G_zaokr_5centov ? "Áno" : "Nie") + Environment.NewLine);
					p_sqlerror = p_sqlerror + Environment.NewLine;
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					// Post section; the database name and journal are printed as stored.
					p_sqlerror = p_sqlerror + ("P O Š T A = " + (Global.Functions.G_POSTA ? "Áno" : "Nie") + " databáza_pošta=" + Global.Functions.G_POSTA_DATABAZA);
					p_sqlerror = p_sqlerror + ("  Denník_pošty=" + Global.Functions.G_POSTA_DENNIK);
					p_sqlerror = p_sqlerror + ("  R_IMPORT=" + (Global.Functions.G_R_IMPORT ? "áno" : ""));
					p_sqlerror = p_sqlerror + ("  Priamy zápis=" + Global.Functions.GPriamyZapisDoPosty);
					p_sqlerror = p_sqlerror + ("   Kód pošty=" + Global.Functions.G_KOD_POSTA + Environment.NewLine);
					// cInfo builds the WHERE condition for the register plan lookup, starting with
					// the current year in quotes.
					cInfo = "a_rok='" + Global.Functions.G_ROK + "'";
					// With property tax, G_ROZDEL picks the format filter: 2 gives the three
					// property formats, while 31, 23 and 24 each give a single format. Any other
					// value adds no format filter. Without property tax, the first
					// G_FORMAT_BEZ_ROK element is used.
					if (((bool)(Global.Functions.G_DANZNEHN)))
					{
						if ((Global.Functions.G_ROZDEL==2))
						{
							cInfo = cInfo + " and format in ('byty','stavby','pozemky')";
						}
						else
						{
							if ((Global.Functions.G_ROZDEL==31))
							{
								cInfo = cInfo + " and format='Pes'";
							}
							else
							{
								if ((Global.Functions.G_ROZDEL==23))
								{
									cInfo = cInfo + " and format='autpred'";
								}
								else
								{
									if ((Global.Functions.G_ROZDEL==24))
									{
										cInfo = cInfo + " and format='autnevyh'";
									}
								}
							}
						}
					}
					else
					{
						// The concatenation goes through __Usual and is cast back to string; the
						// result is the same condition text.
						cInfo = (string)((XSharp.__Usual)cInfo + (" and FORmat='" + Global.Functions.G_FORMAT_BEZ_ROK[0] + "'"));
					}

					// The register plan id is read from cispristup_opbk when G_OPBK is "OPBK",
					// otherwise from cispristup.
					cPath = (!XSharp.RT.Functions.__StringEquals(Global.Functions.G_OPBK, "OPBK") ? "cispristup" : "cispristup_opbk");
					// cSqlString is reused for the trimmed reg_plan_id, which is both printed and
					// used as the key for the mark lookup.
					cSqlString = XSharp.Core.Functions.AllTrim(((System.String)(SelectValueString(cPath, "reg_plan_id", cInfo))));
					if (((bool)(Global.Functions.G_POSTA)))
					{
						// Upper makes the DATALAN test case-insensitive; for that database, and
						// when post is off, the mark stays empty.
						if ((XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper(Global.Functions.G_POSTA_DATABAZA), "DATALAN")))
						{
							pcstring = "";
						}
						else
						{
							// The mark is read from R_REG_PLAN in the post database named by
							// G_POSTA_DATABAZA, using the id found above.
							pcstring = XSharp.Core.Functions.AllTrim(((System.String)(SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.R_REG_PLAN", "Znacka", "ID='" + cSqlString + "'"))));
						}
					}
					else
					{
						pcstring = "";
					}

					p_sqlerror = p_sqlerror + ("   Fakt.adresa=" + (Global.Functions.GPosta_ZohladniFaktAdresu ? "Áno" : "Nie"));
					// Printed as mark followed by the id in parentheses, for example an empty mark
					// with id 15 prints "Reg.značka=(15)".
					p_sqlerror = p_sqlerror + ("   Reg.značka=" + pcstring + "(" + cSqlString + ")");
					p_sqlerror = p_sqlerror + ("   Spis = " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.G_SPIS)) + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					p_sqlerror = p_sqlerror + "D M S";
					// Reads the DBdms_SQL setting from paramsam in the accounting database named
					// by SQL_UCTZDROJ.
					p_sqlerror = p_sqlerror + ("  SAMONEUR-PARAMSAM DBdms_SQL=" + XSharp.Core.Functions.AllTrim((System.String)SelectValueString(Global.Functions.SQL_UCTZDROJ + ".dbo.paramsam", "HODNOTA", "kod='DBdms_SQL'")));
					p_sqlerror = p_sqlerror + ("  TalmelorDMS=" + Global.Functions.G_TalmelorDMS + "   DMSCEZSQL=" + (Global.Functions.GDMSCezSQL ? "Áno" : "Nie"));
					// The label is added whenever G_POSTA_DENNIK is non-empty. For one G_VERSION
					// value the lookup is skipped, leaving the label with no value after it.
					if (!XSharp.RT.Functions.Empty(Global.Functions.G_POSTA_DENNIK)) 
					{
						p_sqlerror = p_sqlerror + " POŠTA PARAMSAM-CESTA_DMS_DOKUMENT=";
						if (!XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ružinov"))
							p_sqlerror = p_sqlerror + XSharp.Core.Functions.AllTrim((System.String)SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.paramsam", "hodnota", "kod='CESTA_DMS_DOKUMENT'"));
					}

					p_sqlerror = p_sqlerror + Environment.NewLine;
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					// Accounting section: the accounting database name and the address flag.
					p_sqlerror = p_sqlerror + ("Ú Č T O V N Í C T V O      Účtovná databáza=" + Global.Functions.SQL_UCTZDROJ + " Účtovníctvo-adresy=" + (Global.Functions.G_UctAdresy ? "áno" : "nie") + Environment.NewLine);
					// An empty G_PREDPIS is shown as "D".
					p_sqlerror = p_sqlerror + ("      Typ predpisu=" + (!XSharp.RT.Functions.Empty(Global.Functions.G_PREDPIS) ? Global.Functions.G_PREDPIS : "D"));
					p_sqlerror = p_sqlerror + ("      Predpis do dokladu=" + (Global.Functions.G_PredpisDoDokladu ? "Áno" : "Nie"));
					p_sqlerror = p_sqlerror + ("      AdresaCSV=" + Global.Functions.G_AdresaCSV);
					p_sqlerror = p_sqlerror + ("      VykazPovolenyRozdiel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((XSharp.__Usual)Global.Functions.GVykazPovolenyRozdiel)) + Environment.NewLine);
				}

				// From here on every section is printed for any caption and flag combination.
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				p_sqlerror = p_sqlerror + "Spolupráca ";
				p_sqlerror = p_sqlerror + ("      Govis=" + (Global.Functions.G_Govis ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("      Central Address=" + (Global.Functions.G_CA ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + ("      aut.zmena Evidpopl z Evidobyv=" + (Global.Functions.GaktualizujEvidpoplzEvidobyv ? "Áno" : "Nie"));
				p_sqlerror = p_sqlerror + (" Test zmeny=" + (Global.Functions.GEvidobyvTest ? "Áno" : "Nie") + Environment.NewLine);
				// An empty G_EVIDOBYV prints Nie; otherwise the database name itself is shown.
				p_sqlerror = p_sqlerror + ("     Databáza_Ev.obyv.=" + (XSharp.RT.Functions.Empty(Global.Functions.G_EVIDOBYV) ? "Nie" : Global.Functions.G_EVIDOBYV));
				p_sqlerror = p_sqlerror + ("     Databáza_Kataster=" + Global.Functions.G_IKNtext);
				p_sqlerror = p_sqlerror + ("     Databáza  pre úhrady=" + Global.Functions.G_DBUHRADY);
				p_sqlerror = p_sqlerror + ("     NextForm=" + Global.Functions.GNextForm);
				p_sqlerror = p_sqlerror + ("  ICZ-Http_Adress=" + Global.Functions.GHttp + " Http_Adress1=" + Global.Functions.GHttp1);
				p_sqlerror = p_sqlerror + Environment.NewLine;
				// This one-line section appears only for one specific G_VERSION value.
				if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Petržalka"))) 
				{
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("Petržalka - VEREJ   Práca s podsúborom=" + (Global.Functions.G_KSPodsubor ? "Áno" : "Nie") + Environment.NewLine);
				}

				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("Sankčný úrok      G_DATUM_SANKCNY_UROK=" + Global.Functions.G_DATUM_SANKCNY_UROK);
				// leftJustify pads these two flags to widths 10 and 12 so the rounding values that
				// follow line up.
				p_sqlerror = p_sqlerror + ("    " + leftJustify("Urok1=" + (Global.Functions.GUrok1 ? "Áno" : "Nie"), 10));
				p_sqlerror = p_sqlerror + ("    " + leftJustify("Penale1=" + (Global.Functions.GPenale1 ? "Áno" : "Nie"), 12));
				p_sqlerror = p_sqlerror + ("Zaokrúhlenie Riadok:" + Global.Functions.GZaokrSankcnyUrokRiadok + " Celkový:" + Global.Functions.GZaokrSankcnyUrokCelkom + Environment.NewLine);
				p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
				// A caption of "[Odpady" adds fixed explanatory text on how the fee parameters
				// combine, plus the current G_BYT_DOVOD_OSL value.
				if ((XSharp.RT.Functions.__StringEquals(cServer, "[Odpady")))
				{
					p_sqlerror = p_sqlerror + ("  PocetCezZoznam=" + (Global.Functions.GPocetCezZoznam ? "Áno" : "Nie") + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("Alikv.časť - štandardne dni, ak BYT_DOVOD_OSL=ODPADY-MESIACE alikv.časť pre každý začatý mesiac (indikácia Group box Obdobie iba počas zmeny)" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("G_BYT_DOVOD_OSL=" + Global.Functions.G_BYT_DOVOD_OSL + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("-----------------------------------------------------------------------------------------------------------------------------------" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("PARAM2>0 PARAM1=0 PZAKL(limit osôb)=0  - priama sadzba " + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("PARAM1>0 PARAM2>0 PZAKL(limit osôb)>0  - druhotná sadzba " + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("POBYV - sadzba pre lôžko - ak nie je zadaná platí PARAM1" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("PPODN - sadzba pre stoličky" + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("Upozornenie: ak je zadané množstvo potom P_DAN=PARAM1 * MNOZSTVO bez ohľadu na iné hodnoty" + Environment.NewLine);
				}

				// This flag is added only for one specific G_VERSION value, on a new line.
				if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))) 
				{
					p_sqlerror = p_sqlerror + (Environment.NewLine + "  Vjazd5=" + (Global.Functions.GVjazd5 ? "Áno" : "Nie"));
				}

				// Any non-zero length prints four rows, indexes 0 to 3, each with entries 0 to 3.
				// The array therefore needs at least four rows of four entries, because the
				// indexing is direct.
				if (XSharp.RT.Functions.Len((XSharp.__Usual)Global.Functions.aRozdelenieABC) != 0)
				{
					p_sqlerror = p_sqlerror + (Environment.NewLine + "  ABC rozdelenie POM_IND=1 Nováková (user1)    " + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[0])[3] + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("  ABC rozdelenie POM_IND=2  Horváthová (user2) " + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[1])[3] + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("  ABC rozdelenie POM_IND=3  Kováčová          " + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[2])[3] + Environment.NewLine);
					p_sqlerror = p_sqlerror + ("  ABC rozdelenie POM_IND=4  Tóthová           " + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[0] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[1] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[2] + "," + ((XSharp.IIndexer)Global.Functions.aRozdelenieABC[3])[3] + Environment.NewLine);
				}

				// A new panel owned by oShellOkno is created on every call and replaces whatever
				// oInfoPanel referenced before.
				Global.Functions.oInfoPanel = new InfoPanel(new XSharp.__Usual((object)Global.Functions.oShellOkno));
				// napln receives the caption and the finished text and must run before show, so
				// the panel is filled when it appears.
				XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)Global.Functions.oInfoPanel), "napln", cServer, p_sqlerror);
				XSharp.RT.Functions.__InternalSend(new XSharp.__Usual((object)Global.Functions.oInfoPanel), "show");
			}
			finally
			{
				// Writing back only when a third argument slot exists makes the NIL-to-false
				// default visible in the caller's array; with fewer arguments there is no slot to
				// write.
				if ((nArgs >= 3))
					x[2] = _x_pserver;
			}

		}
	}

}
