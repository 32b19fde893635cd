// Stands in for the X# runtime: the string functions (XSharp.Core.Functions take strings, XSharp.RT.Functions take
// USUALs), 1-based as VO, with the SetExact rules for "=" and Str/Val/Transform widths and pictures.
using System;
using System.Globalization;
using System.Text;

namespace XSharp.Core
{
    public static partial class Functions
    {
        public static string AllTrim(string c) => c == null ? "" : c.Trim(' ');
        public static string Trim(string c) => c == null ? "" : c.TrimEnd(' ');
        public static string RTrim(string c) => c == null ? "" : c.TrimEnd(' ');
        public static string LTrim(string c) => c == null ? "" : c.TrimStart(' ');
        public static string Upper(string c) => c == null ? "" : c.ToUpperInvariant();
        public static string Lower(string c) => c == null ? "" : c.ToLowerInvariant();

        public static string Left(string c, uint n) { c = c ?? ""; return n >= c.Length ? c : c.Substring(0, (int)n); }
        public static string Right(string c, uint n) { c = c ?? ""; return n >= c.Length ? c : c.Substring(c.Length - (int)n); }
        public static string Space(uint n) => new string(' ', (int)n);
        public static string Replicate(string c, uint n)
        {
            if (string.IsNullOrEmpty(c) || n == 0) return "";
            var sb = new StringBuilder(c.Length * (int)n);
            for (int i = 0; i < n; i++) sb.Append(c);
            return sb.ToString();
        }

        /// <summary>Position (1-based) of the first occurrence, 0 when not there or when the search string is empty.</summary>
        public static uint At(string search, string target)
        {
            if (string.IsNullOrEmpty(search) || target == null) return 0;
            return (uint)(target.IndexOf(search, StringComparison.Ordinal) + 1);
        }
        /// <summary>At from an offset: the search starts after the first nOffset characters; the result counts from the string's start.</summary>
        public static uint At3(string search, string target, uint offset)
        {
            if (string.IsNullOrEmpty(search) || target == null || offset >= target.Length) return 0;
            return (uint)(target.IndexOf(search, (int)offset, StringComparison.Ordinal) + 1);
        }
        public static uint AtC(string search, string target)
        {
            if (string.IsNullOrEmpty(search) || target == null) return 0;
            return (uint)(target.IndexOf(search, StringComparison.OrdinalIgnoreCase) + 1);
        }
        /// <summary>Instr(c, cTarget): c is contained in cTarget (the "$" operator).</summary>
        public static bool Instr(string search, string target) => search != null && target != null && target.IndexOf(search, StringComparison.Ordinal) >= 0;
        public static uint Occurs(string search, string target)
        {
            if (string.IsNullOrEmpty(search) || string.IsNullOrEmpty(target)) return 0;
            uint n = 0; int p = 0;
            while ((p = target.IndexOf(search, p, StringComparison.Ordinal)) >= 0) { n++; p += search.Length; }
            return n;
        }
        public static uint SLen(string c) => (uint)(c?.Length ?? 0);

        public static string SubStr2(string c, uint start) => XSharp.RT.Functions.SubStrCore(c, (long)start, null);
        public static string SubStr3(string c, uint start, uint count) => XSharp.RT.Functions.SubStrCore(c, (long)start, count);

        /// <summary>StrTran with strings (the RT overloads take USUALs; start/count here keep unqualified calls on RT's).</summary>
        public static string StrTran(string c, string search, string replace, uint start = 1, uint count = uint.MaxValue) =>
            XSharp.RT.Functions.StrTranCore(c, search, replace, start, count == uint.MaxValue ? -1 : count);

        /// <summary>
        /// For codes below 256 this stub always decodes the byte with the fixed Windows-1250 code
        /// page, whereas the X# runtime decodes it with its Windows code page setting, so a program
        /// run on another code page would get a different character for codes above 127.
        /// </summary>
        public static string Chr(uint code) => code < 256 ? Encoding.GetEncoding(1250).GetString(new[] { (byte)code }) : ((char)code).ToString();
        public static bool IsDigit(string c) => !string.IsNullOrEmpty(c) && c[0] >= '0' && c[0] <= '9';

        public static string LTOC(bool l) => l ? "T" : "F";

        /// <summary>ANSI (Windows-1250 here) to the OEM code page 852 of Central European DOS, character by character.</summary>
        public static string Ansi2Oem(string c)
        {
            if (string.IsNullOrEmpty(c)) return c ?? "";
            try
            {
                var oem = Encoding.GetEncoding(852).GetBytes(c);
                var sb = new StringBuilder(oem.Length);
                foreach (var b in oem) sb.Append((char)b);
                return sb.ToString();
            }
            catch (Exception) { return c; }
        }
    }
}

namespace XSharp.RT
{
    public static partial class Functions
    {
        internal static string SubStrCore(string c, long start, long? count)
        {
            c = c ?? "";
            int len = c.Length;
            long s;
            if (start > 0) s = start - 1;
            else if (start < 0) { s = len + start; if (s < 0) s = 0; }
            else s = 0;
            if (s >= len) return "";
            long n = count ?? (len - s);
            if (n <= 0) return "";
            if (s + n > len) n = len - s;
            return c.Substring((int)s, (int)n);
        }

        internal static string StrTranCore(string c, string search, string replace, long start, long count)
        {
            if (string.IsNullOrEmpty(c) || string.IsNullOrEmpty(search)) return c ?? "";
            replace = replace ?? "";
            var sb = new StringBuilder(c.Length);
            int pos = 0; long found = 0, done = 0;
            while (true)
            {
                int p = c.IndexOf(search, pos, StringComparison.Ordinal);
                if (p < 0 || (count >= 0 && done >= count)) break;
                found++;
                sb.Append(c, pos, p - pos);
                if (found >= start) { sb.Append(replace); done++; }
                else sb.Append(search);
                pos = p + search.Length;
            }
            sb.Append(c, pos, c.Length - pos);
            return sb.ToString();
        }

        /// <summary>SubStr(c, nStart [, nCount]): 1-based; a negative start counts from the end; start 0 is 1.</summary>
        public static string SubStr(__Usual c, __Usual start) => SubStrCore(c.IsNil ? "" : (string)c, start.IsNil ? 1 : start.ToInt64(), null);
        /// <summary>SubStr called with its arguments in an array (the Clipper convention).</summary>
        public static string SubStr(params __Usual[] args) =>
            args == null || args.Length < 2 ? SubStr(Arg(args, 0), 1) : args.Length == 2 ? SubStr(args[0], args[1]) : SubStr(args[0], args[1], args[2]);
        static __Usual Arg(__Usual[] a, int i) => a != null && i < a.Length ? a[i] : __Usual._NIL;
        public static string SubStr(__Usual c, __Usual start, __Usual count) => SubStrCore(c.IsNil ? "" : (string)c, start.IsNil ? 1 : start.ToInt64(), count.IsNil ? (long?)null : Math.Max(0, count.ToInt64()));

        // StrTran: every mix of string and USUAL, so that a call always finds one exact fit
        public static string StrTran(__Usual c, __Usual search, __Usual replace) => StrTranCore((string)c, (string)search, (string)replace, 1, -1);
        public static string StrTran(string c, string search, string replace) => StrTranCore(c, search, replace, 1, -1);
        public static string StrTran(__Usual c, string search, string replace) => StrTranCore((string)c, search, replace, 1, -1);
        /// <summary>StrTran called with its arguments in an array (the Clipper convention).</summary>
        public static string StrTran(params __Usual[] a) => StrTranCore((string)Arg(a, 0), (string)Arg(a, 1), (string)Arg(a, 2),
            Arg(a, 3).IsNil ? 1 : Arg(a, 3).ToInt64(), Arg(a, 4).IsNil ? -1 : Arg(a, 4).ToInt64());

        /// <summary>Len(): characters of a string, elements of an array, 0 for NIL.</summary>
        public static uint Len(__Usual u)
        {
            if (u.IsArray) return (uint)(((__Array)u)?.Length ?? 0);
            if (u.IsString || u.IsSymbol) return (uint)((string)u).Length;
            if (u.IsNil) return 0;
            object o = u.ToObject();
            if (o is System.Collections.ICollection col) return (uint)col.Count;
            return (uint)u.ToString().Length;
        }

        // ---- compare with SetExact ----
        public static bool __StringEquals(string a, string b) => __Usual.StringEqualsInexact(a ?? "", b ?? "");
        /// <summary>String ordering as VO's "<" / ">": ordinal over the characters, a shorter string stops the compare under SetExact(FALSE).</summary>
        public static int __StringCompare(string a, string b)
        {
            a = a ?? ""; b = b ?? "";
            if (!XSharp.RuntimeState.Exact && b.Length < a.Length) a = a.Substring(0, b.Length);
            int c = string.CompareOrdinal(a, b);
            return c < 0 ? -1 : c > 0 ? 1 : 0;
        }

        // ---- numbers to text ----
        /// <summary>Str(n): LONG in SetDigit width, FLOAT with its own decimals (or SetDecimal) and the width SetDigit + decimals + 1.</summary>
        public static string Str(__Usual n) => StrCore(n, -1, -1);
        public static string Str(__Usual n, __Usual len) => StrCore(n, len.IsNil ? -1 : (int)len.ToInt64(), len.IsNil ? -1 : 0);
        public static string Str(__Usual n, __Usual len, __Usual dec) => StrCore(n, len.IsNil ? -1 : (int)len.ToInt64(), dec.IsNil ? (len.IsNil ? -1 : 0) : (int)dec.ToInt64());
        /// <summary>Str called with its arguments in an array (the Clipper convention).</summary>
        public static string Str(params __Usual[] args) => StrCore(Arg(args, 0), Arg(args, 1).IsNil ? -1 : (int)Arg(args, 1).ToInt64(),
            Arg(args, 2).IsNil ? (Arg(args, 1).IsNil ? -1 : 0) : (int)Arg(args, 2).ToInt64());

        internal static string StrCore(__Usual n, int len, int dec)
        {
            if (n.IsString) return (string)n;
            if (n.IsNil) n = 0;
            double v = n.ToDouble();
            if (dec < 0)
            {
                if (n.IsFloat) dec = n.FloatDecimals >= 0 ? n.FloatDecimals : XSharp.RuntimeState.Decimals;
                else dec = 0;
            }
            if (len < 0)
            {
                int digits = n.IsFloat && n.FloatDigits > 0 ? n.FloatDigits : XSharp.RuntimeState.Digits;
                len = digits + (dec > 0 ? dec + 1 : 0);
                if (n.IsFloat && n.FloatDigits > 0) len = n.FloatDigits;
            }
            if (dec > 0 && len > 0 && dec > len - 2) dec = Math.Max(0, len - 2);
            double r = RoundHalfUp(v, dec);
            string s = r.ToString("F" + dec, CultureInfo.InvariantCulture);
            if (s.StartsWith("-") && r == 0) s = s.Substring(1);
            if (XSharp.RuntimeState.DecimalSep != '.') s = s.Replace('.', XSharp.RuntimeState.DecimalSep);
            if (len > 0 && s.Length > len) return new string('*', len);
            return len > 0 ? s.PadLeft(len) : s;
        }

        internal static double RoundHalfUp(double v, int dec)
        {
            if (dec < 0) dec = 0;
            if (dec > 15) return v;
            decimal m;
            try { m = (decimal)v; } catch (OverflowException) { return Math.Round(v, dec, MidpointRounding.AwayFromZero); }
            return (double)Math.Round(m, dec, MidpointRounding.AwayFromZero);
        }

        /// <summary>Val(): the leading number of the text; LONG without a decimal point, FLOAT with the decimals written.</summary>
        public static __Usual Val(__Usual c)
        {
            if (c.IsNumeric) return c;
            string s = c.IsNil ? "" : (string)c;
            s = s.TrimStart(' ', '\t');
            int i = 0; var sb = new StringBuilder();
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) { if (s[i] == '-') sb.Append('-'); i++; }
            while (i < s.Length && s[i] == ' ') i++;
            int intDigits = 0, decDigits = -1;
            while (i < s.Length && char.IsDigit(s[i])) { sb.Append(s[i]); i++; intDigits++; }
            if (i < s.Length && (s[i] == '.' || s[i] == XSharp.RuntimeState.DecimalSep))
            {
                i++; decDigits = 0; sb.Append('.');
                while (i < s.Length && char.IsDigit(s[i])) { sb.Append(s[i]); i++; decDigits++; }
            }
            if (intDigits == 0 && decDigits <= 0) return decDigits == 0 ? new __Usual(0.0, -1, 0) : new __Usual(0);
            if (i < s.Length && (s[i] == 'e' || s[i] == 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '-' || s[i + 1] == '+') && i + 2 < s.Length && char.IsDigit(s[i + 2]))))
            {
                sb.Append('E'); i++;
                if (s[i] == '-' || s[i] == '+') { sb.Append(s[i]); i++; }
                while (i < s.Length && char.IsDigit(s[i])) { sb.Append(s[i]); i++; }
                if (decDigits < 0) decDigits = 0;
            }
            string t = sb.ToString();
            if (decDigits < 0)
            {
                long l;
                if (long.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l))
                    return l >= int.MinValue && l <= int.MaxValue ? new __Usual((int)l) : new __Usual(l);
            }
            double d;
            double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            return new __Usual(d, -1, Math.Max(0, decDigits));
        }

        /// <summary>AsString(): the value as text (numbers without padding, dates by the date format, logic as .T./.F.).</summary>
        public static string AsString(__Usual u)
        {
            switch (u.Type)
            {
                case __UsualType.String: return (string)u;
                case __UsualType.Symbol: return ((__Symbol)u).Name;
                case __UsualType.Long: case __UsualType.Float: return Core.Functions.AllTrim(Str(u));
                case __UsualType.Date: return DToC((__Date)u);
                case __UsualType.Void: return "NIL";
                default: return u.ToString();
            }
        }

        // ---- Transform with a picture ----
        public static string Transform(__Usual u, string picture)
        {
            picture = picture ?? "";
            string func = "";
            if (picture.StartsWith("@"))
            {
                int sp = picture.IndexOf(' ');
                func = (sp < 0 ? picture.Substring(1) : picture.Substring(1, sp - 1)).ToUpperInvariant();
                picture = sp < 0 ? "" : picture.Substring(sp + 1);
            }
            if (u.IsNumeric || (u.IsNil && picture.IndexOfAny(new[] { '9', '#' }) >= 0)) return TransformNumber(u, func, picture);
            if (u.IsLogic) { string l = (bool)u ? (picture.Contains("Y") ? "Y" : "T") : (picture.Contains("Y") ? "N" : "F"); return l; }
            if (u.IsDate)
            {
                string d = DToC((__Date)u);
                return func.Contains("E") && d.Length >= 8 ? d.Substring(3, 3) + d.Substring(0, 3) + d.Substring(6) : d;
            }
            return TransformString(u.IsNil ? "" : AsString(u), func, picture);
        }

        static string TransformString(string s, string func, string picture)
        {
            bool upper = func.Contains("!");
            if (picture.Length == 0) return upper ? s.ToUpper() : s;
            var sb = new StringBuilder();
            bool r = func.Contains("R");
            int si = 0;
            foreach (char p in picture)
            {
                switch (char.ToUpperInvariant(p))
                {
                    case '9': case '#': case 'A': case 'N': case 'X': case '!': case 'L': case 'Y':
                        char ch = si < s.Length ? s[si] : ' ';
                        si++;
                        if (p == '!' || upper) ch = char.ToUpper(ch);
                        sb.Append(ch);
                        break;
                    default:
                        sb.Append(p);
                        if (!r) si++;
                        break;
                }
            }
            return sb.ToString();
        }

        static string TransformNumber(__Usual n, string func, string picture)
        {
            double v = n.ToDouble();
            bool euro = func.Contains("E"), zeroBlank = func.Contains("Z"), parens = func.Contains("("), left = func.Contains("B");
            char decSep = euro ? ',' : XSharp.RuntimeState.DecimalSep, thouSep = euro ? '.' : XSharp.RuntimeState.ThousandSep;
            if (picture.Length == 0)
            {
                string s0 = StrCore(n, -1, -1);
                if (euro) s0 = s0.Replace('.', ',');
                return left ? s0.TrimStart().PadRight(s0.Length) : s0;
            }
            int dot = picture.IndexOf('.');
            int decimals = 0;
            if (dot >= 0) for (int i = dot + 1; i < picture.Length; i++) if (picture[i] == '9' || picture[i] == '#') decimals++;
            string intPic = dot >= 0 ? picture.Substring(0, dot) : picture;
            string decPic = dot >= 0 ? picture.Substring(dot + 1) : "";
            double r = RoundHalfUp(Math.Abs(v), decimals);
            bool neg = v < 0 && r != 0;
            string num = r.ToString("F" + decimals, CultureInfo.InvariantCulture);
            string intDigits = decimals > 0 ? num.Substring(0, num.IndexOf('.')) : num;
            string decDigits = decimals > 0 ? num.Substring(num.IndexOf('.') + 1) : "";
            if (intDigits == "0" && decimals > 0) intDigits = "";
            int slots = 0;
            foreach (char p in intPic) if (p == '9' || p == '#' || p == '*' || p == '$') slots++;
            if (intDigits.Length > slots) return new string('*', picture.Length);   // overflow (no room for the sign: below)
            // fill the integer part right to left
            var outInt = new char[intPic.Length];
            int di = intDigits.Length - 1;
            bool signPlaced = !neg || parens;
            for (int i = intPic.Length - 1; i >= 0; i--)
            {
                char p = intPic[i];
                if (p == '9' || p == '#' || p == '*' || p == '$')
                {
                    if (di >= 0) outInt[i] = intDigits[di--];
                    else if (!signPlaced) { outInt[i] = '-'; signPlaced = true; }
                    else outInt[i] = p == '*' ? '*' : p == '$' ? '$' : (decimals > 0 && i == intPic.Length - 1 && intDigits.Length == 0 ? '0' : ' ');
                }
                else if (p == ',')
                {
                    outInt[i] = di >= 0 ? thouSep : ' ';
                }
                else outInt[i] = p;
            }
            if (!signPlaced) return new string('*', picture.Length);
            var sb = new StringBuilder(new string(outInt));
            if (dot >= 0)
            {
                sb.Append(decSep);
                int dd = 0;
                foreach (char p in decPic)
                {
                    if (p == '9' || p == '#') sb.Append(dd < decDigits.Length ? decDigits[dd++] : '0');
                    else sb.Append(p);
                }
            }
            string res = sb.ToString();
            if (zeroBlank && v == 0) return new string(' ', res.Length);
            if (parens && neg) res = "(" + res.Trim() + ")";
            if (left) { string t = res.TrimStart(); res = t.PadRight(res.Length); }
            return res;
        }
    }
}
