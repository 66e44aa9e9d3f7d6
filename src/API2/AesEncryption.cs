using System.Security.Cryptography;
using System.Text;

namespace AuditTrailServiceAPI
{
    public static class AesEncryption
    {
        // Decifra o texto recebido (AES-CBC, PKCS7) e retorna o texto UTF-8
        public static string Decrypt(byte[] cipherText, byte[] key, byte[] iv)
        {
            using (Aes aes = Aes.Create())
            {
                using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length));
                }
            }
        }
    }
}
