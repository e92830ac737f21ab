using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using ClientCore;
using DataClasses;
using DataClasses.DataContracts;
using DBUpdater;
using RenraDex;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>
    /// The exchange-server stand-in (stubs/MailServer) in its own AppDomain, so that its CSqlQuery (static
    /// GlobalVariable.StrConnect) works on its own database; user1 (a person) and user2 (a legal entity) are registered.
    /// </summary>
    public class MailServerFixture : IDisposable
    {
        public readonly string Address, ClientConn = NewDb("Client");
        readonly AppDomain server = AppDomain.CreateDomain("MailServer", null, AppDomain.CurrentDomain.SetupInformation);
        static ServiceHost host;

        public MailServerFixture()
        {
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false; // as MailClient's start (Program.Main)
            Assert.NotNull(CryptoServiceTests.Pki.Value);
            Assert.True(Updater.Instance.UpdateDB(Db.UpdateXml, ClientConn));
            int port = FreePort();
            server.SetData("conn", NewDb("Server"));
            server.SetData("port", port);
            server.SetData("pki", CryptoServiceTests.Pki.Value);
            server.DoCallBack(Serve);
            Address = "http://127.0.0.1:" + port + "/";
        }

        /// <summary>The client side at this server: its database, the server's address, the CA stand-in's crypto, no one signed in.</summary>
        public void Use()
        {
            Db.Use(ClientConn);
            Assert.True(Configurator.SetValueConfigurationLocalAllAcc("ServerAddress", Address));
            GlobalVariable.ICryptCSP = MailServerTests.CaCrypt();
            Client.CloseSession();
            GlobalVariable.IdAcc = null;
            Configurator.ConfigurationLocalAccDS = null;
        }

        /// <summary>A port on 127.0.0.1 where nothing listens.</summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Drops the test database's namesake with the suffix; its connection string in SqlClient's form.</summary>
        static string NewDb(string suffix)
        {
            var b = new DbConnectionStringBuilder { ConnectionString = Db.ConnStr };
            string name = b["Initial Catalog"] + suffix;
            Db.Drop(name);
            b["Initial Catalog"] = name;
            return b.ConnectionString;
        }

        /// <summary>A certificate file of the test PKI (made once, in the tests' own domain).</summary>
        public static string Cert(string user, string use)
        {
            string pki = AppDomain.CurrentDomain.GetData("pki") as string ?? CryptoServiceTests.Pki.Value;
            return Path.Combine(pki, user == "ca" ? "Certificates" : "AvSW1CryptokiD", user == "ca" ? "trusted" : user, use + ".cer");
        }

        static void Serve()
        {
            Db.Use((string)AppDomain.CurrentDomain.GetData("conn"));
            MailServer.Program.Prepare(TestFiles.NewDir());
            string ca = Cert("ca", "ca");
            MailServer.Program.Register(Cert("user1", "sign"), Cert("user1", "enc"), ca, "ivan", "Петренко Іван Іванович", null);
            MailServer.Program.Register(Cert("user2", "sign"), Cert("user2", "enc"), ca, "buh", "ТОВ Тест", "12345678");
            host = MailServer.Program.Start((int)AppDomain.CurrentDomain.GetData("port"));
        }

        static void Stop() { host.Close(); }

        /// <summary>Closes the host; the domain is not unloaded (Mono may crash on a later one after an unload).</summary>
        public void Dispose() { server.DoCallBack(Stop); }
    }

    /// <summary>The client's own Client, address-book sync and send/receive against the exchange-server stand-in.</summary>
    [Collection("Database")]
    public class MailServerTests : IClassFixture<MailServerFixture>
    {
        private string err;

        public MailServerTests(MailServerFixture server)
        {
            server.Use();
        }

        static SessionInfoData Login(string user, string use = "sign")
        {
            string err;
            SessionInfoData s = Client.StartSession(GlobalVariable.ICryptCSP, CryptoServiceTests.Device(GlobalVariable.ICryptCSP, user), CryptoServiceTests.Cert(user, use), out err);
            Assert.True(s != null, err);
            return s;
        }

        /// <summary>Signs in as the user the way the login form leaves it: session, token, certificates, local account.</summary>
        internal static uint SignIn(string user)
        {
            string err;
            Assert.Equal(CertificateStatus.Fit, Login(user).VerificationResult);
            Assert.True(GlobalFunctionClient.UpdateAddressBook(out err), err);
            GlobalVariable.DeviceSelect = CryptoServiceTests.Device(GlobalVariable.ICryptCSP, user);
            GlobalVariable.X509Certificate2Select = CryptoServiceTests.Cert(user, "sign");
            GlobalVariable.X509Certificate2EncryptSelect = CryptoServiceTests.Cert(user, "enc");
            GlobalVariable.IdAcc = Convert.ToUInt32(CSqlQuery.IsAccountCertifacet(GlobalVariable.X509Certificate2Select.RawData, out err).Rows[0]["IdAcc"]);
            return GlobalVariable.IdAcc.Value;
        }

        /// <summary>
        /// Signed in as sender, saves a signed message with a 700 KB attachment to the recipient (its account id in
        /// the client database), asking for a read receipt when readOrder is 1, and sends it through TalvivioOperationED; returns the attachment row.
        /// </summary>
        internal static DSMessage.MesAttachmentsRow Send(string sender, uint recipient, string recipientUser, string guid, string topic, short readOrder = 0)
        {
            string err = null, senderAlias = sender == "user1" ? "ivan" : "buh", alias = recipientUser == "user1" ? "ivan" : "buh";
            SignIn(sender);
            typeof(GlobalVariable).GetField("_PathClientRepository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, TestFiles.NewDir() + "/");
            string file = Path.Combine(TestFiles.NewDir(), "a.txt");
            File.WriteAllBytes(file, Enumerable.Range(0, 700000).Select(i => (byte)(i * 7)).ToArray());
            var msg = new DSMessage();
            msg.MesCMS.AddMesCMSRow(guid, topic, "Текст", 7, DateTime.Now, GlobalVariableClient.DBVersionStr, GlobalVariable.X509Certificate2Select.RawData, senderAlias);
            DSMessage.MesAttachmentsRow at = msg.MesAttachments.NewMesAttachmentsRow();
            at.AtGuid = Guid.NewGuid().ToString();
            at.Path = file;
            at.NameFile = "a.txt";
            msg.MesAttachments.AddMesAttachmentsRow(at);
            var glob = new DSGlobal();
            Assert.True(GlobalFunction.AddLsitSignLetters(ref err, glob, GlobalVariable.X509Certificate2Select, 1, senderAlias, sender, "1111", GlobalVariable.DeviceSelect), err);
            Assert.True(GlobalFunction.AddMesRecievers(glob, recipient, DateTime.Now, (uint)MessageStatus.NotSended, File.ReadAllBytes(MailServerFixture.Cert(recipientUser, "sign")),
                File.ReadAllBytes(MailServerFixture.Cert(recipientUser, "enc")), ref err), err);
            var oed = new TalvivioOperationED();
            uint? id = null;
            byte[] cms;
            string status, del1 = "", del2 = "", del3 = "";
            DateTime? sent;
            Assert.True(oed.SaveMessageDataBase(1, GlobalVariable.X509Certificate2EncryptSelect, ref id, 4, msg, glob, DateTime.Now, 7, "Текст", topic, 0, readOrder, alias, out err, out cms, out status,
                ref del1, ref del2, ref del3, 1), err);
            Assert.True(oed.SendMessageUp("3", null, out err, null, ref cms, glob, msg, ref id, null, DateTime.Now, 7, "Лист", "Текст", topic, 0, readOrder, alias, ref del1, ref del2, ref del3,
                "", null, GlobalVariableClient.DBVersionStr, out sent), err);

            return at;
        }

        /// <summary>The provider the login makes (Select_CSP), with the settings' OCSP and time-stamp addresses at the CA's stand-in, the test CA trusted.</summary>
        internal static ICrypt CaCrypt()
        {
            string err;
            Assert.True(Configurator.SetValueConfigurationLocalAllAcc("AddressCertifStatus", CryptoServiceTests.Ca.Value + "ocsp/"));
            Assert.True(Configurator.SetValueConfigurationLocalAllAcc("AddressTimestamp", CryptoServiceTests.Ca.Value + "tsp/"));
            ICrypt crypt = GlobalFunction.Select_CSP(EnumerationCSP.TalvivioCSP, out err);
            crypt.setTRUSTED_CERTS_DIR(CryptoServiceTests.Trusted);
            return crypt;
        }

        [Fact]
        public void SessionOpensForARegisteredCertificateOnly()
        {
            Assert.Equal(CertificateStatus.Fit, Login("user1").VerificationResult);
            Assert.True(Client.IsSessionOpened(out err), err);
            // Signed with the token's encryption certificate, which no account has as its signing one.
            Assert.Equal(CertificateStatus.Error, Login("user1", "enc").VerificationResult);
        }

        [Fact]
        public void AddressBookIsPulledIntoTheClientDatabaseOnce()
        {
            Assert.Equal(CertificateStatus.Fit, Login("user1").VerificationResult);
            for (int i = 0; i < 2; i++)
                Assert.True(GlobalFunctionClient.UpdateAddressBook(out err), err);
            DataRow acc = CSqlQuery.AccountCertifacet_Select(File.ReadAllBytes(MailServerFixture.Cert("user2", "sign")), out err).Rows.Cast<DataRow>().Single();
            Assert.Equal("buh@mailserver", acc["AliasFull"]);
            Assert.Equal("ТОВ Тест", acc["FullName"]);
            Assert.Equal("Петренко", CSqlQuery.AccountCertifacet_Select(File.ReadAllBytes(MailServerFixture.Cert("user1", "enc")), out err).Rows[0]["FamilyName"]);
        }

        [Fact]
        public void MessageWithAttachmentSentByOneAccountIsReceivedOnceByAnother()
        {
            uint user2 = SignIn("user2"), user1 = SignIn("user1");
            string guid = Guid.NewGuid().ToString();
            DSMessage.MesAttachmentsRow at = Send("user1", user2, "user2", guid, "Тема");
            var oed = new TalvivioOperationED();
            Assert.Equal(user2, SignIn("user2"));
            int count;
            object total;
            Assert.True(oed.ReceivingServerED(out err, null, null, out count, out total), err);
            Assert.Equal(1, count);
            DataRow got = CSqlQuery.FindMessageMesGuid(guid, user2, out err).Rows.Cast<DataRow>().Single();
            Assert.Equal(user1, Convert.ToUInt32(got["IdAccSender"]));
            List<cSignerInfo> signers, atSigners;
            Assert.True(oed.SignVerifyData(Convert.ToUInt32(got["IdMesHead"]), out signers, out err), err);
            Assert.True(oed.SignVerifyDataAtt(Convert.ToUInt32(got["IdMesHead"]), at.AtGuid, null, out atSigners, out err), err);
            foreach (var signer in signers.Concat(atSigners))
            {
                Assert.Equal(File.ReadAllBytes(MailServerFixture.Cert("user1", "sign")), signer.X509Cert.RawData);
                Assert.NotNull(signer.TimeStamp);
            }
            Assert.True(oed.ReceivingServerED(out err, null, null, out count, out total), err);
            Assert.Equal(0, count);
        }

        /// <summary>
        /// A sent message's signature carries a time stamp and its signer's OCSP answer; so does the signed package
        /// the view form exports it as, in a session whose provider (as the login makes it) has signed nothing yet.
        /// </summary>
        [Fact]
        public void SentMessagesSignatureAndItsExportedPackageCarryATimeStampAndTheSignersOcspStatus()
        {
            uint user1 = SignIn("user1");
            string guid = Guid.NewGuid().ToString(), package = Path.Combine(TestFiles.NewDir(), guid);
            Send("user2", user1, "user1", guid, "Тема");
            uint sent = Convert.ToUInt32(CSqlQuery.FindMessageMesGuid(guid, GlobalVariable.IdAcc.Value, out err).Rows.Cast<DataRow>().Single()["IdMesHead"]);
            List<cSignerInfo> signers;
            Assert.True(new TalvivioOperationED().SignVerifyData(sent, out signers, out err), err);
            Assert.True(signers.Single().IsValidTimeStamp == true, signers.Single().strTimeStampResponse);
            Assert.True(signers.Single().IsValidOCSPResponse == true, signers.Single().strOCSPResponse);

            GlobalVariable.ICryptCSP = CaCrypt();
            Assert.True(new TalvivioOperationED().SaveTalvivioED(GlobalVariable.PathClientRepository, package, sent, guid, out err), err);
            byte[] data = null;
            Assert.True(GlobalVariable.ICryptCSP.SignVerify(File.ReadAllBytes(package), ref data, out signers, out err), err);
            Assert.True(signers.Single().IsValidTimeStamp == true, signers.Single().strTimeStampResponse);
        }
    }
}
