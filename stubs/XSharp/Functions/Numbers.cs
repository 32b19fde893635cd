// Stands in for the X# runtime: numeric functions on USUALs (Round half away from zero, Integer truncates,
// LONG stays LONG, FLOAT keeps or gets its decimals).
using System;

namespace XSharp.RT
{
    public static partial class Functions
    {
        /// <summary>Round(n, nDec): half away from zero; the result is a FLOAT with nDec decimals (a LONG for nDec &lt;= 0).</summary>
        public static __Usual Round(__Usual n, int dec)
        {
            if (n.IsLong && dec >= 0) return n;
            double v = n.ToDouble();
            if (dec <= 0)
            {
                double f = Math.Pow(10, -dec);
                double r = Math.Round(v / f, MidpointRounding.AwayFromZero) * f;
                return r >= int.MinValue && r <= int.MaxValue ? new __Usual((int)r) : new __Usual((long)r);
            }
            return new __Usual(RoundHalfUp(v, dec), -1, dec);
        }
        public static __Usual Round(__Usual n, __Usual dec) => Round(n, (int)dec.ToInt64());

        /// <summary>Integer(): the integer part (truncated toward zero).</summary>
        public static __Usual Integer(__Usual n)
        {
            if (n.IsLong) return n;
            double t = Math.Truncate(n.ToDouble());
            return t >= int.MinValue && t <= int.MaxValue ? new __Usual((int)t) : new __Usual((long)t);
        }

        public static __Usual Abs(__Usual n)
        {
            if (n.IsLong) { long l = n.ToInt64(); return l < 0 ? (__Usual)(-l) : n; }
            double v = n.ToDouble();
            return v < 0 ? new __Usual(-v, n.FloatDigits, n.FloatDecimals) : (n.IsFloat ? n : new __Usual(v));
        }

        /// <summary>_OR(n1, n2, ...): the bits of all arguments or-ed (window styles, box types).</summary>
        public static int _OR(params int[] values) { int r = 0; foreach (var v in values) r |= v; return r; }

        public static __Usual Max(__Usual a, __Usual b) => __Usual.Compare(a, b) >= 0 ? a : b;
        public static __Usual Min(__Usual a, __Usual b) => __Usual.Compare(a, b) <= 0 ? a : b;
    }
}
