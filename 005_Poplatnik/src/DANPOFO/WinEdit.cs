/*
 * Copies a found taxpayer record from one of two data servers into the edit window's controls and
 * returns a multi-line summary of what was filled in. NasielCentralAdress reads a central register
 * record and NasielEvObyv reads a population register record. Both read each column through
 * GetServerField, fill the name, ID, permanent address, postal code, city and birth or company
 * number, and pass the temporary address to oTPPRECHBYDLISKO. They then build the summary from the
 * controls they just set. Shared global flags decide whether the OK button is disabled, whether
 * two controls are destroyed and whether street and house number go to separate controls.
 */
using XSharp;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

public partial class WinEdit : VO.DataWindow
{
    /// <summary>
    /// Reads one column of the current record by sending FIELDGET with the field symbol to the
    /// server object through a late-bound call. The value comes back as an untyped usual, so
    /// callers cast or convert it themselves.
    /// </summary>
    private static __Usual GetServerField(__Usual server, __Symbol field)
    {
        return RT.__InternalSend(server, "FIELDGET", new __Usual[] { field });
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "dbcentral" })]
    public virtual __Usual NasielCentralAdress(params __Usual[] args)
    {
        // The server record is the first Clipper-style argument, or NIL when none is passed.
        __Usual dbcentral = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cText = "";

        // In mode "E" the OK button is disabled before any field is filled, while the record is
        // still loaded into the form.
        if (Global.Functions.pAKCIA == "E")
        {
            OkButton.Disable();
        }

        oDCIDCA.Value = GetServerField(dbcentral, FormSymbols._id_adr);

        // oDCprav must already be set before this call. When it is true the record is treated as a
        // legal entity: the company name goes into the surname control and the IČO into
        // BirthNumberEdit. When it is false, surname, first name, titles and birth number are
        // read.
        if ((bool)oDCprav.Value)
        {
            oDCPriezvisko.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._nazfir1));
        }
        else
        {
            oDCPriezvisko.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._priezvisko));
        }

        if (!Global.Functions.G_SYSTEM)
        {
            oDCFixedText19.Destroy();
            SecondaryEdit.Destroy();
        }

        if (!(bool)oDCprav.Value)
        {
            oDCMeno.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._meno));

            oDCtitul.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._titul_pred)) + " " + Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._titul_za));
        }

        if (Global.Functions.G_CISULIC)
        {
            // When G_UCT_GDPR equals "ANO", the street comes from the _ubc column; otherwise it
            // comes from _ulica_bc.
            if (RT.__StringEquals(Global.Functions.G_UCT_GDPR, "ANO"))
            {
                oDCulica.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ubc));
            }
            else
            {
                oDCulica.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ulica_bc));
            }
            oDCcisul.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._cislo_or));
        }
        else
        {
            // Without a separate house-number control, street and number are joined with one space
            // into oDCulica, and oDCcisul is not written.
            if (RT.__StringEquals(Global.Functions.G_UCT_GDPR, "ANO"))
            {
                cText = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ubc)) + " ";
            }
            else
            {
                cText = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ulica_bc)) + " ";
            }

            cText += Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._cislo_or));
            oDCulica.Value = cText;
        }

        // The postal code keeps characters 1–3 and 5–6, skipping the fifth, and is then converted
        // to a number, so "811 01" gives "81101" and then 81101.
        PostalCodeEdit.Value = RT.Val(RT.SubStr(GetServerField(dbcentral, FormSymbols._psc), 1, 3) + RT.SubStr(GetServerField(dbcentral, FormSymbols._psc), 5, 2));
        CityEdit.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._mesto));

        if ((bool)oDCprav.Value)
        {
            BirthNumberEdit.Value = Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ico_org));
        }
        else
        {
            // The slash is removed from the birth number, so "123456/7890" becomes "1234567890".
            BirthNumberEdit.Value = RT.StrTran(Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._rodcis)), "/", "");
        }

        // prechodny pobyt

        oTPPRECHBYDLISKO.NaplnPrechbydlisko("ulicap", __Usual._NIL, Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._ulica_bc1)) + " " + Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._cislo_or1)));
        // Like the street sent under "ulicap", the temporary postal code under "pscp" goes through
        // the same drop-the-fifth-character numeric conversion, and the city follows under
        // "nazovp".
        oTPPRECHBYDLISKO.NaplnPrechbydlisko("pscp", __Usual._NIL, RT.Val(RT.SubStr(GetServerField(dbcentral, FormSymbols._psc1), 1, 3) + RT.SubStr(GetServerField(dbcentral, FormSymbols._psc1), 5, 2)));
        oTPPRECHBYDLISKO.NaplnPrechbydlisko("nazovp", __Usual._NIL, Core.AllTrim((string)GetServerField(dbcentral, FormSymbols._mesto1)));

        // The summary is read back from the controls just filled, so it shows trimmed and
        // converted values rather than raw columns and has to come after the filling steps.
        cText = "Poplatník existuje v centrálnom číselníku\r\n\r\n";

        if ((bool)oDCprav.Value)
        {
            cText = cText + "Právnická osoba\r\n\r\n";

            cText += (string)("Názov=" + oDCPriezvisko.Value + "\r\n");

            cText += (string)("IČO=" + BirthNumberEdit.Value + "\r\n");
        }
        else
        {
            cText = cText + "Fyzická osoba\r\n\r\n";
            cText += (string)("Priezvisko=" + oDCPriezvisko.Value + "\r\n");
            cText += (string)("meno=" + oDCMeno.Value + "\r\n");
            cText += (string)("titul=" + oDCtitul.Value + "\r\n");
            cText += (string)("Rodné číslo=" + BirthNumberEdit.Value + "\r\n");
        }

        // The street line always appends oDCcisul after a space, including when the combined
        // format left that control with its earlier value.
        cText += (string)("Ulica=" + oDCulica.Value + " " + oDCcisul.Value + "\r\n");

        return cText;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "dbevid" })]
    public virtual __Usual NasielEvObyv(params __Usual[] args)
    {
        __Usual dbevid = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cText = "";

        if (Global.Functions.pAKCIA == "E")
        {
            OkButton.Disable();
        }

        oDCPriezvisko.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._priezvisko));
        if (!Global.Functions.G_SYSTEM)
        {
            oDCFixedText19.Destroy();
            SecondaryEdit.Destroy();
        }
        oDCMeno.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._meno));
        oDCtitul.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._titul_pred)) + " " + Core.AllTrim((string)GetServerField(dbevid, FormSymbols._titul_za));

        // The ID is copied only when the FIELDInfo query for ID_ADR returns non-NIL and the field
        // value is non-NIL and greater than zero. Otherwise oDCIDCA keeps whatever it held before.
        if (!RT.IsNil(RT.__InternalSend(dbevid, "FIELDInfo", new __Usual[] { 1, "ID_ADR" }))
            && !RT.IsNil(GetServerField(dbevid, FormSymbols._id_adr))
            && GetServerField(dbevid, FormSymbols._id_adr) > 0)
        {
            oDCIDCA.Value = GetServerField(dbevid, FormSymbols._id_adr);
        }

        if (Global.Functions.G_CISULIC)
        {
            oDCulica.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._trv_ulica));
            // The house number in this record is converted to text with Str and trimmed before it
            // is stored, because it is not cast as a string like the other columns.
            oDCcisul.Value = Core.AllTrim(RT.Str(GetServerField(dbevid, FormSymbols._trv_cislo_or)));
        }
        else
        {

            cText = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._trv_ulica)) + " ";

            cText += Core.AllTrim(RT.Str(GetServerField(dbevid, FormSymbols._trv_cislo_or)));

            oDCulica.Value = cText;
        }

        PostalCodeEdit.Value = RT.Val(RT.SubStr(GetServerField(dbevid, FormSymbols._trv_psc), 1, 3) + RT.SubStr(GetServerField(dbevid, FormSymbols._trv_psc), 5, 2));
        CityEdit.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._trv_mesto));
        // Only this register fills oDCstatt, taking it from the _statprisl column.
        oDCstatt.Value = Core.AllTrim((string)GetServerField(dbevid, FormSymbols._statprisl));

        BirthNumberEdit.Value = RT.StrTran(Core.AllTrim((string)GetServerField(dbevid, FormSymbols._rodcis)), "/", "");

        // prechodny pobyt

        oTPPRECHBYDLISKO.NaplnPrechbydlisko("ulicap", __Usual._NIL, Core.AllTrim((string)GetServerField(dbevid, FormSymbols._prech_ulica)) + " " + Core.AllTrim(RT.Str(GetServerField(dbevid, FormSymbols._prech_cislo_or))));
        oTPPRECHBYDLISKO.NaplnPrechbydlisko("pscp", __Usual._NIL, RT.Val(RT.SubStr(GetServerField(dbevid, FormSymbols._prech_psc), 1, 3) + RT.SubStr(GetServerField(dbevid, FormSymbols._prech_psc), 5, 2)));
        oTPPRECHBYDLISKO.NaplnPrechbydlisko("nazovp", __Usual._NIL, Core.AllTrim((string)GetServerField(dbevid, FormSymbols._prech_mesto)));

        // oDCprav is forced to false after filling, so a population register record always appears
        // as a natural person, matching the natural-person summary built below.
        oDCprav.Value = false;

        cText = "Poplatník existuje v Evidencii obyvateľstva\r\n\r\n";

        cText = cText + "Fyzická osoba\r\n\r\n";
        cText += (string)("Priezvisko=" + oDCPriezvisko.Value + "\r\n");
        cText += (string)("meno=" + oDCMeno.Value + "\r\n");
        cText += (string)("titul=" + oDCtitul.Value + "\r\n");
        cText += (string)("Rodné číslo=" + BirthNumberEdit.Value + "\r\n");

        cText += (string)("Ulica=" + oDCulica.Value + " " + oDCcisul.Value + "\r\n");

        return cText;
    }
}
