/*
 * Edits rows of a data window: it inserts a new row, opens an editing copy of the window, writes
 * edits back with one SQL UPDATE, and runs a recalculation. Database work goes through late-bound
 * Send calls on Owner (InsVerej1, StmtExec, Commit, Rollback, P_Zurnal), so the owner holds the
 * connection and the transaction. UpdVerej1 reads the window's controls into an UPDATE on the
 * table named by G_FORMAT[0]. SqlText escapes its text, SqlNumber formats its numbers and SqlDate
 * formats its dates. Rôzne_Nová_veta inserts first and then calls Rôzne_Oprava to open the editor.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
#pragma warning disable RCS1073 // Unnecessary cast
#pragma warning disable RCS1124 // Inline local variable
#pragma warning disable RCS1169 // Make field read-only.
#pragma warning disable RCS1197 // Optimize StringBuilder.Append/AppendLine Call.
#pragma warning disable RCS1213
#pragma warning disable RCS1215 // Expression is always equal to true/false.
#pragma warning disable RCS1231 // Make parameter ref read-only.
#pragma warning disable RCS1234 // Duplicate 'return' statement
#pragma warning disable IDE0009
#pragma warning disable IDE0011
#pragma warning disable CA1416
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable CA1050 // Declare types in namespaces
#pragma warning disable RCS1057 // Add empty line between declarations
#pragma warning disable RCS1090

#pragma warning disable 1591 

public partial class W_Verej1 : VO.DataWindow
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Nová_veta(params __Usual[] args)
    {
        string cchyba = "";
        // The oHodinyOkno window is shown before the insert and hidden again only on the success
        // branch below.
        Send(new __Usual(Global.Functions.oHodinyOkno), "Info", Global.Functions.G_FORMAT[0], "Nová veta");
        // The owner receives the current server row's ks value before InsVerej1 runs.
        Send(this.Owner, "ZistiIdentUdaje", IVarGet(__Usual.ToObject(Server), "ks"));
        cchyba = (string)Send(this.Owner, "InsVerej1");
        // InsVerej1 returns a string: an empty one rolls back, and a non-empty one is committed
        // and passed as the second argument to SP4_ReOpenPoplatokOkno.
        if (Len(cchyba) == 0)
        {
            Send(this.Owner, "Rollback");
            return __Usual._NIL;
        }
        else
        {
            Send(this.Owner, "Commit");
            UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, cchyba, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
            this.Rôzne_Oprava();
            Send(new __Usual(Global.Functions.oHodinyOkno), "hide");
            return __Usual._NIL;
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Rôzne_Oprava(params __Usual[] args)
    {
        // BOF and EOF both true means the server has no rows, so the user gets a notice instead of
        // an empty editor.
        if ((bool)IVarGet(__Usual.ToObject(Server), "BOF") && (bool)IVarGet(__Usual.ToObject(Server), "EOF"))
        {
            UtilityFunctions.Functions.OZT("Oznam", "Prázdny výber");
            return __Usual._NIL;
        }
        else
        {
            // The new window shares this window's owner and receives this window as its last
            // constructor argument.
            object oLV = new W_Verej1(this.Owner, __Usual._NIL, __Usual._NIL, new __Usual(this));
            IVarPut(oLV, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
            IVarPut(oLV, "Origin", new __Usual(new VO.Point(1, 1)));
            Send(new __Usual(oLV), "EnableVerej1");
            Send(new __Usual(oLV), "show");
            // StavRiadok runs after show and receives this window as its argument.
            Send(new __Usual(oLV), "StavRiadok", new __Usual(this));
            return __Usual._NIL;
        }
    }

    [ClipperCallingConvention(new string[] { "ppointer", "pnotifikacia" })]
    public virtual __Usual UpdVerej1(params __Usual[] args)
    {
        // Missing arguments become NIL. A NIL cursor falls back to the server of oAktBrowser
        // below.
        __Usual oCurs = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
        __Usual pnotifikacia = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
        string cSQLString = "";
        string cWhere = "";
        bool lRodcisZmena = false;

        cSQLString = "";
        if (IsNil(oCurs))
        {
            oCurs = IVarGet(oAktBrowser, "server");
        }
        // The flag is set when the p_dan value stored in the cursor differs from the edited
        // TaxAmountEdit value. It later decides whether a journal entry is written.
        if (!(IVarGet(__Usual.ToObject(oCurs), "p_dan") == TaxAmountEdit.Value))
        {
            lRodcisZmena = true;
        }

        // The row is matched by its tmst value. Quotes are doubled, so tmst ab'c becomes where
        // tmst='ab''c'.
        cWhere = " where tmst='" + SqlText(AsString(IVarGet(__Usual.ToObject(oCurs), "tmst"))) + "'";

        // Check boxes are written as the text .T. or .F. Most numbers go through SqlNumber, but
        // dni, pocmiest, R_Z2 and cis_ul_dod use Str directly with no comma replacement.
        cSQLString = "update " + (string)Global.Functions.G_FORMAT[0]
            + " set rodcis='" + SqlText(AllTrim((string)oDCRODCIS.CurrentText))
            + "',rodcis1='" + SqlText(AllTrim((string)oDCrodcis1.CurrentText))
            + "',priezvisko='" + SqlText(AllTrim((string)oDCPRIEZVISKO.CurrentText))
            + "',ks='" + SqlText(AllTrim((string)oDCKS.CurrentText))
            + "',prav='" + ((bool)oDCprav.Value ? ".T." : ".F.")
            + "',r_z='" + SqlText(AllTrim((string)oDCR_Z.CurrentText))
            + "',dat_roz='" + SqlDate(oDCDAT_ROZ.CurrentText)
            + "',rozhodnutie='" + SqlText(AllTrim((string)oDCrozhodnutie.CurrentText))
            + "',ciskon='" + SqlText(AllTrim((string)oDCciskon.CurrentText))
            + "',ztp='" + ((bool)oDCztp.Value ? ".T." : ".F.")
            + "',korekcia='" + ((bool)oDCkorekcia.Value ? ".T." : ".F.")
            + "',R_Z1='" + SqlText(AllTrim((string)oDCR_Z1.CurrentText))
            + "',popis='" + SqlText(AllTrim((string)oDCpopis.CurrentText))
            + "',zrusenie='" + ((bool)oDCZrusenie.Value ? ".T." : ".F.")
            + "',vyuzitie='" + SqlText(AllTrim((string)oDCvyuzitie.CurrentText))
            + "',umiestnenie='" + SqlText(AllTrim((string)oDCumiestnenie.CurrentText))
            + "',spz='" + SqlText(AllTrim((string)oDCSPZ.CurrentText))
            + "',vymera=" + SqlNumber(oDCVYMERA.Value, 13, 2)
            + ",datumod='" + SqlDate(oDCDATUMOD.CurrentText)
            + "',datumdo='" + SqlDate(oDCDATUMDO.CurrentText)
            + "',dni=" + AllTrim(Str(oDCDNI.Value))
            + ",sadzba=" + SqlNumber(oDCSADZBA.Value, 8, 3)
            + ",ma_dat=" + SqlNumber(oDCMA_DAT.Value, 13, 2)
            + ",ulica='" + SqlText(AllTrim((string)oDCulica.CurrentText))
            + "',evc_zaznam_D='" + SqlText(AllTrim((string)oDCevc_zaznam_D.CurrentText))
            + "',pocmiest=" + AllTrim(Str(oDCpocmiest.Value))
            + ",dlzka=" + SqlNumber(oDCdlzka.Value, 7, 2)
            + ",sirka=" + SqlNumber(oDCsirka.Value, 7, 2)
            + ",ziadost='" + SqlDate(oDCziadost.CurrentText)
            + "',splatnost='" + SqlDate(oDCsplatnost.CurrentText)
            + "',R_Z2=" + AllTrim(Str(oDCR_Z2.Value))
            + ",ulava=" + SqlNumber(oDCulava.Value, 13, 2)
            + ",p_dan=" + SqlNumber(TaxAmountEdit.Value, 13, 2)
            + ",spolu=" + SqlNumber(oDCspolu.Value, 13, 2)
            + ",pokuty='" + SqlText(AllTrim((string)oDCPokuty.Value)) + "'"
            + ",uhrp_dan=" + SqlNumber(oDCuhrp_dan.Value, 13, 2)
            + ",uhrpok=" + SqlNumber(oDCuhrpok.Value, 13, 2)
            + ",zvysp_dan=" + SqlNumber(oDCzvysp_dan.Value, 13, 2)
            + ",zvyspok=" + SqlNumber(oDCzvyspok.Value, 13, 2)
            + ",pozn='" + SqlText(AllTrim((string)oDCpozn.Value)) + "'"
            + ",pokuta10='" + SqlText(AllTrim((string)oDCpokuta10.Value)) + "'"
            + ",pokuta=" + SqlNumber(oDCpokuta.Value, 13, 2)
            + ",dodavatel='" + SqlText(AllTrim((string)oDCdodavatel.CurrentText)) + "'"
            + ",ulica_dod='" + SqlText(AllTrim((string)oDCulica_dod.CurrentText)) + "'"
            + ",cis_ul_dod=" + AllTrim(Str(oDCcis_ul_dod.Value))
            + ",mesto_dod='" + SqlText(AllTrim((string)oDCmesto_dod.CurrentText)) + "'"
            + ",psc_dod='" + SqlText(AllTrim((string)oDCpsc_dod.CurrentText)) + "'"
            + ",zodp_ziad='" + SqlText(AllTrim((string)oDCzodp_ziad.CurrentText)) + "'"
            + ",zodp_dod='" + SqlText(AllTrim((string)oDCzodp_dod.CurrentText)) + "'";
        // Whatever text UpdUpvs returns from the notification and web-service controls is placed
        // between the last SET assignment and the WHERE clause.
        cSQLString = cSQLString
            + (string)Send(new __Usual(Global.Functions.oShellOkno), "UpdUpvs", pnotifikacia, new __Usual(oDCtyp_ws), new __Usual(oDCpopis_ws), new __Usual(oDCDatumNotifikacie))
            + cWhere;

        // If execution fails, the transaction is rolled back and false is returned, and no journal
        // entry is written.
        if (!(bool)Send(this.Owner, "StmtExec", cSQLString))
        {
            Send(this.Owner, "Rollback");
            return false;
        }

        // BolaZmena gates journaling and is cleared afterwards, so a repeated save without new
        // edits writes no second entry.
        if (BolaZmena)
        {
            if (lRodcisZmena)
            {
                // P_Zurnal receives the row's tmst, CCODE, the rodcis value, the codes U and M,
                // the table name, the new tax value, NIL and the tax value read from the cursor.
                Send(this.Owner, "P_Zurnal", IVarGet(__Usual.ToObject(oCurs), "tmst"), Global.Functions.CCODE, oDCRODCIS.Value, "U", "M", Global.Functions.G_FORMAT[0], TaxAmountEdit.Value, __Usual._NIL, IVarGet(__Usual.ToObject(oCurs), "p_dan"));
            }
            BolaZmena = false;
        }

        // Commit comes after the journal call, so the update and the journal entry share one
        // transaction.
        Send(this.Owner, "Commit");
        return true;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Užívateľ__1(params __Usual[] args)
    {
        // A fresh window is built with the same size and origin as in Rôzne_Oprava. Here it only
        // runs CelkPrepocet over the server's SQLString and is not shown.
        object oLV = new W_Verej1(this.Owner, __Usual._NIL, __Usual._NIL, new __Usual(this));
        IVarPut(oLV, "Size", new __Usual(Global.Functions.G_POPL_SIZE));
        IVarPut(oLV, "Origin", new __Usual(new VO.Point(1, 1)));
        Send(new __Usual(oLV), "CelkPrepocet", IVarGet(__Usual.ToObject(Server), "SQLString"));

        UtilityFunctions.Functions.SP4_ReOpenPoplatokOkno(__Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, new __Usual(this));
        return __Usual._NIL;
    }

    private static string SqlNumber(__Usual value, int length, int decimals)
    {
        // Str pads the value to the given width and decimals, AllTrim removes the padding, and a
        // decimal comma becomes a dot. For example, 12.5 with 13,2 gives "12,50", which becomes
        // "12.50".
        return StrTran(AllTrim(Str(value, length, decimals)), ",", ".");
    }

    private static string SqlDate(__Usual text)
    {
        // Text whose first character sorts below "0" ordinally, such as a leading space in a blank
        // date, is written as ten spaces instead of a date.
        if (string.CompareOrdinal(SubStr3((string)text ?? "", 1, 1), "0") < 0)
        {
            return Space(10);
        }
        return SqlText(AllTrim((string)text));
    }

    private static string SqlText(string value)
    {
        // Doubling each single quote keeps the value inside its SQL string literal. Null becomes
        // an empty result.
        return value == null ? "" : value.Replace("'", "''");
    }
}
