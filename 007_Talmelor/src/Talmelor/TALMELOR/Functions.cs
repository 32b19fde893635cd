/*
 * Helpers behind a receivables report: splitting a payment total across installments, finding a
 * document's due date, sorting an amount into overdue bands, rebuilding the report table, and
 * parsing an HRM print definition into a FieldListHRM. The Clipper-convention functions unpack
 * their arguments from the params array by position, using NIL for missing ones. In their finally
 * blocks they copy changed locals back into that array, which is how callers receive by-reference
 * results. Shared inputs come from globals such as G_ROK, oShellOkno and the aDokladRodcis row
 * table.
 */
using System;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>Priprav zoznam uhrad, ktore sa maju nastavit v FaK</summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oSel", "lpocetspl", "ldodvymer", "pdatumdo", "luhrady" })]
        public static XSharp.__Usual Priprav_aUhrady(params XSharp.__Usual[] x)
        {
            // Arguments beyond those supplied become NIL; the finally block writes luhrady back
            // into x[4], so the caller sees the unspent payment total even if an exception
            // escapes.
            int __arrayLen = x != null ? x.Length : 0;
            var oSel = __arrayLen >= 1 ? x[0] : XSharp.__Usual._NIL;
            var lpocetspl = __arrayLen >= 2 ? x[1] : XSharp.__Usual._NIL;
            var ldodvymer = __arrayLen >= 3 ? x[2] : XSharp.__Usual._NIL;
            var pdatumdo = __arrayLen >= 4 ? x[3] : XSharp.__Usual._NIL;
            var luhrady = __arrayLen >= 5 ? x[4] : XSharp.__Usual._NIL;
            try
            {
                // Gets one element per installment, plus one more when the last installment fits
                // and ldodvymer is nonzero; an lpocetspl of 0 returns an empty array.
                var aUhrady = new XSharp.__Array( new XSharp.__Usual[] {} );
                for (var i = 1; i <= lpocetspl; i++)
                {

                    XSharp.__Float nopl;
                    // Reads installment fields spl1, spl2, ... from oSel through a late-bound
                    // FIELDGET; AllTrim strips the left padding that Str puts before the number.
                    var nSpolu = (XSharp.__Float) XSharp.RT.Functions.__InternalSend(oSel, "FIELDGET", new XSharp.__Usual[] { "spl"+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(i)) });
                    if (nSpolu <= (XSharp.__Float)luhrady)
                    {
                        // Any installment but the last that fits in the remaining total is paid in
                        // full and subtracted.
                        if (i < (int)lpocetspl)
                        {
                            nopl=nSpolu;
                            luhrady-=(XSharp.__Usual)nopl;
                        }
                        else
                        {
                            // The last installment has two modes: nonzero ldodvymer records the
                            // installment and the surplus as separate elements, while zero puts
                            // the whole remainder, surplus included, into one element.
                            if (ldodvymer != 0)
                            {
                                nopl=nSpolu;
                                luhrady-=(XSharp.__Usual)nopl;
                                // Example: installments 100, 100, 100 with luhrady 350 and
                                // ldodvymer 1 give {100, 100, 100, 50}; with ldodvymer 0 they give
                                // {100, 100, 150}.
                                XSharp.RT.Functions.AAdd(aUhrady, (XSharp.__Usual) nopl);
                                nopl=(XSharp.__Float)luhrady;
                                luhrady=0;
                            }
                            else
                            {
                                nopl=(XSharp.__Float)luhrady;
                                luhrady=0;
                            }
                        }
                    }
                    else
                    {
                        // The installment is larger than what is left, so it gets only the
                        // remainder. After this luhrady is 0, so each later positive installment
                        // also lands here and gets 0. Example: 100, 100, 100 with luhrady 250
                        // gives {100, 100, 50}.
                        nopl=(XSharp.__Float)luhrady;
                        luhrady=0;
                    }
                    // Appends the amount for installment i, or the surplus when the
                    // last-installment branch has already appended the installment itself.
                    XSharp.RT.Functions.AAdd(aUhrady, (XSharp.__Usual) nopl);
                }
                return aUhrady;
            }
            finally
            {
                // Passes the remaining total back to the caller's fifth argument.
                if (__arrayLen >= 5) x[4] = luhrady;
            }
        }

        /// <summary>PES Pripravi pole aktualnych uhrad za aktualny mesiac</summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pdatspl1", "pSpl1", "lpocetspl", "ldodvymer", "pdatumdo", "luhrady" })]
        public static XSharp.__Usual Priprav_aUhrady_Pes(params XSharp.__Usual[] x)
        {
            int __arrayLen = x != null ? x.Length : 0;
            var pdatspl1 = __arrayLen >= 1 ? x[0] : XSharp.__Usual._NIL;
            var pSpl1 = __arrayLen >= 2 ? x[1] : XSharp.__Usual._NIL;
            var lpocetspl = __arrayLen >= 3 ? x[2] : XSharp.__Usual._NIL;
            var ldodvymer = __arrayLen >= 4 ? x[3] : XSharp.__Usual._NIL;
            var pdatumdo = __arrayLen >= 5 ? x[4] : XSharp.__Usual._NIL;
            var luhrady = __arrayLen >= 6 ? x[5] : XSharp.__Usual._NIL;
            try
            {
                var aUhrady = new XSharp.__Array( new XSharp.__Usual[] {} );
                XSharp.__Float nopl;
                // Uses the single installment passed in pSpl1 instead of reading fields, and
                // applies the same rules as the last installment in Priprav_aUhrady.
                var nSpolu = (XSharp.__Float)pSpl1;
                if (nSpolu <= (XSharp.__Float)luhrady)
                {
                    if (ldodvymer != 0)
                    {
                        nopl=nSpolu;
                        luhrady-=(XSharp.__Usual)nopl;
                        // Example: pSpl1 40, luhrady 100 and nonzero ldodvymer give {40, 60}; with
                        // ldodvymer 0 the result is {100}.
                        XSharp.RT.Functions.AAdd(aUhrady, (XSharp.__Usual) nopl);
                        nopl=(XSharp.__Float)luhrady;
                        luhrady=0;
                    }
                    else
                    {
                        nopl=(XSharp.__Float)luhrady;
                        luhrady=0;
                    }
                }
                else
                {
                    // An installment above the total gets just the total, so the array always has
                    // one or two elements.
                    nopl=(XSharp.__Float)luhrady;
                    luhrady=0;
                }
                XSharp.RT.Functions.AAdd(aUhrady, (XSharp.__Usual) nopl);
                return aUhrady;
            }
            finally
            {
                // Every branch above sets luhrady to 0, so the sixth argument is cleared.
                if (__arrayLen >= 6) x[5] = luhrady;
            }
        }

        /// <summary>Zisti ci ide o riadny/neriadny datum splatnosti daneho dokladu</summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "ldatsplat", "pDruhPredpisu", "lma_dat", "lrodcis", "lrodcis1", "lks", "pdatumdo", "pformat", "pzdrojpredpisu", "ptmst" })]
        public static XSharp.__Usual SplatnostDokladu(params XSharp.__Usual[] x)
        {
            // The answer is returned through the first argument, written back in finally; the
            // function's own return value is "" on every path.
            int __arrayLen = x != null ? x.Length : 0;
            var ldatsplat = __arrayLen >= 1 ? x[0] : XSharp.__Usual._NIL;
            var pDruhPredpisu = __arrayLen >= 2 ? x[1] : XSharp.__Usual._NIL;
            var lma_dat = __arrayLen >= 3 ? x[2] : XSharp.__Usual._NIL;
            var lrodcis = __arrayLen >= 4 ? x[3] : XSharp.__Usual._NIL;
            var lrodcis1 = __arrayLen >= 5 ? x[4] : XSharp.__Usual._NIL;
            var lks = __arrayLen >= 6 ? x[5] : XSharp.__Usual._NIL;
            var pdatumdo = __arrayLen >= 7 ? x[6] : XSharp.__Usual._NIL;
            var pformat = __arrayLen >= 8 ? x[7] : XSharp.__Usual._NIL;
            var pzdrojpredpisu = __arrayLen >= 9 ? x[8] : XSharp.__Usual._NIL;
            var ptmst = __arrayLen >= 10 ? x[9] : XSharp.__Usual._NIL;
            try
            {
                var fsplat = "";
                uint lScan;

                // Year-end default: 31 January of G_ROK for the PES format and 31 December
                // otherwise.
                if (XSharp.__Usual.__InexactEquals(pformat, "PES") ) {
                    ldatsplat = "31.01."+Global.Functions.G_ROK;
                }
                else {
                    ldatsplat = "31.12."+Global.Functions.G_ROK;
                }

                if (XSharp.__Usual.__InexactEquals(pzdrojpredpisu, "doklady") )
                {
                    // AScan returns the 1-based position of the first matching row, or 0 for none.
                    // The lambda indexes rows from 0, while its text form indexes them from 1, so
                    // x[7] is r[6]. This branch matches on ptmst, the first G_INDKS entry and kind
                    // "6".
                    lScan = XSharp.RT.Functions.AScan(aDokladRodcis, (XSharp.__Usual) new CodeBlock(new Projector<XSharp.__Usual, XSharp.__Usual>(r => (XSharp.__Usual)(r[6] == ptmst && r[4] == Global.Functions.G_INDKS[0] && r[2] == "6")), "{|x|x[7]=ptmst .and. x[5]=G_INDKS[1] .and. x[3]=\"6\" }"));
                }
                else
                {
                    // Without the "doklady" source, rows are matched by both rodcis values, lks
                    // and the charge kind pDruhPredpisu.
                    lScan = XSharp.RT.Functions.AScan(aDokladRodcis, (XSharp.__Usual) new CodeBlock(new Projector<XSharp.__Usual, XSharp.__Usual>(r => (XSharp.__Usual)(r[0] == lrodcis && r[1] == lrodcis1 && r[4] == lks && r[2] == pDruhPredpisu)), "{|x|x[1]=lrodcis .and. x[2]=lrodcis1 .and. x[5]=lks .and. x[3]=pDruhPredpisu }"));
                }
                if (lScan != 0)
                {
                    // The position is turned into a 0-based index. The row's fourth element gives
                    // the due date text, and its sixth element goes to fsplat, which is parsed as
                    // a date below.
                    ldatsplat = aDokladRodcis[(int)lScan - 1][3];
                    fsplat = (string) aDokladRodcis[(int)lScan - 1][5];
                    // If lma_dat is set and the date in fsplat falls after it, the result is
                    // capped to lma_dat and the blank and version checks below are skipped.
                    if ( XSharp.__Usual.__InexactNotEquals(lma_dat, XSharp.__Date.NullDate()) && (XSharp.RT.Functions.CToD( fsplat ) > (XSharp.__Date)lma_dat) )
                    {
                        ldatsplat = XSharp.RT.Functions.DToC( (XSharp.__Date)lma_dat );
                        return "";
                    }
                    // An empty value or the blank date mask "  .  .    " means no due date was
                    // entered, and it is reported as the text "nezad.dor.".
                    if ( XSharp.RT.Functions.Empty( ldatsplat ) || XSharp.__Usual.__InexactEquals(ldatsplat, "  .  .    ") )
                    {
                        ldatsplat = "nezad.dor.";
                    }
                    else
                    {
                        // For the Ixtevik version the found due date is kept even if it is later
                        // than lma_dat.
                        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Ixtevik") )
                        {
                        }
                        else
                        { //	aby neOAD posunul, len na upozornenie
                            // Same cap as above, this time applied to the row's own due date: a
                            // date after lma_dat is replaced by lma_dat.
                            if ( XSharp.__Usual.__InexactNotEquals(lma_dat, XSharp.__Date.NullDate()) && (XSharp.RT.Functions.CToD( (string)ldatsplat ) > (XSharp.__Date)lma_dat) )
                            {
                                ldatsplat = XSharp.RT.Functions.DToC( (XSharp.__Date)lma_dat );
                                return "";
                            }
                        }
                    }
                }
                else
                {
                    // No matching row: PES still gets 31 January of G_ROK, and other formats get
                    // the marker "neex.dokl.".
                    if (XSharp.__Usual.__InexactEquals(pformat, "PES"))
                    {
                        ldatsplat="31.01."+Global.Functions.G_ROK;
                    }
                    else
                    {
                        ldatsplat="neex.dokl.";
                    }
                }
                return "";
            }
            finally
            {
                // Hands the resolved due date text, or marker, back through the caller's first
                // argument.
                if (__arrayLen >= 1) x[0] = ldatsplat;
            }
        }

        /// <summary>V akom pasme je pohladavka ku konkretnemu dnu</summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "pDatumdo", "pdatsplat", "psuma", "lpohl_in", "lpohl_out30", "lpohl_out60", "lpohl_out90", "lpohl_out180", "lpohl_out360", "lpohl_outnad360", "lsaldo", "lpohl_outnad720" })]
        public static XSharp.__Usual ZistiPohlOut(params XSharp.__Usual[] x)
        {
            // Each call fills exactly one band with psuma. The other band arguments keep the
            // values the caller passed in, and all of them come back through the finally block.
            int __arrayLen = x != null ? x.Length : 0;
            var pDatumdo = __arrayLen >= 1 ? x[0] : XSharp.__Usual._NIL;
            var pdatsplat = __arrayLen >= 2 ? x[1] : XSharp.__Usual._NIL;
            var psuma = __arrayLen >= 3 ? x[2] : XSharp.__Usual._NIL;
            var lpohl_in = __arrayLen >= 4 ? x[3] : XSharp.__Usual._NIL;
            var lpohl_out30 = __arrayLen >= 5 ? x[4] : XSharp.__Usual._NIL;
            var lpohl_out60 = __arrayLen >= 6 ? x[5] : XSharp.__Usual._NIL;
            var lpohl_out90 = __arrayLen >= 7 ? x[6] : XSharp.__Usual._NIL;
            var lpohl_out180 = __arrayLen >= 8 ? x[7] : XSharp.__Usual._NIL;
            var lpohl_out360 = __arrayLen >= 9 ? x[8] : XSharp.__Usual._NIL;
            var lpohl_outnad360 = __arrayLen >= 10 ? x[9] : XSharp.__Usual._NIL;
            var lsaldo = __arrayLen >= 11 ? x[10] : XSharp.__Usual._NIL;
            var lpohl_outnad720 = __arrayLen >= 12 ? x[11] : XSharp.__Usual._NIL;
            try
            {
                // A caller passing only eleven arguments leaves the over-720 band NIL; setting it
                // to 0 gives the total below a number to add.
                if (XSharp.__Usual.__InexactEquals(lpohl_outnad720, XSharp.__Usual._NIL) )
                    lpohl_outnad720=0;

                // A due date on or after the reporting date means the amount is not overdue yet.
                if (pdatsplat >= pDatumdo)
                    lpohl_in=psuma;
                else
                {
                    // Subtracting dates gives whole days, which here are at least 1. Example: due
                    // 15.11., reporting date 31.12. of the same year gives 46 days, which goes to
                    // lpohl_out60.
                    int lndni = (int) (pDatumdo - pdatsplat);
                    // Band limits are inclusive: 1–30, 31–60, 61–90, 91–180, 181–360 and 361–720
                    // days, then anything over 720.
                    if ( lndni <= 30 )
                    {
                        lpohl_out30=psuma;
                    }
                    else if ((lndni >= 31) && (lndni <= 60) )
                    {
                        lpohl_out60=psuma;
                    }
                    else if ( (lndni >= 61) && (lndni <= 90) )
                    {
                        lpohl_out90=psuma;
                    }
                    else if ( (lndni >= 91) && (lndni <= 180) )
                    {
                        lpohl_out180=psuma;
                    }
                    else if ((lndni >= 181) && (lndni <= 360) )
                    {
                        lpohl_out360=psuma;
                    }
                    else if ((lndni >= 361) && (lndni <= 720) )
                    {
                        lpohl_outnad360=psuma;
                    }
                    else if ((lndni > 720) )
                    {
                        lpohl_outnad720=psuma;
                    }
                    else
                    {
                        UtilityFunctions.Functions.OZT("ZistiPohlOut", "Dátum:"+XSharp.RT.Functions.DToC( (XSharp.__Date)pDatumdo )+"Dát.splatnosti:"+ XSharp.RT.Functions.DToC( (XSharp.__Date)pdatsplat ) + "  dní:"+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(lndni)));
                    }
                }
                // The balance adds up every band, including values the caller passed in for bands
                // this call did not touch.
                lsaldo=lpohl_in + lpohl_out30 + lpohl_out60 + lpohl_out90 + lpohl_out180 + lpohl_out360 + lpohl_outnad360 + lpohl_outnad720;

                return XSharp.__Usual._NIL;
            }
            finally
            {
                // Only arguments the caller actually supplied are written back; missing trailing
                // arguments are skipped.
                if (__arrayLen >= 4) x[3] = lpohl_in;
                if (__arrayLen >= 5) x[4] = lpohl_out30;
                if (__arrayLen >= 6) x[5] = lpohl_out60;
                if (__arrayLen >= 7) x[6] = lpohl_out90;
                if (__arrayLen >= 8) x[7] = lpohl_out180;
                if (__arrayLen >= 9) x[8] = lpohl_out360;
                if (__arrayLen >= 10) x[9] = lpohl_outnad360;
                if (__arrayLen >= 11) x[10] = lsaldo;
                if (__arrayLen >= 12) x[11] = lpohl_outnad720;
            }
        }

        /// <summary>Vytvorenie tabulky pre zoznam pohladavok</summary>
        [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
        public static XSharp.__Usual ZostatkyZostavaCreate(params XSharp.__Usual[] x)
        {
            var R = "";

            // Logs the rebuild under the DEBUG_CELKOVÝ_VÝMER key together with G_TALMELOR_MIESTO.
            UtilityFunctions.Functions.debugwrite(XSharp.__Usual._NIL, "DEBUG_CELKOVÝ_VÝMER", Global.Functions.G_TALMELOR_MIESTO, "ZostatkyZostavaCreate ", "create table dbo.ZostatkyZostava");
            // The old table is dropped first and its result is not checked, so a missing table
            // does not stop the rebuild.
            R="drop table ZostatkyZostava";
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), "StmtExec", new XSharp.__Usual[] { R, false });
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), "Commit", new XSharp.__Usual[0]);

            // Column layout: a row number from identity, a one-character kind, two rodcis keys,
            // name, street and RC_ICO text, then monetary columns at numeric(14,2).
            R="create table dbo.ZostatkyZostava (";
            R+="[por_cis] [int] identity,";
            R+="[druh] [char](1),";
            R+="[rodcis] [int] null,";
            R+="[rodcis1] [int] null,";
            R+="[poplatnik] [char](100) null,";
            R+="[ulica] [char](45) null,";
            R+="[RC_ICO] [char](11) null,";
            R+="[predpis] [numeric](14, 2) null,";
            R+="[nedopl] [numeric](14, 2) null,";

            R+="[dovpredpis] [numeric](14, 2) null,";
            R+="[surok] [numeric](14, 2) null,";
            R+="[pokuta] [numeric](14, 2) null,";
            R+="[urok] [numeric](14, 2) null,";
            R+="[uhrady] [numeric](14, 2) null,";
            R+="[saldo] [numeric](14, 2) null,";
            R+="[saldo_in] [numeric](14, 2) null,";
            R+="[saldo_out] [numeric](14, 2) null,";
            R+="[saldo_over] [numeric](14, 2) null";
            R+=") ON [PRIMARY]";
            // If the create statement fails, it is rolled back and false is returned; on success
            // it is committed and true is returned.
            if (!(bool)XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), "StmtExec", new XSharp.__Usual[] { R }))
            {
                XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), "Rollback", new XSharp.__Usual[0]);
                return false;
            }
            XSharp.RT.Functions.__InternalSend(XSharp.__Usual.op_Implicit(Global.Functions.oShellOkno), "Commit", new XSharp.__Usual[0]);
            return true;
        }

        public static FieldListHRM CreateFieldListHRM(string hrmbuf, string hrmbufpom) 
        { 

            uint a_pub = default(uint); 
            String pub4 = ""; 
            String pom = ""; 
            String typ = ""; 
            String dlzka = ""; 
            uint locha, lochb, lochb2, anum; 

            // hrmbufpom is a working copy that is used up as tags are parsed; when it is empty the
            // whole hrmbuf is parsed instead.
            if (XSharp.RT.Functions.Empty(hrmbufpom) ) {
                hrmbufpom=hrmbuf;
            }

            var aMENA = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aTYP = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aDLZKA = new XSharp.__Array( new XSharp.__Usual[] {} );

            var aPUB = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aEMB = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aWHERE = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aFORMAT = new XSharp.__Array( new XSharp.__Usual[] {} );
            var aFIELDS = XSharp.RT.Functions.ArrayBuild();
            FieldListHRM oFLD = new FieldListHRM(); 
            oFLD.HRMFileRaw = hrmbuf;

                // The text is a series of {tag}=value; entries. Each pass takes one entry, and the
                // loop ends when no further "{" remains.
                do
                {
                    if ((locha=XSharp.Core.Functions.At("{", hrmbufpom)) == 0)
                        break;

                    // Every "{" needs a following "}=". Both searches scan the rest of the buffer
                    // from its start.
                    if ((lochb=XSharp.Core.Functions.At("}=", hrmbufpom)) == 0)
                        throw new System.Exception("Neexistujúca }= ["+hrmbuf+"]");

                    // get field name between <{> and <}=>
                    FieldListHRMItem oitem = null; 
                    // Example: "{MENO,C,20}=ABC;" gives locha 1 and lochb 11, so the tag is the 9
                    // characters "MENO,C,20" and the value is "ABC".
                    pom=XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(hrmbufpom, locha+1, lochb-locha-1));
                    // REPLACE_SYMBOL, PUB and A_PUB are settings and create no field. Tags
                    // starting with "&" or "*" add to the condition or format lists, and every
                    // other tag defines a field.
                    if (!(XSharp.RT.Functions.__StringEquals(pom, "REPLACE_SYMBOL") || XSharp.RT.Functions.__StringEquals(pom, "PUB") || XSharp.RT.Functions.__StringEquals(pom, "A_PUB")) )
                    {
                        if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(pom,1), "&") )
                        {
                            XSharp.RT.Functions.AAdd(aWHERE, pom);
                        }
                        else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(pom,1), "*") )
                        {
                            XSharp.RT.Functions.AAdd(aFORMAT, pom);
                        }
                        else
                        {
                            // except EMPTY tag, which should be able to repeat itself
                            if ( pom != "EMPTY" )
                            {
                                // The duplicate check compares the whole uppercased tag text, so
                                // only EMPTY may appear more than once.
                                if ( (XSharp.RT.Functions.AScanExact(aMENA, pom)) != 0 )
                                {
                                    throw new System.Exception("["+pom+"] zadané meno už existuje v HRM");
                                }

                            }
                            XSharp.RT.Functions.AAdd(aMENA, pom);
                            oitem = CreateFieldListHRMItem(pom); 
                            oFLD.Fields.Add(oitem); 
                        }
                    }

                    //part where check existence of: }=
                    hrmbufpom=XSharp.RT.Functions.SubStr(hrmbufpom, lochb+2);
                    // The value runs up to the first ";", and a "{" or "}" before that ";" is
                    // rejected as a malformed entry.
                    if ((anum=XSharp.Core.Functions.At(";", hrmbufpom)) == 0)
                        throw new System.Exception("Neexistujúca ; ["+hrmbufpom+"]");

                    if ((anum>(lochb2=XSharp.Core.Functions.At("{", hrmbufpom))) && (lochb2 != 0) )
                        throw new System.Exception("Zložená zátvorka { skôr ako bodkočiarka ["+hrmbufpom+"]");

                    if ((anum>(lochb2=XSharp.Core.Functions.At("}", hrmbufpom))) && (lochb2 != 0) )
                        throw new System.Exception("Zložená zátvorka } skôr ako bodkočiarka ["+hrmbufpom+"]");

                    if (XSharp.RT.Functions.__StringEquals(pom, "REPLACE_SYMBOL") )
                    {
                        // Keeps the REPLACE_SYMBOL value, the text before the ";".
                        pub4=XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum-1);
                    }
                    else if (XSharp.RT.Functions.__StringEquals(pom, "PUB") )
                    {
                        FirstTestValue = "aaaaa";
                        PubTextSecond = "cccccccccccc";
                        UtilityFunctions.Functions.OZT(FirstTestValue, PubTextSecond);
                    }
                    else if (XSharp.RT.Functions.__StringEquals(pom, "A_PUB")) { 
                             // The A_PUB value is read as a number and stored later in A_PUBSize.
                             a_pub = (uint)XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1)); 
                    } else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(pom, 1), "&")) { 
                             XSharp.RT.Functions.AAdd(aWHERE, XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1));
                             // Strips the "&" and looks up the field named by the rest of the tag.
                             // Fields are added as their tags are met, so a condition can reach
                             // only a field defined earlier in the text.
                             oitem = oFLD.GetField(GetHRMFieldNameFromDefinition(pom.Substring(1))); 
                             if (oitem != null) { 
                                     oitem.Condition = XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1); 
                             } 
                    } else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Left(pom, 1), "*")) { 
                            XSharp.RT.Functions.AAdd(aFORMAT, XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1));
                            // Same lookup for "*" tags, which attach a format string to the field.
                            oitem = oFLD.GetField(GetHRMFieldNameFromDefinition(pom.Substring(1)));
                            if (oitem != null) {
                                    oitem.Format = XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1);
                            }
                    } else {
                        XSharp.RT.Functions.AAdd(aEMB, XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1));
                        // A field tag's value becomes the Command of the item created in this same
                        // pass.
                        if (oitem != null) { 
                              oitem.Command = XSharp.RT.Functions.SubStr(hrmbufpom, 1, anum - 1); 
                        } 
                    }
                    // Drops the parsed entry and its ";" before the next pass.
                    hrmbufpom=XSharp.RT.Functions.SubStr(hrmbufpom, anum+1);
                }while(1!=2);

            // At least one field tag is required; the message shows the unparsed remainder.
            if (XSharp.RT.Functions.Len(aMENA) == 0)
                throw new System.Exception("Riadiaci súbor HRM neobsahuje ani jeden príkaz {} ["+hrmbufpom+"]");

            var anem = 0;
            for (var nj = 1; nj <= XSharp.RT.Functions.Len(aMENA); nj+=1)
            {
                // Empty names and names containing EMPTY get placeholder entries and skip the
                // parse below.
                if ( XSharp.RT.Functions.Empty(aMENA[nj-1]) || XSharp.Core.Functions.At("EMPTY", XSharp.Core.Functions.Upper((string)aMENA[nj-1])) != 0 )
                {
                    XSharp.RT.Functions.AAdd(aTYP, XSharp.Core.Functions.Upper((string)aMENA[nj-1]));
                    XSharp.RT.Functions.AAdd(aDLZKA, "");
                    XSharp.RT.Functions.AAdd(aPUB, 0);
                }
                else
                {
                    anem+=1;
                    hrmbufpom=(string)aMENA[nj-1];
                    // A field tag reads name,type,number[,number], and each missing comma raises
                    // its own error. Example: "MENO,C,20,2" gives name MENO, type C, 20 and 2.
                    if ((locha=XSharp.Core.Functions.At(",", hrmbufpom)) == 0)
                        throw new System.Exception((string)((XSharp.__Usual)"Neexistujúci typ ["+aMENA[nj-1]+"]"));

                    typ=XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(hrmbufpom, 1, locha-1));
                    hrmbufpom=XSharp.RT.Functions.SubStr(hrmbufpom, locha+1);
                    if ((locha=XSharp.Core.Functions.At(",", hrmbufpom)) == 0)
                        throw new System.Exception((string)((XSharp.__Usual)"Neexistujúca dĺžka poľa ["+aMENA[nj-1]+"]"));

                    dlzka=XSharp.Core.Functions.Upper(XSharp.RT.Functions.SubStr(hrmbufpom, 1, locha-1));
                    hrmbufpom=XSharp.RT.Functions.SubStr(hrmbufpom, locha+1);
                    if ((locha=XSharp.Core.Functions.At(",", hrmbufpom)) == 0)
                    {
                        // The third part may be the last one; the fourth then defaults to 0.
                        anum=(uint) XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(hrmbufpom, 1));
                        lochb=0;
                    }
                    else
                    {
                        anum=(uint) XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(hrmbufpom, 1, locha-1));
                        lochb=(uint) XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(hrmbufpom, locha+1));
                    }
                    XSharp.RT.Functions.AAdd(aFIELDS, new XSharp.__Array( new XSharp.__Usual[] { typ,dlzka,anum,lochb }));

                    // Only type C is accepted; the check runs after aFIELDS is filled, but the
                    // exception aborts the whole parse anyway.
                    if (dlzka != "C")
                        throw new System.Exception("Neznámy typ ["+dlzka+"]");

                    XSharp.RT.Functions.AAdd(aTYP, typ);
                    // Field names longer than 10 characters are rejected.
                    if (XSharp.RT.Functions.Len(typ) > 10)
                        throw new System.Exception("Dĺžka mena "+typ+"="+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Len(typ)))+"\nMax. povolená dĺžka mena položky je 10");

                    XSharp.RT.Functions.AAdd(aDLZKA, dlzka);
                    XSharp.RT.Functions.AAdd(aPUB, anum);
                }
            }
            // A definition made only of EMPTY tags leaves aFIELDS empty and fails here.
            if (XSharp.RT.Functions.Len(aFIELDS) == 0)
                throw new System.Exception("Žiadne pole pre tlač");

            // The returned object holds the raw text, the field items built above with their
            // conditions, formats and commands, and the A_PUB size.
            oFLD.A_PUBSize=a_pub;
            return oFLD;
        }

        /// <summary>
        /// Creates an empty item and has SplitHRMFieldDefinition fill it from the uppercased tag
        /// text.
        /// </summary>
        public static FieldListHRMItem CreateFieldListHRMItem(String definition) { 
                FieldListHRMItem oitem = new FieldListHRMItem(); 
                SplitHRMFieldDefinition(oitem, definition); 
                return oitem; 
        } 

    }
}
