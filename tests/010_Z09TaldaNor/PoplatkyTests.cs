// Tests of parts 009 (public space W_Verej) and 010 (the fee windows of Z09_TaldaNor): their jobs through the
// program's own code, as the fee's demo user reaches them: the register's fee button "Poplatok" (EvidOknoBr UNIT ->
// OtvorButtonOkno -> 003's Fevid_OpenPoplatokOkno -> Z09_TaldaNor.Functions.F2_CaseFormat), on the demo database
// (000_Global/db/40_poplatky.sql).
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using XSharp;
using VO;
using Tests.Common;
using G = Global.Functions;
using RT = XSharp.RT.Functions;
using U = global::Utilities.Functions;

namespace Tests.Z09TaldaNor
{
    [Collection("DaP")]
    public partial class PoplatkyJobs
    {
        const int VS = 2;           // the demo taxpayer Horváth Peter

        static int Pocet(string cTab, string cPodm) => (int)U.SelectPocet(cTab, cPodm);
        static __Usual Hodnota(string cTab, string cStlpec, string cPodm) => U.SelectValueNumeric(cTab, cStlpec, cPodm);
        static string Text(string cTab, string cStlpec, string cPodm) => ((string)U.SelectValueString(cTab, cStlpec, cPodm)).Trim();
        static void Prikaz(string cSql)
        {
            DapSession.Run(() =>
            {
                Assert.True((bool)RT.Send(G.oShellOkno, "StmtExec", cSql), cSql);
                RT.Send(G.oShellOkno, "Commit");
            });
        }

        // as the fee's demo user (one user a fee, README: spravpopl8, verej, vjazd, ...), after whose login the register
        // shows the fee's button "Poplatok"; a gets the fee's table (G_FORMAT[0]); the fee windows it opened are closed
        static void AkoPoplatok(string cKod, Action<string> a)
        {
            DapSession.AkoPouzivatel(cKod, () =>
            {
                try { a(((string)G.G_FORMAT[0]).Trim()); }
                finally
                {
                    foreach (var w in Window.OpenWindows.OfType<DataWindow>().Where(w => !(w is EvidOkno) && !(w is EvidOknoBr)).ToList())
                        w.EndWindow();
                    G.FORMATNAME = "EVIDPOPL";
                }
            });
        }

        // a person types the VS nVS into the register's search box, leaves it, and presses the register's fee button
        // (captioned with the user's first fee); returns the windows that opened
        static List<Window> StlacPoplatok(int nVS, string cTlacidlo = "UNIT", int nPoplatok = 0)
        {
            var pred = Window.OpenWindows.ToList();
            DapSession.Run(() =>
            {
                DapSession.NaPoplatnika(nVS);
                var tlacidlo = G.oEvidOknoBr.GetControl(cTlacidlo);
                Assert.True(tlacidlo.IsVisible(), cTlacidlo + " hidden");
                Assert.Equal(((string)G.G_NAME[nPoplatok]).Trim(), tlacidlo.Caption.Trim());
                G.oEvidOknoBr.PressButton(cTlacidlo);
            });
            return Window.OpenWindows.Where(w => !pred.Contains(w)).ToList();
        }

        // the fee button on taxpayer nVS with rows of the fee: the browse of the fee window
        static T Prehlad<T>(int nVS) where T : DataWindow => (T)Prehlad(nVS, typeof(T));
        static DataWindow Prehlad(int nVS, Type tOkno)
        {
            var b = StlacPoplatok(nVS).OfType<DataWindow>().FirstOrDefault(w => tOkno.IsInstanceOfType(w));
            Assert.NotNull(b);
            return b;
        }

        // the fee button on taxpayer nVS: the fee window (browse) opens, and for a taxpayer without the fee (the question
        // answered yes) a new row is made and its edit window opens (Rôzne_Oprava); returns the edit window
        static T TlacidloPoplatku<T>(int nVS) where T : DataWindow
        {
            T okno = null;
            var nove = StlacPoplatok(nVS).OfType<T>().ToList();
            DapSession.Run(() =>
            {
                okno = nove.LastOrDefault(w => w.Caption.Contains("oprava"));
                if (okno == null && nove.Count > 0)
                {   // the browse of the fee opened on the new row: its edit window as the menu's "Oprava" opens it
                    nove[0].ChooseMenuItem("Rôzne_Oprava");
                    okno = Window.OpenWindows.OfType<T>().LastOrDefault(w => w.Caption.Contains("oprava"));
                }
            });
            Assert.NotNull(okno);
            return okno;
        }

        static T Oprava<T>(T browse) where T : DataWindow
        {
            T okno = null;
            DapSession.Run(() =>
            {
                var pred = Window.OpenWindows.ToList();
                browse.ChooseMenuItem("Rôzne_Oprava");
                okno = Window.OpenWindows.OfType<T>().Where(w => !pred.Contains(w)).LastOrDefault();
            });
            Assert.NotNull(okno);
            return okno;
        }

        // a number of the program (__Float, int, decimal from SQL) as a double, rounded to cents
        static double Cislo(__Usual u)
        {
            object o = __Usual.ToObject(u);
            double d = o is __Float f ? (double)f : Convert.ToDouble(o);
            return Math.Round(d, 3);
        }

        // a person types into the control and leaves it (the focus change: PreValidate, the field of the server)
        static void Pis(Window w, string cMeno, string cText) => w.GetControl(cMeno).TypeText(cText);

        // a person clicks into the field (it takes the focus: the window's EditFocusChange)
        static void Klikni(Window w, string cMeno) => Assert.True(w.GetControl(cMeno).Native.Focus(), cMeno + " takes no focus");

        // a person picks the item of that text in the combo box (its value validated, then ListBoxSelect)
        static void Vyber(Window w, string cMeno, string cText)
        {
            var box = (System.Windows.Forms.ComboBox)w.GetControl(cMeno).Native;
            int i = box.Items.Cast<object>().Select(o => o.ToString().Trim()).ToList().IndexOf(cText);
            Assert.True(i >= 0, cMeno + ": no item " + cText);
            box.SelectedIndex = i;
        }

        static double Hodnota(Window w, string cMeno) => Cislo(w.GetControl(cMeno).Value);

        // public space (W_Verej): a new row from the fee button; the kind of use picked sets the rate (KOEF of the fee),
        // the period typed gives the days, the area the tax (days x m2 x rate), each recomputed as a field is left;
        // working days only (without weekends and holidays); typed days and rate (ztp); a wrong date is refused at OK;
        // saved; delete
        [Fact]
        public void Verej_nova_veta_obdobie_dan_zapis_a_vymazanie()
        {
            AkoPoplatok("verej", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Verej>(VS);
                Assert.True(Pocet(cTab, "rodcis=" + VS) >= 1);
                var boxy = DapSession.BoxesOf(() =>
                {
                    Assert.Contains("oprava", w.Caption);
                    int nHore = w.GetControl("VYMERA").Native.Top;
                    Vyber(w, "popis", "predajný stánok");          // 0.50 EUR a m2 a day
                    Pis(w, "DATUMOD", "01032026");                  // typed as digits into the date mask
                    Assert.Equal(nHore, w.GetControl("VYMERA").Native.Top);    // what PreValidate hides leaves its place
                    Pis(w, "DATUMDO", "10.03.2026");
                    Pis(w, "VYMERA", "12");
                    Assert.Equal(10.0, Hodnota(w, "DNI"));
                    Assert.Equal(60.0, Hodnota(w, "MA_DAT"));
                    Assert.Equal(60.0, Hodnota(w, "P_DAN"));
                    w.PressButton("chkPracDni");                    // 2.-6. and 9.-10.3.2026
                    Assert.Equal(7.0, Hodnota(w, "DNI"));
                    Assert.Equal(42.0, Hodnota(w, "P_DAN"));
                    w.PressButton("ztp");                           // days and rate typed
                    Pis(w, "DNI", "10");
                    Pis(w, "SADZBA", "0.4");
                    Assert.Equal(48.0, Hodnota(w, "P_DAN"));
                    Pis(w, "DATUMDO", "01.01.1800");
                    w.ChooseMenuItem("OK");
                    Assert.Contains(w, Window.OpenWindows);
                    Pis(w, "DATUMDO", "10.03.2026");
                    w.ChooseMenuItem("OK");
                });
                Assert.Contains(boxy, x => x.Contains("Nesprávny dátum"));
                Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and dni=10 and sadzba=0.4 and ma_dat=48 and p_dan=48 and datumdo='10.03.2026'"
                    + " and popis='predajný stánok' and chkpracdni='.T.' and ztp='.T.'"));
                DapSession.Run(() =>
                {
                    var browse = Window.OpenWindows.OfType<W_Verej>().First(x => !x.Caption.Contains("oprava"));
                    browse.ChooseMenuItem("Rôzne_Vymaž_vetu");
                });
                Assert.Equal(0, Pocet(cTab, "abs(rodcis)=" + VS));
            });
        }

        // entry permits (EntryWindow): the fee item of the catalogue sets the rate; the "5 entries" item (PARAMSAMO vjazd5)
        // is free up to five entries of the taxpayer in the year and 5 EUR an entry above; saved; "Nová veta" copies the row
        // with its item
        [Fact]
        public void Vjazd_pat_vjazdov_zadarmo_a_zanik()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    DapSession.Run(() =>
                    {
                        Vyber(w, "ComboPopis", "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov");
                        Pis(w, "PocetVozidiel", "1");
                        Pis(w, "datumOd", "02.03.2026");
                        Pis(w, "datumDo", "05.03.2026");
                        Assert.Equal(4, (int)w.GetControl("PocetDni").Value);
                        Assert.Equal(0.0, Cislo(w.GetControl("sadzba").Value));     // 4 entries: free
                        Pis(w, "datumDo", "09.03.2026");
                        Assert.Equal(8, (int)w.GetControl("PocetDni").Value);
                        Assert.Equal(5.0, Cislo(w.GetControl("sadzba").Value));     // 8 entries: 3 above five
                        Assert.Equal(3, (int)w.GetControl("Pocet").Value);
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(8, (int)Hodnota(cTab, "pocetdni", "rodcis=" + VS));
                    Assert.Equal(5m, (decimal)Cislo(Hodnota(cTab, "sadzba", "rodcis=" + VS)));
                    Assert.Equal(15m, (decimal)Cislo(Hodnota(cTab, "p_dan", "rodcis=" + VS)));
                    DapSession.Run(() =>                                            // a new row copies the current one
                        Window.OpenWindows.OfType<EntryWindow>().First(x => !x.Caption.Contains("oprava")).ChooseMenuItem("Rôzne_Nová_veta"));
                    Assert.Equal(2, Pocet(cTab, "rodcis=" + VS + " and combopopis='§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov'"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the "5 entries" item: its first 5-euro row (8 entries, 3 above five) changed by Oprava to 5 entries in all is free
        // (rate 0, tax 0), saved so
        [Fact]
        public void Vjazd_oprava_na_pat_vjazdov_zadarmo()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    DapSession.Run(() =>
                    {
                        Vyber(w, "ComboPopis", "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov");
                        Pis(w, "PocetVozidiel", "1");
                        Pis(w, "datumOd", "02.03.2026");
                        Pis(w, "datumDo", "09.03.2026");
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(15m, (decimal)Cislo(Hodnota(cTab, "p_dan", "rodcis=" + VS)));
                    var o = Oprava(DapSession.Run(() => Window.OpenWindows.OfType<EntryWindow>().First(x => !x.Caption.Contains("oprava"))));
                    DapSession.Run(() =>
                    {
                        Pis(o, "datumDo", "06.03.2026");
                        Assert.Equal(5, (int)o.GetControl("PocetDni").Value);
                        Assert.Equal(0.0, Cislo(o.GetControl("sadzba").Value));
                        o.ChooseMenuItem("OK");
                    });
                    Assert.Equal(0m, (decimal)Cislo(Hodnota(cTab, "p_dan", "rodcis=" + VS)));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // parking cards (W_ParkKarty): the card's rate from the catalogue, validity, saved by Updparkkarty
        [Fact]
        public void Parkovacia_karta_nova_a_zapis()
        {
            AkoPoplatok("parkkarty", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_ParkKarty>(VS);
                DapSession.Run(() =>
                {
                    Vyber(w, "ComboPopis", "Parkovacia karta rezidenta");
                    Assert.Equal(30.0, Cislo(w.GetControl("Sadzba").Value));
                    Pis(w, "datplatod", "01.01.2026");
                    Pis(w, "datplatdo", "31.12.2026");
                    Pis(w, "spz", "BA123XY");
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("BA123XY", Text(cTab, "spz", "rodcis=" + VS));
                Assert.Equal(30m, (decimal)Cislo(Hodnota(cTab, "p_dan", "rodcis=" + VS)));
                Assert.Equal("Parkovacia karta rezidenta", Text(cTab, "combopopis", "rodcis=" + VS));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // terraces (W_Terasy): the place from the list (KOEF of KS 37), the decision (kind, year among the window's years,
        // number), the period typed gives the days, width x length the area, the tax typed, a description with an
        // apostrophe; its instalments: a start in the second quarter splits the tax into two thirds due (no due date typed)
        // on PARAMSAMO's first instalment date and the rest due 15.10. (btnVytvorSplatkuTerasy -> btnVytvorSplatku: the
        // splatky row of the fee), the taxpayer's instalments of another fee stay as they are; saved
        [Fact]
        public void Terasy_zapis_a_splatky_podla_zaciatku()
        {
            AkoPoplatok("terasy", cTab =>
            {
                string cSplatky = "rodcis=" + VS + " and ks='37'", cDzN = "rodcis=" + VS + " and ks='02'";
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("delete from splatky where " + cSplatky);
                decimal nDzN = (decimal)Cislo(Hodnota("splatky", "spl1", cDzN));
                var w = TlacidloPoplatku<W_Terasy>(VS);
                try
                {
                    DapSession.Run(() =>
                    {
                        Vyber(w, "umiestnenie", "Panská - pešia zóna");
                        Pis(w, "R_Z", "OD");
                        Pis(w, "R_Z1", "2024");
                        Pis(w, "R_Z2", "5");
                        Pis(w, "DATUMOD", "15.05.2026");
                        Pis(w, "DATUMDO", "14.06.2026");
                        Pis(w, "sirka", "3");
                        Pis(w, "dlzka", "4");
                        Pis(w, "P_DAN", "90");
                        Pis(w, "popis", "Terasa 'Pod lipou'");
                        Assert.Equal(31.0, Hodnota(w, "DNI"));
                        Assert.Equal(12.0, Hodnota(w, "VYMERA"));
                        w.PressButton("btnVytvorSplatkuTerasy");
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and dni=31 and vymera=12 and p_dan=90 and r_z2=5 and r_z1='2024' and datumod='15.05.2026'"
                        + " and umiestnenie='Panská - pešia zóna' and popis='Terasa ''Pod lipou'''"));
                    Assert.Equal("2", Text("splatky", "pocet", cSplatky));
                    Assert.Equal(60m, (decimal)Cislo(Hodnota("splatky", "spl1", cSplatky)));
                    Assert.Equal("31.03." + G.G_ROK, Text("splatky", "datspl1", cSplatky));
                    Assert.Equal(30m, (decimal)Cislo(Hodnota("splatky", "spl2", cSplatky)));
                    Assert.Equal("15.10." + G.G_ROK, Text("splatky", "datspl2", cSplatky));
                    Assert.Equal(nDzN, (decimal)Cislo(Hodnota("splatky", "spl1", cDzN)));
                }
                finally
                {
                    Prikaz("delete from splatky where " + cSplatky);
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // KP4528 (CreateInstallmentWindow): the item of the catalogue sets the fee, the contract's validity is clipped
        // to the year into AKTOD/AKTDO, the reduction in percent; its instalment (btnVytvorSplatku1) due at the start;
        // saved
        [Fact]
        public void KP4528_platnost_orezana_na_rok()
        {
            AkoPoplatok("kp4528", cTab =>
            {
                string cSplatky = "rodcis=" + VS + " and ks='41'";
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("delete from splatky where " + cSplatky);
                var w = TlacidloPoplatku<CreateInstallmentWindow>(VS);
                try
                {
                    DapSession.Run(() =>
                    {
                        Vyber(w, "pov_ucel", "Záber priestranstva");     // 200 EUR
                        Pis(w, "PLATNOD", "01.06.2025");
                        Pis(w, "PLATNDO", "30.06.2028");
                        Pis(w, "ulava_perc", "10");
                        Assert.Equal("01.01." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTOD").Value));
                        Assert.Equal("31.12." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTDO").Value));
                        Assert.Equal(20.0, Hodnota(w, "ulava"));
                        Assert.Equal(180.0, Hodnota(w, "p_dan"));
                        w.PressButton("btnVytvorSplatku1");
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and aktod='01.01." + G.G_ROK + "' and aktdo='31.12." + G.G_ROK + "' and poplatok=200"
                        + " and ulava=20 and p_dan=180 and pov_ucel='Záber priestranstva'"));
                    Assert.Equal(180m, (decimal)Cislo(Hodnota("splatky", "spl1", cSplatky)));
                    Assert.Equal("01.01." + G.G_ROK, Text("splatky", "datspl1", cSplatky));
                }
                finally
                {
                    Prikaz("delete from splatky where " + cSplatky);
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // contracts (ContractDataWindow): the item of the catalogue sets the fee; a contract valid from the middle of
        // the year keeps its own start; saved
        [Fact]
        public void Zmluva_platnost_v_roku()
        {
            AkoPoplatok("zmluvy", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<ContractDataWindow>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "PLATNOD", "01.07." + G.G_ROK);
                    Pis(w, "PLATNDO", "31.12.2030");
                    Vyber(w, "pov_ucel", "Nájom pozemku");           // 120 EUR
                    Assert.Equal("01.07." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTOD").Value));
                    Assert.Equal("31.12." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTDO").Value));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and aktod='01.07." + G.G_ROK + "' and aktdo='31.12." + G.G_ROK + "' and p_dan=120"
                    + " and pov_ucel='Nájom pozemku'"));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // towing (Odtah): a new row offers the first item of the catalogue; AKTOD gives the due date AKTDO (15 days), the
        // registration number EVC stays text; the reduction in percent the tax; saved
        [Fact]
        public void Odtah_novy_a_zapis()
        {
            AkoPoplatok("odtah", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<Odtah>(VS);
                DapSession.Run(() =>
                {
                    Assert.Equal("Odťah osobného vozidla", w.GetControl("pov_ucel").CurrentText.Trim());
                    Pis(w, "EVC", "BA123XY");
                    Pis(w, "AKTOD", "10.03.2026");
                    Pis(w, "ulava_perc", "25");
                    Assert.Equal("25.03.2026", RT.DToC((__Date)w.GetControl("AKTDO").Value));
                    Assert.Equal(60.0, Hodnota(w, "p_dan"));
                    w.ChooseMenuItem("OK");
                    // back in the register (the browse's Návrat), the taxpayer's prescription includes the towing
                    Window.OpenWindows.OfType<Odtah>().Single(x => !x.Caption.Contains("oprava")).ChooseMenuItem("_Návrat");
                    Assert.Equal(60.0, Cislo(G.oEvidOknoBr.GetControl("single_predpis").Value));
                });
                Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and evc='BA123XY' and aktdo='25.03.2026' and poplatok=80 and ulava=20 and p_dan=60"
                    + " and pov_ucel='Odťah osobného vozidla'"));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // administrative fees (W_SpravPopl8): the item's rate times the count, saved; a copy of the row (Rôzne ->
        // Kópia záznamu)
        [Fact]
        public void Spravny_poplatok_zapis_a_kopia()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_SpravPopl8>(VS);
                DapSession.Run(() =>
                {
                    Vyber(w, "ComboPopis", "Výpis z registra");
                    Pis(w, "Pocet", "3");
                    Assert.Equal(15.0, Hodnota(w, "P_DAN"));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal(15m, (decimal)Cislo(Hodnota(cTab, "p_dan", "rodcis=" + VS)));
                DapSession.Run(() =>
                {
                    var browse = Window.OpenWindows.OfType<W_SpravPopl8>().First(x => !x.Caption.Contains("oprava"));
                    browse.ChooseMenuItem("Rôzne_Kópia_záznamu");
                });
                Assert.Equal(2, Pocet(cTab, "rodcis=" + VS + " and p_dan=15"));
                Prikaz("drop table if exists dbo." + cTab + "_kopia");
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // offences (W_Priestupky): the rate less the relief in percent; saved
        [Fact]
        public void Priestupok_novy_a_zapis()
        {
            AkoPoplatok("priestupky", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Priestupky>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "zariadenie", "Hotel Dunaj");
                    Pis(w, "SADZBA", "50");
                    Pis(w, "ulava", "20");
                    Assert.Equal(40.0, Hodnota(w, "P_DAN"));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and zariadenie='Hotel Dunaj' and sadzba=50 and ulava=20 and p_dan=40"));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // instalment-calendar templates (W_SplatkovyKalendar): a new template, its name and dates edited, deleted
        [Fact]
        public void Splatkovy_kalendar_novy_oprava_vymaz()
        {
            string cPopis = "test p010 " + DateTime.Now.Ticks % 100000;
            DapSession.Run(() =>
            {
                G.G_KSYMBOL = "08";
                var sel = new SQLSelect("select * from SplatkovyKalendar where ks='08' order by popis", G.oSpojenie1);
                sel.Execute();
                var browse = new W_SplatkovyKalendar(G.oShellOkno, __Usual._NIL, sel);
                browse.Show();
                var pred = Window.OpenWindows.ToList();
                browse.ChooseMenuItem("Rôzne_Nová_veta");
                var w = Window.OpenWindows.OfType<W_SplatkovyKalendar>().Where(x => !pred.Contains(x)).Last();
                w.GetControl("popis").TextValue = cPopis;
                Pis(w, "datspl1", "31.03.2026");
                Pis(w, "datspl2", "30.06.2026");
                w.ChooseMenuItem("OK");
            });
            Assert.Equal("31.03.2026", Text("SplatkovyKalendar", "datspl1", "popis='" + cPopis + "'"));
            Assert.Equal("30.06.2026", Text("SplatkovyKalendar", "datspl2", "popis='" + cPopis + "'"));
            Prikaz("delete from SplatkovyKalendar where popis='" + cPopis + "'");
        }

        // the fee catalogue (CiselnikPnl, opened by the fee window's btnEdit; CiselnikDlg adds an item with both descriptions and
        // edits it; delete)
        [Fact]
        public void Ciselnik_pridat_upravit_vymazat()
        {
            string cTab = "SpravPop_cisel" + G.G_ROK;
            Prikaz("delete from " + cTab + " where popis like 'test p010%'");
            AkoPoplatok("spravpopl8", cPopl =>
            {
                Prikaz("delete from " + cPopl + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cPopl, "T010-C1", VS, 10);
                var b = Prehlad<W_SpravPopl8>(VS);
                DapSession.Run(() =>
                {
                    b.PressButton("btnEdit");
                    var pnl = Assert.IsType<CiselnikPnl>(G.oMainWindow);
                    Window.OnShowModal = null;
                    var pred = Window.OpenWindows.ToList();
                    pnl.PressButton("btnPridat");
                    var dlg = Window.OpenWindows.OfType<CiselnikDlg>().Where(x => !pred.Contains(x)).Last();
                    dlg.GetControl("popis").TextValue = "test p010 položka";
                    Pis(dlg, "poplatok", "7.5");
                    Pis(dlg, "cspisu", "99");
                    Pis(dlg, "popis1", "Radničná 1");
                    dlg.PressButton("btnOK");
                });
                Assert.Equal(7.5m, (decimal)Cislo(Hodnota(cTab, "poplatok", "popis='test p010 položka'")));
                Assert.Equal("Radničná 1", Text(cTab, "popis1", "popis='test p010 položka'"));
                Assert.Equal("08", Text(cTab, "ks", "popis='test p010 položka'"));
                DapSession.Run(() =>
                {
                    var pnl = (CiselnikPnl)G.oMainWindow;
                    var pred = Window.OpenWindows.ToList();
                    pnl.PressButton("btnUpravit");
                    var dlg = Window.OpenWindows.OfType<CiselnikDlg>().Where(x => !pred.Contains(x)).Last();
                    Assert.Equal("test p010 položka", dlg.GetControl("popis").TextValue.Trim());
                    Pis(dlg, "poplatok", "9");
                    dlg.PressButton("btnOK");
                });
                Assert.Equal(9m, (decimal)Cislo(Hodnota(cTab, "poplatok", "popis='test p010 položka'")));
                DapSession.Run(() =>
                {
                    var pnl = (CiselnikPnl)G.oMainWindow;
                    pnl.PressButton("btnVymazat");
                    pnl.EndWindow();
                });
                Assert.Equal(0, Pocet(cTab, "popis='test p010 položka'"));
                Prikaz("delete from " + cPopl + " where abs(rodcis)=" + VS);
            });
        }

        // the property catalogue of the land contracts (user zmluvypoz, format ZMLUVYPOZ): the contract window's
        // "Číselník majetku" opens CiselnikPnl on the land (ks POZ), which lists the demo's two plots and takes a new one
        [Fact]
        public void Ciselnik_majetku_zmluv()
        {
            string cCis = "SpravPop_cisel" + G.G_ROK;
            AkoPoplatok("zmluvypoz", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<ContractDataWindow>(VS);
                    DapSession.Run(() =>
                    {
                        w.PressButton("btnEdit1");
                        var pnl = Assert.IsType<CiselnikPnl>(G.oMainWindow);
                        var lv = (ListView)pnl.GetControl("CiselnikList");
                        Assert.Equal(2, lv.ItemCount);
                        var pred = Window.OpenWindows.ToList();
                        pnl.PressButton("btnPridat");
                        var dlg = Window.OpenWindows.OfType<CiselnikDlg>().Where(x => !pred.Contains(x)).Last();
                        dlg.GetControl("popis").TextValue = "test p010 parcela 220/3";
                        Pis(dlg, "poplatok", "45");
                        Pis(dlg, "cspisu", "444");
                        dlg.PressButton("btnOK");
                        Assert.Equal(3, lv.ItemCount);
                        pnl.EndWindow();
                    });
                    Assert.Equal("POZ", Text(cCis, "ks", "popis='test p010 parcela 220/3'"));
                }
                finally
                {
                    Prikaz("delete from " + cCis + " where popis like 'test p010%'");
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // the batch recalculation of the whole selection (Užívateľ 1 -> CelkPrepocet): every row of the fee gets its
        // tax computed anew by the fee window and saved: W_SpravPopl8's own method, the shared one of the windows that
        // have none (W_Priestupky; Užívateľ 2, check only: PoplatkyTests.OwnColumnToolsTelverel.cs)
        [Theory]
        [InlineData("SPRAVPOPL8", "08", "combopopis,sadzba,pocet", "'Výpis z registra',5,2", 10)]
        [InlineData("PRIESTUPKY", "45", "sadzba,ulava", "50,20", 40)]
        public void Celkovy_prepocet_prepocita_a_zapise(string cFormat, string cKS, string cStlpce, string cHodnoty, int nDan)
        {
            bool lPrepocet = G.PAR_CPREPOCET, lPrivileg = G.G_PRIVILEG;
            G.PAR_CPREPOCET = true;
            G.G_PRIVILEG = true;        // no list of the differences (ZobrazCezWrite), only "Bez závad"
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav," + cStlpce + ",p_dan) values "
                    + "('T010-1'," + VS + ",1,'Horváth Peter','" + cKS + "','.F.'," + cHodnoty + ",1)");
                var browse = Prehlad<DataWindow>(VS);
                DapSession.Run(() =>
                {
                    Window.OnShowModal = d => { if (d is DialogPrepocet) { d.PressButton("RadioVsetky"); d.PressButton("btnOK"); } };
                    try { browse.ChooseMenuItem("Užívateľ__1"); }
                    finally { Window.OnShowModal = null; }
                });
                Assert.Equal((decimal)nDan, (decimal)Cislo(Hodnota(cTab, "p_dan", "tmst='T010-1'")));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
            G.PAR_CPREPOCET = lPrepocet;
            G.G_PRIVILEG = lPrivileg;
        }

        // the dispatcher: the najom user's fee button (rent contracts of flats: a format no window has) on a taxpayer without
        // a contract, the new row asked for: "neexistujúci formát", no row written; a user of two fees (KODY.ROZNE old_dzn:
        // not read-only; the demo's users have one fee each, so spravpopl8 gets the public space as its second access here):
        // the register's button of the second fee makes the new row in that fee's table (F2_CaseFormat "insert" with the
        // format it is given), not in the first fee's
        [Fact]
        public void F2_CaseFormat_neznamy_format_a_novy_riadok_druheho_poplatku()
        {
            AkoPoplatok("najom", cNajom =>
            {   // (then the first commit's OtvorButtonOkno sends Rôzne_Oprava to the FALSE it got back: VO's error)
                int n = DapSession.Boxes.Count;
                Assert.Contains("RÔZNE_OPRAVA", Assert.Throws<XSharp.Error>(() => StlacPoplatok(VS)).Message);
                Assert.Contains(DapSession.Boxes.Skip(n), b => b.Contains("neexistujúci formát"));
                Assert.Equal(0, Pocet(cNajom, "abs(rodcis)=" + VS));
            });
            string cVerej = "VEREJ" + G.G_ROK, cRozne = Text("kody", "rozne", "kod='spravpopl8'");
            Prikaz("insert into pristup (kod, program, pristup, spis) values ('spravpopl8', 'POPLATKY', 'PO2', 0)");
            Prikaz("update kody set rozne='old_dzn " + G.G_ROK + "' where kod='spravpopl8'");   // ROZNE: empty or with the year
            try
            {
                AkoPoplatok("spravpopl8", cTab =>
                {
                    Assert.Equal(cVerej, ((string)G.G_FORMAT[1]).Trim());
                    Assert.False(G.G_IbaCitanie);
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                    Prikaz("delete from " + cVerej + " where abs(rodcis)=" + VS);
                    StlacPoplatok(VS, "OpenButtonWindow2", 1);
                    Assert.Equal(1, Pocet(cVerej, "rodcis=" + VS));
                    Assert.Equal(0, Pocet(cTab, "abs(rodcis)=" + VS));
                });
            }
            finally
            {
                Prikaz("delete from " + cVerej + " where abs(rodcis)=" + VS);
                Prikaz("delete from pristup where kod='spravpopl8' and pristup='PO2'");
                Prikaz("update kody set rozne='" + cRozne + "' where kod='spravpopl8'");
            }
        }
    }
}
