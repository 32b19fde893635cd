/*
 * Computes charge amounts for the W_Verej window and writes the results back into its controls.
 * PrepocetDane chooses a rate. It either looks up oDCpopis in G_A_POPIS and takes the matching
 * G_A_PARAM1 entry, or, when TaxByDaysCheckBox is checked, uses each row's own rate field. It then
 * calls PrepocetDane0 for the base row and the PrepocetDaneN method for each period 1 to 12 whose
 * from and to dates are both filled. Each per-row method multiplies area, days and rate, subtracts
 * its optional percentage reduction and returns the amount. An omitted BezZapisu makes every
 * method store its results in the controls; any value passed there makes them only calculate and
 * return.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

/// <summary>
/// The W_Verej DataWindow Class.
/// </summary>
public partial class W_Verej : DataWindow
{
    /// <summary>
    /// Totals the base row and all periods, subtracts the overall percentage oDCperc, and compares
    /// the result with oDCuhrp_dan. Arguments arrive as a params array, so an omitted BezZapisu
    /// becomes NIL. That NIL is what the IsNil tests treat as a request to write the discount, the
    /// net amount and the balance into oDCulava, oDCP_DAN and oDCspolu.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "BezZapisu" })]
    public virtual __Usual PrepocetDane(params __Usual[] s)
    {
        __Usual bezZapisu = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        double x, y, z;
        // dan1 is initialized because the period 1 else branch clears the row's fields but does
        // not assign dan1. Without the initializer, the sum below would not be definitely assigned
        // and would not compile.
        double dan0, dan1 = 0, dan2, dan3, dan4, dan5, dan6, dan7, dan8, dan9, dan10, dan11, dan12;
        // AScan gives the 1-based position of the description in G_A_POPIS, or 0 when it is
        // absent. The parallel G_A_PARAM1 is then read at nPos - 1, so a match at position 3 reads
        // G_A_PARAM1[2].
        int nPos = (int)AScan(G_A_POPIS, oDCpopis.Value);
        double nSadzba;

        if (nPos > 0)
        {
            nSadzba = (double)G_A_PARAM1[nPos - 1];
        }
        else
        {
            nSadzba = 0;
            // With no match the rate stays 0, so unless per-day mode overrides it, every area ×
            // days × rate product is 0. OZT receives the description and a not-found message.
            OZT(oDCpopis.Value, "Popis sa nenašiel v KOEF");
        }

        // In per-day mode the rate typed into the base row wins over the looked-up coefficient.
        // Otherwise that one coefficient is reused for the base row and all twelve periods.
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nSadzba = (double)oDCSADZBA.Value;
        }

        // The base row is computed without any date test, unlike periods 1 to 12.
        dan0 = (double)PrepocetDane0(nSadzba, bezZapisu);

        // A period counts only when both its dates are non-empty. nSadzba is replaced only in
        // per-day mode, so a skipped period leaves the rate that the next active period would
        // otherwise reuse.
        if (!Empty(oDCDATUMOD1.Value) && !Empty(oDCDATUMDO1.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA1.Value;
            }
            dan1 = (double)PrepocetDane1(nSadzba, bezZapisu);
        }
        else
        {
            // These resets run even when BezZapisu is given, so a calculation-only call still
            // clears days, area, rate and amount of undated rows on screen.
            oDCDNI1.Value    = 0;
            oDCVYMERA1.Value = 0;
            oDCSADZBA1.Value = 0;
            oDCMA_DAT1.Value = 0;
        }

        if (!Empty(oDCDATUMOD2.Value) && !Empty(oDCDATUMDO2.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA2.Value;
            }
            dan2 = (double)PrepocetDane2(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI2.Value    = 0;
            oDCVYMERA2.Value = 0;
            oDCSADZBA2.Value = 0;
            oDCMA_DAT2.Value = 0;
            // From period 2 onward the dan variables have no initializer, so each else branch must
            // assign 0 for the final sum to compile.
            dan2 = 0;
        }

        if (!Empty(oDCDATUMOD3.Value) && !Empty(oDCDATUMDO3.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA3.Value;
            }
            dan3 = (double)PrepocetDane3(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI3.Value    = 0;
            oDCVYMERA3.Value = 0;
            oDCSADZBA3.Value = 0;
            oDCMA_DAT3.Value = 0;
            dan3 = 0;
        }

        if (!Empty(oDCDATUMOD4.Value) && !Empty(oDCDATUMDO4.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA4.Value;
            }
            dan4 = (double)PrepocetDane4(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI4.Value    = 0;
            oDCVYMERA4.Value = 0;
            oDCSADZBA4.Value = 0;
            oDCMA_DAT4.Value = 0;
            dan4 = 0;
        }

        if (!Empty(oDCDATUMOD5.Value) && !Empty(oDCDATUMDO5.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA5.Value;
            }
            dan5 = (double)PrepocetDane5(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI5.Value    = 0;
            oDCVYMERA5.Value = 0;
            oDCSADZBA5.Value = 0;
            oDCMA_DAT5.Value = 0;
            dan5 = 0;
        }

        if (!Empty(oDCDATUMOD6.Value) && !Empty(oDCDATUMDO6.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA6.Value;
            }
            dan6 = (double)PrepocetDane6(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI6.Value    = 0;
            oDCVYMERA6.Value = 0;
            oDCSADZBA6.Value = 0;
            oDCMA_DAT6.Value = 0;
            dan6 = 0;
        }

        if (!Empty(oDCDATUMOD7.Value) && !Empty(oDCDATUMDO7.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                // Period 7 reads its rate from, and clears, RateEdit7, DaysEdit7, AreaEdit7 and
                // AmountEdit7 rather than oDC-named fields like the other periods.
                nSadzba = (double)RateEdit7.Value;
            }
            dan7 = (double)PrepocetDane7(nSadzba, bezZapisu);
        }
        else
        {
            DaysEdit7.Value   = 0;
            AreaEdit7.Value   = 0;
            RateEdit7.Value   = 0;
            AmountEdit7.Value = 0;
            dan7 = 0;
        }

        if (!Empty(oDCDATUMOD8.Value) && !Empty(oDCDATUMDO8.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA8.Value;
            }
            dan8 = (double)PrepocetDane8(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI8.Value    = 0;
            oDCVYMERA8.Value = 0;
            oDCSADZBA8.Value = 0;
            oDCMA_DAT8.Value = 0;
            dan8 = 0;
        }

        if (!Empty(oDCDATUMOD9.Value) && !Empty(oDCDATUMDO9.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA9.Value;
            }
            dan9 = (double)PrepocetDane9(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI9.Value    = 0;
            oDCVYMERA9.Value = 0;
            oDCSADZBA9.Value = 0;
            oDCMA_DAT9.Value = 0;
            dan9 = 0;
        }

        if (!Empty(oDCDATUMOD10.Value) && !Empty(oDCDATUMDO10.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA10.Value;
            }
            dan10 = (double)PrepocetDane10(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI10.Value    = 0;
            oDCVYMERA10.Value = 0;
            oDCSADZBA10.Value = 0;
            oDCMA_DAT10.Value = 0;
            dan10 = 0;
        }

        if (!Empty(oDCDATUMOD11.Value) && !Empty(oDCDATUMDO11.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA11.Value;
            }
            dan11 = (double)PrepocetDane11(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI11.Value    = 0;
            oDCVYMERA11.Value = 0;
            oDCSADZBA11.Value = 0;
            oDCMA_DAT11.Value = 0;
            dan11 = 0;
        }

        if (!Empty(oDCDATUMOD12.Value) && !Empty(oDCDATUMDO12.Value))
        {
            if ((bool)TaxByDaysCheckBox.Value)
            {
                nSadzba = (double)oDCSADZBA12.Value;
            }
            dan12 = (double)PrepocetDane12(nSadzba, bezZapisu);
        }
        else
        {
            oDCDNI12.Value    = 0;
            oDCVYMERA12.Value = 0;
            oDCSADZBA12.Value = 0;
            oDCMA_DAT12.Value = 0;
            dan12 = 0;
        }

        // Inactive periods contribute 0, so y is the base row plus every dated period after each
        // row's own reduction.
        y = dan0 + dan1 + dan2 + dan3 + dan4 + dan5 +
            dan6 + dan7 + dan8 + dan9 + dan10 + dan11 +
            dan12;

        // The overall reduction is applied only for a positive oDCperc and, unlike the per-row
        // reductions, is not passed through EuroOdsekni. Example: a total of 200 with oDCperc 10
        // gives x = 20 and y = 180.
        if (oDCperc.Value > 0)
        {
            x = y / 100 * (double)oDCperc.Value;    // vypocita sa uhrada
        }
        else
        {
            x = 0;
        }
        y = y - x;                                   // znizi sa dan o tuto uhradu
        // z is the net amount less oDCuhrp_dan. With y = 180 and oDCuhrp_dan 50 it is 130, and it
        // turns negative when oDCuhrp_dan exceeds y.
        z = (double)(y - oDCuhrp_dan.Value);

        if (bezZapisu.IsNil)
        {
            oDCulava.Value = x;
            oDCP_DAN.Value = y;                      //  Dan bez ulavy
            oDCspolu.Value = z;                      //  Spolu
        }

        // The caller receives the net amount after the overall reduction, not the balance z.
        return y;
    }

    /// <summary>
    /// Base row amount, computed as oDCVYMERA × days × the passed rate, then reduced by oDCperc0.
    /// Unlike the numbered periods, it stores the passed rate even when the day count is 0.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane0(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        // In per-day mode the typed day count is used as is. Otherwise the count comes from
        // VypocetPoctuDni called with this row's number, 0.
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(0);
        }
        // Example: area 10, 365 days and rate 0.1 give 365 before EuroOdsekni.
        x = (double)EuroOdsekni(oDCVYMERA.Value * nPocetDni * pSadzba);
        // The reduction is taken from the already processed amount and passed through EuroOdsekni
        // again before subtraction. With 365 and oDCperc0 20, that is 73 before EuroOdsekni,
        // leaving 292.
        if (oDCperc0.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc0.Value);
            x -= y;
        }
        // Results are stored only when BezZapisu was omitted. In per-day mode the day count
        // written back is the same value just read.
        if (bezZapisu.IsNil)
        {
            oDCSADZBA.Value = pSadzba;
            oDCDNI.Value = nPocetDni;
            oDCMA_DAT.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 1 counterpart of PrepocetDane0, using its own area, days, percentage and result
    /// controls and VypocetPoctuDni(1). PrepocetDane calls it only when both period dates are
    /// filled.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane1(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI1.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(1);
        }
        x = (double)EuroOdsekni(oDCVYMERA1.Value * nPocetDni * pSadzba);
        if (oDCperc1.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc1.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            // A period with no days shows a rate of 0 instead of the rate passed in, while the
            // amount still follows area × 0 × rate.
            if (nPocetDni > 0)
            {
                oDCSADZBA1.Value = pSadzba;
            }
            else
            {
                oDCSADZBA1.Value = 0;
            }
            oDCDNI1.Value = nPocetDni;
            oDCMA_DAT1.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 10 version of the same calculation. It reads oDCVYMERA10 and oDCperc10, counts days
    /// with VypocetPoctuDni(10), and blanks the shown rate when the day count is 0.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane10(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI10.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(10);
        }
        x = (double)EuroOdsekni(oDCVYMERA10.Value * nPocetDni * pSadzba);
        if (oDCperc10.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc10.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA10.Value = pSadzba;
            }
            else
            {
                oDCSADZBA10.Value = 0;
            }
            oDCDNI10.Value = nPocetDni;
            oDCMA_DAT10.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 11 version without any percentage reduction, so the amount is EuroOdsekni of area ×
    /// days × rate alone. Example: area 4, 30 days and rate 0.5 give 60 before EuroOdsekni.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane11(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI11.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(11);
        }
        // No per-row reduction follows here, unlike periods 0 to 6 and 10.
        x = (double)EuroOdsekni(oDCVYMERA11.Value * nPocetDni * pSadzba);

        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA11.Value = pSadzba;
            }
            else
            {
                oDCSADZBA11.Value = 0;
            }
            oDCDNI11.Value = nPocetDni;
            oDCMA_DAT11.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 12 version, also without a percentage reduction. It counts days with
    /// VypocetPoctuDni(12) and stores the rate only when that count is positive.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane12(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI12.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(12);
        }
        x = (double)EuroOdsekni(oDCVYMERA12.Value * nPocetDni * pSadzba);

        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA12.Value = pSadzba;
            }
            else
            {
                oDCSADZBA12.Value = 0;
            }
            oDCDNI12.Value = nPocetDni;
            oDCMA_DAT12.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 2 version: it reads area from oDCVYMERA2, counts days with VypocetPoctuDni(2) and
    /// applies oDCperc2 as its reduction.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane2(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI2.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(2);
        }
        x = (double)EuroOdsekni(oDCVYMERA2.Value * nPocetDni * pSadzba);
        if (oDCperc2.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc2.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA2.Value = pSadzba;
            }
            else
            {
                oDCSADZBA2.Value = 0;
            }
            oDCDNI2.Value = nPocetDni;
            oDCMA_DAT2.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 3 version: it reads area from oDCVYMERA3, counts days with VypocetPoctuDni(3) and
    /// applies oDCperc3 as its reduction.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane3(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI3.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(3);
        }
        x = (double)EuroOdsekni(oDCVYMERA3.Value * nPocetDni * pSadzba);
        if (oDCperc3.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc3.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA3.Value = pSadzba;
            }
            else
            {
                oDCSADZBA3.Value = 0;
            }
            oDCDNI3.Value = nPocetDni;
            oDCMA_DAT3.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 4 version: it reads area from oDCVYMERA4, counts days with VypocetPoctuDni(4) and
    /// applies oDCperc4 as its reduction.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane4(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI4.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(4);
        }
        x = (double)EuroOdsekni(oDCVYMERA4.Value * nPocetDni * pSadzba);
        if (oDCperc4.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc4.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA4.Value = pSadzba;
            }
            else
            {
                oDCSADZBA4.Value = 0;
            }
            oDCDNI4.Value = nPocetDni;
            oDCMA_DAT4.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 5 version: it reads area from oDCVYMERA5, counts days with VypocetPoctuDni(5) and
    /// applies oDCperc5 as its reduction.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane5(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI5.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(5);
        }
        x = (double)EuroOdsekni(oDCVYMERA5.Value * nPocetDni * pSadzba);
        if (oDCperc5.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc5.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA5.Value = pSadzba;
            }
            else
            {
                oDCSADZBA5.Value = 0;
            }
            oDCDNI5.Value = nPocetDni;
            oDCMA_DAT5.Value = x;
        }

        return x;
    }

    /// <summary>
    /// Period 6 version: it reads area from oDCVYMERA6, counts days with VypocetPoctuDni(6) and
    /// applies oDCperc6 as its reduction.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pSadzba", "BezZapisu" })]
    public virtual __Usual PrepocetDane6(params __Usual[] s)
    {
        __Usual pSadzba = s != null && s.Length >= 1 ? s[0] : __Usual._NIL;
        __Usual bezZapisu = s != null && s.Length >= 2 ? s[1] : __Usual._NIL;
        double x, y;
        int nPocetDni;
        if ((bool)TaxByDaysCheckBox.Value)
        {
            nPocetDni = (int)oDCDNI6.Value;
        }
        else
        {
            nPocetDni = (int)VypocetPoctuDni(6);
        }
        x = (double)EuroOdsekni(oDCVYMERA6.Value * nPocetDni * pSadzba);
        if (oDCperc6.Value > 0)
        {
            y = (double)EuroOdsekni(x / 100 * (double)oDCperc6.Value);
            x -= y;
        }
        if (bezZapisu.IsNil)
        {
            if (nPocetDni > 0)
            {
                oDCSADZBA6.Value = pSadzba;
            }
            else
            {
                oDCSADZBA6.Value = 0;
            }
            oDCDNI6.Value = nPocetDni;
            oDCMA_DAT6.Value = x;
        }

        return x;
    }
}
