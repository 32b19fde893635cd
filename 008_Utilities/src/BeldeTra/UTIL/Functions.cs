/*
 * Helper routines that build SQL text and run it either through the shell window object oShellOkno
 * (StmtExec, Commit, Rollback) or through an SQLSelect on the shared connection oSpojenie1. They
 * also read the DaP.ini parameter file and pull named values out of it. Vrat_Dap_ini returns the
 * file's whole text and caches its path in G_FPathName, and VYB_PARAM then extracts one
 * "name=value;" entry from that text, so the two are called in that order. All routines use the
 * Clipper calling convention, so missing arguments become NIL, and some write changed arguments
 * back into the argument array in finally blocks.
 */
using System;

using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static XSharp.VO.Functions;
using static Global.Functions;

namespace Utilities
{
    public static partial class Functions
    {
        /// <summary>
        /// Builds "update &lt;table&gt; set &lt;value&gt;" and adds " where &lt;condition&gt;" only
        /// when a condition is given, so an omitted or empty condition updates every row. If
        /// StmtExec fails, it calls Rollback and returns false. On success it commits only when
        /// pCommit is supplied and true. Example: ("T", "a=1", "id=5", true) runs "update T set a=1
        /// where id=5", then commits and returns true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pTabulka", "pValue", "pPodmienka", "pCommit" })]
        public static __Usual UpdateTable(params __Usual[] x)
        { 
            //-----------------------
            // pTabulka - tabulka, v ktorej prebieha update
            // pValue - cast set prikazu UPDATE
            // pPodmienka - where klauzula prikazu UPDATE
            // pCommit - ak je true, po uspesnom update sa vykona commit
            //-----------------------

            var _tabulka = x.Length >= 1 ? x[0] : __Usual._NIL;
            var _value   = x.Length >= 2 ? x[1] : __Usual._NIL;
            var _where   = x.Length >= 3 ? x[2] : __Usual._NIL;
            var _commit  = x.Length >= 4 ? x[3] : __Usual._NIL;

            var up = "";

            up = (string)("update " + _tabulka + " set " + _value);

            // The empty branch leaves the statement without a where clause.
            if ( (_where == __Usual._NIL) || ( Empty ( _where ) )  )
            {
            }
            else
            {
                up = (string)(up + " where " + _where);
            }


            if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", up))
            {
                Send(Global.Functions.oShellOkno, "Rollback");
                return false;
            }
            else
            {
                // The NIL test comes first, so with short-circuiting the bool cast only runs on a
                // supplied value.
                if ((_commit != __Usual._NIL) && ((bool)_commit))
                {
                    Send(Global.Functions.oShellOkno, "Commit");
                }
                
                return true;
            }
        }   //UpdateTable


        /// <summary>
        /// Returns the text of DaP.ini, trying these places in order: the path cached in
        /// G_FPathName, the current directory, the root of drive C, and then a fixed path picked by
        /// the machine's NetName(). If nothing matches, it shows an error titled with pOdkial and
        /// returns "". The per-machine branches return the content when their file exists, but they
        /// do not update the cache.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pOdkial" })]
        public static __Usual Vrat_Dap_ini(params __Usual[] x)
        {
            var _odkial  = x.Length >= 1 ? x[0] : __Usual._NIL;

            var Obsah = "";
            var _otext = "";

            if (!Empty(Global.Functions.G_FPathName))
            {
                Obsah = MemoRead(Global.Functions.G_FPathName);
                return Obsah;
            }
            else
            if (File( "DaP.ini" ))                                                                  // v aktualnom adresari
            {
                // FPathName() gives the full path found by the File() call just before it; that
                // path is cached so later calls read it directly.
                Obsah = MemoRead(FPathName());
                Global.Functions.G_FPathName = FPathName();

                return Obsah;
            }
            else
            if (File("c:\\DaP.ini"))
            {
                Obsah = MemoRead("c:\\DaP.ini");
                Global.Functions.G_FPathName = FPathName();
                // Finding the file in the drive root is allowed, but the user is told about it.
                OZT("Upozornenie", "Dap.ini sa nachádza na c:\\");

                return Obsah;
            }
            else
            {
                if ( AllTrim(NetName()) == "ASUS" )
                {
                    _otext = "C:\\Popl2011\\TownA\\THINKPAD\\DaP.ini";

                    if (File(_otext))
                    {
                        Obsah = MemoRead(_otext);
                        return Obsah;
                    }
                }
                else
                if (AllTrim(NetName()) == "SERVER")
                {
                    _otext = "k:\\xide\\login\\user1\\TownB\\DaP.ini";

                    if (File(_otext))
                    {
                        Obsah = MemoRead(_otext);
                        return Obsah;
                    }
                }
                else
                if (AllTrim(NetName()) == "DESKTOP-EXAMPLE1")
                {
                    _otext = "k:\\xide\\login\\user2\\TownC\\DaP.ini";

                    if (File(_otext))
                    {
                        Obsah = MemoRead(_otext);
                        return Obsah;
                    }
                }
                else
                if (AllTrim(NetName()) == "USER3-NB2" )
                {
                    _otext = "k:\\xide\\login\\user3\\TownB\\DaP.ini";

                    if (File(_otext))
                    {
                        Obsah = MemoRead(_otext);
                        return Obsah;
                    }
                }
                else
                {
                    // An unknown machine name shows a notice and then falls through to the common
                    // error below.
                    OZT("Vrat_Dap_ini", "otherwise");
                }

                // Reached when no branch returned, including a known machine whose file is
                // missing.
                OZT("Chyba " + _odkial, "Neexistuje textový súbor parametrov DaP.ini" + "\r\n" + "(Ikona začať v priečinku, WorkDir()\\DaP.ini alebo c:\\DaP.ini");
                return "";
                
            }

        }   //Vrat_Dap_ini


        /// <summary>
        /// Looks up set_name in par_buf and returns the text between the first "=" and the ";" that
        /// ends the entry, with CRLF pairs removed. Example: par_buf "A=1;\r\nB=xy;" and name "B"
        /// give a search for "B=" and temp "B=xy;", with _pzost 2 and _pppp 5, so SubStr(temp, 3,
        /// 2) returns "xy". If the name is absent it returns "" silently. If the ";" is missing it
        /// returns "" and shows a message.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "set_name", "par_buf" })]
        public static __Usual VYB_PARAM(params __Usual[] x)
        {// set_name je nazov parametra v DaP.ini a par_buf je obsah DaP.ini

            var set_name  = x.Length >= 1 ? x[0] : __Usual._NIL;
            var par_buf   = x.Length >= 2 ? x[1] : __Usual._NIL;


            try
            {
                var temp_string = "";

                // Appending "=" means a match needs the name to be followed directly by an equals
                // sign.
                set_name += "=";

                if ((int)At((string)set_name, (string)par_buf) == 0)
                {// nenasiel, necha prazdne
                    return "";
                }

                // From here on the text starts at the matched name, so the later At calls are
                // measured from the start of the entry.
                temp_string = SubStr( par_buf , At((string)set_name, (string)par_buf) ) ;

                var _riadok = At("\n", temp_string);
                var _pppp = At( ";", temp_string);

                if ( _pppp ==  0  )
                {
                    OZT( "Príkaz neobsahuje bodkočiarku" , temp_string);                            
                    return "";
                }

                // The semicolon must come before the first newline. A later one belongs to another
                // line, so the entry counts as unterminated.
                if (  (_riadok > 0)  &&  (_pppp > _riadok)  )
                {
                    OZT("Príkaz neobsahuje bodkočiarku", temp_string);                            
                    return "";
                }

                uint _pzost;

                _pzost = At("=" , temp_string);

                temp_string = (string)SubStr(temp_string , _pzost + 1 , _pppp - _pzost -1) ;
                temp_string = (string)StrTran(temp_string , "\r\n" , "") ;

                return temp_string;

             }
            finally
            {
                // Writes set_name back into the first argument, now ending in "=", so callers
                // passing by reference see the changed value.
                if (x.Length > 0)
                    x[0] = set_name;
            }
        }   //VYB_PARAM


        /// <summary>
        /// If the fixed watchdog text file exists, the last 8 characters of its trimmed content are
        /// read as a time. When the current Time() is earlier, the user is asked whether to
        /// continue and the answer is returned. Otherwise the result is true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual watchdog(params __Usual[] x)
        {

            string _hh;

            if ( File( "c:\\_example\\watchdog_dap.txt"))
            {
                _hh = AllTrim(MemoRead("c:\\_example\\watchdog_dap.txt"));

                // An ordinal comparison of fixed-width "hh:mm:ss" strings orders times correctly.
                // Example: "09:15:00" < "10:00:00" means the break is still running.
                if ( String.Compare(Time(), Right( _hh , 8 ), StringComparison.Ordinal) < 0 )
                {
                    if ( (bool)OznamOtazka("Upozornenie ", "!!! Povinná prestávka do " + Right(_hh, 8) + "\r\n" + "\r\n" + "Chceš pokračovať ?" ) )
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;

        }   //watchdog


        /// <summary>
        /// Encrypts a non-empty value with Crypt and a fixed key. It then replaces spaces, NUL
        /// characters and single quotes in the cipher text with two-character markers, and returns
        /// that text. Empty input is returned unchanged. The result is also written back into the
        /// first argument.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "lheslo" })]
        public static __Usual Zakryptuj(params __Usual[] x)
        {
            var lheslo = x.Length >= 1 ? x[0] : __Usual._NIL;

            try
            {
                if (Len(lheslo) != 0)
                {
                    lheslo  = Crypt((string)lheslo, "CRYPT_KEY_PLACEHOLDER");
                    // The replacements run after encryption, so they act on the cipher output.
                    // Turning the text back needs the markers restored before decrypting.
                    lheslo = StrTran(lheslo, " ", "««");
                    lheslo  = StrTran(lheslo, "\0", "[[");
                    lheslo  = StrTran(lheslo, "'", "»»");
                }

                return lheslo;
            }
            finally
            {
                if (x.Length > 0)
                    x[0] = lheslo;
            }

        }   //Zakryptuj


        /// <summary>
        /// Records a check in TelverelKontrola, keyed by class, rodcis and IDclass. If a matching
        /// row exists, it is updated with today's date, the current time and pRozdiel. Otherwise a
        /// new row is inserted. An unknown pClass only shows a message and processing continues. On
        /// success it commits and returns true.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pRodcis", "pClass", "pIDclass", "pRozdiel" })]
        public static __Usual ZapisDoTelverelKontrola(params __Usual[] x)
        {//   pRodcis, pClass, pIDclass, pRozdiel

            var _rodcis     = x.Length >= 1 ? x[0] : __Usual._NIL;
            var _class      = x.Length >= 2 ? x[1] : __Usual._NIL;
            var _idclass    = x.Length >= 3 ? x[2] : __Usual._NIL;
            var _rozdiel    = x.Length >= 4 ? x[3] : __Usual._NIL;


            var pp = "";
            int _pocet;

            string _idclass_text = "";

            // Strips parentheses so the id can be used as a bare number, for example "(42)"
            // becomes "42".
            _idclass_text = (string)StrTran(_idclass, "(", "");
            _idclass_text = (string)StrTran(_idclass_text, ")", "");

            if ((_class == "subjekt") || (_class == "nehnutelnost") || (_class == "nadoba") || (_class == "rozhodnutie"))
            {
                // ok
            }
            else
            {
                OZT("ZapisDoTelverelKontrola", "Neexistujúci pClass " + _class);
            }

            // Doubling single quotes keeps them inside the quoted SQL literals built below.
            if (IsString(_class)) { _class = StrTran(_class, "'", "''"); }
            if (IsString(_rozdiel)) { _rozdiel = StrTran(_rozdiel, "'", "''"); }

            _pocet = (int)SelectPocet("TelverelKontrola", "class='" + _class + "' and rodcis=" + AllTrim(Str(_rodcis)) + " and Idclass=" + _idclass_text);

            if (_pocet > 0)
            {
                pp = (string)("update TelverelKontrola set Class='" + _class + "'");
                pp = pp + ",rodcis=" + AllTrim(Str(_rodcis));
                pp = pp + ",IDclass=" + _idclass_text;

                pp = pp + ",datumKontroly='" + DToC(Today()) + "',CasKontroly='" + Time() + "'";
                pp = (string)(pp + ",rozdiel='" + _rozdiel + "'");
                pp = (string)(pp + " where class='" + _class + "' and rodcis=" + AllTrim(Str((double)_rodcis)) + " and Idclass=" + _idclass_text);

            }
            else
            {
                // A positional insert, so the values must follow the table's column order: rodcis,
                // date, time, class, IDclass, rozdiel.
                pp = "insert into TelverelKontrola values(" + AllTrim(Str(_rodcis));
                pp = pp + ",'" + DToC(Today()) + "','" + Time() + "'";
                pp = (string)(pp + ",'" + _class + "'," + _idclass_text);
                pp = (string)(pp + ",'" + _rozdiel + "'");
                pp = pp + ")";
            }


            // Unlike UpdateTable, a failed statement here returns false without a Rollback.
            if ( !(bool)Send(Global.Functions.oShellOkno, "StmtExec", pp) )
            {
              return false;
            }
            else
            {//inak commit
              Send(Global.Functions.oShellOkno, "Commit");
              return true;
            }

            
        }   //ZapisDoTelverelKontrola


        /// <summary>
        /// Returns the next rodcis1 for the given rodcis in table pformat: 0 when no rows exist,
        /// otherwise the maximum plus one. Example: if the highest rodcis1 is 3, the result is 4.
        /// The row count decides, so whatever the max query yields for an empty set is replaced by
        /// 0.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pformat", "prodcis" })]
        public static __Usual ZistiMaxRodcis1(params __Usual[] x)
        {

            var _format = x.Length >= 1 ? x[0] : __Usual._NIL;
            var _rodcis = x.Length >= 2 ? x[1] : __Usual._NIL;

            int _pocet = (int)SelectPocet(_format, "rodcis=" + AllTrim(Str(_rodcis)));
            int _rodcis1 = (int)SelectValueNumeric(_format, "Max(rodcis1) as rodcis1", "rodcis=" + AllTrim(Str(_rodcis)));
             
            if (_pocet == 0)
            {
                _rodcis1 = 0;
            }
            else
            {
                _rodcis1 += 1;
            }

            return _rodcis1;
            
        }   //ZistiMaxRodcis1


        /// <summary>
        /// Returns the name of the field in focus on the passed window object, read through dynamic
        /// IVarGet calls. In browse view this is the current column's Name, in form view it is the
        /// global pFokusMenoDBFPrem, and in any other view it is "".
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "pointer" })]
        public static __Usual ZistiMenoPola(params __Usual[] x)
        {
            var pointer = x.Length >= 1 ? x[0] : __Usual._NIL;

            if ( (__Symbol)IVarGet(__Usual.ToObject(pointer), "CurrentView") == ControlSymbols._browseview )
            {
                return IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(pointer), "Browser")), "CurrentColumn")), "Name");              // nazov stlpca v browse
            }

            if ( (__Symbol)IVarGet(__Usual.ToObject(pointer), "CurrentView") == ControlSymbols._formview )
            {
                return pFokusMenoDBFPrem;                                       // nazov pola DBF premennej
            }

            return "";
            
            
        }   //ZistiMenoPola


        /// <summary>
        /// Selects the Splatky row for rodcis, the year condition G_RokPodmienka, pov_rodcis and
        /// ks. It counts how many of the columns spl1..spl12 in the current row are non-zero. Gaps
        /// are skipped, so non-zero spl1 and spl6 give 2. If the select fails, it shows a message
        /// and returns 0.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "sRodcis", "ppov_rodcis", "pks" })]
        public static __Usual ZistiPocetSplatok(params __Usual[] x)
        {
            var sRodcis   = x.Length >= 1 ? x[0] : __Usual._NIL;
            var ppov_rodcis    = x.Length >= 2 ? x[1] : __Usual._NIL;
            var pks    = x.Length >= 3 ? x[2] : __Usual._NIL;

            int _i, _j;

            var temp_string = "";

            if (IsString(pks)) { pks = StrTran(pks, "'", "''"); }

            temp_string = (string)("select * from Splatky where rodcis=" + sRodcis);
            temp_string = temp_string + " and "+ G_RokPodmienka;
            temp_string = temp_string + " and pov_rodcis=" + AllTrim(Str(ppov_rodcis));
            temp_string = (string)(temp_string + " and ks='" + pks + "'");

            var dbse1 = new VO.SQLSelect(temp_string, oSpojenie1);
            
            dbse1.Execute();
            if (!(bool)ShowSelError_xide(false, false, dbse1))
            {
                OZT("Chyba pri select v splátkach", temp_string);
                return 0;
            }

            _i = 0;

            for ( _j = 1 ; _j <= 12 ; _j++ )
            {
                if ( dbse1.FIELDGET("spl" + AllTrim(Str(_j))) != 0)
                {
                    _i = _i + 1;
                }
            }
            return _i;

        }   //ZistiPocetSplatok

        /// <summary>
        /// Runs the same query as ZistiPocetSplatok but returns the number of the highest non-zero
        /// spl column, scanning from 12 down to 1. Non-zero spl1 and spl6 give 6 here, against 2
        /// there. If every column is zero, the result is 0.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "sRodcis", "ppov_rodcis", "pks" })]
        public static __Usual ZistiPocetSplatok_Jasle(params __Usual[] x)
        {
            var sRodcis = x.Length >= 1 ? x[0] : __Usual._NIL;
            var ppov_rodcis = x.Length >= 2 ? x[1] : __Usual._NIL;
            var pks = x.Length >= 3 ? x[2] : __Usual._NIL;

            int _i, _nj;
            double _hod;

            var temp_string = "";

            if (IsString(pks)) { pks = StrTran(pks, "'", "''"); }

            temp_string = (string)("select * from Splatky where rodcis=" + sRodcis);
            temp_string = temp_string + " and " + G_RokPodmienka;
            temp_string = temp_string + " and pov_rodcis=" + AllTrim(Str(ppov_rodcis));
            temp_string = (string)(temp_string + " and ks='" + pks + "'");

            var dbse1 = new VO.SQLSelect(temp_string, oSpojenie1);

            dbse1.Execute();
            if (!(bool)ShowSelError_xide(false, false, dbse1))
            {
                OZT("Chyba pri select v splátkach", temp_string);
                return 0;
            }

            _i = 0;

            for (_nj = 12; _nj >= 1; _nj+=-1)
            {
                _hod = (double)dbse1.FIELDGET("spl" + AllTrim(Str(_nj)));

                if (_hod != 0)
                {
                    _i=_nj;
                    break;
                }
            }
            return _i;

        }   //ZistiPocetSplatok_Jasle


        /// <summary>
        /// Asks the server for the current date as char(10) using convert style 104, which gives
        /// dd.mm.yyyy. It returns that text, or "" when the field is NIL or the select fails; a
        /// failure also shows the query in an error message. The cursor is closed on both paths.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual ZistiServerDatum(params __Usual[] x)
        {

            string _va;
            string _server_datum = "";
            _va = "select SelectChar=convert(char(10),current_timestamp,104)";

            var dbse1 = new VO.SQLSelect(_va, oSpojenie1);
            
            dbse1.Execute();
            if ((bool)ShowSelError_xide(false, false, dbse1))
            {
                if ((dbse1.FIELDGET(ControlSymbols._selectchar) != __Usual._NIL))
                {
                    _server_datum = (string)dbse1.FIELDGET(ControlSymbols._selectchar);
                }

                dbse1.Close();
                dbse1 = null;
            }
            else
            {
                dbse1.Close();
                dbse1 = null;
                OZT("Chyba ZistiServerDatum", _va);
                return "";
            }

            return _server_datum;

        }// ZistiServerDatum
    }
}
