// Stands in for the outside DsLib library: CMS signing and verifying (attached and detached), with
// signature time stamps and OCSP responses as unsigned attributes, handing on to BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DsLib.Algorithms;
using DsLib.Certificates;
using DsLib.PrivateKeys;
using DsLib.Transport;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using BcCert = Org.BouncyCastle.X509.X509Certificate;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;

namespace DsLib
{
    public class CmsAdvanced
    {
        internal const string TimeStampOid = "1.2.840.113549.1.9.16.2.14";
        readonly bool attached;
        readonly CmsSignedData given;   // the envelope read in, if any
        CmsSignedData result;           // the envelope built or checked
        readonly MemoryStream content = new MemoryStream();
        readonly List<KeyValuePair<BcCert, AsymmetricKeyParameter>> signers = new List<KeyValuePair<BcCert, AsymmetricKeyParameter>>();
        readonly List<BcCert> certs = new List<BcCert>();
        readonly List<BasicOcspResponse> ocsp = new List<BasicOcspResponse>();
        HttpTransport tsp;
        string tspUrl;

        public CmsAdvanced(bool attached, CryptolibAlgFactory f) { this.attached = attached; }
        public CmsAdvanced(byte[] cms, CryptolibAlgFactory f)
        {
            try { given = new CmsSignedData(cms); } catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
            attached = given.SignedContent != null;
        }

        /// <summary>The signing time is always attached (BouncyCastle adds it to the signed attributes).</summary>
        public void mustAttachSigningTime(bool b) { }
        public void setSignatureTimeStampServer(HttpTransport t, string url) { tsp = t; tspUrl = url; }
        public void addSigner(byte[] cert, PrivateKey key) { signers.Add(new KeyValuePair<BcCert, AsymmetricKeyParameter>(new Certificate(cert).Bc, key.Key)); result = null; }
        public void addCertificate(byte[] cert) { certs.Add(new Certificate(cert).Bc); result = null; }
        public void addOCSPResponse(byte[] der)
        {
            var resp = Org.BouncyCastle.Asn1.Ocsp.OcspResponse.GetInstance(Asn1Object.FromByteArray(der));
            ocsp.Add(BasicOcspResponse.GetInstance(Asn1Object.FromByteArray(resp.ResponseBytes.Response.GetOctets())));
            result = null;
        }
        public void update(byte[] data) { content.Write(data, 0, data.Length); result = null; }
        public bool isContentAttached() { return attached; }

        CmsSignedData Build()
        {
            if (result != null) return result;
            var gen = new CmsSignedDataGenerator();
            AttributeTable unsigned = null;
            if (ocsp.Count > 0)
                unsigned = new AttributeTable(new Asn1EncodableVector(new Attribute(PkcsObjectIdentifiers.IdAAEtsRevocationValues,
                    new DerSet(new RevocationValues(null, ocsp.ToArray(), null)))));
            foreach (var s in signers)
                gen.AddSigner(s.Value, s.Key, CmsSignedGenerator.DigestSha256, new AttributeTable(new Asn1EncodableVector()), unsigned);
            byte[] data = attached && given != null ? Content(given) : content.ToArray();
            CmsSignedData fresh = gen.Generate(new CmsProcessableByteArray(data), attached);
            var all = new List<BcCert>(certs);
            if (given != null)
            {
                // Further signers join the signers already in the envelope.
                fresh = CmsSignedData.ReplaceSigners(given, new SignerInformationStore(given.GetSignerInfos().GetSigners().Concat(fresh.GetSignerInfos().GetSigners()).ToList()));
                all.AddRange(given.GetCertificates().EnumerateMatches(null));
            }
            all = all.GroupBy(c => Convert.ToBase64String(c.GetEncoded())).Select(g => g.First()).ToList();
            return result = CmsSignedData.ReplaceCertificatesAndCrls(fresh, CollectionUtilities.CreateStore(all), null);
        }

        /// <summary>Asks the time-stamp server for a token over each signature that has none yet.</summary>
        public void ensureTimeStamped()
        {
            if (tsp == null) throw new DsException(DsException.InvalidOperation, "No time-stamp server");
            var cms = Build();
            var list = new List<SignerInformation>();
            foreach (SignerInformation si in cms.GetSignerInfos().GetSigners())
            {
                if (SignerInfo.Attr(si.UnsignedAttributes, TimeStampOid) != null) { list.Add(si); continue; }
                var gen = new TimeStampRequestGenerator();
                gen.SetCertReq(true);
                var req = gen.Generate(TspAlgorithms.Sha256, DigestUtilities.CalculateDigest("SHA256", si.GetSignature()), Org.BouncyCastle.Math.BigInteger.ValueOf(DateTime.UtcNow.Ticks));
                byte[] raw = tsp.post(tspUrl, req.GetEncoded(), "application/timestamp-query", null);
                if (raw == null || raw.Length == 0) throw new DsException(DsException.Transport, "Empty time-stamp response");
                var resp = new Org.BouncyCastle.Tsp.TimeStampResponse(raw);
                resp.Validate(req);
                if (resp.TimeStampToken == null) throw new DsException(DsException.TspStatus, "TSP status " + resp.Status);
                var attrs = (si.UnsignedAttributes ?? new AttributeTable(new Asn1EncodableVector()))
                    .Add(new DerObjectIdentifier(TimeStampOid), resp.TimeStampToken.ToCmsSignedData().ContentInfo);
                list.Add(SignerInformation.ReplaceUnsignedAttributes(si, attrs));
            }
            result = CmsSignedData.ReplaceSigners(cms, new SignerInformationStore(list));
        }

        public byte[] getEncoded() { return Build().GetEncoded(); }

        // Verifying
        public void verifyBegin(object x) { content.SetLength(0); result = null; }
        public void verifyUpdate(byte[] data) { update(data); }
        static byte[] Content(CmsSignedData s) { var ms = new MemoryStream(); s.SignedContent.Write(ms); return ms.ToArray(); }
        public byte[] getContent() { return Content(given); }
        CmsSignedData Checked()
        {
            if (given == null) return Build();
            return result ?? (result = attached ? given : new CmsSignedData(new CmsProcessableByteArray(content.ToArray()), given.GetEncoded()));
        }
        IList<SignerInformation> Signers() { return Checked().GetSignerInfos().GetSigners(); }
        public int getSignerCount() { return Signers().Count; }
        public bool verifyAll()
        {
            for (int i = 0; i < getSignerCount(); i++)
            {
                var si = verifySigner(i);
                if (si == null || si.verificationStatus != 0) return false;
            }
            return true;
        }
        internal static SignerInfo Verify(CmsSignedData cms, SignerInformation si)
        {
            Certificate cert = Certificate.Find(cms.GetCertificates(), si.SignerID);
            if (cert == null) return null;
            bool ok;
            try { ok = si.Verify(cert.Bc); } catch (Exception) { ok = false; }
            return new SignerInfo(si, cert, ok ? 0 : 5);
        }
        /// <summary>Null when the signer's certificate is not in the envelope.</summary>
        public SignerInfo verifySigner(int i) { return Verify(Checked(), Signers()[i]); }
        public SignerInfo getSigner(int i)
        {
            var si = Signers()[i];
            return new SignerInfo(si, Certificate.Find(Checked().GetCertificates(), si.SignerID), 0);
        }

        TimeStampToken Token(int i)
        {
            var a = SignerInfo.Attr(Signers()[i].UnsignedAttributes, TimeStampOid);
            if (a == null) throw new DsException(DsException.NotFound, "Time stamp not found");
            return new TimeStampToken(new CmsSignedData(ContentInfo.GetInstance(a.AttrValues[0])));
        }
        public DateTime getStampingTime(int i) { return Token(i).TimeStampInfo.GenTime; }

        /// <summary>The signer's OCSP response kept in its revocation values; null when there is none.</summary>
        public OcspResponse getOCSPResponse(int i)
        {
            var a = SignerInfo.Attr(Signers()[i].UnsignedAttributes, PkcsObjectIdentifiers.IdAAEtsRevocationValues.Id);
            BasicOcspResponse[] vals = a == null ? null : RevocationValues.GetInstance(a.AttrValues[0]).GetOcspVals();
            if (vals == null || vals.Length == 0) return null;
            return new OcspResponse(new Org.BouncyCastle.Asn1.Ocsp.OcspResponse(new OcspResponseStatus(OcspResponseStatus.Successful),
                new ResponseBytes(OcspObjectIdentifiers.PkixOcspBasic, new DerOctetString(vals[0].GetEncoded()))).GetEncoded());
        }

        /// <summary>Checks the time stamp and then the signer's certificate path at the stamping time.</summary>
        public bool validateSignerAtStampingTime(int i, bool b, object x, CertificateDirHttpCache c, CertificateValidationPolicy p, out int status)
        {
            DateTime t;
            status = -4;
            if (verifyTimeStamp(i, c, out t, out status) == null) return false;
            return new CertificatePathValidator(null, c).validate(getSigner(i).getCertificate(), null, t, p, out status);
        }

        /// <summary>Returns the time-stamp server's certificate when the token is valid and covers the signature.</summary>
        Certificate verifyTimeStamp(int i, CertificateDirHttpCache c, out DateTime t, out int status)
        {
            t = DateTime.MinValue;
            status = -4;
            try
            {
                var tok = Token(i);
                Certificate tsa = Certificate.Find(tok.GetCertificates(), tok.SignerID);
                if (tsa == null && c != null) tsa = c.All.Where(x => tok.SignerID.Match(x)).Select(x => new Certificate(x)).FirstOrDefault();
                if (tsa == null) { status = -8; return null; }
                tok.Validate(tsa.Bc);
                byte[] h = DigestUtilities.CalculateDigest(tok.TimeStampInfo.MessageImprintAlgOid, Signers()[i].GetSignature());
                if (!h.SequenceEqual(tok.TimeStampInfo.GetMessageImprintDigest())) return null;
                t = tok.TimeStampInfo.GenTime;
                status = 0;
                return tsa;
            }
            catch (Exception) { return null; }
        }
    }

    /// <summary>A plain signed CMS, used to open a time-stamp token.</summary>
    public class CmsSigned
    {
        readonly CmsSignedData cms;
        public CmsSigned(byte[] der)
        {
            try { cms = new CmsSignedData(der); } catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
        }
        public void verifyBegin(CryptolibAlgFactory f, object x) { }
        public bool verifyAll()
        {
            foreach (SignerInformation si in cms.GetSignerInfos().GetSigners())
            {
                var r = CmsAdvanced.Verify(cms, si);
                if (r == null || r.verificationStatus != 0) return false;
            }
            return true;
        }
        public SignerInfo getSigner(int i)
        {
            var si = cms.GetSignerInfos().GetSigners()[i];
            return new SignerInfo(si, Certificate.Find(cms.GetCertificates(), si.SignerID), 0);
        }
    }
}
