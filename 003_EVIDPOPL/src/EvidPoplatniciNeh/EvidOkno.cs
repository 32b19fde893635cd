/*
 * Checks tax and fee records for consistency and reports what it finds as text lines appended to
 * the shared buf field. KontrolaSplatokPred2013 marks rows of the G_VYMERC table by setting pocet
 * through SQL updates run with oShellOkno. It then reads the marked rows back through oSpojenie1
 * and writes one report line per problem. It hands a "something was written" flag back to the
 * caller through its first argument. Rôzne_Kontrola_integrity resets buf and IsIndexed, fills the
 * object and auxiliary table lists, and runs a chain of checks chosen by global settings. It then
 * either saves buf to kontrint.txt and opens it, or shows a "no faults" message.
 */
using XSharp;
using VO;
using static Global.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Utils = Utilities.Functions;

public partial class EvidOkno : DataWindow
{
    public virtual __Usual KontrolaSplatokPred2013(params __Usual[] x)
    {
        // The first argument acts as a by-reference output. IndWrite starts from the caller's
        // value, is set to true when a report line is written, and is copied back in the finally
        // block even when the method returns early.
        int argCount = x == null ? 0 : x.Length;
        __Usual IndWrite = argCount >= 1 ? x[0] : __Usual._NIL;
        bool OK;
        string S;
        string cSQLD;
        SQLSelect oSQL, oSQLD;
        __Float nSuma;
        try
        {
            S = "";
            // The CASE branches are tested in order. The IS null branch must come first, because a
            // NULL sum makes the later <> comparisons unknown and those rows would fall through to
            // 0. Example: dan 100, sum(suma) 100, sum of spl1..spl13 90 gives -1 from the third
            // branch. Only rows whose rodcis occurs in splatky under the year and KS conditions
            // are touched.
            S = "update " + G_VYMERC + " set pocet=case";
            S = S + " when (select sum(suma) from splatky where " + G_RokPodmienka + " and rodcis=" + G_VYMERC + ".rodcis and  " + G_KSPodmienka + ") IS null then -2";
            S = S + " when dan <>(select sum(suma) from splatky where " + G_RokPodmienka + " and rodcis=" + G_VYMERC + ".rodcis and  " + G_KSPodmienka + ") then -1";
            S = S + " when dan <>(select sum(spl1+spl2+spl3+spl4+spl5+spl6+spl7+spl8+spl9+spl10+spl11+spl12+spl13) from splatky where " + G_RokPodmienka + " and rodcis=" + G_VYMERC + ".rodcis";
            S = S + " and  " + G_KSPodmienka + ") then -1";
            S = S + " else 0 end";
            S = S + " where rodcis in (select rodcis from splatky where " + G_RokPodmienka + " and " + G_KSPodmienka + ")";
            // sem. sledovat chyby DO NOT OPTIMIZE
            OK = (bool)RT.Send(new __Usual(oShellOkno), "StmtExec", S);

            // On failure the update is rolled back and the method returns false. On success it is
            // committed before the pocet values are read back through oSpojenie1.
            if (!OK)
            {
                RT.Send(new __Usual(oShellOkno), "Rollback");
                return false;
            }
            RT.Send(new __Usual(oShellOkno), "Commit");

            S = "select rodcis,pocet,DAN,danpopl from " + G_VYMERC + " where pocet=-2";
            oSQL = new SQLSelect(S, new __Usual(oSpojenie1));
            oSQL.Execute();
            // When the select check returns false, the method returns false, and the pocet marks
            // already committed remain.
            if (!(bool)Utils.ShowSelError_xide(false, false, new __Usual(oSQL)))
            {
                return false;
            }

            // Rows exist only when BoF and EoF are both false. The section header is written only
            // then, and both branches close oSQL.
            if (!(bool)oSQL.BoF && !(bool)oSQL.EoF)
            {
                buf += "Neexistujúca splátka/suma splátky   /suma objektov  /VS     --------------" + RT.DToC(RT.Today()) + "\r\n";
                while (!(bool)oSQL.EoF)
                {
                    IndWrite = true;
                    // Each line lists dan, danpopl and rodcis, which the header labels VS.
                    buf = buf + "Neexistujúca splátka/" +
                        RT.Str(oSQL.FIELDGET(FieldSymbols._dan), 15, 2) + "/" + RT.Str(oSQL.FIELDGET(FieldSymbols._danpopl), 15, 2) + "/" + RT.Str(oSQL.FIELDGET(FieldSymbols._rodcis), 6) + "\r\n";

                    oSQL.Skip();
                }
                oSQL.Close();
            }
            else
            {
                oSQL.Close();
            }

            // nekompatibilita DB2 -  je zmena !!! -
            S = "select rodcis,pocet,DAN,danpopl from " + G_VYMERC + " where pocet=-1";
            oSQL = new SQLSelect(S, new __Usual(oSpojenie1));
            oSQL.Execute();
            if (!(bool)Utils.ShowSelError_xide(false, false, new __Usual(oSQL)))
            {
                return false;
            }

            if (!(bool)oSQL.BoF && !(bool)oSQL.EoF)
            {
                buf += "Nesprávna suma splátok/suma splátky   /suma objektov  /VS      ------------" + RT.DToC(RT.Today()) + "\r\n";
                while (!(bool)oSQL.EoF)
                {
                    IndWrite = true;
                    // Unlike the update, this lookup applies only the year condition, not the KS
                    // condition. The suma is taken from the current row right after Execute.
                    cSQLD = "select suma from splatky where " + G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(oSQL.FIELDGET(FieldSymbols._rodcis)));
                    oSQLD = new SQLSelect(cSQLD, new __Usual(oSpojenie1));
                    oSQLD.Execute();
                    if (!(bool)Utils.ShowSelError_xide(false, false, new __Usual(oSQLD)))
                    {
                        return false;
                    }
                    // A NIL suma counts as 0, so a missing value is reported as a zero sum.
                    if (oSQLD.FIELDGET(FieldSymbols._suma).IsNil)
                    {
                        nSuma = 0;
                    }
                    else
                    {
                        nSuma = (__Float)oSQLD.FIELDGET(FieldSymbols._suma);
                    }
                    oSQLD.Close();
                    // Both values are compared as 15-wide strings with 2 decimals, so they must
                    // agree to the cent. Example: 120.004 and 120.00 both format as "120.00". Such
                    // a row was marked -1 but gets no report line.
                    if (RT.__StringEquals(RT.Str(nSuma, 15, 2), RT.Str(oSQL.FIELDGET(FieldSymbols._dan), 15, 2)))
                    {
                        oSQL.Skip();
                    }
                    else
                    {
                        buf = buf + "Nesprávna suma splátok  Suma splátok:" + RT.Str(nSuma, 15, 2) + "   Výmer:" + RT.Str(oSQL.FIELDGET(FieldSymbols._dan), 15, 2) + "   VS:" + RT.Str(oSQL.FIELDGET(FieldSymbols._rodcis), 6) + "\r\n";
                        oSQL.Skip();
                    }
                }
                oSQL.Close();
            }
            else
            {
                oSQL.Close();
            }

            // This update has no WHERE clause, so it rewrites pocet on every row of G_VYMERC. Rows
            // with dodvymer > 0 whose spl13 sum is NULL or different get -2, and all others get 0,
            // replacing the earlier marks.
            if (G_DOVYRUB && RT.Val(G_ROK) < 2013)
            {
                // nastavene do roku 2012
                S = "update " + G_VYMERC + " set pocet=case";
                S = S + " when dodvymer>0 and (select sum(spl13) from splatky where " + G_RokPodmienka + " and rodcis=" + G_VYMERC + ".rodcis and  " + G_KSPodmienka + ") IS null then -2";
                S = S + " when dodvymer>0 and dodvymer <>(select sum(spl13) from splatky where " + G_RokPodmienka + " and rodcis=" + G_VYMERC + ".rodcis and  " + G_KSPodmienka + ") then -2";
                S = S + " else 0 end";
                // sem. sledovat chyby DO NOT OPTIMIZE
                OK = (bool)RT.Send(new __Usual(oShellOkno), "StmtExec", S);
                if (!OK)
                {
                    RT.Send(new __Usual(oShellOkno), "Rollback");
                    return false;
                }
                RT.Send(new __Usual(oShellOkno), "Commit");
                S = "select rodcis,pocet,dodvymer from " + G_VYMERC + " where pocet=-2";
                oSQL = new SQLSelect(S, new __Usual(oSpojenie1));
                oSQL.Execute();
                if (!(bool)Utils.ShowSelError_xide(false, false, new __Usual(oSQL)))
                {
                    return false;
                }

                if (!(bool)oSQL.BoF && !(bool)oSQL.EoF)
                {
                    buf += "---------- Nesprávna suma splátky 13 - " + RT.DToC(RT.Today()) + "\r\n";
                    while (!(bool)oSQL.EoF)
                    {
                        IndWrite = true;
                        cSQLD = "select spl13 from splatky where " + G_RokPodmienka + " and rodcis=" + Core.AllTrim(RT.Str(oSQL.FIELDGET(FieldSymbols._rodcis)));
                        oSQLD = new SQLSelect(cSQLD, new __Usual(oSpojenie1));
                        oSQLD.Execute();
                        if (!(bool)Utils.ShowSelError_xide(false, false, new __Usual(oSQLD)))
                        {
                            return false;
                        }
                        if (oSQLD.FIELDGET(FieldSymbols._spl13).IsNil)
                        {
                            nSuma = 0;
                        }
                        else
                        {
                            nSuma = (__Float)oSQLD.FIELDGET(FieldSymbols._spl13);
                        }
                        oSQLD.Close();
                        // Splátka 13 is formatted with Str(nSuma, 6), without the 2 decimals used
                        // for the Výmer column.
                        buf = buf + "Nesprávna suma splátky 13   Splátka 13:" + RT.Str(nSuma, 6) + "   Výmer:" + RT.Str(oSQL.FIELDGET(FieldSymbols._dodvymer), 15, 2) + "  VS:" + RT.Str(oSQL.FIELDGET(FieldSymbols._rodcis), 6) + "\r\n";
                        oSQL.Skip();
                    }
                    oSQL.Close();
                }
                else
                {
                    oSQL.Close();
                }
            }

            // On success the window itself is returned. Every failure path returns false instead.
            return new __Usual(this);
        }
        finally
        {
            if (argCount >= 1)
            {
                x[0] = IndWrite;
            }
        }
    }

    public virtual __Usual Rôzne_Kontrola_integrity(params __Usual[] x)
    {
        string bufSplatky = "";
        string av = "";
        bool L_ind = false;

        // IsIndexed serves as the "report has content" flag that decides at the end between
        // writing the file and showing the message.
        L_ind = false;
        IsIndexed = false;
        bool Y = false;

        if (G_DANZNEHN)
        {
            // In DANZNEHN mode the header omits the fee name G_FORMAT[0]. Otherwise it is
            // included.
            buf = (string)((__Usual)("Kontrola integrity  Kód:" + CCODE + " KS:") + G_INDKS[0] + " Dátum:" + RT.DToC(RT.Today()) + "\r\n" +
                "\r\n");
        }
        else
        {
            buf = (string)((__Usual)"Kontrola integrity  Poplatok:" + G_FORMAT[0] + " Kód:" + CCODE + " KS:" + G_INDKS[0] +
                " Dátum:" + RT.DToC(RT.Today()) + "\r\n" +
                "\r\n");
        }
        av = "\r\n--------------------------------------------------------------------------------";

        // triedenie objektov
        ObjectList = new __Array(new __Usual[] { "stavby", "pozemky", "byt" });
        // From 2012 on, the object table names carry the year. Example: G_ROK "2014" gives
        // "stavby2014", "pozemky2014" and "byt2014".
        if (RT.Val(G_ROK) > 2011)
        {
            ObjectList = new __Array(new __Usual[] { "stavby" + G_ROK, "pozemky" + G_ROK, "byt" + G_ROK });
        }
        AbbreviationList = new __Array(new __Usual[] { "STA", "POZ", "BYT" });

        // aPomocne and aNazPomocne are parallel arrays, so the same index pairs a table name with
        // its label. GPenale1 and GUrok1 choose between the penale/penale1 and urok/urok1 tables.
        aPomocne = new __Array(new __Usual[] { "nedopl", "dovpredpis", "pokuty", GPenale1 ? "penale1" : "penale", "uhrady", "splatky", "doklady", GUrok1 ? "urok1" : "urok" });
        aNazPomocne = new __Array(new __Usual[] { "Nedoplatky", "Dov.predpis", "Pokuty", "Sankčný úrok", "Úhrady", "Splátky", "Doklady", "Úrok" });

        NameList = new __Array(new __Usual[] { "Stavby", "Pozemky", "Byty" });
        Kontrola_integrity_Pomocne();

        if (G_DANZNEHN && !G_Telbetec)
        {
            // bufSplatky and Y travel in an array by position, so values the callee writes into it
            // are read back from args.
            __Usual[] args = new __Usual[] { bufSplatky, Y };
            EVIDPOPL.Functions.Splatky_KontrolaBSP(args);
            bufSplatky = (string)args[0];
            Y = (bool)args[1];
        }
        // When Y comes back true, the installment findings are appended to buf and the report is
        // marked as having content.
        if (Y)
        {
            IsIndexed = true;
            buf += bufSplatky;
        }

        // These checks run only for a matching G_VERSION, and the first one also needs the
        // ZMLUVYBP1 format.
        if (RT.__StringEquals(G_VERSION, "Dralatix") && __Usual.__InexactEquals(G_FORMAT_BEZ_ROK[0], "ZMLUVYBP1"))
        {
            Kontrola_integrity_zmluvybp1_petrzalka();
        }
        if (RT.__StringEquals(G_VERSION, "Staré Mesto"))
        {
            Kontrola_integrity_taldanor();
        }
        if (G_DANZNEHN)
        {
            Kontrola_integrity_danzneh();
        }
        else
        {
            Kontrola_integrity_Poplatky();
        }

        // The system check runs in fee mode, and in DANZNEHN mode only when G_SYSTEM is set.
        if (!G_DANZNEHN || (G_DANZNEHN && G_SYSTEM))
        {
            Kontrola_integrity_system();
        }

        if (GAutomatickeVytvorenieDokladu)
        {
            Kontrola_integrity_autvytvoreniedokladov();
        }

        if (IsIndexed || L_ind)
        {
            if (L_ind)
            {
                buf += av;
            }
            // The report is saved as kontrint.txt in the G_TEMP_TXT folder and then opened with
            // Utils.FileOpen.
            Core.MemoWrit(G_TEMP_TXT + "\\kontrint.txt", buf);
            Utils.FileOpen(G_TEMP_TXT + "\\kontrint.txt");
        }
        else
        {
            Utils.OZT("Kontrola integrity", "Bez závad");
        }

        // The result is always NIL, so callers get no success status from this method.
        return __Usual._NIL;
    }
}
