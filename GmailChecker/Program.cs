/*
 * Entry point. It loads setting.xml from the program folder and opens a thread viewer on the URL
 * given on the command line. It then runs a message loop until the viewer is hidden, and writes
 * the settings back.
 */
namespace GmailChecker
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml;
    using RenvoFen.Setting;

    internal static class Program
    {
        /// <summary>
        /// 使い方: GmailChecker.exe スレッドのURL [アカウント番号]
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var manager = new SettingManager<Settings.Setting>(Path.Combine(Application.StartupPath, "setting.xml"));
            Settings.Setting set;
            try
            {
                set = manager.Read();
            }
            catch (Exception er) when (er is IOException || er is XmlException)
            {
                // A missing or malformed settings file ends the program before any window opens.
                MessageBox.Show(er.Message, General.SoftwareName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (args.Length == 0)
            {
                MessageBox.Show("使い方: GmailChecker.exe スレッドのURL [アカウント番号]", General.SoftwareName,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The optional second argument picks the account, and 0 is used when it is absent.
            var viewer = new Forms.frmThreadViewer(ref set, args.Length > 1 ? int.Parse(args[1]) : 0);
            viewer.Show();
            viewer.BrowserLocation(args[0]);
            viewer.Visible = true;
            // The handler is attached after the viewer is shown, so hiding it later ends the loop
            // started below.
            viewer.VisibleChanged += (sender, e) => Application.ExitThread();
            Application.Run();
            // This is reached only after the loop ends, and it saves any changes the viewer made
            // to the same Setting object.
            manager.Write(set);
        }
    }
}
