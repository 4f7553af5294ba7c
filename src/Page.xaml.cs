/*
 * Hosts DLR script blocks embedded in the surrounding HTML page. Script elements whose type names
 * an available language are collected and their external files loaded, and once no item is still
 * loading, every collected script runs through its language engine. A scan can be started by the
 * control's Loaded event, by the page's load event or from page JavaScript through the registered
 * hook object; ScriptsRan lets scripts run only once, however many scans happen. Scripts also get
 * browser helpers through JsEnableSLControl, and window, document, a helper and the XmlHttpRequest
 * type as globals.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using System.Collections.Generic;
using DLRScript.DOMHelp;

namespace DLRScript
{
    public interface JsEnableSLControl
    {
        void alert(string Message);
        object eval(string fnCall);
        int setTimeout(string fnCall, int Timeout);
        void clearTimeout(int TimerHandle);
        bool confirm(string Message);
        string prompt(string Message, string defaultText);
        EventHandler GetEventHandlerFromScriptMethodName(string methodName);
    }

    public partial class Page : UserControl, JsEnableSLControl
    {
        bool isScanningForScripts = false;
        List<DLRScript.ScriptEngine.ScriptItem> scriptItems = new List<DLRScript.ScriptEngine.ScriptItem>();
        LanguageEngine scriptRunner = null;
        List<DLRScript.ScriptEngine.ScriptItem> scripts = null;
        bool ScriptsRan = false;
        App ThisApp;
        protected HtmlDocument document;
        public Page()
        {
            InitializeComponent();
            // Must run before any scan, since ScanForScripts reads the document field set here.
            SetupScriptEnv();

            Loaded += new RoutedEventHandler(Page_Loaded);
            HtmlPage.Document.AttachEvent("load", new EventHandler(HtmlDocument_Loaded));
            DomApi.JSHookApi jsHooks = new DomApi.JSHookApi();
            jsHooks.JScriptHook_Setup += new DomApi.JSHookApi.JSHookLoadEvent(Jsapi_JScriptHook_Setup);
            // Lets JavaScript on the page reach the hook object under the name in
            // JSSCRIPTABLEOBJECT, so its setup event can trigger a scan.
            HtmlPage.RegisterScriptableObject(DomApi.JSHookApi.JSSCRIPTABLEOBJECT, jsHooks);
        }
        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Useful for getting area into object model space
            ScanForScripts();
        }
        void HtmlDocument_Loaded(object sender, EventArgs e)
        {
            // Main way of getting things into object model
            ScanForScripts();
        }
        void Jsapi_JScriptHook_Setup() {
            ScanForScripts();
        }

        protected void ScanForScripts()
        {
            HtmlElementCollection allscriptNodes = document.GetElementsByTagName("script");
            findScripts(allscriptNodes);
        }
        
       protected void findScripts(HtmlElementCollection nodes)
        {
            // While set, checkDone calls from file loads that finish during the scan cannot start
            // the run early.
            isScanningForScripts = true;

            scripts = new List<DLRScript.ScriptEngine.ScriptItem>();
            int scriptCount = 0;
            // One globals dictionary is shared by every engine loaded in this scan.
            Dictionary<string, object> globals = SetGlobals();
            foreach (HtmlElement n in nodes)
            {
                string t = n.GetAttribute("type");
                if (t != null && DLRScriptSetup.IsAnAvailableScriptLanguage(t))
                {
                    DLRScript.ScriptEngine.ScriptItem s = new DLRScript.ScriptEngine.ScriptItem();
                    s.ScriptLoading = false;
                    // After the scan, scriptRunner points at the engine of the last matching
                    // script element.
                    scriptRunner = DLRScriptSetup.LoadLanguage(t, globals);
                    s.ScriptRunner = scriptRunner;


                    scripts.Add(s);
                    scriptCount = scripts.Count - 1;

                    string t2 = (string)n.GetProperty("Text");
                    object src = n.GetProperty("src");
                    // Text is read from the Text property, then innerText, then textContent,
                    // stopping at the first non-empty one.
                    if (t2 == null || t2.Length == 0)
                        t2 = (string)n.GetProperty("innerText");
                    if (t2 == null || t2.Length == 0)
                        t2 = (string)n.GetProperty("textContent");
                    scripts[scriptCount].InlineScript = t2;
                    scripts[scriptCount].InlineScriptID = t + scriptCount.ToString();
                    scripts[scriptCount].ScriptID = "";
                    if ( src != null && src.ToString().Length != 0)
                    {
                        scripts[scriptCount].ScriptLoading = true;
                        scripts[scriptCount].ScriptID = src.ToString().Replace("\\","/").Split(new[] { '/' }).Last();
                        scripts[scriptCount].DoneLoading += new Action<bool>(checkDone);
                        scripts[scriptCount].LoadScriptFile(src.ToString(), GetBaseAddress().ToString());
                    }
                    else if (t2 != null && t2.Length != 0)
                    {
                        // Inline-only elements move their text into Script and clear the inline
                        // fields, so runScripts does not run the same code twice; an element with
                        // src keeps its text as InlineScript, which runs after the file.
                        scripts[scriptCount].ScriptLoading = false;
                        scripts[scriptCount].Script = t2;
                        scripts[scriptCount].ScriptID = t + scriptCount.ToString();
                        scripts[scriptCount].InlineScript = "";
                        scripts[scriptCount].InlineScriptID = "";
                     }
                }
            }

            isScanningForScripts = false;
            // Covers scans with no external files, where no DoneLoading event would ever start the
            // run.
            checkDone(true);
        }
       private void checkDone(bool obj)
       {
           if (readyToRunScripts()) runScripts();
       }
       private bool readyToRunScripts()
       {
           // Once scripts have run, later scans and load events never run them again.
           if (isScanningForScripts || ScriptsRan) return false;
           else
           {
               var q = from si in scripts where si.ScriptLoading select si;
               return q.Count() == 0;
           }
       }
       private void runScripts()
       {
           ScriptsRan = true;
           foreach (DLRScript.ScriptEngine.ScriptItem si in scripts)
           {
               if (si.Script.Trim().Length > 0)
                   runScript(si.ScriptRunner, si.Script, si.ScriptID);
               // The inline part runs even when empty, after the item's main script.
               runScript(si.ScriptRunner, si.InlineScript, si.InlineScriptID);
           }
           System.Windows.Browser.HtmlPage.Window.SetProperty("status", "");
       }    
       private void runScript(LanguageEngine runner, string scriptToRun, string scriptID)
       {
           // Recording the runner here makes GetEventHandlerFromScriptMethodName resolve names in
           // the engine that ran last.
           scriptRunner = runner;
            // Failures are shown with alert rather than thrown, so one failing script does not
            // stop the rest of the loop.
            Exception ex = scriptRunner.TryExpression(scriptToRun.Trim()+"\n", scriptID);
            if (ex != null)
            {
                alert("An error occurred:\n" + ex.Message);
                if (ex.StackTrace != null) alert("Here's the stacktrace:\n" + ex.StackTrace.ToString());
            }
        }
        Uri GetBaseAddress()
        {
            UriBuilder bu = new UriBuilder();
            bu.Scheme = document.DocumentUri.Scheme;
            bu.Host = document.DocumentUri.Host;
            bu.Port = document.DocumentUri.Port;
            // Keeps the path up to and including its last slash, e.g. /app/page.html becomes
            // /app/; UNC addresses use a single backslash as the path.
            if(!document.DocumentUri.IsUnc) bu.Path = document.DocumentUri.AbsolutePath.Substring(0, document.DocumentUri.AbsolutePath.LastIndexOf('/') + 1);
            else bu.Path = "\\";    

            return bu.Uri;
        }
        private Dictionary<string, object> SetGlobals() {
            Dictionary<string, object> globals = new Dictionary<string, object>();
            globals.Add("window", HtmlPage.Window);
            globals.Add("document", new DomDocument(document));
            globals.Add("jsapi", new DLRScript.ScriptEngine.DomHelper(this));
            // The type itself is exposed, not an instance, so scripts create their own request
            // objects.
            globals.Add("XmlHttpRequest", typeof(DomXmlHttpRequest));
            return globals;
        }
        public EventHandler GetEventHandlerFromScriptMethodName(string methodName) {
            return scriptRunner.GetEventHandlerFromScriptMethodName(methodName);
        }
        public void SetupScriptEnv()
        {
            ThisApp = (App)Application.Current;
            document = HtmlPage.Document;
        }

        public void alert(string Message)
        {
            HtmlPage.Window.Alert(Message);
        }
        public object eval(string fnCall)
        {
            return HtmlPage.Window.Eval(fnCall);
        }
        public int setTimeout(string fnCall, int Timeout)
        {
            // The call text is encoded as a JavaScript string literal, e.g. go("a") with 100
            // produces setTimeout("go(\"a\")", 100); the browser's timer handle comes back through
            // eval and is converted to int.
            return Convert.ToInt32(eval("setTimeout(\"" + System.Web.HttpUtility.JavaScriptStringEncode(fnCall) + "\", " + Timeout + ")"));
        }
        public void clearTimeout(int TimerHandle)
        {
            eval("clearTimeout(" + TimerHandle + ")");
        }
        public bool confirm(string Message)
        {
            return HtmlPage.Window.Confirm(Message);
        }
        public string prompt(string Message, string defaultText)
        {
            return HtmlPage.Window.Prompt(Message);
        }
    }
  
  
}
