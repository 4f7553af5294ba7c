/*
 * Stand-in for Silverlight's System.Windows.Browser.HtmlObject, the base of the browser's window,
 * document and elements, over an AngleSharp event target. Events are AngleSharp listeners;
 * "onclick" and "click" name the same event. GetProperty and SetProperty read and write an
 * element's text under "textContent" and "innerText", and its attribute of that name otherwise.
 * Also the plain types ScriptableTypeAttribute, ScriptableMemberAttribute and HtmlEventArgs.
 */
using System;
using System.Collections.Generic;
using AngleSharp.Dom;
using AngleSharp.Dom.Events;

namespace System.Windows.Browser
{
    public class HtmlObject
    {
        private readonly IEventTarget target;
        private readonly Dictionary<KeyValuePair<string, Delegate>, DomEventHandler> listeners = new Dictionary<KeyValuePair<string, Delegate>, DomEventHandler>();

        internal HtmlObject(IEventTarget target)
        {
            this.target = target;
        }

        public bool AttachEvent(string eventName, EventHandler handler)
        {
            return Attach(eventName, handler, (sender, e) => handler(this, EventArgs.Empty));
        }

        public bool AttachEvent(string eventName, EventHandler<HtmlEventArgs> handler)
        {
            return Attach(eventName, handler, (sender, e) => handler(this, new HtmlEventArgs()));
        }

        public void DetachEvent(string eventName, EventHandler handler)
        {
            Detach(eventName, handler);
        }

        public void DetachEvent(string eventName, EventHandler<HtmlEventArgs> handler)
        {
            Detach(eventName, handler);
        }

        /// <summary>
        /// A target that is not an element gives null, and any name but textContent and innerText
        /// reads the element's attribute, unlike Silverlight, which reads the browser object's
        /// script property of that name.
        /// </summary>
        public virtual object GetProperty(string name)
        {
            IElement element = target as IElement;
            if (element == null)
                return null;
            if (name == "textContent" || name == "innerText")
                return element.TextContent;
            return element.GetAttribute(name);
        }

        public virtual void SetProperty(string name, object value)
        {
            IElement element = target as IElement;
            if (element == null)
                return;
            if (name == "textContent" || name == "innerText")
                element.TextContent = value == null ? "" : value.ToString();
            else
                element.SetAttribute(name, value == null ? null : value.ToString());
        }

        /// <summary>
        /// Host side: dispatches the named event, such as "load" or "click", to this object.
        /// </summary>
        public void DispatchEvent(string eventName)
        {
            target.Dispatch(new Event(EventName(eventName), true, true));
        }

        private static string EventName(string eventName)
        {
            return eventName.StartsWith("on") ? eventName.Substring(2) : eventName;
        }

        private bool Attach(string eventName, Delegate handler, DomEventHandler listener)
        {
            KeyValuePair<string, Delegate> key = new KeyValuePair<string, Delegate>(EventName(eventName), handler);
            if (listeners.ContainsKey(key))
                return false;
            listeners[key] = listener;
            target.AddEventListener(key.Key, listener);
            return true;
        }

        private void Detach(string eventName, Delegate handler)
        {
            KeyValuePair<string, Delegate> key = new KeyValuePair<string, Delegate>(EventName(eventName), handler);
            DomEventHandler listener;
            if (listeners.TryGetValue(key, out listener))
            {
                listeners.Remove(key);
                target.RemoveEventListener(key.Key, listener);
            }
        }
    }

    /// <summary>
    /// Empty in this stub, unlike Silverlight, whose HtmlEventArgs carries the event's type,
    /// source, mouse position and key.
    /// </summary>
    public class HtmlEventArgs : EventArgs
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ScriptableTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// This stub has no ScriptAlias, unlike Silverlight's ScriptableMemberAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ScriptableMemberAttribute : Attribute
    {
    }
}
