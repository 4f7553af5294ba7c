/*
 * Runs script source through a DLR ScriptEngine for the page host, compiling each text with an
 * error listener and executing it in one scope that is created on first use and then kept, so
 * definitions from earlier scripts stay visible to later ones.
 */
using System;
using System.Text;
using Ruby.Runtime;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using Microsoft.Scripting.Runtime;
using Microsoft.Scripting;

namespace DLRScript
{
    public class RubyEngineHelper : LanguageEngine
    {
       RubyExecutionContext rubyExecCtxt;

       ScriptScope scope = null;

        public RubyEngineHelper(Microsoft.Scripting.Hosting.ScriptEngine Engine, string setup_code, string LongName, string ShortName, RubyExecutionContext RubyExecCtxt)
            : base(Engine, setup_code, LongName, ShortName)
        {
            rubyExecCtxt = RubyExecCtxt;
        }

        public override EventHandler GetEventHandlerFromScriptMethodName(string methodName)
        {
            // The handler ignores sender and event arguments and only calls the named script
            // method with no parameters.
            return new EventHandler((sender, e) =>
            {
                ExecCommand(methodName);
            });
        }


        public Exception TryExpression(string text, string scriptid, SourceCodeKind kind)
        {
            Exception ex = null;
            DLRScript.ScriptEngine.DLRSErrorListener errList = new DLRScript.ScriptEngine.DLRSErrorListener();
            try
            {
                CompilerOptions options = engine.GetCompilerOptions(); 
                ScriptSource src = engine.CreateScriptSourceFromString(text, scriptid + "_" + shortName, kind);
                CompiledCode code = src.Compile(options, errList);
                if (scope == null)
                {
                    scope = engine.Runtime.CreateScope();
                }
                code.Execute(scope);
                return null;
            }
            catch (Exception e)
            {
                ex = e;
            }
            // Reached only after an exception; errors gathered by the listener are listed in a new
            // exception that keeps the caught one as its inner exception.
            if (errList.Errors.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (DLRScript.ScriptEngine.DLRSErrorItem ei in errList.Errors)
                {
                    sb.AppendFormat("script error {0}:{1} \n",ei.errorCode, ei.message );
                }
                ex = new Exception("Following problems occured - \n" + sb.ToString(), ex);
            }
            return ex;
        }
        
        public void ExecCommand(string methodName)
        {
            // Builds a call expression, e.g. onClick becomes onClick(); any error returned by
            // TryExpression is discarded here.
            TryExpression(methodName + "()", "Script", SourceCodeKind.Expression);
        }
   }
}
