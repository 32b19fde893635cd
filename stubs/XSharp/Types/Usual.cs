// Stands in for the X# runtime: __Usual, the VO USUAL (a variant: NIL, LOGIC, LONG, FLOAT, STRING, DATE, ARRAY,
// OBJECT, SYMBOL, CODEBLOCK, PTR) with VO's conversions and operators. default(__Usual) is NIL.
using System;
using System.Globalization;

namespace XSharp
{
    /// <summary>The type numbers UsualType() returns (VO's).</summary>
    public enum __UsualType : byte
    {
        Void = 0, Long = 1, Date = 2, Float = 3, Array = 5, Object = 6, String = 7, Logic = 8,
        Codeblock = 9, Symbol = 10, Psz = 17, Ptr = 18, Int64 = 22, DateTime = 26, Decimal = 27,
    }

    [Serializable]
    public readonly partial struct __Usual : IIndexer, IComparable, IEquatable<__Usual>
    {
        private readonly __UsualType _type;
        private readonly long _l;        // LONG, LOGIC (0/1), DATE (day number), PTR
        private readonly double _d;      // FLOAT
        private readonly short _digits;  // FLOAT display width, -1 = none
        private readonly short _decimals;// FLOAT decimals, -1 = none
        private readonly object _o;      // STRING, ARRAY, OBJECT, CODEBLOCK, SYMBOL (its name)

        public static readonly __Usual _NIL = default(__Usual);

        private __Usual(__UsualType t, long l, double d, object o, int digits = -1, int decimals = -1)
        {
            _type = t; _l = l; _d = d; _o = o; _digits = (short)digits; _decimals = (short)decimals;
        }

        // ---- constructors: the code calls new __Usual(x) with values of every kind ----
        public __Usual(bool b) : this(__UsualType.Logic, b ? 1 : 0, 0, null) { }
        public __Usual(int i) : this(__UsualType.Long, i, 0, null) { }
        public __Usual(uint i) : this(__UsualType.Long, i, 0, null) { }
        /// <summary>
        /// A 64-bit value is stored as LONG (type 1) in this stub, whereas the X# runtime gives a
        /// .NET long the Int64 type (22), so UsualType() reports 1 here.
        /// </summary>
        public __Usual(long i) : this(__UsualType.Long, i, 0, null) { }
        public __Usual(double d) : this(__UsualType.Float, 0, d, null) { }
        public __Usual(double d, int digits, int decimals) : this(__UsualType.Float, 0, d, null, digits, decimals) { }
        /// <summary>
        /// A decimal becomes a FLOAT (a double) in this stub, keeping only its scale as the
        /// decimals, whereas the X# runtime keeps it as a Decimal USUAL (27) without going through
        /// double.
        /// </summary>
        public __Usual(decimal m) : this(__UsualType.Float, 0, (double)m, null, -1, __Float.DecimalsOf(m)) { }
        public __Usual(__Float f) : this(__UsualType.Float, 0, f.Value, null, f.Digits, f.Decimals) { }
        public __Usual(string s) : this(__UsualType.String, 0, 0, s) { }
        public __Usual(__Date d) : this(__UsualType.Date, d.DayNumber, 0, null) { }
        /// <summary>
        /// A DateTime is cut down to a DATE day number in this stub, whereas the X# runtime keeps
        /// it as a DateTime USUAL (26).
        /// </summary>
        public __Usual(DateTime d) : this(__UsualType.Date, new __Date(d).DayNumber, 0, null) { }
        public __Usual(__Array a) : this(a == null ? __UsualType.Void : __UsualType.Array, 0, 0, a) { }
        public __Usual(__Symbol s) : this(__UsualType.Symbol, 0, 0, s.Name) { }
        public __Usual(__Psz p) : this(__UsualType.String, 0, 0, p.Value) { }
        public __Usual(Codeblock c) : this(c == null ? __UsualType.Void : __UsualType.Codeblock, 0, 0, c) { }
        public __Usual(IntPtr p) : this(__UsualType.Ptr, (long)p, 0, null) { }
        public __Usual(__Usual u) : this(u._type, u._l, u._d, u._o, u._digits, u._decimals) { }
        /// <summary>A by-reference argument (@x) in a Clipper call: it carries the value; the called function
        /// writes the result back into the argument array, where the caller reads it.</summary>
        public __Usual(__Usual u, bool isByRef) : this(u._type, u._l, u._d, u._o, u._digits, u._decimals) { }
        /// <summary>Any value: its runtime type decides the USUAL type (a null object is NIL).</summary>
        public __Usual(object o) : this(FromObject(o)) { }

        /// <summary>The plain method the compiled code calls by name to put an object in a USUAL.</summary>
        public static __Usual op_Implicit(object o) => FromObject(o);

        internal static __Usual FromObject(object o)
        {
            switch (o)
            {
                case null: return _NIL;
                case __Usual u: return u;
                case string s: return new __Usual(s);
                case bool b: return new __Usual(b);
                case int i: return new __Usual(i);
                case long l: return new __Usual(l);
                case short sh: return new __Usual((int)sh);
                case ushort us: return new __Usual((int)us);
                case byte by: return new __Usual((int)by);
                case sbyte sb: return new __Usual((int)sb);
                case uint ui: return new __Usual(ui);
                case ulong ul: return new __Usual((long)ul);
                case double d: return new __Usual(d);
                case float f: return new __Usual((double)f);
                case decimal m: return new __Usual(m);
                case __Float fl: return new __Usual(fl);
                case __Date dt: return new __Usual(dt);
                case DateTime dtm: return new __Usual(dtm);
                case __Array a: return new __Usual(a);
                case __Symbol sy: return new __Usual(sy);
                case __Psz p: return new __Usual(p);
                case Codeblock cb: return new __Usual(cb);
                case IntPtr ip: return new __Usual(ip);
                case DBNull _: return _NIL;
                case char c: return new __Usual(c.ToString());
                default: return new __Usual(__UsualType.Object, 0, 0, o);
            }
        }

        // ---- what it holds ----
        public __UsualType Type => _type;
        public bool IsNil => _type == __UsualType.Void;
        public bool IsLogic => _type == __UsualType.Logic;
        public bool IsLong => _type == __UsualType.Long;
        public bool IsFloat => _type == __UsualType.Float;
        public bool IsNumeric => _type == __UsualType.Long || _type == __UsualType.Float;
        public bool IsString => _type == __UsualType.String;
        public bool IsDate => _type == __UsualType.Date;
        public bool IsArray => _type == __UsualType.Array;
        public bool IsObject => _type == __UsualType.Object;
        public bool IsSymbol => _type == __UsualType.Symbol;
        public bool IsCodeblock => _type == __UsualType.Codeblock;
        /// <summary>Empty() as VO has it: NIL, "" or blanks, 0, FALSE, empty date, empty array, NULL_OBJECT.</summary>
        public bool IsEmpty
        {
            get
            {
                switch (_type)
                {
                    case __UsualType.Void: return true;
                    case __UsualType.Logic: return _l == 0;
                    case __UsualType.Long: case __UsualType.Ptr: return _l == 0;
                    case __UsualType.Float: return _d == 0;
                    case __UsualType.String: return string.IsNullOrEmpty(((string)_o)?.TrimEnd(' ', '\t', '\r', '\n'));
                    case __UsualType.Date: return _l == 0;
                    case __UsualType.Array: return _o == null || ((__Array)_o).Length == 0;
                    case __UsualType.Symbol: return string.IsNullOrEmpty((string)_o);
                    default: return _o == null;
                }
            }
        }
        /// <summary>ValType(): "U", "L", "N", "C", "D", "A", "O", "B", "#", "P".</summary>
        public string ValType
        {
            get
            {
                switch (_type)
                {
                    case __UsualType.Void: return "U";
                    case __UsualType.Logic: return "L";
                    case __UsualType.Long: case __UsualType.Float: return "N";
                    case __UsualType.String: return "C";
                    case __UsualType.Date: return "D";
                    case __UsualType.Array: return "A";
                    case __UsualType.Codeblock: return "B";
                    case __UsualType.Symbol: return "#";
                    case __UsualType.Ptr: return "P";
                    default: return "O";
                }
            }
        }
        /// <summary>Decimals of a FLOAT (-1 when not set), for Str().</summary>
        public int FloatDecimals => _type == __UsualType.Float ? _decimals : 0;
        public int FloatDigits => _type == __UsualType.Float ? _digits : -1;

        /// <summary>The value as a .NET object (NIL is null; LONG is int when it fits; FLOAT is double; DATE is __Date; SYMBOL is __Symbol).</summary>
        public object ToObject()
        {
            switch (_type)
            {
                case __UsualType.Void: return null;
                case __UsualType.Logic: return _l != 0;
                case __UsualType.Long: return (_l >= int.MinValue && _l <= int.MaxValue) ? (object)(int)_l : _l;
                case __UsualType.Float: return _d;
                case __UsualType.Date: return AsDate();  // boxed __Date
                case __UsualType.Symbol: return new __Symbol((string)_o);
                case __UsualType.Ptr: return new IntPtr(_l);
                default: return _o;
            }
        }
        public static object ToObject(__Usual u) => u.ToObject();

        internal __Date AsDate() => _type == __UsualType.Date ? __Date.FromDayNumber(_l) : __Date.NullDate();
        internal __Float AsFloat() => _type == __UsualType.Float ? new __Float(_d, _digits, _decimals) : new __Float(ToDouble(), 0);
        internal string StringValue => _type == __UsualType.String || _type == __UsualType.Symbol ? ((string)_o ?? "") : null;

        // ---- conversions out (lenient where VO would raise an error: NIL gives the empty value) ----
        internal double ToDouble()
        {
            switch (_type)
            {
                case __UsualType.Long: case __UsualType.Ptr: return _l;
                case __UsualType.Float: return _d;
                case __UsualType.Logic: return _l;
                case __UsualType.Date: return _l;
                case __UsualType.String: return ParseNumber((string)_o);
                case __UsualType.Object:
                    if (_o is IConvertible c) { try { return c.ToDouble(CultureInfo.InvariantCulture); } catch { } }
                    return 0;
                default: return 0;
            }
        }
        internal long ToInt64()
        {
            switch (_type)
            {
                case __UsualType.Long: case __UsualType.Logic: case __UsualType.Ptr: case __UsualType.Date: return _l;
                case __UsualType.Float: return (long)Math.Round(_d, MidpointRounding.AwayFromZero);
                default: return (long)Math.Round(ToDouble(), MidpointRounding.AwayFromZero);
            }
        }
        private static double ParseNumber(string s)
        {
            // like Val(): leading number of the string, "," taken as decimal point too
            if (string.IsNullOrEmpty(s)) return 0;
            s = s.Trim();
            int i = 0;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == ',')) i++;
            double d;
            double.TryParse(s.Substring(0, i).Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return d;
        }
        internal bool ToBool()
        {
            switch (_type)
            {
                case __UsualType.Logic: case __UsualType.Long: case __UsualType.Ptr: return _l != 0;
                case __UsualType.Float: return _d != 0;
                case __UsualType.Void: return false;
                case __UsualType.Object: return _o is bool b ? b : _o != null;
                default: return !IsEmpty;
            }
        }

        public static implicit operator bool(__Usual u) => u.ToBool();
        public static implicit operator int(__Usual u) => (int)u.ToInt64();
        public static implicit operator uint(__Usual u) => (uint)u.ToInt64();
        public static implicit operator long(__Usual u) => u.ToInt64();
        public static implicit operator ulong(__Usual u) => (ulong)u.ToInt64();
        public static implicit operator short(__Usual u) => (short)u.ToInt64();
        public static implicit operator ushort(__Usual u) => (ushort)u.ToInt64();
        public static implicit operator byte(__Usual u) => (byte)u.ToInt64();
        public static implicit operator sbyte(__Usual u) => (sbyte)u.ToInt64();
        public static implicit operator double(__Usual u) => u.ToDouble();
        public static implicit operator float(__Usual u) => (float)u.ToDouble();
        public static implicit operator decimal(__Usual u)
        {
            if (u._type == __UsualType.Float)
            {
                decimal m = (decimal)u._d;
                return u._decimals >= 0 && u._decimals <= 28 ? Math.Round(m, u._decimals, MidpointRounding.AwayFromZero) : m;
            }
            if (u._type == __UsualType.Object && u._o is decimal dm) return dm;
            return u.ToInt64() == u.ToDouble() ? u.ToInt64() : (decimal)u.ToDouble();
        }
        public static implicit operator __Float(__Usual u) => u.AsFloat();
        public static implicit operator string(__Usual u)
        {
            switch (u._type)
            {
                case __UsualType.String: return (string)u._o;
                case __UsualType.Symbol: return (string)u._o ?? "";
                case __UsualType.Void: return "";
                default: return u.ToString();
            }
        }
        public static implicit operator __Date(__Usual u)
        {
            switch (u._type)
            {
                case __UsualType.Date: return u.AsDate();
                case __UsualType.String: return RuntimeState.ParseDate((string)u._o);
                case __UsualType.Object: return u._o is DateTime dt ? new __Date(dt) : __Date.NullDate();
                default: return __Date.NullDate();
            }
        }
        public static implicit operator DateTime(__Usual u) => ((__Date)u).Value;
        public static implicit operator __Array(__Usual u) => u._o as __Array;
        public static implicit operator __Symbol(__Usual u) => new __Symbol(u._type == __UsualType.String || u._type == __UsualType.Symbol ? (string)u._o : u.ToString());
        public static implicit operator __Psz(__Usual u) => new __Psz((string)u);
        // explicit: an implicit one would tie with __Usual(__Usual) for arguments of a derived codeblock class
        public static explicit operator Codeblock(__Usual u) => u._o as Codeblock;
        public static implicit operator IntPtr(__Usual u) => new IntPtr(u.ToInt64());

        // ---- conversions in ----
        public static implicit operator __Usual(bool b) => new __Usual(b);
        public static implicit operator __Usual(int i) => new __Usual(i);
        public static implicit operator __Usual(uint i) => new __Usual(i);
        public static implicit operator __Usual(long i) => new __Usual(i);
        public static implicit operator __Usual(ulong i) => new __Usual((long)i);
        public static implicit operator __Usual(short i) => new __Usual((int)i);
        public static implicit operator __Usual(ushort i) => new __Usual((int)i);
        public static implicit operator __Usual(byte i) => new __Usual((int)i);
        public static implicit operator __Usual(sbyte i) => new __Usual((int)i);
        public static implicit operator __Usual(double d) => new __Usual(d);
        public static implicit operator __Usual(float d) => new __Usual((double)d);
        public static implicit operator __Usual(decimal m) => new __Usual(m);
        public static implicit operator __Usual(__Float f) => new __Usual(f);
        public static implicit operator __Usual(string s) => new __Usual(s);
        public static implicit operator __Usual(__Date d) => new __Usual(d);
        public static implicit operator __Usual(DateTime d) => new __Usual(d);
        public static implicit operator __Usual(__Array a) => new __Usual(a);
        public static implicit operator __Usual(__Symbol s) => new __Usual(s);
        public static implicit operator __Usual(__Psz p) => new __Usual(p);
        public static implicit operator __Usual(Codeblock c) => new __Usual(c);
        public static implicit operator __Usual(IntPtr p) => new __Usual(p);
        public static implicit operator __Usual(Exception e) => FromObject(e);

        // ---- indexers: u[i] on a USUAL holding an array (0-based) or an object that has an indexer ----
        public __Usual this[int index]
        {
            get
            {
                if (_o is __Array a) return a[index];
                if (_o is IIndexer ix) return ix[index];
                // This stub throws InvalidOperationException, whereas the X# runtime raises its
                // own XSharp.Error for a bad array access.
                if (_type == __UsualType.Void) throw new InvalidOperationException("Array access on NIL");
                throw new InvalidOperationException("Array access on a value of type " + ValType);
            }
            set
            {
                if (_o is __Array a) { a[index] = value; return; }
                if (_o is IIndexer ix) { ix[index] = value; return; }
                throw new InvalidOperationException("Array assignment on a value of type " + ValType);
            }
        }
        public __Usual this[int index, int index2]
        {
            get => this[index][index2];
            set { var row = this[index]; row[index2] = value; }
        }

        public override string ToString()
        {
            switch (_type)
            {
                case __UsualType.Void: return "NIL";
                case __UsualType.Logic: return _l != 0 ? ".T." : ".F.";
                case __UsualType.Long: return _l.ToString(CultureInfo.InvariantCulture);
                case __UsualType.Float: return AsFloat().ToString();
                case __UsualType.Date: return AsDate().ToString();
                case __UsualType.String: return (string)_o ?? "";
                case __UsualType.Symbol: return "#" + (string)_o;
                case __UsualType.Array: return _o?.ToString() ?? "{}";
                case __UsualType.Ptr: return "0x" + _l.ToString("X8");
                default: return _o?.ToString() ?? "NULL_OBJECT";
            }
        }

        public bool Equals(__Usual other) => ExactEquals(this, other);
        public override bool Equals(object obj) => ExactEquals(this, FromObject(obj));
        public override int GetHashCode()
        {
            switch (_type)
            {
                case __UsualType.Long: case __UsualType.Float: return ToDouble().GetHashCode();
                case __UsualType.Void: return 0;
                default: return _o != null ? _o.GetHashCode() : _l.GetHashCode();
            }
        }
        public int CompareTo(object obj) => Compare(this, FromObject(obj));
    }
}
