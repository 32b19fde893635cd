// Stands in for the bBrowser grid library (bTools.bBrowser: bBrowser, bBrowserColumn, bDataColumn, bColorCondition)
// over a WinForms DataGridView: a browser shows the rows of its server (a bArrayServer or a VO data server) in the
// columns opened with OpenColumn; colour conditions colour the rows they are true for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using XSharp;
using VO;
using WF = System.Windows.Forms;

namespace bTools.bBrowser
{
    internal static class BSrv
    {
        public static __Usual Call(object s, string name, params object[] a)
        {
            if (s == null) return __Usual._NIL;
            var m = LateCall.Find(s, name);
            if (m != null) return LateCall.Invoke(s, m, a);
            return LateCall.Get(s, name);
        }
        public static bool B(__Usual u) { var o = u.ToObject(); return o is bool b ? b : o != null && !(o is bool); }
        public static int I(__Usual u) { var o = u.ToObject(); try { return o == null ? 0 : Convert.ToInt32(o); } catch { return 0; } }
        public static string S(__Usual u) => (u.ToObject() ?? "").ToString();
        /// <summary>Arguments given as objects (the callers pass typed objects, USUALs or one __Usual[]) as USUALs.</summary>
        public static __Usual[] Args(object[] a)
        {
            if (a == null) return new __Usual[0];
            if (a.Length == 1 && a[0] is __Usual[] ua) return ua;
            return a.Select(o => o is __Usual u ? u : o == null ? __Usual._NIL : new __Usual(o)).ToArray();
        }

        /// <summary>Compiles a macro expression "{|server| ...}" with the runtime's MCompile (found late: the runtime owns it).</summary>
        public static Codeblock Compile(string expr)
        {
            try
            {
                var t = Type.GetType("XSharp.RT.Functions, Stubs") ?? typeof(__Usual).Assembly.GetType("XSharp.RT.Functions");
                var m = t?.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "MCompile" && x.GetParameters().Length >= 1);
                if (m == null) return null;
                var ps = m.GetParameters();
                var args = new object[ps.Length];
                args[0] = ps[0].ParameterType == typeof(string) ? (object)expr : new __Usual(expr);
                for (int i = 1; i < ps.Length; i++) args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
                var r = m.Invoke(null, args);
                if (r is __Usual u) r = u.ToObject();
                return r as Codeblock;
            }
            catch { return null; }
        }
    }

    /// <summary>A colour condition: bColorCondition(cCondition, oServer, oForeground, oBackground); the condition is an
    /// expression over "server" (e.g. "server:suma>0 .and. server:zostatok=0").</summary>
    public class bColorCondition : VObject
    {
        public string Condition { get; }
        public __Usual Server { get; }
        public __Usual Foreground { get; set; }
        public __Usual Background { get; set; }
        Codeblock _block; bool _compiled;
        public bColorCondition(params object[] args)
        {
            var a = BSrv.Args(args);
            var c = a != null && a.Length > 0 ? a[0].ToObject() : null;
            if (c is Codeblock cb) { _block = cb; _compiled = true; Condition = ""; } else Condition = (c ?? "").ToString();
            Server = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            Foreground = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            Background = a != null && a.Length > 3 ? a[3] : __Usual._NIL;
        }
        internal bool IsTrue(object server)
        {
            if (!_compiled) { _compiled = true; _block = BSrv.Compile("{|server| " + Condition + "}"); }
            if (_block == null) return false;
            try { return BSrv.B(_block.Eval(new __Usual(server))); } catch { return false; }
        }
    }

    /// <summary>The colour conditions of a column: Add(oCondition).</summary>
    public class bColorConditionList : VObject
    {
        internal readonly List<bColorCondition> Items = new List<bColorCondition>();
        public __Usual Add(params __Usual[] a) { if (a != null && a.Length > 0 && a[0].ToObject() is bColorCondition c) Items.Add(c); return __Usual._NIL; }
        public int Count => Items.Count;
    }

    /// <summary>A column of a bBrowser: Caption, Width (pixels), Background, Font.</summary>
    public class bBrowserColumn : VObject
    {
        public __Usual Caption { get; set; } = "";
        public __Usual Width { get; set; } = 80;
        public __Usual Background { get; set; }
        public __Usual Foreground { get; set; }
        public VO.Font Font { get; set; }
        public bool Visible { get; set; } = true;
        public bColorConditionList ColorCondition { get; } = new bColorConditionList();
    }

    /// <summary>bDataColumn(oBrowser, oServer, uFieldOrBlock, #field | #expression): shows a field of the server, or the
    /// value of a codeblock {|server| ...}; ValType and FieldSpec format it; Value is its value in the current row.</summary>
    public class bDataColumn : bBrowserColumn
    {
        public __Usual Server { get; }
        public __Usual Field { get; }
        public string Kind { get; }
        public string ValType { get; set; } = "C";
        public VO.FieldSpec FieldSpec { get; set; }
        public bDataColumn(params object[] args)
        {
            var a = BSrv.Args(args);
            Server = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            Field = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            Kind = a != null && a.Length > 3 ? BSrv.S(a[3]).TrimStart('#').ToUpperInvariant() : "FIELD";
            var f = Field.ToObject();
            if (!(f is Codeblock) && !(f is string s && s.TrimStart().StartsWith("{"))) Caption = BSrv.S(Field).TrimStart('#');
        }
        public string Name => Field.ToObject() is Codeblock ? "" : BSrv.S(Field).TrimStart('#').ToUpperInvariant();
        Codeblock _block; bool _compiled;
        internal __Usual ValueOf(object server)
        {
            if (server == null) return __Usual._NIL;
            var f = Field.ToObject();
            if (f is Codeblock cb) return cb.Eval(new __Usual(server));
            if (Kind == "EXPRESSION" && f is string s)
            {
                if (!_compiled) { _compiled = true; _block = BSrv.Compile(s.TrimStart().StartsWith("{") ? s : "{|server| " + s + "}"); }
                return _block == null ? __Usual._NIL : _block.Eval(new __Usual(server));
            }
            return BSrv.Call(server, "FieldGet", Field.ToObject() is __Symbol ? Field : new __Usual(new __Symbol(BSrv.S(Field).TrimStart('#'))));
        }
        internal string Text(object server)
        {
            var v = ValueOf(server);
            if (FieldSpec != null) return FieldSpecFormat(v);
            var o = v.ToObject();
            if (o == null) return "";
            if (o is double d) return d.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            if (o is bool b) return b ? "T" : "F";
            return o.ToString();
        }
        string FieldSpecFormat(__Usual v)
        {
            var o = v.ToObject();
            if (o == null) return "";
            if (o is double || o is int || o is long)
                return Convert.ToDouble(o).ToString("F" + FieldSpec.Decimals, System.Globalization.CultureInfo.InvariantCulture);
            return o.ToString();
        }
        internal bBrowser Owner;
        public __Usual Value => Owner == null ? __Usual._NIL : ValueOf(Owner.ServerObject);
    }

    /// <summary>The grid control. new bBrowser(owner, "name", Point, Dimension) like every VO control; Use(oServer [, aColumns]);
    /// AddColumn(oColumn) then OpenColumn(oColumn, nPos) shows it; Refresh() re-reads the rows; the current row is the
    /// server's current record; a double click calls the window's MouseButtonDoubleClick, a new row ListBoxSelect.</summary>
    public class bBrowser : VO.Control
    {
        readonly List<bBrowserColumn> _all = new List<bBrowserColumn>();
        readonly List<bBrowserColumn> _open = new List<bBrowserColumn>();
        readonly List<int> _recnos = new List<int>();
        __Usual _server;
        bool _loading;
        public bBrowser(Window owner, __Usual id, VO.Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public bBrowser(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var g = new WF.DataGridView
            {
                AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true, RowHeadersWidth = 20,
                SelectionMode = WF.DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, AutoGenerateColumns = false
            };
            g.CurrentCellChanged += (o, e) => RowChanged();
            // a double click: the window's CellDoubleClick(oControlEvent) when it has one (bBrowser's event), else MouseButtonDoubleClick
            g.CellDoubleClick += (o, e) =>
            {
                if (Owner == null) return;
                if (LateCall.Has(Owner, "CellDoubleClick")) LateCall.Call(Owner, "CellDoubleClick", new ControlEvent(this));
                else Owner.MouseButtonDoubleClick(new __Usual(new MouseEvent(Owner, null)));
            };
            return g;
        }
        WF.DataGridView Grid => (WF.DataGridView)Native;
        internal object ServerObject => _server.ToObject();
        public __Usual Server => _server;

        public virtual __Usual Use(params object[] args)
        {
            var a = BSrv.Args(args);
            _server = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            if (a != null && a.Length > 1 && a[1].ToObject() is __Array) { _open.Clear(); _all.Clear(); }   // the columns given (none: the caller adds its own) replace the old server's
            Reload();
            return true;
        }
        public virtual __Usual AddColumn(object column)
        {
            var c = (column is __Usual u ? u.ToObject() : column) as bBrowserColumn;
            if (c == null) return false;
            if (c is bDataColumn dc) dc.Owner = this;
            if (!_all.Contains(c)) _all.Add(c);
            return true;
        }
        public virtual __Usual OpenColumn(params __Usual[] a)
        {
            var c = a != null && a.Length > 0 ? a[0].ToObject() as bBrowserColumn : null;
            if (c == null) return false;
            AddColumn(c);
            _open.Remove(c);
            int pos = a.Length > 1 ? BSrv.I(a[1]) : 0;
            if (pos >= 1 && pos <= _open.Count) _open.Insert(pos - 1, c); else _open.Add(c);
            return true;
        }
        public virtual __Usual RemoveColumn(params __Usual[] a)
        {
            if (a != null && a.Length > 0 && a[0].ToObject() is bBrowserColumn c) { _open.Remove(c); _all.Remove(c); }
            return true;
        }
        public virtual __Usual RemoveColumnAll(params __Usual[] a) { _open.Clear(); _all.Clear(); Grid.Columns.Clear(); return true; }
        public virtual __Usual GetColumn(params __Usual[] a)
        {
            var o = a != null && a.Length > 0 ? a[0].ToObject() : null;
            if (o is int n) return n >= 1 && n <= _open.Count ? new __Usual(_open[n - 1]) : __Usual._NIL;
            var name = (o ?? "").ToString().TrimStart('#');
            var c = _open.OfType<bDataColumn>().FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
            return c == null ? __Usual._NIL : new __Usual(c);
        }
        public int ColumnCount => _open.Count;
        /// <summary>Clear(lRefresh): empties the grid (the server stays).</summary>
        public virtual __Usual Clear(params __Usual[] a) { Grid.Rows.Clear(); _recnos.Clear(); return true; }
        public override __Usual Refresh(params __Usual[] a) { Reload(); return true; }
        public virtual __Usual Recalculate(params __Usual[] a) { Reload(); return true; }
        public virtual __Usual EnableRowResize(params __Usual[] a) { Grid.AllowUserToResizeRows = a == null || a.Length == 0 || BSrv.B(a[0]); return __Usual._NIL; }
        public virtual __Usual EnableSelector(params __Usual[] a) { Grid.RowHeadersVisible = a == null || a.Length == 0 || BSrv.B(a[0]); return __Usual._NIL; }
        public virtual __Usual GoTop(params __Usual[] a) { BSrv.Call(ServerObject, "GoTop"); ShowCurrent(); return true; }
        public virtual __Usual Skip(params __Usual[] a) { BSrv.Call(ServerObject, "Skip", a == null || a.Length == 0 ? 1 : BSrv.I(a[0])); ShowCurrent(); return true; }
        __Usual _selBg, _selFg;
        public __Usual SelectedBackground { get => _selBg; set { _selBg = value; var c = ColorOf(value); if (c.HasValue) Grid.DefaultCellStyle.SelectionBackColor = c.Value; } }
        public __Usual SelectedForeground { get => _selFg; set { _selFg = value; var c = ColorOf(value); if (c.HasValue) Grid.DefaultCellStyle.SelectionForeColor = c.Value; } }
        // mono draws a cell's text only in a row some pixels higher than its font: a lower one (the documents grid's 15) stayed blank
        public int RowHeight { get => Grid.RowTemplate.Height; set { if (value > 0) Grid.RowTemplate.Height = Math.Max(value, Grid.Font.Height + 6); } }
        public int CaptionHeight
        {
            get => Grid.ColumnHeadersVisible ? Grid.ColumnHeadersHeight : 0;
            set { Grid.ColumnHeadersVisible = value > 0; if (value > 4) { Grid.ColumnHeadersHeightSizeMode = WF.DataGridViewColumnHeadersHeightSizeMode.DisableResizing; Grid.ColumnHeadersHeight = value; } }
        }
        /// <summary>The first selected row (1-based record number of the server), 0 when none.</summary>
        public __Usual SelectionFirstRow(params __Usual[] a) => Grid.CurrentCell == null || Grid.CurrentCell.RowIndex >= _recnos.Count ? 0 : _recnos[Grid.CurrentCell.RowIndex];
        public __Usual CurrentMode { get; set; }
        public override __Usual Value { get => __Usual._NIL; set { } }

        static System.Drawing.Color? ColorOf(__Usual v)
        {
            var o = v.ToObject();
            if (o is VO.Color c) return c.Native;
            if (o is VO.Brush b) return b.Color?.Native;
            return null;
        }

        internal void Reload()
        {
            var s = ServerObject;
            var g = Grid;
            if (_loading) return;
            _loading = true;
            try
            {
                g.Rows.Clear(); g.Columns.Clear(); _recnos.Clear();
                var cols = _open.Count > 0 ? _open : _all;
                foreach (var c in cols)
                {
                    int w = BSrv.I(c.Width);
                    var gc = new WF.DataGridViewTextBoxColumn { HeaderText = BSrv.S(c.Caption), Width = Math.Max(5, w), Visible = c.Visible && w > 0 };
                    var bg = ColorOf(c.Background); if (bg.HasValue) gc.DefaultCellStyle.BackColor = bg.Value;
                    var fg = ColorOf(c.Foreground); if (fg.HasValue) gc.DefaultCellStyle.ForeColor = fg.Value;
                    if (c.Font != null) gc.DefaultCellStyle.Font = c.Font.ToDrawing();
                    if (c is bDataColumn dc && (dc.ValType == "N")) gc.DefaultCellStyle.Alignment = WF.DataGridViewContentAlignment.MiddleRight;
                    g.Columns.Add(gc);
                }
                if (s == null || cols.Count == 0) return;
                int cur = BSrv.I(BSrv.Call(s, "RecNo"));
                BSrv.Call(s, "GoTop");
                int guard = 0;
                while (!BSrv.B(BSrv.Call(s, "EoF")) && guard++ < 100000)
                {
                    _recnos.Add(BSrv.I(BSrv.Call(s, "RecNo")));
                    int r = g.Rows.Add(cols.Select(c => (object)(c is bDataColumn d ? d.Text(s) : "")).ToArray());
                    for (int i = 0; i < cols.Count; i++)
                    {
                        var cond = cols[i].ColorCondition.Items.FirstOrDefault(x => x.IsTrue(s));
                        if (cond == null) continue;
                        var cb = ColorOf(cond.Background); if (cb.HasValue) g.Rows[r].Cells[i].Style.BackColor = cb.Value;
                        var cf = ColorOf(cond.Foreground); if (cf.HasValue) g.Rows[r].Cells[i].Style.ForeColor = cf.Value;
                    }
                    BSrv.Call(s, "Skip", 1);
                }
                if (cur > 0 && cur <= _recnos.Count + 1) BSrv.Call(s, "GoTo", cur); else BSrv.Call(s, "GoTop");
            }
            finally { _loading = false; }
            ShowCurrent();
        }
        void ShowCurrent()
        {
            var s = ServerObject;
            if (s == null || Grid.Rows.Count == 0) return;
            int i = _recnos.IndexOf(BSrv.I(BSrv.Call(s, "RecNo")));
            int col = Enumerable.Range(0, Grid.Columns.Count).FirstOrDefault(k => Grid.Columns[k].Visible);
            if (i < 0 || Grid.Columns.Count == 0) return;
            _loading = true;
            try { Grid.CurrentCell = Grid.Rows[i].Cells[col]; } catch (InvalidOperationException) { }
            finally { _loading = false; }
        }
        void RowChanged()
        {
            if (_loading || Grid.CurrentCell == null || !Grid.ContainsFocus) return;   // only a person's choice moves the server
            var s = ServerObject;
            int r = Grid.CurrentCell.RowIndex;
            if (s == null || r < 0 || r >= _recnos.Count) return;
            BSrv.Call(s, "GoTo", _recnos[r]);
            Owner?.ListBoxSelect(new __Usual(new ListBoxSelectEvent(this)));
        }
    }
}
