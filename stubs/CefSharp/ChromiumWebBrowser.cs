// Stand-in for the CefSharp.WinForms package (an embedded Chromium browser). No Chromium runs on
// this machine and none is served for Mono, so this plain control has only the members the
// program calls. Load fetches the page, so that the server sees the request, and shows the
// address and the page's text; ExecuteScriptAsync keeps each script and shows it as text. It
// runs no script.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace CefSharp
{
    public class LoadingStateChangedEventArgs : EventArgs
    {
        public LoadingStateChangedEventArgs(bool isLoading)
        {
            IsLoading = isLoading;
        }

        public bool IsLoading { get; }
    }

    public static class WebBrowserExtensions
    {
        public static void ExecuteScriptAsync(this WinForms.ChromiumWebBrowser browser, string script)
        {
            browser.Scripts.Add(script);
            browser.ShowPage();
        }
    }
}

namespace CefSharp.WinForms
{
    /// <summary>Shows the address, the page's text and the scripts it was given.</summary>
    public class ChromiumWebBrowser : TextBox
    {
        private string pageText = "";
        private int loads;

        public ChromiumWebBrowser()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
        }

        public string Address { get; private set; } = "";

        public bool IsLoading { get; private set; }

        /// <summary>The scripts given to ExecuteScriptAsync, in order.</summary>
        public List<string> Scripts { get; } = new List<string>();

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        /// <summary>
        /// Fetches the address on a worker thread; the page and the end of loading are reported on
        /// the caller's thread. A newer Load replaces one still running, as a browser's does.
        /// </summary>
        public void Load(string url)
        {
            int load = ++loads;
            Address = url;
            IsLoading = true;
            pageText = "Loading...";
            ShowPage();
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(true));
            SynchronizationContext caller = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                string text;
                try
                {
                    using (WebClient client = new WebClient())
                        text = Regex.Replace(Regex.Replace(client.DownloadString(url), "<[^>]*>", " "), @"[ \t]+", " ");
                }
                catch (Exception ex)
                {
                    text = ex.Message;
                }
                SendOrPostCallback loaded = ignored =>
                {
                    if (load != loads || IsDisposed)
                        return;
                    IsLoading = false;
                    pageText = text;
                    ShowPage();
                    LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
                };
                if (caller != null)
                    caller.Post(loaded, null);
                else
                    loaded(null);
            });
        }

        internal void ShowPage()
        {
            Text = Address + Environment.NewLine + Environment.NewLine + pageText.Trim() + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, Scripts);
        }
    }
}
