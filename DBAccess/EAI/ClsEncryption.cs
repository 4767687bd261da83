/*
 * Encrypts and decrypts text with TripleDES, using the key and IV held in the static fields, UTF-8
 * for the plain text and Base64 for the cipher output. Decrypt undoes Encrypt only while both use
 * the same key and IV, and both map empty input to an empty string. ClsDataConnect calls Decrypt
 * on the stored connection string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DBAccess.EAI
{
    /// <summary>
    /// 连接字符串和密码的加密/解密(TripleDES，密钥在类中，密文为 Base64 文本)。
    /// </summary>
    public static class ClsEncryption
    {
        // 24-byte key and 8-byte IV of the TripleDES cipher. Values stored by Encrypt can only be
        // read back while these stay unchanged.
        private static readonly byte[] desKey = Encoding.ASCII.GetBytes("Bq7#Lm2$Xv9!Rt4&Hc6*Wz1@");
        private static readonly byte[] desIV = Encoding.ASCII.GetBytes("k3P!s8Q#");

        /// <summary>
        /// 加密：明文(UTF-8)加密后返回 Base64 文本；null 或空串返回空串。
        /// </summary>
        public static string Encrypt(string plainText)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return string.Empty;
            }
            byte[] data = Encoding.UTF8.GetBytes(plainText);
            // The default TripleDES mode pads the data to whole 8-byte blocks: 5 bytes become 8,
            // and 8 bytes become 16 (24 Base64 characters).
            using (TripleDES des = TripleDES.Create())
            using (ICryptoTransform encryptor = des.CreateEncryptor(desKey, desIV))
            {
                byte[] result = encryptor.TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// 解密：Encrypt 的逆运算；null、空串或无法解密的文本返回空串。
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText) || cipherText.Trim().Length == 0)
            {
                return string.Empty;
            }
            try
            {
                // Trimming first means surrounding spaces or a trailing newline in a stored value
                // do not break Base64 decoding.
                byte[] data = Convert.FromBase64String(cipherText.Trim());
                using (TripleDES des = TripleDES.Create())
                using (ICryptoTransform decryptor = des.CreateDecryptor(desKey, desIV))
                {
                    byte[] result = decryptor.TransformFinalBlock(data, 0, data.Length);
                    return Encoding.UTF8.GetString(result);
                }
            }
            catch (FormatException)
            {
                // Every failure returns "", so callers cannot tell bad cipher text from an empty
                // stored value.
                return string.Empty;
            }
            catch (CryptographicException)
            {
                return string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
