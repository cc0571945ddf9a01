/*
 * Encrypts and decrypts strings with Rijndael in CBC mode, deriving a 256-bit key from a pass
 * phrase through PasswordDeriveBytes and using a fixed initialization vector; the cipher text
 * travels as Base64. Both methods derive the key and vector identically, so text round-trips only
 * with the same pass phrase.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Com.TalmeRex.Launcher.WinX.Utility
{
    public static class Encryption
    {
        /// <summary>
        /// Both directions share this vector, so changing it makes earlier cipher text
        /// undecryptable, and its UTF-8 form must stay 16 bytes to match the block size.
        /// </summary>
        private const string initVector = "prmsktof9fldl191";
        private const int keysize = 256;
        
        public static string EncryptString(string plainText, string passPhrase)
        {
            var initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            // 256 / 8 requests 32 bytes, which gives a 256-bit key.
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream();
            var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
            cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // Writes the final padded block, without which the output would be incomplete.
            cryptoStream.FlushFinalBlock();
            var cipherTextBytes = memoryStream.ToArray();
            memoryStream.Close();
            cryptoStream.Close();
            return Convert.ToBase64String(cipherTextBytes);
        }

        public static string DecryptString(string cipherText, string passPhrase)
        {
            var initVectorBytes = Encoding.UTF8.GetBytes(initVector);
            var cipherTextBytes = Convert.FromBase64String(cipherText);
            var password = new PasswordDeriveBytes(passPhrase, null);
            var keyBytes = password.GetBytes(keysize / 8);
            var symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            var decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Padding makes the plain text no longer than the cipher text, so this buffer
            // suffices, and the returned count trims its unused tail.
            var plainTextBytes = new byte[cipherTextBytes.Length];
            var decryptedByteCount = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
            memoryStream.Close();
            cryptoStream.Close();
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }
    }
}
