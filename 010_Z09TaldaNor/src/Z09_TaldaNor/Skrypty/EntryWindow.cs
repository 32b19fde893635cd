/*
 * Recalculates the fee and tax shown in an entry window from the chosen description, day count,
 * vehicle count, rate and relief, and sets which related fields are visible. PrepocetDane looks
 * the description up in A_FillUsing, fills the limit and day count, and picks one of three fee
 * formulas. For one specific entry description it hands the fee over to PrepocetDane5.
 * PrepocetDane5 reads this subject's other records through SelectValueNumeric, SelectValueString
 * and SelectPole and splits the entries between a rate of 0 and a rate of 5. PreValidate shows or
 * hides the dependent controls and, when the caption marks a correction, recalculates and sets
 * BolaZmena.
 */
using System;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class EntryWindow : DataWindow
{
    /// <summary>
    /// Returns the resulting tax (PDanEdit), or -1 when the description is not in the lookup table;
    /// the arguments are ignored. Each field is derived from the one before it: fee, then relief,
    /// then tax, then excess over the tax already paid.
    /// </summary>
    public virtual __Usual PrepocetDane(params __Usual[] x)
    {
        string lpopispopl = "";
        int lnPos;
        bool lZobrazOznam;

        // Description text that routes the fee to PrepocetDane5; it is compared in lower case with
        // the combo text.
        string DovozPriebNeVčPauš = "";
        DovozPriebNeVčPauš = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";

        // The PrepocetDane5 messages are shown only for this login, compared case-insensitively.
        if (__StringEquals(Lower(SQL_KOD_LOGIN), "demouser"))
        {
            lZobrazOznam = true;
        }
        else
        {
            lZobrazOznam = false;
        }

        lpopispopl = Lower(AllTrim((string)oDCComboPopis.CurrentText));
        // AScan compares the lower-cased first column of each A_FillUsing row with the trimmed,
        // lower-cased combo text. It returns a 1-based position, or 0 when no row matches, so
        // G_PLIMIT is read at lnPos - 1.
        lnPos = (int)AScan(A_FillUsing, new CodeBlock(new ValueMapper<__Usual, __Usual>(row => __StringEquals(Lower((string)((__Array)row)[0]), lpopispopl)), "{|x|Lower(x[1])=lpopispopl}"));

        // An unknown description stops the recalculation before any field is written.
        if (lnPos == 0)
        {
            OZT("UPOZORNENIE", "Zadaný popis: " + lpopispopl + " sa nenachádza v číselníku.");
            return -1;
        }
        // When the checkbox is ticked, the limit is left for manual entry; otherwise it is
        // overwritten from the row matched above.
        if ((bool)oDCchkSpis.Value)
        {
            oDCcspisu.ReadOnly = false;
        }
        else
        {
            oDCcspisu.Value = G_PLIMIT[lnPos - 1];
        }
        // The same pattern applies to the day count: it is either manual or recomputed by
        // VypocetPoctuDni.
        if ((bool)RecordDaysCheck.Value)
        {
            DayCountEdit.ReadOnly = false;
        }
        else
        {
            DayCountEdit.Value = VypocetPoctuDni();
        }
        // Flat fee: the rate plus the card amount, with no dependence on days or vehicles.
        if ((bool)oDCchkPausal.Value)
        {
            oDCPoplatok.Value = RateEdit.Value + oDCkarta.Value;
        }
        else
        {
            // Descriptions starting with "a1/" or "e1/" prorate a yearly rate by days, for example
            // rate 100 and 73 days gives 100/365*73 = 20 before EuroOdsekni.
            if (__StringEquals(Left(lpopispopl, 3), "a1/") || __StringEquals(Left(lpopispopl, 3), "e1/"))
            {
                oDCPoplatok.Value = EuroOdsekni(RateEdit.Value / 365 * DayCountEdit.Value);
            }
            else if (__StringEquals(lpopispopl, Lower(DovozPriebNeVčPauš)))
            {
                // PrepocetDane5 sets oDCPoplatok itself, and the relief and tax steps below then
                // use that value.
                PrepocetDane5(DovozPriebNeVčPauš, lZobrazOznam);
            }
            else
            {
                // Per-day fee, for example 3 days, 2 vehicles and rate 5 gives 30, plus the card
                // amount.
                oDCPoplatok.Value = EuroOdsekni(DayCountEdit.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
            }
        }

        // Relief is a percentage of the fee, for example 200 at 10 % gives 20. When the percentage
        // is 0, oDCulava keeps its earlier value.
        if (oDCulavaperc.Value > 0)
        {
            oDCulava.Value = oDCPoplatok.Value / 100 * oDCulavaperc.Value;
        }
        // Continuing the example, the tax is 200 - 20 = 180; with 150 already paid, the excess
        // shown in ExcessTaxEdit and oDCspolu is 30.
        PDanEdit.Value = EuroOdsekni(oDCPoplatok.Value - oDCulava.Value);
        ExcessTaxEdit.Value = PDanEdit.Value - PaidTaxEdit.Value;
        oDCspolu.Value = EuroOdsekni(ExcessTaxEdit.Value);
        return PDanEdit.Value;
    }

    /// <summary>
    /// The first argument is the description and the second is the flag for showing messages.
    /// Entries are counted across this subject (oDCRODCIS) and description over all other records
    /// (rodcis1 differs) plus the current day count. Only the part above 5 is billed at rate 5.
    /// Early returns hand back PDanEdit without changing the fee; the normal end returns an empty
    /// value.
    /// </summary>
    public virtual __Usual PrepocetDane5(params __Usual[] x)
    {
        int nRecOut = 0, lpocetdovoz_celkom = 0, lpocet5_sql = 0, lpocetdni_sql = 0;
        int liPocetRecPresRodCis;
        int nArgs = x != null ? x.Length : 0;
        __Usual lcombopopis = nArgs >= 1 ? x[0] : default(__Usual);
        __Usual lzobrazOznam = nArgs >= 2 ? x[1] : default(__Usual);
        string cDovoz5 = "", cDovoz5_od = "", cOznam = "", cFiltSql5 = "";
        // Single quotes are doubled because the description is spliced into SQL filter text below.
        string cPopisSql = AsString(lcombopopis).Replace("'", "''");
        __Array aDovoz5;

        // Outside this condition no counting is done, so lpocetdovoz_celkom and lpocet5_sql stay 0
        // for the checks and the fee below.
        if (GVjazd5 && Val(G_ROK) >= 2021)
        {
            // On the first pass after a copy, the dates are cleared and GBolaKopia5 is set, so the
            // next check returns until the user enters new dates.
            if (!GBolaKopia5 && GBolaKopia)
            {
                oDCdatumOd.Value = __Date.NullDate();
                oDCdatumDo.Value = __Date.NullDate();
                GBolaKopia5 = true;
            }
            // A missing date or an end date before the start date leaves everything as it is.
            if (Empty(oDCdatumOd.Value) || Empty(oDCdatumDo.Value) || oDCdatumDo.Value < oDCdatumOd.Value)
            {
                return PDanEdit.Value;
            }
            // A copied record starts with no rate-5 entries before the split.
            if (GBolaKopia5)
            {
                oDCPocet.Value = 0;
            }
            else
            {
                // When editing, recalculation goes on only if this record has the highest rodcis1
                // for the subject; older records are left unchanged.
                liPocetRecPresRodCis = (int)SelectValueNumeric(G_FORMAT[0], "max(rodcis1) as maxrodcis1", "rodcis=" + AllTrim(Str(oDCRODCIS.Value)));
                if (!(oDCrodcis1.Value == liPocetRecPresRodCis))
                {
                    return PDanEdit.Value;
                }
            }

            // Lists the rodcis1 values of this subject's rate-5 records with this description in
            // ascending order, so element 0 is the earliest.
            aDovoz5 = (__Array)SelectPole(G_FORMAT[0], "rodcis1", "rodcis=" + AllTrim(Str(oDCRODCIS.Value)) + " and   ComboPopis='" + cPopisSql + "' and sadzba=5 order by rodcis1");
            if (Len(aDovoz5) > 0)
            {
                nRecOut = (int)aDovoz5[0];
                // cDovoz5 and cDovoz5_od hold the end and start dates of that earliest rate-5
                // record, as text for CToD.
                cDovoz5 = (string)SelectValueString(G_FORMAT[0], "datumdo", "rodcis=" + AllTrim(Str(oDCRODCIS.Value)) + " and rodcis1=" + AllTrim(Str(nRecOut)) + " and   ComboPopis='" + cPopisSql + "' and sadzba=5 order by rodcis1");
                cDovoz5_od = (string)SelectValueString(G_FORMAT[0], "datumod", "rodcis=" + AllTrim(Str(oDCRODCIS.Value)) + " and rodcis1=" + AllTrim(Str(nRecOut)) + " and   ComboPopis='" + cPopisSql + "' and sadzba=5 order by rodcis1");
            }
            if (GBolaKopia5)
            {
                cFiltSql5 = " rodcis=" + AllTrim(Str(oDCRODCIS.Value)) + " and   ComboPopis='" + cPopisSql + "'";
                cFiltSql5 = cFiltSql5 + " and rodcis1<>" + AllTrim(Str(oDCrodcis1.Value));
                // Entries and rate-5 counts of all other records, for example 4 earlier entries
                // plus 3 in this window gives a total of 7.
                lpocetdni_sql = (int)SelectValueNumeric(G_FORMAT[0], "sum(pocetdni) as pocetdni", cFiltSql5);
                lpocet5_sql = (int)SelectValueNumeric(G_FORMAT[0], "sum(pocet) as pocet5", cFiltSql5);
                lpocetdovoz_celkom = (int)(lpocetdni_sql + DayCountEdit.Value);
            }
            else
            {
                cFiltSql5 = " rodcis=" + AllTrim(Str(oDCRODCIS.Value)) + " and   ComboPopis='" + cPopisSql + "'";
                cFiltSql5 = cFiltSql5 + " and rodcis1<>" + AllTrim(Str(oDCrodcis1.Value));
                lpocetdni_sql = (int)SelectValueNumeric(G_FORMAT[0], "sum(pocetdni) as pocetdni", cFiltSql5);
                lpocet5_sql = (int)SelectValueNumeric(G_FORMAT[0], "sum(pocet) as pocet5", cFiltSql5);
                lpocetdovoz_celkom = (int)(lpocetdni_sql + DayCountEdit.Value);
            }

            if (GBolaKopia5)
            {
                // PaidPenaltiesEdit shows the earlier entries and oDCPokuty shows the running
                // total.
                PaidPenaltiesEdit.Value = lpocetdni_sql;
                oDCPokuty.Value = lpocetdovoz_celkom;
            }
            else
            {
                PaidPenaltiesEdit.Value = lpocetdni_sql;
                oDCPokuty.Value = lpocetdovoz_celkom;
            }

            // No rate-5 record exists yet, so the split is decided by the total alone.
            if (Len(aDovoz5) == 0)
            {
                // A total of 5 or fewer is billed at rate 0.
                if (lpocetdovoz_celkom <= 5)
                {
                    RateEdit.Value = 0;
                    if ((bool)lzobrazOznam)
                    {
                        if (GBolaKopia5)
                        {
                            cOznam = "Nový záznam ";
                        }
                        else
                        {
                            cOznam = "Oprava ";
                        }
                        OZT(cOznam + "Rodcis1=" + AllTrim(Str(nRecOut)), "Neexistuje záznam so sadzbou 5 eur" + "\r\n" + "\r\n" +
                            "Celkový počet vjazdov " + AllTrim(Str(lpocetdovoz_celkom)) + " je menší alebo rovný 5 - sadzba je 0 Eur");
                    }
                    // nenajdeny dalsi zaznam so sadzbou 5 a cel pocet dni je 5 alebo mensi
                }
                else
                {
                    // Only the excess over 5 is billed at rate 5, for example a total of 7 gives
                    // oDCPocet = 2. In the message, the other 3 - 2 = 1 entry of this window is at
                    // rate 0.
                    oDCPocet.Value = lpocetdovoz_celkom - 5;
                    RateEdit.Value = 5;
                    if ((bool)lzobrazOznam)
                    {
                        if (GBolaKopia5)
                        {
                            cOznam = "Nový záznam ";
                        }
                        else
                        {
                            cOznam = "Oprava ";
                        }

                        cOznam += "Neexistuje záznam so sadzbou 5 eur" + "\r\n" + "\r\n";
                        cOznam += "Počet vjazdov  v SQL " + AllTrim(Str(lpocetdni_sql)) + "\r\n";
                        cOznam += "Celkový počet vjazdov " + AllTrim(Str(lpocetdovoz_celkom)) + " je väčší ako 5 " + "\r\n";
                        cOznam += "Počet vjazdov aktuálneho okna " + AllTrim(Str(DayCountEdit.Value)) + " bol rozdelený: " + "\r\n";
                        cOznam += AllTrim(Str(DayCountEdit.Value - oDCPocet.Value)) + " so sadzbou 0 Eur" + "\r\n";
                        cOznam += AllTrim(Str(oDCPocet.Value)) + " so sadzbou 5 Eur";

                        OZT("Rodcis1=" + AllTrim(Str(nRecOut)), cOznam);
                    }
                    // nenajdeny dalsi zaznam so sadzbou 5 a cel pocet dni presiahne 5
                }
            }
            else
            {
                // nasiel som zaznam z nizsim cislom, ktory obsahuje sadzbu=5
                if (GBolaKopia5)
                {
                    if ((bool)lzobrazOznam)
                    {
                        cOznam = "Nový záznam ";
                        OZT(cOznam + "Rodcis1=" + AllTrim(Str(nRecOut)), "Záznam so sadzbou 5 eur už existuje " + cDovoz5 + "\r\n" + "\r\n" +
                            "Dátum od " + DToC((__Date)oDCdatumOd.Value) + " je rovný alebo vačší " + cDovoz5 + " - sadzba je 5 Eur");
                    }
                    oDCPocet.Value = DayCountEdit.Value;
                }
                else
                {
                    // This window starts after the earliest rate-5 record ended, so all of its
                    // days are billed at rate 5.
                    if ((__Date)oDCdatumOd.Value > CToD(cDovoz5))
                    {
                        if ((bool)lzobrazOznam)
                        {
                            cOznam = GBolaKopia5 ? "Nový záznam " : "Oprava ";
                            OZT(cOznam + "Rodcis1=" + AllTrim(Str(nRecOut)), "Záznam so sadzbou 5 eur už existuje " + cDovoz5 + "\r\n" + "\r\n" +
                                "Dátum od " + DToC((__Date)oDCdatumOd.Value) + " je väčší ako " + cDovoz5 + " - sadzba je 5 Eur");
                        }
                        RateEdit.Value = 5;
                        oDCPocet.Value = DayCountEdit.Value;
                    }
                    else if (oDCrodcis1.Value == nRecOut && oDCdatumOd.Value == CToD(cDovoz5_od))
                    {
                        // oprava oDCpocet tohoto zaznamu
                        if ((bool)lzobrazOznam)
                        {
                            cOznam = GBolaKopia5 ? "Nový záznam " : "Oprava ";
                            OZT(cOznam + "Rodcis1=" + AllTrim(Str(nRecOut)), "Tento záznam je prvý záznam so sadzbou 5 eur" + "\r\n" + "\r\n" + " Sadzba zostáva 5 Eur");
                        }
                        oDCPocet.Value = lpocetdovoz_celkom - 5;
                        if (oDCPocet.Value <= 0)
                        {
                            oDCPocet.Value = 0;
                            RateEdit.Value = 0;
                            if ((bool)lzobrazOznam)
                            {
                                cOznam = "Rodcis1=" + AllTrim(Str(nRecOut)) + " Tento záznam je prvý záznam so sadzbou 5 eur" + "\r\n" + "\r\n";
                                cOznam += " pôvodný počet dní>5 sa zmenil na menší ako 5, sadzba bude 0 ";
                                OZT(GBolaKopia5 ? "Nový záznam " : "Oprava ", cOznam);
                            }
                        }
                    }
                    else if ((__Date)oDCdatumOd.Value < CToD(cDovoz5))
                    {
                        OZT("nemalo by nastať", "Nový záznam aj oprava je blokovaná pre dátum ");
                        if ((bool)lzobrazOznam)
                        {
                            cOznam = "Rodcis1=" + AllTrim(Str(nRecOut));
                            OZT((GBolaKopia5 ? "Nový záznam " : "Oprava ") + cOznam, "Záznam so sadzbou 5 eur už existuje " + cDovoz5 + "\r\n" + "\r\n" +
                                "Dátum od " + DToC((__Date)oDCdatumOd.Value) + " je menší  ako " + cDovoz5 + " - sadzba je 0 Eur");
                        }
                        RateEdit.Value = 0;
                        // dovoz ma nizsie cislo, sadzba  je 0e
                    }
                    else
                    {
                        // Any remaining combination of dates only produces a message and changes
                        // no values.
                        OZT((GBolaKopia5 ? "Nový záznam " : "Oprava ") + "Upozornenie", "Neznáma možnosť pre Len(aDovoz5)>0  a opravu " + "\r\n" +
                            AllTrim(Str(nRecOut)) + "\r\n" + " datumod:" + DToC((__Date)oDCdatumOd.Value) + "\r\n" + " dovozdatum5:" + cDovoz5_od);
                    }
                }
            }
        }

        // These fields are only shown here; hiding them is left to PreValidate.
        if (PaidPenaltiesEdit.Value > 0)
        {
            PaidPenaltiesEdit.Show();
            oDCtxtPocDni6.Show();
            oDCPokuty.Show();
            oDCtxtPocDni7.Show();
        }

        // Consistency check: the rate-5 entries of other records plus this record's count must
        // equal the total minus 5 (or 0 when the total is 5 or less). For example, 0 + 2 = 7 - 5.
        // A mismatch only produces a message.
        if (lpocetdovoz_celkom <= 5)
        {
            if (!(lpocet5_sql + oDCPocet.Value == 0))
            {
                OZT("xxxxxxxxxx Chyba xxxxxxxxxx", "xxxxxxxxxxx  Celkový pOčet vjazdov =" + AllTrim(Str(lpocetdovoz_celkom)) + " je menší ako 5, počet vjazdov za 5 eur sa nerovná 0");
            }
        }
        else
        {
            if (!(lpocetdovoz_celkom - 5 == lpocet5_sql + oDCPocet.Value))
            {
                cOznam = "Celkový pOčet vjazdov za 5 Eur (lpocet5_sql+oDCpocet:Value)=" + AllTrim(Str(lpocet5_sql)) + "+" + AllTrim(Str(oDCPocet.Value)) + "=" + AllTrim(Str(lpocet5_sql + oDCPocet.Value)) + "\r\n";
                cOznam += "sa nerovná" + "\r\n";
                cOznam += "celkový celkový počet-5(lpocetdovoz_celkom-5)=" + AllTrim(Str(lpocetdovoz_celkom - 5));
                OZT("xxxxxxxx Oznam xxxxxxxxxxxx", "xxxxxxxxxxx " + cOznam);
            }
        }

        // When a rate-5 count exists, only that count is billed; otherwise the whole day count is
        // billed at the current rate.
        if (oDCPocet.Value > 0)
        {
            oDCPocet.Show();
            oDCtxtPocDni5.Show();
            oDCPoplatok.Value = EuroOdsekni(oDCPocet.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
        }
        else
        {
            oDCPoplatok.Value = EuroOdsekni(DayCountEdit.Value * oDCPocetVozidiel.Value * RateEdit.Value) + oDCkarta.Value;
        }
        return default(__Usual);
    }

    /// <summary>
    /// The base PreValidate runs first. The shell window then receives the listed controls through
    /// a late-bound ShowUpvs call.
    /// </summary>
    public override __Usual PreValidate(params __Usual[] x)
    {
        base.PreValidate();
        Send(oShellOkno, "ShowUpvs", oDCpopis_ws, oDCtyp_ws, oDCtxttyp_ws, IdUpvsEdit, oDCtxtid_upvs, oDCDatumPodania, oDCtxtDatumPodania, oDCCasPodania, oDCtxtCasPodania, oDCFormaVystupu, oDCtxtFormaVystupu,
            oDCGroupUpvs, oDCDatumPrevzatia, oDCtxtDatumPrevzatia, oDCDatumNotifikacie, oDCtxtDatumNotifikacie, oDCPocetPriloh, oDCtxtPocetPriloh, oCCbtnZobrazPrilohy, oDCRODCIS, oDCSC_KS);
        // Fields that depend on earlier entries or on the rate-5 count are visible only when their
        // values are positive.
        if (PaidPenaltiesEdit.Value > 0)
        {
            PaidPenaltiesEdit.Show();
            oDCtxtPocDni6.Show();
            oDCPokuty.Show();
            oDCtxtPocDni7.Show();
        }
        else
        {
            PaidPenaltiesEdit.Hide();
            oDCtxtPocDni6.Hide();
            oDCPokuty.Hide();
            oDCtxtPocDni7.Hide();
        }

        if (oDCPocet.Value > 0)
        {
            oDCPocet.Show();
            oDCtxtPocDni5.Show();
        }
        else
        {
            oDCPocet.Hide();
            oDCtxtPocDni5.Hide();
        }
        ShowHideZanik();
        // Uses an inexact string comparison on the caption. In correction mode the figures are
        // recalculated on opening and the window is flagged as changed.
        if (__Usual.__InexactEquals(Caption, "[Vjazd - oprava]"))
        {
            PrepocetDane();
            BolaZmena = true;
        }
        return default(__Usual);
    }
}
