/*
 * Stand-in for Silverlight's System.Windows.Browser.HtmlPage, the plug-in's way to the page that
 * hosts it. Load is the host's side: it fetches the page over HTTP (or reads it from a file),
 * parses it with AngleSharp, and makes the page's window, whose JavaScript runs on Jint and whose
 * timers and downloads run on the page's Dispatcher.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Windows.Threading;
using AngleSharp;
using AngleSharp.Dom;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlDocument Document { get; private set; }

        public static HtmlWindow Window { get; private set; }

        /// <summary>
        /// The object becomes a global of the given name in the browser's JavaScript.
        /// </summary>
        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            Window.SetProperty(scriptKey, instance);
        }

        /// <summary>
        /// Host side: loads the page at the URL (an http address, a file address or a file path).
        /// The document's load event is left to the host to raise.
        /// </summary>
        public static void Load(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                uri = new Uri(Path.GetFullPath(url));
            string html;
            if (uri.IsFile)
                html = File.ReadAllText(uri.LocalPath);
            else
                using (HttpClient client = new HttpClient())
                    html = client.GetStringAsync(uri).GetAwaiter().GetResult();

            IBrowsingContext context = BrowsingContext.New(AngleSharp.Configuration.Default);
            IDocument document = context.OpenAsync(r => r.Content(html).Address(uri.ToString())).GetAwaiter().GetResult();
            Dispatcher dispatcher = new Dispatcher();
            SynchronizationContext.SetSynchronizationContext(dispatcher);
            Document = new HtmlDocument(document);
            Window = new HtmlWindow(document.DefaultView, dispatcher);
        }
    }
}
