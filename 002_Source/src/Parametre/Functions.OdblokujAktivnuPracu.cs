/*
 * Resets the PARAMSAMO row with KOD blokuj_aktivnu_pracu to HODNOTA='N' only when
 * G_BLOKUJ_AKTIVNU_PRACU is set and G_ROK_LAST equals the year of GToDay. It then clears the flag
 * and returns true; otherwise it changes nothing and returns false.
 */
using XSharp;
using Utilities;
using static XSharp.RT.Functions;

namespace Parametre
{
    public static partial class Functions
    {
        public static __Usual OdblokujAktivnuPracu(params __Usual[] u)
        {
            if (Global.Functions.G_BLOKUJ_AKTIVNU_PRACU && Val(Global.Functions.G_ROK_LAST) == (__Usual)Year(Global.Functions.GToDay))
            {
                UTILDZN.Functions.UpdateTable("PARAMSAMO", "HODNOTA='N'", $"KOD='blokuj_aktivnu_pracu' AND A_ROK='{Global.Functions.G_ROK_LAST}'", true);
                Global.Functions.G_BLOKUJ_AKTIVNU_PRACU = false;

                return true;
            }
            else
            {
                return false;
            }
        }

        public static void DoNothing()
        {
        }

        public static void Unused()
        {
        }
    }
}
