/*
 * The page that the tests share, as the plug-in has one page per process: a loopback server
 * serves the files of tests/page (the page itself in its folder site/) and echoes what is sent to /echo, the stand-in browser loads
 * index.html from it, and the App starts as the example host starts it. Run hands more script to
 * an engine that the page loaded, the way Page runs a block, and returns what it printed.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Browser;
using Xunit;

namespace DLRScript.Tests
{
    public class BrowserPage : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public BrowserPage()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
            HtmlPage.Load(Address + "site/index.html");
            LoadOutput = Capture("", () =>
            {
                new App().Start();
                HtmlPage.Document.DispatchEvent("load");
            });
        }

        public string Address { get; private set; }

        public string LoadOutput { get; private set; }

        public ConcurrentDictionary<string, int> Requests { get; } = new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Runs the action and then the page's Dispatcher with the given standard input, and
        /// returns what was printed.
        /// </summary>
        public string Capture(string input, Action action)
        {
            StringWriter output = new StringWriter();
            TextWriter stdout = Console.Out;
            TextReader stdin = Console.In;
            SynchronizationContext context = SynchronizationContext.Current;
            Console.SetOut(output);
            Console.SetIn(new StringReader(input));
            SynchronizationContext.SetSynchronizationContext(HtmlPage.Window.Dispatcher);
            try
            {
                action();
                HtmlPage.Window.Dispatcher.RunUntilIdle();
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetIn(stdin);
                SynchronizationContext.SetSynchronizationContext(context);
            }
            return output.ToString().Replace("\r\n", "\n");
        }

        public string Run(string language, string script, string input = "")
        {
            return Capture(input, () =>
            {
                Exception e = DLRScriptSetup.LoadLanguage(language, null).TryExpression(script + "\n", "test");
                if (e != null)
                    Console.WriteLine("error: " + e.Message);
            });
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                HttpListenerRequest request = context.Request;
                string path = request.Url.AbsolutePath;
                Requests.AddOrUpdate(path, 1, (key, count) => count + 1);
                string file = Path.Combine(AppContext.BaseDirectory, "page", path.TrimStart('/'));
                string body = null;
                if (path == "/echo")
                    body = "method=" + request.HttpMethod + "\nquery=" + request.Url.Query + "\nheader=" + request.Headers["X-Test"]
                        + "\nbody=" + new StreamReader(request.InputStream).ReadToEnd();
                else if (File.Exists(file))
                    body = File.ReadAllText(file);
                else
                    context.Response.StatusCode = 404;
                context.Response.AddHeader("X-Served", "yes");
                if (body != null)
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    [CollectionDefinition("page")]
    public class PageCollection : ICollectionFixture<BrowserPage>
    {
    }
}
