/*
 * Stand-in for WebView2's WinForms control (Microsoft.Web.WebView2.WinForms), whose Edge renderer
 * needs Windows: only the members FloatingBrowser calls. It renders no HTML: setting Source gets
 * the page over HTTP and shows its address and its text without the markup (or the error).
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        readonly TextBox page = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        Uri source;

        public WebView2()
        {
            Controls.Add(page);
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            return Task.FromResult(0);
        }

        public Uri Source
        {
            get { return source; }
            set { source = value; Navigate(value); }
        }

        async void Navigate(Uri address)
        {
            string text;
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                try
                {
                    string html = await client.DownloadStringTaskAsync(address);
                    html = Regex.Replace(html, @"<(script|style)\b.*?</\1>|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    text = Regex.Replace(WebUtility.HtmlDecode(html), @"\s*\n\s*", "\r\n").Trim();
                }
                catch (WebException ex) { text = ex.Message; }
            }
            if (address == source) page.Text = address + "\r\n\r\n" + text;
        }
    }
}
