/*
 * Checks whether last year's open balances were fully carried over into this year's arrears table
 * for the one section chosen by G_ROZDEL. KontrolaPrenosuNedoplatkuDzn runs summing queries
 * through UTILDZN.Functions.SelectValueNumeric. One side adds up the remainders from nedopl,
 * splatky, dovpredpis, urok or urok1, pokuty and penale or penale1 under the old-year condition.
 * The other side adds up the rows written to nedopl under the current-year condition. Each pair is
 * printed as a line in a fixed-width report, and the two grand totals are compared after rounding
 * to two decimals. The result is shown in an InfoPanel unless BlokujOzn is set, and the method
 * returns whether the totals match.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using Utilities;

public partial class ParamOkno : VO.DialogWindow
{
    /// <summary>
    /// Only the first argument, BlokujOzn, is read. When it is true, the progress messages and the
    /// final panel are skipped, but every query still runs and the same boolean is returned, so
    /// callers can use the method as a silent check.
    /// </summary>
    [ClipperCallingConvention(new string[] { "BlokujOzn", "pPrevodNaDzn" })]
    public virtual __Usual KontrolaPrenosuNedoplatkuDzn(params __Usual[] args)
    {
        // A missing or empty argument array leaves BlokujOzn as NIL instead of throwing an index
        // error.
        __Usual BlokujOzn = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        string cVypis = "", cPodmienkaDzn = "dzn", cPenale1 = "", cUrokNovy = "";
        __Float nNedoplMinDzn15, nNedoplMinPes15, nNedoplMinAutP15, nNedoplMinAutN15;
        __Float nZvysokRozdel = default(__Float), nSumaNedoplat2013, nZostatokNedopl15, nSumaNedoplat15, nSumaOstatne;
        __Float nNedaplenoDzn15 = default(__Float), nNedaplenoPokuty15, nNedaplenoUrok15, nNedaplenoPenale15;
        __Float nZvysokDovPred15, nNedaplenoDovPred15;
        __Float nZvysokDzn15, nZvysokUrok15, nZvysokPokuty15, nZvysokPenale15;
        __Float nZvysokRozdelNovy, nDovPredRozdiel, nZvysokDznRozdiel = default(__Float), nUrokRozdiel, nPokutyRozdiel, nPenaleRozdiel;
        __Float nZvysokPes15, nZvysokAutP15, nZvysokAutN15, nSumaNedoplatyVzniknutePodVybPredpisom;
        __Float nNedaplenoPes15 = default(__Float), nNedaplenoAutP15 = default(__Float), nNedaplenoAutN15 = default(__Float);
        bool lSumaNedoplat;
        InfoPanel oPanel;
        string cNedopl = "", cPodmNedopl = "", cPodmSplatkyZostug = "";

        // P_ERROR is reset before the checks begin. Nothing in this method sets it again, so it
        // stays false whatever the outcome.
        P_ERROR = false;
        // The two running totals start at zero and only grow by +=. nZostatokNedopl15 collects the
        // old-year remainders, and nSumaNedoplat15 collects what was carried into nedopl. The
        // comparison at the end depends on every part being added to exactly one of them.
        nZostatokNedopl15 = (__Float)0;
        nSumaNedoplat15 = (__Float)0;
        nZvysokDzn15 = (__Float)0;
        nZvysokPes15 = (__Float)0;
        nZvysokAutP15 = (__Float)0;
        nZvysokAutN15 = (__Float)0;
        lSumaNedoplat = true;

        cPodmienkaDzn = "dzn";

        // This first progress line is shown even when BlokujOzn is set, unlike the later section
        // messages.
        oInfoOkno.info("Kontrola nedoplatkov");

        // cPodmNedopl filters the source tables by the old-year condition and drops rodcis 99999.
        // cNedopl filters nedopl by the current-year condition only. Because cPodmienkaDzn is
        // "dzn", both get " and ks='02'".
        cPodmNedopl = P_OldRokPodmienka + " and rodcis<>99999" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'");
        cNedopl = G_RokPodmienka + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'");

        if (!BlokujOzn)
        {
            oInfoOkno.info("Nedoplatky za 2013");
        }

        // DZN
        nNedoplMinDzn15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(zvysok) as zvysok", cPodmNedopl + " and typ='Daň z nehnuteľností'");
        // Pes
        nNedoplMinPes15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(zvysok) as zvysok", cPodmNedopl + " and typ='Pes'");
        // AutP
        nNedoplMinAutP15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(zvysok) as zvysok", cPodmNedopl + " and typ='Automaty predajné'");
        // AutN
        nNedoplMinAutN15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(zvysok) as zvysok", cPodmNedopl + " and typ='Automaty nevýherné'");

        // G_ROZDEL picks one of the four per-type sums as the old-year base and narrows cNedopl to
        // the same typ. Every later nedopl query built on cNedopl therefore sees only that
        // section. If G_ROZDEL is none of 2, 31, 23 or 24, nZvysokRozdel stays 0 and cNedopl is
        // not narrowed by typ.
        if (G_ROZDEL == 2)
        {
            nZvysokRozdel = nNedoplMinDzn15;
            cNedopl += " and typ='Daň z nehnuteľností'";
        }
        else if (G_ROZDEL == 31)
        {
            nZvysokRozdel = nNedoplMinPes15;
            cNedopl += " and typ='Pes'";
        }
        else if (G_ROZDEL == 23)
        {
            nZvysokRozdel = nNedoplMinAutP15;
            cNedopl += " and typ='Automaty predajné'";
        }
        else if (G_ROZDEL == 24)
        {
            nZvysokRozdel = nNedoplMinAutN15;
            cNedopl += " and typ='Automaty nevýherné'";
        }

        // nZostatokNedopl15 is still 0 at this point, so after this line it equals the base. That
        // is why nZvysokRozdelNovy below is simply base minus the 'oldnedopl' rows. For example, a
        // base of 1200.00 with 1150.00 carried gives 50.00.
        nZostatokNedopl15 += nZvysokRozdel;
        // Rows marked priezv='oldnedopl' are the carried-over counterpart of the base. They start
        // the carried total, and the other priezv kinds are added once at the "Ostatne" step.
        nSumaNedoplat2013 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as Nedopl2014", cNedopl + " and priezv='oldnedopl'");
        nSumaNedoplat15 += nSumaNedoplat2013;
        nZvysokRozdelNovy = nZostatokNedopl15 - nSumaNedoplat2013;

        // Splatky

        if (G_ROZDEL == 2)
        {
            // For section 2, the installment remainder and its DzN counterpart are only computed
            // when G_Bratislava is false. Otherwise nZvysokDzn15 and nNedaplenoDzn15 stay 0 and
            // nothing is added to the old-year total.
            if (!G_Bratislava)
            {
                if (!BlokujOzn)
                {
                    oInfoOkno.info("Splátky");
                }
                // Installment rows count toward this section when pov_rodcis is 1, or when
                // pov_rodcis is above 4 and the combined byty, stavby and pozemky sums are
                // non-zero. The other sections use the same pattern with pov_rodcis 2, 3 or 4 and
                // their own sum column. Because of the ternary, this clause only joins the
                // condition in the non-"celkom" branch.
                cPodmSplatkyZostug = " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
                nZvysokDzn15 = (__Float)UTILDZN.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", P_OldRokPodmienka + " and rodcis<>99999" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'" + cPodmSplatkyZostug));
                nZostatokNedopl15 += nZvysokDzn15;

                // The DzN counterpart uses G_RokPodmienkaNedopl rather than cNedopl, so the typ
                // narrowing added above does not apply to this query.
                nNedaplenoDzn15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", G_RokPodmienkaNedopl + " and priezv='DzN'" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'"));
                nZvysokDznRozdiel = nZvysokDzn15 - nNedaplenoDzn15;
            }
        }
        else if (G_ROZDEL == 31)
        {
            if (!BlokujOzn)
            {
                oInfoOkno.info("Pes,Autpred,Autnevyh");
            }
            // The section result is stored in nZvysokDznRozdiel for every section, not only DzN.
            // The report prints it as the second "Rozdiel" line whichever section is active.
            cPodmSplatkyZostug = " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
            nZvysokPes15 = (__Float)UTILDZN.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", P_OldRokPodmienka + " and rodcis<>99999" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'" + cPodmSplatkyZostug));
            nZostatokNedopl15 += nZvysokPes15;
            nNedaplenoPes15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='PES'");
            nZvysokDznRozdiel = nZvysokPes15 - nNedaplenoPes15;
        }
        else if (G_ROZDEL == 23)
        {
            cPodmSplatkyZostug = " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
            nZvysokAutP15 = (__Float)UTILDZN.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", P_OldRokPodmienka + " and rodcis<>99999" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'" + cPodmSplatkyZostug));
            nZostatokNedopl15 += nZvysokAutP15;
            nNedaplenoAutP15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='AUTPRED'");
            nZvysokDznRozdiel = nZvysokAutP15 - nNedaplenoAutP15;
        }
        else if (G_ROZDEL == 24)
        {
            cPodmSplatkyZostug = " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
            nZvysokAutN15 = (__Float)UTILDZN.Functions.SelectValueNumeric("splatky", "sum(splzvysok) as zvysok", P_OldRokPodmienka + " and rodcis<>99999" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'" + cPodmSplatkyZostug));
            nZostatokNedopl15 += nZvysokAutN15;
            nNedaplenoAutN15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='AUTNEVYH'");
            nZvysokDznRozdiel = nZvysokAutN15 - nNedaplenoAutN15;
        }


        // DovPred
        if (!BlokujOzn)
        {
            oInfoOkno.info("Dov.predpis");
        }
        // Dovpredpis and pokuty are filtered by id_mcasti equal to the trimmed text of G_ROZDEL.
        // For example, G_ROZDEL 31 yields " and id_mcasti=31".
        nZvysokDovPred15 = (__Float)UTILDZN.Functions.SelectValueNumeric("dovpredpis", "sum(zvysok) as zvysok", cPodmNedopl + " and id_mcasti=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(G_ROZDEL)));

        nZostatokNedopl15 += nZvysokDovPred15;
        nNedaplenoDovPred15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='dovpredpis'");
        nDovPredRozdiel = nZvysokDovPred15 - nNedaplenoDovPred15;

        // Urok

        if (!BlokujOzn)
        {
            oInfoOkno.info("Úrok");
        }
        // The paramsamo flag urok1 for G_ROK_PREDCH chooses the source table. "A" reads
        // urok1.zvysok filtered by ks1 = G_ROZDEL. Anything else reads urok.urokzvysok with no
        // section filter beyond cPodmNedopl.
        cUrokNovy = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota", "a_rok='" + G_ROK_PREDCH + "' and kod='urok1'")));
        if (XSharp.RT.Functions.__StringEquals(cUrokNovy, "A"))
        {
            nZvysokUrok15 = (__Float)UTILDZN.Functions.SelectValueNumeric("urok1", "sum(zvysok) as zvysok", cPodmNedopl + " and ks1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(G_ROZDEL)));
        }
        else
        {
            nZvysokUrok15 = (__Float)UTILDZN.Functions.SelectValueNumeric("urok", "sum(urokzvysok) as zvysok", cPodmNedopl);
        }
        nZostatokNedopl15 += nZvysokUrok15;

        nNedaplenoUrok15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='urok'");
        nUrokRozdiel = nZvysokUrok15 - nNedaplenoUrok15;

        // Pokuty
        if (!BlokujOzn)
        {
            oInfoOkno.info("Pokuty");
        }
        nZvysokPokuty15 = (__Float)UTILDZN.Functions.SelectValueNumeric("pokuty", "sum(zvysok) as zvysok", cPodmNedopl + " and id_mcasti=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(G_ROZDEL)));

        nZostatokNedopl15 += nZvysokPokuty15;
        nNedaplenoPokuty15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='pokuty'");
        nPokutyRozdiel = nZvysokPokuty15 - nNedaplenoPokuty15;

        // Penale
        if (!BlokujOzn)
        {
            oInfoOkno.info("Penále");
        }
        // The penale1 flag works the same way but only switches the table name. Both penale1 and
        // penale are filtered by ks1 = G_ROZDEL and sum the zvysok column.
        cPenale1 = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)UTILDZN.Functions.SelectValueString("paramsamo", "hodnota", "a_rok='" + G_ROK_PREDCH + "' and kod='penale1'")));

        nZvysokPenale15 = (__Float)UTILDZN.Functions.SelectValueNumeric(XSharp.RT.Functions.__StringEquals(cPenale1, "A") ? "penale1" : "penale", "sum(zvysok) as zvysok", cPodmNedopl + " and ks1=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(G_ROZDEL)));
        nZostatokNedopl15 += nZvysokPenale15;

        nNedaplenoPenale15 = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and priezv='penale'");
        nPenaleRozdiel = nZvysokPenale15 - nNedaplenoPenale15;

        // Ostatne
        nSumaOstatne = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", cNedopl + " and len(priezv)>0 and priezv<>'oldnedopl'");
        nSumaNedoplat15 += nSumaOstatne;


        // Rows with an empty priezv and a four-character a_rok are totalled separately. The figure
        // is printed only when non-zero and never enters the comparison.
        nSumaNedoplatyVzniknutePodVybPredpisom = (__Float)UTILDZN.Functions.SelectValueNumeric("nedopl", "sum(nedopl) as nedopl", G_RokPodmienka + " and len(a_rok)=4 and len(priezv)=0" + (cPodmienkaDzn == "celkom" ? "" : " and ks='02'"));

        ((VO.Window)oInfoOkno).Hide();

        // Each report line is a label right-justified to 42 characters followed by the value
        // formatted by Str with width 15 and 2 decimals. A "Rozdiel" column is added on the second
        // line of each pair.
        if (G_ROZDEL == 2)
        {
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky Dzn" + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nNedoplMinDzn15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nSumaNedoplat2013, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokRozdelNovy, 15, 2) + "\r\n";
            cVypis += "-------------------------------------------------------------------\r\n";
            if (!G_Bratislava)
            {
                cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok DzN " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokDzn15, 15, 2) + "\r\n";
                cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok Dzn " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoDzn15, 15, 2);
                cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokDznRozdiel, 15, 2) + "\r\n";
            }
        }
        else if (G_ROZDEL == 31)
        {
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky Pes" + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nNedoplMinPes15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nSumaNedoplat2013, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokRozdelNovy, 15, 2) + "\r\n";
            cVypis += "-------------------------------------------------------------------\r\n";

            cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok PES " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokPes15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok PES " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoPes15, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokDznRozdiel, 15, 2) + "\r\n";
        }
        else if (G_ROZDEL == 23)
        {
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky Autpred" + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nNedoplMinAutP15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nSumaNedoplat2013, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokRozdelNovy, 15, 2) + "\r\n";
            cVypis += "-------------------------------------------------------------------\r\n";

            cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok AUTPRED" + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokAutP15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok AUTPRED " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoAutP15, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokDznRozdiel, 15, 2) + "\r\n";
        }
        else if (G_ROZDEL == 24)
        {
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky Autnevyh" + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nNedoplMinAutN15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky za minulé roky " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nSumaNedoplat2013, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokRozdelNovy, 15, 2) + "\r\n";
            cVypis += "-------------------------------------------------------------------\r\n";

            cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok AUTNEVYH " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokAutN15, 15, 2) + "\r\n";
            cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok AUTNEVYH " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoAutN15, 15, 2);
            cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZvysokDznRozdiel, 15, 2) + "\r\n";
        }
        // From here the blocks for dovpredpis, pokuty, penale and urok are printed for every
        // section. Those values were computed regardless of G_ROZDEL.
        cVypis += "-------------------------------------------------------------------\r\n";

        cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok dov.predpisu " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokDovPred15, 15, 2) + "\r\n";
        cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok dov.predpisu " + G_ROK + " v roku " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoDovPred15, 15, 2);
        cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nDovPredRozdiel, 15, 2) + "\r\n";
        cVypis += "-------------------------------------------------------------------\r\n";

        cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok pokuty " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokPokuty15, 15, 2) + "\r\n";
        cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok pokuty " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoPokuty15, 15, 2);
        cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nPokutyRozdiel, 15, 2) + "\r\n";
        cVypis += "-------------------------------------------------------------------\r\n";


        cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok sankčného úroku " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokPenale15, 15, 2) + "\r\n";
        cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok sankčného úroku " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoPenale15, 15, 2);
        cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nPenaleRozdiel, 15, 2) + "\r\n";
        cVypis += "-----------------------------------------------------------------\r\n";

        cVypis += (string)UTILDZN.Functions.rightJustify("Zvyšok  úroku " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZvysokUrok15, 15, 2) + "\r\n";
        cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatok úrok " + G_ROK + " :", 42) + XSharp.RT.Functions.Str(nNedaplenoUrok15, 15, 2);
        cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nUrokRozdiel, 15, 2) + "\r\n";
        cVypis += "---------------------------------------------------------------\r\n";

        // The grand totals line and its difference show what the final check compares. For
        // example, base 100, installments 50, interest 5 and penalty 2 give 157.00. Carried
        // oldnedopl 100 plus other rows 55 give 155.00, so Rozdiel is 2.00 and the method returns
        // false.
        cVypis += (string)UTILDZN.Functions.rightJustify("Nedoplatky celkom " + G_ROK_OLD + " :", 42) + XSharp.RT.Functions.Str(nZostatokNedopl15, 15, 2) + "\r\n";
        cVypis += (string)UTILDZN.Functions.rightJustify("Prenesené nedoplatky do " + G_ROK + ":", 42) + XSharp.RT.Functions.Str(nSumaNedoplat15, 15, 2);
        cVypis += "     Rozdiel:" + XSharp.RT.Functions.Str(nZostatokNedopl15 - nSumaNedoplat15, 15, 2) + "\r\n";

        if (nSumaNedoplatyVzniknutePodVybPredpisom != (__Float)0)
        {
            cVypis += "\r\n\r\n\r\n";
            cVypis = cVypis + "Nedoplatky vzniknuté v roku " + G_ROK + ":" + XSharp.RT.Functions.Str(nSumaNedoplatyVzniknutePodVybPredpisom, 15, 2);
        }

        // The totals are compared as their Str(…, 15, 2) strings rather than as floats.
        // Differences that vanish when rounding to two decimals therefore count as equal, and the
        // comparison does not depend on exact float equality.
        if (XSharp.RT.Functions.Str(nZostatokNedopl15, 15, 2) != XSharp.RT.Functions.Str(nSumaNedoplat15, 15, 2))
        {
            if (!BlokujOzn)
            {
                // The panel receives its title and the full report text through late-bound sends
                // of "napln" and then "show". The order matters because the text must be filled
                // before the panel is displayed.
                oPanel = new InfoPanel(this);
                XSharp.RT.Functions.Send(oPanel, "napln", "Chyba - nedoplatky " + G_ROK_OLD + " sa nerovnajú nedoplatkom " + G_ROK, cVypis);
                XSharp.RT.Functions.Send(oPanel, "show");
            }
            lSumaNedoplat = false;
        }
        else if (!BlokujOzn)
        {
            oPanel = new InfoPanel(this);
            XSharp.RT.Functions.Send(oPanel, "napln", "Nedoplatky " + G_ROK_OLD + " sa rovnajú nedoplatkom " + G_ROK, cVypis);
            XSharp.RT.Functions.Send(oPanel, "show");
        }

        // True means the rounded totals matched. False is returned on a mismatch whether or not
        // the panel was shown.
        return lSumaNedoplat;
    }
}
