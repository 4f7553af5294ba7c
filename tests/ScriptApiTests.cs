/*
 * Runs Python snippets through the fixture's Run and checks what they print through the jsapi,
 * window, document, element and style objects, and calls JSHookApi directly. The input string
 * passed to Run answers confirm and prompt calls in order, one line each. Some tests change the
 * shared page by detaching the click handler, moving nodes or restyling. Other tests in the
 * collection see those changes, because the fixture is created once.
 */
using System;
using System.Windows.Browser;
using DLRScript.DOMHelp;
using DomApi;
using Xunit;

namespace DLRScript.Tests
{
    [Collection("page")]
    public class ScriptApiTests
    {
        private readonly BrowserPage page;

        public ScriptApiTests(BrowserPage page)
        {
            this.page = page;
        }

        [Fact]
        public void JsapiDialogsAnswerFromTheUser()
        {
            string output = page.Run("dlrpython", @"
jsapi.alert('hello')
jsapi.alert(str(jsapi.confirm('sure?')))
jsapi.alert(jsapi.prompt('name?'))
jsapi.alert(jsapi.prompt('city?', 'Paris'))
jsapi.eval(""alert('from the browser')"")", "yes\nAda\nRome\n");
            // The input lines pair up with the dialogs: "yes" makes confirm True, and the next two
            // lines answer the prompts, so the city prompt prints the given line rather than its
            // default.
            Assert.Equal("alert: hello\nconfirm: sure?\nalert: True\nprompt: name?\nalert: Ada\nprompt: city?\nalert: Rome\nalert: from the browser\n", output);
        }

        [Fact]
        public void JsapiTimersRunInTheBrowserUnlessCleared()
        {
            string output = page.Run("dlrpython", @"
kept = jsapi.setTimeout(""alert('kept timer')"", 20)
jsapi.clearTimeout(jsapi.setTimeout(""alert('cleared timer')"", 10))
jsapi.setTimeout('alert(""quoted timer"")', 30)
jsapi.alert(type(kept).__name__)");
            // Timers fire only when Capture runs the dispatcher after the script, so the int alert
            // comes first. The cleared timer never prints, and the kept timers fire in delay
            // order, 20 before 30.
            Assert.Equal("alert: int\nalert: kept timer\nalert: quoted timer\n", output);
        }

        [Fact]
        public void ScriptEventHandlersRunOnClickUntilDetached()
        {
            HtmlElement button = HtmlPage.Document.GetElementById("button");
            Assert.Equal("alert: py clicked\n", page.Capture("", () => button.DispatchEvent("click")));
            // handler is a global left by the page's Python block. After detaching it, a click
            // prints nothing, and the page stays without that handler for the rest of the
            // collection.
            Assert.Equal("", page.Run("dlrpython", "document.getElementByID('button').detachEvent('onclick', handler)"));
            Assert.Equal("", page.Capture("", () => button.DispatchEvent("click")));
        }

        [Fact]
        public void DocumentAndElementsAreScriptable()
        {
            string output = page.Run("dlrpython", @"
d = document
box = d.getElementByID('box')
made = d.createElement('em')
made.setAttribute('id', 'made')
made.text = 'made'
box.appendChild(made)
box.appendChild(d.createTextNode('note'))
box.removeChild(d.getElementByID('first'))
made.setProperty('title', 'tip')
made.focus()
jsapi.alert(str(d.getElementByID('nope')))
jsapi.alert(d.documentElement.tagName + ' ' + made.tagName + ' ' + made.getAttribute('id') + ' ' + made.parent.ID)
jsapi.alert(','.join(c.tagName for c in box.children) + ' ' + str(len(list(d.GetElementsByName('button')))))
jsapi.alert(made.getProperty('title') + ' ' + made.getPropertyObject('textContent') + ' ' + made.text)");
            // After the edits, box holds the new em and the text node, which shows as a span, so
            // the join gives "em,span". A lookup of a missing ID prints None.
            Assert.Equal("alert: None\nalert: html em made box\nalert: em,span 1\nalert: tip made made\n", output);
            // The page's HTML shows the text node wrapped in a span right after the em.
            Assert.Contains(">made</em><span", HtmlPage.Document.Html);
        }

        [Fact]
        public void StylesWrittenByScriptsShowInTheStyleAttribute()
        {
            string output = page.Run("dlrpython", @"
styled = document.getElementByID('styled')
jsapi.alert(styled.style.backgroundColor)
styled.style.color = 'red'
styled.style.backgroundColor = 'blue'");
            HtmlElement styled = HtmlPage.Document.GetElementById("styled");
            Assert.Equal("alert: yellow\n", output);
            // The style attribute holds name: value pairs joined by "; ". The existing
            // background-color stays ahead of the added color.
            Assert.Equal("background-color: blue; color: red", styled.GetAttribute("style"));
            page.Run("dlrpython", "document.getElementByID('styled').removeStyleAttribute('color')");
            Assert.Equal("background-color: blue", styled.GetAttribute("style"));
        }

        [Fact]
        public void WindowCallsReachTheBrowser()
        {
            string output = page.Run("dlrpython", @"
window.Alert('hi')
jsapi.alert(str(window.Confirm('sure?')))
jsapi.alert(window.Prompt('name?'))
window.SetProperty('answer', 42)
jsapi.alert(str(window.Eval('answer + 1')) + ' ' + str(window.GetProperty('answer')))
window.NavigateToBookmark('part2')
jsapi.alert(window.CurrentBookmark)", "no\nAda\n");
            // Eval answers come back as doubles, so answer + 1 prints 43.0 and the stored 42 reads
            // back as 42.0.
            Assert.Equal("alert: hi\nconfirm: sure?\nalert: False\nprompt: name?\nalert: Ada\nalert: 43.0 42.0\nalert: part2\n", output);
            DomWindow window = new DomWindow();
            Assert.Equal(6.0, window.Eval("2 * 3"));
            Assert.NotNull(XmlDoc.fromString("<a><b/></a>"));
            // Malformed XML must give null from fromString, because an exception would fail the
            // test.
            Assert.Null(XmlDoc.fromString("<a>"));
        }

        [Fact]
        public void JSHooksLoadedScansThePageAgainWithoutRerunningScripts()
        {
            // The hook object is registered on the window under the JSSCRIPTABLEOBJECT name.
            JSHookApi hooks = (JSHookApi)HtmlPage.Window.GetProperty(JSHookApi.JSSCRIPTABLEOBJECT);
            int downloads = page.Requests["/site/script.py"];
            string output = page.Capture("", () => HtmlPage.Window.Eval("JSHooks.ScriptEnvironmentLoaded()"));
            Assert.True(hooks.IsLoaded);
            Assert.Equal("", output);
            // The rescan prints nothing, yet the request counter for script.py grows, so the file
            // was fetched again.
            Assert.True(page.Requests["/site/script.py"] > downloads);
        }

        [Fact]
        public void JSHookCallsReturnWhatTheSubscriberSetOrTheirFallbacks()
        {
            JSHookApi hooks = new JSHookApi();
            // With no subscribers, each call returns its fallback: an empty string, -1 or false.
            Assert.Equal("", hooks.eval("x"));
            Assert.Equal(-1, hooks.setTimeout("x", 1));
            Assert.False(hooks.confirm("x"));
            Assert.Equal("", hooks.prompt("x", "y"));
            string seen = "";
            hooks.jsAlert += (sender, e) => seen += "alert " + e.Param1 + ";";
            hooks.jsEval += (sender, e) => hooks.setEvalResult("eval " + e.Param1);
            // Each subscriber stores its answer through the matching set...Result call, and the
            // calling method returns that answer. For example, setTimeout("f()", 10) gives 10 + 1
            // = 11.
            hooks.jsSetTimeout += (sender, e) => hooks.setSetTimeoutResult(e.Param2 + 1);
            hooks.jsClearTimeout += (sender, e) => seen += "clear " + e.Param1 + ";";
            hooks.jsConfirm += (sender, e) => hooks.setConfirmResult(e.Param1 == "ok?");
            hooks.jsPrompt += (sender, e) => hooks.setPromptResult(e.Param1 + e.Param2);
            hooks.alert("a");
            hooks.clearTimeout(7);
            Assert.Equal("alert a;clear 7;", seen);
            Assert.Equal("eval 1+1", hooks.eval("1+1"));
            Assert.Equal(11, hooks.setTimeout("f()", 10));
            Assert.True(hooks.confirm("ok?"));
            Assert.Equal("name?Ada", hooks.prompt("name?", "Ada"));
        }
    }
}
