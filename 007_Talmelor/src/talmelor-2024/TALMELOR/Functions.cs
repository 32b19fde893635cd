/*
 * Runs SQL selects over the shared connection held in Global.Functions and hands results back
 * through by-reference arguments. SumPaidAmounts either lists every row's amount and date, or
 * totals the amounts and keeps only the first date, depending on whether a fourth argument is
 * supplied. KontrolPriradeniaNedopl runs AktualizujVymer and a pairing check in that order. Both
 * return false to tell the caller to stop.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using VO;

namespace TALMELOR
{
    public static partial class Functions
    {
        [ClipperCallingConvention(new string[] { "StmtSelect", "aUhrSuma", "aUhrDatum", "IbaSuma" })]
        public static __Usual SumPaidAmounts(params __Usual[] x)
        //  lokalizuj uhradu vo funkcii HLADAJ UHRADU
        //POZOR TOTO JE VERZIA NA SELEKCIOU, NAMIESTO SEEKU
        {
            int y;
            SQLSelect oIbaSql;
            __Float nSuma;

            // Arguments are positional and optional, and any missing one reads as NIL, so a call
            // with no arguments passes NIL as the statement.
            y = x?.Length ?? 0;
            __Usual stmtSELECT = y < 1 ? __Usual._NIL : x[0];
            __Usual aUhrSuma = y < 2 ? __Usual._NIL : x[1];
            __Usual aUhrDatum = y < 3 ? __Usual._NIL : x[2];
            __Usual lbaSuma = y < 4 ? __Usual._NIL : x[3];

            try
            {
                // Fresh empty arrays replace whatever the caller passed in, and the finally block
                // copies them back into x[1] and x[2] when those slots exist, even after an early
                // return.
                aUhrSuma = new __Array(new __Usual[0]);
                aUhrDatum = new __Array(new __Usual[0]);
                nSuma = (__Float)0;

                oIbaSql = new SQLSelect(stmtSELECT, Global.Functions.oSpojenie1);

                oIbaSql.Execute();

                if (!UtilityFunctions.Functions.ShowSelError_xide(false, false, oIbaSql))
                {
                    ((Window)Global.Functions.oInfoOkno).Hide();
                    // A reported select error hides the info window and returns false.
                    return false;
                }

                // BoF and EoF both being true means no rows came back, so the method returns false
                // and both arrays stay empty.
                if ((bool)oIbaSql.BoF && (bool)oIbaSql.EoF)
                {
                    oIbaSql.Close();
                    return false;
                }

                while (!oIbaSql.EoF)
                {
                    // With no fourth argument, each row adds one entry to each array. Otherwise
                    // rows of 10 and 15 give aUhrSuma {25}, and aUhrDatum holds only the first
                    // row's date.
                    if (lbaSuma.IsNil)
                    {
                        XSharp.RT.Functions.AAdd((__Array)aUhrSuma, oIbaSql.FIELDGET(FieldNames._suma));
                        XSharp.RT.Functions.AAdd((__Array)aUhrDatum, oIbaSql.FIELDGET(FieldNames._datprev));
                    }
                    else
                    {
                        nSuma += (__Float)oIbaSql.FIELDGET(FieldNames._suma);

                        if (XSharp.RT.Functions.Len(aUhrDatum) == 0)
                        {
                            XSharp.RT.Functions.AAdd((__Array)aUhrDatum, oIbaSql.FIELDGET(FieldNames._datprev));
                        }
                    }

                    oIbaSql.Skip();
                }
                if (!lbaSuma.IsNil)
                {
                    XSharp.RT.Functions.AAdd((__Array)aUhrSuma, nSuma);
                }


                oIbaSql.Close();
                return true;
            }
            finally { if (y >= 2) { x[1] = aUhrSuma; if (y >= 3) { x[2] = aUhrDatum; } } };
        }

        [ClipperCallingConvention(new string[] { })]
        public static __Usual KontrolPriradeniaNedopl(params __Usual[] x)
        {
            String cIdentif = "";
            cIdentif = "";
            if ((bool)(!UtilityFunctions.Functions.AktualizujVymer()))
            {
                UtilityFunctions.Functions.OZT("AktualizujVymer", "Chyba pri aktualizácii celkového výmeru");
                return false;
            }
            // The pairing check is sent by name to the record window. If it returns false, the
            // user is asked whether to continue, and answering no returns false.
            if ((bool)(!XSharp.RT.Functions.__InternalSend(Global.Functions.oEvidOkno, "Rôzne_Kontrola_párovania", true)))
            {
                if ((bool)(!UtilityFunctions.Functions.OznamOtazka("Upozornenie", "Kontrola párovania zistila chyby párovania, chceš pokračovať?")))
                {
                    return false;
                }
            }

            return true;
        }

    }
}
