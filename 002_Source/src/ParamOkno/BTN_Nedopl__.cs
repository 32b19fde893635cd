public partial class ParamOkno : VO.DialogWindow
{
    private const int RozdelDzn = 2;
    private const int RozdelPes = 31;
    private const int RozdelAutomatPredajne = 23;
    private const int RozdelAutomatNevyherne = 24;

    // Popis: Uvolnenie neuhradenych nedoplatkov v novom roku
    [XSharp.Internal.ClipperCallingConvention(new string[] { "lkspodmienka2013" })]
    public virtual XSharp.__Usual BTN_Nedopl(params XSharp.__Usual[] args)
    {
        // The optional first argument is a KS condition written as an SQL fragment; when it is
        // NIL, the global G_KSPodmienka is used in its place.
        XSharp.__Usual uKSPodmienka = (args != null && args.Length >= 1) ? args[0] : XSharp.__Usual._NIL;
        string cOldTMST, cTMST, cNewTMST, cSql;
        ProgressOkno oDlg;
        bool lPrevod;
        VO.SQLSelect oSql;
        int nRodcis;
        int nCount;
        XSharp.__Usual uMaxRc;

        XSharp.__Float nByty, nStavby, nPozemky, nPokuta;
        XSharp.__Float nNoveByty = default(XSharp.__Float);
        XSharp.__Float nNoveStavby = default(XSharp.__Float);
        XSharp.__Float nNovePozemky = default(XSharp.__Float);

        oDlg = new ProgressOkno(Global.Functions.oShellOkno);
        oDlg.Show();
        if (XSharp.__Usual.__InexactEquals(uKSPodmienka, XSharp.__Usual._NIL))
        {
            uKSPodmienka = Global.Functions.G_KSPodmienka;
        }

        // Only the first 12 characters of the current timestamp are kept, as a common base that
        // VytvorTmst combines with the running row count to give each inserted row its own tmst.
        cOldTMST = (string)UTILDZN.Functions.ZistiTimeStamp();
        cTMST = XSharp.RT.Functions.SubStr(cOldTMST, 1, 12);

        // Selects the old year's rows that still have a nonzero remainder (zvysok), leaving out
        // rodcis 99999. The KS filter is fixed to '02' when G_DANZNEHN is set, and the typ filter
        // is added only for the four G_ROZDEL values declared above.
        cSql = "select tmst,rodcis,ks,byty,stavby,pozemky,zvysok from nedopl where " + P_OldRokPodmienka + " and zvysok<>0";
        cSql += " and rodcis<>99999";
        if (Global.Functions.G_DANZNEHN)
        {
            cSql += " and ks='02'";
        }
        else
        {
            cSql += " and " + (string)uKSPodmienka;
        }
        if (Global.Functions.G_ROZDEL == RozdelDzn)
        {
            cSql += " and typ='Daň z nehnuteľností'";
        }
        else if (Global.Functions.G_ROZDEL == RozdelPes)
        {
            cSql += " and typ='Pes'";
        }
        else if (Global.Functions.G_ROZDEL == RozdelAutomatPredajne)
        {
            cSql += " and typ='Automaty predajné'";
        }
        else if (Global.Functions.G_ROZDEL == RozdelAutomatNevyherne)
        {
            cSql += " and typ='Automaty nevýherné'";
        }
        oSql = new VO.SQLSelect(cSql, Global.Functions.oSpojenie1);
        oSql.Execute();

        // If the select fails, the progress window is closed, an error is reported and NIL is
        // returned, so nothing is inserted.
        if (!(bool)UTILDZN.Functions.ShowSelError_xide(false, false, oSql))
        {
            oDlg.EndDialog();
            oSql = null;
            UTILDZN.Functions.OZT("Prevod neuhradených nedoplatkov", "Chyba");

            return XSharp.__Usual._NIL;
        }

        nCount = 0;
        oDlg.NastavRange(oSql.RecCount, "Prevod neuhradených nedoplatkov");
        while (!(bool)oSql.EoF)
        {
            nCount += 1;
            nRodcis = (int)oSql.FIELDGET("rodcis");
            cOldTMST = (string)oSql.FIELDGET("tmst");
            nByty = (XSharp.__Float)oSql.FIELDGET("byty");
            nStavby = (XSharp.__Float)oSql.FIELDGET("stavby");
            nPozemky = (XSharp.__Float)oSql.FIELDGET("pozemky");
            nPokuta = (XSharp.__Float)oSql.FIELDGET("zvysok");

            // The remainder is split across byty, stavby and pozemky in proportion to the original
            // amounts, but only when their sum is nonzero and differs from zvysok. Example: byty
            // 60, stavby 30, pozemky 10, zvysok 50 gives a sum of 100, so byty = 30.00, stavby =
            // 15.00 and pozemky = 50 − 15 − 30 = 5. Because pozemky is derived by subtraction, any
            // rounding remainder lands there and the three parts always add up to zvysok.
            if ((nByty + nStavby + nPozemky != 0) && (nByty + nStavby + nPozemky != nPokuta))
            {
                nNoveByty = (XSharp.__Float)XSharp.RT.Functions.Round(nPokuta / (nByty + nStavby + nPozemky) * nByty, 2);
                nNoveStavby = (XSharp.__Float)XSharp.RT.Functions.Round(nPokuta / (nByty + nStavby + nPozemky) * nStavby, 2);
                nNovePozemky = nPokuta - nNoveStavby - nNoveByty;
            }

            oDlg.NastavPocet(nCount);

            // Looks up the highest rodcis1 for this rodcis in the new year under G_KSPodmienka;
            // the inserted row gets that value plus one.
            uMaxRc = UTILDZN.Functions.SelectValueNumeric("nedopl", "max(rodcis1) as maxrodcis1", Global.Functions.G_RokPodmienka + " and " + Global.Functions.G_KSPodmienka + " and rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRodcis)));

            cNewTMST = (string)Parametre.Functions.VytvorTmst(nCount, cTMST);
            // INSERT … SELECT has no column list, so the values appended below must follow the
            // nedopl column order exactly. The source row is read back by its old tmst, and the
            // new row is marked 'oldnedopl' and stamped with G_ROK.
            cSql = "insert into nedopl select '";
            cSql += cNewTMST + "',rodcis,'oldnedopl'";

            if (Global.Functions.G_DANZNEHN)
            {
                cSql += ",'02'";
            }
            else
            {
                cSql += ",'" + (string)Global.Functions.G_INDKS[0] + "'";
            }

            // zvysok is copied into several amount columns, so the new-year debt starts out equal
            // to the old unpaid remainder.
            cSql += ",prav,zvysok,rok,left(rtrim(ltrim(popis))+' '+rtrim(ltrim(ks)),40),'" + Global.Functions.G_ROK + "',priezvisko,zvysok,";
            cSql += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(uMaxRc + 1)) + ",";

            cSql += "zvysok,0,datvyrub,0,0,rodcis2,' ',0,zvysok,'',''";
            if (Global.Functions.G_ROZDEL == RozdelDzn)
            {
                cSql += ",'Daň z nehnuteľností'";
            }
            else if (Global.Functions.G_ROZDEL == RozdelPes)
            {
                cSql += ",'Pes'";
            }
            else if (Global.Functions.G_ROZDEL == RozdelAutomatPredajne)
            {
                cSql += ",'Automaty predajné'";
            }
            else if (Global.Functions.G_ROZDEL == RozdelAutomatNevyherne)
            {
                cSql += ",'Automaty nevýherné'";
            }
            else
            {
                cSql += ",typ";
            }

            cSql += ",druh";

            // For real-estate tax the three split or original amounts fill the byty/stavby/pozemky
            // slots. Every other type zeroes those slots and puts zvysok into one of the three
            // later columns according to G_ROZDEL, or zeroes all three for any other G_ROZDEL
            // value.
            if (Global.Functions.G_ROZDEL == RozdelDzn)
            {
                if ((nByty + nStavby + nPozemky != 0) && (nByty + nStavby + nPozemky != nPokuta))
                {
                    cSql += ",";
                    cSql += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNoveByty, 14, 2)), ",", ".") + ",";
                    cSql += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNoveStavby, 14, 2)), ",", ".") + ",";
                    cSql += XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNovePozemky, 14, 2)), ",", ".");

                    cSql += ",pozn";
                }
                else
                {
                    cSql += ",byty,stavby,pozemky,pozn";
                }
                cSql += ",0,0,0";
            }
            else if (Global.Functions.G_ROZDEL == RozdelPes)
            {
                cSql += ",0,0,0,pozn";
                cSql += ",zvysok,0,0";
            }
            else if (Global.Functions.G_ROZDEL == RozdelAutomatPredajne)
            {
                cSql += ",0,0,0,pozn";
                cSql += ",0,zvysok,0";
            }
            else if (Global.Functions.G_ROZDEL == RozdelAutomatNevyherne)
            {
                cSql += ",0,0,0,pozn";
                cSql += ",0,0,zvysok";
            }
            else
            {
                cSql += ",0,0,0,pozn";
                cSql += ",0,0,0";
            }

            cSql += ",''";
            cSql += ",0";
            cSql += " from  nedopl where tmst='" + cOldTMST + "'";

            // The statement runs through the shell window's StmtExec. On failure, answering yes
            // rolls back and continues without calling Skip, so the same row is retried with a new
            // count and tmst. Answering no rolls back and returns NIL. Rows committed before the
            // failure remain.
            lPrevod = (bool)XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "StmtExec", new XSharp.__Usual[] { cSql });
            if (!lPrevod)
            {
                if ((bool)UTILDZN.Functions.OznamOtazka("Oznam", "Chceš pokračovať?.\r\nÁno zabezpečí opakovanie prenosu zlyhaného nedoplatku\r\nNIE ukončí prenos"))
                {
                    XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback", new XSharp.__Usual[0]);
                    continue;
                }
                oDlg.EndDialog();
                XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Rollback", new XSharp.__Usual[0]);
                return XSharp.__Usual._NIL;
            }

            // Each row is committed separately, so every transferred debt stands on its own.
            XSharp.RT.Functions.__InternalSend(Global.Functions.oShellOkno, "Commit", new XSharp.__Usual[0]);
            oSql.Skip();
        }
        oSql.Close();
        oDlg.EndDialog();
        // Returns this on completion, whereas both failure paths return NIL.
        return this;
    }
}
