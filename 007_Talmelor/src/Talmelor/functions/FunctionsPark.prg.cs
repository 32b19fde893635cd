/*
 * Builds a plain-text summary report for one of four report kinds and writes it to a file in the
 * temporary text folder. The kinds are receivables by overdue age, a status report, a balance
 * summary and the ZmluvyZostBP2 contract report. The single method first builds a header with the
 * date and time, plus an optional description and subject. It then runs one aggregate SUM query
 * over the table for the chosen kind and checks that the returned balance agrees with its
 * components, warning on a mismatch. A second pass over the same kind lays out the figures before
 * the file is written and passed to FileOpen. The return value separates three outcomes: false
 * after a query error, true when there is no data, and NIL once the report has been written.
 */
using System.Diagnostics.CodeAnalysis;
using XSharp;
using System.Linq;
using System.Windows.Forms;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;
using XSharp.RDD;
using VO;

namespace TALMELOR
{
    public static partial class Functions
    {

        /// <summary>
        /// Clipper-style entry point: the attribute maps the untyped args array onto the parameter
        /// names pDruh (report kind), ppredmet (subject filter text) and pdatumdo (cut-off date
        /// shown in titles). Any missing argument becomes NIL, so the method can be called with
        /// zero to three arguments.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "ppredmet", "pdatumdo" })]
        public static __Usual StavovaZostavaWrite(params __Usual[] args)
        {
            // A null args array counts as zero arguments, so every parameter below falls back to
            // NIL instead of indexing into null.
            int argCount = (args == null) ? 0 : args.Length;
            __Usual pDruh = (argCount < 1) ? __Usual._NIL : args[0];
            __Usual ppredmet = (argCount < 2) ? __Usual._NIL : args[1];
            __Usual pdatumdo = (argCount < 3) ? __Usual._NIL : args[2];
            SQLSelect oSel;
            // All amounts start at zero (the __Float default). A branch only reads the sums its
            // own query returns, and the layout pass prints only those, so the other fields stay
            // at zero.
            __Float saldo = default;
            __Float pohl_in = default;
            __Float pohl_out30 = default;
            __Float pohl_out60 = default;
            __Float pohl_out90 = default;
            __Float pohl_out180 = default;
            __Float pohl_out360 = default;
            __Float pohl_nad360 = default;
            __Float pohl_nad720 = default;
            __Float pohl_bez_datumu = default;
            __Float pohl_preplatok = default;
            __Float ucet = default;
            __Float predpis = default;
            __Float nedopl = default;
            __Float dovpredpis = default;
            __Float pokuta = default;
            __Float surok = default;
            __Float urok = default;
            __Float uhrady = default;
            __Float saldo_in = default;
            __Float saldo_out = default;
            __Float saldo_over = default;
            __Float ma_dat = default;
            __Float dan = default;
            __Float uhr_nedopl = default;
            __Float preplatok = default;
            string text = default;
            __Usual ltext = default;
            __Usual ttext = default;
            string tok = default;
            __Usual hlavicka = default;
            // Starts empty so the debug line below has a value even when the description lookup is
            // skipped.
            string pppov = "";
            try
            {
                text = "";
                ltext = "";
                ttext = "";
                tok = "";
                // The header always holds today's date and the current time followed by a blank
                // line; the optional description and subject lines are appended after it.
                hlavicka = "Dátum:" + DToC(Today()) + "      Čas:" + Time() + "\r\n\r\n";
                // The description and subject lines are added only when G_FORMAT_BEZ_ROK has
                // length exactly one; its first element is then the format value used in the
                // lookup.
                if (Len(G_FORMAT_BEZ_ROK) == 1)
                {
                    // Looks up the popis column in GCISPRISTUP for that format and ReportYear. The
                    // values are spliced straight into the where text inside single quotes.
                    pppov = (string)UtilityFunctions.Functions.SelectValueString(GCISPRISTUP, "popis",
                                                              "format='" + G_FORMAT_BEZ_ROK[0] + "' and a_rok='" + ReportYear + "'");
                    hlavicka = hlavicka + Space(20) + pppov;
                    hlavicka = hlavicka + "\r\n";
                    if (!Empty(ppredmet))
                    {
                        // Turns a filter expression into display text by removing the pov_ucel=
                        // prefix and then every quote. For example, pov_ucel='ABC' becomes ABC.
                        // ppredmet itself is overwritten, and the finally block copies it back
                        // into args[1].
                        ppredmet = XSharp.RT.Functions.StrTran(ppredmet, "pov_ucel=", "");
                        ppredmet = XSharp.RT.Functions.StrTran(ppredmet, "'", "");
                        hlavicka = hlavicka + Space(20) + AllTrim((string)ppredmet) + "\r\n";
                    }
                    hlavicka = hlavicka + "\r\n";
                }

                // Logs the report kind, description and subject under the DEBUG_CELKOVÝ_VÝMER tag;
                // empty values are logged as empty text.
                UtilityFunctions.Functions.debugwrite(new __Usual[] {__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "------------- StavovaZostavaWrite", "popis=" + ((!Empty(pppov)) ? pppov : ""), 

                            "pDruh=" + pDruh + " predmet=" + ((!Empty(ppredmet)) ? ppredmet : "")}) ;
                // Each kind is chosen with the Clipper-style inexact equality, so the match
                // follows that runtime's string comparison rules rather than plain ordinal
                // equality. A pDruh that matches none of the four leaves tok and the body text
                // empty.
                if (__Usual.__InexactEquals(pDruh, "PohladavkyZostava"))
                {
                    // tok is the output file name, later combined with G_TEMP_TXT.
                    tok = "PohladavkyPrehlad.txt" ;
                    text = "select sum(saldo) as saldo";
                    text = text + ",sum(pohl_in) as pohl_in";
                    text = text + ",sum(pohl_out30) as pohl_out30";
                    text = text + ",sum(pohl_out60) as pohl_out60";
                    text = text + ",sum(pohl_out90) as pohl_out90";
                    text = text + ",sum(pohl_out180) as pohl_out180";
                    text = text + ",sum(pohl_out360) as pohl_out360";
                    text = text + ",sum(pohl_outnad360) as pohl_nad360";
                    text = text + ",sum(pohl_outnad720) as pohl_nad720";
                    text = text + ",sum(pohl_bez_datumu) as pohl_bez_datumu";
                    text = text + ",sum(pohl_preplatok) as pohl_preplatok";
                    text = text + " from pohladavkyQualario" ;
                    // Every branch queries through the shared connection oSpojenie1 and reads a
                    // single row of column sums.
                    oSel = new SQLSelect(text, new __Usual((object)oSpojenie1));
                    oSel.Execute() ;
                    // When the select-error helper returns false, the method stops and returns
                    // false without writing a file.
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel)))
                        return  false ;
                    // A SUM over an empty table still yields one row, but with a null sum; a NIL
                    // saldo is therefore reported as having no receivables and the method returns
                    // true.
                    if (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._saldo), __Usual._NIL))
                     {
                        UtilityFunctions.Functions.OZT("Pohľadávky do " + pdatumdo + " pred/po splatnosti - sumárny prehľad", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    // EoF together with BoF means the result has no row at all, which is also
                    // treated as no data.
                    if (((bool)oSel.EoF) && ((bool)oSel.BoF))
                     {
                        UtilityFunctions.Functions.OZT("Pohľadávky do " + pdatumdo + " pred/po splatnosti - sumárny prehľad", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    saldo = (__Float)oSel.FIELDGET(FieldNames._saldo);
                    pohl_in = (__Float)oSel.FIELDGET(FieldNames._pohl_in);
                    pohl_out30 = (__Float)oSel.FIELDGET(FieldNames._pohl_out30);
                    pohl_out60 = (__Float)oSel.FIELDGET(FieldNames._pohl_out60);
                    pohl_out90 = (__Float)oSel.FIELDGET(FieldNames._pohl_out90);
                    pohl_out180 = (__Float)oSel.FIELDGET(FieldNames._pohl_out180);
                    pohl_out360 = (__Float)oSel.FIELDGET(FieldNames._pohl_out360);
                    pohl_nad360 = (__Float)oSel.FIELDGET(FieldNames._pohl_nad360);
                    pohl_nad720 = (__Float)oSel.FIELDGET(FieldNames._pohl_nad720);
                    pohl_bez_datumu = (__Float)oSel.FIELDGET(FieldNames._pohl_bez_datumu);
                    pohl_preplatok = (__Float)oSel.FIELDGET(FieldNames._pohl_preplatok);
                    // The balance must equal the sum of all age buckets, overpayments and undated
                    // items. Both sides are compared as Str(...,12,2) text, so only differences
                    // visible at two decimals count. For example, 100.004 and 100.00 both format
                    // as 100.00 and pass.
                    if ((Str(saldo, 12, 2) == Str(pohl_in + pohl_out30 + pohl_out60 + pohl_out90 + pohl_out180 + pohl_out360 + pohl_nad360 + pohl_nad720 + pohl_bez_datumu + pohl_preplatok, 12,
                                                 2)))
                     {
                    }
                    else
                     {
                        // A mismatch only raises a warning; the report is still built and written.
                        UtilityFunctions.Functions.OZT(new __Usual[]{pDruh + "-Upozornenie", "Saldo " + Str(saldo, 12, 2) + " sa nerovná sume pohľadávok po splatnosti " + Str(pohl_in + pohl_out30 + pohl_out60 + pohl_out90 + pohl_out180 + pohl_out360 + pohl_nad360 + pohl_nad720 + pohl_bez_datumu + pohl_preplatok, 12, 2)}) ;

                    }
                }
                else if (__Usual.__InexactEquals(pDruh, "StavovaZostava"))
                 {
                    tok = "StavovaZostavaPrehlad.txt" ;
                    text = "select sum(ma_dat) as ma_dat";
                    text = text + ",sum(uhrady) as uhrady";
                    text = text + ",sum(saldo) as saldo";
                    text = text + " from StavovaZostava" ;
                    oSel = new SQLSelect(text, new __Usual((object)oSpojenie1));
                    oSel.Execute() ;
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel)))
                        return  false ;
                    if (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._saldo), __Usual._NIL))
                     {
                        UtilityFunctions.Functions.OZT("Stavová zostava do " + pdatumdo + " - sumárny prehľad ", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    if (((bool)oSel.EoF) && ((bool)oSel.BoF))
                     {
                        UtilityFunctions.Functions.OZT("Stavová zostava do " + pdatumdo + "- sumárny prehľad ", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    saldo = (__Float)oSel.FIELDGET(FieldNames._saldo);
                    uhrady = (__Float)oSel.FIELDGET(FieldNames._uhrady);
                    ma_dat = (__Float)oSel.FIELDGET(FieldNames._ma_dat);
                    // For the status report, saldo must equal receivables minus payments. For
                    // example, ma_dat 500.00 and uhrady 120.00 must give a saldo of 380.00.
                    if ((Str(saldo, 12, 2) == Str(ma_dat - uhrady, 12, 2)))
                     {
                    }
                    else
                     {
                        // The warning lists the balance, receivables and payments separately so
                        // the user can see which side differs.
                        UtilityFunctions.Functions.OZT(new __Usual[]{pDruh + "-Upozornenie", "Saldo " + Str(saldo, 12, 2) + " sa nerovná pohľadávky " + Str(ma_dat, 12, 2) + " - úhrady  " + Str(uhrady, 12, 2)}) ;

                    }
                }
                else if (__Usual.__InexactEquals(pDruh, "SumarnaZostava"))
                 {
                    tok = "SumarnaZostavaPrehlad.txt" ;
                    text = "select sum(saldo) as saldo";
                    text = text + ",sum(predpis) as predpis";
                    text = text + ",sum(nedopl) as nedopl";
                    text = text + ",sum(dovpredpis) as dovpredpis";
                    text = text + ",sum(pokuta) as pokuta";
                    text = text + ",sum(surok) as surok";
                    text = text + ",sum(urok) as urok";
                    text = text + ",sum(uhrady) as uhrady";
                    text = text + ",sum(saldo_in) as saldo_in";
                    text = text + ",sum(saldo_out) as saldo_out";
                    text = text + ",sum(saldo_over) as saldo_over";
                    text = text + " from ZostatkyZostava" ;
                    oSel = new SQLSelect(text, new __Usual((object)oSpojenie1));
                    oSel.Execute() ;
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel)))
                        return  false ;
                    if (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._saldo), __Usual._NIL))
                     {
                        UtilityFunctions.Functions.OZT("Sumárna zostava do " + pdatumdo + " - sumárny prehľad", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    if (((bool)oSel.EoF) && ((bool)oSel.BoF))
                     {
                        UtilityFunctions.Functions.OZT("Sumárna zostava do " + pdatumdo + " - sumárny prehľad", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    saldo = (__Float)oSel.FIELDGET(FieldNames._saldo);
                    saldo_in = (__Float)oSel.FIELDGET(FieldNames._saldo_in);
                    saldo_out = (__Float)oSel.FIELDGET(FieldNames._saldo_out);
                    saldo_over = (__Float)oSel.FIELDGET(FieldNames._saldo_over);
                    predpis = (__Float)oSel.FIELDGET(FieldNames._predpis);
                    nedopl = (__Float)oSel.FIELDGET(FieldNames._nedopl);
                    dovpredpis = (__Float)oSel.FIELDGET(FieldNames._dovpredpis);
                    pokuta = (__Float)oSel.FIELDGET(FieldNames._pokuta);
                    surok = (__Float)oSel.FIELDGET(FieldNames._surok);
                    urok = (__Float)oSel.FIELDGET(FieldNames._urok);
                    uhrady = (__Float)oSel.FIELDGET(FieldNames._uhrady);
                    // The summary balance must equal the prescribed amount, arrears, additional
                    // assessment, fines, both interest kinds, minus payments, all compared at two
                    // decimals.
                    if ((Str(saldo, 12, 2) == Str(predpis + nedopl + dovpredpis + pokuta + surok + urok - uhrady, 12, 2)))
                     {
                    }
                    else
                     {
                        UtilityFunctions.Functions.OZT(new __Usual[]{pDruh + "-Upozornenie", "Saldo " + Str(saldo, 12, 2) + " sa nerovná pohľadávky " + Str(predpis + nedopl + dovpredpis + pokuta + surok + urok, 12, 2) + " - úhrady  " + Str(uhrady, 12, 2)}) ;

                    }
                }
                else if (__Usual.__InexactEquals(pDruh, "ZmluvyZostBP2"))
                 {
                    // In this table the saldo1 column is aliased to saldo and nedoplp to
                    // preplatok, so the shared field names used below apply.
                    tok = "ZmluvyZostBP2Prehlad.txt" ;
                    text = "select sum(dan) as dan";
                    text = text + ",sum(uhrady) as uhrady";
                    text = text + ",sum(nedopl) as nedopl";
                    text = text + ",sum(nedoplp) as preplatok";
                    text = text + ",sum(uhr_nedopl) as uhr_nedopl";
                    text = text + ",sum(saldo1) as saldo";
                    text = text + " from ZmluvyZostBP2" ;
                    oSel = new SQLSelect(text, new __Usual((object)oSpojenie1));
                    oSel.Execute() ;
                    if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, new __Usual((object)oSel)))
                        return  false ;
                    if (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._saldo), __Usual._NIL))
                     {
                        UtilityFunctions.Functions.OZT("Stavová zostava ZmluvyBP2 do " + pdatumdo + "  sumárny prehľad ", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    if (((bool)oSel.EoF) && ((bool)oSel.BoF))
                     {
                        UtilityFunctions.Functions.OZT("Stavová zostava ZmluvyBP2 do " + pdatumdo + "  sumárny prehľad ", "Žiadne pohľadávky") ;
                        return  true ;
                    }

                    saldo = (__Float)oSel.FIELDGET(FieldNames._saldo);
                    nedopl = (__Float)oSel.FIELDGET(FieldNames._nedopl);
                    preplatok = (__Float)oSel.FIELDGET(FieldNames._preplatok);
                    dan = (__Float)oSel.FIELDGET(FieldNames._dan);
                    uhr_nedopl = (__Float)oSel.FIELDGET(FieldNames._uhr_nedopl);
                    // The cursor is closed before the separate payment query below; the uhrady sum
                    // from this select is never read.
                    oSel.Close() ;
                    // Payments are summed again with rows whose datuhr equals 'preplatok' left
                    // out, and that figure replaces the one the main select returned.
                    uhrady = (__Float)UtilityFunctions.Functions.SelectValueNumeric("ZmluvyZostBP2", "sum(uhrady) as uhrady", "datuhr<>'preplatok'") ;
                    // Expected balance = dan + nedopl + preplatok - (uhr_nedopl + uhrady). For
                    // example, 1000 + 200 + 50 - (150 + 900) = 200.00, which must match saldo.
                    if ((Str(saldo, 12, 2) == Str(dan + nedopl + preplatok - (uhr_nedopl + uhrady), 12, 2)))
                     {
                    }
                    else
                     {
                        UtilityFunctions.Functions.OZT(new __Usual[]{"Upozornenie", "Saldo " + Str(saldo, 12, 2) + " sa nerovná pohľadávky - uhrady " + Str(dan + nedopl + preplatok - (uhr_nedopl + uhrady), 12, 2)}) ;

                    }
                }


                // Second dispatch on the same kind: it lays out the values captured above. It can
                // only be reached after the data checks, because the empty and error cases already
                // returned.
                if (__Usual.__InexactEquals(pDruh, "PohladavkyZostava"))
                 {
                    ttext = ttext + Space(10) + "Pohľadávky do " + pdatumdo + "\r\n";
                    ttext = ttext + Space(10) + "Sumárny prehľad\r\n";
                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Nezadaný dátum splatnosti                  :" + Str(pohl_bez_datumu, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky v lehote splatnosti             :" + Str(pohl_in, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti do 30 dní  :" + Str(pohl_out30, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti do 60 dní  :" + Str(pohl_out60, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti do 90 dní  :" + Str(pohl_out90, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti do 180 dní :" + Str(pohl_out180, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti do 360 dní :" + Str(pohl_out360, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti nad 360 dní:" + Str(pohl_nad360, 12, 2) + "\r\n";
                    ttext = ttext + "Pohľadávky po lehote splatnosti nad 720 dní:" + Str(pohl_nad720, 12, 2) + "\r\n";
                    ttext = ttext + "Preplatky                                  :" + Str(pohl_preplatok, 12, 2) + "\r\n";
                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Saldo                                      :" + Str(saldo, 12, 2);
                }
                else if (__Usual.__InexactEquals(pDruh, "StavovaZostava"))
                 {
                    ttext = ttext + "Stavová zostava k dátumu:" + pdatumdo + "\r\n";
                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Pohľadávky  :" + Str(ma_dat, 12, 2) + "\r\n";
                    ttext = ttext + "Úhrady      :" + Str(uhrady, 12, 2) + "\r\n";
                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Saldo       :" + Str(saldo, 12, 2);
                }
                else if (__Usual.__InexactEquals(pDruh, "SumarnaZostava"))
                 {
                    ttext = ttext + "Sumárna zostava k dátumu:" + pdatumdo + "\r\n";
                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Predpis               :" + Str(predpis, 12, 2) + "\r\n";
                    ttext = ttext + "Nedoplatok            :" + Str(nedopl, 12, 2) + "\r\n";
                    ttext = ttext + "Dovyrubený predpis    :" + Str(dovpredpis, 12, 2) + "\r\n";
                    ttext = ttext + "Pokuty                :" + Str(pokuta, 12, 2) + "\r\n";
                    ttext = ttext + "Úrok z omeškania      :" + Str(surok, 12, 2) + "\r\n";
                    ttext = ttext + "Úrok                  :" + Str(urok, 12, 2) + "\r\n";
                    // The plain payments line is printed only when both the in-term and overdue
                    // balances are zero. Otherwise the split shown after the balance replaces it.
                    if ((saldo_in != 0) || (saldo_out != 0))
                    {
                    }
                    else
                     {
                        ttext = ttext + "---------------------------------------------------------\r\n";
                        ttext = ttext + "Úhrady                :" + Str(uhrady, 12, 2) + "\r\n";
                    }

                    ttext = ttext + "---------------------------------------------------------\r\n";
                    ttext = ttext + "Saldo                 :" + Str(saldo, 12, 2);
                    if ((saldo_in != 0) || (saldo_out != 0))
                     {
                        ttext = ttext + "\r\n---------------------------------------------------------\r\n";
                        ttext = ttext + "          Preplatky:" + Str(saldo_over, 12, 2) + "\r\n";
                        ttext = ttext + "Saldo v splatnosti :" + Str(saldo_in, 12, 2) + "\r\n";
                        ttext = ttext + "Saldo po splatnosti:" + Str(saldo_out, 12, 2);
                        // The residual left after taking the overpaid, in-term and overdue parts
                        // out of the balance. For example, saldo 1000 with 600 in term, 300
                        // overdue and 100 overpaid leaves 0.
                        ucet = saldo - (saldo_in + saldo_out + saldo_over) ;
                        // A residual of zero is recognised only by its text form 0,00 or -0,00,
                        // which depends on Str using a comma as the decimal separator. The -0,00
                        // form covers a tiny negative remainder that rounds to zero.
                        if ((AllTrim(Str(ucet, 12, 2)) != "0,00") && (AllTrim(Str(ucet, 12, 2)) != "-0,00"))
                         {
                            UtilityFunctions.Functions.OZT(new __Usual[]{"Upozornenie", "saldo " + Str(saldo, 12, 2) + " sa nerovná súčtu salda v splatnosti a po splatnosti" + Str(saldo_in + saldo_out, 12, 2)}) ;

                        }
                    }

                }
                else if (__Usual.__InexactEquals(pDruh, "ZmluvyZostBP2"))
                 {
                    // Only this kind fills ltext and the other kinds fill only ttext. Because the
                    // output concatenates header, ltext and ttext, just one body ever appears.
                    ltext = ltext + Space(10) + "ZmluvyBP - pohľadávky do " + pdatumdo + "\r\n";
                    ltext = ltext + Space(10) + "Sumárny prehľad\r\n";
                    ltext = ltext + "---------------------------------------------------------\r\n";
                    ltext = ltext + "Predpis               :" + Str(dan, 12, 2) + "\r\n";
                    ltext = ltext + "Úhrady                :" + Str(uhrady, 12, 2) + "\r\n";
                    ltext = ltext + "---------------------------------------------------------\r\n";
                    ltext = ltext + "Nedoplatok            :" + Str(nedopl, 12, 2) + "\r\n";
                    ltext = ltext + "Preplatky             :" + Str(preplatok, 12, 2) + "\r\n";
                    ltext = ltext + "Úhrady nedoplatku     :" + Str(uhr_nedopl, 12, 2) + "\r\n";
                    ltext = ltext + "---------------------------------------------------------\r\n";
                    ltext = ltext + "Saldo                 :" + Str(saldo, 12, 2);
                }


                // MemoWrit replaces any earlier file of the same name in G_TEMP_TXT with the
                // header and body.
                MemoWrit(G_TEMP_TXT + "\\" + tok, (string)(hlavicka + ltext + ttext)) ;
                UtilityFunctions.Functions.FileOpen(G_TEMP_TXT + "\\" + tok) ;
                // NIL marks a successfully written report, as distinct from true (no data) and
                // false (query error).
                return  __Usual._NIL ;
            }
            finally
            {
                // ppredmet is copied back to the caller's argument slot on every exit path,
                // including the early returns. Under this calling convention, a caller that passed
                // it by reference then sees the stripped subject text.
                if (argCount >= 2)
                    args[1] = ppredmet;
            }

        }

    }
}
