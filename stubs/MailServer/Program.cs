// Stands in for the exchange server. `mono MailServer.exe` serves IMailService on http://127.0.0.1:<Port>/ (App.config);
// `mono MailServer.exe register <sign.cer> <enc.cer> <ca.cer> <alias> <name> [<EDRPOU>]` registers an account.
// With it runs the certification authority's stand-in (CertAuthority.cs) on http://127.0.0.1:<CaPort>/ over CaDir (else $DSLIB_TOKEN_DIR/ca).
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Threading;
using DataClasses;
using static MailServer.MailService;

namespace MailServer
{
    public static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                Prepare(ConfigurationManager.AppSettings["StorageDir"]);
                if (args.Length > 0 && args[0] == "register")
                {
                    if (args.Length < 6) throw new ArgumentException("register <sign.cer> <enc.cer> <ca.cer> <alias> <name> [<EDRPOU>]");
                    Console.WriteLine("IdAcc " + Register(args[1], args[2], args[3], args[4], args[5], args.Length > 6 ? args[6] : null));
                    return 0;
                }
                string caDir = ConfigurationManager.AppSettings["CaDir"], caPort = ConfigurationManager.AppSettings["CaPort"];
                using (ServiceHost host = Start(int.Parse(ConfigurationManager.AppSettings["Port"])))
                using (new CertAuthority(string.IsNullOrEmpty(caDir) ? Path.Combine(Environment.GetEnvironmentVariable("DSLIB_TOKEN_DIR") ?? "", "ca") : caDir, int.Parse(caPort)))
                {
                    Console.WriteLine("IMailService on " + host.BaseAddresses[0]);
                    Console.WriteLine("OCSP and time stamps on http://127.0.0.1:" + caPort + "/ocsp/ and /tsp/");
                    Thread.Sleep(Timeout.Infinite);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
            }
            return 1;
        }

        /// <summary>Brings the server's database to the schema (DBUpdater), sets up the crypto service and the attachment folder.</summary>
        public static void Prepare(string storageDir)
        {
            string err, dir = AppDomain.CurrentDomain.BaseDirectory;
            if (!DBUpdater.Updater.Instance.UpdateDB(Path.Combine(dir, "Scripts", "DBUpdate.xml"), GlobalVariable.StrConnect))
                throw new Exception("Не вдалося оновити базу даних сервера");
            GlobalVariable.ICryptCSP = Need(GlobalFunction.Select_CSP(EnumerationCSP.TalvivioCSP, out err, 1), err);
            MailService.StorageDir = Directory.CreateDirectory(string.IsNullOrEmpty(storageDir) ? Path.Combine(dir, "Storage") : storageDir).FullName;
        }

        public static ServiceHost Start(int port)
        {
            var bind = new BasicHttpBinding { MaxReceivedMessageSize = 64 << 20 };
            bind.ReaderQuotas.MaxArrayLength = bind.ReaderQuotas.MaxStringContentLength = 64 << 20;
            var host = new ServiceHost(typeof(MailService), new Uri("http://127.0.0.1:" + port + "/"));
            host.AddServiceEndpoint(typeof(IMailService), bind, "");
            host.Open();
            return host;
        }

        /// <summary>
        /// An account of the certificates (signing, encryption) under the CA of ca.cer, in the server's space,
        /// for a legal entity (name, EDRPOU) or else a person (name: family name, name, patronymic).
        /// </summary>
        public static uint Register(string signFile, string encFile, string caFile, string alias, string name, string edrpou)
        {
            string err;
            X509Certificate2 sign = new X509Certificate2(signFile), enc = new X509Certificate2(encFile), ca = new X509Certificate2(caFile);
            if (Need(CSqlQuery.IsAccountCertifacet(sign.RawData, out err), err).Rows.Count > 0)
                throw new Exception("Сертифікат вже зареєстровано");
            DataRow caRow = Need(CSqlQuery.CA_Select(DBNull.Value, out err), err).Rows.Cast<DataRow>().FirstOrDefault(r => ca.RawData.SequenceEqual(r["RootCert"] as byte[] ?? new byte[0]));
            uint idCA = caRow != null ? Convert.ToUInt32(caRow["IdCA"]) : Need(CSqlQuery.CA_Insert(ca.GetNameInfo(X509NameType.SimpleName, false), out err), err).Value;
            if (caRow == null && !CSqlQuery.DBUploadRootCertificate(idCA, ca.RawData, out err)) throw new Exception(err);
            DataRow sp = Need(CSqlQuery.Space_Select(DBNull.Value, out err), err).Rows.Cast<DataRow>().FirstOrDefault();
            uint idSp = sp != null ? Convert.ToUInt32(sp["IdSp"]) : Need(CSqlQuery.Space_Insert("MailServer", "127.0.0.1", ConfigurationManager.AppSettings["Port"], Guid.NewGuid().ToString(),
                Need(CSqlQuery.Space_ReturnNewVer(out err), err).Value, "@mailserver", out err), err).Value;
            object idAg = DBNull.Value, idPer = DBNull.Value;
            string[] fio = name.Split(new[] { ' ' }, 3).Concat(new[] { "", "" }).ToArray();
            if (edrpou != null)
                idAg = Need(CSqlQuery.Agent_Insert(edrpou, name, name, Guid.NewGuid().ToString(), Need(CSqlQuery.Agent_ReturnNewVer(out err), err).Value, out err), err);
            else
                idPer = Need(CSqlQuery.Persons_Insert(fio[0], fio[1], fio[2], Guid.NewGuid().ToString(), Need(CSqlQuery.Persons_ReturnNewVer(out err), err).Value, out err), err);
            uint ver = Need(CSqlQuery.Account_ReturnNewVer(out err), err).Value;
            uint idAcc = Need(CSqlQuery.Account_Insert(idSp, idAg, idPer, sign.RawData, enc.RawData, idCA, ver, Guid.NewGuid().ToString(), alias, 1f, out err), err).Value;
            uint? hc, hcEn;
            if (!CSqlQuery.AddHistoryCertif(idAcc, idSp, idAg, idPer, sign.RawData, enc.RawData, idCA, ver, out err, out hc, out hcEn)) throw new Exception(err);
            return idAcc;
        }
    }
}
