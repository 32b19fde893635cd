/*
 * Builds a per-person balance report ("stavová zostava") and, in its total modes, writes one
 * computed balance row per person to a database table. It opens a DialogPredmet to read the cutoff
 * date, subject filter and blocked categories, unless pDruh is "test" or "celkový výmer", which
 * skip the dialog. It then fills shared arrays by running SQL selects over evidpopl, the
 * G_DBUHRADY table, doklady, nedopl and dovpredpis. Next it calls one helper per category
 * (predpis, splátky, nedoplatok, dovpredpis, SU, úrok, pokuta), and the helpers add their amounts
 * to those same arrays. Finally it sums each aZostatky row and inserts it into ZostatkyZostava or
 * G_VYMERC. The caller gets back true, false or an __Array, and a finally block copies changed
 * arguments back into the argument array.
 */
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// Arguments arrive positionally in x, in the order the attribute lists them. Any missing
        /// trailing argument becomes NIL. The finally block at the end writes the changed values
        /// back into x, so a caller passing the array sees the defaults and any values the dialog
        /// changed. Only elements 1–5, 7 and 8 are written back; psumarnazostava (x[0]) and pKS
        /// (x[6]) never are.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "psumarnazostava", "pDruh", "pIbaNenulove", "pPohladavkyZostava", "pZohladnenieDokladov", "pExcel", "pKS", "pDatumDo", "pDruhExe" })]
        public static __Usual StavovaZostava(params __Usual[] x)
        {
            // These come from the dialog's E_SUMAR and E_EXCEL, not from psumarnazostava or
            // pExcel. On the "test" and "celkový výmer" paths no dialog is opened, so both stay
            // false.
            var sumarnaZostava = false; var excel = false;
            // The first three are per-row totals used only by the final summary loop. They stay 0
            // unless the "Pohľadávky" split branch runs, and that branch either runs for every
            // non-zero row of a run or for none.
            var insumTu = default(__Float); var exSumTu = default(__Float); var innezTu = default(__Float);
            var lnSaldo = default(__Float); var innezSum = default(__Float);
            int i;
            // A null argument array counts as zero arguments, so every parameter below falls back
            // to NIL instead of indexing a null array.
            var paramCount = x == null ? 0 : x.Length;
            var psumarnazostava = paramCount >= 1 ? x[0] : __Usual._NIL;
            var pDruh = paramCount >= 2 ? x[1] : __Usual._NIL;
            var pIbaNenulove = paramCount >= 3 ? x[2] : __Usual._NIL;
            var pPohladavkyZostava = paramCount >= 4 ? x[3] : __Usual._NIL;
            var pZohladnenieDokladov = paramCount >= 5 ? x[4] : __Usual._NIL;
            var pExcel = paramCount >= 6 ? x[5] : __Usual._NIL;
            var pKS = paramCount >= 7 ? x[6] : __Usual._NIL;
            var pDatumDo = paramCount >= 8 ? x[7] : __Usual._NIL;
            var pDruhExe = paramCount >= 9 ? x[8] : __Usual._NIL;
            // A space-separated list of category tokens the user chose to leave out, for example
            // "UROK SU ". Later steps test it with At, a substring search. This works only because
            // no token occurs inside another; UROK, SU, PREDPIS, SPLATKY, NEDOPL, DOVPREDP and
            // POKUTA are all distinct as substrings.
            var lcUhrady = "";

            var lhString = "";
            var llExist = false;
            var lcMessage = "";
            var lcStmt = "";
            var lcDate = "";
            var lcZohlRodcis = "";
            var lcLog = "";
            var lcPrieazvisko = "";
            var lcMeno = "";
            var lcTitul = "";
            var lcNazov_1 = "";
            var lcStmtWhere = "";
            var lcStmtPovUcel = "";

            // The sentinel "xxx" is replaced by "exe_celkový_výmer" only when pDruh had that
            // value. pDruh is later rewritten to "celkový výmer", and lcSlave is the only
            // remaining way to tell the two origins apart.
            var lcSlave = "xxx";
            // Set to "Pohľadávky" only on the exe_celkový_výmer dialog path. Together with lcSlave
            // it enables the in/out split check in the summary loop.
            var lcDruh = "";
            // When true, no cutoff date is applied. Every later use of CToD(lcDate) is guarded by
            // llDatumRovno == false, because lcDate then holds the text "bezdatumu".
            var llDatumRovno = false;
            var llPohladavky = false;
            // Set from pZohladnenieDokladov or from the dialog's E_ZohladnenieDokladov. When true
            // (and not in test mode), NepriradeneDoklady runs before any data is loaded.
            var llBezUhrad = false;
            object dialog;
            SQLSelect oSel = null;
            int lnCount;
            int lnRecCount;
            int lnPocet;
            uint lnExist;
            var lrodcis = 0;
            var lrodcis2 = 0;
            var ldovpredpisks = "";
            __Array aResult;

            try
            {
                // The monitor call logs the entry together with pDruh before any argument is
                // defaulted, so a NIL pDruh is logged as NIL.
                UtilityFunctions.Functions.MONITOR("**************StavovaZostava", pDruh);
                // aExistRodcis is shared module state and is cleared at the start of every run.
                aExistRodcis = new __Array();
                // NIL flags are replaced with false or "" here so the later (bool) and (string)
                // casts and the Lower(...) calls have a typed value. psumarnazostava, pExcel, pKS
                // and pDatumDo get no default; pKS is only ever tested with IsNil before use.
                if (pDruh.IsNil)
                {
                    pDruh = "";
                }

                if (pIbaNenulove.IsNil)
                {
                    pIbaNenulove = false;
                }

                if (pPohladavkyZostava.IsNil)
                {
                    pPohladavkyZostava = false;
                }

                if (pZohladnenieDokladov.IsNil)
                {
                    pZohladnenieDokladov = false;
                }

                if (pDruhExe.IsNil)
                {
                    pDruhExe = "";
                }


                // These shared result arrays are reset for each run. The category helpers called
                // further down fill them, and the callers of this function read them afterwards.
                aStavovaZostavaPoplatnik = new __Array();
                aStavovaZostavaPredpis = new __Array();
                aStavovaZostavaNedopl = new __Array();
                aStavovaZostavaBP2 = new __Array();
                aStavovaZostavaSplatky = new __Array();

                // This guard runs before any dialog or query. When G_KSHlavnySubor is set, a
                // message is shown and false is returned.
                if (Global.Functions.G_KSHlavnySubor)
                {
                    UtilityFunctions.Functions.OZT("Upozornenie", "Dralatix - Verej nie je zapojené (použiť parkovanie,ibaverej)");
                    return false;
                }

                // The "test" and "celkový výmer" modes skip the dialog entirely. They take the
                // date from G_DATUMDO and the flags from the arguments. lcMessage and lcUhrady
                // stay empty, so no subject filter applies and no category is blocked.
                if (__Usual.__InexactEquals(pDruh, "test"))
                {
                    lcDate = DToC(Global.Functions.G_DATUMDO);
                    llDatumRovno = false;
                    llPohladavky = (bool) pIbaNenulove;
                    llBezUhrad = (bool) pZohladnenieDokladov;
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    lcDate = DToC(Global.Functions.G_DATUMDO);
                    llDatumRovno = false;
                    llPohladavky = (bool) pIbaNenulove;
                    llBezUhrad = (bool) pZohladnenieDokladov;
                }
                else
                {
                    // The dialog variant depends on pDruh and pDruhExe. For exe_celkový_výmer with
                    // pPohladavkyZostava, the flag is cleared here, so later steps take the plain
                    // status path rather than the receivables path. lcDruh records the original
                    // request for the summary check.
                    if (Lower((string) pDruh) == "exe_celkový_výmer" && (bool) pPohladavkyZostava)
                    {
                        dialog = new DialogPredmet(Global.Functions.oShellOkno, "ZostatkyZostava");
                        pPohladavkyZostava = false;

                        lcDruh = "Pohľadávky";
                    }

                    else if (Lower((string) pDruh) == "zmluvybp2")
                    {
                        dialog = new DialogPredmet(Global.Functions.oShellOkno, "zmluvybp2");
                    }
                    else if (Lower((string) pDruh) == "zmluvybds")
                    {
                        // With KS "46" this dialog is never shown (see the show step below).
                        // E_EXCEL and E_DATUMDO are therefore preset from the arguments so the
                        // values read back later come from the caller.
                        if (!pKS.IsNil && __Usual.__InexactEquals(pKS, "46"))
                        {
                            dialog = new DialogPredmet(Global.Functions.oShellOkno, "zmluvybds46");
                            IVarPut(dialog, "E_EXCEL", pExcel);

                            IVarPut(dialog, "E_DATUMDO", pDatumDo);
                        }
                        else
                        {
                            dialog = new DialogPredmet(Global.Functions.oShellOkno, "zmluvybds43");
                        }
                    }

                    else if (__Usual.__InexactEquals(pDruhExe, "OPRAVKY-NMESTO"))
                    {
                        dialog = new DialogPredmet(Global.Functions.oShellOkno, "Opravky");
                    }

                    else
                    {
                        // This is the default dialog, named after whether a receivables report
                        // (pPohladavkyZostava) or a plain status report was requested.
                        dialog = new DialogPredmet(Global.Functions.oShellOkno,
                            (bool) pPohladavkyZostava == false ? "StavovaZostava" : "Zostava pohľadávok");
                    }


                    // The argument passed to NaplnBox depends on the G_VERSION value and the first
                    // G_FORMAT_BEZ_ROK entry. The same three version/format combinations decide
                    // later how the chosen subject becomes an SQL condition.
                    if (Global.Functions.G_VERSION == "Staré Mesto" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
                    {
                        __InternalSend(dialog, "NaplnBox", "koef");
                    }
                    else if (Global.Functions.G_VERSION == "Dralatix" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP"))
                    {
                        __InternalSend(dialog, "NaplnBox", "ciszmlbyt");
                    }
                    else if (Global.Functions.G_VERSION == "Ixtevik" && Left((string) Global.Functions.G_FORMAT_BEZ_ROK[0], 6) == "ZMLUVY")
                    {
                        __InternalSend(dialog, "NaplnBox");
                    }
                    else
                    {
                        __InternalSend(dialog, "NaplnBox", "");
                    }

                    // With KS "46" the dialog is only constructed and filled, never shown. Every
                    // E_ value read below is then either preset or the dialog's own initial value.
                    if (!pKS.IsNil && __Usual.__InexactEquals(pKS, "46"))
                    {
                    }
                    else
                    {
                        __InternalSend(dialog, "show");
                    }

                    // With KS "43" the date entered in the dialog is copied back into pDatumDo.
                    // The finally block then hands it to the caller through x[7].
                    if (!pKS.IsNil && __Usual.__InexactEquals(pKS, "43"))
                    {
                        pDatumDo = IVarGet(dialog, "E_DATUMDO");
                    }

                    // When E_NAVRAT is true the run stops before any query. The contract kinds
                    // "zmluvybp2" and "zmluvybds" return a null __Array, and all other kinds
                    // return false.
                    if ((bool) IVarGet(dialog, "E_NAVRAT"))
                    {
                        if (Lower((string) pDruh) == "zmluvybp2" || Lower((string) pDruh) == "zmluvybds")
                        {
                            return (__Array) null;
                        }
                        else
                        {
                            return false;
                        }
                    }

                    // An empty date in the dialog means today, so lcDate is never an empty string
                    // on the dialog path.
                    if (__Usual.__InexactEquals(IVarGet(dialog, "E_DATUMDO"), __Date.NullDate()))
                    {
                        lcDate = DToC(Today());
                    }
                    else
                    {
                        lcDate = DToC((__Date) IVarGet(dialog, "E_DATUMDO"));
                    }

                    sumarnaZostava = (bool) IVarGet(dialog, "E_SUMAR");
                    excel = (bool) IVarGet(dialog, "E_EXCEL");
                    // No subject filter applies when the dialog has no subject, "všetky" was
                    // chosen, or the kind is zmluvybds. Otherwise lcMessage becomes an SQL
                    // predicate on one column, chosen by version and format, with single quotes
                    // doubled. For example, subject A'B gives " predmet='A''B'". A version/format
                    // combination outside the three known ones shows a message and returns false.
                    if (Empty(IVarGet(dialog, "E_TypZmluvy")) ||
                        __Usual.__InexactEquals(IVarGet(dialog, "E_TypZmluvy"), "všetky") || Lower((string) pDruh) == "zmluvybds")
                    {
                        GZmluvyPredmet = "";
                    }
                    else
                    {
                        lcMessage = (string) IVarGet(dialog, "E_TypZmluvy");
                        GZmluvyPredmet = lcMessage;
                        Global.Functions.G_TALMELOR_RP2HLAV += "       " + lcMessage;
                        if (Global.Functions.G_VERSION == "Dralatix" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "ZMLUVYBP"))
                        {
                            lcMessage = " pov_ucel='" + StrTran(lcMessage, "'", "''") + "'";
                        }
                        else if (Global.Functions.G_VERSION == "Ixtevik" && Left((string) Global.Functions.G_FORMAT_BEZ_ROK[0], 6) == "ZMLUVY")
                        {
                            lcMessage = " predmet='" + StrTran(lcMessage, "'", "''") + "'";
                        }
                        else if (Global.Functions.G_VERSION == "Staré Mesto" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ"))
                        {
                            lcMessage = " popis like '%" + StrTran(lcMessage, "'", "''") + "%'";
                        }
                        else
                        {
                            UtilityFunctions.Functions.OZT("Predmet:" + lcMessage, "Nastav podmienku xxx=predmet");
                            return false;
                        }
                    }

                    // llPohladavky comes from E_IbaNenulove but is forced to true for zmluvybds,
                    // whatever the dialog shows.
                    llDatumRovno = (bool) IVarGet(dialog, "E_BEZDATUMU");
                    llPohladavky = (bool) IVarGet(dialog, "E_IbaNenulove");
                    if (Lower((string) pDruh) == "zmluvybds")
                    {
                        llPohladavky = true;
                    }


                    llBezUhrad = (bool) IVarGet(dialog, "E_ZohladnenieDokladov");

                    // Each checked E_Blokuj… box appends one token with a trailing space. The
                    // tokens later both remove druh codes from the úhrady query and skip the
                    // matching category helper.
                    if ((bool) IVarGet(dialog, "E_BlokujUrok"))
                    {
                        lcUhrady += "UROK ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujSU"))
                    {
                        lcUhrady += "SU ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujPredpis"))
                    {
                        lcUhrady += "PREDPIS ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujSplatky"))
                    {
                        lcUhrady += "SPLATKY ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujNedopl"))
                    {
                        lcUhrady += "NEDOPL ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujDovPredpis"))
                    {
                        lcUhrady += "DOVPREDP ";
                    }

                    if ((bool) IVarGet(dialog, "E_BlokujPokutu"))
                    {
                        lcUhrady += "POKUTA ";
                    }

                    // For pDruhExe "OPRAVKY-NMESTO" the dialog's choices are replaced. Every
                    // category except NEDOPL is blocked, so only the nedoplatok step and the
                    // overpayment query stay active.
                    if (__Usual.__InexactEquals(pDruhExe, "OPRAVKY-NMESTO"))
                    {
                        lcUhrady = "UROK SU PREDPIS SPLATKY DOVPREDP POKUTA ";
                    }

                    // The report header is rebuilt from scratch here on both branches.
                    if (llDatumRovno == false)
                    {
                        Global.Functions.G_TALMELOR_RP2HLAV = "Zostava k dátumu " + lcDate;
                        // For one version/format pair, the LIKE wrapper is removed so the header
                        // shows the bare subject. For example, lcMessage " popis like '%abc%'"
                        // first adds " abc%'" after four spaces. The second StrTran then drops
                        // "%'" and prepends four more spaces.
                        if (Global.Functions.G_VERSION == "Staré Mesto" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ") && !Empty(lcMessage))
                        {
                            Global.Functions.G_TALMELOR_RP2HLAV += "    " + StrTran(lcMessage, "popis like '%", "");
                            Global.Functions.G_TALMELOR_RP2HLAV = "    " + StrTran(Global.Functions.G_TALMELOR_RP2HLAV, "%'", "");
                        }
                    }
                    else
                    {
                        // In this case lcDate holds a marker instead of a date. Every query and
                        // comparison that uses lcDate as a date is guarded by llDatumRovno ==
                        // false.
                        Global.Functions.G_TALMELOR_RP2HLAV = "Zostava ";
                        lcDate = "bezdatumu";
                    }

                    // This debug line uses the argument psumarnazostava, not the dialog's
                    // sumarnaZostava, so the two can disagree in the log.
                    UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 1", "Call from TalmelorEXE",
                        "pDruh=" + pDruh + " sumárna=" + ((bool) psumarnazostava ? "ano" : "nie") + " ibanenulové=" +
                        ((bool) pIbaNenulove ? "ano" : "nie") + " zohľ.dokladov=" + (llBezUhrad ? "ano" : "nie"));


                    // When E_NOVAZOSTAVA is false, no new data is computed. A summary request for
                    // a receivables report writes PohladavkyZostava from existing data and returns
                    // false; every other case returns true at once.
                    if (!(bool) IVarGet(dialog, "E_NOVAZOSTAVA"))
                    {
                        if (sumarnaZostava)
                        {
                            if ((bool) pPohladavkyZostava)
                            {
                                StavovaZostavaWrite("PohladavkyZostava", lcMessage, lcDate);

                                return false;
                            }
                        }

                        return true;
                    }

                    // G_TALMELOR_RP2ORDER holds the report's sort order and is set only on the
                    // dialog path, after the user has chosen to build a new report.
                    Global.Functions.G_TALMELOR_RP2ORDER = "poplatnik1,rodcis,tried,druh,popis";
                }


                // The progress window is shown before the long steps. Each later loop re-shows it
                // with its own caption and hides it when finished or cancelled.
                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "NepriradeneDoklady", "Čakaj - pracujem", true);


                // Unassigned documents are handled only when requested and not in test mode. A
                // false result aborts the run before any data is loaded.
                if (llBezUhrad && __Usual.__InexactNotEquals(pDruh, "test"))
                {
                    if (NepriradeneDoklady() == false)
                    {
                        return false;
                    }
                }

                // The exe variant is folded into "celkový výmer" from here on, so every later
                // branch on pDruh treats both alike. lcSlave keeps the difference for the Create
                // step and the final inserts.
                if (__Usual.__InexactEquals(pDruh, "exe_celkový_výmer"))
                {
                    lcSlave = (string) pDruh;
                    pDruh = "celkový výmer";
                }

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 2", "Call from btnAktual",
                    "pDruh=" + pDruh + " ldruh=" + lcSlave + "  PohladavkyZostava=" + ((bool) pPohladavkyZostava ? "áno" : "nie"));

                // This picks the routine that prepares the output storage. A plain celkový výmer
                // (not from the exe) needs none. A summary goes to ZostatkyZostavaCreate, which
                // matches the later insert into ZostatkyZostava. A receivables report and a plain
                // status report each use their own Create routine, and any false result aborts.
                if (__Usual.__InexactEquals(pDruh, "celkový výmer") && lcSlave != "exe_celkový_výmer")
                {
                }
                else if ((bool) psumarnazostava)
                {
                    if (ZostatkyZostavaCreate() == false)
                    {
                        return false;
                    }
                }
                else if ((bool) pPohladavkyZostava)
                {
                    if (PohladavkyVrakunaCreate() == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (StavovaZostavaCreate() == false)
                    {
                        return false;
                    }
                }


                // The three parallel balance arrays are rebuilt below, one row per person, only
                // when psumarnazostava is set.
                aZostatky = new __Array();
                aZostatky_in = new __Array();
                aZostatky_out = new __Array();

                // When GdprOptions contains "rcico", the rc column is read through the Crypt
                // function in the database named by CryptSource. It is aliased back to rc, so the
                // field reads below stay the same in both cases.
                if (At("rcico", Global.Functions.GdprOptions) != 0)
                {
                    lcStmt = "select rodcis,[" + Global.Functions.CryptSource +
                             "].[dbo].[Crypt](RTrim(rc),31)  as rc,priezvisko,prav,ulica,titul,meno from evidpopl where rodcis in (" +
                             Global.Functions.EvidStmt + ")";
                }
                else
                {
                    lcStmt =
                        "select rodcis,rc,priezvisko,prav,ulica,titul,meno from evidpopl where rodcis in (" +
                        Global.Functions.EvidStmt + ")";
                }

                // With a subject filter, only persons that have at least one matching row in the
                // table named by G_FORMAT[0] are loaded.
                if (!Empty(lcMessage))
                {
                    lcStmt = (string) (lcStmt + " and rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " where " + lcMessage +
                                       ")");
                }

                // The order by priezvisko and rodcis fixes the order of aRodcis, aUlica, aRcIco,
                // Names and the aZostatky rows, so index i refers to the same person in every one
                // of them.
                lcStmt += " order by priezvisko,rodcis";
                oSel = new SQLSelect(lcStmt, Global.Functions.oSpojenie1);
                oSel.Execute();
                // A failed select shows its error through ShowSelError_xide and ends the run with
                // false. Each later select is handled the same way.
                if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                {
                    return false;
                }


                // These four arrays are filled in step for every row, so they stay the same length
                // and aligned by index.
                aUlica = new __Array();
                aRodcis = new __Array();
                Names = new __Array();
                aRcIco = new __Array();
                lnCount = 0;
                lnRecCount = (int) oSel.RecCount;
                while (!(bool) oSel.EoF)
                {
                    lnCount++;
                    // Cancelling stops the loop but not the run. Processing continues with the
                    // persons read so far. The other load loops behave the same way.
                    if ((bool) __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Canceled"))
                    {
                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                        break;
                    }


                    __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "Naplnenie aZostatky z Evidpopl",
                        Str(lnCount) + " / " + Str(lnRecCount), true);
                    AAdd(aRodcis, oSel.FIELDGET(FieldNames._rodcis));
                    AAdd(aUlica, AllTrim((string) oSel.FIELDGET(FieldNames._ulica)));
                    AAdd(aRcIco, AllTrim((string) oSel.FIELDGET(FieldNames._rc)));

                    lcPrieazvisko = AllTrim((string) oSel.FIELDGET(FieldNames._priezvisko));
                    // When prav holds ".F.", the display name is priezvisko, meno and titul joined
                    // by single spaces, giving "A B C". Otherwise priezvisko alone is used.
                    if (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._prav), ".F."))
                    {
                        lcMeno = AllTrim((string) oSel.FIELDGET(FieldNames._meno));
                        lcTitul = AllTrim((string) oSel.FIELDGET(FieldNames._titul));
                        lcNazov_1 = lcPrieazvisko + " " + lcMeno + " " + lcTitul;
                    }
                    else
                    {
                        lcNazov_1 = lcPrieazvisko;
                    }

                    AAdd(Names, lcNazov_1);
                    // In summary mode each person gets a row in aZostatky, aZostatky_in and
                    // aZostatky_out: rodcis, rc, name and street, followed by eight numeric slots
                    // starting at 0. The category helpers add amounts into these slots, and the
                    // summary loop reads 0-based slots 4 to 10.
                    if ((bool) psumarnazostava)
                    {
                        AAdd(aZostatky, new __Array(new __Usual[] {
                            oSel.FIELDGET(FieldNames._rodcis),
                            AllTrim((string) oSel.FIELDGET(FieldNames._rc)),
                            lcNazov_1,
                            AllTrim((string) oSel.FIELDGET(FieldNames._ulica)),
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0}));
                        AAdd(aZostatky_in, new __Array(new __Usual[] {
                            oSel.FIELDGET(FieldNames._rodcis),
                            AllTrim((string) oSel.FIELDGET(FieldNames._rc)),
                            lcNazov_1,
                            AllTrim((string) oSel.FIELDGET(FieldNames._ulica)),
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0}));
                        AAdd(aZostatky_out, new __Array(new __Usual[] {
                            oSel.FIELDGET(FieldNames._rodcis),
                            AllTrim((string) oSel.FIELDGET(FieldNames._rc)),
                            lcNazov_1,
                            AllTrim((string) oSel.FIELDGET(FieldNames._ulica)),
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0,
                            0}));
                    }

                    oSel.Skip();
                }

                oSel.Close();
                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 3", "Call from btnAkrual",
                    "Príprava aRodcis,aUlica,aNazov z Evidpopl,predmet=" + StrTran(lcMessage, "'", ""));

                // lhString becomes the SQL list of KS codes that limits every query below. From
                // year 2013 on with G_DANZNEHN, a preset list is used. Otherwise a single quoted
                // pKS is used if one was given, or else all G_INDKS entries trimmed and quoted.
                // For example, G_INDKS {"43","46"} gives ('43','46').
                if (Val(Global.Functions.ReportYear) >= 2013 && Global.Functions.G_DANZNEHN)
                {
                    lhString = Global.Functions.G_KSUHRADYDZN2013;
                }
                else if (!pKS.IsNil)
                {
                    lhString = "(" + "'" + StrTran(pKS, "'", "''") + "'" + ")";
                }
                else
                {
                    lhString = "(" + "'";
                    for (i = 1; i <= ((int) Global.Functions.G_INDKS.Length); i++)
                    {
                        if (i > 1)
                        {
                            lhString += ",'";
                        }

                        lhString += AllTrim((string) Global.Functions.G_INDKS[checked(i - 1)]) + "'";
                    }

                    lhString += ")";
                }

                // This loads úhrady rows for the known persons, limited to the KS list and the
                // G_Okruh condition. Unless the date is ignored, only rows with datprev on or
                // before lcDate are kept; SQL Server style 103 reads both dates day first.
                lcStmt = "select rodcis,rodcis1,druh,suma,datuhr,kspopl from " + Global.Functions.G_DBUHRADY +
                         " where rodcis in (" + Global.Functions.EvidStmt + ")";

                lcStmt += " and kspopl in " + lhString;

                lcStmt = (string) (lcStmt +
                                   " and " + Global.Functions.G_Okruh);

                if (llDatumRovno == false)
                {
                    lcStmt = lcStmt + " and convert(datetime,datprev,103)<=convert(datetime,'" + lcDate + "',103)";
                }

                if (!Empty(lcMessage))
                {
                    lcStmt = (string) (lcStmt +
                                       " and rodcis in (select rodcis from " + Global.Functions.G_FORMAT[0] + " where " +
                                       lcMessage + ")");
                }

                if (llExist)
                {
                    lcStmt = lcStmt + " and rodcis in (select rodcis from " + Global.Functions.G_VYMERC + " where saldo<>0)";
                }

                // The contract kinds always leave out druh 3 and 4, in addition to anything
                // blocked in the dialog.
                if (Lower((string) pDruh) == "zmluvybp2" || Lower((string) pDruh) == "zmluvybds")
                {
                    lcStmt += " and druh not in ('3','4')";
                }

                // Each blocked token removes its druh codes from the úhrady rows: DOVPREDP removes
                // 3, UROK removes 4, SU removes 7, PREDPIS or SPLATKY remove blank and 6, NEDOPL
                // removes 9, and POKUTA removes 8.
                if (At("DOVPREDP", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('3')";
                }

                if (At("UROK", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('4')";
                }

                if (At("SU", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('7')";
                }

                if (At("PREDPIS", lcUhrady) > 0 || At("SPLATKY", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('','6')";
                }

                if (At("NEDOPL", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('9')";
                }

                if (At("POKUTA", lcUhrady) != 0)
                {
                    lcStmt += " and druh not in ('8')";
                }

                lcStmt += " order by rodcis,rodcis1";
                oSel = new SQLSelect(lcStmt, Global.Functions.oSpojenie1);
                oSel.Execute();
                if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                {
                    return false;
                }


                // Both arrays receive identical six-element rows: rodcis, rodcis1, druh, suma,
                // datuhr and trimmed kspopl. They are ordered by rodcis and rodcis1 from the
                // query.
                auhrRodcisDo = new __Array();
                aStavovaZostavaUhrady = new __Array();
                lnCount = 0;
                lnRecCount = (int) oSel.RecCount;
                while (!(bool) oSel.EoF)
                {
                    lnCount++;
                    if ((bool) __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Canceled"))
                    {
                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                        break;
                    }


                    __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "Naplnenie aZostatky z Úhrad",
                        Str(lnCount) + " / " + Str(lnRecCount), true);
                    // With a subject filter, druh "6" or blank rows are kept only if G_FORMAT[0]
                    // has a subject row for the same rodcis and rodcis1. The Skip before continue
                    // is required; without it the loop would test the same record forever.
                    if (!Empty(lcMessage) &&
                        (__Usual.__InexactEquals(oSel.FIELDGET(FieldNames._druh), "6") || __Usual.__InexactEquals(oSel.FIELDGET(FieldNames._druh), " ")))
                    {
                        lnPocet = (int) UtilityFunctions.Functions.SelectPocet(Global.Functions.G_FORMAT[0],
                            lcMessage + " and rodcis=" + AllTrim(Str(oSel.FIELDGET(FieldNames._rodcis))) +
                            " and rodcis1=" + AllTrim(Str(oSel.FIELDGET(FieldNames._rodcis1))));
                        if (lnPocet == 0)
                        {
                            oSel.Skip();
                            continue;
                        }
                    }

                    // For one version/format pair with a subject filter, druh "9" rows are kept
                    // only when a nedopl row exists for the report year, the KS list and the same
                    // rodcis and rodcis1, and its pair matches the subject.
                    if (Global.Functions.G_VERSION == "Dralatix" && Global.Functions.G_FORMAT_BEZ_ROK[0] == "ZMLUVYBP")
                    {
                        if (!Empty(lcMessage) && __Usual.__InexactEquals(oSel.FIELDGET(FieldNames._druh), "9"))
                        {
                            lcZohlRodcis = "a_rok='" + Global.Functions.ReportYear + "' and ks in " + lhString;

                            lcZohlRodcis = lcZohlRodcis + " and rodcis=" + AllTrim(Str(oSel.FIELDGET(FieldNames._rodcis)));
                            lcZohlRodcis = lcZohlRodcis + " and rodcis1=" + AllTrim(Str(oSel.FIELDGET(FieldNames._rodcis1)));
                            // STR in SQL Server pads a number to a fixed width, so str(a)+str(b)
                            // compares a rodcis pair as one key. Without the padding, pairs such
                            // as 1,23 and 12,3 would produce the same string.
                            lcZohlRodcis = (string) (lcZohlRodcis + " and str(rodcis)+str(rodcis2) in (select str(rodcis)+" +
                                                     "str(rodcis1) " + "from " + Global.Functions.G_FORMAT[0] + " where " +
                                                     lcMessage + ")");
                            lnPocet = (int) UtilityFunctions.Functions.SelectPocet("nedopl", lcZohlRodcis);
                            if (lnPocet == 0)
                            {
                                oSel.Skip();
                                continue;
                            }
                        }
                    }

                    AAdd(auhrRodcisDo, new __Array(new __Usual[] {
                        oSel.FIELDGET(FieldNames._rodcis),
                        oSel.FIELDGET(FieldNames._rodcis1),
                        oSel.FIELDGET(FieldNames._druh),
                        oSel.FIELDGET(FieldNames._suma),
                        oSel.FIELDGET(FieldNames._datuhr),
                        AllTrim((string) oSel.FIELDGET(FieldNames._kspopl))}));
                    AAdd(aStavovaZostavaUhrady, new __Array(new __Usual[] {
                        oSel.FIELDGET(FieldNames._rodcis),
                        oSel.FIELDGET(FieldNames._rodcis1),
                        oSel.FIELDGET(FieldNames._druh),
                        oSel.FIELDGET(FieldNames._suma),
                        oSel.FIELDGET(FieldNames._datuhr),
                        AllTrim((string) oSel.FIELDGET(FieldNames._kspopl))}));
                    oSel.Skip();
                }

                oSel.Close();
                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 4", "za úhrady",
                    "Počet aStavovaZostavaUhrady=" +
                    AllTrim(Str(Len(aStavovaZostavaUhrady))) + "  Predmet=" +
                    StrTran(lcMessage, "'", "") + "  ks=" + StrTran(lhString, "'", ""));


                // This loads document rows per person, limited by G_RokPodmienka and the KS list.
                // The subject pair filter applies only when G_DANZNEHN is off.
                lcStmt = "select rodcis,rodcis2,tmst,druhpredpisu,datprav1,ks,datum from doklady where rodcis in (" +
                         Global.Functions.EvidStmt + ")";
                lcStmt += " and " + Global.Functions.G_RokPodmienka;

                lcStmt = lcStmt + " and ks in " + lhString;

                if (!Global.Functions.G_DANZNEHN && !Empty(lcMessage))
                {
                    lcStmt = (string) (lcStmt +
                                       " and str(rodcis)+str(rodcis2) in (select str(rodcis)+str(rodcis1) from " +
                                       Global.Functions.G_FORMAT[0] + " where " + lcMessage + ")");
                }

                lcStmt += " order by rodcis,rodcis2";
                oSel = new SQLSelect(lcStmt, Global.Functions.oSpojenie1);
                oSel.Execute();
                if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                {
                    return false;
                }


                aDokladRodcis = new __Array();
                lnCount = 0;
                lnRecCount = (int) oSel.RecCount;
                while (!(bool) oSel.EoF)
                {
                    lnCount++;
                    if ((bool) __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Canceled"))
                    {
                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                        break;
                    }


                    __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "Naplnenie aDokladRodcis",
                        Str(lnCount) + " / " + Str(lnRecCount), true);
                    // The row order differs from the select order: rodcis, rodcis2, druhpredpisu,
                    // datprav1, trimmed ks, datum, and tmst last.
                    AAdd(aDokladRodcis, new __Array(new __Usual[] {
                        oSel.FIELDGET(FieldNames._rodcis),
                        oSel.FIELDGET(FieldNames._rodcis2),
                        oSel.FIELDGET(FieldNames._druhpredpisu),
                        oSel.FIELDGET(FieldNames._datprav1),
                        AllTrim((string) oSel.FIELDGET(FieldNames._ks)),
                        oSel.FIELDGET(FieldNames._datum),
                        oSel.FIELDGET(FieldNames._tmst)}));
                    oSel.Skip();
                }

                oSel.Close();
                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 5", "za Príprava dokladov",
                    "Počet dokladov=" + AllTrim(Str(Len(aDokladRodcis))) + "  Predmet=" +
                    StrTran(lcMessage, "'", "") + "  ks=" + StrTran(lhString, "'", ""));


                // aPreplatokRodcis collects overpayments keyed by rodcis, rodcis2 and ks. It stays
                // empty when the cutoff date lies before 1 January of ReportYear, or when NEDOPL
                // is blocked.
                aPreplatokRodcis = new __Array();
                if ((llDatumRovno == false && CToD(lcDate) < CToD("01.01." + Global.Functions.ReportYear)) ||
                    At("NEDOPL", lcUhrady) != 0)
                {
                }
                else
                {
                    // Only non-zero preplatok rows are loaded. With a cutoff, datvyrub must be on
                    // or before lcDate.
                    lcStmt = "select rodcis,rodcis2,preplatok,ks from nedopl where " + Global.Functions.G_RokPodmienka +
                             " AND ks in " + lhString + " and rodcis in (" + Global.Functions.EvidStmt + ")";
                    lcStmt = lcStmt + " and preplatok<>0";
                    if (llDatumRovno == false)
                    {
                        lcStmt = lcStmt + " and convert(datetime,datvyrub,103)<=convert(datetime,'" + lcDate + "',103)";
                    }

                    if (Global.Functions.G_DANZNEHN == false && !Empty(lcMessage))
                    {
                        lcStmt = (string) (lcStmt +
                                           " and str(rodcis)+str(rodcis2) in (select str(rodcis)+" +
                                           "str(rodcis1) " + "from " + Global.Functions.G_FORMAT[0] + " where " +
                                           lcMessage + ")");
                    }

                    lcStmt += " order by rodcis,rodcis2";
                    oSel = new SQLSelect(lcStmt, Global.Functions.oSpojenie1);
                    oSel.Execute();
                    if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                    {
                        return false;
                    }

                    lnCount = 0;
                    lnRecCount = (int) oSel.RecCount;
                    while (!(bool) oSel.EoF)
                    {
                        lnCount++;
                        if ((bool) __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Canceled"))
                        {
                            __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                            break;
                        }


                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show",
                            "Naplnenie aPreplatokRodcis", Str(lnCount) + " / " + Str(lnRecCount), true);
                        // AScan returns the 1-based position of the first row with the same
                        // rodcis, rodcis2 and trimmed ks, or 0 if there is none; hence the -1 when
                        // indexing. A match adds to the stored amount, so rows of 10 and 5 for one
                        // key become a single entry of 15. The string argument is the block's
                        // source text; the lambda does the matching.
                        lnExist = AScan(aPreplatokRodcis,
                            new CodeBlock(new Evaluator<__Usual, __Usual>(row =>
                                    __Usual.__InexactEquals(((__Array) row)[0], oSel.FIELDGET(FieldNames._rodcis)) &&
                                    __Usual.__InexactEquals(((__Array) row)[1], oSel.FIELDGET(FieldNames._rodcis2)) &&
                                    __Usual.__InexactEquals(((__Array) row)[3], AllTrim((string) oSel.FIELDGET(FieldNames._ks)))),
                                "{|x|x[1]=oSel:FIELDGET(#rodcis) .and. x[2]=oSel:FIELDGET(#rodcis2) .and. x[4]=AllTrim(oSel:FIELDGET(#ks)) }"));
                        if (lnExist != 0)
                        {
                            ((__Array) aPreplatokRodcis[checked((int) lnExist) - 1])[2] =
                                ((__Array) aPreplatokRodcis[checked((int) lnExist) - 1])[2] + oSel.FIELDGET(FieldNames._preplatok);
                        }
                        else
                        {
                            AAdd(aPreplatokRodcis, new __Array(new __Usual[] {oSel.FIELDGET(FieldNames._rodcis), oSel.FIELDGET(FieldNames._rodcis2),
                                oSel.FIELDGET(FieldNames._preplatok), AllTrim((string) oSel.FIELDGET(FieldNames._ks))}));
                        }

                        oSel.Skip();
                    }

                    oSel.Close();
                    __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                }


                // Dovpredpis overpayments are skipped under the same date rule as nedopl, and also
                // when DOVPREDP is blocked or the kind is a contract kind. Otherwise they merge
                // into the same aPreplatokRodcis, so one key can sum amounts from both tables.
                if ((llDatumRovno == false && CToD(lcDate) < CToD("01.01." + Global.Functions.ReportYear)) ||
                    At("DOVPREDP", lcUhrady) != 0 || Lower((string) pDruh) == "zmluvybp2" || Lower((string) pDruh) == "zmluvybds")
                {
                }
                else
                {
                    lcStmt = "select rodcis,rodcis2,preplatok,ks from dovpredpis where " + Global.Functions.G_RokPodmienka +
                             " AND ks in " + lhString + " and rodcis in (" + Global.Functions.EvidStmt + ")";

                    lcStmt = lcStmt + " and preplatok<>0";
                    if (llDatumRovno == false)
                    {
                        lcStmt = lcStmt + " and convert(datetime,datvyrub,103)<=convert(datetime,'" + lcDate + "',103)";
                    }

                    if (Global.Functions.G_DANZNEHN == false && !Empty(lcMessage))
                    {
                        // Here rodcis2 is compared without STR, so both sides are trimmed. A
                        // stored "12" then matches STR(12), which is padded with spaces.
                        lcStmt = (string) (lcStmt +
                                           " and rtrim(ltrim(str(rodcis)))+rtrim(ltrim(rodcis2))" + " in " +
                                           "(select " + "rtrim(ltrim(str(rodcis)))+rtrim(ltrim(str(rodcis1))) " +
                                           "from " + Global.Functions.G_FORMAT[0] + " where " + lcMessage +
                                           ")");
                    }

                    lcStmt += " order by rodcis,rodcis2";
                    oSel = new SQLSelect(lcStmt, Global.Functions.oSpojenie1);
                    oSel.Execute();
                    if (UtilityFunctions.Functions.ShowSelError_xide(false, false, oSel) == false)
                    {
                        return false;
                    }

                    // Unlike the other loads, this loop neither updates the progress window nor
                    // checks for cancel.
                    while (!(bool) oSel.EoF)
                    {
                        // rodcis2 is read as text. An empty value becomes 0 and any other is
                        // converted with Val, so the key matches the numeric rodcis2 used for
                        // nedopl rows.
                        lrodcis2 = (int) (!Empty(oSel.FIELDGET(FieldNames._rodcis2))
                            ? Val((string) oSel.FIELDGET(FieldNames._rodcis2))
                            : (__Usual) 0);
                        lrodcis = (int) oSel.FIELDGET(FieldNames._rodcis);
                        ldovpredpisks = AllTrim((string) oSel.FIELDGET(FieldNames._ks));
                        lnExist = AScan(aPreplatokRodcis,
                            new CodeBlock(new Evaluator<__Usual, __Usual>(row =>
                                    __Usual.__InexactEquals(((__Array) row)[0], lrodcis) &&
                                    __Usual.__InexactEquals(((__Array) row)[1], lrodcis2) &&
                                    __Usual.__InexactEquals(((__Array) row)[3], ldovpredpisks)),
                                "{|x|x[1]=lrodcis .and. x[2]=lrodcis2 .and. x[4]=ldovpredpisks }"));
                        if (lnExist != 0)
                        {
                            ((__Array) aPreplatokRodcis[checked((int) lnExist) - 1])[2] =
                                ((__Array) aPreplatokRodcis[checked((int) lnExist) - 1])[2] + oSel.FIELDGET(FieldNames._preplatok);
                        }
                        else
                        {
                            AAdd(aPreplatokRodcis, new __Array(new __Usual[] {
                                oSel.FIELDGET(FieldNames._rodcis), lrodcis2, oSel.FIELDGET(FieldNames._preplatok),
                                AllTrim((string) oSel.FIELDGET(FieldNames._ks))}));
                        }

                        oSel.Skip();
                    }

                    oSel.Close();
                }


                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 6", "za preplatky",
                    " Počet preplatkov=" + AllTrim(Str(Len(aPreplatokRodcis))) +
                    " pDruh=" + pDruh);

                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "PREDPIS", "Čakaj - pracujem", true);

                // Every category step below follows the same pattern: it is skipped when its token
                // is in lcUhrady, runs a CelkovyVymer variant for "celkový výmer", and otherwise
                // runs the status-report helper. Most steps end the run with false when their
                // helper returns false.
                if (At("PREDPIS", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    lcStmtWhere = "";
                    lcStmtPovUcel = "";

                    // The arguments are packed into an array so the helper can write back into
                    // elements 8 and 9. Those two strings are read out after the call and later
                    // passed to KontrolaStavovejZostavy. A null date stands for "no cutoff".
                    var celkovyVymerArgs = new __Usual[]
                    {
                        llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString, psumarnazostava, pDruh,
                        llPohladavky, llBezUhrad, lcMessage, Global.Functions.G_FORMAT[0], lcStmtWhere, lcStmtPovUcel,
                        llExist
                    };
                    var celkovyVymerResult = StavovaZostavaCelkovyVymer6(celkovyVymerArgs);
                    lcStmtWhere = (string) celkovyVymerArgs[8];
                    lcStmtPovUcel = (string) celkovyVymerArgs[9];
                    if (celkovyVymerResult == false)
                    {
                        return false;
                    }
                }
                else
                {
                    // On the non-total path, one G_VERSION value stops here with a message and
                    // false, before StavovaZostavaPredpis runs.
                    if (Global.Functions.G_VERSION == "Ixtevik")
                    {
                        UtilityFunctions.Functions.OZT("StavovaZostava", "G_VERSION=Ixtevik");
                        return false;
                    }

                    if (StavovaZostavaPredpis(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                            psumarnazostava,
                            pDruh,
                            llPohladavky,
                            llBezUhrad,
                            lcMessage,
                            pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava ", "7 za predpis",
                    "pDruh=" + pDruh + "  Predpis len:" + AllTrim(Str(Len(aZostatky))));

                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "SPLATKY", "Čakaj - pracujem", true);

                // Splátky are also skipped for zmluvybp2. For celkový výmer, two version/format
                // cases skip the step, G_DANZNEHN selects the Dzn2013 variant, and all other cases
                // use the general variant. The results of the splátky helpers are not checked, so
                // the run always continues past this step.
                if (At("SPLATKY", lcUhrady) > 0 || Lower((string) pDruh) == "zmluvybp2")
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (Global.Functions.G_VERSION == "Ixtevik")
                    {
                    }
                    else if (Global.Functions.G_VERSION == "Dalvetor Ves" && __Usual.__InexactEquals(Global.Functions.G_FORMAT_BEZ_ROK[0], "VEREJ3") && !Empty(lcDate))
                    {
                    }
                    else if (Global.Functions.G_DANZNEHN)
                    {
                        StavovaZostavaSplatkyDzn2013CelkovyVymer(llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString, psumarnazostava, pDruh, llPohladavky, lcMessage);
                    }
                    else
                    {
                        StavovaZostavaSplatkyPoplatkyCelkovyVymer(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava,
                            pDruh, llPohladavky, lcMessage);
                    }
                }
                else
                {
                    StavovaZostavaSplatky(
                        llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                        lhString,
                        psumarnazostava,
                        pDruh,
                        llPohladavky,
                        lcMessage,
                        pPohladavkyZostava);
                }

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 8", "za SPLATKY",
                    "pDruh=" + pDruh + "  Splátky Len :" + AllTrim(Str(Len(aZostatky))));

                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show", "NEDOPLATKY", "Čakaj - pracujem", true);

                // For nedoplatok, a false result from either variant ends the run.
                if (At("NEDOPL", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (StavovaZostavaNedoplatokCelkovyVymer(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava,
                            pDruh, llPohladavky, lcMessage) == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (StavovaZostavaNedoplatok(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                            lhString,
                            psumarnazostava,
                            pDruh,
                            llPohladavky,
                            lcMessage,
                            pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }


                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 9", "za NEDOPL", "pDruh=" + pDruh);

                // For celkový výmer, one version with a ZMLUVY format uses the dedicated
                // dovpredpis helper. Every other version calls the shared
                // StavovaZostavaCelkovyVymer3478 and passes "dovpredpis" as the last argument.
                if (At("DOVPREDP", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (Global.Functions.G_VERSION == "Nové Mesto" && At("ZMLUVY", (string) Global.Functions.G_FORMAT_BEZ_ROK[0]) != 0)
                    {
                        if (StavovaZostavaDovpredpisCelkovyVymer(
                                llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                                psumarnazostava,
                                pDruh, llPohladavky, lcMessage) == false)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (StavovaZostavaCelkovyVymer3478(
                                llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                                lhString, psumarnazostava, pDruh, llPohladavky, llBezUhrad, lcMessage, "dovpredpis") == false)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    if (StavovaZostavaDovPredpis(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                            lhString,
                            psumarnazostava,
                            pDruh,
                            llPohladavky,
                            llBezUhrad,
                            lcMessage,
                            pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }


                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 10", "za DOVPREDP", "pDruh=" + pDruh);

                // SU, úrok and pokuta reuse StavovaZostavaCelkovyVymer3478 for celkový výmer,
                // passing "penale1", "urok1" and "pokuty" respectively as the last argument. The
                // status path calls one dedicated helper per category.
                if (At("SU", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (StavovaZostavaCelkovyVymer3478(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava,
                            pDruh, llPohladavky, llBezUhrad, lcMessage, "penale1") == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (StavovaZostavaUrokzOmeskania(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava, pDruh, llPohladavky, llBezUhrad, lcMessage, pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 11", "za SU", "pDruh=" + pDruh);

                if (At("UROK", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (StavovaZostavaCelkovyVymer3478(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava,
                            pDruh, llPohladavky, llBezUhrad, lcMessage, "urok1") == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (StavovaZostavaUrok1(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava, pDruh, llPohladavky, llBezUhrad, lcMessage, pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }


                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 12", "za UROK", "pDruh=" + pDruh);

                if (At("POKUTA", lcUhrady) != 0)
                {
                }
                else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                {
                    if (StavovaZostavaCelkovyVymer3478(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(),
                            lhString, psumarnazostava, pDruh, llPohladavky, llBezUhrad, lcMessage, "pokuty") == false)
                    {
                        return false;
                    }
                }
                else
                {
                    if (StavovaZostavaPokuta(
                            llDatumRovno == false ? CToD(lcDate) : __Date.NullDate(), lhString,
                            psumarnazostava, pDruh, llPohladavky, llBezUhrad, lcMessage, pPohladavkyZostava) == false)
                    {
                        return false;
                    }
                }

                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 13", "za POKUTA", "pDruh=" + pDruh);

                // In summary mode, each aZostatky row is turned into one inserted record,
                // committed row by row. Cancel leaves the loop, but the arrays are still cleared
                // and the function still returns normally.
                if ((bool) psumarnazostava)
                {
                    lcLog = "";
                    // The index i is 1-based, so every array access uses checked(i - 1).
                    for (i = 1; i <= (int) Len(aZostatky); i++)
                    {
                        if ((bool) __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Canceled"))
                        {
                            __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                            break;
                        }

                        // The saldo is slots 4 to 9 minus slot 10. For example, slots 100, 0, 20,
                        // 0, 0, 0 with slot 10 = 30 give 90.
                        lnSaldo = (__Float) (((__Array) aZostatky[checked(i - 1)])[4] + ((__Array) aZostatky[checked(i - 1)])[5] +
                                             ((__Array) aZostatky[checked(i - 1)])[6] + ((__Array) aZostatky[checked(i - 1)])[7] +
                                             ((__Array) aZostatky[checked(i - 1)])[8] + ((__Array) aZostatky[checked(i - 1)])[9] -
                                             ((__Array) aZostatky[checked(i - 1)])[10]);
                        innezTu = 0;
                        // A row whose seven slots are all zero is neither checked nor inserted.
                        if (__Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[4], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[5], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[6], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[7], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[8], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[9], 0) &&
                            __Usual.__InexactEquals(((__Array) aZostatky[checked(i - 1)])[10], 0))
                        {
                            continue;
                        }

                        // In the exe receivables mode, negative values in the in and out copies
                        // are zeroed for slots 4 to 10. Negatives from slots 4 to 9 are added to
                        // innezTu; slot 10 is zeroed but not added. The row is then reconciled:
                        // with saldo 90, in 50, out 60 and innezTu -20, the difference is 0 and
                        // nothing is logged.
                        if (lcSlave == "exe_celkový_výmer" && lcDruh == "Pohľadávky")
                        {
                            for (int lAt = 5; lAt <= 11; lAt++)
                            {
                                if (((__Array) aZostatky_in[checked(i - 1)])[lAt - 1] < 0)
                                {
                                    if (lAt < 11)
                                    {
                                        innezTu = innezTu + (__Float) ((__Array) aZostatky_in[checked(i - 1)])[lAt - 1];
                                    }

                                    ((__Array) aZostatky_in[checked(i - 1)])[lAt - 1] = 0;
                                }

                                if (((__Array) aZostatky_out[checked(i - 1)])[lAt - 1] < 0)
                                {
                                    if (lAt < 11)
                                    {
                                        innezTu = innezTu + (__Float) ((__Array) aZostatky_out[checked(i - 1)])[lAt - 1];
                                    }

                                    ((__Array) aZostatky_out[checked(i - 1)])[lAt - 1] = 0;
                                }
                            }

                            insumTu = (__Float) (((__Array) aZostatky_in[checked(i - 1)])[4] + ((__Array) aZostatky_in[checked(i - 1)])[5] +
                                                 ((__Array) aZostatky_in[checked(i - 1)])[6] + ((__Array) aZostatky_in[checked(i - 1)])[7] +
                                                 ((__Array) aZostatky_in[checked(i - 1)])[8] + ((__Array) aZostatky_in[checked(i - 1)])[9]);
                            exSumTu = (__Float) (((__Array) aZostatky_out[checked(i - 1)])[4] +
                                                 ((__Array) aZostatky_out[checked(i - 1)])[5] +
                                                 ((__Array) aZostatky_out[checked(i - 1)])[6] +
                                                 ((__Array) aZostatky_out[checked(i - 1)])[7] +
                                                 ((__Array) aZostatky_out[checked(i - 1)])[8] +
                                                 ((__Array) aZostatky_out[checked(i - 1)])[9]);
                            innezSum = lnSaldo - (insumTu + exSumTu + innezTu);
                            // Str with 12,2 is compared to "0,00" and "-0,00", so the zero test
                            // depends on Str producing a comma decimal separator. Any other result
                            // adds a line with the person's rodcis to lcLog.
                            if (AllTrim(Str(innezSum, 12, 2)) == "0,00" ||
                                AllTrim(Str(innezSum, 12, 2)) == "-0,00")
                            {
                            }
                            else
                            {
                                lcLog += "VS:" + AllTrim(Str(((__Array) aZostatky[checked(i - 1)])[0])) +
                                         "  Saldo:" + Str(lnSaldo, 12, 2) + "  Preplatky,v splatnosti," +
                                         "po splatnosti:" + Str(insumTu + exSumTu + innezTu) + "\r\n";
                            }
                        }

                        // The plain, test and exe modes insert into ZostatkyZostava; celkový výmer
                        // inserts into G_VYMERC. Values are positional: 17 for ZostatkyZostava and
                        // 25 for G_VYMERC, so the order must match the tables' column order.
                        if (Empty(pDruh) || __Usual.__InexactEquals(pDruh, "test") ||
                            lcSlave == "exe_celkový_výmer")
                        {
                            if (i == 1)
                            {
                                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 14", "psumarnazostava",
                                    "insert into dbo.ZostatkyZostava values");
                            }

                            lcStmt = "insert into dbo.ZostatkyZostava values (";

                            // The record starts with an empty text value, then rodcis, a fixed 0,
                            // and name, street and rc with single quotes doubled. Seven slot
                            // amounts, saldo, insumTu, exSumTu and innezTu follow.
                            lcStmt += "''" + ("," + AllTrim(Str(((__Array) aZostatky[checked(i - 1)])[0])));

                            lcStmt += ",0";
                            lcStmt += ",'" + StrTran(((__Array) aZostatky[checked(i - 1)])[2], "'", "''") + "'";
                            lcStmt += ",'" + StrTran(((__Array) aZostatky[checked(i - 1)])[3], "'", "''") + "'";
                            lcStmt += ",'" + StrTran(((__Array) aZostatky[checked(i - 1)])[1], "'", "''") + "'";

                            // Amounts are formatted with Str at width 12 and 2 decimals, with the
                            // comma swapped for a dot so SQL reads a number. For example, 1234,5
                            // becomes 1234.50 with leading spaces.
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[4], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[5], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[6], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[7], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[8], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[9], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[10], 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(lnSaldo, 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(insumTu, 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(exSumTu, 12, 2), ",", ".");

                            lcStmt += "," + StrTran(Str(innezTu, 12, 2), ",", ".");

                            lcStmt += ")";

                            // StmtExec is sent to the shell window for each row. On failure the
                            // progress window is hidden, Rollback is sent and the function returns
                            // false. Rows before it have already had Commit sent.
                            if ((bool) __InternalSend(Global.Functions.oShellOkno, "StmtExec", lcStmt) == false)
                            {
                                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                                __InternalSend(Global.Functions.oShellOkno, "Rollback");
                                return false;
                            }

                            __InternalSend(Global.Functions.oShellOkno, "Commit");
                        }
                        else if (__Usual.__InexactEquals(pDruh, "celkový výmer"))
                        {
                            if (i == 1)
                            {
                                UtilityFunctions.Functions.debugwrite(__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", "StavovaZostava 14", "psumarnazostava",
                                    "insert into " + Global.Functions.G_VYMERC + " values ");
                            }

                            __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Show",
                                "StavovaZostava - insert into " + Global.Functions.G_VYMERC,
                                Str(i) + " / " + Str(Len(aZostatky)), true);

                            // Values are a running number i, rodcis, the first G_INDKS code, the
                            // name, '.F.', then slots 9, 4, 7, 8, 6, 10 and 5 in that order.
                            // Zeros, saldo and more zeros follow, 25 values in all.
                            lcStmt = "insert into " + Global.Functions.G_VYMERC + " values (" + AllTrim(Str(i));
                            lcStmt += "," + AllTrim(Str(((__Array) aZostatky[checked(i - 1)])[0]));
                            lcStmt = (string) (lcStmt + ",'" + Global.Functions.G_INDKS[0] + "'");
                            lcStmt += ",'" + StrTran(((__Array) aZostatky[checked(i - 1)])[2], "'", "''") + "'";
                            lcStmt += ",'.F.'";
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[9], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[4], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[7], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[8], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[6], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[10], 12, 2), ",", ".");
                            lcStmt += "," + StrTran(Str(((__Array) aZostatky[checked(i - 1)])[5], 12, 2), ",", ".");
                            lcStmt += ",0";
                            lcStmt += ",0";
                            lcStmt += "," + StrTran(Str(lnSaldo, 12, 2), ",", ".");
                            lcStmt += ",0";
                            lcStmt += ",0,0,0";
                            lcStmt += ",0,0,0";
                            lcStmt += ",0";
                            lcStmt += ",0";
                            lcStmt += ",0";
                            lcStmt += ")";

                            if ((bool) __InternalSend(Global.Functions.oShellOkno, "StmtExec", lcStmt) == false)
                            {
                                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                                __InternalSend(Global.Functions.oShellOkno, "Rollback");
                                return false;
                            }

                            __InternalSend(Global.Functions.oShellOkno, "Commit");
                        }
                    }

                    // The shared per-person arrays are emptied once the rows are written, so a
                    // later run cannot see them.
                    __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                    aZostatky = new __Array();
                    aZostatky_in = new __Array();
                    aZostatky_out = new __Array();
                    aUlica = new __Array();
                    aRodcis = new __Array();
                    Names = new __Array();
                    aRcIco = new __Array();

                    // A plain celkový výmer is checked by KontrolaStavovejZostavy, using the where
                    // strings returned by StavovaZostavaCelkovyVymer6. Other modes show the
                    // collected mismatch log instead, if it is not empty.
                    if (__Usual.__InexactEquals(pDruh, "celkový výmer") && lcSlave != "exe_celkový_výmer")
                    {
                        KontrolaStavovejZostavy(lcDate, lhString, lcStmtWhere, lcStmtPovUcel, pIbaNenulove);
                    }
                    else
                    {
                        if (!Empty(lcLog))
                        {
                            UtilityFunctions.Functions.OZT("Saldo sa nerovná súčtu preplatku a pohľadávok", lcLog);
                        }
                    }

                    // When the dialog asked for a summary, the report is written from the stored
                    // data and false is returned; otherwise true. The non-summary path below
                    // returns the same way.
                    if (sumarnaZostava)
                    {
                        StavovaZostavaWrite("SumarnaZostava", lcMessage, lcDate);
                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // A receivables run either writes the report, or exports the receivables view
                    // to Excel ordered by poplatnik1, returning false in both cases. With neither
                    // option it falls through to the final hide and returns true.
                    if ((bool) pPohladavkyZostava)
                    {
                        if (sumarnaZostava)
                        {
                            StavovaZostavaWrite("PohladavkyZostava", lcMessage, lcDate);
                            __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                            return false;
                        }
                        else if (excel)
                        {
                            lcStmt = "select * from PohladavkyQualario";
                            lcStmt += " order by poplatnik1";
                            UtilityFunctions.Functions.SQLExportDoExcel("Pohladavky", lcStmt, true);
                            __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                            return false;
                        }
                    }
                    else
                    {
                        __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                        // For contract kinds, the caller receives a four-element __Array:
                        // sumarnaZostava, lcMessage, lcDate and excel. pExcel is also updated so
                        // x[5] carries the dialog's choice.
                        if (Lower((string) pDruh) == "zmluvybp2" || Lower((string) pDruh) == "zmluvybds")
                        {
                            pExcel = excel;
                            aResult = new __Array();
                            AAdd(aResult, sumarnaZostava);
                            AAdd(aResult, lcMessage);
                            AAdd(aResult, lcDate);
                            AAdd(aResult, excel);
                            return aResult;
                        }
                        else if (sumarnaZostava)
                        {
                            StavovaZostavaWrite("StavovaZostava", lcMessage, lcDate);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                }


                // This is reached only by a non-summary receivables run that neither wrote a
                // report nor exported to Excel.
                __InternalSend(Global.Functions.GOLEAutoObjectFenrevia, "CAVO_TaskProgressWindow_Hide");
                return true;
            }
            finally
            {
                // The finally block runs on every return, including the early false returns. Each
                // argument the caller actually supplied gets its current local value, so defaults
                // set at the top reach the caller even when the run aborts.
                if (paramCount >= 2)
                {
                    x[1] = pDruh;
                }

                if (paramCount >= 3)
                {
                    x[2] = pIbaNenulove;
                }

                if (paramCount >= 4)
                {
                    x[3] = pPohladavkyZostava;
                }

                if (paramCount >= 5)
                {
                    x[4] = pZohladnenieDokladov;
                }

                if (paramCount >= 6)
                {
                    x[5] = pExcel;
                }

                if (paramCount >= 8)
                {
                    x[7] = pDatumDo;
                }

                if (paramCount >= 9)
                {
                    x[8] = pDruhExe;
                }
            }
        }
    }
}
