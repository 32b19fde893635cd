/*
 * Derives transfer account codes from the installation's G_VERSION name and compares one table
 * between two year suffixes. NastavPrevodNaDzn picks the code list, the format list and G_KS_Dzn
 * for the named place, then calls OddelDznKS. OddelDznKS strips the list to bare digits, cuts it
 * into separate codes and stores them in P_aPrevodNaDznKS and aKS2012.
 * btnKOntrola_Prenos_E_skratka lists rodcis rows present under G_ROK_PREDCH but absent under
 * G_ROK_LAST, and can start Prenos_E_skratka after two confirmations.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Parametre.Functions;
using static Utilities.Functions;

public partial class ParamOkno : VO.DialogWindow
{
    /// <summary>
    /// Sets the per-place transfer settings, then splits the chosen code list so the shared code
    /// arrays are rebuilt before anything reads them.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NastavPrevodNaDzn(params __Usual[] u)
    {
        string ldzn = "", lpes = "", laup = "", laun = "";
        // Names are compared exactly; when no branch matches, P_PrevodNaDznKS,
        // P_aPrevodNaDznFormat and G_KS_Dzn keep whatever values they already held, and OddelDznKS
        // splits those.
        if (__StringEquals(G_VERSION, "Ružinov"))          // Bratislava,Ružinov
        {
            // This place uses five-digit codes, which OddelDznKS cuts in 5-character steps instead
            // of 2.
            P_PrevodNaDznKS = "('13301','13304','13303')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "13301";
        }
        else if (__StringEquals(G_VERSION, "Karlova Ves"))  // Bratislava,Karlova Ves
        {
            P_PrevodNaDznKS = "('31','38','39')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Petržalka"))   // Bratislava,Petržalka
        {
            P_PrevodNaDznKS = "('31','42','41')";
            G_KS_Dzn             = "31";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Nové Mesto"))// Bratislava,Nové Mesto
        {
            P_PrevodNaDznKS = "('31','04','03')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Staré Mesto")) // Bratislava,Staré Mesto
        {
            P_PrevodNaDznKS = "('31','33','32')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Vrakuňa"))     // Bratislava,Vrakuňa
        {
            P_PrevodNaDznKS = "('31','15','16')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Dúbravka"))     // Bratislava,Dúbravka
        {
            P_PrevodNaDznKS = "('31','32','33')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Devín"))      // Bratislava,Devín
        {
            P_PrevodNaDznKS = "('31','33','32')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Podunajské Biskupice")) // Bratislava,Podunajské Biskupice (od 1.7.2020 temporary)
        {
            // Only one code and one format here, so OddelDznKS fills the missing slots with "xx".
            P_PrevodNaDznKS = "('31')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES" });
            G_KS_Dzn             = "31";
        }
        else if (__StringEquals(G_VERSION, "Senec")) // Senec,Senec
        {
            // Outside Bratislava the first code in the list matches G_KS_Dzn, because OddelDznKS
            // reads the first two digits as ldzn in that branch.
            G_KS_Dzn             = "02";
            P_PrevodNaDznKS      = "('02','31','41','35')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTZAB" });
        }
        else if (__StringEquals(G_VERSION, "Stupava") || __StringEquals(G_VERSION, "Jur") ||  // Pezinok,Stupava...
            __StringEquals(G_VERSION, "Cífer") || __StringEquals(G_VERSION, "Láb") || __StringEquals(G_VERSION, "Plavecký Štvrtok") ||
            __StringEquals(G_VERSION, "Trenčianske Stankovce") || __StringEquals(G_VERSION, "Voderady") || __StringEquals(G_VERSION, "Záhorská Ves") ||
            __StringEquals(G_VERSION, "Červeník") || __StringEquals(G_VERSION, "Bojničky"))
        {
            G_KS_Dzn             = "02";
            P_PrevodNaDznKS      = "('02','31')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES" });
        }
        else if (__StringEquals(G_VERSION, "Šenkvice")) // "Malacky,Šenkvice"
        {
            G_KS_Dzn             = "12";
            P_PrevodNaDznKS      = "('12','13','54','55')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Gajary")) // "Malacky,Gajary"
        {
            G_KS_Dzn             = "01";
            P_PrevodNaDznKS      = "('01','02')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES" });
        }
        else if (__StringEquals(G_VERSION, "Veľké Leváre")) // "Malacky,Veľké Leváre"
        {
            G_KS_Dzn             = "01";
            P_PrevodNaDznKS      = "('01','02','20''21')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Jakubov")) // "Malacky,Jakubov"
        {
            G_KS_Dzn             = "01";
            P_PrevodNaDznKS      = "('01','02','18''17')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Leopoldov")) // "Hlohovec,Leopoldov"
        {
            G_KS_Dzn             = "02";
            P_PrevodNaDznKS      = "('02','31','33''34')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Šoporňa") || __StringEquals(G_VERSION, "Váhovce")) // "Hlohovec,Šoporňa"
        {
            G_KS_Dzn             = "02";
            P_PrevodNaDznKS      = "('02','31','21''20')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED", "AUTNEVYH" });
        }
        else if (__StringEquals(G_VERSION, "Rohožník"))
        {
            G_KS_Dzn             = "02";
            P_PrevodNaDznKS      = "('02','31','37')";
            P_aPrevodNaDznFormat = new __Array(new __Usual[] { "PES", "AUTPRED" });
        }

        ldzn = lpes = laup = laun = "";
        // The values travel in an array because OddelDznKS returns its results by writing back
        // into the passed array; they are read back below.
        __Usual[] aParams = new __Usual[] { ldzn, lpes, laup, laun };
        OddelDznKS(aParams);
        ldzn = (string)aParams[0];
        lpes = (string)aParams[1];
        laup = (string)aParams[2];
        laun = (string)aParams[3];
        return new __Usual(this);
    }

    /// <summary>
    /// Gets its input only from P_PrevodNaDznKS and G_Bratislava; the four parameters are outputs,
    /// Clipper by-reference style.
    /// </summary>
    [ClipperCallingConvention(new string[] { "ldzn", "lpes", "laup", "laun" })]
    public virtual __Usual OddelDznKS(params __Usual[] u)    // rozdeli P_PrevodNaDznKS na 2-4 kody
    {
        // Callers may pass fewer than four arguments; missing ones start as NIL and are simply not
        // written back.
        int nArgs = u == null ? 0 : u.Length;
        __Usual ldzn = nArgs < 1 ? __Usual._NIL : u[0];
        __Usual lpes = nArgs < 2 ? __Usual._NIL : u[1];
        __Usual laup = nArgs < 3 ? __Usual._NIL : u[2];
        __Usual laun = nArgs < 4 ? __Usual._NIL : u[3];
        string cKS;

        try
        {
            cKS               = "";
            // A fresh array on each call keeps repeated calls from piling up codes.
            P_aPrevodNaDznKS  = new __Array(new __Usual[0]);
            // Removing brackets, quotes and commas leaves the digits joined, e.g.
            // "('02','31','41','35')" becomes "02314135".
            cKS      = StrTran(P_PrevodNaDznKS, "(", "");
            cKS      = StrTran(cKS, ")", "");
            cKS      = StrTran(cKS, "'", "");
            cKS      = StrTran(cKS, ",", "");

            // In the Bratislava branch no code stands for ldzn, so it is set to the placeholder
            // "xx".
            if (G_Bratislava)   // v Bratislave su vstupujuce dzn MA,NO,BB; Ostatne 2
            {
                ldzn = "xx";
                if (__StringEquals(G_VERSION, "Ružinov"))
                {
                    // "133011330413303" gives lpes "13301", laup "13304", laun "13303".
                    lpes = SubStr(cKS, 1, 5);
                    laup = SubStr(cKS, 6, 5);
                    laun = SubStr(cKS, 11, 5);
                }
                else
                {
                    // Karlova Ves "313839" gives lpes "31", laup "38", laun "39"; a lone "31"
                    // gives laup and laun "xx".
                    lpes = SubStr(cKS, 1, 2);
                    if (Len(cKS) > 2)
                    {
                        laup = SubStr(cKS, 3, 2);
                    }
                    else
                    {
                        laup = "xx";
                    }
                    if (Len(cKS) > 4)
                    {
                        laun = SubStr(cKS, 5, 2);
                    }
                    else
                    {
                        laun = "xx";
                    }
                }
            }
            else
            {
                // Senec "02314135" has length 8: ldzn "02", lpes "31", laup "41", laun "35";
                // "0231" gives laup and laun "xx".
                ldzn = SubStr(cKS, 1, 2);
                lpes = SubStr(cKS, 3, 2);
                if (Len(cKS) > 4)
                {
                    laup = SubStr(cKS, 5, 2);
                }
                else
                {
                    laup = "xx";
                }

                if (Len(cKS) > 6)
                {
                    laun = SubStr(cKS, 7, 2);
                }
                else
                {
                    laun = "xx";
                }

                // A fifth code, in characters 9–10, replaces the first one as ldzn.
                if (Len(cKS) > 8)
                {
                    ldzn = SubStr(cKS, 9, 2);
                }
            }

            // Order in the array is ldzn, lpes, then laup and laun, each added only if it is not
            // empty.
            AAdd(P_aPrevodNaDznKS, ldzn);
            AAdd(P_aPrevodNaDznKS, lpes);
            if (!Empty(laup))
            {
                AAdd(P_aPrevodNaDznKS, laup);
            }
            if (!Empty(laun))
            {
                AAdd(P_aPrevodNaDznKS, laun);
            }
            // Both names point to the same array object, so later changes through either one show
            // in the other.
            aKS2012 = P_aPrevodNaDznKS;
            return new __Usual(this);
        }
        finally
        {
            // Runs on both the normal return and an exception, copying each result into the
            // caller's array position, nested so only the passed slots are touched.
            if (nArgs >= 1)
            {
                u[0] = ldzn;
                if (nArgs >= 2)
                {
                    u[1] = lpes;
                    if (nArgs >= 3)
                    {
                        u[2] = laup;
                        if (nArgs >= 4)
                        {
                            u[3] = laun;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares table rows for the first G_INDKS code and the current G_ROZDEL, reports the
    /// differences and, for the admin login, can run the transfer.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pks", "pkontrola" })]
    public virtual __Usual btnKOntrola_Prenos_E_skratka(params __Usual[] u)
    {
        string aa;
        string y, z;
        z = "";
        SQLSelect oRS;
        int nPocet = 0;
        int nRiadky;
        aa = AllTrim((string)G_INDKS[0]);
        // Single quotes are doubled because the code is pasted into the SQL text.
        string ksSql = (aa ?? "").Replace("'", "''");
        // Table names are "e_skratka" plus a year suffix; the subquery keeps only rodcis missing
        // from the G_ROK_LAST table.
        y = "select * from e_skratka" + G_ROK_PREDCH + " where ks='" + ksSql + "' and rozdel=" + AllTrim(Str(G_ROZDEL));
        y = y + " and rodcis not in (select rodcis from e_skratka" + G_ROK_LAST + " where ks='" + ksSql + "' and rozdel=" + AllTrim(Str(G_ROZDEL)) + ")";
        oRS = new SQLSelect(y, new __Usual(oSpojenie1)); oRS.Execute();
        // On a query error the info window is still hidden, P_ERROR is raised and false is
        // returned instead of the window.
        if (!(bool)ShowSelError_xide(false, false, new __Usual(oRS)))
        {
            ((VO.Window)oInfoOkno).Hide();
            P_ERROR = true;
            return false;
        }
        else
        {
            ((VO.Window)oInfoOkno).Hide();
            // BoF and EoF both true means no rows, so nPocet stays 0.
            if ((bool)((DataServer)oRS).BoF && (bool)((DataServer)oRS).EoF)
            {
                ((DataServer)oRS).Close();
            }
            else
            {
                z = z + "Rodcis existujúce v e_skratka" + G_ROK_PREDCH + " neexistujúce v e_skratka" + G_ROK_LAST + "\r\n";
                nPocet = nPocet + 1;
                nRiadky = 0;
                // nRiadky is checked after each row is appended, so the text lists at most 11
                // rows; the transfer itself is not limited by this.
                while (!(bool)((DataServer)oRS).EoF)
                {
                    z = z + Str(((DataServer)oRS).FIELDGET(ControlSymbols._rodcis)) + "  " + AllTrim((string)((DataServer)oRS).FIELDGET(ControlSymbols._ks)) + " " + AllTrim(Str(G_ROZDEL)) + "\r\n";
                    nRiadky = nRiadky + 1;
                    if (nRiadky > 10)
                    {
                        break;
                    }
                    ((DataServer)oRS).Skip();
                }
                ((DataServer)oRS).Close();
            }
            // nPocet only marks whether any differing row was found; it is 1 at most.
            if (nPocet == 0)
            {
                OZT("Kontrola E_Skratka v " + G_ROK_PREDCH + " a " + G_ROK_LAST, "Všetky záznamy sa rovnajú");
            }
            else
            {
                // The login is lowercased before comparing, and the transfer needs two separate
                // confirmations, each showing the listed rows.
                if (__StringEquals(Lower(SQL_KOD_LOGIN), "spravca"))
                {
                    if ((bool)OznamOtazka("Chceš prevod e_skratka z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?", z))
                    {
                        if ((bool)OznamOtazka("Chceš naozaj prevod e_skratka z " + G_ROK_PREDCH + " do " + G_ROK_LAST + " ?", z))
                        {
                            Prenos_E_skratka(aa, G_ROZDEL);
                            OZT("Prevod E_Skratka", "Koniec");
                        }
                    }
                }
                else
                {
                    // Other logins only see the list of differences; no transfer is offered.
                    OZT("Prevod e_skratka", z);
                }
            }
            return new __Usual(this);
        }
    }
}
