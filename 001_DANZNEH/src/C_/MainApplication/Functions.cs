/*
 * Resets the program's shared global settings to their start values and fills a few of them from
 * checks against the database and the file system. NastavGlobal must run first because it
 * overwrites every flag, array and date that the other methods later read or set.
 * NastavGUhradyCezIdent and OverDatumVS2012libDLL then refine single globals. OddelenieTisic
 * formats numbers, and OverDirTalmelor makes sure the local print folder exists. The two
 * RozsireniePriezviskaoMeno methods rewrite the name columns in payment-related tables inside one
 * transaction on oShellOkno, and commit only when every statement succeeds.
 */
using System;
using XSharp;
using static Global.Functions;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Sets defaults on every call, so calling it again discards values that later code, such
        /// as OverDatumVS2012libDLL or NastavGUhradyCezIdent, has stored. It reads oShellOkno to
        /// build oInfoOkno, so the shell window object must already exist. It always returns NIL.
        /// </summary>
        public static __Usual NastavGlobal(params __Usual[] args)
        {
            // GBlokujPotvrdeniePrevzatiaPodania simply mirrors G_THINK; PAR_CPREPOCET further down
            // follows the same flag.
            if (G_THINK)
            {
                GBlokujPotvrdeniePrevzatiaPodania = true;
            }
            else
            {
                GBlokujPotvrdeniePrevzatiaPodania = false;
            }
            // RozdelenieABC
            aRozdelenieABC = new __Array(new __Usual[0]);
            // Globalne premenne v UCETPRE.exe
            GVzorCezCopyDoTalmelor = false;
            GWordVisible = false;
            G_ZENMENEX = false;
            // IRSP
            if (__Usual.__InexactEquals(EVIDPOPL.Functions.Kontrola_Verzie(true), "Nové Mesto"))
            {
                G_IRSP_DB = "IRSP_NM";
            }
            else if (__Usual.__InexactEquals(EVIDPOPL.Functions.Kontrola_Verzie(true), "Dralatix"))
            {
                G_IRSP_DB = "IRSP_Petrzalka";
            }
            else
            {
                // Reached when the version text matches neither name above; Kontrola_Verzie(true)
                // is called again for each comparison.
                G_IRSP_DB = "";
                // G_IR_Work is cleared only in this branch, so for the two matching versions it
                // keeps whatever value it had before this call.
                G_IR_Work = false;
            }

            // Cleared first so that the flag ends up true only when the version text matches this
            // third name, independent of the branch taken above.
            G_IRSP2 = false;
            if (__Usual.__InexactEquals(EVIDPOPL.Functions.Kontrola_Verzie(true), "Velrifen"))
            {
                G_IRSP2 = true;
            }
            //UCTABLE
            G_TXTPREXML = false;
            G_TXTPREXML_RANGE = true;
            GPoslednaZostava = "";
            // platobny modul EMAIL
            G_OznamyCezOZT = true;

            // A null date marks that no library date is known yet; OverDatumVS2012libDLL replaces
            // it only when the file is found.
            GDatumVS2012lib = __Date.NullDate();
            GBezZapisuDoPosty = false;

            //Prebyly byty - povolene maximalne 1 Kč (globalna premenna sa pouziva v UCTABLE.prg v second a mala by byt vo vsetkych verziach)
            GVykazPovolenyRozdiel = 1;

            //tlaciace sestavy cez SQL
            GDMSCezSQL = false;
            GWait = 0;
            GCISPRISTUP = "CISPRISTUP";
            GPRISTUP    = "PRISTUP";

            G_T_Ginis  = "";

            GPesZanik  = false;
            GPlatobnyModul = false;

            G_PocetKopii = "";
            G_ibaDZNPESAUPAUN = "";
            G_DAP_GDPR = "";

            G_Telbetec = false;
            // naplni ciselnik podla aku IRSP, v Bratislave je to NULL
            G_NaplnenyCiselnik = new __Array(new __Usual[0]);

            // Three shared background brushes in light tints of blue, red and green (RGB
            // 192/192/255, 255/192/192, 192/255/192), created anew on each call.
            oBLUE_BACK = new VO.Brush(new __Usual[] { (__Usual)new VO.Color(new __Usual[] { 192, 192, 255 }) });
            oRED_BACK = new VO.Brush(new __Usual[] { (__Usual)new VO.Color(new __Usual[] { 255, 192, 192 }) });
            oGREEN_BACK = new VO.Brush(new __Usual[] { (__Usual)new VO.Color(new __Usual[] { 192, 255, 192 }) });

            GFarby = true;   // default

            //globalna premenna kvoli IR 
            GKontrolaVymerovPreRodcis2 = true; // TRUE znamena kontrolu, ci sa vymera obsahujuca vo vymeroch WHERE rodcis>0 nachadza v znacke (ak by chcela obec okrem vymer s WEHERE rodcis>0 viess aj vymery s WHERE rodcis<0, 
                                    //   tak v tabullke Ciselnik musi mat tato obec zaznamenany hodnotu TRUE)

            GNextForm = ""; //GLOBALY
            GNovaVerzia = "";

            GPriamyZapisDoPosty = "";
            GGetIdentity = "";

            A_PUB = new __Array(new __Usual[0]);
            G_CHK_IBA_DAN = false;
            G_CHK_FA = false;
            G_CHK_BEZ_FA = false;
            G_PRIAMY_ZAPIS = false;
            G_PRIAMY_ZAPIS_param = false;

            /*****************************************************************
              parametre sestav v INDKS, index VYSLEDKY_IND
            *****************************************************************/
            PAR_PRIAMY = 4;          // true,false v priamom zapise
            G_TYP = 1;             // 1-iba hotove vymery 2-vsetky 3-hotove a od 1.4
            PAR_TYPVYMER = 6;      // typ = 1 na generovanie vymera PU v SPLATKY.DBF
            PAR_INDEX = "rodcis";  // do INDEX ON SYS_USER TO &indks
            PAR_GENRPT = 2;
            G_PAR_GENRPT = false;  // parameter sestavy v REPORTU 
                                   //  1 -ini.lock 2-crd, 3-txt 4-obojak 5-uhrady 
                                   //  6-iba vymery 7.  8.  9.  11. generovanie sestav zo SYS1(UCTABLE=  DAP.LET=PRI.TXT)
                                   //  12.vyhodnot 13. register 14. zoznam 15. duplicity 16.
                                   //  17-iba vymery PU 18-najomcovia ver.2 20-prehlad vymerov
                                   //  21-faktury 22-popisovacie stitky 23-faktury 24.splatky
                                   //  25-na_zivnost
            PAR_ORDER = 3;         // string order
            if (G_THINK)
            {
                PAR_CPREPOCET = true;    // true - prepocitava sa cena za smetenie
            }
            else
            {
                PAR_CPREPOCET = false;
            }
            PAR_PRENOS_FILTRA = false; // true - prenos filtra v sestave uhrady
            PAR_KOPIA_POPLATNIKA = false;  // true - prenos mena,prijimeni a adresy z poplatnika
            PAR_EURODUAL = 5;
            PAR_KONTROLA_PRENOSU = 8;
            /*****************************************************************
              end parametre sestav v INDKS, index VYSLEDKY_IND
            *****************************************************************/
            G_BEZ_DIAKRITIKY = false;
            PAR_BEZ_DIAKRITIKY = 7;
            PAR_IBAJEDEN = 10;
            /*****************************************************************
              parametre programu v INDKS, index VYSLEDKY_IND
            *****************************************************************/
            G_BYT_POVINNY_DATUM = false;
            G_STAVBA_POVINNY_DATUM = false;
            G_POZEMOK_POVINNY_DATUM = false;
            G_CHK_VYMER = false;   // !!! prenos z ToolboxI
            G_CHK_BEZ_VYMER = false;
            G_SETTABSTOP_PODIEL = false;
            /*****************************************************************
              end parametre programu v INDKS, index VYSLEDKY_IND
            *****************************************************************/

            G_TALMELOR_POCET = "";
            G_KODY_KOMENTAR = "";
            G_POSTA_DENNIK = "";
            G_KODY_ROZNE = "";
            G_OZT_KILL = "";
            G_TEST_BUF = "";
            //SYS_U
            oInfoOkno = new InfOznam(new __Usual[] { (__Usual)oShellOkno });
            G_DANZNEHN = false;   //PRP: Danz 672 / neh 675

            // These arrays are replaced with new empty arrays, so any list loaded earlier is
            // dropped and has to be filled again.
            A_CISULIC = RT.ArrayBuild();
            G_CISDRUH = RT.ArrayBuild();
            G_NAZKU   = RT.ArrayBuild();

            G_Govis = false;
            // IS: CA_LOG
            G_CA = false;
            // END IS: CA_LOG
            //SYSDOC
            G_WordReplace = false;

            //SYS_POD
            G_UctAdresy = false;

            G_QueryClose = false;
            G_PocetSplatokSamo = 0;
            A_TmstPreFilter = new __Array(new __Usual[0]);

            // Global premenna pre hlasku ohladom importovania
            G_R_IMPORT = false;

            // zrus kartoteku nedoplatkovcov aj pri modaloch, implicitne pouzivam funckiu ROZ_NEDOPLATOK_CELE
            G_ZRUS_BLOKUJ_NEDOPLATKY = false;

            // Datum sankcneho urok, dplati mena pre kod 11 v sankcnom uroku, datum do ktoreho sa urci sankcny urok
            G_DATUM_SANKCNY_UROK = "";

            // Globalne premenne pre SYSTEM-a v UCTABLE.prg 
            G_SPIS = 0;
            // Globalne premenne pre SYSTEM-a v CISPRISTUP.prg 
            G_SPIS_CISPRISTUP = 0;
            // Globalne premenne pre SYSTEM-a v PRISTUP.prg a FORMAT.prg 
            G_SPIS_PRISTUP = 0;

            G_UHRADA_BEZ_UHRADY = false; // UCTPOLT

            G_ZMLUVY_VIAC_SPLATOK = false; // ToolboxI

            G_Tlaclib1 = false;

            G_PREDPIS = "";

            // Reset to a null date like GDatumVS2012lib above.
            G_DatumKontrolyNedoplatkov = __Date.NullDate();

            return __Usual._NIL;
        }

        /// <summary>
        /// Sets GUhradyCezIdent by reading one row from the table named in G_DBUHRADY. It is true
        /// when FieldInfo for IDIDENT yields a non-NIL value and false otherwise. If SQLSel returns
        /// null, the flag keeps its previous value and NIL is returned.
        /// </summary>
        public static __Usual NastavGUhradyCezIdent(params __Usual[] args)
        {
            string cStmt;

            // TOP 1 limits the query to a single row, because only the column metadata is needed
            // here, not the data.
            cStmt = "select TOP 1 * from " + G_DBUHRADY;

            VO.SQLSelect oSQLSelectIDIDENT;

            oSQLSelectIDIDENT = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(cStmt));

            if (oSQLSelectIDIDENT == null)
            {
                return __Usual._NIL;
            }
            else
            {
                if (__Usual.__InexactNotEquals(oSQLSelectIDIDENT.FieldInfo(1, "IDIDENT"), __Usual._NIL))
                {
                    GUhradyCezIdent = true;
                }
                else
                {
                    GUhradyCezIdent = false;
                }
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Formats the first argument as text with a space between each group of three digits.
        /// Example: 1234567 becomes "1234567", the last three digits "567" are split off, then
        /// "234", giving "1 234 567"; 12345 gives "12 345". At most two spaces are inserted, so
        /// leading digits beyond the millions stay together.
        /// </summary>
        public static __Usual OddelenieTisic(params __Usual[] args)
        {
            __Usual cislo = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            string cNovyvystup, cZvysok;

            cNovyvystup = Core.AllTrim(RT.Str(cislo));

            // Ak je cislo v tvare 30212,52 potom zmenit aby to bolo len 30212
            if (Core.At(",", cNovyvystup) > 0)
            {
                // When the text contains a comma, the last three characters (the comma and two
                // decimals) are removed. Example: "30212,52" becomes "30212".
                cNovyvystup = Core.Left(cNovyvystup, (uint)cNovyvystup.Length - 3);
            }

            //Ak to nie je vecsie ako tisic, neformatovat
            if (cNovyvystup.Length <= 3)
            {
                // Numbers of up to three characters are returned unchanged, e.g. "999".
                return cNovyvystup;
            }

            // Odsekni posledne tri cislice
            cZvysok = Core.Right(cNovyvystup, 3);
            cNovyvystup = Core.Left(cNovyvystup, (uint)cNovyvystup.Length - 3);

            // A remainder of one to three digits is joined straight away, as in "12" + " " +
            // "345".
            if (cNovyvystup.Length <= 3)
            {
                return cNovyvystup + " " + cZvysok;
            }

            // Odsekni tri dalsie cislice
            cZvysok = Core.Right(cNovyvystup, 3) + " " + cZvysok;
            // After the second split only the leading digits remain, and they are prefixed
            // unchanged.
            cNovyvystup = Core.Left(cNovyvystup, (uint)cNovyvystup.Length - 3);

            // Vygeneruj vystupnu hodnotu
            return cNovyvystup + " " + cZvysok;
        }

        /**************************************************************
            vyhodnotenie platnosti vs2012lib.dll
        **************************************************************/
        public static __Usual OverDatumVS2012libDLL(params __Usual[] args)
        {
            // Stores the date of VS2012lib.dll from the working directory in GDatumVS2012lib. If
            // the file is absent, the global is left as it is and NIL is returned.
            __Array aFile;

            aFile = RT.Directory(Core.WorkDir() + "\\VS2012lib.dll", __Usual._NIL);
            if (RT.ALen(aFile) == 0)
            {
                return __Usual._NIL;
            }
            // Each entry from Directory is an array; element 2 of the first entry is taken as the
            // file's date.
            GDatumVS2012lib = (__Date)((__Array)aFile[0])[2];

            return __Usual._NIL;
        }

        /// <summary>
        /// Makes sure a folder named talmelor exists in the root of drive C. It returns false,
        /// after a notice through OZT, only when the drive listing is empty. Otherwise it returns
        /// true, even when creating the folder fails, because that failure is only reported through
        /// OZT.
        /// </summary>
        public static __Usual OverDirTalmelor(params __Usual[] args)
        {
            __Array aDir;
            uint nPocet;
            bool lTalmelor = false;

            // The "D" attribute makes Directory include folders in the listing; element 4 of each
            // entry is then checked to pick out the folders.
            aDir = RT.Directory("c:\\", "D");
            nPocet = RT.ALen(aDir);
            if (nPocet == 0)
            {
                Utilities.Functions.OZT("OverDirTalmelor", "Žiadne adresáre na c:\\");
                return false;
            }
            for (int i = 0; i < nPocet; i++)
            {
                __Array aPolozka = (__Array)aDir[i];
                // The "." and ".." entries are skipped so they are not taken as real folder names.
                if (__Usual.__InexactEquals(aPolozka[0], ".") || __Usual.__InexactEquals(aPolozka[0], ".."))
                {
                    continue;
                }
                if (__Usual.__InexactEquals(aPolozka[4], "D"))
                {
                    // The name is lower-cased before comparing, so any capitalisation of the
                    // folder counts as present.
                    if (Core.Lower((string)aPolozka[0]) == "talmelor")
                    {
                        lTalmelor = true;
                    }
                }
            }
            if (!lTalmelor)
            {
                // DirMake returns zero on success; any other value is reported, and the method
                // still continues to return true.
                if (Core.DirMake("c:\\talmelor") != 0)
                {
                    Utilities.Functions.OZT("OverDirTalmelor", "Chyba pri vytvorení adresára pre tlač c:\\talmelor");
                }
            }

            return true;
        }

        /// <summary>
        /// Rewrites the name column in the payments table (G_DBUHRADY), nedopl and splatky for the
        /// current record set G_INDKS[0], and for nedopl and splatky also for year G_ROK. For each
        /// table it first sets the column to surname and first name from evidpopl, then appends a
        /// comma plus street and house number from the table named in G_FORMAT[0]. The append reads
        /// the value just written, so the two steps must stay in this order. Any failed statement
        /// triggers Rollback and returns false; Commit runs only after all six succeed.
        /// </summary>
        public static __Usual RozsireniePriezviskaoMeno(params __Usual[] args)
        {
            string cQuery;

            // With G_IbaCitanie set, nothing is written and false is returned.
            if (G_IbaCitanie)
            {
                return false;
            }
            // ak sa prechadza na viacery roky je daco zle
            if (RT.Val(G_ROK) < 2013)
            {
                // Years whose numeric value is below 2013 are refused, so no data is changed for
                // them.
                return false;
            }

            // The name is built as rtrim(priezvisko) + ' ' + rtrim(meno) from the evidpopl row
            // whose rodcis equals the row's rodcis; the payments table is limited only by kspopl,
            // not by year.
            cQuery = "update " + G_DBUHRADY + " set ";
            cQuery += "podnik=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=" + G_DBUHRADY + ".rodcis)";
            cQuery += " where kspopl='" + SqlText(G_INDKS[0]) + "'";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            cQuery = "update " + G_DBUHRADY + " set ";
            cQuery += "podnik=rtrim(podnik)";
            cQuery += "+','+(select rtrim(ulica)+' '+rtrim(ltrim(str(cissup))) from " + (string)G_FORMAT[0];
            // The address row is matched on str(rodcis)+str(rodcis1). T-SQL STR right-aligns each
            // value in 10 characters, so the two parts form a fixed-width key; for example rodcis
            // 12 and rodcis1 3 match only that exact pair.
            cQuery += " where str(rodcis)+str(rodcis1)=str(" + G_DBUHRADY + ".rodcis)";
            cQuery += "+str(" + G_DBUHRADY + ".rodcis1))";
            cQuery += " where kspopl='" + SqlText(G_INDKS[0]) + "'";
            // The IN filter limits the append to rows that have a matching address row, so the
            // subquery is never empty for the rows being updated.
            cQuery += " and str(rodcis)+str(rodcis1) in (select str(rodcis)+str(rodcis1) from " + (string)G_FORMAT[0] + ")";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }

            // NEDOPL
            cQuery = "update nedopl set ";
            // For nedopl the second key column of the address match is rodcis2 rather than
            // rodcis1.
            cQuery += "priezvisko=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=nedopl.rodcis)";
            cQuery += " where ks='" + SqlText(G_INDKS[0]) + "' and a_rok='" + SqlText(G_ROK) + "'";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            cQuery = "update nedopl set ";
            cQuery += "priezvisko=rtrim(priezvisko)";
            cQuery += "+','+(select rtrim(ulica)+' '+rtrim(ltrim(str(cissup))) from " + (string)G_FORMAT[0];
            cQuery += " where str(rodcis)+str(rodcis1)=str(nedopl.rodcis)";
            cQuery += "+str(nedopl.rodcis2))";
            cQuery += " where ks='" + SqlText(G_INDKS[0]) + "' and a_rok='" + SqlText(G_ROK) + "'";
            // The same fixed-width key is used, pairing nedopl.rodcis2 with rodcis1 of the address
            // table.
            cQuery += " and str(rodcis)+str(rodcis2) in (select str(rodcis)+str(rodcis1) from " + (string)G_FORMAT[0] + ")";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }

            // SPLATKY
            cQuery = "update splatky set ";
            cQuery += "priezvisko=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=splatky.rodcis)";
            cQuery += " where ks='" + SqlText(G_INDKS[0]) + "' and a_rok='" + SqlText(G_ROK) + "'";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            cQuery = "update splatky set ";
            cQuery += "priezvisko=rtrim(priezvisko)";
            cQuery += "+','+(select rtrim(ulica)+' '+rtrim(ltrim(str(cissup))) from " + (string)G_FORMAT[0];
            // For splatky the second key column is pov_rodcis.
            cQuery += " where str(rodcis)+str(rodcis1)=str(splatky.rodcis)";
            cQuery += "+str(splatky.pov_rodcis))";
            cQuery += " where ks='" + SqlText(G_INDKS[0]) + "' and a_rok='" + SqlText(G_ROK) + "'";
            cQuery += " and str(rodcis)+str(pov_rodcis) in (select str(rodcis)+str(rodcis1) from " + (string)G_FORMAT[0] + ")";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            // Commit is sent only here, so all six updates are kept together or, after a failure,
            // rolled back.
            RT.__InternalSend((__Usual)oShellOkno, "Commit");
            return true;
        }

        /// <summary>
        /// Same guards and transaction handling as RozsireniePriezviskaoMeno, but it writes only
        /// surname and first name with no address, and it does not touch the payments table. It
        /// updates nedopl, then splatky rows of either G_INDKS[0] or 'najom' for year G_ROK. Any
        /// failure rolls back and returns false; otherwise it commits and returns true.
        /// </summary>
        public static __Usual RozsireniePriezviskaoMenoNajom(params __Usual[] args)
        {
            string cQuery;

            if (G_IbaCitanie)
            {
                return false;
            }
            // ak sa prechadza na viacery roky je daco zle
            if (RT.Val(G_ROK) < 2013)
            {
                return false;
            }

            // NEDOPL
            cQuery = "update nedopl set ";
            cQuery += "priezvisko=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=nedopl.rodcis)";
            cQuery += " where ks='" + SqlText(G_INDKS[0]) + "' and a_rok='" + SqlText(G_ROK) + "'";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }

            // SPLATKY
            cQuery = "update splatky set ";
            cQuery += "priezvisko=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=splatky.rodcis)";
            // This statement covers only splatky rows with a positive rodcis, matched directly to
            // evidpopl.rodcis.
            cQuery += " where (ks='" + SqlText(G_INDKS[0]) + "' or ks='najom') and a_rok='" + SqlText(G_ROK) + "'";
            cQuery += " and rodcis>0";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            cQuery = "update splatky set ";
            // Rows with a negative rodcis are matched on its negated value, e.g. rodcis -45 takes
            // the name of evidpopl rodcis 45; rows with rodcis 0 are updated by neither statement.
            cQuery += "priezvisko=(select rtrim(priezvisko)+' '+rtrim(meno) from evidpopl where rodcis=-splatky.rodcis)";
            cQuery += " where (ks='" + SqlText(G_INDKS[0]) + "' or ks='najom') and a_rok='" + SqlText(G_ROK) + "'";
            cQuery += " and rodcis<0";
            if (!(bool)RT.__InternalSend((__Usual)oShellOkno, "StmtExec", cQuery))
            {
                RT.__InternalSend((__Usual)oShellOkno, "Rollback");
                return false;
            }
            // Commit follows all three statements, so a failure in either splatky update also
            // undoes the nedopl change.
            RT.__InternalSend((__Usual)oShellOkno, "Commit");
            return true;
        }
    }
}
