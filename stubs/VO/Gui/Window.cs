// Stands in for the VO class library (GUI): Window, AppWindow, ChildAppWindow, ShellWindow, DialogWindow, DataWindow,
// DataDialog and App, over System.Windows.Forms. A window is a Form; its controls are WinForms controls; events reach
// the overridable methods (ButtonClick, EditFocusChange, ListBoxSelect, MenuCommand, ...) the way VO dispatches them.
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;
using SD = System.Drawing;

namespace VO
{
    /// <summary>The Form behind a VO window.</summary>
    public class VOForm : WF.Form
    {
        public Window Window { get; }
        public VOForm(Window w) { Window = w; AutoScaleMode = WF.AutoScaleMode.None; StartPosition = WF.FormStartPosition.WindowsDefaultLocation; KeyPreview = true; }
    }

    /// <summary>The base window. Constructor arguments: (oOwner, oResourceID_or_name, ...).</summary>
    public class Window : VObject
    {
        /// <summary>Test hook: when set, a modal dialog (DialogWindow.Show / ShowModal) calls it instead of waiting for a person;
        /// the hook may fill controls and call the button methods; if the dialog is still open afterwards it is ended.</summary>
        public static Action<Window> OnShowModal;
        /// <summary>Every window that is open now, oldest first (tests look windows up here).</summary>
        public static readonly List<Window> OpenWindows = new List<Window>();

        internal readonly VOForm Form;
        internal readonly List<Control> ControlList = new List<Control>();
        internal WF.MenuStrip MenuBar;
        __Usual _menu, _background, _pointer;
        Font _font;
        bool _destroyed;

        public __Usual Owner { get; protected set; }
        public string ResourceName { get; protected set; } = "";
        /// <summary>The Form itself (for tests and for the few places that need WinForms).</summary>
        public WF.Form NativeForm => Form;

        public Window(params __Usual[] args)
        {
            Form = new VOForm(this);
            Owner = U.Arg(args, 0);
            var res = U.ArgObj(args, 1);
            ResourceName = res is ResourceID r ? r.Name : res is string s ? s : GetType().Name;
            Form.Text = GetType().Name;
            Form.ClientSize = new SD.Size(640, 420);
            Form.FormClosing += (o, e) =>
            {
                if (_closingByCode) return;
                if (!U.Bool(QueryClose(U.Of(new Event(this)))) ) e.Cancel = true;
            };
            Form.FormClosed += (o, e) => { Close(U.Of(new Event(this))); Forget(); };
            // events reach the program's methods only once the window is built and shown (its controls exist then)
            Form.Resize += (o, e) => { if (Form.Visible) Resize(U.Of(new Event(this))); };
            Form.Activated += (o, e) => Activate(U.Of(new Event(this)));
            Form.Deactivate += (o, e) => Deactivate(U.Of(new Event(this)));
            Form.Paint += (o, e) => Expose(U.Of(new Event(this)));
            Form.MouseDoubleClick += (o, e) => MouseButtonDoubleClick(U.Of(new MouseEvent(this, e)));
            OpenWindows.Add(this);
        }
        bool _closingByCode;

        public Window OwnerWindow => U.Obj(Owner) as Window;

        // ---- appearance ----
        public virtual string Caption { get => Form.Text; set => Form.Text = value ?? ""; }
        /// <summary>Position (a VO.Point; USUAL as the code assigns it).</summary>
        public virtual __Usual Origin { get => new Point(Form.Left, Form.Top); set { if (U.Obj(value) is Point p) { Form.StartPosition = WF.FormStartPosition.Manual; Form.Location = p.ToDrawing(); } } }
        /// <summary>Outer size (a VO.Dimension; USUAL as the code assigns it).</summary>
        public virtual __Usual Size { get => new Dimension(Form.Width, Form.Height); set { if (U.Obj(value) is Dimension d) Form.Size = d.ToDrawing(); } }
        public __Usual Background
        {
            get => _background;
            set { _background = value; var c = Color.From(value); if (c.HasValue) Form.BackColor = c.Value; }
        }
        public Font Font { get => _font; set { _font = value; if (value != null) Form.Font = value.ToDrawing(); } }
        public __Usual Pointer
        {
            get => _pointer;
            set { _pointer = value; Form.Cursor = (U.Obj(value) as Pointer)?.ToCursor() ?? WF.Cursors.Default; }
        }
        public virtual __Usual EnableMinBox(params __Usual[] a) { Form.MinimizeBox = a == null || a.Length == 0 || U.Bool(a[0]); return __Usual._NIL; }
        public virtual __Usual EnableSystemMenu(params __Usual[] a) { Form.ControlBox = a == null || a.Length == 0 || U.Bool(a[0]); return __Usual._NIL; }

        /// <summary>The menu of the window (a VO.Menu); choosing an item calls the window's method named like the item,
        /// otherwise MenuCommand(oMenuCommandEvent).</summary>
        public __Usual Menu
        {
            get => _menu;
            set
            {
                _menu = value;
                if (MenuBar != null) { Form.Controls.Remove(MenuBar); MenuBar.Dispose(); MenuBar = null; Form.MainMenuStrip = null; }
                if (U.Obj(value) is Menu m)
                {
                    MenuBar = m.Build(this);
                    Form.Controls.Add(MenuBar);
                    Form.MainMenuStrip = MenuBar;
                }
            }
        }

        __Usual _ctx;
        /// <summary>The right-click menu (a VO.Menu); its items dispatch like menu items (method named like the item, else MenuCommand).</summary>
        public __Usual ContextMenu
        {
            get => _ctx;
            set
            {
                _ctx = value;
                var m = U.Obj(value) as Menu;
                var strip = m?.BuildContext(this);
                Form.ContextMenuStrip = strip;
                if (ControlHost != Form) ControlHost.ContextMenuStrip = strip;
            }
        }

        // ---- life ----
        public virtual __Usual PostInit(params __Usual[] args) => __Usual._NIL;

        /// <summary>Show(): shows the window (modeless). Show(SHOWCENTERED = 3) centres it.</summary>
        public virtual __Usual Show(params __Usual[] args)
        {
            if (_destroyed) return __Usual._NIL;
            if (U.Int(U.Arg(args, 0)) == 3 && Form.TopLevel && !Form.IsMdiChild) Form.StartPosition = WF.FormStartPosition.CenterScreen;
            var area = Form.IsMdiChild ? Form.MdiParent.Controls.OfType<WF.MdiClient>().FirstOrDefault()?.ClientRectangle : null;
            if (area.HasValue && !area.Value.Contains(Form.Bounds))     // a window in the shell stays within it: no scroll bars in the shell
                Form.Bounds = new SD.Rectangle(Math.Max(0, Math.Min(Form.Left, area.Value.Width - Form.Width)), Math.Max(0, Math.Min(Form.Top, area.Value.Height - Form.Height)),
                                               Math.Min(Form.Width, area.Value.Width), Math.Min(Form.Height, area.Value.Height));
            Form.Show();
            return __Usual._NIL;
        }
        public virtual __Usual Hide(params __Usual[] args) { Form.Hide(); return __Usual._NIL; }

        /// <summary>Ends the window: QueryClose is not asked (EndWindow is the program's own decision), Close(event) runs, the window is destroyed.</summary>
        public virtual __Usual EndWindow(params __Usual[] args)
        {
            if (_destroyed) return __Usual._NIL;
            _closingByCode = true;
            bool modal = Form.Modal;
            if (modal) Form.DialogResult = WF.DialogResult.OK;
            Form.Close();
            if (!modal && !_destroyed)
            {   // an embedded (sub-)window closes without FormClosed: end it here
                Close(U.Of(new Event(this)));
                Forget();
                if (!Form.IsDisposed) { Form.Hide(); Form.Parent?.Controls.Remove(Form); }
            }
            return __Usual._NIL;
        }
        public virtual __Usual Destroy(params __Usual[] args)
        {
            if (!_destroyed) { _closingByCode = true; if (!Form.IsDisposed) Form.Close(); Forget(); }
            return __Usual._NIL;
        }
        void Forget()
        {
            if (_destroyed) return;
            _destroyed = true;
            OpenWindows.Remove(this);
            Timers.ForEach(t => t.Dispose()); Timers.Clear();
            OnDestroyed();
        }
        /// <summary>Sub-windows and dialogs owned by this window go with it.</summary>
        internal virtual void OnDestroyed()
        {
            foreach (var w in OpenWindows.Where(x => x.OwnerWindow == this).ToList()) w.Destroy();
        }
        public bool IsDestroyed => _destroyed;
        public virtual __Usual SetFocus(params __Usual[] args) { Form.Activate(); return __Usual._NIL; }
        public virtual __Usual Update(params __Usual[] args) { Form.Refresh(); return __Usual._NIL; }

        // ---- events the program overrides (the defaults do what VO's do: nothing, or the name dispatch) ----
        public virtual __Usual QueryClose(params __Usual[] args) => true;
        public virtual __Usual Close(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual ButtonClick(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual ButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual EditChange(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual EditFocusChange(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual ListBoxSelect(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual ListBoxClick(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual MenuCommand(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual ControlNotify(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Expose(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Resize(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Activate(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Deactivate(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual MouseButtonDoubleClick(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual AnimationStart(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Timer(params __Usual[] args) => __Usual._NIL;

        // ---- timer: RegisterTimer(nSeconds, lOneTime) calls Timer() every nSeconds ----
        internal readonly List<WF.Timer> Timers = new List<WF.Timer>();
        public virtual __Usual RegisterTimer(params __Usual[] args)
        {
            int sec = U.Int(U.Arg(args, 0));
            bool once = U.Bool(U.Arg(args, 1));
            Timers.ForEach(t => t.Dispose()); Timers.Clear();
            if (sec <= 0) return __Usual._NIL;
            var tm = new WF.Timer { Interval = sec * 1000 };
            tm.Tick += (o, e) => { if (once) tm.Stop(); if (!_destroyed) Timer(); };
            Timers.Add(tm);
            tm.Start();
            return __Usual._NIL;
        }

        // ---- messages ----
        public virtual __Usual WarningMessage(params __Usual[] args) => BoxMessage(args, 48);
        public virtual __Usual ErrorMessage(params __Usual[] args) => BoxMessage(args, 16);
        __Usual BoxMessage(__Usual[] args, int icon)
        {
            string cap, txt;
            if (args == null || args.Length < 2) { cap = Caption; txt = U.Str(U.Arg(args, 0)); }
            else { cap = U.Str(args[0]); txt = U.Str(args[1]); }
            return new TextBox(this, cap, txt, icon).Show();
        }

        // ---- controls ----
        /// <summary>A person changed the value of a control (a DataWindow writes it to its server's field).</summary>
        internal virtual void ControlValueChanged(Control c) { }
        internal void AddControl(Control c)
        {
            ControlList.Add(c);
            var host = ControlHost;
            host.Controls.Add(c.Native);
            c.Native.BringToFront();
            OnControlAdded(c);
        }
        internal virtual void OnControlAdded(Control c) { }
        /// <summary>Where controls go: the form (a DataWindow: its form-view panel).</summary>
        internal virtual WF.Control ControlHost => Form;
        /// <summary>The control with that name (case-insensitive), or null.</summary>
        public Control GetControl(string name) => ControlList.FirstOrDefault(c => U.Same(c.Name, name));

        /// <summary>Late access (IVarGet/IVarPut) to a name the class does not declare: the control of that name (its value),
        /// as the accessors the VO window editor generates for a window's controls.</summary>
        public virtual __Usual NoIVarGet(__Usual name)
        {
            var n = U.Name(name);
            var c = GetControl(n);
            if (c != null) return c.Value;
            throw new Error("no exported instance variable " + n.ToUpperInvariant() + " in class " + GetType().Name)
                { FuncSym = new __Symbol("IVARGET"), GenCode = 14, Operation = n };
        }
        public virtual __Usual NoIVarPut(__Usual name, __Usual value)
        {
            var n = U.Name(name);
            var c = GetControl(n);
            if (c != null) { c.Value = value; return value; }
            throw new Error("no exported instance variable " + n.ToUpperInvariant() + " to assign in class " + GetType().Name)
                { FuncSym = new __Symbol("IVARPUT"), GenCode = 14, Operation = n };
        }

        /// <summary>VO dispatch of a push button: the window's method named like the button, else ButtonClick(oControlEvent).</summary>
        internal virtual void DispatchButton(Control c)
        {
            if (c is PushButton && !string.IsNullOrEmpty(c.Name) && LateCall.Find(this, c.Name) is var m && m != null && !IsEventName(m.Name))
                LateCall.Invoke(this, m, new object[0]);
            else
                ButtonClick(U.Of(new ControlEvent(c)));
        }
        static readonly HashSet<string> EventNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "ButtonClick", "Close", "Show", "Hide", "Destroy", "EndWindow", "Activate", "Resize", "Expose", "Timer", "Update" };
        static bool IsEventName(string n) => EventNames.Contains(n);

        /// <summary>VO dispatch of a menu item: the method named like the item, else MenuCommand(oMenuCommandEvent).</summary>
        internal void DispatchMenu(MenuItemDef item)
        {
            if (!string.IsNullOrEmpty(item.Name) && LateCall.Find(this, item.Name) is var m && m != null)
                LateCall.Invoke(this, m, new object[0]);
            else
                MenuCommand(U.Of(new MenuCommandEvent(this, item)));
        }

        /// <summary>Tests and scripts: press the button of that name as a person would (a check box toggles, a radio
        /// button is pressed and its group's others released).</summary>
        public void PressButton(string name)
        {
            var c = GetControl(name) ?? throw new ArgumentException("no control " + name + " on " + GetType().Name);
            if (c is RadioButton rb) { rb.Press(); return; }
            if (c is CheckBox cb) { cb.Checked = !cb.Checked; cb.Modified = true; ControlValueChanged(cb); }
            DispatchButton(c);
        }
        /// <summary>Tests and scripts: choose the menu item of that name (or id) as a person would.</summary>
        public void ChooseMenuItem(string nameOrId)
        {
            var items = new[] { U.Obj(Menu) as Menu, U.Obj(ContextMenu) as Menu }.Where(x => x != null).SelectMany(x => x.Items);
            var it = items.FirstOrDefault(i => U.Same(i.Name, nameOrId) || i.Id.ToString() == nameOrId) ?? throw new ArgumentException("no menu item " + nameOrId);
            if (!it.Enabled) throw new InvalidOperationException("menu item " + nameOrId + " is disabled: a person cannot choose it");
            DispatchMenu(it);
        }

        /// <summary>The top-level form a window's dialogs and boxes belong to (the shell for MDI children and sub-windows).</summary>
        internal static WF.Form TopForm(Window w)
        {
            WF.Form f = w?.Form;
            if (f == null || f.IsDisposed) return null;
            if (!f.TopLevel) f = f.TopLevelControl as WF.Form ?? f;
            if (f.IsMdiChild) f = f.MdiParent;
            return f;
        }

        /// <summary>The form a message box belongs to: the active window, i.e. the innermost modal window open now (a box
        /// the code gives the shell shows over the dialog that is running), else the top form of its owner.</summary>
        internal static WF.Form BoxOwner(Window w)
        {
            var modal = OpenWindows.LastOrDefault(x => !x._destroyed && !x.Form.IsDisposed && x.Form.Modal && x.Form.Visible);
            return modal != null ? modal.Form : TopForm(w);
        }

        public static explicit operator Window(__Usual u) => (Window)__Usual.ToObject(u);
        public override string ToString() => GetType().Name;

        /// <summary>Runs the modal loop of a dialog form, or under DAP_AUTOREPLY / the OnShowModal hook returns without waiting.</summary>
        internal void RunModal()
        {
            var hook = OnShowModal;
            if (hook != null || OutLog.AutoReply() != null)
            {
                OutLog.Append("dialogs.log", DateTime.Now.ToString("s") + " modal " + GetType().Name + " \"" + Caption + "\"");
                Form.Show();
                WF.Application.DoEvents();
                hook?.Invoke(this);
                if (!_destroyed) { _closingByCode = true; Form.Close(); Forget(); }
                return;
            }
            WF.Form ow = TopForm(OwnerWindow);
            if (ow != null && ow.Visible && (Form.Width > ow.Width || Form.Height > ow.Height))
            {   // centred over its owner, but on the screen (a dialog larger than its owner starts at the screen's edge)
                Form.StartPosition = WF.FormStartPosition.Manual;
                Form.Location = new SD.Point(Math.Max(0, ow.Left + (ow.Width - Form.Width) / 2), Math.Max(0, ow.Top + (ow.Height - Form.Height) / 2));
            }
            else Form.StartPosition = WF.FormStartPosition.CenterParent;
            if (ow != null && ow.Visible) Form.ShowDialog(ow); else Form.ShowDialog();
            if (!_destroyed) Forget();
            // the shell whose message loop App.Exec runs was ended from inside this dialog: its end was taken by this
            // dialog's loop, so it is told to the outer loop again (App.Exec returns, as VO's does)
            if (App.Running != null && App.Running.IsDestroyed)
            {
                if (!App.Running.Form.IsDisposed) App.Running.Form.Dispose();
                WF.Application.ExitThread();
            }
        }
    }

    /// <summary>An application window (the base of shell and data windows).</summary>
    public class AppWindow : Window
    {
        public AppWindow(params __Usual[] args) : base(args) { }
    }

    public class ChildAppWindow : AppWindow
    {
        public ChildAppWindow(params __Usual[] args) : base(args) { if (!(this is DataWindow)) AttachToShell(this); }
        internal static void AttachToShell(Window w)
        {
            if (w.OwnerWindow is ShellWindow sh && w.Form.TopLevel) { w.Form.MdiParent = sh.Form; }
        }
    }

    /// <summary>The main (MDI) window: its data windows open inside it.</summary>
    public class ShellWindow : AppWindow
    {
        public ShellWindow(params __Usual[] args) : base(args)
        {
            Form.IsMdiContainer = true;
            Form.ClientSize = new SD.Size(1000, 700);
            Form.StartPosition = WF.FormStartPosition.CenterScreen;
            if (App.Shell == null) App.Shell = this;
        }
        internal override void OnDestroyed() { base.OnDestroyed(); if (App.Shell == this) App.Shell = null; }
    }

    /// <summary>A dialog: constructor (oOwner, oResourceID_or_name, lModal = true). Show() runs it modally
    /// (under DAP_AUTOREPLY or with Window.OnShowModal set it returns without waiting); EndDialog(nResult) ends it.</summary>
    public class DialogWindow : AppWindow
    {
        public bool IsModal { get; protected set; } = true;
        public __Usual Result { get; set; } = 0;
        public DialogWindow(params __Usual[] args) : base(args)
        {
            var m = U.ArgObj(args, 2);
            if (m is bool b) IsModal = b;
            Form.FormBorderStyle = WF.FormBorderStyle.FixedDialog;
            Form.MaximizeBox = false; Form.MinimizeBox = false; Form.ShowInTaskbar = false;
            Form.ClientSize = new SD.Size(420, 260);
        }
        public override __Usual Show(params __Usual[] args)
        {
            if (IsDestroyed) return Result;
            if (!IsModal) return base.Show(args);
            RunModal();
            return Result;
        }
        public virtual __Usual EndDialog(params __Usual[] args)
        {
            if (args != null && args.Length > 0) Result = args[0];
            EndWindow();
            return Result;
        }
    }

    /// <summary>App: Start() is the program's (XApp overrides it); Exec() runs the message loop until the shell window closes
    /// (a runtime error in it: the error dialog with its text, then the loop ends);
    /// Run(cCommand) starts another program: the command line is written to $DAP_DRIVES/out/run/commands.log (not run).</summary>
    public class App : VObject
    {
        public static ShellWindow Shell { get; internal set; }
        /// <summary>The shell whose message loop Exec runs now.</summary>
        internal static ShellWindow Running;
        public App(params __Usual[] args) { }
        public virtual __Usual Start(params __Usual[] args) => __Usual._NIL;
        public virtual __Usual Exec(params __Usual[] args)
        {
            if (OutLog.AutoReply() != null) { WF.Application.DoEvents(); return __Usual._NIL; }
            // the loop of this app's shell (the shell window made with the app as its owner), else of the first shell
            var shell = Window.OpenWindows.OfType<ShellWindow>().LastOrDefault(w => ReferenceEquals(U.Obj(w.Owner), this)) ?? Shell;
            // a runtime error no error block took ends the loop as VO's does: its error dialog with the error's text, then
            // the program ends (the loop's window goes without asking); WinForms alone would close the windows (QueryClose)
            Window hlavne = shell != null && !shell.IsDestroyed ? shell : Window.OpenWindows.FirstOrDefault();
            Action<Exception> chyba = e => { XSharp.VO.Functions.ErrorDialog(e); hlavne?.EndWindow(); };
            System.Threading.ThreadExceptionEventHandler udalost = (o, e) => chyba(e.Exception);
            WF.Application.ThreadException += udalost;
            try
            {
                if (hlavne == shell && shell != null) { Running = shell; try { WF.Application.Run(shell.Form); } finally { Running = null; } }
                else if (hlavne != null) WF.Application.Run(hlavne.Form);
            }
            catch (Exception e) { chyba(e); }
            finally { WF.Application.ThreadException -= udalost; }
            return __Usual._NIL;
        }
        public virtual __Usual Run(params __Usual[] args)
        {
            var cmd = U.Str(U.Arg(args, 0));
            System.IO.File.AppendAllText(System.IO.Path.Combine(OutLog.Dir("run"), "commands.log"), DateTime.Now.ToString("s") + " " + cmd + Environment.NewLine);
            // the programs it starts (notepad, Word...) are Windows hosts, not rebuilt here: the command is recorded, not
            // run, and the answer is WinExec's for a started program (above 32), as the callers test it
            return 33;
        }
        public static explicit operator App(__Usual u) => (App)__Usual.ToObject(u);
    }
}
