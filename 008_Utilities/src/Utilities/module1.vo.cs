/*
 * Rebuilds the uhrady and zvysok columns of the dovpredpis, nedopl, penale or penale1, and pokuty
 * tables from rows of the table named by G_DBUHRADY, as part of the ShellOkno partial class. Each
 * Aktualizuj method first returns NIL when the read-only flags forbid writes. It then builds one
 * shared WHERE fragment from G_KSPodmienka, either a single rodcis or the EvidStmt subquery, and a
 * year condition. Three UPDATEs run in fixed order through StmtExec: reset uhrady to 0, fill
 * uhrady from a view or a correlated sum, then recompute zvysok. A failed statement calls Rollback
 * and returns at once; Commit runs only after all three succeed.
 */
using XSharp;
using static Global.Functions;
using CoreFunctions = XSharp.Core.Functions;
using RuntimeFunctions = XSharp.RT.Functions;

public partial class ShellOkno : VO.ShellWindow
{
    /// <summary>
    /// Recalculates dovpredpis rows, taking druh '3' rows of G_DBUHRADY as the source when the view
    /// path is off. Under the Clipper convention an argument the caller leaves out is read as NIL.
    /// It returns NIL on success and false after a failed statement.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis" })]
    public virtual __Usual AktualizujDovpredpis(params __Usual[] x)
    {
        // A null or empty x gives NIL here, which makes the method recalculate every rodcis
        // returned by EvidStmt rather than a single one.
        __Usual p_rodcis = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

        string SQLString = "";
        string cWhk = "";
        bool isError;

        // Writes are skipped when G_IbaCitanie or G_Trigger is set, unless GParovaniePreIbaCitanie
        // is also set. With G_IbaCitanie true and GParovaniePreIbaCitanie false, the method
        // returns NIL having run no SQL and called neither Commit nor Rollback.
        if (G_IbaCitanie || G_Trigger)
        {
            if (!GParovaniePreIbaCitanie)
            {
                return __Usual._NIL;
            }
        }
        Utilities.Functions.MONITOR("*********************AktualizujDovpredpis(p_rodcis)", p_rodcis);
        cWhk = G_KSPodmienka;

        // Str pads a number to a fixed width and AllTrim strips the padding. So p_rodcis 12345
        // adds " and rodcis=12345", and cWhk ends up as G_KSPodmienka + " and rodcis=12345" + "
        // and " + G_RokPodmienka.
        if (!p_rodcis.IsNil)
        {
            cWhk += " and rodcis=" + CoreFunctions.AllTrim(RuntimeFunctions.Str(p_rodcis));
        }
        else
        {
            // EvidStmt is inserted as subquery text, so it has to be a SELECT of one column
            // comparable with rodcis.
            cWhk += " and rodcis IN  (" + EvidStmt + ")";
        }
        cWhk += " and " + G_RokPodmienka;

        // The reset runs first because the next statement only touches rows that have matching
        // source rows. Other rows must already hold uhrady 0 and zvysok equal to dovpredpis rather
        // than old values. cWhk already contains G_RokPodmienka, so the year condition is ANDed
        // twice here.
        SQLString =
          "update dovpredpis set uhrady=0,zvysok=dovpredpis where " + G_RokPodmienka + " and " + cWhk;

        // StmtExec's result is cast to bool, and false means the statement failed. Rollback is
        // called before returning false, so the reset is never followed by Commit.
        isError = !(bool)StmtExec(SQLString);
        if (isError)
        {
            Rollback();
            return false;
        }

        // G_SumyCezVIEW picks precomputed sums per rodcis and rodcis1 from
        // ViewDovpredpSumaUhradZaRodcis1 over summing G_DBUHRADY directly. Both paths update only
        // rows whose rodcis and rodcis1 pair appears in the source, so other rows keep the zeroed
        // values from the reset.
        if (G_SumyCezVIEW)
        {
            SQLString =
            "update dovpredpis set uhrady=(select suma from ViewDovpredpSumaUhradZaRodcis1 where rodcis = dovpredpis.rodcis and rodcis1=dovpredpis.rodcis1) ";
            SQLString +=
            " where rodcis in (select rodcis from ViewDovpredpSumaUhradZaRodcis1 where rodcis = dovpredpis.rodcis and rodcis1=dovpredpis.rodcis1) ";

            SQLString += " and " + cWhk + " and " + G_RokPodmienka;
            isError = !(bool)StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }
        else
        {
            // The SUM subquery and the IN subquery apply the same filters: druh '3', the KS test,
            // G_Okruh, and matching rodcis and rodcis1. A row is updated only when the sum has at
            // least one input row, so SUM never writes NULL into uhrady. A change to one filter
            // must be repeated in the other.
            SQLString =
              "update dovpredpis set uhrady=";
            SQLString +=
              " (select sum(suma) from " + G_DBUHRADY + " where druh='3'";

            // Val turns G_ROK into a number. For 2013 or later with G_DANZNEHN set, any row whose
            // trimmed kspopl is in G_KSUHRADYDZN2013 counts, whatever the row's own KS is. For
            // 2012, or with G_DANZNEHN false, only kspopl equal to the trimmed KS counts.
            // G_KSUHRADYDZN2013 must supply the full operand of IN, parentheses included.
            if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
            {
                SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
            }
            else
            {
                SQLString += " and rtrim(kspopl)= rtrim(dovpredpis.KS)";
            }
            // G_Okruh is appended as raw SQL after "and", so it must be a complete boolean
            // condition.
            SQLString += (string)(" and " + G_Okruh);

            SQLString += " and rodcis = dovpredpis.rodcis and rodcis1=dovpredpis.rodcis1";

            SQLString += ") where rodcis in";

            SQLString +=
             " (select rodcis from " + G_DBUHRADY + " where druh='3'";

            if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
            {
                SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
            }
            else
            {
                SQLString += " and rtrim(kspopl)= rtrim(dovpredpis.KS)";
            }
            SQLString += (string)(" and " + G_Okruh);

            SQLString += " and rodcis = dovpredpis.rodcis and rodcis1=dovpredpis.rodcis1";

            SQLString += " ) and " + cWhk;
            isError = !(bool)StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }

        // This runs last because it reads the uhrady just written. With dovpredpis 100, preplatok
        // 10 and uhrady 30, zvysok becomes 60.
        SQLString =
          "update dovpredpis set zvysok=dovpredpis-preplatok-uhrady where " + cWhk;
        isError = !(bool)StmtExec(SQLString);
        if (isError)
        {
            Rollback();
            return false;
        }

        // Commit is reached only when the reset, the sum and the zvysok statements all returned
        // true.
        Commit();

        return __Usual._NIL;
    }

    /// <summary>
    /// Runs the same three-step recalculation for nedopl, using druh '9' rows and an optional
    /// pDatumDo cutoff. The year filter here is G_RokPodmienkaNedopl instead of G_RokPodmienka.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis", "pDatumDo" })]
    public virtual __Usual AktualizujNedoplatok(params __Usual[] x)
    {
        __Usual p_rodcis = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;
        __Usual pDatumDo = x != null && x.Length >= 2 ? x[1] : __Usual._NIL;

        string SQLString = "";
        string cWhk = "";
        bool isError;

        // Only G_IbaCitanie is tested at this point; G_Trigger is handled further down.
        if (G_IbaCitanie)
        {
            if (!GParovaniePreIbaCitanie)
            {
                return __Usual._NIL;
            }
        }

        cWhk = G_KSPodmienka;

        if (!p_rodcis.IsNil)
        {
            cWhk += " and rodcis=" + CoreFunctions.AllTrim(RuntimeFunctions.Str(p_rodcis));
        }
        else
        {
            cWhk += " and rodcis IN  (" + EvidStmt + ")";
        }
        cWhk += " and " + G_RokPodmienkaNedopl;
        Utilities.Functions.MONITOR("**************AktualizujNedoplatok(p_rodcis)", p_rodcis);

        // With G_Trigger set, the whole recalculation, Commit included, is skipped and NIL is
        // returned.
        if (!G_Trigger)
        {
            SQLString =
              "update nedopl set uhrady=0,zvysok=nedopl where " + cWhk;
            isError = !(bool)StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }

            // The view path does not apply pDatumDo; only the direct G_DBUHRADY path has the date
            // cutoff.
            if (G_SumyCezVIEW)
            {
                SQLString =
                "update nedopl set uhrady=(select suma from ViewNedoplSumaUhradZaRodcis1 where rodcis = nedopl.rodcis and rodcis1=nedopl.rodcis1) ";

                SQLString += " where rodcis in (select rodcis from ViewNedoplSumaUhradZaRodcis1 where rodcis = nedopl.rodcis and rodcis1=nedopl.rodcis1)  ";

                SQLString += " and " + cWhk;
                isError = !(bool)StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }
            else
            {
                SQLString =
                  "update nedopl set uhrady=";
                SQLString +=
                  " (select sum(suma) from " + G_DBUHRADY + " where druh='9'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(nedopl.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                // datprev is converted with SQL Server style 103, day/month/year, and compared
                // with pDatumDo, so AsString(pDatumDo) must give text in that form. Rows dated
                // after it are left out of the sum. Single quotes are doubled so the value stays
                // one SQL literal.
                if (!pDatumDo.IsNil)
                {
                    SQLString += " and convert(datetime,datprev,103)<=convert(datetime,'" + RuntimeFunctions.AsString(pDatumDo).Replace("'", "''") + "',103)";
                }

                SQLString += " and rodcis = nedopl.rodcis and rodcis1=nedopl.rodcis1";

                SQLString += ") where rodcis in";

                SQLString +=
                  " (select rodcis from " + G_DBUHRADY + " where druh='9'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(nedopl.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                // The same cutoff is repeated in the IN subquery. A row whose only matching rows
                // fall after pDatumDo is therefore not updated and keeps uhrady 0.
                if (!pDatumDo.IsNil)
                {
                    SQLString += " and convert(datetime,datprev,103)<=convert(datetime,'" + RuntimeFunctions.AsString(pDatumDo).Replace("'", "''") + "',103)";
                }

                SQLString += " and rodcis = nedopl.rodcis and rodcis1=nedopl.rodcis1";

                SQLString += " ) and " + cWhk;
                isError = !(bool)StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }

            SQLString =
              "update nedopl set zvysok=nedopl-preplatok-uhrady where " + cWhk;
            isError = !(bool)StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }

            Commit();
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Recalculates penale1 when GPenale1 is set, otherwise penale, using druh '7' rows. Here
    /// zvysok is sumapen minus uhrady, with no preplatok term. Success returns this. A failed reset
    /// returns NIL and a later failure returns false, each after Rollback.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis" })]
    public virtual __Usual AktualizujPenale(params __Usual[] x)
    {
        __Usual p_rodcis = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

        string SQLString = "";
        string cWhk = "";
        bool isError;

        // Same guard as AktualizujDovpredpis: G_IbaCitanie or G_Trigger blocks writes unless
        // GParovaniePreIbaCitanie is set.
        if (G_IbaCitanie || G_Trigger)
        {
            if (!GParovaniePreIbaCitanie)
            {
                return __Usual._NIL;
            }
        }

        if (GPenale1)
        {
            Utilities.Functions.MONITOR("*********************AktualizujPenale1(p_rodcis)", p_rodcis);
            cWhk = G_KSPodmienka;

            if (!p_rodcis.IsNil)
            {
                cWhk += " and rodcis=" + CoreFunctions.AllTrim(RuntimeFunctions.Str(p_rodcis));
            }
            else
            {
                cWhk += " and rodcis IN  (" + EvidStmt + ")";
            }
            cWhk += " and " + G_RokPodmienka;

            SQLString =
              "update penale1 set uhrady=0,zvysok=sumapen where " + cWhk;

            // The reset goes through a late-bound Send to StmtExec on oShellOkno, while the later
            // statements call this.StmtExec directly.
            isError = !(bool)RuntimeFunctions.Send(oShellOkno, "StmtExec", SQLString);
            if (isError)
            {
                Rollback();
                return __Usual._NIL;
            }

            // As in the other methods, rows absent from ViewPenale1SumaUhradZaRodcis1 keep the
            // uhrady 0 written by the reset.
            if (G_SumyCezVIEW)
            {
                SQLString =
                "update penale1 set uhrady=(select suma from ViewPenale1SumaUhradZaRodcis1 where rodcis = penale1.rodcis and rodcis1=penale1.rodcis1) ";

                SQLString += " where rodcis in (select rodcis from ViewPenale1SumaUhradZaRodcis1 where rodcis = penale1.rodcis and rodcis1=penale1.rodcis1) ";
                SQLString += " and " + cWhk;
                isError = !(bool)this.StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }
            else
            {
                SQLString =
                  "update penale1 set uhrady=";
                SQLString +=
                  " (select sum(suma) from " + G_DBUHRADY + " where druh='7'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(penale1.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                SQLString += " and rodcis = penale1.rodcis and rodcis1=penale1.rodcis1";

                SQLString += ") where rodcis in";

                SQLString +=
                  " (select rodcis from " + G_DBUHRADY + " where druh='7'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(penale1.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                SQLString += " and rodcis = penale1.rodcis and rodcis1=penale1.rodcis1";

                SQLString += " ) and " + cWhk;
                isError = !(bool)this.StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }

            // Example: sumapen 50 and uhrady 20 give zvysok 30.
            SQLString =
              "update penale1 set zvysok=sumapen-uhrady where " + cWhk;
            isError = !(bool)this.StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }
        else
        {
            // This branch runs the same statements as the penale1 branch, differing only in the
            // table and view names.
            Utilities.Functions.MONITOR("****************AktualizujPenale(p_rodcis)", p_rodcis);

            cWhk = G_KSPodmienka;

            if (!p_rodcis.IsNil)
            {
                cWhk += " and rodcis=" + CoreFunctions.AllTrim(RuntimeFunctions.Str(p_rodcis));
            }
            else
            {
                cWhk += " and rodcis IN  (" + EvidStmt + ")";
            }
            cWhk += " and " + G_RokPodmienka;

            SQLString =
              "update penale set uhrady=0,zvysok=sumapen where " + cWhk;

            isError = !(bool)RuntimeFunctions.Send(oShellOkno, "StmtExec", SQLString);
            if (isError)
            {
                Rollback();
                return __Usual._NIL;
            }

            if (G_SumyCezVIEW)
            {
                SQLString =
                "update penale set uhrady=(select suma from ViewPenaleSumaUhradZaRodcis1 where rodcis = penale.rodcis and rodcis1=penale.rodcis1) ";
                SQLString += " where rodcis in (select rodcis from ViewPenaleSumaUhradZaRodcis1 where rodcis = penale.rodcis and rodcis1=penale.rodcis1) ";
                SQLString += " and " + cWhk;
                isError = !(bool)this.StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }
            else
            {
                SQLString =
                  "update penale set uhrady=";
                SQLString +=
                  " (select sum(suma) from " + G_DBUHRADY + " where druh='7'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(penale.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                SQLString += " and rodcis = penale.rodcis and rodcis1=penale.rodcis1";

                SQLString += ") where rodcis in";

                SQLString +=
                  " (select rodcis from " + G_DBUHRADY + " where druh='7'";

                if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
                {
                    SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                }
                else
                {
                    SQLString += " and rtrim(kspopl)= rtrim(penale.KS)";
                }
                SQLString += (string)(" and " + G_Okruh);

                SQLString += " and rodcis = penale.rodcis and rodcis1=penale.rodcis1";

                SQLString += " ) and " + cWhk;
                isError = !(bool)this.StmtExec(SQLString);
                if (isError)
                {
                    Rollback();
                    return false;
                }
            }

            SQLString =
              "update penale set zvysok=sumapen-uhrady where " + cWhk;
            isError = !(bool)this.StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }

        // Both branches share this Commit, so it runs once after whichever table was updated.
        Commit();
        return this;
    }

    /// <summary>
    /// Recalculates pokuty from druh '8' rows, with zvysok set to pokuta minus uhrady. Return
    /// values follow the same pattern as AktualizujPenale.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis" })]
    public virtual __Usual AktualizujPokutu(params __Usual[] x)
    {
        __Usual p_rodcis = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

        string SQLString = "";
        string cWhk = "";
        bool isError;

        if (G_IbaCitanie || G_Trigger)
        {
            if (!GParovaniePreIbaCitanie)
            {
                return __Usual._NIL;
            }
        }

        Utilities.Functions.MONITOR("*****************AktualizujPokutu(p_rodcis)", p_rodcis);

        cWhk = G_KSPodmienka;

        if (!p_rodcis.IsNil)
        {
            cWhk += " and rodcis=" + CoreFunctions.AllTrim(RuntimeFunctions.Str(p_rodcis));
        }
        else
        {
            cWhk += " and rodcis IN  (" + EvidStmt + ")";
        }
        cWhk += " and " + G_RokPodmienka;

        SQLString =
          "update pokuty set uhrady=0,zvysok=pokuta where " + cWhk;

        isError = !(bool)RuntimeFunctions.Send(oShellOkno, "StmtExec", SQLString);
        if (isError)
        {
            Rollback();
            return __Usual._NIL;
        }

        if (G_SumyCezVIEW)
        {
            // The view path wraps suma in isnull(...,0), so a view row whose suma is NULL still
            // writes 0 into uhrady.
            SQLString =
            "update pokuty set uhrady=(select isnull(suma,0) from ViewPokutySumaUhradZaRodcis1 where rodcis = pokuty.rodcis and rodcis1 = pokuty.rodcis1) ";
            SQLString += " where rodcis in (select rodcis from ViewPokutySumaUhradZaRodcis1 where rodcis = pokuty.rodcis and rodcis1 = pokuty.rodcis1 )";
            SQLString += " and " + cWhk;
            isError = !(bool)this.StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }
        else
        {
            SQLString =
              "update pokuty set uhrady=";
            SQLString +=
              " (select sum(suma) from " + G_DBUHRADY + " where druh='8'";

            // For 2013 or later with G_DANZNEHN set, a row must pass the list test and its kspopl,
            // as a number, must also equal the row's id_mcasti. So kspopl '5' counts only for
            // id_mcasti 5.
            if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
            {
                SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                SQLString += " and convert(int,kspopl)=pokuty.id_mcasti";
            }
            else
            {
                SQLString += " and rtrim(kspopl)= rtrim(pokuty.KS)";
            }
            SQLString += (string)(" and " + G_Okruh);

            SQLString += " and rodcis = pokuty.rodcis and rodcis1=pokuty.rodcis1";

            SQLString += ") where rodcis in";

            SQLString +=
              " (select rodcis from " + G_DBUHRADY + " where druh='8'";

            if (RuntimeFunctions.Val(G_ROK) >= 2013 && G_DANZNEHN)
            {
                SQLString += " and rtrim(kspopl) in " + G_KSUHRADYDZN2013;
                SQLString += " and convert(int,kspopl)=pokuty.id_mcasti";
            }
            else
            {
                SQLString += " and rtrim(kspopl)= rtrim(pokuty.KS)";
            }
            SQLString += (string)(" and " + G_Okruh);

            SQLString += " and rodcis = pokuty.rodcis and rodcis1=pokuty.rodcis1";

            SQLString += " ) and " + cWhk;
            isError = !(bool)this.StmtExec(SQLString);
            if (isError)
            {
                Rollback();
                return false;
            }
        }

        // Example: pokuta 200 and uhrady 150 give zvysok 50.
        SQLString =
          "update pokuty set zvysok=pokuta-uhrady where " + cWhk;
        isError = !(bool)this.StmtExec(SQLString);
        if (isError)
        {
            Rollback();
            return false;
        }

        Commit();
        return this;
    }

    /// <summary>
    /// Runs no SQL of its own; it decides whether to stop or which of two routines gets p_rodcis.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "p_rodcis" })]
    public virtual __Usual AktualizujPoplatok(params __Usual[] x)
    {
        __Usual p_rodcis = x != null && x.Length >= 1 ? x[0] : __Usual._NIL;

        // Only element 0 of G_FORMAT is used. It is compared after Lower, so "Vjazd" and "VJAZD"
        // both match "vjazd".
        __Usual sysformat1 = G_FORMAT[0];
        // Unlike the other methods, only G_IbaCitanie is checked here and G_Trigger is not.
        if (G_IbaCitanie)
        {
            if (!GParovaniePreIbaCitanie)
            {
                return __Usual._NIL;
            }
        }

        // When the first G_FORMAT_BEZ_ROK entry is "REGISTER" in any letter case, no recalculation
        // runs and NIL is returned.
        if (CoreFunctions.Upper((string)G_FORMAT_BEZ_ROK[0]) == "REGISTER")
        {
            return __Usual._NIL;
        }

        // Both tests must hold: the lower-cased format equals "vjazd", and G_VERSION matches this
        // literal exactly, since C# string == is case-sensitive. Every other case falls through to
        // AktualizujPoplatokBezPokuty.
        if (CoreFunctions.Lower((string)sysformat1) == "vjazd" && G_VERSION == "Staré Mesto")
        {
            AktualizujPoplatokVjazd(p_rodcis);
            return __Usual._NIL;
        }

        AktualizujPoplatokBezPokuty(p_rodcis);

        return __Usual._NIL;
    }
}
