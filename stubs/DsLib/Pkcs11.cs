// Stands in for the outside DsLib library's PKCS#11 access, over a software token: the token root
// (environment variable DSLIB_TOKEN_DIR, else the folder Tokens next to this assembly) holds one
// folder per module (named after the module file, e.g. AvSW1CryptokiD), and in it one folder per
// slot, taken in ordinal name order. A slot folder holds certificate files (*.cer, *.crt; public
// objects) and PKCS#12 files (*.p12, *.pfx) whose password is the slot's PIN.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DsLib.Pkcs11.Wrapper;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;

namespace DsLib.PrivateKeys
{
    public class Pkcs11Exception : DsException
    {
        internal const long SlotIdInvalid = 0x3, KeyHandleInvalid = 0x60, PinIncorrect = 0xA0, UserNotLoggedIn = 0x101;
        public Pkcs11Exception(long code, string message = null) : base(code, message ?? ("PKCS#11 error 0x" + code.ToString("X"))) { }
    }

    public class PrivateKey { internal AsymmetricKeyParameter Key; }

    /// <summary>The token's private key whose certificate has the given SubjectPublicKeyInfo.</summary>
    public class PrivateKeyDstu : PrivateKey
    {
        public PrivateKeyDstu(Pkcs11Session s, byte[] spki) { Key = s.FindKey(spki); }
    }

    public class Pkcs11Module
    {
        readonly string dir;
        public Pkcs11Module(string path)
        {
            string root = Environment.GetEnvironmentVariable("DSLIB_TOKEN_DIR");
            if (string.IsNullOrEmpty(root)) root = Path.Combine(Path.GetDirectoryName(typeof(Pkcs11Module).Assembly.Location), "Tokens");
            dir = Path.Combine(root, Path.GetFileNameWithoutExtension(path.Replace('\\', '/')));
        }
        internal string[] Slots()
        {
            if (!Directory.Exists(dir)) return new string[0];
            return Directory.GetDirectories(dir).Where(d => !Path.GetFileName(d).StartsWith(".")).OrderBy(d => Path.GetFileName(d), StringComparer.Ordinal).ToArray();
        }
        public void getSlotList(bool tokenPresent, ref uint[] slots) { slots = Enumerable.Range(0, Slots().Length).Select(i => (uint)i).ToArray(); }
        public Pkcs11Session newSession(uint slot)
        {
            string[] s = Slots();
            if (slot >= s.Length) throw new Pkcs11Exception(Pkcs11Exception.SlotIdInvalid);
            return new Pkcs11Session(s[slot]);
        }
    }

    public class Pkcs11Session
    {
        readonly string dir;
        List<KeyValuePair<byte[], AsymmetricKeyParameter>> keys;
        List<byte[]> found = new List<byte[]>();
        readonly List<IntPtr> allocated = new List<IntPtr>();
        internal Pkcs11Session(string dir) { this.dir = dir; }
        ~Pkcs11Session() { foreach (IntPtr p in allocated) Marshal.FreeHGlobal(p); }

        IEnumerable<string> Files(params string[] exts) { return Directory.GetFiles(dir).Where(f => exts.Contains(Path.GetExtension(f).ToLowerInvariant())).OrderBy(f => f, StringComparer.Ordinal); }

        /// <summary>Opens every PKCS#12 file of the slot with the PIN; throws CKR_PIN_INCORRECT when one does not open.</summary>
        public void login(string pin)
        {
            var k = new List<KeyValuePair<byte[], AsymmetricKeyParameter>>();
            foreach (string f in Files(".p12", ".pfx"))
            {
                var store = new Pkcs12StoreBuilder().Build();
                try { using (var s = File.OpenRead(f)) store.Load(s, (pin ?? "").ToCharArray()); }
                catch (IOException) { throw new Pkcs11Exception(Pkcs11Exception.PinIncorrect); }
                foreach (string a in store.Aliases.Where(store.IsKeyEntry))
                    k.Add(new KeyValuePair<byte[], AsymmetricKeyParameter>(store.GetCertificate(a).Certificate.CertificateStructure.SubjectPublicKeyInfo.GetEncoded(), store.GetKey(a).Key));
            }
            keys = k;
        }
        public void logout() { keys = null; }
        internal AsymmetricKeyParameter FindKey(byte[] spki)
        {
            if (keys == null) throw new Pkcs11Exception(Pkcs11Exception.UserNotLoggedIn);
            foreach (var k in keys) if (k.Key.SequenceEqual(spki)) return k.Value;
            throw new Pkcs11Exception(Pkcs11Exception.KeyHandleInvalid, "No private key for this certificate on the token");
        }

        /// <summary>Only certificate objects are kept on the token; a template asking for another class finds nothing.</summary>
        public void findObjectsInit(CK_ATTRIBUTE[] t)
        {
            bool certs = t.All(a => a.type != CKA.CKA_CLASS || Marshal.ReadInt32(a.pValue) == (int)CKO.CKO_CERTIFICATE);
            found = certs ? Files(".cer", ".crt").Select(File.ReadAllBytes).ToList() : new List<byte[]>();
        }
        public void findObjects(out uint[] handles, uint max) { handles = Enumerable.Range(1, (int)Math.Min(max, (uint)found.Count)).Select(i => (uint)i).ToArray(); }
        public void findObjectsFinal() { }
        /// <summary>Fills CKA_VALUE with the certificate's bytes in unmanaged memory, freed with the session.</summary>
        public void getAttributeValue(uint h, ref CK_ATTRIBUTE[] a)
        {
            if (h < 1 || h > found.Count) throw new Pkcs11Exception(0x82); // CKR_OBJECT_HANDLE_INVALID
            byte[] v = found[(int)h - 1];
            foreach (CK_ATTRIBUTE x in a.Where(x => x.type == CKA.CKA_VALUE))
            {
                x.pValue = Marshal.AllocHGlobal(v.Length);
                allocated.Add(x.pValue);
                Marshal.Copy(v, 0, x.pValue, v.Length);
                x.ulValueLen = (uint)v.Length;
            }
        }
    }
}

namespace DsLib.Pkcs11.Wrapper
{
    public enum CKO : uint { CKO_CERTIFICATE = 1 }
    public enum CKA : uint { CKA_CLASS = 0, CKA_VALUE = 0x11 }
    public class CK_ATTRIBUTE { public CKA type; public IntPtr pValue; public uint ulValueLen; }
    public static class AttributeUtil
    {
        public static CK_ATTRIBUTE CreateClassAttribute(CKO c)
        {
            var a = new CK_ATTRIBUTE { type = CKA.CKA_CLASS, pValue = Marshal.AllocHGlobal(4), ulValueLen = 4 };
            Marshal.WriteInt32(a.pValue, (int)c);
            return a;
        }
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct CK_SLOT_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)] public byte[] slotDescription;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] manufacturerID;
        public uint flags;
        public ushort hardwareVersion, firmwareVersion;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct CK_TOKEN_INFO
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] label;
    }
}
