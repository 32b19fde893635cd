// Tests of parts 009/010: change of owner, entry-permit termination, W_Verej1 instalments,
// print and the column tools (fill, sum, search) of a fee window, each reached as the register's fee button
// reaches the fee window (helpers in PoplatkyTests.cs).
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
        const int VS2 = 3;          // the demo taxpayer a fee row moves to

        /// <summary>
        /// One fee row with KS '08', SADZBA 5, POCET 2 and the tax nDan under the given VS.
        /// </summary>
        static void VlozSpravPopl(string cTab, string cTmst, int nVS, int nDan)
        {
            Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav,combopopis,sadzba,pocet,p_dan) values ('"
                + cTmst + "'," + nVS + ",1,'Horváth Peter','08','.F.','Výpis z registra',5,2," + nDan + ")");
        }

        /// <summary>
        /// The hook is set for the duration of the action only and cleared in finally. A failing
        /// action therefore cannot leave it for the dialogs of the next test.
        /// </summary>
        static void SModalom(Action<Window> hook, Action a)
        {
            DapSession.Run(() =>
            {
                Window.OnShowModal = hook;
                try { a(); }
                finally { Window.OnShowModal = null; }
            });
        }

        // change of owner (Užívateľ 7 -> PoplZmenaVlastnika: 010's shared one, W_Verej's own): the row moves to the
        // taxpayer typed in 008's Dialog
        [Theory]
        [InlineData("SPRAVPOPL8", "08")]
        [InlineData("VEREJ", "33")]
        public void Zmena_vlastnika_riadku_poplatku(string cFormat, string cKS)
        {
            AkoPoplatok(cFormat.ToLowerInvariant(), cTab =>
            {
                // The global taxpayer is saved and restored in finally, so the owner change leaves
                // it as it was.
                int nRodcis = G.G_RODCIS;
                Prikaz("delete from " + cTab + " where abs(rodcis) in (" + VS + "," + VS2 + ")");
                Prikaz("insert into " + cTab + " (tmst,rodcis,rodcis1,priezvisko,ks,prav) values ('T010-ZV'," + VS + ",1,'Horváth Peter','" + cKS + "','.F.')");
                try
                {
                    var b = Prehlad<DataWindow>(VS);
                    // The dialog is matched on the exact type name, so windows of other types
                    // named otherwise are not answered.
                    SModalom(d => { if (d.GetType().Name == "Dialog") { d.GetControl("ReadingEdit").TextValue = VS2.ToString(); d.PressButton("OnOkClicked"); } },
                        () => b.ChooseMenuItem("Užívateľ__7"));
                    Assert.Equal(1, Pocet(cTab, "tmst='T010-ZV' and rodcis=" + VS2));
                    // No row may remain under the old VS.
                    Assert.Equal(0, Pocet(cTab, "rodcis=" + VS));
                }
                finally
                {
                    G.G_RODCIS = nRodcis;
                    Prikaz("delete from " + cTab + " where abs(rodcis) in (" + VS + "," + VS2 + ")");
                }
            });
        }

        // column tools in the form view of a fee window, on the field clicked into: fill (VyplnOkno: the column set to an
        // expression for the selection), sum (SumaDlg shows the total of the selection) and sort (IndexOkno offers the field)
        [Fact]
        public void Stlpec_vyplnit_a_sucet()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-S1", VS, 10);
                VlozSpravPopl(cTab, "T010-S2", VS, 20);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    string cSuma = null;
                    SModalom(d => { if (d is SumaDlg) cSuma = d.GetControl("Suma").TextValue; },
                        () => { b.ViewForm(); Klikni(b, "P_DAN"); b.ChooseMenuItem("_Suma"); });
                    Assert.NotNull(cSuma);
                    Assert.Equal(30.0, double.Parse(cSuma.Trim().Replace(",", "."), System.Globalization.CultureInfo.InvariantCulture));
                    string cTried = null;
                    // The sort dialog is closed without choosing. Only the field it offers is
                    // read.
                    SModalom(d => { if (d is IndexOkno) { cTried = d.GetControl("theSingleLineEdit1").TextValue; ((DialogWindow)d).EndDialog(); } },
                        () => { Klikni(b, "P_DAN"); b.ChooseMenuItem("_Index"); });
                    // If IndexOkno never opened, cTried stays null and the comparison fails.
                    Assert.Equal("P_DAN", cTried?.Trim().ToUpperInvariant());
                    SModalom(d => { if (d is VyplnOkno) { d.GetControl("vyraz").TextValue = "7"; d.PressButton("btnVypln"); } },
                        () => { Klikni(b, "SADZBA"); b.ChooseMenuItem("Rôzne_Vyplň"); });
                    Assert.Equal(2, Pocet(cTab, "rodcis=" + VS + " and sadzba=7"));
                }
                finally { Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS); }
            });
        }

        // print from a fee window (_Tlač -> the print library TalmelorOkno with the fee's templates -> Tlač)
        [Fact]
        public void Tlac_z_okna_poplatku()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-TL", VS, 10);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    DapSession.Run(() =>
                    {
                        // Windows open before printing are taken as a snapshot. The library window
                        // is then found among the new ones; Single fails if none or several
                        // opened.
                        var pred = Window.OpenWindows.ToList();
                        b.ChooseMenuItem("_Tlač");
                        var nove = Window.OpenWindows.Where(w => !pred.Contains(w)).ToList();
                        var kniznica = nove.OfType<TalmelorOkno>().Single();
                        // the library of "[Správne poplatky]": the demo's receipt, filled from the fee row and printed
                        DapSession.KlikniRiadok((DataWindow)__Usual.ToObject(RT.IVarGet(kniznica, "oSFSub_Form3")), "druhdokl", "SPRPOPL");
                        kniznica.PressButton("btntlac");
                        // The print output is read in code page 1250 so that the accented text
                        // compares.
                        string cSubor = System.IO.Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "c", "talmelor", "_talmelor.txt");
                        string cText = System.IO.File.ReadAllText(cSubor, System.Text.Encoding.GetEncoding(1250));
                        Assert.Contains("POTVRDENIE O ZAPLATENÍ SPRÁVNEHO POPLATKU", cText);
                        Assert.Contains("Úkon:              Výpis z registra", cText);
                        // Every window printing opened is closed, so later tests do not see it.
                        foreach (var w in Window.OpenWindows.Where(w => !pred.Contains(w)).ToList()) w.EndWindow();
                    });
                }
                finally
                {
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // entry permit termination (chkZanik -> DialogOdDo "VjazdZanik", its dates typed -> ZanikDokladu): the end moves to
        // the termination date, the old end is kept; a date after the permit's end is refused; cancelling
        // (ZrusZanikDokladu) puts the old end back
        [Fact]
        public void Vjazd_zanik_a_zrusenie_zaniku()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                // The window's dates are saved and put back in finally.
                __Date dOd = G.G_DATUMOD, dDo = G.G_DATUMDO;
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    // The dialog lambda captures cZanik. Changing it below changes the date the
                    // next DialogOdDo gets.
                    string cOznam = "15.06.2026", cZanik = "30.06.2026";
                    Action<Window> dialog = d =>
                    {
                        if (d is DialogOdDo)
                        {   // the digits typed at a click behind the empty date's mask
                            d.GetControl("datumod").TypeText(cOznam.Replace(".", ""), 10);
                            d.GetControl("datumdo").TypeText(cZanik.Replace(".", ""), 10);
                            d.PressButton("btnOK");
                        }
                    };
                    SModalom(dialog, () =>
                    {
                        Pis(w, "datumOd", "01.03.2026");
                        Pis(w, "datumDo", "31.12.2026");
                        var chk = w.GetControl("chkZanik");
                        // The first press terminates the permit: the end becomes the termination
                        // date and the old end is kept.
                        w.PressButton("chkZanik");
                        Assert.True((bool)chk.Value);
                        Assert.Equal("30.06.2026", RT.DToC((__Date)w.GetControl("datumDo").Value));
                        Assert.Equal("31.12.2026", RT.DToC((__Date)w.GetControl("datumDoPredZanikom").Value));
                        // The second press cancels the termination and restores the old end.
                        w.PressButton("chkZanik");
                        Assert.Equal("31.12.2026", RT.DToC((__Date)w.GetControl("datumDo").Value));
                        cZanik = "31.01.2027";                  // after the permit's end: refused
                        w.PressButton("chkZanik");
                        // A termination date after the permit's end is refused: the box stays
                        // unticked and the end unchanged.
                        Assert.False((bool)chk.Value);
                        Assert.Equal("31.12.2026", RT.DToC((__Date)w.GetControl("datumDo").Value));
                    });
                }
                finally
                {
                    G.G_DATUMOD = dOd;
                    G.G_DATUMDO = dDo;
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // the termination's cancelling answered No ("Chceš zrušiť zánik povolenia ?"): the permit stays terminated, its end
        // and the old end as they were
        [Fact]
        public void Vjazd_zrusenie_zaniku_odmietnute()
        {
            AkoPoplatok("vjazd", cTab =>
            {
                __Date dOd = G.G_DATUMOD, dDo = G.G_DATUMDO;
                // The auto-reply setting is saved and restored in finally. Set to "no" before the
                // second press, it answers the cancel confirmation with No.
                string cOdpoved = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                try
                {
                    var w = TlacidloPoplatku<EntryWindow>(VS);
                    SModalom(d =>
                    {
                        if (d is DialogOdDo)
                        {
                            d.GetControl("datumod").TypeText("15062026", 10);
                            d.GetControl("datumdo").TypeText("30062026", 10);
                            d.PressButton("btnOK");
                        }
                    }, () =>
                    {
                        Pis(w, "datumOd", "01.03.2026");
                        Pis(w, "datumDo", "31.12.2026");
                        w.PressButton("chkZanik");
                        Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "no");
                        w.PressButton("chkZanik");
                        Assert.True((bool)w.GetControl("chkZanik").Value);
                        Assert.Equal("30.06.2026", RT.DToC((__Date)w.GetControl("datumDo").Value));
                        Assert.Equal("31.12.2026", RT.DToC((__Date)w.GetControl("datumDoPredZanikom").Value));
                    });
                }
                finally
                {
                    Environment.SetEnvironmentVariable("DAP_AUTOREPLY", cOdpoved);
                    G.G_DATUMOD = dOd;
                    G.G_DATUMDO = dDo;
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }

        // W_Verej1 (parking): the place from the list (KOEF of KS 38), the decision, the period typed gives the days, width
        // x length the area, the tax typed; its instalments (btnVytvorSplatkuVerej1): a start in the second quarter splits
        // the tax into two thirds and the rest due 15.10., the taxpayer's instalments of another fee stay as they are; saved
        [Fact]
        public void Verej1_zapis_a_splatky_podla_zaciatku()
        {
            AkoPoplatok("parkovanie", cTab =>
            {
                // KS 38 holds this fee's instalments, KS 02 another fee's. The latter is read
                // before and compared after to show it was not touched.
                string cSplatky = "rodcis=" + VS + " and ks='38'", cDzN = "rodcis=" + VS + " and ks='02'";
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                Prikaz("delete from splatky where " + cSplatky);
                decimal nDzN = (decimal)Cislo(Hodnota("splatky", "spl1", cDzN));
                try
                {
                    var w = TlacidloPoplatku<W_Verej1>(VS);
                    DapSession.Run(() =>
                    {
                        Vyber(w, "umiestnenie", "Radničná");
                        Pis(w, "R_Z", "PA");
                        Pis(w, "R_Z1", "2025");
                        Pis(w, "R_Z2", "7");
                        Pis(w, "DATUMOD", "15.05.2026");
                        Pis(w, "DATUMDO", "31.12.2026");
                        Pis(w, "sirka", "2.5");
                        Pis(w, "dlzka", "5");
                        Pis(w, "P_DAN", "90");
                        // Both the first and the last day of the period count, giving 231 days.
                        // The area is 2.5 × 5 = 12.5.
                        Assert.Equal(231.0, Cislo(w.GetControl("DNI").Value));
                        Assert.Equal(12.5, Cislo(w.GetControl("VYMERA").Value));
                        w.PressButton("btnVytvorSplatkuVerej1");
                        w.ChooseMenuItem("OK");
                    });
                    Assert.Equal(1, Pocet(cTab, "rodcis=" + VS + " and dni=231 and vymera=12.5 and p_dan=90 and r_z2=7 and datumdo='31.12.2026'"
                        + " and umiestnenie='Radničná'"));
                    Assert.Equal("2", Text("splatky", "pocet", cSplatky));
                    // The tax of 90 splits into two thirds, 60, and the rest, 30.
                    Assert.Equal(60m, (decimal)Cislo(Hodnota("splatky", "spl1", cSplatky)));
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

        // the browse's current column is the one named cMeno (as a click into its cell makes it)
        static void StlpecPrehladu(DataWindow b, string cMeno)
        {
            // The columns are walked by moving the grid's current cell along row 0 until the
            // browse reports cMeno as its current column. The browse needs at least one row; the
            // names compare trimmed and case-insensitively.
            object oBrowser = __Usual.ToObject(RT.IVarGet(b, "Browser"));
            var g = (System.Windows.Forms.DataGridView)((Control)oBrowser).Native;
            for (int i = 0; i < g.ColumnCount; i++)
            {
                g.CurrentCell = g.Rows[0].Cells[i];
                if (string.Equals(RT.AsString(RT.IVarGet(RT.IVarGet(oBrowser, "CurrentColumn"), "Name")).Trim(), cMeno, StringComparison.OrdinalIgnoreCase))
                    return;
            }
            Assert.Fail("no column " + cMeno);
        }

        // search in a fee window (_Hľadaj -> HladajOkno on the current column): the cursor goes to the first row with the value
        [Fact]
        public void Hladaj_v_okne_poplatku()
        {
            AkoPoplatok("spravpopl8", cTab =>
            {
                Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                VlozSpravPopl(cTab, "T010-H1", VS, 10);
                VlozSpravPopl(cTab, "T010-H2", VS, 25);
                try
                {
                    var b = Prehlad<W_SpravPopl8>(VS);
                    // This flag shows that the search dialog opened at all, apart from where the
                    // cursor ends.
                    bool lOkno = false;
                    SModalom(d =>
                    {
                        if (d is HladajOkno)
                        {
                            lOkno = true;
                            ((ComboBox)d.GetControl("theComboBox1")).TextValue = "=";
                            d.GetControl("theSingleLineEdit1").TextValue = "25";
                            d.PressButton("btnHladaj");
                        }
                    }, () =>
                    {
                        b.ViewTable();
                        StlpecPrehladu(b, "P_DAN");
                        b.ChooseMenuItem("_Hľadaj");
                        Assert.True(lOkno);
                        // The cursor moves from the first row to T010-H2, the only row with 25.
                        Assert.Equal("T010-H2", RT.AsString(RT.IVarGet(__Usual.ToObject(b.Server), "tmst")).Trim());
                    });
                }
                finally
                {
                    Prikaz("delete from " + cTab + " where abs(rodcis)=" + VS);
                }
            });
        }
    }
}
