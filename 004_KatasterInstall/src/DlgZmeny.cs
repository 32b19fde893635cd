/*
 * Marks which rows of the UZ and VL cadastre tables differ from their OLD copies, fills those OLD
 * copies, sets the checkbox defaults and replaces NULL checksums with zero. OznacZmenyUZ and
 * OznacZmenyVL flag rows in both directions: 'E' where an identical row exists in the other table
 * and 'Z' for the rest. They then count the 'Z' rows in the current table and hand the count back
 * through the argument array. xxxbtnOldTabulky copies each checked table into its OLD counterpart,
 * which gives the marking methods a previous state to compare against. Every SQL statement is sent
 * as "StmtExec" to oShellOkno or Owner and followed by Commit or Rollback.
 */
using XSharp;
using XSharp.RT;
using XSharp.Internal;
using VO;

using System;
using System.Linq;
using System.Runtime.Versioning;
using static Global.Functions;
using static XSharp.RT.Functions;
using usual = XSharp.__Usual;
using logic = System.Boolean;


public partial class DlgZmeny : DialogWindow
{
    /// <summary>
    /// Returns NIL on success and logic false when the count query fails; the count itself is
    /// written into c[0] by the finally block, so a caller must pass at least one argument to
    /// receive it.
    /// </summary>
    [ClipperCallingConvention(new string[] { "PocetZmien" })] // PocetZmien
    public virtual usual OznacZmenyUZ(params usual[] c)
    {
        int L_argCount = c == null ? 0 : c.Length;
        // With no arguments the local starts as NIL and nothing is written back.
        usual LOCAL_PocetZmien = L_argCount < 1 ? usual._NIL : c[0];

        // The finally block runs on every return, including the early failure returns, which then
        // hand c[0] back with its incoming value.
        try
        {
            string VALUE_UZ, VALUE_UZOLD;
            SQLSelect oSel;


            VALUE_UZ = "";
            VALUE_UZOLD = "";
            oInfoOkno.info((usual)"Označenie zmien v katastri UZ");
            // Compares whole rows by one text key: each column is turned into text, trimmed and
            // joined with '|'. For example cel=3, sip=17 gives a key starting "3|17|". A UZ row
            // gets 'E' only if every listed column matches some UZOLD row.
            VALUE_UZ = @"update " + G_IKNtext + @"UZ set zmena='E' where ";
            // The trims strip the padding that Str puts around numbers, so equal values produce
            // equal text; uzi is used without Str because it is already text.
            VALUE_UZ = VALUE_UZ + @"RTrim(LTrim(Str(cel)))+'|'+RTrim(LTrim(Str(sip)))+'|'+RTrim(LTrim(Str(sek)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(Str(pks)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(rzp)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ppe)))+'|'+RTrim(LTrim(str(ico)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(uzi))+'|'+RTrim(LTrim(Str(kataster))) in (select ";
            VALUE_UZ = VALUE_UZ + @"RTrim(LTrim(Str(cel)))+'|'+RTrim(LTrim(Str(sip)))+'|'+RTrim(LTrim(Str(sek)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(Str(pks)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(rzp)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ppe)))+'|'+RTrim(LTrim(str(ico)))";
            VALUE_UZ = VALUE_UZ + @"+'|'+RTrim(LTrim(uzi))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "UZOLD)";
            // On failure the info window is hidden, the statement is rolled back and the method
            // returns NIL.
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZ)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            // Each statement is committed on its own, so a failure in a later step leaves the
            // earlier marks in place.
            __InternalSend((usual)oShellOkno, "Commit");
            // Rows whose zmena is NULL do not satisfy <> 'E' in SQL, so they keep NULL instead of
            // becoming 'Z'.
            VALUE_UZ = @"update " + G_IKNtext + @"UZ set zmena='Z' where zmena <> 'E'";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZ)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            oInfoOkno.info((usual)"Označenie zmien v katastri UZOLD");
            // Same comparison in the other direction: a 'Z' here means an UZOLD row with no
            // identical row in UZ.
            VALUE_UZOLD = @"update " + G_IKNtext + @"UZOLD set zmena='E' where ";
            VALUE_UZOLD = VALUE_UZOLD + @"RTrim(LTrim(Str(cel)))+'|'+RTrim(LTrim(Str(sip)))+'|'+RTrim(LTrim(Str(sek)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(Str(pks)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(rzp)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ppe)))+'|'+RTrim(LTrim(str(ico)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(uzi))+'|'+RTrim(LTrim(Str(kataster))) in (select ";
            VALUE_UZOLD = VALUE_UZOLD + @"RTrim(LTrim(Str(cel)))+'|'+RTrim(LTrim(Str(sip)))+'|'+RTrim(LTrim(Str(sek)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(Str(pks)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(rzp)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(Str(kpv)))+'|'+RTrim(LTrim(Str(ppe)))+'|'+RTrim(LTrim(str(ico)))";
            VALUE_UZOLD = VALUE_UZOLD + @"+'|'+RTrim(LTrim(uzi))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "UZ)";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZOLD)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            VALUE_UZOLD = @"update " + G_IKNtext + @"UZOLD set zmena='Z' where zmena <> 'E'";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZOLD)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            // Only changed rows in UZ are counted, not those in UZOLD; the count comes back in a
            // column named pocet.
            VALUE_UZ = @"select pocet=count(*) from  " + G_IKNtext + "UZ where zmena='Z'";
            oSel = new SQLSelect((usual)VALUE_UZ, (usual)oSpojenie1);
            oSel.Execute();
            // When the check on the select returns false, the method returns logic false instead
            // of NIL, so callers can tell this failure apart.
            if ((logic)((!UTILDZN.Functions.ShowSelError_xide((usual)false, (usual)false, (usual)oSel))) == true)
            {
                oInfoOkno.Hide();
                return (logic)false; //RETURN .F.
            }
            // The value read here is copied to c[0] by the finally block.
            LOCAL_PocetZmien = (oSel).FIELDGET((usual)DatabaseColumns._pocet);
            oSel.Close();
            oInfoOkno.Hide();
            return usual._NIL; //RETURN NIL
        }
        finally
        {
            if (L_argCount >= 1) c[0] = LOCAL_PocetZmien;
        }
    }

    /// <summary>
    /// Works the same way as OznacZmenyUZ, but on VL and VLOLD, with the key built from VL's
    /// columns.
    /// </summary>
    [ClipperCallingConvention(new string[] { "PocetZmien" })] // PocetZmien
    public virtual usual OznacZmenyVL(params usual[] c)
    {
        int L_argCount = c == null ? 0 : c.Length;
        usual LOCAL_PocetZmien = L_argCount < 1 ? usual._NIL : c[0];

        try
        {
            string VALUE_VL, VALUE_VLOLD;
            SQLSelect oSel;


            VALUE_VL = "";
            VALUE_VLOLD = "";
            oInfoOkno.info((usual)"Označenie zmien v katastri VL");
            // In this key vla is the only column used without Str; all the others are converted to
            // text.
            VALUE_VL = @"update " + G_IKNtext + @"VL set zmena='E' where ";
            VALUE_VL = VALUE_VL + @"RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))+'|'+RTrim(LTrim(Str(cit)))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(men)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(ico)))+'|'+RTrim(LTrim(Str(rci)))+'|'+RTrim(LTrim(vla))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(tvl)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            VALUE_VL = VALUE_VL + @"RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))+'|'+RTrim(LTrim(Str(cit)))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(men)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(ico)))+'|'+RTrim(LTrim(Str(rci)))+'|'+RTrim(LTrim(vla))";
            VALUE_VL = VALUE_VL + @"+'|'+RTrim(LTrim(Str(tvl)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "VLOLD)";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_VL)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            VALUE_VL = @"update " + G_IKNtext + @"VL set zmena='Z' where zmena <> 'E'";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_VL)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            oInfoOkno.info((usual)"Označenie zmien v katastri VLOLD");
            // Reverse direction: VLOLD rows without an identical VL row end up as 'Z'.
            VALUE_VLOLD = @"update " + G_IKNtext + @"VLOLD set zmena='E' where ";
            VALUE_VLOLD = VALUE_VLOLD + @"RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))+'|'+RTrim(LTrim(Str(cit)))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(men)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(ico)))+'|'+RTrim(LTrim(Str(rci)))+'|'+RTrim(LTrim(vla))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(tvl)))+'|'+RTrim(LTrim(Str(kataster))) IN (select ";
            VALUE_VLOLD = VALUE_VLOLD + @"RTrim(LTrim(Str(clv)))+'|'+RTrim(LTrim(Str(pcs)))+'|'+RTrim(LTrim(Str(cit)))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(men)))+'|'+RTrim(LTrim(Str(pvz)))+'|'+RTrim(LTrim(Str(kpv)))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(ico)))+'|'+RTrim(LTrim(Str(rci)))+'|'+RTrim(LTrim(vla))";
            VALUE_VLOLD = VALUE_VLOLD + @"+'|'+RTrim(LTrim(Str(tvl)))+'|'+RTrim(LTrim(Str(kataster))) from " + G_IKNtext + "VL)";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_VLOLD)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            VALUE_VLOLD = @"update " + G_IKNtext + @"VLOLD set zmena='Z' where zmena <> 'E'";
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_VLOLD)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL;
            }
            __InternalSend((usual)oShellOkno, "Commit");
            // The count covers only VL rows marked 'Z' and is returned through c[0] as in the UZ
            // variant.
            VALUE_VL = @"select pocet=count(*) from  " + G_IKNtext + "VL where zmena='Z'";
            oSel = new SQLSelect((usual)VALUE_VL, (usual)oSpojenie1);
            oSel.Execute();
            if ((logic)((!UTILDZN.Functions.ShowSelError_xide((usual)false, (usual)false, (usual)oSel))) == true)
            {
                oInfoOkno.Hide();
                return (logic)false; //RETURN .F.
            }
            LOCAL_PocetZmien = (oSel).FIELDGET((usual)DatabaseColumns._pocet);
            oSel.Close();
            oInfoOkno.Hide();
            return usual._NIL; //RETURN NIL
        }
        finally
        {
            if (L_argCount >= 1) c[0] = LOCAL_PocetZmien;
        }
    }

    /// <summary>
    /// Each time the dialog opens, all five table checkboxes start checked and the RDD field is set
    /// to DBFCDX.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oParent", "uExtra" })] // oParent, uExtra
    public override usual PostInit(params usual[] c)
    {
        int L_argCount = c == null ? 0 : c.Length;
        usual LOCAL_oParent = L_argCount < 1 ? usual._NIL : c[0];
        usual LOCAL_uExtra = L_argCount < 2 ? usual._NIL : c[1];

        ((Control)oDCchkVL).Value = (logic)true;
        ((Control)oDCchkPA).Value = (logic)true;
        ((Control)oDCchkCS).Value = (logic)true;
        ((Control)oDCchkBP).Value = (logic)true;
        ((Control)oDCchkUZ).Value = (logic)true;
        ((Control)oDCsRDD).Value = (string)"DBFCDX";
        return usual._NIL;
    }

    /// <summary>
    /// For every checked table, replaces the contents of its OLD table with a full copy of the
    /// current table, after the user confirms.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual usual xxxbtnOldTabulky(params usual[] c)
    {
        string VALUE_UZ = "";


        uint i;
        __Array tabulky = new __Array();
        string paUZ;

        paUZ = "";

        // Tabuľky v ktorých treba pred import vyplniť "OLD" tabuľku
        if ((logic)(oDCchkVL.Value)) AAdd(tabulky, (usual)"VL");
        // Tables are added in a fixed order (VL, PA, CS, BP, UZ), and the loops below process them
        // in that order.
        if ((logic)(oDCchkPA.Value)) AAdd(tabulky, (usual)"PA");
        if ((logic)(oDCchkCS.Value)) AAdd(tabulky, (usual)"CS");
        if ((logic)(oDCchkBP.Value)) AAdd(tabulky, (usual)"BP");
        if ((logic)(oDCchkUZ.Value)) AAdd(tabulky, (usual)"UZ");

        // Builds the list shown in the prompt; with VL and UZ checked it becomes "VL UZ ".
        for (i = 1; i <= Len((usual)tabulky); i++)
        {
            paUZ = (string)((usual)paUZ + tabulky[(int)i - 1] + " ");
        }

        TextBox oMb = new TextBox((usual)oShellOkno, (usual)("Príprava OLD tabuliek " + paUZ), (usual)"Chceš pokračovať ?");
        oMb.Type = (usual)(_OR(0x00000004,0x00000020));

        // Any answer other than 6 stops the method before any table is touched.
        if ((bool)(oMb.Show() != 6))
        {
            __InternalSend((usual)oShellOkno, "Rollback");
            return usual._NIL; //RETURN NIL
        }

        // Each table is handled in two committed steps (truncate, then insert), so a later failure
        // leaves the earlier tables already copied.
        for (i = 1; i <= Len((usual)tabulky); i++)
        {
            // Truncate OLD
            VALUE_UZ = (string)("truncate table " + G_IKNtext + tabulky[(int)i - 1] + "OLD");
            oInfoOkno.info((usual)("Truncate " + tabulky[(int)i - 1] + "OLD"), (usual)VALUE_UZ);
            // A failed truncate shows a message saying the OLD tables probably do not exist, then
            // rolls back and stops the loop.
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZ, (usual)false)) == false)
            {
                oInfoOkno.Hide();
                UTILDZN.Functions.OZT((usual)("Chyba pri truncate " + tabulky[(int)i - 1]), (usual)"Pravdepodobne neexistujú OLD tabuľky");
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL; //RETURN NIL
            }
            __InternalSend((usual)oShellOkno, "Commit");
            // Naplniť OLD
            VALUE_UZ = (string)("insert into " + G_IKNtext + tabulky[(int)i - 1] + "OLD select * from " + G_IKNtext + (usual)(tabulky[(int)i - 1]));
            oInfoOkno.info((usual)("Naplnenie " + tabulky[(int)i - 1] + "OLD"), (usual)VALUE_UZ);
            if ((logic)(__InternalSend((usual)oShellOkno, "StmtExec", (usual)VALUE_UZ)) == false)
            {
                oInfoOkno.Hide();
                __InternalSend((usual)oShellOkno, "Rollback");
                return usual._NIL; //RETURN NIL
            }
            __InternalSend((usual)oShellOkno, "Commit");
        }

            // Reached only when every checked table was copied; an empty selection goes straight
            // to the OK message.
            oInfoOkno.Hide();

        UTILDZN.Functions.OZT((usual)"Príprava OLD tabuliek", (usual)"OK");

        return usual._NIL; //RETURN NIL
    }

    /// <summary>
    /// Sets NULL crc values in uz to 0 through Owner rather than oShellOkno; no Commit is issued
    /// here. Returns the dialog on success and NIL on failure.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual usual ZrusUZCRCIsNull(params usual[] c)
    {
        string VALUE_UZ = "";

        VALUE_UZ = "update  " + G_IKNtext + @"uz set crc=0 where crc IS null";
        if ((logic)(__InternalSend(this.Owner, "StmtExec", (usual)VALUE_UZ)) == false)
        {
            oInfoOkno.Hide();
            __InternalSend(this.Owner, "Rollback");
            return usual._NIL; //RETURN NIL
        }

        return this; //RETURN Self
    }

    /// <summary>
    /// Runs the same replacement for crc and then crc1 in vl; the second update runs only if the
    /// first succeeded, and the dialog is returned only if both did.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual usual ZrusVLCRCIsNull(params usual[] c)
    {
        string VALUE_VL = "";

        VALUE_VL = "update  " + G_IKNtext + @"vl set crc=0 where crc IS null";
        if ((bool)(__InternalSend(this.Owner, "StmtExec", (usual)VALUE_VL)) == false)
        {
            oInfoOkno.Hide();
            __InternalSend(this.Owner, "Rollback");
            return usual._NIL; //RETURN NIL
        }
        VALUE_VL = "update  " + G_IKNtext + @"vl set crc1=0 where crc1 IS null";
        if ((bool)(__InternalSend(this.Owner, "StmtExec", (usual)VALUE_VL)) == false)
        {
            oInfoOkno.Hide();
            __InternalSend(this.Owner, "Rollback");
            return usual._NIL; //RETURN NIL
        }

        return this; //RETURN Self
    }
}
