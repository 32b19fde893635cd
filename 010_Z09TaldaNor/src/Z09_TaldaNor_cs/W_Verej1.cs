/*
 * Runs a record window for a public-law register with payment slips, working on the browser's
 * server together with state shared in Globals. It steps back one record, saving pending edits
 * first, and rebuilds the browser caption with record position, filter and index. It opens
 * code-list editors chosen by the current format. It also recalculates instalments:
 * btnVytvorSplatkuVerej1 calls btnVytvorSplatku, then may rewrite the splatky row with one to
 * three instalments by SQL, committing or rolling back through the owner.
 */
using XSharp;
using Rt = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Globals = Global.Functions;
using Util = Utilities.Functions;

// Verejnopravna evidencia so zlozenkami
public partial class W_Verej1 : VO.DataWindow
{
    /// <summary>
    /// Passed to "show" by each editor button below.
    /// </summary>
    private const int FormModeless = 3;

    public virtual __Usual _Späť(params __Usual[] x)
    {
        // 23.09.2024	Ak je list prazdny, nie je co opustat
        if (__Usual.__InexactEquals(Rt.IVarGet(__Usual.ToObject(Rt.IVarGet(oAktBrowser, "server")), "RECCOUNT"), 1))
            return __Usual._NIL;

        Rt.Send(Globals.oHodinyOkno, "Info", "     <<", " ");
        if (BolaZmena)
        {
            // Saving before the skip writes the edits to the record being left, not to the
            // previous one.
            UpdVerej1();
            Rt.Send(this.Menu, "DisableItem", 14182);
        }

        Rt.Send(Rt.IVarGet(oAktBrowser, "server"), "skip", -1);
        Rt.Send(Globals.oHodinyOkno, "hide");
        // 020818	Úprava listu
        NaplnVerej1();
        this.StavRiadok(new __Usual(oAktBrowser));

        return __Usual._NIL;
    }

    public virtual __Usual StavRiadok(params __Usual[] x)
    {
        __Usual pointer = (x == null || x.Length < 1) ? __Usual._NIL : x[0];
        // With no argument or a NIL argument, the caption of this window is rewritten instead of a
        // browser's.
        object xBrowser = pointer == __Usual._NIL ? this : __Usual.ToObject(pointer); // 07.10.2024

        string caption = (string)Rt.IVarGet(xBrowser, "Caption");
        // At is 1-based, so for "Evid [2024] old" openPos is 6 and closePos is 11, and SubStr
        // keeps 6 characters, "[2024]".
        uint openPos = Core.At("[", caption);
        uint closePos = Core.At("]", caption);

        // At returns 0 when a bracket is missing; the caption is then left unchanged.
        if (openPos == 0 || closePos == 0) // 24.09.2024	vrat nulu, ak nenajde
        {
            Rt.Send(Globals.oShellOkno, "WarningMessage", "StavRiadok", Rt.IVarGet(xBrowser, "Caption") + "-caption nemá tvar [...]");
            return __Usual._NIL; // 24.09.2024
        }
        // Everything after "]" is dropped, so repeated calls do not pile up older status text.
        string cRozdel = (string)Rt.SubStr(Rt.IVarGet(xBrowser, "Caption"), openPos, closePos - openPos + 1);

        object server = __Usual.ToObject(Rt.IVarGet(xBrowser, "server"));
        // With RecNo 5 and RecCount 20 this gives "[2024]  Veta:5/20", followed by the filter and
        // index parts only when those globals are non-empty.
        cRozdel += "  Veta:" + Core.AllTrim(Rt.Str(Rt.IVarGet(server, "RecNo"), 6));
        cRozdel += "/";
        cRozdel += Core.AllTrim(Rt.Str(Rt.IVarGet(server, "RecCount"), 6));
        if (Rt.Len(Globals.UnicavoFilter) != 0)
        {
            // 14.09.2024
            cRozdel += " Filter:" + Globals.UnicavoFilter;
        }
        if (Rt.Len(Globals.SQL_BYORDER) != 0)
        {
            // 14.09.2024
            cRozdel += " Index:" + Globals.SQL_BYORDER;
        }

        Rt.IVarPut(xBrowser, "Caption", cRozdel);

        return __Usual._NIL;
    }

    public virtual __Usual btnEdit(params __Usual[] x)
    {
        // The editor is kept in Globals.oMainWindow, replacing any earlier reference.
        Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, Globals.G_KSYMBOL + "[Druh]");
        Rt.Send(Globals.oMainWindow, "show", FormModeless);
        return __Usual._NIL;
    }

    public virtual __Usual btnEdit1(params __Usual[] x)
    {
        // The first element of G_FORMAT_BEZ_ROK picks the street code list for the current format.
        if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "PARKOVANIE"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "PARK1[Ulica]");
        }
        else if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "VEREJ1"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "VE1_1[Ulica]");
        }
        else if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "VEREJ2"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "VE2_1[Ulica]");
        }
        else
        {
            Util.OZT((__Usual)"W_Verej1 Formát:" + Globals.G_FORMAT[0], "neexistujúci formát");
        }
        Rt.Send(Globals.oMainWindow, "show", FormModeless);
        return __Usual._NIL;
    }

    public virtual __Usual btnEdit2(params __Usual[] x)
    {
        // Same format choice as btnEdit1, but opening the issuer code lists.
        if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "PARKOVANIE"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "PARK2[Vydal]");
        }
        else if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "VEREJ1"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "VE1_2[Vydal]");
        }
        else if (__Usual.__InexactEquals(Globals.G_FORMAT_BEZ_ROK[0], "VEREJ2"))
        {
            Globals.oMainWindow = new CiselnikPnl(this, __Usual._NIL, __Usual._NIL, "VE2_2[Vydal]");
        }
        else
        {
            Util.OZT((__Usual)"W_Verej1 Formát:" + Globals.G_FORMAT[0], "neexistujúci formát");
        }
        Rt.Send(Globals.oMainWindow, "show", FormModeless);
        return __Usual._NIL;
    }

    public virtual __Usual btnVytvorSplatkuVerej1(params __Usual[] x)
    {
        string cSql, cDat2, cDat3;
        __Usual nCena1, nCena2;
        __Usual nCena3 = 0.0;
        int nPocet;
        // Stored globally before btnVytvorSplatku runs.
        Globals.G_RODCIS1 = (int)oDCrodcis1.Value;

        btnVytvorSplatku("Verej1");

        // Recalculation runs only when CheckBox2 on oEvidOkno is off and the start date falls
        // after 1 January of G_ROK.
        if (!(bool)Rt.IVarGet(Globals.oEvidOkno, "CheckBox2") && (__Date)oDCDATUMOD.Value > Rt.CToD("01.01." + Globals.G_ROK))
        {
            if ((__Date)oDCDATUMOD.Value < Rt.CToD("01.04." + Globals.G_ROK))
            {
                nPocet = 3;
                // A start before April gives three parts: half, a quarter, and the remainder, so
                // 100.00 becomes 50.00, 25.00 and 25.00.
                nCena1 = Rt.Round(TaxAmountEdit.Value / 2, 2);
                nCena2 = Rt.Round(TaxAmountEdit.Value / 4, 2);
                // Taking the remainder absorbs rounding, so the parts always add up to the full
                // amount.
                nCena3 = TaxAmountEdit.Value - nCena1 - nCena2;
                cDat2 = "15.07." + Globals.G_ROK;
                cDat3 = "15.10." + Globals.G_ROK;
            }
            else if ((__Date)oDCDATUMOD.Value >= Rt.CToD("01.04." + Globals.G_ROK) &&
                     (__Date)oDCDATUMOD.Value < Rt.CToD("01.07." + Globals.G_ROK))
            {
                nPocet = 2;
                // A start in April to June gives two parts: 10.00 becomes 6.67 and a remainder of
                // 3.33, the second due 15 October.
                nCena1 = Rt.Round(TaxAmountEdit.Value / 3 * 2, 2);
                nCena2 = TaxAmountEdit.Value - nCena1;
                cDat2 = "15.10." + Globals.G_ROK;
                cDat3 = "";
            }
            else if ((__Date)oDCDATUMOD.Value >= Rt.CToD("01.07." + Globals.G_ROK))
            {
                nPocet = 1;
                // In this case and the two-part case nCena3 keeps its initial 0.0, so spl3 is
                // written as 0.
                nCena1 = TaxAmountEdit.Value;
                nCena2 = 0.0;
                cDat2 = "";
                cDat3 = "";
            }
            else
            {
                Util.OZT(oDCDATUMOD.Value, "Nesprávny dátum od");
                return __Usual._NIL;
            }

            cSql = "update splatky set POCET='" + Core.AllTrim(Rt.Str(nPocet)) + "'";
            // Str may format with a decimal comma, and StrTran turns it into the dot the SQL
            // literal needs.
            cSql += ",spl1=" + Rt.StrTran(Core.AllTrim(Rt.Str(nCena1, 13, 2)), ",", ".");
            cSql += ",spl2=" + Rt.StrTran(Core.AllTrim(Rt.Str(nCena2, 13, 2)), ",", ".") + ",datspl2='" + cDat2 + "'";
            cSql += ",spl3=" + Rt.StrTran(Core.AllTrim(Rt.Str(nCena3, 13, 2)), ",", ".") + ",datspl3='" + cDat3 + "'";
            // The fourth instalment is always cleared.
            cSql += ",spl4=0, datspl4=''";
            // Limits the update to the year condition, the current rodcis and the G_KSPodmienka
            // condition.
            cSql += " where " + Globals.G_RokPodmienka;
            cSql += " and rodcis=" + Core.AllTrim(Rt.Str(oDCRODCIS.Value)) + " and " + Globals.G_KSPodmienka;

            // A failed statement rolls back the owner's transaction; success commits it.
            if (!(bool)Rt.Send(Globals.oShellOkno, "StmtExec", cSql))
            {
                Rt.Send(this.Owner, "Rollback");
                return __Usual._NIL;
            }
            else
            {
                Rt.Send(this.Owner, "Commit");
            }
        }

        return __Usual._NIL;
    }
}
