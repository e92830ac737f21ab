using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using MailClient;
using RenraDex;
using Xunit;
using static DocExchange.Tests.CryptoServiceTests;

namespace DocExchange.Tests
{
    /// <summary>The mail client's start (MailClient): login against the exchange-server stand-in, then the main window.</summary>
    [Collection("Database")]
    public class MailClientTests : IClassFixture<MailServerFixture>
    {
        public MailClientTests(MailServerFixture server)
        {
            Db.Use(server.ClientConn);
            Assert.True(Configurator.SetValueConfigurationLocalAllAcc("ServerAddress", server.Address));
            Client.CloseSession();
            GlobalVariable.IdAcc = null;
            Configurator.ConfigurationLocalAccDS = null;
        }

        internal static T Get<T>(Form f, string name) { return (T)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f); }

        /// <summary>The launcher-start login with the user's token, certificate and PIN.</summary>
        internal static void Login(string user)
        {
            using (var login = new FrmSelectKeyCertif(new string[0]))
            {
                login.Show();
                Application.DoEvents();
                var token = Get<ComboBox>(login, "CbTokenSelect");
                token.SelectedItem = token.Items.Cast<cDevice>().Single(d => d.DeviceName.TrimEnd() == user);
                var cert = Get<ComboBox>(login, "CbCertificate");
                cert.SelectedItem = cert.Items.Cast<TalvivioLocalCertif>().Single(c => c.Certificate.Thumbprint == Cert(user, "sign").Thumbprint);
                Get<TextBox>(login, "TxtPIN").Text = "1111";
                Get<Button>(login, "BtnOk").PerformClick();
                Assert.Equal(DialogResult.OK, login.DialogResult);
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
            // Message boxes (the licence server's refusal) are closed by a timer.
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) => { foreach (var f in Application.OpenForms.OfType<FrmMessageBoxShow>().ToList()) f.Close(); };
            closer.Start();
            try { SendReceiveAndFile(); }
            finally { closer.Stop(); }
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

            Client.CloseSession();
            GlobalVariable.IdAcc = null;
            Configurator.ConfigurationLocalAccDS = null;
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
