/*
 * Provides string helpers built on X# runtime functions, with 1-based positions as At and SubStr
 * use them, and results wrapped in __Usual. GetParA and GetParC look up a name in text made of
 * CRLF-separated lines. String2Array splits a comma-separated string, starting from a comma
 * position the caller has already found.
 */
using System;
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace KatasterInstall
{
    public static class Functions
    {
        /// <summary>
        /// Finds cName with the case-insensitive AtC, skips the name plus two more characters, and
        /// takes the text up to the next CRLF as the first element. It then adds each following
        /// line until a line starts with "[", a line is empty, or no CRLF remains, in which case
        /// the rest of the text becomes the last element. If the name is absent, the array stays
        /// empty.
        /// </summary>
        public static __Usual GetParA(String cName)
        {
            __Array aRetval;
            String cRetval;
            String cParse;
            UInt32 n_pos, n2_pos = 0;         

            cParse = "";

            aRetval = new __Array(new __Usual[0]);
            n_pos = AtC( cName, cParse );
            if( n_pos != 0 )
            {
                // Nasiel sa Tag
                n_pos = n_pos + ( SLen( cName ) + 2 );
                n2_pos = At3( "\r\n", cParse, n_pos );
                if( n2_pos != 0 )
                {
                    cRetval = SubStr3( cParse, n_pos, n2_pos-n_pos );
                }
                else
                {
                    cRetval = SubStr2( cParse, n_pos );
                }
                AAdd( aRetval, cRetval );

                n_pos = n2_pos;
            }

            while( n_pos != 0 )
            {
                n_pos = n2_pos + 2;
                // Prvy znak > je [... konec vyhladavania
                if( SubStr3( cParse, n_pos, 1 ) == "[" )
                {
                    break;
                }

                if( SubStr3( cParse, n_pos, 2) == "\r\n" )
                {
                    break;
                }

                n2_pos = At3( "\r\n", cParse, n_pos );
                if( n2_pos != 0 )
                {
                    cRetval = SubStr3( cParse, n_pos, n2_pos-n_pos );
                }
                else
                {
                    cRetval = SubStr2( cParse, n_pos );
                }
                n_pos = n2_pos;

                AAdd( aRetval, cRetval );
            }

            return (__Usual)aRetval;
        }


        /// <summary>
        /// Performs the same first step as GetParA but returns only that text, or an empty string
        /// when the name is not found.
        /// </summary>
        public static __Usual GetParC( String cName )
        {
            String cRetval;
            String cParse;
            UInt32 n_pos, n2_pos;

            cParse = "";

            cRetval = "";
            n_pos = AtC( cName, cParse );
            if( n_pos != 0 )
            {
                n_pos = n_pos + ( SLen( cName ) + 2 );
                n2_pos = At3( "\r\n", cParse, n_pos );
                if( n2_pos != 0 )
                {
                    cRetval = SubStr3( cParse, n_pos, n2_pos-n_pos );
                }
                else
                {
                    cRetval = SubStr2( cParse, n_pos );
                }
            }

            return (__Usual)cRetval;
        }

        /// <summary>
        /// For cStr "a,b,c" with nPos 2 (the first comma), the loop adds "a", finds the next comma
        /// with At3 and adds "b", then the tail "c" is added after the loop. With nPos 0 the result
        /// is only the whole string, and a trailing comma adds an empty last element.
        /// </summary>
        public static  __Usual String2Array( String cStr, UInt32 nPos )
        {
            UInt32 p1;
            String cParse;

            __Array A;

            A = new __Array(new __Usual[0]);
            p1 = 1;
            while ( nPos != 0 )
            {
                cParse = SubStr3 ( cStr, p1, nPos-p1);
                p1 = nPos+1;
                AAdd( A, cParse );

                nPos = At3( ",", cStr, p1 );
            }
            cParse = SubStr2( cStr, p1 );
            AAdd( A, cParse );

            return (__Usual)A ;
        }


        public static void DoNothing()
        {
            return;
        }

        public static void DoNothingAlt()
        {
            return;
        }

    }
}
