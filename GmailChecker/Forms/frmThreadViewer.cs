/*
 * A borderless, always-on-top panel that shows a mail thread in an embedded browser, docked to the
 * lower right of the primary screen's working area. Each finished page is checked against known
 * login-page prefixes; on a match the stored account name and decrypted password are filled in and
 * the form is submitted, and otherwise the page title goes into the header label. Links that ask
 * for a new window are caught by a hidden second browser, cancelled there, and handed to the
 * default or configured external browser. A header context menu opens a size dialog or reopens the
 * current page externally.
 */
namespace GmailChecker.Forms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmThreadViewer : Form
    {
        private string viewThreadUrl;
        /// <summary>
        /// Only its Height is used, as the vertical gap left below the form by SetWindowLocation.
        /// </summary>
        private Size windowSize;
        private string navigateUrl;
        /// <summary>
        /// Toggled by webBrowser2_Navigating so that only every other navigation event on the
        /// hidden browser launches an external browser.
        /// </summary>
        private bool skipNextNavigating;
        private Settings.Setting set;

        /// <summary>
        /// Index into set.accounts choosing whose credentials the login autofill uses.
        /// </summary>
        private int accountNo;

        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label label1;
        private Button button1;
        private Panel panel2;
        private ExWebBrowser.ExWebBrowser webBrowser1;
        private ExWebBrowser.ExWebBrowser webBrowser2;
        private ContextMenuStrip viewerMenu;
        private ToolStripMenuItem viewerMenuWindowSize;
        private ToolStripMenuItem viewerMenuBrowser;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// メール閲覧フォーム
        /// </summary>
        public frmThreadViewer(ref Settings.Setting set, int accountNumber)
        {

            this.InitializeComponent();

            this.set = set;
            this.accountNo = accountNumber;
            // A zero width means no size is stored yet, so the default of 700x320 is written back
            // through the ref parameter before the form is sized.
            if (set.viewersize.Width == 0)
            {
                set.viewersize = new System.Drawing.Size(700, 320);
            }
            this.Size = set.viewersize;
        }



        #region プロパティ
        public string viewUrl
        {
            get { return viewThreadUrl; }
            set { viewThreadUrl = value; }
        }
        /// <summary>
        /// Must be set before the form loads, because Load calls SetWindowLocation, which reads
        /// this value.
        /// </summary>
        public Size ParentWidowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }
        public int ViewAccounts
        {
            get { return accountNo; }
            set { accountNo = value; }
        }
        #endregion

        #region フォーム
        private void frmThreadViewer_Load(object sender, EventArgs e)
        {
            // The form starts hidden; other code decides when to show it.
            this.Visible = false;
            this.SetWindowLocation();
        }

        #endregion

        #region ユーザー関数
        /// <summary>
        /// Right edge meets the working area and the bottom sits windowSize.Height above its
        /// bottom, e.g. area 1920x1040, form 700x320, gap 200 gives (1220, 520).
        /// </summary>
        public void SetWindowLocation()
        {
            this.Location = new Point(
                Screen.PrimaryScreen.WorkingArea.Width - this.Width,
                Screen.PrimaryScreen.WorkingArea.Height - this.windowSize.Height - this.Height);
        }

        public void BrowserLocation(string url)
        {
            this.webBrowser1.Navigate(new Uri(url));
        }
        #endregion

        #region イベント
        private void button1_Click(object sender, EventArgs e)
        {
            // Hides instead of closing, so the form and its browser session stay alive for reuse.
            this.Visible = false;
        }

        #region viewer Browser
        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // GetLeftPart(Path) drops query and fragment, so only scheme, host and path are
            // compared, case-sensitively.
            if (e.Url.GetLeftPart(UriPartial.Path).StartsWith("https://www.google.com/accounts/ServiceLogin", StringComparison.Ordinal))
            {
                this.webBrowser1.Document.All.GetElementsByName("Email")[0].InnerText = this.set.accounts[this.accountNo].accountname;
                this.webBrowser1.Document.All.GetElementsByName("Passwd")[0].InnerText = GmailChecker.Libraries.Password.Decrypt(
                    this.set.accounts[this.accountNo].password,
                    this.set.accounts[this.accountNo].accountname);
                // Submits the first form on the page, assumed to be the login form.
                this.webBrowser1.Document.Forms[0].InvokeMember("submit");

            }
            else if (e.Url.GetLeftPart(UriPartial.Path).StartsWith(string.Format("{0}/ServiceLogin", this.set.accounts[this.accountNo].getatomurl.Remove(
                this.set.accounts[this.accountNo].getatomurl.IndexOf("/feed/atom")).Replace("https://mail", "https://www")), StringComparison.Ordinal))
            {
                // This login page takes only the part of the account name before the first '@'.
                var accountNameParts = this.set.accounts[this.accountNo].accountname.Split('@');

                this.webBrowser1.Document.All.GetElementsByName("Email")[0].InnerText = accountNameParts[0];
                this.webBrowser1.Document.All.GetElementsByName("Passwd")[0].InnerText = GmailChecker.Libraries.Password.Decrypt(
                    this.set.accounts[this.accountNo].password,
                    this.set.accounts[this.accountNo].accountname);
                this.webBrowser1.Document.Forms[0].InvokeMember("submit");

            }
            else if (e.Url.GetLeftPart(UriPartial.Path).StartsWith("https://member.livedoor.com/login", StringComparison.Ordinal))
            {
                // The ID is the account name with its "@livedoor.com" suffix and anything after it
                // removed.
                this.webBrowser1.Document.All.GetElementsByName("livedoor_id")[0].InnerText = this.set.accounts[this.accountNo].accountname.Remove(this.set.accounts[this.accountNo].accountname.IndexOf("@livedoor.com"));
                this.webBrowser1.Document.All.GetElementsByName("password")[0].InnerText = GmailChecker.Libraries.Password.Decrypt(
                    this.set.accounts[this.accountNo].password,
                    this.set.accounts[this.accountNo].accountname);
                this.webBrowser1.Document.Forms[0].InvokeMember("submit");

            }
            else if (e.Url.GetLeftPart(UriPartial.Path).StartsWith("https://integration.auone.jp/login/", StringComparison.Ordinal))
            {
                this.webBrowser1.Document.All.GetElementsByName("auoneid")[0].InnerText = this.set.accounts[this.accountNo].accountname.Remove(this.set.accounts[this.accountNo].accountname.IndexOf("@auone.jp"));
                this.webBrowser1.Document.All.GetElementsByName("password")[0].InnerText = GmailChecker.Libraries.Password.Decrypt(
                    this.set.accounts[this.accountNo].password,
                    this.set.accounts[this.accountNo].accountname);
                // Instead of submitting the form, the password field is focused and Enter is sent
                // as a keystroke to the focused window.
                this.webBrowser1.Document.All.GetElementsByName("password")[0].Focus();


                SendKeys.SendWait("{ENTER}");

            }
            else
            {
                // Any page that is not a recognised login page just shows its title, replacing the
                // " *" loading marker.
                this.label1.Text = this.webBrowser1.DocumentTitle;
            }
        }
        private void webBrowser1_NewWindow2(object sender, ExWebBrowser.WebBrowserNewWindow2EventArgs e)
        {
            // Redirects the new-window request into the hidden webBrowser2 so no separate browser
            // window opens.
            e.ppDisp = this.webBrowser2.Application;
            this.webBrowser2.RegisterAsBrowser = true;
        }

        private void webBrowser2_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Every navigation in the hidden browser is cancelled, so it never displays content;
            // it only serves to capture the URL.
            e.Cancel = true;

            if (!this.skipNextNavigating)
            {
                this.navigateUrl = e.Url.OriginalString;
                if (this.set.browser.usedefault)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(this.navigateUrl);
                    }
                    catch (Exception er)
                    {
                        System.Windows.Forms.MessageBox.Show("エラーが発生しました。: " + er.Message, GmailChecker.General.SoftwareName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    try
                    {
                        System.Diagnostics.Process.Start(this.set.browser.path, this.navigateUrl);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("指定したブラウザが見つかりません", GmailChecker.General.SoftwareName,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // The next Navigating event is then skipped and resets the flag, so each captured
                // link launches once.
                this.skipNextNavigating = true;
            }
            else
            {
                this.skipNextNavigating = false;
            }
        }
        #endregion

        #region viewerメニュー
        private void viewerMenuWindowSize_Click(object sender, EventArgs e)
        {
            // Passes the current windowSize, this form and the shared settings by reference to the
            // size dialog, shown modeless.
            frmViewerSizeChange frm = new frmViewerSizeChange(this.windowSize, this, ref this.set);
            frm.Show();
        }

        /// <summary>
        /// Opens the page currently loaded in webBrowser1 with the same default-or-configured
        /// browser choice as new-window links.
        /// </summary>
        private void viewerMenuBrowser_Click(object sender, EventArgs e)
        {
            if (this.set.browser.usedefault)
            {
                try
                {
                    System.Diagnostics.Process.Start(this.webBrowser1.Url.OriginalString);
                }
                catch (Exception er)
                {
                    System.Windows.Forms.MessageBox.Show("ブラウザの起動中にエラーが発生しました。: " + er.Message, GmailChecker.General.SoftwareName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start(this.set.browser.path, this.webBrowser1.Url.OriginalString);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("指定したブラウザが見つかりません", GmailChecker.General.SoftwareName,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #endregion

        private void webBrowser1_Navigating_1(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Marks the header with " *" while a navigation is in progress; DocumentCompleted
            // replaces it with the plain title.
            this.label1.Text = string.Format("{0} *", this.webBrowser1.DocumentTitle);
        }

        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when called from Dispose(); the base class
            // handles the rest.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header panel with title label, close button and context menu above a filling
        /// panel holding both browsers; webBrowser2 stays invisible and only webBrowser1 is wired
        /// to Navigating, NewWindow2 and DocumentCompleted.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new Panel();
            this.viewerMenu = new ContextMenuStrip(this.components);
            this.viewerMenuWindowSize = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.viewerMenuBrowser = new ToolStripMenuItem();
            this.button1 = new Button();
            this.label1 = new Label();
            this.panel2 = new Panel();
            this.webBrowser2 = new ExWebBrowser.ExWebBrowser();
            this.webBrowser1 = new ExWebBrowser.ExWebBrowser();
            this.panel1.SuspendLayout();
            this.viewerMenu.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.ContextMenuStrip = this.viewerMenu;
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(640, 30);
            this.panel1.TabIndex = 0;
            // 
            // viewerMenu
            // 
            this.viewerMenu.Items.AddRange(new ToolStripItem[] {
                this.viewerMenuWindowSize,
                this.toolStripSeparator1,
                this.viewerMenuBrowser});
            this.viewerMenu.Name = "viewerMenu";
            this.viewerMenu.Size = new Size(192, 54);
            // 
            // viewerMenuWindowSize
            // 
            this.viewerMenuWindowSize.Image = icons.arrow_inout;
            this.viewerMenuWindowSize.Name = "viewerMenuWindowSize";
            this.viewerMenuWindowSize.Size = new Size(191, 22);
            this.viewerMenuWindowSize.Text = "サイズの変更(&S)";
            this.viewerMenuWindowSize.Click += new EventHandler(this.viewerMenuWindowSize_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(188, 6);
            // 
            // viewerMenuBrowser
            // 
            this.viewerMenuBrowser.Image = icons.world_go;
            this.viewerMenuBrowser.Name = "viewerMenuBrowser";
            this.viewerMenuBrowser.Size = new Size(191, 22);
            this.viewerMenuBrowser.Text = "ブラウザで表示する(&B)";
            this.viewerMenuBrowser.Click += new EventHandler(this.viewerMenuBrowser_Click);
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.FlatStyle = FlatStyle.Popup;
            this.button1.Location = new Point(605, 4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(23, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "×";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.ContextMenuStrip = this.viewerMenu;
            this.label1.Location = new Point(12, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(452, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "GmailViewer";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.webBrowser2);
            this.panel2.Controls.Add(this.webBrowser1);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(0, 30);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(640, 290);
            this.panel2.TabIndex = 1;
            // 
            // webBrowser2
            // 
            this.webBrowser2.Dock = DockStyle.Fill;
            this.webBrowser2.Location = new Point(0, 0);
            this.webBrowser2.MinimumSize = new Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new Size(636, 286);
            this.webBrowser2.TabIndex = 1;
            this.webBrowser2.Visible = false;
            this.webBrowser2.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser2_Navigating);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(636, 286);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating_1);
            this.webBrowser1.NewWindow2 += new ExWebBrowser.WebBrowserNewWindow2EventHandler(this.webBrowser1_NewWindow2);
            this.webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // frmThreadViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 320);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmThreadViewer";
            this.ShowInTaskbar = false;
            this.Text = "frmThreadViewer";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmThreadViewer_Load);
            this.panel1.ResumeLayout(false);
            this.viewerMenu.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
