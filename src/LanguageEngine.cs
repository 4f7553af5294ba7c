/*
 * Wraps one hosting script engine so that callers can run source text against the runtime's shared
 * globals and get an exception back instead of a throw. TryExpression compiles the text with a
 * listener that collects compiler errors, then executes it against engine.Runtime.Globals. On
 * failure it folds the collected errors into one readable exception. MakeCall builds a call
 * statement as text, and GetEventHandlerFromScriptMethodName runs that statement through
 * TryExpression, so a subclass that overrides either method also changes how event handlers call
 * scripts.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using Microsoft.Scripting.Runtime;
using DLRScript.ScriptEngine;

namespace DLRScript
{
    /// <summary>
    /// Base class for a script engine. 
    /// Inherit from this class to implement enhanced versions
    /// for the specific script engine you are interested in.
    /// </summary>
    public class LanguageEngine
    {
        /// <summary>
        /// A list of languages that are currently supported
        /// </summary>
        public static string[] AvailableLanguages = new string[] { "dlrpython", "dlrjscript", "dlrruby" };

        #region script engine
        /// <summary>
        /// The hosting engine that every compile and run goes through; subclasses read it directly.
        /// </summary>
        protected Microsoft.Scripting.Hosting.ScriptEngine engine;
        protected string longName;
        /// <summary>
        /// Appended to the script id to name each source, so id "main" with short name "py" gives
        /// the source name "main_py".
        /// </summary>
        protected string shortName;
        private ScriptScope scope = null;
        #endregion
        #region Constructors
        /// <summary>
        /// Constructs a Language Engine with a specified script engine, language configuration, language name and unique script id
        /// </summary>
        /// <param name="Engine">Script Engine Instance</param>
        /// <param name="setup_code">Setup Code containing Language configuration parameters and setup code</param>
        /// <param name="LongName">Name of the Engine's language</param>
        /// <param name="ShortName">short name or ID for the language</param>
        public LanguageEngine(Microsoft.Scripting.Hosting.ScriptEngine Engine, string setup_code, string LongName, string ShortName)
        {
            engine = Engine;
            longName = LongName;
            shortName = ShortName;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Accessor for the script engine
        /// </summary>
        public Microsoft.Scripting.Hosting.ScriptEngine ScriptingEngine { get { return engine; } }
        #endregion
        #region Functions

        public void MakePrompt(string style, bool initial)
        {

            
        }
        /// <summary>
        /// Call a function with the supplied function name and parameters in the specified language
        /// </summary>
        /// <param name="functionName">name of function to make a call to</param>
        /// <param name="parms">array of all parameters to the function call</param>
        /// <returns>function call as a string compatible with this language</returns>
        public virtual string MakeCall(string functionName, params string[] parms)
        {
            // Builds the name, a space, the comma-joined arguments in parentheses, and a newline,
            // so "f" with "1" and "2" gives "f (1,2)\n" and no arguments give "f ()\n". The name
            // is trimmed but the arguments are inserted verbatim, so callers must pass them
            // already written as literals of the language.
            StringBuilder sb = new StringBuilder(functionName.Trim());
            sb.Append(" (");
            bool first = true;
            foreach (string s in parms)
            {
                if (!first) sb.Append(",");
                sb.Append(s);
                first = false;
            }
            sb.Append(")\n");
            return sb.ToString();
        }
        /// <summary>
        /// Execute a string of script in the specified language
        /// </summary>
        /// <param name="text">text to be executed as script</param>
        /// <returns>the exception raised by the script, or null if it ran</returns>
        public virtual Exception TryExpression(string text, string scriptid)
        {
            // Defaults to statement mode, so the text is treated as a sequence of statements
            // rather than a single expression.
            return TryExpression(text, scriptid, SourceCodeKind.Statements);
        }

        public virtual Exception TryExpression(string text, string scriptid, SourceCodeKind kind)
        {
            Exception e = null;
            DLRSErrorListener el = new DLRSErrorListener();
            ScriptSource source = null;

            try
            {
                CompilerOptions cmpOptions = engine.GetCompilerOptions();
                
                source = engine.CreateScriptSourceFromString(text, scriptid + "_" + shortName, kind);

                // Compiling with the listener records syntax errors in el.Errors, so the report
                // below can list every one of them, not only the exception thrown.
                CompiledCode cd = source.Compile(cmpOptions, el);
                // Runs against the runtime-wide globals, where DLRScriptSetup places the values
                // shared with scripts; definitions made here stay visible to later calls.
                cd.Execute(engine.Runtime.Globals);
                // Returning null signals success, so callers test the returned value rather than
                // catching.
                return null;
            }
            catch (Exception ex)
            {
                e = ex;
            }
            
            // When the listener recorded errors, they are combined into a new exception that wraps
            // the caught one as its inner exception; otherwise the caught exception is returned as
            // is. For example, two recorded errors give a message with two "script error
            // code:message" lines.
            if (el.Errors.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (DLRSErrorItem ei in el.Errors)
                {
                    sb.AppendFormat("script error {0}:{1} \n", ei.errorCode, ei.message);
                }
                e = new Exception("Following problems occured - \n" + sb.ToString(), e);
            }

            return e;
        }

        public virtual Exception TryExpressionWithoutListener(string text, string scriptid, SourceCodeKind kind)
        {
            Exception e = null;
            try
            {
                // Runs the source unit directly, without the error listener, so any failure comes
                // back as the raw exception.
                ScriptSource source = engine.CreateScriptSourceFromString(text, scriptid + "_" + shortName, kind);
                HostingHelpers.GetSourceUnit(source).Execute();
                return null;
            }
            catch (Exception ex)
            {
                e = ex;
            }
            return e;
        }
        /// <summary>
        /// Creates an event handler that calls the named script method
        /// </summary>
        /// <param name="methodName">name of the script method to call</param>
        /// <returns>an event handler running the call</returns>
        public virtual EventHandler GetEventHandlerFromScriptMethodName(string methodName)
        {
            // The call text is built once, when the handler is created; each event then runs it
            // under script id "command", and the returned exception is not used.
            string methodCall = MakeCall(methodName);
            return (sender, e) => this.TryExpression(methodCall, "command");
        }
        #endregion
    }
}
