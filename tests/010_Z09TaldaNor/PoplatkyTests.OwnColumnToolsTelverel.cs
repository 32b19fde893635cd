// Tests of parts 009/010: the column tools of the fee windows that have their own copy of them,
// the check-only recalculation (Užívateľ 2) and the TELVEREL update of one taxpayer (customer Velrifen) from the
// register's menu (helpers in PoplatkyTests.cs, PoplatkyTests.OwnerPrintColumns.cs).
using System;
using System.Linq;
using Xunit;
using XSharp;
using VO;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.Z09TaldaNor
{
    public partial class PoplatkyJobs
    {
        // sum, fill and search in the fee windows with their own copy of the column tools (W_SpravPopl8's in
        // PoplatkyTests.OwnerPrintColumns.cs): the browse the register's fee button opens; in the form view a click into P_DAN, its sum
        // (SumaDlg); the row with P_DAN = 20 found (HladajOkno) in the table view on the column, the first one (10) in the
        // form view of the contract windows on the field clicked into; a click into SADZBA, filled with 7 for the selection
        // (VyplnOkno)
        [Theory]
        [InlineData("VJAZD", "35", typeof(EntryWindow))]
        [InlineData("PARKKARTY", "36", typeof(W_ParkKarty))]
        [InlineData("ZMLUVY", "40", typeof(ContractDataWindow))]
        [InlineData("KP4528", "41", typeof(CreateInstallmentWindow))]
        public void Stlpec_sucet_vyplnit_hladaj(string cFormat, string cKS, Type tOkno)
        {
            // The rows are cleared by abs(rodcis) both before and in finally. A rerun then starts
            // empty, and a failed run leaves no row with this VS behind.
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // Two rows with P_DAN 10 and 20 give the expected sum 10 + 20 = 30. The 20 is the
                // value the table view searches for; the 10 is what the form view of the contract
                // windows searches for.
                foreach (var r in new[] { ("T010-N1", 10), ("T010-N2", 20) })
                    Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,sadzba,p_dan) values ('" + r.Item1 + "',"
                        + VS + ",1,'Horváth Peter','" + cKS + "','.F.',1," + r.Item2 + ")");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    string cSuma = null;
                    SModalom(d => { if (d is SumaDlg) cSuma = d.GetControl("Suma").TextValue; },
                        () => { b.ViewForm(); Klikni(b, "P_DAN"); b.ChooseMenuItem("_Suma"); });
                    Assert.NotNull(cSuma);
                    // Commas become dots before an invariant parse, so SumaDlg may show either
                    // decimal separator.
                    Assert.Equal(30.0, double.Parse(cSuma.Trim().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture));
                    // The hook lambda captures this variable. Changing it between the two searches
                    // changes what the next HladajOkno types.
                    string cHladaj = "20";
                    SModalom(d =>
                    {
                        if (d is HladajOkno)
                        {
                            ((ComboBox)d.GetControl("theComboBox1")).TextValue = "=";
                            d.GetControl("theSingleLineEdit1").TextValue = cHladaj;
                            d.PressButton("btnHladaj");
                        }
                    }, () =>
                    {
                        b.ViewTable();
                        StlpecPrehladu(b, "P_DAN");
                        b.ChooseMenuItem("_Hľadaj");
                        // The server's tmst identifies the row the cursor stands on after the
                        // search.
                        Assert.Equal("T010-N2", RT.AsString(RT.IVarGet(__Usual.ToObject(b.Server), "tmst")).Trim());
                        // Only the contract windows are searched again in the form view.
                        if (b is ContractDataWindow || b is CreateInstallmentWindow)
                        {   // the contract windows also in the form view, on the field clicked into
                            cHladaj = "10";
                            // Each message box adds to Boxes. An unchanged count means the search
                            // found its row without a "not found" box.
                            int nBoxy = DapSession.Boxes.Count;
                            b.ViewForm();
                            Klikni(b, "P_DAN");
                            b.ChooseMenuItem("_Hľadaj");
                            Assert.Equal("T010-N1", RT.AsString(RT.IVarGet(__Usual.ToObject(b.Server), "tmst")).Trim());
                            Assert.Equal(nBoxy, DapSession.Boxes.Count);        // found, no "Ďalšia veta sa nenašla"
                        }
                    });
                    // Vyplň fills the whole selection, so both rows of the taxpayer must end with
                    // SADZBA 7.
                    SModalom(d => { if (d is VyplnOkno) { d.GetControl("vyraz").TextValue = "7"; d.PressButton("btnVypln"); } },
                        () => { b.ViewForm(); Klikni(b, "SADZBA"); b.ChooseMenuItem("Rôzne_Vyplň"); });
                    Assert.Equal(2, Pocet(cTab, "rodcis=" + VS + " and sadzba=7"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // Vyplň with an expression opened by "(" and not closed: the rest of it fills the column
        [Theory]
        [InlineData("PARKKARTY", "36", typeof(W_ParkKarty))]
        [InlineData("ZMLUVY", "40", typeof(ContractDataWindow))]
        public void Vyplnit_vyrazom_bez_zatvorky(string cFormat, string cKS, Type tOkno)
        {
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // One row only, so exactly one row with SADZBA 7 shows that the unclosed "(7" was
                // accepted as the value 7.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,sadzba,p_dan) values ('T010-Z1'," + VS
                    + ",1,'Horváth Peter','" + cKS + "','.F.',1,10)");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    SModalom(d => { if (d is VyplnOkno) { d.GetControl("vyraz").TextValue = "(7"; d.PressButton("btnVypln"); } },
                        () => { b.ViewForm(); Klikni(b, "SADZBA"); b.ChooseMenuItem("Rôzne_Vyplň"); });
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and sadzba=7"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the fill command's conversion to euro rounded up (VyplnOkno "Prepočet na euro", Nahor, 2 places) on a rate
        // that converts exactly: 30.126 becomes 1.00, not 1.01
        [Fact]
        public void Vyplnit_prepocet_na_euro_nahor()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,sadzba,p_dan) values ('T010-EU'," + VS
                    + ",1,'Horváth Peter','35','.F.',30.126,10)");
                try
                {
                    var b = Prehlad(VS, typeof(EntryWindow));
                    SModalom(d =>
                    {
                        if (d is VyplnOkno)
                        {
                            // The conversion button is pressed first. The rounding direction
                            // (RadioH) and the places (Radio2) are set after it, then the fill
                            // runs.
                            d.PressButton("btnPrepocetNaEuro");
                            ((RadioButton)d.GetControl("RadioH")).Press();
                            ((RadioButton)d.GetControl("Radio2")).Press();
                            d.PressButton("btnVypln");
                        }
                    }, () => { b.ViewForm(); Klikni(b, "SADZBA"); b.ChooseMenuItem("Rôzne_Vyplň"); });
                    // SADZBA is compared with 1 exactly, so a result of 1.01 fails the count.
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and sadzba=1"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the check-only recalculation (Užívateľ 2 -> CelkPrepocet with IbaKontrola): the rows whose tax differs
        // are listed (ZobrazCezWrite: G_TEMP_TXT\notepad.txt), nothing is written
        [Fact]
        public void Celkovy_prepocet_iba_kontrola()
        {
            // The global flag is switched off for the recalculation and put back in finally. Later
            // tests then see the value they had before.
            bool lPrivileg = G.G_PRIVILEG;
            G.G_PRIVILEG = false;
            AkoPoplatok("spravpopl8", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-K1", VS, 1);
                // The list file is emptied first, so text left from an earlier run cannot satisfy
                // the match.
                string cZoznam = G.G_TEMP_TXT + "\\notepad.txt";
                try
                {
                    XSharp.Core.Functions.MemoWrit(cZoznam, "");
                    var b = Prehlad<W_SpravPopl8>(VS);
                    SModalom(d => { if (d is DialogPrepocet) d.PressButton("btnOK"); }, () => b.ChooseMenuItem("Užívateľ__2"));
                    // The stored tax is still 1 after the run; the check-only recalculation writes
                    // nothing.
                    Assert.Equal(1m, (decimal)Cislo(Hodnota(cTab, "p_dan", "tmst='T010-K1'")));
                    string cText = XSharp.Core.Functions.MemoRead(cZoznam);
                    // The listed line holds the VS, then 1.00, 10.00 and -9.00, with either a dot
                    // or a comma as the decimal separator.
                    Assert.Matches(@"\s" + VS + @"\s+1[.,]00\s+10[.,]00\s+-9[.,]00", cText);
                }
                finally
                {
                    G.G_PRIVILEG = lPrivileg;
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // TELVEREL (customer Velrifen): the register's context menu Telverel -> "Evidpopl iba VS" (003's
        // Telverel_Evidpopl_iba_VS -> TELVEREL_Aktualizuj_*). The container and property of the taxpayer's waste-fee row,
        // whose links a change of owner (3 -> 2) moved off the row, are joined to the row and its owner again; the rows
        // the register marked changed are taken over
        [Fact]
        public void Telverel_evidpopl_iba_VS()
        {
            // cOdpojene shares the first 21 characters of cTmst but ends differently, so the links
            // made below name no row of the waste table. The update has to point them back at
            // cTmst.
            string cOdpady = "odpady" + G.G_ROK, cTmst = "T010-TELVEREL-2026-001X", cOdpojene = cTmst.Substring(0, 21) + "111";
            const int nNadoba = 901001, nNehnutelnost = 901002;
            // Cleanup runs before the inserts and again in finally, so leftovers from a failed run
            // cannot change the counts.
            Action uprac = () =>
            {
                Prikaz("delete from " + cOdpady + " where tmst='" + cTmst + "'");
                Prikaz("delete from telverel_evidpopl where rodcis=" + VS);
                Prikaz("delete from telverel_nadoby where idodpadovanadoba=" + nNadoba);
                Prikaz("delete from telverel_nehnutelnosti where idnehnutelnost=" + nNehnutelnost);
                Prikaz("delete from telverel_nadoby1 where idodpadovanadoba=" + nNadoba);
                Prikaz("delete from telverel_nehnutelnosti1 where idnehnutelnost=" + nNehnutelnost);
            };
            uprac();
            Prikaz("insert into " + cOdpady + " (tmst,rodcis,ulica,id_ulica,lozkokap) values ('" + cTmst + "'," + VS + ",'Panská',"
                + nNehnutelnost + "," + nNadoba + ")");
            // Every state starts empty; the assertions below expect 'A' on each one after the
            // update.
            Prikaz("insert into telverel_evidpopl (rodcis,stav) values (" + VS + ",'')");
            Prikaz("insert into telverel_nadoby (idodpadovanadoba,stav) values (" + nNadoba + ",'')");
            Prikaz("insert into telverel_nehnutelnosti (idnehnutelnost,stav) values (" + nNehnutelnost + ",'')");
            // Both links carry VS2 as their subject, the state after the owner change. The update
            // is expected to move them to VS and cTmst.
            Prikaz("insert into telverel_nadoby1 (idodpadovanadoba,idsubjekterp,tmstodpady) values (" + nNadoba + "," + VS2 + ",'" + cOdpojene + "')");
            Prikaz("insert into telverel_nehnutelnosti1 (idnehnutelnost,idsubjekterp,tmstodpady) values (" + nNehnutelnost + "," + VS2 + ",'" + cOdpojene + "')");
            string cVerzia = G.G_VERSION;
            try
            {
                G.G_VERSION = "Velrifen";
                // BoxesOf gathers the text of every message box shown while the action runs.
                var boxy = DapSession.BoxesOf(() =>
                {
                    EVIDPOPL.Functions.OpenEvidOkno();
                    DapSession.NaPoplatnika(VS);
                    G.oEvidOkno.ChooseMenuItem("Telverel_Evidpopl_iba_VS");
                });
                Assert.Contains(boxy, x => x.Contains("Koniec aktualizácie VS:" + VS));
                Assert.DoesNotContain(boxy, x => x.Contains("Chyba"));
                Assert.Equal(1, Pocet("telverel_evidpopl", "rodcis=" + VS + " and stav='A'"));
                Assert.Equal(1, Pocet("telverel_nadoby", "idodpadovanadoba=" + nNadoba + " and stav='A'"));
                Assert.Equal(1, Pocet("telverel_nehnutelnosti", "idnehnutelnost=" + nNehnutelnost + " and stav='A'"));
                Assert.Equal(1, Pocet("telverel_nadoby1", "idodpadovanadoba=" + nNadoba + " and idsubjekterp=" + VS + " and tmstodpady='" + cTmst + "'"));
                Assert.Equal(1, Pocet("telverel_nehnutelnosti1", "idnehnutelnost=" + nNehnutelnost + " and idsubjekterp=" + VS + " and tmstodpady='" + cTmst + "'"));
                // the former owner now has neither a waste-fee row nor a link: nothing to do
                boxy = DapSession.BoxesOf(() =>
                {
                    // VS2 has no waste row and, after the first update, no link. It must still
                    // finish with the end message and no error.
                    DapSession.NaPoplatnika(VS2);
                    G.oEvidOkno.ChooseMenuItem("Telverel_Evidpopl_iba_VS");
                });
                Assert.Contains(boxy, x => x.Contains("Koniec aktualizácie VS:" + VS2));
                Assert.DoesNotContain(boxy, x => x.Contains("Chyba"));
            }
            finally
            {
                G.G_VERSION = cVerzia;
                uprac();
            }
        }

        // DialogTelverel where 003's Telverel context menu names it (Nádoba, Tri kontroly bez porovnania, Subjekt): it
        // opens on the register's VS with the kind's boxes ticked
        [Fact]
        public void Telverel_dialog_z_menu()
        {
            string cVerzia = G.G_VERSION;
            try
            {
                G.G_VERSION = "Velrifen";
                DapSession.Run(() =>
                {
                    EVIDPOPL.Functions.OpenEvidOkno();
                    DapSession.NaPoplatnika(VS);
                    string cVS = null;
                    // The start values are the opposite of what the first asserts expect. A
                    // passing assert therefore shows that the dialog set the box.
                    bool lNadoba = false, lPorovnaj = true;
                    Window.OnShowModal = d =>
                    {
                        if (d is DialogTelverel)
                        {
                            cVS = d.GetControl("Rodcis").TextValue.Trim();
                            lNadoba = (bool)d.GetControl("chkNadoba").Value;
                            lPorovnaj = (bool)d.GetControl("chkPorovnaj").Value;
                            // The OK/cancel choice follows the Nádoba box. The checks read the
                            // boxes only, whichever button closes the dialog.
                            d.PressButton(lNadoba ? "btnOK" : "btnNavrat");
                        }
                    };
                    try
                    {
                        G.oEvidOkno.ChooseMenuItem("Telverel_Nadoba");
                        Assert.Equal(VS.ToString(), cVS);
                        Assert.True(lNadoba);
                        Assert.True(lPorovnaj);
                        // The captured flags are overwritten by each dialog shown. Each assert
                        // checks only the box the preceding menu item sets.
                        G.oEvidOkno.ChooseMenuItem("Telverel_tri_kontroly_bez_porovnania");
                        Assert.False(lPorovnaj);
                        G.oEvidOkno.ChooseMenuItem("Telverel_Subjekt");
                        Assert.False(lNadoba);
                    }
                    finally
                    {
                        // The hook is cleared in finally, so a failed assert leaves no handler for
                        // later dialogs.
                        Window.OnShowModal = null;
                    }
                });
            }
            finally
            {
                G.G_VERSION = cVerzia;
            }
        }

        // towing's edit window (Rôzne -> Oprava, menu UHRMENU): Späť and Dopredu move between the taxpayer's rows, the form
        // and the browse's title "Veta:n/2" follow them, at either end the move stays put; a change there and OK writes
        // that row
        [Fact]
        public void Odtah_oprava_spat_dopredu()
        {
            AkoPoplatok("odtah", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,poplatok,p_dan) values ('T010-O1'," + VS
                    + ",1,'Horváth Peter','42','.F.',80,80),('T010-O2'," + VS + ",2,'Horváth Peter','42','.F.',80,40)");
                try
                {
                    var b = Prehlad<Odtah>(VS);
                    var w = Oprava(b);
                    DapSession.Run(() =>
                    {
                        // The second Dopredu checks that the move stays on the last row. The
                        // closing Späť leaves row 1 current, so the edit below goes to T010-O1.
                        foreach (var (cMenu, nRiadok, nDan) in new[] { ("_Späť", 1, 80), ("_Dopredu", 2, 40), ("_Dopredu", 2, 40), ("_Späť", 1, 80) })
                        {
                            w.ChooseMenuItem(cMenu);
                            Assert.Equal(nRiadok, Hodnota(w, "RODCIS1"));
                            Assert.Equal(nDan, Hodnota(w, "p_dan"));
                            Assert.Contains("Veta:" + nRiadok + "/2", b.Caption);
                        }
                        Pis(w, "ulava_perc", "25");
                        w.ChooseMenuItem("OK");
                    });
                    // The relief of 25 % on the fee of 80 gives 80 − 20 = 60. The second row keeps
                    // its 40.
                    Assert.Equal(60.0, Cislo(Hodnota(cTab, "p_dan", "tmst='T010-O1'")));
                    Assert.Equal(40.0, Cislo(Hodnota(cTab, "p_dan", "tmst='T010-O2'")));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }
    }
}
