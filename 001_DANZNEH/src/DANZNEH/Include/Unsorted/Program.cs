/*
 * Runs the start-up sequence for the record-keeping window and then opens it. It builds the
 * G_VYMERC table name and stamps G_AKTDATUM. When G_DANZNEHN is set, it loads lookup arrays from
 * the nazku table. It then runs checks and updates chosen by G_VERSION, G_ROK and other flags. All
 * state passes through Global.Functions fields that later steps read, so the order matters:
 * G_IbaCitanie, set here when nazku cannot be read or is empty, decides whether only the window
 * opens or the payment checks, recalculation, journal entry and commits run as well. Queries
 * return cursors read with Skip until EoF and then closed, and the function returns NIL on both
 * exits.
 */
using XSharp;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using static EVIDPOPL.Functions;
using Utilities;

namespace PropertyTax.Exe
{
    public static partial class Functions
    {
        /// <summary>
        /// Takes no declared parameters and reads and writes only global state, so whatever runs
        /// before it must fill CCODE, G_ROK, G_VERSION and the other Global.Functions fields it
        /// tests.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static __Usual ExternEvid(params __Usual[] args)
        {
            string cmd = "";
            SQLSelect sqlexe;
            int i;
            // F_ZOZ collects the text report of development fees shown in the info panel, and pr1
            // is reused first as a surname, then as a version fragment, then as SQL text.
            string F_ZOZ = "";
            string pr1 = "";

            // G_VYMERC is built only when G_VYMERSQL is off. For example, CCODE "abc" and G_ROK
            // "2024" give "abc.abc_VC_2024", or "dbo.abc_VC_2024" in the two dbo cases.
            if (!Global.Functions.G_VYMERSQL)          // !G_VYMERSQL
            {
                // The comparison lowercases CCODE first, so "Welnozo" and "P_WELNOZO" also take
                // the dbo branch.
                if (RT.__StringEquals(Core.Lower(Global.Functions.CCODE), "welnozo") || RT.__StringEquals(Core.Lower(Global.Functions.CCODE), "p_welnozo"))
                {
                    Global.Functions.G_VYMERC = "dbo." + Global.Functions.CCODE + "_VC_" + Global.Functions.G_ROK;
                }
                else if (Global.Functions.GFenreviaOwner)
                {
                    Global.Functions.G_VYMERC = "dbo." + Global.Functions.CCODE + "_VC_" + Global.Functions.G_ROK;
                }
                else
                {
                    Global.Functions.G_VYMERC = Global.Functions.CCODE + "." + Global.Functions.CCODE + "_VC_" + Global.Functions.G_ROK;
                }
            }

            cmd = (string)Utilities.Functions.ZistiTimeStamp();
            // Only the first 12 characters of the timestamp string are kept as the current date
            // stamp.
            Global.Functions.G_AKTDATUM = RT.SubStr(cmd, 1, 12);

            // Sends the NaplnCisUlic message by name to the shell window object; the call is
            // resolved at run time, not checked at compile time.
            RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "NaplnCisUlic");

            if (Global.Functions.G_DANZNEHN)
            {
                Utilities.Functions.NaplnCmbPlemeno();
                if (RT.__StringEquals(Global.Functions.G_VERSION, "ElmeTia"))
                {
                    // The colour list is filled only for the ElmeTia version, while the Plemeno
                    // list is filled for every G_DANZNEHN run.
                    Utilities.Functions.NaplnCmbFarba();
                }

                Global.Functions.A_FREE1 = new __Array();
                // The first element is an empty entry, followed by 60 numbered ones, 61 in all.
                // Str(i, 2) pads to width two, so i = 1 gives " 1. viacúčelová stavba" and i = 60
                // gives "60. viacúčelová stavba".
                RT.AAdd(Global.Functions.A_FREE1, "");
                for (i = 1; i <= 60; i++)
                {
                    RT.AAdd(Global.Functions.A_FREE1, RT.Str(i, 2) + ". viacúčelová stavba");
                }

                // G_NAZKU and G_CISNAZKU are parallel arrays: the name and number from the same
                // nazku row land at the same index because both are appended in one loop pass.
                Global.Functions.G_NAZKU = new __Array();
                Global.Functions.G_CISNAZKU = new __Array();
                sqlexe = (SQLSelect)Utilities.Functions.SQLSel("select * from nazku");
                // A null cursor means the query failed. The run switches to read-only mode and the
                // caption is rebuilt in two steps: first "[ year] ", then CCODE, database and the
                // version with the added read-only suffix.
                if (sqlexe == null)
                {
                    Global.Functions.G_IbaCitanie = true;
                    Global.Functions.G_VERSION = Global.Functions.G_VERSION + "[Iba čítanie]";
                    RT.IVarPut(Global.Functions.oShellOkno, "Caption", "[ " + Global.Functions.G_ROK + "] ");
                    RT.IVarPut(Global.Functions.oShellOkno, "Caption", RT.IVarGet(Global.Functions.oShellOkno, "Caption") + (" [" + Global.Functions.CCODE + "] [" + Global.Functions.SQL_DATABAZA + "] " + Global.Functions.G_VERSION));
                }
                else
                {
                    // BoF on a freshly opened cursor is treated as an empty table. The user is
                    // warned and the same read-only switch is made, with the cursor still closed
                    // below.
                    if (sqlexe.BoF)
                    {
                        Utilities.Functions.OZT("Nenaplnený číselník NAZKU", "Aktívna práca bude blokovaná");
                        Global.Functions.G_IbaCitanie = true;
                        Global.Functions.G_VERSION = Global.Functions.G_VERSION + "[Iba čítanie]";
                        RT.IVarPut(Global.Functions.oShellOkno, "Caption", "[ " + Global.Functions.G_ROK + "] ");
                        RT.IVarPut(Global.Functions.oShellOkno, "Caption", RT.IVarGet(Global.Functions.oShellOkno, "Caption") + (" [" + Global.Functions.CCODE + "] [" + Global.Functions.SQL_DATABAZA + "] " + Global.Functions.G_VERSION));
                    }
                    else
                    {
                        while (!sqlexe.EoF)
                        {
                            RT.AAdd(Global.Functions.G_NAZKU, sqlexe.FIELDGET(SymbolTable._nazku));
                            RT.AAdd(Global.Functions.G_CISNAZKU, sqlexe.FIELDGET(SymbolTable._cislo));
                            sqlexe.Skip();
                        }
                    }

                    sqlexe.Close();
                }
            }

            // The CRIC check runs only when G_DAP_GDPR contains "rcico" and this is the first
            // start (G_PocetStartov equals 1).
            if (Core.At("rcico", Global.Functions.G_DAP_GDPR) > 0 && Global.Functions.G_PocetStartov == 1)
            {
                Utilities.Functions.KontrolaCRIC();
            }

            if (Global.Functions.G_Aktualizuj_Evidpopl_z_EO && !RT.Empty(Global.Functions.G_EVIDOBYV) && RT.Len(Global.Functions.G_EVIDOBYV) != 0)
            {
                // The filter setup is called before the update from the population register, and
                // the update runs only when that feature flag is on and G_EVIDOBYV is not empty.
                Utilities.Functions.NastavFEvidPodm();
                AktualizujEvidpoplZEvidObyv();
            }

            if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
            {
                // For Velrifen only the first matching case runs. G_ROZDEL 2 under G_DANZNEHN
                // wins. Otherwise a ROZVOJ format from 2018 runs the same split, and an ODPADY
                // format from 2018 runs both street id checks.
                if (Global.Functions.G_DANZNEHN && Global.Functions.G_ROZDEL == 2)
                {
                    Utilities.Functions.btnRozdelenieABC_2022(false);
                }
                else if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ROZVOJ") && (RT.Val(Global.Functions.G_ROK) >= 2018))
                {
                    Utilities.Functions.btnRozdelenieABC_2022(false);
                }
                else if (__Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY") && (RT.Val(Global.Functions.G_ROK) >= 2018))
                {
                    Utilities.Functions.KontrolaIdUlicaOdpady();
                    Utilities.Functions.KontrolaIdUlicaCisUlic();
                }
            }

            if (RT.__StringEquals(Global.Functions.G_VERSION, "Zalmezo") && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ODPADY"))
            {
                AktualizujUlicuZEvidpopl();
            }

            if ((RT.Val(Global.Functions.G_ROK) >= 2015) && Global.Functions.G_DANZNEHN)
            {
                AktualizujUhradyNedopl();
            }

            // Years are compared as numbers via Val, so delivery dates are written only when the
            // current year is not below G_ROK_PREDCH.
            if (RT.Val(Global.Functions.G_ROK) >= RT.Val(Global.Functions.G_ROK_PREDCH))
            {
                ZapisDatumuDorucenia();
            }

            if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen") && RT.Val(Global.Functions.G_ROK) >= 2018)
            {
                // The report runs only when G_KODY_ROZNE contains "rozvoj_dap" in any letter case.
                if (Core.At("rozvoj_dap", Core.Lower(Global.Functions.G_KODY_ROZNE)) != 0)
                {
                    // Selects rows with a non-empty building permit whose rodcis has no matching
                    // decision document for the year. For G_ROK "2023" the table is ROZVOJ2023 and
                    // the document type is "Rozhodnutie 2023"; before 2022 it is plain
                    // "Rozhodnutie".
                    cmd = "Select * from ROZVOJ" + Global.Functions.G_ROK + " where len(stavpovolenie)>0 and rodcis not in ";
                    if (RT.Val(Global.Functions.G_ROK) >= 2022)
                    {
                        cmd = cmd + "(select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='43' and druhpredpisu='6' and druhdokl='Rozhodnutie " + Global.Functions.G_ROK + "')";
                    }
                    else
                    {
                        cmd = cmd + "(select rodcis from doklady where a_rok='" + Global.Functions.G_ROK + "' and ks='43' and druhpredpisu='6' and druhdokl='Rozhodnutie')";
                    }
                    sqlexe = (SQLSelect)Utilities.Functions.SQLSel(cmd);
                    if (sqlexe != null)
                    {
                        // A cursor at both EoF and BoF holds no rows, so it is closed and no panel
                        // is built.
                        if ((bool)sqlexe.EoF && (bool)sqlexe.BoF)
                        {
                            sqlexe.Close();
                        }
                        else
                        {
                            F_ZOZ = "";
                            while (!sqlexe.EoF)
                            {
                                pr1 = Core.Upper(Core.AllTrim((string)sqlexe.FIELDGET(SymbolTable._priezvisko)));
                                // Only the first of pom_ind=1 to pom_ind=4 found in G_PODMIENKA,
                                // tested in that order, filters the surname. With none present,
                                // every row is listed. Each rejection must call Skip before
                                // continue, or the loop would reread the same row forever.
                                if (Core.At("pom_ind=1", Core.Lower(Global.Functions.G_PODMIENKA)) != 0)
                                {
                                    if (!Utilities.Functions.Podmienka_Pom_ind(pr1, 1, "ExternEvid"))
                                    {
                                        sqlexe.Skip();
                                        continue;
                                    }

                                }
                                else
                                {
                                    if (Core.At("pom_ind=2", Core.Lower(Global.Functions.G_PODMIENKA)) != 0)
                                    {
                                        if (!Utilities.Functions.Podmienka_Pom_ind(pr1, 2, "ExternEvid"))
                                        {
                                            sqlexe.Skip();
                                            continue;
                                        }

                                    }
                                    else
                                    {
                                        if (Core.At("pom_ind=3", Core.Lower(Global.Functions.G_PODMIENKA)) != 0)
                                        {
                                            if (!Utilities.Functions.Podmienka_Pom_ind(pr1, 3, "ExternEvid"))
                                            {
                                                sqlexe.Skip();
                                                continue;
                                            }

                                        }
                                        else
                                        {
                                            if (Core.At("pom_ind=4", Core.Lower(Global.Functions.G_PODMIENKA)) != 0)
                                            {
                                                if (!Utilities.Functions.Podmienka_Pom_ind(pr1, 4, "ExternEvid"))
                                                {
                                                    sqlexe.Skip();
                                                    continue;
                                                }

                                            }

                                        }

                                    }

                                }

                                F_ZOZ = F_ZOZ + "\r\n";
                                // Str with width 5 and no decimals right-aligns the variable
                                // symbol, so rodcis 42 becomes "   42".
                                F_ZOZ = F_ZOZ + "   VS:" + RT.Str(sqlexe.FIELDGET(SymbolTable._rodcis), 5, 0);
                                F_ZOZ = (string)((__Usual)F_ZOZ + ("   Názov:" + Utilities.Functions.leftJustify(pr1, 30)));
                                F_ZOZ = (string)((__Usual)F_ZOZ + ("   Stavebné povolenie:" + Utilities.Functions.leftJustify(Core.AllTrim((string)sqlexe.FIELDGET(SymbolTable._stavpovolenie)), 20)));
                                F_ZOZ = F_ZOZ + "\r\n";
                                sqlexe.Skip();
                            }

                            sqlexe.Close();
                            // The panel appears only when at least one row passed the filter;
                            // otherwise F_ZOZ stays empty.
                            if (!RT.Empty(F_ZOZ))
                            {
                                Global.Functions.oInfoPanel = new InfoPanel((__Usual)Global.Functions.oShellOkno);
                                RT.__InternalSend((__Usual)Global.Functions.oInfoPanel, "napln", "ROZVOJ - zoznam poplatkov vytvorených na stavebnom oddelení bez vyrubeného rozhodnutia (dokladu)", F_ZOZ);
                                RT.__InternalSend((__Usual)Global.Functions.oInfoPanel, "Show");
                            }

                        }
                    }

                }

            }

            if (RT.__StringEquals(Global.Functions.G_VERSION, "Velrifen"))
            {
                // Counts Velrifen documents for the year whose datdor holds the blank masked date
                // "  .  .    ", and rewrites them to an empty string only when the count is not
                // zero.
                i = (int)Utilities.Functions.SelectPocet("doklady", "a_rok='" + Global.Functions.G_ROK + "' and datdor='  .  .    '");
                if (i != 0)
                {
                    Utilities.Functions.UpdateTable("doklady", "datdor=''", "a_rok='" + Global.Functions.G_ROK + "' and datdor='  .  .    '", true);
                }

            }

            // In read-only mode the window opens on G_RODCIS_CMB when one is set, or in its
            // default mode otherwise, and rights are applied. The payment checks, recalculation,
            // journal and commits below are skipped.
            if (Global.Functions.G_IbaCitanie)
            {
                if (!RT.Empty(Global.Functions.G_RODCIS_CMB))
                {
                    OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false, Global.Functions.G_RODCIS_CMB);
                }
                else
                {
                    OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, true);
                }

                RT.__InternalSend((__Usual)Global.Functions.oEvidOknoBr, "NastavPrav");
            }
            else
            {
                // Looks for payments booked to the G_NEZNAMY_9 variable symbol within the KS and
                // area conditions. Any row, detected as not BoF, raises a warning, and the cursor
                // is closed either way.
                cmd = "Select rodcis from " + Global.Functions.G_DBUHRADY + " where " + Global.Functions.G_KSPodmienkaUhrady;
                cmd = (string)(cmd + (" and " + Global.Functions.G_Okruh + " and rodcis=" + Global.Functions.G_NEZNAMY_9));
                sqlexe = (SQLSelect)Utilities.Functions.SQLSel(cmd);
                if (sqlexe != null)
                {
                    if (!sqlexe.BoF)
                    {
                        sqlexe.Close();
                        RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "WarningMessage", "UPOZORNENIE", "V súbore úhrad je neznáma úhrada (variabilný symbol " + Global.Functions.G_NEZNAMY_9 + ")");
                    }
                    else
                    {
                        sqlexe.Close();
                    }
                }

                if (Global.Functions.G_DANZNEHN && (RT.Val(Global.Functions.G_ROK) >= 2013))
                {
                    // From 2013 under G_DANZNEHN, G_ROZDEL 31 resets the current dog records and
                    // 23 or 24 the vehicle records; other values do nothing here.
                    if (Global.Functions.G_ROZDEL == 31)
                    {
                        Utilities.Functions.Sub_Pes_NastavAktualny();
                    }
                    else if ((Global.Functions.G_ROZDEL == 23) || (Global.Functions.G_ROZDEL == 24))
                    {
                        Utilities.Functions.Sub_Aut_NastavAktualny();
                    }

                }

                if (!RT.Empty(Global.Functions.G_RODCIS_CMB))
                {
                    OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, false, Global.Functions.G_RODCIS_CMB);
                }
                else
                {
                    OpenEvidOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, true);
                }

                // An EvidPocetViet of -1 after opening the window ends the run early. The
                // recalculation, rights, journal entry, commit and mail-state update are then
                // skipped.
                if (Global.Functions.EvidPocetViet == -1)
                {
                    return __Usual._NIL;
                }

                if (!Global.Functions.G_SYSTEM)
                {
                    // Unless G_SYSTEM is set, payments are redistributed first. Then either the
                    // chosen record is refreshed, or, when none is chosen and G_THINK is off,
                    // everything is refreshed.
                    Utilities.Functions.RozdelenieUhrad2013(true);
                    if (!RT.Empty(Global.Functions.G_RODCIS_CMB))
                    {
                        RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "AktualizujVsetko", Global.Functions.G_RODCIS_CMB, false, true);
                    }
                    else if (!Global.Functions.G_THINK)
                    {
                        RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "AktualizujVsetko", __Usual._NIL, false);
                    }

                }

                RT.__InternalSend((__Usual)Global.Functions.oEvidOknoBr, "NastavPrav");
                // Keeps at most 16 characters of G_VERSION starting at the first occurrence of
                // G_ROK. For example, "Abc 2023 x" with G_ROK "2023" yields "2023 x".
                pr1 = Core.Left(Core.AllTrim(RT.SubStr(Global.Functions.G_VERSION, Core.At(Global.Functions.G_ROK, Global.Functions.G_VERSION))), 16);
                // The journal entry gets the timestamp, CCODE, G_NEZNAMY_9 as a number, two "Š"
                // markers, up to 10 characters of the machine name plus the version fragment, and
                // G_MAXSTART, and is committed right after.
                RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "P_Zurnal", Utilities.Functions.ZistiTimeStamp(), Global.Functions.CCODE, RT.Val(Global.Functions.G_NEZNAMY_9), "Š", "Š", Core.Left(Core.AllTrim(Core.NetName()), 10) + " " + pr1, Global.Functions.G_MAXSTART);
                RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit");
                // Runs only with G_POSTA on and G_ROK equal to the current calendar year. It marks
                // the year's documents with the first G_INDKS code, a mail number and no state yet
                // as sent when their rodcis is in EvidStmt and the mail register has that number
                // as outgoing for the year.
                if (Global.Functions.G_POSTA && __Usual.__InexactEquals(RT.Val(Global.Functions.G_ROK), RT.Year(RT.Today())))
                {
                    pr1 = "Update doklady set StavRegZaznamu='Odoslaná'";
                    pr1 = (string)((__Usual)pr1 + (" where ks='" + Global.Functions.G_INDKS[0] + "' and  a_rok='" + Global.Functions.G_ROK + "' and Len(cisposta)>0 and Len(StavRegZaznamu)=0 "));
                    pr1 = pr1 + " and rodcis in (" + Global.Functions.EvidStmt + ")";
                    pr1 = pr1 + " and cisposta in (select evc_zaznam_rok from " + Global.Functions.G_POSTA_DATABAZA + ".dbo.R_ZAZNAM where rok_dennik=" + Global.Functions.G_ROK + " and smer_posty='O' and stav_podatelna='O')";
                    // A failed StmtExec rolls back this update; success commits it separately from
                    // the journal commit above.
                    if (!RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "StmtExec", pr1))
                    {
                        RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "Rollback");
                    }
                    else
                    {
                        RT.__InternalSend((__Usual)Global.Functions.oShellOkno, "Commit");
                    }

                }

            }

            return __Usual._NIL;
        }

    }
}
