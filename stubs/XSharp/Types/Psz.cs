// Stands in for the X# runtime: __Psz, the VO PSZ type (a zero-terminated ANSI string handed to Windows API calls).
using System;
using System.Runtime.InteropServices;

namespace XSharp
{
    [Serializable]
    public readonly struct __Psz : IEquatable<__Psz>
    {
        private readonly string _value;

        public __Psz(string s) { _value = s; }
        /// <summary>From memory made by String2Psz: reads the ANSI characters up to the zero byte.</summary>
        public __Psz(IntPtr p) { _value = p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p); }

        public bool IsNull => _value == null;
        public string Value => _value;

        public static implicit operator __Psz(string s) => new __Psz(s);
        public static implicit operator string(__Psz p) => p._value ?? "";

        public static bool operator ==(__Psz a, __Psz b) => a._value == b._value;
        public static bool operator !=(__Psz a, __Psz b) => a._value != b._value;
        public bool Equals(__Psz other) => _value == other._value;
        public override bool Equals(object obj) => obj is __Psz p && p._value == _value;
        public override int GetHashCode() => (_value ?? "").GetHashCode();
        public override string ToString() => _value ?? "";
    }
}
