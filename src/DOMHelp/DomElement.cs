/*
 * Wraps Silverlight's HtmlElement in a script-facing object whose lower-case members mirror
 * browser DOM calls, each forwarding straight to the wrapped element. Navigation members (parent,
 * children) build new DomElement wrappers on every access instead of caching them, while the style
 * wrapper is created once in the constructor.
 */
using System.Collections.Generic;
using System.Windows.Browser;

namespace DLRScript.DOMHelp
{
    public class DomElement : DomNode
    {
        HtmlElement elem;
        DomStyle _style;
        /// <summary>
        /// The element also goes to the DomNode base, where the text member used by the DomNode
        /// overload of appendChild comes from.
        /// </summary>
        public DomElement(HtmlElement element):base(element) {
            elem = element;
            _style = new DomStyle(element);
        }
        public DomStyle style { get { return _style; } }
        public string getStyleAttribute(string styleName) { return elem.GetStyleAttribute(styleName); }
        public void setStyleAttribute(string styleName, string value) { elem.SetStyleAttribute(styleName, value); }
        public void removeStyleAttribute(string styleName) { elem.RemoveStyleAttribute(styleName); }
        public string getAttribute(string attributeName) { return elem.GetAttribute(attributeName); }
        public void setAttribute(string attributeName, string value) { elem.SetAttribute(attributeName, value); }
        public string getTagName() { return tagName; }
        public string tagName { get { return elem.TagName; } }
        public HtmlElement getElement() { return Element; }
        public HtmlElement Element { get { return elem; } }
        public string getID() { return ID; }
        public string ID { get { return elem.Id; } }
        public DomElement getParent() { return parent; }
        /// <summary>
        /// Returns null for a root element; otherwise a fresh wrapper, so two reads give different
        /// wrapper objects over the same HtmlElement.
        /// </summary>
        public DomElement parent
        {
            get
            {
                if(elem.Parent != null) return new DomElement(elem.Parent);
                else return null;
            }
        }
        public List<DomElement> getChildren() { return children; }
        public List<DomElement> children { get { return HtmlElementCollectionToList(elem.Children); } }
        /// <summary>
        /// Returns the argument rather than a new wrapper, so calls can chain on the appended
        /// child.
        /// </summary>
        public DomElement appendChild(DomElement e) { elem.AppendChild(e.Element); return e; }
        public void removeChild(DomElement childElem) { elem.RemoveChild(childElem.Element); }
        public void focus() { elem.Focus(); }
        public static List<DomElement> HtmlElementCollectionToList(HtmlElementCollection elems) {
            List<DomElement> e = new List<DomElement>();
            foreach (HtmlElement s in elems)
                e.Add(new DomElement(s));
            return e;
        }
        /// <summary>
        /// Unlike the DomElement overload, this one does not touch the element tree: it
        /// concatenates the child's text onto this element's text and hands the child back.
        /// </summary>
        public override DomNode appendChild(DomNode newChild) {
            text += newChild.text;
            return newChild;
        }
    }
}
