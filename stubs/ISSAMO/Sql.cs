// Stands in for ISSAMO (the maker's .NET library, not to be had here): its SQL layer (ISSAMO.SQL.MSSQL: a connector
// with one transaction at a time, opened over the program's own ODBC connection string) and its table model
// (ISSAMO.Model.Definitions: DOKLADY, inserted into and updated in dbo.doklady).
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using System.Reflection;

namespace ISSAMO.SQL.MSSQL
{
    public class SQLQueryCallerID
    {
        public SQLQueryCallerID(string name) { Name = name ?? ""; }
        public string Name { get; }
    }

    public class Connector
    {
        readonly string _cs;
        OdbcConnection _conn;
        internal OdbcTransaction Transaction;
        internal SQLQueryCallerID Owner;

        public Connector(string connectionString) { _cs = connectionString; }

        /// <summary>A connector to the database of the program's open connection (the first VO.SQLConnection that connected).</summary>
        public static Connector DefaultConnector
        {
            get
            {
                var cs = VO.SQLConnection.Default?.ConnectString;
                if (string.IsNullOrEmpty(cs)) throw new InvalidOperationException("ISSAMO: the program has no open database connection");
                if (_default == null || _default._cs != cs) _default = new Connector(cs);
                return _default;
            }
        }
        static Connector _default;

        internal OdbcConnection Connection
        {
            get
            {
                if (_conn == null || _conn.State != System.Data.ConnectionState.Open) { _conn = new OdbcConnection(_cs); _conn.Open(); }
                return _conn;
            }
        }

        /// <summary>Starts a transaction for the caller; its commands run in it until Commit or Rollback.</summary>
        public SQLQuery GetQuery(SQLQueryCallerID caller)
        {
            if (Transaction == null) { Transaction = Connection.BeginTransaction(); Owner = caller; }
            return new SQLQuery(this);
        }

        internal OdbcCommand Command(string sql, params object[] args)
        {
            var cmd = Connection.CreateCommand();
            cmd.Transaction = Transaction;
            cmd.CommandText = sql;
            foreach (var a in args) cmd.Parameters.Add(new OdbcParameter { Value = a ?? DBNull.Value });
            return cmd;
        }

        internal void End(SQLQueryCallerID caller, bool commit)
        {
            if (Transaction == null || (Owner != null && caller != null && !ReferenceEquals(Owner, caller) && Owner.Name != caller.Name)) return;
            if (commit) Transaction.Commit(); else Transaction.Rollback();
            Transaction = null; Owner = null;
        }
    }

    public class SQLQuery
    {
        readonly Connector _c;
        internal SQLQuery(Connector c) { _c = c; }
        public void Commit(SQLQueryCallerID caller) => _c.End(caller, true);
        public void Rollback(SQLQueryCallerID caller) => _c.End(caller, false);
    }

    public static class Functions
    {
        static string _last = "";

        /// <summary>A new row stamp as the program makes them (convert(char(24), current_timestamp, 113)), never the same twice.</summary>
        public static string GetServerTimeStamp1(Connector connector)
        {
            for (int i = 0; i < 100; i++)
            {
                string t;
                using (var cmd = connector.Command(VO.SqlDialect.ToPostgres("select convert(char(24),current_timestamp,113)")))
                    t = Convert.ToString(cmd.ExecuteScalar()).Trim();
                if (t != _last) { _last = t; return t; }
                System.Threading.Thread.Sleep(2);
            }
            throw new InvalidOperationException("ISSAMO: no new time stamp");
        }
    }
}

namespace ISSAMO.Model.Definitions.DaP.Tables
{
    /// <summary>A row of dbo.doklady (a document issued to a taxpayer). Fields the table lacks are not written.</summary>
    public class DOKLADY
    {
        public string tmst = "";
        public int RODCIS;
        public string PRIEZV = "";
        public string KS = "";
        public string PRAV = "";
        public string DATUM = "";
        public string DATDOR = "";
        public string POPIS = "";
        public string DRUHDOKL = "";
        public string CISDOKL = "";
        public decimal sumadokl;
        public string A_ROK = "";
        public string priezvisko = "";
        public string prijata = "";
        public string cpodania = "";
        public int rodcis1;
        public int rodcis2;
        public string cisposta = "";
        public string datposta = "";
        public string datpredpis = "";
        public string datstorno = "";
        public string TalmelorTyp = "";
        public string DruhPredpisu = "";
        public int POV_RODCIS;
        public int ID_MCASTI;
        public string DatPrav = "";
        public string TypGinis = "";
        public string PidGinis = "";
        public string Obalka = "";
        public int KodObalka;
        public string DatPrav1 = "";
        public decimal byty;
        public decimal stavby;
        public decimal pozemky;
        public decimal pes;
        public decimal autpred;
        public decimal autnevyh;
        public decimal sumauhr;
        public decimal sumazost;
        public string StavRegZaznamu = "";

        Dictionary<string, Type> _types;

        List<FieldInfo> Columns(ISSAMO.SQL.MSSQL.Connector c)
        {
            _types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = c.Command("select * from doklady where 1 = 0"))
            using (var r = cmd.ExecuteReader())
                for (int i = 0; i < r.FieldCount; i++) _types[r.GetName(i)] = r.GetFieldType(i);
            return typeof(DOKLADY).GetFields().Where(f => _types.ContainsKey(f.Name)).ToList();
        }

        /// <summary>A field's value as its column takes it (a number kept in a text column is written as text).</summary>
        object Value(FieldInfo f)
        {
            var v = f.GetValue(this);
            return _types[f.Name] == typeof(string) && !(v is string) ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : v;
        }

        public void Insert(ISSAMO.SQL.MSSQL.Connector connector)
        {
            var cols = Columns(connector);
            using (var cmd = connector.Command("insert into doklady (" + string.Join(", ", cols.Select(f => f.Name.ToLowerInvariant())) + ") values ("
                + string.Join(", ", cols.Select(f => "?")) + ")", cols.Select(Value).ToArray()))
                cmd.ExecuteNonQuery();
        }

        /// <summary>Writes every field to the row of this tmst.</summary>
        public void Update(ISSAMO.SQL.MSSQL.Connector connector)
        {
            var cols = Columns(connector).Where(f => f.Name != "tmst").ToList();
            var args = cols.Select(Value).ToList();
            args.Add(tmst);
            using (var cmd = connector.Command("update doklady set " + string.Join(", ", cols.Select(f => f.Name.ToLowerInvariant() + " = ?")) + " where tmst = ?", args.ToArray()))
                cmd.ExecuteNonQuery();
        }
    }
}
