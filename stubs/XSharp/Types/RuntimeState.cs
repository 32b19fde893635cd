// Stands in for the X# runtime: the runtime settings the VO types read (SetExact, the date format, decimals, epoch).
// The Set* functions (stubs/XSharp/Functions/) read and write these; the types use them for comparisons and ToString.
using System;

namespace XSharp
{
    public static class RuntimeState
    {
        /// <summary>SetExact(): FALSE (VO default) makes string "=" a prefix compare.</summary>
        public static bool Exact = false;
        /// <summary>SetDateFormat(): the program runs on Slovak Windows, so VO takes the Windows short date "dd.mm.yyyy".</summary>
        public static string DateFormat = "DD.MM.YYYY";
        /// <summary>SetEpoch(): two-digit years below (Epoch % 100) are in the next century.</summary>
        public static int Epoch = 1900;
        /// <summary>SetDecimal() / SetDigit(): defaults for floats made without explicit decimals and for Str() without width.</summary>
        public static int Decimals = 2;
        public static int Digits = 10;
        /// <summary>SetDecimalSep() / SetThousandSep() as characters (VO keeps them as ASCII codes). The Windows settings of the
        /// office (Slovak: decimal comma, blank between thousands): the code compares Str(n,12,2) with "0,00" and turns the
        /// comma into a point (StrTran(Str(x,12,2), ",", ".")) wherever it writes a number into SQL.</summary>
        public static char DecimalSep = ',';
        public static char ThousandSep = ' ';

        /// <summary>Formats a date with the DateFormat picture (DD, MM, YY, YYYY), as DToC does. An empty date gives the picture with blanks.</summary>
        public static string FormatDate(__Date d)
        {
            string fmt = DateFormat.ToUpperInvariant();
            var sb = new System.Text.StringBuilder(fmt.Length);
            int i = 0;
            while (i < fmt.Length)
            {
                char c = fmt[i];
                int n = 1;
                while (i + n < fmt.Length && fmt[i + n] == c) n++;
                if (c == 'D' || c == 'M' || c == 'Y')
                {
                    if (d.IsEmpty) sb.Append(' ', n);
                    else
                    {
                        int v = c == 'D' ? d.Day : c == 'M' ? d.Month : d.Year;
                        string s = v.ToString("D" + (c == 'Y' ? 4 : 2));
                        if (s.Length > n) s = s.Substring(s.Length - n);
                        else if (s.Length < n) s = s.PadLeft(n, '0');
                        sb.Append(s);
                    }
                }
                else sb.Append(fmt, i, n);
                i += n;
            }
            return sb.ToString();
        }

        /// <summary>Reads a date in the DateFormat picture, as CToD does: digits are taken by the picture's field order,
        /// separators are any non-digits. A wrong or blank date gives the empty date.</summary>
        public static __Date ParseDate(string s)
        {
            if (s == null) return __Date.NullDate();
            string fmt = DateFormat.ToUpperInvariant();
            // order of fields and their widths in the picture
            var order = new System.Collections.Generic.List<char>();
            var widths = new System.Collections.Generic.List<int>();
            for (int i = 0; i < fmt.Length;)
            {
                char c = fmt[i]; int n = 1;
                while (i + n < fmt.Length && fmt[i + n] == c) n++;
                if (c == 'D' || c == 'M' || c == 'Y') { order.Add(c); widths.Add(n); }
                i += n;
            }
            var parts = new System.Collections.Generic.List<string>();
            var cur = new System.Text.StringBuilder();
            string t = s.Trim();
            bool anySep = false;
            foreach (char ch in t)
            {
                if (char.IsDigit(ch)) cur.Append(ch);
                else { anySep = true; if (cur.Length > 0) { parts.Add(cur.ToString()); cur.Clear(); } }
            }
            if (cur.Length > 0) parts.Add(cur.ToString());
            if (!anySep && parts.Count == 1)
            {
                // no separators: cut by the picture widths
                string all = parts[0]; parts.Clear(); int p = 0;
                for (int k = 0; k < order.Count && p < all.Length; k++)
                {
                    int w = Math.Min(widths[k], all.Length - p);
                    parts.Add(all.Substring(p, w)); p += w;
                }
            }
            if (parts.Count < 3 || order.Count < 3) return __Date.NullDate();
            int day = 0, month = 0, year = 0; int yearDigits = 0;
            for (int k = 0; k < 3; k++)
            {
                int v;
                if (!int.TryParse(parts[k], out v)) return __Date.NullDate();
                if (order[k] == 'D') day = v;
                else if (order[k] == 'M') month = v;
                else { year = v; yearDigits = parts[k].Length; }
            }
            if (yearDigits <= 2) year = ExpandYear(year);
            if (year < 1 || year > 9999 || month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                return __Date.NullDate();
            return new __Date(year, month, day);
        }

        /// <summary>A two-digit year by the epoch: years before the epoch's two digits belong to the next century.</summary>
        public static int ExpandYear(int yy)
        {
            int century = Epoch / 100 * 100;
            int y = century + yy;
            if (y < Epoch) y += 100;
            return y;
        }
    }
}
