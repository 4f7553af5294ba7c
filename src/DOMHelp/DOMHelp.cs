/*
 * Wraps the browser's HtmlWindow and an XML parse result in objects that scripts can use.
 * DomWindow forwards each method and property straight to the window it holds, which defaults to
 * the page's own window. Navigate wraps the window it gets back, so scripts keep the same
 * interface for a new window. XmlDoc turns a string into a parsed XDocument through fromString,
 * returning null instead of throwing when the text is not well-formed XML.
 */
using System;
using System.Windows.Browser;
using System.Xml.Linq;
using System.Windows.Threading;

namespace DLRScript.DOMHelp
{
    public class DomWindow
    {
        #region members
        HtmlWindow window;
        #endregion
        #region constructors
        public DomWindow()
        {
            // HtmlPage.Window is the browser window that hosts the plug-in page.
            window = HtmlPage.Window;
        }
        public DomWindow(HtmlWindow _window)
        {
            window = _window;
        }
        #endregion
        #region methods
        public void Alert(string msg)
        {
            window.Alert(msg);
        }
        public bool Confirm(string msg)
        {
            return window.Confirm(msg);
        }
        public bool AttachEvent(string eventName, EventHandler<HtmlEventArgs> handler)
        {
            return window.AttachEvent(eventName, handler);
        }
        public void DetachEvent(string eventName, EventHandler<HtmlEventArgs> handler)
        {
            window.DetachEvent(eventName, handler);
        }
        public object Eval(string command)
        {
            return window.Eval(command);
        }
        public object GetProperty(string name)
        {
            return window.GetProperty(name);
        }
        public object Invoke(string command, params object[] args)
        {
            return window.Invoke(command, args);
        }
        public object InvokeSelf(params object[] args)
        {
            return window.InvokeSelf(args);
        }
        /// <summary>
        /// The returned browser window gets its own wrapper, so later calls on the result act on
        /// that window rather than on this one.
        /// </summary>
        public DomWindow Navigate(Uri uri, string Target, string TargetFeatures)
        {
            return new DomWindow(window.Navigate(uri, Target, TargetFeatures));
        }
        public void NavigateToBookmark(string bookmark)
        {
            window.NavigateToBookmark(bookmark);
        }
        public string Prompt(string prompt)
        {
            return window.Prompt(prompt);
        }
        public void SetProperty(string name, object value)
        {
            window.SetProperty(name, value);
        }
        #endregion
        #region properties
        public string CurrentBookmark
        {
            get
            {
                return window.CurrentBookmark;
            }
            set
            {
                window.CurrentBookmark = value;
            }
        }
        /// <summary>
        /// Exposes the window's Dispatcher, through which work can be queued onto the thread that
        /// owns the page.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get
            {
                return window.Dispatcher;
            }
        }
        public object ManagedObject
        {
            get
            {
                return window.ManagedObject;
            }
        }
        #endregion
    }

    public class XmlDoc
    {
        private XDocument doc;
        /// <summary>
        /// Any exception from parsing is swallowed and reported as null, so callers must check the
        /// result.
        /// </summary>
        public static XmlDoc fromString(string _result)
        {
            try
            {
                XmlDoc newdoc = new XmlDoc();
                newdoc.parseString(_result);
                return newdoc;
            }
            catch
            {
            }
            return null;
        }
        private void parseString(string _result)
        {
            doc = XDocument.Parse(_result);
        }
    }
}
