// Tests of parts 009/010: the menu item Návrat of the browse and of the edit window, the browse's Index, Suma
// and its button "Vytvor splátku", as the register's fee button opens the fee window (helpers in PoplatkyTests.cs).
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
        // the menu's Návrat closes the fee's browse window (UPDMENU 13456 -> _Návrat -> F_Návrat)
        [Theory]
        [InlineData("ODTAH", "42", typeof(Odtah))]
        [InlineData("TERASY", "37", typeof(W_Terasy))]
        [InlineData("PARKOVANIE", "38", typeof(W_Verej1))]
        [InlineData("PRIESTUPKY", "45", typeof(W_Priestupky))]
        public void Navrat_z_menu_zavrie_okno_poplatku(string cFormat, string cKS, Type tOkno)
        {
            // The user's name is the fee's format in lower case.
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav) values ('T010-NAV'," + VS + ",1,'Horváth Peter','" + cKS + "','.F.')");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    DapSession.Run(() => b.ChooseMenuItem("_Návrat"));
                    Assert.DoesNotContain(b, DapSession.Run(() => Window.OpenWindows.ToList()));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the menu's Index with OK (IndexOkno "Index") in the table view (Rôzne -> Riadok) on the column P_DAN: the fee window
        // opens again in P_DAN order and the old one is gone (F_Index ends it, as _Filter does), so one Návrat returns to the
        // register, and the order ends with it
        [Fact]
        public void Index_z_menu_zavrie_stare_okno()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                string cOrder = G.SQL_BYORDER;
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // Inserted as 20 then 10, so ordering by P_DAN reverses them: I2 first.
                VlozSpravPopl(cTab, "T010-I1", VS, 20);
                VlozSpravPopl(cTab, "T010-I2", VS, 10);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    SModalom(d => { if (d is IndexOkno) d.PressButton("btnIndex"); },
                        () => { b.ChooseMenuItem("Rôzne_Riadok"); StlpecPrehladu(b, "P_DAN"); b.ChooseMenuItem("_Index"); });
                    // Exactly one fee window: the old one was ended when the new one opened.
                    var n = Assert.Single(DapSession.Run(() => Window.OpenWindows.OfType<W_SpravPopl8>().ToList()));
                    Assert.NotSame(b, n);
                    Assert.Contains("Index:P_DAN", n.Caption);
                    Assert.Equal(new[] { "T010-I2", "T010-I1" }, DapSession.Run(() =>
                    {
                        object o = __Usual.ToObject(n.Server);
                        RT.Send(o, "GoTop");
                        string c1 = RT.AsString(RT.IVarGet(o, "tmst")).Trim();
                        RT.Send(o, "Skip");
                        return new[] { c1, RT.AsString(RT.IVarGet(o, "tmst")).Trim() };
                    }));
                    DapSession.Run(() => n.ChooseMenuItem("_Návrat"));
                    Assert.Empty(DapSession.Run(() => Window.OpenWindows.OfType<W_SpravPopl8>().ToList()));
                    var c = Prehlad<W_SpravPopl8>(VS);      // the order ended with Návrat: the button opens it in its own
                    Assert.DoesNotContain("Index:", c.Caption);
                    DapSession.Run(() => c.ChooseMenuItem("_Návrat"));
                }
                finally
                {
                    // The order is saved and restored, so a test that fails doesn't leave later
                    // windows sorted.
                    G.SQL_BYORDER = cOrder;
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // the menu's Suma (UPDMENU 13441 -> _Suma -> 008's _Suma(oOkno)) of the fee windows without their own: in the form
        // view of the terraces a click into P_DAN, the sum of the window's rows (SumaDlg); a click into a text field,
        // "Nenumerické pole"
        [Fact]
        public void Suma_z_menu_terasy()
        {
            AkoPoplatok("terasy", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // 507 + 36 = 543, the sum of the window's two rows.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,p_dan) values ('T010-S1'," + VS
                    + ",1,'Horváth Peter','37','.F.',507),('T010-S2'," + VS + ",2,'Horváth Peter','37','.F.',36)");
                try
                {
                    var b = Prehlad<W_Terasy>(VS);
                    string cSuma = null;
                    SModalom(d => { if (d is SumaDlg) cSuma = d.GetControl("Suma").TextValue; },
                        () => { b.ViewForm(); Klikni(b, "P_DAN"); b.ChooseMenuItem("_Suma"); });
                    // The sum may be shown with a decimal comma.
                    Assert.Equal(543.0, double.Parse(cSuma.Trim().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture));
                    var boxy = DapSession.BoxesOf(() => { Klikni(b, "PRIEZVISKO"); b.ChooseMenuItem("_Suma"); });
                    Assert.Contains(boxy, x => x.Contains("Nenumerické pole"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the same Suma in the table view (Rôzne -> Riadok) of public space: a click on the P_DAN cell of the other row (the
        // grid makes it current, then its CellClick) moves the server there and the column stays, so Suma sums P_DAN over
        // the two rows (75.00, not RODCIS), from either row; a click on the other row's PRIEZVISKO, "Nenumerické pole"
        [Fact]
        public void Suma_z_menu_v_riadkoch_po_kliku_na_iny_riadok()
        {
            AkoPoplatok("verej", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // 60 + 15 = 75 over the two rows.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,p_dan) values ('T010-R1'," + VS
                    + ",1,'Horváth Peter','33','.F.',60),('T010-R2'," + VS + ",2,'Horváth Peter','33','.F.',15)");
                try
                {
                    var b = Prehlad<W_Verej>(VS);
                    Func<string> tmst = () => RT.AsString(RT.IVarGet(__Usual.ToObject(b.Server), "tmst")).Trim();
                    Action<string> klikni = cStlpec =>
                    {
                        var g = (System.Windows.Forms.DataGridView)b.Browser.Native;
                        // With two rows, 1 - current index is always the other row.
                        int r = 1 - g.CurrentCell.RowIndex, k = g.Columns.Cast<System.Windows.Forms.DataGridViewColumn>()
                            .First(c => string.Equals(c.Name, cStlpec, StringComparison.OrdinalIgnoreCase)).Index;
                        string cPred = tmst();
                        g.Focus();
                        // Setting CurrentCell alone doesn't raise CellClick, so the protected
                        // OnCellClick is invoked through reflection, as a real click would.
                        g.CurrentCell = g.Rows[r].Cells[k];
                        typeof(System.Windows.Forms.DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(g, new object[] { new System.Windows.Forms.DataGridViewCellEventArgs(k, r) });
                        // The server must have moved to the clicked row.
                        Assert.NotEqual(cPred, tmst());
                    };
                    DapSession.Run(() => b.ChooseMenuItem("Rôzne_Riadok"));
                    // Twice, so Suma is taken once from each row.
                    for (int i = 0; i < 2; i++)
                    {
                        string cSuma = null;
                        SModalom(d => { if (d is SumaDlg) cSuma = d.GetControl("Suma").TextValue; }, () => { klikni("P_DAN"); b.ChooseMenuItem("_Suma"); });
                        Assert.Equal(75.0, double.Parse(cSuma.Trim().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture));
                    }
                    var boxy = DapSession.BoxesOf(() => { klikni("PRIEZVISKO"); b.ChooseMenuItem("_Suma"); });
                    Assert.Contains(boxy, x => x.Contains("Nenumerické pole"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // the edit window's Návrat (UHRMENU 14183 -> the window's own Opustiť) after a change asks "Chceš skutočne návrat bez
        // zápisu ?": answered no, the window stays; yes, it closes and what was typed is not saved
        [Fact]
        public void Navrat_z_opravy_sa_pyta()
        {
            AkoPoplatok("priestupky", cTab =>
            {
                // The auto-reply is saved and restored, since it answers every later box.
                string cOdpoved = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Priestupky>(VS);
                try
                {
                    Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "no");
                    var boxy = DapSession.BoxesOf(() => { Pis(w, "zariadenie", "Hotel Dunaj"); w.ChooseMenuItem("Opustiť"); });
                    Assert.Contains(boxy, x => x.Contains("Chceš skutočne návrat bez zápisu ?"));
                    Assert.Contains(w, DapSession.Run(() => Window.OpenWindows.ToList()));
                    Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "yes");
                    DapSession.Run(() => w.ChooseMenuItem("Opustiť"));
                    Assert.DoesNotContain(w, DapSession.Run(() => Window.OpenWindows.ToList()));
                    // Nothing typed before "yes" was saved.
                    Assert.Equal(0, Pocet(cTab, "rodcis=" + VS + " and zariadenie='Hotel Dunaj'"));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("DAP_AUTOREPLY", cOdpoved);
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // "Vytvor splátku" of the browse (W_Verej, Odtah, ContractDataWindow: btnVytvorSplatku1), as the fee's demo user
        // presses it: the row's tax as the taxpayer's instalment of that row (pov_rodcis), due on the row's date; the
        // instalment of the taxpayer's other row stays
        [Theory]
        [InlineData("verej", "33", typeof(W_Verej), "splatnost")]
        [InlineData("odtah", "42", typeof(Odtah), "aktdo")]
        [InlineData("zmluvy", "40", typeof(ContractDataWindow), "aktod")]
        public void Vytvor_splatku_z_prehladu(string cUser, string cKS, Type tOkno, string cDatum)
        {
            AkoPoplatok(cUser, cTab =>
            {
                string cPodm = "a_rok='" + G.G_ROK + "' and rodcis=" + VS + " and ks='" + cKS + "'";
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("delete from splatky where " + cPodm);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,p_dan," + cDatum + ") values ('T010-SPL'," + VS
                    + ",1,'Horváth Peter','" + cKS + "','.F.',60,'15.06.2026')");
                // An instalment on the taxpayer's other row, pov_rodcis 2, which the button must
                // leave alone.
                Prikaz("insert into splatky (tmst,rodcis,pov_rodcis,ks,a_rok,suma,spl1) values ('T010-SPL-2'," + VS + ",2,'" + cKS + "','"
                    + G.G_ROK + "',224,224)");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    DapSession.Run(() => b.PressButton("btnVytvorSplatku1"));
                    // The instalment takes the row's tax of 60 and is due on the row's date.
                    Assert.Equal(1, Pocet("splatky", cPodm + " and pov_rodcis=1 and suma=60 and spl1=60 and datspl1='15.06.2026'"));
                    Assert.Equal(1, Pocet("splatky", cPodm + " and pov_rodcis=2 and suma=224"));
                }
                finally
                {
                    Prikaz("delete from splatky where " + cPodm);
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // the fee's own instalment in the register's check: verej's new fee on VS 2 (30 days of 6 m2: 90.00), "Vytvor
        // splátku", Návrat, then 15.00 paid to KS 33 of kind 6 as a bank import writes it: at the login and on the return
        // to VS 2 the form shows the fee 90.00 and 75, its instalment 90.00 and 75.00, Uhradené 15.00, SALDO 75.00, and
        // no box (the fee counted once: the instalments of the taxes' accesses only join the sums, as SumaPoplatok's don't)
        [Fact]
        public void Splatka_poplatku_a_uhrada_bez_hlasenia()
        {
            try
            {
                AkoPoplatok("verej", cTab =>
                {
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                    var w = TlacidloPoplatku<W_Verej>(VS);
                    DapSession.Run(() =>
                    {
                        Pis(w, "DATUMOD", "01.03.2026");
                        Pis(w, "DATUMDO", "30.03.2026");
                        Pis(w, "VYMERA", "6");
                        w.ChooseMenuItem("OK");
                        // The browse, not the edit window, whose caption contains "oprava".
                        var b = Window.OpenWindows.OfType<W_Verej>().First(x => !x.Caption.Contains("oprava"));
                        b.PressButton("btnVytvorSplatku1");
                        b.ChooseMenuItem("_Návrat");
                    });
                    Assert.Equal(1, Pocet("splatky", "rodcis=" + VS + " and ks='33' and suma=90"));
                });
                // A payment of 15 against the fee of 90 leaves 75.
                Prikaz("insert into uhrady2026 (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,datprev,a_rok) values ('T010-UHR33'," + VS
                    + ",1,'33','6',15,'10.03.2026','10.03.2026','2026')");
                var boxy = DapSession.BoxesOf(() => DapSession.AkoPouzivatel("verej", () =>
                {
                    // Moving to another taxpayer and back shows the return to VS.
                    foreach (int vs in new[] { 3, VS })
                        DapSession.NaPoplatnika(vs);
                    var r = G.oEvidOknoBr;
                    // 90 - 15 = 75, for both the fee and its instalment.
                    Assert.Equal(new[] { 90.0, 75, 90, 75, 90, 15, 75 }, new[] { "single_dan", "single_danzvysok", "single_spl1", "single_spl1zvysok",
                        "single_predpis", "single_uhrady", "single_saldo" }.Select(c => Cislo(r.GetControl(c).Value)));
                }));
                Assert.DoesNotContain(boxy, b => b.Contains("nerovná"));
            }
            finally
            {
                Prikaz("delete from uhrady2026 where tmst='T010-UHR33'");
                Prikaz("delete from splatky where rodcis=" + VS + " and ks='33'");
                AkoPoplatok("verej", cTab => Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS));
            }
        }

        // an overpaid fee in the register's check: verej's new fee on VS 2 (predajný stánok, 30 days of 6 m2: 90.00), 15.00
        // and 10.00 paid to KS 33 of kind 6 as a bank import writes them, then Oprava to Vymera 0 (overpaid by 25.00) and
        // Návrat: no box, neither then nor at the login and the return to VS 2, whose form shows the fee 0.00 and -25,
        // Uhradené 25.00, SALDO -25.00 (the overpayment counted once: the payments hold it, the check's preplatok is only
        // the one the fee took over from the arrears)
        [Fact]
        public void Preplateny_poplatok_bez_hlasenia()
        {
            try
            {
                var boxy = DapSession.BoxesOf(() => AkoPoplatok("verej", cTab =>
                {
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                    var w = TlacidloPoplatku<W_Verej>(VS);
                    DapSession.Run(() =>
                    {
                        Vyber(w, "popis", "predajný stánok");
                        Pis(w, "DATUMOD", "01.05.2026");
                        Pis(w, "DATUMDO", "30.05.2026");
                        Pis(w, "VYMERA", "6");
                        Assert.Equal(90.0, Hodnota(w, "P_DAN"));
                        w.ChooseMenuItem("OK");
                    });
                    Prikaz("insert into uhrady2026 (tmst,rodcis,rodcis1,kspopl,druh,suma,datuhr,datprev,a_rok) values ('T010-PRE1'," + VS
                        + ",1,'33','6',15,'10.05.2026','10.05.2026','2026'),('T010-PRE2'," + VS + ",1,'33','6',10,'12.05.2026','12.05.2026','2026')");
                    var b = DapSession.Run(() => Window.OpenWindows.OfType<W_Verej>().First(x => !x.Caption.Contains("oprava")));
                    var o = Oprava(b);
                    DapSession.Run(() =>
                    {
                        Pis(o, "VYMERA", "0");
                        o.ChooseMenuItem("OK");
                        b.ChooseMenuItem("_Návrat");
                    });
                    // With Vymera 0 the fee is 0, so 0 - 25 = -25.
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and p_dan=0 and uhrp_dan=25 and zvysp_dan=-25"));
                }));
                boxy.AddRange(DapSession.BoxesOf(() => DapSession.AkoPouzivatel("verej", () =>
                {
                    foreach (int vs in new[] { 3, VS })
                        DapSession.NaPoplatnika(vs);
                    var r = G.oEvidOknoBr;
                    Assert.Equal(new[] { 0.0, -25, 25, -25 }, new[] { "single_dan", "single_danzvysok", "single_uhrady", "single_saldo" }
                        .Select(c => Cislo(r.GetControl(c).Value)));
                })));
                Assert.DoesNotContain(boxy, x => x.Contains("nerovná"));
            }
            finally
            {
                Prikaz("delete from uhrady2026 where tmst like 'T010-PRE%'");
                AkoPoplatok("verej", cTab => Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS));
            }
        }
    }
}
