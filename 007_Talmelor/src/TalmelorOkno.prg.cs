/*
 * Dispatches a report code to the routine that prepares that report's data and then, in many
 * cases, opens the result through PrezeranieZostavy. TalmelorEXE takes up to four loosely typed
 * arguments: the code, the report passed on to the preview, a key, and an email flag. The code is
 * upper-cased and searched for fixed needles in a set order, and the first needle found anywhere
 * inside it wins. The data is prepared by methods of this window, by shared functions, or by
 * late-bound calls on the global shell window oShellOkno, and the preview usually runs only when
 * that step returns something other than false. The globals G_VERSION, G_ROK, G_DANZNEHN and
 * G_PAR_GENRPT choose between variants; every path returns NIL, and the email flag is written back
 * into the argument array on exit.
 */
using TALMELOR;
    using System;
    using XSharp;
    using VO;
    using Usual = XSharp.__Usual;
    /// <summary>
    /// The TalmelorOkno VO class.
    /// </summary>
    public partial class TalmelorOkno : DataWindow {
        
        
        /// <summary>
        /// Executes report with RP3
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "ldruhdokl", "TalmelorVzor", "pTalmelor", "pemail" })]
        public virtual Usual TalmelorEXE(params Usual[] x) {
            // A caller may pass fewer than four values or a null array. argCount is 0 for null,
            // and each missing position becomes NIL instead of being read past the end. For
            // example, two arguments give argCount 2, so KeyDokl and email start as NIL.
            int argCount = x == null ? 0 : x.Length;
            // chencode selects the branch. cvzor goes first to PrezeranieZostavy, the same
            // position where some branches pass a fixed .rpt file path. KeyDokl is handed to the
            // preparation routines that take a key.
            Usual chencode = argCount < 1?Usual._NIL:x[0];
            Usual cvzor = argCount < 2?Usual._NIL:x[1];
            Usual KeyDokl = argCount < 3?Usual._NIL:x[2];
            // email is forwarded as the fifth argument of every PrezeranieZostavy call that takes
            // one.
            Usual email = argCount < 4?Usual._NIL:x[3];
            
            string Vystup;
            string sql;
            
            // There is no catch. An exception from any routine below leaves the method, but the
            // finally block still runs and copies email back.
            try {
                Vystup = "";
                sql = "";
                // A missing flag becomes false, so each preview gets a logical value. A caller
                // that passed NIL in the fourth position gets false back through the finally
                // block.
                if ((email == Usual._NIL)) {
                    email = false;
                }
                // These three tests run before the main chain, so a code holding one of these
                // needles is handled here even if it also holds a later needle. At searches the
                // upper-cased code, so case does not matter and the needle can sit anywhere. For
                // example, "x_nova_nortaren_telverel" becomes "X_NOVA_NORTAREN_TELVEREL" and At
                // returns 3.
                if ((XSharp.Core.Functions.At("NOVA_NORTAREN_TELVEREL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    this.NovaNortaren_TelverelExcel();
                    return Usual._NIL;
                }
                // This routine does its own output and takes no arguments, so neither the report
                // nor the email flag reaches it.
                if ((XSharp.Core.Functions.At("CASTA_ODPADY",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    this.Casta_Odpady();
                    return Usual._NIL;
                }
                // Returning with no action keeps a code that contains this needle from being
                // matched by any test in the chain below.
                if ((XSharp.Core.Functions.At("NASTAVENIE SQL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                // This branch and the CreateExcel branch do not return on their own. Control
                // leaves the chain and reaches the final return, which gives the same NIL.
                if ((XSharp.Core.Functions.At("EXPORT_POPLATNIKOV",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    this.ExportPoplatnikov();
                }
                else if ((XSharp.Core.Functions.At("ZOSTAVA ÚPVS",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The data is built with CreateZostavaUpvs(true) and then previewed in every
                    // case, whatever the builder returns.
                    Functions.CreateZostavaUpvs(true);
                    Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PRIESTUPKY ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Vystup = "FALSE";
                    if ((Vystup == "FALSE")) {
                        // Shows a message titled with the report code and returns, so no report is
                        // built or previewed for this code.
                        UtilityFunctions.Functions.OZT(new Usual[] {"PRIESTUPKY ZOSTAVA","Chyba ZostavaSuma"});
                        return Usual._NIL;
                    }
                    else if ((Vystup == "EXCEL")) {
                        sql = "select rc as rč,datpriest as [dát.priestupku],titul,meno,priezvisko,ulica,psc,mesto,evc as [č.bloku],zakon as zákon,evc1 as suma,uhrp_dan as uhradené,ulozil as uložil from priestupky_zostava";
                        UtilityFunctions.Functions.SQLExportDoExcel(new Usual[] {"PriestupkyZostava",sql,true});
                    }
                    else {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PRIESTUPKY POČET",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Vystup = "FALSE";
                    if ((Vystup == "FALSE")) {
                        // Same handling as the PRIESTUPKY ZOSTAVA branch: a message titled with
                        // this code, then a return.
                        UtilityFunctions.Functions.OZT(new Usual[] {"PRIESTUPKY POČET","Chyba ZostavaSuma"});
                        return Usual._NIL;
                    }
                    else if ((Vystup == "EXCEL")) {
                        sql = "select por_cis,zakon,popis,suma1 as Nezadané";
                        {
                            var ForEnd = (uint)(XSharp.RT.Functions.Len(Global.Functions.aUlozil));
                            
                            for (uint jj = (uint)(2); jj <= ForEnd; jj++) {
                                if ((XSharp.RT.Functions.Empty(Global.Functions.aUlozil[(int)(jj - 1)]) == false)) {
                                    sql = (sql + (",suma" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(jj)) + " as [" + Global.Functions.aUlozil[(int)(jj - 1)] + "]"));
                                }
                                else {
                                    break;
                                }
                            }
                        }
                        sql = (sql + " from zostavasuma");
                        UtilityFunctions.Functions.SQLExportDoExcel(new Usual[] {"PriestupkyPocet",sql,true});
                        
                    }
                    else {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PRIESTUPKY SUMA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Vystup = String.Concat("FALSE");
                    if ((Vystup == "FALSE")) {
                        // Same handling again: a message titled PRIESTUPKY SUMA, and no report is
                        // produced.
                        UtilityFunctions.Functions.OZT(new Usual[] {"PRIESTUPKY SUMA","Chyba ZostavaSuma"});
                        return Usual._NIL;
                    }
                    else if ((Vystup == "EXCEL")) {
                        sql = "select por_cis,zakon,popis,suma1 as Nezadané";
                        {
                            var ForEnd = (uint)(XSharp.RT.Functions.Len(Global.Functions.aUlozil));
                            
                            for (uint jj = (uint)(2); jj <= ForEnd; jj++) {
                                if ((XSharp.RT.Functions.Empty(Global.Functions.aUlozil[(int)(jj - 1)]) == false)) {
                                    sql = (sql + (",suma" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(jj)) + " as [" + Global.Functions.aUlozil[(int)(jj - 1)] + "]"));
                                }
                                else {
                                    break;
                                }
                            }
                        }
                        sql = (sql + " from zostavasuma");
                        UtilityFunctions.Functions.SQLExportDoExcel(new Usual[] {"PriestupkySuma",sql,true});
                        
                    }
                    else {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("POHLADAVKY-SM",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // These codes are recognised but do nothing. Returning still stops them from
                    // matching any later needle.
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PO LEHOTE-SM",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("UHRADY-OBDOBIE",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // This routine and the next two receive cvzor themselves and handle their own
                    // output, so no preview is called here.
                    Functions.UhradyZaObdobie(cvzor);
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("DZN2013-SUMAR",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Functions.Dzn2013_sumar(cvzor);
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("MESACNEUHRADY2013",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Functions.MesacneUhrady2013(cvzor);
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("NAJOM-SOCDAVKY",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Send calls the named method late-bound on the global shell window. Only a
                    // result other than false leads to the preview.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Najom_TalmelorSocDavka") != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYGO-EXCEL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Passes this window's OwnerWindow to the shell method and previews only if
                    // the call does not return false.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"ZmluvyGO_Excel",this.OwnerWindow) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("NAJOM-EXCEL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The result is tested, but nothing follows either way, so this code never
                    // opens a preview.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Najom_Excel",this.OwnerWindow) != false)) {
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VEREJ-STATISTIKA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VJAZD-STATISTIKA1",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // This test must stay before VJAZD-STATISTIKA. At would find the shorter
                    // needle inside VJAZD-STATISTIKA1, so swapping the order would send the "1"
                    // codes to the call without true.
                    if ((Functions.VjazdStatistika(true) != false)) {
                        // The statistics branches preview a fixed report file in the
                        // G_TalmelorVzor folder instead of cvzor, and pass no email flag.
                        Functions.PrezeranieZostavy((Global.Functions.G_TalmelorVzor + "\\RP3zost2_sql.rpt"));
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VJAZD-STATISTIKA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((Functions.VjazdStatistika() != false)) {
                        Functions.PrezeranieZostavy((Global.Functions.G_TalmelorVzor + "\\RP3zost2_sql.rpt"));
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("RYBARSKE-STATISTIKA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Unlike the two VJAZD branches, this preparation step takes KeyDokl.
                    if ((Functions.RybarskeStatistika(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy((Global.Functions.G_TalmelorVzor + "\\RP3zost2_sql.rpt"));
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VEREJ-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Late-bound shell call with KeyDokl as its argument. It is previewed with
                    // cvzor when the call does not return false.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"VerejZostava",KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PES-STATISTIKA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Two things must hold for the preview: PesStatistika must succeed and the
                    // global G_PAR_GENRPT must be set. If either fails, the method ends without
                    // output.
                    if ((this.PesStatistika() != false)) {
                        if ((Global.Functions.G_PAR_GENRPT)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("DZN-ERASDATAPRO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Only the preparation step runs. Its result does not trigger a preview, and
                    // the same holds for the other ERASDATAPRO, TKO and Excel export branches that
                    // follow.
                    if ((this.DznErasDataPro() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PES-ERASDATAPRO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.PesErasDataPro() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("TKO-ERASDATAPRO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.TKOErasDataPro() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("TKO-TELVEREL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "FALSE";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("TKO-FO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Runs the TKO Excel export on this window. No preview follows.
                    if ((this.ExportTkoToExcel() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("TKO-ZALMEZO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // TKOZalmezo and the next branch's TKOZalmezo1 are separate methods, picked by
                    // the TKO- or EXCEL- prefix of the code.
                    if ((this.TKOZalmezo() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("EXCEL-ZALMEZO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.TKOZalmezo1() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("CreateExcel",chencode) != 0)) {
                    if ((this.CreateExcel() != false)) {
                        
                    }
                }
                else if ((XSharp.Core.Functions.At("ADRESY-ERASDATAPRO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Address and street ERASDATAPRO exports run on this window and produce no
                    // preview.
                    if ((this.AdresyEOErasDataPro() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ULICE-ERASDATAPRO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.UliceErasDataPro() != false)) {
                        
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PARKOVANIE-EXCEL",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    Vystup = "FALSE";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PES-ZVEREJNENIE",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // G_VERSION is compared with each listed value in turn, and the first equal
                    // one picks the publishing routine. One listed value does nothing. Any value
                    // that is not listed falls to PesZverejneniePB at the end.
                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                        // For this version no report is produced.
                        Vystup = "FALSE";
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Galrivan")) {
                        if ((this.PesZverejnenieCifer() != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Sylanix")) {
                        if ((this.PesZverejnenieSylanix() != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix")) {
                        // This version writes its own Excel output and skips the preview.
                        Functions.PesPetrzalkaExcel();
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Teltavik")) {
                    }
                    else if ((this.PesZverejneniePB() != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("NEPLATIC-ZVEREJ",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                        Vystup = "FALSE";
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix")) {
                        // Val turns the year string into a number. For example, G_ROK "2022" gives
                        // 2022, which is below 2023, so the current-year-only message is shown
                        // instead.
                        if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2023)) {
                            // NEPLATIC-ZVEREJSUM contains NEPLATIC-ZVEREJ, so the outer test
                            // accepts both, and they can only be told apart inside this branch.
                            if ((XSharp.Core.Functions.At("NEPLATIC-ZVEREJSUM",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                                // Passes "excel", NIL, a comma-separated list of quoted codes, and
                                // true. No preview follows.
                                if ((this.NeplaticiZverejnenie("excel",Usual._NIL,"'03','219','11','29','28','19','17'",true) != false)) {
                                    
                                }
                            }
                            else if ((this.NeplaticiZverejnenie("excel",Usual._NIL,"'03','219','11','29','28','19','17'",true) != false)) {
                                
                            }
                        }
                        else {
                            UtilityFunctions.Functions.OZT(new Usual[] {"Zverejnenie neplatičov","Iba pre aktuálny rok"});
                        }
                    }
                    else {
                        // Any version not handled above gets a warning that names the current
                        // G_VERSION.
                        UtilityFunctions.Functions.OZT(new Usual[] {"Upozornenie",(String.Concat("Verzia ",Global.Functions.G_VERSION," nie je v TalmelorExe"))});
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ANALÝZA ÚHRAD",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Analyza always runs. The preview depends only on G_PAR_GENRPT, not on what
                    // Analyza returns.
                    this.Analyza(true);
                    if ((Global.Functions.G_PAR_GENRPT)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZOSTATOKBP1",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "False";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ROZPIS",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // ROZPIS matches any code that contains the word. A new code that contains
                    // ROZPIS must be tested above this branch, or it will land here.
                    this.Rozpis(KeyDokl);
                    if ((Global.Functions.G_PAR_GENRPT)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ANALÝZA BSP",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("CELKOVÁ ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Late-bound shell calls with KeyDokl. This branch and the next one preview
                    // cvzor when the call does not return false.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"CelkovaZostava",KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVY-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"ZmluvyZostava",KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("UROK1-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Shows a message that this report is not connected and returns without
                    // output.
                    UtilityFunctions.Functions.OZT(new Usual[] {"Urok1 - Zostava","Nezapojená."});
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("UROK1P-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // BuildContractStatement prepares the data for KeyDokl. The preview follows
                    // only when it does not return false.
                    if ((Functions.BuildContractStatement(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP2-ZOSTAVAP",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // This test must come before ZMLUVYBP2-ZOSTAVA, which is a prefix of this
                    // code. The P form passes KeyDokl, while the plain form below calls
                    // ZmluvyBP2Zostava with no argument.
                    if ((Functions.ZmluvyBP2Zostava(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP2-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((Functions.ZmluvyBP2Zostava() != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBDS-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "False";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP22008",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "False";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP2D-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The D and U contract codes use BuildContractReport and BuildContractReport2,
                    // each keyed by KeyDokl.
                    if ((Functions.BuildContractReport(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP2D2008",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "False";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZMLUVYBP2U-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((Functions.BuildContractReport2(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("PES-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Dralatix"))) {
                        // For this version the result of PesZostavaPribevex is ignored and the
                        // preview always runs. Other versions preview only when PesZostava does
                        // not return false.
                        Functions.PesZostavaPribevex(KeyDokl);
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    else if ((Functions.PesZostava(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("SPOTREBA-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    sql = "False";
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("POPLATKY-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The fee, receivable, balance and arrears reports below are methods of this
                    // window keyed by KeyDokl. Each previews only when its method does not return
                    // false.
                    if ((this.PoplatkyZostava(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("POHLADAVKY-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.PohladavkyZostava(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("STAVOVA-ZOSTAVA-POH",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Logs the call and the flag combination used to the debug channel. The -POH
                    // and -SUM tests must stay above STAVOVA-ZOSTAVA, because At would find that
                    // shorter needle inside both codes.
                    UtilityFunctions.Functions.debugwrite(Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","STAVOVA-ZOSTAVA-POH","Call from TalmelorEXE","Sumarna=true  exe_celkový_výmer,,PohladavkyZostava=true");
                    // The 2013 variant is used only when the year is at least 2013 and G_DANZNEHN
                    // is set. For example, G_ROK "2014" with G_DANZNEHN false still takes
                    // StavovaZostava.
                    if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013) && (Global.Functions.G_DANZNEHN)) {
                        // The arguments are summary true, the exe_celkový_výmer name, NIL, and
                        // true in fourth place, as the log line above records.
                        if ((Functions.StavovaZostavaDzn2013(true,"exe_celkový_výmer",Usual._NIL,true) != false)) {
                            // This preview passes rodcis in the third position, which the older
                            // StavovaZostava path below does not.
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,"rodcis",Usual._NIL,email);
                        }
                    }
                    else if ((Functions.StavovaZostava(true,"exe_celkový_výmer",Usual._NIL,true) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("STAVOVA-ZOSTAVA-SUM",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    UtilityFunctions.Functions.debugwrite(Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","STAVOVA-ZOSTAVA-SUM","Call from TalmelorEXE","Sumarna=true  NIL,,PohladavkyZostava=false");
                    if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013) && (Global.Functions.G_DANZNEHN)) {
                        // Inside each year variant, one version also passes the exe_celkový_výmer
                        // name. All other versions call with the summary flag alone.
                        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                            if ((Functions.StavovaZostavaDzn2013(true,"exe_celkový_výmer") != false)) {
                                Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                            }
                        }
                        else if ((Functions.StavovaZostavaDzn2013(true) != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                        if ((Functions.StavovaZostava(true,"exe_celkový_výmer") != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if ((Functions.StavovaZostava(true) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("STAVOVA-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    UtilityFunctions.Functions.debugwrite(Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","STAVOVA-ZOSTAVA","Call from TalmelorEXE","Sumarna=false  exe_celkový_výmer,,PohladavkyZostava=false");
                    // Same selection as the -SUM branch, but the first argument is false.
                    if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013) && (Global.Functions.G_DANZNEHN)) {
                        if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                            if ((Functions.StavovaZostavaDzn2013(false,"exe_celkový_výmer") != false)) {
                                // For this version, the 2013 path passes rodcis to the preview, as
                                // the -POH branch does.
                                Functions.PrezeranieZostavy(cvzor,Usual._NIL,"rodcis",Usual._NIL,email);
                            }
                        }
                        else if ((Functions.StavovaZostavaDzn2013(false) != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if (XSharp.RT.Functions.__StringEquals(Global.Functions.G_VERSION, "Staré Mesto")) {
                        if ((Functions.StavovaZostava(false,"exe_celkový_výmer") != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if ((Functions.StavovaZostava(false) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("POHLADAVKY-VRAKUNA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The first element of G_FORMAT_BEZ_ROK takes the place of the name string,
                    // and the same value is written into the debug text.
                    UtilityFunctions.Functions.debugwrite(Usual._NIL,"DEBUG_CELKOVÝ_VÝMER","POHLADAVKY-VRAKUNA","Call from TalmelorEXE","Sumarna=false  " + Global.Functions.G_FORMAT_BEZ_ROK[0]+",,PohladavkyZostava=true");
                    if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2013) && (Global.Functions.G_DANZNEHN)) {
                        if ((Functions.StavovaZostavaDzn2013(false,Global.Functions.G_FORMAT_BEZ_ROK[0],Usual._NIL,true) != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,"rodcis",Usual._NIL,email);
                        }
                    }
                    else if ((Functions.StavovaZostava(false,Global.Functions.G_FORMAT_BEZ_ROK[0],Usual._NIL,true) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("OPRAVKY-NMESTO",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // The year threshold here is 2017 rather than 2013. The code string is passed
                    // as the last argument of either variant: sixth position for the 2013 form and
                    // ninth for the older one.
                    if ((XSharp.RT.Functions.Val(Global.Functions.G_ROK) >= 2017) && (Global.Functions.G_DANZNEHN)) {
                        if ((Functions.StavovaZostavaDzn2013(false,Global.Functions.G_FORMAT_BEZ_ROK[0],Usual._NIL,true,Usual._NIL,"OPRAVKY-NMESTO") != false)) {
                            Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                        }
                    }
                    else if ((Functions.StavovaZostava(false,Global.Functions.G_FORMAT_BEZ_ROK[0],Usual._NIL,true,Usual._NIL,Usual._NIL,Usual._NIL,Usual._NIL,"OPRAVKY-NMESTO") != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZOSTATKY3060",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.ZostatkyZostava3060(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("NEDOPLATKY-UHRADY",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    if ((this.nedoplDatumUhrady(KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("DENNÉ ÚHRADY",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Previews cvzor directly, with no preparation step.
                    Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VYKAZ",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // Like ROZPIS, VYKAZ matches anywhere in the code, so a longer code containing
                    // it must be tested earlier.
                    if ((XSharp.RT.Functions.Send(Global.Functions.oShellOkno,"Vykaz",KeyDokl) != false)) {
                        Functions.PrezeranieZostavy(cvzor,Usual._NIL,Usual._NIL,Usual._NIL,email);
                    }
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VERNOSTNA KARTA2013",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // These codes and the next two are recognised but produce nothing.
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VERNOSTNA KARTA2014",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("VERNOSTNA KARTA2015",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("ZOSTATKY-ZOSTAVA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    // This code and the next one show a notice that the report is blocked, then
                    // return.
                    UtilityFunctions.Functions.OZT(new Usual[] {"Upozornenie","Od 29.6.2016 zablokované"});
                    return Usual._NIL;
                }
                else if ((XSharp.Core.Functions.At("POHLADAVKY-VVRAKUNA",XSharp.Core.Functions.Upper(chencode)) != 0)) {
                    UtilityFunctions.Functions.OZT(new Usual[] {"Upozornenie","Od 29.6.2016 zablokované"});
                    return Usual._NIL;
                }
                // Reached by codes that match no needle and by the two branches that do not return
                // on their own.
                return Usual._NIL;
            }
            finally {
                // The guard covers callers with fewer than four arguments or a null array, which
                // have no slot to write to. The write lets a caller that keeps the array see the
                // defaulted email value.
                if (argCount >= 4) {
                    x[3] = email;
                }
            }
        }
    }
