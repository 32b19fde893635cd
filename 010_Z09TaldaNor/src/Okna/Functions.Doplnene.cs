// Functions of part 010 (Z09_TaldaNor) that its callers use and that came without their code: the format dispatcher
// F2_CaseFormat through which the register's fee buttons (003) and the batch recalculations open the fee windows,
// F_OpenPoplatokOkno, the Ins* functions (a new row of the fee table) and the TELVEREL_Aktualizuj_* functions of 003.
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static Global.Functions;

namespace Z09_TaldaNor
{
    public static partial class Functions
    {
        // format (table name without the year) -> window class, its fill method (from a server row), its save method
        static readonly string[,] aFormaty =
        {
            { "VEREJ", "W_Verej", "NaplnVerej", "UpdVerej" },
            { "VEREJ1", "W_Verej1", "NaplnVerej1", "UpdVerej1" },
            { "VEREJ2", "W_Verej1", "NaplnVerej1", "UpdVerej1" },
            { "PARKOVANIE", "W_Verej1", "NaplnVerej1", "UpdVerej1" },
            { "TERASY", "W_Terasy", "NaplnTerasy", "UpdTerasy" },
            { "VJAZD", "EntryWindow", "NaplnVjazd", "UpdateEntry" },
            { "PARKKARTY", "W_ParkKarty", "Naplnparkkarty", "Updparkkarty" },
            { "ODTAH", "Odtah", "NaplnOdtah", "UpdOdtah" },
            { "ZMLUVY", "ContractDataWindow", "NaplnZmluvy", "UpdZmluvy" },
            { "KP4528", "CreateInstallmentWindow", "NaplnKP4528", "UpdKP4528" },
            { "SPRAVPOPL8", "W_SpravPopl8", "NaplnSpravPopl8", "UpdSpravPopl8" },
            { "PRIESTUPKY", "W_Priestupky", "NaplnPriestupky", "UpdPriestupky" },
        };

        // the row of aFormaty for a format name as G_FORMAT holds it (upper case, the year appended after 2011); -1 if none.
        // Names that extend a known one (ZMLUVYBP, ZMLUVYBP1, ZMLUVYBDS...) take the longest known start.
        static int NajdiFormat(string cFormat)
        {
            cFormat = Upper(AllTrim(cFormat));
            if (Val(G_ROK) > 2011 && cFormat.Length > G_ROK.Length && cFormat.EndsWith(G_ROK))
                cFormat = cFormat.Substring(0, cFormat.Length - G_ROK.Length);
            int nNajd = -1;
            for (int i = 0; i < aFormaty.GetLength(0); i++)
            {
                if (cFormat == aFormaty[i, 0])
                    return i;
                if (cFormat.StartsWith(aFormaty[i, 0]) && (nNajd < 0 || aFormaty[i, 0].Length > aFormaty[nNajd, 0].Length))
                    nNajd = i;
            }
            return nNajd;
        }

        // F2_CaseFormat(cFormat, "init" [, oServer]) -> a new window of the format (browse instance, owner the shell);
        // "insert" -> a new row of the fee table for the taxpayer G_RODCIS, returns its tmst ("" on failure);
        // "napln", oWin, oServer -> fills the window from the server's row; "update", oWin, oServer -> saves it.
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cFormat", "cAkcia", "oOkno", "oServer" })]
        public static __Usual F2_CaseFormat(params __Usual[] x)
        {
            __Usual cFormat = x != null && x.Length > 0 ? x[0] : __Usual._NIL;
            string cAkcia = Lower(AllTrim(x != null && x.Length > 1 ? AsString(x[1]) : ""));
            __Usual oOkno = x != null && x.Length > 2 ? x[2] : __Usual._NIL;
            __Usual oServer = x != null && x.Length > 3 ? x[3] : __Usual._NIL;
            int n = NajdiFormat(AsString(cFormat));
            if (n < 0)
            {
                Utilities.Functions.OZT((__Usual)"F2_CaseFormat Formát:" + cFormat, "neexistujúci formát");
                return __Usual._NIL;
            }
            if (cAkcia == "insert")
                return InsPoplatok(__Usual._NIL, cFormat);
            switch (cAkcia)
            {
                case "init":
                    Type t = typeof(Functions).Assembly.GetType(aFormaty[n, 1]);
                    return new __Usual(Activator.CreateInstance(t, new object[] { new __Usual[] { new __Usual((object)oShellOkno) } }));
                case "napln":
                    return Send(oOkno, aFormaty[n, 2], oServer);
                case "update":
                    return Send(oOkno, aFormaty[n, 3], oServer);
            }
            return __Usual._NIL;
        }

        // the fee window of the format again (from the tools of the windows: search, filter, fill); the same as 003's
        // Fevid_OpenPoplatokOkno (CelkovyPohlad, pformat, OpenOkno, _, ViewBrowse, ...)
        [XSharp.Internal.ClipperCallingConvention(new string[] { "CelkovyPohlad", "pformat", "OpenOkno", "pNic", "ViewBrowse" })]
        public static __Usual F_OpenPoplatokOkno(params __Usual[] x)
        {
            return EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(x);
        }

        // a new row of the fee table cTab (NIL: G_FORMAT[0]) for the taxpayer the shell found (ZistiIdentUdaje: G_RODCIS,
        // G_PRIEZV, G_PRAV, G_KSYMBOL) with the row number nRodcis1 (NIL: the next one); returns its tmst, "" when it failed
        [XSharp.Internal.ClipperCallingConvention(new string[] { "nRodcis1", "cTab" })]
        public static __Usual InsPoplatok(params __Usual[] x)
        {
            __Usual nRodcis1 = x != null && x.Length > 0 ? x[0] : __Usual._NIL;
            string cTab = x != null && x.Length > 1 && !IsNil(x[1]) ? AsString(x[1]) : AsString(G_FORMAT[0]);
            string cTmst = AsString(Utilities.Functions.ZistiTimeStamp());
            if (Len(cTmst) == 0)
                return "";
            if (IsNil(nRodcis1))
                nRodcis1 = (int)Val(AsString(Utilities.Functions.SelectValueNumeric(cTab, "max(rodcis1)", "rodcis=" + AllTrim(Str(G_RODCIS))))) + 1;
            string cSql = "insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,prav,ks) values ('" + cTmst + "',"
                + AllTrim(Str(G_RODCIS)) + "," + AllTrim(StrTran(Str(nRodcis1), ",", ".")) + ",'" + AllTrim(G_PRIEZV).Replace("'", "''") + "','"
                + AllTrim(G_PRAV).Replace("'", "''") + "','" + AllTrim(G_KSYMBOL).Replace("'", "''") + "')";
            if (!(bool)Send(new __Usual((object)oShellOkno), "StmtExec", cSql))
                return "";
            return cTmst;
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "nPocetViet" })]
        public static __Usual InsZmluvyBP(params __Usual[] x) => InsPoplatok(x);

        [XSharp.Internal.ClipperCallingConvention(new string[] { "nPocetViet" })]
        public static __Usual InsKP4528(params __Usual[] x) => InsPoplatok(x);

        [XSharp.Internal.ClipperCallingConvention(new string[] { "nPocetViet" })]
        public static __Usual InsOdtah(params __Usual[] x) => InsPoplatok(x);

        [XSharp.Internal.ClipperCallingConvention(new string[] { "nPocetViet" })]
        public static __Usual InsSpravPopl8(params __Usual[] x) => InsPoplatok(x);

        // the fee items of the window's combo ComboPopis from the catalogue SpravPop_cisel<rok> of the fee's KS (the one
        // CiselnikPnl keeps): A_FillUsing = {{popis, poplatok}} (the combo's value is the rate, ListBoxSelect takes it);
        // lSpis: G_PLIMIT = the catalogue's file numbers (cspisu) in the same order (EntryWindow.PrepocetDane)
        public static __Usual NaplnComboPopis(ComboBox oCombo, bool lSpis)
        {
            A_FillUsing = new __Array(new __Usual[0]);
            __Array aSpis = new __Array(new __Usual[0]);
            SQLSelect oSel = new SQLSelect("select popis,poplatok,cspisu from SpravPop_cisel" + (G_ROK == "2011" ? "" : G_ROK)
                + " where ks='" + AllTrim(G_KSYMBOL).Replace("'", "''") + "' order by popis", new __Usual((object)oSpojenie1));
            oSel.Execute();
            if ((bool)Utilities.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
            {
                while (!(bool)oSel.EoF)
                {
                    AAdd(A_FillUsing, new __Array(new __Usual[] { AllTrim(AsString(oSel.FIELDGET(new __Symbol("POPIS")))), oSel.FIELDGET(new __Symbol("POPLATOK")) }));
                    AAdd(aSpis, AllTrim(AsString(oSel.FIELDGET(new __Symbol("CSPISU")))));
                    oSel.Skip();
                }
                oSel.Close();
            }
            if (lSpis)
                G_PLIMIT = aSpis;
            oCombo.FillUsing(A_FillUsing);
            return __Usual._NIL;
        }

        // the change of a fee row's taxpayer (menu Užívateľ 7 of the fee windows): the row moves to the taxpayer chosen in
        // 008's Dialog, gets his name and the next row number, the journal notes it
        public static __Usual PoplZmenaVlastnika(DataWindow oOkno)
        {
            object oServer = __Usual.ToObject(oOkno.Server);
            int nRC = (int)IVarGet(oServer, "RecCount");
            Dialog oDialog = new Dialog(new __Usual((object)oOkno));
            oDialog.Show();
            if (Empty(oDialog.P_RODCIS))
                return __Usual._NIL;
            int nPovRodcis = (int)oDialog.P_RODCIS;
            string cTab = AsString(G_FORMAT[0]);
            SQLSelect oSQL = new SQLSelect("select priezvisko,prav from evidpopl where rodcis=" + AllTrim(Str(nPovRodcis))
                + " and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='" + AsString(G_INDKS[0]) + "')", new __Usual((object)oSpojenie1));
            oSQL.Execute();
            if ((bool)oSQL.BoF && (bool)oSQL.EoF)
            {
                Send(oOkno.Owner, "WarningMessage", Str(nPovRodcis, 5), "Var.symbol neexistuje v poplatku" + cTab);
                oSQL.Close();
                return __Usual._NIL;
            }
            string cPriezvisko = AllTrim(AsString(oSQL.FIELDGET(new __Symbol("PRIEZVISKO"))));
            string cPrav = AllTrim(AsString(oSQL.FIELDGET(new __Symbol("PRAV"))));
            oSQL.Close();
            string cTmst = AsString(IVarGet(oServer, "tmst"));
            string cSql = "update " + cTab + " set rodcis=" + AllTrim(Str(nPovRodcis)) + ",priezvisko='" + cPriezvisko.Replace("'", "''")
                + "',prav='" + cPrav.Replace("'", "''") + "',rodcis1=(select case when max(rodcis1) is null then 0 else max(rodcis1)+1 end from "
                + cTab + " where rodcis=" + AllTrim(Str(nPovRodcis)) + ") where tmst='" + cTmst + "'";
            if (!(bool)Send(oOkno.Owner, "StmtExec", cSql))
            {
                Send(oOkno.Owner, "Rollback");
                return false;
            }
            Send(oOkno.Owner, "P_Zurnal", cTmst, CCODE, IVarGet(oServer, "rodcis"), "U", "Z", cTab, nPovRodcis);
            Send(oOkno.Owner, "Commit");
            if (nRC == 1)
                oOkno.EndWindow();
            else
                Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)oOkno));
            return __Usual._NIL;
        }

        // the batch recalculation (menu Užívateľ 1/2 -> CelkPrepocet(pstring, IbaKontrola, BezDialogu)) of the windows that
        // send it without a method of their own (W_Terasy, W_Verej1, W_Priestupky, Odtah), as the fee windows that have
        // one do it: each row of the selection pstring is filled into a window of the format, its tax computed anew
        // (PrepocetDane) and, unless only checked, saved (update); the rows whose tax differs are listed
        public static __Usual CelkPrepocet(DataWindow oOkno, __Usual[] x)
        {
            __Usual pstring = x != null && x.Length > 0 ? x[0] : __Usual._NIL;
            bool lIbaKontrola = x != null && x.Length > 1 && !IsNil(x[1]) && (bool)x[1];
            bool lBezDialogu = x != null && x.Length > 2 && !IsNil(x[2]) && (bool)x[2];
            __Usual cFormat = G_FORMAT[0];
            string cZapis = "Vsetky", cNadpis = AsString(cFormat) + "- celkový prepočet";
            string cZoznam = "   " + DToC(Today()) + "   " + Time() + "\r\n\r\n"
                + "   VS          Pôv.daň         Nová daň          Rozdiel Dátum oslob. Osl.suma\r\n\r\n";
            __Usual oPrepocet = F2_CaseFormat(cFormat, "init");
            if (!lBezDialogu)
            {
                DialogPrepocet oDialog = new DialogPrepocet(oOkno, cFormat);
                if (lIbaKontrola)
                    Send(oDialog, "IbaKontrola");
                Send(oDialog, "show");
                cZapis = AsString(IVarGet(oDialog, "eDialogprepocet"));
                if (cZapis == "Navrat")
                    return __Usual._NIL;
            }
            SQLSelect oSel = new SQLSelect(pstring, new __Usual((object)oSpojenie1));
            oSel.Execute();
            if (!(bool)Utilities.Functions.ShowSelError_xide(false, false, new __Usual(oSel)))
                return __Usual._NIL;
            int nX = 0, nChyb = 0, nPocet = (int)oSel.RecCount;
            TestOznam oOznam = new TestOznam(oShellOkno);
            Send(oOznam, "Info", Str(nX, 6) + "/" + Str(nPocet, 6), cNadpis);
            Send(oOznam, "show");
            while (!(bool)oSel.EoF)
            {
                nX++;
                __Usual nRodcis = oSel.FIELDGET(new __Symbol("RODCIS"));
                F2_CaseFormat(cFormat, "napln", oPrepocet, oSel);
                __Usual nPovDan = oSel.FIELDGET(new __Symbol("P_DAN"));
                __Usual nNovaDan = Send(oPrepocet, "PrepocetDane", lIbaKontrola);
                if (nX % 20 == 0)
                    Send(oOznam, "Info", Str(nX, 6) + "/" + Str(nPocet, 6), cNadpis);
                if (Str(nPovDan, 15, 2) != Str(nNovaDan, 15, 2) || cZapis == "Vsetky")
                {
                    if (!lIbaKontrola)
                    {
                        F2_CaseFormat(cFormat, "update", oPrepocet, oSel);
                        Send(oOkno.Owner, "P_Zurnal", oSel.FIELDGET(new __Symbol("TMST")), CCODE, nRodcis, "U", "M", cFormat, nNovaDan, __Usual._NIL, nPovDan);
                        Send(new __Usual((object)oShellOkno), "commit");
                    }
                    if (!G_PRIVILEG)
                    {
                        nChyb++;
                        cZoznam += Str(nRodcis, 7) + "  " + Str(nPovDan, 15, 2) + "  " + Str(nNovaDan, 15, 2) + "  " + Str(nPovDan - nNovaDan, 15, 2) + "\r\n";
                    }
                }
                oSel.Skip();
            }
            oSel.Close();
            Send(oOznam, "EndWindow", true);
            if (nChyb == 0)
                Utilities.Functions.OZT("Kontrola", "Bez závad");
            else if (!lBezDialogu)
                Utilities.Functions.ZobrazCezWrite(cZoznam);
            return __Usual._NIL;
        }

        // the menu's "Vymaž vetu" of the fee browses that have no method of their own (W_Terasy, W_Verej1, W_Priestupky,
        // Odtah), as W_Verej's: asks, deletes the row under the cursor, notes it in the journal, opens the browse on the
        // next row (or closes it when none is left)
        public static __Usual VymazVetu(DataWindow oOkno)
        {
            object oServer = __Usual.ToObject(oOkno.Server);
            if (!(bool)Utilities.Functions.OznamOtazka("Vymazanie", "Skutočne chceš vymazať?"))
                return __Usual._NIL;
            __Usual nRec = IVarGet(oServer, "RECNO"), nRC = IVarGet(oServer, "RECCOUNT"), nRodcis = IVarGet(oServer, "RODCIS"), nDan = IVarGet(oServer, "P_DAN");
            string cTmst = AsString(IVarGet(oServer, "TMST")), cTmstPo = "EOF";
            if (nRec != nRC)
            {
                Send(oServer, "Skip");
                cTmstPo = AsString(IVarGet(oServer, "TMST"));
                Send(oServer, "Skip", -1);
            }
            if (!(bool)Send(oOkno.Owner, "StmtExec", "delete from " + AsString(G_FORMAT[0]) + " where tmst='" + cTmst.Replace("'", "''") + "'"))
            {
                Send(oOkno.Owner, "Rollback");
                return __Usual._NIL;
            }
            Send(oOkno.Owner, "P_Zurnal", cTmst, CCODE, nRodcis, "V", "M", G_FORMAT[0], 0, __Usual._NIL, nDan);
            Send(oOkno.Owner, "Commit");
            if ((int)nRC <= 1)
                return Send(new __Usual((object)oOkno), "_Návrat", -1);
            Utilities.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cTmstPo, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual((object)oOkno));
            return __Usual._NIL;
        }

        // the caption of a fee window "[name]  Veta:n/m Filter:.. Index:.." from the browse window oBrowse
        public static __Usual StavRiadok(DataWindow oOkno, __Usual oBrowse)
        {
            object oWin = IsNil(oBrowse) ? oOkno : __Usual.ToObject(oBrowse);
            string cCaption = AsString(IVarGet(oWin, "Caption"));
            int nZac = (int)At("[", cCaption), nKon = (int)At("]", cCaption);
            if (nZac == 0 || nKon == 0)
                return __Usual._NIL;
            object oServer = __Usual.ToObject(IVarGet(oWin, "Server"));
            string c = SubStr(cCaption, nZac, nKon - nZac + 1);
            if (oServer != null)
                c += "  Veta:" + AllTrim(Str(IVarGet(oServer, "RecNo"), 6)) + "/" + AllTrim(Str(IVarGet(oServer, "RecCount"), 6));
            if (Len(UnicavoFilter) != 0)
                c += " Filter:" + UnicavoFilter;
            if (Len(SQL_BYORDER) != 0)
                c += " Index:" + SQL_BYORDER;
            IVarPut(oWin, "Caption", c);
            return __Usual._NIL;
        }

        // the instalment row (splatky) of the taxpayer's fee for the year: made anew (the row's own replaced, the other rows'
        // kept) with the whole fee as the first instalment due on dSplatnost, for the row G_RODCIS1 the callers set (the
        // payments of that row, rodcis1, go to the instalment of pov_rodcis); the windows then split it
        // (btnVytvorSplatkuTerasy, ...Verej1)
        public static bool VytvorSplatku(DataWindow oOkno, __Usual nRodcis, __Usual nSuma, string cSplatnost, string cDruh)
        {
            string cKS = AsString(G_INDKS[0]);
            string cWhere = G_RokPodmienka + " and rodcis=" + AllTrim(Str(nRodcis)) + " and rtrim(ks)='" + AllTrim(cKS) + "'";
            string cTmst = AsString(Utilities.Functions.ZistiTimeStamp());
            string cSuma = StrTran(AllTrim(Str(nSuma, 13, 2)), ",", ".");
            string cSql = "delete from splatky where " + cWhere + " and pov_rodcis=" + AllTrim(Str(G_RODCIS1));
            object oShell = oShellOkno;
            if (!(bool)Send(new __Usual(oShell), "StmtExec", cSql))
            {
                Send(new __Usual(oShell), "Rollback");
                return false;
            }
            cSql = "insert into splatky (tmst,rodcis,pov_rodcis,ks,prav,priezvisko,suma,pocet,spl1,datspl1,a_rok,dan,p_dan,predmet,kspopl) values ('"
                + cTmst + "'," + AllTrim(Str(nRodcis)) + "," + AllTrim(Str(G_RODCIS1)) + ",'" + AllTrim(cKS) + "','" + AllTrim(G_PRAV).Replace("'", "''") + "','"
                + AllTrim(G_PRIEZV).Replace("'", "''") + "'," + cSuma + ",'1'," + cSuma + ",'" + cSplatnost + "','" + G_ROK + "',"
                + cSuma + "," + cSuma + ",'" + cDruh.Replace("'", "''") + "','" + AllTrim(cKS) + "')";
            if (!(bool)Send(new __Usual(oShell), "StmtExec", cSql))
            {
                Send(new __Usual(oShell), "Rollback");
                return false;
            }
            Send(new __Usual(oShell), "Commit");
            return true;
        }

        // TELVEREL (Velrifen's register of waste containers and properties; 003's menu Telverel -> "Evidpopl iba VS"). Its
        // exchange tables as the program writes them: telverel_evidpopl (rodcis), TELVEREL_NADOBY (IdOdpadovaNadoba =
        // odpady<rok>.lozkokap), TELVEREL_NEHNUTELNOSTI (IdNehnutelnost = odpady<rok>.id_ulica), each with stav, and the
        // links TELVEREL_NADOBY1/_NEHNUTELNOSTI1 (the id, IDSubjektERP = VS, tmstOdpady = the odpady<rok> row). 003 marks
        // the rows of a step changed (stav='Z') before it; a change of owner of an ODPADY row (PoplZmenaVlastnika) marks the
        // container and property changed and moves their links off the row (tmstOdpady = the row's tmst, other last 3
        // characters). A step takes the marked rows over (stav 'Z' -> 'A'); the container and property steps first join
        // their links moved off a row to that row again (tmstOdpady = its tmst, IDSubjektERP = its VS, now the owner's).
        // fTest: only says what would be done. TRUE when it went through.
        static __Usual TelverelPrevezmi(string cTab, string cWhere, __Usual fTest)
        {
            if (G_VERSION != "Velrifen")
                return true;
            int nZmenene = (int)Utilities.Functions.SelectPocet(cTab, cWhere + " and stav='Z'");
            if (!IsNil(fTest) && (bool)fTest)
            {
                Utilities.Functions.OZT("TELVEREL test " + cTab, "Zmenených záznamov: " + AllTrim(Str(nZmenene)) + " (" + cWhere + ")");
                return true;
            }
            if (nZmenene == 0)
                return true;
            return Utilities.Functions.UpdateTable(cTab, "stav='A'", cWhere + " and stav='Z'", true);
        }

        // the links of container/property cId (column cIdStlpec of cLink, cOdpStlpec of odpady<rok>) moved off their row
        static __Usual TelverelSpoj(string cLink, string cIdStlpec, string cOdpStlpec, string cId, __Usual fTest)
        {
            if (G_VERSION != "Velrifen")
                return true;
            string cOdpady = "odpady" + G_ROK;
            string cRiadok = " from " + cOdpady + " o where o." + cOdpStlpec + "=" + cId + " and left(o.tmst,21)=left(" + cLink + ".tmstOdpady,21))";
            string cWhere = cIdStlpec + "=" + cId + " and not exists (select 1 from " + cOdpady + " o where o.tmst=" + cLink + ".tmstOdpady)"
                + " and exists (select 1" + cRiadok;
            int nOdpojene = (int)Utilities.Functions.SelectPocet(cLink, cWhere);
            if (!IsNil(fTest) && (bool)fTest)
            {
                Utilities.Functions.OZT("TELVEREL test " + cLink, "Odpojených väzieb: " + AllTrim(Str(nOdpojene)) + " (" + cIdStlpec + "=" + cId + ")");
                return true;
            }
            if (nOdpojene == 0)
                return true;
            return Utilities.Functions.UpdateTable(cLink, "IDSubjektERP=(select max(o.rodcis)" + cRiadok + ",tmstOdpady=(select max(o.tmst)" + cRiadok, cWhere, true);
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { "fTest", "cRodCis", "fTestAll" })]
        public static __Usual TELVEREL_Aktualizuj_Evidpopl(params __Usual[] x)
            => TelverelPrevezmi("telverel_evidpopl", "rodcis=" + AllTrim(AsString(x[1])), x[0]);

        [XSharp.Internal.ClipperCallingConvention(new string[] { "fTest", "cId", "fTestAll" })]
        public static __Usual TELVEREL_Aktualizuj_Nehnutelnosti(params __Usual[] x)
            => (bool)TelverelSpoj("TELVEREL_NEHNUTELNOSTI1", "IDnehnutelnost", "id_ulica", AllTrim(AsString(x[1])), x[0])
                && (bool)TelverelPrevezmi("telverel_nehnutelnosti", "IdNehnutelnost=" + AllTrim(AsString(x[1])), x[0]);

        [XSharp.Internal.ClipperCallingConvention(new string[] { "fTest", "cId", "fTestAll" })]
        public static __Usual TELVEREL_Aktualizuj_Nadoby(params __Usual[] x)
            => (bool)TelverelSpoj("TELVEREL_NADOBY1", "IDOdpadovaNadoba", "lozkokap", AllTrim(AsString(x[1])), x[0])
                && (bool)TelverelPrevezmi("telverel_nadoby", "IdOdpadovaNadoba=" + AllTrim(AsString(x[1])), x[0]);

        // the decisions of taxpayer cRodCis are its odpady<rok> rows; the program names no TELVEREL table of decisions
        // and 003 marks none, so there is nothing to take over: the test mode says how many of them a link joins
        [XSharp.Internal.ClipperCallingConvention(new string[] { "fTest", "cRodCis", "fTestAll" })]
        public static __Usual TELVEREL_Aktualizuj_Rozhodnutia(params __Usual[] x)
        {
            if (G_VERSION != "Velrifen" || IsNil(x[0]) || !(bool)x[0])
                return true;
            string cOdpady = "odpady" + G_ROK, cRodCis = AllTrim(AsString(x[1]));
            int nRozh = (int)Utilities.Functions.SelectPocet(cOdpady, "rodcis=" + cRodCis);
            int nSpojene = (int)Utilities.Functions.SelectPocet(cOdpady, "rodcis=" + cRodCis + " and (tmst in (select tmstOdpady from TELVEREL_NADOBY1)"
                + " or tmst in (select tmstOdpady from TELVEREL_NEHNUTELNOSTI1))");
            Utilities.Functions.OZT("TELVEREL test rozhodnutia", "Rozhodnutí VS " + cRodCis + ": " + AllTrim(Str(nRozh)) + ", s väzbou: " + AllTrim(Str(nSpojene)));
            return true;
        }
    }
}
