/*
 * Turns managed calls to alert, eval, setTimeout, clearTimeout, confirm and prompt into events
 * that page script can subscribe to, with each call's arguments wrapped in a scriptable EventArgs.
 * For calls that return a value, the method raises its event and then returns a field that only
 * the matching set...Result method writes. A handler must therefore call that setter before it
 * returns, or the previous call's result comes back. When no handler is attached, the method
 * returns a fixed default instead: an empty string, -1 or false. ScriptEnvironmentLoaded sets
 * IsLoaded and then runs the handlers added through JScriptHook_Setup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;

namespace DomApi
{
    [ScriptableType]
    public class JSHookApi
    {
        public delegate void JSHookLoadEvent();

        public const string JSSCRIPTABLEOBJECT = "JSHooks";
        protected HtmlDocument document;
        [ScriptableMember]
        public event EventHandler<SingleStringParam> jsAlert;
        /// <summary>
        /// Kept across calls and overwritten only by setEvalResult. If a handler never calls
        /// setEvalResult, eval keeps returning the last value stored.
        /// </summary>
        private string lastEvalResult = "";
        [ScriptableMember]
        public event EventHandler<SingleStringParam> jsEval;
        /// <summary>
        /// Starts at -1, the same value setTimeout returns when no handler is attached. A caller
        /// therefore cannot tell "no handler" apart from a handler that reported -1.
        /// </summary>
        private int lastSetTimeoutResult = -1;
        [ScriptableMember]
        public event EventHandler<SetTimeoutParams> jsSetTimeout;
        [ScriptableMember]
        public event EventHandler<ClearTimeoutParams> jsClearTimeout;
        private bool lastConfirmResult = false;
        [ScriptableMember]
        public event EventHandler<SingleStringParam> jsConfirm;
        private string lastPromptResult = "";
        [ScriptableMember]
        public event EventHandler<DoubleStringParam> jsPrompt;

        /// <summary>
        /// This event is private but is exposed for adding and removing handlers through the
        /// JScriptHook_Setup accessor.
        /// </summary>
        private event JSHookLoadEvent JSHookLoad;
        private bool m_IsLoaded;

        /// <summary>
        /// The document is captured once from HtmlPage.Document here. IsLoaded stays false until
        /// script calls ScriptEnvironmentLoaded.
        /// </summary>
        public JSHookApi()
        {
            document = HtmlPage.Document;
            this.IsLoaded = false;
        }

        #region Script Functions

        public void alert(string Message)
        {
            if (jsAlert != null)
            {
                jsAlert(this, new SingleStringParam(Message));
            }
        }

        /// <summary>
        /// The handler receives fnCall in Param1 and is expected to report back through
        /// setEvalResult while it is still running.
        /// </summary>
        public string eval(string fnCall)
        {
            if (jsEval != null)
            {
                jsEval(this, new SingleStringParam(fnCall));
                return lastEvalResult;
            }
            else
                return "";
        }

        [ScriptableMember]
        public virtual void setEvalResult(string result)
        {
            this.lastEvalResult = result;
        }

        /// <summary>
        /// Returns the handle that the handler stored through setSetTimeoutResult. That handle is
        /// what clearTimeout later passes back in ClearTimeoutParams.
        /// </summary>
        public int setTimeout(string fnCall, int Timeout)
        {
            if (jsSetTimeout != null)
            {
                jsSetTimeout(this, new SetTimeoutParams(fnCall, Timeout));
                return this.lastSetTimeoutResult;
            }
            else
                return -1;
        }

        [ScriptableMember]
        public virtual void setSetTimeoutResult(int result)
        {
            this.lastSetTimeoutResult = result;
        }

        /// <summary>
        /// Returns nothing and does nothing when no handler is attached.
        /// </summary>
        public void clearTimeout(int TimerHandle)
        {
            if (jsClearTimeout != null)
                jsClearTimeout(this, new ClearTimeoutParams(TimerHandle));
        }

        public bool confirm(string Message)
        {
            if (jsConfirm != null)
            {
                jsConfirm(this, new SingleStringParam(Message));
                return lastConfirmResult;
            }
            else
                return false;
        }

        [ScriptableMember]
        public virtual void setConfirmResult(bool result)
        {
            this.lastConfirmResult = result;
        }

        /// <summary>
        /// The handler receives Message in Param1 and defaultText in Param2. Without a handler,
        /// defaultText is ignored and an empty string is returned.
        /// </summary>
        public string prompt(string Message, string defaultText)
        {
            if (jsPrompt != null)
            {
                jsPrompt(this, new DoubleStringParam(Message, defaultText));
                return lastPromptResult;
            }
            else
                return "";
        }

        [ScriptableMember]
        public virtual void setPromptResult(string result)
        {
            this.lastPromptResult = result;
        }

        #endregion

        /// <summary>
        /// The base version always returns null; a subclass can override it to map a method name to
        /// a handler.
        /// </summary>
        public virtual EventHandler GetEventHandlerFromScriptMethodName(string methodName)
        {
            return null;
        }
        public bool IsLoaded
        {
            get { return m_IsLoaded; }
            set { m_IsLoaded = value; }
        }

        [ScriptableMember()]
        public void ScriptEnvironmentLoaded()
        {
            // IsLoaded is set before the handlers run, so every handler already sees it as true.
            this.IsLoaded = true;
            if (JSHookLoad != null)
                JSHookLoad();
        }

        public event JSHookLoadEvent JScriptHook_Setup
        {
            add { JSHookLoad += value; }
            remove { JSHookLoad -= value; }
        }

        public void RegisterSupportTypes()
        {
            
        }
    }

    /// <summary>
    /// Param1 is writable from script, but none of the methods above read it back after raising
    /// their event.
    /// </summary>
    [ScriptableType]
    public class SingleStringParam : EventArgs
    {
        [ScriptableMember]
        public string Param1
        {
            get { return stringVal; }
            set { stringVal = value; }
        }

        private string stringVal = "";
        public SingleStringParam(string sVal)
        {
            stringVal = sVal;
        }
    }


    [ScriptableType]
    public class DoubleStringParam : EventArgs
    {
        [ScriptableMember]
        public string Param1
        {
            get { return stringVal; }
            set { stringVal = value; }
        }

        [ScriptableMember]
        public string Param2
        {
            get { return stringVal2; }
            set { stringVal2 = value; }
        }

        private string stringVal = "";
        private string stringVal2 = "";

        public DoubleStringParam(string sVal, string sVal2)
        {
            stringVal = sVal;
            stringVal2 = sVal2;
        }
    }

    [ScriptableType]
    public class SingleIntParam : EventArgs
    {
        [ScriptableMember]
        public int Param1
        {
            get { return intVal; }
            set { intVal = value; }
        }

        private int intVal = 0;

        public SingleIntParam(int iVal)
        {
            intVal = iVal;
        }
    }

    [ScriptableType]
    public class SetTimeoutParams : EventArgs
    {

        private string fnCall;
        private int timeout;


        [ScriptableMember]
        public string Param1
        {
            get { return fnCall; }
            set { fnCall = value; }
        }

        [ScriptableMember]
        public int Param2
        {
            get { return timeout; }
            set { timeout = value; }
        }

        public SetTimeoutParams(string fn, int Timeout)
        {
            fnCall = fn;
            timeout = Timeout;
        }
    }

    [ScriptableType]
    public class ClearTimeoutParams : EventArgs
    {

        private int timerHandle;

        [ScriptableMember]
        public int Param1
        {
            get { return timerHandle; }
            set { timerHandle = value; }
        }

        public ClearTimeoutParams(int TimerHandle)
        {
            timerHandle = TimerHandle;
        }
    }
}
