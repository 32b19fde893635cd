/*
 * Button handlers for a data window that sends a printed document to ÚPVS, shows protocol logs,
 * builds a help text file and reopens earlier output. btnGeneruj1 is the main path. It reads
 * RODCIS from the owner window's server and looks up evidpopl values for it. It optionally
 * verifies an eDesk address, checks that the current tlaclib row may write documents, then opens
 * DialogPohladTalmelor and hands the dialog's choices to btntlac. Handlers exchange state through
 * Global.Functions fields such as G_RODCIS, G_PRIEZV, G_POHLAD, G_T_FORMULAR and G_PRE_HELP.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using System.Resources;
using RT = XSharp.RT;
using Functions = XSharp.Core.Functions;
using System.Runtime.CompilerServices;
using bTools.bBrowser;
using bTools.bServer;
using Global;
using TALMELOR;

public partial class TalmelorOkno : DataWindow
{
    /// <summary>
    /// Passes 3 to ZobrazOztWrite, where btnOk_Protokol passes 2, and returns the window itself.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnError_Protokol([CompilerGenerated] params __Usual[] x)
    {
        UtilityFunctions.Functions.ZobrazOztWrite(new __Usual[] { (__Usual)3 });
        return this;
    }

    /// <summary>
    /// Only shows a message through OZT; the working send handler is btnGeneruj1.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnGeneruj([CompilerGenerated] params __Usual[] x)
    {
        UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"TlačOkno - btnGeneruj", (__Usual)"Nie je zapojené" });
        return this;
    }

    /// <summary>
    /// Always returns NIL, whether it finishes, stops on a check, or fails. Any exception is
    /// written to the console and shown through OZT instead of propagating.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnGeneruj1([CompilerGenerated] params __Usual[] x)
    {
        string cJmenoAPriezvisko = "";
        string cEmail = "";
        string cPriezvisko = "";
        DialogPohladTalmelor oDlgPohlad;
        int nRodCis;
        bool ll1;
        try
        {
            vs2012lib.Konzola.WriteBeginningLine("TalmelorOkno.btnGeneruj1()");
            // RODCIS is read late-bound from the owner window's server and cast to int; a
            // non-numeric value makes the cast throw, and the catch block reports it.
            nRodCis = (int)RT.Functions.IVarGet(__Usual.ToObject(RT.Functions.IVarGet(this.OwnerWindow, "server")), "RODCIS");
            // cEmail actually holds the priezvisko column. Each lookup filter is built as
            // "rodcis=" plus the trimmed Str, so nRodCis 12345 gives "rodcis=12345".
            cEmail = Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)"evidpopl", (__Usual)"priezvisko", (__Usual)("rodcis=" + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis }))) }));
            // The address lookup and check run only when Check_OpakTalmelor is false; with it
            // true, cPriezvisko stays empty and the flow goes straight to logging.
            if (!(bool)Check_OpakTalmelor)
            {
                // For G_VERSION "Obsanor" or "Staré Mesto", cPriezvisko is taken from
                // datum_podania; every other version reads idgovis. Both read faxp into
                // cJmenoAPriezvisko.
                if (RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Obsanor") || RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
                {
                    cPriezvisko = Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)"evidpopl", (__Usual)"datum_podania", (__Usual)("rodcis=" + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis }))) }));
                    cJmenoAPriezvisko = Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)"evidpopl", (__Usual)"faxp", (__Usual)("rodcis=" + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis }))) }));
                }
                else
                {
                    cPriezvisko = Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)"evidpopl", (__Usual)"idgovis", (__Usual)("rodcis=" + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis }))) }));
                    cJmenoAPriezvisko = Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)"evidpopl", (__Usual)"faxp", (__Usual)("rodcis=" + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis }))) }));
                }
                // A false result from OverenieAdresyEDESK ends the handler before anything is
                // logged or any dialog opens.
                ll1 = !((bool)TALMELOR.Functions.OverenieAdresyEDESK(new __Usual[] { (__Usual)cPriezvisko, (__Usual)cJmenoAPriezvisko, (__Usual)Check_OpakTalmelor }));

                if (ll1)
                {
                    return __Usual._NIL;
                }
            }
            // The log entry is written before the T_DOKLAD check, so it exists even when sending
            // is then blocked.
            UtilityFunctions.Functions.OztWrite(new __Usual[] { (__Usual)1, (__Usual)"OZT_TLAČ", (__Usual)Check_OpakTalmelor, (__Usual)"tlač cez ÚPVS (btnGeneruj1)", __Usual._NIL, __Usual._NIL, (__Usual)true });
            // T_DOKLAD is compared inexactly with the text ".F."; a match stops the send with a
            // warning.
            if (__Usual.__InexactEquals(RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_DOKLAD"), ".F."))
            {
                UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"Upozornenie", (__Usual)"Dokument nemá povolenie na zápis do dokladov, zaslanie do Úpvs je blokované" });
                return __Usual._NIL;
            }
            // G_T_FORMULAR and zapdodokl are set before the dialog opens and stay set even if a
            // later check returns early.
            Global.Functions.G_T_FORMULAR = Functions.AllTrim((string)RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_FORMULAR"));
            this.zapdodokl = (__Usual)true;
            oDlgPohlad = new DialogPohladTalmelor(new __Usual[] { (__Usual)Global.Functions.oShellOkno, (__Usual)Check_OpakTalmelor });
            // The caption gets "   12345/" plus cPriezvisko appended; in the Check_OpakTalmelor
            // path that suffix ends right after the slash.
            RT.Functions.IVarPut(oDlgPohlad, "Caption", RT.Functions.IVarGet(oDlgPohlad, "Caption") + (__Usual)("   " + Functions.AllTrim(RT.Functions.Str(new __Usual[] { (__Usual)nRodCis })) + "/" + cPriezvisko));
            // E_CHK, P_RETURN and the other dialog values are read right after show returns.
            RT.Functions.__InternalSend((__Usual)oDlgPohlad, "show", new __Usual[0]);
            // A form selection containing "fd" without "vr" is rejected, so an E_CHK of "fd" stops
            // here while "fd,vr" passes.
            if ((Functions.At("fd", (string)RT.Functions.IVarGet(oDlgPohlad, "E_CHK")) > 0) && (Functions.At("vr", (string)RT.Functions.IVarGet(oDlgPohlad, "E_CHK")) == 0))
            {
                UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"Upozornenie", (__Usual)"Všeobecné podanie s fikciou doručenia vyžaduje zadanie Do vlastných rúk" });
                return __Usual._NIL;
            }
            // The globals are set only after all checks pass; G_PRIEZV receives the priezvisko
            // value held in cEmail.
            Global.Functions.G_RODCIS = nRodCis;
            Global.Functions.G_PRIEZV = cEmail;
            UtilityFunctions.Functions.debugwrite(new __Usual[] { (__Usual)1, (__Usual)"DEBUG_TLAČ", (__Usual)"btnGeneruj1 t.j. tlačítko ÚPVS", RT.Functions.IVarGet(oDlgPohlad, "P_RETURN") + (__Usual)"  výstupný formulár=" + RT.Functions.IVarGet(oDlgPohlad, "E_CHK") });
            // Three P_RETURN values lead to btntlac, all with the same three dialog values and
            // true in fourth position; any other value returns without printing.
            if (__Usual.__InexactEquals(RT.Functions.IVarGet(oDlgPohlad, "P_RETURN"), "UPVS_TALMELOR"))
            {
                Global.Functions.G_POHLAD = false;
                this.btntlac(new __Usual[] { (__Usual)false, (__Usual)false, (__Usual)false, (__Usual)true, (__Usual)"UPVS_TALMELOR", RT.Functions.IVarGet(oDlgPohlad, "E_CHK"), RT.Functions.IVarGet(oDlgPohlad, "E_ODOSLANIE_DO_UPVS"), RT.Functions.IVarGet(oDlgPohlad, "E_TYP_SCHVALOVACIEHO_PROCESU") });
            }
            else
            {
                // Only this branch sets G_POHLAD to true.
                if (__Usual.__InexactEquals(RT.Functions.IVarGet(oDlgPohlad, "P_RETURN"), "UPVS_POHLAD"))
                {
                    Global.Functions.G_POHLAD = true;
                    if ((bool)Check_OpakTalmelor)
                    {
                        // tu pozor cez .F. musim odosielat do UPVS postu!
                        this.btntlac(new __Usual[] { (__Usual)false, (__Usual)false, (__Usual)false, (__Usual)true, (__Usual)"UPVS_POHLAD", RT.Functions.IVarGet(oDlgPohlad, "E_CHK"), RT.Functions.IVarGet(oDlgPohlad, "E_ODOSLANIE_DO_UPVS"), RT.Functions.IVarGet(oDlgPohlad, "E_TYP_SCHVALOVACIEHO_PROCESU") });
                    }
                    else
                    {
                        // Without Check_OpakTalmelor the second argument is true, the one
                        // difference from the call above.
                        this.btntlac(new __Usual[] { (__Usual)false, (__Usual)true, (__Usual)false, (__Usual)true, (__Usual)"UPVS_POHLAD", RT.Functions.IVarGet(oDlgPohlad, "E_CHK"), RT.Functions.IVarGet(oDlgPohlad, "E_ODOSLANIE_DO_UPVS"), RT.Functions.IVarGet(oDlgPohlad, "E_TYP_SCHVALOVACIEHO_PROCESU") });
                    }
                }
                else
                {
                    // Last accepted choice; it sets G_POHLAD false like the first branch.
                    if (__Usual.__InexactEquals(RT.Functions.IVarGet(oDlgPohlad, "P_RETURN"), "UPVS_IBA_REGISTRATURA"))
                    {
                        Global.Functions.G_POHLAD = false;
                        this.btntlac(new __Usual[] { (__Usual)false, (__Usual)false, (__Usual)false, (__Usual)true, (__Usual)"UPVS_IBA_REGISTRATURA", RT.Functions.IVarGet(oDlgPohlad, "E_CHK"), RT.Functions.IVarGet(oDlgPohlad, "E_ODOSLANIE_DO_UPVS"), RT.Functions.IVarGet(oDlgPohlad, "E_TYP_SCHVALOVACIEHO_PROCESU") });
                    }
                    else
                    {
                        return __Usual._NIL;
                    }
                }
            }
        }
        catch (System.Exception oException)
        {
            // The message is both written to the console and shown to the user.
            vs2012lib.Konzola.WriteLine("TalmelorOkno.btnGeneruj1()", oException.Message, (object[])null);
            UtilityFunctions.Functions.OZT(new __Usual[] { (__Usual)"Chyba", (__Usual)oException.Message });
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Matching T_VZOR keywords open a fixed RTF help. Otherwise it assembles a text report from
    /// global settings and, when prepared, a tlaclib listing, and opens it as a file.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnHelp([CompilerGenerated] params __Usual[] x)
    {
        string cHelpFileName = "";
        string cHelpText = "";
        string cT_Vzor = "";
        string cT_Format = "";
        __Array aPopis;
        __Array aRiad;
        __Array aFormular;
        __Array aDruhDokl;
        __Array aDoklad;
        string e_tlacstr;
        int nI;
        cHelpFileName = "";
        cT_Vzor = Functions.AllTrim((string)RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_VZOR"));
        cT_Format = Functions.AllTrim((string)RT.Functions.IVarGet(__Usual.ToObject(this.oSFSub_Form3.Server), "T_FORMAT"));

        /************** POHLADAVKY ZOSTATKY ***********/
        if (Functions.At("pohladavky", Functions.Lower(cT_Vzor)) > 0 || Functions.At("zostatky", Functions.Lower(cT_Vzor)) > 0 || Functions.At("stavova", Functions.Lower(cT_Vzor)) > 0)
        {
            // The match is case-insensitive through Lower, so a T_VZOR such as "Zostatky_2024"
            // opens this help and returns.
            cHelpFileName = "rtfHelp_PohladavkyZostatky.rtf";
            UtilityFunctions.Functions.btnHelp(new __Usual[] { (__Usual)cHelpFileName });
            return this;
        }
        /************** POHLADAVKY ZOSTATKY ***********/

        /************** MANUALNE PRIAME ZAPISY ***********/
        cHelpText = cHelpText + "   DMScezSQL=" + ((Global.Functions.GDMSCezSQL) ? "Áno" : "Nie") + "\r\n";
        // Picks one of three labels. No direct write with SQL on and a DMS set gives
        // RunWordSQL_IbaDMS. A direct write with SQL on and G_POSTA gives the Posta label.
        // Everything else gives RunWord.
        if (RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty) && Global.Functions.G_Talmelor_cez_SQL && !RT.Functions.Empty(Global.Functions.G_TalmelorDMS))
        {
            cHelpText = cHelpText + " RunWordSQL_IbaDMS - Priamy zápis=" + Global.Functions.GPriamyZapisDoPosty + "  TalmelorCezSQL=" + ((Global.Functions.G_Talmelor_cez_SQL) ? "ano" : "nie") + " TalmelorDMS=" + Global.Functions.G_TalmelorDMS;
        }
        else
        {
            if (!RT.Functions.Empty(Global.Functions.GPriamyZapisDoPosty) && Global.Functions.G_Talmelor_cez_SQL && Global.Functions.G_POSTA)
            {
                cHelpText = cHelpText + " RunWordSQL_Posta -   Priamy zápis=" + Global.Functions.GPriamyZapisDoPosty + "  TalmelorCezSQL=" + ((Global.Functions.G_Talmelor_cez_SQL) ? "ano" : "nie") + " TalmelorDMS=" + Global.Functions.G_TalmelorDMS;
                cHelpText = cHelpText + " databáza_pošta=" + Global.Functions.G_POSTA_DATABAZA + "   Kód pošty=" + Global.Functions.G_KOD_POSTA;
                if (!RT.Functions.Empty(Global.Functions.G_POSTA_DENNIK))
                {
                    cHelpText = cHelpText + " POŠTA PARAMSAM-CESTA_DMS_DOKUMENT=";
                    // For Obsanor the paramsam lookup is skipped, but the label before it is still
                    // appended.
                    if (!RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Obsanor"))
                    {
                        cHelpText = cHelpText + Functions.AllTrim((string)UtilityFunctions.Functions.SelectValueString(new __Usual[] { (__Usual)(Global.Functions.G_POSTA_DATABAZA + ".dbo.paramsam"), (__Usual)"hodnota", (__Usual)"kod='CESTA_DMS_DOKUMENT'" }));
                    }
                }
            }
            else
            {
                cHelpText = cHelpText + "RunWord - TalmelorCezSQL=" + ((Global.Functions.G_Talmelor_cez_SQL) ? "ano" : "nie");
            }
        }
        cHelpText = cHelpText + "\r\n";
        /************** MANUALNE PRIAME ZAPISY ***********/

        /************** TLACLIB ***********/
        cHelpText = cHelpText + "Aktuálny zoznam tlaclib\r\n";
        // The tlaclib listing appears only when G_THINK is set and G_PRE_HELP holds a query.
        if (Global.Functions.G_THINK && !RT.Functions.Empty(Global.Functions.G_PRE_HELP))
        {
            // Takes the text after "where": At is 1-based, so +6 skips the five letters and the
            // following space, turning "select * from tlaclib where druhdokl=1" into "druhdokl=1".
            e_tlacstr = RT.Functions.SubStr(new __Usual[] { (__Usual)Global.Functions.G_PRE_HELP, (__Usual)(Functions.At("where", Global.Functions.G_PRE_HELP) + 6) });
            // Five separate selects use the same condition, and rows are matched by index across
            // the arrays; the loop length comes from aPopis alone.
            aPopis = (__Array)UtilityFunctions.Functions.SelectPole(new __Usual[] { (__Usual)"tlaclib", (__Usual)"t_popis", (__Usual)e_tlacstr });
            aRiad = (__Array)UtilityFunctions.Functions.SelectPole(new __Usual[] { (__Usual)"tlaclib", (__Usual)"t_riad", (__Usual)e_tlacstr });
            aFormular = (__Array)UtilityFunctions.Functions.SelectPole(new __Usual[] { (__Usual)"tlaclib", (__Usual)"t_formular", (__Usual)e_tlacstr });
            aDruhDokl = (__Array)UtilityFunctions.Functions.SelectPole(new __Usual[] { (__Usual)"tlaclib", (__Usual)"druhdokl", (__Usual)e_tlacstr });
            aDoklad = (__Array)UtilityFunctions.Functions.SelectPole(new __Usual[] { (__Usual)"tlaclib", (__Usual)"t_doklad", (__Usual)e_tlacstr });
            for (nI = 1; nI <= RT.Functions.Len((__Usual)aPopis); nI++)
            {
                // Each line is the trimmed t_riad, then " A " when t_doklad is ".T.", then the
                // first 15 characters of t_formular, or of druhdokl when t_formular is empty, then
                // the popis. nI counts from 1, so items are read at nI-1.
                cHelpText = cHelpText + Functions.AllTrim((string)aRiad[nI - 1]) + ((__Usual.__InexactEquals(aDoklad[nI - 1], ".T.")) ? " A " : "   ") + ((!RT.Functions.Empty(aFormular[nI - 1])) ? Functions.Left((string)aFormular[nI - 1], 15) : Functions.Left((string)aDruhDokl[nI - 1], 15)) + " " + Functions.AllTrim((string)aPopis[nI - 1]) + "\r\n";
            }
            // Clearing G_PRE_HELP means the listing shows once until something sets the query
            // again.
            Global.Functions.G_PRE_HELP = "";
        }
        /************** TLACLIB ***********/

        /************** HELP ***********/
        if (RT.Functions.Empty(cHelpText))
        {
            return this;
        }
        // Overwrites help.txt in the G_TEMP_TXT folder and then opens it.
        Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\help.txt", cHelpText);
        UtilityFunctions.Functions.FileOpen(Global.Functions.G_TEMP_TXT + "\\help.txt");
        return this;
        /************** HELP ***********/
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOk_Protokol([CompilerGenerated] params __Usual[] x)
    {
        UtilityFunctions.Functions.ZobrazOztWrite(new __Usual[] { (__Usual)2 });
        return this;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOpakPoslednejTlace([CompilerGenerated] params __Usual[] x)
    {
        // Reopens the fixed _talmelor.doc in G_TEMP_TALMELOR with the configured
        // G_TalmelorProgram.
        TALMELOR.Functions.RunWord(new __Usual[] { (__Usual)Global.Functions.G_TalmelorProgram, (__Usual)(Global.Functions.G_TEMP_TALMELOR + "\\_talmelor.doc") });
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnOpakPoslednejZostavy([CompilerGenerated] params __Usual[] x)
    {
        // Does nothing when no last report path is stored.
        if (RT.Functions.Empty(Global.Functions.GPoslednaZostava))
        {
            return __Usual._NIL;
        }
        UtilityFunctions.Functions.FileOpen(Global.Functions.GPoslednaZostava);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "pEmail" })]
    public virtual __Usual btnpohlad([CompilerGenerated] params __Usual[] x)
    {
        // pEmail is the first argument or NIL, and it is forwarded to btntlac with true as the
        // second argument.
        __Usual pEmail = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
        this.btntlac(new __Usual[] { pEmail, (__Usual)true });
        return __Usual._NIL;
    }
}
