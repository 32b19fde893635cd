/*
 * Writes a registry record into document storage as an XML attachment and records which form
 * describes it. WS_ZapisDoDMS_ZENMENEX first reads the record's subject and then its full row from
 * r_zaznam. It builds a form object, a metadata object and an extension metadata object through
 * the shared automation object, and passes all three to a registry object's attach call. When that
 * call reports no error, it writes the form's name, version and class into R_ZAZNAM_EXT and
 * commits through the shell window. It returns false on a failed query or statement, otherwise the
 * id found on the metadata object; TransformTypWS only converts its first argument to a string.
 */
namespace Utilities
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Linq;
    using global::System.Text;
    using global::XSharp;
    using global::XSharp.RT;
    using static global::XSharp.RT.Functions;
    
    
    public static partial class Functions
    {

        /// <summary>
        /// Arguments arrive by position, and any missing trailing argument becomes NIL, so a call
        /// with only pDruh and pid_zaznam still runs with the rest NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pDruh", "pid_zaznam", "pEvcZaznamRok", "pKodPosta", "pTXTPREXML", "pVolaneOdkial" })]
        public static __Usual WS_ZapisDoDMS_ZENMENEX(params __Usual[] _params) 
        {
            int count = _params != null ? _params.Length : 0;
            __Usual pDruh = count >= 1 ? _params[0] : __Usual._NIL;
            __Usual pid_zaznam = count >= 2 ? _params[1] : __Usual._NIL;
            __Usual pEvcZaznamRok = count >= 3 ? _params[2] : __Usual._NIL;
            __Usual pKodPosta = count >= 4 ? _params[3] : __Usual._NIL;
            __Usual pTXTPREXML = count >= 5 ? _params[4] : __Usual._NIL;
            __Usual pVolaneOdkial = count >= 6 ? _params[5] : __Usual._NIL;
            
            string txt;
            string cVec;
            string cSQLd;
            string cFileName;
            string cXMLFile;
            string password;
            object oTempUpvsDxKlient;
            object oTempUpvsDxMetaData;
            object oTempXMLMetaData;
            object oReg;
            object oTempObj;
            VO.SQLSelect oSQLId;
            int pID_ZAZNAM_DMS;
            
            txt = "";
            cVec = "";
            cSQLd = "";
            cFileName = "";
            cXMLFile = "";
            password = "";
            
            // Single quotes in a string id are doubled so the id can sit inside the quoted SQL
            // literals below, e.g. A'1 becomes A''1; a non-string id passes through unchanged.
            __Usual cIdZaznam = IsString(pid_zaznam) ? (__Usual)((string)pid_zaznam).Replace("'", "''") : pid_zaznam;
            
            // The attachment file name is a fixed text when the global form type is
            // UradnyDokument, otherwise whatever TypVseobecnejAgendy returns for element 4 of
            // aTalmelorOknoUpvs; the same form-type test later decides how the XML is produced.
            if( __StringEquals( Global.Functions.G_T_FORMULAR, "UradnyDokument" ) )
            {
                cFileName = "Elektronický úradný dokument";
            }
            else
            {
                cFileName = ( string )TypVseobecnejAgendy( Global.Functions.aTalmelorOknoUpvs[4] );
            }
            
            debugwrite( __Usual._NIL, DEF_DEBUG_TALMELOR, pVolaneOdkial, "WS_ZapisDoDMS_ZENMENEX", "začiatok  ID_ZAZMAM:" + pid_zaznam + " Druh:" + pDruh + " Súbor:" + cFileName + ".xml" );
            
            // The year is the global last year unless r_zaznam has no rows for it, in which case
            // the previous year is used; both later queries on r_zaznam filter on this year.
            txt = Global.Functions.G_ROK_LAST;
            if( ( int )SelectPocet( Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "rok_dennik=" + txt ) == 0 )
            {
                txt = Global.Functions.G_ROK_PREDCH;
            }
            
            cVec = ( string )SelectValueString( Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam", "vec", "rok_dennik=" + txt + " and id_zaznam='" + cIdZaznam + "'" );
            
            // The form object's text is built in steps: it starts empty, gets pTXTPREXML appended
            // when that is non-empty, then one of two fixed sentences chosen by the global version
            // string; its subject comes from the vec column.
            oTempUpvsDxKlient = __Usual.ToObject( Send( Global.Functions.GOLEAutoObjectFenrevia, "CreateObject", "vs2012lib.Nases.UPVS.Forms.Doc_GeneralAgendaFiction" ) );
            IVarPut( oTempUpvsDxKlient, "Subject", cVec );
            IVarPut( oTempUpvsDxKlient, "text", "" );
            if( !Empty( pTXTPREXML ) )
            {
                IVarPut( oTempUpvsDxKlient, "text", IVarGet( oTempUpvsDxKlient, "text" ) + pTXTPREXML );
            }
            if( __StringEquals( Global.Functions.G_VERSION, "Nové Mesto" ) )
            {
                IVarPut( oTempUpvsDxKlient, "text", IVarGet( oTempUpvsDxKlient, "text" ) + "Obsahové náležitosti rozhodnutia sa nachádzajú v pdf dokumente, ktorý je súčasťou tohto elektronického úradného dokumentu." );
            }
            else
            {
                IVarPut( oTempUpvsDxKlient, "text", IVarGet( oTempUpvsDxKlient, "text" ) + "Rozhodnutie zasielame v prílohe tejto správy." );
            }
            
            // Only when the form type is not UradnyDokument does the XML come from serializing the
            // form object; in the other branch UradnyDokument builds it from pTXTPREXML, yet the
            // form object's meta_name, meta_version and meta_class are still used below.
            if( __StringEquals( Global.Functions.G_T_FORMULAR, "UradnyDokument" ) )
            {
                cXMLFile = ( string )UradnyDokument( pTXTPREXML, "WS_ZapisDoDMS_ZENMENEX" );
            }
            else
            {
                cXMLFile = ( string )Send( oTempUpvsDxKlient, "Serialize" );
            }
            // Re-reads the whole row with the same year and id so its columns can fill the
            // metadata; if the select reports an error, the statement is logged through OZT and
            // the method returns false before anything is attached.
            cSQLd = ( string )( "select * from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.r_zaznam where rok_dennik=" + txt + " and id_zaznam='" + cIdZaznam + "'" );
            oSQLId = new VO.SQLSelect( cSQLd, Global.Functions.oSpojenie1 );

            oSQLId.Execute();
            if( !ShowSelError_xide( false, false, oSQLId ) )
            {
                OZT( "WS_ZapisDoDMS", cSQLd );
                return false;
            }
            
            oTempUpvsDxMetaData = __Usual.ToObject( Send( Global.Functions.GOLEAutoObjectFenrevia, "CreateObject", "vs2012lib.Fenrevia.Dms.Tabulky.Dms_Metadata" ) );

            IVarPut( oTempUpvsDxMetaData, "id_ext_app", pid_zaznam );
            IVarPut( oTempUpvsDxMetaData, "VZNIK", "Vlastný" );
            IVarPut( oTempUpvsDxMetaData, "DRUH", "Pošta" );
            // Any smer_posty value that does not inexactly equal "O" yields the first text and "O"
            // yields the second; the same test picks between the sender and assignee columns for
            // AUTOR_NAZ and AUTOR_IDADR.
            IVarPut( oTempUpvsDxMetaData, "TYP", XSharp.Core.Functions.AllTrim( !__Usual.__InexactEquals( oSQLId.FIELDGET( ControlSymbols._smer_posty ), "O" ) ? "Doručená" : "Odoslaná" ) );
            // NAZOV keeps the first 40 characters of vec, DETAIL1 and DETAIL2 the first 20 of
            // their trimmed columns, and AUTOR_NAZ the first 100.
            IVarPut( oTempUpvsDxMetaData, "NAZOV", SubStr( oSQLId.FIELDGET( ControlSymbols._vec ), 1, 40 ) );
            IVarPut( oTempUpvsDxMetaData, "POPIS", XSharp.Core.Functions.AllTrim( ( string )oSQLId.FIELDGET( ControlSymbols._cislo_konania ) ) );
            IVarPut( oTempUpvsDxMetaData, "DETAIL1", SubStr( XSharp.Core.Functions.AllTrim( ( string )oSQLId.FIELDGET( ControlSymbols._druh_posty1 ) ), 1, 20 ) );
            IVarPut( oTempUpvsDxMetaData, "DETAIL2", SubStr( XSharp.Core.Functions.AllTrim( ( string )oSQLId.FIELDGET( ControlSymbols._druh_posty2 ) ), 1, 20 ) );
            IVarPut( oTempUpvsDxMetaData, "EVC", XSharp.Core.Functions.AllTrim( Str( oSQLId.FIELDGET( ControlSymbols.RecordYear ) ) ) );
            IVarPut( oTempUpvsDxMetaData, "AUTOR_NAZ", SubStr( !__Usual.__InexactEquals( oSQLId.FIELDGET( ControlSymbols._smer_posty ), "O" ) ? oSQLId.FIELDGET( ControlSymbols._odoslane_popis ) : oSQLId.FIELDGET( ControlSymbols._pridelene_popis ), 1, 100 ) );
            // AUTOR_IDADR is set only when interna equals "N", and the chosen column is converted
            // to a number with Val.
            if( __Usual.__InexactEquals( oSQLId.FIELDGET( ControlSymbols._interna ), "N" ) )
            {
                IVarPut( oTempUpvsDxMetaData, "AUTOR_IDADR", Val( ( string )( !__Usual.__InexactEquals( oSQLId.FIELDGET( ControlSymbols._smer_posty ), "O" ) ? oSQLId.FIELDGET( ControlSymbols._odoslane_kto ) : oSQLId.FIELDGET( ControlSymbols._pridelene_komu ) ) ) );
            }
            IVarPut( oTempUpvsDxMetaData, "POZN", oSQLId.FIELDGET( ControlSymbols._druh_media ) );
            IVarPut( oTempUpvsDxMetaData, "ROK", oSQLId.FIELDGET( ControlSymbols._rok_dennik ) );
            IVarPut( oTempUpvsDxMetaData, "SUBOR_FS", cFileName + ".xml" );
            
            oTempXMLMetaData = __Usual.ToObject( Send( Global.Functions.GOLEAutoObjectFenrevia, "CreateObject", "vs2012lib.Fenrevia.Dms.Tabulky.Dms_Metadata_Ext" ) );
            // The extension metadata marks the attachment as an unsigned form meant for sending
            // and copies the form type and version from the form object.
            IVarPut( oTempXMLMetaData, "JePodpis", false );
            IVarPut( oTempXMLMetaData, "JeFormular", true );
            IVarPut( oTempXMLMetaData, "NaOdoslanie", true );
            IVarPut( oTempXMLMetaData, "TypFormulara", IVarGet( oTempUpvsDxKlient, "meta_name" ) );
            IVarPut( oTempXMLMetaData, "VerziaFormulara", IVarGet( oTempUpvsDxKlient, "meta_version" ) );

            // The row is closed once every column the metadata needs has been read.
            oSQLId.Close();

            // The registry object acts as user pKodPosta and receives both metadata objects plus
            // the XML text; its result carries ErrorCode and errorMessage.
            oReg = __Usual.ToObject( Send( Global.Functions.GOLEAutoObjectFenrevia, "CreateObject", "vs2012lib.Fenrevia.Registratura.Registratura" ) );
            IVarPut( oReg, "Uzivatel", pKodPosta );
            oTempObj = __Usual.ToObject( Send( oReg, "PripojPrilohu_EXT_XML", oTempUpvsDxMetaData, oTempXMLMetaData, cXMLFile ) );
            
            // A nonzero ErrorCode is logged with pKodPosta and the message and the R_ZAZNAM_EXT
            // write is skipped, while execution still continues to read the id below.
            if( IVarGet( oTempObj, "ErrorCode" ) != 0 )
            {
                OZT( "WS_ZapisDoDMS_ZENMENEX PripojPrilohu_EXT_XML", "pKodPosta=" + pKodPosta + " " + IVarGet( oTempObj, "errorMessage" ) );
            }
            else
            {
                // Builds one batch: if R_ZAZNAM_EXT already has the id, its MessageType,
                // MessageVersion and MessageClass are updated, otherwise a row is inserted by
                // position as id, null, name, version, class.
                password = ( string )( "IF EXISTS (SELECT * FROM " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_ZAZNAM_EXT WHERE ID_ZAZNAM = '" + cIdZaznam + "')" );
                password = ( string )( password + " UPDATE  " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_ZAZNAM_EXT set "
                             + " MessageType = '" + IVarGet( oTempUpvsDxKlient, "meta_name" ) + "',"
                             + "MessageVersion = '" + IVarGet( oTempUpvsDxKlient, "meta_version" ) + "'," 
                             + "MessageClass = '" + IVarGet( oTempUpvsDxKlient, "meta_class" ) + "' WHERE ID_ZAZNAM = '" + cIdZaznam + "'" );
                password += " ELSE";
                password = ( string )( password + " INSERT INTO  " + Global.Functions.G_POSTA_DATABAZA 
                             + ".dbo.R_ZAZNAM_EXT values('" + cIdZaznam + "',null,'" + IVarGet( oTempUpvsDxKlient, "meta_name" ) + "','"
                             + IVarGet( oTempUpvsDxKlient, "meta_version" ) + "','" + IVarGet( oTempUpvsDxKlient, "meta_class" ) + "'" );
                // When the table has a JeOverenyPodpis column, one more null is appended so the
                // positional INSERT list grows along with that extra column.
                if( ExistujeVTabulke( Global.Functions.G_POSTA_DATABAZA + ".dbo.R_ZAZNAM_EXT ", "JeOverenyPodpis" ) )
                {
                    password += ",null";
                }
                password += ")";
                
                // A failed statement is rolled back on the shell window and the method returns
                // false; success commits there.
                if( !Send( Global.Functions.oShellOkno, "StmtExec", password ) )
                {
                    Send( Global.Functions.oShellOkno, "Rollback" );
                    return false;
                }
                Send( Global.Functions.oShellOkno, "commit" );
            }
            
            // The id is read back from the metadata object, which this method never sets itself,
            // and is cast to int both for the log line and as the return value.
            pID_ZAZNAM_DMS = ( int )IVarGet( oTempUpvsDxMetaData, "id" );
            
            debugwrite( __Usual._NIL, DEF_DEBUG_TALMELOR, pVolaneOdkial, "WS_ZapisDoDMS_ZENMENEX", "OK ident_xml=" + XSharp.Core.Functions.AllTrim( Str( pID_ZAZNAM_DMS ) ) + " " + pDruh + " Súbor:" + cFileName + ".xml" );
            
            return pID_ZAZNAM_DMS;
        }

        /// <summary>
        /// Returns the first argument cast to a string, with no other conversion.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pTyp", "pSmer" })]
        public static __Usual TransformTypWS(params __Usual[] _params)
        {
            int count = _params != null ? _params.Length : 0;
            __Usual pTyp = count >= 1 ? _params[0] : __Usual._NIL;
            string pTTyp;

            pTTyp = "";
            pTTyp = ( string )pTyp;
            
            return pTTyp;
        }
    }
}
