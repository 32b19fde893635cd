public partial class EvidOkno : VO.DataWindow
{
    /// <summary>
    /// Loads the payer row for G_RODCIS, opens a DlgKataster titled with that payer's details,
    /// fills it and shows it. It returns false when the query fails or finds no row, and returns
    /// this otherwise. The optional first argument is passed unchanged to NaplnParc.
    /// </summary>
    public virtual XSharp.__Usual EvidKataster(params XSharp.__Usual[] args)
    {
        // When args is null or empty, pParcela becomes NIL instead of raising an index error, so
        // callers may pass no arguments.
        XSharp.__Usual pParcela = (args == null || args.Length < 1) ? XSharp.__Usual._NIL : args[0];
        string cMeno, cPriezv, cNaz_uli;
        string cOznam, cRC;
        object oDlgKataster;
        VO.SQLSelect oQuery;

        cNaz_uli = "";
        cMeno = "";
        cPriezv = "";
        // The four Kataster06 globals are cleared before the dialog is built, so values from an
        // earlier payer are not carried into this one.
        Kataster06.Functions.G_VLASTNIK = "";
        Kataster06.Functions.G_UZIVATEL = "";
        Kataster06.Functions.G_LV = "";
        Kataster06.Functions.G_EL = "";

        // The key is appended as text. Str pads the number and AllTrim removes the padding, so
        // G_RODCIS 1234 gives "...where rodcis=1234".
        cOznam = "select priezvisko,meno,ulica,rc from evidpopl where rodcis=";
        cOznam = cOznam + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
        oQuery = new VO.SQLSelect(cOznam, Global.Functions.oSpojenie1);
        oQuery.Execute();
        // ShowSelError_xide checks the executed query, and a false result ends the method before
        // any field is read.
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oQuery))
        {
            return false;
        }
        // EoF and BoF both true means the result is empty. The query is closed and the variable
        // symbol is named in the report before returning false.
        if ((bool)oQuery.EoF && (bool)oQuery.BoF)
        {
            oQuery.Close();
            AssessmentUtils.Functions.OZT("Evidencia poplatníkov", "VS: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " sa nenašlo");
            return false;
        }

        cPriezv = XSharp.Core.Functions.AllTrim((string)oQuery.FIELDGET(FieldSymbols._priezvisko));
        cMeno = XSharp.Core.Functions.AllTrim((string)oQuery.FIELDGET(FieldSymbols._meno));
        cNaz_uli = XSharp.Core.Functions.AllTrim((string)oQuery.FIELDGET(FieldSymbols._ulica));
        // Only the surname, first name and street go through BezDiakrit for the caption; RČ/IČO is
        // trimmed and kept as stored.
        cPriezv = (string)AssessmentUtils.Functions.BezDiakrit(cPriezv);
        cMeno = (string)AssessmentUtils.Functions.BezDiakrit(cMeno);
        cNaz_uli = (string)AssessmentUtils.Functions.BezDiakrit(cNaz_uli);
        cRC = XSharp.Core.Functions.AllTrim((string)oQuery.FIELDGET(FieldSymbols._rc));
        // All four fields are copied into locals before Close, and the code after this uses only
        // those locals.
        oQuery.Close();

        oDlgKataster = new DlgKataster(this);
        XSharp.RT.Functions.IVarPut(oDlgKataster, "Caption", "Poplatník: " + cPriezv + " " + cMeno + ", " + cNaz_uli + "  VS:" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)) + " RČ/IČO:" + cRC);

        // NaplnParc runs whatever the outcome of the check below.
        XSharp.RT.Functions.Send(oDlgKataster, "NaplnParc", pParcela);

        // The five Napln_CTRLT_* fillers run only when Napln_aCLV_cez_RODCIS returns true for this
        // key. Otherwise the dialog is still shown, but those lists are not filled.
        if ((bool)XSharp.RT.Functions.Send(oDlgKataster, "Napln_aCLV_cez_RODCIS", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS))))
        {
            XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "Kataster");
            XSharp.RT.Functions.Send(oDlgKataster, "Napln_CTRLT_PA");
            XSharp.RT.Functions.Send(oDlgKataster, "Napln_CTRLT_CS");
            XSharp.RT.Functions.Send(oDlgKataster, "Napln_CTRLT_BP");
            XSharp.RT.Functions.Send(oDlgKataster, "Napln_CTRLT_DzN", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)));
            XSharp.RT.Functions.Send(oDlgKataster, "Napln_CTRLT_DzNByty", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS)));
        }

        // hide goes to oHodinyOkno on both paths, including the one where Info was never sent.
        XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "hide");
        XSharp.RT.Functions.Send(oDlgKataster, "show");
        return this;
    }

    /// <summary>
    /// Runs AktualizujVsetko on the shell window with triggers off and the read-only flag cleared,
    /// then restores both. It returns NIL whether it runs or is refused.
    /// </summary>
    public virtual XSharp.__Usual Aktualizacia(params XSharp.__Usual[] args)
    {
        bool lPreco = false;
        TestOznam oTestOznam;

        // The update is allowed when G_DANZNEHN is true or G_PRISTUP has a length of exactly one.
        // Otherwise a notice is shown and nothing changes.
        if (!(Global.Functions.G_DANZNEHN || XSharp.RT.Functions.Len(Global.Functions.G_PRISTUP) == 1))
        {
            AssessmentUtils.Functions.OZT("Upozornenie", "Celková aktualizácie je možná v aktívnom režime\r\n alebo v pasívnom pre DANZNEH alebo jeden poplatok (Len(G_PRISTUP)=1)");
            return XSharp.__Usual._NIL;
        }

        // A negative answer to OznamOtazka returns before the progress window or any global is
        // touched.
        if (!(bool)AssessmentUtils.Functions.OznamOtazka("Celková aktualizácia - zohľadnenie úhrad", "Chceš naozaj aktualizáciu ?"))
        {
            return XSharp.__Usual._NIL;
        }

        oTestOznam = new TestOznam(Global.Functions.oShellOkno);
        oTestOznam.Show();

        // Triggers are turned off and read-only is lifted only for the duration of
        // AktualizujVsetko. lPreco keeps the earlier read-only value, so the restore returns it to
        // that value rather than forcing it to true.
        AssessmentUtils.Functions.SetTrigger(false);
        lPreco = Global.Functions.G_IbaCitanie;
        Global.Functions.G_IbaCitanie = false;

        XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "AktualizujVsetko");

        AssessmentUtils.Functions.SetTrigger(true);
        Global.Functions.G_IbaCitanie = lPreco;

        // The progress window is closed after triggers and the read-only flag have been restored.
        oTestOznam.EndWindow();

        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// Only shows a fixed notice and returns true; no state is changed.
    /// </summary>
    public virtual XSharp.__Usual ContextDebug(params XSharp.__Usual[] args)
    {
        AssessmentUtils.Functions.OZT("Upozornenie", "DEBUG je automaticky nastavený pre devuser");
        return true;
    }

    public virtual XSharp.__Usual ContextPrehladUpvs(params XSharp.__Usual[] args)
    {
        string cPrikaz = "";
        VO.SQLSelect oQuery;
        VO.DataWindow oZoznamUpvsOkno;

        // The lowercased focus name is stored in G_FOCUS_EVIDPOPL before the report is built.
        Global.Functions.G_FOCUS_EVIDPOPL = XSharp.Core.Functions.Lower(Global.Functions.pFokusMenoDBFPrem);

        // The progress window stays visible while CreateZostavaUpvs rebuilds the ZostavaUpvs data
        // and is hidden before that data is queried.
        XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "Info", "CentextPrehladUpva", "Vytvorenie zostavy ÚPVS");
        TALMELOR.Functions.CreateZostavaUpvs();
        XSharp.RT.Functions.Send(Global.Functions.oHodinyOkno, "hide");

        cPrikaz = "select * from dbo.ZostavaUpvs";

        // Ordering by typ_ws first keeps rows of the same typ_ws together, sorted by rodcis inside
        // each group.
        cPrikaz = cPrikaz + " order by typ_ws,rodcis";

        oQuery = new VO.SQLSelect(cPrikaz, Global.Functions.oSpojenie1);
        oQuery.Execute();
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oQuery))
        {
            return XSharp.__Usual._NIL;
        }

        // For an empty result the query is closed and a notice is shown; no list window is opened.
        if ((bool)oQuery.BoF && (bool)oQuery.EoF)
        {
            oQuery.Close();
            AssessmentUtils.Functions.OZT("Oznam", "Žiadne podanie Úpvs nebolo prevzaté");
            return XSharp.__Usual._NIL;
        }

        // The open query is not closed here. It is handed to the new window through Use and stays
        // open for it.
        oZoznamUpvsOkno = new ZoznamUpvsOkno(this.Owner);
        oZoznamUpvsOkno.Use(oQuery);
        oZoznamUpvsOkno.Show();

        return this;
    }

    public virtual XSharp.__Usual ContextZrusAutLogin(params XSharp.__Usual[] args)
    {
        object oDialog1;

        // Does anything only when G_THINK is true; otherwise it returns this with no effect.
        if (Global.Functions.G_THINK)
        {
            oDialog1 = new Dialog1(Global.Functions.oShellOkno);
            XSharp.RT.Functions.Send(oDialog1, "setText", "Zadaj nový kód");
            // The dialog is seeded with EvidPocetViet, formatted as trimmed text.
            XSharp.RT.Functions.Send(oDialog1, "setValue", XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.EvidPocetViet)));

            XSharp.RT.Functions.Send(oDialog1, "show");

            // This uses the runtime's inexact string comparison, not ==. On a match "xxx" is
            // written to autlogin.sql and NIL is returned; otherwise the entered value is written
            // to devuser.sql.
            if (XSharp.__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oDialog1, "P_DIALOG1"), "_NAVRAT"))
            {
                XSharp.Core.Functions.MemoWrit("c:\\_devuser\\autlogin.sql", "xxx");
                return XSharp.__Usual._NIL;
            }
            else
            {
                XSharp.Core.Functions.MemoWrit("c:\\_devuser\\devuser.sql", (string)XSharp.RT.Functions.IVarGet(oDialog1, "P_DIALOG1"));
            }
        }
        return this;
    }

    public virtual XSharp.__Usual ContextZrusIbaCitanie(params XSharp.__Usual[] args)
    {
        // Toggles G_IbaCitanie. Turning it off gives two beeps and turning it on gives one, so the
        // sound tells the direction.
        if (Global.Functions.G_IbaCitanie)
        {
            VOWin32APILibrary.Functions.MessageBeep(100u);
            VOWin32APILibrary.Functions.MessageBeep(100u);
            Global.Functions.G_IbaCitanie = false;
            AssessmentUtils.Functions.OZT("Oznam", "Iba čítanie vypnuté");
        }
        else
        {
            VOWin32APILibrary.Functions.MessageBeep(100u);
            Global.Functions.G_IbaCitanie = true;
            AssessmentUtils.Functions.OZT("Oznam", "Iba čítanie zapnuté");
        }
        return this;
    }

    public virtual XSharp.__Usual DatumNarodeniaZRC(params XSharp.__Usual[] args)
    {
        string cDatum = "", cPrikaz = "", cMeno = "", cPrav = "", cRC = "";
        int nRodCis = 0, nIndex = 0, nPoc = 0;
        TestOznam oTestOznam = null;
        VO.SQLSelect oQuery;
        object oServer;

        cMeno = "Naplnenie dátumu narodenia z RC";

        // The where clause comes from the SQLString of the browse's server, passed through
        // ZistiWhere. In batch mode this limits the update to that selection.
        oServer = XSharp.__Usual.ToObject(XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOknoBr, "server"));
        cPrikaz = (string)XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "ZistiWhere", XSharp.RT.Functions.IVarGet(oServer, "SQLString"));
        // The prefix keeps only rows with an empty datplatztp and an rc of at least nine
        // characters, so dates already filled are never overwritten.
        cPrikaz = " len(datplatztp)=0 and len(rc)>=9 and " + cPrikaz;

        if ((bool)CheckBox2)
        {
            // When G_DAP_GDPR contains "rcico", rc is read through the Crypt function in the
            // database named by GCryptZdroj. It is aliased back to rc, so the loop reads the same
            // field in both cases.
            if (XSharp.Core.Functions.At("rcico", Global.Functions.G_DAP_GDPR) != 0)
            {
                oQuery = new VO.SQLSelect("select rodcis,[" + Global.Functions.GCryptZdroj + "].[dbo].[Crypt](rtrim(rc),31) as rc,prav,datplatztp from evidpopl where " + cPrikaz, Global.Functions.oSpojenie1);
            }
            else
            {
                oQuery = new VO.SQLSelect("select rodcis,rc,prav,datplatztp from evidpopl where " + cPrikaz, Global.Functions.oSpojenie1);
            }

            oQuery.Execute();
            if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, oQuery))
            {
                return XSharp.__Usual._NIL;
            }

            nIndex = 0;
            // nPoc is used only for the progress text.
            nPoc = (int)oQuery.RecCount;

            oTestOznam = new TestOznam(Global.Functions.oShellOkno);
            oTestOznam.info(XSharp.RT.Functions.Str(nIndex, 6) + "/" + XSharp.RT.Functions.Str(nPoc, 6), cMeno);
            oTestOznam.Show();

            while (!(bool)oQuery.EoF)
            {
                // nIndex counts every row visited, including skipped ones, so the counter can
                // reach nPoc.
                nIndex = nIndex + 1;
                cPrav = (string)oQuery.FIELDGET(FieldSymbols._prav);
                // Rows whose prav is the string ".T." are skipped without an update.
                if (XSharp.RT.Functions.__StringEquals(cPrav, ".T."))
                {
                    oQuery.Skip();
                    continue;
                }
                nRodCis = (int)oQuery.FIELDGET(FieldSymbols._rodcis);
                cRC = XSharp.Core.Functions.AllTrim((string)oQuery.FIELDGET(FieldSymbols._rc));

                cDatum = (string)AssessmentUtils.Functions.UDatumNarodeniazRC(cRC);

                // The progress text is refreshed on every 20th row. With 45 rows it shows 20/45
                // and 40/45, and 45/45 is never shown.
                if ((nIndex % 20) == 0)
                {
                    oTestOznam.info(XSharp.RT.Functions.Str(nIndex, 6) + "/" + XSharp.RT.Functions.Str(nPoc, 6), cMeno);
                }

                // Single quotes in the date are doubled so the literal stays intact. The key is
                // appended as trimmed numeric text.
                cPrikaz = "update evidpopl set datplatztp='" + (cDatum ?? "").Replace("'", "''") + "' where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodCis));

                // A false result from StmtExec on the owner rolls back and returns at once. Rows
                // updated earlier in the loop had already been sent Commit one by one.
                if (!(bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", cPrikaz))
                {
                    oTestOznam.EndWindow();
                    XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                    return this;
                }

                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");

                oQuery.Skip();
            }
        }
        else
        {
            // In single-row mode RC and rodcis come straight from the browse server, and the prav,
            // length and empty-date conditions of batch mode are not applied.
            cDatum = (string)AssessmentUtils.Functions.UDatumNarodeniazRC(XSharp.RT.Functions.IVarGet(oServer, "RC"));
            nRodCis = (int)XSharp.RT.Functions.IVarGet(oServer, "rodcis");

            cPrikaz = "update evidpopl set datplatztp='" + (cDatum ?? "").Replace("'", "''") + "' where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodCis));

            if (!(bool)XSharp.RT.Functions.Send(this.Owner, "StmtExec", cPrikaz))
            {
                if (oTestOznam != null)
                {
                    oTestOznam.EndWindow();
                }
                XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Rollback");
                return this;
            }

            XSharp.RT.Functions.Send(Global.Functions.oShellOkno, "Commit");
        }

        // This notice is reached only when no StmtExec call returned false.
        AssessmentUtils.Functions.OZT("Oznam", "Dátum narodenia bol naplnený");

        return this;
    }

    /// <summary>
    /// Takes no action and returns this.
    /// </summary>
    public virtual XSharp.__Usual EmailRegistracia(params XSharp.__Usual[] args)
    {
        return this;
    }
}
