// Stands in for the VO class library (SQL/DBF classes): DbServer, a DataServer over a real dBASE table (.DBF, with its
// .DBT/.FPT memo file), as the RDDs DBFNTX/DBFCDX read and write them (the index files are not needed by the program).
// DbServer{cFile, lShared, lReadOnly, cDriver}: the Windows path maps to $DAP_DRIVES like the runtime's file functions,
// ".dbf" is added when there is no extension, the name is found without regard to case. Fields: C -> string
// (padded, in the table's code page), N/F -> LONG or FLOAT, D -> DATE, L -> LOGIC, M -> memo text. Deleted records
// are kept visible (SetDeleted(FALSE), the VO default). FIELDPUT, Append, Delete write through to the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using XSharp;

namespace VO
{
    public class DbServer : DataServer
    {
        private FileStream _fs;
        private string _path;
        private bool _readOnly;
        private int _headerLen, _recLen, _recCount;
        private int[] _offsets;
        private byte[] _rec;
        private int _recNo;            // 1-based; _recCount + 1 = phantom record past the end
        private bool _bof, _eof;
        private Encoding _enc;
        private string _memoPath;

        public DbServer(params __Usual[] args)
        {
            string file = args != null && args.Length > 0 && !args[0].IsNil ? (string)args[0] : "";
            // Only cFile and lReadOnly are read: lShared (args[1]) and cDriver (args[3]) are
            // ignored, and the file is always opened with FileShare.ReadWrite, whereas VO opens a
            // table exclusively when lShared is FALSE.
            _readOnly = args != null && args.Length > 2 && args[2].IsLogic && (bool)args[2];
            try
            {
                _path = Find(file);
                _fs = new FileStream(_path, FileMode.Open, _readOnly ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite);
                ReadHeader();
                Name = Path.GetFileNameWithoutExtension(_path).ToUpperInvariant();
                GoTop();
            }
            catch (Exception e)
            {
                _fs?.Dispose();
                _fs = null;
                _status = new SQLErrorInfo("Cannot open " + file + ": " + e.Message, "", "DbServer") { Subsystem = "DBF" };
                _bof = _eof = true;
            }
        }

        public override bool Used => _fs != null;

        private static string Find(string file)
        {
            string p = DapPath.Map(file);
            if (!Path.HasExtension(p)) p += ".dbf";
            if (File.Exists(p)) return p;
            string dir = Path.GetDirectoryName(Path.GetFullPath(p)), name = Path.GetFileName(p);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    if (string.Equals(Path.GetFileName(f), name, StringComparison.OrdinalIgnoreCase)) return f;
            throw new FileNotFoundException("No such table", p);
        }

        private void ReadHeader()
        {
            var h = new byte[32];
            _fs.Position = 0;
            if (_fs.Read(h, 0, 32) != 32) throw new InvalidDataException("Not a DBF file");
            _recCount = BitConverter.ToInt32(h, 4);
            _headerLen = BitConverter.ToUInt16(h, 8);
            _recLen = BitConverter.ToUInt16(h, 10);
            _enc = CodePage(h[29]);
            Columns.Clear();
            var offs = new List<int>();
            int off = 1;
            var d = new byte[32];
            while (_fs.Position + 32 <= _headerLen && _fs.Read(d, 0, 32) == 32 && d[0] != 0x0D)
            {
                var c = new Column();
                int n = Array.IndexOf(d, (byte)0, 0, 11);
                c.Name = Encoding.ASCII.GetString(d, 0, n < 0 ? 11 : n).Trim().ToUpperInvariant();
                c.Type = ((char)d[11]).ToString().ToUpperInvariant();
                c.Length = d[16];
                c.Decimals = d[17];
                if (c.Type == "C") { c.Length = d[16] + 256 * d[17]; c.Decimals = 0; }
                Columns.Add(c);
                offs.Add(off);
                off += c.Length;
            }
            _offsets = offs.ToArray();
            string dbt = Path.ChangeExtension(_path, ".dbt"), fpt = Path.ChangeExtension(_path, ".fpt");
            _memoPath = File.Exists(fpt) ? fpt : File.Exists(dbt) ? dbt : null;
        }

        private static Encoding CodePage(byte ldid)
        {
            int cp;
            switch (ldid)
            {
                case 0x01: cp = 437; break;
                case 0x02: cp = 850; break;
                case 0x64: cp = 852; break;
                case 0x65: cp = 866; break;
                case 0x57: case 0x03: cp = 1252; break;
                default: cp = 1250; break;   // 0x00 and 0xC8: the Windows code page of a Slovak machine
            }
            try { return Encoding.GetEncoding(cp); } catch (Exception) { return Encoding.GetEncoding(28592); }
        }

        // ---- records ----------------------------------------------------------------------------------------------
        private void Load(int recNo)
        {
            _recNo = recNo;
            _eof = recNo > _recCount || recNo < 1;
            _rec = new byte[_recLen];
            if (_eof) { for (int i = 0; i < _recLen; i++) _rec[i] = 0x20; _recNo = _recCount + 1; return; }
            _fs.Position = _headerLen + (long)(recNo - 1) * _recLen;
            _fs.Read(_rec, 0, _recLen);
        }

        private void Save()
        {
            if (_readOnly) throw new InvalidOperationException("The table is open read-only");
            _fs.Position = _headerLen + (long)(_recNo - 1) * _recLen;
            _fs.Write(_rec, 0, _recLen);
            _fs.Flush();
        }

        protected override __Usual GetValue(int pos)
        {
            if (_fs == null) return __Usual._NIL;
            Column c = Columns[pos - 1];
            string raw = _enc.GetString(_rec, _offsets[pos - 1], c.Length);
            switch (c.Type)
            {
                case "C": return raw;
                case "N": case "F":
                    {
                        string t = raw.Trim();
                        double v = 0;
                        if (t.Length > 0 && !t.StartsWith("*")) double.TryParse(t.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out v);
                        if (c.Decimals == 0 && c.Length < 10) return (int)v;
                        return new __Usual(new __Float(v, c.Length, c.Decimals));
                    }
                case "D":
                    {
                        string t = raw.Trim();
                        if (t.Length == 8 && DateTime.TryParseExact(t, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt))
                            return new __Date(dt);
                        return default(__Date);
                    }
                case "L": return raw.Length > 0 && "TtYy".IndexOf(raw[0]) >= 0;
                case "M": return ReadMemo(raw.Trim());
                default: return raw;
            }
        }

        protected override void PutValue(int pos, __Usual value)
        {
            if (_fs == null || _eof) return;
            Column c = Columns[pos - 1];
            string text;
            switch (c.Type)
            {
                case "N": case "F":
                    {
                        double v = value.IsNil ? 0 : (double)value;
                        text = v.ToString("F" + c.Decimals, CultureInfo.InvariantCulture);
                        text = text.Length > c.Length ? new string('*', c.Length) : text.PadLeft(c.Length);
                        break;
                    }
                case "D":
                    {
                        __Date d = value.IsDate ? (__Date)value : default(__Date);
                        text = d.IsEmpty ? new string(' ', 8) : d.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                        break;
                    }
                case "L": text = value.IsLogic && (bool)value ? "T" : "F"; break;
                case "M": text = WriteMemo((string)value).PadLeft(c.Length); break;
                default: text = (string)value; break;
            }
            byte[] b = _enc.GetBytes(text ?? "");
            for (int i = 0; i < c.Length; i++) _rec[_offsets[pos - 1] + i] = i < b.Length ? b[i] : (byte)0x20;
            Save();
        }

        private bool IsFpt => _memoPath != null && _memoPath.EndsWith(".fpt", StringComparison.OrdinalIgnoreCase);

        private string ReadMemo(string block)
        {
            if (_memoPath == null || !int.TryParse(block, out int n) || n <= 0) return "";
            using (var m = new FileStream(_memoPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                if (IsFpt)
                {
                    var h = new byte[8];
                    m.Position = 0; m.Read(h, 0, 8);
                    int size = (h[6] << 8) | h[7];
                    m.Position = (long)n * size; m.Read(h, 0, 8);
                    int len = (h[4] << 24) | (h[5] << 16) | (h[6] << 8) | h[7];
                    var data = new byte[len]; m.Read(data, 0, len);
                    return _enc.GetString(data);
                }
                m.Position = (long)n * 512;
                var bytes = new List<byte>();
                int x;
                while ((x = m.ReadByte()) >= 0 && x != 0x1A) bytes.Add((byte)x);
                return _enc.GetString(bytes.ToArray());
            }
        }

        private string WriteMemo(string text)
        {
            if (string.IsNullOrEmpty(text)) return "";
            if (_memoPath == null) { _memoPath = Path.ChangeExtension(_path, ".dbt"); var h = new byte[512]; h[0] = 1; File.WriteAllBytes(_memoPath, h); }
            byte[] data = _enc.GetBytes(text);
            using (var m = new FileStream(_memoPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                var h = new byte[8];
                m.Position = 0; m.Read(h, 0, 8);
                if (IsFpt)
                {
                    int size = (h[6] << 8) | h[7];
                    int next = (h[0] << 24) | (h[1] << 16) | (h[2] << 8) | h[3];
                    m.Position = (long)next * size;
                    m.Write(new byte[] { 0, 0, 0, 1, (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 8);
                    m.Write(data, 0, data.Length);
                    int after = next + (8 + data.Length + size - 1) / size;
                    m.Position = 0; m.Write(new[] { (byte)(after >> 24), (byte)(after >> 16), (byte)(after >> 8), (byte)after }, 0, 4);
                    return next.ToString(CultureInfo.InvariantCulture);
                }
                int block = BitConverter.ToInt32(h, 0);
                if (block <= 0) block = (int)((m.Length + 511) / 512);
                m.Position = (long)block * 512;
                m.Write(data, 0, data.Length);
                m.Write(new byte[] { 0x1A, 0x1A }, 0, 2);
                int nextBlock = block + (data.Length + 2 + 511) / 512;
                m.Position = 0; m.Write(BitConverter.GetBytes(nextBlock), 0, 4);
                return block.ToString(CultureInfo.InvariantCulture);
            }
        }

        // ---- moving ---------------------------------------------------------------------------------------------
        public override bool EoF => _eof;
        public override bool BoF => _bof;
        public override int RecCount => _recCount;
        public override int RecNo => _recNo;

        public override bool GoTop(params __Usual[] args)
        {
            if (_fs == null) return false;
            Load(1);
            _bof = _recCount == 0;
            Notify(NotifyRecordChange);
            return true;
        }

        public override bool GoBottom(params __Usual[] args)
        {
            if (_fs == null) return false;
            Load(Math.Max(_recCount, 1));
            _bof = _recCount == 0;
            Notify(NotifyRecordChange);
            return true;
        }

        public override bool GoTo(__Usual recno)
        {
            if (_fs == null) return false;
            Load((int)recno);
            _bof = false;
            Notify(NotifyRecordChange);
            return !_eof;
        }

        public override bool Skip(params __Usual[] args)
        {
            if (_fs == null) return false;
            int n = args != null && args.Length > 0 && !args[0].IsNil ? (int)args[0] : 1;
            int to = (_eof ? _recCount + 1 : _recNo) + n;
            _bof = false;
            if (to < 1) { Load(Math.Min(1, _recCount)); _bof = true; if (_recCount == 0) _eof = true; }
            else Load(to);
            Notify(NotifyRecordChange);
            return true;
        }

        // ---- writing ----------------------------------------------------------------------------------------------
        /// <summary>The tables rows were appended to since the report engine last ran (the program fills a report's DBF
        /// table, GENRPT, just before it starts the report: the ReportPro stand-in writes their rows).</summary>
        internal static readonly List<string> Filled = new List<string>();

        /// <summary>Append(): a blank record at the end, which becomes the current one.</summary>
        public override bool Append(params __Usual[] args)
        {
            if (_fs == null || _readOnly) return false;
            if (!Filled.Contains(_path)) Filled.Add(_path);
            _recCount++;
            _recNo = _recCount;
            _eof = _bof = false;
            _rec = new byte[_recLen];
            for (int i = 0; i < _recLen; i++) _rec[i] = 0x20;
            Save();
            _fs.Position = (long)_headerLen + (long)_recCount * _recLen;
            _fs.WriteByte(0x1A);
            var today = DateTime.Today;
            _fs.Position = 1;
            _fs.Write(new[] { (byte)(today.Year % 100), (byte)today.Month, (byte)today.Day }, 0, 3);
            _fs.Write(BitConverter.GetBytes(_recCount), 0, 4);
            _fs.Flush();
            Notify(NotifyAppend);
            return true;
        }

        /// <summary>Delete(): marks the current record deleted.</summary>
        public override bool Delete(params __Usual[] args)
        {
            // Only the current record is marked: the condition and scope arguments that VO's
            // Delete accepts are ignored here.
            if (_fs == null || _eof || _readOnly) return false;
            _rec[0] = (byte)'*';
            Save();
            Notify(NotifyDelete);
            return true;
        }


        public override bool Commit(params __Usual[] args) { _fs?.Flush(); return _fs != null; }

        public override bool Close(params __Usual[] args)
        {
            base.Close();
            if (_fs != null) { _fs.Flush(); _fs.Dispose(); _fs = null; }
            _eof = _bof = true;
            return true;
        }
    }
}
