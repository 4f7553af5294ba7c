/*
 * Checks the XmlHttpRequest object that scripts get, against the fixture's loopback server. It
 * covers the page's external script files, synchronous and asynchronous GET, POST bodies, request
 * and response headers, and status. Request starts each snippet with base set to the server root
 * and a new req. The server's /echo path returns the method, query, X-Test header and body, so
 * each response shows exactly what the request sent.
 */
using System.Collections;
using System.Threading;
using Xunit;

namespace DLRScript.Tests
{
    [Collection("page")]
    public class XmlHttpRequestTests
    {
        private readonly BrowserPage page;

        public XmlHttpRequestTests(BrowserPage page)
        {
            this.page = page;
        }

        private string Request(string script)
        {
            // page.Address ends in a slash, so base + 'plain.txt' names a file at the server root.
            return page.Run("dlrpython", "base = '" + page.Address + "'\nreq = XmlHttpRequest()\n" + script);
        }

        [Fact]
        public void ScriptFilesRunBeforeTheirInlineTextAndFallBackToIt()
        {
            string output = page.LoadOutput;
            int before = output.IndexOf("alert: py after the errors\n");
            int file = output.IndexOf("alert: py from script.py\n");
            int inline = output.IndexOf("alert: py inline after script.py\n");
            int fallback = output.IndexOf("alert: py fallback for missing.py\n");
            int secure = output.IndexOf("alert: py fallback for secure.py\n");
            int after = output.IndexOf("alert: js title");
            // Each external file's alert must come before its block's inline text, and both
            // fallbacks must come after it, in page order.
            Assert.True(before >= 0 && before < file && file < inline && inline < fallback && fallback < secure && secure < after, output);
            // Equal first and last positions mean the missing.py fallback printed exactly once.
            Assert.Equal(output.IndexOf("fallback for missing.py"), output.LastIndexOf("fallback for missing.py"));
            // secure.py is never requested from the server, yet its fallback text still runs.
            Assert.DoesNotContain(page.Requests.Keys, path => path.Contains("secure.py"));
        }

        [Fact]
        public void SynchronousGetGivesTheFileAndItsXml()
        {
            string output = Request(@"
req.open('GET', base + 'plain.txt', False)
req.send()
jsapi.alert(req.responseText + str(req.responseXml))
req.open('GET', base + 'note.xml', False)
req.send()
jsapi.alert(req.responseXml.GetType().Name)
req.open('GET', '../plain.txt', False)
req.send()
jsapi.alert(req.responseText)");
            // plain.txt ends with a newline, which gives the trailing blank line. Plain text has
            // no XML, so responseXml prints None. The path '../plain.txt' resolves from
            // site/index.html to the same root file.
            Assert.Equal("alert: plain text\nNone\nalert: XmlDoc\nalert: plain text\n\n", output);
        }

        [Fact]
        public void GetSendsItsParametersAsTheQueryAndItsHeaders()
        {
            string output = Request(@"
req.open('GET', base + 'echo', False)
req.setRequestHeader('X-Test', 'set by script')
req.send('a=1&b=2')
jsapi.alert(req.responseText)");
            // For GET, the send argument becomes the query string and the body stays empty.
            Assert.Equal("alert: method=GET\nquery=?a=1&b=2\nheader=set by script\nbody=\n", output);
        }

        [Fact]
        public void PostSendsItsBody()
        {
            string output = Request(@"
req.open('POST', base + 'echo', False)
req.send('the payload')
jsapi.alert(req.responseText)");
            // For POST, the argument becomes the body, with no query and no X-Test header.
            Assert.Equal("alert: method=POST\nquery=\nheader=\nbody=the payload\n", output);
        }

        [Fact]
        public void StatusAndHeadersComeFromTheResponseOrAStatusLineInTheBody()
        {
            string output = Request(@"
req.open('GET', base + 'answer.json', False)
req.send()
jsapi.alert(req.status + '|' + req.statusText + '|' + req.responseText + '|' + req.getResponseHeader('X-Served'))
jsapi.alert(req.getAllResponseHeaders())
req.open('GET', base + 'status.txt', False)
req.send()
jsapi.alert(req.status + '|' + req.statusText + '|' + req.getResponseHeader('X-Kind') + '|' + req.getResponseHeader('Set-Cookie') + '|' + req.getResponseHeader('X-Absent'))
jsapi.alert(req.getAllResponseHeaders() + req.responseText)");
            // Splitting on "alert: " leaves an empty first piece, so alerts[1] is the first alert.
            string[] alerts = output.Split("alert: ");
            Assert.Equal("200|OK|{\"answer\": 42}\n| yes\n", alerts[1]);
            Assert.Contains("X-Served: yes\n", alerts[2]);
            // The status and headers here come from the start of status.txt's body. Header values
            // keep the space after the colon, and an absent header prints as empty.
            Assert.Equal("201|Created| test| flavour=plain|\n", alerts[3]);
            Assert.Contains("X-Served: yes\n", alerts[4]);
            Assert.EndsWith("\nX-Kind: test\nSet-Cookie: flavour=plain\nthe body\n\n", alerts[4]);
        }

        [Fact]
        public void AsynchronousGetReportsLoadedThenComplete()
        {
            Request(@"
states = []
def changed(state):
    states.append((state, req.responseText))
req.onreadystatechange = changed
req.open('GET', base + 'plain.txt')
req.send()");
            ICollection states = DLRScriptSetup.LoadLanguage("dlrpython", null).ScriptingEngine.Runtime.Globals.GetVariable<ICollection>("states");
            // send returns before the response, so the test waits up to ten seconds for both
            // callbacks.
            Assert.True(SpinWait.SpinUntil(() => states.Count == 2, 10000));
            // State 2 arrives with empty text and state 4 with the whole file, and Python's repr
            // shows its newline as \n.
            Assert.Equal("alert: [(2, ''), (4, 'plain text\\n')]\n", page.Run("dlrpython", "jsapi.alert(str(states))"));
        }
    }
}
