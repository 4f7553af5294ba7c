/*
 * Checks the engines that DLRScriptSetup.LoadLanguage returns for the page's languages and for an
 * unknown name. The tests read the fixture's LoadOutput for what the page's own blocks printed
 * while loading. They then load the same engines again to build handlers or run code, and use
 * Capture to collect the alerts. The Ruby and VBx checks look into the language contexts'
 * CompiledSources to see exactly what source text was compiled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Browser;
using DlrStubs;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting.Providers;
using Ruby.Runtime;
using Xunit;

namespace DLRScript.Tests
{
    [Collection("page")]
    public class LanguageTests
    {
        private readonly BrowserPage page;

        public LanguageTests(BrowserPage page)
        {
            this.page = page;
        }

        [Fact]
        public void JScriptBlocksUseThePageAndShareTheirFunctions()
        {
            // LoadOutput is captured once, in the fixture constructor, so these checks depend on
            // the page's script blocks and not on this test.
            Assert.Contains("alert: js made DLRScript.DOMHelp.DomXmlHttpRequest\n", page.LoadOutput);
            Assert.Contains("alert: js twice laterlater\n", page.LoadOutput);
            Assert.Equal("yes", HtmlPage.Document.GetElementById("title").GetAttribute("data-js"));
            LanguageEngine js = DLRScriptSetup.LoadLanguage("dlrjscript", null);
            // The handler is built from the script function name clicked and invoked with no
            // sender, so the page's JScript function must still be reachable from the engine
            // loaded here.
            Assert.Equal("alert: js clicked\n", page.Capture("", () => js.GetEventHandlerFromScriptMethodName("clicked")(null, EventArgs.Empty)));
        }

        [Fact]
        public void JScriptErrorsNameTheirLineAndTryExpressionNoworkSeesTheGlobals()
        {
            Assert.Contains("alert: An error occurred:\nFollowing problems occured - \nscript error 0:Unexpected token ';' \n", page.LoadOutput);
            JSEngineHelper js = (JSEngineHelper)DLRScriptSetup.LoadLanguage("dlrjscript", null);
            Exception e = js.TryExpression_nowork("var a = 1;\nvar b = ;\n", "nowork", SourceCodeKind.Statements);
            Assert.StartsWith("Error in the following line of code (Script ID: nowork_js line:2 position9) -\nvar b = ;\n", e.Message);
            // A new helper on the same scripting engine gets its own globals dictionary, and its
            // entries are expected to be visible to the script as variables, so fromGlobals
            // resolves to "given".
            JSEngineHelper scoped = new JSEngineHelper(js.ScriptingEngine, "", "jscript", "js");
            scoped.globals = new Dictionary<string, object>() { { "fromGlobals", "given" } };
            string output = page.Capture("", () => e = scoped.TryExpression_nowork("alert('nowork ' + fromGlobals);", "scoped", SourceCodeKind.Statements));
            Assert.Null(e);
            Assert.EndsWith("alert: nowork given\n", output);
        }

        [Fact]
        public void RubyBlocksReachTheRubyContextWithTheGlobals()
        {
            LanguageEngine engine = DLRScriptSetup.LoadLanguage("dlrruby", null);
            RubyExecutionContext ruby = (RubyExecutionContext)HostingHelpers.GetLanguageContext(engine.ScriptingEngine);
            // Single fails unless exactly one compiled Ruby source contains puts.
            SourceUnit block = ruby.CompiledSources.Single(s => s.GetCode().Contains("puts"));
            Assert.Matches("^dlrruby[0-9]+_rby$", block.Path);
            // Ordinal ordering puts the capitalised XmlHttpRequest ahead of the lowercase names,
            // and the four keys must be the only globals.
            Assert.Equal(new[] { "XmlHttpRequest", "document", "jsapi", "window" }, ruby.GlobalVariables.Keys.OrderBy(k => k, StringComparer.Ordinal));
            // Calling the greet handler must compile the call text greet() as an Expression, and
            // that becomes the last compiled source.
            engine.GetEventHandlerFromScriptMethodName("greet")(null, EventArgs.Empty);
            Assert.Equal("greet()", ruby.CompiledSources.Last().GetCode());
            Assert.Equal(SourceCodeKind.Expression, ruby.CompiledSources.Last().Kind);
        }

        [Fact]
        public void VbxLoadsByNameAndUnknownNamesAreCachedAsNull()
        {
            Dictionary<string, object> globals = new Dictionary<string, object>() { { "vbWindow", HtmlPage.Window } };
            LanguageEngine vb = DLRScriptSetup.LoadLanguage("dlrvbx", globals);
            Assert.IsType<VBEngineHelper>(vb);
            Assert.Same(HtmlPage.Window, vb.ScriptingEngine.Runtime.Globals.GetVariable("vbWindow"));
            // A null result means no error, and the compiled text is expected to be the expression
            // without its leading '?'.
            Assert.Null(vb.TryExpression("?1 + 2", "vb"));
            Assert.Equal("1 + 2", ((KeptSourceContext)HostingHelpers.GetLanguageContext(vb.ScriptingEngine)).CompiledSources.Last().GetCode());
            // An unknown name yields null, yet the name is still recorded in EngineRepository.
            Assert.Null(DLRScriptSetup.LoadLanguage("dlrcobol", globals));
            Assert.True(DLRScriptSetup.EngineRepository.ContainsKey("dlrcobol"));
        }
    }
}
