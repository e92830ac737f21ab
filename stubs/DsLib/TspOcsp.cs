// Stands in for the outside DsLib library: time-stamp (RFC 3161) and OCSP (RFC 6960) request and
// response encoding, handing on to BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DsLib.Algorithms;
using DsLib.Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace DsLib
{
    public class TimeStampRequest
    {
        readonly IDigest digest;
        readonly string oid;
        bool certReq;
        public TimeStampRequest(string hashOid, object x, CryptolibAlgFactory f) { digest = CryptolibAlgFactory.Digest(hashOid, out oid); }
        public void update(byte[] data) { digest.BlockUpdate(data, 0, data.Length); }
        public void reqCertificate(bool b) { certReq = b; }
        public byte[] getEncoded()
        {
            var g = new TimeStampRequestGenerator();
            g.SetCertReq(certReq);
            return g.Generate(oid, DigestUtilities.DoFinal(digest), Org.BouncyCastle.Math.BigInteger.ValueOf(DateTime.UtcNow.Ticks)).GetEncoded();
        }
    }

    /// <summary>Reads a full time-stamp response, or the bare token kept in a signature attribute.</summary>
    public class TimeStampResponse
    {
        readonly Org.BouncyCastle.Tsp.TimeStampResponse resp;
        readonly TimeStampToken token;
        public TimeStampResponse(byte[] der)
        {
            try { resp = new Org.BouncyCastle.Tsp.TimeStampResponse(der); token = resp.TimeStampToken; }
            catch (Exception)
            {
                try { token = new TimeStampToken(new Org.BouncyCastle.Cms.CmsSignedData(der)); }
                catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
            }
        }
        public int getStatus() { return resp == null ? 0 : resp.Status; }
        public int getFailureInfo() { return resp == null || resp.GetFailInfo() == null ? 0 : resp.GetFailInfo().IntValue; }
        TimeStampToken Token { get { if (token == null) throw new DsException(DsException.TspStatus, "No time-stamp token"); return token; } }
        public byte[] getCms() { return Token.ToCmsSignedData().GetEncoded(); }
        public DateTime getGenerationTime() { return Token.TimeStampInfo.GenTime; }
    }

    public class OcspRequest
    {
        readonly byte[] der;
        public OcspRequest(string hashOid, CryptolibAlgFactory f, Certificate cert, Certificate issuer)
        {
            string oid;
            CryptolibAlgFactory.Digest(hashOid, out oid);
            var g = new OcspReqGenerator();
            g.AddRequest(new CertificateID(oid, issuer.Bc, cert.Bc.SerialNumber));
            der = g.Generate().GetEncoded();
        }
        public byte[] getEncoded() { return der; }
    }

    public class OcspResponse
    {
        readonly OcspResp resp;
        BasicOcspResp basic;
        int status = 6;
        public OcspResponse(byte[] der)
        {
            try { resp = new OcspResp(der); } catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
        }
        public int getResponseStatus() { return resp.Status; }
        BasicOcspResp Basic { get { return basic ?? (basic = resp.GetResponseObject() as BasicOcspResp); } }

        /// <summary>
        /// Looks for the responder among the response's certificates, or the finder's when one is given.
        /// Sets the verification status: 0 valid, 2 certificate not found, 5 invalid, 6 bad format.
        /// </summary>
        public Certificate verifySignature(CryptolibAlgFactory f, CertificateFinder finder, object x)
        {
            status = 6;
            if (Basic == null) return null;
            status = 2;
            IEnumerable<BcCert> cands = finder == null ? (IEnumerable<BcCert>)Basic.GetCerts() : finder.Cache.All;
            foreach (BcCert c in cands)
            {
                if (!Basic.ResponderId.Equals(new RespID(c.SubjectDN)) && !Basic.ResponderId.Equals(new RespID(c.GetPublicKey()))) continue;
                status = Basic.Verify(c.GetPublicKey()) ? 0 : 5;
                return status == 0 ? new Certificate(c) : null;
            }
            return null;
        }
        public int getVerificationStatus() { return status; }

        /// <summary>0 good, 1 revoked (with reason and revocation time), 2 unknown or not answered.</summary>
        public int getCerificateStatus(Certificate cert, string hashOid, CryptolibAlgFactory f, out int reason, out DateTime time)
        {
            reason = 0;
            time = DateTime.MinValue;
            if (Basic == null) throw new DsException(DsException.Corrupted, "No basic OCSP response");
            foreach (SingleResp r in Basic.Responses)
            {
                if (!r.GetCertID().SerialNumber.Equals(cert.Bc.SerialNumber)) continue;
                object st = r.GetCertStatus();
                time = r.ThisUpdate;
                if (st == CertificateStatus.Good) return 0;
                var rs = st as RevokedStatus;
                if (rs == null) return 2;
                time = rs.RevocationTime;
                reason = rs.HasRevocationReason ? rs.RevocationReason : 0;
                return 1;
            }
            return 2;
        }
        public byte[] getEncoded() { return resp.GetEncoded(); }
    }
}
