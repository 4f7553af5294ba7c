/*
 * Lets VB text start with a question mark, as in "?x", by removing that first character and
 * running the rest through the base TryExpression; other text passes through unchanged.
 */
using System;
using Microsoft.Scripting.Hosting;

namespace DLRScript
{
    public class VBEngineHelper : LanguageEngine
    {
        public VBEngineHelper(Microsoft.Scripting.Hosting.ScriptEngine Engine, string setup_code, string LongName, string ShortName)
            : base(Engine, setup_code, LongName, ShortName)
        {

        }

        public override Exception TryExpression(string text, string scriptid)
        {
            if (text.StartsWith("?")) return base.TryExpression(text.Substring(1, text.Length - 1), scriptid);
            else return base.TryExpression(text, scriptid);
        }
    }
}
