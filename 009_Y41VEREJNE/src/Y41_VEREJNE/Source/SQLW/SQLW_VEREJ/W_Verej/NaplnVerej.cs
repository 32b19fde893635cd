/*
 * Fills the W_Verej window's controls from one record of a server object. Each field is read by
 * name through IVarGet and written into the Value of a matching control. NaplnVerej takes an
 * optional server argument. When that argument is missing or NIL, it uses the server of
 * oAktBrowser instead, and only in that case it also refreshes two dependent views keyed by the
 * values just loaded into oDCRODCIS and oDCrodcis1. After the controls are filled, the resolved
 * server and a fixed list of controls go to NaplnUpvs on the object in
 * Global.Functions.oShellOkno. The method returns NIL and writes the resolved server back into the
 * caller's argument slot.
 */
using System.Runtime.CompilerServices;
using XSharp.Core;
using XSharp;
using static XSharp.RT.Functions;
using USUAL = XSharp.__Usual;

public partial class W_Verej : VO.DataWindow
{
    /// <summary>
    /// The attribute names one declared parameter, pserver, and callers pass it positionally in the
    /// params array s. So s[0] is pserver, and any further elements are ignored by this method.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "pserver" })]
    public virtual USUAL NaplnVerej([CompilerGenerated] params USUAL[] s)
    {
        // length counts the arguments actually supplied. It is used both to pick eApi and to
        // decide in the finally block whether there is a slot to write back into.
        int length;
        // A null params array is treated as a call with no arguments (length 0), so later code
        // never indexes into null.
        if (s == null)
        {
            length = 0;
        }
        else
        {
            length = s.Length;
        }
        USUAL eApi;
        // With no argument, eApi starts as NIL. A call with no arguments therefore takes the same
        // fallback path as an explicit NIL.
        if (length < 1)
        {
            eApi = USUAL._NIL;
        }
        else
        {
            eApi = s[0];
        }
        USUAL result;
        // The try/finally ensures that the replacement of eApi is copied back into s[0] even if
        // one of the field reads or sends below throws. In that case result is never assigned and
        // the exception propagates.
        try
        {
            bool flag = false;
            // An inexact comparison against NIL selects the fallback. flag records that the
            // fallback was taken, because the view refresh further down runs only in that case.
            if (USUAL.__InexactEquals(eApi, USUAL._NIL))
            {
                flag = true;
                // eApi itself is overwritten with the browser's server. That same value is later
                // passed to NaplnUpvs and stored back into s[0], so a caller that passed NIL gets
                // the browser's server in its argument.
                eApi = IVarGet(this.oAktBrowser, "server");
            }
            // The server is handled as a plain object and every field is fetched late-bound by its
            // string name. Renaming a field or control is not checked at build time and shows up
            // only when this line runs.
            object oServer = USUAL.ToObject(eApi);
            this.oDCRODCIS.Value = IVarGet(oServer, "rodcis");
            this.oDCrodcis1.Value = IVarGet(oServer, "rodcis1");
            this.oDCPRIEZVISKO.Value = IVarGet(oServer, "priezvisko");
            this.oDCKs.Value = IVarGet(oServer, "ks");
            // The checkbox receives a logical: true only when the prav field compares equal to the
            // text ".T." under the inexact comparison. Otherwise it receives false.
            this.oDCprav.Value = USUAL.__InexactEquals(IVarGet(oServer, "prav"), ".T.");
            // The cast requires r_z to hold a string. AllTrim strips leading and trailing blanks,
            // so a padded value such as "  A  " is shown as "A". The same trim pattern is used for
            // the other text fields below.
            this.oDCR_Z.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "r_z")));
            this.oDCDAT_ROZ.Value = IVarGet(oServer, "dat_roz");
            this.oDCVYUZITIE.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "vyuzitie")));
            this.oDCUmiestnenie.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "umiestnenie")));
            this.oDCciskon.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "ciskon")));
            // The ztp field feeds TaxByDaysCheckBox. Here the control name does not follow the
            // field name, so a search by field name will not find this control.
            this.TaxByDaysCheckBox.Value = IVarGet(oServer, "ztp");
            this.oDCpopis.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "popis")));
            this.oDCziadost.Value = IVarGet(oServer, "ziadost");
            this.oDCsplatnost.Value = IVarGet(oServer, "splatnost");
            this.oDCdatohlasod.Value = IVarGet(oServer, "datohlasod");
            this.oDCdatohlasdo.Value = IVarGet(oServer, "datohlasdo");
            this.oDCpovolvymera.Value = IVarGet(oServer, "povolvymera");
            // The following block repeats one group of fourteen fields thirteen times: first
            // without a suffix, then with suffixes 1 to 12. Each group has datumod, datumdo, dni,
            // vymera, sadzba and ma_dat, followed by seven weekday checkboxes and chkPracdni.
            // Adding a group means adding all fourteen lines with the new suffix.
            this.oDCDATUMOD.Value = IVarGet(oServer, "datumod");
            this.oDCDATUMDO.Value = IVarGet(oServer, "datumdo");
            this.oDCDNI.Value = IVarGet(oServer, "dni");
            this.oDCVYMERA.Value = IVarGet(oServer, "vymera");
            this.oDCSADZBA.Value = IVarGet(oServer, "sadzba");
            this.oDCMA_DAT.Value = IVarGet(oServer, "ma_dat");
            this.oDCchkPondelok.Value = IVarGet(oServer, "chkPondelok");
            this.oDCchkUtorok.Value = IVarGet(oServer, "chkUtorok");
            this.oDCchkStreda.Value = IVarGet(oServer, "chkStreda");
            this.oDCchkStvrtok.Value = IVarGet(oServer, "chkStvrtok");
            this.oDCchkPiatok.Value = IVarGet(oServer, "chkPiatok");
            this.oDCchkSobota.Value = IVarGet(oServer, "chkSobota");
            this.oDCchkNedela.Value = IVarGet(oServer, "chkNedela");
            // The field name is chkPracdni while the control is oDCchkPracDni. The two differ in
            // case here and in every numbered group.
            this.oDCchkPracDni.Value = IVarGet(oServer, "chkPracdni");
            this.oDCDATUMOD1.Value = IVarGet(oServer, "datumod1");
            this.oDCDATUMDO1.Value = IVarGet(oServer, "datumdo1");
            this.oDCDNI1.Value = IVarGet(oServer, "dni1");
            this.oDCVYMERA1.Value = IVarGet(oServer, "vymera1");
            this.oDCSADZBA1.Value = IVarGet(oServer, "sadzba1");
            this.oDCMA_DAT1.Value = IVarGet(oServer, "ma_dat1");
            this.oDCchkPondelok1.Value = IVarGet(oServer, "chkPondelok1");
            this.oDCchkUtorok1.Value = IVarGet(oServer, "chkUtorok1");
            this.oDCchkStreda1.Value = IVarGet(oServer, "chkStreda1");
            this.oDCchkStvrtok1.Value = IVarGet(oServer, "chkStvrtok1");
            this.oDCchkPiatok1.Value = IVarGet(oServer, "chkPiatok1");
            this.oDCchkSobota1.Value = IVarGet(oServer, "chkSobota1");
            this.oDCchkNedela1.Value = IVarGet(oServer, "chkNedela1");
            this.oDCchkPracDni1.Value = IVarGet(oServer, "chkPracdni1");
            this.oDCDATUMOD2.Value = IVarGet(oServer, "datumod2");
            this.oDCDATUMDO2.Value = IVarGet(oServer, "datumdo2");
            this.oDCDNI2.Value = IVarGet(oServer, "dni2");
            this.oDCVYMERA2.Value = IVarGet(oServer, "vymera2");
            this.oDCSADZBA2.Value = IVarGet(oServer, "sadzba2");
            this.oDCMA_DAT2.Value = IVarGet(oServer, "ma_dat2");
            this.oDCchkPondelok2.Value = IVarGet(oServer, "chkPondelok2");
            this.oDCchkUtorok2.Value = IVarGet(oServer, "chkUtorok2");
            this.oDCchkStreda2.Value = IVarGet(oServer, "chkStreda2");
            this.oDCchkStvrtok2.Value = IVarGet(oServer, "chkStvrtok2");
            this.oDCchkPiatok2.Value = IVarGet(oServer, "chkPiatok2");
            this.oDCchkSobota2.Value = IVarGet(oServer, "chkSobota2");
            this.oDCchkNedela2.Value = IVarGet(oServer, "chkNedela2");
            this.oDCchkPracDni2.Value = IVarGet(oServer, "chkPracdni2");
            this.oDCDATUMOD3.Value = IVarGet(oServer, "datumod3");
            this.oDCDATUMDO3.Value = IVarGet(oServer, "datumdo3");
            this.oDCDNI3.Value = IVarGet(oServer, "dni3");
            this.oDCVYMERA3.Value = IVarGet(oServer, "vymera3");
            this.oDCSADZBA3.Value = IVarGet(oServer, "sadzba3");
            this.oDCMA_DAT3.Value = IVarGet(oServer, "ma_dat3");
            this.oDCchkPondelok3.Value = IVarGet(oServer, "chkPondelok3");
            this.oDCchkUtorok3.Value = IVarGet(oServer, "chkUtorok3");
            this.oDCchkStreda3.Value = IVarGet(oServer, "chkStreda3");
            this.oDCchkStvrtok3.Value = IVarGet(oServer, "chkStvrtok3");
            this.oDCchkPiatok3.Value = IVarGet(oServer, "chkPiatok3");
            this.oDCchkSobota3.Value = IVarGet(oServer, "chkSobota3");
            this.oDCchkNedela3.Value = IVarGet(oServer, "chkNedela3");
            this.oDCchkPracDni3.Value = IVarGet(oServer, "chkPracdni3");
            this.oDCDATUMOD4.Value = IVarGet(oServer, "datumod4");
            this.oDCDATUMDO4.Value = IVarGet(oServer, "datumdo4");
            this.oDCDNI4.Value = IVarGet(oServer, "dni4");
            this.oDCVYMERA4.Value = IVarGet(oServer, "vymera4");
            this.oDCSADZBA4.Value = IVarGet(oServer, "sadzba4");
            this.oDCMA_DAT4.Value = IVarGet(oServer, "ma_dat4");
            this.oDCchkPondelok4.Value = IVarGet(oServer, "chkPondelok4");
            this.oDCchkUtorok4.Value = IVarGet(oServer, "chkUtorok4");
            this.oDCchkStreda4.Value = IVarGet(oServer, "chkStreda4");
            this.oDCchkStvrtok4.Value = IVarGet(oServer, "chkStvrtok4");
            this.oDCchkPiatok4.Value = IVarGet(oServer, "chkPiatok4");
            this.oDCchkSobota4.Value = IVarGet(oServer, "chkSobota4");
            this.oDCchkNedela4.Value = IVarGet(oServer, "chkNedela4");
            this.oDCchkPracDni4.Value = IVarGet(oServer, "chkPracdni4");
            this.oDCDATUMOD5.Value = IVarGet(oServer, "datumod5");
            this.oDCDATUMDO5.Value = IVarGet(oServer, "datumdo5");
            this.oDCDNI5.Value = IVarGet(oServer, "dni5");
            this.oDCVYMERA5.Value = IVarGet(oServer, "vymera5");
            this.oDCSADZBA5.Value = IVarGet(oServer, "sadzba5");
            this.oDCMA_DAT5.Value = IVarGet(oServer, "ma_dat5");
            this.oDCchkPondelok5.Value = IVarGet(oServer, "chkPondelok5");
            this.oDCchkUtorok5.Value = IVarGet(oServer, "chkUtorok5");
            this.oDCchkStreda5.Value = IVarGet(oServer, "chkStreda5");
            this.oDCchkStvrtok5.Value = IVarGet(oServer, "chkStvrtok5");
            this.oDCchkPiatok5.Value = IVarGet(oServer, "chkPiatok5");
            this.oDCchkSobota5.Value = IVarGet(oServer, "chkSobota5");
            this.oDCchkNedela5.Value = IVarGet(oServer, "chkNedela5");
            this.oDCchkPracDni5.Value = IVarGet(oServer, "chkPracdni5");
            this.oDCDATUMOD6.Value = IVarGet(oServer, "datumod6");
            this.oDCDATUMDO6.Value = IVarGet(oServer, "datumdo6");
            this.oDCDNI6.Value = IVarGet(oServer, "dni6");
            this.oDCVYMERA6.Value = IVarGet(oServer, "vymera6");
            this.oDCSADZBA6.Value = IVarGet(oServer, "sadzba6");
            this.oDCMA_DAT6.Value = IVarGet(oServer, "ma_dat6");
            this.oDCchkPondelok6.Value = IVarGet(oServer, "chkPondelok6");
            this.oDCchkUtorok6.Value = IVarGet(oServer, "chkUtorok6");
            this.oDCchkStreda6.Value = IVarGet(oServer, "chkStreda6");
            this.oDCchkStvrtok6.Value = IVarGet(oServer, "chkStvrtok6");
            this.oDCchkPiatok6.Value = IVarGet(oServer, "chkPiatok6");
            this.oDCchkSobota6.Value = IVarGet(oServer, "chkSobota6");
            this.oDCchkNedela6.Value = IVarGet(oServer, "chkNedela6");
            this.oDCchkPracDni6.Value = IVarGet(oServer, "chkPracdni6");
            // Group 7 follows the same field pattern, but its days, area, rate and amount go to
            // DaysEdit7, AreaEdit7, RateEdit7 and AmountEdit7 rather than the oDC-prefixed names
            // used in the other groups.
            this.oDCDATUMOD7.Value = IVarGet(oServer, "datumod7");
            this.oDCDATUMDO7.Value = IVarGet(oServer, "datumdo7");
            this.DaysEdit7.Value = IVarGet(oServer, "dni7");
            this.AreaEdit7.Value = IVarGet(oServer, "vymera7");
            this.RateEdit7.Value = IVarGet(oServer, "sadzba7");
            this.AmountEdit7.Value = IVarGet(oServer, "ma_dat7");
            this.oDCchkPondelok7.Value = IVarGet(oServer, "chkPondelok7");
            this.oDCchkUtorok7.Value = IVarGet(oServer, "chkUtorok7");
            this.oDCchkStreda7.Value = IVarGet(oServer, "chkStreda7");
            this.oDCchkStvrtok7.Value = IVarGet(oServer, "chkStvrtok7");
            this.oDCchkPiatok7.Value = IVarGet(oServer, "chkPiatok7");
            this.oDCchkSobota7.Value = IVarGet(oServer, "chkSobota7");
            this.oDCchkNedela7.Value = IVarGet(oServer, "chkNedela7");
            this.oDCchkPracDni7.Value = IVarGet(oServer, "chkPracdni7");
            this.oDCDATUMOD8.Value = IVarGet(oServer, "datumod8");
            this.oDCDATUMDO8.Value = IVarGet(oServer, "datumdo8");
            // Group 8 returns to the oDC-prefixed control names for days, area, rate and amount.
            this.oDCDNI8.Value = IVarGet(oServer, "dni8");
            this.oDCVYMERA8.Value = IVarGet(oServer, "vymera8");
            this.oDCSADZBA8.Value = IVarGet(oServer, "sadzba8");
            this.oDCMA_DAT8.Value = IVarGet(oServer, "ma_dat8");
            this.oDCchkPondelok8.Value = IVarGet(oServer, "chkPondelok8");
            this.oDCchkUtorok8.Value = IVarGet(oServer, "chkUtorok8");
            this.oDCchkStreda8.Value = IVarGet(oServer, "chkStreda8");
            this.oDCchkStvrtok8.Value = IVarGet(oServer, "chkStvrtok8");
            this.oDCchkPiatok8.Value = IVarGet(oServer, "chkPiatok8");
            this.oDCchkSobota8.Value = IVarGet(oServer, "chkSobota8");
            this.oDCchkNedela8.Value = IVarGet(oServer, "chkNedela8");
            this.oDCchkPracDni8.Value = IVarGet(oServer, "chkPracdni8");
            this.oDCDATUMOD9.Value = IVarGet(oServer, "datumod9");
            this.oDCDATUMDO9.Value = IVarGet(oServer, "datumdo9");
            this.oDCDNI9.Value = IVarGet(oServer, "dni9");
            this.oDCVYMERA9.Value = IVarGet(oServer, "vymera9");
            this.oDCSADZBA9.Value = IVarGet(oServer, "sadzba9");
            this.oDCMA_DAT9.Value = IVarGet(oServer, "ma_dat9");
            this.oDCchkPondelok9.Value = IVarGet(oServer, "chkPondelok9");
            this.oDCchkUtorok9.Value = IVarGet(oServer, "chkUtorok9");
            this.oDCchkStreda9.Value = IVarGet(oServer, "chkStreda9");
            this.oDCchkStvrtok9.Value = IVarGet(oServer, "chkStvrtok9");
            this.oDCchkPiatok9.Value = IVarGet(oServer, "chkPiatok9");
            this.oDCchkSobota9.Value = IVarGet(oServer, "chkSobota9");
            this.oDCchkNedela9.Value = IVarGet(oServer, "chkNedela9");
            this.oDCchkPracDni9.Value = IVarGet(oServer, "chkPracdni9");
            this.oDCDATUMOD10.Value = IVarGet(oServer, "datumod10");
            this.oDCDATUMDO10.Value = IVarGet(oServer, "datumdo10");
            this.oDCDNI10.Value = IVarGet(oServer, "dni10");
            this.oDCVYMERA10.Value = IVarGet(oServer, "vymera10");
            this.oDCSADZBA10.Value = IVarGet(oServer, "sadzba10");
            this.oDCMA_DAT10.Value = IVarGet(oServer, "ma_dat10");
            this.oDCchkPondelok10.Value = IVarGet(oServer, "chkPondelok10");
            this.oDCchkUtorok10.Value = IVarGet(oServer, "chkUtorok10");
            this.oDCchkStreda10.Value = IVarGet(oServer, "chkStreda10");
            this.oDCchkStvrtok10.Value = IVarGet(oServer, "chkStvrtok10");
            this.oDCchkPiatok10.Value = IVarGet(oServer, "chkPiatok10");
            this.oDCchkSobota10.Value = IVarGet(oServer, "chkSobota10");
            this.oDCchkNedela10.Value = IVarGet(oServer, "chkNedela10");
            this.oDCchkPracDni10.Value = IVarGet(oServer, "chkPracdni10");
            this.oDCDATUMOD11.Value = IVarGet(oServer, "datumod11");
            this.oDCDATUMDO11.Value = IVarGet(oServer, "datumdo11");
            this.oDCDNI11.Value = IVarGet(oServer, "dni11");
            this.oDCVYMERA11.Value = IVarGet(oServer, "vymera11");
            this.oDCSADZBA11.Value = IVarGet(oServer, "sadzba11");
            this.oDCMA_DAT11.Value = IVarGet(oServer, "ma_dat11");
            this.oDCchkPondelok11.Value = IVarGet(oServer, "chkPondelok11");
            this.oDCchkUtorok11.Value = IVarGet(oServer, "chkUtorok11");
            this.oDCchkStreda11.Value = IVarGet(oServer, "chkStreda11");
            this.oDCchkStvrtok11.Value = IVarGet(oServer, "chkStvrtok11");
            this.oDCchkPiatok11.Value = IVarGet(oServer, "chkPiatok11");
            this.oDCchkSobota11.Value = IVarGet(oServer, "chkSobota11");
            this.oDCchkNedela11.Value = IVarGet(oServer, "chkNedela11");
            this.oDCchkPracDni11.Value = IVarGet(oServer, "chkPracdni11");
            this.oDCDATUMOD12.Value = IVarGet(oServer, "datumod12");
            this.oDCDATUMDO12.Value = IVarGet(oServer, "datumdo12");
            this.oDCDNI12.Value = IVarGet(oServer, "dni12");
            this.oDCVYMERA12.Value = IVarGet(oServer, "vymera12");
            this.oDCSADZBA12.Value = IVarGet(oServer, "sadzba12");
            this.oDCMA_DAT12.Value = IVarGet(oServer, "ma_dat12");
            this.oDCchkPondelok12.Value = IVarGet(oServer, "chkPondelok12");
            this.oDCchkUtorok12.Value = IVarGet(oServer, "chkUtorok12");
            this.oDCchkStreda12.Value = IVarGet(oServer, "chkStreda12");
            this.oDCchkStvrtok12.Value = IVarGet(oServer, "chkStvrtok12");
            this.oDCchkPiatok12.Value = IVarGet(oServer, "chkPiatok12");
            this.oDCchkSobota12.Value = IVarGet(oServer, "chkSobota12");
            this.oDCchkNedela12.Value = IVarGet(oServer, "chkNedela12");
            this.oDCchkPracDni12.Value = IVarGet(oServer, "chkPracdni12");
            // perc and ulava are followed by perc0 to perc10, eleven numbered percentage fields.
            // Their suffixes run from 0, unlike the period groups, which start at 1.
            this.oDCperc.Value = IVarGet(oServer, "perc");
            this.oDCulava.Value = IVarGet(oServer, "ulava");
            this.oDCperc0.Value = IVarGet(oServer, "perc0");
            this.oDCperc1.Value = IVarGet(oServer, "perc1");
            this.oDCperc2.Value = IVarGet(oServer, "perc2");
            this.oDCperc3.Value = IVarGet(oServer, "perc3");
            this.oDCperc4.Value = IVarGet(oServer, "perc4");
            this.oDCperc5.Value = IVarGet(oServer, "perc5");
            this.oDCperc6.Value = IVarGet(oServer, "perc6");
            this.oDCperc7.Value = IVarGet(oServer, "perc7");
            this.oDCperc8.Value = IVarGet(oServer, "perc8");
            this.oDCperc9.Value = IVarGet(oServer, "perc9");
            this.oDCperc10.Value = IVarGet(oServer, "perc10");
            // These fields fill the tax and total controls, p_dan, uhrp_dan, zvysp_dan, zvyspok
            // and spolu, exactly as stored on the server. Nothing is recalculated here.
            this.oDCP_DAN.Value = IVarGet(oServer, "p_dan");
            this.oDCuhrp_dan.Value = IVarGet(oServer, "uhrp_dan");
            this.oDCzvysp_dan.Value = IVarGet(oServer, "zvysp_dan");
            this.oDCzvyspok.Value = IVarGet(oServer, "zvyspok");
            this.oDCspolu.Value = IVarGet(oServer, "spolu");
            // The pozn field is trimmed into NoteEdit, another control whose name does not follow
            // its field.
            this.NoteEdit.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "pozn")));
            // korekcia is turned into a logical the same way as prav: true only when it compares
            // equal to ".T.".
            this.oDCkorekcia.Value = USUAL.__InexactEquals(IVarGet(oServer, "korekcia"), ".T.");
            this.oDCPokuty.Value = IVarGet(oServer, "pokuty");
            this.oDCuhrpok.Value = IVarGet(oServer, "uhrpok");
            // The field is requested as "SPZ" in upper case, unlike the lower-case names used for
            // the other fields.
            this.oDCspz.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "SPZ")));
            this.oDCrodcis_dodv.Value = ((USUAL)Functions.AllTrim((string)IVarGet(oServer, "rodcis_dodv")));
            // The dependent views are refreshed only when the server came from oAktBrowser. When a
            // caller supplies its own server, these views are left as they were. This block must
            // run after the fields above, because it reads oDCRODCIS and oDCrodcis1 back from the
            // controls.
            if (flag)
            {
                // NaplnSplView gets the two values just loaded from rodcis and rodcis1, in that
                // order.
                this.NaplnSplView(new USUAL[]
                {
                    this.oDCRODCIS.Value,
                    this.oDCrodcis1.Value
                });
                // NaplnDokladyView is keyed by the same two values, in the same order as
                // NaplnSplView.
                this.NaplnDokladyView(new USUAL[]
                {
                    this.oDCRODCIS.Value,
                    this.oDCrodcis1.Value
                });
            }
            // The call is sent by name to the object in Global.Functions.oShellOkno, so the
            // argument list is purely positional. It must stay in the order the receiver expects.
            // It passes the resolved server first, then control objects themselves rather than
            // their Value, with NIL in the thirteenth position. The send happens for both an
            // explicit and a fallback server.
            XSharp.RT.Functions.__InternalSend(
            Global.Functions.oShellOkno, "NaplnUpvs", new USUAL[]
            {
                eApi,
                this.oDCpopis_ws,
                this.oDCtyp_ws,
                this.oDCtxttyp_ws,
                this.oDCid_upvs,
                this.oDCtxtid_upvs,
                this.oDCDatumPodania,
                this.oDCtxtDatumPodania,
                this.oDCCasPodania,
                this.oDCtxtCasPodania,
                this.oDCFormaVystupu,
                this.oDCtxtFormaVystupu,
                USUAL._NIL,
                this.oDCDatumPrevzatia,
                this.oDCtxtDatumPrevzatia,
                this.oDCDatumNotifikacie,
                this.oDCtxtDatumNotifikacie
            });
            // The method always returns NIL. Callers receive its effect through the filled
            // controls and through the value written back into s[0].
            result = USUAL._NIL;
        }
        finally
        {
            // Write-back only happens when the caller supplied at least one argument, because with
            // length 0 there is no s[0] to assign. When a server was supplied explicitly, eApi is
            // unchanged and s[0] receives the same value it already held.
            if (length >= 1)
            {
                s[0] = eApi;
            }
        }
        return result;
    }
}
