/*
 * Holds one script's text and the engine that will run it, and fetches that text over the web when
 * it comes from a file. LoadScriptFile starts an asynchronous download. The completion handler
 * stores the result in Script, clears ScriptLoading and webClient, and reports success through
 * DoneLoading. InlineScript acts as a fallback: when the download fails or returns only whitespace, a
 * non-empty InlineScript replaces Script and the load still counts as a success.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Browser;
using System.Windows.Controls;

namespace DLRScript.ScriptEngine
{
    public class ScriptItem
    {
        public Action<bool> DoneLoading;

        public ScriptItem()
        {
            ScriptRunner = null;
            Script = "";
            InlineScript = "";
            ScriptLoading = false;
            webClient = null;
        }

        public LanguageEngine ScriptRunner { get; set; }
        public string Script { get; set; }
        public string InlineScript { get; set; }
        public bool ScriptLoading { get; set; }
        public string ScriptID { get; set; }
        public string InlineScriptID { get; set; }
        public WebClient webClient { get; set; }

        public void RaiseDoneLoading(bool result)
        {
            // Copies the delegate to a local so the null check and the call use the same delegate.
            Action<bool> handler = DoneLoading;
            if (handler != null)
                handler(result);
        }

        public void LoadScriptFile(string fileToLoad, string BaseAddress)
        {
            webClient = new WebClient();

            webClient.DownloadStringCompleted += (sender, e) =>
            {
                webClient = null;
                // Cancellation is checked first and always reports false, without trying the
                // InlineScript fallback.
                if (e.Cancelled)
                {
                    ScriptLoading = false;
                    RaiseDoneLoading(false);
                    return;
                }
                // An error, a null result and a whitespace-only result are all handled the same
                // way.
                if ((e.Error != null) || (e.Result == null) || (e.Result.Trim().Length == 0))
                {
                    if ((InlineScript != null) && (InlineScript.Length != 0))
                    {
                        Script = InlineScript;
                        InlineScript = "";
                        ScriptLoading = false;
                        RaiseDoneLoading(true);
                    }
                    else
                    {
                        Script = "";
                        ScriptLoading = false;
                        RaiseDoneLoading(false);
                    }
                }
                else
                {
                    Script = e.Result;
                    ScriptLoading = false;
                    RaiseDoneLoading(true);
                }
            };

            if (!fileToLoad.ToLower().Contains("http://"))
            {
                webClient.BaseAddress = BaseAddress;
                webClient.DownloadStringAsync(new Uri(new Uri(webClient.BaseAddress), fileToLoad));
            }
            else
            {
                webClient.DownloadStringAsync(new Uri(fileToLoad));
            }
        }
    }
}
