/*
 * Starts the example host as a separate dotnet process on the shared page, sends it one click
 * command on standard input and checks the alerts and the document it prints.
 */
using System.Diagnostics;
using Xunit;

namespace DLRScript.Tests
{
    [Collection("page")]
    public class HostTests
    {
        private readonly BrowserPage page;

        public HostTests(BrowserPage page)
        {
            this.page = page;
        }

        [Fact]
        public void TheExampleHostRunsThePageTakesClicksAndPrintsTheDocument()
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(typeof(Example.Program).Assembly.Location);
            start.ArgumentList.Add(page.Address + "site/index.html");
            using (Process host = Process.Start(start))
            {
                host.StandardInput.WriteLine("click button");
                // Closing standard input ends the host's input, and reading all output before
                // WaitForExit keeps the child from blocking on a full output pipe.
                host.StandardInput.Close();
                string output = host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Assert.StartsWith("alert: py first\n", output);
                // The click's alert must come directly before the printed document.
                Assert.Contains("alert: py clicked\n<html>", output);
                Assert.Contains("<h1 id=\"title\" text=\"Scripts ran\" data-js=\"yes\">Scripts ran</h1>", output);
            }
        }
    }
}
