/*
 * Opens the fee window, or the fee object window for the tax on buildings and land, for the
 * taxpayer under the cursor of the evidence browser. A fee is chosen by an access code or a button
 * number. Both open methods share one flow: block unknown taxpayers, map the code to a position in
 * the parallel global arrays G_FORMAT, G_PRISTUP and G_KS, store the chosen format, abbreviation
 * and constant symbol in globals, and copy rodcis, priezvisko and id_mcasti from the server into
 * globals. Only then do they open the window and hide oHodinyOkno. PEST and the OpenButton methods
 * are button handlers that pass a fixed code.
 */
using XSharp;
using XSharp.Internal;
using VO;

public partial class EvidOknoBr : DataWindow
{
    /// <summary>
    /// Resolves pristup to a fee table and checks with a SELECT whether the taxpayer already has a
    /// record there. If not, it asks before opening a new record. It then opens the fee window
    /// through Fevid_OpenPoplatokOkno and always returns NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pristup" })]
    public virtual __Usual OtvorButtonOkno(params __Usual[] x)
    {
        // A call without arguments leaves pristup NIL.
        __Usual pristup = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
        bool novy = false;
        uint poradie;
        object okno;
        string prikaz;

        AssessmentUtils.Functions.InfoDokladyHide();
        Global.Functions.G_FOCUS_EVIDPOPL = XSharp.Core.Functions.Lower(Global.Functions.pFokusMenoDBFPrem);

        // Taxpayer numbers above the numeric value of G_NEZNAMY_0 are refused before any global is
        // changed.
        if (RODCIS > XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_0))
        {
            AssessmentUtils.Functions.OZT("Neznámy poplatník", "Prístup je blokovaný");
            return __Usual._NIL;
        }

        // "UNI" takes the first entry of each parallel array.
        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)pristup), "UNI"))
        {
            Global.Functions.FORMATNAME = XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT[0]);
            Global.Functions.G_SKRATKA = (string)Global.Functions.G_PRISTUP[0];
            Global.Functions.G_KSYMBOL = (string)Global.Functions.G_KS[0];
        }
        else
        {
            // Abbreviation codes, or any code while G_DANZNEHN is set, are looked up by position
            // in G_PRISTUP. Other codes are read as a number: "12" gives position 12.
            bool podlaSkratky = Global.Functions.G_DANZNEHN
                || __Usual.__InexactEquals(pristup, "BYT")
                || __Usual.__InexactEquals(pristup, "POZ")
                || __Usual.__InexactEquals(pristup, "STA")
                || __Usual.__InexactEquals(pristup, "AUP")
                || __Usual.__InexactEquals(pristup, "AUN")
                || __Usual.__InexactEquals(pristup, "PES");
            // AScan returns a 1-based position.
            if (podlaSkratky)
                poradie = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, pristup);
            else
                poradie = (uint)XSharp.RT.Functions.Val((string)pristup);

            // Converts the 1-based position to a 0-based array index: position 12 becomes index
            // 11. The checked cast throws if the position does not fit in an int.
            int index = checked((int)poradie) - 1;
            string format = XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT[index]);
            // Reopening the format that is already current only shows a notice; FORMATNAME stays
            // as it is.
            if (XSharp.Core.Functions.Upper(Global.Functions.FORMATNAME) == format)
                AssessmentUtils.Functions.OZT(format, "Poplatok je už otvorený");
            else
                Global.Functions.FORMATNAME = format;
            // The same index is read from G_PRISTUP and G_KS, so all three arrays must keep their
            // entries in the same order.
            Global.Functions.G_SKRATKA = (string)Global.Functions.G_PRISTUP[index];
            Global.Functions.G_KSYMBOL = (string)Global.Functions.G_KS[index];
        }

        XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "Info", Global.Functions.FORMATNAME, "");

        object server = __Usual.ToObject(Server);
        __Usual rodcis = XSharp.RT.Functions.IVarGet(server, "rodcis");
        // A NIL field on the server becomes 0, and a NIL surname becomes an empty string, so the
        // globals never hold NIL.
        Global.Functions.G_RODCIS = (int)(__Usual.__InexactEquals(rodcis, __Usual._NIL) ? (__Usual)0 : rodcis);
        __Usual priezvisko = XSharp.RT.Functions.IVarGet(server, "priezvisko");
        Global.Functions.G_PRIEZV = __Usual.__InexactEquals(priezvisko, __Usual._NIL) ? "" : XSharp.Core.Functions.AllTrim((string)priezvisko);
        __Usual mcast = XSharp.RT.Functions.IVarGet(server, "id_mcasti");
        Global.Functions.G_ID_MCASTI = (int)(__Usual.__InexactEquals(mcast, __Usual._NIL) ? (__Usual)0 : mcast);

        // When CheckBox2 on the evidence window is checked, the fee window is opened in its other
        // mode and the record check below is skipped.
        if (XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOkno, "CheckBox2") == (__Usual)true)
        {
            EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(true);
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
            return __Usual._NIL;
        }

        // With FORMATNAME "BYT" and G_RODCIS 123 this builds "select * from BYT where
        // abs(rodcis)=123". G_KSPodmienka is appended after " and " when G_KSPodsubor is set.
        prikaz = "select * from " + Global.Functions.FORMATNAME + " where abs(rodcis)=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
        if (Global.Functions.G_KSPodsubor)
            prikaz = prikaz + " and " + Global.Functions.G_KSPodmienka;

        SQLSelect vyber = new SQLSelect(prikaz, new __Usual(Global.Functions.oSpojenie1));
        vyber.Execute();
        // On a select error the hourglass window is hidden and the owner rolls back before
        // returning.
        if (!(bool)AssessmentUtils.Functions.ShowSelError_xide(false, false, new __Usual(vyber)))
        {
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
            XSharp.RT.Functions.__InternalSend(Owner, "Rollback");
            return __Usual._NIL;
        }

        // A result set that is at both BoF and EoF has no rows, so the taxpayer has no record yet
        // for this fee.
        if ((bool)vyber.BoF && (bool)vyber.EoF)
            novy = true;
        vyber.Close();

        if (novy)
        {
            // In read-only mode, or under the listed tax settings, the user only gets a notice and
            // cannot create the record.
            bool lenUpozornit = Global.Functions.G_IbaCitanie
                || (Global.Functions.G_ROZDEL == 0
                    && Global.Functions.G_DANZNEHN
                    && XSharp.RT.Functions.Empty(Global.Functions.G_PODMIENKA)
                    && XSharp.RT.Functions.Empty(Global.Functions.G_PODMIENKAP));
            TextBox otazka;
            if (lenUpozornit)
            {
                otazka = new TextBox(new __Usual(Global.Functions.oShellOkno), "VS:" + XSharp.RT.Functions.Str(Global.Functions.G_RODCIS), "Poplatník nemá zadaný poplatok");
                // Type 32 is an information-only box; it has no Yes button.
                otazka.Type = 32;
            }
            else
            {
                otazka = new TextBox(new __Usual(Global.Functions.oShellOkno), XSharp.RT.Functions.Str(Global.Functions.G_RODCIS), "Poplatník nemá zadaný poplatok, chceš nový?");
                // Type 36 adds Yes/No buttons (4) to the question icon (32).
                otazka.Type = 36;
            }
            // Any answer other than Yes (6) resets FORMATNAME to EVIDPOPL and stops. The
            // notice-only box therefore always ends here.
            if (__Usual.__InexactNotEquals(otazka.Show(), 6))
            {
                Global.Functions.FORMATNAME = "EVIDPOPL";
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
                return __Usual._NIL;
            }
            // ZistiIdentUdaje runs only after the user agrees to create a new record.
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "ZistiIdentUdaje");
        }

        // novy is passed through so the window knows whether it starts on a new record.
        okno = __Usual.ToObject(EVIDPOPL.Functions.Fevid_OpenPoplatokOkno(false, __Usual._NIL, true, __Usual._NIL, false, __Usual._NIL, novy));
        // If the window does not open, FORMATNAME is reset to EVIDPOPL.
        if (okno == null)
        {
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
            Global.Functions.FORMATNAME = "EVIDPOPL";
            return __Usual._NIL;
        }

        // With direct writing enabled, or for a new record, the window goes straight into edit
        // mode via Rôzne_Oprava.
        if (Global.Functions.G_PRIAMY_ZAPIS | novy)
            XSharp.RT.Functions.__InternalSend(new __Usual(okno), "Rôzne_Oprava");
        XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
        return __Usual._NIL;
    }

    /// <summary>
    /// Variant of OtvorButtonOkno for the tax on buildings and land (code BSP) and the other codes
    /// routed here. It returns this only when a BYT, STAVBY or POZ window opens without being sent
    /// to edit mode; otherwise it returns NIL.
    /// </summary>
    [ClipperCallingConvention(new string[] { "pristup" })]
    public virtual __Usual OtvorButtonOknoDzN(params __Usual[] x)
    {
        int hodnota = 0;
        __Usual pristup = (x != null && x.Length >= 1) ? x[0] : __Usual._NIL;
        object okno;
        string prikaz;

        AssessmentUtils.Functions.InfoDokladyHide();

        // Before 2013, BSP is added to the parallel arrays on each call. The table name carries
        // the year suffix: "2012" gives BYTSTAPOZ2012, but 2011 gives plain BYTSTAPOZ. The
        // constant symbol is copied from the first entry. AScan returns the first match, so the
        // entry added first is the one used.
        if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) < 2013
            && Global.Functions.G_DANZNEHN
            && __Usual.__InexactEquals(pristup, "BSP"))
        {
            string rokPripona = XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK;
            XSharp.RT.Functions.AAdd(Global.Functions.G_FORMAT, "BYTSTAPOZ" + rokPripona);
            XSharp.RT.Functions.AAdd(Global.Functions.G_PRISTUP, "BSP");
            XSharp.RT.Functions.AAdd(Global.Functions.G_KS, Global.Functions.G_KS[0]);
        }

        Global.Functions.G_FOCUS_EVIDPOPL = XSharp.Core.Functions.Lower(Global.Functions.pFokusMenoDBFPrem);

        if (RODCIS > XSharp.RT.Functions.Val(Global.Functions.G_NEZNAMY_0))
        {
            AssessmentUtils.Functions.OZT("Neznámy poplatník", "Prístup je blokovaný");
            return __Usual._NIL;
        }

        bool bspOd2013 = XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013
            && Global.Functions.G_DANZNEHN
            && __Usual.__InexactEquals(pristup, "BSP");
        // From 2013 the BSP code skips the lookup, so FORMATNAME, G_SKRATKA and G_KSYMBOL keep
        // their previous values.
        if (!bspOd2013)
        {
            uint poradie = XSharp.RT.Functions.AScan(Global.Functions.G_PRISTUP, pristup);
            // An unknown code is reported and nothing is opened.
            if (poradie == 0)
            {
                AssessmentUtils.Functions.OZT("Chyba", (__Usual)"Prístup " + pristup + " neexistuje v CISPRRISTUP");
                return __Usual._NIL;
            }
            int index = checked((int)poradie) - 1;
            string format = XSharp.Core.Functions.Upper((string)Global.Functions.G_FORMAT[index]);
            if (XSharp.Core.Functions.Upper(Global.Functions.FORMATNAME) == format)
                AssessmentUtils.Functions.OZT(format, "Poplatok je už otvorený");
            else
                Global.Functions.FORMATNAME = format;
            Global.Functions.G_SKRATKA = (string)Global.Functions.G_PRISTUP[index];
            Global.Functions.G_KSYMBOL = (string)Global.Functions.G_KS[index];
        }

        XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "Info", Global.Functions.FORMATNAME, "");

        object server = __Usual.ToObject(Server);
        __Usual rodcis = XSharp.RT.Functions.IVarGet(server, "rodcis");
        Global.Functions.G_RODCIS = (int)(__Usual.__InexactEquals(rodcis, __Usual._NIL) ? (__Usual)0 : rodcis);
        __Usual priezvisko = XSharp.RT.Functions.IVarGet(server, "priezvisko");
        Global.Functions.G_PRIEZV = __Usual.__InexactEquals(priezvisko, __Usual._NIL) ? "" : XSharp.Core.Functions.AllTrim((string)priezvisko);
        __Usual mcast = XSharp.RT.Functions.IVarGet(server, "id_mcasti");
        Global.Functions.G_ID_MCASTI = (int)(__Usual.__InexactEquals(mcast, __Usual._NIL) ? (__Usual)0 : mcast);

        // For BSP the combined BytStaPoz table is rebuilt before anything opens. From 2013 the
        // overview Dzn1 opens instead, and the method returns.
        if (Global.Functions.G_DANZNEHN && __Usual.__InexactEquals(pristup, "BSP"))
        {
            if (XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013)
            {
                SQLNEHN.Functions.OpenPrehladDzn1();
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
                return __Usual._NIL;
            }

            string rokTabulky = XSharp.RT.Functions.__StringEquals(Global.Functions.G_ROK, "2011") ? "" : Global.Functions.G_ROK;
            // With CheckBox2 checked the whole table is emptied and committed. Nothing is inserted
            // again.
            if (XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOkno, "CheckBox2") == (__Usual)true)
            {
                prikaz = "delete from  BytStaPoz" + rokTabulky;
                if (!(bool)XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "StmtExec", prikaz))
                {
                    XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Rollback");
                    return __Usual._NIL;
                }
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Commit");
            }
            else
            {
                // Otherwise only this taxpayer's rows are deleted. They are then refilled from the
                // flat, building and land data in that order, and everything is committed at the
                // end. A failed delete rolls back and returns.
                prikaz = "delete from  BytStaPoz" + rokTabulky + "  where rodcis=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(Global.Functions.G_RODCIS));
                if (!(bool)XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "StmtExec", prikaz))
                {
                    XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Rollback");
                    return __Usual._NIL;
                }
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "InsBytStaPoz_byt", Global.Functions.G_RODCIS);
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "InsBytStaPoz_sta", Global.Functions.G_RODCIS);
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "InsBytStaPoz_poz", Global.Functions.G_RODCIS);
                XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oShellOkno), "Commit");
            }
        }

        // With CheckBox2 checked, SP4_OpenObjekt opens in its other mode and the method ends.
        if (XSharp.RT.Functions.IVarGet(Global.Functions.oEvidOkno, "CheckBox2") == (__Usual)true)
        {
            SQLNEHN.Functions.SP4_OpenObjekt(true);
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
            return __Usual._NIL;
        }

        okno = __Usual.ToObject(SQLNEHN.Functions.SP4_OpenObjekt(false, __Usual._NIL, true, __Usual._NIL, false));
        if (okno == null)
        {
            XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");
            Global.Functions.FORMATNAME = "EVIDPOPL";
            return __Usual._NIL;
        }

        XSharp.RT.Functions.__InternalSend(new __Usual(Global.Functions.oHodinyOkno), "hide");

        // Reads the id of the current record from the edit control that matches FORMATNAME;
        // BYTSTAPOZ uses -1 as a marker. BYTSTAPOZ is tested before BYT, because under non-exact
        // string comparison it would also match "BYT". Vehicle and dog formats return NIL without
        // entering edit mode. An unknown name is reported and leaves hodnota at 0.
        string aktualny = XSharp.Core.Functions.Upper(Global.Functions.FORMATNAME);
        if (XSharp.RT.Functions.__StringEquals(aktualny, "BYTSTAPOZ"))
            hodnota = -1;
        else if (XSharp.RT.Functions.__StringEquals(aktualny, "BYT"))
            hodnota = (int)BytEdit.Value;
        else if (XSharp.RT.Functions.__StringEquals(aktualny, "STAVBY"))
            hodnota = (int)oDCSTA.Value;
        else if (XSharp.RT.Functions.__StringEquals(aktualny, "POZ"))
            hodnota = (int)EditPosition.Value;
        else if (XSharp.RT.Functions.__StringEquals(aktualny, "AUTPRED")
            || XSharp.RT.Functions.__StringEquals(aktualny, "AUTNEVYH")
            || XSharp.RT.Functions.__StringEquals(aktualny, "PES"))
            return __Usual._NIL;
        else
            AssessmentUtils.Functions.OZT(Global.Functions.FORMATNAME, "Neexistujúce FORMATNAME");

        // Edit mode starts for direct writing, for an empty id (0) or for the combined table (-1).
        if (Global.Functions.G_PRIAMY_ZAPIS || hodnota == 0 || hodnota == -1)
        {
            XSharp.RT.Functions.__InternalSend(new __Usual(okno), "Rôzne_Oprava");
            return __Usual._NIL;
        }
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual PEST(params __Usual[] x)
    {
        // Dog fee button; the code goes through the DzN variant.
        OtvorButtonOknoDzN("PES");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButton10(params __Usual[] x)
    {
        // Buttons 10 to 14 pass their number as text. Unless G_DANZNEHN is set, this opens the
        // entry at that position, so "10" uses index 9.
        OtvorButtonOkno("10");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButton11(params __Usual[] x)
    {
        OtvorButtonOkno("11");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButton12(params __Usual[] x)
    {
        OtvorButtonOkno("12");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButton13(params __Usual[] x)
    {
        OtvorButtonOkno("13");
        return new __Usual(this);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OpenButton14(params __Usual[] x)
    {
        OtvorButtonOkno("14");
        return new __Usual(this);
    }
}
