// Stands in for the outside DsLib library: CMS enveloping to recipient certificates (RSA key
// transport of the content key) and the content cipher (AES-256-CFB), handing on to BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using DsLib.Algorithms;
using DsLib.PrivateKeys;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using BcCert = Org.BouncyCastle.X509.X509Certificate;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace DsLib
{
    /// <summary>
    /// EnvelopedData whose content is encrypted with AES-256-CFB. A detached envelope carries no
    /// encrypted content: the caller runs the cipher from newContentEncryptor over the data itself.
    /// </summary>
    public class CmsEnveloped
    {
        static readonly SecureRandom Rnd = new SecureRandom();
        readonly bool attached;
        readonly List<BcCert> recipients = new List<BcCert>();
        readonly MemoryStream content = new MemoryStream();
        readonly EnvelopedData env;
        byte[] cek, iv;

        public CmsEnveloped(bool attached) { this.attached = attached; }
        public CmsEnveloped(byte[] cms)
        {
            try { env = EnvelopedData.GetInstance(ContentInfo.GetInstance(Asn1Object.FromByteArray(cms)).Content); }
            catch (Exception e) { throw new DsException(DsException.Corrupted, e.Message); }
            attached = env.EncryptedContentInfo.EncryptedContent != null;
        }

        /// <summary>The scheme picks a DSTU 4145 key-agreement variant; RSA key transport needs none.</summary>
        public void addRecipient(byte[] cert, int scheme) { recipients.Add(new Certificate(cert).Bc); }
        public void update(byte[] data) { content.Write(data, 0, data.Length); }

        public byte[] getEncoded(CryptolibAlgFactory f)
        {
            cek = SecureRandom.GetNextBytes(Rnd, 32);
            iv = SecureRandom.GetNextBytes(Rnd, 16);
            var ris = new Asn1EncodableVector();
            foreach (BcCert c in recipients)
            {
                var rsa = new Pkcs1Encoding(new RsaEngine());
                rsa.Init(true, new ParametersWithRandom(c.GetPublicKey(), Rnd));
                ris.Add(new RecipientInfo(new KeyTransRecipientInfo(new RecipientIdentifier(new IssuerAndSerialNumber(c.IssuerDN, c.SerialNumber)),
                    new AlgorithmIdentifier(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.RsaEncryption, DerNull.Instance), new DerOctetString(rsa.ProcessBlock(cek, 0, cek.Length)))));
            }
            Asn1OctetString body = null;
            if (attached)
            {
                byte[] d = content.ToArray();
                int n = 0;
                newContentEncryptor().encrypt(d, 0, d.Length, ref n);
                body = new DerOctetString(d);
            }
            var eci = new EncryptedContentInfo(CmsObjectIdentifiers.Data, new AlgorithmIdentifier(NistObjectIdentifiers.IdAes256Cfb, new DerOctetString(iv)), body);
            return new ContentInfo(CmsObjectIdentifiers.EnvelopedData, new EnvelopedData(null, new DerSet(ris), eci, (Asn1Set)null)).GetEncoded();
        }

        public ContentEncryptionAlg newContentEncryptor()
        {
            if (cek == null) throw new DsException(DsException.InvalidOperation, "The envelope is not encoded yet");
            return new AesCfb(cek, iv);
        }

        KeyTransRecipientInfo Recipient(int i) { return KeyTransRecipientInfo.GetInstance(RecipientInfo.GetInstance(env.RecipientInfos[i]).Info); }

        /// <summary>The index of the recipient with this certificate's issuer and serial number, or -1.</summary>
        public int getRecipientIndex(byte[] cert)
        {
            BcCert c = new Certificate(cert).Bc;
            for (int i = 0; i < env.RecipientInfos.Count; i++)
            {
                var id = IssuerAndSerialNumber.GetInstance(Recipient(i).RecipientIdentifier.ID);
                if (id.Name.Equivalent(c.IssuerDN) && id.SerialNumber.Value.Equals(c.SerialNumber)) return i;
            }
            return -1;
        }
        public bool isContentAttached() { return attached; }

        public ContentEncryptionAlg newContentDecryptor(int i, PrivateKey k, CryptolibAlgFactory f)
        {
            var alg = env.EncryptedContentInfo.ContentEncryptionAlgorithm;
            if (!alg.Algorithm.Equals(NistObjectIdentifiers.IdAes256Cfb)) throw new DsException(DsException.AlgNotFound, alg.Algorithm.Id);
            byte[] ek = Recipient(i).EncryptedKey.GetOctets(), key;
            try
            {
                var rsa = new Pkcs1Encoding(new RsaEngine());
                rsa.Init(false, k.Key);
                key = rsa.ProcessBlock(ek, 0, ek.Length);
            }
            catch (InvalidCipherTextException e) { throw new DsException(DsException.Corrupted, e.Message); }
            if (key.Length != 32) throw new DsException(DsException.Corrupted, "Bad content key");
            return new AesCfb(key, Asn1OctetString.GetInstance(alg.Parameters).GetOctets());
        }

        public byte[] decrypt(int i, PrivateKey k, CryptolibAlgFactory f)
        {
            byte[] d = env.EncryptedContentInfo.EncryptedContent.GetOctets();
            int n = 0;
            newContentDecryptor(i, k, f).decrypt(d, 0, d.Length, ref n);
            return d;
        }
    }

    /// <summary>
    /// AES-256 in 128-bit cipher-feedback mode (BouncyCastle's CfbBlockCipher). A block that a chunk ends inside
    /// is run again from its start, on the same feedback register, once the next chunk brings more of it.
    /// </summary>
    sealed class AesCfb : ContentEncryptionAlg
    {
        readonly CfbBlockCipher cfb = new CfbBlockCipher(new AesEngine(), 128);
        readonly byte[] reg, blk = new byte[16], res = new byte[16];
        int pos;
        internal AesCfb(byte[] key, byte[] iv) { cfb.Init(true, new KeyParameter(key)); reg = (byte[])iv.Clone(); }
        public override void encrypt(byte[] buf, int off, int len, ref int state) { Run(buf, off, len, ref state, true); }
        public override void decrypt(byte[] buf, int off, int len, ref int state) { Run(buf, off, len, ref state, false); }
        void Run(byte[] b, int off, int len, ref int state, bool enc)
        {
            for (int i = off, n; i < off + len; i += n)
            {
                n = Math.Min(16 - pos, off + len - i);
                Array.Copy(b, i, blk, pos, n);
                // A null key keeps the one set in the constructor; the IV is the feedback register.
                cfb.Init(enc, new ParametersWithIV(null, reg));
                cfb.ProcessBlock(blk, 0, res, 0);
                Array.Copy(res, pos, b, i, n);
                pos += n;
                if (pos == 16) { Array.Copy(enc ? res : blk, reg, 16); pos = 0; }
            }
            state += len;
        }
    }
}
