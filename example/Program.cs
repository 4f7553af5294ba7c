/*
 * The host's part of the plug-in: loads the page at the URL on the command line into the
 * stand-in browser, starts the App as the plug-in would, raises the document's load and runs the
 * page's Dispatcher. Standard input then drives the page: "click ID" clicks that element, and
 * confirm and prompt read their answers from the same input. At end of input, once nothing is
 * pending, it prints the document's HTML.
 */
using System;
using System.Windows.Browser;
using DLRScript;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- URL");
                Environment.Exit(2);
            }
            HtmlPage.Load(args[0]);
            new App().Start();
            HtmlPage.Document.DispatchEvent("load");
            HtmlPage.Window.Dispatcher.RunUntilIdle();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ');
                if (words.Length == 2 && words[0] == "click")
                {
                    HtmlElement element = HtmlPage.Document.GetElementById(words[1]);
                    if (element != null)
                        element.DispatchEvent("click");
                    else
                        Console.WriteLine("no element " + words[1]);
                }
                HtmlPage.Window.Dispatcher.RunUntilIdle();
            }
            Console.WriteLine(HtmlPage.Document.Html);
        }
    }
}
