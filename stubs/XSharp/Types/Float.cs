// Stands in for the X# runtime: __Float, the VO FLOAT type (a double that remembers its display digits and decimals).
using System;
using System.Globalization;

namespace XSharp
{
    [Serializable]
    public readonly struct __Float : IComparable, IEquatable<__Float>
    {
        private readonly double _value;
        private readonly short _digits;
        private readonly short _decimals;

        public __Float(double value) : this(value, -1, -1) { }
        public __Float(double value, int decimals) : this(value, -1, decimals) { }
        public __Float(double value, int digits, int decimals)
        {
            _value = value;
            _digits = (short)digits;
            _decimals = (short)decimals;
        }

        public double Value => _value;
        /// <summary>Display width; -1 = not set (SetDigit applies).</summary>
        public int Digits => _digits;
        /// <summary>Decimals to show; -1 = not set (SetDecimal applies).</summary>
        public int Decimals => _decimals;

        internal static int DecimalsOf(decimal m) => (decimal.GetBits(m)[3] >> 16) & 0xFF;

        public static implicit operator __Float(double d) => new __Float(d);
        public static implicit operator __Float(int i) => new __Float(i, 0);
        public static implicit operator __Float(long i) => new __Float(i, 0);
        public static implicit operator __Float(decimal m) => new __Float((double)m, DecimalsOf(m));
        public static implicit operator double(__Float f) => f._value;
        public static explicit operator int(__Float f) => (int)Math.Round(f._value, MidpointRounding.AwayFromZero);
        public static explicit operator long(__Float f) => (long)Math.Round(f._value, MidpointRounding.AwayFromZero);
        public static explicit operator decimal(__Float f) => (decimal)f._value;
        public static explicit operator float(__Float f) => (float)f._value;

        // No binary operators of its own: a FLOAT meets USUALs everywhere, so arithmetic and comparisons go through
        // double (FLOAT op FLOAT) or the USUAL operators (FLOAT op USUAL), which keep the decimals.
        public static __Float operator -(__Float a) => new __Float(-a._value, a._digits, a._decimals);
        public static __Float operator +(__Float a) => a;
        public static __Float operator ++(__Float a) => new __Float(a._value + 1, a._digits, a._decimals);
        public static __Float operator --(__Float a) => new __Float(a._value - 1, a._digits, a._decimals);

        // decimals of a result; -1 (a double from .NET code, decimals not known) stays unknown: SetDecimal shows it
        internal static int AddDec(int a, int b) => a < 0 || b < 0 ? -1 : Math.Max(a, b);
        internal static int MulDec(int a, int b) => a < 0 || b < 0 ? -1 : a + b;
        internal static int DivDec(int a, int b) => a < 0 || b < 0 ? -1 : Math.Max(RuntimeState.Decimals, Math.Max(a, b));

        // VO compares floats with a small tolerance (SetFloatDelta), so sums of money compare as the user sees them
        internal const double Delta = 1e-10;
        internal static int Cmp(double a, double b)
        {
            double diff = a - b;
            double scale = Math.Max(1.0, Math.Max(Math.Abs(a), Math.Abs(b)));
            if (Math.Abs(diff) <= Delta * scale) return 0;
            return diff < 0 ? -1 : 1;
        }

        public int CompareTo(object obj) => obj is __Float f ? Cmp(_value, f._value) : 1;
        public bool Equals(__Float other) => Cmp(_value, other._value) == 0;
        public override bool Equals(object obj) => obj is __Float f && Equals(f);
        public override int GetHashCode() => _value.GetHashCode();
        /// <summary>The number with its decimals (SetDecimal when none), no padding.</summary>
        public override string ToString()
        {
            int dec = _decimals >= 0 ? _decimals : RuntimeState.Decimals;
            return Math.Round(_value, Math.Min(dec, 15), MidpointRounding.AwayFromZero).ToString("F" + dec, CultureInfo.InvariantCulture);
        }
    }
}
