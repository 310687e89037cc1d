using System;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace OutlookCommon {
    public class SingleSignOnResult {
        public string Hash { get; set; }
    }

    /// <summary>
    /// Shows the single sign-on page. The sign-in ends on an address whose query holds the new
    /// member hash, which is handed to the caller before the dialog closes.
    /// </summary>
    public partial class SingleSignOnForm : Form {
        private Action<SingleSignOnResult> onSignedIn;

        public SingleSignOnForm() {
            InitializeComponent();
        }

        public async Task InitBrowser(string url, Action<SingleSignOnResult> onSignedIn) {
            this.onSignedIn = onSignedIn;
            await webView.EnsureCoreWebView2Async();
            webView.SourceChanged += handleSourceChanged;
            webView.CoreWebView2.Navigate(url);
        }

        private void handleSourceChanged(object sender, CoreWebView2SourceChangedEventArgs e) {
            var hash = HttpUtility.ParseQueryString(webView.Source.Query)["memberHash"];
            if (!string.IsNullOrEmpty(hash)) {
                webView.SourceChanged -= handleSourceChanged;
                onSignedIn(new SingleSignOnResult { Hash = hash });
                this.Close();
            }
        }
    }
}
