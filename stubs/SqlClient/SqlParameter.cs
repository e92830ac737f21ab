// Stands in for SQL Server: System.Data.SqlClient's parameters, turned into typed Npgsql parameters
// (values coerced to the declared SqlDbType, NULLs keep their type, untyped strings left to the server).
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.SqlClient
{
    public sealed class SqlParameter
    {
        public SqlParameter(string name, SqlDbType? type, object value) { ParameterName = name; dbType = type; Value = value; }

        private readonly SqlDbType? dbType;
        public string ParameterName { get; set; }
        public object Value { get; set; }
        public ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        /// <summary>
        /// Size is stored but never passed to Npgsql, unlike SqlClient, where it limits how much of
        /// a variable-length value is sent.
        /// </summary>
        public int Size { get; set; }

        internal NpgsqlParameter ToPg()
        {
            object v = Value ?? DBNull.Value;
            if (dbType == null)
            {
                var p = new NpgsqlParameter(ParameterName, v is uint ? Convert.ToInt64(v) : v);
                if (v is string) p.NpgsqlDbType = NpgsqlDbType.Unknown;
                return p;
            }
            NpgsqlDbType t;
            Func<object, object> conv;
            switch (dbType.Value)
            {
                case SqlDbType.BigInt: t = NpgsqlDbType.Bigint; conv = x => Convert.ToInt64(x); break;
                case SqlDbType.Int: t = NpgsqlDbType.Integer; conv = x => Convert.ToInt32(x); break;
                case SqlDbType.SmallInt: t = NpgsqlDbType.Smallint; conv = x => Convert.ToInt16(x); break;
                case SqlDbType.Bit: t = NpgsqlDbType.Boolean; conv = x => Convert.ToBoolean(x); break;
                case SqlDbType.Float: t = NpgsqlDbType.Double; conv = x => Convert.ToDouble(x); break;
                case SqlDbType.DateTime: t = NpgsqlDbType.Timestamp; conv = x => Convert.ToDateTime(x); break;
                case SqlDbType.VarBinary: case SqlDbType.Binary: t = NpgsqlDbType.Bytea; conv = x => (byte[])x; break;
                // Types without a case, Decimal and UniqueIdentifier among them, are sent as text
                // here, while SqlClient sends each as its own type.
                default: t = NpgsqlDbType.Text; conv = x => Convert.ToString(x); break;
            }
            return new NpgsqlParameter(ParameterName, t) { Value = v == DBNull.Value ? v : conv(v) };
        }
    }

    public sealed class SqlParameterCollection
    {
        internal readonly List<SqlParameter> List = new List<SqlParameter>();

        public SqlParameter Add(string name, SqlDbType type) { return Add(new SqlParameter(name, type, null)); }
        [Obsolete("Use AddWithValue")]
        public SqlParameter Add(string name, object value) { return AddWithValue(name, value); }
        public SqlParameter AddWithValue(string name, object value) { return Add(new SqlParameter(name, null, value)); }
        private SqlParameter Add(SqlParameter p) { List.Add(p); return p; }
        public void Clear() { List.Clear(); }
        public SqlParameter this[int index] { get { return List[index]; } }
        /// <summary>By name, ignoring case, as SQL Server does.</summary>
        public SqlParameter this[string name] { get { return Find(name) ?? throw new IndexOutOfRangeException(name); } }
        internal SqlParameter Find(string name) { return List.FirstOrDefault(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase)); }
    }
}
