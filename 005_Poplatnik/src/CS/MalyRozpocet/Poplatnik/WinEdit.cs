/*
 * Checks the street entered in the WinEdit form before saving, returning false to stop the save
 * and true to let it continue.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

/// <summary>
/// The WinEdit DataWindow Window Class.<br/>
/// </summary>
public partial class WinEdit : DataWindow
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OverUlicu(params __Usual[] args)
    {
        string cUlic = "";
        string cNazUlic = "";
        string cObecNazov = "";
        string cCisorient = "";
        int nRodCis;
        int nCislo_CRu;
        int nVys;

        // Kontrola ulice
        cUlic = XSharp.Core.Functions.AllTrim((string)oDCulica.Value);
        cNazUlic = XSharp.Core.Functions.AllTrim((string)CityEdit.Value);
        cCisorient = XSharp.Core.Functions.AllTrim((string)oDCcisul.Value);
        nRodCis = (int)oDCRodcis.Value;

        if (G_Bratislava)
        {
            // AScan returns 0 when the trimmed street is missing from A_CISULIC, so only a
            // non-empty, unlisted street reaches the prompt.
            if (G_CISULIC && !Empty(cUlic) && AScan(A_CISULIC, cUlic) == 0)
            {
                if (XSharp.Core.Functions.At("Bratislava", cNazUlic) != 0)
                {
                    cObecNazov = "Zadaná ulica neexistuje v císelníku ulíc!\r\n";
                    cObecNazov += "Chceš napriek tomu pokracovat v zápise?";

                    // oHodinyOkno is hidden before the question dialog is shown.
                    Send(oHodinyOkno, "hide");
                    if (!(bool)OznamOtazka("Upozornenie", cObecNazov))
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            // A result of -1 from KontrolaUliceCezEvidObyv aborts the save; any other value is
            // used as a municipality number.
            nVys = (int)KontrolaUliceCezEvidObyv(cUlic, cCisorient, cNazUlic);
            if (nVys == -1)
            {
                return false;
            }

            // Reads the obecp already stored in evidpopl for this rodcis, looked up with the
            // trimmed number text.
            nCislo_CRu = (int)SelectValueNumeric("evidpopl", "obecp", "rodcis=" + XSharp.Core.Functions.AllTrim(Str(nRodCis)));
            if (nVys != nCislo_CRu)
            {
                // Only a changed municipality number is passed on to oTPPRECHBYDLISKO.
                oTPPRECHBYDLISKO.NaplnPrechbydlisko("obecp", __Usual._NIL, nVys);
            }
        }
        return true;
    }
}
