// Stands in for the VO class library (SQL/DBF classes): SQLStatement, one SQL statement run on a connection
// (Execute, Status, ErrInfo, FreeStmt, NumSuccessfulRows). The connection puts it through SqlDialect.ToPostgres.
using System;
using XSharp;

namespace VO
{
    public class SQLStatement : VObject
    {
        private SQLConnection _conn;
        private SQLErrorInfo _errInfo;

        /// <summary>SQLStatement{cStatement, oConnection}</summary>
        public SQLStatement(params __Usual[] args)
        {
            SQLString = args != null && args.Length > 0 && !args[0].IsNil ? (string)args[0] : "";
            _conn = args != null && args.Length > 1 ? __Usual.ToObject(args[1]) as SQLConnection : null;
            if (_conn == null) _conn = SQLConnection.Default;
        }
        public SQLStatement(__Usual statement, SQLConnection connection) : this(statement) { _conn = connection ?? SQLConnection.Default; }

        public string SQLString { get; set; }
        public __Usual Connection => _conn == null ? __Usual._NIL : new __Usual((object)_conn);
        public int NumSuccessfulRows { get; private set; }

        public __Usual Status => _errInfo == null ? __Usual._NIL : new __Usual((object)_errInfo);
        public __Usual ErrInfo => Status;

        /// <summary>Runs the statement (Execute(cStatement) replaces it first); TRUE when it went well.</summary>
        public bool Execute(params __Usual[] args)
        {
            if (args != null && args.Length > 0 && args[0].IsString) SQLString = (string)args[0];
            _errInfo = null;
            NumSuccessfulRows = 0;
            if (_conn == null || !_conn.Connected)
            {
                _errInfo = new SQLErrorInfo("No connection", "08003", "Execute") { StmtText = SQLString };
                return false;
            }
            try
            {
                NumSuccessfulRows = _conn.Run(SQLString, null);
                return true;
            }
            catch (Exception e)
            {
                _errInfo = SQLErrorInfo.From(e, "Execute");
                _errInfo.StmtText = SQLString;
                return false;
            }
        }

        public bool FreeStmt(params __Usual[] args) => true;
        public bool Close(params __Usual[] args) => true;
    }
}
