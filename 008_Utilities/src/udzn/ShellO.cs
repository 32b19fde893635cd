/*
 * Window-level maintenance for the evidpopl grid: NastavPoznamku rebuilds the pozn column from the
 * poznamka table, ReOpenEvidOkno refreshes faktadresa and requeries evidpopl into the shared
 * dbevidpopl cursor, then repositions and redraws the browser. PostInit starts a timer whose Timer
 * handler sends a trivial query over both shared connections. QueryClose asks for confirmation,
 * flushes G_TEST_BUF to disk and writes a journal row unless codes are read-only. Queries are
 * built by concatenating global filter strings, so both NastavPoznamku and ReOpenEvidOkno depend
 * on FEvidPodm, G_RokPodmienka and G_KSPodmienka being set beforehand, and each statement is
 * committed or rolled back on its own.
 */
using System;
using XSharp;
using VO;

public partial class ShellOkno : VO.ShellWindow
{
    public virtual __Usual NastavPoznamku(params __Usual[] x)
    {
        string cSql;
        // First every row in the filter gets an empty pozn and the current year in a_rok; for this
        // G_VERSION value a_rok also gets the trimmed first G_INDKS entry appended, so year 2024
        // with entry "7" becomes "20247".
        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto"))
        {
            cSql = "update evidpopl set pozn='',a_rok='" + Global.Functions.G_ROK + XSharp.Core.Functions.AllTrim((string)Global.Functions.G_INDKS[0]) + "' where " + Global.Functions.FEvidPodm;
        }
        else
        {
            cSql = "update evidpopl set pozn='',a_rok='" + Global.Functions.G_ROK + "' where " + Global.Functions.FEvidPodm;
        }
        // A failed clear is rolled back and reported, but the method still goes on to the fill
        // steps below.
        if (!(bool)StmtExec(cSql))
        {
            Rollback();
            Utilities.Functions.OZT("Varovanie", "Chyba pri aktualizácii poznámky v EvidPopl");
        }
        else
        {
            Commit();
        }
        // The order of the two updates matters: ks '12' overwrites pozn, then ks '13' is appended
        // after a space, so a row that has only a '13' note ends up with a leading space on the
        // empty pozn left by the clear.
        if (Global.Functions.G_KSHlavnySubor)
        {
            cSql = "update evidpopl set pozn=(select rtrim(pozn) from poznamka where " + Global.Functions.G_RokPodmienka + " and rodcis=evidpopl.rodcis and ks='12')";
            cSql = cSql + " where rodcis IN ( select rodcis from poznamka where " + Global.Functions.G_RokPodmienka + " and ks='12') ";
            cSql = cSql + " and " + Global.Functions.FEvidPodm;
            if (!(bool)StmtExec(cSql))
            {
                Rollback();
            }
            else
            {
                Commit();
            }

            cSql = "update evidpopl set pozn=rtrim(pozn)+' '+(select rtrim(pozn) from poznamka where " + Global.Functions.G_RokPodmienka + " and rodcis=evidpopl.rodcis and ks='13')";
            cSql = cSql + " where rodcis IN ( select rodcis from poznamka where " + Global.Functions.G_RokPodmienka + " and ks='13') ";
            cSql = cSql + " and " + Global.Functions.FEvidPodm;
            if (!(bool)StmtExec(cSql))
            {
                Rollback();
            }
            else
            {
                Commit();
            }
        }
        else
        {
            // Otherwise one pass copies the note matching G_KSPodmienka; the IN clause limits the
            // update to rows that have such a note, so the others keep the empty pozn.
            cSql = "update evidpopl set pozn=(select rtrim(pozn) from poznamka where " + Global.Functions.G_RokPodmienka + " and rodcis=evidpopl.rodcis and " + Global.Functions.G_KSPodmienka + ")";
            cSql = cSql + " where rodcis IN ( select rodcis from poznamka where " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + ") ";
            cSql = cSql + " and " + Global.Functions.FEvidPodm;
            if (!(bool)StmtExec(cSql))
            {
                Rollback();
            }
            else
            {
                Commit();
            }
        }
        return this;
    }

    /// <summary>
    /// Each call runs "select 1" and closes it right away on oSpojenie and then on oSpojenie1, so
    /// both connections get used on every tick and nothing stays open.
    /// </summary>
    public override __Usual Timer(params __Usual[] x)
    {
        VO.SQLSelect oSelect;
        oSelect = new VO.SQLSelect("select 1", Global.Functions.oSpojenie);
        oSelect.Execute();
        oSelect.Close();
        oSelect = new VO.SQLSelect("select 1", Global.Functions.oSpojenie1);
        oSelect.Execute();
        oSelect.Close();
        return __Usual._NIL;
    }

    public override __Usual PostInit(params __Usual[] x)
    {
        Origin = new VO.Point(1, 1);
        // Starts the periodic calls to Timer above with an interval of 300.
        RegisterTimer(300, false);
        return this;
    }

    public override __Usual QueryClose(params __Usual[] x)
    {
        string cText = "";
        // When G_QueryClose is set the window closes without asking and without writing the test
        // buffer or the journal row.
        if (!Global.Functions.G_QueryClose)
        {
            if ((bool)Utilities.Functions.OznamOtazka("Ukončenie programu", "Chceš naozaj ukončiť program?"))
            {
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_TEST_BUF))
                {
                    XSharp.Core.Functions.MemoWrit(Global.Functions.G_TEMP_TXT + "\\testbuf.wri", Global.Functions.G_TEST_BUF);
                    Global.Functions.G_TEST_BUF = "";
                }
                Global.Functions.SQL_KOD = "";
                if (!Global.Functions.G_IbaCitanie_kody)
                {
                    // Takes G_VERSION from the first occurrence of G_ROK onward, trimmed and cut
                    // to 16 characters, for the journal text after the 10-character machine name.
                    cText = XSharp.Core.Functions.Left(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(Global.Functions.G_VERSION, XSharp.Core.Functions.At(Global.Functions.G_ROK, Global.Functions.G_VERSION))), 16);
                    P_Zurnal(
                        Utilities.Functions.ZistiTimeStamp(),
                        Global.Functions.CCODE,
                        XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_9),
                        "K",
                        "K",
                        XSharp.Core.Functions.Left(XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.NetName()), 10) + " " + cText,
                        Global.Functions.G_MAXSTART
                        );
                    Commit();
                }
                // Returning true lets the window close; false, on a "no" answer, keeps it open.
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    public virtual __Usual ReOpenEvidOkno(params __Usual[] x)
    {
        // Optional arguments in order: the rodcis to land on, its surname for a surname search,
        // and a replacement SQL filter.
        int nArgs = x == null ? 0 : x.Length;
        __Usual pRodcis = nArgs < 1 ? __Usual._NIL : x[0];
        __Usual pPriezv = nArgs < 2 ? __Usual._NIL : x[1];
        __Usual pFilter = nArgs < 3 ? __Usual._NIL : x[2];
        string cUpdate = "";
        string cSql = "";
        string cSqlRodcis = "";
        uint n, n1;
        VO.SQLSelect oSelect;

        // Record number, rodcis and SQL of the current cursor are read before anything is
        // requeried, so the old position can be restored later.
        __Usual uRodcis = XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "RECNO");
        __Usual u = XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "rodcis");
        __Usual cWhere = XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "SQLString");
        // In the browse view, unless G_IbaJeden is on, only the browser settings and the status
        // line are refreshed, with no requery.
        if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOknoBr, "CurrentView"), ControlSymbols._browseview) && !Global.Functions.G_IbaJeden)
        {
            XSharp.RT.Functions.Send(Global.Functions.oEvidOknoBr, "NastavPrav");
            XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "StavRiadok");
        }
        else
        {
            cSql = (string)XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "SQLString");
            if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
            {
                if ((Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2) || __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ROZVOJ"))
                {
                    Utilities.Functions.AssignPomIndForRodcis(!pRodcis.IsNil ? pRodcis : u);
                }
            }
            if (Global.Functions.G_IbaJeden)
            {
                if (XSharp.RT.Functions.__StringEquals(Global.Functions.PAR_INDEX, "priezv"))
                {
                    // In G_IbaJeden mode the query is limited to G_Pocet_IbaJeden rows starting at
                    // the current key; the surname is padded with spaces to 100 characters, so
                    // "Novak" gets 95 spaces, and the checked cast throws if the surname is longer
                    // than 100.
                    n = XSharp.Core.Functions.At("and priezvisko>=", (string)cWhere);
                    if (n != 0)
                    {
                        cWhere = XSharp.RT.Functions.SubStr(cSql, 1, n + 16) + EscapeSqlText(Global.Functions.G_PRIEZV) + XSharp.Core.Functions.Space(checked((uint)(100 - (int)XSharp.RT.Functions.Len(Global.Functions.G_PRIEZV)))) + XSharp.RT.Functions.SubStr(cSql, n + 77);
                    }
                    else
                    {
                        // na zaciatok vloz select TOP
                        cWhere = XSharp.RT.Functions.StrTran(cSql, "select", "select TOP " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_Pocet_IbaJeden)));
                        cWhere = XSharp.RT.Functions.StrTran(cWhere, "ORDER", " and priezvisko>='" + EscapeSqlText(Global.Functions.G_PRIEZV) + XSharp.Core.Functions.Space(checked((uint)(100 - (int)XSharp.RT.Functions.Len(Global.Functions.G_PRIEZV)))) + "' ORDER");
                    }
                }
                else
                {
                    // With the rodcis key the start value goes in as Str width 6, so 42 becomes "
                    // 42", and the text from the character before "order" is kept after it.
                    n = XSharp.Core.Functions.At("and rodcis>=", (string)cWhere);
                    n1 = XSharp.Core.Functions.At("order", XSharp.Core.Functions.Lower((string)cWhere));
                    if (n != 0)
                    {
                        cWhere = XSharp.RT.Functions.SubStr(cSql, 1, n + 11) + XSharp.RT.Functions.Str(Global.Functions.G_RODCIS, 6) + XSharp.RT.Functions.SubStr(cSql, n1 - 1);
                    }
                    else
                    {
                        // na zaciatok vloz select TOP
                        cWhere = XSharp.RT.Functions.StrTran(cSql, "select", "select TOP " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_Pocet_IbaJeden)));
                        cWhere = XSharp.RT.Functions.StrTran(cWhere, "ORDER", " and rodcis>=" + XSharp.RT.Functions.Str(Global.Functions.G_RODCIS, 6) + " ORDER");
                    }
                }
            }
            if (Global.Functions.G_POZNAMKA)
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "NastavPoznamku");
            }

            // The clearing update is not committed here: it is committed or rolled back together
            // with the fill update that follows.
            cUpdate = "update evidpopl set faktadresa='' where " + Global.Functions.FEvidPodm;
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cUpdate))
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                Utilities.Functions.OZT("Varovanie", "Chyba pri aktualizácii fakt. adresy v EvidPopl");
            }

            cUpdate = "update evidpopl set faktadresa=(select rtrim(meno)+','+rtrim(ulica)+','+psc+' '+mesto from fakt_adresa where rodcis=evidpopl.rodcis and " + Global.Functions.G_KSPodmienka + ")";
            cUpdate = cUpdate + " where rodcis IN ( select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienka + ") ";
            cUpdate = cUpdate + " and " + Global.Functions.FEvidPodm;
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", cUpdate))
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            }
            else
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            }

            // A non-empty pFilter replaces the SQL, but in G_IbaJeden mode the query comes from
            // cWhere, so the filter has no effect there.
            if (!XSharp.RT.Functions.Empty(pFilter))
            {
                cSql = (string)pFilter;
            }

            object oNovaEvid = __Usual.ToObject(Utilities.Functions.SQLSel(!Global.Functions.G_IbaJeden ? (__Usual)cSql : cWhere));

            // On a failed query a warning is shown and dbevidpopl keeps the old cursor.
            if (oNovaEvid == null)
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "WarningMessage", Global.Functions.EvidFilter, "Pravdepodobne chybne nastavený filter");
                return __Usual._NIL;
            }
            Global.Functions.dbevidpopl = oNovaEvid;
            // An empty result is detected through BOF and counted as 0 rows; in G_IbaJeden mode
            // the count is capped at G_Pocet_IbaJeden.
            if ((bool)XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "BOF"))
            {
                Global.Functions.EvidPocetViet = 0;
            }
            else
            {
                Global.Functions.EvidPocetViet = (int)XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "RecCount");
            }
            if (Global.Functions.G_IbaJeden)
            {
                if (Global.Functions.EvidPocetViet > Global.Functions.G_Pocet_IbaJeden)
                {
                    Global.Functions.EvidPocetViet = Global.Functions.G_Pocet_IbaJeden;
                }
            }

            if (!pRodcis.IsNil)
            {
                // The text before "order" is kept and " and rodcis=N" is added, which assumes cSql
                // already has a WHERE clause; an empty check result sends the cursor to the top,
                // otherwise it searches by the active index.
                n = XSharp.Core.Functions.At("order", XSharp.Core.Functions.Lower(cSql));
                if (n != 0)
                {
                    cSqlRodcis = XSharp.RT.Functions.SubStr(cSql, 1, n - 1);
                }
                else
                {
                    cSqlRodcis = cSql;
                }
                cSqlRodcis = cSqlRodcis + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(pRodcis));
                oSelect = (VO.SQLSelect)__Usual.ToObject(Utilities.Functions.SQLSel(cSqlRodcis));
                if ((bool)oSelect.EoF && (bool)oSelect.BoF)
                {
                    XSharp.RT.Functions.Send(Global.Functions.dbevidpopl, "gotop");
                }
                else
                {
                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.PAR_INDEX, "rodcis"))
                    {
                        XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "HladajRodcis", pRodcis);
                    }
                    else
                    {
                        XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "HladajPriezv", pRodcis, pPriezv);
                    }
                }
            }
            else if (!XSharp.RT.Functions.Empty(pFilter))
            {
                XSharp.RT.Functions.Send(Global.Functions.dbevidpopl, "GoTop");
            }
            else if (!Global.Functions.G_IbaJeden)
            {
                // With no target or filter the saved record number is reused; if the row order
                // changed and that record has another rodcis, the saved rodcis is searched
                // instead.
                XSharp.RT.Functions.Send(Global.Functions.dbevidpopl, "GoTo", uRodcis);
                if (!__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(Global.Functions.dbevidpopl, "rodcis"), u))
                {
                    XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "HladajRodcis", u);
                }
            }

            // The new cursor is handed to the browser before the browser settings, status line and
            // document info are refreshed, and focus then goes to the rodcis search field.
            XSharp.RT.Functions.Send(Global.Functions.oEvidOknoBr, "USE", Global.Functions.dbevidpopl);
            XSharp.RT.Functions.Send(Global.Functions.oEvidOknoBr, "NastavPrav");
            XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "StavRiadok");
            Utilities.Functions.InfoDokladyShow();
            Utilities.Functions.InfoDokladyListview(!pRodcis.IsNil ? pRodcis : u);
            XSharp.RT.Functions.Send(Global.Functions.oEvidOkno, "NastavFocus", "rodcishladaj");
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Doubles single quotes for a SQL text literal, so "O'Neil" becomes "O''Neil"; null is
    /// returned unchanged.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }
}
