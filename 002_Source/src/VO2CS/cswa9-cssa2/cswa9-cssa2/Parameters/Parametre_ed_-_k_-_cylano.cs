/*
 * Handles a button that moves outstanding balances from year G_ROK_OLD into year G_ROK, after an
 * optional equality check and a yes/no prompt, then reports success or failure.
 */
using System.Windows.Forms;
using XSharp;
using static XSharp.Core.Functions;
using static Global.Functions;
using static Utilities.Functions;
public partial class ParamOkno : VO.DialogWindow
{
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual btnPrenosNedopl(params __Usual[] u)
    {
        bool lKontNedopl;
        if (G_IbaCitanie) {
            return this;
        }
        // When G_KODY_ROZNE contains "old_dzn", the comparison is skipped and false leads straight
        // to the prompt.
        if (At("old_dzn", G_KODY_ROZNE) != 0) {
            lKontNedopl = false;
        } else {
            lKontNedopl = KontrolaPrenosuNedoplatku(true);
        }
        // P_ERROR is checked after the comparison so that a failed check stops the transfer.
        if (P_ERROR) {
            return this;
        }
        if (lKontNedopl) {
            OZT("Oznam", "Nedoplatok roku " + G_ROK_OLD + " sa rovná nedoplatku roku " + G_ROK + "\nPrevod nedoplatkov nie je nutný");
            return this;
        }
        if (!OznamOtazka("Oznam", "Chceš prevod nedoplatkov z roku " + G_ROK_OLD + " do roku " + G_ROK + " ?")) {
            return this;
        }
        // lKontNedopl is always false here, because a true value returned above.
        if (PrevodNedoplatkov(lKontNedopl)) {
            OZT("Prevod nedoplatkov", "Prevod nedoplatkov bol vykonaný");
        } else {
            OZT("Chyba pri prevode nedoplatkov", "Prevod nedoplatkov nebol vykonaný");
        }
        return this;
    }
}
