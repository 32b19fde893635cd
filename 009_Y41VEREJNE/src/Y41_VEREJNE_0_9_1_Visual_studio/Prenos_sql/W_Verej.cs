/*
 * Writes the record shown in this data window back to its SQL table. It builds one UPDATE
 * statement from the window's controls and runs it through the owner window. The owner's Rollback
 * is sent if the statement fails and Commit if it succeeds. The static helpers turn control
 * contents into SQL literal text: xBase logicals, formatted dates, dot-decimal numbers, and
 * strings with doubled quotes. When the p_dan amount has changed and the window's BolaZmena flag
 * is set, a journal entry with the old and new amount is sent to the owner before the commit.
 */
#pragma warning disable 1591
using System.Globalization;
using VO;
using XSharp;

public partial class W_Verej : VO.DataWindow
{
    /// <summary>
    /// Returns false after a rollback when the owner's StmtExec reports failure, otherwise true
    /// after a commit; the first argument is the record source whose tmst selects the row, the
    /// second is only forwarded to UpdUpvs.
    /// </summary>
    public virtual __Usual UpdVerej(params __Usual[] args)
    {
        // Missing or short argument arrays are treated as NIL rather than raising an index error,
        // so the method can be called with no arguments at all.
        __Usual pp = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        __Usual pn = (args != null && args.Length >= 2) ? args[1] : __Usual._NIL;
        string cs;
        bool ok;
        bool dd;

        cs = "";
        if (XSharp.RT.Functions.IsNil(pp))
        {
            // With no source passed, the server behind the active browser supplies both the stored
            // p_dan for comparison and the tmst key.
            pp = XSharp.RT.Functions.IVarGet(oAktBrowser, "server");
        }
        // Captured before the statement runs: true when the stored p_dan differs from the value
        // now in the P_DAN control, which later decides whether a journal entry is written.
        dd = !(XSharp.RT.Functions.IVarGet(__Usual.ToObject(pp), "p_dan") == ((VO.Control)oDCP_DAN).Value);
        // The table name is the first element of G_FORMAT; rodcis goes through NumericText, so a
        // plain number is written unquoted and anything else as a quoted string.
        cs = "update " + (string)Global.Functions.G_FORMAT[0] + " set rodcis=" + NumericText(TrimmedText(oDCRODCIS));
        // rodcis1 priezvisko ks prav
        cs = cs + ",rodcis1='" + SqlText(TrimmedText(oDCrodcis1));
        cs = cs + "',priezvisko='" + SqlText(TrimmedText(oDCPRIEZVISKO));
        cs = cs + "',ks='" + SqlText(TrimmedText(oDCKs));
        cs = cs + "',prav='" + FlagText(oDCprav);
        // r_z dat_roz ciskon
        cs = cs + "',r_z='" + SqlText(TrimmedText(oDCR_Z));
        // A date text whose first character is blank is written as ten spaces instead of the typed
        // text.
        if (IsBlankText(oDCDAT_ROZ))
        {
            cs = cs + "',dat_roz='" + XSharp.Core.Functions.Space(10);
        }
        else
        {
            cs = cs + "',dat_roz='" + SqlText(TrimmedText(oDCDAT_ROZ));
        }
        cs = cs + "',ciskon='" + SqlText(TrimmedText(oDCciskon));
        // ztp korekcia popis vyuzitie umiestnenie
        cs = cs + "',ztp='" + FlagText(TaxByDaysCheckBox);
        // This segment closes its own quote, so popis and the following segments start with a bare
        // comma instead of "',".
        cs = cs + "',korekcia='" + FlagText(oDCkorekcia) + "'";
        cs = cs + ",popis='" + SqlText(TrimmedText(oDCpopis)) + "'";
        cs = cs + ",vyuzitie='" + SqlText(TrimmedText(oDCVYUZITIE));
        cs = cs + "',umiestnenie='" + SqlText(TrimmedText(oDCUmiestnenie));
        // spz povolvymera datumod datumdo dni vymera sadzba ma_dat
        cs = cs + "',spz='" + SqlText(TrimmedText(oDCspz)) + "'";
        // Numbers are formatted with a fixed width and decimal count per column, 13 and 2 for
        // amounts and 11 and 4 for sadzba, then trimmed.
        cs = cs + ",povolvymera=" + NumberText(oDCpovolvymera, 13, 2);
        // First of thirteen identical blocks, suffixed nothing and then 1 to 12; each writes two
        // dates, a day count, three amounts and eight day flags.
        cs = cs + ",datumod='" + DateText(oDCDATUMOD) + "'";
        cs = cs + ",datumdo='" + DateText(oDCDATUMDO) + "'";
        // Day counts use CountText, which keeps Str's default formatting and does no comma-to-dot
        // replacement.
        cs = cs + ",dni=" + CountText(oDCDNI);
        cs = cs + ",vymera=" + NumberText(oDCVYMERA, 13, 2);
        cs = cs + ",sadzba=" + NumberText(oDCSADZBA, 11, 4);
        cs = cs + ",ma_dat=" + NumberText(oDCMA_DAT, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok='" + FlagText(oDCchkPondelok) + "'";
        cs = cs + ",chkUtorok='" + FlagText(oDCchkUtorok) + "'";
        cs = cs + ",chkStreda='" + FlagText(oDCchkStreda) + "'";
        cs = cs + ",chkStvrtok='" + FlagText(oDCchkStvrtok) + "'";
        cs = cs + ",chkPiatok='" + FlagText(oDCchkPiatok) + "'";
        cs = cs + ",chkSobota='" + FlagText(oDCchkSobota) + "'";
        cs = cs + ",chkNedela='" + FlagText(oDCchkNedela) + "'";
        cs = cs + ",chkPracDni='" + FlagText(oDCchkPracDni) + "'";
        // 2 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod1='" + DateText(oDCDATUMOD1) + "'";
        cs = cs + ",datumdo1='" + DateText(oDCDATUMDO1) + "'";
        cs = cs + ",dni1=" + CountText(oDCDNI1);
        cs = cs + ",vymera1=" + NumberText(oDCVYMERA1, 13, 2);
        cs = cs + ",sadzba1=" + NumberText(oDCSADZBA1, 11, 4);
        cs = cs + ",ma_dat1=" + NumberText(oDCMA_DAT1, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok1='" + FlagText(oDCchkPondelok1) + "'";
        cs = cs + ",chkUtorok1='" + FlagText(oDCchkUtorok1) + "'";
        cs = cs + ",chkStreda1='" + FlagText(oDCchkStreda1) + "'";
        cs = cs + ",chkStvrtok1='" + FlagText(oDCchkStvrtok1) + "'";
        cs = cs + ",chkPiatok1='" + FlagText(oDCchkPiatok1) + "'";
        cs = cs + ",chkSobota1='" + FlagText(oDCchkSobota1) + "'";
        cs = cs + ",chkNedela1='" + FlagText(oDCchkNedela1) + "'";
        cs = cs + ",chkPracDni1='" + FlagText(oDCchkPracDni1) + "'";
        // 3 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod2='" + DateText(oDCDATUMOD2) + "'";
        cs = cs + ",datumdo2='" + DateText(oDCDATUMDO2) + "'";
        cs = cs + ",dni2=" + CountText(oDCDNI2);
        cs = cs + ",vymera2=" + NumberText(oDCVYMERA2, 13, 2);
        cs = cs + ",sadzba2=" + NumberText(oDCSADZBA2, 11, 4);
        cs = cs + ",ma_dat2=" + NumberText(oDCMA_DAT2, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok2='" + FlagText(oDCchkPondelok2) + "'";
        cs = cs + ",chkUtorok2='" + FlagText(oDCchkUtorok2) + "'";
        cs = cs + ",chkStreda2='" + FlagText(oDCchkStreda2) + "'";
        cs = cs + ",chkStvrtok2='" + FlagText(oDCchkStvrtok2) + "'";
        cs = cs + ",chkPiatok2='" + FlagText(oDCchkPiatok2) + "'";
        cs = cs + ",chkSobota2='" + FlagText(oDCchkSobota2) + "'";
        cs = cs + ",chkNedela2='" + FlagText(oDCchkNedela2) + "'";
        cs = cs + ",chkPracDni2='" + FlagText(oDCchkPracDni2) + "'";
        // 4 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod3='" + DateText(oDCDATUMOD3) + "'";
        cs = cs + ",datumdo3='" + DateText(oDCDATUMDO3) + "'";
        cs = cs + ",dni3=" + CountText(oDCDNI3);
        cs = cs + ",vymera3=" + NumberText(oDCVYMERA3, 13, 2);
        cs = cs + ",sadzba3=" + NumberText(oDCSADZBA3, 11, 4);
        cs = cs + ",ma_dat3=" + NumberText(oDCMA_DAT3, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok3='" + FlagText(oDCchkPondelok3) + "'";
        cs = cs + ",chkUtorok3='" + FlagText(oDCchkUtorok3) + "'";
        cs = cs + ",chkStreda3='" + FlagText(oDCchkStreda3) + "'";
        cs = cs + ",chkStvrtok3='" + FlagText(oDCchkStvrtok3) + "'";
        cs = cs + ",chkPiatok3='" + FlagText(oDCchkPiatok3) + "'";
        cs = cs + ",chkSobota3='" + FlagText(oDCchkSobota3) + "'";
        cs = cs + ",chkNedela3='" + FlagText(oDCchkNedela3) + "'";
        cs = cs + ",chkPracDni3='" + FlagText(oDCchkPracDni3) + "'";
        // 5 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod4='" + DateText(oDCDATUMOD4) + "'";
        cs = cs + ",datumdo4='" + DateText(oDCDATUMDO4) + "'";
        cs = cs + ",dni4=" + CountText(oDCDNI4);
        cs = cs + ",vymera4=" + NumberText(oDCVYMERA4, 13, 2);
        cs = cs + ",sadzba4=" + NumberText(oDCSADZBA4, 11, 4);
        cs = cs + ",ma_dat4=" + NumberText(oDCMA_DAT4, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok4='" + FlagText(oDCchkPondelok4) + "'";
        cs = cs + ",chkUtorok4='" + FlagText(oDCchkUtorok4) + "'";
        cs = cs + ",chkStreda4='" + FlagText(oDCchkStreda4) + "'";
        cs = cs + ",chkStvrtok4='" + FlagText(oDCchkStvrtok4) + "'";
        cs = cs + ",chkPiatok4='" + FlagText(oDCchkPiatok4) + "'";
        cs = cs + ",chkSobota4='" + FlagText(oDCchkSobota4) + "'";
        cs = cs + ",chkNedela4='" + FlagText(oDCchkNedela4) + "'";
        cs = cs + ",chkPracDni4='" + FlagText(oDCchkPracDni4) + "'";
        // 6 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod5='" + DateText(oDCDATUMOD5) + "'";
        cs = cs + ",datumdo5='" + DateText(oDCDATUMDO5) + "'";
        cs = cs + ",dni5=" + CountText(oDCDNI5);
        cs = cs + ",vymera5=" + NumberText(oDCVYMERA5, 13, 2);
        cs = cs + ",sadzba5=" + NumberText(oDCSADZBA5, 11, 4);
        cs = cs + ",ma_dat5=" + NumberText(oDCMA_DAT5, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok5='" + FlagText(oDCchkPondelok5) + "'";
        cs = cs + ",chkUtorok5='" + FlagText(oDCchkUtorok5) + "'";
        cs = cs + ",chkStreda5='" + FlagText(oDCchkStreda5) + "'";
        cs = cs + ",chkStvrtok5='" + FlagText(oDCchkStvrtok5) + "'";
        cs = cs + ",chkPiatok5='" + FlagText(oDCchkPiatok5) + "'";
        cs = cs + ",chkSobota5='" + FlagText(oDCchkSobota5) + "'";
        cs = cs + ",chkNedela5='" + FlagText(oDCchkNedela5) + "'";
        cs = cs + ",chkPracDni5='" + FlagText(oDCchkPracDni5) + "'";
        // 7 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod6='" + DateText(oDCDATUMOD6) + "'";
        cs = cs + ",datumdo6='" + DateText(oDCDATUMDO6) + "'";
        cs = cs + ",dni6=" + CountText(oDCDNI6);
        cs = cs + ",vymera6=" + NumberText(oDCVYMERA6, 13, 2);
        cs = cs + ",sadzba6=" + NumberText(oDCSADZBA6, 11, 4);
        cs = cs + ",ma_dat6=" + NumberText(oDCMA_DAT6, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok6='" + FlagText(oDCchkPondelok6) + "'";
        cs = cs + ",chkUtorok6='" + FlagText(oDCchkUtorok6) + "'";
        cs = cs + ",chkStreda6='" + FlagText(oDCchkStreda6) + "'";
        cs = cs + ",chkStvrtok6='" + FlagText(oDCchkStvrtok6) + "'";
        cs = cs + ",chkPiatok6='" + FlagText(oDCchkPiatok6) + "'";
        cs = cs + ",chkSobota6='" + FlagText(oDCchkSobota6) + "'";
        cs = cs + ",chkNedela6='" + FlagText(oDCchkNedela6) + "'";
        cs = cs + ",chkPracDni6='" + FlagText(oDCchkPracDni6) + "'";
        // 8 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod7='" + DateText(oDCDATUMOD7) + "'";
        cs = cs + ",datumdo7='" + DateText(oDCDATUMDO7) + "'";
        // In this block the day count and the three amounts come from DaysEdit7, AreaEdit7,
        // RateEdit7 and AmountEdit7 instead of oDC-prefixed controls.
        cs = cs + ",dni7=" + CountText(DaysEdit7);
        cs = cs + ",vymera7=" + NumberText(AreaEdit7, 13, 2);
        cs = cs + ",sadzba7=" + NumberText(RateEdit7, 11, 4);
        cs = cs + ",ma_dat7=" + NumberText(AmountEdit7, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok7='" + FlagText(oDCchkPondelok7) + "'";
        cs = cs + ",chkUtorok7='" + FlagText(oDCchkUtorok7) + "'";
        cs = cs + ",chkStreda7='" + FlagText(oDCchkStreda7) + "'";
        cs = cs + ",chkStvrtok7='" + FlagText(oDCchkStvrtok7) + "'";
        cs = cs + ",chkPiatok7='" + FlagText(oDCchkPiatok7) + "'";
        cs = cs + ",chkSobota7='" + FlagText(oDCchkSobota7) + "'";
        cs = cs + ",chkNedela7='" + FlagText(oDCchkNedela7) + "'";
        cs = cs + ",chkPracDni7='" + FlagText(oDCchkPracDni7) + "'";
        // 9 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod8='" + DateText(oDCDATUMOD8) + "'";
        cs = cs + ",datumdo8='" + DateText(oDCDATUMDO8) + "'";
        cs = cs + ",dni8=" + CountText(oDCDNI8);
        cs = cs + ",vymera8=" + NumberText(oDCVYMERA8, 13, 2);
        cs = cs + ",sadzba8=" + NumberText(oDCSADZBA8, 11, 4);
        cs = cs + ",ma_dat8=" + NumberText(oDCMA_DAT8, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok8='" + FlagText(oDCchkPondelok8) + "'";
        cs = cs + ",chkUtorok8='" + FlagText(oDCchkUtorok8) + "'";
        cs = cs + ",chkStreda8='" + FlagText(oDCchkStreda8) + "'";
        cs = cs + ",chkStvrtok8='" + FlagText(oDCchkStvrtok8) + "'";
        cs = cs + ",chkPiatok8='" + FlagText(oDCchkPiatok8) + "'";
        cs = cs + ",chkSobota8='" + FlagText(oDCchkSobota8) + "'";
        cs = cs + ",chkNedela8='" + FlagText(oDCchkNedela8) + "'";
        cs = cs + ",chkPracDni8='" + FlagText(oDCchkPracDni8) + "'";
        // 10 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod9='" + DateText(oDCDATUMOD9) + "'";
        cs = cs + ",datumdo9='" + DateText(oDCDATUMDO9) + "'";
        cs = cs + ",dni9=" + CountText(oDCDNI9);
        cs = cs + ",vymera9=" + NumberText(oDCVYMERA9, 13, 2);
        cs = cs + ",sadzba9=" + NumberText(oDCSADZBA9, 11, 4);
        cs = cs + ",ma_dat9=" + NumberText(oDCMA_DAT9, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok9='" + FlagText(oDCchkPondelok9) + "'";
        cs = cs + ",chkUtorok9='" + FlagText(oDCchkUtorok9) + "'";
        cs = cs + ",chkStreda9='" + FlagText(oDCchkStreda9) + "'";
        cs = cs + ",chkStvrtok9='" + FlagText(oDCchkStvrtok9) + "'";
        cs = cs + ",chkPiatok9='" + FlagText(oDCchkPiatok9) + "'";
        cs = cs + ",chkSobota9='" + FlagText(oDCchkSobota9) + "'";
        cs = cs + ",chkNedela9='" + FlagText(oDCchkNedela9) + "'";
        cs = cs + ",chkPracDni9='" + FlagText(oDCchkPracDni9) + "'";
        // 11 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod10='" + DateText(oDCDATUMOD10) + "'";
        cs = cs + ",datumdo10='" + DateText(oDCDATUMDO10) + "'";
        cs = cs + ",dni10=" + CountText(oDCDNI10);
        cs = cs + ",vymera10=" + NumberText(oDCVYMERA10, 13, 2);
        cs = cs + ",sadzba10=" + NumberText(oDCSADZBA10, 11, 4);
        cs = cs + ",ma_dat10=" + NumberText(oDCMA_DAT10, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok10='" + FlagText(oDCchkPondelok10) + "'";
        cs = cs + ",chkUtorok10='" + FlagText(oDCchkUtorok10) + "'";
        cs = cs + ",chkStreda10='" + FlagText(oDCchkStreda10) + "'";
        cs = cs + ",chkStvrtok10='" + FlagText(oDCchkStvrtok10) + "'";
        cs = cs + ",chkPiatok10='" + FlagText(oDCchkPiatok10) + "'";
        cs = cs + ",chkSobota10='" + FlagText(oDCchkSobota10) + "'";
        cs = cs + ",chkNedela10='" + FlagText(oDCchkNedela10) + "'";
        cs = cs + ",chkPracDni10='" + FlagText(oDCchkPracDni10) + "'";
        // 12 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod11='" + DateText(oDCDATUMOD11) + "'";
        cs = cs + ",datumdo11='" + DateText(oDCDATUMDO11) + "'";
        cs = cs + ",dni11=" + CountText(oDCDNI11);
        cs = cs + ",vymera11=" + NumberText(oDCVYMERA11, 13, 2);
        cs = cs + ",sadzba11=" + NumberText(oDCSADZBA11, 11, 4);
        cs = cs + ",ma_dat11=" + NumberText(oDCMA_DAT11, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok11='" + FlagText(oDCchkPondelok11) + "'";
        cs = cs + ",chkUtorok11='" + FlagText(oDCchkUtorok11) + "'";
        cs = cs + ",chkStreda11='" + FlagText(oDCchkStreda11) + "'";
        cs = cs + ",chkStvrtok11='" + FlagText(oDCchkStvrtok11) + "'";
        cs = cs + ",chkPiatok11='" + FlagText(oDCchkPiatok11) + "'";
        cs = cs + ",chkSobota11='" + FlagText(oDCchkSobota11) + "'";
        cs = cs + ",chkNedela11='" + FlagText(oDCchkNedela11) + "'";
        cs = cs + ",chkPracDni11='" + FlagText(oDCchkPracDni11) + "'";
        // 13 datumod datumdo dni vymera sadzba ma_dat
        cs = cs + ",datumod12='" + DateText(oDCDATUMOD12) + "'";
        cs = cs + ",datumdo12='" + DateText(oDCDATUMDO12) + "'";
        cs = cs + ",dni12=" + CountText(oDCDNI12);
        cs = cs + ",vymera12=" + NumberText(oDCVYMERA12, 13, 2);
        cs = cs + ",sadzba12=" + NumberText(oDCSADZBA12, 11, 4);
        cs = cs + ",ma_dat12=" + NumberText(oDCMA_DAT12, 13, 2);
        // pondelok utorok streda stvrtok piatok sobota nedela pracdni
        cs = cs + ",chkPondelok12='" + FlagText(oDCchkPondelok12) + "'";
        cs = cs + ",chkUtorok12='" + FlagText(oDCchkUtorok12) + "'";
        cs = cs + ",chkStreda12='" + FlagText(oDCchkStreda12) + "'";
        cs = cs + ",chkStvrtok12='" + FlagText(oDCchkStvrtok12) + "'";
        cs = cs + ",chkPiatok12='" + FlagText(oDCchkPiatok12) + "'";
        cs = cs + ",chkSobota12='" + FlagText(oDCchkSobota12) + "'";
        cs = cs + ",chkNedela12='" + FlagText(oDCchkNedela12) + "'";
        cs = cs + ",chkPracDni12='" + FlagText(oDCchkPracDni12) + "'";

        // ziadost datohlasod datohlasdo splatnost perc
        if (IsBlankText(oDCziadost))
        {
            // Like dat_roz, these four text fields open a quote that the next segment closes, and
            // a blank first character writes ten spaces.
            cs = cs + ",ziadost='" + XSharp.Core.Functions.Space(10);
        }
        else
        {
            cs = cs + ",ziadost='" + SqlText(TrimmedText(oDCziadost));
        }
        if (IsBlankText(oDCdatohlasod))
        {
            cs = cs + "',datohlasod='" + XSharp.Core.Functions.Space(10);
        }
        else
        {
            cs = cs + "',datohlasod='" + SqlText(TrimmedText(oDCdatohlasod));
        }
        if (IsBlankText(oDCdatohlasdo))
        {
            cs = cs + "',datohlasdo='" + XSharp.Core.Functions.Space(10);
        }
        else
        {
            cs = cs + "',datohlasdo='" + SqlText(TrimmedText(oDCdatohlasdo));
        }
        if (IsBlankText(oDCsplatnost))
        {
            cs = cs + "',splatnost='" + XSharp.Core.Functions.Space(10);
        }
        else
        {
            cs = cs + "',splatnost='" + SqlText(TrimmedText(oDCsplatnost));
        }
        // The leading "'" closes splatnost; perc, like rodcis, is written unquoted only when it
        // parses as a plain number.
        cs = cs + "',perc=" + NumericText(TrimmedText(oDCperc));
        // The eleven percentage columns use width 4 with one decimal, so 12.5 becomes "12.5" and 7
        // becomes "7.0".
        cs = cs + ",perc0=" + NumberText(oDCperc0, 4, 1);
        cs = cs + ",perc1=" + NumberText(oDCperc1, 4, 1);
        cs = cs + ",perc2=" + NumberText(oDCperc2, 4, 1);
        cs = cs + ",perc3=" + NumberText(oDCperc3, 4, 1);
        cs = cs + ",perc4=" + NumberText(oDCperc4, 4, 1);
        cs = cs + ",perc5=" + NumberText(oDCperc5, 4, 1);
        cs = cs + ",perc6=" + NumberText(oDCperc6, 4, 1);
        cs = cs + ",perc7=" + NumberText(oDCperc7, 4, 1);
        cs = cs + ",perc8=" + NumberText(oDCperc8, 4, 1);
        cs = cs + ",perc9=" + NumberText(oDCperc9, 4, 1);
        cs = cs + ",perc10=" + NumberText(oDCperc10, 4, 1);
        // ulava p_dan spolu pokuty
        cs = cs + ",ulava=" + NumberText(oDCulava, 13, 2);
        // The new p_dan written here is the same control value later passed to the journal as the
        // new amount.
        cs = cs + ",p_dan=" + NumberText(oDCP_DAN, 13, 2);
        cs = cs + ",spolu=" + NumberText(oDCspolu, 13, 2);
        cs = cs + ",pokuty=" + NumberText(oDCPokuty, 13, 2);

        cs = cs + ",uhrp_dan=" + NumberText(oDCuhrp_dan, 13, 2);
        cs = cs + ",uhrpok=" + NumberText(oDCuhrpok, 13, 2);
        cs = cs + ",zvysp_dan=" + NumberText(oDCzvysp_dan, 13, 2);
        cs = cs + ",zvyspok=" + NumberText(oDCzvyspok, 13, 2);

        // The note and rodcis_dodv are read from the control Value rather than CurrentText, then
        // trimmed and quote-escaped.
        cs = cs + ",pozn='" + SqlText(XSharp.Core.Functions.AllTrim((string)((VO.Control)NoteEdit).Value)) + "'";

        cs = cs + ",rodcis_dodv='" + SqlText(XSharp.Core.Functions.AllTrim((string)((VO.Control)oDCrodcis_dodv).Value)) + "'";
        // The extra text is added only when G_ROK evaluates to 2015 or later and G_OPBK is not
        // empty.
        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2015 && !XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
        {
            // Whatever UpdUpvs returns is spliced between the last assignment and the WHERE
            // clause, and it receives the second argument together with the two _ws controls.
            cs = cs + (string)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "UpdUpvs", pn, oDCtyp_ws, oDCpopis_ws);
        }
        // Only the row whose tmst matches the source record is updated; the tmst text is inserted
        // between quotes without escaping.
        cs = cs + " where tmst='" + (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(pp), "tmst") + "'";

        // On failure the method returns before the BolaZmena handling, so the flag keeps its value
        // and no journal entry is written.
        if (!(ok = (bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", cs)))
        {
            XSharp.RT.Functions.Send(this.Owner, "Rollback");
            return false;
        }
        // A journal entry needs both the window's change flag and a p_dan difference; the flag is
        // cleared even when p_dan did not change.
        if (BolaZmena)
        {
            if (dd)
            {
                // Passes the record's tmst, CCODE, the rodcis control value, the two fixed codes,
                // the table name, the new p_dan, NIL, and the stored p_dan.
                XSharp.RT.Functions.Send(this.Owner, "P_Zurnal",
                    XSharp.RT.Functions.IVarGet(__Usual.ToObject(pp), "tmst"),
                    (__Usual)Global.Functions.CCODE,
                    ((VO.Control)oDCRODCIS).Value,
                    "U",
                    "M",
                    Global.Functions.G_FORMAT[0],
                    ((VO.Control)oDCP_DAN).Value,
                    __Usual._NIL,
                    XSharp.RT.Functions.IVarGet(__Usual.ToObject(pp), "p_dan"));
            }
            BolaZmena = false;
        }
        // The commit comes after the journal call, so the journal work sent to the owner is
        // committed together with the update.
        XSharp.RT.Functions.Send(this.Owner, "Commit");
        return true;
    }

    /// <summary>
    /// Uses the text as shown in the control, not its typed Value, with spaces removed at both
    /// ends.
    /// </summary>
    private static string TrimmedText(VO.TextControl control)
    {
        return XSharp.Core.Functions.AllTrim((string)control.CurrentText);
    }

    /// <summary>
    /// True when the first character of the shown text sorts before the digit '0' by ordinal
    /// comparison, such as a leading space, or when the text is empty; a text starting with '1' is
    /// not blank.
    /// </summary>
    private static bool IsBlankText(VO.TextControl control)
    {
        return string.CompareOrdinal((string)XSharp.RT.Functions.SubStr(control.CurrentText, 1, 1), "0") < 0;
    }

    /// <summary>
    /// Casts the control Value to bool, so a control whose Value is not a logical fails here.
    /// </summary>
    private static string FlagText(VO.Control control)
    {
        return !(bool)control.Value ? ".F." : ".T.";
    }

    /// <summary>
    /// Empty shown text gives ten spaces; otherwise the typed date Value is converted with DToC, so
    /// the output follows the runtime's current date format setting.
    /// </summary>
    private static string DateText(VO.TextControl control)
    {
        return !XSharp.RT.Functions.Empty(control.CurrentText)
            ? XSharp.RT.Functions.DToC((__Date)control.Value)
            : XSharp.Core.Functions.Space(10);
    }

    /// <summary>
    /// Str's default width pads the number, and the trim removes that padding, so 5 becomes "5".
    /// </summary>
    private static string CountText(VO.Control control)
    {
        return XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(control.Value));
    }

    /// <summary>
    /// Example: 1234.5 with width 13 and 2 decimals gives "      1234.50", which the trim turns
    /// into "1234.50"; any comma a decimal setting produced is replaced by a dot so the SQL literal
    /// parses.
    /// </summary>
    private static string NumberText(VO.Control control, int length, int decimals)
    {
        return XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(control.Value, length, decimals)), ",", ".");
    }

    /// <summary>
    /// Doubles each single quote so text such as O'Brien becomes O''Brien inside a quoted literal;
    /// null comes back as null.
    /// </summary>
    private static string SqlText(string text)
    {
        return text == null ? text : text.Replace("'", "''");
    }

    /// <summary>
    /// Decides between an unquoted numeric literal and a quoted string literal for free-typed
    /// numeric fields.
    /// </summary>
    private static string NumericText(string text)
    {
        decimal number;
        // Text with surrounding whitespace is rejected before parsing, and only an optional
        // leading sign and one invariant decimal point are allowed, so "-12.5" passes while "1,5",
        // "1e3" and "" fail.
        if (text != null && text.Trim().Length == text.Length
            && decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
        {
            return text;
        }
        // Fallback: "1,5" becomes '1,5' and null or empty text becomes two quotes, an empty string
        // literal.
        return "'" + SqlText(text ?? "") + "'";
    }
}
