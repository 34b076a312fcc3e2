namespace GmailChecker
{
    public static class General
    {
        /// <summary>
        /// ソフトウェア名 (メッセージボックスのタイトル)
        /// </summary>
        public const string SoftwareName = "GmailChecker";
    }
}
