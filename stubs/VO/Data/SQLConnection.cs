// Stands in for the VO class library (SQL/DBF classes): SQLConnection and SQLErrorInfo, over System.Data.Odbc.
// The program builds its own ODBC string (DSN=...;UID=...;PWD=...) and opens it with DriverConnect; the DSN
// points at PostgreSQL (psqlODBC), which stands in for SQL Server. With autocommit off, statements run in a
// transaction that Commit/Rollback end; a failed statement is undone alone and the transaction goes on, as on
// SQL Server (the DSN's Protocol=7.4-2, written by scripts/setup.sh).
using System;
using System.Data;
using System.Data.Odbc;
using XSharp;

namespace VO
{
    /// <summary>What went wrong in an SQL call: message, SQLSTATE, native error, the method that failed.</summary>
    public class SQLErrorInfo : VObject
    {
        public SQLErrorInfo(string message, string sqlState, string funcSym, int nativeError = 0)
        {
            ErrorMessage = message ?? "";
            SQLState = sqlState ?? "";
            FuncSym = funcSym ?? "";
            NativeError = nativeError;
        }

        internal static SQLErrorInfo From(Exception e, string funcSym)
        {
            if (e is OdbcException oe && oe.Errors.Count > 0)
                return new SQLErrorInfo(oe.Errors[0].Message, oe.Errors[0].SQLState, funcSym, oe.Errors[0].NativeError);
            return new SQLErrorInfo(e.Message, "HY000", funcSym);
        }

        public string ErrorMessage { get; set; }
        public string SQLState { get; set; }
        public int NativeError { get; set; }
        public string FuncSym { get; set; }
        public string Subsystem { get; set; } = "SQL";
        public string MethodSelf => FuncSym;
        public string CallFuncSym => FuncSym;
        public string Description => ErrorMessage;
        public int ErrorCode => NativeError;
        public string StmtText { get; set; } = "";

        public void ShowErrorMsg(params __Usual[] args)
        {
            string text = SQLState + " " + ErrorMessage + (StmtText.Length > 0 ? Environment.NewLine + StmtText : "");
            Console.Error.WriteLine("SQLErrorInfo: " + text);
            try { System.Windows.Forms.MessageBox.Show(text, "SQL " + FuncSym); } catch (Exception) { }
        }

        public override string ToString() => SQLState + " " + ErrorMessage;
    }

    public class SQLConnection : VObject
    {
        private const int SQL_AUTOCOMMIT = 102;
        private const int SQL_ACCESS_MODE = 101;

        private OdbcConnection _conn;
        private OdbcTransaction _tx;
        private bool _autoCommit = true;
        private SQLErrorInfo _errInfo;

        public SQLConnection(params __Usual[] args)
        {
            // SQLConnection{cDataSource, cUserID, cPassword} connects at once
            if (args != null && args.Length > 0 && args[0].IsString && ((string)args[0]).Length > 0)
                Connect(args);
        }

        /// <summary>The connection statements use when they are given none: the first one that connected.</summary>
        public static SQLConnection Default { get; set; }

        public string DataSource { get; set; } = "";
        public string UserID { get; set; } = "";
        public string Password { get; set; } = "";
        public string ConnectString { get; private set; } = "";
        public bool Connected => _conn != null && _conn.State == ConnectionState.Open;
        /// <summary>Read-only is a hint to the driver (SQL Server's ignores it too): kept, not enforced.</summary>
        public __Usual AccessMode { get; set; } = 0;

        /// <summary>NIL when the last call went well, else an SQLErrorInfo.</summary>
        public __Usual ErrInfo => _errInfo == null ? __Usual._NIL : new __Usual((object)_errInfo);
        public __Usual Status => ErrInfo;


        /// <summary>DriverConnect(hWindow, nDriverCompletion, cConnectString).</summary>
        public bool DriverConnect(params __Usual[] args)
        {
            string cs = args != null && args.Length > 2 ? (string)args[2] : "";
            return Open(cs, "DriverConnect");
        }

        /// <summary>Connect(cDataSource, cUserID, cPassword).</summary>
        public bool Connect(params __Usual[] args)
        {
            if (args != null && args.Length > 0 && !args[0].IsNil) DataSource = (string)args[0];
            if (args != null && args.Length > 1 && !args[1].IsNil) UserID = (string)args[1];
            if (args != null && args.Length > 2 && !args[2].IsNil) Password = (string)args[2];
            return Open("DSN=" + DataSource + ";UID=" + UserID + ";PWD=" + Password, "Connect");
        }

        private bool Open(string cs, string func)
        {
            _errInfo = null;
            Disconnect();
            foreach (string part in cs.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToUpperInvariant();
                string val = part.Substring(eq + 1);
                if (key == "DSN") DataSource = val;
                else if (key == "UID") UserID = val;
                else if (key == "PWD") Password = val;
            }
            try
            {
                // SQL Server's logins don't care about case; the PostgreSQL roles are the user codes in lower case
                cs = System.Text.RegularExpressions.Regex.Replace(cs, @"(?i)(^|;)\s*UID=([^;]*)", m => m.Groups[1].Value + "UID=" + m.Groups[2].Value.ToLowerInvariant());
                _conn = new OdbcConnection(cs);
                _conn.Open();
                ConnectString = cs;
                if (Default == null) Default = this;
                if (!_autoCommit) _tx = _conn.BeginTransaction();
                return true;
            }
            catch (Exception e)
            {
                _errInfo = SQLErrorInfo.From(e, func);
                _conn = null;
                return false;
            }
        }

        public bool Disconnect(params __Usual[] args)
        {
            try { _tx?.Rollback(); } catch (Exception) { }
            _tx = null;
            if (_conn != null) { try { _conn.Close(); } catch (Exception) { } }
            _conn = null;
            return true;
        }

        /// <summary>SetConnectOption(SQL_AUTOCOMMIT, 0|1); other options are kept as hints.</summary>
        public bool SetConnectOption(__Usual option, __Usual value)
        {
            _errInfo = null;
            if ((int)option == SQL_AUTOCOMMIT)
            {
                bool on = (int)value != 0;
                if (on == _autoCommit) return true;
                _autoCommit = on;
                if (_conn == null) return true;
                if (on) { try { _tx?.Commit(); } catch (Exception e) { _errInfo = SQLErrorInfo.From(e, "SetConnectOption"); } _tx = null; }
                else _tx = _conn.BeginTransaction();
            }
            else if ((int)option == SQL_ACCESS_MODE) AccessMode = value;
            return _errInfo == null;
        }

        public bool Commit(params __Usual[] args) => EndTransaction(true);
        public bool Rollback(params __Usual[] args) => EndTransaction(false);

        private bool EndTransaction(bool commit)
        {
            _errInfo = null;
            if (_tx == null) return true;
            try
            {
                if (commit) _tx.Commit(); else _tx.Rollback();
                return true;
            }
            catch (Exception e)
            {
                _errInfo = SQLErrorInfo.From(e, commit ? "Commit" : "Rollback");
                return false;
            }
            finally
            {
                _tx = _conn != null && _conn.State == ConnectionState.Open ? _conn.BeginTransaction() : null;
            }
        }

        /// <summary>Runs one statement (in SQL Server dialect: SqlDialect.ToPostgres rewrites it) in the connection's transaction, if any; gives the
        /// reader to <paramref name="read"/>. A failed statement is undone alone: the DSN asks psqlODBC for that
        /// (Protocol=7.4-2, a savepoint per statement).</summary>
        internal int Run(string sql, Action<OdbcDataReader> read)
        {
            if (_conn == null) throw new InvalidOperationException("SQLConnection is not connected");
            sql = SqlDialect.ToPostgres(sql, InsertColumns);
            using (var cmd = new OdbcCommand(sql, _conn, _tx))
            {
                if (read == null) return cmd.ExecuteNonQuery();
                using (OdbcDataReader r = cmd.ExecuteReader()) { read(r); return r.RecordsAffected; }
            }
        }

        /// <summary>The columns of a table other than its identity columns, when it has one; else null.</summary>
        private string[] InsertColumns(string table)
        {
            var cols = new System.Collections.Generic.List<string>();
            bool identity = false;
            using (var cmd = new OdbcCommand("select attname, attidentity from pg_attribute where attrelid = to_regclass(?) " +
                                             "and attnum > 0 and not attisdropped order by attnum", _conn, _tx))
            {
                cmd.Parameters.Add(new OdbcParameter("t", table.Replace("\"", "")));
                using (OdbcDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        if (r.GetValue(1).ToString().Trim().Length > 0) identity = true;
                        else cols.Add(r.GetString(0));
                    }
            }
            return identity ? cols.ToArray() : null;
        }
    }
}
