/*
 * Carries unpaid balances from the previous year into the nedopl table. Prevod_SPLATKY_NAJOM reads
 * rows from splatky that have a nonzero remaining balance for ks '45'. For each one it looks up
 * the payer in evidpopl, works out the next rodcis1 number, inserts one nedopl row and commits.
 * PrevodNedoplatkov first deletes the current year's carried rows that have a nonempty priezv. It
 * then runs transfer routines chosen by global settings and copies zvysok into nedopl and
 * povnedopl. Both methods end early with NIL on a database error.
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
using static Global.Functions;
using static Parametre.Functions;

public partial class ParamOkno : DialogWindow
{

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Prevod_SPLATKY_NAJOM(params __Usual[] args)
    {
        bool lOk;
        string cInsert;
        int nCnt, nCislo, nRodCis, nPov_RodCis;
        string priezvisko, cDate, cTime, Prav, cSplat, cZaciatokPrikazu;
        __Float fSplzvysok;
        SQLSelect oZostatky, oMaxRodCis;
        // The progress window is owned by the shell window and must be closed with EndDialog on
        // every exit path that uses it.
        ProgressOkno oProgress = new ProgressOkno(new __Usual((object)oShellOkno));
        oProgress.Show();
        cTime = (string)ZistiTimeStamp();
        // The first 12 characters of the timestamp are passed, together with the running counter,
        // to VytvorTmst, whose result becomes the first value of each insert.
        cDate = SubStr(cTime, 1, 12);
        nCnt = 0;

        // Selects only previous-year (G_ROK_OLD) rows with ks '45' and a nonzero remaining
        // balance, and excludes rodcis 99999.
        cInsert = "select rodcis,pov_rodcis,splzvysok from splatky ";
        cInsert += " where a_rok='" + G_ROK_OLD + "'";
        cInsert += " and ks='45'";
        cInsert += " and rodcis<>99999";
        cInsert += " and splzvysok<>0";
        oZostatky = new SQLSelect(cInsert, new __Usual((object)oSpojenie1));
        oZostatky.Execute();
        // If the select fails, a message is shown and the method returns before any insert is
        // made.
        if (!(bool)ShowSelError_xide(false, false, new __Usual((object)oZostatky)))
        {
            oZostatky = null;
            OZT("Prevod neuhradených splátok", "Chyba");
            return __Usual._NIL;
        }
        oProgress.NastavRange(oZostatky.RecCount, "Prevod zostatkov Dzn");
        while (!(bool)oZostatky.EoF)
        {
            nRodCis = (int)oZostatky.FIELDGET(ControlSymbols._rodcis);
            nPov_RodCis = (int)oZostatky.FIELDGET(ControlSymbols._pov_rodcis);

            fSplzvysok = (__Float)oZostatky.FIELDGET(ControlSymbols._splzvysok);
            // The amount is formatted with two decimals and any comma is swapped for a dot so it
            // is a valid SQL number, e.g. 12,50 becomes 12.50.
            cSplat = StrTran(AllTrim(Str(fSplzvysok, 14, 2)), ",", ".");

            // Name and prav are fetched with two separate lookups per row, keyed by rodcis.
            priezvisko = AllTrim((string)SelectValueString("evidpopl", "priezvisko", "rodcis=" + AllTrim(Str(nRodCis))));
            Prav = (string)SelectValueString("evidpopl", "prav", "rodcis=" + AllTrim(Str(nRodCis)));
            ++nCnt;
            // The progress bar is only refreshed every 20 rows.
            if (nCnt % 20 == 0)
            {
                oProgress.NastavPocet(nCnt);
            }
            cInsert = "select MaxRodcis=max(rodcis1) from dbo.nedopl where " + G_RokPodmienka + " and ";
            cInsert += G_KSPodmienka + " and rodcis=" + AllTrim(Str(nRodCis));
            oMaxRodCis = new SQLSelect(cInsert, new __Usual((object)oSpojenie1));
            oMaxRodCis.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual((object)oMaxRodCis)))
            {
                oProgress.EndDialog();
                oMaxRodCis = null;
                OZT("Zisťovanie max(rodcis1) nedoplatkov", "Chyba");
                return __Usual._NIL;
            }
            // nCislo is one past the largest existing rodcis1 for this rodcis under the year and
            // KS conditions, or 0 when there is none (NIL). For example, a max of 3 gives 4.
            nCislo = !__Usual.__InexactEquals(oMaxRodCis.FIELDGET(ControlSymbols._maxrodcis), __Usual._NIL)
                ? (int)(oMaxRodCis.FIELDGET(ControlSymbols._maxrodcis) + 1)
                : 0;
            oMaxRodCis.Close();

            cZaciatokPrikazu = (string)VytvorTmst(nCnt, cDate);

            // The insert lists values by position only, so their order must match the nedopl
            // column order; the amount appears in several columns.
            cInsert = "insert into nedopl values('";
            cInsert += cZaciatokPrikazu + "',";
            cInsert += AllTrim(Str(nRodCis)) + ",'NAJOM','45','";
            // Single quotes are doubled to keep the text inside the SQL literal, e.g. O'Neil
            // becomes O''Neil.
            cInsert += (Prav ?? "").Replace("'", "''") + "',";
            cInsert += cSplat + ",'";
            cInsert += G_ROK_OLD + "',";
            cInsert += "'Nedoplatok NÁJOM','";
            cInsert += G_ROK + "','";
            cInsert += (priezvisko ?? "").Replace("'", "''") + "',";
            cInsert += cSplat + ",";
            cInsert += AllTrim(Str(nCislo)) + ",";
            cInsert += cSplat + ",0,'01.01." + G_ROK + "',0,0,'','',";
            cInsert += AllTrim(Str(nRodCis)) + ",";
            cInsert += cSplat + ",'','',";
            // pov_rodcis values 11, 12 and 13 map to a text label; any other value stores an empty
            // string.
            if (nPov_RodCis == 11)
            {
                cInsert += "'Nájomné'";
            }
            else if (nPov_RodCis == 12)
            {
                cInsert += "'GO fond'";
            }
            else if (nPov_RodCis == 13)
            {
                cInsert += "'Vodné/stočné'";
            }
            else
            {
                cInsert += "''";
            }
            cInsert += ",'6',";
            cInsert += "0,0,0";
            cInsert += ",''";
            cInsert += ",0,0,0";
            cInsert += ",''";
            cInsert += ",0";
            cInsert += ")";

            // If the statement fails and the user declines to continue, everything uncommitted is
            // rolled back and the method stops. If the user agrees, execution falls through to
            // Commit.
            lOk = (bool)Send(new __Usual((object)oShellOkno), "StmtExec", cInsert);
            if (!lOk)
            {
                if (!(bool)OznamOtazka("Varovanie", "Chceš pokračovať?"))
                {
                    oProgress.EndDialog();
                    Send(new __Usual((object)oShellOkno), "Rollback");
                    return __Usual._NIL;
                }
            }
            Send(new __Usual((object)oShellOkno), "Commit");
            // The cursor advances only after the commit, so each row is committed on its own.
            oZostatky.Skip();
        }
        oProgress.EndDialog();
        oZostatky.Close();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual PrevodNedoplatkov(params __Usual[] args)
    {
        string v, w, cKS;

        v = DToC(GToDay) + Time();
        v = StrTran(v, ".", "");
        v = StrTran(v, ":", "");
        cKS = G_KSPodmienka;

        debugwrite(__Usual._NIL, "PREVOD_ROKU", "PrevodNedoplatkov()", "Nasleduje DELETE a PRENOS nedoplatkov");

        // In this mode only ks '02' rows are deleted, narrowed by typ for G_ROZDEL 2, 31, 23 or
        // 24. Any other G_ROZDEL value adds no typ filter.
        if (G_DANZNEHN)
        {
            w = "delete from nedopl where a_rok='" + G_ROK + "'  and len(priezv)>0 ";
            w += " and ks='02'";
            switch (G_ROZDEL)
            {
                case 2:
                    // dzn
                    w += " and typ='Daň z nehnuteľností'";
                    break;
                case 31:
                    // pes
                    w += " and typ='Pes'";
                    break;
                case 23:
                    // predajne
                    w += " and typ='Automaty predajné'";
                    break;
                case 24:
                    // nevyherne
                    w += " and typ='Automaty nevýherné'";
                    break;
            }
        }
        else
        {
            w = "delete from nedopl where a_rok='" + G_ROK + "'  and len(priezv)>0 ";
            w += " and " + G_KSPodmienka;
        }
        // A failed delete hides the info window, rolls back and returns NIL before any transfer
        // runs.
        if (!(bool)Send(new __Usual((object)oShellOkno), "StmtExec", w))
        {
            oInfoOkno.Hide();
            Send(new __Usual((object)oShellOkno), "Rollback");
            return __Usual._NIL;
        }
        // The delete is committed before the transfers, so they write into a table already cleared
        // of this year's carried rows.
        Send(new __Usual((object)oShellOkno), "Commit");

        if (G_DANZNEHN)
        {
            // The DZN balance transfer runs only when G_Telbetec is off and G_ROZDEL is 2.
            if (!G_Telbetec && G_ROZDEL == 2)
            {
                Prevod_SPLATKY_DZN();
            }
            if (G_ROZDEL == 31 || G_ROZDEL == 23 || G_ROZDEL == 24)
            {
                btn_PESAutomaty();
            }
            BTN_Nedopl();
            BTN_Pokuta();
            BTN_Urok();
            BTN_DovPredpis();
            BTN_Penale();
        }
        else
        {
            // At returns 0 when "old_dzn" is not in G_KODY_ROZNE. When it is present, only the
            // parameterless BTN_Nedopl runs.
            if (At("old_dzn", G_KODY_ROZNE) != 0)
            {
                BTN_Nedopl();
            }
            else
            {
                this.BTN_Popl(cKS);
                this.BTN_Nedopl(cKS);
                this.BTN_Pokuta(cKS);
                this.BTN_Urok(cKS);
                // Uses the Rallavia variant only when both the version and the first
                // G_FORMAT_BEZ_ROK entry match.
                if (__StringEquals(G_VERSION, "Petržalka") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ZMLUVYBP"))
                {
                    BTN_DovPredpis_Rallavia();
                }
                else
                {
                    this.BTN_DovPredpis(cKS);
                }
                this.BTN_Penale(cKS);
            }
        }
        BTN_Vymaz();

        // Order matters: nedopl takes zvysok first, so the next update copies that same value into
        // povnedopl.
        w = "update dbo.nedopl set nedopl = zvysok where " + G_RokPodmienka + " and " + G_KSPodmienka;
        if (!(bool)Send(new __Usual((object)oShellOkno), "StmtExec", w))
        {
            Send(new __Usual((object)oShellOkno), "Rollback");
            oInfoOkno.Hide();
            return __Usual._NIL;
        }
        w = "update dbo.nedopl set povnedopl=nedopl where " + G_RokPodmienka + " and " + G_KSPodmienka;
        if (!(bool)Send(new __Usual((object)oShellOkno), "StmtExec", w))
        {
            Send(new __Usual((object)oShellOkno), "Rollback");
            oInfoOkno.Hide();
            return __Usual._NIL;
        }

        // Clears datvyrub values that begin with a dot.
        w = "update dbo.nedopl set datvyrub='' where left(datvyrub,1)='.' and " + G_RokPodmienka + " and " + G_KSPodmienka;
        if (!(bool)Send(new __Usual((object)oShellOkno), "StmtExec", w))
        {
            Send(new __Usual((object)oShellOkno), "Rollback");
            oInfoOkno.Hide();
            return __Usual._NIL;
        }

        // One commit covers all three updates; a failure in any of them rolls back the others that
        // have not been committed yet.
        Send(new __Usual((object)oShellOkno), "Commit");
        oInfoOkno.Hide();
        Nastav_E_SKRATKA();
        // Only a full run returns true; every early exit returns NIL.
        return true;
    }
}
