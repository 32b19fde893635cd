/*
 * Implements three shell-window actions that share global state (G_ROK, GDMSCezSQL, oSpojenie1,
 * G_CISELNIK). Notifikacia reads a submission id from a control. If a notification date is already
 * shown, it offers to display the stored notification. Otherwise it opens a W_Notifikacia dialog,
 * saves the entered text to a file (and to DMS in SQL mode), sends it through WS_Notifikacia, and
 * on rejection rewrites the owner's row. JeObjekt accepts a caption by its prefix, with some
 * prefixes allowed only from year 2013. NaplnCiselnik rebuilds the global G_CISELNIK list, either
 * from fixed labels or from the _popis column of a table.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class ShellOkno : VO.ShellWindow
{
    /// <summary> Notifikácia elektronického podania
    /// </summary>
    [ClipperCallingConvention(new string[] { "oDCid_upvs", "oDCdatumNotifikacie", "pVlastnik" })]
    public virtual __Usual Notifikacia(params __Usual[] args)
    {
        // Missing trailing arguments become NIL, so callers may pass fewer than three; a NIL
        // pVlastnik means there is no owner record to update after a rejection.
        int pocet = args == null ? 0 : args.Length;
        __Usual oDCid_upvs = pocet >= 1 ? args[0] : __Usual._NIL;
        __Usual oDCdatumNotifikacie = pocet >= 2 ? args[1] : __Usual._NIL;
        __Usual pVlastnik = pocet >= 3 ? args[2] : __Usual._NIL;
        bool lok;
        int ii = 0;
        string cid_app = "";
        string cdatum_notif = "";
        string ctmst = "";
        string crodcis = "";
        string cpath = "";
        object oW_notifikacia;

        // The base folder depends on the mode: a fixed local folder in DMS-over-SQL mode,
        // otherwise CESTA_DMS_DOKUMENT from paramsam, which is swapped for a local folder when
        // G_THINK is set and the stored value is not empty.
        if (Global.Functions.GDMSCezSQL)
        {
            cpath = "c:\\talmelor";
        }
        else
        {
            cpath = XSharp.Core.Functions.AllTrim((string)Utilities.Functions.SelectValueString(Global.Functions.G_POSTA_DATABAZA + ".dbo.paramsam", "hodnota", "kod='CESTA_DMS_DOKUMENT'"));
            if (Global.Functions.G_THINK && !XSharp.RT.Functions.Empty(cpath))
            {
                cpath = "c:\\dms";
            }
        }

        // These owner values are read here but used only in the rejection branch near the end. Str
        // plus AllTrim turns a numeric rodcis such as 123 into "123".
        if (!pVlastnik.IsNil)
        {
            ctmst = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(pVlastnik), "server")), "tmst");
            crodcis = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(pVlastnik), "server")), "rodcis")));
        }
        // An empty id means the record is not an electronic submission, so the method returns
        // false before asking anything.
        cid_app = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oDCid_upvs), "VALUE"));

        if (XSharp.RT.Functions.Empty(cid_app))
        {
            Utilities.Functions.OZT("Oznam", "Záznam nie je elektronické podanie ");
            return false;
        }
        // Doubling apostrophes lets the id sit inside SQL string literals, e.g. O'1 becomes O''1;
        // messages and file names use the raw cid_app.
        string cid_app_sql = cid_app.Replace("'", "''");

        cdatum_notif = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oDCdatumNotifikacie), "CurrentText"));
        // The text ".  ." counts as no date. When a date exists, declining both questions returns
        // false, and accepting the first one shows the stored notification and returns false.
        if (!XSharp.RT.Functions.Empty(cdatum_notif) && cdatum_notif != ".  .")
        {
            if (!(bool)Utilities.Functions.OznamOtazka("NOTIKÁCIA PODANIA", "Podanie " + cid_app + " už bolo notifikované dňa " + cdatum_notif + "\r\n\r\nChceš zobraziť text notifikácie?"))
            {
                if (!(bool)Utilities.Functions.OznamOtazka("NOTIKÁCIA PODANIA", "Chceš pridať notifikáciu?"))
                {
                    return false; //nechceme pridat notifikaciu
                }
            }
            else
            {
                if (Global.Functions.GDMSCezSQL)
                {
                    // Exactly one matching DMS_METADATA row is opened directly. Zero or several
                    // rows go to the loop below, which joins each WS_OtvorDMS(ii, true, true)
                    // result with blank lines into an info panel; zero rows gives an empty panel.
                    if ((int)Utilities.Functions.SelectPocet(Global.Functions.SQL_UCTZDROJ + ".dbo.DMS_METADATA",
                        "druh='Notifikácia' and ID_EXT_APP='" + cid_app_sql + "'") == 1)
                    {
                        ii = (int)Utilities.Functions.SelectValueNumeric(Global.Functions.SQL_UCTZDROJ + ".dbo.DMS_METADATA", "ID", "druh='Notifikácia' and ID_EXT_APP='" + cid_app_sql + "'");
                        Utilities.Functions.WS_OtvorDMS(ii);
                    }
                    else
                    {
                        string msg;
                        string cmd;

                        msg = "";

                        cmd = "Select id from " + Global.Functions.SQL_UCTZDROJ + ".dbo.DMS_METADATA where druh='Notifikácia' and ID_EXT_APP='" + cid_app_sql + "' order by 1";

                        SQLSelect oSel1;
                        oSel1 = new SQLSelect(cmd, Global.Functions.oSpojenie1);
                        oSel1.Execute();
                        // Rows are read and the cursor closed only when ShowSelError_xide returns
                        // true; the info panel is shown either way.
                        if ((bool)Utilities.Functions.ShowSelError_xide(false, false, oSel1))
                        {
                            while (!(bool)oSel1.EoF)
                            {
                                ii = (int)oSel1.FIELDGET(ControlSymbols.Id);
                                msg += (string)(Utilities.Functions.WS_OtvorDMS(ii, true, true) + "\r\n" + "\r\n");
                                oSel1.Skip();
                            }
                            oSel1.Close();
                        }
                        Global.Functions.oInfoPanel = new InfoPanel(Global.Functions.oShellOkno);
                        XSharp.RT.Functions.Send(Global.Functions.oInfoPanel, "napln", "Notifikácie", msg);
                        XSharp.RT.Functions.Send(Global.Functions.oInfoPanel, "show");
                    }
                    return false;
                }
                else
                {
                    // The path is cpath\notifikacie\<G_ROK>\notifikacia_<id>.txt, with "/" in the
                    // id replaced by "_". For example, id A/1 in 2020 gives
                    // ...\notifikacie\2020\notifikacia_A_1.txt, which is the same name written in
                    // the non-SQL branch below.
                    Utilities.Functions.FileOpen(cpath + "\\notifikacie\\" + Global.Functions.G_ROK + "\\notifikacia_" + XSharp.RT.Functions.StrTran(cid_app, "/", "_") + ".txt");
                    return false;
                }
            }
        }

        // Read-only mode blocks only adding a notification; viewing an existing one above still
        // works.
        if (Global.Functions.G_IbaCitanie)
        {
            Utilities.Functions.OZT("Oznam", "Pre režim práce Iba čítanie je notifikácia blokovaná");
            return false;
        }

        // The dialog fields are read after show returns. An empty E_Prijatie returns false, and
        // empty text returns true without writing or sending anything.
        oW_notifikacia = new W_Notifikacia(Global.Functions.oShellOkno, XSharp.RT.Functions.IVarGet(__Usual.ToObject(oDCid_upvs), "value"));
        XSharp.RT.Functions.Send(oW_notifikacia, "show");
        if (XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_Prijatie")))
        {
            return false;
        }
        if (XSharp.RT.Functions.Empty(XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_TextNotifikacie")))
        {
            return true;
        }

        if (Global.Functions.GDMSCezSQL)
        {
            // In SQL mode the file goes directly under cpath, without the notifikacie/year
            // folders, and is then uploaded. A -1 from WS_ZapisDoDMS is only reported, and sending
            // still continues.
            string csubor = cpath + "\\notifikacia_" + XSharp.RT.Functions.StrTran(cid_app, "/", "_") + ".txt";
            XSharp.Core.Functions.MemoWrit(csubor, (string)XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_TextNotifikacie"));
            Global.Functions.G_TALMELOR_MIESTO = "notifikácia";
            ii = (int)Utilities.Functions.WS_ZapisDoDMS("notifikácia", cid_app, cid_app, Global.Functions.CCODE, csubor);
            if (ii == -1)
            {
                Utilities.Functions.OZT("Notifikácia", "WS_ZapisDoDMS - Chyba pri zápise do DMS");
            }
        }
        else
        {
            XSharp.Core.Functions.MemoWrit(cpath + "\\notifikacie\\" + Global.Functions.G_ROK + "\\notifikacia_" + XSharp.RT.Functions.StrTran(cid_app, "/", "_") + ".txt", (string)XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_TextNotifikacie"));
        }

        // The checkbox used depends on the outcome: E_chkEdesk when E_Prijatie is "OK"
        // (acceptance), E_chkEdesk1 otherwise. The chosen flag becomes the last argument of
        // WS_Notifikacia.
        if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_Prijatie"), "OK"))
        {
            lok = (bool)XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_chkEdesk"); // email
        }
        else
        {
            lok = (bool)XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_chkEdesk1");
        }

        // In the "Vzorovo" version, sending with the flag set is refused when the idgovis stored
        // for G_RODCIS in evidpopl contains "vzorovy"; At returns 0 when the text is absent.
        if (lok && Global.Functions.G_VERSION == "Vzorovo")
        {
            if (XSharp.Core.Functions.At("vzorovy", XSharp.Core.Functions.AllTrim((string)Utilities.Functions.SelectValueString("evidpopl", "idgovis", "rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS))))) != 0)
            {
                Utilities.Functions.OZT("Upozornenie", "Zaslanie notifikácie na email je blokované");
                return false;
            }
        }

        // lok is reused to hold the send result; a failed send stops here with false.
        lok = (bool)Utilities.Functions.WS_Notifikacia(cid_app, "Notifikácia", XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_TextNotifikacie"), lok);
        if (!lok)
        {
            Utilities.Functions.OZT("WS_Notifikacia", "Chyba pri notifikácii " + cid_app);
            return false;
        }

        if (__Usual.__InexactEquals(XSharp.RT.Functions.IVarGet(oW_notifikacia, "E_Prijatie"), "OK"))
        {
            Utilities.Functions.OZT("NOTIKÁCIA PODANIA", "Notifikácia o správnosti a úplnosti podania " + cid_app + " bola zaslaná.");
        }
        else
        {
            // A rejection with no owner returns true. With an owner, every G_FORMAT[0] row whose
            // tmst matches gets today's date and a negated rodcis ("123" gives rodcis=-123). The
            // method then returns false even though the notification was sent.
            if (pVlastnik.IsNil)
            {
                Utilities.Functions.OZT("NOTIKÁCIA PODANIA", "Informácia o odmietnutí podania " + cid_app + " bola zaslaná.");
                return true;
            }
            else
            {
                string ctmst_sql = (ctmst ?? "").Replace("'", "''");
                Utilities.Functions.UpdateTable(Global.Functions.G_FORMAT[0], "DatumNotifikacie='" + XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + "'", "tmst='" + ctmst_sql + "'", true);
                Utilities.Functions.UpdateTable(Global.Functions.G_FORMAT[0], "rodcis=-" + crodcis, "tmst='" + ctmst_sql + "'", true);
                Utilities.Functions.OZT("NOTIKÁCIA PODANIA", "Informácia o odmietnutí podania " + cid_app + " bola zaslaná.\r\nObjekt bol zmenený na nedaňový");
                return false;
            }
        }

        // Reached only after an accepted notification was sent.
        return true;
    }

    /// <summary> Je objekt
    /// Je objekt povoleny pre zadanie
    /// </summary>
    [ClipperCallingConvention(new string[] { "p_caption" })]
    public virtual __Usual JeObjekt(params __Usual[] args)
    {
        // The argument is cast to string and compared by exact, case-sensitive prefix. For
        // example, "stavby A" is accepted, while "pes" is accepted only when Val(G_ROK) is at
        // least 2013.
        __Usual p_caption = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cmandt = (string)p_caption;
        bool ret = false;
        if (XSharp.Core.Functions.Left(cmandt, 3u) == "byt")
        {
            ret = true;
        }
        else if (XSharp.Core.Functions.Left(cmandt, 6u) == "stavby")
        {
            ret = true;
        }
        else if (XSharp.Core.Functions.Left(cmandt, 7u) == "pozemky")
        {
            ret = true;
        }
        else if (XSharp.Core.Functions.Left(cmandt, 3u) == "pes" && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
        {
            ret = true;
        }
        else if (XSharp.Core.Functions.Left(cmandt, 7u) == "autpred" && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
        {
            ret = true;
        }
        else if (XSharp.Core.Functions.Left(cmandt, 8u) == "autnevyh" && XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
        {
            ret = true;
        }
        // Any caption that matches no branch, including "pes" before 2013, returns false.
        return ret;
    }

    /// <summary> Naplň ciselnik
    /// Naplnanie ciselnika uroky
    /// </summary>
    [ClipperCallingConvention(new string[] { "pmeno", "pOrder" })]
    public virtual __Usual NaplnCiselnik(params __Usual[] args)
    {
        int pocet = args == null ? 0 : args.Length;
        __Usual pmeno = pocet >= 1 ? args[0] : __Usual._NIL;
        __Usual pOrder = pocet >= 2 ? args[1] : __Usual._NIL;
        string scmd = "";
        // A new array replaces the global on every call, so earlier entries are lost; if the query
        // fails, the list stays empty.
        Global.Functions.G_CISELNIK = new __Array();

        // "cispenale" yields five fixed interest labels without touching the database.
        if (__Usual.__InexactEquals(pmeno, "cispenale"))
        {
            XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, "Úrok za rok");
            XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, "Úrok za 1.splátku");
            XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, "Úrok za 2.splátku");
            XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, "Úrok za 3.splátku");
            XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, "Úrok za 4.splátku");
        }
        else
        {
            // Rows are kept when ks is null, empty, or equal to the first G_INDKS element. The
            // default order sorts tmst read as a day-first date (style 103), then the 12
            // characters of tmst starting at position 13.
            scmd = (string)("select * from " + pmeno + " where (ks IS NULL or Len(ks)=0 or ks='" + Global.Functions.G_INDKS[0] + "')");
            if (pOrder.IsNil)
            {
                scmd += " order by convert(datetime,tmst,103),substring(tmst,13,12)";
            }
            else
            {
                scmd += (string)(" order by " + pOrder);
            }
            SQLSelect oSel;
            oSel = new SQLSelect(scmd, Global.Functions.oSpojenie1);
            oSel.Execute();
            if ((bool)Utilities.Functions.ShowSelError_xide(false, false, oSel))
            {
                // EoF and BoF both true means no rows, so a single space is added and the list is
                // never left empty after a successful query.
                if ((bool)oSel.EoF && (bool)oSel.BoF)
                {
                    XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, " ");
                }
                else
                {
                    while (!(bool)oSel.EoF)
                    {
                        XSharp.RT.Functions.AAdd(Global.Functions.G_CISELNIK, oSel.FIELDGET(ControlSymbols._popis));
                        oSel.Skip();
                    }
                }
                oSel.Close();
            }
        }
        // Always returns NIL; callers get the result only through Global.Functions.G_CISELNIK.
        return __Usual._NIL;
    }
}
