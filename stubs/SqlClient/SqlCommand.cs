// Stands in for SQL Server: System.Data.SqlClient's command, data adapter and the T-SQL the code sends,
// rewritten for PostgreSQL: [x] and bare mixed-case names quoted, isnull -> coalesce, TOP n -> LIMIT n,
// string + -> ||, SCOPE_IDENTITY -> lastval(), qualified SET targets, table hints, system queries;
// a stored procedure [dbo].[P] is the function dbo."P" called by parameter name, its output parameters
// filled from the returned row. Text starting with --PostgreSQL is passed on as it is (DBUpdater scripts).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace System.Data.SqlClient
{
    public sealed class SqlCommand : IDisposable
    {
        public SqlConnection Connection { get; set; }
        public SqlTransaction Transaction { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public int CommandTimeout { get; set; } = 30;
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();

        public int ExecuteNonQuery()
        {
            // Only Output parameters are left out of the call and read back from the returned
            // rows; InputOutput and ReturnValue parameters go in as plain inputs and never get a
            // value back, whereas SqlClient fills them after the command runs.
            var outs = Parameters.List.Where(p => p.Direction == ParameterDirection.Output).ToList();
            if (outs.Count == 0) return Run(c => c.ExecuteNonQuery());
            outs.ForEach(p => p.Value = DBNull.Value);
            return Run(c =>
            {
                using (var r = c.ExecuteReader())
                {
                    do while (r.Read())
                        foreach (var p in outs)
                        {
                            int i = Enumerable.Range(0, r.FieldCount).FirstOrDefault(k => r.GetName(k) == p.ParameterName.TrimStart('@'));
                            p.Value = r.GetValue(i);
                        }
                    while (r.NextResult());
                    return r.RecordsAffected;
                }
            });
        }

        public object ExecuteScalar() { return Run(c => c.ExecuteScalar()); }
        public DbDataReader ExecuteReader() { return Run(c => c.ExecuteReader()); }
        public void Dispose() { }

        internal T Run<T>(Func<NpgsqlCommand, T> action)
        {
            try
            {
                using (var c = new NpgsqlCommand(Translate(), Connection.Pg) { CommandTimeout = CommandTimeout })
                {
                    c.Parameters.AddRange(Parameters.List.Where(p => p.Direction != ParameterDirection.Output).Select(p => p.ToPg()).ToArray());
                    return action(c);
                }
            }
            catch (NpgsqlException e) { throw new SqlException(e); }
        }

        private static readonly string[][] SystemQueries = {
            new[] { @"^\s*SELECT\s+DB_ID\((@\w+)\)\s*$", "SELECT (SELECT oid::bigint FROM pg_database WHERE datname = $1)" },
            new[] { @"^\s*SELECT\s+@@version\s*$", "SELECT version()" },
            new[] { @"^\s*SELECT\s+name\s+FROM\s+sys\.Databases\s+ORDER\s+BY\s+name\s*$", "SELECT datname::text FROM pg_database WHERE NOT datistemplate ORDER BY 1" } };
        private static readonly string[][] Rewrite = {
            new[] { @"OPTION\s*\(\s*\w+\s+join\s*\)|WITH\s*\(\s*NOLOCK\s*\)", "" },
            new[] { @";?\s*set\s+@\w+\s*=\s*SCOPE_IDENTITY\(\)\s*;?", "; SELECT lastval();" },
            new[] { @"\bSET(\s+)(?:\[?\w+\]?\.)+(\[?\w+\]?\s*=)", "SET$1$2" },
            new[] { @"(?<=[^;\s])(\s*\n\s*)(?=(?:UPDATE|DELETE|INSERT)\s)", ";$1" } };
        private static readonly Regex Token = new Regex(@"'(?:[^']|'')*'|""[^""]*""|\[[^\]]*\]|--[^\n]*|@@?\w+|[A-Za-z_]\w*|\d+|\s+|.", RegexOptions.Singleline);
        private static readonly HashSet<string> Keywords = new HashSet<string>(("select from where and or not is null in as inner left right outer join on order by asc desc " +
            "update set insert into values delete top count max min sum isnull coalesce between like create database distinct group having " +
            "case when then else end exists union all lastval").Split(' '), StringComparer.OrdinalIgnoreCase);

        /// <summary>The command as PostgreSQL reads it.</summary>
        internal string Translate()
        {
            string sql = CommandText ?? "";
            if (CommandType == CommandType.StoredProcedure)
                return "SELECT * FROM dbo.\"" + sql.Split('.').Last().Trim('[', ']', ' ') + "\"(" + string.Join(", ", Parameters.List
                    .Where(p => p.Direction != ParameterDirection.Output).Select(p => "\"" + p.ParameterName.TrimStart('@') + "\" => " + p.ParameterName)) + ")";
            if (sql.StartsWith("--PostgreSQL")) return sql;
            foreach (var r in SystemQueries)
                if (Regex.IsMatch(sql, r[0], RegexOptions.IgnoreCase)) return Regex.Replace(sql, r[0], r[1], RegexOptions.IgnoreCase);
            foreach (var r in Rewrite) sql = Regex.Replace(sql, r[0], r[1], RegexOptions.IgnoreCase);
            var tokens = Token.Matches(sql).Cast<Match>().Select(m => m.Value).ToList();
            var sb = new StringBuilder();
            string limit = null;
            for (int i = 0; i < tokens.Count; i++)
            {
                string t = tokens[i], next = tokens.Skip(i + 1).FirstOrDefault(x => x.Trim().Length > 0) ?? "";
                if (t.StartsWith("[")) t = "\"" + t.Trim('[', ']') + "\"";
                else if (t.Equals("top", StringComparison.OrdinalIgnoreCase) && char.IsDigit(next.FirstOrDefault())) { limit = next; i = tokens.IndexOf(next, i + 1); continue; }
                else if (t.Equals("isnull", StringComparison.OrdinalIgnoreCase)) t = "coalesce";
                else if (t == "+" && !char.IsDigit(next.FirstOrDefault())) t = "||";
                else if (t.StartsWith("@") && !t.StartsWith("@@")) t = (Parameters.Find(t) ?? new SqlParameter(t, null, null)).ParameterName;
                else if (Regex.IsMatch(t, @"^[A-Za-z_]\w*$") && !Keywords.Contains(t)) t = "\"" + t + "\"";
                // Unlike SqlClient, which sends the text as written, TOP n is held back and set as
                // LIMIT n before the next semicolon or at the end, so SELECT TOP 1 [Id] FROM t;
                // gives SELECT "Id" FROM "t" LIMIT 1; apart from spacing.
                if (t == ";" && limit != null) { sb.Append(" LIMIT " + limit); limit = null; }
                sb.Append(t);
            }
            return sb + (limit != null ? " LIMIT " + limit : "");
        }
    }

    public sealed class SqlDataAdapter : IDisposable
    {
        private readonly SqlCommand command;
        public SqlDataAdapter(SqlCommand selectCommand) { command = selectCommand; }
        public int Fill(DataTable dataTable) { return command.Run(c => new NpgsqlDataAdapter(c).Fill(dataTable)); }
        public void Dispose() { }
    }
}
