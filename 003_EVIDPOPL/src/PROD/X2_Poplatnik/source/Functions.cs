/*
 * Reads the SAMO row for the configured year, checks the customer, fills global office details and
 * the version string, and opens a fee window over an SQL selection. ReadSAMO queries samo for
 * Globals.G_ROK. It returns false with a message when no row exists, when the customer is empty or
 * not in the allowed list, or when Kontrola_Verzie fails. For years before 2011 it may switch the
 * session to read-only. Fevid_OpenPoplatokOkno fills defaults for its positional optional
 * arguments, may insert an empty record, refreshes the shell window, then returns either a
 * configured window or the bare selection.
 */
using XSharp;
using CoreFunctions = XSharp.Core.Functions;
using RtFunctions = XSharp.RT.Functions;
using Globals = Global.Functions;

namespace EVIDPOPL
{
    public static partial class Functions
    {
        /// <summary>
        /// Arguments are ignored. Every failure path returns false, and true comes only after every
        /// check has passed and the office globals are set.
        /// </summary>
        public static __Usual ReadSAMO(params __Usual[] x)
        {
            string cSQLSel = "";
            VO.SQLSelect oSQLSel;
            string cZakaznik = "";
            string cRok;
            __Array aMestskeCasti;
            __Array aTelbetec;

            // The customer read from SAMO must be found in this list by AScan, or ReadSAMO fails.
            aMestskeCasti = new __Array(new __Usual[] {
                "TestPopl",
                "Staré Mesto",
                "TorteNor",
                "Seltelor",
                "Obsanor",
                "Zaltafen",
                "Modra",
                "GalteNia",
                "Dralatix",
                "Belbelor",
                "Ixtevik",
                "EvdeLia",
                "Letecký úrad",
                "LANDAREL",
                "LanneVio",
                "Fenrevia",
                "Doma",
                "Galrivan",
                "Obrovel",
                "Velrifen",
                "Solvitro",
                "Zalmezo",
                "Sylanix",
                "DalreLin",
                "Mileria",
                "Telderen",
                "BelriNex",
                "Dalrerix",
                "Telbetec",
                "Caltanor",
                "Talsania",
                "Brivinia", "Talrotix", "Cysatix", "Teltavik", "ElmeTia", "Prinomex", "Lorvatra", "ValbeMex", "JalraTor",
                "Evtaro", "BrireTia", "GarnoTec", "Dratadex", "Seltetro", "VelsaRo", "Pelnevel",
                "Veldetia", "Elnovo", "Melvetro", "Talrivik", "IXTATRO", "Dorvelix",
                "Zemné", "Obreren", "Galbevia", "Častá", "Elberel", "Dravelin", "DravaLin", "FenleNor", "CalveDor" });

            // Customers in this subset set G_Telbetec. Every entry also appears in aMestskeCasti,
            // so this check only matters once the first list has matched.
            aTelbetec = new __Array(new __Usual[] {
                "TorteNor",
                "Obsanor",
                "GalteNia",
                "Dralatix",
                "Ixtevik",
                "EvdeLia",
                "LanneVio",
                "Obrovel", "Telderen", "Caltanor", "Talsania", "Brivinia", "Talrotix", "Cysatix", "Teltavik", "ElmeTia", "BelriNex" });

            // The year is embedded as a quoted literal, so samo.rok is compared as text.
            cSQLSel = "select * from samo where rok='" + Globals.G_ROK + "'";
            oSQLSel = (VO.SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.SQLSel(cSQLSel));
            // A null selection and an empty result are handled alike. Close is called only when a
            // selection object exists.
            if (oSQLSel == null || (bool)oSQLSel.EoF)
            {
                AssessmentUtils.Functions.OZT("Neexistujúce SAMO pre rok " + Globals.G_ROK, cSQLSel);
                if (oSQLSel != null)
                {
                    oSQLSel.Close();
                }
                return false;
            }

            cRok = (string)oSQLSel.FIELDGET(FieldSymbols._rok);
            // Val turns the text year into a number. For example, "2010" gives 2010 < 2011, so the
            // user is asked whether to continue. Yes sets G_IbaCitanie, which later disables
            // editing menu items in Fevid_OpenPoplatokOkno. No closes the selection and fails.
            if (RtFunctions.Val(cRok) < 2011)
            {
                if ((bool)AssessmentUtils.Functions.OznamOtazka("Rok:" + cRok, "V nastavenom roku nie je možná aktívna práca s touto verziou,chceš pokračovať?"))
                {
                    Globals.G_IbaCitanie = true;
                }
                else
                {
                    oSQLSel.Close();
                    return false;
                }
            }

            // ReadTrimmedField returns "" for a missing column or a NIL value, so both cases reach
            // the Empty check below.
            cZakaznik = ReadTrimmedField(oSQLSel, "ZAKAZNIK", FieldSymbols._zakaznik);
            if (RtFunctions.Empty(cZakaznik))
            {
                AssessmentUtils.Functions.OZT("Zákazník:" + cZakaznik, "Neexistujúci názov zákazníka v SAMO");
                return false;
            }
            // This name is mapped to another list entry before the lookup, so from here on it is
            // treated as that entry, including in G_VERSION.
            if (cZakaznik == "Vinicné")
            {
                cZakaznik = "Galbevia";
            }

            // AScan returns 0 when no element matches.
            if (RtFunctions.AScan(aMestskeCasti, cZakaznik) == 0)
            {
                AssessmentUtils.Functions.OZT("Zákazník:" + cZakaznik, "Neexistujúci názov zákazníka v SAMO");
                return false;
            }

            // A failed version check stops here, before any office globals are written.
            if (!(bool)Kontrola_Verzie(__Usual._NIL, cZakaznik))
            {
                return false;
            }

            if (RtFunctions.AScan(aTelbetec, cZakaznik) != 0)
            {
                Globals.G_Telbetec = true;
            }

            // Each office field falls back to "" when its column or value is missing, instead of
            // failing.
            Globals.G_UlicaUradu = ReadTrimmedField(oSQLSel, "ULICAURADU", FieldSymbols._ulicauradu);

            Globals.G_NazovUradu = ReadTrimmedField(oSQLSel, "NAZOVURADU", FieldSymbols._nazovuradu);
            // StrTran removes the prefix wherever it occurs. For example, "Mestská časť Modra"
            // becomes "Modra".
            Globals.G_NazovUraduBezMestskaCast = RtFunctions.StrTran(Globals.G_NazovUradu, "Mestská časť ", "");

            Globals.G_PscMestoUradu = ReadTrimmedField(oSQLSel, "PSCMESTOURADU", FieldSymbols._pscmestouradu);

            Globals.G_IcoUradu = ReadTrimmedField(oSQLSel, "ICOURADU", FieldSymbols._icouradu);

            // When CoreFunctions.File finds prav.txt, "P" is prepended to the version on each
            // call.
            if (CoreFunctions.File("prav.txt"))
            {
                Globals.G_VERSION = "P" + Globals.G_VERSION;
            }

            // At returns 0 when the customer is not a substring of the version. For example,
            // customer "Modra" with version "P1.2" gives "Modra.P1.2", and a later call leaves it
            // as is.
            if (CoreFunctions.At(cZakaznik, Globals.G_VERSION) == 0)
            {
                Globals.G_VERSION = cZakaznik + "." + Globals.G_VERSION;
            }

            oSQLSel.Close();

            return true;
        }

        /// <summary>
        /// Returns the trimmed value only when both FieldInfo for the column name and the field
        /// value are non-NIL; otherwise it returns "".
        /// </summary>
        private static string ReadTrimmedField(VO.SQLSelect oServer, string cFieldName, __Usual uField)
        {
            if (!RtFunctions.IsNil(oServer.FieldInfo(1, cFieldName)) && !RtFunctions.IsNil(oServer.FIELDGET(uField)))
            {
                return CoreFunctions.AllTrim((string)oServer.FIELDGET(uField));
            }
            return "";
        }

        /// <summary>
        /// Arguments are positional: 0 overall view, 1 format, 2 open window, 4 browse view, 5
        /// prodcis1, 6 insert empty record, 7 custom SQL. Index 3 is never read. It returns false
        /// when the insert fails, a wrapped null when the custom query fails, the window when one
        /// is opened, and otherwise the selection.
        /// </summary>
        public static __Usual Fevid_OpenPoplatokOkno(params __Usual[] x)
        {
            __Usual CelkovyPohlad = GetArgument(x, 0);
            __Usual pformat = GetArgument(x, 1);
            __Usual OpenOkno = GetArgument(x, 2);
            __Usual ViewBrowse = GetArgument(x, 4);
            __Usual prodcis1 = GetArgument(x, 5);
            __Usual pEmptyPoplatok = GetArgument(x, 6);
            __Usual pselect = GetArgument(x, 7);

            string cRecnoBiomProd = "";
            VO.SQLSelect oSel;
            object oEvidPopl2;

            // Omitted arguments default to prodcis1 0, browse view, open window, and format
            // FORMATNAME.
            if (RtFunctions.IsNil(prodcis1))
            {
                prodcis1 = 0;
            }

            if (RtFunctions.IsNil(ViewBrowse))
            {
                ViewBrowse = true;
            }

            if (RtFunctions.IsNil(OpenOkno))
            {
                OpenOkno = true;
            }

            if (RtFunctions.IsNil(pformat))
            {
                pformat = Globals.FORMATNAME;
            }

            // When not given, the overall-view flag follows CheckBox2 on oEvidOkno.
            if (RtFunctions.IsNil(CelkovyPohlad))
            {
                if (RtFunctions.IVarGet(Globals.oEvidOkno, "CheckBox2") == true)
                {
                    CelkovyPohlad = true;
                }
                else
                {
                    CelkovyPohlad = false;
                }
            }

            // Insertion applies only to the per-person view with pEmptyPoplatok true. A blank
            // result from the format handler rolls back on the shell window and returns false;
            // otherwise the insert is committed.
            if (!(bool)CelkovyPohlad && !RtFunctions.IsNil(pEmptyPoplatok) && (bool)pEmptyPoplatok)
            {
                // A format equal to ROZVOJ plus the year goes to the X3_Rozvoj handler, and every
                // other format to Z09_TaldaNor. The same dispatch is repeated for "init" when the
                // window is built.
                if (__Usual.__InexactEquals(pformat, "ROZVOJ" + Globals.G_ROK))
                {
                    cRecnoBiomProd = (string)X3_Rozvoj.Functions.F1_CaseFormat_rozvoj(pformat, "insert");
                }
                else
                {
                    cRecnoBiomProd = (string)Z09_TaldaNor.Functions.F2_CaseFormat(pformat, "insert");
                }
                if (string.IsNullOrEmpty(CoreFunctions.AllTrim(cRecnoBiomProd)))
                {
                    RtFunctions.Send(AsUsual(Globals.oShellOkno), "Rollback");
                    return false;
                }
                else
                {
                    RtFunctions.Send(AsUsual(Globals.oShellOkno), "Commit");
                }
            }

            // When G_DANZNEHN is false the shell window is refreshed: fees only for the overall
            // view, and both fees and documents for G_RODCIS otherwise.
            if (!Globals.G_DANZNEHN)
            {
                if ((bool)CelkovyPohlad)
                {
                    RtFunctions.Send(AsUsual(Globals.oShellOkno), "AktualizujPoplatok");
                }
                else
                {
                    RtFunctions.Send(AsUsual(Globals.oShellOkno), "AktualizujPoplatok", Globals.G_RODCIS);
                    RtFunctions.Send(AsUsual(Globals.oShellOkno), "AktualizujDoklady", Globals.G_RODCIS);
                }
            }

            // Without custom SQL the standard selection is built from the view flag, format and
            // prodcis1. Custom SQL runs on oSpojenie1 and is checked with ShowSelError_xide.
            if (RtFunctions.IsNil(pselect))
            {
                oSel = (VO.SQLSelect)__Usual.ToObject(AssessmentUtils.Functions.OpenPOplatokOknoSelect(CelkovyPohlad, pformat, prodcis1));
            }
            else
            {
                oSel = new VO.SQLSelect(pselect, AsUsual(Globals.oSpojenie1));
                oSel.Execute();
                if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, AsUsual(oSel)))
                {
                    return AsUsual(null);
                }
            }

            // The window is created by the format handler, bound to the selection with USE, then
            // sized and placed at (1,1) before its menu items are disabled.
            if ((bool)OpenOkno)
            {
                if (__Usual.__InexactEquals(pformat, "ROZVOJ" + Globals.G_ROK))
                {
                    oEvidPopl2 = __Usual.ToObject(X3_Rozvoj.Functions.F1_CaseFormat_rozvoj(pformat, "init", AsUsual(oSel)));
                }
                else
                {
                    oEvidPopl2 = __Usual.ToObject(Z09_TaldaNor.Functions.F2_CaseFormat(pformat, "init", AsUsual(oSel)));
                }
                RtFunctions.Send(AsUsual(oEvidPopl2), "USE", AsUsual(oSel));
                RtFunctions.IVarPut(oEvidPopl2, "Size", AsUsual(Globals.G_POPL_SIZE));
                RtFunctions.IVarPut(oEvidPopl2, "Origin", AsUsual(new VO.Point(1, 1)));
                if (!Globals.PAR_CPREPOCET)
                {
                    DisableMenuItem(oEvidPopl2, 13444);
                }

                if ((bool)CelkovyPohlad)
                {
                    DisableMenuItem(oEvidPopl2, 13419);
                    // Only the first element of G_FORMAT_BEZ_ROK, uppercased, decides this. Just
                    // four format names keep item 13420 enabled in the overall view.
                    string cFormat = CoreFunctions.Upper((string)Globals.G_FORMAT_BEZ_ROK[0]);
                    if (cFormat != "OPATRUJ" && cFormat != "JASLE" && cFormat != "SKOLY" && cFormat != "JEDALNE")
                    {
                        DisableMenuItem(oEvidPopl2, 13420);
                    }
                }

                // Read-only mode, or the combined condition of G_ROZDEL 0, G_DANZNEHN set and both
                // conditions empty, disables the full set below. Item 13447 is kept only when
                // G_VERSION equals "Dralatix" exactly.
                if (Globals.G_IbaCitanie || (Globals.G_ROZDEL == 0 && Globals.G_DANZNEHN && RtFunctions.Empty(Globals.G_PODMIENKA) && RtFunctions.Empty(Globals.G_PODMIENKAP)))
                {
                    DisableMenuItem(oEvidPopl2, 13420);
                    DisableMenuItem(oEvidPopl2, 13419);
                    DisableMenuItem(oEvidPopl2, 13427);
                    DisableMenuItem(oEvidPopl2, 13428);
                    DisableMenuItem(oEvidPopl2, 13444);
                    if (Globals.G_VERSION != "Dralatix")
                    {
                        DisableMenuItem(oEvidPopl2, 13447);
                    }

                    DisableMenuItem(oEvidPopl2, 13448);
                }

                // ViewBrowse selects browse view or form view before the window is shown and the
                // status row is set.
                if ((bool)ViewBrowse)
                {
                    RtFunctions.Send(AsUsual(oEvidPopl2), "ViewAs", FieldSymbols._browseview);
                }
                else
                {
                    RtFunctions.Send(AsUsual(oEvidPopl2), "ViewAs", FieldSymbols._formview);
                }

                RtFunctions.Send(AsUsual(oEvidPopl2), "show");
                AssessmentUtils.Functions.SP4_StavRiadok(AsUsual(oEvidPopl2));

                return AsUsual(oEvidPopl2);
            }

            // With OpenOkno false the selection is returned still open, so closing it falls to the
            // caller.
            return AsUsual(oSel);
        }

        /// <summary>
        /// Returns NIL for a null array or an index past the end, which lets callers omit trailing
        /// arguments.
        /// </summary>
        private static __Usual GetArgument(__Usual[] x, int nIndex)
        {
            if (x == null || nIndex >= x.Length)
            {
                return __Usual._NIL;
            }
            return x[nIndex];
        }

        /// <summary>
        /// Wraps an object as __Usual for the late-bound Send and IVarPut calls.
        /// </summary>
        private static __Usual AsUsual(object oValue)
        {
            return new __Usual(oValue);
        }

        /// <summary>
        /// Gets the window's Menu by late binding and sends DisableItem with the item id.
        /// </summary>
        private static void DisableMenuItem(object oWindow, int nItem)
        {
            RtFunctions.Send(RtFunctions.IVarGet(oWindow, "Menu"), "DisableItem", nItem);
        }
    }
}
