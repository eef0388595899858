/*
 * Turns a string into Base64 DES ciphertext computed over its UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DESTool
{
    public class MYDES
    {
        //DES, CBC, PKCS7; the key is also the IV
        public string Encrypt(string value, string key)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(key);
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            using (DES des = DES.Create())
            {
                des.Mode = CipherMode.CBC;
                des.Padding = PaddingMode.PKCS7;
                // DES takes exactly 8 key bytes and an 8-byte IV, so a key whose UTF-8 form has
                // another length makes CreateEncryptor throw.
                using (ICryptoTransform encryptor = des.CreateEncryptor(keyBytes, keyBytes))
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }
    }
}
