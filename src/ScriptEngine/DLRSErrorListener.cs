/*
 * Collects DLR compiler diagnostics into a list, so that more than the first one is kept.
 * LanguageEngine.TryExpression passes a DLRSErrorListener to Compile, then reads Errors and uses
 * each DLRSErrorItem's code and message to build its combined report.
 */
using System.Collections.Generic;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;


namespace DLRScript.ScriptEngine
{
    public class DLRSErrorListener : ErrorListener
    {
        #region Error collection
        private List<DLRSErrorItem> _Errors = new List<DLRSErrorItem>();
        public List<DLRSErrorItem> Errors { get { return _Errors; } }

        public override void ErrorReported(ScriptSource src, string msg, SourceSpan spn, int errCode, Severity severity)
        {
            // Adds one item per report, in the order the compiler raises them; the list is never
            // cleared, so each compile needs a fresh listener.
            Errors.Add(new DLRSErrorItem() 
            { 
                errorCode = errCode, 
                message = msg, 
                severity = severity, 
                source = src, 
                span = spn
            });
        }
        #endregion
    }
    
    public class DLRSErrorItem
    {
        public ScriptSource source { get; set; }
        public string message { get; set; }
        public SourceSpan span { get; set; }
        public int errorCode { get; set; }
        public Severity severity { get; set; }
    }
}
