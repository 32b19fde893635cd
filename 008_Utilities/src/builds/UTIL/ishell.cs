/*
 * Partial shell-window methods that load global street lists, write journal rows, copy the browsed
 * person's data into globals and split WHERE and ORDER BY clauses out of SQL text. NaplnCisUlic
 * fills three global arrays from SQL queries on G.oSpojenie1. P_Zurnal builds one positional
 * INSERT for a year-dependent journal table and runs it through StmtExec. ZistiIdentUdaje reads
 * the current record behind G.oEvidOknoBr. The private helpers at the end supply missing arguments
 * as NIL, read browser fields and double single quotes in SQL text.
 */
using VO;
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;
using G = Global.Functions;
using Util = Utilities.Functions;

public partial class ShellOkno : ShellWindow
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual NaplnCisUlic(params __Usual[] args)
    {
        SQLSelect sqlSelect;
        __Array aData;

        // Runs only when G_CISULIC is set. The three arrays are reset first, so a failed query
        // leaves them empty rather than holding earlier contents.
        if (G.G_CISULIC)
        {
            G.A_CISULIC = new __Array(new __Usual[0]);
            G.A_CISULIC1 = new __Array(new __Usual[0]);
            G.A_PSC = new __Array(new __Usual[0]);

            // In this version both queries append to all three arrays at once. This keeps them
            // index-aligned: entry n of A_CISULIC, A_PSC and A_CISULIC1 describes the same street.
            if (RT.__StringEquals(G.G_VERSION, "Velrifen"))
            {
                // doplni z eo_ulica
                sqlSelect = new SQLSelect(string.Concat("select distinct ulica from ", G.G_EVIDOBYV, ".dbo.eo_ulica order by 1"), G.oSpojenie1);
                sqlSelect.Execute();
                if ((bool)Util.ShowSelError_xide(false, false, sqlSelect))
                {
                    while (!(bool)sqlSelect.EoF)
                    {
                        RT.AAdd(G.A_CISULIC, Core.AllTrim((string)sqlSelect.FIELDGET(ControlSymbols._ulica)));
                        RT.AAdd(G.A_PSC, "90301");
                        RT.AAdd(G.A_CISULIC1, new __Array(new __Usual[] { Core.AllTrim((string)sqlSelect.FIELDGET(ControlSymbols._ulica)), "Velrifen" }));
                        sqlSelect.Skip();
                    }
                    sqlSelect.Close();
                }

                // Adds the cisulic rows with id_ulica above 9000 after the eo_ulica streets. The
                // list is sorted within each query but not across the two, and a name found in
                // both queries appears twice.
                sqlSelect = new SQLSelect("select ulica from cisulic where id_ulica>9000 order by 1", G.oSpojenie1);
                sqlSelect.Execute();
                if ((bool)Util.ShowSelError_xide(false, false, sqlSelect))
                {
                    while (!(bool)sqlSelect.EoF)
                    {
                        RT.AAdd(G.A_CISULIC, Core.AllTrim((string)sqlSelect.FIELDGET(ControlSymbols._ulica)));
                        RT.AAdd(G.A_PSC, "90301");
                        RT.AAdd(G.A_CISULIC1, new __Array(new __Usual[] { Core.AllTrim((string)sqlSelect.FIELDGET(ControlSymbols._ulica)), "Velrifen" }));
                        sqlSelect.Skip();
                    }
                    sqlSelect.Close();
                }
            }
            else
            {
                sqlSelect = new SQLSelect("select rtrim(ulica) as ulica,psc,rtrim(posta) as posta from cisulic order by ulica", G.oSpojenie1);
                sqlSelect.Execute();
                if ((bool)Util.ShowSelError_xide(false, false, sqlSelect))
                {
                    // Builds one {ulica, psc} pair per row. The loop then splits the pairs into
                    // the two flat arrays; lNxt counts from 1, so element lNxt-1 is read.
                    aData = (__Array)sqlSelect.GetLookupTable(sqlSelect.RecCount, ControlSymbols._ulica, ControlSymbols.PostalCode);
                    for (uint lNxt = 1; lNxt <= RT.Len(aData); lNxt++)
                    {
                        RT.AAdd(G.A_CISULIC, ((IIndexer)aData[(int)lNxt - 1])[0]);
                        RT.AAdd(G.A_PSC, ((IIndexer)aData[(int)lNxt - 1])[1]);
                    }
                    // Rewinds the cursor so the second lookup table reads the result from its
                    // first row again.
                    sqlSelect.GoTop();

                    // Unlike the other branch, A_CISULIC1 is replaced by {ulica, posta} pairs
                    // taken from the same result.
                    G.A_CISULIC1 = (__Array)sqlSelect.GetLookupTable(sqlSelect.RecCount, ControlSymbols._ulica, ControlSymbols._posta);
                    sqlSelect.Close();
                }
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "tmstpov", "kod", "rodcis", "cinnost", "skupina", "OBJEkt", "saldo", "KS", "saldo_pov" })]
    public virtual __Usual P_Zurnal(params __Usual[] args)
    {
        __Usual tmstpov = ClipperArg(args, 0);
        __Usual kod = ClipperArg(args, 1);
        __Usual rodcis = ClipperArg(args, 2);
        __Usual cinnost = ClipperArg(args, 3);
        __Usual skupina = ClipperArg(args, 4);
        __Usual OBJEkt = ClipperArg(args, 5);
        __Usual saldo = ClipperArg(args, 6);
        __Usual KS = ClipperArg(args, 7);
        __Usual saldo_pov = ClipperArg(args, 8);

        string sql_pr = "";
        string par_zurnal = "";
        string rok = "";
        if (!G.G_ZURNAL)
        {
            return false;
        }
        // Years up to 2011 write to table p_zurnal. Later years append the year, for example G_ROK
        // "2015" gives p_zurnal2015.
        if (RT.Val(G.G_ROK) <= 2011)
        {
            rok = "";
        }
        else
        {
            rok = G.G_ROK;
        }
        Util.MONITOR("**************P_Zurnal(tmstpov,kod,rodcis,cinnost,skupina,OBJEkt,saldo)", cinnost);
        // A row whose cinnost and skupina both equal "Š" does not store saldo. It stores the
        // highest saldo stored so far for this kod plus one, kept in G_MAXSTART. If the query
        // returns NIL, G_MAXSTART keeps its previous value. If the query fails, nothing is
        // inserted.
        if (__Usual.__InexactEquals(cinnost, "Š") && __Usual.__InexactEquals(skupina, "Š"))
        {
            sql_pr = "select SelectInt=max(saldo) from p_zurnal" + rok;
            sql_pr += " where kod='" + SqlText((string)kod) + "' and cinnost='Š' and skupina='Š'";

            SQLSelect sqlSelect = new SQLSelect(sql_pr, G.oSpojenie1);
            sqlSelect.Execute();
            if ((bool)Util.ShowSelError_xide(false, false, sqlSelect))
            {
                if (__Usual.__InexactNotEquals(sqlSelect.FIELDGET(ControlSymbols._selectint), __Usual._NIL))
                {
                    G.G_MAXSTART = (int)(sqlSelect.FIELDGET(ControlSymbols._selectint) + 1);
                }
            }
            else
            {
                return false;
            }
            sqlSelect.Close();
        }
        // The VALUES list is positional, so its order must match the table's column order:
        // tmstpov, server date, server time, kod, rodcis, cinnost, skupina, OBJEkt, amount, KS,
        // and two more amounts.
        par_zurnal = "insert into p_zurnal" + rok + " Values ('";

        par_zurnal += SqlText((string)tmstpov) + "','";

        par_zurnal += (string)Util.ZistiServerDatum() + "','" + (string)Util.ZistiServerTime() + "','";
        par_zurnal += SqlText((string)kod) + "',";
        par_zurnal += Core.AllTrim(RT.Str(rodcis, 7)) + ",'";
        par_zurnal += SqlText((string)cinnost) + "','" + SqlText((string)skupina) + "'";
        // Before 2020, OBJEkt is cut to its first 30 characters.
        if (RT.Val(G.G_ROK) >= 2020)
        {
            par_zurnal += ",'" + SqlText((string)OBJEkt) + "',";
        }
        else
        {
            par_zurnal += ",'" + SqlText(Core.Left((string)OBJEkt, 30)) + "',";
        }

        if (__Usual.__InexactEquals(cinnost, "Š") && __Usual.__InexactEquals(skupina, "Š"))
        {
            // Str(…,15,2) pads to width 15 with two decimals, and AllTrim strips the padding. Any
            // comma becomes a dot, so 12.5 is written as 12.50.
            par_zurnal += RT.StrTran(Core.AllTrim(RT.Str(G.G_MAXSTART, 15, 2)), ",", ".");
        }
        else
        {
            par_zurnal += RT.StrTran(Core.AllTrim(RT.Str(saldo, 15, 2)), ",", ".");
        }
        // When KS is omitted, the first element of G_INDKS is used.
        if (KS == __Usual._NIL)
        {
            par_zurnal += ",'" + (string)G.G_INDKS[0] + "'";
        }
        else
        {
            par_zurnal += ",'" + SqlText((string)KS) + "'";
        }
        // Without saldo_pov both trailing amounts are 0. Otherwise they are saldo_pov and saldo
        // minus saldo_pov; saldo 100 and saldo_pov 30 give 30.00,70.00.
        if (saldo_pov == __Usual._NIL)
        {
            par_zurnal += ",0,0";
        }
        else
        {
            par_zurnal += "," + RT.StrTran(Core.AllTrim(RT.Str(saldo_pov, 15, 2)), ",", ".");
            par_zurnal += "," + RT.StrTran(Core.AllTrim(RT.Str(saldo - saldo_pov, 15, 2)), ",", ".");
        }
        par_zurnal += ")";
        if (!(bool)StmtExec(par_zurnal))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    [ClipperCallingConvention(new string[] { "lks" })]
    public virtual __Usual ZistiIdentUdaje(params __Usual[] args)
    {
        // With no rodcis on the current browser record, the method returns true and leaves every
        // global unchanged.
        if (__Usual.__InexactEquals(BrowserServerField("rodcis"), __Usual._NIL))
        {
            return true;
        }
        G.G_RODCIS = (int)BrowserServerField("rodcis");
        // The surname is trimmed and limited to 100 characters.
        G.G_PRIEZV = RT.SubStr(Core.AllTrim((string)BrowserServerField("priezvisko")), 1, 100);
        G.G_PRAV = (string)BrowserServerField("prav");
        G.G_ULICA = Core.AllTrim((string)BrowserServerField("ulica"));
        G.G_ID_MCASTI = (int)BrowserServerField("id_mcasti");

        G.G_KSYMBOL = (string)G.G_INDKS[0];
        return true;
    }

    [ClipperCallingConvention(new string[] { "SQL_STRING" })]
    public virtual __Usual ZistiOrder(params __Usual[] args)
    {
        __Usual SQL_STRING = ClipperArg(args, 0);
        string cOrder = "";
        uint pPoz;

        // At is 1-based and searches the upper-cased text. Adding 9 skips "ORDER BY" and one
        // following character. For "...t ORDER BY a" with ORDER at 27, reading starts at 36,
        // giving "a". With no ORDER BY, an empty string is returned.
        pPoz = Core.At("ORDER BY", Core.Upper((string)SQL_STRING));
        if (pPoz != 0)
        {
            cOrder = RT.SubStr(SQL_STRING, pPoz + 9);
        }
        return cOrder;
    }

    [ClipperCallingConvention(new string[] { "SQL_STRING" })]
    public virtual __Usual ZistiWhere(params __Usual[] args)
    {
        __Usual SQL_STRING = ClipperArg(args, 0);
        string cWhere = "";
        uint pPoz, pPozOr;

        pPoz = Core.At("WHERE", Core.Upper((string)SQL_STRING));
        if (pPoz != 0)
        {
            pPozOr = Core.At("ORDER BY", Core.Upper((string)SQL_STRING));
            // Example: for "SELECT * FROM t WHERE a=1 ORDER BY a", pPoz is 17 and pPozOr is 27.
            // The length is 27-17-1=9, which gives "WHERE a=1", and dropping the first five
            // characters leaves " a=1". If ORDER BY starts before or right at pPoz+1, the checked
            // unsigned subtraction throws OverflowException.
            if (pPozOr != 0)
            {
                cWhere = RT.SubStr(SQL_STRING, pPoz, checked(pPozOr - pPoz - 1));
                cWhere = RT.SubStr(cWhere, 6);
            }
            else
            {
                // Without ORDER BY, reading starts six characters after WHERE, which skips the
                // keyword and one character.
                cWhere = RT.SubStr(SQL_STRING, pPoz + 6);
            }
        }
        return cWhere;
    }

    private static __Usual ClipperArg(__Usual[] args, int index)
    {
        // Returns NIL for any argument the caller left out, so methods can be called with fewer
        // arguments than named.
        return args != null && args.Length > index ? args[index] : __Usual._NIL;
    }

    private static __Usual BrowserServerField(string name)
    {
        // Reads the "server" instance variable of the global browser window, then the named field
        // from that server.
        return RT.IVarGet(__Usual.ToObject(RT.IVarGet(G.oEvidOknoBr, "server")), name);
    }

    private static string SqlText(string value)
    {
        // Doubles single quotes so a quote inside the value does not end the surrounding SQL
        // string literal. A null value is returned unchanged.
        return value == null ? value : value.Replace("'", "''");
    }
}
