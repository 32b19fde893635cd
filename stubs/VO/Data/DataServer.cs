// Stands in for the VO class library (SQL/DBF classes): DataServer, the base of SQLSelect and DbServer.
// A server is a table of rows with a current row; fields are reached by symbol, name or 1-based number
// (FIELDGET/FIELDPUT, and late bound as ivars: IVarGet(oServer, "rodcis") lands in NoIVarGet).
// Windows and browsers that show a server register as its clients and are told when it moves or changes.
using System;
using System.Collections.Generic;
using System.Reflection;
using XSharp;

namespace VO
{
    public class DataServer : VObject
    {
        // what Notify tells the clients
        public const int NotifyFieldChange = 1;
        public const int NotifyRecordChange = 2;
        public const int NotifyFileChange = 3;
        public const int NotifyAppend = 4;
        public const int NotifyDelete = 5;
        public const int NotifyClose = 6;

        // FieldInfo kinds, as the code passes them (1 = name, 2 = type, 3 = length, 4 = decimals)
        public const int DBS_NAME = 1;
        public const int DBS_TYPE = 2;
        public const int DBS_LEN = 3;
        public const int DBS_DEC = 4;

        /// <summary>One column: name, VO type letter (C, N, D, L, M), length and decimals.</summary>
        public class Column
        {
            public string Name;
            public string Type = "C";
            public int Length;
            public int Decimals;
        }

        protected readonly List<Column> Columns = new List<Column>();
        private readonly List<object> _clients = new List<object>();
        private int _suspend;
        protected SQLErrorInfo _status;

        /// <summary>NIL when the last operation went well, else an SQLErrorInfo (its Description says what failed).</summary>
        public virtual __Usual Status
        {
            get => _status == null ? __Usual._NIL : new __Usual((object)_status);
            set => _status = __Usual.ToObject(value) as SQLErrorInfo;
        }

        public virtual string Name { get; set; } = "";

        // ---- fields -------------------------------------------------------------------------------------------
        public virtual int FCount => Columns.Count;
        public virtual int NumResultColumns => Columns.Count;

        /// <summary>1-based position of a field given by symbol, name or number; 0 if there is none.</summary>
        public virtual int FieldPos(__Usual field)
        {
            if (field.IsNumeric)
            {
                int n = (int)field;
                return n >= 1 && n <= Columns.Count ? n : 0;
            }
            string name = (field.IsSymbol ? ((__Symbol)field).Name : (string)field).Trim();
            for (int i = 0; i < Columns.Count; i++)
                if (string.Equals(Columns[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i + 1;
            return 0;
        }

        public virtual string FieldName(__Usual field)
        {
            int n = FieldPos(field);
            return n == 0 ? "" : Columns[n - 1].Name.ToUpperInvariant();
        }


        public virtual __Usual FieldInfo(__Usual kind, __Usual field)
        {
            int n = FieldPos(field);
            if (n == 0) return __Usual._NIL;
            Column c = Columns[n - 1];
            switch ((int)kind)
            {
                case DBS_NAME: return c.Name.ToUpperInvariant();
                case DBS_TYPE: return c.Type;
                case DBS_LEN: return c.Length;
                case DBS_DEC: return c.Decimals;
                default: return __Usual._NIL;
            }
        }

        /// <summary>{{name, type, length, decimals}, ...} as DBStruct gives it.</summary>
        public virtual __Array DBStruct
        {
            get
            {
                var a = new __Array();
                foreach (Column c in Columns)
                    a.Add(new __Array(new __Usual[] { c.Name.ToUpperInvariant(), c.Type, c.Length, c.Decimals }));
                return a;
            }
        }

        /// <summary>The value of a field of the current row; NIL (and Status set) for an unknown field.</summary>
        public virtual __Usual FIELDGET(params __Usual[] args)
        {
            __Usual field = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
            int n = FieldPos(field);
            if (n == 0)
            {
                _status = new SQLErrorInfo("Field not found: " + FieldText(field), "S0022", "FIELDGET");
                return __Usual._NIL;
            }
            return GetValue(n);
        }
        public __Usual FieldGet(params __Usual[] args) => FIELDGET(args);

        public virtual __Usual FIELDPUT(__Usual field, __Usual value)
        {
            int n = FieldPos(field);
            if (n == 0)
            {
                _status = new SQLErrorInfo("Field not found: " + FieldText(field), "S0022", "FIELDPUT");
                return __Usual._NIL;
            }
            PutValue(n, value);
            Notify(NotifyFieldChange, new __Symbol(Columns[n - 1].Name));
            return value;
        }
        public __Usual FieldPut(__Usual field, __Usual value) => FIELDPUT(field, value);

        protected virtual __Usual GetValue(int pos) => __Usual._NIL;
        protected virtual void PutValue(int pos, __Usual value) { }

        protected static string FieldText(__Usual field) => field.IsSymbol ? ((__Symbol)field).Name : field.ToString();

        // late bound field access: oServer:rodcis, IVarGet(oServer, "rodcis")
        public virtual __Usual NoIVarGet(__Usual name)
        {
            int n = FieldPos(name);
            if (n == 0) throw new MissingMemberException(GetType().Name, FieldText(name));
            return GetValue(n);
        }
        public virtual __Usual NoIVarPut(__Usual name, __Usual value)
        {
            if (FieldPos(name) == 0) throw new MissingMemberException(GetType().Name, FieldText(name));
            return FIELDPUT(name, value);
        }

        // ---- moving ---------------------------------------------------------------------------------------------
        public virtual bool EoF => true;
        public virtual bool BoF => true;
        public virtual int RecCount => 0;
        public virtual int RecNo => 0;
        public virtual bool Used => true;
        public virtual bool Skip(params __Usual[] args) => false;
        public virtual bool GoTop(params __Usual[] args) => false;
        public virtual bool GoBottom(params __Usual[] args) => false;
        public virtual bool GoTo(__Usual recno) => false;
        public virtual bool Append(params __Usual[] args) => false;
        public virtual bool Delete(params __Usual[] args) => false;
        public virtual bool Update(params __Usual[] args) => true;
        public virtual bool Commit(params __Usual[] args) => true;
        public virtual bool Close(params __Usual[] args)
        {
            Notify(NotifyClose);
            _clients.Clear();
            return true;
        }

        // ---- clients ---------------------------------------------------------------------------------------
        public virtual bool RegisterClient(object client)
        {
            if (client != null && !_clients.Contains(client)) _clients.Add(client);
            return true;
        }
        public virtual bool UnRegisterClient(object client) => _clients.Remove(client);

        public virtual void SuspendNotification(params __Usual[] args) => _suspend++;
        public virtual void ResetNotification(params __Usual[] args) { if (_suspend > 0) _suspend--; }

        /// <summary>Tells every client (its Notify(kind, description) method) what happened.</summary>
        public virtual __Usual Notify(params __Usual[] args)
        {
            if (_suspend > 0 || _clients.Count == 0) return __Usual._NIL;
            __Usual kind = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
            __Usual desc = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
            foreach (object c in _clients.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod("Notify", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase,
                    null, new[] { typeof(__Usual[]) }, null);
                if (m != null) m.Invoke(c, new object[] { new __Usual[] { kind, desc } });
                else
                {
                    m = c.GetType().GetMethod("Notify", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase,
                        null, new[] { typeof(__Usual), typeof(__Usual) }, null);
                    m?.Invoke(c, new object[] { kind, desc });
                }
            }
            return __Usual._NIL;
        }
    }
}
