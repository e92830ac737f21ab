// Stands in for the certification authority's OCSP responder (RFC 6960) and time-stamp server (RFC 3161): POSTs to
// http://127.0.0.1:<CaPort>/ocsp/ and /tsp/, answered by BouncyCastle's generators and signed with the OCSP-responder and
// time-stamp certificates of the test CA's folder (ca/ of stubs/softtoken/mkpki.sh). A certificate of the CA is revoked when
// its serial is in the CA's list ca/revoked (a line "SERIAL-IN-HEX YYYYMMDDHHMMSSZ" each, the revocation time in UTC), else good.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Threading;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace MailServer
{
    public class CertAuthority : IDisposable
    {
        const string TsaPolicy = "2.5.29.32.0";
        readonly string dir;
        readonly X509Certificate ca, ocsp, tsa;
        readonly AsymmetricKeyParameter ocspKey, tsaKey;
        readonly HttpListener listener = new HttpListener();

        public CertAuthority(string dir, int port)
        {
            this.dir = dir;
            ca = Cert("ca");
            ocsp = Cert("ocsp");
            tsa = Cert("tsa");
            ocspKey = Key("ocsp");
            tsaKey = Key("tsa");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        X509Certificate Cert(string name) { return new X509CertificateParser().ReadCertificate(File.ReadAllBytes(Path.Combine(dir, name + ".crt"))); }

        AsymmetricKeyParameter Key(string name)
        {
            using (TextReader r = File.OpenText(Path.Combine(dir, name + ".key")))
                return (AsymmetricKeyParameter)new PemReader(r).ReadObject();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    var body = new MemoryStream();
                    c.Request.InputStream.CopyTo(body);
                    string path = c.Request.Url.AbsolutePath.Trim('/');
                    byte[] answer = path == "ocsp" ? Ocsp(body.ToArray()) : path == "tsp" ? Tsp(body.ToArray()) : null;
                    c.Response.KeepAlive = false;
                    c.Response.StatusCode = answer == null ? 404 : 200;
                    c.Response.ContentType = path == "ocsp" ? "application/ocsp-response" : "application/timestamp-reply";
                    if (answer != null) c.Response.OutputStream.Write(answer, 0, answer.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    c.Response.StatusCode = 400;
                }
                c.Response.Close();
            }
        }

        /// <summary>A status for each certificate asked about: unknown when another CA issued it, else revoked or good by the CA's list.</summary>
        byte[] Ocsp(byte[] request)
        {
            var gen = new BasicOcspRespGenerator(new RespID(ocsp.SubjectDN));
            foreach (Req r in new OcspReq(request).GetRequestList())
            {
                CertificateID id = r.GetCertID();
                DateTime? revoked = RevokedAt(id.SerialNumber);
                gen.AddResponse(id, !id.MatchesIssuer(ca) ? new UnknownStatus() : revoked.HasValue ? new RevokedStatus(revoked.Value) : CertificateStatus.Good);
            }
            BasicOcspResp basic = gen.Generate(new Asn1SignatureFactory("SHA256WITHRSA", ocspKey), new[] { ocsp }, DateTime.UtcNow);
            return new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
        }

        DateTime? RevokedAt(BigInteger serial)
        {
            string list = Path.Combine(dir, "revoked");
            foreach (string line in File.Exists(list) ? File.ReadAllLines(list) : new string[0])
            {
                string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 2 && new BigInteger(f[0], 16).Equals(serial))
                    return DateTime.ParseExact(f[1], "yyyyMMddHHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            }
            return null;
        }

        byte[] Tsp(byte[] request)
        {
            var gen = new TimeStampTokenGenerator(tsaKey, tsa, TspAlgorithms.Sha256, TsaPolicy);
            gen.SetCertificates(CollectionUtilities.CreateStore(new[] { tsa }));
            return new TimeStampResponseGenerator(gen, TspAlgorithms.Allowed).Generate(new TimeStampRequest(request), BigInteger.ValueOf(DateTime.UtcNow.Ticks), DateTime.UtcNow).GetEncoded();
        }

        public void Dispose() { listener.Close(); }
    }
}
