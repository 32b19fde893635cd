/*
 * Loads the settings rows stored in the paramsamo table for the year in G.G_ROK into shared global
 * fields, checking each code against a fixed catalogue. ReadPARAMSAMO first builds that catalogue
 * as an array of code, description and allowed-values triples, and returns it straight away when
 * called with a true argument. Otherwise it resets the collected globals, reads every row for the
 * year, normalizes each code and value, warns about codes the catalogue lacks, and routes each
 * code to its global through one long if/else chain. After the loop it derives dependent settings:
 * year-suffixed table names through NazovPreRok, the installment count, the cadastre flag and
 * several forced overrides. It returns true on success, and false when no rows exist or no
 * installment setting was found.
 */
using XSharp;
using XSharp.Internal;
using System;
using System.Runtime.CompilerServices;
using VO;
using Global;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using G = Global.Functions;

namespace Parametre
{
	public static partial class Functions
	{
		// code, description, allowed values
		private static readonly string[,] ParamSamoKody =
		{
			{ "uct_id", "ID", "" },
			{ "uct_okruh", "DA", "" },
			{ "funkcia", "", "" },
			{ "meno_starostu", "", "" },
			{ "cislo_vzn", "", "" },
			{ "v_obci", "", "" },
			{ "ucet_pre_dzn", "", "" },
			{ "ucet_pre_pes", "", "" },
			{ "ucet_pre_aup", "", "" },
			{ "ucet_pre_aun", "", "" },
			{ "pobocka_pre_dzn", "", "" },
			{ "pobocka_pre_pes", "", "" },
			{ "pobocka_pre_aup", "", "" },
			{ "pobocka_pre_aun", "", "" },
			{ "v_meste_pre_dzn", "", "" },
			{ "v_meste_pre_pes", "", "" },
			{ "v_meste_pre_aup", "", "" },
			{ "v_meste_pre_aun", "", "" },
			{ "ks_pre_dzn", "", "" },
			{ "ks_pre_pes", "", "" },
			{ "ks_pre_aup", "", "" },
			{ "ks_pre_aun", "", "" },
			{ "splatky", "splátky a/n", "" },
			{ "p_spllimit", "limit pre PO", "" },
			{ "f_spllimit", "", "" },
			{ "danlimit", "", "" },
			{ "Peslimit", "", "" },
			{ "Auplimit", "", "" },
			{ "Aunlimit", "", "" },
			{ "datspl1", "", "" },
			{ "datspl2", "", "" },
			{ "datspl3", "", "" },
			{ "datspl4", "", "" },
			{ "cisulic", "", "" },
			{ "rc_lomitko", "", "a,n" },
			{ "zurnal", "", "a,n" },
			{ "blokuj_all_uhrady", "", "a,n" },
			{ "posta", "", "" },
			{ "r_import", "", "" },
			{ "dovyrub", "", "a,n" },
			{ "ikntext", "", "" },
			{ "evidobyv", "", "" },
			{ "zaloha_do_dane", "", "a,n" },
			{ "poznamka", "", "a,n" },
			{ "hromadne_penale", "", "a,n" },
			{ "hromadne_uhrady", "", "a,n" },
			{ "hladanie_bez_abc", "", "a,n" },
			{ "maxprav", "", "" },
			{ "maxfyz", "", "" },
			{ "maxdzn", "", "" },
			{ "maxpopl", "", "" },
			{ "blokuj_aktivnu_pracu", "", "a,n" },
			{ "odblokuj_aktivnu_pracu", "", "" },
			{ "PocetIbaJeden", "", "" },
			{ "uctzdroj", "", "" },
			{ "byt_povinny_datum", "", "a,n" },
			{ "pozemok_povinny_datum", "", "a,n" },
			{ "stavba_povinny_datum", "", "a,n" },
			{ "pocet_dni", "", "" },
			{ "kontrola_rc", "", "a,n" },
			{ "pomerna_cast", "", "" },
			{ "sumycezview", "", "a,n" },
			{ "trigger", "", "a,n" },
			{ "uctadresy", "", "" },
			{ "blokujnedoplatky", "", "a,n" },
			{ "stavbyiba10", "", "a,n" },
			{ "prerusopaktlac", "", "" },
			{ "predpisdodokladu", "", "a,n" },
			{ "predpisdomagdane", "", "a,n" },
			{ "emailstatus", "", "" },
			{ "emailname", "", "" },
			{ "emailpassword", "", "" },
			{ "emailsmtp", "", "" },
			{ "emailport", "", "" },
			{ "emailssl", "", "" },
			{ "emailfrom", "", "" },
			{ "emailto", "", "" },
			{ "olddbname", "", "" },
			{ "tlaclib1", "", "a,n" },
			{ "zaokrsankcnyurokriadok", "", "" },
			{ "zaokrsankcnyurokcelkom", "", "" },
			{ "druhnedopl", "", "" },
			{ "importdbf", "", "" },
			{ "dbuhrady", "", "" },
			{ "dbeskratka", "", "" },
			{ "rozdelzml", "", "" },
			{ "govis", "", "a,n" },
			{ "centraladdress", "", "a,n" },
			{ "wordreplace", "", "a,n" },
			{ "http", "", "" },
			{ "http1", "", "" },
			{ "httpopbk", "", "" },
			{ "datumkontrolynedoplatkov", "", "" },
			{ "farby", "", "a,n" },
			{ "kontrolavymerovprerodcis2", "", "a,n" },
			{ "urok1", "", "a,n" },
			{ "penale1", "", "a,n" },
			{ "aktualizujevidpoplzevidobyv", "", "a,n" },
			{ "aktualizujevidpoplzeo", "", "a,n" },
			{ "tlacdms", "adresár DMS", "" },
			{ "tlacdmshromadna", "", "a,n" },
			{ "priamyzapisdoposty", "bez korešpodencie,odoslaná", "bez korešpodencie,odoslaná" },
			{ "prevodpoznamky", "", "" },
			{ "prevod_e_skratka", "", "" },
			{ "nextform", "", "" },
			{ "peszanik", "", "a,n" },
			{ "platobnymodul", "", "a,n" },
			{ "dmscezsql", "dms cez SQL", "a,n" },
			{ "vykazpovolenyrozdiel", "povolený rozdiel pre výkaz", "" },
			{ "docdopdf", "prevod Word na PDF", "a,n" },
			{ "docdopdf_creator", "prevod Word na PDF cez creator", "a,n" },
			{ "docdopdf_dve_prilohy", "prevod Word, dve prílohy", "a,n" },
			{ "parcela8", "parcela na 8 znakov", "a,n" },
			{ "zenmenex", "ZENMENEX", "a,n" },
			{ "zohladnifaktadresuprepostu", "Zohladni FaktAdresu pre poštu", "a,n" },
			{ "gdpr", "rcico,blokuj evidokno pre iba čítanie", "rcico,blokuj evidokno pre iba čítanie" },
			{ "getidentity", "po_cez_edesk,fo_cez_edesk", "" },
			{ "blokuj_docdopdf_talmelor_bez_upvs", "blokuj DoDoPDF pre obyčajnú tlač", "a,n" },
			{ "blokuj_docdopdf_dve_prilohy_talmelor_bez_upvs", "blokuj DoDoPDF dve prílohy pre obyčajnú tlač", "a,n" },
			{ "povol_xml_prilohu", "", "" },
			{ "idnadobablokujoznam", "", "" },
			{ "denprevodudonovehoroku", "", "" },
			{ "vjazd5", "automatické nastavenie sadzby pre §7-h ", "a,n" },
			{ "vzorcezcopydotlac", "nastavenie GVzorCezCopyDoTalmelor", "a,n" },
			{ "abcrozdelenie", "pre 2022=  ,,,    ,Guj,Lh,Duf,Gui    ,Li,Ros,0,Bot   ,Ros,Žx,Bot,Duf", "" },
			{ "irsp2", "IRSP2", "a,n" },
			{ "kontrolahesla_a_user", "Kontrola hesla cez A_USER", "a,n" },
			{ "rzaznamcezdoklad", "RZaznamCezDoklad", "a,n" },
			{ "emailbezkontroly", "Email bez kontroly", "a,n" },
		};

		/// <summary>
		/// The attribute names the single Clipper-style parameter, which arrives through the params
		/// array, so the method must also handle a call with no arguments.
		/// </summary>
		[ClipperCallingConvention(new string[] { "Napln_aParam" })]
		public static __Usual ReadPARAMSAMO(params __Usual[] u)
		{
			// A missing or empty argument list counts as NIL, so a call with no arguments reads
			// the table.
			__Usual uNaplnParam = (u != null && u.Length >= 1) ? u[0] : __Usual._NIL;
			// aParam holds the catalogue. aPismena collects the 16 letter boundaries parsed from
			// abcrozdelenie.
			__Array aParam = new __Array(new __Usual[0]);
			__Array aPismena = new __Array(new __Usual[0]);
			// Holds the installment value of the last splatky row read. If it is still empty after
			// the loop, the method reports an error and returns false.
			string splatky = "";

			// GetLength(0) is the number of catalogue rows. Each row becomes one sub-array.
			for (int i = 0; i < ParamSamoKody.GetLength(0); i++)
			{
				// Element 0 of each sub-array is the code, and the known-code scan below compares
				// against it.
				RT.AAdd(aParam, new __Array(new __Usual[] { ParamSamoKody[i, 0], ParamSamoKody[i, 1], ParamSamoKody[i, 2] }));
			}

			// Only a non-NIL argument that converts to true returns the catalogue. On that path no
			// global is touched. NIL or false goes on to load the table.
			if (__Usual.__InexactNotEquals(uNaplnParam, __Usual._NIL) && (bool)uNaplnParam)
			{
				return aParam;
			}

			// The array globals are appended to, one element per matching row, so they are emptied
			// first. Without this, a second call would add this year's values after those from the
			// earlier read.
			G.G_INDSPLATKY = new __Array(new __Usual[0]);
			G.G_PLIMIT = new __Array(new __Usual[0]);
			G.G_FLIMIT = new __Array(new __Usual[0]);
			G.G_DANLIMIT = new __Array(new __Usual[0]);
			G.G_DATSPL1 = new __Array(new __Usual[0]);
			G.G_DATSPL2 = new __Array(new __Usual[0]);
			G.G_DATSPL3 = new __Array(new __Usual[0]);
			G.G_DATSPL4 = new __Array(new __Usual[0]);
			// The text globals are cleared so that a code absent for this year leaves them empty
			// instead of keeping an earlier value.
			G.G_V_OBCI = "";
			G.G_FUNKCIA = "";
			G.G_MENO_STAROSTU = "";
			G.G_CISLO_VZN = "";
			// Each four-slot array is indexed by the code suffix: dzn 0, pes 1, aup 2, aun 3.
			G.G_UCET_PRE_VYMER = new __Array(new __Usual[] { "", "", "", "" });
			G.G_POBOCKA = new __Array(new __Usual[] { "", "", "", "" });
			G.G_V_MESTE = new __Array(new __Usual[] { "", "", "", "" });
			G.G_KS_PRE_VYMER = new __Array(new __Usual[] { "", "", "", "" });

			// Single quotes in the year are doubled so the value stays inside the SQL string
			// literal.
			string cSQL = "select * from paramsamo where a_rok='" + (G.G_ROK ?? "").Replace("'", "''") + "'";
			// A null cursor, or one already at EoF, means there is nothing to read for this year.
			VO.SQLSelect oSel = (VO.SQLSelect)__Usual.ToObject(UTILDZN.Functions.SQLSel(cSQL));
			if (oSel == null || (bool)oSel.EoF)
			{
				// Reports the table name and the query text, closes the cursor if there is one,
				// and fails. The globals reset above stay empty.
				UTILDZN.Functions.OZT("PARAMSAMO", cSQL);
				oSel?.Close();
				return false;
			}

			// Every path through the body ends in oSel.Skip(), including the branch for obsolete
			// codes, which calls it before continue.
			while (!(bool)oSel.EoF)
			{
				// The code is lowercased and trimmed, so every comparison below uses lowercase
				// literals. For example, " Splatky " becomes "splatky".
				string lkod = Core.AllTrim(Core.Lower((string)oSel.FIELDGET(new __Symbol("KOD"))));

				// these values keep their letter case
				bool bezUpper = RT.__StringEquals(lkod, "emailname") || RT.__StringEquals(lkod, "emailpassword") || RT.__StringEquals(lkod, "http")
					|| RT.__StringEquals(lkod, "emailto") || RT.__StringEquals(lkod, "emailfrom") || RT.__StringEquals(lkod, "v_obci")
					|| RT.__StringEquals(Core.Left(lkod, 9), "ucet_pre_") || RT.__StringEquals(Core.Left(lkod, 12), "pobocka_pre_")
					|| RT.__StringEquals(Core.Left(lkod, 12), "v_meste_pre_") || RT.__StringEquals(Core.Left(lkod, 7), "ks_pre_")
					|| RT.__StringEquals(lkod, "funkcia") || RT.__StringEquals(lkod, "meno_starostu") || RT.__StringEquals(lkod, "cislo_vzn")
					|| RT.__StringEquals(lkod, "uct_id") || RT.__StringEquals(lkod, "uct_okruh");
				// The value is trimmed and then uppercased, unless its code is listed in bezUpper.
				// This makes a stored "a" count as "A" for the yes/no flags.
				string cHodnota = Core.AllTrim((string)oSel.FIELDGET(new __Symbol("HODNOTA")));
				string hodnota = bezUpper ? cHodnota : Core.Upper(cHodnota);
				// ano is the yes/no reading that the boolean settings below take from the value
				// compared with "A".
				bool ano = RT.__StringEquals(hodnota, "A");

				// Codes starting with rozdel skip the catalogue check. The dispatch below ignores
				// them as well.
				if (!RT.__StringEquals(Core.Left(lkod, 6), "rozdel"))
				{
					// Linear scan over the catalogue that stops at the first code matching lkod.
					bool znamy = false;
					for (int i = 0; i < (int)RT.ALen(aParam) && !znamy; i++)
					{
						// The catalogue entry is compared with the lowercased code using the
						// runtime's inexact equality.
						znamy = __Usual.__InexactEquals(((__Array)aParam[i])[0], lkod);
					}
					// For an unknown code, the listed obsolete codes are passed over silently.
					if (!znamy)
					{
						bool zastaraly = RT.__StringEquals(lkod, "contactspath") || RT.__StringEquals(lkod, "emailinfopath") || RT.__StringEquals(lkod, "oletlac")
							|| RT.__StringEquals(lkod, "sql_zdroj2004") || RT.__StringEquals(lkod, "euro") || RT.__StringEquals(lkod, "penale_zaokr")
							|| RT.__StringEquals(lkod, "pokuta_integer") || RT.__StringEquals(lkod, "zapispredpisu");
						if (zastaraly)
						{
							// Skip must come before continue. Otherwise the loop would read the
							// same row again and never end.
							oSel.Skip();
							continue;
						}
						// The warning appears only for that login code or when G_THINK is set. The
						// row still goes through the dispatch afterwards, where the final else can
						// warn a second time.
						if (RT.__StringEquals(Core.Lower(G.SQL_KOD_LOGIN), "welnozo") || G.G_THINK)
						{
							// The message names the code so it can be corrected or added to the
							// catalogue.
							UTILDZN.Functions.OZT(string.Concat("THINK/welnozo Kód ", lkod, " v ParamSamo neexistuje v číselníku"), "Oprav kód alebo doplň do číselníka");
						}
					}
				}

				// Each recognized code writes one global. A code with no branch falls through to
				// the final else, which warns under the same condition as the catalogue check.
				if (RT.__StringEquals(lkod, "uct_okruh") || RT.__StringEquals(lkod, "uct_id"))
				{
					// nothing to set for this code
				}
				else if (RT.__StringEquals(lkod, "funkcia"))
					G.G_FUNKCIA = hodnota;
				else if (RT.__StringEquals(lkod, "meno_starostu"))
					G.G_MENO_STAROSTU = hodnota;
				else if (RT.__StringEquals(lkod, "cislo_vzn"))
					G.G_CISLO_VZN = hodnota;
				else if (RT.__StringEquals(lkod, "v_obci"))
					G.G_V_OBCI = hodnota;
				else if (RT.__StringEquals(lkod, "ucet_pre_dzn"))
					G.G_UCET_PRE_VYMER[0] = hodnota;
				else if (RT.__StringEquals(lkod, "ucet_pre_pes"))
					G.G_UCET_PRE_VYMER[1] = hodnota;
				else if (RT.__StringEquals(lkod, "ucet_pre_aup"))
					G.G_UCET_PRE_VYMER[2] = hodnota;
				else if (RT.__StringEquals(lkod, "ucet_pre_aun"))
					G.G_UCET_PRE_VYMER[3] = hodnota;
				else if (RT.__StringEquals(lkod, "pobocka_pre_dzn"))
					G.G_POBOCKA[0] = hodnota;
				else if (RT.__StringEquals(lkod, "pobocka_pre_pes"))
					G.G_POBOCKA[1] = hodnota;
				else if (RT.__StringEquals(lkod, "pobocka_pre_aup"))
					G.G_POBOCKA[2] = hodnota;
				else if (RT.__StringEquals(lkod, "pobocka_pre_aun"))
					G.G_POBOCKA[3] = hodnota;
				else if (RT.__StringEquals(lkod, "v_meste_pre_dzn"))
					G.G_V_MESTE[0] = hodnota;
				else if (RT.__StringEquals(lkod, "v_meste_pre_pes"))
					G.G_V_MESTE[1] = hodnota;
				else if (RT.__StringEquals(lkod, "v_meste_pre_aup"))
					G.G_V_MESTE[2] = hodnota;
				else if (RT.__StringEquals(lkod, "v_meste_pre_aun"))
					G.G_V_MESTE[3] = hodnota;
				else if (RT.__StringEquals(lkod, "ks_pre_dzn"))
					G.G_KS_PRE_VYMER[0] = hodnota;
				else if (RT.__StringEquals(lkod, "ks_pre_pes"))
					G.G_KS_PRE_VYMER[1] = hodnota;
				else if (RT.__StringEquals(lkod, "ks_pre_aup"))
					G.G_KS_PRE_VYMER[2] = hodnota;
				else if (RT.__StringEquals(lkod, "ks_pre_aun"))
					G.G_KS_PRE_VYMER[3] = hodnota;
				else if (RT.__StringEquals(lkod, "splatky"))
				{
					// Each splatky row appends to G_INDSPLATKY, and splatky keeps the last value
					// for the check made after the loop.
					splatky = hodnota;
					RT.AAdd(G.G_INDSPLATKY, splatky);
				}
				else if (RT.__StringEquals(lkod, "p_spllimit"))
					RT.AAdd(G.G_PLIMIT, RT.Val(hodnota));
				else if (RT.__StringEquals(lkod, "f_spllimit"))
					RT.AAdd(G.G_FLIMIT, RT.Val(hodnota));
				else if (RT.__StringEquals(lkod, "danlimit"))
					RT.AAdd(G.G_DANLIMIT, RT.Val(hodnota));
				else if (RT.__StringEquals(lkod, "datspl1"))
					RT.AAdd(G.G_DATSPL1, hodnota);
				else if (RT.__StringEquals(lkod, "datspl2"))
					RT.AAdd(G.G_DATSPL2, hodnota);
				else if (RT.__StringEquals(lkod, "datspl3"))
					RT.AAdd(G.G_DATSPL3, hodnota);
				else if (RT.__StringEquals(lkod, "datspl4"))
					RT.AAdd(G.G_DATSPL4, hodnota);
				else if (RT.__StringEquals(lkod, "cisulic"))
					G.G_CISULIC = ano;
				else if (RT.__StringEquals(lkod, "rc_lomitko"))
					G.G_RC_LOMITKO = ano;
				else if (RT.__StringEquals(lkod, "zurnal"))
					G.G_ZURNAL = ano;
				else if (RT.__StringEquals(lkod, "blokuj_all_uhrady"))
					G.G_BLOKUJ_ALL_UHRADY = ano;
				else if (RT.__StringEquals(lkod, "posta"))
				{
					// A non-empty value switches the mail feature on and also keeps the value as
					// the mail database name.
					G.G_POSTA = !RT.Empty(hodnota);
					G.G_POSTA_DATABAZA = hodnota;
				}
				else if (RT.__StringEquals(lkod, "r_import"))
					G.G_R_IMPORT = ano;
				else if (RT.__StringEquals(lkod, "dovyrub"))
					G.G_DOVYRUB = ano;
				else if (RT.__StringEquals(lkod, "ikntext"))
					G.G_IKNtext = hodnota;
				else if (RT.__StringEquals(lkod, "evidobyv"))
					G.G_EVIDOBYV = hodnota;
				else if (RT.__StringEquals(lkod, "zaloha_do_dane"))
					G.G_ZALOHA = ano;
				else if (RT.__StringEquals(lkod, "poznamka"))
				{
					// nothing to set for this code
				}
				else if (RT.__StringEquals(lkod, "hromadne_penale"))
					G.G_HROMADNE_PENALE = ano;
				else if (RT.__StringEquals(lkod, "hromadne_uhrady"))
					G.G_HROMADNE_UHRADY = ano;
				else if (RT.__StringEquals(lkod, "hladanie_bez_abc"))
					G.G_BEZ_DIAKRITIKY = ano;
				else if (RT.__StringEquals(lkod, "maxprav"))
					G.G_MAXPRAV = hodnota;
				else if (RT.__StringEquals(lkod, "maxfyz"))
					G.G_MAXFYZ = hodnota;
				else if (RT.__StringEquals(lkod, "maxdzn"))
					G.G_MAXDZN = hodnota;
				else if (RT.__StringEquals(lkod, "maxpopl"))
					G.G_MAXPOPL = hodnota;
				else if (RT.__StringEquals(lkod, "blokuj_aktivnu_pracu"))
				{
					// A preset G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU is used up by this read: it is reset
					// to false and G_BLOKUJ_AKTIVNU_PRACU keeps its current value. The next read
					// then applies the table value.
					if (G.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU)
						G.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU = false;
					else
						G.G_BLOKUJ_AKTIVNU_PRACU = ano;
				}
				else if (RT.__StringEquals(lkod, "odblokuj_aktivnu_pracu"))
					G.G_ODBLOKUJ_AKTIVNU_PRACU = Core.AllTrim(hodnota);
				else if (RT.__StringEquals(lkod, "pocetibajeden"))
				{
					// Only a positive number replaces G_Pocet_IbaJeden. An empty value, zero or a
					// negative number keeps the previous count.
					if (RT.Val(hodnota) > 0)
						G.G_Pocet_IbaJeden = (int)RT.Val(hodnota);
				}
				else if (RT.__StringEquals(lkod, "uctzdroj"))
					G.SQL_UCTZDROJ = hodnota;
				else if (RT.__StringEquals(lkod, "byt_povinny_datum"))
					G.G_BYT_POVINNY_DATUM = ano;
				else if (RT.__StringEquals(lkod, "pozemok_povinny_datum"))
					G.G_POZEMOK_POVINNY_DATUM = ano;
				else if (RT.__StringEquals(lkod, "stavba_povinny_datum"))
					G.G_STAVBA_POVINNY_DATUM = ano;
				else if (RT.__StringEquals(lkod, "pocet_dni"))
					G.G_PocetDni = hodnota;
				else if (RT.__StringEquals(lkod, "kontrola_rc"))
					G.G_KONTROLA_RC = ano;
				else if (RT.__StringEquals(lkod, "pomerna_cast"))
					G.G_POMERNA_CAST = hodnota;
				else if (RT.__StringEquals(lkod, "sumycezview"))
					G.G_SumyCezVIEW = ano;
				else if (RT.__StringEquals(lkod, "trigger"))
				{
					// The same flag is mirrored into G_TriggerSAMO.
					G.G_Trigger = ano;
					G.G_TriggerSAMO = G.G_Trigger;
				}
				else if (RT.__StringEquals(lkod, "govis"))
					G.G_Govis = ano;
				else if (RT.__StringEquals(lkod, "centraladdress"))
					G.G_CA = ano;
				else if (RT.__StringEquals(lkod, "uctadresy"))
					G.G_UctAdresy = ano;
				else if (RT.__StringEquals(lkod, "blokujnedoplatky"))
					G.G_BLOKUJ_NEDOPLATKY = ano;
				else if (RT.__StringEquals(lkod, "stavbyiba10"))
					G.G_StavbyIba10 = ano;
				else if (RT.__StringEquals(lkod, "prerusopaktlac"))
					G.G_PrerusOpakTalmelor = (int)RT.Val(hodnota);
				else if (RT.__StringEquals(lkod, "predpisdodokladu"))
					G.G_PredpisDoDokladu = ano;
				else if (RT.__StringEquals(lkod, "predpisdomagdane"))
					G.G_PredpisDoMagDane = ano;
				else if (RT.__StringEquals(lkod, "emailstatus"))
					G.GEmailStatus = hodnota;
				else if (RT.__StringEquals(lkod, "emailname"))
					G.GEmailName = hodnota;
				else if (RT.__StringEquals(lkod, "emailpassword"))
					G.GEmailPassword = hodnota;
				else if (RT.__StringEquals(lkod, "emailsmtp"))
					G.GEmailSmtp = hodnota;
				else if (RT.__StringEquals(lkod, "emailport"))
					G.GEmailPort = (int)RT.Val(hodnota);
				else if (RT.__StringEquals(lkod, "emailssl"))
					G.GEmailSSL = ano;
				else if (RT.__StringEquals(lkod, "emailfrom"))
					G.GEmailFrom = hodnota;
				else if (RT.__StringEquals(lkod, "emailto"))
					G.GParamEmailTo = hodnota;
				else if (RT.__StringEquals(lkod, "tlaclib1"))
					G.G_Tlaclib1 = ano;
				else if (RT.__StringEquals(lkod, "zaokrsankcnyurokriadok"))
					G.GZaokrSankcnyUrokRiadok = hodnota;
				else if (RT.__StringEquals(lkod, "zaokrsankcnyurokcelkom"))
					G.GZaokrSankcnyUrokCelkom = hodnota;
				else if (RT.__StringEquals(lkod, "wordreplace"))
					G.G_WordReplace = ano;
				else if (lkod == "http1")
					G.GHttp1 = hodnota;
				else if (lkod == "httpopbk")
					G.GHttp_OPBK = hodnota;
				else if (RT.__StringEquals(lkod, "http"))
					G.GHttp = hodnota;
				else if (lkod == "datumkontrolynedoplatkov")
					G.G_DatumKontrolyNedoplatkov = RT.CToD(hodnota);
				else if (lkod == "farby")
					G.GFarby = ano;
				else if (lkod == "kontrolavymerovprerodcis2")
					G.GKontrolaVymerovPreRodcis2 = ano;
				else if (RT.__StringEquals(lkod, "olddbname") || RT.__StringEquals(lkod, "druhnedopl")
					|| RT.__StringEquals(Core.Left(lkod, 6), "rozdel") || RT.__StringEquals(lkod, "importdbf"))
				{
					// nothing to set for these codes
				}
				else if (RT.__StringEquals(lkod, "dbuhrady"))
					G.G_DBUHRADY = hodnota;
				else if (RT.__StringEquals(lkod, "dbeskratka"))
					G.G_DBESKRATKA = hodnota;
				else if (lkod == "urok1")
					G.GUrok1 = ano;
				else if (lkod == "penale1")
					G.GPenale1 = ano;
				else if (lkod == "aktualizujevidpoplzevidobyv")
					G.GaktualizujEvidpoplzEvidobyv = ano;
				else if (lkod == "aktualizujevidpoplzeo")
					G.G_Aktualizuj_Evidpopl_z_EO = ano;
				else if (lkod == "tlacdms")
				{
					// The stored directory is used as read, except that when G_THINK is set a
					// non-empty value is replaced by a fixed local directory.
					G.G_TalmelorDMS = hodnota;
					if (G.G_THINK && !RT.Empty(G.G_TalmelorDMS))
						G.G_TalmelorDMS = "c:\\dms";
				}
				else if (lkod == "tlacdmshromadna")
					G.G_TalmelorDMS_Hromadna = ano;
				else if (lkod == "priamyzapisdoposty")
					G.GPriamyZapisDoPosty = hodnota;
				else if (lkod == "prevodpoznamky" || lkod == "prevod_e_skratka")
				{
					// nothing to set for these codes
				}
				else if (lkod == "nextform")
					G.GNextForm = hodnota;
				else if (lkod == "peszanik")
					G.GPesZanik = ano;
				else if (lkod == "platobnymodul")
					G.GPlatobnyModul = ano;
				else if (lkod == "dmscezsql")
					G.GDMSCezSQL = ano;
				else if (lkod == "vykazpovolenyrozdiel")
					G.GVykazPovolenyRozdiel = RT.Empty(hodnota) ? 1 : (int)RT.Val(hodnota);
				else if (lkod == "docdopdf")
					G.G_DocDoPDF = ano;
				else if (lkod == "docdopdf_creator")
					G.G_DocDoPDF_Creator = ano;
				else if (lkod == "docdopdf_dve_prilohy")
					G.G_DocDoPDF_dve_prilohy = ano;
				else if (lkod == "parcela8")
					G.G_Parcela8 = ano;
				else if (lkod == "zenmenex")
					G.G_ZENMENEX = ano;
				else if (lkod == "irsp2")
					G.G_IRSP2 = ano;
				else if (lkod == "zohladnifaktadresuprepostu")
					G.GPosta_ZohladniFaktAdresu = ano;
				else if (lkod == "gdpr")
					G.G_DAP_GDPR = hodnota;
				else if (lkod == "getidentity")
					G.GGetIdentity = hodnota;
				else if (lkod == "blokuj_docdopdf_talmelor_bez_upvs")
					G.G_Blokuj_DocDoPDF_talmelor_bez_upvs = ano;
				else if (lkod == "blokuj_docdopdf_dve_prilohy_talmelor_bez_upvs")
					G.G_Blokuj_DocDoPDF_dve_prilohy_talmelor_bez_upvs = ano;
				else if (RT.__StringEquals(lkod, "povol_xml_prilohu"))
					G.G_XML_PRILOHA = Core.AllTrim(hodnota);
				else if (RT.__StringEquals(lkod, "idnadobablokujoznam") || lkod == "denprevodudonovehoroku")
				{
					// nothing to set for these codes
				}
				else if (lkod == "vjazd5")
					G.GVjazd5 = ano;
				else if (lkod == "vzorcezcopydotlac")
					G.GVzorCezCopyDoTalmelor = ano;
				else if (lkod == "emailbezkontroly")
					G.G_EMAILBEZKONTROLY = ano;
				else if (lkod == "abcrozdelenie")
				{
					// The letter split is parsed only when G_VERSION matches this one value. For
					// other versions the row is ignored.
					if (RT.__StringEquals(G.G_VERSION, "Velrifen"))
					{
						string rozdelenie;
						// When the current year is the last year, this row's value is used.
						// Otherwise the value stored for G_ROK_LAST is read, so every year uses
						// the latest split.
						if (RT.__StringEquals(G.G_ROK, G.G_ROK_LAST))
						{
							rozdelenie = hodnota;
						}
						else
						{
							// The year is quote-doubled as in the main query, and lower(kod)
							// matches the code whatever its stored case.
							rozdelenie = (string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota",
								"a_rok='" + (G.G_ROK_LAST ?? "").Replace("'", "''") + "' and lower(kod)='abcrozdelenie'");
						}
						// An empty split leaves G.aRozdelenieABC as it was.
						if (!RT.Empty(rozdelenie))
						{
							// 16 comma-separated letter boundaries, four per group
							for (int poradie = 1; poradie <= 16; poradie++)
							{
								// Appending a comma guarantees At finds a separator even for the
								// last item, so ciarka is the 1-based position of the next comma.
								// For "A,B", ciarka is 2.
								int ciarka = checked((int)Core.At(",", rozdelenie + ","));
								// Takes the ciarka-1 characters before the comma. A leading comma
								// gives length 0 and so an empty item.
								string pismeno = Core.AllTrim(RT.SubStr(rozdelenie, 1, checked(ciarka - 1)));
								// Empty items become a single space. Once the text runs out,
								// ciarka is 1 on every remaining pass, so those of the 16 slots
								// are also filled with spaces.
								if (RT.Len(pismeno) == 0)
									pismeno = " ";
								// Items beyond the sixteenth are never read.
								RT.AAdd(aPismena, pismeno);
								// Drops the item and its comma. For "A,B" the rest is "B", and on
								// the next pass "B" is taken and the rest becomes empty.
								rozdelenie = RT.SubStr(rozdelenie, checked(ciarka + 1));
							}
							// The 16 boundaries are regrouped into four arrays of four. aPismena
							// lives outside the row loop, so a second abcrozdelenie row would
							// append after the first 16, while the grouping still reads indices 0
							// to 15.
							__Usual[] skupiny = new __Usual[4];
							for (int skupina = 0; skupina < 4; skupina++)
							{
								// Group k takes zero-based indices 4k to 4k+3. For example, group
								// 2 takes items 8 to 11.
								skupiny[skupina] = new __Array(new __Usual[] { aPismena[skupina * 4], aPismena[skupina * 4 + 1], aPismena[skupina * 4 + 2], aPismena[skupina * 4 + 3] });
							}
							// Replaces G.aRozdelenieABC as a whole with the four groups.
							G.aRozdelenieABC = new __Array(skupiny);
						}
					}
				}
				else if (lkod == "kontrolahesla_a_user")
					G.Gkontrolahesla_a_user = ano;
				else if (lkod == "rzaznamcezdoklad")
					G.GRZaznamCezDoklad = ano;
				else if (RT.__StringEquals(Core.Lower(G.SQL_KOD_LOGIN), "welnozo") || G.G_THINK)
				{
					// The warning names the code that reached the end of the chain without a
					// matching branch.
					UTILDZN.Functions.OZT(string.Concat("PARAMSAMO-", lkod), "Neexistujúci parameter");
				}

				// Moves to the next row. This is the only advance for every row that is not
				// skipped as obsolete.
				oSel.Skip();
			}
			// The cursor is closed here once all rows have been read.
			oSel.Close();

			// These overrides run after the loop, so they win over the table values. From year
			// 2018 on, G_Telbetec or the one listed version forces GDMSCezSQL on.
			if (RT.Val(G.G_ROK) >= 2018 && (G.G_Telbetec || RT.__StringEquals(G.G_VERSION, "Sylanix")))
			{
				G.GDMSCezSQL = true;
			}
			// From year 2018 on, G_ZENMENEX is forced on unless G_Telbetec is set or the version
			// matches one of the two listed values.
			if (RT.Val(G.G_ROK) >= 2018 && !(G.G_Telbetec || RT.__StringEquals(G.G_VERSION, "Zalmezo") || RT.__StringEquals(G.G_VERSION, "Velrifen")))
			{
				G.G_ZENMENEX = true;
			}

			// Table names get the current year as suffix. With G_ROK "2020", "uhrady2019" becomes
			// "uhrady2020".
			G.G_DBUHRADY = NazovPreRok(G.G_DBUHRADY);
			G.G_DBESKRATKA = NazovPreRok(G.G_DBESKRATKA);
			G.G_DBBYT = NazovPreRok(G.G_DBBYT);
			G.G_DBSTAVBY = NazovPreRok(G.G_DBSTAVBY);
			G.G_DBPOZEMKY = NazovPreRok(G.G_DBPOZEMKY);
			G.G_DBAUTPRED = NazovPreRok(G.G_DBAUTPRED);
			// G_DBNAJOM always loses its last four characters and gets the year appended, with no
			// check for a year suffix. With G_ROK "2020", "najom2019" becomes "najom2020".
			G.G_DBNAJOM = RT.SubStr(G.G_DBNAJOM, 1, checked(RT.Len(G.G_DBNAJOM) - 4));
			G.G_DBNAJOM = string.Concat(G.G_DBNAJOM, G.G_ROK);
			G.G_DBAUTNEVYH = NazovPreRok(G.G_DBAUTNEVYH);
			G.G_DBPES = NazovPreRok(G.G_DBPES);
			G.G_UROK_BROWSER = NazovPreRok(G.G_UROK_BROWSER);
			G.G_PENALE_BROWSER = NazovPreRok(G.G_PENALE_BROWSER);

			// With no splatky row, or an empty value, the method reports and fails. The globals
			// already set by the loop stay set.
			if (RT.Empty(splatky))
			{
				UTILDZN.Functions.OZT("PARAMSAMO", "Neexistujúce nastavenie splátok");
				return false;
			}

			// The number of installments comes from the first entries of G_DATSPL3 and G_DATSPL4.
			G.G_PocetSplatokSamo = 4;
			// Both empty gives 2 installments. Only the fourth empty gives 3. A filled fourth
			// entry keeps 4, even when the third is empty.
			if (RT.Empty(G.G_DATSPL3[0]) && RT.Empty(G.G_DATSPL4[0]))
			{
				G.G_PocetSplatokSamo = 2;
			}
			else if (RT.Empty(G.G_DATSPL4[0]) && !RT.Empty(G.G_DATSPL3[0]))
			{
				G.G_PocetSplatokSamo = 3;
			}

			// "N" or a single character clears the cadastre text. A longer value gets ".dbo."
			// appended, so "kat" becomes "kat.dbo.", usable as a database-qualified prefix.
			if (!RT.Empty(G.G_IKNtext))
			{
				if (RT.__StringEquals(G.G_IKNtext, "N") || RT.Len(G.G_IKNtext) <= 1)
					G.G_IKNtext = "";
				else
					G.G_IKNtext = string.Concat(G.G_IKNtext, ".dbo.");
			}
			// A remaining cadastre text turns G_KATASTER on. This method does not otherwise set it
			// to false.
			if (!RT.Empty(G.G_IKNtext))
			{
				G.G_KATASTER = true;
			}
			// A leading "!" switches the cadastre off again. For example, "!kat" becomes
			// "!kat.dbo." above and is then cleared here.
			if (RT.__StringEquals(RT.SubStr(G.G_IKNtext, 1, 1), "!"))
			{
				G.G_IKNtext = "";
				G.G_KATASTER = false;
			}
			// Blocking all payments overrides the bulk payments setting.
			if (G.G_BLOKUJ_ALL_UHRADY)
			{
				G.G_HROMADNE_UHRADY = false;
			}
			// Without an accounting source, the address-related flag is turned off.
			if (RT.Empty(G.SQL_UCTZDROJ))
			{
				G.G_UctAdresy = false;
			}
			// Replaces the gdpr value set in the loop with one read for kod='gdpr' without any
			// year filter.
			G.G_DAP_GDPR = (string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota", "kod='gdpr'");
			// Success only after all derived settings have been applied.
			return true;
		}

		// drops a trailing year from a table name and appends the current year
		private static string NazovPreRok(string cNazov)
		{
			// At returns 0 when "20" is absent from the last four characters. For "uhrady2019" the
			// tail "2019" contains it and is removed, while "uhrady" (tail "rady") stays
			// unchanged.
			if (Core.At("20", Core.Right(cNazov, 4)) != 0)
			{
				cNazov = RT.SubStr(cNazov, 1, checked(RT.Len(cNazov) - 4));
			}
			// For years up to 2011 the name stays without a year. Later years get G_ROK appended.
			if (RT.Val(G.G_ROK) > 2011)
			{
				cNazov = string.Concat(cNazov, G.G_ROK);
			}
			// Returns the adjusted name. The caller assigns it back to the global.
			return cNazov;
		}
	}
}
