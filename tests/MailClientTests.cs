using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using MailClient;
using Npgsql;
using RenraDex;
using Xunit;
using ClientCore.Directory.AccListSignet;
using ClientCore.Directory.Pattern;
using static DocExchange.Tests.ClientCoreFormsTests;
using static DocExchange.Tests.CryptoServiceTests;
using static DocExchange.Tests.MessageJobsTests;

namespace DocExchange.Tests
{
    /// <summary>The mail client's start (MailClient): login against the exchange-server stand-in, then the main window.</summary>
    [Collection("Database")]
    public class MailClientTests : IClassFixture<MailServerFixture>
    {
        readonly string clientDb;

        public MailClientTests(MailServerFixture server)
        {
            clientDb = (string)new DbConnectionStringBuilder { ConnectionString = server.ClientConn }["Initial Catalog"];
            server.Use();
        }

        internal static T Get<T>(Form f, string name) { return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); }

        /// <summary>The launcher-start login with the user's token, certificate and PIN.</summary>
        internal static void Login(string user)
        {
            Client.CloseSession();
            GlobalVariable.IdAcc = null;
            Configurator.ConfigurationLocalAccDS = null;
            using (var login = new FrmSelectKeyCertif(new string[0]))
            {
                login.Show();
                Application.DoEvents();
                Pick(login, user);
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
        }

        /// <summary>Picks the user's token and signing certificate in the login form or the token picker, enters the PIN, presses Ok.</summary>
        static void Pick(Form login, string user)
        {
            var token = Get<ComboBox>(login, "CbTokenSelect");
            token.SelectedItem = token.Items.Cast<cDevice>().Single(d => d.DeviceName.TrimEnd() == user);
            var cert = Get<ComboBox>(login, "CbCertificate");
            cert.SelectedItem = cert.Items.Cast<TalvivioLocalCertif>().Single(c => c.Certificate.Thumbprint == Cert(user, "sign").Thumbprint);
            Get<TextBox>(login, "TxtPIN").Text = "1111";
            Get<Button>(login, "BtnOk").PerformClick();
        }

        /// <summary>
        /// The directories a client edits, as user1: a template added, edited and deleted in FrmPattern, and once left
        /// without its name; a seal certificate (user2's, picked on the token) added in FrmAccListSignet, taken with its
        /// PIN decrypted back, deleted, and once saved with no certificate.
        /// </summary>
        [Fact]
        public void TemplatesAndSealCertificatesAreAddedEditedAndDeleted()
        {
            // The licence server's refusal at login is answered.
            Answering(() => Login("user1"), f => { });
            string err, name = "Рахунок " + Guid.NewGuid();
            Action<Form> fill = f => { Get<TextBox>(f, "TxtNamePtr").Text = name; Get<TextBox>(f, "TxtTopic").Text = "Тема"; Save(f, "BtnOk_MouseClick"); };
            Func<DataRow[]> saved = () => CSqlQuery.Pattern_Select(DBNull.Value, GlobalVariable.IdAcc, out err).Select("NamePtr = '" + name + "'");
            using (var list = new FrmPattern(false))
            {
                Assert.Empty(Answering(() => { list.Show(); Application.DoEvents(); }, f => { }));
                var rows = Get<BindingSource>(list, "BdsPattern");
                Assert.Empty(Answering(Get<ToolStripButton>(list, "TsbMainAdd").PerformClick, fill));
                rows.Position = rows.Find("IdPtr", saved().Single()["IdPtr"]);
                name += " 2";
                Assert.Empty(Answering(Get<ToolStripButton>(list, "TsbMainUpdate").PerformClick, fill));
                Assert.Equal("Тема", ((DSPattern)GlobalFunction.ByteArrayToObject((byte[])saved().Single()["DataPtr"])).Topic[0].Topic);
                rows.Position = rows.Find("IdPtr", saved().Single()["IdPtr"]);
                Assert.Equal(new[] { "Ви впевнені ?" }, Answering(Get<ToolStripButton>(list, "TsbMainDelete").PerformClick, f => { }));
                Assert.Empty(saved());
                name = " ";
                Assert.Equal(new[] { "Відсутня назва шаблону" }, Answering(Get<ToolStripButton>(list, "TsbMainAdd").PerformClick, fill));
                Assert.Empty(saved());
            }
            using (var seals = new FrmAccListSignet())
            {
                Answering(() => { seals.Show(); Application.DoEvents(); }, f => { });
                var add = Get<ToolStripButton>(seals, "TsbAddView5");
                Assert.Equal(new[] { "Не визначено сертифікат для збереження" }, Answering(add.PerformClick, f => Save(f, "BtnSave_MouseClick")));
                Answering(add.PerformClick, f =>
                {
                    if (f is FrmSelectKeyCertif) Pick(f, "user2");
                    else { Call(f, "TsbAddTokenMain_Click", null, null); Save(f, "BtnSave_MouseClick"); }
                });
                Call(seals, "BtnOk_MouseClick", null, null);
                Assert.Equal(Cert("user2", "sign"), seals.X509CertSignet);
                Assert.Equal("1111", seals.PinToken);
            }
            using (var seals = new FrmAccListSignet())
            {
                Answering(() => { seals.Show(); Application.DoEvents(); Get<ToolStripButton>(seals, "TsbDeleteView5").PerformClick(); }, f => { });
                Assert.Empty(CSqlQuery.AccListSignet_Select(GlobalVariable.IdAcc, out err).Rows);
            }
        }

        /// <summary>
        /// user2's file-exchange hand-off (Cooperation's onNewOutMessage) is refused without the licence, and
        /// user2 sends the message to user1 through TalvivioOperationED; user1 logs in (the address book syncs), the main window shows the folders,
        /// receives the message into Inbox "1" and opens it in the view form.
        /// </summary>
        [Fact]
        public void ReceivedMessageAppearsInInboxOfTheMainWindowAndOpensInViewForm()
        {
            BoxesClosed(SendReceiveAndFile);
        }

        /// <summary>Message boxes (the licence server's refusal) are closed by a timer while the work runs.</summary>
        static void BoxesClosed(Action work)
        {
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<FrmMessageBoxShow>().ToList()) f.Close(); };
            closer.Start();
            try { work(); }
            finally { closer.Stop(); }
        }

        /// <summary>The user logs in; the main window is open while the work runs on it.</summary>
        static void InMain(string user, Action<FrmMain> work)
        {
            Login(user);
            using (var main = new FrmMain())
            {
                main.Show();
                work(main);
                main.Close();
            }
            CManagWindow.manWnd = null;
            GlobalVariable.ListEDProgressBar = null;
        }

        /// <summary>user1 sends user2 a message (topic = GUID) through TalvivioOperationED, behind the licence; user2 receives it in the main window.</summary>
        static string SendToUser2AndReceive(short readOrder)
        {
            string guid = Guid.NewGuid().ToString();
            Login("user2");
            MailServerTests.Send("user1", GlobalVariable.IdAcc.Value, "user2", guid, guid, readOrder);
            InMain("user2", main =>
            {
                main.TvDir.SelectedNode = main.TvDir.Nodes["1"];
                main.Receive();
                Application.DoEvents();
                main.DgvMes.ClearSelection();
                main.DgvMes.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == guid).Selected = true;
                // Opened in the view form, the message is viewed (IsReadMes); the viewing timer's work sends the receipt it asks for.
                main.OpenMessage(false).Dispose();
                main.UpdateViewingED();
            });
            return guid;
        }

        /// <summary>user2's receiving (status Recieved on the server) reaches user1's copy by the main window's status timer work.</summary>
        [Fact]
        public void SentMessageTakesTheRecipientsStatusFromTheServer()
        {
            BoxesClosed(() =>
            {
                string err, guid = SendToUser2AndReceive(0);
                InMain("user1", main => main.UpdateStatuses());
                DataRow copy = CSqlQuery.FindMessageMesGuid(guid, GlobalVariable.IdAcc, out err).Rows.Cast<DataRow>().Single();
                Assert.Equal(MessageStatus.Recieved, Convert.ToInt32(CSqlQuery.MesRecievers_Select(copy["IdMesHead"], out err).Rows.Cast<DataRow>().Single()["IdStatusMes"]));
            });
        }

        /// <summary>
        /// user2 views a message that asks for a read receipt; the receipt user2's viewing timer work sends is received by
        /// user1 and marks user1's copy read (IsReadOrder 2) by user1's viewing timer work; both copies end up at 2.
        /// </summary>
        [Fact]
        public void ViewedMessageAskingForAReadReceiptIsReadInTheSendersCopy()
        {
            BoxesClosed(() =>
            {
                string err, guid = SendToUser2AndReceive(1);
                InMain("user1", main =>
                {
                    main.Receive();
                    main.UpdateViewingED();
                });
                Assert.Equal(new[] { "2", "2" }, CSqlQuery.FindMessageMesGuid(guid, DBNull.Value, out err).Rows.Cast<DataRow>().Select(r => r["IsReadOrder"].ToString()));
            });
        }

        /// <summary>
        /// user1 picks user2 in the recipient picker, signs and saves a draft with two attachments, reopens it from Чернетки and
        /// sends it (the form's own save and send, behind the licence check that disables their buttons), and user2
        /// receives it; the sent message opens from Відправлені with its recipient and its log tab, and its recipient
        /// menu resends it, so that user2 receives it again.
        /// </summary>
        [Fact]
        public void DraftIsReopenedSentViewedAndResentToItsRecipient()
        {
            var messages = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.OfType<FrmMessageBoxShow>().ToList()) { messages.Add(Get<RichTextBox>(f, "RtbMessageErr").Text); f.Close(); }
                foreach (var f in Application.OpenForms.OfType<FrmAccount>().Where(f => f.Modal).ToList())
                {
                    foreach (DataRowView r in Get<BindingSource>(f, "BdsAccount")) r["IsCheckAcc"] = (string)r["AliasFull"] == "buh@mailserver";
                    Call(f, "BtnOk_MouseClick", null, null);
                }
                foreach (var f in Application.OpenForms.OfType<FrmSelectKeyCertif>().Where(f => f.Modal).ToList()) Pick(f, "user1");
            };
            timer.Start();
            try
            {
                Login("user1");
                string topic = "Акт " + Guid.NewGuid(), dir = TestFiles.NewDir();
                using (var main = new FrmMain())
                {
                    main.Show();
                    FrmCreateViewMessage view = main.OpenMessage(null);
                    Call(view, "TsbAddMesReciever_Click", null, EventArgs.Empty);
                    Call(view, "TsbAddSignLetters_Click", null, EventArgs.Empty);
                    foreach (string name in new[] { "акт.txt", "рахунок.txt" })
                    {
                        File.WriteAllText(Path.Combine(dir, name), name);
                        object[] args = { Guid.NewGuid().ToString(), Path.Combine(dir, name), null };
                        Assert.True((bool)Call(view, "AddFile", args), (string)args[2]);
                    }
                    Get<TextBox>(view, "TxtTopic").Text = topic;
                    Call(view, "AddToLetterAndSave");
                    Assert.True(view.IsDisposed, string.Join("|", messages));

                    view = Open(main, "2", topic);
                    Assert.Equal("12345678; ТОВ Тест; ", Get<TreeView>(view, "TvReciever").Nodes.Cast<TreeNode>().Single().ToolTipText);
                    Assert.Equal(2, Get<ListView>(view, "lvAttach").Items.Count);
                    Call(view, "AddSenderED");
                    Assert.True(view.IsDisposed, string.Join("|", messages));
                    Assert.Equal(1, Receive("user2"));

                    SignIn("user1");
                    view = Open(main, "3", topic);
                    TreeView recipients = Get<TreeView>(view, "TvReciever");
                    recipients.SelectedNode = recipients.Nodes.Cast<TreeNode>().Single();
                    Call(view, "TsmiResendMessage_Click", null, EventArgs.Empty);
                    Log(Get<uint?>(view, "VarIdMesHead").Value, "Відправлено");
                    TabControl tabs = Get<TabControl>(view, "TcView");
                    tabs.SelectedTab = Get<TabPage>(view, "TpMesLogs");
                    Assert.Equal("Відправлено", Get<DataGridView>(view, "DgvMesLogs").Rows.Cast<DataGridViewRow>().Single().Cells["Message"].Value);
                    view.Close();
                    Assert.Equal(1, Receive("user2"));
                    main.Close();
                }
            }
            finally
            {
                foreach (var f in Application.OpenForms.OfType<FrmCreateViewMessage>().ToList()) f.Dispose();
                timer.Stop();
                CManagWindow.manWnd = null;
            }
        }

        /// <summary>The selected folder's message of that topic, opened in the view form.</summary>
        static FrmCreateViewMessage Open(FrmMain main, string folder, string topic)
        {
            main.TvDir.SelectedNode = main.TvDir.Nodes[folder];
            main.LoadMessages();
            main.DgvMes.ClearSelection();
            main.DgvMes.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == topic).Selected = true;
            FrmCreateViewMessage view = main.OpenMessage(false);
            Assert.False(view.IsDisposed);
            return view;
        }

        /// <summary>Signs in as the user, with that account's own local settings.</summary>
        internal static void SignIn(string user)
        {
            MailServerTests.SignIn(user);
            Configurator.ConfigurationLocalAccDS = null;
        }

        /// <summary>Signed in as the user, receives its inbox; the count of messages received.</summary>
        internal static int Receive(string user)
        {
            string err;
            int count;
            object total;
            SignIn(user);
            Assert.True(new TalvivioOperationED().ReceivingServerED(out err, null, null, out count, out total), err);
            return count;
        }

        /// <summary>A row of the message's log, as the client's LoggerMesLogs writes it.</summary>
        void Log(uint id, string text)
        {
            using (var conn = new NpgsqlConnection(Db.Native(clientDb)))
            {
                conn.Open();
                var cmd = new NpgsqlCommand("INSERT INTO dbo.\"MesLogs\" (\"Date\", \"Level\", \"Message\", \"IdMesHead\") VALUES (now(), 'Info', @message, @id)", conn);
                cmd.Parameters.AddWithValue("message", text);
                cmd.Parameters.AddWithValue("id", (long)id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The address book in browse mode lists both accounts; a click on user2's favourites cell marks it, and the
        /// recipient picker's "Тільки обрані" then lists user2 alone; user2's card opens from the book and saves.
        /// </summary>
        [Fact]
        public void AddressBookListsEveryAccount_TheFavouriteFiltersThePicker_TheCardSaves()
        {
            string err, alias = null;
            object buh;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var f in Application.OpenForms.OfType<FrmMessageBoxShow>().ToList()) f.Close();
                foreach (var f in Application.OpenForms.OfType<FrmAddUpdateAccount>().Where(f => f.Modal).ToList())
                {
                    alias = Get<TextBox>(f, "TxtAlias").Text;
                    Get<NumericUpDown>(f, "NudAccLevel").Value = 2;
                    Call(f, "BtnSave_Click", null, EventArgs.Empty);
                }
            };
            timer.Start();
            Login("user1");
            using (var book = new FrmAccount(true, false))
            {
                book.Show();
                Application.DoEvents();
                DataGridView grid = Get<DataGridView>(book, "DgvView1");
                Assert.Equal(new[] { "buh@mailserver", "ivan@mailserver" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["AliasFull"].FormattedValue).OrderBy(a => a));
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["AliasFull"].Value == "buh@mailserver");
                buh = row.Cells["IdAcc"].Value;
                grid.CurrentCell = row.Cells["IsAccChosen"];
                Call(book, "DgvView1_MouseClick", null, null);
                Call(book, "TsbMainUpdate_Click", null, EventArgs.Empty);
            }
            Assert.Equal("buh", alias);
            Assert.Equal(2.0, Convert.ToDouble(CSqlQuery.Account_Select(buh, out err).Rows[0]["AccLevel"]));
            using (var picker = new FrmAccount(false, true))
            {
                picker.Show();
                Application.DoEvents();
                CheckBox chosen = Get<CheckBox>(picker, "CbIsAccChosen");
                chosen.Checked = true;
                Assert.Equal("buh@mailserver", Get<DataGridView>(picker, "DgvView1").Rows.Cast<DataGridViewRow>().Single().Cells["AliasFull"].Value);
                chosen.Checked = false;
            }
            timer.Stop();
        }

        static void SendReceiveAndFile()
        {
            Login("user2");
            Assert.False(GlobalVariable.IsAccessAccLic);
            var send = typeof(FrmMain).GetMethod("CoopSend", BindingFlags.NonPublic | BindingFlags.Static);
            var message = new CooperationOutMessageData { Topic = "Рахунок " + Guid.NewGuid(), PostLetters = "Текст", IdTypeMes = 7,
                RecieversCertificate = new List<X509Certificate2> { Cert("user1", "sign") } };
            // The licence server refuses, so the main window's send path does not send; the message goes out
            // through the client's own TalvivioOperationED instead.
            Assert.False((bool)send.Invoke(null, new object[] { message }));
            string err;
            uint user1 = Convert.ToUInt32(CSqlQuery.IsAccountCertifacet(Cert("user1", "sign").RawData, out err).Rows[0]["IdAcc"]);
            MailServerTests.Send("user2", user1, "user1", Guid.NewGuid().ToString(), message.Topic);

            Login("user1");
            using (var main = new FrmMain())
            {
                main.Show();
                Assert.Same(main, CManagWindow.manWnd._frmMain);
                Assert.Equal(new[] { "1", "2", "3", "4", "5" }, main.TvDir.Nodes.Cast<TreeNode>().Select(n => n.Name));
                main.TvDir.SelectedNode = main.TvDir.Nodes["1"];
                main.Receive();
                Application.DoEvents();
                DataGridViewRow row = main.DgvMes.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == message.Topic);
                main.DgvMes.ClearSelection();
                row.Selected = true;
                using (FrmCreateViewMessage view = main.OpenMessage(false))
                {
                    Assert.False(view.IsDisposed);
                    Assert.Equal(message.Topic, Get<TextBox>(view, "TxtTopic").Text);
                }

                // A subfolder of the Inbox takes the message; holding it, the folder is not deleted; emptied, it is.
                main.CutMessages();
                main.NewDir("Архів");
                main.TvDir.SelectedNode = main.TvDir.Nodes["1"].Nodes.Cast<TreeNode>().Single(n => n.Text == "Архів");
                Assert.Equal(1u, ((InformationNode)main.TvDir.SelectedNode.Tag).VarIdGlobalRef);
                main.PasteMessages();
                main.RenameDir("Архів 2025");
                main.DeleteDir();
                Assert.Equal("Архів 2025", main.TvDir.SelectedNode.Text);
                Assert.Equal(message.Topic, main.DgvMes.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
                main.DgvMes.Rows[0].Selected = true;
                main.CutMessages();
                TreeNode archive = main.TvDir.SelectedNode;
                main.TvDir.SelectedNode = main.TvDir.Nodes["1"];
                main.PasteMessages();
                main.TvDir.SelectedNode = archive;
                main.DeleteDir();
                Assert.Empty(main.TvDir.Nodes["1"].Nodes);
                main.Close();
            }
            CManagWindow.manWnd = null;
            GlobalVariable.ListEDProgressBar = null;
        }
    }
}
