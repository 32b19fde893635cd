/*
 * Reads address data for a street identifier from SQL tables, compares two tables of record rows
 * and reports their differences, and provides small helpers for showing text in Notepad,
 * decrypting stored text and asking a yes/no question. The address lookup tries the EO_ULICA table
 * first and falls back to CISULIC when that gives no street name. The comparison reads and
 * rewrites array cells through PrvokPola and NastavPrvokPola and logs each compared row through
 * ZapisDoTelverelKontrola. Several functions copy their possibly changed parameters back into the
 * argument array in a finally block, so callers passing by reference see the new values.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;

namespace Utilities
{
  public static partial class Functions
  {
    /// <summary>
    /// Returns an eight-element array in the order street, house number, second number, town,
    /// postcode, town part, building character, extra number. A missing record gives the defaults
    /// "", "0", 0 and five empty strings.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pid_ulica" })]
    public static __Usual Napln_EO_ULICA(params __Usual[] x)
    {
      // A missing argument stays NIL and is still formatted into the SQL text below.
      __Usual id_ulica = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
      string cSql = "";
      string cUlica = "", cUnikat1 = "";
      var oSpojenie1 = Global.Functions.oSpojenie1;
      var aUdaj = new __Array();

      // Str pads the number, for example 5 becomes "         5", and AllTrim then leaves "5" for
      // the WHERE clause.
      cSql = "select * from " + Global.Functions.G_EVIDOBYV + ".dbo.EO_ULICA where id_ulica=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(id_ulica));
      var oRegisterUlica = new SQLSelect(cSql, oSpojenie1);
      oRegisterUlica.Execute();
      // When ShowSelError_xide reports a failed query, aUdaj stays empty and the CISULIC fallback
      // below runs.
      if ((bool)ShowSelError_xide(false, false, oRegisterUlica))
      {
        // EoF and BoF both true means the result set has no rows. The default row has an empty
        // street name, so the fallback below still runs.
        if ((bool)oRegisterUlica.EoF && (bool)oRegisterUlica.BoF)
        {  //nenašiel -- systémová chyba pre mňa !!!!! (16.1)
          XSharp.RT.Functions.AAdd(aUdaj, "");    //nazov  
          XSharp.RT.Functions.AAdd(aUdaj, "0");   //cislo1          
          XSharp.RT.Functions.AAdd(aUdaj, 0);
          XSharp.RT.Functions.AAdd(aUdaj, "");
          XSharp.RT.Functions.AAdd(aUdaj, "");
          XSharp.RT.Functions.AAdd(aUdaj, "");
          XSharp.RT.Functions.AAdd(aUdaj, "");
          XSharp.RT.Functions.AAdd(aUdaj, "");
        }
        else
        {
          // More than one row is reported and answered with defaults straight away, so the CISULIC
          // fallback is skipped.
          if (oRegisterUlica.RecCount > 1)
          {
            OZT("Chyba - pre id_ulica existuje viac položiek", cSql);
            aUdaj = new __Array(new __Usual[] { "", "0", 0, "", "", "", "", "" });
            return aUdaj;
          }
          // At most one row reaches this loop, so exactly eight values are appended.
          for (; !(bool)oRegisterUlica.EoF; oRegisterUlica.Skip())
          {
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("ulica")));
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oRegisterUlica.FIELDGET("or_cislo"))));
            XSharp.RT.Functions.AAdd(aUdaj, oRegisterUlica.FIELDGET("sup_cislo"));
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("obec")));
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("psc")));   //1.11.2013
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("cast_obce")));
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("budova_charakter")));  //17.7.2014
            XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterUlica.FIELDGET("or_cislo1")));  //17.7.2014
          }
        }
        oRegisterUlica.Close();
      }
      ////////////////// (16.1)  ak nenašiel v evidencii obyvatelov, tak si nájde v katastri           cislo1 je C
      if (XSharp.RT.Functions.Len(aUdaj) == 0 || XSharp.RT.Functions.Empty(aUdaj[1 - 1]))
      {
        // This runs when the first lookup failed, found nothing or returned an empty street name.
        // It rebuilds the array from CISULIC, where town and postcode come from the posta and psc
        // columns.
        aUdaj = new __Array();
        // This query names no database, so it goes to the default database of oSpojenie1.
        cSql = "select * from CISULIC where id_ulica=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(id_ulica));
        var oRegisterCis = new SQLSelect(cSql, oSpojenie1);
        oRegisterCis.Execute();
        if ((bool)ShowSelError_xide(false, false, oRegisterCis))
        {
          if ((bool)oRegisterCis.EoF && (bool)oRegisterCis.BoF)
          {   //nenašiel -- systémová chyba pre mňa !!!!!
            XSharp.RT.Functions.AAdd(aUdaj, "");
            XSharp.RT.Functions.AAdd(aUdaj, "0");
            XSharp.RT.Functions.AAdd(aUdaj, 0);
            XSharp.RT.Functions.AAdd(aUdaj, "");
            XSharp.RT.Functions.AAdd(aUdaj, "");
            XSharp.RT.Functions.AAdd(aUdaj, "");
            XSharp.RT.Functions.AAdd(aUdaj, "");
            XSharp.RT.Functions.AAdd(aUdaj, "");
          }
          else
          {
            // RozdelUlicu splits the stored street text once, from the first row only, into the
            // street name and the number text placed in slots 1 and 2.
            var aRozloz = (__Array)RozdelUlicu(XSharp.Core.Functions.AllTrim((string)oRegisterCis.FIELDGET("ulica")));   //15.4.2014  pretože v Evidencii nemáme záznam tak tu si ho rozložím podľa oddeľovača vvvvv
            cUlica = (string)aRozloz[1 - 1];
            cUnikat1 = (string)aRozloz[2 - 1];
            // Each row appends eight more values, so with several rows the array grows past eight
            // elements while slots 1 to 8 describe the first row.
            for (; !(bool)oRegisterCis.EoF; oRegisterCis.Skip())
            {
              XSharp.RT.Functions.AAdd(aUdaj, cUlica);  //15.4.2014  pretože v Evidencii nemáme záznam tak tu si ho rozložím podľa oddeľovača
              XSharp.RT.Functions.AAdd(aUdaj, cUnikat1);//aUdaj: 1=ulica, 2=or_cislo, 3=sup_cislo, 4=obec, 5=psc, 6=cast_obce, 7=charakter, 8=or_cislo1
              XSharp.RT.Functions.AAdd(aUdaj, 0);
              XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterCis.FIELDGET("posta")));  //toto pole je v časti, kde nepotrebujem nič z Evidencie
              XSharp.RT.Functions.AAdd(aUdaj, XSharp.Core.Functions.AllTrim((string)oRegisterCis.FIELDGET("psc")));
              XSharp.RT.Functions.AAdd(aUdaj, "");
              XSharp.RT.Functions.AAdd(aUdaj, "");
              XSharp.RT.Functions.AAdd(aUdaj, "");
            }
          }
          oRegisterCis.Close();
        }
      }
      // When the CISULIC query fails, this array is empty.
      return aUdaj;
    }

    /// <summary>
    /// With pPorovnaj true, walks TELVEREL rows against the same positions in ISSAMO over the first
    /// pRozmerPola columns and builds a text of the differences; with pPorovnaj false, lists both
    /// tables in full. ISSAMO rows beyond the TELVEREL row count are never visited.
    /// </summary>
    [ClipperCallingConvention(new string[] { "aTELVEREL_Subjekt", "aISSAMO_Subjekt", "pRozmerPola", "pRodcis", "pPorovnaj", "lPocetRozdielovCelkom", "aBlokuj", "lBolRozdiel", "pClass" })]
    public static __Usual NaplnTxt(params __Usual[] x)
    {
      int nParametre = x != null ? x.Length : 0;
      __Usual aTELVEREL_Subjekt = nParametre >= 1 ? x[0] : __Usual._NIL;
      __Usual aISSAMO_Subjekt = nParametre >= 2 ? x[1] : __Usual._NIL;
      __Usual pRozmerPola = nParametre >= 3 ? x[2] : __Usual._NIL;
      __Usual pRodcis = nParametre >= 4 ? x[3] : __Usual._NIL;
      __Usual pPorovnaj = nParametre >= 5 ? x[4] : __Usual._NIL;
      __Usual lPocetRozdielovCelkom = nParametre >= 6 ? x[5] : __Usual._NIL;
      __Usual aBlokuj = nParametre >= 7 ? x[6] : __Usual._NIL;
      __Usual lBolRozdiel = nParametre >= 8 ? x[7] : __Usual._NIL;
      __Usual pClass = nParametre >= 9 ? x[8] : __Usual._NIL;
      try
      {
        var cTxtRozdiel = "";
        var cTxt1 = "";
        var cIdSubjekt = "";
        // The flag is cleared first, so a caller passing eight or more arguments always gets a
        // fresh result back.
        lBolRozdiel = false;
        int nComp2;
        var aDupl = new __Array();
        if ((bool)pPorovnaj)
        {
          for (uint i = 1; i <= XSharp.RT.Functions.Len(aTELVEREL_Subjekt); i ++)
          {
            // A TELVEREL row with no ISSAMO counterpart is marked with 99. That row is reported
            // and then ends the loop.
            if (i > XSharp.RT.Functions.Len(aISSAMO_Subjekt))
            {
              cTxtRozdiel = (string)(PrvokPola(aTELVEREL_Subjekt, i - 1, 0) + "existuje v TELVEREL ale  neexistuje v IS SAMO");
              nComp2 = 99;  //zaznam nexistuje---------vvvv
            }
            else
            {
              cTxtRozdiel = "";
              nComp2 = 0;
              // k counts columns from 1, while PrvokPola takes 0-based indexes, hence k - 1.
              for (int k = 1; k <= pRozmerPola; k ++)
              {
                if (__Usual.__InexactNotEquals(PrvokPola(aISSAMO_Subjekt, i - 1, k - 1), PrvokPola(aTELVEREL_Subjekt, i - 1, k - 1)))
                {
                  // Columns listed in aBlokuj, by their 1-based numbers, are never counted as
                  // differences.
                  if (XSharp.RT.Functions.AScan((__Array)aBlokuj, k) != 0)
                  { continue; }//ak je v blokoch tak preskocim
                  if (__Usual.__InexactEquals(pClass, "subjekt"))
                  {
                    // Column 7 is index 6, so this compares the same column: a TELVEREL value
                    // "(31.12.9999)" against an ISSAMO value "()" counts as equal.
                    if (k == 7 && __Usual.__InexactEquals(PrvokPola(aTELVEREL_Subjekt, i - 1, 6), "(31.12.9999)") && __Usual.__InexactEquals(PrvokPola(aISSAMO_Subjekt, i - 1, 6), "()"))
                    { continue; }  //ak je datum trvania subjektu rozne  ale je to nejaky default tak tie to ignorujem ---------vvvv
                  }
                  else if (__Usual.__InexactEquals(pClass, "nadoba"))
                  {
                    // This tests index 7, column 8, not column 3: when column 8 reads "(vlastná)",
                    // a difference in column 3 is ignored.
                    if (k == 3 && __Usual.__InexactEquals(PrvokPola(aTELVEREL_Subjekt, i - 1, 7), "(vlastná)"))
                    { continue; }  //ak je evid. cislo rozne  ale je to nejaky default(v.vlastna) tak tie to ignorujem vvvv
                    // Column 10 is skipped only when the row width is exactly 10 and index 9 holds
                    // "(31.12.9999)" in TELVEREL and "()" in ISSAMO.
                    if (__Usual.__InexactEquals(PrvokPola(aTELVEREL_Subjekt, i - 1, 9), "(31.12.9999)") && __Usual.__InexactEquals(PrvokPola(aISSAMO_Subjekt, i - 1, 9), "()") && __Usual.__InexactEquals(pRozmerPola, 10) && k == 10)
                    { continue; }  //ak je datum trvania subjektu rozne  ale je to nejaky default tak tie to ignorujem
                  }
                  else if (__Usual.__InexactEquals(pClass, "nehnutelnost"))
                  {
                    if (__Usual.__InexactEquals(PrvokPola(aTELVEREL_Subjekt, i - 1, 8), "(31.12.9999)") && __Usual.__InexactEquals(pRozmerPola, 9) && k == 9)
                    { continue; }  //ak je datum trvania subjektu rozne  ale je to nejaky default tak tie to ignorujem
                  }
                  // Replaces the parentheses in the TELVEREL cell with square brackets. The change
                  // is written into the caller's array, and the cell is re-read for the text and
                  // the check below.
                  NastavPrvokPola(aTELVEREL_Subjekt, i - 1, k - 1, XSharp.RT.Functions.StrTran(PrvokPola(aTELVEREL_Subjekt, i - 1, k - 1), "(", "["));
                  NastavPrvokPola(aTELVEREL_Subjekt, i - 1, k - 1, XSharp.RT.Functions.StrTran(PrvokPola(aTELVEREL_Subjekt, i - 1, k - 1), ")", "]"));
                  cTxtRozdiel = (string)(cTxtRozdiel + (" / " + PrvokPola(aISSAMO_Subjekt, i - 1, k - 1) + " <>  " + PrvokPola(aTELVEREL_Subjekt, i - 1, k - 1)));
                  // After the bracket replacement, an original "(neex)" reads "[neex]". The row
                  // then counts as one difference, and no further columns are checked.
                  if (__Usual.__InexactEquals(PrvokPola(aTELVEREL_Subjekt, i - 1, k - 1), "[neex]"))
                  { nComp2 = 1; break; }//znamena, ze je sice vo vsetkych poliach rozdiel ale je to proste dalsi novy zaznam preto ho preskakujem
                  nComp2 ++;
                }
              }
            }
            if (nComp2 == 99)
            { cIdSubjekt = "(0)"; }  //nastavuji 99 v pripade, ze je to novy zaznam ---------vvvv
            else
            {
              // Subjekt, nadoba and nehnutelnost take the identifier from column 1 of the ISSAMO
              // row, while rozhodnutie takes it from column 4.
              if (__Usual.__InexactEquals(pClass, "subjekt"))
              {
                cIdSubjekt = (string)PrvokPola(aISSAMO_Subjekt, i - 1, 0);
              }
              else if (__Usual.__InexactEquals(pClass, "nadoba"))
              {
                cIdSubjekt = (string)PrvokPola(aISSAMO_Subjekt, i - 1, 0);
              }
              else if (__Usual.__InexactEquals(pClass, "nehnutelnost"))
              {
                cIdSubjekt = (string)PrvokPola(aISSAMO_Subjekt, i - 1, 0);
              }
              else if (__Usual.__InexactEquals(pClass, "rozhodnutie"))
              {
                cIdSubjekt = (string)PrvokPola(aISSAMO_Subjekt, i - 1, 3);
              }
              else
              {
                // For an unknown class, cIdSubjekt keeps the previous row's value, which starts as
                // "".
                OZT("NaplnTxt", "Neznámy class=" + pClass);
              }
            }
            // Without the overall view, every row is printed and logged. A missing row prints
            // "Počet rozdielov=99". With the overall view, only rows with differences are printed.
            if (!Global.Functions.G_CelkovyPohlad)
            {
              cTxt1 = (string)(cTxt1 + "\r\n" + ZobrazMultiPole(false, aISSAMO_Subjekt, i, pRozmerPola, "ISSAMO_Subjekt") + "\r\n" + ZobrazMultiPole(false, aTELVEREL_Subjekt, i, pRozmerPola, " TELVEREL_Subjekt") + "\r\n------------------------------------------------------------------------------");

              if (nComp2 > 0)
              {
                lBolRozdiel = true;
                cTxt1 = cTxt1 + "\r\nPočet rozdielov=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nComp2)) + " " + cTxtRozdiel + "\r\n";
                ZapisDoTelverelKontrola(pRodcis, pClass, cIdSubjekt, "Počet:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nComp2)) + " " + cTxtRozdiel);
              }
              else
              { ZapisDoTelverelKontrola(pRodcis, pClass, cIdSubjekt, ""); }
            }
            else if (nComp2 > 0)
            {
              // This branch is reached only when nComp2 > 0, so the inner test always holds.
              cTxt1 = (string)(cTxt1 + "\r\n" + ZobrazMultiPole(false, aISSAMO_Subjekt, i, pRozmerPola, "ISSAMO_Subjekt") + "\r\n" + ZobrazMultiPole(false, aTELVEREL_Subjekt, i, pRozmerPola, " TELVEREL_Subjekt") + "\r\n------------------------------------------------------------------------------");

              if (nComp2 > 0)
              {
                lBolRozdiel = true;
                cTxt1 = cTxt1 + "\r\nPočet rozdielov=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nComp2)) + " " + cTxtRozdiel + "\r\n";
                ZapisDoTelverelKontrola(pRodcis, pClass, cIdSubjekt, "Počet:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nComp2)) + " " + cTxtRozdiel);
              }

            }
            else
            {
              ZapisDoTelverelKontrola(pRodcis, pClass, cIdSubjekt, "");
            }
            // The missing-row marker ends the walk after that row has been reported and logged.
            if (nComp2 == 99)
            { break; }
          }
          string cOut;
          cOut = cTxt1;
          // The running total grows by one per call, not per differing row.
          if ((bool)lBolRozdiel)
          {
            lPocetRozdielovCelkom = lPocetRozdielovCelkom + 1;
          }
          return (cOut);
        }
        else
        {
          // Both listings share aDupl, so anything the first call records there is visible to the
          // second.
          cTxt1 = (string)(cTxt1 + "\r\n" + ZobrazMultiPoleCelkom(aISSAMO_Subjekt, pRozmerPola, "ISSAMO", aDupl));
          cTxt1 = (string)(cTxt1 + "\r\n" + ZobrazMultiPoleCelkom(aTELVEREL_Subjekt, pRozmerPola, "TELVEREL ", aDupl));
          cTxt1 = cTxt1 + "\r\n------------------------------------------------------";
          return (cTxt1);
        }
      }
      finally
      {
        // Writes back the total and the flag for by-reference callers. When pPorovnaj is false,
        // the total goes back unchanged and the flag as false.
        if (nParametre >= 6)
        {
          x[5] = lPocetRozdielovCelkom;
          if (nParametre >= 8)
          {
            x[7] = lBolRozdiel;
          }
        }
      }
    }

    /// <summary>
    /// Reads one cell of a two-dimensional array, with both indexes 0-based.
    /// </summary>
    private static __Usual PrvokPola(__Usual aPole, uint nRiadok, int nStlpec)
    {
      return ((IIndexer)((IIndexer)aPole)[(int)nRiadok])[nStlpec];
    }

    private static void NastavPrvokPola(__Usual aPole, uint nRiadok, int nStlpec, __Usual uHodnota)
    {
      ((IIndexer)((IIndexer)aPole)[(int)nRiadok])[nStlpec] = uHodnota;
    }

    /// <summary>
    /// Writes the text to notepad.txt in the G_TEMP_TXT folder, overwriting any earlier content,
    /// and opens it with Notepad through the shell window's owner. Returns NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pBuf" })]
    public static __Usual Notepad(params __Usual[] x)
    {
      __Usual pBuf = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
      {
        string cBuf = "";
        XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\notepad.txt", (string)pBuf);
        cBuf = "notepad " + Global.Functions.G_TEMP_TXT + "\\notepad.txt";
        int Retval = 0;
        Retval = (int)XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(Global.Functions.oShellOkno, "Owner"), "run", cBuf);
        // A run result from 1 to 32 is reported as an error. A result of 0 or above 32 is not.
        if (Retval > 0 && !(Retval > 32))
        {
          OZT(cBuf, "Chyba");
        }
        return __Usual._NIL;
      }
    }

    /// <summary>
    /// Returns the decrypted text and also writes it back to the first argument. Empty input is
    /// returned unchanged.
    /// </summary>
    [ClipperCallingConvention(new string[] { "lheslo" })]
    public static __Usual Odkryptuj(params __Usual[] x)
    {
      int nParametre = x != null ? x.Length : 0;
      __Usual lheslo = nParametre >= 1 ? x[0] : __Usual._NIL;
      try
      {
        if (XSharp.RT.Functions.Len(lheslo) != 0)
        {
          // Turns the two-character sequences back into an apostrophe, a space and a NUL character
          // before decryption, so Crypt receives those characters in those places.
          lheslo = XSharp.RT.Functions.StrTran(lheslo, "»»", "'");
          lheslo = XSharp.RT.Functions.StrTran(lheslo, "««", " ");
          lheslo = XSharp.RT.Functions.StrTran(lheslo, "[[", "\0");
          // Crypt is called with a fixed key and the restored text.
          lheslo = XSharp.VO.Functions.Crypt((string)lheslo, "CRYPT_KEY_PLACEHOLDER");
        }
        return (lheslo);
      }
      finally
      {
        if (nParametre >= 1)
        {
          x[0] = lheslo;
        }
      }
    }

    /// <summary>
    /// Shows a yes/no question box over the shell window and returns true only when Yes is chosen.
    /// </summary>
    [ClipperCallingConvention(new string[] { "txt1", "txt2" })]
    public static __Usual OznamOtazka(params __Usual[] x)
    {
      int nParametre = x != null ? x.Length : 0;
      __Usual txt1 = nParametre >= 1 ? x[0] : __Usual._NIL;
      __Usual txt2 = nParametre >= 2 ? x[1] : __Usual._NIL;
      try
      {
        // A NIL title or question is replaced by a default. The defaults are written back to the
        // arguments in the finally block.
        if (__Usual.__InexactEquals(txt1, __Usual._NIL))
        {
          txt1 = "Upozornenie";
        }
        if (__Usual.__InexactEquals(txt2, __Usual._NIL))
        {
          txt2 = "Chceš pokračovať ?";
        }
        var tb = new TextBox(Global.Functions.oShellOkno, txt1, txt2);
        // 4 + 32 combines the Windows message-box flags for Yes/No buttons and the question icon.
        tb.Type = 4 + 32;
        // 6 is the Windows result code for the Yes button. Closing or answering No returns false.
        if (tb.Show() == 6)
        {
          return (true);
        }
        return (false);
      }
      finally
      {
        if (nParametre >= 1)
        {
          x[0] = txt1;
          if (nParametre >= 2)
          {
            x[1] = txt2;
          }
        }
      }
    }
  }
}
