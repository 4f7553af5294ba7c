/*
 * Gives scripts a small browser-style API, forwarding every call to the JsEnableSLControl it was
 * built with. Its member names match the functions that the JavaScript setup binds from jsapi.
 */
using System;
using Microsoft.Scripting;
using System.Windows.Controls;
using System.Windows.Browser;

namespace DLRScript.ScriptEngine
{
    public class DomHelper
    {
        public delegate void EventHandlerDelegate(object sender, EventArgs e);
        public delegate void getReturnVal(object result);
        JsEnableSLControl _applet = null;
        public DomHelper(JsEnableSLControl applet)
        {
            _applet = applet;
        }

        /// <summary>
        /// Scripts pass a method name and get back a .NET EventHandler that they can attach to
        /// events.
        /// </summary>
        public EventHandler createEventHandler(string methodName)
        {
            return _applet.GetEventHandlerFromScriptMethodName(methodName);
        }

        public void alert(string message)
        {
            _applet.alert(message);
        }

        public void eval(string fnCall)
        {
            _applet.eval(fnCall);
        }

        public int setTimeout(string fnCall, int timeout)
        {
            return _applet.setTimeout(fnCall, timeout);
        }

        public void clearTimeout(int TimerHandle)
        {
            _applet.clearTimeout(TimerHandle);
        }

        public bool confirm(string message)
        {
            return _applet.confirm(message);
        }

        public string prompt(string message)
        {
            // The one-argument prompt passes an empty string as the default text.
            return _applet.prompt(message, "");
        }

        public string prompt(string message, string defaultText)
        {
            return _applet.prompt(message, defaultText);
        }
    }
}
