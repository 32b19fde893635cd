// Stands in for the X# runtime: type tests of USUALs (Empty, IsNil, ValType, UsualType...), symbols, memvars
// (PUBLIC/PRIVATE by name, as the macro compiler sees them), Default, Tone, DbCreate (a dBase III table file),
// and from XSharp.VO.Functions Crypt and ErrorDialog.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace XSharp.RT
{
    public static partial class Functions
    {
        /// <summary>DataServer:FieldInfo kinds: the field's name, type, length and decimals.</summary>
        public const int DBS_NAME = 1, DBS_TYPE = 2, DBS_LEN = 3, DBS_DEC = 4;

        public static bool Empty(__Usual u) => u.IsEmpty;
        public static bool IsNil(__Usual u) => u.IsNil || (u.IsObject && u.ToObject() == null);
        public static bool IsString(__Usual u) => u.IsString;
        public static bool IsNumeric(__Usual u) => u.IsNumeric;
        public static bool IsArray(__Usual u) => u.IsArray;
        public static string ValType(__Usual u) => u.ValType;
        /// <summary>UsualType(): VO's type numbers (0 NIL, 1 LONG, 2 DATE, 3 FLOAT, 5 ARRAY, 6 OBJECT, 7 STRING, 8 LOGIC, 9 CODEBLOCK, 10 SYMBOL...).</summary>
        public static uint UsualType(__Usual u) => (uint)u.Type;

        public static __Symbol String2Symbol(string s) => new __Symbol(s ?? "");

        /// <summary>Default(@u, value): gives u the value when it is NIL.</summary>
        public static void Default(ref __Usual u, __Usual value) { if (u.IsNil) u = value; }

        /// <summary>Tone(): there is no speaker to beep here.</summary>
        public static void Tone(__Usual frequency, __Usual duration) { }

        // ---------------- memvars ----------------
        static readonly Dictionary<string, __Usual> Publics = new Dictionary<string, __Usual>(StringComparer.OrdinalIgnoreCase);
        sealed class PrivateVar { public string Name; public int Level; public __Usual Value; }
        static readonly List<PrivateVar> Privates = new List<PrivateVar>();
        static int _memLevel;

        /// <summary>__MemVarInit(): opens a level for the PRIVATEs of the calling function; returns it for __MemVarRelease.</summary>
        public static int __MemVarInit() { lock (Privates) return ++_memLevel; }
        /// <summary>__MemVarRelease(level): the PRIVATEs of that level and deeper end.</summary>
        public static void __MemVarRelease(int level)
        {
            lock (Privates)
            {
                Privates.RemoveAll(p => p.Level >= level);
                _memLevel = Math.Max(0, level - 1);
            }
        }
        /// <summary>__MemVarDecl(name, lPrivate): declares a PRIVATE (at the current level) or a PUBLIC (FALSE, NIL... VO gives a new PUBLIC the value FALSE).</summary>
        public static void __MemVarDecl(string name, bool isPrivate)
        {
            lock (Privates)
            {
                if (isPrivate) Privates.Add(new PrivateVar { Name = name, Level = _memLevel, Value = __Usual._NIL });
                else if (!Publics.ContainsKey(name)) Publics[name] = false;
            }
        }
        /// <summary>__MemVarPut(name, value): the visible PRIVATE, else the PUBLIC, else a new PRIVATE of the current level.</summary>
        public static __Usual __MemVarPut(string name, __Usual value)
        {
            lock (Privates)
            {
                for (int i = Privates.Count - 1; i >= 0; i--)
                    if (string.Equals(Privates[i].Name, name, StringComparison.OrdinalIgnoreCase)) { Privates[i].Value = value; return value; }
                if (Publics.ContainsKey(name)) { Publics[name] = value; return value; }
                Privates.Add(new PrivateVar { Name = name, Level = _memLevel, Value = value });
                return value;
            }
        }
        internal static bool TryMemVarGet(string name, out __Usual value)
        {
            lock (Privates)
            {
                for (int i = Privates.Count - 1; i >= 0; i--)
                    if (string.Equals(Privates[i].Name, name, StringComparison.OrdinalIgnoreCase)) { value = Privates[i].Value; return true; }
                return Publics.TryGetValue(name, out value);
            }
        }

        /// <summary>MAssign(cName, value): assigns a memvar by its name (as the macro "cName := value").</summary>
        public static __Usual MAssign(string name, __Usual value) => __MemVarPut((name ?? "").Trim(), value);

        // ---------------- DbCreate ----------------
        /// <summary>DbCreate(cFile, aStruct, cDriver): an empty table with the fields {name, type, len, dec} of aStruct.</summary>
        public static bool DbCreate(string file, __Array structure, string driver) => XSharp.RDD.Dbf.Create(file, structure);
    }
}

namespace XSharp.RDD
{
    /// <summary>The DBF table files of the RDDs (DBFNTX/DBFCDX share the dBase III table format).</summary>
    internal static class Dbf
    {
        /// <summary>Writes an empty dBase III table (the driver only chooses the index format, which an empty table does not need).</summary>
        internal static bool Create(string file, __Array structure)
        {
            string path = DapPath.ForWrite(file);
            if (!Path.HasExtension(path)) path += ".dbf";
            var fields = new List<(string name, char type, int len, int dec)>();
            foreach (var f in structure)
            {
                string name = ((string)f[0]).Trim().ToUpperInvariant();
                char type = char.ToUpperInvariant(((string)f[1]).Trim()[0]);
                int len = (int)f[2], dec = f.IsArray && ((__Array)f).Length > 3 ? (int)f[3] : 0;
                if (type == 'D') len = 8; else if (type == 'L') len = 1; else if (type == 'M') len = 10;
                fields.Add((name.Length > 10 ? name.Substring(0, 10) : name, type, len, dec));
            }
            int headerLen = 32 + 32 * fields.Count + 1, recLen = 1;
            foreach (var f in fields) recLen += f.len;
            var b = new List<byte>();
            var now = DateTime.Today;
            bool memo = fields.Exists(f => f.type == 'M');
            b.Add((byte)(memo ? 0x83 : 0x03)); b.Add((byte)(now.Year % 100)); b.Add((byte)now.Month); b.Add((byte)now.Day);
            b.AddRange(BitConverter.GetBytes(0));
            b.AddRange(BitConverter.GetBytes((short)headerLen)); b.AddRange(BitConverter.GetBytes((short)recLen));
            b.AddRange(new byte[20]);
            foreach (var f in fields)
            {
                var nb = new byte[11]; Encoding.ASCII.GetBytes(f.name, 0, f.name.Length, nb, 0);
                b.AddRange(nb); b.Add((byte)f.type); b.AddRange(new byte[4]);
                b.Add((byte)(f.type == 'C' ? f.len & 0xFF : f.len)); b.Add((byte)(f.type == 'C' ? f.len >> 8 : f.dec));
                b.AddRange(new byte[14]);
            }
            b.Add(0x0D); b.Add(0x1A);
            File.WriteAllBytes(path, b.ToArray());
            if (memo)
            {
                var m = new byte[512]; m[3] = 1;
                File.WriteAllBytes(Path.ChangeExtension(path, ".dbt"), m);
            }
            return true;
        }
    }
}

namespace XSharp.VO
{
    public static partial class Functions
    {
        /// <summary>The characters Crypt works on: printable ASCII without the quotes and the backslash, and the Slovak letters,
        /// so that a crypted text stays text that can be put between quotes in SQL.</summary>
        const string CryptAlphabet = " !#$%&()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[]^_`abcdefghijklmnopqrstuvwxyz{|}~"
                                   + "áäčďéíĺľňóôŕšťúýžÁÄČĎÉÍĹĽŇÓÔŔŠŤÚÝŽ";

        /// <summary>Crypt(cText, cKey): VO's symmetric cipher, Crypt(Crypt(x, k), k) == x. A keystream made from the key gives
        /// each position a number k; a character of the alphabet at index i becomes the one at (k - i) mod n, a mirror that
        /// the second pass undoes. Characters outside the alphabet stay as they are.</summary>
        public static string Crypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(key)) return text ?? "";
            int n = CryptAlphabet.Length;
            uint state = 2166136261;
            foreach (char x in key) state = (state ^ x) * 16777619;
            var dst = new char[text.Length];
            for (int i = 0; i < text.Length; i++)
            {
                state = state * 1103515245 + 12345 + key[i % key.Length];
                int idx = CryptAlphabet.IndexOf(text[i]);
                dst[i] = idx < 0 ? text[i] : CryptAlphabet[(int)(((state >> 8) % (uint)n + (uint)n - (uint)idx) % (uint)n)];
            }
            return new string(dst);
        }

        /// <summary>ErrorDialog(oError or an exception): VO's error window with the error text (the box stand-in shows or logs it).</summary>
        public static __Usual ErrorDialog(object error)
        {
            object o = XSharp.RT.LateBind.Unwrap(error);
            string text = o is Error e ? e.ErrorMessage : o is Exception ex ? ex.Message : o?.ToString() ?? "NIL";
            Console.Error.WriteLine("ErrorDialog: " + text);
            new global::VO.ErrorBox(__Usual._NIL, text).Show();
            return __Usual._NIL;
        }
    }
}
