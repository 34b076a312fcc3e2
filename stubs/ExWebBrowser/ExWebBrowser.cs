// Stand-in for the ExWebBrowser control. On Windows that control hooks the Internet Explorer engine
// through COM to raise NewWindow2; the engine is a renderer that isn't here, and Mono's WebBrowser has
// none. This stand-in only joins the viewer to Mono's WebBrowser: it loads and shows no page.
namespace ExWebBrowser
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public delegate void WebBrowserNewWindow2EventHandler(object sender, WebBrowserNewWindow2EventArgs e);

    public class WebBrowserNewWindow2EventArgs : EventArgs
    {
        public object ppDisp { get; set; }
    }

    public class ExWebBrowser : WebBrowser
    {
        public event WebBrowserNewWindow2EventHandler NewWindow2;

        public object Application
        {
            get { return this; }
        }

        public bool RegisterAsBrowser { get; set; }

        protected override void OnNewWindow(CancelEventArgs e)
        {
            base.OnNewWindow(e);
            if (this.NewWindow2 != null)
            {
                this.NewWindow2(this, new WebBrowserNewWindow2EventArgs());
            }
        }
    }
}
