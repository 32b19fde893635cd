/*
 * Holds global helper functions that build SQL text from global settings and run it, and that
 * drive Word through WordAplication and RunWordSQL_Otherwise. ZistiNazovKS reads a name for the
 * current symbol from a lookup table. ZapisDoSchvalovaciehoProcesu builds one multi-statement SQL
 * batch and sends it through the shell window. Talmelor_cez_sql and ZistiVerziuWordu open Word
 * first and then either print through SQL or quit at once. The SQL builders pass every value
 * placed inside quotes through QuoteSql, and all of them read shared state from Global.Functions.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.RT;
using MSWORD = global::Microsoft.Office.Interop.Word;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Returns a trimmed name for the first entry of G_INDKS, or an empty string when the
        /// select fails or finds no row. For report years from 2013 with G_DANZNEHN set, the name
        /// comes from a fixed label chosen by G_ROZDEL rather than from the database.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        static public __Usual ZistiNazovKS(params __Usual[] x)
        {
            string cSelect = "", cNazov = "";

            cSelect = (string)("select pristup,popis from " + Global.Functions.GCISPRISTUP +
                " where " + Global.Functions.G_RokPodmienka +
                " and  ksymbol ='" + QuoteSql(Global.Functions.G_INDKS[0]) + "'");

            VO.SQLSelect oSel = new VO.SQLSelect(cSelect, Global.Functions.oSpojenie1);

            oSel.Execute();

            // A failed select, as judged by ShowSelError_xide, or an empty result where BoF and
            // EoF are both true, ends the call with "" before any field is read.
            if (!(bool)UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) || ((bool)oSel.BoF && (bool)oSel.EoF))
                return "";

            // Val turns ReportYear into a number, so "2012" takes the else branch and keeps the
            // popis column. For a G_ROZDEL value not listed below, cNazov stays "".
            if ((XSharp.RT.Functions.Val(Global.Functions.ReportYear) >= 2013) && (Global.Functions.G_DANZNEHN))
            {
                if (Global.Functions.G_ROZDEL == 2)
                    cNazov = "Daň z nehnuteľností";
                else
                    if (Global.Functions.G_ROZDEL == 31)
                        cNazov = "Pes";
                    else
                        if (Global.Functions.G_ROZDEL == 23)
                            cNazov = "Predajné automaty";
                        else
                            if (Global.Functions.G_ROZDEL == 24)
                                cNazov = "Nevýherné automaty";
            }
            else
            {
                cNazov = XSharp.Core.Functions.AllTrim((string)oSel.FIELDGET(ColumnNames._popis));
            } //-- endif .AND. G_DANZNEHN 
            oSel.Close();
            return cNazov;
        }

        /// <summary>
        /// Clipper-style arguments arrive in x, and any missing trailing argument is read as NIL.
        /// With G_TypSchvalovaciehoProcesu at zero or below, nothing runs and the result is true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pTmstZaznamu", "pIdDms", "pIdDms_xml", "pVec", "pVolaneOdkial" })]
        static public __Usual ZapisDoSchvalovaciehoProcesu(params __Usual[] x)
        {
            Int32 nPocet = x == null ? 0 : x.Length;
            __Usual pTmstZaznamu = nPocet < 1 ? __Usual._NIL : x[0];
            __Usual pIdDms = nPocet < 2 ? __Usual._NIL : x[1];
            __Usual pIdDms_xml = nPocet < 3 ? __Usual._NIL : x[2];
            __Usual pVec = nPocet < 4 ? __Usual._NIL : x[3];
            __Usual pVolaneOdkial = nPocet < 5 ? __Usual._NIL : x[4];

            string cProces;
            bool lRetVal = true;

            try
            {
                cProces = "";

                if (Global.Functions.G_TypSchvalovaciehoProcesu > 0)
                {
                    // A NIL XML id becomes 0, so the Str and Empty calls below get a number. The
                    // finally block hands this value back to the caller.
                    if (pIdDms_xml.IsNil)
                        pIdDms_xml = 0;

                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, pVolaneOdkial + "/ZapisDoSchvalovaciehoProcesu - začiatok",
                        pTmstZaznamu + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms)) + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms_xml)));

                    //-- VYTVORENIE SCHVALOVACIEHO PROCESU
                    cProces = "  DECLARE @UZIVATEL as [VARCHAR](50) = '" + (Global.Functions.G_KOD_POSTA ?? "").Replace("'", "''") + "'";
                    // All statements go into one string so that the DECLAREd variables stay
                    // visible to every later INSERT. SQL Server variables live only for the batch
                    // they are declared in.
                    cProces = (string)(cProces + "  DECLARE @ZAZNAM as [VARCHAR](50) = '" + QuoteSql(pTmstZaznamu) + "'");
                    cProces = cProces + "  DECLARE @TYP as [int] = " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_TypSchvalovaciehoProcesu));
                    cProces = (string)(cProces + "  INSERT INTO " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROCES] select '" + QuoteSql(pVec));
                    cProces = cProces + "' as [NAZOV],";
                    cProces = cProces + "  0 as [PODPIS], [RPT].[ID] as [TYP], [RPT].[OKRUH], CURRENT_TIMESTAMP as [ZACATY],";
                    cProces = cProces + "  @UZIVATEL as [ZACAL], 'R_ZAZNAM' as [TABULKA], @ZAZNAM as [ZAZNAM],'' as [POZNAMKA]";
                    cProces = cProces += "  from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROCES_TYP] as [RPT] " +
                        " WHERE [RPT].[ID] = @TYP";
                    // SCOPE_IDENTITY returns the identity made by the latest insert in this scope,
                    // so the R_PROCES insert must stay directly before this line.
                    cProces = cProces + "  DECLARE @PROCES as [int] = SCOPE_IDENTITY()";
                    cProces = cProces + "  INSERT INTO " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROCES_STAV] select @PROCES as [PROCES], [RPU].[PORADIE], [RPU].[FUNKCIA], [RPU].[PODPIS],";
                    cProces = cProces + "  null as [SCHVALENE], null as [ZAMIETNUTE], null as [OSOBA], null as [POZNAMKA]";
                    cProces = cProces += " from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROCES_UROVEN] as [RPU] " +
                        " WHERE [RPU].[TYP] = @TYP";

                    //* pripojenie súborov
                    cProces = cProces + "  INSERT INTO " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROCES_SUBOR] select @PROCES as [PROCES], [DM].[ID] as [SUBOR], 0 as [PODPIS],";
                    cProces = cProces + "'{POZNAMKA}' as [POZNAMKA]";
                    cProces = cProces += " from [" + Global.Functions.SQL_UCTZDROJ + "].[DBO].[DMS_METADATA] as [DM] " +
                        "WHERE [DM].[ID_EXT_APP] = @ZAZNAM";
                    // This picks the DMS ids for the IN list. An empty pIdDms uses only the XML
                    // id, so NIL turned into 0 gives "in (0)". An empty XML id uses only pIdDms.
                    // When both are set, ids 15 and 16 give "in (15,16)". AllTrim strips the
                    // padding that Str adds.
                    if (XSharp.RT.Functions.Empty(pIdDms))
                        cProces = cProces + " AND [DM].[ID] in (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms_xml)) + ")";
                    else
                        if (XSharp.RT.Functions.Empty(pIdDms_xml))
                            cProces = cProces + " AND [DM].[ID] in (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms)) + ")";
                        else
                            cProces = cProces + " AND [DM].[ID] in (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms)) + "," + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms_xml)) + ")";

                    // Writes a protocol row for the new process. The ID column is the current
                    // timestamp, converted to text with style 113.
                    cProces = cProces + "  INSERT INTO " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_PROTOKOL] select CURRENT_TIMESTAMP as [DATUM], @UZIVATEL as [UZIVATEL],'{POPIS}' as [POPIS],";
                    cProces = cProces + "@PROCES as [ID_TAB], 'R_PROCES' as [TABULKA], Convert([VARCHAR], CURRENT_TIMESTAMP, 113) as [ID]";

                    // Copies the existing R_ZAZNAM row for @ZAZNAM into R_ZAZNAM_WORKFLOW. The
                    // note, time, login and date columns are replaced with values computed here.
                    cProces = cProces + "  INSERT INTO " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_ZAZNAM_WORKFLOW] select ";
                    cProces = cProces + "[ID_ZAZNAM], [KOD_DENNIK], [ROK_DENNIK], [EVC_ZAZNAM], [EVC_ZAZNAM_ROK], [ID_SPIS], [PORADIE_SPIS], [SMER_POSTY],";
                    cProces = cProces + "[DRUH_POSTY1], [DRUH_POSTY2], [DRUH_MEDIA], [VEC], [EVIDOVANE_DNA], [EVIDOVANE_DNA_CAS], [EVIDOVANE_ORGSTR1],";
                    cProces = cProces + "[EVIDOVANE_ORGSTR2], [EVIDOVANE_KTO], [EVIDOVANE_POPIS], [ODOSLANE_ZNACKA], [ODOSLANE_DNA], [ODOSLANE_ORGSTR1],";
                    cProces = cProces + "[ODOSLANE_ORGSTR2], [ODOSLANE_KTO], [ODOSLANE_POPIS], [PRIDELENE_ORGSTR1], [PRIDELENE_ORGSTR2], [PRIDELENE_KOMU],";
                    cProces = cProces + "[PRIDELENE_POPIS], [PRIDELENE_DNA], [PRIDELENE_POZNAMKA], [ODOVZDANE_DNA], [PREVZATE_DNA], [VYBAVUJE_ORGSTR1],";
                    cProces = cProces + "[VYBAVUJE_ORGSTR2], [VYBAVUJE_KTO], [VYBAVUJE_POPIS], [VYBAVENIE_SPOSOB], [VYBAVENIE_DO_KEDY], [VYBAVENIE_DO_KEDY_P],";
                    cProces = cProces + "[VYBAVENE_KEDY], [VYBAVENE_KEDY_CAS], [VYBAVENE_AKO], [VYBAVENE_POZNAMKA], [DOKUMENT_UMIESTNENIE],";
                    cProces = cProces + "[DOKUMENT_POCET_STRAN], [DOKUMENT_POCET_PRILOH], [DOKUMENT_TYP], [REKOMANDO], [POSTOVNE],";
                    cProces = cProces + "'Odoslanie na schválenie' as [ZAZNAM_POZNAMKA], [INTERNA], [STAV_ZAZNAMU], [STAV_PODATELNA],";
                    cProces = cProces + "Convert([VARCHAR], CURRENT_TIMESTAMP, 108) as [CAS], @UZIVATEL as [LOGIN],";
                    cProces = cProces + "Convert([VARCHAR], CURRENT_TIMESTAMP, 104) as [DATUM_ZAZNAMU], [VYBAVUJE_POZNAMKA], [ID_EX_POSTA],";
                    cProces = cProces + "[EVC_ZAZNAM_DORUCENA], [EX_APP_KOD], [CISLO_KONANIA], [ULICA_BC], [CISLO_OR], [CISLO_ORZ], [CISLO_SU], [PSC],";
                    cProces = cProces + "[MESTO], [NAZOV], [BARCODE], [EX_APP_EID], [DORUCENE_DNA], [POSTA_DNA], [ID1]";
                    cProces = cProces + " from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.[R_ZAZNAM]";
                    cProces = cProces + " WHERE [ID_ZAZNAM] = @ZAZNAM";

                    // The whole batch runs in one StmtExec call. When it reports failure, Rollback
                    // is sent to the same shell window and the function returns false.
                    if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cProces))
                    {
                        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                        lRetVal = false;
                    }
                    else
                    {
                        UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_TLAČ", Global.Functions.G_TALMELOR_MIESTO, pVolaneOdkial + "/ZapisDoSchvalovaciehoProcesu - OK",
                            pTmstZaznamu + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms)) + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pIdDms_xml)));
                        lRetVal = true;
                    }
                }
            }
            finally
            {
                // The possibly defaulted XML id is written back into the caller's argument array.
                // That array slot exists only when at least three arguments were passed.
                if (nPocet >= 3)
                    x[2] = pIdDms_xml;
            }

            return lRetVal;
        }

        /*** Tlač cez SQL
        Parameters:
            TalmelorVzor - cesta k šablóne
        Returns:
            .F. ak sa tlač nepodarila
        */
        [XSharp.Internal.ClipperCallingConvention(new string[] { "TalmelorVzor" })]
        static public __Usual Talmelor_cez_sql(params __Usual[] x)
        {
            Int32 nPocet = x == null ? 0 : x.Length;
            __Usual TalmelorVzor = nPocet < 1 ? __Usual._NIL : x[0];

            __Usual oWord = __Usual._NIL, oDoc = __Usual._NIL, oWordSel = __Usual._NIL;
            string cPom1 = "", cPom2 = "", cPom3 = "";

            // Each by-reference __Usual lets WordAplication fill in the Word application,
            // selection, document and three strings. Those values are then copied back out of the
            // array by position.
            __Usual[] aWordArgs = new __Usual[] {
                new __Usual(oWord, true), new __Usual(oWordSel, true), new __Usual(oDoc, true),
                new __Usual((__Usual)cPom1, true), new __Usual((__Usual)cPom2, true), new __Usual((__Usual)cPom3, true),
                TalmelorVzor };
            __Usual lWord = WordAplication(aWordArgs);
            oWord = aWordArgs[0];
            oWordSel = aWordArgs[1];
            oDoc = aWordArgs[2];
            cPom1 = (string)aWordArgs[3];
            cPom2 = (string)aWordArgs[4];
            cPom3 = (string)aWordArgs[5];
            if (!(bool)lWord)
                return false;

            // Passes the template, the Word objects by reference and the three strings from
            // WordAplication to RunWordSQL_Otherwise. A false result there makes this function
            // return false.
            __Usual[] aRunArgs = new __Usual[] {
                __Usual._NIL, TalmelorVzor, "TalmelorHromadna_sql", false, 1, false, __Usual._NIL, 1, __Usual._NIL,
                new __Usual(oWord, true), new __Usual(oDoc, true), new __Usual(oWordSel, true),
                cPom1, cPom2, cPom3, "sql" };
            if (!(bool)RunWordSQL_Otherwise(aRunArgs))
                return false;

            ((MSWORD._Application)Global.Functions.G_oApp).Visible = true;
            // After a successful run, Word has been made visible, G_oVzor is closed and the
            // function returns NIL rather than true.
            XSharp.RT.Functions.Send(Global.Functions.G_oVzor, "close", 0);
            return __Usual._NIL;
        }

        /// <summary>
        /// Ignores its arguments, reports its own name through OZT and returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pPoc", "pTalmelorVzor", "pPocKopii" })]
        static public __Usual TalmelorPreRiaHromadna(params __Usual[] x)
        {
            UtilityFunctions.Functions.OZT("TalmelorPreRiaHromadna", "Neviem kde sa používa");
            return __Usual._NIL;
        }

        /// <summary>
        /// Ignores its arguments, reports through OZT under the name TalmelorPreRiaHromadna, not
        /// its own, and returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pPoc", "pTalmelorVzor", "aSpojenie" })]
        static public __Usual SpojPreHromadna(params __Usual[] x)
        {
            UtilityFunctions.Functions.OZT("TalmelorPreRiaHromadna", "Neviem kde sa používa");
            return __Usual._NIL;
        }

        /// <summary>
        /// Starts Word through WordAplication and quits it straight away without reading the
        /// by-reference results. G_oApp is cleared afterwards, and the function returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        static public __Usual ZistiVerziuWordu(params __Usual[] x)
        {
            __Usual oApp = __Usual._NIL, oDoc = __Usual._NIL, oRng = __Usual._NIL;
            string cPom1 = "", cPom2 = "", cPom3 = "";

            WordAplication(new __Usual(oApp, true), new __Usual(oRng, true), new __Usual(oDoc, true),
                new __Usual((__Usual)cPom1, true), new __Usual((__Usual)cPom2, true), new __Usual((__Usual)cPom3, true));

            ((MSWORD._Application)Global.Functions.G_oApp).Quit(0,
                System.Type.Missing,
                System.Type.Missing);

            // Clearing the global makes later code stop seeing the quit application as live.
            Global.Functions.G_oApp = null;

            __Usual rs = __Usual._NIL;

            return rs;
        }

        /// <summary>
        /// Doubles single quotes so that a string can sit inside a SQL literal, so a'b becomes
        /// a''b. Non-string values and a null string come back unchanged.
        /// </summary>
        private static __Usual QuoteSql(__Usual value)
        {
            if (!XSharp.RT.Functions.IsString(value))
                return value;
            string cText = (string)value;
            return cText == null ? value : cText.Replace("'", "''");
        }
    } //-- class
} //-- namespace
