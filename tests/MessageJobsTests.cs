using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClientCore;
using DataClasses;
using MailClient;
using ValroLor;
using Xunit;
using static DocExchange.Tests.MailClientTests;
using Timer = System.Windows.Forms.Timer;

namespace DocExchange.Tests
{
    /// <summary>
    /// The jobs on a message user1 has received from user2: the view form's attachment save, local number, reply,
    /// forward and redirect, and the file exchange with other software (Cooperation). All begin behind the licence.
    /// </summary>
    [Collection("Database")]
    public class MessageJobsTests : IClassFixture<MailServerFixture>
    {
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        readonly List<string> boxes = new List<string>();
        static readonly byte[] Sent = Enumerable.Range(0, 700000).Select(i => (byte)(i * 7)).ToArray();
        uint user2;
        string err;

        public MessageJobsTests(MailServerFixture server)
        {
            server.Use();
        }

        internal static object Call(object o, string name, params object[] args) { return (o as Type ?? o.GetType()).GetMethod(name, Any).Invoke(o is Type ? null : o, args); }

        /// <summary>
        /// Message boxes are recorded and closed; the address book, opened to pick recipients, returns user2 (its
        /// own listing is the address-book issue's).
        /// </summary>
        void Run(Action test)
        {
            var closer = new Timer { Interval = 200 };
            closer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    if (f is FrmAccount)
                    {
                        ((FrmAccount)f).VarSelectAcc.Add(CSqlQuery.Account_Select(user2, out err).DefaultView[0]);
                        f.DialogResult = DialogResult.OK;
                        continue;
                    }
                    boxes.Add(f is FrmMessageBoxShow ? Get<RichTextBox>(f, "RtbMessageErr").Text : (string)(f.GetType().GetField("msgbox_text", Any)?.GetValue(f) ?? f.Text));
                    f.Close();
                }
            };
            closer.Start();
            try { test(); }
            finally { closer.Stop(); }
        }

        /// <summary>The view form of a received message, opened as the main window opens it from the Inbox.</summary>
        static FrmCreateViewMessage View(uint id)
        {
            var view = new FrmCreateViewMessage(id, new TreeNode("Вхідні") { Name = "1" }, "Вхідні", null);
            view.Show();
            Application.DoEvents();
            Assert.False(view.IsDisposed);
            return view;
        }

        /// <summary>
        /// A message received while the file exchange with other software is on (Cooperation joined as the main
        /// window joins it) is written to the IN folder: messageInfoCMS.xml, the decrypted attachment, the semaphore.
        /// From its view form the attachment is saved byte for byte; the local number ("Вхідний №") is set, shown
        /// again on reopening and cleared by a blank one; reply (to the sender), forward and redirect (to user2, as
        /// the address book returns it) are each sent from their own form, then forwarded once more from the list, and
        /// user2 receives all four.
        /// </summary>
        [Fact]
        public void ReceivedMessageIsWrittenToInSavedNumberedRepliedForwardedAndRedirected()
        {
            var handler = (Action)Delegate.CreateDelegate(typeof(Action), typeof(Cooperation).GetMethod("Client_onMessageRecieved", Any));
            Run(() =>
            {
                string guid = Guid.NewGuid().ToString(), inDir = TestFiles.NewDir(), topic = "Договір " + guid, dir = TestFiles.NewDir();
                uint user1 = MailServerTests.SignIn("user1"), id;
                user2 = Convert.ToUInt32(CSqlQuery.IsAccountCertifacet(CryptoServiceTests.Cert("user2", "sign").RawData, out err).Rows[0]["IdAcc"]);
                MailServerTests.Send("user2", user1, "user1", guid, topic);
                Login("user1");
                Cooperate(false);
                Cooperation.Initialize();
                Cooperate(true, inDir, TestFiles.NewDir());
                int count;
                object total;
                try { Assert.True(new TalvivioOperationED().ReceivingServerED(out err, null, null, out count, out total), err); }
                finally { Cooperate(false); Client.onMessageRecieved -= handler; }
                id = Convert.ToUInt32(CSqlQuery.FindMessageMesGuid(guid, user1, out err).Rows.Cast<DataRow>().Single()["IdMesHead"]);
                boxes.Clear();
                var ds = new DSMessage();
                ds.ReadXml(Path.Combine(inDir, guid, "messageInfoCMS.xml"));
                Assert.Equal(topic, ds.MessageIN.Single().Topic);
                Assert.Equal(Sent, File.ReadAllBytes(Path.Combine(inDir, guid, ds.AttachedFileIN.Single().AttachGuid, "a.txt")));
                Assert.Equal("complete", File.ReadAllText(Path.Combine(inDir, guid, "semafore.txt")));

                foreach (string number in new[] { " ВХ-17 ", " " })
                    using (FrmCreateViewMessage view = View(id))
                    {
                        ListViewItem item = Get<ListView>(view, "lvAttach").Items.Cast<ListViewItem>().Single();
                        Assert.True(FrmCreateViewMessage.SaveAsFileDir(Get<IOperationED>(view, "CvmOED"), dir + "\\" + item.Text, id, item, guid, out err), err);
                        Assert.Equal(Sent, File.ReadAllBytes(Path.Combine(dir, "a.txt")));
                        Assert.Equal(number == " " ? "ВХ-17" : "", Get<TextBox>(view, "TxtInputNumED").Text);
                        Get<TextBox>(view, "TxtInputNumED").Text = number;
                        Call(view, "BtnInputNumED_MouseClick", null, null);
                    }
                using (FrmCreateViewMessage view = View(id))
                    Assert.Equal("", Get<TextBox>(view, "TxtInputNumED").Text);
                Assert.Equal(new[] { "ЕД присвоєно № ВХ-17", "Номер ЕД видалений" }, boxes);
                boxes.Clear();
                object written = CSqlQuery.MessageHead_SaveED(id, out err).Rows[0]["DateClient"];

                foreach (string button in new[] { "TsbReply_Click", "TsbForward_Click", "TsbRedirect_Click" })
                {
                    FrmCreateViewMessage view = View(id);
                    Call(view, button, null, EventArgs.Empty);
                    Assert.True(view.IsDisposed);
                    FrmCreateViewMessage answer = Application.OpenForms.OfType<FrmCreateViewMessage>().Single();
                    if (button == "TsbReply_Click")
                        Assert.Contains("Ви писали " + written, Get<RichTextBox>(answer, "RtbPostLetters").Text);
                    if (button != "TsbReply_Click")
                        Call(answer, "TsbAddMesReciever_Click", null, EventArgs.Empty);
                    Assert.Single(Get<TreeView>(answer, "TvReciever").Nodes);
                    Call(answer, "TsbMainSend_Click", null, EventArgs.Empty);
                    for (DateTime end = DateTime.Now.AddMinutes(1); !answer.IsDisposed && boxes.Count == 0 && DateTime.Now < end; Thread.Sleep(20))
                        Application.DoEvents();
                    Assert.True(answer.IsDisposed, string.Join(Environment.NewLine, boxes));
                }
                // Forwarded from the list (the main window's ReplySelectED): the history the signature dialog wrote is
                // kept with the copy, though the received message has none of its own.
                var log = new DSLogHistED();
                GlobalFunction.InsertLogHistED(DateTime.Now, "Додано ЕЦП: user1", log, ref err);
                var glob = new DSGlobal();
                Assert.True(GlobalFunction.AddLsitSignLetters(ref err, glob, GlobalVariable.X509Certificate2Select, 1, "ivan", "user1", "1111", GlobalVariable.DeviceSelect), err);
                Assert.True(GlobalFunction.AddMesRecievers(glob, user2, DateTime.Now, (uint)MessageStatus.NotSended, File.ReadAllBytes(MailServerFixture.Cert("user2", "sign")),
                    File.ReadAllBytes(MailServerFixture.Cert("user2", "enc")), ref err), err);
                DataRow received = CSqlQuery.FindMessageMesGuid(guid, user1, out err).Rows[0];
                Assert.True(new TalvivioOperationED().ReplySelectED(new List<SelectED> { new SelectED(id, received["LogHistED"], received["TechInfo"]) }, glob, 1, 1, 0, 0, log, "buh", 0, out err), err);
                Assert.Contains(CSqlQuery.FindMessageMesGuid(null, user1, out err).Rows.Cast<DataRow>(),
                    r => r["LogHistED"] is byte[] && GlobalFunction.ByteArrayToObject((byte[])r["LogHistED"]).ToString().Contains("Додано ЕЦП: user1"));
                Assert.Equal(user2, MailServerTests.SignIn("user2"));
                Assert.True(new TalvivioOperationED().ReceivingServerED(out err, null, null, out count, out total), err);
                Assert.Equal(4, CSqlQuery.FindMessageMesGuid(null, user2, out err).Rows.Cast<DataRow>()
                    .Count(r => r["Topic"].ToString().EndsWith(" " + topic) && Convert.ToUInt32(r["IdAccSender"]) == user1));
            });
        }

        /// <summary>Turns the logged-in account's file exchange with other software on or off, over the IN and OUT folders.</summary>
        static void Cooperate(bool on, string inDir = "", string outDir = "")
        {
            foreach (var kv in new Dictionary<string, string> { { "Coop_Enabled", on.ToString() }, { "Coop_IN", inDir }, { "Coop_OUT", outDir } })
                Assert.True(Configurator.SetValueConfigurationLocalAcc(kv.Key, kv.Value, GlobalVariable.IdAcc));
        }

        /// <summary>
        /// A message folder in OUT is picked up and handed to the main window's send (onNewOutMessage), which refuses
        /// without the licence; the folder is then removed. A folder whose messageInfoCMS.xml is malformed is
        /// reported in a message box and left in place; a resend request hands a received message to its recipient again.
        /// </summary>
        [Fact]
        public void CooperationHandsAnOutFolderToTheSendAndReportsAMalformedOne()
        {
            Run(() =>
            {
                string outDir = TestFiles.NewDir(), folder = Path.Combine(outDir, "m1"), attGuid = Guid.NewGuid().ToString();
                MailServerTests.SignIn("user2");
                Cooperate(true, TestFiles.NewDir(), outDir);
                Directory.CreateDirectory(Path.Combine(folder, attGuid));
                File.WriteAllText(Path.Combine(folder, attGuid, "b.txt"), "Рахунок");
                var ds = new DSMessage();
                ds.MessageOUT.AddMessageOUTRow("g1", "Рахунок 5", "Текст", 7, attGuid);
                ds.RecieversOUT.AddRecieversOUTRow("g1", "ivan@mailserver", null);
                ds.WriteXml(Path.Combine(folder, "messageInfoCMS.xml"));
                File.WriteAllText(Path.Combine(folder, "semafore.txt"), "complete");
                CooperationOutMessageData got = null;
                object sent = null;
                SendCooperationMessageDelegate send = m => { got = m; return sent = Call(typeof(FrmMain), "CoopSend", m); };
                var resend = (SendCooperationMessageDelegate)Delegate.CreateDelegate(typeof(SendCooperationMessageDelegate), typeof(FrmMain).GetMethod("CoopResend", Any));
                Cooperation.onNewOutMessage += send;
                try
                {
                    Assert.True((bool)Call(typeof(Cooperation), "ProcessOutboxMessage"));
                    Assert.Equal(false, sent);
                    Assert.Equal("Рахунок 5", got.Topic);
                    Assert.Equal(CryptoServiceTests.Cert("user1", "sign").Thumbprint, got.RecieversCertificate.Single().Thumbprint);
                    Assert.Equal("b.txt", got.attachments.Single().FileName);
                    Assert.False(Directory.Exists(folder));

                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, "messageInfoCMS.xml"), "<DSMessage><MessageOUT>");
                    File.WriteAllText(Path.Combine(folder, "semafore.txt"), "complete");
                    Assert.False((bool)Call(typeof(Cooperation), "ProcessOutboxMessage"));
                    Assert.Contains("a:w:19 err:100", boxes.Single());
                    Assert.True(Directory.Exists(folder));

                    // A resend request (ResendMessageOUT) goes to the main window's resend (onResendOutMessage): user1's message,
                    // received by user2, waits for user2 again on the server.
                    string guid = Guid.NewGuid().ToString();
                    MailServerTests.Send("user1", MailServerTests.SignIn("user2"), "user2", guid, guid);
                    Assert.Equal(1, Receive("user2"));
                    MailClientTests.SignIn("user1");
                    Cooperate(true, TestFiles.NewDir(), outDir);
                    ds = new DSMessage();
                    ds.ResendMessageOUT.AddResendMessageOUTRow(guid);
                    ds.RecieversOUT.AddRecieversOUTRow(guid, "buh@mailserver", null);
                    ds.WriteXml(Path.Combine(folder, "messageInfoCMS.xml"));
                    File.WriteAllText(Path.Combine(folder, "semafore.txt"), "complete");
                    Cooperation.onResendOutMessage += resend;
                    Assert.True((bool)Call(typeof(Cooperation), "ProcessOutboxMessage"));
                    Assert.Equal(MessageStatus.Sended, Client.GetMessageStatus(new Guid(guid)).Single().StatusID);
                }
                finally { Cooperation.onNewOutMessage -= send; Cooperation.onResendOutMessage -= resend; Cooperate(false); }
            });
        }
    }
}
