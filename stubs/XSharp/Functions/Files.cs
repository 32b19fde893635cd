// Stands in for the X# runtime: file and folder functions. A Windows path "c:\x\y" maps to $DAP_DRIVES/c/x/y
// (DAP_DRIVES: env var, default the folder "drives" beside the running exe), "\" to "/"; relative paths stay relative
// to the current folder. Text is read and written in the program's ANSI code page (Windows-1250).
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace XSharp
{
    internal static class DapPath
    {
        internal static string Drives()
        {
            var d = Environment.GetEnvironmentVariable("DAP_DRIVES");
            if (string.IsNullOrEmpty(d)) d = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "drives");
            return d;
        }

        /// <summary>"c:\x\y" → $DAP_DRIVES/c/x/y, "\\server\share\x" → $DAP_DRIVES/unc/server/share/x, "\x" → $DAP_DRIVES/c/x;
        /// the names are matched without regard to case, as Windows does.</summary>
        internal static string Map(string p)
        {
            if (string.IsNullOrEmpty(p)) return p ?? "";
            p = p.Trim();
            string root, rest;
            if (p.Length >= 2 && p[1] == ':' && char.IsLetter(p[0])) { root = Path.Combine(Drives(), char.ToLowerInvariant(p[0]).ToString()); rest = p.Substring(2); }
            else if (p.StartsWith("\\\\")) { root = Path.Combine(Drives(), "unc"); rest = p.Substring(2); }
            else if (p.StartsWith("\\")) { root = Path.Combine(Drives(), "c"); rest = p.Substring(1); }
            else if (p.StartsWith("/")) { root = "/"; rest = p.Substring(1); }
            else { root = null; rest = p; }
            var parts = rest.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string cur = root;
            foreach (var part in parts)
            {
                string next = cur == null ? part : Path.Combine(cur, part);
                if (part != "." && part != ".." && part.IndexOfAny(new[] { '*', '?' }) < 0 && !File.Exists(next) && !Directory.Exists(next))
                {
                    string dir = cur ?? ".";
                    try
                    {
                        if (Directory.Exists(dir))
                        {
                            var hit = Directory.EnumerateFileSystemEntries(dir).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase));
                            if (hit != null) next = cur == null ? Path.GetFileName(hit) : hit;
                        }
                    }
                    catch (Exception) { }
                }
                cur = next;
            }
            if (cur == null) return "";
            return rest.EndsWith("\\") || rest.EndsWith("/") ? cur + "/" : cur;
        }

        /// <summary>The parent folder of a file in the mapped drives, made if missing (the office machines have these folders).</summary>
        internal static string ForWrite(string p)
        {
            string m = Map(p);
            string dir = Path.GetDirectoryName(m);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir) && Path.GetFullPath(m).StartsWith(Path.GetFullPath(Drives()), StringComparison.Ordinal))
                Directory.CreateDirectory(dir);
            return m;
        }

        static Encoding _ansi;
        internal static Encoding Ansi
        {
            get
            {
                if (_ansi == null)
                {
                    try { _ansi = Encoding.GetEncoding(1250); } catch (Exception) { _ansi = Encoding.GetEncoding("iso-8859-2"); }
                }
                return _ansi;
            }
        }
    }
}

namespace XSharp.Core
{
    public static partial class Functions
    {
        /// <summary>MemoRead: the whole file as text ("" when it can't be read).</summary>
        public static string MemoRead(string file)
        {
            try { return DapPath.Ansi.GetString(System.IO.File.ReadAllBytes(DapPath.Map(file))); }
            catch (Exception) { return ""; }
        }
        /// <summary>MemoWrit: writes the text as the whole file; FALSE when it can't.</summary>
        public static bool MemoWrit(string file, string text)
        {
            try { System.IO.File.WriteAllBytes(DapPath.ForWrite(file), DapPath.Ansi.GetBytes(text ?? "")); return true; }
            catch (Exception) { return false; }
        }

        static string _lastFound = "";
        /// <summary>File(): a file (wildcards allowed) exists; FPathName() then gives its full path.</summary>
        public static bool File(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            string m = DapPath.Map(name), found = null;
            try
            {
                if (m.IndexOfAny(new[] { '*', '?' }) >= 0)
                {
                    string dir = Path.GetDirectoryName(m); if (string.IsNullOrEmpty(dir)) dir = ".";
                    if (Directory.Exists(dir)) found = Directory.EnumerateFiles(dir, Path.GetFileName(m)).FirstOrDefault();
                }
                else if (System.IO.File.Exists(m)) found = m;
            }
            catch (Exception) { found = null; }
            if (found == null) return false;
            _lastFound = Path.GetFullPath(found);
            return true;
        }
        /// <summary>FPathName(): the full path of the file the last successful File() found.</summary>
        public static string FPathName() => _lastFound;

        public static bool FErase(string file)
        {
            try
            {
                string m = DapPath.Map(file);
                if (!System.IO.File.Exists(m)) return false;
                System.IO.File.Delete(m); return true;
            }
            catch (Exception) { return false; }
        }
        public static bool FCopy(string source, string target)
        {
            try
            {
                System.IO.File.Copy(DapPath.Map(source), DapPath.ForWrite(target), true); return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>DirMake: 0 when made, else an OS-like error code (183 = exists, 3 = path not found).</summary>
        public static int DirMake(string dir)
        {
            try
            {
                string m = DapPath.Map(dir);
                if (Directory.Exists(m)) return 183;
                string parent = Path.GetDirectoryName(m.TrimEnd('/'));
                if (!string.IsNullOrEmpty(parent) && !Directory.Exists(parent)
                    && !Path.GetFullPath(m).StartsWith(Path.GetFullPath(DapPath.Drives()), StringComparison.Ordinal)) return 3;
                Directory.CreateDirectory(m); return 0;
            }
            catch (Exception) { return 5; }
        }

        /// <summary>WorkDir(): the folder of the running program, with a trailing separator.</summary>
        public static string WorkDir()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            return d.EndsWith("/") || d.EndsWith("\\") ? d : d + "/";
        }

        public static string NetName() => Environment.MachineName;
    }
}

namespace XSharp.RT
{
    public static partial class Functions
    {
        /// <summary>Directory(cMask [, cAttr]): {name, size, date, time, attributes} per entry; "D" in cAttr adds folders.</summary>
        public static __Array Directory(__Usual mask) => Directory(mask, __Usual._NIL);
        public static __Array Directory(__Usual mask, __Usual attributes)
        {
            var result = new __Array();
            string m = DapPath.Map(mask.IsNil ? "*.*" : (string)mask);
            string attr = attributes.IsNil ? "" : ((string)attributes).ToUpperInvariant();
            if (m.Length == 0) m = "*.*";
            string dir, pattern;
            if (System.IO.Directory.Exists(m) && !m.EndsWith("/")) { dir = Path.GetDirectoryName(m); pattern = Path.GetFileName(m); }
            else if (m.EndsWith("/")) { dir = m.TrimEnd('/'); pattern = "*"; }
            else { dir = Path.GetDirectoryName(m); pattern = Path.GetFileName(m); }
            if (string.IsNullOrEmpty(dir)) dir = ".";
            if (pattern == "*.*") pattern = "*";
            if (!System.IO.Directory.Exists(dir)) return result;
            try
            {
                var di = new DirectoryInfo(dir);
                foreach (var fi in di.EnumerateFileSystemInfos())
                {
                    bool isDir = (fi.Attributes & FileAttributes.Directory) != 0;
                    if (isDir && !attr.Contains("D")) continue;
                    if (!Like(fi.Name, pattern)) continue;
                    string a = (isDir ? "D" : "") + ((fi.Attributes & FileAttributes.ReadOnly) != 0 ? "R" : "") + ((fi.Attributes & FileAttributes.Hidden) != 0 ? "H" : "") + (isDir ? "" : "A");
                    long size = isDir ? 0 : ((FileInfo)fi).Length;
                    var t = fi.LastWriteTime;
                    result.Add(new __Array(new __Usual[] { fi.Name, size, new __Date(t.Date), t.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), a }));
                }
            }
            catch (Exception) { }
            return result;
        }

        /// <summary>Windows wildcard match ("*.*" matches names without a dot too), case-insensitive.</summary>
        static bool Like(string name, string pattern)
        {
            if (pattern == "*" || pattern == "*.*") return true;
            var rx = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return System.Text.RegularExpressions.Regex.IsMatch(name, rx, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
