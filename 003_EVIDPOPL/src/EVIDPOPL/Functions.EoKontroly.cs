/*
 * Marks pending change records from the population register as handled and counts them.
 * EO_KontrolaNeexistujucich selects rows with STAV 'N', optionally filtered by change types and by
 * RC values missing from EVIDPOPL. Unless it is only reporting, it passes each row to
 * EO_OznacitAkoVybavene. That method sets STAV to 'V', commits or rolls back through the shell
 * window object, and for type "U" offers to write a death note into EVIDPOPL. Text placed into SQL
 * goes through SqlText first.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;
using vs2012lib;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Utilities.Functions;
namespace EVIDPOPL
{
    public static partial class Functions
    {
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual btnVymer_1([CompilerGenerated] params	__Usual[]	x) 
        {
            // Only passes two fixed strings to OZT and returns NIL; any arguments are ignored.
            AssessmentUtils.Functions.OZT("btnVymer_1 iba oznam", "PARTIAL CLASS WinVymer INHERIT DATAWINDOW ");
            return __Usual._NIL;
        }
        private static string SqlText(string value)
        {
            // Null becomes an empty string, and each single quote is doubled so "O'Neil" becomes
            // "O''Neil" and stays inside the SQL literal.
            return (value ?? "").Replace("'", "''");
        }
        public static __Usual EO_OznacitAkoVybavene(string tmst, string typZmeny, string datumZmeny, string rodneCislo) 
	    {
            string cSql = "";
            string cRc = "";
            // 20200112: Znacime ako vybavene
            cSql = "UPDATE [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVOBYVZMENY] SET [STAV] = 'V' WHERE [TMST] = '" + SqlText(tmst) + "'";
            // On a failed update the transaction is rolled back and false is returned, so Commit
            // is reached only after StmtExec succeeds.
            if (!(Send(new __Usual(Global.Functions.oShellOkno), "StmtExec", cSql)))
            {
                // Rollback
                Send(new __Usual(Global.Functions.oShellOkno), "Rollback");
                return false;
            }
            // The commit comes before the death-record step, so the status change stays even if
            // the later EVIDPOPL update fails.
            Send(new __Usual(Global.Functions.oShellOkno), "Commit");

            // Ponuknem znacenie aj v database Úmrtia - kritická udalost
            if (AllTrim(typZmeny) == "U")
            {
                // An empty result means the RC is not in evidpopl, and then the user is never
                // asked.
                cRc = (string)SelectValueString("evidpopl", "rc", "rc='" + SqlText(AllTrim(rodneCislo)) + "'");
                if (Len(cRc) != 0)
                {
                    // Existuje
                    if (OznamOtazka("Zmeny v Evidencii obyvateľstva", "Chceš automaticky označit v databáze?"))
                    {
                        // Zmenime RCMANZEL na "Úmrtie - "+datumZmeny
                        if (!(UpdateTable("EVIDPOPL", "RCMANZEL='Úmrtie - " + SqlText(AllTrim(datumZmeny)) + "'", "RC='" + SqlText(AllTrim(rodneCislo)) + "'", true)))
                        {
                            // A failed update is only logged; the method still returns true.
                            Konzola.WriteLine("EVIDPOPL.EO_OznacitAkoVybavene()", "Chyba pri UpdateTable. tmst: " + tmst + ", datumZmeny: " + datumZmeny);
                        }
                    }
                }
            }
            return true;
        }
        public static __Usual EO_KontrolaNeexistujucich(__Array typZmeny, bool ibaOznam, bool kontrolaEvidpopl) 
	    {
            string cSql = "";
            string cTmst = "";
            string cTypZmeny = "";
            string cDatumZmeny = "";
            string cRodneCislo = "";

            Konzola.WriteBeginningLine("EVIDPOPL.EO_KontrolaNeexistujucich()");

            // && Vrati dáta z backendového súboru (toho nového)
            cSql = "SELECT * FROM [" + Global.Functions.G_EVIDOBYV + "].[DBO].[EVOBYVZMENY] WHERE [STAV] = 'N'";
            // An empty array adds no type filter; for {"U","N"} the loop appends " AND ([TYPZMENY]
            // = 'U' OR [TYPZMENY] = 'N')", indexing with i - 1 because the loop counts from 1.
            if (Len(typZmeny) != 0)
            {
                cSql += " AND (";
                for (int i = 1; i <= Len(typZmeny); i += 1)
                {
                    cSql += ((i > 1 ? " OR " : "") + "[TYPZMENY] = '" + SqlText(typZmeny[i - 1].ToString()) + "'");
                }
                cSql += ")";
            }
            // && Vyradime z prikazu 
            if (kontrolaEvidpopl)
            {
                // RC este neexistuje v EVIDPOPLE -> Povolime vybavenie
                cSql += (" AND [RC] NOT IN (SELECT [RC] FROM [EVIDPOPL])");
            }
            Konzola.WriteLine("EVIDPOPL.EO_KontrolaNeexistujucich()", "ibaOznam: " + AllTrim(Str(ibaOznam)) + ", kontrolaEvidpopl: " + AllTrim(Str(kontrolaEvidpopl)) + ", " + cSql);

            var aRets = new VO.SQLSelect(cSql, new __Usual(Global.Functions.oSpojenie1));
            aRets.Execute();
            // A failed select returns -1, which keeps an error apart from a count of zero.
            if (!ShowSelError_xide(false, false, new __Usual(aRets)))
            {
                return -1;
            }

            int nPocet = 0;
            while (!aRets.EoF)
            {
                nPocet += 1;
                // With ibaOznam true the rows are only counted and nothing is changed.
                if (!ibaOznam)
                {
                    // Je potrebne znacit ako vybavene
                    cTmst = (string)aRets.FIELDGET(FieldSymbols._tmst);
                    cTypZmeny = (string)aRets.FIELDGET(FieldSymbols._typzmeny);
                    cDatumZmeny = (string)aRets.FIELDGET(FieldSymbols._datumzmeny);
                    cRodneCislo = (string)aRets.FIELDGET(FieldSymbols._rc);

                    // The result is ignored, so rows whose update fails are still counted.
                    EO_OznacitAkoVybavene(cTmst, cTypZmeny, cDatumZmeny, cRodneCislo);
                }

                // Dalsi zaznam
                aRets.Skip();
            }
            aRets.Close();
            Konzola.WriteLine("EVIDPOPL.EO_KontrolaNeexistujucich()", "Počet záznamov: " + AllTrim(Str(nPocet)));

            Konzola.WriteEndLine("EVIDPOPL.EO_KontrolaNeexistujucich()");
            // Returns the number of rows that matched the query.
            return nPocet;
        }
        public static void NoOpFirst()
        {
        }
        public static void NoOpSecond()
        {
        }
    }
}
/// <summary>
/// Generic delegate that maps one argument to a result.
/// </summary>
internal delegate TResult ValueMapper<T1, TResult>(T1 p0);
