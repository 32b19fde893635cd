/*
 * Reads per-rodcis totals from the previous year's tables and carries them into the current year.
 * One method gathers nonzero sums of p_dan from P_FILE_OLD into two parallel arrays for the
 * caller. The other turns nonzero splzvysok sums from splatky into one nedopl row each. Both show
 * a ProgressOkno over oShellOkno and run SQLSelect on oSpojenie1. They check each query with
 * ShowSelError_xide, and on failure close the dialog, show an OZT message and stop. The second
 * method writes through oShellOkno's StmtExec and commits after every row.
 */
using XSharp;
#pragma warning disable 1591
#pragma warning disable IDE1006

public partial class ParamOkno : VO.DialogWindow
{
    /// <summary>
    /// Fills aPredpis and aRodcis in step, in rodcis order, so index k in both arrays belongs to
    /// the same rodcis. Returns aPredpis, or a null array if the query fails.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "aPredpis", "aRodcis" })]
    public virtual __Usual Prevod_predpis_jedalne(params __Usual[] u)
    {
        // Missing arguments count as NIL. The arrays are built either way, but only the arguments
        // actually passed get written back.
        int nArgs = u == null ? 0 : u.Length;
        __Usual aPredpis = nArgs < 1 ? __Usual._NIL : u[0];
        __Usual aRodcis = nArgs < 2 ? __Usual._NIL : u[1];
        int i = 0;
        int lnRodcis;
        __Float lnPred;
        string lcSpl;
        VO.SQLSelect oDA;
        ProgressOkno oSp;
        try
        {
            lcSpl = "";
            oSp = new ProgressOkno(new __Usual((object)Global.Functions.oShellOkno));
            oSp.Show();
            // Both parameters are replaced by fresh empty arrays, so anything the caller passed in
            // is discarded.
            aPredpis = new __Array(new __Usual[0]);
            aRodcis = new __Array(new __Usual[0]);
            lcSpl = "select rodcis,sum(p_dan) as predpis from " + P_FILE_OLD;
            lcSpl += " group by rodcis having sum(p_dan)<>0";
            lcSpl += " order by rodcis";
            oDA = new VO.SQLSelect(lcSpl, new __Usual((object)Global.Functions.oSpojenie1));
            oDA.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual((object)oDA)))
            {
                oSp.EndDialog();
                oDA = null;
                UTILDZN.Functions.OZT("Prevod nezaplatených poplatkov", "Chyba");
                return (__Array)null;
            }
            i = 0;
            // The range is the row count, and the label appends the first element of
            // G_FORMAT_BEZ_ROK.
            oSp.NastavRange(oDA.RecCount, (__Usual)"Prevod predpisu Jedálne " + Global.Functions.G_FORMAT_BEZ_ROK[0]);
            while (!(bool)oDA.EoF)
            {
                lnPred = (__Float)oDA.FIELDGET(ControlSymbols._predpis);
                lnRodcis = (int)oDA.FIELDGET(ControlSymbols._rodcis);
                XSharp.RT.Functions.AAdd((__Array)aPredpis, lnPred);
                XSharp.RT.Functions.AAdd((__Array)aRodcis, lnRodcis);
                ++i;
                oSp.NastavPocet(i);

                oDA.Skip();
            }
            oDA.Close();
            oSp.EndDialog();
            return aPredpis;
        }
        finally
        {
            // This runs on every exit, including the error return, so the caller's by-reference
            // arguments receive the arrays as they stand then. After a failed query those are
            // still the two empty arrays.
            if (nArgs >= 1)
            {
                u[0] = aPredpis;
                if (nArgs >= 2)
                {
                    u[1] = aRodcis;
                }
            }
        }
    }

    /// <summary>
    /// For each qualifying rodcis, splits the splzvysok total into three parts, inserts one nedopl
    /// record and commits. Returns NIL in every case, and failures surface only as messages.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Prevod_SPLATKY_DZN(params __Usual[] u)
    {
        int i;
        __Float lnUhr;
        __Float lnZapl;
        string lcSpl = "";
        int lnRodcis;
        string lcPriezv = "";
        string lcPrav = "";
        string lcSplatka = "";
        __Float lnABYT;
        __Float lnPOZ;
        __Float lnSTAV;
        __Float lnNeuhr;
        __Float lnSPL;
        __Float lnBSP;
        string lcData = "";
        string lcDatumLast = "";
        int lnMaxrodcis;
        ProgressOkno oSp;
        VO.SQLSelect oDAnedo;
        VO.SQLSelect oDza;
        string lcEv_cislop = "";
        bool lnResult;
        oSp = new ProgressOkno(new __Usual((object)Global.Functions.oShellOkno));
        oSp.Show();
        lcDatumLast = (string)UTILDZN.Functions.ZistiTimeStamp();
        // All rows share these first 12 characters of the timestamp. VytvorTmst combines them with
        // the counter i to build each ev_cislop.
        lcData = XSharp.RT.Functions.SubStr(lcDatumLast, 1, 12);
        i = 0;
        lcSpl = "select rodcis,sum(splzvysok) as splzvysok,sum(sumabyty) as sumabyty,sum(sumastavby) as sumastavby";
        lcSpl += ",sum(sumapozemky) as sumapozemky,sum(sumabsp) as sumabsp from splatky ";
        lcSpl += " where a_rok='" + Global.Functions.G_ROK_OLD + "'";
        lcSpl += " and ks='02'";
        lcSpl += " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
        lcSpl += " and rodcis<>99999";
        lcSpl += " group by rodcis";
        lcSpl += " having sum(splzvysok)<>0";
        oDAnedo = new VO.SQLSelect(lcSpl, new __Usual((object)Global.Functions.oSpojenie1));
        oDAnedo.Execute();
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual((object)oDAnedo)))
        {
            oSp.EndDialog();
            oDAnedo = null;
            UTILDZN.Functions.OZT("Prevod neuhradených splátok", "Chyba");
            return __Usual._NIL;
        }

        oSp.NastavRange(oDAnedo.RecCount, "Prevod zostatkov Dzn");
        while (!(bool)oDAnedo.EoF)
        {
            lnRodcis = (int)oDAnedo.FIELDGET(ControlSymbols._rodcis);
            lnABYT = (__Float)oDAnedo.FIELDGET(ControlSymbols._sumabyty);
            lnSTAV = (__Float)oDAnedo.FIELDGET(ControlSymbols._sumastavby);
            lnPOZ = (__Float)oDAnedo.FIELDGET(ControlSymbols._sumapozemky);
            lnSPL = (__Float)oDAnedo.FIELDGET(ControlSymbols._splzvysok);
            // Str can produce a comma as the decimal separator, so it is replaced with a dot for
            // the SQL literal.
            lcSplatka = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnSPL, 14, 2));
            lcSplatka = XSharp.RT.Functions.StrTran(lcSplatka, ",", ".");
            lnBSP = (__Float)oDAnedo.FIELDGET(ControlSymbols._sumabsp);
            // By default the byty, stavby and pozemky sums become lnUhr, lnZapl and lnNeuhr. When
            // sumabsp is zero, the whole splzvysok goes to lnNeuhr instead.
            lnUhr = lnABYT;
            lnZapl = lnSTAV;
            lnNeuhr = lnPOZ;
            if (lnBSP == (__Float)0)
            {
                lnNeuhr = lnSPL;
            }
            lcPriezv = XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("evidpopl", "priezvisko", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis))));
            lcPrav = (string)UTILDZN.Functions.SelectValueString("evidpopl", "prav", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)));

            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && lnBSP != (__Float)0)
            {
                // From G_ROK 2013 on, parts that do not add up to splzvysok are scaled by
                // splzvysok/sumabsp. lnNeuhr takes the remainder, so the three parts sum exactly
                // to splzvysok despite rounding. Example: spl 50, bsp 100, byty 60, stavby 30,
                // pozemky 10 gives 30, 15 and 5.
                if (lnABYT + lnSTAV + lnPOZ != lnSPL)
                {
                    lnUhr = (__Float)XSharp.RT.Functions.Round(lnSPL / lnBSP * lnABYT, 2);
                    lnZapl = (__Float)XSharp.RT.Functions.Round(lnSPL / lnBSP * lnSTAV, 2);
                    lnNeuhr = lnSPL - lnZapl - lnUhr;
                }
            }
            ++i;
            // The dialog is refreshed only on every 20th row, so the last partial batch is never
            // shown before EndDialog.
            if (i % 20 == 0)
            {
                oSp.NastavPocet(i);
            }

            lcSpl = "select MaxRodcis=max(rodcis1) from dbo.nedopl where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis));
            oDza = new VO.SQLSelect(lcSpl, new __Usual((object)Global.Functions.oSpojenie1));
            oDza.Execute();
            if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, new __Usual((object)oDza)))
            {
                oSp.EndDialog();
                oDza = null;
                UTILDZN.Functions.OZT("Zisťovanie max(rodcis1) nedoplatkov", "Chyba");
                return __Usual._NIL;
            }
            // The next rodcis1 is one above the current maximum for this rodcis under the year and
            // KS conditions, so max 7 gives 8. When no row matches, MAX returns NULL and the value
            // is 0.
            lnMaxrodcis = (int)(!__Usual.__InexactEquals(oDza.FIELDGET(ControlSymbols._maxrodcis), __Usual._NIL) ? oDza.FIELDGET(ControlSymbols._maxrodcis) + 1 : (__Usual)0);
            oDza.Close();
            lcEv_cislop = (string)Parametre.Functions.VytvorTmst(i, lcData);
            lcSpl = "insert into nedopl values('" + lcEv_cislop + "',";
            // Single quotes in prav and priezvisko are doubled so they stay inside their SQL
            // literals.
            lcSpl += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) + ",'DzN','02','" + lcPrav?.Replace("'", "''") + "'," + lcSplatka + ",'" + Global.Functions.G_ROK_OLD + "',";
            lcSpl += "'Nedoplatok dane','" + Global.Functions.G_ROK + "','" + lcPriezv?.Replace("'", "''") + "'," + lcSplatka + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnMaxrodcis)) + ",";
            lcSpl += lcSplatka + ",0,'01.01." + Global.Functions.G_ROK + "',0,0,'',''," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnRodcis)) + "," + lcSplatka + ",'','','Daň z nehnuteľností'";
            lcSpl += ",'6'," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnUhr, 14, 2)), ",", ".") + "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnZapl, 14, 2)), ",", ".");
            lcSpl += "," + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lnNeuhr, 14, 2)), ",", ".") + ",''";
            lcSpl += ",0,0,0";
            lcSpl += ",''";
            lcSpl += ",0";
            lcSpl += ")";
            // If the insert fails, the user decides. Answering no rolls back and ends the run.
            // Answering yes continues, and the commit below then runs for this row too.
            lnResult = (bool)XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "StmtExec", lcSpl);
            if (!lnResult)
            {
                if (!(bool)UTILDZN.Functions.OznamOtazka("Varovanie", "Chceš pokračovať?"))
                {
                    oSp.EndDialog();
                    XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Rollback");
                    return __Usual._NIL;
                }
            }
            // Each row is committed on its own, so the Rollback above only undoes work since the
            // previous commit.
            XSharp.RT.Functions.Send(new __Usual((object)Global.Functions.oShellOkno), "Commit");
            oDAnedo.Skip();
        }

        oSp.EndDialog();
        oDAnedo.Close();
        return __Usual._NIL;
    }
}
