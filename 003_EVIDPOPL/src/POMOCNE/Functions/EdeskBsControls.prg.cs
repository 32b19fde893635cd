/*
 * Resolves a taxpayer's identity and electronic mailbox (eDesk) address, and looks up countries in
 * the CtKrajina code list. GetIdentity normalises its inputs: a default prodcis, IČO padded to
 * eight digits, and slashes stripped from RČ. It then builds the expected mailbox URI from the
 * IČO, or from RČ plus the surname and name read from evidpopl, and logs through OztWrite when the
 * supplied address differs. It hands off to GetIdentity_ZENMENEX when the G_ZENMENEX flag is set.
 * Arguments arrive in a params array read through Arg, and changed values are written back through
 * SetArg in finally blocks so the caller's array sees them.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using global::Global;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// Line separator used to build the multi-line message texts handed to OztWrite.
        /// </summary>
        private const string CRLF = "\r\n";

        // "pedesk", "pmeno", "ppriezvisko", "prc", "pico", "pprav", "prodcis"
        [ClipperCallingConvention(new string[] { "pedesk", "pmeno", "ppriezvisko", "prc", "pico", "pprav", "prodcis", "pOpakTalmelor" })]
        public static __Usual GetIdentity_ZENMENEX ( params __Usual[] x )
        {
            // Index 0 (pedesk) is never read here; the remaining indexes match GetIdentity's
            // argument order, so its delegated call lines up position for position.
            __Usual pmeno = Arg ( x, 1 );
            __Usual ppriezvisko = Arg ( x, 2 );
            __Usual prc = Arg ( x, 3 );
            __Usual pico = Arg ( x, 4 );
            __Usual pprav = Arg ( x, 5 );
            __Usual prodcis = Arg ( x, 6 );
            __Usual pOpakTalmelor = Arg ( x, 7 );
            try
            {
                __Array oIdentity;
                String cInfo = "";
                String cError = "";
                String cPriezvisko = ""; 
                // A missing prodcis falls back to the global G_RODCIS, and the finally block
                // writes that value back to x[6].
                if ( IsNil ( prodcis ) )
                {
                    prodcis = Global.Functions.G_RODCIS;
                }
                // Surname of the evidpopl row whose rodcis matches; it is used only in the log key
                // passed to OztWrite.
                cPriezvisko = (string)AssessmentUtils.Functions.SelectValueString ( "evidpopl", "priezvisko", "rodcis=" + AllTrim ( Str ( prodcis ) ) );
                uint add = Len ( pico );            

                // Left-pads IČO with zeros to eight characters, e.g. "12345" (length 5) becomes
                // "000" + "12345" = "00012345"; values of eight or more characters are left as
                // they are.
                if ( add < 8 )
                {
                    pico = (__Usual)Replicate ( "0", 8 - add ) + pico;
                }

                cError = "Error alebo zadané iba IČO 1" + CRLF + CRLF;

                // Removes slashes from RČ, e.g. "800101/1234" becomes "8001011234"; the stripped
                // value is written back to x[3].
                prc = StrTran ( prc, "/", "" );

                // Legal entities are looked up by IČO only. Otherwise name, surname and RČ are
                // passed. In both cases an empty second column in the first two rows counts as not
                // found and is logged, with "2" or "3" appended to the message to tell the
                // branches apart.
                if ( (bool)pprav )
                {
                    oIdentity = (__Array)AssessmentUtils.Functions.VratIdentitu ( "", "", "", "", pico, prodcis, pOpakTalmelor );
                    if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                    {
                        cInfo = cError + "2";
                        AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                    }
                    return oIdentity;
                }
                oIdentity = (__Array)AssessmentUtils.Functions.VratIdentitu ( "", pmeno, ppriezvisko, prc, "", prodcis, pOpakTalmelor );
                if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                {
                    cInfo = cError + "3";
                    AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + ppriezvisko, cInfo );
                }
                return oIdentity;
            }
            finally
            {
                // Runs on every return path, so the caller's array receives the padded IČO, the
                // stripped RČ and the defaulted prodcis.
                SetArg ( x, 3, prc );
                SetArg ( x, 4, pico );
                SetArg ( x, 6, prodcis );
            }
        }
    }

    public static partial class Functions
    {
        [ClipperCallingConvention(new string[] { "pId", "pKrajina" })]
        public static __Usual ZistiStat ( params __Usual[] x )
        {
            __Usual pId = Arg ( x, 0 );
            __Usual pKrajina = Arg ( x, 1 );
            String cSql = "";
            String cPopis = "";
            String cKod = "";
            String cVysledok = "";
            VO.SQLSelect oSelect;
            // A non-empty pId takes precedence over pKrajina; only one of the two lookups is made.
            if ( ! IsNil ( pId ) && ! Empty ( pId ) )
            {
                cSql = "select Krajina_id,Krajina_popis from CtKrajina where krajina_id=" + AllTrim ( Str ( pId ) );
            }
            else if ( ! IsNil ( pKrajina ) && ! Empty ( pKrajina ) )
            {
                // Single quotes in the description are doubled before it is embedded in the SQL
                // literal, e.g. O'X becomes O''X.
                cSql = "select Krajina_id,Krajina_popis from CtKrajina where krajina_popis='" + StrTran ( AllTrim ( (string)pKrajina ), "'", "''" ) + "'";
            }
            else
            {
                // With neither value usable, the result is "" when pId was passed (but empty) and
                // "0" when pId is NIL.
                return ! IsNil ( pId ) ? "" : "0";
            }
            oSelect = new VO.SQLSelect ( cSql, Global.Functions.oSpojenie1 );
            oSelect.Execute ( );
            // When ShowSelError_xide reports failure, the function returns "" without reading any
            // fields.
            if ( ! (bool)AssessmentUtils.Functions.ShowSelError_xide ( false, false, oSelect ) )
            {
                return "";
            }
            // EoF and BoF both true means the query returned no rows; a log entry names whichever
            // key was searched.
            if ( (bool)oSelect.EoF && (bool)oSelect.BoF )
            {
                if ( ! IsNil ( pId ) )
                {
                    AssessmentUtils.Functions.OZT ( "Kód štátu:" + AllTrim ( Str ( pId ) ), "Kód štátu sa nenašiel v číselníku  CTKrajina" );
                }
                else if ( ! IsNil ( pKrajina ) )
                {
                    AssessmentUtils.Functions.OZT ( "Popis štátu:" + AllTrim ( (string)pKrajina ), "Popis štátu sa nenašiel v číselníku  CTKrajina" );
                }
                return "";
            }
            // Only the first returned row is read.
            cPopis = (string)oSelect.FIELDGET ( FieldSymbols._krajina_popis );
            cKod = AllTrim ( Str ( oSelect.FIELDGET ( FieldSymbols._krajina_id ) ) );
            oSelect.Close ( );
            // The lookup is reversed: searching by code returns the description, and searching by
            // description returns the code as a trimmed string.
            if ( ! IsNil ( pId ) )
            {
                cVysledok = cPopis;
            }
            else if ( ! IsNil ( pKrajina ) )
            {
                cVysledok = cKod;
            }
            return cVysledok;
        }

        [ClipperCallingConvention(new string[] { "pedesk" })]
        public static __Usual EdeskNaRcMenoPriezvisko ( params __Usual[] x )
        {
            __Usual pedesk = Arg ( x, 0 );
            String cEdesk = "";
            String cId = "";
            String cPriezvisko = "";
            String cMeno = "";
            uint nPos;
            cEdesk = (string)pedesk;
            __Array aVysledok = new __Array ( new __Usual[] { "", "", "" } );
            if ( Left ( cEdesk, 8 ) == "rc://sk/" )
            {
                cEdesk = SubStr ( cEdesk, 9 );
                nPos = At ( "_", cEdesk );
                // If no underscore is found, At returns 0 and the checked nPos - 1 on a uint
                // throws OverflowException.
                cId = SubStr ( cEdesk, 1, checked ( nPos - 1 ) );
                cEdesk = SubStr ( cEdesk, checked ( nPos + 1 ) );
                nPos = At ( "_", cEdesk );
                cPriezvisko = SubStr ( cEdesk, 1, checked ( nPos - 1 ) );
                cMeno = SubStr ( cEdesk, checked ( nPos + 1 ) );
                aVysledok[0] = cId;
                aVysledok[1] = cPriezvisko;
                aVysledok[2] = cMeno;
            }
            else
            {
                cId = SubStr ( cEdesk, 10 );
                aVysledok[0] = cId;
                aVysledok[1] = "";
                aVysledok[2] = "";
            }
            return aVysledok;
        }
    
        // "pedesk", "pmeno", "ppriezvisko", "prc", "pico", "pprav", "prodcis"
        [ClipperCallingConvention(new string[] { "pedesk", "pmeno", "ppriezvisko", "prc", "pico", "pprav", "prodcis", "pOpakTalmelor", "peDesk_NazovFirmy", "peDesk_ulica" })]
        public static __Usual GetIdentity ( params __Usual[] x )
        {
            __Usual pedesk = Arg ( x, 0 );
            __Usual pmeno = Arg ( x, 1 );
            __Usual ppriezvisko = Arg ( x, 2 );
            __Usual prc = Arg ( x, 3 );
            __Usual pico = Arg ( x, 4 );
            __Usual pprav = Arg ( x, 5 );
            __Usual prodcis = Arg ( x, 6 );
            __Usual pOpakTalmelor = Arg ( x, 7 );
            __Array oIdentity;
            String cError = "";
            String cInfo = "";
            String cPriezvisko = ""; 
            String cMeno = "";
            String cMenoIDZ = "";
            String cPriezviskoIDZ = "";
            String cPIFL = "";
            try
            {
                // With the G_ZENMENEX flag set, the call is delegated; none of the eDesk checks
                // below run, and x[0] is written back unchanged.
                if ( Global.Functions.G_ZENMENEX )
                {
                    //("eDesk", "Meno", "Priezvisko", "RC", "Ico", "PravniSubjekt", "Rodcis", "pOpakTalmelor", "eDesk_NazovFirmy", "eDesk_ulica")
                    return GetIdentity_ZENMENEX ( pedesk,  pmeno, ppriezvisko, prc, pico, pprav, prodcis, pOpakTalmelor );  
                }
                if ( IsNil ( prodcis ) )
                {
                    prodcis = Global.Functions.G_RODCIS;
                }
                cPriezvisko = (string)AssessmentUtils.Functions.SelectValueString ( "evidpopl", "priezvisko", "rodcis=" + AllTrim ( Str ( prodcis ) ) );
                // Name and surname come from evidpopl by prodcis, not from the pmeno and
                // ppriezvisko arguments.
                cMeno = (string)AssessmentUtils.Functions.SelectValueString ( "evidpopl", "meno", "rodcis=" + AllTrim ( Str ( prodcis ) ) );
                uint add = Len ( pico );
                if ( add < 8 )
                {
                    pico = (__Usual)Replicate ( "0", 8 - add ) + pico;
                }
                
                cError = "Error alebo zadané iba IČO" + CRLF + CRLF;
                cInfo = (string)( "eDesk:" + pedesk + CRLF );
                cInfo += (string)( "Meno a priezvisko:" + pmeno + " " + ppriezvisko + CRLF );
                cInfo += (string)( "RČ:" + prc + CRLF );
                cInfo += (string)( "IČO:" + pico + CRLF );
                if ( ! Empty ( prc ) && ! Empty ( pico ) ) 
                {
                    cInfo += "Fyzická podnikateľ";
                }
                else 
                {
                    // When both RČ and IČO are present, the text says "Fyzická podnikateľ"
                    // whatever pprav holds.
                    cInfo += ( (bool)pprav ? "Právnická" : "Fyzická" );
                }

                prc = StrTran ( prc, "/", "" );
                //
                if ( (bool)pprav )
                {
                    cPIFL = (string)( "ico://sk/" + pico );
                }
                else 
                {

                    //
                    cMenoIDZ = StrTran ( AllTrim ( (string)AssessmentUtils.Functions.BezDiakrit ( cMeno ) ), " ", "" );
                    cPriezviskoIDZ = StrTran ( AllTrim ( (string)AssessmentUtils.Functions.BezDiakrit ( cPriezvisko ) ), " ", "" );
                    cPIFL = (string)( "rc://sk/" + prc + "_" + cPriezviskoIDZ + "_" + cMenoIDZ );
                }
                //
                if ( ! Empty ( pedesk ) )
                {
                    if ( (bool)pprav )
                    {
                        // Uses X#'s inexact string comparison; on a mismatch the discrepancy is
                        // logged and pedesk is replaced by the constructed address.
                        if ( ! __Usual.__InexactEquals ( cPIFL, pedesk ) )
                        {
                            cInfo = (string)( "Elektronická schránka daňovníka v Evidpopl - ID Úpvs:" + pedesk + " sa nerovná Elektronickej schránke vytvorenej z IČA danovníka:" + cPIFL );
                            AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                            // The corrected address reaches the caller through SetArg(x, 0, ...)
                            // in the finally block.
                            pedesk = cPIFL;
                        }
                    }
                    else
                    {
                        if ( ! __Usual.__InexactEquals ( cPIFL, pedesk ) )
                        {
                            cInfo = (string)( "Elektronická schránka v ID =Upvs: " + pedesk + " sa nerovné Elektronickej schránke vytvorenej z RČ,mena a priezviska: " + cPIFL );
                            AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                            pedesk = cPIFL;
                        }
                    }
                    if ( (bool)pprav )
                    {
                        // Only the legal-entity path queries VratIdentitu, passing the possibly
                        // corrected eDesk together with the IČO.
                        oIdentity = (__Array)AssessmentUtils.Functions.VratIdentitu ( pedesk, "", "", "", pico, prodcis, pOpakTalmelor );
                        if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                        {
                            cInfo = cError;
                            AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                        }
                        return oIdentity;
                    }
                    // Natural persons with an eDesk get a newly created empty array instead of a
                    // lookup result.
                    oIdentity = new __Array ( new __Usual[0] );
                    if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                    {
                        cInfo = cError;
                        AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                    }
                    return oIdentity;
                }
                if ( (bool)pprav )
                {
                    oIdentity = new __Array ( new __Usual[0] );
                    ( (VO.Window)Global.Functions.oInfoOkno ).Hide ( );
                    if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                    {
                        cInfo = cError;
                        AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, AllTrim ( Str ( prodcis ) ) + "/" + cPriezvisko, cInfo );
                    }
                    return oIdentity;
                }
                // With no eDesk supplied, the log key uses "VS:" plus prodcis and the constructed
                // eDesk, not the surname.
                oIdentity = new __Array ( new __Usual[0] );
                if ( Empty ( oIdentity[0, 1] ) && Empty ( oIdentity[1, 1] ) )
                {
                    cInfo = cError;
                    AssessmentUtils.Functions.OztWrite ( 3, "OZT_GETIDENTITY", pOpakTalmelor, "VS:" + AllTrim ( Str ( prodcis ) ) + " eDesk:" + cPIFL, cInfo );
                }
                return oIdentity;
            }
            finally
            {
                // Writes back the possibly replaced eDesk, the stripped RČ, the padded IČO and the
                // defaulted prodcis on every exit path, exceptions included.
                SetArg ( x, 0, pedesk );
                SetArg ( x, 3, prc );
                SetArg ( x, 4, pico );
                SetArg ( x, 6, prodcis );
            }
        }

		private static __Usual Arg ( __Usual[] x, int index )
		{
			// Returns NIL for a null array or an index past its end, so callers may pass fewer
			// arguments than are declared.
			return x != null && index < x.Length ? x[index] : __Usual._NIL;
		}

		private static void SetArg ( __Usual[] x, int index, __Usual value )
		{
			// Out-of-range indexes are ignored silently, so write-backs only reach positions the
			// caller actually supplied.
			if ( x != null && index < x.Length )
			{
				x[index] = value;
			}
		}
	}


}
