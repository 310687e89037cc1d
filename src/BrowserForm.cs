using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace OutlookCommon {
    /// <summary>
    /// Opens the captured record: the member's credentials are posted to the sign-in page, which
    /// redirects to the new record.
    /// </summary>
    public partial class BrowserForm : Form {
        public BrowserForm() {
            InitializeComponent();
        }

        public async Task InitBrowser(string url, Stream postData) {
            await webView.EnsureCoreWebView2Async();
            var request = webView.CoreWebView2.Environment.CreateWebResourceRequest(url, "POST", postData, "Content-Type: application/x-www-form-urlencoded");
            webView.CoreWebView2.NavigateWithWebResourceRequest(request);
        }
    }
}
