// Stands in for the X# runtime: date and time functions, with the date format and epoch the program sets
// (XSharp.RuntimeState holds them, shared with __Date). Day names are the Slovak ones of the program's nation.
using System;
using System.Globalization;

namespace XSharp.Core
{
    public static partial class Functions
    {
        public static string Time() => DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);

        public static uint SetEpoch(uint year) { uint old = (uint)RuntimeState.Epoch; RuntimeState.Epoch = (int)year; return old; }
    }
}

namespace XSharp.RT
{
    public static partial class Functions
    {
        static readonly string[] DayNames = { "nedeľa", "pondelok", "utorok", "streda", "štvrtok", "piatok", "sobota" };

        public static __Date Today() => new __Date(DateTime.Today);

        public static __Date CToD(string c) => RuntimeState.ParseDate(c ?? "");
        public static string DToC(__Date d) => RuntimeState.FormatDate(d);

        public static uint Year(__Date d) => (uint)d.Year;
        public static uint Month(__Date d) => (uint)d.Month;
        public static string CDoW(__Date d) => d.IsEmpty ? "" : DayNames[(int)d.DayOfWeek];
    }
}
