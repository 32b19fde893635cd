/*
 * Cross-checks delivery dates between the DOKLADY table and the r_zaznam table in the database
 * named by G_POSTA_DATABAZA, and builds text summaries of a balance report.
 * Test_ZapisDatumuDorucenia runs three SQL queries in turn for the year in G_ROK and shows each
 * non-empty result as a message through OZT. TestStavovaZostava and TestSumarnaZostava clear a
 * work table, commit, call TALMELOR.Functions.StavovaZostava, then append column sums to the
 * caller's buffer. Both write that buffer back into args[0] in a finally block, so the caller's
 * first argument gets the text however the method exits.
 */
using System;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static Global.Functions;

namespace EVIDPOPL
{
public static partial class Functions
{
    [ClipperCallingConvention(new string[] { })]
    public static __Usual Test_ZapisDatumuDorucenia(params __Usual[] args)
    {
        string cSql = "";
        string cMsg2 = "";
        string cCisPosta = "";
        string cKs = "";
        string cDatumD = "";
        string cDatumDD = "";
        int nVs, nSS, nEvcZaznamRok;
        SQLSelect oT;

        // G_MONITOR is switched on when G_THINK is set or the configured SQL code is "testklient"
        // in any letter case.
        if (G_THINK || Lower(SQL_KOD_Z_INI) == "testklient")
        {
            G_MONITOR = true;
        }

        // First check: documents for the year with an empty datdor whose cisposta matches an
        // r_zaznam record that has a delivery date. G_ROK goes through EscapeSqlQuote because it
        // is pasted inside quotes.
        cSql = " select * from DOKLADY where a_rok='" + EscapeSqlQuote(G_ROK) + "' and Len(datdor)=0 ";
        cSql += " and cisposta in (select evc_zaznam_rok from " + G_POSTA_DATABAZA + ".dbo.r_zaznam where rok_dennik='" + EscapeSqlQuote(G_ROK) + "' and Len(dorucene_dna)>0)";

        oT = (SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.SQLSel(cSql));
        // A null result stops the whole test and returns false, so the later checks and the
        // closing notice are skipped.
        if (oT == null)
        {
            return false;
        }
        else if ((bool)oT.EoF && (bool)oT.BoF)
        {
            oT.Close();
            AssessmentUtils.Functions.OZT("Oznam", "Žiadna doručenka existujúca v pošte a neexistujúca v dokladoch");
        }
        else
        {
            cMsg2 = "Doklady s prázdnym DATDOR pre existujúce doručenky v pošte \r\n\r\n";

            while (!(bool)oT.EoF)
            {
                // Each row adds one line with VS as rodcis/rodcis2, the KS code and the trimmed
                // cisposta.
                cCisPosta = oT.FIELDGET(FieldSymbols._cisposta); // Doklady->Cisposta
                nVs = oT.FIELDGET(FieldSymbols._rodcis); // Doklady->rodcis
                nSS = oT.FIELDGET(FieldSymbols._rodcis2); // Doklady->rodcis2
                cKs = oT.FIELDGET(FieldSymbols._ks); // Doklady->ks

                cMsg2 += "VS:" + AllTrim(XSharp.RT.Functions.Str(nVs)) + "/" + AllTrim(XSharp.RT.Functions.Str(nSS));
                cMsg2 += " KS:" + cKs;
                cMsg2 += " Cisposta:" + AllTrim(cCisPosta);
                cMsg2 += "\r\n";

                oT.Skip();
            }

            // The header above is 63 characters, so the list is shown only once at least one row
            // line has been appended.
            if (cMsg2.Length > 70)
            {
                AssessmentUtils.Functions.OZT("Kontrola doručeniek", cMsg2);
            }
        }

        // Second check, from the other side: r_zaznam records with a delivery date, direction 'O'
        // and type 'Elektronická schránka' whose evc_zaznam_rok matches a document that has an
        // empty datdor.
        cSql = " select * from " + G_POSTA_DATABAZA + ".dbo.r_zaznam where rok_dennik='" + EscapeSqlQuote(G_ROK) + "' and Len(dorucene_dna)>0 and smer_posty='O' and dokument_typ='Elektronická schránka'";
        cSql += " and evc_zaznam_rok in (select cisposta from DOKLADY where a_rok='" + EscapeSqlQuote(G_ROK) + "' and Len(datdor)=0)";

        oT = (SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.SQLSel(cSql));
        if (oT == null)
        {
            return false;
        }
        else if ((bool)oT.EoF && (bool)oT.BoF)
        {
            oT.Close();
            // The empty case reuses the same notice text as the first check.
            AssessmentUtils.Functions.OZT("Oznam", "Žiadna doručenka existujúca v pošte a neexistujúca v dokladoch");
        }
        else
        {
            cMsg2 = "Doručenky v pošte neexistujúce v dokladoch \r\n\r\n";
            while (!(bool)oT.EoF)
            {
                nEvcZaznamRok = oT.FIELDGET(FieldSymbols._evc_zaznam_rok);
                cDatumD = oT.FIELDGET(FieldSymbols._dorucene_dna);

                cMsg2 += "evc_zaznam_rok:" + AllTrim(XSharp.RT.Functions.Str(nEvcZaznamRok));
                cMsg2 += " Dát.doručenia v pošte:" + cDatumD;
                cMsg2 += "\r\n";

                oT.Skip();
            }

            // The header is 47 characters, so the 50 threshold again means at least one row was
            // listed.
            if (cMsg2.Length > 50)
            {
                AssessmentUtils.Functions.OZT("Kontrola doručeniek", cMsg2);
            }
        }

        // Third check joins r_zaznam R to doklady D on evc_zaznam_rok = cisposta, both limited to
        // the year. It keeps rows where D.druhpredpisu is '6' and datdor differs from
        // dorucene_dna. The aliases match the field symbols read in the loop below.
        cSql = "select R.EVC_ZAZNAM_ROK as evc_zaznam_rok,R.posta_dna as posta_dna,D.ks as ks,R.dorucene_dna as dorucene_dna";
        cSql += ",D.rodcis as rodcis,D.rodcis2 as rodcis2,D.datdor as datdor";
        cSql += " from " + G_POSTA_DATABAZA + ".dbo.r_zaznam R,doklady D";
        cSql += " where Len(R.dorucene_dna)>0 and R.ROK_DENNIK='" + EscapeSqlQuote(G_ROK) + "'";
        cSql += " and R.smer_posty='O' and R.dokument_typ='Elektronická schránka' and R.evc_zaznam_rok=D.cisposta and D.a_rok='" + EscapeSqlQuote(G_ROK) + "'";
        cSql += " and D.druhpredpisu='6'";
        cSql += " and D.datdor<>R.dorucene_dna";

        oT = (SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.SQLSel(cSql));
        if (oT == null)
        {
            return false;
        }
        else if ((bool)oT.EoF && (bool)oT.BoF)
        {
            oT.Close();
            AssessmentUtils.Functions.OZT("Oznam", "Žiadna doručenka s rozdielnym dátumom doručenia ako doručene_dna v pošte");
        }
        else
        {
            cMsg2 = "Datdor s rozdielnym dátumom doručenia ako doručene_dna v pošte\r\n\r\n";
            while (!(bool)oT.EoF)
            {
                nEvcZaznamRok = oT.FIELDGET(FieldSymbols._evc_zaznam_rok);
                cDatumDD = oT.FIELDGET(FieldSymbols._datdor);
                cDatumD = oT.FIELDGET(FieldSymbols._dorucene_dna);
                nVs = oT.FIELDGET(FieldSymbols._rodcis);
                nSS = oT.FIELDGET(FieldSymbols._rodcis2);
                cKs = oT.FIELDGET(FieldSymbols._ks);

                cMsg2 += "VS:" + AllTrim(XSharp.RT.Functions.Str(nVs)) + "/" + AllTrim(XSharp.RT.Functions.Str(nSS));
                cMsg2 += " KS:" + cKs;
                cMsg2 += " EVC_ZAZNAM_ROK:" + AllTrim(XSharp.RT.Functions.Str(nEvcZaznamRok));
                cMsg2 += " Dát.doručenie v dokladoch:" + cDatumDD;
                cMsg2 += " Dát.doručenia v pošte:" + cDatumD;
                cMsg2 += "\r\n";

                oT.Skip();
            }

            // The header is 66 characters, so this list is also shown only when it holds at least
            // one row.
            if (cMsg2.Length > 70)
            {
                AssessmentUtils.Functions.OZT("Kontrola doručeniek", cMsg2);
            }
        }

        AssessmentUtils.Functions.OZT("Oznam", "Koniec testu doručeniek");

        // The method returns NIL when all three checks ran, and false when a query object could
        // not be obtained.
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "buff", "pSumarna", "pIbaNenulove", "pdruh", "pzohladneniedokladov" })]
    public static __Usual TestStavovaZostava(params __Usual[] args)
    {
        // Clipper-style arguments: any position the caller left out becomes NIL.
        int nArgs = args == null ? 0 : args.Length;
        __Usual buff = nArgs < 1 ? __Usual._NIL : args[0];
        __Usual pSumarna = nArgs < 2 ? __Usual._NIL : args[1];
        __Usual pIbaNenulove = nArgs < 3 ? __Usual._NIL : args[2];
        __Usual pdruh = nArgs < 4 ? __Usual._NIL : args[3];
        __Usual pZohladnenieDokladov = nArgs < 5 ? __Usual._NIL : args[4];
        string cSql;
        __Float saldo, dan, nedopl, dovpredpis, uhrady;

        try
        {
            // The work table is emptied first so the sums below cover only this run. If StmtExec
            // reports failure, Rollback is sent. Commit is sent in either case.
            cSql = "delete from stavovazostava";
            if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql, false))
            {
                XSharp.RT.Functions.Send(oShellOkno, "Rollback");
            }
            XSharp.RT.Functions.Send(oShellOkno, "Commit");

            // "test" is passed as the second argument to the report routine. Only a true return
            // value leads to the sums being read.
            if ((bool)TALMELOR.Functions.StavovaZostava(pSumarna, "test", pIbaNenulove, false, pZohladnenieDokladov))
            {
                // SelectValueNumeric takes a table, a select expression and an optional filter.
                // The first and last columns sum the whole table, and the middle ones sum ma_dat
                // per druh1 code.
                saldo = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(saldo) as saldo");

                // pdruh is written as a title line, then each value is formatted by Str(x, 12, 2)
                // as 12 characters with two decimals. For example, 1234.5 becomes "     1234.50".
                buff = buff + (pdruh + "\r\n");
                buff = buff + XSharp.RT.Functions.Str(saldo, 12, 2);

                dan = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as dan", "druh1='6'");
                buff = buff + (" " + XSharp.RT.Functions.Str(dan, 12, 2));

                nedopl = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as nedopl", "druh1 = '9'");
                buff = buff + (" " + XSharp.RT.Functions.Str(nedopl, 12, 2));

                // nedopl is reused for codes '9', '8', '7' and '4'. Each value is appended as soon
                // as it is read, so reusing the variable loses nothing.
                nedopl = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as nedopl", "druh1 = '8'");
                buff = buff + (" " + XSharp.RT.Functions.Str(nedopl, 12, 2));

                dovpredpis = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as dovpredpis", "druh1='3'");
                buff = buff + (" " + XSharp.RT.Functions.Str(dovpredpis, 12, 2));

                nedopl = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as nedopl", "druh1 = '7'");
                buff = buff + (" " + XSharp.RT.Functions.Str(nedopl, 12, 2));

                nedopl = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(ma_dat) as nedopl", "druh1 = '4'");
                buff = buff + (" " + XSharp.RT.Functions.Str(nedopl, 12, 2));

                uhrady = (__Float)AssessmentUtils.Functions.SelectValueNumeric("stavovazostava", "sum(uhrady) as uhrady");
                buff = buff + (" " + XSharp.RT.Functions.Str(uhrady, 12, 2));

                buff = buff + "\r\n";

                // Eight 12-character columns plus seven single-space separators give 103
                // characters, so the dashed line matches the width of the row.
                buff = buff + (Replicate("-", 103) + "\r\n");
            }
            else
            {
                // When the report routine fails, only the pdruh label with ":Chyba" is appended
                // and no sums are read.
                buff = buff + (pdruh + ":Chyba" + "\r\n");
            }

            return __Usual._NIL;
        }
        finally
        {
            // Copying buff back into args[0] is what makes the text reach the caller, because buff
            // is a local copy of the argument.
            if (nArgs >= 1)
            {
                args[0] = buff;
            }
        }
    }

    [ClipperCallingConvention(new string[] { "buff", "pSumarna", "pIbaNenulove", "pdruh", "pZohladnenieDokladov" })]
    public static __Usual TestSumarnaZostava(params __Usual[] args)
    {
        int nArgs = args == null ? 0 : args.Length;
        __Usual buff = nArgs < 1 ? __Usual._NIL : args[0];
        __Usual pSumarna = nArgs < 2 ? __Usual._NIL : args[1];
        __Usual pIbaNenulove = nArgs < 3 ? __Usual._NIL : args[2];
        __Usual pdruh = nArgs < 4 ? __Usual._NIL : args[3];
        __Usual pZohladnenieDokladov = nArgs < 5 ? __Usual._NIL : args[4];
        string cSelect = "";
        string cSql = "";
        SQLSelect oT;
        __Float saldo;

        try
        {
            // This method clears zostatkyzostava rather than stavovazostava and then reads its
            // sums. Delete, rollback and commit follow the same pattern as in TestStavovaZostava.
            cSql = "delete from zostatkyzostava";
            if (!(bool)XSharp.RT.Functions.Send(oShellOkno, "StmtExec", cSql, false))
            {
                XSharp.RT.Functions.Send(oShellOkno, "Rollback");
            }
            XSharp.RT.Functions.Send(oShellOkno, "Commit");

            if ((bool)TALMELOR.Functions.StavovaZostava(pSumarna, "test", pIbaNenulove, false, pZohladnenieDokladov))
            {
                // A single aggregate query fetches all eight sums at once instead of one query per
                // column.
                cSelect = "select sum(saldo) as saldo,sum(predpis) as dan,sum(nedopl) as nedopl";
                cSelect += ",sum(pokuta) as pokuta,sum(dovpredpis) as dovpredpis";
                cSelect += ",sum(surok) as surok,sum(urok) as urok";
                cSelect += ",sum(uhrady) as uhrady";
                cSelect += " from zostatkyzostava";

                oT = new SQLSelect(cSelect, oSpojenie1);
                oT.Execute();

                // When ShowSelError_xide returns false, the SQL text is shown and the method
                // returns. The finally block still writes back whatever buff holds at that point.
                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oT))
                {
                    AssessmentUtils.Functions.OZT("Chyba", cSelect);
                    return __Usual._NIL;
                }

                // With no row, the same "empty report" block is written as for a zero balance, so
                // both cases look the same in the buffer.
                if ((bool)oT.EoF)
                {
                    buff = buff + (pdruh + "  - prázdna zostava" + "\r\n");

                    buff = buff + "\r\n";
                    buff = buff + (Replicate("-", 103) + "\r\n");
                }
                else
                {
                    // aby sa pri nulovych zostatkoch netlacila zostava
                    saldo = (__Float)(!XSharp.RT.Functions.IsNil(oT.FIELDGET(FieldSymbols._saldo)) ? oT.FIELDGET(FieldSymbols._saldo) : (__Usual)0);

                    // A saldo that is NIL, as SUM gives over an empty table, was turned into 0
                    // above. It therefore takes this branch as well.
                    if (saldo == 0)
                    {
                        buff = buff + (pdruh + "  - prázdna zostava" + "\r\n");

                        buff = buff + "\r\n";
                        buff = buff + (Replicate("-", 103) + "\r\n");
                    }
                    else
                    {
                        buff = buff + (pdruh + "\r\n");
                        // The eight columns again make a 103-character row, matching the dashed
                        // line.
                        buff = buff + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._saldo), 12, 2);
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._dan), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._nedopl), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._pokuta), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._dovpredpis), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._surok), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._urok), 12, 2));
                        buff = buff + (" " + XSharp.RT.Functions.Str(oT.FIELDGET(FieldSymbols._uhrady), 12, 2));
                        buff = buff + "\r\n";

                        buff = buff + (Replicate("-", 103) + "\r\n");
                    }
                }

                oT.Close();
            }
            else
            {
                buff = buff + (pdruh + ":Chyba" + "\r\n");
            }

            return __Usual._NIL;
        }
        finally
        {
            if (nArgs >= 1)
            {
                args[0] = buff;
            }
        }
    }

    private static string EscapeSqlQuote(string value)
    {
        // Doubling single quotes lets a value sit inside a quoted SQL literal: a'b becomes a''b. A
        // null value is returned unchanged.
        return value == null ? value : value.Replace("'", "''");
    }
}
}
