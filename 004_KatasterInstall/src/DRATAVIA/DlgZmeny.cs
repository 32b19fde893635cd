/*
 * Three dialog button handlers that link owner rows in the prefixed vl and uz tables to evidpopl
 * by writing a crc value. One handler lets the user match vl rows with crc=0 by hand, one ico at a
 * time, in a VyberRodcis dialog. The other two run automatic SQL passes through Owner's StmtExec.
 * Each pass ends in a Commit, or in a Rollback on failure. btnNaplnUZCRC calls
 * btnNaplnUZCRC_Cez_RC before its own passes, so the kpv=1 rows are filled by birth-number
 * matching before the kpv=3 rows are filled by ico and name.
 */
using System;
using VO;
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

public partial class DlgZmeny : DialogWindow
{
    // MB_YESNO | MB_ICONQUESTION
    private const int YesNoQuestion = 36;
    /// <summary>
    /// TextBox.Show returns this code when the user answers Yes; any other return counts as No.
    /// </summary>
    private const int IdYes = 6;

    /// <summary>
    /// Collects every ico that has a vl row with crc=0 whose name matches the evidpopl surname in
    /// its first three letters. If the user agrees, it opens one VyberRodcis dialog per ico. Each
    /// dialog lists that ico's vl rows next to its evidpopl people. Setting E_KONIEC to true stops
    /// the remaining dialogs.
    /// </summary>
    public virtual __Usual btnManualneNaplnenieVLCRC3(params __Usual[] args)
    {
        string cStm, cx, cx1, cx2, cCRCVL, cPOZNAMKA, cKATASTER, cp1, cp2, cp4, cp6, nCRCPOPL;
        int nId;
        VyberRodcis oDlg;
        SQLSelect oSel2;
        __Array aPole;

        aPole = new __Array(new __Usual[0]);
        // The three-letter match compares the diacritic-free name columns on both sides, so
        // "Novák" and "Novakova" share the key "Nov".
        cStm = "select ico from evidpopl where ico>0 and ico IN (select ico from " + G_IKNtext + "vl where crc=0";
        cStm += " and left(vlabezdiakritiky,3)=left(evidpopl.priezv_bez_abc,3))";

        oSel2 = new SQLSelect(cStm, new __Usual(oSpojenie1));
        oSel2.Execute();
        if (!(bool)ShowSelError_xide(false, false, new __Usual(oSel2)))
        {
            return __Usual._NIL;
        }
        while (!(bool)oSel2.EoF)
        {
            // Each ico is kept as a trimmed string because it is later pasted directly into the
            // SQL text.
            AAdd(aPole, AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.IcoCode))));
            oSel2.Skip();
        }
        oSel2.Close();
        // The prompt shows the count padded to six characters; answering No leaves the method
        // without opening any dialog.
        if ((bool)OznamOtazka("Počet ICO z Evidpopl existujúcich vo VL pre CRC=0 je (priezvisko=vla))" + Str(ALen(aPole), 6), "Chceš manuálnu opravu ?"))
        {
            // Cleared before the loop, so a value left over from an earlier run does not stop the
            // first dialog.
            E_KONIEC = false;
            // The loop counter runs from 1 for the on-screen "position/total" label, while the
            // array is read with i - 1.
            for (int i = 1; i <= ALen(aPole); i++)
            {

                oDlg = new VyberRodcis(new __Usual(this));
                oDlg.NaplnTxtVlastnik(aPole[i - 1], Str(i, 6) + "/" + Str(ALen(aPole)));

                cStm = "select * from " + G_IKNtext + "vl where crc=0 and ico=" + (string)aPole[i - 1];

                oSel2 = new SQLSelect(cStm, new __Usual(oSpojenie1));
                oSel2.Execute();
                if (!(bool)ShowSelError_xide(false, false, new __Usual(oSel2)))
                {
                    return __Usual._NIL;
                }
                // An ico with no remaining crc=0 vl rows has nothing to match, so its dialog is
                // ended unshown.
                if ((bool)oSel2.BoF && (bool)oSel2.EoF)
                {
                    oSel2.Close();
                    oDlg.EndDialog();
                    continue;
                }
                while (!(bool)oSel2.EoF)
                {
                    cx = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.IcoCode)));
                    cx1 = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.CrcCode)));
                    cx2 = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.CrcCodeAlt)));
                    cKATASTER = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.RciCode)));
                    cCRCVL = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.PcsCode)));
                    cPOZNAMKA = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.ClvCode)));
                    cp4 = AllTrim((string)oSel2.FIELDGET(DatabaseColumns.VlaCode));
                    nId = (int)oSel2.FIELDGET(DatabaseColumns.Identifier);
                    nCRCPOPL = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.KatasterCode)));


                    oDlg.NaplnListViewVL(cPOZNAMKA, cCRCVL, cp4, cx1, cx, nCRCPOPL, cKATASTER, nId, cx2);
                    oSel2.Skip();
                }
                oSel2.Close();



                cStm = "select rodcis,ico,priezvisko,meno,ulica,rc from evidpopl where ico=" + (string)aPole[i - 1];

                oSel2 = new SQLSelect(cStm, new __Usual(oSpojenie1));
                oSel2.Execute();
                if (!(bool)ShowSelError_xide(false, false, new __Usual(oSel2)))
                {
                    return __Usual._NIL;
                }
                while (!(bool)oSel2.EoF)
                {
                    cx = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.IcoCode)));
                    cp6 = AllTrim((string)oSel2.FIELDGET(DatabaseColumns.RcCode));
                    cp1 = AllTrim(Str(oSel2.FIELDGET(DatabaseColumns.RodcisCode)));
                    // Surname, first name and street are joined with spaces into a single display
                    // column.
                    cp2 = AllTrim((string)oSel2.FIELDGET(DatabaseColumns.PriezviskoCode)) + " " + AllTrim((string)oSel2.FIELDGET(DatabaseColumns.MenoCode)) + " " + AllTrim((string)oSel2.FIELDGET(DatabaseColumns.UlicaCode));

                    oDlg.NaplnListViewE(cp1, cp2, cx, cp6);

                    oSel2.Skip();
                }
                oDlg.Show();
                if (E_KONIEC)
                {
                    break;
                }
            }

            oSel2.Close();
        }
        return new __Usual(this);
    }

    /// <summary>
    /// Asks for confirmation, optionally resets every uz crc to 0, then runs the birth-number
    /// passes followed by two ico passes for kpv=3 rows.
    /// </summary>
    public virtual __Usual btnNaplnUZCRC(params __Usual[] args)
    {
        TextBox oTextBox;
        string cStm;

        oTextBox = new TextBox(Owner, "Úprava databázy uz -  set CRC=RODCIS", "Chceš pokračovať ?");
        oTextBox.Type = YesNoQuestion;
        if (oTextBox.Show() != IdYes)
        {
            // Answering No to the first question issues a Rollback before anything is changed.
            Send(Owner, "Rollback");

            return __Usual._NIL;
        }


        oTextBox = new TextBox(Owner, "Úprava databázy UZ set CRC", "Chceš nulovať CRC v UZ ?");
        oTextBox.Type = YesNoQuestion;

        if (oTextBox.Show() == IdYes)
        {
            cStm = "update  " + G_IKNtext + "uz set crc=0";

            if ((bool)Send(Owner, "StmtExec", cStm) == false)
            {
                Send(Owner, "Rollback");
                return __Usual._NIL;
            }
            Send(Owner, "Commit");


        }
        btnNaplnUZCRC_Cez_RC();

        // Fills kpv=3 rows whose ico and first three name letters match an evidpopl person with
        // prav '.F.' and a rodcis listed under ks '02'. Any ico-plus-prefix key that occurs more
        // than once is excluded, so the scalar subquery can return at most one rodcis.
        cStm = "update  " + G_IKNtext + "UZ set crc=(select rodcis from evidpopl where ico>0 and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' and ico=" + G_IKNtext + "uz.ico ";
        cStm += " and left(priezv_bez_abc,3)=left(" + G_IKNtext + "uz.uzbezdiakritiky,3))";
        // The outer filter checks only the ico, not the name prefix. A row whose prefix matches
        // nobody therefore gets NULL from the subquery. ZrusUZCRCIsNull runs right after the
        // update, before the commit.
        cStm += " where crc=0 and kpv=3 and ico>0 and ico IN (select ico from evidpopl where ico>0 and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.')";
        cStm += " and ltrim(str(ico))+left(uzbezdiakritiky,3) not IN (select ltrim(str(ico))+left(priezv_bez_abc,3) from evidpopl";
        cStm += " where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.F.' group by ltrim(str(ico))+left(priezv_bez_abc,3) having count(*)>1)";


        oInfoOkno.info("Úprava databázy užívateľov v KN - ICO", cStm);
        if ((bool)Send(Owner, "StmtExec", cStm) == false)
        {
            oInfoOkno.Hide();
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }
        ZrusUZCRCIsNull();
        Send(Owner, "Commit");


        // Second source for kpv=3 rows. Only rows still at crc=0 are touched, so matches from the
        // evidpopl pass above are kept. An icoU listed more than once in kataster_ico is skipped.
        cStm = "update  " + G_IKNtext + "uz set crc=(select rodcis from kataster_ico where icoU= " + G_IKNtext + "uz.ico)";
        cStm += " where crc=0 and kpv=3 and ico>0 and ico IN (select icoU from kataster_ico)";
        cStm += " and ico not IN (select icoU from kataster_ico group by icoU having count(*)>1)";

        oInfoOkno.info("Úprava databázy užívateľov v KN", cStm);
        if ((bool)Send(Owner, "StmtExec", cStm) == false)
        {
            oInfoOkno.Hide();
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }
        ZrusUZCRCIsNull();
        Send(Owner, "Commit");




        oInfoOkno.Hide();
        OZT("btnNaplnUZCRC", "KOniec");

        return __Usual._NIL;
    }

    /// <summary>
    /// Fills kpv=1 rows, where uz.ico holds a birth number, in two committed passes: first from
    /// evidpopl, then from kataster_ico.
    /// </summary>
    public virtual __Usual btnNaplnUZCRC_Cez_RC(params __Usual[] args)
    {
        string cStm;



        cStm = "update  " + G_IKNtext + "UZ set crc=(select rodcis from evidpopl where ico>0 and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.T.' ";
        // The slash is removed from rc and the result is compared as a number, so "123456/7890"
        // matches an ico of 1234567890.
        cStm += " and convert(FLOAT,replace(rc,'/',''))=" + G_IKNtext + "uz.ico )";
        cStm += " where crc=0 and kpv=1 and ico>0 and ico IN (select convert(float,replace(rc,'/','')) from evidpopl where ico>0 and rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.T.')";
        // Birth numbers shared by several qualifying evidpopl rows are skipped, so the subquery
        // yields a single rodcis.
        cStm += " and ico not IN (select convert(float,replace(rc,'/','')) from evidpopl where rodcis in (select rodcis from " + G_DBESKRATKA + " where ks='02') and prav='.T.' group by convert(float,replace(rc,'/','')) having count(*)>1)";

        oInfoOkno.info("Úprava databázy užívateľov v KN - ICO", cStm);
        if ((bool)Send(Owner, "StmtExec", cStm) == false)
        {
            oInfoOkno.Hide();
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }
        ZrusUZCRCIsNull();
        Send(Owner, "Commit");


        // This pass keys kataster_ico on its ico column, while the kpv=3 pass uses icoU. It only
        // reaches kpv=1 rows still at crc=0 after the evidpopl pass.
        cStm = "update  " + G_IKNtext + "uz set crc=(select rodcis from kataster_ico where ico= " + G_IKNtext + "uz.ico)";
        cStm += " where crc=0 and kpv=1 and ico>0 and ico IN (select ico from kataster_ico)";
        cStm += " and ico not IN (select ico from kataster_ico group by ico having count(*)>1)";

        oInfoOkno.info("Úprava databázy užívateľov v KN", cStm);
        if ((bool)Send(Owner, "StmtExec", cStm) == false)
        {
            oInfoOkno.Hide();
            Send(Owner, "Rollback");
            return __Usual._NIL;
        }
        ZrusUZCRCIsNull();
        Send(Owner, "Commit");





        oInfoOkno.Hide();

        return __Usual._NIL;
    }
}
