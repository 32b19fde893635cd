/*
 * Helpers used around sending printed documents to ÚPVS. They remove a registry record after a
 * failed send, check an electronic mailbox address, stamp a contract number on instalments, pick a
 * sub-table name and copy a file into a fixed folder. They also build a decision number, alongside
 * menu constants and shared static arrays. The helpers read globals such as G_RODCIS, G_ROK,
 * G_ROZDEL, G_VERSION and aTalmelorOknoUpvs, so the caller must fill these for the current person
 * and year first. Database writes run through oShellOkno's StmtExec, then commit on success or
 * Rollback on failure.
 */
using System;
using System.Linq;
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Util = Utilities.Functions;
using static Global.Functions;


namespace TALMELOR
{
    public static partial class Functions
    {
         public const string TLACZNAK1           = "{"; 
         public const string TLACZNAK2           = "}";
         public const Int32  READBLOK            =  10000;
        public const string IDM_KNIZNICAMENU  = "KNIZNICAMENU";

        /// <summary>
        /// These are const fields, so C# copies their values into each assembly that uses them at
        /// compile time. Changing a number therefore needs those assemblies rebuilt as well.
        /// </summary>
        public const Int32 IDM_KNIZNICAMENU_Návrat_ID = 10370;
        public const Int32 IDM_KNIZNICAMENU_Oprava_ID = 10369;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Dopredu_ID = 10362;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_ID = 10360;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Koniec_ID = 10364;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Nová_veta_ID = 10365;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Obraz_ID = 10367;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Riadok_ID = 10368;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Späť_ID = 10361;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Vymaž_vetu_ID = 10366;
        public const Int32 IDM_KNIZNICAMENU_Rôzne_Začiatok_ID = 10363;
        public const string IDA_ContMenuTalmelor = "ContMenuTalmelor";
        public const string IDA_KNIZNICAMENU = "KNIZNICAMENU";
        public const string IDM_ContMenuTalmelor = "ContMenuTalmelor";
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_ID        = 28574;
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_Info_ID   = 28575;
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_Prepni_na_Tlaclib1_ID = 28576;
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_Prepni_na_Tlaclib_ID  = 28577;
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_Presun_do_Tlaclib1_ID = 28578;
        public const Int32 IDM_ContMenuTalmelor_TalmelorOkno_Presun_do_Tlaclib_ID  = 28579;

        /// <summary>
        /// Shared static arrays that start out null. Any code that reads them depends on something
        /// assigning them first.
        /// </summary>
        public static  __Array Names;
        public static  __Array aUlica;
        public static  __Array aRcIco;
        public static  __Array aRodcis1;
        public static  __Array aDokladRodcis;
        public static  __Array aDokladRodcis1;
        public static  __Array aRodcis;
        public static  __Array aExistRodcis;
        public static  __Array auhrRodcis;
        public static  __Array auhrRodcisDo;
        public static  __Array aPreplatokRodcis;
        public static  __Array aZostatky;
        public static  __Array aZostatky_in;
        public static  __Array aZostatky_out;
        public static  __Array aStavovaZostavaPredpis;
        public static  __Array aStavovaZostavaNedopl;
        public static  __Array aStavovaZostavaUhrady;
        public static  __Array aStavovaZostavaSplatky;
        public static  __Array aStavovaZostavaPoplatnik;
        public static  __Array aStavovaZostavaBP2;

        /// <summary>
        /// Reads the record id from aTalmelorOknoUpvs[7] and the error text from
        /// aTalmelorOknoUpvs[6]. It returns false when there is no id, or when the error text
        /// starts with "Error", whether or not the delete succeeds. Every other path ends in true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static  __Usual Delete_R_ZAZNAM_Po_chybe(params __Usual[] x)
        {
            __Array cArr  = null;
            string cDel = "";
            // Two slots used only for the messages: [0] holds the numeric record number and [1]
            // the description.
            cArr = new __Array(new __Usual[] { 0, "" });
            // With no record id there is nothing to look up or delete.
            if (RT.Empty(aTalmelorOknoUpvs[7]))
                return false;
            if (RT.__StringEquals(Core.Left((string)aTalmelorOknoUpvs[6], 5), "Error"))
            {
                // The number and description are read before the delete because the row no longer
                // exists afterwards, and the messages below still need them.
                cArr[0] = Util.SelectValueNumeric(Core.AllTrim(G_POSTA_DATABAZA) + ".dbo.r_zaznam", "evc_zaznam_rok", "rok_dennik=" + G_ROK + " and id_zaznam='" + SqlText(aTalmelorOknoUpvs[7]) + "'");
                cArr[1] = Util.SelectValueString(Core.AllTrim(G_POSTA_DATABAZA) + ".dbo.r_zaznam", "pridelene_popis", "rok_dennik=" + G_ROK + " and id_zaznam='" + SqlText(aTalmelorOknoUpvs[7]) + "'");
                // The id goes through SqlText inside quotes, while G_ROK is concatenated unquoted
                // as a number.
                cDel = "delete from " + Core.AllTrim(G_POSTA_DATABAZA) + ".dbo.r_zaznam where rok_dennik=" + G_ROK + " and id_zaznam='" + SqlText(aTalmelorOknoUpvs[7]) + "'";
                // A falsy StmtExec result rolls back and tells the user to delete the record by
                // hand.
                if (!(bool)RT.__InternalSend(oShellOkno, "StmtExec", cDel))
                {
                    RT.__InternalSend(oShellOkno, "Rollback");

                    Util.OZT("Upozornenie", "Pri vymazaní registratúrneho záznamu " + Core.AllTrim(RT.Str(cArr[0])) + "/" + Core.AllTrim((string)cArr[1]) + " nastala chyba " + "\r\n" + "\r\n" + aTalmelorOknoUpvs[6] + "\r\n" + "\r\n" +
                    "Vymazanie registratúrneho záznamu treba vykonať manuálne ?");

                    return false;
                }
                else
                {
                    // The delete is committed and reported, but false is still returned so the
                    // caller treats the send as failed.
                    RT.__InternalSend(oShellOkno, "commit");
                    Util.OZT("Upozornenie", "Pri tlači registratúrneho záznamu " + Core.AllTrim(RT.Str(cArr[0])) + "/" + Core.AllTrim((string)cArr[1]) + " nastala chyba " + "\r\n" + "\r\n" + aTalmelorOknoUpvs[6] + "\r\n" + "\r\n" +
                    "Registratúrny záznam bol vymazaný z registratúry");
                    return false;
                }
            }
            // Any other non-empty error text is only shown as an unknown error. Execution still
            // falls through to the final return true.
            if (!RT.Empty(aTalmelorOknoUpvs[6]))
            {
                Util.OZT("btnTalmelor-neznáma chyba", aTalmelorOknoUpvs[6]);
            }
            else
            {
                // With no error text, the record is re-read only so a confirmation can be shown
                // when G_THINK is set.
                cArr[0] = Util.SelectValueNumeric(Core.AllTrim(G_POSTA_DATABAZA) + ".dbo.r_zaznam", "evc_zaznam_rok", "rok_dennik=" + G_ROK + " and id_zaznam='" + SqlText(aTalmelorOknoUpvs[7]) + "'");
                cArr[1] = Util.SelectValueString(Core.AllTrim(G_POSTA_DATABAZA) + ".dbo.r_zaznam", "pridelene_popis", "rok_dennik=" + G_ROK + " and id_zaznam='" + SqlText(aTalmelorOknoUpvs[7]) + "'");
                if (G_THINK)
                {
                    Util.OZT("Upozornenie-iba pre THINK", "Záznam v registratúre " + Core.AllTrim(RT.Str(cArr[0])) + "/" + Core.AllTrim((string)cArr[1]) + " je OK");
                }
            }

            return true;
        }

        /// <summary>Overenie elektronickej schranky pri zasielaní do UPVS </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "lidgovis", "lFaxp", "lOpakTalmelor" })]
        public static  __Usual OverenieAdresyEDESK(params __Usual[] x)
        {
            Int32 nPcount = x != null ? x.Length : 0;
            __Usual lidgovis = nPcount >= 1 ? x[0] : __Usual._NIL;
             __Usual lFaxp = nPcount >= 2 ? x[1] : __Usual._NIL;
             __Usual lOpakTalmelor = nPcount >= 3 ? x[2] : __Usual._NIL;
            if (RT.__StringEquals(Core.Left((string)lidgovis, 8), "rc://sk/") || RT.__StringEquals(Core.Left((string)lidgovis, 9), "ico://sk/"))
            {
                // ok
            }
            else
            {
                // When lOpakTalmelor equals false, the user is asked and their answer is returned
                // at once, so the lFaxp check is skipped. Any other value logs the problem through
                // OztWrite without a prompt.
                if (__Usual.__InexactEquals(lOpakTalmelor, false))
                {
                    if ((bool)Util.OznamOtazka(Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_PRIEZV, "Neznáma štruktúra elektronickej schránky " + lidgovis + ", zaslanie do ÚPVS nie je možné" + "\r\n" + "\r\n" +
                    "Chceš napriek tomu pokračovať?"))
                        return true;
                    else
                        return false;
                }
                else
                {
                    Util.OztWrite(3, "OZT_TLAČ", lOpakTalmelor, Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_PRIEZV, "Neznáma štruktúra elektronickej schránky  " + lidgovis + ", zaslanie do ÚPVS nie je možné");
                    // When G_VERSION is "Nové Mesto", a bad address is only logged and checking
                    // goes on to lFaxp. Every other version stops with false.
                    if (!RT.__StringEquals(G_VERSION, "Nové Mesto"))
                    {
                        return false;
                    }
                }
            }
            // lFaxp is upper-cased first, so "ano" and "Ano" are accepted as well as "ANO".
            if (RT.__StringEquals(Core.Upper((string)lFaxp), "ANO"))
            {
                    // ok
            }
            else
            {
                // Same prompt-or-log split as for the address. Here the problem is a mailbox not
                // active for delivery.
                if (__Usual.__InexactEquals(lOpakTalmelor, false))
                {
                    if ((bool)Util.OznamOtazka(Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_PRIEZV, "Elektronická schránka " + lidgovis + " nie je aktívna pre doručovanie , zaslanie do ÚPVS nie je možné" + "\r\n" + "\r\n" +
                    "Chceš napriek tomu pokračovať?"))
                        return true;
                    else
                        return false;
                }
                else
                {
                    Util.OztWrite(3, "OZT_TLAČ", lOpakTalmelor, Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_PRIEZV, "Elektronická schránka " + lidgovis + " nie je aktívna pre doručovanie , zaslanie do ÚPVS nie je možné");
                    if (!RT.__StringEquals(G_VERSION, "Nové Mesto"))
                    {
                        return false;
                    }
                }
            }

            // Reached when both checks pass, or under "Nové Mesto" in logging mode after failed
            // checks were only recorded.
            return true;
        }
        
        public static  __Usual DocDoPDF(string DirectoryPath, string FileName)
        {
            Util.OZT("DocDoPDF", "nepoužívané");
            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pCiskon" })]
        public static  __Usual NaplnCiskonSplatky(params __Usual[] x)
        {
            // Writes pCiskon into the ciskon column of the splatky rows of G_RODCIS. The value is
            // escaped with SqlText.
            Int32 nPcount = x != null ? x.Length : 0;
            __Usual pCiskon = nPcount >= 1 ? x[0] : __Usual._NIL;
            string cUpd = "";
            
            cUpd = "update splatky set ciskon='" + SqlText(pCiskon) + "' where rodcis=" + Core.AllTrim(RT.Str(G_RODCIS));
            // G_RODCIS1 of 0 updates every row with pov_rodcis up to 4. Otherwise only that one
            // pov_rodcis is updated; for example G_RODCIS1 = 3 appends " and pov_rodcis=3".
            if (G_RODCIS1 == 0)
            {
                cUpd += " and pov_rodcis<=4";
            }
            else
            {
                cUpd += " and pov_rodcis=" + Core.AllTrim(RT.Str(G_RODCIS1));
            }
            // A failed update is rolled back and reported as false. A successful one is committed
            // and gives true.
            if (!(bool)RT.__InternalSend(oShellOkno, "StmtExec", cUpd))
            {
                    RT.__InternalSend(oShellOkno, "Rollback");
                    return false;
            }
            RT.__InternalSend(oShellOkno, "commit");
            return true;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "prodcis" })]
        public static  __Usual NaplnSubName(params __Usual[] x)
        {
            // Returns a sub-table name chosen by G_ROZDEL. Any G_ROZDEL value not handled below,
            // or a 2 with no matching rows, gives an empty string.
            Int32 nPcount = x != null ? x.Length : 0;
            __Usual prodcis = nPcount >= 1 ? x[0] : __Usual._NIL;
            string cSub_Name = "";

            cSub_Name  = "";
            if (G_ROZDEL == 2)
            {
                // The three tables are counted in order (G_DBBYT, then G_DBSTAVBY, then
                // G_DBPOZEMKY), and the first with at least one row for prodcis wins.
                if (Util.SelectPocet(G_DBBYT, "rodcis=" + Core.AllTrim(RT.Str(prodcis))) > 0)
                    cSub_Name = "byt";
                else if (Util.SelectPocet(G_DBSTAVBY, "rodcis=" + Core.AllTrim(RT.Str(prodcis))) > 0)
                    cSub_Name = "stavby";
                else if (Util.SelectPocet(G_DBPOZEMKY, "rodcis=" + Core.AllTrim(RT.Str(prodcis))) > 0)
                    cSub_Name = "pozemky";
            }
            else if (G_ROZDEL == 31)
                cSub_Name = "sub_pes";
            else if (G_ROZDEL == 23)
                cSub_Name = "sub_autpred";
            else if (G_ROZDEL == 24)
                cSub_Name = "sub_autnevyh";

            return cSub_Name;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "pfile", "pname" })]
        public static  __Usual TalmelorCezCopy(params __Usual[] x)
        {
            // Always returns NIL; a failed copy is reported only by a message box.
            Int32 nPcount = x != null ? x.Length : 0;
            __Usual pfile = nPcount >= 1 ? x[0] : __Usual._NIL;
             __Usual pname = nPcount >= 2 ? x[1] : __Usual._NIL;

            // The path is lower-cased before the search, so a file already under c:\talmelor\ in
            // any letter case is left where it is.
            if (Core.At("c:\\talmelor\\", Core.Lower((string)pfile)) > 0)
            {
                //nezapistujeme ak je to v c:\talmelor
            }
            else
            {
                // Copies to c:\talmelor\ under the name pname, not the source file's own name.
                if (!Core.FCopy((string)pfile, (string)("c:\\talmelor\\" + pname)))
                {
                    Util.OZT("TalmelorCezCopy", "Chyba pri FCopy(" + pfile + " do c:\\talmelor\\" + pname);
                }
            }

            return __Usual._NIL;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static  __Usual TalmelorRozhodnutie(params __Usual[] x)
        {
            string cCislo_r = "";
            // Next document number for this person, year and first KS: the largest rodcis1 in
            // doklady plus one. An empty result becomes 1; for example a maximum of 4 gives 5.
            Int32 nDANmaxdok1 = (Int32)Util.SelectValueNumeric("doklady", "max(rodcis1) as maxrodcis1", "rodcis=" + Core.AllTrim(RT.Str(G_RODCIS)) + "and A_ROK='" + G_ROK + "' and KS='" + G_INDKS[0] + "'");
            if (RT.Empty(nDANmaxdok1))
            {
                nDANmaxdok1 = 1;
            }
            else
            {
                nDANmaxdok1 = nDANmaxdok1 + 1;
            }
            // Nové Mesto and the default branch share the "rodcis/year/code/number" layout, while
            // Staré Mesto puts the year first.
            if (RT.__StringEquals(G_VERSION, "Nové Mesto"))
            {
                if (G_DANZNEHN)
                {
                    // For tax decisions the code segment comes from G_ROZDEL. For example G_RODCIS
                    // 123, G_ROZDEL 31 and next number 5 give "123/<year>/31/5".
                    if (G_ROZDEL == 2)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/02/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 31)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/31/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 23)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/23/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 24)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/24/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else
                    Util.OZT("TalmelorVS", "Neexistujúce G_ROZDEL pre DANZNEHN");
                }
                else
                {
                    // For other decisions G_KSYMBOL takes the place of the two-digit G_ROZDEL
                    // code.
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/" + G_KSYMBOL + "/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                }
            }
            else if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
            {
                if (G_DANZNEHN)
                {
                    // Same four G_ROZDEL codes as above, but in the order year, rodcis, code,
                    // number.
                    if (G_ROZDEL == 2)
                    cCislo_r = G_ROK + "/" + Core.AllTrim(RT.Str(G_RODCIS)) + "/02/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 31)
                    cCislo_r = G_ROK + "/" + Core.AllTrim(RT.Str(G_RODCIS)) + "/31/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 23)
                    cCislo_r = G_ROK + "/" + Core.AllTrim(RT.Str(G_RODCIS)) + "/23/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 24)
                    cCislo_r = G_ROK + "/" + Core.AllTrim(RT.Str(G_RODCIS)) + "/24/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else
                    Util.OZT("TalmelorVS", "Neexistujúce G_ROZDEL pre DANZNEHN");
                }
                else
                {
                    // Under Staré Mesto, a non-tax number is built only when the first
                    // G_FORMAT_BEZ_ROK entry is "VJAZD". Any other value leaves an empty number.
                    if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "VJAZD"))
                    {
                        // The document kind is lower-cased before comparing, so any letter case of
                        // "zrušenie" adds the trailing "Z".
                        if (RT.__StringEquals(Core.Lower(G_TALMELOR_DRUHDOKL), "zrušenie"))
                        {
                            // The number is "16100" followed by G_RODCIS passed through
                            // rightJustify with width 5 and fill "0". No per-document counter is
                            // used here.
                            cCislo_r = (string)("16100" + Util.rightJustify(Core.AllTrim(RT.Str(G_RODCIS)), 5, "0") + "Z");
                        }
                        else
                        {
                            cCislo_r = (string)("16100" + Util.rightJustify(Core.AllTrim(RT.Str(G_RODCIS)), 5, "0"));
                        }
                    }
                    else
                    {
                        cCislo_r = "";
                    }
                }
            }
            else
            {
                // Any other G_VERSION falls back to the same layouts as Nové Mesto.
                if (G_DANZNEHN)
                {
                    if (G_ROZDEL == 2)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/02/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 31)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/31/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 23)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/23/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else if (G_ROZDEL == 24)
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/24/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                    else
                    Util.OZT("TalmelorVS", "Neexistujúce G_ROZDEL pre DANZNEHN");
                }
                else
                {
                    cCislo_r = Core.AllTrim(RT.Str(G_RODCIS)) + "/" + G_ROK + "/" + G_KSYMBOL + "/" + Core.AllTrim(RT.Str(nDANmaxdok1));
                }
            }

            // The result, which may be empty, is kept in the global G_CISLO_ROZHODNUTIA as well as
            // returned to the caller.
            G_CISLO_ROZHODNUTIA = cCislo_r;

            return cCislo_r;
        }

    }
}
