// Stands in for the bBrowser library's array server (bTools.bServer.bArrayServer): a data server over an X# array of
// rows, with the field structure {{cName, cType, nLen, nDec}, ...}; records are 1-based.
using System;
using System.Linq;
using XSharp;

namespace bTools.bServer
{
    public class bArrayServer : VO.VObject
    {
        readonly __Array _struct;
        readonly __Array _data;
        int _rec = 1;
        bool _bof, _eof;

        /// <summary>bArrayServer(aStruct, aData, nMode): aData is used as it is (rows added to it later show after Refresh).</summary>
        public bArrayServer(params object[] args)
        {
            var a = args != null && args.Length == 1 && args[0] is __Usual[] ua ? ua
                : (args ?? new object[0]).Select(o => o is __Usual u ? u : o == null ? __Usual._NIL : new __Usual(o)).ToArray();
            _struct = (U(a, 0).ToObject() as __Array) ?? new __Array();
            _data = (U(a, 1).ToObject() as __Array) ?? new __Array();
            GoTop();
        }
        static __Usual U(__Usual[] a, int i) => a != null && a.Length > i ? a[i] : __Usual._NIL;

        public int FCount => _struct.Length;
        public int RecCount => _data.Length;
        public int RecNo => _eof ? _data.Length + 1 : _rec;
        public bool EoF => _eof;
        public bool BoF => _bof;

        public string FieldName(int n)
        {
            if (n < 1 || n > _struct.Length) return "";
            var f = _struct[n - 1].ToObject() as __Array;
            return f == null ? "" : ((string)f[0] ?? "").Trim().ToUpperInvariant();
        }
        public int FieldPos(__Usual field)
        {
            var o = field.ToObject();
            if (o is int n) return n >= 1 && n <= _struct.Length ? n : 0;
            var name = (o?.ToString() ?? "").Trim().TrimStart('#');
            for (int i = 1; i <= _struct.Length; i++)
                if (string.Equals(FieldName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            return 0;
        }
        __Array Row => _rec >= 1 && _rec <= _data.Length && !_eof ? _data[_rec - 1].ToObject() as __Array : null;

        public __Usual FieldGet(__Usual field)
        {
            int p = FieldPos(field);
            var row = Row;
            if (p == 0 || row == null || p > row.Length) return __Usual._NIL;
            return row[p - 1];
        }
        public __Usual FieldPut(__Usual field, __Usual value)
        {
            int p = FieldPos(field);
            var row = Row;
            if (p == 0 || row == null) return __Usual._NIL;
            while (row.Length < p) row.Add(__Usual._NIL);
            row[p - 1] = value;
            return value;
        }
        public __Usual GoTop() { _rec = 1; _eof = _data.Length == 0; _bof = _data.Length == 0; return !_eof; }
        public __Usual GoBottom() { _rec = Math.Max(1, _data.Length); _eof = _data.Length == 0; _bof = _data.Length == 0; return !_eof; }
        public __Usual GoTo(int rec)
        {
            if (rec >= 1 && rec <= _data.Length) { _rec = rec; _eof = _bof = false; return true; }
            _rec = _data.Length + 1; _eof = true; return false;
        }
        public __Usual Skip(int n = 1)
        {
            if (_data.Length == 0) { _eof = _bof = true; return false; }
            int r = (_eof ? _data.Length + 1 : _rec) + n;
            _bof = _eof = false;
            if (r < 1) { _rec = 1; _bof = true; }
            else if (r > _data.Length) { _rec = _data.Length + 1; _eof = true; }
            else _rec = r;
            return true;
        }
        /// <summary>Appends an empty row and moves to it.</summary>
        public __Usual Append()
        {
            var row = new __Array(Enumerable.Repeat(__Usual._NIL, _struct.Length).ToArray());
            _data.Add(row);
            return GoTo(_data.Length);
        }
        /// <summary>Removes the current row.</summary>
        public __Usual Delete()
        {
            if (Row == null) return false;
            _data.RemoveAt(_rec - 1);
            if (_rec > _data.Length) GoBottom();
            return true;
        }
        /// <summary>server:field in macros and late access (IVarGet) reads the field of the current row.</summary>
        public __Usual NoIVarGet(__Usual name) => FieldGet(name);
        public __Usual NoIVarPut(__Usual name, __Usual value) => FieldPut(name, value);
    }
}
