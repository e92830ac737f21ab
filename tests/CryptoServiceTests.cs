/*
 * Builds one software PKI per test run and checks cCryptoService against its tokens: listing, PIN
 * check, file signing, OCSP status and encryption. Pki runs mkpki.sh once, lazily, and sets
 * DSLIB_TOKEN_DIR. Device, Cert, Ca and Trusted all depend on it and are shared with other test
 * classes, so whichever class touches Pki first builds it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using RenraDex;
using ValroLor;
using Xunit;

namespace DocExchange.Tests
{
    /// <summary>cCryptoService over the DsLib stand-in and a software token made by stubs/softtoken/mkpki.sh.</summary>
    public class CryptoServiceTests
    {
        /// <summary>
        /// mkpki.sh gets this PIN as its second argument, and Device uses it unless another one is
        /// given.
        /// </summary>
        const string Pin = "1111";
        /// <summary>
        /// Lazy runs MakePki at most once, even across threads; if it throws, Lazy keeps the
        /// exception and every later read throws it again.
        /// </summary>
        internal static readonly Lazy<string> Pki = new Lazy<string>(() => MakePki());
        readonly cCryptoService crypt = new cCryptoService();

        /// <summary>
        /// CallerFilePath fills src with this source file's path at compile time, so the script is
        /// found from the source tree under stubs/softtoken.
        /// </summary>
        static string MakePki([CallerFilePath] string src = "")
        {
            string dir = TestFiles.NewDir();
            var p = Process.Start(new ProcessStartInfo("sh", $"\"{Path.Combine(Path.GetDirectoryName(src), "..", "stubs", "softtoken", "mkpki.sh")}\" \"{dir}\" {Pin}") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            // The variable is set for this process only after the script has succeeded, and the
            // provider reads the token directory from it.
            Environment.SetEnvironmentVariable("DSLIB_TOKEN_DIR", dir);
            return dir;
        }

        /// <summary>The user's token picked by name from the crypto provider's list, its PIN set.</summary>
        internal static cDevice Device(ICrypt crypt, string user, string pin = Pin)
        {
            Assert.NotNull(Pki.Value);
            var all = crypt.GetDeviceList(out string err);
            Assert.True(all.Count > 0, err);
            // Trailing spaces in device names are ignored; Single fails unless exactly one token
            // carries that user's name.
            cDevice d = all.Single(x => x.DeviceName.TrimEnd() == user);
            // Any PIN can be set here, including a wrong one; the CheckPIN test relies on that
            // with 0000.
            d.PIN = pin;
            return d;
        }

        internal static X509Certificate2 Cert(string user, string use) { return new X509Certificate2(MailServerFixture.Cert(user, use)); }

        /// <summary>The certification authority's stand-in (stubs/MailServer/CertAuthority.cs) over the test PKI, on a free port.</summary>
        internal static readonly Lazy<string> Ca = new Lazy<string>(() =>
        {
            int port = MailServerFixture.FreePort();
            // One CertAuthority is started on a free port over the PKI's ca directory, and the
            // base URL is returned with its slash so that ocsp/ can be appended.
            new MailServer.CertAuthority(Path.Combine(Pki.Value, "ca"), port);
            return "http://127.0.0.1:" + port + "/";
        });

        internal static string Trusted { get { return Path.Combine(Pki.Value, "Certificates", "trusted"); } }

        [Fact]
        public void TokensAndTheirCertificatesAreListed()
        {
            cDevice d = Device(crypt, "user2");
            Assert.Equal("Talvivio337prog", d.DeviceType);
            X509Certificate2Collection certs = crypt.GetCertificateList(d.UsbSlot, d.enTokenType, out string err);
            Assert.Equal(new[] { Cert("user2", "enc").Thumbprint, Cert("user2", "sign").Thumbprint }, certs.Cast<X509Certificate2>().Select(c => c.Thumbprint));
        }

        [Fact]
        public void CheckPinAcceptsOnlyTheTokensPin()
        {
            Assert.True(crypt.CheckPIN(Device(crypt, "user1"), out string err), err);
            Assert.False(crypt.CheckPIN(Device(crypt, "user1", "0000"), out err));
            Assert.NotEmpty(err);
        }

        [Fact]
        public void SignedFileVerifiesAndFailsOnceChanged()
        {
            string file = Path.Combine(TestFiles.NewDir(), "a.txt");
            // 5000 bytes counting from 0 to 255 and wrapping, since the byte cast keeps only the
            // low eight bits.
            File.WriteAllBytes(file, Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());
            byte[] cms = crypt.SignFileData(file, Device(crypt, "user1"), Cert("user1", "sign"), 1000, out string err, out string status);
            Assert.True(cms != null, err);
            Assert.True(crypt.FileSignVerify(cms, file, 333, out var signers, out err), err);
            // One extra byte is enough for the same signature to fail.
            File.AppendAllText(file, "x");
            Assert.False(crypt.FileSignVerify(cms, file, 333, out signers, out err));
        }

        /// <summary>user1's certificate is good; user3's signing one, in the test CA's revoked list, is refused and signs nothing.</summary>
        [Fact]
        public void OcspCheckPassesAGoodCertificateAndRefusesARevokedOne()
        {
            crypt.setOCSPServer(new Uri(Ca.Value + "ocsp/"));
            crypt.setTRUSTED_CERTS_DIR(Trusted);
            Assert.True(crypt.VerifyOcspCertStatus(Cert("user1", "sign"), out byte[] ocsp, out string status), status);
            Assert.Contains("OK", status);
            Assert.False(crypt.VerifyOcspCertStatus(Cert("user3", "sign"), out ocsp, out status));
            // In OCSP, certificate status 1 means revoked (0 is good, 2 is unknown), and the
            // status text reports that value.
            Assert.Contains("статус=1", status);
            Assert.Null(crypt.SignData(new byte[] { 1 }, true, Device(crypt, "user3"), Cert("user3", "sign"), out string err, out status));
        }

        [Fact]
        public void EncryptedDataOpensOnlyForItsRecipient()
        {
            byte[] data = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();
            byte[] env = crypt.Encrypt(data, true, new X509Certificate2Collection(Cert("user1", "enc")), out byte[] enc, out string err);
            Assert.True(env != null, err);
            Assert.Equal(data, crypt.Decrypt(env, null, Device(crypt, "user1"), Cert("user1", "enc"), out err));
            // The envelope was made for user1 alone, so user2's key cannot open it: Decrypt
            // returns null and sets err.
            Assert.Null(crypt.Decrypt(env, null, Device(crypt, "user2"), Cert("user2", "enc"), out err));
            Assert.NotEmpty(err);
        }
    }
}
