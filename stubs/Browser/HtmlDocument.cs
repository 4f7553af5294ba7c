/*
 * Stand-in for Silverlight's System.Windows.Browser.HtmlDocument, HtmlElement and
 * HtmlElementCollection over an AngleSharp document. Each AngleSharp element has one HtmlElement,
 * so events attached through one lookup can be detached through another. Style attributes are
 * kept in the element's style attribute under their CSS names (backgroundColor is
 * background-color), with values as given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;

namespace System.Windows.Browser
{
    /// <summary>
    /// This stub has no Body, Cookies, QueryString or Submit, all of which Silverlight's
    /// HtmlDocument offers.
    /// </summary>
    public class HtmlDocument : HtmlObject
    {
        private readonly IDocument document;

        internal HtmlDocument(IDocument document)
            : base(document)
        {
            this.document = document;
        }

        public Uri DocumentUri { get { return new Uri(document.DocumentUri); } }

        public HtmlElement DocumentElement { get { return HtmlElement.For(document.DocumentElement); } }

        public HtmlElement GetElementById(string id)
        {
            return HtmlElement.For(document.GetElementById(id));
        }

        public HtmlElementCollection GetElementsByTagName(string tagName)
        {
            return new HtmlElementCollection(document.GetElementsByTagName(tagName));
        }

        public HtmlElement CreateElement(string tagName)
        {
            return HtmlElement.For(document.CreateElement(tagName));
        }

        /// <summary>
        /// Host side: the document's HTML as it stands now.
        /// </summary>
        public string Html { get { return document.DocumentElement.OuterHtml; } }
    }

    public class HtmlElement : HtmlObject
    {
        private static readonly ConditionalWeakTable<IElement, HtmlElement> wrappers = new ConditionalWeakTable<IElement, HtmlElement>();
        private readonly IElement element;

        private HtmlElement(IElement element)
            : base(element)
        {
            this.element = element;
        }

        internal static HtmlElement For(IElement element)
        {
            if (element == null)
                return null;
            return wrappers.GetValue(element, e => new HtmlElement(e));
        }

        public string TagName { get { return element.LocalName; } }

        /// <summary>
        /// Id can only be read in this stub, unlike Silverlight, where HtmlElement.Id can also be
        /// set.
        /// </summary>
        public string Id { get { return element.Id; } }

        public HtmlElement Parent { get { return For(element.ParentElement); } }

        public HtmlElementCollection Children { get { return new HtmlElementCollection(element.Children); } }

        public string GetAttribute(string name)
        {
            return element.GetAttribute(name);
        }

        public void SetAttribute(string name, string value)
        {
            element.SetAttribute(name, value);
        }

        public void AppendChild(HtmlElement child)
        {
            element.AppendChild(child.element);
        }

        public void RemoveChild(HtmlElement child)
        {
            element.RemoveChild(child.element);
        }

        public void Focus()
        {
            IHtmlElement html = element as IHtmlElement;
            if (html != null)
                html.DoFocus();
        }

        public string GetStyleAttribute(string name)
        {
            string css = CssName(name);
            foreach (KeyValuePair<string, string> style in Styles())
                if (style.Key == css)
                    return style.Value;
            return null;
        }

        public void SetStyleAttribute(string name, string value)
        {
            string css = CssName(name);
            List<KeyValuePair<string, string>> styles = Styles();
            int at = styles.FindIndex(s => s.Key == css);
            if (at == -1)
                styles.Add(new KeyValuePair<string, string>(css, value));
            else
                styles[at] = new KeyValuePair<string, string>(css, value);
            SetStyles(styles);
        }

        public void RemoveStyleAttribute(string name)
        {
            string css = CssName(name);
            List<KeyValuePair<string, string>> styles = Styles();
            styles.RemoveAll(s => s.Key == css);
            SetStyles(styles);
        }

        private static string CssName(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name)
            {
                if (char.IsUpper(c))
                    sb.Append('-').Append(char.ToLowerInvariant(c));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private List<KeyValuePair<string, string>> Styles()
        {
            List<KeyValuePair<string, string>> styles = new List<KeyValuePair<string, string>>();
            string attribute = element.GetAttribute("style") ?? "";
            foreach (string declaration in attribute.Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon > 0)
                    styles.Add(new KeyValuePair<string, string>(declaration.Substring(0, colon).Trim(), declaration.Substring(colon + 1).Trim()));
            }
            return styles;
        }

        private void SetStyles(List<KeyValuePair<string, string>> styles)
        {
            if (styles.Count == 0)
                element.RemoveAttribute("style");
            else
                element.SetAttribute("style", string.Join("; ", styles.Select(s => s.Key + ": " + s.Value)));
        }
    }

    public class HtmlElementCollection : IEnumerable<HtmlElement>
    {
        private readonly List<HtmlElement> elements;

        internal HtmlElementCollection(IEnumerable<IElement> elements)
        {
            this.elements = elements.Select(HtmlElement.For).ToList();
        }

        public IEnumerator<HtmlElement> GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
