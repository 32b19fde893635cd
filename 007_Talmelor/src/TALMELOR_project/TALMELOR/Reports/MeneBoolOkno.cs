/*
 * Builds a dog publication list: it selects the dogs whose ids are in dbo.PesZverejnenieId, passes
 * each one to a "Psy" automation object, and writes a fixed-width line for each into a Genrpt_
 * table. After the user confirms, the collected object is handed to ZverejneniePes. The report
 * header globals are set before any rows are written.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static Global.Functions;
using static Utilities.Functions;
using static EmailDLL.Functions;
using static XSharp.Core.Functions;

using TALMELOR;
    /// <summary>
    /// The TalmelorOkno DataWindow class.
    /// </summary>
    public partial class TalmelorOkno : DataWindow
    {
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual PesZverejnenieJur([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] x)
        {
            string cSQLstrng;
            SQLSelect oPesJur;
            string cZnamka;
            string cFarba;
            string cRasa;
            string cChovPr;
            string cOrientCislo;
            object uoObrazovkaPsyReportingDlgClass;
            string cStatement;


            CreateGENRPT();
            // This one automation instance is shared by every ZverejneniePesTrieda call in the
            // loop and by the final ZverejneniePes call.
            uoObrazovkaPsyReportingDlgClass = __Usual.ToObject(XSharp.RT.Functions.__InternalSend(new __Usual(GOLEAutoObjectTrimel), "CreateObject", new __Usual[] { "vs2012lib.vsclass+Psy" }));
            // Must run before the select, which keeps only rows whose id appears in
            // dbo.PesZverejnenieId.
            TALMELOR.Functions.VytvorPesZverejnenieId();

            // "Ulica" plus 55 spaces is 60 characters, the width of the chovpr column in each row.
            G_TALMELOR_RP2HLAV = "Ulica" + Space(55) + " Známka               Farba" + Space(25) + " Rasa";
            G_TALMELOR_RP2SUCET = "";
            G_TALMELOR_RP2NADPIS = "                     PES - zverejnenie" + "\r\n";
            G_TALMELOR_RP2ORDER = "";

            oInfoOkno.info("PES - Zverejnenie", "Čakaj - pracujem");

            cSQLstrng = "select rodcis,farba,znamka,druh as rasa,chovpr,orientcislo from sub_" + G_DBPES;
            cSQLstrng = cSQLstrng + " where id in (select id from dbo.PesZverejnenieId)";
            // Sorts first by the text up to the first space, then right-aligns chovpr with dots to
            // 32 characters. For example, "Main 5" gets 26 dots and "Main 12" gets 25, so "Main 5"
            // sorts first because '.' is lower than 'M'.
            cSQLstrng = cSQLstrng + " ORDER BY substring(chovpr,1,charindex(' ',chovpr)),Replicate('.',32-Len(RTrim(chovpr)))+RTrim(chovpr)";

            oPesJur = new SQLSelect(cSQLstrng, new __Usual(oSpojenie1));
            oPesJur.Execute();
            if (!(bool)ShowSelError_xide(false, false, new __Usual(oPesJur)))
            {
                oInfoOkno.Hide();
                return false;
            }
            // BoF and EoF are both true only for an empty result.
            if ((bool)oPesJur.EoF && (bool)oPesJur.BoF)
            {
                oInfoOkno.Hide();
                OZT("Chyba-žiaden záznam", cSQLstrng);
                oPesJur.Close();
                return false;
            }

            while (!(bool)oPesJur.EoF)
            {
                cZnamka = AllTrim((string)oPesJur.FIELDGET(ControlSymbols._znamka));
                cFarba = AllTrim((string)oPesJur.FIELDGET(ControlSymbols._farba));
                cRasa = AllTrim((string)oPesJur.FIELDGET(ControlSymbols._rasa));
                cChovPr = AllTrim((string)oPesJur.FIELDGET(ControlSymbols._chovpr));
                cOrientCislo = AllTrim((string)oPesJur.FIELDGET(ControlSymbols._orientcislo));
                ZverejneniePesTrieda(new __Usual(uoObrazovkaPsyReportingDlgClass), cChovPr, cOrientCislo, cZnamka, cFarba, cRasa, "", "", "");

                // The columns are 60, 20, 30 and 40 wide with single-space separators, so each
                // line is 153 characters.
                cStatement = (string)(leftJustify(cChovPr, 60) + " " + leftJustify(cZnamka, 20) + " " + leftJustify(cFarba, 30) + " " + leftJustify(cRasa, 40));
                // Doubling each apostrophe keeps the value inside the SQL string literal.
                cStatement = "insert into " + SQL_DATABAZA + ".dbo.Genrpt_" + SQL_KOD_LOGIN + " values ('" + cStatement?.Replace("'", "''") + "')";

                // Each insert is committed on its own, so a failure rolls back only the current
                // row.
                if (!(bool)XSharp.RT.Functions.__InternalSend(new __Usual(oShellOkno), "StmtExec", new __Usual[] { cStatement }))
                {
                    XSharp.RT.Functions.__InternalSend(new __Usual(oShellOkno), "Rollback", new __Usual[0]);
                    return __Usual._NIL;
                }

                XSharp.RT.Functions.__InternalSend(new __Usual(oShellOkno), "Commit", new __Usual[0]);

                oPesJur.Skip();
            }
            oInfoOkno.Hide();
            // Declining still returns true, and the rows already written stay in the report table.
            if (!(bool)OznamOtazka("Zverejnenie zoznamu psov", "Chceš naozaj ?"))
            {
                return true;
            }
            ZverejneniePes(new __Usual(uoObrazovkaPsyReportingDlgClass));
            oPesJur.Close();

            return true;
        }
    }
