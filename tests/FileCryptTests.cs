/*
 * Checks cFileCrypt on a 1000-byte file. Encrypt must write different bytes and return a 48-byte
 * key, and Decrypt with that key must restore the file exactly. A key one byte short must be
 * refused with a specific error. Encrypting a file onto itself through a relative path must be
 * refused and leave the source intact.
 */
using System.IO;
using System.Linq;
using RenraDex;
using Xunit;

namespace DocExchange.Tests
{
    public class FileCryptTests
    {
        [Fact]
        public void EncryptedFileDecryptsBackToTheOriginal()
        {
            string dir = TestFiles.NewDir();
            string src = Path.Combine(dir, "a.txt"), enc = Path.Combine(dir, "a.enc"), dec = Path.Combine(dir, "a.dec");
            // The bytes run 0 to 255 and then repeat, so the content is not uniform.
            File.WriteAllBytes(src, Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray());

            Assert.True(cFileCrypt.Encrypt(src, enc, out byte[] key, 64, out string err), err);
            Assert.Equal(48, key.Length);
            Assert.NotEqual(File.ReadAllBytes(src), File.ReadAllBytes(enc));
            Assert.True(cFileCrypt.Decrypt(enc, dec, key, 64, out err), err);
            Assert.Equal(File.ReadAllBytes(src), File.ReadAllBytes(dec));
            // With the key cut to 47 bytes, decryption must fail with the error text checked next.
            Assert.False(cFileCrypt.Decrypt(enc, dec, key.Take(47).ToArray(), 64, out err));
            Assert.Equal("Невірний ключ розшифрування", err);

            // The source named again as the destination, spelled relative to the working folder, is refused and kept.
            string cwd = Directory.GetCurrentDirectory();
            // In dir, "a.txt" resolves to src, so the refusal needs the two paths compared in
            // full; the working folder is process-wide, hence the restore in finally.
            Directory.SetCurrentDirectory(dir);
            try { Assert.False(cFileCrypt.Encrypt("a.txt", src, out key, 64, out err)); }
            finally { Directory.SetCurrentDirectory(cwd); }
            // The unchanged length shows the source was not overwritten.
            Assert.Equal(1000, new FileInfo(src).Length);
        }
    }
}
