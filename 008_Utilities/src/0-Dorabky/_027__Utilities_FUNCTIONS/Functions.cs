/*
 * Three late-bound helpers that work through shared globals rather than return values, and each
 * returns NIL. NastavFEvidPodm reads many global flags and settings and rebuilds two SQL condition
 * strings, FEvidPodm and FEvidPodm1, which keep the values from its last call until it runs again.
 * AssignPomIndForRodcis recomputes the pom_ind column of one evidpopl row and commits or rolls
 * back through the oShellOkno object, but only when G_PODMIENKA mentions pom_ind. SP4_StavRiadok
 * cuts a window caption down to its bracketed title and appends the record position, filter and
 * order text.
 */
#pragma warning disable 1591

namespace Utilities
{
    using System;
    using System.Runtime.CompilerServices;
    using XSharp.RT;
    using Vo = XSharp.VO;
    using XSharp;
    using XSharp.Internal;
    using Global;

    public static partial class Functions
    {
        /// <summary>
        /// Rebuilds FEvidPodm and FEvidPodm1 from scratch. It first picks one of three base
        /// subqueries on the table named by G_DBESKRATKA, then appends one clause for each active
        /// global option. FEvidPodm is a whole predicate, and its later clauses test columns of the
        /// outer table directly, such as prav or faxp. FEvidPodm1 sends the same tests through
        /// subqueries on evidpopl or other tables. Each later FEvidPodm1 piece starts with ')' and
        /// ends with an open subquery, so its parentheses balance only inside an outer pair added
        /// where the string is used.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static __Usual NastavFEvidPodm(params __Usual[] args)
        {
            string PODMIENKA1 = "";
            // The base subquery depends on two settings. With G_DANZNEHN set, or with exactly one
            // entry in G_PRISTUP, rows are limited by the G_KSPodmienka text. Otherwise an
            // explicit ks list is built from G_KS.
            if (Global.Functions.G_DANZNEHN)
            {
                Global.Functions.FEvidPodm = " rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka;
                Global.Functions.FEvidPodm1 = " select rodcis from " + Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka;
                // An empty G_ROZDEL adds no rozdel test. Str pads the number with leading spaces
                // and AllTrim strips them, so a G_ROZDEL of 12 yields ' and rozdel=12'.
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_ROZDEL))
                {
                    Global.Functions.FEvidPodm += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                    Global.Functions.FEvidPodm1 += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                }
                // Only FEvidPodm closes its subquery here. FEvidPodm1 stays a bare select so that
                // later pieces can chain onto it.
                Global.Functions.FEvidPodm += ")";
            }
            else if (XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) == 1u)
            {
                Global.Functions.FEvidPodm = " rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka;
                Global.Functions.FEvidPodm1 = " select rodcis from " + Global.Functions.G_DBESKRATKA + " where " + Global.Functions.G_KSPodmienka;
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_ROZDEL))
                {
                    // For this version string, with a single G_FORMAT_BEZ_ROK entry equal to
                    // ZMLUVY in any letter case, rozdel 4 is accepted as well. For example, a
                    // G_ROZDEL of 3 gives ' and (rozdel=3 or rozdel=4)'.
                    if (Global.Functions.G_VERSION == "Dralatix" && XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT_BEZ_ROK[0]) == "ZMLUVY" && XSharp.RT.Functions.Len(Global.Functions.G_FORMAT_BEZ_ROK) == 1u)
                    {
                        Global.Functions.FEvidPodm += " and (rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " or rozdel=4)";
                        Global.Functions.FEvidPodm1 += " and (rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL)) + " or rozdel=4)";
                    }
                    else
                    {
                        Global.Functions.FEvidPodm += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                        Global.Functions.FEvidPodm1 += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                    }
                }
                Global.Functions.FEvidPodm += ")";
            }
            else
            {
                // Here both strings get an explicit ks in (...) list in place of the G_KSPodmienka
                // text, and the list is closed before any rozdel test.
                Global.Functions.FEvidPodm = "rodcis in (select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks in (";
                Global.Functions.FEvidPodm1 = "select rodcis from " + Global.Functions.G_DBESKRATKA + " where ks in (";
                // The loop bound is the length of G_PRISTUP, while codes are read from G_KS by
                // zero-based index, so G_KS needs at least as many entries as G_PRISTUP.
                for (int i = 1; i <= XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP); i++)
                {
                    string ks = "'" + (string)Global.Functions.G_KS[i - 1] + "'";
                    // A quoted code already present in FEvidPodm is skipped, so duplicates
                    // collapse. For example, G_KS {'01','02','01'} gives ks in ('01','02'): i=1
                    // writes '01', i=2 writes ,'02', and i=3 finds '01' and skips it.
                    if (XSharp.Core.Functions.At(ks, Global.Functions.FEvidPodm) != 0u)
                    {
                        continue;
                    }
                    if (i > 1)
                    {
                        Global.Functions.FEvidPodm += ",";
                        Global.Functions.FEvidPodm1 += ",";
                    }
                    Global.Functions.FEvidPodm += ks;
                    Global.Functions.FEvidPodm1 += ks;
                }
                Global.Functions.FEvidPodm += ")";
                Global.Functions.FEvidPodm1 += ")";
                if (!XSharp.RT.Functions.Empty(Global.Functions.G_ROZDEL))
                {
                    Global.Functions.FEvidPodm += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                    Global.Functions.FEvidPodm1 += " and rozdel=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_ROZDEL));
                }
                Global.Functions.FEvidPodm += ")";
            }
            // A version string containing '.P' takes the user condition from G_PODMIENKAP instead
            // of G_PODMIENKA. Apart from that, the two branches are the same.
            if (XSharp.Core.Functions.At(".P", Global.Functions.G_VERSION) != 0u)
            {
                if (XSharp.RT.Functions.Len(Global.Functions.G_PODMIENKAP) != 0u)
                {
                    // Double quotes become single quotes so that the stored condition reads as SQL
                    // string literals; for example, x="A" becomes x='A'.
                    PODMIENKA1 = XSharp.RT.Functions.StrTran(Global.Functions.G_PODMIENKAP, "\"", "'");
                    Global.Functions.FEvidPodm += "  and (" + PODMIENKA1 + ")";
                    // In FEvidPodm1 the user condition is evaluated inside a subquery on evidpopl,
                    // so its columns are looked up in that table rather than the outer one.
                    Global.Functions.FEvidPodm1 += " ) and rodcis in (select rodcis from evidpopl where (" + PODMIENKA1 + ")";
                }
            }
            else
            {
                if (XSharp.RT.Functions.Len(Global.Functions.G_PODMIENKA) != 0u)
                {
                    PODMIENKA1 = XSharp.RT.Functions.StrTran(Global.Functions.G_PODMIENKA, "\"", "'");
                    Global.Functions.FEvidPodm += "  and (" + PODMIENKA1 + ")";
                    Global.Functions.FEvidPodm1 += " ) and rodcis in (select rodcis from evidpopl where (" + PODMIENKA1 + ")";
                }
            }
            // The prav filter applies only when exactly one of G_CHECKPRAV and G_CHECKFYZ is set.
            // With both or neither set, prav is not filtered. The fakt_adresa and faxp options
            // below follow the same one-of-two rule.
            if (Global.Functions.G_CHECKPRAV && !Global.Functions.G_CHECKFYZ)
            {
                Global.Functions.FEvidPodm += " and prav='.T.'";
                Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from evidpopl where prav='.T.'";
            }
            else if (Global.Functions.G_CHECKFYZ && !Global.Functions.G_CHECKPRAV)
            {
                Global.Functions.FEvidPodm += " and prav='.F.'";
                Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from evidpopl where prav='.F.'";
            }
            //*********** FAKT_ADRESA **********
            if (Global.Functions.G_CHK_FA && !Global.Functions.G_CHK_BEZ_FA)
            {
                // With G_IbaCitanie set and more than one entry in G_PRISTUP, the fakt_adresa
                // subquery uses G_KSPodmienkaALL in place of G_KSPodmienka. The negated branch
                // below makes the same choice.
                if (Global.Functions.G_IbaCitanie && XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) > 1u)
                {
                    Global.Functions.FEvidPodm += " and rodcis in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienkaALL + ")";
                    Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienkaALL;
                }
                else
                {
                    Global.Functions.FEvidPodm += " and rodcis in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienka + ")";
                    Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienka;
                }
            }
            else if (Global.Functions.G_CHK_BEZ_FA && !Global.Functions.G_CHK_FA)
            {
                if (Global.Functions.G_IbaCitanie && XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) > 1u)
                {
                    Global.Functions.FEvidPodm += " and rodcis not in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienkaALL + ")";
                    Global.Functions.FEvidPodm1 += ") and rodcis not in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienkaALL;
                }
                else
                {
                    Global.Functions.FEvidPodm += " and rodcis not in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienka + ")";
                    Global.Functions.FEvidPodm1 += ") and rodcis not in (select rodcis from fakt_adresa where " + Global.Functions.G_KSPodmienka;
                }
            }
            //*********** DP ****************
            if (Global.Functions.G_CHKDP)
            {
                // OZT is called with a warning text, and the filter is still added afterwards.
                // FEvidPodm then tests chkdp twice: once through evidpopl and once on the outer
                // table.
                OZT("2020.0130 Upozornenie", "Nemalo by nastať - nastavuje sa cez Filter_chkdp, ktorý je blokovaný");
                Global.Functions.FEvidPodm += " and rodcis in (select rodcis from evidpopl where chkdp='.T.')";
                Global.Functions.FEvidPodm += " and chkdp='.T.'";
                Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from evidpopl where chkdp='.T.'";
            }
            // **********************
            if (Global.Functions.G_CHK_IBAUPVS && !XSharp.RT.Functions.Empty(Global.Functions.G_OPBK))
            {
                // The id_upvs filter runs only when G_OPBK is non-empty. With G_DANZNEHN set, the
                // tables depend on G_ROZDEL. A value of 2 accepts a row found in any of three
                // tables. The values 31, 23 and 24 each check one table whose name ends with the
                // G_ROK text. Any other G_ROZDEL adds nothing.
                if (Global.Functions.G_DANZNEHN)
                {
                    if (Global.Functions.G_ROZDEL == 2)
                    {
                        Global.Functions.FEvidPodm += " and ( rodcis in (select rodcis from " + Global.Functions.G_DBPOZEMKY + " where len(id_upvs)>0) or rodcis in (select rodcis from " + Global.Functions.G_DBBYT + " where len(id_upvs)>0) or rodcis in (" +
                            "select rodcis from " + Global.Functions.G_DBSTAVBY + " where len(id_upvs)>0))";
                        Global.Functions.FEvidPodm1 += ") and ( rodcis in (select rodcis from " + Global.Functions.G_DBPOZEMKY + " where len(id_upvs)>0) or rodcis in (select rodcis from " + Global.Functions.G_DBBYT + " where len(id_upvs)>0) or rodcis in (" +
                            "select rodcis from " + Global.Functions.G_DBSTAVBY + " where len(id_upvs)>0)";
                    }
                    else if (Global.Functions.G_ROZDEL == 31)
                    {
                        Global.Functions.FEvidPodm += " and  rodcis in (select rodcis from sub_pes" + Global.Functions.G_ROK + " where len(id_upvs)>0)";
                        Global.Functions.FEvidPodm1 += ") and  rodcis in (select rodcis from sub_pes" + Global.Functions.G_ROK + " where len(id_upvs)>0";
                    }
                    else if (Global.Functions.G_ROZDEL == 23)
                    {
                        Global.Functions.FEvidPodm += " and  rodcis in (select rodcis from sub_autpred" + Global.Functions.G_ROK + " where len(id_upvs)>0)";
                        Global.Functions.FEvidPodm1 += ") and  rodcis in (select rodcis from sub_autpred" + Global.Functions.G_ROK + " where len(id_upvs)>0";
                    }
                    else if (Global.Functions.G_ROZDEL == 24)
                    {
                        Global.Functions.FEvidPodm += " and  rodcis in (select rodcis from sub_autnevyh" + Global.Functions.G_ROK + " where len(id_upvs)>0)";
                        Global.Functions.FEvidPodm1 += ") and  rodcis in (select rodcis from sub_autnevyh" + Global.Functions.G_ROK + " where len(id_upvs)>0";
                    }
                }
                else
                {
                    // Without G_DANZNEHN, the table is the first entry of G_FORMAT.
                    Global.Functions.FEvidPodm += " and rodcis in (select rodcis from " + (string)Global.Functions.G_FORMAT[0] + " where len(id_upvs)>0)";
                    Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from " + (string)Global.Functions.G_FORMAT[0] + " where len(id_upvs)>0";
                }
            }
            // faxp is compared with the literal 'Ano'. With both or neither eDesk flag set, no
            // faxp test is added.
            if (Global.Functions.G_CHK_EDESK_NIE && !Global.Functions.G_CHK_EDESK_ANO)
            {
                Global.Functions.FEvidPodm += " and faxp<>'Ano'";
                Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from evidpopl where faxp<>'Ano'";
            }
            else if (!Global.Functions.G_CHK_EDESK_NIE && Global.Functions.G_CHK_EDESK_ANO)
            {
                Global.Functions.FEvidPodm += " and faxp='Ano'";
                Global.Functions.FEvidPodm1 += ") and rodcis in (select rodcis from evidpopl where faxp='Ano'";
            }
            // apr.2014 - výmery
            if (Global.Functions.G_CHK_VYMER && !Global.Functions.G_CHK_BEZ_VYMER)
            {
                // This branch applies to this version when the first G_FORMAT_BEZ_ROK entry
                // matches PES under the runtime's inexact string comparison. Only doklady rows
                // whose TalmelorTyp starts with Výmer or Rozho count, and druhdokl then separates
                // rows with and without the 'bez výmeru' prefix.
                if (Global.Functions.G_VERSION == "TorteNor" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "PES"))
                {
                    Global.Functions.FEvidPodm += " and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6'";
                    Global.Functions.FEvidPodm += "  and druhdokl not like 'bez výmeru%')";
                    Global.Functions.FEvidPodm1 += ") and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6'";
                    Global.Functions.FEvidPodm1 += "  and druhdokl not like 'bez výmeru%'";
                }
                else
                {
                    // Val turns G_ROK into a number for the year comparison. A non-numeric G_ROK
                    // gives 0 and takes the else branch.
                    if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
                    {
                        Global.Functions.FEvidPodm += " and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and DruhPredpisu='6')";
                        Global.Functions.FEvidPodm1 += ") and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and DruhPredpisu='6'";
                    }
                    else
                    {
                        Global.Functions.FEvidPodm += " and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
                        Global.Functions.FEvidPodm += " and DruhPredpisu='6')";
                        Global.Functions.FEvidPodm1 += ") and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
                        Global.Functions.FEvidPodm1 += " and DruhPredpisu='6'";
                    }
                }
            }
            else if (Global.Functions.G_CHK_BEZ_VYMER && !Global.Functions.G_CHK_VYMER)
            {
                // In this version the filter stays an IN test and picks rows through druhdokl like
                // 'bez výmeru%'. The other versions below use NOT IN instead.
                if (Global.Functions.G_VERSION == "TorteNor" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "PES"))
                {
                    Global.Functions.FEvidPodm += " and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6'";
                    Global.Functions.FEvidPodm += "  and druhdokl like 'bez výmeru%')";
                    Global.Functions.FEvidPodm1 += ") and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6'";
                    Global.Functions.FEvidPodm1 += "  and druhdokl like 'bez výmeru%'";
                }
                else
                {
                    if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013 && Global.Functions.G_DANZNEHN)
                    {
                        Global.Functions.FEvidPodm += " and rodcis not IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and DruhPredpisu='6'";
                        // Rows count as lacking a výmer when they have no matching doklady entry
                        // with tmst before the ZistiTimeStamp value. Style 103 makes SQL Server
                        // read both values as dd/mm/yyyy text. ZistiTimeStamp is called separately
                        // for each string.
                        Global.Functions.FEvidPodm += " and convert(datetime,tmst,103)<convert(datetime,'" + (string)ZistiTimeStamp() + "',103))";
                        Global.Functions.FEvidPodm1 += ") and rodcis not IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and DruhPredpisu='6'";
                        Global.Functions.FEvidPodm1 += " and convert(datetime,tmst,103)<convert(datetime,'" + (string)ZistiTimeStamp() + "',103)";
                    }
                    else
                    {
                        Global.Functions.FEvidPodm += " and rodcis not IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
                        Global.Functions.FEvidPodm += " and DruhPredpisu='6'";
                        Global.Functions.FEvidPodm += " and convert(datetime,tmst,103)<convert(datetime,'" + (string)ZistiTimeStamp() + "',103))";
                        Global.Functions.FEvidPodm1 += ") and rodcis not IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka;
                        Global.Functions.FEvidPodm1 += " and DruhPredpisu='6'";
                        Global.Functions.FEvidPodm1 += " and convert(datetime,tmst,103)<convert(datetime,'" + (string)ZistiTimeStamp() + "',103)";
                    }
                }
            }
            else if (Global.Functions.G_CHK_VYMER && Global.Functions.G_CHK_BEZ_VYMER)
            {
                // When both výmer flags are set, only this version adds a test, requiring a Výmer
                // or Rozho document of either kind. Other versions add nothing here.
                if (Global.Functions.G_VERSION == "TorteNor" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "PES"))
                {
                    Global.Functions.FEvidPodm += " and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6')";
                    Global.Functions.FEvidPodm1 += ") and rodcis IN (select rodcis from doklady where " + Global.Functions.G_KSPodmienka + " and " + Global.Functions.G_RokPodmienka + " and (left(TalmelorTyp,5)='Výmer' or left(TalmelorTyp,5)='Rozho') and DruhPredpisu='6'";
                }
            }
            // The results live only in the two globals, and the return value is NIL.
            return __Usual._NIL;
        }

        /// <summary>
        /// Recomputes the stored pom_ind of the evidpopl row whose rodcis equals prodcis and writes
        /// it back, followed by its own commit or rollback. The value 1 to 4 comes from the first
        /// Podmienka_Pom_ind test that accepts the upper-cased, trimmed priezvisko.
        /// </summary>
        [ClipperCallingConvention(new string[] { "prodcis" })]
        public static __Usual AssignPomIndForRodcis(params __Usual[] args)
        {
            int argCount = args == null ? 0 : args.Length;
            // A missing argument becomes NIL.
            __Usual prodcis = argCount < 1 ? __Usual._NIL : args[0];
            string uppodmienka = "";
            string pom_ind = "";
            string rodcis = "";
            int n_pom_ind;
            // Nothing happens unless the lowercased G_PODMIENKA mentions pom_ind, so the
            // recomputation runs only while the current condition uses that column.
            if (XSharp.Core.Functions.At("pom_ind", XSharp.Core.Functions.Lower(Global.Functions.G_PODMIENKA)) == 0u)
            {
                return __Usual._NIL;
            }
            // Str formats the numeric prodcis and AllTrim drops the padding. The value is placed
            // unquoted in the SQL, so 1234 gives 'rodcis=1234'.
            rodcis = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(prodcis));
            uppodmienka = (string)SelectValueString("evidpopl", "priezvisko", "rodcis=" + rodcis);
            uppodmienka = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim(uppodmienka));
            // The stored value is read first so that it remains the fallback when no category
            // matches.
            n_pom_ind = (int)SelectValueNumeric("evidpopl", "pom_ind", "rodcis=" + rodcis);
            // Categories are tested in the order 1 to 4, with the same fixed text as the third
            // argument each time. The first accepting test decides the value.
            if ((bool)Podmienka_Pom_ind(uppodmienka, 1, "RozdelenieABCPreRodcis_2022"))
            {
                n_pom_ind = 1;
            }
            else if ((bool)Podmienka_Pom_ind(uppodmienka, 2, "RozdelenieABCPreRodcis_2022"))
            {
                n_pom_ind = 2;
            }
            else if ((bool)Podmienka_Pom_ind(uppodmienka, 3, "RozdelenieABCPreRodcis_2022"))
            {
                n_pom_ind = 3;
            }
            else if ((bool)Podmienka_Pom_ind(uppodmienka, 4, "RozdelenieABCPreRodcis_2022"))
            {
                n_pom_ind = 4;
            }
            else
            {
                // When nothing matches, OZT is called with an error text and n_pom_ind keeps the
                // value read from evidpopl. The update below then writes that same value back.
                OZT("Chyba " + uppodmienka, "Nie je možné určiť pom_ind");
            }
            pom_ind = "update evidpopl set pom_ind=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(n_pom_ind)) + " where rodcis=" + rodcis;
            // StmtExec is sent by name to oShellOkno. A true result leads to Commit, and anything
            // else leads to Rollback.
            if (!(bool)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "StmtExec", pom_ind))
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
            }
            else
            {
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Rewrites a window caption as '[title]  Veta:recno/reccount', plus optional Filter and
        /// Index parts. The record position comes from the window's server object. The window is
        /// ppointer when given, otherwise oOkno.
        /// </summary>
        [ClipperCallingConvention(new string[] { "ppointer", "oOkno" })]
        public static __Usual SP4_StavRiadok(params __Usual[] args)
        {
            int argCount = args != null ? args.Length : 0;
            __Usual pPointer = argCount >= 1 ? args[0] : __Usual._NIL;
            __Usual oOkno = argCount >= 2 ? args[1] : __Usual._NIL;
            __Usual window = pPointer == __Usual._NIL ? oOkno : pPointer;
            object target = __Usual.ToObject(window);
            string caption = (string)XSharp.RT.Functions.IVarGet(target, "Caption");
            // At returns 1-based positions, or 0 when the character is absent.
            __Usual openPos = XSharp.Core.Functions.At("[", caption);
            __Usual closePos = XSharp.Core.Functions.At("]", caption);
            // A caption lacking either bracket is left as it is, and OZT is called with that
            // caption.
            if (openPos == 0 || closePos == 0)
            {
                OZT("StavRiadok", caption + "-caption nemá tvar [...]");
                return __Usual._NIL;
            }
            // Only the bracketed part is kept, so status text after ']' from an earlier call is
            // replaced instead of piling up. For example, in 'Zoznam [Osoby]  Veta:5/10' the '['
            // is at 8 and the ']' at 14, giving a length of 7 and the result '[Osoby]'.
            __Usual newCaption = XSharp.RT.Functions.SubStr(caption, openPos, closePos - openPos + 1);
            if (__Usual.__InexactEquals(window, __Usual._NIL))
            {
                // RecNo is formatted by Str with width 6 and then trimmed, so record 42 shows as
                // '42'.
                newCaption += "  Veta:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(target, "Server")), "RecNo"), 6));
            }
            else
            {
                newCaption += "  Veta:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(target, "server")), "RecNo"), 6));
            }
            newCaption += "/";
            // RecCount uses the same formatting, completing text such as 'Veta:42/130'.
            newCaption += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(target, "server")), "RecCount"), 6));
            // The Filter and Index parts appear only when UnicavoFilter or SQL_BYORDER is
            // non-empty.
            if (XSharp.RT.Functions.Len(Global.Functions.UnicavoFilter) != 0u)
            {
                newCaption += " Filter:" + Global.Functions.UnicavoFilter;
            }
            if (XSharp.RT.Functions.Len(Global.Functions.SQL_BYORDER) != 0u)
            {
                newCaption += " Index:" + Global.Functions.SQL_BYORDER;
            }
            // The new caption is written back by name through late binding.
            XSharp.RT.Functions.IVarPut(target, "Caption", newCaption);
            return __Usual._NIL;
        }
    }
}
