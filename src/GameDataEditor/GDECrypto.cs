namespace GameDataEditor
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// Decrypts stored game data text with AES-style Rijndael in CBC mode, using a key derived from
    /// Pass and Salt.
    /// </summary>
    [Serializable]
    public class GDECrypto
    {
        public const int KEY_LENGTH = 0x100;
        public byte[] Salt;
        public byte[] IV;
        public string Pass;

        public string Decrypt(byte[] cipherTextBytes)
        {
            string str = string.Empty;
            try
            {
                Rfc2898DeriveBytes bytes = new Rfc2898DeriveBytes(this.Pass, this.Salt);
                // 0x20 bytes gives a 256-bit key; Pass and Salt must match the values used to
                // encrypt or decryption fails.
                byte[] buffer = bytes.GetBytes(0x20);
                byte[] buffer2 = new byte[cipherTextBytes.Length];
                using (RijndaelManaged managed = new RijndaelManaged())
                {
                    managed.Mode = CipherMode.CBC;
                    using (ICryptoTransform transform = managed.CreateDecryptor(buffer, this.IV))
                    {
                        using (MemoryStream stream = new MemoryStream(cipherTextBytes))
                        {
                            using (CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                            {
                                // A single Read may return fewer bytes than available, so it
                                // reads on to the end; only count bytes are decoded, as padding
                                // makes plaintext shorter than the ciphertext buffer.
                                int count = stream2.ReadAtLeast(buffer2, buffer2.Length, false);
                                str = Encoding.UTF8.GetString(buffer2, 0, count);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged and an empty string is returned instead of throwing.
                Debug.LogException(exception);
            }
            return str;
        }
    }
}
