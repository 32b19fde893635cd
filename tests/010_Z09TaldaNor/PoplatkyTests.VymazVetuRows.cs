// Tests of part 010: the browse menu's Vymaž vetu of the fee windows that had no method for it, and the
// parking cards' batch recalculation from the menu, as the fee's demo user's register button opens the browse (helpers
// in PoplatkyTests.cs).
using System;
using System.Linq;
using Xunit;
using VO;
using Tests.Common;
using G = Global.Functions;

namespace Tests.Z09TaldaNor
{
    public partial class PoplatkyJobs
    {
        // Rôzne -> Vymaž vetu (answered yes): the row under the cursor is deleted, the other stays, the browse stays open
        [Theory]
        [InlineData("ODTAH", "42", typeof(Odtah))]
        [InlineData("TERASY", "37", typeof(W_Terasy))]
        [InlineData("PARKOVANIE", "38", typeof(W_Verej1))]
        [InlineData("PRIESTUPKY", "45", typeof(W_Priestupky))]
        public void Vymaz_vetu_z_menu(string cFormat, string cKS, Type tOkno)
        {
            // The format is lowercased because the demo user of each fee is named by it in
            // lowercase, as in "odtah" or "terasy".
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                // Any leftover rows of the taxpayer are removed first, so the two rows inserted
                // below are the only ones and the counts that follow are exact.
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // Two rows of the same taxpayer with distinct tmst values. Deleting one must leave
                // the other, so an action that removed the whole selection would fail the count
                // below.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav) values ('T010-V1'," + VS + ",1,'Horváth Peter','" + cKS
                    + "','.F.'),('T010-V2'," + VS + ",2,'Horváth Peter','" + cKS + "','.F.')");
                try
                {
                    var b = Prehlad(VS, tOkno);
                    // The tmst of the row under the cursor is read before the delete, because
                    // afterwards the server stands on another row.
                    string cTmst = DapSession.Run(() => ((string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(b.Server), "TMST")).Trim());
                    DapSession.Run(() => b.ChooseMenuItem("Rôzne_Vymaž_vetu"));
                    // Only the row that was under the cursor is gone.
                    Assert.Equal(0, Pocet(cTab, "tmst='" + cTmst + "'"));
                    // Exactly one of the two rows remains.
                    Assert.Equal(1, Pocet(cTab, "abs(rodcis)=" + VS));
                    Assert.Contains(b, DapSession.Run(() => Window.OpenWindows.ToList()));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // a taxpayer's two rows: Oprava, Dopredu to the second, Späť back to the first, its fee changed (typed, or the
        // offence's rate) and OK leave the browse on the first (the select's order keeps each row's place, though
        // PostgreSQL returns the updated row last)
        [Theory]
        [InlineData("TERASY", "37", typeof(W_Terasy), true, "P_DAN")]
        [InlineData("PARKOVANIE", "38", typeof(W_Verej1), true, "P_DAN")]
        [InlineData("PRIESTUPKY", "45", typeof(W_Priestupky), false, "SADZBA")]
        public void Oprava_OK_ostane_na_riadku(string cFormat, string cKS, Type tOkno, bool lRozhodnutie, string cPole)
        {
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                // the decision's year and number, which OK of the public-space windows checks
                string Riadok(int n, int nDan) => "('T010-R" + n + "'," + VS + "," + n + ",'Horváth Peter','" + cKS + "','.F.'," + nDan + (lRozhodnutie ? ",'2024'," + n : "") + ")";
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // Fees of 100 on row 1 and 50 on row 2. The decision columns are inserted only for
                // the windows whose OK checks them.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,p_dan" + (lRozhodnutie ? ",r_z1,r_z2" : "") + ") values " + Riadok(1, 100) + "," + Riadok(2, 50));
                try
                {
                    var b = Prehlad(VS, tOkno);
                    var o = Oprava(b);
                    DapSession.Run(() =>
                    {
                        // Going forward and back again leaves the edit on row 1, so OK must save
                        // row 1 and not the row last visited.
                        o.ChooseMenuItem("_Dopredu");
                        o.ChooseMenuItem("_Späť");
                        // For offences the rate is typed, and with no relief on the row the tax
                        // follows it, so p_dan is 150 in either case.
                        Pis(o, cPole, "150");
                        o.ChooseMenuItem("OK");
                    });
                    // Row 1 was changed to 150 and row 2 keeps its 50.
                    Assert.Equal(new[] { 150.0, 50 }, new[] { 1, 2 }.Select(n => Cislo(Hodnota(cTab, "p_dan", "tmst='T010-R" + n + "'"))));
                    DapSession.Run(() =>
                    {
                        // The caption shows the browse on the first of the two rows.
                        Assert.Contains("Veta:1/2", b.Caption);
                        Assert.Equal("T010-R1", ((string)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(b.Server), "TMST")).Trim());
                    });
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // a decision of the working year (r_z1 2026): OK saves it, no "Nesprávny rok"
        [Theory]
        [InlineData("TERASY", "37", typeof(W_Terasy))]
        [InlineData("PARKOVANIE", "38", typeof(W_Verej1))]
        public void Rozhodnutie_roku_zapis(string cFormat, string cKS, Type tOkno)
        {
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                // r_z1 is the working year G_ROK, which OK accepts.
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,p_dan,r_z1,r_z2) values ('T010-R1'," + VS + ",1,'Horváth Peter','"
                    + cKS + "','.F.',100,'" + G.G_ROK + "',1)");
                try
                {
                    var o = Oprava(Prehlad(VS, tOkno));
                    // The message boxes shown while typing and pressing OK are collected, so their
                    // absence can be asserted.
                    var boxy = DapSession.BoxesOf(() => DapSession.Run(() => { Pis(o, "P_DAN", "150"); o.ChooseMenuItem("OK"); }));
                    Assert.DoesNotContain(boxy, x => x.Contains("Nesprávny rok"));
                    Assert.Equal(150.0, Cislo(Hodnota(cTab, "p_dan", "tmst='T010-R1'")));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // offences: the due date typed as digits into the empty date, clicked into wherever, fills its mask from the
        // start; a date that does not exist is left as the empty date (the edit shows it so) and saved blank
        [Theory]
        [InlineData("15012026", "15.01.2026")]
        [InlineData("30022026", "")]
        public void Priestupok_splatnost_pisana(string cPisane, string cUlozene)
        {
            AkoPoplatok("priestupky", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                var w = TlacidloPoplatku<W_Priestupky>(VS);
                DapSession.Run(() =>
                {
                    w.GetControl("splatnost").TypeText(cPisane, 7);
                    // Spaces and dots of the mask are removed, so an empty date compares as "".
                    // For example 30022026 is 30 February, which does not exist, so "" is
                    // expected.
                    Assert.Equal(cUlozene, w.GetControl("splatnost").CurrentText.Replace(" ", "").Trim('.'));
                    w.ChooseMenuItem("OK");
                });
                // The saved column equals what the edit showed.
                Assert.Equal(cUlozene, Text(cTab, "splatnost", "rodcis=" + VS));
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
            });
        }

        // entry permits: the termination's fields, which had no place on the screen, shown when Zánik is ticked take the
        // next free places; the fields the user sees stay where they are, as in VO
        [Fact]
        public void Vjazd_zanik_ukaze_polia_bez_posunu()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    SModalom(d =>
                    {
                        // Only the period dialog is answered. Any other modal is left to its
                        // default.
                        if (!(d is DialogOdDo)) return;
                        // The dialog's period lies inside the permit's 01.03.–31.12.2026.
                        d.GetControl("datumod").Value = XSharp.RT.Functions.CToD("15.06.2026");
                        d.GetControl("datumdo").Value = XSharp.RT.Functions.CToD("30.06.2026");
                        d.PressButton("btnOK");
                    }, () =>
                    {
                        Pis(w, "datumOd", "01.03.2026");
                        Pis(w, "datumDo", "31.12.2026");
                        var zanik = w.GetControl("datumOznameniaZaniku");
                        // The bounds of every visible sibling are recorded before Zánik is ticked.
                        var pred = zanik.Native.Parent.Controls.Cast<System.Windows.Forms.Control>().Where(c => c.Visible).ToDictionary(c => c, c => c.Bounds);
                        Assert.False(zanik.IsVisible());
                        w.PressButton("chkZanik");
                        Assert.True(zanik.IsVisible());
                        foreach (var kv in pred)
                        {
                            // A field the user already saw keeps its exact bounds.
                            Assert.Equal(kv.Value, kv.Key.Bounds);
                            // The newly shown date takes none of their place. The control's text
                            // names the one it overlaps.
                            Assert.False(zanik.Native.Bounds.IntersectsWith(kv.Value), kv.Key.Text);
                        }
                    });
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // parking cards: Užívateľ 1 (Celkový prepočet, all rows) computes the card's tax anew (rate less the relief in
        // percent) and saves it, the card's empty dates blank
        [Fact]
        public void Parkovacia_karta_celkovy_prepocet_z_menu()
        {
            // These globals are process-wide, so they are saved here and restored after the test.
            bool lPrepocet = G.PAR_CPREPOCET, lPrivileg = G.G_PRIVILEG;
            G.PAR_CPREPOCET = true;
            G.G_PRIVILEG = true;        // no list of the differences, only "Bez závad"
            AkoPoplatok("parkkarty", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,combopopis,sadzba,poplatok,ulavaperc,p_dan,datplatod,datplatdo) values "
                    + "('T010-PK'," + VS + ",1,'Horváth Peter','36','.F.','Parkovacia karta rezidenta',30,30,50,1,'01.01.2026','31.12.2026')");
                try
                {
                    var b = Prehlad<W_ParkKarty>(VS);
                    DapSession.Run(() =>
                    {
                        // The recalculation dialog is answered with all rows and OK. The handler
                        // is cleared in finally so later modals are not answered by it.
                        Window.OnShowModal = d => { if (d is DialogPrepocet) { d.PressButton("RadioVsetky"); d.PressButton("btnOK"); } };
                        try { b.ChooseMenuItem("Užívateľ__1"); }
                        finally { Window.OnShowModal = null; }
                    });
                    // 15 is the rate 30 less the 50 percent relief.
                    Assert.Equal(15.0, Cislo(Hodnota(cTab, "p_dan", "tmst='T010-PK'")));
                    // The empty validity dates are saved blank, not as a default date.
                    Assert.Equal("", Text(cTab, "datum_zac_neplatnosti", "tmst='T010-PK'"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
            G.PAR_CPREPOCET = lPrepocet;
            G.G_PRIVILEG = lPrivileg;
        }
    }
}
