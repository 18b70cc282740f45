using System;
using System.Security.Cryptography;
using System.Text;

namespace Prilevo.Util.Encrypt
{
    /// <summary>
    /// Triple-DES on strings: the key string is hashed (MD5) to a 16-byte 3DES key, the text is
    /// UTF-8 encoded and the cipher text is written as Base64. The portal server stand-in compiles
    /// this same file to encrypt the transcripts it sends.
    /// </summary>
    public static class TripleDESEncrypt
    {
        public static string Encrypt(string text, string key)
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (TripleDES des = CreateAlgorithm(key))
            using (ICryptoTransform transform = des.CreateEncryptor())
            {
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string text, string key)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            byte[] data = Convert.FromBase64String(text);
            using (TripleDES des = CreateAlgorithm(key))
            using (ICryptoTransform transform = des.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static TripleDES CreateAlgorithm(string key)
        {
            TripleDES des = TripleDES.Create();
            using (MD5 md5 = MD5.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
