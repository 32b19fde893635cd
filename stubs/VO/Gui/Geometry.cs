// Stands in for the VO class library (GUI): Point, Dimension, Range, Color, Brush, Font, Pointer, ResourceID, HyperLabel, FieldSpec.
using System;
using XSharp;
using SD = System.Drawing;

namespace VO
{
    /// <summary>A position in pixels, x from the left, y from the top of the owner's client area.</summary>
    public class Point : VObject
    {
        public int X { get; set; }
        public int Y { get; set; }
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public Point(__Usual x, __Usual y) { X = U.Int(x); Y = U.Int(y); }
        public Point(params __Usual[] a) { X = U.Int(U.Arg(a, 0)); Y = U.Int(U.Arg(a, 1)); }
        internal SD.Point ToDrawing() => new SD.Point(X, Y);
    }

    public class Dimension : VObject
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public Dimension() { }
        public Dimension(int w, int h) { Width = w; Height = h; }
        public Dimension(__Usual w, __Usual h) { Width = U.Int(w); Height = U.Int(h); }
        public Dimension(params __Usual[] a) { Width = U.Int(U.Arg(a, 0)); Height = U.Int(U.Arg(a, 1)); }
        internal SD.Size ToDrawing() => new SD.Size(Width, Height);
    }

    /// <summary>A numeric range (ProgressBar.Range, spinners).</summary>
    public class Range : VObject
    {
        public int Min { get; set; }
        public int Max { get; set; }
        public Range(__Usual min, __Usual max) { Min = U.Int(min); Max = U.Int(max); }
    }

    /// <summary>A colour: Color(r, g, b) or Color(nColorIndex) with the VO colour numbers
    /// 0 black, 1 blue, 2 green, 3 cyan, 4 red, 5 magenta, 6 yellow, 7 white.</summary>
    public class Color : VObject
    {
        static readonly SD.Color[] Indexed = {
            SD.Color.Black, SD.Color.Blue, SD.Color.Green, SD.Color.Cyan,
            SD.Color.Red, SD.Color.Magenta, SD.Color.Yellow, SD.Color.White };

        public SD.Color Native { get; private set; }
        public Color() { Native = SD.Color.Black; }
        public Color(int index) { Native = index >= 0 && index < Indexed.Length ? Indexed[index] : SD.Color.FromArgb(index & 0xFF, (index >> 8) & 0xFF, (index >> 16) & 0xFF); }
        public Color(int r, int g, int b) { Native = SD.Color.FromArgb(Clamp(r), Clamp(g), Clamp(b)); }
        public Color(params __Usual[] a)
        {
            if (a == null || a.Length == 0) Native = SD.Color.Black;
            else if (a.Length == 1) Native = new Color(U.Int(a[0])).Native;
            else Native = SD.Color.FromArgb(Clamp(U.Int(a[0])), Clamp(U.Int(U.Arg(a, 1))), Clamp(U.Int(U.Arg(a, 2))));
        }
        static int Clamp(int v) => Math.Max(0, Math.Min(255, v));

        internal static SD.Color? From(object o)
        {
            o = U.Obj(o);
            if (o is Color c) return c.Native;
            if (o is Brush b) return b.Color?.Native;
            if (o is int i) return new Color(i).Native;
            return null;
        }
    }

    /// <summary>A brush: Brush(oColor) or Brush(nColorIndex).</summary>
    public class Brush : VObject
    {
        public Color Color { get; private set; }
        public Brush() { Color = new Color(7); }
        public Brush(Color c) { Color = c; }
        public Brush(params __Usual[] a)
        {
            var o = U.ArgObj(a, 0);
            Color = o as Color ?? (o is Brush b ? b.Color : new Color(U.Int(o, 7)));
        }
    }

    /// <summary>A font: Font(nFamily, nPointSize, cFaceName).</summary>
    public class Font : VObject
    {
        public string FaceName { get; set; } = "Microsoft Sans Serif";
        public float PointSize { get; set; } = 8;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public Font() { }
        public Font(params __Usual[] a)
        {
            var size = U.ArgObj(a, 1);
            if (size != null) PointSize = U.Int(size, 8);
            var face = U.ArgObj(a, 2);
            if (face != null) FaceName = U.Str(face);
        }
        // one drawing font per face/size/style, kept for the life of the program: mono's libgdiplus is not thread-safe, and a
        // font left to the finalizer thread is freed while the window thread draws (a native crash, seen under the tests)
        static readonly System.Collections.Generic.Dictionary<string, SD.Font> Made = new System.Collections.Generic.Dictionary<string, SD.Font>();
        internal SD.Font ToDrawing()
        {
            var st = SD.FontStyle.Regular;
            if (Bold) st |= SD.FontStyle.Bold;
            if (Italic) st |= SD.FontStyle.Italic;
            if (Underline) st |= SD.FontStyle.Underline;
            string key = FaceName + "|" + PointSize + "|" + st;
            lock (Made)
            {
                if (!Made.TryGetValue(key, out var f))
                {
                    try { f = new SD.Font(FaceName, PointSize, st); } catch { f = new SD.Font(SD.FontFamily.GenericSansSerif, PointSize, st); }
                    Made[key] = f;
                }
                return f;
            }
        }
    }

    /// <summary>A mouse pointer: Pointer(POINTERHOURGLASS) shows the wait cursor, Pointer(POINTERARROW) or Pointer() the arrow.</summary>
    public class Pointer : VObject
    {
        public int Kind { get; }
        public Pointer() { }
        public Pointer(params __Usual[] a) { Kind = U.Int(U.Arg(a, 0)); }
        internal System.Windows.Forms.Cursor ToCursor() =>
            Kind == 32514 || Kind == 1 ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
    }

    /// <summary>A resource name or number: for the stand-in only the name counts (it names the window or control).</summary>
    public class ResourceID : VObject
    {
        public string Name { get; }
        public int ID { get; }
        public ResourceID(params __Usual[] a)
        {
            var o = U.ArgObj(a, 0);
            if (o is string s) Name = s; else { ID = U.Int(o); Name = o?.ToString() ?? ""; }
        }
    }

    /// <summary>The name, caption and description of a control or field: HyperLabel(#Name, "Caption", "Description", "HelpContext").</summary>
    public class HyperLabel : VObject
    {
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string HelpContext { get; set; }
        public HyperLabel(params __Usual[] a)
        {
            Name = U.Name(U.Arg(a, 0));
            Caption = U.Str(U.Arg(a, 1));
            Description = U.Str(U.Arg(a, 2));
            HelpContext = U.Str(U.Arg(a, 3));
        }
    }

    /// <summary>The type, length and decimals of a field (FieldSpec(oHyperLabel, cType, nLen, nDec)); formats a value for a column.</summary>
    public class FieldSpec : VObject
    {
        public HyperLabel HyperLabel { get; set; }
        public string ValType { get; set; } = "C";
        public int Length { get; set; }
        public int Decimals { get; set; }
        public string Picture { get; set; }
        public FieldSpec(params __Usual[] a)
        {
            HyperLabel = U.ArgObj(a, 0) as HyperLabel ?? new HyperLabel(U.Arg(a, 0));
            var t = U.Str(U.Arg(a, 1));
            if (t.Length > 0) ValType = t.Substring(0, 1).ToUpperInvariant();
            Length = U.Int(U.Arg(a, 2));
            Decimals = U.Int(U.Arg(a, 3));
        }
        internal string Format(object v)
        {
            v = U.Obj(v);
            if (v == null) return "";
            if (ValType == "N" && v is IConvertible && !(v is string))
                try { return Convert.ToDouble(v).ToString("F" + Decimals, System.Globalization.CultureInfo.InvariantCulture); } catch { }
            return U.Str(v);
        }
    }
}

namespace VO
{
    /// <summary>The clipboard: Clear(), Insert(cText), RetrieveString(). Kept in the process and, where a desktop
    /// clipboard exists, put there too.</summary>
    public class Clipboard : VObject
    {
        static string _text = "";
        public Clipboard(params __Usual[] a) { }
        public __Usual Clear(params __Usual[] a) { _text = ""; Try(() => System.Windows.Forms.Clipboard.Clear()); return __Usual._NIL; }
        public __Usual Insert(params __Usual[] a)
        {
            _text = U.Str(U.Arg(a, 0));
            var t = _text;
            if (t.Length > 0) Try(() => System.Windows.Forms.Clipboard.SetText(t));
            return true;
        }
        static void Try(Action f) { try { f(); } catch { } }
    }
}
