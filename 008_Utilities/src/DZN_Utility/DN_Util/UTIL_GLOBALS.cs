using XSharp;
using XSharp.Internal;
using CoreFunctions = XSharp.Core.Functions;
using RtFunctions = XSharp.RT.Functions;
using Globals = Global.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// Builds the leading column list of a SELECT that adds euro-converted copies of the amount
        /// columns, then appends ",* from" plus meno, so meno is both the selector and the table
        /// name. The match ignores case. For "pokuty" with rate text K the result is "select
        /// round(pokuta*K,0) as epokuta,round(uhrady*K,0) as euhrady,round(zvysok*K,0) as ezvysok,*
        /// from pokuty".
        /// </summary>
        [ClipperCallingConvention(new string[] { "meno" })]
        public static __Usual StmtSelectEuro(params __Usual[] x)
        {
            int count = x != null ? x.Length : 0;
            __Usual meno = count >= 1 ? x[0] : __Usual._NIL;
            string sele = "";

            if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "splatky"))
            {
                // GEuroKurzS is pasted into the SQL as text, so it must already be a number
                // literal the database accepts. Round to 0 places gives whole units.
                sele = "select round(suma*" + Globals.GEuroKurzS + ",0) as esuma";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(splzvysok*" + Globals.GEuroKurzS + ",0) as esplzvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "nedopl"))
            {
                sele = "select round(nedopl*" + Globals.GEuroKurzS + ",0) as enedopl";
                sele += ",round(preplatok*" + Globals.GEuroKurzS + ",0) as epreplatok";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(zvysok*" + Globals.GEuroKurzS + ",0) as ezvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "dovpredpis"))
            {
                sele = "select round(dovpredpis*" + Globals.GEuroKurzS + ",0) as edovpredpis";
                sele += ",round(preplatok*" + Globals.GEuroKurzS + ",0) as epreplatok";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(zvysok*" + Globals.GEuroKurzS + ",0) as ezvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "pokuty"))
            {
                sele = "select round(pokuta*" + Globals.GEuroKurzS + ",0) as epokuta";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(zvysok*" + Globals.GEuroKurzS + ",0) as ezvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "urok1"))
            {
                sele = "select round(sumapen*" + Globals.GEuroKurzS + ",0) as esumapen";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(zvysok*" + Globals.GEuroKurzS + ",0) as ezvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "urok"))
            {
                sele = "select round(urokcelkom*" + Globals.GEuroKurzS + ",0) as eurokcelkom";
                sele += ",round(urokuhrady*" + Globals.GEuroKurzS + ",0) as eurokuhrady";
                sele += ",round(urokzvysok*" + Globals.GEuroKurzS + ",0) as eurokzvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "penale") || RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "penale1"))
            {
                sele = "select round(sumapen*" + Globals.GEuroKurzS + ",0) as esumapen";
                sele += ",round(uhrady*" + Globals.GEuroKurzS + ",0) as euhrady";
                sele += ",round(zvysok*" + Globals.GEuroKurzS + ",0) as ezvysok";
            }
            else if (RtFunctions.__StringEquals(CoreFunctions.Lower((string)meno), "doklady"))
            {
                sele = "select round(sumadokl*" + Globals.GEuroKurzS + ",0) as esumadokl";
            }
            // Every branch leaves sele without a trailing comma, because this line supplies the
            // comma before "*".
            sele = (string)((__Usual)sele + ((__Usual)",* from " + meno));

            return (__Usual)sele;
        }

        /// <summary>
        /// Steps oSel one record forward unless it is on the last record or at EOF. The result is
        /// always NIL, so callers read G_MySkipEof instead.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oSel" })]
        public static __Usual MySkip(params __Usual[] x)
        {
            int count = x != null ? x.Length : 0;
            __Usual oSel = count >= 1 ? x[0] : __Usual._NIL;

            // Cleared on every call so a true left by an earlier call never carries over.
            Globals.G_MySkipEof = false;

            // RECNO equal to RECCOUNT means the last record, so no Skip is sent and the flag
            // reports the end before EOF would be reached.
            if (__Usual.__InexactEquals(RtFunctions.IVarGet(__Usual.ToObject(oSel), "RECCOUNT"), RtFunctions.IVarGet(__Usual.ToObject(oSel), "RECNO"))
                || (bool)RtFunctions.IVarGet(__Usual.ToObject(oSel), "EOF"))
            {
                Globals.G_MySkipEof = true;
                return __Usual._NIL;
            }

            RtFunctions.Send(oSel, "Skip");

            return __Usual._NIL;
        }

        /// <summary>
        /// Builds the arrears description from keywords in pnedpopis, in this order: "pokut", then
        /// "úrok" or "penál", then "dov" together with "predpis", else by pdzn. With "Pokuty obce"
        /// and prok 2021 the result is "Nedoplatok pokuty za rok 2021".
        /// </summary>
        [ClipperCallingConvention(new string[] { "pnedpopis", "prok", "pformat", "pdzn" })]
        public static __Usual NaplnPopisNedopl(params __Usual[] x)
        {
            int count = x != null ? x.Length : 0;
            __Usual pnedpopis = count >= 1 ? x[0] : __Usual._NIL;
            __Usual prok = count >= 2 ? x[1] : __Usual._NIL;
            __Usual pformat = count >= 3 ? x[2] : __Usual._NIL;
            __Usual pdzn = count >= 4 ? x[3] : __Usual._NIL;
            string lcRok = "";

            // At returns the 1-based position or 0, so nonzero means found. The text is lowercased
            // first, so matching ignores case.
            if (CoreFunctions.At("pokut", CoreFunctions.Lower((string)pnedpopis)) != 0u)
            {
                lcRok = (string)((__Usual)"Nedoplatok pokuty za rok " + prok);
            }
            else if (CoreFunctions.At("úrok", CoreFunctions.Lower((string)pnedpopis)) > 0u
                || CoreFunctions.At("penál", CoreFunctions.Lower((string)pnedpopis)) != 0u)
            {
                lcRok = (string)((__Usual)"Nedoplatok úroku za rok " + prok);
            }
            else if (CoreFunctions.At("dov", CoreFunctions.Lower((string)pnedpopis)) > 0u
                && CoreFunctions.At("predpis", CoreFunctions.Lower((string)pnedpopis)) != 0u)
            {
                lcRok = (string)((__Usual)"Nedoplatok dov.predpisu za rok " + prok);
            }
            else
            {
                // pdzn must hold a logical value for this cast. When false, pformat names the kind
                // of arrears.
                if ((bool)pdzn)
                {
                    lcRok = (string)((__Usual)"Nedoplatok dane za rok " + prok);
                }
                else
                {
                    lcRok = (string)((__Usual)"Nedoplatok " + pformat + (__Usual)" za rok " + prok);
                }
            }

            return (__Usual)lcRok;
        }

        /// <summary>
        /// Pads par1 with spaces or cuts it to exactly pocet characters: "abc" and 5 give "abc  ",
        /// and "abcdef" and 4 give "abcd".
        /// </summary>
        [ClipperCallingConvention(new string[] { "par1", "pocet" })]
        public static __Usual xxxDoplnMedzery(params __Usual[] x)
        {
            int count = x != null ? x.Length : 0;
            __Usual par1 = count >= 1 ? x[0] : __Usual._NIL;
            __Usual pocet = count >= 2 ? x[1] : __Usual._NIL;

            if ((__Usual)RtFunctions.Len(par1) >= pocet)
            {
                return (__Usual)RtFunctions.SubStr(par1, (__Usual)1, pocet);
            }

            return par1 + (__Usual)CoreFunctions.Space((uint)(pocet - (__Usual)RtFunctions.Len(par1)));
        }

        [ClipperCallingConvention(new string[] { })]
        public static __Usual SpracujIni(params __Usual[] x)
        {
            string cHlavicka = "";
            string cSql_hesloOpakovat = "";
            string cTempOpak = "";

            // With no ini header the method returns false before any global is touched.
            cHlavicka = (string)Vrat_Dap_ini("SpracujIni");
            if (RtFunctions.Empty(cHlavicka))
            {
                return (__Usual)false;
            }
            Globals.G_TalmelorVzor = (string)VYB_PARAM("TalmelorVzor", cHlavicka);
            Globals.SQL_KOD = (string)VYB_PARAM("SQL_KOD", cHlavicka);
            // Keeps the ini value of SQL_KOD apart from SQL_KOD, which can then change while this
            // copy still holds what the file said.
            Globals.SQL_KOD_Z_INI = Globals.SQL_KOD;
            Globals.SQL_HESLO = (string)VYB_PARAM("SQL_HESLO", cHlavicka);
            Globals.SQL_ODBC_ZDROJ = (string)VYB_PARAM("SQL_ODBC_ZDROJ", cHlavicka);
            Globals.SQL_DATABAZA = (string)VYB_PARAM("SQL_DATABAZA", cHlavicka);

            cSql_hesloOpakovat = (string)VYB_PARAM("KontrolaHesla", cHlavicka);
            if (!RtFunctions.Empty(cSql_hesloOpakovat))
            {
                // An unsupported value is still stored. The user only gets a warning.
                Globals.G_KontrolaHesla = cSql_hesloOpakovat;
                if (!RtFunctions.__StringEquals(CoreFunctions.Lower(Globals.G_KontrolaHesla), "iba_kody")
                    && !RtFunctions.__StringEquals(CoreFunctions.Lower(Globals.G_KontrolaHesla), "iba_sql")
                    && !RtFunctions.__StringEquals(CoreFunctions.Lower(Globals.G_KontrolaHesla), "kody_aj_sql"))
                {
                    OZT("Upozornenie - nepovolený paramater " + Globals.G_KontrolaHesla,
                        "Hodnota pre kód KontrolaHesla môže byť iba_kody,iba_sql alebo kody_aj_sql");
                }
            }

            Globals.G_OZT_KILL = (string)VYB_PARAM("G_OZT_KILL", cHlavicka);
            Globals.G_IDMENO = (string)VYB_PARAM("MENO", cHlavicka);
            Globals.G_TELEFON = (string)VYB_PARAM("TELEFON", cHlavicka);
            Globals.G_ID1 = (string)VYB_PARAM("ID1", cHlavicka);
            Globals.G_ID2 = (string)VYB_PARAM("ID2", cHlavicka);
            Globals.G_VEDUCI = (string)VYB_PARAM("VEDUCI", cHlavicka);
            Globals.G_BANKA = (string)VYB_PARAM("Banka", cHlavicka);
            // Only "ano" in any case gives true. Anything else, including a missing key, sets
            // false on every run.
            Globals.G_InfoDoklady = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("InfoDoklady", cHlavicka)),
                "ano") ? 1 : 0) == 1;
            Globals.G_InfoTelverel = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("InfoTelverel", cHlavicka)),
                "ano") ? 1 : 0) == 1;
            Globals.G_ExportDoExcel = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("ExportDoExcel", cHlavicka)),
                "ano") ? 1 : 0) == 1;

            Globals.G_UhradyIba6 = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("UhradyIba6", cHlavicka)),
                "ano") ? 1 : 0) == 1;
            Globals.GExcelCezCsv = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("EXCELCEZCSV", cHlavicka)),
                "ano") ? 1 : 0) == 1;

            Globals.GEvidobyvTest = (RtFunctions.__StringEquals(CoreFunctions.Lower((string)VYB_PARAM("EvidobyvTest", cHlavicka)),
                "ano") ? 1 : 0) == 1;

            cTempOpak = (string)VYB_PARAM("StartRok", cHlavicka);
            if (!RtFunctions.Empty(cTempOpak))
            {
                NastavRok(cTempOpak);
            }

            if (!RtFunctions.Empty(VYB_PARAM("NovaVerzia", cHlavicka)))
            {
                Globals.GNovaVerzia = CoreFunctions.AllTrim((string)VYB_PARAM("NovaVerzia", cHlavicka));
            }

            // Runs after NovaVerzia so that, when G_VERSION contains ".xsharp", a non-empty
            // NovaVerzia_xsharp overrides it.
            if (CoreFunctions.At(".xsharp", CoreFunctions.Lower(Globals.G_VERSION)) != 0u)
            {
                cTempOpak = CoreFunctions.AllTrim((string)VYB_PARAM("NovaVerzia_xsharp",
                    cHlavicka));
                if (!RtFunctions.Empty(cTempOpak))
                {
                    Globals.GNovaVerzia = cTempOpak;
                }
            }

            // Reset first so a value from an earlier run does not survive when the key is now
            // missing.
            Globals.G_OPBK = "";
            if (!RtFunctions.Empty(VYB_PARAM("OPBK", cHlavicka)))
            {
                Globals.G_OPBK = (string)VYB_PARAM("OPBK", cHlavicka);
            }

            Globals.GVjazdZrusenie = "";
            if (!RtFunctions.Empty(VYB_PARAM("VjazdZrusenie", cHlavicka)))
            {
                Globals.GVjazdZrusenie = (string)VYB_PARAM("VjazdZrusenie", cHlavicka);
            }

            // Not lowercased, unlike the flags above. G_INI_OZTT is only ever set to true here,
            // never back to false.
            if (__Usual.__InexactEquals(VYB_PARAM("INI_OZTT", cHlavicka), "ano"))
            {
                Globals.G_INI_OZTT = true;
            }

            // Replaces today's date and rebuilds the year globals from it. G_ROK_OLD is the year
            // before, as trimmed text. No later line in this method writes G_ROK.
            cTempOpak = (string)VYB_PARAM("AktualnyDatum", cHlavicka);
            if (!RtFunctions.Empty(cTempOpak))
            {
                Globals.GToDay = RtFunctions.CToD(cTempOpak);
                Globals.G_ROK = CoreFunctions.AllTrim(RtFunctions.Str((__Usual)RtFunctions.Year(Globals.GToDay)));
                Globals.A_ROK = Globals.G_ROK;
                Globals.G_ROK_OLD = CoreFunctions.AllTrim(RtFunctions.Str(RtFunctions.Val(Globals.G_ROK) - (__Usual)1));
            }

            Globals.G_OPBK_NEZOBRAZOVAT = false;
            if (!RtFunctions.Empty(VYB_PARAM("OPBK_NEZOBRAZOVAT", cHlavicka)))
            {
                if (__Usual.__InexactEquals(VYB_PARAM("OPBK_NEZOBRAZOVAT", cHlavicka), "ano"))
                {
                    Globals.G_OPBK_NEZOBRAZOVAT = true;
                }
            }

            return (__Usual)true;
        }

        /// <summary>
        /// Needs G_TalmelorVzor, so SpracujIni must run first. Returns "" when Dap.cmd is missing.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual SpracujCmd(params __Usual[] x)
        {
            string cCmd = "";
            string cKam = "";

            cKam = Globals.G_TalmelorVzor + "\\cmd\\Dap.cmd";
            if (CoreFunctions.File(cKam))
            {
                cCmd = CoreFunctions.MemoRead(cKam);
                // Only a "rem" first found after position 10 means "cavo". No "rem" at all, or one
                // within the first 10 characters, gives "xsharp".
                if (CoreFunctions.At("rem", CoreFunctions.Lower(cCmd)) > 10u)
                {
                    // cavo cmd
                    cKam = "cavo";
                }
                else
                {
                    // xsharp cmd
                    cKam = "xsharp";
                }
            }
            else
            {
                return (__Usual)"";
            }

            return (__Usual)cKam;
        }
    }
}
