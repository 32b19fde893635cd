// Tests of part 001 (the start): login dialog, the two connections, access rights, start-time checks and schema
// upgrade, the start and logout rows of the journal; then rules and error paths of the same code.
using System;
using System.Linq;
using Xunit;
using XSharp;
using Tests.Common;
using G = Global.Functions;
using F = PropertyTax.Exe.Functions;
using RT = XSharp.RT.Functions;

namespace Tests.DANZNEH
{
    [Collection("DaP")]
    public class StartTests
    {
        static VO.SQLConnection Spojenie(object o)
        {
            return o as VO.SQLConnection ?? (VO.SQLConnection)__Usual.ToObject((__Usual)o);
        }

        // first column of the first row, read on the program's second (read-only) connection
        static object Hodnota(string sql)
        {
            var s = new VO.SQLSelect(sql, Spojenie(G.oSpojenie1));
            s.Execute();
            object v = s.EoF ? null : __Usual.ToObject(s.FIELDGET("hodnota"));
            s.Close();
            return v is __Float f ? (double)f : v;
        }

        static int Pocet(string sql)
        {
            return Convert.ToInt32(Hodnota("select count(*) as hodnota from " + sql));
        }

        static string Rok => G.G_ROK;
        static string Zurnal => "p_zurnal" + G.G_ROK;

        static bool Prikaz(string sql)
        {
            bool ok = (bool)RT.Send(G.oShellOkno, "StmtExec", sql);
            RT.Send(G.oShellOkno, ok ? "Commit" : "Rollback");
            return ok;
        }

        // globals the login touches, put back after a test that logs in again
        static Action Zapamataj()
        {
            string kod = G.SQL_KOD, heslo = G.SQL_HESLO, login = G.SQL_KOD_LOGIN, ccode = G.CCODE, rok = G.G_ROK;
            bool iba = G.G_IbaCitanie;
            return () =>
            {
                G.SQL_KOD = kod; G.SQL_HESLO = heslo; G.SQL_KOD_LOGIN = login; G.CCODE = ccode; G.G_IbaCitanie = iba;
                Utilities.Functions.NastavRok(rok);
            };
        }

        // the whole start as bash scripts/start.sh runs it (XApp.Start; no person at the screen, so the message loop
        // returns at once): the login dialog takes the demo user, the shell and register open, a new start row is written
        [Fact]
        public void XAppStart_LoginDialogThenShellRegisterAndStartRow()
        {
            DapSession.Run(() =>
            {
                string kod = DapSession.Kod;
                int riadkov = Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and skupina='Š'");
                int startov = Convert.ToInt32(Hodnota("select max(saldo) as hodnota from " + Zurnal + " where kod='" + kod + "' and cinnost='Š'") ?? 0);
                object staraEvidencia = G.oEvidOkno;
                G.SQL_KOD_LOGIN = "";
                DapSession.Login(kod, DapSession.Heslo, () => new XApp().Start());
                Assert.Equal(kod, G.SQL_KOD_LOGIN);
                Assert.Equal(kod, G.CCODE);
                Assert.Equal(1, G.G_PocetStartov);
                Assert.StartsWith("Staré Mesto", G.G_VERSION);
                Assert.NotSame(staraEvidencia, G.oEvidOkno);
                Assert.Contains(VO.Window.OpenWindows, w => ReferenceEquals(w, G.oEvidOkno));
                Assert.DoesNotContain(VO.Window.OpenWindows, w => ReferenceEquals(w, staraEvidencia));
                Assert.True(Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and skupina='Š'") > riadkov);
                // the start row counts the user's starts: saldo = the highest so far + 1 (G_MAXSTART)
                Assert.True(G.G_MAXSTART > startov);
                Assert.True(Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and saldo=" + G.G_MAXSTART) >= 1);
            });
        }

        // XApp whose first message loop runs what a person does in it. Without a real loop (no person at the screen) the loop
        // returns at once; with one (slucka) the first loop runs as on the screen, a real message loop and modal dialogs
        // without DAP_AUTOREPLY, the action inside it, and a loop that does not return is ended after 60 s (Zaseknute)
        class XAppSAkciou : XApp
        {
            public object PrvyShell;
            public Action Potom;                            // what the person does in the second start
            public bool Zaseknute;
            readonly Action akcia;
            readonly bool slucka;
            string odpoved;
            Action<VO.Window> hook;
            int behov;

            public XAppSAkciou(Action akcia, bool slucka = false) { this.akcia = akcia; this.slucka = slucka; }

            // no person at the screen again: boxes and dialogs answered as in the other tests
            public void BezOsoby()
            {
                Environment.SetEnvironmentVariable("DAP_AUTOREPLY", odpoved);
                VO.Window.OnShowModal = hook;
            }

            public override __Usual Exec(params __Usual[] args)
            {
                if (behov++ > 0)
                {
                    if (behov == 2) Potom?.Invoke();
                    return base.Exec(args);
                }
                PrvyShell = G.oShellOkno;
                if (!slucka)
                {
                    akcia();
                    return base.Exec(args);
                }
                odpoved = Environment.GetEnvironmentVariable("DAP_AUTOREPLY");
                hook = VO.Window.OnShowModal;
                Environment.SetEnvironmentVariable("DAP_AUTOREPLY", null);
                VO.Window.OnShowModal = null;
                var start = new System.Windows.Forms.Timer { Interval = 200 };
                var poistka = new System.Windows.Forms.Timer { Interval = 60000 };
                start.Tick += (o, e) => { start.Stop(); akcia(); };
                poistka.Tick += (o, e) => { poistka.Stop(); Zaseknute = true; System.Windows.Forms.Application.ExitThread(); };
                start.Start();
                poistka.Start();
                try
                {
                    return base.Exec(args);
                }
                finally
                {
                    start.Dispose();
                    poistka.Dispose();
                    BezOsoby();
                }
            }
        }

        // the end and the restart of XApp's loop: the register's Návrat answered yes ends the program (one start, no
        // login again); with active work blocked by PARAMSAMO blokuj_aktivnu_pracu, ParamOkno's "Povolenie aktívnej
        // práce" (btnZrusCitanie) ends the shell and the program starts again (login, a new shell) without the blocking,
        // once: with the block's row gone meanwhile, the new start's Návrat answered yes ends the program
        [Fact]
        public void XAppStart_NavratEnds_ZrusCitanieStartsAgain()
        {
            bool blokuj = G.G_BLOKUJ_AKTIVNU_PRACU;
            DapSession.Run(() =>
            {
                bool iba = false;
                Assert.True(Prikaz("insert into paramsamo (kod, hodnota, popis, a_rok) values ('blokuj_aktivnu_pracu', 'A', 'p001', '" + Rok + "')"));
                try
                {
                    var koniec = new XAppSAkciou(() => G.oEvidOkno.ChooseMenuItem("_Návrat"));
                    DapSession.Login(DapSession.Kod, DapSession.Heslo, () => koniec.Start());
                    Assert.Equal(1, G.G_PocetStartov);
                    Assert.Equal("", G.SQL_KOD);
                    Assert.DoesNotContain(VO.Window.OpenWindows, w => ReferenceEquals(w, koniec.PrvyShell));

                    // in a real loop: ParamOkno runs its own modal loop, the button is pressed in it and ends the shell
                    XAppSAkciou app = null;
                    object druhyShell = null, druhaEvidencia = null;
                    bool iba2 = true, blok2 = true;
                    app = new XAppSAkciou(() =>
                    {
                        iba = G.G_IbaCitanie;
                        var stlac = new System.Windows.Forms.Timer { Interval = 300 };
                        stlac.Tick += (o, e) =>
                        {
                            var p = VO.Window.OpenWindows.OfType<ParamOkno>().FirstOrDefault(w => w.NativeForm.Visible && w.NativeForm.Modal);
                            if (p == null)
                            {
                                return;
                            }
                            stlac.Stop();
                            Prikaz("delete from paramsamo where kod='blokuj_aktivnu_pracu' and popis='p001'");
                            app.BezOsoby();                             // the new start answers as the other tests
                            p.PressButton("btnZrusCitanie");
                        };
                        stlac.Start();
                        try { G.oEvidOkno.ChooseMenuItem("Rôzne_Parametre"); }
                        finally { stlac.Dispose(); }
                    }, true) { Potom = () =>
                    {
                        druhyShell = G.oShellOkno; druhaEvidencia = G.oEvidOkno;
                        iba2 = G.G_IbaCitanie; blok2 = G.G_BLOKUJ_BLOKUJ_AKTIVNU_PRACU;
                        G.oEvidOkno.ChooseMenuItem("_Návrat");
                    } };
                    DapSession.Login(DapSession.Kod, DapSession.Heslo, () => app.Start());
                    Assert.True(iba);
                    Assert.False(app.Zaseknute, "App.Exec did not return after the shell ended from ParamOkno");
                    Assert.Equal(2, G.G_PocetStartov);
                    Assert.False(iba2);
                    Assert.False(blok2);
                    Assert.NotNull(app.PrvyShell);
                    Assert.NotNull(druhaEvidencia);
                    Assert.NotSame(app.PrvyShell, druhyShell);
                    Assert.Equal("", G.SQL_KOD);
                    Assert.DoesNotContain(VO.Window.OpenWindows, w => ReferenceEquals(w, app.PrvyShell) || ReferenceEquals(w, druhyShell));
                }
                finally
                {
                    Prikaz("delete from paramsamo where kod='blokuj_aktivnu_pracu' and popis='p001'");
                    if (!VO.Window.OpenWindows.Contains(G.oShellOkno))
                        DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start());
                }
            });
        }

        // a runtime error in the loop (a message the shell has not, as the print library's report keywords of modules not
        // here send it: no exported method): the error box shows the error's text and the program ends, no question to quit
        [Fact]
        public void XAppLoop_RuntimeErrorShowsItsTextAndEnds()
        {
            DapSession.Run(() =>
            {
                XAppSAkciou app = null;
                try
                {
                    app = new XAppSAkciou(() =>
                    {
                        app.BezOsoby();
                        // the error goes where WinForms' loop sends an event's error
                        try { RT.Send(G.oShellOkno, "Najom_TalmelorSocDavka"); }
                        catch (Exception e) { System.Windows.Forms.Application.OnThreadException(e); }
                    }, true);
                    int n = DapSession.Boxes.Count;
                    DapSession.Login(DapSession.Kod, DapSession.Heslo, () => app.Start());
                    Assert.False(app.Zaseknute);
                    Assert.Contains("Error | BASE/13 no exported method NAJOM_TALMELORSOCDAVKA in class ShellOkno_external_class (SEND) Najom_TalmelorSocDavka => 1", DapSession.Boxes.Skip(n));
                    Assert.DoesNotContain(DapSession.Boxes.Skip(n), b => b.Contains("ukončiť program"));
                    Assert.DoesNotContain(VO.Window.OpenWindows, w => ReferenceEquals(w, app.PrvyShell));
                }
                finally
                {
                    if (!VO.Window.OpenWindows.Contains(G.oShellOkno))
                        DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new XApp().Start());
                }
            });
        }

        // the login dialog: the demo password lets in, a wrong one is refused (VyberPristup checks it against KODY), and so
        // is a password made from today's date (digit sum of dd.mm.yyyy after "trim"): DaP.ini sets no service password
        // (HlavneHeslo)
        [Fact]
        public void Login_WrongPasswordRefused_DemoPasswordLetsIn()
        {
            DapSession.Run(() =>
            {
                var spat = Zapamataj();
                try
                {
                    G.CCODE = "";
                    DapSession.Login(DapSession.Kod, "zle-heslo", () => new SQL_LOGIN(G.oShellOkno).Show());
                    Assert.Equal("OK", G.CCODE);
                    Assert.Equal("zle-heslo", G.SQL_HESLO);
                    Assert.Equal(DapSession.Kod, G.SQL_KOD_LOGIN);
                    var boxy = DapSession.BoxesOf(() => Assert.False((bool)F.VyberPristup()));
                    Assert.Contains(boxy, b => b.Contains("Chybné heslo"));

                    string datumHeslo = "trim" + RT.DToC(RT.Today()).Where(char.IsDigit).Sum(c => c - '0').ToString("00");
                    DapSession.Login(DapSession.Kod, datumHeslo, () => new SQL_LOGIN(G.oShellOkno).Show());
                    boxy = DapSession.BoxesOf(() => Assert.False((bool)F.VyberPristup()));
                    Assert.Contains(boxy, b => b.Contains("Chybné heslo"));

                    DapSession.Login(DapSession.Kod, DapSession.Heslo, () => new SQL_LOGIN(G.oShellOkno).Show());
                    Assert.Equal(DapSession.Heslo, G.SQL_HESLO);
                    Assert.True((bool)F.VyberPristup());
                }
                finally
                {
                    spat();
                    DapSession.Relogin();
                }
            });
        }

        // both connections are open on the DSN that DaP.ini names; the second one is read-only
        [Fact]
        public void Connections_BothOpenOnTheDsnOfDaPIni()
        {
            DapSession.Run(() =>
            {
                string ini = (string)Utilities.Functions.Vrat_Dap_ini("test");
                string dsn = (string)Utilities.Functions.VYB_PARAM("SQL_ODBC_ZDROJ", ini);
                var s = Spojenie(G.oSpojenie);
                var s1 = Spojenie(G.oSpojenie1);
                Assert.NotSame(s, s1);
                Assert.True(s.Connected);
                Assert.True(s1.Connected);
                Assert.Equal(dsn.ToLowerInvariant(), s.DataSource.ToLowerInvariant());
                Assert.Equal(dsn.ToLowerInvariant(), s1.DataSource.ToLowerInvariant());
                Assert.Equal(1, Convert.ToInt32(__Usual.ToObject(s1.AccessMode)));
                Assert.Equal(DapSession.Kod, s.UserID.ToLowerInvariant());
            });
        }

        // VyberPristup: the rights of the user come from KODY, PRISTUP and CISPRISTUP
        [Fact]
        public void VyberPristup_SetsRightsFromKodyPristupCispristup()
        {
            DapSession.Run(() =>
            {
                var spat = Zapamataj();
                try
                {
                    Assert.True(DapSession.Relogin());
                    string kod = DapSession.Kod.Replace("'", "''");
                    int riadkov = Pocet(G.GCISPRISTUP + " where a_rok='" + Rok + "' and pristup in (select pristup from " + G.GPRISTUP
                        + " where kod='" + kod + "' and program='POPLATKY')");
                    Assert.True(riadkov > 0);
                    Assert.True(RT.Len(G.G_PRISTUP) > 0);
                    Assert.Equal(RT.Len(G.G_PRISTUP), RT.Len(G.G_KS));
                    Assert.Equal(RT.Len(G.G_PRISTUP), RT.Len(G.G_FORMAT));
                    string ks = (string)G.G_INDKS[0];
                    Assert.Equal(ks, G.G_KSYMBOL);
                    Assert.Equal(1, Pocet(G.GCISPRISTUP + " where a_rok='" + Rok + "' and rtrim(ksymbol)='" + ks + "' and pristup='" + (string)G.G_PRISTUP[0] + "'"));
                    bool ibaCitanie = ".T." == ((string)Hodnota("select ibacitanie as hodnota from kody where kod='" + kod + "'") ?? "").Trim();
                    Assert.Equal(ibaCitanie, G.G_IbaCitanie_kody);
                    Assert.Equal("rtrim(ks)='" + ks + "'", G.G_KSPodmienka);
                    Assert.Equal("A_ROK='" + Rok + "'", G.G_RokPodmienka);
                }
                finally
                {
                    spat();
                    DapSession.Relogin();
                }
            });
        }

        // the start-time checks ran (ExternEvid), the schema upgrade is done and the taxpayer register is open
        [Fact]
        public void ExternEvid_ChecksRunSchemaUpgradedRegisterOpen()
        {
            DapSession.Run(() =>
            {
                Assert.True(DapSession.Relogin());
                string kod = G.CCODE.Replace("'", "''");
                int starty = Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and skupina='Š'");
                object staraEvidencia = G.oEvidOkno;
                G.G_AKTDATUM = "";
                F.ExternEvid();
                Assert.Equal(12, G.G_AKTDATUM.Length);
                Assert.NotSame(staraEvidencia, G.oEvidOkno);
                Assert.Contains(VO.Window.OpenWindows, w => ReferenceEquals(w, G.oEvidOkno));
                object br = G.oEvidOknoBr;
                Assert.NotNull(br is __Usual u ? __Usual.ToObject(u) : br);
                if (G.G_DANZNEHN)
                {
                    Assert.Equal(Pocet("nazku"), (int)RT.Len(G.G_NAZKU));
                }
                Assert.True(Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and skupina='Š'") > starty);
                object alterpoc = Hodnota("select alterpoc as hodnota from samo where rok='" + Rok + "'");
                Assert.True((bool)F.DoplnStrukturuTabuliek(Convert.ToInt32(alterpoc)));
                Assert.Equal(Convert.ToInt32(alterpoc), Convert.ToInt32(Hodnota("select alterpoc as hodnota from samo where rok='" + Rok + "'")));
            });
        }

        // the schema upgrade of 2025 (samo.alterpoc 0 in the demo): P_ZURNAL2025.objekt becomes char(30) NOT NULL and
        // samo remembers the step, so a second start does not do it again
        [Fact]
        public void DoplnStrukturuTabuliek_2025_AltersJournalOnce()
        {
            DapSession.Run(() =>
            {
                string rok = G.G_ROK;
                try
                {
                    Utilities.Functions.NastavRok("2025");
                    int alterpoc = Convert.ToInt32(Hodnota("select alterpoc as hodnota from samo where rok='2025'"));
                    Assert.True((bool)F.DoplnStrukturuTabuliek(alterpoc));
                    Assert.True(Convert.ToInt32(Hodnota("select alterpoc as hodnota from samo where rok='2025'")) >= 1);
                    string stlpec = "from information_schema.columns where table_name='p_zurnal2025' and column_name='objekt'";
                    Assert.Equal(30, Convert.ToInt32(Hodnota("select character_maximum_length as hodnota " + stlpec)));
                    Assert.Equal("NO", ((string)Hodnota("select is_nullable as hodnota " + stlpec)).Trim());
                    Assert.True((bool)F.DoplnStrukturuTabuliek(Convert.ToInt32(Hodnota("select alterpoc as hodnota from samo where rok='2025'"))));
                }
                finally
                {
                    Utilities.Functions.NastavRok(rok);
                }
            });
        }

        // the start wrote its journal row ("Š") and closing the shell writes the logout row ("K")
        [Fact]
        public void Journal_StartRowWritten_LogoutRowOnClosingShell()
        {
            DapSession.Run(() =>
            {
                string kod = DapSession.Kod.Replace("'", "''");
                Assert.True(Pocet(Zurnal + " where kod='" + kod + "' and cinnost='Š' and skupina='Š'") >= 1);
                int odhlasenia = Pocet(Zurnal + " where kod='" + kod + "' and cinnost='K' and skupina='K'");
                var spat = Zapamataj();
                bool ibaKody = G.G_IbaCitanie_kody;
                try
                {
                    G.CCODE = DapSession.Kod;
                    G.G_IbaCitanie_kody = false;
                    G.G_QueryClose = false;
                    // the X button of the shell: VO asks QueryClose (the box "Chceš naozaj ukončiť program?" answers yes)
                    Assert.True((bool)RT.Send(G.oShellOkno, "QueryClose"));
                    Assert.Equal("", G.SQL_KOD);
                }
                finally
                {
                    spat();
                    G.G_IbaCitanie_kody = ibaKody;
                }
                Assert.True(Pocet(Zurnal + " where kod='" + kod + "' and cinnost='K' and skupina='K'") > odhlasenia);
            });
        }

        // the login dialog offers the years from 2011 to this one (and the next one from 1 December), the year of the
        // start chosen, the code and password of DaP.ini filled in
        [Fact]
        public void LoginDialog_OffersYearsFrom2011()
        {
            DapSession.Run(() =>
            {
                var d = new SQL_LOGIN(G.oShellOkno);
                try
                {
                    var roky = (VO.ComboBox)d.GetControl("YearComboBox");
                    int rok = (int)RT.Year(G.GToDay);
                    bool december = G.GToDay.Value >= new DateTime(rok, 12, 1);
                    Assert.Equal("2011", (string)roky.GetItem(1));
                    Assert.Equal(rok.ToString(), (string)roky.GetItem(rok - 2010));
                    Assert.Equal(rok - 2010 + (december ? 1 : 0), roky.ItemCount);
                    Assert.Equal(G.G_ROK, ((string)roky.Value).Trim());
                    Assert.Equal(G.SQL_KOD, d.GetControl("kod").TextValue.Trim());
                }
                finally
                {
                    d.EndDialog(0);
                }
            });
        }

        // a code that KODY does not know is refused
        [Fact]
        public void VyberPristup_UnknownCodeRefused()
        {
            DapSession.Run(() =>
            {
                var spat = Zapamataj();
                try
                {
                    G.SQL_KOD = "nikto_p001";
                    G.SQL_HESLO = "x";
                    var boxy = DapSession.BoxesOf(() => Assert.False((bool)F.VyberPristup()));
                    Assert.NotEmpty(boxy);
                }
                finally
                {
                    spat();
                    DapSession.Relogin();
                }
            });
        }

        // a DSN that does not exist: SQL_CONNECT_POPL reports it and the start stops
        [Fact]
        public void Connect_UnknownDsnStopsStart()
        {
            DapSession.Run(() =>
            {
                var s = G.oSpojenie;
                var s1 = G.oSpojenie1;
                string dsn = G.SQL_ODBC_ZDROJ, heslo = G.SQL_HESLO, kod = G.SQL_KOD, ccode = G.CCODE;
                try
                {
                    G.oSpojenie = new VO.SQLConnection();
                    G.oSpojenie1 = new VO.SQLConnection();
                    G.SQL_ODBC_ZDROJ = "NoSuchDsn_p001";
                    G.SQL_HESLO = "x";
                    var boxy = DapSession.BoxesOf(() => Assert.False((bool)F.SQL_CONNECT_POPL()));
                    Assert.Contains(boxy, b => b.Contains("Chyba pripojenia") && b.Contains("NoSuchDsn_p001"));
                }
                finally
                {
                    G.oSpojenie = s; G.oSpojenie1 = s1;
                    G.SQL_ODBC_ZDROJ = dsn; G.SQL_HESLO = heslo; G.SQL_KOD = kod; G.CCODE = ccode;
                }
            });
        }

        // AlterTableAdd adds a missing column with its default value and NOT NULL, and leaves an existing one alone
        [Fact]
        public void AlterTableAdd_AddsMissingColumnOnce()
        {
            DapSession.Run(() =>
            {
                Prikaz("drop table if exists p001_alter");
                Assert.True(Prikaz("create table p001_alter (id int)"));
                try
                {
                    Assert.True(Prikaz("insert into p001_alter values (1)"));
                    var meno = new __Array(new __Usual[] { "stav" });
                    var typ = new __Array(new __Usual[] { "char(5)" });
                    var hodn = new __Array(new __Usual[] { "'nove'" });
                    Assert.True((bool)F.AlterTableAdd(0, "p001_alter", meno, typ, hodn));
                    Assert.Equal("nove", ((string)Hodnota("select stav as hodnota from p001_alter")).Trim());
                    Assert.False(Prikaz("insert into p001_alter (id) values (2)"));   // NOT NULL
                    Assert.True(Prikaz("update p001_alter set stav='iny'"));
                    Assert.True((bool)F.AlterTableAdd(0, "p001_alter", meno, typ, hodn));
                    Assert.Equal("iny", ((string)Hodnota("select stav as hodnota from p001_alter")).Trim());
                }
                finally
                {
                    Prikaz("drop table if exists p001_alter");
                }
            });
        }

        // InsertIntoParamsamo writes a parameter of the year once (apostrophes doubled) and never twice
        [Fact]
        public void InsertIntoParamsamo_WritesOnce()
        {
            DapSession.Run(() =>
            {
                string kod = "p001_test'x";
                Prikaz("delete from paramsamo where kod='p001_test''x'");
                try
                {
                    Assert.True((bool)F.InsertIntoParamsamo(kod, "hodnota's", "popis"));
                    Assert.True((bool)F.InsertIntoParamsamo(kod, "ina", "popis"));
                    Assert.Equal(1, Pocet("paramsamo where kod='p001_test''x' and a_rok='" + Rok + "'"));
                    Assert.Equal("hodnota's", ((string)Hodnota("select hodnota as hodnota from paramsamo where kod='p001_test''x'")).Trim());
                }
                finally
                {
                    Prikaz("delete from paramsamo where kod='p001_test''x'");
                }
            });
        }

        // NastavCaption can run again (the restart after btnZrusCitanie): the flags it appends to G_VERSION
        // ("[Iba čítanie]") stand there once, and the caption shows year, user and database
        [Fact]
        public void NastavCaption_RepeatableAfterRestart()
        {
            DapSession.Run(() =>
            {
                string ccode = G.CCODE;
                bool iba = G.G_IbaCitanie;
                try
                {
                    G.G_IbaCitanie = true;
                    F.NastavCaption();
                    F.NastavCaption();
                    Assert.Equal(1, G.G_VERSION.Split(new[] { "[Iba čítanie]" }, StringSplitOptions.None).Length - 1);
                    string caption = (string)RT.IVarGet(G.oShellOkno, "Caption");
                    Assert.StartsWith("[ " + G.G_ROK + "]  [" + G.CCODE + "] [" + G.SQL_DATABAZA + "] ", caption);
                    Assert.Equal(1, caption.Split(new[] { "[Iba čítanie]" }, StringSplitOptions.None).Length - 1);
                }
                finally
                {
                    G.G_IbaCitanie = iba;
                    G.CCODE = ccode;
                    F.NastavCaption();
                }
            });
        }
    }
}
