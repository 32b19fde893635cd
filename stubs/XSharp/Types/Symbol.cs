// Stands in for the X# runtime: __Symbol, the VO SYMBOL type (#NAME: an upper-case name, compared without case).
using System;

namespace XSharp
{
    [Serializable]
    public readonly struct __Symbol : IEquatable<__Symbol>, IComparable
    {
        private readonly string _name;

        public __Symbol(string name)
        {
            _name = name == null ? null : name.ToUpperInvariant();
        }
        public __Symbol(string name, bool upper)
        {
            _name = name == null ? null : (upper ? name.ToUpperInvariant() : name);
        }

        public string Name => _name ?? "";
        public bool IsEmpty => string.IsNullOrEmpty(_name);

        public static implicit operator __Symbol(string s) => new __Symbol(s);
        public static implicit operator string(__Symbol s) => s.Name;

        public static bool operator ==(__Symbol a, __Symbol b) => string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
        public static bool operator !=(__Symbol a, __Symbol b) => !(a == b);
        public static bool operator ==(__Symbol a, string b) => a == new __Symbol(b);
        public static bool operator !=(__Symbol a, string b) => !(a == new __Symbol(b));
        public static bool operator ==(string a, __Symbol b) => new __Symbol(a) == b;
        public static bool operator !=(string a, __Symbol b) => !(new __Symbol(a) == b);

        public bool Equals(__Symbol other) => this == other;
        public override bool Equals(object obj) => (obj is __Symbol s && this == s) || (obj is string str && this == new __Symbol(str));
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        public int CompareTo(object obj) => string.CompareOrdinal(Name, obj is __Symbol s ? s.Name : (obj as string ?? "").ToUpperInvariant());
        public override string ToString() => Name;
    }
}
