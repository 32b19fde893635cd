/*
 * Builds balance report rows from charge records. StavovaZostavaDovPredpis selects dovpredpis rows
 * for the current year, the given ks list and the people in EvidStmt, ordered by priezvisko and
 * rodcis. It hands the open cursor to StavovaZostava3478, which reads it to eof. For each row that
 * function picks the charged amount by a charge-kind code, subtracts the payments and either adds
 * the totals to aZostatky or inserts a row into the receivables or status report.
 * StavovaZostavaCreate rebuilds the stavovazostava table. Both report functions default their two
 * flags to false and write them back into the caller's argument array.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Utilities.Functions;
using static Global.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Reads the cursor in oSel from its current position until eof and leaves it there.
        /// Arguments are positional, and any that are missing become NIL. psumarnazostava,
        /// pIbaNenulove, pZohladnenieDokladov and ppohladavkyzostava choose what happens to each
        /// row, and pDruhpredpisu chooses which field holds the charge.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oSel", "pdatumdo", "pindks", "psumarnazostava", "pdruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "ppohladavkyzostava", "pDruhpredpisu", "pPopisUhrady", "pPopis" })]
        public static __Usual StavovaZostava3478(params __Usual[] x)
        {
            // A null argument array counts as zero arguments, so every parameter falls back to
            // NIL.
            int nCount = x != null ? x.Length : 0;
            __Usual oSel = nCount >= 1 ? x[0] : __Usual._NIL;
            __Usual pdatumdo = nCount >= 2 ? x[1] : __Usual._NIL;
            __Usual pindks = nCount >= 3 ? x[2] : __Usual._NIL;
            __Usual psumarnazostava = nCount >= 4 ? x[3] : __Usual._NIL;
            __Usual pdruh = nCount >= 5 ? x[4] : __Usual._NIL;
            __Usual pIbaNenulove = nCount >= 6 ? x[5] : __Usual._NIL;
            __Usual pZohladnenieDokladov = nCount >= 7 ? x[6] : __Usual._NIL;
            __Usual ppredmet = nCount >= 8 ? x[7] : __Usual._NIL;
            __Usual ppohladavkyzostava = nCount >= 9 ? x[8] : __Usual._NIL;
            __Usual pDruhpredpisu = nCount >= 10 ? x[9] : __Usual._NIL;
            __Usual pPopisUhrady = nCount >= 11 ? x[10] : __Usual._NIL;
            __Usual pPopis = nCount >= 12 ? x[11] : __Usual._NIL;
            try
            {
                __Float n_pokuta;
                __Float n_uhrady;
                __Float _zt;
                __Float _hu;
                int rodcis;
                int rodcis1;
                uint nPos;
                string _poplatnik = "";
                string _ulica = "";
                string _text = "";
                string _vs = "";
                string _popis = "";
                string _popis_formatovany = "";

                // Defaulting these two flags lets the later (bool) casts work when they are
                // omitted; the finally block copies the defaults back to the caller.
                if (IsNil(pIbaNenulove)) pIbaNenulove = (__Usual)false;
                if (IsNil(pZohladnenieDokladov)) pZohladnenieDokladov = (__Usual)false;

                MONITOR("**************StavovaZostavaPokuta", pdatumdo);

                // Each path through the loop body calls Skip before it continues or ends, so the
                // cursor always moves forward.
                while (!(bool)IVarGet(__Usual.ToObject(oSel), "eof"))
                {
                    // The aging buckets and the two special amounts are reset per row because only
                    // some receivables branches fill them.
                    __Float u_inic = (__Float)0;
                    __Float u_sysd = (__Float)0;
                    __Float u_syse = (__Float)0;
                    __Float u_zao = (__Float)0;
                    __Float u_pre = (__Float)0;
                    __Float u_term = (__Float)0;
                    __Float u_finc = (__Float)0;
                    __Float _stvrtrok = (__Float)0;
                    __Float _poskytnutyuver = (__Float)0;
                    n_pokuta = (__Float)0;
                    n_uhrady = (__Float)0;
                    _hu = (__Float)0;
                    // The trimmed ks value is looked up in G_INDKS, and the 1-based AScan position
                    // indexes G_FORMAT_BEZ_ROK below.
                    _popis = AllTrim((string)Send(oSel, "FIELDGET", FieldNames._ks));  // pole ks
                    nPos = AScan(G_INDKS, _popis);
                    // From year 2013 with G_DANZNEHN set, the description format comes from
                    // FormatCezRozdel, otherwise from the ks-matched entry without a year.
                    if ((Val(G_ROK) >= 2013) && G_DANZNEHN)
                    {
                        _popis_formatovany = (string)FormatCezRozdel();
                    }
                    else
                    {
                        _popis_formatovany = (string)G_FORMAT_BEZ_ROK[(int)nPos - 1];    // format bez roku
                    }
                    rodcis = (int)Send(oSel, "FIELDGET", FieldNames._rodcis);
                    rodcis1 = (int)Send(oSel, "FIELDGET", FieldNames._rodcis1);
                    // nPos is reused: the position of rodcis in aRodcis indexes the parallel
                    // arrays aUlica, aRcIco and Names.
                    nPos = AScan(aRodcis, rodcis);
                    _ulica = (string)aUlica[(int)nPos - 1];
                    _vs = (string)aRcIco[(int)nPos - 1];
                    _poplatnik = (string)Names[(int)nPos - 1];
                    // "8" reads pokuta, "3" reads dovpredpis, "4" reads sumapen or urokcelkom
                    // depending on GUrok1, and "7" reads sumapen. Any other code leaves n_pokuta
                    // at 0.
                    switch ((string)pDruhpredpisu)
                    {
                        case "8":
                            n_pokuta = (__Float)Send(oSel, "FIELDGET", FieldNames._pokuta);
                            break;
                        case "3":
                            n_pokuta = (__Float)Send(oSel, "FIELDGET", FieldNames._dovpredpis);    // Dovpredpis
                            break;
                        case "4":
                            if (GUrok1)
                                n_pokuta = (__Float)Send(oSel, "FIELDGET", FieldNames._sumapen);    // sumapen
                            else
                                n_pokuta = (__Float)Send(oSel, "FIELDGET", FieldNames._urokcelkom);    // urokcelkom
                            break;
                        case "7":
                            n_pokuta = (__Float)Send(oSel, "FIELDGET", FieldNames._sumapen);
                            break;
                    }

                    if ((bool)pZohladnenieDokladov)
                    {
                        // The arguments go in an array so SplatnostDokladu can change them. Slot 0
                        // (_text) and slot 2 (n_pokuta) are read back, and a "loop" result drops
                        // the row.
                        __Usual[] aSplatnostArgs = new __Usual[] { _text, pDruhpredpisu, n_pokuta, rodcis, rodcis1, _popis, pdatumdo };
                        __Usual aResult = SplatnostDokladu(aSplatnostArgs);
                        _text = (string)aSplatnostArgs[0];
                        n_pokuta = (__Float)aSplatnostArgs[2];
                        if (__Usual.__InexactEquals(aResult, "loop"))
                        {
                            Send(oSel, "Skip");
                            continue;
                        }
                    }
                    else
                        _text = "neex.dokl.";

                    n_uhrady = (__Float)PripocitajUhradyDo(pPopisUhrady, rodcis, rodcis1, _popis);
                    // For pDruhpredpisu "3", preplatok is counted as a payment. For example, 100
                    // charged with 30 paid and 20 preplatok gives n_uhrady 50 and _hu 50.
                    if ((string)pDruhpredpisu == "3")
                    {
                        _zt = (__Float)Send(oSel, "FIELDGET", FieldNames._preplatok);    // preplatok
                        if (_zt != (__Float)0)
                            n_uhrady += _zt;
                    }
                    _hu = n_pokuta - n_uhrady;
                    // In nonzero mode, rows with a zero balance are skipped. n_uhrady is then
                    // cleared, so only the balance is carried on, and the summary gets the balance
                    // in column 9.
                    if (((bool)pIbaNenulove))
                    {
                        if (_hu == (__Float)0)
                        {
                            Send(oSel, "Skip");
                            continue;
                        }
                        n_uhrady = (__Float)0;

                        if ((bool)(psumarnazostava))
                            Napln_aZostatky(rodcis, 9, _hu);    // saldo
                    }
                    else
                    {
                        // Otherwise the summary keeps the charge in column 9 and the payments in
                        // column 11 separately.
                        if ((bool)(psumarnazostava))
                        {
                            Napln_aZostatky(rodcis, 9, n_pokuta);    // predpis 
                            Napln_aZostatky(rodcis, 11, n_uhrady);    // uhrady
                        }
                    }

                    // In summary mode no row is inserted; the row only feeds the Napln_aZostatky
                    // totals above.
                    if (((bool)psumarnazostava))
                    {
                    }
                    else if (((bool)ppohladavkyzostava))
                    {
                        // A negative balance goes to _poskytnutyuver. A "ne" text, which has no
                        // due date, goes to _stvrtrok. Otherwise _text is read as a date, and
                        // ZistiPohlOut splits the balance into aging buckets that are read back
                        // from slots 3 to 10.
                        if (_hu < (__Float)0)
                        {
                            _poskytnutyuver = _hu;
                        }
                        else if (__StringEquals(Left(_text, 2), "ne"))
                        {
                            _stvrtrok = _hu;
                            u_inic = (__Float)0;
                        }
                        else
                        {
                            __Usual[] aPohlArgs = new __Usual[] { pdatumdo, CToD(_text), _hu, u_inic, u_sysd, u_syse, u_zao, u_pre, u_term, u_finc, _hu };
                            ZistiPohlOut(aPohlArgs);
                            u_inic = (__Float)aPohlArgs[3];
                            u_sysd = (__Float)aPohlArgs[4];
                            u_syse = (__Float)aPohlArgs[5];
                            u_zao = (__Float)aPohlArgs[6];
                            u_pre = (__Float)aPohlArgs[7];
                            u_term = (__Float)aPohlArgs[8];
                            u_finc = (__Float)aPohlArgs[9];
                            _hu = (__Float)aPohlArgs[10];
                        }
                        PohladavkyQualarioInsert(rodcis, rodcis1, _vs, _poplatnik, _ulica, _popis_formatovany, pPopis, _text, u_inic, u_sysd, u_syse, u_zao, u_pre, u_term, u_finc, _hu, __Usual._NIL, pDruhpredpisu, _stvrtrok, _poskytnutyuver);
                    }
                    else
                    {
                        // In nonzero mode the balance is passed where the charge would be, so the
                        // charge and saldo columns match and n_uhrady is 0.
                        if (((bool)pIbaNenulove))
                        { StavovaZostavaInsert(rodcis, rodcis1, _vs, _poplatnik, _ulica, _popis_formatovany, pPopis, _text, _hu, n_uhrady, _hu, __Usual._NIL, pDruhpredpisu); }
                        else
                        { StavovaZostavaInsert(rodcis, rodcis1, _vs, _poplatnik, _ulica, _popis_formatovany, pPopis, _text, n_pokuta, n_uhrady, _hu, __Usual._NIL, pDruhpredpisu); }
                    }
                    Send(oSel, "Skip");
                } // oSel:EoF
            }
            finally
            {
                // Write-back happens only for slots the caller actually supplied, so a shorter
                // array is not indexed past its end.
                if (nCount >= 6)
                {
                    x[5] = pIbaNenulove;
                    if (nCount >= 7) x[6] = pZohladnenieDokladov;
                }
            }
            // Returns true once the cursor reaches eof; no path inside the loop returns early.
            return true;
        }

        /// <summary>
        /// Drops and recreates dbo.stavovazostava through oShellOkno. por_cis is an identity, text
        /// columns are fixed char, and amounts are numeric(14,2). Returns false after a rollback if
        /// the create fails, and true after a commit otherwise.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual StavovaZostavaCreate(params __Usual[] x)
        {
            string cDotaz = "";
            debugwrite(__Usual._NIL, (__Usual)"DEBUG_CELKOVÝ_VÝMER", (__Usual)"---------- StavovaZostavaCreate ", (__Usual)"Call from StavovaZostava");
            // The drop's result is not checked, so a missing table does not stop the create.
            cDotaz = "drop table StavovaZostava";
            Send(Global.Functions.oShellOkno, "StmtExec", cDotaz, (__Usual)false);
            cDotaz = "create table dbo.stavovazostava (";
            cDotaz += "[por_cis] [int] identity,";
            cDotaz += "[tried] [char](1) not null,";
            cDotaz += "[rodcis] [int] not null,";
            cDotaz += "[rodcis1] [int] not null,";
            cDotaz += "[poplatnik1] [char](100) not null,";
            cDotaz += "[rcico] [char](11) not null,";
            cDotaz += "[poplatnik] [char](100) not null,";
            cDotaz += "[ulica] [char](45) not null,";
            cDotaz += "[VS] [char](20) not null,";
            cDotaz += "[druh] [char](20) not null,";
            cDotaz += "[popis] [char](100) not null,";
            cDotaz += "[datsplat] [char](11) not null,";
            cDotaz += "[ma_dat] [numeric](14, 2) not null,";
            cDotaz += "[uhrady] [numeric](14,2) not null,";
            cDotaz += "[saldo] [numeric](14,2) not null,";
            cDotaz += "[druh1] [char](1) not null,";
            cDotaz += "[saldo_in] [numeric](14, 2) not null,";
            cDotaz += "[saldo_out] [numeric](14, 2) not null,";
            cDotaz += "[saldo_over] [numeric](14, 2) not null";
            cDotaz += ") ON [PRIMARY]";
            // Only the create statement's result decides between rollback and commit.
            if (!(bool)Send(Global.Functions.oShellOkno, "StmtExec", cDotaz))
            {
                Send(Global.Functions.oShellOkno, "Rollback");
                return (__Usual)false;
            }
            Send(Global.Functions.oShellOkno, "Commit");
            return (__Usual)true;
        }

        /// <summary>
        /// Selects dovpredpis rows up to pdatumdo and passes them to StavovaZostava3478 with charge
        /// code "3". Returns false only when the query reports an error.
        /// </summary>
        [ClipperCallingConvention(new string[] { "pdatumdo", "pindks", "pSumarnaZostava", "pDruh", "pIbaNenulove", "pZohladnenieDokladov", "ppredmet", "pPohladavkyZostava" })]
        public static __Usual StavovaZostavaDovPredpis(params __Usual[] x)
        {
            // Each missing or null-array argument becomes NIL, the same as in StavovaZostava3478.
            __Usual pdatumdo = x == null || x.Length < 1 ? __Usual._NIL : x[0],
                pindks = x == null || x.Length < 2 ? __Usual._NIL : x[1],
                pSumarnaZostava = x == null || x.Length < 3 ? __Usual._NIL : x[2],
                pDruh = x == null || x.Length < 4 ? __Usual._NIL : x[3],
                pIbaNenulove = x == null || x.Length < 5 ? __Usual._NIL : x[4],
                pZohladnenieDokladov = x == null || x.Length < 6 ? __Usual._NIL : x[5],
                ppredmet = x == null || x.Length < 7 ? __Usual._NIL : x[6],
                pPohladavkyZostava = x == null || x.Length < 8 ? __Usual._NIL : x[7];
            try
            {
                string cDotaz, _cRok_dp;
                SQLSelect oDovPredpis;
                MONITOR("**************StavovaZostavaDovPredpis", pdatumdo);
                if (IsNil(pIbaNenulove)) pIbaNenulove = (__Usual)false;
                if (IsNil(pZohladnenieDokladov)) pZohladnenieDokladov = (__Usual)false;
                cDotaz = "";
                _cRok_dp = "";
                // pindks is appended directly after "in", so it must already be a parenthesized
                // value list.
                cDotaz = (string)("select * from dovpredpis where " + G_RokPodmienka + " AND ks in " + (pindks) + " and rodcis in (" + EvidStmt + ")");
                // The date filter is added only for a non-empty date. datvyrub and the DToC text
                // are both converted with SQL Server style 103 (dd/mm/yyyy) so that they compare
                // as datetimes.
                if (pdatumdo != (__Usual)__Date.NullDate())
                    cDotaz += " and convert(datetime,datvyrub,103)<=convert(datetime,'" + DToC((__Date)pdatumdo) + "',103)";
                // ppredmet is a where-clause fragment on table G_FORMAT[0]. Rows match when the
                // trimmed rodcis+rodcis2 text equals that table's rodcis+rodcis1 text.
                if (!Empty(ppredmet))
                    cDotaz += (string)(" and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(rodcis2))  in (select rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1)))  from " + G_FORMAT[0] + " where " + ppredmet + ")");
                // G_ROZDEL values 2, 31, 23 and 24 require their own amount columns to be nonzero;
                // any other value adds no filter.
                if (G_DANZNEHN)
                {
                    if (G_ROZDEL == 2)
                        cDotaz += " and (byty+stavby+pozemky)<>0";
                    else if (G_ROZDEL == 31)
                        cDotaz += " and pes<>0";
                    else if (G_ROZDEL == 23)
                        cDotaz += " and aup<>0";
                    else if (G_ROZDEL == 24)
                        cDotaz += " and aun<>0";
                }

                // Rows are ordered by priezvisko and then rodcis before the walk.
                cDotaz += " order by priezvisko,rodcis";
                oDovPredpis = new SQLSelect(cDotaz, Global.Functions.oSpojenie1);
                oDovPredpis.Execute();
                if (!(bool)ShowSelError_xide(false, false, oDovPredpis))
                { return (__Usual)false; }
                // When EoF and BoF are both true, the result is empty. The cursor is closed and
                // true is returned with nothing inserted.
                if ((bool)oDovPredpis.EoF && (bool)oDovPredpis.BoF)
                {
                    oDovPredpis.Close();
                    debugwrite(__Usual._NIL, (__Usual)"DEBUG_CELKOVÝ_VÝMER", (__Usual)"-------------StavovaZostavaDovPredpis", (__Usual)"select * from dovprepis where ...žiaden dovpredpis", (__Usual)"pDruh=" + pDruh + " predmet=" + StrTran(ppredmet, "'", ""));
                    return (__Usual)true;    // ziaden doplnok
                }
                debugwrite(__Usual._NIL, (__Usual)"DEBUG_CELKOVÝ_VÝMER", (__Usual)"-------------StavovaZostavaDovPredpis", (__Usual)("Počet dovpredpis=" + AllTrim(Str(oDovPredpis.RecCount))), (__Usual)"pDruh=" + pDruh + " predmet=" + StrTran(ppredmet, "'", ""));
                // The year is read from the first row before the walk and appears in every row's
                // description as "Dov.predpis <year>".
                _cRok_dp = (string)oDovPredpis.FIELDGET(FieldNames._rok);        // Akt rok
                // The call reads the cursor to eof and uses "dovpredpis" as the payment
                // description, so the cursor is closed only afterwards.
                StavovaZostava3478(oDovPredpis, pdatumdo, pindks, pSumarnaZostava, pDruh, pIbaNenulove, pZohladnenieDokladov, ppredmet, pPohladavkyZostava, (__Usual)"3", (__Usual)"dovpredpis", (__Usual)("Dov.predpis " + _cRok_dp));
                oDovPredpis.Close();
            }
            finally
            {
                // The defaulted flags are copied back into the caller's array when those slots
                // exist.
                if (x != null)
                {
                    if (x.Length >= 5) x[4] = pIbaNenulove;
                    if (x.Length >= 6) x[5] = pZohladnenieDokladov;
                }
            }
            return (__Usual)true;
        }
    }
}
