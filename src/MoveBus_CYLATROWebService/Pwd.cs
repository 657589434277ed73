/*
 * Encrypts a password with DES in its default CBC mode and PKCS7 padding and writes the ciphertext
 * as uppercase hex. UnEncryptPw reverses each step. The key and IV are read once from appSettings
 * as ASCII bytes and must give exactly 8 bytes each, or creating the transform throws. Because the
 * key material is static, any Pwd instance decrypts what another one produced.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Pwd
{
    /// <summary>
    /// 密码加密/解密（DES，结果为十六进制字符串；密钥与向量取自 Web.config 的 PwdKey、PwdIV）
    /// </summary>
    public class Pwd
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["PwdKey"]);
        private static readonly byte[] IV = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["PwdIV"]);

        public string EncryptPw(string PwdStr)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                {
                    // A null password is encrypted as the empty string, which still yields one
                    // full padding block of 8 bytes, that is 16 hex characters. An 8-character
                    // ASCII password gives 16 bytes and 32 hex characters.
                    byte[] input = Encoding.UTF8.GetBytes(PwdStr ?? "");
                    cs.Write(input, 0, input.Length);
                }
                // The CryptoStream was disposed first, which writes the final padded block into
                // ms. ToArray still works on the now-closed MemoryStream.
                StringBuilder ret = new StringBuilder();
                foreach (byte b in ms.ToArray())
                {
                    // X2 gives two uppercase hex digits per byte, so the byte 0x0A becomes 0A and
                    // the string is twice the ciphertext length.
                    ret.AppendFormat("{0:X2}", b);
                }
                return ret.ToString();
            }
        }

        public string UnEncryptPw(string PwdStr)
        {
            // Each pair of hex characters becomes one byte, so 16 characters give 8 bytes. An odd
            // trailing character is dropped by the integer division, a non-hex pair makes
            // Convert.ToByte throw, and a null argument throws.
            byte[] input = new byte[PwdStr.Length / 2];
            for (int i = 0; i < input.Length; i++)
            {
                input[i] = Convert.ToByte(PwdStr.Substring(i * 2, 2), 16);
            }
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write))
                {
                    cs.Write(input, 0, input.Length);
                }
                // Disposing the CryptoStream above processes the last block and strips the
                // padding. If the key, IV or data do not match, that step throws a
                // CryptographicException.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
