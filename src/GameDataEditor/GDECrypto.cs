/*
 * Decrypts a byte array to UTF-8 text with Rijndael in CBC mode. The key is derived from Pass and
 * Salt, and the IV is read from the IV field, so all three must be set before Decrypt is called.
 * Any failure is logged through Unity, and an empty string is returned instead.
 */
namespace GameDataEditor
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using UnityEngine;

    [Serializable]
    public class GDECrypto
    {
        public const int KEY_LENGTH = 0x100;
        public byte[] Salt;
        /// <summary>
        /// Must match the IV used for encryption and be one block long: 16 bytes at the default
        /// Rijndael block size.
        /// </summary>
        public byte[] IV;
        public string Pass;

        public string Decrypt(byte[] cipherTextBytes)
        {
            string plainText = string.Empty;
            try
            {
                // This is PBKDF2 with the library's default iteration count. The same Pass and
                // Salt always yield the same key.
                Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(this.Pass, this.Salt);
                // Taking 32 bytes gives a 256-bit key.
                byte[] key = keyDerivation.GetBytes(0x20);
                byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                using (RijndaelManaged rijndael = new RijndaelManaged())
                {
                    // CBC uses the default PKCS7 padding, which the CryptoStream removes while
                    // reading.
                    rijndael.Mode = CipherMode.CBC;
                    using (ICryptoTransform decryptor = rijndael.CreateDecryptor(key, this.IV))
                    {
                        using (MemoryStream cipherStream = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(cipherStream, decryptor, CryptoStreamMode.Read))
                            {
                                // A single Read may return fewer bytes than available, so it
                                // reads on to the end; only count bytes are decoded, as padding
                                // makes plaintext shorter than the ciphertext buffer.
                                int count = cryptoStream.ReadAtLeast(plainTextBytes, plainTextBytes.Length, false);
                                plainText = Encoding.UTF8.GetString(plainTextBytes, 0, count);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A wrong key or IV or corrupt input ends up here, and plainText stays empty.
                Debug.LogException(exception);
            }
            return plainText;
        }
    }
}
