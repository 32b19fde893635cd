// The start chain of DANZNEH.exe that the X# compiler and the VO window editor made and the first commit lacks:
// Main (the entry point around Functions.Start), XApp (the VO App whose Start runs "DaP.Start()": globals, INI,
// shell, login and connections, SAMO/PARAMSAMO, access rights, start-time checks, message loop) and Module1
// (the init and exit procedures of the parts).
using System;
using XSharp;
using XSharp.Internal;
using VO;
using G = Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using F = PropertyTax.Exe.Functions;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        [STAThread]
        public static int Main(string[] args)
        {
            return Start();
        }
    }

    internal static class Module1
    {
        // the parts' init procedures (008 Utilities, 005 Poplatnik)
        internal static void RunInitProcedures()
        {
            global::Module1.RunInitProcs();
            Poplatnik.Module1.RunInitProcs();
        }

        // no part has an exit procedure
        internal static void RunExitProcedures()
        {
        }
    }
}

public class XApp : App
{
    // the version of this program (SpracujIni looks for ".xsharp", ReadSAMO puts the customer in front)
    public const string VERZIA = "2025.xsharp";

    [ClipperCallingConvention(new string[] { })]
    public override __Usual Start(params __Usual[] args)
    {
        G.GToDay = RT.Today();
        G.G_VERSION = VERZIA;
        G.G_PocetStartov = 0;
        do
        {
            // btnZrusCitanie (ParamOkno) lifts PARAMSAMO's blocking (G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU, which the next
            // ReadPARAMSAMO reads) and closes the shell: the program starts again, once; G_QueryClose alone ends it
            G.G_PocetStartov++;
            if (!Spusti())
            {
                break;
            }
            G.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU = false;
            Exec();
        }
        while (G.G_QueryClose && G.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU);
        return __Usual._NIL;
    }

    // DaP.Start() up to the message loop; FALSE when the start stops
    public virtual bool Spusti()
    {
        F.InitGlobalPub();
        F.InitGlobalSamo();
        F.InitGlobalEmail();

        // the shell with the methods 003 and 004 add to it (sent to oShellOkno late-bound)
        G.oShellOkno = new ShellOkno_external_class(this);
        G.oShellOkno.Show();
        F.NastavGlobal();
        G.oHodinyOkno = new HodinyOkno(G.oShellOkno);

        if (!(bool)Utilities.Functions.SpracujIni())
        {
            return false;
        }
        if (RT.Empty(G.G_ROK))
        {
            Utilities.Functions.NastavRok();
        }
        // this year and the one before (003 PZurnalOkno: cRokAkt = G_ROK_LAST, cRokPred = G_ROK_PREDCH)
        G.G_ROK_LAST = Core.AllTrim(RT.Str(RT.Year(G.GToDay)));
        G.G_ROK_PREDCH = Core.AllTrim(RT.Str(RT.Year(G.GToDay) - 1));
        G.SQL_KOD_LOGIN = G.SQL_KOD;

        G.oSpojenie = new SQLConnection();
        G.oSpojenie1 = new SQLConnection();
        if (!(bool)F.SQL_CONNECT_POPL())
        {
            return false;
        }
        // the OLE objects of vs2012lib that 002, 007 and 008 send to
        G.GOLEAutoObjectFenrevia = new __Usual((object)new vs2012lib.Fenrevia.Fenrevia());
        G.GOLEAutoObjectTrimel = new __Usual((object)vs2012lib.Trimel.Trimel.Instance);
        F.IbaPreThink();

        if (!(bool)EVIDPOPL.Functions.ReadSAMO())
        {
            return false;
        }
        if (!(bool)Parametre.Functions.ReadPARAMSAMO())
        {
            return false;
        }
        F.Read_Samoneur_Paramsam();
        if (!(bool)F.VyberPristup())
        {
            return false;
        }
        // the KODY row of the logged-in user, as VyberPristup reads it (002 ParamOkno, 007 read this condition)
        G.G_CCODE_podmienka = "kod='" + Core.Lower(Core.AllTrim(G.SQL_KOD)).Replace("'", "''") + "'";

        F.Nastav_G_OPBK_XXXX();
        F.Nastav_GVykazPovolenyRozdiel();
        F.NastavCaption();
        F.NastavGUhradyCezIdent();
        F.VybEnableTlaclib();
        F.OverDirTalmelor();
        F.OverDatumVS2012libDLL();

        F.DoplnStrukturuTabuliek(Utilities.Functions.SelectValueNumeric("samo", "alterpoc", "rok='" + G.G_ROK + "'"));
        F.ExternEvid();
        return true;
    }
}
