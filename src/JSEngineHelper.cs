/*
 * Adapts LanguageEngine for JavaScript. Calls built by MakeCall end with a semicolon, and the
 * globals dictionary set by DLRScriptSetup is kept so it can be copied into scopes.
 * TryExpression_nowork records each compiled source by script id in sourceCodeUnits and runs it;
 * on failure it uses that record to turn the engine's formatted error into a message that quotes
 * the failing line. The scope fields hold the globals once they are loaded, and they are filled
 * only while the scope is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using Microsoft.Scripting;
using Microsoft.Scripting.Utils;
using Microsoft.Scripting.Ast;
using DLRScript.ScriptEngine;
using Microsoft.Scripting.Runtime;

namespace DLRScript
{
    public class JSEngineHelper : LanguageEngine
    {
        /// <summary>
        /// Assigned by DLRScriptSetup.GetEngine right after construction; it must be set before
        /// loadupScope runs, because that method iterates over it.
        /// </summary>
        public Dictionary<string, object> globals { get; set; }
        Scope scriptscope = null;
        private Scope scope = null;

        /// <summary>
        /// Keyed by the bare script id, without the "_js" suffix added to source names, which is
        /// why the error handler strips three characters before looking up an entry.
        /// </summary>
        private Dictionary<string, ScriptSource> sourceCodeUnits = new Dictionary<string, ScriptSource>();

        public JSEngineHelper(Microsoft.Scripting.Hosting.ScriptEngine Engine, string config, string LongName, string ShortName)
            : base(Engine, config, LongName, ShortName) { }

        public Exception TryExpression_nowork(string text, string scriptid, SourceCodeKind kind)
        {
            Exception e = null;
            ScriptSource source = null;
            SourceUnit sourceUnit = null;
            // Whatever kind the caller passes, the text is always run as interactive code.
            kind = SourceCodeKind.InteractiveCode;

            try
            {
                //trap error messages by redirecting to output stream
                System.IO.MemoryStream outStream = new System.IO.MemoryStream();
                System.IO.TextWriter outAltWriter = new System.IO.StringWriter();
                engine.Runtime.IO.SetErrorOutput(outStream, outAltWriter);

                // Get compiler options
                CompilerOptions cmpOptions = engine.GetCompilerOptions();

                // Execute the expression
                source = engine.CreateScriptSourceFromString(text, scriptid + "_" + shortName, kind);
                // A later run with the same id replaces the earlier entry, so error lines are
                // looked up in the latest text.
                sourceCodeUnits[scriptid] = source;
                sourceUnit = HostingHelpers.GetSourceUnit(source);

                //compile first to find out if there are errors
                source.Compile(cmpOptions);

                if (scriptscope == null)
                {
                    scriptscope = new Scope();
                }
                // The globals are copied only while the scope holds no items, so they are loaded
                // once.
                if (isScopeEmpty)
                {
                    loadupScope(); //only once
                }

                System.Console.WriteLine(engine.Operations.GetMemberNames(sourceUnit));
                sourceUnit.Execute(scriptscope);
                return null;
            }
            catch (Exception ex)
            {
                // Parses the formatted message by position. For "abc_js (3,5): msg", the first
                // word is "abc_js", skipping two characters gives "3,5): msg", the text before ")"
                // is "3,5", so errLine is 3 and errChar is 5. Removing the last three characters
                // gives the key "abc" for the source lookup. When no line number can be read,
                // errLine stays 0 and the original exception is returned.
                var m = HostingHelpers.GetLanguageContext(engine).FormatException(ex);
                var errorScript = m.Split(' ')[0];
                var restOfError = m.Substring(errorScript.Length + 2);
                var errtext = restOfError.Split(')')[0];

                int errLine = 0;
                var parts = errtext.Split(',');
                int.TryParse(parts[0], out errLine);
                int errChar = 1;
                if (parts.Length > 1)
                    int.TryParse(parts[1], out errChar);

                if (errLine != 0)
                {
                    string srcline = sourceCodeUnits[errorScript.Substring(0, errorScript.Length - 3)].GetCodeLine(errLine);
                    e = new Exception(string.Format("Error in the following line of code (Script ID: {0} line:{1} position{2}) -\n{3}\nOriginal message was:{4}",
                        errorScript,errLine,errChar,srcline,ex.Message), ex);
                }
                else
                    e = ex;
            }
            return e;
        }

        #region Handling Scope
        /// <summary>
        /// True when there is no scope, or the scope has no items.
        /// </summary>
        private bool isScopeEmpty
        {
            get
            {
                return (scriptscope == null ||
                    ((ScopeStorage)scriptscope.Storage).GetItems() == null ||
                    ((ScopeStorage)scriptscope.Storage).GetItems().Count() == 0);
            }
        }

        private void loadupScope()
        {
            bool ise= isScopeEmpty;
            foreach (KeyValuePair<string, object> kvp in globals)
            {
                object v = null;
                // If the scope was empty at the start, every global is written; otherwise only
                // names not already present are written, so existing values are kept.
                if (ise || !((ScopeStorage)scriptscope.Storage).TryGetValue(kvp.Key, false, out v))
                    ((ScopeStorage)scriptscope.Storage).SetValue(kvp.Key, false, kvp.Value); 
            }
        }
        #endregion 
        public override string MakeCall(string functionName, params string[] parms)
        {
            // Appends a semicolon after the newline that the base MakeCall ends with, so "f" with
            // "1" gives "f (1)\n;".
            return base.MakeCall(functionName, parms) + ";";
        }
    }
}
