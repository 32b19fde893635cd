// Stands in for vs2012lib (the maker's .NET helper library, not to be had here): the OLE root objects the program
// holds in GOLEAutoObjectFenrevia (vs2012lib.Fenrevia.Fenrevia) and GOLEAutoObjectTrimel (vs2012lib.Trimel.Trimel.Instance),
// their answer object (Response), the program's database as the library reaches it (over the program's own ODBC
// connection), and the stand-in for the web services the library calls (DMS, IRSP, registry, UPVS): there is no such
// service here, so each request is written to $DAP_DRIVES/out/<service>/ and answered as an unreachable service answers.
using System;
using System.Collections;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Text;
using XSharp;

namespace vs2012lib
{
    /// <summary>The answer of a library call: ErrorCode 0 and Result when it went well.</summary>
    public class Response
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; } = "";
        public __Usual Result { get; set; }
        public string Result_String { get; set; } = "";
        public static Response Ok(__Usual result) => new Response { Result = result, Result_String = result.IsString ? (string)result : "" };
    }

    /// <summary>The members both OLE roots answer (late bound by the program).</summary>
    public abstract class OleRoot
    {
        internal string Server = "", User = "", Password = "";
        internal Trimel.Sql.Databazy Databases;
        bool _progressShown;

        /// <summary>CreateObject("vs2012lib.X.Y" or "vs2012lib.X+Y"): a new object of that stand-in class.</summary>
        public object CreateObject(string name)
        {
            var t = typeof(OleRoot).Assembly.GetType((name ?? "").Trim(), false, true);
            if (t == null || !t.FullName.StartsWith("vs2012lib.", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("vs2012lib: no class " + name);
            return Activator.CreateInstance(t, true);
        }

        public Trimel.DaP.DaP O_DaP => Trimel.DaP.DaP.Instance;
        public Trimel.Dms.Dms O_DMS => Trimel.Dms.Dms.Instance;

        /// <summary>The SQL server, login and databases the library works with.</summary>
        public void NastavPrihlasovacieUdaje(string server, string user, string password, Trimel.Sql.Databazy databazy)
        {
            Server = server ?? ""; User = user ?? ""; Password = password ?? ""; Databases = databazy;
        }

        /// <summary>True when the program's database answers.</summary>
        public bool OverSQLSpojenie()
        {
            try { return Convert.ToInt32(Db.Scalar("select 1")) == 1; } catch (Exception) { return false; }
        }

        /// <summary>The module update check: there is no update server here, so no newer version is found.</summary>
        public bool VersionCheck(string modul, string verzia, string cesta) => new ISSAMO.ProgramModules.Common.VersionCheck().CheckVersion(modul, verzia, cesta);

        /// <summary>Running an update: nothing to install; recorded in $DAP_DRIVES/out/run/commands.log.</summary>
        public bool VersionCheckRun(string filePath, string directory)
        {
            File.AppendAllText(Path.Combine(VO.OutLog.Dir("run"), "commands.log"), DateTime.Now.ToString("s") + " update run " + filePath + " in " + directory + " (no update found, none run)" + Environment.NewLine);
            return false;
        }

        /// <summary>The progress window of long jobs: its text goes to the trace; nobody can press its Cancel here.</summary>
        public void CAVO_TaskProgressWindow_Show(string title, string text, bool cancel = false)
        {
            if (!_progressShown) Konzola.WriteLine("TaskProgressWindow", title + ": " + text);
            _progressShown = true;
        }
        public void CAVO_TaskProgressWindow_Hide() { _progressShown = false; }
        public bool CAVO_TaskProgressWindow_Canceled() => false;

        /// <summary>The text of a Word document (the Word stand-in's document).</summary>
        public string Word_GetDocumentText(object document)
        {
            var d = (document is __Usual u ? u.ToObject() : document) as Microsoft.Office.Interop.Word.DocumentClass;
            return d == null ? "" : d.Output();
        }
    }

    /// <summary>The program's database as the library reaches it: the program's own ODBC connection string.</summary>
    internal static class Db
    {
        internal static OdbcConnection Open()
        {
            var cs = VO.SQLConnection.Default?.ConnectString;
            if (string.IsNullOrEmpty(cs)) throw new InvalidOperationException("vs2012lib: the program has no open database connection");
            var c = new OdbcConnection(cs);
            c.Open();
            return c;
        }

        internal static object Scalar(string sql, params object[] args)
        {
            using (var c = Open())
            using (var cmd = Command(c, sql, args))
            {
                var v = cmd.ExecuteScalar();
                return v == DBNull.Value ? null : v;
            }
        }

        internal static OdbcCommand Command(OdbcConnection c, string sql, object[] args)
        {
            var cmd = c.CreateCommand();
            cmd.CommandText = sql;
            foreach (var a in args) cmd.Parameters.Add(new OdbcParameter { Value = a ?? DBNull.Value });
            return cmd;
        }
    }

    /// <summary>A web service that is not here: the request is written out (Record) and the answer is the unreachable
    /// one, or, for a service this machine serves (the registry, see Registratura), the request is taken as given.</summary>
    internal static class Service
    {
        internal static Response Unreachable(string service, string method, params object[] args)
        {
            Record(service, method, args);
            return new Response { ErrorCode = -1, ErrorMessage = "Služba " + service.ToUpperInvariant() + " nie je dostupná (" + method + ")." };
        }

        /// <summary>Writes the request to $DAP_DRIVES/out/&lt;service&gt;/&lt;time&gt;_&lt;method&gt;.txt; returns the file.</summary>
        internal static string Record(string service, string method, params object[] args)
        {
            var sb = new StringBuilder();
            sb.Append(method).Append("\r\n");
            for (int i = 0; i < args.Length; i++) Describe(sb, "arg" + (i + 1), args[i] is __Usual u ? u.ToObject() : args[i]);
            var f = Path.Combine(VO.OutLog.Dir(service), DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + method + ".txt");
            File.WriteAllText(f, sb.ToString(), Encoding.UTF8);
            return f;
        }

        static void Describe(StringBuilder sb, string name, object o)
        {
            if (o == null || o is string || o.GetType().IsPrimitive || o is decimal) { sb.Append(name).Append(": ").Append(o).Append("\r\n"); return; }
            sb.Append(name).Append(": ").Append(o.GetType().Name).Append("\r\n");
            foreach (var p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.GetIndexParameters().Length == 0 && !(typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(string)))
                {
                    var v = p.GetValue(o);
                    if (v != null && !(v is string) && !v.GetType().IsPrimitive && !(v is decimal) && !(v is __Usual)) Describe(sb, "  " + name + "." + p.Name, v);
                    else sb.Append("  ").Append(p.Name).Append(": ").Append(v).Append("\r\n");
                }
        }
    }
}

namespace vs2012lib.Fenrevia
{
    /// <summary>The root object GOLEAutoObjectFenrevia holds.</summary>
    public class Fenrevia : OleRoot { }
}
