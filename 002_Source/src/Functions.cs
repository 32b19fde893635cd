/*
 * Builds timestamp keys and maintains tables by sending SQL text to oShellOkno with StmtExec, then
 * Commit on success or Rollback on failure. VytvorTmst joins a date value, the current time and a
 * three-digit counter into a key, and for counters 1 to 20 retries until no nedopl row has that
 * tmst. PrecislujPov_Rodcis renumbers pov_rodcis in three tables named by globals: rows with a
 * unique rodcis get 1, and repeated rodcis rows get running numbers.
 * VytvorStrukturuNovehoRokuParamsamo copies paramsamo rows from G_ROK_PREDCH into G_ROK_LAST,
 * rewrites the datspl values and then inserts or updates several flag rows.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

namespace Parametre
{
    public static partial class Functions
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. Null yields an empty string.
        /// </summary>
        private static string SqlText(string cText)
        {
            return cText == null ? "" : cText.Replace("'", "''");
        }

        [ClipperCallingConvention(new string[] { "pocc", "pAktDatum" })]
        public static __Usual VytvorTmst(params __Usual[] u)
        {
            // Arguments arrive as a Clipper-style array, and any argument not passed becomes NIL.
            int nArgs = u != null ? u.Length : 0;
            var pocc = nArgs >= 1 ? u[0] : __Usual._NIL;
            var pAktDatum = nArgs >= 2 ? u[1] : __Usual._NIL;
            string cTmst = "";
            string sub="";
            
            // Only counters from 1 to 20 take the path that checks for an existing key.
            if (pocc >= 1 && pocc <= 20)
            {
                while (true)
                {
                    // Str pads to width 5 with leading spaces, and replacing those spaces with
                    // zeros turns 7 into "00007". Right(...,3) later keeps "007".
                    cTmst = StrTran(Str(pocc,5), " ", "0");
                    // The key is pAktDatum followed by the first eight characters of Time()
                    // (hh:mm:ss), a colon and the three-digit counter, ending for example in
                    // "14:05:09:007".
                    sub = (string)(pAktDatum + SubStr(Time(),1,8)+":"+ Right(cTmst, 3));
                    // pocc does not change between passes, so only the time part can differ. The
                    // loop rebuilds the key until the clock reaches a second for which no nedopl
                    // row has that tmst.
                    int pocet = (int)UTILDZN.Functions.SelectPocet("nedopl", "tmst='"+SqlText(sub)+"'");
                    if (pocet ==0)
                    {
                        break;
                    }

                }

                return sub;

            }

            // Outside 1..20 the key is built the same way but without checking nedopl.
            cTmst =StrTran(Str(pocc,5), " ", "0");
            sub = (string)(pAktDatum + SubStr(Time(),1,8)+":"+ Right(cTmst, 3));
            return sub;
        }

        [ClipperCallingConvention(new string[] { })]
        public static __Usual PrecislujPov_Rodcis(params __Usual[] u)
        {
            bool lOk;

            SQLSelect oSql;
            string cSE = "", pom = "";
            int i;
            int j;
            uint x;
            // arod holds the repeated rodcis values. atmst and apov_rodcis are parallel arrays
            // holding each duplicate row's tmst and its sequence number.
            __Array arod = new __Array(), atmst = new __Array(), apov_rodcis = new __Array();
            string cTabulka = "";
            // The three tables are processed in this order, and each commits its own work.
            __Array aTabulky = new __Array(new __Usual[] { G_DBBYT, G_DBSTAVBY, G_DBPOZEMKY });
            for (i = 1; i <= 3; i++)
            {
                cTabulka = (string)aTabulky[i-1];
                // The arrays are cleared per table so that the updates touch only the current
                // table's rows.
                atmst = new __Array(); apov_rodcis = new __Array();
                // Every row is reset to 0 and committed at once. A failure here or later aborts
                // the whole routine, and tables already processed stay committed.
                pom = "update "+cTabulka+" set pov_rodcis=0";
                lOk = __InternalSend(oShellOkno, "StmtExec", pom);
                if (!lOk)
                {
                    __InternalSend(oShellOkno, "Rollback");
                    return __Usual._NIL;
                }
                else
                {
                    __InternalSend(oShellOkno, "Commit");
                }
                // Rows whose rodcis occurs exactly once get 1, so any row still at 0 has a
                // repeated rodcis.
                pom = "update "+cTabulka+" set pov_rodcis=1 where rodcis in (select rodcis from "+ cTabulka+" group by rodcis having count(*)=1)";
                lOk = __InternalSend(oShellOkno, "StmtExec", pom);
          
                if (!lOk)
                    {
                    __InternalSend(oShellOkno, "Rollback");
                    return __Usual._NIL;
                }
                else
                {
                    __InternalSend(oShellOkno, "Commit");
                }

                // Lists each repeated rodcis once.
                cSE = "select distinct(rodcis) as rodcis from "+ cTabulka+" where pov_rodcis=0";
                oSql = new SQLSelect(cSE,oSpojenie1);
                oSql.Execute();
               // On a select error, the query text is shown through OZT and the routine stops.
               if (!UTILDZN.Functions.ShowSelError_xide(false,false,oSql))
               {
                   oSql = null;
                   UTILDZN.Functions.OZT("Prečíslovanie",cSE);
                   return __Usual._NIL;
               }

               // A table without repeated rodcis needs no numbering.
               if (oSql.EoF)
               {
                   continue;
               }
               // Each lookup entry is an array whose first element is the rodcis value, which the
               // query below reads through [0].
               arod = (__Array)oSql.GetLookupTable(oSql.RecCount, ControlSymbols._rodcis, ControlSymbols._rodcis);
               oSql.Close();
                for (x=1; x<= Len(arod);x++)
                {
                    // The rodcis is written into the SQL as trimmed number text, without quotes.
                    cSE = "select tmst from "+ cTabulka+" where rodcis="+AllTrim(Str(((__Array)arod[(int)x-1])[0]));
                    oSql = new SQLSelect(cSE,oSpojenie1);
                    oSql.Execute();
			
                    if (!UTILDZN.Functions.ShowSelError_xide(false,false,oSql))
                    {
                        oSql = null;
                        UTILDZN.Functions.OZT("Prečíslovanie",cSE);
                        return __Usual._NIL;
                    }
			
                    // j restarts at 1 for each rodcis, so a value found on three rows gives those
                    // rows 1, 2 and 3 in the order the select returns them.
                    j = 1;
                    while (!oSql.EoF)
                    {
                        AAdd(apov_rodcis, j);
                        AAdd(atmst, oSql.FIELDGET(ControlSymbols._tmst));
                        oSql.Skip();
                        j+=1;
                    }
                }

                oSql.Close();
                for (x=1; x<= Len(atmst);x++)
                {
                    // Rows are matched by tmst, so every row carrying that tmst receives the
                    // number.
                    pom = "update "+ cTabulka +" set pov_rodcis="+AllTrim(Str(apov_rodcis[(int)x-1]))+" where tmst='"+SqlText(AsString(atmst[(int)x-1]))+"'";
                    lOk = __InternalSend(oShellOkno, "StmtExec", pom);
                    if (!lOk)
                    {
                        __InternalSend(oShellOkno, "Rollback");
                        return __Usual._NIL;
                    }
                    else
                    {
                        __InternalSend(oShellOkno, "Commit");
                    }
                }
            }

            // Reports completion once all three tables are done.
            UTILDZN.Functions.OZT("Prečíslovanie","koniec");
            return __Usual._NIL;
        }
        
        [ClipperCallingConvention(new string[] { })]
        public static __Usual VytvorStrukturuNovehoRokuParamsamo(params __Usual[] u)
        {
            string cPk = "";
            string cPredpis = "";
            // When the kody value is the text ".T.", nothing is copied and the routine returns
            // true.
            cPredpis = (string)UTILDZN.Functions.SelectValueString("kody","ibaCitanie",G_CCODE_podmienka);
            __Usual lOk;
            if (__StringEquals(cPredpis, ".T."))
            {
                lOk = true;
            }
            else
            {
                // If samo already has rows for G_ROK_LAST, the copy is skipped and only a log line
                // is written.
                int nCount=(int)UTILDZN.Functions.SelectPocet("samo",string.Format("rok='{0}'",G_ROK_LAST));
                if (nCount > 0)
                {
                    UTILDZN.Functions.debugwrite(__Usual._NIL,"PREVOD_ROKU","VytvorStrukturuNovehoRokuParamsamo", string.Format("BEZ PREVODU lebo {0} už existuje v SAMO",G_ROK_LAST));
                    lOk = true;
                }
                else
                {
                    // Existing paramsamo rows for the new year also skip the copy, so running it
                    // again adds no second set.
                    nCount=(int)UTILDZN.Functions.SelectPocet("paramsamo",string.Format("a_rok='{0}'",G_ROK_LAST));
                    if (nCount > 0)
                    {
                        UTILDZN.Functions.debugwrite(__Usual._NIL,"PREVOD_ROKU","VytvorStrukturuNovehoRokuParamsamo", string.Format("bez prevodu lebo {0} už existuje v PARAMSAMO-A_ROK",G_ROK_LAST));
                        lOk = true;
                    }
                    else
                    {
                        // The select list keeps kod, hodnota and popis and puts G_ROK_LAST,
                        // unquoted, in place of a_rok. The listed kod values are not carried over.
                        cPk = "insert into paramsamo select kod,hodnota,popis," + G_ROK_LAST + " from paramsamo "+
                              " where a_rok='" + G_ROK_PREDCH+ "'";
                        cPk += " and kod not in ('contactspath','emailinfopath','oletlac','sql_zdroj2004','euro','penale_zaokr','pokuta_integer','olddbname','heslocezkody','denprevodudonovehoroku')";
                        // The log line shows the statement with its quotes removed, cut to 150
                        // characters.
                        UTILDZN.Functions.debugwrite(__Usual._NIL,"PREVOD_ROKU","VytvorStrukturuNovehoRokuParamsamo", Left(StrTran(cPk,"'",""), 150));
                        // The insert is not committed here, so it stays pending until the Commit
                        // that follows the datspl updates.
                        if (!__InternalSend(oShellOkno, "StmtExec", cPk))
                        {
                            __InternalSend(oShellOkno, "Rollback");
                            UTILDZN.Functions.OZT("Chyba",cPk);
                            lOk = false;
                        }
                        else
                        {
                            // Four updates are sent as one batch. Each one keeps the first 8
                            // characters of hodnota and appends the last two digits of G_ROK_LAST,
                            // so "2025" appends "25". Empty values stay empty, and for datspl1 the
                            // value '15 dní' is also emptied.
                            cPk = "update paramSAMO set hodnota=case when Len(hodnota)=0 or hodnota='15 dní' "+
                                  "then '' else Left(hodnota,8)+'"+ Right(G_ROK_LAST,2u)+
                                                "' end where a_rok='" + G_ROK_LAST + "' and  kod='datspl1'";
                            cPk = cPk + "update paramSAMO set hodnota=case when len(hodnota)=0 then '' else left(hodnota,8)+'"
                                      + Right(G_ROK_LAST,2u) + "' end where a_rok='" + G_ROK_LAST + "' and kod='datspl2'";
                            cPk = cPk + "update paramSAMO set hodnota=case when len(hodnota)=0 then '' else left(hodnota,8)+'"
                                      + Right(G_ROK_LAST,2u) + "' end where a_rok='" + G_ROK_LAST + "' and kod='datspl3'";
                            cPk = cPk + "update paramSAMO set hodnota=case when len(hodnota)=0 then '' else left(hodnota,8)+'"
                                      + Right(G_ROK_LAST,2u) + "' end where a_rok='" + G_ROK_LAST + "' and kod='datspl4'";
                            if (!__InternalSend(oShellOkno, "StmtExec", cPk))
                            {
                                __InternalSend(oShellOkno, "Rollback");
                                UTILDZN.Functions.OZT("Chyba",cPk);
                                lOk = false;
                            }
                            else
                            {
                                // This Commit covers both the copy insert and the datspl batch.
                                __InternalSend(oShellOkno, "Commit");
                                // penale1 is added with value 'A' only if the new year lacks it,
                                // and an insert failure returns false at once.
                                nCount = (int)UTILDZN.Functions.SelectPocet("paramsamo",$"kod='penale1' and a_rok='{G_ROK_LAST}'");
                                if (nCount == 0)
                                {
                                    cPk = "insert into paramsamo values('penale1','A','penale1','"+ G_ROK_LAST+"')";
                                    if (!__InternalSend(oShellOkno, "StmtExec", cPk))
                                    {
                                        __InternalSend(oShellOkno, "Rollback");
                                        UTILDZN.Functions.OZT("Chyba",cPk);
                                        lOk = false;
                                        return lOk;
                                    }
                                }

                                // This Commit runs whether or not an insert was made.
                                __InternalSend(oShellOkno, "Commit");
                                nCount = (int)UTILDZN.Functions.SelectPocet("paramsamo", $"kod='urok1' and a_rok='{G_ROK_LAST}'");
                                if (nCount == 0)
                                {
                                    cPk = "insert into paramsamo values('urok1','A','urok1','" + G_ROK_LAST + "')";
                                    if (!__InternalSend(oShellOkno, "StmtExec", cPk))
                                    {
                                        __InternalSend(oShellOkno, "Rollback");
                                        UTILDZN.Functions.OZT("Chyba", cPk);
                                        lOk = false;
                                        return lOk;
                                    }
                                }

                                __InternalSend(oShellOkno, "Commit");
                                // After this step blokuj_aktivnu_pracu holds 'A' for the new year,
                                // either through a new row or by updating the existing one.
                                nCount = (int)UTILDZN.Functions.SelectPocet("paramsamo",
                                    $"kod='blokuj_aktivnu_pracu' and a_rok='{G_ROK_LAST}'");

                                if (nCount == 0)
                                {
                                    cPk = "insert into paramsamo values('blokuj_aktivnu_pracu','A','','" +
                                          G_ROK_LAST +
                                          "')";
                                    if (!__InternalSend(oShellOkno, "StmtExec", cPk))
                                    {
                                        __InternalSend(oShellOkno, "Rollback");
                                        UTILDZN.Functions.OZT("Chyba", cPk);
                                        lOk = false;
                                        return lOk;
                                    }
                                }
                                else
                                {
                                    UTILDZN.Functions.UpdateTable("paramsamo",
                                        $"hodnota='A'",
                                        $"kod='blokuj_aktivnu_pracu' and a_rok='{G_ROK_LAST}'", true);
                                }
                                // Clears denprevodudonovehoroku for the previous year. That kod is
                                // excluded from the copy, so the new year has no such row.
                                UTILDZN.Functions.UpdateTable("paramsamo",
                                    $"hodnota=''",
                                    $"kod='denprevodudonovehoroku' and a_rok='{G_ROK_PREDCH}'", true);

                                __InternalSend(oShellOkno, "Commit");
                                lOk = true;
                            }
                        }
                    }
                }
            }
            // Returns true when the copy was skipped or every step succeeded, and false when a
            // statement failed.
            return lOk;
        }
    }
}
