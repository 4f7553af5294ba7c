/*
 * Stand-in for Silverlight's System.Windows.Browser.HtmlWindow, the browser window. Its
 * JavaScript runs on one Jint engine whose globals hold alert, confirm, prompt, setTimeout and
 * clearTimeout and the objects registered through HtmlPage; timers run on the page's Dispatcher.
 * With no screen, alert, confirm and prompt print "alert: MESSAGE" and the like on standard
 * output, and confirm and prompt read their answer as a line of standard input.
 */
using System;
using System.Windows.Threading;
using AngleSharp.Dom;
using Jint;
using Jint.Native;

namespace System.Windows.Browser
{
    public class HtmlWindow : HtmlObject
    {
        private readonly Engine engine = new Engine();

        internal HtmlWindow(IWindow window, Dispatcher dispatcher)
            : base(window)
        {
            Dispatcher = dispatcher;
            engine.SetValue("alert", new Action<string>(Alert));
            engine.SetValue("confirm", new Func<string, bool>(Confirm));
            engine.SetValue("prompt", new Func<string, string>(Prompt));
            engine.SetValue("setTimeout", new Func<string, int, int>((code, milliseconds) => dispatcher.SetTimeout(milliseconds, () => engine.Execute(code))));
            engine.SetValue("clearTimeout", new Action<int>(dispatcher.ClearTimeout));
        }

        public Dispatcher Dispatcher { get; private set; }

        public string CurrentBookmark { get; set; }

        /// <summary>
        /// A window has no managed object behind it.
        /// </summary>
        public object ManagedObject { get { return null; } }

        public void Alert(string message)
        {
            Console.WriteLine("alert: " + message);
        }

        public bool Confirm(string message)
        {
            Console.WriteLine("confirm: " + message);
            string answer = (Console.ReadLine() ?? "").Trim().ToLowerInvariant();
            return answer == "y" || answer == "yes" || answer == "ok" || answer == "true";
        }

        public string Prompt(string message)
        {
            Console.WriteLine("prompt: " + message);
            return Console.ReadLine();
        }

        public object Eval(string code)
        {
            return engine.Evaluate(code).ToObject();
        }

        public override object GetProperty(string name)
        {
            return engine.GetValue(name).ToObject();
        }

        public override void SetProperty(string name, object value)
        {
            engine.SetValue(name, JsValue.FromObject(engine, value));
        }

        public object Invoke(string name, params object[] args)
        {
            return engine.Invoke(name, args).ToObject();
        }

        public object InvokeSelf(params object[] args)
        {
            throw new InvalidOperationException("The window is not a function.");
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target, string targetFeatures)
        {
            Console.WriteLine("navigate: " + navigateToUri + " " + target);
            return new HtmlWindow(null, Dispatcher);
        }

        public void NavigateToBookmark(string bookmark)
        {
            CurrentBookmark = bookmark;
        }
    }
}
