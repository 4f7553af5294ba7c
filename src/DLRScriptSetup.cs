/*
 * Creates and caches one LanguageEngine per language name, injecting a dictionary of host objects
 * as script globals. LoadLanguage is the entry point: it lowercases the name, drops a
 * three-character prefix such as "dlr", and asks GetEngine for the matching engine. The result is
 * stored in EngineRepository, so later requests reuse it and the globals are applied only on the
 * first load. Each language receives its globals differently: Python and JavaScript through the
 * runtime globals, Ruby as global variables, and VB through the runtime globals.
 */
using System;
using System.Collections.Generic;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;

using IronPython;
using IronPython.Hosting;
using System.Windows.Browser;
using Ruby.Runtime;

using System.Windows;
using System.Windows.Controls;

namespace DLRScript
{
    /// <summary>
    /// Provides a static constructor to most language engines
    /// </summary>
    public class DLRScriptSetup
    {
        protected const string py_pre = @"
";
        /// <summary>
        /// Runs once on the JavaScript engine after it is created and binds top-level alert,
        /// prompt, confirm, setTimeout and clearTimeout to members of a global named jsapi, so the
        /// globals dictionary has to supply jsapi.
        /// </summary>
        protected const string js_pre = @"
alert=jsapi.alert;prompt=jsapi.prompt;confirm=jsapi.confirm;setTimeout=jsapi.setTimeout;clearTimeout=jsapi.clearTimeout;";
        protected const string vb_pre = @"
canvas.Background = wpf.RedBrush
r = new wpf.TextBlock()
r.Text = ""Click Me""
canvas.Children.Add(r)
r.FontSize = 100
wpf.SetPosition(r, 40, 60)
for i = 0 to 100 step 10
write(i)
next
";
        protected const string ruby_pre = @"
";
        /// <summary>
        /// Keyed by the lowercased full language name, such as "dlrpython"; a failed load stores
        /// null under that name.
        /// </summary>
        public static Dictionary<string, LanguageEngine> EngineRepository = new Dictionary<string, LanguageEngine>();
        /// <summary>
        /// One shared runtime serves the Ruby, JavaScript and VB engines; Python uses
        /// its own engine from Python.CreateEngine() instead.
        /// </summary>
        private static ScriptRuntime RT = new ScriptRuntime(DlrStubs.StubLanguages.CreateRuntimeSetup());
        /// <summary>
        /// GetEngine
        /// </summary>
        /// <param name="name">Name of the engine to return</param>
        /// <returns>LanguageEngine</returns>
        public static LanguageEngine GetEngine(string name, Dictionary<string,object> globals)
        {
            try
            {
                // name arrives with its prefix already removed, for example "python" from
                // "dlrpython". An unknown name, or any exception while building an engine, returns
                // null.
                if (name == "python")
                {
                    var pyEngine = Python.CreateEngine();
                    foreach (KeyValuePair<string, object> e in globals)
                    {
                        // Variables that already exist are left alone, so a global defined earlier
                        // keeps its value when another dictionary is applied.
                        if (!pyEngine.Runtime.Globals.ContainsVariable(e.Key))
                            pyEngine.Runtime.Globals.SetVariable(e.Key, e.Value); 
                    }
                    LanguageEngine le = new LanguageEngine(pyEngine, py_pre, "python", "py");
                    return le;
                }
                else if (name == "ruby")
                {
                    Microsoft.Scripting.Hosting.ScriptEngine rubyEngine = RT.GetEngineByFileExtension("rb");
                    RubyExecutionContext context = Ruby.IronRuby.GetExecutionContext(rubyEngine.Runtime);
                    foreach (KeyValuePair<string, object> e in globals)
                    {
                       // Ruby globals are defined without checking, so these overwrite any
                       // existing globals of the same name.
                       context.DefineGlobalVariable(e.Key, e.Value); 
                    }
                    return new RubyEngineHelper(rubyEngine, ruby_pre, "ruby", "rby", context);
                }
                else if (name == "jscript")
                {
                    var jsEngine = RT.GetEngineByFileExtension("js");
                    
                    foreach (KeyValuePair<string, object> e in globals)
                    {
                        if (!jsEngine.Runtime.Globals.ContainsVariable(e.Key))
                            jsEngine.Runtime.Globals.SetVariable(e.Key, e.Value); 
                    }
                    JSEngineHelper le = new JSEngineHelper(jsEngine, js_pre, "jscript", "js");
                    le.globals = globals;
                    // The prefix runs under script id "config_js", and its returned exception is
                    // not checked.
                    le.TryExpression(js_pre, "config_js");
                    return le;
                }
                else if (name == "vbx")
                {
                    var vbEngine = RT.GetEngineByFileExtension("vbx");
                    AddGlobalsToModule(globals, vbEngine);
                    return new VBEngineHelper(vbEngine, vb_pre, "vb", "vb");
                }
            }
            catch(Exception)
            {
            }
            return null;
        }

        private static void AddGlobalsToModule(Dictionary<string, object> globals, Microsoft.Scripting.Hosting.ScriptEngine engine)
        {
            AddGlobalsToModule(globals, engine, "");
        }
        private static void AddGlobalsToModule(Dictionary<string, object> globals, Microsoft.Scripting.Hosting.ScriptEngine engine, string prefix)
        {
            foreach (KeyValuePair<string, object> e in globals)
            {
                // Each entry is set in the runtime's globals under prefix plus key; the
                // two-argument overload passes an empty prefix, so keys keep their own names.
                engine.Runtime.Globals.SetVariable(prefix + e.Key, e.Value);
            }
        }

        public static bool IsAnAvailableScriptLanguage(string s)
        {
            // Compares the lowercased input against the list, so "DLRPython" matches but a bare
            // "python" does not.
            return (Array.IndexOf<string>(LanguageEngine.AvailableLanguages, s.ToLower()) != -1);
        }

        public static LanguageEngine LoadLanguage(string s,Dictionary<string,object> globals)
        {
            LanguageEngine le;
            if (EngineRepository.ContainsKey(s.ToLower()))
                le = EngineRepository[s.ToLower()];
            else
            {
                // Substring(3) removes the "dlr" part of names such as "dlrruby"; a name shorter
                // than three characters makes it throw.
                le = DLRScriptSetup.GetEngine(s.ToLower().Substring(3), globals);
                EngineRepository.Add(s.ToLower(), le);
            }
            return le;
        }
    }
}
