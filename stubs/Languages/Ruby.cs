/*
 * Stand-in for IronRuby, which NuGet does not serve: the rb language (extension .rb) keeps the
 * sources it is handed and runs none of them (see KeptSourceContext), and DefineGlobalVariable
 * keeps the globals it is given.
 */
using System;
using System.Collections.Generic;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Hosting.Providers;
using Microsoft.Scripting.Runtime;
using Ruby.Runtime;

namespace Ruby
{
    public static class IronRuby
    {
        /// <summary>
        /// The LanguageContext of the runtime's rb language.
        /// </summary>
        public static RubyExecutionContext GetExecutionContext(ScriptRuntime runtime)
        {
            return (RubyExecutionContext)HostingHelpers.GetLanguageContext(runtime.GetEngineByFileExtension("rb"));
        }
    }
}

namespace Ruby.Runtime
{
    public class RubyExecutionContext : DlrStubs.KeptSourceContext
    {
        public RubyExecutionContext(ScriptDomainManager manager, IDictionary<string, object> options)
            : base(manager, options)
        {
            GlobalVariables = new Dictionary<string, object>();
        }

        public Dictionary<string, object> GlobalVariables { get; private set; }

        public void DefineGlobalVariable(string name, object value)
        {
            GlobalVariables[name] = value;
        }
    }
}
