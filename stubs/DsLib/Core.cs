// Stands in for the outside DsLib library: exceptions, OIDs, certificates, signer information, the
// algorithm factory and the HTTP transport base, with only the members ValroLor calls.
using System;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using BcCert = Org.BouncyCastle.X509.X509Certificate;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace DsLib
{
    public class DsException : Exception
    {
        internal const long InvalidOperation = 0x70000002, NotFound = 0x70000004, Corrupted = 0x70000005, AlgNotFound = 0x70000006, Transport = 0x70000100, TspStatus = 0x70000800;
        readonly long code;
        public DsException(long code, string message = null) : base(message ?? ("DsLib error 0x" + code.ToString("X"))) { this.code = code; }
        public long getErrorCode() { return code; }
    }

    public static class DsOID { public const string BIT_EKU_OCSP_SIGNING = "1.3.6.1.5.5.7.3.9"; }

    public class Certificate
    {
        internal readonly BcCert Bc;
        public Certificate(byte[] der)
        {
            try { Bc = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(der); } catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
            if (Bc == null) throw new DsException(DsException.Corrupted);
        }
        internal Certificate(BcCert c) { Bc = c; }
        public byte[] getEncoded() { return Bc.GetEncoded(); }
        public byte[] getPublicKeyInfo() { return Bc.CertificateStructure.SubjectPublicKeyInfo.GetEncoded(); }
        public byte[] getPublicKeyAlgParams()
        {
            Asn1Encodable p = Bc.CertificateStructure.SubjectPublicKeyInfo.Algorithm.Parameters;
            return p == null ? new byte[0] : p.ToAsn1Object().GetEncoded();
        }
        /// <summary>Reads the first value of a subject attribute by its short name (CN, OU, SERIALNUMBER).</summary>
        public bool getSubjectName(string attr, ref string value)
        {
            DerObjectIdentifier oid;
            if (!X509Name.DefaultLookup.TryGetValue(attr.ToLowerInvariant(), out oid)) return false;
            IList<string> vals = Bc.SubjectDN.GetValueList(oid);
            if (vals.Count == 0) return false;
            value = vals[0];
            return true;
        }
        public bool isCA() { return Bc.GetBasicConstraints() >= 0; }

        internal static Certificate Find(IStore<BcCert> store, ISelector<BcCert> sel)
        {
            foreach (BcCert c in store.EnumerateMatches(sel)) return new Certificate(c);
            return null;
        }
    }

    public class SignerInfo
    {
        internal readonly Org.BouncyCastle.Cms.SignerInformation Si;
        readonly Certificate cert;
        /// <summary>0 when the signature verified, 5 when it did not.</summary>
        public int verificationStatus;
        internal SignerInfo(Org.BouncyCastle.Cms.SignerInformation si, Certificate cert, int status) { Si = si; this.cert = cert; verificationStatus = status; }
        public Certificate getCertificate() { return cert; }
        public bool isSignedAttributePresent(string oid) { return Attr(Si.SignedAttributes, oid) != null; }
        public byte[] getSignedAttribute(string oid) { return Value(Si.SignedAttributes, oid); }
        public bool isUnsignedAttributePresent(string oid) { return Attr(Si.UnsignedAttributes, oid) != null; }
        public byte[] getUnsignedAttribute(string oid) { return Value(Si.UnsignedAttributes, oid); }

        internal static Org.BouncyCastle.Asn1.Cms.Attribute Attr(AttributeTable t, string oid) { return t == null ? null : t[new DerObjectIdentifier(oid)]; }
        static byte[] Value(AttributeTable t, string oid)
        {
            var a = Attr(t, oid);
            if (a == null || a.AttrValues.Count == 0) throw new DsException(DsException.NotFound, "Attribute not found: " + oid);
            return a.AttrValues[0].ToAsn1Object().GetEncoded();
        }
    }
}

namespace DsLib.Algorithms
{
    /// <summary>
    /// Maps hash OIDs to digests. An OID that BouncyCastle does not know (such as the GOST 34.311 hash
    /// the callers name) is served by SHA-256; the OID actually used is written into each request.
    /// </summary>
    public class CryptolibAlgFactory
    {
        internal static IDigest Digest(string oid, out string usedOid)
        {
            try { usedOid = oid; return DigestUtilities.GetDigest(oid); }
            catch (SecurityUtilityException) { usedOid = NistObjectIdentifiers.IdSha256.Id; return DigestUtilities.GetDigest(usedOid); }
        }
    }

    /// <summary>A content cipher that works in place, keeps the length and keeps its state across chunks.</summary>
    public abstract class ContentEncryptionAlg
    {
        public abstract void encrypt(byte[] buf, int off, int len, ref int state);
        public abstract void decrypt(byte[] buf, int off, int len, ref int state);
    }
}

namespace DsLib.Transport
{
    public abstract class HttpTransport
    {
        protected HttpTransport(string proxyAddress, int proxyPort, string userName, string userPassword) { }
        public abstract byte[] post(string uri, byte[] data, string contentType, string expectedContent);
        public abstract byte[] get(string uri, string acceptedContent, string expectedContent);
    }
}

namespace DsLib.ASN1 { public static class Oid { public const string PKCS9_SIGNING_TIME = "1.2.840.113549.1.9.5"; } }

namespace DsLib.ASN1.PKIX1Explicit88
{
    /// <summary>The PKCS#9 signing time read from its DER encoding.</summary>
    public class BITPkcs9SigningTime
    {
        public BITPkcs9SigningTime(byte[] der) { SigningTime = Org.BouncyCastle.Asn1.Cms.Time.GetInstance(Asn1Object.FromByteArray(der)).ToDateTime(); }
        public DateTime SigningTime { get; private set; }
    }
}

// Namespaces the callers import but take nothing from (Cl3ClientLib is the vendor's client library).
namespace DsLib.Trust { internal static class Placeholder { } }
namespace DsLib.CmsSignature { internal static class Placeholder { } }
namespace DsLib.Pkix { internal static class Placeholder { } }
namespace DsLib.X509 { internal static class Placeholder { } }
namespace DsLib.Utils { internal static class Placeholder { } }
namespace System.Security.Cryptography.Pkcs.BIT_ASN1 { internal static class Placeholder { } }
namespace Cl3ClientLib { internal static class Placeholder { } }
