/*
 * Stand-in for the DLR's JScript language, which is not served: a LanguageContext for the names
 * jscript and js (extension .js) that runs JavaScript on Jint. Each context has one Jint engine,
 * so what one script defines stays for later scripts and event handlers. Compiling parses; a
 * syntax error goes to the ErrorSink with its line and column and raises SyntaxErrorException.
 * Running copies the scope's variables into the engine's globals and returns the completion value.
 */
using System;
using System.Collections.Generic;
using ParseErrorException = Acornima.ParseErrorException;
using Script = Acornima.Ast.Script;
using Jint;
using Jint.Runtime;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;

namespace DlrStubs
{
    public class JScriptContext : LanguageContext
    {
        private readonly Engine engine = new Engine();

        public JScriptContext(ScriptDomainManager manager, IDictionary<string, object> options)
            : base(manager)
        {
        }

        public override ScriptCode CompileSourceCode(SourceUnit sourceUnit, CompilerOptions options, ErrorSink errorSink)
        {
            try
            {
                return new JScriptCode(sourceUnit, engine, Engine.PrepareScript(sourceUnit.GetCode(), sourceUnit.Path));
            }
            catch (Exception prepare)
            {
                ParseErrorException e = prepare as ParseErrorException ?? prepare.InnerException as ParseErrorException;
                if (e == null)
                    throw;
                SourceLocation at = new SourceLocation(0, Math.Max(e.LineNumber, 1), e.Column + 1);
                SourceSpan span = new SourceSpan(at, at);
                errorSink.Add(sourceUnit, e.Description, span, 0, Severity.Error);
                throw new SyntaxErrorException(e.Description, sourceUnit, span, 0, Severity.Error);
            }
        }

        /// <summary>
        /// An error with a position reads "SOURCEPATH (LINE,COLUMN): MESSAGE".
        /// </summary>
        public override string FormatException(Exception exception)
        {
            SyntaxErrorException syntax = exception as SyntaxErrorException;
            if (syntax != null)
                return string.Format("{0} ({1},{2}): {3}", syntax.SourcePath, syntax.Line, syntax.Column, syntax.Message);
            JavaScriptException script = exception as JavaScriptException;
            if (script != null && script.Location.Start.Line > 0)
                return string.Format("{0} ({1},{2}): {3}", script.Location.SourceFile, script.Location.Start.Line, script.Location.Start.Column + 1, script.Message);
            return base.FormatException(exception);
        }

        private class JScriptCode : ScriptCode
        {
            private readonly Engine engine;
            private readonly Prepared<Script> script;

            public JScriptCode(SourceUnit sourceUnit, Engine engine, Prepared<Script> script)
                : base(sourceUnit)
            {
                this.engine = engine;
                this.script = script;
            }

            public override object Run(Scope scope)
            {
                ScopeStorage storage = scope.Storage as ScopeStorage;
                if (storage != null)
                {
                    foreach (KeyValuePair<string, object> variable in storage.GetItems())
                    {
                        Type type = variable.Value as Type;
                        if (type != null)
                            engine.SetValue(variable.Key, type);
                        else
                            engine.SetValue(variable.Key, variable.Value);
                    }
                }
                return engine.Evaluate(script).ToObject();
            }
        }
    }
}
