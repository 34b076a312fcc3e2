/*
 * Recovers a saved account password. Decrypt derives an AES key and IV from the account name with
 * PBKDF2 and a fixed salt, then decrypts the Base64 ciphertext into UTF-8 text.
 */
namespace GmailChecker.Libraries
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class Password
    {
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("GmailChecker.Password");

        /// <summary>
        /// アカウント名から作った鍵で、保存したパスワード (Base64 の AES 暗号文) を復号する
        /// </summary>
        public static string Decrypt(string password, string accountname)
        {
            var data = Convert.FromBase64String(password);
            // The key (32 bytes) and then the IV (16 bytes) come in that order from one derived
            // stream, so a different account name gives a different pair.
            using (var key = new Rfc2898DeriveBytes(accountname, Salt))
            using (var aes = Aes.Create())
            using (var decryptor = aes.CreateDecryptor(key.GetBytes(32), key.GetBytes(16)))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
