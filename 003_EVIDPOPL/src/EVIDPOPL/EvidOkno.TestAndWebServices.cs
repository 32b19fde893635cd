/*
 * Collects a reporting period and options from a dialog, then builds one plain-text report by
 * running several test routines in sequence, each adding its section to a shared string. The
 * global range G_DATUMOD/G_DATUMDO is set from the dialog before any routine runs.
 * VolajSReferenciou passes the growing text to each routine and reads back the changed value. The
 * finished report is written to a temporary file and opened. The three web service methods return
 * the window itself and do nothing else.
 */
using System;
using VO;
using XSharp;
using static Global.Functions;
using static EVIDPOPL.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public partial class EvidOkno : DataWindow
{
    /// <summary>
    /// Returns false and writes nothing when the dialog's E_NAVRAT flag is set; otherwise returns
    /// true after the report file is opened.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual TestStavovejZostavy(params __Usual[] x)
    {
        string cSuborMS;
        string cStr = "";
        bool lSaldK;
        bool lTest = false;
        // These defaults are set before the dialog appears; every path past the E_NAVRAT check
        // reassigns both.
        G_DATUMOD = RT.CToD("01.01.2012");
        G_DATUMDO = RT.Today();
        object OObjekt = new DialogPredmet(oShellOkno, "StavovaZostava");

        RT.Send(OObjekt, "NaplnBox", "");
        RT.Send(OObjekt, "Show");
        if ((bool)RT.IVarGet(OObjekt, "E_NAVRAT"))
        {
            return false;
        }
        else
        {
            if (RT.IVarGet(OObjekt, "E_DATUMOD") == __Date.NullDate())
            {
                // An empty start date falls back to the first day of G_ROK, built by appending the
                // year string to a fixed day-and-month prefix.
                G_DATUMOD = RT.CToD("01.01." + G_ROK);
            }
            else
            {
                G_DATUMOD = (__Date)RT.IVarGet(OObjekt, "E_DATUMOD");
            }
            if (RT.IVarGet(OObjekt, "E_DATUMDO") == __Date.NullDate())
            {
                G_DATUMDO = RT.Today();
            }
            else
            {
                G_DATUMDO = (__Date)RT.IVarGet(OObjekt, "E_DATUMDO");
            }
            // E_BEZDATUMU is checked after both dates are read, so it overrides any dates the user
            // entered.
            if ((bool)RT.IVarGet(OObjekt, "E_BEZDATUMU"))
            {
                G_DATUMOD = RT.CToD("01.01.2012");
                G_DATUMDO = RT.CToD("31.12.2012");
            }
            lSaldK = (bool)RT.IVarGet(OObjekt, "E_ZohladnenieDokladov");

            // lTest becomes true when E_BEZDATUMU is set, or when the user types this same end
            // date.
            if (G_DATUMDO == RT.CToD("31.12.2012"))
            {
                lTest = true;
            }

            cStr = "K dátumu:" + RT.DToC(G_DATUMDO) + "      Zohľadnenie dokladov:" + Core.LTOC(lSaldK) + "\r\n\r\n";

            cStr = cStr + "Saldo             Predpis   Nedoplatok       Pokuta  Dov.predpis       S.úrok         Úrok       Úhrady" + "\r\n";
            cStr = cStr + "=======================================================================================================" + "\r\n";

            if (lTest)
            {
                // The Dzn2013 variant is used only when G_ROK's numeric value is at least 2013 and
                // G_DANZNEHN is set.
                if (RT.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    AssessmentUtils.Functions.AktualizujVymerDzn2013();
                }
                else
                {
                    AssessmentUtils.Functions.AktualizujVymer();
                }
                cStr = VolajSReferenciou(a => TestVymer(a), cStr, "Výmer");
            }

            // Each report routine runs twice, once here and once after the separator. The passes
            // differ only in the second flag and the heading.
            cStr = VolajSReferenciou(a => TestSumarnaZostava(a), cStr, true, false, "Sumárna zostava - všetky", lSaldK);
            cStr = VolajSReferenciou(a => TestStavovaZostava(a), cStr, false, false, "Stavová zostava-všetky", lSaldK);
            cStr = cStr + "=======================================================================================================" + "\r\n";

            if (lTest)
            {
                // The assessment is re-read through the shell first, so the second assessment
                // section shows its state after the reports.
                RT.Send(oShellOkno, "AktCitajVymerAktualny");
                cStr = VolajSReferenciou(a => TestVymer(a), cStr, "Aktualizovaný výmer");
            }

            cStr = VolajSReferenciou(a => TestSumarnaZostava(a), cStr, true, true, "Sumárna zostava-iba nenulové", lSaldK);
            cStr = VolajSReferenciou(a => TestStavovaZostava(a), cStr, false, true, "Stavová zostava-iba nenulové", lSaldK);
            cStr = VolajSReferenciou(a => TestZostavaPohladavok(a), cStr, "Zostava pohľadávok");

            // The file name is fixed, so each run overwrites the previous report.
            cSuborMS = G_TEMP_TXT + "\\teststavovejzostavy.txt";
            Core.MemoWrit(cSuborMS, cStr);
            AssessmentUtils.Functions.FileOpen(cSuborMS);
            return true;
        }
    }

    /// <summary>
    /// Builds an array with the current text first, followed by the extra arguments; with two
    /// extras its length is 3. The text is wrapped with the by-reference flag so the routine can
    /// replace element 0. That element is returned as the new text.
    /// </summary>
    private static string VolajSReferenciou(Action<__Usual[]> funkcia, string cText, params __Usual[] aDalsie)
    {
        __Usual[] aParametre = new __Usual[aDalsie.Length + 1];
        aParametre[0] = new __Usual(cText, true);
        aDalsie.CopyTo(aParametre, 1);
        funkcia(aParametre);
        return (string)aParametre[0];
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual WebSluzbaIxrelia(params __Usual[] x)
    {
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual WebSluzbaFenrevia_Doklady(params __Usual[] x)
    {
        return this;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual WebSluzbaFenrevia_Evidpopl(params __Usual[] x)
    {
        return this;
    }
}
