// Stands in for the X# runtime: the operators of __Usual with VO semantics (LONG promotes to FLOAT, DATE +/- days,
// string concatenation, "=" as the inexact string compare under SetExact(FALSE), "==" exact).
using System;

namespace XSharp
{
    public readonly partial struct __Usual
    {
        // ---- equality ----
        /// <summary>VO "==": exact. Strings must match in full; numbers by value; objects by reference.</summary>
        public static bool ExactEquals(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.Void || b._type == __UsualType.Void)
                return a._type == b._type || (a._type == __UsualType.Void ? b.IsNullRef : a.IsNullRef);
            if (a.IsNumeric && b.IsNumeric)
                return a._type == __UsualType.Long && b._type == __UsualType.Long ? a._l == b._l : __Float.Cmp(a.ToDouble(), b.ToDouble()) == 0;
            string sa = a.StringValue, sb = b.StringValue;
            if (sa != null && sb != null)
            {
                if (a._type == __UsualType.Symbol || b._type == __UsualType.Symbol) return string.Equals(sa, sb, StringComparison.OrdinalIgnoreCase);
                return string.Equals(sa, sb, StringComparison.Ordinal);
            }
            if (a._type != b._type)
            {
                // a LOGIC or a number held as an object (from a database field) compares by its value
                if (a._type == __UsualType.Object || b._type == __UsualType.Object)
                {
                    var na = a._type == __UsualType.Object ? FromObjectValue(a._o) : a;
                    var nb = b._type == __UsualType.Object ? FromObjectValue(b._o) : b;
                    if (na._type != __UsualType.Object && nb._type != __UsualType.Object) return ExactEquals(na, nb);
                }
                return false;
            }
            switch (a._type)
            {
                case __UsualType.Logic: return (a._l != 0) == (b._l != 0);
                case __UsualType.Date: case __UsualType.Ptr: return a._l == b._l;
                default: return ReferenceEquals(a._o, b._o) || (a._o != null && a._o.Equals(b._o) && !(a._o is __Array));
            }
        }
        private bool IsNullRef => (_type == __UsualType.Object || _type == __UsualType.Array || _type == __UsualType.Codeblock) && _o == null;
        private static __Usual FromObjectValue(object o) => o == null ? _NIL : FromObject(o);

        /// <summary>VO "=" : for strings a prefix compare under SetExact(FALSE) ("abc" = "ab" is TRUE, "ab" = "" is TRUE),
        /// under SetExact(TRUE) equal apart from trailing blanks; other types as "==".</summary>
        public static bool __InexactEquals(__Usual a, __Usual b)
        {
            string sa = a.StringValue, sb = b.StringValue;
            if (sa != null && sb != null && a._type == __UsualType.String && b._type == __UsualType.String)
                return StringEqualsInexact(sa, sb);
            return ExactEquals(a, b);
        }
        public static bool __InexactNotEquals(__Usual a, __Usual b)
        {
            string sa = a.StringValue, sb = b.StringValue;
            if (sa != null && sb != null && a._type == __UsualType.String && b._type == __UsualType.String)
                return !StringEqualsInexact(sa, sb);
            return !ExactEquals(a, b);
        }
        /// <summary>String "=" by SetExact (shared with the string functions).</summary>
        public static bool StringEqualsInexact(string a, string b)
        {
            a = a ?? ""; b = b ?? "";
            if (RuntimeState.Exact)
                return string.Equals(a.TrimEnd(' '), b.TrimEnd(' '), StringComparison.Ordinal);
            if (b.Length == 0) return true;
            if (a.Length < b.Length) return false;
            return string.CompareOrdinal(a, 0, b, 0, b.Length) == 0;
        }

        // ---- ordering ----
        /// <summary>Order of two values of the same kind (numbers, strings, dates, logics); NIL sorts first.</summary>
        public static int Compare(__Usual a, __Usual b)
        {
            if (a.IsNumeric && b.IsNumeric)
                return a._type == __UsualType.Long && b._type == __UsualType.Long ? a._l.CompareTo(b._l) : __Float.Cmp(a.ToDouble(), b.ToDouble());
            string sa = a.StringValue, sb = b.StringValue;
            if (sa != null && sb != null) return Math.Sign(string.CompareOrdinal(sa, sb));
            if (a._type == __UsualType.Void || b._type == __UsualType.Void)
            {
                if (a._type == b._type) return 0;
                if (a._type == __UsualType.Void) return b.IsEmpty ? 0 : -1;
                return a.IsEmpty ? 0 : 1;
            }
            if ((a._type == __UsualType.Date || a._type == __UsualType.Logic || a._type == __UsualType.Ptr) && a._type == b._type)
                return a._l.CompareTo(b._l);
            if (a.IsNumeric && b._type == __UsualType.Date || a._type == __UsualType.Date && b.IsNumeric)
                return a.ToDouble().CompareTo(b.ToDouble());
            if (a._type == __UsualType.Object && a._o is IComparable ca && b._type == __UsualType.Object && b._o != null && a._o.GetType() == b._o.GetType())
                return ca.CompareTo(b._o);
            // This stub signals a comparison of mismatched types with InvalidOperationException,
            // whereas the X# runtime raises its own XSharp.Error, so handlers written for that
            // error will not catch this one.
            throw new InvalidOperationException("Data type error: cannot compare " + a.ValType + " with " + b.ValType);
        }
        // VO "<" ">" on strings compare the characters; "<=" and ">=" are "<" / ">" or "=" (inexact)
        private static bool LessOrEqual(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.String && b._type == __UsualType.String)
                return Compare(a, b) < 0 || StringEqualsInexact(a.StringValue, b.StringValue);
            return Compare(a, b) <= 0;
        }
        private static bool GreaterOrEqual(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.String && b._type == __UsualType.String)
                return Compare(a, b) > 0 || StringEqualsInexact(a.StringValue, b.StringValue);
            return Compare(a, b) >= 0;
        }

        public static bool operator ==(__Usual a, __Usual b) => ExactEquals(a, b);
        public static bool operator !=(__Usual a, __Usual b) => !ExactEquals(a, b);
        public static bool operator <(__Usual a, __Usual b) => Compare(a, b) < 0;
        public static bool operator >(__Usual a, __Usual b) => Compare(a, b) > 0;
        public static bool operator <=(__Usual a, __Usual b) => LessOrEqual(a, b);
        public static bool operator >=(__Usual a, __Usual b) => GreaterOrEqual(a, b);

        // ---- arithmetic ----

        public static __Usual operator +(__Usual a, __Usual b)
        {
            // NIL takes the part of the other operand's empty value
            if (a._type == __UsualType.Void) return b;
            if (b._type == __UsualType.Void) return a;
            if (a._type == __UsualType.Long && b._type == __UsualType.Long)
            {
                long r = a._l + b._l;
                if (((a._l ^ r) & (b._l ^ r)) < 0) return new __Usual((double)a._l + b._l);
                return new __Usual(r);
            }
            if (a.IsNumeric && b.IsNumeric)
                return new __Usual(a.ToDouble() + b.ToDouble(), -1, __Float.AddDec(a.DecOf(), b.DecOf()));
            if (a._type == __UsualType.Date && b.IsNumeric) return new __Usual(a.AsDate().Add(b.ToInt64()));
            if (a.IsNumeric && b._type == __UsualType.Date) return new __Usual(b.AsDate().Add(a.ToInt64()));
            if (a._type == __UsualType.String || b._type == __UsualType.String)
                return new __Usual(a.ConcatText() + b.ConcatText());
            if (a._type == __UsualType.Object && a._o != null && IsNumber(a._o)) return FromObject(a._o) + b;
            if (b._type == __UsualType.Object && b._o != null && IsNumber(b._o)) return a + FromObject(b._o);
            // This stub throws InvalidOperationException for the data type errors of the
            // arithmetic operators, whereas the X# runtime raises its XSharp.Error.
            throw new InvalidOperationException("Data type error: " + a.ValType + " + " + b.ValType);
        }
        private string ConcatText() => _type == __UsualType.String ? (string)_o ?? "" : (string)this;
        private int DecOf() => _type == __UsualType.Float ? _decimals : 0;
        private static bool IsNumber(object o) => o is int || o is long || o is double || o is decimal || o is float || o is short || o is byte || o is uint;

        public static __Usual operator -(__Usual a, __Usual b)
        {
            if (b._type == __UsualType.Void) return a;
            if (a._type == __UsualType.Void) return b.IsNumeric ? -b : a;
            if (a._type == __UsualType.Long && b._type == __UsualType.Long)
            {
                long r = a._l - b._l;
                if (((a._l ^ b._l) & (a._l ^ r)) < 0) return new __Usual((double)a._l - b._l);
                return new __Usual(r);
            }
            if (a.IsNumeric && b.IsNumeric)
                return new __Usual(a.ToDouble() - b.ToDouble(), -1, __Float.AddDec(a.DecOf(), b.DecOf()));
            if (a._type == __UsualType.Date && b._type == __UsualType.Date) return new __Usual(a._l - b._l);
            if (a._type == __UsualType.Date && b.IsNumeric) return new __Usual(a.AsDate().Add(-b.ToInt64()));
            if (a._type == __UsualType.String && b._type == __UsualType.String)
            {
                // VO string minus: the trailing blanks of the left one move to the end
                string sa = (string)a._o ?? "", sb = (string)b._o ?? "";
                string t = sa.TrimEnd(' ');
                return new __Usual(t + sb + new string(' ', sa.Length - t.Length));
            }
            if (a._type == __UsualType.Object && a._o != null && IsNumber(a._o)) return FromObject(a._o) - b;
            if (b._type == __UsualType.Object && b._o != null && IsNumber(b._o)) return a - FromObject(b._o);
            throw new InvalidOperationException("Data type error: " + a.ValType + " - " + b.ValType);
        }
        public static __Usual operator *(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.Long && b._type == __UsualType.Long)
            {
                long r;
                try { r = checked(a._l * b._l); } catch (OverflowException) { return new __Usual((double)a._l * b._l); }
                return new __Usual(r);
            }
            return new __Usual(a.ToDouble() * b.ToDouble(), -1, __Float.MulDec(a.DecOf(), b.DecOf()));
        }
        public static __Usual operator /(__Usual a, __Usual b)
        {
            double db = b.ToDouble();
            if (db == 0) throw new DivideByZeroException("Division by zero");
            // VO: LONG / LONG stays LONG when it divides evenly
            if (a._type == __UsualType.Long && b._type == __UsualType.Long && a._l % b._l == 0) return new __Usual(a._l / b._l);
            return new __Usual(a.ToDouble() / db, -1, __Float.DivDec(a.DecOf(), b.DecOf()));
        }
        public static __Usual operator %(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.Long && b._type == __UsualType.Long)
            {
                if (b._l == 0) throw new DivideByZeroException("Division by zero");
                return new __Usual(a._l % b._l);
            }
            return new __Usual(a.ToDouble() % b.ToDouble(), -1, __Float.AddDec(a.DecOf(), b.DecOf()));
        }
        public static __Usual operator -(__Usual a)
        {
            if (a._type == __UsualType.Long) return new __Usual(-a._l);
            if (a._type == __UsualType.Float) return new __Usual(-a._d, a._digits, a._decimals);
            return new __Usual(-a.ToDouble());
        }
        public static __Usual operator +(__Usual a) => a;
        public static __Usual operator ++(__Usual a) => a + 1;
        public static __Usual operator --(__Usual a) => a - 1;

        // ---- logic: .AND. / .OR. / .NOT. (bitwise on numbers) ----
        public static bool operator true(__Usual a) => a.ToBool();
        public static bool operator false(__Usual a) => !a.ToBool();
        public static bool operator !(__Usual a) => !a.ToBool();
        public static __Usual operator &(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.Long && b._type == __UsualType.Long) return new __Usual(a._l & b._l);
            return new __Usual(a.ToBool() && b.ToBool());
        }
        public static __Usual operator |(__Usual a, __Usual b)
        {
            if (a._type == __UsualType.Long && b._type == __UsualType.Long) return new __Usual(a._l | b._l);
            return new __Usual(a.ToBool() || b.ToBool());
        }

        // ---- mixed overloads: a USUAL with a type that has operators of its own (else C# finds two candidates) ----
        public static bool operator ==(__Usual a, string b) => ExactEquals(a, new __Usual(b));
        public static bool operator !=(__Usual a, string b) => !ExactEquals(a, new __Usual(b));
        public static bool operator ==(string a, __Usual b) => ExactEquals(new __Usual(a), b);
        public static bool operator !=(string a, __Usual b) => !ExactEquals(new __Usual(a), b);
        public static bool operator ==(__Usual a, __Symbol b) => ExactEquals(a, new __Usual(b));
        public static bool operator !=(__Usual a, __Symbol b) => !ExactEquals(a, new __Usual(b));
        public static bool operator ==(__Symbol a, __Usual b) => ExactEquals(new __Usual(a), b);
        public static bool operator !=(__Symbol a, __Usual b) => !ExactEquals(new __Usual(a), b);
        public static bool operator ==(__Usual a, __Psz b) => ExactEquals(a, new __Usual(b));
        public static bool operator !=(__Usual a, __Psz b) => !ExactEquals(a, new __Usual(b));



        public static __Usual operator +(__Usual a, __Date b) => a + new __Usual(b);
        public static __Usual operator +(__Date a, __Usual b) => new __Usual(a) + b;
        public static __Usual operator -(__Usual a, __Date b) => a - new __Usual(b);
        public static __Usual operator -(__Date a, __Usual b) => new __Usual(a) - b;
        public static bool operator ==(__Usual a, __Date b) => a == new __Usual(b);
        public static bool operator !=(__Usual a, __Date b) => a != new __Usual(b);
        public static bool operator ==(__Date a, __Usual b) => new __Usual(a) == b;
        public static bool operator !=(__Date a, __Usual b) => new __Usual(a) != b;
        public static bool operator <(__Usual a, __Date b) => a < new __Usual(b);
        public static bool operator >(__Usual a, __Date b) => a > new __Usual(b);
        public static bool operator <=(__Usual a, __Date b) => a <= new __Usual(b);
        public static bool operator >=(__Usual a, __Date b) => a >= new __Usual(b);
        public static bool operator <(__Date a, __Usual b) => new __Usual(a) < b;
        public static bool operator >(__Date a, __Usual b) => new __Usual(a) > b;
        public static bool operator <=(__Date a, __Usual b) => new __Usual(a) <= b;
        public static bool operator >=(__Date a, __Usual b) => new __Usual(a) >= b;
    }
}
