/*
 * Encrypting a string and decrypting it with the same pass phrase returns the original, and the
 * cipher text differs from the plain text. Decrypting with a different pass phrase throws a
 * CryptographicException or a subtype of it.
 */
using System.Security.Cryptography;
using Com.TalmeRex.Launcher.WinX.Utility;
using Xunit;

namespace WinX.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void TheSamePassPhraseDecryptsWhatWasEncrypted()
        {
            string cipher = Encryption.EncryptString("ftp-password: s3cr3t", "device-key");

            Assert.NotEqual("ftp-password: s3cr3t", cipher);
            Assert.Equal("ftp-password: s3cr3t", Encryption.DecryptString(cipher, "device-key"));
        }

        [Fact]
        public void AWrongPassPhraseFails()
        {
            string cipher = Encryption.EncryptString("ftp-password: s3cr3t", "device-key");

            Assert.ThrowsAny<CryptographicException>(() => Encryption.DecryptString(cipher, "another-key"));
        }
    }
}
