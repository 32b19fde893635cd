// Stands in for ReportPro 3's runtime (rp3runtimelibrary), a report engine that is not rebuilt here. The report file
// (.rpt) can't be read without the engine: Preview/Print write what the report was given to
// $DAP_DRIVES/out/reportpro/<report>.txt — its file name, title, filter and order, the variables the code set, the
// tables it was pointed at and the rows of those tables (read over the program's ODBC connection), the rows of the
// tables a readable report file names ("table: name", as the demo's report files name theirs: a DBF table the program
// filled for it since the last report, such as GENRPT.DBF, else an SQL table) — and let the code go on. A report file
// that does not exist is refused with an error box, nothing written.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text;
using XSharp;

namespace rp3runtimelibrary
{
    public partial class RP3Report
    {
        readonly string _file, _title, _where, _order;
        readonly VO.SQLConnection _conn;

        /// <summary>RP3Report{oOwner, oConnection, cReportFile, cTitle, cMessage, cWhere, cOrder, cExtra, nFlags}.</summary>
        public RP3Report(object owner, VO.SQLConnection connection, string reportFile, string title, string message,
            string where, string order, string extra, __Usual flags)
        {
            _conn = connection; _file = reportFile ?? ""; _title = title ?? ""; _where = where ?? ""; _order = order ?? "";
            Report = new RP3ReportDocument();
        }

        /// <summary>The report object the code sets variables and table attributes on (late bound).</summary>
        public RP3ReportDocument Report { get; }

        public void Preview() => Write("preview");
        public void Print() => Write("print");

        void Write(string how)
        {
            var rpt = VO.OutLog.MapPath(_file);
            if (!File.Exists(rpt))
            {   // the engine can't load a report file that is not there: it says so and shows nothing
                new VO.ErrorBox(__Usual._NIL, "Unable to open report file " + _file).Show();
                VO.DbServer.Filled.Clear();
                return;
            }
            var sb = new StringBuilder();
            sb.Append("report: ").Append(_file).Append("\r\n");
            sb.Append("title: ").Append(_title).Append("\r\n");
            sb.Append("output: ").Append(how).Append("\r\n");
            sb.Append("filter: ").Append(_where).Append("\r\n");
            sb.Append("order: ").Append(_order).Append("\r\n");
            foreach (var v in Report.Variables) sb.Append("variable ").Append(v.Key).Append(": ").Append(v.Value).Append("\r\n");
            foreach (var t in Report.Tables)
            {
                sb.Append("table ").Append(t.Key).Append(": ").Append(t.Value).Append("\r\n");
                if (t.Key.EndsWith("/3000")) AppendRows(sb, t.Value);
            }
            // the tables the report file names: a DBF table the program filled for it, else an SQL table; not one whose
            // alias the code pointed at an SQL table (genrpt -> genrpt_<user>, listed above)
            foreach (var line in File.ReadAllLines(rpt, Encoding.GetEncoding(1250)))
            {
                var m = System.Text.RegularExpressions.Regex.Match(line, @"^table:\s*([\w.]+)");
                if (!m.Success || Report.Tables.Exists(t => string.Equals(t.Key, m.Groups[1].Value + "/3000", StringComparison.OrdinalIgnoreCase))) continue;
                var dbf = VO.DbServer.Filled.Find(f => string.Equals(Path.GetFileNameWithoutExtension(f), m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                if (dbf != null) AppendDbfRows(sb, dbf);
                else { sb.Append("table ").Append(m.Groups[1].Value).Append("\r\n"); AppendRows(sb, m.Groups[1].Value); }
            }
            VO.DbServer.Filled.Clear();
            var name = Path.GetFileNameWithoutExtension(_file.Replace('\\', '/'));
            File.WriteAllText(Path.Combine(VO.OutLog.Dir("reportpro"), (name.Length == 0 ? "report" : name) + ".txt"), sb.ToString(), Encoding.UTF8);
        }

        void AppendRows(StringBuilder sb, string table)
        {
            var cs = _conn?.ConnectString;
            if (string.IsNullOrEmpty(cs)) cs = VO.SQLConnection.Default?.ConnectString;
            if (string.IsNullOrEmpty(cs)) return;
            try
            {
                using (var c = new OdbcConnection(cs))
                {
                    c.Open();
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = VO.SqlDialect.ToPostgres("select * from " + table);
                        using (var r = cmd.ExecuteReader())
                            while (r.Read())
                            {
                                var cells = new string[r.FieldCount];
                                for (int i = 0; i < cells.Length; i++) cells[i] = Convert.ToString(r.GetValue(i));
                                sb.Append("  ").Append(string.Join(" | ", cells)).Append("\r\n");
                            }
                    }
                }
            }
            catch (Exception e) { sb.Append("  (rows not read: ").Append(e.Message).Append(")\r\n"); }
        }

        static void AppendDbfRows(StringBuilder sb, string path)
        {
            sb.Append("table ").Append(Path.GetFileName(path)).Append("\r\n");
            var t = new VO.DbServer(path, true, true);
            try
            {
                for (t.GoTop(); !t.EoF; t.Skip())
                {
                    var cells = new string[t.FCount];
                    for (int i = 0; i < cells.Length; i++) cells[i] = XSharp.RT.Functions.AsString(t.FIELDGET(i + 1)).TrimEnd();
                    sb.Append("  ").Append(string.Join(" | ", cells)).Append("\r\n");
                }
            }
            finally { t.Close(); }
        }
    }

    /// <summary>The loaded report's attributes, as the code sets and reads them.</summary>
    public class RP3ReportDocument
    {
        internal readonly List<KeyValuePair<string, string>> Variables = new List<KeyValuePair<string, string>>();
        internal readonly List<KeyValuePair<string, string>> Tables = new List<KeyValuePair<string, string>>();

        /// <summary>10004: the number of sections. Without the engine the report is one section.</summary>
        public int GetReportIntAttribute(int attribute) => attribute == 10004 ? 1 : 0;

        public bool SetVariableValue(int section, string name, __Usual value)
        {
            Variables.Add(new KeyValuePair<string, string>(name, XSharp.RT.Functions.AsString(value)));
            return true;
        }

        /// <summary>A section's string attribute (12014: its main table's alias): not known without the engine, left as given.</summary>
        public string GetSectionStringAttribute(uint section, int attribute, __Usual value) => value.IsNil ? "" : XSharp.RT.Functions.AsString(value);

        public bool SetTableStringAttribute(uint section, string table, int attribute, string value)
        {
            Tables.Add(new KeyValuePair<string, string>(table + "/" + attribute, value));
            return true;
        }
    }
}

namespace VO
{
    /// <summary>ReportPro's report editor (open a report in the designer): recorded in $DAP_DRIVES/out/reportpro/editor.log, not run.</summary>
    public class ReportQueue
    {
        string _dsn = "", _file = "";
        public ReportQueue(object owner) { }
        public bool ConnectToDB(string dsn, string user, string password) { _dsn = dsn ?? ""; return true; }
        public bool Open(string file) { _file = file ?? ""; return true; }
        public void Edit() => System.IO.File.AppendAllText(System.IO.Path.Combine(OutLog.Dir("reportpro"), "editor.log"), DateTime.Now.ToString("s") + " edit " + _file + " (data source " + _dsn + ")" + Environment.NewLine);
        public void Show(params __Usual[] args) { }
    }
}
