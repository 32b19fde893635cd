/*
 * Writes the pdatprav1 date into the datspl1 column of the matching splatky rows. Arguments come
 * from a loose params array, and missing ones become NIL. When ptmst is given, rodcis, rodcis2 and
 * druhpredpisu are read from the doklady row with that tmst, and the method stops unless
 * druhpredpisu is "6". The matching rows are counted first, and the update runs only if there are
 * any. It is then allowed by G_VERSION, by the psplatka flag or by the user answering OznamOtazka,
 * and oShellOkno executes it and then commits or rolls back.
 */
using System;
using Usual = XSharp.__Usual;
using Date = XSharp.__Date;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
namespace Utilities
{
    public static partial class Functions
    {
    #region ZapisDatdorDoSplatky

    public static Usual ZapisDatdorDoSplatky(params Usual[] x)
    {
        Usual pRodcis;
        Usual pRodcis2;
        Usual pdatdor;
        Usual pdatprav1;
        Usual ptmst;
        Usual psplatka;
        string lcWhere;
        string lcDruhPred;
        string lcTmst;
        int lnPocetSplatok;
        bool llUpdate;
        string luUpdateDat;
        // A null array counts as zero arguments, so every parameter stays NIL.
        int lnPocetParam = x == null ? 0 : x.Length;
        pRodcis = lnPocetParam < 1 ? Usual._NIL : x[0];
        pRodcis2 = lnPocetParam < 2 ? Usual._NIL : x[1];
        pdatdor = lnPocetParam < 3 ? Usual._NIL : x[2];
        pdatprav1 = lnPocetParam < 4 ? Usual._NIL : x[3];
        ptmst = lnPocetParam < 5 ? Usual._NIL : x[4];
        psplatka = lnPocetParam < 6 ? Usual._NIL : x[5];
        try
        {
            lcWhere = "";
            lcDruhPred = "";
            // Defaulting NIL to false gives the Boolean cast of psplatka below a real value, and
            // it is written back to x[5] when that slot exists.
            if (Usual.__InexactEquals(psplatka, Usual._NIL))
            {
                psplatka = false;
            }
            if (!Usual.__InexactEquals(ptmst, Usual._NIL))
            {
                // Quotes are doubled so the value fits in a SQL literal; for example, A'B becomes
                // A''B.
                lcTmst = AsString(ptmst).Replace("'", "''");
                pRodcis = SelectValueNumeric("doklady", "rodcis", "tmst='" + lcTmst + "'");
                pRodcis2 = SelectValueNumeric("doklady", "rodcis2", "tmst='" + lcTmst + "'");
                lcDruhPred = (String)SelectValueString("doklady", "druhpredpisu", "tmst='" + lcTmst + "'");
                // Any other predpis type ends the method with no update, but the looked-up rodcis
                // values still reach the caller through the finally block.
                if (!__StringEquals(lcDruhPred, "6"))
                {
                    return Usual._NIL;
                }
            }
            // AllTrim strips the padding that Str adds around the number.
            lcWhere = "rodcis=" + AllTrim(Str(pRodcis));
            lcWhere += " and " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
            if (Global.Functions.G_DANZNEHN == true)
            {
                // With G_DANZNEHN set and pRodcis2 equal to 0, any pov_rodcis from 1 to 4 matches.
                // The update below repeats this filter so that it touches exactly the rows counted
                // here.
                if (Usual.__InexactEquals(pRodcis2, 0))
                {
                    lnPocetSplatok = (Int32)SelectPocet("splatky", lcWhere + " and pov_rodcis in (1,2,3,4)");
                }
                else
                {
                    lnPocetSplatok = (Int32)SelectPocet("splatky", lcWhere + " and pov_rodcis=" + AllTrim(Str(pRodcis2)));
                }
            }
            else
            {
                lnPocetSplatok = (Int32)SelectPocet("splatky", lcWhere + " and pov_rodcis=" + AllTrim(Str(pRodcis2)));
            }
            // With zero matching rows there is no prompt and no statement.
            if (lnPocetSplatok > 0)
            {
                llUpdate = false;
                // The checks run in order, so the version match or a true psplatka skips the
                // question to the user.
                if (__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
                {
                    llUpdate = true;
                }
                else if ((Boolean)psplatka)
                {
                    llUpdate = true;
                }
                else if ((Boolean)OznamOtazka("Zadaný dátum doručenia:" + DToC((Date)pdatdor), "Chceš zápis dátumu pravoplatnosti " + DToC((Date)pdatprav1) + " do 1. splátky ?"))
                {
                    llUpdate = true;
                }
                if (llUpdate)
                {
                    // A null date, or one whose DToC text is blank, is written as an empty string
                    // instead.
                    luUpdateDat = "update splatky set datspl1='"
                        + (!Usual.__InexactEquals(pdatprav1, Date.NullDate()) && !__StringEquals(DToC((Date)pdatprav1), "  .  .    ") ? DToC((Date)pdatprav1) : "") + "'";
                    luUpdateDat += " where " + lcWhere;
                    if (Global.Functions.G_DANZNEHN)
                    {
                        if (Usual.__InexactEquals(pRodcis2, 0))
                        {
                            luUpdateDat += " and pov_rodcis in (1,2,3,4)";
                        }
                        else
                        {
                            luUpdateDat += " and pov_rodcis=" + AllTrim(Str(pRodcis2));
                        }
                    }
                    else
                    {
                        luUpdateDat += " and pov_rodcis=" + AllTrim(Str(pRodcis2));
                    }
                    // When StmtExec fails, the transaction is rolled back and commit is skipped.
                    if (!(Boolean)Send(Global.Functions.oShellOkno, "StmtExec", luUpdateDat))
                    {
                        Send(Global.Functions.oShellOkno, "Rollback");
                        return Usual._NIL;
                    }
                    Send(Global.Functions.oShellOkno, "commit");
                }
            }
            return Usual._NIL;
        }
        finally
        {
            // Even after an early return or an exception, the values are copied back into the
            // caller's array, but only into slots the caller actually passed.
            if (lnPocetParam >= 1)
            {
                x[0] = pRodcis;
                if (lnPocetParam >= 2)
                {
                    x[1] = pRodcis2;
                    if (lnPocetParam >= 6)
                    {
                        x[5] = psplatka;
                    }
                }
            }
        }
    }
    #endregion
    }
}
