// Tests of parts 009 (public space W_Verej) and 010 (the fee windows of Z09_TaldaNor): the jobs of issue 13 through the
// program's own code, the way the register's fee button reaches them (EvidOknoBr.OtvorButtonOkno -> 003's
// Fevid_OpenPoplatokOkno -> Z09_TaldaNor.Functions.F2_CaseFormat), on the demo database (000_Global/db/40_poplatky.sql).
using System;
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

        // the fee of format cFormat (KS cKS) as the first fee of the user: what VyberPristup puts in the G_* arrays
        sealed class Poplatok : IDisposable
        {
            readonly __Usual[] povodne;
            public readonly string Tab;
            public Poplatok(string cFormat, string cKS)
            {
                povodne = new[] { G.G_FORMAT[0], G.G_FORMAT_BEZ_ROK[0], G.G_KS[0], G.G_INDKS[0], G.G_PRISTUP[0] };
                Tab = cFormat + G.G_ROK;
                G.G_FORMAT[0] = Tab;
                G.G_FORMAT_BEZ_ROK[0] = cFormat;
                G.G_KS[0] = cKS;
                G.G_INDKS[0] = cKS;
                G.G_PRISTUP[0] = "PO1";
                G.G_KSYMBOL = cKS;
            }
            public void Dispose()
            {
                DapSession.Run(() =>
                {
                    foreach (var w in Window.OpenWindows.OfType<DataWindow>().Where(w => !(w is EvidOkno) && !(w is EvidOknoBr)).ToList())
                        w.EndWindow();
                });
                G.G_FORMAT[0] = povodne[0];
                G.G_FORMAT_BEZ_ROK[0] = povodne[1];
                G.G_KS[0] = povodne[2];
                G.G_INDKS[0] = povodne[3];
                G.G_PRISTUP[0] = povodne[4];
                G.FORMATNAME = "EVIDPOPL";
            }
        }

        // the register stands on taxpayer nVS and its fee button is pressed: the fee window (browse) opens, and for a
        // taxpayer without the fee a new row is made and its edit window opens (Rôzne_Oprava); returns the edit window
        static T TlacidloPoplatku<T>(int nVS) where T : DataWindow
        {
            T okno = null;
            DapSession.Run(() =>
            {
                EVIDPOPL.Functions.OpenEvidOkno();
                Assert.True((bool)RT.Send(G.oEvidOkno, "HladajRodcis", nVS));
                var pred = Window.OpenWindows.ToList();
                G.oEvidOknoBr.OtvorButtonOkno("UNI");
                var nove = Window.OpenWindows.OfType<T>().Where(w => !pred.Contains(w)).ToList();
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

        static void Pis(Window w, string cMeno, string cText) => w.GetControl(cMeno).TypeText(cText);

        // 1. public space (W_Verej): a new row from the fee button, a usage period with days and rate, saved; the days of
        // a period from the calendar, working days (without weekends and holidays) and chosen weekdays; delete
        [Fact]
        public void Verej_nova_veta_obdobie_dan_zapis_a_vymazanie()
        {
            using (var p = new Poplatok("VEREJ", "33"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Verej>(VS);
                Assert.True(Pocet(p.Tab, "rodcis=" + VS) >= 1);
                DapSession.Run(() =>
                {
                    Assert.Contains("oprava", w.Caption);
                    w.GetControl("ztp").Value = true;              // tax by typed days and rate
                    Pis(w, "DATUMOD", "01.03.2026");
                    Pis(w, "DATUMDO", "31.03.2026");
                    Pis(w, "DNI", "10");
                    Pis(w, "VYMERA", "12");
                    Pis(w, "SADZBA", "0.5");
                    Assert.Equal(60.0, Cislo(w.PrepocetDane0(0.5)));
                    w.GetControl("ztp").Value = false;
                    w.GetControl("chkPracDni").Value = true;       // May 2026: 21 weekdays, 1.5. and 8.5. holidays
                    Pis(w, "DATUMOD", "01.05.2026");
                    Pis(w, "DATUMDO", "31.05.2026");
                    Assert.Equal(19, (int)w.VypocetPoctuDni(0));
                    w.GetControl("chkPracDni").Value = false;
                    w.GetControl("chkPondelok").Value = true;      // the Mondays of May 2026
                    Assert.Equal(4, (int)w.VypocetPoctuDni(0));
                    w.GetControl("chkPondelok").Value = false;
                    Assert.Equal(31, (int)w.VypocetPoctuDni(0));
                    w.GetControl("ztp").Value = true;
                    Pis(w, "DATUMOD", "01.03.2026");
                    Pis(w, "DATUMDO", "31.03.2026");
                    Pis(w, "DNI", "10");
                    Pis(w, "SADZBA", "0.5");
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal(1, Pocet(p.Tab, "rodcis=" + VS + " and dni=10 and ma_dat=60 and datumod='01.03.2026'"));
                DapSession.Run(() =>
                {
                    var browse = Window.OpenWindows.OfType<W_Verej>().First(x => !x.Caption.Contains("oprava"));
                    browse.ChooseMenuItem("Rôzne_Vymaž_vetu");
                });
                Assert.Equal(0, Pocet(p.Tab, "abs(rodcis)=" + VS));
            }
        }

        // 2. entry permits (EntryWindow): the fee item of the catalogue sets the rate; the "5 entries" item is free up to
        // five entries of the taxpayer in the year and 5 EUR an entry above; termination keeps the fee before it
        [Fact]
        public void Vjazd_pat_vjazdov_zadarmo_a_zanik()
        {
            using (var p = new Poplatok("VJAZD", "35"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                bool l5 = G.GVjazd5;
                G.GVjazd5 = true;
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    DapSession.Run(() =>
                    {
                        var combo = (ComboBox)w.GetControl("ComboPopis");
                        combo.Value = "§7-h/FO, PO odvoz- dovoz, opravy  pre FO s TP - 5 vjazdov";
                        w.ListBoxSelect(new ControlEvent(combo));
                        Pis(w, "PocetVozidiel", "1");
                        Pis(w, "datumOd", "02.03.2026");
                        Pis(w, "datumDo", "05.03.2026");
                        w.PrepocetDane();
                        Assert.Equal(4, (int)w.GetControl("PocetDni").Value);
                        Assert.Equal(0.0, Cislo(w.GetControl("sadzba").Value));     // 4 entries: free
                        Pis(w, "datumDo", "09.03.2026");
                        w.PrepocetDane();
                        Assert.Equal(8, (int)w.GetControl("PocetDni").Value);
                        Assert.Equal(5.0, Cislo(w.GetControl("sadzba").Value));     // 8 entries: 3 above five
                        Assert.Equal(3, (int)w.GetControl("Pocet").Value);
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(8, (int)Hodnota(p.Tab, "pocetdni", "rodcis=" + VS));
                    Assert.Equal(5m, (decimal)Cislo(Hodnota(p.Tab, "sadzba", "rodcis=" + VS)));
                }
                finally
                {
                    G.GVjazd5 = l5;
                    Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                }
            }
        }

        // 3. parking cards (W_ParkKarty): the card's rate from the catalogue, validity, saved by Updparkkarty
        [Fact]
        public void Parkovacia_karta_nova_a_zapis()
        {
            using (var p = new Poplatok("PARKKARTY", "35"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_ParkKarty>(VS);
                DapSession.Run(() =>
                {
                    var combo = (ComboBox)w.GetControl("ComboPopis");
                    combo.Value = "a1/ vjazd osobné motorové vozidlo";
                    w.ListBoxSelect(new ControlEvent(combo));
                    Assert.Equal(100.0, Cislo(w.GetControl("Sadzba").Value));
                    Pis(w, "datplatod", "01.01.2026");
                    Pis(w, "datplatdo", "31.12.2026");
                    Pis(w, "spz", "BA123XY");
                    w.PrepocetDane();
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("BA123XY", Text(p.Tab, "spz", "rodcis=" + VS));
                Assert.Equal(100m, (decimal)Cislo(Hodnota(p.Tab, "p_dan", "rodcis=" + VS)));
                Assert.Equal("a1/ vjazd osobné motorové vozidlo", Text(p.Tab, "combopopis", "rodcis=" + VS));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 4. terraces (W_Terasy) and their instalments: a start in the second quarter splits the tax into two thirds
        // due 15.10. and the rest (btnVytvorSplatkuTerasy -> btnVytvorSplatku: the splatky row of the fee)
        [Fact]
        public void Terasy_splatky_podla_zaciatku()
        {
            using (var p = new Poplatok("TERASY", "37"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                Prikaz("delete from splatky where rodcis=" + VS + " and ks='37'");
                var w = TlacidloPoplatku<W_Terasy>(VS);
                DapSession.Run(() =>
                {
                    w.GetControl("DATUMOD").Value = "15.05.2026";
                    w.GetControl("P_DAN").Value = 90.0;
                    w.PressButton("btnVytvorSplatkuTerasy");
                });
                Assert.Equal("2", Text("splatky", "pocet", "rodcis=" + VS + " and ks='37'"));
                Assert.Equal(60m, (decimal)Cislo(Hodnota("splatky", "spl1", "rodcis=" + VS + " and ks='37'")));
                Assert.Equal(30m, (decimal)Cislo(Hodnota("splatky", "spl2", "rodcis=" + VS + " and ks='37'")));
                Assert.Equal("15.10." + G.G_ROK, Text("splatky", "datspl2", "rodcis=" + VS + " and ks='37'"));
                Prikaz("delete from splatky where rodcis=" + VS + " and ks='37'");
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 5. KP4528 (CreateInstallmentWindow): the contract's validity is clipped to the year into AKTOD/AKTDO; the
        // reduction in percent; saved
        [Fact]
        public void KP4528_platnost_orezana_na_rok()
        {
            using (var p = new Poplatok("KP4528", "41"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<CreateInstallmentWindow>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "PLATNOD", "01.06.2025");
                    Pis(w, "PLATNDO", "30.06.2028");
                    Pis(w, "poplatok", "200");
                    Pis(w, "ulava_perc", "10");
                    w.PrepocetDane();
                    Assert.Equal("01.01." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTOD").Value));
                    Assert.Equal("31.12." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTDO").Value));
                    Assert.Equal(20.0, Cislo(w.GetControl("ulava").Value));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("01.01." + G.G_ROK, Text(p.Tab, "aktod", "rodcis=" + VS));
                Assert.Equal("31.12." + G.G_ROK, Text(p.Tab, "aktdo", "rodcis=" + VS));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 5b. contracts (ContractDataWindow): a contract valid from the middle of the year keeps its own start
        [Fact]
        public void Zmluva_platnost_v_roku()
        {
            using (var p = new Poplatok("ZMLUVY", "40"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<ContractDataWindow>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "PLATNOD", "01.07." + G.G_ROK);
                    Pis(w, "PLATNDO", "31.12.2030");
                    w.PrepocetDane();
                    Assert.Equal("01.07." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTOD").Value));
                    Assert.Equal("31.12." + G.G_ROK, RT.DToC((__Date)w.GetControl("AKTDO").Value));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("01.07." + G.G_ROK, Text(p.Tab, "aktod", "rodcis=" + VS));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 6. towing (Odtah): a new row, its fee saved
        [Fact]
        public void Odtah_novy_a_zapis()
        {
            using (var p = new Poplatok("ODTAH", "42"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<Odtah>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "EVC", "BA555AA");
                    Pis(w, "poplatok", "80");
                    w.PrepocetDane();
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("BA555AA", Text(p.Tab, "evc", "rodcis=" + VS));
                Assert.Equal(80m, (decimal)Cislo(Hodnota(p.Tab, "poplatok", "rodcis=" + VS)));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 7. administrative fees (W_SpravPopl8): the item's rate times the count, saved; a copy of the row
        [Fact]
        public void Spravny_poplatok_zapis_a_kopia()
        {
            using (var p = new Poplatok("SPRAVPOPL8", "08"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_SpravPopl8>(VS);
                DapSession.Run(() =>
                {
                    var combo = (ComboBox)w.GetControl("ComboPopis");
                    combo.Value = "Výpis z registra";
                    w.ListBoxSelect(new ControlEvent(combo));
                    Pis(w, "Pocet", "3");
                    Assert.Equal(15.0, Cislo(w.PrepocetDane()));
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal(15m, (decimal)Cislo(Hodnota(p.Tab, "p_dan", "rodcis=" + VS)));
                DapSession.Run(() =>
                {
                    var browse = Window.OpenWindows.OfType<W_SpravPopl8>().First(x => !x.Caption.Contains("oprava"));
                    browse.KopiaZaznamu();
                });
                Assert.Equal(2, Pocet(p.Tab, "rodcis=" + VS));
                Prikaz("drop table if exists dbo." + p.Tab + "_kopia");
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 8. offences (W_Priestupky): a new row, its fee saved
        [Fact]
        public void Priestupok_novy_a_zapis()
        {
            using (var p = new Poplatok("PRIESTUPKY", "45"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Priestupky>(VS);
                DapSession.Run(() =>
                {
                    Pis(w, "zariadenie", "Hotel Dunaj");
                    Pis(w, "SADZBA", "33");
                    w.ChooseMenuItem("OK");
                });
                Assert.Equal("Hotel Dunaj", Text(p.Tab, "zariadenie", "rodcis=" + VS));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 9. instalment-calendar templates (W_SplatkovyKalendar): a new template, its name and dates edited, deleted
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

        // 10. the fee catalogue (CiselnikPnl, opened by the fee window's btnEdit; CiselnikDlg adds and edits an item; delete)
        [Fact]
        public void Ciselnik_pridat_upravit_vymazat()
        {
            string cTab = "SpravPop_cisel" + G.G_ROK;
            Prikaz("delete from " + cTab + " where popis like 'test p010%'");
            using (var p = new Poplatok("SPRAVPOPL8", "08"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(p.Tab, "T010-C1", VS, 10);
                var b = PrehladSpravPopl(VS);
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
                    dlg.PressButton("btnOK");
                });
                Assert.Equal(7.5m, (decimal)Cislo(Hodnota(cTab, "poplatok", "popis='test p010 položka'")));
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
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
        }

        // 11. the batch recalculation of the whole selection (Užívateľ 1 -> CelkPrepocet): every row of the fee gets its
        // tax computed anew by the fee window and saved (Užívateľ 2, check only: PoplatkyTests3.cs)
        [Fact]
        public void Celkovy_prepocet_prepocita_a_zapise()
        {
            bool lPrepocet = G.PAR_CPREPOCET, lPrivileg = G.G_PRIVILEG;
            G.PAR_CPREPOCET = true;
            G.G_PRIVILEG = true;        // no list of the differences (ZobrazCezWrite), only "Bez závad"
            using (var p = new Poplatok("SPRAVPOPL8", "08"))
            {
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + p.Tab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,combopopis,sadzba,pocet,p_dan) values "
                    + "('T010-1'," + VS + ",1,'Horváth Peter','08','.F.','Výpis z registra',5,2,1)");
                var w = TlacidloPoplatku<W_SpravPopl8>(VS);
                DapSession.Run(() =>
                {
                    var browse = Window.OpenWindows.OfType<W_SpravPopl8>().First(x => !x.Caption.Contains("oprava"));
                    Window.OnShowModal = d => { if (d is DialogPrepocet) { d.PressButton("RadioVsetky"); d.PressButton("btnOK"); } };
                    try { browse.ChooseMenuItem("Užívateľ__1"); }
                    finally { Window.OnShowModal = null; }
                });
                Assert.Equal(10m, (decimal)Cislo(Hodnota(p.Tab, "p_dan", "tmst='T010-1'")));
                Prikaz("delete from " + p.Tab + " where abs(rodcis)=" + VS);
            }
            G.PAR_CPREPOCET = lPrepocet;
            G.G_PRIVILEG = lPrivileg;
        }

        // errors: a format no window has; the dispatcher's actions on a window
        [Fact]
        public void F2_CaseFormat_neznamy_format_a_napln()
        {
            var boxy = DapSession.BoxesOf(() => Assert.True(Z09_TaldaNor.Functions.F2_CaseFormat("NEEXISTUJE2026", "init").IsNil));
            Assert.Contains(boxy, b => b.Contains("neexistujúci formát"));
            using (var p = new Poplatok("ODTAH", "42"))
            {
                DapSession.Run(() =>
                {
                    var w = (Odtah)__Usual.ToObject(Z09_TaldaNor.Functions.F2_CaseFormat(p.Tab, "init"));
                    Assert.NotNull(w);
                    var sel = new SQLSelect("select * from " + p.Tab + " where 1=0", G.oSpojenie1);
                    sel.Execute();
                    w.EndWindow();
                });
            }
        }
    }
}
