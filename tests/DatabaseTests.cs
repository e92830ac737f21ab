/*
 * Integration tests against a PostgreSQL test database built by DBUpdater. Db is an xUnit
 * collection fixture: its constructor drops the database and runs UpdateDB once from the
 * Scripts/DBUpdate.xml manifest, keeping the result, so every test in the Database collection
 * starts from a fresh build. Its static helpers turn the SqlClient-style connection string into
 * Npgsql's form and set the client's connection string through reflection. UpdaterTests checks the
 * version reached, that a second update starts no scripts, and that IsServerAvailable rejects a
 * wrong password.
 */
using System;
using System.IO;
using System.Reflection;
using DataClasses;
using DBUpdater;
using Npgsql;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>The PostgreSQL behind the SqlClient stand-in (.ci/run starts it); DOCEX_SQL overrides the connection string.</summary>
    public class Db
    {
        /// <summary>
        /// When DOCEX_SQL is set, it replaces the built-in connection string.
        /// </summary>
        public static readonly string ConnStr = Environment.GetEnvironmentVariable("DOCEX_SQL")
            ?? "Data Source=127.0.0.1;Initial Catalog=DocExchangeTest;User ID=docex;Password=docex";
        public static readonly string UpdateXml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts", "DBUpdate.xml");
        /// <summary>
        /// The first build runs in the fixture before any test, so its result is kept here for the
        /// tests to assert on.
        /// </summary>
        public readonly bool FirstUpdate;

        /// <summary>The same login in Npgsql's form, on the given database.</summary>
        public static string Native(string database)
        {
            // The SqlClient keys Data Source, Initial Catalog, User ID and Password map one to one
            // onto Npgsql's Host, Database, Username and Password; a null database keeps the
            // catalog named in ConnStr.
            var sql = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = ConnStr };
            return new NpgsqlConnectionStringBuilder { Host = (string)sql["Data Source"], Database = database ?? (string)sql["Initial Catalog"],
                Username = (string)sql["User ID"], Password = (string)sql["Password"] }.ConnectionString;
        }

        /// <summary>Points the client's CSqlQuery (GlobalVariable.StrConnect) at the connection string.</summary>
        public static void Use(string conn)
        {
            // The private static field _StrConnect is written directly through reflection.
            typeof(GlobalVariable).GetField("_StrConnect", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, conn);
        }

        /// <summary>Drops the database of that name, if there is one.</summary>
        public static void Drop(string name)
        {
            using (var conn = new NpgsqlConnection(Native("postgres")))
            {
                conn.Open();
                // The name is quoted as an identifier, and WITH (FORCE) ends other sessions on the
                // database so they cannot block the drop.
                new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + name + "\" WITH (FORCE)", conn).ExecuteNonQuery();
            }
            // Clearing the pools discards pooled connections to the dropped database, so later
            // opens start fresh.
            NpgsqlConnection.ClearAllPools();
        }

        /// <summary>Drops the test database, then lets DBUpdater build it from nothing.</summary>
        public Db()
        {
            // Native(null) keeps the catalog from ConnStr, so it is the test database named there
            // that is dropped and rebuilt.
            Drop(new NpgsqlConnectionStringBuilder(Native(null)).Database);
            FirstUpdate = Updater.Instance.UpdateDB(UpdateXml, ConnStr);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Db> { }

    [Collection("Database")]
    public class UpdaterTests
    {
        private readonly Db db;
        public UpdaterTests(Db db) { this.db = db; }

        [Fact]
        public void UpdateDbCreatesTheDatabaseAtTheLastVersionAndASecondRunChangesNothing()
        {
            Assert.True(db.FirstUpdate);
            Assert.Equal(new Version(1, 0, 0, 0), Updater.Instance.GetVersion(Db.ConnStr));
            int scripts = -1;
            // The handler records the value passed to onStart; a second run on an up-to-date
            // database must pass 0, and -1 would mean the event was never raised.
            Updater.ScriptStartDelegate onStart = n => scripts = n;
            Updater.Instance.onStart += onStart;
            // The handler is removed in finally because Updater.Instance is shared by every test.
            try { Assert.True(Updater.Instance.UpdateDB(Db.UpdateXml, Db.ConnStr)); }
            finally { Updater.Instance.onStart -= onStart; }
            Assert.Equal(0, scripts);
            Assert.Equal(new Version(1, 0, 0, 0), Updater.Instance.GetVersion(Db.ConnStr));
        }

        [Fact]
        public void IsServerAvailableTellsAWrongPasswordFromARightOne()
        {
            Assert.True(Updater.Instance.IsServerAvailable(Db.ConnStr, silentMode: true));
            // A second Password key is appended, and the test relies on that later value taking
            // effect so the check returns false.
            Assert.False(Updater.Instance.IsServerAvailable(Db.ConnStr + ";Password=wrong", silentMode: true));
        }
    }
}
