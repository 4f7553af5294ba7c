/*
 * Gives scripts a uniform view of a page element held as an HtmlObject: events, string properties,
 * and a text property that tries several property names in turn. DomObject holds the node and
 * forwards every call to it. DomNode adds appendChild, which in this class always throws.
 */
using System;
using System.Windows.Browser;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

namespace DLRScript.DOMHelp
{
    public class DomObject
    {
        HtmlObject node;

        public DomObject(HtmlObject htmlNode)
        {
            node = htmlNode;
        }

        public void attachEvent(string eventName, EventHandler eh)
        {
            node.AttachEvent(eventName, eh);
        }

        public void detachEvent(string eventName, EventHandler eh)
        {
            node.DetachEvent(eventName, eh);
        }

        public string getProperty(string propName)
        {
            // The cast expects a string or null, so a property of any other type throws here;
            // getPropertyObject returns the raw object instead.
            return (string)node.GetProperty(propName);
        }

        public void setProperty(string propName, string value)
        {
            node.SetProperty(propName, value);
        }

        public string text
        {
            get
            {
                // Reads "Text", then "innerText", then "textContent", and returns the first
                // non-empty value; if all three are null or empty, the result is "".
                string s = (string)node.GetProperty("Text");
                if (s != null && s.Length > 0) return s;

                s = (string)node.GetProperty("innerText");
                if (s != null && s.Length > 0) return s;

                s = (string)node.GetProperty("textContent");
                if (s != null && s.Length > 0) return s;

                return "";
            }
            set
            {
                // Writes all three names, so a later read finds the value under whichever name the
                // element supports.
                setProperty("Text", value);
                setProperty("innerText", value);
                setProperty("textContent", value);
            }
        }

        /// <summary>
        /// Method forms of the text property, for callers that invoke methods rather than
        /// properties.
        /// </summary>
        public string gettext()
        {
            return this.text;
        }

        public void settext(string value)
        {
            this.text = value;
        }

        public object getPropertyObject(string propName)
        {
            return node.GetProperty(propName);
        }
    }

    public class DomNode : DomObject
    {
        public DomNode(HtmlObject obj)
            : base(obj)
        { }

        public virtual DomNode appendChild(DomNode newChild)
        {
            // Always throws in this class, so only a subclass that overrides it can append
            // children.
            throw new Exception("Cannot appendChild to a node which is not an element");
        }
    }

}
