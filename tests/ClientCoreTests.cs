/*
 * Drives ClientCore's directory cards and its message pipeline against the shared database fixture
 * of the "Database" collection. The constructor requires the fixture's first update to have run
 * and points Db at the working connection string, so each test starts on it whatever Db was last
 * given. Cards are driven without a user: Get finds a named control anywhere in a form, and Click
 * runs a button's Click handlers as a real click would. The message test saves a signed ED with a
 * recipient and an attachment, reads it back, exports it, and opens the export with the viewer's
 * unpacker.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using RenraDex;
using ValroLor;
using Xunit;
using static DocExchange.Tests.CryptoServiceTests;

namespace DocExchange.Tests
{
    /// <summary>ClientCore's own jobs against the database DBUpdater built.</summary>
    [Collection("Database")]
    public class ClientCoreTests
    {
        /// <summary>
        /// Receives the error text of the CSqlQuery and operation calls through their out
        /// parameters; the tests pass it to Assert.True as the failure message.
        /// </summary>
        private string err;

        public ClientCoreTests(Db db)
        {
            // FirstUpdate must be true, so the schema these tests query has already been built by
            // the fixture.
            Assert.True(db.FirstUpdate);
            Db.Use(Db.ConnStr);
        }

        /// <summary>
        /// Find with searchAllChildren true also searches nested containers; indexing [0] throws
        /// when no control has the name, so a renamed control fails the test instead of being
        /// skipped.
        /// </summary>
        static T Get<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }

        static void Click(Button b)
        {
            // OnClick is protected, so it is reached through reflection; calling it with
            // EventArgs.Empty raises Click directly, without going through PerformClick.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(b, new object[] { EventArgs.Empty });
        }

        /// <summary>The directory card of ED types: a new type, then its edit, go to the database and the list.</summary>
        [Fact]
        public void TypeMessageCardSavesNewTypeAndItsEdit()
        {
            // The card reads and writes its row through this binding source, which is why the list
            // row can be checked after the loop as well as the table.
            var bds = new BindingSource { DataSource = CSqlQuery.TypeMessage_Select(DBNull.Value, out err) };
            // The first pass (edit false) adds a new type; the second (edit true) edits the row
            // the binding source is on, replacing the name just added.
            foreach (var edit in new[] { false, true })
                using (var frm = new FrmAddUpdateTypeMessage(bds, edit))
                {
                    // Show and DoEvents let the form's Load handling run before its text box is
                    // filled.
                    frm.Show();
                    Application.DoEvents();
                    // The edit value has spaces on both sides; the assertions below expect it
                    // stored trimmed.
                    Get<TextBox>(frm, "TxtNameTypeMes").Text = edit ? " Рахунок-фактура " : "Рахунок";
                    Click(Get<Button>(frm, "BtnSave"));
                    // OK means the save succeeded and the card closed itself.
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
            // Current is the row the edit pass changed.
            var row = (DataRowView)bds.Current;
            Assert.Equal("Рахунок-фактура", row["NameTypeMes"]);
            // Reading the row back by its id shows that the database, not only the in-memory list,
            // holds the trimmed name.
            Assert.Equal("Рахунок-фактура", CSqlQuery.TypeMessage_Select(row["IdTypeMes"], out err).Rows[0]["NameTypeMes"]);
        }

        /// <summary>
        /// The address-book cards (space, legal entity, person, group), adding and editing, on a database that refuses
        /// the connection: the save reports the error and the card stays open.
        /// </summary>
        [Fact]
        public void DirectoryCardsReportADatabaseThatRefusesTheSave()
        {
            // One table carries the columns of all four cards, so each card finds the fields it
            // binds.
            var rows = new DataTable();
            foreach (var c in new[] { "IdSp", "SpName", "IP", "Port", "AliasSpace", "IdAg", "EDRPOU", "ShortName", "FullName", "IdPer", "FamilyName", "Name", "Patronymic", "IdAccGr", "NameAccGr" })
                rows.Columns.Add(c, typeof(object)).DefaultValue = "1";
            rows.Rows.Add(rows.NewRow());
            // A wrong password makes every save fail at connect; the finally block restores the
            // working string for later tests.
            Db.Use(Db.ConnStr + ";Password=wrong");
            try
            {
                // Answering receives the whole run of cards and an empty per-form callback; its
                // result is counted below.
                var shown = ClientCoreFormsTests.Answering(() =>
                {
                    // Two modes times four cards gives eight saves.
                    foreach (var edit in new[] { false, true })
                        foreach (Form frm in new Form[] { new FrmAddUpdateSpace(new BindingSource { DataSource = rows }, edit), new FrmAddUpdateLegalEntitycs(new BindingSource { DataSource = rows }, edit),
                            new FrmAddUpdatePersonPhysical(new BindingSource { DataSource = rows }, edit), new FrmAddUpdateAccGroup(new BindingSource { DataSource = rows }, edit) })
                            using (frm)
                            {
                                frm.Show();
                                Application.DoEvents();
                                // Only the cards that have an alias box or a group-name box get
                                // new text; the others save their bound defaults.
                                foreach (Control t in frm.Controls.Find("txtAlias", true).Concat(frm.Controls.Find("TxtNameAccGr", true))) t.Text = "space";
                                Click(Get<Button>(frm, "BtnSave"));
                                // A refused connection must not close the card with OK.
                                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                            }
                }, f => { });
                // 8 matches the 4 cards times 2 modes, one per failed save.
                Assert.Equal(8, shown.Count);
            }
            finally { Db.Use(Db.ConnStr); }
        }

        /// <summary>
        /// A new ED with a recipient, an attachment and the author's signature is saved to the database
        /// (SaveMessageDataBase) and read back whole (MyInitializeED).
        /// </summary>
        [Fact]
        public void MessageIsSavedWithRecipientAttachmentAndSignatureAndReadBack()
        {
            // Forces the test PKI to exist before its certificates and token are used.
            Assert.NotNull(CryptoServiceTests.Pki.Value);
            var crypt = new cCryptoService();
            // The operations read the provider from GlobalVariable, so it is set before any
            // signing or encryption.
            GlobalVariable.ICryptCSP = crypt;
            cDevice dev = Device(crypt, "user1");
            // A fresh GUID per run keeps this space and its accounts apart from rows earlier tests
            // left in the shared database.
            uint? sp = CSqlQuery.Space_Insert("Space", "127.0.0.1", "8080", Guid.NewGuid().ToString(), 1, "@oed.test", out err);
            uint? me = CSqlQuery.Account_Insert(sp, DBNull.Value, DBNull.Value, Cert("user1", "sign").RawData, Cert("user1", "enc").RawData, DBNull.Value, 1, Guid.NewGuid().ToString(), "author", 1f, out err);
            // The reader gets its own signing and encryption certificates, so the ED can be
            // addressed to it.
            uint? to = CSqlQuery.Account_Insert(sp, DBNull.Value, DBNull.Value, Cert("user2", "sign").RawData, Cert("user2", "enc").RawData, DBNull.Value, 1, Guid.NewGuid().ToString(), "reader", 1f, out err);
            // These globals give the current account, its certificates, token and PIN to the save
            // and signing code.
            GlobalVariable.IdAcc = me;
            GlobalVariable.X509Certificate2Select = Cert("user1", "sign");
            GlobalVariable.X509Certificate2EncryptSelect = Cert("user1", "enc");
            GlobalVariable.DeviceSelect = dev;
            GlobalVariable.DevicePIN = "1111";
            // The repository path field is private; pointing it at a new folder keeps this run's
            // stored files apart from other runs.
            typeof(GlobalVariable).GetField("_PathClientRepository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, TestFiles.NewDir() + "/");
            string file = Path.Combine(TestFiles.NewDir(), "act.txt");
            File.WriteAllText(file, "act of reconciliation");

            var ds = new DSMessage();
            var mes = ds.MesCMS.NewMesCMSRow();
            mes.MesGuid = Guid.NewGuid().ToString(); mes.Topic = "Topic"; mes.PostLetters = "Text"; mes.DateClient = DateTime.Now;
            ds.MesCMS.AddMesCMSRow(mes);
            var att = ds.MesAttachments.NewMesAttachmentsRow();
            att.AtGuid = Guid.NewGuid().ToString(); att.NameFile = "act.txt"; att.Path = file;
            ds.MesAttachments.AddMesAttachmentsRow(att);
            var dg = new DSGlobal();
            // Adds the author's signature entry to dg using the same token and PIN; on false, err
            // explains why.
            Assert.True(GlobalFunction.AddLsitSignLetters(ref err, dg, Cert("user1", "sign"), 1, "user1", "1", "1111", dev), err);
            var rcv = dg.MesRecievers.NewMesRecieversRow();
            // The recipient row carries both of the reader's certificates as raw bytes.
            rcv.IdAccReciever = to.Value; rcv.RecieverSignCertificate = Cert("user2", "sign").RawData; rcv.RecieverEncriptedCertificate = Cert("user2", "enc").RawData;
            dg.MesRecievers.AddMesRecieversRow(rcv);

            var oed = new TalvivioOperationED();
            uint? id = null;
            string del1 = "", del2 = "", del3 = "", status;
            byte[] cms;
            // id goes in as null and must come out holding the new message's id; the 7 passed here
            // is the value later read back as type.
            Assert.True(oed.SaveMessageDataBase(2, Cert("user1", "enc"), ref id, 2, ds, dg, DateTime.Now, 7, "Text", "Topic", 0, 0, "reader",
                out err, out cms, out status, ref del1, ref del2, ref del3, 1, null, new DSLogHistED(), new List<MesLogs>()), err);
            Assert.True(id.HasValue);

            DSMessage ds2 = null; DSGlobal dg2 = null;
            byte[] sql, plain; DataTable recievers; DateTime? dateServer, dateClient; string num, typeName, text, topic, list; int deliv, read;
            uint? type, dir, globalRef, sender; List<cSignerInfo> signers;
            // MyInitializeED loads the message by id into new ds2 and dg2 and returns its fields
            // through the out parameters.
            Assert.True(oed.MyInitializeED(out sql, out plain, id, out recievers, ref ds2, ref dg2, out err, out dateServer, out num, out deliv, out read,
                out type, out typeName, out text, out topic, out dateClient, out list, out signers, out dir, out globalRef, out sender, null, new DSLogHistED()), err);
            Assert.Equal("Topic", topic);
            Assert.Equal("Text", text);
            Assert.Equal(7u, type);
            Assert.Equal(me, sender);
            // Exactly one signer is expected, and it must be the author's signing certificate.
            Assert.Equal(Cert("user1", "sign"), signers.Single().X509Cert);
            Assert.Equal("act.txt", ds2.MesAttachments.Single().NameFile);
            // Convert.ToInt64 lets the id compare equal whatever integer type the column holds.
            Assert.Equal((long)to, Convert.ToInt64(recievers.Rows.Cast<DataRow>().Single()["IdAccReciever"]));

            // Exported as the .betm archive the viewer (GarlaTo) opens.
            string outDir = TestFiles.NewDir() + "/", guid = ds2.MesCMS[0].MesGuid;
            // SaveED writes the archive to outDir, named after the message GUID plus
            // ExtenFileZipED, which the next call opens.
            Assert.True(oed.SaveED(GlobalVariable.PathClientRepository, outDir, id, guid, out err), err);
            var view = new DSViewED();
            // DeCompressIonic unpacks the archive into a new folder and fills view from its
            // ExtemZipFileSource file.
            Assert.True(GarlaTo.FrmViewED.DeCompressIonic(outDir + guid + GlobalVariable.ExtenFileZipED, TestFiles.NewDir(), out err, ref view,
                GlobalVariable.ExtemZipFileSource, ""), err);
            Assert.Equal("Topic", view.MessageHead[0].Topic);
            Assert.Equal("act.txt", view.Attachments.Single().NameFile);
            // The exported signature carries the author's signing certificate bytes unchanged.
            Assert.Equal(Cert("user1", "sign").RawData, view.SignLetters.Single().Certificate);
        }
    }
}
