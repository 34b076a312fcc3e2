/*
 * Exercises SettingManager with the Setting type: a full round trip through a file, a chosen text
 * encoding, the messages for missing and broken files, and how Read treats a string that is either
 * XML or a drive-letter path.
 */
namespace GmailChecker.Tests
{
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Xml;
    using GmailChecker.Settings;
    using RenvoFen.Setting;
    using Xunit;

    public class SettingTests
    {
        [Fact]
        public void SettingRoundTripsThroughItsFile()
        {
            // GetTempFileName creates an empty file, which Write then overwrites.
            var path = Path.GetTempFileName();
            var set = new Setting { viewersize = new Size(500, 250) };
            set.accounts.Add(new Account { accountname = "a@gmail.com", password = "cGFzcw==", getatomurl = "https://mail.google.com/mail/feed/atom" });
            set.browser.usedefault = false;
            set.browser.path = "/usr/bin/firefox";
            new SettingManager<Setting>(path).Write(set);

            // A fresh manager is used so the values must come from the file and not from memory.
            var read = new SettingManager<Setting>(path).Read();
            Assert.Equal(new Size(500, 250), read.viewersize);
            Assert.Equal("a@gmail.com", Assert.Single(read.accounts).accountname);
            Assert.Equal("cGFzcw==", read.accounts[0].password);
            Assert.Equal("https://mail.google.com/mail/feed/atom", read.accounts[0].getatomurl);
            Assert.False(read.browser.usedefault);
            Assert.Equal("/usr/bin/firefox", read.browser.path);
            File.Delete(path);
        }

        [Fact]
        public void ManagerWritesAndReadsInItsOwnEncoding()
        {
            var path = Path.GetTempFileName();
            // This uses UTF-16, and the Japanese account name must survive both writing and
            // reading in it.
            var manager = new SettingManager<Setting>(path, Encoding.Unicode);
            var set = new Setting();
            set.accounts.Add(new Account { accountname = "山田太郎@gmail.com" });
            manager.Write(set);
            Assert.Equal("山田太郎@gmail.com", manager.Read().accounts[0].accountname);
            File.Delete(path);
        }

        [Fact]
        public void MissingAndBrokenFilesAreToldToTheUser()
        {
            var path = Path.GetTempFileName();
            // The file is deleted at once so the path names a file that does not exist.
            File.Delete(path);
            Assert.Equal("設定ファイルが見つかりません。", Assert.Throws<IOException>(() => new SettingManager<Setting>(path).Read()).Message);
            // The XML is cut off mid-element to trigger the parse-error message.
            File.WriteAllText(path, "<Setting><viewersize>");
            Assert.Equal("設定ファイルに誤りがあります。", Assert.Throws<XmlException>(() => new SettingManager<Setting>(path).Read()).Message);
            File.Delete(path);
        }

        [Fact]
        public void ReadTextTakesADriveLetterPathAsTheFileAndAnythingElseAsXml()
        {
            var manager = new SettingManager<Setting>();
            var text = manager.Read("<Setting><viewersize><Width>300</Width><Height>200</Height></viewersize></Setting>");
            Assert.Equal(300, text.viewersize.Width);
            // Fields missing from the XML keep their defaults, so usedefault stays true.
            Assert.True(text.browser.usedefault);

            // Under Mono "C:\..." is a file name in the working folder; on Windows, a file on drive C.
            var path = @"C:\gmailchecker-test-setting.xml";
            // The file does not exist yet, so reading it as a path fails.
            Assert.Throws<IOException>(() => manager.Read(path));
            manager.Write(new Setting { viewersize = new Size(400, 300) });
            // The setting written just above is expected back when the same path is read.
            Assert.Equal(400, manager.Read(path).viewersize.Width);
            File.Delete(path);
        }
    }
}
