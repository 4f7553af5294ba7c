/*
 * Checks, from the output captured while the fixture loaded the page, that the page's script
 * blocks ran in document order and changed the page, and that failing blocks alerted their errors.
 */
using System;
using System.Windows.Browser;
using Xunit;

namespace DLRScript.Tests
{
    [Collection("page")]
    public class PageTests
    {
        private readonly BrowserPage page;

        public PageTests(BrowserPage page)
        {
            this.page = page;
        }

        [Fact]
        public void ScriptBlocksRunInDocumentOrderAndChangeThePage()
        {
            string output = page.LoadOutput;
            int first = output.IndexOf("alert: py first\n");
            int after = output.IndexOf("alert: py after the errors\n");
            int file = output.IndexOf("alert: py from script.py\n");
            int js = output.IndexOf("alert: js title Scripts ran\n");
            // The whole output is passed as the message so a failure shows it; a missing later
            // alert gives -1, which breaks the chain of comparisons.
            Assert.True(first >= 0 && first < after && after < file && file < js, output);
            Assert.DoesNotContain("left alone", output);
            Assert.Equal("Scripts ran", HtmlPage.Document.GetElementById("title").GetProperty("textContent"));
        }

        [Fact]
        public void FailingBlocksAlertTheirErrors()
        {
            Assert.Contains("alert: An error occurred:\nFollowing problems occured - \nscript error 16:invalid syntax \n", page.LoadOutput);
            // Only the start of the stack trace is fixed, up to the first frame's "at".
            Assert.Contains("alert: An error occurred:\npy raised\nalert: Here's the stacktrace:\n   at ", page.LoadOutput);
        }
    }
}
