// Stands in for the VO class library (GUI): ListView, ListViewItem and ListViewColumn over a WinForms ListView in report view.
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;

namespace VO
{
    /// <summary>A column: NameSym names it (items set their text per column name), Caption, Width (in characters, as VO's),
    /// Alignment.</summary>
    public class ListViewColumn : VObject
    {
        public __Symbol NameSym { get; set; }
        public string Caption { get; set; } = "";
        public int Width { get; set; } = 10;
        public int Alignment { get; set; }
        public string ValType { get; set; } = "C";
        public Font Font { get; set; }
        public __Usual Background { get; set; }
        public __Usual ColorCondition { get; set; }
        public ListViewColumn() { }
        public ListViewColumn(params __Usual[] a)
        {
            if (a != null && a.Length > 0 && !U.IsNil(a[0])) Width = U.Int(a[0]);
            var h = U.ArgObj(a, 1);
            if (h is HyperLabel hl) { NameSym = new __Symbol(hl.Name.ToUpperInvariant()); Caption = hl.Caption; }
            else if (h != null) { NameSym = new __Symbol(U.Name(h).ToUpperInvariant()); Caption = U.Name(h); }
        }
    }

    /// <summary>A row: SetText(cText, symColumn), SetValue(uValue, symColumn) (the value also shows as text when the column
    /// has no text of its own), GetText(symColumn), GetValue(symColumn); ItemIndex is 1-based once added.</summary>
    public class ListViewItem : VObject
    {
        internal readonly Dictionary<string, string> Texts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        internal readonly Dictionary<string, __Usual> Values = new Dictionary<string, __Usual>(StringComparer.OrdinalIgnoreCase);
        internal ListView Owner;
        internal WF.ListViewItem Native;
        public __Usual Cargo { get; set; }
        public int ImageIndex { get; set; }
        public ListViewItem() { }
        public ListViewItem(params __Usual[] a) { }

        internal ListViewItem Copy()
        {
            var c = new ListViewItem { Cargo = Cargo, ImageIndex = ImageIndex };
            foreach (var kv in Texts) c.Texts[kv.Key] = kv.Value;
            foreach (var kv in Values) c.Values[kv.Key] = kv.Value;
            return c;
        }

        static string Key(__Usual col) => U.Name(col).ToUpperInvariant();

        public virtual __Usual SetText(params __Usual[] a)
        {
            Texts[Key(U.Arg(a, 1))] = U.Str(U.Arg(a, 0));
            Owner?.RefreshItem(this);
            return __Usual._NIL;
        }
        public virtual __Usual SetValue(params __Usual[] a)
        {
            var k = Key(U.Arg(a, 1));
            Values[k] = U.Arg(a, 0);
            Owner?.RefreshItem(this);
            return __Usual._NIL;
        }
        public virtual __Usual GetText(params __Usual[] a)
        {
            var k = Key(U.Arg(a, 0));
            if (Texts.TryGetValue(k, out var t)) return t;
            if (Values.TryGetValue(k, out var v)) return Control.Format(v, null);
            return "";
        }
        public virtual __Usual GetValue(params __Usual[] a)
        {
            var k = Key(U.Arg(a, 0));
            if (Values.TryGetValue(k, out var v)) return v;
            if (Texts.TryGetValue(k, out var t)) return t;
            return __Usual._NIL;
        }
        internal string Shown(string col) => Texts.TryGetValue(col, out var t) ? t : Values.TryGetValue(col, out var v) ? Control.Format(v, null) : "";
        public int ItemIndex => Owner == null || Native == null ? 0 : Native.Index + 1;
    }

    /// <summary>A list view (report view): AddColumn(oColumn), AddItem(oItem), DeleteAll(), DeleteItem(n), SelectItem(n),
    /// GetSelectedItem(), GetItemAttributes(n), EnsureVisible(n), ItemCount; selecting a row calls ListBoxSelect,
    /// a double click MouseButtonDoubleClick... as VO does (ListViewMouseButtonDoubleClick first when the window has it).</summary>
    public class ListView : Control
    {
        readonly List<ListViewColumn> _cols = new List<ListViewColumn>();
        readonly List<ListViewItem> _items = new List<ListViewItem>();
        public ListView(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public ListView(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var l = new WF.ListView { View = WF.View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, GridLines = true };
            l.SelectedIndexChanged += (a, e) => { if (!Programmatic && l.SelectedIndices.Count > 0) Owner?.ListBoxSelect(U.Of(new ListBoxSelectEvent(this))); };
            l.DoubleClick += (a, e) =>
            {
                if (Owner == null) return;
                var ev = U.Of(new ControlEvent(this));
                if (LateCall.Has(Owner, "ListViewMouseButtonDoubleClick")) LateCall.Call(Owner, "ListViewMouseButtonDoubleClick", ev);
                else Owner.MouseButtonDoubleClick(ev);
            };
            l.ColumnClick += (a, e) => { if (_sort) SortBy(e.Column); };
            return l;
        }
        WF.ListView LV => (WF.ListView)Native;
        /// <summary>Pixels of a character (a digit) of the list's font: a column's width is given in characters.</summary>
        int CharWidth => Math.Max(1, WF.TextRenderer.MeasureText("0000000000", LV.Font).Width / 10);

        public virtual __Usual AddColumn(params __Usual[] a)
        {
            if (!(U.ArgObj(a, 0) is ListViewColumn c)) return false;
            _cols.Add(c);
            var h = LV.Columns.Add(c.NameSym.Name, c.Caption, c.Width > 0 ? c.Width * CharWidth + 8 : 0);   // + the cell's margins
            if (c.Alignment == 1 || c.Alignment == 2) h.TextAlign = c.Alignment == 1 ? WF.HorizontalAlignment.Right : WF.HorizontalAlignment.Center;
            foreach (var it in _items) RefreshItem(it);
            return true;
        }
        public virtual __Usual AddItem(params __Usual[] a)
        {
            if (!(U.ArgObj(a, 0) is ListViewItem src)) return 0;
            var it = src.Copy();   // VO keeps its own item: the caller may fill the same object again for the next row
            it.Owner = this;
            _items.Add(it);
            it.Native = new WF.ListViewItem { Tag = it };
            LV.Items.Add(it.Native);
            RefreshItem(it);
            return _items.Count;
        }
        internal void RefreshItem(ListViewItem it)
        {
            if (it.Native == null) return;
            var texts = _cols.Select(c => it.Shown(c.NameSym.Name.ToUpperInvariant())).ToList();
            if (texts.Count == 0) texts.Add(it.Texts.Values.FirstOrDefault() ?? "");
            it.Native.SubItems.Clear();
            it.Native.Text = texts[0];
            for (int i = 1; i < texts.Count; i++) it.Native.SubItems.Add(texts[i]);
        }
        public virtual __Usual DeleteAll(params __Usual[] a) { LV.Items.Clear(); _items.ForEach(i => { i.Owner = null; i.Native = null; }); _items.Clear(); return true; }
        public virtual __Usual DeleteItem(params __Usual[] a)
        {
            int n = U.Int(U.Arg(a, 0));
            if (n < 1 || n > LV.Items.Count) return false;
            var it = (ListViewItem)LV.Items[n - 1].Tag;
            LV.Items.RemoveAt(n - 1); _items.Remove(it); it.Owner = null; it.Native = null;
            return true;
        }
        public virtual __Usual SelectItem(params __Usual[] a)
        {
            int n = U.Int(U.Arg(a, 0));
            if (n < 1 || n > LV.Items.Count) return false;
            Programmatic = true;   // only a person's choice raises ListBoxSelect
            try { LV.Items[n - 1].Selected = true; LV.Items[n - 1].Focused = true; } finally { Programmatic = false; }
            return true;
        }
        public virtual __Usual GetSelectedItem(params __Usual[] a) => LV.SelectedItems.Count > 0 ? U.Of(LV.SelectedItems[0].Tag) : __Usual._NIL;
        public virtual __Usual GetItemAttributes(params __Usual[] a) { int n = U.Int(U.Arg(a, 0)); return n >= 1 && n <= LV.Items.Count ? U.Of(LV.Items[n - 1].Tag) : __Usual._NIL; }
        public virtual __Usual EnsureVisible(params __Usual[] a) { int n = U.Int(U.Arg(a, 0)); if (n >= 1 && n <= LV.Items.Count) LV.EnsureVisible(n - 1); return true; }
        public int ItemCount => LV.Items.Count;
        bool _sort;
        public virtual __Usual EnableSort(params __Usual[] a) { _sort = a == null || a.Length == 0 || U.Bool(a[0]); return __Usual._NIL; }
        void SortBy(int col)
        {
            var rows = LV.Items.Cast<WF.ListViewItem>().OrderBy(i => col < i.SubItems.Count ? i.SubItems[col].Text : "").ToList();
            LV.Items.Clear(); LV.Items.AddRange(rows.ToArray());
        }
        __Usual _tbg, _bg;
        /// <summary>
        /// Both this property and BackgroundColor set the same whole-control background in this
        /// stub, unlike VO, where the colour behind the item text and the background of the control
        /// are set separately.
        /// </summary>
        public __Usual TextBackgroundColor { get => _tbg; set { _tbg = value; var c = Color.From(value); if (c.HasValue) LV.BackColor = c.Value; } }
        public __Usual BackgroundColor { get => _bg; set { _bg = value; var c = Color.From(value); if (c.HasValue) LV.BackColor = c.Value; } }
        public override __Usual Value { get => GetSelectedItem(); set { } }
    }
}
