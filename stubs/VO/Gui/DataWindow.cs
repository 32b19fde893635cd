// Stands in for the VO class library (GUI): DataWindow and DataDialog (a window bound to a data server: form view with the
// controls, browse view with a grid), DataBrowser and DataColumn. Controls whose name is a field of the server show and
// write that field; navigation (GoTop, SkipNext, ...) moves the server and refreshes the window.
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;
using SD = System.Drawing;

namespace VO
{
    /// <summary>Late access to the window's server (VO.DataServer and subclasses: SQLSelect, DBServer, bArrayServer...).</summary>
    internal static class Srv
    {
        public static __Usual Get(object s, string name, params object[] args)
        {
            if (s == null) return __Usual._NIL;
            var m = LateCall.Find(s, name);
            if (m != null) return LateCall.Invoke(s, m, args);
            return LateCall.Get(s, name);
        }
        public static bool EoF(object s) => U.Bool(Get(s, "EoF"));
        public static bool BoF(object s) => U.Bool(Get(s, "BoF"));
        public static int RecNo(object s) => U.Int(Get(s, "RecNo"));
        public static int FCount(object s) => U.Int(Get(s, "FCount"));
        public static string FieldName(object s, int i) => U.Str(Get(s, "FieldName", i)).Trim();
        public static List<string> Fields(object s)
        {
            var l = new List<string>();
            int n = FCount(s);
            for (int i = 1; i <= n; i++) l.Add(FieldName(s, i));
            return l;
        }
        public static __Usual FieldGet(object s, string f) => Get(s, "FieldGet", new __Symbol(f.ToUpperInvariant()));
        public static void FieldPut(object s, string f, __Usual v) => Get(s, "FieldPut", new __Symbol(f.ToUpperInvariant()), v);
        public static void GoTo(object s, int rec) => Get(s, "GoTo", rec);
    }

    /// <summary>A window bound to a server. Constructor (oOwner, oResourceID_or_name, ...). Created with a DataWindow or
    /// DialogWindow as owner it is a sub-window inside that owner (below the owner's controls, full width: set Origin/Size
    /// to place it elsewhere); with the shell as owner it opens inside the shell.</summary>
    public class DataWindow : ChildAppWindow
    {
        readonly WF.Panel _formPanel;
        DataBrowser _browser;
        bool _browse;
        readonly List<string> _fields = new List<string>();
        public bool IsSubWindow { get; }

        public DataWindow(params __Usual[] args) : base(args)
        {
            _formPanel = new WF.Panel { Dock = WF.DockStyle.Fill, AutoScroll = true };
            Form.Controls.Add(_formPanel);
            _formPanel.MouseDoubleClick += (o, e) => MouseButtonDoubleClick(U.Of(new MouseEvent(this, e)));
            var ow = OwnerWindow;
            if (!(this is DataDialog) && ow != null && !(ow is ShellWindow) && (ow is DataWindow || ow is DialogWindow))
            {
                IsSubWindow = true;
                Form.TopLevel = false;
                Form.FormBorderStyle = WF.FormBorderStyle.None;
                var host = ow.ControlHost;
                int top = ow.ControlList.Where(c => !c.Hidden).Select(c => c.Native.Bottom).DefaultIfEmpty(0).Max() + 4;
                Form.Location = new SD.Point(0, top);
                Form.Size = new SD.Size(Math.Max(200, host.ClientSize.Width), Math.Max(150, host.ClientSize.Height - top));
                Form.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top | WF.AnchorStyles.Right | WF.AnchorStyles.Bottom;
                host.Controls.Add(Form);
                Form.Show();
            }
            else if (ow is ShellWindow sh && !(this is DataDialog))
                Form.MdiParent = sh.Form;
        }

        internal override WF.Control ControlHost => _formPanel;

        /// <summary>A sub-window given a place or a size keeps it (it no longer follows its owner's size).</summary>
        public override __Usual Origin { get => base.Origin; set { base.Origin = value; if (IsSubWindow) Form.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top; } }
        public override __Usual Size { get => base.Size; set { base.Size = value; if (IsSubWindow) Form.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top; } }

        // ---- server ----
        public __Usual Server { get; protected set; }
        object ServerObj => U.Obj(Server);

        /// <summary>Use(oServer): binds the window to the server: controls named like its fields show them; returns TRUE.</summary>
        public virtual __Usual Use(params __Usual[] args)
        {
            var old = ServerObj;
            if (old != null && LateCall.Has(old, "UnRegisterClient")) LateCall.Call(old, "UnRegisterClient", this);
            Server = U.Arg(args, 0);
            var s = ServerObj;
            _fields.Clear();
            foreach (var c in ControlList) c.Bound = false;
            if (s == null) return false;
            _fields.AddRange(Srv.Fields(s));
            foreach (var c in ControlList)
                if (!(c is PushButton) && !(c is FixedText && !_fields.Any(f => U.Same(f, c.Name))) && _fields.Any(f => U.Same(f, c.Name)))
                    c.Bound = true;
            if (LateCall.Has(s, "RegisterClient")) LateCall.Call(s, "RegisterClient", this);
            if (_browser != null) _browser.Use(Server);
            Refresh();
            return true;
        }

        /// <summary>A control made after Use(oServer) is bound too when the server has its field.</summary>
        internal override void OnControlAdded(Control c)
        {
            var s = ServerObj;
            if (s == null || c is PushButton || !_fields.Any(f => U.Same(f, c.Name))) return;
            c.Bound = true;
            c.Value = Srv.FieldGet(s, c.Name);
            c.Modified = false;
        }

        /// <summary>Called by the server when it moved or changed (VO's notification).</summary>
        public virtual __Usual Notify(params __Usual[] args)
        {
            int kind = U.Int(U.Arg(args, 0));
            if (kind == DataServer.NotifyClose) { _fields.Clear(); foreach (var c in ControlList) c.Bound = false; return true; }   // the server closed
            if (!_inNav && !_writing && !(_browser != null && _browser.Loading)) Refresh();
            return true;
        }
        bool _writing;
        bool _inNav;

        /// <summary>Shows the server's current row in the bound controls (and reloads the grid in browse view).</summary>
        public virtual __Usual Refresh(params __Usual[] args)
        {
            var s = ServerObj;
            if (s == null) return __Usual._NIL;
            foreach (var c in ControlList.Where(c => c.Bound))
            {
                var v = Srv.FieldGet(s, c.Name);
                c.Value = v;
                c.Modified = false;
            }
            if (_browse && _browser != null) _browser.Reload();
            return __Usual._NIL;
        }
        /// <summary>A modified control is validated (it left the focus, a box was ticked, an item chosen): PreValidate first,
        /// then a bound control's value goes to the server's field.</summary>
        internal override void ControlValueChanged(Control c)
        {
            c.Modified = false;
            PreValidate();
            var s = ServerObj;
            if (s == null || !c.Bound) return;
            _writing = true;
            try { Srv.FieldPut(s, c.Name, c.Value); } finally { _writing = false; }
        }

        /// <summary>The value of a field: the bound control's value when there is one, else the server's field; a control
        /// that is no field of the server gives its own value (the server is not asked for it).</summary>
        public virtual __Usual FIELDGET(params __Usual[] args)
        {
            var f = U.Name(U.Arg(args, 0));
            var c = GetControl(f);
            if (c != null && (c.Bound || !_fields.Any(x => U.Same(x, f)))) return c.Value;
            var s = ServerObj;
            if (s == null) return c != null ? c.Value : __Usual._NIL;
            var a = U.Obj(U.Arg(args, 0));
            return a is int n ? Srv.Get(s, "FieldGet", n) : Srv.FieldGet(s, f);
        }
        /// <summary>Late access to a name the class does not declare: a control's or the server's field of that name.</summary>
        public override __Usual NoIVarGet(__Usual name)
        {
            var n = U.Name(name);
            if (GetControl(n) != null || _fields.Any(f => U.Same(f, n))) return FIELDGET(new __Symbol(n));
            return base.NoIVarGet(name);
        }
        public override __Usual NoIVarPut(__Usual name, __Usual value)
        {
            var n = U.Name(name);
            if (GetControl(n) != null || _fields.Any(f => U.Same(f, n))) return FIELDPUT(new __Symbol(n), value);
            return base.NoIVarPut(name, value);
        }

        /// <summary>Puts a value in the field's control and in the server's field.</summary>
        public virtual __Usual FIELDPUT(params __Usual[] args)
        {
            var f = U.Name(U.Arg(args, 0));
            var v = U.Arg(args, 1);
            var c = GetControl(f);
            if (c != null) c.Value = v;
            var s = ServerObj;
            if (s != null && _fields.Any(x => U.Same(x, f)))
            {
                _writing = true;
                try { Srv.FieldPut(s, f, v); } finally { _writing = false; }
            }
            return v;
        }

        // ---- navigation (the server moves, the window shows the new row) ----
        __Usual Move(string name, params object[] a)
        {
            var s = ServerObj;
            if (s == null) return false;
            _inNav = true;
            __Usual r;
            try { r = Srv.Get(s, name, a); } finally { _inNav = false; }
            Refresh();
            _browser?.ShowCurrent();
            return r;
        }
        public virtual __Usual GoTop(params __Usual[] args) => Move("GoTop");
        public virtual __Usual GoBottom(params __Usual[] args) => Move("GoBottom");
        public virtual __Usual SkipNext(params __Usual[] args)
        {
            var s = ServerObj; if (s == null) return false;
            var r = Move("Skip", 1);
            if (Srv.EoF(s)) Move("GoBottom");
            return r;
        }
        public virtual __Usual SkipPrevious(params __Usual[] args) { var r = Move("Skip", -1); return r; }
        public virtual __Usual Skip(params __Usual[] args) => Move("Skip", args == null || args.Length == 0 ? 1 : U.Int(args[0]));
        public virtual __Usual GoTo(params __Usual[] args) => Move("GoTo", U.Int(U.Arg(args, 0)));
        public virtual __Usual Append(params __Usual[] args) => Move("Append");
        public virtual __Usual Delete(params __Usual[] args) => Move("Delete");
        public virtual __Usual Commit(params __Usual[] args) => Move("Commit");
        public virtual __Usual Cancel(params __Usual[] args) { Refresh(); return true; }
        public virtual __Usual PreValidate(params __Usual[] args) => true;
        /// <summary>A sub-window (a tab page) passes its controls' focus changes to its owner's EditFocusChange, which keeps
        /// the focused field for the page's PreValidate (005 Prechbydlisko, Zastupca: pFokusMenoDBFPrem "ulicap").</summary>
        public override __Usual EditFocusChange(params __Usual[] args) => IsSubWindow && OwnerWindow != null ? OwnerWindow.EditFocusChange(args) : __Usual._NIL;
        /// <summary>The OK button of a data window: ends the window.</summary>
        public virtual __Usual OK(params __Usual[] args) { EndWindow(); return true; }

        // ---- views ----
        /// <summary>The grid of the browse view (created on first use; columns: the DataColumns added, else all fields).</summary>
        public DataBrowser Browser
        {
            get
            {
                if (_browser == null)
                {
                    _browser = new DataBrowser(this);
                    if (!U.IsNil(Server)) _browser.Use(Server);
                }
                return _browser;
            }
            set
            {
                if (_browser != null && _browser != value) { Form.Controls.Remove(_browser.Native); }
                _browser = value;
                if (value != null && !U.IsNil(Server)) value.Use(Server);
            }
        }
        internal DataBrowser BrowserOrNull => _browser;
        public __Symbol CurrentView => new __Symbol(_browse ? "BROWSEVIEW" : "FORMVIEW");
        /// <summary>ViewAs(#BrowseView | #FormView).</summary>
        public virtual __Usual ViewAs(params __Usual[] args)
        {
            var v = U.Name(U.Arg(args, 0)).ToUpperInvariant();
            if (v.StartsWith("BROWSE") || v.StartsWith("TABLE")) ViewTable(); else ViewForm();
            return __Usual._NIL;
        }
        public virtual __Usual ViewTable(params __Usual[] args)
        {
            var b = Browser;
            _browse = true;
            _formPanel.Visible = false;
            b.Native.Visible = true;
            b.Native.BringToFront();
            b.Reload();
            return __Usual._NIL;
        }
        public virtual __Usual ViewForm(params __Usual[] args)
        {
            _browse = false;
            if (_browser != null) _browser.Native.Visible = false;
            _formPanel.Visible = true;
            _formPanel.BringToFront();
            Refresh();
            return __Usual._NIL;
        }
        internal void BrowserMoved()
        {
            foreach (var c in ControlList.Where(c => c.Bound)) { c.Value = Srv.FieldGet(ServerObj, c.Name); c.Modified = false; }
        }
        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            var s = ServerObj;
            if (s != null && LateCall.Has(s, "UnRegisterClient")) try { LateCall.Call(s, "UnRegisterClient", this); } catch { }
        }
    }

    /// <summary>A data window with dialog style: a top-level window of its own (never a sub-window); Show() is modeless,
    /// Show(SHOWCENTERED) centres it; a dialog its layout makes modal (IsModal) Show() runs as VO does a dialog, as ShowModal()
    /// does (honouring DAP_AUTOREPLY and Window.OnShowModal), so its caller reads the choice made in it.</summary>
    public class DataDialog : DataWindow
    {
        public DataDialog(params __Usual[] args) : base(args)
        {
            Form.FormBorderStyle = WF.FormBorderStyle.FixedDialog;
            Form.MaximizeBox = false; Form.MinimizeBox = false;
            Form.ClientSize = new SD.Size(480, 320);
            var ow = TopForm(OwnerWindow);
            if (ow != null) Form.Owner = ow;
        }
        public bool IsModal { get; protected set; }
        public override __Usual Show(params __Usual[] args) => IsModal && !IsDestroyed ? ShowModal(args) : base.Show(args);
        public virtual __Usual ShowModal(params __Usual[] args) { RunModal(); return __Usual._NIL; }
        public __Usual Result { get; set; } = 0;
        public virtual __Usual EndDialog(params __Usual[] args) { if (args != null && args.Length > 0) Result = args[0]; EndWindow(); return Result; }
    }

    /// <summary>A column of a DataBrowser: DataColumn(nWidthInChars_or_FieldSpec, cFieldName_or_HyperLabel).</summary>
    public class DataColumn : VObject
    {
        string _name = "";
        public DataColumn(params __Usual[] a)
        {
            var w = U.ArgObj(a, 0);
            if (w is FieldSpec fs) { FieldSpec = fs; _name = fs.HyperLabel?.Name ?? ""; Width = Math.Max(6, fs.Length); }
            else if (w != null) Width = U.Int(w, 10);
            var n = U.ArgObj(a, 1);
            if (n is HyperLabel hl) HyperLabel = hl;
            else if (n != null) _name = U.Name(n);
            if (string.IsNullOrEmpty(Caption)) Caption = _name;
        }
        public string Name { get => _name.ToUpperInvariant(); set => _name = value ?? ""; }
        HyperLabel _hl;
        public HyperLabel HyperLabel { get => _hl; set { _hl = value; if (value != null) { _name = value.Name; if (!string.IsNullOrEmpty(value.Caption)) Caption = value.Caption; } } }
        public FieldSpec FieldSpec { get; set; }
        public string Caption { get; set; } = "";
        /// <summary>Width in characters (as VO).</summary>
        public int Width { get; set; } = 10;
        public __Usual Background { get; set; }
        public __Usual TextColor { get; set; }
        public Font Font { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>A codeblock {|server| ...} that gives the shown value instead of the field.</summary>
        public __Usual FieldGetBlock { get; set; }
        internal DataBrowser Owner;
        public __Usual Value => Owner?.CellValue(this) ?? __Usual._NIL;
        public __Usual TextValue => U.Str(Value);
    }

    /// <summary>The grid of a data window's browse view over its server (a DataGridView): AddColumn(oDataColumn),
    /// RemoveColumn(oDataColumn), GetColumn(n or name), SetFocus(), Refresh(); the current grid row is the server's
    /// current record; a double click calls the window's MouseButtonDoubleClick.</summary>
    public class DataBrowser : Control
    {
        readonly List<DataColumn> _cols = new List<DataColumn>();
        readonly List<int> _recnos = new List<int>();
        __Usual _server;
        bool _loading;
        /// <summary>DataBrowser(oDataWindow): the browse-view grid of that window (it becomes the window's Browser).</summary>
        public DataBrowser(params __Usual[] args) : base((Window)null, "Browser")
        {
            if (U.ArgObj(args, 0) is DataWindow w) { Attach(w); if (w.BrowserOrNull == null) w.Browser = this; }
        }
        internal DataBrowser(DataWindow w) : base((Window)null, "Browser") { Attach(w); }
        void Attach(DataWindow w)
        {
            WOwner = w;
            Native.Dock = WF.DockStyle.Fill;
            Native.Visible = false;
            w.Form.Controls.Add(Native);
        }
        /// <summary>The caption of the browser's window.</summary>
        public override string Caption { get => WOwner?.Caption ?? ""; set { } }
        internal DataWindow WOwner;
        DataWindow Win => WOwner ?? Owner as DataWindow;
        protected override WF.Control CreateNative()
        {
            var g = new WF.DataGridView
            {
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 24,
                SelectionMode = WF.DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                AutoGenerateColumns = false, EditMode = WF.DataGridViewEditMode.EditOnKeystrokeOrF2
            };
            g.CurrentCellChanged += (o, e) => RowChanged();
            g.CellClick += (o, e) => RowChanged(true);   // a click on a row of a window that is not active gives the grid no focus
            g.CellEndEdit += (o, e) => CellEdited(e.RowIndex, e.ColumnIndex);
            // a double click: the browser's own CellDoubleClick when a subclass has one, else the window's MouseButtonDoubleClick
            g.CellDoubleClick += (o, e) =>
            {
                if (LateCall.Has(this, "CellDoubleClick")) LateCall.Call(this, "CellDoubleClick", new ControlEvent(this));
                else Win?.MouseButtonDoubleClick(U.Of(new MouseEvent(Win, null)));
            };
            return g;
        }
        internal WF.DataGridView Grid => (WF.DataGridView)Native;

        public virtual __Usual Use(params __Usual[] a) { _server = U.Arg(a, 0); Reload(); return true; }
        public virtual __Usual AddColumn(params __Usual[] a)
        {
            if (U.ArgObj(a, 0) is DataColumn c) { c.Owner = this; _cols.Add(c); if (Native.Visible) Reload(); return true; }
            return false;
        }
        public virtual __Usual RemoveColumn(params __Usual[] a)
        {
            var o = U.ArgObj(a, 0);
            var c = o as DataColumn ?? _cols.FirstOrDefault(x => U.Same(x.Name, U.Name(o)));
            if (c == null) return false;
            _cols.Remove(c); c.Owner = null;
            if (Native.Visible) Reload();
            return true;
        }
        public virtual __Usual GetColumn(params __Usual[] a)
        {
            var o = U.ArgObj(a, 0);
            if (o is int n) return n >= 1 && n <= _cols.Count ? U.Of(_cols[n - 1]) : __Usual._NIL;
            var c = _cols.FirstOrDefault(x => U.Same(x.Name, U.Name(o)));
            return U.Of(c);
        }
        public int ColumnCount => _cols.Count;
        /// <summary>The column of the grid's current cell (NIL when none).</summary>
        public __Usual CurrentColumn
        {
            get
            {
                var cell = Grid.CurrentCell;
                if (cell == null) return __Usual._NIL;
                var cols = Shown();
                return cell.ColumnIndex >= 0 && cell.ColumnIndex < cols.Count ? U.Of(cols[cell.ColumnIndex]) : __Usual._NIL;
            }
        }
        /// <summary>SetStandardStyle(nStyle): VO's browser looks (0 = grid lines and row selector, as shown here).</summary>
        public virtual __Usual SetStandardStyle(params __Usual[] a)
        {
            int st = U.Int(U.Arg(a, 0));
            Grid.CellBorderStyle = st == 0 ? WF.DataGridViewCellBorderStyle.Single : WF.DataGridViewCellBorderStyle.None;
            return __Usual._NIL;
        }
        public override __Usual Refresh(params __Usual[] a) { Reload(); return __Usual._NIL; }

        List<DataColumn> Shown()
        {
            if (_cols.Count > 0) return _cols;
            var s = U.Obj(_server);
            return s == null ? new List<DataColumn>() : Srv.Fields(s).Select(f => new DataColumn(new __Usual(10), new __Usual(f)) { Owner = this }).ToList();
        }

        /// <summary>Reads all rows of the server into the grid and puts the grid on the server's current record.</summary>
        internal bool Loading => _loading;
        internal void Reload()
        {
            var s = U.Obj(_server);
            var g = Grid;
            int nCol = g.CurrentCell?.ColumnIndex ?? -1;   // the column the user is on stays (VO), also when the browser itself moved the server
            if (_loading) return;
            _loading = true;
            try
            {
                if (g.IsCurrentCellInEditMode) g.CancelEdit();   // a cell being typed into: mono's grid fails when its rows go
                g.Rows.Clear(); g.Columns.Clear(); _recnos.Clear();
                if (s == null) return;
                var cols = Shown();
                foreach (var c in cols)
                {
                    var gc = new WF.DataGridViewTextBoxColumn { HeaderText = c.Caption, Name = c.Name, Width = Math.Max(30, c.Width * 8), ReadOnly = c.ReadOnly || !U.IsNil(c.FieldGetBlock) };
                    var bg = Color.From(c.Background); if (bg.HasValue) gc.DefaultCellStyle.BackColor = bg.Value;
                    var fg = Color.From(c.TextColor); if (fg.HasValue) gc.DefaultCellStyle.ForeColor = fg.Value;
                    if (c.Font != null) gc.DefaultCellStyle.Font = c.Font.ToDrawing();
                    g.Columns.Add(gc);
                }
                int cur = Srv.RecNo(s);
                Srv.Get(s, "GoTop");
                int guard = 0;
                // Filling the grid reads every row up front by walking the server from GoTop, and
                // stops at 100000 rows, so a longer server shows only its first 100000 rows here.
                // VO's DataBrowser has no such cap.
                while (!Srv.EoF(s) && guard++ < 100000)
                {
                    _recnos.Add(Srv.RecNo(s));
                    g.Rows.Add(cols.Select(c => (object)Cell(s, c)).ToArray());
                    Srv.Get(s, "Skip", 1);
                }
                if (cur > 0) Srv.GoTo(s, cur); else Srv.Get(s, "GoTop");
            }
            finally { _loading = false; }
            ShowCurrent(nCol);
        }
        string Cell(object s, DataColumn c)
        {
            __Usual v;
            if (!U.IsNil(c.FieldGetBlock) && U.Obj(c.FieldGetBlock) is Codeblock cb) v = cb.Eval(U.Of(s));
            else v = Srv.FieldGet(s, c.Name);
            return c.FieldSpec != null ? c.FieldSpec.Format(v) : Control.Format(v, null);
        }
        internal __Usual CellValue(DataColumn c)
        {
            var s = U.Obj(_server);
            return s == null ? __Usual._NIL : Srv.FieldGet(s, c.Name);
        }
        internal void ShowCurrent(int nCol = -1)
        {
            var s = U.Obj(_server);
            if (s == null || Grid.Rows.Count == 0) return;
            int i = _recnos.IndexOf(Srv.RecNo(s));
            if (i < 0 || Grid.Columns.Count == 0) return;
            if (nCol < 0) nCol = Grid.CurrentCell?.ColumnIndex ?? 0;
            if (nCol >= Grid.Columns.Count || !Grid.Columns[nCol].Visible) nCol = 0;   // a hidden column can't be current
            _loading = true;
            try { Grid.CurrentCell = Grid.Rows[i].Cells[nCol]; } catch (InvalidOperationException) { } catch (ArgumentOutOfRangeException) { }   // mono, grid not laid out yet
            finally { _loading = false; }
        }
        void RowChanged(bool lKlik = false)
        {
            if (_loading || Grid.CurrentCell == null || !(lKlik || Grid.ContainsFocus)) return;   // only a person's choice moves the server
            var s = U.Obj(_server);
            int r = Grid.CurrentCell.RowIndex;
            if (s == null || r < 0 || r >= _recnos.Count) return;
            if (Srv.RecNo(s) != _recnos[r]) { Srv.GoTo(s, _recnos[r]); Win?.BrowserMoved(); }
        }
        void CellEdited(int row, int col)
        {
            var s = U.Obj(_server);
            if (_loading || s == null || row < 0 || row >= _recnos.Count) return;
            var c = Shown()[col];
            if (Srv.RecNo(s) != _recnos[row]) Srv.GoTo(s, _recnos[row]);
            var old = Srv.FieldGet(s, c.Name);
            var text = Convert.ToString(Grid.Rows[row].Cells[col].Value) ?? "";
            Srv.FieldPut(s, c.Name, Parse(text, c.FieldSpec?.ValType ?? ValTypeOf(old) ?? "C"));
            Win?.BrowserMoved();
        }
        public override __Usual Value { get => __Usual._NIL; set { } }
    }
}
