/*
 * Runs CSqlQuery's data access end to end against a live database shared by the Database test
 * collection. The first two tests write rows through CSqlQuery's insert, create and update
 * methods, then read them back through its select methods and check column values; the field err
 * carries the failure message. The message test builds recipient and attachment tables, creates a
 * message, then saves it twice more to check that recipients and signatures are added to the
 * stored ones. The log test sends an NLog event into the MesLogs table and reads it back with
 * MesLogs_Select.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using DataClasses;
using NLog;
using NLog.Config;
using Npgsql;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>CSqlQuery against the database DBUpdater built, through the SqlClient stand-in.</summary>
    [Collection("Database")]
    public class CSqlQueryTests
    {
        /// <summary>
        /// Each CSqlQuery call writes its error text into this field, and the asserts show it when
        /// they fail; xUnit creates a new instance for each test, so it starts fresh every time.
        /// </summary>
        private string err;

        /// <summary>
        /// The collection fixture db is injected; every test stops here unless it reports
        /// FirstUpdate, and Db.Use gets the fixture's connection string before any query runs.
        /// </summary>
        public CSqlQueryTests(Db db)
        {
            Assert.True(db.FirstUpdate);
            Db.Use(Db.ConnStr);
        }

        [Fact]
        public void TypeMessageInsertSelectUpdateDelete()
        {
            uint? id = CSqlQuery.TypeMessage_Insert("Акт", out err);
            // If the insert fails, id is null and the lifted comparison null > 7 is false, so the
            // assert fails with err as its message.
            Assert.True(id > 7, err);
            Assert.True(CSqlQuery.TypeMessage_Update(id, "Акт звірки", out err), err);
            Assert.Equal("Акт звірки", CSqlQuery.TypeMessage_Select(id, out err).Rows[0]["NameTypeMes"]);
            // A NULL filter gives every type, the default type 7 among them.
            var all = CSqlQuery.TypeMessage_Select(DBNull.Value, out err).Rows.Cast<DataRow>().Select(r => (long)r["IdTypeMes"]).ToList();
            // The casts unbox the column values as long, so IdTypeMes must come back as a 64-bit
            // integer; an Int32 column would throw InvalidCastException here.
            Assert.Contains(7L, all);
            Assert.Contains((long)id, all);
            Assert.True(CSqlQuery.TypeMessage_Delete(id, out err), err);
            // After the delete, selecting by the same id must give an empty table rather than null
            // or an error.
            Assert.Empty(CSqlQuery.TypeMessage_Select(id, out err).Rows.Cast<DataRow>());
        }

        /// <summary>Creates an account alias@space with a certificate; returns its id and GUID.</summary>
        private uint NewAccount(string alias, out string guid)
        {
            guid = Guid.NewGuid().ToString();
            uint? sp = CSqlQuery.Space_Insert("Space", "127.0.0.1", "8080", Guid.NewGuid().ToString(), 1, "@" + alias + ".test", out err);
            Assert.True(sp.HasValue, err);
            // The signing certificate bytes end in the alias length, so "petro" and "olena" both
            // get {1, 2, 5}. Agent, person and CA are DBNull and the version is 1.
            uint? id = CSqlQuery.Account_Insert(sp, DBNull.Value, DBNull.Value, new byte[] { 1, 2, (byte)alias.Length }, new byte[] { 3 }, DBNull.Value, 1, guid, alias, 1f, out err);
            Assert.True(id.HasValue, err);
            return id.Value;
        }

        [Fact]
        public void MessageWithRecipientsAndAttachmentsIsSavedAndReadBack()
        {
            string guid;
            // The same guid variable is overwritten by both calls; the test uses only the returned
            // ids.
            uint sender = NewAccount("petro", out guid), receiver = NewAccount("olena", out guid);
            var rcv = new DataTable();
            // Each row gives the recipient account, its date, its status and a DBNull IdMes for
            // the new message.
            foreach (var c in new[] { "IdAccReciever", "DateRecieve", "IdStatusMes", "IdMes" }) rcv.Columns.Add(c, typeof(object));
            rcv.Rows.Add(receiver, DateTime.Now, MessageStatus.NotSended, DBNull.Value);
            var att = new DataTable();
            foreach (var c in new[] { "Path", "NameFile", "IsLoad", "AtGuid", "ClientKey", "HashSignLet", "AtEncriptedHash", "IdAt" }) att.Columns.Add(c, typeof(object));
            att.Rows.Add("c:\\a.pdf", "a.pdf", 0, "g1", new byte[] { 9 }, DBNull.Value, DBNull.Value, DBNull.Value);
            // Two attachments, one with IsLoad 0 and one with 1; the hashes and IdAt are left
            // DBNull.
            att.Rows.Add("c:\\b.pdf", "b.pdf", 1, "g2", new byte[] { 10 }, DBNull.Value, DBNull.Value, DBNull.Value);
            string mesGuid = Guid.NewGuid().ToString();
            var ids = CSqlQuery.Message_Create(null, "Topic", "Text", new byte[] { 5, 6 }, 7, DateTime.Now, sender, 1, mesGuid, "olena@olena.test",
                DBNull.Value, rcv.Rows, att.Rows, null, 0, 0, "1.0.0.0", DBNull.Value, out err, sender);
            // A null result means the create failed; otherwise element 0 holds the new head ids
            // and element 2 holds one id per attachment, two here.
            Assert.True(ids != null, err);
            // Single throws unless exactly one head id was returned.
            uint head = ((System.Collections.Generic.List<uint>)ids[0]).Single();
            Assert.Equal(2, ((System.Collections.Generic.List<uint>)ids[2]).Count);

            DataRow mes = CSqlQuery.MessageHead_SaveED(head, out err).Rows[0];
            Assert.Equal(new byte[] { 5, 6 }, (byte[])mes["MessageCMS"]);
            Assert.Equal("Лист", mes["NameTypeMes"]);
            // The names are sorted before comparing, so the test does not depend on the order the
            // rows come back in.
            Assert.Equal(new[] { "a.pdf", "b.pdf" }, CSqlQuery.Attachments_SaveED(head, out err).Rows.Cast<DataRow>().Select(r => (string)r["NameFile"]).OrderBy(n => n));
            // Single requires exactly one recipient row, the olena account.
            DataRow to = CSqlQuery.MesRecievers_SaveED(head, out err).Rows.Cast<DataRow>().Single();
            Assert.Equal((long)receiver, to["IdAccReciever"]);
            Assert.Equal((long)MessageStatus.NotSended, to["IdStatusMes"]);
            // The file exchange finds the recipient by AliasAcc + AliasSpace: string + in the SQL text.
            Assert.Equal((long)receiver, CSqlQuery.Coop_AccountSelectByAlias("olena@olena.test", out err).Rows.Cast<DataRow>().Single()["IdAcc"]);
            // The stored procedure finds the message with its sender; NULL arguments filter nothing.
            Assert.Equal("petro@petro.test", CSqlQuery.FindMessage(head, null, null, out err).Rows.Cast<DataRow>().Single()["StrSender"]);

            // Saved again as a whole (type 3) with one more recipient, the message keeps its stored recipient too.
            rcv.Rows.Add(NewAccount("ivan", out guid), DateTime.Now, MessageStatus.NotSended, DBNull.Value);
            // rcv now holds two rows, olena's and ivan's; two stored recipients afterwards means
            // olena's row is neither dropped nor duplicated.
            Assert.True(CSqlQuery.Message_Update(3, null, head, "Topic", "Text", new byte[] { 5, 6 }, 7, DateTime.Now, sender, 1, mesGuid,
                "olena@olena.test; ivan@ivan.test", rcv.Rows, null, null, 0, 0, out err), err);
            Assert.Equal(2, CSqlQuery.MesRecievers_SaveED(head, out err).Rows.Count);

            // A signature added to a stored one (type 3): both stay.
            Assert.True(CSqlQuery.Message_Update(3, null, head, "Topic", "Text", new byte[] { 5, 6 }, 7, DateTime.Now, sender, 1, mesGuid,
                "olena@olena.test; ivan@ivan.test", null, null, AddSign(CSqlQuery.SignLetters_SaveED(head, out err), "Петро"), 0, 0, out err), err);
            // Each update first reads the stored signatures and appends one row: the first call
            // passes only Петро, and this call passes Петро and Олена.
            Assert.True(CSqlQuery.Message_Update(3, null, head, "Topic", "Text", new byte[] { 5, 6 }, 7, DateTime.Now, sender, 1, mesGuid,
                "olena@olena.test; ivan@ivan.test", null, null, AddSign(CSqlQuery.SignLetters_SaveED(head, out err), "Олена"), 0, 0, out err), err);
            // Sorting puts Олена before Петро because О comes before П.
            Assert.Equal(new[] { "Олена", "Петро" }, CSqlQuery.SignLetters_SaveED(head, out err).Rows.Cast<DataRow>().Select(r => (string)r["CN"]).OrderBy(n => n));
        }

        /// <summary>
        /// NewRow takes the schema of the table SignLetters_SaveED returned, so each column set
        /// here must exist in it. The whole Rows collection is returned, stored signatures
        /// included.
        /// </summary>
        static DataRowCollection AddSign(DataTable signs, string cn)
        {
            DataRow r = signs.NewRow();
            r["Certificate"] = new byte[] { 1 };
            r["CN"] = cn;
            r["SERIALNUMBER"] = "01";
            r["IsMainSignLet"] = 0;
            signs.Rows.Add(r);
            return signs.Rows;
        }

        /// <summary>
        /// The message log: NLog's database target (settings as a program's NLog.config would hold them)
        /// writes what GlobalFunction.SetLogMesDataBase builds into MesLogs, which MesLogs_Select reads.
        /// </summary>
        [Fact]
        public void MessageLogEventsLandInMesLogs()
        {
            var config = XmlLoggingConfiguration.CreateFromXmlString(@"<nlog><targets>
  <target type='Database' name='MesLogs' dbProvider='Npgsql.NpgsqlConnection, Npgsql' connectionString='" + Db.Native(null) + @"'
    commandText='INSERT INTO dbo.""MesLogs"" (""Date"", ""CallSite"", ""Level"", ""Message"", ""MesGuid"", ""IdMesHead"")
      VALUES (@date::timestamp, @callsite, @level, @message, @mesguid, NULLIF(@idmeshead, &apos;&apos;)::bigint)'>
    <parameter name='@date' layout='${date:format=yyyy-MM-dd HH\:mm\:ss.fff}' />
    <parameter name='@callsite' layout='${callsite}' />
    <parameter name='@level' layout='${level}' />
    <parameter name='@message' layout='${message}' />
    <parameter name='@mesguid' layout='${event-properties:MesGuid}' />
    <parameter name='@idmeshead' layout='${event-properties:IdMesHead}' />
  </target></targets>
  <rules><logger name='LoggerMesLogs' writeTo='MesLogs' /></rules></nlog>");
            // A LogFactory of the test's own keeps this configuration out of NLog's global
            // LogManager.
            var factory = new LogFactory(config);
            string mesGuid = Guid.NewGuid().ToString();
            factory.GetLogger("LoggerMesLogs").Log(GlobalFunction.SetLogMesDataBase("Підпис накладено", LogLevel.Info, "LoggerMesLogs", 123456, mesGuid));
            // Flushing before the select ensures no write is still pending when the table is read.
            factory.Flush();
            // The head id passed, 999999, differs from the logged 123456, yet exactly one row is
            // expected, so the row is matched here through the fresh mesGuid.
            var rows = CSqlQuery.MesLogs_Select(999999, mesGuid, out err).Rows.Cast<DataRow>().ToList();
            Assert.Equal("Підпис накладено", Assert.Single(rows)["Message"]);
            Assert.Equal(123456L, rows[0]["IdMesHead"]);
        }
    }
}
