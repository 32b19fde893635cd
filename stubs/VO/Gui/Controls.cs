// Stands in for the VO class library (GUI): the controls (Control, TextControl, SingleLineEdit, MultiLineEdit, FixedText,
// PushButton, CheckBox, RadioButton, RadioButtonGroup, GroupBox, BaseListBox, ComboBox, ListBox, ProgressBar, RichEdit,
// MonthCalendar, TabControl) over System.Windows.Forms controls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using XSharp;
using WF = System.Windows.Forms;
using SD = System.Drawing;

namespace VO
{
    /// <summary>The base of all controls. Constructor forms (the part windows use the first):
    ///   new X(Window owner, id_or_name, Point origin, Dimension size, extra)  -- extra: caption (string) or style (number)
    ///   new X(params __Usual[] args)                                        -- same order, all USUAL
    /// The name (Name/NameSym, from a string id or a HyperLabel) is what VO dispatch and data binding use.</summary>
    public class Control : VObject
    {
        public WF.Control Native { get; }
        public Window Owner { get; }
        string _name = "";
        HyperLabel _hl;
        protected string _valType;       // "C", "N", "D", "L" of the value last shown (or the bound field)
        protected __Usual _value;        // the value last shown, returned while the text is unchanged
        protected string _shownText;
        internal bool Bound;             // shows and writes the field of the owner's server with the same name
        internal bool Programmatic;      // a change made by code, not by a person

        public Control(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default)
        {
            Owner = owner;
            Native = CreateNative();
            Init(id, origin, size, extra);
        }
        public Control(params __Usual[] args)
        {
            Owner = U.ArgObj(args, 0) as Window;
            Native = CreateNative();
            Init(U.Arg(args, 1), U.ArgObj(args, 2) as Point, U.ArgObj(args, 3) as Dimension, U.Arg(args, 4));
        }
        void Init(__Usual id, Point origin, Dimension size, __Usual extra)
        {
            var o = U.Obj(id);
            if (o is string s) _name = s;
            else if (o is __Symbol sy) _name = sy.Name;
            else if (o is ResourceID r) _name = r.Name;
            else if (o is HyperLabel h) HyperLabel = h;
            else _name = "";
            if (o is int n) { /* numeric resource id: the name comes from NameSym or HyperLabel */ }
            if (origin != null) Native.Location = origin.ToDrawing();
            if (size != null) Native.Size = size.ToDrawing();
            var ex = U.Obj(extra);
            if (ex is string cap) Caption = cap;
            Native.Tag = this;
            Native.Enter += (a, b) => FocusChange(true);
            Native.Leave += (a, b) => FocusChange(false);
            Owner?.AddControl(this);
        }
        protected virtual WF.Control CreateNative() => new WF.Panel();

        // ---- name ----
        /// <summary>The control's name in upper case (VO's symbol), e.g. "BTNOK".</summary>
        public string Name { get => (_name ?? "").ToUpperInvariant(); set => _name = value ?? ""; }
        public __Symbol NameSym { get => new __Symbol(Name); set => _name = value.Name; }
        public HyperLabel HyperLabel
        {
            get => _hl;
            set { _hl = value; if (value != null && !string.IsNullOrEmpty(value.Name)) _name = value.Name; }
        }
        FieldSpec _fs;
        public FieldSpec FieldSpec { get => _fs; set { _fs = value; if (value != null) _valType = value.ValType; } }

        // ---- value ----
        public virtual string Caption { get => Native.Text; set => Native.Text = value ?? ""; }
        public virtual string TextValue { get => Native.Text; set { Programmatic = true; Native.Text = value ?? ""; Programmatic = false; } }
        public virtual string CurrentText { get => Native.Text; set => TextValue = value; }
        public virtual __Usual Value { get => TextValue; set => TextValue = U.Str(value); }
        public bool Modified { get; set; }
        public virtual bool ReadOnly { get; set; }
        public virtual __Usual Picture { get; set; }

        // ---- state ----
        public virtual __Usual Show(params __Usual[] a) { Native.Visible = true; Hidden = false; return __Usual._NIL; }
        public virtual __Usual Hide(params __Usual[] a) { Native.Visible = false; Hidden = true; return __Usual._NIL; }
        /// <summary>Hidden by the code (Native.Visible is also false while the window is not shown yet).</summary>
        internal bool Hidden;
        public virtual __Usual Enable(params __Usual[] a) { Native.Enabled = true; return __Usual._NIL; }
        public virtual __Usual Disable(params __Usual[] a) { Native.Enabled = false; return __Usual._NIL; }
        public virtual __Usual SetFocus(params __Usual[] a) { Native.Focus(); return __Usual._NIL; }
        public virtual __Usual Destroy(params __Usual[] a) { Owner?.ControlList.Remove(this); Native.Parent?.Controls.Remove(Native); Native.Dispose(); return __Usual._NIL; }
        public virtual __Usual Refresh(params __Usual[] a) { Native.Refresh(); return __Usual._NIL; }
        public bool IsEnabled() => Native.Enabled;
        public bool IsVisible() => Native.Visible;
        public __Usual Origin { get => new Point(Native.Left, Native.Top); set { if (U.Obj(value) is Point p) Native.Location = p.ToDrawing(); } }
        public __Usual Size { get => new Dimension(Native.Width, Native.Height); set { if (U.Obj(value) is Dimension d) Native.Size = d.ToDrawing(); } }
        __Usual _bg, _fg;
        Font _font;
        public __Usual Background { get => _bg; set { _bg = value; var c = Color.From(value); if (c.HasValue) Native.BackColor = c.Value; } }
        public __Usual TextColor { get => _fg; set { _fg = value; var c = Color.From(value); if (c.HasValue) Native.ForeColor = c.Value; } }
        public Font Font { get => _font; set { _font = value; if (value != null) Native.Font = value.ToDrawing(); } }

        /// <summary>Tests and scripts: as a person does: enters the control, types the text (EditChange) and leaves it
        /// (the focus change: the owner validates the modified control, then EditFocusChange). Given a caret, the person
        /// clicked into the edit at that position, else entered it with Tab (all its text selected).</summary>
        public void TypeText(string text, int caret = -1)
        {
            FocusChange(true);
            PutTyped(text ?? "", caret);
            Modified = true;
            FocusChange(false);
        }

        internal virtual void PutTyped(string text, int caret) => Native.Text = text;
        internal virtual void Left() { }    // a modified control left, before it is validated

        // ---- events to the owner ----
        void FocusChange(bool got)
        {
            if (Owner == null) return;
            if (!got && Modified) { Left(); Owner.ControlValueChanged(this); }   // a modified control that loses the focus is validated
            if (this is TextControl && !(this is FixedText) && !(this is PushButton) && !(this is GroupBox))
                Owner.EditFocusChange(U.Of(new EditFocusChangeEvent(this, got)));
        }
        protected void Changed()
        {
            if (Programmatic) return;
            Modified = true;
            Owner?.EditChange(U.Of(new ControlEvent(this)));
        }

        // ---- value formatting shared by the edits ----
        internal static string Format(__Usual v, FieldSpec fs)
        {
            var o = U.Obj(v);
            if (o == null) return "";
            if (o is double d)
            {
                int dec = fs != null ? fs.Decimals : v.FloatDecimals > 0 ? v.FloatDecimals : (d == Math.Floor(d) ? 0 : 2);
                return d.ToString("F" + dec, CultureInfo.InvariantCulture);
            }
            if (o is decimal m) return m.ToString(CultureInfo.InvariantCulture);
            if (o is bool b) return b ? "T" : "F";
            return o.ToString();
        }
        internal static string ValTypeOf(__Usual v)
        {
            var o = U.Obj(v);
            if (o == null) return null;
            if (o is string) return "C";
            if (o is int || o is long || o is double || o is decimal || o is float) return "N";
            if (o is __Date || o is DateTime) return "D";
            if (o is bool) return "L";
            return "O";
        }
        /// <summary>Converts the text a person typed to the value type the control shows.</summary>
        internal static __Usual Parse(string t, string type)
        {
            t = t ?? "";
            switch (type)
            {
                case "N":
                    var s = t.Trim().Replace(" ", "").Replace(',', '.');
                    if (s.Length == 0) return 0;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d))
                        return d == Math.Floor(d) && Math.Abs(d) < int.MaxValue && !s.Contains(".") ? new __Usual((int)d) : new __Usual(d);
                    return 0;
                case "D":
                    return new __Usual(RuntimeState.ParseDate(t.Trim()));
                case "L":
                    var u = t.Trim().ToUpperInvariant();
                    return u == "T" || u == ".T." || u == "Y" || u == "A" || u == "TRUE";
                default:
                    return t;
            }
        }

        public static explicit operator Control(__Usual u) => (Control)__Usual.ToObject(u);
        public override string ToString() => GetType().Name + " " + Name;
    }

    /// <summary>A control with text.</summary>
    public class TextControl : Control
    {
        public TextControl(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public TextControl(params __Usual[] args) : base(args) { }
    }

    /// <summary>A one-line edit. Value has the type of the value last assigned or of the bound field (numbers, dates, logic
    /// come back as such); TextValue/CurrentText are the text.</summary>
    public class SingleLineEdit : TextControl
    {
        public SingleLineEdit(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public SingleLineEdit(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var t = new WF.TextBox();
            t.TextChanged += (a, b) => Changed();
            t.KeyPress += (a, e) => { if (Template != null && !t.ReadOnly && (e.KeyChar >= ' ' || e.KeyChar == '\b')) { e.Handled = true; Key(e.KeyChar); } };
            t.KeyDown += (a, e) => { if (Template != null && !t.ReadOnly && e.KeyCode == WF.Keys.Delete) { e.Handled = e.SuppressKeyPress = true; Key('\x7f'); } };
            return t;
        }
        internal WF.TextBoxBase Box => (WF.TextBoxBase)Native;

        // ---- the picture: "@R template" (its characters other than 9 are shown and kept in the text, not in Value), and a
        // date edit's mask (a date FieldSpec or a date value shown) from the date format; a typed character goes into the
        // next position of the template ----
        __Usual _picture;
        string _tmpl;
        public override __Usual Picture
        {
            get => _picture;
            set
            {   // a new picture starts with an empty text, as VO's (the code puts the value again after it)
                _picture = value;
                var p = U.Str(value);
                _tmpl = p.StartsWith("@R ", StringComparison.OrdinalIgnoreCase) ? p.Substring(3) : null;
                if (_tmpl != null) TextValue = Masked("");
            }
        }
        string Template => _tmpl ?? (_valType == "D" ? new string(RuntimeState.DateFormat.Select(c => "DMYdmy".IndexOf(c) >= 0 ? '9' : c).ToArray()) : null);
        static bool Slot(char t) => t == '9';
        /// <summary>The characters of a value laid into the template's positions, its other characters between them.</summary>
        string Masked(string v)
        {
            var sb = new System.Text.StringBuilder();
            int i = 0;
            foreach (char t in _tmpl) sb.Append(Slot(t) ? (i < v.Length ? v[i++] : ' ') : t);
            return sb.ToString();
        }
        /// <summary>A key typed into a template edit: a digit fills the next position (over the literal characters), the
        /// literal character itself steps over it, Backspace and Delete blank a position; a selection is blanked first.</summary>
        void Key(char k)
        {
            string tm = Template;
            var text = (Native.Text ?? "").PadRight(tm.Length).Substring(0, tm.Length).ToCharArray();
            int p = Box.SelectionStart, n = Box.SelectionLength;
            for (int i = 0; i < tm.Length; i++) if (!Slot(tm[i])) text[i] = tm[i]; else if (i >= p && i < p + n) text[i] = ' ';
            if (!Enumerable.Range(0, tm.Length).Any(i => Slot(tm[i]) && text[i] != ' ')) p = 0;   // an empty mask fills from its start
            if (k == '\b') { if (n == 0) { do p--; while (p >= 0 && !Slot(tm[p])); if (p >= 0) text[p] = ' '; else p = 0; } }
            else if (k == '\x7f') { if (n == 0 && p < tm.Length && Slot(tm[p])) text[p] = ' '; }
            else
            {
                if (p < tm.Length && !Slot(tm[p]) && k == tm[p]) p++;
                else
                {
                    while (p < tm.Length && !Slot(tm[p])) p++;
                    if (p < tm.Length && char.IsDigit(k)) text[p++] = k;
                }
                while (p < tm.Length && !Slot(tm[p])) p++;
            }
            Native.Text = new string(text);
            Box.SelectionStart = Math.Min(Math.Max(p, 0), tm.Length);
            Box.SelectionLength = 0;
        }
        internal override void PutTyped(string text, int caret)
        {
            if (Template == null) { base.PutTyped(text, caret); return; }
            if (caret < 0) Box.SelectAll(); else Box.Select(caret, 0);
            foreach (char k in text) Key(k);
            if (text.Length == 0) Key('\x7f');
        }
        /// <summary>A date edit left shows the date its text makes (a date that does not exist: the empty date), as VO's.</summary>
        internal override void Left() { if (_tmpl == null && _valType == "D") { Value = Value; Modified = true; } }
        public override bool ReadOnly { get => Box.ReadOnly; set => Box.ReadOnly = value; }
        public override __Usual Value
        {
            get
            {
                if (_shownText != null && Native.Text == _shownText) return _value;
                var t = _tmpl == null ? Native.Text : new string(Native.Text.Where((c, i) => i >= _tmpl.Length || Slot(_tmpl[i])).ToArray());
                return _valType == null ? (__Usual)t : Parse(t, _valType);
            }
            set
            {
                var vt = ValTypeOf(value);
                if (FieldSpec != null && FieldSpec.ValType != "C" && vt != null && vt != FieldSpec.ValType)
                {   // a typed edit (FieldSpec "D"/"N"/"L") keeps its type whatever is assigned, as VO's
                    value = Parse(U.Str(value), FieldSpec.ValType);
                    vt = FieldSpec.ValType;
                }
                if (FieldSpec != null) vt = FieldSpec.ValType;
                if (vt != null && vt != "O") _valType = vt;
                _value = value;
                Programmatic = true;
                Native.Text = _tmpl != null && !(U.Obj(value) is __Date) ? Masked(Format(value, FieldSpec)) : Format(value, FieldSpec);
                Programmatic = false;
                _shownText = Native.Text;
                Modified = false;
            }
        }
        public override string TextValue
        {
            get => Native.Text;
            set { Programmatic = true; Native.Text = value ?? ""; Programmatic = false; _shownText = null; }
        }
        public virtual __Usual Clear(params __Usual[] a) { TextValue = ""; return __Usual._NIL; }
        public virtual __Usual Copy(params __Usual[] a) { Box.Copy(); return __Usual._NIL; }
    }

    /// <summary>A multi-line edit; AddItem(cLine) appends a line.</summary>
    public class MultiLineEdit : SingleLineEdit
    {
        public MultiLineEdit(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public MultiLineEdit(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var t = new WF.TextBox { Multiline = true, ScrollBars = WF.ScrollBars.Vertical, AcceptsReturn = true, WordWrap = true };
            t.TextChanged += (a, b) => Changed();
            return t;
        }
    }

    /// <summary>A label.</summary>
    public class FixedText : TextControl
    {
        public FixedText(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public FixedText(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative() => new WF.Label { AutoSize = false };
        public override __Usual Value { get => Native.Text; set => TextValue = Format(value, FieldSpec); }
    }

    /// <summary>A push button: a click calls the owner's method named like the button (else ButtonClick).</summary>
    public class PushButton : TextControl
    {
        public PushButton(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public PushButton(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var b = new WF.Button { UseVisualStyleBackColor = true };
            b.Click += (a, e) => Owner?.DispatchButton(this);
            b.DoubleClick += (a, e) => Owner?.ButtonDoubleClick(U.Of(new ControlEvent(this)));
            return b;
        }
        public override __Usual Value { get => Native.Text; set => TextValue = U.Str(value); }
    }

    public class CheckBox : TextControl
    {
        public CheckBox(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public CheckBox(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var c = new WF.CheckBox();
            c.CheckedChanged += (a, e) => { if (!Programmatic) { Modified = true; Owner?.ControlValueChanged(this); } };
            c.Click += (a, e) => Owner?.DispatchButton(this);
            return c;
        }
        WF.CheckBox Box => (WF.CheckBox)Native;
        public bool Checked { get => Box.Checked; set { Programmatic = true; Box.Checked = value; Programmatic = false; } }
        public override __Usual Value { get => Box.Checked; set => Checked = U.Bool(value); }
        public override string TextValue { get => Box.Checked ? "T" : "F"; set => Checked = U.Bool(value); }
    }

    public class RadioButton : TextControl
    {
        public RadioButton(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public RadioButton(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            // a click presses this button and releases the others of its group (its RadioButtonGroup, else the window's
            // radio buttons that are in no group); code setting Value touches only this button, as in VO
            var c = new WF.RadioButton { AutoCheck = false };
            c.Click += (a, e) => Press();
            return c;
        }
        /// <summary>Presses the button as a person would.</summary>
        public void Press()
        {
            if (Group != null) Group.Select(this);
            else if (Owner != null)
            {
                foreach (var r in Owner.ControlList.OfType<RadioButton>().Where(r => r != this && r.Group == null)) r.Pressed = false;
                Pressed = true;
                Modified = true;
                Owner.ControlValueChanged(this);
            }
            else Pressed = true;
            Owner?.DispatchButton(this);
        }
        internal RadioButtonGroup Group;
        internal __Usual GroupValue;
        WF.RadioButton Box => (WF.RadioButton)Native;
        public bool Pressed { get => Box.Checked; set { Programmatic = true; Box.Checked = value; Programmatic = false; } }
        public override __Usual Value { get => Box.Checked; set => Pressed = U.Bool(value); }
        public override string TextValue { get => Box.Checked ? "T" : "F"; set => Pressed = U.Bool(value); }
    }

    /// <summary>A group box.</summary>
    public class GroupBox : TextControl
    {
        public GroupBox(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { Native.SendToBack(); }
        public GroupBox(params __Usual[] args) : base(args) { Native.SendToBack(); }
        protected override WF.Control CreateNative() => new WF.Label { BorderStyle = WF.BorderStyle.FixedSingle, AutoSize = false };
    }

    /// <summary>A group of radio buttons: FillUsing({{oRadioButton, uValue}, ...}); Value is the value of the pressed button.</summary>
    public class RadioButtonGroup : GroupBox
    {
        readonly List<RadioButton> _buttons = new List<RadioButton>();
        public RadioButtonGroup(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public RadioButtonGroup(params __Usual[] args) : base(args) { }
        public virtual __Usual FillUsing(params __Usual[] a)
        {
            _buttons.Clear();
            if (U.ArgObj(a, 0) is __Array arr)
                foreach (var e in arr)
                {
                    RadioButton rb; __Usual v;
                    if (U.Obj(e) is __Array pair) { rb = U.Obj(pair[0]) as RadioButton; v = pair.Length > 1 ? pair[1] : __Usual._NIL; }
                    else { rb = U.Obj(e) as RadioButton; v = rb?.Name ?? ""; }
                    if (rb == null) continue;
                    rb.Group = this; rb.GroupValue = v; _buttons.Add(rb);
                }
            return __Usual._NIL;
        }
        internal void Select(RadioButton rb)
        {
            foreach (var b in _buttons) if (b != rb) b.Pressed = false;
            rb.Pressed = true;
            Modified = true;
            Owner?.ControlValueChanged(this);
        }
        public override __Usual Value
        {
            get { var b = _buttons.FirstOrDefault(x => x.Pressed); return b == null ? __Usual._NIL : b.GroupValue; }
            set
            {
                foreach (var b in _buttons) b.Pressed = __Usual.__InexactEquals(b.GroupValue, value);
            }
        }
        public override __Usual Show(params __Usual[] a) { base.Show(); _buttons.ForEach(b => b.Show()); return __Usual._NIL; }
        public override __Usual Hide(params __Usual[] a) { base.Hide(); _buttons.ForEach(b => b.Hide()); return __Usual._NIL; }
        public override __Usual Enable(params __Usual[] a) { _buttons.ForEach(b => b.Enable()); return __Usual._NIL; }
        public override __Usual Disable(params __Usual[] a) { _buttons.ForEach(b => b.Disable()); return __Usual._NIL; }
    }

    /// <summary>Items of a list box or combo box: the shown text and the value (FillUsing/AddItem).</summary>
    internal sealed class ListEntry
    {
        public string Text; public __Usual Value;
        public override string ToString() => Text;
    }

    /// <summary>The base of ComboBox and ListBox. AddItem(cText, nPos, uValue); FillUsing(aItems) with strings or
    /// {cText, uValue} pairs; Value is the value of the selected item (its text when it has none); positions are 1-based.</summary>
    public class BaseListBox : TextControl
    {
        public BaseListBox(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public BaseListBox(params __Usual[] args) : base(args) { }
        protected virtual WF.ListControl List => (WF.ListControl)Native;
        internal System.Collections.IList Items => Native is WF.ComboBox c ? (System.Collections.IList)c.Items : ((WF.ListBox)Native).Items;
        internal int SelIndex { get => List.SelectedIndex; set { Programmatic = true; List.SelectedIndex = value; Programmatic = false; } }
        protected void Selected()
        {
            if (Programmatic) return;
            _kept = -1;
            Modified = true;
            Owner?.ControlValueChanged(this);
            Owner?.ListBoxSelect(U.Of(new ListBoxSelectEvent(this)));
        }

        public virtual __Usual AddItem(params __Usual[] a)
        {
            var e = new ListEntry { Text = U.Str(U.Arg(a, 0)), Value = a != null && a.Length > 2 && !U.IsNil(a[2]) ? a[2] : U.Arg(a, 0) };
            int pos = U.Int(U.Arg(a, 1));
            if (pos > 0 && pos <= Items.Count) Items.Insert(pos - 1, e); else { Items.Add(e); pos = Items.Count; }
            return pos;
        }
        public virtual __Usual FillUsing(params __Usual[] a)
        {
            Items.Clear();
            var src = U.ArgObj(a, 0);
            if (src is __Array arr)
                foreach (var x in arr)
                {
                    if (U.Obj(x) is __Array pair) Items.Add(new ListEntry { Text = U.Str(pair[0]), Value = pair.Length > 1 ? pair[1] : pair[0] });
                    else Items.Add(new ListEntry { Text = U.Str(x), Value = x });
                }
            return __Usual._NIL;
        }
        public virtual __Usual DeleteAll(params __Usual[] a) { Items.Clear(); if (Native is WF.ComboBox c) c.Text = ""; return __Usual._NIL; }
        public virtual __Usual Clear(params __Usual[] a) => DeleteAll();
        public virtual __Usual DeleteItem(params __Usual[] a)
        {
            int n = a == null || a.Length == 0 ? SelIndex + 1 : U.Int(a[0]);
            if (n >= 1 && n <= Items.Count) Items.RemoveAt(n - 1);
            return __Usual._NIL;
        }
        public virtual __Usual GetItem(params __Usual[] a) { int n = U.Int(U.Arg(a, 0)); return n >= 1 && n <= Items.Count ? ((ListEntry)Items[n - 1]).Text : ""; }
        public int ItemCount => Items.Count;
        // a value assigned that is no item's value but an item's text (a bound field's text): the item shows, and the
        // control's Value stays the value assigned until a person picks an item, as VO keeps an assigned value
        int _kept = -1;
        __Usual _keptValue;
        public override __Usual Value
        {
            get => _kept >= 0 && _kept == SelIndex ? _keptValue : SelIndex >= 0 ? ((ListEntry)Items[SelIndex]).Value : (__Usual)Native.Text;
            set
            {
                _kept = -1;
                for (int i = 0; i < Items.Count; i++)
                    if (__Usual.__InexactEquals(((ListEntry)Items[i]).Value, value) && __Usual.__InexactEquals(value, ((ListEntry)Items[i]).Value)) { SelIndex = i; return; }
                for (int i = 0; i < Items.Count; i++)
                    if (string.Equals(((ListEntry)Items[i]).Text.TrimEnd(), U.Str(value).TrimEnd(), StringComparison.OrdinalIgnoreCase)) { SelIndex = i; _kept = i; _keptValue = value; return; }
                SelIndex = -1;
                if (Native is WF.ComboBox c && c.DropDownStyle != WF.ComboBoxStyle.DropDownList) { Programmatic = true; c.Text = U.Str(value); Programmatic = false; }
            }
        }
        public override string TextValue
        {
            get => SelIndex >= 0 ? ((ListEntry)Items[SelIndex]).Text : Native.Text;
            set => Value = value;
        }
    }

    /// <summary>A combo box (drop-down with an edit: CurrentText is the edit's text).</summary>
    public class ComboBox : BaseListBox
    {
        public ComboBox(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public ComboBox(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var c = new WF.ComboBox { DropDownStyle = WF.ComboBoxStyle.DropDown };
            // a pick from the dropped list: the program's ListBoxSelect once the list has closed (mono's list holds the
            // pointer until then, so a click made while the program worked on the pick was lost)
            c.SelectedIndexChanged += (a, e) => { if (!Programmatic && c.DroppedDown) c.BeginInvoke((Action)Selected); else Selected(); };
            c.TextChanged += (a, e) => Changed();
            return c;
        }
        WF.ComboBox Box => (WF.ComboBox)Native;
        public override string CurrentText { get => Box.Text; set { Programmatic = true; Box.Text = value ?? ""; Programmatic = false; } }
        bool _ro;
        /// <summary>A read-only combo shows its text and cannot be changed (disabled).</summary>
        public override bool ReadOnly { get => _ro; set { _ro = value; Box.Enabled = !value; } }
    }

    public class ListBox : BaseListBox
    {
        public ListBox(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public ListBox(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var l = new WF.ListBox { IntegralHeight = false };
            l.SelectedIndexChanged += (a, e) => Selected();
            l.DoubleClick += (a, e) => Owner?.ListBoxClick(U.Of(new ControlEvent(this)));
            return l;
        }
    }

    /// <summary>A progress bar: Range = Range(min, max); Position; Advance(n).</summary>
    public class ProgressBar : Control
    {
        public ProgressBar(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public ProgressBar(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative() => new WF.ProgressBar();
        WF.ProgressBar Bar => (WF.ProgressBar)Native;
        public __Usual Range
        {
            get => new __Usual(new Range(Bar.Minimum, Bar.Maximum));
            set { if (U.Obj(value) is Range r) { Bar.Minimum = Math.Min(r.Min, r.Max); Bar.Maximum = Math.Max(r.Min, r.Max); } }
        }
        public __Usual Position
        {
            get => Bar.Value;
            set { Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, U.Int(value))); Bar.Update(); WF.Application.DoEvents(); }
        }
        public override __Usual Value { get => Bar.Value; set => Position = value; }
    }

    /// <summary>A rich edit: LoadFromFile(cFile) shows a .rtf or text file.</summary>
    public class RichEdit : MultiLineEdit
    {
        // mono's text layout notes the fonts that need kerning in a static table keyed by the font's hash: it looks up a
        // line's first font before measuring the line and adds the line's first font after, so a line whose first font
        // changed in between (a .rtf's) can add a key that is there, an error in the window's creation that ends the
        // program. The table takes a font noted twice once, as the look-up means.
        static RichEdit()
        {
            var f = typeof(WF.TextBoxBase).Assembly.GetType("System.Windows.Forms.Line")?.GetField("kerning_fonts", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (f?.GetValue(null) is System.Collections.Hashtable h && !(h is KerningFonts)) f.SetValue(null, new KerningFonts(h));
        }
        sealed class KerningFonts : System.Collections.Hashtable
        {
            public KerningFonts(System.Collections.IDictionary d) : base(d) { }
            public override void Add(object key, object value) => this[key] = value;
        }
        public RichEdit(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public RichEdit(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var r = new WF.RichTextBox();
            r.TextChanged += (a, b) => Changed();
            return r;
        }
        public virtual __Usual LoadFromFile(params __Usual[] a)
        {
            var f = U.Str(U.Arg(a, 0));
            var path = OutLog.MapPath(f);
            if (!System.IO.File.Exists(path)) return false;
            var r = (WF.RichTextBox)Native;
            try { if (path.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase)) r.LoadFile(path, WF.RichTextBoxStreamType.RichText); else r.Text = System.IO.File.ReadAllText(path); }
            catch { r.Text = System.IO.File.ReadAllText(path); }
            return true;
        }
        public virtual __Usual EnableAdvancedTypography(params __Usual[] a) => __Usual._NIL;
    }

    /// <summary>A month calendar: Value/Selection is the chosen date; TextValue the date as text.</summary>
    public class MonthCalendar : Control
    {
        public MonthCalendar(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public MonthCalendar(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var m = new WF.MonthCalendar { MaxSelectionCount = 1 };
            m.DateSelected += (a, e) => { Modified = true; Owner?.ControlNotify(U.Of(new ControlNotifyEvent(this, 0))); };
            return m;
        }
        WF.MonthCalendar Cal => (WF.MonthCalendar)Native;
        public __Usual Selection { get => new __Usual(new __Date(Cal.SelectionStart.Date)); set { var o = U.Obj(value); if (o is __Date d && !d.IsEmpty) Cal.SetDate(d.Value); } }
        public override __Usual Value { get => Selection; set => Selection = value; }
        public override string TextValue { get => new __Date(Cal.SelectionStart.Date).ToString(); set { var d = RuntimeState.ParseDate(value ?? ""); if (!d.IsEmpty) Cal.SetDate(d.Value); } }
    }

    /// <summary>A tab control: AppendTab(symName, cCaption, oPageWindow) puts the page window in a new tab; DeleteTab(symName);
    /// SelectTab(symName); CurrentTab is the name of the shown tab.</summary>
    public class TabControl : Control
    {
        public TabControl(Window owner, __Usual id, Point origin = null, Dimension size = null, __Usual extra = default) : base(owner, id, origin, size, extra) { }
        public TabControl(params __Usual[] args) : base(args) { }
        protected override WF.Control CreateNative()
        {
            var t = new WF.TabControl();
            t.SelectedIndexChanged += (a, e) => Owner?.ControlNotify(U.Of(new ControlNotifyEvent(this, -551)));
            return t;
        }
        WF.TabControl Tabs => (WF.TabControl)Native;
        public virtual __Usual AppendTab(params __Usual[] a)
        {
            var name = U.Name(U.Arg(a, 0));
            var page = new WF.TabPage(U.Str(U.Arg(a, 1))) { Name = name.ToUpperInvariant() };
            if (U.ArgObj(a, 2) is Window w)
            {
                w.Form.TopLevel = false; w.Form.FormBorderStyle = WF.FormBorderStyle.None; w.Form.Dock = WF.DockStyle.Fill;
                page.Controls.Add(w.Form); w.Form.Show();
            }
            Tabs.TabPages.Add(page);
            return true;
        }
        public virtual __Usual DeleteTab(params __Usual[] a)
        {
            var name = U.Name(U.Arg(a, 0)).ToUpperInvariant();
            var p = Tabs.TabPages.Cast<WF.TabPage>().FirstOrDefault(x => x.Name == name);
            if (p != null) Tabs.TabPages.Remove(p);
            return p != null;
        }
    }
}
