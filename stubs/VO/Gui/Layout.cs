// Stands in for the placement of controls that the VO window editor keeps in a window's resource: the window
// constructors written for the port (the parts' *.Init.cs, 008's Okna.Konstruktory.cs) create their controls and leave
// where they stand to Layout.Arrange; Layout.Password gives an edit VO's password style (ES_PASSWORD).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using WF = System.Windows.Forms;
using SD = System.Drawing;

namespace VO
{
    public static class Layout
    {
        const int Margin = 10, Row = 24, FieldWidth = 150, LabelGap = 6, ColumnGap = 16, Fits = 980, Tall = 640;   // the shell's inner size

        /// <summary>Arrange(oWindow, nColumns, cField, cLabel, ...): places the window's controls made so far, in the order
        /// made, those that are shown: each field (one-line edit, combo box) with its label at its left, the fields in
        /// nColumns columns (narrower where they would not fit the shell); a text that labels nothing takes a field's place (a row if longer),
        /// a check box or radio button half of one (if its caption fits); a group box starts a section under its caption;
        /// a list, grid, tab control or multi-line edit takes a row of the full width, the sub-windows the room the window
        /// leaves under the fields (the shell's height until it is shown, then its own); the push buttons a row at the bottom (90
        /// wide, narrower where that keeps them on one row; at the top where the window is taller than the shell). A field's
        /// label is the FixedText or push button given after its name (or named txt+name, txt_+name, SC_+name), else the
        /// text given after its name, else its HyperLabel's
        /// caption, else its name in words ("datum_podania": "Datum podania"); a caption that is the control's own name is
        /// worded so too ("txtDatumOd": "Datum od", "chkSobota": "Sobota"), while such a text or group box that labels
        /// nothing, or one without text, is left out (until the code gives it a text); a FixedText given with a label stands
        /// as a field. Until the window is first shown, what the code shows or hides is laid out anew; then a control keeps
        /// its place (one hidden leaves it empty) and one shown that has none yet takes the next after them: nothing moves
        /// under the user, as in VO (in a sub-window it takes its place in the order made). Until the window is shown
        /// its inner size fits it all; then it grows where what the code shows needs more room.</summary>
        public static void Arrange(Window w, int columns, params string[] labels)
        {
            var all = w.ControlList.ToList();
            var own = all.ToDictionary(c => c, c => c.Native.Width);     // the width the code gave (a wide control keeps it if wider)
            var label = new Dictionary<Control, object>();          // a FixedText or the text of a drawn label
            for (int i = 0; i + 1 < labels.Length; i += 2)
            {
                var f = w.GetControl(labels[i]);
                var l = w.GetControl(labels[i + 1]);
                if (f != null) label[f] = l is FixedText || l is PushButton ? l : (object)labels[i + 1];
            }
            foreach (var f in all.Where(c => Labelled(c) && !label.ContainsKey(c)))
            {
                var t = all.OfType<FixedText>().FirstOrDefault(x => x.Name == "TXT" + f.Name || x.Name == "TXT_" + f.Name || x.Name == "SC_" + f.Name);
                if (t != null && !label.Values.Contains(t)) label[f] = t;
            }
            foreach (var f in all.Where(c => Labelled(c) && !label.ContainsKey(c)))
                label[f] = !string.IsNullOrEmpty(f.HyperLabel?.Caption) ? f.HyperLabel.Caption : Words(Given(f));
            foreach (var c in all.OfType<TextControl>().Where(c => string.Equals(c.Caption, c.Name, StringComparison.OrdinalIgnoreCase) || Regex.IsMatch(c.Caption, "^(the)?(FixedText|GroupBox)[0-9]+$")))
                c.Caption = (c is FixedText && !label.Values.Contains(c)) || c is GroupBox ? "" : Words(Regex.Replace(Given(c), "^(txt_?|chk|btn|SC_)", "", RegexOptions.IgnoreCase));
            var host = w.ControlHost;
            int labelWidth = Math.Min(150, label.Values.Where(v => !(v is PushButton)).Select(v => Measure(v is FixedText t ? t.Caption : (string)v, host.Font)).DefaultIfEmpty(60).Max());
            foreach (var p in label.Where(p => p.Value is string)) Draw(host, p.Key.Native, (string)p.Value, labelWidth);
            if (host == w.Form) w.Form.AutoScroll = true;
            int fits = Fits;
            var inOwner = w is DataWindow dw && dw.IsSubWindow ? arranged.GetValue(w.Form, _ => new StrongBox<int>()) : null;
            if (inOwner != null) fits -= 2 * Margin + 4;    // inside its owner's margins, as wide as its fields
            bool Field(Control c) => IsField(c) || (c is FixedText && label.ContainsKey(c));    // a text the code fills, with its label
            string shown = null;
            List<Control> kept = null;
            bool seen = false;
            void Place()
            {
                if (w.IsDestroyed || w.Form.IsDisposed) return;     // (the code hides a control of a window it has closed)
                // on the screen, a control keeps its place, as in VO: what the code hides leaves it empty, and one it shows
                // that has none yet takes the next after them (the rest stay where the user sees them)
                seen |= w.Form.Visible;
                var keep = seen ? kept : null;
                var now = all.Where(Shown).ToList();
                if (keep != null)
                {   // in a sub-window (the form of the row its owner moves to) one shown anew stands in the window's order, after
                    // the kept one made before it, not under the lists below the fields
                    var list = keep.Where(c => !c.Native.IsDisposed && c.Native.Parent != null).ToList();
                    foreach (var c in now.Where(c => !keep.Contains(c))) list.Insert(inOwner == null ? list.Count : list.FindLastIndex(k => all.IndexOf(k) < all.IndexOf(c)) + 1, c);
                    now = list;
                }
                int avail = seen ? host.ClientSize.Height : Tall;     // the height the window has (its opening size: the shell's)
                var marks = now.Select(c => c.GetHashCode() + (c is FixedText && c.Caption.Length == 0 ? "-" : "") + (Shown(c) ? "" : "h")).ToList();
                var sig = avail + ":" + string.Join(",", marks);
                if (sig == shown) { host.Invalidate(); return; }
                shown = sig;
                var none = new HashSet<Control>();
                int field = Math.Min(FieldWidth, (fits - 2 * Margin - (columns - 1) * ColumnGap) / columns - labelWidth - LabelGap);
                int cell = labelWidth + LabelGap + field, half = (cell - ColumnGap) / 2, width = columns * cell + (columns - 1) * ColumnGap;
                int y = Margin, slot = 0, right = Margin + width;        // a field takes two slots of a row, a check box one
                int X(int n) => Margin + n / 2 * (cell + ColumnGap) + n % 2 * (half + ColumnGap);
                void NewRow() { if (slot > 0) { y += Row; slot = 0; } }
                void Next(int n) { if ((slot += n) >= 2 * columns) NewRow(); }
                var grid = new List<WF.Control>();
                var at = new Dictionary<WF.Control, SD.Rectangle>();   // where each control goes, set once at the end
                foreach (var c in now.Where(c => !(c is PushButton) && !label.Values.Contains(c)))
                {
                    var n = c.Native;
                    if ((c is GroupBox || c is FixedText) && c.Caption.Length == 0 && !label.ContainsKey(c) && !(keep?.Contains(c) ?? false))
                    {
                        at[n] = SD.Rectangle.Empty;                            // a label or frame of nothing known
                        none.Add(c);
                        continue;
                    }
                    grid.Add(n);
                    if (c is GroupBox)
                    {
                        NewRow();
                        at[n] = new SD.Rectangle(Margin, y + 1, width, 19);
                        y += 22;
                    }
                    else if (Field(c) || !(c is TextControl) || c is MultiLineEdit || c is ListBox)
                    {
                        bool wide = !Field(c);
                        if (wide) NewRow(); else if (slot % 2 == 1) Next(1);
                        int x = X(slot), lw = label.ContainsKey(c) ? labelWidth + LabelGap : 0;
                        int h = wide ? Math.Max(c is MultiLineEdit ? 40 : 60, n.Height) : 22;
                        int pages = c is TabControl ? 2 * Margin + 12 : 0;   // a page holds a window laid out as this one
                        at[n] = new SD.Rectangle(x + lw, y, wide ? Math.Max(width - lw + pages, own[c]) : field, h);
                        if (label.TryGetValue(c, out var l) && l is Control lc)
                        {
                            at[lc.Native] = lc is PushButton ? new SD.Rectangle(x, y - 1, labelWidth, 24) : new SD.Rectangle(x, y + 3, labelWidth, 19);
                            grid.Add(lc.Native);
                        }
                        right = Math.Max(right, at[n].Right);
                        if (wide) y += h + 6; else Next(2);
                    }
                    else if ((c is CheckBox || c is RadioButton) && Measure(c.Caption, host.Font) + 18 <= half)
                    {
                        at[n] = new SD.Rectangle(X(slot), y, half, 22);
                        Next(1);
                    }
                    else if (c is FixedText && Measure(c.Caption, host.Font) > cell)
                    {   // a longer text (a question the code puts) takes a row, or more lines where it is longer still
                        NewRow();
                        int lines = Math.Min(4, (Measure(c.Caption, host.Font) * 11 / 10 + width - 1) / width);
                        at[n] = new SD.Rectangle(Margin, y, width, 22 + (lines - 1) * 16);
                        y += Row + (lines - 1) * 16;
                    }
                    else
                    {
                        if (slot % 2 == 1) Next(1);
                        at[n] = new SD.Rectangle(X(slot), y, cell, 22);
                        Next(2);
                    }
                }
                foreach (var p in label.Where(p => p.Value is Control t && !Shown(p.Key) && Shown(t))) at[((Control)p.Value).Native] = SD.Rectangle.Empty;
                kept = now.Where(c => !none.Contains(c)).ToList();
                NewRow();
                var subs = new List<(WF.Control, SD.Rectangle)>();    // a sub-window (a list of the window's rows) under the fields
                var inner = host.Controls.OfType<VOForm>().Where(f => f.Window is DataWindow d && d.IsSubWindow && !d.IsDestroyed).ToList();
                int Wide(WF.Control f) => Math.Max(width, arranged.TryGetValue(f, out var sw) ? sw.Value : f.Width);
                foreach (var f in inner) right = Math.Max(right, Margin + Wide(f));
                var buttons = now.OfType<PushButton>().Where(b => !label.Values.Contains(b)).ToList();
                int least = 90;     // a button is 90 wide, narrower (to its caption) where that keeps the buttons on one row
                int Row1(int m) => buttons.Sum(b => Math.Max(m, Measure(b.Caption, host.Font) + 16) + 6) - 6;
                while (least > 60 && Row1(least) > right - Margin) least -= 10;
                if (Row1(least) > right - Margin) least = 90;
                int Buttons(int by, bool place)
                {
                    int bx = Margin;
                    foreach (var b in buttons)
                    {
                        int bw = Math.Max(least, Measure(b.Caption, host.Font) + 16);
                        if (bx > Margin && bx + bw > right) { bx = Margin; by += 32; }
                        if (place) at[b.Native] = new SD.Rectangle(bx, by, bw, 26);
                        bx += bw + 6;
                    }
                    return bx > Margin ? by + 32 : by;
                }
                int room = (avail - y - 6 - Buttons(0, false)) / Math.Max(1, inner.Count) - 6;  // what the window leaves its sub-windows
                foreach (var f in inner)
                {
                    subs.Add((f, new SD.Rectangle(Margin, y, Wide(f), Math.Max(150, room))));
                    f.Anchor = WF.AnchorStyles.Left | WF.AnchorStyles.Top;    // (placed here again when the window's size changes)
                    y += subs.Last().Item2.Height + 6;
                }
                int top = y += 6;
                y = Buttons(y, true);
                if (y > Math.Max(Tall, avail))
                {   // taller than the shell: the buttons above the fields, where the window opens
                    foreach (var b in buttons) at[b.Native] = new SD.Rectangle(at[b.Native].X, at[b.Native].Y - (top - Margin), at[b.Native].Width, 26);
                    foreach (var g in grid) at[g] = new SD.Rectangle(at[g].X, at[g].Y + y - top, at[g].Width, at[g].Height);
                    for (int i = 0; i < subs.Count; i++) subs[i] = (subs[i].Item1, new SD.Rectangle(subs[i].Item2.X, subs[i].Item2.Y + y - top, subs[i].Item2.Width, subs[i].Item2.Height));
                }
                // (a window inside the shell has a taller title bar than the size counts with)
                var fit = new SD.Size(right + Margin + 4 + (y > Tall ? 20 : 0), Math.Min(y, Tall) + (w.Form.IsMdiChild ? 14 : 4) + (w.MenuBar?.Height ?? 0));
                var has = w.Form.ClientSize;
                if (inOwner != null) inOwner.Value = right + Margin + 4;    // (its owner gives it its height)
                else if (!seen) w.Form.ClientSize = fit;
                else if (inner.Count == 0 && (fit.Width > has.Width || fit.Height > has.Height))    // shown: it grows for what the code shows
                {   // (within the shell, as it was shown: no scroll bars pushed into the shell)
                    var most = (w.Form.MdiParent?.Controls.OfType<WF.MdiClient>().FirstOrDefault()?.ClientSize ?? new SD.Size(9999, 9999)) - (w.Form.Size - has);
                    w.Form.ClientSize = new SD.Size(Math.Min(most.Width, Math.Max(fit.Width, has.Width)), Math.Min(most.Height, Math.Max(fit.Height, has.Height)));
                }
                // each control moved once, to where it ends (moved twice, a field stood meanwhile where the next row's is, and a
                // click made while the code showed and hid controls after a pick from a list went to another field)
                foreach (var p in at) if (p.Key.Bounds != p.Value) p.Key.Bounds = p.Value;
                foreach (var (f, r) in subs) f.Bounds = r;
                if (y > Math.Max(Tall, avail) && inner.Count == 0 && fits == Fits) { fits -= 20; shown = null; Place(); }    // a window that scrolls: its fields beside the scroll bar
                host.Invalidate();
            }
            // a menu given later (PostInit) takes its height from the window, not from the controls
            w.Form.ControlAdded += (o, e) => { if (e.Control is WF.MenuStrip m && !w.Form.Visible) w.Form.ClientSize += new SD.Size(0, m.Height); };
            w.Form.ControlRemoved += (o, e) => { if (e.Control is WF.MenuStrip m && !w.Form.Visible) w.Form.ClientSize -= new SD.Size(0, m.Height); };
            foreach (var c in all) { c.Native.VisibleChanged += (o, e) => Place(); c.Native.ParentChanged += (o, e) => Place(); }
            foreach (var c in all.OfType<FixedText>()) c.Native.TextChanged += (o, e) => Place();   // an empty one takes a place once filled
            host.Resize += (o, e) => Place();      // (a window given another size: its sub-window takes the room)
            Place();
        }

        /// <summary>Password(oEdit, ...): the edits show a mark for each letter typed, not the letters.</summary>
        public static void Password(params SingleLineEdit[] edits)
        {
            foreach (var e in edits) ((WF.TextBox)e.Native).PasswordChar = '*';
        }

        static readonly ConditionalWeakTable<WF.Control, StrongBox<int>> arranged = new ConditionalWeakTable<WF.Control, StrongBox<int>>();   // sub-windows laid out here: their width
        static bool IsField(Control c) => (c is SingleLineEdit && !(c is MultiLineEdit)) || c is ComboBox;
        static bool Labelled(Control c) => c is SingleLineEdit || c is ComboBox;

        // shown by the code (its own Show/Hide, whether or not the window is on the screen yet), not destroyed: Mono's own
        // visibility of the control, already set when VisibleChanged comes (Hidden is set after it)
        static readonly FieldInfo ownVisible = typeof(WF.Control).GetField("is_visible", BindingFlags.Instance | BindingFlags.NonPublic);
        static bool Shown(Control c) => !c.Native.IsDisposed && c.Native.Parent != null && (ownVisible != null ? (bool)ownVisible.GetValue(c.Native) : !c.Hidden);

        // the name as the window's constructor gave it ("DatumPodania"; Name is in upper case)
        static readonly FieldInfo givenName = typeof(Control).GetField("_name", BindingFlags.Instance | BindingFlags.NonPublic);
        static string Given(Control c) => givenName?.GetValue(c) as string ?? c.Name;

        static int Measure(string s, SD.Font f) => WF.TextRenderer.MeasureText(s ?? "", f).Width + 4;

        /// <summary>"datum_podania", "DatumPodania", "DATUM_PODANIA": "Datum podania".</summary>
        static string Words(string name)
        {
            var sb = new StringBuilder();
            string n = name.ToUpperInvariant() == name ? name.ToLowerInvariant() : name;
            for (int i = 0; i < n.Length; i++)
            {
                char ch = n[i];
                if (ch == '_') { if (sb.Length > 0 && sb[sb.Length - 1] != ' ') sb.Append(' '); continue; }
                if (char.IsUpper(ch) && i > 0 && char.IsLower(n[i - 1]) && sb.Length > 0) sb.Append(' ');
                sb.Append(sb.Length == 0 ? char.ToUpperInvariant(ch) : char.ToLowerInvariant(ch));
            }
            return sb.ToString().Trim();
        }

        // the labels drawn on a window's surface at the left of their fields, while the field is on the screen
        sealed class Drawn { public WF.Control Field; public string Text; public int Width; }
        static readonly ConditionalWeakTable<WF.Control, List<Drawn>> drawn = new ConditionalWeakTable<WF.Control, List<Drawn>>();

        static void Draw(WF.Control host, WF.Control field, string text, int width)
        {
            if (!drawn.TryGetValue(host, out var list))
            {
                drawn.Add(host, list = new List<Drawn>());
                host.Paint += (o, e) =>
                {
                    foreach (var d in list.Where(d => !d.Field.IsDisposed && d.Field.Parent == host && d.Field.Visible))
                        WF.TextRenderer.DrawText(e.Graphics, d.Text, host.Font, new SD.Rectangle(d.Field.Left - d.Width - LabelGap, d.Field.Top, d.Width, 22),
                            d.Field.Enabled ? host.ForeColor : SD.SystemColors.GrayText, WF.TextFormatFlags.VerticalCenter | WF.TextFormatFlags.EndEllipsis);
                };
            }
            list.Add(new Drawn { Field = field, Text = text, Width = width });
        }
    }
}
