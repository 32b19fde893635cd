// Stands in for the X# runtime: __Date, the VO DATE type (a day without time; the empty date is NULL_DATE).
using System;

namespace XSharp
{
    [Serializable]
    public readonly struct __Date : IComparable, IComparable<__Date>, IEquatable<__Date>
    {
        // 0 = empty date, else DateTime.Ticks of midnight of the day
        private readonly long _ticks;

        public static __Date NullDate() => default(__Date);

        public __Date(int year, int month, int day)
        {
            _ticks = (year == 0 && month == 0 && day == 0) ? 0 : new DateTime(year, month, day).Ticks;
        }
        public __Date(DateTime dt)
        {
            _ticks = dt == DateTime.MinValue ? 0 : dt.Date.Ticks;
        }
        private __Date(long ticks, bool raw) { _ticks = ticks; }

        public bool IsEmpty => _ticks == 0;
        public DateTime Value => _ticks == 0 ? DateTime.MinValue : new DateTime(_ticks);
        public int Year => _ticks == 0 ? 0 : Value.Year;
        public int Month => _ticks == 0 ? 0 : Value.Month;
        public int Day => _ticks == 0 ? 0 : Value.Day;
        public DayOfWeek DayOfWeek => Value.DayOfWeek;
        /// <summary>Day number (days since 1.1.0001), what date arithmetic counts with.</summary>
        public long DayNumber => _ticks / TimeSpan.TicksPerDay;
        internal static __Date FromDayNumber(long days) => days <= 0 ? NullDate() : new __Date(days * TimeSpan.TicksPerDay, true);

        public __Date Add(long days) => IsEmpty ? this : FromDayNumber(DayNumber + days);

        public static implicit operator DateTime(__Date d) => d.Value;
        public static implicit operator __Date(DateTime dt) => new __Date(dt);
        public static implicit operator __Date(DateTime? dt) => dt.HasValue ? new __Date(dt.Value) : NullDate();

        public static __Date operator +(__Date d, int days) => d.Add(days);
        public static __Date operator +(__Date d, long days) => d.Add(days);
        public static __Date operator +(__Date d, double days) => d.Add((long)Math.Round(days, MidpointRounding.AwayFromZero));
        public static __Date operator +(int days, __Date d) => d.Add(days);
        public static __Date operator -(__Date d, int days) => d.Add(-days);
        public static __Date operator -(__Date d, long days) => d.Add(-days);
        public static __Date operator -(__Date d, double days) => d.Add(-(long)Math.Round(days, MidpointRounding.AwayFromZero));
        public static int operator -(__Date a, __Date b) => (int)(a.DayNumber - b.DayNumber);
        public static __Date operator ++(__Date d) => d.Add(1);
        public static __Date operator --(__Date d) => d.Add(-1);

        public static bool operator ==(__Date a, __Date b) => a._ticks == b._ticks;
        public static bool operator !=(__Date a, __Date b) => a._ticks != b._ticks;
        public static bool operator <(__Date a, __Date b) => a._ticks < b._ticks;
        public static bool operator >(__Date a, __Date b) => a._ticks > b._ticks;
        public static bool operator <=(__Date a, __Date b) => a._ticks <= b._ticks;
        public static bool operator >=(__Date a, __Date b) => a._ticks >= b._ticks;

        public int CompareTo(__Date other) => _ticks.CompareTo(other._ticks);
        public int CompareTo(object obj) => obj is __Date d ? CompareTo(d) : 1;
        public bool Equals(__Date other) => _ticks == other._ticks;
        public override bool Equals(object obj) => obj is __Date d && d._ticks == _ticks;
        public override int GetHashCode() => _ticks.GetHashCode();
        /// <summary>The date in the program's date format (as DToC).</summary>
        public override string ToString() => RuntimeState.FormatDate(this);
    }
}
