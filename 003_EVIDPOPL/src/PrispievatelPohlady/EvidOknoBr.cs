/*
 * Loads the fee documents of one payer, picked by the sRodcis argument, into the
 * auDatabBrowserDoklady array behind the documents browser, with the SQL filter chosen by
 * G_VERSION and G_FORMAT_BEZ_ROK. Depending on how many rows come back, it adds a placeholder row,
 * a single document row, or a total row followed by every document. For year 2011 in the Staré
 * Mesto setup, it also runs two sum checks and reports mismatches through OZT. It ends by calling
 * ZadefinujbBrowserDoklady2012 to build the browser from the array, unless a query fails first.
 */
#pragma warning disable 1591

using System.Globalization;
using XSharp;
using VO;
using bTools.bBrowser;

using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class EvidOknoBr : DataWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { "sRodcis" })]
    public virtual __Usual NastavPravbBrowserPreDoklady2012(params __Usual[] args)
    {
        // With no arguments sRodcis is NIL, which Val turns into 0 below.
        __Usual sRodcis = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        string cDmp;
        __Float n;
        SQLSelect oSqlSel;
        // Converts the argument to whole-number text for the SQL, so "00123" becomes "123"
        // whatever the current culture.
        string cRodcisSql = ((long)Val(AsString(sRodcis))).ToString(CultureInfo.InvariantCulture);

        // The array is rebuilt from empty on every call, so rows from the previous payer never
        // remain.
        auDatabBrowserDoklady = new __Array(new __Usual[0]);
        oDCbBrowser1Doklady.Hide();
        cDmp = "select sumadokl,datum,datdor,druhdokl,rodcis1,rodcis2,popis from doklady where rodcis=" + cRodcisSql
            + " and " + G_KSPodmienka + " and " + G_RokPodmienka;
        // Nové Mesto with format PES keeps only documents whose druhdokl contains "výmer", Vrakuňa
        // adds no filter, and every other setup needs a non-empty DruhPredpisu.
        if (G_VERSION == "Nové Mesto" && Upper(AsString(G_FORMAT_BEZ_ROK[0])) == "PES")
        {
            cDmp += " and druhdokl like '%výmer%'";
        }
        else if (G_VERSION == "Vrakuňa")
        {
        }
        else
        {
            cDmp += " and len(DruhPredpisu)>0";
        }
        cDmp += " order by rodcis1";
        oSqlSel = new SQLSelect(cDmp, new __Usual(Global.Functions.oSpojenie1));
        oSqlSel.Execute();
        // A failed query is logged with its SQL text and the method returns NIL, leaving the array
        // empty and skipping ZadefinujbBrowserDoklady2012.
        if (!(bool)ShowSelError_xide(false, false, new __Usual(oSqlSel)))
        {
            OZT(sRodcis + "/" + G_INDKS[0] + "-Chyba pri hľadaní výmeru v dokladoch", cDmp);
            return __Usual._NIL;
        }
        // BoF and EoF both true means the query returned no rows.
        if ((bool)oSqlSel.BoF && (bool)oSqlSel.EoF)
        {
            if (G_VERSION == "Nové Mesto" && Upper(AsString(G_FORMAT_BEZ_ROK[0])) == "PES")
            {
                // Each row has six columns in the order rodcis1, rodcis2, druhdokl, sumadokl,
                // datum, popis; here only popis holds a label.
                AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, "Bez dokladu" }));
                oDCbBrowserDoklady.Show();
            }
            else
            {
                oDCbBrowserDoklady.Hide();
            }
            oSqlSel.Close();
        }
        else
        {
            if (oSqlSel.RecCount > 1)
            {
                // Only the first fetched row's druhdokl is tested, case-insensitively; if it says
                // "bez výmeru", one placeholder row replaces all documents.
                if (G_VERSION == "Nové Mesto" && Upper(AsString(G_FORMAT_BEZ_ROK[0])) == "PES" && At("bez výmeru", Lower(AsString(oSqlSel.FIELDGET(FieldSymbols._druhdokl)))) != 0)
                {
                    AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, "Bez výmeru" }));
                }
                else
                {
                    // The total row goes first, with zeros in its numeric columns, and is filled
                    // in after the loop.
                    AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { 0, 0, __Usual._NIL, 0, __Usual._NIL, "Celková suma dokladov" }));
                    n = 0;
                    while (!(bool)oSqlSel.EoF)
                    {
                        AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { oSqlSel.FIELDGET(FieldSymbols._rodcis1), oSqlSel.FIELDGET(FieldSymbols._rodcis2), oSqlSel.FIELDGET(FieldSymbols._druhdokl), oSqlSel.FIELDGET(FieldSymbols._sumadokl), oSqlSel.FIELDGET(FieldSymbols._datum), oSqlSel.FIELDGET(FieldSymbols._popis) }));
                        n += (__Float)oSqlSel.FIELDGET(FieldSymbols._sumadokl);
                        oSqlSel.Skip();
                    }
                    // Writes the sum into the first row's sumadokl column, e.g. documents of 100
                    // and 50 give a total row showing 150.
                    auDatabBrowserDoklady[0, 3] = n;
                }
            }
            else
            {
                if (G_VERSION == "Nové Mesto" && Upper(AsString(G_FORMAT_BEZ_ROK[0])) == "PES" && At("bez výmeru", Lower(AsString(oSqlSel.FIELDGET(FieldSymbols._druhdokl)))) != 0)
                {
                    AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, "Bez výmeru" }));
                }
                else
                {
                    // With exactly one document no total row is added, since it would repeat the
                    // single amount.
                    AAdd(auDatabBrowserDoklady, new __Array(new __Usual[] { oSqlSel.FIELDGET(FieldSymbols._rodcis1), oSqlSel.FIELDGET(FieldSymbols._rodcis2), oSqlSel.FIELDGET(FieldSymbols._druhdokl), oSqlSel.FIELDGET(FieldSymbols._sumadokl), oSqlSel.FIELDGET(FieldSymbols._datum), oSqlSel.FIELDGET(FieldSymbols._popis) }));
                }
            }
            oSqlSel.Close();
            oDCbBrowserDoklady.Show();
            // The sum checks run only for year 2011 in Staré Mesto, and only when the RODCIS
            // control holds none of the listed values.
            if (Val(G_ROK) == 2011 && G_VERSION == "Staré Mesto" && !(oDCRODCIS.Value == 2683 || oDCRODCIS.Value == 2805 || oDCRODCIS.Value == 2818 || oDCRODCIS.Value == 2843 || oDCRODCIS.Value == 2919 || oDCRODCIS.Value == 2954 || oDCRODCIS.Value == 2996 || oDCRODCIS.Value == 3017 || oDCRODCIS.Value == 3284))
            {
                cDmp = " select rodcis";
                if (!G_DANZNEHN)
                {
                    cDmp += ",rodcis2";
                }
                cDmp += ",DruhPredpisu,SUM(sumadokl) as suma,0,0,0 from doklady";
                cDmp += " where " + G_KSPodmienka + " and " + G_RokPodmienka + " and DruhPredpisu='6'";
                cDmp += "  and prijata<>'.T.' ";
                // Matches the payer under both signs, e.g. 123 and -123.
                cDmp += " and (rodcis = " + cRodcisSql + " or rodcis = -" + cRodcisSql + ")";
                if (G_DANZNEHN)
                {
                    // Payers who have a row in dovpredpis are skipped; the remaining type '6'
                    // groups are kept when their sum matches no splatky amount for that payer.
                    cDmp += " and rodcis not in (select rodcis from dovpredpis where " + G_KSPodmienka + " and " + G_RokPodmienka + ")";
                    cDmp += " group by rodcis,druhpredpisu,ks";

                    cDmp += " having sum(sumadokl) not in (select suma from splatky where " + G_RokPodmienka + " and rodcis=doklady.rodcis )";
                }
                else
                {
                    cDmp += " group by rodcis,rodcis2,druhpredpisu,ks";
                    // The comparison table is named by G_FORMAT[0], and its rows are matched on
                    // the absolute value of rodcis and on rodcis1 against the document's rodcis2.
                    cDmp += " having sum(sumadokl)>0 and sum(sumadokl) not in (select p_dan from " + AsString(G_FORMAT[0]) + " where abs(rodcis)=doklady.rodcis and rodcis1=doklady.rodcis2)";
                }
                oSqlSel = new SQLSelect(cDmp, new __Usual(Global.Functions.oSpojenie1));
                oSqlSel.Execute();
                if (!(bool)ShowSelError_xide(false, false, new __Usual(oSqlSel)))
                {
                    OZT("Chyba pri select", cDmp);
                    return __Usual._NIL;
                }
                // Only the first returned group is reported; any later mismatching groups are not
                // shown.
                if ((bool)oSqlSel.BoF && (bool)oSqlSel.EoF)
                {

                }
                else if (G_DANZNEHN)
                {
                    OZT("VS:" + AllTrim(Str(oSqlSel.FIELDGET(FieldSymbols._rodcis))), "Suma dokladov " + Str(oSqlSel.FIELDGET(FieldSymbols._suma), 14, 2) + " sa nerovná sume predpisu ");
                }
                else
                {
                    OZT("Číslo poplatku:" + AllTrim(Str(oSqlSel.FIELDGET(FieldSymbols._rodcis))) + "/" + AllTrim(Str(oSqlSel.FIELDGET(FieldSymbols._rodcis2))), "Suma dokladov " + Str(oSqlSel.FIELDGET(FieldSymbols._suma), 14, 2) + " sa nerovná sume predpisu ");
                }
                oSqlSel.Close();
                // The second check compares positive type '9' document sums per rodcis and rodcis2
                // with the summed nedopl amounts.
                cDmp = " select rodcis,rodcis2,druhpredpisu,SUM(sumadokl) as suma,0,0,0 from doklady where " + G_KSPodmienka + " and " + G_RokPodmienka + " and DruhPredpisu='9'";
                cDmp += " and prijata<>'.T.' and rodcis=" + cRodcisSql;
                cDmp += " group by rodcis,rodcis2,druhpredpisu,ks";
                cDmp += " having sum(sumadokl)>0 and sum(sumadokl) not in (select sum(nedopl) from nedopl ";
                cDmp += " where " + G_RokPodmienkaNedopl + " and rodcis=doklady.rodcis and rodcis2=doklady.rodcis2)";
                oSqlSel = new SQLSelect(cDmp, new __Usual(oSpojenie1));
                oSqlSel.Execute();
                if (!(bool)ShowSelError_xide(false, false, new __Usual(oSqlSel)))
                {
                    OZT("Chyba pri select", cDmp);
                    return __Usual._NIL;
                }
                if ((bool)oSqlSel.BoF && (bool)oSqlSel.EoF)
                {
                }
                else
                {
                    OZT("Číslo nedoplatku:" + AllTrim(Str(oSqlSel.FIELDGET(FieldSymbols._rodcis))) + "/" + AllTrim(Str(oSqlSel.FIELDGET(FieldSymbols._rodcis2))), "Suma dokladov " + Str(oSqlSel.FIELDGET(FieldSymbols._suma), 14, 2) + " sa nerovná sume nedoplatku ");
                }
                oSqlSel.Close();
            }
        }
        // Runs on every path except a failed query, including when no rows were found.
        ZadefinujbBrowserDoklady2012();
        return new __Usual(this);
    }
}
