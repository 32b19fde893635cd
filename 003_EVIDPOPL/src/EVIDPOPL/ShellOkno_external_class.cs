/*
 * Adds the remaining amounts held in several ledger tables into the per-person rows of the table
 * named by G_VYMERC, then sets each row's saldo from those totals. Every step builds one SQL
 * UPDATE string and passes it to EVIDPOPL.Functions.UpdateVymerc; the method stops and returns
 * false at the first update that fails. Four fixed blocks come first, chosen by codes in
 * G_PRISTUP. Each uses ks '02' and its own category number. A pass over the other G_PRISTUP
 * entries then adds dan from the table named in G_FORMAT. Per-ks passes follow for penale, nedopl,
 * dovpredpis, pokuta and urok, with Commit sent to the shell window and the progress window
 * updated between passes.
 */
using System;
using System.Linq;

// namespace EVIDPOPL: built in the global namespace, one class with the other ShellOkno_external_class pieces
// {
    public partial class ShellOkno_external_class : ShellOkno
    {
        /// <summary>
        /// Returns true only after every UPDATE, including the final saldo update, has succeeded. A
        /// false from UpdateVymerc ends the method at once, and none of the later statements run.
        /// The amounts are added with "col = col + ...", so running the method twice on the same
        /// G_VYMERC rows adds them twice.
        /// </summary>
        public virtual XSharp.__Usual AktCitajVymerAktualny2014(params XSharp.__Usual[] args)
        {
            string cSql;
            int i;
            // cFormat holds the trimmed table name from G_FORMAT for the current entry. cKs
            // remembers the last ks a per-ks pass has processed, so an equal ks next in line is
            // skipped.
            string cFormat, cKs;

            // A TestOznam is created over the shell window and shown. Each info call passes two
            // texts before a phase starts, and EndWindow is called only on the successful path at
            // the end.
            TestOznam oX = new TestOznam(Global.Functions.oShellOkno); oX.Show(); oX.info("Celkový výmer", "Daň");
            // AScan returns the 1-based position of the code in G_PRISTUP, or 0 when it is absent.
            // This block runs only when all three of STA, POZ and BYT are present; if any one is
            // missing, the whole block is skipped.
            if (XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "STA") > 0 && XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "POZ") > 0 && XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "BYT") != 0)
            {
                // The correlated subquery sums splzvysok from splatky for the row's own rodcis.
                // The outer IN list limits the update to rodcis that have matching splatky rows.
                // In SQL, SUM over no rows gives NULL and dan+NULL gives NULL, so without that
                // filter unmatched rows would lose their dan.
                cSql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
                cSql += " (select SUM(splzvysok) from splatky where rodcis=" + Global.Functions.G_VYMERC + ".rodcis" + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02'";
                // A splatky row counts when pov_rodcis is 1, or when pov_rodcis is above 4 and
                // sumabyty+sumastavby+sumapozemky is not zero. For example, pov_rodcis 5 with all
                // three sums at 0 is left out, while pov_rodcis 6 with sumabyty 40 is added.
                cSql += " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
                cSql += ")";
                // This filter tests rtrim(ks) directly, while the summed rows are chosen through
                // the G_KSPodmienkaIbaKS expression.
                cSql += " where rodcis in (select rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='02'";
                cSql += " and (pov_rodcis=1 or (pov_rodcis>4 and (sumabyty+sumastavby+sumapozemky)<>0))";
                cSql += ")";
                // When this update fails, none of the later updates run, including the later
                // blocks, the loops, the commits and the saldo step.
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // GPenale1 chooses between the penale1 table (true) and the penale table (false).
                // The same choice is made in the IN list so both parts read one table. Only rows
                // with ks1 2 are taken, and the IN list also requires zvysok<>0.
                cSql = " update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(zvysok) from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=2)";
                cSql += " where rodcis IN (select rodcis from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where " + Global.Functions.G_RokPodmienka + " and ks1=2 and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // nedopl uses G_RokPodmienkaNedopl instead of G_RokPodmienka. It selects the
                // category with the typ text, where the other tables use a number.
                cSql = " update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Daň z nehnuteľností')";
                cSql += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Daň z nehnuteľností')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // dovpredpis marks the category in id_mcasti, and the value 2 is the same number
                // used for ks1 in the penale and urok updates of this block.
                cSql = " update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=2)";
                cSql += " where rodcis IN (select rodcis from dovpredpis where zvysok<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=2)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // pokuty follows the same pattern as dovpredpis: it matches id_mcasti 2 and adds
                // only where some matching row has a non-zero zvysok.
                cSql = " update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=2)";
                cSql += " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=2)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // GUrok1 chooses the urok1 table. Otherwise the urok table is read, as in the else
                // branch below.
                if (Global.Functions.GUrok1)
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=2)";
                    cSql += " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=2)";
                }
                else
                {
                    // In this branch the sum reads urokzvysok from urok, while the IN list filters
                    // on zvysok<>0. The PES, AUP and AUN blocks sum zvysok from urok instead.
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(urokzvysok) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=2)";
                    cSql += " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=2)";
                }
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
            }
            // The PES block repeats the same six updates. It uses pov_rodcis 2 with suma_pes in
            // splatky, category number 31 for ks1 and id_mcasti, and the typ text 'Pes' in nedopl.
            if (XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "PES") != 0)
            {
                cSql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
                cSql += " (select SUM(splzvysok) from splatky where rodcis=" + Global.Functions.G_VYMERC + ".rodcis" + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02'";
                // For example, a splatky row with pov_rodcis 7 and suma_pes 12 is added here. With
                // suma_pes 0 that row is left out.
                cSql += " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
                cSql += ")";
                cSql += " where rodcis in (select rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='02'";
                cSql += " and (pov_rodcis=2 or (pov_rodcis>4 and suma_pes<>0))";
                cSql += ")";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // Both the sum and the IN list select ks1 31, so only rodcis that have such a
                // penalty row with non-zero zvysok are changed.
                cSql = " update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(zvysok) from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=31)";
                cSql += " where rodcis IN (select rodcis from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where " + Global.Functions.G_RokPodmienka + " and ks1=31 and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Pes')";
                cSql += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Pes')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=31)";
                cSql += " where rodcis IN (select rodcis from dovpredpis where zvysok<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=31)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=31)";
                cSql += " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=31)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // The GUrok1 choice works as in the first block. Here both tables are summed on
                // zvysok with ks1 31.
                if (Global.Functions.GUrok1)
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=31)";
                    cSql += " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=31)";
                }
                else
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=31)";
                    cSql += " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=31)";
                }
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
            }
            // The AUP block uses pov_rodcis 3 with suma_aup, category number 23, and the typ text
            // 'Automaty predajné' in nedopl.
            if (XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "AUP") != 0)
            {
                cSql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
                cSql += " (select SUM(splzvysok) from splatky where rodcis=" + Global.Functions.G_VYMERC + ".rodcis" + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02'";
                cSql += " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
                cSql += ")";
                cSql += " where rodcis in (select rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='02'";
                cSql += " and (pov_rodcis=3 or (pov_rodcis>4 and suma_aup<>0))";
                cSql += ")";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(zvysok) from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=23)";
                cSql += " where rodcis IN (select rodcis from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where " + Global.Functions.G_RokPodmienka + " and ks1=23 and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Automaty predajné')";
                cSql += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Automaty predajné')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=23)";
                cSql += " where rodcis IN (select rodcis from dovpredpis where zvysok<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=23)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=23)";
                cSql += " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=23)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                if (Global.Functions.GUrok1)
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=23)";
                    cSql += " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=23)";
                }
                else
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=23)";
                    cSql += " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=23)";
                }
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
            }
            // The AUN block, keyed by the code AUN, uses pov_rodcis 4 with suma_auz, category
            // number 24, and the typ text 'Automaty nevýherné'.
            if (XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, "AUN") != 0)
            {
                cSql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
                cSql += " (select SUM(splzvysok) from splatky where rodcis=" + Global.Functions.G_VYMERC + ".rodcis" + " and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02'";
                cSql += " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
                cSql += ")";
                cSql += " where rodcis in (select rodcis from splatky where " + Global.Functions.G_RokPodmienka + " and rtrim(ks)='02'";
                cSql += " and (pov_rodcis=4 or (pov_rodcis>4 and suma_auz<>0))";
                cSql += ")";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(zvysok) from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=24)";
                cSql += " where rodcis IN (select rodcis from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where " + Global.Functions.G_RokPodmienka + " and ks1=24 and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Automaty nevýherné')";
                cSql += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and typ='Automaty nevýherné')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=24)";
                cSql += " where rodcis IN (select rodcis from dovpredpis where zvysok<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=24)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cSql = " update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=24)";
                cSql += " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and id_mcasti=24)";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                if (Global.Functions.GUrok1)
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=24)";
                    cSql += " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=24)";
                }
                else
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=24)";
                    cSql += " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='02' and ks1=24)";
                }
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
            }
            // G_PRISTUP is walked with a 1-based i and read at i-1. G_FORMAT and G_KS are read at
            // the same index, so both must be at least as long as G_PRISTUP.
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                // Entries for the six codes are skipped because the fixed blocks above already
                // added their amounts.
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                // G_FORMAT gives the name of the table to sum for this entry. An entry whose name
                // is blank after trimming contributes nothing in this pass or in any later per-ks
                // pass.
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                // dan grows by SUM(spolu) from the named table for the row's rodcis. This pass has
                // no year filter and no ks check between entries, so each remaining entry with a
                // table name adds once; two entries naming the same table add its sum twice.
                cSql = "update " + Global.Functions.G_VYMERC + " set dan=dan+";
                cSql += "(select SUM(spolu) from " + cFormat + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis";
                // Only when G_VERSION is "Dralatix" and the table name, ignoring case, is VEREJ
                // does the sum also filter on this entry's ks. The value is quoted through
                // SqlText.
                if (Global.Functions.G_VERSION == "Dralatix" && cFormat.ToUpper() == "VEREJ")
                {
                    cSql += " and ks='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "'";
                }
                cSql += ")";
                // The IN list mirrors the sum's filter so that only rodcis found in the named
                // table are updated. This keeps dan from becoming NULL where there is nothing to
                // add.
                cSql += " where rodcis in (select rodcis from " + cFormat;
                if (Global.Functions.G_VERSION == "Dralatix" && cFormat.ToUpper() == "VEREJ")
                {
                    cSql += " where ks='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "'";
                }
                cSql += ")";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
            }

            // Commit is invoked on the shell window by name after the dan phase and after each
            // per-ks pass, before the progress text changes.
            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "Sankčný úrok");
            // The sentinel only has to differ from the first real G_KS value, so the first entry
            // that passes the other checks is always processed.
            cKs = "xxxxx";
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                // Only a ks equal to the last one processed is skipped. With G_KS 03, 03, 04, 03,
                // the second entry is skipped but the fourth is processed. Skipped entries do not
                // reset cKs, so 03, PES entry, 03 skips the second 03.
                if (Global.Functions.G_KS[i - 1] == cKs)
                {
                    continue;
                }
                // Unlike the fixed blocks, this sum has no ks1 filter. It matches penalty rows
                // only through the ks expression compared with this entry's G_KS value, which is
                // quoted through SqlText.
                cSql = " update " + Global.Functions.G_VYMERC + " set penale=penale + (select SUM(zvysok) from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                cSql += " where rodcis IN (select rodcis from " + (!Global.Functions.GPenale1?"penale":"penale1") + " where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                // cKs is updated only after the update succeeds; a failure has already returned
                // before this line.
                cKs = (string)Global.Functions.G_KS[i - 1];
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "Nedoplatok");
            // The cKs sentinel is reset so the duplicate check starts fresh for the nedopl pass.
            cKs = "xxxxx";
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                if (Global.Functions.G_KS[i - 1] == cKs)
                {
                    continue;
                }
                // nedopl is matched on ks and G_RokPodmienkaNedopl only. No typ filter is applied
                // here, unlike the fixed blocks.
                cSql = " update " + Global.Functions.G_VYMERC + " set nedopl=nedopl + (select SUM(zvysok) from nedopl ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienkaNedopl + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                cSql += " where rodcis IN (select rodcis from nedopl where " + Global.Functions.G_RokPodmienkaNedopl + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cKs = (string)Global.Functions.G_KS[i - 1];
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "Dovyrubený predpis");
            // The dovpredpis pass reuses the same skip rules and the same sentinel reset as the
            // passes before it.
            cKs = "xxxxx";
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                if (Global.Functions.G_KS[i - 1] == cKs)
                {
                    continue;
                }
                // Here the year condition is G_RokPodmienka, and there is no id_mcasti filter.
                cSql = " update " + Global.Functions.G_VYMERC + " set dovpredpis=dovpredpis + (select SUM(zvysok) from dovpredpis ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                cSql += " where rodcis IN (select rodcis from dovpredpis where zvysok<>0 and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cKs = (string)Global.Functions.G_KS[i - 1];
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "Pokuty");
            // The pokuta pass uses the same skip rules again, with the progress text changed
            // first.
            cKs = "xxxxx";
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                if (Global.Functions.G_KS[i - 1] == cKs)
                {
                    continue;
                }
                // Rows from pokuty are matched only on rodcis, year and ks, and the IN list
                // requires a non-zero zvysok.
                cSql = " update " + Global.Functions.G_VYMERC + " set pokuta=pokuta + (select SUM(zvysok) from pokuty ";
                cSql += " where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                cSql += " where rodcis IN (select rodcis from pokuty where " + Global.Functions.G_RokPodmienka + " and zvysok<>0 and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cKs = (string)Global.Functions.G_KS[i - 1];
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "Úrok");
            // The urok pass is the last per-ks pass before saldo is computed.
            cKs = "xxxxx";
            for (i = 1; i <= XSharp.RT.Functions.ALen(Global.Functions.G_PRISTUP); i++)
            {
                if (Global.Functions.G_PRISTUP[i - 1] == "STA" || Global.Functions.G_PRISTUP[i - 1] == "POZ" || Global.Functions.G_PRISTUP[i - 1] == "BYT" || Global.Functions.G_PRISTUP[i - 1] == "PES" || Global.Functions.G_PRISTUP[i - 1] == "AUP" || Global.Functions.G_PRISTUP[i - 1] == "AUN")
                {
                    continue;
                }
                cFormat = XSharp.Core.Functions.AllTrim((string)Global.Functions.G_FORMAT[i - 1]);
                if (cFormat.Length == 0)
                {
                    continue;
                }
                if (Global.Functions.G_KS[i - 1] == cKs)
                {
                    continue;
                }
                // GUrok1 again chooses urok1 or urok. Both branches sum zvysok and apply no ks1
                // filter.
                if (Global.Functions.GUrok1)
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok1 where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                    cSql += " where rodcis IN (select rodcis from urok1 where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                }
                else
                {
                    cSql = "update " + Global.Functions.G_VYMERC + " set ";
                    cSql += " urok=urok+(select SUM(zvysok) from urok where rodcis=" + Global.Functions.G_VYMERC + ".rodcis and " + Global.Functions.G_RokPodmienka + "  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                    cSql += " where rodcis IN (select rodcis from urok where " + Global.Functions.G_RokPodmienka + " and zvysok<>0  and " + Global.Functions.G_KSPodmienkaIbaKS + "='" + SqlText((string)Global.Functions.G_KS[i - 1]) + "')";
                }
                if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
                {
                    return false;
                }
                cKs = (string)Global.Functions.G_KS[i - 1];
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            oX.info("Celkový výmer", "K úhrade");
            // This statement has no WHERE clause, so every row of G_VYMERC gets saldo recomputed
            // from the columns built above. For example, dan 100, penale 5, pokuta 0, nedopl 20,
            // dovpredpis 0, urok 2 and uhradene 50 give saldo 77. A NULL in any of these columns
            // makes that row's saldo NULL.
            cSql = "update " + Global.Functions.G_VYMERC
                 + " set saldo=dan"
                 + "+penale"
                 + "+pokuta"
                 + "+nedopl"
                 + "+dovpredpis"
                 + "+urok"
                 + "-uhradene";
            if (!EVIDPOPL.Functions.UpdateVymerc(cSql))
            {
                return false;
            }
            // The progress window is closed only here, after the saldo update has succeeded.
            oX.EndWindow();
            return true;
        }

        /// <summary>
        /// SqlText prepares a value for use inside a single-quoted SQL literal in the statements
        /// built above.
        /// </summary>
        private static string SqlText(string cValue)
        {
            // Each single quote is doubled, so a'b becomes a''b and stays one literal. A null
            // input is returned as null, and concatenating null into a C# string adds nothing,
            // which leaves the comparison as ''.
            return cValue == null ? cValue : cValue.Replace("'", "''");
        }
    }
// }
