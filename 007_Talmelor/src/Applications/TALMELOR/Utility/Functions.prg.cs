/*
 * Builds the "predpis" rows of a status report for each table named in G_FORMAT, as a single
 * Clipper-style function that takes positional arguments. For each table that is not skipped, it
 * builds and runs a SQL select, then walks the rows. For each row it gets the amount paid
 * (PripocitajUhradyDo plus any matching entry in aPreplatokRodcis) and the due date and amount
 * (SplatnostDokladu), then works out the remainder. Each row is then routed one of three ways: to
 * Napln_aZostatky in summary mode, to PohladavkyQualarioInsert in receivables mode after
 * ZistiPohlOut splits the amount, or to StavovaZostavaInsert plus an entry in
 * aStavovaZostavaPredpis. A TestOznam dialog reports progress; a SQL error returns false,
 * otherwise the result is true. The finally block copies the defaulted fourth and fifth arguments
 * back into the caller's array.
 */
using System.Linq;
using System.Runtime;
using XSharp;
using XSharp.Internal;
using XSharp.RDD;
using static XSharp.RT.Functions;
using VO;
using TALMELOR;
using Global;
using static Global.Functions;
using ISSAMO.Core;
using ISSAMO.SQL;
using ISSAMO.Model;
using ISSAMO.TypeExtensions;
#pragma warning disable CS0436
#pragma warning disable 1591
namespace TALMELOR
{
	/// <summary>
	/// The Functions class.
	/// </summary>
	public static partial class Functions
	{
		/// <summary>
		/// Invokes the StavovaZostavaPredpis procedure.
		/// </summary>
		[ClipperCallingConvention(new string[] {"pdatumdo", "pSumarnaZostava", "pDruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "ppohladavkyzostava"})]
		public static __Usual StavovaZostavaPredpis(params __Usual[] x)
		{
			// y counts the arguments actually passed; a null params array counts as zero, so every
			// position below that was not supplied falls back to NIL.
			int y;
			unchecked
			{
				y = ((x == null) ? 0 : (x.Length));
			}
            // The arguments are read by position. pdatum is a cut-off date, pSumarna picks summary
            // mode, pDruh is compared as text, pIbaNenulove skips zero remainders, pPredmet is raw
            // SQL text and pPohl picks receivables mode; pZohL is only defaulted and written back.
            __Usual pdatum = y >= 1 ? x[0] : __Usual._NIL;
            __Usual pSumarna = y >= 2 ? x[1] : __Usual._NIL;
            __Usual pDruh = y >= 3 ? x[2] : __Usual._NIL;
            __Usual pIbaNenulove = y >= 4 ? x[3] : __Usual._NIL;
            __Usual pZohL = y >= 5 ? x[4] : __Usual._NIL;
            __Usual pPredmet = y >= 6 ? x[5] : __Usual._NIL;
            __Usual pPohl = y >= 7 ? x[6] : __Usual._NIL;

            int pocc;
            int lrodcis;
            int lrodcis1;
            string cSel;
			SQLSelect oSel;
			__Float fCenaOstava;
			__Float fCenaPoslednySplatok;
			__Float fUhrazene;
			__Float fSuma;
			__Float fSumaSplatok;
			__Float fCelkuhrazene;
			__Float fPreplatokSuma;
			string choc;
			string cRcIco;
			string cVazbaDoklad;
			string cbb;
			string cMyslenka;
			string cPlatnostOd;
			string cPopis;
			string cPopis2;
			string cUcel;
			string cParCislo;
			string cUlica;
			string cOblubit;
			__Float fz;
			__Float fv;
			__Float fs;
			__Float fd;
			__Float fVyUh;
			string cxod;
			__Float fNepodmienecna;
			__Float fPodmienecna;
			__Float fBezSplatnosti;
			__Float fPreplatok;
			uint nPoz;
			TestOznam odlgSprava;
            __Usual cVysledok;
            __Usual[] aArgumenty;
            try
            {
                // These strings are set only once, before the table loop, so a value that a row's
                // branch does not reassign keeps whatever the previous row left in it.
                cSel = "";
                cUlica = "";
                cOblubit = "";
                cPopis = "";
                cPopis2 = "";
                cPlatnostOd = "";
                cParCislo = "";
                cUcel = "";
                cMyslenka = "";
                cbb = "";
                cVazbaDoklad = "";
                cRcIco = "";
                choc = "";
                cxod = "";

                UtilityFunctions.Functions.MONITOR("**************StavovaZostavaPredpis", pdatum);

                // A cut-off date earlier than 1 January of ReportYear ends the call at once with
                // true, before any dialog or query. For example, ReportYear "2015" with pdatum
                // 31.12.2014 writes nothing; the date text is built in day.month.year order.
                if (__Usual.__InexactNotEquals(pdatum, (__Usual)__Date.NullDate()))
                {
                    if ((__Date)pdatum < CToD("01.01." + ReportYear))
                    {
                        return true;
                    }
                }

                // The defaults are applied here so the later bool tests and the finally write-back
                // get a logical and a string rather than NIL.
                if (__Usual.__InexactEquals(pIbaNenulove, __Usual._NIL))
                {
                    pIbaNenulove = false;
                }

                if (__Usual.__InexactEquals(pZohL, __Usual._NIL))
                {
                    pZohL = "";
                }

                odlgSprava = new TestOznam(oShellOkno);
                odlgSprava.Show();

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "-----------------StavovaZostavaPredpis", "Call from StavovaZostava",
                    "druh=" + pDruh + " psumarna=" + (pSumarna ? "áno" : "nie") + "PohladavkyZostava=" +
                    (pPohl ? "áno" : (string)"nie"));
                // pocc is 1-based, so every access uses pocc - 1. G_FORMAT, G_FORMAT_BEZ_ROK and
                // G_INDKS are read at the same index, so they must stay parallel.
                for (pocc = 1; pocc <= Len((__Usual)G_FORMAT); pocc++)
                {
                    fSuma = 0;
                    // Tables whose format is BYT, STAVBY or POZEMKY are never queried here.
                    if (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "BYT") || __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "STAVBY") ||
                        __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "POZEMKY"))
                        continue;
                    // From report year 2013 on, and only when G_DANZNEHN is set, PES, AUTPRED and
                    // AUTNEVYH are skipped too; with year 2012 they are still processed.
                    if (Val(ReportYear) >= 2013 && G_DANZNEHN &&
                        (__Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "PES") ||
                         __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "AUTPRED") ||
                         __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[pocc - 1], "AUTNEVYH")))
                        continue;

                    odlgSprava.info("Predpis", G_FORMAT[pocc - 1]);
                    // The base query takes every column of the current table, limited to the
                    // rodcis values that the EvidStmt text selects.
                    cSel = "select * from " + (string)G_FORMAT[pocc - 1] + " where rodcis in (" + EvidStmt + ")";
                    // Unless pDruh lowercases to zmluvybp2 or zmluvybds, any rodcis/rodcis1 pair
                    // already in splatky for this ks and year is excluded. Each SQL str() gives
                    // fixed-width right-aligned text, so the joined key keeps the two numbers
                    // apart.
                    if (!(__StringEquals(XSharp.Core.Functions.Lower((string)pDruh), "zmluvybp2") || __StringEquals(XSharp.Core.Functions.Lower((string)pDruh), "zmluvybds")))
                    {
                        cSel = cSel + " and str(rodcis)+str(rodcis1) not in (select str(rodcis)+str(pov_rodcis) from  splatky ";
                        cSel = cSel + " where " + G_RokPodmienka + " and ks='" + (string)G_INDKS[pocc - 1] + "')";
                    }

                    // With a cut-off date, the first G_VERSION configuration keeps only rows whose
                    // aktod (or datum, for POKUTY) is on or before it. Style 103 parses dd/mm/yyyy
                    // text, so the DToC output must be in that order. The branch is chosen by the
                    // first G_FORMAT_BEZ_ROK entry, not by the table of the current pass.
                    if (__Usual.__InexactNotEquals(pdatum, (__Usual)__Date.NullDate()))
                    {
                        if (__StringEquals(G_VERSION, "Staré Mesto") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ODTAH"))
                        {
                            cSel = cSel + " and convert(datetime,aktod,103)<=convert(datetime,'" + DToC((__Date)pdatum) + "',103)";
                        }
                        else if (__StringEquals(G_VERSION, "Staré Mesto") && XSharp.Core.Functions.At("ZMLUVY", (string)G_FORMAT_BEZ_ROK[0]) > 0)
                        {
                            cSel = cSel + " and convert(datetime,aktod,103)<=convert(datetime,'" + DToC((__Date)pdatum) + "',103)";
                        }
                        else if (__StringEquals(G_VERSION, "Staré Mesto") &&
                                 XSharp.Core.Functions.At("POKUTY", (string)G_FORMAT_BEZ_ROK[0]) > 0)
                        {
                            cSel = cSel + " and convert(datetime,datum,103)<=convert(datetime,'" + DToC((__Date)pdatum) + "',103)";
                        }
                    }

                    // A non-empty pPredmet is appended unchanged as an extra SQL condition.
                    if (!(Empty(pPredmet)))
                    {
                        cSel = cSel + " and " + (string)pPredmet;
                    }

                    // When G_KSPodsubor is set, rows are also limited to the ks of the current
                    // table.
                    if (G_KSPodsubor)
                    {
                        cSel = cSel + " and ks='" + (string)G_INDKS[pocc - 1] + "'";
                    }

                    cSel = cSel + " order by priezvisko,rodcis";
                    oSel = new SQLSelect(cSel, oSpojenie1);
                    oSel.Execute();
                    // If ShowSelError_xide reports a failed query, the dialog is closed and the
                    // whole call returns false. Rows already written for earlier tables stay
                    // written.
                    if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                    {
                        odlgSprava.EndWindow(true);
                        return false;
                    }

                    // A result that is at both EoF and BoF has no rows, so the select is closed
                    // and the next table is tried.
                    if ((bool)oSel.EoF && (bool)oSel.BoF)
                    {
                        oSel.Close();
                        continue;
                    }

                    // These totals add up over all rows of one table and are reset for each table.
                    fSuma = 0;
                    fSumaSplatok = 0;
                    fUhrazene = 0;

                    while (!(oSel.EoF))
                    {
                        // The amounts for each row are reset so that buckets from the previous row
                        // cannot reach ZistiPohlOut or the inserts.
                        fNepodmienecna = 0;
                        fPodmienecna = 0;
                        fz = 0;
                        fv = 0;
                        fs = 0;
                        fd = 0;
                        fVyUh = 0;
                        fBezSplatnosti = 0;
                        fPreplatok = 0;
                        fCenaPoslednySplatok = 0;
                        fCelkuhrazene = 0;
                        fCenaOstava = 0;
                        choc = "";
                        // rodcis is also the key into the lookup arrays used below; rodcis1 goes
                        // only into the queries and the outputs.
                        lrodcis = (int) oSel.FIELDGET(FieldNames._rodcis);
                        lrodcis1 = (int) oSel.FIELDGET(FieldNames._rodcis1);
                        // Which columns fill the description fields depends on G_VERSION and on
                        // the first G_FORMAT_BEZ_ROK entry, again not on the current table.
                        if (__StringEquals(G_VERSION, "Staré Mesto") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ODTAH"))
                        {
                            cPopis = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._pov_ucel));
                            cUcel = XSharp.Core.Functions.AllTrim((string) oSel.FIELDGET(FieldNames._vs));
                        }
                        else if (__StringEquals(G_VERSION, "Staré Mesto") && XSharp.Core.Functions.At("ZMLUVY", (string)G_FORMAT_BEZ_ROK[0]) > 0)
                        {
                            cPopis = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._pov_ucel));
                            cUcel = XSharp.Core.Functions.AllTrim((string) oSel.FIELDGET(FieldNames._vs));
                        }
                        else if (__StringEquals(G_VERSION, "Staré Mesto") && XSharp.Core.Functions.At("POKUTY", (string)G_FORMAT_BEZ_ROK[0]) > 0)
                        {
                            cPopis = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._combopopis));
                            cUcel = XSharp.Core.Functions.AllTrim((string) oSel.FIELDGET(FieldNames._varsym));
                        }
                        else if (__StringEquals(G_VERSION, "Dralatix") && G_FORMAT_BEZ_ROK[0] == "ZMLUVYBP")
                        {
                            cPlatnostOd = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._platnod));
                            // An empty platndo is shown as "neurčitá".
                            cPopis2 = !Empty(oSel.FIELDGET(FieldNames._platndo))
                                    ? XSharp.Core.Functions.AllTrim((string) oSel.FIELDGET(FieldNames._platndo))
                                    : "neurčitá";
                            cVazbaDoklad = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._ucel));
                            cMyslenka = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._predmet));
                            cbb = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._evc));
                            cUcel = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._druh));
                            cParCislo = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._parccislo));
                            cOblubit = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._kataster));
                        }
                        else if (__StringEquals(G_VERSION, "Dralatix") &&
                                 (G_FORMAT_BEZ_ROK[0] == "ZMLUVYB" || (G_FORMAT_BEZ_ROK[0] == "ZMLUVY")))
                        {
                            cPlatnostOd = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._platnod2));
                            cPopis2 = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._platndo2));
                            cVazbaDoklad = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._pov_ucel));
                            cMyslenka = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._predmet));
                            // evc is trimmed first and then cut to its first 10 characters.
                            cbb = XSharp.Core.Functions.Left(
                                XSharp.Core.Functions.AllTrim((string) oSel.FIELDGET(FieldNames._evc)),
                                10);
                            cUcel = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._zpnazov));
                            cParCislo = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._zpulica));
                            cOblubit = XSharp.Core.Functions.AllTrim(
                                (string) oSel.FIELDGET(FieldNames._zpmesto));
                        }
                        else
                        {
                            // All other configurations label the row "Predpis" and leave cUcel
                            // empty.
                            cPopis = "Predpis";
                            cUcel = "";
                        }

                        // AScan returns the 1-based position of lrodcis in aRodcis, and that
                        // position picks the entries from aUlica, aRcIco and Names. Every selected
                        // rodcis must be in aRodcis, since a result of 0 would give index -1.
                        nPoz = AScan(aRodcis, (__Usual) lrodcis);
                        cxod = (string) aUlica[(int) nPoz - 1];
                        cRcIco = (string) aRcIco[(int) nPoz - 1];
                        cUlica = (string) Names[(int) nPoz - 1];
                        // p_dan is the starting prescribed amount; SplatnostDokladu below may
                        // replace it.
                        fCenaPoslednySplatok =
                            (__Float) oSel.FIELDGET(FieldNames._p_dan);
                        // This is the amount paid for this rodcis/rodcis1 pair under the current
                        // table's ks.
                        fCelkuhrazene = (__Float) PripocitajUhradyDo("predpis", lrodcis, lrodcis1,
                            G_INDKS[pocc - 1]);
                        // Each aPreplatokRodcis entry is read as {rodcis, rodcis1, amount, ks}.
                        // The code block text uses 1-based x[1] where the lambda uses [0], but
                        // they name the same elements. AScan takes only the first match.
                        if (Len((__Usual) aPreplatokRodcis) != 0)
                        {
                            nPoz = AScan(aPreplatokRodcis,
                                new CodeBlock(new Projector<__Usual, __Usual>(item =>
                                        ((__Array) item)[0] == lrodcis && ((__Array) item)[1] == lrodcis1 &&
                                        __Usual.__InexactEquals(((__Array) item)[3], G_INDKS[pocc - 1])),
                                    "{|x|x[1]=lrodcis .and. x[2]=lrodcis1 .and. x[4]=G_INDKS[pocc] }"));
                            if (nPoz != 0)
                            {
                                // The amount is added as an absolute value. For example, an entry
                                // {12, 1, -30, ks} for this row raises a paid total of 50 to 80.
                                fPreplatokSuma = (__Float) Abs(((__Array) aPreplatokRodcis[(int) nPoz - 1])[2]);
                                fCelkuhrazene = fCelkuhrazene + fPreplatokSuma;
                            }
                        }

                        // fUhrazene is added to before the "loop" check, so rows that are skipped
                        // below still count in it.
                        fUhrazene = fUhrazene + fCelkuhrazene;
                        // choc and fCenaPoslednySplatok are wrapped by reference, so
                        // SplatnostDokladu can hand back a due date text and an amount. Both are
                        // read back from slots 0 and 2.
                        aArgumenty = new __Usual[]
                        {
                            new __Usual((__Usual) choc, true), "6", new __Usual((__Usual) fCenaPoslednySplatok, true),
                            lrodcis, lrodcis1, G_INDKS[pocc - 1], pdatum, G_FORMAT_BEZ_ROK[pocc - 1]
                        };
                        cVysledok = SplatnostDokladu(aArgumenty);
                        choc = (string) aArgumenty[0];
                        fCenaPoslednySplatok = (__Float) aArgumenty[2];
                        // A "loop" result drops the row entirely: nothing is written, and nothing
                        // is added to fSumaSplatok or fSuma.
                        if (__Usual.__InexactEquals(cVysledok, "loop"))
                        {
                            oSel.Skip();
                            continue;
                        }

                        fSumaSplatok = fSumaSplatok + fCenaPoslednySplatok;
                        // The remainder is prescribed minus paid, for example 120 - 80 = 40. A
                        // negative value means more was paid than was prescribed.
                        fCenaOstava = fCenaPoslednySplatok - fCelkuhrazene;
                        fSuma = fSuma + fCenaOstava;
                        // With pIbaNenulove, only an exact zero remainder is dropped; negative
                        // remainders are kept.
                        if ((bool) pIbaNenulove && fCenaOstava == 0)
                        {
                            oSel.Skip();
                            continue;
                        }

                        // In summary mode, pIbaNenulove sends only the remainder to slot 5.
                        // Otherwise the prescribed amount goes to slot 5 and the paid amount to
                        // slot 11 for this rodcis.
                        if (pSumarna)
                        {
                            if (pIbaNenulove)
                            {
                                Napln_aZostatky(lrodcis, 5, fCenaOstava);
                                fCelkuhrazene = 0;
                            }
                            else
                            {
                                Napln_aZostatky(lrodcis, 5, fCenaPoslednySplatok);
                                Napln_aZostatky(lrodcis, 11, fCelkuhrazene);
                            }
                        }
                        else
                        {
                            if ((bool) pPohl)
                            {
                                // In receivables mode, a negative remainder is recorded only as
                                // fPreplatok and every bucket stays zero.
                                if (fCenaOstava < 0)
                                {
                                    fPreplatok = fCenaOstava;
                                }
                                else
                                {
                                    // A due date text starting with "ne" is treated as having no
                                    // due date, so the whole remainder goes to fBezSplatnosti.
                                    if (__StringEquals(XSharp.Core.Functions.Left(choc, 2), "ne"))
                                    {
                                        fBezSplatnosti = fCenaOstava;
                                        fNepodmienecna = 0;
                                    }
                                    else
                                    {
                                        // ZistiPohlOut gets the cut-off date, the parsed due date
                                        // and the remainder. It fills slots 3 to 10 by reference,
                                        // including a possibly changed remainder, and they are all
                                        // read back in the same order.
                                        aArgumenty = new __Usual[]
                                        {
                                            pdatum, CToD(choc), fCenaOstava,
                                            new __Usual((__Usual) fNepodmienecna, true),
                                            new __Usual((__Usual) fPodmienecna, true),
                                            new __Usual((__Usual) fz, true),
                                            new __Usual((__Usual) fv, true),
                                            new __Usual((__Usual) fs, true),
                                            new __Usual((__Usual) fd, true),
                                            new __Usual((__Usual) fVyUh, true),
                                            new __Usual((__Usual) fCenaOstava, true)
                                        };
                                        ZistiPohlOut(aArgumenty);
                                        fNepodmienecna = (__Float) aArgumenty[3];
                                        fPodmienecna = (__Float) aArgumenty[4];
                                        fz = (__Float) aArgumenty[5];
                                        fv = (__Float) aArgumenty[6];
                                        fs = (__Float) aArgumenty[7];
                                        fd = (__Float) aArgumenty[8];
                                        fVyUh = (__Float) aArgumenty[9];
                                        fCenaOstava = (__Float) aArgumenty[10];
                                    }
                                }

                                // One receivables row is written per record, with the bucket
                                // values from whichever branch ran above.
                                PohladavkyQualarioInsert(lrodcis, lrodcis1, cRcIco, cUlica, cxod,
                                    G_FORMAT_BEZ_ROK[pocc - 1], " Predpis", choc, fNepodmienecna,
                                    fPodmienecna, fz, fv, fs, fd, fVyUh, fCenaOstava, cUcel, "6", fBezSplatnosti, fPreplatok);
                            }
                            else
                            {
                                // In detail mode with pIbaNenulove, the row is written as
                                // remainder only: a 120/80/40 row becomes 40/0/40, both in the
                                // insert and in the array entry.
                                if (pIbaNenulove)
                                {
                                    fCenaPoslednySplatok = fCenaOstava;
                                    fCelkuhrazene = 0;
                                }

                                StavovaZostavaInsert(lrodcis, lrodcis1, cRcIco, cUlica, cxod,
                                    G_FORMAT_BEZ_ROK[pocc - 1], cPopis, choc, fCenaPoslednySplatok, fCelkuhrazene,
                                    fCenaOstava, cUcel, "6");
                                // For the contract formats of the second G_VERSION configuration,
                                // the entry has 12 elements ending with the contract text fields.
                                // Otherwise it has 10 elements, with rodcis1 last.
                                if (__StringEquals(G_VERSION, "Dralatix") &&
                                    (G_FORMAT_BEZ_ROK[0] == "ZMLUVYBP" || G_FORMAT_BEZ_ROK[0] == "ZMLUVYB" ||
                                     G_FORMAT_BEZ_ROK[0] == "ZMLUVY"))
                                {
                                    AAdd(aStavovaZostavaPredpis, new __Array(
                                        new __Usual[] {lrodcis, fCenaPoslednySplatok,
                                            fCelkuhrazene, fCenaOstava,
                                            cPlatnostOd, cPopis2, cVazbaDoklad,
                                            cMyslenka, cbb,
                                            cUcel,
                                            cParCislo, cOblubit}));
                                }
                                else
                                {
                                    AAdd(aStavovaZostavaPredpis, new __Array(
                                        new __Usual[] {lrodcis,
                                            fCenaPoslednySplatok, fCelkuhrazene,
                                            fCenaOstava,
                                            cPlatnostOd, cPopis2,
                                            cVazbaDoklad,
                                            cMyslenka, cbb,
                                            lrodcis1}));
                                }
                            }
                        }

                        // Every path that finishes a row must advance the cursor, or the while
                        // loop would not end.
                        oSel.Skip();
                    }

                    // Each table's select is closed before the next table's query is built.
                    oSel.Close();
                }

                odlgSprava.EndWindow(true);
                return true;
            }
            finally
            {
                // The defaulted pIbaNenulove and pZohL are written back only to positions the
                // caller actually supplied. This runs on every exit; after the early year check it
                // writes back the original values, because the defaults have not been applied yet.
                if (y >= 4)
                {
                    x[3] = pIbaNenulove;
                    if (y >= 5)
                    {
                        x[4] = pZohL;
                    }
                }
            }
		}
	}
}
