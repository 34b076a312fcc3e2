namespace GmailChecker.Settings
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// 設定 (SettingManager で setting.xml に保存する)
    /// </summary>
    public class Setting
    {
        public Size viewersize;
        public List<Account> accounts = new List<Account>();
        public Browser browser = new Browser();
    }

    public class Account
    {
        public string accountname;
        /// <summary>
        /// 暗号化したパスワード (Password.Decrypt で戻す)
        /// </summary>
        public string password;
        /// <summary>
        /// Atom フィードの URL (…/feed/atom)
        /// </summary>
        public string getatomurl;
    }

    public class Browser
    {
        public bool usedefault = true;
        public string path;
    }
}
