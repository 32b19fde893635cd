/*
 * Records a document in the DMS, either a mail record, a supplementary DMS document or a
 * notification. It creates a metadata object through the OLE automation factory
 * GOLEAutoObjectTrimel and fills it according to pDruh. It then passes that object and pSubor to a
 * second factory-made object whose ZapisSuborSMetadata call performs the write. For mail, a row of
 * r_zaznam read over oSpojenie1 supplies the fields. The other kinds draw on shared globals and
 * the doklady table. It returns the id the metadata object holds after a successful write, -1 when
 * the DMS reports an error, and NIL when the mail query fails.
 */
#pragma warning disable 1591

namespace Utilities
{
	using XSharp;

    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "pID_ZAZNAM", "pEvcZaznamRok", "pKodPosta", "pSubor", "pTmstDoklad", "pOdkialVolane" })]
        public static __Usual WS_ZapisDoDMS(params __Usual[] args)
        {
            // A null args array counts as zero arguments, so every parameter below falls back to
            // NIL instead of throwing.
            int pcount = args == null ? 0 : args.Length;
            __Usual pDruh         = pcount > 0 ? args[0] : __Usual._NIL;
            __Usual pID_ZAZNAM    = pcount > 1 ? args[1] : __Usual._NIL;
            __Usual pEvcZaznamRok = pcount > 2 ? args[2] : __Usual._NIL;
            __Usual pKodPosta     = pcount > 3 ? args[3] : __Usual._NIL;
            __Usual pSubor        = pcount > 4 ? args[4] : __Usual._NIL;
            __Usual pTmstDoklad   = pcount > 5 ? args[5] : __Usual._NIL;
            // Parameters map by position to the names in the calling-convention attribute; any
            // trailing ones the caller omits become NIL.
            __Usual pOdkialVolane = pcount > 6 ? args[6] : __Usual._NIL;

            string cSQL = "", cVEC = "", cSmer = "", cCisloKonania = "", cDruhPosty1 = "", cDruhPosty2 = "", cPopisSmer = "", cKomu = "", cMedia = "";
            int evc = 0, rok_dennik = 0;
            string rokEVC;
            object oZT, oDms, oResult;
            VO.SQLSelect oSpojenie;

            // NIL is replaced by an empty string because pOdkialVolane is later concatenated into
            // the debug trace text.
            if (XSharp.RT.Functions.IsNil(pOdkialVolane))
            {
                pOdkialVolane = "";
            }

            // nevedie sa SPECIFIKA aký rok, vyber rok podľa 1. záznamu v evidencii
            if (XSharp.RT.Functions.Empty(Global.Functions.G_POSTA_DATABAZA))
            {
                // With no mail database configured, the last year is taken without checking
                // whether it has any records.
                rokEVC = Global.Functions.G_ROK_LAST;
                evc = 0;
            }
            else
            {
                rokEVC = Global.Functions.G_ROK_LAST;
                // Counts rows of r_zaznam whose rok_dennik equals the last year; rokEVC is spliced
                // in unquoted, so it is compared as a number.
                evc = (int)SelectPocet(Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "rok_dennik=" + rokEVC);
                if (evc == 0)
                {
                    // When the last year has no records, the previous year is used for every later
                    // query and for ROK.
                    rokEVC = Global.Functions.G_ROK_PREDCH;
                }
            } // !Empty(gPOSTA_DATABAZA)

            // zapis do metadata
            oZT = __Usual.ToObject(XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "CreateObject", "vs2012lib.Trimel.Dms.Tabulky.Dms_Metadata"));

            // pDruh is matched against each kind using the runtime's inexact string comparison,
            // tested in this order.
            if (__Usual.__InexactEquals(pDruh, "pošta"))
            {
                // Single quotes in the record id are doubled so the id stays inside its SQL string
                // literal.
                cSQL = "select * from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam where rok_dennik=" + rokEVC + " and id_zaznam='" + XSharp.RT.Functions.AsString(pID_ZAZNAM).Replace("'", "''") + "'";

                oSpojenie = new VO.SQLSelect(cSQL, Global.Functions.oSpojenie1);
                oSpojenie.Execute();
                // If the select reports an error, the SQL is passed to OZT and the function
                // returns NIL without writing anything to the DMS.
                if (!(bool)ShowSelError_xide(false, false, oSpojenie))
                {
                    OZT("WS_ZapisDoDMS", cSQL);
                    return __Usual._NIL;
                }

                XSharp.RT.Functions.IVarPut(oZT, "id_ext_app", pID_ZAZNAM);                  // id zaznamu v zazname POSTY na evidencii (užívatleskej vrstva rozhrania)

                XSharp.RT.Functions.IVarPut(oZT, "VZNIK", "Vlastný");                        // automaticky sa nastavi "vznik" a id_vznik v DMS
                XSharp.RT.Functions.IVarPut(oZT, "DRUH", "Pošta");
                cSmer          = (string)oSpojenie.FIELDGET(ControlSymbols._smer_posty);     // S/O/K/E
                cVEC           = (string)oSpojenie.FIELDGET(ControlSymbols._vec);
                cCisloKonania  = (string)oSpojenie.FIELDGET(ControlSymbols._cislo_konania);
                cDruhPosty1    = XSharp.RT.Functions.SubStr(oSpojenie.FIELDGET(ControlSymbols._druh_posty1), 1, 20);
                cDruhPosty2    = XSharp.RT.Functions.SubStr(oSpojenie.FIELDGET(ControlSymbols._druh_posty2), 1, 20);
                // evc is overwritten here with the row's RecordYear field, which is what ends up
                // in EVC below.
                evc            = (int)oSpojenie.FIELDGET(ControlSymbols.RecordYear);
                // For direction "O" the description comes from the assigned-to field, otherwise
                // from the sent field; either is cut to its first 100 characters.
                cPopisSmer     = XSharp.RT.Functions.SubStr(__Usual.__InexactEquals(oSpojenie.FIELDGET(ControlSymbols._smer_posty), "O") ? oSpojenie.FIELDGET(ControlSymbols._pridelene_popis) : oSpojenie.FIELDGET(ControlSymbols._odoslane_popis), 1, 100);
                // The same direction test picks cKomu, which is only used when the record is not
                // internal.
                cKomu          = (string)(__Usual.__InexactEquals(oSpojenie.FIELDGET(ControlSymbols._smer_posty), "O") ? oSpojenie.FIELDGET(ControlSymbols._pridelene_komu) : oSpojenie.FIELDGET(ControlSymbols._odoslane_kto));
                cMedia         = (string)oSpojenie.FIELDGET(ControlSymbols._druh_media);

                rok_dennik     = (int)oSpojenie.FIELDGET(ControlSymbols._rok_dennik);

                XSharp.RT.Functions.IVarPut(oZT, "TYP", cSmer);
                XSharp.RT.Functions.IVarPut(oZT, "NAZOV", XSharp.Core.Functions.AllTrim(cVEC));
                XSharp.RT.Functions.IVarPut(oZT, "POPIS", XSharp.Core.Functions.AllTrim(cCisloKonania));
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL1", XSharp.Core.Functions.AllTrim(cDruhPosty1));
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL2", XSharp.Core.Functions.AllTrim(cDruhPosty2));
                XSharp.RT.Functions.IVarPut(oZT, "EVC", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(evc)));
                XSharp.RT.Functions.IVarPut(oZT, "AUTOR_NAZ", XSharp.Core.Functions.AllTrim(cPopisSmer));

                if (__Usual.__InexactEquals(oSpojenie.FIELDGET(ControlSymbols._interna), "N"))
                {
                    // Val turns the numeric text in cKomu into a number, so "  125" is stored as
                    // 125.
                    XSharp.RT.Functions.IVarPut(oZT, "AUTOR_IDADR", XSharp.RT.Functions.Val(cKomu));
                }

                XSharp.RT.Functions.IVarPut(oZT, "POZN", XSharp.Core.Functions.AllTrim(cMedia));
                XSharp.RT.Functions.IVarPut(oZT, "ROK", rok_dennik);
                XSharp.RT.Functions.IVarPut(oZT, "PRISTUP", "xxxx");

                // The cursor is closed only after every field needed from the row has been read.
                oSpojenie.Close();
            }
            else if (__Usual.__InexactEquals(pDruh, "iba DMS"))      // doplnkovy dokument z DMS
            {
                // With G_DANZNEHN set, G_ROZDEL values 2, 31, 23 and 24 choose the type code; any
                // other value leaves cSmer as an empty string.
                if (Global.Functions.G_DANZNEHN)                    // SPECIFIKUM DANE/ZNEHN
                {
                    if (Global.Functions.G_ROZDEL == 2)
                    {
                        cSmer = "DZN";
                    }
                    else if (Global.Functions.G_ROZDEL == 31)
                    {
                        cSmer = "PES";
                    }
                    else if (Global.Functions.G_ROZDEL == 23)
                    {
                        cSmer = "AUTPRED";
                    }
                    else if (Global.Functions.G_ROZDEL == 24)
                    {
                        cSmer = "AUTNEVYH";
                    }
                }
                else
                {
                    // Otherwise the type is the first element of G_FORMAT, the same source used
                    // for notifications.
                    cSmer = (string)Global.Functions.G_FORMAT[0];
                }

                XSharp.RT.Functions.IVarPut(oZT, "id_ext_app", pID_ZAZNAM);                  // id zaznamu v zazname POSTY na evidencii (užievatleskej vrstva rozhrania)

                XSharp.RT.Functions.IVarPut(oZT, "VZNIK", "Vlastný");                        // automaticky sa nastavi "vznik" a id_vznik v DMS
                XSharp.RT.Functions.IVarPut(oZT, "DRUH", "Pošta");
                XSharp.RT.Functions.IVarPut(oZT, "TYP", cSmer);
                // The title is the popis of the doklady row matching the chosen year and the
                // pTmstDoklad timestamp, with quotes doubled as in the mail query.
                XSharp.RT.Functions.IVarPut(oZT, "NAZOV", SelectValueString("doklady", "popis", "a_rok=" + rokEVC + " and tmst='" + XSharp.RT.Functions.AsString(pTmstDoklad).Replace("'", "''") + "'"));
                XSharp.RT.Functions.IVarPut(oZT, "POPIS", Global.Functions.G_PRIEZV);
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL1", "");
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL2", "");
                // EVC joins three trimmed numbers with slashes, G_RODCIS, G_RODCIS1 and the
                // document's rodcis1, so 12, 3 and 7 give "12/3/7".
                XSharp.RT.Functions.IVarPut(oZT, "EVC", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)) + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(SelectValueNumeric("doklady", "rodcis1", "a_rok=" + rokEVC + " and tmst='" + XSharp.RT.Functions.AsString(pTmstDoklad).Replace("'", "''") + "'"))));
                XSharp.RT.Functions.IVarPut(oZT, "AUTOR_NAZ", Global.Functions.G_PRIEZV);
                XSharp.RT.Functions.IVarPut(oZT, "POZN", "");
                // ROK is stored as a number here, unlike rokEVC, which stays a string for SQL
                // building.
                XSharp.RT.Functions.IVarPut(oZT, "ROK", XSharp.RT.Functions.Val(rokEVC));
                XSharp.RT.Functions.IVarPut(oZT, "SUMA", Global.Functions.G_TALMELOR_SUMA);           // pre DMS  - definovane a vyčistené v Talmelor_UTIL -> DMS_Initial()
                XSharp.RT.Functions.IVarPut(oZT, "PRISTUP", "xxxx");
            }
            else if (__Usual.__InexactEquals(pDruh, "notifikácia"))      // notifikácia z DMS
            {
                cSmer = (string)Global.Functions.G_FORMAT[0];

                XSharp.RT.Functions.IVarPut(oZT, "id_ext_app", pID_ZAZNAM);                  // id zaznamu v zazname POSTY na evidencii (užievatleskej vrstva rozhrania)

                XSharp.RT.Functions.IVarPut(oZT, "VZNIK", "Vlastný");                        // automaticky sa nastavi "vznik" a id_vznik v DMS
                XSharp.RT.Functions.IVarPut(oZT, "DRUH", "Notifikácia");
                XSharp.RT.Functions.IVarPut(oZT, "TYP", cSmer);
                XSharp.RT.Functions.IVarPut(oZT, "NAZOV", "Notifikácia");
                XSharp.RT.Functions.IVarPut(oZT, "POPIS", Global.Functions.G_PRIEZV);
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL1", "");
                XSharp.RT.Functions.IVarPut(oZT, "DETAIL2", "");
                // Notifications use only the two global numbers in EVC, so 12 and 3 give "12/3".
                XSharp.RT.Functions.IVarPut(oZT, "EVC", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + "/" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS1)));
                XSharp.RT.Functions.IVarPut(oZT, "AUTOR_NAZ", Global.Functions.G_PRIEZV);
                XSharp.RT.Functions.IVarPut(oZT, "POZN", "");
                XSharp.RT.Functions.IVarPut(oZT, "ROK", XSharp.RT.Functions.Val(rokEVC));
                // A notification carries no amount, so SUMA is set to zero explicitly.
                XSharp.RT.Functions.IVarPut(oZT, "SUMA", 0);
                XSharp.RT.Functions.IVarPut(oZT, "PRISTUP", "xxxx");
            }
            else                                // chybný doklad pre DMS
            {
                // An unrecognised kind is reported through OZT, and execution then continues to
                // the DMS call below.
                OZT("WS_ZapisDoDMS", "Neznámy druh " + pDruh);
            }

            // volanie DLL + zapis dokumentu do DMS
            debugwrite(__Usual._NIL, DEF_DEBUG_TALMELOR, Global.Functions.G_TALMELOR_MIESTO, pOdkialVolane + "/WS_ZapisDoDMS", "Druh:" + pDruh + " Súbor:" + pSubor);

            // The DMS writer comes from the same automation factory as the metadata object.
            oDms = __Usual.ToObject(XSharp.RT.Functions.Send(Global.Functions.GOLEAutoObjectTrimel, "CreateObject", "vs2012lib.Trimel.Dms.Dms"));
            // The mail code is assigned as the DMS user before the write, so the write is
            // attributed to it.
            XSharp.RT.Functions.IVarPut(oDms, "Uzivatel", pKodPosta);
            // One call stores the file named by pSubor together with the filled metadata object.
            oResult = __Usual.ToObject(XSharp.RT.Functions.Send(oDms, "ZapisSuborSMetadata", oZT, pSubor));
            // Any non-zero errorCode on the result object is treated as failure; its errorMessage
            // goes to OZT and -1 is returned.
            if (__Usual.__InexactNotEquals(XSharp.RT.Functions.IVarGet(oResult, "errorCode"), 0))
            {
                OZT("WS_ZapisDoDMS", XSharp.RT.Functions.IVarGet(oResult, "errorMessage"));
                return -1;
            }

            // The id property is read back from the metadata object after the write and returned
            // as the function result, reusing evc.
            evc = (int)XSharp.RT.Functions.IVarGet(oZT, "id");
            return evc;
        }
    }
}
