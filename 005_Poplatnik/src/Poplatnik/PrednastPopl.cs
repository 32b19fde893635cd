/*
 * Tidies and looks up the fields of the record being edited in this window, and writes a number
 * back into two tables. PreValidate normalizes the surname, name, title, street, city and state
 * controls. When the focused field is a street field, it fills the postal code and town from the
 * parallel arrays A_CISULIC, A_PSC and A_CISULIC1. In mode "N" it then runs
 * HladajPreRCaPriezvisko, and either closes the window or moves focus on. RozdelUlicu splits a
 * stored street field into the street and house-number controls, and ZapisCRC sends UPDATE
 * statements through oShellOkno. The methods share the window's controls and the global flags
 * G_CISULIC and G_KATASTER.
 */
using System.Linq;
using XSharp;
using XSharp.Internal;
using System.Runtime.CompilerServices;
using VO;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using static Global.Functions;

public partial class WinEdit : DataWindow
{
    /// <summary>
    /// Normalization runs on every call; the later branches depend on pAKCIA and on
    /// pFokusMenoDBFPrem, compared in lower case. The method always returns NIL, so its whole
    /// effect is on the controls and the window.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public override __Usual PreValidate(params __Usual[] f)
    {
        uint nPoz;
        string cNaz = "";

        base.PreValidate();

        // The internal birth-number button is enabled when the birth number is empty or holds only
        // "/"; nothing here disables it again.
        if (RT.Empty(BirthNumberEdit.CurrentText) || RT.__StringEquals(Core.AllTrim((string)BirthNumberEdit.CurrentText), "/"))
        {
            oCCbtnInterneRC.Enable();
        }
        // A leading space in the raw surname keeps it as typed: it is only trimmed, not
        // capitalized, as also happens when oDCprav is checked.
        if (RT.__StringEquals(RT.SubStr(oDCPriezvisko.CurrentText, 1, 1), " "))
        {
            oDCPriezvisko.CurrentText = Core.AllTrim((string)oDCPriezvisko.CurrentText);
        }
        else
        {
            if ((bool)oDCprav.Value)
            {
                oDCPriezvisko.CurrentText = Core.AllTrim((string)oDCPriezvisko.CurrentText);
            }
            else
            {
                // Upper-cases only the first character and keeps the rest, so "novak" becomes
                // "Novak" and "mcKay" becomes "McKay".
                oDCPriezvisko.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCPriezvisko.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCPriezvisko.CurrentText), 2);
            }
        }
        oDCMeno.CurrentText  = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCMeno.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCMeno.CurrentText), 2);
        oDCtitul.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCtitul.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCtitul.CurrentText), 2);
        if (RT.__StringEquals(RT.SubStr(oDCulica.CurrentText, 1, 1), " "))
        {
            oDCulica.CurrentText = Core.AllTrim((string)oDCulica.CurrentText);
        }
        else
        {
            oDCulica.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCulica.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCulica.CurrentText), 2);
        }
        oTPPRECHBYDLISKO.FPrevalWinEdit();
        CityEdit.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)CityEdit.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)CityEdit.CurrentText), 2);
        oDCstatt.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCstatt.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCstatt.CurrentText), 2);
        if (Core.Lower(pFokusMenoDBFPrem) == "ulica" || Core.Lower(pFokusMenoDBFPrem) == "cisul")
        {
            cNaz = Core.AllTrim((string)oDCulica.CurrentText);
            // AScan gives a 1-based position, or 0 when not found, so the parallel arrays are read
            // at nPoz - 1; a match at position 3 reads A_PSC[2].
            nPoz = RT.AScan(A_CISULIC, cNaz);
            if (nPoz != 0)
            {
                // Spaces are removed before Val, so a code stored as "811 01" becomes the number
                // 81101.
                PostalCodeEdit.Value = RT.Val(RT.StrTran(A_PSC[(int)nPoz - 1], " ", ""));
                CityEdit.Value = Core.AllTrim((string)((IIndexer)A_CISULIC1[(int)nPoz - 1])[1]);
                // The neighbour check covers interior matches only: with 0-based indexing,
                // A_CISULIC[nPoz] is the next entry and [nPoz - 2] the previous one, and these
                // bounds keep both in range. If either neighbour matches, a warning is shown that
                // no unique postal code can be assigned, but the values already filled stay.
                if (nPoz > 1 && nPoz < RT.Len((__Usual)A_CISULIC))
                {
                    if (__Usual.__InexactEquals(A_CISULIC[(int)nPoz], cNaz) || __Usual.__InexactEquals(A_CISULIC[(int)nPoz - 2], cNaz))
                    {
                        UTILDZN.Functions.OZT(cNaz, "Priradenie jednoznačného PSČ resp. čísla pošty nie je možné , chybné údaje je nutné opraviť manuálne");
                    }
                }
            }
        }
        if (Core.Lower(pFokusMenoDBFPrem) == "ulicap" || Core.Lower(pFokusMenoDBFPrem) == "cisulp")
        {
            oTPPRECHBYDLISKO.FPrevalWinEdit("ulicap");
        }
        if (Core.Lower(pFokusMenoDBFPrem) == "f_ulica" || Core.Lower(pFokusMenoDBFPrem) == "f_cisul")
        {
            oDCf_ulica.CurrentText = Core.Upper(RT.SubStr(Core.AllTrim((string)oDCf_ulica.CurrentText), 1, 1)) + RT.SubStr(Core.AllTrim((string)oDCf_ulica.CurrentText), 2);
            cNaz = Core.AllTrim((string)oDCf_ulica.CurrentText);
            nPoz = RT.AScan(A_CISULIC, cNaz);
            if (nPoz != 0)
            {
                // Unlike the main address, the second postal code is copied as stored, without
                // removing spaces or calling Val.
                PostalCodeEdit2.Value = A_PSC[(int)nPoz - 1];
                oDCf_mesto.Value = Core.AllTrim((string)((IIndexer)A_CISULIC1[(int)nPoz - 1])[1]);
                if (nPoz > 1 && nPoz < RT.Len((__Usual)A_CISULIC))
                {
                    if (__Usual.__InexactEquals(A_CISULIC[(int)nPoz], cNaz) || __Usual.__InexactEquals(A_CISULIC[(int)nPoz - 2], cNaz))
                    {
                        UTILDZN.Functions.OZT(cNaz, "Priradenie jednoznačného PSČ resp. čísla pošty nie je možné , chybné údaje je nutné opraviť manuálne");
                    }
                }
            }
        }

        // Every mode other than "N" ends here, after normalization.
        if (pAKCIA != "N")
        {
            return __Usual._NIL;
        }
        else if (Core.Lower(pFokusMenoDBFPrem) == "priezvisko" || Core.Lower(pFokusMenoDBFPrem) == "meno" || RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "ulica") || RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "cisul"))
        {
            // An empty surname skips the lookup.
            if (RT.Empty(Core.AllTrim((string)oDCPriezvisko.Value)))
            {
                return __Usual._NIL;
            }
            else if (__Usual.__InexactEquals(HladajPreRCaPriezvisko(), "Zaraď z celkovej evidencie"))
            {
                EndWindow(true);
            }
            else if (Core.Lower(pFokusMenoDBFPrem) == "priezvisko")
            {
                oDCMeno.SetFocus();
            }
            else if (Core.Lower(pFokusMenoDBFPrem) == "meno")
            {
                oDCtitul.SetFocus();
            }
            else if (RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "ulica"))
            {
                oDCcisul.SetFocus();
            }
            else if (RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "cisul"))
            {
                oDCObec.SetFocus();
            }
            return __Usual._NIL;
        }
        else if (RT.Len(Core.AllTrim((string)BirthNumberEdit.CurrentText)) == 0 || RT.__StringEquals(Core.AllTrim((string)BirthNumberEdit.CurrentText), "/"))
        {
            return __Usual._NIL;
        }
        else if (!RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "rc") && !RT.__StringEquals(Core.Lower(pFokusMenoDBFPrem), "foico"))
        {
            return __Usual._NIL;
        }
        else if (__Usual.__InexactNotEquals((bool)oDCprav.Value ? ".T." : ".F.", RT.IVarGet(__Usual.ToObject(RT.IVarGet(oEvidOknoBr, "Server")), "prav")) && !RT.Empty(oDCPriezvisko.Value))
        {
            return __Usual._NIL;
        }
        // The info window is hidden before the lookup; if the window stays open, focus goes to
        // oDCFOico.
        oInfoOkno.Hide();
        if (__Usual.__InexactEquals(HladajPreRCaPriezvisko(), "Zaraď z celkovej evidencie"))
        {
            EndWindow(true);
            return __Usual._NIL;
        }
        oDCFOico.SetFocus();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "dbselect" })]
    public virtual __Usual RozdelUlicu(params __Usual[] f)
    {
        // dbselect must answer FIELDGET for the ulica field.
        __Usual dbselect = f != null && f.Length >= 1 ? f[0] : __Usual._NIL;
        int i;
        string cUl = "";

        if (G_CISULIC)
        {
            cUl = Core.AllTrim((string)RT.__InternalSend(dbselect, "FIELDGET", FormSymbols._ulica));
            i = cUl.Length;
            if (i == 0)
            {
                oDCulica.Value = "";
                oDCcisul.Value = "";
                return __Usual._NIL;
            }
            // Scans backwards from the second-to-last character for the last space or dot, so the
            // last character never causes a split. For "Hlavna 12", i stops at 7, giving cisul
            // "12" and ulica "Hlavna".
            while (i > 0)
            {
                i -= 1;
                if (RT.SubStr(cUl, i, 1) == " " || RT.SubStr(cUl, i, 1) == ".")
                {
                    break;
                }
                if (i <= 0)
                {
                    break;
                }
            }
            // i == 0 means no separator was found, so the whole text becomes the street and the
            // number is cleared. A dot at position 1 gives i = 1, an empty street and the rest as
            // the number.
            if (i == 0)
            {
                oDCcisul.Value = "";
                oDCulica.Value = cUl;
            }
            else
            {
                oDCcisul.Value = RT.SubStr(cUl, i + 1);
                oDCulica.Value = RT.SubStr(cUl, 1, i - 1);
            }
        }
        else
        {
            // Without G_CISULIC, the field is not split.
            oDCulica.Value = Core.AllTrim((string)RT.__InternalSend(dbselect, "FIELDGET", FormSymbols._ulica));
            oDCcisul.Value = "";
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "prodcis", "pRC", "pPrav" })]
    public virtual __Usual ZapisCRC(params __Usual[] f)
    {
        // Returns true when G_KATASTER is off or pRC has no digits, and false as soon as one
        // StmtExec fails. Statements run before a failure are not undone here.
        int nArgs = f != null ? f.Length : 0;
        __Usual prodcis = nArgs >= 1 ? f[0] : __Usual._NIL;
        __Usual pRC = nArgs >= 2 ? f[1] : __Usual._NIL;
        __Usual pPrav = nArgs >= 3 ? f[2] : __Usual._NIL;
        bool lRet = true;
        string cString = "", cIco = "", cDic = "";
        if (!G_KATASTER)
        {
            return true;
        }
        else
        {
            cIco = Core.AllTrim((string)pRC);
            cIco = RT.StrTran(cIco, "/", "");
            // Keeps only ASCII digits, so "855123/4567" gives "8551234567", which cDic keeps.
            cIco = new string(cIco.Where(c => c >= '0' && c <= '9').ToArray());
            cDic = cIco;
            if (RT.Empty(cIco))
            {
                return true;
            }
            else if ((bool)pPrav)
            {
                // Each of the three kpv=1 updates touches only rows whose target column is still
                // 0, so values already set are not overwritten. prodcis enters the statement
                // through Str and AllTrim.
                cString = "update " + G_IKNtext + "vl set crc=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=1 and crc=0 and ico=" + cDic;
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
                cString = "update " + G_IKNtext + "vl set crc1=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=1 and crc1=0 and rci=" + cDic;
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
                cString = "update " + G_IKNtext + "uz set crc=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=1 and crc=0 and ico=" + cDic;
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
            }
            else
            {
                // Builds a six-digit key from the first six digits, lowering the third digit by 5
                // when it is 5 or more: "855123" becomes "850123". Shorter input gives a shorter
                // key.
                cIco = Core.Left(cIco, 6);
                if (RT.Val(RT.SubStr(cIco, 3, 1)) >= 5)
                {
                    cIco = RT.SubStr(cIco, 1, 2) + Core.AllTrim(RT.Str(RT.Val(RT.SubStr(cIco, 3, 1)) - 5)) + RT.SubStr(cIco, 4, 3);
                }
                // For kpv=3 rows, vl.crc and uz.crc match ico against either the full digits or
                // the key, while vl.crc1 matches rci against the key only.
                cString = "update " + G_IKNtext + "vl set crc=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=3 and crc=0 ";
                cString = cString + " and  (ico=" + cDic + " or ico=" + cIco + ")";
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
                cString = "update " + G_IKNtext + "vl set crc1=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=3 and crc1=0 ";
                cString = cString + " and  rci=" + cIco;
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
                cString = "update " + G_IKNtext + "uz set crc=" + Core.AllTrim(RT.Str(prodcis)) + " where kpv=3 and crc=0 ";
                cString = cString + " and  (ico=" + cDic + " or ico=" + cIco + ")";
                if (!(bool)RT.CSend(oShellOkno, "StmtExec", cString))
                {
                    lRet = false;
                    return lRet;
                }
            }
        }
        return lRet;
    }
}
