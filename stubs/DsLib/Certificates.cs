// Stands in for the outside DsLib library: the certificate cache over the trusted and other
// certificate folders, and certificate path checks against it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DsLib.Algorithms;
using BcCert = Org.BouncyCastle.X509.X509Certificate;

namespace DsLib.Certificates
{
    public class CertificateValidationPolicy { }
    public class UkraineStdPolicy : CertificateValidationPolicy { }

    public class CertificateFinder
    {
        internal readonly CertificateDirHttpCache Cache;
        internal CertificateFinder(CertificateDirHttpCache c) { Cache = c; }
    }

    /// <summary>Certificates read from the files of a trusted and an other-certificates folder (DER or PEM).</summary>
    public class CertificateDirHttpCache
    {
        internal readonly List<BcCert> Trusted, Other;
        public CertificateDirHttpCache(string trustedDir, string otherDir) { Trusted = Load(trustedDir); Other = Load(otherDir); }
        /// <summary>The proxy settings are for fetching certificates over HTTP, which this stand-in does not do.</summary>
        public CertificateDirHttpCache(string trustedDir, string otherDir, string proxyAddress, int proxyPort, string proxyUser, string proxyPassword) : this(trustedDir, otherDir) { }
        static List<BcCert> Load(string dir)
        {
            var l = new List<BcCert>();
            if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    try { l.AddRange(new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificates(File.ReadAllBytes(f))); } catch (Exception) { }
            return l;
        }
        internal IEnumerable<BcCert> All { get { return Trusted.Concat(Other); } }
        internal BcCert IssuerOf(BcCert c)
        {
            foreach (BcCert i in All)
            {
                if (!i.SubjectDN.Equivalent(c.IssuerDN)) continue;
                try { c.Verify(i.GetPublicKey()); return i; } catch (Exception) { }
            }
            return null;
        }
        /// <summary>err is 0, or -8 (CVS_UNKNOWN_CA) when no issuer is found.</summary>
        public Certificate getSignerOf(Certificate cert, out int err)
        {
            BcCert i = IssuerOf(cert.Bc);
            err = i == null ? -8 : 0;
            return i == null ? null : new Certificate(i);
        }
        public CertificateFinder getCertificateFinder() { return new CertificateFinder(this); }
    }

    public class CertificatePathValidator
    {
        readonly CertificateDirHttpCache cache;
        public CertificatePathValidator(CryptolibAlgFactory f, CertificateDirHttpCache c) { cache = c; }

        /// <summary>
        /// Follows issuers up to a trusted certificate, each valid at the time (now for MinValue). err:
        /// 0 valid, -2 not effective, -8 unknown CA, -12 extended key usage missing.
        /// </summary>
        public bool validate(Certificate cert, string eku, DateTime at, CertificateValidationPolicy p, out int err)
        {
            DateTime t = at == DateTime.MinValue ? DateTime.UtcNow : at;
            BcCert c = cert.Bc;
            var ekus = c.GetExtendedKeyUsage();
            if (eku != null && (ekus == null || !ekus.Any(o => o.Id == eku))) { err = -12; return false; }
            for (int depth = 0; depth < 16; depth++)
            {
                if (!c.IsValid(t)) { err = -2; return false; }
                if (cache.Trusted.Contains(c)) { err = 0; return true; }
                BcCert i = cache.IssuerOf(c);
                if (i == null || i.Equals(c)) break;
                c = i;
            }
            err = -8;
            return false;
        }
    }
}
