/*
 * Stand-in for the DLR languages that are not served and are not run here: IronRuby (see
 * RubyExecutionContext) and VBx (the vbx language, extension .vbx). Compiling keeps the source
 * it is handed, with its path and text, in CompiledSources; running it does nothing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Scripting;
using Microsoft.Scripting.Runtime;

namespace DlrStubs
{
    public class KeptSourceContext : LanguageContext
    {
        public KeptSourceContext(ScriptDomainManager manager, IDictionary<string, object> options)
            : base(manager)
        {
            CompiledSources = new List<SourceUnit>();
        }

        public List<SourceUnit> CompiledSources { get; private set; }

        public override ScriptCode CompileSourceCode(SourceUnit sourceUnit, CompilerOptions options, ErrorSink errorSink)
        {
            CompiledSources.Add(sourceUnit);
            return new KeptCode(sourceUnit);
        }

        private class KeptCode : ScriptCode
        {
            public KeptCode(SourceUnit sourceUnit)
                : base(sourceUnit)
            {
            }

            public override object Run(Scope scope)
            {
                return null;
            }
        }
    }
}
