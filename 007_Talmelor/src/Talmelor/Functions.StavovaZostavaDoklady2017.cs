/*
 * Builds the instalment lines of a status report from the shared document arrays. For each entry
 * of kind "6" in aDokladRodcis, it settles the year and document number and sums the payments made
 * so far through PripocitajUhradyDo. It then reads the total from aDokladRodcis1 at the same index
 * and hands the resulting balance to StavovaZostavaNaplnZostatky. An optional cut-off date turns
 * documents that are undated or dated after it into lines with a zero total that show only their
 * payments. A progress window stays open while the rows are walked.
 */
using System.Windows.Forms;

using EmailDLL;
using TextBox = System.Windows.Forms.TextBox;

using bTools;
using System.Net.Mime;

using static Global.Functions;
using static Utilities.Functions;

using xWindow = VO.Window;

namespace TALMELOR
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "ppredmet", "ppohladavkyzostava" })]
        public static XSharp.__Usual StavovaZostavaDoklady2017CelkovyVymer(params XSharp.__Usual[] args)
        {
            int kt = 0;
            // Arguments arrive positionally in the order the attribute lists, and any argument the
            // caller leaves off becomes NIL instead of raising an error.
            int argCount = args == null ? 0 : args.Length;
            XSharp.__Usual pdatumdo = argCount >= 1 ? args[0] : XSharp.__Usual._NIL;
            XSharp.__Usual pindks = argCount >= 2 ? args[1] : XSharp.__Usual._NIL;
            XSharp.__Usual pSumarnaZostava = argCount >= 3 ? args[2] : XSharp.__Usual._NIL;
            XSharp.__Usual pDruh = argCount >= 4 ? args[3] : XSharp.__Usual._NIL;
            XSharp.__Usual pIbaNenulove = argCount >= 5 ? args[4] : XSharp.__Usual._NIL;
            XSharp.__Usual ppredmet = argCount >= 6 ? args[5] : XSharp.__Usual._NIL;
            XSharp.__Usual ppohladavkyzostava = argCount >= 7 ? args[6] : XSharp.__Usual._NIL;

            string ls_servis = "";
            string ls_servis2 = "";
            string ls_cond, ls_predmet_poh;
            string ls_rymorg;
            UtilityFunctions.Functions.MONITOR("**************StavovaZostavaDoklady2017CelkovyVymer", pdatumdo);
            TestOznam oZOZN = new TestOznam(Global.Functions.oShellOkno);
            oZOZN.Show();

            // With G_ROK of 2017, a cut-off of 31.12.2016 returns NIL before any line is produced,
            // while a null date skips this check and also disables the date tests further down.
            if ((pdatumdo != XSharp.__Date.NullDate()) && ((XSharp.__Date)pdatumdo < XSharp.RT.Functions.CToD("01.01." + G_ROK)))
                return XSharp.__Usual._NIL;

            int i = 0;
            UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostavaDzn2013", "StavovaZostavaDoklady2017CelkovyVymer", "pDruh=" + pDruh);
            // The counter starts at 1, so every array read subtracts one from it.
            for (int counter = 1; (counter <= aDokladRodcis.Length); counter += 1)
            {
                i++;
                // The progress text is refreshed on every hundredth row, and rows that are later
                // skipped still count toward that number.
                if (i%100==0)
                    oZOZN.info(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i))+"/"+ XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(kt)),"Príprava predpisu");

                ls_rymorg = ((string)aDokladRodcis[counter-1][2]);
                // Only rows whose third column holds "6" produce output, and every other row is
                // passed over silently.
                if (ls_rymorg != "6")
                    continue;

                double ln_CelSuma = (double)0;
                double ln_PlatZalSuma = (double)0;
                double ln_SumaDoSplatok = (double)0;
                double ln_Poh_VymCelSuma = (double)0;
                double ln_Poh_VymPlatZalSuma = (double)0;
                double ln_Poh_VymSumaDoSplatok = (double)0;
                double ln_UhradDo = (double)0;
                double ln_KuDnuVal = (double)0;
                double ln_KuDnuVal1 = (double)0;
                bool lb_nevyplcat = false;
                ls_servis = "";
                // The subject used for summing payments is the first element of G_INDKS.
                ls_predmet_poh = (string)(G_INDKS[0]);

                int ln_rok = (int)aDokladRodcis[counter-1][0];
                int ln_doklcis = (int)aDokladRodcis[counter - 1][1];

                // A document number of 0 is replaced according to G_ROZDEL (2 gives 1, 31 gives 2,
                // 23 gives 3, 24 gives 4), and any other G_ROZDEL leaves it at 0.
                if (ln_doklcis == 0)
                {
                    if (G_ROZDEL == 2)
                    {
                        ln_doklcis = 1;
                    }
                    else if (G_ROZDEL == 31)
                    {
                        ln_doklcis = 2;
                    }
                    else if (G_ROZDEL == 23)
                    {
                        ln_doklcis = 3;
                    }
                    else if (G_ROZDEL == 24)
                    {
                        ln_doklcis = 4;
                    }
                }


                // The payments total is needed on both paths below, so it is computed before the
                // date checks.
                ln_UhradDo = PripocitajUhradyDo("splatka", ln_rok, ln_doklcis, ls_predmet_poh);

                // Column 5 holds the document date as text, and CToD parses it for the comparison.
                ls_cond = (string)aDokladRodcis[counter-1][5];

                // An empty date is treated as a document that does not exist yet, but only when a
                // cut-off date was given.
                if ((pdatumdo != XSharp.__Date.NullDate())  && XSharp.RT.Functions.Empty(ls_cond))
                {
                    lb_nevyplcat = true;
                    ls_servis = "neex.dokl.";
                }

                // This check runs after the empty-date check, so when both match, its label
                // "dat.od.>" is the one reported.
                if ((pdatumdo != XSharp.__Date.NullDate())  && XSharp.RT.Functions.CToD(ls_cond) > (XSharp.__Date)pdatumdo)
                {
                    ls_servis = "dat.od.>";
                    lb_nevyplcat = true;
                }

                if (lb_nevyplcat)
                {
                    ln_CelSuma = (double)0;
                    ln_PlatZalSuma = (double)0;
                    ln_SumaDoSplatok = (double)0;
                    // The total is forced to zero, so the balance is minus the payments: payments
                    // of 120 give a balance of -120 in both balance columns, and 120 as the
                    // current value.
                    ln_Poh_VymCelSuma = ln_CelSuma - ln_UhradDo;
                    ln_Poh_VymPlatZalSuma = ln_Poh_VymCelSuma;
                    ln_Poh_VymSumaDoSplatok = (double)0;
                    ln_KuDnuVal = ln_UhradDo;
                    ln_KuDnuVal1 = (double)0;
                    StavovaZostavaNaplnZostatky(pIbaNenulove,
                            pSumarnaZostava,
                            5,
                            ls_servis2 + ".splátka",
                            ls_servis,
                            "6",
                            ln_rok,
                            ln_doklcis,
                            ln_Poh_VymCelSuma,
                            ln_Poh_VymPlatZalSuma,
                            ln_Poh_VymSumaDoSplatok,
                            ln_CelSuma,
                            ln_PlatZalSuma,
                            ln_SumaDoSplatok,
                            ln_UhradDo,
                            ln_KuDnuVal,
                            ln_KuDnuVal1);
                    // Skipping ahead prevents this row from being written a second time by the
                    // normal call below.
                    continue;
                }

                // When G_DANZNEHN is set, G_ROZDEL picks column 3, 4, 5 or 6 for the total, and
                // any other G_ROZDEL leaves the total at 0. Otherwise column 0 is used.
                if (G_DANZNEHN)
                {
                    if (G_ROZDEL == 2)
                    {
        ln_CelSuma = (double)((XSharp.__Float)aDokladRodcis1[counter-1][3]);
                    }
                    else if (G_ROZDEL == 31)
                    {
        ln_CelSuma = (double)((XSharp.__Float)aDokladRodcis1[counter-1][4]);
                    }
                    else if (G_ROZDEL == 23)
                    {
        ln_CelSuma = (double)((XSharp.__Float)aDokladRodcis1[counter-1][5]);
                    }
                    else if (G_ROZDEL == 24)
                    {
        ln_CelSuma = (double)((XSharp.__Float)aDokladRodcis1[counter-1][6]);
                    }

                }
                else
                {
                    ln_CelSuma = (double)((XSharp.__Float)aDokladRodcis1[counter-1][0]);
                }
                // The balance is the total minus payments, for example 500 - 120 = 380. The
                // deposit and instalment figures stay 0 on this path.
                ln_Poh_VymCelSuma = ln_CelSuma - ln_UhradDo;


                StavovaZostavaNaplnZostatky(pIbaNenulove,
                        pSumarnaZostava,
                        5,
                        ls_servis2 + ".splátka",
                        ls_servis,
                        "6",
                        ln_rok,
                        ln_doklcis,
                        ln_Poh_VymCelSuma,
                        ln_Poh_VymPlatZalSuma,
                        ln_Poh_VymSumaDoSplatok,
                        ln_CelSuma,
                        ln_PlatZalSuma,
                        ln_SumaDoSplatok,
                        ln_UhradDo,
                        ln_KuDnuVal,
                        ln_KuDnuVal1);
            }

            // The progress window is closed only on this normal completion path, which then
            // returns true.
            oZOZN.EndWindow(true);
            return true;
        }

    }
}
