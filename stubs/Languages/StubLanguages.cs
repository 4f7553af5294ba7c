/*
 * Stand-in for the language configuration that the plug-in's runtime was set up with: a
 * ScriptRuntimeSetup that names the stand-in JScript, Ruby and VBx languages of this folder.
 */
using System;
using Microsoft.Scripting.Hosting;

namespace DlrStubs
{
    public static class StubLanguages
    {
        public static ScriptRuntimeSetup CreateRuntimeSetup()
        {
            ScriptRuntimeSetup setup = new ScriptRuntimeSetup();
            setup.LanguageSetups.Add(new LanguageSetup(typeof(JScriptContext).AssemblyQualifiedName, "JScript", new[] { "jscript", "js" }, new[] { ".js" }));
            setup.LanguageSetups.Add(new LanguageSetup(typeof(Ruby.Runtime.RubyExecutionContext).AssemblyQualifiedName, "Ruby", new[] { "ruby", "rb" }, new[] { ".rb" }));
            setup.LanguageSetups.Add(new LanguageSetup(typeof(KeptSourceContext).AssemblyQualifiedName, "VBx", new[] { "vbx" }, new[] { ".vbx" }));
            return setup;
        }
    }
}
