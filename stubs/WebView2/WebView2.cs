// Stand-in for the WebView2 browser control, whose runtime is Windows-only. It keeps only the
// members that the capture library calls. A navigation is done for real with HttpClient (cookies
// shared by every instance, as in one browser profile; redirects followed), Source is set to the
// address it lands on, SourceChanged is raised, and the page's text is shown in place of a render.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    /// <summary>
    /// Empty in this stub, unlike WebView2, whose event arguments carry IsNewDocument.
    /// </summary>
    public class CoreWebView2SourceChangedEventArgs : EventArgs
    {
    }

    public class CoreWebView2WebResourceRequest
    {
        internal CoreWebView2WebResourceRequest() { }
        public string Uri { get; set; }
        public string Method { get; set; }
        public Stream Content { get; set; }
        /// <summary>
        /// A raw header string here; in WebView2, Headers is a public
        /// CoreWebView2HttpRequestHeaders collection.
        /// </summary>
        internal string Headers { get; set; }
    }

    public class CoreWebView2Environment
    {
        public CoreWebView2WebResourceRequest CreateWebResourceRequest(string uri, string Method, Stream postData, string Headers)
        {
            return new CoreWebView2WebResourceRequest { Uri = uri, Method = Method, Content = postData, Headers = Headers };
        }
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 owner;

        internal CoreWebView2(WinForms.WebView2 owner)
        {
            this.owner = owner;
        }

        public CoreWebView2Environment Environment { get; } = new CoreWebView2Environment();

        public void Navigate(string uri)
        {
            NavigateWithWebResourceRequest(Environment.CreateWebResourceRequest(uri, "GET", null, ""));
        }

        public void NavigateWithWebResourceRequest(CoreWebView2WebResourceRequest request)
        {
            // Like the real control, the call returns at once; the events follow on the UI thread.
            var ignored = owner.LoadAsync(request);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
        private readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public WebView2()
        {
            Controls.Add(page);
        }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;

        /// <summary>
        /// Read-only here; in WebView2, setting Source starts a navigation.
        /// </summary>
        public Uri Source { get; private set; }

        /// <summary>
        /// The environment argument is ignored and the task is complete at once; WebView2 uses the
        /// environment, starts its browser process and raises CoreWebView2InitializationCompleted
        /// when done.
        /// </summary>
        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
            }
            return Task.CompletedTask;
        }

        internal async Task LoadAsync(CoreWebView2WebResourceRequest request)
        {
            var uri = new Uri(request.Uri);
            var method = new HttpMethod(request.Method ?? "GET");
            HttpContent content = request.Content == null ? null : new StreamContent(request.Content);
            foreach (var header in (request.Headers ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var colon = header.IndexOf(':');
                if (content != null && colon > 0)
                {
                    content.Headers.TryAddWithoutValidation(header.Substring(0, colon).Trim(), header.Substring(colon + 1).Trim());
                }
            }
            HttpResponseMessage response;
            string text;
            try
            {
                for (var redirects = 0; ; redirects++)
                {
                    response = await client.SendAsync(new HttpRequestMessage(method, uri) { Content = content });
                    var status = (int)response.StatusCode;
                    if (status < 300 || status >= 400 || response.Headers.Location == null || redirects == 20)
                    {
                        break;
                    }
                    uri = new Uri(uri, response.Headers.Location);
                    method = HttpMethod.Get;
                    content = null;
                }
                var html = Regex.Replace(await response.Content.ReadAsStringAsync(), @"</?(p|h\d|div|br|li|tr)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(html, "<[^>]*>", "");
            }
            catch (Exception ex)
            {
                text = ex.Message;
            }
            page.Text = Regex.Replace(WebUtility.HtmlDecode(text), @"\s*\n\s*", "\r\n").Trim();
            Source = uri;
            SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs());
        }
    }
}
