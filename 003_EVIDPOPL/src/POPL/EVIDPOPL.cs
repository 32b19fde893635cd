/*
 * Holds menu resource names and command identifiers for two menus, ContMenuEvid and MENUEVID, and
 * carries out the physical removal of one record from the evidpopl table along with its dependent
 * rows. FyzickeVymazaniePoplatnikaDzn takes the RODCIS key, asks the user to confirm, and checks
 * for blocking references. It then issues a fixed sequence of SQL statements through the StmtExec
 * method of Global.Functions.oShellOkno. Each statement goes through VykonajPrikaz, which sends
 * Rollback and reports failure, so the sequence stops at the first error; Commit is sent only
 * after every executed statement has succeeded. Journal values are read through PolePoplatnika
 * from the current record of Global.Functions.dbevidpopl, and text values pass through SqlText
 * before being placed inside quoted SQL literals.
 */
namespace EVIDPOPL
{
	using System;
	using System.Runtime.CompilerServices;
	using XSharp;
	using Core = XSharp.Core.Functions;
	using RT = XSharp.RT.Functions;

    public static partial class Functions
    {
    	/// <summary>
    	/// Menu resource names: the accelerator and the context menu share the string ContMenuEvid,
    	/// and MENUEVID is likewise used for both the IDA_ and IDM_ names.
    	/// </summary>
    	public const string IDA_ContMenuEvid = "ContMenuEvid";
    	public const string IDA_MENUEVID = "MENUEVID";
    	public const string IDM_ContMenuEvid = "ContMenuEvid";
    	/// <summary>
    	/// Integer command identifiers for items of the ContMenuEvid context menu; each name
    	/// continues the path of its parent item, so an item and its submenu entries share a prefix
    	/// such as _Help_ or _Webové_služby_.
    	/// </summary>
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Aktualizácia_ID = 3237;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_ContextDebug_ID = 3234;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_iba_VS_ID = 3274;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_ID = 3266;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Nádoba_ID = 3270;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Nehnutelnost_ID = 3269;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Rozhodnutie_ID = 3271;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Subjekt_bez_porovnania_ID = 3257;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Subjekt_ID = 3273;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_SubjektNehnutelnost_ID = 3272;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Tri_kontroly_bez_porovnania_ID = 3268;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Telverel_Tri_kontroly_ID = 3267;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_ID = 3043;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_pre_ContextMenu_ID = 3255;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Help_pre_Fenrevia_ID = 3254;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Help_ID = 3253;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Help_Zaslanie_emailu_ID = 25621;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_ID = 3226;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Info_ID = 3227;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_BSP_v_splátkach_ID = 3236;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_MAG_DANE_ID_ID = 29611;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_predpisov_ID = 3231;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_TLACLIB_ID = 3232;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Kontrola_úhrad_ID = 3233;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Monitor_ID = 3228;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Monitor1_ID = 3229;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Oprava_nesprávneho_počtu_ID = 27460;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Dátum_narodenia_z_RC_ID = 3261;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_ID = 3256;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavDMSPreThink_ID = 3260;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicDzn_ID = 3265;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicEvidpopl_ID = 3264;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicOdpady_ID = 3263;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_NastavenieIdUlicPes_ID = 3262;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Prehľad_ÚPVS_ID = 3259;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_TestGetIdentity_ID = 3049;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Zruš_autlogin_ID = 3258;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Rôzne_Zruš_iba_čítanie_ID = 3257;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Test_ID = 3230;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Test_stavovej_zostavy_ID = 3238;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_GetIdentity_ID = 3247;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_ID = 3239;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registrácia_2008_ID = 3240;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registrácia_ID = 30155;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Registracia2012_ID = 3241;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Ixrelia_ID = 3242;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Fenrevia1_ID = 27464;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Trimelzápis_do_Doklady_ID = 3244;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Služba_Trimelzápis_do_Evidpopl_ID = 3243;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Synchronizácia_ID = 3245;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Test_doručeniek_ID = 3246;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_Test_Objednávky_PDF_ID = 29623;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_TestAdresar_ID = 3251;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_TestGetIdentity_ID = 3250;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentity_bez_prepisu_ID = 3248;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentity_ID = 29624;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Webové_služby_WriteIdentitySPrepisom_ID = 3249;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_Zaraď_do_filtra_ID = 3252;
    	public const int IDM_ContMenuEvid_Evidencia_poplatníkov_ZobrazDebug_ID = 3235;
    	public const string IDM_MENUEVID = "MENUEVID";
    	/// <summary>
    	/// Command identifiers for the MENUEVID menu, named by the same parent-path scheme as the
    	/// context menu items above.
    	/// </summary>
    	public const int IDM_MENUEVID_Filter_ID = 3408;
    	public const int IDM_MENUEVID_Hľadaj_ID = 3406;
    	public const int IDM_MENUEVID_Index_ID = 3409;
    	public const int IDM_MENUEVID_Návrat_ID = 3411;
    	public const int IDM_MENUEVID_Pokračuj_ID = 3407;
    	public const int IDM_MENUEVID_Rôzne_Dopredu_ID = 3369;
    	public const int IDM_MENUEVID_Rôzne_Email_ID = 3385;
    	public const int IDM_MENUEVID_Rôzne_Hromadné_nahrávanie_úhrad_ID = 3397;
    	public const int IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_sankčného_úroku_ID = 3395;
    	public const int IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_Hromadný_prepočet_úroku_ID = 3396;
    	public const int IDM_MENUEVID_Rôzne_Hromadný_prepočet__úroku_ID = 3394;
    	public const int IDM_MENUEVID_Rôzne_Hromadný_prepočet_sankčného_úroku_ID = 18746;
    	public const int IDM_MENUEVID_Rôzne_ID = 3367;
    	public const int IDM_MENUEVID_Rôzne_Info_ID = 3375;
    	public const int IDM_MENUEVID_Rôzne_Kataster_ID = 3389;
    	public const int IDM_MENUEVID_Rôzne_Kataster_Kataster_ID = 3390;
    	public const int IDM_MENUEVID_Rôzne_Kataster_Zmeny_ID = 3392;
    	public const int IDM_MENUEVID_Rôzne_Kataster_Zostavy_ID = 3391;
    	public const int IDM_MENUEVID_Rôzne_Koniec_ID = 3371;
    	public const int IDM_MENUEVID_Rôzne_Kontrola_integrity_ID = 3384;
    	public const int IDM_MENUEVID_Rôzne_Kontrola_párovania_ID = 3383;
    	public const int IDM_MENUEVID_Rôzne_Kontrola_splátok_ID = 3382;
    	public const int IDM_MENUEVID_Rôzne_Kontroly_výmerov_Existencia_výmeru_pre_nenulovú_daň_ID = 3387;
    	public const int IDM_MENUEVID_Rôzne_Kontroly_výmerov_ID = 3386;
    	public const int IDM_MENUEVID_Rôzne_Kontroly_výmerov_Rozdielna_suma_výmeru_a_dane_ID = 3388;
    	public const int IDM_MENUEVID_Rôzne_Kvartálny_predpis_do_účtovníctva_ID = 17908;
    	public const int IDM_MENUEVID_Rôzne_Neznámy_ID = 3393;
    	public const int IDM_MENUEVID_Rôzne_Nová_veta_ID = 3372;
    	public const int IDM_MENUEVID_Rôzne_Obraz_ID = 3377;
    	public const int IDM_MENUEVID_Rôzne_Parametre_ID = 3378;
    	public const int IDM_MENUEVID_Rôzne_Prepočet_splátok_ID = 3379;
    	public const int IDM_MENUEVID_Rôzne_Príručky_ID = 3400;
    	public const int IDM_MENUEVID_Rôzne_Príručky_Prepojenie_s_účtovníctvom_ID = 3403;
    	public const int IDM_MENUEVID_Rôzne_Príručky_Príručka_používateľa_ID = 3401;
    	public const int IDM_MENUEVID_Rôzne_Príručky_Príručka_používateľa_ÚPVS_ID = 3404;
    	public const int IDM_MENUEVID_Rôzne_Príručky_Správca_systému_ID = 3402;
    	public const int IDM_MENUEVID_Rôzne_Príručky_Správca_systému_ÚPVS_ID = 3405;
    	public const int IDM_MENUEVID_Rôzne_Riadok_ID = 3376;
    	public const int IDM_MENUEVID_Rôzne_Späť_ID = 3368;
    	public const int IDM_MENUEVID_Rôzne_TLačová_knižnica_ID = 3374;
    	public const int IDM_MENUEVID_Rôzne_Vymaž_vetu_ID = 3373;
    	public const int IDM_MENUEVID_Rôzne_Začiatok_ID = 3370;
    	public const int IDM_MENUEVID_Rôzne_Zaslanie_predpisu_do_účtovníctva_ID = 3398;
    	public const int IDM_MENUEVID_Rôzne_Zmeny_v_evidencii_obyvateľstva_ID = 3399;
    	public const int IDM_MENUEVID_Rôzne_Žurnál_adries_ID = 3380;
    	public const int IDM_MENUEVID_Rôzne_Žurnál_práce_ID = 3381;
    	public const int IDM_MENUEVID_Tlač_ID = 3410;

        /// <summary>
        /// The attribute records RODCIS as the Clipper-style parameter name, so callers pass the
        /// key as the first element of the params array.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[]{"RODCIS"})]
        public static __Usual FyzickeVymazaniePoplatnikaDzn( [CompilerGenerated] params __Usual[] x )
        {
            // A missing or empty argument array leaves ponuk as NIL instead of throwing on x[0].
            __Usual ponuk = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
            string cKam;

            // Nothing is changed unless the user confirms; a negative answer returns NIL without
            // touching the database.
            if (!(bool) AssessmentUtils.Functions.OznamOtazka("Vymazanie", "Chceš vymazať poplatníka fyzicky ?"))
            {
                return __Usual._NIL;
            }

            // HladajVsetkyObjekty is called with the key and true and returns a string; any
            // non-empty result is shown via OZT as the reason the deletion is blocked, and the
            // method ends before issuing any statement.
            cKam = (string) AssessmentUtils.Functions.HladajVsetkyObjekty(ponuk, true);
            if (RT.Len((__Usual) cKam) != 0u)
            {
                AssessmentUtils.Functions.OZT("Fyzické vymazanie poplatníka je blokované", cKam);
                return __Usual._NIL;
            }

            // The key is inserted as trimmed numeric text without quotes, so rodcis is compared as
            // a number; a key of 12 is padded by Str, trimmed by AllTrim, and yields where
            // rodcis=12.
            cKam = "delete from evidpopl where rodcis=" + Core.AllTrim(RT.Str(ponuk));
            if (!VykonajPrikaz(cKam))
            {
                return __Usual._NIL;
            }

            // The cric row is deleted only when the G_DAP_GDPR setting contains the substring
            // rcico, since At returns 0 when it is absent.
            if (Core.At("rcico", Global.Functions.G_DAP_GDPR) != 0u)
            {
                // The cric key is derived as ponuk*1000-ponuk, which equals ponuk*999; for a key
                // of 12 this gives 11988.
                cKam = "delete from cric where icric=" + Core.AllTrim(RT.Str(ponuk * (__Usual) 1000 - ponuk));
                if (!VykonajPrikaz(cKam))
                {
                    return __Usual._NIL;
                }
            }

            // The journal row is an INSERT without a column list, so the values must stay in the
            // exact column order of E_ZURNAL; adding, removing or reordering one value shifts
            // every later column.
            cKam = "insert into E_ZURNAL values(";
            // The first value is current_timestamp converted by the database to a 24-character
            // string with style 113, so it uses the server clock rather than the client's.
            cKam += " convert(char(24),current_timestamp,113),";
            // Journal values come from the current record of dbevidpopl, not from ponuk. Numeric
            // fields are written unquoted, while text fields open and close their own quotes, so
            // each appended piece ends with the quote or comma the next value expects.
            cKam += Core.AllTrim(RT.Str(PolePoplatnika("RODCIS"))) + ",'";
            cKam += SqlText(PolePoplatnika("priezvisko")) + "','";
            cKam += SqlText(PolePoplatnika("meno")) + "','";
            cKam += SqlText(PolePoplatnika("titul")) + "','";
            cKam += SqlText(PolePoplatnika("ulica")) + "',";
            cKam += Core.AllTrim(RT.Str(PolePoplatnika("obec"))) + ",";
            cKam += Core.AllTrim(RT.Str(PolePoplatnika("PSC"))) + ",'";
            cKam += SqlText(PolePoplatnika("nazov")) + "','";
            cKam += SqlText(PolePoplatnika("statt")) + "','";
            cKam += SqlText(PolePoplatnika("telefon")) + "','";
            cKam += SqlText(PolePoplatnika("fax")) + "','";
            cKam += SqlText(PolePoplatnika("pozn")) + "','";
            cKam += SqlText(PolePoplatnika("RC")) + "','";
            cKam += SqlText(PolePoplatnika("prav")) + "','";

            // rok is read with FIELDGET on the _a_rok field symbol rather than through
            // PolePoplatnika.
            __Usual rok = RT.Send(new __Usual((object) Global.Functions.dbevidpopl), "FIELDGET", FieldSymbols._a_rok);
            // For the ElmeTia version only the part of rok from its fifth character on is stored;
            // SubStr is 1-based, so ABCDEFGH becomes EFGH. Other versions store the whole value.
            if (Global.Functions.G_VERSION == "ElmeTia")
            {
                cKam += SqlText(RT.SubStr(rok, 5)) + "',";
            }
            else
            {
                cKam += SqlText(rok) + "',";
            }

            // RODCIS is written a second time here as a separate column, followed by G_ID_MCASTI
            // as an unquoted number.
            cKam += Core.AllTrim(RT.Str(PolePoplatnika("RODCIS"))) + ",";
            cKam += Core.AllTrim(RT.Str(Global.Functions.G_ID_MCASTI));
            // Client-side date, time and CCODE follow as quoted strings; DToC formats the date
            // according to the current date format setting.
            cKam += ",'" + RT.DToC(RT.Today()) + "'";
            cKam += ",'" + Core.Time() + "'";
            cKam += ",'" + Global.Functions.CCODE + "'";
            cKam += ")";

            // A failure here ends the method without Commit, like every other statement in the
            // sequence.
            if (!VykonajPrikaz(cKam))
            {
                return __Usual._NIL;
            }

            // Rows in fakt_adresa are removed only when the G_FAKT_ADRESA option is on.
            if (Global.Functions.G_FAKT_ADRESA)
            {
                cKam = "delete from fakt_adresa where rodcis=" + Core.AllTrim(RT.Str(ponuk));
                if (!VykonajPrikaz(cKam))
                {
                    return __Usual._NIL;
                }
            }

            // zastupca and email rows are keyed by the record's tmst value as a quoted string
            // rather than by rodcis, so they are matched through PolePoplatnika rather than ponuk.
            cKam = "delete from zastupca where tmstevidpopl='" + SqlText(PolePoplatnika("tmst")) + "'";
            if (!VykonajPrikaz(cKam))
            {
                return __Usual._NIL;
            }

            cKam = "delete from email where tmst='" + SqlText(PolePoplatnika("tmst")) + "'";
            if (!VykonajPrikaz(cKam))
            {
                return __Usual._NIL;
            }

            // kataster_ico rows are deleted only when G_KATASTER is set, again keyed by the
            // unquoted numeric rodcis.
            if (Global.Functions.G_KATASTER)
            {
                cKam = "delete from kataster_ico where rodcis=" + Core.AllTrim(RT.Str(ponuk));
                if (!VykonajPrikaz(cKam))
                {
                    return __Usual._NIL;
                }
            }

            // Commit is reached only after every executed statement has succeeded. The method
            // returns NIL on every path, so callers cannot tell success from cancellation or
            // failure by the return value.
            RT.Send(new __Usual((object) Global.Functions.oShellOkno), "Commit");
            return __Usual._NIL;
        }

        /// <summary>
        /// Reads a named instance variable from the dbevidpopl object, so it reflects whichever
        /// record that object currently holds. The name is resolved at run time, so a misspelled
        /// field name is not caught at compile time.
        /// </summary>
        private static __Usual PolePoplatnika(string cPole)
        {
            return RT.IVarGet((object) Global.Functions.dbevidpopl, cPole);
        }

        /// <summary>
        /// Executes one statement through the shell window's StmtExec. On a false result it sends
        /// Rollback to the same shell and returns false, which callers use to abandon the rest of
        /// their sequence without committing.
        /// </summary>
        private static bool VykonajPrikaz(string cKam)
        {
            __Usual shell = new __Usual((object) Global.Functions.oShellOkno);
            if ((bool) RT.Send(shell, "StmtExec", cKam))
            {
                return true;
            }
            RT.Send(shell, "Rollback");
            return false;
        }

        /// <summary>
        /// Prepares a value for use inside a single-quoted SQL literal by doubling each apostrophe,
        /// so a'b becomes a''b. A null string becomes empty, giving an empty literal.
        /// </summary>
        private static string SqlText(__Usual hodnota)
        {
            string text = (string) hodnota;
            return text == null ? string.Empty : text.Replace("'", "''");
        }
	}
}
