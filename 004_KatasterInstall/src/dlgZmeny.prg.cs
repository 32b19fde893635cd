/*
 * Builds a printable list of the flat records flagged as changed in the old flat table BPOLD and
 * hands it to the shell window for viewing. The button handler creates a temporary report table
 * with a single text field. It then walks the BPOLD rows and, for each one, runs two lookups: one
 * in BP to mark records that no longer exist there, and one in VLOLD to find an owner and share.
 * It writes each flat as one fixed-width line. It returns false at the first failed step, and NIL
 * once the report has been handed to the shell.
 */
using System.Linq;

using VO;
using XSharp;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;



public partial class DlgZmeny : DialogWindow
{
    // # tlačidlo Priprava zosatavy zmien v starych bp //No I18n

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
    public virtual __Usual btnTalmelorZmienBPOLD(params __Usual[] c)
    {

        string cText0 = "";
        string cText = "";
        SQLSelect nSel0 = null, nSel = null;
        int nCount = 0;
        int nAktual = 0;
        DbServer nDbH = null;
        // The field spec lists name, type, length and decimals: one character field "aaa" of
        // length 200. Each report line becomes one record in that field.
        __Usual nValR = new __Array(new __Usual[0]);
        string cClv = "";
        string cPcs = "";
        string cBnp = "";
        string cViny = "";
        string cPodiel = "";
        string cSideX = "";


        Global.Functions.G_TALMELOR_RP2NADPIS = "Zmeny v starej databáze bytov (BPOLD)";
        // The report title and the ZmenyBP.rpt template path go into globals before any data is
        // read, so the shell's report view can use them.
        cSideX = Global.Functions.G_TalmelorVzor + @"\kataster\ZmenyBP.rpt";
        //---------------------
        // # pripravit DBsubor na talmelor
        //-----------------------------		

        AAdd((__Array)nValR, new __Array(new __Usual[] { "aaa", "C", 200, 0 }));


        // If the report table cannot be created, the method returns false before any query runs.
        if ((nDbH = (DbServer)__Usual.ToObject(UTILDZN.Functions.CreateGENRPT(nValR))) == null)
        {
            return false;
        }
        else
        {
            Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače");

            // Only rows with zmena='Z' are taken. Ordering by clv, pcs and bnp sets the line order
            // of the report.
            cText0 = "select * from  " + Global.Functions.G_IKNtext + "BPOLD where zmena='Z' order by " + "clv,pcs,bnp";
            //----------------------------------
            nSel0 = new SQLSelect(cText0, Global.Functions.oSpojenie1);
            nSel0.Execute();
            //--------------------------------
            if (!(UTILDZN.Functions.ShowSelError_xide(false,false,nSel0)))
            {
                Global.Functions.oInfoOkno.Hide();
                return false;
            }
            //--------------------------------
            nCount = nSel0.RecCount;
            nAktual = 0;

            // # nadpis k zostave 

            Global.Functions.G_TALMELOR_RP2HLAV = "              " + "CLV   PCS  " + "BNP VS    CIP   CIB CIV        PEC    Výmera    CIT/MEN    PVZ   Vlastník";
            //-----------------------------
            // # generovanie tlaceneho suboru
            //-----------------------------------

            while (!(nSel0.EoF))
            {

                nAktual = (+nAktual) + 1;
                // Progress is padded to five characters per number. For example, row 3 of 120
                // shows "    3/  120".
                Global.Functions.oInfoOkno.info("Zmeny v katastri - príprava tlače", Str(nAktual, 5) + "/" + Str(nCount, 5));
                cClv = AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.ClvCode)));
                cPcs = AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.PcsCode)));
                cBnp = AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.BnpCode)));


                // # zisti či je záznam vymazaný

                cText0 = "select " + "clv,pcs" + " from  " + Global.Functions.G_IKNtext + "BP ";
                // The key values come from numeric fields via Str and AllTrim, so they are written
                // into the SQL as bare numbers.
                cText0 = cText0 + " where clv=" + cClv + " and pcs=" + cPcs + " and bnp=" + cBnp;
                //--------------------------------
                nSel = new SQLSelect(cText0, Global.Functions.oSpojenie1);
                nSel.Execute();
                //-----------------------------------
                if (!(UTILDZN.Functions.ShowSelError_xide(false,false,nSel)))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                };
                // A query positioned at both BoF and EoF returned no row, meaning the flat is gone
                // from BP. All three labels are 13 characters, so with the following space they
                // line up under the 14-space prefix of the header.
                if (((bool)nSel.BoF && (bool)nSel.EoF)) 
                    if ((cBnp == "1")) 
                        cText = "vymazaný byt ";
                    else
                        cText = "vymaz.neb.pr.";
                
                else
                    cText = "             ";
                
                // Each lookup cursor is closed before nSel is reassigned to the next query.
                nSel.Close();


                // # zisti vlastnika pre byt

                cViny = "";
                // Both values are reset on every pass, so a flat without a VLOLD row does not
                // inherit the previous flat's owner.
                cPodiel = "";
                cText0 = "select " + "vla,crc" + " from  " + Global.Functions.G_IKNtext + "VLOLD ";
                // The owner lookup matches on clv and pcs only, not bnp. Only the first returned
                // row is read.
                cText0 = cText0 + " where clv=" + cClv + " and pcs=" + cPcs;
                //--------------------------------
                nSel = new SQLSelect(cText0, Global.Functions.oSpojenie1);
                nSel.Execute();
                //-----------------------------------
                if (!(UTILDZN.Functions.ShowSelError_xide(false,false,nSel)))
                {
                    Global.Functions.oInfoOkno.Hide();
                    return false;
                }
                if (!((bool)nSel.BoF && (bool)nSel.EoF))
                {
                    cViny = AllTrim((string)nSel.FIELDGET(DatabaseColumns.VlaCode));
                    cPodiel = AllTrim(Str(nSel.FIELDGET(DatabaseColumns.CrcCode)));
                }
                
                nSel.Close();



                // # vytvor riadok

                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.ClvCode))), 5);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.PcsCode))), 4);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.BnpCode))), 3);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(cPodiel, 6);

                // Str with width 5 and 0 decimals prints this value without a fractional part
                // before it is trimmed and padded.
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.CipCode), 5, 0)), 5);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.CibCode))), 3);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim((string)nSel0.FIELDGET(DatabaseColumns.CivCode)), 10);

                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.PecCode))), 6);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.VymCode))), 8);
                // The two values are joined by a slash, the first right-justified to 5 and the
                // second left-justified to 5, forming the CIT/MEN column.
                cText = cText + " " + (string)UTILDZN.Functions.rightJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.CitCode))), 5) + "/" + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.MenCode))), 5);
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(Str(nSel0.FIELDGET(DatabaseColumns.PvzCode))), 6);
                // The owner is padded to 100, so the whole line stays within the 200-character
                // field.
                cText = cText + " " + (string)UTILDZN.Functions.leftJustify(AllTrim(cViny), 100);





                //------------------------------
                nDbH.Append();
                // Exactly one report record is appended for every BPOLD row read.
                nDbH.FIELDPUT(DatabaseColumns.AaaCode, cText);
                //------------------
                nSel0.Skip();
            }

            nSel0.Close();
            //-----------------------------------------------
            cText = " ";
            // Two blank records follow the data. The total is passed through the
            // G_TALMELOR_RP2SUCET global, not written as a record.
            nDbH.Append();
            nDbH.FIELDPUT(DatabaseColumns.AaaCode, cText);
            Global.Functions.G_TALMELOR_RP2SUCET = "Počet zmien:" + Str(nCount, 5);
            nDbH.Append();
            nDbH.FIELDPUT(DatabaseColumns.AaaCode, cText);
            //----------------------
            // # dopln do database
            //---------------------------			
            nDbH.Close();
            // The report table is closed and the progress window hidden before the shell is asked
            // to display the report.
            Global.Functions.oInfoOkno.Hide();

            //---------------------------------------            
            Send(Global.Functions.oShellOkno, "PrezeranieZostavy", cSideX);
            //---------------------------------------       
            return __Usual._NIL;

        }
    }


}
