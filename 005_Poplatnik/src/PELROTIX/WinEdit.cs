/*
 * Fills this partial window's edit controls from a record server and then, depending on a context
 * text, either offers to add the record to the user's own register, only shows a message, or
 * returns false. Every field is read through DajPole, which sends FIELDGET to the server, and
 * every call to other objects (the register window, the shell window, the server itself) goes
 * through Posli as a late-bound send. Global flags G_SYSTEM, G_DANZNEHN, G_CA, G_ROK and pAKCIA
 * decide which controls stay on the form and which path is taken. NastavRozdel and NastavxPrav
 * each set one control.
 */
using XSharp;
using VO;
using XSharp.RDD;
using RT = XSharp.RT.Functions;
using XCore = XSharp.Core.Functions;
using Glob = Global.Functions;
using Util = Utilities.Functions;

public partial class WinEdit : DataWindow
{
    /// <summary>
    /// Takes the server and the context text by position; a missing argument becomes NIL. Returns
    /// false when the user declines or pAKCIA is "E" on the default path, otherwise true.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "dbevid", "ptxt" })]
    public virtual __Usual NasielZobraz(params __Usual[] args)
    {
        int pocet = args == null ? 0 : args.Length;
        __Usual dbevid = pocet < 1 ? __Usual._NIL : args[0];
        __Usual ptxt = pocet < 2 ? __Usual._NIL : args[1];
        string cSprava = "";
        string cPtxt = "";

        // Slashes are removed only for the edit control, e.g. "123456/7890" shows as "1234567890",
        // while cPtxt below keeps the trimmed text with the slash.
        BirthNumberEdit.Value = RT.StrTran(DajPole(dbevid, FormSymbols._rc), "/", "");
        cPtxt = XCore.AllTrim((string)DajPole(dbevid, FormSymbols._rc));
        oDCrcmanzel.Value = DajPole(dbevid, FormSymbols._rcmanzel);
        // The checkbox is set by an inexact comparison of the stored value with the text ".T.",
        // not by reading a logical field.
        oDCchkZtp.Value = __Usual.__InexactEquals(DajPole(dbevid, FormSymbols._chkztp), ".T.");
        oDCdatplatztp.Value = DajPole(dbevid, FormSymbols._datplatztp);

        oDCRodcis.Value = DajPole(dbevid, FormSymbols._rodcis);
        oDCPriezvisko.Value = DajPole(dbevid, FormSymbols._priezvisko);

        if (Glob.G_SYSTEM)
        {
            if (Glob.G_DANZNEHN)
            {
                // Str pads the number, so AllTrim is needed before it is joined into the filter
                // with the global condition G_KSPodmienka.
                SecondaryEdit.Value = Util.SelectValueNumeric(Glob.G_DBESKRATKA, "rozdel", "rodcis=" + XCore.AllTrim(RT.Str(DajPole(dbevid, FormSymbols._rodcis))) + " and " + Glob.G_KSPodmienka);
            }
            else
            {
                if (!RT.Empty(Glob.G_ROZDEL))
                {
                    SecondaryEdit.Value = Util.SelectValueNumeric(Glob.G_DBESKRATKA, "rozdel", "rodcis=" + XCore.AllTrim(RT.Str(DajPole(dbevid, FormSymbols._rodcis))) + " and " + Glob.G_KSPodmienka);
                }
            }
        }
        else
        {
            // Without G_SYSTEM, the label and SecondaryEdit are destroyed instead of being filled.
            oDCFixedText19.Destroy();
            SecondaryEdit.Destroy();
        }

        if (Glob.G_CA)
        {
            oDCIDCA.Value = DajPole(dbevid, FormSymbols._idca);
        }

        bool lOmPrav = RT.Empty(oDCMeno.Value);

        oDCMeno.Value = DajPole(dbevid, FormSymbols._meno);
        oDCtitul.Value = DajPole(dbevid, FormSymbols._titul);
        oDCObec.Value = DajPole(dbevid, FormSymbols._obec);
        PostalCodeEdit.Value = DajPole(dbevid, FormSymbols._psc);
        CityEdit.Value = DajPole(dbevid, FormSymbols._nazov);
        oDCstatt.Value = DajPole(dbevid, FormSymbols._statt);
        oDCTelefon.Value = DajPole(dbevid, FormSymbols._telefon);
        oDCFax.Value = DajPole(dbevid, FormSymbols._fax);
        oDCPen_ust.Value = DajPole(dbevid, FormSymbols._pen_ust);
        oDCNSKB.Value = DajPole(dbevid, FormSymbols._nskb);
        oDCUcet.Value = DajPole(dbevid, FormSymbols._ucet);
        oDCFOico.Value = DajPole(dbevid, FormSymbols._foico);

        // The warning appears only when the original ID text has more than one character and the
        // name control already held a value.
        if (RT.Len(cPtxt) > 1 && !lOmPrav)
        {
            Util.OZT("Upozornenie RČ/IČO : " + cPtxt, "Je zadané RČ/IČO - údaje poplatníka je možné upraviť až po zaradení poplatníka do evidencie.");
        }

        // osob.prechbydlisko
        oTPPRECHBYDLISKO.NaplnPrechbydlisko("nasielzobraz", dbevid, __Usual._NIL);

        RozdelUlicu(dbevid);        // dbevid je tu aktualny zaznam

        oDCpozn.Value = DajPole(dbevid, FormSymbols._pozn);
        oDCprav.Value = __Usual.__InexactEquals(DajPole(dbevid, FormSymbols._prav), ".T.");

        // ptxt chooses one of three paths: "tvoja", "DZN", or any other value including NIL.
        if (__Usual.__InexactEquals(ptxt, "tvoja"))
        {
            // From G_ROK 2013 on, a confirmed record has its rodcis stored in G_RODCIS. The shell
            // commits, this window ends, and the register window is reopened with that rodcis and
            // the surname. Declining closes the server and returns false.
            if (RT.Val(Glob.G_ROK) >= 2013)
            {
                cSprava = (string)Posli(Glob.oEvidOkno, "Nasiel", dbevid);
                if (!Util.OznamOtazka("Chceš doplniť poplatníka do tvojej evidencie ?", cSprava))
                {
                    Posli(dbevid, "close");
                    return false;
                }
                Glob.G_RODCIS = (int)DajPole(dbevid, FormSymbols._rodcis);
                Posli(Glob.oShellOkno, "Commit");
                EndWindow(true);
                Posli(Glob.oShellOkno, "ReOpenEvidOkno", Glob.G_RODCIS, oDCPriezvisko.CurrentText);
                return true;
            }
            else
            {
                // Before 2013, OK is disabled and only a message is shown, so the method ends with
                // true.
                OkButton.Disable();
                cSprava = "Poplatník už existuje v tvojej evidencii poplatníkov\r\n\r\n";
                cSprava = (string)(cSprava + Posli(Glob.oEvidOkno, "Nasiel", dbevid));

                Util.OZT(BirthNumberEdit.CurrentText, cSprava);
            }
        }
        else
        {
            if (__Usual.__InexactEquals(ptxt, "DZN"))
            {
                OkButton.Disable();
                if (Glob.G_DANZNEHN)
                {
                    cSprava = "Poplatník už existuje v evidencii dane z nehnuteľností\r\n\r\n";
                }
                else
                {
                    // Only the first element of G_FORMAT goes into the text.
                    cSprava = (string)("Poplatník už existuje v celkovej evidencii " + Glob.G_FORMAT[0] + "\r\n" + "\r\n");
                }
                cSprava = (string)(cSprava + Posli(Glob.oEvidOkno, "Nasiel", dbevid));
                Util.OZT(BirthNumberEdit.CurrentText, cSprava);
            }
            else
            {
                // With pAKCIA "E", the method returns false before building any message or closing
                // the server.
                if (Glob.pAKCIA == "E")
                {
                    return false;
                }

                cSprava = "Poplatník už existuje v celkovej evidencii poplatníkov\r\n\r\n";
                cSprava = (string)(cSprava + Posli(Glob.oEvidOkno, "Nasiel", dbevid));

                if (!Util.OznamOtazka("Chceš doplniť poplatníka do tvojej evidencie poplatníkov?", cSprava))
                {
                    Posli(dbevid, "close");
                    return false;
                }
            }
        }
        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual NastavRozdel(params __Usual[] args)
    {
        // G_ROZDEL is shown when G_DANZNEHN is set, or otherwise when G_ROZDEL_PRISTUP is not
        // empty. In every other case the control keeps its value.
        if (Glob.G_DANZNEHN)
        {
            SecondaryEdit.Value = Glob.G_ROZDEL;    //zobrazenie oddielov
        }
        else
        {
            if (!RT.Empty(Glob.G_ROZDEL_PRISTUP))
            {
                SecondaryEdit.Value = Glob.G_ROZDEL;
            }
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual NastavxPrav(params __Usual[] args)
    {
        // Returns the window itself, so calls can be chained.
        oDCprav.Value = true;
        return this;
    }

    /// <summary>
    /// Reads a field by symbol through a late-bound FIELDGET, so any object that answers FIELDGET
    /// can serve as the server.
    /// </summary>
    private static __Usual DajPole(__Usual server, __Symbol pole)
    {
        return RT.__InternalSend(server, "FIELDGET", new __Usual[] { pole });
    }

    /// <summary>
    /// Sends the named method with the given arguments. The result comes back as a usual, which
    /// callers cast to string where they build messages.
    /// </summary>
    private static __Usual Posli(__Usual ciel, string metoda, params __Usual[] parametre)
    {
        return RT.__InternalSend(ciel, metoda, parametre);
    }
}
