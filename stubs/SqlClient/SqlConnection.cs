// Stands in for SQL Server: System.Data.SqlClient's connection, transaction, connection-string builder
// and exception, handing on to PostgreSQL (Npgsql) at the address the SQL Server connection string names.
using System;
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Pg;
        private readonly string host, db;

        /// <summary>Data Source (host[,port]), Initial Catalog (master is the server's own postgres), User ID, Password.</summary>
        public SqlConnection(string connectionString)
        {
            var cs = new SqlConnectionStringBuilder(connectionString);
            Func<string[], string> get = keys => keys.Where(cs.ContainsKey).Select(k => Convert.ToString(cs[k])).FirstOrDefault();
            string[] addr = (get(new[] { "Data Source", "Server", "Address" }) ?? "127.0.0.1").Split(',');
            host = addr[0].Replace("tcp:", "").Split('\\')[0];
            db = cs.InitialCatalog;
            var pg = new NpgsqlConnectionStringBuilder
            {
                Host = host, Port = addr.Length > 1 ? int.Parse(addr[1]) : 5432,
                Database = string.Equals(db, "master", StringComparison.OrdinalIgnoreCase) ? "postgres" : db,
                Username = get(new[] { "User ID", "UID", "User" }), Password = get(new[] { "Password", "PWD" })
            };
            string timeout = get(new[] { "Connect Timeout", "Connection Timeout" });
            if (timeout != null) pg.Timeout = int.Parse(timeout);
            Pg = new NpgsqlConnection(pg.ConnectionString);
        }

        public string Database { get { return db; } }
        public string DataSource { get { return host; } }

        public void Open()
        {
            try { Pg.Open(); }
            catch (NpgsqlException e) { throw new SqlException(e); }
        }

        public SqlCommand CreateCommand() { return new SqlCommand { Connection = this }; }
        /// <summary>The connection's commands run in it (Npgsql's own rule); closing the connection uncommitted rolls it back.</summary>
        public SqlTransaction BeginTransaction() { return new SqlTransaction(Pg.BeginTransaction()); }
        public void Close() { Pg.Close(); }
        public void Dispose() { Pg.Dispose(); }
    }

    public sealed class SqlTransaction
    {
        private readonly NpgsqlTransaction pg;
        internal SqlTransaction(NpgsqlTransaction pg) { this.pg = pg; }
        public void Commit() { pg.Commit(); }
    }

    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

        public string InitialCatalog
        {
            get { return ContainsKey("Database") ? Convert.ToString(this["Database"]) : ContainsKey("Initial Catalog") ? Convert.ToString(this["Initial Catalog"]) : ""; }
            set { Remove("Database"); this["Initial Catalog"] = value; }
        }
    }

    /// <summary>Number as SQL Server gives it: 53 server not reached, 4060 database missing, 18456 login failed, 50000 other.</summary>
    public sealed class SqlException : DbException
    {
        internal SqlException(NpgsqlException e) : base(e.Message, e)
        {
            var pg = e as PostgresException;
            Number = pg == null ? 53 : pg.SqlState == "3D000" ? 4060 : pg.SqlState.StartsWith("28") ? 18456 : 50000;
        }

        public int Number { get; private set; }
    }
}
