/*
 * Checks that a stored password comes back only with the account name it was encrypted under; any
 * other name makes decryption throw CryptographicException.
 */
namespace GmailChecker.Tests
{
    using System.Security.Cryptography;
    using GmailChecker.Libraries;
    using Xunit;

    public class PasswordTests
    {
        // setting.xml の見本アカウントの暗号化したパスワード
        private const string SamplePassword = "YTgexEtRi+fXpI9cZ1enGo==";

        [Fact]
        public void StoredPasswordDecryptsOnlyWithItsAccountName()
        {
            Assert.Equal("sample-password", Password.Decrypt(SamplePassword, "sample.user@gmail.com"));
            Assert.Throws<CryptographicException>(() => Password.Decrypt(SamplePassword, "other.user@gmail.com"));
        }
    }
}
