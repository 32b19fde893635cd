// Shared start of DaP for the tests of every part: starts the program the way XApp.Start does, without the message
// loop, once per test run: globals, DaP.ini (SpracujIni), the shell, the login dialog answered as the demo user,
// both connections, SAMO, PARAMSAMO, access rights, start-time checks and the taxpayer register (XApp.Spusti).
// Use: put [Collection("DaP")] on a test class; the fixture starts the session before its first test. The windows
// live on one STA thread: run the program's code through DapSession.Run(() => ...).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xunit;
using XSharp;
using G = Global.Functions;

namespace Tests.Common
{
    public static class DapSession
    {
        // the demo user of the demo database (scripts/setup.sh); DAP_DEMO_KOD / DAP_DEMO_HESLO override
        public static string Kod => Environment.GetEnvironmentVariable("DAP_DEMO_KOD") ?? "demo";
        public static string Heslo => Environment.GetEnvironmentVariable("DAP_DEMO_HESLO") ?? "demo2026";

        public static XApp App { get; private set; }

        // every message box the program showed: "caption | text => reply"
        public static readonly List<string> Boxes = new List<string>();

        static readonly object gate = new object();
        static bool prepared;
        static Exception failure;

        public static void Start()
        {
            // Start1 runs on the session thread, so the Run inside Login runs inline there.
            Run(Start1);
        }

        static void Start1()
        {
            lock (gate)
            {
                if (App != null)
                {
                    return;
                }
                if (failure != null)
                {
                    throw new InvalidOperationException("the DaP start failed before: " + failure.Message, failure);
                }
                try
                {
                    var app = new XApp();
                    G.GToDay = XSharp.RT.Functions.Today();
                    G.G_VERSION = XApp.VERZIA;
                    G.G_PocetStartov = 1;
                    bool ok = Login(Kod, Heslo, () => app.Spusti());
                    if (!ok)
                    {
                        throw new InvalidOperationException("the DaP start stopped; messages: " + string.Join(" / ", Boxes));
                    }
                    // App is set only after a successful start; it is what marks the session as
                    // started.
                    App = app;
                }
                catch (Exception e)
                {
                    // The failure is kept, so later callers fail at once instead of starting the
                    // program a second time.
                    failure = e;
                    throw;
                }
            }
        }

        static Thread ui;
        // an error in a window's event outside a message loop of the program (WinForms, with no handler, would close every
        // window of the session): the piece that raised it fails, the session goes on
        static Exception chybaOkna;
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        // runs the code on the session's STA thread (where the windows were made) and returns its result or exception
        public static T Run<T>(Func<T> f)
        {
            // The lock makes sure only one STA thread is ever created, even when the first calls
            // come from several threads.
            lock (work)
            {
                if (ui == null)
                {
                    ui = new Thread(() =>
                    {
                        foreach (var a in work.GetConsumingEnumerable())
                        {
                            a();
                            // Lets pending window messages and their events run after each piece,
                            // before the next one starts.
                            System.Windows.Forms.Application.DoEvents();
                        }
                    });
                    // A background thread, so the test process can exit while it still waits for
                    // work.
                    ui.IsBackground = true;
                    // Must be set before Start; WinForms windows need an STA thread.
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.Start();
                }
            }
            // A piece that calls Run again from inside the session's thread runs at once; queuing
            // it would block the thread on work that only it can take.
            if (Thread.CurrentThread == ui)
            {
                return f();
            }
            T r = default(T);
            Exception ex = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // An error raised by a window during this piece is reported as the piece's
                    // failure even when f itself returned, and is cleared so it is not reported
                    // again by the next piece.
                    try { r = f(); if (chybaOkna != null) { ex = chybaOkna; chybaOkna = null; } }
                    catch (Exception e) { ex = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (ex != null)
            {
                // Rethrows on the calling test's thread with the original stack trace.
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
            return r;
        }

        public static void Run(Action a)
        {
            Run<object>(() => { a(); return null; });
        }

        // the test environment: no person at the screen (every box answers "yes" and is logged), the data folder
        // beside the tests with the shipped demo files, the current directory where DaP.ini is (as scripts/start.sh runs
        // the program)
        public static void Prepare()
        {
            if (prepared)
            {
                return;
            }
            prepared = true;
            string bin = Path.GetDirectoryName(typeof(DapSession).Assembly.Location);
            // A value already set in the environment is kept; the default applies only when it is
            // unset or empty.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DAP_AUTOREPLY")))
            {
                Environment.SetEnvironmentVariable("DAP_AUTOREPLY", "yes");
            }
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DAP_DRIVES")))
            {
                Environment.SetEnvironmentVariable("DAP_DRIVES", Path.Combine(bin, "drives"));
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "c", "talmelor"));
            string ini = Path.Combine(bin, "DaP.ini");
            string root = Environment.GetEnvironmentVariable("DAP_ROOT");
            // the demo files shipped with the program (print templates in c:\vzory), as scripts/setup.sh lays them
            string demo = Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(bin, "..", "..", "..", "..") : root, "000_Global", "drives");
            if (Directory.Exists(demo))
            {
                foreach (string f in Directory.GetFiles(demo, "*", SearchOption.AllDirectories))
                {
                    // The +1 drops the separator after the demo folder, leaving the relative path,
                    // which is copied under DAP_DRIVES.
                    string ciel = Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), f.Substring(demo.Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(ciel));
                    File.Copy(f, ciel, true);
                }
                // the cadastre's demo delivery into the folder of the day, where the import reads it (as scripts/setup.sh)
                string kat = Path.Combine(Environment.GetEnvironmentVariable("DAP_DRIVES"), "c", "talmelor", "kataster");
                // The folder's name is "kataster" followed by today's date as two-digit year,
                // month and day.
                Directory.CreateDirectory(kat + DateTime.Today.ToString("yyMMdd"));
                foreach (string f in Directory.GetFiles(kat))
                    File.Copy(f, Path.Combine(kat + DateTime.Today.ToString("yyMMdd"), Path.GetFileName(f)), true);
            }
            // DaP.ini beside the tests wins; the one under DAP_ROOT is used only when none is
            // there.
            if (!File.Exists(ini) && !string.IsNullOrEmpty(root))
            {
                ini = Path.Combine(root, "000_Global", "DaP.ini");
            }
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetFullPath(ini)));
            // the help files the build lays beside the program (help\), where its help looks (WorkDir(): here the runner's folder)
            string pomoc = Path.Combine(XSharp.Core.Functions.WorkDir(), "help");
            Directory.CreateDirectory(pomoc);
            foreach (string f in Directory.Exists(Path.Combine(bin, "help")) ? Directory.GetFiles(Path.Combine(bin, "help")) : new string[0])
                File.Copy(f, Path.Combine(pomoc, Path.GetFileName(f)), true);
            // Only errors raised while no program message loop is running are kept; they surface
            // through the Run that is in progress.
            System.Windows.Forms.Application.ThreadException += (o, e) => { if (!System.Windows.Forms.Application.MessageLoop) chybaOkna = e.Exception; };
            VO.TextBox.OnShow += (box, reply) => Boxes.Add(box.Caption + " | " + box.Message + " => " + reply);
        }

        // runs a piece of the program while a person answers the login dialog SQL_LOGIN with code, password and
        // (if given) year, and presses OK; other modal dialogs are left to DAP_AUTOREPLY
        public static T Login<T>(string kod, string heslo, Func<T> run, string rok = null)
        {
            Prepare();
            // The previous hook is chained for other dialogs and restored afterwards, even when
            // the piece throws.
            var before = VO.Window.OnShowModal;
            VO.Window.OnShowModal = w =>
            {
                if (w is SQL_LOGIN)
                {
                    w.GetControl("kod").TextValue = kod;
                    w.GetControl("heslo").TextValue = heslo;
                    if (rok != null)
                    {
                        ((VO.ComboBox)w.GetControl("YearComboBox")).Value = rok;
                    }
                    w.PressButton("btnOK");
                }
                else
                {
                    before?.Invoke(w);
                }
            };
            try
            {
                return Run(run);
            }
            finally
            {
                VO.Window.OnShowModal = before;
            }
        }

        // puts the demo user's login and access rights back (as after the start: SQL_KOD, SQL_HESLO, CCODE,
        // SQL_KOD_LOGIN, then ReadPARAMSAMO and VyberPristup), for tests that changed them (a fee window puts its own
        // instalment kinds into G_INDSPLATKY, which the property tax's instalments read)
        public static bool Relogin()
        {
            return Run(() =>
            {
                G.SQL_KOD = G.SQL_KOD_LOGIN = G.CCODE = Kod;
                G.SQL_HESLO = Heslo;
                // If ReadPARAMSAMO fails, VyberPristup is not called and the result is false.
                return (bool)Parametre.Functions.ReadPARAMSAMO() && (bool)PropertyTax.Exe.Functions.VyberPristup();
            });
        }

        // runs a piece of the program as another demo user, as after its login: its access rights as the login's
        // VyberPristup reads them (e.g. "vjazd", "najom" of 02_demo.sql) and the register opened for them; then the demo
        // user's rights and register are back
        public static void AkoPouzivatel(string kod, Action a)
        {
            Run(() =>
            {
                G.SQL_KOD = G.SQL_KOD_LOGIN = G.CCODE = kod;
                // Only the messages shown after this point go into the error text.
                int n = Boxes.Count;
                if (!(bool)PropertyTax.Exe.Functions.VyberPristup())
                    throw new InvalidOperationException("no access rights of " + kod + ": " + string.Join(" / ", Boxes.Skip(n)));
                EVIDPOPL.Functions.OpenEvidOkno();
            });
            // The demo user is restored only when the switch above succeeded; the restore runs
            // even if the piece throws.
            try { Run(a); }
            finally
            {
                Relogin();
                Run(() => EVIDPOPL.Functions.OpenEvidOkno());
            }
        }

        // a person types the VS into the register's search box and leaves it: the register stands on that taxpayer
        public static void NaPoplatnika(int vs)
        {
            Run(() =>
            {
                G.oEvidOkno.GetControl("RodcisHladaj").TypeText(vs.ToString());
                // Checks that leaving the search box actually moved the register to that VS.
                Assert.Equal(vs, G.G_RODCIS);
            });
        }

        // a person clicks the row of a list (a window in browse view) whose column cStlpec shows cHodnota: the list's
        // current row moves the window's server there
        public static void KlikniRiadok(VO.DataWindow okno, string cStlpec, string cHodnota)
        {
            Run(() =>
            {
                var g = (System.Windows.Forms.DataGridView)okno.Browser.Native;
                // Column names are matched regardless of case; First throws if there is no such
                // column.
                var stlpec = g.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().First(c => string.Equals(c.Name, cStlpec, StringComparison.OrdinalIgnoreCase));
                // Cell values are trimmed before they are compared with cHodnota.
                var riadok = g.Rows.Cast<System.Windows.Forms.DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells[stlpec.Index].Value).Trim() == cHodnota);
                Assert.True(riadok != null, "no row " + cStlpec + "=" + cHodnota + " in " + okno);
                g.Focus();
                g.CurrentCell = riadok.Cells[stlpec.Index];
                // Reads the same column from the window's server to prove that the click moved it.
                Assert.Equal(cHodnota, ((string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(okno.Server), cStlpec)).Trim());
            });
        }

        // the message boxes shown while running a piece of the program
        public static List<string> BoxesOf(Action run)
        {
            int n = Boxes.Count;
            Run(run);
            // Only the boxes added during run are returned; earlier ones are left out.
            return Boxes.GetRange(n, Boxes.Count - n);
        }
    }

    public class DapFixture
    {
        /// <summary>
        /// xUnit creates one fixture per collection, so the start runs once for all classes marked
        /// "DaP".
        /// </summary>
        public DapFixture()
        {
            DapSession.Start();
        }
    }

    [CollectionDefinition("DaP")]
    public class DapCollection : ICollectionFixture<DapFixture>
    {
    }
}
