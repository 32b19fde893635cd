// Stands in for the VO class library (SQL/DBF classes): SQLSelect, a DataServer over the rows of one SELECT.
// The statement runs on its connection (which puts it through SqlDialect.ToPostgres) the first time the rows are needed or when
// Execute is called; the rows are then held in memory. Values come back as VO has them: character columns as
// strings (char(n) padded), integers as LONG, numeric/decimal and float as FLOAT (with the column's decimals),
// dates/timestamps as DATE, booleans as LOGIC, NULL as NIL. FIELDPUT + Update/Append/Delete write back to the
// single table of the FROM clause.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using XSharp;

namespace VO
{
    /// <summary>
    /// Holds the result of one query as a list of object arrays that Read fills when the
    /// connection's Run hands it an ODBC reader; Read also works out each column's VO type, length
    /// and decimals from the reader's field type and schema. Most members call EnsureExecuted
    /// first, so the query runs on first use, and GetValue and PutValue read or change the row at
    /// _pos in memory only. After a successful run, _original holds a cloned copy of each row, and
    /// Append stores null there for a new row. Update compares the current row with its copy,
    /// writes the changes through Literal into an UPDATE whose WHERE matches every old column value
    /// (or an INSERT when the copy is null), and then refreshes the copy. Delete uses the same
    /// WHERE, and only drops the row locally when it was never written.
    /// </summary>
    public class SQLSelect : DataServer
    {
        private SQLConnection _conn;
        private readonly List<object[]> _rows = new List<object[]>();
        private List<object[]> _original;              // rows as read, for Update's WHERE
        private int _pos;                               // 0-based current row; _rows.Count = past the end
        private bool _bof = true, _executed;
        private bool _appending;
        private object[] _closed;                       // the current row when Close came: still readable, as under VO

        /// <summary>SQLSelect{cSQLSelect, oSQLConnection}</summary>
        public SQLSelect(params __Usual[] args)
        {
            SQLString = args != null && args.Length > 0 && !args[0].IsNil ? (string)args[0] : "";
            _conn = args != null && args.Length > 1 ? __Usual.ToObject(args[1]) as SQLConnection : null;
            if (_conn == null) _conn = SQLConnection.Default;
            Name = TableName(SQLString);
        }
        public SQLSelect(__Usual statement, SQLConnection connection) : this(statement) { _conn = connection ?? SQLConnection.Default; }

        public string SQLString { get; set; }
        public __Usual Connection => _conn == null ? __Usual._NIL : new __Usual((object)_conn);
        public __Usual ErrInfo => Status;

        /// <summary>Runs the statement (Execute(cStatement) replaces it); positions on the first row.</summary>
        public virtual bool Execute(params __Usual[] args)
        {
            if (args != null && args.Length > 0 && args[0].IsString)
            {
                SQLString = (string)args[0];
                Name = TableName(SQLString);
            }
            _executed = true;
            _status = null;
            _closed = null;
            _rows.Clear();
            Columns.Clear();
            _pos = 0;
            _bof = true;
            _appending = false;
            if (_conn == null || !_conn.Connected)
            {
                _status = new SQLErrorInfo("No connection", "08003", "Execute") { StmtText = SQLString };
                return false;
            }
            try
            {
                _conn.Run(SQLString, Read);
            }
            catch (Exception e)
            {
                _status = SQLErrorInfo.From(e, "Execute");
                _status.StmtText = SQLString;
                Console.Error.WriteLine("SQLSelect: " + _status + "\n  " + SQLString);
                _rows.Clear();
                _bof = true;
                return false;
            }
            _original = _rows.ConvertAll(r => (object[])r.Clone());
            _bof = _rows.Count == 0;
            Notify(NotifyFileChange);
            return true;
        }

        private void Read(OdbcDataReader r)
        {
            while (r.FieldCount == 0 && r.NextResult()) { }     // "insert ...; select scope_identity()"
            if (r.FieldCount == 0) return;
            DataTable schema = null;
            try { schema = r.GetSchemaTable(); } catch (Exception) { }
            for (int i = 0; i < r.FieldCount; i++)
            {
                var c = new Column { Name = r.GetName(i) };
                Type t = r.GetFieldType(i);
                int size = 0, scale = 0;
                if (schema != null && i < schema.Rows.Count)
                {
                    object o = schema.Rows[i]["ColumnSize"]; if (o is int n) size = n;
                    o = schema.Rows[i]["NumericScale"]; if (o is short sc) scale = sc; else if (o is int sc2) scale = sc2;
                }
                if (t == typeof(string) || t == typeof(char[]) || t == typeof(Guid)) { c.Type = size > 255 || size <= 0 ? "M" : "C"; c.Length = size > 0 ? size : 10; }
                else if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) { c.Type = "D"; c.Length = 8; }
                else if (t == typeof(bool)) { c.Type = "L"; c.Length = 1; }
                else if (t == typeof(decimal)) { c.Type = "N"; c.Length = size > 0 ? Math.Min(size + 2, 20) : 19; c.Decimals = Math.Min(Math.Max(scale, 0), 6); }
                else if (t == typeof(double) || t == typeof(float)) { c.Type = "N"; c.Length = 19; c.Decimals = 2; }
                else if (t == typeof(int) || t == typeof(short) || t == typeof(long) || t == typeof(byte)) { c.Type = "N"; c.Length = 10; }
                else { c.Type = "C"; c.Length = 10; }
                Columns.Add(c);
            }
            while (r.Read())
            {
                var row = new object[r.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    try { row[i] = r.IsDBNull(i) ? null : r.GetValue(i); }
                    catch (Exception) { row[i] = r.IsDBNull(i) ? null : r.GetString(i); }
                }
                _rows.Add(row);
            }
        }

        private void EnsureExecuted() { if (!_executed) Execute(); }

        public override int FieldPos(__Usual field) { EnsureExecuted(); return base.FieldPos(field); }
        /// <summary>oSelect:field late bound: a field the select lacks sets Status and gives NIL, as FIELDGET (VO raises no error).</summary>
        public override __Usual NoIVarGet(__Usual name) => FIELDGET(name);
        public override int FCount { get { EnsureExecuted(); return base.FCount; } }
        public override int NumResultColumns => FCount;
        public override __Array DBStruct { get { EnsureExecuted(); return base.DBStruct; } }

        protected override __Usual GetValue(int pos)
        {
            EnsureExecuted();
            object[] row = _pos < _rows.Count ? _rows[_pos] : _closed;
            return row == null ? __Usual._NIL : ToUsual(row[pos - 1], Columns[pos - 1]);
        }

        protected override void PutValue(int pos, __Usual value)
        {
            EnsureExecuted();
            if (_pos >= _rows.Count) return;
            _rows[_pos][pos - 1] = FromUsual(value);
        }

        internal static __Usual ToUsual(object v, Column c)
        {
            switch (v)
            {
                case null: return __Usual._NIL;
                case string s: return s;
                case int i: return i;
                case short sh: return (int)sh;
                case byte b: return (int)b;
                case long l: return l >= int.MinValue && l <= int.MaxValue ? new __Usual((int)l) : new __Usual((double)l, 20, 0);
                case decimal m: return new __Usual(new __Float((double)m, -1, Math.Min(Math.Max(c.Decimals, __Float.DecimalsOf(m)), 6)));   // at most 6, as SQL Server's division
                case double d: return new __Usual(new __Float(d, -1, DecimalsOfDouble(d)));
                case float f: return new __Usual(new __Float(f, -1, DecimalsOfDouble(f)));
                case bool bo: return bo;
                case DateTime dt: return new __Date(dt.Date);
                case DateTimeOffset dto: return new __Date(dto.Date);
                case byte[] bytes: return Encoding.UTF8.GetString(bytes);
                default: return v.ToString();
            }
        }

        private static int DecimalsOfDouble(double d)
        {
            string s = d.ToString("R", CultureInfo.InvariantCulture);
            int dot = s.IndexOf('.');
            return dot < 0 || s.Contains("E") ? 0 : Math.Min(s.Length - dot - 1, 8);
        }

        private static object FromUsual(__Usual u)
        {
            object o = __Usual.ToObject(u);
            if (o is __Date d) return d.IsEmpty ? null : (object)d.Value;
            if (o is __Float f) return f.Value;
            if (o is __Symbol sy) return sy.Name;
            return o;
        }

        // ---- moving ---------------------------------------------------------------------------------------------
        public override bool EoF { get { EnsureExecuted(); return _pos >= _rows.Count; } }
        public override bool BoF { get { EnsureExecuted(); return _bof || _rows.Count == 0; } }
        public override int RecCount { get { EnsureExecuted(); return _rows.Count; } }
        public override int RecNo { get { EnsureExecuted(); return _pos + 1; } }

        public override bool Skip(params __Usual[] args)
        {
            EnsureExecuted();
            _status = null;                             // a move reports its own outcome, not an earlier call's
            int n = args != null && args.Length > 0 && !args[0].IsNil ? (int)args[0] : 1;
            int to = _pos + n;
            _bof = false;
            if (to < 0) { _pos = 0; _bof = true; }
            else _pos = Math.Min(to, _rows.Count);
            Notify(NotifyRecordChange);
            return _status == null;
        }

        public override bool GoTop(params __Usual[] args)
        {
            EnsureExecuted();
            _status = null;
            _pos = 0; _bof = _rows.Count == 0;
            Notify(NotifyRecordChange);
            return _status == null;
        }

        public override bool GoBottom(params __Usual[] args)
        {
            EnsureExecuted();
            _status = null;
            _pos = Math.Max(_rows.Count - 1, 0); _bof = _rows.Count == 0;
            Notify(NotifyRecordChange);
            return _status == null;
        }

        public override bool GoTo(__Usual recno)
        {
            EnsureExecuted();
            int n = (int)recno;
            _bof = false;
            _pos = n >= 1 && n <= _rows.Count ? n - 1 : _rows.Count;
            Notify(NotifyRecordChange);
            return _pos < _rows.Count;
        }

        /// <summary>{{field1, field2}, ...} from the current row on, at most nMaxRows rows.</summary>
        public __Array GetLookupTable(params __Usual[] args)
        {
            EnsureExecuted();
            int max = args != null && args.Length > 0 && !args[0].IsNil ? (int)args[0] : int.MaxValue;
            __Usual f1 = args != null && args.Length > 1 ? args[1] : (__Usual)1;
            __Usual f2 = args != null && args.Length > 2 ? args[2] : (__Usual)2;
            var a = new __Array();
            while (!EoF && a.Count < max)
            {
                a.Add(new __Array(new __Usual[] { FIELDGET(f1), FIELDGET(f2) }));
                _pos++;
            }
            return a;
        }

        public override bool Close(params __Usual[] args)
        {
            base.Close();
            _closed = _pos < _rows.Count ? _rows[_pos] : null;
            _rows.Clear();
            _pos = 0;
            _bof = true;
            return true;
        }

        /// <summary>GetData(uField): the field's value in the current row, as FIELDGET.</summary>
        public __Usual GetData(__Usual field) => FIELDGET(field);

        // ---- writing back: the single table of the FROM clause ------------------------------------------------------
        public override bool Append(params __Usual[] args)
        {
            EnsureExecuted();
            _rows.Add(new object[Columns.Count]);
            _original.Add(null);
            _pos = _rows.Count - 1;
            _bof = false;
            _appending = true;
            Notify(NotifyAppend);
            return true;
        }

        public override bool Update(params __Usual[] args)
        {
            EnsureExecuted();
            if (_pos >= _rows.Count) return true;
            object[] row = _rows[_pos], old = _original[_pos];
            var sb = new StringBuilder();
            if (old == null)
            {
                var names = new List<string>(); var vals = new List<string>();
                for (int i = 0; i < Columns.Count; i++) if (row[i] != null) { names.Add(Columns[i].Name); vals.Add(Literal(row[i])); }
                sb.Append("insert into ").Append(Name).Append(" (").Append(string.Join(",", names)).Append(") values (").Append(string.Join(",", vals)).Append(")");
            }
            else
            {
                var sets = new List<string>(); var where = new List<string>();
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (!Equals(row[i], old[i])) sets.Add(Columns[i].Name + "=" + Literal(row[i]));
                    where.Add(old[i] == null ? Columns[i].Name + " is null" : Columns[i].Name + "=" + Literal(old[i]));
                }
                if (sets.Count == 0) return true;
                sb.Append("update ").Append(Name).Append(" set ").Append(string.Join(",", sets)).Append(" where ").Append(string.Join(" and ", where));
            }
            if (!RunWrite(sb.ToString(), "Update")) return false;
            _original[_pos] = (object[])row.Clone();
            _appending = false;
            return true;
        }

        public override bool Delete(params __Usual[] args)
        {
            EnsureExecuted();
            if (_pos >= _rows.Count) return false;
            object[] old = _original[_pos];
            if (old != null)
            {
                var where = new List<string>();
                for (int i = 0; i < Columns.Count; i++)
                    where.Add(old[i] == null ? Columns[i].Name + " is null" : Columns[i].Name + "=" + Literal(old[i]));
                if (!RunWrite("delete from " + Name + " where " + string.Join(" and ", where), "Delete")) return false;
            }
            _rows.RemoveAt(_pos);
            _original.RemoveAt(_pos);
            Notify(NotifyDelete);
            return true;
        }

        private bool RunWrite(string sql, string func)
        {
            _status = null;
            try { _conn.Run(sql, null); return true; }
            catch (Exception e) { _status = SQLErrorInfo.From(e, func); _status.StmtText = sql; return false; }
        }

        private static string Literal(object v)
        {
            switch (v)
            {
                case null: return "null";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case bool b: return b ? "true" : "false";
                case DateTime dt: return "'" + dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return "'" + v.ToString().Replace("'", "''") + "'";
            }
        }

        /// <summary>The table a SELECT reads (its first FROM item), as VO names an SQLSelect.</summary>
        private static string TableName(string sql)
        {
            Match m = Regex.Match(sql ?? "", @"\bfrom\s+([\w\.\[\]#]+)", RegexOptions.IgnoreCase);
            if (!m.Success) return "";
            string t = m.Groups[1].Value.Replace("[", "").Replace("]", "");
            int dot = t.LastIndexOf('.');
            return dot >= 0 ? t.Substring(dot + 1) : t;
        }
    }
}
